using System;
using System.Collections.Generic;
using System.Text;

using System.Windows.Forms;

namespace DA68Sharp {
    public partial class frmMain : System.Windows.Forms.Form {
                        /// <summary>
                        /// Jumps from the selected row to the row whose label matches the selected
                        /// row's operand. The operand is cut at its first space, a trailing ",PCR"
                        /// is removed, and addressing marks are stripped. The result is then
                        /// compared with the trimmed label of each row in order, and the first
                        /// match wins. Rows with a PC-relative opcode are not followed unless their
                        /// mnemonic is FDB. If there is no match, or no row is selected, nothing
                        /// changes except the cursor flicker.
                        /// </summary>
                        private void gotoOperandToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            this.Cursor = Cursors.WaitCursor;
                            int totalLines = listViewSource.Items.Count;
                            // selectedLine is a form field shared with the return handler and
                            // DisAssemble; LocateSelectedLine yields -1 when no row is selected,
                            // which ends the handler at once.
                            selectedLine  = LocateSelectedLine();
                            if (selectedLine != -1) {
                                // first check that this line has an instruction we can return from
                                CONTROL_INFO currentControl    = (CONTROL_INFO)(listViewSource.Items[selectedLine].Tag);
                                string       theCurrentItemLine = listViewSource.Items[selectedLine].Text;

                                // using readable vars
                                SYSCALL_LISTING_LINE selected_list_line = ParseListingLine(theCurrentItemLine);
                                // The length must exceed 4 so that the 4-character address slice
                                // below can be taken.
                                if (theCurrentItemLine.Length > 4) {
                                    LISTING_LINE listingLine = new LISTING_LINE();
                                    // A row qualifies when its address column is not all blanks,
                                    // or when its mnemonic is EQU; rows with a blank address that
                                    // are not EQU are ignored.
                                    if (!(theCurrentItemLine.Substring(0, 4).Equals("    ")) ||
                                        (theCurrentItemLine.Substring(OFFSET_MNEUMONIC, 3).Equals("EQU", StringComparison.OrdinalIgnoreCase))) {
                                        // Rows that end before the operand column have no operand
                                        // to follow, so nothing happens for them.
                                        if (theCurrentItemLine.Length > OFFSET_OPERAND) {
                                            // Everything from the operand column to the end of the
                                            // line is taken, including any trailing comment; the
                                            // comment is cut off further down.
                                            listingLine.szOperand   = theCurrentItemLine.Substring(OFFSET_OPERAND);
                                            listingLine.szAddrValue = theCurrentItemLine.Substring(0, 4);
                                            // The two hex characters in the opcode column index
                                            // the processor's opcode table; for the 6809 only row
                                            // 0 of op_table_6809 is consulted.
                                            int  inOpCode           = AsciiToHex(theCurrentItemLine.Substring(OFFSET_OPCODE_VALUE, 2));
                                            bool isPCRelative       = false;
                                            // For a processor other than 6800 or 6809,
                                            // isPCRelative stays false, so every operand is
                                            // followed.
                                            if (m_selectedProcessor == 6800) {
                                                isPCRelative = op_table_6800[inOpCode].addr_mode == 1;
                                            } else if (m_selectedProcessor == 6809) {
                                                isPCRelative = op_table_6809[0, inOpCode].addr_mode == 1;
                                            }
                                            // An FDB row has its first data byte looked up as if
                                            // it were an opcode, so it is accepted whatever that
                                            // table entry's mode is.
                                            if ( // we don't want PC Relative instructions but FDB might have one!
                                                    (!isPCRelative) ||
                                                    (theCurrentItemLine.Substring(OFFSET_MNEUMONIC, 3).Equals("FDB", StringComparison.OrdinalIgnoreCase))
                                            ) {
                                                // remove any trailing comment
                                                for (int i = 0; i < listingLine.szOperand.Length; i++) {
                                                    // The operand ends at its first space, so "START
                                                    // ; begin" becomes "START"; an operand that begins
                                                    // with a space becomes empty and can never match a
                                                    // label.
                                                    if (listingLine.szOperand[i] == ' ') {
                                                        listingLine.szOperand = listingLine.szOperand.Substring(0, i);
                                                        break;
                                                    }
                                                }

                                                // remove PCR
                                                if (listingLine.szOperand.EndsWith(",PCR", StringComparison.OrdinalIgnoreCase)) {
                                                    // Everything from the first comma is dropped, so
                                                    // "LOOP,PCR" becomes "LOOP".
                                                    listingLine.szOperand = listingLine.szOperand.Substring(0, listingLine.szOperand.IndexOf(','));
                                                }
                                                // This is a linear scan from the top of the listing,
                                                // and the break on a match makes the earliest
                                                // matching label the target.
                                                for (int j = 0; j < totalLines; j++) {
                                                    LISTING_LINE list_line = new LISTING_LINE();
                                                    string       aLine     = listViewSource.Items[j].Text;
                                                    // Rows shorter than the end of the mnemonic field
                                                    // cannot hold both a label and a mnemonic, so they
                                                    // are skipped before any Substring could run past
                                                    // their end.
                                                    if (aLine.Length >= (OFFSET_MNEUMONIC + m_nLenMneumonic)) {
                                                        list_line.szLabel = aLine.Substring(OFFSET_LABEL, m_nLenLabel);
                                                        // if this is an instruction with an address
                                                        if (!aLine.Substring(OFFSET_ADDR_VALUE, 4).Equals("    ") || aLine.Substring(OFFSET_MNEUMONIC, 3).Equals("EQU", StringComparison.OrdinalIgnoreCase)) {

                                                            // The addressing-mode marks <, >, # and the brackets
                                                            // are stripped so that only the symbol is left; for
                                                            // example "[>TABLE]" becomes "TABLE" and "#<COUNT"
                                                            // becomes "COUNT".
                                                            string s = listingLine.szOperand.Trim();
                                                            s = s.Replace("<", "");
                                                            s = s.Replace(">", "");
                                                            s = s.Replace("#", "");
                                                            s = s.Replace("[", "");
                                                            s = s.Replace("]", "");         // added to fix Indexed Indirect addressing mode Oct/09/2020
                                                            // sl is the candidate row's label with padding
                                                            // removed, for an exact, case-sensitive comparison.
                                                            string sl = aLine.Substring(OFFSET_LABEL, m_nLenLabel).Trim();
                                                            // check for offset of the form "label-CONST"
                                                            if (currentControlInfo.controlType == "O") {
                                                                // For "BUF-10", a positive offset keeps "BUF" and a
                                                                // negative offset keeps "10"; only the first two
                                                                // parts of the split are ever used.
                                                                string[] tempString = s.Split('-');
                                                                if (tempString.Length > 1) {
                                                                    if (!currentControlInfo.negativeOffset) {
                                                                        s = tempString[0];
                                                                    } else {
                                                                        s = tempString[1];
                                                                    }
                                                                }
                                                            }
                                                            // Both sides must be non-empty so that an empty
                                                            // operand does not match an unlabeled row.
                                                            if ((s != "") && (sl != "") && (s == sl)) {
                                                                // deselect original
                                                                listViewSource.Items[selectedLine].Selected = false;
                                                                // highlight new line
                                                                listViewSource.Items[j].Selected = true;
                                                                // Focused moves the list's focus rectangle to the
                                                                // target row, and selection alone does not do that.
                                                                listViewSource.Items[j].Focused  = true;
                                                                // center the line and highlight it on the listview display.
                                                                CenterListViewSourceLine(j);
                                                                // by adding it to the lineList we can RETURN to it when we collapse the indentations
                                                                if (lineListPosition < MAX_LINES_REMEMBERED - 1) {
                                                                    // lineListPosition is -1 when the stack is empty, so
                                                                    // the pre-increment stores the first entry at index
                                                                    // 0.
                                                                    lineList[++lineListPosition] = selectedLine;
                                                                } else {
                                                                    // shift the whole list to make room
                                                                    for (int rList = 0; rList < MAX_LINES_REMEMBERED - 1; rList++) {
                                                                        // When the stack is full, every entry moves down one
                                                                        // place and the oldest is lost; for example, with
                                                                        // room for 4 entries a,b,c,d the stack becomes
                                                                        // b,c,d,new, and the position stays at the top.
                                                                        lineList[rList] = lineList[rList + 1];
                                                                    }
                                                                    // make the list pointer sticky 1023
                                                                    lineList[lineListPosition] = selectedLine;
                                                                }
                                                                // we might want to replace the label of this instruction
                                                                textBoxEditControlToAdd.Text = listViewSource.Items[j].Text.Substring(0, 4);
                                                                // The search stops at the first matching label, so
                                                                // later rows with the same label are never reached.
                                                                break;
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            // The wait cursor set at the start is cleared here on every path that
                            // does not throw.
                            this.Cursor = Cursors.Default;
                        }

                        /// <summary>
                        /// Collects every row whose operand refers to the selected row, either by
                        /// the selected row's address or by its label. If there is exactly one such
                        /// row it jumps there directly; if there are several, it lets the user pick
                        /// one in frmShowReferences. Both kinds of jump push the starting row onto
                        /// lineList just as the go-to-operand handler does. The selected row must
                        /// carry a 4-character address and a non-blank label, otherwise nothing
                        /// happens.
                        /// </summary>
                        private void gotoReferenceToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            this.Cursor = Cursors.WaitCursor;
                            int totalLines = listViewSource.Items.Count;
                            selectedLine = LocateSelectedLine();
                            if (selectedLine != -1) {
                                CONTROL_INFO currentControl    = (CONTROL_INFO)(listViewSource.Items[selectedLine].Tag);
                                string       theCurrentItemLine = listViewSource.Items[selectedLine].Text;

                                // using readable vars
                                SYSCALL_LISTING_LINE selected_list_line = ParseListingLine(theCurrentItemLine);
                                // This length check guards the same fixed-column slicing as in the
                                // go-to-operand handler.
                                if (theCurrentItemLine.Length > 4) {
                                    // Only a labeled row with a full address can be the target of
                                    // a reference.
                                    if (selected_list_line.szAddrValue.Length == 4 && selected_list_line.szLabel.Trim() != "") {
                                        List<REFERENCE_LINE> references = new List<REFERENCE_LINE>();
                                        // this_addr is the selected row's address as a 16-bit
                                        // number, for example "1A49" gives 0x1A49.
                                        ushort               this_addr  = AsciiToHex(selected_list_line.szAddrValue);
                                        // Every row is examined, including the selected row
                                        // itself, and references are collected in listing order.
                                        for (int i = 0; i < totalLines; i++) {
                                            SYSCALL_LISTING_LINE up_line = ParseListingLine(listViewSource.Items[i].Text);

                                            // A row is a candidate when its operand value field
                                            // holds 4 or 6 hex characters, or when its operand
                                            // text with < and > trimmed equals the selected label.
                                            if (up_line.szOperandValue.Trim().Length == 4 || up_line.szOperandValue.Trim().Length == 6 || (selected_list_line.szLabel.Trim() == up_line.szOperand.Trim('<').Trim('>').Trim())) {
                                                ushort up_addr = AsciiToHex(up_line.szOperandValue);
                                                // check for offset of the form "label-CONST"
                                                if (currentControlInfo.controlType == "O") {
                                                    string[] tempString = up_line.szOperand.TrimEnd().Split('-');
                                                    if (tempString.Length > 1) {
                                                        if (!currentControlInfo.negativeOffset) {
                                                            up_addr = (ushort)(AsciiToHex(tempString[1]) + up_addr);
                                                        } else {
                                                            up_addr = (ushort)(AsciiToHex(tempString[1]) - up_addr);
                                                        }
                                                    }
                                                }

                                                // For a 6-character value on a ",PCR" row, the
                                                // target is the value plus the address 4 bytes past
                                                // this row's address; for example, with a value of
                                                // 0x0010 on a row at 0x2000 the target becomes
                                                // 0x2014, and ushort arithmetic wraps past 0xFFFF.
                                                if (up_line.szOperandValue.Trim().Length == 6) {
                                                    // in this case we have a
                                                    // for example
                                                    // 19A1 9F 79 07 20         * A0 F *
                                                    // 19A5 EF 8D 00 46         * E0 F *         REL2   STU     >A0F,PCR        ; CONTROLSYSTEMHANDLER
                                                    //instead of  * E0 F * we get the address like this          * 1A49 * the address of the label A0F, (relative due to PCR) which is word size
                                                    ushort current_addr = (ushort)(AsciiToHex(up_line.szAddrValue) + 4);
                                                    // Only rows whose text contains ",PCR" get the
                                                    // address added; other 6-character values are
                                                    // compared as read.
                                                    if (listViewSource.Items[i].Text.Contains(",PCR")) {
                                                        up_addr += current_addr;
                                                    }

                                                }


                                                // A row refers to the selected one when its computed
                                                // address equals this_addr, or when its operand
                                                // text, after trimming spaces, <, >, ] and [ in that
                                                // order, equals the label.
                                                if ((up_addr == this_addr) || ((selected_list_line.szLabel.Trim() == up_line.szOperand.Trim().Trim('<').Trim('>').Trim(']').Trim('[').Trim()))) {
                                                    // here we have an operand with a referenc to our selected item!
                                                    // get the mneumonic addressing mode
                                                    // is it an PC Relative MNEUMONIC?
                                                    bool isPCRelative;
                                                    bool isIndexed;
                                                    bool isImmediate;
                                                    bool isSelfIndirect;

                                                    // All four flags start false, so a row whose opcode
                                                    // cannot be looked up counts as a plain reference.
                                                    isPCRelative = isIndexed = isImmediate = isSelfIndirect = false;
                                                    // Only a 2-character opcode field is used to index
                                                    // the table; any other width leaves every flag
                                                    // false.
                                                    if (up_line.szOpcodeValue.Trim().Length == 2) {
                                                        int index = AsciiToHex(up_line.szOpcodeValue);
                                                        if (m_selectedProcessor == 6800) {
                                                            // In the 6800 table the code treats mode 1 as PC
                                                            // relative, mode 3 as indexed and mode 4 as
                                                            // immediate.
                                                            int addrMode = op_table_6800[index].addr_mode;
                                                            isPCRelative = (addrMode == 1);
                                                            isIndexed = (addrMode == 3);
                                                            isImmediate = (addrMode == 4);
                                                        } else if (m_selectedProcessor == 6809) {
                                                            // In the 6809 table, row 0, mode 32 sets indexed,
                                                            // and mode 2 is refined further by the first byte of
                                                            // a 6-character operand value.
                                                            int addrMode = op_table_6809[0, index].addr_mode;
                                                            isPCRelative = (addrMode == 1);
                                                            isIndexed = (addrMode == 32);  // 0b100000
                                                            if (addrMode == 2) {
                                                                if (up_line.szOperandValue.Trim().Length == 6) {
                                                                    // The first two hex characters of the operand value
                                                                    // are the byte tested here: 0b10001101 leaves every
                                                                    // flag false, 0b10011111 sets self-indirect, and any
                                                                    // other value sets immediate.
                                                                    byte subType = (byte)AsciiToHex(up_line.szOperandValue.Substring(0, 2));
                                                                    if (subType == 0b10001101) {
                                                                        isImmediate = false;     // it was a PC Relative
                                                                    } else if (subType == 0b10011111) {
                                                                        isSelfIndirect = true;
                                                                    } else {
                                                                        isImmediate = true; // it was an inherent/immediate type)
                                                                    }
                                                                } else {
                                                                    isImmediate = true;          // it was an inherent/immediate type)
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Together with the indexed branch below, a
                                                    // candidate is dropped only when it is PC relative
                                                    // or immediate and neither indexed nor
                                                    // self-indirect; a mode-2 row with byte 0b10001101
                                                    // has no flag set and is kept.
                                                    if ((!isPCRelative && !isIndexed && !isImmediate) | isSelfIndirect) {
                                                        // any other type will qualify
                                                        REFERENCE_LINE current_ref = new REFERENCE_LINE();
                                                        // Each reference stores the row index for the jump
                                                        // and the row text for display in the chooser
                                                        // dialog.
                                                        current_ref.listViewItemNumber = i;
                                                        current_ref.itemText = listViewSource.Items[i].Text;
                                                        references.Add(current_ref);
                                                    } else if (isIndexed) {
                                                        // add an indexed mode
                                                        REFERENCE_LINE current_ref = new REFERENCE_LINE();
                                                        current_ref.listViewItemNumber = i;
                                                        current_ref.itemText = listViewSource.Items[i].Text;
                                                        references.Add(current_ref);
                                                    }
                                                }
                                            }
                                        }
                                        // With no references found the selection and lineList are
                                        // left untouched.
                                        if (references.Count > 0) {
                                            // only one item will bring us to that item
                                            // more than one should cause us to offer a dialog to choose
                                            if (references.Count > 1) {
                                                // more than one and we offer a dialog for the user to choose from
                                                frmShowReferences showRef = new frmShowReferences(references, selected_list_line.szLabel, this.Width, sizeDialogShowReferences, listViewSource);
                                                // The dialog is given the last size it was closed
                                                // with, and a new size is stored only when it closes
                                                // with OK.
                                                if (showRef.ShowDialog() == DialogResult.OK) {
                                                    sizeDialogShowReferences = showRef.finalSize;
                                                    // A selectedItem of -1 means OK was pressed without
                                                    // picking a row, so no jump and no push happen.
                                                    if (showRef.selectedItem != -1) {
                                                        // The starting row is pushed before the jump, so the
                                                        // return handler can come back to it.
                                                        if (lineListPosition < MAX_LINES_REMEMBERED - 1) {
                                                            lineList[++lineListPosition] = selectedLine;
                                                        } else {
                                                            // shift the whole list to make room
                                                            for (int rList = 0; rList < MAX_LINES_REMEMBERED - 1; rList++) {
                                                                lineList[rList] = lineList[rList + 1];
                                                            }
                                                            // make the list pointer sticky 1023
                                                            lineList[lineListPosition] = selectedLine;
                                                        }
                                                        // The starting row is deselected first so that only
                                                        // the target stays selected.
                                                        listViewSource.Items[selectedLine].Selected = false;
                                                        listViewSource.Items[showRef.selectedItem].Selected = true;
                                                        listViewSource.Items[showRef.selectedItem].Focused = true;
                                                        // we might want to replace the label of this instruction
                                                        textBoxEditControlToAdd.Text = listViewSource.Items[showRef.selectedItem].Text.Substring(0, 4);
                                                        // The target row is centered only after it has been
                                                        // selected and focused.
                                                        CenterListViewSourceLine(showRef.selectedItem);
                                                    }
                                                }
                                            } else {
                                                // we didn't offer a dialog so what we do is the same as for the dialog
                                                if (lineListPosition < MAX_LINES_REMEMBERED - 1) {
                                                    // A single reference is reached without a dialog,
                                                    // and the starting row is pushed the same way as
                                                    // after a dialog choice.
                                                    lineList[++lineListPosition] = selectedLine;
                                                } else {
                                                    // shift the whole list to make room
                                                    for (int rList = 0; rList < MAX_LINES_REMEMBERED - 1; rList++) {
                                                        lineList[rList] = lineList[rList + 1];
                                                    }
                                                    // make the list pointer sticky 1023
                                                    lineList[lineListPosition] = selectedLine;
                                                }
                                                listViewSource.Items[selectedLine].Selected = false;
                                                // references[0] is the only entry in this branch.
                                                listViewSource.Items[references[0].listViewItemNumber].Selected = true;
                                                listViewSource.Items[references[0].listViewItemNumber].Focused = true;
                                                // we might want to replace the label of this instruction
                                                textBoxEditControlToAdd.Text = listViewSource.Items[references[0].listViewItemNumber].Text.Substring(0, 4);
                                                CenterListViewSourceLine(references[0].listViewItemNumber);
                                            }
                                        }
                                    }
                                }

                            }
                            this.Cursor = Cursors.Default;
                        }

                        /// <summary>
                        /// Pops the top of lineList and moves the selection back to the row stored
                        /// there; with the stack empty (position -1) it does nothing. Because a
                        /// full stack discards its oldest entry, at most MAX_LINES_REMEMBERED
                        /// returns are possible.
                        /// </summary>
                        private void returnFromOperandToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            if (lineListPosition >= 0) {
                                // find which line is selected and deselect it
                                while ((selectedLine = LocateSelectedLine()) != -1) {
                                    listViewSource.Items[selectedLine].Selected = false;
                                }
                                // highlight new line
                                listViewSource.Items[lineList[lineListPosition]].Selected = true;
                                listViewSource.Items[lineList[lineListPosition]].Focused = true;
                                // center the line and highlight it on the listview display.
                                CenterListViewSourceLine(lineList[lineListPosition]);
                                // we might want to replace the label of this instruction
                                textBoxEditControlToAdd.Text = listViewSource.Items[lineList[lineListPosition]].Text.Substring(0, 4);
                                // The pop happens last, after the stored row has been used for
                                // selection, centering and the address box.
                                lineListPosition--;
                            }
                        }

                        /// <summary>
                        /// Each time the File menu opens, Save, the save toolbar button and the go
                        /// item are enabled only if a control file path has been set.
                        /// </summary>
                        private void fileToolStripMenuItem_DropDownOpening(System.Object sender, System.EventArgs e) {
                            if (m_cCtlPathName != null) {
                                this.saveToolStripMenuItem.Enabled       = true;
                                this.toolStripButtonSaveFile.Enabled     = true;
                                this.goToolStripMenuItem.Enabled         = true;

                            } else {
                                saveToolStripMenuItem.Enabled   = false;
                                toolStripButtonSaveFile.Enabled = false;
                                this.goToolStripMenuItem.Enabled = false;
                            }


                        }

                        /// <summary>
                        /// The window title is rebuilt every time the form becomes active.
                        /// </summary>
                        private void frmMain_Activated(System.Object sender, System.EventArgs e) {
                            ShowTitle();
                        }



                        private void recentFilesToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {

                        }

                        private void listViewControls_SelectedIndexChanged(System.Object sender, System.EventArgs e) {

                        }

                        /// <summary>
                        /// Double-clicking a single entry in the controls list jumps to the source
                        /// row or rows whose address text equals the entry's text, and pushes the
                        /// previously selected source row onto lineList.
                        /// </summary>
                        private void listViewControls_DoubleClick(System.Object sender, System.EventArgs e) {
                            int SelectedLine;
                            // make sure that we have a selected line in the source list!
                            SelectedLine = LocateSelectedLine();
                            ListView.SelectedIndexCollection indexes = this.listViewControls.SelectedIndices;

                            // The handler acts only when exactly one control entry is selected;
                            // zero or several selected entries do nothing.
                            if (indexes.Count == 1) {
                                int selectedItem = indexes[0];

                                // The control entry's text is compared as a string with the parsed
                                // address field, so case and width must agree exactly.
                                string address = listViewControls.Items[selectedItem].Text;
                                AsciiToHex(address);

                                int lines = listViewSource.Items.Count;

                                for (int i = 0; i < lines; i++) {
                                    // Every listing line whose address matches is visited, so an
                                    // address shared by several lines pushes the line it came from
                                    // once per line. The last such line ends up selected. With no
                                    // line selected there is nothing to return to.
                                    if (ParseListingLine(listViewSource.Items[i].Text).szAddrValue == address) {
                                        if (SelectedLine != -1) {
                                            if (lineListPosition < MAX_LINES_REMEMBERED - 1) {
                                                lineList[++lineListPosition] = SelectedLine;
                                            } else {
                                                // shift the whole list to make room
                                                for (int j = 0; j < MAX_LINES_REMEMBERED - 1; j++) {
                                                    lineList[j] = lineList[j + 1];
                                                }
                                                // make the list pointer sticky 1023
                                                lineList[lineListPosition] = SelectedLine;
                                            }

                                            // The starting row is deselected so that only the
                                            // matched row keeps the selection.
                                            listViewSource.Items[SelectedLine].Selected = false;
                                        }
                                        listViewSource.Items[i].Selected = true;
                                        listViewSource.Items[i].Focused = true;
                                        // Each match is centered in turn, so the view ends on the
                                        // last matching row.
                                        CenterListViewSourceLine(i);
                                    }
                                }
                            }
                        }

                        /// <summary>
                        /// Opens the preferences dialog centered on this form, and after OK reloads
                        /// the forcedsticky and literalsticky settings into Program.
                        /// </summary>
                        private void preferencesToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            frmPreferences frmPref = new frmPreferences() {
                                StartPosition = FormStartPosition.CenterParent
                            };

                            // The sticky flags are refreshed only when the dialog closes with OK;
                            // Cancel leaves the values held in Program as they were.
                            if (frmPref.ShowDialog() == DialogResult.OK) {
                                // we need to update the Sticky Precondition string
                                if (Program.preferencesKey.GetValue("forcedsticky") != null) {
                                    // A stored value of 1 means true and any other integer means
                                    // false; a missing value leaves the flag unchanged, and the
                                    // unboxing cast needs the value to be stored as an int.
                                    Program.forcedSticky =
                                        (((int)Program.preferencesKey.GetValue("forcedsticky")) == 1) ? true : false;
                                }

                                if (Program.preferencesKey.GetValue("literalsticky") != null) {
                                    Program.literalSticky =
                                        (((int)Program.preferencesKey.GetValue("literalsticky")) == 1) ? true : false;
                                }
                            }
                        }



                        /// <summary>
                        /// Copies the text of every selected source row to the clipboard, joined
                        /// with a single carriage return, in the order the selection collection
                        /// lists the rows.
                        /// </summary>
                        private void copyToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            ListView.SelectedIndexCollection indexes = this.listViewSource.SelectedIndices;
                            StringBuilder copyString                 = new StringBuilder();
                            foreach (int item in indexes) {
                                // The separator goes before every row except the first, so there
                                // is no trailing carriage return.
                                if (copyString.Length > 0) {
                                    copyString.Append("\r");
                                }
                                copyString.Append(listViewSource.Items[item].Text);
                            }
                            // Clipboard.SetText rejects an empty string, so nothing is copied when
                            // no row is selected or all selected rows are empty.
                            if (copyString.Length > 0) {
                                Clipboard.SetText(copyString.ToString());
                            }
                        }


                        /// <summary>
                        /// The second copy menu item shares the main copy handler, so both entries
                        /// behave the same.
                        /// </summary>
                        private void copyToolStripMenuItem1_Click(System.Object sender, System.EventArgs e) {
                            copyToolStripMenuItem_Click(sender, e);
                        }

                        /// <summary>
                        /// Shows the subroutine list and jumps to the source row whose first four
                        /// characters equal the chosen address.
                        /// </summary>
                        private void showSubRoutinesToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            frmShowSubRoutines subRoutinesDialog = new frmShowSubRoutines(subRoutines);

                            // An exception from the dialog is only reported; the chosen address is
                            // still checked afterwards.
                            try {
                                subRoutinesDialog.ShowDialog();
                            } catch (Exception ex) {
                                MessageBox.Show(ex.Message);
                            }

                            // An empty selectedAddress means nothing was chosen.
                            if (subRoutinesDialog.selectedAddress != "") {
                                for (int i = 0; i < listViewSource.Items.Count; i++) {
                                    string line = listViewSource.Items[i].Text;
                                    // Every row with that address is handled, so if several rows
                                    // share it the last one stays centered and selected.
                                    if (line.Length > 4 && line.Substring(0, 4) == subRoutinesDialog.selectedAddress) {
                                        // previousListViewIndex keeps the index held before the
                                        // jump; currentListViewIndex is not changed by this loop,
                                        // so the same row is deselected on each match.
                                        previousListViewIndex = currentListViewIndex;
                                        CenterListViewSourceLine(i);
                                        listViewSource.Items[i].Focused = true;
                                        listViewSource.Items[currentListViewIndex].Selected = false;
                                        listViewSource.Items[i].Selected = true;
                                    }
                                }

                            }
                        }



                        /// <summary>
                        /// The second go-to-operand menu item shares the main handler.
                        /// </summary>
                        private void gotoOperandToolStripMenuItem1_Click(System.Object sender, System.EventArgs e) {
                            gotoOperandToolStripMenuItem_Click(sender, e);
                        }

                        /// <summary>
                        /// The second go-to-reference menu item shares the main handler.
                        /// </summary>
                        private void gotoReferenceToolStripMenuItem1_Click(System.Object sender, System.EventArgs e) {
                            gotoReferenceToolStripMenuItem_Click(sender, e);
                        }

                        /// <summary>
                        /// Closes the current work and returns the form to its empty state. An
                        /// enabled Save button is taken to mean unsaved changes and prompts for a
                        /// save first. Declining the second prompt keeps everything open, even
                        /// after a save. Accepting it closes every open stream, clears the memory
                        /// images and counters, empties the return stack and clears both lists.
                        /// </summary>
                        private void closeToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            if (buttonSave.Enabled) {
                                if (MessageBox.Show("There are unsaved changed." + "\r\n" +
                                                    "If you close without saving they will be lost." + "\r\n" + "\r\n" +
                                                    "Do you wish to Save your changes?", "Save Changes",
                                                                    MessageBoxButtons.YesNo) == DialogResult.Yes) {
                                    // Saving happens before the close prompt, so a save still
                                    // occurs even if the user then declines to close.
                                    SaveControls();

                                }
                            }
                            if (MessageBox.Show("Are You Sure you want to close?".PadLeft(20), "Close",
                                                                    MessageBoxButtons.YesNo) == DialogResult.Yes) {
                                // How can we get back to where we started, with a new file?
                                // just flush out the stuff and clear the view
                                os9ModuleHeaderData = new OS9ModuleHeaderData();

                                // Each stream field is closed and then set to null, so every later
                                // null check treats it as closed; the order of these blocks does
                                // not matter.
                                if (m_fpCmd != null) {
                                    m_fpCmd.Close();

                                    m_fpCmd = null;
                                }

                                if (m_fpOutInput != null) {
                                    m_fpOutInput.Close();

                                    m_fpOutInput = null;
                                }

                                if (m_fpOutOutput != null) {
                                    m_fpOutOutput.Close();

                                    m_fpOutOutput = null;
                                }

                                if (m_fpCtlInput != null) {
                                    m_fpCtlInput.Close();

                                    m_fpCtlInput = null;
                                }

                                if (m_fpCtlOutput != null) {
                                    m_fpCtlOutput.Close();

                                    m_fpCtlOutput = null;
                                }

                                if (m_fpSymInput != null) {
                                    m_fpSymInput.Close();

                                    m_fpSymInput = null;
                                }

                                if (m_fpSymOutput != null) {
                                    m_fpSymOutput.Close();

                                    m_fpSymOutput = null;
                                }

                                if (m_fpCmtInput != null) {
                                    m_fpCmtInput.Close();

                                    m_fpCmtInput = null;
                                }

                                if (m_fpCmtOutput != null) {
                                    m_fpCmtOutput.Close();

                                    m_fpCmtOutput = null;
                                }

                                if (m_fpExpOutput != null) {
                                    m_fpExpOutput.Close();

                                    m_fpExpOutput = null;
                                }

                                if (m_fpExpInput != null) {
                                    m_fpExpInput.Close();

                                    m_fpExpInput = null;
                                }

                                if (m_fpAsm != null) {
                                    m_fpAsm.Close();

                                    m_fpAsm = null;
                                }


                                // These run-state flags are cleared so a disassembly left running
                                // or paused cannot carry into the next file.
                                m_nTicOpen = false;
                                m_last_ctl = 0;
                                m_unused_count = 0;
                                m_ctl_count = 0;
                                m_nDisassemblyIsRunning = false;
                                m_nPaused = false;
                                m_nPause = false;
                                m_nCommentDialogIsOpen = false;
                                m_nFindDialogIsOpen = false;
                                m_nFindWhatComboIndex = -1;

                                m_nDirection = 0;
                                // Setting the position to -1 empties the return stack, so the
                                // return handler does nothing until a new jump is made.
                                lineListPosition = -1;
                                // Each array holds 65536 entries, one for every 16-bit address,
                                // and the flags array parallels the memory image.
                                m_memoryArray = new byte[65536];
                                m_memoryArrayFlags = new byte[65536];  //the memory array  flags
                                // selectedLine is reset to 0 rather than -1; DisAssemble clamps it
                                // to the new listing length.
                                selectedLine = 0;
                                m_sFCB_Count = m_sFCC_Count = m_sFCS_Count = 0;
                                m_strLabel = m_strBeforeComment = m_strEndComment = m_strAfterComment = m_strPseudoOperand = "";
                                bfh = new BinaryFileHeader();
                                affh = new AbsoluteFileFormatHeader();
                                binaryFileComment = "";


                                listViewControls.Items.Clear();
                                listViewSource.Items.Clear();
                                m_cCmdFileName = "";

                                // The title is rebuilt after the command file name has been
                                // cleared, so it no longer shows the closed file.
                                ShowTitle();
                                controlFileLoaded = false;
                                fileIsLoaded = false;
                                // fileIsLoaded is already false here, so the checkbox handler
                                // fired by unchecking marks a change only if the fillunusedwithrmb
                                // preference exists.
                                checkBoxFillUnusedWithRMB.Checked = false;
                                // Disabling Save after unchecking overrides anything the checkbox
                                // handler just enabled.
                                buttonSave.Enabled = false;
                            }
                        }

                        /// <summary>
                        /// Opens the converter dialog modally; its result is not used.
                        /// </summary>
                        private void convertBinToSTXToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            frmConvertBinToStx frmConvert = new frmConvertBinToStx();
                            frmConvert.ShowDialog();
                        }

                        /// <summary>
                        /// Opens the control file's directory in Explorer, or reports that no file
                        /// is open or that the directory is missing.
                        /// </summary>
                        private void goToDirectoryToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            // GetDirectoryName returns null for a null path, and for a root path,
                            // and the null-conditional Replace passes that null on to the check
                            // below.
                            string file = System.IO.Path.GetDirectoryName(m_cCtlPathName)?.Replace("\\", "/");
                            if (file != null) {
                                try {
                                    if (System.IO.Directory.Exists(file)) {
                                        // open the directory
                                        System.Diagnostics.ProcessStartInfo startInfo
                                                            = new System.Diagnostics.ProcessStartInfo() {
                                                                Arguments = file.Replace("/", "\\"),
                                                                FileName  = "explorer.exe"
                                                            };
                                        // Errors from starting Explorer are shown in a message box
                                        // instead of propagating out of the handler.
                                        System.Diagnostics.Process.Start(startInfo);
                                    } else {
                                        System.Windows.Forms.MessageBox.Show(string.Format("{0} Directory does not exist!", file));
                                    }
                                }
                                catch (Exception ex) {
                                    MessageBox.Show(ex.Message);
                                }
                            } else {
                                System.Windows.Forms.MessageBox.Show("No open file");
                            }
                        }

                        /// <summary>
                        /// Records an F control at the address held in textBoxEditControlToAdd; an
                        /// empty box does nothing, and more than one selected row is refused with a
                        /// message.
                        /// </summary>
                        private void forcedOperandToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            if (listViewSource.SelectedItems.Count == 1) {
                                string addr = textBoxEditControlToAdd.Text;
                                if (addr != "") {

                                    AddControl(addr, "F", null, false);
                                    m_nControlChangesMade = true;
                                    // Save is enabled whenever any of the three change flags is
                                    // set.
                                    buttonSave.Enabled = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;
                                }
                            } else {
                                MessageBox.Show("Multi-Line Select not allowed for Instructions");
                            }

                        }

                        /// <summary>
                        /// Records an L control at the address in textBoxEditControlToAdd, with the
                        /// same single-row and empty-address rules as the forced-operand handler.
                        /// </summary>
                        private void literalOperandToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            if (listViewSource.SelectedItems.Count == 1) {
                                string addr = textBoxEditControlToAdd.Text;
                                if (addr != "") {

                                    AddControl(addr, "L", null, false);
                                    m_nControlChangesMade = true;
                                    buttonSave.Enabled = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;
                                }
                            } else {
                                MessageBox.Show("Multi-Line Select not allowed for Instructions");
                            }
                        }

                        private void normalOperqandToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            if (listViewSource.SelectedItems.Count == 1) {
                                string addr = textBoxEditControlToAdd.Text;
                                if (addr != "") {

                                    AddControl(addr, "I", null, false);
                                    m_nControlChangesMade = true;
                                    buttonSave.Enabled = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;
                                }
                            } else {
                                MessageBox.Show("Multi-Line Select not allowed for Instructions");
                            }
                        }

                        /// <summary>
                        /// Shows the loaded memory ranges and jumps to the source row whose address
                        /// equals the chosen start, in the same way as the subroutine jump.
                        /// </summary>
                        private void showMemoryLoadedRangesToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            frmShowLoadRanges loadRangesDialog = new frmShowLoadRanges(loadedRanges);

                            try {
                                loadRangesDialog.ShowDialog();
                            } catch (Exception ex) {
                                MessageBox.Show(ex.Message);
                            }
                            // An empty selectedAddress means no range was chosen; if several rows
                            // match, the last one is left selected.
                            if (loadRangesDialog.selectedAddress != "") {
                                for (int i = 0; i < listViewSource.Items.Count; i++) {
                                    string line = listViewSource.Items[i].Text;
                                    if (line.Length > 4 && line.Substring(0, 4) == loadRangesDialog.selectedAddress) {
                                        previousListViewIndex = currentListViewIndex;
                                        CenterListViewSourceLine(i);
                                        listViewSource.Items[i].Focused = true;
                                        listViewSource.Items[currentListViewIndex].Selected = false;
                                        listViewSource.Items[i].Selected = true;
                                    }
                                }

                            }
                        }

