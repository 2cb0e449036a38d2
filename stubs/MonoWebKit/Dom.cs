// Stand-in for a browser engine: Mono has none here. This engine is for local runs and tests only.
// The page model that Mono's HtmlDocument, HtmlElement and HtmlWindow call, over an HtmlAgilityPack
// document. Members the program never reaches do nothing or return empty values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Mono.WebBrowser.DOM;
using HtmlAgilityPack;

namespace Mono.WebKit
{
#pragma warning disable 67 // events Mono may subscribe to but this engine never raises
	// Common node members; Element and Document add the rest.
	public abstract class Node : INode
	{
		readonly Document doc;
		internal readonly HtmlNode Html;

		protected Node(Document doc, HtmlNode html) { this.doc = doc; Html = html; }
		internal Document Doc => doc ?? (Document)this;

		public override bool Equals(object obj) => obj is Node other && other.Html == Html;
		public override int GetHashCode() => Html.GetHashCode();

		/// <summary>
		/// InsertBefore, ReplaceChild and RemoveChild leave the tree unchanged and give null in
		/// this stub, unlike a browser DOM, where each changes the tree and returns a node. Only
		/// AppendChild moves anything.
		/// </summary>
		public INode InsertBefore(INode newChild, INode refChild) => null;
		public INode ReplaceChild(INode newChild, INode oldChild) => null;
		public INode RemoveChild(INode child) => null;
		public INode AppendChild(INode child) => Doc.Wrap(Html.AppendChild(((Node)child).Html));
		public void FireEvent(string eventName) { }
		public void AttachEventHandler(string eventName, EventHandler handler) { }
		public void DetachEventHandler(string eventName, EventHandler handler) { }
		public void AttachEventHandler(string eventName, Delegate handler) { }
		public void DetachEventHandler(string eventName, Delegate handler) { }

		public IAttributeCollection Attributes => null;
		/// <summary>
		/// ChildNodes is always empty here, and FirstChild, LastChild, Next, Parent and Previous
		/// are always null, unlike a browser DOM, where they give the node's real neighbours. Only
		/// GetElementsByTagName, GetElementById, Forms and Body reach other elements.
		/// </summary>
		public INodeList ChildNodes => Doc.Empty;
		public INode FirstChild => null;
		public INode LastChild => null;
		public string LocalName => Html.Name;
		public INode Next => null;
		public abstract IDocument Owner { get; }
		public INode Parent => null;
		public INode Previous => null;
		public abstract NodeType Type { get; }
		public string Value { get => null; set { } }
		public IntPtr AccessibleObject => IntPtr.Zero;

		public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;
	}

	public class Element : Node, IElement
	{
		internal Element(Document doc, HtmlNode html) : base(doc, html) { }

		// Mono's HtmlElement.InvokeMember takes the element's Owner right before InvokeScript.
		public override IDocument Owner { get { Doc.Target = Html; return Doc; } }
		public override NodeType Type => NodeType.Element;

		public IElement AppendChild(IElement child) => (IElement)Doc.Wrap(Html.AppendChild(((Node)child).Html));
		public void Blur() { }
		public void Focus() { }
		public bool HasAttribute(string name) => Html.Attributes[name] != null;

		// A form field's value: the value attribute, a textarea's text, a select's chosen option.
		public string GetAttribute(string name)
		{
			Doc.Touch(Html);
			if (name.ToLowerInvariant() == "value") {
				if (Html.Name == "textarea") return Markup.TextOf(Html);
				if (Html.Name == "select") return Markup.Selected(Html).Select(Markup.OptionValue).FirstOrDefault() ?? "";
			}
			return Markup.Attr(Html, name);
		}

		public void SetAttribute(string name, string value)
		{
			Doc.Touch(Html);
			name = name.ToLowerInvariant();
			if (name == "value" && Html.Name == "textarea") {
				InnerText = value;
			} else if (name == "value" && Html.Name == "select") {
				foreach (HtmlNode option in Html.Descendants("option")) {
					option.Attributes.Remove("selected");
					if (Markup.OptionValue(option) == value) option.SetAttributeValue("selected", "selected");
				}
			} else {
				// Checking a radio button unchecks the others of its group.
				if (name == "checked" && Html.Name == "input" && Markup.Attr(Html, "type").ToLowerInvariant() == "radio")
					foreach (HtmlNode other in ((HtmlNode)Html.Ancestors("form").FirstOrDefault() ?? Doc.Root).Descendants("input"))
						if (other != Html && Markup.Attr(other, "type").ToLowerInvariant() == "radio" && Markup.Attr(other, "name") == Markup.Attr(Html, "name"))
							other.Attributes.Remove("checked");
				Html.SetAttributeValue(name, Markup.Encode(value ?? ""));
			}
		}

