/*
 * Edits the options for one search in the listing. The caller sets the public fields, Load copies
 * them into the controls, and a Find click copies the controls back into the same fields. Because
 * Find carries DialogResult.OK, the form closes right after that handler runs. The fields
 * therefore hold the new choices when ShowDialog returns OK, and stay as the caller set them on
 * Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Asks for the text to find in the listing, with the search history in the combo box.
    /// </summary>
    public partial class DialogFind : Form
    {
        /// <summary>
        /// Only read on Load, where each entry becomes a combo item in list order. The dialog never
        /// adds the new search string to this list.
        /// </summary>
        public List<string> searchStrings = new List<string>();

        public string searchString = "";

        public bool markAll;

        public bool matchCase;

        public bool matchMatchWholeWordOnly;

        /// <summary>1 searches down, -1 up.</summary>
        public int direction = 1;

        public DialogFind()
        {
            InitializeComponent();
        }

        private void DialogFind_Load(object sender, EventArgs e)
        {
            foreach (string str in searchStrings)
            {
                comboBoxFindWhat.Items.Add(str);
            }
            comboBoxFindWhat.Text = searchString;
            checkBoxMarkAll.Checked = markAll;
            checkBoxMatchCase.Checked = matchCase;
            checkBoxMatchWholeWordOnly.Checked = matchMatchWholeWordOnly;
            // Any direction other than -1 shows as Down. For example, 0 or 2 both select Down and
            // come back as 1 after Find.
            radioButtonUp.Checked = direction == -1;
            radioButtonDown.Checked = direction != -1;
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // This runs before the form closes, so the caller sees these values once ShowDialog
            // returns OK.
            searchString = comboBoxFindWhat.Text;
            markAll = checkBoxMarkAll.Checked;
            matchCase = checkBoxMatchCase.Checked;
            matchMatchWholeWordOnly = checkBoxMatchWholeWordOnly.Checked;
            direction = radioButtonUp.Checked ? -1 : 1;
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
            this.labelFindWhat = new System.Windows.Forms.Label();
            this.comboBoxFindWhat = new System.Windows.Forms.ComboBox();
            this.checkBoxMatchWholeWordOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxMatchCase = new System.Windows.Forms.CheckBox();
            this.checkBoxMarkAll = new System.Windows.Forms.CheckBox();
            this.groupBoxDirection = new System.Windows.Forms.GroupBox();
            this.radioButtonUp = new System.Windows.Forms.RadioButton();
            this.radioButtonDown = new System.Windows.Forms.RadioButton();
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFindWhat
            // 
            this.labelFindWhat.AutoSize = true;
            this.labelFindWhat.Location = new System.Drawing.Point(12, 15);
            this.labelFindWhat.Name = "labelFindWhat";
            this.labelFindWhat.Size = new System.Drawing.Size(56, 13);
            this.labelFindWhat.TabIndex = 0;
            this.labelFindWhat.Text = "Find what:";
            // 
            // comboBoxFindWhat
            // 
            this.comboBoxFindWhat.Location = new System.Drawing.Point(80, 12);
            this.comboBoxFindWhat.Name = "comboBoxFindWhat";
            this.comboBoxFindWhat.Size = new System.Drawing.Size(230, 21);
            this.comboBoxFindWhat.TabIndex = 1;
            // 
            // checkBoxMatchWholeWordOnly
            // 
            this.checkBoxMatchWholeWordOnly.AutoSize = true;
            this.checkBoxMatchWholeWordOnly.Location = new System.Drawing.Point(12, 45);
            this.checkBoxMatchWholeWordOnly.Name = "checkBoxMatchWholeWordOnly";
            this.checkBoxMatchWholeWordOnly.Size = new System.Drawing.Size(135, 17);
            this.checkBoxMatchWholeWordOnly.TabIndex = 2;
            this.checkBoxMatchWholeWordOnly.Text = "Match whole word only";
            // 
            // checkBoxMatchCase
            // 
            this.checkBoxMatchCase.AutoSize = true;
            this.checkBoxMatchCase.Location = new System.Drawing.Point(12, 68);
            this.checkBoxMatchCase.Name = "checkBoxMatchCase";
            this.checkBoxMatchCase.Size = new System.Drawing.Size(82, 17);
            this.checkBoxMatchCase.TabIndex = 3;
            this.checkBoxMatchCase.Text = "Match case";
            // 
            // checkBoxMarkAll
            // 
            this.checkBoxMarkAll.AutoSize = true;
            this.checkBoxMarkAll.Location = new System.Drawing.Point(12, 91);
            this.checkBoxMarkAll.Name = "checkBoxMarkAll";
            this.checkBoxMarkAll.Size = new System.Drawing.Size(63, 17);
            this.checkBoxMarkAll.TabIndex = 4;
            this.checkBoxMarkAll.Text = "Mark all";
            // 
            // groupBoxDirection
            // 
            this.groupBoxDirection.Controls.Add(this.radioButtonUp);
            this.groupBoxDirection.Controls.Add(this.radioButtonDown);
            this.groupBoxDirection.Location = new System.Drawing.Point(170, 45);
            this.groupBoxDirection.Name = "groupBoxDirection";
            this.groupBoxDirection.Size = new System.Drawing.Size(140, 45);
            this.groupBoxDirection.TabIndex = 5;
            this.groupBoxDirection.TabStop = false;
            this.groupBoxDirection.Text = "Direction";
            // 
            // radioButtonUp
            // 
            this.radioButtonUp.AutoSize = true;
            this.radioButtonUp.Location = new System.Drawing.Point(10, 19);
            this.radioButtonUp.Name = "radioButtonUp";
            this.radioButtonUp.Size = new System.Drawing.Size(39, 17);
            this.radioButtonUp.TabIndex = 0;
            this.radioButtonUp.Text = "Up";
            // 
            // radioButtonDown
            // 
            this.radioButtonDown.AutoSize = true;
            this.radioButtonDown.Location = new System.Drawing.Point(70, 19);
            this.radioButtonDown.Name = "radioButtonDown";
            this.radioButtonDown.Size = new System.Drawing.Size(53, 17);
            this.radioButtonDown.TabIndex = 1;
            this.radioButtonDown.Text = "Down";
            // 
            // buttonFind
            // 
            this.buttonFind.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFind.Location = new System.Drawing.Point(154, 118);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(75, 23);
            this.buttonFind.TabIndex = 6;
            this.buttonFind.Text = "Find";
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(235, 118);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // DialogFind
            // 
            this.AcceptButton = this.buttonFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 153);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.groupBoxDirection);
            this.Controls.Add(this.checkBoxMarkAll);
            this.Controls.Add(this.checkBoxMatchCase);
            this.Controls.Add(this.checkBoxMatchWholeWordOnly);
            this.Controls.Add(this.comboBoxFindWhat);
            this.Controls.Add(this.labelFindWhat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogFind";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find";
            this.Load += new System.EventHandler(this.DialogFind_Load);
            this.groupBoxDirection.ResumeLayout(false);
            this.groupBoxDirection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelFindWhat;
        private System.Windows.Forms.ComboBox comboBoxFindWhat;
        private System.Windows.Forms.CheckBox checkBoxMatchWholeWordOnly;
        private System.Windows.Forms.CheckBox checkBoxMatchCase;
        private System.Windows.Forms.CheckBox checkBoxMarkAll;
        private System.Windows.Forms.GroupBox groupBoxDirection;
        private System.Windows.Forms.RadioButton radioButtonUp;
        private System.Windows.Forms.RadioButton radioButtonDown;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonCancel;
    }
}
