// Stand-in for the BNSharp client library: the settings a connection reads, and the user flags.
using System;

namespace BNSharp
{
    public interface IBattleNetSettings
    {
        string Username { get; set; }
        string Password { get; set; }
        string CdKey1 { get; set; }
        string CdKey2 { get; set; }
        string CdKeyOwner { get; set; }
        string Client { get; set; }
        int VersionByte { get; set; }
        string Server { get; set; }
        int Port { get; set; }
        string HomeChannel { get; set; }
    }

    [Flags]
    public enum UserFlags
    {
        None = 0,
        ChannelOperator = 2
    }
}

namespace BNSharp.BattleNet
{
    public enum PingType
    {
        Normal,
        ZeroMs,
        MinusOneMs
    }
}
