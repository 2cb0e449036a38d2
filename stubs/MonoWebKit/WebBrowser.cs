// Stand-in for a browser engine: Mono has none here. This engine is for local runs and tests only.
// Mono's System.Windows.Forms.WebBrowser loads it (MONO_BROWSER_ENGINE=webkit, mono-webkit.dll next
// to the program). It fetches pages over HTTP, parses them with HtmlAgilityPack and raises the load
// events on the UI thread. Pages are not drawn.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;
using HtmlNode = HtmlAgilityPack.HtmlNode;

namespace Mono.WebKit
{
#pragma warning disable 67 // events Mono subscribes to but this engine never raises
	public class WebBrowser : IWebBrowser, INavigation
	{
		// One cookie store for the process, so every browser shares the login as IE does.
		static readonly CookieContainer Cookies = new CookieContainer();
		// AUCTION_SITE_URL (e.g. http://127.0.0.1:8080): https://host/path?q is fetched from SITE/host/path?q.
		// Read at each use, so a value set while the program runs applies to its next navigation.
		static string Site => (Environment.GetEnvironmentVariable("AUCTION_SITE_URL") ?? "").TrimEnd('/');

		Control control;
		SynchronizationContext context;
		Document document;
		Window window;
		int serial;

		class Request { public string Url, Real, Method = "GET", Referer; public byte[] Body; }

		public bool Load(IntPtr handle, int width, int height)
		{
			context = SynchronizationContext.Current;
			control = Control.FromHandle(handle);
			// Mono's DocumentTitle reads a document object that only the Document getter creates;
			// touching Document first (this handler is added before the program's) makes it valid.
			if (control is System.Windows.Forms.WebBrowser owner)
				owner.DocumentCompleted += (s, e) => { var unused = owner.Document; };
			window = new Window(this);
			document = new Document(this, "about:blank", "about:blank", "", Encoding.UTF8);
			Initialized = true;
			return true;
		}

		public void Shutdown() { serial++; }
		public bool Initialized { get; private set; }
		public IWindow Window => window;
		public IDocument Document => document;
		internal Document CurrentDocument => document;
		public bool Offline { get; set; }
		public INavigation Navigation => this;

		public void FocusIn(FocusOption focus) { }
		public void FocusOut() { }
		public void Activate() { }
		public void Deactivate() { }
		public void Resize(int width, int height) { }
		public void Render(byte[] data) { }
		public void Render(string html) { }
		public void Render(string html, string uri, string contentType) { }
		public void ExecuteScript(string script) { }

		public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
		public event EventHandler Focus;
		public event CreateNewWindowEventHandler CreateNewWindow;
		public event AlertEventHandler Alert;
		public event LoadStartedEventHandler LoadStarted;
		public event LoadCommitedEventHandler LoadCommited;
		public event ProgressChangedEventHandler ProgressChanged;
		public event LoadFinishedEventHandler LoadFinished;
		public event StatusChangedEventHandler StatusChanged;
		public event SecurityChangedEventHandler SecurityChanged;
		public event ContextMenuEventHandler ContextMenuShown;
		public event NavigationRequestedEventHandler NavigationRequested;

		// INavigation
		public bool CanGoBack => false;
		public bool CanGoForward => false;
		public int HistoryCount => 0;
		public bool Back() => false;
		public bool Forward() => false;
		public void Home() { }
		public void Go(int offset) { }
		public void Go(int offset, bool relative) { }
		public void Go(string url) => Start(new Request { Url = ToFetch(url), Real = url });
		public void Go(string url, LoadFlags flags) => Go(url);
		// Mono's Control calls Refresh() on itself when it is enabled, disabled, shown or hidden (all open
		// windows are disabled while a modal dialog is up), and Mono's WebBrowser.Refresh reloads the page.
		// Only a reload the program asks for is done; those from Windows Forms itself are ignored.
		public void Reload() { if (!ByWinForms()) Start(new Request { Url = document.FetchUrl, Real = document.Url }); }
		public void Reload(ReloadOption option) => Reload();

		// Whether the caller of WebBrowser.Refresh is Windows Forms itself rather than the program.
		static bool ByWinForms()
		{
			foreach (StackFrame frame in new StackTrace(false).GetFrames() ?? new StackFrame[0]) {
				MethodBase method = frame.GetMethod();
				Type type = method?.DeclaringType;
				if (type == null || type.Assembly == typeof(WebBrowser).Assembly || (type == typeof(System.Windows.Forms.WebBrowser) && method.Name == "Refresh"))
					continue;
				return type.Assembly == typeof(Control).Assembly;
			}
			return false;
		}

