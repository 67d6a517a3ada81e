/*
 * Converts a raw binary file into a FLEX binary file. The user picks an input file, types hex load
 * and transfer addresses and picks an output file, then Convert validates the input and writes the
 * whole output in one pass. On success it reports the file and closes the dialog with OK. Any
 * exception from reading or writing is shown in a message box, and the dialog stays open for
 * another try.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace DA68Sharp
{
    /// <summary>
    /// Turns a raw binary into a FLEX binary: 0x02 records of at most 255 bytes from the load
    /// address on, then a 0x16 record with the transfer address.
    /// </summary>
    public partial class frmConvertBinToStx : Form
    {
        public frmConvertBinToStx()
        {
            InitializeComponent();
        }

        private void buttonBrowseInput_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog() { Filter = "Binary Files (*.bin)|*.bin|All Files (*.*)|*.*" };
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxInputFile.Text = fileDialog.FileName;
                // Suggests an output path with the same name and a .stx extension. Browsing for
                // the output can replace it.
                textBoxOutputFile.Text = Path.ChangeExtension(fileDialog.FileName, ".stx");
            }
        }

        private void buttonBrowseOutput_Click(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog() { Filter = "FLEX Command Files (*.stx;*.cmd)|*.stx;*.cmd|All Files (*.*)|*.*" };
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxOutputFile.Text = fileDialog.FileName;
            }
        }

        private void buttonConvert_Click(object sender, EventArgs e)
        {
            // HexNumber takes bare hex digits, so a "0x" prefix or an empty box fails. Parsing
            // into a ushort keeps both values from 0000 to FFFF. Both addresses are checked before
            // any file is touched.
            if (!ushort.TryParse(textBoxLoadAddress.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ushort loadAddress)
                || !ushort.TryParse(textBoxTransferAddress.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ushort transferAddress))
            {
                MessageBox.Show("The load and transfer addresses must be hex numbers from 0000 to FFFF");
                return;
            }
            try
            {
                byte[] data = File.ReadAllBytes(textBoxInputFile.Text);
                // The sum is an int, so it cannot wrap. For example, load F000 with 4096 bytes
                // reaches exactly 0x10000 and fits, but 4097 bytes are rejected. This check also
                // keeps every record address at or below FFFF. An empty file passes and gets only
                // the transfer record.
                if (loadAddress + data.Length > 0x10000)
                {
                    MessageBox.Show("The binary does not fit in memory above the load address");
                    return;
                }
                // FileMode.Create empties an existing output file before writing.
                using (BinaryWriter writer = new BinaryWriter(File.Open(textBoxOutputFile.Text, FileMode.Create, FileAccess.Write)))
                {
                    // For example, 600 bytes loaded at 1000 give records at 1000 (255 bytes), 10FF
                    // (255 bytes) and 11FE (90 bytes).
                    for (int offset = 0; offset < data.Length; offset += 255)
                    {
                        int count = Math.Min(255, data.Length - offset);
                        int address = loadAddress + offset;
                        // Each record header is the type byte, the address high byte, the address
                        // low byte and then the count, which fits in a byte because it is at most
                        // 255.
                        writer.Write(new byte[] { 0x02, (byte)(address / 256), (byte)(address % 256), (byte)count });
                        writer.Write(data, offset, count);
                    }
                    // Written last and always, even when the input file is empty.
                    writer.Write(new byte[] { 0x16, (byte)(transferAddress / 256), (byte)(transferAddress % 256) });
                }
                MessageBox.Show(string.Format("{0} written", textBoxOutputFile.Text));
                // Setting DialogResult closes the modal form. The Close button instead returns
                // Cancel.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelInputFile = new System.Windows.Forms.Label();
            this.textBoxInputFile = new System.Windows.Forms.TextBox();
            this.buttonBrowseInput = new System.Windows.Forms.Button();
            this.labelLoadAddress = new System.Windows.Forms.Label();
            this.textBoxLoadAddress = new System.Windows.Forms.TextBox();
            this.labelTransferAddress = new System.Windows.Forms.Label();
            this.textBoxTransferAddress = new System.Windows.Forms.TextBox();
            this.labelOutputFile = new System.Windows.Forms.Label();
            this.textBoxOutputFile = new System.Windows.Forms.TextBox();
            this.buttonBrowseOutput = new System.Windows.Forms.Button();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelInputFile
            // 
            this.labelInputFile.AutoSize = true;
            this.labelInputFile.Location = new System.Drawing.Point(12, 15);
            this.labelInputFile.Name = "labelInputFile";
            this.labelInputFile.Size = new System.Drawing.Size(60, 13);
            this.labelInputFile.TabIndex = 0;
            this.labelInputFile.Text = "Binary file:";
            // 
            // textBoxInputFile
            // 
            this.textBoxInputFile.Location = new System.Drawing.Point(110, 12);
            this.textBoxInputFile.Name = "textBoxInputFile";
            this.textBoxInputFile.Size = new System.Drawing.Size(300, 20);
            this.textBoxInputFile.TabIndex = 1;
            // 
            // buttonBrowseInput
            // 
            this.buttonBrowseInput.Location = new System.Drawing.Point(416, 10);
            this.buttonBrowseInput.Name = "buttonBrowseInput";
            this.buttonBrowseInput.Size = new System.Drawing.Size(30, 23);
            this.buttonBrowseInput.TabIndex = 2;
            this.buttonBrowseInput.Text = "...";
            this.buttonBrowseInput.Click += new System.EventHandler(this.buttonBrowseInput_Click);
            // 
            // labelLoadAddress
            // 
            this.labelLoadAddress.AutoSize = true;
            this.labelLoadAddress.Location = new System.Drawing.Point(12, 41);
            this.labelLoadAddress.Name = "labelLoadAddress";
            this.labelLoadAddress.Size = new System.Drawing.Size(92, 13);
            this.labelLoadAddress.TabIndex = 3;
            this.labelLoadAddress.Text = "Load address (hex):";
            // 
            // textBoxLoadAddress
            // 
            this.textBoxLoadAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxLoadAddress.Location = new System.Drawing.Point(110, 38);
            this.textBoxLoadAddress.MaxLength = 4;
            this.textBoxLoadAddress.Name = "textBoxLoadAddress";
            this.textBoxLoadAddress.Size = new System.Drawing.Size(60, 20);
            this.textBoxLoadAddress.TabIndex = 4;
            // 
            // labelTransferAddress
            // 
            this.labelTransferAddress.AutoSize = true;
            this.labelTransferAddress.Location = new System.Drawing.Point(200, 41);
            this.labelTransferAddress.Name = "labelTransferAddress";
            this.labelTransferAddress.Size = new System.Drawing.Size(110, 13);
            this.labelTransferAddress.TabIndex = 5;
            this.labelTransferAddress.Text = "Transfer address (hex):";
            // 
            // textBoxTransferAddress
            // 
            this.textBoxTransferAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxTransferAddress.Location = new System.Drawing.Point(320, 38);
            this.textBoxTransferAddress.MaxLength = 4;
            this.textBoxTransferAddress.Name = "textBoxTransferAddress";
            this.textBoxTransferAddress.Size = new System.Drawing.Size(60, 20);
            this.textBoxTransferAddress.TabIndex = 6;
            // 
            // labelOutputFile
            // 
            this.labelOutputFile.AutoSize = true;
            this.labelOutputFile.Location = new System.Drawing.Point(12, 67);
            this.labelOutputFile.Name = "labelOutputFile";
            this.labelOutputFile.Size = new System.Drawing.Size(56, 13);
            this.labelOutputFile.TabIndex = 7;
            this.labelOutputFile.Text = "STX file:";
            // 
            // textBoxOutputFile
            // 
            this.textBoxOutputFile.Location = new System.Drawing.Point(110, 64);
            this.textBoxOutputFile.Name = "textBoxOutputFile";
            this.textBoxOutputFile.Size = new System.Drawing.Size(300, 20);
            this.textBoxOutputFile.TabIndex = 8;
            // 
            // buttonBrowseOutput
            // 
            this.buttonBrowseOutput.Location = new System.Drawing.Point(416, 62);
            this.buttonBrowseOutput.Name = "buttonBrowseOutput";
            this.buttonBrowseOutput.Size = new System.Drawing.Size(30, 23);
            this.buttonBrowseOutput.TabIndex = 9;
            this.buttonBrowseOutput.Text = "...";
            this.buttonBrowseOutput.Click += new System.EventHandler(this.buttonBrowseOutput_Click);
            // 
            // buttonConvert
            // 
            this.buttonConvert.Location = new System.Drawing.Point(290, 98);
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(75, 23);
            this.buttonConvert.TabIndex = 10;
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(371, 98);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Close";
            // 
            // frmConvertBinToStx
            // 
            this.AcceptButton = this.buttonConvert;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(458, 133);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonConvert);
            this.Controls.Add(this.buttonBrowseOutput);
            this.Controls.Add(this.textBoxOutputFile);
            this.Controls.Add(this.labelOutputFile);
            this.Controls.Add(this.textBoxTransferAddress);
            this.Controls.Add(this.labelTransferAddress);
            this.Controls.Add(this.textBoxLoadAddress);
            this.Controls.Add(this.labelLoadAddress);
            this.Controls.Add(this.buttonBrowseInput);
            this.Controls.Add(this.textBoxInputFile);
            this.Controls.Add(this.labelInputFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConvertBinToStx";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert BIN to STX";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelInputFile;
        private System.Windows.Forms.TextBox textBoxInputFile;
        private System.Windows.Forms.Button buttonBrowseInput;
        private System.Windows.Forms.Label labelLoadAddress;
        private System.Windows.Forms.TextBox textBoxLoadAddress;
        private System.Windows.Forms.Label labelTransferAddress;
        private System.Windows.Forms.TextBox textBoxTransferAddress;
        private System.Windows.Forms.Label labelOutputFile;
        private System.Windows.Forms.TextBox textBoxOutputFile;
        private System.Windows.Forms.Button buttonBrowseOutput;
        private System.Windows.Forms.Button buttonConvert;
        private System.Windows.Forms.Button buttonCancel;
    }
}
