/*
 * Keeps program-wide bot state and reads the files folder beside the executable. The bot list,
 * selected tab key and id counter are static and shared by all callers. Profile settings, global
 * settings and web addresses come from files\config.xml, loaded afresh on each call, so changes on
 * disk show up at once. Other methods resolve version bytes, game file paths and icon names, and
 * the web fetches turn any failure into a fixed string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Reticle
{
    public static class Manager
    {
        /// <summary>
        /// Commands compares this against each bot's BotKey to find the selected tab's bot.
        /// </summary>
        private static string _tab_key;
        /// <summary>
        /// Bots stay in this list for the program's run; nothing in this class removes them.
        /// </summary>
        private static List<Bot> _bots = new List<Bot>();
        /// <summary>
        /// Raised before each use, so the first bot gets id 1 and no id repeats within a run.
        /// </summary>
        private static int _last_id;

        // The game files a product's version check hashes, in the order GameExe, GameFile2,
        // GameFile3, ImageFile; they live in files\hashes\<product>.
        private static Dictionary<string, string[]> _hash_files = new Dictionary<string, string[]>
        {
            { "STAR", new string[] { "StarCraft.exe", "Storm.dll", "Battle.snp", "STAR.bin" } },
            { "SEXP", new string[] { "StarCraft.exe", "Storm.dll", "Battle.snp", "SEXP.bin" } },
            { "W2BN", new string[] { "Warcraft II BNE.exe", "Storm.dll", "Battle.snp", "W2BN.bin" } },
            { "WAR3", new string[] { "war3.exe", "Storm.dll", "game.dll", "WAR3.bin" } },
            { "W3XP", new string[] { "war3.exe", "Storm.dll", "game.dll", "W3XP.bin" } },
            { "D2DV", new string[] { "Game.exe", "Bnclient.dll", "D2Client.dll", "D2DV.bin" } },
            { "D2XP", new string[] { "Game.exe", "Bnclient.dll", "D2Client.dll", "D2XP.bin" } }
        };

        // Wins at which a Starcraft or Warcraft II user's icon steps up.
        private static int[] _win_steps = { 25, 50, 100, 250, 500 };

        public static string TabKey
        {
            get
            {
                return _tab_key;
            }
            set
            {
                _tab_key = value;
            }
        }

        public static List<Bot> Bots
        {
            get
            {
                return _bots;
            }
        }

        private static string ConfigPath
        {
            get
            {
                return Application.StartupPath + "\\files\\config.xml";
            }
        }

        public static void CreateBot(Settings settings, string key, string homeChannel)
        {
            _last_id++;
            Bots.Add(new Bot(_last_id, settings, key, homeChannel));
        }

        /// <summary>Restores the bot's own settings (Show Join/Leave) from its profile.</summary>
        public static void LoadProfileSettings(string key)
        {
            // Every matching Profile is applied to every bot with that key, so among duplicates
            // the last match wins.
            XDocument xml = XDocument.Load(ConfigPath);
            foreach (XElement file in xml.Descendants("Profile"))
            {
                if (file.Element("id").Value == key)
                {
                    foreach (Bot bot in Bots)
                    {
                        if (bot.BotKey == key)
                        {
                            // The string cast gives null for a missing joinleave element, so an
                            // absent value or anything other than "1" turns the option off.
                            bot.ShowJoinLeave = (string)file.Element("joinleave") == "1";
                        }
                    }
                }
            }
        }

        public static void SaveProfileSettings(string key)
        {
            XDocument xml = XDocument.Load(ConfigPath);
            foreach (XElement file in xml.Descendants("Profile"))
            {
                if (file.Element("id").Value == key)
                {
                    foreach (Bot bot in Bots)
                    {
                        if (bot.BotKey == key)
                        {
                            // SetElementValue adds joinleave when it is missing, so profiles
                            // without it gain it on save.
                            file.SetElementValue("joinleave", bot.ShowJoinLeave ? "1" : "0");
                        }
                    }
                }
            }
            xml.Save(ConfigPath);
        }

        /// <summary>
        /// The global settings by their element names; the Verbytes elements (star, w2bn, d2dv,
        /// war3) are keyed with a "-verbyte" suffix, as Main.checkSetting reads them.
        /// </summary>
        public static Dictionary<string, string> LoadSettings()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            XElement config = XDocument.Load(ConfigPath).Element("Config");
            foreach (XElement setting in config.Element("Settings").Elements())
            {
                // A later element with the same name overwrites an earlier one.
                settings[setting.Name.LocalName] = setting.Value;
            }
            foreach (XElement verbyte in config.Element("Verbytes").Elements())
            {
                // The suffix keeps a Verbytes element such as star apart from a Settings element
                // of the same name.
                settings[verbyte.Name.LocalName + "-verbyte"] = verbyte.Value;
            }
            return settings;
        }

        /// <summary>The product's version byte, typed in Global Settings as hex; 0 when unknown.</summary>
        public static int GetVerbyte(string client)
        {
            string key;
            // Expansions share their base game's entry: SEXP reads star, D2XP d2dv and W3XP war3.
            switch (client)
            {
                case "STAR":
                case "SEXP":
                    key = "star";
                    break;
                case "W2BN":
                    key = "w2bn";
                    break;
                case "D2DV":
                case "D2XP":
                    key = "d2dv";
                    break;
                case "WAR3":
                case "W3XP":
                    key = "war3";
                    break;
                default:
                    return 0;
            }
            int verbyte;
            // The text is parsed as hex, so "4F" gives 79; text that fails to parse leaves verbyte
            // at 0.
            int.TryParse(Program.Window.checkSetting(key + "-verbyte"), System.Globalization.NumberStyles.HexNumber, null, out verbyte);
            return verbyte;
        }

        /// <summary>The path of a product's game file; a missing file throws.</summary>
        public static string CheckHashes(string client, string file)
        {
            // For example WAR3 with GameFile3 is index 2, giving files\hashes\WAR3\game.dll; an
            // unknown slot or product throws.
            int index = Array.IndexOf(new string[] { "GameExe", "GameFile2", "GameFile3", "ImageFile" }, file);
            string path = Application.StartupPath + "\\files\\hashes\\" + client + "\\" + _hash_files[client][index];
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Missing game file", path);
            }
            return path;
        }

        /// <summary>
        /// The icon for a Starcraft-family or Warcraft II user by wins: "star" (STAR and SEXP
        /// share it) or "w2bn", then "-1" and up for each step reached.
        /// </summary>
        public static string GetClientIcon(int wins, string product)
        {
            // The match is case-sensitive: only lowercase "sexp" becomes "star", and any other
            // product is used as given.
            string icon = product == "sexp" ? "star" : product;
            // Counts the thresholds reached: 120 wins passes 25, 50 and 100, so step is 3 and a
            // "w2bn" user gets "w2bn-3"; 500 or more gives 5.
            int step = _win_steps.Count(s => wins >= s);
            if (step == 0)
            {
                return icon;
            }
            return icon + "-" + step;
        }

        public static string FetchNews()
        {
            try
            {
                using (WebClient web = new WebClient())
                {
                    // The address is read inside the try, so a missing or broken config.xml also
                    // yields the fixed message rather than an exception.
                    return web.DownloadString(WebAddress("news")).Trim();
                }
            }
            catch (Exception)
            {
                return "The news could not be fetched.";
            }
        }

        /// <summary>"current", "outdated" (the site names a newer version) or "error".</summary>
        public static string CheckVersion()
        {
            try
            {
                using (WebClient web = new WebClient())
                {
                    Version latest = new Version(web.DownloadString(WebAddress("version")).Trim());
                    if (latest > Assembly.GetExecutingAssembly().GetName().Version)
                    {
                        return "outdated";
                    }
                    return "current";
                }
            }
            catch (Exception)
            {
                return "error";
            }
        }

        private static string WebAddress(string name)
        {
            // A missing Config, Web or named element throws here; both callers catch it.
            return XDocument.Load(ConfigPath).Element("Config").Element("Web").Element(name).Value;
        }
    }
}
