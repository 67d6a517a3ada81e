namespace DA68Sharp
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.goToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findPreviousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.gotoOperandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gotoReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.returnFromOperandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.showSubRoutinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showMemoryLoadedRangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertBinToSTXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeCMDFileContiguousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.launchAssemblerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goToDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonOpenFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveFile = new System.Windows.Forms.ToolStripButton();
            this.listViewSource = new System.Windows.Forms.ListView();
            this.contextMenuStripListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.gotoOperandToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.gotoReferenceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.forcedOperandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.literalOperandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalOperqandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxProcessor = new System.Windows.Forms.GroupBox();
            this.radioButton6800 = new System.Windows.Forms.RadioButton();
            this.radioButton6809 = new System.Windows.Forms.RadioButton();
            this.groupBoxOS = new System.Windows.Forms.GroupBox();
            this.radioButtonNoOS = new System.Windows.Forms.RadioButton();
            this.radioButtonFLEXOS = new System.Windows.Forms.RadioButton();
            this.radioButtonOS9Module = new System.Windows.Forms.RadioButton();
            this.radioButtonUniFLEXFile = new System.Windows.Forms.RadioButton();
            this.checkBoxAssemblyOutput = new System.Windows.Forms.CheckBox();
            this.checkBoxUseOSEquates = new System.Windows.Forms.CheckBox();
            this.checkBoxForceDirectExtendedAddressing = new System.Windows.Forms.CheckBox();
            this.checkBoxFillUnusedWithRMB = new System.Windows.Forms.CheckBox();
            this.labelMaxSymbolSize = new System.Windows.Forms.Label();
            this.textBoxMaxSymbolSize = new System.Windows.Forms.TextBox();
            this.groupBoxControls = new System.Windows.Forms.GroupBox();
            this.textBoxEditControlToAdd = new System.Windows.Forms.TextBox();
            this.buttonAddress = new System.Windows.Forms.Button();
            this.buttonByte = new System.Windows.Forms.Button();
            this.buttonByteWbit7 = new System.Windows.Forms.Button();
            this.buttonHex = new System.Windows.Forms.Button();
            this.buttonInstruction = new System.Windows.Forms.Button();
            this.buttonWord = new System.Windows.Forms.Button();
            this.buttonOffset16Bit = new System.Windows.Forms.Button();
            this.checkBoxForcedOperand = new System.Windows.Forms.CheckBox();
            this.checkBoxLiteralOperand = new System.Windows.Forms.CheckBox();
            this.listViewControls = new System.Windows.Forms.ListView();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonGo = new System.Windows.Forms.Button();
            this.buttonPause = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStripListView.SuspendLayout();
            this.groupBoxProcessor.SuspendLayout();
            this.groupBoxOS.SuspendLayout();
            this.groupBoxControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.recentFilesToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.toolStripSeparator1,
            this.goToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // recentFilesToolStripMenuItem
            // 
            this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.recentFilesToolStripMenuItem.Text = "&Recent files";
            this.recentFilesToolStripMenuItem.Click += new System.EventHandler(this.recentFilesToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // goToolStripMenuItem
            // 
            this.goToolStripMenuItem.Name = "goToolStripMenuItem";
            this.goToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.goToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.goToolStripMenuItem.Text = "&Go";
            this.goToolStripMenuItem.Click += new System.EventHandler(this.goToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.toolStripSeparator3,
            this.findToolStripMenuItem,
            this.findNextToolStripMenuItem,
            this.findPreviousToolStripMenuItem,
            this.toolStripSeparator4,
            this.gotoOperandToolStripMenuItem,
            this.gotoReferenceToolStripMenuItem,
            this.returnFromOperandToolStripMenuItem,
            this.toolStripSeparator5,
            this.showSubRoutinesToolStripMenuItem,
            this.showMemoryLoadedRangesToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(237, 6);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.findToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.findToolStripMenuItem.Text = "&Find...";
            this.findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // findNextToolStripMenuItem
            // 
            this.findNextToolStripMenuItem.Name = "findNextToolStripMenuItem";
            this.findNextToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.findNextToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.findNextToolStripMenuItem.Text = "Find &next";
            this.findNextToolStripMenuItem.Click += new System.EventHandler(this.findNextToolStripMenuItem_Click);
            // 
            // findPreviousToolStripMenuItem
            // 
            this.findPreviousToolStripMenuItem.Name = "findPreviousToolStripMenuItem";
            this.findPreviousToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F3)));
            this.findPreviousToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.findPreviousToolStripMenuItem.Text = "Find &previous";
            this.findPreviousToolStripMenuItem.Click += new System.EventHandler(this.findPreviousToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(237, 6);
            // 
            // gotoOperandToolStripMenuItem
            // 
            this.gotoOperandToolStripMenuItem.Name = "gotoOperandToolStripMenuItem";
            this.gotoOperandToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.gotoOperandToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.gotoOperandToolStripMenuItem.Text = "Go to &operand";
            this.gotoOperandToolStripMenuItem.Click += new System.EventHandler(this.gotoOperandToolStripMenuItem_Click);
            // 
            // gotoReferenceToolStripMenuItem
            // 
            this.gotoReferenceToolStripMenuItem.Name = "gotoReferenceToolStripMenuItem";
            this.gotoReferenceToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.gotoReferenceToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.gotoReferenceToolStripMenuItem.Text = "Go to &reference";
            this.gotoReferenceToolStripMenuItem.Click += new System.EventHandler(this.gotoReferenceToolStripMenuItem_Click);
            // 
            // returnFromOperandToolStripMenuItem
            // 
            this.returnFromOperandToolStripMenuItem.Name = "returnFromOperandToolStripMenuItem";
            this.returnFromOperandToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.returnFromOperandToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.returnFromOperandToolStripMenuItem.Text = "Re&turn from operand";
            this.returnFromOperandToolStripMenuItem.Click += new System.EventHandler(this.returnFromOperandToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(237, 6);
            // 
            // showSubRoutinesToolStripMenuItem
            // 
            this.showSubRoutinesToolStripMenuItem.Name = "showSubRoutinesToolStripMenuItem";
            this.showSubRoutinesToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.showSubRoutinesToolStripMenuItem.Text = "Show &subroutines...";
            this.showSubRoutinesToolStripMenuItem.Click += new System.EventHandler(this.showSubRoutinesToolStripMenuItem_Click);
            // 
            // showMemoryLoadedRangesToolStripMenuItem
            // 
            this.showMemoryLoadedRangesToolStripMenuItem.Name = "showMemoryLoadedRangesToolStripMenuItem";
            this.showMemoryLoadedRangesToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.showMemoryLoadedRangesToolStripMenuItem.Text = "Show &memory loaded ranges...";
            this.showMemoryLoadedRangesToolStripMenuItem.Click += new System.EventHandler(this.showMemoryLoadedRangesToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem,
            this.convertBinToSTXToolStripMenuItem,
            this.makeCMDFileContiguousToolStripMenuItem,
            this.launchAssemblerToolStripMenuItem,
            this.goToDirectoryToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.preferencesToolStripMenuItem.Text = "&Preferences...";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // convertBinToSTXToolStripMenuItem
            // 
            this.convertBinToSTXToolStripMenuItem.Name = "convertBinToSTXToolStripMenuItem";
            this.convertBinToSTXToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.convertBinToSTXToolStripMenuItem.Text = "Convert &BIN to STX...";
            this.convertBinToSTXToolStripMenuItem.Click += new System.EventHandler(this.convertBinToSTXToolStripMenuItem_Click);
            // 
            // makeCMDFileContiguousToolStripMenuItem
            // 
            this.makeCMDFileContiguousToolStripMenuItem.Name = "makeCMDFileContiguousToolStripMenuItem";
            this.makeCMDFileContiguousToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.makeCMDFileContiguousToolStripMenuItem.Text = "&Make CMD file contiguous...";
            this.makeCMDFileContiguousToolStripMenuItem.Click += new System.EventHandler(this.makeCMDFileContiguousToolStripMenuItem_Click);
            // 
            // launchAssemblerToolStripMenuItem
            // 
            this.launchAssemblerToolStripMenuItem.Name = "launchAssemblerToolStripMenuItem";
            this.launchAssemblerToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.launchAssemblerToolStripMenuItem.Text = "&Launch assembler";
            this.launchAssemblerToolStripMenuItem.Click += new System.EventHandler(this.launchAssemblerToolStripMenuItem_Click);
            // 
            // goToDirectoryToolStripMenuItem
            // 
            this.goToDirectoryToolStripMenuItem.Name = "goToDirectoryToolStripMenuItem";
            this.goToDirectoryToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.goToDirectoryToolStripMenuItem.Text = "Go to &directory";
            this.goToDirectoryToolStripMenuItem.Click += new System.EventHandler(this.goToDirectoryToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpContentsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.helpContentsToolStripMenuItem.Text = "&Contents";
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpenFile,
            this.toolStripButtonSaveFile});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1000, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonOpenFile
            // 
            this.toolStripButtonOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonOpenFile.Name = "toolStripButtonOpenFile";
            this.toolStripButtonOpenFile.Size = new System.Drawing.Size(40, 22);
            this.toolStripButtonOpenFile.Text = "Open";
            this.toolStripButtonOpenFile.ToolTipText = "Open a binary or control file";
            this.toolStripButtonOpenFile.Click += new System.EventHandler(this.toolStripButtonOpenFile_Click);
            // 
            // toolStripButtonSaveFile
            // 
            this.toolStripButtonSaveFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSaveFile.Name = "toolStripButtonSaveFile";
            this.toolStripButtonSaveFile.Size = new System.Drawing.Size(35, 22);
            this.toolStripButtonSaveFile.Text = "Save";
            this.toolStripButtonSaveFile.ToolTipText = "Save the control, symbol and comment files";
            this.toolStripButtonSaveFile.Click += new System.EventHandler(this.toolStripButtonSaveFile_Click);
            // 
            // listViewSource
            // 
            this.listViewSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSource.ContextMenuStrip = this.contextMenuStripListView;
            this.listViewSource.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewSource.FullRowSelect = true;
            this.listViewSource.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewSource.HideSelection = false;
            this.listViewSource.Location = new System.Drawing.Point(12, 52);
            this.listViewSource.Name = "listViewSource";
            this.listViewSource.Size = new System.Drawing.Size(696, 697);
            this.listViewSource.TabIndex = 2;
            this.listViewSource.UseCompatibleStateImageBehavior = false;
            this.listViewSource.View = System.Windows.Forms.View.Details;
            this.listViewSource.Click += new System.EventHandler(this.listViewSource_Click);
            this.listViewSource.SelectedIndexChanged += new System.EventHandler(this.listViewSource_SelectedIndexChanged);
            this.listViewSource.DoubleClick += new System.EventHandler(this.listViewSource_DoubleClick);
            this.listViewSource.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listViewSource_KeyPress);
            // 
            // contextMenuStripListView
            // 
            this.contextMenuStripListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem1,
            this.gotoOperandToolStripMenuItem1,
            this.gotoReferenceToolStripMenuItem1,
            this.toolStripSeparator6,
            this.forcedOperandToolStripMenuItem,
            this.literalOperandToolStripMenuItem,
            this.normalOperqandToolStripMenuItem});
            this.contextMenuStripListView.Name = "contextMenuStripListView";
            this.contextMenuStripListView.Size = new System.Drawing.Size(170, 142);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.Size = new System.Drawing.Size(169, 22);
            this.copyToolStripMenuItem1.Text = "Copy";
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // gotoOperandToolStripMenuItem1
            // 
            this.gotoOperandToolStripMenuItem1.Name = "gotoOperandToolStripMenuItem1";
            this.gotoOperandToolStripMenuItem1.Size = new System.Drawing.Size(169, 22);
            this.gotoOperandToolStripMenuItem1.Text = "Go to operand";
            this.gotoOperandToolStripMenuItem1.Click += new System.EventHandler(this.gotoOperandToolStripMenuItem1_Click);
            // 
            // gotoReferenceToolStripMenuItem1
            // 
            this.gotoReferenceToolStripMenuItem1.Name = "gotoReferenceToolStripMenuItem1";
            this.gotoReferenceToolStripMenuItem1.Size = new System.Drawing.Size(169, 22);
            this.gotoReferenceToolStripMenuItem1.Text = "Go to reference";
            this.gotoReferenceToolStripMenuItem1.Click += new System.EventHandler(this.gotoReferenceToolStripMenuItem1_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(166, 6);
            // 
            // forcedOperandToolStripMenuItem
            // 
            this.forcedOperandToolStripMenuItem.Name = "forcedOperandToolStripMenuItem";
            this.forcedOperandToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.forcedOperandToolStripMenuItem.Text = "Forced operand";
            this.forcedOperandToolStripMenuItem.Click += new System.EventHandler(this.forcedOperandToolStripMenuItem_Click);
            // 
            // literalOperandToolStripMenuItem
            // 
            this.literalOperandToolStripMenuItem.Name = "literalOperandToolStripMenuItem";
            this.literalOperandToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.literalOperandToolStripMenuItem.Text = "Literal operand";
            this.literalOperandToolStripMenuItem.Click += new System.EventHandler(this.literalOperandToolStripMenuItem_Click);
            // 
            // normalOperqandToolStripMenuItem
            // 
            this.normalOperqandToolStripMenuItem.Name = "normalOperqandToolStripMenuItem";
            this.normalOperqandToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.normalOperqandToolStripMenuItem.Text = "Normal operand";
            this.normalOperqandToolStripMenuItem.Click += new System.EventHandler(this.normalOperqandToolStripMenuItem_Click);
            // 
            // groupBoxProcessor
            // 
            this.groupBoxProcessor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxProcessor.Controls.Add(this.radioButton6800);
            this.groupBoxProcessor.Controls.Add(this.radioButton6809);
            this.groupBoxProcessor.Location = new System.Drawing.Point(720, 52);
            this.groupBoxProcessor.Name = "groupBoxProcessor";
            this.groupBoxProcessor.Size = new System.Drawing.Size(268, 45);
            this.groupBoxProcessor.TabIndex = 3;
            this.groupBoxProcessor.TabStop = false;
            this.groupBoxProcessor.Text = "Processor";
            // 
            // radioButton6800
            // 
            this.radioButton6800.AutoSize = true;
            this.radioButton6800.Checked = true;
            this.radioButton6800.Location = new System.Drawing.Point(10, 19);
            this.radioButton6800.Name = "radioButton6800";
            this.radioButton6800.Size = new System.Drawing.Size(49, 17);
            this.radioButton6800.TabIndex = 0;
            this.radioButton6800.TabStop = true;
            this.radioButton6800.Text = "6800";
            this.radioButton6800.UseVisualStyleBackColor = true;
            this.radioButton6800.CheckedChanged += new System.EventHandler(this.radioButton6800_CheckedChanged);
            // 
            // radioButton6809
            // 
            this.radioButton6809.AutoSize = true;
            this.radioButton6809.Location = new System.Drawing.Point(90, 19);
            this.radioButton6809.Name = "radioButton6809";
            this.radioButton6809.Size = new System.Drawing.Size(49, 17);
            this.radioButton6809.TabIndex = 1;
            this.radioButton6809.Text = "6809";
            this.radioButton6809.UseVisualStyleBackColor = true;
            this.radioButton6809.CheckedChanged += new System.EventHandler(this.radioButton6809_CheckedChanged);
            // 
            // groupBoxOS
            // 
            this.groupBoxOS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOS.Controls.Add(this.radioButtonNoOS);
            this.groupBoxOS.Controls.Add(this.radioButtonFLEXOS);
            this.groupBoxOS.Controls.Add(this.radioButtonOS9Module);
            this.groupBoxOS.Controls.Add(this.radioButtonUniFLEXFile);
            this.groupBoxOS.Location = new System.Drawing.Point(720, 100);
            this.groupBoxOS.Name = "groupBoxOS";
            this.groupBoxOS.Size = new System.Drawing.Size(268, 68);
            this.groupBoxOS.TabIndex = 4;
            this.groupBoxOS.TabStop = false;
            this.groupBoxOS.Text = "Operating system";
            // 
            // radioButtonNoOS
            // 
            this.radioButtonNoOS.AutoSize = true;
            this.radioButtonNoOS.Location = new System.Drawing.Point(10, 19);
            this.radioButtonNoOS.Name = "radioButtonNoOS";
            this.radioButtonNoOS.Size = new System.Drawing.Size(51, 17);
            this.radioButtonNoOS.TabIndex = 0;
            this.radioButtonNoOS.Text = "No OS";
            this.radioButtonNoOS.UseVisualStyleBackColor = true;
            this.radioButtonNoOS.CheckedChanged += new System.EventHandler(this.checkBoxNoOS_CheckedChanged);
            // 
            // radioButtonFLEXOS
            // 
            this.radioButtonFLEXOS.AutoSize = true;
            this.radioButtonFLEXOS.Location = new System.Drawing.Point(90, 19);
            this.radioButtonFLEXOS.Name = "radioButtonFLEXOS";
            this.radioButtonFLEXOS.Size = new System.Drawing.Size(51, 17);
            this.radioButtonFLEXOS.TabIndex = 1;
            this.radioButtonFLEXOS.Text = "FLEX";
            this.radioButtonFLEXOS.UseVisualStyleBackColor = true;
            this.radioButtonFLEXOS.CheckedChanged += new System.EventHandler(this.checkBoxFLEXOS_CheckedChanged);
            // 
            // radioButtonOS9Module
            // 
            this.radioButtonOS9Module.AutoSize = true;
            this.radioButtonOS9Module.Location = new System.Drawing.Point(10, 43);
            this.radioButtonOS9Module.Name = "radioButtonOS9Module";
            this.radioButtonOS9Module.Size = new System.Drawing.Size(80, 17);
            this.radioButtonOS9Module.TabIndex = 2;
            this.radioButtonOS9Module.Text = "OS-9 module";
            this.radioButtonOS9Module.UseVisualStyleBackColor = true;
            this.radioButtonOS9Module.CheckedChanged += new System.EventHandler(this.checkBoxOS9Module_CheckedChanged);
            // 
            // radioButtonUniFLEXFile
            // 
            this.radioButtonUniFLEXFile.AutoSize = true;
            this.radioButtonUniFLEXFile.Location = new System.Drawing.Point(130, 43);
            this.radioButtonUniFLEXFile.Name = "radioButtonUniFLEXFile";
            this.radioButtonUniFLEXFile.Size = new System.Drawing.Size(80, 17);
            this.radioButtonUniFLEXFile.TabIndex = 3;
            this.radioButtonUniFLEXFile.Text = "UniFLEX file";
            this.radioButtonUniFLEXFile.UseVisualStyleBackColor = true;
            this.radioButtonUniFLEXFile.CheckedChanged += new System.EventHandler(this.checkBoxUniFLEXOS_CheckedChanged);
            // 
            // checkBoxAssemblyOutput
            // 
            this.checkBoxAssemblyOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxAssemblyOutput.AutoSize = true;
            this.checkBoxAssemblyOutput.Location = new System.Drawing.Point(730, 174);
            this.checkBoxAssemblyOutput.Name = "checkBoxAssemblyOutput";
            this.checkBoxAssemblyOutput.Size = new System.Drawing.Size(104, 17);
            this.checkBoxAssemblyOutput.TabIndex = 5;
            this.checkBoxAssemblyOutput.Text = "Assembly output";
            this.checkBoxAssemblyOutput.UseVisualStyleBackColor = true;
            this.checkBoxAssemblyOutput.CheckedChanged += new System.EventHandler(this.checkBoxAssemblyOutput_CheckedChanged);
            // 
            // checkBoxUseOSEquates
            // 
            this.checkBoxUseOSEquates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxUseOSEquates.AutoSize = true;
            this.checkBoxUseOSEquates.Location = new System.Drawing.Point(730, 196);
            this.checkBoxUseOSEquates.Name = "checkBoxUseOSEquates";
            this.checkBoxUseOSEquates.Size = new System.Drawing.Size(103, 17);
            this.checkBoxUseOSEquates.TabIndex = 6;
            this.checkBoxUseOSEquates.Text = "Use OS equates";
            this.checkBoxUseOSEquates.UseVisualStyleBackColor = true;
            this.checkBoxUseOSEquates.CheckedChanged += new System.EventHandler(this.checkBoxUseOSEquates_CheckedChanged);
            // 
            // checkBoxForceDirectExtendedAddressing
            // 
            this.checkBoxForceDirectExtendedAddressing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxForceDirectExtendedAddressing.AutoSize = true;
            this.checkBoxForceDirectExtendedAddressing.Location = new System.Drawing.Point(730, 218);
            this.checkBoxForceDirectExtendedAddressing.Name = "checkBoxForceDirectExtendedAddressing";
            this.checkBoxForceDirectExtendedAddressing.Size = new System.Drawing.Size(184, 17);
            this.checkBoxForceDirectExtendedAddressing.TabIndex = 7;
            this.checkBoxForceDirectExtendedAddressing.Text = "Force direct/extended addressing";
            this.checkBoxForceDirectExtendedAddressing.UseVisualStyleBackColor = true;
            this.checkBoxForceDirectExtendedAddressing.CheckedChanged += new System.EventHandler(this.checkBoxForceDirectExtendedAddressing_CheckedChanged);
            // 
            // checkBoxFillUnusedWithRMB
            // 
            this.checkBoxFillUnusedWithRMB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxFillUnusedWithRMB.AutoSize = true;
            this.checkBoxFillUnusedWithRMB.Location = new System.Drawing.Point(730, 240);
            this.checkBoxFillUnusedWithRMB.Name = "checkBoxFillUnusedWithRMB";
            this.checkBoxFillUnusedWithRMB.Size = new System.Drawing.Size(125, 17);
            this.checkBoxFillUnusedWithRMB.TabIndex = 8;
            this.checkBoxFillUnusedWithRMB.Text = "Fill unused with RMB";
            this.checkBoxFillUnusedWithRMB.UseVisualStyleBackColor = true;
            this.checkBoxFillUnusedWithRMB.CheckStateChanged += new System.EventHandler(this.checkBoxFillUnusedWithRMB_CheckStateChanged);
            // 
            // labelMaxSymbolSize
            // 
            this.labelMaxSymbolSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMaxSymbolSize.AutoSize = true;
            this.labelMaxSymbolSize.Location = new System.Drawing.Point(730, 267);
            this.labelMaxSymbolSize.Name = "labelMaxSymbolSize";
            this.labelMaxSymbolSize.Size = new System.Drawing.Size(86, 13);
            this.labelMaxSymbolSize.TabIndex = 9;
            this.labelMaxSymbolSize.Text = "Max symbol size";
            // 
            // textBoxMaxSymbolSize
            // 
            this.textBoxMaxSymbolSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMaxSymbolSize.Location = new System.Drawing.Point(846, 264);
            this.textBoxMaxSymbolSize.Name = "textBoxMaxSymbolSize";
            this.textBoxMaxSymbolSize.Size = new System.Drawing.Size(40, 20);
            this.textBoxMaxSymbolSize.TabIndex = 10;
            this.textBoxMaxSymbolSize.Text = "8";
            this.textBoxMaxSymbolSize.TextChanged += new System.EventHandler(this.textBoxMaxSymbolSize_TextChanged);
            // 
            // groupBoxControls
            // 
            this.groupBoxControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxControls.Controls.Add(this.textBoxEditControlToAdd);
            this.groupBoxControls.Controls.Add(this.buttonAddress);
            this.groupBoxControls.Controls.Add(this.buttonByte);
            this.groupBoxControls.Controls.Add(this.buttonByteWbit7);
            this.groupBoxControls.Controls.Add(this.buttonHex);
            this.groupBoxControls.Controls.Add(this.buttonInstruction);
            this.groupBoxControls.Controls.Add(this.buttonWord);
            this.groupBoxControls.Controls.Add(this.buttonOffset16Bit);
            this.groupBoxControls.Controls.Add(this.checkBoxForcedOperand);
            this.groupBoxControls.Controls.Add(this.checkBoxLiteralOperand);
            this.groupBoxControls.Location = new System.Drawing.Point(720, 292);
            this.groupBoxControls.Name = "groupBoxControls";
            this.groupBoxControls.Size = new System.Drawing.Size(268, 150);
            this.groupBoxControls.TabIndex = 11;
            this.groupBoxControls.TabStop = false;
            this.groupBoxControls.Text = "Control to add";
            // 
            // textBoxEditControlToAdd
            // 
            this.textBoxEditControlToAdd.Location = new System.Drawing.Point(10, 19);
            this.textBoxEditControlToAdd.MaxLength = 4;
            this.textBoxEditControlToAdd.Name = "textBoxEditControlToAdd";
            this.textBoxEditControlToAdd.Size = new System.Drawing.Size(60, 20);
            this.textBoxEditControlToAdd.TabIndex = 0;
            this.textBoxEditControlToAdd.TextChanged += new System.EventHandler(this.textBoxEditControlToAdd_TextChanged);
            // 
            // buttonAddress
            // 
            this.buttonAddress.Location = new System.Drawing.Point(10, 45);
            this.buttonAddress.Name = "buttonAddress";
            this.buttonAddress.Size = new System.Drawing.Size(80, 23);
            this.buttonAddress.TabIndex = 1;
            this.buttonAddress.Text = "&Address";
            this.buttonAddress.UseVisualStyleBackColor = true;
            this.buttonAddress.Click += new System.EventHandler(this.buttonAddress_Click);
            // 
            // buttonByte
            // 
            this.buttonByte.Location = new System.Drawing.Point(94, 45);
            this.buttonByte.Name = "buttonByte";
            this.buttonByte.Size = new System.Drawing.Size(80, 23);
            this.buttonByte.TabIndex = 2;
            this.buttonByte.Text = "&Byte";
            this.buttonByte.UseVisualStyleBackColor = true;
            this.buttonByte.Click += new System.EventHandler(this.buttonByte_Click);
            // 
            // buttonByteWbit7
            // 
            this.buttonByteWbit7.Location = new System.Drawing.Point(178, 45);
            this.buttonByteWbit7.Name = "buttonByteWbit7";
            this.buttonByteWbit7.Size = new System.Drawing.Size(80, 23);
            this.buttonByteWbit7.TabIndex = 3;
            this.buttonByteWbit7.Text = "Byte w/bit &7";
            this.buttonByteWbit7.UseVisualStyleBackColor = true;
            this.buttonByteWbit7.Click += new System.EventHandler(this.buttonByteWbit7_Click);
            // 
            // buttonHex
            // 
            this.buttonHex.Location = new System.Drawing.Point(10, 72);
            this.buttonHex.Name = "buttonHex";
            this.buttonHex.Size = new System.Drawing.Size(80, 23);
            this.buttonHex.TabIndex = 4;
            this.buttonHex.Text = "&Hex";
            this.buttonHex.UseVisualStyleBackColor = true;
            this.buttonHex.Click += new System.EventHandler(this.buttonHex_Click);
            // 
            // buttonInstruction
            // 
            this.buttonInstruction.Location = new System.Drawing.Point(94, 72);
            this.buttonInstruction.Name = "buttonInstruction";
            this.buttonInstruction.Size = new System.Drawing.Size(80, 23);
            this.buttonInstruction.TabIndex = 5;
            this.buttonInstruction.Text = "&Instruction";
            this.buttonInstruction.UseVisualStyleBackColor = true;
            this.buttonInstruction.Click += new System.EventHandler(this.buttonInstruction_Click);
            // 
            // buttonWord
            // 
            this.buttonWord.Location = new System.Drawing.Point(178, 72);
            this.buttonWord.Name = "buttonWord";
            this.buttonWord.Size = new System.Drawing.Size(80, 23);
            this.buttonWord.TabIndex = 6;
            this.buttonWord.Text = "&Word";
            this.buttonWord.UseVisualStyleBackColor = true;
            this.buttonWord.Click += new System.EventHandler(this.buttonWord_Click);
            // 
            // buttonOffset16Bit
            // 
            this.buttonOffset16Bit.Location = new System.Drawing.Point(10, 99);
            this.buttonOffset16Bit.Name = "buttonOffset16Bit";
            this.buttonOffset16Bit.Size = new System.Drawing.Size(80, 23);
            this.buttonOffset16Bit.TabIndex = 7;
            this.buttonOffset16Bit.Text = "&Offset";
            this.buttonOffset16Bit.UseVisualStyleBackColor = true;
            this.buttonOffset16Bit.Click += new System.EventHandler(this.buttonOffset16Bit_Click);
            // 
            // checkBoxForcedOperand
            // 
            this.checkBoxForcedOperand.AutoSize = true;
            this.checkBoxForcedOperand.Location = new System.Drawing.Point(100, 103);
            this.checkBoxForcedOperand.Name = "checkBoxForcedOperand";
            this.checkBoxForcedOperand.Size = new System.Drawing.Size(59, 17);
            this.checkBoxForcedOperand.TabIndex = 8;
            this.checkBoxForcedOperand.Text = "Forced";
            this.checkBoxForcedOperand.UseVisualStyleBackColor = true;
            this.checkBoxForcedOperand.CheckedChanged += new System.EventHandler(this.checkBoxForcedOperand_CheckedChanged);
            // 
            // checkBoxLiteralOperand
            // 
            this.checkBoxLiteralOperand.AutoSize = true;
            this.checkBoxLiteralOperand.Location = new System.Drawing.Point(178, 103);
            this.checkBoxLiteralOperand.Name = "checkBoxLiteralOperand";
            this.checkBoxLiteralOperand.Size = new System.Drawing.Size(56, 17);
            this.checkBoxLiteralOperand.TabIndex = 9;
            this.checkBoxLiteralOperand.Text = "Literal";
            this.checkBoxLiteralOperand.UseVisualStyleBackColor = true;
            this.checkBoxLiteralOperand.CheckedChanged += new System.EventHandler(this.checkBoxLiteralOperand_CheckedChanged);
            // 
            // listViewControls
            // 
            this.listViewControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewControls.FullRowSelect = true;
            this.listViewControls.HideSelection = false;
            this.listViewControls.Location = new System.Drawing.Point(720, 450);
            this.listViewControls.Name = "listViewControls";
            this.listViewControls.Size = new System.Drawing.Size(198, 270);
            this.listViewControls.TabIndex = 12;
            this.listViewControls.UseCompatibleStateImageBehavior = false;
            this.listViewControls.View = System.Windows.Forms.View.Details;
            this.listViewControls.SelectedIndexChanged += new System.EventHandler(this.listViewControls_SelectedIndexChanged);
            this.listViewControls.DoubleClick += new System.EventHandler(this.listViewControls_DoubleClick);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Location = new System.Drawing.Point(924, 450);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(64, 23);
            this.buttonDelete.TabIndex = 13;
            this.buttonDelete.Text = "&Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(924, 479);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(64, 23);
            this.buttonSave.TabIndex = 14;
            this.buttonSave.Text = "&Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonGo
            // 
            this.buttonGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGo.Location = new System.Drawing.Point(720, 726);
            this.buttonGo.Name = "buttonGo";
            this.buttonGo.Size = new System.Drawing.Size(84, 23);
            this.buttonGo.TabIndex = 15;
            this.buttonGo.Text = "&Go";
            this.buttonGo.UseVisualStyleBackColor = true;
            this.buttonGo.Click += new System.EventHandler(this.buttonGo_Click);
            // 
            // buttonPause
            // 
            this.buttonPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPause.Location = new System.Drawing.Point(812, 726);
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Size = new System.Drawing.Size(84, 23);
            this.buttonPause.TabIndex = 16;
            this.buttonPause.Text = "&Pause";
            this.buttonPause.UseVisualStyleBackColor = true;
            this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(904, 726);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 23);
            this.buttonCancel.TabIndex = 17;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 761);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonPause);
            this.Controls.Add(this.buttonGo);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.listViewControls);
            this.Controls.Add(this.groupBoxControls);
            this.Controls.Add(this.textBoxMaxSymbolSize);
            this.Controls.Add(this.labelMaxSymbolSize);
            this.Controls.Add(this.checkBoxFillUnusedWithRMB);
            this.Controls.Add(this.checkBoxForceDirectExtendedAddressing);
            this.Controls.Add(this.checkBoxUseOSEquates);
            this.Controls.Add(this.checkBoxAssemblyOutput);
            this.Controls.Add(this.groupBoxOS);
            this.Controls.Add(this.groupBoxProcessor);
            this.Controls.Add(this.listViewSource);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "DA68Sharp";
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStripListView.ResumeLayout(false);
            this.groupBoxProcessor.ResumeLayout(false);
            this.groupBoxProcessor.PerformLayout();
            this.groupBoxOS.ResumeLayout(false);
            this.groupBoxOS.PerformLayout();
            this.groupBoxControls.ResumeLayout(false);
            this.groupBoxControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem goToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findNextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findPreviousToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem gotoOperandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gotoReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem returnFromOperandToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem showSubRoutinesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showMemoryLoadedRangesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertBinToSTXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem makeCMDFileContiguousToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem launchAssemblerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goToDirectoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpenFile;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveFile;
        private System.Windows.Forms.ListView listViewSource;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripListView;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem gotoOperandToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem gotoReferenceToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem forcedOperandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem literalOperandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normalOperqandToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBoxProcessor;
        private System.Windows.Forms.RadioButton radioButton6800;
        private System.Windows.Forms.RadioButton radioButton6809;
        private System.Windows.Forms.GroupBox groupBoxOS;
        private System.Windows.Forms.RadioButton radioButtonNoOS;
        private System.Windows.Forms.RadioButton radioButtonFLEXOS;
        private System.Windows.Forms.RadioButton radioButtonOS9Module;
        private System.Windows.Forms.RadioButton radioButtonUniFLEXFile;
        private System.Windows.Forms.CheckBox checkBoxAssemblyOutput;
        private System.Windows.Forms.CheckBox checkBoxUseOSEquates;
        private System.Windows.Forms.CheckBox checkBoxForceDirectExtendedAddressing;
        private System.Windows.Forms.CheckBox checkBoxFillUnusedWithRMB;
        private System.Windows.Forms.Label labelMaxSymbolSize;
        private System.Windows.Forms.TextBox textBoxMaxSymbolSize;
        private System.Windows.Forms.GroupBox groupBoxControls;
        private System.Windows.Forms.TextBox textBoxEditControlToAdd;
        private System.Windows.Forms.Button buttonAddress;
        private System.Windows.Forms.Button buttonByte;
        private System.Windows.Forms.Button buttonByteWbit7;
        private System.Windows.Forms.Button buttonHex;
        private System.Windows.Forms.Button buttonInstruction;
        private System.Windows.Forms.Button buttonWord;
        private System.Windows.Forms.Button buttonOffset16Bit;
        private System.Windows.Forms.CheckBox checkBoxForcedOperand;
        private System.Windows.Forms.CheckBox checkBoxLiteralOperand;
        private System.Windows.Forms.ListView listViewControls;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonGo;
        private System.Windows.Forms.Button buttonPause;
        private System.Windows.Forms.Button buttonCancel;
    }
}
