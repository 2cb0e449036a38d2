/*
 * Runs a local auction site server on a free loopback port for each test, seeded from seed.xml
 * beside the test binaries, and checks two round trips against it. One downloads the
 * closed-auctions list and checks that the parser reads back the signed-in seller's seeded auction
 * ids; the other drives a WinForms WebBrowser through the contact form's preview and send steps,
 * then reads the message back from the trade page. xUnit builds a new instance per test, so the
 * constructor and Dispose bracket each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using App.Parsing;
using AuctionSite;
using WelvaTix.NaviBrowser.Data;
using Xunit;

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// The stand-ins under stubs/: the site serves what the program's parser reads back, and a
	/// message posted through the browser engine shows on the site's trade page.
	/// </summary>
	public class StandInsTests : IDisposable
	{
		private readonly AuctionSiteServer site = new AuctionSiteServer();

		/// <summary>
		/// Saved so Dispose can restore it, since the second test overwrites it.
		/// </summary>
		private readonly string previousSiteUrl = Environment.GetEnvironmentVariable("AUCTION_SITE_URL");

		public StandInsTests()
		{
			// Port 0 makes the OS pick a free loopback port; the listener is stopped so the server
			// can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			site.Start(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml"));
		}

		public void Dispose()
		{
			site.Stop();
			// A null saved value removes the variable again.
			Environment.SetEnvironmentVariable("AUCTION_SITE_URL", previousSiteUrl);
		}

		[Fact]
		public void ClosedListPageReadsBackToTheSeededTrades()
		{
			string html;
			using (WebClient client = new WebClient())
			{
				client.Encoding = Encoding.UTF8;
				html = client.DownloadString(site.BaseUrl + "/auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=closed&hasWinner=1&apg=1");
			}
			Dictionary<string, AuctionItem> items = new Dictionary<string, AuctionItem>();
			Assert.False(AuctionPageParser.ParseEndedAuctions(html, ref items, ""));

			// Expected ids are the seeded auctions sold by the signed-in user; both sides are
			// sorted, so order is ignored but counts must match.
			List<Auction> seeded = site.Data.Auctions.Where(a => a.Seller == site.Data.SignedIn).ToList();
			Assert.Equal(seeded.Select(a => a.Id).OrderBy(id => id), items.Values.Select(i => i.AuctionId).OrderBy(id => id));
		}

		[Fact]
		public void MessagePostedThroughTheEngineShowsOnTheTradePage()
		{
			Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
			Environment.SetEnvironmentVariable("AUCTION_SITE_URL", site.BaseUrl);
			string contactUrl = UrlBuilder.ContactUrl(new ItemSummary("x100000001", "buyer_01", 1, 0), site.Data.SignedIn);
			using (Form form = new Form())
			using (WebBrowser browser = new WebBrowser())
			{
				form.Controls.Add(browser);
				form.Show();
				int loads = 0;
				// Each page load raises this once, so the waits below expect the cumulative counts
				// 1 to 4: contact page, preview, send result, reload.
				browser.DocumentCompleted += (sender, e) => loads++;

				browser.Navigate(contactUrl);
				WaitForLoads(() => loads, 1);
				HtmlElement form1 = browser.Document.Forms.Cast<HtmlElement>().Single(f => f.GetAttribute("action").Contains("/preview"));
				// First, because several subject inputs share the name and differ by value.
				form1.GetElementsByTagName("input").Cast<HtmlElement>().First(i => i.Name == "subject" && i.GetAttribute("value") == "3").SetAttribute("checked", "true");
				form1.GetElementsByTagName("textarea").Cast<HtmlElement>().Single(t => t.Name == "body").InnerText = "本日発送しました。";
				form1.InvokeMember("submit");
				WaitForLoads(() => loads, 2);
				browser.Document.Forms.Cast<HtmlElement>().Single(f => f.GetAttribute("action").Contains("/send")).InvokeMember("submit");
				WaitForLoads(() => loads, 3);
				Assert.Contains("投稿の完了", browser.Document.Body.InnerHtml);

				browser.Navigate(contactUrl);
				WaitForLoads(() => loads, 4);
				// The test takes the last parsed message as the one just posted.
				List<MailMessage> messages = AuctionPageParser.ParseTradeLog(browser.Document.Body.InnerHtml, new ItemSummary("x100000001", "buyer_01", 1, 0), site.Data.SignedIn);
				MailMessage posted = messages.Last();
				Assert.Equal(site.Data.SignedIn, posted.sender);
				Assert.Equal("本日発送しました。", posted.message);
			}
		}

		private static void WaitForLoads(Func<int> loads, int count)
		{
			// DoEvents pumps this thread's message queue so the browser can raise
			// DocumentCompleted; after 20 seconds the assertion below fails the test.
			DateTime limit = DateTime.Now.AddSeconds(20);
			while (loads() < count && DateTime.Now < limit)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			Assert.Equal(count, loads());
		}
	}
}
