// Stands in for the auction site (with its sign-in service) and the Click Post site, for local runs and tests only.
// The auction site's own pages: top, my status, the ended/won lists, auction pages, rating and relisting.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace AuctionSite
{
	public partial class AuctionSiteServer
	{
		/// <summary>Rows on one list page.</summary>
		public const int ListPageSize = 50;

		const string NoDocument = "指定されたドキュメントは存在しません。";

		static readonly string[] RatingLevels = { "veryGood", "good", "normal", "bad", "veryBad" };
		static readonly string[] RatingNames = { "非常に良い", "良い", "どちらでもない", "悪い", "非常に悪い" };

		static string AuctionUrl(string aid) => "https://page.auctions.yahoo.co.jp/jp/auction/" + aid;

		static string RatingUrl(string userId) => "https://auctions.yahoo.co.jp/jp/show/rating?userID=" + Uri.EscapeDataString(userId);

		Resp TopPage()
		{
			var b = new StringBuilder("<h1>ヤフオク!</h1>\n");
			if (Me != null) b.Append("<p><a href=\"https://auctions.yahoo.co.jp/user/jp/show/mystatus\">マイ・オークション</a></p>\n");
			return new Resp { Html = Page("ヤフオク!", b.ToString()) };
		}

		/// <summary>My status page: the signed-in ID is in the header's span id="myid".</summary>
		Resp StatusPage(Req r)
		{
			User me = Me;
			if (me == null) return ToLogin(r);
			var b = new StringBuilder();
			b.Append("<h1>マイ・オークション</h1>\n");
			b.Append("<p>Yahoo! JAPAN ID：").Append(H(me.Id)).Append("（評価：<a href=\"" + H(RatingUrl(me.Id)) + "\">" + H(me.Rating) + "</a>）</p>\n");
			b.Append("<ul>\n<li><a href=\"https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=closed&amp;hasWinner=1&amp;apg=1\">落札者あり</a></li>\n");
			b.Append("<li><a href=\"https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=won&amp;apg=1\">落札分</a></li>\n</ul>\n");
			return new Resp { Html = Page("マイ・オークション - ヤフオク!", b.ToString()) };
		}

		/// <summary>The closed-with-winner list (select=closed&amp;hasWinner=1) or the won list (select=won), newest first, 50 rows a page (apg=N).</summary>
		Resp ListPage(Req r)
		{
			User me = Me;
			if (me == null) return ToLogin(r);
			bool won = r["select"] == "won";
			bool sold = r["select"] == "closed" && r["hasWinner"] == "1";
			if (!int.TryParse(r["apg"], out int page) || page < 1) page = 1;
			string heading = won ? "落札分" : "終了分（落札者あり）";
			var b = new StringBuilder("<h1>" + heading + "</h1>\n");
			List<Auction> auctions = !won && !sold ? new List<Auction>() : Data.Auctions
				.Where(a => won ? a.FindTrade(me.Id) != null : Same(a.Seller, me.Id) && a.Trades.Count > 0)
				.OrderByDescending(a => a.EndTime).ToList();
			if (auctions.Count == 0 && page == 1) {
				b.Append(won ? "<p>落札したオークションはありません。</p>\n" : "<p>終了したオークションはありません。</p>\n");
			} else if ((page - 1) * ListPageSize >= auctions.Count) {
				b.Append("<p>一致するページはありませんでした。</p>\n");
			} else {
				b.Append("<table class=\"ListTable\">\n<tr class=\"ListTable__head\"><th>商品名</th><th>落札価格</th><th>終了日時</th><th>")
					.Append(won ? "出品者" : "落札者").Append("</th><th>取引</th></tr>\n<!-- LISTING -->\n");
				foreach (Auction a in auctions.Skip((page - 1) * ListPageSize).Take(ListPageSize)) {
					List<Trade> trades = won ? new List<Trade> { a.FindTrade(me.Id) } : a.Trades;
					b.Append("<tr class=\"ListTable__row\">\n");
					b.Append("<td class=\"ListTable__title\"><a href=\"" + AuctionUrl(a.Id) + "\">" + H(a.Title) + "</a></td>\n");
					b.Append("<td class=\"ListTable__price\"><b>" + Yen(trades[0].Price) + "</b> 円</td>\n");
					b.Append("<td class=\"ListTable__end\">" + a.EndTime.ToString("MM月dd日 HH時mm分", CultureInfo.InvariantCulture) + "</td>\n");
					b.Append("<td class=\"ListTable__user\">" + (won ? H(a.Seller) : string.Join(", ", trades.Select(t => H(t.Buyer)))) + "</td>\n");
					b.Append("<td class=\"ListTable__navi\">" + string.Join(" ", trades.Select(t => "<a href=\"" + H(TradeUrl(a, t, !won)) + "\">取引ナビ</a>")) + "</td>\n");
					b.Append("</tr>\n");
				}
				b.Append("<!-- /LISTING -->\n</table>\n");
				string next = "https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=" + (won ? "won" : "closed&hasWinner=1") + "&apg=";
				b.Append("<p class=\"pager\">");
				if (page > 1) b.Append("<a href=\"" + H(next + (page - 1)) + "\">前の50件</a> ");
				if (page * ListPageSize < auctions.Count) b.Append("<a href=\"" + H(next + (page + 1)) + "\">次の50件</a>");
				b.Append("</p>\n");
			}
			return new Resp { Html = Page(heading + " - マイ・オークション - ヤフオク!", b.ToString()) };
		}

		/// <summary>An ended auction's page: the seller's view lists every winner, a winner's view the seller.</summary>
		Resp AuctionPage(string aid)
		{
			Auction a = Data.FindAuction(aid);
			if (a == null) return new Resp { Status = 404, Html = Page("ヤフオク!", "<p>" + NoDocument + "</p>") };
			User me = Me;
			User seller = Data.FindUser(a.Seller) ?? new User { Id = a.Seller };
			Trade mine = me == null ? null : a.FindTrade(me.Id);
			bool sellerView = me != null && Same(me.Id, a.Seller);
			var b = new StringBuilder();
			b.Append("<script type=\"text/javascript\">\nvar pageData = {\"items\": {\"productID\": \"" + a.Id + "\", \"productName\": \"" + H(a.Title)
				+ "\", \"endtime\": \"" + a.EndTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "\", \"sellerID\": \"" + H(a.Seller) + "\"}};\n</script>\n");
			b.Append("<h1 class=\"ProductTitle__text\">" + H(a.Title) + "</h1>\n");
			if (sellerView && a.Trades.Count > 0)
				b.Append("<div class=\"ClosedHeader\"><p class=\"ClosedHeader__text\">おめでとうございます!! あなたの商品が落札されました。</p></div>\n");
			else if (mine != null)
				b.Append("<div class=\"ClosedHeader\"><p class=\"ClosedHeader__text\">おめでとうございます!! あなたが落札しました。</p></div>\n");
			else
				b.Append("<div class=\"ClosedHeader\"><p class=\"ClosedHeader__text\">このオークションは終了しました。</p></div>\n");
			b.Append("<ul class=\"ProductDetail\">\n");
			b.Append("<li>出品者：" + H(seller.Id) + (seller.Store ? " <span title=\"ストア\" class=\"Icon\">ストア</span>" : "") + "</li>\n");
			b.Append("<li>終了日時：" + a.EndTime.ToString("yyyy年M月d日 HH時mm分", CultureInfo.InvariantCulture) + "</li>\n");
			b.Append("<li>オークションID：" + a.Id + "</li>\n");
			b.Append("<li>送料負担：" + (a.ShipFree ? "出品者" : "落札者") + "</li>\n</ul>\n");
			if (sellerView && a.Trades.Count > 0) {
				b.Append("<table class=\"PartnerTable\">\n<thead><tr><th>落札者</th><th>取引連絡</th><th>数量</th><th>落札価格</th></tr></thead>\n<tbody>\n");
				foreach (Trade t in a.Trades)
					b.Append(PartnerRow(Data.FindUser(t.Buyer) ?? new User { Id = t.Buyer }, TradeUrl(a, t, true), t, a.TaxIncluded));
				b.Append("</tbody>\n</table>\n");
			} else if (mine != null) {
				b.Append("<table class=\"PartnerTable\">\n<thead><tr><th>出品者</th><th>取引連絡</th><th>数量</th><th>落札価格</th></tr></thead>\n<tbody>\n");
				b.Append(PartnerRow(seller, TradeUrl(a, mine, false), mine, a.TaxIncluded));
				b.Append("</tbody>\n</table>\n");
			}
			return new Resp { Html = Page(a.Title + " - ヤフオク!", b.ToString()) };
		}

		static string PartnerRow(User partner, string tradeUrl, Trade t, bool tax) =>
			"<tr>\n<td class=\"PartnerTable__user\">" + H(partner.Id) + " / 評価：" + H(partner.Rating) + "</td>"
			+ "<td class=\"PartnerTable__navi\"><a href=\"" + H(tradeUrl) + "\">取引連絡</a></td>"
			+ "<td class=\"PartnerTable__quantity\">" + t.Quantity + "個</td>"
			+ "<td class=\"PartnerTable__price\">" + Yen(t.Price) + "円" + (tax ? "<span class=\"Price__tax\">（税込）</span>" : "") + "</td>\n</tr>\n";

		#region rating

		/// <summary>Finds the auction and checks that the signed-in user and "t" are its seller and a winner (either way round); returns an error page or null.</summary>
		Resp CheckFeedback(Req r, out Auction a)
		{
			a = Data.FindAuction(r["aID"]);
			if (a == null) return new Resp { Html = Page("評価 - ヤフオク!", "<p>" + NoDocument + "</p>") };
			string me = Me.Id, partner = r["t"];
			bool allowed = Same(me, a.Seller) ? a.FindTrade(partner) != null : a.FindTrade(me) != null && Same(partner, a.Seller);
			if (!allowed) return new Resp { Html = Page("評価 - ヤフオク!", "<p>商品の落札者あるいは出品者ではないため、評価を行うことはできません。</p>") };
			return null;
		}

		/// <summary>Entry page: its first form has the rating (id="rating") and the comment (id="rate").</summary>
		Resp FeedbackPage(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = CheckFeedback(r, out Auction a);
			if (error != null) return error;
			Rating old = FindRating(a.Id, Me.Id, r["t"]);
			string level = old?.Level ?? "veryGood";
			var b = new StringBuilder("<h1>評価の入力</h1>\n");
			b.Append("<p>オークション：<a href=\"" + AuctionUrl(a.Id) + "\">" + H(a.Title) + "</a>（" + a.Id + "）</p>\n");
			b.Append("<p>評価する相手：" + H(r["t"]) + "</p>\n");
			b.Append("<form name=\"leavefeedback\" action=\"https://auctions.yahoo.co.jp/jp/config/leavefeedback\" method=\"post\">\n");
			b.Append(Hidden("t", r["t"]) + Hidden("aID", a.Id) + Hidden("step", "confirm"));
			b.Append("<p>評価：<select id=\"rating\" name=\"rating\">");
			for (int i = 0; i < RatingLevels.Length; i++)
				b.Append("<option value=\"" + RatingLevels[i] + "\"" + (RatingLevels[i] == level ? " selected" : "") + ">" + RatingNames[i] + "</option>");
			b.Append("</select></p>\n");
			b.Append("<p>コメント：<br><textarea id=\"rate\" name=\"comment\" rows=\"5\" cols=\"60\">" + H(old?.Comment) + "</textarea></p>\n");
			b.Append("<p><input type=\"submit\" value=\"確認する\"></p>\n</form>\n");
			return new Resp { Html = Page("評価の入力 - ヤフオク!", b.ToString()) };
		}

		/// <summary>step=confirm: the confirmation page (its first form submits); step=submit: stores the rating.</summary>
		Resp FeedbackPost(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = CheckFeedback(r, out Auction a);
			if (error != null) return error;
			int index = Array.IndexOf(RatingLevels, r["rating"]);
			if (index < 0) return new Resp { Html = Page("評価 - ヤフオク!", "<p>評価を選択してください。</p>") };
			string partner = r["t"], comment = Normalize(r["comment"]);
			Rating old = FindRating(a.Id, Me.Id, partner);
			if (old != null && old.Comment == comment && comment != "")
				return new Resp { Html = Page("評価 - ヤフオク!", "<p>同じコメントが既に存在しています。</p>") };
			var b = new StringBuilder();
			if (r["step"] != "submit") {
				b.Append("<h1>評価の確認</h1>\n");
				b.Append("<form action=\"https://auctions.yahoo.co.jp/jp/config/leavefeedback\" method=\"post\">\n");
				b.Append(Hidden("t", partner) + Hidden("aID", a.Id) + Hidden("step", "submit") + Hidden("rating", r["rating"]));
				b.Append("<textarea name=\"comment\" style=\"display:none\">" + H(comment) + "</textarea>\n");
				b.Append("<p>評価する相手：" + H(partner) + "</p>\n<p>評価：" + RatingNames[index] + "</p>\n<p>コメント：<br>" + Lines(comment) + "</p>\n");
				b.Append("<p><input type=\"submit\" value=\"評価を公開する\"></p>\n</form>\n");
				return new Resp { Html = Page("評価の確認 - ヤフオク!", b.ToString()) };
			}
			User to = Data.FindUser(partner);
			if (to != null) to.Rating = AddPoints(to.Rating, Points(r["rating"]) - (old == null ? 0 : Points(old.Level)));
			if (old != null) Data.Ratings.Remove(old);
			Data.Ratings.Add(new Rating { AuctionId = a.Id, From = Me.Id, To = to?.Id ?? partner, Level = r["rating"], Comment = comment, Date = Now });
			b.Append("<h1>評価の完了</h1>\n<p>" + H(partner) + " さんへの評価を公開しました。</p>\n");
			b.Append("<p>自動的に、評価一覧ページに移動します。</p>\n<p><a href=\"" + H(RatingUrl(partner)) + "\">評価一覧へ</a></p>\n");
			return new Resp { Html = Page("評価の完了 - ヤフオク!", b.ToString()) };
		}

		Rating FindRating(string aid, string from, string to) =>
			Data.Ratings.FirstOrDefault(x => x.AuctionId == aid && Same(x.From, from) && Same(x.To, to));

		static int Points(string level) => level == "veryGood" || level == "good" ? 1 : level == "bad" || level == "veryBad" ? -1 : 0;

		static string AddPoints(string rating, int points)
		{
			if (rating == "新規") rating = "0";
			return int.TryParse(rating, out int value) ? (value + points).ToString(CultureInfo.InvariantCulture) : rating;
		}

		/// <summary>The ratings a user has received, newest first.</summary>
		Resp RatingListPage(Req r)
		{
			User user = Data.FindUser(r["userID"]);
			if (user == null) return new Resp { Html = Page("評価 - ヤフオク!", "<p>" + NoDocument + "</p>") };
			var b = new StringBuilder("<h1>" + H(user.Id) + " さんの評価</h1>\n<p>総合評価：" + H(user.Rating) + "</p>\n");
			b.Append("<table class=\"RatingTable\">\n<tr><th>評価</th><th>コメント</th><th>評価者</th><th>オークション</th><th>日時</th></tr>\n");
			foreach (Rating x in Data.Ratings.Where(x => Same(x.To, user.Id)).Reverse().OrderByDescending(x => x.Date)) {
				int index = Array.IndexOf(RatingLevels, x.Level);
				b.Append("<tr><td>" + (index < 0 ? H(x.Level) : RatingNames[index]) + "</td><td>" + Lines(x.Comment) + "</td><td>" + H(x.From)
					+ "</td><td><a href=\"" + AuctionUrl(x.AuctionId) + "\">" + x.AuctionId + "</a></td><td>" + NaviDate(x.Date) + "</td></tr>\n");
			}
			b.Append("</table>\n");
			return new Resp { Html = Page(user.Id + " さんの評価 - ヤフオク!", b.ToString()) };
		}

		#endregion

		#region relist

		Resp CheckResubmit(Req r, out Auction a)
		{
			a = Data.FindAuction(r["aID"]);
			if (a == null) return new Resp { Html = Page("再出品 - ヤフオク!", "<p>" + NoDocument + "</p>") };
			if (!Same(a.Seller, Me.Id)) return new Resp { Html = Page("再出品 - ヤフオク!", "<p>このオークションを再出品することはできません。</p>") };
			return null;
		}

		/// <summary>The relist form, titled with the auction's title.</summary>
		Resp ResubmitPage(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = CheckResubmit(r, out Auction a);
			if (error != null) return error;
			var b = new StringBuilder("<h1>再出品</h1>\n");
			b.Append("<form action=\"https://auctions.yahoo.co.jp/sell/jp/config/resubmit\" method=\"post\">\n" + Hidden("aID", a.Id));
			b.Append("<p>タイトル：<input type=\"text\" name=\"title\" size=\"60\" value=\"" + H(a.Title) + "\"></p>\n");
			b.Append("<p>開始価格：<input type=\"text\" name=\"price\" value=\"" + (a.Trades.Count > 0 ? a.Trades[0].Price : 1) + "\"> 円</p>\n");
			b.Append("<p><input type=\"submit\" value=\"再出品する\"></p>\n</form>\n");
			return new Resp { Html = Page(a.Title + " - 再出品 - ヤフオク!", b.ToString()) };
		}

		Resp ResubmitPost(Req r)
		{
			if (Me == null) return ToLogin(r);
			Resp error = CheckResubmit(r, out Auction a);
			if (error != null) return error;
			if (!int.TryParse(r["price"], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out int price) || price < 1 || r["title"].Trim() == "")
				return new Resp { Html = Page("再出品 - ヤフオク!", "<p>タイトルと開始価格を入力してください。</p>") };
			var relist = new Relist { AuctionId = a.Id, NewId = "r" + (100000001 + Data.Relists.Count), Title = r["title"].Trim(), Price = price, Date = Now };
			Data.Relists.Add(relist);
			var b = new StringBuilder("<h1>再出品の完了</h1>\n<p>再出品が完了しました。</p>\n");
			b.Append("<p>タイトル：" + H(relist.Title) + "<br>開始価格：" + Yen(price) + " 円<br>オークションID：" + relist.NewId + "（元のオークション：" + a.Id + "）</p>\n");
			return new Resp { Html = Page(relist.Title + " - 再出品の完了 - ヤフオク!", b.ToString()) };
		}

		#endregion

		static string Hidden(string name, string value) => "<input type=\"hidden\" name=\"" + name + "\" value=\"" + H(value) + "\">\n";

		static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
	}
}
