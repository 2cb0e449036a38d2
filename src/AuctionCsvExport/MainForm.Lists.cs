using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Formatting;
using WelvaTix.NaviBrowser.Data;

namespace AuctionCsvExport
{
	public partial class MainForm
	{
		/// <summary>Command-line arguments that start the buyer or the seller edition.</summary>
		internal const string BidderArgument = "/bidder";

		internal const string SellerArgument = "/seller";

		/// <summary>The Config file in DataFolder: OnFormLoad loads it, ConfigForm saves it.</summary>
		internal const string ConfigFileName = "config.xml";

		private void LaunchBidderApp(object sender, EventArgs e)
		{
			Process.Start(Application.ExecutablePath, BidderArgument);
		}

		private void LaunchSellerApp(object sender, EventArgs e)
		{
			Process.Start(Application.ExecutablePath, SellerArgument);
		}

		//----------
		// 一覧の再表示
		//----------

		/// <summary>
		/// 取引中リストをデータベースから再表示する。keepSelection が true なら選択を保持する。
		/// </summary>
		internal void RefreshAuctionGrid(bool keepSelection = true)
		{
			RefillItemGrid(AuctionGrid, CurrentItemsTable, 0, keepSelection);
		}

		/// <summary>
		/// 取引完了リストをデータベースから再表示する。
		/// </summary>
		private void RefreshCompleteGrid()
		{
			RefillItemGrid(CompletedGrid, CompletedItemsTable, 1, true);
		}

		/// <summary>
		/// 新着メッセージ（取引相手から届いたメッセージ）の一覧を再表示する。
		/// </summary>
		private void RefreshNewMessageGrid()
		{
			List<EntryKey> selection = GetMessageEntries(NewMessageGrid);
			int firstDisplayed = NewMessageGrid.FirstDisplayedScrollingRowIndex;
			suppressSelectionEvents = true;
			try
			{
				Database.FillCustomerMessages(NewMessagesTable, ListingMode);
				BindFilledTable(NewMessageGrid, NewMessagesTable);
				SelectMessages(NewMessageGrid, selection, firstDisplayed);
			}
			finally
			{
				suppressSelectionEvents = false;
			}
		}

		/// <summary>
		/// 送信メッセージの一覧を再表示する。
		/// </summary>
		private void RefreshSentMessageGrid()
		{
			List<EntryKey> selection = GetMessageEntries(SentMessageGrid);
			int firstDisplayed = SentMessageGrid.FirstDisplayedScrollingRowIndex;
			suppressSelectionEvents = true;
			try
			{
				Database.FillSellerMessages(SentMessagesTable, ListingMode);
				BindFilledTable(SentMessageGrid, SentMessagesTable);
				SelectMessages(SentMessageGrid, selection, firstDisplayed);
			}
			finally
			{
				suppressSelectionEvents = false;
			}
		}

		/// <summary>
		/// Reloads the trades of one list (completed 0 = in progress, 1 = completed) into the table
		/// the grid is bound to. FillItems clears and refills that same instance, so the binding
		/// stays. The rows selected before are selected again, and the scroll position is kept.
		/// suppressSelectionEvents keeps the selection handlers from reloading the detail view meanwhile.
		/// </summary>
		private void RefillItemGrid(DataGridView grid, DataTable table, int completed, bool keepSelection)
		{
			List<ItemSummary> selection = keepSelection ? GetSelectedItems(grid) : new List<ItemSummary>();
			int firstDisplayed = grid.FirstDisplayedScrollingRowIndex;
			suppressSelectionEvents = true;
			try
			{
				Database.FillItems(table, ListingMode, completed);
				BindFilledTable(grid, table);
				SelectItems(grid, selection, false);
				if (firstDisplayed >= 0 && firstDisplayed < grid.Rows.Count)
				{
					grid.FirstDisplayedScrollingRowIndex = firstDisplayed;
				}
			}
			finally
			{
				suppressSelectionEvents = false;
			}
		}

		/// <summary>
		/// The constructor binds each grid to its table while the table has no columns yet; the
		/// first fill adds them. A grid that has not mapped its columns to them by then (Mono's
		/// grid does not) is bound to the same table again, so it shows the values.
		/// </summary>
		private static void BindFilledTable(DataGridView grid, DataTable table)
		{
			if (grid.Columns[0].IsDataBound == false)
			{
				grid.DataSource = null;
				grid.DataSource = table;
			}
		}

