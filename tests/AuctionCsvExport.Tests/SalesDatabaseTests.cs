/*
 * Exercises SalesDatabase and ConfigDatabase directly on a unique temporary folder per test. Every
 * instance is created through OpenDb or OpenConfig, which record it in opened, so it stays
 * reachable until Dispose. Neither class has Dispose, so Dispose drops those references and forces
 * collection and finalization before deleting the folder. Most SalesDatabase tests insert items,
 * change them through one call, and read them back with GetItem or the count methods, sometimes
 * after reopening the same file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using WelvaTix.NaviBrowser.Data;
using Xunit;

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// SalesDatabase (the encrypted per-user sales DB) and ConfigDatabase (config.db) on a temporary
	/// folder. The code joins paths with a backslash, so run under Mono with MONO_IOMAP=all.
	/// </summary>
	public class SalesDatabaseTests : IDisposable
	{
		/// <summary>
		/// Names the .db3 file and serves as the seller's own sender ID in message tests.
		/// </summary>
		private const string MyId = "seller_01";

		private readonly string dir;

		// Keeps every opened database reachable until Dispose: their finalizers close the
		// connection (also the one an adapter from LoadShippingAdapter uses).
		private readonly List<object> opened = new List<object>();

		public SalesDatabaseTests()
		{
			// A new instance, and so a new folder, is made for each test.
			dir = Path.Combine(Path.GetTempPath(), "sdbtest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Neither class has Dispose; their finalizers close the connections.
			opened.Clear();
			// Collect, wait for finalizers, collect again, so the finalizers close the connections
			// and release the files before they are deleted.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Directory.Delete(dir, true);
			// Without MONO_IOMAP the files land beside the folder as "<folder>\<name>".
			foreach (string stray in Directory.GetFiles(Path.GetDirectoryName(dir)).Where(f => f.StartsWith(dir + "\\")))
			{
				File.Delete(stray);
			}
		}

		private SalesDatabase OpenDb()
		{
			// Same folder and MyId reopen the same file, which the reopen test relies on.
			SalesDatabase db = new SalesDatabase(dir, MyId);
			opened.Add(db);
			return db;
		}

		private ConfigDatabase OpenConfig()
		{
			ConfigDatabase config = new ConfigDatabase(dir);
			opened.Add(config);
			return config;
		}

		/// <summary>
		/// Defaults give a sold item of price 1,000 ending a day ago; a negative daysAgo puts the
		/// end time in the future.
		/// </summary>
		private static AuctionItem Item(string aid, string yid, int sold = 1, double daysAgo = 1)
		{
			AuctionItem item = new AuctionItem(aid);
			item.UserId = yid;
			item.sold = sold;
			item.base_title = "商品 " + aid;
			item.base_price = 1000;
			item.base_quantity = 1;
			item.endtime = DateTime.Now.AddDays(-daysAgo);
			item.rating = 10;
			item.easynavi = 2;
			return item;
		}

		private static List<ItemSummary> Summaries(params string[] aidYid)
		{
			List<ItemSummary> list = new List<ItemSummary>();
			// Reads the arguments as aid, yid pairs; an odd count throws at aidYid[i + 1].
			for (int i = 0; i < aidYid.Length; i += 2)
			{
				list.Add(new ItemSummary(aidYid[i], aidYid[i + 1], 1));
			}
			return list;
		}

		private static MailMessage Message(string aid, string yid, int position, string sender, string text)
		{
			// The date grows by one minute per position, so higher positions are later.
			return new MailMessage(aid, yid, position, sender, "取引メッセージ", text, new DateTime(2024, 3, 1, 10, 0, 0).AddMinutes(position), 1);
		}

		[Fact]
		public void Create_MakesDb3FileNamedAfterUser()
		{
			SalesDatabase db = OpenDb();

			// The file is named after the user, with a .db3 extension.
			Assert.True(File.Exists(Path.Combine(dir, MyId + ".db3")));
			Assert.Equal(MyId, db.GetDatabaseName());
			// An empty database counts zero items for any ID.
			Assert.Equal(0, db.CountItemsByItemId("x100000001"));
		}

		[Fact]
		public void Reopen_SameNameReadsBack_OpenWithoutPasswordFails()
		{
			SalesDatabase db = OpenDb();
			Assert.True(db.InsertItems(new List<AuctionItem> { Item("x100000001", "buyer_01") }, "", true));

			SalesDatabase reopened = OpenDb();
			Assert.Equal("商品 x100000001", reopened.GetItem("x100000001", "buyer_01").base_title);

			using (SQLiteConnection raw = new SQLiteConnection("Data Source=" + Path.Combine(dir, MyId + ".db3") + ";Version=3"))
			{
				// The lambda covers both Open and the query, so the test passes wherever the
				// connection without a password fails; the expected message shows that the file's
				// contents cannot be read as a database without it.
				SQLiteException ex = Assert.ThrowsAny<SQLiteException>(() =>
				{
					raw.Open();
					using (SQLiteCommand command = raw.CreateCommand())
					{
						command.CommandText = "SELECT count(*) FROM item";
						command.ExecuteScalar();
					}
				});
				Assert.Contains("not a database", ex.Message);
			}
		}

		[Fact]
		public void InsertItems_StoresNewRowsAndIgnoresKnownOnes()
		{
			SalesDatabase db = OpenDb();
			AuctionItem store = Item("x100000001", "buyer_01");
			store.store = 1;
			store.tax = true;
			store.shipfree = 1;
			AuctionItem person = Item("x100000002", "buyer_02");
			person.tax = true;

			// An empty list stores nothing and returns false.
			Assert.False(db.InsertItems(new List<AuctionItem>(), "500", true));
			Assert.True(db.InsertItems(new List<AuctionItem> { store, person }, "500", true));

			AuctionItem saved = db.GetItem("x100000001", "buyer_01");
			Assert.Equal("商品 x100000001", saved.title);
			// The store item with tax gives 1,000 × 1.1 = 1,100; the non-store item with tax keeps
			// 1,000.
			Assert.Equal(1100, saved.price);
			Assert.Equal(1, saved.quantity);
			// The ship cost string "500" is stored as 500, and shipfree 1 is kept with true as the
			// last argument.
			Assert.Equal(500, saved.shipcost);
			Assert.Equal(1, saved.shipfree);
			Assert.Equal(1, saved.store);
			Assert.Equal(2, saved.easynavi);
			Assert.Equal(1000, db.GetItem("x100000002", "buyer_02").price);

			// A second fetch of the same auction keeps the stored row.
			store.base_title = "別タイトル";
			AuctionItem third = Item("x100000003", "buyer_03");
			third.shipfree = 1;
			// Re-inserting x100000001 with a new title must leave the stored row as it was.
			Assert.True(db.InsertItems(new List<AuctionItem> { store, third }, "", false));
			Assert.Equal("商品 x100000001", db.GetItem("x100000001", "buyer_01").title);
			Assert.Equal(1, db.CountItemsByItemId("x100000001"));
			// With an empty ship cost and false, the test expects shipcost and shipfree 0 although
			// the item's shipfree is 1.
			Assert.Equal(0, db.GetItem("x100000003", "buyer_03").shipcost);
			Assert.Equal(0, db.GetItem("x100000003", "buyer_03").shipfree);
			Assert.Equal(0, db.CountItemsByItemId("x100000009"));
		}

		[Fact]
		public void UpdateCustomerAndItem_InsertsNewCustomerThenUpdatesIt()
		{
			SalesDatabase db = OpenDb();
			db.InsertItems(new List<AuctionItem> { Item("x100000001", "buyer_01") }, "", true);
			AuctionItem item = db.GetItem("x100000001", "buyer_01");
			item.title = "編集後";
			item.price = 1200;
			item.quantity = 2;
			item.shipping = 3;
			item.memo = "メモ";
			Buyer buyer = new Buyer("buyer_01");
			buyer.name = "山田 太郎";
			buyer.zipcode = "530-0001";

			// The customer does not exist yet; true as the last argument inserts it.
			Assert.Null(db.GetCustomer("buyer_01"));
			Assert.True(db.UpdateCustomerAndItem(buyer, item, true));
			AuctionItem saved = db.GetItem("x100000001", "buyer_01");
			Assert.Equal("編集後", saved.title);
			Assert.Equal(1200, saved.price);
			Assert.Equal(2, saved.quantity);
			Assert.Equal(3, saved.shipping);
			Assert.Equal("メモ", saved.memo);
			Assert.Equal("山田 太郎", db.GetCustomer("buyer_01").name);
			Assert.Equal("530-0001", db.GetCustomer("buyer_01").zipcode);

			buyer.name = "山田 花子";
			buyer.refusal_eval = 1;
			// false updates the existing customer; refusal_eval 1 makes IsRefusalCustomer true.
			Assert.True(db.UpdateCustomerAndItem(buyer, item, false));
			Assert.Equal("山田 花子", db.GetCustomer("buyer_01").name);
			Assert.True(db.IsRefusalCustomer("buyer_01"));
		}

		[Fact]
		public void SetItemStatus_SetsValue_AddItemStatus_ShiftsIt()
		{
			SalesDatabase db = OpenDb();
			db.InsertItems(new List<AuctionItem> { Item("x100000001", "buyer_01"), Item("x100000002", "buyer_02"), Item("x100000003", "buyer_03") }, "", true);
			List<ItemSummary> two = Summaries("x100000001", "buyer_01", "x100000002", "buyer_02");

			// Only the two listed items change; x100000003 keeps status 0.
			Assert.True(db.SetItemStatus(two, 2));
			Assert.Equal(2, db.GetItem("x100000001", "buyer_01").status);
			Assert.Equal(2, db.GetItem("x100000002", "buyer_02").status);
			Assert.Equal(0, db.GetItem("x100000003", "buyer_03").status);

			// Adds to the stored value: 2 + 1 = 3, then 3 − 2 = 1.
			Assert.True(db.AddItemStatus(two, 1));
			Assert.Equal(3, db.GetItem("x100000001", "buyer_01").status);
			Assert.True(db.AddItemStatus(two, -2));
			Assert.Equal(1, db.GetItem("x100000002", "buyer_02").status);

			// The test expects setting −1 to leave status 0.
			Assert.True(db.SetItemStatus(two, -1));
			Assert.Equal(0, db.GetItem("x100000001", "buyer_01").status);
		}

		[Fact]
		public void SetItemCompleted_MovesItemToCompletedAndBack()
		{
			SalesDatabase db = OpenDb();
			db.InsertItems(new List<AuctionItem> { Item("x100000001", "buyer_01"), Item("x100000002", "buyer_01"), Item("x100000003", "buyer_02") }, "", true);
			// Bold is set first so the test can check that completing clears it.
			db.SetItemBold("x100000001", "buyer_01");
			List<ItemSummary> one = Summaries("x100000001", "buyer_01");
			// Both of buyer_01's items are pending; buyer_02's item is counted separately.
			Assert.Equal(2, db.CountPendingItems("buyer_01"));
			Assert.Equal(0, db.CountCompletedItems("buyer_01"));

			Assert.True(db.SetItemCompleted(one, 1));
			AuctionItem done = db.GetItem("x100000001", "buyer_01");
			Assert.Equal(1, done.completed);
			Assert.Equal(0, done.bold);
			// Completing records today's date and clears bold.
			Assert.Equal(DateTime.Now.Date, done.completed_date.Date);
			Assert.Equal(1, db.CountPendingItems("buyer_01"));
			Assert.Equal(1, db.CountCompletedItems("buyer_01"));
			Assert.Equal(1, db.CountPendingItems("buyer_02"));

			Assert.True(db.SetItemCompleted(one, 0));
			AuctionItem back = db.GetItem("x100000001", "buyer_01");
			Assert.Equal(0, back.completed);
			// Undoing the completion resets the date to the year 1970 value the test expects.
			Assert.Equal(1970, back.completed_date.Year);
			Assert.Equal(2, db.CountPendingItems("buyer_01"));
			Assert.Equal(0, db.CountCompletedItems("buyer_01"));
		}

		[Fact]
		public void DeleteItems_RemovesItemAndItsMessagesButKeepsCustomer()
		{
			SalesDatabase db = OpenDb();
			db.InsertItems(new List<AuctionItem> { Item("x100000001", "buyer_01"), Item("x100000002", "buyer_01") }, "", true);
			db.InsertMessages(new List<MailMessage> { Message("x100000001", "buyer_01", 1, "buyer_01", "a"), Message("x100000002", "buyer_01", 1, "buyer_01", "b") });
			db.UpdateCustomerAndItem(new Buyer("buyer_01"), db.GetItem("x100000001", "buyer_01"), true);

			// Only x100000001 is deleted; its messages go with it, while x100000002 and the
			// customer remain.
			Assert.True(db.DeleteItems(Summaries("x100000001", "buyer_01")));

			Assert.Equal(0, db.CountItemsByItemId("x100000001"));
			Assert.Equal(0, db.CountMessages(new ItemSummary("x100000001", "buyer_01", 1)));
			Assert.Equal(1, db.CountItemsByItemId("x100000002"));
			Assert.Equal(1, db.CountMessages(new ItemSummary("x100000002", "buyer_01", 1)));
			Assert.NotNull(db.GetCustomer("buyer_01"));
		}

		[Fact]
		public void InsertMessages_AddsNewPositionsOnly_AndMarksItemOnCustomerMessage()
		{
			SalesDatabase db = OpenDb();
			db.InsertItems(new List<AuctionItem> { Item("x100000001", "buyer_01") }, "", true);
			ItemSummary item = new ItemSummary("x100000001", "buyer_01", 1);

			Assert.True(db.InsertMessages(new List<MailMessage> { Message("x100000001", "buyer_01", 1, MyId, "a") }));
			Assert.Equal(1, db.CountMessages(item));
			Assert.Equal(0, db.GetItem("x100000001", "buyer_01").bold);

			// The next fetch repeats position 1 and adds a customer message (sender in other case).
			Assert.True(db.InsertMessages(new List<MailMessage> { Message("x100000001", "buyer_01", 1, MyId, "changed"), Message("x100000001", "buyer_01", 2, "Buyer_01", "b") }));
			Assert.Equal(2, db.CountMessages(item));
			Assert.Equal("a", db.GetMessages("x100000001", "buyer_01").Single(m => m.position == 1).message);
			Assert.Equal(1, db.GetItem("x100000001", "buyer_01").bold);

			// With true as the second argument, position 1 is overwritten and the count stays 2.
			Assert.True(db.InsertMessages(new List<MailMessage> { Message("x100000001", "buyer_01", 1, MyId, "changed") }, true));
			Assert.Equal("changed", db.GetMessages("x100000001", "buyer_01").Single(m => m.position == 1).message);
			Assert.Equal(2, db.CountMessages(item));
		}

		[Fact]
		public void HideSellerAndCustomerMessages_MatchSenderIgnoringCase()
		{
			SalesDatabase db = OpenDb();
			db.InsertItems(new List<AuctionItem> { Item("x100000001", "buyer01") }, "", true);
			// MyId's message is the seller's own; "Buyer01" matches the trade's yid buyer01 only
			// when case is ignored.
			db.InsertMessages(new List<MailMessage> { Message("x100000001", "buyer01", 1, MyId, "mine"), Message("x100000001", "buyer01", 2, "Buyer01", "theirs") });
			DataTable customer = new DataTable();
			DataTable seller = new DataTable();
			db.FillCustomerMessages(customer, 1);
			db.FillSellerMessages(seller, 1);
			Assert.Equal(1, customer.Rows.Count);
			Assert.Equal(1, seller.Rows.Count);

			// Hiding seller messages empties the seller table but leaves the customer one.
			db.HideSellerMessages();
			db.FillCustomerMessages(customer, 1);
			db.FillSellerMessages(seller, 1);
			Assert.Equal(0, seller.Rows.Count);
			Assert.Equal(1, customer.Rows.Count);

			db.HideCustomerMessages();
			db.FillCustomerMessages(customer, 1);
			Assert.Equal(0, customer.Rows.Count);
		}

		[Fact]
		public void RepairTables_KeepsTheColumnsOfADatabaseUpgradedFromAnOlderDefinition()
		{
			// A plain database from before completed_date, manual and bold, which the upgrade adds
			// after "created".
			using (SQLiteConnection old = new SQLiteConnection("Data Source=" + Path.Combine(dir, MyId + ".db") + ";Version=3"))
			{
				old.Open();
				using (SQLiteCommand command = old.CreateCommand())
				{
					command.CommandText = "CREATE TABLE item(aid TEXT NOT NULL, yid TEXT NOT NULL, sold INT NOT NULL, base_title TEXT NOT NULL, base_price INTEGER NOT NULL, base_quantity INT NOT NULL, endtime DATETIME NOT NULL, rating INT NOT NULL, store INT DEFAULT 0, old INT DEFAULT 0, status INT DEFAULT 0, title TEXT, price INTEGER, quantity INT, unit INT DEFAULT 0, shipping INT DEFAULT -1, shipcost INT DEFAULT 0, shipafter INT DEFAULT 0, shipfree INT DEFAULT 0, payment INT DEFAULT -1, fee INT DEFAULT 0, cost INTEGER DEFAULT 0, shipcode TEXT, custom1 TEXT, custom2 TEXT, custom3 TEXT, memo TEXT, completed INT DEFAULT 0, created DATETIME DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY(aid, yid));"
						+ "CREATE TABLE message(aid TEXT NOT NULL, yid TEXT NOT NULL, position INT NOT NULL, sender TEXT NOT NULL, subject TEXT NOT NULL, message TEXT, date DATETIME NOT NULL, created DATETIME DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY(aid, yid, position));"
						+ "CREATE TABLE customer(yid TEXT NOT NULL PRIMARY KEY, name TEXT, zipcode TEXT, address TEXT, tel TEXT, mail TEXT, refusal_eval INT DEFAULT 0, memo TEXT, created DATETIME DEFAULT CURRENT_TIMESTAMP);"
						+ "CREATE TABLE version(version DATE NOT NULL PRIMARY KEY, installed DATETIME DEFAULT CURRENT_TIMESTAMP);"
						+ "INSERT INTO version(version) VALUES('2013-06-01');"
						+ "INSERT INTO item(aid, yid, sold, base_title, base_price, base_quantity, endtime, rating, title, price, quantity, completed, created) VALUES('x100000001', 'buyer_01', 1, '商品', 1000, 1, '2013-06-01 12:00:00', 0, '商品', 1000, 1, 1, '2013-06-02 09:00:00')";
					command.ExecuteNonQuery();
				}
			}
			// The backup folder exists before the database is opened.
			Directory.CreateDirectory(Path.Combine(dir, "backup"));
			SalesDatabase db = OpenDb();

			db.RepairTables();

			AuctionItem item = db.GetItem("x100000001", "buyer_01");
			// After the repair, completed stays 1, the added columns hold their defaults, and
			// created keeps its old value, so no value shifted into the wrong column.
			Assert.Equal(new object[] { 1, new DateTime(1970, 1, 1), 0, new DateTime(2013, 6, 2, 9, 0, 0) }, new object[] { item.completed, item.completed_date, item.bold, item.created });
		}

		[Fact]
		public void GetItemIdsToUpdate_ListsTenNewestFetchedAids()
		{
			SalesDatabase db = OpenDb();
			List<AuctionItem> items = new List<AuctionItem>();
			for (int i = 1; i <= 12; i++)
			{
				// Twelve sold items ending 1 to 12 days ago, named by two-digit index.
				items.Add(Item("x1000000" + i.ToString("00"), "buyer_01", 1, i));
			}
			// Newest of all, but marked manual.
			AuctionItem manual = Item("x100000099", "buyer_01", 1, 0.5);
			manual.manual = 1;
			items.Add(manual);
			// Two unsold items: one ended a day ago, one ends a day from now.
			items.Add(Item("w100000001", "seller_09", 0, 1));
			items.Add(Item("w100000002", "seller_09", 0, -1));
			db.InsertItems(items, "", true);

			// The ten newest sold items by end time, 1 to 10 days ago, each followed by "|"; the
			// manual item and items 11 and 12 are left out.
			Assert.Equal("x100000001|x100000002|x100000003|x100000004|x100000005|x100000006|x100000007|x100000008|x100000009|x100000010|", db.GetItemIdsToUpdate(1));
			// Only the unsold item that has already ended is listed.
			Assert.Equal("w100000001|", db.GetItemIdsToUpdate(0));
		}

		[Fact]
		public void ConfigDatabase_Create_SeedsShippingAndPaymentRows()
		{
			ConfigDatabase config = OpenConfig();
			Assert.True(File.Exists(Path.Combine(dir, "config.db")));

			DataTable shipping = new DataTable();
			config.LoadShippingAdapter(ref shipping);
			Assert.Equal(new[] { "ID", "発送方法", "表示テキスト", "基本送料" }, shipping.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
			// A new config.db is seeded with 43 shipping rows and 6 payment rows, with Japanese
			// column names.
			Assert.Equal(43, shipping.Rows.Count);
			Assert.Equal("00. クロネコ宅急便", shipping.Rows[0]["発送方法"]);
			// Select throws on a malformed filter; Single requires exactly one seeded row with
			// this name.
			DataRow nekopos = shipping.Select("発送方法 = '12. ヤフネコ!ネコポス'").Single();
			Assert.Equal("ネコポス", nekopos["表示テキスト"]);
			// Convert.ToInt64 accepts whatever integer type the provider returns.
			Assert.Equal(225L, Convert.ToInt64(nekopos["基本送料"]));

			DataTable payment = new DataTable();
			config.LoadPaymentAdapter(ref payment);
			Assert.Equal(6, payment.Rows.Count);
			Assert.Equal("Yahoo!かんたん決済", payment.Select("支払方法 = 'かんたん決済'").Single()["表示テキスト"]);
		}

		[Fact]
		public void ConfigDatabase_ShippingAdapterUpdate_PersistsAddedRowWithNewId()
		{
			DataTable shipping = new DataTable();
			// The returned adapter writes changes to the table back to config.db.
			SQLiteDataAdapter adapter = OpenConfig().LoadShippingAdapter(ref shipping);
			long maxId = shipping.Rows.Cast<DataRow>().Max(r => Convert.ToInt64(r["ID"]));
			DataRow row = shipping.NewRow();
			row["発送方法"] = "60. テスト便";
			row["表示テキスト"] = "テスト便";
			row["基本送料"] = 480;
			shipping.Rows.Add(row);

			// Update assigns the new row the ID after the previous maximum and writes it back into
			// the row.
			adapter.Update(shipping);
			Assert.Equal(maxId + 1, Convert.ToInt64(row["ID"]));

			DataTable reloaded = new DataTable();
			// A fresh ConfigDatabase reads the row back from the file, proving it was saved.
			OpenConfig().LoadShippingAdapter(ref reloaded);
			DataRow saved = reloaded.Select("ID = " + (maxId + 1)).Single();
			Assert.Equal("60. テスト便", saved["発送方法"]);
			Assert.Equal("テスト便", saved["表示テキスト"]);
			Assert.Equal(480L, Convert.ToInt64(saved["基本送料"]));
		}
	}
}
