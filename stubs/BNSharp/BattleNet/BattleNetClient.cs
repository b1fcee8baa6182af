// Stand-in for the BNSharp client library: a Battle.net chat client that speaks the plain line
// protocol of stubs/bnet-server (tab-separated fields, one message a line) and raises BN#'s events
// on its own reader thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BNSharp.BattleNet.Stats;

namespace BNSharp.BattleNet
{
    public class BattleNetClient
    {
        private readonly IBattleNetSettings settings;
        private readonly List<UserProfileRequest> profileRequests = new List<UserProfileRequest>();
        private readonly object sync = new object();
        private TcpClient tcp;
        private StreamWriter writer;
        private bool connected;

        public BattleNetClient(IBattleNetSettings settings)
        {
            this.settings = settings;
        }

        public IBattleNetSettings Settings { get { return settings; } }

        public bool IsConnected { get { return connected; } }

        public event AccountCreationEventHandler AccountCreated;
        public event AccountCreationFailedEventHandler AccountCreationFailed;
        public event ServerChatEventHandler ChannelDidNotExist;
        /// <summary>
        /// ChannelListReceived and ChannelDidNotExist are declared but never raised by this stub,
        /// since Dispatch has no case for them, whereas BN# raises them from the server's replies.
        /// </summary>
        public event ChannelListEventHandler ChannelListReceived;
        public event ServerChatEventHandler ChannelWasFull;
        public event ServerChatEventHandler ChannelWasRestricted;
        public event ClientCheckFailedEventHandler ClientCheckFailed;
        public event EventHandler ClientCheckPassed;
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EnteredChatEventHandler EnteredChat;
        public event ErrorEventHandler Error;
        public event EventExceptionEventHandler EventExceptionThrown;
        public event InformationEventHandler Information;
        public event ServerChatEventHandler InformationReceived;
        public event ServerChatEventHandler JoinedChannel;
        public event LoginFailedEventHandler LoginFailed;
        public event EventHandler LoginSucceeded;
        public event ChatMessageEventHandler MessageSent;
        public event ServerChatEventHandler ServerBroadcast;
        public event ServerChatEventHandler ServerErrorReceived;
        public event ChatMessageEventHandler UserEmoted;
        public event UserEventHandler UserFlagsChanged;
        public event UserEventHandler UserJoined;
        public event UserEventHandler UserLeft;
        public event UserEventHandler UserShown;
        public event ChatMessageEventHandler UserSpoke;
        public event ChatMessageEventHandler WhisperReceived;
        public event ChatMessageEventHandler WhisperSent;
        public event UserProfileEventHandler UserProfileReceived;

        /// <summary>Connects on a thread of its own, which then reads until the link closes.</summary>
        public void Connect()
        {
            Thread reader = new Thread(Run);
            reader.IsBackground = true;
            reader.Start();
        }

        public void Close()
        {
            if (Drop())
            {
                Raise("Disconnected", () => Disconnected?.Invoke(this, EventArgs.Empty));
            }
        }

        public void SendMessage(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Send("CHAT", text);
            }
        }

        public void CreateAccount()
        {
            Send("CREATE", settings.Username, settings.Password);
        }

        public void RequestUserProfile(string username, UserProfileRequest request)
        {
            lock (profileRequests)
            {
                profileRequests.Add(request);
            }
            Send("PROFILE", username);
        }

        private void Run()
        {
            string server = settings.Server;
            int port = settings.Port;
            Raise("Information", () => Information?.Invoke(this, new InformationEventArgs("Connecting to " + server + ":" + port + "...")));
            TcpClient client = new TcpClient();
            StreamReader reader;
            try
            {
                client.Connect(server, port);
                reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                lock (sync)
                {
                    tcp = client;
                    writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
                    writer.NewLine = "\n";
                    writer.AutoFlush = true;
                    connected = true;
                }
            }
            catch (Exception ex)
            {
                client.Close();
                Raise("Error", () => Error?.Invoke(this, new ErrorEventArgs("Connection failed", ex.Message)));
                return;
            }
            Raise("Connected", () => Connected?.Invoke(this, EventArgs.Empty));
            Send("AUTH", settings.Client, settings.VersionByte.ToString(), settings.CdKey1, settings.CdKey2, settings.CdKeyOwner);
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Dispatch(line.Split('\t'));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            if (tcp == client && Drop())
            {
                Raise("Disconnected", () => Disconnected?.Invoke(this, EventArgs.Empty));
            }
        }

