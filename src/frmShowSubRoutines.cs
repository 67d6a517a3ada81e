/*
 * Shows a two-column address list in a modal dialog and returns the address text of the row chosen
 * with Go to, Enter or a double click. The public constructor sorts a subroutine dictionary by
 * address and turns each entry into a row holding its key as upper-case hex and its name. The
 * protected constructor takes ready-made rows, a title and a heading for the second column, so a
 * derived form can reuse the same dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Lists the subroutines found by the disassembly; selectedAddress is the picked one as four
    /// hex digits, "" when none was picked. frmShowLoadRanges lists its ranges the same way.
    /// </summary>
    public partial class frmShowSubRoutines : Form
    {
        public string selectedAddress = "";

        /// <summary>
        /// X4 only sets a minimum width, so a key above $FFFF gives more than four digits.
        /// </summary>
        public frmShowSubRoutines(Dictionary<int, string> subRoutines)
            : this("Subroutines", "Label", subRoutines.OrderBy(s => s.Key).Select(s => new[] { s.Key.ToString("X4"), s.Value }))
        {
        }

        /// <summary>
        /// Each row is an address of four hex digits and the text shown beside it.
        /// </summary>
        protected frmShowSubRoutines(string title, string secondColumn, IEnumerable<string[]> rows)
        {
            InitializeComponent();
            Text = title;
            columnHeaderName.Text = secondColumn;
            foreach (string[] row in rows)
            {
                // Only row[0] and row[1] are read: a row with fewer than two entries throws, and
                // any extra entries are ignored.
                listViewAddresses.Items.Add(row[0]).SubItems.Add(row[1]);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listViewAddresses.SelectedItems.Count > 0)
            {
                // Returns the first column's text, the hex address, not the label. With nothing
                // selected the result is still OK and selectedAddress stays empty.
                selectedAddress = listViewAddresses.SelectedItems[0].Text;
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
            this.listViewAddresses = new System.Windows.Forms.ListView();
            this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewAddresses
            // 
            this.listViewAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewAddresses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderAddress,
            this.columnHeaderName});
            this.listViewAddresses.FullRowSelect = true;
            this.listViewAddresses.HideSelection = false;
            this.listViewAddresses.Location = new System.Drawing.Point(12, 12);
            this.listViewAddresses.MultiSelect = false;
            this.listViewAddresses.Name = "listViewAddresses";
            this.listViewAddresses.Size = new System.Drawing.Size(260, 300);
            this.listViewAddresses.TabIndex = 0;
            this.listViewAddresses.UseCompatibleStateImageBehavior = false;
            this.listViewAddresses.View = System.Windows.Forms.View.Details;
            this.listViewAddresses.DoubleClick += new System.EventHandler(this.buttonOK_Click);
            // 
            // columnHeaderAddress
            // 
            this.columnHeaderAddress.Text = "Address";
            this.columnHeaderAddress.Width = 70;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Label";
            this.columnHeaderName.Width = 160;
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
            // frmShowSubRoutines
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 357);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewAddresses);
            this.MinimizeBox = false;
            this.Name = "frmShowSubRoutines";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Subroutines";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView listViewAddresses;
        private System.Windows.Forms.ColumnHeader columnHeaderAddress;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
