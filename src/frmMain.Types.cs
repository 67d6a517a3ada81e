/*
 * Declares the private nested record classes and enums that the other parts of the partial frmMain
 * form use to hold table entries, file headers, decoded instruction details and listing text. The
 * classes carry public fields and no behaviour beyond constructors that copy arguments into
 * fields. Several fields start with non-null defaults (empty strings, four-slot arrays, a nested
 * entry object), so a freshly constructed instance holds those values rather than null. None of
 * these classes inherit from one another, even where their fields match.
 */
using System.Windows.Forms;

namespace DA68Sharp
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Both arrays are created with four slots, independent of operandCount, so an index above
        /// 3 throws IndexOutOfRangeException; the two name strings start empty rather than null.
        /// </summary>
        private class OSCTableEntry
        {
            public int operandCount;

            public string sysCallName = "";

            public string sysCallDescription = "";

            public int[] operandType = new int[4];

            public string[] operandDescription = new string[4];
        }

        /// <summary>
        /// The fields add up to 24 bytes of data: two bytes, eight ushorts, one uint (bhspr) and a
        /// final ushort.
        /// </summary>
        private class BinaryFileHeader
        {
            public byte bhhdr;

            public byte bhdes;

            public ushort bhtxt;

            public ushort bhdat;

            public ushort bhbss;

            public ushort bhrls;

            public ushort bhxfr;

            public ushort bhstk;

            public ushort bhsym;

            public ushort bhcom;

            public uint bhspr;

            public ushort bhsrn;
        }

        private class AbsoluteFileFormatHeader
        {
            public ushort absct;

            public ushort absad;
        }

        private class FLEX_EQUATES
        {
            public ushort sAddress;

            public string pszLabel;
        }

        /// <summary>
        /// negativeOffset is a char here but a bool in CONTROL_INFO, so copying between the two
        /// needs an explicit conversion.
        /// </summary>
        private class CTL_TABLE_ENTRY
        {
            public ushort addr;

            public char type;

            public ushort offsetFrom;

            public char negativeOffset;
        }

        private class COMMENT_TABLE_ENTRY
        {
            public ushort addr;

            public int ordinal;

            public char type;

            public string strComment;
        }

        /// <summary>
        /// The three flags start false and szName starts null until assigned.
        /// </summary>
        private class SYMBOL_TABLE_ENTRY
        {
            public ushort sAddr;

            public bool bUsed;

            public bool bUserDefined;

            public bool bSubroutineFlag;

            public string szName;
        }

        private class EXPRESSION_TABLE_ENTRY
        {
            public ushort addr;

            public string strExpression;
        }

        /// <summary>
        /// parameters and parameterTypes are each created with four slots; nothing in this class
        /// ties parameterCount to their length.
        /// </summary>
        private class SYSCALL_INFO_ENTRY
        {
            public ushort addr;

            public ushort syscall;

            public ushort parameterCount;

            public ushort[] parameters = new ushort[4];

            public ushort[] parameterTypes = new ushort[4];
        }

        /// <summary>
        /// offset is a signed int, so it can carry negative values that the byte-sized fields
        /// cannot.
        /// </summary>
        private class POSTBYTE
        {
            public bool is4BitOffset;

            public byte addressingModeField;

            public int iFieldType;

            public byte iField;

            public byte registerField;

            public string operand;

            public int offset;

            public int offsetType;

            public bool indirect;

            public int postCycles;

            public int operandSize;
        }

        /// <summary>
        /// bInvalidHeader starts false, so a new instance reads as valid until something sets it.
        /// </summary>
        private class OS9ModuleHeaderData
        {
            public int nModuleSize;

            public int nModuleNameOffset;

            public byte cModuleTypeLanguage;

            public byte cAttrRevLevel;

            public byte cHeaderCheck;

            public int nExecutionOffset;

            public int nPermanentStorageSize;

            public int nFileManagerNameOffset;

            public int nDeviceDriverNameOffset;

            public byte cModeCapabilities;

            public int nDeviceControllerAddress;

            public byte cNumberOfInitializationTableBytes;

            public bool bInvalidHeader;
        }

        /// <summary>
        /// LISTING_LIST and CONTROLS_LIST have identical fields but no shared base type, so one
        /// cannot stand in for the other without copying.
        /// </summary>
        private class LISTING_LIST
        {
            public string Text;

            public int Width;
        }

        private class CONTROLS_LIST
        {
            public string Text;

            public int Width;
        }

        private class DISASSEMBLEDLINE
        {
            public string ListingPortion;

            public string AssemblerPortion;
        }

        private class OpCodes6809
        {
            public int page;

            public string mnemonic;

            public byte op_code;

            public int addr_mode;

            public int bytes;

            public int cycles;
        
            /// <summary>
            /// Leaves mnemonic null and every numeric field zero.
            /// </summary>
            public OpCodes6809()
            {

            }

            /// <summary>
            /// Copies each argument into the field whose name matches it without the leading
            /// underscore.
            /// </summary>
            public OpCodes6809(int _page, string _mnemonic, byte _op_code, int _addr_mode, int _bytes, int _cycles)
            {
                page = _page;
                mnemonic = _mnemonic;
                op_code = _op_code;
                addr_mode = _addr_mode;
                bytes = _bytes;
                cycles = _cycles;
            }
        }

        private class OpCodes6800
        {
            public string mnemonic;

            public int bytes;

            public int addr_mode;
        

            /// <summary>
            /// Leaves mnemonic null and bytes and addr_mode zero.
            /// </summary>
            public OpCodes6800()
            {

            }

            public OpCodes6800(string _mnemonic, int _bytes, int _addr_mode)
            {

                mnemonic = _mnemonic;
                bytes = _bytes;
                addr_mode = _addr_mode;


            }
        }

        private class ServiceRequestCode
        {
            public byte code;

            public string Mneumonic;

            public string FunctionDescription;

            /// <summary>
            /// Leaves code zero and both strings null.
            /// </summary>
            public ServiceRequestCode()
            {

            }

            public ServiceRequestCode(byte _code, string _Mneumonic, string _FunctionDescription)
            {
                code = _code;
                Mneumonic = _Mneumonic;
                FunctionDescription = _FunctionDescription;



            }
        }

    

        /// <summary>
        /// unknown is the zero value, so a field of this type that is never assigned reads as
        /// unknown.
        /// </summary>
        private enum FILE_FORMAT
        {
            unknown,

            flexSTX,

            flexS19,

            uniflex,

            os9
        }

        /// <summary>
        /// UNKNOWN is also zero here, but FILE_TYPE and FILE_FORMAT are separate enums with no
        /// implicit conversion between them.
        /// </summary>
        private enum FILE_TYPE
        {
            UNKNOWN,

            STX,

            S19
        }

        /// <summary>
        /// All eight strings start empty, so a new line can be concatenated or have its length
        /// taken without null checks.
        /// </summary>
        private class LISTING_LINE
        {
            public string szAddrValue = "";

            public string szOpcodeValue = "";

            public string szOperandValue = "";

            public string szLabel = "";

            public string szMneumonic = "";

            public string szModifier = "";

            public string szOperand = "";

            public string szComment = "";
        }

        /// <summary>
        /// Repeats LISTING_LINE's eight fields without inheriting from it; each instance creates
        /// its own SYSCALL_INFO_ENTRY, so entries are not shared between lines unless reassigned.
        /// </summary>
        private class SYSCALL_LISTING_LINE
        {
            public string szAddrValue = "";

            public string szOpcodeValue = "";

            public string szOperandValue = "";

            public string szLabel = "";

            public string szMneumonic = "";

            public string szModifier = "";

            public string szOperand = "";

            public string szComment = "";

            public SYSCALL_INFO_ENTRY syscallInfoEntry = new SYSCALL_INFO_ENTRY();
        }

        /// <summary>
        /// controlType starts as "I" and negativeOffset as false, and a freshly built instance
        /// reports those until overwritten.
        /// </summary>
        private class CONTROL_INFO
        {
            public ushort offsetFrom;

            public bool negativeOffset;

            public string controlType = "I";
        }

        /// <summary>
        /// value is an unsigned 16-bit number; name starts null.
        /// </summary>
        private class OS9SystemCall
        {
            public ushort value;

            public string name;
        }
    }
}
