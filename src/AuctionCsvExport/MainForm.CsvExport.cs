/*
 * Builds CSV files from the rows selected in AuctionGrid, in four layouts: an address-label list,
 * two shipping-label layouts that share most of their fields, and a post-office print layout with
 * a header row. Each handler follows the same path. It returns unless currentTab is the selected
 * tab, requires at least one selected row, and proposes a file name from the current time and
 * Database.GetDatabaseName(). After the dialog is confirmed it calls SaveItemDetails, then reads
 * each selected row's record through Database.GetItemDetail and appends one line per row to a
 * StringBuilder. It writes the file in Shift_JIS and offers to open it. A sharing-violation
 * IOException shows a notice, and any other exception is shown in an ExceptionForm.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.Text;
using WelvaTix.NaviBrowser.Data;
using Formatting;

namespace AuctionCsvExport
{
	public partial class MainForm : System.Windows.Forms.Form
	{	
		//----------
		// CSV出力
		//----------
		private void ExportAddressLabelCsv(object sender, System.EventArgs eventArgs)
		{
			// 実行
			if (MainTabs.SelectedTab != currentTab) {
				// The handler does nothing unless its own tab, currentTab, is the one showing in
				// MainTabs.
				return;
			}
			
			// 選択されてない場合
			if (AuctionGrid.SelectedRows.Count == 0) {
				// With no selected rows, no dialog is shown and no file is written.
				ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
				return;
			}
			
			try {
				// The time uses hyphens instead of colons because Windows file names cannot
				// contain colons.
				csvSaveDialog.FileName = "宛名ラベル[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + Database.GetDatabaseName() + "].csv";
				
				// ダイアログ表示
				if (csvSaveDialog.ShowDialog() == DialogResult.OK && csvSaveDialog.FileName != "") {
					
					// SaveItemDetails runs before any record is read below, so the reads see
					// whatever it stores.
					SaveItemDetails();
					
					StringBuilder builder = new StringBuilder();
					// Rows are walked in grid order, not in the order they were selected, so the
					// CSV lines follow the grid's current sort.
					foreach (DataGridViewRow dr in AuctionGrid.Rows) {
						if (dr.Selected) {
							// Cells 1 and 3 are the lookup keys. An empty cell makes Value null,
							// and the ToString call then throws into the general error window.
							SQLiteDataReader reader = Database.GetItemDetail(dr.Cells[1].Value.ToString(), dr.Cells[3].Value.ToString());
							// A null reader skips the row without writing a line, so the file can
							// have fewer lines than there are selected rows.
							if (reader != null) {
								
								// 郵便番号
								string zipcode = JapaneseText.NormalizeDigits(reader["zipcode"].ToString().Replace("\"", ""));
								// A 7-character code gets a hyphen after the third character, so
								// "1234567" becomes "123-4567". Any other length, such as a code
								// already holding a hyphen, is written unchanged. Quotes were
								// stripped above because this field is written unquoted.
								if (zipcode.Length == 7) {
									zipcode = zipcode.Substring(0, 3) + "-" + zipcode.Substring(3);
								}
								// The address is quoted with inner quotes doubled, so embedded
								// line breaks stay inside one CSV field.
								builder.Append(zipcode + ",");
								
								// 住所
								builder.Append("\"" + reader["address"].ToString().Replace("\"", "\"\"") + "\",");
								
								// 名前(氏名)
								if (reader["name"].ToString().Length > 0) {
									// The honorific is added only when there is a name. An empty
									// name still writes an empty quoted field, so every line has
									// four fields.
									builder.Append("\"" + reader["name"].ToString().Replace("\"", "\"\"") + " 様\",");
								} else {
									builder.Append("\"\",");
								}
								
								// 電話番号
								builder.AppendLine("\"" + JapaneseText.FormatPhoneNumber(reader["tel"].ToString()).Replace("\"", "\"\"") + "\"");
								reader.Close();
							}
						}
					}
					
					// The whole text is written in one call, replacing any existing file. If every
					// reader was null, the file is empty.
					File.WriteAllText(csvSaveDialog.FileName, builder.ToString(), Encoding.GetEncoding("Shift_JIS"));
					// On Yes the saved path is passed to Process.Start.
					if (MessageBox.Show("作成したCSVファイル(宛名ラベル用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						Process.Start(csvSaveDialog.FileName);
					}
				}
				
			} catch (IOException e) when (e.Message.Contains("別のプロセスで使用されているため")) {
				// This tests for the Japanese text of the sharing-violation message, so it only
				// matches when that localized message is present. Any other IOException goes to
				// the error window below.
				ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
				
			} catch (Exception e) {
				// The form is shown modally and disposed as soon as it closes.
				ExceptionForm w = new ExceptionForm(e, "CSVファイル作成時にエラーが発生しました。");
				w.ShowDialog();
				w.Dispose();
			}
		}
		
		
		//----------
		// CSV出力 ヤマトB2 
		//----------
		private void ExportYamatoB2Csv(object sender, System.EventArgs eventArgs) 
		{
			// 実行
			if (MainTabs.SelectedTab != currentTab) {
				return;
			}
			
			// 選択されてない場合
			if (AuctionGrid.SelectedRows.Count == 0) {
				ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
				return;
			}
			
			try {
				// The same name pattern as the label export, with a different prefix.
				csvSaveDialog.FileName = "ヤマトB2[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + Database.GetDatabaseName() + "].csv";
				
				// ダイアログ表示
				if (csvSaveDialog.ShowDialog() == DialogResult.OK && csvSaveDialog.FileName != "") {
					
					SaveItemDetails();
					
					StringBuilder builder = new StringBuilder();
					foreach (DataGridViewRow dr in AuctionGrid.Rows) {
						if (dr.Selected) {
							SQLiteDataReader reader = Database.GetItemDetail(dr.Cells[1].Value.ToString(), dr.Cells[3].Value.ToString());
							if (reader != null) {
								// オークションID-落札者ID
								string aid = reader["aid"].ToString() + "-" + reader["yid"].ToString();
								// The ID pair is capped at 20 characters. For example, a
								// 12-character aid and a 10-character yid make 23 characters with
								// the hyphen, and the last 3 characters of yid are cut.
								if (aid.Length > 20) {
									aid = aid.Substring(0, 20);
								}
								builder.Append(aid + ",");
								
								// 送り状種類
								if (reader["shipafter"].ToString() == "1") {
									// A shipafter value of "1" selects type code 5, and any other
									// value selects 0. Two empty fields follow.
									builder.Append("5,,,");
								} else {
									builder.Append("0,,,");
								}
								
								// 出荷日
								builder.Append(DateTime.Now.ToString("yyyy/MM/dd") + ",,,,");
								
								// お届け先電話番号
								builder.Append("\"" + JapaneseText.FormatPhoneNumber(reader["tel"].ToString()).Replace("\"", "") + "\",,");
								
								// お届け先郵便番号
								string zipcode = JapaneseText.NormalizeDigits(reader["zipcode"].ToString().Replace("\"", ""));
								if (zipcode.Length == 7) {
									zipcode = zipcode.Substring(0, 3) + "-" + zipcode.Substring(3);
								}
								builder.Append(zipcode + ",");
								
								// お届け先住所
								if (reader["address"].ToString().Trim().Contains("\r\n")) {
									string[] split = reader["address"].ToString().Trim().Replace("\r\n", "\n").Split('\n');
									// Exactly two lines, the first up to 32 characters and the
									// second up to 16, go into two fields as written. A three-line
									// address, or one with lines that are too long, falls through
									// to the joined form.
									if (split.Length == 2 && split[0].Length <= 32 && split[1].Length <= 16) {
										builder.Append("\"" + split[0].Replace("\"", "\"\"") + "\",\"" + split[1].Replace("\"", "\"\"") + "\",,,");
									} else {
										// CRLF becomes a space and the text is cut at 32
										// characters. A 40-character result gives 32 + 8, and the
										// second piece is not capped at 16 here. Each branch ends
										// with the same commas, so the following columns stay
										// aligned.
										string v = reader["address"].ToString().Trim().Replace("\r\n", " ");
										if (v.Length > 32) {
											builder.Append("\"" + v.Substring(0, 32).Replace("\"", "\"\"") + "\",\"" + v.Substring(32).Replace("\"", "\"\"") + "\",,,");
										} else {
											builder.Append("\"" + v.Replace("\"", "\"\"") + "\",,,,");
										}
									}
								} else {
									// The single-line address uses the same 32-character cut as
									// the joined form above.
									string address = reader["address"].ToString().Trim();
									if (address.Length > 32) {
										builder.Append("\"" + address.Substring(0, 32).Replace("\"", "\"\"") + "\",\"" + address.Substring(32).Replace("\"", "\"\"") + "\",,,");
									} else {
										builder.Append("\"" + address.Replace("\"", "\"\"") + "\",,,,");
									}
								}
								
								// お届け先名
								builder.Append("\"" + reader["name"].ToString().Replace("\"", "\"\"") + "\",,,,");
								
								// ご依頼主電話番号
								builder.Append(AppConfig.YamatoTel != "" ? AppConfig.YamatoTel + ",," : "[依頼主電話番号],,");
								
								// ご依頼主郵便番号
								builder.Append(AppConfig.YamatoZip != "" ? AppConfig.YamatoZip + "," : "[依頼主郵便番号],");
								
								// ご依頼主住所
								builder.Append(AppConfig.YamatoAddress1 != "" ? AppConfig.YamatoAddress1 + "," + AppConfig.YamatoAddress2 + "," : "[依頼主住所],[依頼主住所(建物名)],");
								
								// ご依頼主名
								builder.Append(AppConfig.YamatoName != "" ? AppConfig.YamatoName + ",,," : "[依頼主名],,,");
								
								// 品名
								string title = reader["title"].ToString();
								// Quotes are doubled in each piece after the split, so no doubled
								// pair is cut apart. Above 50 characters, only the first two
								// 25-character pieces are written. For example, a 60-character
								// title gives 25 + 25, and the last 10 are not written.
								if (title.Length > 50) {
									builder.Append("\"" + title.Substring(0, 25).Replace("\"", "\"\"") + "\",,\"" + title.Substring(25, 25).Replace("\"", "\"\"") + "\",,,,,,,,,,");
								} else if (title.Length > 25) {
									builder.Append("\"" + title.Substring(0, 25).Replace("\"", "\"\"") + "\",,\"" + title.Substring(25).Replace("\"", "\"\"") + "\",,,,,,,,,,");
								} else {
									// A short title is followed by twelve commas, matching the two
									// longer forms ("..." ,, "..." plus ten commas), so the
									// customer code below lands in the same column.
									builder.Append("\"" + title.Replace("\"", "\"\"") + "\",,,,,,,,,,,,");
								}
								
								// 請求先顧客コード
								builder.Append(AppConfig.YamatoID != "" ? "\"" + AppConfig.YamatoID + "\",," : "[請求先顧客コード],,");
								
								// 運賃管理番号
								builder.AppendLine(AppConfig.YamatoCode != "" ? "\"" + AppConfig.YamatoCode + "\"" : "[運賃管理番号]");
								reader.Close();
							}
						}
					}
					
					File.WriteAllText(csvSaveDialog.FileName, builder.ToString(), Encoding.GetEncoding("Shift_JIS"));
					if (MessageBox.Show("作成したCSVファイル(ヤマトB2用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						Process.Start(csvSaveDialog.FileName);
					}
				}
				
			} catch (IOException e) when (e.Message.Contains("別のプロセスで使用されているため")) {
				ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
				
			} catch (Exception e) {
				ExceptionForm w = new ExceptionForm(e, "CSVファイル作成時にエラーが発生しました。");
				w.ShowDialog();
				w.Dispose();
			}
		}
		
		
		//----------
		// CSV出力 ヤマトB2 DM便
		//----------
		private void ExportYamatoDmCsv(object sender, System.EventArgs eventArgs)
		{
			// 実行
			if (MainTabs.SelectedTab != currentTab) {
				return;
			}
			
			// 選択されてない場合
			if (AuctionGrid.SelectedRows.Count == 0) {
				ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
				return;
			}
			
			try {
				// This layout uses its own file-name prefix but the same time and database parts.
				csvSaveDialog.FileName = "ヤマトB2クロネコDM便[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + Database.GetDatabaseName() + "].csv";
				
				// ダイアログ表示
				if (csvSaveDialog.ShowDialog() == DialogResult.OK && csvSaveDialog.FileName != "") {
					
					SaveItemDetails();
					
					StringBuilder builder = new StringBuilder();
					foreach (DataGridViewRow dr in AuctionGrid.Rows) {
						if (dr.Selected) {
							SQLiteDataReader reader = Database.GetItemDetail(dr.Cells[1].Value.ToString(), dr.Cells[3].Value.ToString());
							if (reader != null) {
								// オークションID-落札者ID
								string aid = reader["aid"].ToString() + "-" + reader["yid"].ToString();
								if (aid.Length > 20) {
									aid = aid.Substring(0, 20);
								}
								builder.Append(aid + ",");
								
								// 送り状種類
								builder.Append("3,,,");
								
								// 出荷日
								builder.Append(DateTime.Now.ToString("yyyy/MM/dd") + ",,,,");
								
								// お届け先電話番号
								builder.Append("\"" + JapaneseText.FormatPhoneNumber(reader["tel"].ToString()).Replace("\"", "") + "\",,");
								
								// お届け先郵便番号
								string zipcode = JapaneseText.NormalizeDigits(reader["zipcode"].ToString().Replace("\"", ""));
								if (zipcode.Length == 7) {
									zipcode = zipcode.Substring(0, 3) + "-" + zipcode.Substring(3);
								}
								builder.Append(zipcode + ",");
								
								// お届け先住所
								if (reader["address"].ToString().Trim().Contains("\r\n")) {
									string[] split = reader["address"].ToString().Trim().Replace("\r\n", "\n").Split('\n');
									if (split.Length == 2 && split[0].Length <= 32 && split[1].Length <= 16) {
										builder.Append("\"" + split[0].Replace("\"", "\"\"") + "\",\"" + split[1].Replace("\"", "\"\"") + "\",,,");
									} else {
										string v = reader["address"].ToString().Trim().Replace("\r\n", " ");
										if (v.Length > 32) {
											builder.Append("\"" + v.Substring(0, 32).Replace("\"", "\"\"") + "\",\"" + v.Substring(32).Replace("\"", "\"\"") + "\",,,");
										} else {
											builder.Append("\"" + v.Replace("\"", "\"\"") + "\",,,,");
										}
									}
								} else {
									string address = reader["address"].ToString().Trim();
									if (address.Length > 32) {
										builder.Append("\"" + address.Substring(0, 32).Replace("\"", "\"\"") + "\",\"" + address.Substring(32).Replace("\"", "\"\"") + "\",,,");
									} else {
										builder.Append("\"" + address.Replace("\"", "\"\"") + "\",,,,");
									}
								}
								
								// お届け先名
								// 敬称
								builder.AppendLine("\"" + reader["name"].ToString().Replace("\"", "\"\"") + "\",,様");
								reader.Close();
							}
						}
					}
					
					// The file is written in the same encoding and with the same overwrite
					// behaviour as the other exports.
					File.WriteAllText(csvSaveDialog.FileName, builder.ToString(), Encoding.GetEncoding("Shift_JIS"));
					if (MessageBox.Show("作成したCSVファイル(ヤマトB2クロネコDM便用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						Process.Start(csvSaveDialog.FileName);
					}
				}
				
			} catch (IOException e) when (e.Message.Contains("別のプロセスで使用されているため")) {
				ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
				
			} catch (Exception e) {
				ExceptionForm w = new ExceptionForm(e, "CSVファイル作成時にエラーが発生しました。");
				w.ShowDialog();
				w.Dispose();
			}
		}
		
		
		//----------
		// CSV出力 ゆうプリR
		//----------
		private void ExportYupackPrintCsv(object sender, System.EventArgs eventArgs)
		{
			// 実行
			if (MainTabs.SelectedTab != currentTab) {
				return;
			}
			
			// 選択されてない場合
			if (AuctionGrid.SelectedRows.Count == 0) {
				ShowInfoMessage("出力するオークションを1件以上選択してください。", "選択エラー");
				return;
			}
			
			try {
				csvSaveDialog.FileName = "ゆうプリR[" + DateTime.Now.ToString("yyyy-MM-dd HH-mm") + "][" + Database.GetDatabaseName() + "].csv";
				
				// ダイアログ表示
				if (csvSaveDialog.ShowDialog() == DialogResult.OK && csvSaveDialog.FileName != "") {
					
					SaveItemDetails();
					
					// CSVヘッダー
					StringBuilder builder = new StringBuilder();
					// The header row of 21 quoted names is written before any record, so the file
					// has it even when no selected row could be read.
					builder.AppendLine("\"オークションID\",\"落札者ID\",\"郵便種別\",\"着払い\",\"郵便番号\",\"住所1\",\"住所2\",\"住所3\",\"氏名1\",\"氏名2\",\"電話番号\",\"メールアドレス\",\"品名\",\"依頼主郵便番号\",\"依頼主住所1\",\"依頼主住所2\",\"依頼主住所3\",\"依頼主名1\",\"依頼主名2\",\"依頼主電話番号\",\"依頼主メールアドレス\"");
					
					foreach (DataGridViewRow dr in AuctionGrid.Rows) {
						if (dr.Selected) {
							SQLiteDataReader reader = Database.GetItemDetail(dr.Cells[1].Value.ToString(), dr.Cells[3].Value.ToString());
							if (reader != null) {
								// オークションID
								builder.Append("\"" + reader["aid"].ToString() + "\",\"" + reader["yid"].ToString() + "\",");
								
								// 郵便種別
								if (reader["shipping"].ToString() == "-1") {
									// A shipping value of "-1" maps straight to "0" without the
									// table lookup.
									builder.Append("\"0\",");
								} else {
									string postCategory = "";
									// The first row of ShippingMethods whose ID matches gives the
									// method text. With no match, postCategory stays empty and
									// falls through to "0".
									foreach (DataRow item in ShippingMethods.Rows) {
										if (reader["shipping"].ToString() == item["ID"].ToString()) {
											postCategory = item["発送方法"].ToString();
											break;
										}
									}
									
									// The order of the tests matters. Since "定形外" contains "定形",
									// the 定形外/定型外 test must come before the plain 定形/定型 test, or
									// those methods would be coded "2" instead of "3".
									if (postCategory.Contains("ゆうパケット")) {
										builder.Append("\"9\",");
									} else if (postCategory.Contains("ポスパケット")) {
										builder.Append("\"5\",");
									} else if (postCategory.Contains("定形外") || postCategory.Contains("定型外") || postCategory.Contains("普通郵便")) {
										builder.Append("\"3\",");
									} else if (postCategory.Contains("定形") || postCategory.Contains("定型")) {
										builder.Append("\"2\",");
									} else if (postCategory.Contains("ゆうメール") || postCategory.Contains("冊子小包")) {
										builder.Append("\"1\",");
									} else {
										builder.Append("\"0\",");
									}
								}
								
								// 着払い
								builder.Append("\"" + reader["shipafter"].ToString() + "\",");
								
								// 郵便番号
								builder.Append("\"" + JapaneseText.NormalizeDigits(reader["zipcode"].ToString().Replace("\"", "")) + "\",");
								
								// 住所1
								// 住所2
								// 住所3
								if (reader["address"].ToString().Trim().Contains("\r\n")) {
									string[] split = reader["address"].ToString().Trim().Replace("\r\n", "\n").Split('\n');
									// Three lines of up to 25 characters each fill the three
									// fields as written. Two such lines leave the third field
									// empty.
									if (split.Length == 3 && split[0].Length <= 25 && split[1].Length <= 25 && split[2].Length <= 25) {
										builder.Append("\"" + split[0].Replace("\"", "\"\"") + "\",\"" + split[1].Replace("\"", "\"\"") + "\",\"" + split[2].Replace("\"", "\"\"") + "\",");
									} else if (split.Length == 2 && split[0].Length <= 25 && split[1].Length <= 25) {
										builder.Append("\"" + split[0].Replace("\"", "\"\"") + "\",\"" + split[1].Replace("\"", "\"\"") + "\",,");
									} else {
										// Otherwise CRLF becomes a space and the text is cut at 25
										// and 50. A 60-character result gives 25, 25 and 10, and
										// the third piece has no cap.
										string v = reader["address"].ToString().Trim().Replace("\r\n", " ");
										if (v.Length > 50) {
											builder.Append("\"" + v.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + v.Substring(25, 25).Replace("\"", "\"\"") + "\",\"" + v.Substring(50).Replace("\"", "\"\"") + "\",");
										} else if (v.Length > 25) {
											builder.Append("\"" + v.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + v.Substring(25).Replace("\"", "\"\"") + "\",,");
										} else {
											builder.Append("\"" + v.Replace("\"", "\"\"") + "\",,,");
										}
									}
								} else {
									// A single-line address uses the same 25/50 cut, so every
									// branch writes exactly three address fields.
									string address = reader["address"].ToString().Trim();
									if (address.Length > 50) {
										builder.Append("\"" + address.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + address.Substring(25, 25).Replace("\"", "\"\"") + "\",\"" + address.Substring(50).Replace("\"", "\"\"") + "\",");
									} else if (address.Length > 25) {
										builder.Append("\"" + address.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + address.Substring(25).Replace("\"", "\"\"") + "\",,");
									} else {
										builder.Append("\"" + address.Replace("\"", "\"\"") + "\",,,");
									}
								}
								
								// 氏名1
								// 氏名2
								string name = reader["name"].ToString().Replace("\r\n", " ");
								if (name.Length > 25) {
									builder.Append("\"" + name.Substring(0, 25).Replace("\"", "\"\"") + "\",\"" + name.Substring(25).Replace("\"", "\"\"") + "\",");
								} else {
									builder.Append("\"" + name.Replace("\"", "\"\"") + "\",,");
								}
								
								// 電話番号
								builder.Append("\"" + JapaneseText.FormatPhoneNumber(reader["tel"].ToString()).Replace("\"", "") + "\",");
								
								// メールアドレス
								builder.Append("\"" + reader["mail"].ToString().Replace("\"", "") + "\",");
								
								// 品名
								builder.Append("\"" + reader["title"].ToString().Replace("\"", "\"\"") + "\",");
								
								// 依頼主郵便番号
								builder.Append("\"" + (AppConfig.YupackZip != "" ? AppConfig.YupackZip + "\"," : "[依頼主郵便番号]\",")); 
								
								// 依頼主住所1									
								// 依頼主住所2
								// 依頼主住所3
								builder.Append("\"" + (AppConfig.YupackAddress1 != "" ? AppConfig.YupackAddress1 + "\",\"" + AppConfig.YupackAddress2 + "\",\"" + AppConfig.YupackAddress3 + "\"," : "[依頼主住所1]\",\"[依頼主住所2]\",\"[依頼主住所3]\","));
								
								// 依頼主名1
								// 依頼主名2
								builder.Append("\"" + (AppConfig.YupackName1 != "" ? AppConfig.YupackName1 + "\",\"" + AppConfig.YupackName2 + "\"," : "[依頼主名1]\",\"[依頼主名2]\","));
								
								// 依頼主電話番号
								builder.Append("\"" + (AppConfig.YupackTel != "" ? AppConfig.YupackTel + "\"," : "[依頼主電話番号]\","));
								
								// 依頼主メールアドレス
								builder.AppendLine("\"" + (AppConfig.YupackMail != "" ? AppConfig.YupackMail + "\"" : "[依頼主メールアドレス]\""));
								reader.Close();
							}
						}
					}
					
					File.WriteAllText(csvSaveDialog.FileName, builder.ToString(), Encoding.GetEncoding("Shift_JIS"));
					if (MessageBox.Show("作成したCSVファイル(ゆうパックプリントR用)を開きますか？\r\n\r\n※フォーマットの不備やご要望がございましたらお問合せ下さい。", "CSV出力完了", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						// On Yes the saved file is passed to Process.Start, as in the other
						// exports.
						Process.Start(csvSaveDialog.FileName);
					}
				}
				
			} catch (IOException e) when (e.Message.Contains("別のプロセスで使用されているため")) {
				ShowInfoMessage("指定のファイルは別のソフトウェアで開かれているため上書きすることができません。\r\n別名で保存するか、ファイルを開いているソフトウェアを終了してから再度実行して下さい。", "お知らせ");
				
			} catch (Exception e) {
				ExceptionForm w = new ExceptionForm(e, "CSVファイル作成時にエラーが発生しました。");
				w.ShowDialog();
				w.Dispose();
			}
		}
	}
}
