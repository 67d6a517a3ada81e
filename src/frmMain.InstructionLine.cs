/*
 * Decodes one 6800 or 6809 instruction at a time from the byte stream read by GetByte and turns it
 * into a disassembled line; it also formats data words placed by controls. BuildInstructionLine
 * drives the work. It reads the opcode's operand bytes, then acts on the pass. When m_bPass2Flag
 * is zero it records branch and address targets with PutSymbol. On the second pass it writes the
 * listing columns and the assembler text through the BuildLine helpers. The helpers share form
 * fields as well as return values: HexToAscii output goes through hexValue, symbol lookups are
 * read back from m_szSymbol, and column widths come from the m_nLen and m_nSpaceAfter settings.
 * GetControlInformation reads the control rows of listViewControls and caches its scan position in
 * lastControlTypesIndexChecked. UniFLEX system calls add further controls and comments while they
 * are being decoded.
 */
using System;
using System.Windows.Forms;

namespace DA68Sharp
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the operand field for an extended-address instruction, already padded to the
        /// operand column. When the current control type is "F" the address is printed as hex with
        /// a '$'; otherwise it is printed as the symbol GetSymbol finds for it. A '&gt;' prefix is
        /// added when checkBoxForceDirectExtendedAddressing is checked, except for 6800 JMP and
        /// JSR. For a processor other than 6800 or 6809 the result is an empty string.
        /// </summary>
        private string BuildLineExtendedOperand(int pageIndex, byte opcode, int value)
        {
            int symbolTableIndex;
            String sLine = "";
            String sReturnLine = "";

            //   
            //   [Build the operand portion -- extended address mode]
            //   
            if((currentControlInfo.controlType == "F"))   
            {
                // hexValue is a shared form field; its text is both the operand here and the
                // length used for the padding below.
                hexValue = this.HexToAscii((ushort)value);
                if((m_selectedProcessor == 6800))   
                {
                    // On the 6800 the first three mnemonic letters decide this: JMP and JSR are
                    // written without the '>' override even when the checkbox asks for it.
                    if(("JMP".Equals(op_table_6800[opcode].mnemonic.Substring(0, 3), StringComparison.OrdinalIgnoreCase)
                                || "JSR".Equals(op_table_6800[opcode].mnemonic.Substring(0, 3), StringComparison.OrdinalIgnoreCase)))   
                    {
                        // Don't force extended modifier
                        sLine = String.Format("${0}", hexValue);
                        // The field ends up one '$' plus m_nLenOperand plus m_nSpaceAfterOperand
                        // wide. For example, a four-character hex value with an operand width of 8
                        // and 2 spaces after gives "$1234" padded to 11 characters. If the text is
                        // already wider, PadRight leaves it unchanged.
                        sLine = sLine.PadRight((sLine.Length
                                        + (m_nSpaceAfterOperand
                                        + (m_nLenOperand 
                                        - hexValue.Length))));
                        sReturnLine += sLine;
                    }
                    else if(this.checkBoxForceDirectExtendedAddressing.Checked)    
                    {
                        // Prepend extended override modifier '>'
                        sLine = String.Format(">${0}", hexValue);
                        // The extra - 1 lets the '>' take one column from the padding, so ">$1234"
                        // ends at the same column that "$1234" would.
                        sLine = sLine.PadRight((sLine.Length
                                        + (m_nSpaceAfterOperand
                                        + (m_nLenOperand 
                                        - hexValue.Length - 1))));
                        sReturnLine += sLine;
                    }
                    else
                    {
                        // Don't force extended modifier
                        sLine = String.Format("${0}", hexValue);
                        sLine = sLine.PadRight((sLine.Length
                                        + (m_nSpaceAfterOperand
                                        + (m_nLenOperand 
                                        - hexValue.Length))));
                        sReturnLine += sLine;
                    }
                }
                else if((m_selectedProcessor == 6809))   
                {
                    // On the 6809 no mnemonic is exempt; the checkbox alone decides whether '>' is
                    // written.
                    if(this.checkBoxForceDirectExtendedAddressing.Checked)    
                    {
                        // Prepend extended override modifier '>'
                        sLine = String.Format(">${0}", hexValue);
                        sLine = sLine.PadRight((sLine.Length
                                        + (m_nSpaceAfterOperand
                                        + (m_nLenOperand 
                                        - hexValue.Length - 1))));
                        sReturnLine += sLine;
                    }
                    else
                    {
                        // Don't force extended modifier
                        sLine = String.Format("${0}", hexValue);
                        sLine = sLine.PadRight((sLine.Length
                                        + (m_nSpaceAfterOperand
                                        + (m_nLenOperand 
                                        - hexValue.Length))));
                        sReturnLine += sLine;
                    }
                }
                // Once forced extended, forcedSticky must be on to continue
                if(Program.forcedSticky == false)   
                {
                    // Unless Program.forcedSticky is set, the "F" control applies to this one
                    // instruction only: the type drops back to "I", and the next extended operand
                    // is printed as a symbol.
                    currentControlInfo.controlType = "I";
                }
            }
            else
            {
                // The return value is not checked; the operand text is read from m_szSymbol after
                // this lookup.
                this.GetSymbol((ushort)value, out symbolTableIndex);
                if((m_selectedProcessor == 6800))   
                {
                    if(("JMP".Equals(op_table_6800[opcode].mnemonic.Substring(0, 3), StringComparison.OrdinalIgnoreCase)
                                || "JSR".Equals(op_table_6800[opcode].mnemonic.Substring(0, 3), StringComparison.OrdinalIgnoreCase)))   
                    {
                        // Don't force extended modifier
                        sLine = m_szSymbol;
                        // A symbol field is m_nLenOperand plus m_nSpaceAfterOperand wide, one
                        // column narrower than the hex form because there is no '$'.
                        sLine = sLine.PadRight((sLine.Length + (m_nSpaceAfterOperand 
                                        + (m_nLenOperand 
                                        - m_szSymbol.Length))));
                        sReturnLine += sLine;
                    }
                    else if(this.checkBoxForceDirectExtendedAddressing.Checked)    
                    {
                        // Prepend extended override modifier '>'
                        sLine = String.Format(">{0}", m_szSymbol);
                        // As with the hex form, the '>' uses up one padding column.
                        sLine = sLine.PadRight((sLine.Length
                                        + (m_nSpaceAfterOperand
                                        + (m_nLenOperand 
                                        - m_szSymbol.Length - 1))));
                        sReturnLine += sLine;
                    }
                    else
                    {
                        // Don't force extended modifier
                        sLine = m_szSymbol;
                        sLine = sLine.PadRight((sLine.Length + (m_nSpaceAfterOperand 
                                        + (m_nLenOperand 
                                        - m_szSymbol.Length))));
                        sReturnLine += sLine;
                    }
                }
                else if((m_selectedProcessor == 6809))   
                {
                    if(this.checkBoxForceDirectExtendedAddressing.Checked)    
                    {
                        // Prepend extended override modifier '>'
                        sLine = String.Format(">{0}", m_szSymbol);
                        sLine = sLine.PadRight((sLine.Length
                                        + (m_nSpaceAfterOperand
                                        + (m_nLenOperand 
                                        - m_szSymbol.Length - 1))));
                        sReturnLine += sLine;
                    }
                    else
                    {
                        // Don't force extended modifier
                        sLine = m_szSymbol;
                        sLine = sLine.PadRight((sLine.Length + (m_nSpaceAfterOperand 
                                        + (m_nLenOperand 
                                        - m_szSymbol.Length))));
                        sReturnLine += sLine;
                    }
                }
            }
            return sReturnLine;
        }

        /// <summary>
        /// Builds the listing part for a data word: blanks over the opcode-value column, then the
        /// word's hex text, then spaces to fill the operand-value column. The fixed 4 is subtracted
        /// because the hex text sits inside that column, so the text is counted as four characters
        /// wide.
        /// </summary>
        private string BuildLineWordOrAddressValue(int word)
        {
            int j;
            String sLine = "";

            // Construct hex value of word or address and adjust spacing.
            hexValue = this.HexToAscii((ushort)word);
            // j first holds the width of the opcode-value column plus its trailing space, which
            // stays blank for a data word.
            j = m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue;
            String sReturnLine = sLine.PadRight(j) + hexValue;
            j = m_nLenOperandValue + m_nSpaceAfterOperandValue - 4;
            sReturnLine = sReturnLine.PadRight((sReturnLine.Length + j));
            return sReturnLine;
        }

        /// <summary>
        /// Builds the assembler text for a two-byte data word as an FDB line. The line holds the
        /// label column (a symbol at addressOfFirstByte, or blanks), then FDB padded over the
        /// mnemonic and modifier columns, then an operand chosen by type. "O" prints the difference
        /// of two labels, "W" prints the hex word, and "A" prints the symbol for the address the
        /// word holds. Any other type leaves the operand empty.
        /// </summary>
        private string BuildLineWordOffsetOrAddress(ushort addressOfFirstByte, int word, string type)
        {
            int symbolTableIndex;
            String sLine = "";

            // Put hex value of the word in hexval. This might be an immediate
            hexValue = this.HexToAscii((ushort)word);
            // A symbol at the word's own address is marked with SetUsed and written as the label;
            // without one, the label column is filled with blanks up to OFFSET_MNEUMONIC.
            if((this.GetSymbol(addressOfFirstByte, out symbolTableIndex)))
            {
                // This address is to be associated with a symbol -- might
                //  need to reuse the symbol being used, so we will set 
                //  used flag to write it out again later.
                this.SetUsed(addressOfFirstByte);
                sLine += this.BuildLineSymbol();
            }
            else
            {
                // There's no symbol, so pad out with blanks.
                sLine = sLine.PadRight((OFFSET_MNEUMONIC - OFFSET_LABEL));
            }
            // Append the mneumonic since the instruction is 2
            sLine += "FDB";
            // bytes.
            sLine = sLine.PadRight((sLine.Length
                            + (m_nLenMneumonic + (m_nSpaceAfterMneumonic
                            + (m_nLenModifier + m_nSpaceAfterModifier)) - 3)));
            string labelLookupSymbol;
            ushort calculatedAddress;
            int labelLookupSymbolIndex;
            // The padding before this switch subtracts 3, the length of "FDB", so the operand
            // starts after the full mnemonic and modifier columns.
            switch (type)
            {
                case "O":
                    // AsciiToHex turns hexValue back into the word's numeric value, which is the
                    // stored offset.
                    calculatedAddress = this.AsciiToHex(hexValue);
                    // The base label is the named symbol at currentControlInfo.offsetFrom; a
                    // symbol entry with an empty name counts as missing.
                    if(this.GetSymbol(currentControlInfo.offsetFrom, out labelLookupSymbolIndex) && (aSymbolTable[labelLookupSymbolIndex].szName != ""))
                    {                                                   // Label Symbol
                        labelLookupSymbol = aSymbolTable[labelLookupSymbolIndex].szName;
                    }
                    else
                    {
                        // Without a named symbol, a label made of L plus four hex digits is
                        // created, for example L1000, and stored with PutSymbol so later lookups
                        // find it.
                        labelLookupSymbol = String.Format("L{0}", currentControlInfo.offsetFrom.ToString("X4"));
                        this.PutSymbol(currentControlInfo.offsetFrom, labelLookupSymbol);
                    }
                    int calculatedSymbolIndex;
                    // The target is the base plus the stored word, or minus it for a negative
                    // offset, wrapping at 16 bits. For example, base 0x1000 and word 0x0020 give
                    // target L1020, printed as "L1020-L1000", or L0FE0 when negative.
                    ushort calculatedOffsetFrom = (ushort)(currentControlInfo.negativeOffset ? currentControlInfo.offsetFrom - calculatedAddress : currentControlInfo.offsetFrom + calculatedAddress);
                    string calculatedLabel;
                    // The target address gets its label the same way as the base.
                    if(this.GetSymbol(calculatedOffsetFrom, out calculatedSymbolIndex) && (aSymbolTable[calculatedSymbolIndex].szName != ""))
                    {                                                   // Label Symbol
                        calculatedLabel = aSymbolTable[calculatedSymbolIndex].szName;
                    }
                    else
                    {
                        calculatedLabel = String.Format("L{0}", calculatedOffsetFrom.ToString("X4"));
                        this.PutSymbol(calculatedOffsetFrom, calculatedLabel);
                    }

                    string sOffset = String.Format("{0}-{1}", calculatedLabel, labelLookupSymbol);
                    // The expression is ordered so that it evaluates to the stored word. A
                    // positive offset prints target minus base; a negative one prints base minus
                    // target. With base 0x1000 and a negative word 0x0020, that is L1000-L0FE0.
                    if(currentControlInfo.negativeOffset)
                    {
                        sOffset = String.Format("{0}-{1}", labelLookupSymbol, calculatedLabel);
                    }
                    else
                    {
                        sOffset = String.Format("{0}-{1}", calculatedLabel, labelLookupSymbol);
                    }
                    sLine += sOffset;
                    // The operand column holds m_nLenOperand plus m_nSpaceAfterOperand characters;
                    // a longer expression is left unpadded.
                    sLine = sLine.PadRight((sLine.Length 
                                          + (m_nSpaceAfterOperand + (m_nLenOperand - sOffset.Length))));
                    break;
                case "W":
                    // The '$' is counted by the - 1, so this field is as wide as a symbol field.
                    sLine += String.Format("${0}", hexValue);
                    sLine = sLine.PadRight((sLine.Length
                                          + (m_nSpaceAfterOperand 
                                          + (m_nLenOperand - hexValue.Length - 1))));
                    break;
                case "A":
                    // The word is treated as an address and printed as the name read from
                    // m_szSymbol after the lookup; the lookup result is not checked.
                    this.GetSymbol((ushort)word, out symbolTableIndex);
                    sLine += this.m_szSymbol;
                    sLine = sLine.PadRight((sLine.Length 
                                     + (m_nSpaceAfterOperand + (m_nLenOperand - m_szSymbol.Length))));
                    break;
            }
            return sLine;
        }

        /// <summary>
        /// Reads the next two bytes as one 16-bit value: the first byte read is scaled by AM_PAGE2
        /// before the second is added, and the result is cast to ushort. Once m_nStillData turns
        /// false no more bytes are combined, so an exhausted stream yields the partial value, or 0
        /// if nothing was read. It serves the inline parameter words that follow a UniFLEX system
        /// call.
        /// </summary>
        private ushort GetNextShortOperand()
        {
            byte readByte;
            // Get operand
            ushort sLine = 0;
            for (int i = 0; i < 2; i++)
            {
                if (m_nStillData == true)
                {
                    readByte = this.GetByte(false);
                    if (m_nStillData == true)
                    {
                        sLine = (ushort)(sLine * AM_PAGE2 + readByte);
                    }
                }
            }
            return sLine;
        }

        /// <summary>
        /// Finds the control row that governs address. It scans the rows of listViewControls and
        /// keeps the settings of the last row whose address is not above the requested one, which
        /// is the nearest control at or below it when the rows are in ascending order. Each row
        /// holds the address in hex, the control type, an offset base used only for type "O", and
        /// "N" for a negative offset. If no row qualifies, or the list is empty, the returned
        /// CONTROL_INFO keeps its default values.
        /// </summary>
        private CONTROL_INFO GetControlInformation(ushort address)
        {
            CONTROL_INFO info = new CONTROL_INFO();
            bool lowerAddressFound = false;
            // lastControlTypesIndexChecked caches where the previous scan stopped, so
            // disassembling in rising address order does not rescan the list from the start each
            // time. firstIndexChecked records that starting point so an address below it can be
            // detected.
            int firstIndexChecked = lastControlTypesIndexChecked;
            
            if(this.listViewControls.Items.Count > 0)   
            {
                
                try
                {
                    // Rows from the cached index onward are read; each later row overwrites info
                    // as long as its address does not exceed the requested one.
                    for (int i = lastControlTypesIndexChecked; i < this.listViewControls.Items.Count; i++)
                    {
                        ushort hexAddr = this.AsciiToHex(this.listViewControls.Items[i].Text);
                        String controlType = this.listViewControls.Items[i].SubItems[1].Text;
                        ushort offsetFrom = 0;
                        if (controlType == "O")
                        {
                            offsetFrom = this.AsciiToHex(this.listViewControls.Items[i].SubItems[2].Text);
                        }
                        // A negative offset is flagged only by the exact text "N" in the fourth
                        // column.
                        bool isOffsetNegative = (this.listViewControls.Items[i].SubItems[3].Text == "N");
                        // The first row above the address ends the scan, and its index becomes the
                        // cached start for the next call. If no row is above the address, the
                        // cache is left as it was.
                        if (hexAddr > address)
                        {
                            lastControlTypesIndexChecked = i;
                            lowerAddressFound = true;
                            break;
                        }
                        info.controlType = controlType;
                        info.offsetFrom = offsetFrom;
                        info.negativeOffset = isOffsetNegative;
                    }
                    // If the forward scan stopped at its first entry, the address is lower than
                    // the cached start. The entries before the cache are then scanned from zero.
                    if (lastControlTypesIndexChecked != 0 && lowerAddressFound && lastControlTypesIndexChecked == firstIndexChecked)
                    {
                        // When the scan started at 0 there are no earlier rows, so this pass is
                        // skipped. Example: with the cache at 5 and the address between rows 2 and
                        // 3, the first loop stops at row 5 and this loop stops at row 3. info then
                        // holds row 2, and the cache is set to 3.
                        for (int i = 0; i < lastControlTypesIndexChecked; i++)
                        {
                            ushort hexAddr = this.AsciiToHex(this.listViewControls.Items[i].Text);
                            String controlType = this.listViewControls.Items[i].SubItems[1].Text;
                            ushort offsetFrom = 0;
                            if (controlType == "O")
                            {
                                offsetFrom = this.AsciiToHex(this.listViewControls.Items[i].SubItems[2].Text);
                            }
                            bool isOffsetNegative = (this.listViewControls.Items[i].SubItems[3].Text == "N");
                            if (hexAddr > address)
                            {
                                lastControlTypesIndexChecked = i;
                                lowerAddressFound = true;
                                break;
                            }
                            info.controlType = controlType;
                            info.offsetFrom = offsetFrom;
                            info.negativeOffset = isOffsetNegative;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while reading the rows, such as a row with fewer than four
                    // columns, is shown in a message box, and the settings gathered before it are
                    // returned.
                    MessageBox.Show(ex.Message);
                }
            }
            return info;
        }

        /// <summary>
        /// Searches aCommentTable linearly for any entry at commentAddress; the UniFLEX decoding
        /// uses it to avoid adding a second comment at the same address.
        /// </summary>
        private bool CommentExists(ushort commentAddress)
        {
            bool commentExists = false;
            for(int i=0; i < this.aCommentTable.Count; i++)
            {
                if (this.aCommentTable[i].addr == commentAddress)
                {
                    commentExists = true;
                    break;
                }
            }

            return commentExists;
        }

        /// <summary>
        /// Decodes the instruction whose opcode byte opCodeByte was read at pc, reading its operand
        /// bytes from the stream. In pass 1 (m_bPass2Flag zero) it only records target addresses as
        /// symbols. In pass 2 it returns the listing columns in ListingPortion and the label,
        /// mnemonic and operand text in AssemblerPortion. For a 6809 page-2 or page-3 opcode,
        /// pageIndex returns 1 or 2 and pagedOpcode returns the second opcode byte.
        /// </summary>
        private DISASSEMBLEDLINE BuildInstructionLine(int pc, byte opCodeByte, ref int pageIndex, ref byte pagedOpcode)
        {
            int j, k, padWidth;
            DISASSEMBLEDLINE asmLine = new DISASSEMBLEDLINE();
            
            int nSymbolTableIndex;
            byte opcode = opCodeByte;
            String sOpCode = "";
            String sModifier = "";
            String word = "";
            String sLine = "";
            int h, i, w = 0;

            // Both ref outputs are reset first, so a caller sees 0 for an unpaged instruction.
            pageIndex = 0;
            pagedOpcode = 0;

            if(m_selectedProcessor == 6800)
            {
                // w counts the operand bytes still to read: the table byte count less the opcode
                // byte already consumed.
                w = op_table_6800[opcode].bytes - 1;
            }
            else if (m_selectedProcessor == 6809)
            {
                // On the 6809, addr_mode AM_PAGE2 or AM_PAGE3 on page 0 marks a prefix byte for page 2 or
                // page 3. The real opcode is the next byte, looked up in that page's table.
                int addr_mode = op_table_6809[pageIndex, opcode].addr_mode;
                // For any mode other than the two prefixes, the page stays 0 and w comes from the
                // page-0 entry.
                switch (addr_mode)
                {
                    case AM_PAGE2:
                        pageIndex = 1;
                        break;
                    case AM_PAGE3:
                        pageIndex = 2;
                        break;
                    default:
                        w = op_table_6809[pageIndex, opcode].bytes - 1;
                        pageIndex = 0;
                        break;
                }

                if (pageIndex != 0)
                {
                    // page2 or page3
                    opcode = GetByte(false);
                    // The prefix byte and the opcode byte read here are both consumed already, so
                    // two is subtracted from the paged entry's byte count.
                    w = op_table_6809[pageIndex, opcode].bytes - 2;

                    pagedOpcode = opcode;
                }
            }

            if (m_selectedProcessor == 6800)
            {
                // Table mnemonics hold the opcode text followed by a one-character modifier: three
                // plus one on the 6800, four plus one on the 6809.
                sOpCode = op_table_6800[opcode].mnemonic.Substring(0, 3);
                sModifier = op_table_6800[opcode].mnemonic.Substring(3, 1);
            }
            else if (m_selectedProcessor == 6809)
            {
                sOpCode = op_table_6809[pageIndex, opcode].mnemonic.Substring(0, 4);
                sModifier = op_table_6809[pageIndex, opcode].mnemonic.Substring(4, 1);
            }
            
            if (this.radioButtonOS9Module.Checked)
            {
                // if this is an OS9 SWI2, process the next byte
                if ((pageIndex == 1) && (opcode == 0x3F))
                {   // os9 swi2
                    // The OS-9 call is followed by a one-byte function code, which is read below
                    // as the operand j.
                    ++w;                                // Increment byte counter
                }
            } else if (this.radioButtonUniFLEXFile.Checked)
            {
                // if this is an UniFLEX SWI3, process the next byte
                if ((pageIndex == 2) && (opcode == 0x3F))
                {   // uniflex swi3
                    // UniFLEX SWI3 likewise carries a one-byte call number, which becomes j; its
                    // parameter words are read separately with GetNextShortOperand.
                    ++w;                                // Increment byte counter
                }
            }

            j = 0;
            for( i = 0; i < w; i++)
            {
                if (m_nStillData == true)
                {
                    byte readByte = this.GetByte(true);
                    if (m_nStillData == true)
                    {
                        // Operand bytes are combined into j in read order, with each earlier value
                        // scaled by AM_PAGE2. If m_nStillData turns false part way, the remaining
                        // bytes are not added.
                        j = (j * AM_PAGE2) + readByte;
                    }
                }
            }

          // define j as the numeric value of the instruction operand (ie address etc) // define sOpCode as the text of the opcode
          // define modifier as extra bit 
          //
          // [Write assembler source code line]
          //
          if(m_bPass2Flag != 0)   
          {
                // Begin writing out machine cosde and label
                this.asciiProgramCounterValue = this.HexToAscii((ushort)pc);
                // Pass 2 first builds the listing columns from the address, the opcode hex and the
                // operand hex; the indexed case later replaces the trailing spaces of this text
                // with the offset bytes.
                word = this.BuildLineAddress(this.asciiProgramCounterValue);

                // Get hex values of opcodes -- excluding prebytes
                word += this.BuildLineOpCode(pageIndex, opcode);

                // Construct initial hex values of operand (can be any number of bytes)
                word += this.BuildLineInstructionOperand(pageIndex, opcode, (ushort)j);
                asmLine.ListingPortion = word;

                // A symbol at pc is marked with SetUsed. Without one, m_szSymbol is set to eight
                // blanks before BuildLineSymbol builds the label column.
                if (this.GetSymbol((ushort)pc, out nSymbolTableIndex) == true)
                {
                    this.SetUsed((ushort)pc);
                }
                else
                {
                    this.m_szSymbol = "        ";
                }

                // Put label in if this has been vectored
                word = this.BuildLineSymbol();
                word += this.BuildLineMneumonic(sOpCode, sModifier);
                if (this.radioButtonOS9Module.Checked)
                {
                    if ((pageIndex == 1) && (opcode == 0x3F))
                    {   // os9 swi2
                        // For an OS-9 SWI2, the text built so far is discarded and rebuilt from
                        // the label, "OS9 " in place of the mnemonic, and blanks over the rest of
                        // the mnemonic and modifier columns.
                        word = this.BuildLineSymbol();
                        word += "OS9 ";
                        word = word.PadRight((word.Length + (m_nSpaceAfterMneumonic + m_nLenModifier + m_nSpaceAfterModifier)));
                        // Locate syscall name
                        for (int codeIndex = 0; codeIndex < this.serviceRequestCodes.Length; codeIndex++)
                        {
                            // j is the function code byte, and the first entry in
                            // serviceRequestCodes with that code names the call. With no match,
                            // the line ends after the padding and nothing is recorded.
                            if (this.serviceRequestCodes[codeIndex].code == j)
                            {
                                word += this.serviceRequestCodes[codeIndex].Mneumonic;
                                // The call name is padded to fill the operand column, and the
                                // description is appended after it.
                                word = word.PadRight(
                                        word.Length +
                                        m_nLenOperand + m_nSpaceAfterOperand
                                        - this.serviceRequestCodes[codeIndex].Mneumonic.Length
                                        );

                                // Add syscall code and description as comment
                                word += this.serviceRequestCodes[codeIndex].FunctionDescription;
                                OS9SystemCall os9SystemCall = new OS9SystemCall();
                                os9SystemCall.name = this.serviceRequestCodes[codeIndex].Mneumonic;
                                os9SystemCall.value = (ushort)j;
                                // Each decoded call adds an entry, so a call used several times is
                                // listed several times in os9SystemCallsUsed.
                                this.os9SystemCallsUsed.Add(os9SystemCall);
                                break;
                            }
                        }
                    }
                }
                else if(this.radioButtonUniFLEXFile.Checked)
                {   
                    if ((pageIndex == 2) && (opcode == 0x3F))
                    {   // UNIFLEX swi3
                        // A UniFLEX SWI3 is rebuilt the same way, with "sys " as the mnemonic.
                        word = this.BuildLineSymbol();
                        word += "sys ";
                        word = word.PadRight((word.Length + (m_nSpaceAfterMneumonic + m_nLenModifier + m_nSpaceAfterModifier)));
                        bool alreadyIn = false;
                        SYSCALL_INFO_ENTRY syscallInfo = new SYSCALL_INFO_ENTRY();
                        // alreadyIn tells whether this pc is already in aSyscallTable, so decoding
                        // the same call again adds only one entry.
                        for(h=0; h < aSyscallTable.Count; h++)
                        {
                            if(aSyscallTable[h].addr == pc)
                            {
                                alreadyIn = true;
                                break;
                            }
                        }
                        h = j;
                        // j is the call number and indexes oscTable directly; a number outside the
                        // table gets a message box instead of an operand list.
                        if ((h >= 0) && (h <= oscTable.Count - 1))
                        {
                            syscallInfo.addr = (ushort)pc;
                            syscallInfo.syscall = (ushort)j;
                            syscallInfo.parameterCount = (ushort)oscTable[h].operandCount;

                            word += oscTable[h].sysCallName;
                            ushort ioctlOpcode = 65535;
                            // Each parameter declared for the call is an inline two-byte word
                            // after the call number. Reading them here advances the stream past
                            // them, so the next instruction starts in the right place. Each
                            // parameter is appended after a comma, for example "sys
                            // name,L2000,16".
                            for (k = 0; k < oscTable[h].operandCount; k++)
                            {
                                ushort operand = GetNextShortOperand();
                                word += ",";
                                if (h == 0)
                                {
                                    // For call 0, ioctlOpcode ends up holding the last parameter
                                    // read, the address whose byte is looked up further down. It
                                    // stays 65535 for every other call and for a call 0 with no
                                    // parameters.
                                    ioctlOpcode = operand;
                                }
                                String label = "";

                                // Types 1 and 2 are addresses printed as labels; type 0 is a plain
                                // number printed in decimal, so 0x0010 becomes 16.
                                int operandType = oscTable[h].operandType[k];

                                syscallInfo.parameters[k] = operand;
                                syscallInfo.parameterTypes[k] = (ushort)operandType;

                                if (operandType == 1 || operandType == 2)
                                {
                                    if (this.GetSymbol(operand, out int symbolIndex))
                                    {
                                        // symbol exists
                                        String sSymbol = m_szSymbol;
                                        // The symbol name read from m_szSymbol is trimmed before
                                        // use.
                                        label = String.Format("{0}", sSymbol.Trim());

                                        // Only call 0 does more with a labelled parameter. It
                                        // treats the parameter as the address of a request-code
                                        // byte followed by that request's parameter words, and
                                        // adds controls that describe the block.
                                        switch (h)
                                        {
                                            case 1:
                                                break;
                                            case 0:
                                                // ioctl

                                                // only if the opcode is not already defined as a control
                                                bool alreadyCoded = false;
                                                // A control row already at that address means the
                                                // block was set up before, so the setup is skipped.
                                                for (int z = 0; z < this.listViewControls.Items.Count; z++)
                                                {
                                                    if (this.AsciiToHex(this.listViewControls.Items[z].Text) == operand)
                                                    {
                                                        alreadyCoded = true;
                                                        break;
                                                    }
                                                }
                                                if (alreadyCoded)
                                                {
                                                    // This break leaves the switch on h, so only the
                                                    // control setup is skipped; the label is still
                                                    // appended below.
                                                    break;
                                                }

                                                // The control type that currently governs the block
                                                // address is kept, so the code after the block can
                                                // go back to it.
                                                String controlType = this.GetControlInformation(operand).controlType;

                                                ushort ioctOpcodeCalled = operand;
                                                // The byte at the parameter address is the request
                                                // code, which is itself an index into oscTable.
                                                byte deviceControlRequestCode = this.m_memoryArray[ioctOpcodeCalled];
                                                byte operandCount = 0;
                                                try
                                                {
                                                    // A request code outside oscTable throws here, and
                                                    // the catch below skips the whole setup.
                                                    operandCount = (byte)(this.oscTable[deviceControlRequestCode].operandCount);

                                                    // Allocate space for control code of this OSCALL
                                                    this.AddControl(ioctOpcodeCalled.ToString("X4"), "H", null, false);

                                                    // Add the comment for the control code
                                                    if (!CommentExists(ioctOpcodeCalled))

                                                    {
                                                        // The comment is the request's call name. It is
                                                        // added only when no comment exists at that address,
                                                        // and the comment table is re-sorted over its full
                                                        // range after each addition.
                                                        this.AddComment("E", ioctOpcodeCalled,
                                                            String.Format("{0}", this.oscTable[deviceControlRequestCode].sysCallName)
                                                            );
                                                        this.SortCommentTable(0, (ushort)(aCommentTable.Count - 1));
                                                    }

                                                    // Add controls for array of parameters
                                                    ioctOpcodeCalled += 1;
                                                    // Parameter controls start one byte after the
                                                    // request code and step two bytes each. For example,
                                                    // a block at 0x2000 whose request takes a type 0 and
                                                    // a type 1 parameter gets "H" at 2000, "W" at 2001
                                                    // and "A" at 2003, and the next address is 2005.
                                                    for (int p = 0; p < operandCount; p++)
                                                    {
                                                        switch (this.oscTable[deviceControlRequestCode].operandType[p])
                                                        {
                                                            case 0:
                                                                this.AddControl(ioctOpcodeCalled.ToString("X4"), "W", null, false);
                                                                // increment by 2 for control codes that are
                                                                // specified as words
                                                                ioctOpcodeCalled += 2;
                                                                break;
                                                            case 1:
                                                                this.AddControl(ioctOpcodeCalled.ToString("X4"), "A", null, false);
                                                                // increment by 2 for control codes that are
                                                                // specified as words
                                                                ioctOpcodeCalled += 2;
                                                                break;
                                                            case 2:
                                                                this.AddControl(ioctOpcodeCalled.ToString("X4"), "A", null, false);
                                                                // increment by 2 for control codes that are
                                                                // specified as words
                                                                ioctOpcodeCalled += 2;
                                                                break;
                                                        }
                                                    }

                                                    // Make sure to add last instruction point as a label
                                                    alreadyCoded = false;
                                                    for (int z = 0; z < this.listViewControls.Items.Count; z++)
                                                    {
                                                        if (this.AsciiToHex(this.listViewControls.Items[z].Text) == ioctOpcodeCalled)
                                                        {
                                                            alreadyCoded = true;
                                                            break;
                                                        }
                                                    }
                                                    // The address after the block gets an "I" control
                                                    // only when none is there already and the block
                                                    // address itself was governed by "I", so decoding
                                                    // resumes as instructions after the data.
                                                    if (alreadyCoded == false && controlType == "I")
                                                    {
                                                        this.AddControl(ioctOpcodeCalled.ToString("X4"), controlType, null, false);
                                                    }
                                                }
                                                catch
                                                {
                                                    // Unknown control code. don't worry about it now.
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // An address parameter with no symbol is written as L plus
                                        // four hex digits; no symbol is added for it here.
                                        label = String.Format("L{0}", operand.ToString("X4"));
                                    }
                                }
                                else if (operandType == 0)
                                {
                                    label = String.Format("{0}", operand);
                                }
                                else
                                {
                                    // invalid. shouldn't get here.
                                    MessageBox.Show("Invalid Operand Type for UniFLEX sys call");
                                }

                                word += label;
                            }

                            // See if IOCTL opcode is in our commands
                            if (ioctlOpcode != 65535)
                            {
                                // Unless ioctlOpcode is 65535, the byte at that address is the
                                // request code. A code from 1 to MAXCAL - 1 adds its description
                                // in parentheses to the comment at pc; 0 and larger codes add only
                                // the call's own description.
                                int index = this.m_memoryArray[ioctlOpcode];
                                if ((index > 0) && (index < MAXCAL))
                                {
                                    AddComment("E", (ushort)pc,
                                        String.Format("{0} ({1})", this.oscTable[h].sysCallDescription, this.oscTable[index].sysCallDescription)
                                        );
                                }
                                else
                                {
                                    AddComment("E", (ushort)pc,
                                            this.oscTable[h].sysCallDescription
                                    );
                                }
                            }
                            else
                            {
                                AddComment("E", (ushort)pc,
                                    this.oscTable[h].sysCallDescription
                                    );
                            }

                            // This is a syscall so save off the info in the table
                            if (alreadyIn == false)
                            {
                                this.aSyscallTable.Add(syscallInfo);
                            }
                        }
                        else
                        {
                            // The number is shown in hex, and the line keeps the "sys " text with
                            // no call name.
                            MessageBox.Show(String.Format(
                               "SWI3 with invalid code 0x{0}",
                                j.ToString("X2")));
                        }
                    }
                }
            }

          //
          // [BRANCH TO RIGHT ADDRESSING MODE]
          //
          if(m_selectedProcessor == 6800)   
          {
              // This second stage runs in both passes: the 6800 addressing mode decides how j is
              // printed in pass 2, or which symbol it defines in pass 1. Modes without a case add
              // nothing.
              switch (op_table_6800[opcode].addr_mode)
              {
            case 1:   
                    // Inherent
                    if(this.m_bPass2Flag != 0 && sModifier.Substring(0, 1) != "*")   
                    {
                        // An inherent instruction gets extra text only when its modifier character
                        // is not "*".
                        sLine = this.BuildLineInherentModifier();
                        word += sLine;
                    }
            break;
            case 3: 
                    // Relative
                    if(j > 127)  
                    {
                        // An 8-bit relative offset above 127 is negative: the OR with 65280
                        // sign-extends it to 16 bits, and the target is taken relative to
                        // m_sCurrentAddress plus one. For example, offset 0xFC with
                        // m_sCurrentAddress 0x1001 gives 0xFFFC + 0x1002 = 0x10FFE, which the
                        // ushort casts below turn into 0x0FFE.
                        j = (j | 65280) + m_sCurrentAddress + 1;
                    }
                    else
                    {
                        j = j + m_sCurrentAddress + 1;
                    }
                    if(this.m_bPass2Flag != 0)   
                    {
                        // In pass 2 the operand is built from the name read from m_szSymbol after
                        // this lookup; in pass 1 the target becomes a symbol, with true passed for
                        // BSR.
                        this.GetSymbol((ushort)j, out nSymbolTableIndex);
                        sLine = this.BuildLineRelativeOperand(m_szSymbol);
                        word += sLine;
                    }
                    else if("BSR".Equals(op_table_6800[opcode].mnemonic.Substring(0, 3), StringComparison.OrdinalIgnoreCase))
                    {
                        // It's a branch to subroutine, set second parameter to TRUE
                        this.PutSymbol((ushort)j, true);
                    }
                    else
                    {
                        this.PutSymbol((ushort)j, false);
                    }
            break;
            case 4:   
                    // Indexed
                    if(this.m_bPass2Flag != 0)   
                    {
                        // The indexed offset byte is sign-extended the same way and passed as a
                        // short, so 0xF0 becomes -16.
                        if(j > 127)   
                            j |= 65280;
                        sLine = this.BuildLineIndexedOperand((short)j);
                        word += sLine;
                    }
            break;
            case 2:   
                // If it's not pass 1, write out the hex value
                if (this.m_bPass2Flag != 0)
                {
                        sLine = this.BuildLineImmediateOperand(pageIndex, opcode, j);
                        word += sLine;
                }
                else
                {
                    // Find out how many bytes in the instruction
                    k = op_table_6800[opcode].bytes;
                    // In pass 1, a three-byte immediate instruction has its operand stored as a
                    // symbol unless GetMode gives 'F' for pc; a two-byte one defines nothing.
                    if (k == 2)   
                    {
                        // Nothing to do with one byte instructions
                    }
                    else if(k == 3)   
                    {
                        // It's a 2 byte instruction, so this is an address to label
                        if(this.GetMode((ushort)pc) != 'F')   
                        {
                            this.PutSymbol((ushort)j, false);
                        }
                    }
                }
            break;
            case 5:   
                if(this.m_bPass2Flag != 0)   
                {
                    this.GetSymbol((ushort)j, out nSymbolTableIndex);
                    // Direct operands are printed from the symbol looked up for j; in pass 1, j
                    // becomes a symbol unless GetMode gives 'F' for pc.
                    sLine = this.BuildLineDirectOperand(j, m_szSymbol);
                    word += sLine;
                }
                else
                {
                    if(this.GetMode((ushort)pc) != 'F')   
                    {
                        this.PutSymbol((ushort)j, false);
                    }
                }
            break;
            case 6:   
                if(this.m_bPass2Flag != 0)   
                {

                    sLine = this.BuildLineExtendedOperand(pageIndex, opcode, j);
                    word += sLine;
                }
                else
                {
                    // If yes, ignore the address value otherwise, when not pass 1,
                    if(this.GetMode((ushort)pc) != 'F')   
                    {
                        // In pass 1, JSR targets are stored with true and other extended targets
                        // with false.
                        if("JSR".Equals(op_table_6800[opcode].mnemonic.Substring(0, 3), StringComparison.OrdinalIgnoreCase))
                        {
                            this.PutSymbol((ushort)j, true);
                        }
                        else
                        {
                            this.PutSymbol((ushort)j, false);
                        }
                    }
                }
            break;
              }

          }
          else if(m_selectedProcessor == 6809)   
          {
              // The 6809 uses the same two-stage dispatch, taking the entry from the instruction's
              // page table, so paged opcodes are dispatched by their own modes.
              switch (op_table_6809[pageIndex, opcode].addr_mode)
              {
            case 1: // Inherent (mode depends on page of instruction)
            case AM_INHERENT_PAGE2:  // Inherent (mode depends on page of instruction)
            case AM_INHERENT_PAGE3:  
                    // Amazing amount of Options here!
                    if(this.m_bPass2Flag != 0)   
                    {
                        if(sModifier.Substring(0, 1) != "*")
                        {
                            String opBits;
                            const byte EXCHANGE_REGISTERS = 0x1e; // 0001 1110
                            const byte TRANSFER_REGISTERS = 0x1f; // 0001 1111
                            const byte PSHS = 0x34;             // 0011 0100
                            const byte PULS = 0x35;             // 0011 0101
                            const byte PSHU = 0x36;             // 0011 0110
                            const byte PULU = 0x37;             // 0011 0111
                            // padWidth is the whole operand column; each case below pads to it
                            // after subtracting the length of its own text.
                            padWidth = m_nLenOperand + m_nSpaceAfterOperand;

                            switch (opcode)
                            {
                                case EXCHANGE_REGISTERS:   // 1e EXG
                                case TRANSFER_REGISTERS:   // 1f TFR
                                    // EXG/TFR r1,r2: high nibble is r1, low nibble is r2
                                    String[] registersTransferred = new String[]{"D", "X", "Y", "U", "S",
                                        "PCR", "*", "*", "A", "B", "CC", "DPR", "*", "*", "*", "*"};
                                    // Example: postbyte 0x89 selects A as the first register and B
                                    // as the second, giving "A,B"; codes marked "*" print as "*".
                                    byte registerBits = (byte)j;
                                    opBits = "";
                                    opBits += registersTransferred[(registerBits & 240) >> 4];
                                    opBits += ",";
                                    opBits += registersTransferred[(registerBits & 15)];
                                    word += opBits;
                                    word = word.PadRight((word.Length + padWidth - opBits.Length));
                                    break;
                                case PSHS:   // 34 PSHS
                                case PULS:   // 35 PULS
                                case PSHU:   // 36 PSHU
                                case PULU:   // 37 PULU
                                    // Register mask, one bit per register
                                    String[] sStackRegisters = new String[]{"CC", "A", "B", "DPR", "X", "Y", "U", "PCR"};
                                    String[] uStackRegisters = new String[]{"CC", "A", "B", "DPR", "X", "Y", "S", "PCR"};
                                    opBits = "";
                                    byte shiftOps = (byte)j;
                                    // Bits are read from lowest to highest, so registers appear in
                                    // bit order; 0x16 sets bits 1, 2 and 4 and gives "A,B,X".
                                    for (int i5 = 0; i5 < 8; shiftOps >>= 1, i5++)
                                    {
                                        // Read bits one by one to get which registers are being pushed or pulled
                                        if ((shiftOps & 1) == 1)
                                        {   // Found a register add
                                            if (opBits.Length != 0) opBits += ",";

                                            // Bit 6 names the other stack pointer: U for PSHS and
                                            // PULS, S for PSHU and PULU.
                                            if ((opcode == PSHS) || (opcode == PULS))
                                            {
                                                opBits += sStackRegisters[i5];
                                            }
                                            else
                                            {
                                                opBits += uStackRegisters[i5];
                                            }
                                        }
                                        
                                    }
                                    word += opBits;
                                    word = word.PadRight((word.Length + padWidth - opBits.Length));
                                    break;

                                case 0x3f:  // swi2 for OS-9, swi3 for UniFLEX
                                    if (!this.radioButtonOS9Module.Checked && !this.radioButtonUniFLEXFile.Checked)
                                    {
                                        // Opcode 0x3F on any page gets no padding when OS-9 or
                                        // UniFLEX mode is on, because in those modes the
                                        // system-call text is written by the earlier block.
                                        word = word.PadRight(word.Length + padWidth);
                                    }
                                    break;
                                default:
                                    word = word.PadRight(word.Length + padWidth);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // In pass 1, the UniFLEX call's parameter words are read and each is
                        // stored as a symbol, whatever its type. Pass 1 thereby consumes the same
                        // bytes as pass 2, so the next instruction is decoded from the same place.
                        if ((radioButtonUniFLEXFile.Checked) && (pageIndex == 2) && (opcode == 0x3F))
                        {
                            // UNIFLEX swi3
                            h = j;
                            if ((h >= 0) && (h <= oscTable.Count - 1))
                            {
                                for (int i5 = 0; i5 < oscTable[h].operandCount; i5++)
                                {
                                    ushort val = GetNextShortOperand();
                                    PutSymbol(val, false);
                                }
                            }
                            else
                            {
                                MessageBox.Show(String.Format(
                                   "SWI3 with invalid code 0x{0}",
                                    j.ToString("X2")));
                            }
                        }
                    }
              break;
            case 32:// Relative with 8-bit Offset (mode also depends on page of instruction, unless page2 or page3
            case AM_RELATIVE_PAGE2: // Relative with 16-bit Offset (mode also depends on page of instruction, unless page2 or page3
                // A 16-bit offset is used for AM_RELATIVE_PAGE2 entries and for the page-0 opcodes
                // 0x16 and 0x17; all other relative instructions have an 8-bit offset.
                if((op_table_6809[pageIndex, opcode].addr_mode == AM_RELATIVE_PAGE2)
                    || ((pageIndex == 0) && ((opcode == 0x16) || (opcode == 0x17))))
                {   // 16-bit offset, including LBRA or LBSR
                    if(j > 32767)   
                    {
                        // Casting to Int16 makes an offset above 32767 negative; for example,
                        // 0xFFF0 becomes -16 before m_sCurrentAddress plus one is added.
                        j = ((Int16)j) + m_sCurrentAddress + 1;
                    }
                    else
                    {
                        j = j + m_sCurrentAddress + 1;
                    }
                }
                else
                {
                    if(j > 127)   
                    {
                        j = (j | 65280) + m_sCurrentAddress + 1;
                    }
                    else
                    {
                        j = j + m_sCurrentAddress + 1;
                    }
                }
                if(this.m_bPass2Flag != 0)   
                {
                    this.GetSymbol((ushort)j, out nSymbolTableIndex);
                    // Unlike the 6800 path, the 6809 path also marks the branch target as used in
                    // pass 2.
                    this.SetUsed((ushort)j);
                    sLine = this.BuildLineRelativeOperand(m_szSymbol);
                    word += sLine;
                }
                else
                {
                    // BSR and LBSR targets are stored with true, other branch targets with false.
                    if ("BSR".Equals(op_table_6809[pageIndex, opcode].mnemonic.Substring(0, 3), StringComparison.OrdinalIgnoreCase)
                                    || "LBSR".Equals(op_table_6809[pageIndex, opcode].mnemonic.Substring(0, 4), StringComparison.OrdinalIgnoreCase))
                    {
                        this.PutSymbol((ushort)j, true);
                    }
                    else
                    {
                        this.PutSymbol((ushort)j, false);
                    }
                }
            break;
            case 2: 
                    // Indexed Postbyte
            case AM_INDEXED_PAGE2:   // Indexed Postbyte  (mode also depends on page of instruction)
            case AM_INDEXED_PAGE3:   // Indexed Postbyte  (mode also depends on page of instruction)
                {
                    // HandleIndexedPostByte takes the postbyte in j and returns the offset, its
                    // size and type, and the operand text; it is called in both passes.
                    POSTBYTE postByte = this.HandleIndexedPostByte(pc, pageIndex, opcode,
                        op_table_6809[pageIndex, opcode].addr_mode, (byte)j);
                    if(this.m_bPass2Flag != 0)   
                    {
                        String tmpHexVal = this.HexToAscii((ushort)postByte.offset);
                        // m_OperandSize decides how many offset bytes the listing shows: 0 shows
                        // four blanks, 1 shows the low two hex digits plus two blanks, 2 shows all
                        // four digits, and any other value shows nothing.
                        switch (this.m_OperandSize)
                        {
                            case 0:
                                sLine = "    ";
                                break;
                            case 1:
                                sLine = String.Format("{0}  ", tmpHexVal.Substring(2, 2));
                                break;
                            case 2:
                                sLine = String.Format("{0}", tmpHexVal);
                                break;
                            default:
                                sLine = "";
                                break;
                        }
                        sLine = sLine.PadRight((sLine.Length
                                        + m_nSpaceAfterOperandValue));
                        // The listing's trailing spaces are trimmed so the offset bytes follow the
                        // postbyte hex directly.
                        asmLine.ListingPortion = asmLine.ListingPortion.TrimEnd();
                        asmLine.ListingPortion += sLine;
                        sLine = postByte.operand;
                        word += sLine;
                        // The operand text is padded to the operand column; if the text is longer
                        // than the column, the total width falls below word's length and PadRight
                        // leaves word unchanged.
                        padWidth = m_nLenOperand + m_nSpaceAfterOperand - sLine.Length;
                        word = word.PadRight((word.Length + padWidth));
                    }
                    else
                    {
                        int offsetType = postByte.offsetType;
                        int offset = postByte.offset;
                        int operandSize = postByte.operandSize;
                        // ssss is the full instruction length, the table byte count plus the extra
                        // offset bytes, so pc plus ssss is the address after the instruction.
                        int ssss = op_table_6809[pageIndex, opcode].bytes + operandSize;
                        switch (offsetType)
                        {
                            case 6:
                                // 8 bit PCR
                                if (offset > 127)
                                {
                                    // An 8-bit PC-relative offset above 127 is sign-extended with
                                    // 65280.
                                    offset = offset | 65280;
                                }
                                // The & applies after both additions, so the whole sum is masked
                                // to 16 bits. Example: a 2-byte entry with a 1-byte offset gives
                                // ssss 3, and offset 0xF0 becomes 0xFFF0. At pc 0x1000 the sum
                                // 0x10FF3 masks to 0x0FF3, which is 16 below 0x1003. A 16-bit
                                // offset needs no sign extension because the mask wraps it.
                                this.PutSymbol((ushort)(ssss + offset + pc & 65535), false);
                                break;
                            case 7:
                                // 16 bit PCR
                                this.PutSymbol((ushort)(ssss + offset + pc & 65535), false);
                                break;
                        }
                    }
                    break;
                }
            case 4://Immediate
            case 8://Immediate
            case AM_IMM16_PAGE2://Immediate (mode also depends on page of instruction, unless page2 or page3)
            case AM_IMM16_PAGE3://Immediate (mode also depends on page of instruction, unless page2 or page3)
                    if(this.m_bPass2Flag != 0)   
                    {
                        sLine = this.BuildLineImmediateOperand(pageIndex, opcode, j);
                        word += sLine;
                    }
                    else
                    {
                        // Find out how many bytes in the instruction
                        k = op_table_6809[pageIndex, opcode].bytes;
                        // In pass 1, entries of 3 or 4 bytes have their immediate value stored as
                        // a symbol unless GetMode gives 'F' for pc; 2-byte entries define nothing.
                        switch (k)
                        {
                            case 2:
                                // nothing to do with one byte instructions
                                break;
                            case 3:
                                // It's a 2 byte instruction, so this is an address to label
                                if(this.GetMode((ushort)pc) != 'F')   
                                {
                                    this.PutSymbol((ushort)j, false);
                                }
                                break;
                            case 4:
                                // It's a 3 byte instruction, so this is an address to label
                                if(this.GetMode((ushort)pc) != 'F')
                                {
                                    this.PutSymbol((ushort)j, false);
                                }
                                break;
                        }
                    }
            break;
            case AM_DIRECT_6809://Direct  (mode also depends on page of instruction)
            case AM_DIRECT_PAGE2://Direct  (mode also depends on page of instruction)
            case AM_DIRECT_PAGE3://Direct  (mode also depends on page of instruction)
                if(this.m_bPass2Flag != 0)   
                {
                    this.GetSymbol((ushort)j, out nSymbolTableIndex);
                    sLine = this.BuildLineDirectOperand(j, m_szSymbol);
                    word += sLine;
                }
                else
                {
                    if(this.GetMode((ushort)pc) != 'F')   
                    {
                        this.PutSymbol((ushort)j, false);
                    }
                }
            break;
            case 16:// Extended (mode also depends on page of instruction)
            case AM_EXTENDED_PAGE2:// Extended (mode also depends on page of instruction)
            case AM_EXTENDED_PAGE3:// Extended (mode also depends on page of instruction)
                    if(this.m_bPass2Flag != 0)   
                  {
                   sLine = this.BuildLineExtendedOperand(pageIndex, opcode, j);
                        word += sLine;
                }
                else
                {
                    // If yes, ignore the address value otherwise, when not pass 1,
                    if(GetMode((ushort)pc) != 'F')   
                    {
                        // In pass 1, JSR targets are stored with true and other extended targets
                        // with false.
                        if("JSR".Equals(op_table_6809[pageIndex, opcode].mnemonic.Substring(0, 3)))
                        {
                            this.PutSymbol((ushort)j, true);
                        }
                        else
                        {
                            this.PutSymbol((ushort)j, false);
                        }
                    }
                }
            break;
            case AM_ILLEGAL://Addressing Mode s invalid for an Opcode BAD NEWS
            case AM_PAGE2://Addressing Mode s invalid for an Opcode BAD NEWS
            case AM_PAGE3://Addressing Mode s invalid for an Opcode BAD NEWS
                    // For an illegal mode, or a page prefix that reaches dispatch, the whole
                    // assembler text, label and mnemonic included, is replaced by this message.
                    word = "Addressing Mode is illegal or page2/3";
            break;
            default://Addressing Mode s invalid for an Opcode BAD NEWS
                    word = "Invalid Addressing Mode";
            break;
              }
          }

          // return the DISASSEMBLED_LINE (word could include LBL: label)
          asmLine.AssemblerPortion = word; 
          // In pass 1, only the mode error messages reach AssemblerPortion; otherwise word stays
          // empty there.
          return asmLine;
        }
    }
}
