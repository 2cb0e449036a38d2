/*
 * Tests AuctionPageParser's static methods on hand-built HTML and XML strings, covering listing
 * pages, API result sets, sold and won item pages, trade logs and seller profiles. Aid and
 * ListingPage build rows with fixed-width IDs, so sorted keys follow numeric order. The listing
 * tests pass one dictionary by ref and clear it between cases, so each count reflects only the
 * latest call. Across these tests, a true result means a full page of fifty entries, so more may
 * follow, and false means stop paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Parsing;
using WelvaTix.NaviBrowser.Data;
using Xunit;

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// AuctionPageParser on small hand-written pages with the minimal shape each expression needs.
	/// </summary>
	public class AuctionPageParserTests
	{
		/// <summary>
		/// Adding 100000000 keeps every ID nine digits long for small i, so string order matches
		/// numeric order; for example, Aid(3) is "x100000003".
		/// </summary>
		private static string Aid(int i)
		{
			return "x" + (100000000 + i);
		}

		/// <summary>An ended/won list page with the rows from..from+count-1.</summary>
		private static string ListingPage(int from, int count)
		{
			// The LISTING comment markers enclose the table, and each row carries its auction ID
			// only inside the link's href.
			StringBuilder html = new StringBuilder("<html><body><h1>リスト</h1>\n<!-- LISTING -->\n<table>\n");
			for (int i = from; i < from + count; i++)
			{
				html.Append("<tr class=r><td class=t><a class=l href=\"https://page.auctions.yahoo.co.jp/jp/auction/" + Aid(i) + "\">商品" + i + "</a></td>"
					+ "<td class=p><b>1,500</b> 円</td><td class=e>3月1日 10時00分</td><td class=w>user_01</td><td class=m>-</td><td class=x></td></tr>\n");
			}
			html.Append("</table>\n<!-- /LISTING -->\n</body></html>");
			return html.ToString();
		}

		/// <summary>
		/// The product name holds an HTML entity, so the tests can check that "&amp;amp;" is
		/// decoded to "&amp;" in base_title.
		/// </summary>
		private const string ItemScript = "<script>var pageData = {\"endtime\": \"2024-12-01 21:00:00\", \"productName\": \"時計 &amp; ベルト\"};</script>\n";

		/// <summary>
		/// One partner row, whose cells the tests expect read as user seller_9, rating 45, quantity
		/// 1 and price 2000.
		/// </summary>
		private const string WonTable = "<table class=\"PartnerTable\"><tbody><tr><td class=a>seller_9 / 評価：<a>45</a></td><td class=b>-</td><td class=c>1個</td><td class=d>2,000円</td></tr></tbody></table>\n";

		private const string WonBanner = "<p class=msg>おめでとうございます!! あなたが落札しました。</p>\n";

		private const string StoreIcon = "<span title=\"ストア\" class=\"Icon\"></span>\n";

		/// <summary>
		/// The tests expect this label to set tax only on store pages; on a seller page without the
		/// store icon it is ignored.
		/// </summary>
		private const string TaxLabel = "<span class=\"Price__tax\">（税込 2,200円）</span>\n";

		/// <summary>
		/// When this contact link is present the tests expect easynavi 2, and when it is absent, 0.
		/// </summary>
		private const string BuyerContact = "<a href=\"https://contact.auctions.yahoo.co.jp/buyer/top?aid=x100000001\">取引ナビ</a>\n";

		[Fact]
		public void ParseEndedAuctions_PagesAtFiftyRows_StopsAtKnownAid()
		{
			Dictionary<string, AuctionItem> found = new Dictionary<string, AuctionItem>();
			// Exactly 50 rows gives true, while 49 rows below gives false, because a short page is
			// the last one.
			Assert.True(AuctionPageParser.ParseEndedAuctions(ListingPage(1, 50), ref found));
			Assert.Equal(50, found.Count);
			Assert.Equal(Aid(50), found[Aid(50)].AuctionId);

			found.Clear();
			Assert.False(AuctionPageParser.ParseEndedAuctions(ListingPage(1, 49), ref found));
			Assert.Equal(49, found.Count);

			found.Clear();
			// The third argument is a pipe-separated list of known IDs. Parsing stops at the first
			// known row, so with Aid(3) known only rows 1 and 2 are kept, even though Aid(9) comes
			// later.
			Assert.False(AuctionPageParser.ParseEndedAuctions(ListingPage(1, 50), ref found, Aid(3) + "|" + Aid(9) + "|"));
			Assert.Equal(new[] { Aid(1), Aid(2) }, found.Keys.OrderBy(k => k));

			// A page saying there are no ended auctions returns false, but a page with neither
			// rows nor that message throws.
			Assert.False(AuctionPageParser.ParseEndedAuctions("<div class=n>終了したオークションはありません。</div>", ref found));
			Assert.Throws<Exception>(() => AuctionPageParser.ParseEndedAuctions("<html>ログインしてください</html>", ref found));
		}

		[Fact]
		public void ParseWonAuctions_PagesAtFiftyRows_StopsAtKnownAid()
		{
			Dictionary<string, AuctionItem> found = new Dictionary<string, AuctionItem>();
			Assert.True(AuctionPageParser.ParseWonAuctions(ListingPage(1, 50), ref found));
			Assert.Equal(50, found.Count);

			found.Clear();
			// Three rows is a short page: all three are added and false is returned.
			Assert.False(AuctionPageParser.ParseWonAuctions(ListingPage(1, 3), ref found));
			Assert.Equal(new[] { Aid(1), Aid(2), Aid(3) }, found.Keys.OrderBy(k => k));

			found.Clear();
			Assert.False(AuctionPageParser.ParseWonAuctions(ListingPage(1, 50), ref found, Aid(2) + "|"));
			Assert.Equal(new[] { Aid(1) }, found.Keys);

			Assert.False(AuctionPageParser.ParseWonAuctions("<div class=n>落札したオークションはありません。</div>", ref found));
		}

		[Fact]
		public void ParseApiAuctions_AddsItemsUntilFirstWithoutBids()
		{
			Dictionary<string, AuctionItem> found = new Dictionary<string, AuctionItem>();
			string xml = "<?xml version=\"1.0\"?><ResultSet totalResultsReturned=\"4\"><Result>"
				+ "<Item><AuctionID>x100000001</AuctionID><Title>a</Title><Bids>3</Bids></Item>"
				+ "<Item><AuctionID>x100000002</AuctionID><Title>b</Title><Bids>1</Bids></Item>"
				+ "<Item><AuctionID>x100000003</AuctionID><Title>c</Title><Bids>0</Bids></Item>"
				+ "<Item><AuctionID>x100000004</AuctionID><Title>d</Title><Bids>5</Bids></Item>"
				+ "</Result></ResultSet>";
			// The third item has Bids 0, so parsing stops there; the fourth, with 5 bids, is never
			// added.
			Assert.False(AuctionPageParser.ParseApiAuctions(xml, ref found));
			Assert.Equal(new[] { "x100000001", "x100000002" }, found.Keys.OrderBy(k => k));

			found.Clear();
			StringBuilder full = new StringBuilder("<ResultSet totalResultsReturned=\"50\"><Result>");
			for (int i = 1; i <= 50; i++)
			{
				full.Append("<Item><AuctionID>" + Aid(i) + "</AuctionID><Bids>2</Bids></Item>");
			}
			full.Append("</Result></ResultSet>");
			// Fifty items, all with bids, give a full page and true.
			Assert.True(AuctionPageParser.ParseApiAuctions(full.ToString(), ref found));
			Assert.Equal(50, found.Count);

			// A result set with zero items returns false rather than throwing.
			Assert.False(AuctionPageParser.ParseApiAuctions("<ResultSet totalResultsReturned=\"0\"></ResultSet>", ref found));
		}

		[Fact]
		public void ParseSoldItems_ReadsOneItemPerBuyerRow()
		{
			string html = "<html><body>\n" + ItemScript
				+ "<p class=msg>おめでとうございます!! あなたの商品が落札されました。</p>\n"
				+ "<li class=s>送料負担：出品者</li>\n"
				+ "<a href=\"https://contact.auctions.yahoo.co.jp/seller/top?aid=x100000001\">取引ナビ</a>\n"
				+ "<table class=\"PartnerTable\">"
				+ "<tr>\n<td class=a>buyer_01 / 評価：<a>123</a></td><td class=b>-</td><td class=c>2個</td><td class=d>1,500円</td></tr>\n"
				+ "<tr>\n<td class=a>buyer_02 / 評価：<a>新規</a></td><td class=b>-</td><td class=c>1個</td><td class=d>800円</td></tr>\n"
				+ "</table></body></html>";

			// Each PartnerTable row becomes its own AuctionItem, taking buyer, quantity, price and
			// rating from the row and title, end time, shipping and easynavi from the shared page.
			List<AuctionItem> items = AuctionPageParser.ParseSoldItems(html, new AuctionItem("x100000001"));

			Assert.Equal(2, items.Count);
			AuctionItem first = items[0];
			Assert.Equal("x100000001", first.AuctionId);
			Assert.Equal("buyer_01", first.UserId);
			Assert.Equal(1, first.sold);
			Assert.Equal("時計 & ベルト", first.base_title);
			// The price "1,500円" reads as 1500 once the comma and the yen sign are dropped.
			Assert.Equal(1500, first.base_price);
			Assert.Equal(2, first.base_quantity);
			Assert.Equal(123, first.rating);
			Assert.Equal(new DateTime(2024, 12, 1, 21, 0, 0), first.endtime);
			// The line saying the seller bears shipping gives shipfree 1.
			Assert.Equal(1, first.shipfree);
			Assert.Equal(2, first.easynavi);
			Assert.Equal("buyer_02", items[1].UserId);
			// A non-numeric rating such as "新規" reads as 0.
			Assert.Equal(0, items[1].rating);
			Assert.Equal(800, items[1].base_price);

			// A missing-document page returns null, while a page with item data but no buyer rows
			// throws.
			Assert.Null(AuctionPageParser.ParseSoldItems("<p>指定されたドキュメントは存在しません。</p>", new AuctionItem("x100000001")));
			Assert.Throws<Exception>(() => AuctionPageParser.ParseSoldItems(ItemScript + "<table class=\"PartnerTable\"></table>", new AuctionItem("x100000001")));
		}

		[Fact]
		public void ParseWonItem_ReadsSellerRow_StoreFlagFromIconOrBanner()
		{
			// An individual seller: no store icon, the won banner is shown, tax label is ignored.
			AuctionItem person = AuctionPageParser.ParseWonItem("<html>" + WonBanner + ItemScript + TaxLabel + BuyerContact + WonTable + "</html>", new AuctionItem("x100000001"));
			// Without the store icon, store stays 0 and tax stays false, even though the tax label
			// is on the page.
			Assert.Equal(0, person.store);
			Assert.False(person.tax);
			Assert.Equal(0, person.sold);
			Assert.Equal("seller_9", person.UserId);
			Assert.Equal(2000, person.base_price);
			Assert.Equal(1, person.base_quantity);
			Assert.Equal(45, person.rating);
			Assert.Equal("時計 & ベルト", person.base_title);
			Assert.Equal(new DateTime(2024, 12, 1, 21, 0, 0), person.endtime);
			Assert.Equal(2, person.easynavi);
			Assert.Equal(0, person.shipfree);

			// A store page (no banner needed): store 1 and the tax-inclusive label counts.
			AuctionItem store = AuctionPageParser.ParseWonItem("<html>" + StoreIcon + ItemScript + TaxLabel + WonTable + "</html>", new AuctionItem("x100000002"));
			Assert.Equal(1, store.store);
			Assert.True(store.tax);
			Assert.Equal(0, store.easynavi);

			// Neither store icon nor won banner: not a won-item page.
			Assert.Throws<Exception>(() => AuctionPageParser.ParseWonItem("<html>" + ItemScript + WonTable + "</html>", new AuctionItem("x100000003")));
			Assert.Null(AuctionPageParser.ParseWonItem("<p>あなたが落札しましたが、あなたの入札が削除されました。</p>", new AuctionItem("x100000004")));
		}

		/// <summary>
		/// The status entries and the two messages appear in a different order from their dates, so
		/// the test can check sorting.
		/// </summary>
		private const string TradePage = "<html><body>\n"
			+ "<div class=\"decThWrp\">お届け情報</div><table>"
			+ "<tr><th>氏名</th><td class=\"decCnfWr\">山田 太郎</td></tr>"
			+ "<tr><th>住所</th><td class=\"decCnfWr\">〒530-0001<BR>大阪府大阪市北区1-1</td></tr>"
			+ "<tr><th>配送方法</th><td class=\"decCnfWr\">ゆうパック</td></tr></table>\n"
			+ "<h2 class=h>取引の状況</h2><ul>\n"
			+ "<li class=\"decCnfWr\">・支払い完了<span class=t>3月3日 10時00分</span></li>\n"
			+ "<li class=\"decCnfWr\">・落札者情報を確認しました<span class=t>3月1日 09時00分</span></li>\n"
			+ "<li class=\"decCnfWr\">・お届け情報が届きました<span class=t>3月1日 08時00分</span></li>\n"
			+ "</ul>\n"
			+ "<dl><dt><span id=\"buyerid\">buyer_01</span> <span class=\"decTime\">3月2日 12時00分</span></dt><dd class=\"msg\">よろしく<br>お願いします &amp; 以上</dd></dl>\n"
			+ "<dl><dt><span id=\"sellerid\">seller_01</span> <span class=\"decTime\">3月4日 08時00分</span></dt><dd class=\"msg\">発送しました</dd></dl>\n"
			+ "</body></html>";

		[Fact]
		public void ParseTradeLog_OrdersByDate_AttachesDeliveryText_Skips()
		{
			ItemSummary item = new ItemSummary("x100000001", "buyer_01", 1, 2);

			List<MailMessage> all = AuctionPageParser.ParseTradeLog(TradePage, item, "seller_01");

			// Sorted by date: delivery at 3/1 08:00, confirmation at 09:00, buyer message at 3/2
			// 12:00, payment at 3/3 10:00, seller message at 3/4 08:00.
			Assert.Equal(new[] { "お届け情報が届きました", "落札者情報を確認しました", "取引メッセージ", "支払い完了", "取引メッセージ" }, all.Select(m => m.subject));
			// Positions are numbered from 1 after sorting, not in page order.
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, all.Select(m => m.position));
			Assert.Equal(new[] { "buyer_01", "seller_01", "buyer_01", "buyer_01", "seller_01" }, all.Select(m => m.sender));
			Assert.True(all.Zip(all.Skip(1), (a, b) => a.date < b.date).All(x => x));
			Assert.All(all, m => Assert.Equal("x100000001", m.AuctionId));
			Assert.All(all, m => Assert.Equal("buyer_01", m.UserId));
			// The page shows no year, so the current year is expected; seconds are dropped first,
			// so only year through minute are compared.
			Assert.Equal(new DateTime(DateTime.Now.Year, 3, 2, 12, 0, 0), all[2].date.AddSeconds(-all[2].date.Second));
			// The br tag becomes CRLF and the entity is decoded.
			Assert.Equal("よろしく\r\nお願いします & 以上", all[2].message);
			// The delivery table becomes the first entry's text, with the zip code stripped of its
			// mark and split from the address at the BR tag.
			Assert.Equal("【お届先情報】\r\n氏名：山田 太郎\r\n郵便番号：530-0001\r\n住所：大阪府大阪市北区1-1\r\n配送方法：ゆうパック", all[0].message);

			// The fourth argument skips entries up to that position, so 3 returns positions 4 and
			// 5.
			List<MailMessage> rest = AuctionPageParser.ParseTradeLog(TradePage, item, "seller_01", 3);
			Assert.Equal(new[] { 4, 5 }, rest.Select(m => m.position));
			Assert.Equal("発送しました", rest[1].message);
			// A start past the last position (6, with five entries) gives all five back.
			Assert.Equal(5, AuctionPageParser.ParseTradeLog(TradePage, item, "seller_01", 6).Count);
		}

		[Fact]
		public void ParseSellerProfile_ReadsNameZipAndAddress()
		{
			string html = "<div class=\"decThWrp\">出品者情報 </div><table>"
				+ "<tr><th>氏名</th><td class=\"decCnfWr\">佐藤 花子</td></tr>"
				+ "<tr><th>住所</th><td class=\"decCnfWr\">〒100-0001<BR>東京都千代田区1-1</td></tr></table>";

			Buyer seller = AuctionPageParser.ParseSellerProfile(html, "seller_9");

			Assert.Equal("seller_9", seller.UserId);
			Assert.Equal("佐藤 花子", seller.name);
			Assert.Equal("100-0001", seller.zipcode);
			Assert.Equal("東京都千代田区1-1", seller.address);
			// A page without the seller-information heading throws.
			Assert.Throws<Exception>(() => AuctionPageParser.ParseSellerProfile("<div>出品者情報なし</div>", "seller_9"));
		}
	}
}
