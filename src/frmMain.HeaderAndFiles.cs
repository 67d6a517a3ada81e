/*
 * Builds the disassembler's constant-byte listing lines and listing header, opens a binary
 * together with its control tables, and writes those tables back to disk. Opening runs from
 * openToolStripMenuItem_Click, which offers to save changed tables and closes any open streams, to
 * OpenTheFileForProcessing, which may take the binary's name from a control file, and then to
 * ProcessFile, which sets every path field, loads the tables and reloads an earlier listing. DoHex
 * and BuildDoHexLine share m_sFCB_Count, currentFCBLine and sCurrentFCBAddress to pack up to eight
 * bytes per line. SaveControls sorts the comment and expression tables with the in-place partition
 * sort below before writing them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace DA68Sharp
{
    public partial class frmMain : Form
    {
        /////////////////////////////////////////////////////////////////

        private string BuildDoHexLine(int nOldFCBCount, bool need_lab, string pseudoOpMneumonic, byte c)
        {
            // Starts a new constant line. The returned string holds only the text after the
            // address and opcode columns, because that part is already sent out inside this
            // method. currentFCBLine holds the whole line, so that DoAfterComments can use it
            // later.
            string saved_work = "";

            // A pending text line is closed with a quote first. The same quote is added to
            // currentFCSLine so that its copy matches what was sent.
            SendOut(CheckTick("'"), true);
            if (currentFCSLine.Length > 0)
            {
                currentFCSLine += "'";
            }

            // A previous constant line that held one to three bytes gets its after-comments now,
            // and the counters are cleared. nOldFCBCount is the count DoHex captured before it
            // reset m_sFCB_Count.
            if ((sCurrentFCBAddress != 0xFFFF) && (nOldFCBCount < 4) && (nOldFCBCount > 0))
            {
                DoAfterComments(addressForCommentOnModeChange, currentFCBLine);

                m_sFCB_Count = 0;
                currentFCBLine = "";
                nOldFCBCount = 0;
            }

            // A pending text line is flushed the same way, so its after-comments come out before
            // the new line starts.
            if (m_sFCS_Count > 0)
            {
                DoAfterComments(addressForCommentOnModeChange, currentFCSLine);
                m_sFCS_Count = 0;
                currentFCSLine = "";
                nOldFCBCount = 0;
            }

            // The new line's address is recorded. Any after-comments emitted when this line is
            // later closed use addressForCommentOnModeChange.
            hexValue = HexToAscii(m_sCurrentAddress);
            sCurrentFCBAddress = m_sCurrentAddress;
            addressForCommentOnModeChange = sCurrentFCBAddress;

            // Before-comments for this address are sent ahead of the line break that starts the
            // new line.
            DoBeforeComments(m_sCurrentAddress);

            SendOut("\r\n", true);

            saved_work = BuildLineAddress(hexValue);
            currentFCBLine = saved_work;
            // Blank space covering the opcode and operand columns, which constant lines leave
            // empty. For example, widths 4, 1, 8 and 1 give 14 spaces after the address.
            int t = m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;
            saved_work = saved_work.PadRight(saved_work.Length + t);              // add PSUEDO MNEUMONIC field
            currentFCBLine = saved_work;
            SendOut(saved_work);

            // A labelled address is marked as used and gets its symbol. Otherwise the label column
            // is filled with spaces, OFFSET_MNEUMONIC - OFFSET_LABEL wide. Either way, saved_work
            // is replaced here, so the address part sent above is not returned.
            if (need_lab) {
                SetUsed(m_sCurrentAddress);
                saved_work = BuildLineSymbol();
                currentFCBLine += saved_work;
            } else {
                saved_work = "";
                saved_work = saved_work.PadRight(OFFSET_MNEUMONIC - OFFSET_LABEL);    // add LABEL field
                currentFCBLine += saved_work;
            }

            hexValue = HexToAscii(c);
            saved_work += pseudoOpMneumonic;                           // MODIFIER bytes
            currentFCBLine += pseudoOpMneumonic;
            // Pads past the mnemonic and modifier fields, less 3, in both the returned text and
            // the full line copy, so both stay aligned.
            t = m_nLenMneumonic + m_nSpaceAfterMneumonic + m_nLenModifier + m_nSpaceAfterModifier - 3;
            saved_work = saved_work.PadRight(saved_work.Length + t);
            currentFCBLine = currentFCBLine.PadRight(currentFCBLine.Length + t);

            string operand = string.Format("${0}", hexValue);

            saved_work += operand;                            // OPERAND bytes
            currentFCBLine += operand;

            // This byte is the first on the line. DoHex adds one for each further byte and starts
            // a new line at eight.
            m_sFCB_Count = 1;

            return saved_work;
        }

        /////////////////////////////////////////////////////////////////
        //
        //  CODE TYPE = DO HEX
        //
        /////////////////////////////////////////////////////////////////

        private void DoHex(byte c, string pseudoOpMneumonic)               // C O N S T A N T     A R E A
        {
            string working_string = "";

            // A count of zero means no line is open, so any leftover text is dropped before bytes
            // are added.
            if (m_sFCB_Count == 0) {
                currentFCBLine = "";
            }

            // Captured before the reset below, so that BuildDoHexLine can still tell how many
            // bytes the previous line held.
            int nOldFCBCount = m_sFCB_Count;

            // In pass 1 nothing is listed and the byte count is left unchanged.
            if (m_bPass2Flag != 0)                    // Do not list in pass 1
            {
                // GetSymbol reports whether a label exists at this address. The out value is not
                // used here.
                bool need_lab = GetSymbol(m_sCurrentAddress, out int x);

                if (m_nModeChng || need_lab)          // Address of last constant line
                {
                    m_sFCB_Count = 0;
                    sCurrentFCBAddress = m_sCurrentAddress;
                }

                // A new line starts on a mode change, on a labelled address, or once eight bytes
                // are on the line. For example, bytes 1 to 8 give "$01,$02,...,$08" and the ninth
                // opens a new line with count 1.
                if (m_nModeChng || need_lab || m_sFCB_Count == 8)
                {
                    working_string = BuildDoHexLine(nOldFCBCount, need_lab, pseudoOpMneumonic, c);
                }
                else
                {
                    // Continuing bytes are appended as ",$XX" to both the output and the held line
                    // copy.
                    hexValue = HexToAscii(c);

                    string operand = string.Format(",${0}", hexValue);

                    working_string += operand;                            // OPERAND bytes
                    currentFCBLine += operand;

                    m_sFCB_Count++;
                }
                SendOut(working_string, true);
            }
        }

        /////////////////////////////////////////////////////////////////
        //
        //  OUTPUT HEADER
        //
        /////////////////////////////////////////////////////////////////

        private void OutputHeader()
        {
            string s1 = "";
            string s2 = "";
            // s2 is a blank prefix as wide as the address, opcode and operand columns, so every
            // header comment starts in the label column.
            int t = m_nLenAddrValue + m_nSpaceAfterAddrValue + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;
            s2 = s2.PadRight(t);
            SendOut(s2);
            SendOut("*\r\n", true);

            SendOut(s2);
            s1 = string.Format("* PROGRAM {0} DISSASSEMBLED BY DA68Sharp\r\n", m_cCmdFileName);
            SendOut(s1, true);

            SendOut(s2);
            SendOut("*\r\n", true);

            if (m_cCtlFileName.Length > 0)
            {
                SendOut(s2);
                s1 = string.Format("* using control table file {0}\r\n", m_cCtlFileName);
                SendOut(s1, true);

                SendOut(s2);
                SendOut("*\r\n", true);
            }

            // For a UniFLEX binary, each field of the header record bfh is listed in hex, 2, 4 or
            // 8 digits wide.
            if (radioButtonUniFLEXFile.Checked)
            {
                SendOut(s2);
                SendOut("", true);
                SendOut("\r\n", true);

                s1 = string.Format("*  header byte(BNHEAD)            ${0}", bfh.bhhdr.ToString("X2"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  descriptor byte                ${0}", bfh.bhdes.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  size of text segment           ${0}", bfh.bhtxt.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  size of initialized data       ${0}", bfh.bhdat.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  size of uninitialized data     ${0}", bfh.bhbss.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  size of relocation info        ${0}", bfh.bhrls.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  transfer address               ${0}", bfh.bhxfr.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  initial stack size             ${0}", bfh.bhstk.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  symbol table size              ${0}", bfh.bhsym.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  comments size                  ${0}", bfh.bhcom.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  spare bytes                    ${0}", bfh.bhspr.ToString("X8"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                s1 = string.Format("*  binary serial number           ${0}", bfh.bhsrn.ToString("X4"));
                SendOut(s2);
                SendOut(s1, true);
                SendOut("\r\n", true);

                SendOut(s2);
                SendOut("", true);
                SendOut("\r\n", true);

                // Bit value 2 of the descriptor selects the absolute form, which lists affh's size
                // and load address. Otherwise a relative size is listed as the sum of the text,
                // data, bss and relocation sizes. For example, 0100+0020+0010+0008 gives $0138.
                if ((bfh.bhdes & 2) == 2)
                {
                    s1 = string.Format("*  absolute data size ${0}", affh.absct.ToString("X4"));
                    SendOut(s2);
                    SendOut(s1, true);
                    SendOut("\r\n", true);
                    s1 = string.Format("*  absolute load addr ${0}", affh.absad.ToString("X4"));
                    SendOut(s2);
                    SendOut(s1, true);
                    SendOut("\r\n", true);
                }
                else
                {
                    int size = bfh.bhtxt + bfh.bhdat + bfh.bhbss + bfh.bhrls;
                    s1 = string.Format("*  relative data size ${0}", size.ToString("X4"));
                    SendOut(s2);
                    SendOut(s1, true);
                    SendOut("\r\n", true);
                }
            }

            // The comment block appears only when the header declares comments, UniFLEX is
            // selected and binaryFileComment is non-empty.
            if ((bfh.bhcom > 0) && (radioButtonUniFLEXFile.Checked))
            {
                string comment = "";
                string comment_line = "";

                if (binaryFileComment.Length > 0)
                {
                    comment = binaryFileComment;

                    SendOut(s2);
                    SendOut("", true);
                    SendOut("\r\n", true);

                    SendOut(s2);
                    SendOut("*  ", true);
                    SendOut("Binary File Comments", true);
                    SendOut("\r\n", true);

                    SendOut(s2);
                    SendOut("*", true);
                    SendOut("\r\n", true);

                    // Line feeds are skipped, a carriage return ends a line, and every other
                    // character is collected. For example, "AB\r\nCD" gives "*  AB" here and "*
                    // CD" from the flush after the loop. Text separated only by line feeds comes
                    // out as one line.
                    for (int i = 0; i < binaryFileComment.Length; i++)
                    {
                        if (comment.Substring(i, 1) != "\n")
                        {
                            if (comment.Substring(i, 1) != "\r")
                            {
                                comment_line = comment_line + comment.Substring(i, 1);
                            }
                            if (comment.Substring(i, 1) == "\r")
                            {
                                SendOut(s2);
                                SendOut("*  ", true);
                                SendOut(comment_line, true);
                                SendOut("\r\n", true);
                                comment_line = "";
                            }
                        }
                    }

                    if (comment_line.Length != 0)
                    {
                        SendOut(s2);
                        SendOut("*  ", true);
                        SendOut(comment_line, true);
                        SendOut("\r\n", true);
                    }

                    SendOut(s2);
                    SendOut("*", true);
                    SendOut("\r\n", true);

                    SendOut(s2);
                    SendOut("", true);
                    SendOut("\r\n", true);
                }
            }
        }

        /////////////////////////////////////////////////////////////////
        //
        //  SHOW TITLE
        //
        /////////////////////////////////////////////////////////////////

        private void ShowTitle()
        {
            // The version shown is the entry assembly's. The window title gains the open file's
            // name once m_cCmdFileName is set.
            Version version = Assembly.GetEntryAssembly().GetName().Version;

            string s = string.Format("DA68Sharp - Disassembler Version {0}", version);
            if (m_cCmdFileName != null) {
               s = string.Format("DA68Sharp - Disassembler Version {0} [disassembling: {1}]", version, m_cCmdFileName);
            }
            this.Text = s;
        }


        /////////////////////////////////////////////////////////////////
        //
        //  PROCESS FILE 
        //
        /////////////////////////////////////////////////////////////////

        private void ProcessFile(string filename, string controlFile)
        {
            // Characters trimmed from the end of each reloaded listing line.
            char[] whiteSpace = new char[] { '\r', '\n', '\t', ' ' };
            
            // Every stored name uses forward slashes. The control, symbol and comment files sit
            // beside the control file and take its title. The listing and .a68 sit beside the
            // binary and take its title. The .exp and .opr sit beside the binary but take the
            // control file's title. For example, opening C:\a\prog.cmd gives C:/a/prog.ctl and
            // C:/a/prog_sharp.dis.
            m_cCmdFileTitle = Path.GetFileNameWithoutExtension(filename).Replace("\\", "/");
            m_cCmdFileName = Path.GetFileName(filename).Replace("\\", "/");
            m_cCmdPathName = filename;
            string directory = Path.GetDirectoryName(m_cCmdPathName).Replace("\\", "/");
            // The tables are named after the control file opened, or after the binary.
            string controlDirectory = Path.GetDirectoryName(controlFile).Replace("\\", "/");
            m_cCtlFileTitle = Path.GetFileNameWithoutExtension(controlFile).Replace("\\", "/");
            // The extension is always replaced with .ctl, so passing the binary itself as
            // controlFile yields a control file named after the binary.
            m_cCtlFileName = m_cCtlFileTitle + ".ctl";
            m_cCtlPathName = controlDirectory + "/" + m_cCtlFileName;
            m_cSymPathName = controlDirectory + "/" + m_cCtlFileTitle + ".sym";
            m_cCmtPathName = controlDirectory + "/" + m_cCtlFileTitle + ".cmt";
            m_cOutFileTitle = m_cCmdFileTitle;
            m_cOutFileName = m_cCmdFileTitle + "_sharp.dis";
            m_cOutPathName = directory + "/" + m_cOutFileName;
            m_cAsmFileName = directory + "/" + m_cCmdFileTitle + "_sharp.a68";
            m_cExpPathName = directory + "/" + m_cCtlFileTitle + "_sharp.exp";
            m_cOperandFileName = directory + "/" + m_cCtlFileTitle + "_sharp.opr";

            // File.Open throws if the binary cannot be opened for reading, and nothing below runs.
            // The reader is closed again before the tables are loaded.
            m_fpCmd = new BinaryReader(File.Open(m_cCmdPathName, FileMode.Open, FileAccess.Read, FileShare.Read));
            if (m_fpCmd != null)
            {
                // Counts as loaded only when the control file exists and is non-empty.
                controlFileLoaded = System.IO.File.Exists(m_cCtlPathName) && new FileInfo(m_cCtlPathName).Length > 0;

                ShowTitle();
                // Jumps remembered in the listing of an earlier file do not apply to this one.
                lineListPosition = -1;

                if (m_fpCmd != null)
                {
                    m_fpCmd.Close();
                    m_fpCmd = null;
                }

                Cursor = Cursors.WaitCursor;

                try
                {
                    // The tables are loaded only from a non-empty control file. An empty one takes
                    // the else branch, and a failure takes the catch. Both clear the controls
                    // list, the symbol table and the comment table.
                    m_fpCtlInput = new StreamReader(File.Open(m_cCtlPathName, System.IO.FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite));
                    if ((m_fpCtlInput != null) && (m_fpCtlInput.BaseStream.Length > 0))
                    {
                        InitControlsListHeadings();

                        LoadControls();

                        BuildControlTable();
                        LoadSymbols();
                        LoadComments();

                        // The tables now match what is on disk, so there is nothing to save.
                        buttonSave.Enabled = false;
                    }
                    else
                    {
                        listViewControls.Items.Clear();
                        aSymbolTable.Clear();
                        aCommentTable.Clear();

                        bool applytoall = false;
                        // The stored "applytoallnew" value must be 1 for default preferences to be
                        // applied to a file with no control data. A missing value counts as off.
                        if (Program.preferencesKey.GetValue("applytoallnew") != null)
                        {
                            applytoall = (((int)Program.preferencesKey.GetValue("applytoallnew")) == 1) ? true : false;
                        }
                        if (applytoall)
                        {
                            LoadDefaultPreferences();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error");
                    listViewControls.Items.Clear();
                    aSymbolTable.Clear();
                    aCommentTable.Clear();

                    bool applytoall = false;
                    if (Program.preferencesKey.GetValue("applytoallnew") != null)
                    {
                        applytoall = (((int)Program.preferencesKey.GetValue("applytoallnew")) == 1) ? true : false;
                    }
                    if (applytoall)
                    {
                        LoadDefaultPreferences();
                    }
                }

                // An existing listing from an earlier run is shown line by line. If opening it
                // fails, for example because no listing exists yet, the catch leaves the list
                // empty.
                if (LoadFileToMemoryArray())
                {
                    try
                    {
                        m_fpOutInput = new StreamReader(File.Open(m_cOutPathName, System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                        if (m_fpOutInput != null)
                        {
                            InitListingListHeadings();

                            listViewSource.BeginUpdate();

                            Cursor = Cursors.WaitCursor;

                            string sLine;
                            while ((sLine = m_fpOutInput.ReadLine()) != null)
                            {
                                string cLine = sLine.TrimEnd(whiteSpace);
                                listViewSource.Items.Add(cLine);
                            }
                            m_fpOutInput.Close();
                            m_fpOutInput = null;
                        }

                        Cursor = Cursors.Default;

                        listViewSource.EndUpdate();

                    }
                    catch
                    {
                        listViewSource.Items.Clear();
                    }
                }

                // After loading, only Go is enabled. Pause and Cancel wait for a run.
                buttonGo.Enabled = true;
                buttonPause.Enabled = false;
                buttonCancel.Enabled = false;

                int nIndex = 0;

                // When the listing is non-empty, its first line is selected, focused and centred.
                if (listViewSource.Items.Count > 0)
                {
                    listViewSource.Items[nIndex].Selected = true;                      // make the line selected
                    listViewSource.Items[nIndex].Focused = true;

                    CenterListViewSourceLine(nIndex);
                }
                
                listViewSource.Focus();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns No when nothing changed, the user's Yes, No or Cancel otherwise, and OK when
        /// m_fpCmd is null. Yes saves the tables first. Callers go on unless Cancel comes back.
        /// </summary>
        private DialogResult CheckTablesChangedSave()
        {
            DialogResult result = DialogResult.No;

            if (m_fpCmd != null)
            {
                if (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade)
                {
                    result = MessageBox.Show(
                        this,
                        "Tables have changed. Do you want to save them?",
                        "Tables Changed",
                        MessageBoxButtons.YesNoCancel
                    );
                }

                if (result != DialogResult.Cancel)
                {
                    if (result == DialogResult.Yes)
                    {
                        OnButtonSaveControls();
                    }
                }
            }
            else
            {
                result = DialogResult.OK;
            }

            return result;
        }

        private void OpenTheFileForProcessing(string fileName) {
            // The path is stored in the recent-files list with forward slashes before any
            // redirection.
            string cmdFileName = fileName.Replace("\\", "/");
            mruManager.AddRecentFile(cmdFileName);

            // A control file whose first line is "options" may name its binary in a
            // "binaryFile,name" line. Only lines with exactly two comma-separated parts are
            // checked, and the first match wins.
            if (Path.GetExtension(fileName).Equals(".ctl", StringComparison.OrdinalIgnoreCase))
            {
                StreamReader tempCtlFile = new StreamReader(File.Open(fileName, System.IO.FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite));
                if (tempCtlFile != null)
                {
                    string line = tempCtlFile.ReadLine();
                    if (line != null)
                    {
                        line = line.TrimEnd(new char[] { '\n' });
                        if (line == "options")
                        {
                            while ((line = tempCtlFile.ReadLine()) != null)
                            {
                                line = line.TrimEnd(new char[] { '\n' });
                                string[] tokens = line.Split(new char[] { ',' });
                                if (tokens.Length == 2)
                                {
                                    if (tokens[0].Equals("binaryFile", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Path.Combine returns the token unchanged when it is
                                        // already a full path. That matches SaveControls, which
                                        // writes a full path when the binary lives in another
                                        // folder.
                                        cmdFileName = Path.Combine(Path.GetDirectoryName(cmdFileName).Replace("\\", "/"), tokens[1]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    tempCtlFile.Close();
                }
            }

            // Without a binaryFile line, cmdFileName is the opened file itself. For a .ctl file,
            // that means the control file is passed as the binary.
            ProcessFile(cmdFileName, fileName);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cancel in the save prompt leaves everything open. Otherwise every input and output
            // stream is closed before a new file is picked.
            if (CheckTablesChangedSave() != DialogResult.Cancel)
            {
                if (m_fpCtlInput != null)
                {
                    m_fpCtlInput.Close();
                    m_fpCtlInput = null;
                }

                if (m_fpCmd != null)
                {
                    m_fpCmd.Close();
                    m_fpCmd = null;
                }

                if (m_fpOutOutput != null)
                {
                    m_fpOutOutput.Close();
                    m_fpOutOutput = null;
                }

                if (m_fpSymInput != null)
                {
                    m_fpSymInput.Close();
                    m_fpSymInput = null;
                }

                if (m_fpCmtInput != null)
                {
                    m_fpCmtInput.Close();
                    m_fpCmtInput = null;
                }

                if (m_fpAsm != null)
                {
                    m_fpAsm.Close();
                    m_fpAsm = null;
                }

                string filterString = "FLEX Command Files (*.cmd;*.stx;*.bin)|*.cmd;*.stx;*.bin|Motorola S19 Files (*.s19;*.s1;*.txt;*.mxt)|*.s19;*.s1;*.txt;*.mxt|All Files (*.*)|*.*||";

                // FilterIndex is 1-based, so 3 preselects the All Files entry.
                OpenFileDialog ofd = new OpenFileDialog
                {
                    Filter = filterString,
                    FilterIndex = 3,
                    RestoreDirectory = true
                };

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    OpenTheFileForProcessing(ofd.FileName);
                }
            }
        }
        /// <summary>
        /// Orders comment entries by address, then by type character, then by ordinal, returning
        /// -1, 0 or 1.
        /// </summary>
        private int CompareComments(UInt16 x, UInt16 y)
        {
            int result = 0;

            if (aCommentTable[x].addr == aCommentTable[y].addr)
            {
                char xtype = aCommentTable[x].type;
                char ytype = aCommentTable[y].type;

                if (xtype == ytype)
                {
                    if (aCommentTable[x].ordinal == aCommentTable[y].ordinal)
                    {
                        result = 0;
                    }
                    else if (aCommentTable[x].ordinal > aCommentTable[y].ordinal)
                    {
                        result = 1;
                    }
                    else if (aCommentTable[x].ordinal < aCommentTable[y].ordinal)
                    {
                        result = -1;
                    }
                }
                else 
                {
                    if (xtype > ytype)
                    {
                        result = 1;
                    }
                    else if (xtype < ytype)
                    {
                        result = -1;
                    }
                }
            }
            else if (aCommentTable[x].addr > aCommentTable[y].addr)
            {
                result = 1;
            }
            else if (aCommentTable[x].addr < aCommentTable[y].addr)
            {
                result = -1;
            }

            return(result);
        }

        /// <summary>
        /// Swaps the two entries field by field. These four fields are the ones CompareComments and
        /// SaveControls read.
        /// </summary>
        private void SwapComments(UInt16 x, UInt16 y)
        {
            string sTemp;
            UInt16 wTemp;
            char cTemp;
            Int32 nTemp;

            sTemp = aCommentTable[x].strComment;
            wTemp = aCommentTable[x].addr;
            cTemp = aCommentTable[x].type;
            nTemp = aCommentTable[x].ordinal;

            aCommentTable[x].strComment = aCommentTable[y].strComment;
            aCommentTable[x].addr = aCommentTable[y].addr;
            aCommentTable[x].type = aCommentTable[y].type;
            aCommentTable[x].ordinal = aCommentTable[y].ordinal;

            aCommentTable[y].strComment = sTemp;
            aCommentTable[y].addr = wTemp;
            aCommentTable[y].type = cTemp;
            aCommentTable[y].ordinal = nTemp;
        }

        /// <summary>
        /// One partition step with the entry at lb as pivot. ub moves down past entries not below
        /// the pivot, then lb moves up past entries not above it, swapping the pivot across each
        /// time until they meet. For example, addresses [3,1,2] become [2,1,3], returning 2.
        /// </summary>
        private UInt16                        // find pivot point
        RearrangeComments(UInt16 lb, UInt16 ub)
        {
            do
            {
                while ((ub > lb) && (CompareComments(ub, lb) >= 0))
                {
                    ub--;
                }
                if (ub != lb)       // if pivot point not found
                {
                    SwapComments(ub, lb);
                    while ((lb < ub) && (CompareComments(lb, ub) <= 0))
                    {
                        lb++;
                    }
                    if (lb != ub)       // if pivot point not found
                    {
                        SwapComments(lb, ub);
                    }
                }
            } while (lb != ub);
        
            return (lb);
        }

        private void
        SortCommentTable(UInt16 lb, UInt16 ub)
        {
            UInt16 pivot;

            // The Count > 1 guard also covers an empty table, where the caller's nMax - 1 wraps to
            // 65535.
            if (aCommentTable.Count > 1)
            {
                if (lb < ub)
                {
                    // A pivot of 0 skips the left half, since pivot - 1 would wrap to 65535 in
                    // UInt16. The right half ends through the lb < ub test.
                    if ((pivot = RearrangeComments(lb, ub)) != 0) SortCommentTable(lb, (UInt16)(pivot - 1));
                    SortCommentTable((UInt16)(pivot + 1), ub);
                }
            }
        }

        /// <summary>
        /// Expressions are ordered by address only, so entries with equal addresses keep no fixed
        /// order.
        /// </summary>
        private int CompareExpressions(UInt16 x, UInt16 y)
        {
            int result = 0;

            if (aExpressionTable[x].addr == aExpressionTable[y].addr)
            {
                result = 0;
            }
            else if (aExpressionTable[x].addr > aExpressionTable[y].addr)
            {
                result = 1;
            }
            else if (aExpressionTable[x].addr < aExpressionTable[y].addr)
            {
                result = -1;
            }

            return (result);
        }

        private void SwapExpressions(UInt16 x, UInt16 y)
        {
            string sTemp;
            UInt16 wTemp;

            sTemp = aExpressionTable[x].strExpression;
            wTemp = aExpressionTable[x].addr;

            aExpressionTable[x].strExpression = aExpressionTable[y].strExpression;
            aExpressionTable[x].addr = aExpressionTable[y].addr;

            aExpressionTable[y].strExpression = sTemp;
            aExpressionTable[y].addr = wTemp;
        }

        /// <summary>
        /// Same partition scheme as RearrangeComments, applied to the expression table.
        /// </summary>
        private UInt16                                    // find pivot point
        RearrangeExpressions(UInt16 lb, UInt16 ub)
        {
            do
            {
                while ((ub > lb) && (CompareExpressions(ub, lb) >= 0))
                {
                    ub--;
                }
                if (ub != lb)       // if pivot point not found
                {
                    SwapExpressions(ub, lb);
                    while ((lb < ub) && (CompareExpressions(lb, ub) <= 0))
                    {
                        lb++;
                    }
                    if (lb != ub)       // if pivot point not found
                    {
                        SwapExpressions(lb, ub);
                    }
                }
            } while (lb != ub);
            return (lb);
        }

        private void
        SortExpressionTable(UInt16 lb, UInt16 ub)
        {
            UInt16 pivot;

            if (aExpressionTable.Count > 1)
            {
                if (lb < ub)
                {
                    // The same UInt16 wrap guard as SortCommentTable.
                    if ((pivot = RearrangeExpressions(lb, ub)) != 0) SortExpressionTable(lb, (UInt16)(pivot - 1));
                    SortExpressionTable((UInt16)(pivot + 1), ub);
                }
            }
        }

        /////////////////////////////////////////////////////////////////
        //
        //  SAVE CONTROLS
        //
        /////////////////////////////////////////////////////////////////

        private void SaveControls()
        {
            int listItems = listViewControls.Items.Count;

            Cursor = Cursors.WaitCursor;

            try
            {
                // Each table is rewritten only when its change flag is set. A successful write
                // clears the flag, so the Save button reflects only tables still unsaved.
                if ((m_cCtlPathName != null) && (m_nControlChangesMade))
                {
                    if (m_fpCtlOutput != null)
                    {
                        m_fpCtlOutput.Close();
                        m_fpCtlOutput = null;
                    }
                    m_fpCtlOutput = new StreamWriter(File.Open(m_cCtlPathName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite));

                    if (m_fpCtlOutput != null)
                    {
                        // Control file layout: "options", then one "key,value" line per option,
                        // then "addresscontrols" followed by one line per control.
                        m_fpCtlOutput.Write("options\n");
                        m_fpCtlOutput.Write(string.Format("{0},{1}\n", "processor", radioButton6800.Checked ? "6800" : "6809"));
                        m_fpCtlOutput.Write(string.Format("{0},{1}\n", "maxsymbolsize", textBoxMaxSymbolSize.Text));
                        // A control file saved in another folder than the binary names its full path.
                        m_fpCtlOutput.Write(string.Format("{0},{1}\n", "binaryFile", Path.GetDirectoryName(Path.GetFullPath(m_cCtlPathName)) == Path.GetDirectoryName(Path.GetFullPath(m_cCmdPathName))
                            ? m_cCmdFileName : Path.GetFullPath(m_cCmdPathName).Replace("\\", "/")));
                        // For a 6809, one of four OS modes is written. For a 6800, only no-OS or
                        // FLEX. If no allowed mode is checked, no-OS is checked on the form and
                        // written, so the file always names one.
                        if (radioButton6809.Checked)
                        {
                            if (radioButtonNoOS.Checked || radioButtonFLEXOS.Checked || radioButtonOS9Module.Checked || radioButtonUniFLEXFile.Checked)
                            {
                                if (radioButtonNoOS.Checked)
                                {
                                    m_fpCtlOutput.Write(string.Format("{0},{1}\n", "noosequates", radioButtonNoOS.Checked ? "Y" : "N"));
                                }
                                if (radioButtonFLEXOS.Checked)
                                {
                                    m_fpCtlOutput.Write(string.Format("{0},{1}\n", "flexmodule", radioButtonFLEXOS.Checked ? "Y" : "N"));
                                }
                                if (radioButtonOS9Module.Checked)
                                {
                                    m_fpCtlOutput.Write(string.Format("{0},{1}\n", "os9module", radioButtonOS9Module.Checked ? "Y" : "N"));
                                }
                                if (radioButtonUniFLEXFile.Checked)
                                {
                                    m_fpCtlOutput.Write(string.Format("{0},{1}\n", "uniflexmodule", radioButtonUniFLEXFile.Checked ? "Y" : "N"));
                                }
                            }
                            else
                            {
                                radioButtonNoOS.Checked = true;
                                m_fpCtlOutput.Write(string.Format("{0},{1}\n", "noosequates", "Y"));
                            }
                        }
                        else if (radioButton6800.Checked)
                        {
                            if (radioButtonNoOS.Checked || radioButtonFLEXOS.Checked)
                            {
                                if (radioButtonNoOS.Checked)
                                {
                                    m_fpCtlOutput.Write(string.Format("{0},{1}\n", "noosequates", radioButtonNoOS.Checked ? "Y" : "N"));
                                }
                                if (radioButtonFLEXOS.Checked)
                                {
                                    m_fpCtlOutput.Write(string.Format("{0},{1}\n", "flexmodule", radioButtonFLEXOS.Checked ? "Y" : "N"));
                                }
                            }
                            else
                            {
                                radioButtonNoOS.Checked = true;
                                m_fpCtlOutput.Write(string.Format("{0},{1}\n", "noosequates", "Y"));
                            }
                        }
                        m_fpCtlOutput.Write(string.Format("{0},{1}\n", "useosequates", checkBoxUseOSEquates.Checked ? "Y" : "N"));
                        m_fpCtlOutput.Write(string.Format("{0},{1}\n", "forcedirextaddressing", checkBoxForceDirectExtendedAddressing.Checked ? "Y" : "N"));
                        m_fpCtlOutput.Write(string.Format("{0},{1}\n", "assemblyoutput", checkBoxAssemblyOutput.Checked ? "Y" : "N"));
                        m_fpCtlOutput.Write(string.Format("{0},{1}\n", "fillunusedwithrmb", checkBoxFillUnusedWithRMB.Checked ? "Y" : "N"));
                        m_fpCtlOutput.Write("addresscontrols\n");

                        for (int nCtrl = 0; nCtrl < listItems; nCtrl++)
                        {
                            string addr = listViewControls.Items[nCtrl].SubItems[0].Text;
                            string code = listViewControls.Items[nCtrl].SubItems[1].Text;

                            // Only code "O" entries carry an operand and a symbol column. All
                            // others are written as address and code.
                            if (code != "O")
                            {
                                m_fpCtlOutput.Write(string.Format("{0},{1}\n", addr, code));         //Addr, Code [, Operand, Symbol]
                            }
                            else
                            {
                                string operand = listViewControls.Items[nCtrl].SubItems[2].Text;
                                string symbol = listViewControls.Items[nCtrl].SubItems[3].Text;

                                m_fpCtlOutput.Write(string.Format("{0},{1},{2},{3}\n", addr, code, operand, symbol));         //Addr, Code [, Operand, Symbol]
                            }
                        }
                        m_fpCtlOutput.Close();
                        m_fpCtlOutput = null;
                        m_nControlChangesMade = false;
                    }
                }

                if ((m_nSymbolChangesMade) && (m_cCtlPathName != null))
                {
                    if (m_fpSymOutput != null)
                    {
                        m_fpSymOutput.Close();
                        m_fpSymOutput = null;
                    }

                    m_fpSymOutput = new StreamWriter(File.Open(m_cSymPathName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite));
                    if (m_fpSymOutput != null)
                    {
                        int nMax = aSymbolTable.Count;

                        // Only user-defined symbols are written, each as a four-digit hex address
                        // and a name.
                        SortSymbolTable(0, aSymbolTable.Count - 1);        //sort and save for faster loading on reload
                        symbolTableNeedsSorting = false;

                        for (int nCmtTableCnt = 0; nCmtTableCnt < nMax; nCmtTableCnt++)
                        {
                            if (aSymbolTable[nCmtTableCnt].bUserDefined)
                            {
                                m_fpSymOutput.Write(string.Format("{0},{1}\n", aSymbolTable[nCmtTableCnt].sAddr.ToString("X04"), aSymbolTable[nCmtTableCnt].szName));
                            }
                        }

                        m_fpSymOutput.Close();
                        m_fpSymOutput = null;
                        m_nSymbolChangesMade = false;
                        symbolTableNeedsSorting = false;
                    }
                }

                if ((m_nCommentChangesMade) && (m_cCtlPathName != null))
                {
                    if (m_fpCmtOutput != null)
                    {
                        m_fpCmtOutput.Close();
                        m_fpCmtOutput = null;
                    }

                    m_fpCmtOutput = new StreamWriter(File.Open(m_cCmtPathName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite));

                    if (m_fpCmtOutput != null)
                    {
                        int nMax = aCommentTable.Count;
                        
                        // The comment table is sorted in place before writing. The second column
                        // written is the entry's position after sorting, padded to 6 characters,
                        // not its stored ordinal. For example, position 7 is written as "     7".
                        SortCommentTable(0, (UInt16)(nMax - 1));        //sort comments table and save for faster loading on reload
                        for (int commentElementNumber = 0; commentElementNumber < nMax; commentElementNumber++)
                        {
                            m_fpCmtOutput.Write(string.Format("{0},{1},{2},{3}\n",
                                                aCommentTable[commentElementNumber].addr.ToString("X04"),
                                                commentElementNumber.ToString("D").PadLeft(6, ' '),
                                                aCommentTable[commentElementNumber].type,
                                                aCommentTable[commentElementNumber].strComment));
                        }
                        
                        m_fpCmtOutput.Close();
                        m_fpCmtOutput = null;
                        m_nCommentChangesMade = false;
                    }
                }

                if ((m_nExpressionChangesMade) && (m_cCtlPathName != null))
                {
                    if (m_fpExpOutput != null)
                    {
                        m_fpExpOutput.Close();
                        m_fpExpOutput = null;
                    }

                    m_fpExpOutput = new StreamWriter(File.Open(m_cExpPathName, FileMode.Create, FileAccess.Write));

                    if (m_fpExpOutput != null)
                    {
                        int nMax = aExpressionTable.Count;

                        // Each expression is written as a four-digit hex address and its text, in
                        // address order.
                        SortExpressionTable(0, (UInt16)(nMax - 1));        //sort expressions table and save for faster loading on reload
                        for (int expTableElementNumber = 0; expTableElementNumber < nMax; expTableElementNumber++)
                        {
                            m_fpExpOutput.Write(string.Format("{0},{1}\n",
                                                aExpressionTable[expTableElementNumber].addr.ToString("X4"),
                                                aExpressionTable[expTableElementNumber].strExpression));
                        }

                        m_fpExpOutput.Close();
                        m_nExpressionChangesMade = false;
                    }

                }

                // The operand file is rewritten whenever the syscall table has entries, whatever
                // the change flags. For example, address 1234, call 5, two parameters gives
                // "1234,05,2,0010:1,0020:3". The count and types are lowercase hex without
                // padding.
                if ((m_cCtlPathName != null) && (aSyscallTable.Count > 0))
                {
                   buttonSave.Enabled = (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade);

                   StreamWriter m_fpOprOutput = new StreamWriter(File.Open(m_cOperandFileName, FileMode.Create, FileAccess.Write));
                   if (m_fpOprOutput != null)
                   {
                        int nMax = aSyscallTable.Count;

                        for (int i = 0; i < nMax; i++)
                        {
                            UInt16 addr = aSyscallTable[i].addr;
                            UInt16 syscall = aSyscallTable[i].syscall;
                            UInt16 parameterCount = aSyscallTable[i].parameterCount; 

                            m_fpOprOutput.Write(string.Format("{0},{1},{2}", 
                                                     addr.ToString("X4"),
                                                     syscall.ToString("X2"),
                                                     parameterCount.ToString("x")));

                            for (int j = 0; j < aSyscallTable[i].parameterCount; j++)
                            {
                                UInt16 type = aSyscallTable[i].parameters[j];
                                UInt16 dataType = aSyscallTable[i].parameterTypes[j];

                                m_fpOprOutput.Write(string.Format(",{0}:{1}", 
                                                         type.ToString("X4"),
                                                         dataType.ToString("x")));
                            }

                            m_fpOprOutput.Write("\n");

                        }

                        m_fpOprOutput.Close();
                        m_fpOprOutput = null;
                    }

               }
            }

            catch (Exception exc)
            {
                // An exception stops the remaining writes. The flags of tables not yet written
                // stay set, so Save stays enabled.
                System.Windows.Forms.MessageBox.Show(string.Format("{0}\r\n\r\n{1}", exc.Message, exc.StackTrace));
            }

            buttonSave.Enabled = (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade);

            Cursor = Cursors.Default;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnButtonSaveControls();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tables are saved under the control-file name chosen here, the .sym and .cmt
            // beside it, and later saves go to the same names.
            SaveFileDialog sfd = new SaveFileDialog
            {
                Filter = "Control Files (*.ctl)|*.ctl|All Files (*.*)|*.*",
                FileName = m_cCtlFileName
            };

            // Save As only works once a file has been processed. Only the control, symbol and
            // comment paths move. The expression and operand paths keep those set by ProcessFile.
            if (m_cCtlPathName != null && sfd.ShowDialog() == DialogResult.OK)
            {
                string directory = Path.GetDirectoryName(sfd.FileName).Replace("\\", "/");
                m_cCtlFileTitle = Path.GetFileNameWithoutExtension(sfd.FileName);
                m_cCtlFileName = Path.GetFileName(sfd.FileName);
                m_cCtlPathName = directory + "/" + m_cCtlFileName;
                m_cSymPathName = directory + "/" + m_cCtlFileTitle + ".sym";
                m_cCmtPathName = directory + "/" + m_cCtlFileTitle + ".cmt";
                OnButtonSaveControls();
            }
        }
    }
}
