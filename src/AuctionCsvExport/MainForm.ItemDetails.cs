/*
 * Drives the auction detail panel and the list grids of the main window. ShowItemDetails copies an
 * AuctionItem and its Buyer into the input controls, edits mark the panel dirty, and
 * SaveItemDetails writes the controls back to both objects, the database and the bound DataTables.
 * The handlers that start list or message fetches fill auctionRecords or the id lookups, reset
 * pageIndex, set fetchStep to the step now running and navigate Browser to the first URL, so
 * fetchStep and pageIndex record where a multi-page fetch stands. Status, delete and move actions
 * build ItemSummary entries from the selected grid rows, call a Database method, and change the
 * grid only when that call returns true. Several methods call SaveItemDetails first so pending
 * edits are written before OrderInfo and CurrentBuyer are read or nulled, and the completed,
 * new-message and sent-message selection handlers check suppressSelectionEvents while status
 * changes check isChangingStatus.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using WelvaTix.NaviBrowser.Data;
using App.Parsing;

namespace AuctionCsvExport
{
    /// <summary>
    /// メイン画面
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// 選択されたオークションの情報を詳細情報画面に表示する。
        /// </summary>
        /// <param name="buyer"></param>
        /// <param name="item"></param>
        private void ShowItemDetails(Buyer buyer, AuctionItem item)
        {
            //同じオークションと落札者が表示済みの場合は何もしない
            if (AuctionIdBox.Text == item.AuctionId && buyer != null && buyer.UserId == UserIdBox.Text)
            {
                // When buyer is null the condition is false, so a call without a stored buyer
                // always rebuilds the panel, even for the auction already shown.
                return;
            }
            // オークション情報設定
            // Mono's bound combos, set to a value they lack, go to row 0 unless already there;
            // cleared first with no trade loaded, their change handlers leave them alone.
            OrderInfo = null;
            this.ShippingCombo.SelectedIndex = -1;
            this.PaymentCombo.SelectedIndex = -1;
            OrderInfo = item;
            //落札者情報が無い場合は新規に作成する
            if (buyer == null)
            {                
                // With no stored buyer, a new Buyer is built from the auction's user id. isNewBuyer
                // is set to true here and false for a stored buyer, and it is passed to
                // UpdateAuctionPersonParams together with both records on save.
                CurrentBuyer = new Buyer(item.UserId);
                isNewBuyer = true;
            }
            else
            {
                CurrentBuyer = buyer;
                isNewBuyer = false;
            }
            // 画面設定
            if (StatusCombo.Items.Count > item.status)
            {
                // item.status is used directly as a zero-based index into StatusCombo's items;
                // with five items, status 4 selects the fifth and status 5 goes to the else
                // branch.
                StatusCombo.SelectedIndex = item.status;
            }
            else
            {
                //項目に無いステータスはステータスを未選択にする
                StatusCombo.SelectedIndex = -1;
            }
            
            // From here the controls are filled from OrderInfo and CurrentBuyer, which were just
            // set above, rather than from the parameters.
            this.AuctionIdBox.Text = OrderInfo.AuctionId;
            this.ItemTitleBox.Text = OrderInfo.title;
            this.priceTextBox.Text = OrderInfo.price.ToString();
            this.QuantityBox.Text = OrderInfo.quantity.ToString();
            // unit is used as a zero-based index into UnitCombo with no range check, unlike status
            // above.
            this.UnitCombo.SelectedIndex = OrderInfo.unit;
            // The cast boxes a long; SelectedValue only finds a bound value that is equal, and a
            // boxed int never equals a boxed long, so the value type has to match the combo's
            // value column. PaymentCombo below is set the same way.
            this.ShippingCombo.SelectedValue = (long)OrderInfo.shipping;
            this.ShippingCostBox.Text = OrderInfo.shipcost.ToString();
            // shipfree, shipafter and refusal_eval are stored as ints; any non-zero value shows as
            // checked, and SaveItemDetails writes back 1 or 0.
            this.ShipFreeCheck.Checked = OrderInfo.shipfree != 0;
            this.ShipAfterCheck.Checked = OrderInfo.shipafter != 0;
            this.PaymentCombo.SelectedValue = (long)OrderInfo.payment;
            this.PaymentFeeBox.Text = OrderInfo.fee.ToString();
            this.CostBox.Text = OrderInfo.cost.ToString();
            this.ShipCodeBox.Text = OrderInfo.shipcode;
            this.Custom1Box.Text = OrderInfo.custom1;
            this.Custom2Box.Text = OrderInfo.custom2;
            this.Custom3Box.Text = OrderInfo.custom3;
            this.memoTextBox.Text = OrderInfo.memo;
            this.UserIdBox.Text = CurrentBuyer.UserId;
            this.NameBox.Text = CurrentBuyer.name;
            this.ZipCodeBox.Text = CurrentBuyer.zipcode;
            this.AddressBox.Text = CurrentBuyer.address;
            this.PhoneBox.Text = CurrentBuyer.tel;
            this.MailBox.Text = CurrentBuyer.mail;
            this.UserMemoBox.Text = CurrentBuyer.memo;
            this.SkipRatingCheck.Checked = CurrentBuyer.refusal_eval != 0;
            // UpdateTotals runs after every field is filled, so it sees the values just shown.
            UpdateTotals();
            //リピート数をもとめ、リピートボタンに設定する
            int repeatCount = Database.CountPendingItems(CurrentBuyer.UserId);
            // A pending count above 1 is shown as the number to bundle; at 1 or below the button
            // shows the completed count instead. E.g. pending 3 gives "同梱3件" in bold, pending 1
            // with 2 completed gives "リピート2回" in bold, and pending 1 with none completed gives
            // "同梱なし" in the normal font.
            if (repeatCount <= 1)
            {
                repeatCount = Database.CountCompletedItems(CurrentBuyer.UserId);
                if (repeatCount > 0)
                {
                    openTradeListButton.Text = "リピート" + repeatCount.ToString() + "回";
                    openTradeListButton.Font = boldFont;
                }
                else
                {
                    openTradeListButton.Text = "同梱なし";
                    openTradeListButton.Font = normalFont;
                }
            }
            else
            {
                openTradeListButton.Text = "同梱" + repeatCount.ToString() + "件";
                openTradeListButton.Font = boldFont;
            }
            //表示直後は未編集
            isDirty = false;
            SaveButton.Enabled = false;
        }

        /// <summary>
        /// 入力フィールドが変更されている場合、変更内容を保存する。
        /// </summary>
        internal void SaveItemDetails()
        {
            // Nothing is written when no edit was made since ShowItemDetails, or when
            // ClearItemFields has nulled the loaded objects; the error message is not shown in
            // these cases.
            if (isDirty == false ||
                CurrentBuyer == null || OrderInfo == null)
            {
                return;
            }

            // The fields are saved only while they still belong to the loaded auction and buyer,
            // and while each number box holds a number (the key filter lets a lone or inner '-'
            // through). Otherwise nothing is written and an error is shown instead.
            if (OrderInfo.AuctionId == AuctionIdBox.Text 
                && OrderInfo.UserId == CurrentBuyer.UserId
                && CurrentBuyer.UserId == UserIdBox.Text
                && (priceTextBox.Text.Length == 0 || double.TryParse(priceTextBox.Text, out _))
                && (QuantityBox.Text.Length == 0 || int.TryParse(QuantityBox.Text, out _))
                && (ShippingCostBox.Text.Length == 0 || int.TryParse(ShippingCostBox.Text, out _))
                && (PaymentFeeBox.Text.Length == 0 || int.TryParse(PaymentFeeBox.Text, out _))
                && (CostBox.Text.Length == 0 || int.TryParse(CostBox.Text, out _)))
            {
                OrderInfo.title = ItemTitleBox.Text;
                // Empty number boxes take defaults: price 0, quantity 1, and shipcost, fee and
                // cost 0. The TryParse checks in the condition above ensure that these Parse calls
                // succeed on non-empty text.
                OrderInfo.price = double.Parse(priceTextBox.Text.Length == 0 ? "0" : priceTextBox.Text);
                OrderInfo.quantity = int.Parse(QuantityBox.Text.Length == 0 ? "1" : QuantityBox.Text);
                OrderInfo.unit = UnitCombo.SelectedIndex;
                if (ShippingCombo.SelectedValue != null)
                {
                    // SelectedValue is turned into text and parsed as int; with nothing selected
                    // the item stores -1, the same value payment gets below.
                    OrderInfo.shipping = int.Parse(ShippingCombo.SelectedValue.ToString());
                }
                else
                {
                    OrderInfo.shipping = -1;
                }
                OrderInfo.shipcost = ShippingCostBox.Text.Length == 0 ? 0 : int.Parse(ShippingCostBox.Text);
                OrderInfo.shipfree = ShipFreeCheck.Checked ? 1 : 0;
                OrderInfo.shipafter = ShipAfterCheck.Checked ? 1 : 0;
                if (PaymentCombo.SelectedValue != null)
                {
                    OrderInfo.payment = int.Parse(PaymentCombo.SelectedValue.ToString());
                }
                else
                {
                    OrderInfo.payment = -1;
                }
                OrderInfo.fee = PaymentFeeBox.Text.Length == 0 ? 0 : int.Parse(PaymentFeeBox.Text);
                OrderInfo.cost = CostBox.Text.Length == 0 ? 0 : int.Parse(CostBox.Text);
                OrderInfo.shipcode = ShipCodeBox.Text;
                OrderInfo.custom1 = Custom1Box.Text;
                OrderInfo.custom2 = Custom2Box.Text;
                OrderInfo.custom3 = Custom3Box.Text;
                // Both change flags are taken before the fields are overwritten, since they
                // compare the stored value with the box; they decide which bound grid rows are
                // patched after the database write.
                bool updateMemo = OrderInfo.memo != memoTextBox.Text;
                OrderInfo.memo = memoTextBox.Text;

                bool updateName = CurrentBuyer.name != NameBox.Text;
                CurrentBuyer.name = NameBox.Text;
                CurrentBuyer.zipcode = ZipCodeBox.Text;
                CurrentBuyer.address = AddressBox.Text;
                CurrentBuyer.tel = PhoneBox.Text;
                CurrentBuyer.mail = MailBox.Text;
                CurrentBuyer.memo = UserMemoBox.Text;
                CurrentBuyer.refusal_eval = SkipRatingCheck.Checked ? 1 : 0;
                // One call writes both the buyer and the auction. isNewBuyer comes from how
                // ShowItemDetails obtained the buyer.
                Database.UpdateCustomerAndItem(CurrentBuyer, OrderInfo, isNewBuyer);
                SaveButton.Enabled = false;
                // Single quotes are doubled because the ids go inside quoted literals in
                // DataTable.Select filter expressions; e.g. ab'c becomes ab''c and still matches a
                // stored ab'c.
                string userId = OrderInfo.UserId.Replace("'", "''");
                string auctionId = OrderInfo.AuctionId.Replace("'", "''");
                // A changed name is copied into every row for this buyer in both the current and
                // the completed tables, not only the row of this auction, so all listed trades of
                // the buyer show the saved name.
                if (updateName)
                {
                    //現在のオークション一覧に反映する  
                    DataRow[] rows = CurrentItemsTable.Select(string.Format("yid = '{0}'", userId));
                    foreach (DataRow row in rows)
                    {
                        row["name"] = CurrentBuyer.name;
                    }
                    //取引完了一覧に反映する  
                    rows = CompletedItemsTable.Select(string.Format("yid = '{0}'", userId));
                    foreach (DataRow row in rows)
                    {
                        row["name"] = CurrentBuyer.name;
                    }
                }
                // Without a memo change the method ends here; the name update above has already
                // run by this point.
                if (updateMemo == false)
                {
                    return;
                }                                

                DataRow[] tempRows;
                // The memo row is looked up by auction and buyer, first in the current table and
                // then in the completed one; it is written only when exactly one row matches, so
                // zero or several matches leave the grids unchanged.
                tempRows = CurrentItemsTable.Select(string.Format("aid = '{0}' AND yid = '{1}'", auctionId, userId));
                if (tempRows.Length == 0)
                {
                    tempRows = CompletedItemsTable.Select(string.Format("aid = '{0}' AND yid = '{1}'", auctionId, userId));
                }
                if (tempRows.Length == 1)
                {
                    tempRows[0]["memo"] = OrderInfo.memo;
                }                
            }
            else
            {
                // Reached when the loaded auction or buyer no longer matches the id boxes or a
                // number box fails to parse; no field of OrderInfo or CurrentBuyer has been
                // changed at this point.
                ShowErrorMessage("入力情報の保存に失敗しました。", "エラー");
            }
        }
        
        /// <summary>
        /// 取引完了オークション一覧画面のフォント色変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormatCompletedCell(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The completed grid's column names all start with "completed", so FormatItemCell
            // finds its Icon, CompletedDate, Title and Bold columns by that prefix.
            FormatItemCell(CompletedGrid, "completed", e);
        }
        /// <summary>
        /// 取引一覧画面のフォント色変更。列名は prefix + "Icon" / "CompletedDate" / "Title" / "Bold"
        /// （取引完了リストは "completed"、取引中リストは "currentColumn"）。
        /// </summary>
        private void FormatItemCell(DataGridView grid, string prefix, DataGridViewCellFormattingEventArgs e)
        {
            // Cells without a value keep the grid's default formatting.
            if (e.Value == null)
            {
                return;
            }
            // The Icon column holds 1-based status numbers; subtracting 1 and taking the remainder
            // by the palette length picks the color, e.g. value 3 uses rowColors[2], and with four
            // colors value 6 wraps to rowColors[1].
            if (grid.Columns[e.ColumnIndex].Name == prefix + "Icon")
            {
                //アイコン列は背景色で表示
                int icon = int.Parse(e.Value.ToString()) - 1;
                // The cell shows the number as text, and FormattingApplied tells the grid to use
                // e.Value as it is without further formatting.
                e.Value = e.Value.ToString();
                e.CellStyle.BackColor = rowColors[icon % rowColors.Length];
                // Selection colors are set to the same background so a selected row keeps its
                // status color, with black text.
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = Color.Black;
                e.FormattingApplied = true;
                return;
            }
            else if (grid.Columns[e.ColumnIndex].Name == prefix + "CompletedDate")
            {
                // A stored date in the year 1970 is shown as not set; any other date is left to
                // the grid's normal formatting. e.Value has to hold a DateTime for this cast.
                if (((DateTime)e.Value).Year == 1970)
                {
                    e.Value = "（未設定）";
                    return;
                }
            }
            else if (grid.Columns[e.ColumnIndex].Name == prefix + "Title")
            {
                // A Bold column value of "1" marks the row's title for bold display.
                if (grid.Rows[e.RowIndex].Cells[prefix + "Bold"].Value.ToString() == "1")
                {
                    e.CellStyle.Font = boldFont;
                }
            }
        }
        /// <summary>
        /// 新着メッセージ一覧画面のフォント変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormatNewMessageCell(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Same bold rule as the Title column in FormatItemCell, for the new-message grid: a
            // newMessageBold value of "1" puts the title in boldFont.
            if (NewMessageGrid.Columns[e.ColumnIndex].Name == "newMessageTitle" && e.Value != null)
            {
                if (NewMessageGrid.Rows[e.RowIndex].Cells["newMessageBold"].Value.ToString() == "1")
                {
                    e.CellStyle.Font = boldFont;
                }
            }
        }
        /// <summary>
        /// 取引完了一覧画面での表示順序変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCompletedSortHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a click on column 0 calls ToggleStatusSort, and any exception from it is
            // ignored. A click on any other column clears the sort glyph on column 0.
            if (e.ColumnIndex == 0)
            {
                try
                {
                    ToggleStatusSort(false);
                }
                catch
                {
                }
            }
            else
            {
                CompletedGrid.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
            }
        }
        /// <summary>
        /// オークションリストの取得を開始する
        /// </summary>
        /// <param name="fetchMessagesAfter"></param>
        private void NavigateAuctionList(bool fetchMessagesAfter = false)
        {
            // fetchMessagesAfterList is true when the fetch is started from the winners-list button and false when
            // it is a reload.
            fetchMessagesAfterList = fetchMessagesAfter;
            //ページ数揃える
            storedAuctionIds = Database.GetItemIdsToUpdate(ListingMode);
            itemsByKey.Clear();
            // pageIndex is reset to 0 and pre-incremented in the URL below, so the first request
            // asks for page 1 (e.g. ClosedSoldUrl followed by "1") and pageIndex holds 1
            // afterwards.
            pageIndex = 0;
            progressBar.Value = 0;
            progressStatusLabel.Text = "オークションリスト取得中";
            // ListingMode 1 requests the closed-with-winner list and sets step soldList. Any other
            // mode requests the won list and sets step wonList. fetchStep holds the step that is in
            // progress while the browser loads.
            if (ListingMode == 1)
            {
                fetchStep = FetchStep.soldList;
                Browser.Navigate(UrlBuilder.ClosedSoldUrl + (++pageIndex).ToString());
            }
            else
            {
                fetchStep = FetchStep.wonList;
                Browser.Navigate(UrlBuilder.ClosedWonUrl + (++pageIndex).ToString());
            }
        }
        /// <summary>
        /// オークションリストを取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateAllClick(object sender, EventArgs e)
        {
            // Passes true so fetchMessagesAfterList is set; unlike ReloadAuctionList, this handler
            // does not disable the controls before starting.
            NavigateAuctionList(true);
        }
        /// <summary>
        /// オークションリストを再取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReloadAuctionList(object sender, EventArgs e)
        {
            // Controls are disabled before the fetch starts; OnCancelUpdateClick is one path that
            // turns them back on.
            SetControlsEnabled(false);
            NavigateAuctionList(false);
        }
        /// <summary>
        /// 更新中止。一覧を再表示する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelUpdateClick(object sender, EventArgs e)
        {
            // fetchStep is set to cancel before anything else so the step that was running is no
            // longer current; the grids are then rebuilt from stored data, the progress cleared
            // and the controls enabled again.
            fetchStep = FetchStep.cancel;
            progressStatusLabel.Text = "更新処理をキャンセルしました";
            RefreshAuctionGrid(true);

            RefreshNewMessageGrid();
            RefreshSentMessageGrid();
            progressBar.Value = 0;
            SetControlsEnabled(true);
        }
        /// <summary>
        /// オークション一覧の全オークションのメッセージを取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFetchAllMessagesClick(object sender, EventArgs e)
        {
            // int.MaxValue means no limit, so every row of AuctionGrid is queued.
            FetchCurrentMessages(int.MaxValue);
        }
        /// <summary>
        /// オークション一覧の先頭からメニューで指定した件数のメッセージを取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFetchMessagesCountClick(object sender, EventArgs e)
        {
            // The menu item's Tag holds the count as text; a Tag that is not an integer makes
            // int.Parse throw.
            FetchCurrentMessages(int.Parse(((ToolStripMenuItem)sender).Tag.ToString()));
        }
        /// <summary>
        /// オークション一覧のオークションのメッセージを最大max件取得する
        /// </summary>
        /// <param name="max"></param>
        private void FetchCurrentMessages(Int32 max = Int32.MaxValue)
        {
            // Rows are queued in grid order until max is reached; e.g. max 10 with 25 rows queues
            // the first 10. The Old column is parsed into the fourth ItemSummary argument, the
            // slot FetchSingleMessage fills from its easynavi parameter.
            auctionRecords.Clear();
            foreach (DataGridViewRow row in AuctionGrid.Rows)
            {
                auctionRecords.Add(new ItemSummary(row.Cells["currentColumnAID"].Value.ToString(), row.Cells["currentColumnYID"].Value.ToString(), ListingMode, int.Parse(row.Cells["currentColumnOld"].Value.ToString())));
                if (auctionRecords.Count >= max)
                {
                    break;
                }
            }
            // With nothing queued the method returns before touching fetchStep, pageIndex or the
            // controls.
            if (auctionRecords.Count == 0)
            {
                MessageBox.Show("メッセージを確認するオークションがありません。\r\nオークションの更新を実行してください。", "お知らせ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // pageIndex is reused here as the position in auctionRecords, and the label shows it
            // 1-based, e.g. "（1/5）" for five records.
            newMessageCount = 0;
            pageIndex = 0;
            fetchStep = FetchStep.tradeMessages;
            SetControlsEnabled(false);
            progressStatusLabel.Text = "取引ナビのメッセージ取得中（" + (pageIndex+1).ToString() + "/" + auctionRecords.Count.ToString() + "）";
            progressBar.Value=0;
            // The progress bar counts records, so Maximum equals the number queued and starts from
            // 0.
            progressBar.Maximum = auctionRecords.Count;
            // Only the first record is navigated here, and step tradeMessages is set for what follows.
            Browser.Navigate(UrlBuilder.ContactUrl(auctionRecords[pageIndex], Database.GetDatabaseName()));
        }
        /// <summary>
        /// 選択したオークションのメッセージを取得する
        /// </summary>       
        private void FetchSelectedMessages()
        {            
            // The completed tab reads its own column names; every other tab reads AuctionGrid.
            if (MainTabs.SelectedTab == completedTab)
            {
                if (CompletedGrid.SelectedRows.Count == 0)
                {
                    ShowInfoMessage("取引ナビの更新を確認するオークションを選択してください。", "お知らせ");
                    return;
                }
                else
                {
                    auctionRecords.Clear();
                    // Records follow the order of SelectedRows, with no limit on how many are
                    // queued.
                    foreach (DataGridViewRow row in CompletedGrid.SelectedRows)
                    {
                        auctionRecords.Add(new ItemSummary(row.Cells["completedAID"].Value.ToString(), row.Cells["completedYID"].Value.ToString(), ListingMode, int.Parse(row.Cells["completedOld"].Value.ToString())));
                    }
                }
            }
            else
            {
                if (AuctionGrid.SelectedRows.Count == 0)
                {
                    ShowInfoMessage("取引ナビの更新を確認するオークションを選択してください。", "お知らせ");
                    return;
                }
                else
                {
                    auctionRecords.Clear();
                    foreach (DataGridViewRow row in AuctionGrid.SelectedRows)
                    {
                        auctionRecords.Add(new ItemSummary(row.Cells["currentColumnAID"].Value.ToString(), row.Cells["currentColumnYID"].Value.ToString(), ListingMode, int.Parse(row.Cells["currentColumnOld"].Value.ToString())));
                    }
                }
            }
            // Same start sequence as FetchCurrentMessages, with pageIndex pointing at the first
            // selected record.
            newMessageCount = 0;
            pageIndex = 0;
            fetchStep = FetchStep.tradeMessages;
            SetControlsEnabled(false);
            progressStatusLabel.Text = "取引ナビのメッセージ取得中（" + (pageIndex + 1).ToString() + "/" + auctionRecords.Count.ToString() + "）";
            progressBar.Value = 0;
            progressBar.Maximum = auctionRecords.Count;
            Browser.Navigate(UrlBuilder.ContactUrl(auctionRecords[pageIndex], Database.GetDatabaseName()));
        }
        /// <summary>
        /// オークションのメッセージを１件取得する
        /// </summary>
        /// <param name="auctionId"></param>
        /// <param name="userId"></param>
        /// <param name="easynavi"></param>
        internal void FetchSingleMessage(string auctionId, string userId, Int32 easynavi)
        {
            // Controls are disabled first; the record list is replaced by this single auction, so
            // progress shows 1/1.
            SetControlsEnabled(false);
            auctionRecords.Clear();
            auctionRecords.Add(new ItemSummary(auctionId, userId, ListingMode, easynavi));
            newMessageCount = 0;
            pageIndex = 0;
            fetchStep = FetchStep.tradeMessages;
            progressStatusLabel.Text = "取引ナビのメッセージ取得中（" + (pageIndex + 1).ToString() + "/" + auctionRecords.Count.ToString() + "）";
            progressBar.Value = 0;
            progressBar.Maximum = auctionRecords.Count;
            Browser.Navigate(UrlBuilder.ContactUrl(auctionRecords[pageIndex], Database.GetDatabaseName()));
        }
        /// <summary>
        /// 取引完了一覧行選択時は表示を切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCompletedSelectionChanged(object sender, EventArgs e)
        {
            // All selection handlers in this form do nothing while suppressSelectionEvents is true.
            if (suppressSelectionEvents == true)
            {
                return;
            }
            // The status label shows the total and selected counts, e.g. "120件中3件の取引完了オークションを選択";
            // with no selection it is cleared and nothing else happens.
            if (CompletedGrid.SelectedRows.Count == 0)
            {
                statusLabel.Text = "";
                return;
            }
            else
            {
                statusLabel.Text = CompletedGrid.Rows.Count.ToString() + "件中" + CompletedGrid.SelectedRows.Count.ToString() + "件の取引完了オークションを選択";
            }
            // Details are shown only for a single selection while the completed tab is active;
            // AuctionGrid's selection is cleared first so only the completed grid shows a chosen
            // auction.
            if (MainTabs.SelectedTab == completedTab && CompletedGrid.SelectedRows.Count == 1)
            {
                AuctionGrid.ClearSelection();
                DataGridViewRow row = CompletedGrid.SelectedRows[0];
                if (row != null && row.Cells["completedAID"].Value != null)
                {
                    ShowTradeDetail(row.Cells["completedAID"].Value.ToString(), row.Cells["completedYID"].Value.ToString(), row.Cells["completedTitle"].Value.ToString());
                    // Stopping first means a timer started for a previously selected row does not
                    // carry over; it starts again only for a row whose completedBold value is "1".
                    completedReadTimer.Stop();
                    if (row.Cells["completedBold"].Value.ToString() == "1")
                    {
                        completedReadTimer.Start();
                    }
                }
            }
        }
        /// <summary>
        /// 取引ナビのメッセージ一覧で選択したメッセージの本文を表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMessageRowSelected(object sender, EventArgs e)
        {
            // Only a single selected row with a message body fills naviMessage; other selections
            // leave the previous text in place.
            if (messageViewGrid.SelectedRows.Count == 1)
            {
                DataGridViewRow row = messageViewGrid.SelectedRows[0];
                if (row != null && row.Cells["messageViewMessage"].Value != null)
                {
                    StringBuilder messageText = new StringBuilder();
                    messageText.AppendLine("--------------------------------------");
                    messageText.AppendLine(" Subject: " + row.Cells["messageViewSubject"].Value);
                    messageText.AppendLine(" From: " + row.Cells["messageViewSender"].Value);
                    // The stored date text is parsed and reformatted with the current culture, so
                    // (ddd) is that culture's short day name.
                    messageText.AppendLine(" Date: " + DateTime.Parse(row.Cells["messageViewDate"].Value.ToString()).ToString("yyyy年MM月dd日(ddd) HH時mm分"));
                    messageText.AppendLine("--------------------------------------");
                    messageText.AppendLine("");
                    // Stored bodies use <BR> for line breaks and keep &amp; escaped. Both are
                    // converted back for display.
                    messageText.AppendLine(row.Cells["messageViewMessage"].Value.ToString().Replace("<BR>", "\r\n").Replace("&amp;", "&"));
                    naviMessage.Text = messageText.ToString();
                }
            }
        }
        /// <summary>
        /// 新着一覧行選択時は表示を切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewMessageSelectionChanged(object sender, EventArgs e)
        {
            if (suppressSelectionEvents == true)
            {
                return;
            }
            // Mirrors the selection into AuctionGrid before the read timer is handled.
            SelectAuctionsFromGrid(NewMessageGrid);
            if (NewMessageGrid.SelectedRows.Count == 1)
            {
                DataGridViewRow row = NewMessageGrid.SelectedRows[0];
                // As in OnCompletedSelectionChanged, the timer is stopped first and restarted only
                // for a row whose newMessageBold is "1".
                currentReadTimer.Stop();
                if (row.Cells["newMessageBold"].Value.ToString() == "1")
                {
                    currentReadTimer.Start();
                }
            }
        }
        /// <summary>
        /// 受信一覧行選択時は表示を切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSentMessageSelectionChanged(object sender, EventArgs e)
        {
            if (suppressSelectionEvents == true)
            {
                return;
            }
            // The sent grid only mirrors its selection into AuctionGrid; it has no read timer.
            SelectAuctionsFromGrid(SentMessageGrid);
        }
        /// <summary>
        /// 一覧で選択した行に該当するオークションをオークション一覧で選択する
        /// </summary>
        /// <param name="dataGridView"></param>
        private void SelectAuctionsFromGrid(DataGridView dataGridView)
        {
            // Columns are read by position: 0 is passed as the auction id, 3 as the user id and 5
            // as the message id, so each grid handed in must keep that layout.
            if (dataGridView.SelectedRows.Count == 1)
            {
                DataGridViewRow row = dataGridView.SelectedRows[0];
                if (row != null && row.Cells[0].Value != null && row.Cells[3].Value != null)
                {
                    //オークション一覧で全て解除する
                    AuctionGrid.ClearSelection();
                    // clear is false because AuctionGrid was just cleared above; it also means
                    // SelectCurrentAuction does not scroll.
                    SelectCurrentAuction(row.Cells[0].Value.ToString(), row.Cells[3].Value.ToString(), false);
                    // Cell 5 must hold a value, since ToString is called on it directly.
                    SelectMessageRow(row.Cells[5].Value.ToString());
                }
            }
            // With several rows selected, matching auctions are added to AuctionGrid's current
            // selection without clearing it first, and no message row is chosen.
            if (dataGridView.SelectedRows.Count > 1)
            {
                //複数選択時は選択を追加する
                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    if (row != null && row.Cells[0].Value != null && row.Cells[3].Value != null)
                    {
                        SelectCurrentAuction(row.Cells[0].Value.ToString(), row.Cells[3].Value.ToString(), false);
                    }
                }
            }
        }
        /// <summary>
        /// オークション一覧で該当する行を選択する
        /// </summary>
        /// <param name="auctionId"></param>
        /// <param name="userId"></param>
        /// <param name="clear"></param>
        internal void SelectCurrentAuction(string auctionId, string userId, bool clear = false)
        {
            //オークション一覧で全て解除する
            if (clear == true)
            {
                // Only with clear set is the old selection dropped and the grid scrolled to the
                // match; with clear false the match is added to whatever is already selected.
                AuctionGrid.ClearSelection();
            }
            // Only the first match is selected.
            DataGridViewRow row = FindCurrentRow(auctionId, userId);
            if (row != null)
            {
                row.Selected = true;
                if (clear == true)
                {
                    //選択行が見えるようにスクロールする
                    AuctionGrid.FirstDisplayedScrollingRowIndex = row.Index;
                }
            }
        }
        /// <summary>
        /// 取引完了一覧で該当する行を選択する
        /// </summary>
        /// <param name="auctionId"></param>
        /// <param name="userId"></param>
        internal void SelectCompletedAuction(string auctionId, string userId)
        {
            //取引完了一覧で全て解除する
            CompletedGrid.ClearSelection();
            // Auction ids must match exactly while user ids compare ordinally ignoring case; the
            // first match is selected and scrolled into view, and with no match the grid is left
            // with no selection.
            foreach (DataGridViewRow row in CompletedGrid.Rows)
            {
                if (row.Cells["completedAID"].Value.ToString() == auctionId && row.Cells["completedYID"].Value.ToString().Equals(userId, StringComparison.OrdinalIgnoreCase))
                {
                    row.Selected = true;
                    //選択行が見えるようにスクロールする
                    CompletedGrid.FirstDisplayedScrollingRowIndex = row.Index;
                    return;
                }
            }
        }
        /// <summary>
        /// 取引ナビのメッセージ一覧で先頭列が一致する行を選択する
        /// </summary>
        /// <param name="messageId"></param>
        private void SelectMessageRow(string messageId)
        {
            messageViewGrid.ClearSelection();
            // Matches on the text of column 0; the first match is selected and the loop stops
            // there.
            foreach (DataGridViewRow row in messageViewGrid.Rows)
            {
                if (row.Cells[0].Value.ToString() == messageId)
                {
                    row.Selected = true;
                    return;
                }
            }
        }
        /// <summary>
        /// 取引ナビメッセージ一覧から引用形式のメッセージを作成する
        /// </summary>
        /// <returns></returns>
        private string BuildMessageText()
        {
            // Quotes every loaded message, each one level deeper than the one before: the first
            // has no prefix, the second "> ", the third "> > ". An empty grid returns "", which
            // callers use to detect that there is nothing to show.
            StringBuilder sb = new StringBuilder();
            string del = "";
            if (messageViewGrid.Rows.Count > 0)
            {
                for (int i = 0; i < messageViewGrid.Rows.Count; i++)
                {                  
                    sb.AppendLine(del + "--------------------------------------");
                    sb.AppendLine(del + " Subject: " + messageViewGrid.Rows[i].Cells["messageViewSubject"].Value);
                    sb.AppendLine(del + " From: " + messageViewGrid.Rows[i].Cells["messageViewSender"].Value);
                    sb.AppendLine(del + " Date: "  + DateTime.Parse(messageViewGrid.Rows[i].Cells["messageViewDate"].Value.ToString()).ToString("yyyy年MM月dd日(ddd) HH時mm分"));
                    sb.AppendLine(del + "--------------------------------------");
                    sb.AppendLine(del);
                    // Body lines get the prefix too: both CRLF and stored <BR> breaks become a
                    // break plus the current prefix, and &amp; is turned back into &. The body is
                    // read from column 4 by position.
                    sb.AppendLine(del + messageViewGrid.Rows[i].Cells[4].Value.ToString().Replace("\r\n", "\r\n" + del).Replace("<BR>", "\r\n" + del).Replace("&amp;", "&"));
                    sb.AppendLine(del);
                    sb.AppendLine(del);

                    del = del + "> ";
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// タブごとに画面の設定を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTabSelecting(object sender, TabControlCancelEventArgs e)
        {
            // Only the Selecting action is handled, so deselecting the old tab does nothing here.
            if (e.Action != TabControlAction.Selecting)
            {
                return;
            }
            switch (e.TabPageIndex)
            {
                // Going by the grids each case touches: 0 is the auction list, 1 new messages, 2
                // sent messages, 3 completed. StatusCombo is disabled only on tab 3, matching
                // ApplyStatusToSelected, which ignores the completed tab.
                case 0:
                    // リスト表示
                    this.StatusCombo.Enabled = true;
                    if (AuctionGrid.SelectedRows.Count == 0)
                    {
                        statusLabel.Text = "";
                    }
                    break;
                case 1:
                    this.StatusCombo.Enabled = true;
                    NewMessageGrid.ClearSelection();
                    break;
                case 2:
                    this.StatusCombo.Enabled = true;
                    SentMessageGrid.ClearSelection();
                    break;
                case 3:
                    // 取引完了一覧
                    this.StatusCombo.Enabled = false;
                    if (CompletedGrid.SelectedRows.Count == 0)
                    {
                        statusLabel.Text = "";
                    }
                    break;
            }
        }
        /// <summary>
        /// オークション情報の編集画面を表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPriceDetailClick(object sender, EventArgs e)
        {
            // Pending edits are written first so the dialog receives OrderInfo with the current
            // values; the dialog is modal and disposed once it closes.
            SaveItemDetails();
            PriceDetailDialog wedlg = new PriceDetailDialog(OrderInfo);
            wedlg.ShowDialog();
            wedlg.Dispose();
        }
        /// <summary>
        /// 準備中の機能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNotReadyClick(object sender, EventArgs e)
        {
            MessageBox.Show("準備中");
        }
        /// <summary>
        /// 落札者の取引一覧を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTradeListClick(object sender, EventArgs e)
        {
            // Nothing opens without a buyer id shown; edits are saved first, and the list window
            // is modeless and gets this form.
            if (UserIdBox.Text == "")
            {
                return;
            }
            SaveItemDetails();
            TradeListDialog customerList = new TradeListDialog(this, UserIdBox.Text);
            customerList.Show();
        }
        /// <summary>
        /// オークション情報（入力フィールド）と各一覧をクリアする
        /// </summary>
        private void ResetAuctionView()
        {
            // Saving has to come before ClearItemFields, which nulls OrderInfo and CurrentBuyer;
            // after that SaveItemDetails would return without writing.
            SaveItemDetails();
            //リスト＋画面初期化
            ClearItemFields();
            ClearMessageViews();
            CurrentItemsTable.Clear();
            NewMessagesTable.Clear();
            SentMessagesTable.Clear();
            CompletedItemsTable.Clear();
            statusLabel.Text = "";
            progressStatusLabel.Text = "";
            progressBar.Value = 0;
        }
        /// <summary>
        /// メッセージ表示のデータを消去する
        /// </summary>
        private void ClearMessageViews()
        {
            // Clears the message list table and the title and body views shown for the selected
            // trade.
            messagesTable.Clear();
            auctionTitleLabel.Text = "";
            naviMessage.Text = "";
        }

        /// <summary>
        /// オークション情報（入力フィールド）とオークション情報のデータを消去する
        /// </summary>
        private void ClearItemFields()
        {
            // The objects are nulled before the controls are cleared, so SaveItemDetails does
            // nothing until ShowItemDetails loads a new trade.
            OrderInfo = null;
            CurrentBuyer = null;
            //オークション情報（入力フィールド）
            this.ItemTitleBox.Text = "";
            this.AuctionIdBox.Text = "";
            this.CostBox.Text = "";
            this.Custom1Box.Text = "";
            this.Custom2Box.Text = "";
            this.Custom3Box.Text = "";
            this.PaymentFeeBox.Text = "";
            this.memoTextBox.Text = "";
            this.PaymentCombo.SelectedIndex = -1;
            this.priceTextBox.Text = "";
            this.QuantityBox.Text = "";
            this.ShipAfterCheck.Checked = false;
            this.ShipCodeBox.Text = "";
            this.ShippingCostBox.Text = "";
            this.ShipFreeCheck.Checked = false;
            this.ShippingCombo.SelectedIndex = -1;
            this.StatusCombo.SelectedIndex = -1;
            //落札者フィールド
            this.AddressBox.Text = "";
            this.MailBox.Text = "";
            this.UserMemoBox.Text = "";
            this.NameBox.Text = "";
            this.SkipRatingCheck.Checked = false;
            this.PhoneBox.Text = "";
            this.UserIdBox.Text = "";
            this.ZipCodeBox.Text = "";
            // The total boxes are emptied directly here, since UpdateTotals is not called.
            this.TotalPriceBox.Text = "";
            this.BenefitBox.Text = "";
            this.SaveButton.Enabled = false;
        }
        /// <summary>
        /// 準備中の機能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnComingSoonClick(object sender, EventArgs e)
        {
            MessageBox.Show("現在準備中です。もうしばらくお待ちください。");
        }
        /// <summary>
        /// 落札者毎情報のチェックボックスをクリックした場合に保存可能にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnItemFieldChangedEnable(object sender, EventArgs e)
        {
            // Unlike OnItemFieldEdited, this handler also recomputes the totals from the current
            // controls.
            isDirty = true;
            SaveButton.Enabled = true;
            UpdateTotals();
        }
        /// <summary>
        /// オークション情報を入力した場合に保存可能にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnItemFieldEdited(object sender, EventArgs e)
        {
            // Marks the panel edited and enables saving without recomputing totals.
            isDirty = true;
            SaveButton.Enabled = true;
        }
        /// <summary>
        /// 数値入力欄は数字・バックスペース・マイナスのみ受け付ける
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNumericKeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys outside '0'..'9' are swallowed unless they are backspace ('\b') or '-'; the
            // minus is accepted at any position, so SaveItemDetails still checks each box with
            // TryParse.
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                if (e.KeyChar != '\b' && e.KeyChar != '-')
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// 選択したオークションのステータスを変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplyStatusToSelected(object sender, EventArgs e)
        {
            // isChangingStatus blocks re-entry while a status change is running. suppressSelectionEvents skips
            // changes during setup.
            if (isChangingStatus == true || suppressSelectionEvents == true)
            {
                return;
            }
            if (MainTabs.SelectedTab == completedTab)
            {
                //取引完了はオークションを変更しない
                return;
            }
            if (AuctionGrid.SelectedRows.Count == 0)
            {
                return;
            }
            // SelectedIndex -1 means no status is chosen, e.g. after ShowItemDetails met a status
            // beyond the combo's items.
            if (StatusCombo.SelectedIndex < 0)
            {
                return;
            }
            try
            {
                isChangingStatus = true;
                // Status is zero-based while the Icon column holds status + 1 as text; e.g.
                // SelectedIndex 2 collects rows whose Icon is not "3", and those rows get "3" once
                // the database accepts the change.
                Int32 status = StatusCombo.SelectedIndex;
                List<ItemSummary> list = new List<ItemSummary>();
                foreach (DataGridViewRow row in AuctionGrid.SelectedRows)
                {
                    //ステータス変更がない場合は変更対象外
                    if (row.Cells["currentColumnIcon"].Value.ToString() != (status + 1).ToString())
                    {
                        list.Add(new ItemSummary(row.Cells["currentColumnAID"].Value.ToString(), row.Cells["currentColumnYID"].Value.ToString(), ListingMode, 0));
                    }
                }
                //DBに保存
                if (Database.SetItemStatus(list, status) == true)
                {
                    //リストに表示
                    foreach (DataGridViewRow row in AuctionGrid.SelectedRows)
                    {
                        // The grid is changed only when SetItemStatus returns true, using the same
                        // test as the collecting loop so only the rows sent are updated.
                        if (row.Cells["currentColumnIcon"].Value.ToString() != (status + 1).ToString())
                        {
                            row.Cells["currentColumnIcon"].Value = (status + 1).ToString();
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Any exception is swallowed, and the finally block clears isChangingStatus on
                // every path so a failed change does not block later ones.
                isChangingStatus = false;
            }
        }
        /// <summary>
        /// メッセージ表示ダイアログを表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowMessagesClick(object sender, EventArgs e)
        {
            // Both ids must be shown; edits are saved before the quoted message text is built and
            // passed with OrderInfo to a modeless window.
            if (AuctionIdBox.Text == "" || UserIdBox.Text == "")
            {
                MessageBox.Show("メッセージを表示するオークションを選択してください。");
                return;
            }
            SaveItemDetails();
            MessageViewForm messageCopyForm = new MessageViewForm(this, OrderInfo, BuildMessageText());
            messageCopyForm.Show(); 
        }
        /// <summary>
        /// メッセージ送信ボタンで簡易投稿画面と通常投稿画面に分岐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPostMessageClick(object sender, EventArgs e)
        {
            if (AuctionIdBox.Text == "" || UserIdBox.Text == "")
            {
                MessageBox.Show("メッセージを投稿するオークションを選択してください。");
                return;
            }
            
            // easynavi 2 selects the simple posting form and any other value uses SendForm; both
            // are modeless and owned by this form.
            if (OrderInfo.easynavi != 2)
            {
                SendForm messageSendForm = new SendForm(this, OrderInfo, CurrentBuyer);
                messageSendForm.Owner = this;
                messageSendForm.Show(); 
            }
            else
            {
                EasyNaviForm messageSendSimpleForm = new EasyNaviForm(this, OrderInfo, CurrentBuyer);
                messageSendSimpleForm.Owner = this;
                messageSendSimpleForm.Show();
            }
        }
        
        /// <summary>
        /// 取引完了一覧の行からメッセージ表示ダイアログを表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCompletedGridDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The quoted text comes from messageViewGrid, whatever is loaded there, not from the
            // clicked row's cells.
            if (CompletedGrid.SelectedRows.Count != 1)
            {
                return;
            }
            string message = BuildMessageText();
            if (message == "")
            {
                MessageBox.Show("メッセージを取得していないか取引ナビへの投稿はありません。");
                return;
            }
            MessageViewForm form = new MessageViewForm(this, OrderInfo, message);
            form.Show();
        }
        /// <summary>
        /// メッセージがあれば表示ダイアログを、無ければ簡易投稿画面を表示
        /// </summary>
        /// <param name="dataGridView"></param>
        private void OpenMessageOrPost(DataGridView dataGridView)
        {
            if (dataGridView.SelectedRows.Count != 1)
            {
                return;
            }
            string message = BuildMessageText();
            // A non-empty quote opens the viewer; otherwise a trade with easynavi 2 gets the
            // simple posting form as a modal dialog, and any other trade only an info message.
            if (message != "")
            {
                //取引ナビのメッセージ画面を表示する
                MessageViewForm messageCopyForm = new MessageViewForm(this, OrderInfo, BuildMessageText());
                messageCopyForm.Show();
                return;
            }
            if (OrderInfo.easynavi == 2)
            {
                EasyNaviForm messageSendSimpleForm = new EasyNaviForm(this, OrderInfo, CurrentBuyer);
                messageSendSimpleForm.Owner = this;
                messageSendSimpleForm.ShowDialog();
                return;
            }
            ShowInfoMessage("メッセージを取得していないか取引ナビへの投稿がありません。", "お知らせ");
        }
        /// <summary>
        /// ログアウトボタンでログアウト画面に移動する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLogoutClick(object sender, EventArgs e)
        {
            // ResetAuctionView saves pending edits and empties every list before fetchStep is set
            // to logout and the logout page is requested.
            ResetAuctionView();               
            fetchStep = FetchStep.logout;    
            Browser.Navigate(UrlBuilder.LogoutUrl);
        }
        /// <summary>
        /// 選択したオークションのメッセージを取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFetchSelectedClick(object sender, EventArgs e)
        {
            FetchSelectedMessages();
        }
        /// <summary>
        /// メニューからメッセージ表示ダイアログを表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowMessagesMenuClick(object sender, EventArgs e)
        {
            // Calls the button handler with null sender and arguments; that handler reads neither.
            OnShowMessagesClick(null, null);
        }
        /// <summary>
        /// 複数選択時はまとめて送信、1件の場合は投稿画面を表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPostMessageMenuClick(object sender, EventArgs e)
        {
            // Several selected auctions go to SendMessageToSelected; one or none goes to
            // OnPostMessageClick, which checks the id boxes.
            if (AuctionGrid.SelectedRows.Count > 1)
            {
                SendMessageToSelected(null, null);
                return;
            }
            OnPostMessageClick(null, null);
        }
        /// <summary>
        /// メニューから選択したオークションのメッセージを取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFetchSelectedMenuClick(object sender, EventArgs e)
        {
            FetchSelectedMessages();
        }
        /// <summary>
        /// 選択したオークションのメッセージを削除して再取得する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRefetchMessagesClick(object sender, EventArgs e)
        {
            if (AuctionGrid.SelectedRows.Count != 1)
            {
                // Exactly one row is required, since the stored messages of that auction are
                // deleted next.
                ShowWarningMessage("取引ナビのメッセージを再取得するオークションを1件選択して下さい。", "");
                return;
            }
            DataGridViewRow row = AuctionGrid.SelectedRows[0];
            // Stored messages are deleted before the single fetch starts, so the fetch runs with
            // none stored for that auction and buyer.
            Database.DeleteMessages(row.Cells["currentColumnAID"].Value.ToString(), row.Cells["currentColumnYID"].Value.ToString());
            FetchSingleMessage(row.Cells["currentColumnAID"].Value.ToString(), row.Cells["currentColumnYID"].Value.ToString(), int.Parse(row.Cells["currentColumnOld"].Value.ToString()));
        }
        /// <summary>
        /// 選択したオークションのステータスを一つ上げる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStatusUpClick(object sender, EventArgs e)
        {
            ChangeSelectedStatus(1);
        }
        /// <summary>
        /// 選択したオークションのステータスを一つ下げる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStatusDownClick(object sender, EventArgs e)
        {
            ChangeSelectedStatus(-1);
        }
        /// <summary>
        /// 選択したオークションのステータスをstep分だけ変更する
        /// </summary>
        /// <param name="step"></param>
        private void ChangeSelectedStatus(int step = 1)
        {
            if (isChangingStatus == true)
            {
                return;
            }
            if (AuctionGrid.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                isChangingStatus = true;
                List<ItemSummary> list = new List<ItemSummary>();
                foreach (DataGridViewRow row in AuctionGrid.SelectedRows)
                {
                    // The new zero-based status is Icon + step - 1; e.g. Icon "2" with step 1
                    // gives 2, shown as "3". Rows that would leave 0..Items.Count-1 are left out,
                    // so with five statuses a row at "5" does not go up and a row at "1" does not
                    // go down.
                    int status = int.Parse(row.Cells["currentColumnIcon"].Value.ToString()) + step - 1;
                    //ステータスの範囲外になる場合は変更対象外
                    if (status < StatusCombo.Items.Count && status >= 0)
                    {
                        list.Add(new ItemSummary(row.Cells["currentColumnAID"].Value.ToString(), row.Cells["currentColumnYID"].Value.ToString(), ListingMode, 0));
                    }
                }
                //DBに保存
                if (Database.AddItemStatus(list, step) == true)
                {
                    //リストに表示
                    foreach (DataGridViewRow row in AuctionGrid.SelectedRows)
                    {
                        // AddItemStatus receives the step rather than a target status, and the
                        // grid repeats the same range test so only rows sent to the database
                        // change.
                        int status = int.Parse(row.Cells["currentColumnIcon"].Value.ToString()) + step - 1;
                        if (status < StatusCombo.Items.Count && status >= 0)
                        {
                            row.Cells["currentColumnIcon"].Value = (status + 1).ToString();
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                isChangingStatus = false;
            }
        }
        /// <summary>
        /// メニューからオークションページを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOpenItemMenuClick(object sender, EventArgs e)
        {
            OnOpenAuctionClick(null, null);
        }
        /// <summary>
        /// メニューから落札者のページを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOpenRatingMenuClick(object sender, EventArgs e)
        {
            OnOpenBidderPageClick(null, null);
        }
        /// <summary>
        /// オークション一覧で選択したオークションを削除する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteCurrentClick(object sender, EventArgs e)
        {
            DeleteAuctions(AuctionGrid);
        }
        /// <summary>
        /// 取引完了一覧で選択したオークションを削除する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteCompletedClick(object sender, EventArgs e)
        {
            DeleteAuctions(CompletedGrid);
        }
        /// <summary>
        /// 一覧で選択したオークションのデータを削除する。
        /// </summary>
        /// <param name="dataGridView"></param>
        private void DeleteAuctions(DataGridView dataGridView)
        {
            if (dataGridView.SelectedRows.Count == 0)
            {
                MessageBox.Show("処理対象のオークションを選択してください。", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Button2 makes No the default, so pressing Enter does not delete.
            if (MessageBox.Show("選択したオークションのデータを削除しますか？", "削除の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            List<ItemSummary> list = new List<ItemSummary>();
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                // Columns are read by position: 1 as the auction id and 3 as the user id, unlike
                // SelectAuctionsFromGrid, which uses column 0 for the auction; both grids passed
                // here need this layout.
                list.Add(new ItemSummary(row.Cells[1].Value.ToString(), row.Cells[3].Value.ToString(), ListingMode, 0));
            }
            // Rows leave the grid only after DeleteItems returns true; removal goes through the
            // DataRowView behind each grid row, so DataSource must be a DataTable.
            if (list.Count > 0 && Database.DeleteItems(list) == true)
            {
                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    ((DataTable)dataGridView.DataSource).Rows.Remove(((DataRowView)row.DataBoundItem).Row);
                }
            }
            else
            {
                MessageBox.Show("オークションデータの削除に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// オークション一覧で選択したオークションを取引完了に移動する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMoveToCompletedClick(object sender, EventArgs e)
        {
            // Type 1 marks the auctions completed; OnMoveToCurrentClick passes 0 to return them to
            // the current list.
            MoveAuctionsBetweenLists(AuctionGrid, 1);
        }
        /// <summary>
        /// 取引完了一覧で選択したオークションの取引完了を取り消す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMoveToCurrentClick(object sender, EventArgs e)
        {
            MoveAuctionsBetweenLists(CompletedGrid, 0);
        }
        /// <summary>
        /// 選択したオークションを一覧間で移動する。
        /// </summary>
        /// <param name="dataGridView"></param>
        /// <param name="type"></param>
        private void MoveAuctionsBetweenLists(DataGridView dataGridView, int type = 1)
        {
            if (dataGridView.SelectedRows.Count == 0)
            {
                MessageBox.Show("処理対象のオークションを選択してください。", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            List<ItemSummary> list = new List<ItemSummary>();
            // 選択行取得
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                list.Add(new ItemSummary(row.Cells[1].Value.ToString(), row.Cells[3].Value.ToString(), ListingMode, 0));
            }
            if (list.Count > 0 && Database.SetItemCompleted(list, type) == true)
            {
                // 対象行削除
                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    ((DataTable)dataGridView.DataSource).Rows.Remove(((DataRowView)row.DataBoundItem).Row);
                }
                // After a successful move the source rows are removed, the destination grid is
                // rebuilt from stored data, and both message grids are refreshed.
                if (type == 1)
                {
                    //移動先の取引完了一覧を再表示する
                    RefreshCompleteGrid();
                }
                else
                {
                    //移動先のオークション一覧を再表示する
                    RefreshAuctionGrid(true);
                }
                RefreshNewMessageGrid();
                RefreshSentMessageGrid();
                return;
            }
            // The failure text depends on the direction given by type.
            if (type == 1)
            {
                MessageBox.Show("取引完了への移動に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("取引完了の取り消しに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
