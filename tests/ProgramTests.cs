using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Reticle.Tests
{
    [TestCaseOrderer("Reticle.Tests.ByName", "Reticle.Tests")]
    public class ProgramTests : IClassFixture<App>
    {
        private static XElement ConfigProfile(string id)
        {
            return XDocument.Load(App.ConfigPath).Descendants("Profile").First(p => p.Element("id").Value == id);
        }

        [Fact]
        public void Job01_StartOpensTheDefaultProfileTabWithTheChatPage()
        {
            TabPage tab = App.Tab("Reticle");
            Assert.NotNull(tab);
            Assert.IsType<WebBrowser>(App.Ui(() => Program.Window.tabControl.TabPages[0].Controls[0]));
            Assert.Equal("Reticle", App.Ui(() => Program.Window.tabControl.TabPages[0].Name));
            Assert.NotNull(App.Bot("Reticle"));
        }

        [Fact]
        public void Job01_FirstTabAddedUnderMonoStillLetsTheWindowFinishLoading()
        {
            Assert.Equal("Reticle", Program.Window.tabParentKey);
            Assert.Equal("addChat", App.Ui(() => Program.Window.checkSetting("chatevent")));
            Assert.True(App.Ui(() => ((ToolStripMenuItem)App.Member(Program.Window, "showJoinLeaveNotificationsToolStripMenuItem")).Checked));
        }

        [Fact]
        public void Job01_StartShowsTheNewsAndTheVersionCheckOnThePage()
        {
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("News: Welcome to Reticle")), App.Page("chattext"));
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("You are running the latest version of Reticle.")));
        }

        [Fact]
        public void Job02_ConnectShowsEachStepTheChannelAndTheUserList()
        {
            App.Connect("Reticle");
            App.Select("Reticle");
            string page = App.Page("chattext");
            foreach (string step in new string[] { "Connecting to 127.0.0.1:6112", "[BNET] Connected", "[BNET] Client Check Passed", "[BNET] Account Created", "[BNET] Login Successful", "[BNET] Entered Chat", "Joined Channel: </span><span id=\"color-joined-channel-name\">Reticle" })
            {
                Assert.Contains(step, page);
            }
            Assert.Contains(">Reticle&nbsp;&nbsp;</span>", App.Page("channelname"));
            Assert.Contains("<tr id=\"user-reticle\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\"", App.Page("operator"));
            Assert.Equal(0, App.Tab("Reticle").ImageIndex);
        }
    }
}