		/// <summary>
		/// 取引中リスト・取引完了リストの選択行をオークションID（列1）と取引相手ID（列3）で返す。
		/// 並びは一覧の表示順。
		/// </summary>
		private List<ItemSummary> GetSelectedItems(DataGridView grid)
		{
			List<ItemSummary> list = new List<ItemSummary>();
			foreach (DataGridViewRow row in grid.Rows)
			{
				if (row.Selected)
				{
					list.Add(new ItemSummary(row.Cells[1].Value.ToString(), row.Cells[3].Value.ToString(), ListingMode, 0));
				}
			}
			return list;
		}

		/// <summary>
		/// Selects exactly the rows of items in a trade list, matched like SelectCurrentAuction
		/// (auction ID exactly, user ID ignoring case). With scroll, the first of them is scrolled
		/// into view when the list is shown.
		/// </summary>
		private void SelectItems(DataGridView grid, List<ItemSummary> items, bool scroll)
		{
			grid.ClearSelection();
			DataGridViewRow first = null;
			foreach (DataGridViewRow row in grid.Rows)
			{
				foreach (ItemSummary item in items)
				{
					if (row.Cells[1].Value.ToString() == item.AuctionId && row.Cells[3].Value.ToString().Equals(item.UserId, StringComparison.OrdinalIgnoreCase))
					{
						row.Selected = true;
						if (first == null)
						{
							first = row;
						}
						break;
					}
				}
			}
			if (scroll && first != null && grid.Visible)
			{
				grid.FirstDisplayedScrollingRowIndex = first.Index;
			}
		}

		/// <summary>
		/// 新着・送信メッセージ一覧の選択行をメッセージのキー（オークションID、取引相手ID、番号）で返す。
		/// </summary>
		private List<EntryKey> GetMessageEntries(DataGridView grid)
		{
			List<EntryKey> list = new List<EntryKey>();
			foreach (DataGridViewRow row in grid.Rows)
			{
				if (row.Selected)
				{
					string auctionId = row.Cells[0].Value.ToString();
					string userId = row.Cells[3].Value.ToString();
					// The new-message list shows the sender, which FillCustomerMessages matches to
					// the trade's user ID ignoring case, while SetMessageBold and HideMessages match
					// it exactly: the trade's row gives the stored spelling.
					DataGridViewRow itemRow = FindCurrentRow(auctionId, userId);
					if (itemRow != null)
					{
						userId = itemRow.Cells["currentColumnYID"].Value.ToString();
					}
					list.Add(new EntryKey(auctionId, userId, row.Cells[5].Value.ToString()));
				}
			}
			return list;
		}

		/// <summary>
		/// Selects exactly the message rows of entries and restores the scroll position.
		/// </summary>
		private void SelectMessages(DataGridView grid, List<EntryKey> entries, int firstDisplayed)
		{
			grid.ClearSelection();
			foreach (DataGridViewRow row in grid.Rows)
			{
				foreach (EntryKey entry in entries)
				{
					if (row.Cells[0].Value.ToString() == entry.AuctionId && row.Cells[5].Value.ToString() == entry.position && row.Cells[3].Value.ToString().Equals(entry.UserId, StringComparison.OrdinalIgnoreCase))
					{
						row.Selected = true;
						break;
					}
				}
			}
			if (firstDisplayed >= 0 && firstDisplayed < grid.Rows.Count)
			{
				grid.FirstDisplayedScrollingRowIndex = firstDisplayed;
			}
		}

		/// <summary>
		/// 取引中リストでオークションIDと取引相手IDが一致する行を返す。無ければ null。
		/// </summary>
		internal DataGridViewRow FindCurrentRow(string auctionId, string userId)
		{
			foreach (DataGridViewRow row in AuctionGrid.Rows)
			{
				// The auction id must match exactly, but the user id is compared
				// case-insensitively. The first match is returned.
				if (row.Cells["currentColumnAID"].Value.ToString() == auctionId && row.Cells["currentColumnYID"].Value.ToString().Equals(userId, StringComparison.OrdinalIgnoreCase))
				{
					return row;
				}
			}
			return null;
		}

		//----------
		// 取引の表示
		//----------

