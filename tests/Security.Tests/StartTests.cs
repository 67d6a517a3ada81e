/*
 * Checks three ways a binary gets opened: a full path on the command line, a bare name resolved
 * against the current directory, and the toolbar Open button after an earlier run. Each test
 * starts a fresh Driver, answers the opening prompt with "Yes", then checks the window title, the
 * Go button and the files or lines produced.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Security.Tests
{
    public class StartTests
    {
        [Fact]
        public void CommandLineFileIsOpenedAndGoEnabled()
        {
            using (Driver d = new Driver())
            {
                string binary = d.Data("flex6800.cmd");
                d.Answer("Yes").Start(binary);

                Assert.Contains("[disassembling: flex6800.cmd]", d.Form.Text);
                Assert.True(d.Get<Button>("buttonGo").Enabled);
                // The first message names the detected file kind.
                Assert.Contains("FLEX OS command file", d.Messages[0]);
            }
        }

        [Fact]
        public void ABareNameOnTheCommandLineIsTakenFromTheCurrentFolder()
        {
            using (Driver d = new Driver())
            {
                string binary = d.Data("flex6800.cmd");
                string current = Directory.GetCurrentDirectory();
                // The current directory is changed only around the start and Go, and is restored
                // in finally so the tests that run after this one are not affected.
                Directory.SetCurrentDirectory(d.Dir);
                try
                {
                    d.Answer("Yes").Start("flex6800.cmd");
                    d.Click("buttonGo");
                }
                finally
                {
                    Directory.SetCurrentDirectory(current);
                }

                // Go writes the control file and the listing next to the binary, so both must
                // appear in the test folder.
                Assert.True(File.Exists(Path.Combine(d.Dir, "flex6800.ctl")));
                Assert.True(File.Exists(Path.Combine(d.Dir, "flex6800_sharp.dis")));
                // The recent-files list holds the full path, not the bare name given at start.
                Assert.Equal(binary, ((ToolStripMenuItem)d.Item("recentFilesToolStripMenuItem")).DropDownItems[0].Text);
            }
        }

        [Fact]
        public void ToolbarOpenShowsTheListingOfAnEarlierRun()
        {
            using (Driver d = new Driver())
            {
                string binary = d.Data("flex6800.cmd");
                d.Answer("Yes").Start(binary);
                d.Click("buttonGo");
                // Lines are trimmed of trailing spaces so they compare equal to the lines read
                // back from the file.
                string[] listing = d.Lines.Select(l => l.TrimEnd()).ToArray();
                d.Close();

                d.Start();
                ToolStrip toolbar = d.Form.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip));
                // The file path answers the open dialog, and "Yes" answers the prompt that
                // follows.
                d.AnswerFile(binary).Answer("Yes");
                toolbar.Items["toolStripButtonOpenFile"].PerformClick();
                // Lets the window process the work set off by the toolbar click before the checks
                // run.
                Application.DoEvents();

                Assert.Contains("[disassembling: flex6800.cmd]", d.Form.Text);
                // Without Go, the listing shown is the saved listing file.
                Assert.Equal(File.ReadAllLines(Path.Combine(d.Dir, "flex6800_sharp.dis")).Select(l => l.TrimEnd()), d.Lines);
                // Lines of four characters or fewer are left out of the comparison; the rest must
                // match the listing from the earlier run.
                Assert.Equal(listing.Where(l => l.Length > 4), d.Lines.Where(l => l.Length > 4));
                Assert.True(d.Get<Button>("buttonGo").Enabled);
            }
        }
    }
}
