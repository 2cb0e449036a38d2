/*
 * Drives the main window's secondary jobs end to end. The constructor builds a MainForm on a fresh
 * folder, fills its sales database with four sold trades, three messages and one customer, and
 * starts a timer that answers any modal window blocking a handler. Each test selects a trade
 * through the main grid and invokes a private handler by reflection. It then inspects the window
 * that opened, the file that was written, or the texts the timer collected in dialogs. Dispose
 * stops the timer before it tears down the forms and deletes the folder last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WelvaTix.NaviBrowser.Data;
using Xunit;

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// The jobs the main window opens in other windows (データの検索, 同梱商品の確認, メッセージを開く,
	/// 収益明細, 評価 templates) and one carrier CSV, each through the MainForm handler its menu or
	/// button is wired to, on a sales DB the test fills in a temporary folder. Modal windows (message
	/// boxes, error windows, the profit dialog, the save dialog) are answered from a timer inside
	/// their modal loop. Needs an X display (Xvfb) and Mono with MONO_IOMAP=all.
	/// </summary>
	public class MainWindowJobsTests : IDisposable
	{
		/// <summary>
		/// Buyer of x100000001 and x100000004 and key of the one customer record, so the trade list
		/// and the address exports resolve to the same buyer.
		/// </summary>
		private const string Partner = "Buyer_A";

		/// <summary>
		/// Unique per test instance, so the database and CSV files of one test never meet
		/// another's.
		/// </summary>
		private readonly string dir;

		private readonly MainForm form;

		/// <summary>
		/// A WinForms timer ticks on the UI thread's message loop, which keeps running inside
		/// ShowDialog and MessageBox, so it can close windows that would otherwise block the
		/// handler under test.
		/// </summary>
		private readonly Timer dialogTimer = new Timer();

		/// <summary>Texts of the modal windows the timer closed (a profit dialog gives its lines).</summary>
		private readonly List<string> dialogs = new List<string>();

		/// <summary>The file the timer enters in the save dialog.</summary>
		private string savePath;

		public MainWindowJobsTests()
		{
			// The rating window's browser loads a feedback page, which must go to a local address.
			TestMainWindow.UseLocalSite();
			dir = Path.Combine(Path.GetTempPath(), "jobstest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			form = TestMainWindow.Create(dir, "seller_test");
			form.Show();
			// Clears the form's private isChangingStatus flag after Show; if the field name is
			// wrong, GetField returns null and the constructor throws.
			typeof(MainForm).GetField("isChangingStatus", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, false);

			// Trades end 3, 2, 1 and 4 days before now, so newest first by end time is x100000003,
			// x100000002, x100000001, x100000004.
			form.Database.InsertItems(new List<AuctionItem> {
				Item("x100000001", Partner, "腕時計", 1000, 3),
				Item("x100000002", "buyer_b", "万年筆", 1500, 2),
				Item("x100000003", "buyer_c", "腕時計ベルト", 800, 1),
				Item("x100000004", Partner, "革の財布", 2500, 4)
			}, "0", false);
			// The minutes 1 and 3 order x100000001's thread, with the buyer's address first and
			// the seller's reply later; the next batch adds a message to x100000002 only.
			form.Database.InsertMessages(new List<MailMessage> {
				Message("x100000001", Partner, 1, "buyer_a", "住所は〒１２３４５６７です", 1),
				Message("x100000001", Partner, 2, "seller_test", "発送しました", 3)
			});
			form.Database.InsertMessages(new List<MailMessage> {
				Message("x100000002", "buyer_b", 1, "buyer_b", "よろしくお願いします", 2)
			});
			// The address and phone of this record are what the carrier CSV tests expect,
			// reformatted, in their output.
			Buyer buyer = new Buyer(Partner);
			buyer.name = "佐藤 一郎";
			buyer.zipcode = "5300001";
			buyer.address = "大阪府大阪市北区梅田2-4-6 梅田ビル101";
			buyer.tel = "06-1111-2222";
			buyer.mail = "";
			buyer.memo = "";
			form.Database.InsertCustomer(buyer);
			// Reloads the grid so SelectTrade can find the rows just inserted.
			form.RefreshAuctionGrid(true);

			// Reads private fields of FileDialog to get the dialog's save button and file name
			// box, so the timer can type a path and press save.
			SaveFileDialog saveDialog = Get<SaveFileDialog>("csvSaveDialog");
			Button saveButton = (Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(saveDialog);
			ComboBox saveName = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(saveDialog);
			dialogTimer.Interval = 100;
			dialogTimer.Tick += (sender, e) => {
				// The save dialog is handled alone: the tick fills in savePath, clicks save and
				// returns, and any other window waits for the next tick 100 ms later.
				if (saveButton.FindForm() != null && saveButton.FindForm().Visible)
				{
					saveName.Text = savePath;
					saveButton.PerformClick();
					return;
				}
				// ToList takes a snapshot of the matching windows, because closing one changes
				// Application.OpenForms during enumeration.
				foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f.GetType() == TestMainWindow.MessageBoxType || f is ExceptionForm || f is PriceDetailDialog)).ToList())
				{
					if (modal is PriceDetailDialog)
					{
						// Each profit row becomes "label=amount", and the rows are joined by
						// newlines into one entry per dialog.
						dialogs.Add(string.Join("\n", Find<ListView>(modal, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text)));
					}
					else
					{
						dialogs.Add(TestMainWindow.DialogText(modal));
					}
					modal.Close();
				}
			};
			dialogTimer.Start();
		}

		public void Dispose()
		{
			dialogTimer.Dispose();
			// Windows a test opened are disposed here by type, since they are found through
			// Application.OpenForms and not through the fixture's form.
			foreach (Form opened in Application.OpenForms.Cast<Form>().Where(f => f is SearchForm || f is TradeListDialog || f is MessageViewForm || f is RatingForm).ToList())
			{
				opened.Dispose();
			}
			form.Dispose();
			// Collect, wait for finalizers, collect again, so objects that only a finalizer
			// releases let go of their files before the folder is deleted.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A sold trade (sold 1, quantity 1, easynavi 2) ending daysAgo before now; fractional and
		/// negative values shift the end time the same way.
		/// </summary>
		private static AuctionItem Item(string aid, string yid, string title, double price, double daysAgo)
		{
			AuctionItem item = new AuctionItem(aid);
			item.UserId = yid;
			item.sold = 1;
			item.base_title = title;
			item.base_price = price;
			item.base_quantity = 1;
			item.endtime = DateTime.Now.AddDays(-daysAgo);
			item.easynavi = 2;
			return item;
		}

		private static MailMessage Message(string aid, string yid, int position, string sender, string text, int minute)
		{
			// All messages share one fixed day and hour, so the minute argument alone orders them.
			return new MailMessage(aid, yid, position, sender, "取引メッセージ", text, new DateTime(2024, 3, 1, 10, minute, 0), 1);
		}

		private T Get<T>(string name)
		{
			// Looks in both public and non-public instance fields; a wrong name makes GetField
			// return null, which throws NullReferenceException.
			return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
		}

		private static T Find<T>(Form owner, string name) where T : Control
		{
			// The true argument searches nested containers; Single throws when the name matches no
			// control or several.
			return (T)owner.Controls.Find(name, true).Single();
		}

		/// <summary>A menu or button handler of the main window, called as its Click event calls it.</summary>
		private void Click(string handler)
		{
			// The handler gets a null sender and EventArgs.Empty; GetMethod finds only non-public
			// instance methods.
			typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Selects the trade in the main list, which shows it in the detail fields.</summary>
		private void SelectTrade(string auctionId)
		{
			DataGridView grid = Get<DataGridView>("AuctionGrid");
			grid.ClearSelection();
			// Cell 1 holds the auction ID; clearing first leaves only this row selected, and
			// Single throws if the ID is absent or repeated.
			grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[1].Value.ToString() == auctionId).Selected = true;
		}

		/// <summary>Clicks the row of a result grid whose column holds this value.</summary>
		private static void ClickRow(DataGridView grid, string column, string value)
		{
			DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[column].Value.ToString() == value);
			// Setting CurrentCell moves the grid's current row to this one; Single throws unless
			// exactly one row holds the value.
			grid.CurrentCell = row.Cells[column];
		}

		private static string[] Column(DataGridView grid, string column)
		{
			// Values come back in displayed row order; a null cell value throws.
			return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToArray();
		}

		[Fact]
		public void SearchFindsMessagesAndTradesAndShowsTheSelectedOnesText()
		{
			Click("OpenSearchForm"); // データの検索
			SearchForm search = Application.OpenForms.OfType<SearchForm>().Single();
			TabControl tabs = Find<TabControl>(search, "tabControl");

			tabs.SelectedTab = (TabPage)tabs.Controls.Find("tabPageMessage", false).Single();
			// "し" occurs only in 発送しました (x100000001) and よろしくお願いします (x100000002), so each trade is
			// listed once.
			Find<TextBox>(search, "messageKeyword").Text = "し";
			Find<Button>(search, "messageSearch").PerformClick();
			DataGridView messages = Find<DataGridView>(search, "messageResult");
			Assert.Equal(new[] { "x100000001", "x100000002" }, Column(messages, "messageColumnAID"));
			ClickRow(messages, "messageColumnAID", "x100000002");
			Assert.Equal("よろしくお願いします", Find<TextBox>(search, "messageText").Text);

			tabs.SelectedTab = (TabPage)tabs.Controls.Find("tabPageAuction", false).Single();
			Find<TextBox>(search, "auctionKeyword").Text = "腕時計";
			Find<Button>(search, "auctionSearch").PerformClick();
			DataGridView trades = Find<DataGridView>(search, "auctionResult");
			// Both titles contain 腕時計; x100000003 ended one day ago and is listed before
			// x100000001, which ended three days ago.
			Assert.Equal(new[] { "x100000003", "x100000001" }, Column(trades, "auctionColumnAID"));
			ClickRow(trades, "auctionColumnAID", "x100000001");
			// Newest first; each older message is quoted one level deeper.
			string text = Find<TextBox>(search, "auctionText").Text;
			// The later reply must come before the quoted first message.
			Assert.True(text.IndexOf("発送しました") >= 0 && text.IndexOf("発送しました") < text.IndexOf("> 住所は〒１２３４５６７です"), text);

			// The end date filter takes this year's dates.
			DateTimePicker endDate = Find<DateTimePicker>(search, "auctionFrom");
			endDate.Checked = true;
			// From yesterday's midnight, x100000003 (ended a day ago) passes and x100000001 (three
			// days ago) drops out.
			endDate.Value = DateTime.Now.AddDays(-1).Date;
			Find<Button>(search, "auctionSearch").PerformClick();
			Assert.Equal(new[] { "x100000003" }, Column(trades, "auctionColumnAID"));
			Assert.Empty(dialogs);
		}

		[Fact]
		public void TradeListShowsThePartnersOpenTradesAndTotals()
		{
			// Marks x100000004 completed and adds x100000005 (700, ending now) for the same
			// partner.
			form.Database.SetItemCompleted("x100000004", Partner, 1);
			form.Database.InsertItems(new List<AuctionItem> { Item("x100000005", Partner, "名刺入れ", 700, 0) }, "0", false);
			form.RefreshAuctionGrid(true);
			SelectTrade("x100000001");

			Click("OnTradeListClick"); // 同梱商品の確認
			TradeListDialog list = Application.OpenForms.OfType<TradeListDialog>().Single();
			DataGridView grid = Find<DataGridView>(list, "dataGridView");
			ToolStripStatusLabel total = (ToolStripStatusLabel)list.Controls.OfType<StatusStrip>().Single().Items[0];

			// The default filter lists only Partner's open trades, newest first: 700 + 1,000 =
			// 1,700 both selected and in total.
			Assert.Equal(new[] { "x100000005", "x100000001" }, Column(grid, "ColumnAID"));
			Assert.Equal("選択中の商品の合計金額：1,700 円 / 合計金額：1,700 円", total.Text);
			grid.ClearSelection();
			// With only x100000001 selected, the selected total becomes 1,000 and the overall
			// total stays 1,700.
			grid.Rows[1].Selected = true;
			Assert.Equal("選択中の商品の合計金額：1,000 円 / 合計金額：1,700 円", total.Text);
			Find<ComboBox>(list, "filter").SelectedIndex = 2; // すべての取引
			// With every trade shown, completed x100000004 comes back and the total is 700 + 1,000
			// + 2,500 = 4,200; the expected label has no selected part.
			Assert.Equal(new[] { "x100000005", "x100000001", "x100000004" }, Column(grid, "ColumnAID"));
			Assert.Equal("合計金額：4,200 円", total.Text);
			Assert.Empty(dialogs);
		}

		[Fact]
		public void ShowMessagesOpensTheSelectedTradesMessages()
		{
			SelectTrade("x100000001");

			Click("OnShowMessagesClick"); // メッセージを開く
			MessageViewForm view = Application.OpenForms.OfType<MessageViewForm>().Single();

			// The title link shows "[aid] title" and the customer link shows the buyer ID.
			Assert.Equal("[x100000001] 腕時計", Find<LinkLabel>(view, "linkTitle").Text);
			Assert.Equal(Partner, Find<LinkLabel>(view, "linkCustomer").Text);
			string text = Find<TextBox>(view, "message").Text;
			Assert.Contains(">  From: buyer_a", text);
			Assert.True(text.IndexOf("発送しました") >= 0 && text.IndexOf("発送しました") < text.IndexOf("> 住所は〒１２３４５６７です"), text);
			// buyer_b's message belongs to x100000002, so it must not appear in x100000001's
			// thread.
			Assert.DoesNotContain("よろしくお願いします", text);
		}

		[Fact]
		public void EditItemShowsTheProfitOfTheTradeAsEdited()
		{
			SelectTrade("x100000001");
			// The values are only typed into the detail fields, not saved; the profit window must
			// use them as edited.
			Get<TextBox>("QuantityBox").Text = "2"; // 数量
			Get<TextBox>("CostBox").Text = "400"; // 仕入単価
			Get<TextBox>("ShippingCostBox").Text = "800";
			Get<CheckBox>("ShipFreeCheck").CheckState = CheckState.Checked; // 送料込み

			Click("OnPriceDetailClick"); // 収益明細

			// 1,000 × 2 − 400 × 2 − 800 − fee on the site's price and quantity (1,000 × 1 → 88).
			Assert.Equal(new[] {
				"落札単価=1,000 円\n数量=×2 個\n落札価格=2,000 円\n仕入単価=400 円\n数量=×2 個\n仕入価格=800 円\n送料負担=800 円\n落札手数料(8.8%)=88 円\n=312 円"
			}, dialogs);
		}

		[Fact]
		public void SagawaCsvWritesTheSelectedTradesAddresseeInShiftJis()
		{
			// The timer types this path into the save dialog.
			savePath = Path.Combine(dir, "sagawa.csv");
			SelectTrade("x100000001");

			Click("ExportSagawaCsv"); // 発送伝票用CSVの作成 → 佐川急便e秘伝II

			// The timer closes the question shown after writing, and the test then reads the file
			// directly.
			Assert.Equal(new[] { "作成したCSVファイル(佐川e秘伝II用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。" }, dialogs);
			// The zip gains a hyphen, the address splits at its space into two quoted fields with
			// digits and hyphens made full-width, and the space in the name becomes full-width.
			Assert.Equal(",06-1111-2222,530-0001,\"大阪府大阪市北区梅田２－４－６\",\"梅田ビル１０１\",,\"佐藤　一郎\",,,,,,,,,,,,,\"腕時計\",,,,," + Environment.NewLine,
				Encoding.GetEncoding("Shift_JIS").GetString(File.ReadAllBytes(savePath)));
		}

		[Fact]
		public void SavingANumberBoxThatHoldsOnlyAMinusSignShowsAnErrorAndStoresNothing()
		{
			SelectTrade("x100000001");
			// A lone minus sign cannot be read as a number, so the whole save must fail.
			Get<TextBox>("ShippingCostBox").Text = "-";

			Click("OnManualSaveClick"); // 保存

			Assert.Equal(new[] { "入力情報の保存に失敗しました。" }, dialogs);
			// shipcost keeps the 0 that the constructor's InsertItems stored.
			Assert.Equal(0, form.Database.GetItem("x100000001", Partner).shipcost);
		}

		[Fact]
		public void AddressCsvFilesThatCannotBeWrittenShowTheError()
		{
			// A file name longer than the file system takes.
			savePath = Path.Combine(dir, new string('a', 300) + ".csv");
			SelectTrade("x100000001");

			// Both exports target the same bad path; each must show its own error box, which the
			// timer collects.
			Click("ExportYuPrintCsvClick"); // Webゆうプリ アドレス帳
			Click("ExportClickPostCsvClick"); // クリックポスト

			Assert.Equal(2, dialogs.Count(d => d.Contains("CSVファイル作成時にエラーが発生しました。")));
		}

		[Fact]
		public void WebYupackCsvClosesTheQuotesOfSenderFieldsLeftEmpty()
		{
			// The timer types this path into the save dialog.
			savePath = Path.Combine(dir, "webyupack.csv");
			SelectTrade("x100000001");

			Click("ExportWebYupackCsv"); // Webゆうパックプリント

			// The zip stays without a hyphen, and the address splits into prefecture, city and the
			// rest, joined by a full-width space; sender fields without a value appear as "" or
			// stay empty.
			Assert.Equal("\"1\",\"0\",,,,,\"1\",\"佐藤　一郎\",\"様\",,\"5300001\",\"大阪府\",\"大阪市北区\",\"梅田２－４－６　梅田ビル１０１\",,\"06-1111-2222\",,,\"\",,,,\"\",,,\"\",,\"\",\"\",\"\",\"\",\"\",,\"\",\"腕時計\",,,,,,,,,,,,,,,,,,,,,,,,,,,,,,0,,,,,,,0" + Environment.NewLine,
				Encoding.GetEncoding("Shift_JIS").GetString(File.ReadAllBytes(savePath)));
		}

		[Fact]
		public void RatingFormListsTheTemplatesOfTheChosenRating()
		{
			// One template under 非常に良い and two under 良い; each is a text file named after the
			// template.
			foreach (string[] template in new[] { new[] { "非常に良い", "感謝" }, new[] { "良い", "お礼" }, new[] { "良い", "再度" } })
			{
				// The backslash paths rely on MONO_IOMAP=all to land in real subfolders.
				Directory.CreateDirectory(dir + "\\template\\" + template[0]);
				File.WriteAllText(dir + "\\template\\" + template[0] + "\\" + template[1] + ".txt", "ありがとうございました。");
			}
			SelectTrade("x100000001");

			Click("OnRatingClick"); // 評価
			RatingForm rating = Application.OpenForms.OfType<RatingForm>().Single();
			ComboBox templates = Find<ComboBox>(rating, "ratingFile");
			// The rating the window starts with lists only 感謝.
			Assert.Equal(new[] { "感謝" }, templates.Items.Cast<string>());

			Find<ComboBox>(rating, "ratingValue").SelectedIndex = 1; // 良い
			// Sorted before comparing, because the order of the directory listing is not fixed;
			// the first template is preselected.
			Assert.Equal(new[] { "お礼", "再度" }, templates.Items.Cast<string>().OrderBy(s => s));
			Assert.Equal(0, templates.SelectedIndex);
			Assert.Empty(dialogs);
		}
	}
}