		public void Stop() { serial++; }

		// Fetches on a worker thread; the events are raised on the UI thread, the newest navigation wins.
		void Start(Request request)
		{
			int n = ++serial;
			Post(() => { if (n == serial) LoadStarted?.Invoke(this, new LoadStartedEventArgs(request.Real, "")); });
			ThreadPool.QueueUserWorkItem(_ => {
				Document page = Fetch(request);
				Post(() => {
					if (n != serial) return;
					document = page;
					LoadCommited?.Invoke(this, new LoadCommitedEventArgs(page.Url));
					LoadFinished?.Invoke(this, new LoadFinishedEventArgs(page.Url));
				});
			});
		}

		void Post(Action action)
		{
			if (control != null) {
				try { control.BeginInvoke(action); } catch (System.Exception) { } // the control is gone
			} else if (context != null) {
				context.Post(_ => action(), null);
			} else {
				action();
			}
		}

		Document Fetch(Request request)
		{
			string url = request.Url, method = request.Method;
			byte[] body = request.Body;
			if (!url.StartsWith("http:", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
				return new Document(this, request.Real, url, "", Encoding.UTF8);
			try {
				for (int hop = 0; ; hop++) {
					var http = (HttpWebRequest)WebRequest.Create(url);
					http.AllowAutoRedirect = false; // redirects are followed below, through the stand-in
					http.CookieContainer = Cookies;
					http.Method = method;
					http.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Trident/7.0; rv:11.0) like Gecko";
					if (request.Referer != null) http.Referer = request.Referer;
					if (body != null) {
						http.ContentType = "application/x-www-form-urlencoded";
						using (Stream s = http.GetRequestStream()) s.Write(body, 0, body.Length);
					}
					HttpWebResponse response;
					try { response = (HttpWebResponse)http.GetResponse(); }
					catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
					using (response) {
						int code = (int)response.StatusCode;
						string location = response.Headers["Location"];
						if (code >= 300 && code < 400 && location != null && hop < 20) {
							url = Outward(new Uri(new Uri(url), location).AbsoluteUri);
							if (code != 307 && code != 308) { method = "GET"; body = null; }
							continue;
						}
						var bytes = new MemoryStream();
						using (Stream s = response.GetResponseStream()) s.CopyTo(bytes);
						Encoding encoding = Charset(response.ContentType, bytes.ToArray());
						string real = url == request.Url ? request.Real : ToReal(url);
						return new Document(this, real, url, encoding.GetString(bytes.ToArray()), encoding);
					}
				}
			} catch (System.Exception e) {
				return new Document(this, request.Real, url, "<html><body>" + WebUtility.HtmlEncode(e.Message) + "</body></html>", Encoding.UTF8);
			}
		}

		static Encoding Charset(string contentType, byte[] bytes)
		{
			Match m = Regex.Match(contentType ?? "", @"charset=[""']?([\w-]+)", RegexOptions.IgnoreCase);
			if (!m.Success)
				m = Regex.Match(Encoding.ASCII.GetString(bytes, 0, Math.Min(bytes.Length, 4096)), @"<meta[^>]+charset=[""']?([\w-]+)", RegexOptions.IgnoreCase);
			try { return m.Success ? Encoding.GetEncoding(m.Groups[1].Value) : Encoding.UTF8; }
			catch (ArgumentException) { return Encoding.UTF8; }
		}

		// Address mapping between the real site (what the program sees) and the site stand-in (what is fetched).
		static bool InSite(string url) => Site != "" && url.StartsWith(Site + "/", StringComparison.OrdinalIgnoreCase);

		static string ToFetch(string url)
		{
			if (Site == "" || InSite(url) || !Uri.TryCreate(url, UriKind.Absolute, out Uri u) || (u.Scheme != "http" && u.Scheme != "https"))
				return url;
			return Site + "/" + u.Host + u.PathAndQuery;
		}

		static string ToReal(string url) => InSite(url) ? "https://" + url.Substring(Site.Length + 1) : url;

		// A resolved address from a page or a redirect: real-site addresses go to the stand-in too.
		static string Outward(string url) => InSite(url) ? url : ToFetch(url);

		// Mono's HtmlElement.InvokeMember(name) calls Document.InvokeScript("eval ('name()');") on the
		// element's document; Document.Target is the element whose Owner was taken for that call.
		internal string Invoke(Document doc, string script)
		{
			Match m = Regex.Match(script, @"^eval \('(\w+)\(");
			if (!m.Success || doc != document) return "";
			HtmlNode target = doc.Target;
			if (m.Groups[1].Value == "submit") {
				HtmlNode form = FormOf(target) ?? doc.LastForm ?? doc.Root.Descendants("form").FirstOrDefault();
				if (form != null) Submit(doc, form, null);
			} else if (m.Groups[1].Value == "click" && target != null) {
				string type = Markup.Attr(target, "type").ToLowerInvariant();
				if (target.Name == "a" && target.Attributes["href"] != null && !Markup.Attr(target, "href").StartsWith("javascript:")) {
					string url = Outward(new Uri(new Uri(doc.FetchUrl), Markup.Attr(target, "href")).AbsoluteUri);
					Open(new Request { Url = url, Real = ToReal(url), Referer = doc.FetchUrl }, Markup.Attr(target, "target"));
				} else if ((target.Name == "input" && (type == "submit" || type == "image")) || (target.Name == "button" && (type == "" || type == "submit"))) {
					HtmlNode form = FormOf(target);
					if (form != null) Submit(doc, form, target);
				}
			}
			return "";
		}

		static HtmlNode FormOf(HtmlNode node) => node == null ? null : node.Name == "form" ? node : node.Ancestors("form").FirstOrDefault();

		// Sends the form's fields as a browser does (application/x-www-form-urlencoded, page charset).
		void Submit(Document doc, HtmlNode form, HtmlNode button)
		{
			var fields = new List<KeyValuePair<string, string>>();
			foreach (HtmlNode n in form.Descendants().Where(x => x.NodeType == HtmlAgilityPack.HtmlNodeType.Element)) {
				string name = Markup.Attr(n, "name");
				if (name == "" || n.Attributes["disabled"] != null) continue;
				string type = Markup.Attr(n, "type").ToLowerInvariant();
				if (n.Name == "input") {
					if (type == "submit" || type == "image" || type == "button" || type == "reset" || type == "file") continue;
					bool check = type == "checkbox" || type == "radio";
					if (check && n.Attributes["checked"] == null) continue;
					fields.Add(new KeyValuePair<string, string>(name, n.Attributes["value"] != null ? Markup.Attr(n, "value") : check ? "on" : ""));
				} else if (n.Name == "textarea") {
					fields.Add(new KeyValuePair<string, string>(name, Regex.Replace(Markup.TextOf(n), "\r\n|\r|\n", "\r\n")));
				} else if (n.Name == "select") {
					foreach (HtmlNode option in Markup.Selected(n))
						fields.Add(new KeyValuePair<string, string>(name, Markup.OptionValue(option)));
				}
			}
			if (button != null && Markup.Attr(button, "name") != "")
				fields.Add(new KeyValuePair<string, string>(Markup.Attr(button, "name"), Markup.Attr(button, "value")));
			string data = string.Join("&", fields.Select(f => Escape(f.Key, doc.Encoding) + "=" + Escape(f.Value, doc.Encoding)));

			string action = Markup.Attr(form, "action");
			var url = new Uri(new Uri(doc.FetchUrl), action == "" ? doc.FetchUrl : action);
			var request = new Request { Referer = doc.FetchUrl };
			if (Markup.Attr(form, "method").ToLowerInvariant() == "post") {
				request.Url = Outward(url.AbsoluteUri);
				request.Method = "POST";
				request.Body = Encoding.ASCII.GetBytes(data);
			} else {
				request.Url = Outward(url.GetLeftPart(UriPartial.Path) + "?" + data);
			}
			request.Real = ToReal(request.Url);
			Open(request, Markup.Attr(form, "target"));
		}

		// A target other than this window asks the program first (WebBrowser.NewWindow); when it does
		// not cancel, the request is still sent, as the new window would, but nothing is shown.
		void Open(Request request, string target)
		{
			if (target != "" && target != "_self" && target != "_top" && target != "_parent") {
				bool cancel = CreateNewWindow?.Invoke(this, new CreateNewWindowEventArgs(false)) ?? false;
				if (!cancel) ThreadPool.QueueUserWorkItem(_ => Fetch(request));
				return;
			}
			Start(request);
		}

		static string Escape(string text, Encoding encoding)
		{
			var sb = new StringBuilder();
			foreach (byte b in encoding.GetBytes(text)) {
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '*' || c == '-' || c == '.' || c == '_') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
#pragma warning restore 67
}
