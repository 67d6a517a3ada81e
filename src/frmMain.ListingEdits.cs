/*
 * Edits a disassembly listing held as fixed-column text lines in listViewSource, and supports
 * searching it and driving it from the keyboard. Opening a line (double-click, Enter or N) cuts it
 * into columns, gathers its comments from the address-sorted aCommentTable and shows
 * frmCommentSymbolDialog. On OK, the old comment entries and their listing lines are removed and
 * rebuilt, and a changed label is stored as a symbol. ReplaceOperandsWithNewLabel then rewrites
 * every operand or branch whose target is that address. State shared across these methods includes
 * stLine, m_szSymbol, the change flags behind buttonSave and the previous and current selected
 * indexes used by Escape.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Reflection.Emit;
using System.Runtime.Versioning;
using System.Runtime.ConstrainedExecution;
using System.Text.RegularExpressions;

namespace DA68Sharp
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region ReplaceOperandsWithNewLabel

        /// <summary>
        /// Scans the whole listing and, on each line whose operand resolves to sAddr, puts newLabel
        /// in place of the operand text. Each line is cut into columns using the OFFSET_* positions
        /// and m_nLen* widths. For relative branches the target is computed from the line's own
        /// address and offset rather than read from the operand value. For UniFLEX system-call
        /// lines, it also renames the call parameters that have symbols. It writes the shared
        /// stLine.szComment for every line it examines.
        /// </summary>
        private void ReplaceOperandsWithNewLabel( ushort sAddr, string newLabel )
        {
            int index1, index2, index4;
            
            // The count is read once; the loop only replaces item text and never inserts or
            // removes items, so every index stays valid.
            index4 = listViewSource.Items.Count;
            for (index1 = 0; index1 < index4; index1++)
            {
                string pszText = "";
                LISTING_LINE line = new LISTING_LINE();

                pszText = listViewSource.Items[index1].Text;
                line = new LISTING_LINE();
                // Lines of four characters or fewer, such as the blank separator lines, are
                // skipped.
                if (pszText.Length > 4)
                {
                    // Padding up to the comment column lets the column Substrings below be cut
                    // even from short lines.
                    pszText = pszText.PadRight(OFFSET_COMMENT);

                    line.szAddrValue = pszText.Substring(OFFSET_ADDR_VALUE, m_nLenAddrValue);
                    line.szLabel = pszText.Substring(OFFSET_LABEL, m_nLenLabel);
                    line.szMneumonic = pszText.Substring(OFFSET_MNEUMONIC, m_nLenMneumonic);
                    
                    char[] MyChar = { ' ', '\t' };
                    // The first non-blank character decides whether the line is a whole-line
                    // comment ('*' or ';'), which never holds an operand.
                    String NewString = pszText.TrimStart(MyChar);
                    if (NewString.Length > 0) NewString = NewString.Substring(0, 1);

                    if (NewString != "*" && NewString != ";")
                    {
                        // Lines with a blank address column hold no code, so they are skipped,
                        // except EQU lines, whose operand is a value that can equal sAddr.
                        if (line.szAddrValue.Substring(0, 4).Equals("    ", StringComparison.Ordinal) == false || line.szMneumonic.Substring(0, 3).Equals("EQU", StringComparison.OrdinalIgnoreCase) == true)
                        {
                            // FCB, FCS and FCC constant lines are never rewritten.
                            if (line.szMneumonic.Substring(0, 3).Equals("FCB", StringComparison.OrdinalIgnoreCase) == false &&
                                line.szMneumonic.Substring(0, 3).Equals("FCS", StringComparison.OrdinalIgnoreCase) == false &&
                                line.szMneumonic.Substring(0, 3).Equals("FCC", StringComparison.OrdinalIgnoreCase) == false )
                            {
                                line.szOpcodeValue = pszText.Substring(OFFSET_OPCODE_VALUE, m_nLenOpCodeValue);
                                line.szOperandValue = pszText.Substring(OFFSET_OPERAND_VALUE, m_nLenOperandValue);
                                line.szModifier = pszText.Substring(OFFSET_MODIFIER, m_nLenModifier);
                                // The line's own address, which is the base for relative branch
                                // targets below.
                                ushort sAddr2 = AsciiToHex(line.szAddrValue);

                                // The operand column is read only for lines that carry opcode
                                // bytes or are FDB; on other lines szOperand keeps whatever the
                                // fresh LISTING_LINE holds.
                                if (line.szOpcodeValue.Substring(0, 2).Equals("  ") == false || line.szMneumonic.Substring(0, 3).Equals("FDB", StringComparison.OrdinalIgnoreCase) == true)
                                    line.szOperand = pszText.Substring(OFFSET_OPERAND, m_nLenOperand);

                                ushort targAddr;
                                string szMnemonic;

                                // In UniFLEX mode a "sys" line's operand is the call followed by
                                // comma-separated parameters. The parameter layout is found by
                                // looking up this line's address in aSyscallTable.
                                if (radioButtonUniFLEXFile.Checked == true && line.szMneumonic.Substring(0, 3).Equals("sys", StringComparison.OrdinalIgnoreCase) == true)
                                {
                                    line.szComment = pszText.Substring(OFFSET_COMMENT);
                                    ushort sAddress = AsciiToHex(line.szAddrValue);

                                    int nSyscallEntries = aSyscallTable.Count;
                                    SYSCALL_INFO_ENTRY syscallEntry = new SYSCALL_INFO_ENTRY();

                                    bool match = false;

                                    // Linear search: the first entry with the same address is
                                    // used.
                                    for (int i = 0; i < nSyscallEntries; i++)
                                    {
                                        if (aSyscallTable[i].addr == sAddress)
                                        {
                                            syscallEntry = aSyscallTable[i];
                                            match = true;
                                            break;
                                        }
                                    }
                                    if (match)
                                    {
                                        line.szComment = "";
                                        // Look for a comment: it starts at the first space after
                                        // the operand, and the operand ends there.
                                        for (int j = OFFSET_OPERAND; j < pszText.Length; j++)
                                        {
                                            if (pszText[j] == ' ' && pszText[j - 1] != ' ')
                                            {
                                                line.szComment = pszText.Substring(j);
                                                break;
                                            }
                                        }

                                        // One slot per syscall parameter; parameterCount indexes
                                        // into these four entries.
                                        string[] pszToken = { "", "", "", "" };

                                        // The operand is everything from the operand column up to
                                        // where the comment was found; with no comment found, it
                                        // is the rest of the line.
                                        int length = pszText.Length - OFFSET_OPERAND - line.szComment.Length;

                                        line.szOperand = pszText.Substring(OFFSET_OPERAND, length);

                                        // Token 0 is kept as it stands; token i+1 pairs with
                                        // parameters[i]. For example, with the operand
                                        // "write,L1234,20", "L1234" pairs with parameter 0 and
                                        // "20" with parameter 1.
                                        string[] parsedParameters = line.szOperand.Split(',');
                                        if (parsedParameters.Length > 0)
                                        {
                                            string pszOldToken = parsedParameters[0];

                                            for (int i = 0; i < syscallEntry.parameterCount; i++)
                                            {
                                                if (parsedParameters.Length > i + 1)
                                                {
                                                    string pszThisToken = parsedParameters[i + 1];
                                                    // For parameter types 1 and 2, GetSymbol is asked
                                                    // for a name for the value stored in the syscall
                                                    // entry, and the trimmed m_szSymbol replaces the
                                                    // listing token. Other types, and values without a
                                                    // symbol, keep the token read from the listing.
                                                    if (syscallEntry.parameterTypes[i] == 1 || syscallEntry.parameterTypes[i] == 2)
                                                    {
                                                        int nSym = 0;
                                                        if (GetSymbol(syscallEntry.parameters[i], out nSym))
                                                        {
                                                            string pszTemp = m_szSymbol;

                                                            pszTemp = pszTemp.Trim();

                                                            pszToken[i] = pszTemp;
                                                        }
                                                        else
                                                        {
                                                            pszToken[i] = pszThisToken;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        pszToken[i] = pszThisToken;
                                                    }
                                                }
                                            }

                                            // The operand is rebuilt as token 0 plus one comma and
                                            // token for each parameter. A parameter missing from
                                            // the listing comes back as an empty token: two
                                            // parameters with only one present give "write,X,".
                                            line.szOperand = pszOldToken;

                                            for (int i = 0; i < syscallEntry.parameterCount; i++)
                                            {
                                                line.szOperand += ",";
                                                line.szOperand += pszToken[i];
                                            }
                                            string pszTempOp = line.szComment.Trim();
                                            if (pszTempOp.Length > 0)
                                            {
                                                line.szComment = " ";

                                                // The extra m_nSpaceAfterOperand spaces are added
                                                // only while the rebuilt operand is shorter than the
                                                // operand column plus its spacing.
                                                if (m_nLenOperand + m_nSpaceAfterOperand - line.szOperand.Length > 0)
                                                {
                                                    for (int i = 0; i < m_nSpaceAfterOperand; i++)
                                                    {
                                                        line.szComment += " ";
                                                    }
                                                }

                                                line.szComment += pszTempOp;
                                            }
                                            else
                                            {
                                                line.szComment = "";
                                            }
                                            // The rebuilt line is written straight into the list
                                            // item. The local pszText still holds the text read at
                                            // the top, and the rest of this iteration works from
                                            // that.
                                            string pszNewStr = String.Format("{0}  {1} {2}    {3}{4}     {5}{6} {7}", line.szAddrValue, line.szOpcodeValue, line.szOperandValue, line.szLabel, line.szMneumonic, line.szModifier, line.szOperand, line.szComment);

                                            listViewSource.Items[index1].Text = pszNewStr;
                                        }
                                    }
                                }

                                // Sets the shared stLine.szComment to this line's comment column,
                                // capped at m_nLenComment; it is appended when the line is
                                // rewritten below.
                                stLine.szComment = pszText.Substring(OFFSET_COMMENT, (pszText.Length - OFFSET_COMMENT >= m_nLenComment) ? m_nLenComment : pszText.Length - OFFSET_COMMENT);

                                // By default the target is the operand value itself; the branch
                                // searches below replace it for relative instructions.
                                ushort val = AsciiToHex(line.szOperandValue);
                                targAddr = val;
                                szMnemonic = line.szMneumonic;
                                // On the 6800, a mnemonic that matches an op_table_6800 entry with
                                // addr_mode 3 is treated as a two-byte branch. Its target is the
                                // line address plus 2 plus the offset, and offsets above 127 count
                                // backward. Example: an offset of $05 at $2000 gives $2007.
                                if (m_selectedProcessor == 6800)
                                {
                                    for (index2 = 0; index2 < AM_PAGE2; index2++)
                                    {
                                        if (op_table_6800[index2].mnemonic.Trim().Equals(szMnemonic.Trim(), StringComparison.OrdinalIgnoreCase) == true && op_table_6800[index2].addr_mode == 3)
                                        {
                                            if (val > 127)
                                            {
                                                // For a backward branch, the distance subtracted is
                                                // AM_PAGE2 minus the offset.
                                                targAddr = (ushort)(sAddr2 + 2 - (AM_PAGE2 - val));
                                            }
                                            else
                                            {
                                                targAddr = (ushort)(sAddr2 + 2 + val);
                                            }
                                            break;
                                        }
                                    }
                                }
                                else if (m_selectedProcessor == 6809)
                                {
                                    // On the 6809, the first-page table is searched for entries
                                    // with addr_mode 0x20 and a matching mnemonic. Page-2 prefix
                                    // entries lead into a search of the second page.
                                    for (index2 = 0; index2 < AM_PAGE2; index2++)
                                    {
                                        if (op_table_6809[0, index2].addr_mode == 0x20)
                                        {
                                            if (op_table_6809[0, index2].mnemonic.Trim().Equals(szMnemonic.Trim(), StringComparison.OrdinalIgnoreCase) == true)
                                            {
                                                // LBRA and LBSR are taken as three bytes with a
                                                // 16-bit offset. Example: LBRA at $1000 with offset
                                                // $FFF0 gives $1003 - $10 = $0FF3. The comparison is
                                                // case-sensitive on the trimmed mnemonic.
                                                if (szMnemonic.Trim() == "LBRA" || szMnemonic.Trim() == "LBSR")
                                                {
                                                    if (val > 32767)
                                                    {
                                                        targAddr = (ushort)(sAddr2 + 3 - (0x10000 - val));
                                                    }
                                                    else
                                                    {
                                                        targAddr = (ushort)(sAddr2 + 3 + val);
                                                    }
                                                }
                                                else
                                                {
                                                    // Any other match with addr_mode 0x20 is a two-byte
                                                    // short branch, computed as on the 6800.
                                                    if (val > 127)
                                                    {
                                                        targAddr = (ushort)(sAddr2 + 2 - (AM_PAGE2 - val));
                                                    }
                                                    else
                                                    {
                                                        targAddr = (ushort)(sAddr2 + 2 + val);
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                        else if (op_table_6809[0, index2].addr_mode == AM_PAGE2)
                                        {
                                            // Handle Page2 conditional branches
                                            bool fl = false;
                                            // Matching second-page entries with AM_RELATIVE_PAGE2
                                            // are taken as four-byte instructions with a 16-bit
                                            // offset. Example: an offset of $0010 at $1000 gives
                                            // $1014.
                                            for (int idx = 0; idx < AM_PAGE2 && fl == false; idx++)
                                            {
                                                if (op_table_6809[1, idx].addr_mode == AM_RELATIVE_PAGE2)
                                                {
                                                    if (op_table_6809[1, idx].mnemonic.Trim().Equals(szMnemonic.Trim(), StringComparison.OrdinalIgnoreCase) == true)
                                                    {
                                                        if (val > 32767)
                                                        {
                                                            targAddr = (ushort)(sAddr2 + 4 - (0x10000 - val));
                                                        }
                                                        else
                                                        {
                                                            targAddr = (ushort)(sAddr2 + 4 + val);
                                                        }
                                                        fl = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            // Once a page-2 match is found, the outer search stops
                                            // as well.
                                            if (fl == true)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                // FDB lines at addresses for which GetMode reports 'W' are left as
                                // they are.
                                char mode = GetMode(AsciiToHex(line.szAddrValue));
                                if (!(line.szMneumonic.Substring(0, 3).Equals("FDB", StringComparison.OrdinalIgnoreCase) == true && mode == 'W'))
                                {
                                    // Only lines whose computed target is exactly sAddr are
                                    // changed.
                                    if (targAddr == sAddr)
                                    {
                                        string newLineText = pszText;

                                        string pszTemp = newLabel;

                                        // An operand's leading '#', '<' or '>' is kept in front of
                                        // the label, so "#L1234" becomes "#START".
                                        if (AsciiToHex(line.szOpcodeValue) != 0)
                                        {
                                            if (line.szOperand[0] == '#' || line.szOperand[0] == '<' || line.szOperand[0] == '>')
                                            {
                                                pszTemp = line.szOperand[0].ToString() + newLabel;
                                            }
                                        }

                                        ParseListingLine(pszText);


                                        // pszTemp is null only when newLabel is null and no prefix
                                        // was added; then the line is not written.
                                        if (pszTemp != null)
                                        {
                                            // The operand is replaced only if its trimmed text
                                            // actually appears in the line.
                                            if (line.szOperand.TrimEnd() != "" && newLineText.Contains(line.szOperand.TrimEnd()))
                                            {
                                                if (newLineText.Length > OFFSET_COMMENT)
                                                {
                                                    // Cutting at the comment column keeps the
                                                    // replacement from touching comment text.
                                                    newLineText = newLineText.Substring(0, OFFSET_COMMENT);
                                                }
                                                // The untrimmed operand field is replaced, so its
                                                // padding is consumed and PadRight restores the
                                                // width. For example, "L1234   " becomes "START",
                                                // padded back out to the comment column. Every
                                                // occurrence in the code part is replaced.
                                                newLineText = newLineText.Replace(line.szOperand, pszTemp);
                                                newLineText = newLineText.PadRight(OFFSET_COMMENT);
                                                newLineText += stLine.szComment;
                                            }
                                            // The item is written back even when no replacement
                                            // took place.
                                            listViewSource.Items[index1].Text = newLineText;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Adds one comment entry to aCommentTable at nPosition, or appends it when nPosition is at
        /// or past the end. pszType must be non-empty; only its first character ('B', 'E' or 'N'
        /// here) is stored. Callers pass nPos++, so successive entries for one address stay in the
        /// order they are given and the table stays sorted by address. Every call marks comments as
        /// changed and re-evaluates buttonSave.
        /// </summary>
        private void InsertComment( int nPosition, ushort value, string pszType, string pszComment )
        {
            int nCount;
            COMMENT_TABLE_ENTRY entry = new COMMENT_TABLE_ENTRY();

            nCount = aCommentTable.Count;

            entry.strComment = pszComment;
            entry.type = pszType[0];
            entry.addr = value;

            if (nPosition < nCount)
            {
                // Insert at position
                aCommentTable.Insert(nPosition, entry);
            }
            else
            {
                // Push on end
                aCommentTable.Add(entry);
            }

            m_nCommentChangesMade = true;
            buttonSave.Enabled = (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade );

	    }

        #region ProcessListViewDoubleClick

        /// <summary>
        /// Opens the comment and label dialog for the selected line and writes the result back to
        /// the listing, the symbol table and aCommentTable. keyPressed goes to the dialog's
        /// constructor; the N key passes "N". The listing keeps the before-comment block above the
        /// line, the end comment on the line, and the after-comment lines below it. nLine follows
        /// the edited line through every insertion and removal.
        /// </summary>
        private void ProcessListViewDoubleClick( String keyPressed = null )
        {
            int nPos, nCount;
            int nLine, i, j;
            String pszText = "";
            String pszPureText = "";
            String pszComment = "";

            ushort sAddr;

            int nOldBefore, nOldAfter, nOldEnd, nOldCount;
            int nLen;
            String pszTemp = "";

            // Guard against re-entry while a dialog is open or a disassembly is running; this
            // early return leaves all flags as they were.
            if (m_nFindDialogIsOpen == true || m_nCommentDialogIsOpen == true || m_nDisassemblyIsRunning == true)
            {
                return;
            }
            
            m_nCommentDialogIsOpen = true;
            nCount = aCommentTable.Count;

            // Find if we selected a line
            nLine = LocateSelectedLine();
            // LocateSelectedLine returns -1 when no line is selected; then only the dialog flag is
            // cleared at the end.
            if (nLine != -1)
            {
                pszText = "";

                pszText = listViewSource.Items[nLine].Text;

                stLine = new LISTING_LINE();
                if (pszText.Length > 4)
                {
                    // Trailing blanks are trimmed only when the comment column holds text. Padding
                    // then guarantees at least OFFSET_COMMENT characters for the column cuts.
                    if (pszText.Length > OFFSET_COMMENT && pszText[OFFSET_COMMENT] != ' ')
                    {
                        pszText = pszText.TrimEnd();
                    }
                    while (pszText.Length < OFFSET_COMMENT)
                    {
                        pszText += " ";
                    }

                    stLine.szAddrValue = pszText.Substring(OFFSET_ADDR_VALUE, m_nLenAddrValue);
                    stLine.szLabel = pszText.Substring(OFFSET_LABEL, m_nLenLabel);
                    // The label is cut at the first space in its column, so the column is expected
                    // to hold padding after the name.
                    stLine.szLabel = stLine.szLabel.Substring(0, stLine.szLabel.IndexOf(' '));
                    stLine.szMneumonic = pszText.Substring(OFFSET_MNEUMONIC, m_nLenMneumonic);

                    // The same filter as in ReplaceOperandsWithNewLabel: lines with an address, or
                    // EQU lines.
                    if (stLine.szAddrValue.Substring(0, 4).Equals("    ", StringComparison.OrdinalIgnoreCase) == false ||
                        stLine.szMneumonic.Substring(0, 3).Equals("EQU", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        stLine.szOpcodeValue = pszText.Substring(OFFSET_OPCODE_VALUE, m_nLenOpCodeValue);
                        stLine.szOperandValue = pszText.Substring(OFFSET_OPERAND_VALUE, m_nLenOperandValue);
                        stLine.szModifier = pszText.Substring(OFFSET_MODIFIER, m_nLenModifier);

                        // Opcode bytes mark an instruction. A blank opcode column marks a
                        // pseudo-op, whose trimmed operand goes to m_strPseudoOperand for the
                        // dialog.
                        if (stLine.szOpcodeValue.Substring(0, 2).Equals("  ", StringComparison.OrdinalIgnoreCase) == false)
                        {
                            // Get Operand
                            if (radioButtonUniFLEXFile.Checked == true &&
                                stLine.szOpcodeValue == "113F")
                            {
                                int oindex = pszText.Substring(OFFSET_OPERAND).IndexOf(' ');
                                // On UniFLEX "113F" lines the operand runs to the first space
                                // after the operand column, since it can be wider than
                                // m_nLenOperand.
                                stLine.szOperand = pszText.Substring(OFFSET_OPERAND, oindex);
                            }
                            else
                            {
                                stLine.szOperand = pszText.Substring(OFFSET_OPERAND, m_nLenOperand);
                            }

                            m_strPseudoOperand = "";
                        }
                        else
                        {
                            m_strPseudoOperand = pszText.Substring(OFFSET_OPERAND, m_nLenOperand).TrimEnd(' ');
                        }

                        // Get Comment
                        if (pszText.Length > OFFSET_COMMENT)
                        {
                            if ( radioButtonUniFLEXFile.Checked == true &&
                                stLine.szOpcodeValue == "113F")
                            {
                                // The comment starts after the run of spaces that follows the
                                // operand. The scan stops at the next-to-last character so that
                                // Substring stays in range. With no space after the operand,
                                // szComment is left unset.
                                int oindex = pszText.Substring(OFFSET_OPERAND).IndexOf(' ');
                                if (oindex != -1)
                                {
                                    int aindex = 0;
                                    
                                    aindex = OFFSET_OPERAND + oindex;
                                    while (pszText.Substring(aindex)[0] == ' ')
                                    {
                                        aindex++;
                                        if (aindex == pszText.Length - 1) break;
                                    }
                                    string temp = pszText.Substring(aindex);
                                    stLine.szComment = temp;
                                }
                            }
                            else
                            {
                                stLine.szComment = pszText.Substring(OFFSET_COMMENT, (pszText.Length - OFFSET_COMMENT >= m_nLenComment) ? m_nLenComment : pszText.Length - OFFSET_COMMENT);
                            }
                        }
                        else
                        {
                            stLine.szComment = "";
                        }

                        m_strLabel = stLine.szLabel;
                        m_strBeforeComment = "";
                        m_strEndComment = stLine.szComment;
                        m_strAfterComment = "";

                        // The defaults mean no stored comments for this address, and new entries
                        // go at the end of the table.
                        nOldCount = 0;
                        nPos = nCount;

                        // Get comment if there is one
                        if (stLine.szMneumonic.Substring(0, 3).Equals("EQU", StringComparison.OrdinalIgnoreCase) == true)
                        {
                            // EQU lines have a blank address, so their comments are keyed on the
                            // equated value instead.
                            sAddr = AsciiToHex(m_strPseudoOperand);
                        }
                        else
                        {
                            sAddr = AsciiToHex(stLine.szAddrValue);
                        }

                        // The table is sorted by address, so the scan stops at the first entry at
                        // or above sAddr. A matching run is gathered, with B texts joined into the
                        // before comment and N texts into the after comment, each joined by CRLF;
                        // E entries are only counted. Example: for addresses [100 B, 200 B, 200 E,
                        // 200 N, 300 B] and sAddr 200, nPos is 1 and nOldCount is 3. For sAddr
                        // 250, nPos is 4 and nOldCount is 0.
                        for (i = 0; i < nCount; i++)
                        {
                            if (aCommentTable[i].addr == sAddr)
                            {
                                nPos = i;
                                j = i;
                                while (aCommentTable[i].addr == sAddr)
                                {
                                    if (aCommentTable[i].type == 'B')
                                    {
                                        if (m_strBeforeComment.Length != 0)
                                        {
                                            m_strBeforeComment += "\r\n";
                                        }
                                        m_strBeforeComment += aCommentTable[i].strComment;
                                    }
                                    else if (aCommentTable[i].type == 'N')
                                    {
                                        if (m_strAfterComment.Length != 0)
                                        {
                                            m_strAfterComment += "\r\n";
                                        }
                                        m_strAfterComment += aCommentTable[i].strComment;
                                    }
                                    i++;
                                    if (i >= nCount)
                                        break;
                                }
                                nOldCount = i - j;
                                break;
                            }
                            else if (aCommentTable[i].addr > sAddr)
                            {
                                nPos = i;
                                break;
                            }
                        }

                        // The original label is kept to detect a rename after the dialog closes.
                        String pszSymbol = stLine.szLabel;

                        frmCommentSymbolDialog dlg = new frmCommentSymbolDialog(keyPressed);

                        dlg.m_strLabel = m_strLabel;
                        dlg.m_strBeforeComment = m_strBeforeComment;
                        dlg.m_strEndComment = m_strEndComment;
                        dlg.m_strAfterComment = m_strAfterComment;
                        dlg.m_strPseudoOperand = m_strPseudoOperand;

                        dlg.m_lengthOfOperand = m_nLenOperand;
                        dlg.m_lengthOfComment = m_nLenComment;


                        // The dialog is told whether it is editing an equate or a pseudo-op.
                        if (stLine.szMneumonic.Substring(0, 3).Equals("EQU", StringComparison.OrdinalIgnoreCase) == true)
                        {
                            dlg.m_nDoingEquate = true;
                        }
                        else if (stLine.szOpcodeValue.Substring(0, 2).Equals("  "))
                        {
                            dlg.m_nDoingPseudoOp = true;
                        }
                        string originalBefore = m_strBeforeComment;
                        string originalEnd = m_strEndComment;
                        string originalAfter = m_strAfterComment;

                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            m_strLabel = dlg.m_strLabel;
                            m_strBeforeComment = dlg.m_strBeforeComment;
                            m_strEndComment = dlg.m_strEndComment;
                            m_strAfterComment = dlg.m_strAfterComment;

                            // Only changes to the comments set the flag, and an unchanged dialog
                            // leaves earlier unsaved changes flagged. A label change is tracked
                            // through the symbol functions.
                            if ( !m_strBeforeComment.Equals( originalBefore, StringComparison.Ordinal )
                                || !m_strEndComment.Equals( originalEnd, StringComparison.Ordinal )
                                || !m_strAfterComment.Equals( originalAfter, StringComparison.Ordinal )
                                )
                            {
                                m_nCommentChangesMade = true;
                            }

                            buttonSave.Enabled = (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade );

                            // Per-type counts of the removed entries tell how many listing lines
                            // to delete below.
                            nOldBefore = 0;
                            nOldAfter = 0;
                            nOldEnd = 0;

                            // Removing comments
                            if (nOldCount > 0)
                            {
                                for (i = nPos; i < nPos + nOldCount; i++)
                                {
                                    if (aCommentTable[i].type == 'B')
                                    {
                                        nOldBefore++;
                                    }
                                    else if (aCommentTable[i].type == 'E')
                                    {
                                        nOldEnd++;
                                    }
                                    else if (aCommentTable[i].type == 'N')
                                    {
                                        nOldAfter++;
                                    }
                                }

                                // The whole run is removed; the new texts are re-inserted at the
                                // same nPos, which keeps the table sorted.
                                aCommentTable.RemoveRange(nPos, nOldCount);
                                nCount = aCommentTable.Count;
                            }

                            // Remove lines
                            if (nOldBefore > 0)
                            {
                                // The two extra lines are the blank separators placed around a
                                // before block. Lines are removed just above the edited line and
                                // nLine moves up with it, so two before lines mean four removals.
                                nOldBefore += 2;
                                while (nOldBefore > 0)
                                {
                                    try
                                    {
                                        // At the top of the list nothing more is removed, but the
                                        // count still runs down, so the loop ends.
                                        if (nLine > 0)
                                        {
                                            listViewSource.Items.RemoveAt(nLine - 1);
                                            nLine--;
                                        }

                                        nOldBefore--;
                                    }
                                    catch (Exception exc)
                                    {
                                        MessageBox.Show(exc.Message);
                                    }
                                }
                            }

                            // pszText is reduced to its code part: up to the end of the operand
                            // for UniFLEX "113F" lines, and up to the comment column otherwise.
                            // The end comment is appended again below.
                            if (radioButtonUniFLEXFile.Checked == true &&
                                        stLine.szOpcodeValue == "113F")
                            {
                                int oindex = pszText.Substring(OFFSET_OPERAND).IndexOf(' ');
                                pszText = pszText.Substring(0, OFFSET_OPERAND+oindex );
                            }
                            else
                            {
                                pszText = pszText.Substring(0, OFFSET_COMMENT);
                            }
                            // A rename happens only when the trimmed labels differ.
                            if (pszSymbol.Trim().Equals(m_strLabel.Trim(), StringComparison.Ordinal) == false)
                            {
                                String szNewSymbol = m_strLabel.Trim();

                                if (szNewSymbol.Length > 0)
                                {
                                    // After PutSymbol, GetSymbol reads the stored name back into
                                    // m_szSymbol, which is written into the label column padded to
                                    // m_nLenLabel.
                                    PutSymbol(sAddr, szNewSymbol);
                                    int nSym = 0;

                                    if (GetSymbol(sAddr, out nSym) == true)
                                    {
                                        if (radioButtonUniFLEXFile.Checked == true &&
                                                    stLine.szOpcodeValue == "113F")
                                        {
                                            // A UniFLEX "113F" line cut at its operand may be
                                            // shorter or longer than the comment column; a longer
                                            // one gets one separating space.
                                            if (pszText.Length < OFFSET_COMMENT)
                                            {
                                                pszText = pszText.PadRight(OFFSET_COMMENT);
                                            }
                                            else
                                            {
                                                pszText += " ";
                                            }
                                        }
                                        else
                                        {
                                            pszText = pszText.PadRight(OFFSET_COMMENT);
                                        }
                                        pszText = pszText.Substring(0, OFFSET_LABEL) + m_szSymbol.PadRight(m_nLenLabel) + pszText.Substring(OFFSET_LABEL + m_nLenLabel);
                                    }
                                }
                                else
                                {
                                    DeleteSymbol(sAddr);
                                    // Operands of this address get the name Go gives an address
                                    // without a label.
                                    m_szSymbol = "L" + HexToAscii(sAddr);
                                    // The label column is replaced by eight spaces.
                                    pszText = pszText.Substring(0, OFFSET_LABEL) + "        " + pszText.Substring(OFFSET_LABEL + m_nLenLabel);
                                }

                                // In UniFLEX mode, operands get the trimmed text as typed, which
                                // is empty when the label was cleared; otherwise they get
                                // m_szSymbol.
                                if (radioButtonUniFLEXFile.Checked == true)
                                {
                                    ReplaceOperandsWithNewLabel(sAddr, szNewSymbol);
                                }
                                else
                                {
                                    ReplaceOperandsWithNewLabel(sAddr, m_szSymbol);
                                }
                            }

                            //
                            // Add before comment to listing
                            //
                            pszComment = "";
                            // A before comment becomes a blank line, one "* " line per text line
                            // indented to OFFSET_LABEL, and another blank line. Each is inserted
                            // at nLine, then nLine is incremented, so the edited line stays below
                            // the block. Example: "Init\r\nsetup" inserts four lines and two B
                            // entries.
                            nLen = m_strBeforeComment.Length;
                            if (nLen > 0)
                            {
                                listViewSource.Items.Insert(nLine, " ");
                                nLine++;
                            }

                            // CR is removed so that splitting on LF gives exactly one entry per
                            // line; nLen was measured before this.
                            m_strBeforeComment = m_strBeforeComment.Replace("\r", "");
                            if (m_strBeforeComment.Length > 0)
                            {
                                pszTemp = m_strBeforeComment;
                                String[] beforeComments = pszTemp.Split('\n');
                                foreach (string beforeComment in beforeComments)
                                {
                                    // B entries go first at nPos, ahead of the E and N entries
                                    // added below.
                                    InsertComment(nPos++, sAddr, "B", beforeComment);

                                    pszPureText = "";
                                    pszPureText = pszPureText.PadRight(OFFSET_LABEL);
                                    pszPureText += "* ";
                                    pszPureText += beforeComment;
                                    pszPureText = pszPureText.TrimEnd();

                                    listViewSource.Items.Insert(nLine, pszPureText);
                                    nLine++;
                                    pszComment = "";
                                }
                            }

                            if (nLen > 0)
                            {
                                listViewSource.Items.Insert(nLine, " ");
                                nLine++;
                            }


                            //
                            // Add end comment to listing
                            //
                            nLen = m_strEndComment.Length;
                            if (nLen > 0)
                            {
                                // The end comment is stored as one E entry and appended to the
                                // code part of the line.
                                InsertComment(nPos++, sAddr, "E", m_strEndComment);
                                if (radioButtonUniFLEXFile.Checked == true &&
                                        stLine.szOpcodeValue == "113F")
                                {
                                    if (pszText.Length < OFFSET_COMMENT)
                                    {
                                        pszText = pszText.PadRight(OFFSET_COMMENT);
                                    }
                                    else
                                    {
                                        pszText += " ";
                                    }
                                }
                                pszText += m_strEndComment;
                            }

                            pszTemp = pszText;
                            // If the end comment is empty or starts with a non-space, trailing
                            // blanks are cut. A comment starting with a space leaves the line as
                            // built.
                            if (!m_strEndComment.StartsWith(" ")) pszTemp = pszTemp.TrimEnd(' ');

                            // After the removals and inserts above, nLine points at the edited
                            // line again.
                            listViewSource.Items[nLine].Text = pszTemp;


                            //
                            // Delete extra lines
                            //
                            try
                            {
                                // Up to nOldAfter lines just below are removed, but only empty
                                // lines or lines indented by four spaces, which carry no address.
                                // The count drops either way, so a code line below is kept.
                                // Running past the end of the list is caught and shown.
                                while (nOldAfter > 0)
                                {
                                    if (listViewSource.Items[nLine + 1].Text.StartsWith("    ") || listViewSource.Items[nLine + 1].Text.Length == 0)
                                        listViewSource.Items[nLine + 1].Remove();
                                    nOldAfter--;
                                }
                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show(exc.Message);
                            }

                            //
                            // Add After Comment to listing
                            //
                            pszComment = "";
                            nLen = m_strAfterComment.Length;
                            // length covers the address, opcode and operand-value columns with
                            // their spacing; postlength covers the label through the operand
                            // columns. An after line puts '*' where the label column starts and
                            // the text after both widths.
                            int length = m_nLenAddrValue + m_nSpaceAfterAddrValue +
                                            m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue +
                                            m_nLenOperandValue + m_nSpaceAfterOperandValue;
                            int postlength = m_nLenLabel + m_nSpaceAfterLabel +
                                            m_nLenMneumonic + m_nSpaceAfterMneumonic +
                                            m_nLenModifier + m_nSpaceAfterModifier +
                                            m_nLenOperand + m_nSpaceAfterOperand;
                            pszPureText = "";

                            // Characters are read one at a time: '\r' is ignored and '\n' ends a
                            // line. That line is stored as an N entry and inserted just below the
                            // previous one. Example: "one\r\ntwo" gives a starred "one" line, then
                            // "two" handled below.
                            for (i = 0; i < nLen; i++)
                            {
                                pszTemp = m_strAfterComment.Substring(i, 1);
                                if (pszTemp.Length == 0) break;

                                switch (pszTemp[0])
                                {
                                    case '\r':
                                        break;

                                    case '\n':
                                        InsertComment(nPos++, sAddr, "N", pszComment);

                                        pszPureText = pszPureText.PadRight(length);
                                        pszPureText += "*";
                                        pszPureText = pszPureText.PadRight(length + postlength);

                                        pszPureText += pszComment;
                                        pszPureText = pszPureText.TrimEnd(' ');
                                        listViewSource.Items.Insert(nLine + 1, pszPureText);

                                        nLine++;
                                        pszComment = "";
                                        pszPureText = "";
                                        break;

                                    default:
                                        pszComment += pszTemp;
                                        break;
                                }
                            }

                            // A last fragment with no trailing newline is padded to OFFSET_COMMENT
                            // without a '*'. It is trimmed unless it starts with a space. A text
                            // ending in a newline adds nothing here.
                            if (pszComment.Length > 0)
                            {
                                InsertComment(nPos++, sAddr, "N", pszComment);

                                pszPureText = pszPureText.PadRight(OFFSET_COMMENT);
                                pszPureText += pszComment;
                                if (pszComment.Substring(0, 1) != " ") pszPureText = pszPureText.TrimEnd(' ');
                                listViewSource.Items.Insert(nLine + 1, pszPureText);

                                nLine++;
                                pszComment = "";
                            }
                        }

                    }
                }
            }

            // Reached on every path past the guard, including when no line is selected or the line
            // was filtered out.
            m_nCommentDialogIsOpen = false;
        }
        #endregion

        private void listViewSource_DoubleClick(object sender, EventArgs e)
        {
            // A mouse double-click opens the dialog with no key passed.
            ProcessListViewDoubleClick();
        }

        private void toolStripButtonOpenFile_Click(object sender, EventArgs e)
        {
            // The toolbar button runs the same handler as the Open menu item.
            openToolStripMenuItem_Click( sender, e);
        }


        #region Find Dialog Support Functions

        /// <summary>
        /// Searches from the line after selectedIndex (searchDirection 1) or the line before it
        /// (any other value), without wrapping. The first match is selected and scrolled into view,
        /// the starting line is deselected, and textBoxEditControlToAdd gets the match's first four
        /// characters. A plain Contains test and the regex must both match.
        /// </summary>
        public void FindNext( int selectedIndex )
        {
            int index = 0;
            // With whole word, the text counts only where no letter, digit or '_' stands beside it.
            string word = matchMatchWholeWordOnly ? @"(?<!\w){0}(?!\w)" : "{0}";
            // The search text is escaped, so it is matched literally; case is ignored unless
            // matchCase is set. Example with whole word: "LDA" matches "LDA #$10" but not "LDAA".
            Regex pattern = new Regex(string.Format(word, Regex.Escape(searchString)), matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
    
            if (searchDirection == 1) {
                index = selectedIndex + 1;
                while (index < listViewSource.Items.Count)
                {
                    string target = listViewSource.Items[index].Text;

                    bool match = false;
                    if (matchCase)
                    {
                        if (target.Contains(searchString))
                        {
                            match = true;
                        }
                    }
                    else
                    {
                        if (target.ToUpper().Contains(searchString.ToUpper()))
                        {
                            match = true;
                        }
                    }

                    match = match && pattern.IsMatch(target);

                    if ( match == true )
                    {
                        String pszText = listViewSource.Items[index].Text;
                        listViewSource.Items[index].Selected = true;
                        listViewSource.Items[index].Focused = true;
                        listViewSource.Items[selectedIndex].Selected = false;
                        listViewSource.Items[selectedIndex].Focused = false;

                        this.listViewSource.EnsureVisible(index);

                        textBoxEditControlToAdd.Text = pszText.Substring(0, 4);

                        break;
                    }
                    
                    index++;
                }
            } else {
                index = selectedIndex - 1;
                while (index >= 0)
                {
                    string target = listViewSource.Items[index].Text;

                    bool match = false;
                    if (matchCase)
                    {
                        if (target.Contains(searchString))
                        {
                            match = true;
                        }
                    }
                    else
                    {
                        if (target.ToUpper().Contains(searchString.ToUpper()))
                        {
                            match = true;
                        }
                    }

                    match = match && pattern.IsMatch(target);

                    if ( match == true )
                    {
                        String pszText = listViewSource.Items[index].Text;
                        listViewSource.Items[index].Selected = true;
                        listViewSource.Items[index].Focused = true;
                        listViewSource.Items[selectedIndex].Selected = false;
                        listViewSource.Items[selectedIndex].Focused = false;

                        this.listViewSource.EnsureVisible(index);

                        textBoxEditControlToAdd.Text = pszText.Substring(0, 4);

                        break;
                    }
                    
                    index--;
                }
            }

            // Mark all selects every line of the listing that matches, besides the one found.
            for (int i = 0; markAll && i < listViewSource.Items.Count; i++)
            {
                // This runs after the directional search, whether or not that search found a line.
                if (pattern.IsMatch(listViewSource.Items[i].Text))
                {
                    listViewSource.Items[i].Selected = true;
                }
            }

            // The index ends past either end only when the scan found nothing, so the message also
            // shows when markAll selected lines.
            if (index >= listViewSource.Items.Count || index < 0 )
            {
                    MessageBox.Show("String not found");
            }

        }
        
        /// <summary>
        /// Puts the current searchString at the front of searchStrings and keeps the earlier
        /// entries after it in their order. An existing copy of the same string is not removed, so
        /// repeating a search adds another entry.
        /// </summary>
        void AddSearchStringToList()
        {
            List<string> searchList = new List<string>();
            foreach (var str in searchStrings)
            {
                searchList.Add(str);
            }
            searchStrings.Clear();

            searchStrings.Add(searchString);
            foreach (var str in searchList)
            {
                searchStrings.Add(str);
            }
        }

        #endregion


        #region File Menu Handlers

        /// <summary>
        /// Works only with exactly one selected line, which is where the search starts. The
        /// dialog's settings are copied back only on OK, and a search runs only for non-empty text.
        /// </summary>
        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection itemIndexCollection = null;

            itemIndexCollection = listViewSource.SelectedIndices;

            if (itemIndexCollection != null)
            {
                if (itemIndexCollection.Count == 1)
                {
                    DialogFind dlg = new DialogFind();

                    dlg.searchStrings = searchStrings;

                    dlg.searchString = searchString;
                    dlg.markAll = markAll;
                    dlg.matchCase = matchCase;
                    dlg.matchMatchWholeWordOnly = matchMatchWholeWordOnly;
                    dlg.direction = searchDirection;


                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        searchString = dlg.searchString;
                        markAll = dlg.markAll;
                        matchCase = dlg.matchCase;
                        matchMatchWholeWordOnly = dlg.matchMatchWholeWordOnly;
                        searchDirection = dlg.direction;

                        if (dlg.searchString.Length > 0)
                        {
                            AddSearchStringToList();
                            FindNext(itemIndexCollection[0]);
                        }
                    }
                }
            }
        }

        private void findNextToolStripMenuItem_Click(object sender, EventArgs e)
        {

            ListView.SelectedIndexCollection itemIndexCollection = null;

            itemIndexCollection = listViewSource.SelectedIndices;

            if (itemIndexCollection != null)
            {
                if (itemIndexCollection.Count == 1)
                {
                    // Find Next always searches forward. With no search text yet, the Find dialog
                    // opens instead, and its chosen direction then applies.
                    searchDirection = 1;

                    if (searchString.Length == 0)
                    {
                        findToolStripMenuItem_Click(sender, e);
                        return;
                    }
                    FindNext(itemIndexCollection[0]);
                }
            }
        }

        private void findPreviousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection itemIndexCollection = null;

            itemIndexCollection = listViewSource.SelectedIndices;

            if (itemIndexCollection != null)
            {
                if (itemIndexCollection.Count == 1)
                {
                    // Find Previous always searches backward, and falls back to the Find dialog in
                    // the same way.
                    searchDirection = -1;

                    if (searchString.Length == 0)
                    {
                        findToolStripMenuItem_Click(sender, e);
                        return;
                    }
                    FindNext(itemIndexCollection[0]);
                }
            }
        }

        private void goToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Go menu item runs the same handler as the Go button.
            buttonGo_Click(sender, e);
        }

        #endregion

        #region Tek Port

        /// <summary>
        /// Tracks the selection for Escape: the old current index becomes the previous one, or 0
        /// when nothing was selected before. The line's address is shown in
        /// textBoxEditControlToAdd.
        /// </summary>
        private void listViewSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection itemIndexCollection = null;

            itemIndexCollection = listViewSource.SelectedIndices;

            if (itemIndexCollection != null)
            {
                if (itemIndexCollection.Count == 1)
                {
                    CultureInfo us = CultureInfo.InvariantCulture;

                    if ( currentListViewIndex != -1 )
                    {
                        previousListViewIndex = currentListViewIndex;
                    }
                    else
                    {
                        previousListViewIndex = 0;
                    }
                    currentListViewIndex = itemIndexCollection[0];

                    String pszText = listViewSource.Items[currentListViewIndex].Text;

                    if (pszText.Length > 4)
                    {
                        // The first four characters are read as hex. A failed parse leaves 0, so
                        // "1A2F" shows "1A2F" and a line starting with four blanks shows "0000".
                        Int32.TryParse(pszText.Substring(0, 4), NumberStyles.HexNumber, us, out Int32 result);

                        textBoxEditControlToAdd.Text = result.ToString("X4");
                    }
                }
            }
        }

        // The keys that listViewSource_KeyPress acts on are taken here, so that the list view's
        // own search for a line starting with that character (Mono's) leaves the selection alone.
        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // For letter keys, KeyCode equals the upper-case character code, and for the 7 key it
            // equals '7'. The string therefore matches exactly the keys handled in
            // listViewSource_KeyPress.
            e.Handled = listViewSource.Focused && !e.Control && !e.Alt && "AHB7IWON".IndexOf((char)e.KeyCode) >= 0;
        }

        private void listViewSource_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch ((int)e.KeyChar)
            {
                case 27:
                    // Escape goes back to the previously selected line. Selecting it raises the
                    // selection handler, which records the line just left as the previous one, so
                    // a second Escape returns.
                    if (previousListViewIndex != -1)
                    {
                        this.CenterListViewSourceLine(previousListViewIndex);

                        listViewSource.Items[previousListViewIndex].Focused = true;
                        listViewSource.Items[currentListViewIndex].Selected = false;
                        listViewSource.Items[previousListViewIndex].Selected = true;
                    }
                    break;

                case 13:
                    // Enter opens the same dialog as a double-click.
                    this.listViewSource_DoubleClick(null, null);

                    e.Handled = true;
                    break;

                case 'A':
                case 'a':
                    // Letter keys work in either case and run the matching format button handler
                    // on the selected line, with null sender and arguments.
                    buttonAddress_Click(null, null);
                    e.Handled = true;
                    break;

                case 'H':
                case 'h':
                    buttonHex_Click(null, null);
                    e.Handled = true;
                    break;

                case 'B':
                case 'b':
                    buttonByte_Click(null, null);
                    e.Handled = true;
                    break;

                case '7':
                    buttonByteWbit7_Click(null, null);
                    e.Handled = true;
                    break;

                case 'I':
                case 'i':
                    buttonInstruction_Click(null, null);
                    e.Handled = true;
                    break;

                case 'W':
                case 'w':
                    buttonWord_Click(null, null);
                    e.Handled = true;
                    break;

                case 'O':
                case 'o':
                    buttonOffset16Bit_Click(null, null);
                    e.Handled = true;
                    break;

                case 'N':
                case 'n':
                    // N opens the comment dialog, passing "N" so the dialog knows which key opened
                    // it.
                    ProcessListViewDoubleClick("N");
                    e.Handled = true;
                    break;

                default:
                    break;
            }
        }

        #endregion
    }
}
