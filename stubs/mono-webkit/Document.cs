// Stand-in renderer for Mono's WebBrowser control: the page's document and elements as Mono's
// HtmlDocument and HtmlElement reach them. Only what they call works; the rest throws.
using System;
using System.IO;
using System.Text;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    internal class Node : INode
    {
        public override bool Equals(object obj) { return base.Equals(obj); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Most Node and Document members throw NotSupportedException in this stub, while a real
        /// DOM node returns its children, parent, attributes and value.
        /// </summary>
        public INode AppendChild(INode child) { throw new NotSupportedException(); }
        /// <summary>
        /// Attaching and detaching handlers does nothing here, and the event accessors below ignore
        /// their handlers, so DOM events never reach the application as they would from a rendering
        /// engine.
        /// </summary>
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void FireEvent(string eventName) { throw new NotSupportedException(); }
        public INode InsertBefore(INode newChild, INode refChild) { throw new NotSupportedException(); }
        public INode RemoveChild(INode child) { throw new NotSupportedException(); }
        public INode ReplaceChild(INode newChild, INode oldChild) { throw new NotSupportedException(); }
        public IntPtr AccessibleObject { get { throw new NotSupportedException(); } }
        public IAttributeCollection Attributes { get { throw new NotSupportedException(); } }
        public INodeList ChildNodes { get { throw new NotSupportedException(); } }
        public INode FirstChild { get { throw new NotSupportedException(); } }
        public INode LastChild { get { throw new NotSupportedException(); } }
        public virtual string LocalName { get { throw new NotSupportedException(); } }
        public INode Next { get { throw new NotSupportedException(); } }
        public IDocument Owner { get { throw new NotSupportedException(); } }
        public INode Parent { get { throw new NotSupportedException(); } }
        public INode Previous { get { throw new NotSupportedException(); } }
        public virtual NodeType Type { get { throw new NotSupportedException(); } }
        public string Value { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public event NodeEventHandler Click { add { } remove { } }
        public event NodeEventHandler DoubleClick { add { } remove { } }
        public event NodeEventHandler KeyDown { add { } remove { } }
        public event NodeEventHandler KeyPress { add { } remove { } }
        public event NodeEventHandler KeyUp { add { } remove { } }
        public event NodeEventHandler MouseDown { add { } remove { } }
        public event NodeEventHandler MouseEnter { add { } remove { } }
        public event NodeEventHandler MouseLeave { add { } remove { } }
        public event NodeEventHandler MouseMove { add { } remove { } }
        public event NodeEventHandler MouseOver { add { } remove { } }
        public event NodeEventHandler MouseUp { add { } remove { } }
        public event NodeEventHandler OnBlur { add { } remove { } }
        public event NodeEventHandler OnFocus { add { } remove { } }
    }

    internal class Document : Node, IDocument
    {
        private readonly WebBrowser browser;

        public Document(WebBrowser browser, AngleSharp.Dom.IDocument dom)
        {
            this.browser = browser;
            Dom = dom;
        }

        public AngleSharp.Dom.IDocument Dom { get; private set; }

        public IElement GetElementById(string id)
        {
            AngleSharp.Dom.IElement element = Dom.GetElementById(id);
            return element == null ? null : new Element(browser, element);
        }

        /// <summary>
        /// Mono hands "eval ('name("arg")');" with the argument unescaped, or "eval ('name()');":
        /// the page's function of that name is called with the argument as a string.
        /// </summary>
        public string InvokeScript(string script)
        {
            // The eval string is not run as given but rebuilt into a direct call. For eval
            // ('say("a"b")'); the name is say and the argument's inner text a"b is escaped, so
            // say("a\"b") is what gets evaluated.
            string call = script.Substring(script.IndexOf("('") + 2);
            call = call.Substring(0, call.LastIndexOf("')"));
            int open = call.IndexOf('(');
            string argument = call.Substring(open + 1, call.Length - open - 2);
            StringBuilder js = new StringBuilder(call.Substring(0, open)).Append('(');
            if (argument.Length >= 2)
            {
                js.Append('"');
                foreach (char c in argument.Substring(1, argument.Length - 2))
                {
                    switch (c)
                    {
                        case '\\': js.Append("\\\\"); break;
                        case '"': js.Append("\\\""); break;
                        case '\n': js.Append("\\n"); break;
                        case '\r': js.Append("\\r"); break;
                        case '\u2028': js.Append("\\u2028"); break;
                        case '\u2029': js.Append("\\u2029"); break;
                        default: js.Append(c); break;
                    }
                }
                js.Append('"');
            }
            object result = browser.Evaluate(js.Append(')').ToString());
            return result == null ? null : result.ToString();
        }

        public override NodeType Type { get { return NodeType.Document; } }
        public IElement Body { get { return new Element(browser, Dom.Body); } }
        public IElement DocumentElement { get { return new Element(browser, Dom.DocumentElement); } }
        public string Title { get { return Dom.Title; } set { Dom.Title = value; } }
        public string Url { get { return Dom.Url; } }
        public string Charset { get { return Dom.CharacterSet; } set { } }

        public IAttribute CreateAttribute(string name) { throw new NotSupportedException(); }
        public IElement CreateElement(string tagName) { throw new NotSupportedException(); }
        public IElement GetElement(int x, int y) { throw new NotSupportedException(); }
        public IElementCollection GetElementsByTagName(string id) { throw new NotSupportedException(); }
        public void Write(string text) { throw new NotSupportedException(); }
        public IElement Active { get { throw new NotSupportedException(); } }
        public string ActiveLinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Anchors { get { throw new NotSupportedException(); } }
        public IElementCollection Applets { get { throw new NotSupportedException(); } }
        public string BackColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public string Background { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public string Cookie { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IDocumentType DocType { get { throw new NotSupportedException(); } }
        public string Domain { get { throw new NotSupportedException(); } }
        public string ForeColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Forms { get { throw new NotSupportedException(); } }
        public IElementCollection Images { get { throw new NotSupportedException(); } }
        public IDOMImplementation Implementation { get { throw new NotSupportedException(); } }
        public string LinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Links { get { throw new NotSupportedException(); } }
        public IStylesheetList Stylesheets { get { throw new NotSupportedException(); } }
        public string VisitedLinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IWindow Window { get { throw new NotSupportedException(); } }
        public event EventHandler LoadStopped { add { } remove { } }
    }

    internal class Element : Node, IElement
    {
        private readonly WebBrowser browser;
        private readonly AngleSharp.Dom.IElement element;

        public Element(WebBrowser browser, AngleSharp.Dom.IElement element)
        {
            this.browser = browser;
            this.element = element;
        }

        public override bool Equals(object obj)
        {
            Element other = obj as Element;
            return other != null && other.element == element;
        }

        public override int GetHashCode() { return element.GetHashCode(); }

        public string InnerHTML
        {
            get { return element.InnerHtml; }
            set
            {
                element.InnerHtml = value;
                browser.Show();
            }
        }

        public string OuterHTML { get { return element.OuterHtml; } set { throw new NotSupportedException(); } }
        public string InnerText { get { return element.TextContent; } set { element.TextContent = value; browser.Show(); } }
        public string TagName { get { return element.TagName; } }
        public override string LocalName { get { return element.LocalName; } }
        public override NodeType Type { get { return NodeType.Element; } }
        public string GetAttribute(string name) { return element.GetAttribute(name); }
        public bool HasAttribute(string name) { return element.HasAttribute(name); }
        public void SetAttribute(string name, string value) { element.SetAttribute(name, value); browser.Show(); }
        /// <summary>
        /// ScrollTop and ScrollLeft always read 0 and ignore writes, whereas in a rendering engine
        /// they report and move the element's scroll position.
        /// </summary>
        public int ScrollTop { get { return 0; } set { } }
        public int ScrollLeft { get { return 0; } set { } }

        public IElement AppendChild(IElement child) { throw new NotSupportedException(); }
        /// <summary>
        /// Blur, Focus and ScrollIntoView do nothing here, while a browser would move focus or
        /// scroll the element into view.
        /// </summary>
        public void Blur() { }
        public void Focus() { }
        public IElementCollection GetElementsByTagName(string id) { throw new NotSupportedException(); }
        public void ScrollIntoView(bool alignWithTop) { }
        public IElementCollection All { get { throw new NotSupportedException(); } }
        public IElementCollection Children { get { throw new NotSupportedException(); } }
        public int ClientHeight { get { throw new NotSupportedException(); } }
        public int ClientWidth { get { throw new NotSupportedException(); } }
        public Stream ContentStream { get { throw new NotSupportedException(); } }
        public bool Disabled { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int OffsetHeight { get { throw new NotSupportedException(); } }
        public int OffsetLeft { get { throw new NotSupportedException(); } }
        public IElement OffsetParent { get { throw new NotSupportedException(); } }
        public int OffsetTop { get { throw new NotSupportedException(); } }
        public int OffsetWidth { get { throw new NotSupportedException(); } }
        public string OuterText { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int ScrollHeight { get { throw new NotSupportedException(); } }
        public int ScrollWidth { get { throw new NotSupportedException(); } }
        public string Style { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int TabIndex { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
    }
}
