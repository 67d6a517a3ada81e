/*
 * Read-only help window that shows one fixed block of plain text about the main window's files,
 * options, control buttons, keys and tools. The constructor first builds the controls and then
 * fills the text box, so the text can only be set after InitializeComponent has created the box.
 * The box fills the form, uses a fixed-pitch font and does not wrap, which keeps the padded
 * columns of the text aligned and lets long lines scroll sideways.
 */
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Shows what the keys, controls and options of the main window do.
    /// </summary>
    public partial class frmHelp : Form
    {
        /// <summary>
        /// Every line ends in \r\n because a multiline TextBox breaks lines only at that pair, and
        /// the names are padded with spaces so they line up under Courier New. The menu shortcuts
        /// listed here (F5, Ctrl+F, F3, Shift+F3, Ctrl+G, Ctrl+R, Ctrl+B, Ctrl+C) are written out
        /// by hand to match the ShortcutKeys set in frmMain's designer, so changing a shortcut
        /// there means changing it here as well.
        /// </summary>
        private const string helpText =
              "DA68Sharp disassembles 6800 and 6809 binaries: FLEX .CMD/.STX files, Motorola S19 files,\r\n"
            + "OS-9 modules and UniFLEX binaries.\r\n"
            + "\r\n"
            + "GETTING STARTED\r\n"
            + "  File > Open (or the Open button) loads a binary or its .ctl control file. The format is\r\n"
            + "  detected and you are asked whether to switch the operating system to match it.\r\n"
            + "  Choose the processor (6800 or 6809) and the operating system, then press Go (F5).\r\n"
            + "  The listing is shown in the main window and written beside the binary as\r\n"
            + "  <name>_sharp.dis (listing) and <name>_sharp.a68 (assembler source).\r\n"
            + "  Pause stops a running disassembly until it is pressed again (Continue); Cancel ends it.\r\n"
            + "\r\n"
            + "OPTIONS\r\n"
            + "  Assembly output          write the assembler source file as well as the listing.\r\n"
            + "  Use OS equates           name operands at known OS addresses (FLEX entry points).\r\n"
            + "  Force direct/extended    write < and > in front of direct and extended operands.\r\n"
            + "  Fill unused with RMB     write RMB lines for the gaps between loaded ranges.\r\n"
            + "  Max symbol size          the longest label, up to 32 characters.\r\n"
            + "\r\n"
            + "CONTROLS\r\n"
            + "  Select one or more listing lines, then press a button or its key in the listing:\r\n"
            + "  A  Address        the bytes are addresses (FDB with labels).\r\n"
            + "  B  Byte           the bytes are characters (FCC; bytes that are not ASCII as FCB).\r\n"
            + "  7  Byte w/bit 7   the characters end at the one with bit 7 set (FCS).\r\n"
            + "  H  Hex            the bytes are hex constants (FCB).\r\n"
            + "  I  Instruction    the bytes are instructions; tick Forced to write the operand as a\r\n"
            + "                    number instead of a label, or Literal to write it as characters.\r\n"
            + "  W  Word           the bytes are 16-bit values (FDB, no labels).\r\n"
            + "  O  Offset         the words are offsets from a base address that you are asked for.\r\n"
            + "  The listing's context menu sets a Forced, Literal or Normal operand for one line.\r\n"
            + "  Delete removes the controls selected in the controls list; a double-click there goes\r\n"
            + "  to that address in the listing. Press Go again to see the effect.\r\n"
            + "\r\n"
            + "LABELS AND COMMENTS\r\n"
            + "  Double-click a line or press Enter to edit its label and its before, end-of-line and\r\n"
            + "  after comments; N opens the same dialog in the after comment. A new label replaces the\r\n"
            + "  operands that refer to that address.\r\n"
            + "  Save writes the controls, labels and comments to <name>.ctl, <name>.sym and <name>.cmt;\r\n"
            + "  they are read again when the binary is opened.\r\n"
            + "\r\n"
            + "FINDING YOUR WAY\r\n"
            + "  Ctrl+F   Find           F3 Find next          Shift+F3 Find previous\r\n"
            + "  Ctrl+G   Go to operand  Ctrl+R Go to reference  Ctrl+B Return from operand\r\n"
            + "  Esc      back to the line selected before\r\n"
            + "  Ctrl+C   copy the selected lines\r\n"
            + "  Edit > Show subroutines and Show memory loaded ranges list addresses to go to.\r\n"
            + "\r\n"
            + "TOOLS\r\n"
            + "  Preferences            the settings used for new binaries, the sticky Forced and\r\n"
            + "                         Literal operands and the assembler to launch.\r\n"
            + "  Convert BIN to STX     turn a raw binary into a FLEX binary with a load and transfer address.\r\n"
            + "  Make CMD file contiguous  write the loaded image as one contiguous FLEX binary.\r\n"
            + "  Launch assembler       start the assembler named in Preferences.\r\n"
            + "  Go to directory        open the folder of the binary.\r\n";

        public frmHelp()
        {
            InitializeComponent();
            textBoxHelp.Text = helpText;
            // Clears any selection and puts the caret at the first character, so the text opens at
            // its top without being highlighted.
            textBoxHelp.Select(0, 0);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and only base.Dispose
        /// runs; the text box is released along with the form's other child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dock Fill makes the box resize with the form. ReadOnly blocks edits but still allows
        /// selecting and copying. Turning WordWrap off and setting ScrollBars to Both gives
        /// horizontal scrolling for the wide lines.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxHelp = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxHelp
            // 
            this.textBoxHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxHelp.Font = new System.Drawing.Font("Courier New", 9F);
            this.textBoxHelp.Multiline = true;
            this.textBoxHelp.Name = "textBoxHelp";
            this.textBoxHelp.ReadOnly = true;
            this.textBoxHelp.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxHelp.TabIndex = 0;
            this.textBoxHelp.WordWrap = false;
            // 
            // frmHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 600);
            this.Controls.Add(this.textBoxHelp);
            this.Name = "frmHelp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DA68Sharp Help";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxHelp;
    }
}