                        /// <summary>
                        /// Toggling fill-with-RMB counts as a control change only when the
                        /// preference value exists or when both a file and a control file are
                        /// loaded.
                        /// </summary>
                        private void checkBoxFillUnusedWithRMB_CheckStateChanged(System.Object sender, System.EventArgs e) {


                            if (Program.preferencesKey.GetValue("fillunusedwithrmb") != null || (fileIsLoaded && controlFileLoaded)) {
                                m_nControlChangesMade = true;
                                buttonSave.Enabled    = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;
                            }
                        }

                        /// <summary>
                        /// Any edit to the maximum symbol size, even one that restores the old
                        /// text, marks the controls as changed.
                        /// </summary>
                        private void textBoxMaxSymbolSize_TextChanged(System.Object sender, System.EventArgs e) {
                            m_nControlChangesMade = true;
                            buttonSave.Enabled    = m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade;
                        }

                        /// <summary>
                        /// Starts the assembler whose path is stored in preferences; with no path
                        /// stored, the user is told to set one.
                        /// </summary>
                        private void launchAssemblerToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
                            if (Program.preferencesKey.GetValue("assemblertolaunch") != null) {
                                string cmdPath = Program.preferencesKey.GetValue("assemblertolaunch").ToString();
                                System.Diagnostics.Process process = new System.Diagnostics.Process() {
                                    StartInfo = { FileName = cmdPath }
                                };
                                process.Start();
                            } else {
                                MessageBox.Show("Set the assembler to launch in Preferences");
                            }
                        }

