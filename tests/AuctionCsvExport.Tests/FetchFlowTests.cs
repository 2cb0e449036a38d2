using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App.Parsing;
using AuctionSite;
using WelvaTix.NaviBrowser.Data;
using Xunit;

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// The main window's start-up (OnFormLoad) and its fetch flow (OnPageDocumentCompleted), run as
	/// the program runs them: the window is shown, its hidden browser (the MonoWebKit engine
	/// stand-in) fetches the pages of the auction-site stand-in, started in this process with a
	/// seed each test writes, and the test presses the buttons and pumps the window's messages.
	/// Needs an X display (Xvfb) and Mono with MONO_IOMAP=all; the browser-engine and site
	/// variables are set here when the environment lacks them.
	/// </summary>
	public class FetchFlowTests : IDisposable
	{
		private const string Seller = "seller_t";

		private const string BuyerA = "buyer_a";

		private const string BuyerB = "buyer_b";

		private const string OtherSeller = "seller_s";

		private readonly string dir;

		private readonly string dataFolder;

		private MainForm form;

		/// <summary>Texts of the message boxes and error dialogs closed by <see cref="dialogTimer"/>.</summary>
		private readonly List<string> dialogs = new List<string>();

		private readonly System.Windows.Forms.Timer dialogTimer = new System.Windows.Forms.Timer();

		public FetchFlowTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "fetchflow_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Not created here: the first start creates it.
			dataFolder = Path.Combine(dir, "data");

			// Modal boxes run their own loop, in which this timer closes them.
			dialogTimer.Interval = 100;
			dialogTimer.Tick += (sender, e) => {
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f.GetType() == TestMainWindow.MessageBoxType || f is ExceptionForm)).ToList())
				{
					dialogs.Add(TestMainWindow.DialogText(box));
					box.Close();
				}
			};
			dialogTimer.Start();
		}

		public void Dispose()
		{
			dialogTimer.Dispose();
			if (form != null)
			{
				form.Dispose();
			}
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Directory.Delete(dir, true);
		}

		#region site and window

		/// <summary>One site stand-in for the test run, at AUCTION_SITE_URL; each test replaces its data.</summary>
		private static class Site
		{
			private static AuctionSiteServer server;

			/// <summary>Starts the site once, then replaces its data with the seed file's.</summary>
			public static void Seed(string seedFile)
			{
				SiteData seed = SiteData.Load(seedFile);
				if (server == null)
				{
					TestMainWindow.UseLocalSite();
					Uri uri = new Uri(Environment.GetEnvironmentVariable("AUCTION_SITE_URL"));
					Assert.Equal("127.0.0.1", uri.Host);
					server = new AuctionSiteServer();
					server.Start(uri.Port, seed);
					return;
				}
				lock (server.Sync)
				{
					server.Data.SignedIn = seed.SignedIn;
					server.Data.Users = seed.Users;
					server.Data.Auctions = seed.Auctions;
					server.Data.Ratings = seed.Ratings;
					server.Data.Relists = seed.Relists;
					server.Data.Packages = seed.Packages;
				}
			}

			/// <summary>Changes the site's data as the trade partners do between two updates.</summary>
			public static void Change(Action<SiteData> change)
			{
				lock (server.Sync)
				{
					change(server.Data);
				}
			}
		}

		private void WriteSeed(string signedIn, string auctions)
		{
			string file = Path.Combine(dir, "seed.xml");
			File.WriteAllText(file,
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
				"<AuctionSite SignedIn=\"" + signedIn + "\">\n<Users>\n" +
				"<User Id=\"" + Seller + "\" Rating=\"152\" Name=\"山田 花子\" Zip=\"150-0001\" Address=\"東京都渋谷区神宮前1-2-3\" Phone=\"03-1234-5678\" />\n" +
				"<User Id=\"" + BuyerA + "\" Rating=\"37\" Name=\"佐藤 一郎\" Zip=\"530-0001\" Address=\"大阪府大阪市北区梅田2-4-6\" Phone=\"06-1111-2222\" />\n" +
				"<User Id=\"" + BuyerB + "\" Rating=\"新規\" Name=\"鈴木 次郎\" Zip=\"460-0008\" Address=\"愛知県名古屋市中区栄3-5-7\" Phone=\"052-333-4444\" />\n" +
				"<User Id=\"" + OtherSeller + "\" Rating=\"88\" Name=\"田中 健\" Zip=\"812-0011\" Address=\"福岡県福岡市博多区博多駅前2-2-2\" Phone=\"092-777-8888\" />\n" +
				"</Users>\n<Auctions>\n" + auctions + "</Auctions>\n<Ratings />\n<Relists />\n<Packages />\n</AuctionSite>\n",
				new UTF8Encoding(false));
			Site.Seed(file);
		}

		private static string Auction(string aid, string seller, string kind, string endTime, string title, string trades)
		{
			return "<Auction Id=\"" + aid + "\" Seller=\"" + seller + "\" Kind=\"" + kind + "\" EndTime=\"" + endTime + "\">\n<Title>" + title + "</Title>\n" + trades + "</Auction>\n";
		}

		private static string Trade(string buyer, int quantity, int price, string messages = "")
		{
			return "<Trade Buyer=\"" + buyer + "\" Quantity=\"" + quantity + "\" Price=\"" + price + "\">\n" + messages + "</Trade>\n";
		}

		private static string Message(string from, string date, string text)
		{
			return "<Message From=\"" + from + "\" Date=\"" + date + "\">" + text + "</Message>\n";
		}

		/// <summary>Starts the window as Program does, with the data folder this test chose.</summary>
		private void StartWindow(int mode = 1)
		{
			form = new MainForm(mode);
			form.DataFolder = dataFolder;
			form.Show();
		}

		private void WaitForDatabase()
		{
			PumpUntil(() => form.Database != null && Step == FetchStep.none);
		}

		private FetchStep Step
		{
			get { return (FetchStep)Field("fetchStep"); }
		}

		private object Field(string name)
		{
			return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		private void PumpUntil(Func<bool> done, int seconds = 60)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done())
			{
				Assert.True(DateTime.Now < end, "timed out; step " + Step + "; dialogs: " + string.Join(" | ", dialogs));
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		/// <summary>Pumps for a while without a condition (for pages that must not change anything).</summary>
		private void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		/// <summary>Clicks a toolbar button or menu item as the user does (nothing happens while it is disabled).</summary>
		private void Press(string itemField)
		{
			// Mono's PerformClick clicks a disabled item too.
			ToolStripItem item = (ToolStripItem)Field(itemField);
			if (item.Enabled)
			{
				item.PerformClick();
			}
		}

		/// <summary>Presses a menu shortcut: the main menu's item with these ShortcutKeys.</summary>
		private void PressShortcut(Keys keys)
		{
			MenuStrip menu = (MenuStrip)Field("mainMenu");
			ToolStripMenuItem item = AllItems(menu.Items).Single(i => i.ShortcutKeys == keys);
			item.PerformClick();
		}

		private static IEnumerable<ToolStripMenuItem> AllItems(ToolStripItemCollection items)
		{
			foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
			{
				yield return item;
				foreach (ToolStripMenuItem child in AllItems(item.DropDownItems))
				{
					yield return child;
				}
			}
		}

		/// <summary>Dialogs other than the engine-version notice that a first start on a machine shows.</summary>
		private List<string> Errors
		{
			get { return dialogs.Where(d => !d.Contains("InternetExplorer")).ToList(); }
		}

		private List<string> ItemKeys()
		{
			return form.CurrentItemsTable.Rows.Cast<System.Data.DataRow>().Select(r => r["aid"] + "/" + r["yid"]).OrderBy(k => k).ToList();
		}

		#endregion

		[Fact]
		public void ParseLoginIdReadsTheSignedInIdFromTheStatusPage()
		{
			string page = "<div id=\"masthead\"><a href=\"https://auctions.yahoo.co.jp/\">ヤフオク!</a> ようこそ、<span id=\"myid\">seller_t-01</span> さん</div>\n<h1>マイ・オークション</h1>";
			Assert.Equal("seller_t-01", AuctionPageParser.ParseLoginId(page));

			// Old IE gives the page back with upper-case tags and unquoted attributes.
			Assert.Equal("Buyer.9", AuctionPageParser.ParseLoginId("<DIV class=head>ようこそ、<SPAN class=name id=myid>Buyer.9</SPAN> さん</DIV>"));

			// A page without the ID (e.g. a sign-in page) is an error, not an empty ID.
			Assert.ThrowsAny<Exception>(() => AuctionPageParser.ParseLoginId("<h1>Yahoo! JAPAN IDでログイン</h1><input id=\"username\" name=\"login\" value=\"seller_t\">"));
		}

		[Fact]
		public void FirstStartCreatesTheDataFolderTheConfigDatabaseAndTheUsersEncryptedDatabase()
		{
			WriteSeed(Seller, "");
			StartWindow();
			WaitForDatabase();

			Assert.Equal(Seller, form.Database.GetDatabaseName());
			Assert.True(Directory.Exists(Path.Combine(dataFolder, "backup")));
			Assert.True(Directory.Exists(Path.Combine(dataFolder, "template")));
			Assert.True(File.Exists(Path.Combine(dataFolder, "config.db")));
			string db = Path.Combine(dataFolder, Seller + ".db3");
			Assert.True(File.Exists(db));
			// Encrypted: the file does not start with SQLite's plain header.
			byte[] header = new byte[16];
			using (FileStream stream = new FileStream(db, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				stream.Read(header, 0, header.Length);
			}
			Assert.NotEqual("SQLite format 3\0", Encoding.ASCII.GetString(header));
			// The shipping and payment methods of config.db are offered, by ID.
			ComboBox shipping = (ComboBox)Field("ShippingCombo");
			Assert.True(form.ShippingMethods.Rows.Count > 0);
			Assert.Equal("ID", shipping.ValueMember);
			Assert.Equal(-1, shipping.SelectedIndex);
			Assert.Equal(form.AppConfig.SellStatus.Count, form.StatusCombo.Items.Count);
			// The lists are usable: 全更新 is enabled.
			Assert.True(((ToolStripItem)Field("loadAllButton")).Enabled);
			Assert.Empty(Errors);
		}

		[Fact]
		public void ASignInPageShowsTheBrowserAndTheIdCheckResumesAfterSigningIn()
		{
			WriteSeed("", "");
			StartWindow();
			WebBrowser browser = (WebBrowser)Field("Browser");
			PumpUntil(() => browser.Url != null && browser.Url.Host == "login.yahoo.co.jp" && browser.Parent.Controls.GetChildIndex(browser) == 0);
			Assert.Null(form.Database);

			// The user signs in on the page the browser shows.
			browser.Document.GetElementById("btnSubmit").InvokeMember("click");
			WaitForDatabase();

			Assert.Equal(Seller, form.Database.GetDatabaseName());
			Assert.True(File.Exists(Path.Combine(dataFolder, Seller + ".db3")));
			// The browser goes behind the message text again.
			Assert.NotEqual(0, browser.Parent.Controls.GetChildIndex(browser));
			Assert.Empty(Errors);
		}

		[Fact]
		public void AuctionUpdateStoresTheTradesOfTheListAndAuctionPages()
		{
			WriteSeed(Seller,
				Auction("x100000001", Seller, "old", "2024-03-01T21:00:00", "腕時計", Trade(BuyerA, 1, 1500, Message(BuyerA, "2024-03-02T09:00:00", "よろしくお願いします。"))) +
				Auction("x100000002", Seller, "new", "2024-03-05T22:00:00", "文庫本セット", Trade(BuyerA, 2, 800) + Trade(BuyerB, 1, 750)));
			StartWindow();
			WaitForDatabase();

			// オークション更新: the lists and auction pages only.
			Press("loadAuctionButton");
			PumpUntil(() => Step == FetchStep.none);

			Assert.Equal(new List<string> { "x100000001/" + BuyerA, "x100000002/" + BuyerA, "x100000002/" + BuyerB }, ItemKeys());
			AuctionItem item = form.Database.GetItem("x100000002", BuyerA);
			Assert.Equal("文庫本セット", item.base_title);
			Assert.Equal(800.0, item.base_price);
			Assert.Equal(2, item.base_quantity);
			Assert.Equal(2, item.easynavi);
			Assert.Equal(0, form.Database.GetItem("x100000001", BuyerA).easynavi);
			// No trade page was read.
			Assert.Equal(0, form.Database.CountMessages(new ItemSummary("x100000001", BuyerA, 1)));
			Assert.Empty(Errors);
		}

		[Fact]
		public void MessageUpdateStoresTheMessagesOfEachTradePage()
		{
			WriteSeed(Seller,
				Auction("x100000001", Seller, "old", "2024-03-01T21:00:00", "腕時計", Trade(BuyerA, 1, 1500,
					Message(BuyerA, "2024-03-02T09:00:00", "落札しました。よろしくお願いします。") +
					Message(Seller, "2024-03-02T12:00:00", "ご連絡ありがとうございます。"))) +
				Auction("x100000002", Seller, "new", "2024-03-05T22:00:00", "文庫本セット", Trade(BuyerB, 1, 750, Message(BuyerB, "2024-03-06T08:10:00", "同梱でお願いします。"))));
			StartWindow();
			WaitForDatabase();
			Press("loadAuctionButton");
			PumpUntil(() => Step == FetchStep.none);

			// 取引ナビ更新 → 全件
			Press("loadMessage");
			PumpUntil(() => Step == FetchStep.none);

			List<MailMessage> messages = form.Database.GetMessages("x100000001", BuyerA);
			Assert.Contains(messages, m => m.sender == BuyerA && m.message.Contains("落札しました。よろしくお願いします。"));
			Assert.Contains(messages, m => m.sender == Seller && m.message.Contains("ご連絡ありがとうございます。"));
			Assert.Contains(form.Database.GetMessages("x100000002", BuyerB), m => m.sender == BuyerB && m.message.Contains("同梱でお願いします。"));
			// The partners' messages are in the new-message list.
			Assert.Equal(2, form.NewMessagesTable.Rows.Count);
			Assert.Empty(Errors);
		}

		[Fact]
		public void FullUpdateFillsTheListsAndASecondFullUpdateAddsOnlyWhatIsNew()
		{
			WriteSeed(Seller,
				Auction("x100000001", Seller, "old", "2024-03-01T21:00:00", "腕時計", Trade(BuyerA, 1, 1500, Message(BuyerA, "2024-03-02T09:00:00", "よろしくお願いします。"))) +
				Auction("x100000002", Seller, "new", "2024-03-05T22:00:00", "文庫本セット", Trade(BuyerB, 1, 750, Message(BuyerB, "2024-03-06T08:10:00", "同梱でお願いします。"))));
			StartWindow();
			WaitForDatabase();

			PressShortcut(Keys.F5);
			PumpUntil(() => Step == FetchStep.none && form.NewMessagesTable.Rows.Count > 0);

			Assert.Equal(new List<string> { "x100000001/" + BuyerA, "x100000002/" + BuyerB }, ItemKeys());
			Assert.Equal(1, form.Database.CountMessages(new ItemSummary("x100000001", BuyerA, 1)));
			Assert.Equal(1, form.Database.CountMessages(new ItemSummary("x100000002", BuyerB, 1)));
			Assert.Equal(2, form.NewMessagesTable.Rows.Count);

			// The user has read everything; then a new auction ends and one buyer writes again.
			form.Database.SetItemBold("x100000001", BuyerA, 0);
			form.Database.SetItemBold("x100000002", BuyerB, 0);
			Site.Change(data => {
				AuctionSite.Auction added = new AuctionSite.Auction { Id = "x100000003", Seller = Seller, Kind = "old", EndTime = new DateTime(2024, 3, 9, 20, 0, 0), Title = "マフラー" };
				added.Trades.Add(new AuctionSite.Trade { Buyer = BuyerA, Quantity = 1, Price = 2000 });
				data.Auctions.Add(added);
				data.FindAuction("x100000002").Trades[0].Messages.Add(new AuctionSite.Message { From = BuyerB, Date = new DateTime(2024, 3, 7, 10, 0, 0), Body = "入金しました。" });
			});

			PressShortcut(Keys.F5);
			PumpUntil(() => Step == FetchStep.none && form.CurrentItemsTable.Rows.Count == 3);

			Assert.Equal(new List<string> { "x100000001/" + BuyerA, "x100000002/" + BuyerB, "x100000003/" + BuyerA }, ItemKeys());
			Assert.Equal(1, form.Database.CountMessages(new ItemSummary("x100000001", BuyerA, 1)));
			Assert.Equal(2, form.Database.CountMessages(new ItemSummary("x100000002", BuyerB, 1)));
			Assert.Contains(form.Database.GetMessages("x100000002", BuyerB), m => m.message.Contains("入金しました。"));
			// Only the trade with a new message is marked again: stored messages were skipped.
			Assert.Equal(0, form.Database.GetItem("x100000001", BuyerA).bold);
			Assert.Equal(1, form.Database.GetItem("x100000002", BuyerB).bold);
			Assert.Empty(Errors);
		}

		[Fact]
		public void CancelStopsTheUpdateAndLatePagesAreIgnored()
		{
			WriteSeed(Seller,
				Auction("x100000001", Seller, "old", "2024-03-01T21:00:00", "腕時計", Trade(BuyerA, 1, 1500)));
			StartWindow();
			WaitForDatabase();
			WebBrowser browser = (WebBrowser)Field("Browser");
			int pages = 0;
			browser.DocumentCompleted += (sender, e) => pages++;

			// オークション更新, then 更新キャンセル before the list page has come.
			Press("loadAuctionButton");
			Assert.Equal(FetchStep.soldList, Step);
			Press("loadStopButton");
			PumpUntil(() => pages > 0);
			Pump(1000);

			Assert.Equal(FetchStep.cancel, Step);
			Assert.Equal(1, pages);
			Assert.Equal("closeduser", browser.Url.AbsolutePath.Split('/')[1]);
			Assert.Empty(ItemKeys());
			Assert.True(((ToolStripItem)Field("loadAllButton")).Enabled);
			Assert.Empty(Errors);
		}

		[Fact]
		public void CancelOnTheSignInPageAfterSwitchingIdsLeavesTheWindowWaitingForTheSignIn()
		{
			WriteSeed(Seller, "");
			StartWindow();
			WaitForDatabase();
			WebBrowser browser = (WebBrowser)Field("Browser");

			// IDを切り替える: the site signs out and shows its sign-in page; no database is open.
			Press("toolStripMenuItem_Login");
			PumpUntil(() => Step == FetchStep.login && ((ToolStripStatusLabel)Field("progressStatusLabel")).Text == "ヤフオク!にログインしてください");
			Assert.Null(form.Database);
			Press("loadStopButton"); // 更新キャンセル

			browser.Document.GetElementById("btnSubmit").InvokeMember("click");
			WaitForDatabase();
			Assert.Equal(Seller, form.Database.GetDatabaseName());
			Assert.Empty(Errors);
		}

		[Fact]
		public void BuyerFullUpdateStoresTheWonTradesAndTheSellersDetails()
		{
			WriteSeed(Seller,
				Auction("y200000001", OtherSeller, "new", "2024-03-03T21:00:00", "マグカップ", Trade(Seller, 1, 3000, Message(OtherSeller, "2024-03-04T09:00:00", "本日発送いたします。"))) +
				Auction("x100000001", Seller, "old", "2024-03-01T21:00:00", "腕時計", Trade(BuyerA, 1, 1500)));
			StartWindow(0);
			WaitForDatabase();

			PressShortcut(Keys.F5);
			PumpUntil(() => Step == FetchStep.none && form.NewMessagesTable.Rows.Count > 0);

			// Only the won auction is a trade of the buyer edition, with the seller as partner.
			Assert.Equal(new List<string> { "y200000001/" + OtherSeller }, ItemKeys());
			Assert.Contains(form.Database.GetMessages("y200000001", OtherSeller), m => m.sender == OtherSeller && m.message.Contains("本日発送いたします。"));
			Buyer seller = form.Database.GetCustomer(OtherSeller);
			Assert.NotNull(seller);
			Assert.Equal("田中 健", seller.name);
			Assert.Contains("福岡県福岡市博多区博多駅前2-2-2", seller.address);
			Assert.Empty(Errors);
		}
	}
}
