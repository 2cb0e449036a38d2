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
using AuctionShipping;
using WelvaTix.NaviBrowser.Data;
using Xunit;

// The window tests share one process-wide list of open forms (and the dialog timers that close
// message boxes look there), so the test classes run one after another, not side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// The local job of the posting forms (SendForm, EasyNaviForm, MultiRatingForm,
	/// MultiShippingForm), each opened through the main window's own handler on a main window set
	/// up as OnFormLoad does, with a sales DB and templates the test writes in a temporary data
	/// folder. Needs an X display (Xvfb) and Mono with MONO_IOMAP=all.
	/// </summary>
	public class BrowserFormsTests : IDisposable
	{
		private const string MyId = "seller_test";

		/// <summary>A trade on the old trade pages (easynavi 0).</summary>
		private const string OldAid = "x100000001";

		private const string OldBuyer = "buyer_a";

		/// <summary>A trade on the new trade pages (easynavi 2).</summary>
		private const string NewAid = "x100000002";

		private const string NewBuyer = "buyer_b";

		private readonly string dir;

		private readonly MainForm main;

		/// <summary>Texts of the message boxes closed by <see cref="CloseMessageBoxes"/>.</summary>
		private readonly List<string> messages = new List<string>();

		public BrowserFormsTests()
		{
			// The forms' browsers load trade pages, which must go to a local address.
			TestMainWindow.UseLocalSite();
			dir = Path.Combine(Path.GetTempPath(), "browserforms_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			main = TestMainWindow.Create(dir, MyId);
			main.MessageSubjectList = (string[])typeof(MainForm).GetField("MessageSubjects", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			main.CreateControl();
			typeof(MainForm).GetField("isChangingStatus", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, false);

			main.Database.InsertItems(new List<AuctionItem> {
				Item(OldAid, OldBuyer, "腕時計", 3000, 2, 0),
				Item(NewAid, NewBuyer, "万年筆", 1500, 1, 2)
			}, "800", false);
			Buyer buyer = new Buyer(OldBuyer);
			buyer.name = "山田\u3000太郎";
			buyer.zipcode = "123-4567";
			buyer.address = "東京都港区芝公園1-2-3";
			buyer.tel = "03-1234-5678";
			buyer.mail = "";
			buyer.memo = "";
			main.Database.InsertCustomer(buyer);
			main.RefreshAuctionGrid(true);
		}

		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is SendForm || f is EasyNaviForm || f is MultiRatingForm || f is MultiShippingForm).ToList())
			{
				form.Dispose();
			}
			// Emptied before the window goes, so the disposing grid has no selection change to show.
			SelectTrades();
			main.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Directory.Delete(dir, true);
		}

		private static AuctionItem Item(string aid, string yid, string title, double price, int quantity, int easynavi)
		{
			AuctionItem item = new AuctionItem(aid);
			item.UserId = yid;
			item.sold = 1;
			item.base_title = title;
			item.base_price = price;
			item.base_quantity = quantity;
			item.endtime = new DateTime(2024, 3, 1, 21, 0, 0);
			item.easynavi = easynavi;
			return item;
		}

		private void WriteTemplate(string folder, string name, string text)
		{
			Directory.CreateDirectory(dir + "\\template\\" + folder);
			File.WriteAllBytes(dir + "\\template\\" + folder + "\\" + name + ".txt", Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(text)).ToArray());
		}

		/// <summary>Calls a main-window handler as its Click event does.</summary>
		private void Click(string handler)
		{
			typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Selects the main list's rows of these auctions, as the user does before a toolbar button.</summary>
		private void SelectTrades(params string[] auctionIds)
		{
			DataGridView grid = (DataGridView)typeof(MainForm).GetField("AuctionGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
			grid.ClearSelection();
			foreach (DataGridViewRow row in grid.Rows)
			{
				// The trade list holds the auction ID in column 1.
				if (row.Cells[1].Value != null && auctionIds.Contains(row.Cells[1].Value.ToString()))
				{
					row.Selected = true;
				}
			}
		}

		/// <summary>Opens the main window's post form for one trade: the "投稿" button with that trade shown.</summary>
		private T OpenPostForm<T>(string auctionId, string userId) where T : Form
		{
			main.OrderInfo = main.Database.GetItem(auctionId, userId);
			main.CurrentBuyer = main.Database.GetCustomer(userId);
			SetBox("AuctionIdBox", auctionId);
			SetBox("UserIdBox", userId);
			Click("OnPostMessageClick");
			return Application.OpenForms.OfType<T>().Single();
		}

		private void SetBox(string name, string text)
		{
			((TextBox)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main)).Text = text;
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Runs an action that may show message boxes; each box is closed from a timer inside its
		/// modal loop and its text kept in <see cref="messages"/>.
		/// </summary>
		private void CloseMessageBoxes(Action action)
		{
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += (sender, e) => {
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == TestMainWindow.MessageBoxType && f.Visible && !f.InvokeRequired);
					if (box == null) { return; }
					messages.Add(TestMainWindow.DialogText(box));
					box.Close();
				};
				timer.Start();
				action();
			}
		}

		[Fact]
		public void SendFormReplacesTemplateTagsFromTheTradeAndItsBuyer()
		{
			main.AppConfig.AutoLoadNaviTemplate = false;
			WriteTemplate(main.MessageSubjectList[1], "お支払い", "[苗字]様\r\n[ID付商品名]\r\n[落札価格×数量]円＋送料[送料]円＝[入金金額]円\r\n〒[郵便番号] [住所]\r\n[取引相手ID] / [MyYahooID]");

			SendForm form = OpenPostForm<SendForm>(OldAid, OldBuyer);
			Find<ComboBox>(form, "subject").SelectedIndex = 1;
			string message = (string)typeof(SendForm).GetMethod("BuildMessage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { "お支払い" });

			Assert.Equal("山田様\r\n[" + OldAid + "] 腕時計\r\n6,000円＋送料800円＝6,800円\r\n〒123-4567 東京都港区芝公園1-2-3\r\n" + OldBuyer + " / " + MyId, message);
			Assert.Empty(messages);
		}

		[Fact]
		public void SendFormWritesAChosenStatusButNotItsOpeningSelectionAndCountsWhatIsLeft()
		{
			main.Database.SetItemStatus(new List<ItemSummary> { new ItemSummary(OldAid, OldBuyer, 1) }, 2);
			main.RefreshAuctionGrid(true);

			SendForm form = OpenPostForm<SendForm>(OldAid, OldBuyer);
			form.Show();
			ComboBox status = Find<ComboBox>(form, "status");
			Assert.Equal(2, status.SelectedIndex);
			Assert.Equal(-1, main.StatusCombo.SelectedIndex);

			// The trade shown in the main window goes through the main window's status combo.
			status.SelectedIndex = 4;
			Assert.Equal(4, main.StatusCombo.SelectedIndex);

			TextBox message = Find<TextBox>(form, "message");
			message.Text = "ありがとうございます";
			StatusStrip strip = form.Controls.OfType<StatusStrip>().Single();
			Assert.Equal("残り 1014文字", strip.Items[0].Text);

			// Esc closes the form after asking about the unsent message.
			CloseMessageBoxes(() => form.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(Keys.Escape) }));
			Assert.Equal(new[] { "未送信のメッセージが入力されています。\r\n投稿フォームを閉じますか？" }, messages);
		}

		[Fact]
		public void EasyNaviFormOpensForNewTradePagesAndReReadsTheTradeWhenClosed()
		{
			EasyNaviForm form = OpenPostForm<EasyNaviForm>(NewAid, NewBuyer);
			Assert.Empty(Application.OpenForms.OfType<SendForm>());
			form.Show();

			form.Close();

			List<ItemSummary> fetching = (List<ItemSummary>)typeof(MainForm).GetField("auctionRecords", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
			ItemSummary trade = Assert.Single(fetching);
			Assert.Equal(new object[] { NewAid, NewBuyer, 2 }, new object[] { trade.AuctionId, trade.UserId, trade.easynavi });
		}

		[Fact]
		public void MultiRatingFormListsTheTemplatesOfTheChosenRating()
		{
			WriteTemplate("良い", "お礼", "ありがとうございました。");
			WriteTemplate("良い", "再度", "またよろしくお願いします。");
			SelectTrades(OldAid);
			Click("PostRatingToSelected");
			MultiRatingForm form = Application.OpenForms.OfType<MultiRatingForm>().Single();
			// The trade ended at 21:00.
			Assert.EndsWith(" 21時00分", Find<ListView>(form, "listView").Items[0].SubItems[5].Text);
			ComboBox rating = Find<ComboBox>(form, "rating");
			ComboBox template = Find<ComboBox>(form, "template");
			TextBox message = Find<TextBox>(form, "message");

			rating.SelectedIndex = 1;
			Assert.Equal(new[] { "お礼", "再度" }, template.Items.Cast<string>().OrderBy(s => s).ToArray());
			Assert.Equal(0, template.SelectedIndex);
			Assert.Equal(template.SelectedItem.ToString() == "お礼" ? "ありがとうございました。" : "またよろしくお願いします。", message.Text);

			// A rating without templates lists none and gets its folder.
			rating.SelectedIndex = 3;
			Assert.Empty(template.Items);
			Assert.True(Directory.Exists(dir + "\\template\\悪い"));
			Assert.Empty(messages);
		}

		[Fact]
		public void MultiShippingFormSkipsTradesOnTheOldTradePages()
		{
			SelectTrades(OldAid, NewAid);
			Click("NotifyShippingClick");
			MultiShippingForm form = Application.OpenForms.OfType<MultiShippingForm>().Single();
			ListView list = Find<ListView>(form, "listView");
			Assert.Equal(2, list.Items.Count);
			ListViewItem oldRow = list.Items.Cast<ListViewItem>().Single(i => i.Text == OldAid);
			ListViewItem newRow = list.Items.Cast<ListViewItem>().Single(i => i.Text == NewAid);
			// Only the old-kind trade is sent here; the new-kind one would go to the site.
			newRow.Checked = false;

			Button send = Find<Button>(form, "sendButton");
			CloseMessageBoxes(() => send.PerformClick());

			Assert.Equal("旧型取引ナビにつき投稿不可", oldRow.SubItems[7].Text);
			Assert.Equal("", newRow.SubItems[7].Text);
			Assert.Equal(new[] { "発送連絡が完了しました。" }, messages);
			Assert.True(send.Enabled);
		}
	}
}
