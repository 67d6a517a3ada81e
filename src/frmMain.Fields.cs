/*
 * Holds the state shared by the main form's methods: constants for opcode addressing modes and
 * indexed offset kinds, the tables the disassembly reads and edits (symbols, comments,
 * expressions, control entries, opcodes, OS equates and calls), the open input and output files,
 * the column layout of a listing line, and flags and counters for a running disassembly, pending
 * edits and find and navigation. Only field initializers run here, so every field without one
 * starts at zero, false or null until a method assigns it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SX;
using System.Windows.Forms;

namespace DA68Sharp
{
    public partial class frmMain : Form
    {
        // Addressing modes of the opcode tables. Page 2 and page 3 modes are the base mode plus
        // AM_PAGE2 or AM_PAGE3 (inherent 1, indexed 2, imm16 8, extended 16, relative 32, direct 64).
        private const int AM_DIRECT_6809 = 64;
        /// <summary>
        /// At 0x80 (128) this sits above every base mode bit (1 to 64), and the page markers 256
        /// and 512 sit above both, so one value can carry a base mode and a page without overlap;
        /// for example AM_DIRECT_PAGE2 is 256 + 64 = 320, and 320 masked with 255 gives back the
        /// base 64.
        /// </summary>
        private const int AM_ILLEGAL = 0x80;
        private const int AM_PAGE2 = 256;
        private const int AM_PAGE3 = 512;
        private const int AM_INHERENT_PAGE2 = AM_PAGE2 + 1;
        private const int AM_INDEXED_PAGE2 = AM_PAGE2 + 2;
        private const int AM_IMM16_PAGE2 = AM_PAGE2 + 8;
        private const int AM_EXTENDED_PAGE2 = AM_PAGE2 + 16;
        private const int AM_RELATIVE_PAGE2 = AM_PAGE2 + 32;
        private const int AM_DIRECT_PAGE2 = AM_PAGE2 + 64;
        private const int AM_INHERENT_PAGE3 = AM_PAGE3 + 1;
        private const int AM_INDEXED_PAGE3 = AM_PAGE3 + 2;
        private const int AM_IMM16_PAGE3 = AM_PAGE3 + 8;
        private const int AM_EXTENDED_PAGE3 = AM_PAGE3 + 16;
        private const int AM_DIRECT_PAGE3 = AM_PAGE3 + 64;

        // Kinds of indexed offset; 0 to 9 are written as numbers where they are set.
        private const int OFFSET_POSTINCREMENT = 10;
        /// <summary>
        /// Placed after 10 so that neither kind collides with the numeric kinds 0 to 9.
        /// </summary>
        private const int OFFSET_5_BIT = 11;

        private const int CTL_SIZE = 8000;
        private const int MAX_LINES_REMEMBERED = 1024;

        private int MAXCAL;

        // Tables
        private List<LOADEDRANGE> loadedRanges;
        private List<SYMBOL_TABLE_ENTRY> aSymbolTable;
        private List<COMMENT_TABLE_ENTRY> aCommentTable;
        private List<EXPRESSION_TABLE_ENTRY> aExpressionTable;
        private List<SYSCALL_INFO_ENTRY> aSyscallTable;
        /// <summary>
        /// ctl_table is a fixed-length array rather than a list, so its size is set where it is
        /// allocated and does not grow as entries are added.
        /// </summary>
        private CTL_TABLE_ENTRY[] ctl_table;
        private FLEX_EQUATES[] stFlex2Equates;
        private FLEX_EQUATES[] stFlex9Equates;
        private OpCodes6809[,] op_table_6809;
        private OpCodes6800[] op_table_6800;
        private ServiceRequestCode[] serviceRequestCodes;
        private List<OSCTableEntry> oscTable;
        private string[] oscallDescriptions;
        private List<OS9SystemCall> os9SystemCallsUsed;
        private Dictionary<int, string> subRoutines;
        private char[] indexRegister6809;
        private byte[] m_memoryArray;
        private byte[] m_memoryArrayFlags;

        private LISTING_LINE stLine;
        private OS9ModuleHeaderData os9ModuleHeaderData;
        private BinaryFileHeader bfh;
        private AbsoluteFileFormatHeader affh;
        private CONTROL_INFO currentControlInfo;
        private FILE_TYPE nFileType;
        private string binaryFileComment;

        private List<string> args;
        private MRUManager mruManager;
        private PipeServer pipeServer;

        // File names and paths
        private string m_cCmdFileName = "";
        private string m_cCmdFileTitle = "";
        private string m_cCmdPathName = "";
        private string m_cCtlFileName = "";
        private string m_cCtlFileTitle = "";
        private string m_cCtlPathName;
        private string m_cSymPathName;
        private string m_cCmtPathName;
        private string m_cExpPathName;
        private string m_cOperandFileName;
        private string m_cOutFileName;
        private string m_cOutFileTitle;
        private string m_cOutPathName;
        private string m_cAsmFileName;

        // Files
        private BinaryReader m_fpCmd;
        private StreamReader m_fpCtlInput;
        private StreamReader m_fpSymInput;
        private StreamReader m_fpCmtInput;
        private StreamReader m_fpExpInput;
        private StreamReader m_fpOutInput;
        private StreamWriter m_fpCtlOutput;
        private StreamWriter m_fpSymOutput;
        private StreamWriter m_fpCmtOutput;
        private StreamWriter m_fpExpOutput;
        private StreamWriter m_fpOutOutput;
        private StreamWriter m_fpAsm;

        // Column offsets, widths and spacing of a listing line
        private int OFFSET_ADDR_VALUE;
        private int OFFSET_OPCODE_VALUE;
        private int OFFSET_OPERAND_VALUE;
        private int OFFSET_LABEL;
        private int OFFSET_MNEUMONIC;
        private int OFFSET_MODIFIER;
        private int OFFSET_OPERAND;
        private int OFFSET_COMMENT;
        /// <summary>
        /// Default widths in characters: 4 hex digits hold any 16-bit address such as the ushort
        /// m_sCurrentAddress (0000 to FFFF), 2 hold one opcode byte and 4 hold a two-byte operand
        /// value. The OFFSET_ fields above have no initializer and stay 0 until assigned.
        /// </summary>
        private int m_nLenAddrValue = 4;
        private int m_nLenOpCodeValue = 2;
        private int m_nLenOperandValue = 4;
        private int m_nLenLabel = Program.LEN_LABEL;
        private int m_nLenMneumonic = 3;
        private int m_nLenModifier = 1;
        private int m_nLenOperand = 9;
        private int m_nLenComment = 72;
        private int m_nSpaceAfterAddrValue;
        private int m_nSpaceAfterOpCodeValue;
        private int m_nSpaceAfterOperandValue;
        private int m_nSpaceAfterLabel;
        private int m_nSpaceAfterMneumonic;
        private int m_nSpaceAfterModifier;
        private int m_nSpaceAfterOperand;
        private int m_nCurrentLineLength;

        // Disassembly state
        private int m_selectedProcessor;
        private int m_bPass2Flag;
        /// <summary>
        /// Addresses are ushort, so incrementing 0xFFFF in the default unchecked context wraps to
        /// 0x0000 rather than throwing.
        /// </summary>
        private ushort m_sCurrentAddress;
        private ushort m_sPreviousAddress;
        private ushort m_sDataPtr;
        private ushort m_sXferAddress;
        /// <summary>
        /// Counts are int while addresses are ushort, so a count can pass 0xFFFF without wrapping.
        /// </summary>
        private int m_nBytesProcessed;
        private int m_ctl_count;
        private int m_last_ctl;
        private int m_unused_count;
        private int lastModeFoundIndex;
        private int lastControlTypesIndexChecked;
        private int m_sFCB_Count;
        private int m_sFCC_Count;
        private int m_sFCS_Count;
        private int rmbCount;
        private ushort startAddressOfRMBBlock;
        private ushort addressForCommentOnModeChange;
        private ushort sDoByteCurrentAddress;
        private ushort sDoCharacterCurrentAddress;
        private ushort sCurrentFCBAddress;
        private string currentFCBLine;
        private string currentFCSLine;
        private string csSendOutMessage;
        private string asciiProgramCounterValue;
        private string hexValue;
        private string m_szSymbol = "";
        private byte m_cPostByte;
        private int m_nPostCycles;
        private int m_OffsetType;
        private int m_OperandSize;
        private int m_Postincrement;
        private int m_Predecrement;
        private bool m_Indirect;
        private bool m_bAbort;
        private bool m_binFileLoaded;
        private bool m_nStillData;
        private bool m_nNewOrg;
        private bool m_nModeChng;
        private bool m_nTicOpen;
        private bool m_nTransferAddressIsLoaded;
        private bool bDoByteDidFCB;
        private bool inCode;
        private bool forceModeChange;
        private bool m_nPause;
        private bool m_nPaused;
        private bool m_nDisassemblyIsRunning;
        private bool fileIsLoaded;
        private bool controlFileLoaded;
        private bool controlFileLoadedFromCommandLine;
        private bool useOSEquatesFromControlFile;
        private bool doNotAskAgainFLEX;
        private bool doNotAskAgainOS9;
        private bool doNotAskAgainUniFLEX;

        // Edit state
        private bool m_nSymbolChangesMade;
        private bool m_nCommentChangesMade;
        private bool m_nControlChangesMade;
        private bool m_nExpressionChangesMade;
        private bool symbolTableNeedsSorting;
        private bool m_nCommentDialogIsOpen;
        private bool m_nFindDialogIsOpen;
        private string m_strLabel;
        private string m_strBeforeComment;
        private string m_strEndComment;
        private string m_strAfterComment;
        private string m_strPseudoOperand;

        // Find and navigation
        private string searchString;
        private List<string> searchStrings;
        private int searchDirection;
        private bool markAll;
        private bool matchCase;
        private bool matchMatchWholeWordOnly;
        private int m_nDirection;
        private int m_nFindWhatComboIndex;
        private List<string> m_listFindWhat;
        private int selectedLine;
        private int previousListViewIndex;
        private int currentListViewIndex;
        private int[] lineList;
        private int lineListPosition;
        private Size sizeDialogShowReferences;
    }
}
