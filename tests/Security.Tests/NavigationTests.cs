/*
 * Checks Find, jump-to-operand, jump-to-reference, the return history, the subroutine and
 * loaded-range pickers and Copy on one small listing built in memory. Each test starts from
 * Disassembled, which writes a binary made of Record blocks, opens it and runs Go. Tests then move
 * the selection with Select and read it back through Selected. Dialogs are answered ahead of the
 * click that opens them, in the order they will appear. Each test ends by checking the selection,
 * the listing lines or the clipboard.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Find, navigation and copy on a 6800 FLEX binary with subroutines at $0120 and $0130, a
    /// label $0200 referenced from three places and load ranges $0100-$010E, $0120-$0123,
    /// $0130-$0132 and $0200-$0201.
    /// </summary>
    public class NavigationTests
    {
        /// <summary>
        /// Builds one load block: marker 2, the address high byte then low byte, the byte count,
        /// then the code. For example, Record(0x130, 0x86, 0x41, 0x39) gives { 2, 0x01, 0x30, 3,
        /// 0x86, 0x41, 0x39 }. The count is cast to byte, so a block must hold at most 255 bytes.
        /// </summary>
        private static byte[] Record(int addr, params byte[] code) =>
            new byte[] { 2, (byte)(addr >> 8), (byte)addr, (byte)code.Length }.Concat(code).ToArray();

        private static Driver Disassembled()
        {
            Driver d = new Driver();
            // Four blocks follow each other, then a 0x16 block carrying 0x0100. The conversion
            // test in ToolsTests shows the same shape for the transfer address. The first block's
            // 15 bytes end at 0x010E, which gives the 0100-010E range checked later.
            byte[] file = Record(0x100, 0xBD, 0x01, 0x20, 0xBD, 0x01, 0x30, 0xCE, 0x02, 0x00, 0xB6, 0x02, 0x00, 0x7E, 0x01, 0x00)
                .Concat(Record(0x120, 0xF6, 0x02, 0x00, 0x39))
                .Concat(Record(0x130, 0x86, 0x41, 0x39))
                .Concat(Record(0x200, 0x48, 0x49))
                .Concat(new byte[] { 0x16, 0x01, 0x00 }).ToArray();
            // The "Yes" is queued before Start because the prompt appears while the file is being
            // opened.
            d.Answer("Yes").Start(d.Write("nav.cmd", file));
            // Every test starts from the full listing that Go produces.
            d.Click("buttonGo");
            return d;
        }

        /// <summary>
        /// Single throws unless exactly one line is selected. The first four characters are the
        /// line's address column.
        /// </summary>
        private static string Selected(Driver d) => d.Listing.SelectedItems.Cast<ListViewItem>().Single().Text.Substring(0, 4);

        private static void Find(Driver d, string text, bool matchCase = false, bool up = false, string then = null, bool wholeWord = false, bool markAll = false)
        {
            // The find dialog is modal and only opens on the click below, so its handler must be
            // queued before that click.
            d.Answer(f =>
            {
                f.Get<ComboBox>("comboBoxFindWhat").Text = text;
                f.Get<CheckBox>("checkBoxMatchCase").Checked = matchCase;
                f.Get<CheckBox>("checkBoxMatchWholeWordOnly").Checked = wholeWord;
                f.Get<CheckBox>("checkBoxMarkAll").Checked = markAll;
                f.Get<RadioButton>(up ? "radioButtonUp" : "radioButtonDown").Checked = true;
                Driver.Press(f, "Find");
            });
            // The extra answer goes to the message box shown after a failed search, such as "OK"
            // for "String not found". It is queued after the dialog handler because it appears
            // after the dialog.
            if (then != null)
            {
                d.Answer(then);
            }
            d.Click("findToolStripMenuItem");
        }

        [Fact]
        public void FindDownUpNextPreviousAndNotFound()
        {
            using (Driver d = Disassembled())
            {
                d.Select(0);
                Find(d, "jsr");
                Assert.Equal("0100", Selected(d));
                d.Click("findNextToolStripMenuItem");
                Assert.Equal("0103", Selected(d));
                // The edit box follows the selection that Find Next sets.
                Assert.Equal("0103", d.Get<TextBox>("textBoxEditControlToAdd").Text);
                d.Click("findPreviousToolStripMenuItem");
                Assert.Equal("0100", Selected(d));

                // An upward search from 0130 stops at the nearest match above it, the 0120 line,
                // not the reference at 0100 further up.
                d.Select(d.IndexOf("0130  "));
                Find(d, "L0120", up: true);
                Assert.Equal("0120", Selected(d));

                // The listing has "JSR" in upper case, so a case-sensitive "jsr" finds nothing and
                // the selection stays at 0120.
                Find(d, "jsr", matchCase: true, then: "OK");
                Assert.Equal("String not found", d.Messages.Last());
                Assert.Equal("0120", Selected(d));

                d.Answer(f =>
                {
                    // The history keeps every search, newest first, with the repeated "jsr" kept
                    // twice. Match case is still ticked from the last search.
                    Assert.Equal(new[] { "jsr", "L0120", "jsr" }, f.Get<ComboBox>("comboBoxFindWhat").Items.Cast<string>());
                    Assert.True(f.Get<CheckBox>("checkBoxMatchCase").Checked);
                    Driver.Press(f, "Cancel");
                }).Click("findToolStripMenuItem");
                // Zero unanswered shows that every queued answer was used by a dialog that really
                // opened.
                Assert.Equal(0, d.Unanswered);
            }
        }

        [Fact]
        public void FindWholeWordOnlyAndMarkAll()
        {
            using (Driver d = Disassembled())
            {
                d.Select(0);
                // "l012" is only part of the word "L0120", so a whole-word search fails. The next
                // search, "l0120", matches regardless of case.
                Find(d, "l012", wholeWord: true, then: "OK");
                Assert.Equal("String not found", d.Messages.Last());
                Find(d, "l0120", wholeWord: true);
                Assert.Equal("0100", Selected(d));
                // Searching up from the last line for "L013" as a whole word fails because only
                // "L0130" exists.
                d.Select(d.Lines.Count - 1);
                Find(d, "L013", up: true, wholeWord: true, then: "OK");
                Assert.Equal("String not found", d.Messages.Last());

                d.Select(0);
                Find(d, "L0200", markAll: true);
                // Mark All selects every line that contains the text, compared here as sorted
                // indices. The focus goes to the first match below the start line, at 0106.
                Assert.Equal(Enumerable.Range(0, d.Lines.Count).Where(i => d.Lines[i].Contains("L0200")), d.Listing.SelectedIndices.Cast<int>().OrderBy(i => i));
                Assert.Equal(d.IndexOf("0106  "), d.Listing.FocusedItem.Index);
            }
        }

        [Fact]
        public void GoToOperandReturnAndEscape()
        {
            using (Driver d = Disassembled())
            {
                d.Select(d.IndexOf("0103  "));
                d.Click("gotoOperandToolStripMenuItem");
                // The jump from the 0103 line lands on its target, 0130.
                Assert.Equal("0130", Selected(d));
                // The second menu item, used on the 0130 line, leaves the selection where it is.
                d.Item("gotoOperandToolStripMenuItem1").PerformClick();
                Assert.Equal("0130", Selected(d));

                d.Click("returnFromOperandToolStripMenuItem");
                Assert.Equal("0103", Selected(d));
                // The history holds one jump, so a second Return has nothing to go back to and
                // stays on 0103.
                d.Click("returnFromOperandToolStripMenuItem");
                Assert.Equal("0103", Selected(d));

                d.Select(d.IndexOf("0109  "));
                // Escape, pressed on another line, brings the selection back to 0103.
                d.Key((char)27);
                Assert.Equal("0103", Selected(d));

                d.Click("gotoOperandToolStripMenuItem");
                d.Answer("Yes").Click("closeToolStripMenuItem");
                // After Close empties the listing, Return with a pending jump must not bring the
                // lines back.
                d.Click("returnFromOperandToolStripMenuItem");
                Assert.Empty(d.Lines);
            }
        }

        [Fact]
        public void GoToOperandAndReferenceInTheEarlierListingBeforeGo()
        {
            using (Driver d = Disassembled())
            {
                d.Close();
                // Reopening without Go shows the listing from the earlier run, and both kinds of
                // jump must work on it.
                d.Answer("Yes").Start(System.IO.Path.Combine(d.Dir, "nav.cmd"));
                d.Select(d.IndexOf("0103  "));
                d.Click("gotoOperandToolStripMenuItem");
                Assert.Equal("0130", Selected(d));
                d.Click("gotoReferenceToolStripMenuItem");
                Assert.Equal("0103", Selected(d));
            }
        }

        [Fact]
        public void ReturnHistoryKeepsTheNewestJumpsPastItsSize()
        {
            using (Driver d = Disassembled())
            {
                int from = d.IndexOf("0100  ");
                // The 1030 jumps go past the history's size and alternate between the 0100 and
                // 0103 lines, which are adjacent. The last jump, number 1029, is odd, so it comes
                // from 0103 and ends on 0130.
                for (int jump = 0; jump < 1030; jump++)
                {
                    d.Select(from + jump % 2);
                    d.Item("gotoOperandToolStripMenuItem").PerformClick();
                }
                Assert.Equal("0130", Selected(d));

                // Only the newest origins must survive: first 0103, then 0100.
                d.Click("returnFromOperandToolStripMenuItem");
                Assert.Equal("0103", Selected(d));
                d.Click("returnFromOperandToolStripMenuItem");
                Assert.Equal("0100", Selected(d));
            }
        }

        [Fact]
        public void GoToReferenceWithOneAndWithSeveralReferrers()
        {
            using (Driver d = Disassembled())
            {
                d.Select(d.IndexOf("0130  "));
                // 0130 has one referrer, so the jump goes straight to 0103 with no dialog.
                d.Click("gotoReferenceToolStripMenuItem");
                Assert.Equal("0103", Selected(d));

                System.Drawing.Size size = System.Drawing.Size.Empty;
                d.Select(d.IndexOf("0200  "));
                d.Answer(f =>
                {
                    ListView references = f.Get<ListView>("listViewReferences");
                    // 0200 has three referrers, so a picker opens and lists them in address order.
                    Assert.Equal(new[] { "0106", "0109", "0120" }, references.Items.Cast<ListViewItem>().Select(i => i.Text.Substring(0, 4)));
                    f.Size = new System.Drawing.Size(640, 333);
                    // The size is read back after it is set, because the form may adjust it. The
                    // later dialog must reopen at exactly this size.
                    size = f.Size;
                    references.Items[1].Selected = true;
                    Driver.Press(f, "Go to");
                }).Item("gotoReferenceToolStripMenuItem1").PerformClick();
                Assert.Equal("0109", Selected(d));

                d.Click("returnFromOperandToolStripMenuItem");
                // Return after a reference jump goes back to the label line it started from.
                Assert.Equal("0200", Selected(d));
                d.Answer(f =>
                {
                    Assert.Equal(size, f.Size);
                    Driver.Press(f, "Cancel");
                }).Click("gotoReferenceToolStripMenuItem");
                // Cancel in the picker leaves the selection on 0200.
                Assert.Equal("0200", Selected(d));
                Assert.Equal(0, d.Unanswered);
            }
        }

        [Fact]
        public void SubroutinesAndLoadedRangesAreShownAndPicked()
        {
            using (Driver d = Disassembled())
            {
                d.Select(0);
                d.Answer(f =>
                {
                    ListView list = f.Get<ListView>("listViewAddresses");
                    // The list gives addresses only. Picking the third one moves the selection to
                    // 0130.
                    Assert.Equal(new[] { "0100", "0120", "0130", "0200" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    list.Items[2].Selected = true;
                    Driver.Press(f, "Go to");
                }).Click("showSubRoutinesToolStripMenuItem");
                Assert.Equal("0130", Selected(d));

                d.Answer(f =>
                {
                    ListView list = f.Get<ListView>("listViewAddresses");
                    // Each range is shown from its first address to its last address, both
                    // included. For example, 15 bytes from 0100 end at 010E.
                    Assert.Equal(new[] { "0100-010E", "0120-0123", "0130-0132", "0200-0201" },
                                 list.Items.Cast<ListViewItem>().Select(i => i.Text + "-" + i.SubItems[1].Text));
                    list.Items[3].Selected = true;
                    Driver.Press(f, "Go to");
                }).Click("showMemoryLoadedRangesToolStripMenuItem");
                Assert.Equal("0200", Selected(d));

                // Cancel leaves the selection at the range picked just before.
                d.Answer("Cancel").Click("showSubRoutinesToolStripMenuItem");
                Assert.Equal("0200", Selected(d));
            }
        }

        [Fact]
        public void CopyPutsTheSelectedLinesOnTheClipboard()
        {
            using (Driver d = Disassembled())
            {
                int first = d.IndexOf("0100  ");
                d.Select(first, first + 1, first + 2);
                d.Click("copyToolStripMenuItem");
                // The selected lines are joined with a bare "\r", not "\r\n".
                Assert.Equal(string.Join("\r", d.Lines.Skip(first).Take(3)), Clipboard.GetText());

                d.Select(first + 3);
                // The second Copy item copies only the one selected line.
                d.Item("copyToolStripMenuItem1").PerformClick();
                Assert.Equal(d.Lines[first + 3], Clipboard.GetText());
            }
        }
    }
}