        private void Dispatch(string[] f)
        {
            switch (f[0])
            {
                case "PING":
                    Send("PONG", f[1]);
                    break;
                case "AUTHOK":
                    Raise("ClientCheckPassed", () => ClientCheckPassed?.Invoke(this, EventArgs.Empty));
                    Send("LOGON", settings.Username, settings.Password);
                    break;
                case "AUTHFAIL":
                    Raise("ClientCheckFailed", () => ClientCheckFailed?.Invoke(this, new ClientCheckFailedEventArgs(f[1])));
                    break;
                case "LOGONOK":
                    Raise("LoginSucceeded", () => LoginSucceeded?.Invoke(this, EventArgs.Empty));
                    Send("ENTERCHAT");
                    break;
                case "LOGONFAIL":
                    Raise("LoginFailed", () => LoginFailed?.Invoke(this, new LoginFailedEventArgs()));
                    break;
                case "CREATEOK":
                    Raise("AccountCreated", () => AccountCreated?.Invoke(this, new AccountCreationEventArgs()));
                    Send("LOGON", settings.Username, settings.Password);
                    break;
                case "CREATEFAIL":
                    Raise("AccountCreationFailed", () => AccountCreationFailed?.Invoke(this, new AccountCreationFailedEventArgs(f[1])));
                    break;
                case "ENTER":
                    Raise("EnteredChat", () => EnteredChat?.Invoke(this, new EnteredChatEventArgs()));
                    break;
                case "CHANNEL":
                    Raise("JoinedChannel", () => JoinedChannel?.Invoke(this, new ServerChatEventArgs(f[1])));
                    break;
                case "USER":
                    UserEventArgs user = new UserEventArgs(new ChatUser(f[2], (UserFlags)int.Parse(f[3]), int.Parse(f[4]), UserStats.Parse(f[5])));
                    switch (f[1])
                    {
                        case "SHOW": Raise("UserShown", () => UserShown?.Invoke(this, user)); break;
                        case "JOIN": Raise("UserJoined", () => UserJoined?.Invoke(this, user)); break;
                        case "LEAVE": Raise("UserLeft", () => UserLeft?.Invoke(this, user)); break;
                        case "FLAGS": Raise("UserFlagsChanged", () => UserFlagsChanged?.Invoke(this, user)); break;
                    }
                    break;
                case "TALK":
                    ChatMessageEventArgs talk = new ChatMessageEventArgs(f[2], f[3]);
                    switch (f[1])
                    {
                        case "SPOKE": Raise("UserSpoke", () => UserSpoke?.Invoke(this, talk)); break;
                        case "SENT": Raise("MessageSent", () => MessageSent?.Invoke(this, talk)); break;
                        case "EMOTE": Raise("UserEmoted", () => UserEmoted?.Invoke(this, talk)); break;
                        case "WHISPERFROM": Raise("WhisperReceived", () => WhisperReceived?.Invoke(this, talk)); break;
                        case "WHISPERTO": Raise("WhisperSent", () => WhisperSent?.Invoke(this, talk)); break;
                    }
                    break;
                case "INFO":
                    Raise("InformationReceived", () => InformationReceived?.Invoke(this, new ServerChatEventArgs(f[1])));
                    break;
                case "ERROR":
                    Raise("ServerErrorReceived", () => ServerErrorReceived?.Invoke(this, new ServerChatEventArgs(f[1])));
                    break;
                case "BROADCAST":
                    Raise("ServerBroadcast", () => ServerBroadcast?.Invoke(this, new ServerChatEventArgs(f[1])));
                    break;
                case "FULL":
                    Raise("ChannelWasFull", () => ChannelWasFull?.Invoke(this, new ServerChatEventArgs(f[1])));
                    break;
                case "RESTRICTED":
                    Raise("ChannelWasRestricted", () => ChannelWasRestricted?.Invoke(this, new ServerChatEventArgs(f[1])));
                    break;
                case "PROFILE":
                    UserProfileRequest request = TakeProfileRequest(f[1]);
                    if (request != null)
                    {
                        request[UserProfileKey.Sex] = f[2];
                        request[UserProfileKey.Location] = f[3];
                        request[UserProfileKey.Description] = f[4];
                        request[UserProfileKey.AccountCreated] = f[5];
                        request[UserProfileKey.LastLogon] = f[6];
                        request[UserProfileKey.LastLogoff] = f[7];
                        request[UserProfileKey.TotalTimeLogged] = f[8];
                        Raise("UserProfileReceived", () => UserProfileReceived?.Invoke(this, new UserProfileEventArgs(request)));
                    }
                    break;
            }
        }

        private UserProfileRequest TakeProfileRequest(string username)
        {
            lock (profileRequests)
            {
                UserProfileRequest request = profileRequests.Find(r => string.Equals(r.Username, username, StringComparison.OrdinalIgnoreCase));
                profileRequests.Remove(request);
                return request;
            }
        }

        private void Send(params string[] fields)
        {
            lock (sync)
            {
                if (!connected)
                {
                    return;
                }
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i] = (fields[i] ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
                }
                try
                {
                    writer.WriteLine(string.Join("\t", fields));
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>Closes the link; true for the one caller that found it open.</summary>
        private bool Drop()
        {
            lock (sync)
            {
                if (!connected)
                {
                    return false;
                }
                connected = false;
                tcp.Close();
                return true;
            }
        }

        private void Raise(string eventName, Action raise)
        {
            try
            {
                raise();
            }
            catch (Exception ex)
            {
                try
                {
                    EventExceptionThrown?.Invoke(this, new EventExceptionEventArgs(eventName, ex));
                }
                catch (Exception)
                {
                    // the reader thread goes on whatever a handler does
                }
            }
        }
    }
}
