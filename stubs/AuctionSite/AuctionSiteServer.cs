// Stands in for the auction site (with its sign-in service) and the Click Post site, for local runs and tests only.
// A small HTTP server on 127.0.0.1: a page of the real site https://HOST/PATH?Q is served at http://127.0.0.1:PORT/HOST/PATH?Q.
// Every page is built from the seeded data and what has been posted since; redirects name real-site addresses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace AuctionSite
{
	public partial class AuctionSiteServer
	{
		HttpListener listener;
		Thread thread;
		// The user offered on the sign-in form: the last one signed in.
		string lastUser = "";

		/// <summary>The site's state; lock <see cref="Sync"/> while reading or changing it from outside.</summary>
		public SiteData Data { get; private set; }

		public object Sync { get; } = new object();

		public int Port { get; private set; }

		/// <summary>Local address of the site root, e.g. http://127.0.0.1:8080 (append /HOST/PATH).</summary>
		public string BaseUrl => "http://127.0.0.1:" + Port;

		public void Start(int port, string seedFile) => Start(port, SiteData.Load(seedFile));

		public void Start(int port, SiteData data)
		{
			Data = data;
			Port = port;
			lastUser = data.SignedIn ?? "";
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true, Name = "AuctionSite" };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Stop();
			listener.Close();
			thread.Join(5000);
			listener = null;
		}

		void Serve()
		{
			while (true) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return; // stopped
				}
				try {
					Handle(context);
				} catch (Exception e) {
					try {
						// An exception in a handler returns a 500 page showing the exception text
						// and stack trace, which the real site does not show.
						Write(context.Response, new Resp { Status = 500, Html = "<html><body><pre>" + H(e.ToString()) + "</pre></body></html>" });
					} catch (Exception) {
					}
				}
			}
		}

		void Handle(HttpListenerContext context)
		{
			var request = context.Request;
			var r = new Req { Method = request.HttpMethod.ToUpperInvariant() };
			string raw = request.RawUrl;
			int q = raw.IndexOf('?');
			string path = q < 0 ? raw : raw.Substring(0, q);
			r.RawQuery = q < 0 ? "" : raw.Substring(q + 1);
			r.Query = ParseQuery(r.RawQuery);
			path = Uri.UnescapeDataString(path.TrimStart('/'));
			int slash = path.IndexOf('/');
			r.Host = (slash < 0 ? path : path.Substring(0, slash)).ToLowerInvariant();
			r.Path = slash < 0 ? "/" : path.Substring(slash);
			if (r.Method == "POST") {
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
					r.Form = ParseQuery(reader.ReadToEnd());
			}
			Resp resp;
			lock (Sync) {
				resp = Route(r);
			}
			Write(context.Response, resp);
		}

		static void Write(HttpListenerResponse response, Resp resp)
		{
			response.StatusCode = resp.Status;
			if (resp.Location != null) response.RedirectLocation = resp.Location;
			byte[] body = new UTF8Encoding(false).GetBytes(resp.Html ?? "");
			response.ContentType = "text/html; charset=UTF-8";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.OutputStream.Close();
		}

		Resp Route(Req r)
		{
			switch (r.Host) {
				case "login.yahoo.co.jp":
					if (r.Path == "/config/login") return Login(r);
					break;
				case "auctions.yahoo.co.jp":
					switch (r.Path) {
						case "/": return TopPage();
						case "/user/jp/show/mystatus": return StatusPage(r);
						case "/closeduser/jp/show/mystatus": return ListPage(r);
						case "/jp/show/leavefeedback": return FeedbackPage(r);
						case "/jp/config/leavefeedback": return FeedbackPost(r);
						case "/jp/show/rating": return RatingListPage(r);
						case "/sell/jp/show/resubmit": return ResubmitPage(r);
						case "/sell/jp/config/resubmit": return ResubmitPost(r);
					}
					break;
				case "contact.auctions.yahoo.co.jp":
					switch (r.Path) {
						case "/top":
						case "/seller/top":
						case "/buyer/top": return TradePage(r);
						case "/preview": return PostPreview(r);
						case "/send": return PostSend(r);
						case "/message/submit": return MessageSubmit(r);
						case "/seller/shipping/preview": return ShippingPreview(r);
						case "/seller/shipping/submit": return ShippingSubmit(r);
					}
					break;
				case "clickpost.jp":
					return ClickPost(r);
				default:
					Match m = Regex.Match(r.Path, @"^/jp/auction/([0-9a-z]+)$");
					if (Regex.IsMatch(r.Host, @"^page\d*\.auctions\.yahoo\.co\.jp$") && m.Success) return AuctionPage(m.Groups[1].Value);
					break;
			}
			return new Resp { Status = 404, Html = Page("ページが見つかりません", "<p>お探しのページは見つかりませんでした。</p>") };
		}

		#region sign-in

		/// <summary>
		/// Sign-in is one shared value in Data.SignedIn, not a per-browser cookie as on the real
		/// site. Every client of this server therefore sees the same signed-in user, and signing
		/// out from any client signs out all of them.
		/// </summary>
		User Me => string.IsNullOrEmpty(Data.SignedIn) ? null : Data.FindUser(Data.SignedIn);

		const string LoginPath = "https://login.yahoo.co.jp/config/login";

		/// <summary>Sends a visitor who is not signed in to the sign-in page, coming back to this page after.</summary>
		static Resp ToLogin(Req r) => Redirect(LoginPath + "?.src=auc&.done=" + Uri.EscapeDataString(r.RealUrl));

		Resp Login(Req r)
		{
			string done = r[".done"];
			if (!Regex.IsMatch(done, "^https?://")) done = "https://auctions.yahoo.co.jp/";
			if (r["logout"] == "1") {
				Data.SignedIn = "";
				return Redirect(LoginPath + "?.src=auc&.done=" + Uri.EscapeDataString(done));
			}
			string error = "";
			if (r.Method == "POST") {
				User user = Data.FindUser(r["login"]);
				// A user whose stored password is empty gets in with any password typed, while the
				// real sign-in service requires the right one.
				if (user != null && (user.Password == "" || user.Password == r["passwd"])) {
					Data.SignedIn = user.Id;
					lastUser = user.Id;
					return Redirect(done);
				}
				error = "<p class=\"error\">IDまたはパスワードが正しくありません。</p>\n";
			}
			string offered = r.Method == "POST" ? r["login"] : lastUser != "" ? lastUser : Data.Users.Select(u => u.Id).FirstOrDefault() ?? "";
			var b = new StringBuilder();
			b.Append("<h1>Yahoo! JAPAN IDでログイン</h1>\n").Append(error);
			b.Append("<form id=\"login_form\" name=\"login_form\" action=\"" + LoginPath + "\" method=\"post\">\n");
			b.Append("<input type=\"hidden\" name=\".done\" value=\"" + H(done) + "\">\n");
			b.Append("<p><label for=\"username\">Yahoo! JAPAN ID</label> <input type=\"text\" id=\"username\" name=\"login\" value=\"" + H(offered) + "\"></p>\n");
			b.Append("<p><label for=\"passwd\">パスワード</label> <input type=\"password\" id=\"passwd\" name=\"passwd\" value=\"\"></p>\n");
			b.Append("<p><input type=\"submit\" id=\"btnSubmit\" value=\"ログイン\"></p>\n</form>\n");
			return new Resp { Html = Page("ログイン - Yahoo! JAPAN", b.ToString()) };
		}

		#endregion

		#region helpers

		/// <summary>A page of the auction site, with the signed-in user's ID in the header (span id="myid").</summary>
		string Page(string title, string body)
		{
			var b = new StringBuilder();
			b.Append("<!DOCTYPE html>\n<html lang=\"ja\">\n<head>\n<meta charset=\"UTF-8\">\n<title>").Append(H(title)).Append("</title>\n</head>\n<body>\n");
			b.Append("<div id=\"masthead\"><a href=\"https://auctions.yahoo.co.jp/\">ヤフオク!</a> ");
			User me = Me;
			if (me != null) {
				b.Append("ようこそ、<span id=\"myid\">").Append(H(me.Id)).Append("</span> さん ");
				b.Append("<a href=\"https://auctions.yahoo.co.jp/user/jp/show/mystatus\">マイ・オークション</a> ");
				b.Append("<a href=\"" + H(LoginPath + "?.lg=jp&.intl=jp&logout=1&.src=auc&.done=https%3A%2F%2Fauctions.yahoo.co.jp%2F") + "\">ログアウト</a>");
			} else {
				b.Append("<a href=\"" + H(LoginPath + "?auth_lv=pw&.lg=jp&.intl=jp&.src=auc&.done=https%3A%2F%2Fauctions.yahoo.co.jp%2F") + "\">ログイン</a>");
			}
			b.Append("</div>\n<div id=\"contents\">\n").Append(body).Append("\n</div>\n</body>\n</html>\n");
			return b.ToString();
		}

		static Resp Redirect(string url) => new Resp { Status = 302, Location = url, Html = "" };

		/// <summary>Escapes the characters the program's pages escape (its parsers decode exactly these).</summary>
		internal static string H(string text) =>
			(text ?? "").Replace("&", "&amp;").Replace("\"", "&quot;").Replace("'", "&apos;").Replace("<", "&lt;").Replace(">", "&gt;");

		/// <summary>Text with line breaks as &lt;br&gt;.</summary>
		static string Lines(string text) => H(Normalize(text)).Replace("\n", "<br>");

		static string Normalize(string text) => (text ?? "").Replace("\r\n", "\n").Replace("\r", "\n");

		static string Yen(int amount) => amount.ToString("#,0", CultureInfo.InvariantCulture);

		/// <summary>Date as the trade pages print it ("12月1日 10時00分"); DateTime.Parse reads it in any culture.</summary>
		static string NaviDate(DateTime date) => date.ToString("M月d日 HH時mm分", CultureInfo.InvariantCulture);

		static DateTime Now => new DateTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond);

		static Dictionary<string, string> ParseQuery(string text)
		{
			var result = new Dictionary<string, string>();
			foreach (string pair in (text ?? "").Split('&')) {
				if (pair == "") continue;
				int eq = pair.IndexOf('=');
				string key = Decode(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
				if (!result.ContainsKey(key)) result[key] = value;
			}
			return result;
		}

		static string Decode(string text) => Uri.UnescapeDataString(text.Replace('+', ' '));

		class Req
		{
			public string Method = "GET", Host = "", Path = "/", RawQuery = "";
			public Dictionary<string, string> Query = new Dictionary<string, string>();
			public Dictionary<string, string> Form = new Dictionary<string, string>();

			/// <summary>A posted field, else a query parameter, else "".</summary>
			public string this[string name] => Form.TryGetValue(name, out string v) ? v : Query.TryGetValue(name, out v) ? v : "";

			public string RealUrl => "https://" + Host + Path + (RawQuery == "" ? "" : "?" + RawQuery);
		}

		class Resp
		{
			public int Status = 200;
			public string Location;
			public string Html;
		}

		#endregion
	}
}
