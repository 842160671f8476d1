// Stand-in for a browser engine, which Mono's WinForms WebBrowser loads when MONO_BROWSER_ENGINE=webkit.
// It fetches the page, parses it with HtmlAgilityPack and serves that DOM to the control; it draws nothing.
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Text;
using HtmlAgilityPack;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

#pragma warning disable 67

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private WebClient client;
        private Node document;

        public bool Load(IntPtr handle, int width, int height) { return true; }
        public IDocument Document { get { return document; } }
        public INavigation Navigation { get { return this; } }

        // Loads the page when it has come, on the control's thread; a page that can't be fetched loads empty.
        public void Go(string url)
        {
            WebClient wc = client = new WebClient { Encoding = Encoding.UTF8 };
            wc.DownloadStringCompleted += (sender, e) =>
            {
                if (wc != client)
                    return;
                HtmlDocument html = new HtmlDocument();
                html.LoadHtml(e.Error == null ? e.Result : "");
                document = new Node(html.DocumentNode, url);
                // All three load events fire together once the page has arrived, whereas a real
                // engine raises LoadStarted when navigation begins.
                LoadStarted?.Invoke(this, new LoadStartedEventArgs(url, null));
                LoadCommited?.Invoke(this, new LoadCommitedEventArgs(url));
                LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));
            };
            wc.DownloadStringAsync(new Uri(url));
        }

        /// <summary>
        /// The load flags are ignored, so any reload or cache flag loads the page the same way.
        /// </summary>
        public void Go(string url, LoadFlags flags) { Go(url); }

        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;
        public void Activate() { }
        public void Deactivate() { }
        public void ExecuteScript(string script) { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }
        public bool Initialized { get; }
        public bool Offline { get; set; }
        public IWindow Window { get; }
        /// <summary>
        /// No history is kept: Back and Forward always give false, and Go by index, Home, Reload
        /// and Stop do nothing, unlike a real engine.
        /// </summary>
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Home() { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { }
        public bool CanGoBack { get; }
        public bool CanGoForward { get; }
        public int HistoryCount { get; }
    }

    internal class Elements : ArrayList, IElementCollection
    {
        IElement IElementCollection.this[int index] { get { return (IElement)this[index]; } set { this[index] = value; } }
        INode INodeList.this[int index] { get { return (INode)this[index]; } set { this[index] = value; } }
    }

    // A document or an element of the parsed page.
    internal class Node : IDocument, IElement
    {
        private readonly HtmlNode node;

        public Node(HtmlNode node, string url)
        {
            this.node = node;
            Url = url;
        }

        public string Url { get; }

        private Elements List(System.Collections.Generic.IEnumerable<HtmlNode> nodes)
        {
            Elements list = new Elements();
            foreach (HtmlNode n in nodes)
                list.Add(new Node(n, Url));
            return list;
        }

        public IElementCollection GetElementsByTagName(string name) { return List(node.Descendants(name.ToLowerInvariant())); }

        public IElement GetElementById(string id)
        {
            HtmlNode found = node.OwnerDocument.GetElementbyId(id);
            return found == null ? null : new Node(found, Url);
        }

        public IElementCollection Children { get { return List(node.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element)); } }

        // As on Windows: "classname" reads the class attribute, and a missing attribute gives "".
        public string GetAttribute(string name) { return node.GetAttributeValue(name == "classname" ? "class" : name, ""); }

        /// <summary>
        /// Setting InnerText is ignored, whereas in a real DOM it replaces the element's content.
        /// </summary>
        public string InnerText { get { return Text(node); } set { } }

        private static string Text(HtmlNode n)
        {
            if (n.Name == "br")
                return "\r\n";
            if (n.NodeType == HtmlNodeType.Text)
                return WebUtility.HtmlDecode(n.InnerText);
            return string.Concat(n.ChildNodes.Select(Text));
        }

        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnBlur, OnFocus;
        public event EventHandler LoadStopped;
        public INode AppendChild(INode child) { return null; }
        public IElement AppendChild(IElement child) { return null; }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void FireEvent(string eventName) { }
        public INode InsertBefore(INode newChild, INode refChild) { return null; }
        public INode RemoveChild(INode child) { return null; }
        public INode ReplaceChild(INode newChild, INode oldChild) { return null; }
        public IntPtr AccessibleObject { get; }
        public IAttributeCollection Attributes { get; }
        public INodeList ChildNodes { get; }
        public INode FirstChild { get; }
        public INode LastChild { get; }
        public string LocalName { get; }
        public INode Next { get; }
        public IDocument Owner { get; }
        public INode Parent { get; }
        public INode Previous { get; }
        public NodeType Type { get; }
        public string Value { get; set; }
        public IAttribute CreateAttribute(string name) { return null; }
        public IElement CreateElement(string tagName) { return null; }
        public IElement GetElement(int x, int y) { return null; }
        public string InvokeScript(string script) { return null; }
        public void Write(string text) { }
        public IElement Active { get; }
        public string ActiveLinkColor { get; set; }
        public IElementCollection Anchors { get; }
        public IElementCollection Applets { get; }
        public string BackColor { get; set; }
        public string Background { get; set; }
        public IElement Body { get; }
        public string Charset { get; set; }
        public string Cookie { get; set; }
        public IDocumentType DocType { get; }
        public IElement DocumentElement { get; }
        public string Domain { get; }
        public string ForeColor { get; set; }
        public IElementCollection Forms { get; }
        public IElementCollection Images { get; }
        public IDOMImplementation Implementation { get; }
        public string LinkColor { get; set; }
        public IElementCollection Links { get; }
        public IStylesheetList Stylesheets { get; }
        public string Title { get; set; }
        public string VisitedLinkColor { get; set; }
        public IWindow Window { get; }
        public void Blur() { }
        public void Focus() { }
        /// <summary>
        /// HasAttribute always gives false, even where GetAttribute finds a value, unlike a real
        /// DOM.
        /// </summary>
        public bool HasAttribute(string name) { return false; }
        public void ScrollIntoView(bool alignWithTop) { }
        public void SetAttribute(string name, string value) { }
        public IElementCollection All { get; }
        public int ClientHeight { get; }
        public int ClientWidth { get; }
        public System.IO.Stream ContentStream { get; }
        public bool Disabled { get; set; }
        public string InnerHTML { get; set; }
        public int OffsetHeight { get; }
        public int OffsetLeft { get; }
        public IElement OffsetParent { get; }
        public int OffsetTop { get; }
        public int OffsetWidth { get; }
        public string OuterHTML { get; set; }
        public string OuterText { get; set; }
        public int ScrollHeight { get; }
        public int ScrollLeft { get; set; }
        public int ScrollTop { get; set; }
        public int ScrollWidth { get; }
        public string Style { get; set; }
        public int TabIndex { get; set; }
        public string TagName { get; }
    }
}
