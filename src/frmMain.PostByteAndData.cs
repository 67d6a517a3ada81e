/*
 * Turns 6809 indexed-addressing postbytes into operand text and writes the second-pass listing
 * lines for instructions and data items. Data items are bytes as FCC or FCB, FCS strings, words,
 * offsets and addresses. HandleIndexedPostByte clears the shared decode fields and then lets
 * SetupPostByte fill them and a POSTBYTE; the caller uses the returned structure. Output only
 * happens when m_bPass2Flag is non-zero. In the first pass, DoInstruction still builds the line
 * and runs after-comments, SetupPostByte can still register auto labels, and DoAddress registers
 * symbols. Each data emitter first closes any open quote, flushes a pending comment through
 * addressForCommentOnModeChange, writes before-comments and a line break, and then builds its
 * line. Every emitter ends by clearing m_sFCB_Count.
 */
using System;
using System.Windows.Forms;

namespace DA68Sharp
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Decodes one indexed postbyte into assembler operand text, an offset type, an indirect
        /// flag, a post-cycle count and the number of extra operand bytes it read through
        /// GetByte(false). It sets only the module fields a given form needs, so m_Indirect,
        /// m_Predecrement and m_Postincrement must be cleared beforehand, as HandleIndexedPostByte
        /// does. Otherwise an indirect flag from the previous postbyte would carry over.
        /// </summary>
        private POSTBYTE SetupPostByte(int pc, int pageIndex, int opCode, int attribute, byte postByte, POSTBYTE postByteStructure)
        {
            m_cPostByte = postByte;
            // Forms that set no cycle count of their own keep this default of one.
            m_nPostCycles = 1;

            // Stays zero for every form that reads no bytes after the postbyte; only the 8-bit,
            // 16-bit, PC-relative and extended-indirect cases raise it.
            m_OperandSize = 0;

            // A low-five-bit value that no case handles leaves this empty. It also leaves
            // m_OffsetType at the value the caller set.
            string szOperand = "";

            // Bits 5 and 6 pick one of four index register names. For example, 0xA4 gives (0xA4 &
            // 0x60) >> 5 = 1, which selects indexRegister6809[1].
            int nRegister = (postByte & 0x60) >> 5;

            // When every bit of AM_ILLEGAL is set in the postbyte, its low five bits choose the
            // mode. Otherwise the else branch treats the byte as a register plus a 5-bit signed
            // offset.
            if ((m_cPostByte & AM_ILLEGAL) == AM_ILLEGAL)
            {
                // Bit 4 of the selector turns each direct form into its bracketed indirect twin
                // with more cycles, for example 0x04 and 0x14, or 0x0B and 0x1B. The single-step
                // increment and decrement forms have no indirect twin here.
                switch (m_cPostByte & 0x1F)
                {
                    case 0x00:
                        // The step size is kept in m_Postincrement so other code can see how far
                        // the register moves, here by one.
                        m_Postincrement = 1;
                        m_OffsetType = OFFSET_POSTINCREMENT;
                        m_nPostCycles = 2;
                        szOperand = string.Format(",{0}+", indexRegister6809[nRegister]);
                        break;

                    case 0x01:
                        // Double post-increment: the register moves by two, and the operand is
                        // written with "++".
                        m_Postincrement = 2;
                        m_OffsetType = OFFSET_POSTINCREMENT;
                        m_nPostCycles = 3;
                        szOperand = string.Format(",{0}++", indexRegister6809[nRegister]);
                        break;

                    case 0x11:
                        m_Postincrement = 2;
                        m_Indirect = true;
                        m_OffsetType = OFFSET_POSTINCREMENT;
                        m_nPostCycles = 6;
                        szOperand = string.Format("[,{0}++]", indexRegister6809[nRegister]);
                        break;

                    case 0x02:
                        // Pre-decrement forms record their step in m_Predecrement and use offset
                        // type 9, mirroring the post-increment pair above.
                        m_Predecrement = 1;
                        m_OffsetType = 9;
                        m_nPostCycles = 2;
                        szOperand = string.Format(",-{0}", indexRegister6809[nRegister]);
                        break;

                    case 0x03:
                        m_Predecrement = 2;
                        m_OffsetType = 9;
                        m_nPostCycles = 3;
                        szOperand = string.Format(",--{0}", indexRegister6809[nRegister]);
                        break;

                    case 0x13:
                        m_Predecrement = 2;
                        m_Indirect = true;
                        m_OffsetType = 9;
                        m_nPostCycles = 6;
                        szOperand = string.Format("[,--{0}]", indexRegister6809[nRegister]);
                        break;

                    case 0x04:
                        // A plain register with no offset adds no cycles, so m_nPostCycles is set
                        // to zero instead of the default one.
                        m_OffsetType = 0;
                        m_nPostCycles = 0;
                        szOperand = string.Format(",{0}", indexRegister6809[nRegister]);
                        break;

                    case 0x14:
                        m_OffsetType = 0;
                        m_Indirect = true;
                        m_nPostCycles = 3;
                        szOperand = string.Format("[,{0}]", indexRegister6809[nRegister]);
                        break;

                    case 0x05:
                        m_nPostCycles = 1;
                        // Accumulator-offset forms use type 2 for B and type 1 for A. They read no
                        // extra bytes, because the offset comes from the register at run time.
                        m_OffsetType = 2;
                        szOperand = string.Format("B,{0}", indexRegister6809[nRegister]);
                        break;

                    case 0x15:
                        m_OffsetType = 2;
                        m_Indirect = true;
                        m_nPostCycles = 4;
                        szOperand = string.Format("[B,{0}]", indexRegister6809[nRegister]);
                        break;

                    case 0x06:
                        m_OffsetType = 1;
                        m_nPostCycles = 1;
                        szOperand = string.Format("A,{0}", indexRegister6809[nRegister]);
                        break;

                    case 0x16:
                        m_OffsetType = 1;
                        m_Indirect = true;
                        m_nPostCycles = 4;
                        szOperand = string.Format("[A,{0}]", indexRegister6809[nRegister]);
                        break;

                    // An 8-bit constant offset reads one byte after the postbyte. m_OperandSize
                    // becomes 1 so callers count that byte in the instruction length.
                    case 0x08:
                        m_OffsetType = 4;
                        m_nPostCycles = 1;
                        m_OperandSize = 1;
                        postByteStructure.offset = GetByte(false);
                        // Bytes above 127 have AM_PAGE2 subtracted before printing, in the same
                        // way that two-byte offsets above short.MaxValue have 0x10000 subtracted.
                        // Smaller bytes print as they are.
                        if (postByteStructure.offset > (char)127)
                        {
                            szOperand = string.Format("{0},{1}", ((short)(postByteStructure.offset - AM_PAGE2)).ToString("D"), indexRegister6809[nRegister]);
                        }
                        else
                        {
                            szOperand = string.Format("{0},{1}", postByteStructure.offset.ToString("D"), indexRegister6809[nRegister]);
                        }
                        break;

                    case 0x18:
                        m_OffsetType = 4;
                        m_Indirect = true;
                        m_nPostCycles = 4;
                        m_OperandSize = 1;
                        postByteStructure.offset = GetByte(false);
                        if (postByteStructure.offset > (char)127)
                        {
                            szOperand = string.Format("[{0},{1}]", ((short)(postByteStructure.offset - AM_PAGE2)).ToString("D"), indexRegister6809[nRegister]);
                        }
                        else
                        {
                            szOperand = string.Format("[{0},{1}]", postByteStructure.offset.ToString("D"), indexRegister6809[nRegister]);
                        }
                        break;

                    case 0x09:
                        m_OffsetType = 5;
                        m_nPostCycles = 4;
                        m_OperandSize = 2;
                        // A 16-bit constant offset is read high byte first: the first byte is
                        // weighted by AM_PAGE2 and then the second byte is added.
                        postByteStructure.offset = GetByte(false) * AM_PAGE2;
                        postByteStructure.offset = postByteStructure.offset + GetByte(false);
                        // With the force checkbox ticked, a '>' is prefixed to keep the 16-bit
                        // form visible in the output. The 8-bit constant-offset cases above get no
                        // '<'.
                        if (checkBoxForceDirectExtendedAddressing.Checked)
                        {
                            // Values above 32767 print as negative. For example, 0xFFFE is 65534,
                            // and 65534 - 0x10000 gives -2.
                            if (postByteStructure.offset > short.MaxValue)
                            {
                                szOperand = string.Format(">{0},{1}", ((short)(postByteStructure.offset - 0x10000)).ToString("D"), indexRegister6809[nRegister]);
                            }
                            else
                            {
                                szOperand = string.Format(">{0},{1}", postByteStructure.offset.ToString("D"), indexRegister6809[nRegister]);
                            }
                        }
                        else
                        {
                            if (postByteStructure.offset > short.MaxValue)
                            {
                                szOperand = string.Format("{0},{1}", ((short)(postByteStructure.offset - 0x10000)).ToString("D"), indexRegister6809[nRegister]);
                            }
                            else
                            {
                                szOperand = string.Format("{0},{1}", postByteStructure.offset.ToString("D"), indexRegister6809[nRegister]);
                            }
                        }
                        break;

                    case 0x19:
                        m_OffsetType = 5;
                        m_Indirect = true;
                        m_nPostCycles = 7;
                        m_OperandSize = 2;
                        postByteStructure.offset = GetByte(false) * AM_PAGE2;
                        postByteStructure.offset = postByteStructure.offset + GetByte(false);
                        if (checkBoxForceDirectExtendedAddressing.Checked)
                        {
                            if (postByteStructure.offset > short.MaxValue)
                            {
                                szOperand = string.Format(">[{0},{1}]", ((short)(postByteStructure.offset - 0x10000)).ToString("D"), indexRegister6809[nRegister]);
                            }
                            else
                            {
                                szOperand = string.Format(">[{0},{1}]", postByteStructure.offset.ToString("D"), indexRegister6809[nRegister]);
                            }
                        }
                        else
                        {
                            if (postByteStructure.offset > short.MaxValue)
                            {
                                szOperand = string.Format("[{0},{1}]", ((short)(postByteStructure.offset - 0x10000)).ToString("D"), indexRegister6809[nRegister]);
                            }
                            else
                            {
                                szOperand = string.Format("[{0},{1}]", postByteStructure.offset.ToString("D"), indexRegister6809[nRegister]);
                            }
                        }
                        break;

                    case 0x0B:
                        // The D-register offset reads no bytes, like the A and B forms, but costs
                        // four cycles, or seven when indirect.
                        m_OffsetType = 3;
                        m_nPostCycles = 4;
                        szOperand = string.Format("D,{0}", indexRegister6809[nRegister]);
                        break;

                    case 0x1B:
                        m_OffsetType = 3;
                        m_Indirect = true;
                        m_nPostCycles = 7;
                        szOperand = string.Format("[D,{0}]", indexRegister6809[nRegister]);
                        break;

                    // The 8-bit PC-relative form resolves the target address so it can print a
                    // symbol name in place of a raw offset when one exists.
                    case 0x0C:
                        {
                            // INDEXED PC RELATIVE +8BITS
                            m_OffsetType = 6;
                            m_nPostCycles = 1;
                            m_OperandSize = 1;
                            // The offset counts from the address after the whole instruction. For
                            // example, pc 0x1000, with 2 table bytes for the opcode and 1 operand
                            // byte, gives realPC 0x1003.
                            int realPC = pc + m_OperandSize + op_table_6809[pageIndex, opCode].bytes;
                            postByteStructure.offset = GetByte(false);
                            if (checkBoxForceDirectExtendedAddressing.Checked)
                            {
                                if (postByteStructure.offset > (char)127)
                                {
                                    // OR-ing with 0xFF00 sign-extends the byte before adding. For
                                    // example, offset 0xF0 becomes 0xFFF0; 0x1003 + 0xFFF0 =
                                    // 0x10FF3, which masks to 0x0FF3, sixteen bytes back.
                                    int address = ((realPC + (postByteStructure.offset | 0xFF00)) & 0xFFFF);
                                    // After a successful lookup the name is taken from m_szSymbol
                                    // and trimmed. When no symbol exists, the signed offset is
                                    // printed instead.
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("<{0},PCR",  prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("<{0},PCR", ((short)(postByteStructure.offset - AM_PAGE2)).ToString("D"));
                                    }
                                }
                                else
                                {
                                    // Offsets of 127 or less are simply added to realPC and masked
                                    // to 16 bits.
                                    int address = ((realPC + postByteStructure.offset) & 0xFFFF);
                                    if (GetSymbol((ushort)address, out _))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("<{0},PCR", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("<{0},PCR", postByteStructure.offset.ToString("D"));
                                    }
                                }
                            }
                            else
                            {
                                // Same lookup as above without the '<' prefix; the checkbox only
                                // changes that prefix.
                                if (postByteStructure.offset > (char)127)
                                {
                                    int address = ((realPC + (postByteStructure.offset | 0xFF00)) & 0xFFFF);
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("{0},PCR", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("{0},PCR", ((short)(postByteStructure.offset - AM_PAGE2)).ToString("D"));
                                    }
                                }
                                else
                                {
                                    int address = ((realPC + postByteStructure.offset) & 0xFFFF);
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("{0},PCR", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("{0},PCR", postByteStructure.offset.ToString("D"));
                                    }
                                }
                            }
                        }
                        break;

                    // Indirect twin of the 8-bit PC-relative form. The address arithmetic and
                    // symbol lookup are identical, but the operand is wrapped in brackets and
                    // costs four cycles.
                    case 0x1C:
                        {
                            // INDEXED ADDRESS MODE - PC RELATIVE +8BITS
                            m_OffsetType = 6;
                            m_Indirect = true;
                            m_nPostCycles = 4;
                            m_OperandSize = 1;
                            int realPC = pc + m_OperandSize + op_table_6809[pageIndex, opCode].bytes;
                            postByteStructure.offset = GetByte(false);
                            if (checkBoxForceDirectExtendedAddressing.Checked)
                            {
                                if (postByteStructure.offset > (char)127)
                                {
                                    int address = ((realPC + (postByteStructure.offset | 0xFF00)) & 0xFFFF);
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("<[{0},PCR]", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("<[{0},PCR]", ((short)(postByteStructure.offset - AM_PAGE2)).ToString("D"));
                                    }
                                }
                                else
                                {
                                    int address = ((realPC + postByteStructure.offset) & 0xFFFF);
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("<[{0},PCR]", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("<[{0},PCR]", postByteStructure.offset.ToString("D"));
                                    }
                                }
                            }
                            else
                            {
                                if (postByteStructure.offset > (char)127)
                                {
                                    int address = ((realPC + (postByteStructure.offset | 0xFF00)) & 0xFFFF);
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("[{0},PCR]", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("[{0},PCR]", ((short)(postByteStructure.offset - AM_PAGE2)).ToString("D"));
                                    }
                                }
                                else
                                {
                                    int address = ((realPC + postByteStructure.offset) & 0xFFFF);
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("[{0},PCR]", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("[{0},PCR]", postByteStructure.offset.ToString("D"));
                                    }
                                }
                            }
                        }
                        break;

                    // 16-bit PC-relative. realPC now adds 2 operand bytes, and the offset is read
                    // high byte first as in the 16-bit constant form.
                    case 0x0D:
                        {
                            // INDEXED ADDRESS MODE - PC RELATIVE +16BITS
                            m_OffsetType = 7;
                            m_nPostCycles = 5;
                            m_OperandSize = 2;
                            int realPC = pc + m_OperandSize + op_table_6809[pageIndex, opCode].bytes;
                            postByteStructure.offset = GetByte(false) * AM_PAGE2;
                            postByteStructure.offset += GetByte(false);
                            if (checkBoxForceDirectExtendedAddressing.Checked)
                            {
                                if (postByteStructure.offset > short.MaxValue)
                                {
                                    // Subtracting 0x10000 makes large offsets point backwards. For
                                    // example, realPC 0x2004 plus offset 0xFFF0 minus 0x10000
                                    // gives 0x1FF4 after masking.
                                    int address = (realPC + postByteStructure.offset - 0x10000) & 0xFFFF;
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format(">{0},PCR", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format(">{0},PCR", ((short)(postByteStructure.offset - 0x10000)).ToString("D"));
                                    }
                                }
                                else
                                {
                                    int address = (realPC + postByteStructure.offset) & 0xFFFF;
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format(">{0},PCR", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format(">{0},PCR", postByteStructure.offset.ToString("D"));
                                    }
                                }
                            }
                            else
                            {
                                if (postByteStructure.offset > short.MaxValue)
                                {
                                    int address = (realPC + postByteStructure.offset - 0x10000) & 0xFFFF;
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("{0},PCR", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("{0},PCR", ((short)(postByteStructure.offset - 0x10000)).ToString("D"));
                                    }
                                }
                                else
                                {
                                    int address = (realPC + postByteStructure.offset) & 0xFFFF;
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("{0},PCR", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("{0},PCR", postByteStructure.offset.ToString("D"));
                                    }
                                }
                            }
                        }
                        break;

                    // Indirect twin of the 16-bit PC-relative form, with bracketed operands and
                    // eight cycles.
                    case 0x1D:
                        {
                            // INDEXED ADDRESS MODE - PC RELATIVE +16BITS
                            m_OffsetType = 7;
                            m_Indirect = true;
                            m_nPostCycles = 8;
                            m_OperandSize = 2;
                            int realPC = pc + m_OperandSize + op_table_6809[pageIndex, opCode].bytes;
                            postByteStructure.offset = GetByte(false) * AM_PAGE2;
                            postByteStructure.offset += GetByte(false);
                            if (checkBoxForceDirectExtendedAddressing.Checked)
                            {
                                if (postByteStructure.offset > short.MaxValue)
                                {
                                    int address = (realPC + postByteStructure.offset - 0x10000) & 0xFFFF;
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format(">[{0},PCR]", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format(">[{0},PCR]", ((short)(postByteStructure.offset - 0x10000)).ToString("D"));
                                    }
                                }
                                else
                                {
                                    int address = (realPC + postByteStructure.offset) & 0xFFFF;
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format(">[{0},PCR]", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format(">[{0},PCR]", postByteStructure.offset.ToString("D"));
                                    }
                                }
                            }
                            else
                            {
                                if (postByteStructure.offset > short.MaxValue)
                                {
                                    int address = (realPC + postByteStructure.offset - 0x10000) & 0xFFFF;
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("[{0},PCR]", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("[{0},PCR]", ((short)(postByteStructure.offset - 0x10000)).ToString("D"));
                                    }
                                }
                                else
                                {
                                    int address = (realPC + postByteStructure.offset) & 0xFFFF;
                                    if (GetSymbol((ushort)address, out int dummy))
                                    {
                                        string prettyInstruction = m_szSymbol;
                                        szOperand = string.Format("[{0},PCR]", prettyInstruction.Trim());
                                    }
                                    else
                                    {
                                        szOperand = string.Format("[{0},PCR]", postByteStructure.offset.ToString("D"));
                                    }
                                }
                            }
                        }
                        break;

                    // Extended indirect takes a plain 16-bit absolute address with no index
                    // register. It always prints a label, and the force checkbox has no effect
                    // here.
                    case 0x1F:
                        {
                            // INDEXED ADDRESS MODE - EXTENDED INDIRECT
                            m_OffsetType = 8;
                            m_Indirect = true;
                            m_nPostCycles = 5;
                            m_OperandSize = 2;
                            postByteStructure.offset = GetByte(false) * AM_PAGE2;
                            postByteStructure.offset += GetByte(false);
                            ushort newAddress = (ushort)postByteStructure.offset;
                            string symbol = "";
                            // A symbol found with a non-empty name is used as it stands.
                            bool found = GetSymbol(newAddress, out int symbolIndex);
                            if (aSymbolTable[symbolIndex].szName != "" && found)
                            {
                                symbol = aSymbolTable[symbolIndex].szName;
                            }
                            else
                            {
                                // Otherwise a label is made from 'L' and four hex digits, so
                                // 0x1234 becomes "L1234". It is registered through PutSymbol so
                                // later lookups of that address find it; this happens in whichever
                                // pass reaches it.
                                symbol = string.Format("L{0}", newAddress.ToString("X4"));
                                PutSymbol(newAddress, symbol);
                            }
                            szOperand = string.Format("[{0}]", symbol);
                        }
                        break;
                }
            }
            else
            {
                // Handle 5-bit offset
                m_OffsetType = OFFSET_5_BIT;
                m_nPostCycles = 1;
                // Bit 4 is the sign. For example, 0x1E gives 30 - 32 = -2, while 0x0F prints as
                // 15.
                if ((postByte & 0x10) == 0x10)
                {
                    szOperand = string.Format("{0},{1}", (postByte & 0x1f) - 0x20, indexRegister6809[nRegister]);
                }
                else
                {
                    szOperand = string.Format("{0},{1}", postByte & 0x1f, indexRegister6809[nRegister]);
                }
            }

            // Results are copied from the shared fields into the structure. The fields keep their
            // values for any code that reads them after this call.
            postByteStructure.operand = szOperand;
            postByteStructure.offsetType = m_OffsetType;
            postByteStructure.indirect = m_Indirect;
            postByteStructure.postCycles = m_nPostCycles;
            postByteStructure.operandSize = m_OperandSize;

            return postByteStructure;
        }

        /// <summary>
        /// Entry point for indexed postbytes. It clears the shared decode state, runs
        /// SetupPostByte, and then adds the raw bit fields of the postbyte to the result.
        /// </summary>
        private POSTBYTE HandleIndexedPostByte(int pc, int pageIndex, byte opCode, int attribute, byte value)
        {
            POSTBYTE structure = new POSTBYTE();
            // These resets matter because SetupPostByte sets these fields only on the paths that
            // use them. The -1 offset type survives for selector values that no case handles.
            m_Indirect = false;
            m_Predecrement = 0;
            m_Postincrement = 0;
            m_OffsetType = -1;
            m_nPostCycles = 0;
            structure = SetupPostByte(pc, pageIndex, opCode, 2, value, structure);
            // The field type is 0 for the 5-bit offset form, and 1 when the AM_ILLEGAL bits are
            // all set.
            structure.iFieldType = 0;
            structure.is4BitOffset = true;
            if ((value & AM_ILLEGAL) == AM_ILLEGAL)
            {
                structure.is4BitOffset = false;
                structure.iFieldType = 1;
            }
            // The postbyte is split into its bit fields. For example, 0x9C gives mode 0xC, iField
            // 1 and register 0.
            structure.addressingModeField = (byte)(value & 15);
            structure.iField = (byte)((value & 0x10) >> 4);
            structure.registerField = (byte)((value & 0x60) >> 5);
            return structure;
        }

        /// <summary>
        /// Handles one instruction at m_sCurrentAddress. In pass two it writes the subroutine
        /// header, the listing and assembler text fitted to the comment column, and a blank line
        /// after flow-breaking instructions. BuildInstructionLine and DoAfterComments run in both
        /// passes.
        /// </summary>
        private void DoInstruction(byte opcode)
        {
            string line = "";
            int symbolIndex; // dummy out var
            // The address is captured before BuildInstructionLine runs, so the headers and
            // after-comments refer to the instruction's own address.
            int currentAddress = m_sCurrentAddress;

            if (m_bPass2Flag != 0)
            {
                // Before starting this line, any quote left open by a previous FCC or FCS line
                // goes through CheckTick, and a pending end-of-line or new-line comment is
                // flushed.
                SendOut(CheckTick("'\r\n"), true);
                DoHexLineCommentOnNewLine();

                // The subroutine header is only written when DoBeforeComments returns false. When
                // it returns true, the subroutine is still recorded in the else branch.
                if (!DoBeforeComments((ushort)currentAddress))
                {
                    if (GetSymbol((ushort)currentAddress, out symbolIndex))
                    {
                        string parameters = "";
                        // The pad spans the address, opcode-byte and operand-byte columns, so each
                        // '*' header line starts in the label column.
                        int padTotal = m_nLenAddrValue + m_nSpaceAfterAddrValue + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;
                        parameters = parameters.PadRight(padTotal);

                        // The header is a block of '*' comment lines naming the subroutine, with
                        // empty ENTRY and EXIT slots.
                        if (aSymbolTable[symbolIndex].bSubroutineFlag)
                        {
                            SendOut("\r\n", true);
                            SendOut(parameters, false);
                            SendOut("*\r\n", true);
                            line = string.Format(" SUBROUTINE: {0}  ", m_szSymbol);
                            SendOut(parameters, false);
                            SendOut("*", true);
                            SendOut(line, true);
                            SendOut("\r\n", true);
                            SendOut(parameters, false);
                            SendOut("*\r\n", true);
                            SendOut(parameters, false);
                            SendOut("*   ENTRY:  \r\n", true);
                            SendOut(parameters, false);
                            SendOut("*\r\n", true);
                            SendOut(parameters, false);
                            SendOut("*   EXIT:   \r\n", true);
                            SendOut(parameters, false);
                            SendOut("*", true);
                            // The address and name are kept in subRoutines whether or not the
                            // header was printed.
                            subRoutines.Add(currentAddress, m_szSymbol);
                        }
                    }
                }
                else
                {
                    if (GetSymbol((ushort)currentAddress, out symbolIndex))
                    {
                        if (aSymbolTable[symbolIndex].bSubroutineFlag)
                        {
                            subRoutines.Add(currentAddress, m_szSymbol);
                        }
                    }
                }

                SendOut("\r\n", true);
            }

            int bytesData = 0;
            byte attributesMask = 0;
            // bytesData and attributesMask come back by ref and feed the width exception below and
            // DoAfterComments.
            DISASSEMBLEDLINE disLine = BuildInstructionLine(currentAddress, opcode, ref bytesData, ref attributesMask);

            if (m_bPass2Flag != 0)
            {
                if (disLine != null && disLine.AssemblerPortion != null)
                {
                    // The assembler text is cut or padded to end exactly at OFFSET_COMMENT. For
                    // example, with OFFSET_COMMENT 60 and a 20-character listing portion, the
                    // assembler portion becomes exactly 40 characters.
                    if (disLine.AssemblerPortion.Length > OFFSET_COMMENT - disLine.ListingPortion.Length)
                    {
                        // For a UniFLEX file, opcode 0x11 with two data bytes and attribute mask
                        // 0x3F keeps its full, longer text.
                        if (!radioButtonUniFLEXFile.Checked || bytesData != 2 || opcode != 0x11 || attributesMask != 0x3F)
                        {
                            disLine.AssemblerPortion = disLine.AssemblerPortion.Substring(0, OFFSET_COMMENT - disLine.ListingPortion.Length);
                        }
                    }
                    else
                    {
                        // PadRight takes a total width, so the assembler portion is padded up to
                        // the comment column.
                        disLine.AssemblerPortion = disLine.AssemblerPortion.PadRight(OFFSET_COMMENT - disLine.ListingPortion.Length);
                    }
                }

                SendOut(disLine.ListingPortion, false);
                SendOut(disLine.AssemblerPortion, true);
            }

            // This runs in both passes with the byte count, opcode, mask and built line.
            DoAfterComments((ushort)currentAddress, bytesData, opcode, attributesMask, disLine);

            if (m_bPass2Flag != 0)
            {
                string instr;
                // For 6800 processor instructions
                if (m_selectedProcessor == 6800)
                {
                    // For the 6800 the mnemonic comes from the opcode table, and only its first
                    // three letters are compared.
                    instr = op_table_6800[opcode].mnemonic.Substring(0, 3);
                    if ("RTS".Equals(instr, StringComparison.OrdinalIgnoreCase) ||
                        "RTI".Equals(instr, StringComparison.OrdinalIgnoreCase) ||
                        "BRA".Equals(instr, StringComparison.OrdinalIgnoreCase) ||
                        "JMP".Equals(instr, StringComparison.OrdinalIgnoreCase))
                    {
                        line = "\r\n";
                        SendOut(line, true);
                    }
                }
                // For 6809 processor instructions - using assembly comparison for mnemonic termination 
                else if (m_selectedProcessor == 6809 && disLine.AssemblerPortion.Length >= m_nLenLabel + m_nSpaceAfterLabel + 4)
                {
                    instr = disLine.AssemblerPortion.Substring(m_nLenLabel + m_nSpaceAfterLabel, 4);
                    if ("RTS ".Equals(instr, StringComparison.OrdinalIgnoreCase) ||
                        "RTI ".Equals(instr, StringComparison.OrdinalIgnoreCase) ||
                        "BRA ".Equals(instr, StringComparison.OrdinalIgnoreCase) ||
                        "LBRA".Equals(instr, StringComparison.OrdinalIgnoreCase) ||
                        "JMP ".Equals(instr, StringComparison.OrdinalIgnoreCase))
                    {
                        line = "\r\n";
                        SendOut(line, true);
                    }
                }
            }

            // The FCB count is cleared so a following byte run starts fresh.
            m_sFCB_Count = 0;
        }

        /// <summary>
        /// Prints the comment still owed to addressForCommentOnModeChange, where 0xFFFF means none
        /// is pending. An 'E' comment goes at the end of the current line; an 'N' comment goes on
        /// its own line.
        /// </summary>
        private void DoHexLineCommentOnNewLine()
        {
            int commentLocation = 0xFFFF;

            // Both lookups use the same pending address.
            bool isEOL = GetComment(addressForCommentOnModeChange, 'E', out commentLocation);
            bool isNothing = GetComment(addressForCommentOnModeChange, 'N', out commentLocation);

            // The 'E' form is checked first. Because it clears the pending address, an 'N' comment
            // at the same address is not printed afterwards.
            if (isEOL && addressForCommentOnModeChange != 0xFFFF)
            {
                // A line already past the comment column gets one separating space. Otherwise
                // spaces are added up to the column; for example, length 30 with OFFSET_COMMENT 40
                // adds ten.
                if (m_nCurrentLineLength > OFFSET_COMMENT)
                {
                    SendOut(" ");
                }
                else
                {
                    for (int i = OFFSET_COMMENT - m_nCurrentLineLength; i > 0; i--)
                    {
                        SendOut(" ", true);
                    }
                }

                DoAfterComments(addressForCommentOnModeChange);
                // The pending address is cleared so the comment is not printed again at the next
                // line break.
                addressForCommentOnModeChange = 0xFFFF;
            }

            if (isNothing && addressForCommentOnModeChange != 0xFFFF)
            {
                DoNewLineComment(addressForCommentOnModeChange);
                addressForCommentOnModeChange = 0xFFFF;
            }
        }

        /// <summary>
        /// Emits one data byte in pass two. Printable bytes are gathered into FCC lines of up to 32
        /// characters; other bytes each get their own FCB $xx line.
        /// </summary>
        private void DoByte(byte c)
        {
            string str = "";
            bool hasSymbol = false;
            bool isNotPrintable = false;
            // Printable means 0x20 through 0x7E. Anything else, including DEL, is shown as hex.
            if (c < 0x20 || c > 0x7E)
                isNotPrintable = true;
            if (m_bPass2Flag != 0)
            {
                int symbolIndex;
                hasSymbol = GetSymbol(m_sCurrentAddress, out symbolIndex);
                // A new line begins on a mode change, a symbol at this address, a full
                // 32-character FCC line, an unprintable byte, or a byte that follows an FCB line.
                if (m_nModeChng | hasSymbol || m_sFCC_Count == 32 || isNotPrintable || bDoByteDidFCB)
                {
                    SendOut(CheckTick("'"), true);
                    DoHexLineCommentOnNewLine();
                    // When the previous FCC line held fewer than eight characters, its
                    // after-comments are written on that short line before moving on.
                    if (sDoByteCurrentAddress != 0xFFFF && m_sFCC_Count < 8 && m_sFCC_Count > 0)
                        DoAfterComments(addressForCommentOnModeChange);
                    m_sFCC_Count = 0;
                    // hexValue is the shared field that BuildLineAddress formats into the address
                    // column.
                    hexValue = HexToAscii(m_sCurrentAddress);
                    sDoByteCurrentAddress = m_sCurrentAddress;
                    // This address becomes the pending one, so its end-of-line or new-line comment
                    // is written when the next line break happens.
                    addressForCommentOnModeChange = m_sCurrentAddress;
                    DoBeforeComments(m_sCurrentAddress);
                    SendOut("\r\n", true);
                    str = str + BuildLineAddress(hexValue);
                    // Data lines have no opcode or operand bytes, so those columns are filled with
                    // blanks.
                    int width = m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue +
                                m_nSpaceAfterOperandValue;
                    str = str.PadRight(str.Length + width);
                    SendOut(str);
                    if (hasSymbol)
                    {
                        // The symbol is marked used and printed as the label; otherwise blanks
                        // fill the label field.
                        SetUsed(m_sCurrentAddress);
                        str = BuildLineSymbol();
                    }
                    else
                    {
                        str = "";
                        str = str.PadRight(OFFSET_MNEUMONIC - OFFSET_LABEL);
                    }

                    if (isNotPrintable)
                    {
                        // Subtracting 3 offsets the length of "FCB", so the padded directive fills
                        // exactly the mnemonic and modifier widths. For example, a sum of 10 pads
                        // "FCB" to ten characters.
                        width = m_nLenMneumonic + m_nSpaceAfterMneumonic + m_nLenModifier + m_nSpaceAfterModifier - 3;
                        string hex = HexToAscii(c);
                        string s2 = "FCB";
                        s2 = s2.PadRight(s2.Length + width);
                        str = str + s2;
                        string s3 = string.Format("${0}", hex);
                        str = str + s3;
                        // Setting this flag forces the next byte onto a new line, even if it is
                        // printable.
                        bDoByteDidFCB = true;
                    }
                    else
                    {
                        width = m_nLenMneumonic + m_nSpaceAfterMneumonic + m_nLenModifier + m_nSpaceAfterModifier - 3;
                        string s2 = "FCC";
                        s2 = s2.PadRight(s2.Length + width);
                        str = str + s2;
                        string s3 = string.Format("'{0}", (char) c);
                        str = str + s3;
                        // The FCC line now has an open quote, which a later CheckTick or the
                        // 32-character limit closes.
                        m_nTicOpen = true;
                        m_sFCC_Count = 1;
                        bDoByteDidFCB = false;
                    }
                }
                else
                {
                    // Continuation bytes are appended to the open FCC line without any prefix.
                    string s2 = string.Format("{0}", (char) c);
                    str = str + s2;
                    m_sFCC_Count++;
                    // At 32 characters the quote is closed here, and the next byte starts a new
                    // line because the count equals 32.
                    if (m_sFCC_Count == 32)
                    {
                        m_nTicOpen = false;
                        string s3 = "'";
                        str = str + s3;
                    }

                    bDoByteDidFCB = false;
                }

                SendOut(str, true);
            }

            m_sFCB_Count = 0;
        }

        /// <summary>
        /// Emits a two-byte value as an offset line, tagged "O", in pass two. The first pass writes
        /// nothing.
        /// </summary>
        private void DoOffset(ushort w)
        {
            string str = "";
            // The line is labelled one below m_sCurrentAddress. Because the result is ushort, an
            // address of 0 wraps to 0xFFFF.
            ushort lineAddress = (ushort) (m_sCurrentAddress - 1);
            if (m_bPass2Flag != 0)
            {
                SendOut(CheckTick("'"), true);
                DoHexLineCommentOnNewLine();
                DoBeforeComments(lineAddress);
                SendOut("\r\n", true);
                hexValue = HexToAscii(lineAddress);

                str = str + BuildLineAddress(hexValue);
                str = str + BuildLineWordOrAddressValue(w);
                SendOut(str);
                // The value text already sent shows the raw word; this call adds the symbolic or
                // offset form, chosen by the tag.
                str = BuildLineWordOffsetOrAddress(lineAddress, w, "O");
                SendOut(str, true);

                DoAfterComments(lineAddress);
            }

            m_sFCB_Count = 0;
        }

        /// <summary>
        /// Same steps as DoOffset, but the value is formatted under the "W" tag.
        /// </summary>
        private void DoWord(ushort w)
        {
            string str = "";
            ushort lineAddress = (ushort) (m_sCurrentAddress - 1);
            if (m_bPass2Flag != 0)
            {
                SendOut(CheckTick("'"), true);
                DoHexLineCommentOnNewLine();
                DoBeforeComments(lineAddress);
                SendOut("\r\n", true);
                hexValue = HexToAscii(lineAddress);
                str = str + BuildLineAddress(hexValue);
                str = str + BuildLineWordOrAddressValue(w);
                SendOut(str);
                str = BuildLineWordOffsetOrAddress(lineAddress, w, "W");
                SendOut(str, true);
                DoAfterComments(lineAddress);
            }

            m_sFCB_Count = 0;
        }

        /// <summary>
        /// In pass two it prints the value as an address line under the "A" tag. In pass one it
        /// only registers the value as a symbol so pass two can print a name for it.
        /// </summary>
        private void DoAddress(ushort addressValue)
        {
            string str = "";
            ushort sCurrentAddressHex = (ushort) (m_sCurrentAddress - 1);
            if (m_bPass2Flag != 0)
            {
                SendOut(CheckTick("'"), true);
                DoHexLineCommentOnNewLine();
                DoBeforeComments(sCurrentAddressHex);
                SendOut("\r\n", true);
                hexValue = HexToAscii(sCurrentAddressHex);
                str = str + BuildLineAddress(hexValue);
                str = str + BuildLineWordOrAddressValue(addressValue);
                SendOut(str);
                str = BuildLineWordOffsetOrAddress(sCurrentAddressHex, addressValue, "A");
                SendOut(str, true);
                DoAfterComments(sCurrentAddressHex);
            }
            else
            {
                // The pass-one registration passes false; this is the only work DoAddress does
                // before pass two.
                PutSymbol(addressValue, false);
            }

            m_sFCB_Count = 0;
        }

        /// <summary>
        /// Emits one FCS string character in pass two, stripping bit 7. Characters are grouped into
        /// quoted lines of up to 32. currentFCSLine holds the text of the line being built
        /// alongside what is sent out.
        /// </summary>
        private void DoCharacter(byte c)
        {
            string str = "";
            // The mirror is cleared whenever no FCS line is in progress, in either pass.
            if (m_sFCS_Count == 0)
                currentFCSLine = "";
            bool hasSymbol = false;
            if (m_bPass2Flag != 0)
            {
                int symbolIndex;
                hasSymbol = GetSymbol(m_sCurrentAddress, out symbolIndex);
                // A mode change or a symbol resets the count, so the string restarts on a new line
                // at this address.
                if (m_nModeChng | hasSymbol)
                    m_sFCS_Count = 0;
                if (m_nModeChng | hasSymbol || m_sFCS_Count == 32)
                {
                    SendOut(CheckTick("'"), true);
                    DoHexLineCommentOnNewLine();
                    // The short-line after-comment uses sDoCharacterCurrentAddress, the start of
                    // the previous FCS line.
                    if (sDoCharacterCurrentAddress != 0xFFFF && m_sFCS_Count < 8 && m_sFCS_Count > 0)
                        DoAfterComments(sDoCharacterCurrentAddress);

                    m_sFCS_Count = 0;
                    hexValue = HexToAscii(m_sCurrentAddress);
                    sDoCharacterCurrentAddress = m_sCurrentAddress;
                    addressForCommentOnModeChange = m_sCurrentAddress;
                    DoBeforeComments(m_sCurrentAddress);
                    SendOut("\r\n", true);
                    str = BuildLineAddress(hexValue);
                    
                    currentFCSLine = str;

                    int width = m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue +
                                m_nSpaceAfterOperandValue;
                    str = str.PadRight(str.Length + width);

                    // The mirror gets the same blank padding as the text sent out, so both stay
                    // the same width.
                    currentFCSLine = currentFCSLine.PadRight(currentFCSLine.Length + width);
                    SendOut(str);
                
                    if (hasSymbol)
                    {
                        SetUsed(m_sCurrentAddress);
                        str = BuildLineSymbol();
                    }
                    else
                    {
                        str = "";
                        str = str.PadRight(OFFSET_MNEUMONIC - OFFSET_LABEL);
                    }


                    currentFCSLine = currentFCSLine + str;
                    string s2 = "FCS ";
                    // "FCS " already includes its separating space, so only the spacing and
                    // modifier widths are added after it.
                    s2 = s2.PadRight(s2.Length + m_nSpaceAfterMneumonic + m_nSpaceAfterModifier + m_nLenModifier);
                    str = str + s2;
                    currentFCSLine = currentFCSLine + s2;
                    // Bit 7 is masked off before printing, so 0xC1 prints as 'A'.
                    s2 = string.Format("'{0}", (char) (c & 0x7F));
                    str = str + s2;
                    currentFCSLine = currentFCSLine + s2;
                    m_nTicOpen = true;
                    m_sFCS_Count = 1;
                    m_sFCB_Count = 0;
                }
                else
                {
                    string s2 = string.Format("{0}", (char) (c & 0x7F));
                    str = str + s2;
                    currentFCSLine = currentFCSLine + s2;

                    m_sFCS_Count++;
                    // At 32 characters the quote is closed in both the output and the mirror, and
                    // the next character starts a new line.
                    if (m_sFCS_Count == 32)
                    {
                        m_nTicOpen = false;
                        string s3 = "'";
                        str = str + s3;
                        currentFCSLine = currentFCSLine + s3;
                    }
                }

                SendOut(str, true);
            }

            // The FCB count is cleared as in the other emitters, even outside pass two.
            m_sFCB_Count = 0;
        }
    }
}
