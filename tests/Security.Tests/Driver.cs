using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DA68Sharp;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Drives the real main form: builds it as Program does, answers the modal dialogs and
    /// message boxes it opens in the order the test queues the answers, and reads its controls.
    /// </summary>
    public sealed class Driver : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "sectest-" + Guid.NewGuid().ToString("N"));

        /// <summary>The text of every message box shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();

        public frmMain Form;

        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();

        private readonly List<Exception> failures = new List<Exception>();

        private readonly Timer timer = new Timer { Interval = 50 };

        public Driver()
        {
            Directory.CreateDirectory(Dir);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\DA68Sharp", false);
            Program.programKey = Registry.CurrentUser.CreateSubKey(@"Software\DA68Sharp");
            Program.preferencesKey = Registry.CurrentUser.CreateSubKey(@"Software\DA68Sharp\Preferences");
            Program.forcedSticky = Program.literalSticky = false;
            Program.LEN_LABEL = 8;
            timer.Tick += AnswerOpenDialog;
            timer.Start();
        }

        /// <summary>Copies a file of tests/data into this test's folder and gives its path.</summary>
        public string Data(string name)
        {
            string path = Path.Combine(Dir, name);
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Driver).Assembly.Location), "data", name), path, true);
            return path;
        }

        public string Write(string name, byte[] bytes)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>A FLEX binary: one 0x02 record of the code at addr and a 0x16 transfer to addr.</summary>
        public static byte[] Flex(int addr, params byte[] code) =>
            new byte[] { 2, (byte)(addr >> 8), (byte)addr, (byte)code.Length }.Concat(code)
                .Concat(new byte[] { 0x16, (byte)(addr >> 8), (byte)addr }).ToArray();

        /// <summary>Starts the main form as Program does, with the file on the command line.</summary>
        public frmMain Start(params string[] arguments)
        {
            Form = new frmMain(new[] { "Security.exe" }.Concat(arguments).ToArray());
            Form.Show();
            Application.DoEvents();
            return Form;
        }

        /// <summary>Answers the next message box by pressing the button with this text.</summary>
        public Driver Answer(string button)
        {
            answers.Enqueue(f => Press(f, button));
            return this;
        }

        /// <summary>Answers the next file dialog with this path.</summary>
        public Driver AnswerFile(string path) => Answer(f =>
        {
            All(f).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
            Press(f, All(f).OfType<Button>().Any(b => b.Text == "Save") ? "Save" : "Open");
        });

        /// <summary>Fills in the next dialog that opens.</summary>
        public Driver Answer(Action<Form> fill)
        {
            answers.Enqueue(fill);
            return this;
        }

        public int Unanswered => answers.Count;

        public T Get<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

        /// <summary>A menu item of the main menu or of the listing's context menu.</summary>
        public ToolStripItem Item(string name) =>
            Items(Form.MainMenuStrip.Items).Concat(Items(Listing.ContextMenuStrip.Items)).Single(i => i.Name == name);

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : new ToolStripItem[0]));

        public void Click(string name)
        {
            Control[] controls = Form.Controls.Find(name, true);
            if (controls.Length == 1)
            {
                ((Button)controls[0]).PerformClick();
            }
            else
            {
                Item(name).PerformClick();
            }
            Application.DoEvents();
        }

        public ListView Listing => Get<ListView>("listViewSource");

        public ListView ControlsList => Get<ListView>("listViewControls");

        public List<string> Lines => Listing.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();

        /// <summary>Selects the listing lines at these indices only.</summary>
        public void Select(params int[] indices)
        {
            Listing.SelectedIndices.Clear();
            foreach (int index in indices)
            {
                Listing.Items[index].Selected = true;
            }
            Listing.Items[indices[0]].Focused = true;
            Application.DoEvents();
        }

        public int IndexOf(string start) => Lines.FindIndex(l => l.StartsWith(start));

        /// <summary>Types the key in the listing: its key-down (WM_KEYDOWN), then its character (WM_CHAR).</summary>
        public void Key(char key)
        {
            Listing.Focus();
            foreach (int message in new[] { 0x100, 0x102 })
            {
                typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Listing,
                    new object[] { Message.Create(Listing.Handle, message, (IntPtr)(message == 0x100 ? char.ToUpper(key) : key), IntPtr.Zero) });
            }
            Application.DoEvents();
        }

        public static void Press(Form dialog, string button)
        {
            All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        private void AnswerOpenDialog(object sender, EventArgs e)
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!open.Modal || open.Tag as string == "answered")
                {
                    continue;
                }
                open.Tag = "answered";
                FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(open));
                }
                if (answers.Count > 0)
                {
                    // Run outside the timer's tick, so that a message box the answer opens is
                    // answered in its turn.
                    Action<Form> answer = answers.Dequeue();
                    open.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            answer(open);
                        }
                        catch (Exception failure)
                        {
                            failures.Add(failure);
                            open.DialogResult = DialogResult.Cancel;
                        }
                    }));
                }
                else
                {
                    Messages.Add("UNANSWERED: " + open.Text);
                    open.DialogResult = DialogResult.Cancel;
                }
            }
        }

        public void Close()
        {
            if (Form != null && !Form.IsDisposed)
            {
                Form.Close();
                Form.Dispose();
                Application.DoEvents();
                Program.programKey = Registry.CurrentUser.CreateSubKey(@"Software\DA68Sharp");
            }
        }

        /// <summary>Closes the form; a failed check inside a dialog's answer fails the test here.</summary>
        public void Dispose()
        {
            Close();
            timer.Dispose();
            Directory.Delete(Dir, true);
            if (failures.Count > 0)
            {
                throw new AggregateException(failures);
            }
        }
    }

    internal static class ControlExtensions
    {
        public static T Get<T>(this Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();
    }
}