                        /// <summary>
                        /// The toolbar save button runs the same code as the Save menu item.
                        /// </summary>
                        private void toolStripButtonSaveFile_Click(System.Object sender, System.EventArgs e) {
                            saveToolStripMenuItem_Click(sender, e);
                        }

                        /// <summary>
                        /// A click on a source row copies its first four characters, the address
                        /// column, into textBoxEditControlToAdd for the control handlers to use;
                        /// rows shorter than four characters leave the box unchanged.
                        /// </summary>
                        private void listViewSource_Click(System.Object sender, System.EventArgs e) {
                            int SelectedLine             = -1;
                            if ((SelectedLine = LocateSelectedLine()) != -1) {
                                string addr = listViewSource.Items[SelectedLine].Text;
                                if (addr.Length >= 4) {
                                    textBoxEditControlToAdd.Text = addr.Substring(0, 4);
                                }
                            }
                        }

    /// <summary>
    /// Disassembles the loaded image in two passes, numbered 0 and 1 by m_bPass2Flag. Each pass
    /// resets the stream state and reads bytes until GetByte clears m_nStillData or m_bAbort is
    /// set. After pass 0 the symbol table is sorted before the second run. A pass that completes
    /// without an abort adds externals and an END line naming the transfer label. The list is
    /// hidden during both passes, and afterwards it is shown again and the saved row reselected.
    /// </summary>
    private void DisAssemble() {
        // m_bAbort is checked after each dispatched item; any handler run by DoEvents that sets it
        // ends the current pass and skips the next one.
        m_bAbort = false;

        m_binFileLoaded = false;
        m_nDisassemblyIsRunning = true;
        addressForCommentOnModeChange = 0xffff;

        listViewSource.BeginUpdate();
        // Mono's list view finds no place for lines added since BeginUpdate, so it is neither
        // drawn nor pointed at until EndUpdate.
        listViewSource.Visible = false;
        // The wait cursor stays on until both passes finish or the run is aborted.
        this.Cursor             = Cursors.WaitCursor;

        // The do-while condition allows passes 0 and 1, so a run without an abort makes exactly
        // two passes.
        m_bPass2Flag = 0;
        byte  b;
        string writeBuffer;
        do {
            // Every pass starts again from the first byte with the same state, so the second pass
            // regenerates its output with the symbol table sorted.
            m_nBytesProcessed   = 0;
            m_sDataPtr          = 0;
            inCode              = false;
            startAddressOfRMBBlock = 0;

            m_nNewOrg                   = true;
            m_last_ctl         = 0;
            m_nStillData                = true;
            // Each pass starts in instruction mode until a control changes the mode.
            currentControlInfo.controlType = "I";
            m_sPreviousAddress          = 0xffff;
            m_sCurrentAddress           = 0;
            // The module header is skipped only when the OS-9 option is checked and either the
            // header is valid with type/language 0x11 or 0x21, or the type/language is 0xe1, for
            // which header validity is not checked.
            if (radioButtonOS9Module.Checked && (!os9ModuleHeaderData.bInvalidHeader && (os9ModuleHeaderData.cModuleTypeLanguage == 0x11 || os9ModuleHeaderData.cModuleTypeLanguage == 0x21)
                || os9ModuleHeaderData.cModuleTypeLanguage == 0xe1)) {
                // Decoding starts 13 bytes in, and the header is processed on each of the two
                // passes.
                m_sCurrentAddress += 13; // bypass the header
                ProcessOS9ModuleHeader();

            }
            while (true) {

                // While paused, the loop only pumps messages and reads no bytes, so it spins until
                // some handler clears m_nPaused.
                if (m_nPaused) {
                    Application.DoEvents();
                    continue;               // will continue until Paused false
                }
                b = GetByte(true);              // tests for RMB fill and updates the listing
                // GetByte can end the stream, and the byte returned after that is not dispatched.
                if (!m_nStillData)
                    break;          // RMB can "stop" streaming

                // PAUSE for Dialog?
                Application.DoEvents();

                // A control type whose first character is NUL falls back to instruction mode.
                if (currentControlInfo.controlType[0] == '\0') {
                    currentControlInfo.controlType = "I";
                }

                // Word, address and offset modes build a 16-bit value from this byte times
                // AM_PAGE2 plus the next byte, fetched with false instead of true.
                switch (currentControlInfo.controlType[0]) {
                    case 'B':
                        DoByte(b);
                        break;

                        case 'C':
                        DoCharacter(b);
                        break;

                        case 'W':
                        DoWord((ushort)(b * AM_PAGE2 + GetByte(false)));
                        break;

                        case 'A':
                        DoAddress((ushort)(b * AM_PAGE2 + GetByte(false)));
                        break;

                        case 'O':
                        DoOffset((ushort)(b * AM_PAGE2 + GetByte(false)));
                        break;

                        // H and E both emit raw hex bytes and differ only in the pseudo-op
                        // written, FCB or EMOD.
                        case 'H':
                        DoHex(b, "FCB");
                        break;

                        case 'E':
                        DoHex(b, "EMOD");
                        break;

                        // Normal, forced and literal operand controls all decode as instructions;
                        // the distinction between them is left to DoInstruction.
                        case 'I':
                        case 'F':
                        case 'L':
                        DoInstruction(b);
                        break;

                    // An unknown mode letter is reported in a message box, decoded as an
                    // instruction, and the warning is also written to the output.
                    default:
                        SendOut("\r\n", true);
                        writeBuffer = String.Format("Illegal control mode byte! [{0}] at [{1}]\r\n assuming Instruction",
                                                            currentControlInfo.controlType.ToString(), m_sCurrentAddress.ToString("X04"));
                        MessageBox.Show(writeBuffer);
                        DoInstruction(b);
                        SendOut(writeBuffer, true);
                        break;
                }

                // An exhausted stream or an abort ends the pass; without either, the loop keeps
                // reading.
                if (!m_nStillData || m_bAbort)
                    break;
            }
            // we must sort the table from smallest to highest
            Application.DoEvents();
            // The table is sorted once, after pass 0, so pass 1 works against an ordered table;
            // SortSymbolTable receives inclusive bounds from 0 to size - 1.
            if (m_bPass2Flag == 0) {
                int size = aSymbolTable.Count;
                if (size > 0) {
                    SortSymbolTable(0, size - 1);
                    symbolTableNeedsSorting = false;
                }
            }
            m_bPass2Flag++;
        } while (m_bAbort == false && m_bPass2Flag <= 1);
        this.Cursor = Cursors.Default;
        listViewSource.EndUpdate();
        // The list is shown again only after EndUpdate, so all rows added during the passes are
        // laid out together.
        listViewSource.Visible = true;

        // The externals and the END line are written only for a run that completed without an
        // abort.
        if (m_bAbort == false) {
            // The padding spans the address, opcode and operand-value columns with their gaps, so
            // the END text lines up after them.
            int SizeOfTabs = m_nLenAddrValue + m_nSpaceAfterAddrValue + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;
            string tmpString = "";
            tmpString        = tmpString.PadRight(SizeOfTabs, ' ');

            string xferLabel = "";
            // The transfer label is the symbol's name, or L followed by four hex digits when the
            // name is empty; for example, 0x1A49 gives "L1A49".
            if (m_nTransferAddressIsLoaded) {
                GetSymbol(m_sXferAddress, out int index);
                if (aSymbolTable[index].szName == "") {
                    xferLabel = string.Format("L{0}", m_sXferAddress.ToString("X4"));
                } else {
                    xferLabel = aSymbolTable[index].szName;
                }
            }

            // Externals are written before the END line.
            DumpExternals();

            SendOut("\r\n\r\n", true);
            SendOut(tmpString, true);
            if (m_nTransferAddressIsLoaded) {
                writeBuffer = string.Format("           END      {0}\r\n", xferLabel);
            } else {
                writeBuffer = "           END\r\n";
            }
            SendOut(writeBuffer, true);
        }

        // Go becomes available again while Pause and Cancel are disabled, because no run is in
        // progress.
        buttonGo.Enabled = true;
        buttonPause.Enabled = false;
        buttonCancel.Enabled = false;

        // Listing and assembly outputs are closed and set to null at the end of every run, aborted
        // or not, just as the close handler does.
        if (m_fpOutOutput != null) {
            m_fpOutOutput.Close();

            m_fpOutOutput = null;
        }

        if (m_fpAsm != null) {
            m_fpAsm.Close();

            m_fpAsm = null;
        }

        m_nDisassemblyIsRunning = false;
        // The saved row is clamped to the new listing length, and -1 becomes 0; for example, 500
        // with 300 rows becomes 299, and an empty listing gives -1 and skips reselection.
        if (selectedLine != -1) {
            int listViewTotalItems = listViewSource.Items.Count;
            if (selectedLine >= listViewTotalItems) {
                selectedLine = listViewTotalItems - 1;
            }
        } else {
            selectedLine = 0;
        }
        if (listViewSource.Items.Count > 0) {
            // Selection and centering run only when the listing has rows, so an empty result
            // leaves nothing selected.
            listViewSource.Items[selectedLine].Selected = true;
            listViewSource.Items[selectedLine].Focused = true;
            CenterListViewSourceLine(selectedLine);
        }
        // Keyboard focus returns to the source list so arrow keys move through the new listing.
        listViewSource.Focus();
    }

                        /// <summary>
                        /// Frees the designer's component container only for an explicit dispose,
                        /// and then lets the base form release its own resources.
                        /// </summary>
                        protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    }
}
