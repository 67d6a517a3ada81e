/*
 * Edits the label and three comments of one listing line. The caller fills the m_ fields,
 * constructs the form with the key that opened it and shows it. Load copies the fields into the
 * text boxes and sets length limits and the operand caption. OK copies only the four text boxes
 * back. The operand text, lengths and flags are input only, and on Cancel every field keeps the
 * caller's value.
 */
using System;
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Edits the label of a listing line and its before, end-of-line and after comments.
    /// </summary>
    public partial class frmCommentSymbolDialog : Form
    {
        public string m_strLabel = "";

        public string m_strBeforeComment = "";

        public string m_strEndComment = "";

        public string m_strAfterComment = "";

        public string m_strPseudoOperand = "";

        /// <summary>
        /// Only used on Load, to cut the operand caption to this many characters.
        /// </summary>
        public int m_lengthOfOperand;

        /// <summary>
        /// Becomes the end-comment MaxLength, where 0 means no set limit in WinForms.
        /// </summary>
        public int m_lengthOfComment;

        public bool m_nDoingEquate;

        public bool m_nDoingPseudoOp;

        private readonly string keyPressed;

        /// <summary>
        /// keyPressed "N" puts the caret in the after-comment box.
        /// </summary>
        public frmCommentSymbolDialog(string keyPressed)
        {
            this.keyPressed = keyPressed;
            InitializeComponent();
        }

        private void frmCommentSymbolDialog_Load(object sender, EventArgs e)
        {
            // MaxLength only limits typing, so a longer label or end comment set from code stays
            // whole.
            textBoxLabel.MaxLength = Program.LEN_LABEL;
            textBoxLabel.Text = m_strLabel;
            textBoxBeforeComment.Text = m_strBeforeComment;
            textBoxEndComment.MaxLength = m_lengthOfComment;
            textBoxEndComment.Text = m_strEndComment;
            textBoxAfterComment.Text = m_strAfterComment;
            if (m_nDoingEquate || m_nDoingPseudoOp)
            {
                // For example, an operand of "$1234,X" with a length of 4 shows as "$123".
                string operand = m_strPseudoOperand.Length > m_lengthOfOperand ? m_strPseudoOperand.Substring(0, m_lengthOfOperand) : m_strPseudoOperand;
                // When both flags are set, the caption reads "Equate:". When neither is set, the
                // caption keeps its empty designer text.
                labelOperand.Text = (m_nDoingEquate ? "Equate: " : "Operand: ") + operand;
            }
            // Any key other than "N", including null, starts in the label box.
            ActiveControl = keyPressed == "N" ? textBoxAfterComment : textBoxLabel;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // These run before the OK result closes the form, so the caller reads the edited texts
            // after ShowDialog returns OK.
            m_strLabel = textBoxLabel.Text;
            m_strBeforeComment = textBoxBeforeComment.Text;
            m_strEndComment = textBoxEndComment.Text;
            m_strAfterComment = textBoxAfterComment.Text;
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
            this.labelLabel = new System.Windows.Forms.Label();
            this.textBoxLabel = new System.Windows.Forms.TextBox();
            this.labelOperand = new System.Windows.Forms.Label();
            this.labelBeforeComment = new System.Windows.Forms.Label();
            this.textBoxBeforeComment = new System.Windows.Forms.TextBox();
            this.labelEndComment = new System.Windows.Forms.Label();
            this.textBoxEndComment = new System.Windows.Forms.TextBox();
            this.labelAfterComment = new System.Windows.Forms.Label();
            this.textBoxAfterComment = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLabel
            // 
            this.labelLabel.AutoSize = true;
            this.labelLabel.Location = new System.Drawing.Point(12, 15);
            this.labelLabel.Name = "labelLabel";
            this.labelLabel.Size = new System.Drawing.Size(36, 13);
            this.labelLabel.TabIndex = 0;
            this.labelLabel.Text = "Label:";
            // 
            // textBoxLabel
            // 
            this.textBoxLabel.Font = new System.Drawing.Font("Courier New", 9F);
            this.textBoxLabel.Location = new System.Drawing.Point(110, 12);
            this.textBoxLabel.Name = "textBoxLabel";
            this.textBoxLabel.Size = new System.Drawing.Size(120, 20);
            this.textBoxLabel.TabIndex = 1;
            // 
            // labelOperand
            // 
            this.labelOperand.AutoSize = true;
            this.labelOperand.Location = new System.Drawing.Point(240, 15);
            this.labelOperand.Name = "labelOperand";
            this.labelOperand.Size = new System.Drawing.Size(0, 13);
            this.labelOperand.TabIndex = 2;
            // 
            // labelBeforeComment
            // 
            this.labelBeforeComment.AutoSize = true;
            this.labelBeforeComment.Location = new System.Drawing.Point(12, 41);
            this.labelBeforeComment.Name = "labelBeforeComment";
            this.labelBeforeComment.Size = new System.Drawing.Size(87, 13);
            this.labelBeforeComment.TabIndex = 3;
            this.labelBeforeComment.Text = "Before comment:";
            // 
            // textBoxBeforeComment
            // 
            this.textBoxBeforeComment.AcceptsReturn = true;
            this.textBoxBeforeComment.Font = new System.Drawing.Font("Courier New", 9F);
            this.textBoxBeforeComment.Location = new System.Drawing.Point(110, 38);
            this.textBoxBeforeComment.Multiline = true;
            this.textBoxBeforeComment.Name = "textBoxBeforeComment";
            this.textBoxBeforeComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxBeforeComment.Size = new System.Drawing.Size(500, 80);
            this.textBoxBeforeComment.TabIndex = 4;
            // 
            // labelEndComment
            // 
            this.labelEndComment.AutoSize = true;
            this.labelEndComment.Location = new System.Drawing.Point(12, 127);
            this.labelEndComment.Name = "labelEndComment";
            this.labelEndComment.Size = new System.Drawing.Size(74, 13);
            this.labelEndComment.TabIndex = 5;
            this.labelEndComment.Text = "End comment:";
            // 
            // textBoxEndComment
            // 
            this.textBoxEndComment.Font = new System.Drawing.Font("Courier New", 9F);
            this.textBoxEndComment.Location = new System.Drawing.Point(110, 124);
            this.textBoxEndComment.Name = "textBoxEndComment";
            this.textBoxEndComment.Size = new System.Drawing.Size(500, 20);
            this.textBoxEndComment.TabIndex = 6;
            // 
            // labelAfterComment
            // 
            this.labelAfterComment.AutoSize = true;
            this.labelAfterComment.Location = new System.Drawing.Point(12, 153);
            this.labelAfterComment.Name = "labelAfterComment";
            this.labelAfterComment.Size = new System.Drawing.Size(78, 13);
            this.labelAfterComment.TabIndex = 7;
            this.labelAfterComment.Text = "After comment:";
            // 
            // textBoxAfterComment
            // 
            this.textBoxAfterComment.AcceptsReturn = true;
            this.textBoxAfterComment.Font = new System.Drawing.Font("Courier New", 9F);
            this.textBoxAfterComment.Location = new System.Drawing.Point(110, 150);
            this.textBoxAfterComment.Multiline = true;
            this.textBoxAfterComment.Name = "textBoxAfterComment";
            this.textBoxAfterComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxAfterComment.Size = new System.Drawing.Size(500, 80);
            this.textBoxAfterComment.TabIndex = 8;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(454, 240);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(535, 240);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            // 
            // frmCommentSymbolDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(622, 275);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxAfterComment);
            this.Controls.Add(this.labelAfterComment);
            this.Controls.Add(this.textBoxEndComment);
            this.Controls.Add(this.labelEndComment);
            this.Controls.Add(this.textBoxBeforeComment);
            this.Controls.Add(this.labelBeforeComment);
            this.Controls.Add(this.labelOperand);
            this.Controls.Add(this.textBoxLabel);
            this.Controls.Add(this.labelLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCommentSymbolDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Label and comments";
            this.Load += new System.EventHandler(this.frmCommentSymbolDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelLabel;
        private System.Windows.Forms.TextBox textBoxLabel;
        private System.Windows.Forms.Label labelOperand;
        private System.Windows.Forms.Label labelBeforeComment;
        private System.Windows.Forms.TextBox textBoxBeforeComment;
        private System.Windows.Forms.Label labelEndComment;
        private System.Windows.Forms.TextBox textBoxEndComment;
        private System.Windows.Forms.Label labelAfterComment;
        private System.Windows.Forms.TextBox textBoxAfterComment;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
