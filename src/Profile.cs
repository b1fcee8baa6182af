/*
 * Turns the Profile elements under Config in files\config.xml (beside the executable) into running
 * bots and tabs, and reads, edits, adds and removes those elements. Each method loads the file
 * fresh, and the ones that change it write the whole document back, so no profile data is kept in
 * memory between calls. Loading fills a Settings from a profile's fields, calls Manager.CreateBot
 * and then Manager.LoadProfileSettings with the profile id, and adds a TabPage named by that id.
 * UnloadProfile and GetProfiles later find bots and tabs by that same id. On disk the text "null"
 * in expansion means no expansion key; GetSingleProfile turns it into an empty string and
 * SaveProfile turns an empty string back into "null".
 */
using System;
using System.Collections.Generic;
using BNSharp;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Reticle
{
    /// <summary>
    /// Holds no fields. CreateProfile is the only instance member, and it is also the one that
    /// wires browser_Navigating to the browser it creates.
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// Creates a bot profile with all values
        /// </summary>
        public void CreateProfile()
        {
            // Makes sure the browser goes into one tab only: the first profile, in order, whose
            // load is "1". With no such profile the browser is never placed in any tab.
            int tabCount = 0;
            WebBrowser webBrowser1 = new WebBrowser(); // We need a webbrowser instance in our form 
            // The handler is attached before Navigate, so the template's own load also passes
            // through it; the handler lets any URL containing "template.html" go through.
            webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(browser_Navigating);
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.ScrollBarsEnabled = false;
            webBrowser1.Navigate(Application.StartupPath + "\\files\\lib\\html\\template.html");

            // Pumps window messages until the template has finished loading. The WebBrowser makes
            // progress only through the message loop, so the loop would never end without
            // DoEvents.
            while (webBrowser1.ReadyState != WebBrowserReadyState.Complete) { Application.DoEvents(); }

            XDocument xml = XDocument.Load(Application.StartupPath + "\\files\\config.xml");
            // Copies the Profile elements into a new document, sorted by order as an integer. For
            // example, orders 2, 10 and 1 load as 1, 2, 10, where a text sort would give 1, 10, 2.
            // An order that is not a number makes int.Parse throw before any profile loads.
            XDocument loadedData = new XDocument(
                new XElement("Config",
                    from f in xml.Element("Config").Elements("Profile")
                    orderby int.Parse(f.Element("order").Value)
                    select f
                    )
            );
            foreach (XElement file in loadedData.Descendants("Profile"))
            {
                string profile = file.Element("id").Value;
                string load = file.Element("load").Value;
                string homechannel = file.Element("homechannel").Value;

                // Only the exact text "1" starts a profile; an empty load, which AddProfile
                // writes, is skipped.
                if (load == "1")
                {
                    Settings settings = new Settings();
                    settings.CdKey1 = file.Element("cdkey").Value;
                    // Both "null" and an empty value mean there is no expansion key, so CdKey2
                    // keeps the default set by Settings.
                    if (file.Element("expansion").Value != "null" && file.Element("expansion").Value != "")
                    {
                        settings.CdKey2 = file.Element("expansion").Value;
                    }
                    settings.CdKeyOwner = file.Element("username").Value;
                    settings.Client = file.Element("product").Value;
                    settings.HomeChannel = file.Element("homechannel").Value;
                    settings.Password = file.Element("password").Value;
                    settings.Server = file.Element("server").Value;
                    settings.Username = file.Element("username").Value;

                    Manager.CreateBot(settings, profile, homechannel);
                    Manager.LoadProfileSettings(profile);

                    // The tab text and Name are both the profile id, which is the key that
                    // CheckTab and RemoveTab are called with elsewhere here.
                    TabPage newTab = new TabPage(profile);

                    if (tabCount <= 0)
                    {
                        newTab.Controls.Add(webBrowser1);
                        tabCount++;
                    }

                    newTab.Name = profile;
                    newTab.ImageIndex = 1;
                    Program.Window.AddTab(newTab);
                }

            }
        }

        /// <summary>
        /// Create a single profile based on the id
        /// </summary>
        /// <param name="profile"></param>
        public static void CreateSingleProfile(string profile)
        {
            // Selects profiles by id only, with no load check and no ordering, so a profile loads
            // here even when its load is not "1". If two profiles share an id, each gets its own
            // bot and tab.
            XDocument xml = XDocument.Load(Application.StartupPath + "\\files\\config.xml");
            XDocument loadedData = new XDocument(
                new XElement("Config",
                    from f in xml.Element("Config").Elements("Profile")
                    where f.Element("id").Value == profile
                    select f
                    )
            );
            foreach (XElement file in loadedData.Descendants("Profile"))
            {
                string profileID = file.Element("id").Value;
                string load = file.Element("load").Value;
                string homechannel = file.Element("homechannel").Value;

                Settings settings = new Settings();
                settings.CdKey1 = file.Element("cdkey").Value;
                if (file.Element("expansion").Value != "null" && file.Element("expansion").Value != "")
                {
                    settings.CdKey2 = file.Element("expansion").Value;
                }
                settings.CdKeyOwner = file.Element("username").Value;
                settings.Client = file.Element("product").Value;
                settings.HomeChannel = file.Element("homechannel").Value;
                settings.Password = file.Element("password").Value;
                settings.Server = file.Element("server").Value;
                settings.Username = file.Element("username").Value;

                Manager.CreateBot(settings, profileID, homechannel);
                Manager.LoadProfileSettings(profileID);

                TabPage newTab = new TabPage(profileID);
                newTab.Name = profileID;
                newTab.ImageIndex = 1;
                Program.Window.AddTab(newTab);

            }
        }

        /// <summary>
        /// Keeps the embedded browser on the template. YouTube embeds may load inside it, http and
        /// https links open through Process.Start instead, and every other navigation, including
        /// other schemes, is cancelled. The checks are substring matches on the full URL.
        /// </summary>
        private void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (!e.Url.ToString().Contains("template.html"))
            {
                if (e.Url.ToString().Contains("youtube.com/embed"))
                {
                }
                else
                {
                    if (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps)
                    {
                        System.Diagnostics.Process.Start(e.Url.ToString());
                    }
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// With type "bot", the value is "1" when a tab with that id is open and "0" otherwise.
        /// With type "file", the value is the stored load text. Any other type leaves the value as
        /// "" for every profile. A duplicate id makes Dictionary.Add throw.
        /// </summary>
        public static Dictionary<string, string> GetProfiles(string type)
        {
            Dictionary<string, string> allProfiles = new Dictionary<string, string>();
            string loaded = "";
            XDocument xml = XDocument.Load(Application.StartupPath + "\\files\\config.xml");
            foreach (XElement file in xml.Descendants("Profile"))
            {
                if (type == "bot")
                {
                    if (Program.Window.CheckTab(file.Element("id").Value))
                    {
                        loaded = "1";
                    }
                    else
                    {
                        loaded = "0";
                    }
                }
                else if (type == "file")
                {
                    loaded = file.Element("load").Value;
                }
                allProfiles.Add(file.Element("id").Value, loaded);
            }

            return allProfiles;
        }

        /// <summary>
        /// Returns the ten fields of the profile with this id, or an empty dictionary when no
        /// profile has it. Two profiles with the same id make the second Add("id", ...) throw.
        /// </summary>
        public static Dictionary<string, string> GetSingleProfile(string id)
        {
            Dictionary<string, string> profile = new Dictionary<string, string>();
            XDocument xml = XDocument.Load(Application.StartupPath + "\\files\\config.xml");
            XDocument loadedData = new XDocument(
                new XElement("Config",
                    from f in xml.Element("Config").Elements("Profile")
                    where f.Element("id").Value == id
                    orderby int.Parse(f.Element("order").Value)
                    select f
                    )
            );
            foreach (XElement file in loadedData.Descendants("Profile"))
            {
                profile.Add("id", file.Element("id").Value);
                profile.Add("username", file.Element("username").Value);
                profile.Add("password", file.Element("password").Value);
                profile.Add("cdkey", file.Element("cdkey").Value);
                // Only the text "null" becomes empty; a stored empty expansion passes through as
                // it is.
                if (file.Element("expansion").Value == "null")
                {
                    profile.Add("expansion", "");
                }
                else
                {
                    profile.Add("expansion", file.Element("expansion").Value);
                }
                profile.Add("product", file.Element("product").Value);
                profile.Add("server", file.Element("server").Value);
                profile.Add("homechannel", file.Element("homechannel").Value);
                profile.Add("load", file.Element("load").Value);
                profile.Add("order", file.Element("order").Value);
            }

            return profile;
        }

        /// <summary>
        /// Finds the profile by its old id, so profile["id"] can rename it. The dictionary must
        /// hold all ten keys that GetSingleProfile returns, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public static void SaveProfile(string id, Dictionary<string, string> profile)
        {
            // A single Settings object is filled and handed to every running bot that matches.
            Settings settings = new Settings();
            XDocument xml = XDocument.Load(Application.StartupPath + "\\files\\config.xml");
            foreach (XElement file in xml.Descendants("Profile"))
            {
                if (file.Element("id").Value == id)
                {
                    file.Element("id").Value = profile["id"];
                    file.Element("username").Value = profile["username"];
                    file.Element("password").Value = profile["password"];
                    file.Element("cdkey").Value = profile["cdkey"];
                    if (profile["expansion"] == "")
                    {
                        file.Element("expansion").Value = "null";
                    }
                    else
                    {
                        file.Element("expansion").Value = profile["expansion"];
                    }
                    file.Element("product").Value = profile["product"];
                    file.Element("server").Value = profile["server"];
                    file.Element("homechannel").Value = profile["homechannel"];
                    file.Element("load").Value = profile["load"];
                    file.Element("order").Value = profile["order"];
                    
                    // Running bots are matched on the old id, not on profile["id"]. They get the
                    // new credentials, product, server and home channel through ReloadSettings,
                    // while load and order only go to the file.
                    foreach (Bot bot in Manager.Bots)
                    {
                        if (id == bot.BotKey)
                        {
                            settings.Username = profile["username"];
                            settings.Password = profile["password"];
                            settings.CdKey1 = profile["cdkey"];
                            if (profile["expansion"] != "")
                            {
                                settings.CdKey2 = profile["expansion"];
                            }
                            settings.Client = profile["product"];
                            settings.HomeChannel = profile["homechannel"];
                            settings.Server = profile["server"];
                            bot.ReloadSettings(settings);
                        }
                    }
                }
            }
            // Saves once, after every match has been updated.
            xml.Save(Application.StartupPath + "\\files\\config.xml");
        }

        /// <summary>
        /// Adds an empty profile
        /// </summary>
        public static void AddProfile()
        {
            // Every new profile gets the id "New Profile", so calling this twice leaves duplicate
            // ids, and GetProfiles will then throw. Order 99 sorts it after lower orders, and the
            // empty load keeps CreateProfile from starting it.
            XDocument xml = XDocument.Load(Application.StartupPath + "\\files\\config.xml");
            XElement profile = new XElement("Profile",
                      new XElement("id","New Profile"),
                      new XElement("username", ""),
                      new XElement("password", ""),
                      new XElement("cdkey", ""),
                      new XElement("expansion", ""),
                      new XElement("product", ""),
                      new XElement("server", ""),
                      new XElement("homechannel", ""),
                      new XElement("load", ""),
                      new XElement("order", "99")
                 );
            xml.Element("Config").Add(profile);
            xml.Save(Application.StartupPath + "\\files\\config.xml");
        }

        public static void RemoveProfile(string id)
        {
            XDocument xml = XDocument.Load(Application.StartupPath + "\\files\\config.xml");
            // Counts every Profile element so the last one cannot be removed; with one or none,
            // the matching profiles only trigger a message.
            int profilesRemaining = 0;
            bool canRemove = true;

            foreach (XElement element in xml.Descendants("Profile"))
            {
                profilesRemaining++;
            }

            if(profilesRemaining <= 1)
            {
                canRemove = false;
            }

            foreach (XElement file in xml.Descendants("Profile"))
            {
                if (file.Element("id").Value == id)
                {
                    if (canRemove)
                    {
                        // The element is emptied rather than removed, so the tree stays the same
                        // shape while Descendants is being enumerated. The pruning step below then
                        // removes the empty element.
                        file.RemoveAll();
                    }
                    else
                    {
                        // Shown once for each profile that matches the id.
                        MessageBox.Show("Cannot remove the only remaining profile", "Durp");
                    }
                }
            }

            // Prunes every Profile whose subtree holds no non-empty text: the one emptied by
            // RemoveAll above, and any profile whose fields are all empty strings. The empty fields
            // of a kept profile stay.
            xml.Descendants("Profile").Where(d => !d.DescendantNodes().OfType<XText>().Any(t => t.Value != "")).Remove();
            xml.Save(Application.StartupPath + "\\files\\config.xml");
        }

        public static void UnloadProfile(string botKey)
        {
            // Only the first bot whose BotKey matches is taken; the search stops at that match.
            Bot unloaded = null;
            bool found = false;
            foreach (Bot bot in Manager.Bots)
            {
                if (bot.BotKey == botKey)
                {
                    unloaded = bot;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                // Removes the bot outside the loop, because doing it inside would change the
                // collection while it is being enumerated.
                Manager.Bots.Remove(unloaded);
            }
            // Runs whether or not a bot was found, so a tab whose bot is already gone is still
            // closed.
            Program.Window.RemoveTab(botKey);
        }
    }
}
