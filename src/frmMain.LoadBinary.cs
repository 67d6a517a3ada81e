/*
 * Turns an object file into the 65536-byte memory image that the disassembler works on, and seeds
 * its control and comment tables. LoadFileToMemoryArray is the entry point. DetermineFileFormat
 * either inspects the file (OS-9 module, S1/S9 text records, FLEX binary records or UniFLEX
 * executable) or, once a control file is loaded, reads the checked OS radio button; the user may
 * then be asked to switch OS, and the radio buttons, not the detected format, pick the loader.
 * Each loader fills m_memoryArray and sets m_memoryArrayFlags to 1 for every byte it writes, and
 * those flags are then folded into loadedRanges. The OS-9 loader shares os9ModuleHeaderData with
 * ExtractModules and pre-marks header fields through AddControl and AddComment; the UniFLEX loader
 * fills bfh, affh, the transfer symbol and aSyscallTable.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace DA68Sharp
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Scans the loaded bytes from offset 0 up to m_sCurrentAddress, which
        /// LoadOS9ModuleToMemoryArray leaves as the count of bytes read, and passes each module it
        /// finds to ExtractModuleName and WriteModuleToFile. os9ModuleHeaderData is overwritten
        /// during the scan, so afterwards it holds the last header examined rather than the first
        /// module's.
        /// </summary>
        void ExtractModules()
        {
            // curOffset is the start of the current module candidate, and hdrCnt is the position
            // inside its header; header bytes are read at curOffset + hdrCnt.
            UInt16 curOffset = 0;
            UInt16 hdrCnt = 0;
            // Set after a module is written so that the bottom of the loop jumps over the whole
            // module instead of stepping one byte.
            bool bFoundModule = false;
            while (curOffset < m_sCurrentAddress)
            {
                byte curByte;
                switch (hdrCnt)
                {
                    // Header bytes 0 and 1 must be the sync pair 0x87, 0xCD. A mismatch marks the
                    // header invalid and resets hdrCnt, so the bottom of the loop moves curOffset
                    // on by one byte to look for a header there.
                    case 0:
                        curByte = m_memoryArray[hdrCnt + curOffset];
                        if (curByte == 0x87)
                        {
                            os9ModuleHeaderData.bInvalidHeader = false;
                        }
                        else
                        {
                            os9ModuleHeaderData.bInvalidHeader = true;
                            hdrCnt = 0;
                        }
                        break;
                    case 1:
                        curByte = m_memoryArray[hdrCnt + curOffset];
                        if (curByte == 0xcd)
                        {
                            os9ModuleHeaderData.bInvalidHeader = false;
                        }
                        else
                        {
                            os9ModuleHeaderData.bInvalidHeader = true;
                            hdrCnt = 0;
                        }
                        break;
                    // Bytes 2-3 give the module size, high byte first and scaled by AM_PAGE2;
                    // bytes 4-5 give the name offset in the same way. These cases do not touch
                    // bInvalidHeader, so it keeps the false value set by the sync bytes.
                    case 2:
                        curByte = m_memoryArray[hdrCnt + curOffset];
                        os9ModuleHeaderData.nModuleSize = curByte * AM_PAGE2;
                        break;
                    case 3:
                        curByte = m_memoryArray[hdrCnt + curOffset];
                        os9ModuleHeaderData.nModuleSize += curByte;
                        break;
                    case 4:
                        curByte = m_memoryArray[hdrCnt + curOffset];
                        os9ModuleHeaderData.nModuleNameOffset = curByte * AM_PAGE2;
                        break;
                    case 5:
                        curByte = m_memoryArray[hdrCnt + curOffset];
                        os9ModuleHeaderData.nModuleNameOffset += curByte;
                        break;
                    // Reached once six header bytes have been read at this offset. A module size
                    // of zero writes nothing and leaves bFoundModule false.
                    default:
                        ExtractModuleName(curOffset, (UInt16)os9ModuleHeaderData.nModuleNameOffset);
                        if (os9ModuleHeaderData.nModuleSize > 0)
                        {
                            WriteModuleToFile(curOffset, (UInt16)os9ModuleHeaderData.nModuleSize, (UInt16)os9ModuleHeaderData.nModuleNameOffset);
                            bFoundModule = true;
                        }
                        break;
                }
                // While a header is being matched, hdrCnt advances and curOffset stays put; after
                // a mismatch only curOffset moves. Example: a stray byte at offset 0 followed by a
                // module at offset 1 is rejected at hdrCnt 0, curOffset becomes 1, and the next
                // pass finds 0x87 there.
                if (!bFoundModule)
                {
                    if (!os9ModuleHeaderData.bInvalidHeader)
                    {
                        hdrCnt = (UInt16)(hdrCnt + 1);
                    }
                    else
                    {
                        curOffset = (UInt16)(curOffset + 1);
                    }
                }
                else
                {
                    // After a write, scanning resumes just past the module. For example, a module
                    // of size 0x0120 found at offset 0 makes the next header be looked for at
                    // 0x0120.
                    hdrCnt = 0;
                    curOffset = (UInt16)(curOffset + os9ModuleHeaderData.nModuleSize);
                    bFoundModule = false;
                }
            }
        }

        /// <summary>
        /// Adds an entry to aCommentTable unless one already exists with the same address and the
        /// same first character of type. Only type[0] is stored and compared, so an empty type
        /// string raises an exception. The new ordinal is the table count before the add, for
        /// example 0 for the first comment. Every add sets m_nCommentChangesMade, which AddControl
        /// reads when enabling Save.
        /// </summary>
        void AddComment(string type, UInt16 address, string comment)
        {
            var newComment = new COMMENT_TABLE_ENTRY();
            var count = aCommentTable.Count;
            var alreadyAdded = false;
            for (var rv = 0; rv < count; rv++)
            {
                if (aCommentTable[rv].addr == address)
                {
                    if (aCommentTable[rv].type == type[0])
                    {
                        alreadyAdded = true;
                        break;
                    }
                }
            }
            if (!alreadyAdded)
            {
                newComment.strComment = comment;
                newComment.type = type[0];
                newComment.addr = address;
                newComment.ordinal = count;
                aCommentTable.Add(newComment);
                m_nCommentChangesMade = true;
            }
        }

        /// <summary>
        /// Fills aSyscallTable from m_cOperandFileName, a comma-separated text file with one system
        /// call per line. Each line holds an address, a call number and a parameter count, all
        /// parsed by AsciiToHex, followed by one colon-separated pair per parameter. The table is
        /// cleared first, so an unreadable file leaves it empty. Exceptions are swallowed, and rv
        /// is returned as true either way.
        /// </summary>
        bool LoadUniFLEXSystemCallOperands()
        {
            bool rv = true;
            aSyscallTable.Clear();
            try
            {
                string szLine;
                // The file is opened read-only with FileShare.Read, so other readers can keep it
                // open at the same time.
                System.IO.StreamReader file = new System.IO.StreamReader(System.IO.File.Open(m_cOperandFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read));
                if (file != null)
                {
                    while (!file.EndOfStream)
                    {
                        if ((szLine = file.ReadLine()) != null)
                        {
                            string[] lineValues = szLine.Split(new Char[] { ',' });
                            // Lines with fewer than three fields are skipped.
                            if (lineValues.Length > 2)
                            {
                                var newSyscall = new SYSCALL_INFO_ENTRY();
                                newSyscall.addr = AsciiToHex(lineValues[0]);
                                newSyscall.syscall = AsciiToHex(lineValues[1]);
                                var paramCount = AsciiToHex(lineValues[2]);
                                newSyscall.parameterCount = paramCount;
                                // valSegments has room for four parameters. A count above four
                                // indexes past it, and the outer catch then ends the load with
                                // only the earlier lines kept.
                                string[] valSegments = new string[4];
                                // Pairs are copied only when the line carries all of them. For
                                // example, "1A,2B,2,3:4,5:6" has five fields, more than 2 + 2, so
                                // both pairs are taken, while "1A,2B,2,3:4" copies none.
                                if (lineValues.Length > (2 + paramCount))
                                {
                                    for (int val = 0; val < paramCount; val++)
                                    {
                                        valSegments[val] = lineValues[3 + val];
                                    }
                                }
                                for (int idx = 0; idx < paramCount; idx++)
                                {
                                    // A missing segment becomes an empty string, which splits into
                                    // a single part and fails the length check, so that parameter
                                    // slot is left as constructed. The first half of a pair goes
                                    // to parameters and the second to parameterTypes.
                                    string[] typeAndLoc = (valSegments[idx] ?? "").Split(new Char[] { ':' });
                                    if (typeAndLoc.Length == 2)
                                    {
                                        newSyscall.parameters[idx] = AsciiToHex(typeAndLoc[0]);
                                        newSyscall.parameterTypes[idx] = AsciiToHex(typeAndLoc[1]);
                                    }
                                }
                                aSyscallTable.Add(newSyscall);
                            }
                        }
                    }
                }
                file.Close();
            }
            catch (Exception)
            {
            }
            return rv;
        }

        void LoadExpressions()
        {

        }

        /// <summary>
        /// Reads m_fpCmd byte by byte, storing every byte at consecutive addresses from 0 while
        /// decoding the leading header bytes into os9ModuleHeaderData. The caller must clear
        /// bInvalidHeader first, because the loop runs only while it is false. Returns false when
        /// more bytes were read than the header's module size, after offering to split the file
        /// with ExtractModules. Otherwise it adds control entries that display the header fields,
        /// the name string and the final three bytes as data.
        /// </summary>
        bool LoadOS9ModuleToMemoryArray()
        {
            var rv = true;
            // attrOfs is the offset of the current byte within the header, counted from 0.
            var attrOfs = 0;     // first byte
            byte curByte;
            // Once bLastByte is set, header decoding stops and the remaining bytes are only
            // stored.
            bool bLastByte = false;
            m_sCurrentAddress = 0;
            try
            {
                while (!os9ModuleHeaderData.bInvalidHeader)
                {
                    try
                    {
                        // ReadByte throws at end of stream. The catch turns that into the normal
                        // loop exit, leaving bInvalidHeader false if the sync bytes matched.
                        curByte = m_fpCmd.ReadByte();
                    }
                    catch (Exception)
                    {
                        break;
                    }

                    // Decoding covers at most offsets 0-17. Program modules stop after offset 12
                    // and device modules after offset 17 through bLastByte; any other type stops
                    // once attrOfs reaches 18.
                    if (!bLastByte && (attrOfs < 18))
                    {
                        switch (attrOfs)
                        {
                            case 0:
                                // A mismatch on either sync byte sets bInvalidHeader. The byte is
                                // still stored below, and the while condition then ends the load.
                                if (curByte != 0x87)
                                {
                                    os9ModuleHeaderData.bInvalidHeader = true;
                                }
                                break;
                            case 1:
                                if (curByte != 0xcd)
                                {
                                    os9ModuleHeaderData.bInvalidHeader = true;
                                }
                                break;
                            case 2:
                                // Offsets 2-3 form the module size and 4-5 the name offset, each
                                // high byte first and scaled by AM_PAGE2.
                                os9ModuleHeaderData.nModuleSize = curByte * AM_PAGE2;
                                break;
                            case 3:
                                os9ModuleHeaderData.nModuleSize += curByte;
                                break;
                            case 4:
                                os9ModuleHeaderData.nModuleNameOffset = curByte * AM_PAGE2;
                                break;
                            case 5:
                                os9ModuleHeaderData.nModuleNameOffset += curByte;
                                break;
                            // This type/language byte decides how offsets 9 to 17 are read. 0x11,
                            // 0x21 and 0xC1 take the program layout, any value whose high nibble
                            // is 0xF takes the device layout, and any other value stores nothing
                            // past offset 8.
                            case 6:
                                os9ModuleHeaderData.cModuleTypeLanguage = curByte;
                                break;
                            case 7:
                                os9ModuleHeaderData.cAttrRevLevel = curByte;
                                break;
                            case 8:
                                os9ModuleHeaderData.cHeaderCheck = curByte;
                                break;
                            case 9:
                                // Offsets 9-10 hold the execution offset for program modules, or
                                // the file manager name offset for device modules, both high byte
                                // first.
                                if (os9ModuleHeaderData.cModuleTypeLanguage == 0x11 || os9ModuleHeaderData.cModuleTypeLanguage == 0x21 || os9ModuleHeaderData.cModuleTypeLanguage == 0xc1)
                                {
                                    os9ModuleHeaderData.nExecutionOffset = curByte * AM_PAGE2;
                                }
                                else
                                {
                                    if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                    {
                                        os9ModuleHeaderData.nFileManagerNameOffset = curByte * AM_PAGE2;
                                    }
                                }
                                break;
                            case 10:
                                if (os9ModuleHeaderData.cModuleTypeLanguage == 0x11 || os9ModuleHeaderData.cModuleTypeLanguage == 0x21 || os9ModuleHeaderData.cModuleTypeLanguage == 0xc1)
                                {
                                    os9ModuleHeaderData.nExecutionOffset += curByte;
                                }
                                else
                                {
                                    if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                    {
                                        os9ModuleHeaderData.nFileManagerNameOffset += curByte;
                                    }
                                }
                                break;
                            case 11:
                                if (os9ModuleHeaderData.cModuleTypeLanguage == 0x11 || os9ModuleHeaderData.cModuleTypeLanguage == 0x21 || os9ModuleHeaderData.cModuleTypeLanguage == 0xc1)
                                {
                                    // Offsets 11-12 give the permanent storage size for program
                                    // modules, with the high byte scaled by 16 * 16; bytes 0x01,
                                    // 0x20 give 0x0120. Device modules read the driver name offset
                                    // here instead.
                                    os9ModuleHeaderData.nPermanentStorageSize = (16 * 16) * curByte;
                                }
                                else
                                {
                                    if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                    {
                                        os9ModuleHeaderData.nDeviceDriverNameOffset = curByte * AM_PAGE2;
                                    }
                                }
                                break;
                            case 12:
                                if (os9ModuleHeaderData.cModuleTypeLanguage == 0x11 || os9ModuleHeaderData.cModuleTypeLanguage == 0x21 || os9ModuleHeaderData.cModuleTypeLanguage == 0xc1)
                                {
                                    os9ModuleHeaderData.nPermanentStorageSize += curByte;
                                    bLastByte = true;               // this is the last flag set so allow the
                                                                    //program to fall through to load to memory IF a valid header was loaded for Program Module Types
                                }
                                else
                                {
                                    if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                    {
                                        os9ModuleHeaderData.nDeviceDriverNameOffset += curByte;
                                    }
                                }
                                break;
                            case 13:
                                // Offsets 13 to 17 are decoded only for the device layout. Program
                                // modules never reach them, because bLastByte was set at offset
                                // 12.
                                if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                {
                                    os9ModuleHeaderData.cModeCapabilities = curByte;
                                }
                                break;
                            case 14:
                                if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                {
                                    // Offsets 14-16 form a three-byte controller address, most
                                    // significant byte first. The first byte is scaled by AM_PAGE2
                                    // twice and the second once.
                                    os9ModuleHeaderData.nDeviceControllerAddress = AM_PAGE2 * AM_PAGE2 * curByte;
                                }
                                break;
                            case 15:
                                if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                {
                                    os9ModuleHeaderData.nDeviceControllerAddress += AM_PAGE2 * curByte;
                                }
                                break;
                            case 16:
                                if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                {
                                    os9ModuleHeaderData.nDeviceControllerAddress += curByte;
                                }
                                break;

                            case 17:
                                if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                                {
                                    os9ModuleHeaderData.cNumberOfInitializationTableBytes = curByte;
                                    bLastByte = true;               // this is the last flag set so allow the
                                                                    //program to fall through to load to memory IF a valid header was loaded for Device Driver Module Type
                                }
                                break;
                            default:
                                os9ModuleHeaderData.bInvalidHeader = true;
                                break;
                        }
                        attrOfs++;
                    }

                    // Every byte read, header included, is written at m_sCurrentAddress starting
                    // from 0 and flagged as loaded. After the loop, m_sCurrentAddress therefore
                    // equals the number of bytes stored.
                    m_memoryArray[m_sCurrentAddress] = curByte;
                    m_memoryArrayFlags[m_sCurrentAddress] = 1;
                    m_sCurrentAddress++;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error loading OS9 file");
            }

            // The file is read to its end, so a byte count above nModuleSize means data follows
            // the first module; a size of 0x0100 with 0x0180 bytes read triggers this. rv false
            // suppresses the control entries below, and ExtractModules reuses the bytes already in
            // memory.
            if (os9ModuleHeaderData.nModuleSize < m_sCurrentAddress)
            {
                rv = false;
                var result = MessageBox.Show(this, "This file has multiple modules in it. The disassembler\r\n" +
                        "can only disassemble one module at a time.\r\n\r\n" +
                        "Would you like to extract the modules to separate files?", "Multiple Modules Warning", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    ExtractModules();
                }
            }

            if (rv == true)
            {
                // automagically add control entries to dump the rest of the file.
                string hexCrc = HexToAscii((ushort)(os9ModuleHeaderData.nModuleSize - 3));
                // hexCrc is the module size less three, so a size of 0x0100 gives "00FD" and the
                // final three bytes get an E entry at the end. The fixed addresses follow the
                // header layout decoded above: 0000-0001 the sync bytes, 0002 and 0004 the size
                // and name-offset words, 0006 the type byte and 0009 the word at offsets 9-10.
                AddControl("0000", "H");           // add sync bytes as hex
                AddControl("0001", "H");
                AddControl("0002", "A");           // make this entry an address
                AddControl("0004", "A");           // make this entry an address
                AddControl("0006", "H");
                AddControl("0009", "A");           // make this entry a memory address
                // The name offset from header bytes 4-5 is used directly as a memory address,
                // which works because the module was loaded at address 0.
                string os9NameAddy = HexToAscii((ushort)os9ModuleHeaderData.nModuleNameOffset);
                AddControl(os9NameAddy, "C");          // force ascii here.
                // if a Program Module Type is the only one in this file
                // add instructions to display the jump commands that start the 
                // program and the free memory size required
                if (os9ModuleHeaderData.cModuleTypeLanguage == 0x11 || os9ModuleHeaderData.cModuleTypeLanguage == 0x21 || os9ModuleHeaderData.cModuleTypeLanguage == 0xc1)
                {
                    // Program modules get their storage-size word at 000B and their execution
                    // offset marked with mode I.
                    AddControl("000B", "W");
                    string os9ExecutionEntry = HexToAscii((ushort)os9ModuleHeaderData.nExecutionOffset);
                    AddControl(os9ExecutionEntry, "I");
                }

                // if a Device Driver Module Type is the only one in this file
                // add address pointers
                if ((os9ModuleHeaderData.cModuleTypeLanguage & 0xf0) == 0xf0)
                {
                    // Device modules redo 0009 as an address; AddControl updates the existing row
                    // rather than adding a second one. The header bytes from 000B to 0012 get
                    // address, hex, byte and word modes, and both name offsets are forced to C,
                    // the same mode used for the module name.
                    AddControl("0009", "A");
                    AddComment("E", 9, "File Manager Name String relative address");
                    AddControl("000B", "A");
                    AddComment("E", OFFSET_5_BIT, "Device driver name string relative address");
                    AddControl("000D", "H");
                    AddControl("000E", "B");
                    AddControl("000F", "W");
                    AddControl("0011", "H");
                    AddControl("0012", "B");
                    string osFileMgrAddr = HexToAscii((ushort)os9ModuleHeaderData.nFileManagerNameOffset);
                    AddControl(osFileMgrAddr, "C");
                    string osDevDrvrAddr = HexToAscii((ushort)os9ModuleHeaderData.nDeviceDriverNameOffset);
                    AddControl(osDevDrvrAddr, "C");
                }
                AddControl(hexCrc, "E"); // convert checkSum to hex and enter control info
            }
            return rv;
        }

        /// <summary>
        /// Decodes a UniFLEX binary header from the current position of m_fpCmd into bfh (and into
        /// affh for absolute files) and registers the transfer address as a symbol. It then copies
        /// the bytes that follow into memory and puts the rest of the file into binaryFileComment.
        /// Returns true as soon as the first byte has its 0x02 bit set, even if the file is too
        /// short for the rest of the header and nothing is loaded.
        /// </summary>
        bool LoadUniFLEXModuleToMemoryArray()
        {
            bool rv = false;
            if (m_fpCmd.BaseStream.Position < m_fpCmd.BaseStream.Length)
            {
                bfh.bhhdr = m_fpCmd.ReadByte();
                if ((bfh.bhhdr & 2) == 2)
                {
                    rv = true;
                    byte[] tmpBuf = new byte[4];
                    // After the first byte the header is 23 bytes: one descriptor byte, eight
                    // words, a four-byte field and one more word. This check therefore requires
                    // more than 24 bytes to remain. Each word is built high byte first, so 0x12,
                    // 0x34 gives 0x1234.
                    if (m_fpCmd.BaseStream.Position < (m_fpCmd.BaseStream.Length - 24))
                    {
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        bfh.bhdes = tmpBuf[0];
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhtxt = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhdat = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhbss = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhrls = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhxfr = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhstk = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhsym = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhcom = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        tmpBuf[2] = m_fpCmd.ReadByte();
                        tmpBuf[3] = m_fpCmd.ReadByte();
                        // bhspr is read as four bytes but stored in a ushort, so in the default
                        // unchecked context only its low 16 bits survive; 00 01 02 03 keeps
                        // 0x0203.
                        bfh.bhspr = (ushort)((tmpBuf[0] * 0x01000000) + (tmpBuf[1] * 0x010000) + (tmpBuf[2] * 0x0100) + tmpBuf[3]);
                        tmpBuf[0] = m_fpCmd.ReadByte();
                        tmpBuf[1] = m_fpCmd.ReadByte();
                        bfh.bhsrn = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);

                        // The transfer address becomes a used, user-defined symbol. If the symbol
                        // has no name, it is named L plus four hex digits, so 0x0100 becomes
                        // L0100.
                        m_sXferAddress = bfh.bhxfr;
                        m_nTransferAddressIsLoaded = true;

                        PutSymbol(m_sXferAddress);
                        var index = 0;
                        GetSymbol(m_sXferAddress, out index);
                        aSymbolTable[index].bUsed = true;
                        aSymbolTable[index].bUserDefined = true;
                        if (aSymbolTable[index].szName == "")
                        {
                            aSymbolTable[index].szName = string.Format("L{0}", m_sXferAddress.ToString("X4"));
                        }
                        // Data loads at 0 unless the descriptor's 0x02 bit is set. In that case
                        // two extra words are read into absct and absad, and absad becomes the
                        // load address.
                        m_sCurrentAddress = 0;
                        if ((bfh.bhdes & 2) == 2)
                        {
                            tmpBuf[0] = m_fpCmd.ReadByte();
                            tmpBuf[1] = m_fpCmd.ReadByte();
                            affh.absct = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                            tmpBuf[0] = m_fpCmd.ReadByte();
                            tmpBuf[1] = m_fpCmd.ReadByte();
                            affh.absad = (ushort)((tmpBuf[0] * 0x0100) + tmpBuf[1]);
                            m_sCurrentAddress = affh.absad;
                        }
                        // byteCount is everything from here to the end of the file except the last
                        // bhcom bytes. A 0x200-byte absolute file with data starting at 0x1C and
                        // bhcom 0x10 loads 0x1D4 bytes, and the last 0x10 bytes become the
                        // comment.
                        long startPosn = m_fpCmd.BaseStream.Position;
                        m_fpCmd.BaseStream.Seek(0, SeekOrigin.End);
                        long endPosn = m_fpCmd.BaseStream.Position;
                        m_fpCmd.BaseStream.Seek(startPosn, SeekOrigin.Begin);
                        long byteCount = (endPosn - bfh.bhcom) - startPosn;
                        int cnt = 0;
                        // handle absolute loading
                        do
                        {
                            // The do-while stores at least one byte even when byteCount is zero or
                            // negative. It then stops after byteCount bytes or at end of file.
                            m_memoryArray[m_sCurrentAddress] = m_fpCmd.ReadByte();
                            m_memoryArrayFlags[m_sCurrentAddress] = 1;
                            m_sCurrentAddress++;
                            cnt++;
                        } while ((m_fpCmd.BaseStream.Position < m_fpCmd.BaseStream.Length) && (cnt < byteCount));
                        // handle comment
                        binaryFileComment = "";
                        byte[] commentBuffer = new byte[1];
                        do
                        {
                            // Each trailing byte is appended to binaryFileComment as one
                            // character, with zero bytes dropped.
                            if (m_fpCmd.BaseStream.Position < m_fpCmd.BaseStream.Length)
                            {
                                commentBuffer[0] = m_fpCmd.ReadByte();
                                if (commentBuffer[0] != 0)
                                {
                                    binaryFileComment += ((char)commentBuffer[0]).ToString();
                                }
                            }
                        } while (m_fpCmd.BaseStream.Position < m_fpCmd.BaseStream.Length);
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Returns the format to load the command file as. Before a control file is loaded, it
        /// opens m_cCmdPathName itself and tests in order: the OS-9 sync pair, a run of S1/S9 text
        /// records reaching end of file, the FLEX binary record probe, and finally a first byte of
        /// 0x02 or 0x04 for UniFLEX. After a control file is loaded, it maps the checked OS radio
        /// button instead.
        /// </summary>
        FILE_FORMAT DetermineFileFormat()
        {
            FILE_FORMAT rv = FILE_FORMAT.unknown;
            if (controlFileLoaded == false)
            {
                // Any reader held in the field is closed first. The using block below declares its
                // own local m_fpCmd, which hides the field, so the field is null when this method
                // returns on this path.
                if (m_fpCmd != null)
                {
                    m_fpCmd.Close();
                    m_fpCmd = null;
                }

                using (System.IO.BinaryReader m_fpCmd = new System.IO.BinaryReader(System.IO.File.Open(m_cCmdPathName, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite)))
                {
                    byte[] tmpBuf = new byte[32];
                    byte[] tmp = new byte[1024];
                    byte[] numChars = new byte[2];
                    byte recordByteCount;
                    var val = m_fpCmd.Read(tmpBuf, 0, 2);
                    // A file shorter than two bytes fails this check, and the result stays
                    // unknown.
                    if (val == 2)
                    {
                        // These are the same two sync bytes that the OS-9 loader checks at header
                        // offsets 0 and 1.
                        if ((tmpBuf[0] == 0x87) && (tmpBuf[1] == 0xcd))
                        {
                            rv = FILE_FORMAT.os9;
                        }
                        else
                        {
                            // Each pass consumes one text record: two hex count characters, then
                            // count * 2 characters of address, data and checksum, then any CR/LF,
                            // and finally the first two bytes of the next record into tmpBuf.
                            // "S113" skips 0x13 * 2 = 38 characters. The loop ends at the first
                            // record that is not S1 or S9.
                            while ((tmpBuf[0] == 0x53) && (tmpBuf[1] == 0x31 || tmpBuf[1] == 0x39))
                            {
                                val = m_fpCmd.Read(numChars, 0, 2);
                                recordByteCount = (byte)AsciiToHex(System.Text.Encoding.Default.GetString(numChars));
                                val = m_fpCmd.Read(tmp, 0, recordByteCount * 2);
                                val = m_fpCmd.Read(tmpBuf, 0, 1);
                                // CR and LF bytes between records are skipped. A read that returns
                                // nothing ends the scan with the position at end of file, so the
                                // S19 test below passes.
                                while ((tmpBuf[0] == 0x0d) || (tmpBuf[0] == 0x0a))
                                {
                                    val = m_fpCmd.Read(tmpBuf, 0, 1);
                                    if (val == 0)
                                    {
                                        break;
                                    }
                                }
                                if (val == 0)
                                {
                                    break;
                                }
                                val = m_fpCmd.Read(tmpBuf, 1, 1);
                            }
                            // A file is taken as S19 only if it was consumed exactly to its end. A
                            // file just two bytes long that is not OS-9 also matches here, because
                            // nothing after the first read is consumed.
                            if (m_fpCmd.BaseStream.Length == m_fpCmd.BaseStream.Position)
                            {
                                rv = FILE_FORMAT.flexS19;
                            }
                            else
                            {
                                // Probes for a FLEX binary. 0x02 starts a data record (02, address
                                // high, address low, count, data) and 0x16 a transfer record (16,
                                // address high, address low). Any other byte, such as padding, is
                                // skipped one at a time. A read that gets nothing is the end of the
                                // file and ends the probe.
                                var bytesRead = 2;
                                // After this read, tmpBuf[0..3] holds the file's first four bytes.
                                // bytesRead assumes only the first two were consumed before the
                                // probe, so comparing it with the stream position later shows
                                // whether the S19 loop read further.
                                val = m_fpCmd.Read(tmpBuf, 2, 2);
                                bytesRead += val;
                                {
                                    if (val == 2)
                                    {
                                        // The probe stops one byte short of the end or when a read
                                        // returns nothing. If no branch sets flexSTX, rv stays
                                        // unknown and the UniFLEX test runs.
                                        while ((m_fpCmd.BaseStream.Position != (m_fpCmd.BaseStream.Length - 1)) && (val > 0))
                                        {
                                            if (tmpBuf[0] == 0x02 || tmpBuf[0] == 0x16)
                                            {
                                                if (tmpBuf[0] == 0x02)
                                                {
                                                    // tmpBuf[3] is the data count. After that many bytes
                                                    // are skipped, the next four bytes are read as the
                                                    // following record's header.
                                                    var size = tmpBuf[3];
                                                    if (size > 0)
                                                    {
                                                        val = m_fpCmd.Read(tmp, 0, size);
                                                        bytesRead += val;
                                                        if (val != size)
                                                        {
                                                            // premature EOF with contents
                                                            break;
                                                        }
                                                        val = m_fpCmd.Read(tmpBuf, 0, 4);
                                                        bytesRead += val;
                                                        // Fewer than three bytes means the file ended right
                                                        // after this record. It counts as flexSTX only when
                                                        // bytesRead matches the position, that is, when the
                                                        // S19 loop read nothing beyond the first two bytes.
                                                        if (val < 3)
                                                        {
                                                            // premature EOF with 05 xx xx ff
                                                            if (bytesRead != m_fpCmd.BaseStream.Position)
                                                            {
                                                                // if there is more file left and 
                                                                // and premature EOF is not the cause
                                                                // assume it is not flexSTX
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                rv = FILE_FORMAT.flexSTX;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // For a zero-count record, one byte is read into
                                                        // tmpBuf[0] and examined as the next record type,
                                                        // while tmpBuf[1..3] keep their old values.
                                                        val = m_fpCmd.Read(tmpBuf, 0, 1);
                                                        bytesRead += val;
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    // A transfer record is three bytes long, so
                                                    // tmpBuf[3] already holds the byte after it. Four
                                                    // more bytes are read as the next header. Fewer than
                                                    // three, or a first byte that is neither 0x02 nor
                                                    // 0x16, settles the file as flexSTX.
                                                    val = m_fpCmd.Read(tmpBuf, 0, 4);
                                                    bytesRead += val;
                                                    if (val < 3)
                                                    {
                                                        // premature EOF with 16 xx xx ff
                                                        rv = FILE_FORMAT.flexSTX;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (tmpBuf[0] != 0x02 && tmpBuf[0] != 0x16)
                                                        {
                                                            // not fex, but there is more file left
                                                            rv = FILE_FORMAT.flexSTX;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                val = m_fpCmd.Read(tmpBuf, 0, 1);
                                                bytesRead += val;
                                                // When the byte just read is a record type, the
                                                // three bytes after it are read into tmpBuf[1..3] so
                                                // the next pass sees a full header.
                                                if ((tmpBuf[0] == 0x02) || (tmpBuf[0] == 0x16))
                                                {
                                                    val = m_fpCmd.Read(tmpBuf, 1, 3);
                                                    bytesRead += val;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (rv == FILE_FORMAT.unknown)
                            {

                                {
                                    // The UniFLEX test rereads the first byte from the start of
                                    // the file. 0x02 is also the FLEX data record type, so a file
                                    // starting with 0x02 that the FLEX probe left undecided is
                                    // reported as UniFLEX.
                                    m_fpCmd.BaseStream.Seek(0, SeekOrigin.Begin);
                                    val = m_fpCmd.Read(tmpBuf, 0, 1);
                                    if (val == 1)
                                    {
                                        if ((tmpBuf[0] == 0x02) || (tmpBuf[0] == 0x04))
                                        {
                                            rv = FILE_FORMAT.uniflex;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With a control file loaded, the content is not examined; unknown results if none
                // of these four buttons is checked.
                if (radioButtonNoOS.Checked)
                {
                    rv = FILE_FORMAT.flexS19;
                }
                else if (radioButtonFLEXOS.Checked)
                {
                    rv = FILE_FORMAT.flexSTX;
                }
                else if (radioButtonOS9Module.Checked)
                {
                    rv = FILE_FORMAT.os9;
                }
                else if (radioButtonUniFLEXFile.Checked)
                {
                    rv = FILE_FORMAT.uniflex;
                }
            }
            return rv;
        }

        /// <summary>
        /// Returns true whenever the format is recognised, even if the chosen loader then fails.
        /// bGoodLoad only controls m_binFileLoaded and the reset of m_sCurrentAddress, and
        /// fileIsLoaded receives the same value as the return.
        /// </summary>
        bool LoadFileToMemoryArray()
        {
            //
            //      Opens the object  file, and reads the contents into the memory image
            //      array for subsequent processing.  
            //

            FILE_FORMAT detectedFileFormat;
            var rv = true;
            detectedFileFormat = DetermineFileFormat();
            // When the detected format differs from the checked OS button, the user is asked
            // whether to switch. Cancel sets a per-format flag that suppresses the question for
            // the session, and Yes for OS-9 or UniFLEX also checks the 6809 button. Answering No
            // keeps the current button, which still decides the loader below.
            switch (detectedFileFormat)
            {
                case FILE_FORMAT.flexS19:
                case FILE_FORMAT.flexSTX:
                    if (!radioButtonFLEXOS.Checked)
                    {
                        if (!doNotAskAgainFLEX)
                        {
                            var response = MessageBox.Show("This file may be a FLEX OS command file. Would you like to " +
                                "change the operating system to FLEX OS? Yes to change, No to not change, Cancel to not show " +
                                "this again for this session", "File Format Detected", MessageBoxButtons.YesNoCancel);
                            if (response == DialogResult.Yes)
                            {
                                radioButtonFLEXOS.Checked = true;
                            }
                            else if (response == DialogResult.Cancel)
                            {
                                doNotAskAgainFLEX = true;
                            }
                        }
                    }
                    break;
                case FILE_FORMAT.os9:
                    if (!radioButtonOS9Module.Checked)
                    {
                        if (!doNotAskAgainOS9)
                        {
                            var response = MessageBox.Show("This file may be an OS-9 module file. Would you like to " +
                                "change the operating system to OS-9? Yes to change, No to not change, Cancel to not show " +
                                "this again for this session", "File Format Detected", MessageBoxButtons.YesNoCancel);
                            if (response == DialogResult.Yes)
                            {
                                radioButtonOS9Module.Checked = true;
                                radioButton6809.Checked = true;
                            }
                            else if (response == DialogResult.Cancel)
                            {
                                doNotAskAgainOS9 = true;
                            }
                        }
                    }
                    break;
                case FILE_FORMAT.uniflex:
                    if(!radioButtonUniFLEXFile.Checked)
                    {
                        if (!doNotAskAgainUniFLEX)
                        {
                            var response = MessageBox.Show("This file may be a UniFLEX executable file. Would you like " +
                                "to change the operating system to UniFLEX? Yes to change, No to not change, Cancel to not show " +
                                "this again for this session", "File Format Detected", MessageBoxButtons.YesNoCancel);
                            if (response == DialogResult.Yes)
                            {
                                radioButtonUniFLEXFile.Checked = true;
                                radioButton6809.Checked = true;
                            }
                            else if (response == DialogResult.Cancel)
                            {
                                doNotAskAgainUniFLEX = true;
                            }
                        }
                    }
                    break;
            }

            // See if the file can be loaded
            if (detectedFileFormat != FILE_FORMAT.unknown)
            {

                // The field reader, if any, is closed and the file is reopened from the start. The
                // loaders read through the field, and the using block disposes it when loading
                // ends.
                if (m_fpCmd != null)
                {
                    m_fpCmd.Close();
                    m_fpCmd = null;
                }
                using (m_fpCmd = new System.IO.BinaryReader(System.IO.File.Open(m_cCmdPathName, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite)))
                {
                    // Clear the emulated memory

                    for (var i = 0; i < 65536; i++)
                    {
                        m_memoryArray[i] = 0;
                        m_memoryArrayFlags[i] = 0;
                    }

                    // Clear the transfer address variables
                    m_nTransferAddressIsLoaded = false;         // this value is set to true by the TFR address
                    // Together with m_nTransferAddressIsLoaded being false, this marks that there
                    // is no transfer address until a loader sets both.
                    m_sXferAddress = 0xffff;                    // pre load to xfer address ffff

                    // Clear the OS9 Type language header
                    os9ModuleHeaderData.nModuleSize = 0;
                    os9ModuleHeaderData.nModuleNameOffset = 0;
                    os9ModuleHeaderData.nExecutionOffset = 0;
                    os9ModuleHeaderData.nPermanentStorageSize = 0;
                    os9ModuleHeaderData.cModuleTypeLanguage = 0;
                    os9ModuleHeaderData.cAttrRevLevel = 0;
                    os9ModuleHeaderData.cHeaderCheck = 0;
                    // This must be false before the OS-9 loader runs, since that loader reads only
                    // while the flag stays false.
                    os9ModuleHeaderData.bInvalidHeader = false;

                    bool bGoodLoad = false;
                    // Load the file
                    if (radioButtonOS9Module.Checked)
                    {
                        // Returns false for a file holding several modules, so m_binFileLoaded
                        // stays unset in that case.
                        bGoodLoad = LoadOS9ModuleToMemoryArray();
                    }
                    else if (radioButtonUniFLEXFile.Checked)
                    {
                        if (LoadUniFLEXModuleToMemoryArray())
                        {
                            bGoodLoad = true;
                            // The system call operand table is loaded only after a UniFLEX header
                            // has been accepted.
                            LoadUniFLEXSystemCallOperands();
                        }
                        else
                        {
                            MessageBox.Show("Unable to load UniFLEX binary file");
                        }
                    }
                    else
                    {
                        try
                        {
                            // Only the EndOfStreamException from ReadByte counts as a clean end.
                            // ReadBytes returns a short array at end of file, so a record cut off
                            // inside its address or count fails with an index exception, and
                            // bGoodLoad becomes false.
                            bGoodLoad = true;       // prefill as good load
                            byte byteCmd;
                            while (true)
                            {
                                byteCmd = m_fpCmd.ReadByte();

                                switch (byteCmd)
                                {
                                    // A FLEX data record has two address bytes, high byte first, a
                                    // one-byte count, then that many data bytes; a count of 3
                                    // stores three bytes starting at the address. Indexing is done
                                    // in int, so a record running past the end of m_memoryArray
                                    // throws and the load counts as failed.
                                    case 2:
                                        // load binary file sequence
                                        nFileType = FILE_TYPE.STX;

                                        byte[] loadAddr = m_fpCmd.ReadBytes(2);
                                        m_sCurrentAddress = (UInt16)((UInt16)(loadAddr[0] * AM_PAGE2) + loadAddr[1]);                // note: all addresses are always 16bits here.
                                        byte[] numBytes = m_fpCmd.ReadBytes(1);

                                        Int32 cnt;
                                        for (cnt = 0; cnt < numBytes[0]; cnt++)
                                        {
                                            byteCmd = m_fpCmd.ReadByte();
                                            m_memoryArray[m_sCurrentAddress + cnt] = byteCmd;
                                            m_memoryArrayFlags[m_sCurrentAddress + cnt] = 1;
                                        }
                                        break;

                                    // This record works like type 2, but the count is two bytes,
                                    // high byte first.
                                    case 3:
                                        // .asm File data is completely different 

                                        nFileType = FILE_TYPE.STX;

                                        byte[] dataHold = m_fpCmd.ReadBytes(2);
                                        m_sCurrentAddress = (UInt16)((UInt16)(dataHold[0] * AM_PAGE2) + dataHold[1]);

                                        byte[] cntHold = m_fpCmd.ReadBytes(2);
                                        UInt16 byteCnt = (UInt16)((UInt16)(cntHold[0] * AM_PAGE2) + cntHold[1]);

                                        UInt16 dataCnt;
                                        for (dataCnt = 0; dataCnt < byteCnt; dataCnt++)
                                        {
                                            byteCmd = m_fpCmd.ReadByte();
                                            m_memoryArray[m_sCurrentAddress + dataCnt] = byteCmd;
                                            m_memoryArrayFlags[m_sCurrentAddress + dataCnt] = 1;
                                        }
                                        break;
                                    // The transfer address is registered through PutSymbol, and a
                                    // later 0x16 record overwrites an earlier one.
                                    case 22:
                                        // 0x16 is the transfer address in FLEX
                                        byte[] addrBytes = m_fpCmd.ReadBytes(2);
                                        m_sXferAddress = (UInt16)((addrBytes[0] * AM_PAGE2) + addrBytes[1]);

                                        PutSymbol(m_sXferAddress);

                                        m_nTransferAddressIsLoaded = true;
                                        break;
                                    // S records are ASCII hex, and the count includes the two
                                    // address bytes and one checksum byte, hence the - 3; a count
                                    // of "13" (0x13 = 19) carries 16 data bytes. The checksum pair
                                    // and the line ending are left unread. No hex digit, CR or LF
                                    // equals 0x02, 0x03, 0x16 or 'S', so the outer switch ignores
                                    // them.
                                    case 0x53: // S
                                        nFileType = FILE_TYPE.S19;
                                        byteCmd = m_fpCmd.ReadByte();

                                        switch (byteCmd)
                                        {
                                            case 0x31: // 1
                                                byte[] byteCount = m_fpCmd.ReadBytes(2);
                                                byte[] loadAddress = m_fpCmd.ReadBytes(4);
                                                Int32 nByteCount = AsciiToHex(byteCount, 2);
                                                Int32 nLoadAddress = AsciiToHex(loadAddress, 4);

                                                Int32 numDataBytes = nByteCount - 3;

                                                m_sCurrentAddress = (UInt16)nLoadAddress;
                                                Int32 ii;
                                                for (ii = 0; ii < numDataBytes; ii++)
                                                {
                                                    byte[] actualByte = m_fpCmd.ReadBytes(2);
                                                    m_memoryArray[m_sCurrentAddress + ii] = (byte)AsciiToHex(actualByte, 2);
                                                    m_memoryArrayFlags[m_sCurrentAddress + ii] = 1;
                                                }
                                                break;
                                            // S9 is read like S1 but also makes its address the
                                            // transfer address. With a count of "03", no data is
                                            // loaded and only the address is used.
                                            case 0x39: // 9
                                                byte[] byteCount2 = m_fpCmd.ReadBytes(2);
                                                byte[] loadAddress2 = m_fpCmd.ReadBytes(4);
                                                Int32 nByteCount2 = AsciiToHex(byteCount2, 2);
                                                Int32 nLoadAddress2 = AsciiToHex(loadAddress2, 4);

                                                Int32 numBytes2 = nByteCount2 - 3;

                                                m_sCurrentAddress = (UInt16)nLoadAddress2;
                                                Int32 a;
                                                for (a = 0; a < numBytes2; a++)
                                                {
                                                    byte[] actualByte = m_fpCmd.ReadBytes(2);
                                                    m_memoryArray[m_sCurrentAddress + a] = (byte)AsciiToHex(actualByte, 2);
                                                    m_memoryArrayFlags[m_sCurrentAddress + a] = 1;
                                                }
                                                m_sXferAddress = m_sCurrentAddress;
                                                m_nTransferAddressIsLoaded = true;
                                                break;
                                            default:
                                                // do nothing
                                                break;
                                        }
                                        break;
                                    default:
                                        // ignore unknown commands
                                        break;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            bGoodLoad = e is EndOfStreamException;
                        }
                    }
                    if (bGoodLoad)
                    {
                        // The loaders used m_sCurrentAddress as a write cursor, so it is reset to
                        // 0 after a good load.
                        m_sCurrentAddress = 0;
                        m_binFileLoaded = true;
                    }
                }
            }
            else
            {
                // An unknown format clears the controls list and disables Save, so no control
                // entries remain for a file that could not be read.
                MessageBox.Show("Unknown File Format - cannot proceed.");
                controlFileLoaded = false;
                listViewControls.Items.Clear();
                buttonSave.Enabled = false;
                rv = false;
            }
            // setup loaded ranges array
            bool getAddrs = false;
            // Rebuilds loadedRanges as runs of consecutive flagged addresses: a 1 after a 0 opens
            // a range, and a 0 closes it at the address before. Flags set at 0x1000-0x10FF and at
            // 0x2000 give {0x1000, 0x10FF} and {0x2000, 0x2000}.
            loadedRanges.Clear();
            for (var i = 0; i < 65536; i++)
            {
                switch(m_memoryArrayFlags[i])
                {
                    case 0:
                        if (getAddrs)
                        {
                            getAddrs = false;
                            loadedRanges[loadedRanges.Count - 1].end = (UInt16)(i - 1);
                        }
                        break;
                    case 1:
                        if (!getAddrs)
                        {
                            getAddrs = true;
                            LOADEDRANGE lr = new LOADEDRANGE();
                            lr.start = (UInt16)i;
                            loadedRanges.Add(lr);
                        }
                        break;
                    default:
                        // they shouldn't even be there in debug
                        break;
                }
            }
            // A run that reaches $FFFF ends with the address space.
            if (getAddrs)
            {
                loadedRanges[loadedRanges.Count - 1].end = 0xFFFF;
            }
            fileIsLoaded = rv;
            return rv;
        }

        /// <summary>
        /// Always returns four uppercase hex digits, so 0x1A gives "001A". AddControl relies on
        /// this fixed width when it validates addresses.
        /// </summary>
        string HexToAscii(UInt16 val)
        {
            return string.Format("{0}", val.ToString("X04"));
        }

        /// <summary>
        /// Returns two uppercase hex digits, so 0x0F gives "0F".
        /// </summary>
        string HexToAscii(byte val)
        {
            return string.Format("{0}", val.ToString("X02"));
        }

        /// <summary>
        /// Adds or updates a row in listViewControls keyed by a four-digit hex address. Column 1
        /// holds szMode, and columns 2 and 3 hold offsetFrom and N or P for the sign, both blank
        /// when offsetFrom is null. A row whose address matches, ignoring case, is overwritten in
        /// place; otherwise a new row is appended while m_ctl_count is below CTL_SIZE. Only the
        /// append path calls BuildControlTable and sets m_nControlChangesMade.
        /// </summary>
        void AddControl(string cAddress, string szMode, string offsetFrom = null, bool negativeOffset = false)
        {
            // An empty or blank address is rejected with the same message as a malformed one.
            if (cAddress.Trim().Length > 0)
            {
                UInt16 address = AsciiToHex(cAddress.ToUpper());
                // The round trip through AsciiToHex and HexToAscii accepts only exactly four hex
                // digits, because HexToAscii always yields four. "000B" passes, while "B" comes
                // back as "000B" and is rejected as invalid.
                if (HexToAscii(address).ToUpper() != cAddress.Trim().ToUpper())
                {
                    System.Windows.Forms.MessageBox.Show("Invalid Address specified");
                }
                else
                {
                    bool bControlUpdated = false;
                    for (var ptr = 0; ptr < listViewControls.Items.Count; ptr++)
                    {
                        if (listViewControls.Items[ptr].Text.Equals(cAddress, StringComparison.OrdinalIgnoreCase))
                        {
                            listViewControls.Items[ptr].SubItems[1].Text = szMode;
                            if (offsetFrom != null)
                            {
                                listViewControls.Items[ptr].SubItems[2].Text = offsetFrom;
                                listViewControls.Items[ptr].SubItems[3].Text = negativeOffset ? "N" : "P";
                            }
                            else
                            {
                                listViewControls.Items[ptr].SubItems[2].Text = "";
                                listViewControls.Items[ptr].SubItems[3].Text = "";
                            }
                            bControlUpdated = true;
                            break;
                        }
                    }
                    if (!bControlUpdated)
                    {
                        if (m_ctl_count < CTL_SIZE)
                        {
                            // New rows are stored trimmed and upper-cased, so "000b" is stored as
                            // "000B".
                            var newItem = listViewControls.Items.Add(cAddress.Trim().ToUpper());
                            listViewControls.Items[newItem.Index].SubItems.Add(szMode);
                            if (offsetFrom != null)
                            {
                                listViewControls.Items[newItem.Index].SubItems.Add(offsetFrom);
                                listViewControls.Items[newItem.Index].SubItems.Add(negativeOffset ? "N" : "P");
                            }
                            else
                            {
                                listViewControls.Items[newItem.Index].SubItems.Add("");
                                listViewControls.Items[newItem.Index].SubItems.Add("");
                            }
                            BuildControlTable();
                            m_nControlChangesMade = true;
                            // Save is enabled if any of the symbol, comment or control change
                            // flags is set.
                            buttonSave.Enabled = (m_nSymbolChangesMade || m_nCommentChangesMade || m_nControlChangesMade);
                        }
                        else
                        {
                            MessageBox.Show("Error - Control table overflow", "Error");
                        }
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Invalid Address specified");
            }
        }
    }
}
