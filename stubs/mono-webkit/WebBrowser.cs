// Stand-in renderer for Mono's WebBrowser control: Mono has no browser engine on this machine.
// With MONO_BROWSER_ENGINE=webkit, Mono loads this assembly ("mono-webkit") from the program's
// folder and creates Mono.WebKit.WebBrowser. It loads the page into an AngleSharp DOM with its
// scripts running (AngleSharp.Js), hands Mono that document, and shows the page's text plainly in
// the control, top to bottom. It is not a browser; members no caller needs throw.
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Scripting;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser
    {
        private readonly JsScriptingService scripting = new JsScriptingService();
        private Control host;
        private TextBox view;
        private Document document;

        public bool Load(IntPtr handle, int width, int height)
        {
            host = Control.FromHandle(handle);
            view = new TextBox();
            view.Multiline = true;
            view.ReadOnly = true;
            view.ScrollBars = ScrollBars.Vertical;
            view.BackColor = System.Drawing.Color.Black;
            view.ForeColor = System.Drawing.Color.White;
            view.Dock = DockStyle.Fill;
            host.Controls.Add(view);
            // Mono shrinks a docked multiline TextBox to one line each time it recreates its
            // handle (as ShowInTaskbar does to the whole window): lay the page out again after.
            view.HandleCreated += delegate { view.BeginInvoke((MethodInvoker)host.PerformLayout); };
            return true;
        }

        public bool Initialized { get { return host != null; } }
        public IDocument Document { get { return document; } }
        public INavigation Navigation { get { return new Navigator(this); } }

        public void Activate() { }
        public void Deactivate() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }

        /// <summary>Loads a page from a file into the DOM, runs its scripts and signals the load.</summary>
        internal void Go(string url)
        {
            Uri uri = new Uri(url.Replace('\\', '/'));
            string html = File.ReadAllText(uri.LocalPath);
            IConfiguration config = Configuration.Default.With(scripting).WithDefaultLoader();
            AngleSharp.Dom.IDocument dom = Task.Run(() => BrowsingContext.New(config).OpenAsync(r => r.Content(html).Address(uri.AbsoluteUri))).Result;
            document = new Document(this, dom);
            Show();
            Signal();
        }

        /// <summary>
        /// Raises the three load events, so the control's document is complete again. Mono's
        /// control also reloads (WebBrowser.Refresh) when it is disabled or enabled, as a modal
        /// dialog does to the form: that keeps the page as it stands, as Windows does.
        /// </summary>
        internal void Signal()
        {
            string address = document.Dom.Url;
            host.BeginInvoke((MethodInvoker)delegate
            {
                LoadStarted?.Invoke(this, new LoadStartedEventArgs(address, ""));
                LoadCommited?.Invoke(this, new LoadCommitedEventArgs(address));
                LoadFinished?.Invoke(this, new LoadFinishedEventArgs(address));
            });
        }

        internal object Evaluate(string script)
        {
            object result = scripting.EvaluateScript(document.Dom, script, "text/javascript", null);
            Show();
            return result;
        }

        /// <summary>Shows the page's text: one line a block, the newest in view.</summary>
        internal void Show()
        {
            StringBuilder text = new StringBuilder();
            Flatten(document.Dom.Body, text);
            view.Text = text.ToString().Trim().Replace("\n", Environment.NewLine);
            view.SelectionStart = view.TextLength;
            view.ScrollToCaret();
        }

        private static void Flatten(AngleSharp.Dom.INode node, StringBuilder text)
        {
            foreach (AngleSharp.Dom.INode child in node.ChildNodes)
            {
                AngleSharp.Dom.IElement element = child as AngleSharp.Dom.IElement;
                if (element == null)
                {
                    if (child.NodeType == AngleSharp.Dom.NodeType.Text)
                    {
                        text.Append(child.TextContent.Replace('\n', ' '));
                    }
                    continue;
                }
                if (element.LocalName == "script" || element.LocalName == "style")
                {
                    continue;
                }
                if (element.LocalName == "td")
                {
                    text.Append(' ');
                }
                Flatten(element, text);
                if (element.LocalName == "div" || element.LocalName == "tr" || element.LocalName == "br")
                {
                    if (text.Length > 0 && text[text.Length - 1] != '\n')
                    {
                        text.Append('\n');
                    }
                }
            }
        }

        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event AlertEventHandler Alert { add { } remove { } }
        public event ContextMenuEventHandler ContextMenuShown { add { } remove { } }
        public event CreateNewWindowEventHandler CreateNewWindow { add { } remove { } }
        public event EventHandler Focus { add { } remove { } }
        public event NodeEventHandler KeyDown { add { } remove { } }
        public event NodeEventHandler KeyPress { add { } remove { } }
        public event NodeEventHandler KeyUp { add { } remove { } }
        public event NodeEventHandler MouseClick { add { } remove { } }
        public event NodeEventHandler MouseDoubleClick { add { } remove { } }
        public event NodeEventHandler MouseDown { add { } remove { } }
        public event NodeEventHandler MouseEnter { add { } remove { } }
        public event NodeEventHandler MouseLeave { add { } remove { } }
        public event NodeEventHandler MouseMove { add { } remove { } }
        public event NodeEventHandler MouseUp { add { } remove { } }
        public event NavigationRequestedEventHandler NavigationRequested { add { } remove { } }
        public event ProgressChangedEventHandler ProgressChanged { add { } remove { } }
        public event SecurityChangedEventHandler SecurityChanged { add { } remove { } }
        public event StatusChangedEventHandler StatusChanged { add { } remove { } }

        public bool Offline { get { return false; } set { } }
        public IWindow Window { get { throw new NotSupportedException(); } }
        public void ExecuteScript(string script) { Evaluate(script); }
        public void Render(byte[] data) { throw new NotSupportedException(); }
        public void Render(string html) { throw new NotSupportedException(); }
        public void Render(string html, string uri, string contentType) { throw new NotSupportedException(); }
    }

    internal class Navigator : INavigation
    {
        private readonly WebBrowser browser;

        public Navigator(WebBrowser browser) { this.browser = browser; }

        public void Go(string url) { browser.Go(url); }
        public void Go(string url, LoadFlags flags) { browser.Go(url); }
        public void Stop() { }

        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 1; } }
        public bool Back() { throw new NotSupportedException(); }
        public bool Forward() { throw new NotSupportedException(); }
        public void Go(int index) { throw new NotSupportedException(); }
        public void Go(int index, bool relative) { throw new NotSupportedException(); }
        public void Home() { throw new NotSupportedException(); }
        public void Reload() { browser.Signal(); }
        public void Reload(ReloadOption option) { browser.Signal(); }
    }
}
