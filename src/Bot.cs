/*
 * Wraps one BNSharp BattleNetClient per chat tab and turns the client's events into HTML fragments
 * for the main window. The constructor builds the client from a Settings object and subscribes
 * handlers to its events. Most handlers format a timestamped div or a user-list table row. When
 * BotKey equals Manager.TabKey, they push it to the live page through Program.Window.InvokeScript
 * and also pass it to AddChat or AddUser; otherwise they only pass it on. Per-bot state is the
 * user count, current channel, home channel and the join/leave switch. The login sequence drives
 * itself: a failed login asks the client to create the account, and entering chat sends a join
 * command for the home channel through SendMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Reticle
{
    /// <summary>
    /// Each Bot owns its own client and its own channel state, so several instances can run side by
    /// side, told apart by ID for the user list and by BotKey for chat output. Handlers reach the
    /// window only through the static Program.Window and Manager.TabKey, not through a reference
    /// held by the bot.
    /// </summary>
    public class Bot
    {
        /// <summary>
        /// Created once in the constructor and never replaced; ReloadSettings changes the client's
        /// Settings object in place rather than building a new client.
        /// </summary>
        BNSharp.BattleNet.BattleNetClient client;
        int _id;
        List<string> _chathtml;
        /// <summary>
        /// Operator rows are taken out of this list with List.Remove, which compares whole strings.
        /// A row is found only when every part of the rebuilt markup matches the stored text
        /// character for character: the encoded name, the clan tag, the ping class and the ping
        /// value.
        /// </summary>
        List<string> _ophtml;
        /// <summary>
        /// Non-operator rows. UserLeft removes them by exact string match, so the icon name it
        /// rebuilds must equal the one used when the row was made. UserFlagsChanged removes them by
        /// the row-id prefix and so does not depend on the icon.
        /// </summary>
        List<string> _userhtml;
        /// <summary>
        /// Compared with Manager.TabKey in most handlers to decide whether output goes to the page
        /// through InvokeScript as well as to AddChat. It is also passed to the window methods to
        /// say which tab the output belongs to.
        /// </summary>
        string _botkey;
        /// <summary>
        /// Count of users in the current channel: JoinedChannel sets it to 0, UserShown and
        /// UserJoined add 1, UserLeft subtracts 1. For example, joining a channel where 3 users are
        /// listed gives 3, one arrival makes 4 and one departure brings it back to 3. Nothing
        /// clamps it, so a leave without a matching show or join takes it below the true number.
        /// </summary>
        int _num_channel_users;
        /// <summary>
        /// Set from the raw JoinedChannel event text and passed, with the user count, to
        /// Program.Window.ChannelName.
        /// </summary>
        string _curr_channel;
        /// <summary>
        /// Target of the join command that EnteredChat sends. It is set only by the constructor and
        /// the BotHome setter, not by ReloadSettings.
        /// </summary>
        string _home_channel;
        /// <summary>
        /// Off by default. When false, UserJoined and UserLeft write no join or leave line and
        /// leave the tab icon alone, but the user list and the count are still updated.
        /// </summary>
        bool _show_join_leave;

        public int ID
        {
            get
            {
                return _id;
            }
            // Only the constructor assigns the ID. It is the key handed to Program.Window.AddUser,
            // whereas chat output and page scripts are keyed by BotKey.
            private set
            {
                _id = value;
            }
        }

        public List<string> ChatHTML
        {
            get
            {
                return _chathtml;
            }
            set
            {
                _chathtml = value;
            }
        }

        public List<string> OpHTML
        {
            get
            {
                return _ophtml;
            }
            set
            {
                _ophtml = value;
            }
        }

        public List<string> UserHTML
        {
            get
            {
                return _userhtml;
            }
            set
            {
                _userhtml = value;
            }
        }

        public string BotKey
        {
            get
            {
                return _botkey;
            }
            set
            {
                _botkey = value;
            }
        }

        public int ChannelUsers
        {
            get
            {
                return _num_channel_users;
            }
            set
            {
                _num_channel_users = value;
            }
        }

        public string CurrentChannel
        {
            get
            {
                return _curr_channel;
            }
            set
            {
                _curr_channel = value;
            }
        }

        public string BotHome
        {
            get
            {
                return _home_channel;
            }
            set
            {
                _home_channel = value;
            }
        }

        public bool ShowJoinLeave
        {
            get
            {
                return _show_join_leave;
            }
            set
            {
                _show_join_leave = value;
            }
        }

        /// <summary>
        /// The homechannel argument is kept in BotHome, separately from settings.HomeChannel, and
        /// the settings object goes straight to the client. The three HTML lists start empty and
        /// join/leave lines start hidden. Handlers are attached before the constructor returns, so
        /// they are all in place before Connect can be called on the instance.
        /// </summary>
        public Bot(int id, Settings settings, string key, string homechannel)
        {
            this.ID = id;
            this.ChatHTML = new List<string>();
            this.OpHTML = new List<string>();
            this.UserHTML = new List<string>();
            this.BotKey = key;
            this.BotHome = homechannel;
            this.ShowJoinLeave = false;
            this.client = new BNSharp.BattleNet.BattleNetClient(settings);

            // Thirty subscriptions follow, each pairing a client event with the method of the same
            // name in this class. A handler written later runs only if it also gets its own line
            // here.
            client.AccountCreated += new BNSharp.AccountCreationEventHandler(AccountCreated);
            client.AccountCreationFailed += new BNSharp.AccountCreationFailedEventHandler(AccountCreationFailed);
            client.ChannelDidNotExist += new BNSharp.ServerChatEventHandler(ChannelDidNotExist);
            client.ChannelListReceived += new BNSharp.ChannelListEventHandler(ChannelListReceived);
            client.ChannelWasFull += new BNSharp.ServerChatEventHandler(ChannelWasFull);
            client.ChannelWasRestricted += new BNSharp.ServerChatEventHandler(ChannelWasRestricted);
            client.ClientCheckFailed += new BNSharp.ClientCheckFailedEventHandler(ClientCheckFailed);
            client.ClientCheckPassed += new EventHandler(ClientCheckPassed);
            client.Connected += new EventHandler(Connected);
            client.Disconnected += new EventHandler(Disconnected);
            client.EnteredChat += new BNSharp.EnteredChatEventHandler(EnteredChat);
            client.Error += new BNSharp.ErrorEventHandler(Error);
            client.EventExceptionThrown += new BNSharp.EventExceptionEventHandler(EventExceptionThrown);
            client.Information += new BNSharp.InformationEventHandler(Information);
            client.InformationReceived += new BNSharp.ServerChatEventHandler(InformationReceived);
            client.JoinedChannel += new BNSharp.ServerChatEventHandler(JoinedChannel);
            client.LoginFailed += new BNSharp.LoginFailedEventHandler(LoginFailed);
            client.LoginSucceeded += new EventHandler(LoginSucceeded);
            client.MessageSent += new BNSharp.ChatMessageEventHandler(MessageSent);
            client.ServerBroadcast += new BNSharp.ServerChatEventHandler(ServerBroadcast);
            client.ServerErrorReceived += new BNSharp.ServerChatEventHandler(ServerErrorReceived);
            client.UserEmoted += new BNSharp.ChatMessageEventHandler(UserEmoted);
            client.UserFlagsChanged += new BNSharp.UserEventHandler(UserFlagsChanged);
            client.UserJoined += new BNSharp.UserEventHandler(UserJoined);
            client.UserLeft += new BNSharp.UserEventHandler(UserLeft);
            client.UserShown += new BNSharp.UserEventHandler(UserShown);
            client.UserSpoke += new BNSharp.ChatMessageEventHandler(UserSpoke);
            client.WhisperReceived += new BNSharp.ChatMessageEventHandler(WhisperReceived);
            client.WhisperSent += new BNSharp.ChatMessageEventHandler(WhisperSent);
            client.UserProfileReceived += new BNSharp.BattleNet.UserProfileEventHandler(UserProfileReceived);
        }

        /// <summary>
        /// Progress and failures come back only through the events wired in the constructor, not
        /// through a return value.
        /// </summary>
        public void Connect()
        {
            client.Connect();
        }

        /// <summary>
        /// Closes the client; clearing the channel view happens in the Disconnected handler, not
        /// here.
        /// </summary>
        public void Disconnect()
        {
            client.Close();
        }

        /// <summary>
        /// Sends one line of chat if the client reports a connection and drops it otherwise. A line
        /// whose first character is '/' is first rewritten by Commands.ProcessCommand, and the
        /// returned text is what gets sent, so EnteredChat's "/j " join also takes that route.
        /// Every exception is swallowed. While connected, an empty string makes Substring(0, 1)
        /// throw and null text throws on the same call. Failures inside ProcessCommand or
        /// client.SendMessage end the same way: nothing is sent and nothing is reported.
        /// </summary>
        public void SendMessage(String text)
        {
            try
            {
                if (client.IsConnected)
                {
                    if (text.Substring(0, 1) == "/")
                    {
                        text = Commands.ProcessCommand(text);
                    }
                    client.SendMessage(text);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Copies the account fields one by one onto the client's existing Settings object. An
        /// empty CdKey2 leaves the previous second key in place; any other value, null included,
        /// replaces it. CdKeyOwner is always set to the username. BotHome is not changed here, so
        /// EnteredChat keeps joining the channel given to the constructor even after HomeChannel
        /// changes.
        /// </summary>
        public void ReloadSettings(Settings settings)
        {
            client.Settings.Username = settings.Username;
            client.Settings.Password = settings.Password;
            client.Settings.CdKey1 = settings.CdKey1;
            if (settings.CdKey2 != "")
            {
                client.Settings.CdKey2 = settings.CdKey2;
            }
            client.Settings.Server = settings.Server;
            client.Settings.HomeChannel = settings.HomeChannel;
            client.Settings.Client = settings.Client;
            client.Settings.CdKeyOwner = settings.Username;
        }

        /// <summary>
        /// Asks the server for seven profile fields of the named user. The answer is not returned
        /// here; it is handled by UserProfileReceived, which reformats only TotalTimeLogged among
        /// these keys.
        /// </summary>
        public void RequestProfile(String username)
        {
            BNSharp.BattleNet.UserProfileRequest req = new BNSharp.BattleNet.UserProfileRequest(username, new BNSharp.BattleNet.UserProfileKey[]
            {
                BNSharp.BattleNet.UserProfileKey.Sex,
                BNSharp.BattleNet.UserProfileKey.Location,
                BNSharp.BattleNet.UserProfileKey.Description,
                BNSharp.BattleNet.UserProfileKey.AccountCreated,
                BNSharp.BattleNet.UserProfileKey.LastLogon,
                BNSharp.BattleNet.UserProfileKey.LastLogoff,
                BNSharp.BattleNet.UserProfileKey.TotalTimeLogged
            });

            client.RequestUserProfile(username, req);
        }

        /// <summary>
        /// WebUtility.HtmlEncode turns &lt;, &gt;, &amp;, double and single quotes into entities;
        /// for example, the name "a&lt;b" becomes "a&amp;lt;b". It is applied to values placed
        /// inside user-list rows and to the join message, while chat lines use Helper.ConvertHTML
        /// instead.
        /// </summary>
        private static string Encode(string text)
        {
            return System.Net.WebUtility.HtmlEncode(text);
        }

        /// <summary>
        /// Reports the client's IsConnected flag as it is.
        /// </summary>
        public Boolean IsConnected()
        {
            if (client.IsConnected)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one display string per key in the received profile, in the order the profile
        /// enumerates them. It then shows each string in its own modal message box, so a full reply
        /// to RequestProfile opens up to seven boxes one after another. Only TotalTimeLogged is
        /// reformatted; every other value is shown as the raw text.
        /// </summary>
        private void UserProfileReceived(object sender, BNSharp.BattleNet.UserProfileEventArgs e)
        {
            List<String> profileInfo = new List<String>();
            foreach (BNSharp.BattleNet.UserProfileKey key in e.Profile)
            {
                if (key.Equals(BNSharp.BattleNet.UserProfileKey.TotalTimeLogged))
                {
                    int seconds;
                    // The value is read as whole seconds. When it does not parse as an int (empty,
                    // non-numeric or beyond int range), the raw string is shown instead.
                    if (int.TryParse(e.Profile[key], out seconds))
                    {
                        TimeSpan span = TimeSpan.FromSeconds(seconds);
                        // Days come from the truncated TotalDays and the rest from the Hours,
                        // Minutes and Seconds components, each pluralised unless it is exactly 1.
                        // For 90061 seconds (86400 + 3600 + 60 + 1) this gives "1 day, 1 hour, 1
                        // minute, 1 second."; for 3725 seconds it gives "0 days, 1 hour, 2
                        // minutes, 5 seconds.".
                        profileInfo.Add(String.Format("{0} day{4}, {1} hour{5}, {2} minute{6}, {3} second{7}.", (int)span.TotalDays, span.Hours, span.Minutes, span.Seconds, (int)span.TotalDays == 1 ? String.Empty : "s", span.Hours == 1 ? String.Empty : "s", span.Minutes == 1 ? String.Empty : "s", span.Seconds == 1 ? String.Empty : "s"));
                    } 
                    else
                    {
                        profileInfo.Add(e.Profile[key]);
                    }
                }
                else
                {
                    profileInfo.Add(e.Profile[key]);
                }
            }
            foreach (String info in profileInfo)
            {
                // MessageBox.Show blocks until each box is closed, so the loop shows the fields
                // strictly in sequence.
                System.Windows.Forms.MessageBox.Show(info);
            }
        }

        /// <summary>
        /// Writes a fixed green status line. The event arguments are not shown, and the tab icon is
        /// not changed.
        /// </summary>
        private void AccountCreated(object sender, BNSharp.AccountCreationEventArgs e)
        {
            // Shared pattern for chat handlers: CurrentTabKey is called, its return value unused,
            // right before BotKey is compared with Manager.TabKey. On a match, the line goes to
            // InvokeScript with the script name looked up by checkSetting("chatevent"), a slot
            // that elsewhere takes literal names such as "addUser", and the same markup also goes
            // to AddChat. For any other tab it only goes to AddChat.
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Account Created</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Account Created</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Account Created</span></div>");
            }
        }

        /// <summary>
        /// Shows the failure reason in yellow between red brackets. After writing the line, it sets
        /// the tab icon with 1, the same value ClientCheckFailed and Disconnected pass.
        /// </summary>
        private void AccountCreationFailed(object sender, BNSharp.AccountCreationFailedEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Account Creation Failed (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">)</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Account Creation Failed (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">)</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Account Creation Failed (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">)</span></div>");
            }
            Program.Window.TabIcon(1, this.BotKey);
        }

        public void ChannelDidNotExist(object sender, BNSharp.ServerChatEventArgs e)
        {
        }

        public void ChannelListReceived(object sender, BNSharp.ChannelListEventArgs e)
        {

        }

        /// <summary>
        /// Writes a fixed red line; nothing from the event args is shown, and the current channel
        /// and user count stay as they were.
        /// </summary>
        public void ChannelWasFull(object sender, BNSharp.ServerChatEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Channel is full.</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Channel is full.</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Channel is full.</span></div>");
            }
        }

        /// <summary>
        /// Same fixed-line handling as ChannelWasFull, with its own text and no tab icon change.
        /// </summary>
        public void ChannelWasRestricted(object sender, BNSharp.ServerChatEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Channel is restricted.</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Channel is restricted.</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Channel is restricted.</span></div>");
            }
        }

        /// <summary>
        /// Shows e.Reason in yellow between red brackets, then sets the tab icon with 1 after the
        /// line is written.
        /// </summary>
        private void ClientCheckFailed(object sender, BNSharp.ClientCheckFailedEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Client Check Failed. (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">)</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Client Check Failed. (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">)</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Client Check Failed. (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">)</span></div>");
            }
            Program.Window.TabIcon(1, this.BotKey);
        }

        /// <summary>
        /// Writes a green status line only and leaves the tab icon alone.
        /// </summary>
        private void ClientCheckPassed(object sender, EventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Client Check Passed</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Client Check Passed</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Client Check Passed</span></div>");
            }
        }

        /// <summary>
        /// Writes a green line, then sets the tab icon with 0; no other handler here passes 0.
        /// </summary>
        private void Connected(object sender, EventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Connected</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Connected</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Connected</span></div>");
            }
            Program.Window.TabIcon(0, this.BotKey);
        }

        /// <summary>
        /// ClearChannel runs before the status line is written. ChannelUsers and CurrentChannel
        /// keep their old values until the next JoinedChannel resets them, and the tab icon is then
        /// set with 1.
        /// </summary>
        private void Disconnected(object sender, EventArgs e)
        {
            Program.Window.ClearChannel(this.BotKey);
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Disconnected</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Disconnected</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] Disconnected</span></div>");
            }
            Program.Window.TabIcon(1, this.BotKey);
        }

        /// <summary>
        /// After the status line, joins BotHome by sending "/j " plus its name through SendMessage.
        /// The command therefore passes through Commands.ProcessCommand and is dropped silently if
        /// the client is not connected or anything throws. A null BotHome still yields the text "/j
        /// ".
        /// </summary>
        private void EnteredChat(object sender, BNSharp.EnteredChatEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Entered Chat</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Entered Chat</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Entered Chat</span></div>");
            }
            this.SendMessage("/j " + this.BotHome);
        }

        /// <summary>
        /// Shows e.Reason in yellow between red brackets, followed by e.Error in red, in the usual
        /// two-path pattern.
        /// </summary>
        private void Error(object sender, BNSharp.ErrorEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">Error: (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">) " + e.Error + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">Error: (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">) " + e.Error + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">Error: (</span><span class=\"yellow\">" + e.Reason + "</span><span class=\"red\">) " + e.Error + "</span></div>");
            }
        }

        /// <summary>
        /// Shows e.EventName in yellow, then e.Exception, which string concatenation turns into
        /// text through its ToString.
        /// </summary>
        private void EventExceptionThrown(object sender, BNSharp.EventExceptionEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">Event Exception Thrown: (</span><span class=\"yellow\">" + e.EventName + "</span><span class=\"red\">) " + e.Exception + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">Event Exception Thrown: (</span><span class=\"yellow\">" + e.EventName + "</span><span class=\"red\">) " + e.Exception + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">Event Exception Thrown: (</span><span class=\"yellow\">" + e.EventName + "</span><span class=\"red\">) " + e.Exception + "</span></div>");
            }
        }

        /// <summary>
        /// Uses e.Information, passed through Helper.ConvertHTML and shown in yellow;
        /// InformationReceived below does the same with e.Text.
        /// </summary>
        private void Information(object sender, BNSharp.InformationEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"yellow\">" + Helper.ConvertHTML(e.Information) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"yellow\">" + Helper.ConvertHTML(e.Information) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"yellow\">" + Helper.ConvertHTML(e.Information) + "</span></div>");
            }
        }

        private void InformationReceived(object sender, BNSharp.ServerChatEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"yellow\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"yellow\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"yellow\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
            }
        }

        /// <summary>
        /// ClearChannel runs first. The count is reset to 0 here and not in UserShown, so every
        /// UserShown or UserJoined after this adds to a fresh total. CurrentChannel takes the raw
        /// e.Text, while the chat line shows the ConvertHTML form of it.
        /// </summary>
        private void JoinedChannel(object sender, BNSharp.ServerChatEventArgs e)
        {
            Program.Window.ClearChannel(this.BotKey);
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-joined-channel-message\">Joined Channel: </span><span id=\"color-joined-channel-name\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-joined-channel-message\">Joined Channel: </span><span id=\"color-joined-channel-name\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-joined-channel-message\">Joined Channel: </span><span id=\"color-joined-channel-name\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
            }
            this.ChannelUsers = 0;
            this.CurrentChannel = e.Text;
        }

        /// <summary>
        /// Any failed login leads straight to an account creation attempt with the client's current
        /// settings, whatever the reason in e. No failure line is written here; any resulting
        /// AccountCreated or AccountCreationFailed event is shown by the handlers above.
        /// </summary>
        private void LoginFailed(object sender, BNSharp.LoginFailedEventArgs e)
        {
            client.CreateAccount();
        }

        /// <summary>
        /// Writes a green status line only; the join itself comes later from EnteredChat.
        /// </summary>
        private void LoginSucceeded(object sender, EventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Login Successful</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Login Successful</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"green\">[BNET] Login Successful</span></div>");
            }
        }

        /// <summary>
        /// Echoes a line this bot sent, with the name between « and » (the &amp;laquo; and
        /// &amp;raquo; entities). The text goes through ConvertHTML first and ConvertUrlsToLinks
        /// second, so link building works on the converted text. Unlike received chat, it never
        /// changes the tab icon.
        /// </summary>
        private void MessageSent(object sender, BNSharp.ChatMessageEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-self-talk\">&laquo;" + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-text-self-talk\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-self-talk\">&laquo;" + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-text-self-talk\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-self-talk\">&laquo;" + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-text-self-talk\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
            }
        }

        /// <summary>
        /// Shows the broadcast text in gray after ConvertHTML, with no prefix and no tab icon
        /// change.
        /// </summary>
        private void ServerBroadcast(object sender, BNSharp.ServerChatEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"gray\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"gray\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"gray\">" + Helper.ConvertHTML(e.Text) + "</span></div>");
            }
        }

        /// <summary>
        /// Shows the server's error text in red after a "[BNET] " prefix, without touching the tab
        /// icon or channel state.
        /// </summary>
        private void ServerErrorReceived(object sender, BNSharp.ServerChatEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] " + Helper.ConvertHTML(e.Text) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] " + Helper.ConvertHTML(e.Text) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span class=\"red\">[BNET] " + Helper.ConvertHTML(e.Text) + "</span></div>");
            }
        }

        /// <summary>
        /// Shows the whole emote as "name text" inside one « » pair. The tab icon is set with 2
        /// only when another tab is current, and the second comparison at the end does not call
        /// CurrentTabKey again.
        /// </summary>
        private void UserEmoted(object sender, BNSharp.ChatMessageEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-emote\">&laquo;" + Helper.ConvertHTML(e.Username) + " " + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "&raquo;</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-emote\">&laquo;" + Helper.ConvertHTML(e.Username) + " " + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "&raquo;</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-emote\">&laquo;" + Helper.ConvertHTML(e.Username) + " " + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "&raquo;</span></div>");
            }
            if(this.BotKey != Manager.TabKey)
            {
                Program.Window.TabIcon(2, this.BotKey);
            }
        }

        /// <summary>
        /// Acts only when the new flags include ChannelOperator; any other flag change, including
        /// losing operator status, leaves the list untouched. The user's row moves to operator form
        /// in three steps. First, the stored operator row built from current values is removed.
        /// Second, any stored user row with the same id is removed. Third, the operator row is
        /// passed to AddUser, tagged "opfirst" on the current tab and "op" otherwise.
        /// </summary>
        private void UserFlagsChanged(object sender, BNSharp.UserEventArgs e)
        {
            Program.Window.CurrentTabKey();
            // The mask test is true whenever the ChannelOperator bit is set, whatever other flags
            // are present alongside it.
            if ((e.User.Flags & BNSharp.UserFlags.ChannelOperator) == BNSharp.UserFlags.ChannelOperator)
            {
                if (this.BotKey == Manager.TabKey)
                {
                    // On the page, the old row is removed before addOperator inserts the new one.
                    // removeUser takes the ConvertForID form of the name, without the "user-"
                    // prefix or HtmlEncode.
                    Program.Window.InvokeScript(this.BotKey, "removeUser", Helper.ConvertForID(e.User.Username));
                    // List.Remove drops at most one exactly equal row, and only if the clan tag
                    // and ping are still what they were when the row was stored; otherwise nothing
                    // is removed.
                    this.OpHTML.Remove("<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                    this.UserHTML.RemoveAll(row => row.StartsWith("<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\">")); // the row as UserShown or UserJoined added it, whatever its icon
                    Program.Window.InvokeScript(this.BotKey, "addOperator", "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "opfirst");
                }
                else
                {
                    this.OpHTML.Remove("<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                    this.UserHTML.RemoveAll(row => row.StartsWith("<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\">")); // the row as UserShown or UserJoined added it, whatever its icon
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "op");
                }
            }
        }

        /// <summary>
        /// Builds a product-specific join message, picks an icon, counts the user and adds a row to
        /// the list. msg stays empty for product codes outside the three case groups, so the join
        /// line then shows only the name.
        /// </summary>
        private void UserJoined(object sender, BNSharp.UserEventArgs e)
        {
            string msg = "";
            // The icon file defaults to the lowercase product code: "W3XP" becomes "w3xp" and the
            // row points at ..\css\images\icons\w3xp.bmp.
            string icon = e.User.Stats.Product.ProductCode.ToLower();
            switch (e.User.Stats.Product.ProductCode)
            {
                case "DRTL":
                case "DSHR":
                case "SSHR":
                case "STAR":
                case "SEXP":
                case "JSTR":
                case "W2BN":
                    BNSharp.BattleNet.Stats.StarcraftStats star = e.User.Stats as BNSharp.BattleNet.Stats.StarcraftStats;
                    if (star != null)
                    {
                        // Pluralised unless Wins is exactly 1: 1 gives "with 1 win.", while 0 or 5
                        // give "wins".
                        msg = string.Format(" has joined the channel using {0} with {1} win{2}.", star.Product.Name, star.Wins, (star.Wins != 1 ? "s" : string.Empty));
                        // A win-based icon from Manager.GetClientIcon replaces the product icon
                        // only when the user's product matches the bot's own Client setting. Both
                        // STAR and SEXP users use the "star" base here, and UserLeft repeats the
                        // same choices so its removal string matches.
                        if (icon == "star" && this.client.Settings.Client == "STAR")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "star");
                        }
                        else if (icon == "sexp" && this.client.Settings.Client == "SEXP")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "star");
                        }
                        else if (icon == "w2bn" && this.client.Settings.Client == "W2BN")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "w2bn");
                        }
                    }
                    else
                    {
                        // Falls back to the product name alone when the stats object is not
                        // StarcraftStats.
                        msg = string.Format(" has joined the channel using {0}.", e.User.Stats.Product.Name);
                    }
                    break;
                case "D2DV":
                case "D2XP":
                    BNSharp.BattleNet.Stats.Diablo2Stats d2 = e.User.Stats as BNSharp.BattleNet.Stats.Diablo2Stats;
                    if (d2 != null)
                    {
                        StringBuilder theMessage = new StringBuilder();
                        theMessage.Append(" has joined the channel using ");
                        theMessage.Append(d2.Product.Name);
                        // Only realm characters get character details. For a level 80 hardcore,
                        // non-ladder expansion character, the text reads ", a level 80 hardcore
                        // Expansion " followed by the class and a period. The trailing space in "
                        // Expansion " and " Classic " is what separates the class.
                        if (d2.IsRealmCharacter)
                        {
                            theMessage.Append(" as ");
                            theMessage.Append(d2.CharacterName);
                            theMessage.AppendFormat(", a level {0}", d2.Level);
                            if (d2.IsHardcoreCharacter)
                                theMessage.Append(" hardcore");
                            if (d2.IsLadderCharacter)
                                theMessage.Append(" ladder");
                            if (d2.IsExpansionCharacter)
                                theMessage.Append(" Expansion ");
                            else
                                theMessage.Append(" Classic ");
                            theMessage.Append(d2.CharacterClass);
                            theMessage.Append(".");
                            msg = theMessage.ToString();
                        }
                        else
                        {
							msg = string.Format(" has joined the channel using {0}.", e.User.Stats.Product.Name);
                        }
                    }
                    else
                    {
                        msg = string.Format(" has joined the channel using {0}.", e.User.Stats.Product.Name);
                    }
                    break;
                case "WAR3":
                case "W3XP":
                    BNSharp.BattleNet.Stats.Warcraft3Stats war = e.User.Stats as BNSharp.BattleNet.Stats.Warcraft3Stats;
                    if (war != null)
                    {
                        // The clan clause appears only when ClanTag is non-empty; level, IconRace
                        // and IconTier are formatted with their default ToString.
                        if (String.IsNullOrEmpty(war.ClanTag))
                        {
                            msg = String.Format(" has joined the channel using {0}, a level {1} {2} {3}.", war.Product.Name, war.Level, war.IconRace, war.IconTier);
                        }
                        else
                        {
                            msg = String.Format(" has joined the channel using {0}, representing Clan {1}, a level {2} {3} {4}.", war.Product.Name, war.ClanTag, war.Level, war.IconRace, war.IconTier);
                        }
                    }
                    else
                    {
                        msg = string.Format(" has joined the channel using {0}.", e.User.Stats.Product.Name);
                    }
                    break;
            }
            // The count rises even when another tab is current, so ChannelName receives the
            // running total whenever this tab is shown.
            this.ChannelUsers += 1;
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.ChannelName(this.BotKey, this.CurrentChannel, this.ChannelUsers);
                if (this.ShowJoinLeave)
                {
                    // Written only when ShowJoinLeave is on. msg goes through Encode, while the
                    // username goes through Helper.ConvertHTML.
                    Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-join\">" + Helper.ConvertHTML(e.User.Username) + "</span> <span id=\"color-joined-channel\">" + Encode(msg) + "</span></div>");
                    Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-join\">" + Helper.ConvertHTML(e.User.Username) + "</span> <span id=\"color-joined-channel\">" + Encode(msg) + "</span></div>");
                }
                // Operators get the oper.bmp icon instead of the computed one and go through
                // addOperator and "op"; everyone else goes through addUser and "user". The row id
                // is "user-" plus the encoded ConvertForID form of the name, which later removals
                // rebuild.
                if ((e.User.Flags & BNSharp.UserFlags.ChannelOperator) == BNSharp.UserFlags.ChannelOperator)
                {
                    Program.Window.InvokeScript(this.BotKey, "addOperator", "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "op");
                }
                else
                {
                    Program.Window.InvokeScript(this.BotKey, "addUser", "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\" + Encode(icon) + ".bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\" + Encode(icon) + ".bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "user");
                }
            }
            else
            {
                if (this.ShowJoinLeave)
                {
                    Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-join\">" + Helper.ConvertHTML(e.User.Username) + "</span> <span id=\"color-joined-channel\">" + Encode(msg) + "</span></div>");
                }
                if ((e.User.Flags & BNSharp.UserFlags.ChannelOperator) == BNSharp.UserFlags.ChannelOperator)
                {
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "op");
                }
                else
                {
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\" + Encode(icon) + ".bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "user");
                }
            }
            // For joins on other tabs, the tab icon is set with 2 only when join/leave lines are
            // shown.
            if (this.BotKey != Manager.TabKey)
            {
                if (this.ShowJoinLeave)
                {
                    Program.Window.TabIcon(2, this.BotKey);
                }
            }
        }

        /// <summary>
        /// Decrements the count and rebuilds the exact row string the user was listed with, then
        /// removes it from OpHTML or UserHTML. Which list is searched depends on the flags at leave
        /// time. The stored row is found only if name, clan tag, ping and icon all match; otherwise
        /// Remove returns false and the list keeps the row.
        /// </summary>
        private void UserLeft(object sender, BNSharp.UserEventArgs e)
        {
            this.ChannelUsers -= 1;
            string icon = e.User.Stats.Product.ProductCode.ToLower();
            switch (e.User.Stats.Product.ProductCode)
            {
                case "DRTL":
                case "DSHR":
                case "SSHR":
                case "STAR":
                case "SEXP":
                case "JSTR":
                case "W2BN":
                    BNSharp.BattleNet.Stats.StarcraftStats star = e.User.Stats as BNSharp.BattleNet.Stats.StarcraftStats;
                    if (star != null)
                    {
                        // Same icon choice as UserJoined ("star" base for STAR and SEXP, "w2bn"
                        // for W2BN), needed because the removal compares whole strings.
                        if (icon == "star" && this.client.Settings.Client == "STAR")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "star");
                        }
                        else if (icon == "sexp" && this.client.Settings.Client == "SEXP")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "star");
                        }
                        else if (icon == "w2bn" && this.client.Settings.Client == "W2BN")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "w2bn");
                        }
                    }
                    break;
            }
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.ChannelName(this.BotKey, this.CurrentChannel, this.ChannelUsers);
                if ((e.User.Flags & BNSharp.UserFlags.ChannelOperator) == BNSharp.UserFlags.ChannelOperator)
                {
                    this.OpHTML.Remove("<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                }
                else
                {
                    this.UserHTML.Remove("<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\" + Encode(icon) + ".bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                }
                if (this.ShowJoinLeave)
                {
                    Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-leave\">" + Helper.ConvertHTML(e.User.Username) + "</span> <span id=\"color-left-channel\">has left the channel.</span></div>");
                    Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-leave\">" + Helper.ConvertHTML(e.User.Username) + "</span> <span id=\"color-left-channel\">has left the channel.</span></div>");
                }
                // The page removal is by id, so it works whatever the row's icon or ping; it runs
                // only for the current tab.
                Program.Window.InvokeScript(this.BotKey, "removeUser", Helper.ConvertForID(e.User.Username));
            }
            else
            {
                // For other tabs, only the stored lists and the optional leave line change; no
                // page script runs.
                if ((e.User.Flags & BNSharp.UserFlags.ChannelOperator) == BNSharp.UserFlags.ChannelOperator)
                {
                    this.OpHTML.Remove("<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                }
                else
                {
                    this.UserHTML.Remove("<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\" + Encode(icon) + ".bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                }
                if (this.ShowJoinLeave)
                {
                    Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-username-leave\">" + Helper.ConvertHTML(e.User.Username) + "</span> <span id=\"color-left-channel\">has left the channel.</span></div>");
                }
            }
            if (this.BotKey != Manager.TabKey)
            {
                if (this.ShowJoinLeave)
                {
                    Program.Window.TabIcon(2, this.BotKey);
                }
            }
        }

        /// <summary>
        /// Handles users already present in a channel as they are listed: counts each one and adds
        /// a row, but writes no chat line and never changes the tab icon. Operators are tagged
        /// "opfirst" on the current tab and "op" otherwise.
        /// </summary>
        private void UserShown(object sender, BNSharp.UserEventArgs e)
        {
            this.ChannelUsers += 1;
            string icon = e.User.Stats.Product.ProductCode.ToLower();
            switch (e.User.Stats.Product.ProductCode)
            {
                case "DRTL":
                case "DSHR":
                case "SSHR":
                case "STAR":
                case "SEXP":
                case "JSTR":
                case "W2BN":
                    BNSharp.BattleNet.Stats.StarcraftStats star = e.User.Stats as BNSharp.BattleNet.Stats.StarcraftStats;
                    if (star != null)
                    {
                        // Here the win-based icon for both STAR and SEXP users uses the "sexp"
                        // base, and W2BN uses "w2bn".
                        if (icon == "star" && this.client.Settings.Client == "STAR")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "sexp");
                        }
                        else if (icon == "sexp" && this.client.Settings.Client == "SEXP")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "sexp");
                        }
                        else if (icon == "w2bn" && this.client.Settings.Client == "W2BN")
                        {
                            icon = Manager.GetClientIcon(star.Wins, "w2bn");
                        }
                    }
                    break;
            }
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.ChannelName(this.BotKey, this.CurrentChannel, this.ChannelUsers);
                if ((e.User.Flags & BNSharp.UserFlags.ChannelOperator) == BNSharp.UserFlags.ChannelOperator)
                {
                    Program.Window.InvokeScript(this.BotKey, "addOperator", "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "opfirst");
                }
                else
                {
                    Program.Window.InvokeScript(this.BotKey, "addUser", "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\" + Encode(icon) + ".bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>");
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\" + Encode(icon) + ".bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "user");
                }
            }
            else
            {
                if ((e.User.Flags & BNSharp.UserFlags.ChannelOperator) == BNSharp.UserFlags.ChannelOperator)
                {
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\oper.bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "op");
                }
                else
                {
                    Program.Window.AddUser(this.ID, "<tr id=\"user-" + Encode(Helper.ConvertForID(e.User.Username)) + "\"><td width=\"2%\"><img src=\"..\\css\\images\\icons\\" + Encode(icon) + ".bmp\" /></td><td id=\"username-channel\" width=\"80%\">" + Encode(e.User.Username) + "</td><td id=\"clantag\" width=\"9%\">" + Encode(Helper.ParseStatstring(e.User.Stats.Product.ProductCode, e.User.Stats.LiteralText, "ClanTag")) + "</td><td id=\"" + Helper.FormatPing(e.User.Ping) + "\" width=\"9%\">" + e.User.Ping + "</td></tr>", "user");
                }
            }
        }

        /// <summary>
        /// The page copy wraps the timestamp and name in a span with class "nowrap", while the copy
        /// passed to AddChat does not. The text goes through ConvertHTML and then
        /// ConvertUrlsToLinks, and chat from any user sets the tab icon with 2 when another tab is
        /// current.
        /// </summary>
        private void UserSpoke(object sender, BNSharp.ChatMessageEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span class=\"nowrap\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"username-normal-chat\">&laquo;" + Helper.ConvertHTML(e.Username) + "&raquo;</span></span><span id=\"color-normal-chat\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"username-normal-chat\">&laquo;" + Helper.ConvertHTML(e.Username) + "&raquo;</span><span id=\"color-normal-chat\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"username-normal-chat\">&laquo;" + Helper.ConvertHTML(e.Username) + "&raquo;</span><span id=\"color-normal-chat\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
            }
            if (this.BotKey != Manager.TabKey)
            {
                Program.Window.TabIcon(2, this.BotKey);
            }
        }

        private void WardenUnhandled(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows an incoming whisper with a "From: " prefix inside « »; sets the tab icon with 2
        /// when another tab is current.
        /// </summary>
        private void WhisperReceived(object sender, BNSharp.ChatMessageEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-whisper-from\">&laquo;From: " + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-whisper-text\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-whisper-from\">&laquo;From: " + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-whisper-text\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-whisper-from\">&laquo;From: " + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-whisper-text\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
            }
            if (this.BotKey != Manager.TabKey)
            {
                Program.Window.TabIcon(2, this.BotKey);
            }
        }

        /// <summary>
        /// Echoes an outgoing whisper with a "To: " prefix; unlike received whispers, it leaves the
        /// tab icon unchanged.
        /// </summary>
        private void WhisperSent(object sender, BNSharp.ChatMessageEventArgs e)
        {
            Program.Window.CurrentTabKey();
            if (this.BotKey == Manager.TabKey)
            {
                Program.Window.InvokeScript(this.BotKey, Program.Window.checkSetting("chatevent"), "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-whisper-to\">&laquo;To: " + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-whisper-text\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-whisper-to\">&laquo;To: " + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-whisper-text\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
            }
            else
            {
                Program.Window.AddChat(this.BotKey, "<div id=\"chattext\"><span id=\"timestamp\">" + Helper.TimeStamp("h:mm:ss tt") + "</span><span id=\"color-whisper-to\">&laquo;To: " + Helper.ConvertHTML(e.Username) + "&raquo;</span> <span id=\"color-whisper-text\">" + Helper.ConvertUrlsToLinks(Helper.ConvertHTML(e.Text)) + "</span></div>");
            }
        }

    }
}
