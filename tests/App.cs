/*
 * Sets up the shared external processes and the program's UI thread once per test run, then offers
 * helpers that drive the main window through its own controls and private handlers. The App
 * constructor copies the test configuration and starts a window manager, the chat server script
 * and a local HTTP server. It waits until ports 6112 and 6180 accept connections, then runs the
 * program's entry point on a background STA thread and waits for the main window. The helpers run
 * control work on that window's thread through Ui, reach private fields and methods by reflection
 * with Member and Call, and poll with Eventually, because the bots answer on their own threads.
 * ByName orders the test cases by method name, so the tests run as one scripted session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reticle.Tests
{
    /// <summary>
    /// Starts the stand-in Battle.net server, the stand-in web site and then the program itself,
    /// once, as Program does; the tests drive the one main window through its own handlers.
    /// </summary>
    public class App : IDisposable
    {
        /// <summary>
        /// Each process starts in this folder, so relative paths such as stubs/server.py,
        /// stubs/site and config.test.xml resolve against it.
        /// </summary>
        public static readonly string Folder = Application.StartupPath;
        /// <summary>
        /// These are static so that Dispose, on whichever fixture instance runs it, can kill the
        /// processes the first instance started.
        /// </summary>
        private static Process bnet;
        private static Process site;
        private static Process windowManager;

        /// <summary>
        /// xUnit builds this fixture for the test class, but the program can only start once per
        /// process.
        /// </summary>
        public App()
        {
            // A window already exists, so an earlier instance has started everything; this
            // instance reuses it.
            if (Program.Window != null)
            {
                return;
            }
            // Overwriting config.xml each run means every session starts from the same profiles
            // and settings, which the tests then edit and read back.
            File.Copy(Path.Combine(Folder, "config.test.xml"), ConfigPath, true);
            // Minimizing needs a window manager that tells Mono the window's state.
            windowManager = Start("openbox", "");
            // -u keeps Python's output unbuffered. The two options match what Job04 expects: a
            // third user joining one channel is told it is full, and a join to Restricted is
            // refused.
            bnet = Start("python3", "-u stubs/server.py --capacity 2 --restricted Restricted");
            site = Start("python3", "-m http.server 6180 --bind 127.0.0.1 --directory stubs/site");
            // Both ports must accept connections before the program starts, because it fetches
            // news and the version and may connect to the server at start.
            Assert.True(Eventually(() => Listening(6112) && Listening(6180)), "the stand-in servers did not start");
            // This must be set before the entry point runs, so that Mono's WebBrowser control
            // loads the mono-webkit engine.
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            // The message loop blocks until the window closes, so the program runs on a thread of
            // its own while the tests use this one.
            Thread ui = new Thread(() => typeof(Program).Assembly.EntryPoint.Invoke(null, null));
            // Windows Forms expects its UI thread to be in a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the test process alive if the window never
            // closes.
            ui.IsBackground = true;
            ui.Start();
            // Page and the tests need both a window handle and a tabParentKey, which names the tab
            // that holds the chat page.
            Assert.True(Eventually(() => Program.Window != null && Program.Window.IsHandleCreated && Program.Window.tabParentKey != null), "the main window did not load");
        }

        /// <summary>
        /// Kills the processes first, then closes the window if a test has not already done so.
        /// </summary>
        public void Dispose()
        {
            foreach (Process server in new Process[] { bnet, site, windowManager })
            {
                if (server != null && !server.HasExited)
                {
                    server.Kill();
                }
            }
            // Job14 exits the program itself, so by then the window is disposed and Close is
            // skipped.
            if (!Program.Window.IsDisposed && Program.Window.IsHandleCreated)
            {
                Ui(() => Program.Window.Close());
            }
        }

        /// <summary>
        /// The program reads this file, and the tests both change it and check what the program
        /// saved there.
        /// </summary>
        public static string ConfigPath
        {
            get { return Path.Combine(Folder, "files", "config.xml"); }
        }

        /// <summary>
        /// Output and error are drained asynchronously into empty handlers, so a child never blocks
        /// on a full pipe. Standard input stays open so that Broadcast can write to the server.
        /// </summary>
        private static Process Start(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.WorkingDirectory = Folder;
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        /// <summary>
        /// A completed TCP connect means the port is listening, and a refused one throws
        /// SocketException, giving false. The client is closed at once.
        /// </summary>
        private static bool Listening(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>Sends a line to the Battle.net stand-in's console, which broadcasts it.</summary>
        public static void Broadcast(string text)
        {
            // Flush sends the line immediately rather than when the writer's buffer fills.
            bnet.StandardInput.WriteLine(text);
            bnet.StandardInput.Flush();
        }

        /// <summary>
        /// Calls the condition every 100 ms until it returns true or the time runs out. With the
        /// default of 20 seconds that is about 200 tries. Callers assert the result.
        /// </summary>
        public static bool Eventually(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                try
                {
                    if (condition())
                    {
                        return true;
                    }
                }
                catch (InvalidOperationException)
                {
                    // a bot's list changed under us while it was read; read it again
                }
                catch (ArgumentException)
                {
                }
                // Exceptions other than the two caught above end the wait and reach the test.
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Control.Invoke runs the function on the window's thread, blocks until it returns and
        /// gives back its result as object, which is cast here.
        /// </summary>
        public static T Ui<T>(Func<T> function)
        {
            return (T)Program.Window.Invoke(function);
        }

        public static void Ui(Action action)
        {
            Program.Window.Invoke(action);
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, so
        /// GetValue then throws NullReferenceException.
        /// </summary>
        public static object Member(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Calls a private instance method. An exception thrown inside it arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Clicks one of the main window's menu items, as a user does.</summary>
        public static void Click(string menuItem)
        {
            // The field is read and the click made on the UI thread, so the menu's handler runs
            // there as it would for a user.
            Ui(() => ((ToolStripMenuItem)Member(Program.Window, menuItem)).PerformClick());
        }

        /// <summary>
        /// The indexer returns null when no tab has that name, which Load and Unload wait on.
        /// </summary>
        public static TabPage Tab(string profile)
        {
            return Ui(() => Program.Window.tabControl.TabPages[profile]);
        }

        public static Bot Bot(string profile)
        {
            // This reads Manager.Bots from the test thread, so it can meet the list while it
            // changes. Eventually tolerates that. The result is null for a profile that is not
            // loaded.
            return Manager.Bots.FirstOrDefault(b => b.BotKey == profile);
        }

        public static string Chat(string profile)
        {
            // Joins the bot's stored chat lines, so that Contains and Count can search the whole
            // history at once.
            return string.Join("\n", Bot(profile).ChatHTML.ToArray());
        }

        /// <summary>The innerHTML of an element of the one chat page.</summary>
        public static string Page(string id)
        {
            return Ui(() =>
            {
                // The page is the first control of the tab named by tabParentKey. Job06 shows that
                // this control moves to the tab selected last.
                WebBrowser browser = (WebBrowser)Program.Window.tabControl.TabPages[Program.Window.tabParentKey].Controls[0];
                return browser.Document.GetElementById(id).InnerHtml;
            });
        }

        public static void Select(string profile)
        {
            // Main.tabControl_SelectedIndexChanged reads the bot's lists, which its own thread
            // fills: let a burst of events (a join and the users that follow it) settle first.
            Thread.Sleep(300);
            // Setting SelectedTab on the UI thread raises the same SelectedIndexChanged handler a
            // user's click would.
            Ui(() => Program.Window.tabControl.SelectedTab = Program.Window.tabControl.TabPages[profile]);
        }

        /// <summary>Loads a profile through Bot > Load/Unload Profiles unless its tab is open.</summary>
        public static void Load(string profile)
        {
            if (Tab(profile) == null)
            {
                // Each profile has an item named after it under loadProfile. The same click loads
                // or unloads the profile, as Unload shows.
                Ui(() => ((ToolStripMenuItem)Member(Program.Window, "loadProfile")).DropDownItems[profile].PerformClick());
                Assert.True(Eventually(() => Tab(profile) != null), profile + " did not load");
            }
        }

        /// <summary>Unloads a profile through Bot > Load/Unload Profiles.</summary>
        public static void Unload(string profile)
        {
            Ui(() => ((ToolStripMenuItem)Member(Program.Window, "loadProfile")).DropDownItems[profile].PerformClick());
            Assert.True(Eventually(() => Tab(profile) == null), profile + " did not unload");
        }

        /// <summary>Connects the profiles afresh, one after another, to their home channel.</summary>
        public static void Rejoin(params string[] profiles)
        {
            // All profiles disconnect before any reconnects, so each later profile joins after the
            // earlier ones. Job04 relies on this when Reticle sees Second join.
            foreach (string profile in profiles)
            {
                Disconnect(profile);
            }
            foreach (string profile in profiles)
            {
                Connect(profile);
            }
        }

        public static void Connect(string profile)
        {
            Load(profile);
            if (!Bot(profile).IsConnected())
            {
                // Counting the joins beforehand keeps an older join in the history from passing
                // the wait.
                int joined = Count(Chat(profile), "Joined Channel");
                Select(profile);
                Click("connectToolStripMenuItem");
                Assert.True(Eventually(() => Count(Chat(profile), "Joined Channel") > joined), profile + " did not reach its channel");
            }
        }

        public static void Disconnect(string profile)
        {
            if (Bot(profile) != null && Bot(profile).IsConnected())
            {
                Select(profile);
                Click("disconnectToolStripMenuItem");
                Assert.True(Eventually(() => !Bot(profile).IsConnected()));
            }
        }

        /// <summary>Types a line into the input box of the profile's tab and presses Enter.</summary>
        public static void Send(string profile, string text)
        {
            Select(profile);
            Ui(() =>
            {
                // The text is set and the key-up handler called directly with Enter, as if the
                // user had typed the line.
                TextBox box = (TextBox)Member(Program.Window, "txtSend");
                box.Text = text;
                Call(Program.Window, "txtSend_KeyUp", box, new KeyEventArgs(Keys.Return));
            });
        }

        /// <summary>
        /// Counts matches that do not overlap, because each search resumes after the last match.
        /// For example, Count("aaaa", "aa") finds indexes 0 and 2 and returns 2. A text without the
        /// part gives 0.
        /// </summary>
        public static int Count(string text, string part)
        {
            int count = 0;
            for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + part.Length))
            {
                count++;
            }
            return count;
        }

        public static T OpenForm<T>() where T : Form
        {
            T form = null;
            // The assignment inside the lambda keeps the form that was found, so it can be
            // returned after the wait.
            Assert.True(Eventually(() => (form = Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault())) != null), typeof(T).Name + " did not open");
            return form;
        }

        /// <summary>Closes the message boxes shown, one after another, and returns their texts.</summary>
        public static List<string> CloseMessageBoxes(int count)
        {
            List<string> texts = new List<string>();
            List<Form> closed = new List<Form>();
            for (int i = 0; i < count; i++)
            {
                Form box = null;
                // ToArray copies OpenForms while boxes open and close. Boxes are matched by Mono's
                // message box type name, and the closed list stops a box that is still closing
                // from being taken twice.
                Assert.True(Eventually(() => (box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible && !closed.Contains(f))) != null), "no message box " + (i + 1));
                texts.Add(Text(box));
                closed.Add(box);
                // The box's own Invoke closes it on the thread that shows it.
                box.Invoke((MethodInvoker)box.Close);
                Assert.True(Eventually(() => box.IsDisposed || !box.Visible));
            }
            return texts;
        }

        private static string Text(Form box)
        {
            // Reads the message text from the private field of Mono's message box form.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }
    }

    /// <summary>Runs the tests in the order of their names (Job01 first, the exit last).</summary>
    public class ByName : ITestCaseOrderer
    {
        /// <summary>
        /// Ordinal sort of method names: the Job number orders the jobs, and the rest of the name
        /// orders tests within a job. So Job02_AServerThatIsNotThere runs before
        /// Job02_ConnectShows, and Job14, which exits the program, runs last.
        /// </summary>
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
