/*
 * Shows the trades with one partner in a grid and lets the user filter them, see totals, copy them
 * to the clipboard and change their status. The constructor fills itemTable once from the database
 * and binds it to the grid. After that, the filter combo box changes which rows are visible only
 * through itemTable.DefaultView.RowFilter. Every handler reads cells by grid column Name (such as
 * "ColumnAID"), not by table column name. Status changes are written to the database first and
 * then copied into both this grid and the main form's current-listing grid. Window bounds and
 * column widths are restored in the constructor and saved on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using WelvaTix.NaviBrowser.Data;
using App.Parsing;
using Properties;

namespace AuctionCsvExport
{
    /// <summary>
    /// Owned by the MainForm passed to the constructor; it reads that form's Database, AppConfig,
    /// ListingMode, rowColors and FindCurrentRow.
    /// </summary>
    public class TradeListDialog : Form
    {
        // メインインスタンス
        private readonly MainForm mainForm;

        // データベース
        private readonly SalesDatabase database;

        // 商品リストのテーブル
        private readonly DataTable itemTable = new DataTable();

        // 取引相手のID
        private string userId = "";

        private IContainer components;

        /// <summary>
        /// The constructor replaces the designer text with the partner's role, chosen by
        /// ListingMode.
        /// </summary>
        private Label partnerLabel;

        /// <summary>
        /// Its three items, in order, map to the filters in FilterComboBox_SelectedIndexChanged.
        /// </summary>
        private ComboBox filterComboBox;

        private Label filterLabel;

        /// <summary>
        /// Columns are bound to itemTable by DataPropertyName, while the code reads cells by each
        /// column's Name.
        /// </summary>
        private DataGridView dataGridView;

        /// <summary>
        /// Shows the partner ID; clicking it opens that partner's rating page.
        /// </summary>
        private LinkLabel userIdLinkLabel;

        private StatusStrip statusStrip;

        /// <summary>
        /// Holds the text written by UpdateTotalPrice. That method leaves it empty when a subtotal
        /// cannot be read.
        /// </summary>
        private ToolStripStatusLabel statusLabel;

        private Button copyExcelButton;

        private Button copyTextButton;

        private Label hintLabel;

        private Label itemStatusLabel;

        /// <summary>
        /// Its items come from AppConfig.SellStatus. Index i is status i, which the grid shows as i
        /// + 1.
        /// </summary>
        private ComboBox itemStatusComboBox;

        private Button copyTextWithIdButton;

        /// <summary>
        /// Bound to status_label, which holds the 1-based status number.
        /// DataGridView_CellFormatting turns that number into a background colour.
        /// </summary>
        private DataGridViewTextBoxColumn columnIcon;

        /// <summary>
        /// The auction ID read from this column opens the auction page, keys the database update
        /// and finds the matching main form row.
        /// </summary>
        private DataGridViewTextBoxColumn columnAid;

        private DataGridViewTextBoxColumn columnTitle;

        private DataGridViewTextBoxColumn columnPrice;

        private DataGridViewTextBoxColumn columnQuantity;

        /// <summary>
        /// Subtotal is summed as a long for totals. Each copy line parses it as an int to format
        /// it.
        /// </summary>
        private DataGridViewTextBoxColumn columnSubtotal;

        private DataGridViewTextBoxColumn columnEndtime;

        /// <summary>
        /// Bound to the table column "completed", which is the name the RowFilter expressions use.
        /// </summary>
        private DataGridViewTextBoxColumn columnCompleted;

        private DataGridViewTextBoxColumn columnCompletedDate;

        private DataGridViewTextBoxColumn columnMemo;

        /// <summary>
        /// Builds the list for one partner. The order below matters: saved sizes are applied after
        /// the designer layout, and the filter is set only after the table is bound and filled.
        /// </summary>
        public TradeListDialog(MainForm owner, string partnerId)
        {
            // Must run first, because every control and column used below is created there.
            this.InitializeComponent();

            // ダイアログサイズ復元
            if (AppSettings2.Default.MultiBidderDialogSize.Width != 0) Bounds = AppSettings2.Default.MultiBidderDialogSize;

            // Widths are stored in grid column order by TradeListDialog_FormClosing. Only the
            // first Min(saved, current) columns are restored, so a saved list of a different
            // length still loads.
            if (AppSettings2.Default.MultiBidderGridColumnsSize != "")
            {
                // For example, a saved "30,93,346" sets the first three columns to those widths.
                // The other columns keep their designer widths.
                string[] widths = AppSettings2.Default.MultiBidderGridColumnsSize.Split(',');
                for (int i = 0; i < Math.Min(widths.Length, dataGridView.Columns.Count); ++i)
                {
                    dataGridView.Columns[i].Width = int.Parse(widths[i]);
                }
            }

            // Stored here because the handlers use the main form, the database and the partner ID
            // long after construction.
            mainForm = owner;
            database = owner.Database;
            userId = partnerId;

            userIdLinkLabel.Text = partnerId;

            // The designer adds no items, so index i lines up with SellStatus[i].
            itemStatusComboBox.Items.AddRange(mainForm.AppConfig.SellStatus.ToArray());

            // The table is bound after it is filled, so the grid maps its columns to the ones the
            // fill created (Mono's grid does not map columns added after binding).
            database.FillItemsByCustomer(itemTable, partnerId, mainForm.ListingMode);
            dataGridView.DataSource = itemTable;
            // Changing the index from -1 to 0 raises FilterComboBox_SelectedIndexChanged. That
            // applies the "completed = 0" filter and sets the first total, so the dialog opens
            // showing open trades only.
            filterComboBox.SelectedIndex = 0;

            // ListingMode 1 means the partner is the winning bidder; any other value means the
            // partner is the seller.
            partnerLabel.Text = mainForm.ListingMode == 1 ? "落札者" : "出品者";
        }

        /// <summary>
        /// The index order must match the items added in InitializeComponent: open, finished, all.
        /// The completed column holds 0 or 1.
        /// </summary>
        private void FilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // There is no default branch, so an index outside 0–2 leaves the current filter in
            // place.
            switch (filterComboBox.SelectedIndex)
            {
                case 0: // 取引中
                    // RowFilter is a DataView expression over table columns. Only rows with
                    // completed equal to 0 stay visible in the grid.
                    itemTable.DefaultView.RowFilter = "completed = 0";
                    break;
                case 1: // 完了した取引
                    itemTable.DefaultView.RowFilter = "completed = 1";
                    break;
                case 2: // すべての取引
                    // A null filter removes filtering, so every row that was filled is shown.
                    itemTable.DefaultView.RowFilter = null;
                    break;
            }

            // Rows chosen under the previous filter no longer match the view, so the selection is
            // cleared before totals are recalculated.
            dataGridView.ClearSelection();
            UpdateTotalPrice(); // 合計金額表示
        }

        /// <summary>
        /// Uses the userId field set in the constructor, so it always opens the dialog's own
        /// partner's page.
        /// </summary>
        private void UserIdLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // 相手の評価ページを開く
            Process.Start(UrlBuilder.RatingPageShareUrl(userId));
        }

        /// <summary>
        /// Both totals cover only rows visible under the current filter. For example, with
        /// subtotals 1200 (selected) and 3000, the label reads "選択中の商品の合計金額：1,200 円 / 合計金額：4,200
        /// 円".
        /// </summary>
        private void UpdateTotalPrice()
        {
            // If any subtotal is missing or cannot be parsed, the whole status text is cleared
            // rather than showing a partial sum.
            try
            {
                long total = 0, selectedTotal = 0;
                // Rows holds only the rows that pass the current RowFilter, so hidden trades are
                // left out of both sums.
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // An empty or null subtotal makes Parse or ToString throw. The catch below
                    // then clears the status label.
                    total += long.Parse(row.Cells["ColumnSubtotal"].Value.ToString());
                    if (row.Selected) selectedTotal += long.Parse(row.Cells["ColumnSubtotal"].Value.ToString());
                }

                string selectedText = "";
                // The selected part is shown only when the selected sum is above zero. A selection
                // whose rows all cost 0 therefore looks the same as no selection.
                if (selectedTotal > 0) selectedText = "選択中の商品の合計金額：" + selectedTotal.ToString("#,0 円") + " / ";
                statusLabel.Text = selectedText + "合計金額：" + total.ToString("#,0 円");
            }
            catch { statusLabel.Text = ""; }
        }

        /// <summary>
        /// The page opened is the first selected row's page, which need not be the cell that was
        /// clicked.
        /// </summary>
        private void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // With no selected row there is nothing to open.
            if (dataGridView.SelectedRows.Count == 0) return;
            // オークションページを開く
            Process.Start(UrlBuilder.AuctionPageShareUrl(dataGridView.SelectedRows[0].Cells["ColumnAID"].Value.ToString()));
        }

        /// <summary>
        /// Copies tab-separated rows that paste into separate spreadsheet cells. If rows are
        /// selected, only those are copied; otherwise every visible row is.
        /// </summary>
        private void CopyExcelButton_Click(object sender, EventArgs e)
        {
            // With no visible rows, the clipboard is left unchanged and no message is shown.
            if (dataGridView.Rows.Count == 0) return;

            StringBuilder text = new StringBuilder();
            long total = 0;
            int number = 0;
            // The header's six tab-separated fields line up with the six fields of each row line
            // below.
            text.AppendLine("No.\tオークションID\tタイトル\t落札価格\t数量\t小計");

            // The loop walks Rows and checks Selected, so the output keeps the grid's display
            // order. SelectedRows is not ordered by row position.
            if (dataGridView.SelectedRows.Count > 0)
            {
                // 選択行のみ
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    if (!row.Selected) continue;

                    // Example: ID X, title T, price 1200, quantity 2, subtotal 2400 gives
                    // "1\tX\tT\t1,200\t2\t2,400". The number counts only copied rows.
                    text.AppendLine((++number).ToString() + "\t" + row.Cells["ColumnAID"].Value.ToString() + "\t" + row.Cells["ColumnTitle"].Value.ToString() + "\t" + int.Parse(row.Cells["ColumnPrice"].Value.ToString()).ToString("#,0") + "\t" + row.Cells["ColumnQuantity"].Value.ToString() + "\t" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0"));
                    // The total is taken from the same subtotal cells that were written out, so it
                    // always matches the copied lines.
                    total += long.Parse(row.Cells["ColumnSubtotal"].Value.ToString());
                }
            }
            else
            {
                // 全行
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // Same line format as the selected-rows branch, numbered over every visible
                    // row.
                    text.AppendLine((++number).ToString() + "\t" + row.Cells["ColumnAID"].Value.ToString() + "\t" + row.Cells["ColumnTitle"].Value.ToString() + "\t" + int.Parse(row.Cells["ColumnPrice"].Value.ToString()).ToString("#,0") + "\t" + row.Cells["ColumnQuantity"].Value.ToString() + "\t" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0"));
                    total += long.Parse(row.Cells["ColumnSubtotal"].Value.ToString());
                }
            }

            // The four leading tabs place the label under the quantity column and the total under
            // the subtotal column.
            text.AppendLine("\t\t\t\t合計金額\t" + total.ToString("#,0"));
            // The text is never empty here, because the header and total lines are always
            // appended. The clipboard contents are replaced.
            Clipboard.SetText(text.ToString());

            // メッセージダイアログ表示
            if (mainForm.AppConfig.ClipboardDialog) MessageBox.Show("クリップボードにコピーしました。\r\nExcel等に貼り付けてご利用ください。\r\n\r\n※このメッセージはオプション設定で非表示にできます。");
        }

        private void TradeListDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so Escape reaches the form even when the
            // grid has focus.
            if (e.KeyCode == Keys.Escape) Close();
        }

        /// <summary>
        /// Copies a numbered plain-text list. As with the Excel copy, it uses the selected rows if
        /// there are any, otherwise every visible row.
        /// </summary>
        private void CopyTextButton_Click(object sender, EventArgs e)
        {
            // An empty view copies nothing and shows no message.
            if (dataGridView.Rows.Count == 0) return;

            StringBuilder text = new StringBuilder();
            long total = 0;
            int number = 0;

            if (dataGridView.SelectedRows.Count > 0)
            {
                // 選択行のみ
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    if (!row.Selected) continue;

                    if (row.Cells["ColumnQuantity"].Value.ToString() != "1")
                        text.AppendLine("(" + (++number).ToString() + ") " + row.Cells["ColumnTitle"].Value.ToString() + "　" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0円") + " [" + int.Parse(row.Cells["ColumnPrice"].Value.ToString()).ToString("#,0円×") + row.Cells["ColumnQuantity"].Value.ToString() + "]");
                    else
                        text.AppendLine("(" + (++number).ToString() + ") " + row.Cells["ColumnTitle"].Value.ToString() + "　" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0円"));

                    total += long.Parse(row.Cells["ColumnSubtotal"].Value.ToString());
                }
            }
            else
            {
                // 全行
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    if (row.Cells["ColumnQuantity"].Value.ToString() != "1")
                        text.AppendLine("(" + (++number).ToString() + ") " + row.Cells["ColumnTitle"].Value.ToString() + "　" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0円") + " [" + int.Parse(row.Cells["ColumnPrice"].Value.ToString()).ToString("#,0円×") + row.Cells["ColumnQuantity"].Value.ToString() + "]");
                    else
                        text.AppendLine("(" + (++number).ToString() + ") " + row.Cells["ColumnTitle"].Value.ToString() + "　" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0円"));

                    total += long.Parse(row.Cells["ColumnSubtotal"].Value.ToString());
                }
            }

            // Example: subtotals 1500 and 800 end the text with "合計金額：2,300円".
            text.AppendLine("合計金額：" + total.ToString("#,0円"));
            Clipboard.SetText(text.ToString());

            // メッセージダイアログ表示
            if (mainForm.AppConfig.ClipboardDialog) MessageBox.Show("クリップボードにコピーしました。\r\n貼り付けてご利用ください。\r\n\r\n※このメッセージはオプション設定で非表示にできます。");
        }

        /// <summary>
        /// Every row starts out selected, so the copy buttons and the selected total apply to all
        /// visible rows until the user narrows the choice.
        /// </summary>
        private void TradeListDialog_Load(object sender, EventArgs e)
        {
            // SelectAll raises SelectionChanged, which runs UpdateTotalPrice. The status bar then
            // shows the selected total next to the full total.
            dataGridView.SelectAll();
        }

        private void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // A completed date in 1970 marks a trade with no completion date set, and is shown as
            // "（未設定）" instead.
            if (dataGridView.Columns[e.ColumnIndex].Name == "ColumnCompletedDate" && e.Value != null)
            {
                // The unboxing cast requires completed_date to hold a DateTime. Other years are
                // left for the column's "yy年MM月dd日(ddd)" format.
                if (((DateTime)e.Value).Year == 1970)
                    e.Value = "（未設定）";
                return;
            }

            // The status value is 1-based. After subtracting 1 it indexes the main form's
            // rowColors, and the modulo wraps values beyond the palette. The selection colours
            // copy the status colour so it stays visible on selected rows.
            if (dataGridView.Columns[e.ColumnIndex].Name == "ColumnIcon" && e.Value != null)
            {
                // Example: a value of "3" gives index 2. With a four-colour palette, "6" gives 5 %
                // 4 = 1.
                var colorIndex = int.Parse(e.Value.ToString()) - 1;
                e.Value = e.Value.ToString();
                e.CellStyle.BackColor = mainForm.rowColors[colorIndex % mainForm.rowColors.Length];
                // Without these two lines the grid's default selection colours would hide the
                // status colour on the selected rows that Load starts with.
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = Color.Black;
                return;
            }

            // The completed column holds "1" for finished trades; every other value is shown as an
            // open trade.
            if (dataGridView.Columns[e.ColumnIndex].Name == "ColumnCompleted")
            {
                // Replaces only the displayed text. The filter and all handlers still compare the
                // underlying "1" value.
                e.Value = e.Value.ToString() == "1" ? "取引完了" : "取引中";
            }
        }

        /// <summary>
        /// Also runs when the filter clears the selection and when Load selects all rows, keeping
        /// the totals current.
        /// </summary>
        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // With a single row selected, the combo box shows that row's status. Setting the index
            // raises ItemStatusComboBox_SelectedIndexChanged, but that row already has the status,
            // so it is not added to the update list.
            if (dataGridView.SelectedRows.Count == 1)
                itemStatusComboBox.SelectedIndex = int.Parse(dataGridView.SelectedRows[0].Cells["ColumnIcon"].Value.ToString()) - 1;

            UpdateTotalPrice(); // 合計金額表示
        }

        /// <summary>
        /// Applies the chosen status to every selected open trade. The combo box index is the
        /// 0-based status; the grid stores status + 1.
        /// </summary>
        private void ItemStatusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected there is nothing to update, so a combo change only moves the
            // displayed status.
            if (dataGridView.SelectedRows.Count == 0) return;

            List<ItemSummary> items = new List<ItemSummary>();

            // The 0-based index is what goes to the database; the grid compares and stores status
            // + 1.
            int status = itemStatusComboBox.SelectedIndex;

            // Builds the update list first so the database is written once for all qualifying rows
            // before any grid cell changes.
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                // 「取引完了」はスルー
                if (row.Cells["ColumnCompleted"].Value.ToString() == "1") continue;
                // 状態が同じならスルー
                if (row.Cells["ColumnIcon"].Value.ToString() == (status + 1).ToString()) continue;

                // 記録の準備
                items.Add(new ItemSummary(row.Cells["ColumnAID"].Value.ToString(), userId, mainForm.ListingMode, 0));
            }

            // DBに書き込み
            if (database.SetItemStatus(items, status) == false) return;

            // DataGridViewに反映
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                // 「取引完了」はスルー
                if (row.Cells["ColumnCompleted"].Value.ToString() == "1") continue;

                // Finished trades are skipped here as well, matching the rows sent to the
                // database.
                if (row.Cells["ColumnIcon"].Value.ToString() != (status + 1).ToString())
                    row.Cells["ColumnIcon"].Value = (status + 1).ToString();

                // 「現在出品中」でも状態を変更する
                DataGridViewRow currentRow = mainForm.FindCurrentRow(row.Cells["ColumnAID"].Value.ToString(), userId);
                // The same item may also appear in the main form's current listing grid; that
                // row's status icon is updated to match.
                if (currentRow != null)
                    if (currentRow.Cells["currentColumnIcon"].Value.ToString() != (status + 1).ToString())
                        currentRow.Cells["currentColumnIcon"].Value = (status + 1).ToString();
            }
        }

        /// <summary>
        /// Like CopyTextButton_Click, but each line starts with the auction ID in brackets instead
        /// of a running number.
        /// </summary>
        private void CopyTextWithIdButton_Click(object sender, EventArgs e)
        {
            // An empty view copies nothing and shows no message.
            if (dataGridView.Rows.Count == 0) return;

            StringBuilder text = new StringBuilder();
            long total = 0;

            // Uses the selected rows if any exist, otherwise every visible row. In both cases the
            // grid's display order is kept.
            if (dataGridView.SelectedRows.Count > 0)
            {
                // 選択行のみ
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    if (!row.Selected) continue;

                    if (row.Cells["ColumnQuantity"].Value.ToString() != "1")
                        text.AppendLine("[" + row.Cells["ColumnAID"].Value.ToString() + "] " + row.Cells["ColumnTitle"].Value.ToString() + "　" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0円") + " [" + int.Parse(row.Cells["ColumnPrice"].Value.ToString()).ToString("#,0円×") + row.Cells["ColumnQuantity"].Value.ToString() + "]");
                    else
                        text.AppendLine("[" + row.Cells["ColumnAID"].Value.ToString() + "] " + row.Cells["ColumnTitle"].Value.ToString() + "　" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0円"));

                    total += long.Parse(row.Cells["ColumnSubtotal"].Value.ToString());
                }
            }
            else
            {
                // 全行
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    if (row.Cells["ColumnQuantity"].Value.ToString() != "1")
                        text.AppendLine("[" + row.Cells["ColumnAID"].Value.ToString() + "] " + row.Cells["ColumnTitle"].Value.ToString() + "　" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0円") + " [" + int.Parse(row.Cells["ColumnPrice"].Value.ToString()).ToString("#,0円×") + row.Cells["ColumnQuantity"].Value.ToString() + "]");
                    else
                        text.AppendLine("[" + row.Cells["ColumnAID"].Value.ToString() + "] " + row.Cells["ColumnTitle"].Value.ToString() + "　" + int.Parse(row.Cells["ColumnSubtotal"].Value.ToString()).ToString("#,0円"));

                    total += long.Parse(row.Cells["ColumnSubtotal"].Value.ToString());
                }
            }

            // Same total line as CopyTextButton_Click, summed from the copied rows only.
            text.AppendLine("合計金額：" + total.ToString("#,0円"));
            Clipboard.SetText(text.ToString());

            // メッセージダイアログ表示
            if (mainForm.AppConfig.ClipboardDialog) MessageBox.Show("クリップボードにコピーしました。\r\n貼り付けてご利用ください。\r\n\r\n※このメッセージはオプション設定で非表示にできます。");
        }

        /// <summary>
        /// A minimized window's bounds are not worth keeping, so nothing is saved in that state,
        /// including the column widths.
        /// </summary>
        private void TradeListDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing while minimized keeps whatever bounds and widths were saved before.
            if (WindowState == FormWindowState.Minimized) return;

            // 座標とサイズを記録
            AppSettings2.Default.MultiBidderDialogSize = Bounds;
            // When maximized, RestoreBounds holds the normal-window size. Saving that means the
            // dialog reopens at a normal size.
            if (WindowState != FormWindowState.Normal) AppSettings2.Default.MultiBidderDialogSize = RestoreBounds;

            // カラム幅を記録
            List<string> widths = new List<string>();
            // Widths are saved by column index, the same order the constructor reads back. With
            // designer widths this gives "30,93,346,79,54,79,150,79,120,101".
            for (int i = 0; i < dataGridView.Columns.Count; ++i) widths.Add(dataGridView.Columns[i].Width.ToString());
            AppSettings2.Default.MultiBidderGridColumnsSize = string.Join(",", widths.ToArray());
        }

        /// <summary>
        /// Disposes the designer container when it exists; base.Dispose then releases the form and
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, grid columns and event wiring. Column order here sets the index
        /// used for saved widths. Column Name values are the keys the handlers use, so renaming one
        /// breaks those cell lookups.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle iconCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle priceCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle quantityCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle subtotalCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle endtimeCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle completedCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle completedDateCellStyle = new DataGridViewCellStyle();
            partnerLabel = new Label();
            filterComboBox = new ComboBox();
            filterLabel = new Label();
            dataGridView = new DataGridView();
            userIdLinkLabel = new LinkLabel();
            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            copyExcelButton = new Button();
            copyTextButton = new Button();
            hintLabel = new Label();
            itemStatusLabel = new Label();
            itemStatusComboBox = new ComboBox();
            copyTextWithIdButton = new Button();
            columnIcon = new DataGridViewTextBoxColumn();
            columnAid = new DataGridViewTextBoxColumn();
            columnTitle = new DataGridViewTextBoxColumn();
            columnPrice = new DataGridViewTextBoxColumn();
            columnQuantity = new DataGridViewTextBoxColumn();
            columnSubtotal = new DataGridViewTextBoxColumn();
            columnEndtime = new DataGridViewTextBoxColumn();
            columnCompleted = new DataGridViewTextBoxColumn();
            columnCompletedDate = new DataGridViewTextBoxColumn();
            columnMemo = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(dataGridView)).BeginInit();
            statusStrip.SuspendLayout();
            SuspendLayout();
            partnerLabel.BackColor = SystemColors.Control;
            partnerLabel.BorderStyle = BorderStyle.Fixed3D;
            partnerLabel.Location = new Point(12, 10);
            partnerLabel.Name = "label1";
            partnerLabel.Size = new Size(89, 22);
            partnerLabel.TabIndex = 2;
            partnerLabel.Text = "取引相手";
            partnerLabel.TextAlign = ContentAlignment.MiddleCenter;
            filterComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            filterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            filterComboBox.FormattingEnabled = true;
            filterComboBox.Items.AddRange(new object[] { "取引中", "完了した取引", "すべての取引" });
            filterComboBox.Location = new Point(535, 12);
            filterComboBox.Name = "filter";
            filterComboBox.Size = new Size(117, 20);
            filterComboBox.TabIndex = 0;
            filterComboBox.SelectedIndexChanged += new EventHandler(FilterComboBox_SelectedIndexChanged);
            filterLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            filterLabel.AutoSize = true;
            filterLabel.Location = new Point(491, 15);
            filterLabel.Name = "label3";
            filterLabel.Size = new Size(38, 12);
            filterLabel.TabIndex = 5;
            filterLabel.Text = "フィルタ";
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = Color.FromArgb(249, 252, 255);
            dataGridView.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView.BackgroundColor = SystemColors.ControlLightLight;
            dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridView.ColumnHeadersHeight = 20;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                columnIcon,
                columnAid,
                columnTitle,
                columnPrice,
                columnQuantity,
                columnSubtotal,
                columnEndtime,
                columnCompleted,
                columnCompletedDate,
                columnMemo });
            dataGridView.Location = new Point(12, 40);
            dataGridView.Name = "dataGridView";
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersVisible = false;
            rowStyle.Padding = new Padding(5, 0, 5, 0);
            dataGridView.RowsDefaultCellStyle = rowStyle;
            dataGridView.RowTemplate.Height = 21;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.Size = new Size(866, 276);
            dataGridView.StandardTab = true;
            dataGridView.TabIndex = 1;
            dataGridView.CellDoubleClick += new DataGridViewCellEventHandler(DataGridView_CellDoubleClick);
            dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(DataGridView_CellFormatting);
            dataGridView.SelectionChanged += new EventHandler(DataGridView_SelectionChanged);
            userIdLinkLabel.AutoSize = true;
            userIdLinkLabel.Location = new Point(107, 15);
            userIdLinkLabel.Name = "linkYID";
            userIdLinkLabel.Size = new Size(20, 12);
            userIdLinkLabel.TabIndex = 6;
            userIdLinkLabel.TabStop = true;
            userIdLinkLabel.Text = "yid";
            userIdLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(UserIdLinkLabel_LinkClicked);
            statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel });
            statusStrip.Location = new Point(0, 351);
            statusStrip.Name = "statusStrip1";
            statusStrip.Size = new Size(890, 22);
            statusStrip.TabIndex = 8;
            statusStrip.Text = "statusStrip1";
            statusLabel.Name = "toolStripStatusLabel1";
            statusLabel.Size = new Size(875, 17);
            statusLabel.Spring = true;
            statusLabel.TextAlign = ContentAlignment.MiddleRight;
            copyExcelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            copyExcelButton.Location = new Point(749, 322);
            copyExcelButton.Name = "copyButton";
            copyExcelButton.Size = new Size(129, 23);
            copyExcelButton.TabIndex = 4;
            copyExcelButton.Text = "Excel形式でコピー";
            copyExcelButton.UseVisualStyleBackColor = true;
            copyExcelButton.Click += new EventHandler(CopyExcelButton_Click);
            copyTextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            copyTextButton.Location = new Point(572, 322);
            copyTextButton.Name = "copyTextButton";
            copyTextButton.Size = new Size(71, 23);
            copyTextButton.TabIndex = 2;
            copyTextButton.Text = "コピー";
            copyTextButton.UseVisualStyleBackColor = true;
            copyTextButton.Click += new EventHandler(CopyTextButton_Click);
            hintLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            hintLabel.AutoSize = true;
            hintLabel.Location = new Point(20, 327);
            hintLabel.Name = "label2";
            hintLabel.Size = new Size(312, 12);
            hintLabel.TabIndex = 9;
            hintLabel.Text = "オークションを選択すると選択したオークションだけをコピーできます。";
            itemStatusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            itemStatusLabel.AutoSize = true;
            itemStatusLabel.Location = new Point(658, 15);
            itemStatusLabel.Name = "label4";
            itemStatusLabel.Size = new Size(53, 12);
            itemStatusLabel.TabIndex = 11;
            itemStatusLabel.Text = "取引状況";
            itemStatusComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            itemStatusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            itemStatusComboBox.FormattingEnabled = true;
            itemStatusComboBox.Location = new Point(718, 12);
            itemStatusComboBox.Name = "itemStatus";
            itemStatusComboBox.Size = new Size(160, 20);
            itemStatusComboBox.TabIndex = 5;
            itemStatusComboBox.SelectedIndexChanged += new EventHandler(ItemStatusComboBox_SelectedIndexChanged);
            copyTextWithIdButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            copyTextWithIdButton.Location = new Point(649, 322);
            copyTextWithIdButton.Name = "copyTextButton2";
            copyTextWithIdButton.Size = new Size(94, 23);
            copyTextWithIdButton.TabIndex = 3;
            copyTextWithIdButton.Text = "コピー(ID付き)";
            copyTextWithIdButton.UseVisualStyleBackColor = true;
            copyTextWithIdButton.Click += new EventHandler(CopyTextWithIdButton_Click);
            columnIcon.DataPropertyName = "status_label";
            iconCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnIcon.DefaultCellStyle = iconCellStyle;
            columnIcon.HeaderText = "";
            columnIcon.Name = "ColumnIcon";
            columnIcon.ReadOnly = true;
            columnIcon.Width = 30;
            columnAid.DataPropertyName = "aid";
            columnAid.HeaderText = "オークションID";
            columnAid.Name = "ColumnAID";
            columnAid.ReadOnly = true;
            columnAid.Width = 93;
            columnTitle.DataPropertyName = "title";
            columnTitle.HeaderText = "オークションタイトル";
            columnTitle.Name = "ColumnTitle";
            columnTitle.ReadOnly = true;
            columnTitle.Width = 346;
            columnPrice.DataPropertyName = "price";
            priceCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            priceCellStyle.Format = "#,0 円";
            columnPrice.DefaultCellStyle = priceCellStyle;
            columnPrice.HeaderText = "落札価格";
            columnPrice.Name = "ColumnPrice";
            columnPrice.ReadOnly = true;
            columnPrice.Width = 79;
            columnQuantity.DataPropertyName = "quantity";
            quantityCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnQuantity.DefaultCellStyle = quantityCellStyle;
            columnQuantity.HeaderText = "数量";
            columnQuantity.Name = "ColumnQuantity";
            columnQuantity.ReadOnly = true;
            columnQuantity.Width = 54;
            columnSubtotal.DataPropertyName = "subtotal";
            subtotalCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            subtotalCellStyle.Format = "#,0 円";
            columnSubtotal.DefaultCellStyle = subtotalCellStyle;
            columnSubtotal.HeaderText = "小計";
            columnSubtotal.Name = "ColumnSubtotal";
            columnSubtotal.ReadOnly = true;
            columnSubtotal.Width = 79;
            columnEndtime.DataPropertyName = "endtime";
            endtimeCellStyle.Format = "MM月dd日(ddd) HH時mm分";
            columnEndtime.DefaultCellStyle = endtimeCellStyle;
            columnEndtime.HeaderText = "終了日時";
            columnEndtime.Name = "ColumnEndtime";
            columnEndtime.ReadOnly = true;
            columnEndtime.Width = 150;
            columnCompleted.DataPropertyName = "completed";
            completedCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnCompleted.DefaultCellStyle = completedCellStyle;
            columnCompleted.HeaderText = "状態";
            columnCompleted.Name = "ColumnCompleted";
            columnCompleted.ReadOnly = true;
            columnCompleted.Width = 79;
            columnCompletedDate.DataPropertyName = "completed_date";
            completedDateCellStyle.Format = "yy年MM月dd日(ddd)";
            columnCompletedDate.DefaultCellStyle = completedDateCellStyle;
            columnCompletedDate.HeaderText = "取引完了日";
            columnCompletedDate.Name = "ColumnCompletedDate";
            columnCompletedDate.ReadOnly = true;
            columnCompletedDate.Width = 120;
            columnMemo.DataPropertyName = "memo";
            columnMemo.HeaderText = "取引メモ";
            columnMemo.Name = "ColumnMemo";
            columnMemo.ReadOnly = true;
            columnMemo.Width = 101;
            AutoScaleMode = AutoScaleMode.Inherit;
            ClientSize = new Size(890, 373);
            Controls.Add(itemStatusLabel);
            Controls.Add(itemStatusComboBox);
            Controls.Add(hintLabel);
            Controls.Add(copyTextWithIdButton);
            Controls.Add(copyTextButton);
            Controls.Add(copyExcelButton);
            Controls.Add(statusStrip);
            Controls.Add(userIdLinkLabel);
            Controls.Add(dataGridView);
            Controls.Add(filterLabel);
            Controls.Add(filterComboBox);
            Controls.Add(partnerLabel);
            KeyPreview = true;
            Name = "MultiBidderDialog";
            ShowInTaskbar = false;
            Text = "取引商品一覧";
            FormClosing += new FormClosingEventHandler(TradeListDialog_FormClosing);
            Load += new EventHandler(TradeListDialog_Load);
            KeyDown += new KeyEventHandler(TradeListDialog_KeyDown);
            ((ISupportInitialize)(dataGridView)).EndInit();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
