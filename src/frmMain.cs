using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SX;


namespace DA68Sharp
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Builds every lookup table before the designer controls exist, then wires up the UI, and
		/// opens a file only at the very end once all state is ready.
		/// </summary>
		public frmMain(string[] _args)
		{
			loadedRanges = new List<LOADEDRANGE>();

			aSymbolTable = new List<SYMBOL_TABLE_ENTRY>();

			aCommentTable = new List<COMMENT_TABLE_ENTRY>();

			aExpressionTable = new List<EXPRESSION_TABLE_ENTRY>();

			aSyscallTable = new List<SYSCALL_INFO_ENTRY>();

			// The control table is a fixed array of 8001 slots, so code that adds entries must
			// stay within it.
			ctl_table = new CTL_TABLE_ENTRY[8001];

			stLine = new LISTING_LINE();

			// This order matches the 6809 indexed-mode postbyte, where register-select values 0 to
			// 3 mean X, Y, U, S. Reordering it would print the wrong register for every indexed
			// operand.
			indexRegister6809 = new char[] { 'X', 'Y', 'U', 'S' };

			// Each label is padded with spaces to eight characters so it drops straight into the
			// label column. The table ends with an entry of address 0 and a null label, which
			// marks the end for any scan of it.
			FLEX_EQUATES[] stFlexEquates = new FLEX_EQUATES[] {
												new FLEX_EQUATES { sAddress = 0x8004, pszLabel = "ACCIA   " },
												new FLEX_EQUATES { sAddress = 0xA080, pszLabel = "LINBUF  " },
												new FLEX_EQUATES { sAddress = 0xAC00, pszLabel = "TTYBS   " },
												new FLEX_EQUATES { sAddress = 0xAC01, pszLabel = "TTYDEL  " },
												new FLEX_EQUATES { sAddress = 0xAC02, pszLabel = "TTYEOL  " },
												new FLEX_EQUATES { sAddress = 0xAC03, pszLabel = "TTYDP   " },
												new FLEX_EQUATES { sAddress = 0xAC04, pszLabel = "TTYWD   " },
												new FLEX_EQUATES { sAddress = 0xAC05, pszLabel = "TTYNL   " },
												new FLEX_EQUATES { sAddress = 0xAC06, pszLabel = "TTYTB   " },
												new FLEX_EQUATES { sAddress = 0xAC07, pszLabel = "TTYBE   " },
												new FLEX_EQUATES { sAddress = 0xAC08, pszLabel = "TTYEJ   " },
												new FLEX_EQUATES { sAddress = 0xAC09, pszLabel = "TTYPS   " },
												new FLEX_EQUATES { sAddress = 0xAC0A, pszLabel = "TTYESC  " },
												new FLEX_EQUATES { sAddress = 0xAC0B, pszLabel = "SYSDRV  " },
												new FLEX_EQUATES { sAddress = 0xAC0C, pszLabel = "WRKDRV  " },
												new FLEX_EQUATES { sAddress = 0xAC0E, pszLabel = "SYSMTH  " },
												new FLEX_EQUATES { sAddress = 0xAC0F, pszLabel = "SYSDAY  " },
												new FLEX_EQUATES { sAddress = 0xAC10, pszLabel = "SYSYR   " },
												new FLEX_EQUATES { sAddress = 0xAC11, pszLabel = "LSTTRM  " },
												new FLEX_EQUATES { sAddress = 0xAC12, pszLabel = "UCMDTB  " },
												new FLEX_EQUATES { sAddress = 0xAC14, pszLabel = "LINPTR  " },
												new FLEX_EQUATES { sAddress = 0xAC16, pszLabel = "ESCRET  " },
												new FLEX_EQUATES { sAddress = 0xAC18, pszLabel = "CURCHR  " },
												new FLEX_EQUATES { sAddress = 0xAC19, pszLabel = "PRVCHR  " },
												new FLEX_EQUATES { sAddress = 0xAC1A, pszLabel = "CURLIN  " },
												new FLEX_EQUATES { sAddress = 0xAC1B, pszLabel = "LDROFF  " },
												new FLEX_EQUATES { sAddress = 0xAC1D, pszLabel = "XFERFG  " },
												new FLEX_EQUATES { sAddress = 0xAC1E, pszLabel = "XFERAD  " },
												new FLEX_EQUATES { sAddress = 0xAC20, pszLabel = "ERRTYP  " },
												new FLEX_EQUATES { sAddress = 0xAC21, pszLabel = "SPECIO  " },
												new FLEX_EQUATES { sAddress = 0xAC22, pszLabel = "OUTSW   " },
												new FLEX_EQUATES { sAddress = 0xAC23, pszLabel = "INSW    " },
												new FLEX_EQUATES { sAddress = 0xAC24, pszLabel = "OUTFIL  " },
												new FLEX_EQUATES { sAddress = 0xAC26, pszLabel = "INFIL   " },
												new FLEX_EQUATES { sAddress = 0xAC28, pszLabel = "CMDFLG  " },
												new FLEX_EQUATES { sAddress = 0xAC29, pszLabel = "CURCLM  " },
												new FLEX_EQUATES { sAddress = 0xAC2B, pszLabel = "MEMEND  " },
												new FLEX_EQUATES { sAddress = 0xAC2D, pszLabel = "ERRVEC  " },
												new FLEX_EQUATES { sAddress = 0xAC2F, pszLabel = "FILEKO  " },
												new FLEX_EQUATES { sAddress = 0xAC33, pszLabel = "CPUTYP  " },
												new FLEX_EQUATES { sAddress = 0xAC35, pszLabel = "PRTADR  " },
												new FLEX_EQUATES { sAddress = 0xAC37, pszLabel = "PRTLNG  " },
												new FLEX_EQUATES { sAddress = 0xAC39, pszLabel = "PRTDVC  " },
												new FLEX_EQUATES { sAddress = 0xACC0, pszLabel = "PINIT   " },
												new FLEX_EQUATES { sAddress = 0xACD8, pszLabel = "PCHK    " },
												new FLEX_EQUATES { sAddress = 0xACE4, pszLabel = "POUT    " },
												new FLEX_EQUATES { sAddress = 0xAD00, pszLabel = "COLDS   " },
												new FLEX_EQUATES { sAddress = 0xAD03, pszLabel = "WARMS   " },
												new FLEX_EQUATES { sAddress = 0xAD06, pszLabel = "RENTER  " },
												new FLEX_EQUATES { sAddress = 0xAD09, pszLabel = "INCH    " },
												new FLEX_EQUATES { sAddress = 0xAD0C, pszLabel = "INCH2   " },
												new FLEX_EQUATES { sAddress = 0xAD0F, pszLabel = "OUTCH   " },
												new FLEX_EQUATES { sAddress = 0xAD12, pszLabel = "OUTCH2  " },
												new FLEX_EQUATES { sAddress = 0xAD15, pszLabel = "GETCHR  " },
												new FLEX_EQUATES { sAddress = 0xAD18, pszLabel = "PUTCHR  " },
												new FLEX_EQUATES { sAddress = 0xAD1B, pszLabel = "INBUFF  " },
												new FLEX_EQUATES { sAddress = 0xAD1E, pszLabel = "PSTRNG  " },
												new FLEX_EQUATES { sAddress = 0xAD21, pszLabel = "CLASS   " },
												new FLEX_EQUATES { sAddress = 0xAD24, pszLabel = "PCRLF   " },
												new FLEX_EQUATES { sAddress = 0xAD27, pszLabel = "NXTCH   " },
												new FLEX_EQUATES { sAddress = 0xAD2A, pszLabel = "RSTRIO  " },
												new FLEX_EQUATES { sAddress = 0xAD2D, pszLabel = "GETFIL  " },
												new FLEX_EQUATES { sAddress = 0xAD30, pszLabel = "LOAD    " },
												new FLEX_EQUATES { sAddress = 0xAD33, pszLabel = "SETEXT  " },
												new FLEX_EQUATES { sAddress = 0xAD36, pszLabel = "ADDBX   " },
												new FLEX_EQUATES { sAddress = 0xAD39, pszLabel = "OUTDEC  " },
												new FLEX_EQUATES { sAddress = 0xAD3C, pszLabel = "OUTHEX  " },
												new FLEX_EQUATES { sAddress = 0xAD3F, pszLabel = "RPTERR  " },
												new FLEX_EQUATES { sAddress = 0xAD42, pszLabel = "GETHEX  " },
												new FLEX_EQUATES { sAddress = 0xAD45, pszLabel = "OUTADR  " },
												new FLEX_EQUATES { sAddress = 0xAD48, pszLabel = "INDEC   " },
												new FLEX_EQUATES { sAddress = 0xAD4B, pszLabel = "DOCMND  " },
												new FLEX_EQUATES { sAddress = 0xAD4E, pszLabel = "STAT    " },
												new FLEX_EQUATES { sAddress = 0xA840, pszLabel = "SYSFCB  " },
												new FLEX_EQUATES { sAddress = 0xB400, pszLabel = "FMSINT  " },
												new FLEX_EQUATES { sAddress = 0xB403, pszLabel = "FMSCLS  " },
												new FLEX_EQUATES { sAddress = 0xB406, pszLabel = "FMSCALL " },
												new FLEX_EQUATES { sAddress = 0, pszLabel = null },
											};

			// Only the array reference is kept, so the field and the local name the same entries.
			stFlex2Equates = stFlexEquates;

			// This has the same labels in the same order as the FLEX table above, at different
			// addresses, and it also ends with the address 0, null label entry. Keep the two
			// tables in step when adding a label.
			FLEX_EQUATES[] stFlexNineEquates = new FLEX_EQUATES[] {
												new FLEX_EQUATES { sAddress = 0xE004, pszLabel = "ACCIA   " },
												new FLEX_EQUATES { sAddress = 0xC080, pszLabel = "LINBUF  " },
												new FLEX_EQUATES { sAddress = 0xCC00, pszLabel = "TTYBS   " },
												new FLEX_EQUATES { sAddress = 0xCC01, pszLabel = "TTYDEL  " },
												new FLEX_EQUATES { sAddress = 0xCC02, pszLabel = "TTYEOL  " },
												new FLEX_EQUATES { sAddress = 0xCC03, pszLabel = "TTYDP   " },
												new FLEX_EQUATES { sAddress = 0xCC04, pszLabel = "TTYWD   " },
												new FLEX_EQUATES { sAddress = 0xCC05, pszLabel = "TTYNL   " },
												new FLEX_EQUATES { sAddress = 0xCC06, pszLabel = "TTYTB   " },
												new FLEX_EQUATES { sAddress = 0xCC07, pszLabel = "TTYBE   " },
												new FLEX_EQUATES { sAddress = 0xCC08, pszLabel = "TTYEJ   " },
												new FLEX_EQUATES { sAddress = 0xCC09, pszLabel = "TTYPS   " },
												new FLEX_EQUATES { sAddress = 0xCC0A, pszLabel = "TTYESC  " },
												new FLEX_EQUATES { sAddress = 0xCC0B, pszLabel = "SYSDRV  " },
												new FLEX_EQUATES { sAddress = 0xCC0C, pszLabel = "WRKDRV  " },
												new FLEX_EQUATES { sAddress = 0xCC0E, pszLabel = "SYSMTH  " },
												new FLEX_EQUATES { sAddress = 0xCC0F, pszLabel = "SYSDAY  " },
												new FLEX_EQUATES { sAddress = 0xCC10, pszLabel = "SYSYR   " },
												new FLEX_EQUATES { sAddress = 0xCC11, pszLabel = "LSTTRM  " },
												new FLEX_EQUATES { sAddress = 0xCC12, pszLabel = "UCMDTB  " },
												new FLEX_EQUATES { sAddress = 0xCC14, pszLabel = "LINPTR  " },
												new FLEX_EQUATES { sAddress = 0xCC16, pszLabel = "ESCRET  " },
												new FLEX_EQUATES { sAddress = 0xCC18, pszLabel = "CURCHR  " },
												new FLEX_EQUATES { sAddress = 0xCC19, pszLabel = "PRVCHR  " },
												new FLEX_EQUATES { sAddress = 0xCC1A, pszLabel = "CURLIN  " },
												new FLEX_EQUATES { sAddress = 0xCC1B, pszLabel = "LDROFF  " },
												new FLEX_EQUATES { sAddress = 0xCC1D, pszLabel = "XFERFG  " },
												new FLEX_EQUATES { sAddress = 0xCC1E, pszLabel = "XFERAD  " },
												new FLEX_EQUATES { sAddress = 0xCC20, pszLabel = "ERRTYP  " },
												new FLEX_EQUATES { sAddress = 0xCC21, pszLabel = "SPECIO  " },
												new FLEX_EQUATES { sAddress = 0xCC22, pszLabel = "OUTSW   " },
												new FLEX_EQUATES { sAddress = 0xCC23, pszLabel = "INSW    " },
												new FLEX_EQUATES { sAddress = 0xCC24, pszLabel = "OUTFIL  " },
												new FLEX_EQUATES { sAddress = 0xCC26, pszLabel = "INFIL   " },
												new FLEX_EQUATES { sAddress = 0xCC28, pszLabel = "CMDFLG  " },
												new FLEX_EQUATES { sAddress = 0xCC29, pszLabel = "CURCLM  " },
												new FLEX_EQUATES { sAddress = 0xCC2B, pszLabel = "MEMEND  " },
												new FLEX_EQUATES { sAddress = 0xCC2D, pszLabel = "ERRVEC  " },
												new FLEX_EQUATES { sAddress = 0xCC2F, pszLabel = "FILEKO  " },
												new FLEX_EQUATES { sAddress = 0xCC33, pszLabel = "CPUTYP  " },
												new FLEX_EQUATES { sAddress = 0xCC35, pszLabel = "PRTADR  " },
												new FLEX_EQUATES { sAddress = 0xCC37, pszLabel = "PRTLNG  " },
												new FLEX_EQUATES { sAddress = 0xCC39, pszLabel = "PRTDVC  " },
												new FLEX_EQUATES { sAddress = 0xCCC0, pszLabel = "PINIT   " },
												new FLEX_EQUATES { sAddress = 0xCCD8, pszLabel = "PCHK    " },
												new FLEX_EQUATES { sAddress = 0xCCE4, pszLabel = "POUT    " },
												new FLEX_EQUATES { sAddress = 0xCD00, pszLabel = "COLDS   " },
												new FLEX_EQUATES { sAddress = 0xCD03, pszLabel = "WARMS   " },
												new FLEX_EQUATES { sAddress = 0xCD06, pszLabel = "RENTER  " },
												new FLEX_EQUATES { sAddress = 0xCD09, pszLabel = "INCH    " },
												new FLEX_EQUATES { sAddress = 0xCD0C, pszLabel = "INCH2   " },
												new FLEX_EQUATES { sAddress = 0xCD0F, pszLabel = "OUTCH   " },
												new FLEX_EQUATES { sAddress = 0xCD12, pszLabel = "OUTCH2  " },
												new FLEX_EQUATES { sAddress = 0xCD15, pszLabel = "GETCHR  " },
												new FLEX_EQUATES { sAddress = 0xCD18, pszLabel = "PUTCHR  " },
												new FLEX_EQUATES { sAddress = 0xCD1B, pszLabel = "INBUFF  " },
												new FLEX_EQUATES { sAddress = 0xCD1E, pszLabel = "PSTRNG  " },
												new FLEX_EQUATES { sAddress = 0xCD21, pszLabel = "CLASS   " },
												new FLEX_EQUATES { sAddress = 0xCD24, pszLabel = "PCRLF   " },
												new FLEX_EQUATES { sAddress = 0xCD27, pszLabel = "NXTCH   " },
												new FLEX_EQUATES { sAddress = 0xCD2A, pszLabel = "RSTRIO  " },
												new FLEX_EQUATES { sAddress = 0xCD2D, pszLabel = "GETFIL  " },
												new FLEX_EQUATES { sAddress = 0xCD30, pszLabel = "LOAD    " },
												new FLEX_EQUATES { sAddress = 0xCD33, pszLabel = "SETEXT  " },
												new FLEX_EQUATES { sAddress = 0xCD36, pszLabel = "ADDBX   " },
												new FLEX_EQUATES { sAddress = 0xCD39, pszLabel = "OUTDEC  " },
												new FLEX_EQUATES { sAddress = 0xCD3C, pszLabel = "OUTHEX  " },
												new FLEX_EQUATES { sAddress = 0xCD3F, pszLabel = "RPTERR  " },
												new FLEX_EQUATES { sAddress = 0xCD42, pszLabel = "GETHEX  " },
												new FLEX_EQUATES { sAddress = 0xCD45, pszLabel = "OUTADR  " },
												new FLEX_EQUATES { sAddress = 0xCD48, pszLabel = "INDEC   " },
												new FLEX_EQUATES { sAddress = 0xCD4B, pszLabel = "DOCMND  " },
												new FLEX_EQUATES { sAddress = 0xCD4E, pszLabel = "STAT    " },
												new FLEX_EQUATES { sAddress = 0xC840, pszLabel = "SYSFCB  " },
												new FLEX_EQUATES { sAddress = 0xD400, pszLabel = "FMSINT  " },
												new FLEX_EQUATES { sAddress = 0xD403, pszLabel = "FMSCLS  " },
												new FLEX_EQUATES { sAddress = 0xD406, pszLabel = "FMSCALL " },
												new FLEX_EQUATES { sAddress = 0, pszLabel = null },
											};

			// As with the FLEX table, the field holds the same array, not a copy.
			stFlex9Equates = stFlexNineEquates;

			// Offsets from 0
			OFFSET_COMMENT = 48;
			// Column start positions for a listing line, counted from 0, in ascending order. For
			// example, the label starts at 14 and the mnemonic at 25, so the label field is 11
			// characters wide. Shrinking a gap below the width of the text placed in it would run
			// the columns together.
			OFFSET_OPERAND = 34;
			OFFSET_MODIFIER = 29;
			OFFSET_MNEUMONIC = 25;
			OFFSET_LABEL = 14;
			OFFSET_OPERAND_VALUE = 9;
			OFFSET_OPCODE_VALUE = 6;

			// Spacing
			m_nSpaceAfterAddrValue = 2;
			m_nSpaceAfterOpCodeValue = 1;
			m_nSpaceAfterOperandValue = 1;
			m_nSpaceAfterLabel = 3;
			m_nSpaceAfterMneumonic = 1;
			m_nSpaceAfterModifier = 4;
			m_nSpaceAfterOperand = 5;

			os9ModuleHeaderData = new OS9ModuleHeaderData();

			// -1 means no find-what entry is selected yet.
			m_nFindWhatComboIndex = -1;
			m_listFindWhat = new List<string>();

			// 0x10000 bytes covers every 16-bit address from 0x0000 to 0xFFFF, so any address can
			// index this array directly.
			m_memoryArray = new byte[0x10000];			// 64K
			// This array runs parallel to the memory image, one flag byte per address, so both
			// must stay the same size.
			m_memoryArrayFlags = new byte[0x10000];		// 64K

			m_strLabel = "";
			m_strBeforeComment = "";
			m_strEndComment = "";
			m_strAfterComment = "";
			m_strPseudoOperand = "";

			bfh = new BinaryFileHeader();

			affh = new AbsoluteFileFormatHeader();

			binaryFileComment = "";

			oscTable = new List<OSCTableEntry>();

			// The descriptions are matched to oscTable by position. This list must have at least
			// as many entries as oscTable, or the copy loop below throws. Entry 49 is empty, so
			// the call at that position gets an empty description.
			oscallDescriptions = new string[]
			{
				"Indirect call",
				"Index indirect call",
				"Execute a program",
				"Fork a task Rtn: new task starts just after call, old task start at call + 2 bytes, old task: <new_task's_ID> in D",
				"Wait Rtn: <task_ID> in D, <term_status> in X",
				"Terminate task Exp: <term_ status> in D",
				"Change amount of memory",
				"Grow stack Exp: <address> in X",
				"Catch program interrupt Rtn: <old_address> in D",
				"Send program interrupt Exp: <task_ID> in D",
				"Open file Rtn: <file_des> in D",
				"Create a file Rtn: <file_des> in D",
				"Read file Exp: <file_des> in D, Rtn: <bytes_read> in D",
				"Write file Exp: <file_des> in D Rtn: <bytes_written> in D",
				"Seek to file position Exp: <file_des> in D Rtn: <position> in D",
				"Close file",
				"Duplicate open file Rtn: <new_file_des> in D Exp: <current_file_des> in D <requested~file_des> in X",
				"Duplicate specified file Rtn: <new_file_des> in D",
				"Link to file",
				"Unlink from file",
				"Make special file or directory",
				"Change directory",
				"Lock task in memory",
				"Change file owner",
				"Change access permission Exp: <file_des> in D",
				"Check access permission sys chacc,<file_name>,<perm_mask>",
				"Set default access permission Exp: <file_des> in D",
				"Get open file status Exp: <file_des> in D",
				"Get file status",
				"Mount device",
				"Unmount device  ",
				"Create pipe Rtn: <read_file des> in D <write_file_des> in X",
				"Get task ID Rtn: <task_ID> in D",
				"Get user ID Rtn: <actual_user ID> in D, <effective_user_ID> in X",
				"Set user ID Exp: <user_ID> in D",
				"Set priority bias Exp: <priority> in D",
				"Request contiguous",
				"Profile task",
				"Set SWI2 vector <previous trap address in D>",
				"Get time",
				"Set time Exp: <time> in D",
				"Get task time",
				"Update file systems",
				"Sleep for some seconds Exp: <seconds> in D",
				"Stop until interrupted ",
				"Get terminal status Exp: <file_des> in D",
				"Set terminal status Exp: <file_des> in D",
				"Lock record Exp: <file_des> in D",
				"Unlock record Exp: <file_des> 1n D",
				"",
				"Enable or disable system accounting",
				"Get terminal number Rtn: <tty_num> in D",
				"Set file time Exp: <time> in D"
			};

			args = new List<string>();

			searchString = "";

			// 1 is the starting search direction.
			searchDirection = 1;

			searchStrings = new List<string>();

			// Starts true so the first symbol lookup sorts the table before using it.
			symbolTableNeedsSorting = true;

			currentControlInfo = new CONTROL_INFO();

			csSendOutMessage = "";

			os9SystemCallsUsed = new List<OS9SystemCall>();
			subRoutines = new Dictionary<int, string>();

			// These current-address markers start at 0xffff, the top of the address space, rather
			// than 0, because 0 is a valid load address.
			sDoByteCurrentAddress = 0xffff;
			sDoCharacterCurrentAddress = 0xffff;

			sCurrentFCBAddress = 0xffff;

			currentFCBLine = "";
			currentFCSLine = "";

			// -1 means no listing row has been selected yet.
			previousListViewIndex = -1;
			currentListViewIndex = -1;

			// This array holds a fixed number of remembered listing lines. A position of -1 means
			// nothing has been recorded yet.
			lineList = new int[MAX_LINES_REMEMBERED];
			lineListPosition = -1;

			sizeDialogShowReferences = new Size(0, 0);

			// This copies the command-line arguments into a list that can be changed later.
			foreach (string cArg in _args)
				args.Add(cArg);

			// The designer creates the controls here. The heading setup and radio button changes
			// below would fail if they ran before this call.
			InitializeComponent();

			InitControlsListHeadings();
			InitListingListHeadings();

			// Initial default
			radioButtonNoOS.Enabled = true;
			radioButtonNoOS.Checked = false;
			radioButtonFLEXOS.Enabled = true;
			radioButtonFLEXOS.Checked = false;
			radioButtonOS9Module.Enabled = false;
			radioButtonOS9Module.Checked = false;
			radioButtonUniFLEXFile.Enabled = false;
			radioButtonUniFLEXFile.Checked = false;

			// Fill in the OSC table entries
			oscTable.Clear();

			OSCTableEntry ost = new OSCTableEntry();
			ost = new OSCTableEntry();
			ost.sysCallName = "ind";
			// operandCount tells how many operandType slots are used. Slots beyond that count are
			// left unset and are not meaningful.
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "indx";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "exec";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "fork";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "wait";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "term";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "break";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "stack";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "cpint";
			ost.operandCount = 2;
			ost.operandType[0] = 0;
			ost.operandType[1] = 2;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "spint";
			ost.operandCount = 1;
			ost.operandType[0] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "open";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "create";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "read";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "write";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "seek";
			ost.operandCount = 3;
			ost.operandType[0] = 0;
			ost.operandType[1] = 0;
			ost.operandType[2] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "close";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "dup";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "dups";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "link";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "unlink";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "crtsd";
			ost.operandCount = 3;
			ost.operandType[0] = 1;
			ost.operandType[1] = 0;
			ost.operandType[2] = 2;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "chdir";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "lock";
			ost.operandCount = 1;
			ost.operandType[0] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "chown";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "chprm";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "chacc";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "defacc";
			ost.operandCount = 1;
			ost.operandType[0] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "ofstat";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "status";
			ost.operandCount = 2;
			ost.operandType[0] = 1;
			ost.operandType[1] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "mount";
			ost.operandCount = 3;
			ost.operandType[0] = 1;
			ost.operandType[1] = 1;
			ost.operandType[2] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "unmnt";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "crpipe";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "gtid";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "guid";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "suid";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "setpr";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "cdata";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "profil";
			ost.operandCount = 4;
			ost.operandType[0] = 1;
			ost.operandType[1] = 1;
			ost.operandType[2] = 0;
			ost.operandType[3] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "trap";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "time";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "stime";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "ttime";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "update";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "alarm";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "stop";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "ttyget";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "ttyset";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "lrec";
			ost.operandCount = 1;
			ost.operandType[0] = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "urec";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "systat";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "sacct";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "ttynum";
			ost.operandCount = 0;
			oscTable.Add(ost);

			ost = new OSCTableEntry();
			ost.sysCallName = "filtim";
			ost.operandCount = 1;
			ost.operandType[0] = 1;
			oscTable.Add(ost);

			// MAXCAL is the highest valid index, not the count. With 53 entries it is 52, which is
			// why the loop below uses <=.
			MAXCAL = oscTable.Count - 1;

			for (int i = 0; i <= MAXCAL; i++)
				oscTable[i].sysCallDescription = oscallDescriptions[i];

			m_listFindWhat.Clear();

			// The table is indexed first by page and then by opcode byte. Page 0 holds single-byte
			// opcodes. Pages 1 and 2 hold the opcodes that follow the 0x10 and 0x11 prefix bytes,
			// which is why those two page-0 entries carry page numbers 1 and 2. Every row must
			// hold exactly 256 entries for the rectangular initializer to compile. Undefined
			// opcodes use the "~~~~~" mnemonic with a length of 1, so decoding moves past a single
			// byte and carries on.
			op_table_6809 = new OpCodes6809[,]
			{
				// 6809 Native mode opcodes
				{
					/* 0x00 ip = 0 NEG direct */new OpCodes6809(0,"NEG  ",0x00,AM_DIRECT_6809,2,6), /* 0x01 p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x01,AM_ILLEGAL,1,1), /* 0x02 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x02,AM_ILLEGAL,1,1), /* 0x03 ip = 0 COM direct*/
					new OpCodes6809(0,"COM  ",0x03,AM_DIRECT_6809,2,6), /* 0x04 LSR direct*/ new OpCodes6809(0,"LSR  ",0x04,AM_DIRECT_6809,2,6), /* 0x05 p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x05,AM_ILLEGAL,1,1), /* 0x06 ip = 0 ROR direct*/ new OpCodes6809(0,"ROR  ",0x06,AM_DIRECT_6809,2,6),
					/* 0x07 ip = 0 ASR direct*/
					new OpCodes6809(0,"ASR  ",0x07,AM_DIRECT_6809,2,6), /* 0x08 ip = 0 LSL, ASL direct*/ new OpCodes6809(0,"ASL  ",0x08,AM_DIRECT_6809,2,6),
					/* 0x09 ip = 0 ROL direct*/
					new OpCodes6809(0,"ROL  ",0x09,AM_DIRECT_6809,2,6), /* 0x0a ip = 0 DEC direct*/ new OpCodes6809(0,"DEC  ",0x0a,AM_DIRECT_6809,2,6),
					/* 0x0b p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x0b,AM_ILLEGAL,1,1), /* 0x0c ip = 0 INC direct*/ new OpCodes6809(0,"INC  ",0x0c,AM_DIRECT_6809,2,6),
					/* 0x0d ip = 0 TST direct*/
					new OpCodes6809(0,"TST  ",0x0d,AM_DIRECT_6809,2,6), /* 0x0e ip = 0 JMP direct*/ new OpCodes6809(0,"JMP  ",0x0e,AM_DIRECT_6809,2,3),
					/* 0x0f ip = 0 CLR direct*/
					new OpCodes6809(0,"CLR  ",0x0f,AM_DIRECT_6809,2,6), /* 0x10 p = 2 Page 2*/ new OpCodes6809(1,"     ",0x10,AM_PAGE2,0,0),
					/* 0x11 p = 3 Page 3*/
					new OpCodes6809(2,"     ",0x11,AM_PAGE3,0,0), /* 0x12 ip = 0 NOP */ new OpCodes6809(0,"NOP  ",0x12,1,1,2),
					/* 0x13 ip = 0 SYNC*/
					new OpCodes6809(0,"SYNC ",0x13,1,1,2), /* 0x14 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x14,AM_ILLEGAL,1,1),
					/* 0x15 p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x15,AM_ILLEGAL,1,1), /* 0x16 ip = 0 LBRA relative*/ new OpCodes6809(0,"LBRA ",0x16,32,3,5),
					/* 0x17 LBSR relative*/
					new OpCodes6809(0,"LBSR ",0x17,32,3,9), /* 0x18 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x18,AM_ILLEGAL,1,1),
					/* 0x19 ip = 0 DAA inherent*/
					new OpCodes6809(0,"DAA  ",0x19,1,1,2), /* 0x1A ip = 0 ORCC immediate*/ new OpCodes6809(0,"ORCC ",0x1a,4,2,3),
					/* 0x1b p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x1b,AM_ILLEGAL,1,1), /* 0x1c ip = 0 ANDCC immediate*/ new OpCodes6809(0,"ANDCC",0x1c,4,2,3),
					/* 0x1d ip = 0 SEX inherent*/
					new OpCodes6809(0,"SEX  ",0x1d,1,1,2), /*0x1e ip = 0 EXG row first*/ new OpCodes6809(0,"EXG  ",0x1e,1,2,8),
					/*0x1f ip = 0 TFR row first*/
					new OpCodes6809(0,"TFR  ",0x1f,1,2,6), /* 0x20 ip = 0 BRA relative */ new OpCodes6809(0,"BRA  ",0x20,32,2,3),
					/* 0x21 BRN relative*/
					new OpCodes6809(0,"BRN  ",0x21,32,2,3), /* 0x22 BHI relative*/ new OpCodes6809(0,"BHI  ",0x22,32,2,3),
					/*0x23 BLS relative*/
					new OpCodes6809(0,"BLS  ",0x23,32,2,3), /* 0x24 BCC relative*/ new OpCodes6809(0,"BCC  ",0x24,32,2,3),
					/* 0x25 BCS relative*/
					new OpCodes6809(0,"BCS  ",0x25,32,2,3), /* 0x26 BNE relative*/ new OpCodes6809(0,"BNE  ",0x26,32,2,3),
					/*0x27 BEQ relative*/
					new OpCodes6809(0,"BEQ  ",0x27,32,2,3), /* 0x28 BVC relative*/ new OpCodes6809(0,"BVC  ",0x28,32,2,3),
					/*0x29 BVS relative*/
					new OpCodes6809(0,"BVS  ",0x29,32,2,3), /* 0x2a BPL relative*/ new OpCodes6809(0,"BPL  ",0x2a,32,2,3),
					/*0x2b BMI relative*/
					new OpCodes6809(0,"BMI  ",0x2b,32,2,3), /* 0x2c BGE relative*/ new OpCodes6809(0,"BGE  ",0x2c,32,2,3),
					/*0x2d BLT relative*/
					new OpCodes6809(0,"BLT  ",0x2d,32,2,3), /* 0x2e BGT relative*/ new OpCodes6809(0,"BGT  ",0x2e,32,2,3),
					/* 0x2f BLE relative*/
					new OpCodes6809(0,"BLE  ",0x2f,32,2,3), /* 0x30 LEA X indexed*/ new OpCodes6809(0,"LEA X",0x30,2,2,4),
					/* 0x31 LEA Y indexed*/
					new OpCodes6809(0,"LEA Y",0x31,2,2,4), /* 0x32 LEA S indexed*/ new OpCodes6809(0,"LEA S",0x32,2,2,4),
					/* 0x33 LEA U indexed*/
					new OpCodes6809(0,"LEA U",0x33,2,2,4), /* 0x34 PSH S*/ new OpCodes6809(0,"PSH S",0x34,1,2,5),
					/* 0x35 PUL S*/
					new OpCodes6809(0,"PUL S",0x35,1,2,5), /* 0x36 PSH U*/ new OpCodes6809(0,"PSH U",0x36,1,2,5),
					/* 0x37 PUL U*/
					new OpCodes6809(0,"PUL U",0x37,1,2,5), /* 0x38 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x38,AM_ILLEGAL,1,1),
					/* 0x39 RTS */ new OpCodes6809(0,"RTS  ",0x39,1,1,5),
					/*0x3A ABX*/ new OpCodes6809(0,"ABX  ",0x3a,1,1,3),
					/*0x3B RTI*/ new OpCodes6809(0,"RTI  ",0x3b,1,1,6),
					/*0x3C CWAI*/ new OpCodes6809(0,"CWAI ",0x3c,4,2,20),
					/*0x3D MUL*/ new OpCodes6809(0,"MUL  ",0x3d,1,1,11),
					/* 0x3E p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x3e,AM_ILLEGAL,1,1),
					/*0x3F SWI*/ new OpCodes6809(0,"SWI  ",0x3f,1,1,12),
					/* 0x40 ip = 0 NEGA inherent */ new OpCodes6809(0,"NEG A",0x40,1,1,2), /* 0x41 p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x41,AM_ILLEGAL,1,1), /* 0x42 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x42,AM_ILLEGAL,1,1),
					/* 0x43 ip = 0 COMA inherent*/ new OpCodes6809(0,"COM A",0x43,1,1,2), /* 0x44 ip = 0 LSRA */ new OpCodes6809(0,"LSR A",0x44,1,1,2),
					/* 0x45 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x45,AM_ILLEGAL,1,1), /* 0x46 ip = 0 RORA inherent*/
					new OpCodes6809(0,"ROR A",0x46,1,1,2), /* 0x47 ip = 0 ASRA inherent*/ new OpCodes6809(0,"ASR A",0x47,1,1,2),
					/*0x48 ip = 0 ASLA inherent */
					new OpCodes6809(0,"ASL A",0x48,1,1,2), /* 0x49 ip = 0 ROLA inherent*/ new OpCodes6809(0,"ROL A",0x49,1,1,2),
					/* 0x4a ip = 0 DECA inherent*/
					new OpCodes6809(0,"DEC A",0x4a,1,1,2), /* 0x4b p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x4b,AM_ILLEGAL,1,1),
					/* 0x4c ip = 0 INCA inherent*/
					new OpCodes6809(0,"INC A",0x4c,1,1,2), /* 0x4d ip = 0 TSTA inherent*/ new OpCodes6809(0,"TST A",0x4d,1,1,2),
					/* 0x4e p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x4e,AM_ILLEGAL,1,1), /* 0x4f ip = 0 CLRA inherent */ new OpCodes6809(0,"CLR A",0x4f,1,1,2),
					/* 0x50 ip = 0 NEGB inherent */
					new OpCodes6809(0,"NEG B",0x50,1,1,2), /* 0x51 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x51,AM_ILLEGAL,1,1),
					/* 0x52 p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x52,AM_ILLEGAL,1,1), /* 0x53 ip = 0 COMB inherent*/ new OpCodes6809(0,"COM B",0x53,1,1,2),
					/* 0x54 ip = 0 LSRB inherent*/
					new OpCodes6809(0,"LSR B",0x54,1,1,2), /* 0x55 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x55,AM_ILLEGAL,1,1),
					/* 0x56 ip = 0 RORB inherent*/
					new OpCodes6809(0,"ROR B",0x56,1,1,2), /* 0x57 ip = 0 ASRB inherent*/ new OpCodes6809(0,"ASR B",0x57,1,1,2),
					/*0x58 ip = 0 ASLB, LSLB inherent*/
					new OpCodes6809(0,"ASL B",0x58,1,1,2), /* 0x59 ip = 0 ROLB inherent*/ new OpCodes6809(0,"ROL B",0x59,1,1,2),
					/* 0x5a ip = 0 DECB inherent */ new OpCodes6809(0,"DEC B",0x5a,1,1,2), /* 0x5b p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x5b,AM_ILLEGAL,1,1), /* 0x5c ip = 0 INCB inherent */ new OpCodes6809(0,"INC B",0x5c,1,1,2),
					/* 0x5d ip = 0 TSTB inherent */ new OpCodes6809(0,"TST B",0x5d,1,1,2), /* 0x5e p = 1 illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x5e,AM_ILLEGAL,1,1), /* 0x5f ip = 0 CLRB inherent */ new OpCodes6809(0,"CLR B",0x5f,1,1,2),
					/* 0x60 ip = 0 NEG indexed*/
					new OpCodes6809(0,"NEG  ",0x60,2,2,7), /* 0x61 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x61,AM_ILLEGAL,1,1),
					/*0x62 p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x62,AM_ILLEGAL,1,1), /* 0x63 ip = 0 COM indexed*/ new OpCodes6809(0,"COM  ",0x63,2,2,7),
					/*0x64 ip = 0 LSR indexed*/
					new OpCodes6809(0,"LSR  ",0x64,2,2,7), /* 0x65 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x65,AM_ILLEGAL,1,1),
					/* 0x66 ip = 0 ROR indexed */ new OpCodes6809(0,"ROR  ",0x66,2,2,7), /* 0x67 ip = 0 ASR indexed*/
					new OpCodes6809(0,"ASR  ",0x67,2,2,7), /* 0x68 ip = 0 ASL indexed*/ new OpCodes6809(0,"ASL  ",0x68,2,2,7),
					/*0x69 ip = 0 ROL indexed*/
					new OpCodes6809(0,"ROL  ",0x69,2,2,7), /* 0x6a ip = 0 DEC indexed*/ new OpCodes6809(0,"DEC  ",0x6a,2,2,7),
					/* 0x6b p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x6b,AM_ILLEGAL,1,1), /* 0x6c ip = 0 INC indexed*/ new OpCodes6809(0,"INC  ",0x6c,2,2,7),
					/*0x6d ip = 0 TST indexed*/
					new OpCodes6809(0,"TST  ",0x6d,2,2,7), /* 0x6e ip = 0 JMP indexed*/ new OpCodes6809(0,"JMP  ",0x6e,2,2,4),
					/*0x6f ip = 0 CLR indexed */
					new OpCodes6809(0,"CLR  ",0x6f,2,2,7), /* 0x70 ip = 0 NEG extended */ new OpCodes6809(0,"NEG  ",0x70,16,3,6),
					/* 0x71 p = 1 Illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x71,AM_ILLEGAL,1,1), /* 0x72 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x72,AM_ILLEGAL,1,1),
					/* 0x73 ip = 0 COM extended*/
					new OpCodes6809(0,"COM  ",0x73,16,3,6), /* 0x74 ip = 0 LSR extended*/ new OpCodes6809(0,"LSR  ",0x74,16,3,6),
					/* 0x75 p = 1 Illegal OpCode*/ new OpCodes6809(0,"~~~~~",0x75,AM_ILLEGAL,1,1), /* 0x76 ip = 0 ROR extended*/
					new OpCodes6809(0,"ROR  ",0x76,16,3,6), /* 0x77 ip = 0 ASR extended*/ new OpCodes6809(0,"ASR  ",0x77,16,3,6),
					/* 0x78 ip = 0 ASL extended */ new OpCodes6809(0,"ASL  ",0x78,16,3,6), /* 0x79 ip = 0 ROL extended*/
					new OpCodes6809(0,"ROL  ",0x79,16,3,6), /* 0x7a ip = 0 DEC extended*/ new OpCodes6809(0,"DEC  ",0x7a,16,3,6),
					/*0x7b p = 1 illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x7b,AM_ILLEGAL,1,1), /* 0x7c ip = 0 INC extended*/ new OpCodes6809(0,"INC  ",0x7c,16,3,6),
					/*0x7d ip = 0 TST extended*/
					new OpCodes6809(0,"TST  ",0x7d,16,3,6), /* 0x7e ip = 0 JMP extended*/ new OpCodes6809(0,"JMP  ",0x7e,16,3,3),
					/*0x7f ip = 0 CLR extended */
					new OpCodes6809(0,"CLR  ",0x7f,16,3,6), /* 0x80 SUBA immediate */ new OpCodes6809(0,"SUB A",0x80,4,2,2),
					/* 0x81 CMPA immediate*/
					new OpCodes6809(0,"CMP A",0x81,4,2,2), /* 0x82 SBCA immediate*/ new OpCodes6809(0,"SBC A",0x82,4,2,2),
					/* 0x83 SUBD immediate*/
					new OpCodes6809(0,"SUB D",0x83,8,3,4), /* 0x84 ANDA immediate*/ new OpCodes6809(0,"AND A",0x84,4,2,2),
					/* 0x85 BITA immediate*/
					new OpCodes6809(0,"BIT A",0x85,4,2,2), /* 0x86 LDA immediate*/ new OpCodes6809(0,"LDA A",0x86,4,2,2),
					/* 0x87 p = 1 illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0x87,AM_ILLEGAL,1,1), /* 0x88 EORA immediate*/ new OpCodes6809(0,"EOR A",0x88,4,2,2),
					/*0x89 ADCA immediate*/
					new OpCodes6809(0,"ADC A",0x89,4,2,2), /* 0x8a ORA immediate*/ new OpCodes6809(0,"ORA A",0x8a,4,2,2),
					/*0x8b ADDA immediate*/
					new OpCodes6809(0,"ADD A",0x8b,4,2,2), /* 0x8c CMPX immediate*/ new OpCodes6809(0,"CMP X",0x8c,8,3,3),
					/* 0x8d BSR relative*/
					new OpCodes6809(0,"BSR  ",0x8d,32,2,6), /* 0x8e LDX immediate*/ new OpCodes6809(0,"LDX  ",0x8e,8,3,3),
					/* 0x8f p = 1 illegal OpCode */ new OpCodes6809(0,"~~~~~",0x8f,AM_ILLEGAL,1,1), /* 0x90 SUBA direct */ new OpCodes6809(0,"SUB A",0x90,AM_DIRECT_6809,2,4),
					/* 0x91 CMPA direct*/
					new OpCodes6809(0,"CMP A",0x91,AM_DIRECT_6809,2,4), /* 0x92 SBCA direct*/ new OpCodes6809(0,"SBC A",0x92,AM_DIRECT_6809,2,4),
					/* 0x93 SUBD direct*/
					new OpCodes6809(0,"SUB D",0x93,AM_DIRECT_6809,2,6), /* 0x94 ANDA direct*/ new OpCodes6809(0,"AND A",0x94,AM_DIRECT_6809,2,4),
					/* 0x95 BITA direct*/
					new OpCodes6809(0,"BIT A",0x95,AM_DIRECT_6809,2,4), /* 0x96 LDA direct*/ new OpCodes6809(0,"LDA A",0x96,AM_DIRECT_6809,2,4),
					/* 0x97 STA direct*/
					new OpCodes6809(0,"STA A",0x97,AM_DIRECT_6809,2,4), /* 0x98 EORA direct*/ new OpCodes6809(0,"EOR A",0x98,AM_DIRECT_6809,2,4),
					/*0x99 ADCA direct*/
					new OpCodes6809(0,"ADC A",0x99,AM_DIRECT_6809,2,4), /* 0x9a ORA direct*/ new OpCodes6809(0,"ORA A",0x9a,AM_DIRECT_6809,2,4),
					/*0x9b ADDA direct*/
					new OpCodes6809(0,"ADD A",0x9b,AM_DIRECT_6809,2,4), /* 0x9c CMPX direct*/ new OpCodes6809(0,"CMP X",0x9c,AM_DIRECT_6809,2,6),
					/* 0x9d JSR direct*/
					new OpCodes6809(0,"JSR  ",0x9d,AM_DIRECT_6809,2,7), /* 0x9e LDX direct*/ new OpCodes6809(0,"LDX  ",0x9e,AM_DIRECT_6809,2,5),
					/* 0x9f STX direct*/
					new OpCodes6809(0,"STX  ",0x9f,AM_DIRECT_6809,2,5), /* 0xa0 SUBA indexed */ new OpCodes6809(0,"SUB A",0xa0,2,2,4),
					/* 0xa1 CMPA indexed*/
					new OpCodes6809(0,"CMP A",0xa1,2,2,4), /* 0xa2 SBCA indexed*/ new OpCodes6809(0,"SBC A",0xa2,2,2,4),
					/* 0xa3 SUBD indexed*/
					new OpCodes6809(0,"SUB D",0xa3,2,2,6), /* 0xa4 ANDA indexed*/ new OpCodes6809(0,"AND A",0xa4,2,2,4),
					/* 0xa5 BITA indexed*/
					new OpCodes6809(0,"BIT A",0xa5,2,2,4), /* 0xa6 LDA indexed*/ new OpCodes6809(0,"LDA A",0xa6,2,2,4),
					/* 0xa7 STA indexed*/
					new OpCodes6809(0,"STA A",0xa7,2,2,4), /* 0xa8 EORA indexed*/ new OpCodes6809(0,"EOR A",0xa8,2,2,4),
					/*0xa9 ADCA indexed*/
					new OpCodes6809(0,"ADC A",0xa9,2,2,4), /* 0xaa ORA indexed*/ new OpCodes6809(0,"ORA A",0xaa,2,2,4),
					/*0xab ADDA indexed*/
					new OpCodes6809(0,"ADD A",0xab,2,2,4), /* 0xac CMPX indexed*/ new OpCodes6809(0,"CMP X",0xac,2,2,6),
					/* 0xad JSR indexed*/
					new OpCodes6809(0,"JSR  ",0xad,2,2,7), /* 0xae LDX indexed*/ new OpCodes6809(0,"LDX  ",0xae,2,2,5),
					/* 0xaf STX indexed*/
					new OpCodes6809(0,"STX  ",0xaf,2,2,5), /* 0xb0 SUBA extended */ new OpCodes6809(0,"SUB A",0xb0,16,3,5),
					/* 0xb1 CMPA extended*/
					new OpCodes6809(0,"CMP A",0xb1,16,3,5), /* 0xb2 SBCA extended*/ new OpCodes6809(0,"SBC A",0xb2,16,3,5),
					/* 0xb3 SUBD extended*/
					new OpCodes6809(0,"SUB D",0xb3,16,3,7), /* 0xb4 AND extended*/ new OpCodes6809(0,"AND A",0xb4,16,3,5),
					/* 0xb5 BITA extended*/
					new OpCodes6809(0,"BIT A",0xb5,16,3,5), /* 0xb6 LDA extended*/ new OpCodes6809(0,"LDA A",0xb6,16,3,5),
					/* 0xb7 STA extended*/
					new OpCodes6809(0,"STA A",0xb7,16,3,5), /* 0xb8 EORA extended*/ new OpCodes6809(0,"EOR A",0xb8,16,3,5),
					/*0xb9 ADCA extended*/
					new OpCodes6809(0,"ADC A",0xb9,16,3,5), /* 0xba ORA extended*/ new OpCodes6809(0,"ORA A",0xba,16,3,5),
					/*0xbb ADDA extended*/
					new OpCodes6809(0,"ADD A",0xbb,16,3,5), /* 0xbc CMPX extended*/ new OpCodes6809(0,"CMP X",0xbc,16,3,7),
					/* 0xbd JSR extended*/
					new OpCodes6809(0,"JSR  ",0xbd,16,3,8), /* 0xbe LDX extended*/ new OpCodes6809(0,"LDX  ",0xbe,16,3,6),
					/* 0xbf STX extended*/
					new OpCodes6809(0,"STX  ",0xbf,16,3,6), /* 0xc0 SUBB immediate*/ new OpCodes6809(0,"SUB B",0xc0,4,2,2),
					/* 0xc1 CMPB immediate*/
					new OpCodes6809(0,"CMP B",0xc1,4,2,2), /* 0xc2 SBCB immediate*/ new OpCodes6809(0,"SBC B",0xc2,4,2,2),
					/* 0xc3 ADDD immediate*/
					new OpCodes6809(0,"ADD D",0xc3,8,3,4), /* 0xc4 ANDB immediate*/ new OpCodes6809(0,"AND B",0xc4,4,2,2),
					/* 0xc5 BITB immediate*/
					new OpCodes6809(0,"BIT B",0xc5,4,2,2), /* 0xc6 LDB immediate*/ new OpCodes6809(0,"LDA B",0xc6,4,2,2),
					/* 0xc7 p = 1 illegal OpCode*/
					new OpCodes6809(0,"~~~~~",0xc7,AM_ILLEGAL,1,1), /* 0xc8 EORB immediate*/ new OpCodes6809(0,"EOR B",0xc8,4,2,2),
					/*0xc9 ADCB immediate*/
					new OpCodes6809(0,"ADC B",0xc9,4,2,2), /* 0xca ORB immediate*/ new OpCodes6809(0,"ORA B",0xca,4,2,2),
					/*0xcb ADDB immediate*/
					new OpCodes6809(0,"ADD B",0xcb,4,2,2), /* 0xcc LDD immediate*/ new OpCodes6809(0,"LDD  ",0xcc,8,3,3),
					/* 0xcd p = 1 illegal OpCode*/ new OpCodes6809(0,"~~~~~",0xcd,AM_ILLEGAL,1,1), /* 0xce LDU immediate*/
					new OpCodes6809(0,"LDU  ",0xce,8,3,3), /* 0xcf p = 1 illegal OpCode */ new OpCodes6809(0,"~~~~~",0xcf,AM_ILLEGAL,1,1),
					/* 0xd0 SUBB direct */ new OpCodes6809(0,"SUB B",0xd0,AM_DIRECT_6809,2,4), /* 0xd1 CMPB direct*/ new OpCodes6809(0,"CMP B",0xd1,AM_DIRECT_6809,2,4),
					/* 0xd2 SBCB direct*/
					new OpCodes6809(0,"SBC B",0xd2,AM_DIRECT_6809,2,4), /* 0xd3 ADDD direct*/ new OpCodes6809(0,"ADD D",0xd3,AM_DIRECT_6809,2,6),
					/*0xd4 ANDB direct*/
					new OpCodes6809(0,"AND B",0xd4,AM_DIRECT_6809,2,4), /* 0xd5 BITB direct*/ new OpCodes6809(0,"BIT B",0xd5,AM_DIRECT_6809,2,4),
					/*0xd6 LDB direct*/
					new OpCodes6809(0,"LDA B",0xd6,AM_DIRECT_6809,2,4), /* 0xd7 STB direct*/ new OpCodes6809(0,"STA B",0xd7,AM_DIRECT_6809,2,4),
					/*0xd8 EORB direct*/
					new OpCodes6809(0,"EOR B",0xd8,AM_DIRECT_6809,2,4), /* 0xd9 ADCB direct*/ new OpCodes6809(0,"ADC B",0xd9,AM_DIRECT_6809,2,4),
					/*0xda ORB direct*/
					new OpCodes6809(0,"ORA B",0xda,AM_DIRECT_6809,2,4), /* 0xdb ADDB direct*/ new OpCodes6809(0,"ADD B",0xdb,AM_DIRECT_6809,2,4),
					/*0xdc LDD direct*/
					new OpCodes6809(0,"LDD  ",0xdc,AM_DIRECT_6809,2,5), /* 0xdd STD direct*/ new OpCodes6809(0,"STD  ",0xdd,AM_DIRECT_6809,2,5),
					/*0xde LDU direct*/
					new OpCodes6809(0,"LDU  ",0xde,AM_DIRECT_6809,2,5), /* 0xdf STU direct*/ new OpCodes6809(0,"STU  ",0xdf,AM_DIRECT_6809,2,5),
					/*0xe0 SUBB indexed */ new OpCodes6809(0,"SUB B",0xe0,2,2,4), /* 0xe1 CMPB indexed*/ new OpCodes6809(0,"CMP B",0xe1,2,2,4),
					/* 0xe2 SBCB indexed*/
					new OpCodes6809(0,"SBC B",0xe2,2,2,4), /* 0xe3 ADDD indexed*/ new OpCodes6809(0,"ADD D",0xe3,2,2,6),
					/*0xe4 ANDB indexed*/
					new OpCodes6809(0,"AND B",0xe4,2,2,4), /* 0xe5 BITB indexed*/ new OpCodes6809(0,"BIT B",0xe5,2,2,4),
					/*0xe6 LDB indexed*/
					new OpCodes6809(0,"LDA B",0xe6,2,2,4), /* 0xe7 STB indexed*/ new OpCodes6809(0,"STA B",0xe7,2,2,4),
					/*0xe8 EORB indexed*/
					new OpCodes6809(0,"EOR B",0xe8,2,2,4), /* 0xe9 ADCB indexed*/ new OpCodes6809(0,"ADC B",0xe9,2,2,4),
					/*0xea ORB indexed*/
					new OpCodes6809(0,"ORA B",0xea,2,2,4), /* 0xeb ADDB indexed*/ new OpCodes6809(0,"ADD B",0xeb,2,2,4),
					/*0xec LDD indexed*/
					new OpCodes6809(0,"LDD  ",0xec,2,2,5), /* 0xed STD indexed*/ new OpCodes6809(0,"STD  ",0xed,2,2,5),
					/*0xee LDU indexed*/
					new OpCodes6809(0,"LDU  ",0xee,2,2,5), /* 0xef STU indexed*/ new OpCodes6809(0,"STU  ",0xef,2,2,5),
					/*0xf0 SUBB extended */ new OpCodes6809(0,"SUB B",0xf0,16,3,5), /* 0xf1 CMPB extended*/ new OpCodes6809(0,"CMP B",0xf1,16,3,5),
					/* 0xf2 SBCB extended*/
					new OpCodes6809(0,"SBC B",0xf2,16,3,5), /* 0xf3 ADDD extended*/ new OpCodes6809(0,"ADD D",0xf3,16,3,7),
					/*0xf4 ANDB extended*/
					new OpCodes6809(0,"AND B",0xf4,16,3,5), /* 0xf5 BITB extended*/ new OpCodes6809(0,"BIT B",0xf5,16,3,5),
					/*0xf6 LDB extended*/
					new OpCodes6809(0,"LDA B",0xf6,16,3,5), /* 0xf7 STB extended*/ new OpCodes6809(0,"STA B",0xf7,16,3,5),
					/*0xf8 EORB extended*/
					new OpCodes6809(0,"EOR B",0xf8,16,3,5), /* 0xf9 ADCB extended*/ new OpCodes6809(0,"ADC B",0xf9,16,3,5),
					/*0xfa ORB extended*/
					new OpCodes6809(0,"ORA B",0xfa,16,3,5), /* 0xfb ADDB extended*/ new OpCodes6809(0,"ADD B",0xfb,16,3,5),
					/*0xfc LDD extended */ new OpCodes6809(0,"LDD  ",0xfc,16,3,6), /* 0xfd STD extended*/ new OpCodes6809(0,"STD  ",0xfd,16,3,6),
					/* 0xfe LDU extended*/
					new OpCodes6809(0,"LDU  ",0xfe,16,3,6), /* 0xff STU extended*/ new OpCodes6809(0,"STU  ",0xff,16,3,6),
				},
				// Page 2 6809 OpCodes
				{
					/* 0x00 */new OpCodes6809(1,"~~~~~",0x00,AM_ILLEGAL,1,1), /* 0x01 */new OpCodes6809(1,"~~~~~",0x01,AM_ILLEGAL,1,1),
					/* 0x02 */new OpCodes6809(1,"~~~~~",0x02,AM_ILLEGAL,1,1), /* 0x03 */new OpCodes6809(1,"~~~~~",0x03,AM_ILLEGAL,1,1),
					/* 0x04 */new OpCodes6809(1,"~~~~~",0x04,AM_ILLEGAL,1,1), /* 0x05 */new OpCodes6809(1,"~~~~~",0x05,AM_ILLEGAL,1,1),
					/* 0x06 */new OpCodes6809(1,"~~~~~",0x06,AM_ILLEGAL,1,1), /* 0x07 */new OpCodes6809(1,"~~~~~",0x07,AM_ILLEGAL,1,1),
					/* 0x08 */new OpCodes6809(1,"~~~~~",0x08,AM_ILLEGAL,1,1), /* 0x09 */new OpCodes6809(1,"~~~~~",0x09,AM_ILLEGAL,1,1),
					/* 0x0a */new OpCodes6809(1,"~~~~~",0x0a,AM_ILLEGAL,1,1), /* 0x0b */new OpCodes6809(1,"~~~~~",0x0b,AM_ILLEGAL,1,1),

					/* 0x0c */new OpCodes6809(1,"~~~~~",0x0c,AM_ILLEGAL,1,1), /* 0x0d */new OpCodes6809(1,"~~~~~",0x0d,AM_ILLEGAL,1,1),
					/* 0x0e */new OpCodes6809(1,"~~~~~",0x0e,AM_ILLEGAL,1,1), /* 0x0f */new OpCodes6809(1,"~~~~~",0x0f,AM_ILLEGAL,1,1),
					/* 0x10 */new OpCodes6809(1,"~~~~~",0x10,AM_ILLEGAL,1,1), /* 0x11 */new OpCodes6809(1,"~~~~~",0x11,AM_ILLEGAL,1,1),
					/* 0x12 */new OpCodes6809(1,"~~~~~",0x12,AM_ILLEGAL,1,1), /* 0x13 */new OpCodes6809(1,"~~~~~",0x13,AM_ILLEGAL,1,1),
					/* 0x14 */new OpCodes6809(1,"~~~~~",0x14,AM_ILLEGAL,1,1), /* 0x15 */new OpCodes6809(1,"~~~~~",0x15,AM_ILLEGAL,1,1),
					/* 0x16 */new OpCodes6809(1,"~~~~~",0x16,AM_ILLEGAL,1,1), /* 0x17 */new OpCodes6809(1,"~~~~~",0x17,AM_ILLEGAL,1,1),

					/* 0x18 */new OpCodes6809(1,"~~~~~",0x18,AM_ILLEGAL,1,1), /* 0x19 */new OpCodes6809(1,"~~~~~",0x19,AM_ILLEGAL,1,1),
					/* 0x1a */new OpCodes6809(1,"~~~~~",0x1a,AM_ILLEGAL,1,1), /* 0x1b */new OpCodes6809(1,"~~~~~",0x1b,AM_ILLEGAL,1,1),
					/* 0x1c */new OpCodes6809(1,"~~~~~",0x1c,AM_ILLEGAL,1,1), /* 0x1d */new OpCodes6809(1,"~~~~~",0x1d,AM_ILLEGAL,1,1),
					/* 0x1e */new OpCodes6809(1,"~~~~~",0x1e,AM_ILLEGAL,1,1), /* 0x1f */new OpCodes6809(1,"~~~~~",0x1f,AM_ILLEGAL,1,1),

					/* 0x20 */new OpCodes6809(1,"~~~~~",0x20,AM_ILLEGAL,1,1), /* 0x21 */new OpCodes6809(1,"LBRN ",0x21,AM_RELATIVE_PAGE2,4,5),
					/* 0x22 */new OpCodes6809(1,"LBHI ",0x22,AM_RELATIVE_PAGE2,4,5), /* 0x23 */new OpCodes6809(1,"LBLS ",0x23,AM_RELATIVE_PAGE2,4,5),
					/* 0x24 */new OpCodes6809(1,"LBCC ",0x24,AM_RELATIVE_PAGE2,4,5), /* 0x25 */new OpCodes6809(1,"LBCS ",0x25,AM_RELATIVE_PAGE2,4,5),
					/* 0x26 */new OpCodes6809(1,"LBNE ",0x26,AM_RELATIVE_PAGE2,4,5), /* 0x27 */new OpCodes6809(1,"LBEQ ",0x27,AM_RELATIVE_PAGE2,4,5),
					/* 0x28 */new OpCodes6809(1,"LBVC ",0x28,AM_RELATIVE_PAGE2,4,5), /* 0x29 */new OpCodes6809(1,"LBVS ",0x29,AM_RELATIVE_PAGE2,4,5),
					/* 0x2a */new OpCodes6809(1,"LBPL ",0x2a,AM_RELATIVE_PAGE2,4,5), /* 0x2b */new OpCodes6809(1,"LBMI ",0x2b,AM_RELATIVE_PAGE2,4,5),
					/* 0x2c */new OpCodes6809(1,"LBGE ",0x2c,AM_RELATIVE_PAGE2,4,5), /* 0x2d */new OpCodes6809(1,"LBLT ",0x2d,AM_RELATIVE_PAGE2,4,5),
					/* 0x2e */new OpCodes6809(1,"LBGT ",0x2e,AM_RELATIVE_PAGE2,4,5), /* 0x2f */new OpCodes6809(1,"LBLE ",0x2f,AM_RELATIVE_PAGE2,4,5),

					/* 0x30 */new OpCodes6809(1,"~~~~~",0x30,AM_ILLEGAL,1,1), /* 0x31 */new OpCodes6809(1,"~~~~~",0x31,AM_ILLEGAL,1,1),
					/* 0x32 */new OpCodes6809(1,"~~~~~",0x32,AM_ILLEGAL,1,1), /* 0x33 */new OpCodes6809(1,"~~~~~",0x33,AM_ILLEGAL,1,1),
					/* 0x34 */new OpCodes6809(1,"~~~~~",0x34,AM_ILLEGAL,1,1), /* 0x35 */new OpCodes6809(1,"~~~~~",0x35,AM_ILLEGAL,1,1),
					/* 0x36 */new OpCodes6809(1,"~~~~~",0x36,AM_ILLEGAL,1,1), /* 0x37 */new OpCodes6809(1,"~~~~~",0x37,AM_ILLEGAL,1,1),

					/* 0x38 */new OpCodes6809(1,"~~~~~",0x38,AM_ILLEGAL,1,1), /* 0x39 */new OpCodes6809(1,"~~~~~",0x39,AM_ILLEGAL,1,1),
					/* 0x3a */new OpCodes6809(1,"~~~~~",0x3a,AM_ILLEGAL,1,1), /* 0x3b */new OpCodes6809(1,"~~~~~",0x3b,AM_ILLEGAL,1,1),
					/* 0x3c */new OpCodes6809(1,"~~~~~",0x3c,AM_ILLEGAL,1,1), /* 0x3d */new OpCodes6809(1,"~~~~~",0x3d,AM_ILLEGAL,1,1),
					/* 0x3e */new OpCodes6809(1,"~~~~~",0x3e,AM_ILLEGAL,1,1), /* 0x3f */new OpCodes6809(1,"SWI2 ",0x3f,AM_INHERENT_PAGE2,2,20),

					/* 0x40 */new OpCodes6809(1,"~~~~~",0x40,AM_ILLEGAL,1,1), /* 0x41 */new OpCodes6809(1,"~~~~~",0x41,AM_ILLEGAL,1,1),
					/* 0x42 */new OpCodes6809(1,"~~~~~",0x42,AM_ILLEGAL,1,1), /* 0x43 */new OpCodes6809(1,"~~~~~",0x43,AM_ILLEGAL,1,1),
					/* 0x44 */new OpCodes6809(1,"~~~~~",0x44,AM_ILLEGAL,1,1), /* 0x45 */new OpCodes6809(1,"~~~~~",0x45,AM_ILLEGAL,1,1),
					/* 0x46 */new OpCodes6809(1,"~~~~~",0x46,AM_ILLEGAL,1,1), /* 0x47 */new OpCodes6809(1,"~~~~~",0x47,AM_ILLEGAL,1,1),

					/* 0x48 */new OpCodes6809(1,"~~~~~",0x48,AM_ILLEGAL,1,1), /* 0x49 */new OpCodes6809(1,"~~~~~",0x49,AM_ILLEGAL,1,1),
					/* 0x4a */new OpCodes6809(1,"~~~~~",0x4a,AM_ILLEGAL,1,1), /* 0x4b */new OpCodes6809(1,"~~~~~",0x4b,AM_ILLEGAL,1,1),
					/* 0x4c */new OpCodes6809(1,"~~~~~",0x4c,AM_ILLEGAL,1,1), /* 0x4d */new OpCodes6809(1,"~~~~~",0x4d,AM_ILLEGAL,1,1),
					/* 0x4e */new OpCodes6809(1,"~~~~~",0x4e,AM_ILLEGAL,1,1), /* 0x4f */new OpCodes6809(1,"~~~~~",0x4f,AM_ILLEGAL,1,1),

					/* 0x50 */new OpCodes6809(1,"~~~~~",0x50,AM_ILLEGAL,1,1), /* 0x51 */new OpCodes6809(1,"~~~~~",0x51,AM_ILLEGAL,1,1),
					/* 0x52 */new OpCodes6809(1,"~~~~~",0x52,AM_ILLEGAL,1,1), /* 0x53 */new OpCodes6809(1,"~~~~~",0x53,AM_ILLEGAL,1,1),
					/* 0x54 */new OpCodes6809(1,"~~~~~",0x54,AM_ILLEGAL,1,1), /* 0x55 */new OpCodes6809(1,"~~~~~",0x55,AM_ILLEGAL,1,1),
					/* 0x56 */new OpCodes6809(1,"~~~~~",0x56,AM_ILLEGAL,1,1), /* 0x57 */new OpCodes6809(1,"~~~~~",0x57,AM_ILLEGAL,1,1),

					/* 0x58 */new OpCodes6809(1,"~~~~~",0x58,AM_ILLEGAL,1,1), /* 0x59 */new OpCodes6809(1,"~~~~~",0x59,AM_ILLEGAL,1,1),
					/* 0x5a */new OpCodes6809(1,"~~~~~",0x5a,AM_ILLEGAL,1,1), /* 0x5b */new OpCodes6809(1,"~~~~~",0x5b,AM_ILLEGAL,1,1),
					/* 0x5c */new OpCodes6809(1,"~~~~~",0x5c,AM_ILLEGAL,1,1), /* 0x5d */new OpCodes6809(1,"~~~~~",0x5d,AM_ILLEGAL,1,1),
					/* 0x5e */new OpCodes6809(1,"~~~~~",0x5e,AM_ILLEGAL,1,1), /* 0x5f */new OpCodes6809(1,"~~~~~",0x5f,AM_ILLEGAL,1,1),

					/* 0x60 */new OpCodes6809(1,"~~~~~",0x60,AM_ILLEGAL,1,1), /* 0x61 */new OpCodes6809(1,"~~~~~",0x61,AM_ILLEGAL,1,1),
					/* 0x62 */new OpCodes6809(1,"~~~~~",0x62,AM_ILLEGAL,1,1), /* 0x63 */new OpCodes6809(1,"~~~~~",0x63,AM_ILLEGAL,1,1),
					/* 0x64 */new OpCodes6809(1,"~~~~~",0x64,AM_ILLEGAL,1,1), /* 0x65 */new OpCodes6809(1,"~~~~~",0x65,AM_ILLEGAL,1,1),
					/* 0x66 */new OpCodes6809(1,"~~~~~",0x66,AM_ILLEGAL,1,1), /* 0x67 */new OpCodes6809(1,"~~~~~",0x67,AM_ILLEGAL,1,1),

					/* 0x68 */new OpCodes6809(1,"~~~~~",0x68,AM_ILLEGAL,1,1), /* 0x69 */new OpCodes6809(1,"~~~~~",0x69,AM_ILLEGAL,1,1),
					/* 0x6a */new OpCodes6809(1,"~~~~~",0x6a,AM_ILLEGAL,1,1), /* 0x6b */new OpCodes6809(1,"~~~~~",0x6b,AM_ILLEGAL,1,1),
					/* 0x6c */new OpCodes6809(1,"~~~~~",0x6c,AM_ILLEGAL,1,1), /* 0x6d */new OpCodes6809(1,"~~~~~",0x6d,AM_ILLEGAL,1,1),
					/* 0x6e */new OpCodes6809(1,"~~~~~",0x6e,AM_ILLEGAL,1,1), /* 0x6f */new OpCodes6809(1,"~~~~~",0x6f,AM_ILLEGAL,1,1),

					/* 0x70 */new OpCodes6809(1,"~~~~~",0x70,AM_ILLEGAL,1,1), /* 0x71 */new OpCodes6809(1,"~~~~~",0x71,AM_ILLEGAL,1,1),
					/* 0x72 */new OpCodes6809(1,"~~~~~",0x72,AM_ILLEGAL,1,1), /* 0x73 */new OpCodes6809(1,"~~~~~",0x73,AM_ILLEGAL,1,1),
					/* 0x74 */new OpCodes6809(1,"~~~~~",0x74,AM_ILLEGAL,1,1), /* 0x75 */new OpCodes6809(1,"~~~~~",0x75,AM_ILLEGAL,1,1),
					/* 0x76 */new OpCodes6809(1,"~~~~~",0x76,AM_ILLEGAL,1,1), /* 0x77 */new OpCodes6809(1,"~~~~~",0x77,AM_ILLEGAL,1,1),

					/* 0x78 */new OpCodes6809(1,"~~~~~",0x78,AM_ILLEGAL,1,1), /* 0x79 */new OpCodes6809(1,"~~~~~",0x79,AM_ILLEGAL,1,1),
					/* 0x7a */new OpCodes6809(1,"~~~~~",0x7a,AM_ILLEGAL,1,1), /* 0x7b */new OpCodes6809(1,"~~~~~",0x7b,AM_ILLEGAL,1,1),
					/* 0x7c */new OpCodes6809(1,"~~~~~",0x7c,AM_ILLEGAL,1,1), /* 0x7d */new OpCodes6809(1,"~~~~~",0x7d,AM_ILLEGAL,1,1),
					/* 0x7e */new OpCodes6809(1,"~~~~~",0x7e,AM_ILLEGAL,1,1), /* 0x7f */new OpCodes6809(1,"~~~~~",0x7f,AM_ILLEGAL,1,1),

					/* 0x80 */new OpCodes6809(1,"~~~~~",0x80,AM_ILLEGAL,1,1), /* 0x81 */new OpCodes6809(1,"~~~~~",0x81,AM_ILLEGAL,1,1),
					/* 0x82 */new OpCodes6809(1,"~~~~~",0x82,AM_ILLEGAL,1,1), /* 0x83 */new OpCodes6809(1,"CMP D",0x83,AM_IMM16_PAGE2,4,5),
					/* 0x84 */new OpCodes6809(1,"~~~~~",0x84,AM_ILLEGAL,1,1), /* 0x85 */new OpCodes6809(1,"~~~~~",0x85,AM_ILLEGAL,1,1),
					/* 0x86 */new OpCodes6809(1,"~~~~~",0x86,AM_ILLEGAL,1,1), /* 0x87 */new OpCodes6809(1,"~~~~~",0x87,AM_ILLEGAL,1,1),

					/* 0x88 */new OpCodes6809(1,"~~~~~",0x88,AM_ILLEGAL,1,1), /* 0x89 */new OpCodes6809(1,"~~~~~",0x89,AM_ILLEGAL,1,1),
					/* 0x8a */new OpCodes6809(1,"~~~~~",0x8a,AM_ILLEGAL,1,1), /* 0x8b */new OpCodes6809(1,"~~~~~",0x8b,AM_ILLEGAL,1,1),
					/* 0x8c */new OpCodes6809(1,"CMP Y",0x8c,AM_IMM16_PAGE2,4,5), /* 0x8d */new OpCodes6809(1,"~~~~~",0x8d,AM_ILLEGAL,1,1),
					/* 0x8e */new OpCodes6809(1,"LDY  ",0x8e,AM_IMM16_PAGE2,4,4),
					/* 0x8f */new OpCodes6809(1,"~~~~~",0x8f,AM_ILLEGAL,1,1),

					/* 0x90 */new OpCodes6809(1,"~~~~~",0x90,AM_ILLEGAL,1,1), /* 0x91 */new OpCodes6809(1,"~~~~~",0x91,AM_ILLEGAL,1,1),
					/* 0x92 */new OpCodes6809(1,"~~~~~",0x92,AM_ILLEGAL,1,1), /* 0x93 */new OpCodes6809(1,"CMP D",0x93,AM_DIRECT_PAGE2,3,7),
					/* 0x94 */new OpCodes6809(1,"~~~~~",0x94,AM_ILLEGAL,1,1), /* 0x95 */new OpCodes6809(1,"~~~~~",0x95,AM_ILLEGAL,1,1),
					/* 0x96 */new OpCodes6809(1,"~~~~~",0x96,AM_ILLEGAL,1,1), /* 0x97 */new OpCodes6809(1,"~~~~~",0x97,AM_ILLEGAL,1,1),

					/* 0x98 */new OpCodes6809(1,"~~~~~",0x98,AM_ILLEGAL,1,1), /* 0x99 */new OpCodes6809(1,"~~~~~",0x99,AM_ILLEGAL,1,1),
					/* 0x9a */new OpCodes6809(1,"~~~~~",0x9a,AM_ILLEGAL,1,1), /* 0x9b */new OpCodes6809(1,"~~~~~",0x9b,AM_ILLEGAL,1,1),
					/* 0x9c */new OpCodes6809(1,"CMP Y",0x9c,AM_DIRECT_PAGE2,3,7), /* 0x9d */new OpCodes6809(1,"~~~~~",0x9d,AM_ILLEGAL,1,1),
					/* 0x9e */new OpCodes6809(1,"LDY  ",0x9e,AM_DIRECT_PAGE2,3,6), /* 0x9f */new OpCodes6809(1,"STY  ",0x9f,AM_DIRECT_PAGE2,3,6),

					/* 0xa0 */new OpCodes6809(1,"~~~~~",0xa0,AM_ILLEGAL,1,1), /* 0xa1 */new OpCodes6809(1,"~~~~~",0xa1,AM_ILLEGAL,1,1),
					/* 0xa2 */new OpCodes6809(1,"~~~~~",0xa2,AM_ILLEGAL,1,1), /* 0xa3 */new OpCodes6809(1,"CMP D",0xa3,AM_INDEXED_PAGE2,3,7),
					/* 0xa4 */new OpCodes6809(1,"~~~~~",0xa4,AM_ILLEGAL,1,1), /* 0xa5 */new OpCodes6809(1,"~~~~~",0xa5,AM_ILLEGAL,1,1),
					/* 0xa6 */new OpCodes6809(1,"~~~~~",0xa6,AM_ILLEGAL,1,1), /* 0xa7 */new OpCodes6809(1,"~~~~~",0xa7,AM_ILLEGAL,1,1),

					/* 0xa8 */new OpCodes6809(1,"~~~~~",0xa8,AM_ILLEGAL,1,1), /* 0xa9 */new OpCodes6809(1,"~~~~~",0xa9,AM_ILLEGAL,1,1),
					/* 0xaa */new OpCodes6809(1,"~~~~~",0xaa,AM_ILLEGAL,1,1), /* 0xab */new OpCodes6809(1,"~~~~~",0xab,AM_ILLEGAL,1,1),
					/* 0xac */new OpCodes6809(1,"CMP Y",0xac,AM_INDEXED_PAGE2,3,7), /* 0xad */new OpCodes6809(1,"~~~~~",0xad,AM_ILLEGAL,1,1),
					/* 0xae */new OpCodes6809(1,"LDY  ",0xae,AM_INDEXED_PAGE2,3,6), /* 0xaf */new OpCodes6809(1,"STY  ",0xaf,AM_INDEXED_PAGE2,3,6),

					/* 0xb0 */new OpCodes6809(1,"~~~~~",0xb0,AM_ILLEGAL,1,1), /* 0xb1 */new OpCodes6809(1,"~~~~~",0xb1,AM_ILLEGAL,1,1),
					/* 0xb2 */new OpCodes6809(1,"~~~~~",0xb2,AM_ILLEGAL,1,1), /* 0xb3 */new OpCodes6809(1,"CMP D",0xb3,AM_EXTENDED_PAGE2,4,8),
					/* 0xb4 */new OpCodes6809(1,"~~~~~",0xb4,AM_ILLEGAL,1,1), /* 0xb5 */new OpCodes6809(1,"~~~~~",0xb5,AM_ILLEGAL,1,1),
					/* 0xb6 */new OpCodes6809(1,"~~~~~",0xb6,AM_ILLEGAL,1,1), /* 0xb7 */new OpCodes6809(1,"~~~~~",0xb7,AM_ILLEGAL,1,1),

					/* 0xb8 */new OpCodes6809(1,"~~~~~",0xb8,AM_ILLEGAL,1,1), /* 0xb9 */new OpCodes6809(1,"~~~~~",0xb9,AM_ILLEGAL,1,1),
					/* 0xba */new OpCodes6809(1,"~~~~~",0xba,AM_ILLEGAL,1,1), /* 0xbb */new OpCodes6809(1,"~~~~~",0xbb,AM_ILLEGAL,1,1),
					/* 0xbc */new OpCodes6809(1,"CMP Y",0xbc,AM_EXTENDED_PAGE2,4,8), /* 0xbd */new OpCodes6809(1,"~~~~~",0xbd,AM_ILLEGAL,1,1),
					/* 0xbe */new OpCodes6809(1,"LDY  ",0xbe,AM_EXTENDED_PAGE2,4,7), /* 0xbf */new OpCodes6809(1,"STY  ",0xbf,AM_EXTENDED_PAGE2,4,7),

					/* 0xc0 */new OpCodes6809(1,"~~~~~",0xc0,AM_ILLEGAL,1,1), /* 0xc1 */new OpCodes6809(1,"~~~~~",0xc1,AM_ILLEGAL,1,1),
					/* 0xc2 */new OpCodes6809(1,"~~~~~",0xc2,AM_ILLEGAL,1,1), /* 0xc3 */new OpCodes6809(1,"~~~~~",0xc3,AM_ILLEGAL,1,1),
					/* 0xc4 */new OpCodes6809(1,"~~~~~",0xc4,AM_ILLEGAL,1,1), /* 0xc5 */new OpCodes6809(1,"~~~~~",0xc5,AM_ILLEGAL,1,1),
					/* 0xc6 */new OpCodes6809(1,"~~~~~",0xc6,AM_ILLEGAL,1,1), /* 0xc7 */new OpCodes6809(1,"~~~~~",0xc7,AM_ILLEGAL,1,1),

					/* 0xc8 */new OpCodes6809(1,"~~~~~",0xc8,AM_ILLEGAL,1,1), /* 0xc9 */new OpCodes6809(1,"~~~~~",0xc9,AM_ILLEGAL,1,1),
					/* 0xca */new OpCodes6809(1,"~~~~~",0xca,AM_ILLEGAL,1,1), /* 0xcb */new OpCodes6809(1,"~~~~~",0xcb,AM_ILLEGAL,1,1),
					/* 0xcc */new OpCodes6809(1,"~~~~~",0xcc,AM_ILLEGAL,1,1), /* 0xcd */new OpCodes6809(1,"~~~~~",0xcd,AM_ILLEGAL,1,1),
					/* 0xce */new OpCodes6809(1,"LDS  ",0xce,AM_IMM16_PAGE2,4,4), /* 0xcf */new OpCodes6809(1,"~~~~~",0xcf,AM_ILLEGAL,1,1),

					/* 0xd0 */new OpCodes6809(1,"~~~~~",0xd0,AM_ILLEGAL,1,1), /* 0xd1 */new OpCodes6809(1,"~~~~~",0xd1,AM_ILLEGAL,1,1),
					/* 0xd2 */new OpCodes6809(1,"~~~~~",0xd2,AM_ILLEGAL,1,1), /* 0xd3 */new OpCodes6809(1,"~~~~~",0xd3,AM_ILLEGAL,1,1),
					/* 0xd4 */new OpCodes6809(1,"~~~~~",0xd4,AM_ILLEGAL,1,1), /* 0xd5 */new OpCodes6809(1,"~~~~~",0xd5,AM_ILLEGAL,1,1),
					/* 0xd6 */new OpCodes6809(1,"~~~~~",0xd6,AM_ILLEGAL,1,1), /* 0xd7 */new OpCodes6809(1,"~~~~~",0xd7,AM_ILLEGAL,1,1),

					/* 0xd8 */new OpCodes6809(1,"~~~~~",0xd8,AM_ILLEGAL,1,1), /* 0xd9 */new OpCodes6809(1,"~~~~~",0xd9,AM_ILLEGAL,1,1),
					/* 0xda */new OpCodes6809(1,"~~~~~",0xda,AM_ILLEGAL,1,1), /* 0xdb */new OpCodes6809(1,"~~~~~",0xdb,AM_ILLEGAL,1,1),
					/* 0xdc */new OpCodes6809(1,"~~~~~",0xdc,AM_ILLEGAL,1,1), /* 0xdd */new OpCodes6809(1,"~~~~~",0xdd,AM_ILLEGAL,1,1),
					/* 0xde */new OpCodes6809(1,"LDS  ",0xde,AM_DIRECT_PAGE2,3,6), /* 0xdf */new OpCodes6809(1,"STS  ",0xdf,AM_DIRECT_PAGE2,3,6),

					/* 0xe0 */new OpCodes6809(1,"~~~~~",0xe0,AM_ILLEGAL,1,1), /* 0xe1 */new OpCodes6809(1,"~~~~~",0xe1,AM_ILLEGAL,1,1),
					/* 0xe2 */new OpCodes6809(1,"~~~~~",0xe2,AM_ILLEGAL,1,1), /* 0xe3 */new OpCodes6809(1,"~~~~~",0xe3,AM_ILLEGAL,1,1),
					/* 0xe4 */new OpCodes6809(1,"~~~~~",0xe4,AM_ILLEGAL,1,1), /* 0xe5 */new OpCodes6809(1,"~~~~~",0xe5,AM_ILLEGAL,1,1),
					/* 0xe6 */new OpCodes6809(1,"~~~~~",0xe6,AM_ILLEGAL,1,1), /* 0xe7 */new OpCodes6809(1,"~~~~~",0xe7,AM_ILLEGAL,1,1),

					/* 0xe8 */new OpCodes6809(1,"~~~~~",0xe8,AM_ILLEGAL,1,1), /* 0xe9 */new OpCodes6809(1,"~~~~~",0xe9,AM_ILLEGAL,1,1),
					/* 0xea */new OpCodes6809(1,"~~~~~",0xea,AM_ILLEGAL,1,1), /* 0xeb */new OpCodes6809(1,"~~~~~",0xeb,AM_ILLEGAL,1,1),
					/* 0xec */new OpCodes6809(1,"~~~~~",0xec,AM_ILLEGAL,1,1), /* 0xed */new OpCodes6809(1,"~~~~~",0xed,AM_ILLEGAL,1,1),
					/* 0xee */new OpCodes6809(1,"LDS  ",0xee,AM_INDEXED_PAGE2,3,6), /* 0xef */new OpCodes6809(1,"STS  ",0xef,AM_INDEXED_PAGE2,3,6),

					/* 0xf0 */new OpCodes6809(1,"~~~~~",0xf0,AM_ILLEGAL,1,1), /* 0xf1 */new OpCodes6809(1,"~~~~~",0xf1,AM_ILLEGAL,1,1),
					/* 0xf2 */new OpCodes6809(1,"~~~~~",0xf2,AM_ILLEGAL,1,1), /* 0xf3 */new OpCodes6809(1,"~~~~~",0xf3,AM_ILLEGAL,1,1),
					/* 0xf4 */new OpCodes6809(1,"~~~~~",0xf4,AM_ILLEGAL,1,1), /* 0xf5 */new OpCodes6809(1,"~~~~~",0xf5,AM_ILLEGAL,1,1),
					/* 0xf6 */new OpCodes6809(1,"~~~~~",0xf6,AM_ILLEGAL,1,1), /* 0xf7 */new OpCodes6809(1,"~~~~~",0xf7,AM_ILLEGAL,1,1),

					/* 0xf8 */new OpCodes6809(1,"~~~~~",0xf8,AM_ILLEGAL,1,1), /* 0xf9 */new OpCodes6809(1,"~~~~~",0xf9,AM_ILLEGAL,1,1),
					/* 0xfa */new OpCodes6809(1,"~~~~~",0xfa,AM_ILLEGAL,1,1), /* 0xfb */new OpCodes6809(1,"~~~~~",0xfb,AM_ILLEGAL,1,1),
					/* 0xfc */new OpCodes6809(1,"~~~~~",0xfc,AM_ILLEGAL,1,1), /* 0xfd */new OpCodes6809(1,"~~~~~",0xfd,AM_ILLEGAL,1,1),
					/* 0xfe */new OpCodes6809(1,"LDS  ",0xfe,AM_EXTENDED_PAGE2,4,7), /* 0xff */new OpCodes6809(1,"STS  ",0xff,AM_EXTENDED_PAGE2,4,7),
				},
				// Page 3 6809 OpCodes
				{
					/* 0x00 */new OpCodes6809(2,"~~~~~",0x00,AM_ILLEGAL,1,1), /* 0x01 */new OpCodes6809(2,"~~~~~",0x01,AM_ILLEGAL,1,1),
					/* 0x02 */new OpCodes6809(2,"~~~~~",0x02,AM_ILLEGAL,1,1), /* 0x03 */new OpCodes6809(2,"~~~~~",0x03,AM_ILLEGAL,1,1),
					/* 0x04 */new OpCodes6809(2,"~~~~~",0x04,AM_ILLEGAL,1,1), /* 0x05 */new OpCodes6809(2,"~~~~~",0x05,AM_ILLEGAL,1,1),
					/* 0x06 */new OpCodes6809(2,"~~~~~",0x06,AM_ILLEGAL,1,1), /* 0x07 */new OpCodes6809(2,"~~~~~",0x07,AM_ILLEGAL,1,1),
					/* 0x08 */new OpCodes6809(2,"~~~~~",0x08,AM_ILLEGAL,1,1), /* 0x09 */new OpCodes6809(2,"~~~~~",0x09,AM_ILLEGAL,1,1),
					/* 0x0a */new OpCodes6809(2,"~~~~~",0x0a,AM_ILLEGAL,1,1), /* 0x0b */new OpCodes6809(2,"~~~~~",0x0b,AM_ILLEGAL,1,1),

					/* 0x0c */new OpCodes6809(2,"~~~~~",0x0c,AM_ILLEGAL,1,1), /* 0x0d */new OpCodes6809(2,"~~~~~",0x0d,AM_ILLEGAL,1,1),
					/* 0x0e */new OpCodes6809(2,"~~~~~",0x0e,AM_ILLEGAL,1,1), /* 0x0f */new OpCodes6809(2,"~~~~~",0x0f,AM_ILLEGAL,1,1),
					/* 0x10 */new OpCodes6809(2,"~~~~~",0x10,AM_ILLEGAL,1,1), /* 0x11 */new OpCodes6809(2,"~~~~~",0x11,AM_ILLEGAL,1,1),
					/* 0x12 */new OpCodes6809(2,"~~~~~",0x12,AM_ILLEGAL,1,1), /* 0x13 */new OpCodes6809(2,"~~~~~",0x13,AM_ILLEGAL,1,1),
					/* 0x14 */new OpCodes6809(2,"~~~~~",0x14,AM_ILLEGAL,1,1), /* 0x15 */new OpCodes6809(2,"~~~~~",0x15,AM_ILLEGAL,1,1),
					/* 0x16 */new OpCodes6809(2,"~~~~~",0x16,AM_ILLEGAL,1,1), /* 0x17 */new OpCodes6809(2,"~~~~~",0x17,AM_ILLEGAL,1,1),

					/* 0x18 */new OpCodes6809(2,"~~~~~",0x18,AM_ILLEGAL,1,1), /* 0x19 */new OpCodes6809(2,"~~~~~",0x19,AM_ILLEGAL,1,1),
					/* 0x1a */new OpCodes6809(2,"~~~~~",0x1a,AM_ILLEGAL,1,1), /* 0x1b */new OpCodes6809(2,"~~~~~",0x1b,AM_ILLEGAL,1,1),
					/* 0x1c */new OpCodes6809(2,"~~~~~",0x1c,AM_ILLEGAL,1,1), /* 0x1d */new OpCodes6809(2,"~~~~~",0x1d,AM_ILLEGAL,1,1),
					/* 0x1e */new OpCodes6809(2,"~~~~~",0x1e,AM_ILLEGAL,1,1), /* 0x1f */new OpCodes6809(2,"~~~~~",0x1f,AM_ILLEGAL,1,1),

					/* 0x20 */new OpCodes6809(2,"~~~~~",0x20,AM_ILLEGAL,1,1), /* 0x21 */new OpCodes6809(2,"~~~~~",0x21,AM_ILLEGAL,1,1),
					/* 0x22 */new OpCodes6809(2,"~~~~~",0x22,AM_ILLEGAL,1,1), /* 0x23 */new OpCodes6809(2,"~~~~~",0x23,AM_ILLEGAL,1,1),
					/* 0x24 */new OpCodes6809(2,"~~~~~",0x24,AM_ILLEGAL,1,1), /* 0x25 */new OpCodes6809(2,"~~~~~",0x25,AM_ILLEGAL,1,1),
					/* 0x26 */new OpCodes6809(2,"~~~~~",0x26,AM_ILLEGAL,1,1), /* 0x27 */new OpCodes6809(2,"~~~~~",0x27,AM_ILLEGAL,1,1),

					/* 0x28 */new OpCodes6809(2,"~~~~~",0x28,AM_ILLEGAL,1,1), /* 0x29 */new OpCodes6809(2,"~~~~~",0x29,AM_ILLEGAL,1,1),
					/* 0x2a */new OpCodes6809(2,"~~~~~",0x2a,AM_ILLEGAL,1,1), /* 0x2b */new OpCodes6809(2,"~~~~~",0x2b,AM_ILLEGAL,1,1),
					/* 0x2c */new OpCodes6809(2,"~~~~~",0x2c,AM_ILLEGAL,1,1), /* 0x2d */new OpCodes6809(2,"~~~~~",0x2d,AM_ILLEGAL,1,1),
					/* 0x2e */new OpCodes6809(2,"~~~~~",0x2e,AM_ILLEGAL,1,1), /* 0x2f */new OpCodes6809(2,"~~~~~",0x2f,AM_ILLEGAL,1,1),

					/* 0x30 */new OpCodes6809(2,"~~~~~",0x30,AM_ILLEGAL,1,1), /* 0x31 */new OpCodes6809(2,"~~~~~",0x31,AM_ILLEGAL,1,1),
					/* 0x32 */new OpCodes6809(2,"~~~~~",0x32,AM_ILLEGAL,1,1), /* 0x33 */new OpCodes6809(2,"~~~~~",0x33,AM_ILLEGAL,1,1),
					/* 0x34 */new OpCodes6809(2,"~~~~~",0x34,AM_ILLEGAL,1,1), /* 0x35 */new OpCodes6809(2,"~~~~~",0x35,AM_ILLEGAL,1,1),
					/* 0x36 */new OpCodes6809(2,"~~~~~",0x36,AM_ILLEGAL,1,1), /* 0x37 */new OpCodes6809(2,"~~~~~",0x37,AM_ILLEGAL,1,1),

					/* 0x38 */new OpCodes6809(2,"~~~~~",0x38,AM_ILLEGAL,1,1), /* 0x39 */new OpCodes6809(2,"~~~~~",0x39,AM_ILLEGAL,1,1),
					/* 0x3a */new OpCodes6809(2,"~~~~~",0x3a,AM_ILLEGAL,1,1), /* 0x3b */new OpCodes6809(2,"~~~~~",0x3b,AM_ILLEGAL,1,1),
					/* 0x3c */new OpCodes6809(2,"~~~~~",0x3c,AM_ILLEGAL,1,1), /* 0x3d */new OpCodes6809(2,"~~~~~",0x3d,AM_ILLEGAL,1,1),
					/* 0x3e */new OpCodes6809(2,"~~~~~",0x3e,AM_ILLEGAL,1,1), /* 0x3f */new OpCodes6809(2,"SWI3 ",0x3f,AM_INHERENT_PAGE3,2,20),

					/* 0x40 */new OpCodes6809(2,"~~~~~",0x40,AM_ILLEGAL,1,1), /* 0x41 */new OpCodes6809(2,"~~~~~",0x41,AM_ILLEGAL,1,1),
					/* 0x42 */new OpCodes6809(2,"~~~~~",0x42,AM_ILLEGAL,1,1), /* 0x43 */new OpCodes6809(2,"~~~~~",0x43,AM_ILLEGAL,1,1),
					/* 0x44 */new OpCodes6809(2,"~~~~~",0x44,AM_ILLEGAL,1,1), /* 0x45 */new OpCodes6809(2,"~~~~~",0x45,AM_ILLEGAL,1,1),
					/* 0x46 */new OpCodes6809(2,"~~~~~",0x46,AM_ILLEGAL,1,1), /* 0x47 */new OpCodes6809(2,"~~~~~",0x47,AM_ILLEGAL,1,1),

					/* 0x48 */new OpCodes6809(2,"~~~~~",0x48,AM_ILLEGAL,1,1), /* 0x49 */new OpCodes6809(2,"~~~~~",0x49,AM_ILLEGAL,1,1),
					/* 0x4a */new OpCodes6809(2,"~~~~~",0x4a,AM_ILLEGAL,1,1), /* 0x4b */new OpCodes6809(2,"~~~~~",0x4b,AM_ILLEGAL,1,1),
					/* 0x4c */new OpCodes6809(2,"~~~~~",0x4c,AM_ILLEGAL,1,1), /* 0x4d */new OpCodes6809(2,"~~~~~",0x4d,AM_ILLEGAL,1,1),
					/* 0x4e */new OpCodes6809(2,"~~~~~",0x4e,AM_ILLEGAL,1,1), /* 0x4f */new OpCodes6809(2,"~~~~~",0x4f,AM_ILLEGAL,1,1),

					/* 0x50 */new OpCodes6809(2,"~~~~~",0x50,AM_ILLEGAL,1,1), /* 0x51 */new OpCodes6809(2,"~~~~~",0x51,AM_ILLEGAL,1,1),
					/* 0x52 */new OpCodes6809(2,"~~~~~",0x52,AM_ILLEGAL,1,1), /* 0x53 */new OpCodes6809(2,"~~~~~",0x53,AM_ILLEGAL,1,1),
					/* 0x54 */new OpCodes6809(2,"~~~~~",0x54,AM_ILLEGAL,1,1), /* 0x55 */new OpCodes6809(2,"~~~~~",0x55,AM_ILLEGAL,1,1),
					/* 0x56 */new OpCodes6809(2,"~~~~~",0x56,AM_ILLEGAL,1,1), /* 0x57 */new OpCodes6809(2,"~~~~~",0x57,AM_ILLEGAL,1,1),

					/* 0x58 */new OpCodes6809(2,"~~~~~",0x58,AM_ILLEGAL,1,1), /* 0x59 */new OpCodes6809(2,"~~~~~",0x59,AM_ILLEGAL,1,1),
					/* 0x5a */new OpCodes6809(2,"~~~~~",0x5a,AM_ILLEGAL,1,1), /* 0x5b */new OpCodes6809(2,"~~~~~",0x5b,AM_ILLEGAL,1,1),
					/* 0x5c */new OpCodes6809(2,"~~~~~",0x5c,AM_ILLEGAL,1,1), /* 0x5d */new OpCodes6809(2,"~~~~~",0x5d,AM_ILLEGAL,1,1),
					/* 0x5e */new OpCodes6809(2,"~~~~~",0x5e,AM_ILLEGAL,1,1), /* 0x5f */new OpCodes6809(2,"~~~~~",0x5f,AM_ILLEGAL,1,1),

					/* 0x60 */new OpCodes6809(2,"~~~~~",0x60,AM_ILLEGAL,1,1), /* 0x61 */new OpCodes6809(2,"~~~~~",0x61,AM_ILLEGAL,1,1),
					/* 0x62 */new OpCodes6809(2,"~~~~~",0x62,AM_ILLEGAL,1,1), /* 0x63 */new OpCodes6809(2,"~~~~~",0x63,AM_ILLEGAL,1,1),
					/* 0x64 */new OpCodes6809(2,"~~~~~",0x64,AM_ILLEGAL,1,1), /* 0x65 */new OpCodes6809(2,"~~~~~",0x65,AM_ILLEGAL,1,1),
					/* 0x66 */new OpCodes6809(2,"~~~~~",0x66,AM_ILLEGAL,1,1), /* 0x67 */new OpCodes6809(2,"~~~~~",0x67,AM_ILLEGAL,1,1),

					/* 0x68 */new OpCodes6809(2,"~~~~~",0x68,AM_ILLEGAL,1,1), /* 0x69 */new OpCodes6809(2,"~~~~~",0x69,AM_ILLEGAL,1,1),
					/* 0x6a */new OpCodes6809(2,"~~~~~",0x6a,AM_ILLEGAL,1,1), /* 0x6b */new OpCodes6809(2,"~~~~~",0x6b,AM_ILLEGAL,1,1),
					/* 0x6c */new OpCodes6809(2,"~~~~~",0x6c,AM_ILLEGAL,1,1), /* 0x6d */new OpCodes6809(2,"~~~~~",0x6d,AM_ILLEGAL,1,1),
					/* 0x6e */new OpCodes6809(2,"~~~~~",0x6e,AM_ILLEGAL,1,1), /* 0x6f */new OpCodes6809(2,"~~~~~",0x6f,AM_ILLEGAL,1,1),

					/* 0x70 */new OpCodes6809(2,"~~~~~",0x70,AM_ILLEGAL,1,1), /* 0x71 */new OpCodes6809(2,"~~~~~",0x71,AM_ILLEGAL,1,1),
					/* 0x72 */new OpCodes6809(2,"~~~~~",0x72,AM_ILLEGAL,1,1), /* 0x73 */new OpCodes6809(2,"~~~~~",0x73,AM_ILLEGAL,1,1),
					/* 0x74 */new OpCodes6809(2,"~~~~~",0x74,AM_ILLEGAL,1,1), /* 0x75 */new OpCodes6809(2,"~~~~~",0x75,AM_ILLEGAL,1,1),
					/* 0x76 */new OpCodes6809(2,"~~~~~",0x76,AM_ILLEGAL,1,1), /* 0x77 */new OpCodes6809(2,"~~~~~",0x77,AM_ILLEGAL,1,1),

					/* 0x78 */new OpCodes6809(2,"~~~~~",0x78,AM_ILLEGAL,1,1), /* 0x79 */new OpCodes6809(2,"~~~~~",0x79,AM_ILLEGAL,1,1),
					/* 0x7a */new OpCodes6809(2,"~~~~~",0x7a,AM_ILLEGAL,1,1), /* 0x7b */new OpCodes6809(2,"~~~~~",0x7b,AM_ILLEGAL,1,1),
					/* 0x7c */new OpCodes6809(2,"~~~~~",0x7c,AM_ILLEGAL,1,1), /* 0x7d */new OpCodes6809(2,"~~~~~",0x7d,AM_ILLEGAL,1,1),
					/* 0x7e */new OpCodes6809(2,"~~~~~",0x7e,AM_ILLEGAL,1,1), /* 0x7f */new OpCodes6809(2,"~~~~~",0x7f,AM_ILLEGAL,1,1),

					/* 0x80 */new OpCodes6809(2,"~~~~~",0x80,AM_ILLEGAL,1,1), /* 0x81 */new OpCodes6809(2,"~~~~~",0x81,AM_ILLEGAL,1,1),
					/* 0x82 */new OpCodes6809(2,"~~~~~",0x82,AM_ILLEGAL,1,1), /* 0x83 */new OpCodes6809(2,"CMP U",0x83,AM_IMM16_PAGE3,4,5),
					/* 0x84 */new OpCodes6809(2,"~~~~~",0x84,AM_ILLEGAL,1,1), /* 0x85 */new OpCodes6809(2,"~~~~~",0x85,AM_ILLEGAL,1,1),
					/* 0x86 */new OpCodes6809(2,"~~~~~",0x86,AM_ILLEGAL,1,1), /* 0x87 */new OpCodes6809(2,"~~~~~",0x87,AM_ILLEGAL,1,1),

					/* 0x88 */new OpCodes6809(2,"~~~~~",0x88,AM_ILLEGAL,1,1), /* 0x89 */new OpCodes6809(2,"~~~~~",0x89,AM_ILLEGAL,1,1),
					/* 0x8a */new OpCodes6809(2,"~~~~~",0x8a,AM_ILLEGAL,1,1), /* 0x8b */new OpCodes6809(2,"~~~~~",0x8b,AM_ILLEGAL,1,1),
					/* 0x8c */new OpCodes6809(2,"CMP S",0x8c,AM_IMM16_PAGE3,4,5), /* 0x8d */new OpCodes6809(2,"~~~~~",0x8d,AM_ILLEGAL,1,1),
					/* 0x8e */new OpCodes6809(2,"~~~~~",0x8e,AM_ILLEGAL,1,1), /* 0x8f */new OpCodes6809(2,"~~~~~",0x8f,AM_ILLEGAL,1,1),

					/* 0x90 */new OpCodes6809(2,"~~~~~",0x90,AM_ILLEGAL,1,1), /* 0x91 */new OpCodes6809(2,"~~~~~",0x91,AM_ILLEGAL,1,1),
					/* 0x92 */new OpCodes6809(2,"~~~~~",0x92,AM_ILLEGAL,1,1), /* 0x93 */new OpCodes6809(2,"CMP U",0x93,AM_DIRECT_PAGE3,3,7),
					/* 0x94 */new OpCodes6809(2,"~~~~~",0x94,AM_ILLEGAL,1,1), /* 0x95 */new OpCodes6809(2,"~~~~~",0x95,AM_ILLEGAL,1,1),
					/* 0x96 */new OpCodes6809(2,"~~~~~",0x96,AM_ILLEGAL,1,1), /* 0x97 */new OpCodes6809(2,"~~~~~",0x97,AM_ILLEGAL,1,1),

					/* 0x98 */new OpCodes6809(2,"~~~~~",0x98,AM_ILLEGAL,1,1), /* 0x99 */new OpCodes6809(2,"~~~~~",0x99,AM_ILLEGAL,1,1),
					/* 0x9a */new OpCodes6809(2,"~~~~~",0x9a,AM_ILLEGAL,1,1), /* 0x9b */new OpCodes6809(2,"~~~~~",0x9b,AM_ILLEGAL,1,1),
					/* 0x9c */new OpCodes6809(2,"CMP S",0x9c,AM_DIRECT_PAGE3,3,7), /* 0x9d */new OpCodes6809(2,"~~~~~",0x9d,AM_ILLEGAL,1,1),
					/* 0x9e */new OpCodes6809(2,"~~~~~",0x9e,AM_ILLEGAL,1,1), /* 0x9f */new OpCodes6809(2,"~~~~~",0x9f,AM_ILLEGAL,1,1),

					/* 0xa0 */new OpCodes6809(2,"~~~~~",0xa0,AM_ILLEGAL,1,1), /* 0xa1 */new OpCodes6809(2,"~~~~~",0xa1,AM_ILLEGAL,1,1),
					/* 0xa2 */new OpCodes6809(2,"~~~~~",0xa2,AM_ILLEGAL,1,1), /* 0xa3 */new OpCodes6809(2,"CMP U",0xa3,AM_INDEXED_PAGE3,3,7),
					/* 0xa4 */new OpCodes6809(2,"~~~~~",0xa4,AM_ILLEGAL,1,1), /* 0xa5 */new OpCodes6809(2,"~~~~~",0xa5,AM_ILLEGAL,1,1),
					/* 0xa6 */new OpCodes6809(2,"~~~~~",0xa6,AM_ILLEGAL,1,1), /* 0xa7 */new OpCodes6809(2,"~~~~~",0xa7,AM_ILLEGAL,1,1),

					/* 0xa8 */new OpCodes6809(2,"~~~~~",0xa8,AM_ILLEGAL,1,1), /* 0xa9 */new OpCodes6809(2,"~~~~~",0xa9,AM_ILLEGAL,1,1),
					/* 0xaa */new OpCodes6809(2,"~~~~~",0xaa,AM_ILLEGAL,1,1), /* 0xab */new OpCodes6809(2,"~~~~~",0xab,AM_ILLEGAL,1,1),
					/* 0xac */new OpCodes6809(2,"CMP S",0xac,AM_INDEXED_PAGE3,3,7), /* 0xad */new OpCodes6809(2,"~~~~~",0xad,AM_ILLEGAL,1,1),
					/* 0xae */new OpCodes6809(2,"~~~~~",0xae,AM_ILLEGAL,1,1), /* 0xaf */new OpCodes6809(2,"~~~~~",0xaf,AM_ILLEGAL,1,1),

					/* 0xb0 */new OpCodes6809(2,"~~~~~",0xb0,AM_ILLEGAL,1,1), /* 0xb1 */new OpCodes6809(2,"~~~~~",0xb1,AM_ILLEGAL,1,1),
					/* 0xb2 */new OpCodes6809(2,"~~~~~",0xb2,AM_ILLEGAL,1,1), /* 0xb3 */new OpCodes6809(2,"CMP U",0xb3,AM_EXTENDED_PAGE3,4,8),
					/* 0xb4 */new OpCodes6809(2,"~~~~~",0xb4,AM_ILLEGAL,1,1), /* 0xb5 */new OpCodes6809(2,"~~~~~",0xb5,AM_ILLEGAL,1,1),
					/* 0xb6 */new OpCodes6809(2,"~~~~~",0xb6,AM_ILLEGAL,1,1), /* 0xb7 */new OpCodes6809(2,"~~~~~",0xb7,AM_ILLEGAL,1,1),

					/* 0xb8 */new OpCodes6809(2,"~~~~~",0xb8,AM_ILLEGAL,1,1), /* 0xb9 */new OpCodes6809(2,"~~~~~",0xb9,AM_ILLEGAL,1,1),
					/* 0xba */new OpCodes6809(2,"~~~~~",0xba,AM_ILLEGAL,1,1), /* 0xbb */new OpCodes6809(2,"~~~~~",0xbb,AM_ILLEGAL,1,1),
					/* 0xbc */new OpCodes6809(2,"CMP S",0xbc,AM_EXTENDED_PAGE3,4,8), /* 0xbd */new OpCodes6809(2,"~~~~~",0xbd,AM_ILLEGAL,1,1),
					/* 0xbe */new OpCodes6809(2,"~~~~~",0xbe,AM_ILLEGAL,1,1), /* 0xbf */new OpCodes6809(2,"~~~~~",0xbf,AM_ILLEGAL,1,1),

					/* 0xc0 */new OpCodes6809(2,"~~~~~",0xc0,AM_ILLEGAL,1,1), /* 0xc1 */new OpCodes6809(2,"~~~~~",0xc1,AM_ILLEGAL,1,1),
					/* 0xc2 */new OpCodes6809(2,"~~~~~",0xc2,AM_ILLEGAL,1,1), /* 0xc3 */new OpCodes6809(2,"~~~~~",0xc3,AM_ILLEGAL,1,1),
					/* 0xc4 */new OpCodes6809(2,"~~~~~",0xc4,AM_ILLEGAL,1,1), /* 0xc5 */new OpCodes6809(2,"~~~~~",0xc5,AM_ILLEGAL,1,1),
					/* 0xc6 */new OpCodes6809(2,"~~~~~",0xc6,AM_ILLEGAL,1,1), /* 0xc7 */new OpCodes6809(2,"~~~~~",0xc7,AM_ILLEGAL,1,1),

					/* 0xc8 */new OpCodes6809(2,"~~~~~",0xc8,AM_ILLEGAL,1,1), /* 0xc9 */new OpCodes6809(2,"~~~~~",0xc9,AM_ILLEGAL,1,1),
					/* 0xca */new OpCodes6809(2,"~~~~~",0xca,AM_ILLEGAL,1,1), /* 0xcb */new OpCodes6809(2,"~~~~~",0xcb,AM_ILLEGAL,1,1),
					/* 0xcc */new OpCodes6809(2,"~~~~~",0xcc,AM_ILLEGAL,1,1), /* 0xcd */new OpCodes6809(2,"~~~~~",0xcd,AM_ILLEGAL,1,1),
					/* 0xce */new OpCodes6809(2,"~~~~~",0xce,AM_ILLEGAL,1,1), /* 0xcf */new OpCodes6809(2,"~~~~~",0xcf,AM_ILLEGAL,1,1),

					/* 0xd0 */new OpCodes6809(2,"~~~~~",0xd0,AM_ILLEGAL,1,1), /* 0xd1 */new OpCodes6809(2,"~~~~~",0xd1,AM_ILLEGAL,1,1),
					/* 0xd2 */new OpCodes6809(2,"~~~~~",0xd2,AM_ILLEGAL,1,1), /* 0xd3 */new OpCodes6809(2,"~~~~~",0xd3,AM_ILLEGAL,1,1),
					/* 0xd4 */new OpCodes6809(2,"~~~~~",0xd4,AM_ILLEGAL,1,1), /* 0xd5 */new OpCodes6809(2,"~~~~~",0xd5,AM_ILLEGAL,1,1),
					/* 0xd6 */new OpCodes6809(2,"~~~~~",0xd6,AM_ILLEGAL,1,1), /* 0xd7 */new OpCodes6809(2,"~~~~~",0xd7,AM_ILLEGAL,1,1),

					/* 0xd8 */new OpCodes6809(2,"~~~~~",0xd8,AM_ILLEGAL,1,1), /* 0xd9 */new OpCodes6809(2,"~~~~~",0xd9,AM_ILLEGAL,1,1),
					/* 0xda */new OpCodes6809(2,"~~~~~",0xda,AM_ILLEGAL,1,1), /* 0xdb */new OpCodes6809(2,"~~~~~",0xdb,AM_ILLEGAL,1,1),
					/* 0xdc */new OpCodes6809(2,"~~~~~",0xdc,AM_ILLEGAL,1,1), /* 0xdd */new OpCodes6809(2,"~~~~~",0xdd,AM_ILLEGAL,1,1),
					/* 0xde */new OpCodes6809(2,"~~~~~",0xde,AM_ILLEGAL,1,1), /* 0xdf */new OpCodes6809(2,"~~~~~",0xdf,AM_ILLEGAL,1,1),

					/* 0xe0 */new OpCodes6809(2,"~~~~~",0xe0,AM_ILLEGAL,1,1), /* 0xe1 */new OpCodes6809(2,"~~~~~",0xe1,AM_ILLEGAL,1,1),
					/* 0xe2 */new OpCodes6809(2,"~~~~~",0xe2,AM_ILLEGAL,1,1), /* 0xe3 */new OpCodes6809(2,"~~~~~",0xe3,AM_ILLEGAL,1,1),
					/* 0xe4 */new OpCodes6809(2,"~~~~~",0xe4,AM_ILLEGAL,1,1), /* 0xe5 */new OpCodes6809(2,"~~~~~",0xe5,AM_ILLEGAL,1,1),
					/* 0xe6 */new OpCodes6809(2,"~~~~~",0xe6,AM_ILLEGAL,1,1), /* 0xe7 */new OpCodes6809(2,"~~~~~",0xe7,AM_ILLEGAL,1,1),

					/* 0xe8 */new OpCodes6809(2,"~~~~~",0xe8,AM_ILLEGAL,1,1), /* 0xe9 */new OpCodes6809(2,"~~~~~",0xe9,AM_ILLEGAL,1,1),
					/* 0xea */new OpCodes6809(2,"~~~~~",0xea,AM_ILLEGAL,1,1), /* 0xeb */new OpCodes6809(2,"~~~~~",0xeb,AM_ILLEGAL,1,1),
					/* 0xec */new OpCodes6809(2,"~~~~~",0xec,AM_ILLEGAL,1,1), /* 0xed */new OpCodes6809(2,"~~~~~",0xed,AM_ILLEGAL,1,1),
					/* 0xee */new OpCodes6809(2,"~~~~~",0xee,AM_ILLEGAL,1,1), /* 0xef */new OpCodes6809(2,"~~~~~",0xef,AM_ILLEGAL,1,1),

					/* 0xf0 */new OpCodes6809(2,"~~~~~",0xf0,AM_ILLEGAL,1,1), /* 0xf1 */new OpCodes6809(2,"~~~~~",0xf1,AM_ILLEGAL,1,1),
					/* 0xf2 */new OpCodes6809(2,"~~~~~",0xf2,AM_ILLEGAL,1,1), /* 0xf3 */new OpCodes6809(2,"~~~~~",0xf3,AM_ILLEGAL,1,1),
					/* 0xf4 */new OpCodes6809(2,"~~~~~",0xf4,AM_ILLEGAL,1,1), /* 0xf5 */new OpCodes6809(2,"~~~~~",0xf5,AM_ILLEGAL,1,1),
					/* 0xf6 */new OpCodes6809(2,"~~~~~",0xf6,AM_ILLEGAL,1,1), /* 0xf7 */new OpCodes6809(2,"~~~~~",0xf7,AM_ILLEGAL,1,1),

					/* 0xf8 */new OpCodes6809(2,"~~~~~",0xf8,AM_ILLEGAL,1,1), /* 0xf9 */new OpCodes6809(2,"~~~~~",0xf9,AM_ILLEGAL,1,1),
					/* 0xfa */new OpCodes6809(2,"~~~~~",0xfa,AM_ILLEGAL,1,1), /* 0xfb */new OpCodes6809(2,"~~~~~",0xfb,AM_ILLEGAL,1,1),
					/* 0xfc */new OpCodes6809(2,"~~~~~",0xfc,AM_ILLEGAL,1,1), /* 0xfd */new OpCodes6809(2,"~~~~~",0xfd,AM_ILLEGAL,1,1),
					/* 0xfe */new OpCodes6809(2,"~~~~~",0xfe,AM_ILLEGAL,1,1), /* 0xff */new OpCodes6809(2,"~~~~~",0xff,AM_ILLEGAL,1,1),
				}
			};

			// There is one entry per opcode byte, 0x00 to 0xFF, so the opcode indexes the table
			// directly. Each mnemonic is four characters. Undefined opcodes are "****" with a
			// length of 1.
			op_table_6800 = new OpCodes6800[]
		{
			/* 0x00 */new OpCodes6800("****",1,1), /* 0x01 */new OpCodes6800("NOP ",1,1), /* 0x02 */new OpCodes6800("****",1,1), /* 0x03 */new OpCodes6800("****",1,1),
			/* 0x04 */new OpCodes6800("****",1,1), /* 0x05 */new OpCodes6800("****",1,1), /* 0x06 */new OpCodes6800("TAP ",1,1), /* 0x07 */new OpCodes6800("TPA ",1,1),
			/* 0x08 */new OpCodes6800("INX ",1,1), /* 0x09 */new OpCodes6800("DEX ",1,1), /* 0x0a */new OpCodes6800("CLV ",1,1), /* 0x0b */new OpCodes6800("SEV ",1,1),
			/* 0x0c */new OpCodes6800("CLC ",1,1), /* 0x0d */new OpCodes6800("SEC ",1,1), /* 0x0e */new OpCodes6800("CLI ",1,1), /* 0x0f */new OpCodes6800("SEI ",1,1),
			/* 0x10 */new OpCodes6800("SBA ",1,1), /* 0x11 */new OpCodes6800("CBA ",1,1), /* 0x12 */new OpCodes6800("****",1,1), /* 0x13 */new OpCodes6800("****",1,1),
			/* 0x14 */new OpCodes6800("****",1,1), /* 0x15 */new OpCodes6800("****",1,1), /* 0x16 */new OpCodes6800("TAB ",1,1), /* 0x17 */new OpCodes6800("TBA ",1,1),
			/* 0x18 */new OpCodes6800("****",1,1), /* 0x19 */new OpCodes6800("DAA ",1,1), /* 0x1a */new OpCodes6800("****",1,1), /* 0x1b */new OpCodes6800("ABA ",1,1),
			/* 0x1c */new OpCodes6800("****",1,1), /* 0x1d */new OpCodes6800("****",1,1), /* 0x1e */new OpCodes6800("****",1,1), /* 0x1f */new OpCodes6800("****",1,1),
			/* 0x20 */new OpCodes6800("BRA ",2,3), /* 0x21 */new OpCodes6800("****",1,1), /* 0x22 */new OpCodes6800("BHI ",2,3), /* 0x23 */new OpCodes6800("BLS ",2,3),
			/* 0x24 */new OpCodes6800("BCC ",2,3), /* 0x25 */new OpCodes6800("BCS ",2,3), /* 0x26 */new OpCodes6800("BNE ",2,3), /* 0x27 */new OpCodes6800("BEQ ",2,3),
			/* 0x28 */new OpCodes6800("BVC ",2,3), /* 0x29 */new OpCodes6800("BVS ",2,3), /* 0x2a */new OpCodes6800("BPL ",2,3), /* 0x2b */new OpCodes6800("BMI ",2,3),
			/* 0x2c */new OpCodes6800("BGE ",2,3), /* 0x2d */new OpCodes6800("BLT ",2,3), /* 0x2e */new OpCodes6800("BGT ",2,3), /* 0x2f */new OpCodes6800("BLE ",2,3),
			/* 0x30 */new OpCodes6800("TSX ",1,1), /* 0x31 */new OpCodes6800("INS ",1,1), /* 0x32 */new OpCodes6800("PULA",1,1), /* 0x33 */new OpCodes6800("PULB",1,1),
			/* 0x34 */new OpCodes6800("DES ",1,1), /* 0x35 */new OpCodes6800("TXS ",1,1), /* 0x36 */new OpCodes6800("PSHA",1,1), /* 0x37 */new OpCodes6800("PSHB",1,1),
			/* 0x38 */new OpCodes6800("****",1,1), /* 0x39 */new OpCodes6800("RTS ",1,1), /* 0x3a */new OpCodes6800("****",1,1), /* 0x3b */new OpCodes6800("RTI ",1,1),
			/* 0x3c */new OpCodes6800("****",1,1), /* 0x3d */new OpCodes6800("****",1,1), /* 0x3e */new OpCodes6800("WAI ",1,1), /* 0x3f */new OpCodes6800("SWI ",1,1),
			/* 0x40 */new OpCodes6800("NEGA",1,1), /* 0x41 */new OpCodes6800("****",1,1), /* 0x42 */new OpCodes6800("****",1,1), /* 0x43 */new OpCodes6800("COMA",1,1),
			/* 0x44 */new OpCodes6800("LSRA",1,1), /* 0x45 */new OpCodes6800("****",1,1), /* 0x46 */new OpCodes6800("RORA",1,1), /* 0x47 */new OpCodes6800("ASRA",1,1),
			/* 0x48 */new OpCodes6800("ASLA",1,1), /* 0x49 */new OpCodes6800("ROLA",1,1), /* 0x4a */new OpCodes6800("DECA",1,1), /* 0x4b */new OpCodes6800("****",1,1),
			/* 0x4c */new OpCodes6800("INCA",1,1), /* 0x4d */new OpCodes6800("TSTA",1,1), /* 0x4e */new OpCodes6800("****",1,1), /* 0x4f */new OpCodes6800("CLRA",1,1),
			/* 0x50 */new OpCodes6800("NEGB",1,1), /* 0x51 */new OpCodes6800("****",1,1), /* 0x52 */new OpCodes6800("****",1,1), /* 0x53 */new OpCodes6800("COMB",1,1),
			/* 0x54 */new OpCodes6800("LSRB",1,1), /* 0x55 */new OpCodes6800("****",1,1), /* 0x56 */new OpCodes6800("RORB",1,1), /* 0x57 */new OpCodes6800("ASRB",1,1),
			/* 0x58 */new OpCodes6800("ASLB",1,1), /* 0x59 */new OpCodes6800("ROLB",1,1), /* 0x5a */new OpCodes6800("DECB",1,1), /* 0x5b */new OpCodes6800("****",1,1),
			/* 0x5c */new OpCodes6800("INCB",1,1), /* 0x5d */new OpCodes6800("TSTB",1,1), /* 0x5e */new OpCodes6800("****",1,1), /* 0x5f */new OpCodes6800("CLRB",1,1),
			/* 0x60 */new OpCodes6800("NEG ",2,4), /* 0x61 */new OpCodes6800("****",1,1), /* 0x62 */new OpCodes6800("****",1,1), /* 0x63 */new OpCodes6800("COM ",2,4),
			/* 0x64 */new OpCodes6800("LSR ",2,4), /* 0x65 */new OpCodes6800("****",1,1), /* 0x66 */new OpCodes6800("ROR ",2,4), /* 0x67 */new OpCodes6800("ASR ",2,4),
			/* 0x68 */new OpCodes6800("ASL ",2,4), /* 0x69 */new OpCodes6800("ROL ",2,4), /* 0x6a */new OpCodes6800("DEC ",2,4), /* 0x6b */new OpCodes6800("****",1,1),
			/* 0x6c */new OpCodes6800("INC ",2,4), /* 0x6d */new OpCodes6800("TST ",2,4), /* 0x6e */new OpCodes6800("JMP ",2,4), /* 0x6f */new OpCodes6800("CLR ",2,4),
			/* 0x70 */new OpCodes6800("NEG ",3,6), /* 0x71 */new OpCodes6800("****",1,1), /* 0x72 */new OpCodes6800("****",1,1), /* 0x73 */new OpCodes6800("COM ",3,6),
			/* 0x74 */new OpCodes6800("LSR ",3,6), /* 0x75 */new OpCodes6800("****",1,1), /* 0x76 */new OpCodes6800("ROR ",3,6), /* 0x77 */new OpCodes6800("ASR ",3,6),
			/* 0x78 */new OpCodes6800("ASL ",3,6), /* 0x79 */new OpCodes6800("ROL ",3,6), /* 0x7a */new OpCodes6800("DEC ",3,6), /* 0x7b */new OpCodes6800("****",1,1),
			/* 0x7c */new OpCodes6800("INC ",3,6), /* 0x7d */new OpCodes6800("TST ",3,6), /* 0x7e */new OpCodes6800("JMP ",3,6), /* 0x7f */new OpCodes6800("CLR ",3,6),
			/* 0x80 */new OpCodes6800("SUBA",2,2), /* 0x81 */new OpCodes6800("CMPA",2,2), /* 0x82 */new OpCodes6800("SBCA",2,2), /* 0x83 */new OpCodes6800("****",1,1),
			/* 0x84 */new OpCodes6800("ANDA",2,2), /* 0x85 */new OpCodes6800("BITA",2,2), /* 0x86 */new OpCodes6800("LDAA",2,2), /* 0x87 */new OpCodes6800("****",1,1),
			/* 0x88 */new OpCodes6800("EORA",2,2), /* 0x89 */new OpCodes6800("ADCA",2,2), /* 0x8a */new OpCodes6800("ORAA",2,2), /* 0x8b */new OpCodes6800("ADDA",2,2),
			/* 0x8c */new OpCodes6800("CPX ",3,2), /* 0x8d */new OpCodes6800("BSR ",2,3), /* 0x8e */new OpCodes6800("LDS ",3,2), /* 0x8f */new OpCodes6800("****",1,1),
			/* 0x90 */new OpCodes6800("SUBA",2,5), /* 0x91 */new OpCodes6800("CMPA",2,5), /* 0x92 */new OpCodes6800("SBCA",2,5), /* 0x93 */new OpCodes6800("****",1,1),
			/* 0x94 */new OpCodes6800("ANDA",2,5), /* 0x95 */new OpCodes6800("BITA",2,5), /* 0x96 */new OpCodes6800("LDAA",2,5), /* 0x97 */new OpCodes6800("STAA",2,5),
			/* 0x98 */new OpCodes6800("EORA",2,5), /* 0x99 */new OpCodes6800("ADCA",2,5), /* 0x9a */new OpCodes6800("ORAA",2,5), /* 0x9b */new OpCodes6800("ADDA",2,5),
			/* 0x9c */new OpCodes6800("CPX ",2,5), /* 0x9d */new OpCodes6800("****",1,1), /* 0x9e */new OpCodes6800("LDS ",2,5), /* 0x9f */new OpCodes6800("STS ",2,5),
			/* 0xa0 */new OpCodes6800("SUBA",2,4), /* 0xa1 */new OpCodes6800("CMPA",2,4), /* 0xa2 */new OpCodes6800("SBCA",2,4), /* 0xa3 */new OpCodes6800("****",1,1),
			/* 0xa4 */new OpCodes6800("ANDA",2,4), /* 0xa5 */new OpCodes6800("BITA",2,4), /* 0xa6 */new OpCodes6800("LDAA",2,4), /* 0xa7 */new OpCodes6800("STAA",2,4),
			/* 0xa8 */new OpCodes6800("EORA",2,4), /* 0xa9 */new OpCodes6800("ADCA",2,4), /* 0xaa */new OpCodes6800("ORAA",2,4), /* 0xab */new OpCodes6800("ADDA",2,4),
			/* 0xac */new OpCodes6800("CPX ",2,4), /* 0xad */new OpCodes6800("JSR ",2,4), /* 0xae */new OpCodes6800("LDS ",2,4), /* 0xaf */new OpCodes6800("STS ",2,4),
			/* 0xb0 */new OpCodes6800("SUBA",3,6), /* 0xb1 */new OpCodes6800("CMPA",3,6), /* 0xb2 */new OpCodes6800("SBCA",3,6), /* 0xb3 */new OpCodes6800("****",1,1),
			/* 0xb4 */new OpCodes6800("ANDA",3,6), /* 0xb5 */new OpCodes6800("BITA",3,6), /* 0xb6 */new OpCodes6800("LDAA",3,6), /* 0xb7 */new OpCodes6800("STAA",3,6),
			/* 0xb8 */new OpCodes6800("EORA",3,6), /* 0xb9 */new OpCodes6800("ADCA",3,6), /* 0xba */new OpCodes6800("ORAA",3,6), /* 0xbb */new OpCodes6800("ADDA",3,6),
			/* 0xbc */new OpCodes6800("CPX ",3,6), /* 0xbd */new OpCodes6800("JSR ",3,6), /* 0xbe */new OpCodes6800("LDS ",3,6), /* 0xbf */new OpCodes6800("STS ",3,6),
			/* 0xc0 */new OpCodes6800("SUBB",2,2), /* 0xc1 */new OpCodes6800("CMPB",2,2), /* 0xc2 */new OpCodes6800("SBCB",2,2), /* 0xc3 */new OpCodes6800("****",1,1),
			/* 0xc4 */new OpCodes6800("ANDB",2,2), /* 0xc5 */new OpCodes6800("BITB",2,2), /* 0xc6 */new OpCodes6800("LDAB",2,2), /* 0xc7 */new OpCodes6800("****",1,1),
			/* 0xc8 */new OpCodes6800("EORB",2,2), /* 0xc9 */new OpCodes6800("ADCB",2,2), /* 0xca */new OpCodes6800("ORAB",2,2), /* 0xcb */new OpCodes6800("ADDB",2,2),
			/* 0xcc */new OpCodes6800("****",1,1), /* 0xcd */new OpCodes6800("****",1,1), /* 0xce */new OpCodes6800("LDX ",3,2), /* 0xcf */new OpCodes6800("****",1,1),
			/* 0xd0 */new OpCodes6800("SUBB",2,5), /* 0xd1 */new OpCodes6800("CMPB",2,5), /* 0xd2 */new OpCodes6800("SBCB",2,5), /* 0xd3 */new OpCodes6800("****",1,1),
			/* 0xd4 */new OpCodes6800("ANDB",2,5), /* 0xd5 */new OpCodes6800("BITB",2,5), /* 0xd6 */new OpCodes6800("LDAB",2,5), /* 0xd7 */new OpCodes6800("STAB",2,5),
			/* 0xd8 */new OpCodes6800("EORB",2,5), /* 0xd9 */new OpCodes6800("ADCB",2,5), /* 0xda */new OpCodes6800("ORAB",2,5), /* 0xdb */new OpCodes6800("ADDB",2,5),
			/* 0xdc */new OpCodes6800("****",1,1), /* 0xdd */new OpCodes6800("****",1,1), /* 0xde */new OpCodes6800("LDX ",2,5), /* 0xdf */new OpCodes6800("STX ",2,5),
			/* 0xe0 */new OpCodes6800("SUBB",2,4), /* 0xe1 */new OpCodes6800("CMPB",2,4), /* 0xe2 */new OpCodes6800("SBCB",2,4), /* 0xe3 */new OpCodes6800("****",1,1),
			/* 0xe4 */new OpCodes6800("ANDB",2,4), /* 0xe5 */new OpCodes6800("BITB",2,4), /* 0xe6 */new OpCodes6800("LDAB",2,4), /* 0xe7 */new OpCodes6800("STAB",2,4),
			/* 0xe8 */new OpCodes6800("EORB",2,4), /* 0xe9 */new OpCodes6800("ADCB",2,4), /* 0xea */new OpCodes6800("ORAB",2,4), /* 0xeb */new OpCodes6800("ADDB",2,4),
			/* 0xec */new OpCodes6800("****",1,1), /* 0xed */new OpCodes6800("****",1,1), /* 0xee */new OpCodes6800("LDX ",2,4), /* 0xef */new OpCodes6800("STX ",2,4),
			/* 0xf0 */new OpCodes6800("SUBB",3,6), /* 0xf1 */new OpCodes6800("CMPB",3,6), /* 0xf2 */new OpCodes6800("SBCB",3,6), /* 0xf3 */new OpCodes6800("****",1,1),
			/* 0xf4 */new OpCodes6800("ANDB",3,6), /* 0xf5 */new OpCodes6800("BITB",3,6), /* 0xf6 */new OpCodes6800("LDAB",3,6), /* 0xf7 */new OpCodes6800("STAB",3,6),
			/* 0xf8 */new OpCodes6800("EORB",3,6), /* 0xf9 */new OpCodes6800("ADCB",3,6), /* 0xfa */new OpCodes6800("ORAB",3,6), /* 0xfb */new OpCodes6800("ADDB",3,6),
			/* 0xfc */new OpCodes6800("****",1,1), /* 0xfd */new OpCodes6800("****",1,1), /* 0xfe */new OpCodes6800("LDX ",3,6), /* 0xff */new OpCodes6800("STX ",3,6)
		};

			// The codes ascend but have gaps, for example none at 0x0b, none from 0x1e to 0x27,
			// and none from 0x52 to 0x7f. A code therefore cannot be used as an array index; it
			// has to be matched against each entry's code.
			serviceRequestCodes = new ServiceRequestCode[]
			{
				new ServiceRequestCode(0x00, "F$LINK", "Link to memory module."),
				new ServiceRequestCode(0x01 , "F$LOAD", "Load module(s) from a file."),
				new ServiceRequestCode(0x02, "F$Unlink", "Unlink a module."),
				new ServiceRequestCode(0x03, "F$Fork", "Create a new process."),
				new ServiceRequestCode(0x04, "F$Wait", "Wait for child process to die."),
				new ServiceRequestCode(0x05, "F$Chain", "Load and execute a new primary module"),
				new ServiceRequestCode(0x06, "F$Exit", "Terminate the calling process."),
				new ServiceRequestCode(0x07, "F$Mem", "Resize data memory area,"),
				new ServiceRequestCode(0x08, "F$Send", "Send a signal to another process,"),
				new ServiceRequestCode(0x09, "F$ICPT", "Set up a signal intercept trap."),
				new ServiceRequestCode(0x0a, "F$Sleep", "Put calling process to sleep."),
				new ServiceRequestCode(0x0c, "F$ID", "Get process ID / user ID"),
				new ServiceRequestCode(0x0d, "F$SPrior", "Set process priority."),
				new ServiceRequestCode(0x0e, "F$SSWI", "Set SWI vector."),
				new ServiceRequestCode(0x0f, "F$PErr", "Print error message."),
				new ServiceRequestCode(0x10, "F$PrsNam", "Parse a path name,"),
				new ServiceRequestCode(0x11, "F$CmpNam", "Compare two names"),
				new ServiceRequestCode(0x12, "F$SchBit", "Search bit map for a free area"),
				new ServiceRequestCode(0x13, "F$AllBit", "Set bits in an allocation bit map"),
				new ServiceRequestCode(0x14, "F$DelBit", "Deallocate in a bit map"),
				new ServiceRequestCode(0x15, "F$Time", "Get system date and time."),
				new ServiceRequestCode(0x16, "F$STime", "Set system date and time."),
				new ServiceRequestCode(0x17, "F$CRC", "Compute CRC"),
				new ServiceRequestCode(0x18, "F$GPrDsc", "Get Process Descriptor copy"),
				new ServiceRequestCode(0x19, "F$GBlkMp", "Get system Block Map copy"),
				new ServiceRequestCode(0x1a, "F$GModDr", "Get Module Directory copy"),
				new ServiceRequestCode(0x1b, "F$CpyMem", "Copy external Memory"),
				new ServiceRequestCode(0x1c, "F$SUser", "Set User ID number"),
				new ServiceRequestCode(0x1d, "F$UnLoad", "Unlink module by name"),

				new ServiceRequestCode(0x28, "F$SRqMem", "System memory request"),
				new ServiceRequestCode(0x29, "F$SRtMem", "System memory return"),
				new ServiceRequestCode(0x2a, "F$IRQ", "Add or remove device from IRQ table."),
				new ServiceRequestCode(0x2b, "F$IOQU", "Enter I / O queue"),
				new ServiceRequestCode(0x2c, "F$AProc", "Insert process in active process queue"),
				new ServiceRequestCode(0x2d, "F$NProc", "Start next process"),
				new ServiceRequestCode(0x2e, "F$VModul", "Validate module"),
				new ServiceRequestCode(0x2f, "F$Find64", "Find a 64 byte memory block"),
				new ServiceRequestCode(0x30, "F$All64", "Allocate a 64 byte memory block"),
				new ServiceRequestCode(0x31, "F$Ret64", "Deallocate a 64 byte memory block"),
				new ServiceRequestCode(0x32, "F$SSVC", "Install function request"),
				new ServiceRequestCode(0x33, "F$IODel", "Delete I / O device from system"),

				new ServiceRequestCode(0x34, "F$SLink", "System Link"),
				new ServiceRequestCode(0x35, "F$Boot", "Bootstrap system"),
				new ServiceRequestCode(0x36, "F$BtMem", "Bootstrap Memory request"),
				new ServiceRequestCode(0x37, "F$GProcP", "Get Process Pointer"),
				new ServiceRequestCode(0x38, "F$Move", "Move data(low bound first)"),
				new ServiceRequestCode(0x39, "F$AllRAM", "Allocate RAM blocks"),
				new ServiceRequestCode(0x3a, "F$AllImg", "Allocate Image RAM blocks"),
				new ServiceRequestCode(0x3b, "F$DelImg", "Deallocate Image RAM blocks"),
				new ServiceRequestCode(0x3c, "F$SetImg", "Set process DAT Image"),
				new ServiceRequestCode(0x3d, "F$FreeLB", "get Free Low block"),
				new ServiceRequestCode(0x3e, "F$FreeHB", "get Free High block"),
				new ServiceRequestCode(0x3f, "F$AllTsk", "Allocate process Task number"),

				new ServiceRequestCode(0x40, "F$DelTsk", "Deallocate process Task number"),
				new ServiceRequestCode(0x41, "F$SetTsk", "Set process Task DAT registers"),
				new ServiceRequestCode(0x42, "F$ResTsk", "Reserve Task number"),
				new ServiceRequestCode(0x43, "F$RelTsk", "Release Task number"),
				new ServiceRequestCode(0x44, "F$DATLog", "Convert DAT block / offset to Logical Addr"),
				new ServiceRequestCode(0x45, "F$DATTmp", "Make Temporary DAT image"),
				new ServiceRequestCode(0x46, "F$LDAXY", "Load A[X,[Y]]"),
				new ServiceRequestCode(0x47, "F$LDAXYP", "Load A[X + ,[Y]]"),
				new ServiceRequestCode(0x48, "F$LDDDXY", "Load D[D + X,[Y]]"),
				new ServiceRequestCode(0x49, "F$LDABX", "Load A from 0,1 in task B"),
				new ServiceRequestCode(0x4a, "F$STABX", "Store A at 0,X in task B"),
				new ServiceRequestCode(0x4b, "F$AllPrc", "Allocate Process descriptor"),

				new ServiceRequestCode(0x4c, "F$DelPrc", "Deallocate Process descriptor"),
				new ServiceRequestCode(0x4d, "F$ELink", "Link using module directory Entry"),
				new ServiceRequestCode(0x4e, "F$FModul", "Find Module directory entry"),
				new ServiceRequestCode(0x4f, "F$MapBlk", "Map specific Block"),
				new ServiceRequestCode(0x50, "F$ClrBlk", "Clear specific Block"),
				new ServiceRequestCode(0x51, "F$DelRam", "Deallocate RAM blocks"),

				new ServiceRequestCode(0x80, "I$Attach", "Attach a new device to the system."),
				new ServiceRequestCode(0x81, "I$Detach", "Remove a device from the system."),
				new ServiceRequestCode(0x82, "I$Dup", "Duplicate a path."),
				new ServiceRequestCode(0x83, "I$Create", "Create a path to a new file."),
				new ServiceRequestCode(0x84, "I$Open", "Open a path to a file or device"),
				new ServiceRequestCode(0x85, "I$MakDir", "Make a new directory"),
				new ServiceRequestCode(0x86, "I$ChgDir", "Change working directory."),
				new ServiceRequestCode(0x87, "I$Delete", "Delete a file."),
				new ServiceRequestCode(0x88, "I$Seek", "Reposition the logical file pointer"),
				new ServiceRequestCode(0x89, "I$Read", "Read data from a file or device"),
				new ServiceRequestCode(0x8a, "I$Write", "Write Data to File or Device"),
				new ServiceRequestCode(0x8b, "I$ReadLn", "Read a text line with editing."),
				new ServiceRequestCode(0x8c, "I$WritLn", "Write Line of Text with Editing"),
				new ServiceRequestCode(0x8d, "I$GetStt", "Get file device status."),
				new ServiceRequestCode(0x8e, "I$SetStt", "Set file / device status"),
				new ServiceRequestCode(0x8f, "I$Close", "Close a path to a file / device."),
				new ServiceRequestCode(0x90, "I$DeletX", "Delete a file")
			};

			// This must come after InitializeComponent because it is given the recent-files menu
			// item that the designer creates.
			mruManager = new MRUManager(recentFilesToolStripMenuItem, "DA68Sharp",
				this.myOwnRecentFileGotClicked_handler, this.myOwnRecentFilesGotCleared_handler);

			// Only the second argument is opened, and only when there are at least two. A single
			// argument is ignored here. A name without a folder is taken from the current folder.
			if (args.Count > 1)
				OpenTheFileForProcessing(Path.GetFullPath(args[1]));
		}
	}
}
