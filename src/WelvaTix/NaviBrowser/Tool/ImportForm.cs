/*
 * Guides the user through three steps to import trades from an older data folder into the current
 * database. First it copies the current database file into a backup folder. Next it accepts a data
 * folder only if the path ends with the logged-in user id and the folder holds the expected list
 * files. Then it deserializes those lists, each item's .info file and its .xml message file into
 * auctions, buyers and messages, and hands all three lists to the database in one call. Buttons
 * are enabled one step at a time, ListingMode picks which list file is read, and a successful
 * import makes closing the form restart the program.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using WelvaTix.NaviBrowser.Data;
using App.Parsing;

namespace WelvaTix.NaviBrowser.Tool
{
	public partial class ImportForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner window; the form reads Database, DataFolder and ListingMode from it and later asks
		/// it to run the restart.
		/// </summary>
		private AuctionCsvExport.MainForm mainForm;
		
		/// <summary>
		/// The database name, used both as the database file name and as the suffix the chosen old
		/// folder path must end with.
		/// </summary>
		private string userId = "";
		
		/// <summary>
		/// Set only when ImportRecords returns true; FormClosing reads it to decide on a restart.
		/// </summary>
		private bool imported;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button makeBackup;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label currentID;
		private System.Windows.Forms.TextBox oldDataFolder;
		private System.Windows.Forms.Button selectFolder;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button startImport;
		private System.Windows.Forms.CheckBox isOverride;
		private System.Windows.Forms.TextBox backupFile;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.TextBox logArea;
		private System.Windows.Forms.Label label3;
		
		/// <summary>
		/// InitializeComponent must run first, because the constructor appends the id to the label
		/// text that InitializeComponent sets as a prefix.
		/// </summary>
		public ImportForm(AuctionCsvExport.MainForm owner)
		{
			InitializeComponent();
			mainForm = owner;
			userId = mainForm.Database.GetDatabaseName();
			currentID.Text = currentID.Text + mainForm.Database.GetDatabaseName();
			folderBrowserDialog.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
		}
		
		private void makeBackup_Click(object sender, System.EventArgs e)
		{
			// For a user id "abc", the source is DataFolder\abc.db3 and the backup name carries a
			// timestamp down to the second, so each backup made at a different second gets its own
			// file.
			string dbFile = mainForm.DataFolder + "\\" + userId + ".db3";
			string backupPath = mainForm.DataFolder + "\\backup\\" + userId + "(インポート前)." + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".db3";
			if (!System.IO.File.Exists(dbFile))
			{
				System.Windows.Forms.MessageBox.Show("バックアップ元のデータベースファイルが見つかりません。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
			else
			{
				// CreateDirectory leaves an existing folder alone, so the Exists check that
				// follows only confirms the folder is there.
				System.IO.Directory.CreateDirectory(mainForm.DataFolder + "\\backup");
				if (!System.IO.Directory.Exists(mainForm.DataFolder + "\\backup"))
				{
					System.Windows.Forms.MessageBox.Show("バックアップフォルダが作成できません。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				else
				{
					// File.Copy is called without overwrite; the Exists check afterwards confirms
					// the copy landed before step 2 is unlocked.
					System.IO.File.Copy(dbFile, backupPath);
					if (!System.IO.File.Exists(backupPath))
					{
						System.Windows.Forms.MessageBox.Show("バックアップファイルの作成に失敗しました。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						// Disabling the backup button allows one backup per opening of the form
						// and unlocks folder selection as step 2.
						backupFile.Text = backupPath;
						makeBackup.Enabled = false;
						selectFolder.Enabled = true;
						if (System.Windows.Forms.MessageBox.Show("バックアップファイルの作成に成功しました。\r\nバックアップフォルダを確認しますか？", "バックアップ完了", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
						{
							System.Diagnostics.Process.Start(mainForm.DataFolder + "\\backup");
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Step 2 accepts a folder only when its path ends with the user id and it holds the two
		/// list files that startImport_Click will open for the current ListingMode.
		/// </summary>
		private void selectFolder_Click(object sender, System.EventArgs e)
		{
			if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string selectedPath = folderBrowserDialog.SelectedPath;
				// The id is appended to ".+" and anchored with "$", so for id "abc" the path
				// "C:\data\abc" matches and "C:\data\abcd" does not.
				if (!System.Text.RegularExpressions.Regex.IsMatch(selectedPath, ".+" + userId + "$"))
				{
					System.Windows.Forms.MessageBox.Show("選択したフォルダは現在ログイン中のユーザーIDと一致しません。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				else
				{
					// With ListingMode 1 the folder must hold closeitems.xml and backupitems.xml;
					// with any other mode it must hold wonitems.xml and backupitems.xml.
					if (mainForm.ListingMode != 1)
					{
						if (!System.IO.File.Exists(selectedPath + "\\wonitems.xml") || !System.IO.File.Exists(selectedPath + "\\backupitems.xml"))
						{
							System.Windows.Forms.MessageBox.Show("選択したフォルダは取引ナビブラウザのデータフォルダではありません。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
							return;
						}
					}
					else if (!System.IO.File.Exists(selectedPath + "\\closeitems.xml") || !System.IO.File.Exists(selectedPath + "\\backupitems.xml"))
					{
						System.Windows.Forms.MessageBox.Show("選択したフォルダは取引ナビブラウザのデータフォルダではありません。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
						return;
					}
					// Selection succeeded, so step 3 (import and the override choice) is unlocked.
					oldDataFolder.Text = selectedPath;
					startImport.Enabled = true;
					isOverride.Enabled = true;
					System.Windows.Forms.MessageBox.Show("データフォルダの選択に成功しました。\r\n手順3へ進んでください。", "手順3へ進む", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
			}
		}
		
		/// <summary>
		/// Confirms the settings, locks the controls, and reads one of two list pairs chosen by
		/// ListingMode. It then loops over ended items and completed items and stores everything
		/// through a single ImportRecords call. Per-item errors ask whether to skip the item, and
		/// answering No leaves the handler before anything is stored.
		/// </summary>
		private void startImport_Click(object sender, System.EventArgs e)
		{
			// The summary shows the user id, folder and override choice; the confirmation dialog
			// defaults to No.
			StringBuilder sb = new StringBuilder();
			
			sb.AppendLine("以下の内容でデータのインポートを実行しますか？\r\n");
			sb.AppendLine("【ユーザーID】" + userId);
			sb.AppendLine("【データフォルダ】\r\n" + oldDataFolder.Text);
			sb.AppendLine("【データ優先度】" + (isOverride.Checked ? "旧バージョンのデータを上書きする" : "新バージョンのデータを優先"));

			// 実行確認
			DialogResult result = MessageBox.Show(
				sb.ToString(),
				"設定の確認",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Asterisk, 
				MessageBoxDefaultButton.Button2
			);

			// 実行拒否・特になにもしない
			if (result == DialogResult.No) {
				return;
			}

			// 各種操作を不能にして、インポート作業開始
			isOverride.Enabled = false;
			// These stay disabled during the import; only a failure to read the list files turns
			// them back on.
			selectFolder.Enabled = false;
			startImport.Enabled = false;

			// インポート元のフォルダパス
			string folder = oldDataFolder.Text;

			// XMLシリアライズ用のインスタンス
			XmlSerializer serializer;

			// XML読み込み用のファイルストリーム
			FileStream stream;

			// 終了・取引フォルダのXMLをそれぞれ読み込む
			AuctionList endedItems, backupItems;

			#region 終了リスト(closeitems.xml)からのインポート
			
			// ListingMode 1 reads closeitems.xml as the ended list and marks every imported
			// auction as sold = 1.
			if (mainForm.ListingMode == 1)
			{
				logArea.AppendText("[終了リスト] " + folder + "\\closeitems.xml\r\n");

				// One AuctionList serializer reads both list files; it is replaced by an
				// Information serializer before the per-item files are read.
				serializer = new XmlSerializer(typeof(AuctionList));
				try
				{
					using (stream = new FileStream(folder + "\\closeitems.xml", FileMode.Open))
					{
						endedItems = (AuctionList)serializer.Deserialize(stream);
					}

					logArea.AppendText("[取引完了リスト] " + folder + "\\backupitems.xml\r\n");

					using (stream = new FileStream(folder + "\\backupitems.xml", FileMode.Open))
					{
						backupItems = (AuctionList)serializer.Deserialize(stream);
					}
				}
				catch (Exception ex)
				{
					// Nothing is stored when a list can't be read, and the steps are offered again.
					MessageBox.Show("リストファイルの読み込みに失敗しました。\r\n" + ex.Message, "ファイル読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					isOverride.Enabled = true;
					selectFolder.Enabled = true;
					startImport.Enabled = true;
					return;
				}

				// 取引データ読み込み用にXMLシリアライズのインスタンスを再定義する
				serializer = new XmlSerializer(typeof(Information));

				// 全体の件数をカウントしておく（ログ出力のため）
				int total = endedItems.Count + backupItems.Count;

				// データテーブルの読み込みは一括で行う
				List<AuctionItem> auctions = new List<AuctionItem>();
				// Rows are only collected here; nothing reaches the database until ImportRecords
				// at the end, so returning early stores nothing.
				List<Buyer> users = new List<Buyer>();
				List<MailMessage> messages = new List<MailMessage>();

				#region 終了オークションの読み込み

				// The counter is 1-based for the "i/total" log text. With 3 ended and 2 completed
				// items, ended items log 1/5 to 3/5 and completed items log 4/5 and 5/5 through
				// endedItems.Count + i.
				if (endedItems.Count > 0)
				{
					for (int i = 1; i <= endedItems.Count; i++)
					{
						AucItem listItem = endedItems.AucItems[i - 1];

						// Dots are removed first and then everything from the first hyphen is cut,
						// so "ab.c-1" becomes "abc-1" and then "abc".
						AuctionItem auction = new AuctionItem(listItem.AucId.Replace(".", ""));

						// aidに枝番が含まれている場合は除去する
						if (auction.AuctionId.Contains("-")) {
							auction.AuctionId = auction.AuctionId.Substring(0, auction.AuctionId.IndexOf("-"));
						}

						auction.UserId = listItem.UserId;
						auction.base_title = listItem.Title;

						try
						{
							// A price such as "1,200 円" loses its commas and its " 円" suffix and
							// parses to 1200. Any parse failure here jumps to the catch and the
							// item is not added.
							auction.base_quantity = int.Parse(listItem.Quantity);
							auction.base_price = int.Parse(listItem.Price.Replace(",", "").Replace(" 円", ""));
							auction.rating = 0;
							// The stored status is the list status minus one.
							auction.status = listItem.Status - 1;
							// Only the exact text "False" gives 0; any other value, empty
							// included, gives 1.
							auction.bold = (listItem.IsBold == "False") ? 0 : 1;
							auction.endtime = DateTime.Parse(listItem.Time);
							// Items that are not completed get 1970-01-01 as a placeholder
							// completion date, with completed = 0.
							auction.completed_date = DateTime.Parse("1970-01-01");
							auction.completed = 0;
							auction.manual = 1;
							auction.sold = 1;

							// Ended items keep their .info files in the folder root. A missing
							// file is only logged, so no auction is added, yet the message step
							// below still runs for that item.
							if (System.IO.File.Exists(folder + "\\" + listItem.AucId + ".info"))
							{
								logArea.AppendText("[取引データ(" + i + "/" + total + ")] " + folder + "\\" + listItem.AucId + ".info\r\n");

								Information info;
								using (stream = new FileStream(folder + "\\" + listItem.AucId + ".info", FileMode.Open))
								{
									info = (Information)serializer.Deserialize(stream);
								}

								// Values from the .info file fill the working fields, and the
								// list's title, quantity and price stay in the base_ fields.
								auction.title = info.Name;
								auction.price = info.AucPrice;
								auction.quantity = info.Quantity;
								auction.shipcost = info.Cost;
								auction.shipafter = (info.Costchk == false) ? 0 : 1;
								auction.fee = info.Service;
								auction.custom1 = info.Custom1;
								auction.custom2 = info.Custom2;
								auction.custom3 = info.Custom3;
								auction.memo = info.Memo.Replace("<br>", "\r\n");

								// The auction is added together with its buyer once every field
								// is read, so an item excluded after an error leaves neither.
								Buyer user = new Buyer(listItem.UserId);

								user.name = info.UserName;
								user.zipcode = info.Zip;
								user.address = info.Address.Replace("<br>", "\r\n");
								user.tel = info.Tel;
								user.mail = info.Mail;
								user.refusal_eval = (info.NonEval) ? 1 : 0;

								// The auction and its buyer are appended in the same step, so the
								// two lists stay the same length and in the same order.
								auctions.Add(auction);
								users.Add(user);
							}
							else
							{
								logArea.AppendText("[エラー(" + i + "/" + total + ")] " + folder + "\\" + listItem.AucId + ".info が見つかりません。\r\n");
							}
						}
						catch
						{
							// Yes goes on to this item's messages; No leaves the handler without
							// calling ImportRecords.
							if (MessageBox.Show("次の商品の処理中にエラーが発生しました。\r\n[" + auction.AuctionId + "] " + auction.base_title + "\r\n\r\nこの商品を除外してインポートを続けますか？", "ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No) {
								return;
							}
						}

						// The message step runs whatever happened in the .info step, so messages
						// can be collected for an item whose auction was not added.
						try
						{
							if (System.IO.File.Exists(folder + "\\" + listItem.AucId + ".xml"))
							{
								logArea.AppendText("[メッセージ(" + i + "/" + total + ")] " + folder + "\\" + listItem.AucId + ".xml\r\n");

								string xmldata = System.IO.File.ReadAllText(folder + "\\" + listItem.AucId + ".xml");

								// The pattern takes an outer Message element holding UserId,
								// Subject, Time and an inner Message, in that order with
								// whitespace between them. Singleline lets a body span lines, and
								// the lazy groups stop at the first closing tag. Senders with
								// characters other than letters, digits or underscore are not
								// matched.
								MatchCollection messageMatches = Regex.Matches(
									xmldata,
									@"<Message>\s+<UserId>(?<SENDER>[0-9a-zA-Z_]+?)</UserId>\s+<Subject>(?<SUBJECT>.+?)</Subject>\s+<Time>(?<DATE>.+?)</Time>\s+<Message>(?<MESSAGE>.+?)</Message>",
									RegexOptions.Compiled | RegexOptions.Singleline);

								// Numbers count down in file order: with 3 matches, the first gets
								// 3, the second 2 and the last 1.
								for (int x = 0; x < messageMatches.Count; x++)
								{
									DateTime date;
									try {
										// A date that cannot be parsed becomes 1970-01-01 rather
										// than dropping the message.
										date = DateTime.Parse(messageMatches[x].Groups["DATE"].Value);
									} catch {
										date = DateTime.Parse("1970-01-01");
									}

									// The body is HTML-unescaped first and then uppercase <BR> is
									// turned into CRLF; the last argument is passed as -1.
									MailMessage message = new MailMessage(
										auction.AuctionId,
										auction.UserId,
										messageMatches.Count - x,
										messageMatches[x].Groups["SENDER"].Value,
										messageMatches[x].Groups["SUBJECT"].Value,
										AuctionPageParser.UnescapeHtml(messageMatches[x].Groups["MESSAGE"].Value).Replace("<BR>", "\r\n"),
										date,
										-1
									);

									messages.Add(message);
								}
							}
							else
							{
								logArea.AppendText("[エラー(" + i + "/" + total + ")] " + folder + "\\" + listItem.AucId + ".xml が見つかりません。\r\n");
							}
						} catch {
							// Messages added before the exception stay in the list; Yes skips only
							// the rest of this item's messages.
							if (MessageBox.Show("次の商品のメッセージ処理中にエラーが発生しました。\r\n[" + auction.AuctionId + "] " + auction.base_title + "\r\n\r\nこの商品のメッセージを除外してインポートを続けますか？", "ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No) {
								return;
							}
						}
					}
				}

				#endregion

				#region 取引完了オークションの読み込み

				// Items with status 1 are skipped here, and every other status is imported as
				// completed.
				if (backupItems.Count > 0)
				{
					for (int i = 1; i <= backupItems.Count; i++)
					{
						AucItem listItem = backupItems.AucItems[i - 1];

						// 取引中のオークションは上記の終了リストから読み込んでいる
						if (listItem.Status != 1)
						{
							AuctionItem auction = new AuctionItem(listItem.AucId.Replace(".", ""));

							// aidに枝番が含まれている場合は除去する
							if (auction.AuctionId.Contains("-")) {
								auction.AuctionId = auction.AuctionId.Substring(0, auction.AuctionId.IndexOf("-"));
							}

							auction.UserId = listItem.UserId;
							auction.base_title = listItem.Title;

							try
							{
								auction.base_quantity = int.Parse(listItem.Quantity);
								auction.base_price = int.Parse(listItem.Price.Replace(",", "").Replace(" 円", ""));
								auction.rating = 0;
								// Here status is parsed from the IsBold field and bold is always
								// 0.
								auction.status = int.Parse(listItem.IsBold);
								auction.bold = 0;

								// 落札日時が取れない場合はリストの日時を設定する
								try {
									// If Text fails, Time is tried. If Time fails too, the
									// exception reaches the outer catch and the item is offered
									// for exclusion.
									auction.endtime = DateTime.Parse(listItem.Text);
								} catch {
									auction.endtime = DateTime.Parse(listItem.Time);
								}

								// リストの日時が取れない場合は現在日時を設定する
								try {
									auction.completed_date = DateTime.Parse(listItem.Time);
								} catch {
									auction.completed_date = DateTime.Now;
								}
								
								// Completed items are flagged completed = 1 and, in this branch,
								// sold = 1.
								auction.completed = 1;
								auction.manual = 1;
								auction.sold = 1;

								// Completed items keep their .info and .xml files under the backup
								// subfolder.
								if (System.IO.File.Exists(folder + "\\backup\\" + listItem.AucId + ".info"))
								{
									// The progress index continues after the ended items so the
									// log counts up to total.
									logArea.AppendText("[取引データ(" + (endedItems.Count + i) + "/" + total + ")] " + folder + "\\backup\\" + listItem.AucId + ".info\r\n");

									Information info;
									using (stream = new FileStream(folder + "\\backup\\" + listItem.AucId + ".info", FileMode.Open))
									{
										info = (Information)serializer.Deserialize(stream);
									}

									auction.title = info.Name;
									auction.price = info.AucPrice;
									auction.quantity = info.Quantity;
									auction.shipcost = info.Cost;
									auction.shipafter = (info.Costchk == false) ? 0 : 1;
									auction.fee = info.Service;
									auction.custom1 = info.Custom1;
									auction.custom2 = info.Custom2;
									auction.custom3 = info.Custom3;
									auction.memo = info.Memo.Replace("<br>", "\r\n");

									Buyer user = new Buyer(listItem.UserId);

									user.name = info.UserName;
									user.zipcode = info.Zip;
									user.address = info.Address.Replace("<br>", "\r\n");
									user.tel = info.Tel;
									user.mail = info.Mail;
									user.refusal_eval = (info.NonEval) ? 1 : 0;

									auctions.Add(auction);
									users.Add(user);
								}
								else
								{
									logArea.AppendText("[エラー(" + (endedItems.Count + i) + "/" + total + ")] " + folder + "\\backup\\" + listItem.AucId + ".info が見つかりません。\r\n");
								}
							}
							catch
							{
								if (MessageBox.Show("次の商品の処理中にエラーが発生しました。\r\n[" + auction.AuctionId + "] " + auction.base_title + "\r\n\r\nこの商品を除外してインポートを続けますか？", "ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No) {
									return;
								}
							}

							try
							{
								if (System.IO.File.Exists(folder + "\\backup\\" + listItem.AucId + ".xml"))
								{
									logArea.AppendText("[メッセージ(" + (endedItems.Count + i) + "/" + total + ")] " + folder + "\\backup\\" + listItem.AucId + ".xml\r\n");

									string xmldata = System.IO.File.ReadAllText(folder + "\\backup\\" + listItem.AucId + ".xml");

									MatchCollection messageMatches = Regex.Matches(
										xmldata,
										@"<Message>\s+<UserId>(?<SENDER>[0-9a-zA-Z_]+?)</UserId>\s+<Subject>(?<SUBJECT>.+?)</Subject>\s+<Time>(?<DATE>.+?)</Time>\s+<Message>(?<MESSAGE>.+?)</Message>",
										RegexOptions.Compiled | RegexOptions.Singleline);

									for (int x = 0; x < messageMatches.Count; x++)
									{
										DateTime date;
										try {
											date = DateTime.Parse(messageMatches[x].Groups["DATE"].Value);
										} catch {
											date = DateTime.Parse("1970-01-01");
										}

										MailMessage message = new MailMessage(
											auction.AuctionId,
											auction.UserId,
											messageMatches.Count - x,
											messageMatches[x].Groups["SENDER"].Value,
											messageMatches[x].Groups["SUBJECT"].Value,
											AuctionPageParser.UnescapeHtml(messageMatches[x].Groups["MESSAGE"].Value).Replace("<BR>", "\r\n"),
											date,
											-1
										);

										messages.Add(message);
									}
								}
								else
								{
									logArea.AppendText("[エラー(" + (endedItems.Count + i) + "/" + total + ")] " + folder + "\\backup\\" + listItem.AucId + ".xml が見つかりません。\r\n");
								}
							} catch {
								if (MessageBox.Show("次の商品のメッセージ処理中にエラーが発生しました。\r\n[" + auction.AuctionId + "] " + auction.base_title + "\r\n\r\nこの商品のメッセージを除外してインポートを続けますか？", "ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No) {
									return;
								}
							}
						}
					}
				}
				
				#endregion

				// インポートした内容をデータベースに格納する
				if (mainForm.Database.ImportRecords(auctions, messages, users, isOverride.Checked)) {
					// Only a true result from ImportRecords shows completion and sets imported.
					// Otherwise imported stays false and closing the form does not restart.
					MessageBox.Show("インポート処理が完了しました。\r\nソフトウェアを再起動してください。", "インポート完了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					imported = true;
				}
			}
			#endregion

			#region 落札リスト(wonitems.xml)からのインポート
			else
			{
				// Any other ListingMode reads wonitems.xml as the ended list. The steps match the
				// branch above, except sold = 0 throughout and status 0 is skipped in the
				// completed list.
				logArea.AppendText("[落札リスト] " + folder + "\\wonitems.xml\r\n");

				serializer = new XmlSerializer(typeof(AuctionList));
				try
				{
					using (stream = new FileStream(folder + "\\wonitems.xml", FileMode.Open))
					{
						endedItems = (AuctionList)serializer.Deserialize(stream);
					}

					logArea.AppendText("[取引完了リスト] " + folder + "\\backupitems.xml\r\n");

					using (stream = new FileStream(folder + "\\backupitems.xml", FileMode.Open))
					{
						backupItems = (AuctionList)serializer.Deserialize(stream);
					}
				}
				catch (Exception ex)
				{
					// Nothing is stored when a list can't be read, and the steps are offered again.
					MessageBox.Show("リストファイルの読み込みに失敗しました。\r\n" + ex.Message, "ファイル読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					isOverride.Enabled = true;
					selectFolder.Enabled = true;
					startImport.Enabled = true;
					return;
				}

				// 取引データ読み込み用にXMLシリアライズのインスタンスを再定義する
				serializer = new XmlSerializer(typeof(Information));

				// 全体の件数をカウントしておく（ログ出力のため）
				int total = endedItems.Count + backupItems.Count;

				// データテーブルの読み込みは一括で行う
				List<AuctionItem> auctions = new List<AuctionItem>();
				List<Buyer> users = new List<Buyer>();
				List<MailMessage> messages = new List<MailMessage>();

				#region 終了オークションの読み込み

				if (endedItems.Count > 0)
				{
					for (int i = 1; i <= endedItems.Count; i++)
					{
						AucItem listItem = endedItems.AucItems[i - 1];

						AuctionItem auction = new AuctionItem(listItem.AucId.Replace(".", ""));

						// aidに枝番が含まれている場合は除去する
						if (auction.AuctionId.Contains("-")) {
							auction.AuctionId = auction.AuctionId.Substring(0, auction.AuctionId.IndexOf("-"));
						}

						auction.base_title = listItem.Title;
						auction.UserId = listItem.UserId;

						try
						{
							auction.base_quantity = int.Parse(listItem.Quantity);
							auction.base_price = int.Parse(listItem.Price.Replace(",", "").Replace(" 円", ""));
							auction.rating = 0;
							auction.status = listItem.Status - 1;
							auction.bold = (listItem.IsBold == "False") ? 0 : 1;
							auction.endtime = DateTime.Parse(listItem.Time);
							auction.completed_date = DateTime.Parse("1970-01-01");
							auction.completed = 0;
							auction.manual = 1;
							// In this branch ended items are stored with sold = 0.
							auction.sold = 0;

							if (System.IO.File.Exists(folder + "\\" + listItem.AucId + ".info"))
							{
								logArea.AppendText("[取引データ(" + i + "/" + total + ")] " + folder + "\\" + listItem.AucId + ".info\r\n");

								Information info;
								using (stream = new FileStream(folder + "\\" + listItem.AucId + ".info", FileMode.Open))
								{
									info = (Information)serializer.Deserialize(stream);
								}

								auction.title = info.Name;
								auction.price = info.AucPrice;
								auction.quantity = info.Quantity;
								auction.shipcost = info.Cost;
								auction.shipafter = (info.Costchk == false) ? 0 : 1;
								auction.fee = info.Service;
								auction.custom1 = info.Custom1;
								auction.custom2 = info.Custom2;
								auction.custom3 = info.Custom3;
								auction.memo = info.Memo.Replace("<br>", "\r\n");

								Buyer user = new Buyer(listItem.UserId);

								user.name = info.UserName;
								user.zipcode = info.Zip;
								user.address = info.Address.Replace("<br>", "\r\n");
								user.tel = info.Tel;
								user.mail = info.Mail;
								user.refusal_eval = (info.NonEval) ? 1 : 0;

								auctions.Add(auction);
								users.Add(user);
							}
							else
							{
								logArea.AppendText("[エラー(" + i + "/" + total + ")] " + folder + "\\" + listItem.AucId + ".info が見つかりません。\r\n");
							}
						}
						catch
						{
							if (MessageBox.Show("次の商品の処理中にエラーが発生しました。\r\n[" + auction.AuctionId + "] " + auction.base_title + "\r\n\r\nこの商品を除外してインポートを続けますか？", "ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No) {
								return;
							}
						}

						try
						{
							if (System.IO.File.Exists(folder + "\\" + listItem.AucId + ".xml"))
							{
								logArea.AppendText("[メッセージ(" + i + "/" + total + ")] " + folder + "\\" + listItem.AucId + ".xml\r\n");

								string xmldata = System.IO.File.ReadAllText(folder + "\\" + listItem.AucId + ".xml");

								MatchCollection messageMatches = Regex.Matches(
									xmldata,
									@"<Message>\s+<UserId>(?<SENDER>[0-9a-zA-Z_]+?)</UserId>\s+<Subject>(?<SUBJECT>.+?)</Subject>\s+<Time>(?<DATE>.+?)</Time>\s+<Message>(?<MESSAGE>.+?)</Message>",
									RegexOptions.Compiled | RegexOptions.Singleline);

								for (int x = 0; x < messageMatches.Count; x++)
								{
									DateTime date;
									try {
										date = DateTime.Parse(messageMatches[x].Groups["DATE"].Value);
									} catch {
										date = DateTime.Parse("1970-01-01");
									}

									MailMessage message = new MailMessage(
										auction.AuctionId,
										auction.UserId,
										messageMatches.Count - x,
										messageMatches[x].Groups["SENDER"].Value,
										messageMatches[x].Groups["SUBJECT"].Value,
										AuctionPageParser.UnescapeHtml(messageMatches[x].Groups["MESSAGE"].Value).Replace("<BR>", "\r\n"),
										date,
										-1
									);

									messages.Add(message);
								}
							}
							else
							{
								logArea.AppendText("[エラー(" + i + "/" + total + ")] " + folder + "\\" + listItem.AucId + ".xml が見つかりません。\r\n");
							}
						} catch {
							if (MessageBox.Show("次の商品のメッセージ処理中にエラーが発生しました。\r\n[" + auction.AuctionId + "] " + auction.base_title + "\r\n\r\nこの商品のメッセージを除外してインポートを続けますか？", "ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No) {
								return;
							}
						}
					}
				}

				#endregion

				#region 取引完了オークションの読み込み

				if (backupItems.Count > 0)
				{
					for (int i = 1; i <= backupItems.Count; i++)
					{
						AucItem listItem = backupItems.AucItems[i - 1];

						// 落札中のオークションは上記の終了リストから読み込んでいる
						if (listItem.Status != 0)
						{
							// Items with status 0 are skipped here because this branch reads them
							// from wonitems.xml; all others are imported as completed.
							AuctionItem auction = new AuctionItem(listItem.AucId.Replace(".", ""));

							// aidに枝番が含まれている場合は除去する
							if (auction.AuctionId.Contains("-")) {
								auction.AuctionId = auction.AuctionId.Substring(0, auction.AuctionId.IndexOf("-"));
							}

							auction.base_title = listItem.Title;
							auction.UserId = listItem.UserId;

							try
							{
								auction.base_quantity = int.Parse(listItem.Quantity);
								auction.base_price = int.Parse(listItem.Price.Replace(",", "").Replace(" 円", ""));
								auction.rating = 0;
								auction.status = int.Parse(listItem.IsBold);
								auction.bold = 0;

								// 落札日時が取れない場合はリストの日時を設定する
								try {
									auction.endtime = DateTime.Parse(listItem.Text);
								} catch {
									auction.endtime = DateTime.Parse(listItem.Time);
								}

								// リストの日時が取れない場合は現在日時を設定する
								try {
									auction.completed_date = DateTime.Parse(listItem.Time);
								} catch {
									auction.completed_date = DateTime.Now;
								}
								
								auction.completed = 1;
								auction.manual = 1;
								// Completed items in this branch are also stored with sold = 0.
								auction.sold = 0;

								if (System.IO.File.Exists(folder + "\\backup\\" + listItem.AucId + ".info"))
								{
									logArea.AppendText("[取引データ(" + (endedItems.Count + i) + "/" + total + ")] " + folder + "\\backup\\" + listItem.AucId + ".info\r\n");

									Information info;
									using (stream = new FileStream(folder + "\\backup\\" + listItem.AucId + ".info", FileMode.Open))
									{
										info = (Information)serializer.Deserialize(stream);
									}

									auction.title = info.Name;
									auction.price = info.AucPrice;
									auction.quantity = info.Quantity;
									auction.shipcost = info.Cost;
									auction.shipafter = (info.Costchk == false) ? 0 : 1;
									auction.fee = info.Service;
									auction.custom1 = info.Custom1;
									auction.custom2 = info.Custom2;
									auction.custom3 = info.Custom3;
									auction.memo = info.Memo.Replace("<br>", "\r\n");

									Buyer user = new Buyer(listItem.UserId);

									user.name = info.UserName;
									user.zipcode = info.Zip;
									user.address = info.Address.Replace("<br>", "\r\n");
									user.tel = info.Tel;
									user.mail = info.Mail;
									user.refusal_eval = (info.NonEval) ? 1 : 0;

									auctions.Add(auction);
									users.Add(user);
								}
								else
								{
									logArea.AppendText("[エラー(" + (endedItems.Count + i) + "/" + total + ")] " + folder + "\\backup\\" + listItem.AucId + ".info が見つかりません。\r\n");
								}
							}
							catch
							{
								if (MessageBox.Show("次の商品の処理中にエラーが発生しました。\r\n[" + auction.AuctionId + "] " + auction.base_title + "\r\n\r\nこの商品を除外してインポートを続けますか？", "ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No) {
									return;
								}
							}

							try
							{
								if (System.IO.File.Exists(folder + "\\backup\\" + listItem.AucId + ".xml"))
								{
									logArea.AppendText("[メッセージ(" + (endedItems.Count + i) + "/" + total + ")] " + folder + "\\backup\\" + listItem.AucId + ".xml\r\n");

									string xmldata = System.IO.File.ReadAllText(folder + "\\backup\\" + listItem.AucId + ".xml");

									MatchCollection messageMatches = Regex.Matches(
										xmldata,
										@"<Message>\s+<UserId>(?<SENDER>[0-9a-zA-Z_]+?)</UserId>\s+<Subject>(?<SUBJECT>.+?)</Subject>\s+<Time>(?<DATE>.+?)</Time>\s+<Message>(?<MESSAGE>.+?)</Message>",
										RegexOptions.Compiled | RegexOptions.Singleline);

									for (int x = 0; x < messageMatches.Count; x++)
									{
										DateTime date;
										try {
											date = DateTime.Parse(messageMatches[x].Groups["DATE"].Value);
										} catch {
											date = DateTime.Parse("1970-01-01");
										}

										MailMessage message = new MailMessage(
											auction.AuctionId,
											auction.UserId,
											messageMatches.Count - x,
											messageMatches[x].Groups["SENDER"].Value,
											messageMatches[x].Groups["SUBJECT"].Value,
											AuctionPageParser.UnescapeHtml(messageMatches[x].Groups["MESSAGE"].Value).Replace("<BR>", "\r\n"),
											date,
											-1
										);

										messages.Add(message);
									}
								}
								else
								{
									logArea.AppendText("[エラー(" + (endedItems.Count + i) + "/" + total + ")] " + folder + "\\backup\\" + listItem.AucId + ".xml が見つかりません。\r\n");
								}
							} catch {
								if (MessageBox.Show("次の商品のメッセージ処理中にエラーが発生しました。\r\n[" + auction.AuctionId + "] " + auction.base_title + "\r\n\r\nこの商品のメッセージを除外してインポートを続けますか？", "ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No) {
									return;
								}
							}
						}
					}
				}
				
				#endregion

				// インポートした内容をデータベースに格納する
				if (mainForm.Database.ImportRecords(auctions, messages, users, isOverride.Checked)) {
					MessageBox.Show("インポート処理が完了しました。\r\nソフトウェアを再起動してください。", "インポート完了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					imported = true;
				}
			}

			#endregion
		}
		
		/// <summary>
		/// Each time the form loads, a notice says to report problems. It explains that the backup
		/// file can be renamed to the user id's .db3 name and copied over the data folder, with the
		/// program closed, to return to the pre-import state.
		/// </summary>
		private void ImportForm_Load(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("インポート後に不具合等がございましたらすぐにご連絡をお願い致します。\r\n\r\n不具合が発生した場合は、バックアップファイルを「ヤフーID.db3」に変更してデータフォルダに上書きを行いインポート前の状態に復旧させてください。\r\nデータの復旧作業は必ず取引ナビブラウザを終了した状態で行ってください。", "ご利用上の注意");
		}
		
		/// <summary>
		/// After an import the program restarts, as label3 tells the user, so the main window
		/// reloads the database with the imported trades.
		/// </summary>
		private void ImportForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (imported)
			{
				// Restart closes the open forms, this one too, which would raise this event again, and
				// this dialog's loop would take the quit message that it posts (Mono); so it runs from
				// the main window once this dialog is gone.
				mainForm.BeginInvoke(new System.Windows.Forms.MethodInvoker(System.Windows.Forms.Application.Restart));
			}
		}
		
		/// <summary>
		/// components is released only when disposing and only if it was created; base disposal
		/// always runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Creates and lays out the controls and wires the Click, Load and FormClosing handlers.
		/// Folder selection, import and the override box start disabled, so the steps can only be
		/// taken in order. The log box is multi-line, read-only and capped by MaxLength.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new System.Windows.Forms.Label();
			makeBackup = new System.Windows.Forms.Button();
			label2 = new System.Windows.Forms.Label();
			currentID = new System.Windows.Forms.Label();
			oldDataFolder = new System.Windows.Forms.TextBox();
			selectFolder = new System.Windows.Forms.Button();
			label4 = new System.Windows.Forms.Label();
			startImport = new System.Windows.Forms.Button();
			isOverride = new System.Windows.Forms.CheckBox();
			backupFile = new System.Windows.Forms.TextBox();
			folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			logArea = new System.Windows.Forms.TextBox();
			label3 = new System.Windows.Forms.Label();
			SuspendLayout();
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(22, 27);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(298, 12);
			label1.TabIndex = 0;
			label1.Text = "【手順1】　現在のデータベースのバックアップを取得してください。";
			makeBackup.Location = new System.Drawing.Point(70, 52);
			makeBackup.Name = "makeBackup";
			makeBackup.Size = new System.Drawing.Size(127, 28);
			makeBackup.TabIndex = 0;
			makeBackup.Text = "バックアップを取得";
			makeBackup.UseVisualStyleBackColor = true;
			makeBackup.Click += new System.EventHandler(makeBackup_Click);
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(22, 95);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(513, 12);
			label2.TabIndex = 0;
			label2.Text = "【手順2】　取引ナビブラウザ1.91のデータフォルダを選択してください。ログイン中のIDと同じ名前のフォルダです。";
			currentID.BackColor = System.Drawing.SystemColors.ControlDark;
			currentID.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			currentID.Location = new System.Drawing.Point(70, 122);
			currentID.Name = "currentID";
			currentID.Size = new System.Drawing.Size(221, 26);
			currentID.TabIndex = 2;
			currentID.Text = "現在のログインID：";
			currentID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			oldDataFolder.Location = new System.Drawing.Point(203, 164);
			oldDataFolder.Name = "oldDataFolder";
			oldDataFolder.ReadOnly = true;
			oldDataFolder.Size = new System.Drawing.Size(420, 19);
			oldDataFolder.TabIndex = 3;
			oldDataFolder.TabStop = false;
			selectFolder.Enabled = false;
			selectFolder.Location = new System.Drawing.Point(70, 158);
			selectFolder.Name = "selectFolder";
			selectFolder.Size = new System.Drawing.Size(127, 30);
			selectFolder.TabIndex = 1;
			selectFolder.Text = "データフォルダを選択";
			selectFolder.UseVisualStyleBackColor = true;
			selectFolder.Click += new System.EventHandler(selectFolder_Click);
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(22, 204);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(449, 12);
			label4.TabIndex = 0;
			label4.Text = "【手順3】　データのインポート処理を実行してください。処理中は他の操作を行わないでください。";
			startImport.Enabled = false;
			startImport.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
			startImport.Location = new System.Drawing.Point(70, 233);
			startImport.Name = "startImport";
			startImport.Size = new System.Drawing.Size(127, 28);
			startImport.TabIndex = 2;
			startImport.Text = "インポートを実行";
			startImport.UseVisualStyleBackColor = true;
			startImport.Click += new System.EventHandler(startImport_Click);
			isOverride.AutoSize = true;
			isOverride.Enabled = false;
			isOverride.Location = new System.Drawing.Point(222, 240);
			isOverride.Name = "isOverride";
			isOverride.Size = new System.Drawing.Size(342, 16);
			isOverride.TabIndex = 3;
			isOverride.Text = "データが重複した場合は旧バージョンのデータを上書きする（非推奨）";
			isOverride.UseVisualStyleBackColor = true;
			backupFile.Location = new System.Drawing.Point(203, 57);
			backupFile.Name = "backupFile";
			backupFile.ReadOnly = true;
			backupFile.Size = new System.Drawing.Size(420, 19);
			backupFile.TabIndex = 1;
			backupFile.TabStop = false;
			folderBrowserDialog.Description = "旧取引ナビブラウザのデータフォルダを選択してください。ログイン中のIDと同じ名前のフォルダです。";
			folderBrowserDialog.ShowNewFolderButton = false;
			logArea.Location = new System.Drawing.Point(70, 274);
			logArea.MaxLength = 327670;
			logArea.Multiline = true;
			logArea.Name = "logArea";
			logArea.ReadOnly = true;
			logArea.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			logArea.Size = new System.Drawing.Size(553, 145);
			logArea.TabIndex = 4;
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(171, 438);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(324, 84);
			label3.TabIndex = 7;
			label3.Text = "【注意事項】\r\n・旧バージョンの取引ナビブラウザは必ず終了してください。\r\n・インポートの対象は、終了オークションと取引完了オークションです。\r\n・取引状況は旧バージョンの値がそのまま取り込まれます。\r\n・新着メッセージおよび送信メッセージのデータは移行されません。\r\n・発送方法／支払方法／単位／評価の項目は取り込まれません。\r\n・インポート実行後にソフトウェアは再起動されます。";
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			ClientSize = new System.Drawing.Size(697, 538);
			Controls.Add(label3);
			Controls.Add(isOverride);
			Controls.Add(selectFolder);
			Controls.Add(backupFile);
			Controls.Add(logArea);
			Controls.Add(oldDataFolder);
			Controls.Add(currentID);
			Controls.Add(startImport);
			Controls.Add(makeBackup);
			Controls.Add(label4);
			Controls.Add(label2);
			Controls.Add(label1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ImportForm";
			Text = "データインポートフォーム";
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(ImportForm_FormClosing);
			Load += new System.EventHandler(ImportForm_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
