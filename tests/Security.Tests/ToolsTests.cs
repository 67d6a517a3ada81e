/*
 * Checks the features around disassembly: window placement and Preferences saved in the registry,
 * sticky forced operands, Help and About, the bin-to-STX and contiguous-file converters, launching
 * outside programs, the recent-files menu, Close and Exit. Most tests open a data file or a file
 * built with Driver.Flex, answer the dialogs in the order they appear, then check registry values,
 * the bytes of written files or the listing lines. Some write settings straight to Program's
 * static keys and flags, which later starts of the window read back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DA68Sharp;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Start and window place, Preferences, Help and About, the file tools, recent files, Close
    /// and Exit.
    /// </summary>
    public class ToolsTests
    {
        [Fact]
        public void WindowSizeAndPlaceAreKeptFromOneStartToTheNext()
        {
            using (Driver d = new Driver())
            {
                d.Start();
                // With no file open, Go is disabled.
                Assert.False(d.Get<Button>("buttonGo").Enabled);
                d.Form.Size = new Size(900, 700);
                d.Form.Location = new Point(40, 30);
                d.Close();
                // Close stores the window position in the registry as an integer, and the next
                // Start restores both the size and the position.
                Assert.Equal(30, Program.programKey.GetValue("Top"));

                d.Start();
                Assert.Equal(new Size(900, 700), d.Form.Size);
                Assert.Equal(new Point(40, 30), d.Form.Location);
            }
        }

        [Fact]
        public void PreferencesAreWrittenAndAppliedToANewBinary()
        {
            using (Driver d = new Driver())
            {
                d.Start();
                d.Answer(f =>
                {
                    f.Get<RadioButton>("radioButton6809").Checked = true;
                    f.Get<ComboBox>("comboBoxOS").SelectedItem = "FLEX";
                    foreach (string box in new[] { "checkBoxUseOSEquates", "checkBoxAssemblyOutput", "checkBoxForceDirectExtendedAddressing",
                                                   "checkBoxFillUnusedWithRMB", "checkBoxApplyToAllNew", "checkBoxForcedSticky" })
                    {
                        f.Get<CheckBox>(box).Checked = true;
                    }
                    f.Get<TextBox>("textBoxAssemblerToLaunch").Text = "/usr/bin/as9";
                    Driver.Press(f, "OK");
                }).Click("preferencesToolStripMenuItem");

                RegistryKey key = Program.preferencesKey;
                Assert.Equal(6809, key.GetValue("processor"));
                Assert.Equal("FLEX", key.GetValue("os"));
                // The flags are stored as the integers 1 and 0. Only the RMB fill setting is
                // stored as the string "Y". literalSticky was never ticked, so it is stored as 0.
                Assert.Equal(new object[] { 1, 1, 1, 1, 1, 0 }, new[] { "useosequates", "assemblyoutput", "forcedirextaddressing", "applytoallnew", "forcedsticky", "literalsticky" }.Select(n => key.GetValue(n)));
                Assert.Equal("Y", key.GetValue("fillunusedwithrmb"));
                Assert.Equal("/usr/bin/as9", key.GetValue("assemblertolaunch"));
                Assert.True(Program.forcedSticky);
                Assert.False(Program.literalSticky);
                d.Close();

                // With "apply to all new" set, the saved preferences are applied to a newly opened
                // binary without any prompt, which is why no messages are recorded.
                d.Start(d.Data("flex6809.cmd"));
                Assert.True(d.Get<RadioButton>("radioButton6809").Checked);
                Assert.True(d.Get<RadioButton>("radioButtonFLEXOS").Checked);
                foreach (string box in new[] { "checkBoxUseOSEquates", "checkBoxAssemblyOutput", "checkBoxForceDirectExtendedAddressing", "checkBoxFillUnusedWithRMB" })
                {
                    Assert.True(d.Get<CheckBox>(box).Checked, box);
                }
                Assert.Empty(d.Messages);

                d.Answer(f =>
                {
                    Assert.True(f.Get<RadioButton>("radioButton6809").Checked);
                    Assert.Equal("/usr/bin/as9", f.Get<TextBox>("textBoxAssemblerToLaunch").Text);
                    Driver.Press(f, "Cancel");
                }).Click("preferencesToolStripMenuItem");
            }
        }

        [Theory]
        [InlineData(false, "0105  BD 0110            JSR      L0110")]
        [InlineData(true, "0105  BD 0110            JSR      $0110")]
        public void AForcedOperandIsStickyOnlyWhenPreferred(bool sticky, string next)
        {
            using (Driver d = new Driver())
            {
                // The flag is set directly so each case of the theory runs with only this one
                // difference.
                Program.forcedSticky = sticky;
                d.Answer("Yes").Start(d.Write("f.cmd", Driver.Flex(0x100, 0x86, 0x41, 0xCE, 0x01, 0x10, 0xBD, 0x01, 0x10, 0x39)));
                d.Click("buttonGo");
                d.Select(d.IndexOf("0102  "));
                // Forcing the operand of the LDX at 0102 is answered with "Yes" when Go runs
                // again. When the flag is sticky, the JSR at 0105 that uses the same address also
                // shows the plain $0110 instead of the label L0110.
                d.Item("forcedOperandToolStripMenuItem").PerformClick();
                d.Answer("Yes").Click("buttonGo");

                Assert.Contains(d.Lines, l => l.StartsWith("0102  CE 0110            LDX      #$0110"));
                Assert.Contains(d.Lines, l => l.StartsWith(next));
            }
        }

        [Fact]
        public void HelpAndAbout()
        {
            using (Driver d = new Driver())
            {
                // "Cancel" answers the opening prompt, so the file is loaded without Go.
                d.Answer("Cancel").Start(d.Data("flex6800.cmd"));
                string help = null;
                d.Answer(f => { help = f.Get<TextBox>("textBoxHelp").Text; f.Close(); }).Click("helpContentsToolStripMenuItem");
                d.Answer("OK").Click("aboutToolStripMenuItem");

                Assert.Contains("Byte w/bit 7", help);
                Assert.Contains("Fill unused with RMB", help);
                // The About message equals the window title without its bracketed part.
                Assert.Equal(d.Form.Text.Split('[')[0].Trim(), d.Messages.Last());
                Assert.StartsWith("DA68Sharp - Disassembler Version ", d.Messages.Last());
            }
        }

        [Fact]
        public void ConvertBinToStxWritesRecordsTheLoaderReads()
        {
            using (Driver d = new Driver())
            {
                // The 301 bytes do not fit in one block. They are written as 255 bytes from C100,
                // then 46 bytes from C100+255 = C1FF. The final 0x39 lands at C100+300 = C22C,
                // which is the transfer address.
                byte[] raw = Enumerable.Repeat((byte)0x01, 300).Concat(new byte[] { 0x39 }).ToArray();
                string bin = d.Write("raw.bin", raw);
                string stx = Path.Combine(d.Dir, "raw.stx");
                d.Start();
                d.Answer(f =>
                {
                    f.Get<TextBox>("textBoxInputFile").Text = bin;
                    f.Get<TextBox>("textBoxLoadAddress").Text = "C100";
                    f.Get<TextBox>("textBoxTransferAddress").Text = "C22C";
                    f.Get<TextBox>("textBoxOutputFile").Text = stx;
                    Driver.Press(f, "Convert");
                }).Answer("OK").Click("convertBinToSTXToolStripMenuItem");

                byte[] written = File.ReadAllBytes(stx);
                Assert.Equal(new byte[] { 2, 0xC1, 0x00, 255 }, written.Take(4));
                // The second block starts after the 4-byte header and 255 data bytes, at offset
                // 259. The transfer block starts at 259+4+46 = 309.
                Assert.Equal(new byte[] { 2, 0xC1, 0xFF, 46 }, written.Skip(259).Take(4));
                Assert.Equal(new byte[] { 0x16, 0xC2, 0x2C }, written.Skip(309));
                d.Close();

                d.Answer("Yes").Start(stx);
                d.Click("buttonGo");
                Assert.Contains("                         ORG      $C100", d.Lines);
                Assert.Contains(d.Lines, l => l.StartsWith("C22C  39      LC22C      RTS"));
                // The loader reads the transfer block back as the END operand, with a label at
                // C22C.
                Assert.Equal("                         END      LC22C", d.Lines.Last());
            }
        }

        [Theory]
        [InlineData("flex6800.cmd")]
        [InlineData("code6809.s19")]
        public void MakeCmdFileContiguousWritesTheLoadedImage(string source)
        {
            using (Driver d = new Driver())
            {
                string contiguous = Path.Combine(d.Dir, "whole.cmd");
                d.Answer("Yes").Start(d.Data(source));
                d.AnswerFile(contiguous).Click("makeCMDFileContiguousToolStripMenuItem");
                d.Click("buttonGo");
                // Only lines with an address in the first four columns and a space after it are
                // compared, so headers and directives are ignored.
                string[] listing = d.Lines.Where(l => l.Length > 4 && l[4] == ' ' && l[0] != ' ').ToArray();
                d.Close();

                d.Answer("Yes").Start(contiguous);
                d.Click("buttonGo");
                Assert.Equal(listing, d.Lines.Where(l => l.Length > 4 && l[4] == ' ' && l[0] != ' '));
                if (source.EndsWith(".s19"))
                {
                    byte[] written = File.ReadAllBytes(contiguous);
                    // The S19 image becomes one 68-byte block at 1000, followed at offset 4+68 =
                    // 72 by a transfer block to 1000.
                    Assert.Equal(new byte[] { 2, 0x10, 0x00, 68 }, written.Take(4));
                    Assert.Equal(new byte[] { 0x16, 0x10, 0x00 }, written.Skip(72));
                }
            }
        }

        [Fact]
        public void MakeCmdFileContiguousAndLoadedRangesKeepARunThatReachesFFFF()
        {
            using (Driver d = new Driver())
            {
                // 16 bytes from FFF0 end exactly at FFFF. That last address must not wrap to 0000,
                // both in the written file and in the range list.
                string vectors = d.Write("vectors.cmd", Driver.Flex(0xFFF0, Enumerable.Range(0, 16).Select(i => (byte)i).ToArray()));
                string contiguous = Path.Combine(d.Dir, "whole.cmd");
                d.Answer("Yes").Start(vectors);
                d.AnswerFile(contiguous).Click("makeCMDFileContiguousToolStripMenuItem");
                // A single run that is already contiguous is rewritten byte for byte.
                Assert.Equal(File.ReadAllBytes(vectors), File.ReadAllBytes(contiguous));

                d.Answer(f =>
                {
                    ListView list = f.Get<ListView>("listViewAddresses");
                    Assert.Equal(new[] { "FFF0-FFFF" }, list.Items.Cast<ListViewItem>().Select(i => i.Text + "-" + i.SubItems[1].Text));
                    Driver.Press(f, "Cancel");
                }).Click("showMemoryLoadedRangesToolStripMenuItem");
                Assert.Equal(0, d.Unanswered);
            }
        }

        [Fact]
        public void LaunchAssemblerAndGoToDirectoryStartTheirPrograms()
        {
            using (Driver d = new Driver())
            {
                string log = Path.Combine(d.Dir, "started.log");
                string assembler = Path.Combine(d.Dir, "assembler.sh");
                File.WriteAllText(assembler, "#!/bin/sh\necho assembler >> '" + log + "'\n");
                File.SetAttributes(assembler, File.GetAttributes(assembler));
                // The script must be executable for the launch below to run it.
                System.Diagnostics.Process.Start("chmod", "+x " + assembler).WaitForExit();
                d.Start();
                d.Answer("OK").Click("launchAssemblerToolStripMenuItem");
                // With no assembler set in Preferences, launching only shows this message.
                Assert.Equal("Set the assembler to launch in Preferences", d.Messages.Single());

                Program.preferencesKey.SetValue("assemblertolaunch", assembler);
                d.Click("launchAssemblerToolStripMenuItem");
                string stubs = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Driver).Assembly.Location), "../../../../../stubs"));
                // The stubs folder is put first on PATH so that the folder-opening command
                // resolves there and writes to the log named by EXPLORER_STUB_LOG.
                Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
                Environment.SetEnvironmentVariable("EXPLORER_STUB_LOG", log);
                d.Close();
                d.Answer("Yes").Start(d.Data("flex6800.cmd"));
                d.Click("goToDirectoryToolStripMenuItem");

                // Both programs run on their own, so the test polls for up to 50 × 100 ms until
                // the log has two lines.
                for (int wait = 0; wait < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); wait++)
                {
                    Thread.Sleep(100);
                }
                string[] started = File.ReadAllLines(log);
                Assert.Equal("assembler", started[0]);
                Assert.StartsWith("explorer.exe stand-in: would open folder ", started[1]);
                Assert.EndsWith(Path.GetFileName(d.Dir), started[1]);
            }
        }

        [Fact]
        public void RecentFilesReopenForgetMissingOnesAndClear()
        {
            using (Driver d = new Driver())
            {
                string[] files = { d.Data("flex6800.cmd"), d.Data("flex6809.cmd"), d.Data("code6809.s19") };
                d.Answer("Cancel").Start(files[0]);
                d.Close();
                d.Start(files[1]);
                d.Close();
                d.Start(files[2]);
                d.Close();

                d.Start();
                ToolStripMenuItem recent = (ToolStripMenuItem)d.Item("recentFilesToolStripMenuItem");
                // The menu lists the newest file first, then a separator with empty text and the
                // "Clear list" item.
                Assert.Equal(files.Reverse().Concat(new[] { "", "Clear list" }), recent.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                // Reopening the oldest entry moves it back to the top.
                recent.DropDownItems[2].PerformClick();
                Assert.Contains("[disassembling: flex6800.cmd]", d.Form.Text);
                Assert.Equal(files[0], recent.DropDownItems[0].Text);

                // After the reorder, code6809.s19 is the second entry. Clicking it once the file
                // is deleted asks whether to remove it, and "Yes" drops it from the menu.
                File.Delete(files[2]);
                d.Answer("Yes");
                recent.DropDownItems[1].PerformClick();
                Assert.Equal(files[2] + " doesn't exist. Remove from recent workspaces?", d.Messages.Last());
                Assert.Equal(new[] { files[0], files[1], "", "Clear list" }, recent.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                d.Answer("OK");
                // Clearing empties the menu, and the empty list is still there after a restart.
                recent.DropDownItems[3].PerformClick();
                Assert.Equal("You just cleared all recent files.", d.Messages.Last());
                Assert.Empty(recent.DropDownItems);
                d.Close();
                d.Start();
                Assert.Empty(((ToolStripMenuItem)d.Item("recentFilesToolStripMenuItem")).DropDownItems);
            }
        }

        [Fact]
        public void CloseAsksToSaveAndExitEndsThePipeServer()
        {
            using (Driver d = new Driver())
            {
                d.Answer("Yes").Start(d.Data("flex6800.cmd"));
                d.Click("buttonGo");
                d.Select(d.IndexOf("0120  "));
                // The key press changes the 0120 line, so Close asks before closing.
                d.Key('B');
                // Two "No" answers leave the listing open. Two "Yes" answers close it and write
                // the control file with the "0120,B" entry.
                d.Answer("No").Answer("No").Click("closeToolStripMenuItem");
                Assert.NotEmpty(d.Lines);
                d.Answer("Yes").Answer("Yes").Click("closeToolStripMenuItem");
                Assert.Empty(d.Lines);
                Assert.Equal("DA68Sharp - Disassembler Version", d.Form.Text.Substring(0, 32));
                Assert.Contains("0120,B", File.ReadAllLines(Path.Combine(d.Dir, "flex6800.ctl")));

                // While the window is open, the named pipe server accepts a connection.
                using (var client = new System.IO.Pipes.NamedPipeClientStream(".", "DA68SharpNamedPipeServer"))
                {
                    client.Connect(2000);
                }
                d.Click("exitToolStripMenuItem");
                Assert.True(d.Form.IsDisposed);
                using (var client = new System.IO.Pipes.NamedPipeClientStream(".", "DA68SharpNamedPipeServer"))
                {
                    // After Exit, nothing listens on the pipe, so connecting times out.
                    Assert.Throws<TimeoutException>(() => client.Connect(300));
                }
            }
        }
    }
}