		public IElementCollection GetElementsByTagName(string name) { Doc.Touch(Html); return Doc.ByTag(Html, name); }
		public void ScrollIntoView(bool alignWithTop) { }

		/// <summary>
		/// All and Children give an empty list here even when the element has children, unlike a
		/// browser DOM. The sizes and offsets below are fixed at 0 or null, since no page is laid
		/// out.
		/// </summary>
		public IElementCollection All => Doc.Empty;
		public IElementCollection Children => Doc.Empty;
		public int ClientWidth => 0;
		public int ClientHeight => 0;
		public int ScrollHeight => 0;
		public int ScrollWidth => 0;
		public int ScrollLeft { get => 0; set { } }
		public int ScrollTop { get => 0; set { } }
		public int OffsetHeight => 0;
		public int OffsetWidth => 0;
		public int OffsetLeft => 0;
		public int OffsetTop => 0;
		public IElement OffsetParent => null;

		public string InnerText {
			get => Markup.TextOf(Html);
			set {
				Doc.Touch(Html);
				Html.RemoveAllChildren();
				Html.AppendChild(Doc.HtmlDoc.CreateTextNode(Markup.Encode(value ?? "")));
			}
		}
		// The markup as served (tags and attribute quoting kept), which the program's parsers read.
		public string InnerHTML { get => Html.InnerHtml; set => Html.InnerHtml = value ?? ""; }
		public string OuterText { get => InnerText; set { } }
		public string OuterHTML { get => Html.OuterHtml; set { } }
		public string Style { get => ""; set { } }
		public int TabIndex { get => 0; set { } }
		public string TagName => Html.Name.ToUpperInvariant();
		public bool Disabled { get => false; set { } }
		public Stream ContentStream => null;
	}

	public class Document : Node, IDocument
	{
		internal readonly WebBrowser Browser;
		internal readonly HtmlDocument HtmlDoc;
		internal readonly string Address, FetchUrl;
		internal readonly Encoding Encoding;
		internal HtmlNode Target, LastForm;

		internal Document(WebBrowser browser, string url, string fetchUrl, string html, Encoding encoding)
			: this(browser, url, fetchUrl, Parse(html), encoding) { }

		Document(WebBrowser browser, string url, string fetchUrl, HtmlDocument html, Encoding encoding) : base(null, html.DocumentNode)
		{
			Browser = browser; Address = url; FetchUrl = fetchUrl; HtmlDoc = html; Encoding = encoding;
		}

		static HtmlDocument Parse(string html)
		{
			var doc = new HtmlDocument { OptionOutputOriginalCase = true };
			doc.LoadHtml(html);
			return doc;
		}

		internal HtmlNode Root => HtmlDoc.DocumentNode;
		internal INode Wrap(HtmlNode node) => node == null ? null : new Element(this, node);
		internal ElementList Empty => new ElementList(Enumerable.Empty<INode>());
		IElement WrapElement(HtmlNode node) => (IElement)Wrap(node);

		// Remembers the form the program works in, for a submit whose element is not known.
		internal void Touch(HtmlNode node)
		{
			HtmlNode form = node.Name == "form" ? node : node.Ancestors("form").FirstOrDefault();
			if (form != null) LastForm = form;
		}

		internal ElementList ByTag(HtmlNode scope, string name) =>
			new ElementList(scope.Descendants().Where(n => n.NodeType == HtmlNodeType.Element && (name == "*" || n.Name == name.ToLowerInvariant())).Select(Wrap));

		public override IDocument Owner => null;
		public override NodeType Type => NodeType.Document;

		public IAttribute CreateAttribute(string name) => null;
		public IElement CreateElement(string tagName) => WrapElement(HtmlDoc.CreateElement(tagName));
		public IElement GetElementById(string id) =>
			WrapElement(Root.Descendants().FirstOrDefault(n => n.NodeType == HtmlNodeType.Element && Markup.Attr(n, "id") == id));
		/// <summary>
		/// This always gives null here, unlike a browser, which gives the element drawn at that
		/// point.
		/// </summary>
		public IElement GetElement(int x, int y) => null;
		public IElementCollection GetElementsByTagName(string name) => ByTag(Root, name);
		/// <summary>
		/// The text is dropped here, unlike a browser's document.write, which adds it to the page.
		/// </summary>
		public void Write(string text) { }
		public string InvokeScript(string script) => Browser.Invoke(this, script);

