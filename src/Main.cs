/*
 * Runs the main window of a multi-profile chat bot client. Each loaded profile gets a tab, but a
 * single WebBrowser is shared and moved to whichever tab is selected. Every bot keeps its chat
 * lines, operator rows and user rows as HTML strings in its own lists; AddChat and AddUser append
 * to them, and on each tab switch the new bot's lists are joined and written into the browser's
 * document. Live updates go through InvokeScript, which reaches only the bot whose tab currently
 * hosts the browser, named by tabParentKey, while other bots' updates wait in their lists. Menu
 * handlers find a tab's bot by matching Bot.BotKey against the tab page's Name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BNSharp.BattleNet;
using System.Media;
using System.Diagnostics;
using System.Xml.XPath;
using System.Threading;

namespace Reticle
{
    public partial class Main : Form
    {
        /// <summary>
        /// Builds the designer controls only; profiles, settings and tabs are set up later in
        /// Window_Load.
        /// </summary>
        public Main()
        {
            InitializeComponent();
        }
        #region OnStart
        private void Window_Load(object sender, EventArgs e)
        {
            if (tabParentKey != null) // Mono raises Load again when ShowInTaskbar recreates the window's handle
            {
                return;
            }
            // The news thread is created here but started last, because fetchNewsAndVersion writes
            // to the tab named by tabParentKey, which is only set a few lines below.
            Thread NewsAndVersion = new Thread(new ThreadStart(fetchNewsAndVersion));
            populateMenuProfiles("file");
            Profile DefaultProfile = new Profile();
            // CreateProfile must add at least one tab, otherwise SelectedTab below is null and
            // reading its Name throws.
            DefaultProfile.CreateProfile(); //Creates a tab for each profile in config.xml set to load
            BotSettings = Manager.LoadSettings(); // Load default settings for start up //
            // The first selected tab is taken as the one hosting the shared WebBrowser, so its
            // name is the parent key that every later tab switch starts from.
            tabParentKey = tabControl.SelectedTab.Name; // Load the default tab Key
            // Syncs the join/leave menu check with the starting bot's stored flag.
            SetJoinLeave(tabParentKey);
            NewsAndVersion.Start();
        }

        public void AddTab(TabPage tabPage)
        {
            tabControl.TabPages.Add(tabPage);
        }

        public void RemoveTab(string key)
        {
            // Removes by the page's Name, which is the bot key; a key with no page removes
            // nothing.
            tabControl.TabPages.RemoveByKey(key);
        }

        public bool CheckTab(string id)
        {
            // Compares against each page's visible Text, not its Name, so callers pass the
            // caption; returns false when no tab has it.
            foreach (TabPage page in tabControl.TabPages)    
            {
                if (page.Text == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Check returns a stored setting for a bot.</summary>
        public string checkSetting(string setting) // Chat Event, URL Event, Star Emote
        {
            // Only the ten listed keys reach BotSettings; any other name returns null, while a
            // listed key missing from the loaded dictionary makes the indexer throw
            // KeyNotFoundException. For example, checkSetting("chatevent") supplies the script
            // function name that fetchNewsAndVersion passes to InvokeScript to print a chat line.
            switch (setting)
            {
                case "chatevent":
                    return this.BotSettings["chatevent"];
                case "urllinks":
                    return this.BotSettings["urllinks"];
                case "imagebot":
                    return this.BotSettings["imagebot"];
                case "youtubebot":
                    return this.BotSettings["youtubebot"];
                case "youtubeembed":
                    return this.BotSettings["youtubeembed"];
                case "imageembed":
                    return this.BotSettings["imageembed"];
                case "star-verbyte":
                    return this.BotSettings["star-verbyte"];
                case "w2bn-verbyte":
                    return this.BotSettings["w2bn-verbyte"];
                case "d2dv-verbyte":
                    return this.BotSettings["d2dv-verbyte"];
                case "war3-verbyte":
                    return this.BotSettings["war3-verbyte"];
                default:
                    return null;
            }
        }

        public void RefreshSettings()
        {
            // Replaces the whole dictionary with a fresh load, so checkSetting returns new values
            // only after this call.
            this.BotSettings = Manager.LoadSettings();
        }
        #endregion

        #region This is where we will comprise all of our methods that involve the WebBrowsers and the Tabs
        // Calls a JavaScript function specified, given a string for the object reference and then parameters
        public void InvokeScript(string botKey, string name, params object[] args)
        {
            if (botKey != tabParentKey) // the page moved to another tab after the caller checked; switching back rebuilds it
            {
                return;
            }
            // Bot and news threads call here, but the script must run on the browser's UI thread,
            // so the call is re-posted with Invoke, which blocks the caller until it finishes, and
            // the re-entry repeats the tab check.
            if (tabControl.TabPages[botKey].Controls[0].InvokeRequired)
            {
                tabControl.TabPages[botKey].Controls[0].Invoke((MethodInvoker)delegate
                {
                    InvokeScript(botKey, name, args);
                });
            }
            else
            {
                // If for some reason our WebBrowser is the second control
                // we need to go back and make sure we send the event to the first
                WebBrowser browser = (WebBrowser)tabControl.TabPages[botKey].Controls[0];
                // Runs a function defined in the page's script, passing args through as that
                // function's arguments.
                browser.Document.InvokeScript(name, args);
            }
        }

        public void TabIcon(int status, string tabKey)
        {
            // A key with no tab makes TabPages[tabKey] null; the resulting NullReferenceException
            // is swallowed and no icon changes.
            try
            {
                // The key names the tab to change, which need not be the selected one.
                if (tabControl.TabPages[tabKey].InvokeRequired)
                {
                    tabControl.Invoke((MethodInvoker)delegate
                    {
                        TabIcon(status, tabKey);
                    });
                }
                else
                {
                    // status indexes imageList1: 0 is online.png, 1 is offline.png and 2 is
                    // new.png.
                    tabControl.TabPages[tabKey].ImageIndex = status;
                }
            }
            catch (Exception)
            { }
        } // Used for when a bot disconnects to change the tab icon accordingly.

        public void CurrentTabKey()
        {
            // Invoke is synchronous, so when this returns on a worker thread Manager.TabKey
            // already holds the selected tab's Name.
            if (tabControl.InvokeRequired)
            {
                tabControl.Invoke((MethodInvoker)delegate
                {
                    CurrentTabKey();
                });
            }
            else { Manager.TabKey = tabControl.SelectedTab.Name; }
        }
        #endregion

        #region These are our button commands
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selected tab's Name is the bot key, so only that profile's bot is touched.
            String key = tabControl.SelectedTab.Name;
            foreach (Bot bot in Manager.Bots)
            {
                if (key == bot.BotKey)
                {
                    // Disconnecting first makes Connect act as a reconnect when the bot is already
                    // online.
                    bot.Disconnect();
                    bot.Connect();
                }
            }
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same lookup as Connect, but the matched bot is only taken offline.
            String key = tabControl.SelectedTab.Name;
            foreach (Bot bot in Manager.Bots)
            {
                if (key == bot.BotKey)
                {
                    bot.Disconnect();
                }
            }
        }
        #endregion

        #region Fetch News and Version Check
        /// <summary>
        /// Runs on a background thread started from Window_Load or the Fetch News menu item, so all
        /// output goes through InvokeScript and AddChat, which each marshal to the UI thread
        /// themselves.
        /// </summary>
        public void fetchNewsAndVersion()
        {
            // Any exception, such as a failed network fetch, ends the method silently, so nothing
            // after the failing step is printed.
            try
            {
                string check = Manager.CheckVersion();
                // Each message is sent twice: InvokeScript shows it now, and AddChat stores it in
                // the bot's ChatHTML so it is still there when the tab is switched away and back.
                InvokeScript(tabParentKey, checkSetting("chatevent"), "<div id=\"chattext\"><span class=\"gray\">News: " + Helper.ConvertUrlsToLinks(Manager.FetchNews()) + "</span></div>");
                AddChat(tabParentKey, "<div id=\"chattext\"><span class=\"gray\">News: " + Helper.ConvertUrlsToLinks(Manager.FetchNews()) + "</span></div>");
                // Only "error", "current" and "outdated" print a version line; any other result
                // leaves just the news.
                switch (check)
                {
                    case "error":
                        InvokeScript(tabParentKey, checkSetting("chatevent"), "<div id=\"chattext\"><span class=\"yellow\">There was a problem checking your version, the host server may be down.</span></div>");
                        AddChat(tabParentKey, "<div id=\"chattext\"><span class=\"yellow\">There was a problem checking your version, the host server may be down.</span></div>");
                        break;
                    case "current":
                        InvokeScript(tabParentKey, checkSetting("chatevent"), "<div id=\"chattext\"><span class=\"green\">You are running the latest version of Reticle.</span></div>");
                        AddChat(tabParentKey, "<div id=\"chattext\"><span class=\"green\">You are running the latest version of Reticle.</span></div>");
                        break;
                    case "outdated":
                        InvokeScript(tabParentKey, checkSetting("chatevent"), "<div id=\"chattext\"><span class=\"red\">Your bot is outdated, please check " + Helper.ConvertUrlsToLinks("http://www.garvinex.example") + " for updates.</span></div>");
                        AddChat(tabParentKey, "<div id=\"chattext\"><span class=\"red\">Your bot is outdated, please check " + Helper.ConvertUrlsToLinks("http://www.garvinex.example") + " for updates.</span></div>");
                        break;
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region This switches our profile between tabs
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabParentKey == null) // Mono raises this when Window_Load adds the first tab, before the key is set
            {
                return;
            }
            // WebBrowser displayed after profile loads and switches between tabs
            WebBrowser browser = (WebBrowser)tabControl.TabPages[tabParentKey].Controls[0];
            // When this event fires, SelectedTab is already the new tab while the browser is still
            // parented to the old tab named by tabParentKey; this scroll runs before the content
            // is replaced.
            browser.Document.InvokeScript("scrollBottom");

            // The three lists are joined in stored order, so the oldest chat line comes first and
            // ops inserted with "opfirst" head the operator list.
            string chatInnerHtml = "";
            string opInnerHtml = "";
            string userInnerHtml = "";
            foreach (Bot bot in Manager.Bots) // I need to be able to add a chat to the correct WebBrowser list as well
            {
                if (bot.BotKey == tabControl.SelectedTab.Name)
                {
                    // Let's load our HTML formatted strings
                    foreach (var chatHTML in bot.ChatHTML)
                    {
                        chatInnerHtml += chatHTML;
                    }
                    foreach (var opHTML in bot.OpHTML)
                    {
                        opInnerHtml += opHTML;
                    }
                    foreach (var userHTML in bot.UserHTML)
                    {
                        userInnerHtml += userHTML;
                    }
                   // The header is rebuilt from the bot's saved channel and user count, because
                   // ChannelName writes nothing while this bot's tab is hidden; the name is
                   // HTML-encoded and the count written as is.
                   if (bot.IsConnected())
                    {
                        HtmlElement channel = browser.Document.GetElementById("channelname");
                        channel.InnerHtml = "<span class=\"yellow\">" + System.Net.WebUtility.HtmlEncode(bot.CurrentChannel) + "&nbsp;&nbsp;</span><span class=\"white\">(</span><span class=\"gray\">" + bot.ChannelUsers + "</span><span class=\"white\">)</span>";
                    }
                    else
                    {
                        browser.Document.GetElementById("channelname").InnerHtml = "";
                    }
                    // Replacing the innerHTML of the chat and channel elements rebuilds the whole
                    // view from the lists, discarding whatever the previous bot had shown.
                    browser.Document.GetElementById("chattext").InnerHtml = chatInnerHtml;
                    HtmlElement channelList = browser.Document.GetElementById("channel");
                    // Operators sit in their own tbody ahead of the user tbody, so every op row
                    // lists above every user row.
                    channelList.InnerHtml = "<table id=\"chantable\" cellspacing=\"0\" cellpadding=\"0\"><tbody id=\"operator\">" + opInnerHtml + "</tbody><tbody id=\"user\">" + userInnerHtml + "</tbody></table>";
                    // Icon 0 marks an online bot and 1 an offline one; either replaces any other
                    // icon the tab had, such as index 2.
                    if (bot.IsConnected())
                    {
                        TabIcon(0, tabControl.SelectedTab.Name);
                    }
                    else
                    {
                        TabIcon(1, tabControl.SelectedTab.Name);
                    }
                    // Setting the menu's Checked raises its CheckedChanged handler when the value
                    // actually changes, which saves that same value back for this bot.
                    SetJoinLeave(bot.BotKey);
                }
            }

            // Switches our WebBrowser to the proper tab
            tabControl.TabPages[tabParentKey].Controls[0].Parent = tabControl.SelectedTab;
            // After switching our WebBrowser, we set the new parent key
            tabParentKey = tabControl.SelectedTab.Name;
        } // After this event we stay on the same WebBrowser Control.. It doesn't zoom out no more :)
        #endregion

        #region This is testing my interjection for adding HTML from outside of the WebBrowser control
        public void ClearChannel(string botKey)
        {
            // Clearing the stored lists matters even when this tab is hidden: InvokeScript then
            // does nothing, and the next switch to the tab rebuilds the channel view from these
            // now empty lists.
            if (tabControl.InvokeRequired)
            {
                tabControl.Invoke((MethodInvoker)delegate
                {
                    ClearChannel(botKey);
                });
            }
            else
            {
                foreach (Bot bot in Manager.Bots)
                {
                    if (bot.BotKey == botKey)
                    {
                        bot.OpHTML.Clear();
                        bot.UserHTML.Clear();
                        InvokeScript(botKey, "clearChannel");
                    }
                }
            }
        }

        public void ChannelName(string botKey, string channel, int users)
        {
            if (tabControl.InvokeRequired)
            {
                tabControl.Invoke((MethodInvoker)delegate
                {
                    ChannelName(botKey, channel, users);
                });
            }
            else
            {
                // Only a bot whose tab hosts the browser gets its header written; for any other
                // bot nothing changes and the header is rebuilt from the bot's own fields on the
                // next switch.
                WebBrowser browser = (WebBrowser)tabControl.TabPages[tabParentKey].Controls[0];
                foreach (Bot bot in Manager.Bots)
                {
                    if (bot.BotKey == botKey && botKey == tabParentKey)
                    {
                        browser.Document.GetElementById("channelname").InnerHtml = "<span class=\"yellow\">" + System.Net.WebUtility.HtmlEncode(channel) + "&nbsp;&nbsp;</span><span class=\"white\">(</span><span class=\"gray\">" + users + "</span><span class=\"white\">)</span>";
                    }
                }
            }
        }

        public void AddChat(string botKey, string chat) // Attach the HTML to the end of the foreach to add it in the correct order (FIFO)
        {
            if (tabControl.InvokeRequired) // the news thread and the bots' threads add here while a tab switch reads the lists
            {
                tabControl.Invoke((MethodInvoker)delegate { AddChat(botKey, chat); });
                return;
            }
            // Pass the formatted chat in the the WebBrowser instead of NavigateToString in BotCore
            foreach (Bot bot in Manager.Bots)
            {
                if (botKey == bot.BotKey)
                {
                    // New chat goes to the end, so ChatHTML runs oldest to newest, the order the
                    // tab switch joins it in.
                    bot.ChatHTML.Add(chat);
                    // With 255 lines stored, adding one makes 256 and RemoveRange(0, 1) drops the
                    // oldest, so at most 255 lines are kept.
                    if (bot.ChatHTML.Count > 255)
                    {
                        bot.ChatHTML.RemoveRange(0, 1);
                    }
                }
            }
        } // Add a chat to the bot's chat and cap it at 255 entries

        public void AddUser(int botID, string user, string type) // Attach the HTML to the end of the foreach to add it in the correct order (FIFO)
        {
            // Pass the formatted user in the the WebBrowser instead of NavigateToString in BotCore
            foreach (Bot bot in Manager.Bots)
            {
                // Bots are matched by numeric ID here rather than by BotKey as elsewhere.
                if (botID == bot.ID)
                {
                    // "opfirst" puts the row at the top of the operator list, "op" and "user"
                    // append to their lists, and any other type is ignored.
                    if (type == "opfirst")
                    {
                        bot.OpHTML.Insert(0, user);
                    }
                    else if (type == "op")
                    {
                        bot.OpHTML.Add(user);
                    }
                    else if (type == "user")
                    {
                        bot.UserHTML.Add(user);
                    }
                }
            }
        } 
        #endregion

        #region Tray Functions
        private void Main_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the form and leaves only the tray icon to bring it back.
            if (WindowState == FormWindowState.Minimized)
            {
                ShowInTaskbar = false;
                Hide();
                TrayIcon.Visible = true;
            }
        }

        private void TrayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Restores the form hidden by Main_Resize and hides the tray icon until the next
            // minimize.
            this.Show();
            WindowState = FormWindowState.Normal;
            ShowInTaskbar = true;
            TrayIcon.Visible = false;
        }
        #endregion

        #region Input Box Key Up Event
        private void txtSend_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter sends the whole box to the selected tab's bot and then empties it; with no
            // matching bot the text stays.
            if (e.KeyCode == Keys.Return)
            {
                foreach (Bot bot in Manager.Bots)
                {
                    if (bot.BotKey == tabControl.SelectedTab.Name)
                    {
                        e.SuppressKeyPress = true; 
                        bot.SendMessage(txtSend.Text);
                        txtSend.Clear();
                        txtSend.Focus();
                    }
                }
            }
        }

        private void txtSend_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                // Marking Return handled keeps the single-line box from processing Enter itself;
                // the sending is done in KeyUp.
                e.Handled = true;
            }
        }
        #endregion

        #region Profile Unload and Loading
        private void profileManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each click opens a new, modeless Setup window.
            Setup setupForm = new Setup();
            setupForm.Show();
        }

        public void populateMenuProfiles(string type) // Populates the Menu Strip and Right Click for Load/Unload
        {
            // The list is rebuilt from scratch, so repeated calls leave no duplicate items.
            loadProfile.DropDownItems.Clear();
            foreach (var profile in Profile.GetProfiles(type))
            {
                // Item text and Name are both the profile key, so the click handler can look the
                // item up by its Name.
                var item = (ToolStripMenuItem)loadProfile.DropDownItems.Add(profile.Key);
                item.Name = profile.Key;
                // "1" marks a profile set to load and shows it checked; any other value leaves it
                // unchecked.
                if (profile.Value == "1")
                {
                    item.Checked = true;
                }
                // CheckOnClick lets each click flip the item's check.
                item.CheckOnClick = true;
            }
        }

        // Closes the proper profile when clicked
        private void loadProfile_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // A checked item stands for a loaded profile, so this branch unloads it; an unchecked
            // one is loaded with CreateSingleProfile.
            ToolStripMenuItem item = ((ToolStripMenuItem)loadProfile.DropDownItems[e.ClickedItem.Name]);
            if (item.Checked)
            {
                for (int i = 0; i < tabControl.TabCount; i++)
                {
                    // With a single tab left the unload is refused and the loop stops.
                    if (tabControl.TabCount > 1) // Make sure we have more than one profile before we unload it
                    {
                        foreach (Bot bot in Manager.Bots)
                        {
                            // If the tab to unload is selected, selection moves to the first tab,
                            // or to the second when it is the first; that raises
                            // SelectedIndexChanged, which moves the shared browser off the tab
                            // before it goes away.
                            if (tabControl.SelectedTab.Name == bot.BotKey && bot.BotKey == item.Name && tabControl.SelectedIndex != 0)
                            {
                                tabControl.SelectedIndex = 0;
                            }
                            else if (tabControl.SelectedTab.Name == bot.BotKey && bot.BotKey == item.Name && tabControl.SelectedIndex == 0)
                            {
                                tabControl.SelectedIndex = 1;
                            }
                            if (bot.BotKey == item.Name)
                            {
                                // The bot is disconnected before its profile and tab are unloaded,
                                // and the search stops at the first matching bot.
                                bot.Disconnect();
                                Profile.UnloadProfile(bot.BotKey);
                                break;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("You cannot remove all profiles.", "Dumbass");
                        break;
                    }
                }
            }
            else
            {
                Profile.CreateSingleProfile(item.Name);
            }
        }
        #endregion

        #region Right Click for Profile tab on the Form
        /// <summary>
        /// Holds where the last right click landed, in tabControl coordinates, so
        /// unloadProfile_Click can find the clicked tab even when it is not the selected one.
        /// </summary>
        public Point rightClickLocation { get; private set; }
        private void tabControl_MouseClick(object sender, MouseEventArgs e) // Right Click a tab and bring up context menu strip
        {
            if (e.Button == MouseButtons.Right)
            {
                for (int i = 0; i < tabControl.TabCount; i++)
                {
                    // The menu opens only when the click falls inside a tab header, not on the
                    // page body.
                    if (tabControl.GetTabRect(i).Contains(e.Location))
                    {
                        rightClickLocation = e.Location;
                        contextMenuStrip1.Show(tabControl, e.Location);
                    }
                }
            }
        }

        private void unloadProfile_Click(object sender, EventArgs e) // Allows the right click menu to unload profile
        {
            // The tab to unload is the one whose header rectangle holds the saved click point; the
            // same single-tab refusal applies as in the Load/Unload menu.
            for (int i = 0; i < tabControl.TabCount; i++)
            {
                if (tabControl.TabCount > 1) // Make sure we have more than one profile before we unload it
                {
                    foreach (Bot bot in Manager.Bots)
                    {
                        // If the clicked tab is also selected, selection moves to tab 0, or to tab
                        // 1 when it is tab 0, so the browser leaves the tab before it is removed.
                        if (tabControl.SelectedTab.Name == bot.BotKey && tabControl.SelectedIndex == i && tabControl.GetTabRect(i).Contains(rightClickLocation) && tabControl.SelectedIndex != 0)
                        {
                            tabControl.SelectedIndex = 0;
                        }
                        else if (tabControl.SelectedTab.Name == bot.BotKey && tabControl.SelectedIndex == i && tabControl.GetTabRect(i).Contains(rightClickLocation) && tabControl.SelectedIndex == 0)
                        {
                            tabControl.SelectedIndex = 1;
                        }
                        if (tabControl.GetTabRect(i).Contains(rightClickLocation))
                        {
                            // The bot is found by the clicked page's Name, not by the selected
                            // tab.
                            if (bot.BotKey == tabControl.TabPages[i].Name)
                            {
                                bot.Disconnect();
                                Profile.UnloadProfile(bot.BotKey);
                                return; // the tabs after it have moved, so another could now hold the click
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("You cannot remove all profiles.", "Dumbass");
                    break;
                }
            }
        }
        #endregion

        #region Help Buttons
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a new modeless About window per click.
            About about = new About();
            about.Show();
        }

        private void visitGarviNexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hands the address to the shell, which opens it in the default web browser.
            Process.Start("http://www.garvinex.example");
        }
        #endregion

        #region Global Settings
        private void globalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The window opens modeless; checkSetting keeps returning the old values until
            // RefreshSettings reloads them.
            GlobalSettings settings = new GlobalSettings();
            settings.Show();
        }
        #endregion

        #region Show Join and Leaves
        private void SetJoinLeave(string botKey)
        {
            // Copies the stored flag of the bot with this key onto the menu check; an unknown key
            // leaves the check as it was.
            foreach (Bot bot in Manager.Bots)
            {
                if (botKey == bot.BotKey)
                {
                    if (bot.ShowJoinLeave)
                    {
                        showJoinLeaveNotificationsToolStripMenuItem.Checked = true;
                    }
                    else
                    {
                        showJoinLeaveNotificationsToolStripMenuItem.Checked = false;
                    }
                }
            }
        }


        private void showJoinLeaveNotificationsToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Bot bot in Manager.Bots)
            {
                // The flag goes to the selected tab's bot and is saved at once, whether the change
                // came from a click, Ctrl+J or SetJoinLeave.
                if (tabControl.SelectedTab.Name == bot.BotKey)
                {
                    if (showJoinLeaveNotificationsToolStripMenuItem.Checked)
                    {
                        bot.ShowJoinLeave = true;
                        Manager.SaveProfileSettings(bot.BotKey);
                    }
                    else
                    {
                        bot.ShowJoinLeave = false;
                        Manager.SaveProfileSettings(bot.BotKey);
                    }
                }
            }
        }
        #endregion

        #region Exit Menu Commands
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closes this form through the normal close path, the same as the window's close
            // button.
            this.Close();
        }
        #endregion

        #region CDKey Interface Stuff
        private void cDKeyManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a new modeless CD key window per click.
            CDKeyAdd cdKeyAdd = new CDKeyAdd();
            cdKeyAdd.Show();
        }
        #endregion

        private void fetchNewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The fetch runs on its own thread so network waits do not block the UI; results
            // appear on the tab that hosts the browser.
            Thread NewsAndVersion = new Thread(new ThreadStart(fetchNewsAndVersion));
            NewsAndVersion.Start();
        }

    }
}
