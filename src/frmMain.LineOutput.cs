/*
 * Generates the listing and assembly text for a disassembly. GetByte walks a 65536-byte memory
 * image through a per-byte flag array and returns loaded bytes one at a time. On the second pass
 * it also emits RMB lines for unloaded gaps and an ORG line wherever addresses stop being
 * contiguous. SendOut is the single writer: it opens the listing file (and the assembly file when
 * enabled) on first use, writes the text, and splits it into rows for listViewSource, tagging each
 * row with the control information for its leading hex address. Symbols are sorted by address and
 * found by binary search, and comments are searched by address and then type. GetSymbol leaves its
 * formatted name in m_szSymbol for BuildLineSymbol and the operand builders, and most output
 * happens only when m_bPass2Flag is non-zero.
 */
namespace DA68Sharp
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Forms;

	public partial class frmMain : Form
	{
		/// <summary>
		/// Formats one reserve line as address, label, "RMB" and byte count, each padded to its
		/// column. For example, block 0x1200 with symbol "BUF" and count 16 gives "1200", then
		/// padded "BUF", then padded "RMB", then "16".
		/// </summary>
		private String BuildRMBLine(UInt16 startAddressOfBlock, String symbol, Int32 rmbBlockCount)
		{
			String strComment = "";
			String strRMB = "";
			String strOperation = "";
			String localLine;

			// A null symbol becomes an empty label so the padding call below still works.
			if (symbol == null) symbol = "";

			// The 4-digit address sits where the label column starts in normal lines, so
			// AddRMBToListView and SendOut can read it back from the first four characters.
			strComment = startAddressOfBlock.ToString("X4").PadRight(OFFSET_LABEL);
			strRMB = symbol.PadRight(m_nLenLabel + m_nSpaceAfterLabel);
			strOperation = "RMB".PadRight(m_nLenMneumonic + m_nSpaceAfterMneumonic + m_nLenModifier + m_nSpaceAfterModifier);
			localLine = String.Format("{0}{1}{2}{3}", strComment, strRMB, strOperation, rmbBlockCount.ToString());
			return localLine;
		}

		private void AddRMBToListView(String rmbLine)
		{
			// Trailing spaces are removed before the length test, so a line holding only an
			// address and padding still counts as longer than four characters.
			rmbLine = rmbLine.TrimEnd(new char[] { ' ' });
			CONTROL_INFO newCtlInfo = null;
			if (rmbLine.Length > 4)
			{
				String localAddy = rmbLine.Substring(0, 4);
				// Four spaces mean there is no address column, so the row gets a null Tag instead
				// of control information.
				if (localAddy != "    ")
				{
					newCtlInfo = GetControlInformation(AsciiToHex(localAddy));
				}
			}
			var newItem = listViewSource.Items.Add(rmbLine);
			newItem.Tag = newCtlInfo;
		}



		/// <summary>
		/// Returns the next loaded byte, or 0x3F if the rest of the image has no loaded byte. Bytes
		/// whose flag is 0x01 count as loaded. Scanning resumes at m_sDataPtr and stops after one
		/// byte or after m_nBytesProcessed reaches 65536. While scanning, it counts unloaded bytes
		/// that follow code and, on pass 2, emits them as RMB lines when the next loaded byte
		/// appears. It also triggers SetMode and DoORG for the address it returns.
		/// </summary>
		private byte GetByte(Boolean setMode = false)
		{
			// Discards a pending gap block that starts at or beyond the end of the last loaded
			// range, or any block when no ranges are loaded, so stale counts from a previous sweep
			// are not emitted.
			if (loadedRanges.Count > 0)
			{
				if ((startAddressOfRMBBlock) >= loadedRanges[loadedRanges.Count - 1].end)
				{
					startAddressOfRMBBlock = 0;
					rmbCount = 0;
				}
			}
			else
			{
				startAddressOfRMBBlock = 0;
				rmbCount = 0;
			}
			if (setMode)
			{
				SetMode(m_sCurrentAddress);
			}
			// Default result when the scan finds no loaded byte before all 65536 positions are
			// processed.
			Byte byteOut = 0x3F;
			Boolean found = false;
			m_nStillData = false;
			String localString = "";
			String localPrevSymbol = "";
			String localRMBLine;
			UInt16 localStartRMBAddress = 0;

			while (m_nBytesProcessed != 65536)
			{
				if (m_memoryArrayFlags[m_sDataPtr] == 0x01)
				{
					// A loaded byte ends the pending gap, so the gap is output now, before the
					// byte itself.
					if (rmbCount > 0)
					{
						if ((m_bPass2Flag != 0) && (checkBoxFillUnusedWithRMB.Checked))
						{
							Int32 localId;
							Int32 newCount = 0;
							localStartRMBAddress = startAddressOfRMBBlock;

							// Splits the gap at symbol boundaries. Bytes are counted until a named
							// symbol different from the previous one appears; the run so far is
							// then emitted under the previous name and a new run starts at that
							// address. Example: gap 0x1000 with count 6 and "BUF2" at 0x1004 gives
							// an unlabelled "1000 RMB 4", then "1004 BUF2 RMB 2" after the loop.
							for (UInt16 aValue = startAddressOfRMBBlock; aValue < (startAddressOfRMBBlock + rmbCount); aValue++)
							{
								localId = 0;
								if (GetSymbol(aValue, out localId))
								{
									if (aSymbolTable[localId].szName != "")
									{
										 //Something found in table
										localString = aSymbolTable[localId].szName;
										if (localPrevSymbol != localString)
										{
											//New symbol input new line
											localRMBLine = BuildRMBLine(localStartRMBAddress, localPrevSymbol, newCount);
											AddRMBToListView(localRMBLine);
											localPrevSymbol = localString;
											localStartRMBAddress = aValue;
											newCount = 1;
										}
										else
										{
											newCount++;
										}
									}
									else
									{
										newCount++;
									}
								}
								else
								{
									newCount++;
								}
							}
							// Flushes the final run under the last named symbol seen in the gap.
							if (newCount != 0)
							{
								localRMBLine = BuildRMBLine(localStartRMBAddress, localString, newCount);
								AddRMBToListView(localRMBLine);
								localPrevSymbol = localString;
								localStartRMBAddress = 0;
								newCount = 0;
							}

							startAddressOfRMBBlock = 0;
							rmbCount = 0;
						}
					}
					// These resets run for every loaded byte, whether or not a gap was emitted.
					inCode = true;
					startAddressOfRMBBlock = 0;
					rmbCount = 0;
					m_nStillData = true;
					m_sCurrentAddress = m_sDataPtr;
					byteOut = m_memoryArray[m_sDataPtr++];
					// Any jump in address starts a new ORG. After a full sweep the previous
					// address is 65535, and 65535 + 1 matches no 16-bit address, so the first byte
					// of the next sweep always starts one.
					if (m_sCurrentAddress != (m_sPreviousAddress + 1))
					{
						m_nNewOrg = true;
					}
					m_sPreviousAddress = m_sCurrentAddress;
					found = true;
				}
				else
				{
					// Unloaded bytes are counted only once code has been seen and only on pass 2;
					// on pass 1 the pointer just advances.
					if (inCode)
					{
						if (m_bPass2Flag != 0)
						{
							// A start of 0 means no block is open. It closes any open quote, emits
							// pending comments and starts the gap line before counting.
							if (startAddressOfRMBBlock == 0)
							{
								// Start new block if needed
								SendOut(CheckTick("'\r\n"), true);
								DoHexLineCommentOnNewLine();
								DoBeforeComments(m_sDataPtr);
								BuildDoHexLine(8, false, "FCB", 0x3F);
								startAddressOfRMBBlock = m_sDataPtr;
							}
							rmbCount++;
						}
					}
					m_sDataPtr++;
				}
				m_nBytesProcessed++;
				if (found) break;
			}
			// Once all 65536 positions are processed, scan state is reset to address 0 so the next
			// call starts a fresh sweep.
			if (m_nBytesProcessed >= 65536) { m_nStillData = false; }
			if (!m_nStillData)
			{
				m_sDataPtr = 0;
				m_nBytesProcessed = 0;
				m_sPreviousAddress = 65535;
				m_sCurrentAddress = 0;
			}
			// A new ORG always forces SetMode to report a mode change. An explicit setMode request
			// re-evaluates the mode without forcing one.
			if ((setMode) || (m_nNewOrg))
			{
				if (m_nNewOrg)
				{
					forceModeChange = true;
				}
				else
				{
					forceModeChange = false;
				}
				SetMode(m_sCurrentAddress);
			}
			if (m_nNewOrg)
			{
				DoORG(m_sCurrentAddress);
				PutSymbol(m_sCurrentAddress, true);
				m_nNewOrg = false;
			}
			return byteOut;
		}

		/// <summary>
		/// Returns str only if a quoted string is open, and clears that state. Repeated calls
		/// therefore emit the closing text once.
		/// </summary>
		private String CheckTick(String str)
		{
			String localStr = "";
			if (m_nTicOpen)
			{
				m_nTicOpen = false;
				localStr = str;
			}
			return localStr;
		}

		/// <summary>
		/// Updates currentControlInfo from the control entry at addr and sets m_nModeChng when the
		/// type, offset source or sign differs from before, or when forceModeChange is set. First
		/// it tries the expected next entry m_last_ctl; otherwise it searches the whole table. With
		/// no control entries, neither currentControlInfo nor m_nModeChng changes.
		/// </summary>
		private void SetMode(UInt16 addr)
		{
			// Copies the fields into a new object before they are overwritten, so the comparison
			// below sees the old values.
			CONTROL_INFO localCurrentCtlInfo = new CONTROL_INFO();

			localCurrentCtlInfo.controlType = currentControlInfo.controlType;
			localCurrentCtlInfo.negativeOffset = currentControlInfo.negativeOffset; 
			localCurrentCtlInfo.offsetFrom = currentControlInfo.offsetFrom; 

			if (m_ctl_count > 0)
			{
				// Fast path for sequential processing: when the entry at m_last_ctl matches, the
				// index moves on to the next entry.
				if ((m_last_ctl != CTL_SIZE) && (addr == ctl_table[m_last_ctl].addr))
				{
					currentControlInfo.controlType = ctl_table[m_last_ctl].type.ToString();
					// Only offset entries ("O") carry an offset source and sign; other types keep
					// the previous values. Sign character 'N' means negative.
					if (currentControlInfo.controlType == "O")
					{
						currentControlInfo.offsetFrom = ctl_table[m_last_ctl].offsetFrom;
						currentControlInfo.negativeOffset = (ctl_table[m_last_ctl].negativeOffset == 'N') ? true : false;
					}
					m_last_ctl++;
				}
				else
				{
					for (Int32 i = 0; i < ctl_table.Length; i++)
					{
						if (ctl_table[i] != null)
						{
							if (ctl_table[i].addr == addr)
							{
								currentControlInfo.controlType = ctl_table[i].type.ToString();
								if (currentControlInfo.controlType == "O")
								{
									currentControlInfo.offsetFrom = ctl_table[i].offsetFrom;
									currentControlInfo.negativeOffset = (ctl_table[i].negativeOffset == 'N') ? true : false;
								}
								// The search stores the matched index itself, not the next one.
								m_last_ctl = i;
								break;
							}
						}
					}
				}

				if ((!forceModeChange) && 
					(localCurrentCtlInfo.controlType == currentControlInfo.controlType) && 
					(localCurrentCtlInfo.offsetFrom == currentControlInfo.offsetFrom) && 
					(localCurrentCtlInfo.negativeOffset == currentControlInfo.negativeOffset))
				{
					m_nModeChng = false;
					return;
				}
				else
				{
					m_nModeChng = true;
				}
			}
		}

		/// <summary>
		/// Returns the control type letter for addr. It starts from the current type, but a
		/// non-sticky forced ("F") or literal ("L") type falls back to instruction ("I"). The table
		/// is searched forward only from lastModeFoundIndex, so entries before that index are never
		/// matched.
		/// </summary>
		private char GetMode(UInt16 addr)
		{
			Int32 i;
			String lineControl = currentControlInfo.controlType;

			if ((!Program.forcedSticky) && (lineControl == "F")) // If forced is not sticky reset back to instruction after 1 instruction
			{
				lineControl = "I";
			}
			if ((!Program.literalSticky) && (lineControl == "L")) // If literal is not sticky reset back to instruction after 1 instruction
			{
				lineControl = "I";
			}

			for (i = lastModeFoundIndex; i < m_ctl_count; i++)
			{
				if (addr == ctl_table[i].addr)
				{
					lineControl = ctl_table[i].type.ToString();
					lastModeFoundIndex = i;
					break;
				}
			}
			return lineControl[0];
		}

		/// <summary>
		/// On pass 2 only, writes a blank-line-separated "ORG $hhhh" line. Listing-only padding
		/// fills the address, opcode and operand columns. It sets m_nModeChng so the next line
		/// re-establishes its mode.
		/// </summary>
		private void DoORG(UInt16 word)
		{
			if (m_bPass2Flag != 0)
			{
				String comment = "";
				Int32 sizeToPad = m_nLenAddrValue + m_nSpaceAfterAddrValue + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;

				comment = comment.PadRight(sizeToPad);
				m_nModeChng = true;
				SendOut(CheckTick("'"), true);
				hexValue = HexToAscii(word);
				SendOut("\r\n\r\n", true);
				SendOut(comment);
				comment = "";
				sizeToPad = m_nLenLabel + m_nSpaceAfterLabel;
				comment = comment.PadRight(sizeToPad);
				SendOut(comment, true);
				comment = "";
				SendOut("ORG", true);
				// Subtracts 3 for the length of "ORG" so the operand starts in the same column as
				// other operands.
				sizeToPad = m_nLenMneumonic + m_nSpaceAfterMneumonic + m_nLenModifier + m_nSpaceAfterModifier - 3;
				comment = comment.PadRight(sizeToPad);
				SendOut(comment, true);
				SendOut(String.Format("${0}\r\n", hexValue), true);
			}
		}

		/// <summary>
		/// Scrolls listViewSource so row index sits about mid-view. Example: height 400 and row
		/// height 16 give 25 visible rows, so row 100 puts row 88 at the top. Near the start the
		/// top row is left unchanged. It then scrolls listViewControls to the first entry, in list
		/// order, whose address is at or above the row's address.
		/// </summary>
		private void CenterListViewSourceLine(Int32 index)
		{
			Int32 lineHeight = listViewSource.GetItemRect(index).Height;
			Int32 maxCnt = listViewSource.Height / lineHeight;
			Int32 newIndex = ((index - (maxCnt / 2)));
			if (newIndex >= 0)
			{
				listViewSource.TopItem = listViewSource.Items[newIndex];
			}
			listViewSource.Items[index].EnsureVisible();
			String localLine = listViewSource.Items[index].Text;
			if (localLine.Length > 4)
			{
				String localAddy = localLine.Substring(0, 4);
				for (Int32 i = 0; (i < listViewControls.Items.Count); i++)
				{
					String localItemLine = listViewControls.Items[i].Text;
					UInt16 itemAddy = AsciiToHex(localItemLine);
					if (itemAddy >= AsciiToHex(localAddy))
					{
						listViewControls.Items[i].EnsureVisible();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Requires a selected row; LocateSelectedLine returns -1 when there is none.
		/// </summary>
		private void CenterSelectedListViewSourceLine()
		{
			Int32 index = LocateSelectedLine();
			listViewSource.Items[index].EnsureVisible();
		}

		/// <summary>
		/// Writes to the listing only, never to the assembly file.
		/// </summary>
		private void SendOut(String str)
		{
			SendOut(str, false);
		}

		/// <summary>
		/// Writes str to the listing file and, when nAssemblyFlag is set and assembly output is
		/// enabled, to the assembly file too. Both files are opened on first use with
		/// FileMode.Create, which truncates any earlier content. The text is also gathered into
		/// csSendOutMessage and becomes a listViewSource row at each '\n'.
		/// </summary>
		private void SendOut(String str, Boolean nAssemblyFlag)
		{
			if (checkBoxAssemblyOutput.Checked)
			{
				if (m_fpAsm == null)
				{
					m_fpAsm = new StreamWriter(File.Open(m_cAsmFileName, FileMode.Create, FileAccess.Write, FileShare.None));
					if (m_fpAsm == null)
					{
						MessageBox.Show("Unable to open assembly output file");
					}
				}
				if (nAssemblyFlag)
				{
					m_fpAsm.Write(str);
				}
			}

			if (m_fpOutOutput == null)
			{
				m_fpOutOutput = new StreamWriter(File.Open(m_cOutPathName, FileMode.Create, FileAccess.Write, FileShare.None));
				if (m_fpOutOutput == null)
				{
					MessageBox.Show("Unable to open assembly output file");
				}
			}
			if (m_fpOutOutput != null)
			{
				m_fpOutOutput.Write(str);
				if (str.Length > 0)
				{
					// Copies characters until the end of the string or a NUL character; '\r' is
					// dropped, so "\r\n" yields one row.
					for (Int32 i = 0; (i < str.Length) && (str[i] != 0); i++)
					{
						if (str[i] == '\n')
						{
							csSendOutMessage = csSendOutMessage.TrimEnd(new Char[] { ' ' });
							CONTROL_INFO newCtlInfo = null;
							if (csSendOutMessage.Length > 4)
							{
								String localAddy = csSendOutMessage.Substring(0, 4);
								if (localAddy != "    ")
								{
									newCtlInfo = GetControlInformation(AsciiToHex(localAddy));
								}
							}
							// After trimming, rows of one to four characters other than "*" are
							// left out of the view but are still in the file. Empty rows, "*" rows
							// and anything longer are kept.
							if ((csSendOutMessage.Trim(new Char[] { ' ' }).Length > 4) || (csSendOutMessage.Trim(new Char[] { ' ' }).Length == 0) || (csSendOutMessage.Trim(new Char[] { ' ' }) == "*"))
							{
								var newItem = listViewSource.Items.Add(csSendOutMessage);
								newItem.Tag = newCtlInfo;
							}
							csSendOutMessage = "";
							// m_nCurrentLineLength counts characters since the last newline and
							// restarts for each row.
							m_nCurrentLineLength = 0;
						}
						else if (str[i] == '\r')
						{

						}
						else
						{
							csSendOutMessage += str[i].ToString();
							m_nCurrentLineLength++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first selected row index, or -1 if nothing is selected.
		/// </summary>
		private Int32 LocateSelectedLine()
		{
			Int32 index = -1;
			ListView.SelectedIndexCollection localIndex = listViewSource.SelectedIndices;
			if (localIndex.Count > 0)
			{
				index = localIndex[0];
			}
			return index;
		}

		private void ProcessOS9ModuleHeader()
		{
			if (m_bPass2Flag != 0)
			{
			}
		}

		/// <summary>
		/// Three-way comparison of the sAddr fields of two symbol table entries; used by the sort.
		/// </summary>
		private Int32 Compare(Int32 x, Int32 y)
		{
			Int32 answer = 0;

			if (aSymbolTable[x].sAddr == aSymbolTable[y].sAddr)
			{
				answer = 0;
			}
			if (aSymbolTable[x].sAddr > aSymbolTable[y].sAddr)
			{
				answer = 1;
			}
			if (aSymbolTable[x].sAddr < aSymbolTable[y].sAddr)
			{
				answer = -1;
			}
			return answer;
		}

		/// <summary>
		/// Swaps the two entries field by field: name, address and the used, user-defined and
		/// subroutine flags.
		/// </summary>
		private void Swap(Int32 x, Int32 y)
		{
			UInt16 addr;
			String szName;
			Boolean used;
			Boolean userDefined;
			Boolean subroutine;

			szName = aSymbolTable[x].szName;
			addr = aSymbolTable[x].sAddr;
			used = aSymbolTable[x].bUsed;
			userDefined = aSymbolTable[x].bUserDefined;
			subroutine = aSymbolTable[x].bSubroutineFlag;
			aSymbolTable[x].szName = aSymbolTable[y].szName;
			aSymbolTable[x].sAddr = aSymbolTable[y].sAddr;
			aSymbolTable[x].bUsed = aSymbolTable[y].bUsed;
			aSymbolTable[x].bUserDefined = aSymbolTable[y].bUserDefined;
			aSymbolTable[x].bSubroutineFlag = aSymbolTable[y].bSubroutineFlag;
			aSymbolTable[y].szName = szName;
			aSymbolTable[y].sAddr = addr;
			aSymbolTable[y].bUsed = used;
			aSymbolTable[y].bUserDefined = userDefined;
			aSymbolTable[y].bSubroutineFlag = subroutine;
		}

		/// <summary>
		/// Quicksort partition with the pivot starting at lb. It alternately scans down from ub and
		/// up from lb, and each swap moves the pivot to the other end. It returns the pivot's final
		/// index. Example: addresses [3,1,2] swap to [2,1,3] and return 2.
		/// </summary>
		private Int32 Rearrange(Int32 lb, Int32 ub)
		{
			while (true)
			{
				while ((ub > lb) && (Compare(ub, lb) >= 0))
				{
					ub--;
				}
				if (ub != lb)
				{
					Swap(ub, lb); // swap a[ub] with a[lb]
					while ((lb < ub) && (Compare(lb, ub) <= 0))
						lb++;
					if (lb != ub)
						Swap(lb, ub); // swap a[lb] with a[ub]
				}
				if (lb == ub) break;
			}
			return (lb);
		}

		/// <summary>
		/// Recursive quicksort of entries lb..ub by address. Entries with equal addresses may
		/// change their relative order. The k &gt; 0 test avoids calling with an upper bound of -1.
		/// </summary>
		private void SortSymbolTable(Int32 lb, Int32 ub)
		{
			if (lb < ub)
			{
				Int32 k;
				k = Rearrange(lb, ub);
				if (k > 0)
				{
					SortSymbolTable(lb, k - 1);
				};
				SortSymbolTable(k + 1, ub);
			};
		}

		/// <summary>
		/// Sorts the symbol table, writes a "* External References" banner, and then writes one EQU
		/// line per entry. On OS-9 modules these are the system calls used; after that come all
		/// symbols whose bUsed flag is clear, counted in m_unused_count. Unnamed entries get "L"
		/// plus their hex address as the label.
		/// </summary>
		private void DumpExternals()
		{

			SortSymbolTable(0, aSymbolTable.Count - 1);
			Int32 i;
			String localString = "";
			String comment = "";
			Int32 symbols = aSymbolTable.Count;
			Int32 sizeToPad = m_nLenAddrValue + m_nSpaceAfterAddrValue + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;
			comment = comment.PadRight(sizeToPad);
			m_unused_count = 0;

			// External portion
			SendOut("\r\n\r\n", true);
			SendOut(comment);
			SendOut(("*"), true);
			SendOut("\r\n", true);
			SendOut(comment);
			SendOut(("* External References"), true);
			SendOut("\r\n", true);
			SendOut(comment);
			SendOut(("*"), true);
			SendOut("\r\n", true);

			if (radioButtonOS9Module.Checked)
			{
				for (i = 0; i < os9SystemCallsUsed.Count; i++)
				{
					hexValue = HexToAscii(os9SystemCallsUsed[i].value);
					SendOut("\r\n", true);
					SendOut(hexValue.PadRight(OFFSET_LABEL));
					if (os9SystemCallsUsed[i].name.Length == 0)
					{
						m_szSymbol = HexToAscii(os9SystemCallsUsed[i].value);
						// The label width is reduced by one because the leading "L" takes one
						// column of it.
						localString = String.Format("L{0}   EQU      ${1}", m_szSymbol.PadRight(m_nLenLabel - 1), hexValue);
					}
					else
					{
						localString = String.Format("{0}   EQU      ${1}", os9SystemCallsUsed[i].name.PadRight(m_nLenLabel), hexValue);
					}
					csSendOutMessage = hexValue.PadRight(OFFSET_LABEL);
					SendOut(localString, true);
				}
			}
			for (i = 0; i < symbols; i++)
			{
				if (!aSymbolTable[i].bUsed)
				{
					hexValue = HexToAscii(aSymbolTable[i].sAddr);
					SendOut("\r\n", true);
					SendOut(hexValue.PadRight(OFFSET_LABEL));
					if (aSymbolTable[i].szName.Length == 0)
					{
						m_szSymbol = HexToAscii(aSymbolTable[i].sAddr);
						localString = String.Format("L{0}   EQU      ${1}", m_szSymbol.PadRight(m_nLenLabel-1), hexValue);
					}
					else
					{
						localString = String.Format("{0}   EQU      ${1}", aSymbolTable[i].szName.PadRight(m_nLenLabel), hexValue);
					}
					csSendOutMessage = hexValue.PadRight(OFFSET_LABEL);
					SendOut(localString, true);
					m_unused_count++;
				}
			}
		}

		// GetSymbol NEW
		private Boolean GetSymbol(UInt16 value, out Int32 nIndex)
		{
			// Re-sorts only when the table is flagged as changed, because the binary search below
			// needs ascending addresses.
			if (symbolTableNeedsSorting)
			{
				SortSymbolTable(0, aSymbolTable.Count - 1);
				symbolTableNeedsSorting = false;
			}

			UInt16 lwdValue;
			UInt16 bottom, top, middle;
			Int32 nItems = aSymbolTable.Count;
			// On a miss, nIndex is left at the midpoint and must not be used.
			nIndex = (nItems / 2);

			bottom = 0;
			// For an empty table this wraps to 0xFFFF, which the loop condition treats as an empty
			// range. The same wrap when middle is 0 ends a search below the first entry.
			top = (UInt16)(nItems - 1);

			while ((bottom <= top) && (top != 0xFFFF))
			{
				middle = (UInt16)((bottom + top) / 2);
				lwdValue = aSymbolTable[middle].sAddr;
				if (lwdValue == value)
				{
					nIndex = middle;
					if (aSymbolTable[middle].szName.Length > 0)
					{
						// On a hit, m_szSymbol is always at least 8 characters: a name padded to
						// 8, or "L" plus the hex address padded to 7. BuildLineSymbol and
						// BuildLineImmediateOperand read it afterwards.
						m_szSymbol = aSymbolTable[middle].szName.PadRight(8);
					}
					else
					{
						String sTmp3;
						sTmp3 = HexToAscii(lwdValue);
						m_szSymbol = String.Format("L{0}", sTmp3.PadRight(7));
					}
					return true;
				}
				if (lwdValue > value)
				{
					top = (UInt16)(middle - 1);
				}
				else
					if (lwdValue < value)
					{
						bottom = (UInt16)(middle + 1);
					}
			}

			return false;
		}

		// GetSymbol OLD
		private Boolean GetSymbolOld(UInt16 value, out Int32 nIndex)
		{
			UInt16 lwdValue;
			UInt16 bottom, top, middle;
			Int32 nItems = aSymbolTable.Count;
			nIndex = (nItems / 2);

			bottom = 0;
			top = (UInt16)(nItems - 1);

			while ((bottom <= top) && (top != 0xFFFF))
			{
				middle = (UInt16)((bottom + top) / 2);
				lwdValue = aSymbolTable[middle].sAddr;
				if (lwdValue == value)
				{
					nIndex = middle;
					if (aSymbolTable[middle].szName.Length > 0)
					{
						m_szSymbol = aSymbolTable[middle].szName.PadRight(8);
					}
					else
					{
						String sTmp3;
						sTmp3 = HexToAscii(lwdValue);
						m_szSymbol = String.Format("L{0}", sTmp3.PadRight(7));
					}
					return true;
				}
				if (lwdValue > value)
				{
					top = (UInt16)(middle - 1);
				}
				else
					if (lwdValue < value)
					{
						bottom = (UInt16)(middle + 1);
					}
			}

			return false;
		}

		// GetComment NEW
		private Boolean GetComment(UInt16 value, Char type, out Int32 location)
		{
			Int32 nItems = aCommentTable.Count;
			location = nItems / 2;

			UInt16 currAddr;
			UInt16 bottom = 0, top = (UInt16)(nItems - 1);
			while ((bottom <= top) && (top != 0xFFFF))
			{
				UInt16 middle = (UInt16)((bottom + top) / 2);
				// Start with middle
				currAddr = aCommentTable[middle].addr;
				Char currType = aCommentTable[middle].type;
				if (currAddr == value)
				{

					// (Start at middle)
					// If current type == type, found
					// Else if type > current type
					// search upwards
					// Else search below
					// If end of search and nothing found, return not found
					if (currType == type)
					{
						var localString = aCommentTable[middle].strComment;
						if (middle != 0)
						{
							while ((aCommentTable[middle].addr == aCommentTable[middle - 1].addr) && (aCommentTable[middle].type == aCommentTable[middle - 1].type))
							{
								middle--;
								if (middle == 0) break;
							}
						}
						location = middle;
						return true;
					}
					if (currType > type)
					{
						top = (UInt16)(middle - 1);
					}
					else
						if (currType < type)
						{
							bottom = (UInt16)(middle + 1);
						}
				}
				// If current address > value then search lower half
				else
					if (currAddr > value)
					{
						top = (UInt16)(middle - 1);
					}
					else
						// If current address < value then search upper half
						if (currAddr < value)
						{
							bottom = (UInt16)(middle + 1);
						}
			}

			return false;
		}

		/// <summary>
		/// On pass 2, writes the 'B' comments at addr, each as "* text" on its own line, framed by
		/// blank padded lines. A group whose first entry is a single space writes nothing. It
		/// returns true whenever a 'B' comment exists, even if nothing was written.
		/// </summary>
		private Boolean DoBeforeComments(UInt16 addr)
		{
			Boolean localDidSomething = false;
			String strComment = "";
			// Before processing (1)
			if (m_bPass2Flag != 0)
			{
				Int32 localId = -1;
				if (GetComment(addr, 'B', out localId))
				{
					String localString;
					Int32 sizeToPad = m_nLenAddrValue + m_nSpaceAfterAddrValue + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;
					strComment = strComment.PadRight(sizeToPad);
					List<String> beforeFoundList = new List<string>();
					if (localId < aCommentTable.Count)
					{
						while (true)
						{
							// Collects consecutive entries until the address or type changes or
							// the table ends.
							beforeFoundList.Add(aCommentTable[localId].strComment);
							localId++;
							if (localId >= aCommentTable.Count) break;
							if (aCommentTable[localId].addr != addr) break;
							if (aCommentTable[localId].type != 'B') break;
						}
						if ((beforeFoundList.Count > 0) && (beforeFoundList[0] != " "))
						{
							SendOut("\r\n", true);
							SendOut(strComment);
							foreach (String lwdString in beforeFoundList)
							{
								SendOut("\r\n", true);
								SendOut(strComment);
								localString = String.Format("* {0}", lwdString);
								SendOut(localString, true);
							}
							SendOut("\r\n", true);
							SendOut(strComment);
						}
					}
					localDidSomething = true;
				}
			}
			return localDidSomething;
		}

		/// <summary>
		/// On pass 2, returns the text of the first 'E' comment at addr, or "" if there is none. It
		/// sets nWhere to the index after that comment, or leaves it at -1. When doAssemFile is set
		/// and the assembly file is open, "* text" is also written straight to that file.
		/// </summary>
		private String DoEndOfLineComments(UInt16 addr, out Int32 nWhere, Boolean doAssemFile, Int32 pageIndex, Byte opcode, Byte pagedOpCode, DISASSEMBLEDLINE line)
		{
			String localString2 =  "";
			nWhere = -1;
			if (m_bPass2Flag != 0)
			{
				if (GetComment(addr, 'E', out nWhere))
				{
					if (m_fpAsm != null)
					{
						if (doAssemFile)
						{
							localString2 = String.Format("* {0}", aCommentTable[nWhere].strComment);
							m_fpAsm.Write(localString2);
						}
					}
					// Pos space before adding comment
					if ((radioButtonUniFLEXFile.Checked) && (pageIndex == 2) && (opcode == 0x11) && (pagedOpCode == 0x3F))
					{
						// Pads the comment out to the comment column. Example: with OFFSET_COMMENT
						// 50, OFFSET_LABEL 10 and a 25-character assembler portion, it adds 15
						// spaces; at least one space is always used. line must not be null on this
						// path.
						Int32 posSpace = OFFSET_COMMENT - OFFSET_LABEL - line.AssemblerPortion.Length;
						if (posSpace < 1)
						{
							localString2 = String.Format(" {0}", aCommentTable[nWhere].strComment);
						}
						else
						{
							String posString = "";
							for (Int32 k = 0; k < posSpace; k++)
							{
								posString += " ";
							}
							localString2 = String.Format("{0}{1}", posString, aCommentTable[nWhere].strComment);
						}
					}
					else
					{
						localString2 = String.Format("{0}", aCommentTable[nWhere].strComment);
					}
					nWhere = nWhere + 1;
				}
				else
					localString2 = "";
			}
			return localString2;
		}
		private void DoAfterComments(UInt16 addr)
		{
			DoAfterComments(addr, 0, 0, 0, null);
		}
		/// <summary>
		/// Splits szLine at the width of the listing columns into listing and assembler parts.
		/// szLine must be at least that long or Substring throws.
		/// </summary>
		private void DoAfterComments(UInt16 addr, String szLine)
		{
			DISASSEMBLEDLINE disLine = new DISASSEMBLEDLINE();
			Int32 sizeToPad = m_nLenAddrValue + m_nSpaceAfterAddrValue + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;
			disLine.ListingPortion = szLine.Substring(0, sizeToPad);
			disLine.AssemblerPortion = szLine.Substring(sizeToPad);
			DoAfterComments(addr, 0, 0, 0, disLine);
		}
		/// <summary>
		/// Writes each 'N' comment at addr on its own line: listing padding, then "*" padded across
		/// the label to operand columns, then the text. The assembly file gets the padded "*"
		/// followed by "* text" written directly.
		/// </summary>
		private void DoNewLineComment(UInt16 addr)
		{
			Int32 location = -1;
			String localString = "";
			String strComment = "";
			String strComment2 = "*";
			if (GetComment(addr, 'N', out location))
			{
				Int32 sizeToPad = m_nLenAddrValue + m_nSpaceAfterAddrValue + m_nLenOpCodeValue + m_nSpaceAfterOpCodeValue + m_nLenOperandValue + m_nSpaceAfterOperandValue;
				Int32 sizeToPad2 = m_nLenLabel + m_nSpaceAfterLabel + m_nLenMneumonic + m_nSpaceAfterMneumonic + m_nLenModifier + m_nSpaceAfterModifier + m_nLenOperand + m_nSpaceAfterOperand;
				strComment = strComment.PadRight(sizeToPad);
				strComment2 = strComment2.PadRight(sizeToPad2);
				while ((location != -1) && (location < aCommentTable.Count) && (aCommentTable[location].addr == addr) && (aCommentTable[location].type == 'N'))
				{
					SendOut("\r\n", true);
					SendOut(strComment);
					SendOut(strComment2, true);
					if (m_fpAsm != null)
					{
						localString = String.Format("* {0}", aCommentTable[location].strComment);
						m_fpAsm.Write(localString);
					}
					localString = aCommentTable[location].strComment;
					SendOut(localString);
					location++;
				}
			}
		}

		/// <summary>
		/// On pass 2, appends the end-of-line comment to the current line, then writes any new-line
		/// comments. Example: OFFSET_COMMENT 60 and a 42-character line give 18 spaces. No padding
		/// is added when line is null or empty, or when the line already reaches the column.
		/// </summary>
		private void DoAfterComments(UInt16 addr, Int32 pageIndex, Byte opcode, Byte pagedOpCode, DISASSEMBLEDLINE line)
		{
			if (m_bPass2Flag != 0)
			{
				// After (1st)
				Int32 nLocation = -1;
				if (GetComment(addr, 'E', out nLocation))
				{
					String localString = DoEndOfLineComments(addr, out nLocation, false, pageIndex, opcode, pagedOpCode, line);
					String currLine = "";
					if (line != null)
						currLine = line.ListingPortion + line.AssemblerPortion;
					Int32 delta = OFFSET_COMMENT - currLine.Length;
					if (currLine.Length == 0) delta = 0;
					for (Int32 i = 0; i < delta; i++)
					{
						SendOut(" ", true);
					}
					SendOut(localString, true);
				}
				DoNewLineComment(addr);
			}
		}

		/// <summary>
		/// Returns the hex address followed by m_nSpaceAfterAddrValue spaces.
		/// </summary>
		private String BuildLineAddress(String hexValue)
		{
			String localHexString;

			localHexString = String.Format("{0}", hexValue);
			for (Int32 i = 0; i < m_nSpaceAfterAddrValue; i++)
			{
				localHexString += " ";
			}
			return localHexString;
		}

		/// <summary>
		/// Formats the opcode column. On 6809, pages 1 and 2 are written with their "10" or "11"
		/// prefix, and page 0 gets two extra spaces so all three have the same width. Any other
		/// page or processor gives "".
		/// </summary>
		private String BuildLineOpCode(Int32 pageIndex, Byte opCode)
		{
			String localHexString = "";
			String hexString = "";
			hexString = HexToAscii(opCode);
			if (m_selectedProcessor == 6800)
			{
				localHexString = hexString;
				for (Int32 i = 0; i < m_nSpaceAfterOpCodeValue; i++)
				{
					localHexString += " ";
				}
			}
			else if (m_selectedProcessor == 6809)
			{
				switch (pageIndex)
				{
					case 0:
						localHexString = hexString;
						for (Int32 i = 0; i < (m_nSpaceAfterOpCodeValue +2); i++)
						{
							localHexString += " ";
						}
						break;
					case 1:
						localHexString = String.Format("10{0}", hexString);
						for (Int32 i = 0; i < m_nSpaceAfterOpCodeValue; i++)
						{
							localHexString += " ";
						}
						break;
					case 2:
						localHexString = String.Format("11{0}", hexString);
						for (Int32 i = 0; i < m_nSpaceAfterOpCodeValue; i++)
						{
							localHexString += " ";
						}
						break;
					default:
						break;
				}
			}
			return localHexString;
		}
		/// <summary>
		/// Formats the raw operand bytes. The byte count comes from the opcode table, minus one on
		/// 6809 prefixed pages, plus one for the page 1 0x3F opcode in OS-9 mode or the page 2 0x3F
		/// opcode in UniFLEX mode. A count of 2 shows the low two hex digits, 3 or 4 show all of
		/// them, and any other count shows nothing. The result is padded to m_nLenOperandValue plus
		/// the trailing spaces.
		/// </summary>
		private String BuildLineInstructionOperand(Int32 pageIndex, Byte opcode, UInt16 value)
		{
			String hexLine;
			Int32 bytes;

			hexValue = HexToAscii(value);

			if (m_selectedProcessor == 6800)
			{
				bytes = op_table_6800[opcode].bytes;
			}
			else if (m_selectedProcessor == 6809)
			{
				bytes = op_table_6809[pageIndex, opcode].bytes;
				if (pageIndex != 0) bytes--;
			}
			else
			{
				bytes = 2;
			}
			if (radioButtonOS9Module.Checked)
			{
				if ((pageIndex == 1) && (opcode == 0x3F)) bytes++;
			}
			else if (radioButtonUniFLEXFile.Checked)
			{
				if ((pageIndex == 2) && (opcode == 0x3F)) bytes++;
			}
			switch (bytes)
			{
				case 2:
					hexLine = hexValue.Substring(2, 2);
					break;
				case 3:
					hexLine = hexValue;
					break;
				case 4:
					hexLine = hexValue;
					break;
				default:
					hexLine = "";
					break;
			}
			for (Int32 i = 0; i < m_nLenOperandValue; i++)
			{
				if (hexLine.Length < m_nLenOperandValue)
				{
					hexLine += " ";
				}
			}
			for (Int32 i = 0; i < m_nSpaceAfterOperandValue; i++)
			{
				hexLine += " ";
			}
			return hexLine;
		}

		/// <summary>
		/// Uses whatever the most recent GetSymbol call left in m_szSymbol.
		/// </summary>
		private String BuildLineSymbol()
		{
			Int32 sizeToPad = m_nLenLabel + m_nSpaceAfterLabel;
			return m_szSymbol.PadRight(sizeToPad);
		}

		/// <summary>
		/// On 6809 the mnemonic is trimmed and the modifier appended. The padding is counted from
		/// the mnemonic alone (4 minus its length), plus m_nSpaceAfterModifier + 1. An unknown
		/// processor yields an error text in place of the mnemonic.
		/// </summary>
		private String BuildLineMneumonic(String mnem, String modifier)
		{
			String localMnem;
			String localMod;

			if (m_selectedProcessor == 6800)
			{
				localMnem = mnem;
				for (Int32 i = 0; i < m_nSpaceAfterMneumonic; i++)
				{
					localMnem += " ";
				}
				localMod = modifier;
				localMnem += localMod;
				for (Int32 i = 0; i < m_nSpaceAfterModifier; i++)
				{
					localMnem += " ";
				}
			}
			else if (m_selectedProcessor == 6809)
			{
				String localString = mnem;
				localString = localString.TrimEnd();
				localMnem = localString;
				localMod = modifier;
				localMnem += localMod;
				for (Int32 i = 0; i < (4 - localString.Length); i++)
				{
					localMnem += " ";
				}
				for (Int32 i = 0; i < (m_nSpaceAfterModifier + 1); i++)
				{
					localMnem += " ";
				}
			}
			else
			{
				localMnem = "Processor not supported";
			}
			return localMnem;
		}
		/// <summary>
		/// An inherent instruction has no operand, so only the operand column's blank width is
		/// returned.
		/// </summary>
		private String BuildLineInherentModifier()
		{
			String localModifier = "";
			Int32 sizeToPad = m_nLenOperand + m_nSpaceAfterOperand;
			return localModifier.PadRight(localModifier.Length + sizeToPad);
		}
		/// <summary>
		/// Pads the operand to the operand column width; an operand longer than the column is
		/// returned as is.
		/// </summary>
		private String BuildLineRelativeOperand(String operand)
		{
			String localModifier = "";
			String localModifier2 = "";
			Int32 sizeToPad = m_nLenOperand + m_nSpaceAfterOperand - operand.Length;
			localModifier2 = operand;
			String tmpString = localModifier + localModifier2;
			return tmpString.PadRight(tmpString.Length + sizeToPad);
		}
		/// <summary>
		/// Only the low byte is printed, so 0x1F5 becomes "$F5,X" and -1 becomes "$FF,X".
		/// </summary>
		private String BuildLineIndexedOperand(Int16 value)
		{
			String localModifier = "";
			String localModifier2 = "";
			localModifier = String.Format("${0},X", (value & 0xFF).ToString("X02"));
			for (Int32 i = 0; i < m_nSpaceAfterOperand + m_nLenOperand - 4; i++)
				localModifier += " ";
			localModifier2 += localModifier;
			return localModifier2;
		}
		/// <summary>
		/// Builds an immediate operand. Unlike BuildLineInstructionOperand, the 6809 byte count
		/// here is not reduced for prefixed pages. Literal mode prints the value as quoted
		/// characters, forced mode prints raw hex, and otherwise a symbol at the value is used when
		/// one exists. A non-sticky literal or forced mode returns to "I" after one use, and any
		/// other byte count gives "".
		/// </summary>
		private String BuildLineImmediateOperand(Int32 pageIndex, Byte opcode, Int32 value)
		{
			String localModifier = "";
			String localModifier2 = "";
			Int32 bytes;
			if (m_selectedProcessor == 6800)
			{
				bytes = op_table_6800[opcode].bytes;
			}
			else if (m_selectedProcessor == 6809)
			{
				bytes = op_table_6809[pageIndex, opcode].bytes;
			}
			else
			{
				bytes = 2;
			}
			switch (bytes)
			{
				case 2:
					if (currentControlInfo.controlType == "L")
					{
						localModifier = String.Format("#'{0}'", (Char)(value % AM_PAGE2));
						localModifier = localModifier.PadRight(localModifier.Length + m_nSpaceAfterOperand + m_nLenOperand - 4);
						localModifier2 += localModifier;
						if (!Program.literalSticky) currentControlInfo.controlType = "I"; // Return to instruction mode after 1 instruction
					}
					else
					{
						hexValue = HexToAscii((UInt16)value);
						localModifier = String.Format("#${0}", hexValue.Substring(2, 2));
						localModifier = localModifier.PadRight(localModifier.Length + m_nSpaceAfterOperand + m_nLenOperand - 4);
						localModifier2 += localModifier;
					}
					break;
				case 3:
				case 4:
					if (currentControlInfo.controlType == "L")
					{
						// For 16-bit literals, the quotient and the remainder of value / AM_PAGE2
						// give the two characters, in that order.
						localModifier = String.Format("#'{0}{1}'", (Char)(value / AM_PAGE2), (Char)(value % AM_PAGE2));
						localModifier = localModifier.PadRight(localModifier.Length + m_nSpaceAfterOperand + m_nLenOperand - 5);
						localModifier2 += localModifier;
                        if (!Program.literalSticky) currentControlInfo.controlType = "I"; // Return to instruction mode after 1 instruction
                    }
                    else if (currentControlInfo.controlType == "F")
                    {
                        hexValue = HexToAscii((UInt16)value);
                        localModifier = String.Format("#${0}", hexValue);
                        localModifier = localModifier.PadRight(localModifier.Length + m_nSpaceAfterOperand + m_nLenOperand - 6);
                        localModifier2 += localModifier;
                        if (!Program.forcedSticky) currentControlInfo.controlType = "I"; // Return to instruction mode after 1 instruction
                    }
					else
					{
						Int32 localId = 0;
						Boolean localFound = GetSymbol((UInt16)value, out localId);
						// No symbol, or a blank 8-space m_szSymbol, means no name is usable, so the
						// raw hex value is shown instead. Any other content is a symbol to print.
						if (localFound && !String.Equals(m_szSymbol, "        ", StringComparison.Ordinal))
						{
							Int32 localPad = m_nLenOperand + m_nSpaceAfterOperand - m_szSymbol.Length - 1;
							localModifier = String.Format("#{0}", m_szSymbol);
							localModifier = localModifier.PadRight(localModifier.Length + localPad);
							localModifier2 += localModifier;
						}
						else
						{
							hexValue = HexToAscii((UInt16)value);
							localModifier = String.Format("#${0}", hexValue);
							localModifier = localModifier.PadRight(localModifier.Length + m_nSpaceAfterOperand + m_nLenOperand - 6);
							localModifier2 += localModifier;
						}
					}
					break;
			}
			return localModifier2;
		}

		/// <summary>
		/// Both branches pad to m_nLenOperand + m_nSpaceAfterOperand in total; the forced branch's
		/// extra "&lt;" is offset by its one less space.
		/// </summary>
		private String BuildLineDirectOperand(Int32 value, String symbol)
		{
			String localModifier = "";
			String localModifier2 = "";
			if (checkBoxForceDirectExtendedAddressing.Checked)
			{
				localModifier = String.Format("<{0}", symbol);
				localModifier = localModifier.PadRight(localModifier.Length + m_nSpaceAfterOperand + m_nLenOperand - symbol.Length - 1);
				localModifier2 += localModifier;
			}
			else
			{
				localModifier = symbol;
				localModifier = localModifier.PadRight(localModifier.Length + m_nSpaceAfterOperand + m_nLenOperand - symbol.Length);
				localModifier2 += localModifier;
			}
			return localModifier2;
		}

	}
}