		/// <summary>
		/// 取引中リストの行選択時は表示を切り替える（取引完了リストの OnCompletedSelectionChanged と対）
		/// </summary>
		private void UpdateSelectionStatus(object sender, EventArgs e)
		{
			if (suppressSelectionEvents == true)
			{
				return;
			}
			// On the completed tab the status bar and the detail view belong to the completed
			// list (OnCompletedSelectionChanged), whose selection clears this one.
			if (MainTabs.SelectedTab == completedTab)
			{
				return;
			}
			if (AuctionGrid.SelectedRows.Count == 1)
			{
				// The completed list's selection is cleared so that only this auction is active.
				// Its handler blanks the status text, which is set below.
				CompletedGrid.ClearSelection();
				DataGridViewRow row = AuctionGrid.SelectedRows[0];
				if (row != null && row.Cells["currentColumnAID"].Value != null)
				{
					// Loaded at once: SelectAuctionsFromGrid selects the message row right after
					// selecting the auction.
					ShowTradeDetail(row.Cells["currentColumnAID"].Value.ToString(), row.Cells["currentColumnYID"].Value.ToString(), row.Cells["currentColumnTitle"].Value.ToString());
					currentReadTimer.Stop();
					if (row.Cells["currentColumnBold"].Value.ToString() == "1")
					{
						currentReadTimer.Start();
					}
				}
			}
			if (AuctionGrid.SelectedRows.Count == 0)
			{
				statusLabel.Text = "";
			}
			else
			{
				statusLabel.Text = AuctionGrid.Rows.Count.ToString() + "件中" + AuctionGrid.SelectedRows.Count.ToString() + "件の取引中オークションを選択";
			}
		}

		/// <summary>
		/// オークションのメッセージ一覧・タイトル・取引情報を表示する。
		/// </summary>
		private void ShowTradeDetail(string auctionId, string userId, string title)
		{
			// Mono's grids clear their selection while the window is being disposed, which raises
			// the selection handlers once more.
			if (Disposing)
			{
				return;
			}
			// Unsaved edits of the trade shown so far are saved before the fields are replaced.
			SaveItemDetails();
			naviMessage.Text = "";
			Database.FillMessages(messagesTable, auctionId, userId);
			BindFilledTable(messageViewGrid, messagesTable);
			auctionTitleLabel.Text = title;
			ShowItemDetails(Database.GetCustomer(userId), Database.GetItem(auctionId, userId));
			// The newest message (first row) goes to the viewer through the list's
			// SelectionChanged handler, which is called here as well in case the row was already
			// selected.
			if (messageViewGrid.Rows.Count > 0)
			{
				messageViewGrid.ClearSelection();
				messageViewGrid.Rows[0].Selected = true;
				OnMessageRowSelected(null, null);
			}
		}

		/// <summary>
		/// 入金金額と収益を入力中の値から計算して表示する。
		/// </summary>
		private void UpdateTotals()
		{
			if (OrderInfo == null)
			{
				return;
			}
			// Empty boxes count as 0 and an empty quantity as 1, as SaveItemDetails stores them.
			double price = ParseAmount(priceTextBox.Text, 0);
			double quantity = ParseAmount(QuantityBox.Text, 1);
			double shipcost = ParseAmount(ShippingCostBox.Text, 0);
			double fee = ParseAmount(PaymentFeeBox.Text, 0);
			double cost = ParseAmount(CostBox.Text, 0);
			// 入金金額: the same formula as the CSV export and AuctionItem.GetTotalCost. Shipping
			// is added only when neither 送料込み nor 着払 is checked.
			double total = price * quantity + fee;
			if (ShipAfterCheck.Checked == false && ShipFreeCheck.Checked == false)
			{
				total += shipcost;
			}
			TotalPriceBox.Text = total.ToString("#,0");
			// 収益: the same formula as PriceDetailDialog. Shipping is deducted when the seller
			// bears it, and the site fee is computed from the site's price and quantity.
			double benefit = price * quantity - cost * quantity;
			if (ShipFreeCheck.Checked && shipcost > 0)
			{
				benefit -= shipcost;
			}
			benefit -= Math.Floor((Math.Round(OrderInfo.base_price * OrderInfo.base_quantity * 0.08) * 1.1));
			BenefitBox.Text = benefit.ToString("#,0");
		}

		/// <summary>
		/// A number typed in a detail box; empty gives emptyValue, and text that is not a number
		/// yet (such as a lone "-" while typing) counts as 0.
		/// </summary>
		private static double ParseAmount(string text, double emptyValue)
		{
			if (text.Length == 0)
			{
				return emptyValue;
			}
			double value;
			return double.TryParse(text, out value) ? value : 0;
		}

		/// <summary>
		/// 取引ナビのメッセージ一覧：自分の投稿は灰色で表示する。
		/// </summary>
		private void FormatMessageRows(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (OrderInfo == null || e.RowIndex < 0)
			{
				return;
			}
			object messageSender = messageViewGrid.Rows[e.RowIndex].Cells["messageViewSender"].Value;
			// Messages whose sender is the trading partner keep the normal colour.
			if (messageSender != null && messageSender.ToString().Equals(OrderInfo.UserId, StringComparison.OrdinalIgnoreCase) == false)
			{
				e.CellStyle.ForeColor = Color.Gray;
			}
		}

		/// <summary>
		/// 取引中オークション一覧画面のフォント色変更（FormatCompletedCell と同じ）
		/// </summary>
		private void FormatCurrentCells(object sender, DataGridViewCellFormattingEventArgs e)
		{
			FormatItemCell(AuctionGrid, "currentColumn", e);
		}

