/*
 * Loads a disassembly workspace into the main form: registry preferences and window geometry, the
 * control file (an optional options section followed by address controls), the symbol file and the
 * comment file, and it also holds the hex parsing, symbol-table editing and module export helpers.
 * LoadControls fills listViewControls, and BuildControlTable later copies those rows into
 * ctl_table, whose size limit CTL_SIZE LoadControls enforces while reading. LoadSymbols seeds
 * aSymbolTable with OS equates when checkBoxUseOSEquates is checked and then sends every
 * symbol-file entry through PutSymbol. Because the control file's options can set that checkbox,
 * the control file has to be loaded before the symbols for those options to take effect. The flags
 * m_nSymbolChangesMade, m_nCommentChangesMade and m_nControlChangesMade are shared by the loaders
 * and editors, and after changing one they recompute buttonSave.Enabled as the OR of all three.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DA68Sharp
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        // Load preferences from registry
        private void LoadDefaultPreferences()
        {
            // The processor defaults to 6800 when the registry has no "processor" value; a stored
            // value that is not a whole number makes int.Parse throw.
            int processor = 6800;

            // Each preference is applied only when its registry value exists, so a missing value
            // leaves the matching control in whatever state it already has.
            if (Program.preferencesKey.GetValue("processor") != null)
            {
                processor = int.Parse(Program.preferencesKey.GetValue("processor").ToString());
            }

            if (Program.preferencesKey.GetValue("os") != null)
            {
                // The cast requires a string value. Any text other than the four listed names is
                // ignored and leaves the OS radio buttons unchanged.
                switch ((String)Program.preferencesKey.GetValue("os"))
                {
                    case "FLEX":
                        radioButtonFLEXOS.Checked = true;
                        break;

                    case "OS9":
                        radioButtonOS9Module.Checked = true;
                        break;

                    case "UniFLEX":
                        radioButtonUniFLEXFile.Checked = true;
                        break;

                    case "None":
                        radioButtonNoOS.Checked = true;
                        break;

                    default:
                        break;
                }
            }

            if (Program.preferencesKey.GetValue("useosequates") != null) {
                // The cast requires a DWORD value. A value of 1 checks the box and any other
                // number unchecks it.
                checkBoxUseOSEquates.Checked = ((int)Program.preferencesKey.GetValue("useosequates") == 1);
            }

            if (Program.preferencesKey.GetValue("assemblyoutput") != null)
            {
                checkBoxAssemblyOutput.Checked = ((int)Program.preferencesKey.GetValue("assemblyoutput") == 1);
            }

            if (Program.preferencesKey.GetValue("forcedirextaddressing") != null)
            {
                checkBoxForceDirectExtendedAddressing.Checked = ((int)Program.preferencesKey.GetValue("forcedirextaddressing") == 1);
            }

            if (Program.preferencesKey.GetValue("fillunusedwithrmb") != null)
            {
                // Unlike the neighbouring options, this one is stored as text, and only an exact
                // "Y" checks the box.
                checkBoxFillUnusedWithRMB.Checked = ((String)Program.preferencesKey.GetValue("fillunusedwithrmb")  == "Y");
            }

            // The processor radio is applied last. For example, a stored "6809" checks
            // radioButton6809, while any number other than 6800 or 6809 leaves both radios as they
            // were.
            switch (processor)
            {
                case 6800:
                    radioButton6800.Checked = true;
                    break;
                case 6809:
                    radioButton6809.Checked = true;
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Starts the pipe server, adjusts the list fonts off Windows, restores saved window
        /// geometry, attaches tooltips, optionally applies the default preferences, and finally
        /// clears all change flags so that nothing done while loading counts as an unsaved edit.
        /// </summary>
        void frmMain_Load(object sender, System.EventArgs e)
        {
            pipeServer = new PipeServer();
            pipeServer.Start();

            // On platforms other than Windows, both list views are given a 10-point Consolas font.
            if (Program.Platform != System.Runtime.InteropServices.OSPlatform.Windows)
            {
                this.listViewControls.Font = new System.Drawing.Font("Consolas", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.listViewSource.Font = new System.Drawing.Font("Consolas", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }


            // When args has fewer than two entries, the run and edit buttons start disabled.
            if (args.Count < 2)
            {
                buttonGo.Enabled = false;
                buttonPause.Enabled = false;
                buttonCancel.Enabled = false;
                buttonDelete.Enabled = false;
                buttonSave.Enabled = false;
            }

            /* Restore the position and size of the main window */
            if (Program.programKey != null)
            {
                // Every geometry value starts at 0 and is replaced only when the matching registry
                // value exists.
                int _width = 0, _height = 0, _top = 0, _left = 0;

                if (Program.programKey.GetValue("Width") != null)
                {
                    // Parsing the ToString result accepts the value whether it was stored as a
                    // DWORD (as frmMain_FormClosing stores it) or as numeric text.
                    _width = int.Parse(Program.programKey.GetValue("Width").ToString());
                }
                if (Program.programKey.GetValue("Height") != null)
                {
                    _height = int.Parse(Program.programKey.GetValue("Height").ToString());
                }
                if (Program.programKey.GetValue("Top") != null)
                {
                    _top = int.Parse(Program.programKey.GetValue("Top").ToString());
                }
                if (Program.programKey.GetValue("Left") != null)
                {
                    _left = int.Parse(Program.programKey.GetValue("Left").ToString());
                }
                // A Top of 0 is taken to mean that no geometry was saved, so in that case the
                // saved width, height and left are not applied either.
                if (_top != 0)
                {
                    this.Size = new System.Drawing.Size(_width, _height);
                    this.Top = _top;
                    this.Left = _left;
                }
            }

            /* Set Tool Tips for certain controls */
            var toolTip1 = new System.Windows.Forms.ToolTip();
            // Each tooltip gets its own ToolTip instance with the same timing: it shows after 0.5
            // s, hides after 10 s, and ShowAlways lets it appear even when the form is not active.
            toolTip1.AutoPopDelay = 10000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;

            toolTip1.SetToolTip(this.checkBoxForcedOperand, "Force operand to not be a label reference\r\n"
                                    + "Applies to Extended Instructions only\r\n"
                                    + "    Example:\r\n"
                                    + "             $0100  instead of L0100\r\n"
                                    + "             #$0100 instead of #L0100");
            var toolTip2 = new System.Windows.Forms.ToolTip();
            toolTip2.AutoPopDelay = 10000;
            toolTip2.InitialDelay = 500;
            toolTip2.ReshowDelay = 500;
            toolTip2.ShowAlways = true;

            toolTip2.SetToolTip(this.checkBoxLiteralOperand, "Force the operand of Instruction, Hex or Word to be literal character\r\n"
                                    + "    Example:\r\n"
                                    + "             #'A' instead of #$41\r\n"
                                    + "             #'AA' instead of #$4141");
            var toolTip3 = new System.Windows.Forms.ToolTip();
            toolTip3.AutoPopDelay = 10000;
            toolTip3.InitialDelay = 500;
            toolTip3.ReshowDelay = 500;
            toolTip3.ShowAlways = true;

            toolTip3.SetToolTip(this.checkBoxForceDirectExtendedAddressing, "This will force the use of < and > for direct and extended addressing.\r\n"
                                    + "< will be used when address is less than 128.");
            var toolTip4 = new System.Windows.Forms.ToolTip();
            toolTip4.AutoPopDelay = 10000;
            toolTip4.InitialDelay = 500;
            toolTip4.ReshowDelay = 500;
            toolTip4.ShowAlways = true;

            toolTip4.SetToolTip(this.buttonAddress, "Set this address to be an address");
            var toolTip5 = new System.Windows.Forms.ToolTip();
            toolTip5.AutoPopDelay = 10000;
            toolTip5.InitialDelay = 500;
            toolTip5.ReshowDelay = 500;
            toolTip5.ShowAlways = true;

            toolTip5.SetToolTip(this.buttonByte, "Set this address to be a string of characters (valid ascii only)\r\nInvalid ascii will display as hex (FCB not FCC)");
            var toolTip6 = new System.Windows.Forms.ToolTip();
            toolTip6.AutoPopDelay = 10000;
            toolTip6.InitialDelay = 500;
            toolTip6.ReshowDelay = 500;
            toolTip6.ShowAlways = true;

            toolTip6.SetToolTip(this.buttonByteWbit7, "Set this address to be a string of characters (FCS) that\r\nterminates on high order bit of character is set");
            var toolTip7 = new System.Windows.Forms.ToolTip();
            toolTip7.AutoPopDelay = 10000;
            toolTip7.InitialDelay = 500;
            toolTip7.ReshowDelay = 500;
            toolTip7.ShowAlways = true;

            toolTip7.SetToolTip(this.buttonHex, "Sets this address as FCB");
            var toolTip8 = new System.Windows.Forms.ToolTip();
            toolTip8.AutoPopDelay = 10000;
            toolTip8.InitialDelay = 500;
            toolTip8.ReshowDelay = 500;
            toolTip8.ShowAlways = true;

            toolTip8.SetToolTip(this.buttonInstruction, "Sets this address as an instruction (opcode)");
            var toolTip9 = new System.Windows.Forms.ToolTip();
            toolTip9.AutoPopDelay = 10000;
            toolTip9.InitialDelay = 500;
            toolTip9.ReshowDelay = 500;
            toolTip9.ShowAlways = true;

            toolTip9.SetToolTip(this.buttonWord, "Sets this address as FDB (not an address reference)");
            var toolTip10 = new System.Windows.Forms.ToolTip();
            toolTip10.AutoPopDelay = 10000;
            toolTip10.InitialDelay = 500;
            toolTip10.ReshowDelay = 500;
            toolTip10.ShowAlways = true;

            toolTip10.SetToolTip(this.textBoxEditControlToAdd, "This is the address that the control will apply to");
            var toolTip11 = new System.Windows.Forms.ToolTip();
            toolTip11.AutoPopDelay = 10000;
            toolTip11.InitialDelay = 500;
            toolTip11.ReshowDelay = 500;
            toolTip11.ShowAlways = true;

            toolTip11.SetToolTip(this.labelMaxSymbolSize, "Set the max size for Symbols (limited to 32 max)");

            // If a control file IS NOT specified on the command line, then
            // apply the local options to the new default control
            if (!controlFileLoadedFromCommandLine && args.Count > 1)
            {
                // Default preferences are applied only when LoadControls has not set
                // controlFileLoadedFromCommandLine and args has more than one entry, and only when
                // the registry's applytoallnew DWORD equals 1.
                bool applytoallnew = false; /* Default to false */

                /* Get the registry options for ApplyToAllNew */
                if (Program.preferencesKey.GetValue("applytoallnew") != null)
                {
                    applytoallnew = ((int)Program.preferencesKey.GetValue("applytoallnew") == 1);
                }

                if (applytoallnew)
                {
                    LoadDefaultPreferences();
                }
            }

            // These flags are cleared last so that preference or control changes made during
            // loading are not reported as unsaved edits; buttonSave.Enabled is not recomputed
            // here.
            this.m_nSymbolChangesMade = false;
            this.m_nCommentChangesMade = false;
            this.m_nControlChangesMade = false;
            this.symbolTableNeedsSorting = false;
        }

        private void myOwnRecentFileGotClicked_handler(
            /** The object that calls this method. It may come as handy. */
            Object obj,
            /** The Event's args. */
            System.EventArgs evt)
        {
            // The menu item's text is the workspace path. Backslashes are turned into forward
            // slashes before the existence check, and the converted form is also the one passed to
            // mruManager.
            string recentFile = (obj as ToolStripItem).Text.Replace("\\", "/");

            if (!File.Exists(recentFile))
            {
                // For a missing file the user may remove it from the recent list, but the method
                // returns either way without opening anything.
                if (MessageBox.Show(string.Format("{0} doesn't exist. Remove from recent workspaces?", recentFile),
                     "File not found", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    mruManager.RemoveRecentFile(recentFile);
                }
                return;
            }

            // Any answer except Cancel from CheckTablesChangedSave proceeds. Every open stream is
            // then closed and set to null, so OpenTheFileForProcessing starts with no stream open.
            if (CheckTablesChangedSave() != DialogResult.Cancel)
            {
                /* Get rid of the old files */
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

                /* Then open the selected file                 */
                OpenTheFileForProcessing(recentFile);
            }
        }

        private void myOwnRecentFilesGotCleared_handler(
            /** The object that calls this method. It may come as handy. */
            Object obj,
            /** The Event's args. */
            System.EventArgs evt)
        {
            // Only tells the user that the recent list was cleared; the clearing itself happens
            // elsewhere.
            MessageBox.Show("You just cleared all recent files.");
        }

        /// <summary>
        /// Geometry is written before programKey.Close, because a closed registry key can no longer
        /// be written to. After that, the exit menu handler runs with null event args.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            /* Save the position and size of the main window */
            Program.programKey.SetValue("Width", this.Width);
            Program.programKey.SetValue("Height", this.Height);
            Program.programKey.SetValue("Top", this.Top);
            Program.programKey.SetValue("Left", this.Left);

            Program.programKey.Close();

            this.exitToolStripMenuItem_Click(sender, null);
        }

        /// <summary>
        /// Rebuilds the four columns of listViewControls (Address, Type, From, D) from a table that
        /// ends with an entry whose Text is null. The widths 68+44+44+20 add up to 176 of the fixed
        /// 198-pixel list width.
        /// </summary>
        private void InitControlsListHeadings()
        {
            int i = 0;
            CONTROLS_LIST[] aHeadingInfo = {
            new CONTROLS_LIST{ Text = "Address", Width = 68 },
            new CONTROLS_LIST{ Text = "Type", Width = 44 },
            new CONTROLS_LIST{ Text = "From", Width = 44 },
            new CONTROLS_LIST{ Text = "D", Width = 20 },
            new CONTROLS_LIST{ Text = null, Width = 0 }
        };

            /* ========================= */
            /* Insert list control items */
            /* ========================= */
            listViewControls.Width = 198;
            if (listViewControls.Items.Count > 0)
            {
                listViewControls.Items.Clear();
            }
            listViewControls.Columns.Clear();

            // The loop stops at the null-Text sentinel. Without that last entry, the index would
            // run past the array and throw.
            for (i = 0; aHeadingInfo[i].Text != null; i++)
            {
                listViewControls.Columns.Insert(i, aHeadingInfo[i].Text);
                listViewControls.Columns[i].Width = aHeadingInfo[i].Width;
            }
        }

        // Convert Hex ASCII string to unsigned short.  Skip any invalid characters.
        private UInt16 AsciiToHex(string str)
        {
            // Builds the value one hex digit at a time and skips every non-hex character. For
            // example, "$01,00" gives 0x0100, and "1A2F" gives 0x1A2F. An empty string gives 0.
            // The multiply is done in int and then truncated, so only the last four digits count:
            // "12345" ends as 0x2345.
            int i, strLen;
            UInt16 wAddr = 0;

            strLen = str.Length;
            for (i = 0; i < strLen; i++)
            {
                byte ch = (byte)str[i];
                if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f'))
                {
                    // Letters are first made upper case and moved down by 7 so that 'A' (65)
                    // lands right after '9'. Subtracting 48 then gives 10..15.
                    if (ch > '9')
                    {
                        // Example: 'a' (97) becomes 'A' (65), 65−7 = 58, and the next step gives
                        // 58−48 = 10.
                        ch = (byte)(char.ToUpper((char)ch) - 7);
                    }

                    ch -= 48;
                    wAddr = (UInt16)((wAddr * 16) + ch);
                }
            }

            return (wAddr);
        }

        // Convert Hex ASCII character array to unsigned short.  Skip any invalid characters.
        private UInt16 AsciiToHex(byte[] str, int length)
        {
            int i;
            UInt16 wAddr = 0;

            for (i = 0; i < length; i++)
            {
                byte ch = str[i];
                if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f'))
                {
                    if (ch > '9')
                    {
                        ch = (byte)(char.ToUpper((char)ch) - 7);
                    }

                    ch -= 48;
                    wAddr = (UInt16)((wAddr * 16) + ch);
                }
            }

            return (wAddr);
        }

        // Delete symbol which has address == sAddr
        void DeleteSymbol(UInt16 sAddr)
        {
            // Removes only the first entry at this address. The break right after RemoveAt also
            // keeps the loop from going on with the stale count stSize.
            int i, stSize;

            stSize = 0;
            stSize = aSymbolTable.Count;

            for (i = 0; i < stSize; i++)
            {
                if (aSymbolTable[i].sAddr == sAddr)
                {
                    aSymbolTable.RemoveAt(i);
                    break;
                }
            }
        }

        // Delete symbol which has address sAddr and name pszName
        void DeleteSymbol(UInt16 sAddr, string pszName)
        {
            // Both the name (by string ==, which is case-sensitive) and the address must match;
            // only the first such entry is removed.
            int i, stSize;

            stSize = 0;
            stSize = aSymbolTable.Count;

            for (i = 0; i < stSize; i++)
            {
                if (aSymbolTable[i].szName == pszName && aSymbolTable[i].sAddr == sAddr)
                {
                    aSymbolTable.RemoveAt(i);
                    break;
                }
            }
        }

        // Make a new SYMBOL_TABLE_ENTRY or rename the one at this address
        void PutSymbol(UInt16 value, string pszName)
        {
            int i, stSize;
            bool bAlreadyDefined = false;

            stSize = 0;
            stSize = aSymbolTable.Count;

            for (i = 0; i < stSize; i++)
            {
                // The name comparison is ordinal and case-sensitive. The same name at the same
                // address never prompts; it simply falls through to the rename.
                if (aSymbolTable[i].szName.Equals(pszName, StringComparison.Ordinal) && aSymbolTable[i].sAddr != value)
                {
                    if (MessageBox.Show(String.Format("Symbol {0} is already in use at address [{1}]\r\n"
                                                      + "Symbol not added or changed to [{2}]\r\n\r\n"
                                                      + "Do you want to remove previously defined symbol?",
                        pszName, aSymbolTable[i].sAddr.ToString("X04"), value.ToString("X04")), "Already Defined",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Deleting inside the loop is harmless here because the loop breaks
                        // immediately afterwards.
                        DeleteSymbol(aSymbolTable[i].sAddr, aSymbolTable[i].szName);
                        bAlreadyDefined = false;
                        break;
                    }
                    else
                    {
                        bAlreadyDefined = true;
                        break;
                    }
                }
            }

            if (!bAlreadyDefined)
            {
                // Any accepted call, including one that renames an entry to its current name,
                // marks the symbols as changed and as needing sorting.
                m_nSymbolChangesMade = true;
                this.symbolTableNeedsSorting = true;
                buttonSave.Enabled = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;

                // The count is read again because the deletion above may have shrunk the list.
                stSize = aSymbolTable.Count;
                for (i = 0; i < stSize; i++)
                {
                    // Only the first entry at this address is renamed and marked user-defined. Its
                    // bSubroutineFlag and bUsed values are kept.
                    if (aSymbolTable[i].sAddr == value)
                    {
                        aSymbolTable[i].szName = pszName;
                        aSymbolTable[i].bUserDefined = true;
                        bAlreadyDefined = true;
                        break;
                    }
                }

                if (!bAlreadyDefined)
                {
                    SYMBOL_TABLE_ENTRY st = new SYMBOL_TABLE_ENTRY();

                    st.szName = pszName;
                    st.sAddr = value;
                    st.bUserDefined = true;
                    st.bSubroutineFlag = false;
                    st.bUsed = false;
                    aSymbolTable.Add(st);
                }
            }
            else
            {
                // When the user keeps the old definition, nothing is added and the sorting flag is
                // set to false.
                this.symbolTableNeedsSorting = false;
            }
        }

        // Make a new SYMBOL_TABLE_ENTRY if none exists for this address
        void PutSymbol(UInt16 value, bool bSubroutineFlag = false)
        {
            int i, stSize;

            stSize = 0;
            stSize = aSymbolTable.Count;

            for (i = 0; i < stSize; i++)
            {
                if (aSymbolTable[i].sAddr == value)
                {
                    if (bSubroutineFlag)
                    {
                        aSymbolTable[i].bSubroutineFlag = true;
                    }
                    return;
                }
            }

            SYMBOL_TABLE_ENTRY st = new SYMBOL_TABLE_ENTRY();

            st.szName = "";
            st.sAddr = value;
            st.bUsed = false;
            st.bUserDefined = false;
            if (bSubroutineFlag)
            {
                st.bSubroutineFlag = true;
            }
            else
            {
                st.bSubroutineFlag = false;
            }
            aSymbolTable.Add(st);
            m_nSymbolChangesMade = false;
            this.symbolTableNeedsSorting = true;
            buttonSave.Enabled = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;
        }

        // Make a symbol as used if one exists for address
        void SetUsed(UInt16 word)
        {
            int i, symbol_count;

            /* See if a symbol if defined at this location */
            symbol_count = aSymbolTable.Count;
            for (i = 0; i < symbol_count; i++)
            {
                if (aSymbolTable[i].sAddr == word)
                {
                    aSymbolTable[i].bUsed = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the comment file into aCommentTable in one of two line formats. "addr,T,text" is
        /// used when the second field starts with E, B or A, and its ordinal is assigned
        /// automatically. Otherwise the line is read as "addr,ordinal,T,text". Because the text may
        /// itself contain commas, the remaining fields are joined back together with commas.
        /// </summary>
        private void LoadComments()
        {
            string szFlexLine;

            // String slop drivers
            string strAddress = "";

            string szType = "";
            string szComment = "";

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Clear internal table
            aCommentTable.Clear();

            // And read command program comment file into internal table
            int ordinalCounter = 0;

            // OpenOrCreate creates an empty file when none exists, so a missing comment file just
            // produces an empty table. FileShare.ReadWrite lets other handles keep the file open
            // for writing.
            m_fpCmtInput = new StreamReader(
                    File.Open(m_cCmtPathName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite));

            if (m_fpCmtInput != null)
            {
                while ((szFlexLine = m_fpCmtInput.ReadLine()) != null)
                {
                    // Clea some stuff
                    strAddress = "";
                    szType = "";
                    szComment = "";

                    // Split command line into parts
                    string[] words = szFlexLine.Split(',');
                    // Lines with fewer than three fields are skipped. An empty second field makes
                    // Substring(0, 1) throw.
                    if (words.Length > 2)
                    {
                        // Get address (hex ascii) from file
                        strAddress = words[0];
                        if (strAddress != null)
                        {
                            if (words[1].Substring(0, 1) == "E" ||
                                    words[1].Substring(0, 1) == "B" ||
                                    words[1].Substring(0, 1) == "A")
                            {
                                // Example: "0100,E,Load A, then B" splits into four fields, and
                                // the loop below rejoins the last two as "Load A, then B", stored
                                // with type 'E' and the next automatic ordinal.
                                szType = words[1];

                                if (szType != null)
                                {
                                    // Build back together
                                    for (int i = 2; i < words.Length; i++)
                                    {
                                        if (szComment.Length > 0)
                                        {
                                            szComment += ",";
                                        }

                                        szComment += words[i];
                                    }

                                    //  Convert memory location to short
                                    UInt16 wAddr = AsciiToHex(strAddress);

                                    COMMENT_TABLE_ENTRY ct = new COMMENT_TABLE_ENTRY();
                                    ct.strComment = szComment;
                                    ct.ordinal = ordinalCounter++;
                                    // Only the first character of the type field is stored.
                                    ct.type = szType[0];
                                    ct.addr = wAddr;

                                    // Add comment and addr to internal table
                                    aCommentTable.Add(ct);
                                }
                            }
                            else
                            {
                                /* Get ordinal from file */
                                if (!int.TryParse(words[1], out ordinalCounter))
                                {
                                    ordinalCounter = 0;
                                }

                                // In this format the type field is not checked against E, B or A,
                                // and an empty type field makes szType[0] throw.
                                szType = words[2];
                                if (szType != null)
                                {
                                    // Build back together
                                    for (int i = 3; i < words.Length; i++)
                                    {
                                        if (szComment.Length > 0)
                                        {
                                            szComment += ",";
                                        }

                                        szComment += words[i];
                                    }

                                    //  Convert memory location to short
                                    UInt16 wAddr = AsciiToHex(strAddress);

                                    COMMENT_TABLE_ENTRY ct = new COMMENT_TABLE_ENTRY();
                                    ct.strComment = szComment;
                                    ct.ordinal = ordinalCounter;
                                    ct.type = szType[0];
                                    ct.addr = wAddr;

                                    // Add comment and addr to internal table
                                    aCommentTable.Add(ct);
                                }
                            }
                        }
                    }
                }

                // After the whole file is read the stream is released and the comment flag is
                // cleared, so loading does not count as an edit.
                m_fpCmtInput.Close();
                m_fpCmtInput = null;

                m_nCommentChangesMade = false;
                buttonSave.Enabled = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        // Load symbol table
        private void LoadSymbols()
        {
            string szFlexLine;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Clear internal table
            aSymbolTable.Clear();

            // Check to see if we need to make a new IO symbol table
            if (checkBoxUseOSEquates.Checked) {
                /* Put the 6800 FLEX IO at to symbol table */
                if (m_selectedProcessor == 6800)
                {
                    int i;
                    for (i = 0; stFlex2Equates[i].pszLabel != null; i++)
                    {
                        SYMBOL_TABLE_ENTRY st = new SYMBOL_TABLE_ENTRY();
                        st.szName = stFlex2Equates[i].pszLabel;
                        st.sAddr = stFlex2Equates[i].sAddress;
                        st.bUserDefined = true;
                        st.bSubroutineFlag = true;
                        st.bUsed = false;

                        // Add symbol and addr to internal table
                        aSymbolTable.Add(st);
                    }
                }
                else if (m_selectedProcessor == 6809)
                {
                    int i;
                    for (i = 0; stFlex9Equates[i].pszLabel != null; i++)
                    {
                        SYMBOL_TABLE_ENTRY st = new SYMBOL_TABLE_ENTRY();
                        st.szName = stFlex9Equates[i].pszLabel;
                        st.sAddr = stFlex9Equates[i].sAddress;
                        st.bUserDefined = true;
                        st.bSubroutineFlag = true;
                        st.bUsed = false;

                        // Add symbol and addr to internal table
                        aSymbolTable.Add(st);
                    }
                }
            }

            // And read command program symbol file into internal table
            m_fpSymInput = new StreamReader(
                    File.Open(m_cSymPathName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite));

            if (m_fpSymInput != null)
            {
                while ((szFlexLine = m_fpSymInput.ReadLine()) != null)
                {
                    // Clea some stuff
                    string strAddress = "";
                    string szSymbol = "";

                    // Split command line into parts
                    string[] words = szFlexLine.Split(',');
                    // Only lines with exactly two fields are used, so a name that contains a comma
                    // drops the whole line. Names are trimmed, and a name that is empty after
                    // trimming is skipped.
                    if (words.Length == 2)
                    {
                        // Get address (hex ascii) from file
                        strAddress = words[0];

                        // Get symbol
                        szSymbol = words[1];
                        if (szSymbol != null)
                        {
                            // Trim extranous characters from symbol
                            szSymbol = szSymbol.Trim();
                            if (szSymbol.Length != 0)
                            {
                                //  Convert memory location to short
                                UInt16 wAddr = AsciiToHex(strAddress);

                                // Place in table, if possible
                                PutSymbol(wAddr, szSymbol);
                            }
                        }
                    }
                }

                m_fpSymInput.Close();
                m_fpSymInput = null;
            }

            // PutSymbol set the change flag for every file entry; clearing it here means that a
            // freshly loaded table counts as saved.
            m_nSymbolChangesMade = false;
            this.symbolTableNeedsSorting = true;
            buttonSave.Enabled = (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade);
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        // Make a control table
        void BuildControlTable()
        {
            string strAddress;
            string szType;

            int i;
            string offsetAddress = "";

            string szNegativeOffset = "";

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // The row count is taken once, before the loop, and m_ctl_count ends equal to it.
            UInt16 ii = (UInt16)this.listViewControls.Items.Count;
            for (i = 0; i < CTL_SIZE; i++)
            {
                ctl_table[i] = new CTL_TABLE_ENTRY();
                ctl_table[i].addr = 0;
                ctl_table[i].type = '\0';
                ctl_table[i].offsetFrom = 0;
                ctl_table[i].negativeOffset = ' ';
            }

            m_ctl_count = 0;

            while (m_ctl_count < ii)
            {
                // Get address from ListView control
                strAddress = listViewControls.Items[m_ctl_count].SubItems[0].Text;

                // Get type from ListView control
                szType = listViewControls.Items[m_ctl_count].SubItems[1].Text;

                // The From and D columns are read only for 'O' rows. Their values carry over to
                // later rows, but only 'O' rows use them, and those rows read them fresh.
                if (szType[0] == 'O')
                {
                    // Get offsetAddress and negative from ListView control
                    offsetAddress = listViewControls.Items[m_ctl_count].SubItems[2].Text;
                    szNegativeOffset = listViewControls.Items[m_ctl_count].SubItems[3].Text;
                }

                //  Convert memory location to short
                UInt16 wAddr = AsciiToHex(strAddress);

                UInt16 wOffset;
                bool bNegativeOffset;
                // Work on offset type
                if (szType[0] == 'O')
                {
                    //  Convert memory location to short
                    wOffset = AsciiToHex(offsetAddress);

                    // Work on negative offset
                    if (szNegativeOffset == "N")
                    {
                        bNegativeOffset = true;
                    }
                    else
                    {
                        bNegativeOffset = false;
                    }
                }
                else
                {
                    bNegativeOffset = false;
                    wOffset = 0x0000;
                }

                // Move type and address into internal control table
                ctl_table[m_ctl_count].addr = wAddr;
                ctl_table[m_ctl_count].type = szType[0];
                ctl_table[m_ctl_count].offsetFrom = wOffset;
                if (szType[0] == 'O')
                {
                    ctl_table[m_ctl_count].negativeOffset = bNegativeOffset ? 'N' : 'P';
                }
                else
                {
                    ctl_table[m_ctl_count].negativeOffset = ' ';
                }

                m_ctl_count++;
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        // Load control table from file into ListView control and internal table
        private void LoadControls()
        {
            string szFlexLine = "";

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // The label length is reset to 8 first, so only a maxsymbolsize option in this file
            // can change it.
            Program.LEN_LABEL = 8;
            m_nLenLabel = Program.LEN_LABEL;

            // Clear ListView control
            listViewControls.Items.Clear();
            m_ctl_count = 0;

            // And read control file into table
            if (m_fpCtlInput != null)
            {
                m_fpCtlInput.Close();
                m_fpCtlInput = null;
            }

            m_fpCtlInput = new StreamReader(
                    File.Open(m_cCtlPathName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite));

            /* First, scan through the control file looking for the "options" section */
            /* The options section should be at the beginning of the control file      */
            if (m_fpCtlInput != null && m_fpCtlInput.BaseStream.Length > 0)
            {
                // This flag is set whenever the control file has any content, whatever route
                // supplied the file name.
                controlFileLoadedFromCommandLine = true;
                szFlexLine = m_fpCtlInput.ReadLine();
                if (szFlexLine != null)
                {
                    /* Check we have a control file with options */
                    szFlexLine = szFlexLine.TrimEnd(new char[] { '\n' });
                    // The comparison is exact and case-sensitive, so "Options" is not treated as
                    // the start of an options section.
                    if (szFlexLine == "options")
                    {
                        /* Get next line */
                        while ((szFlexLine = m_fpCtlInput.ReadLine()) != null)
                        {
                            szFlexLine = szFlexLine.TrimEnd(new char[] { '\n' });
                            // This marker ends the options section and leaves the reader on the
                            // first address line. If the marker is missing, the reader reaches the
                            // end of the file and no address controls are loaded.
                            if (szFlexLine == "addresscontrols")
                            {
                                break;
                            }

                            // Split command line into parts
                            string[] words = szFlexLine.Split(',');
                            // Only two-field lines are examined, and unknown keys are ignored.
                            // Keys match without regard to case, while values other than "Y" (any
                            // case) count as no.
                            if (words.Length == 2)
                            {
                                /* Parse the line to see if it's a meaningful option */

                                /* Is it processor type */
                                if (words[0].Equals("processor", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (words[1] == "6800")
                                    {
                                        radioButton6800.Checked = true;
                                        radioButton6809.Checked = false;
                                        // The processor handler is called explicitly after the
                                        // radios are set.
                                        OnBnClickedRadio6800();
                                    }
                                    else if (words[1] == "6809")
                                    {
                                        radioButton6800.Checked = false;
                                        radioButton6809.Checked = true;
                                        OnBnClickedRadio6809();
                                    }
                                }
                                /* Is it max symbol size */
                                else if (words[0].Equals("maxsymbolsize", StringComparison.OrdinalIgnoreCase))
                                {
                                    // A value that does not parse leaves m_nLenLabel at
                                    // Program.LEN_LABEL. In either case SetLengths runs
                                    // afterwards.
                                    int i = 8;
                                    if (int.TryParse(words[1], out i))
                                    {
                                        Program.LEN_LABEL = i;
                                        m_nLenLabel = i;
                                    }
                                    else
                                    {
                                        m_nLenLabel = Program.LEN_LABEL;
                                    }
                                    SetLengths();
                                }
                                /* Is it noosequate type */
                                else if (words[0].Equals("noosequates", StringComparison.OrdinalIgnoreCase))
                                {
                                    // A "no" value only unchecks this radio and leaves the other
                                    // OS radios as they are; the same pattern holds for the keys
                                    // below.
                                    if (words[1].Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.radioButtonNoOS.Checked = true;
                                        this.radioButtonFLEXOS.Checked = false;
                                        this.radioButtonOS9Module.Checked = false;
                                        this.radioButtonUniFLEXFile.Checked = false;
                                    }
                                    else
                                    {
                                        radioButtonNoOS.Checked = false;
                                    }
                                }
                                /* Is it FLEX type */
                                else if (words[0].Equals("flexmodule", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (words[1].Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.radioButtonNoOS.Checked = false;
                                        this.radioButtonFLEXOS.Checked = true;
                                        this.radioButtonOS9Module.Checked = false;
                                        this.radioButtonUniFLEXFile.Checked = false;
                                    }
                                    else
                                    {
                                        radioButtonFLEXOS.Checked = false;
                                    }
                                }
                                /* Is it OS9 type */
                                else if (words[0].Equals("os9module", StringComparison.OrdinalIgnoreCase) &&
                                        this.radioButton6809.Checked)
                                {
                                    if (words[1].Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.radioButtonNoOS.Checked = false;
                                        this.radioButtonFLEXOS.Checked = false;
                                        this.radioButtonOS9Module.Checked = true;
                                        this.radioButtonUniFLEXFile.Checked = false;
                                    }
                                    else
                                    {
                                        radioButtonOS9Module.Checked = false;
                                    }
                                }
                                else if (words[0].Equals("uniflexmodule", StringComparison.OrdinalIgnoreCase) &&
                                        this.radioButton6809.Checked)
                                {
                                    if (words[1].Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.radioButtonNoOS.Checked = false;
                                        this.radioButtonFLEXOS.Checked = false;
                                        this.radioButtonOS9Module.Checked = false;
                                        this.radioButtonUniFLEXFile.Checked = true;
                                    }
                                    else
                                    {
                                        radioButtonUniFLEXFile.Checked = false;
                                    }
                                }
                                /* Is it useflexequates */
                                else if (words[0].Equals("useflexequates", StringComparison.OrdinalIgnoreCase)
                                    || words[0].Equals("useosequates", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Both key spellings set the same checkbox and also record the
                                    // choice in useOSEquatesFromControlFile.
                                    if (words[1].Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        checkBoxUseOSEquates.Checked = true;
                                        useOSEquatesFromControlFile = true;
                                    }
                                    else
                                    {
                                        checkBoxUseOSEquates.Checked = false;
                                        useOSEquatesFromControlFile = false;
                                    }
                                }
                                /* Is it forcedirextaddressing */
                                else if (words[0].Equals("forcedirextaddressing", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (words[1].Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        checkBoxForceDirectExtendedAddressing.Checked = true;
                                    }
                                    else
                                    {
                                        checkBoxForceDirectExtendedAddressing.Checked = false;
                                    }
                                }
                                /* Is it assemblyoutput */
                                else if (words[0].Equals("assemblyoutput", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (words[1].Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        checkBoxAssemblyOutput.Checked = true;
                                    }
                                    else
                                    {
                                        checkBoxAssemblyOutput.Checked = false;
                                    }
                                }
                                /* Is it fillunusedwithrmb */
                                else if (words[0].Equals("fillunusedwithrmb", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (words[1].Equals("Y", StringComparison.OrdinalIgnoreCase))
                                    {
                                        checkBoxFillUnusedWithRMB.Checked = true;
                                    }
                                    else
                                    {
                                        checkBoxFillUnusedWithRMB.Checked = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without an options header the first line has already been consumed, so
                        // closing here forces the reopen below to start again from the top.
                        m_fpCtlInput.Close();
                        m_fpCtlInput = null;
                    }
                }
            }

            // The file exists by now because the earlier OpenOrCreate created it, so FileMode.Open
            // does not fail for a missing file here.
            if (m_fpCtlInput == null)
            {
                m_fpCtlInput = new StreamReader(
                    File.Open(m_cCtlPathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            }

            // After an options section, reading continues past "addresscontrols"; after the
            // reopen, it starts at the first line.
            if (m_fpCtlInput != null && m_fpCtlInput.BaseStream.Length > 0)
            {
                m_ctl_count = 0;
                while ((szFlexLine = m_fpCtlInput.ReadLine()) != null)
                {
                    // Split command line into parts
                    string[] words = szFlexLine.Split(',');
                    // Lines with fewer than two fields, blank lines included, are skipped.
                    // Four-field lines fill the From and D columns. Any other field count gets two
                    // empty columns, so extra fields on three-field or five-field lines are
                    // dropped. Example: "0120,O,0100,N" fills all four columns.
                    if (words.Length >= 2)
                    {
                        // Add memory location to ListView control
                        ListViewItem lvi = listViewControls.Items.Add(words[0]);

                        // Add type to ListView control
                        listViewControls.Items[lvi.Index].SubItems.Add(words[1]);

                        if (words.Length == 4)
                        {
                            listViewControls.Items[lvi.Index].SubItems.Add(words[2]);
                            listViewControls.Items[lvi.Index].SubItems.Add(words[3]);
                        }
                        else
                        {
                            listViewControls.Items[lvi.Index].SubItems.Add("");
                            listViewControls.Items[lvi.Index].SubItems.Add("");
                        }

                        m_ctl_count++;
                        // The row that overflows is already in the list when the error shows, so
                        // it is taken out again and the list holds CTL_SIZE rows.
                        if (m_ctl_count > CTL_SIZE)
                        {
                            MessageBox.Show("Error - Control table overflow", "Error");
                            lvi.Remove();
                            m_ctl_count--;
                            break;
                        }
                    }
                }
                m_fpCtlInput.Close();
                m_fpCtlInput = null;

                // Loading the list does not count as an edit, so the control flag is cleared and
                // the Save button re-evaluated.
                m_nControlChangesMade = false;
                buttonSave.Enabled = (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade);
            }
            else if (m_fpCtlInput != null)
            {
                // An empty control file holds nothing to read.
                m_fpCtlInput.Close();
                m_fpCtlInput = null;
            }

            // Whatever the file held, Delete becomes available and the text box shows the label
            // length now in effect.
            buttonDelete.Enabled = true;
            textBoxMaxSymbolSize.Text = m_nLenLabel.ToString();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Rebuilds listViewSource with a single 1000-pixel "Source" column, using the same
        /// null-Text sentinel loop as the controls list.
        /// </summary>
        private void InitListingListHeadings()
        {
            int i = 0;
            LISTING_LIST[] aHeadingInfo = {
            new LISTING_LIST{ Text = "Source", Width = 1000 },
            new LISTING_LIST{ Text = null, Width = 0 }
        };

            // Insert list control items
            if (listViewSource.Items.Count > 0)
            {
                listViewSource.Items.Clear();
            }
            listViewSource.Columns.Clear();

            for (i = 0; aHeadingInfo[i].Text != null; i++)
            {
                listViewSource.Columns.Insert(i, aHeadingInfo[i].Text);
                listViewSource.Columns[i].Width = aHeadingInfo[i].Width;
            }
        }

        // Routine to zero-fil memory

        void memset(ref byte[] target, byte b, int offset, int count)
        {
            for (int i = offset; i < count; i++)
            {
                target[i] = b;
            }
        }

        // Figure out the module name
        string ExtractModuleName(UInt16 currentModuleOffset, UInt16 nModuleNameOffset)
        {
            byte[] fileName = new byte[AM_PAGE2];
            memset(ref fileName, 0, 0, fileName.Length);
            int nNameLength = 0;

            /* The name ends at the first byte that has the AM_ILLEGAL bits set */
            for (int i = 0; i < AM_PAGE2; i++)
            {
                byte b = m_memoryArray[currentModuleOffset + nModuleNameOffset + i];
                fileName[i] = (byte)(b & 0x7F);
                nNameLength = i;
                if ((b & AM_ILLEGAL) == AM_ILLEGAL)
                {
                    break;
                }
            }

            // If the terminating byte is at i = 3, nNameLength is 3 and four bytes are decoded.
            // When no terminator is found, all AM_PAGE2 bytes are decoded.
            return System.Text.Encoding.Default.GetString(fileName, 0, nNameLength + 1);
        }

        // Write out individual modules - this helps serve the purpose that a SYSGEN* did
        void WriteModuleToFile(UInt16 currentModuleOffset, UInt16 nModuleSize, UInt16 nModuleNameOffset)
        {
            string moduleName = ExtractModuleName(currentModuleOffset, nModuleNameOffset);
            string pathName = m_cCmdPathName + "_Modules";
            try
            {
                // The directory path is normalised to end in exactly one separator, so the prefix
                // test below compares against a complete directory name.
                string moduleDirectory = Path.GetFullPath(pathName).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string modulePathName = Path.GetFullPath(Path.Combine(moduleDirectory, moduleName));
                // The module file is written only when its fully resolved path lies strictly
                // inside the module directory. A name that resolves elsewhere, for example through
                // "..", or to the directory itself, returns silently without writing anything.
                if (!modulePathName.StartsWith(moduleDirectory, StringComparison.OrdinalIgnoreCase)
                    || modulePathName.Length == moduleDirectory.Length)
                {
                    return;
                }

                // The directory is created only after the path check passes; creating a directory
                // that already exists is not an error.
                System.IO.Directory.CreateDirectory(pathName);
                using (BinaryWriter bw = new BinaryWriter(File.Open(modulePathName, System.IO.FileMode.Create, System.IO.FileAccess.Write)))
                {
                    /* Write out the module to the Modules directory */
                    bw.Write(m_memoryArray, currentModuleOffset, nModuleSize);
                    bw.Close();
                }
            }
            catch
            {
                // Every failure in this block shows this same message, file write errors included,
                // not just a failure to create the directory.
                MessageBox.Show("Failed to create directory for storing modules");
            }
        }
    }
}
