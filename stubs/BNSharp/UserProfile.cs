// Stand-in for the BNSharp client library: a user profile request and the keys it asks for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace BNSharp.BattleNet
{
    public sealed class UserProfileKey
    {
        public static readonly UserProfileKey Sex = new UserProfileKey();
        public static readonly UserProfileKey Location = new UserProfileKey();
        public static readonly UserProfileKey Description = new UserProfileKey();
        public static readonly UserProfileKey AccountCreated = new UserProfileKey();
        public static readonly UserProfileKey LastLogon = new UserProfileKey();
        public static readonly UserProfileKey LastLogoff = new UserProfileKey();
        public static readonly UserProfileKey TotalTimeLogged = new UserProfileKey();

        private UserProfileKey() { }
    }

    public class UserProfileRequest : IEnumerable<UserProfileKey>
    {
        private readonly List<UserProfileKey> keys;
        private readonly Dictionary<UserProfileKey, string> values = new Dictionary<UserProfileKey, string>();

        public UserProfileRequest(string username, UserProfileKey[] keys)
        {
            Username = username;
            this.keys = new List<UserProfileKey>(keys);
        }

        public string Username { get; private set; }

        public string this[UserProfileKey key]
        {
            get
            {
                string value;
                return values.TryGetValue(key, out value) ? value : string.Empty;
            }
            internal set { values[key] = value; }
        }

        public IEnumerator<UserProfileKey> GetEnumerator() { return keys.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public delegate void UserProfileEventHandler(object sender, UserProfileEventArgs e);

    public class UserProfileEventArgs : EventArgs
    {
        public UserProfileEventArgs(UserProfileRequest profile) { Profile = profile; }
        public UserProfileRequest Profile { get; private set; }
    }
}