		//----------
		// 並べ替え
		//----------

		/// <summary>
		/// 取引中一覧画面での表示順序変更（OnCompletedSortHeaderClick と同じ）
		/// </summary>
		private void OnCurrentSortHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.ColumnIndex == 0)
			{
				try
				{
					ToggleStatusSort(true);
				}
				catch
				{
				}
			}
			else
			{
				AuctionGrid.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
			}
		}

		/// <summary>
		/// ステータス列（列0）で並べ替える。昇順と降順を交互に切り替える。
		/// current が true なら取引中リスト、false なら取引完了リスト。
		/// </summary>
		private void ToggleStatusSort(bool current)
		{
			DataGridView grid = current ? AuctionGrid : CompletedGrid;
			DataTable table = current ? CurrentItemsTable : CompletedItemsTable;
			List<ItemSummary> selection = GetSelectedItems(grid);
			suppressSelectionEvents = true;
			try
			{
				// Column 0 shows status + 1, and the table is sorted on the hidden status column.
				// The sort string is what SaveSettingsOnClose stores.
				table.DefaultView.Sort = (table.DefaultView.Sort == "status ASC") ? "status DESC" : "status ASC";
				ApplySortGlyph(grid, table);
				SelectItems(grid, selection, true);
			}
			finally
			{
				suppressSelectionEvents = false;
			}
		}

		/// <summary>
		/// Shows the sort arrow of column 0 when the table is sorted on status. The column sorts
		/// programmatically, so the grid does not show it by itself.
		/// </summary>
		private void ApplySortGlyph(DataGridView grid, DataTable table)
		{
			if (table.DefaultView.Sort == "status ASC")
			{
				grid.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
			}
			else if (table.DefaultView.Sort == "status DESC")
			{
				grid.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
			}
		}

		/// <summary>
		/// 取引中リストの列見出しクリック時は、並べ替えの前に選択行を記録する。
		/// </summary>
		private void OnCurrentHeaderClick(object sender, DataGridViewCellEventArgs e)
		{
			// CellClick comes before ColumnHeaderMouseClick, where the grid sorts and loses its
			// selection; RestorePendingSelection selects the recorded rows again.
			if (e.RowIndex < 0)
			{
				extraSelection = GetSelectedItems(AuctionGrid);
			}
		}

		/// <summary>
		/// 取引完了リストの列見出しクリック時は、並べ替えの前に選択行を記録する。
		/// </summary>
		private void OnCompletedHeaderClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0)
			{
				extraSelection = GetSelectedItems(CompletedGrid);
			}
		}

		/// <summary>
		/// 取引リストの列見出しを押した時に選択行を記録する。Mono's grid raises no CellClick for a
		/// header and sorts before its other header events; MouseDown comes first on both.
		/// </summary>
		private void OnHeaderMouseDown(object sender, MouseEventArgs e)
		{
			DataGridView grid = (DataGridView)sender;
			if (grid.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.ColumnHeader)
			{
				extraSelection = GetSelectedItems(grid);
			}
		}

		/// <summary>
		/// 取引中リストの並べ替え後に選択行を戻す。
		/// </summary>
		private void RestorePendingSelection(object sender, EventArgs e)
		{
			RestoreSelection(AuctionGrid);
		}

		/// <summary>
		/// 取引完了リストの並べ替え後に選択行を戻す。
		/// </summary>
		private void RestoreCompletedSelection(object sender, EventArgs e)
		{
			RestoreSelection(CompletedGrid);
		}

		private void RestoreSelection(DataGridView grid)
		{
			if (extraSelection.Count == 0)
			{
				return;
			}
			// With the selection handlers running, the detail view shows the restored trade again
			// (Mono's sort has shown the trade now on the selected row number).
			SelectItems(grid, extraSelection, true);
			extraSelection = new List<ItemSummary>();
		}

		/// <summary>
		/// タブ切替時は、表示するリストの並べ替え表示と選択中の取引を表示し直す。
		/// </summary>
		private void OnTabSelectedIndexChanged(object sender, EventArgs e)
		{
			if (MainTabs.SelectedTab == completedTab)
			{
				ApplySortGlyph(CompletedGrid, CompletedItemsTable);
				OnCompletedSelectionChanged(null, null);
			}
			else
			{
				// The message tabs select their trades in the in-progress list as well.
				ApplySortGlyph(AuctionGrid, CurrentItemsTable);
				UpdateSelectionStatus(null, null);
			}
		}

		//----------
		// 未読・既読、削除
		//----------

		/// <summary>
		/// 選択したオークションを未読にする（メニュー「未読にする」）
		/// </summary>
		private void MarkSelectedAsUnread(object sender, EventArgs e)
		{
			SetSelectedItemsBold(1);
		}

		/// <summary>
		/// 選択したオークションを既読にする（メニュー「既読にする」）
		/// </summary>
		private void MarkSelectedAsRead(object sender, EventArgs e)
		{
			SetSelectedItemsBold(0);
		}

		/// <summary>
		/// Bold (1) marks a trade as unread, 0 as read. The list is the completed one on its tab and
		/// the in-progress one otherwise.
		/// </summary>
		private void SetSelectedItemsBold(int bold)
		{
			DataGridView grid = (MainTabs.SelectedTab == completedTab) ? CompletedGrid : AuctionGrid;
			string boldColumn = (grid == CompletedGrid) ? "completedBold" : "currentColumnBold";
			List<ItemSummary> list = GetSelectedItems(grid);
			if (list.Count == 0)
			{
				return;
			}
			// A pending read-after-delay would undo "mark as unread" for the trade on view.
			currentReadTimer.Stop();
			completedReadTimer.Stop();
			if (Database.SetItemBold(list, bold) == true)
			{
				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					row.Cells[boldColumn].Value = bold.ToString();
				}
				grid.Invalidate();
			}
			else
			{
				ShowErrorMessage("未読・既読の変更に失敗しました。", "エラー");
			}
		}

		/// <summary>
		/// 選択したメッセージを未読にする（メニュー「未読にする」）
		/// </summary>
		private void MarkNewMessagesUnread(object sender, EventArgs e)
		{
			SetSelectedMessagesBold(1);
		}

		/// <summary>
		/// 選択したメッセージを既読にする（メニュー「既読にする」）
		/// </summary>
		private void MarkNewMessagesRead(object sender, EventArgs e)
		{
			SetSelectedMessagesBold(0);
		}

		private void SetSelectedMessagesBold(int bold)
		{
			// Only the new-message list shows read and unread; the sent list has no bold column.
			if (MainTabs.SelectedTab != newMessageTab)
			{
				return;
			}
			List<EntryKey> list = GetMessageEntries(NewMessageGrid);
			if (list.Count == 0)
			{
				return;
			}
			currentReadTimer.Stop();
			if (Database.SetMessageBold(list, bold) == true)
			{
				foreach (DataGridViewRow row in NewMessageGrid.SelectedRows)
				{
					row.Cells["newMessageBold"].Value = bold.ToString();
				}
				NewMessageGrid.Invalidate();
			}
			else
			{
				ShowErrorMessage("未読・既読の変更に失敗しました。", "エラー");
			}
		}

		/// <summary>
		/// 選択したメッセージを新着・送信メッセージの一覧から削除する（取引のメッセージは残る）
		/// </summary>
		private void DeleteSelectedMessages(object sender, EventArgs e)
		{
			DataGridView grid;
			if (MainTabs.SelectedTab == newMessageTab)
			{
				grid = NewMessageGrid;
			}
			else if (MainTabs.SelectedTab == sentMessageTab)
			{
				grid = SentMessageGrid;
			}
			else
			{
				return;
			}
			List<EntryKey> list = GetMessageEntries(grid);
			if (list.Count == 0)
			{
				return;
			}
			// HideMessages sets bold to -1, which the list queries leave out.
			if (Database.HideMessages(list) == true)
			{
				if (grid == NewMessageGrid)
				{
					RefreshNewMessageGrid();
				}
				else
				{
					RefreshSentMessageGrid();
				}
			}
			else
			{
				ShowErrorMessage("メッセージの削除に失敗しました。", "エラー");
			}
		}

		/// <summary>
		/// 表示中の一覧（新着または送信メッセージ）から全メッセージを削除する（取引のメッセージは残る）
		/// </summary>
		private void DeleteAllListedMessages(object sender, EventArgs e)
		{
			if (MainTabs.SelectedTab == newMessageTab)
			{
				if (NewMessageGrid.Rows.Count == 0)
				{
					return;
				}
				if (ConfirmMessage("新着メッセージの一覧から全てのメッセージを削除しますか？", "削除の確認", MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					Database.HideCustomerMessages();
					RefreshNewMessageGrid();
				}
			}
			else if (MainTabs.SelectedTab == sentMessageTab)
			{
				if (SentMessageGrid.Rows.Count == 0)
				{
					return;
				}
				if (ConfirmMessage("送信メッセージの一覧から全てのメッセージを削除しますか？", "削除の確認", MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					Database.HideSellerMessages();
					RefreshSentMessageGrid();
				}
			}
		}

		/// <summary>
		/// 表示中の取引・メッセージを一定時間後に既読にする（currentReadTimer: "current"、completedReadTimer: "completed"）
		/// </summary>
		private void OnMarkReadTimerTick(object sender, EventArgs e)
		{
			Timer timer = (Timer)sender;
			// Each selection starts its timer once; both timers are enabled from the start,
			// before any database is open.
			timer.Stop();
			if (Database == null)
			{
				return;
			}
			if (timer.Tag.ToString() == "completed")
			{
				if (CompletedGrid.SelectedRows.Count == 1)
				{
					DataGridViewRow row = CompletedGrid.SelectedRows[0];
					if (row.Cells["completedBold"].Value.ToString() == "1")
					{
						Database.SetItemBold(row.Cells["completedAID"].Value.ToString(), row.Cells["completedYID"].Value.ToString(), 0);
						row.Cells["completedBold"].Value = "0";
					}
				}
				return;
			}
			if (AuctionGrid.SelectedRows.Count == 1)
			{
				DataGridViewRow row = AuctionGrid.SelectedRows[0];
				if (row.Cells["currentColumnBold"].Value.ToString() == "1")
				{
					Database.SetItemBold(row.Cells["currentColumnAID"].Value.ToString(), row.Cells["currentColumnYID"].Value.ToString(), 0);
					row.Cells["currentColumnBold"].Value = "0";
				}
			}
			if (MainTabs.SelectedTab == newMessageTab && NewMessageGrid.SelectedRows.Count == 1)
			{
				DataGridViewRow row = NewMessageGrid.SelectedRows[0];
				if (row.Cells["newMessageBold"].Value.ToString() == "1")
				{
					EntryKey entry = GetMessageEntries(NewMessageGrid)[0];
					Database.SetMessageBold(entry.AuctionId, entry.UserId, entry.position, 0);
					row.Cells["newMessageBold"].Value = "0";
				}
			}
		}

		//----------
		// 編集
		//----------

		/// <summary>
		/// 取引中リストで取引メモを編集したら保存する。
		/// </summary>
		private void OnMemoCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || AuctionGrid.Columns[e.ColumnIndex].Name != "currentColumnMemo")
			{
				return;
			}
			DataGridViewRow row = AuctionGrid.Rows[e.RowIndex];
			string auctionId = row.Cells["currentColumnAID"].Value.ToString();
			string userId = row.Cells["currentColumnYID"].Value.ToString();
			string memo = (row.Cells[e.ColumnIndex].Value == null) ? "" : row.Cells[e.ColumnIndex].Value.ToString();
			Database.UpdateItemMemo(auctionId, userId, memo);
			// The trade on view shows the new memo too; that alone is no unsaved edit.
			if (OrderInfo != null && OrderInfo.AuctionId == auctionId && OrderInfo.UserId == userId)
			{
				bool dirty = isDirty;
				OrderInfo.memo = memo;
				memoTextBox.Text = memo;
				isDirty = dirty;
				SaveButton.Enabled = dirty;
			}
		}

		/// <summary>
		/// Ctrl+A で全選択する。
		/// </summary>
		private void SelectAllOnCtrlA(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.A && e.Control)
			{
				((TextBox)sender).SelectAll();
			}
		}

		/// <summary>
		/// メッセージ本文の選択部分をコピーする。
		/// </summary>
		private void CopySelectedText(object sender, EventArgs e)
		{
			if (naviMessage.SelectionLength > 0)
			{
				Clipboard.SetText(naviMessage.SelectedText);
			}
		}

		/// <summary>
		/// The selected part of the message, with full-width spaces made ASCII and trimmed as
		/// OnAutoInputClick does. Empty when nothing is selected.
		/// </summary>
		private string GetSelectedMessageText()
		{
			return naviMessage.SelectedText.Replace("　", " ").Trim();
		}

		/// <summary>
		/// 郵便番号に貼り付け
		/// </summary>
		private void PasteZipCodeText(object sender, EventArgs e)
		{
			string text = GetSelectedMessageText();
			if (text == "")
			{
				return;
			}
			text = JapaneseText.NormalizeDigits(text);
			if (text.Length == 7)
			{
				text = text.Substring(0, 3) + "-" + text.Substring(3, 4);
			}
			ZipCodeBox.Text = text;
		}

		/// <summary>
		/// 住所に貼り付け
		/// </summary>
		private void PasteAddressText(object sender, EventArgs e)
		{
			PasteInto(AddressBox, JapaneseText.NormalizeAddress(GetSelectedMessageText()));
		}

		/// <summary>
		/// 氏名に貼り付け
		/// </summary>
		private void PasteNameText(object sender, EventArgs e)
		{
			PasteInto(NameBox, GetSelectedMessageText());
		}

		/// <summary>
		/// 電話番号に貼り付け
		/// </summary>
		private void PasteTelText(object sender, EventArgs e)
		{
			PasteInto(PhoneBox, JapaneseText.FormatPhoneNumber(GetSelectedMessageText()));
		}

		/// <summary>
		/// ユーザーメモに貼り付け（メモの末尾に追加）
		/// </summary>
		private void PasteUserMemoText(object sender, EventArgs e)
		{
			AppendToMemo(UserMemoBox, GetSelectedMessageText());
		}

		/// <summary>
		/// 追跡番号に貼り付け
		/// </summary>
		private void PasteShipCodeText(object sender, EventArgs e)
		{
			PasteInto(ShipCodeBox, JapaneseText.NormalizeDigits(GetSelectedMessageText()));
		}

		/// <summary>
		/// カスタム1に貼り付け
		/// </summary>
		private void PasteCustom1Text(object sender, EventArgs e)
		{
			PasteInto(Custom1Box, GetSelectedMessageText());
		}

		/// <summary>
		/// カスタム2に貼り付け
		/// </summary>
		private void PasteCustom2Text(object sender, EventArgs e)
		{
			PasteInto(Custom2Box, GetSelectedMessageText());
		}

		/// <summary>
		/// カスタム3に貼り付け
		/// </summary>
		private void PasteCustom3Text(object sender, EventArgs e)
		{
			PasteInto(Custom3Box, GetSelectedMessageText());
		}

		/// <summary>
		/// メールアドレスに貼り付け
		/// </summary>
		private void PasteMailText(object sender, EventArgs e)
		{
			PasteInto(MailBox, GetSelectedMessageText());
		}

		/// <summary>
		/// 取引メモに貼り付け（メモの末尾に追加）
		/// </summary>
		private void PasteMemoText(object sender, EventArgs e)
		{
			AppendToMemo(memoTextBox, GetSelectedMessageText());
		}

		/// <summary>
		/// Pasted text (already normalised) replaces the field; an empty selection changes nothing.
		/// </summary>
		private static void PasteInto(TextBox box, string text)
		{
			if (text != "")
			{
				box.Text = text;
			}
		}

		/// <summary>
		/// The memo boxes keep what was written: the text goes on a new line at the end.
		/// </summary>
		private void AppendToMemo(TextBox memoBox, string text)
		{
			if (text == "")
			{
				return;
			}
			memoBox.Text = (memoBox.Text.Length == 0) ? text : memoBox.Text + "\r\n" + text;
		}

		/// <summary>
		/// 追跡番号のインポート：ヤマト運輸B2の発行済みデータ（CSV）から追跡番号を取り込む。
		/// </summary>
		private void ImportShipCodeCsv(object sender, EventArgs e)
		{
			if (csvOpenDialog.ShowDialog() != DialogResult.OK || csvOpenDialog.FileName == "")
			{
				return;
			}
			SaveItemDetails();
			try
			{
				int count = 0;
				string text = JapaneseText.DecodeBytes(File.ReadAllBytes(csvOpenDialog.FileName));
				foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
				{
					// The B2 layout that ExportYamatoB2Csv writes: column 0 is the customer
					// reference ("auction ID-buyer ID", cut to 20 characters) and column 3 the
					// slip number, which B2 fills in when the slip is issued. Those first columns
					// hold no commas. Lines whose reference matches no trade (such as a header)
					// are skipped.
					string[] fields = line.Split(',');
					if (fields.Length < 4)
					{
						continue;
					}
					string reference = fields[0].Trim().Trim('"');
					string shipCode = fields[3].Trim().Trim('"');
					if (reference == "" || shipCode == "")
					{
						continue;
					}
					foreach (DataRow row in CurrentItemsTable.Rows)
					{
						string key = row["aid"].ToString() + "-" + row["yid"].ToString();
						if (key.Length > 20)
						{
							key = key.Substring(0, 20);
						}
						if (key == reference)
						{
							Database.UpdateShipCode(row["aid"].ToString(), row["yid"].ToString(), shipCode);
							// The trade on view shows the new number; that alone is no unsaved edit.
							if (OrderInfo != null && OrderInfo.AuctionId == row["aid"].ToString() && OrderInfo.UserId == row["yid"].ToString())
							{
								bool dirty = isDirty;
								OrderInfo.shipcode = shipCode;
								ShipCodeBox.Text = shipCode;
								isDirty = dirty;
								SaveButton.Enabled = dirty;
							}
							count++;
							break;
						}
					}
				}
				ShowInfoMessage(count.ToString() + "件の追跡番号を取り込みました。", "インポート完了");
			}
			catch (IOException ioException) when (ioException.Message.Contains("別のプロセスで使用されているため"))
			{
				ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため読み込むことができません。\r\nファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
			}
			catch (Exception ex)
			{
				ExceptionForm errorForm = new ExceptionForm(ex, "追跡番号のインポート時にエラーが発生しました。");
				errorForm.ShowDialog();
				errorForm.Dispose();
			}
		}

		/// <summary>
		/// 取引完了リストで選択した取引をCSVファイルに保存する（OnExportCsvClick と対）
		/// </summary>
		private void ExportCompletedCsv(object sender, EventArgs e)
		{
			if (MainTabs.SelectedTab == completedTab)
			{
				ExportItemsCsv(CompletedGrid, "取引完了");
			}
		}

		//----------
		// 画面を開く
		//----------

		/// <summary>
		/// 取引中リストのダブルクリックでメッセージ画面（無ければ簡易投稿画面）を開く。
		/// </summary>
		private void OnCurrentCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double click on the memo cell edits the memo instead.
			if (e.RowIndex < 0 || (e.ColumnIndex >= 0 && AuctionGrid.Columns[e.ColumnIndex].Name == "currentColumnMemo"))
			{
				return;
			}
			OpenMessageOrPost(AuctionGrid);
		}

		/// <summary>
		/// 新着メッセージのダブルクリックでメッセージ画面（無ければ簡易投稿画面）を開く。
		/// </summary>
		private void OnNewMessageCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				OpenMessageOrPost(NewMessageGrid);
			}
		}

		/// <summary>
		/// メッセージ一覧のダブルクリックでメッセージ表示ダイアログを開く。
		/// </summary>
		private void OpenMessageDetail(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				OnShowMessagesClick(null, null);
			}
		}

		/// <summary>
		/// 表示中のオークションの取引ナビを更新する。
		/// </summary>
		private void FetchShownTradeMessages(object sender, EventArgs e)
		{
			if (OrderInfo == null)
			{
				ShowInfoMessage("取引ナビの更新を確認するオークションを選択してください。", "お知らせ");
				return;
			}
			FetchSingleMessage(OrderInfo.AuctionId, OrderInfo.UserId, OrderInfo.easynavi);
		}

		/// <summary>
		/// データの検索画面を開く。
		/// </summary>
		private void OpenSearchForm(object sender, EventArgs e)
		{
			SaveItemDetails();
			SearchForm searchForm = new SearchForm(this);
			searchForm.Show();
		}

		/// <summary>
		/// メニューから手動登録画面を開く。
		/// </summary>
		private void OnManualRegistrationMenuClick(object sender, EventArgs e)
		{
			OpenManualRegistrationForm(null, null);
		}

		/// <summary>
		/// オークションの手動登録画面を開く（登録すると取引中リストを再表示する）
		/// </summary>
		private void OpenManualRegistrationForm(object sender, EventArgs e)
		{
			SaveItemDetails();
			ManualRegistrationForm registrationForm = new ManualRegistrationForm(this);
			registrationForm.ShowDialog();
			registrationForm.Dispose();
		}

		/// <summary>
		/// メニューから取引ナビの一括投稿画面を開く。
		/// </summary>
		private void OnSendMessageClick(object sender, EventArgs e)
		{
			SendMessageToSelected(null, null);
		}

		/// <summary>
		/// 選択した取引の取引ナビ一括投稿画面を開く。
		/// </summary>
		private void SendMessageToSelected(object sender, EventArgs e)
		{
			DataGridView grid = (MainTabs.SelectedTab == completedTab) ? CompletedGrid : AuctionGrid;
			if (grid.SelectedRows.Count == 0)
			{
				ShowWarningMessage("一括投稿するオークションを1件以上選択してください。", "");
				return;
			}
			SaveItemDetails();
			MultiSendForm sendForm = new MultiSendForm(this);
			sendForm.AddItemsToList(GetSelectedItems(grid));
			sendForm.Show();
		}

		/// <summary>
		/// メニューから評価の一括投稿画面を開く。
		/// </summary>
		private void OnPostRatingClick(object sender, EventArgs e)
		{
			PostRatingToSelected(null, null);
		}

		/// <summary>
		/// 選択した取引の一括評価画面を開く。
		/// </summary>
		private void PostRatingToSelected(object sender, EventArgs e)
		{
			DataGridView grid = (MainTabs.SelectedTab == completedTab) ? CompletedGrid : AuctionGrid;
			if (grid.SelectedRows.Count == 0)
			{
				ShowWarningMessage("一括評価するオークションを1件以上選択してください。", "");
				return;
			}
			SaveItemDetails();
			MultiRatingForm ratingForm = new MultiRatingForm(this);
			ratingForm.AddAuctions(GetSelectedItems(grid));
			ratingForm.Show();
		}
	}
}
