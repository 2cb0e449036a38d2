/*
 * Exports the selected auction rows from the main grid into three shipping-label CSV layouts, and
 * also holds a few small menu and text-box handlers. Each export handler first checks that
 * currentTab is the active tab and that at least one row is selected, then proposes a timestamped
 * file name. Once the save dialog is confirmed, it calls SaveItemDetails and walks the grid rows
 * in display order. For each selected row it reads the item through Database.GetItemDetail and
 * appends one CSV line. The text is written as Shift_JIS and may then be opened. A file locked by
 * another process gets a plain notice, and any other exception goes to ExceptionForm.
 */
using System;
using System.Windows.Forms;
using WelvaTix.NaviBrowser.Data;
using System.Data;
using System.IO;
using System.Text;
using Formatting;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace AuctionCsvExport
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds one line per selected item with fixed columns: an empty leading field, phone,
        /// postal code, three address fields, the name, twelve empty fields and five title fields.
        /// Every length branch below emits the same number of fields, so the column positions never
        /// shift whatever the text length.
        /// </summary>
        private void ExportSagawaCsv(object sender, EventArgs e)
        {
            // Returns silently unless currentTab is the active tab, so the shared menu command
            // does nothing while another tab is shown.
            if (this.MainTabs.SelectedTab != this.currentTab)
            {
                return;
            }
            if (this.AuctionGrid.SelectedRows.Count == 0)
            {
                ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
                return;
            }
            try
            {
                // The time uses HH-mm rather than HH:mm because a colon cannot appear in a Windows
                // file name; the name also carries the current database name.
                this.csvSaveDialog.FileName = "佐川[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + this.Database.GetDatabaseName() + "].csv";
                // A cancelled dialog or an empty file name skips the whole export, and nothing is
                // written.
                if (this.csvSaveDialog.ShowDialog() == DialogResult.OK && this.csvSaveDialog.FileName != "")
                {
                    this.SaveItemDetails();
                    StringBuilder stringBuilder = new StringBuilder();
                    // Enumerating Rows and testing Selected, rather than enumerating SelectedRows,
                    // puts the lines in the grid's display order instead of selection order.
                    foreach (DataGridViewRow dataGridViewRow in this.AuctionGrid.Rows)
                    {
                        if (dataGridViewRow.Selected)
                        {
                            // Cells 1 and 3 supply the two lookup keys. A null reader leaves that
                            // row out of the file without any message.
                            System.Data.SQLite.SQLiteDataReader auctionDataReader = this.Database.GetItemDetail(dataGridViewRow.Cells[1].Value.ToString(), dataGridViewRow.Cells[3].Value.ToString());
                            if (auctionDataReader != null)
                            {
                                String address;
                                String singleLineName;
                                String singleLineTitle;
                                // The empty leading field keeps the phone number in the second
                                // column.
                                stringBuilder.Append(",");
                                //電話番号
                                stringBuilder.Append(JapaneseText.FormatPhoneNumber(auctionDataReader["tel"].ToString()).Replace("\"", "") + ",");
                                //郵便番号
                                address = JapaneseText.NormalizeDigits(auctionDataReader["zipcode"].ToString().Replace("\"", ""));
                                // Only a bare seven-digit code gets a hyphen after the third
                                // digit: 1234567 becomes 123-4567. Any other length is written as
                                // normalised, unquoted.
                                if (address.Length == 7) address = address.Substring(0, 3) + "-" + address.Substring(3);
                                stringBuilder.Append(address + ",");
                                //住所処理
                                address = JapaneseText.ToFullWidth(auctionDataReader["address"].ToString().Replace("\r\n", "　").Trim());
                                // Always emits exactly three address fields. A 40-character
                                // address gives characters 0–15, 16–31 and 32–39. Each piece is
                                // cut first and trimmed after, so a field may hold fewer than 16
                                // characters, and everything past 32 goes into the third field.
                                if (address.Length > 32)
                                {
                                    stringBuilder.Append("\"" + address.Substring(0, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(address.Substring(16, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(address.Substring(32).Trim().Replace("\"", "\"\"") + "\",");

                                }
                                else if (address.Length > 16)
                                {
                                    stringBuilder.Append("\"" + address.Substring(0, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(address.Substring(16).Trim().Replace("\"", "\"\"") + "\",,");
                                }
                                else
                                {
                                    // An address of up to 16 characters fits the first field; the
                                    // trailing commas leave the other two address fields empty.
                                    stringBuilder.Append("\"" + address.Replace("\"", "\"\"") + "\",,,");
                                }
                                //名前処理
                                singleLineName = JapaneseText.ToFullWidth(auctionDataReader["name"].ToString().Replace(" ", "　"));
                                // The comma run after the closing quote ends the name field and
                                // leaves twelve empty fields before the title columns.
                                stringBuilder.Append("\"" + singleLineName.Replace("\"", "\"\"") + "\",,,,,,,,,,,,,");
                                //商品名処理
                                singleLineTitle = JapaneseText.ToFullWidth(auctionDataReader["title"].ToString());
                                // Always emits five title fields of 16 characters, with the last
                                // taking everything from 64 on. A 70-character title gives 0–15,
                                // 16–31, 32–47, 48–63 and 64–69; a 20-character title gives 0–15,
                                // 16–19 and three empty fields. The tests run from longest to
                                // shortest, so each length lands in exactly one branch.
                                if (singleLineTitle.Length > 64)
                                {
                                    stringBuilder.Append("\"" + singleLineTitle.Substring(0, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(16, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(32, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(48, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(64).Trim().Replace("\"", "\"\"") + "\",");
                                }
                                else if (singleLineTitle.Length > 48)
                                {
                                    stringBuilder.Append("\"" + singleLineTitle.Substring(0, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(16, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(32, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(48).Trim().Replace("\"", "\"\"") + "\",,");
                                }
                                else if (singleLineTitle.Length > 32)
                                {
                                    stringBuilder.Append("\"" + singleLineTitle.Substring(0, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(16, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(32).Trim().Replace("\"", "\"\"") + "\",,,");
                                }
                                else if (singleLineTitle.Length > 16)
                                {
                                    stringBuilder.Append("\"" + singleLineTitle.Substring(0, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(singleLineTitle.Substring(16).Trim().Replace("\"", "\"\"") + "\",,,,");
                                }
                                else
                                {
                                    stringBuilder.Append("\"" + singleLineTitle.Replace("\"", "\"\"") + "\",,,,,");
                                }
                                // Every branch above ends with a comma, so each line closes with
                                // one extra empty field before the line break.
                                stringBuilder.AppendLine("");
                                // Each reader is closed as soon as its row is written, before the
                                // next lookup.
                                auctionDataReader.Close();
                            }
                        }
                    }
                    // The whole file is built in memory and written at once, replacing any
                    // existing file at the chosen path.
                    File.WriteAllText(this.csvSaveDialog.FileName, stringBuilder.ToString(), Encoding.GetEncoding("Shift_JIS"));
                    if (MessageBox.Show("作成したCSVファイル(佐川e秘伝II用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Passing a file path opens it with the application associated with the
                        // .csv extension.
                        Process.Start(this.csvSaveDialog.FileName);
                    }
                }
            }
            catch (IOException ioException) when (ioException.Message.Contains("別のプロセスで使用されているため"))
            {
                // This branch runs only when the IOException message contains the in-use phrase
                // checked in the filter; any other IO error goes to the generic handler below.
                ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
            }
            catch (Exception ex)
            {
                // Any other exception is shown in ExceptionForm with a fixed heading, and the form
                // is disposed once its modal dialog closes.
                ExceptionForm exceptionForm = new ExceptionForm(ex, "CSVファイル作成時にエラーが発生しました。");
                exceptionForm.ShowDialog();
                exceptionForm.Dispose();
            }
        }

        /// <summary>
        /// Follows the same flow as ExportSagawaCsv, but each line holds only phone, postal code,
        /// three address fields, the name and two empty fields. There is no leading empty column
        /// and no title.
        /// </summary>
        private void ExportSagawaMailCsv(object sender, EventArgs e)
        {
            if (this.MainTabs.SelectedTab != this.currentTab)
            {
                return;
            }
            if (this.AuctionGrid.SelectedRows.Count == 0)
            {
                ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
                return;
            }
            try
            {
                this.csvSaveDialog.FileName = "佐川メール便[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + this.Database.GetDatabaseName() + "].csv";
                if (this.csvSaveDialog.ShowDialog() == DialogResult.OK && this.csvSaveDialog.FileName != "")
                {
                    this.SaveItemDetails();
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (DataGridViewRow dataGridViewRow in this.AuctionGrid.Rows)
                    {
                        if (dataGridViewRow.Selected)
                        {
                            System.Data.SQLite.SQLiteDataReader auctionDataReader = this.Database.GetItemDetail(dataGridViewRow.Cells[1].Value.ToString(), dataGridViewRow.Cells[3].Value.ToString());
                            if (auctionDataReader != null)
                            {
                                String address;
                                String singleLineName;
                                //電話番号
                                stringBuilder.Append(JapaneseText.FormatPhoneNumber(auctionDataReader["tel"].ToString()).Replace("\"", "") + ",");
                                //郵便番号
                                address = JapaneseText.NormalizeDigits(auctionDataReader["zipcode"].ToString().Replace("\"", ""));
                                // Same hyphen rule as the first export: exactly seven characters
                                // become 3 + hyphen + 4.
                                if (address.Length == 7) address = address.Substring(0, 3) + "-" + address.Substring(3);
                                stringBuilder.Append(address + ",");
                                //住所処理
                                address = JapaneseText.ToFullWidth(auctionDataReader["address"].ToString().Replace("\r\n", "　").Trim());
                                // Same three-field, 16-character address split as the first
                                // export.
                                if (address.Length > 32)
                                {
                                    stringBuilder.Append("\"" + address.Substring(0, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(address.Substring(16, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(address.Substring(32).Trim().Replace("\"", "\"\"") + "\",");
                                }
                                else if (address.Length > 16)
                                {
                                    stringBuilder.Append("\"" + address.Substring(0, 16).Trim().Replace("\"", "\"\"") + "\",\"");
                                    stringBuilder.Append(address.Substring(16).Trim().Replace("\"", "\"\"") + "\",,");
                                }
                                else
                                {
                                    stringBuilder.Append("\"" + address.Replace("\"", "\"\"") + "\",,,");
                                }
                                //名前処理
                                singleLineName = JapaneseText.ToFullWidth(auctionDataReader["name"].ToString().Replace(" ", "　"));
                                // AppendLine ends the row. The two commas after the quoted name
                                // add two empty trailing fields.
                                stringBuilder.AppendLine("\"" + singleLineName.Replace("\"", "\"\"") + "\",,");
                                auctionDataReader.Close();
                            }
                        }
                    }
                    File.WriteAllText(this.csvSaveDialog.FileName, stringBuilder.ToString(), Encoding.GetEncoding("Shift_JIS"));
                    if (MessageBox.Show("作成したCSVファイル(佐川e秘伝IIメール便用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process.Start(this.csvSaveDialog.FileName);
                    }
                }
            }
            catch (IOException ioException) when (ioException.Message.Contains("別のプロセスで使用されているため"))
            {
                ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
            }
            catch (Exception ex)
            {
                ExceptionForm exceptionForm = new ExceptionForm(ex, "CSVファイル作成時にエラーが発生しました。");
                exceptionForm.ShowDialog();
                exceptionForm.Dispose();
            }
        }

        /// <summary>
        /// Opens TransferForm modelessly with this form as its argument. This handler keeps no
        /// reference to it and does not dispose it.
        /// </summary>
        private void OpenClickPostForm(object sender, EventArgs e)
        {
            TransferForm listSortForm = new TransferForm(this);
            listSortForm.Show();
        }

        /// <summary>
        /// Copies the current auction database file and config.db from DataFolder into a backup
        /// subfolder, adds a timestamp to each copy's name, and reports both paths.
        /// </summary>
        private void BackupDatabase(object sender, EventArgs e)
        {
            String pathAuction = this.DataFolder + "\\" + this.Database.GetDatabaseName() + ".db3";
            String pathConfig = this.DataFolder + "\\config.db";
            // The _yyyyMMdd_HHmmss suffix makes names distinct only between backups taken in
            // different seconds. File.Copy without an overwrite flag does not replace an existing
            // target.
            String pathAuctionBackup = this.DataFolder + "\\backup\\" + this.Database.GetDatabaseName() + System.DateTime.Now.ToString("_yyyyMMdd_HHmmss") + ".db3";
            String pathConfigBackup = this.DataFolder + "\\backup\\config" + System.DateTime.Now.ToString("_yyyyMMdd_HHmmss") + ".db";
            
            // Both source files must exist; if either is missing, nothing is copied.
            if (!File.Exists(pathAuction) || !File.Exists(pathConfig))
            {
                ShowErrorMessage("バックアップ元のデータベースファイルが見つかりません。", "エラー");
                return;
            }
            // CreateDirectory does nothing when the folder already exists. The Exists check
            // afterwards confirms the folder is present before any copy starts.
            Directory.CreateDirectory(this.DataFolder + "\\backup");
            if (!Directory.Exists(this.DataFolder + "\\backup"))
            {
                ShowErrorMessage("バックアップフォルダが作成できません。", "エラー");
                return;
            }
            File.Copy(pathAuction, pathAuctionBackup);
            File.Copy(pathConfig, pathConfigBackup);
            // Existence is checked again after both copies; only then does the success message
            // list the two backup paths.
            if (!File.Exists(pathAuctionBackup) || !File.Exists(pathConfigBackup))
            {
                ShowErrorMessage("バックアップの取得に失敗しました。", "エラー");
                return;
            }
            ShowInfoMessage("バックアップを取得しました。" + "\r\n\r\n" + pathAuctionBackup + "\r\n" + pathConfigBackup, "バックアップ完了");
        }

        private void ShowSalesReport(object sender, EventArgs e)
        {
            // Shows SalesReportForm modally, owned by this form, and disposes it once it closes.
            SalesReportForm editConfigForm = new SalesReportForm(this);
            editConfigForm.ShowDialog();
            editConfigForm.Dispose();
        }

        /// <summary>
        /// Widens a text-box selection to the whole run of characters whose GetCharKind matches the
        /// first selected character. For example, if positions 3 and 4 share a kind and positions 2
        /// and 5 do not, a selection starting at 4 becomes Select(3, 2).
        /// </summary>
        private void SelectWordAtCaret(object sender, EventArgs e)
        {
            try
            {
                // A non-TextBox sender makes this cast throw. That and any other exception are
                // swallowed by the empty catch, which leaves the selection as it was.
                TextBox textbox = (TextBox)sender;
                // With nothing selected there is no anchor character, so the selection stays
                // unchanged.
                if (textbox.SelectedText.Length == 0)
                {
                    return;
                }
                int start = textbox.SelectionStart;
                int length = 1;
                char first = textbox.SelectedText[0];
                CharKind charKind = JapaneseText.GetCharKind(first);
                // Characters that GetCharKind reports as 未定義 are never expanded.
                if (charKind == CharKind.未定義)
                {
                    return;
                }
                // Scans left from just before the selection. Each matching character moves start
                // back by one and adds one to length; the first mismatch or the text start stops
                // the scan.
                for (int i = textbox.SelectionStart - 1; i >= 0; i--)
                {
                    if (charKind != JapaneseText.GetCharKind(textbox.Text[i]))
                    {
                        break;
                    }
                    start--; length++;
                }
                // Scans right from the character after the first selected one. Only that
                // character's run counts, so any other part of the original selection outside this
                // run is dropped.
                for (int i = textbox.SelectionStart + 1; i < textbox.Text.Length; i++)
                {
                    if (charKind != JapaneseText.GetCharKind(textbox.Text[i]))
                    {
                        break;
                    }
                    length++;
                }
                textbox.Select(start, length);
            }
            catch { }
        }

        /// <summary>
        /// Routes a generic save command by tab index: 0 calls OnExportCsvClick and 3 calls
        /// ExportCompletedCsv, both with null sender and arguments. Any other tab does nothing.
        /// </summary>
        private void OnSaveSelectedCsvClick(object sender, EventArgs e)
        {
            if (MainTabs.SelectedIndex == 0) { OnExportCsvClick(null, null); return; }
            if (MainTabs.SelectedIndex == 3) { ExportCompletedCsv(null, null); return; }
        }

        /// <summary>
        /// Builds one wide line per selected item: shipping codes, then the recipient's name,
        /// postal code, split address, phone and mail. The sender's details from AppConfig come
        /// next, then the title and a fixed tail of empty fields and two zero values.
        /// </summary>
        private void ExportWebYupackCsv(object sender, EventArgs e)
        {
            if (this.MainTabs.SelectedTab != this.currentTab)
            {
                return;
            }
            if (this.AuctionGrid.SelectedRows.Count == 0)
            {
                ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
                return;
            }
            try
            {
                this.csvSaveDialog.FileName = "Webゆうプリ[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + this.Database.GetDatabaseName() + "].csv";
                if (this.csvSaveDialog.ShowDialog() == DialogResult.OK && this.csvSaveDialog.FileName != "")
                {
                    this.SaveItemDetails();
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (DataGridViewRow dataGridViewRow in this.AuctionGrid.Rows)
                    {
                        if (dataGridViewRow.Selected)
                        {
                            System.Data.SQLite.SQLiteDataReader auctionDataReader = this.Database.GetItemDetail(dataGridViewRow.Cells[1].Value.ToString(), dataGridViewRow.Cells[3].Value.ToString());
                            if (auctionDataReader != null)
                            {
                                String shippingMethod, shippingFee;
                                Match matchResult;
                                String[] arraySeparatedLine;
                                // A shipping value of -1 skips the method lookup and writes code 1
                                // followed by the shipafter value. Every path through this if/else
                                // emits six fields.
                                if (auctionDataReader["shipping"].ToString() == "-1")
                                {
                                    stringBuilder.Append("\"1\",");
                                    stringBuilder.Append("\"" + auctionDataReader["shipafter"].ToString() + "\",,,,,");
                                }
                                else
                                {
                                    shippingMethod = "";
                                    // Finds the method text by comparing the stored shipping ID,
                                    // as a string, with the ID column of ShippingMethods. When
                                    // nothing matches, the text stays empty and the final else
                                    // below handles it.
                                    foreach (DataRow shippingMethodRow in this.ShippingMethods.Rows)
                                    {
                                        if (auctionDataReader["shipping"].ToString() == shippingMethodRow["ID"].ToString())
                                        {
                                            shippingMethod = shippingMethodRow["発送方法"].ToString();
                                            break;
                                        }
                                    }
                                    shippingFee = "\"0\",";
                                    // Order matters here: 簡易書留 contains 書留, so it must be tested
                                    // before the plain 書留 case, or it would get 1 instead of 2.
                                    if (shippingMethod.Contains("特定記録"))
                                    {
                                        shippingFee = "\"3\",";
                                    }
                                    else if (shippingMethod.Contains("簡易書留"))
                                    {
                                        shippingFee = "\"2\",";
                                    }
                                    else if (shippingMethod.Contains("書留"))
                                    {
                                        shippingFee = "\"1\",";
                                    }
                                    String shippingPriority = "\"0\",";
                                    // 速達 anywhere in the method text sets the priority field to 2,
                                    // whatever the fee code is.
                                    if (shippingMethod.Contains("速達"))
                                    {
                                        shippingPriority = "\"2\",";
                                    }
                                    // Each matched branch writes its code, three empty fields,
                                    // then the fee and priority fields. 定形外 and 定型外 are tested
                                    // before 定形 and 定型 because they contain them; 定形外郵便 must reach
                                    // 5, not 4.
                                    if (shippingMethod.Contains("ポスパケット"))
                                    {
                                        stringBuilder.Append("\"3\",,,," + shippingFee + shippingPriority);
                                    }
                                    else if (shippingMethod.Contains("定形外") || shippingMethod.Contains("定型外") || shippingMethod.Contains("普通郵便"))
                                    {
                                        stringBuilder.Append("\"5\",,,," + shippingFee + shippingPriority);
                                    }
                                    else if (shippingMethod.Contains("定形") || shippingMethod.Contains("定型"))
                                    {
                                        stringBuilder.Append("\"4\",,,," + shippingFee + shippingPriority);
                                    }
                                    else if (shippingMethod.Contains("ゆうメール") || shippingMethod.Contains("冊子小包"))
                                    {
                                        stringBuilder.Append("\"2\",,,," + shippingFee + shippingPriority);
                                    }
                                    else
                                    {
                                        // Unrecognised or empty method text falls back to the same
                                        // two fields as the -1 case, and the fee and priority
                                        // computed above are not used.
                                        stringBuilder.Append("\"1\",");
                                        stringBuilder.Append("\"" + auctionDataReader["shipafter"].ToString() + "\",,,,,");
                                    }
                                }
                                stringBuilder.Append("\"1\",");
                                // Line breaks in the name become full-width spaces so the name
                                // stays on one CSV line, and the fixed 様 field follows it.
                                String name = auctionDataReader["name"].ToString().Replace("\r\n", "　");
                                stringBuilder.Append("\"" + JapaneseText.ToFullWidth(name) + "\",\"様\",,");
                                //郵便番号のハイフンを除去
                                stringBuilder.Append("\"" + JapaneseText.NormalizeDigits(auctionDataReader["zipcode"].ToString().Replace("\"", "").Replace("-", "")) + "\",");
                                String singleLineAddress = auctionDataReader["address"].ToString().Trim();

                                // Splits the address into a prefecture (the shortest text ending
                                // in 都, 道, 府 or 県), a municipality and the remainder. The listed
                                // names come first in the alternation because they contain 市, 町 or
                                // 村 inside: for 東京都武蔵村山市…, the generic .+?[市町村] would stop at 武蔵村.
                                // The .+?市.+?区 option keeps a ward together with its city.
                                matchResult = Regex.Match(singleLineAddress, @"^(?<PREF>.+?[都道府県])(?<CITY>(余市町|田村市|玉村町|東村山市|武蔵村山市|羽村市|十日町市|上市町|野々市市|大町市|四日市市|下市町|廿日市市|大町町|大村市|.+?市.+?区|.+?[市町村]|.+?区))(?<BANTI>.+?)$", RegexOptions.Compiled | RegexOptions.Singleline);

                                // Whether or not the regex matches, exactly four address fields
                                // follow. On a match they are prefecture, municipality and two
                                // remainder fields; otherwise an empty first field and three
                                // chunks.
                                if (matchResult.Success)
                                {
                                    stringBuilder.Append("\"" + JapaneseText.ToFullWidth(matchResult.Groups["PREF"].Value.Trim()).Replace("\"", "\"\"") + "\",");
                                    stringBuilder.Append("\"" + JapaneseText.ToFullWidth(matchResult.Groups["CITY"].Value.Trim()).Replace("\"", "\"\"") + "\",");
                                    // A remainder typed as exactly two lines of at most 25
                                    // characters each keeps one line per field. Anything else is
                                    // flattened and cut at 25 characters.
                                    if (matchResult.Groups["BANTI"].Value.Trim().Contains("\r\n"))
                                    {
                                        String[] arrayAddressBanti = matchResult.Groups["BANTI"].Value.Replace("\r\n", "\n").Split('\n');
                                        if (arrayAddressBanti.Length == 2 && arrayAddressBanti[0].Length <= 25 && arrayAddressBanti[1].Length <= 25)
                                        {
                                            stringBuilder.Append("\"" + JapaneseText.ToFullWidth(arrayAddressBanti[0]).Replace("\"", "\"\"") + "\",\"" + JapaneseText.ToFullWidth(arrayAddressBanti[1]).Replace("\"", "\"\"") + "\",");
                                        }
                                        else
                                        {
                                            singleLineAddress = JapaneseText.ToFullWidth(matchResult.Groups["BANTI"].Value.Trim().Replace("\r\n", "　"));
                                            if (singleLineAddress.Length > 25)
                                            {
                                                // A 30-character remainder becomes characters 0–24
                                                // and 25–29. A 60-character remainder puts 35
                                                // characters in the second field, because nothing
                                                // further is cut.
                                                stringBuilder.Append("\"" + singleLineAddress.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + singleLineAddress.Substring(25).Replace("\"", "\"\"") + "\",");
                                            }
                                            else
                                            {
                                                stringBuilder.Append("\"" + singleLineAddress.Replace("\"", "\"\"") + "\",,");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        singleLineAddress = JapaneseText.ToFullWidth(matchResult.Groups["BANTI"].Value.Trim().Replace("\r\n", "　"));
                                        if (singleLineAddress.Length > 25)
                                        {
                                            stringBuilder.Append("\"" + singleLineAddress.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + singleLineAddress.Substring(25).Replace("\"", "\"\"") + "\",");
                                        }
                                        else
                                        {
                                            stringBuilder.Append("\"" + singleLineAddress.Replace("\"", "\"\"") + "\",,");
                                        }
                                    }
                                }
                                else if (singleLineAddress.Trim().Contains("\r\n"))
                                {
                                    // With no prefecture match, an address typed as two or three
                                    // lines of at most 25 characters each keeps its lines as
                                    // fields. The leading comma leaves the prefecture column
                                    // empty.
                                    arraySeparatedLine = singleLineAddress.Trim().Replace("\r\n", "\n").Split('\n');
                                    if (arraySeparatedLine.Length == 3 && arraySeparatedLine[0].Length <= 25 && arraySeparatedLine[1].Length <= 25 && arraySeparatedLine[2].Length <= 25)
                                    {
                                        stringBuilder.Append(",\"" + JapaneseText.ToFullWidth(arraySeparatedLine[0]).Replace("\"", "\"\"") + "\",\"" + JapaneseText.ToFullWidth(arraySeparatedLine[1]).Replace("\"", "\"\"") + "\",\"" + JapaneseText.ToFullWidth(arraySeparatedLine[2]).Replace("\"", "\"\"") + "\",");
                                    }
                                    else if (arraySeparatedLine.Length == 2 && arraySeparatedLine[0].Length <= 25 && arraySeparatedLine[1].Length <= 25)
                                    {
                                        stringBuilder.Append(",\"" + JapaneseText.ToFullWidth(arraySeparatedLine[0]).Replace("\"", "\"\"") + "\",\"" + JapaneseText.ToFullWidth(arraySeparatedLine[1]).Replace("\"", "\"\"") + "\",,");
                                    }
                                    else
                                    {
                                        // Other line counts re-read the raw address and cut the
                                        // flattened text into three 25-character fields; 60
                                        // characters give 0–24, 25–49 and 50–59.
                                        singleLineAddress = JapaneseText.ToFullWidth(auctionDataReader["address"].ToString().Trim().Replace("\r\n", "　"));
                                        if (singleLineAddress.Length > 50)
                                        {
                                            stringBuilder.Append(",\"" + singleLineAddress.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + singleLineAddress.Substring(25, 25).Replace("\"", "\"\"") + "\",\"" + singleLineAddress.Substring(50).Replace("\"", "\"\"") + "\",");
                                        }
                                        else if (singleLineAddress.Length > 25)
                                        {
                                            stringBuilder.Append(",\"" + singleLineAddress.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + singleLineAddress.Substring(25).Replace("\"", "\"\"") + "\",,");
                                        }
                                        else { stringBuilder.Append(",\"" + singleLineAddress.Replace("\"", "\"\"") + "\",,,"); }
                                    }
                                }
                                else
                                {
                                    // A single-line address that the regex did not match is cut
                                    // the same way, after the empty prefecture field.
                                    singleLineAddress = JapaneseText.ToFullWidth(auctionDataReader["address"].ToString().Trim().Replace("\r\n", "　"));
                                    if (singleLineAddress.Length > 50)
                                    {
                                        stringBuilder.Append(",\"" + singleLineAddress.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + singleLineAddress.Substring(25, 25).Replace("\"", "\"\"") + "\",\"" + singleLineAddress.Substring(50).Replace("\"", "\"\"") + "\",");
                                    }
                                    else if (singleLineAddress.Length > 25)
                                    {
                                        stringBuilder.Append(",\"" + singleLineAddress.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + singleLineAddress.Substring(25).Replace("\"", "\"\"") + "\",,");
                                    }
                                    else
                                    {
                                        stringBuilder.Append(",\"" + singleLineAddress.Replace("\"", "\"\"") + "\",,,");
                                    }
                                }
                                // The phone is quoted with any quotes stripped, and two empty
                                // fields follow it. The mail field that comes next is followed by
                                // three empty fields.
                                stringBuilder.Append("\"" + JapaneseText.FormatPhoneNumber(auctionDataReader["tel"].ToString()).Replace("\"", "") + "\",,,");
                                //メールアドレス
                                stringBuilder.Append("\"" + auctionDataReader["mail"].ToString().Replace("\"", "") + "\",,,,");
                                //発送者情報
                                stringBuilder.Append("\"" + (this.AppConfig.YupackName1 != "" ? JapaneseText.ToFullWidth(this.AppConfig.YupackName1) + "\",,," : "\",,,"));
                                stringBuilder.Append("\"" + (this.AppConfig.YupackZip != "" ? JapaneseText.NormalizeDigits(this.AppConfig.YupackZip).Replace("-", "") + "\"," : "\","));
                                // The sender address needs only the prefecture and the rest, so
                                // this regex has no municipality list. Without a match, the
                                // prefecture field is left empty and YupackAddress1 goes whole
                                // into the next field.
                                matchResult = Regex.Match(this.AppConfig.YupackAddress1, @"^(?<PREF>.+?[都道府県])(?<CITY>.+?)$", RegexOptions.Compiled | RegexOptions.Singleline);
                                if (matchResult.Success)
                                {
                                    stringBuilder.Append("\"" + JapaneseText.ToFullWidth(matchResult.Groups["PREF"].Value.Trim()).Replace("\"", "\"\"") + "\",");
                                    stringBuilder.Append("\"" + JapaneseText.ToFullWidth(matchResult.Groups["CITY"].Value.Trim()).Replace("\"", "\"\"") + "\",");
                                }
                                else
                                {
                                    stringBuilder.Append(",\"" + JapaneseText.ToFullWidth(this.AppConfig.YupackAddress1).Replace("\"", "\"\"") + "\",");
                                }
                                stringBuilder.Append("\"" + JapaneseText.ToFullWidth(this.AppConfig.YupackAddress2).Replace("\"", "\"\"") + "\",");
                                stringBuilder.Append("\"" + JapaneseText.ToFullWidth(this.AppConfig.YupackAddress3).Replace("\"", "\"\"") + "\",");
                                // An empty YupackTel gives an empty quoted field; otherwise the
                                // number is formatted first.
                                stringBuilder.Append("\"" + (this.AppConfig.YupackTel != "" ? JapaneseText.FormatPhoneNumber(this.AppConfig.YupackTel).Replace("\"", "\"\"") + "\"," : "\","));
                                stringBuilder.Append("\"" + JapaneseText.ToFullWidth(this.AppConfig.YupackName2).Replace("\"", "\"\"") + "\",,");
                                stringBuilder.Append("\"" + this.AppConfig.YupackMail + "\",");
                                //出品商品名表示
                                //品名表示が20文字を超える場合は切り捨てる
                                if (auctionDataReader["title"].ToString().Trim().Length > 20)
                                {
                                    stringBuilder.AppendLine("\"" + JapaneseText.ToFullWidth(auctionDataReader["title"].ToString().Trim()).Substring(0, 20).Replace("\"", "\"\"") + "\",,,,,,,,,,,,,,,,,,,,,,,,,,,,,,0,,,,,,,0");
                                }
                                else
                                {
                                    stringBuilder.AppendLine("\"" + JapaneseText.ToFullWidth(auctionDataReader["title"].ToString().Trim()).Replace("\"", "\"\"") + "\",,,,,,,,,,,,,,,,,,,,,,,,,,,,,,0,,,,,,,0");
                                }
                                auctionDataReader.Close();
                            }
                        }
                    }
                    // Written in Shift_JIS like the other exports, replacing any file at the
                    // chosen path before the open prompt.
                    File.WriteAllText(this.csvSaveDialog.FileName, stringBuilder.ToString(), Encoding.GetEncoding("Shift_JIS"));
                    if (MessageBox.Show("作成したCSVファイル(Webゆうパックプリント用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process.Start(this.csvSaveDialog.FileName);
                    }
                }
            }
            catch (IOException ioException) when (ioException.Message.Contains("別のプロセスで使用されているため"))
            {
                ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
            }
            catch (Exception ex)
            {
                ExceptionForm exceptionForm = new ExceptionForm(ex, "CSVファイル作成時にエラーが発生しました。");
                exceptionForm.ShowDialog();
                exceptionForm.Dispose();
            }
        }
    }
}
