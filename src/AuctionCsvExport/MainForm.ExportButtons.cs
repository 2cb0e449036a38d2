namespace AuctionCsvExport
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Microsoft.Win32;

    using WelvaTix.NaviBrowser.Data;
    using Formatting;

    public partial class MainForm : Form
    {
        #region エクスポートボタン

        /// <summary>
        /// Writes one address-book row per selected grid row to a Shift_JIS CSV file. It does
        /// nothing unless the current tab is showing.
        /// </summary>
        private void ExportYuPrintCsvClick(object sender, EventArgs e)
        {
            if (this.MainTabs.SelectedTab == this.currentTab)
            {
                if (this.AuctionGrid.SelectedRows.Count == 0)
                {
                    this.ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
                }
                else
                {
                    try
                    {
                        // The suggested name carries a minute-resolution timestamp and the
                        // database name. The user can still change it in the dialog.
                        this.csvSaveDialog.FileName = ("Webゆうプリ_アドレス帳[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + this.Database.GetDatabaseName() + "].csv");
                        if ((this.csvSaveDialog.ShowDialog() == DialogResult.OK) && (this.csvSaveDialog.FileName != ""))
                        {
                            // Runs only after a file has been chosen, so cancelling the dialog
                            // skips it. It runs ahead of every GetItemDetail read below.
                            this.SaveItemDetails();
                            StringBuilder builder = new StringBuilder();
                            // Walking Rows and testing Selected writes rows in grid order, not in
                            // the order the user selected them.
                            foreach (DataGridViewRow row in this.AuctionGrid.Rows)
                            {
                                if (row.Selected)
                                {
                                    // Cells 1 and 3 are the lookup keys. A null cell value throws
                                    // here, so the general handler runs and no file is written.
                                    SQLiteDataReader reader = this.Database.GetItemDetail(row.Cells[1].Value.ToString(), row.Cells[3].Value.ToString());
                                    // A null reader skips the row silently, so the file can hold
                                    // fewer rows than were selected.
                                    if (reader != null)
                                    {
                                        // Columns so far: "1", name, three empty columns, then
                                        // "様". Every address branch below must write exactly four
                                        // fields so that phone and mail stay in their columns.
                                        builder.Append("\"1\",");
                                        builder.Append("\"" + JapaneseText.ToFullWidth(reader["name"].ToString()) + "\",,,,\"様\",");
                                        // Quotes and hyphens are removed from the zip code rather
                                        // than escaped.
                                        builder.Append("\"" + JapaneseText.NormalizeDigits(reader["zipcode"].ToString().Replace("\"", "").Replace("-", "")) + "\",");
                                        string input = reader["address"].ToString().Trim();
                                        // PREF stops at the first 都, 道, 府 or 県. The listed city
                                        // names contain 市, 町 or 村 before their last character, so
                                        // they are tried before the lazy generic patterns;
                                        // ".+?[市町村]" alone would stop after 余市 in 余市町. Singleline
                                        // lets BANTI span line breaks.
                                        Match match = Regex.Match(input, @"^(?<PREF>.+?[都道府県])(?<CITY>(余市町|田村市|玉村町|東村山市|武蔵村山市|羽村市|十日町市|上市町|野々市市|大町市|四日市市|下市町|廿日市市|大町町|大村市|.+?市.+?区|.+?[市町村]|.+?区))(?<BANTI>.+?)$", RegexOptions.Compiled | RegexOptions.Singleline);
                                        if (match.Success)
                                        {
                                            builder.Append("\"" + JapaneseText.ToFullWidth(match.Groups["PREF"].Value.Trim()).Replace("\"", "\"\"") + "\",");
                                            builder.Append("\"" + JapaneseText.ToFullWidth(match.Groups["CITY"].Value.Trim()).Replace("\"", "\"\"") + "\",");
                                            // The text is trimmed first, so only interior line
                                            // breaks choose the line-by-line path.
                                            if (match.Groups["BANTI"].Value.Trim().Contains("\r\n"))
                                            {
                                                string[] strArray = match.Groups["BANTI"].Value.Replace("\r\n", "\n").Split(new char[] { '\n' });
                                                // Lines are kept as typed only when there are
                                                // exactly two, each at most 25 characters before
                                                // ToFullWidth.
                                                if ((strArray.Length == 2) && ((strArray[0].Length <= 25) && (strArray[1].Length <= 25)))
                                                {
                                                    builder.Append("\"" + JapaneseText.ToFullWidth(strArray[0]).Replace("\"", "\"\"") + "\",\"" + JapaneseText.ToFullWidth(strArray[1]).Replace("\"", "\"\"") + "\",");
                                                }
                                                else
                                                {
                                                    // Otherwise line breaks become full-width spaces and
                                                    // the text is cut at 25 (0x19). For example, 60
                                                    // characters give columns of 25 and 35; the second
                                                    // column is never shortened.
                                                    input = JapaneseText.ToFullWidth(match.Groups["BANTI"].Value.Trim().Replace("\r\n", "　"));
                                                    if (input.Length > 0x19)
                                                    {
                                                        builder.Append("\"" + input.Substring(0, 0x19).Replace("\"", "\"\"") + "\",\"" + input.Substring(0x19).Replace("\"", "\"\"") + "\",");
                                                    }
                                                    else
                                                    {
                                                        builder.Append("\"" + input.Replace("\"", "\"\"") + "\",,");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                input = JapaneseText.ToFullWidth(match.Groups["BANTI"].Value.Trim().Replace("\r\n", "　"));
                                                if (input.Length > 0x19)
                                                {
                                                    builder.Append("\"" + input.Substring(0, 0x19).Replace("\"", "\"\"") + "\",\"" + input.Substring(0x19).Replace("\"", "\"\"") + "\",");
                                                }
                                                else
                                                {
                                                    builder.Append("\"" + input.Replace("\"", "\"\"") + "\",,");
                                                }
                                            }
                                        }
                                        else if (input.Trim().Contains("\r\n"))
                                        {
                                            string[] strArray2 = input.Trim().Replace("\r\n", "\n").Split(new char[] { '\n' });
                                            // Three lines of at most 25 characters go one per
                                            // column. Two such lines leave the last column empty.
                                            if (((strArray2.Length == 3) && (strArray2[0].Length <= 0x19)) && ((strArray2[1].Length <= 0x19) && (strArray2[2].Length <= 0x19)))
                                            {
                                                builder.Append(",\"" + JapaneseText.ToFullWidth(strArray2[0]).Replace("\"", "\"\"") + "\",\"" + JapaneseText.ToFullWidth(strArray2[1]).Replace("\"", "\"\"") + "\",\"" + JapaneseText.ToFullWidth(strArray2[2]).Replace("\"", "\"\"") + "\",");
                                            }
                                            else if (((strArray2.Length == 2) && (strArray2[0].Length <= 0x19)) && (strArray2[1].Length <= 0x19))
                                            {
                                                builder.Append(",\"" + JapaneseText.ToFullWidth(strArray2[0]).Replace("\"", "\"\"") + "\",\"" + JapaneseText.ToFullWidth(strArray2[1]).Replace("\"", "\"\"") + "\",,");
                                            }
                                            else
                                            {
                                                // Re-read from the reader and cut into 25-character
                                                // pieces. For example, 60 characters give 25, 25 and
                                                // 10; only the third piece has no length limit.
                                                input = JapaneseText.ToFullWidth(reader["address"].ToString().Trim().Replace("\r\n", "　"));
                                                if (input.Length > 50)
                                                {
                                                    builder.Append(",\"" + input.Substring(0, 0x19).Replace("\"", "\"\"") + "\",\"" + input.Substring(0x19, 0x19).Replace("\"", "\"\"") + "\",\"" + input.Substring(50).Replace("\"", "\"\"") + "\",");
                                                }
                                                else if (input.Length > 0x19)
                                                {
                                                    builder.Append(",\"" + input.Substring(0, 0x19).Replace("\"", "\"\"") + "\",\"" + input.Substring(0x19).Replace("\"", "\"\"") + "\",,");
                                                }
                                                else
                                                {
                                                    builder.Append(",\"" + input.Replace("\"", "\"\"") + "\",,,");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            input = JapaneseText.ToFullWidth(reader["address"].ToString().Trim().Replace("\r\n", "　"));
                                            if (input.Length > 50)
                                            {
                                                builder.Append(",\"" + input.Substring(0, 0x19).Replace("\"", "\"\"") + "\",\"" + input.Substring(0x19, 0x19).Replace("\"", "\"\"") + "\",\"" + input.Substring(50).Replace("\"", "\"\"") + "\",");
                                            }
                                            else if (input.Length > 0x19)
                                            {
                                                builder.Append(",\"" + input.Substring(0, 0x19).Replace("\"", "\"\"") + "\",\"" + input.Substring(0x19).Replace("\"", "\"\"") + "\",,");
                                            }
                                            else
                                            {
                                                builder.Append(",\"" + input.Replace("\"", "\"\"") + "\",,,");
                                            }
                                        }
                                        // Quotes in phone and mail are removed, not doubled.
                                        builder.Append("\"" + JapaneseText.FormatPhoneNumber(reader["tel"].ToString()).Replace("\"", "") + "\",");
                                        // After mail come a fixed "0" and six empty columns,
                                        // ending the row.
                                        builder.AppendLine("\"" + reader["mail"].ToString().Replace("\"", "") + "\",0,,,,,,");
                                        reader.Close();
                                    }
                                }
                            }
                            // The file is written only once every row is built, so a failure above
                            // leaves no file. An existing file is overwritten.
                            File.WriteAllText(this.csvSaveDialog.FileName, builder.ToString(), Encoding.GetEncoding("Shift_JIS"));
                            if (MessageBox.Show("作成したCSVファイル(Webゆうプリ_アドレス帳用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Process.Start(this.csvSaveDialog.FileName);
                            }
                        }
                    }
                    catch (IOException exception) when (exception.Message.Contains("別のプロセスで使用されているため"))
                    {
                        this.ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
                    }
                    catch (Exception ex)
                    {
                        ExceptionForm errorForm = new ExceptionForm(ex, "CSVファイル作成時にエラーが発生しました。");
                        errorForm.ShowDialog();
                        // A form shown with ShowDialog is not disposed when it closes, so it is
                        // disposed here.
                        errorForm.Dispose();
                    }
                }
            }
        }

        private void ExportClickPostCsvClick(object sender, EventArgs e)
        {
            if (this.MainTabs.SelectedTab == this.currentTab)
            {
                if (this.AuctionGrid.SelectedRows.Count == 0)
                {
                    this.ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
                }
                else
                {
                    try
                    {
                        this.csvSaveDialog.FileName = ("クリックポスト[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + this.Database.GetDatabaseName() + "].csv");
                        if ((this.csvSaveDialog.ShowDialog() == DialogResult.OK) && (this.csvSaveDialog.FileName != ""))
                        {
                            this.SaveItemDetails();
                            StringBuilder builder = new StringBuilder();
                            // The header names eight columns, so every address branch must write
                            // exactly four address fields.
                            builder.AppendLine("お届け先郵便番号,お届け先氏名,お届け先敬称,お届け先住所1行目,お届け先住所2行目,お届け先住所3行目,お届け先住所4行目,内容品");
                            foreach (DataGridViewRow row in this.AuctionGrid.Rows)
                            {
                                if (row.Selected)
                                {
                                    SQLiteDataReader reader = this.Database.GetItemDetail(row.Cells[1].Value.ToString(), row.Cells[3].Value.ToString());
                                    if (reader != null)
                                    {
                                        // Hyphens are kept in the zip code here, unlike the
                                        // address-book export.
                                        builder.Append("\"" + JapaneseText.NormalizeDigits(reader["zipcode"].ToString().Replace("\"", "")) + "\",");
                                        builder.Append("\"" + JapaneseText.ToFullWidth(reader["name"].ToString()) + "\",様,");
                                        string input = reader["address"].ToString().Trim();
                                        Match match = Regex.Match(input, @"^(?<PREF>.+?[都道府県])(?<CITY>(余市町|田村市|玉村町|東村山市|武蔵村山市|羽村市|十日町市|上市町|野々市市|大町市|四日市市|下市町|廿日市市|大町町|大村市|.+?市.+?区|.+?[市町村]|.+?区))(?<BANTI>.+?)$", RegexOptions.Compiled | RegexOptions.Singleline);
                                        if (match.Success)
                                        {
                                            // Prefecture and city are joined with no separator.
                                            builder.Append("\"" + (match.Groups["PREF"].Value.Trim() + match.Groups["CITY"].Value.Trim()).Replace("\"", "\"\"") + "\",");
                                            // With a single line, Split returns one element and
                                            // the row falls to the length-based split.
                                            string[] strArray = match.Groups["BANTI"].Value.Replace("\r\n", "\n").Split(new char[] { '\n' });
                                            if (((strArray.Length == 3) && (strArray[0].Length <= 20)) && ((strArray[1].Length <= 20) && (strArray[2].Length <= 20)))
                                            {
                                                builder.Append("\"" + strArray[0].Replace("\"", "\"\"") + "\",\"" + strArray[1].Replace("\"", "\"\"") + "\",\"" + strArray[2].Replace("\"", "\"\"") + "\",");
                                            }
                                            else if (((strArray.Length == 2) && (strArray[0].Length <= 20)) && (strArray[1].Length <= 20))
                                            {
                                                builder.Append("\"" + strArray[0].Replace("\"", "\"\"") + "\",\"" + strArray[1].Replace("\"", "\"\"") + "\",,");
                                            }
                                            else
                                            {
                                                // Line breaks become full-width spaces, and each
                                                // counts as one character. For example, 50
                                                // characters give 20, 20 and 10; past 40, the last
                                                // column has no length limit.
                                                input = match.Groups["BANTI"].Value.Trim().Replace("\r\n", "　");
                                                if (input.Length > 40)
                                                {
                                                    builder.Append("\"" + input.Substring(0, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(20, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(40).Replace("\"", "\"\"") + "\",");
                                                }
                                                else if (input.Length > 20)
                                                {
                                                    builder.Append("\"" + input.Substring(0, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(20).Replace("\"", "\"\"") + "\",,");
                                                }
                                                else
                                                {
                                                    builder.Append("\"" + input.Replace("\"", "\"\"") + "\",,,");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // No match: up to four lines of at most 20 characters
                                            // go one per column, padded with empty fields.
                                            string str = input.Replace("\r\n", "\n");
                                            char[] separator = new char[] { '\n' };
                                            string[] strArray2 = str.Split(separator);
                                            if ((strArray2.Length == 1) && (strArray2[0].Length <= 20))
                                            {
                                                builder.Append("\"" + strArray2[0].Replace("\"", "\"\"") + "\",,,,");
                                            }
                                            else if (((strArray2.Length == 2) && (strArray2[0].Length <= 20)) && (strArray2[1].Length <= 20))
                                            {
                                                builder.Append("\"" + strArray2[0].Replace("\"", "\"\"") + "\",\"" + strArray2[1].Replace("\"", "\"\"") + "\",,,");
                                            }
                                            else if (((strArray2.Length == 3) && (strArray2[0].Length <= 20)) && ((strArray2[1].Length <= 20) && (strArray2[2].Length <= 20)))
                                            {
                                                builder.Append("\"" + strArray2[0].Replace("\"", "\"\"") + "\",\"" + strArray2[1].Replace("\"", "\"\"") + "\",\"" + strArray2[2].Replace("\"", "\"\"") + "\",,");
                                            }
                                            else if (((strArray2.Length == 4) && (strArray2[0].Length <= 20)) && (((strArray2[1].Length <= 20) && (strArray2[2].Length <= 20)) && (strArray2[3].Length <= 20)))
                                            {
                                                builder.Append("\"" + strArray2[0].Replace("\"", "\"\"") + "\",\"" + strArray2[1].Replace("\"", "\"\"") + "\",\"" + strArray2[2].Replace("\"", "\"\"") + "\",\"" + strArray2[3].Replace("\"", "\"\"") + "\",");
                                            }
                                            else
                                            {
                                                // For example, 70 characters give 20, 20, 20 and 10;
                                                // only the fourth column has no length limit.
                                                input = input.Replace("\r\n", "　");
                                                if (input.Length > 60)
                                                {
                                                    builder.Append("\"" + input.Substring(0, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(20, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(40, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(60).Replace("\"", "\"\"") + "\",");
                                                }
                                                else if (input.Length > 40)
                                                {
                                                    builder.Append("\"" + input.Substring(0, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(20, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(40).Replace("\"", "\"\"") + "\",,");
                                                }
                                                else if (input.Length > 20)
                                                {
                                                    builder.Append("\"" + input.Substring(0, 20).Replace("\"", "\"\"") + "\",\"" + input.Substring(20).Replace("\"", "\"\"") + "\",,,");
                                                }
                                                else
                                                {
                                                    builder.Append("\"" + input.Replace("\"", "\"\"") + "\",,,,");
                                                }
                                            }
                                        }
                                        // The title fills the content column and ends the row.
                                        builder.AppendLine("\"" + reader["title"].ToString().Replace("\"", "\"\"") + "\"");
                                        reader.Close();
                                    }
                                }
                            }
                            File.WriteAllText(this.csvSaveDialog.FileName, builder.ToString(), Encoding.GetEncoding("Shift_JIS"));
                            if (MessageBox.Show("作成したCSVファイル(クリックポスト)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Process.Start(this.csvSaveDialog.FileName);
                            }
                        }
                    }
                    catch (IOException exception) when (exception.Message.Contains("別のプロセスで使用されているため"))
                    {
                        this.ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
                    }
                    catch (Exception ex)
                    {
                        ExceptionForm errorForm = new ExceptionForm(ex, "CSVファイル作成時にエラーが発生しました。");
                        errorForm.ShowDialog();
                        errorForm.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the CSV exports, this has no tab check. The shipping form is modeless and
        /// receives the selected items.
        /// </summary>
        private void NotifyShippingClick(object sender, EventArgs e)
        {
            if (this.AuctionGrid.SelectedRows.Count == 0)
            {
                this.ShowWarningMessage("発送連絡するオークションを1件以上選択してください。", "");
            }
            else
            {
                this.SaveItemDetails();
                AuctionShipping.MultiShippingForm shippingForm = new AuctionShipping.MultiShippingForm(this);
                shippingForm.AddAuctions(this.GetSelectedItems(this.AuctionGrid));
                shippingForm.Show();
            }
        }
        #endregion
        /// <summary>
        /// Writes per-user registry values keyed by the executable name. It returns early when they
        /// already match the installed browser version.
        /// </summary>
        private void ConfigureBrowserEmulation()
        {
            // The value name is the executable's file name, so a renamed executable gets separate
            // entries.
            string exeName = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
            int major = this.Browser.Version.Major;
            try
            {
                // CreateSubKey opens the key if it exists and creates it otherwise.
                RegistryKey emulationKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(BrowserEmulationKey);
                object emulationValue = emulationKey.GetValue(exeName);
                RegistryKey compatibleModeKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(DocumentCompatibleModeKey);
                object compatibleModeValue = compatibleModeKey.GetValue(exeName);
                // Only the emulation value is compared; the compatibility value only needs to
                // exist. For example, major 11 expects 11000 (0x3e8 is 1000).
                if (((emulationValue != null) && (compatibleModeValue != null)) && (((int)emulationValue) == (major * 0x3e8)))
                {
                    emulationKey.Close();
                    compatibleModeKey.Close();
                    return;
                }
                // This only warns; the values are written anyway.
                if (major < 11)
                {
                    this.ShowWarningMessage(("ご利用中のPCにインストールされているInternetExplorer" + major.ToString() + "は、\r\nヤフオク!が推奨するバージョン11に満たないため、サイトの表示を正常に行えない可能性があります。\r\n\r\n可能な場合はInternetExplorerをアップデートしてください。"), "InternetExplorerのバージョンについて");
                }
                emulationKey.SetValue(exeName, major * 0x3e8, RegistryValueKind.DWord);
                // The value is capped at 0x186a0. Major 9 gives 90000, while major 11 gives
                // 110000, which is capped to 100000.
                compatibleModeKey.SetValue(exeName, Math.Min(major * 0x2710, 0x186a0), RegistryValueKind.DWord);
                emulationKey.Close();
                compatibleModeKey.Close();
            }
            catch (Exception exception)
            {
                ExceptionForm errorForm = new ExceptionForm(exception, "ブラウザコンポーネントの設定に失敗しました");
                // Shown modeless, so the caller carries on while the error is visible.
                errorForm.Show();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
