/*
 * Static helpers that turn raw values into display text, CSS class names, HTML and log lines, and
 * check usernames against character rules. ParseStatstring reverses a clan tag field with
 * ReverseString. IsIllegal tests each character with IsAlphaNumeric. ConvertUrlsToLinks reads its
 * on/off switches from Program.Window.checkSetting on every call. The only shared state is the one
 * Random field behind RandomNumber, and no method needs calls in a set order.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Reticle
{
    class Helper
    {
        /// <summary>
        /// Wraps the current local time in square brackets; with the default format a time such as
        /// 3:07:09 PM gives "[3:07:09 PM]", and the AM/PM text follows the current culture.
        /// </summary>
        public static string TimeStamp(string format = "h:mm:ss tt")
        {
            var now = System.DateTime.Now;
            return "[" + now.ToString(format) + "]";
        }

        /// <summary>
        /// Only angle brackets are escaped; ampersands and quotes pass through unchanged, so
        /// "&lt;b&gt;" becomes "&amp;lt;b&amp;gt;".
        /// </summary>
        public static string ConvertHTML(string html) // Make links safe HTML.
        {
            return html.Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// The checks run in ascending bands, so 150 misses the first two and returns
        /// "ping-100-199"; negative values match no band and, like 600 and above, fall through to
        /// "ping-600".
        /// </summary>
        public static string FormatPing(int ping) // Given ping, return CSS class for it.
        {
            if (ping == 0)
                return "ping-0";
            if (ping > 0 && ping < 100)
                return "ping-1-99";
            if (ping >= 100 && ping < 200)
                return "ping-100-199";
            if (ping >= 200 && ping < 300)
                return "ping-200-299";
            if (ping >= 300 && ping < 400)
                return "ping-300-399";
            if (ping >= 400 && ping < 500)
                return "ping-400-499";
            if (ping >= 500 && ping < 600)
                return "ping-500-599";
            return "ping-600";
        }

        /// <summary>
        /// Splits the statstring on single spaces and reads the fourth field; returns null for any
        /// method or product not handled below.
        /// </summary>
        public static string ParseStatstring(string product, string statstring, string method)
        {
            string[] statstr = statstring.Split(' ');
            // Expects at least four fields, because index 3 is read with no length check; with
            // fields "a b c 42" the result is " with 42 wins".
            if (method == "UserJoin") // Statstring for user joined event.
            {
                switch (product)
                {
                    case "STAR":
                        return " with " + statstr[3] + " wins";
                    case "SEXP":
                        return " with " + statstr[3] + " wins";
                    case "W2BN":
                        return " with " + statstr[3] + " wins";
                }
            }

            if (method == "ClanTag") // Statstring for clan tag extraction.
            {
                switch (product)
                {
                    case "WAR3":
                        // Only a statstring of exactly four fields yields a tag, and the field is
                        // returned reversed, so "x y z DCBA" gives "ABCD"; any other length breaks
                        // out to the null return.
                        if (statstr.Length == 4)
                            return Helper.ReverseString(statstr[3]);
                        break;
                    case "W3XP":
                        if (statstr.Length == 4)
                            return Helper.ReverseString(statstr[3]);
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the ID text one character at a time after lowercasing it, so "A" and "a" give the
        /// same output.
        /// </summary>
        public static string ConvertForID(string username) // Convert username to number format.
        {
            string result = "";

            foreach (char c in username)
            {
                switch (c.ToString().ToLower())
                {
                    // Letters map to themselves.
                    case "a": result += "a"; break;
                    case "b": result += "b"; break;
                    case "c": result += "c"; break;
                    case "d": result += "d"; break;
                    case "e": result += "e"; break;
                    case "f": result += "f"; break;
                    case "g": result += "g"; break;
                    case "h": result += "h"; break;
                    case "i": result += "i"; break;
                    case "j": result += "j"; break;
                    case "k": result += "k"; break;
                    case "l": result += "l"; break;
                    case "m": result += "m"; break;
                    case "n": result += "n"; break;
                    case "o": result += "o"; break;
                    case "p": result += "p"; break;
                    case "q": result += "q"; break;
                    case "r": result += "r"; break;
                    case "s": result += "s"; break;
                    case "t": result += "t"; break;
                    case "u": result += "u"; break;
                    case "v": result += "v"; break;
                    case "w": result += "w"; break;
                    case "x": result += "x"; break;
                    case "y": result += "y"; break;
                    case "z": result += "z"; break;
                    case "0": case "1": case "2": case "3": case "4": case "5": case "6": case "7": case "8": case "9": result += "-" + c; break; // a digit keeps its value behind a "-", which no other character gives
                    // Each listed symbol becomes a fixed number string, and every character with
                    // no case, including spaces and non-ASCII letters, becomes "99".
                    case "~": result += "1"; break;
                    case "`": result += "2"; break;
                    case "!": result += "3"; break;
                    case "@": result += "4"; break;
                    case "#": result += "5"; break;
                    case "$": result += "6"; break;
                    case "^": result += "7"; break;
                    case "&": result += "8"; break;
                    case "(": result += "9"; break;
                    case ")": result += "10"; break;
                    case "-": result += "11"; break;
                    case "_": result += "12"; break;
                    case "+": result += "13"; break;
                    case "=": result += "14"; break;
                    case "[": result += "15"; break;
                    case "]": result += "16"; break;
                    case "{": result += "17"; break;
                    case "}": result += "18"; break;
                    case "|": result += "19"; break;
                    case ":": result += "20"; break;
                    case ";": result += "21"; break;
                    case ".": result += "22"; break;
                    case ",": result += "23"; break;
                    case "'": result += "24"; break;
                    default: result += "99"; break;
                }
            }
            return result;
        }

        /// <summary>
        /// Each word is tested against the enabled features in a fixed order, and the first match
        /// returns at once, so at most one word is rewritten and later words and the URL pass below
        /// are skipped.
        /// </summary>
        public static string ConvertUrlsToLinks(string msg)
        {
            string[] words = msg.Split(' ');

            foreach (string word in words)
            {
                if (Program.Window.checkSetting("youtubebot") == "1")
                {
                    // The capture is the 11 characters after the first "v=" that follows a run of
                    // non-"v" characters.
                    Match video = Regex.Match(word, @"^[^v]+v=([a-zA-Z0-9_\-]{11}).*", RegexOptions.IgnoreCase);
                    if (video.Success)
                        return msg.Replace(word, "<a class=\"youtube\" href=\"http://www.youtube.com/v/" + video.Groups[1].Value + "&hl=en&fs=1\">" + word + "</a>");
                }

                if (Program.Window.checkSetting("imagebot") == "1") // Image URL Link Highlighting
                {
                    Match image = Regex.Match(word, @"^(http\:\/\/[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(?:\/[^\s""<>]*)?(?:[a-zA-Z0-9_])+\.(?:jpg|jpeg|gif|png))$", RegexOptions.IgnoreCase);
                    if (image.Success)
                        return msg.Replace(word, "<a class=\"image\" href=\"" + image.Groups[1].Value + "\">" + image.Groups[1].Value + "</a>");
                }

                // Because youtubebot is checked first for each word, this embed is reached only
                // when youtubebot is off.
                if (Program.Window.checkSetting("youtubeembed") == "1") // Youtube Video Embedder
                {
                    Match video = Regex.Match(word, @"^[^v]+v=([a-zA-Z0-9_\-]{11}).*", RegexOptions.IgnoreCase);
                    if (video.Success)
                        return msg.Replace(word, "<div align=\"center\"><iframe title=\"YouTube video player\" width=\"460\" height=\"249\" src=\"http://www.youtube.com/embed/" + video.Groups[1].Value + "\" frameborder=\"0\" allowfullscreen></iframe></div>");
                }

                // This embed is likewise reached only when imagebot is off.
                if (Program.Window.checkSetting("imageembed") == "1") // Image Embedder
                {
                    Match image = Regex.Match(word, @"^(http\:\/\/[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(?:\/[^\s""<>]*)?(?:[a-zA-Z0-9_])+\.(?:jpg|jpeg|gif|png))$", RegexOptions.IgnoreCase);
                    if (image.Success)
                        return msg.Replace(word, "<div align=\"center\"><img class=\"resize\" src=\"" + image.Groups[1].Value + "\" alt=\"Click to Resize\" title=\"Click to Resize\" /></div>");
                }
            }

            // URL Link Highlighter
            if (Program.Window.checkSetting("urllinks") == "1")
            {
                // Runs only if no word above returned. It replaces every match in the whole
                // message with an anchor.
                string pattern = @"((www\.|(http|https|ftp|news|file)+\:\/\/)[&#95;.a-z0-9-]+\.[a-z0-9\/&#95;:@=.+?,##%&~-]*[^.|\'|\# |!|\(|?|,| |>|<|;|\)|""])";
                Regex rgx = new Regex(pattern, RegexOptions.IgnoreCase);
                return rgx.Replace(msg, "<a href=\"$1\" title=\"Click to open in a new window or tab\">$1</a>").Replace("href=\"www", "href=\"http://www");
            }

            return msg;
        }

        /// <summary>
        /// Reverses by UTF-16 code units, so a surrogate pair comes out split and swapped.
        /// </summary>
        public static string ReverseString(string s)
        {
            char[] arr = s.ToCharArray();
            Array.Reverse(arr);
            return new string(arr);
        }

        /// <summary>
        /// True when the string holds only ASCII letters and digits; an empty string has nothing to
        /// match, so it also returns true.
        /// </summary>
        public static bool IsAlphaNumeric(string str)
        {
            Regex rg = new Regex("[^a-zA-Z0-9]");
            return !rg.IsMatch(str);
        }

        public static bool IsIllegal(string str) // Checks if username has disallowed characters as defined by Battle.net.
        {
            // Strips the realm suffixes before any checks, so only the name part is tested.
            str = str.Replace("@USEast", "").Replace("@USWest", "").Replace("@Europe", "").Replace("@Asia", ""); // Remove extra characters used in OriginalName# query.

            // Remove the "#" number, for OriginalName#... Or characters cut off by cropping if queried by DisplayName.
            if (str.Contains("#"))
            {
                string[] newUsr = str.Split('#');
                // Keeps only the text before the first "#".
                str = newUsr[0];
            }

            // The characters in this set make a name illegal. Underscores, hyphens and periods are
            // not in it, so "a_b" returns false.
            var symbols = new Regex("([`~!$^&\\|\\+=;:{}@])");
            char[] allchar = str.ToCharArray(0, str.Length);

            int splits = 0;

            // The length check comes first, so names shorter than three characters return true
            // before allchar[0] is read.
            if (str.Length < 3 || !Helper.IsAlphaNumeric(allchar[0].ToString())) // String must start with a character or number.
                return true;

            foreach (var chr in allchar)
            {
                // splits records whether the previous character was a non-alphanumeric; "ab__c"
                // returns true at the second underscore.
                if (Helper.IsAlphaNumeric(chr.ToString()))
                    splits = 0;
                else
                {
                    if (splits == 1) // must be no instances of two consecutive symbols.
                        return true;
                    splits = 1;
                }
            }

            // Reached only when the name passed the other checks; any one symbol from the set
            // makes it illegal.
            return symbols.IsMatch(str); // must contain dissallowed symbol.
        }

        /// <summary>
        /// True when no ASCII lowercase letter is present, so "123" and "" both count as uppercase;
        /// an exception from the match, such as on null input, gives false.
        /// </summary>
        public static bool IsUppercase(string str)
        {
            bool result;
            try
            {
                Regex r = new Regex("[a-z]");
                if (r.IsMatch(str))
                    result = false;
                else
                    result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        private static Random random = new Random(); // one generator: new ones made in quick succession share a seed

        /// <summary>
        /// The upper bound is exclusive, so RandomNumber(1, 6) returns 1 to 5, and min greater than
        /// max throws ArgumentOutOfRangeException.
        /// </summary>
        public static int RandomNumber(int min, int max) // Generates a random number between minimum and maximum.
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// Each call opens, appends one "[time] text" line to and closes a daily file under
        /// logs\&lt;server&gt; beside the executable.
        /// </summary>
        public static void BotLog(string server, string text)
        {
            StreamWriter sw;
            System.DateTime dt = System.DateTime.Now;
            string today = String.Format("{0:MM-dd-yyyy}", dt);
            string path = Path.GetDirectoryName(Application.ExecutablePath);
            string logDir = @"\logs\" + server + @"\" + today + ".txt";
            // AppendText creates the file when it is missing but not the folders above it.
            sw = File.AppendText(path + logDir);
            sw.WriteLine("[" + dt.ToString("T") + "] " + text);
            sw.Close();
        }
    }
}
