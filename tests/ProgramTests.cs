/*
 * Walks through the program's features as one session on the shared App fixture, in the name order
 * that ByName gives. It covers start-up, connecting and logon errors, chat between bots, user
 * lists and tabs, per-profile settings, loading profiles, the settings dialogs, news and version
 * checks, and finally minimizing and exit. Tests build on the state earlier ones leave: loaded
 * profiles, connected bots and the contents of config.xml. Most tests that change a profile field,
 * a setting or the config file put it back, mostly in a finally block, so later tests see the test
 * configuration again. Checks read a bot's stored chat and user lists, the chat page's elements
 * through the browser's document, and config.xml itself.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Reticle.Tests
{
    /// <summary>
    /// xUnit finds the orderer from these two strings, the type's full name and its assembly, so
    /// they must match ByName.
    /// </summary>
    [TestCaseOrderer("Reticle.Tests.ByName", "Reticle.Tests")]
    public class ProgramTests : IClassFixture<App>
    {
        /// <summary>
        /// Loads config.xml again on each call, so it sees what the program has just saved. First
        /// throws if no Profile has that id.
        /// </summary>
        private static XElement ConfigProfile(string id)
        {
            return XDocument.Load(App.ConfigPath).Descendants("Profile").First(p => p.Element("id").Value == id);
        }

        [Fact]
        public void Job01_StartOpensTheDefaultProfileTabWithTheChatPage()
        {
            // Reticle's tab exists right after start because App waits until the window has set
            // tabParentKey.
            TabPage tab = App.Tab("Reticle");
            Assert.NotNull(tab);
            // Page depends on the first control of a tab being the WebBrowser.
            Assert.IsType<WebBrowser>(App.Ui(() => Program.Window.tabControl.TabPages[0].Controls[0]));
            Assert.Equal("Reticle", App.Ui(() => Program.Window.tabControl.TabPages[0].Name));
            Assert.NotNull(App.Bot("Reticle"));
        }

        [Fact]
        public void Job01_FirstTabAddedUnderMonoStillLetsTheWindowFinishLoading()
        {
            // tabParentKey is a plain field, so it is read without Ui.
            Assert.Equal("Reticle", Program.Window.tabParentKey);
            // The Normal chat event shows as addChat; Job11 shows that Fade gives addChatFade.
            Assert.Equal("addChat", App.Ui(() => Program.Window.checkSetting("chatevent")));
            Assert.True(App.Ui(() => ((ToolStripMenuItem)App.Member(Program.Window, "showJoinLeaveNotificationsToolStripMenuItem")).Checked));
        }

        [Fact]
        public void Job01_StartShowsTheNewsAndTheVersionCheckOnThePage()
        {
            // The message argument is read after the wait, so a failure prints the page as it
            // stood then.
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("News: Welcome to Reticle")), App.Page("chattext"));
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("You are running the latest version of Reticle.")));
        }

        [Fact]
        public void Job02_ConnectShowsEachStepTheChannelAndTheUserList()
        {
            // Connect only waits for a new join line, so the page is read afterwards and the
            // earlier steps checked in it.
            App.Connect("Reticle");
            App.Select("Reticle");
            string page = App.Page("chattext");
            foreach (string step in new string[] { "Connecting to 127.0.0.1:6112", "[BNET] Connected", "[BNET] Client Check Passed", "[BNET] Account Created", "[BNET] Login Successful", "[BNET] Entered Chat", "Joined Channel: </span><span id=\"color-joined-channel-name\">Reticle" })
            {
                Assert.Contains(step, page);
            }
            // Page returns innerHTML, so the checks match the page's markup and entities, not
            // plain text.
            Assert.Contains(">Reticle&nbsp;&nbsp;</span>", App.Page("channelname"));
            Assert.Contains("<tr id=\"user-reticle\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\"", App.Page("operator"));
            // A connected tab shows image 0; Job03 expects 1 after disconnecting, and Job04
            // expects 2 on a tab that received chat.
            Assert.Equal(0, App.Tab("Reticle").ImageIndex);
        }
        [Fact]
        public void Job02_UserIconsByWinsShareOneSetForStarcraftAndBroodWar()
        {
            // 24 wins keeps the first icon and 25 moves to the next, and sexp is given the same
            // names as star.
            Assert.Equal("star", Manager.GetClientIcon(24, "sexp"));
            Assert.Equal("star-1", Manager.GetClientIcon(25, "sexp"));
            Assert.Equal(Manager.GetClientIcon(260, "star"), Manager.GetClientIcon(260, "sexp"));
            // 100000 wins gives the last w2bn name checked here.
            Assert.Equal("w2bn-5", Manager.GetClientIcon(100000, "w2bn"));
            // Because sexp uses the star names, checking the star and w2bn files at these win
            // counts covers every product tested.
            foreach (int wins in new int[] { 0, 25, 50, 100, 250, 500 })
            {
                foreach (string product in new string[] { "star", "w2bn" })
                {
                    Assert.True(System.IO.File.Exists(System.IO.Path.Combine(App.Folder, "files", "lib", "css", "images", "icons", Manager.GetClientIcon(wins, product) + ".bmp")));
                }
            }
        }

        [Fact]
        public void Job02_VersionBytesFollowTheGlobalSettingsBoxes()
        {
            // Each value is the hexadecimal text of a Global Settings box. Job11 shows the STAR
            // box holding D3, and SEXP gets the same 0xD3. W3XP gets 0x1C as in the WAR3 box. JSTR
            // gives 0 here.
            Assert.Equal(0xD3, App.Ui(() => Manager.GetVerbyte("SEXP")));
            Assert.Equal(0x0E, App.Ui(() => Manager.GetVerbyte("D2XP")));
            Assert.Equal(0x1C, App.Ui(() => Manager.GetVerbyte("W3XP")));
            Assert.Equal(0, App.Ui(() => Manager.GetVerbyte("JSTR")));
        }

        [Fact]
        public void Job02_AServerThatIsNotThereGivesAnError()
        {
            ConnectThirdWith("server", "127.0.0.2", "Error: (</span><span class=\"yellow\">Connection failed</span>");
        }

        [Fact]
        public void Job02_LogonFailuresEndInAFailedAccountCreation()
        {
            // The name x! is refused as too short.
            ConnectThirdWith("username", "x!", "[BNET] Account Creation Failed (</span><span class=\"yellow\">Name must be 3 to 15 characters long");
            // Reticle connects first, so its account exists on the server and Third's attempt to
            // create the same name is refused.
            App.Connect("Reticle");
            ConnectThirdWith("username", "Reticle", "[BNET] Account Creation Failed (</span><span class=\"yellow\">Account name already exists");
        }

        [Fact]
        public void Job02_ClientCheckFailsWithoutTheExpansionKey()
        {
            // An empty expansion key fails the client check before logon.
            ConnectThirdWith("expansion", "", "[BNET] Client Check Failed. (</span><span class=\"yellow\">An expansion CD key is required");
        }

        /// <summary>
        /// Connects the Third profile with one field changed (Profile.SaveProfile, as the Profile
        /// Manager does), waits for its page to show the text, then puts the field back.
        /// </summary>
        private static void ConnectThirdWith(string field, string value, string shown)
        {
            // Third disconnects first because the changed field is read from the saved profile
            // when Third connects next.
            App.Disconnect("Third");
            App.Load("Third");
            // The old value is kept, so the finally block can write it back even when the
            // assertion fails.
            string saved = Profile.GetSingleProfile("Third")[field];
            Profile.SaveProfile("Third", WithValue(Profile.GetSingleProfile("Third"), field, value));
            try
            {
                // Selecting Third moves the chat page to Third's tab, so Page reads Third's chat.
                App.Select("Third");
                App.Click("connectToolStripMenuItem");
                Assert.True(App.Eventually(() => App.Page("chattext").Contains(shown)), App.Page("chattext"));
            }
            finally
            {
                App.Disconnect("Third");
                // GetSingleProfile is read again, so the restore changes only this one field of
                // the saved profile.
                Profile.SaveProfile("Third", WithValue(Profile.GetSingleProfile("Third"), field, saved));
            }
        }

        [Fact]
        public void Job03_DisconnectShowsItAndEmptiesTheChannel()
        {
            App.Connect("Reticle");
            App.Select("Reticle");
            App.Click("disconnectToolStripMenuItem");
            // Only Reticle's page is shown, so the wait reads its chattext.
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("[BNET] Disconnected")));
            Assert.False(App.Bot("Reticle").IsConnected());
            // Both user list elements are emptied, and OpHTML is cleared with them.
            Assert.Equal("", App.Page("operator") + App.Page("user"));
            Assert.Empty(App.Bot("Reticle").OpHTML);
            Assert.Equal(1, App.Tab("Reticle").ImageIndex);
        }

        [Fact]
        public void Job04_TwoBotsTalkWhisperEmoteAndSeeJoinsAndLeaves()
        {
            // Rejoin connects Reticle before Second, so Reticle's chat records Second's join with
            // a fresh line.
            App.Rejoin("Reticle", "Second");
            Assert.True(App.Eventually(() => App.Chat("Reticle").Contains("<span id=\"color-username-join\">Second</span> <span id=\"color-joined-channel\"> has joined the channel using Starcraft with 0 wins.")), App.Chat("Reticle"));

            App.Send("Reticle", "hello there");
            // Page gives the DOM's serialized innerHTML, where the angle quotes appear as
            // characters, while ChatHTML keeps the stored markup with entities. So each message is
            // matched in both forms.
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("«Reticle»</span> <span id=\"color-text-self-talk\">hello there")));
            Assert.True(App.Eventually(() => App.Chat("Second").Contains("&laquo;Reticle&raquo;</span><span id=\"color-normal-chat\">hello there")));
            // Second's tab was not selected while it received chat, so it shows image 2.
            Assert.Equal(2, App.Tab("Second").ImageIndex);

            App.Send("Reticle", "/w Second psst");
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("«To: Second»</span> <span id=\"color-whisper-text\">psst")));
            Assert.True(App.Eventually(() => App.Chat("Second").Contains("&laquo;From: Reticle&raquo;</span> <span id=\"color-whisper-text\">psst")));

            App.Send("Reticle", "/me waves");
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("«Reticle waves»")));
            Assert.True(App.Eventually(() => App.Chat("Second").Contains("&laquo;Reticle waves&raquo;")));

            // Disconnect selects Second, so Reticle is selected again before its page is read.
            App.Disconnect("Second");
            App.Select("Reticle");
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("<span id=\"color-username-leave\">Second</span> <span id=\"color-left-channel\">has left the channel.")));
            // The leave also removes Second's row from Reticle's user list.
            Assert.DoesNotContain("user-second", App.Page("user"));
        }

        [Fact]
        public void Job04_ServerInformationErrorsBroadcastsAndClosedChannelsShow()
        {
            App.Connect("Reticle");
            App.Send("Reticle", "/whoami");
            // Reticle is connected and selected by Send, so the server's replies appear on its
            // page.
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("You are Reticle, using Starcraft in the channel Reticle.")));
            App.Send("Reticle", "/bogus");
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("<span class=\"red\">[BNET] That is not a valid command.")));
            // The server echoes a line written to its console to the connected bots, shown here in
            // gray.
            App.Broadcast("Maintenance in five minutes");
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("<span class=\"gray\">Maintenance in five minutes</span>")));
            App.Send("Reticle", "/j Restricted");
            // The join is refused, so Reticle stays in its channel for the checks below.
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("[BNET] Channel is restricted.")));

            App.Connect("Second");
            // Second moves into Reticle's channel, so the channel now holds two users.
            App.Send("Second", "/j Reticle");
            App.Connect("Third");
            // Send selected Third, so the page read next is Third's, where the server refuses the
            // join as full.
            App.Send("Third", "/j Reticle");
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("[BNET] Channel is full.")));
            App.Disconnect("Third");
            App.Disconnect("Second");
        }

        [Fact]
        public void Job04_TheOperatorsPlacePassesOnWhenTheOperatorLeaves()
        {
            // Brood War users in a Brood War bot are listed with the Starcraft icon set.
            foreach (string profile in new string[] { "Reticle", "Second" })
            {
                // The product is changed in the saved profile before Rejoin, so both bots log on
                // with it.
                Profile.SaveProfile(profile, WithValue(Profile.GetSingleProfile(profile), "product", "SEXP"));
            }
            try
            {
                App.Rejoin("Reticle", "Second");
                // Before Reticle leaves, Second lists one operator (Reticle) and one user.
                Assert.True(App.Eventually(() => App.Bot("Second").OpHTML.Count == 1 && App.Bot("Second").UserHTML.Count == 1));
                App.Send("Reticle", "/j Other");
                // Once Reticle moves to Other, Second is the only one left and appears in the
                // operator list, with no users.
                Assert.True(App.Eventually(() => App.Bot("Second").OpHTML.Count == 1 && App.Bot("Second").UserHTML.Count == 0));
                Assert.Contains("<tr id=\"user-second\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" />", App.Bot("Second").OpHTML[0]);
                App.Select("Second");
                // The page must list Second exactly once across both lists, not in the user list
                // as well.
                Assert.Equal(1, App.Count(App.Page("operator") + App.Page("user"), "id=\"user-second\""));
            }
            finally
            {
                App.Disconnect("Second");
                foreach (string profile in new string[] { "Reticle", "Second" })
                {
                    // Both profiles go back to STAR, the product Job04's join message expects.
                    Profile.SaveProfile(profile, WithValue(Profile.GetSingleProfile(profile), "product", "STAR"));
                }
            }
        }

        [Fact]
        public void Job05_ProfileCommandShowsTheUsersProfileAndSendsNothing()
        {
            App.Connect("Reticle");
            App.Connect("Second");
            // The self-talk lines counted now must not grow, which shows the command sent no chat.
            int sent = App.Count(App.Chat("Reticle"), "color-text-self-talk");
            App.Send("Reticle", "/profile Second");
            // The command opens seven message boxes one after another; CloseMessageBoxes closes
            // each and keeps its text in order.
            System.Collections.Generic.List<string> shown = App.CloseMessageBoxes(7);
            // Indexes are zero-based: the fourth box holds a date and time, and the seventh a
            // duration of seconds.
            Assert.Matches(@"^\d+-\d+-\d+ \d+:\d+:\d+$", shown[3]);
            Assert.Matches(@"^0 days, 0 hours, 0 minutes, \d+ seconds?\.$", shown[6]);
            Assert.Equal(sent, App.Count(App.Chat("Reticle"), "color-text-self-talk"));
            App.Disconnect("Second");
        }

        [Fact]
        public void Job06_SwitchingTabsMovesThePageToThatBotsOwnChat()
        {
            App.Rejoin("Reticle", "Second");
            App.Load("Third");
            App.Select("Second");
            // The same WebBrowser now has Second's tab as its parent, so there is only one page
            // and it moves with the selection.
            Assert.Same(App.Tab("Second"), App.Ui(() => App.Tab("Second").Controls[0].Parent));
            Assert.Equal("Second", Program.Window.tabParentKey);
            // The page is rebuilt from Second's stored history: one chattext div for each stored
            // line.
            Assert.Equal(App.Bot("Second").ChatHTML.Count, App.Count(App.Page("chattext"), "<div id=\"chattext\">"));
            Assert.Contains("Joined Channel: </span><span id=\"color-joined-channel-name\">Reticle", App.Page("chattext"));
            // Only Reticle's chat holds the news, which shows that the page was not carried over
            // from Reticle.
            Assert.DoesNotContain("News: ", App.Page("chattext"));
            // The gray count shows two users in the channel, Reticle and Second.
            Assert.Contains("Reticle&nbsp;&nbsp;</span><span class=\"white\">(</span><span class=\"gray\">2</span>", App.Page("channelname"));
            Assert.Contains("user-second", App.Page("user"));
            Assert.True(App.Ui(() => ((ToolStripMenuItem)App.Member(Program.Window, "showJoinLeaveNotificationsToolStripMenuItem")).Checked));
            App.Select("Third");
            // Third is not connected, so its channel name is empty. Its join and leave option, off
            // in config as Job07 shows, is reflected in the menu.
            Assert.Equal("", App.Page("channelname"));
            Assert.False(App.Ui(() => ((ToolStripMenuItem)App.Member(Program.Window, "showJoinLeaveNotificationsToolStripMenuItem")).Checked));
            // Reticle is selected again so the next tests start on its page.
            App.Select("Reticle");
            App.Disconnect("Second");
        }

        [Fact]
        public void Job06_TheShownUserListStaysWhenABackgroundBotMoves()
        {
            // Second and Third log on as users whose names differ only in a digit.
            App.Disconnect("Third");
            App.Disconnect("Second");
            // Names that differ only in the last digit check that a user is removed by its whole
            // name, not by a shared prefix.
            Profile.SaveProfile("Second", WithValue(Profile.GetSingleProfile("Second"), "username", "Second1"));
            Profile.SaveProfile("Third", WithValue(Profile.GetSingleProfile("Third"), "username", "Second2"));
            try
            {
                App.Connect("Second");
                // Second goes to a channel of its own, so it becomes the operator there.
                App.Send("Second", "/j Elsewhere");
                Assert.True(App.Eventually(() => App.Chat("Second").Contains("color-joined-channel-name\">Elsewhere")));
                App.Connect("Third");
                App.Select("Second");
                Assert.True(App.Eventually(() => App.Page("user").Contains(">Second2<")));
                // SendMessage is called on the bot directly rather than through Send, which would
                // select Third and move the page away from Second.
                App.Bot("Third").SendMessage("/j Other");
                // The page must drop Second2 from Second's shown user list while Second's tab
                // stays selected.
                Assert.True(App.Eventually(() => App.Chat("Third").Contains("color-joined-channel-name\">Other") && !App.Page("user").Contains(">Second2<")), App.Page("user"));
                // Second1 must stay in the operator list after Second2 leaves.
                Assert.Contains(">Second1<", App.Page("operator"));
            }
            finally
            {
                App.Disconnect("Third");
                App.Disconnect("Second");
                // The usernames go back in the finally block, so later tests log on as Second and
                // Third again.
                Profile.SaveProfile("Second", WithValue(Profile.GetSingleProfile("Second"), "username", "Second"));
                Profile.SaveProfile("Third", WithValue(Profile.GetSingleProfile("Third"), "username", "Third"));
            }
        }

        [Fact]
        public void Job07_JoinLeaveNotificationsAreKeptPerProfile()
        {
            App.Load("Third");
            App.Select("Reticle");
            // The menu item acts on the selected profile, Reticle, and writes its joinleave field
            // at once.
            App.Click("showJoinLeaveNotificationsToolStripMenuItem");
            Assert.False(App.Bot("Reticle").ShowJoinLeave);
            Assert.Equal("0", ConfigProfile("Reticle").Element("joinleave").Value);
            App.Click("showJoinLeaveNotificationsToolStripMenuItem");
            Assert.True(App.Bot("Reticle").ShowJoinLeave);
            Assert.Equal("1", ConfigProfile("Reticle").Element("joinleave").Value);
            // Toggling Reticle leaves Third's stored value unchanged.
            Assert.Equal("0", ConfigProfile("Third").Element("joinleave").Value);

            App.Select("Third");
            App.Click("showJoinLeaveNotificationsToolStripMenuItem");
            // Unloading and loading Third again shows that the value turned on is read back from
            // config.xml.
            App.Unload("Third");
            App.Load("Third");
            Assert.True(App.Bot("Third").ShowJoinLeave);
            App.Select("Third");
            // Turned off again, so Third's setting ends as it began.
            App.Click("showJoinLeaveNotificationsToolStripMenuItem");
            Assert.Equal("0", ConfigProfile("Third").Element("joinleave").Value);
        }

        [Fact]
        public void Job08_ProfilesLoadAndUnloadButTheLastStays()
        {
            App.Disconnect("Second");
            App.Load("Second");
            // Unloading another tab keeps the shown one; unloading the shown one moves the page to the first.
            App.Load("Third");
            App.Select("Second");
            // Unloading a tab that is not selected leaves Second selected.
            App.Unload("Third");
            Assert.Equal("Second", App.Ui(() => Program.Window.tabControl.SelectedTab.Name));
            Assert.Null(App.Bot("Third"));
            // The menu is fetched now because the last step needs it from outside Ui.
            ToolStripMenuItem menu = App.Ui(() => (ToolStripMenuItem)App.Member(Program.Window, "loadProfile"));

            App.Load("Third");
            App.Ui(() =>
            {
                TabControl tabs = Program.Window.tabControl;
                System.Drawing.Rectangle tab = tabs.GetTabRect(tabs.TabPages.IndexOfKey("Third"));
                // A right click 2 pixels inside Third's tab rectangle picks that tab for the
                // context menu, whose unloadProfile item is then clicked.
                App.Call(Program.Window, "tabControl_MouseClick", tabs, new MouseEventArgs(MouseButtons.Right, 1, tab.X + 2, tab.Y + 2, 0));
                ((ToolStripMenuItem)App.Member(Program.Window, "unloadProfile")).PerformClick();
            });
            Assert.True(App.Eventually(() => App.Tab("Third") == null));
            Assert.Null(App.Bot("Third"));
            Assert.Equal("Second", App.Ui(() => Program.Window.tabControl.SelectedTab.Name));

            App.Unload("Second");
            Assert.Null(App.Bot("Second"));
            // With Second gone, the page returns to Reticle's tab.
            Assert.Equal("Reticle", Program.Window.tabParentKey);

            // The click shows a modal message box, so it is posted with BeginInvoke; Ui's Invoke
            // would wait until the box closed.
            Program.Window.BeginInvoke((MethodInvoker)delegate { menu.DropDownItems["Reticle"].PerformClick(); });
            // Unloading the only loaded profile is refused, and Reticle stays loaded.
            Assert.Equal("You cannot remove all profiles.", App.CloseMessageBoxes(1)[0]);
            Assert.NotNull(App.Tab("Reticle"));
            Assert.NotNull(App.Bot("Reticle"));
        }

        [Fact]
        public void Job09_ProfileManagerAddsEditsAndRemovesProfiles()
        {
            App.Click("profileManagerToolStripMenuItem");
            Setup setup = App.OpenForm<Setup>();
            ListBox list = (ListBox)App.Member(setup, "lstProfiles");
            // The list shows the three profiles of the test configuration.
            Assert.Equal(new object[] { "Reticle", "Second", "Third" }, App.Ui(() => list.Items.Cast<object>().ToArray()));
            Assert.Equal("Reticle", App.Ui(() => ((TextBox)App.Member(setup, "txtUsername")).Text));

            // Add selects a new entry named New Profile before any field is filled in.
            App.Ui(() => ((Button)App.Member(setup, "btnAdd")).PerformClick());
            Assert.Equal("New Profile", App.Ui(() => list.SelectedItem));
            App.Ui(() =>
            {
                ((TextBox)App.Member(setup, "txtID")).Text = "Fourth";
                ((TextBox)App.Member(setup, "txtUsername")).Text = "Fourth";
                ((TextBox)App.Member(setup, "txtPassword")).Text = "fourth";
                ((TextBox)App.Member(setup, "txtCDKey")).Text = "5555555555555";
                ((ComboBox)App.Member(setup, "cmbProduct")).SelectedItem = "W2BN";
                ((TextBox)App.Member(setup, "txtServer")).Text = "127.0.0.1";
                ((TextBox)App.Member(setup, "txtHomeChannel")).Text = "Reticle";
                ((TextBox)App.Member(setup, "txtOrder")).Text = "4";
                ((Button)App.Member(setup, "btnSave")).PerformClick();
            });
            // After Save, config.xml has the new profile with the product chosen, the expansion
            // stored as the text null, and load set to 0.
            Assert.Equal("W2BN", ConfigProfile("Fourth").Element("product").Value);
            Assert.Equal("null", ConfigProfile("Fourth").Element("expansion").Value);
            Assert.Equal("0", ConfigProfile("Fourth").Element("load").Value);
            Assert.Equal("Fourth", App.Ui(() => list.SelectedItem));
            // Saving also adds the new profile to the load menu.
            Assert.NotNull(App.Ui(() => ((ToolStripMenuItem)App.Member(Program.Window, "loadProfile")).DropDownItems["Fourth"]));

            // A new profile's empty fields are kept when another profile is removed.
            App.Ui(() => ((Button)App.Member(setup, "btnAdd")).PerformClick());
            App.Ui(() => list.SelectedItem = "Fourth");
            App.Ui(() => ((Button)App.Member(setup, "btnRemove")).PerformClick());
            // Removing Fourth takes it out of config.xml.
            Assert.DoesNotContain(XDocument.Load(App.ConfigPath).Descendants("id"), id => id.Value == "Fourth");
            // The unsaved New Profile is stored with an empty username rather than being dropped.
            Assert.Equal("", ConfigProfile("New Profile").Element("username").Value);
            App.Ui(() => list.SelectedItem = "New Profile");
            App.Ui(() => ((Button)App.Member(setup, "btnRemove")).PerformClick());
            // Only the three original profiles remain.
            Assert.Equal(3, App.Ui(() => list.Items.Count));
            App.Ui(() => ((Button)App.Member(setup, "btnClose")).PerformClick());
            Assert.True(setup.IsDisposed);
        }

        [Fact]
        public void Job10_CDKeyManagerSavesAProfilesKeys()
        {
            App.Click("cDKeyManagerToolStripMenuItem");
            CDKeyAdd keys = App.OpenForm<CDKeyAdd>();
            App.Ui(() =>
            {
                ((ComboBox)App.Member(keys, "cmbProfile")).SelectedItem = "Third";
                // Selecting Third fills the form with its stored keys.
                Assert.Equal("4444444444444", ((TextBox)App.Member(keys, "txtExpansion")).Text);
                ((TextBox)App.Member(keys, "txtCDKey")).Text = "6666666666666";
                ((Button)App.Member(keys, "btnSave")).PerformClick();
            });
            // Save writes the edited key and keeps the expansion key as it was. It also closes the
            // form.
            Assert.Equal("6666666666666", ConfigProfile("Third").Element("cdkey").Value);
            Assert.Equal("4444444444444", ConfigProfile("Third").Element("expansion").Value);
            Assert.True(keys.IsDisposed);
        }

        [Fact]
        public void Job11_GlobalSettingsSaveOrCancel()
        {
            App.Click("globalSettingsToolStripMenuItem");
            GlobalSettings settings = App.OpenForm<GlobalSettings>();
            App.Ui(() =>
            {
                // The boxes hold version bytes as hexadecimal text, which Job02 reads back as
                // numbers.
                Assert.Equal("D3", ((TextBox)App.Member(settings, "txtVerbyteSTAR")).Text);
                Assert.Equal("1C", ((TextBox)App.Member(settings, "txtVerbyteWAR3")).Text);
                Assert.Equal("Normal", ((ComboBox)App.Member(settings, "cmbChatEvent")).Text);
                ((ComboBox)App.Member(settings, "cmbChatEvent")).Text = "Fade";
                ((CheckBox)App.Member(settings, "chkConvertURL")).Checked = false;
                ((RadioButton)App.Member(settings, "radImageEmbedInstant")).Checked = true;
                ((TextBox)App.Member(settings, "txtVerbyteW2BN")).Text = "50";
                ((Button)App.Member(settings, "btnSave")).PerformClick();
            });
            // The saved choices show at once through checkSetting: Fade gives addChatFade, the
            // cleared box gives 0 and the instant radio gives 1.
            Assert.Equal("addChatFade", App.Ui(() => Program.Window.checkSetting("chatevent")));
            Assert.Equal("0", App.Ui(() => Program.Window.checkSetting("urllinks")));
            Assert.Equal("1", App.Ui(() => Program.Window.checkSetting("imageembed")));
            // The text 50 is read as hexadecimal, giving 0x50.
            Assert.Equal(0x50, App.Ui(() => Manager.GetVerbyte("W2BN")));

            App.Click("globalSettingsToolStripMenuItem");
            settings = App.OpenForm<GlobalSettings>();
            App.Ui(() =>
            {
                ((ComboBox)App.Member(settings, "cmbChatEvent")).Text = "Shake";
                ((Button)App.Member(settings, "btnCancel")).PerformClick();
            });
            // Cancel discards the change, so the chat event stays Fade.
            Assert.Equal("addChatFade", App.Ui(() => Program.Window.checkSetting("chatevent")));

            App.Click("globalSettingsToolStripMenuItem");
            settings = App.OpenForm<GlobalSettings>();
            // A third save sets the settings back for later tests; only the chat event is checked.
            App.Ui(() =>
            {
                ((ComboBox)App.Member(settings, "cmbChatEvent")).Text = "Normal";
                ((CheckBox)App.Member(settings, "chkConvertURL")).Checked = true;
                ((RadioButton)App.Member(settings, "radImageEmbedClicked")).Checked = true;
                ((TextBox)App.Member(settings, "txtVerbyteW2BN")).Text = "4F";
                ((Button)App.Member(settings, "btnSave")).PerformClick();
            });
            Assert.Equal("addChat", App.Ui(() => Program.Window.checkSetting("chatevent")));
        }

        [Fact]
        public void Job12_FetchNewsAddsTheNewsAgain()
        {
            App.Select("Reticle");
            // Reticle's chat already has the news shown at start, and the count is taken after it
            // appears.
            Assert.True(App.Eventually(() => App.Page("chattext").Contains("News: ")));
            int news = App.Count(App.Page("chattext"), "News: ");
            App.Click("fetchNewsToolStripMenuItem");
            // Fetch News adds exactly one more news line to the page.
            Assert.True(App.Eventually(() => App.Count(App.Page("chattext"), "News: ") == news + 1));
        }

        [Fact]
        public void Job12_VersionCheckTellsOutdatedAndErrorsApart()
        {
            // The version on the local site matches the program's version.
            Assert.Equal("current", Manager.CheckVersion());
            // This file is served by the HTTP server on port 6180.
            System.IO.File.WriteAllText(System.IO.Path.Combine(App.Folder, "stubs", "site", "newer.txt"), "1.0.3.0");
            XDocument config = XDocument.Load(App.ConfigPath);
            // The whole file is kept as text, so the finally block puts it back byte for byte.
            string saved = config.ToString();
            try
            {
                config.Root.Element("Web").Element("version").Value = "http://127.0.0.1:6180/newer.txt";
                config.Save(App.ConfigPath);
                // CheckVersion reads the URL from config.xml on each call, so the saved change
                // takes effect here.
                Assert.Equal("outdated", Manager.CheckVersion());

                config.Root.Element("Web").Element("news").Value = "http://127.0.0.1:6181/news.txt";
                // No server is started on port 6181, so both requests fail.
                config.Root.Element("Web").Element("version").Value = "http://127.0.0.1:6181/version.txt";
                config.Save(App.ConfigPath);
                Assert.Equal("error", Manager.CheckVersion());
                // FetchNews returns this text when the request fails.
                Assert.Equal("The news could not be fetched.", Manager.FetchNews());
            }
            finally
            {
                XDocument.Parse(saved).Save(App.ConfigPath);
            }
        }

        [Fact]
        public void Job13_HelpAboutShowsTheTitle()
        {
            App.Click("aboutToolStripMenuItem");
            About about = App.OpenForm<About>();
            Assert.Equal("Reticle v1.0 Alpha 2 by Quillon", App.Ui(() => ((Label)App.Member(about, "lblTitle")).Text));
            // OK must close and dispose the form.
            App.Ui(() => ((Button)App.Member(about, "btnOK")).PerformClick());
            Assert.True(about.IsDisposed);
        }

        [Fact]
        public void Job14_MinimizeToTheTrayRestoreAndExit()
        {
            NotifyIcon tray = (NotifyIcon)App.Member(Program.Window, "TrayIcon");
            int tabs = App.Ui(() => Program.Window.tabControl.TabCount);
            int bots = Manager.Bots.Count;
            // Minimizing needs the window manager App started, which reports the window's state to
            // Mono.
            App.Ui(() => Program.Window.WindowState = FormWindowState.Minimized);
            Assert.True(App.Eventually(() => tray.Visible && !App.Ui(() => Program.Window.Visible)));
            // The tray icon's handler is called directly with a left click, as if the user had
            // clicked the icon.
            App.Ui(() => App.Call(Program.Window, "TrayIcon_MouseClick", tray, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.True(App.Ui(() => Program.Window.Visible));
            Assert.Equal(FormWindowState.Normal, App.Ui(() => Program.Window.WindowState));
            Assert.False(tray.Visible);
            // Restoring keeps every tab and every bot.
            Assert.Equal(tabs, App.Ui(() => Program.Window.tabControl.TabCount));
            Assert.Equal(bots, Manager.Bots.Count);
            Control browser = App.Ui(() => Program.Window.tabControl.TabPages[Program.Window.tabParentKey].Controls[0]);
            // The first child of the browser is the engine's text view. It must fill the client
            // area again after the window's handle is recreated.
            Assert.True(App.Eventually(() => App.Ui(() => browser.Controls[0].Height == browser.ClientSize.Height)), "the page's view is " + App.Ui(() => browser.Controls[0].Height) + " of " + App.Ui(() => browser.ClientSize.Height) + " pixels high");

            // Exit runs last by name and disposes the window, so App.Dispose then skips closing
            // it.
            App.Click("exitToolStripMenuItem");
            Assert.True(App.Eventually(() => Program.Window.IsDisposed));
        }

        /// <summary>
        /// Changes the dictionary it is given and returns that same dictionary, so each
        /// GetSingleProfile result is saved with one field changed.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> WithValue(System.Collections.Generic.Dictionary<string, string> profile, string key, string value)
        {
            profile[key] = value;
            return profile;
        }
    }
}
