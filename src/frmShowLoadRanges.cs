using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Lists the loaded address ranges; selectedAddress is the start of the picked one as four
    /// hex digits, "" when none was picked.
    /// </summary>
    public partial class frmShowLoadRanges : Form
    {
        public string selectedAddress = "";

        public frmShowLoadRanges(List<LOADEDRANGE> loadedRanges)
        {
            InitializeComponent();
            foreach (LOADEDRANGE loadedRange in loadedRanges)
            {
                listViewLoadRanges.Items.Add(loadedRange.start.ToString("X4")).SubItems.Add(loadedRange.end.ToString("X4"));
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listViewLoadRanges.SelectedItems.Count > 0)
            {
                selectedAddress = listViewLoadRanges.SelectedItems[0].Text;
            }
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listViewLoadRanges = new System.Windows.Forms.ListView();
            this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEnd = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewLoadRanges
            // 
            this.listViewLoadRanges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewLoadRanges.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderAddress,
            this.columnHeaderEnd});
            this.listViewLoadRanges.FullRowSelect = true;
            this.listViewLoadRanges.HideSelection = false;
            this.listViewLoadRanges.Location = new System.Drawing.Point(12, 12);
            this.listViewLoadRanges.MultiSelect = false;
            this.listViewLoadRanges.Name = "listViewLoadRanges";
            this.listViewLoadRanges.Size = new System.Drawing.Size(260, 300);
            this.listViewLoadRanges.TabIndex = 0;
            this.listViewLoadRanges.UseCompatibleStateImageBehavior = false;
            this.listViewLoadRanges.View = System.Windows.Forms.View.Details;
            this.listViewLoadRanges.DoubleClick += new System.EventHandler(this.buttonOK_Click);
            // 
            // columnHeaderAddress
            // 
            this.columnHeaderAddress.Text = "Start";
            this.columnHeaderAddress.Width = 70;
            // 
            // columnHeaderEnd
            // 
            this.columnHeaderEnd.Text = "End";
            this.columnHeaderEnd.Width = 70;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(116, 322);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Go to";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 322);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // frmShowLoadRanges
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 357);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewLoadRanges);
            this.MinimizeBox = false;
            this.Name = "frmShowLoadRanges";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Memory loaded ranges";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView listViewLoadRanges;
        private System.Windows.Forms.ColumnHeader columnHeaderAddress;
        private System.Windows.Forms.ColumnHeader columnHeaderEnd;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
