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
                Assert.Contains("FLEX OS command file", d.Messages[0]);
            }
        }
    }
}
