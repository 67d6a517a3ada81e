/*
 * Drives the disassembler's main form through a Driver to check how address controls, labels and
 * comments are entered, shown in the listing and saved. Most tests write the code bytes as a FLEX
 * binary in a fresh Driver's folder, press Go, select lines with At and then use buttons, keys or
 * menu items. Expected listing rows and control-list rows are compared as plain text: Code keeps
 * the trimmed lines starting with 01, and ControlRows joins each control row's subitems with
 * commas. Several tests then read the .ctl, .sym and .cmt files found beside the binary, or reopen
 * them to see that the saved tables come back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Controls, labels, comments and saving them, on a 6800 FLEX binary at $0100:
    /// 0100 LDAA #$41, 0102 LDX #$0110, 0105 JSR $0110, 0108 RTS, 0109 address $0110,
    /// 010B word $1234, 010D 'ABC', 0110 $01 $01, 0112 'A','G'+$80, 0114 offset $0006, 0116 RTS.
    /// </summary>
    public class ControlsTests
    {
        /// <summary>
        /// Twenty-three bytes loaded at $0100, so the last one is at $0116. Every address the tests
        /// pass to At falls on one of the line starts listed above.
        /// </summary>
        private static readonly byte[] code =
        {
            0x86, 0x41, 0xCE, 0x01, 0x10, 0xBD, 0x01, 0x10, 0x39, 0x01, 0x10, 0x12, 0x34,
            0x41, 0x42, 0x43, 0x01, 0x01, 0x41, 0xC7, 0x00, 0x06, 0x39,
        };

        /// <summary>
        /// Writes the bytes as ctl.cmd, starts on it with a Yes answer queued and presses Go once,
        /// so each test begins from a listed program. The path is returned for tests that need it.
        /// </summary>
        private static string Disassembled(Driver d)
        {
            string binary = d.Write("ctl.cmd", Driver.Flex(0x100, code));
            d.Answer("Yes").Start(binary);
            d.Click("buttonGo");
            return binary;
        }

        /// <summary>
        /// Finds each address by its text followed by the two spaces the listing puts after an
        /// address, so an operand or comment holding the same digits does not match.
        /// </summary>
        private static void At(Driver d, params string[] addresses)
        {
            d.Select(addresses.Select(a => d.IndexOf(a + "  ")).ToArray());
        }

        /// <summary>
        /// Drops every line that does not start with 01, such as comment lines and the END line,
        /// and trims the padding so expected rows need no trailing spaces.
        /// </summary>
        private static string[] Code(Driver d) => d.Lines.Where(l => l.StartsWith("01")).Select(l => l.TrimEnd()).ToArray();

        /// <summary>
        /// A row with subitems 0114, O, 0110, P gives 0114,O,0110,P. TrimEnd removes the commas
        /// left by empty trailing subitems, so a plain entry reads 0100,L.
        /// </summary>
        private static string[] ControlRows(Driver d) => d.ControlsList.Items.Cast<ListViewItem>()
            .Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)).TrimEnd(',')).ToArray();

        [Fact]
        public void ControlsFromButtonsKeysAndContextMenuShapeTheListing()
        {
            using (Driver d = new Driver())
            {
                Disassembled(d);
                // The literal option is on only for the instruction control at 0100, which gives
                // an L row and shows #'A' in place of #$41.
                d.Get<CheckBox>("checkBoxLiteralOperand").Checked = true;
                At(d, "0100"); d.Click("buttonInstruction");
                d.Get<CheckBox>("checkBoxLiteralOperand").Checked = false;
                // A forced operand from the context menu keeps LDX's operand as #$0110, even
                // though $0110 has a label that JSR uses.
                At(d, "0102"); d.Item("forcedOperandToolStripMenuItem").PerformClick();
                At(d, "0109"); d.Key('A');
                At(d, "010B"); d.Click("buttonWord");
                // Lower-case b still makes a B row, so keys work in either case; the three bytes
                // list as FCC 'ABC'.
                At(d, "010D"); d.Key('b');
                // With two lines selected, each line gets its own control: both 0110 and 0111 get
                // H rows, yet they list together as one FCB $01,$01 line.
                At(d, "0110", "0111"); d.Key('H');
                At(d, "0112"); d.Click("buttonByteWbit7");
                // The offset dialog is given base 0110 before the O key. The row stores the base
                // and a fourth field P, and the operand becomes L0116-L0110 because $0110 + 6 =
                // $0116.
                At(d, "0114"); d.Answer(f => { f.Get<TextBox>("textBoxOffsetFrom").Text = "0110"; Driver.Press(f, "OK"); }).Key('O');
                At(d, "0116"); d.Key('I');
                // Go is pressed again with Yes queued, so the listing is rebuilt with all the new
                // controls applied before it is compared.
                d.Answer("Yes").Click("buttonGo");

                Assert.Equal(new[]
                {
                    "0100  86 41   L0100      LDA A    #'A'",
                    "0102  CE 0110            LDX      #$0110",
                    "0105  BD 0110            JSR      L0110",
                    "0108  39                 RTS",
                    "0109     0110            FDB      L0110",
                    "010B     1234            FDB      $1234",
                    "010D                     FCC      'ABC'",
                    "0110          L0110      FCB      $01,$01",
                    "0112                     FCS       'AG'",
                    "0114     0006            FDB      L0116-L0110",
                    "0116  39      L0116      RTS",
                }, Code(d));
                // Rows come out in address order, one per address, and the offset row carries four
                // fields where the others carry two.
                Assert.Equal(new[] { "0100,L", "0102,F", "0109,A", "010B,W", "010D,B", "0110,H", "0111,H", "0112,C", "0114,O,0110,P", "0116,I" },
                             ControlRows(d));
            }
        }

        [Fact]
        public void KeyActsOnTheSelectedLineThoughAnotherLineStartsWithIt()
        {
            using (Driver d = new Driver())
            {
                d.Answer("Yes").Start(d.Data("flex6800.cmd"));
                d.Click("buttonGo");
                // Lower-case a gives a control of kind A only at the selected 0120; exactly one
                // row must result.
                At(d, "0120"); d.Key('a');
                Assert.Equal(new[] { "0120,A" }, ControlRows(d));
            }
        }

        [Fact]
        public void ForcedWinsOverLiteralAndDeleteRemovesTheSelectedControls()
        {
            using (Driver d = new Driver())
            {
                Disassembled(d);
                d.Get<CheckBox>("checkBoxForcedOperand").Checked = true;
                d.Get<CheckBox>("checkBoxLiteralOperand").Checked = true;
                // With both forced and literal checked, i gives an F row, so the forced option
                // takes precedence over the literal one.
                At(d, "0102"); d.Key('i');
                At(d, "010B"); d.Key('w');
                At(d, "010D"); d.Key('h');
                Assert.Equal(new[] { "0102,F", "010B,W", "010D,H" }, ControlRows(d));

                // Rows 0 and 2 are selected directly in the control list; one Delete must remove
                // both and leave only 010B,W.
                d.ControlsList.Items[0].Selected = true;
                d.ControlsList.Items[2].Selected = true;
                d.Click("buttonDelete");

                Assert.Equal(new[] { "010B,W" }, ControlRows(d));
                // Deleting counts as an unsaved change, so Save must still be enabled.
                Assert.True(d.Get<Button>("buttonSave").Enabled);
            }
        }

        [Fact]
        public void DoubleClickInTheControlsListGoesToThatAddress()
        {
            using (Driver d = new Driver())
            {
                Disassembled(d);
                At(d, "010B"); d.Key('W');
                At(d, "0100");
                d.ControlsList.Items[0].Selected = true;
                // OnDoubleClick is protected, so it is called through reflection to raise the
                // control list's DoubleClick the way a user would.
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(d.ControlsList, new object[] { System.EventArgs.Empty });

                Assert.Equal(new[] { d.IndexOf("010B  ") }, d.Listing.SelectedIndices.Cast<int>());
                // Return from operand goes back to the line that was selected before the jump,
                // here 0100.
                d.Click("returnFromOperandToolStripMenuItem");
                Assert.Equal(new[] { d.IndexOf("0100  ") }, d.Listing.SelectedIndices.Cast<int>());

                // With nothing selected in the listing, the double click must still go to 010B, so
                // it does not depend on an earlier listing selection.
                d.Listing.SelectedIndices.Clear();
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(d.ControlsList, new object[] { System.EventArgs.Empty });
                Assert.Equal(new[] { d.IndexOf("010B  ") }, d.Listing.SelectedIndices.Cast<int>());
            }
        }

        [Fact]
        public void HarmlessMistakesAreRefused()
        {
            using (Driver d = new Driver())
            {
                Disassembled(d);
                // Instruction with two lines selected is refused with a message, and the queued OK
                // answers it.
                At(d, "0100", "0102"); d.Answer("OK").Click("buttonInstruction");
                // The queued Cancel leaves the offset entry empty, so O is refused with the second
                // message, which OK answers.
                At(d, "0114"); d.Answer("Cancel").Answer("OK").Key('O');
                At(d, "0110");
                // Naming 0110 MSG succeeds. Giving the same name to 0108 is refused, and answering
                // No keeps it at 0110, so JSR still shows MSG and 0108 stays an unlabelled RTS.
                d.Answer(f => { f.Get<TextBox>("textBoxLabel").Text = "MSG"; Driver.Press(f, "OK"); }).Key('\r');
                At(d, "0108");
                d.Answer(f => { f.Get<TextBox>("textBoxLabel").Text = "MSG"; Driver.Press(f, "OK"); }).Answer("No").Key('\r');

                // Skip(1) passes over the first recorded message; the three texts must match
                // exactly and in this order.
                Assert.Equal(new[]
                {
                    "Multi-Line Select not allowed for Instructions",
                    "You cannot specify an offset control type with specifting an offset",
                    "Symbol MSG is already in use at address [0110]\r\nSymbol not added or changed to [0108]\r\n\r\nDo you want to remove previously defined symbol?",
                }, d.Messages.Skip(1));
                // None of the refused steps may leave a control row behind.
                Assert.Empty(ControlRows(d));
                Assert.Contains("0105  BD 0110            JSR      MSG", Code(d));
                Assert.Contains("0108  39                 RTS", Code(d));
            }
        }

        [Fact]
        public void ClearingALabelGivesItsOperandsTheNameGoGivesThem()
        {
            using (Driver d = new Driver())
            {
                d.Answer("Yes").Start(d.Data("flex6800.cmd"));
                d.Click("buttonGo");
                At(d, "0120");
                d.Answer(f => { f.Get<TextBox>("textBoxLabel").Text = "MSG"; Driver.Press(f, "OK"); }).Key('\r');
                At(d, "0110");
                // Clearing 0110's label after naming 0120 MSG shows that an empty label returns to
                // the L-prefixed name Go gives, L0110, instead of staying blank.
                d.Answer(f => { f.Get<TextBox>("textBoxLabel").Text = ""; Driver.Press(f, "OK"); }).Key('\r');
                Assert.Contains("0106  BD 0110            JSR      L0110", Code(d));
            }
        }

        [Fact]
        public void LabelAndCommentsReplaceOperandsAndComeBackFromTheControlFile()
        {
            using (Driver d = new Driver())
            {
                Disassembled(d);
                At(d, "0110");
                d.Answer(f =>
                {
                    f.Get<TextBox>("textBoxLabel").Text = "MSG";
                    f.Get<TextBox>("textBoxBeforeComment").Text = "Before one\r\nBefore two";
                    f.Get<TextBox>("textBoxEndComment").Text = "end note";
                    Driver.Press(f, "OK");
                }).Key('\r');
                Assert.Contains("0105  BD 0110            JSR      MSG", Code(d));
                Assert.Contains("0110  01      MSG        NOP                             end note", d.Lines);

                At(d, "0105");
                d.Answer(f =>
                {
                    // The N key opens the comment dialog with the after-comment box already
                    // focused.
                    Assert.Same(f.Get<TextBox>("textBoxAfterComment"), f.ActiveControl);
                    f.Get<TextBox>("textBoxAfterComment").Text = "after note";
                    Driver.Press(f, "OK");
                }).Key('N');
                d.Item("saveToolStripMenuItem").PerformClick();
                d.Close();

                // Each .cmt line holds the address, a sequence number right-aligned in six
                // characters, the kind (N, B or E) and the text. The lone comment on 0105 gets 0,
                // and 0110's two before comments and end comment get 1, 2 and 3.
                Assert.Equal(new[] { "0105,     0,N,after note", "0110,     1,B,Before one", "0110,     2,B,Before two", "0110,     3,E,end note" },
                             File.ReadAllLines(Path.Combine(d.Dir, "ctl.cmt")));
                Assert.Equal(new[] { "0110,MSG" }, File.ReadAllLines(Path.Combine(d.Dir, "ctl.sym")));

                // Reopening through the .ctl file, not the binary, must bring back the labels and
                // all three kinds of comment.
                d.Start(Path.Combine(d.Dir, "ctl.ctl"));
                d.Click("buttonGo");
                string[] lines = d.Lines.Select(l => l.TrimEnd()).ToArray();
                int at = System.Array.IndexOf(lines, "0110  01      MSG        NOP                             end note");
                // The two before comments appear as * lines three and two lines above MSG's line,
                // in their original order; the line just above MSG is not checked.
                Assert.Equal(new[] { "              * Before one", "              * Before two" }, lines.Skip(at - 3).Take(2));
                Assert.Contains("0105  BD 0110            JSR      MSG", lines);
                // The after comment must be on the line that directly follows the JSR line.
                Assert.Contains("after note", lines[System.Array.IndexOf(lines, "0105  BD 0110            JSR      MSG") + 1]);
                // Exactly one message is recorded over the whole run, so reopening adds no
                // complaint.
                Assert.Single(d.Messages);
            }
        }

        [Fact]
        public void OlderCommentFormIsRead()
        {
            using (Driver d = new Driver())
            {
                string binary = d.Write("ctl.cmd", Driver.Flex(0x100, code));
                File.WriteAllText(Path.Combine(d.Dir, "ctl.ctl"), "options\nprocessor,6800\nflexmodule,Y\naddresscontrols\n010B,W\n");
                // The older form has no sequence number, only address, kind and text. The comma
                // inside "load, then test" must stay part of the comment text.
                File.WriteAllText(Path.Combine(d.Dir, "ctl.cmt"), "0100,B,start\n0100,E,load, then test\n");
                d.Start(binary);
                d.Click("buttonGo");

                // The B comment becomes a * line and the E comment goes at the end of its line,
                // while 010B,W from the control file still applies.
                Assert.Contains("0100  86 41   L0100      LDA A    #$41                   load, then test", d.Lines);
                Assert.Contains("              * start", d.Lines);
                Assert.Contains("010B     1234            FDB      $1234", Code(d));
                Assert.Empty(d.Messages);
            }
        }

        [Fact]
        public void HandWrittenControlsTakeLowerCaseHexAndNegativeOffsets()
        {
            using (Driver d = new Driver())
            {
                string binary = d.Write("ctl.cmd", Driver.Flex(0x100, code));
                // 010b and 010d use lower-case hex. The offset at 0114 has base 0116 and N, so the
                // operand is base minus value: $0116 - 6 = $0110, listed as L0116-L0110.
                File.WriteAllText(Path.Combine(d.Dir, "ctl.ctl"), "options\nprocessor,6800\nflexmodule,Y\naddresscontrols\n010b,W\n010d,H\n0114,O,0116,N\n0116,I\n");
                d.Start(binary);
                d.Click("buttonGo");

                Assert.Contains("010B     1234            FDB      $1234", Code(d));
                Assert.Contains("0114     0006            FDB      L0116-L0110", Code(d));
            }
        }

        [Fact]
        public void EverySaveWritesTheTablesAndSaveAsUsesTheNewName()
        {
            using (Driver d = new Driver())
            {
                Disassembled(d);
                string ctl = Path.Combine(d.Dir, "ctl.ctl");
                // Each of the three save commands is tried in turn, after deleting the .ctl and
                // making a fresh change.
                foreach (string save in new[] { "buttonSave", "saveToolStripMenuItem", "toolStripButtonSaveFile" })
                {
                    File.Delete(ctl);
                    At(d, "010B"); d.Key('W');
                    if (save == "toolStripButtonSaveFile")
                    {
                        // The save toolbar button lives in the ToolStrip that shares the menu
                        // strip's parent and is not the menu strip itself.
                        d.Form.MainMenuStrip.Parent.Controls.OfType<ToolStrip>().Single(t => t != d.Form.MainMenuStrip).Items[save].PerformClick();
                    }
                    else
                    {
                        d.Click(save);
                    }
                    Assert.Contains("010B,W", File.ReadAllLines(ctl));
                    // Save is disabled again after each save, so a saved state is not reported as
                    // changed.
                    Assert.False(d.Get<Button>("buttonSave").Enabled);
                }

                string other = Path.Combine(d.Dir, "other.ctl");
                // AnswerFile supplies the Save As path. DoEvents runs pending window messages
                // before the new files are checked.
                d.AnswerFile(other).Item("saveAsToolStripMenuItem").PerformClick();
                Application.DoEvents();

                // The new control file records the binary's name, ctl.cmd, while the .sym and .cmt
                // files take the new base name.
                Assert.Contains("binaryFile,ctl.cmd", File.ReadAllLines(other));
                Assert.True(File.Exists(Path.Combine(d.Dir, "other.sym")));
                Assert.True(File.Exists(Path.Combine(d.Dir, "other.cmt")));

                At(d, "0110");
                d.Answer(f => { f.Get<TextBox>("textBoxLabel").Text = "MSG"; Driver.Press(f, "OK"); }).Key('\r');
                d.Click("buttonSave");
                // far.ctl sits in a subfolder away from ctl.cmd, yet reopening it must still list
                // the binary.
                string far = Path.Combine(Directory.CreateDirectory(Path.Combine(d.Dir, "far")).FullName, "far.ctl");
                d.AnswerFile(far).Item("saveAsToolStripMenuItem").PerformClick();
                Application.DoEvents();
                d.Close();
                foreach (string reopened in new[] { other, far })
                {
                    d.Start(reopened);
                    d.Click("buttonGo");
                    Assert.Contains("* using control table file " + Path.GetFileName(reopened), d.Lines.Select(l => l.Trim()));
                    Assert.Contains("0105  BD 0110            JSR      MSG", Code(d));
                    Assert.Contains("010B     1234            FDB      $1234", Code(d));
                    d.Close();
                }
                // MSG was saved only after the first Save As, and ctl.sym never gets it, so from
                // then on the save buttons write the other.* files.
                Assert.DoesNotContain(File.ReadAllLines(Path.Combine(d.Dir, "ctl.sym")), l => l.Contains("MSG"));
            }
        }

        [Fact]
        public void UnsavedTablesAreAskedForOnGoOpenAndClose()
        {
            using (Driver d = new Driver())
            {
                Disassembled(d);
                At(d, "010B"); d.Key('W');
                // Cancel on the unsaved-tables question stops Go, so 010B still lists as code
                // bytes and not as the W word.
                d.Answer("Cancel").Click("buttonGo");
                Assert.Contains(d.Lines, l => l.StartsWith("010B  12"));

                d.Answer("Cancel").Item("openToolStripMenuItem").PerformClick();
                // With two No answers queued, Close leaves the listing in place.
                d.Answer("No").Answer("No").Item("closeToolStripMenuItem").PerformClick();
                Assert.NotEmpty(d.Lines);

                At(d, "0105");
                d.Answer(f => { f.Get<TextBox>("textBoxEndComment").Text = "kept"; Driver.Press(f, "OK"); }).Key('\r');
                At(d, "0108");
                d.Answer(f => { f.Get<TextBox>("textBoxLabel").Text = "DONE"; Driver.Press(f, "OK"); }).Key('\r');
                // Two Yes answers close and save: the listing empties, the .ctl keeps 010B,W and
                // the .cmt keeps the end comment.
                d.Answer("Yes").Answer("Yes").Item("closeToolStripMenuItem").PerformClick();
                Assert.Empty(d.Lines);
                Assert.Contains("010B,W", File.ReadAllLines(Path.Combine(d.Dir, "ctl.ctl")));
                Assert.Equal(new[] { "0105,     0,E,kept" }, File.ReadAllLines(Path.Combine(d.Dir, "ctl.cmt")));
                // The first question has the longer text with the loss warning; the second has
                // only the short form.
                Assert.Equal(new[] { "Tables have changed. Do you want to save them?\r\n\r\nIf you do not save them, changes will be lost.",
                                     "Tables have changed. Do you want to save them?" },
                             d.Messages.Skip(1).Take(2));
                Assert.Equal(0, d.Unanswered);
            }
        }
    }
}
