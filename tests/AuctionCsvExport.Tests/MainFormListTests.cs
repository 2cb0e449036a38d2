/*
 * Exercises the main window's list handling against a sales database that the constructor seeds
 * with three current trades and three messages. Tests reach private fields, handlers and refresh
 * methods through reflection. They check both the stored values (bold, memo, completed, status,
 * shipping and payment IDs) and the bound grids after each action. Where a test changes the
 * database directly, it refills the affected lists before asserting on them, so the grids show
 * what is stored. Dispose disposes the window and deletes its folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelvaTix.NaviBrowser.Data;
using Xunit;

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// The list jobs of the main window (refill, read/unread, hiding messages, moving between the
	/// lists, memo edit, completed-list CSV, read-after-delay), each through the MainForm member the
	/// program wires to it, on a sales DB the test fills in a temporary folder. The window is shown
	/// (Mono's grids read their bound values once they have a handle). Needs an X display (Xvfb) and
	/// Mono with MONO_IOMAP=all.
	/// </summary>
	public class MainFormListTests : IDisposable
	{
		/// <summary>
		/// Stored in mixed case, while the messages name the sender in lower case; several asserts
		/// depend on lookups matching the two.
		/// </summary>
		private const string Partner = "Buyer_A";

		private readonly string dir;

		private readonly MainForm form;

		public MainFormListTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "listtest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			form = TestMainWindow.Create(dir, "seller_test");
			// Shown before any data is bound, so the grids have handles when they are filled.
			form.Show();
			// What the startup flow does once the login is known (OnFormLoad also ends the
			// startup guard of the status combo).
			SetField("isChangingStatus", false);

			// Three current trades that ended 3, 2 and 1 days ago; the current list shows them
			// newest end first (x…3, x…2, x…1).
			form.Database.InsertItems(new List<AuctionItem> {
				Item("x100000001", Partner, 3),
				Item("x100000002", "buyer_b", 2),
				Item("x100000003", "buyer_c", 1)
			}, "0", false);
			// One call per trade, as the fetch stores them; the partner's message marks the trade
			// unread. The partner's ID is stored as "Buyer_A", and the site names the sender "buyer_a".
			form.Database.InsertMessages(new List<MailMessage> {
				Message("x100000001", Partner, 1, "buyer_a", "住所は〒１２３４５６７です"),
				Message("x100000001", Partner, 2, "seller_test", "発送しました")
			});
			// After these inserts trade x…1 holds a partner message and starts unread (bold 1), as
			// the read-timer test checks.
			form.Database.InsertMessages(new List<MailMessage> {
				Message("x100000002", "buyer_b", 1, "buyer_b", "よろしくお願いします")
			});
			RefreshAll();
		}

		public void Dispose()
		{
			form.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Directory.Delete(dir, true);
		}

		private static AuctionItem Item(string aid, string yid, double daysAgo)
		{
			AuctionItem item = new AuctionItem(aid);
			item.UserId = yid;
			item.sold = 1;
			item.base_title = "商品 " + aid;
			item.base_price = 1000;
			item.base_quantity = 1;
			// The end time is relative to now, so only the day offsets decide the list order.
			item.endtime = DateTime.Now.AddDays(-daysAgo);
			item.easynavi = 2;
			return item;
		}

		private static MailMessage Message(string aid, string yid, int position, string sender, string text)
		{
			// Dates are one minute apart by position, so position 1 is the older message of a
			// trade.
			return new MailMessage(aid, yid, position, sender, "取引メッセージ", text, new DateTime(2024, 3, 1, 10, 0, 0).AddMinutes(position), 1);
		}

		private T Get<T>(string name)
		{
			// Finds public and non-public instance fields; a wrong name gives a null FieldInfo and
			// then a NullReferenceException.
			return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
		}

		private void SetField(string name, object value)
		{
			typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
		}

		private object Call(string name, params object[] args)
		{
			// Matches by name and argument count. With two arguments it also requires an object
			// first parameter, which picks the (sender, EventArgs) form over another two-argument
			// overload. Single throws if the choice is still ambiguous.
			MethodInfo method = typeof(MainForm).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.Single(m => m.Name == name && m.GetParameters().Length == args.Length && (args.Length != 2 || m.GetParameters()[0].ParameterType == typeof(object)));
			return method.Invoke(form, args);
		}

		/// <summary>A menu or toolbar handler, called as its Click event calls it.</summary>
		private void Click(string handler)
		{
			Call(handler, null, EventArgs.Empty);
		}

		private void RefreshAll()
		{
			// Refills all four lists from the database: the current list through the public
			// method, the other three through private ones.
			form.RefreshAuctionGrid(true);
			Call("RefreshCompleteGrid");
			Call("RefreshNewMessageGrid");
			Call("RefreshSentMessageGrid");
		}

		private DataGridView AuctionGrid { get { return Get<DataGridView>("AuctionGrid"); } }

		private DataGridView CompletedGrid { get { return Get<DataGridView>("CompletedGrid"); } }

		private DataGridView NewMessageGrid { get { return Get<DataGridView>("NewMessageGrid"); } }

		private DataGridView SentMessageGrid { get { return Get<DataGridView>("SentMessageGrid"); } }

		private void SelectTab(int index)
		{
			Get<TabControl>("MainTabs").SelectedIndex = index;
		}

		private static void Select(DataGridView grid, params string[] auctionIds)
		{
			// Cleared first, so the given rows are the only selected ones. Each selection change
			// raises the grid's selection event, which loads the detail view as a click would.
			grid.ClearSelection();
			foreach (DataGridViewRow row in grid.Rows)
			{
				// The trade lists hold the auction ID in column 1, the message lists in column 0.
				int column = (grid.Name == "currentGridView" || grid.Name == "completedGridView") ? 1 : 0;
				// ToString on a null cell would throw, so every row must hold an ID.
				if (auctionIds.Contains(row.Cells[column].Value.ToString()))
				{
					row.Selected = true;
				}
			}
		}

		private static string[] Column(DataGridView grid, string column)
		{
			return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToArray();
		}

		private static string[] SelectedIds(DataGridView grid, string column)
		{
			return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => r.Cells[column].Value.ToString()).ToArray();
		}

		private int ItemBold(string aid, string yid)
		{
			return form.Database.GetItem(aid, yid).bold;
		}

		private int MessageBold(string aid, string yid, int position)
		{
			// Single throws unless exactly one message has this position.
			return form.Database.GetMessages(aid, yid).Single(m => m.position == position).bold;
		}

		[Fact]
		public void RefreshAuctionGridRefillsTheBoundTableAfterAStatusChangeAndKeepsTheSelection()
		{
			// Newest end time first: the seeded trades ended 1, 2 and 3 days ago.
			Assert.Equal(new[] { "x100000003", "x100000002", "x100000001" }, Column(AuctionGrid, "currentColumnAID"));
			Select(AuctionGrid, "x100000002");
			// The status combo of the detail view: the program writes the status for the selected
			// trade; the list shows what the database holds after a refill.
			form.StatusCombo.SelectedIndex = 2;
			// Added straight to the database; it appears in the grid only after the refill below.
			form.Database.InsertItems(new List<AuctionItem> { Item("x100000004", "buyer_d", 0) }, "0", false);

			form.RefreshAuctionGrid(true);

			// The refill fills the same bound DataTable again rather than binding a new one.
			Assert.Same(form.CurrentItemsTable, AuctionGrid.DataSource);
			Assert.Equal(new[] { "x100000004", "x100000003", "x100000002", "x100000001" }, Column(AuctionGrid, "currentColumnAID"));
			// Status index 2, chosen above, shows as 3 in the icon column of x…2, now in row 2.
			Assert.Equal("3", AuctionGrid.Rows[2].Cells["currentColumnIcon"].Value.ToString());
			// The selection survives the refill, although the row of x…2 moved from index 1 to 2.
			Assert.Equal(new[] { "x100000002" }, SelectedIds(AuctionGrid, "currentColumnAID"));
			// The buyer ID is matched regardless of case, and an unknown buyer gives null.
			Assert.Same(AuctionGrid.Rows[2], form.FindCurrentRow("x100000002", "BUYER_B"));
			Assert.Null(form.FindCurrentRow("x100000002", "buyer_x"));
		}

		[Fact]
		public void SelectingATradeShowsItsMessagesDetailsAndTotals()
		{
			Select(AuctionGrid, "x100000001");

			// Selecting the row loads the trade into the detail view: its order info, its title,
			// both of its messages, and the later message in the viewer.
			Assert.Equal("x100000001", form.OrderInfo.AuctionId);
			Assert.Equal("商品 x100000001", Get<Label>("auctionTitleLabel").Text);
			Assert.Equal(2, Get<DataGridView>("messageViewGrid").Rows.Count);
			Assert.Contains("発送しました", Get<TextBox>("naviMessage").Text);

			// 入金金額 = price × quantity + fee + shipping (unless 送料込み/着払);
			// 収益 = price × quantity − cost × quantity − shipping borne − site fee (1000 → 88).
			Get<TextBox>("QuantityBox").Text = "2";
			Get<TextBox>("ShippingCostBox").Text = "800";
			Get<TextBox>("PaymentFeeBox").Text = "300";
			Get<TextBox>("CostBox").Text = "400";
			// 1000 × 2 = 2,000; plus fee 300 and shipping 800 gives 3,100. Profit is 2,000 − cost
			// 400 × 2 − site fee 88 = 1,112, since the buyer pays the shipping.
			Assert.Equal("3,100", Get<TextBox>("TotalPriceBox").Text);
			Assert.Equal("1,112", Get<TextBox>("BenefitBox").Text);
			// The box is wired to CheckStateChanged, which Mono raises for CheckState only.
			Get<CheckBox>("ShipFreeCheck").CheckState = CheckState.Checked;
			// With 送料込み the shipping leaves the total (2,000 + 300 = 2,300) and is borne by the
			// seller: 2,000 − 800 − 800 − 88 = 312.
			Assert.Equal("2,300", Get<TextBox>("TotalPriceBox").Text);
			Assert.Equal("312", Get<TextBox>("BenefitBox").Text);
		}

		[Fact]
		public void SavedShippingAndPaymentMethodsShowAgainAndSurviveASaveOfAnotherField()
		{
			// The methods' IDs come from config.db as Int64; the trade stores them as int.
			long shipping = (long)form.ShippingMethods.Rows[1]["ID"];
			long payment = (long)form.PaymentMethodsTable.Rows[1]["ID"];
			AuctionItem item = form.Database.GetItem("x100000002", "buyer_b");
			item.shipping = (int)shipping;
			item.payment = (int)payment;
			form.Database.UpdateItem(item);
			// Stored and refilled before selecting, so the detail view reads the saved IDs.
			form.RefreshAuctionGrid(true);

			Select(AuctionGrid, "x100000002");
			// SelectedValue is the Int64 from config.db, so it is compared with the long values.
			Assert.Equal(shipping, Get<ComboBox>("ShippingCombo").SelectedValue);
			Assert.Equal(payment, Get<ComboBox>("PaymentCombo").SelectedValue);

			Get<TextBox>("memoTextBox").Text = "取引メモ";
			// The save writes back the whole detail view, so the method IDs must survive their
			// round trip through the combos.
			Click("OnManualSaveClick"); // 保存
			item = form.Database.GetItem("x100000002", "buyer_b");
			Assert.Equal((int)shipping, item.shipping);
			Assert.Equal((int)payment, item.payment);
			Assert.Equal("取引メモ", item.memo);

			// A trade with no method chosen (-1) shows none.
			Select(AuctionGrid, "x100000003");
			// -1 matches no ID, so neither combo selects an entry.
			Assert.Equal(-1, Get<ComboBox>("ShippingCombo").SelectedIndex);
			Assert.Equal(-1, Get<ComboBox>("PaymentCombo").SelectedIndex);
		}

		[Fact]
		public void ChoosingAnOlderMessageInTheNewMessageListSelectsAndShowsOnlyThatMessage()
		{
			SelectTab(1);
			// In the new-message list the x…1 row is the partner's older message (position 1), not
			// the trade's latest.
			Select(NewMessageGrid, "x100000001");

			DataGridView messages = Get<DataGridView>("messageViewGrid");
			Assert.Equal(2, messages.Rows.Count);
			// Of the trade's two messages only the chosen one is selected, and its text is put in
			// the viewer.
			Assert.Single(messages.SelectedRows);
			Assert.Contains("住所は", messages.SelectedRows[0].Cells["messageViewMessage"].Value.ToString());
			Assert.Contains("住所は", Get<TextBox>("naviMessage").Text);
		}

		[Fact]
		public void MarkUnreadAndReadFollowTheMenuLabelsOnBothTradeLists()
		{
			Select(AuctionGrid, "x100000002", "x100000003");

			Click("MarkSelectedAsUnread"); // 未読にする
			Assert.Equal(1, ItemBold("x100000002", "buyer_b"));
			Assert.Equal(1, ItemBold("x100000003", "buyer_c"));
			// Both the database and the bound bold column change without a separate refill.
			Assert.Equal(new[] { "1", "1" }, AuctionGrid.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => r.Cells["currentColumnBold"].Value.ToString()).ToArray());

			Click("MarkSelectedAsRead"); // 既読にする
			Assert.Equal(0, ItemBold("x100000002", "buyer_b"));
			Assert.Equal(0, ItemBold("x100000003", "buyer_c"));

			form.Database.SetItemCompleted("x100000003", "buyer_c", 1);
			RefreshAll();
			SelectTab(3);
			Select(CompletedGrid, "x100000003");
			// With tab 3 showing, the same handler works on the completed list's selection.
			Click("MarkSelectedAsUnread");
			Assert.Equal(1, ItemBold("x100000003", "buyer_c"));
			Assert.Equal("1", CompletedGrid.Rows[0].Cells["completedBold"].Value.ToString());
		}

		[Fact]
		public void ReadAfterDelayMarksTheViewedTradeAndMessageAndCopesWithNoDatabase()
		{
			Timer currentReadTimer = Get<Timer>("currentReadTimer");
			Select(AuctionGrid, "x100000001");
			Assert.Equal(1, ItemBold("x100000001", Partner)); // the partner wrote

			// A tick marks the trade on view read and stops the timer, so each start marks once.
			Call("OnMarkReadTimerTick", currentReadTimer, EventArgs.Empty);
			Assert.Equal(0, ItemBold("x100000001", Partner));
			Assert.False(currentReadTimer.Enabled);

			// The new-message list shows the sender "buyer_a"; the stored trade is "Buyer_A".
			SelectTab(1);
			Select(NewMessageGrid, "x100000001");
			// The message on view names the sender buyer_a, yet the stored trade Buyer_A is the
			// one marked, so the match ignores case.
			Call("OnMarkReadTimerTick", currentReadTimer, EventArgs.Empty);
			Assert.Equal(0, MessageBold("x100000001", Partner, 1));

			// Without a database the tick must not throw, and it still stops its timer.
			form.Database = null;
			Timer completedTimer = Get<Timer>("completedReadTimer");
			completedTimer.Start();
			Call("OnMarkReadTimerTick", completedTimer, EventArgs.Empty);
			Assert.False(completedTimer.Enabled);
		}

		[Fact]
		public void MessageListsMarkUnreadReadAndHideSelectedMessages()
		{
			// Partners' messages go to the new list and the seller's own to the sent list; the new
			// list's order is not fixed, so it is sorted first.
			Assert.Equal(new[] { "x100000001", "x100000002" }, Column(NewMessageGrid, "newMessageAID").OrderBy(a => a).ToArray());
			Assert.Equal(new[] { "x100000001" }, Column(SentMessageGrid, "sentMessageAID"));

			SelectTab(1);
			Select(NewMessageGrid, "x100000001");
			// Read and unread set the message's bold to 0 and 1.
			Click("MarkNewMessagesRead"); // 既読にする
			Assert.Equal(0, MessageBold("x100000001", Partner, 1));
			Click("MarkNewMessagesUnread"); // 未読にする
			Assert.Equal(1, MessageBold("x100000001", Partner, 1));

			Select(NewMessageGrid, "x100000001");
			Click("DeleteSelectedMessages");
			Assert.Equal(new[] { "x100000002" }, Column(NewMessageGrid, "newMessageAID"));
			// Deleting hides the message: its bold becomes -1 and it leaves the new list.
			Assert.Equal(-1, MessageBold("x100000001", Partner, 1));

			SelectTab(2);
			Select(SentMessageGrid, "x100000001");
			Click("DeleteSelectedMessages");
			Assert.Equal(0, SentMessageGrid.Rows.Count);
			// Only the lists lose them: the trade keeps its messages.
			Assert.Equal(2, form.Database.GetMessages("x100000001", Partner).Count);
			Call("RefreshNewMessageGrid");
			// A refill keeps it hidden, because the hidden state is stored rather than only
			// removed from the grid.
			Assert.Equal(new[] { "x100000002" }, Column(NewMessageGrid, "newMessageAID"));
		}

		[Fact]
		public void MoveToCompletedAndBackRefillsBothListsAndTheMessageList()
		{
			// Not the last rows: the moved rows are the ones that leave the list.
			Select(AuctionGrid, "x100000003", "x100000002");
			Click("OnMoveToCompletedClick"); // 取引完了

			Assert.Equal(new[] { "x100000001" }, Column(AuctionGrid, "currentColumnAID"));
			Assert.Equal(new[] { "x100000002", "x100000003" }, Column(CompletedGrid, "completedAID").OrderBy(a => a).ToArray());
			// The message of x…2 leaves the new list with its trade; x…1 keeps its message and its
			// sent row.
			Assert.Equal(new[] { "x100000001" }, Column(NewMessageGrid, "newMessageAID"));
			Assert.Equal(1, SentMessageGrid.Rows.Count);

			SelectTab(3);
			// Takes the first completed row in whatever order the list uses; the asserts below
			// accept either trade.
			string back = Column(CompletedGrid, "completedAID")[0];
			Select(CompletedGrid, back);
			Click("OnMoveToCurrentClick"); // 取引中リストに戻す

			Assert.Equal(new[] { "x100000002", "x100000003" }.Where(a => a != back).ToArray(), Column(CompletedGrid, "completedAID"));
			// Moved back, it takes its place again in the newest-first order of the current list.
			Assert.Equal(new[] { "x100000001", back }.OrderByDescending(a => a).ToArray(), Column(AuctionGrid, "currentColumnAID"));
		}

		[Fact]
		public void EditingTheMemoCellStoresItAndShowsItForTheTradeOnView()
		{
			Select(AuctionGrid, "x100000002");
			DataGridViewRow row = AuctionGrid.SelectedRows[0];
			AuctionGrid.CurrentCell = row.Cells["currentColumnMemo"];
			Assert.True(AuctionGrid.BeginEdit(true));
			AuctionGrid.EditingControl.Text = "同梱予定";
			// Ending the edit is enough; no save command is issued.
			Assert.True(AuctionGrid.EndEdit());

			Assert.Equal("同梱予定", form.Database.GetItem("x100000002", "buyer_b").memo);
			Assert.Equal("同梱予定", Get<TextBox>("memoTextBox").Text);
			// The edit is already stored, so nothing is left unsaved and the save button stays
			// disabled.
			Assert.False(Get<ToolStripButton>("SaveButton").Enabled);
		}

		[Fact]
		public void CompletedListCsvHasOneLinePerSelectedTradeInListOrder()
		{
			AuctionItem item = form.Database.GetItem("x100000002", "buyer_b");
			item.price = 1500;
			item.quantity = 2;
			item.shipcost = 500;
			item.fee = 100;
			item.memo = "メモ\"引用\"";
			form.Database.UpdateItem(item);
			// Both trades move to the completed list, which the refill below shows.
			form.Database.SetItemCompleted("x100000002", "buyer_b", 1);
			form.Database.SetItemCompleted("x100000003", "buyer_c", 1);
			Call("RefreshCompleteGrid");
			SelectTab(3);
			Select(CompletedGrid, "x100000002", "x100000003");

			// ExportCompletedCsv asks for the file with csvSaveDialog and writes this text; the
			// dialog cannot be answered from a test, so the text is taken from the builder it
			// shares with the in-progress export.
			string[] lines = ((string)Call("BuildItemsCsv", CompletedGrid)).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();

			// A header line plus one line per selected trade.
			Assert.Equal(3, lines.Length);
			Assert.StartsWith("\"オークションID\",\"タイトル\"", lines[0]);
			// Every field is quoted, so splitting on "," yields the 28 columns.
			Assert.Equal(28, lines[0].Split(new[] { "\",\"" }, StringSplitOptions.None).Length);
			// Lines follow the list's order, not the order of selection: x…3 ended later and comes
			// first.
			Assert.StartsWith("\"x100000003\",", lines[1]);
			Assert.StartsWith("\"x100000002\",", lines[2]);
			// 3600 = 1500 × 2 + shipping 500 + fee 100.
			Assert.Contains("\"3600\"", lines[2]);
			// Quotes inside a field are doubled, and the field itself is quoted.
			Assert.Contains("\"メモ\"\"引用\"\"\"", lines[2]);
		}

		[Fact]
		public void SortingOnTheStatusColumnTogglesAndKeepsTheSelection()
		{
			form.Database.SetItemStatus("x100000003", "buyer_c", 2);
			form.RefreshAuctionGrid(true);
			Select(AuctionGrid, "x100000002");

			// Ascending puts x…3 last, so its status 2 ranks above the other two trades.
			Call("ToggleStatusSort", true);
			Assert.Equal("status ASC", form.CurrentItemsTable.DefaultView.Sort);
			Assert.Equal("x100000003", Column(AuctionGrid, "currentColumnAID").Last());
			Assert.Equal(SortOrder.Ascending, AuctionGrid.Columns[0].HeaderCell.SortGlyphDirection);
			Assert.Equal(new[] { "x100000002" }, SelectedIds(AuctionGrid, "currentColumnAID"));

			// A second call flips the direction. The selection stays on x…2 across both re-sorts,
			// although its row moves.
			Call("ToggleStatusSort", true);
			Assert.Equal("status DESC", form.CurrentItemsTable.DefaultView.Sort);
			Assert.Equal("x100000003", Column(AuctionGrid, "currentColumnAID").First());
			Assert.Equal(new[] { "x100000002" }, SelectedIds(AuctionGrid, "currentColumnAID"));
		}

		[Fact]
		public void SortingByAColumnHeaderKeepsTheSelectedTrades()
		{
			Select(AuctionGrid, "x100000003");
			Assert.Equal(0, AuctionGrid.SelectedRows[0].Index);

			// A click on the オークションID header, as the window raises it: down, up, click.
			Rectangle header = AuctionGrid.GetCellDisplayRectangle(AuctionGrid.Columns["currentColumnAID"].Index, -1, false);
			MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Left, 1, header.X + header.Width / 2, header.Y + header.Height / 2, 0);
			foreach (string name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
			{
				// The grid's protected OnMouseDown, OnMouseUp and OnMouseClick, picked by their
				// MouseEventArgs parameter.
				typeof(DataGridView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null).Invoke(AuctionGrid, new object[] { mouse });
			}

			// The first click sorts ascending by ID, moving x…3 from row 0 to the last row.
			Assert.Equal(new[] { "x100000001", "x100000002", "x100000003" }, Column(AuctionGrid, "currentColumnAID"));
			Assert.Equal(new[] { "x100000003" }, SelectedIds(AuctionGrid, "currentColumnAID"));
			// The detail view still shows the selected trade after the sort.
			Assert.Equal("x100000003", form.OrderInfo.AuctionId);
		}

		[Fact]
		public void TrackingNumberImportAndShippingNoticeAreOfferedInTheSellerEditionOnly()
		{
			Assert.True(Get<ToolStripMenuItem>("toolStripMenuItem_ImportCSV").Available); // 追跡番号のインポート
			Assert.True(Get<ToolStripSeparator>("thirtyFifthSeparator").Available);
			Assert.True(Get<ToolStripButton>("openMultiShippingFormButton").Available); // 発送連絡

			// A buyer-edition window (mode 0), only constructed, never shown; all three items
			// report Available as false there.
			using (MainForm buyer = new MainForm(0))
			{
				FieldInfo[] fields = { typeof(MainForm).GetField("toolStripMenuItem_ImportCSV", BindingFlags.Instance | BindingFlags.NonPublic), typeof(MainForm).GetField("thirtyFifthSeparator", BindingFlags.Instance | BindingFlags.NonPublic), typeof(MainForm).GetField("openMultiShippingFormButton", BindingFlags.Instance | BindingFlags.NonPublic) };
				Assert.All(fields, field => Assert.False(((ToolStripItem)field.GetValue(buyer)).Available));
			}
		}

		[Fact]
		public void PasteItemsPutTheSelectedMessageTextIntoTheFieldsTheirLabelsName()
		{
			Select(AuctionGrid, "x100000001");
			TextBox viewer = Get<TextBox>("naviMessage");
			viewer.Text = "〒１２３４５６７\r\n山田　太郎";
			// Seven characters from index 1 take the digits after 〒; the paste turns them into
			// 123-4567.
			viewer.Select(1, 7);
			Click("PasteZipCodeText"); // 郵便番号に貼り付け
			Assert.Equal("123-4567", Get<TextBox>("ZipCodeBox").Text);

			viewer.Select(viewer.Text.IndexOf("山田"), 5);
			Click("PasteNameText"); // 氏名に貼り付け
			Click("PasteMemoText"); // 取引メモに貼り付け
			Click("PasteMemoText");
			// The ideographic space in the name becomes an ASCII space, and each memo paste
			// appends on a new line.
			Assert.Equal("山田 太郎", Get<TextBox>("NameBox").Text);
			Assert.Equal("山田 太郎\r\n山田 太郎", Get<TextBox>("memoTextBox").Text);
		}
	}
}
