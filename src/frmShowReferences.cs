/*
 * Shows a modal list of the listing lines that refer to a label and reports which one the user
 * picked. The constructor fills the list view in the order of the REFERENCE_LINE list, so a row
 * index is also an index into references. OK, Enter or a double click maps the selected row back
 * to that line's listViewItemNumber in the caller's listing. The dialog size is stored in
 * finalSize at construction and again on closing, so a caller can reopen the dialog at the size
 * the user left it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Lists the listing lines that refer to a label. selectedItem is the list view index of the
    /// picked line, -1 when none; finalSize is the dialog's size when it closed.
    /// </summary>
    public partial class frmShowReferences : Form
    {
        public int selectedItem = -1;

        public Size finalSize;

        /// <summary>
        /// Kept so a selected row index can be turned back into a listing line; rows are added in
        /// this list's order, so the indexes match one to one.
        /// </summary>
        private readonly List<REFERENCE_LINE> references;

        /// <summary>
        /// A size of 0,0 gives the default size, as wide as three quarters of the parent.
        /// </summary>
        public frmShowReferences(List<REFERENCE_LINE> references, string label, int parentWidth, Size size, ListView listViewSource)
        {
            this.references = references;
            InitializeComponent();
            Text = string.Format("References to {0}", label.Trim());
            // Uses the caller's listing font, so the lines look here as they do in the listing.
            listViewReferences.Font = listViewSource.Font;
            // Example: a parent 800 wide with a size of 0,0 gives 600 by 300; any other size, even
            // 0 by 200, is used as given.
            Size = (size.Width == 0 && size.Height == 0) ? new Size(parentWidth * 3 / 4, 300) : size;
            foreach (REFERENCE_LINE reference in references)
            {
                listViewReferences.Items.Add(reference.itemText);
            }
            // Set here as well as on closing, so finalSize holds a real size even before the
            // dialog is shown.
            finalSize = Size;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no row selected, the dialog still closes with OK and selectedItem stays -1, so
            // callers must test selectedItem and not only the result.
            if (listViewReferences.SelectedIndices.Count > 0)
            {
                selectedItem = references[listViewReferences.SelectedIndices[0]].listViewItemNumber;
            }
            DialogResult = DialogResult.OK;
        }

        private void frmShowReferences_FormClosing(object sender, FormClosingEventArgs e)
        {
            finalSize = Size;
        }

        private void listViewReferences_Resize(object sender, EventArgs e)
        {
            // Stretches the single headerless column to the view's client width, so long lines are
            // not cut at the initial 540 pixels.
            columnHeaderLine.Width = listViewReferences.ClientSize.Width;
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
            this.listViewReferences = new System.Windows.Forms.ListView();
            this.columnHeaderLine = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewReferences
            // 
            this.listViewReferences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewReferences.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderLine});
            this.listViewReferences.FullRowSelect = true;
            this.listViewReferences.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewReferences.HideSelection = false;
            this.listViewReferences.Location = new System.Drawing.Point(12, 12);
            this.listViewReferences.MultiSelect = false;
            this.listViewReferences.Name = "listViewReferences";
            this.listViewReferences.Size = new System.Drawing.Size(560, 204);
            this.listViewReferences.TabIndex = 0;
            this.listViewReferences.UseCompatibleStateImageBehavior = false;
            this.listViewReferences.View = System.Windows.Forms.View.Details;
            this.listViewReferences.DoubleClick += new System.EventHandler(this.buttonOK_Click);
            this.listViewReferences.Resize += new System.EventHandler(this.listViewReferences_Resize);
            // 
            // columnHeaderLine
            // 
            this.columnHeaderLine.Text = "Line";
            this.columnHeaderLine.Width = 540;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(416, 226);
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
            this.buttonCancel.Location = new System.Drawing.Point(497, 226);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // frmShowReferences
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(584, 261);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewReferences);
            this.MinimizeBox = false;
            this.Name = "frmShowReferences";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "References";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmShowReferences_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView listViewReferences;
        private System.Windows.Forms.ColumnHeader columnHeaderLine;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
