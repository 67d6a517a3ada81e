using System;
using System.IO;
using Xunit;
using Xunit.Abstractions;

namespace Security.Tests
{
    public class Explore
    {
        private readonly ITestOutputHelper output;
        public Explore(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void Run()
        {
            using (Driver d = new Driver())
            {
                string file = d.Data(Environment.GetEnvironmentVariable("EXPLORE_FILE") ?? "flex6800.cmd");
                foreach (string a in (Environment.GetEnvironmentVariable("EXPLORE_ANSWERS") ?? "Yes").Split(',')) d.Answer(a);
                d.Start(file);
                foreach (string c in (Environment.GetEnvironmentVariable("EXPLORE_CHECK") ?? "").Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries))
                {
                    var ctl = d.Form.Controls.Find(c, true)[0];
                    if (ctl is System.Windows.Forms.RadioButton r) r.Checked = true; else ((System.Windows.Forms.CheckBox)ctl).Checked = !((System.Windows.Forms.CheckBox)ctl).Checked;
                }
                d.Click("buttonGo");
                foreach (string m in d.Messages) output.WriteLine("MSG: " + m);
                foreach (string l in d.Lines) output.WriteLine("|" + l);
                string dis = Path.ChangeExtension(file, null) + "_sharp.dis";
                if (File.Exists(dis)) output.WriteLine("DIS:\n" + File.ReadAllText(dis));
                string asm = Path.ChangeExtension(file, null) + "_sharp.a68";
                if (File.Exists(asm)) output.WriteLine("ASM:\n" + File.ReadAllText(asm));
            }
        }
    }
}
