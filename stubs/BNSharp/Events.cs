// Stand-in for the BNSharp client library: the events a connection raises and their arguments.
using System;
using BNSharp.BattleNet;
using BNSharp.BattleNet.Stats;

namespace BNSharp
{
    public delegate void AccountCreationEventHandler(object sender, AccountCreationEventArgs e);
    public delegate void AccountCreationFailedEventHandler(object sender, AccountCreationFailedEventArgs e);
    public delegate void ServerChatEventHandler(object sender, ServerChatEventArgs e);
    public delegate void ChannelListEventHandler(object sender, ChannelListEventArgs e);
    public delegate void ClientCheckFailedEventHandler(object sender, ClientCheckFailedEventArgs e);
    public delegate void EnteredChatEventHandler(object sender, EnteredChatEventArgs e);
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
    public delegate void EventExceptionEventHandler(object sender, EventExceptionEventArgs e);
    public delegate void InformationEventHandler(object sender, InformationEventArgs e);
    public delegate void LoginFailedEventHandler(object sender, LoginFailedEventArgs e);
    public delegate void ChatMessageEventHandler(object sender, ChatMessageEventArgs e);
    public delegate void UserEventHandler(object sender, UserEventArgs e);

    public class AccountCreationEventArgs : EventArgs
    {
    }

    public class AccountCreationFailedEventArgs : EventArgs
    {
        public AccountCreationFailedEventArgs(string reason) { Reason = reason; }
        public string Reason { get; private set; }
    }

    public class ServerChatEventArgs : EventArgs
    {
        public ServerChatEventArgs(string text) { Text = text; }
        public string Text { get; private set; }
    }

    public class ChannelListEventArgs : EventArgs
    {
    }

    public class ClientCheckFailedEventArgs : EventArgs
    {
        public ClientCheckFailedEventArgs(string reason) { Reason = reason; }
        public string Reason { get; private set; }
    }

    public class EnteredChatEventArgs : EventArgs
    {
    }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string reason, string error) { Reason = reason; Error = error; }
        public string Reason { get; private set; }
        public string Error { get; private set; }
    }

    public class EventExceptionEventArgs : EventArgs
    {
        public EventExceptionEventArgs(string eventName, Exception exception) { EventName = eventName; Exception = exception; }
        public string EventName { get; private set; }
        public Exception Exception { get; private set; }
    }

    public class InformationEventArgs : EventArgs
    {
        public InformationEventArgs(string information) { Information = information; }
        public string Information { get; private set; }
    }

    /// <summary>
    /// Carries no data in this stub, whereas BN#'s LoginFailedEventArgs reports why the logon
    /// failed.
    /// </summary>
    public class LoginFailedEventArgs : EventArgs
    {
    }

    public class ChatMessageEventArgs : EventArgs
    {
        public ChatMessageEventArgs(string username, string text) { Username = username; Text = text; }
        public string Username { get; private set; }
        public string Text { get; private set; }
    }

    public class ChatUser
    {
        public ChatUser(string username, UserFlags flags, int ping, UserStats stats)
        {
            Username = username;
            Flags = flags;
            Ping = ping;
            Stats = stats;
        }
        public string Username { get; private set; }
        public UserFlags Flags { get; private set; }
        public int Ping { get; private set; }
        public UserStats Stats { get; private set; }
    }

    public class UserEventArgs : EventArgs
    {
        public UserEventArgs(ChatUser user) { User = user; }
        public ChatUser User { get; private set; }
    }
}
