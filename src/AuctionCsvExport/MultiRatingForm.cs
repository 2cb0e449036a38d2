/*
 * Posts one rating and comment to every checked auction row by driving an embedded WebBrowser
 * through each feedback page. AddAuctions fills the list, and SendButton_Click checks the input,
 * locks the controls and calls MainProc. MainProc finds the next checked row from currentIndex and
 * starts navigation, and WebBrowser_DocumentCompleted handles each loaded page. It fills and
 * submits the form, or writes a result into the row and calls MainProc again. Those methods share
 * currentIndex, currentRecord and phase, and the rating combo chooses the template folder whose
 * files can fill the comment box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Sql;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using WelvaTix.NaviBrowser.Data;
using WelvaTix.NaviBrowser.Tool;
using App.Parsing;
using Formatting;

namespace AuctionCsvExport
{
	/// <summary>
	/// <para>クラス MultiRatingForm の概要の説明です。</para>
	/// <para>このフォームはオークションの評価をまとめて送信するためのフォームです。</para>
	///	</summary>
	public class MultiRatingForm : Form
	{
		/// <summary>
		/// Index of the eighth subitem, the post status column; AddAuctions creates it as an empty
		/// string, so any non-empty text means this form already wrote a result for that row.
		/// </summary>
		private const int StatusColumnIndex = 7;
		private MainForm mainForm;													// 親フォームの MainForm クラスのオブジェクト
		private ItemSummary currentRecord;											// 現在評価を投稿中のオークションのレコード
		private int currentIndex;													// 投稿中のアイテムの行番号
		/// <summary>
		/// Read by WebBrowser_DocumentCompleted to decide what a freshly loaded page means: Rating
		/// fills the form, Submitting submits the confirmation, and Idle makes the switch do
		/// nothing.
		/// </summary>
		private RatingPhase phase = RatingPhase.Idle;								// どのタイミングのイベント処理なのかを識別するためのフラグ
	    private IContainer components;												// フォーム上のボタンなどすべてのコンポーネントを入れておく入れ物
		private Label templateLabel;
		private StatusStrip statusStrip1;											// フォーム下のステータスバー
		private ToolStripStatusLabel toolStripItemStatus;
		private Button sendButton;
		private ComboBox templateComboBox;											// テンプレートを選択するコンボボックス
		private Label noticeLabel;
		private Label statusLabel;
		private ComboBox itemStatusComboBox;										// オークションのステータスを選択するコンボボックス	
		private ListView listView;													// オークションの一覧を表示するリストビュー
		private WebBrowser webBrowser;												// ウェブブラウザ
		private SplitContainer splitContainer1;
		private TextBox messageTextBox;												// 評価を入力するためのテキストボックス
		private ColumnHeader auctionIdColumn;										// リストビューのヘッダー
		private ColumnHeader titleColumn;
		private ColumnHeader recipientColumn;
		private ColumnHeader priceColumn;
		private ColumnHeader quantityColumn;
		private ColumnHeader endTimeColumn;
		private ColumnHeader memoColumn;
		private ToolStripStatusLabel toolStripStatus;
		private ColumnHeader postStatusColumn;
		private ComboBox ratingComboBox;
		/// <summary>
		/// <para>コンストラクタ MultiRatingForm の概要の説明です。</para>
		/// <para>このメソッドは一括投稿フォームを生成するときに実行されるメソッドです。</para>
		///	</summary>
		public MultiRatingForm(MainForm owner)
		{
			InitializeComponent();
			// A saved width of 0 counts as no saved bounds, so the designer size is kept.
			if (Properties.AppSettings2.Default.MultiRatingFormSize.Width != 0)
			{
				Bounds = Properties.AppSettings2.Default.MultiRatingFormSize;
			}
			mainForm = owner;														// MainFormのオブジェクトを取得
			// The items keep the order of SellStatus, because ItemStatus_SelectedIndexChanged
			// passes the selected index straight to SetItemStatus.
			itemStatusComboBox.Items.AddRange(mainForm.AppConfig.SellStatus.ToArray());
			// Changing the index from -1 to 0 raises Rating_SelectedIndexChanged, which reads
			// mainForm.DataFolder and loads the first rating's templates, so mainForm must already
			// be assigned above.
			ratingComboBox.SelectedIndex = 0;
			ratingComboBox.Select();
		}
		/// <summary>
		/// <para>メソッド SendButton_Click の概要の説明です。</para>
		/// <para>このメソッドは一括投稿フォームのウィンドウにある一括投稿ボタンを押したときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void SendButton_Click(object sender, EventArgs e)
		{
			if (ratingComboBox.SelectedIndex < 0)
			{
				MessageBox.Show("評価を選択してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (messageTextBox.Text.Trim().Length == 0)
			{
				MessageBox.Show("評価コメントを入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (listView.CheckedItems.Count == 0)
			{
				MessageBox.Show("評価を投稿するオークションを1つ以上選択してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// Only the first already-posted row triggers the prompt: Yes breaks out so later
			// posted rows are not asked about again, and No returns before anything changes.
			foreach (ListViewItem lvi in listView.CheckedItems)
			{
				if (lvi.SubItems[StatusColumnIndex].Text.Length > 0)
				{
					if (MessageBox.Show("評価投稿済みのオークションが選択されています。\r\n再度評価を投稿しますか？", "再投稿の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						break;
					}
					return;
				}
			}
			// The rating and template combos are locked because DocumentCompleted reads the rating
			// index again for every row, so changing it mid-batch would change later ratings.
			currentIndex = 0;
			ratingComboBox.Enabled = false;
			templateComboBox.Enabled = false;
			sendButton.Enabled = false;
			webBrowser.Visible = true;
			MainProc();
		}
		/// <summary>
		/// <para>メソッド MainProc の概要の説明です。</para>
		/// <para>このメソッドは一括投稿の実際の処理を行うメソッドです。</para>
		///	</summary>
		private void MainProc()
		{
			// Resumes from currentIndex, so every caller must advance it past the row it just
			// finished; otherwise the same checked row is picked again and posted twice.
			for (int i = currentIndex; i < listView.Items.Count; i++)
			{
				// Only checked rows are posted; unchecked rows are skipped without writing any
				// status.
				if (listView.Items[i].Checked == true)
				{
					// currentIndex now marks the row whose page is loading, and the
					// DocumentCompleted handler writes its result to this row.
					currentIndex = i;
					currentRecord = (ItemSummary)listView.Items[i].Tag;
					// For a customer flagged in the database, answering No writes a cancel status,
					// moves past the row and recurses. Each refused row in a row adds one nested
					// MainProc call.
					if (mainForm.Database.IsRefusalCustomer(currentRecord.UserId) == true)
					{
						if (MessageBox.Show("評価不要にチェックされていますが、評価を行いますか？", "評価投稿の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
						{
							listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "評価キャンセル";
							MainProc();
							return;
						}
					}
					phase = RatingPhase.Rating;
					// Navigation is asynchronous: this method returns at once, and the batch
					// continues in WebBrowser_DocumentCompleted when the page finishes loading.
					webBrowser.Navigate(UrlBuilder.FeedbackUrl(currentRecord.AuctionId, currentRecord.UserId));
					return;
				}
			}
			// Reached only when no checked row remains at or after currentIndex, which also covers
			// a list with nothing checked.
			phase = RatingPhase.Idle;
			// The controls are unlocked only here, so a batch that stops part-way leaves them
			// disabled.
			toolStripStatus.Text = "一括投稿が完了しました";
			MessageBox.Show("評価の一括投稿が完了しました。", "一括投稿完了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			ratingComboBox.Enabled = true;
			templateComboBox.Enabled = true;
			sendButton.Enabled = true;
			webBrowser.Visible = false;
		}
		/// <summary>
		/// <para>メソッド ReadRatingTemplate の概要の説明です。</para>
		/// <para>このメソッドは指定されたテンプレートを開き、その内容を返します。</para>
		///	<param name="templateName">テンプレートファイル名です。</param>
		///	<param name="item">オークションの情報です。</param>
		///	<param name="evaluation">入金もしくは発送の評価を行う際の情報です。</param>
		///	<returns>読み込んだテンプレートを返します。</returns>
		///	</summary>
		private string ReadRatingTemplate(string templateName, AuctionItem item = null, Buyer evaluation = null)
		{
			string template = "";
			try
			{
				// Reads DataFolder\template\<rating label>\<templateName>.txt, so the subfolder
				// follows the rating combo's current text, not the template combo alone.
				template = JapaneseText.DecodeBytes(File.ReadAllBytes(mainForm.DataFolder + @"\template\" + ratingComboBox.SelectedItem.ToString() + @"\" + templateName + ".txt")).Trim();
				// Drops a leading U+FEFF byte-order mark if decoding kept it, so it does not end
				// up at the front of the comment.
				if (template.Length > 0 && template[0] == '\uFEFF') template = template.Remove(0, 1);
			}
			catch
			{
				// Any failure, such as a missing file, shows a message and returns an empty
				// string, which empties the comment box; SendButton_Click then refuses to post
				// until text is entered.
				MessageBox.Show("テンプレートファイルの読み込みに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return "";
			}
			return template;
		}
		/// <summary>
		/// <para>メソッド WebBrowser_DocumentCompleted の概要の説明です。</para>
		/// <para>このメソッドはドキュメントの読み込みを完了したときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Login redirect: the batch stops here without advancing currentIndex or changing the
			// phase, so nothing resumes on its own after the user signs in.
			string url = e.Url.ToString();
			string html = webBrowser.Document.Body.InnerHtml;
			if (url.Contains("login.yahoo.co.jp"))															// 未ログインエラーなら
			{
				MessageBox.Show("ヤフオクにログインしてください。", "お知らせ");
				return;
			}
			// Result pages are checked before the phase switch because any navigation can land on
			// them. Each outcome writes column 7 of the current row, advances currentIndex and
			// re-enters MainProc for the next checked row.
			if (html.Contains("自動的に、評価一覧ページに移動します。"))									// 評価投稿が完了したら
			{
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "投稿完了";
				MainProc();
				return;
			}
			if (html.Contains("同じコメントが既に存在しています。"))										// 評価コメントが重複したら
			{
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "重複コメント";
				MainProc();
				return;
			}
			// A permission error and a missing page are both recorded as one access error.
			if (html.Contains("商品の落札者あるいは出品者ではないため、評価を行うことはできません。") || html.Contains("指定されたドキュメントは存在しません。"))
			{
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "アクセスエラー";
				MainProc();
				return;
			}
			switch (phase)
			{
				case RatingPhase.Rating:
					try
					{
						// If either field is missing, nothing is written and phase stays Rating,
						// so the next completed page is examined the same way.
						if (webBrowser.Document.GetElementById("rating") != null
						 && webBrowser.Document.GetElementById("rate") != null)
						{
							// The rating value comes from mainForm.ratingLevels at the combo's
							// index. That list must keep the same order as the five combo labels.
							webBrowser.Document.GetElementById("rating").SetAttribute("value", mainForm.ratingLevels[ratingComboBox.SelectedIndex]);
							webBrowser.Document.GetElementById("rate").SetAttribute("value", messageTextBox.Text);
							// The phase is switched before submit because the submit starts a
							// navigation whose DocumentCompleted must see Submitting.
							phase = RatingPhase.Submitting;
							webBrowser.Document.Forms[0].InvokeMember("submit");
						}
					}
					catch
					{
						// Any exception while filling or submitting marks this row and moves on to
						// the next checked row.
						listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "転送エラー";
						MainProc();
					}
					break;
				case RatingPhase.Submitting:
					try
					{
						// After the confirmation submit, the next page should be one of the result
						// pages checked above. Any other page reaches the switch as Idle and is
						// ignored.
						phase = RatingPhase.Idle;
						webBrowser.Document.Forms[0].InvokeMember("submit");
					}
					catch
					{
						listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "送信エラー";
						MainProc();
					}
					break;
			}
		}
		/// <summary>
		/// <para>メソッド LoadRatingTemplates の概要の説明です。</para>
		/// <para>このメソッドは選択された評価のテンプレートフォルダを読み込むメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void LoadRatingTemplates(object sender, EventArgs e)
		{
			// Lists the .txt files of the selected rating's template folder in the template combo.
			if (ratingComboBox.SelectedIndex < 0) return;								// もし選択されていない場合は
			try
			{
				templateComboBox.Items.Clear();
				string templateFolder = mainForm.DataFolder + @"\template\" + ratingComboBox.SelectedItem.ToString();	// テンプレートフォルダのパス
				if (Directory.Exists(templateFolder))
				{
					string[] templateFiles = Directory.GetFiles(templateFolder, "*.txt");
					if (templateFiles.Length > 0)
					{
						string fileName;
						foreach (string templateFile in templateFiles)											// テンプレートフォルダ内のテンプレートファイルをテンプレートコンボボックスに追加する
						{
							// Removing the folder path and its backslash turns
							// "<folder>\thanks.txt" into "thanks.txt", and the next line drops
							// ".txt" to leave "thanks".
							fileName = templateFile.Replace(templateFolder + @"\", "");
							templateComboBox.Items.Add(fileName.Remove(fileName.Length - 4));
						}
						// With auto-load off, nothing is selected, so the comment box keeps its
						// current text.
						if (mainForm.AppConfig.AutoLoadNaviTemplate == true)				// テンプレート自動読み込みがオンならば
						{
							templateComboBox.SelectedIndex = 0;
						}
					}
				}
				else																	// テンプレートフォルダが無ければ
				{
					// A new folder is empty, so the template combo stays empty until files are
					// added.
					Directory.CreateDirectory(templateFolder);								// テンプレートフォルダを作成する
				}
			}
			catch
			{
				MessageBox.Show("テンプレートフォルダの読み込み時にエラーが発生しました。");
			}
		}
		/// <summary>
		/// <para>メソッド Template_Click の概要の説明です。</para>
		/// <para>このメソッドはテンプレートコンボボックスがクリックされたときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void Template_Click(object sender, EventArgs e)
		{
			if (ratingComboBox.SelectedIndex == -1)
			{
				MessageBox.Show("先に評価の値を選択してください。");
			}
		}
		/// <summary>
		/// <para>メソッド ItemStatus_SelectedIndexChanged の概要の説明です。</para>
		/// <para>このメソッドは評価送信先の状況コンボボックスの選択が変更されたときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void ItemStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The database update and the main grid refresh act on every checked row, not only the
			// selected one.
			int statusIndex = itemStatusComboBox.SelectedIndex;
			List<ItemSummary> records = new List<ItemSummary>();
			foreach (ListViewItem lvi in listView.CheckedItems)
			{
				// Rebuilds each key from visible text: subitem 0 is the auction ID and subitem 2
				// is the user ID.
				records.Add(new ItemSummary(lvi.SubItems[0].Text, lvi.SubItems[2].Text, mainForm.ListingMode, 0));
			}
			if (mainForm.Database.SetItemStatus(records, statusIndex) == true)
			{
				DataGridViewRow row;
				foreach (ItemSummary target in records)
				{
					row = mainForm.FindCurrentRow(target.AuctionId, target.UserId);
					if (row != null)
					{
						// The main grid stores the status as a 1-based string, so index 0 is
						// written as "1"; the cell is assigned only when it differs.
						if (row.Cells["currentColumnIcon"].Value.ToString() != (statusIndex + 1).ToString())
						{
							row.Cells["currentColumnIcon"].Value = (statusIndex + 1).ToString();
						}
					}
					else
					{
						// A row missing from the main grid gets its own message, while the
						// database update above has already been applied.
						MessageBox.Show(target.AuctionId + ":" + target.UserId + "のステータスの変更に失敗しました。");
					}
				}
			}
			else
			{
				MessageBox.Show("ステータスの更新に失敗しました。");
			}
		}
		/// <summary>
		/// <para>メソッド AddAuctions の概要の説明です。</para>
		/// <para>このメソッドは指定されたオークションをリストビューに追加します。</para>
		///	<param name="records">追加したいオークションのレコードセットです。</param>
		///	</summary>
		internal void AddAuctions(List<ItemSummary> records)
		{
			// A null list adds nothing; records that GetItem cannot find are skipped without a
			// message.
			if (records == null)
			{
				return;
			}
			AuctionItem item;
			ListViewItem lvi;
			foreach (ItemSummary record in records)
			{
				item = mainForm.Database.GetItem(record.AuctionId, record.UserId);
				if (item != null)
				{
					// The strings follow the column order of listView, and the trailing "" fills
					// the status column that StatusColumnIndex points at.
					lvi = new ListViewItem(new string[]
					{
						item.AuctionId,
						item.title,
						item.UserId,
						item.price.ToString("#,0 円"),
						item.quantity.ToString(),
						item.endtime.ToString("MM月dd日(ddd) HH時mm分"),
						item.memo,
						""
					});
					lvi.Checked = true;
					// Tag holds the summary that MainProc casts back to read AuctionId and UserId
					// for the feedback URL.
					lvi.Tag = item.ToSummary();
					listView.Items.Add(lvi);
				}
			}
			// HeaderSize makes each column wide enough for both its header and its contents.
			listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
		}
		/// <summary>
		/// <para>メソッド ListView_ItemChecked の概要の説明です。</para>
		/// <para>このメソッドはリストビューの行の選択が変更されたときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// "#,0" adds thousands separators, so 1234 rows show as "1,234".
			toolStripItemStatus.Text = listView.Items.Count.ToString("#,0") + "件中" + listView.CheckedItems.Count.ToString("#,0") + "件のオークションを選択";
		}
		/// <summary>
		/// <para>メソッド Template_SelectedIndexChanged の概要の説明です。</para>
		/// <para>このメソッドはテンプレートコンボボックスの選択が変更されたときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void Template_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Choosing a template replaces whatever was typed in the comment box.
			messageTextBox.Text = ReadRatingTemplate(templateComboBox.SelectedItem.ToString()).Trim();	// 指定したテンプレートを評価欄のテキストボックスへ入力する
		}
		/// <summary>
		/// <para>メソッド MultiRatingForm_FormClosing の概要の説明です。</para>
		/// <para>このメソッドはフォームが閉じられるときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void MultiRatingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// While minimized, the bounds are not saved, so the previously saved size is kept.
			if (WindowState == FormWindowState.Minimized)
			{
				return;
			}
			Properties.AppSettings2.Default.MultiRatingFormSize = Bounds;
			// When maximized, RestoreBounds stores the normal-window size, so the form does not
			// reopen at full-screen bounds.
			if (WindowState != FormWindowState.Normal)
			{
				Properties.AppSettings2.Default.MultiRatingFormSize = RestoreBounds;
			}
		}
		/// <summary>
		/// <para>メソッド Rating_SelectedIndexChanged の概要の説明です。</para>
		/// <para>このメソッドは評価コンボボックスの選択が変更されたときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void Rating_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Refills the template combo with the .txt files of the folder named after the chosen
			// rating label.
			if (ratingComboBox.SelectedIndex < 0) return;								// もし選択されていない場合は
			try
			{
				templateComboBox.Items.Clear();																	// テンプレートコンボボックスを空にする
				// Path.GetFileName strips the folder whichever separator the file system put before
				// the name (Mono returns "<folder>/<name>"). Remove then drops the 4 characters of
				// ".txt", so "thanks.txt" becomes "thanks".
				string templateFolder = mainForm.DataFolder + @"\template\" + ratingComboBox.SelectedItem.ToString() + "\\";		// テンプレートフォルダのパス
				if (Directory.Exists(templateFolder))														// テンプレートフォルダが有れば
				{
					string[] templateFiles = Directory.GetFiles(templateFolder, "*.txt");
					if (templateFiles.Length > 0)
					{
						string fileName;
						foreach (string templateFile in templateFiles)											// テンプレートフォルダ内のテンプレートファイルをテンプレートコンボボックスに追加する
						{
							fileName = Path.GetFileName(templateFile);
							templateComboBox.Items.Add(fileName.Remove(fileName.Length - 4));
						}
						// Selecting the first template here always loads its text into the comment
						// box, unlike LoadRatingTemplates, which does so only with auto-load on.
						templateComboBox.SelectedIndex = 0;															
					}
				}
				else																				// テンプレートフォルダが無ければ
				{
					// A missing folder is created empty, and the template combo stays cleared.
					Directory.CreateDirectory(templateFolder);												// テンプレートフォルダを作成する
				}
			}
			catch
			{
				MessageBox.Show("評価テンプレートフォルダの読み込み時にエラーが発生しました。");
			}
		}
		/// <summary>
		/// <para>メソッド ListView_DoubleClick の概要の説明です。</para>
		/// <para>このメソッドはリストビューをダブルクリックしたときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void ListView_DoubleClick(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 1)													// 基本的に選択された項目が1ならば
			{
				// Subitem 2 is the user ID. The page opens through the system's default handler,
				// outside this form's browser, so it does not disturb a running batch.
				System.Diagnostics.Process.Start(UrlBuilder.RatingPageShareUrl(listView.SelectedItems[0].SubItems[2].Text));	// 送信先の評価ページを開く(別ウィンドウ)
			}
		}
		/// <summary>
		/// <para>メソッド TextBox_RateMessage_KeyDown の概要の説明です。</para>
		/// <para>このメソッドは評価コメントテキストボックスのキーが押されたときに実行されるイベントメソッドです。</para>
		///	<param name="sender">このイベントメソッドを呼び出したオブジェクトです。</param>
		///	<param name="e">イベントの動作を制御するデータが含まれています。</param>
		///	</summary>
		private void TextBox_RateMessage_KeyDown(object sender, KeyEventArgs e)
		{
			// The multiline TextBox here has no Ctrl+A handling of its own, so select-all is done
			// by hand.
			if (e.KeyCode == Keys.A && e.Control)									// Ctrl+Aが押されたら
			{
				((TextBox)sender).SelectAll();										// テキストボックスの全選択を行う
			}
		}
		/// <summary>
		/// <para>メソッド Dispose の概要の説明です。</para>
		/// <para>このメソッドは各種リソースを解放するときに実行されるメソッドです。</para>
		///	<param name="disposing">リソースを解放するかどうかの判定値です。</param>
		///	</summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose, not from a finalizer, and only
			// when it was created.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		enum RatingPhase													// 現在どのポジションなのかを識別する列挙体
		{
			Idle,															// 投稿処理を行っていない状態
			Rating,															// 評価ページに移動した後、コメント入力ページに入るまでの状態
			Submitting,														// 評価コメントを入力した後、確認ページで送信するまでの状態
		}
		/// <summary>
		/// <para>メソッド InitializeComponent の概要の説明です。</para>
		/// <para>このメソッドはデザイナの設定に必要な、フォーム上のボタンなどすべてのコンポーネントの作成を行うメソッドです。</para>
		///	</summary>
		private void InitializeComponent()
		{
			sendButton = new Button();
			templateComboBox = new ComboBox();
			templateLabel = new Label();
			statusStrip1 = new StatusStrip();
			toolStripItemStatus = new ToolStripStatusLabel();
			toolStripStatus = new ToolStripStatusLabel();
			noticeLabel = new Label();
			statusLabel = new Label();
			itemStatusComboBox = new ComboBox();
			listView = new ListView();
			auctionIdColumn = new ColumnHeader();
			titleColumn = new ColumnHeader();
			recipientColumn = new ColumnHeader();
			priceColumn = new ColumnHeader();
			quantityColumn = new ColumnHeader();
			endTimeColumn = new ColumnHeader();
			memoColumn = new ColumnHeader();
			postStatusColumn = new ColumnHeader();
			splitContainer1 = new SplitContainer();
			ratingComboBox = new ComboBox();
			webBrowser = new WebBrowser();
			messageTextBox = new TextBox();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			this.sendButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.sendButton.FlatStyle = FlatStyle.System;
			this.sendButton.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.sendButton.Location = new System.Drawing.Point(733, 229);
			this.sendButton.Name = "sendButton";
			this.sendButton.Size = new System.Drawing.Size(133, 29);
			this.sendButton.TabIndex = 4;
			this.sendButton.Text = "評価を一括投稿";
			this.sendButton.Click += new EventHandler(this.SendButton_Click);
			this.templateComboBox.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.templateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.templateComboBox.Location = new System.Drawing.Point(173, 208);
			this.templateComboBox.Name = "template";
			this.templateComboBox.Size = new System.Drawing.Size(390, 20);
			this.templateComboBox.TabIndex = 1;
			this.templateComboBox.SelectedIndexChanged += new EventHandler(this.Template_SelectedIndexChanged);
			this.templateComboBox.Click += new EventHandler(this.Template_Click);
			this.templateLabel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.templateLabel.BorderStyle = BorderStyle.Fixed3D;
			this.templateLabel.Location = new System.Drawing.Point(3, 208);
			this.templateLabel.Name = "label4";
			this.templateLabel.Size = new System.Drawing.Size(68, 19);
			this.templateLabel.TabIndex = 37;
			this.templateLabel.Text = "テンプレート";
			this.templateLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.statusStrip1.Items.AddRange(new ToolStripItem[]
			{
				this.toolStripItemStatus,
				this.toolStripStatus
			});
			this.statusStrip1.Location = new System.Drawing.Point(0, 389);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(884, 22);
			this.statusStrip1.SizingGrip = false;
			this.statusStrip1.TabIndex = 38;
			this.statusStrip1.Text = "statusStrip1";
			this.toolStripItemStatus.BorderSides = (ToolStripStatusLabelBorderSides.All);
			this.toolStripItemStatus.BorderStyle = Border3DStyle.SunkenOuter;
			this.toolStripItemStatus.Name = "toolStripItemStatus";
			this.toolStripItemStatus.Size = new System.Drawing.Size(669, 17);
			this.toolStripItemStatus.Spring = true;
			this.toolStripItemStatus.TextAlign = ContentAlignment.MiddleLeft;
			this.toolStripStatus.AutoSize = false;
			this.toolStripStatus.BorderSides = (ToolStripStatusLabelBorderSides.All);
			this.toolStripStatus.BorderStyle = Border3DStyle.SunkenOuter;
			this.toolStripStatus.Name = "toolStripStatus";
			this.toolStripStatus.Size = new System.Drawing.Size(200, 17);
			this.toolStripStatus.TextAlign = ContentAlignment.MiddleLeft;
			this.noticeLabel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.noticeLabel.AutoSize = true;
			this.noticeLabel.Location = new System.Drawing.Point(5, 93);
			this.noticeLabel.Name = "label5";
			this.noticeLabel.Size = new System.Drawing.Size(432, 12);
			this.noticeLabel.TabIndex = 43;
			this.noticeLabel.Text = "※一度投稿した評価は削除することができないため内容をよく確認してから投稿して下さい。";
			this.noticeLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.statusLabel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.statusLabel.BorderStyle = BorderStyle.Fixed3D;
			this.statusLabel.Location = new System.Drawing.Point(3, 234);
			this.statusLabel.Name = "label6";
			this.statusLabel.Size = new System.Drawing.Size(68, 19);
			this.statusLabel.TabIndex = 37;
			this.statusLabel.Text = "ステータス";
			this.statusLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.itemStatusComboBox.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.itemStatusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.itemStatusComboBox.FormattingEnabled = true;
			this.itemStatusComboBox.Location = new System.Drawing.Point(79, 234);
			this.itemStatusComboBox.Name = "itemStatus";
			this.itemStatusComboBox.Size = new System.Drawing.Size(227, 20);
			this.itemStatusComboBox.TabIndex = 2;
			this.itemStatusComboBox.SelectedIndexChanged += new EventHandler(this.ItemStatus_SelectedIndexChanged);
			this.listView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			this.listView.CheckBoxes = true;
			this.listView.Columns.AddRange(new ColumnHeader[]
			{
				this.auctionIdColumn,
				this.titleColumn,
				this.recipientColumn,
				this.priceColumn,
				this.quantityColumn,
				this.endTimeColumn,
				this.memoColumn,
				this.postStatusColumn
			});
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(3, 3);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(863, 199);
			this.listView.TabIndex = 5;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = View.Details;
			this.listView.ItemChecked += new ItemCheckedEventHandler(this.ListView_ItemChecked);
			this.listView.DoubleClick += new EventHandler(this.ListView_DoubleClick);
			this.auctionIdColumn.Text = "オークションID";
			this.auctionIdColumn.Width = 93;
			this.titleColumn.Text = "オークションタイトル";
			this.titleColumn.Width = 305;
			this.recipientColumn.Text = "送信先";
			this.recipientColumn.TextAlign = HorizontalAlignment.Center;
			this.priceColumn.Text = "落札価格";
			this.priceColumn.TextAlign = HorizontalAlignment.Right;
			this.quantityColumn.Text = "数量";
			this.quantityColumn.TextAlign = HorizontalAlignment.Center;
			this.endTimeColumn.Text = "終了日時";
			this.memoColumn.Text = "取引メモ";
			this.postStatusColumn.Text = "投稿ステータス";
			this.postStatusColumn.Width = 108;
			this.splitContainer1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			this.splitContainer1.FixedPanel = FixedPanel.Panel2;
			this.splitContainer1.Location = new System.Drawing.Point(7, 12);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.ratingComboBox);
			this.splitContainer1.Panel1.Controls.Add(this.listView);
			this.splitContainer1.Panel1.Controls.Add(this.itemStatusComboBox);
			this.splitContainer1.Panel1.Controls.Add(this.templateComboBox);
			this.splitContainer1.Panel1.Controls.Add(this.sendButton);
			this.splitContainer1.Panel1.Controls.Add(this.statusLabel);
			this.splitContainer1.Panel1.Controls.Add(this.templateLabel);
			this.splitContainer1.Panel2.Controls.Add(this.noticeLabel);
			this.splitContainer1.Panel2.Controls.Add(this.webBrowser);
			this.splitContainer1.Panel2.Controls.Add(this.messageTextBox);
			this.splitContainer1.Size = new System.Drawing.Size(869, 372);
			this.splitContainer1.SplitterDistance = 258;
			this.splitContainer1.TabIndex = 46;
			this.ratingComboBox.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.ratingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ratingComboBox.FormattingEnabled = true;
			this.ratingComboBox.Items.AddRange(new object[]
			{
				"非常に良い",
				"良い",
				"どちらでもない",
				"悪い",
				"非常に悪い"
			});
			this.ratingComboBox.Location = new System.Drawing.Point(79, 208);
			this.ratingComboBox.Name = "rating";
			this.ratingComboBox.Size = new System.Drawing.Size(88, 20);
			this.ratingComboBox.TabIndex = 0;
			this.ratingComboBox.SelectedIndexChanged += new EventHandler(this.Rating_SelectedIndexChanged);
			this.webBrowser.AllowWebBrowserDrop = false;
			this.webBrowser.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			this.webBrowser.Location = new System.Drawing.Point(3, 3);
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.ScriptErrorsSuppressed = true;
			this.webBrowser.Size = new System.Drawing.Size(863, 84);
			this.webBrowser.TabIndex = 3;
			this.webBrowser.TabStop = false;
			this.webBrowser.Visible = false;
			this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.WebBrowser_DocumentCompleted);
			this.messageTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			this.messageTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.messageTextBox.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.messageTextBox.Location = new System.Drawing.Point(3, 3);
			this.messageTextBox.Multiline = true;
			this.messageTextBox.Name = "message";
			this.messageTextBox.ScrollBars = ScrollBars.Vertical;
			this.messageTextBox.Size = new System.Drawing.Size(863, 84);
			this.messageTextBox.TabIndex = 47;
			this.messageTextBox.TabStop = false;
			this.messageTextBox.KeyDown += new KeyEventHandler(this.TextBox_RateMessage_KeyDown);
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(884, 411);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.splitContainer1);
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(600, 340);
			this.Name = "MultiRatingForm";
			this.Text = "一括評価フォーム";
			this.FormClosing += new FormClosingEventHandler(this.MultiRatingForm_FormClosing);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
