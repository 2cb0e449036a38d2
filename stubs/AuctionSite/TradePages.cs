// Stands in for the auction site (with its sign-in service) and the Click Post site, for local runs and tests only.
// The trade pages (取引ナビ): the old kind (/top, with the message form: /preview, then /send) and the new kind
// (/seller/top and /buyer/top, with the shipping notice: /seller/shipping/preview, then /seller/shipping/submit).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AuctionSite
{
	public partial class AuctionSiteServer
	{
		/// <summary>Subjects of the old trade page's message form; radio value i+1 is Subjects[i].</summary>
		public static readonly string[] Subjects = { "取引について", "支払いについて", "発送について", "受け取りについて", "その他" };

		const string ContactHost = "https://contact.auctions.yahoo.co.jp";

		/// <summary>The trade page's address for the seller (sellerView) or the winner, by the auction's kind.</summary>
		static string TradeUrl(Auction a, Trade t, bool sellerView) =>
			ContactHost + (a.IsNew ? (sellerView ? "/seller/top" : "/buyer/top") : "/top") + "?aid=" + a.Id + "&syid=" + Uri.EscapeDataString(a.Seller) + "&bid=" + Uri.EscapeDataString(t.Buyer);

		/// <summary>Finds the trade named by aid/syid/bid that the signed-in user is part of; returns an error page or null.</summary>
		Resp FindTrade(Req r, out Auction a, out Trade t, out bool sellerView)
		{
			a = Data.FindAuction(r["aid"]);
			t = a != null && Same(a.Seller, r["syid"]) ? a.FindTrade(r["bid"]) : null;
			sellerView = false;
			if (t == null) return new Resp { Html = Page("取引ナビ - ヤフオク!", "<p>" + NoDocument + "</p>") };
			sellerView = Same(Me.Id, a.Seller);
			if (!sellerView && !Same(Me.Id, t.Buyer)) return new Resp { Html = Page("取引ナビ - ヤフオク!", "<p>取引ナビにアクセスできませんでした。</p>") };
			return null;
		}

		Resp TradePage(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = FindTrade(r, out Auction a, out Trade t, out bool sellerView);
			if (error != null) return error;
			string url = TradeUrl(a, t, sellerView);
			if (!url.StartsWith(ContactHost + r.Path + "?")) return Redirect(url);
			User seller = Data.FindUser(a.Seller) ?? new User { Id = a.Seller };
			var b = new StringBuilder();
			b.Append("<h1 class=\"decTitle\">取引ナビ</h1>\n");
			b.Append("<p class=\"decItem\"><a href=\"" + AuctionUrl(a.Id) + "\">" + H(a.Title) + "</a>（オークションID：" + a.Id + "）</p>\n");
			b.Append(sellerView ? "<p class=\"decPartner\">落札者：" + H(t.Buyer) + "</p>\n" : "<p class=\"decPartner\">出品者：" + H(a.Seller) + "</p>\n");
			b.Append("<p>数量：" + t.Quantity + "個 落札価格：" + Yen(t.Price) + "円</p>\n");

			b.Append("<div class=\"decThWrp\">取引の状況</div>\n<table class=\"decStatus\">\n");
			foreach (Status s in Newest(t.Statuses, s => s.Date))
				b.Append("<tr><td class=\"decCnfWr\">・" + StatusText(s.Kind, sellerView) + "<span class=\"decStTime\">" + NaviDate(s.Date) + "</span></td></tr>\n");
			b.Append("</table>\n");

			if (t.Delivery == null) {
				b.Append(sellerView ? "<p class=\"decInfo\">落札者からの連絡をお待ちください。</p>\n" : "<p class=\"decInfo\">出品者情報を確認し、出品者と取引をはじめてください。</p>\n");
			} else {
				Delivery d = t.Delivery;
				b.Append("<div class=\"decThWrp\">お届け情報</div>\n<table class=\"decCnf\">\n");
				b.Append("<tr><th>氏名</th><td class=\"decCnfWr\">" + H(d.Name) + "</td></tr>\n");
				b.Append("<tr><th>住所</th><td class=\"decCnfWr\">〒" + H(d.Zip) + "<br>" + H(d.Address) + "</td></tr>\n");
				b.Append("<tr><th>電話番号</th><td class=\"decCnfWr\">" + H(d.Phone) + "</td></tr>\n");
				b.Append("<tr><th>配送方法</th><td class=\"decCnfWr\">" + H(d.Method) + "</td></tr>\n</table>\n");
			}
			if (t.Payment != null) {
				b.Append("<div class=\"decThWrp\">お支払い情報</div>\n<table class=\"decCnf\">\n");
				b.Append("<tr><th>支払い方法</th><td class=\"decCnfWr\">" + H(t.Payment.Method) + "</td></tr>\n");
				b.Append("<tr><th>支払い金額</th><td class=\"decCnfWr\">" + Yen(t.Payment.Amount != 0 ? t.Payment.Amount : t.Price * t.Quantity) + "円</td></tr>\n</table>\n");
			}
			if (!sellerView) {
				b.Append("<div class=\"decThWrp\">出品者情報</div>\n<table class=\"decCnf\">\n");
				b.Append("<tr><th>氏名</th><td class=\"decCnfWr\">" + H(seller.Name) + "</td></tr>\n");
				b.Append("<tr><th>住所</th><td class=\"decCnfWr\">〒" + H(seller.Zip) + "<br>" + H(seller.Address) + "</td></tr>\n");
				b.Append("<tr><th>電話番号</th><td class=\"decCnfWr\">" + H(seller.Phone) + "</td></tr>\n</table>\n");
			}

			string ids = Hidden("aid", a.Id) + Hidden("syid", a.Seller) + Hidden("bid", t.Buyer);
			if (!a.IsNew) {
				b.Append("<div class=\"decThWrp\">メッセージを送る</div>\n");
				b.Append("<form name=\"message\" action=\"" + ContactHost + "/preview\" method=\"post\">\n" + ids + "<p>件名：");
				for (int i = 0; i < Subjects.Length; i++)
					b.Append("<input type=\"radio\" name=\"subject\" id=\"subject" + (i + 1) + "\" value=\"" + (i + 1) + "\"><label for=\"subject" + (i + 1) + "\">" + Subjects[i] + "</label> ");
				b.Append("</p>\n<p><textarea name=\"body\" rows=\"8\" cols=\"70\"></textarea></p>\n");
				b.Append("<p><input type=\"submit\" value=\"確認する\"></p>\n</form>\n");
			} else {
				if (sellerView && t.Delivery != null && !t.Has("shipping")) {
					b.Append("<div class=\"decThWrp\">発送連絡</div>\n");
					b.Append("<form name=\"shipping\" action=\"" + ContactHost + "/seller/shipping/preview\" method=\"post\">\n" + ids);
					b.Append("<p>商品を発送したら、落札者に発送の連絡をしてください。</p>\n<p><input type=\"submit\" value=\"発送連絡をする\"></p>\n</form>\n");
				}
				b.Append("<div class=\"decThWrp\">メッセージを送る</div>\n");
				b.Append("<form name=\"message\" action=\"" + ContactHost + "/message/submit\" method=\"post\">\n" + ids);
				b.Append("<p><textarea name=\"body\" rows=\"8\" cols=\"70\"></textarea></p>\n<p><input type=\"submit\" value=\"送信する\"></p>\n</form>\n");
			}

			b.Append("<div class=\"decThWrp\">取引メッセージ</div>\n<dl class=\"decMsgList\">\n");
			foreach (Message m in Newest(t.Messages, m => m.Date)) {
				string subject = m.Subject >= 1 && m.Subject <= Subjects.Length ? "<b class=\"decSbj\">" + Subjects[m.Subject - 1] + "</b> " : "";
				string id = Same(m.From, a.Seller) ? "sellerid" : "buyerid";
				b.Append("<dt>" + subject + "<span id=\"" + id + "\">" + H(m.From) + "</span> <span class=\"decTime\">" + NaviDate(m.Date) + "</span></dt>\n");
				b.Append("<dd class=\"msg\">" + Lines(m.Body) + "</dd>\n");
			}
			b.Append("</dl>\n");
			return new Resp { Html = Page("取引ナビ - " + a.Title + " - ヤフオク!", b.ToString()) };
		}

		/// <summary>A status row's text as the seller or the winner sees it: rows the viewer did end in しました.</summary>
		static string StatusText(string kind, bool sellerView)
		{
			switch (kind) {
				case "delivery": return sellerView ? "落札者からお届け情報の連絡がありました" : "お届け情報の連絡をしました";
				case "payment": return sellerView ? "落札者から支払い完了の連絡がありました" : "支払い完了の連絡をしました";
				case "shipping": return sellerView ? "発送の連絡をしました" : "出品者から発送の連絡がありました";
				case "received": return sellerView ? "落札者から受け取り連絡がありました" : "受け取り連絡をしました";
				default: return H(kind);
			}
		}

		/// <summary>Newest first; of two at the same time, the one added later first.</summary>
		static IEnumerable<T> Newest<T>(List<T> list, Func<T, DateTime> date) =>
			list.Select((x, i) => (x, i)).OrderByDescending(p => date(p.x)).ThenByDescending(p => p.i).Select(p => p.x);

		Resp TradeError(Auction a, Trade t, bool sellerView, string text) =>
			new Resp { Html = Page("取引ナビ - ヤフオク!", "<p class=\"decError\">" + text + "</p>\n<p><a href=\"" + H(TradeUrl(a, t, sellerView)) + "\">取引ナビに戻る</a></p>") };

		/// <summary>Old trade page: the confirmation of a message, with the /send form.</summary>
		Resp PostPreview(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = FindTrade(r, out Auction a, out Trade t, out bool sellerView);
			if (error != null) return error;
			if (!int.TryParse(r["subject"], out int subject) || subject < 1 || subject > Subjects.Length) return TradeError(a, t, sellerView, "件名を選択してください。");
			string body = Normalize(r["body"]).Trim('\n');
			if (body.Trim() == "") return TradeError(a, t, sellerView, "本文を入力してください。");
			var b = new StringBuilder("<h1 class=\"decTitle\">取引ナビ 投稿内容の確認</h1>\n");
			b.Append("<p>件名：" + Subjects[subject - 1] + "</p>\n<pre class=\"decPreview\">" + H(body) + "</pre>\n");
			b.Append("<form name=\"send\" action=\"" + ContactHost + "/send\" method=\"post\">\n");
			b.Append(Hidden("aid", a.Id) + Hidden("syid", a.Seller) + Hidden("bid", t.Buyer) + Hidden("subject", subject.ToString()));
			b.Append("<textarea name=\"body\" style=\"display:none\">" + H(body) + "</textarea>\n");
			b.Append("<p><input type=\"submit\" value=\"送信する\"></p>\n</form>\n");
			b.Append("<p><a href=\"" + H(TradeUrl(a, t, sellerView)) + "\">取引ナビに戻る</a></p>\n");
			return new Resp { Html = Page("取引ナビ 投稿内容の確認 - ヤフオク!", b.ToString()) };
		}

		/// <summary>Old trade page: stores the message and shows the completion page.</summary>
		Resp PostSend(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = FindTrade(r, out Auction a, out Trade t, out bool sellerView);
			if (error != null) return error;
			if (!int.TryParse(r["subject"], out int subject) || subject < 1 || subject > Subjects.Length) return TradeError(a, t, sellerView, "件名を選択してください。");
			string body = Normalize(r["body"]).Trim('\n');
			if (body.Trim() == "") return TradeError(a, t, sellerView, "本文を入力してください。");
			t.Messages.Add(new Message { From = Me.Id, Date = Now, Subject = subject, Body = body });
			var b = new StringBuilder("<h1 class=\"decTitle\">取引ナビ 投稿の完了</h1>\n<p>メッセージを投稿しました。</p>\n");
			b.Append("<p><a href=\"" + H(TradeUrl(a, t, sellerView)) + "\">取引ナビに戻る</a></p>\n");
			return new Resp { Html = Page("取引ナビ 投稿の完了 - ヤフオク!", b.ToString()) };
		}

		/// <summary>New trade page: stores a message and goes back to the trade page.</summary>
		Resp MessageSubmit(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = FindTrade(r, out Auction a, out Trade t, out bool sellerView);
			if (error != null) return error;
			string body = Normalize(r["body"]).Trim('\n');
			if (body.Trim() == "") return TradeError(a, t, sellerView, "本文を入力してください。");
			t.Messages.Add(new Message { From = Me.Id, Date = Now, Body = body });
			return Redirect(TradeUrl(a, t, sellerView));
		}

		/// <summary>Checks a shipping notice can be sent: new kind, seller's view, delivery details known, not yet sent.</summary>
		Resp CheckShipping(Req r, out Auction a, out Trade t)
		{
			Resp error = FindTrade(r, out a, out t, out bool sellerView);
			if (error != null) return error;
			if (!a.IsNew || !sellerView || t.Delivery == null) return TradeError(a, t, sellerView, "この取引では発送連絡できません。");
			if (t.Has("shipping")) return TradeError(a, t, sellerView, "この取引はすでに発送連絡済みです。");
			return null;
		}

		/// <summary>New trade page: the shipping notice's confirmation, with the /seller/shipping/submit form.</summary>
		Resp ShippingPreview(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = CheckShipping(r, out Auction a, out Trade t);
			if (error != null) return error;
			var b = new StringBuilder("<h1 class=\"decTitle\">発送連絡の確認</h1>\n");
			b.Append("<p>以下の内容で落札者に発送の連絡をします。</p>\n");
			b.Append("<p>商品：" + H(a.Title) + "（" + a.Id + "）<br>落札者：" + H(t.Buyer) + "<br>お届け先：" + H(t.Delivery.Name) + " 〒" + H(t.Delivery.Zip) + " " + H(t.Delivery.Address)
				+ "<br>配送方法：" + H(t.Delivery.Method) + "</p>\n");
			b.Append("<form name=\"shipping\" action=\"" + ContactHost + "/seller/shipping/submit\" method=\"post\">\n");
			b.Append(Hidden("aid", a.Id) + Hidden("syid", a.Seller) + Hidden("bid", t.Buyer));
			b.Append("<p><input type=\"submit\" value=\"発送連絡する\"></p>\n</form>\n");
			b.Append("<p><a href=\"" + H(TradeUrl(a, t, true)) + "\">取引ナビに戻る</a></p>\n");
			return new Resp { Html = Page("発送連絡の確認 - 取引ナビ - ヤフオク!", b.ToString()) };
		}

		/// <summary>New trade page: records the shipping notice (status 発送の連絡をしました) and shows the completion page.</summary>
		Resp ShippingSubmit(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = CheckShipping(r, out Auction a, out Trade t);
			if (error != null) return error;
			t.Statuses.Add(new Status { Kind = "shipping", Date = Now });
			var b = new StringBuilder("<h1 class=\"decTitle\">発送連絡が完了しました</h1>\n<p>落札者に発送の連絡をしました。</p>\n");
			b.Append("<p><a href=\"" + H(TradeUrl(a, t, true)) + "\">取引ナビに戻る</a></p>\n");
			return new Resp { Html = Page("発送連絡の完了 - 取引ナビ - ヤフオク!", b.ToString()) };
		}
	}
}
