/*
 * Handles the main window's menu and button commands. It fills the buyer or seller contact fields
 * from the open message using the configured tags, and opens web pages or subforms for the auction
 * and user IDs in AuctionIdBox and UserIdBox. It keeps OrderInfo in step with the shipping and
 * payment combos, raising isDirty and enabling SaveButton. It saves window layout, column widths
 * and sort orders on close, and writes the selected trade rows to a Shift_JIS CSV by reading each
 * row's stored detail from Database. Both the close handler and the export call SaveItemDetails
 * first, so the input panel's edits are stored before anything else runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using WelvaTix.NaviBrowser.Data;
using Properties;
using Formatting;
using App.Parsing;

namespace AuctionCsvExport
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Looks for each configured tag in naviMessage and takes the rest of that line as the
        /// field value. The eight values then go straight into the input boxes, or into a separate
        /// AutoInputForm, depending on AppConfig.AutoInputTransfer.
        /// </summary>
        private void OnAutoInputClick(object sender, EventArgs e)
        {
            // An empty message has nothing to parse, so no field or form is touched.
            if (this.naviMessage.Text == "")
            {
                return;
            }
            // The eight field slots are, in order: name, zip code, address, phone, mail and
            // custom 1 to 3. AutoInputTag must have at least eight entries.
            string[] fields = new string[8];
            for (int i = 0; i < 8; i++)
            {
                fields[i] = "";
                // The plain Contains test skips the regex for tags that are absent. Only the first
                // line holding the tag is used, because Regex.Match returns the first hit.
                if (this.naviMessage.Text.Contains(this.AppConfig.AutoInputTag[i]))
                {
                    // The tag is escaped so its characters match literally. With Multiline, $ ends
                    // the lazy DATA group at the end of the tag's own line, not at the end of the
                    // whole message.
                    Match match = Regex.Match(this.naviMessage.Text, this.EscapeRegexText(this.AppConfig.AutoInputTag[i]) + "(?<DATA>.+?)$", RegexOptions.Multiline | RegexOptions.Compiled);
                    if (match.Success)
                    {
                        // Full-width spaces become ASCII spaces before Trim, so padding of either
                        // width is removed. Trim also drops a trailing carriage return that the
                        // regex leaves in the value when lines end in CRLF.
                        fields[i] = match.Groups["DATA"].Value.Replace("　", " ").Trim();
                    }
                }
            }
            //     郵便番号の整形
            if (fields[1] != "")
            {
                // The zip code is passed through NormalizeDigits before the length test below, so
                // that test sees the normalized text.
                fields[1] = JapaneseText.NormalizeDigits(fields[1]);
            }
            // Only a value of exactly seven characters gets the hyphen: "1234567" becomes
            // "123-4567". Any other length, including empty, is kept as it is.
            if (fields[1].Length == 7)
            {
                fields[1] = fields[1].Substring(0, 3) + "-" + fields[1].Substring(3, 4);
            }

            if (fields[2] != "")
            {
                // Only a non-empty address goes through NormalizeAddress. An empty slot stays ""
                // so the transfer step below skips it.
                fields[2] = JapaneseText.NormalizeAddress(fields[2]);
            }

            //     電話番号の整形
            if (fields[3] != "")
            {
                // The phone number goes through the same FormatPhoneNumber that the contact copy
                // and the CSV export use.
                fields[3] = JapaneseText.FormatPhoneNumber(fields[3]);
            }
            // In direct-transfer mode only non-empty values overwrite a box. A box whose tag was
            // not found keeps its current text.
            if (this.AppConfig.AutoInputTransfer)
            {
                if (fields[0] != "")
                {
                    this.NameBox.Text = fields[0];
                }
                if (fields[1] != "")
                {
                    this.ZipCodeBox.Text = fields[1];
                }
                if (fields[2] != "")
                {
                    this.AddressBox.Text = fields[2];
                }
                if (fields[3] != "")
                {
                    this.PhoneBox.Text = fields[3];
                }
                if (fields[4] != "")
                {
                    this.MailBox.Text = fields[4];
                }
                if (fields[5] != "")
                {
                    this.Custom1Box.Text = fields[5];
                }
                if (fields[6] != "")
                {
                    this.Custom2Box.Text = fields[6];
                }
                if (fields[7] != "")
                {
                    this.Custom3Box.Text = fields[7];
                    return;
                }
            }
            else
            {
                // Otherwise the parsed array goes unchanged to AutoInputForm, which is shown
                // modeless with this form as its owner argument.
                new AutoInputForm(this, fields).Show();
            }
        }

        /// <summary>
        /// Puts a backslash before each regex metacharacter in a tag so Regex.Match treats the tag
        /// as literal text. For example, "a.b" becomes "a\.b".
        /// </summary>
        private string EscapeRegexText(string text)
        {
            // Backslash must be escaped first. If it came later, the backslashes added by the
            // other replacements would be doubled again.
            text = text.Replace("\\", "\\\\");
            text = text.Replace("*", "\\*");
            text = text.Replace("+", "\\+");
            text = text.Replace(".", "\\.");
            text = text.Replace("?", "\\?");
            text = text.Replace("{", "\\{");
            text = text.Replace("}", "\\}");
            text = text.Replace("(", "\\(");
            text = text.Replace(")", "\\)");
            text = text.Replace("[", "\\[");
            text = text.Replace("]", "\\]");
            text = text.Replace("^", "\\^");
            text = text.Replace("$", "\\$");
            text = text.Replace("-", "\\-");
            text = text.Replace("|", "\\|");
            return text;
        }

        /// <summary>
        /// With no zip code, the search page opens bare. Otherwise the box text is added as the zip
        /// query parameter, exactly as typed.
        /// </summary>
        private void OnZipCodeSearchClick(object sender, EventArgs e)
        {
            if (this.ZipCodeBox.Text == "")
            {
                Process.Start(ZipCodeSearchUrl);
                return;
            }
            Process.Start(ZipCodeSearchUrl + "?zip=" + this.ZipCodeBox.Text);
        }

        /// <summary>
        /// The rating form needs both an auction ID and a user ID. It also refuses to open while
        /// SkipRatingCheck is ticked, and shows a message box for each case.
        /// </summary>
        private void OnRatingClick(object sender, EventArgs e)
        {
            if (this.AuctionIdBox.Text == "" || this.UserIdBox.Text == "")
            {
                MessageBox.Show("評価を入力するオークションを選択してください。");
                return;
            }
            if (this.SkipRatingCheck.Checked)
            {
                MessageBox.Show("評価不要のチェックが有効なため評価フォームを開けません。");
                return;
            }
            // The feedback URL is built from both IDs and passed to a modeless RatingForm that
            // gets this form as well.
            new RatingForm(this, UrlBuilder.FeedbackUrl(this.AuctionIdBox.Text, this.UserIdBox.Text)).Show();
        }

        /// <summary>
        /// Both IDs must be present, although only the auction ID goes into the resubmit URL.
        /// </summary>
        private void OnRelistClick(object sender, EventArgs e)
        {
            if (this.AuctionIdBox.Text == "" || this.UserIdBox.Text == "")
            {
                MessageBox.Show("再出品するオークションを選択してください。");
                return;
            }
            new RelistForm(UrlBuilder.ResubmitUrl(this.AuctionIdBox.Text)).Show();
        }

        /// <summary>
        /// These two handlers do nothing when their ID box is empty. Otherwise they open the share
        /// URL for that auction or user.
        /// </summary>
        private void OnOpenAuctionClick(object sender, EventArgs e)
        {
            if (this.AuctionIdBox.Text == "")
            {
                return;
            }
            Process.Start(UrlBuilder.AuctionPageShareUrl(this.AuctionIdBox.Text));
        }

        private void OnOpenBidderPageClick(object sender, EventArgs e)
        {
            if (this.UserIdBox.Text == "")
            {
                return;
            }
            Process.Start(UrlBuilder.RatingPageShareUrl(this.UserIdBox.Text));
        }

        /// <summary>
        /// This handler and the ones after it open fixed account pages from UrlBuilder, so they
        /// need no auction or user to be selected.
        /// </summary>
        private void OnMyStatusClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.UserStatusUrl);
        }

        private void OnWatchListClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.WatchlistUrl);
        }

        private void OnSellingClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.OpenSellingUrl);
        }

        private void OnWonClosedClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.ClosedSoldUrl);
        }

        private void OnUnwonClosedClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.ClosedUnsoldUrl);
        }

        private void OnBiddingClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.OpenBiddingUrl);
        }

        private void OnWonClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.ClosedWonUrl);
        }

        private void OnPaymentDetailsClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.PaymentDetailsUrl);
        }

        private void OnBillingDetailsClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.BillingDetailsUrl);
        }

        private void OnWalletClick(object sender, EventArgs e)
        {
            Process.Start(UrlBuilder.WalletReceiveUrl);
        }

        private void OnHomepageLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://vendor.example/?navi");
        }

        /// <summary>
        /// Shared by menu items that each keep their target in Tag. The sender must be a
        /// ToolStripMenuItem whose Tag is set, or the cast or the ToString call throws.
        /// </summary>
        private void OnTagMenuClick(object sender, EventArgs e)
        {
            Process.Start(((ToolStripMenuItem)sender).Tag.ToString());
        }

        /// <summary>
        /// Standard OK boxes with the information icon. The error and warning helpers below differ
        /// only in icon and default caption.
        /// </summary>
        internal DialogResult ShowInfoMessage(string message, string caption = "お知らせ")
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        internal DialogResult ShowErrorMessage(string message, string caption = "エラー")
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        internal DialogResult ShowWarningMessage(string message, string caption = "")
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Asks a Yes/No question. defaultButton picks which button Enter presses, and Button1
        /// (Yes) is the default.
        /// </summary>
        internal DialogResult ConfirmMessage(string message, string caption = "確認", MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
        }

        /// <summary>
        /// Runs on FormClosing. SaveItemDetails sits before the try, so its exceptions are not
        /// swallowed by the catch below.
        /// </summary>
        private void SaveSettingsOnClose(object sender, FormClosingEventArgs e)
        {
            this.SaveItemDetails();
            try
            {
                // A minimized window saves no layout at all, so the settings keep what they held
                // before.
                if (base.WindowState == FormWindowState.Minimized)
                {
                    return;
                }
                AppSettings2.Default.MainFormSize = base.Bounds;
                // When the window is maximized, RestoreBounds replaces Bounds so the saved size is
                // the normal-window size.
                if (base.WindowState != FormWindowState.Normal)
                {
                    AppSettings2.Default.MainFormSize = base.RestoreBounds;
                }
                AppSettings2.Default.MainFormState = base.WindowState;
                AppSettings2.Default.AuctionListPanelSize = this.AuctionListPanel.Size;
                AppSettings2.Default.MessageListPanelSize = this.MessageListPanel.Size;
                AppSettings2.Default.MessagePanelSize = this.MessagePanel.Size;
                AppSettings2.Default.InputPanelSize = this.InputPanel.Size;
                // Each grid's column widths are stored in column order as one comma-joined string,
                // for example "80,120,60". The list is cleared between grids so each string holds
                // only its own grid's widths.
                List<string> widths = new List<string>();
                foreach (DataGridViewColumn column in this.AuctionGrid.Columns)
                {
                    widths.Add(column.Width.ToString());
                }
                AppSettings2.Default.CurrentGridColumnsSize = string.Join(",", widths.ToArray());
                widths.Clear();
                foreach (DataGridViewColumn column in this.NewMessageGrid.Columns)
                {
                    widths.Add(column.Width.ToString());
                }
                AppSettings2.Default.NewMessageGridColumnsSize = string.Join(",", widths.ToArray());
                widths.Clear();
                foreach (DataGridViewColumn column in this.SentMessageGrid.Columns)
                {
                    widths.Add(column.Width.ToString());
                }
                AppSettings2.Default.SentMessageGridColumnsSize = string.Join(",", widths.ToArray());
                widths.Clear();
                foreach (DataGridViewColumn column in this.CompletedGrid.Columns)
                {
                    widths.Add(column.Width.ToString());
                }
                AppSettings2.Default.CompleteGridColumnsSize = string.Join(",", widths.ToArray());
                // Sort strings are read from the four tables only when Database is set.
                if (this.Database != null)
                {
                    AppSettings2.Default.SortCurrentItem = this.CurrentItemsTable.DefaultView.Sort;
                    AppSettings2.Default.SortCompletedItem = this.CompletedItemsTable.DefaultView.Sort;
                    AppSettings2.Default.SortNewMessage = this.NewMessagesTable.DefaultView.Sort;
                    AppSettings2.Default.SortSentMessage = this.SentMessagesTable.DefaultView.Sort;
                }
                // Any exception thrown earlier in the try skips this Save, and nothing from this
                // block is stored.
                AppSettings2.Default.Save();
            }
            catch (Exception)
            {
            }
        }

        private void OnOpenDataFolderClick(object sender, EventArgs e)
        {
            Process.Start(this.DataFolder);
        }

        private void OnOptionsClick(object sender, EventArgs e)
        {
            // ShowDialog does not dispose the form when it closes, so Dispose is called once the
            // dialog returns.
            ConfigForm configForm = new ConfigForm(this);
            configForm.ShowDialog();
            configForm.Dispose();
        }

        private void OnContactClick(object sender, EventArgs e)
        {
            Process.Start("https://vendor.example/support/contact");
        }

        /// <summary>
        /// Stores a new shipping choice in OrderInfo and offers to replace the cost box with the
        /// method's base cost.
        /// </summary>
        private void OnShippingChanged(object sender, EventArgs e)
        {
            // Returns with no order loaded or no selected value, so changes to the combo before an
            // order is shown are ignored.
            if (this.OrderInfo == null || this.ShippingCombo.SelectedValue == null)
            {
                return;
            }
            // Comparing as strings means selecting the value OrderInfo already holds changes
            // nothing and does not mark the form dirty.
            if (this.OrderInfo.shipping.ToString() != this.ShippingCombo.SelectedValue.ToString())
            {
                // SelectedValue must parse as an int, or int.Parse throws.
                this.OrderInfo.shipping = int.Parse(this.ShippingCombo.SelectedValue.ToString());
                // Column 3 of the selected row holds the base cost that the prompt refers to. If
                // the box already shows it, there is nothing to overwrite and no prompt appears.
                if (this.ShippingCostBox.Text != ((DataRowView)this.ShippingCombo.SelectedItem)[3].ToString())
                {
                    // With ChangeShippingDialog off, the base cost overwrites the box without
                    // asking. With it on, only Yes overwrites it.
                    if (!this.AppConfig.ChangeShippingDialog || MessageBox.Show("既に送料が入力されていますが、\r\n選択した発送方法の基本送料を上書きしますか？\r\n\r\n※このメッセージはオプション設定で非表示にできます。", "送料上書きの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.ShippingCostBox.Text = ((DataRowView)this.ShippingCombo.SelectedItem)[3].ToString();
                    }
                }
                // The change counts as unsaved even when the user keeps the old cost, because
                // OrderInfo.shipping has already changed.
                this.isDirty = true;
                this.SaveButton.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors OnShippingChanged for payment: PaymentFeeBox takes column 3 of the selected row,
        /// and ChangePaymentDialog controls the prompt.
        /// </summary>
        private void OnPaymentChanged(object sender, EventArgs e)
        {
            if (this.OrderInfo == null || this.PaymentCombo.SelectedValue == null)
            {
                return;
            }
            if (this.OrderInfo.payment.ToString() != this.PaymentCombo.SelectedValue.ToString())
            {
                this.OrderInfo.payment = int.Parse(this.PaymentCombo.SelectedValue.ToString());
                if (this.PaymentFeeBox.Text != ((DataRowView)this.PaymentCombo.SelectedItem)[3].ToString())
                {
                    if (!this.AppConfig.ChangePaymentDialog || MessageBox.Show("既に手数料が入力されていますが、\r\n選択した支払方法の基本手数料を上書きしますか？\r\n\r\n※このメッセージはオプション設定で非表示にできます。", "手数料上書きの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.PaymentFeeBox.Text = ((DataRowView)this.PaymentCombo.SelectedItem)[3].ToString();
                    }
                }
                this.isDirty = true;
                this.SaveButton.Enabled = true;
            }
        }

        private void OnOpenTemplateClick(object sender, EventArgs e)
        {
            Process.Start(this.DataFolder + "\\template");
        }

        private void OnOpenAuctionMenuClick(object sender, EventArgs e)
        {
            // These menu wrappers pass null for sender and args, so the handlers they call must
            // not use either.
            this.OnOpenAuctionClick(null, null);
        }

        /// <summary>
        /// Copies a mailing label to the clipboard in the order zip code, address, name with " 様",
        /// then phone, one per line. Empty boxes are left out.
        /// </summary>
        private void OnCopyContactClick(object sender, EventArgs e)
        {
            StringBuilder contact = new StringBuilder();
            if (this.ZipCodeBox.Text != "")
            {
                contact.AppendLine(this.ZipCodeBox.Text);
            }
            if (this.AddressBox.Text != "")
            {
                contact.AppendLine(this.AddressBox.Text.Trim());
            }
            if (this.NameBox.Text != "")
            {
                contact.AppendLine(this.NameBox.Text + " 様");
            }
            if (this.PhoneBox.Text != "")
            {
                // The phone is reformatted here, not taken from the box as it stands.
                contact.AppendLine("電話：" + JapaneseText.FormatPhoneNumber(this.PhoneBox.Text));
            }
            // When every box is empty nothing is copied, and the clipboard keeps its previous
            // text.
            if (contact.Length > 0)
            {
                Clipboard.SetText(contact.ToString());
                if (this.AppConfig.ClipboardDialog)
                {
                    this.ShowInfoMessage("取引相手の連絡先をクリップボードにコピーしました。\r\n\r\n※このメッセージはオプション設定で非表示にできます。", "お知らせ");
                }
            }
        }

        private void OnManualSaveClick(object sender, EventArgs e)
        {
            this.SaveItemDetails();
        }

        /// <summary>
        /// true unlocks every load, send, search and import control. false locks them all while
        /// leaving only the listing switch usable, as the comment below says.
        /// </summary>
        private void SetControlsEnabled(bool enabled)
        {
            this.loadAllButton.Enabled = enabled;
            this.loadAuctionButton.Enabled = enabled;
            this.loadMessageButton.Enabled = enabled;
            // The listing switch is enabled opposite to everything else, so it works only while
            // the other controls are locked, and only with a database to redraw the lists from.
            this.loadStopButton.Enabled = !enabled && this.Database != null;
            this.openManualRegistrationButton.Enabled = enabled;
            this.contextMenu_RefreshMessage.Enabled = enabled;
            this.toolStripMenuItem_ShortCutF5.Enabled = enabled;
            this.toolStripMenuItem_ShortCutF6.Enabled = enabled;
            this.toolStripMenuItem_ShortCutF7.Enabled = enabled;
            this.openMultiSendFormButton.Enabled = enabled;
            this.openMultiShippingFormButton.Enabled = enabled;
            this.toolstripMenuItem_ShortCutF9.Enabled = enabled;
            this.openMultiRatingFormButton.Enabled = enabled;
            this.toolstripMenuItem_ShortCutSF9.Enabled = enabled;
            this.toolStripMenuItem_Search.Enabled = enabled;
            this.toolStripMenuItem_Analyzer.Enabled = enabled;
            this.toolStripMenuItem_Import.Enabled = enabled;
            this.toolStripMenuItem_ShortCutF10.Enabled = enabled;
            this.loadCurrentMessageButton.Enabled = enabled;
            this.toolStripMenuItem_Backup.Enabled = enabled;
        }

        private void OnUpdateAllMenuClick(object sender, EventArgs e)
        {
            this.OnUpdateAllClick(null, null);
        }

        private void OnReloadAuctionsMenuClick(object sender, EventArgs e)
        {
            this.ReloadAuctionList(null, null);
        }

        private void OnFetchAllMessagesMenuClick(object sender, EventArgs e)
        {
            this.OnFetchAllMessagesClick(null, null);
        }

        /// <summary>
        /// These four handlers select tabs 0 to 3 by position, so they depend on the order of the
        /// tabs in MainTabs.
        /// </summary>
        private void OnSelectFirstTabClick(object sender, EventArgs e)
        {
            this.MainTabs.SelectedIndex = 0;
        }

        private void OnSelectSecondTabClick(object sender, EventArgs e)
        {
            this.MainTabs.SelectedIndex = 1;
        }

        private void OnSelectThirdTabClick(object sender, EventArgs e)
        {
            this.MainTabs.SelectedIndex = 2;
        }

        private void OnSelectFourthTabClick(object sender, EventArgs e)
        {
            this.MainTabs.SelectedIndex = 3;
        }

        private void OnAutoInputMenuClick(object sender, EventArgs e)
        {
            this.OnAutoInputClick(null, null);
        }

        private void OnTradeListMenuClick(object sender, EventArgs e)
        {
            this.OnTradeListClick(null, null);
        }

        private void OnExportCsvClick(object sender, EventArgs e)
        {
            // Export runs only while the current-trades tab is shown. On any other tab this
            // handler does nothing.
            if (this.MainTabs.SelectedTab == this.currentTab)
            {
                this.ExportItemsCsv(this.AuctionGrid, "取引中");
            }
        }

        /// <summary>
        /// Saves the selected rows of a trade list as CSV: AuctionGrid for "取引中" (OnExportCsvClick)
        /// and CompletedGrid for "取引完了" (ExportCompletedCsv). listName starts the default file
        /// name and names the list in the error message.
        /// </summary>
        private void ExportItemsCsv(DataGridView grid, string listName)
        {
            // The export runs only when at least one row is selected.
            if (grid.SelectedRows.Count == 0)
            {
                this.ShowInfoMessage("CSVファイルに保存するオークションを1件以上選択してください。", "選択エラー");
                return;
            }
            try
            {
                // The default name joins listName, the listing side, the database name and a
                // timestamp. ListingMode 1 gives "出品分" and any other value gives "落札分". The time
                // uses hyphens ("HH-mm") because a colon cannot appear in a Windows file name.
                this.csvSaveDialog.FileName = string.Concat(new string[]
                {
                    listName,
                    "（",
                    (this.ListingMode == 1) ? "出品分" : "落札分",
                    "）リスト[",
                    this.Database.GetDatabaseName(),
                    " ",
                    DateTime.Now.ToString("yyyy-MM-dd HH-mm"),
                    "].csv"
                });
                // Cancelling the dialog, or confirming it with an empty name, writes nothing.
                if (this.csvSaveDialog.ShowDialog() == DialogResult.OK && this.csvSaveDialog.FileName != "")
                {
                    // Pending edits are saved first, because BuildItemsCsv reads every row back
                    // from Database rather than from the form.
                    this.SaveItemDetails();
                    // The whole CSV is built before File.WriteAllText opens the file. A parse
                    // error in BuildItemsCsv therefore leaves any existing file untouched.
                    File.WriteAllText(this.csvSaveDialog.FileName, this.BuildItemsCsv(grid), Encoding.GetEncoding("Shift_JIS"));
                    MessageBox.Show("CSVファイルに保存しました。\r\n\r\n" + this.csvSaveDialog.FileName, "CSV出力完了");
                }
            }
            catch (IOException ioException) when (ioException.Message.Contains("別のプロセスで使用されているため"))
            {
                // This checks for the Japanese system message "in use by another process", so
                // it only matches on a Japanese-language OS. Any other IOException goes to the
                // error window below.
                this.ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
            }
            catch (Exception ex)
            {
                // Every other failure, including a number parse error while building rows, is
                // shown in ExceptionForm with a message naming the list.
                ExceptionForm errorForm = new ExceptionForm(ex, listName + "オークションのCSV出力時にエラーが発生しました。");
                errorForm.ShowDialog();
                errorForm.Dispose();
            }
        }

        /// <summary>
        /// Builds the CSV text that ExportItemsCsv writes: a header line and one line per selected
        /// row of grid, in grid order.
        /// </summary>
        private string BuildItemsCsv(DataGridView grid)
        {
            // The header and each data row hold the same 28 columns in the same order. The sixth
            // header reads 落札者 when ListingMode is 1 and 出品者 otherwise, and the three custom
            // headers come from AppConfig.CustomLabel.
            StringBuilder csv = new StringBuilder();
            csv.AppendLine(string.Concat(new string[]
            {
                "\"オークションID\",\"タイトル\",\"落札価格(サイト)\",\"数量(サイト)\",\"終了日時\",\"",
                (this.ListingMode == 1) ? "落札者" : "出品者",
                "\",\"郵便番号\",\"住所\",\"氏名\",\"電話番号\",\"発送方法\",\"追跡番号\",\"商品名\",\"落札価格\",\"数量\",\"送料\",\"送料込み\",\"着払い\",\"手数料\",\"入金金額\",\"支払方法\",\"仕入単価\",\"",
                this.AppConfig.CustomLabel[0],
                "\",\"",
                this.AppConfig.CustomLabel[1],
                "\",\"",
                this.AppConfig.CustomLabel[2],
                "\",\"メールアドレス\",\"取引メモ\",\"ユーザーメモ\""
            }));
            // The loop walks Rows and tests Selected, so output follows the grid's display order.
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.Selected)
                {
                    // The values of cells 1 and 3 are the key for the detail lookup. A row whose
                    // lookup returns null is left out of the CSV without a message.
                    SQLiteDataReader reader = this.Database.GetItemDetail(row.Cells[1].Value.ToString(), row.Cells[3].Value.ToString());
                    if (reader != null)
                    {
                        // Every field is quoted and any quote inside it is doubled, so a"b is
                        // written as "a""b". Commas and line breaks then stay inside one field.
                        csv.Append("\"" + reader["aid"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["base_title"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["base_price"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["base_quantity"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["endtime"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["yid"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["zipcode"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["address"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["name"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + JapaneseText.FormatPhoneNumber(reader["tel"].ToString()).Replace("\"", "\"\"") + "\",");
                        // A stored value of "-1" means no shipping method was
                        // chosen, and it is written as "(未選択)". An ID with no
                        // matching row in ShippingMethods gives an empty cell. The
                        // method name is quote-doubled like the reader columns.
                        if (reader["shipping"].ToString() == "-1")
                        {
                            csv.Append("\"(未選択)\",");
                        }
                        else
                        {
                            string shippingName = "";
                            foreach (DataRow shippingRow in this.ShippingMethods.Rows)
                            {
                                if (reader["shipping"].ToString() == shippingRow["ID"].ToString())
                                {
                                    shippingName = shippingRow["発送方法"].ToString();
                                    break;
                                }
                            }
                            csv.Append("\"" + shippingName.Replace("\"", "\"\"") + "\",");
                        }
                        csv.Append("\"" + reader["shipcode"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["title"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["price"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["quantity"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["shipcost"].ToString().Replace("\"", "\"\"") + "\",");
                        // The two flags become text labels: "1" writes the label, and any other
                        // value writes an empty quoted field.
                        if (reader["shipfree"].ToString() == "1")
                        {
                            csv.Append("\"送料込み\",");
                        }
                        else
                        {
                            csv.Append("\"\",");
                        }
                        if (reader["shipafter"].ToString() == "1")
                        {
                            csv.Append("\"着払い\",");
                        }
                        else
                        {
                            csv.Append("\"\",");
                        }
                        csv.Append("\"" + reader["fee"].ToString().Replace("\"", "\"\"") + "\",");
                        // The 入金金額 column is price × quantity + fee, plus the shipping cost only
                        // when neither flag is "1". For example, price 1000, quantity 2, fee 300
                        // and shipcost 500 give 2800, or 2300 with 送料込み. An empty or non-numeric
                        // value makes double.Parse throw, which stops the whole export.
                        double total = double.Parse(reader["price"].ToString()) * double.Parse(reader["quantity"].ToString()) + double.Parse(reader["fee"].ToString());
                        if (reader["shipafter"].ToString() != "1" && reader["shipfree"].ToString() != "1")
                        {
                            total += double.Parse(reader["shipcost"].ToString());
                        }
                        // The total is written in the current culture's default format, so 2800
                        // appears as "2800".
                        csv.Append("\"" + total.ToString() + "\",");
                        // Payment uses the same rules as shipping: "-1" becomes "(未選択)", an
                        // unknown ID gives an empty cell, and the name comes from the 支払方法 column
                        // of PaymentMethodsTable.
                        if (reader["payment"].ToString() == "-1")
                        {
                            csv.Append("\"(未選択)\",");
                        }
                        else
                        {
                            string paymentName = "";
                            foreach (DataRow paymentRow in this.PaymentMethodsTable.Rows)
                            {
                                if (reader["payment"].ToString() == paymentRow["ID"].ToString())
                                {
                                    paymentName = paymentRow["支払方法"].ToString();
                                    break;
                                }
                            }
                            csv.Append("\"" + paymentName.Replace("\"", "\"\"") + "\",");
                        }
                        csv.Append("\"" + reader["cost"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["custom1"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["custom2"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["custom3"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["mail"].ToString().Replace("\"", "\"\"") + "\",");
                        csv.Append("\"" + reader["item_memo"].ToString().Replace("\"", "\"\"") + "\",");
                        // AppendLine ends the row after the last column, so there is no trailing
                        // comma.
                        csv.AppendLine("\"" + reader["user_memo"].ToString().Replace("\"", "\"\"") + "\"");
                        // Each reader is closed before the next row is looked up.
                        reader.Close();
                    }
                }
            }
            return csv.ToString();
        }
    }
}
