/*
 * Modal dialog that asks for a base address of up to four upper-case characters and passes the
 * entry back through a public field. OK or Enter stores it and closes with DialogResult.OK. Cancel
 * or Esc closes without touching the field.
 */
using System;
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Asks for the base address, in hex, that an Offset control counts from.
    /// </summary>
    public partial class frmGetOffsetFrom : Form
    {
        /// <summary>
        /// Stays empty after Cancel, so callers should check DialogResult before reading it.
        /// </summary>
        public string offsetFromValue = "";

        public frmGetOffsetFrom()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Runs before ShowDialog returns, so the caller sees the stored value; for example, '
            // A0 ' becomes 'A0'.
            offsetFromValue = textBoxOffsetFrom.Text.Trim().ToUpper();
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
            this.labelOffsetFrom = new System.Windows.Forms.Label();
            this.textBoxOffsetFrom = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelOffsetFrom
            // 
            this.labelOffsetFrom.AutoSize = true;
            this.labelOffsetFrom.Location = new System.Drawing.Point(12, 15);
            this.labelOffsetFrom.Name = "labelOffsetFrom";
            this.labelOffsetFrom.Size = new System.Drawing.Size(120, 13);
            this.labelOffsetFrom.TabIndex = 0;
            this.labelOffsetFrom.Text = "Offset from address (hex):";
            // 
            // textBoxOffsetFrom
            // 
            this.textBoxOffsetFrom.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxOffsetFrom.Location = new System.Drawing.Point(160, 12);
            this.textBoxOffsetFrom.MaxLength = 4;
            this.textBoxOffsetFrom.Name = "textBoxOffsetFrom";
            this.textBoxOffsetFrom.Size = new System.Drawing.Size(60, 20);
            this.textBoxOffsetFrom.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(64, 45);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(145, 45);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // frmGetOffsetFrom
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(234, 80);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxOffsetFrom);
            this.Controls.Add(this.labelOffsetFrom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetOffsetFrom";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Offset";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelOffsetFrom;
        private System.Windows.Forms.TextBox textBoxOffsetFrom;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
