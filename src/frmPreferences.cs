/*
 * Edits the program's preferences in the registry key Program.preferencesKey: the constructor
 * fills the OS list, the Load handler copies each stored value into its control, and the OK
 * handler writes every control back before the dialog closes. Cancel has no handler and writes
 * nothing. Stored values take three forms: integers for the processor and most check boxes, a Y or
 * N string for the RMB option, and plain strings for the OS name and assembler path.
 */
using System;
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Shows the preferences kept under Program.preferencesKey and writes them back on OK.
    /// </summary>
    public partial class frmPreferences : Form
    {
        /// <summary>
        /// The order fixes both the combo items and the index Load looks up; OK stores the selected
        /// item's text, which Load finds again with IndexOf, so "OS9" gives index 2.
        /// </summary>
        private static readonly string[] operatingSystems = { "None", "FLEX", "OS9", "UniFLEX" };

        public frmPreferences()
        {
            InitializeComponent();
            comboBoxOS.Items.AddRange(operatingSystems);
        }

        private void frmPreferences_Load(object sender, EventArgs e)
        {
            Microsoft.Win32.RegistryKey key = Program.preferencesKey;
            // OK stores the processor as the integer 6809 or 6800, whose ToString is compared
            // here; a missing value gives null, so anything but 6809 selects 6800.
            radioButton6809.Checked = key.GetValue("processor")?.ToString() == "6809";
            radioButton6800.Checked = !radioButton6809.Checked;
            // IndexOf returns -1 for a missing or unknown name, and Math.Max turns that into 0,
            // selecting "None".
            comboBoxOS.SelectedIndex = Math.Max(0, Array.IndexOf(operatingSystems, key.GetValue("os") as string));
            // The as int? test yields null for a missing value or one stored as another type, so
            // each box is checked only when the value is the integer 1.
            checkBoxUseOSEquates.Checked = (key.GetValue("useosequates") as int?) == 1;
            checkBoxAssemblyOutput.Checked = (key.GetValue("assemblyoutput") as int?) == 1;
            checkBoxForceDirectExtendedAddressing.Checked = (key.GetValue("forcedirextaddressing") as int?) == 1;
            checkBoxApplyToAllNew.Checked = (key.GetValue("applytoallnew") as int?) == 1;
            checkBoxForcedSticky.Checked = (key.GetValue("forcedsticky") as int?) == 1;
            checkBoxLiteralSticky.Checked = (key.GetValue("literalsticky") as int?) == 1;
            checkBoxFillUnusedWithRMB.Checked = (key.GetValue("fillunusedwithrmb") as string) == "Y";
            textBoxAssemblerToLaunch.Text = key.GetValue("assemblertolaunch") as string ?? "";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Microsoft.Win32.RegistryKey key = Program.preferencesKey;
            key.SetValue("processor", radioButton6809.Checked ? 6809 : 6800);
            key.SetValue("os", comboBoxOS.Text);
            key.SetValue("useosequates", checkBoxUseOSEquates.Checked ? 1 : 0);
            key.SetValue("assemblyoutput", checkBoxAssemblyOutput.Checked ? 1 : 0);
            key.SetValue("forcedirextaddressing", checkBoxForceDirectExtendedAddressing.Checked ? 1 : 0);
            key.SetValue("applytoallnew", checkBoxApplyToAllNew.Checked ? 1 : 0);
            key.SetValue("forcedsticky", checkBoxForcedSticky.Checked ? 1 : 0);
            key.SetValue("literalsticky", checkBoxLiteralSticky.Checked ? 1 : 0);
            key.SetValue("fillunusedwithrmb", checkBoxFillUnusedWithRMB.Checked ? "Y" : "N");
            // Text that is empty or only spaces removes the value; DeleteValue with false does not
            // throw when the value is already absent, so Load then gets null and shows an empty
            // box.
            if (textBoxAssemblerToLaunch.Text.Trim().Length > 0)
            {
                key.SetValue("assemblertolaunch", textBoxAssemblerToLaunch.Text.Trim());
            }
            else
            {
                key.DeleteValue("assemblertolaunch", false);
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxAssemblerToLaunch.Text = fileDialog.FileName;
            }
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
            this.groupBoxProcessor = new System.Windows.Forms.GroupBox();
            this.radioButton6800 = new System.Windows.Forms.RadioButton();
            this.radioButton6809 = new System.Windows.Forms.RadioButton();
            this.labelOS = new System.Windows.Forms.Label();
            this.comboBoxOS = new System.Windows.Forms.ComboBox();
            this.checkBoxUseOSEquates = new System.Windows.Forms.CheckBox();
            this.checkBoxAssemblyOutput = new System.Windows.Forms.CheckBox();
            this.checkBoxForceDirectExtendedAddressing = new System.Windows.Forms.CheckBox();
            this.checkBoxFillUnusedWithRMB = new System.Windows.Forms.CheckBox();
            this.checkBoxApplyToAllNew = new System.Windows.Forms.CheckBox();
            this.checkBoxForcedSticky = new System.Windows.Forms.CheckBox();
            this.checkBoxLiteralSticky = new System.Windows.Forms.CheckBox();
            this.labelAssemblerToLaunch = new System.Windows.Forms.Label();
            this.textBoxAssemblerToLaunch = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxProcessor.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxProcessor
            // 
            this.groupBoxProcessor.Controls.Add(this.radioButton6800);
            this.groupBoxProcessor.Controls.Add(this.radioButton6809);
            this.groupBoxProcessor.Location = new System.Drawing.Point(12, 12);
            this.groupBoxProcessor.Name = "groupBoxProcessor";
            this.groupBoxProcessor.Size = new System.Drawing.Size(200, 45);
            this.groupBoxProcessor.TabIndex = 0;
            this.groupBoxProcessor.TabStop = false;
            this.groupBoxProcessor.Text = "Processor";
            // 
            // radioButton6800
            // 
            this.radioButton6800.AutoSize = true;
            this.radioButton6800.Location = new System.Drawing.Point(10, 19);
            this.radioButton6800.Name = "radioButton6800";
            this.radioButton6800.Size = new System.Drawing.Size(49, 17);
            this.radioButton6800.TabIndex = 0;
            this.radioButton6800.Text = "6800";
            // 
            // radioButton6809
            // 
            this.radioButton6809.AutoSize = true;
            this.radioButton6809.Location = new System.Drawing.Point(90, 19);
            this.radioButton6809.Name = "radioButton6809";
            this.radioButton6809.Size = new System.Drawing.Size(49, 17);
            this.radioButton6809.TabIndex = 1;
            this.radioButton6809.Text = "6809";
            // 
            // labelOS
            // 
            this.labelOS.AutoSize = true;
            this.labelOS.Location = new System.Drawing.Point(230, 30);
            this.labelOS.Name = "labelOS";
            this.labelOS.Size = new System.Drawing.Size(25, 13);
            this.labelOS.TabIndex = 1;
            this.labelOS.Text = "OS:";
            // 
            // comboBoxOS
            // 
            this.comboBoxOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOS.Location = new System.Drawing.Point(262, 27);
            this.comboBoxOS.Name = "comboBoxOS";
            this.comboBoxOS.Size = new System.Drawing.Size(110, 21);
            this.comboBoxOS.TabIndex = 2;
            // 
            // checkBoxUseOSEquates
            // 
            this.checkBoxUseOSEquates.AutoSize = true;
            this.checkBoxUseOSEquates.Location = new System.Drawing.Point(12, 66);
            this.checkBoxUseOSEquates.Name = "checkBoxUseOSEquates";
            this.checkBoxUseOSEquates.Size = new System.Drawing.Size(103, 17);
            this.checkBoxUseOSEquates.TabIndex = 3;
            this.checkBoxUseOSEquates.Text = "Use OS equates";
            // 
            // checkBoxAssemblyOutput
            // 
            this.checkBoxAssemblyOutput.AutoSize = true;
            this.checkBoxAssemblyOutput.Location = new System.Drawing.Point(12, 89);
            this.checkBoxAssemblyOutput.Name = "checkBoxAssemblyOutput";
            this.checkBoxAssemblyOutput.Size = new System.Drawing.Size(104, 17);
            this.checkBoxAssemblyOutput.TabIndex = 4;
            this.checkBoxAssemblyOutput.Text = "Assembly output";
            // 
            // checkBoxForceDirectExtendedAddressing
            // 
            this.checkBoxForceDirectExtendedAddressing.AutoSize = true;
            this.checkBoxForceDirectExtendedAddressing.Location = new System.Drawing.Point(12, 112);
            this.checkBoxForceDirectExtendedAddressing.Name = "checkBoxForceDirectExtendedAddressing";
            this.checkBoxForceDirectExtendedAddressing.Size = new System.Drawing.Size(184, 17);
            this.checkBoxForceDirectExtendedAddressing.TabIndex = 5;
            this.checkBoxForceDirectExtendedAddressing.Text = "Force direct/extended addressing";
            // 
            // checkBoxFillUnusedWithRMB
            // 
            this.checkBoxFillUnusedWithRMB.AutoSize = true;
            this.checkBoxFillUnusedWithRMB.Location = new System.Drawing.Point(12, 135);
            this.checkBoxFillUnusedWithRMB.Name = "checkBoxFillUnusedWithRMB";
            this.checkBoxFillUnusedWithRMB.Size = new System.Drawing.Size(125, 17);
            this.checkBoxFillUnusedWithRMB.TabIndex = 6;
            this.checkBoxFillUnusedWithRMB.Text = "Fill unused with RMB";
            // 
            // checkBoxApplyToAllNew
            // 
            this.checkBoxApplyToAllNew.AutoSize = true;
            this.checkBoxApplyToAllNew.Location = new System.Drawing.Point(230, 66);
            this.checkBoxApplyToAllNew.Name = "checkBoxApplyToAllNew";
            this.checkBoxApplyToAllNew.Size = new System.Drawing.Size(142, 17);
            this.checkBoxApplyToAllNew.TabIndex = 7;
            this.checkBoxApplyToAllNew.Text = "Apply to all new binaries";
            // 
            // checkBoxForcedSticky
            // 
            this.checkBoxForcedSticky.AutoSize = true;
            this.checkBoxForcedSticky.Location = new System.Drawing.Point(230, 89);
            this.checkBoxForcedSticky.Name = "checkBoxForcedSticky";
            this.checkBoxForcedSticky.Size = new System.Drawing.Size(140, 17);
            this.checkBoxForcedSticky.TabIndex = 8;
            this.checkBoxForcedSticky.Text = "Forced operand is sticky";
            // 
            // checkBoxLiteralSticky
            // 
            this.checkBoxLiteralSticky.AutoSize = true;
            this.checkBoxLiteralSticky.Location = new System.Drawing.Point(230, 112);
            this.checkBoxLiteralSticky.Name = "checkBoxLiteralSticky";
            this.checkBoxLiteralSticky.Size = new System.Drawing.Size(137, 17);
            this.checkBoxLiteralSticky.TabIndex = 9;
            this.checkBoxLiteralSticky.Text = "Literal operand is sticky";
            // 
            // labelAssemblerToLaunch
            // 
            this.labelAssemblerToLaunch.AutoSize = true;
            this.labelAssemblerToLaunch.Location = new System.Drawing.Point(12, 166);
            this.labelAssemblerToLaunch.Name = "labelAssemblerToLaunch";
            this.labelAssemblerToLaunch.Size = new System.Drawing.Size(106, 13);
            this.labelAssemblerToLaunch.TabIndex = 10;
            this.labelAssemblerToLaunch.Text = "Assembler to launch:";
            // 
            // textBoxAssemblerToLaunch
            // 
            this.textBoxAssemblerToLaunch.Location = new System.Drawing.Point(12, 184);
            this.textBoxAssemblerToLaunch.Name = "textBoxAssemblerToLaunch";
            this.textBoxAssemblerToLaunch.Size = new System.Drawing.Size(330, 20);
            this.textBoxAssemblerToLaunch.TabIndex = 11;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(348, 182);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(30, 23);
            this.buttonBrowse.TabIndex = 12;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(222, 218);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(303, 218);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            // 
            // frmPreferences
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(390, 253);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxAssemblerToLaunch);
            this.Controls.Add(this.labelAssemblerToLaunch);
            this.Controls.Add(this.checkBoxLiteralSticky);
            this.Controls.Add(this.checkBoxForcedSticky);
            this.Controls.Add(this.checkBoxApplyToAllNew);
            this.Controls.Add(this.checkBoxFillUnusedWithRMB);
            this.Controls.Add(this.checkBoxForceDirectExtendedAddressing);
            this.Controls.Add(this.checkBoxAssemblyOutput);
            this.Controls.Add(this.checkBoxUseOSEquates);
            this.Controls.Add(this.comboBoxOS);
            this.Controls.Add(this.labelOS);
            this.Controls.Add(this.groupBoxProcessor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPreferences";
            this.ShowInTaskbar = false;
            this.Text = "Preferences";
            this.Load += new System.EventHandler(this.frmPreferences_Load);
            this.groupBoxProcessor.ResumeLayout(false);
            this.groupBoxProcessor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxProcessor;
        private System.Windows.Forms.RadioButton radioButton6800;
        private System.Windows.Forms.RadioButton radioButton6809;
        private System.Windows.Forms.Label labelOS;
        private System.Windows.Forms.ComboBox comboBoxOS;
        private System.Windows.Forms.CheckBox checkBoxUseOSEquates;
        private System.Windows.Forms.CheckBox checkBoxAssemblyOutput;
        private System.Windows.Forms.CheckBox checkBoxForceDirectExtendedAddressing;
        private System.Windows.Forms.CheckBox checkBoxFillUnusedWithRMB;
        private System.Windows.Forms.CheckBox checkBoxApplyToAllNew;
        private System.Windows.Forms.CheckBox checkBoxForcedSticky;
        private System.Windows.Forms.CheckBox checkBoxLiteralSticky;
        private System.Windows.Forms.Label labelAssemblerToLaunch;
        private System.Windows.Forms.TextBox textBoxAssemblerToLaunch;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