		public IElement Active => null;
		public string ActiveLinkColor { get => ""; set { } }
		public IElementCollection Anchors => Empty;
		public IElementCollection Applets => Empty;
		public string Background { get => ""; set { } }
		public string BackColor { get => ""; set { } }
		// A page without a body element (a bare fragment) gives its whole markup as the body.
		public IElement Body => WrapElement(Root.Descendants("body").FirstOrDefault() ?? Root);
		public string Charset { get => Encoding.WebName; set { } }
		/// <summary>
		/// This always reads "" and ignores a set, unlike a browser's document.cookie. Cookies
		/// exist only in the HTTP cookie store that the fetches use.
		/// </summary>
		public string Cookie { get => ""; set { } }
		public IElement DocumentElement => WrapElement(Root.Descendants("html").FirstOrDefault() ?? Root);
		public IDocumentType DocType => null;
		public string Domain => "";
		public string ForeColor { get => ""; set { } }
		public IElementCollection Forms => ByTag(Root, "form");
		public IElementCollection Images => Empty;
		public IDOMImplementation Implementation => null;
		public string LinkColor { get => ""; set { } }
		public IElementCollection Links => Empty;
		public IStylesheetList Stylesheets => null;
		public string Title {
			get { HtmlNode title = Root.Descendants("title").FirstOrDefault(); return title == null ? "" : Markup.TextOf(title).Trim(); }
			// A new title is ignored here, unlike a browser DOM, where setting it changes the
			// page's title element.
			set { }
		}
		public string Url => Address;
		public string VisitedLinkColor { get => ""; set { } }
		public IWindow Window => Browser.Window;
		public event EventHandler LoadStopped;
	}

	// Reading a page as a browser does.
	internal static class Markup
	{
		public static string Attr(HtmlNode node, string name) => node.Attributes[name]?.DeEntitizeValue ?? "";
		public static string Encode(string text) => text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");

		// The text a browser shows: text nodes with entities decoded, no script, style or comments.
		public static string TextOf(HtmlNode node)
		{
			if (node.NodeType == HtmlNodeType.Text) return HtmlEntity.DeEntitize(node.InnerText);
			if (node.Name == "script" || node.Name == "style" || node.NodeType == HtmlNodeType.Comment) return "";
			return string.Concat(node.ChildNodes.Select(TextOf));
		}

		public static IEnumerable<HtmlNode> Selected(HtmlNode select)
		{
			var options = select.Descendants("option").ToList();
			var chosen = options.Where(o => o.Attributes["selected"] != null).ToList();
			return chosen.Count > 0 || select.Attributes["multiple"] != null ? chosen : options.Take(1);
		}

		public static string OptionValue(HtmlNode option) => option.Attributes["value"] != null ? Attr(option, "value") : TextOf(option).Trim();
	}

	public class ElementList : ArrayList, IElementCollection
	{
		internal ElementList(IEnumerable<INode> nodes) : base(nodes.ToList()) { }
		IElement IElementCollection.this[int index] { get => (IElement)this[index]; set => this[index] = value; }
		INode INodeList.this[int index] { get => (INode)this[index]; set => this[index] = value; }
	}

	public class Window : IWindow
	{
		readonly WebBrowser browser;
		internal Window(WebBrowser browser) { this.browser = browser; }

		public void AttachEventHandler(string eventName, EventHandler handler) { }
		public void DetachEventHandler(string eventName, EventHandler handler) { }
		public void Focus() { }
		public void Open(string url) { }
		// Pages are not drawn, so there is nothing to scroll.
		public void ScrollTo(int x, int y) { }
		public IDocument Document => browser.CurrentDocument;
		public IWindowCollection Frames => null;
		public string Name { get => ""; set { } }
		public IWindow Parent => null;
		public string StatusText => "";
		public IWindow Top => this;
		public IHistory History => null;
		public event EventHandler Load, Unload, OnFocus, OnBlur, Error, Scroll;
	}
#pragma warning restore 67
}
