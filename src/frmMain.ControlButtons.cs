/*
 * These handlers drive the main window of a disassembler for 6800 and 6809 programs. One handler
 * writes the loaded memory image to a binary command file. Another starts a disassembly run, and
 * others pause or cancel it. The rest edit the control table, track unsaved changes and compute
 * the listing column layout. The listing columns are held in the OFFSET_* fields and m_nLen*
 * widths; SetLengths sets them from the processor radio buttons, and ParseListingLine reads them,
 * so SetLengths must run first. Every option change sets m_nControlChangesMade and recomputes
 * buttonSave.Enabled from the three change flags. A control table edit also rebuilds ctl_table
 * from the rows of listViewControls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO.Pipes;

namespace DA68Sharp
{
	public partial class frmMain : Form
	{
        /// <summary>
        /// Scans the memory image and writes each run of flagged bytes as records of up to 255
        /// bytes, then adds a transfer address record if one is set. Each record is a 4-byte header
        /// (type 2, address high, address low, byte count) followed by the data bytes.
        /// </summary>
        void makeCMDFileContiguousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The count is held in one header byte, so 255 is the largest payload a record can
            // carry.
            int _nLineBufferSize = 4 + 255;         // cmdPreamble + 255 bytes payload

            // m_memoryArray and m_memoryArrayFlags hold meaningful data only after a binary file
            // has been loaded.
            if (m_binFileLoaded == false)
            {
                // skip operation. No file to write.
                return;
            }
            //
            // save cmd file as contiguous.
            //
            string _szFilter = "FLEX Command Files (*.cmd;*.stx;*.bin)|*.cmd;*.stx;*.bin|Motorola S19 Files (*.s19;*.s1;*.txt;*.mxt)|*.s19;*.s1;*.txt;*.mxt|All Files (*.*)|*.*||";

            {
                SaveFileDialog _FileDlg = new SaveFileDialog();
                _FileDlg.Filter = _szFilter;
                // FilterIndex is 1-based, so 3 preselects the "All Files" entry.
                _FileDlg.FilterIndex = 3;
                _FileDlg.RestoreDirectory = true;
                if (_FileDlg.ShowDialog() == DialogResult.OK)
                {
                    string _szFilePathName = _FileDlg.FileName;
                    bool _bReopenOriginalCmdFile = false;

                    // When the chosen path is the command file still open for reading, that reader
                    // is closed first. Otherwise FileMode.Create could not truncate the file while
                    // it is held open.
                    if (_szFilePathName.Equals(m_cCmdPathName, StringComparison.OrdinalIgnoreCase))
                    {
                        m_fpCmd.Close();
                        m_fpCmd = null;
                        _bReopenOriginalCmdFile = true;
                    }

                    // FileMode.Create makes a new file or truncates an existing one, so the output
                    // never keeps bytes from an earlier, longer file.
                    using (BinaryWriter writer = new BinaryWriter(File.Open(_szFilePathName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)))
                    {
                        if (writer != null)
                        {
                            byte[] _Bytes = new byte[_nLineBufferSize];
                            int _nBytesInLine = 0;
                            memset(ref _Bytes, 0, 0, _nLineBufferSize);

                                // Byte 0 stays 2 for every data record. The address and count
                                // bytes are filled in as each run starts and ends.
                                _Bytes[0] = 2;
                                _Bytes[1] = 0;
                                _Bytes[2] = 0;
                                _Bytes[3] = 0;
                                bool _bLoadInProgress = false;
                                // The payload starts at this offset, just past the 4-byte header.
                                // The same value is added to the count to get each record's write
                                // length.
                                int _nHighAddress = 4;

                                // The whole 64K address space is scanned. Each run of consecutive
                                // flagged bytes becomes one or more records. The step past $FFFF
                                // ends a run that reaches the top, as a gap does.
                                for (int i = 0; i <= 65536; i++)
                                {
                                    // At i == 65536 this test is false without reading the arrays,
                                    // so the else branch flushes a run that reaches $FFFF.
                                    if ((i < 65536) && (m_memoryArrayFlags[i] != 0))
                                    {
                                        // found load byte - start new load output
                                        if (_bLoadInProgress)
                                        {
                                            // A run longer than 255 bytes is split. The byte that
                                            // does not fit starts the next record.
                                            if (_nBytesInLine < 255)
                                            {
                                                _Bytes[_nBytesInLine + _nHighAddress] = m_memoryArray[i];
                                                _nBytesInLine++;
                                            }
                                            else
                                            {
                                                // output line to command file
                                                // leave _Buf[1] and [2] unchanged - they were updated by the last new line
                                                _Bytes[3] = (byte)((_nBytesInLine) % 256);
                                                // Only the header and the filled part of the payload
                                                // are written, so any stale bytes past the count are
                                                // never output.
                                                writer.Write(_Bytes, 0, _nBytesInLine + _nHighAddress);
                                                writer.Flush();
                                                // Only the payload area is cleared. Byte 0, the
                                                // record type, is kept for the next record.
                                                memset(ref _Bytes, 0, _nHighAddress, _nLineBufferSize - _nHighAddress);

                                                // The new record's address is the first byte that
                                                // did not fit. For example, a 300-byte run at $1000
                                                // gives a 255-byte record at $1000 and then a
                                                // 45-byte record at $10FF.
                                                _Bytes[1] = (byte)((i) / 256);
                                                _Bytes[2] = (byte)((i) % 256);

                                                _Bytes[_nHighAddress] = m_memoryArray[i];
                                                _nBytesInLine = 1;                                    // start new line

                                            }

                                        }
                                        else
                                        {
                                            // This is the first flagged byte after a gap.
                                            // _nBytesInLine is always 0 here, so the byte goes to
                                            // payload position 0.
                                            _Bytes[1] = (byte)((i) / 256);
                                            _Bytes[2] = (byte)((i) % 256);

                                            // record beginning of code
                                            _Bytes[_nBytesInLine+4] = m_memoryArray[i];
                                            _nBytesInLine = 1;
                                            _bLoadInProgress = true;

                                        }
                                    }
                                    else if (_bLoadInProgress)
                                    {
                                        // The run ended at an unflagged byte or at the end of
                                        // memory. For example, flagged bytes at $0100 to $0102
                                        // give the 7 bytes 02 01 00 03 followed by the three data
                                        // bytes.
                                        _Bytes[3] = (byte)((_nBytesInLine) % 256);

                                        writer.Write(_Bytes, 0, _nBytesInLine + _nHighAddress);
                                        writer.Flush();
                                        _nBytesInLine = 0;
                                        _bLoadInProgress = false;

                                    }
                                }
                                // Output transfer address
                                if (m_nTransferAddressIsLoaded)
                                {
                                    // The transfer record reuses the buffer but writes only 3
                                    // bytes: type 0x16 and the address high and low. It always
                                    // follows the data records, so $C100 is written as 16 C1 00.
                                    _Bytes[0] = 0x16;
                                    _Bytes[1] = (byte)((m_sXferAddress) / 256);
                                    _Bytes[2] = (byte)((m_sXferAddress) % 256);

                                    writer.Write(_Bytes, 0, 3);
                                }
                            
                        }
                    }
                    // The reader is opened again on the new file, which replaced the original at
                    // the same path.
                    if (_bReopenOriginalCmdFile)
                    {
                        m_fpCmd = new BinaryReader(File.Open(_szFilePathName, FileMode.Open, FileAccess.Read, FileShare.Read));
                    }
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The version shown comes from the entry assembly, that is, the running executable.
            Version version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            MessageBox.Show(string.Format("DA68Sharp - Disassembler Version {0}", version), "About DA68Sharp");
        }

        void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal, so the main window waits until help is closed.
            frmHelp helpDialog = new frmHelp();
            helpDialog.ShowDialog();
        }





        /// <summary>
        /// TopItem is the first row visible in the scrolled listing, not the first row of the list.
        /// </summary>
        ListViewItem LocateTopLineInDisplay()
        {
            return listViewSource.TopItem;
        }

        /// <summary>
        /// Starts a disassembly run. It offers to save changed tables, reloads the control, symbol
        /// and comment files and the binary, then rebuilds the listing from scratch with
        /// DisAssemble.
        /// </summary>
        void buttonGo_Click(object sender, EventArgs e)
        {
            // The subroutine list and the OS-9 system call list are per-run results, so they are
            // emptied before anything else.
            subRoutines.Clear();

            os9SystemCallsUsed = new List<OS9SystemCall>();

            ListViewItem topItem =  LocateTopLineInDisplay();
            selectedLine = LocateSelectedLine();

            m_bAbort = false;
            // A click during a run only returns focus to the listing. The resets above have
            // already happened.
            if (m_nDisassemblyIsRunning == true)
            {
                // prevent re-entry
                listViewSource.Focus();
                return;
            }

            // The default of No means that with no unsaved changes the run goes ahead without a
            // prompt and without saving.
            DialogResult saveWarning = DialogResult.No;

            if (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade)
            {
                saveWarning = MessageBox.Show("Tables have changed. Do you want to save them?\r\n\r\nIf you do not save them, changes will be lost.","Message", MessageBoxButtons.YesNoCancel);
            }

            if (saveWarning != DialogResult.Cancel)
            {
                // SetLengths computes the column offsets from the processor radio buttons before
                // any save, load or listing output uses them. With no processor selected it shows
                // a message and leaves the offsets as they were.
                SetLengths();
                if (saveWarning == DialogResult.Yes)
                {
                    OnButtonSaveControls();
                }
                m_nPause = false;

                // The Go button is disabled for the run. Pause and Cancel are enabled and act
                // through m_nPaused and m_bAbort.
                buttonGo.Enabled = false;
                buttonPause.Enabled = true;
                buttonCancel.Enabled = true;
                buttonPause.Text = "&Pause";

                // These counters are reset so that a second run starts from the same state as the
                // first.
                m_last_ctl = 0;
                m_unused_count = 0;
                m_ctl_count = 0;

                m_sFCB_Count = 0;
                m_sFCC_Count = 0;
                m_sFCS_Count = 0;

                m_nCurrentLineLength = 0;

                // All table loading depends on a control file name. Without one, the run uses the
                // tables already in memory.
                if (m_cCtlFileName != "")
                {
                    // First close any existing SourceFile.
                    if (m_fpCtlInput != null)
                    {
                        m_fpCtlInput.Close();
                        m_fpCtlInput = null;
                    }

                    if (m_fpSymInput != null)
                    {
                        m_fpSymInput.Close();
                        m_fpSymInput = null;
                    }


                    try
                    {
                        // OpenOrCreate creates an empty control file if none exists, so a new
                        // project can still be loaded. FileShare.ReadWrite allows other handles on
                        // the file to stay open.
                        m_fpCtlInput = new StreamReader(File.Open(m_cCtlPathName, System.IO.FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite));
                        if (m_fpCtlInput != null)
                        {
                            // need to put this before LoadControls() because of data flow in LoadControls() to radio buttons/checkboxes that call events that call SetLengths()
                            InitControlsListHeadings();

                            // The control list is loaded before the ctl_table is built from it.
                            // Symbols, comments and the binary image are loaded after that.
                            LoadControls();

                            BuildControlTable();

                            LoadSymbols();

                            LoadComments();

                            LoadFileToMemoryArray();
                        }

                    }
                    catch (Exception ex)
                    {
                        // After an open or load failure the message is shown and the run still
                        // continues with whatever was loaded.
                        MessageBox.Show(String.Format("Unable to open {0} for read/write. \r\n\r\n{1}", m_cCtlPathName, ex.Message), "File open error");
                    }
                }

                if (listViewSource.Items.Count > 0)
                {
                    listViewSource.Items.Clear();
                }
                // A cancelled run can leave a line half built.
                csSendOutMessage = "";

                // The flag is cleared right before the listing is rebuilt. The re-entry test at
                // the top of this method reads it.
                m_nDisassemblyIsRunning = false;

                InitListingListHeadings();

                // The header lines go into the emptied listing before DisAssemble appends the code
                // lines.
                OutputHeader();

                try
                {
                    DisAssemble();
                }
                catch (Exception excp)
                {
                    // An exception from DisAssemble is reported with its stack trace instead of
                    // ending the program. The listing keeps the lines produced up to the failure.
                    MessageBox.Show(string.Format("Failure during DisAssemble: {0}\r\n\r\n{1}", excp.Message,excp.StackTrace));
                }

            }
            // Focus returns to the listing on every path, including when the save prompt was
            // cancelled.
            listViewSource.Focus();
        }
        /// <summary>
        /// Raises all three change flags before calling SaveControls. buttonSave_Click uses the
        /// same sequence.
        /// </summary>
        private void OnButtonSaveControls()
        {
            m_nCommentChangesMade = true;
            m_nSymbolChangesMade = true;
            m_nControlChangesMade = true;
            SaveControls();
        }

        void buttonPause_Click(object sender, EventArgs e)
        {
            // This handler only flips the flag and relabels the button. The label names what the
            // next click will do, and the & sets the Alt access key.
            m_nPaused = !m_nPaused;
            if (m_nPaused)
            {
                buttonPause.Text = "Con&tinue";
            }
            else
            {
                buttonPause.Text = "&Pause";
            }
        }
        void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only raises the abort flag. buttonGo_Click clears it again at the start of the next
            // run.
            m_bAbort = true;
        }

        /// <summary>
        /// Rebuilds ctl_table from the rows of listViewControls. Column 0 holds a hex address,
        /// column 1 the control type (first character used) and column 2 the value. m_ctl_count
        /// ends equal to the row count.
        /// </summary>
        void BuildControlTableFromControlList()
        {
            string _szListCtlAddr;
            string _szListCtlValue;
            string _szCtl;


            int i;
            ushort _offsetValue, _offsetFrom;
            int _listEntryCount = listViewControls.Items.Count;

            // Only addr and type are cleared in all CTL_SIZE entries. offsetFrom is set for each
            // filled entry below.
            for ( i = 0; i < CTL_SIZE; i++)
            {

                ctl_table[i].addr = 0;       // locate, type
                ctl_table[i].type = (char)0;
            }
            m_ctl_count = 0;

            while (m_ctl_count < _listEntryCount)
            {
                _szListCtlAddr = listViewControls.Items[m_ctl_count].Text;
                _szCtl = listViewControls.Items[m_ctl_count].SubItems[1].Text;
                _szListCtlValue = listViewControls.Items[m_ctl_count].SubItems[2].Text;

                // The address column is parsed as hexadecimal text, for example "1A00" gives
                // 0x1A00.
                _offsetValue = AsciiToHex(_szListCtlAddr);

                // Only an 'O' control has a meaningful value column, parsed as the hex base the
                // offset is taken from. Every other type stores 0.
                if (_szCtl[0] == 'O')
                {
                    _offsetFrom = AsciiToHex(_szListCtlValue);
                }
                else
                {
                    _offsetFrom = 0;
                }

                ctl_table[m_ctl_count].addr = _offsetValue;
                ctl_table[m_ctl_count].type = _szCtl[0];       // locate, type
                ctl_table[m_ctl_count].offsetFrom = _offsetFrom;       // locate, type

                m_ctl_count++;
            }

        }
        void buttonDelete_Click(object sender, EventArgs e)
        {
            // SelectedIndices changes as rows are removed. Working from the last entry down leaves
            // the lower entries still pointing at the right rows.
            ListView.SelectedIndexCollection selectedItems = listViewControls.SelectedIndices;
            int selectedItemCount = selectedItems.Count;

            // iterate down to avoid messimg up the counter when an item is removed

            for (int i = selectedItemCount-1; i >= 0 ; i--)
            {
                int index = selectedItems[i];
                listViewControls.Items[index].Remove();

                // The table is rebuilt after each removal, so ctl_table always matches the rows
                // that remain.
                BuildControlTableFromControlList();

            }

            m_nControlChangesMade = true;
            // Save is enabled whenever any of the three tables has unsaved changes.
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
        }
        void buttonSave_Click(object sender, EventArgs e)
        {
            m_nCommentChangesMade = true;
            m_nSymbolChangesMade = true;
            m_nControlChangesMade = true;
            SaveControls();

        }
        /// <summary>
        /// CheckedChanged fires both when this button is checked and when it is unchecked, so the
        /// change flag is set either way. The OS buttons are adjusted only when it becomes checked.
        /// </summary>
        void radioButton6800_CheckedChanged(object sender, EventArgs e)
        {

            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

            // For the 6800, OS-9 modules and UniFLEX files are disabled and only No OS and FLEX
            // stay available. SetLengths applies the same rule.
            if (radioButton6800.Checked)
            {
                radioButtonNoOS.Enabled = true;
                radioButtonFLEXOS.Enabled = true;
                radioButtonOS9Module.Enabled = false;
                radioButtonUniFLEXFile.Enabled = false;
            }
        }
        /// <summary>
        /// For the 6809 all four OS choices are available.
        /// </summary>
        void radioButton6809_CheckedChanged(object sender, EventArgs e)
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;

            if (radioButton6809.Checked)
            {
                radioButtonNoOS.Enabled = true;
                radioButtonFLEXOS.Enabled = true;
                radioButtonOS9Module.Enabled = true;
                radioButtonUniFLEXFile.Enabled = true;
            }
        }
        /// <summary>
        /// This handler is for radioButtonNoOS. Unchecking the other OS buttons fires their
        /// handlers too, and those only set the change flag because their buttons are now
        /// unchecked.
        /// </summary>
        void checkBoxNoOS_CheckedChanged(object sender, EventArgs e)
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

            if (radioButtonNoOS.Checked)
            {
                radioButtonFLEXOS.Checked = false;
                radioButtonOS9Module.Checked = false;
                radioButtonUniFLEXFile.Checked = false;
                // With no OS there are no OS equates, so the option is cleared and locked.
                checkBoxUseOSEquates.Enabled = false;
                checkBoxUseOSEquates.Checked = false;
            }
        }
        void checkBoxFLEXOS_CheckedChanged(object sender, EventArgs e)
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

            if (radioButtonFLEXOS.Checked)
            {
                radioButtonNoOS.Checked = false;
                radioButtonOS9Module.Checked = false;
                radioButtonUniFLEXFile.Checked = false;
                checkBoxUseOSEquates.Enabled = true;
                // For an OS choice, the equates checkbox goes back to the setting read from the
                // control file, not to its previous state on screen.
                checkBoxUseOSEquates.Checked = useOSEquatesFromControlFile;
            }
        }
        void checkBoxOS9Module_CheckedChanged(object sender, EventArgs e)
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

            if (radioButtonOS9Module.Checked)
            {
                radioButtonNoOS.Checked = false;
                radioButtonFLEXOS.Checked = false;
                radioButtonUniFLEXFile.Checked = false;
                checkBoxUseOSEquates.Enabled = true;
                checkBoxUseOSEquates.Checked = useOSEquatesFromControlFile;
            }
        }
        void checkBoxUniFLEXOS_CheckedChanged(object sender, EventArgs e)
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

            if (radioButtonUniFLEXFile.Checked)
            {
                radioButtonNoOS.Checked = false;
                radioButtonFLEXOS.Checked = false;
                radioButtonOS9Module.Checked = false;
                checkBoxUseOSEquates.Enabled = true;
                checkBoxUseOSEquates.Checked = useOSEquatesFromControlFile;
            }
        }
        /// <summary>
        /// Each of these option changes only marks the control table as changed and updates the
        /// Save button.
        /// </summary>
        void checkBoxAssemblyOutput_CheckedChanged(object sender, EventArgs e)
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
        }
        void checkBoxUseOSEquates_CheckedChanged(object sender, EventArgs e)
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
        }
        void checkBoxForceDirectExtendedAddressing_CheckedChanged(object sender, EventArgs e)
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
        }
        /// <summary>
        /// Adds one control of the given type for every selected listing row. The address is taken
        /// from the row itself, and offsetFrom is passed through unchanged.
        /// </summary>
        private void AddMultipleControls(string controlType, string offsetFrom = null, bool negativeOffset = false)
        {
            string _szAddressValue;
            ListView.SelectedListViewItemCollection selectedLines = listViewSource.SelectedItems;


            if (selectedLines.Count > 0)
            {
                for (int item = 0; item < selectedLines.Count; item++)
                {
                    _szAddressValue = selectedLines[item].Text;
                    // The first four characters of a listing row are its hex address column, so
                    // each row's text must be at least four characters long.
                    _szAddressValue = _szAddressValue.Substring(0, 4);
                    AddControl(_szAddressValue, controlType, offsetFrom);
                }
            }
        }
        void buttonAddress_Click(object sender, EventArgs e)
        {
            string _szAddressValue;
            ListView.SelectedListViewItemCollection selectedLines = listViewSource.SelectedItems;

            if (selectedLines.Count > 0)
            {
                if (selectedLines.Count == 1)
                {
                    // With one row selected, the address comes from the edit box, not from the
                    // row. This lets the user type or adjust it.
                    _szAddressValue = textBoxEditControlToAdd.Text;
                    if (_szAddressValue != "")
                    {
                        AddControl(_szAddressValue, "A");
                    }
                }
                else
                {
                    // With several rows selected, each row's own address is used.
                    AddMultipleControls("A");
                }
                m_nControlChangesMade = true;
                buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
            }

        }
        void buttonByte_Click(object sender, EventArgs e)
        {
            // Zero selected rows also take the else branch, where AddMultipleControls adds
            // nothing.
            if (listViewSource.SelectedItems.Count == 1)
            {
                string _szAddressValue;
                _szAddressValue = textBoxEditControlToAdd.Text;
                if (_szAddressValue != "")
                {
                    AddControl(_szAddressValue, "B");
                }
            }
            else
            {
                AddMultipleControls("B");
            }
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

        }
        void buttonByteWbit7_Click(object sender, EventArgs e)
        {
            if (listViewSource.SelectedItems.Count == 1)
            {
                string _szAddressValue;
                _szAddressValue = textBoxEditControlToAdd.Text;
                if (_szAddressValue != "")
                {
                    AddControl(_szAddressValue, "C");
                }
            }
            else
            {
                AddMultipleControls("C");
            }
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

        }
        void buttonHex_Click(object sender, EventArgs e)
        {
            if (listViewSource.SelectedItems.Count == 1)
            {
                string _szAddressValue;
                _szAddressValue = textBoxEditControlToAdd.Text;
                if (_szAddressValue != "")
                {
                    AddControl(_szAddressValue, "H");
                }
            }
            else
            {
                AddMultipleControls("H");
            }
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

        }
        /// <summary>
        /// Forced operand takes precedence over literal operand. With neither checked, the control
        /// type is I. The change flags are updated only when a control is actually added.
        /// </summary>
        void buttonInstruction_Click(object sender, EventArgs e)
        {
            if (listViewSource.SelectedItems.Count == 1)
            {
                string _szAddressValue;
                _szAddressValue = textBoxEditControlToAdd.Text;
                if (_szAddressValue != "")
                {
                    if (checkBoxForcedOperand.Checked == true)
                    {
                        AddControl(_szAddressValue, "F");
                    }
                    else
                    {
                        if (checkBoxLiteralOperand.Checked == true)
                        {
                            AddControl(_szAddressValue, "L");
                        }
                        else
                        {
                            AddControl(_szAddressValue, "I");
                        }
                    }

                    m_nControlChangesMade = true;
                    buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;

                    return;
                }
            }
            else
            {
                // This message appears for any selection count other than one, including none.
                MessageBox.Show("Multi-Line Select not allowed for Instructions");
            }
        }
        void buttonWord_Click(object sender, EventArgs e)
        {
            if (listViewSource.SelectedItems.Count == 1)
            {
                string _szAddressValue;
                _szAddressValue = textBoxEditControlToAdd.Text;
                if (_szAddressValue != "")
                {
                    AddControl(_szAddressValue, "W");
                }
            }
            else
            {
                AddMultipleControls("W");
            }
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
        }
        /// <summary>
        /// The base address is asked for first. Only after it is confirmed are controls added, for
        /// the single row address in the edit box or for every selected row.
        /// </summary>
        void buttonOffset16Bit_Click(object sender, EventArgs e)
        {
            frmGetOffsetFrom dlgGetOffsetFrom = new frmGetOffsetFrom();
            if (dlgGetOffsetFrom.ShowDialog() == DialogResult.OK)
            {
                if (listViewSource.SelectedItems.Count == 1)
                {
                    string _szAddressValue;
                    _szAddressValue = textBoxEditControlToAdd.Text;
                    if (_szAddressValue != "")
                    {
                        // The dialog's offsetFromValue is stored as the control's value column.
                        // BuildControlTableFromControlList later parses that column as hex for 'O'
                        // entries.
                        AddControl(_szAddressValue, "O", dlgGetOffsetFrom.offsetFromValue);
                    }
                }
                else
                {
                    AddMultipleControls("O", dlgGetOffsetFrom.offsetFromValue);
                }
                m_nControlChangesMade = true;
                buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
            }
            else
            {
                // Cancelling the dialog adds nothing and leaves the change flags as they were.
                MessageBox.Show("You cannot specify an offset control type with specifting an offset");
            }
        }

        void checkBoxForcedOperand_CheckedChanged(object sender, EventArgs e)
        {
            // need a dummy method for Visual Studio compatability.
        }
        void checkBoxLiteralOperand_CheckedChanged(object sender, EventArgs e)
        {
            // need a dummy method for Visual Studio compatability.
        }
        void textBoxEditControlToAdd_TextChanged(object sender, EventArgs e)
        {
            // need a dummy method for Visual Studio compatability.
        }
        /// <summary>
        /// Shuts down the named pipe server and then exits the application.
        /// </summary>
        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Handle EXIT menu item.
            if (pipeServer != null)
            {
                // If no one is using the pipeserver, we need to open the pipe to it and allow it to close.
                // There is no clean way to "break" the waiting to connect for a pipe client, so this hack
                // is necesasry until we can figure a clean way to resolve this.
                if (!pipeServer.HasClient())
                {
                    // Connecting a throwaway client ends the server's wait for a connection.
                    // Connect with no timeout waits until the server accepts.
                    NamedPipeClientStream client = new NamedPipeClientStream(".", "DA68SharpNamedPipeServer", PipeDirection.InOut, PipeOptions.None);
                    client.Connect();
                    client.Dispose();
                }
                // The server thread is stopped and the reference dropped, so a second call skips
                // this block.
                pipeServer.AbortThread();
                pipeServer.Stop();
                pipeServer = null;
            }

            // With a null EventArgs, only the pipe teardown runs and the application keeps going.
            if (e != null)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Sets the column widths and gaps of a listing line for the selected processor and
        /// computes each column's starting offset from them. ParseListingLine uses these offsets
        /// and widths to cut lines apart.
        /// </summary>
        void SetLengths()
        {
            //
            // CAN BE MANUALLY UPDATED
            //

            if (radioButton6800.Checked)
            {
                m_selectedProcessor = 6800;
            }
            else if (radioButton6809.Checked)
            {
                m_selectedProcessor = 6809;
            }
            else
            {
                // With neither processor checked, the widths and offsets from the previous call
                // stay as they were.
                MessageBox.Show("No processor Selected");
                return;
            }

            if (m_selectedProcessor == 6800)
            {
                // On the 6800 the opcode column is 2 hex digits, the operand value 4 digits and
                // the mnemonic 3 characters.
                m_nLenAddrValue = 4;
                m_nLenOpCodeValue = 2;      // 4 for 6809
                m_nLenOperandValue = 4;     // 6 for 6809
                m_nLenLabel = Program.LEN_LABEL;
                m_nLenMneumonic = 3;        // 4 for 6809
                m_nLenModifier = 1;         // 1 for 6809
                m_nLenOperand = 18;
                m_nLenComment = 72;

                m_nSpaceAfterAddrValue = 2;
                m_nSpaceAfterOpCodeValue = 1;
                m_nSpaceAfterOperandValue = 1;
                m_nSpaceAfterLabel = 3;
                m_nSpaceAfterMneumonic = 1;
                m_nSpaceAfterModifier = 4;
                m_nSpaceAfterOperand = 5;

                //
                // COMPUTED VARIABLES
                //

                OFFSET_ADDR_VALUE = 0;

                // Each offset is the previous offset plus that column's width and gap. With L =
                // Program.LEN_LABEL on the 6800 this gives opcode 6, operand value 9, label 14,
                // mnemonic 17+L, modifier 21+L, operand 26+L and comment 49+L.
                OFFSET_OPCODE_VALUE = OFFSET_ADDR_VALUE + m_nLenAddrValue + m_nSpaceAfterAddrValue;
                OFFSET_OPERAND_VALUE = OFFSET_OPCODE_VALUE + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue;
                OFFSET_LABEL = OFFSET_OPERAND_VALUE + m_nLenOperandValue + m_nSpaceAfterOperandValue;

                OFFSET_MNEUMONIC = OFFSET_LABEL + m_nLenLabel + m_nSpaceAfterLabel;
                OFFSET_MODIFIER = OFFSET_MNEUMONIC + m_nLenMneumonic + m_nSpaceAfterMneumonic;
                OFFSET_OPERAND = OFFSET_MODIFIER + m_nLenModifier + m_nSpaceAfterModifier;
                OFFSET_COMMENT = OFFSET_OPERAND + m_nLenOperand + m_nSpaceAfterOperand;

                radioButtonNoOS.Enabled = true;
                radioButtonFLEXOS.Enabled = true;
                radioButtonOS9Module.Enabled = false;
                radioButtonUniFLEXFile.Enabled = false;

            }
            else if (m_selectedProcessor == 6809)
            {
                // On the 6809 the opcode can be 4 hex digits, the operand value 6 and the mnemonic
                // 4, so every later column moves right.
                m_nLenAddrValue = 4;
                m_nLenOpCodeValue = 4;
                m_nLenOperandValue = 6;
                m_nLenLabel = Program.LEN_LABEL;
                m_nLenMneumonic = 4;         // 4 for 6809
                m_nLenModifier = 1;       // 1 for 6809
                m_nLenOperand = 18;
                m_nLenComment = 72;

                m_nSpaceAfterAddrValue = 2;
                m_nSpaceAfterOpCodeValue = 1;
                m_nSpaceAfterOperandValue = 1;
                m_nSpaceAfterLabel = 3;
                m_nSpaceAfterMneumonic = 1;
                m_nSpaceAfterModifier = 4;
                m_nSpaceAfterOperand = 5;

                //
                // COMPUTED VARIABLES
                //

                OFFSET_ADDR_VALUE = 0;

                // For the 6809 the same sums give opcode 6, operand value 11, label 18, mnemonic
                // 21+L, modifier 26+L, operand 31+L and comment 54+L.
                OFFSET_OPCODE_VALUE = OFFSET_ADDR_VALUE + m_nLenAddrValue + m_nSpaceAfterAddrValue;
                OFFSET_OPERAND_VALUE = OFFSET_OPCODE_VALUE + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue;
                OFFSET_LABEL = OFFSET_OPERAND_VALUE + m_nLenOperandValue + m_nSpaceAfterOperandValue;

                OFFSET_MNEUMONIC = OFFSET_LABEL + m_nLenLabel + m_nSpaceAfterLabel;
                OFFSET_MODIFIER = OFFSET_MNEUMONIC + m_nLenMneumonic + m_nSpaceAfterMneumonic;
                OFFSET_OPERAND = OFFSET_MODIFIER + m_nLenModifier + m_nSpaceAfterModifier;
                OFFSET_COMMENT = OFFSET_OPERAND + m_nLenOperand + m_nSpaceAfterOperand;

                // The 6809 enables all four OS choices, as radioButton6809_CheckedChanged does.
                radioButtonOS9Module.Enabled = true;
                radioButtonNoOS.Enabled = true;
                radioButtonFLEXOS.Enabled = true;
                radioButtonUniFLEXFile.Enabled = true;

            }
        }

        /// <summary>
        /// Marks the controls as changed and recomputes the layout right away for the newly chosen
        /// processor. OnBnClickedRadio6809 does the same for the 6809.
        /// </summary>
        void OnBnClickedRadio6800()
        {
            m_nControlChangesMade = true;

            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
            SetLengths();

        }

        void OnBnClickedRadio6809()
        {
            m_nControlChangesMade = true;
            buttonSave.Enabled = m_nSymbolChangesMade | m_nCommentChangesMade | m_nControlChangesMade;
            SetLengths();

        }

        /// <summary>
        /// Splits one listing line into fields by the offsets from SetLengths. Lines of a known
        /// kind return early with fewer fields filled. For a line whose address matches
        /// aSyscallTable, it rebuilds the operand with symbol names and realigns the comment.
        /// </summary>
        private SYSCALL_LISTING_LINE ParseListingLine(string _szListingLine)
        {
            SYSCALL_LISTING_LINE parsedLine = new SYSCALL_LISTING_LINE();

            // A line of four characters or fewer has no fields past the address, so an empty
            // result is returned.
            if(_szListingLine.Length <= 4)
            {
                // can't process
                return parsedLine;
            }
            // Padding to the comment offset lets every Substring before the comment column read a
            // full-width field on short lines.
            _szListingLine = _szListingLine.PadRight(OFFSET_COMMENT);

            parsedLine.szAddrValue = _szListingLine.Substring(OFFSET_ADDR_VALUE, m_nLenAddrValue);
            parsedLine.szLabel = _szListingLine.Substring(OFFSET_LABEL, m_nLenLabel);
            parsedLine.szMneumonic = _szListingLine.Substring(OFFSET_MNEUMONIC, m_nLenMneumonic);

            // A blank address column marks a comment line, except for EQU lines, which carry no
            // address but still need their fields parsed.
            if ((parsedLine.szAddrValue.Substring(0, 4)).Equals("    ") && !parsedLine.szMneumonic.Substring(0,3).Equals("EQU", StringComparison.OrdinalIgnoreCase))
            {
                // is a comment, not an address line
                return parsedLine;
            }

            // FCB, FCS and FCC data lines return with only address, label and mnemonic filled in.
            if (parsedLine.szMneumonic.Substring(0, 3).Equals("FCB", StringComparison.OrdinalIgnoreCase)
                 || parsedLine.szMneumonic.Substring(0, 3).Equals("FCS", StringComparison.OrdinalIgnoreCase)
                 || parsedLine.szMneumonic.Substring(0, 3).Equals("FCC", StringComparison.OrdinalIgnoreCase))
            {
                return parsedLine;
            }

            parsedLine.szOpcodeValue = _szListingLine.Substring(OFFSET_OPCODE_VALUE, m_nLenOpCodeValue);
            parsedLine.szOperandValue = _szListingLine.Substring(OFFSET_OPERAND_VALUE, m_nLenOperandValue);
            parsedLine.szModifier = _szListingLine.Substring(OFFSET_MODIFIER, m_nLenModifier);

            parsedLine.szOperand = _szListingLine.Substring(OFFSET_OPERAND, m_nLenOperand);

                // The rewrite below runs for every line except a UniFLEX sys line. Those lines
                // return with no comment set.
                if (!radioButtonUniFLEXFile.Checked || !parsedLine.szMneumonic.Substring(0,3).Equals("sys", StringComparison.OrdinalIgnoreCase))
                {
                    // Padding ensures the line is at least OFFSET_COMMENT long, so this gives an
                    // empty string rather than throwing.
                    parsedLine.szComment = _szListingLine.Substring(OFFSET_COMMENT);

                ushort _sAddrValue = AsciiToHex(parsedLine.szAddrValue);

                SYSCALL_INFO_ENTRY sSyscallEntry = new SYSCALL_INFO_ENTRY();
                bool syscallFound = false;

                    // A linear search takes the first entry whose address matches the line's
                    // address.
                    for (int i = 0; i < aSyscallTable.Count; i++)
                    {
                        if (aSyscallTable[i].addr == _sAddrValue)
                        {
                            sSyscallEntry = aSyscallTable[i];
                            syscallFound = true;
                            break;
                        }
                    }
                

                if (syscallFound)
                {
                    parsedLine.szComment = "";
                    // The comment starts at the first space after the operand, and the operand
                    // ends there.
                    for (int i = OFFSET_OPERAND; i < _szListingLine.Length; i++)
                    {
                        // The comment starts at the first space that follows a non-space at or
                        // after the operand column. A line with no such space keeps an empty
                        // comment, and its whole tail is treated as operand.
                        if ((_szListingLine[i] == ' ') && (_szListingLine[i - 1] != ' '))
                        {
                            parsedLine.szComment = _szListingLine.Substring(i);
                            break;
                        }
                    }

                    string[] aParametersAssigned = new string[4];

                    for (int i = 0; i < 4; i++)
                    {
                        aParametersAssigned[i] = "";
                    }

                    // The operand is whatever lies between the operand column and the start of the
                    // comment found above.
                    int operandLength = _szListingLine.Length - OFFSET_OPERAND - parsedLine.szComment.Length;
                    parsedLine.szOperand = _szListingLine.Substring(OFFSET_OPERAND, operandLength);

                    // Split always returns at least one element, so strArray[0] holds the text
                    // before the first comma, which is kept as the call name.
                    string[] strArray = parsedLine.szOperand.Split(new Char[] { ',' });
                    if (strArray.Length > 0)
                    {
                        string callName = strArray[0];

                        // Fields the operand lacks stay empty. For example, parameterCount 3 with
                        // operand "X,A" rebuilds as "X,A,,", with each comma kept.
                        for (int i = 0; i < sSyscallEntry.parameterCount; i++)
                        {
                            // Parameters are replaced only where the operand has that many
                            // commas. Parameters of types 1 and 2 are swapped for a symbol name
                            // when GetSymbol finds one.
                            if (strArray.Length > i + 1)
                            {
                                string parameterText = strArray[i + 1];

                                if ((sSyscallEntry.parameterTypes[i] == 1)
                                    || (sSyscallEntry.parameterTypes[i] == 2)
                                    )
                                {
                                    int symbolIndex = 0;

                                    // The lookup uses the value stored in the syscall table entry,
                                    // not the operand text. On success, GetSymbol leaves the name
                                    // in the shared m_szSymbol field.
                                    if (GetSymbol(sSyscallEntry.parameters[i], out symbolIndex))
                                    {
                                        aParametersAssigned[i] = m_szSymbol.Trim();
                                    }
                                    else
                                    {
                                        aParametersAssigned[i] = parameterText;
                                    }
                                }
                                else
                                {
                                    aParametersAssigned[i] = parameterText;
                                }

                            }

                        }

                        parsedLine.szOperand = callName;


                        // The operand always gets exactly parameterCount commas, whatever count
                        // the original line had.
                        for (int i = 0; i < sSyscallEntry.parameterCount; i++)
                        {
                            parsedLine.szOperand += ",";
                            parsedLine.szOperand +=  aParametersAssigned[i];
                        }

                        // A non-empty comment gets one space, plus m_nSpaceAfterOperand more while
                        // the operand is shorter than m_nLenOperand + m_nSpaceAfterOperand (23).
                        // For example, a 10-character operand gives 6 spaces before the comment
                        // text.
                        string _szComment = parsedLine.szComment.Trim();
                        if (_szComment.Length > 0)
                        {
                            parsedLine.szComment = " ";
                            if ((m_nLenOperand + m_nSpaceAfterOperand - parsedLine.szOperand.Length) > 0)
                            {
                                for (int i = 0; i < m_nSpaceAfterOperand; i++)
                                {
                                    parsedLine.szComment += " ";
                                }
                            }
                            parsedLine.szComment += _szComment;
                        }
                        else
                        {
                            parsedLine.szComment = "";
                        }
                    }
                }
                }
            return parsedLine;
        }

    }
}
