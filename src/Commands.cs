using System;

namespace Reticle
{
    public static class Commands
    {
        /// <summary>
        /// Handles the bot's own commands and returns what is left to send: "/profile name" asks
        /// the selected tab's bot for that user's profile and sends nothing; any other line (the
        /// server's commands) goes on unchanged.
        /// </summary>
        public static string ProcessCommand(string text)
        {
            string[] words = text.Split(new char[] { ' ' }, 2);
            switch (words[0].ToLower())
            {
                case "/profile":
                    Program.Window.CurrentTabKey();
                    foreach (Bot bot in Manager.Bots)
                    {
                        if (bot.BotKey == Manager.TabKey && words.Length > 1)
                        {
                            bot.RequestProfile(words[1].Trim());
                        }
                    }
                    return "";
                default:
                    return text;
            }
        }
    }
}
