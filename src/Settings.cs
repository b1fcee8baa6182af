/*
 * Holds the settings a BNSharp Battle.net connection reads, as an implementation of
 * IBattleNetSettings. Plain properties keep whatever the caller assigns. VersionByte and the game
 * file paths are worked out again on every read from the current Client value, through lookups on
 * Manager. Port and PingMethod return fixed values, and setting them, or the computed properties,
 * has no effect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BNSharp.BattleNet;

namespace Reticle {
    public class Settings : BNSharp.IBattleNetSettings {
        private Dictionary<string, string> verbytes;
        public Dictionary<string, string> Verbytes {
            get { return verbytes; }
            private set { verbytes = value; }
        }

        /// <summary>
        /// Every computed property below reads this value again on each access and nothing is
        /// cached, so changing Client changes their next results.
        /// </summary>
        private string client;
        public string Client {
            get { return client; }
            set { client = value; }
        }

        private string homeChannel;
        public string HomeChannel {
            get { return homeChannel; }
            set { homeChannel = value; }
        }

        /// <summary>
        /// Each case passes on the same string it matched, and the default passes Client unchanged,
        /// so every path is Manager.GetVerbyte(Client). For example, Client "WAR3" calls
        /// GetVerbyte("WAR3"), and a null Client falls to the default and passes null. The setter
        /// discards the value.
        /// </summary>
        public int VersionByte {
            get {
                switch (Client) {
                    case "STAR": return Manager.GetVerbyte("STAR");
                    case "SEXP": return Manager.GetVerbyte("SEXP");
                    case "W2BN": return Manager.GetVerbyte("W2BN");
                    case "WAR3": return Manager.GetVerbyte("WAR3");
                    case "W3XP": return Manager.GetVerbyte("W3XP");
                    case "D2DV": return Manager.GetVerbyte("D2DV");
                    case "D2XP": return Manager.GetVerbyte("D2XP");
                    default:     return Manager.GetVerbyte(Client);
                }
            } set { }
        }

        private string cdKey1;
        public string CdKey1 {
            get { return cdKey1; }
            set { cdKey1 = value; }
        }

        private string cdKey2;
        public string CdKey2 {
            get { return cdKey2; }
            set { cdKey2 = value; }
        }

        /// <summary>
        /// Only the seven listed codes reach Manager.CheckHashes, with the key "GameExe". Any other
        /// Client, including null, gives an empty string without any lookup. Assigning to this
        /// property does nothing.
        /// </summary>
        public string GameExe {
            get {
                try {
                    switch (Client) {
                        case "STAR": return Manager.CheckHashes("STAR", "GameExe");
                        case "SEXP": return Manager.CheckHashes("SEXP", "GameExe");
                        case "W2BN": return Manager.CheckHashes("W2BN", "GameExe");
                        case "WAR3": return Manager.CheckHashes("WAR3", "GameExe");
                        case "W3XP": return Manager.CheckHashes("W3XP", "GameExe");
                        case "D2DV": return Manager.CheckHashes("D2DV", "GameExe");
                        case "D2XP": return Manager.CheckHashes("D2XP", "GameExe");
                        default:     return "";
                    }
                } catch (Exception) {
                    // Any exception from the lookup is swallowed here. The getter then returns the
                    // directory of the running executable instead of a per-client result, so
                    // callers can't tell a failure from a real value.
                    return Application.StartupPath;
                }
            }
            set {
            }
        }

        /// <summary>
        /// Same pattern as GameExe with the key "GameFile2": the seven listed codes are looked up,
        /// others give an empty string, and a throwing lookup yields Application.StartupPath.
        /// </summary>
        public string GameFile2 {
            get {
                try {
                    switch (Client) {
                        case "STAR": return Manager.CheckHashes("STAR", "GameFile2");
                        case "SEXP": return Manager.CheckHashes("SEXP", "GameFile2");
                        case "W2BN": return Manager.CheckHashes("W2BN", "GameFile2");
                        case "WAR3": return Manager.CheckHashes("WAR3", "GameFile2");
                        case "W3XP": return Manager.CheckHashes("W3XP", "GameFile2");
                        case "D2DV": return Manager.CheckHashes("D2DV", "GameFile2");
                        case "D2XP": return Manager.CheckHashes("D2XP", "GameFile2");
                        default: return "";
                    }
                } catch (Exception) {
                    return Application.StartupPath;
                }
            }
            set {
            }
        }

        /// <summary>
        /// Same pattern as GameExe with the key "GameFile3". An unlisted or null Client gives an
        /// empty string, and an exception gives the startup directory.
        /// </summary>
        public string GameFile3 {
            get {
                try {
                    switch (Client) {
                        case "STAR": return Manager.CheckHashes("STAR", "GameFile3");
                        case "SEXP": return Manager.CheckHashes("SEXP", "GameFile3");
                        case "W2BN": return Manager.CheckHashes("W2BN", "GameFile3");
                        case "WAR3": return Manager.CheckHashes("WAR3", "GameFile3");
                        case "W3XP": return Manager.CheckHashes("W3XP", "GameFile3");
                        case "D2DV": return Manager.CheckHashes("D2DV", "GameFile3");
                        case "D2XP": return Manager.CheckHashes("D2XP", "GameFile3");
                        default: return "";
                    }
                } catch (Exception) {
                    return Application.StartupPath;
                }
            }
            set {
            }
        }

        private string username;
        public string Username {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// Same pattern as GameExe with the key "ImageFile". An unlisted Client gives an empty
        /// string, and any exception from Manager.CheckHashes gives Application.StartupPath.
        /// </summary>
        public string ImageFile {
            get {
                try {
                    switch (Client) {
                        case "STAR": return Manager.CheckHashes("STAR", "ImageFile");
                        case "SEXP": return Manager.CheckHashes("SEXP", "ImageFile");
                        case "W2BN": return Manager.CheckHashes("W2BN", "ImageFile");
                        case "WAR3": return Manager.CheckHashes("WAR3", "ImageFile");
                        case "W3XP": return Manager.CheckHashes("W3XP", "ImageFile");
                        case "D2DV": return Manager.CheckHashes("D2DV", "ImageFile");
                        case "D2XP": return Manager.CheckHashes("D2XP", "ImageFile");
                        default: return "";
                    }
                } catch (Exception) {
                    return Application.StartupPath;
                }
            }
            set {
            }
        }

        private string password;
        public string Password {
            get { return password; }
            set { password = value; }
        }

        private string server;
        public string Server {
            get { return server; }
            set { server = value; }
        }

        /// <summary>
        /// Always reports 6112, whatever was assigned, because the setter drops the value.
        /// </summary>
        public int Port {
            get { return 6112; }
            set { }
        }

        private string cdKeyOwner;
        public string CdKeyOwner {
            get { return cdKeyOwner; }
            set { cdKeyOwner = value; }
        }

        /// <summary>
        /// Always returns default(PingType), whatever was assigned, because the setter is empty.
        /// </summary>
        public PingType PingMethod {
            get { return default(PingType); }
            set {  }
        }
    }
}
