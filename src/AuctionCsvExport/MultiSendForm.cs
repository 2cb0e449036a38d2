/*
 * Posts one message template to many won auctions in a batch by driving an embedded WebBrowser
 * through each checked row's contact page. AddItemsToList fills the ListView, the subject and
 * template combos load a text file into messageTextBox, and SendButton_Click starts the batch.
 * SendNext picks the next checked row and navigates to it. WebBrowser_DocumentCompleted then fills
 * and submits the entry form, acts on the preview page, and on a completion or error page writes
 * the row's status and calls SendNext again. currentIndex, currentItem and sendStep carry the
 * batch across page loads, and ConvertTemplateTags expands the tags for each row just before it is
 * posted.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Text.RegularExpressions;
using WelvaTix.NaviBrowser.Data;
using System.Collections.Generic;
using Properties;
using App.Parsing;
using Formatting;

namespace AuctionCsvExport
{

	/// <summary>
	/// 一括取引ナビ投稿フォームクラス
	/// </summary>
	public class MultiSendForm : Form
	{

		/// <summary>
		/// Index of the post status sub-item, the eighth column. AddItemsToList writes an empty
		/// string there, and every status text in the batch is written to this index.
		/// </summary>
		private const int StatusColumnIndex = 7;
		/// <summary>
		/// Where the current row is in its two-page post. WebBrowser_DocumentCompleted reads it to
		/// decide whether a page load should fill the entry form, act on the preview page, or be
		/// ignored.
		/// </summary>
		private enum SendStep
		{
			Idle, // 初期状態
			Previewing, // 投稿ページへ遷移中
			Sending // 送信処理中
		}

		private MainForm mainForm; // MainFormの参照
		private ItemSummary currentItem; // 現在表示している取引情報
		/// <summary>
		/// This is the row being posted. The handlers post-increment it when they write that row's
		/// status, so SendNext resumes after it.
		/// </summary>
		private int currentIndex; // リストビューのインデックス
		private SendStep sendStep = SendStep.Idle;
		/// <summary>
		/// テンプレートの編集を行ったかどうか
		/// </summary>
		private bool messageEdited = false;

		private System.ComponentModel.IContainer components;
		private Label titleLabel;
		private Label templateLabel;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel itemStatusLabel;
		private Button sendButton;
		private ComboBox subjectComboBox;
		private ComboBox templateComboBox;
		private CheckBox previewCheckBox;
		private Label noteLabel;
		private Label statusLabel;
		private ComboBox itemStatusComboBox;
		private ListView listView;
		private WebBrowser webBrowser;
		private SplitContainer splitContainer;
		private TextBox messageTextBox;
		private ColumnHeader auctionIdColumn;
		private ColumnHeader titleColumn;
		private ColumnHeader recipientColumn;
		private ColumnHeader priceColumn;
		private ColumnHeader quantityColumn;
		private ColumnHeader endTimeColumn;
		private ColumnHeader memoColumn;
		private ToolStripStatusLabel progressStatusLabel;
		private ColumnHeader postStatusColumn;
		private Button loadButton;

		/// <summary>
		/// owner is used right away for the combo lists and the preview default, so it must be
		/// ready before this form is built.
		/// </summary>
		public MultiSendForm(MainForm owner)
		{
			// Windows フォーム デザイナの初期化に必要です。
			InitializeComponent();

			// A saved width of 0 means no size has been stored yet, so the designer's bounds are
			// kept.
			if (AppSettings2.Default.MultiSendFormSize.Width != 0) { this.Bounds = AppSettings2.Default.MultiSendFormSize; }

			mainForm = owner;

			itemStatusComboBox.Items.AddRange(mainForm.AppConfig.SellStatus.ToArray()); // 出品者ステータスリスト
			// The subject order matters: the posting step selects the site's subject radio button
			// by this list's index plus one.
			subjectComboBox.Items.AddRange(mainForm.MessageSubjectList); // タイトルリスト
			// The saved config overrides the checked default that InitializeComponent sets.
			previewCheckBox.Checked = mainForm.AppConfig.SendingPreview;

			subjectComboBox.Select();
		}

		/// <summary>
		/// 送信ボタンをクリックした時のイベントです。
		/// </summary>
		/// <param name="sender">イベントの送信元。</param>
		/// <param name="e">イベントデータを格納しているEventArgsオブジェクト。</param>
		private void SendButton_Click(object sender, EventArgs e)
		{
			// The checks run in this order: subject, then message, then at least one checked item.
			// Each failure shows a message and stops without changing state.
			if (subjectComboBox.SelectedIndex < 0) { MessageBox.Show("タイトルを選択してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
			if (messageTextBox.Text.Length == 0) { MessageBox.Show("テンプレートを読み込むかメッセージを入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
			if (listView.CheckedItems.Count == 0) { MessageBox.Show("メッセージを送信するオークションを1つ以上選択してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
			// The repost question is asked once for the whole batch, and No is the default. Any
			// text in the status column counts as already posted, error texts included.
			foreach (ListViewItem item in listView.CheckedItems) {
				if (item.SubItems[StatusColumnIndex].Text.Length > 0) {
					if (MessageBox.Show("メッセージ投稿済みのオークションが選択されています。" + "\r\n" + "再度メッセージを投稿しますか？", "再投稿の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) { return; }
					// One Yes answer covers every posted row in the selection, so the loop stops
					// at the first one it finds.
					break;
				}
			}


			// The inputs stay disabled until SendNext runs out of items. This stops the template
			// or subject from changing partway through the batch.
			currentIndex = 0;
			subjectComboBox.Enabled = false;
			templateComboBox.Enabled = false;
			messageTextBox.Enabled = false;
			loadButton.Enabled = false;
			sendButton.Enabled = false;
			// The browser sits over the message box in the same panel; it is shown for the batch
			// and hidden again by SendNext when the batch ends.
			webBrowser.Visible = true;
			// SendNext starts the first navigation and returns at once. The rest of the batch runs
			// from DocumentCompleted events.
			SendNext();
		}

		/// <summary>
		/// Scans rows from currentIndex for the next checked row that can be posted, stores it as
		/// currentItem, and navigates to its contact page, returning before the page loads.
		/// Example: with rows 0 to 3, where row 1 is unchecked and row 2 has easynavi 2, after row
		/// 0 completes currentIndex is 1. Row 1 is skipped, row 2 gets its status text, and row 3
		/// is navigated.
		/// </summary>
		private void SendNext()
		{
			for (int index = currentIndex; index < listView.Items.Count; index++) {

				// チェックされていないアイテムは処理をスキップする
				if (listView.Items[index].Checked == false) { continue; }

				// The Tag is set in AddItemsToList from item.ToSummary(), so the cast holds for
				// rows added there.
				currentItem = (ItemSummary)listView.Items[index].Tag;

				// 新型取引ナビへの投稿はスキップする
				if (currentItem.easynavi == 2) {
					// This row gets a status text, but currentIndex is not moved to it and the
					// loop goes straight on, so such rows never load a page.
					listView.Items[index].SubItems[StatusColumnIndex].Text = "新型取引ナビにつき投稿不可";
					continue;
				}

				// currentIndex is set only for the row actually navigated, so the handler's status
				// write lands on this row.
				currentIndex = index;
				sendStep = SendStep.Previewing;
				// Each item moves through two page loads: Previewing fills and submits the entry
				// form, and Sending handles the preview page that comes back. The
				// DocumentCompleted handler moves the step forward.
				webBrowser.Navigate(UrlBuilder.ContactUrl(currentItem, mainForm.Database.GetDatabaseName()));
				return;
			}

			// This point is reached only when no checked item from currentIndex onward is left to
			// navigate.
			sendStep = SendStep.Idle;
			progressStatusLabel.Text = "一括投稿が完了しました";
			MessageBox.Show("取引ナビの一括投稿が完了しました。", "一括投稿完了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			subjectComboBox.Enabled = true;
			templateComboBox.Enabled = true;
			messageTextBox.Enabled = true;
			loadButton.Enabled = true;
			sendButton.Enabled = true;
			webBrowser.Visible = false;
		}

		/// <summary>
		/// テンプレートファイルを読み込みます
		/// </summary>
		/// <param name="templateName">テンプレート名</param>
		/// <returns>テンプレートの内容</returns>
		private string LoadTemplate(string templateName)
		{
			// Any read or decode failure, including no subject being selected, falls to the catch.
			// The catch shows a message and returns an empty string, so callers get a string
			// either way.
			string template = null;

			try {
				// The path is DataFolder\template\<subject>\<name>.txt. It must match the folder
				// listing done in Subject_SelectedIndexChanged.
				template = JapaneseText.DecodeBytes(File.ReadAllBytes(mainForm.DataFolder + @"\template\" + subjectComboBox.SelectedItem.ToString() + @"\" + templateName + ".txt")).Trim();

				// 先頭がBOMの場合BOMを削除
				if (template[0] == 0xFEFF) {
					template = template.Remove(0, 1);
				}
			} catch {
				MessageBox.Show("テンプレートファイルの読み込みに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				template = "";
			}

			return template;
		}

		/// <summary>
		/// メッセージテンプレートタグの変換を行います
		/// </summary>
		/// <param name="message">変換前の文字列</param>
		/// <param name="soldItem">落札者商品情報</param>
		/// <param name="buyer">落札者情報</param>
		/// <returns>変換後の文字列</returns>

		private string ConvertTemplateTags(string message, AuctionItem soldItem, Buyer buyer)
		{
			// When the customer is not found, a new Buyer for the same user ID is used, so the
			// buyer tags below are filled from that object.
			if (buyer == null) { buyer = new Buyer(soldItem.UserId); }
			string plainName;
			DataRow[] shippingRows;
			DataRow[] paymentRows;
			MatchCollection matches;
			double priceValue;
			double subtotalValue;
			double shipcostValue;
			double feeValue;
			double paymentValue;
			StringBuilder[] lists;
			long totalPrice;
			int totalQuantity;
			List<AuctionItem> items;
			double totalPriceValue;
			double totalPaymentValue;

			// Full-width brackets are normalized first, so a template works with either［tag］or
			// [tag]. Any exception inside this block, such as an offset too large for int, is
			// shown and passed on, so the caller marks the row as failed and posts nothing.
			try {
				message = message.Replace("［", "[");
				message = message.Replace("］", "]");

				// 商品系
				message = message.Replace("[商品ID]", soldItem.AuctionId);
				message = message.Replace("[商品URL]", UrlBuilder.AuctionPageUrl(soldItem.AuctionId));
				message = message.Replace("[ID付商品名]", "[" + soldItem.AuctionId + "] " + soldItem.title);
				message = message.Replace("[商品名]", soldItem.title);

				// 取引相手系
				message = message.Replace("[取引相手ID]", buyer.UserId);
				// The account tag is filled with the database name, the same value SendNext uses
				// to build the contact URL.
				message = message.Replace("[MyYahooID]", mainForm.Database.GetDatabaseName());

				//数量系
				message = message.Replace("[数量]", soldItem.quantity.ToString());

				//住所系
				message = message.Replace("[郵便番号]", buyer.zipcode);
				message = message.Replace("[住所]", buyer.address);
				message = message.Replace("[氏名]", buyer.name);
				plainName = buyer.name.Replace("\u3000", " ");
				message = message.Replace("[苗字]", plainName.Contains(" ") ? plainName.Substring(0, plainName.IndexOf(" ")) : buyer.name);
				message = message.Replace("[電話番号]", buyer.tel);
				message = message.Replace("[追跡番号]", soldItem.shipcode);

				// カスタムテンプレートタグ系
				message = message.Replace("[カスタム1]", soldItem.custom1);
				message = message.Replace("[カスタム2]", soldItem.custom2);
				message = message.Replace("[カスタム3]", soldItem.custom3);
				// The eight auto input tags read indexes 0 to 7 of AutoInputTag from the config.
				message = message.Replace("[自動取込1]", mainForm.AppConfig.AutoInputTag[0]);
				message = message.Replace("[自動取込2]", mainForm.AppConfig.AutoInputTag[1]);
				message = message.Replace("[自動取込3]", mainForm.AppConfig.AutoInputTag[2]);
				message = message.Replace("[自動取込4]", mainForm.AppConfig.AutoInputTag[3]);
				message = message.Replace("[自動取込5]", mainForm.AppConfig.AutoInputTag[4]);
				message = message.Replace("[自動取込6]", mainForm.AppConfig.AutoInputTag[5]);
				message = message.Replace("[自動取込7]", mainForm.AppConfig.AutoInputTag[6]);
				message = message.Replace("[自動取込8]", mainForm.AppConfig.AutoInputTag[7]);
				message = message.Replace("[取引メモ]", soldItem.memo);
				message = message.Replace("[ユーザーメモ]", buyer.memo);

				// 単位
				if (soldItem.unit >= 0 && soldItem.unit < mainForm.countUnits.Length) {
					// Only an in-range unit index is looked up. Otherwise [単位] stays in the
					// message as typed.
					message = message.Replace("[単位]", mainForm.countUnits[soldItem.unit]);
				}

				// 発送
				if (soldItem.shipping >= 0) {
					// shipping is an id looked up in ShippingMethods, and column 2 of the first
					// matching row is the text used. A negative id or no matching row leaves
					// [発送方法] in the message.
					shippingRows = mainForm.ShippingMethods.Select("id = " + soldItem.shipping);
					if (shippingRows.Length > 0) {
						message = message.Replace("[発送方法]", shippingRows[0][2].ToString());
					}
				}

				// 支払方法
				if (soldItem.payment >= 0) {
					// Column 1 of the payment row fills [支払方法] and column 2 fills [振込口座]. With no
					// matching row, both tags stay in the text.
					paymentRows = mainForm.PaymentMethodsTable.Select("id = " + soldItem.payment);
					if (paymentRows.Length > 0) {
						message = message.Replace("[支払方法]", paymentRows[0][1].ToString());
						message = message.Replace("[振込口座]", paymentRows[0][2].ToString());
					}
				}
				// Bank detail tags are always removed. The account text comes through [振込口座]
				// instead.
				message = message.Replace("[銀行名]", "");
				message = message.Replace("[支店名]", "");
				message = message.Replace("[口座番号]", "");
				message = message.Replace("[口座名義]", "");

				//送料や価格に関係する項目
				message = message.Replace("[落札価格]", soldItem.price.ToString("#,0"));
				// The plain tags are replaced before the offset tags. Because the offset forms
				// contain a colon, these replacements leave them alone. Price 1,200 with quantity
				// 3 gives "3,600".
				message = message.Replace("[落札価格×数量]", (soldItem.price * soldItem.quantity).ToString("#,0"));
				message = message.Replace("[送料]", soldItem.shipcost.ToString("#,0"));
				message = message.Replace("[手数料]", soldItem.fee.ToString("#,0"));
				message = message.Replace("[入金金額]", soldItem.GetTotalCost().ToString("#,0"));
				// Offset tags add a signed yen amount, and commas are allowed in it. With a price
				// of 3000, [落札価格:+1,500円] becomes "4,500". Each exact tag text is replaced once
				// per match.
				matches = Regex.Matches(message, @"\[落札価格:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					priceValue = soldItem.price + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
					message = message.Replace("[落札価格:" + match.Groups["PARAM1"].Value + "円]", priceValue.ToString("#,0"));
				}
				// The same offset rule applies to the subtotal. Price 1,000, quantity 2 and
				// [落札価格×数量:-500円] give "1,500".
				matches = Regex.Matches(message, @"\[落札価格×数量:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					subtotalValue = (soldItem.price * soldItem.quantity) + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
					message = message.Replace("[落札価格×数量:" + match.Groups["PARAM1"].Value + "円]", subtotalValue.ToString("#,0"));
				}
				matches = Regex.Matches(message, @"\[送料:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					shipcostValue = soldItem.shipcost + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
					message = message.Replace("[送料:" + match.Groups["PARAM1"].Value + "円]", shipcostValue.ToString("#,0"));
				}
				matches = Regex.Matches(message, @"\[手数料:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					feeValue = soldItem.fee + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
					message = message.Replace("[手数料:" + match.Groups["PARAM1"].Value + "円]", feeValue.ToString("#,0"));
				}
				matches = Regex.Matches(message, @"\[入金金額:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					paymentValue = soldItem.GetTotalCost() + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
					message = message.Replace("[入金金額:" + match.Groups["PARAM1"].Value + "円]", paymentValue.ToString("#,0"));
				}

				// 複商品系
				if (message.Contains("[複数商品名]") || message.Contains("[複数商品URL]") || message.Contains("[複ID付商品名]") || message.Contains("[複価格付商品名]") || message.Contains("[複ID価格付商品名]") || message.Contains("[合計落札価格") || message.Contains("[合計入金金額") || message.Contains("[合計落札数]") || message.Contains("[合計商品数]")) {
					// The two total checks above have no closing bracket, so their offset forms
					// also enter this block. The five builders hold, in order: names, names with
					// price, ID-prefixed names, ID-prefixed names with price, and item page URLs.
					lists = new StringBuilder[] { new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder() };
					totalPrice = 0;
					totalQuantity = 0;
					// The lists come from the items GetPendingItems returns for this buyer and
					// listing mode, not from the rows checked in this form.
					items = mainForm.Database.GetPendingItems(soldItem.UserId, mainForm.ListingMode);
					foreach (AuctionItem item in items) {
						lists[0].AppendLine(item.title);
						lists[2].AppendLine("[" + item.AuctionId + "] " + item.title);
						// A quantity of 1 shows only the price, such as "（1,000円）", while a
						// quantity of 3 shows "（1,000円×3）".
						if (item.quantity == 1) {
							lists[1].AppendLine(item.title + " （" + item.price.ToString("#,0") + "円）");
							lists[3].AppendLine("[" + item.AuctionId + "] " + item.title + " （" + item.price.ToString("#,0") + "円）");
						}
						else {
							lists[1].AppendLine(item.title + " （" + item.price.ToString("#,0") + "円×" + item.quantity + "）");
							lists[3].AppendLine("[" + item.AuctionId + "] " + item.title + " （" + item.price.ToString("#,0") + "円×" + item.quantity + "）");
						}
						lists[4].AppendLine(UrlBuilder.AuctionPageUrl(item.AuctionId));
						// A product of 2,000 × 3 adds 6000 to the total.
						totalPrice += (long)(item.price * item.quantity);
						totalQuantity += item.quantity;
					}

					// AppendLine leaves each list ending with a line break. The caller's Trim
					// removes it only when the tag ends the message.
					message = message.Replace("[複数商品名]", lists[0].ToString());
					message = message.Replace("[複数商品URL]", lists[4].ToString());
					message = message.Replace("[複価格付商品名]", lists[1].ToString());
					message = message.Replace("[複ID付商品名]", lists[2].ToString());
					message = message.Replace("[複ID価格付商品名]", lists[3].ToString());
					message = message.Replace("[合計落札価格]", totalPrice.ToString("#,0"));
					// [合計落札数] is the number of items and [合計商品数] is the summed quantity. Items of
					// 2,000×3 and 1,000×1 give 2 and 4, with a total price of 7,000.
					message = message.Replace("[合計落札数]", items.Count.ToString());
					message = message.Replace("[合計商品数]", totalQuantity.ToString());
					// This offset is applied to the item total before the fee and shipping are
					// added below.
					matches = Regex.Matches(message, @"\[合計落札価格:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
					foreach (Match match in matches) {
						totalPriceValue = totalPrice + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
						message = message.Replace("[合計落札価格:" + match.Groups["PARAM1"].Value + "円]", totalPriceValue.ToString("#,0"));
					}
					// The fee and the shipping cost come from the item being sent and are added
					// only once to the total over all items. Shipping is included only when both
					// shipafter and shipfree are 0.
					totalPrice += soldItem.fee;
					if (soldItem.shipafter == 0 && soldItem.shipfree == 0) { totalPrice += soldItem.shipcost; }
					// Continuing the 7,000 example, a fee of 300 and shipping of 800 with both
					// flags at 0 make [合計入金金額] "8,100".
					message = message.Replace("[合計入金金額]", totalPrice.ToString("#,0"));
					matches = Regex.Matches(message, @"\[合計入金金額:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
					foreach (Match match in matches) {
						totalPaymentValue = totalPrice + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
						message = message.Replace("[合計入金金額:" + match.Groups["PARAM1"].Value + "円]", totalPaymentValue.ToString("#,0"));
					}
				}

				// 日付
				message = message.Replace("[一昨日]", DateTime.Now.AddDays(-2).ToString("M月d日"));
				// Each date tag reads DateTime.Now on its own. The (ddd) forms use the current
				// culture's short day name.
				message = message.Replace("[昨日]", DateTime.Now.AddDays(-1).ToString("M月d日"));
				message = message.Replace("[昨日曜日]", DateTime.Now.AddDays(-1).ToString("M月d日(ddd)"));
				message = message.Replace("[今日]", DateTime.Now.ToString("M月d日"));
				message = message.Replace("[今日曜日]", DateTime.Now.ToString("M月d日(ddd)"));
				message = message.Replace("[明日]", DateTime.Now.AddDays(1).ToString("M月d日"));
				message = message.Replace("[明日曜日]", DateTime.Now.AddDays(1).ToString("M月d日(ddd)"));
				message = message.Replace("[明後日]", DateTime.Now.AddDays(2).ToString("M月d日"));
				// Month tags show the month number only, such as "3月".
				message = message.Replace("[先月]", DateTime.Now.AddMonths(-1).ToString("M月"));
				message = message.Replace("[今月]", DateTime.Now.ToString("M月"));
				message = message.Replace("[来月]", DateTime.Now.AddMonths(1).ToString("M月"));
				// Day offsets are whole days. They may carry a sign but not commas. [日付:3日後] gives
				// the date three days ahead, and [日付:-1日後] gives yesterday's date.
				matches = Regex.Matches(message, @"\[日付:(?<PARAM1>[+-]?[0-9]+)日後\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					message = message.Replace("[日付:" + match.Groups["PARAM1"].Value + "日後]", DateTime.Now.AddDays(int.Parse(match.Groups["PARAM1"].Value)).ToString("M月d日"));
				}
				matches = Regex.Matches(message, @"\[日付曜日:(?<PARAM1>[+-]?[0-9]+)日後\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					message = message.Replace("[日付曜日:" + match.Groups["PARAM1"].Value + "日後]", DateTime.Now.AddDays(int.Parse(match.Groups["PARAM1"].Value)).ToString("M月d日(ddd)"));
				}
				// The 年 forms add the four-digit year in front of the same month and day format.
				matches = Regex.Matches(message, @"\[年日付:(?<PARAM1>[+-]?[0-9]+)日後\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					message = message.Replace("[年日付:" + match.Groups["PARAM1"].Value + "日後]", DateTime.Now.AddDays(int.Parse(match.Groups["PARAM1"].Value)).ToString("yyyy年M月d日"));
				}
				matches = Regex.Matches(message, @"\[年日付曜日:(?<PARAM1>[+-]?[0-9]+)日後\]", RegexOptions.Compiled);
				foreach (Match match in matches) {
					message = message.Replace("[年日付曜日:" + match.Groups["PARAM1"].Value + "日後]", DateTime.Now.AddDays(int.Parse(match.Groups["PARAM1"].Value)).ToString("yyyy年M月d日(ddd)"));
				}

			} catch {
				MessageBox.Show("メッセージの生成に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw;
			}

			return message;
		}

		/// <summary>
		/// The checks run in order: login page, certificate warning, URL filter, completion page,
		/// then the step. The completion check comes before the Idle check, so a post made by hand
		/// in preview mode still advances the batch.
		/// </summary>
		private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			string url = e.Url.ToString();
			// The body is read from the browser's top document, and the pages below are recognized
			// by fixed Japanese phrases in it.
			string html = webBrowser.Document.Body.InnerHtml;

			// ヤフオクにログインしていない場合
			if (url.Contains("login.yahoo.co.jp")) {
				// Nothing else happens for this load: the step and the current row are left as
				// they are.
				MessageBox.Show("ヤフオクにログインしてください。", "お知らせ");
				return;
			}

			// 証明書の警告ページが表示された場合
			if (html.Contains("サイトのセキュリティ証明書には問題があります。")) {
				MessageBox.Show("現在の設定では取引ナビの情報を取得することができません。" + "\r\n\r\n" + "この後に開くインターネットオプションの詳細設定タブで" + "\r\n" + @"[サーバーの証明書失効を確認する] のチェックを解除してください。", "お知らせ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// After the user changes the setting, the same URL is loaded again, which raises
				// this handler once more.
				if (MainForm.LaunchInternetControlPanel(this.Handle)) {
					webBrowser.Navigate(url);
				} else {
					MessageBox.Show("取引ナビブラウザからインターネットオプションを開くことができませんでした。" + "\r\n\r\n" + "コントロールパネルまたはInternetExplorerからインターネットオプションを開き、" + @"詳細設定タブの[サーバーの証明書失効を確認する] のチェックを解除してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			// 取引ナビ以外のドキュメントの場合はスキップして終了
			if (url.StartsWith("https://contact.auctions.yahoo.co.jp") == false) { return; }

			HtmlElement contactForm;
			HtmlElement previewForm;

			// 送信処理後のドキュメント表示完了時
			if (html.Contains(">取引ナビ 投稿の完了</") || html.Contains(">投稿の完了</")) {
				// ローカルの情報を更新
				mainForm.FetchSingleMessage(currentItem.AuctionId, currentItem.UserId, currentItem.easynavi);
				// The post-increment marks the current row and makes SendNext resume from the
				// following row. Every error branch below follows the same pattern, so each item
				// is visited only once per batch.
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "投稿完了";
				SendNext();
				return;
			}

			// どんなドキュメントが表示されてもスルー
			if (sendStep == SendStep.Idle) { return; }

			// システムエラーまたは投稿制限の場合
			if (html.Contains(">システムエラーが発生しました。")) {
				// Each error branch writes a status text and moves on to the next row. The row is
				// not retried.
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "サーバーエラー";
				SendNext();
				return;
			}

			if (html.Contains("取引ナビにアクセスできませんでした。") || html.Contains("指定されたドキュメントは存在しません。")) {
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "ページエラー";
				SendNext();
				return;
			}

			if (html.Contains("あなたの投稿可能回数の上限に達したため")) {
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "投稿回数制限";
				SendNext();
				return;
			}

			if (html.Contains("落札者削除済みのため、") || html.Contains("落札者削除されたため、")) {
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "落札者削除";
				SendNext();
				return;
			}

			// ブラウザにフォーカスを置く。置かないと操作できなくなるため。
			try {
				// The browser must have focus or its page cannot be operated. A failure to focus
				// is ignored.
				webBrowser.Focus();
			} catch {
			}

			// 顧客対応ナビ版
			if (e.Url.Scheme == Uri.UriSchemeHttp) {
				// Both branches drive the same two steps. They differ in how the form is found, in
				// the name of the body field, and in how the final submit is found.
				switch (sendStep) {
					case SendStep.Previewing:
						try {
							// テンプレートを流し込む
							// submitの送信に失敗すると動かなくなる
							contactForm = null;
							foreach (HtmlElement form in webBrowser.Document.Forms) {
								if (form.GetAttribute("action").Contains("/jp/show/contact_preview#message")) {
									contactForm = form;
									break;
								}
							}
							// 件名を設定
							foreach (HtmlElement input in contactForm.GetElementsByTagName("input")) {
								if (input.Name == "subject") {
									// The radio buttons are matched by value. That value is
									// assumed to be the subject list index plus one, so the order
									// of subjectComboBox must match the site's subject values.
									// Index 0 selects value "1".
									if (input.GetAttribute("value") == (subjectComboBox.SelectedIndex + 1).ToString()) {
										input.SetAttribute("checked", "true");
										break;
									}
								}
							}
							// 本文を設定
							foreach (HtmlElement textarea in contactForm.GetElementsByTagName("textarea")) {
								if (textarea.Name == "comment") {
									// The item and customer are read again from the database for
									// this row, so the tags come from saved data rather than from
									// the ListView text. Trim drops leading and trailing blank
									// lines after the tags are expanded.
									textarea.InnerText = ConvertTemplateTags(messageTextBox.Text, mainForm.Database.GetItem(currentItem.AuctionId, currentItem.UserId), mainForm.Database.GetCustomer(currentItem.UserId)).Trim();
									break;
								}
							}
							// The step moves to Sending before submitting, so the page that the
							// submit loads is handled by the Sending case.
							sendStep = SendStep.Sending;

							// submitを発行
							contactForm.InvokeMember("submit");
						} catch {
							listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "転送エラー(旧)";
							SendNext();
						}
						break;

					case SendStep.Sending:
						try {
							// 投稿ボタンを押す
							webBrowser.Document.Window.ScrollTo(new Point(0, 230));
							// The step is set to Idle before submitting. After this, the next page
							// load can only advance the batch through the completion check above.
							// When the preview box is checked, nothing is submitted and the batch
							// waits until the user posts the preview page.
							sendStep = SendStep.Idle;
							if (previewCheckBox.Checked == false) {
								// The post form is taken by position, as the second form on the
								// page.
								webBrowser.Document.Forms[1].InvokeMember("submit");
							}
						} catch {
							listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "送信エラー(旧)";
							SendNext();
						}
						break;
				}
				// 取引ナビ通常版
			} else {

				switch (sendStep) {
					case SendStep.Previewing:
						try {
							// テンプレートを流し込む
							// submitの送信に失敗すると動かなくなる
							previewForm = null;
							foreach (HtmlElement form in webBrowser.Document.Forms) {
								// In this branch the form is found by "/preview" in its action,
								// and the body field is named "body".
								if (form.GetAttribute("action").Contains("/preview")) {
									previewForm = form;
									break;
								}
							}
							// 件名を設定
							foreach (HtmlElement input in previewForm.GetElementsByTagName("input")) {
								if (input.Name == "subject") {
									if (input.GetAttribute("value") == (subjectComboBox.SelectedIndex + 1).ToString()) {
										input.SetAttribute("checked", "true");
										break;
									}
								}
							}
							// 本文を設定
							foreach (HtmlElement textarea in previewForm.GetElementsByTagName("textarea")) {
								if (textarea.Name == "body") {
									textarea.InnerText = ConvertTemplateTags(messageTextBox.Text, mainForm.Database.GetItem(currentItem.AuctionId, currentItem.UserId), mainForm.Database.GetCustomer(currentItem.UserId)).Trim();
									break;
								}
							}
							sendStep = SendStep.Sending;

							// submitを発行
							previewForm.InvokeMember("submit");
						} catch (Exception ex) {
							// This catch also shows the exception text before it marks the row.
							MessageBox.Show(ex.ToString());
							listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "転送エラー";
							SendNext();
						}
						break;
					case SendStep.Sending:
						try {
							// プレビュー情報を少し大きくする処理を行う
							webBrowser.Document.Body.InnerHtml += "<style>" + "*,body{font-family:sans-serif;font-size:13px;}" + ".acMdmainTable.ptsCnfrmMsg .plibThshdwTbl td.ptsMsgTd pre{font-family:sans-serif;font-size:13px;}" + "</style>";
							// 投稿ボタンを押す
							webBrowser.Document.Window.ScrollTo(new Point(195, 265));
							// The step is set to Idle before submitting, as in the other branch.
							// Only the completion page can advance the batch from here. With
							// preview on, the user has to press the site's send button.
							sendStep = SendStep.Idle;
							if (previewCheckBox.Checked == false) {
								foreach (HtmlElement form in webBrowser.Document.Forms) {
									// The send form is found by "/send" in its action. If none
									// matches, nothing is submitted, and because the step is
									// already Idle only a completion page can move the batch on.
									if (form.GetAttribute("action").Contains("/send")) {
										form.InvokeMember("submit");
										break;
									}
								}
							}
						} catch {
							listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "送信エラー";
							SendNext();
						}
						break;
				}
			}
		}

		/// <summary>
		/// Refills the template list from the chosen subject's folder under DataFolder\template,
		/// with one entry per .txt file.
		/// </summary>
		private void Subject_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (subjectComboBox.SelectedIndex < 0) { return; } // 選択されていないときは遷移しない

			try {
				// テンプレートフォルダー内のファイルを取得する
				templateComboBox.Items.Clear();
				// The subject text is the folder name, the same text LoadTemplate uses to build
				// its path.
				string folder = mainForm.DataFolder + @"\template\" + subjectComboBox.SelectedItem.ToString();
				if (Directory.Exists(folder)) {
					string[] files = Directory.GetFiles(folder, "*.txt");
					if (files.Length > 0) {
						string fileName;
						foreach (string file in files) {
							fileName = Path.GetFileName(file);
							// The folder prefix and the 4-character ".txt" are stripped. For
							// example, "...\お礼.txt" gives "お礼". LoadTemplate adds them back.
							templateComboBox.Items.Add(fileName.Remove(fileName.Length - 4));
						}
						if (mainForm.AppConfig.AutoLoadNaviTemplate) {
							// Setting the index raises Template_SelectedIndexChanged, which loads
							// the first template right away.
							templateComboBox.SelectedIndex = 0;
						}
					}
				} else {
					// A missing folder is created so templates can be added later. The list then
					// stays empty.
					Directory.CreateDirectory(folder);
				}
			} catch {
				MessageBox.Show("テンプレートフォルダの読み込み時にエラーが発生しました。");
			}
		}

		/// <summary>
		/// Only warns when the template list is clicked before a subject is chosen. It does not
		/// cancel the click.
		/// </summary>
		private void Template_Click(object sender, EventArgs e)
		{
			if (subjectComboBox.SelectedIndex == -1) { MessageBox.Show("先にタイトルを選択してください。"); }
		}

		/// <summary>
		/// Applies the chosen status index to every checked row in the database, then mirrors it in
		/// the main form's grid. A row not found in the grid gets its own message.
		/// </summary>
		private void ItemStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			int status = itemStatusComboBox.SelectedIndex;
			List<ItemSummary> summaries = new List<ItemSummary>();
			foreach (ListViewItem item in listView.CheckedItems) {
				// Only the ID, user and listing mode are taken from the row, using columns 0 and
				// 2. The last argument is fixed at 0.
				summaries.Add(new ItemSummary(item.SubItems[0].Text, item.SubItems[2].Text, mainForm.ListingMode, 0));
			}
			DataGridViewRow row;
			// A false result from SetItemStatus skips every grid update.
			if (mainForm.Database.SetItemStatus(summaries, status)) {
				foreach (ItemSummary summary in summaries) {
					row = mainForm.FindCurrentRow(summary.AuctionId, summary.UserId);
					if (row != null) {
						// The icon cell holds the status index plus one as text. For example,
						// combo index 0 is stored as "1".
						if (row.Cells["currentColumnIcon"].Value.ToString() != (status + 1).ToString()) {
							row.Cells["currentColumnIcon"].Value = (status + 1).ToString();
						}
					} else {
						MessageBox.Show(summary.AuctionId + ":" + summary.UserId + "のステータスの変更に失敗しました。");
					}
				}
			} else {
				MessageBox.Show("ステータスの更新に失敗しました。");
			}
		}

		/// <summary>
		/// Summaries whose item is not in the database are skipped without a message. Each call
		/// appends rows and does not check for rows already listed.
		/// </summary>
		internal void AddItemsToList(List<ItemSummary> summaries)
		{
			if (summaries == null) { return; }

			foreach (ItemSummary summary in summaries) {
				AuctionItem item = mainForm.Database.GetItem(summary.AuctionId, summary.UserId);
				if (item != null) {
					// The column order here defines the SubItems indexes used elsewhere: 0 is the
					// ID, 2 is the user, and 7 is the post status, which starts empty.
					ListViewItem listItem = new ListViewItem(new string[] { item.AuctionId, item.title, item.UserId, item.price.ToString("#,0 円"), item.quantity.ToString(), item.endtime.ToString("MM月dd日(ddd) HH時mm分"), item.memo, "" });
					listItem.Checked = true;
					// The tag holds the summary that SendNext reads back through the cast to
					// ItemSummary.
					listItem.Tag = item.ToSummary();
					listView.Items.Add(listItem);
				}
			}
			// Columns are sized to their header text, not their contents, once all rows are added.
			listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
		}

		/// <summary>
		/// With ten rows and three checked, the label reads "10件中3件のオークションを選択".
		/// </summary>
		private void ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			itemStatusLabel.Text = listView.Items.Count.ToString("#,0") + "件中" + listView.CheckedItems.Count.ToString("#,0") + "件のオークションを選択";
		}

		/// <summary>
		/// When AutoLoadNaviTemplate is off, changing the selection does nothing, and
		/// LoadButton_Click is the only way to load a template.
		/// </summary>
		private void Template_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mainForm.AppConfig.AutoLoadNaviTemplate == false) { return; } // テンプレートの自動反映をしない場合は、編集してある場合気にしない
			// The previous text is overwritten only after confirmation when it was edited by hand.
			if (messageEdited && MessageBox.Show("メッセージが編集されていますがテンプレートを読み込みますか？", "上書きの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) { return; }
			messageTextBox.Text = LoadTemplate(templateComboBox.SelectedItem.ToString()).Trim();
			// The flag is reset after assignment, because setting Text also raises TextChanged and
			// sets it to true.
			messageEdited = false;
		}

		private void MultiSendForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Size is not saved while minimized. When the form is maximized, RestoreBounds is
			// saved so it reopens at its normal size.
			if (WindowState == FormWindowState.Minimized) { return; }
			AppSettings2.Default.MultiSendFormSize = this.Bounds;
			if ((WindowState != FormWindowState.Normal)) {
				// 大きさを復元してから設定する
				AppSettings2.Default.MultiSendFormSize = this.RestoreBounds;
			}
		}

		/// <summary>
		/// Loads without the overwrite confirmation that Template_SelectedIndexChanged asks for,
		/// and clears messageEdited afterward.
		/// </summary>
		private void LoadButton_Click(object sender, EventArgs e)
		{
			// 選択されていたときは読み込み
			if (templateComboBox.SelectedIndex == -1) { MessageBox.Show("テンプレートを選択してください。"); return; }
			messageTextBox.Text = LoadTemplate(templateComboBox.SelectedItem.ToString()).Trim();
			messageEdited = false;
		}

		private void Message_TextChanged(object sender, EventArgs e)
		{
			// テンプレートを読みこんだタイミングでもイベントは発生するが、
			// その時は更新せず変更済みフラグをFalseに戻す
			messageEdited = true;
		}

		private void Message_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects all of the text, which a multiline TextBox does not do by itself.
			if (e.KeyCode == Keys.A & e.Control) {
				((TextBox)sender).SelectAll();
			}
		}
		#region  Windows フォーム デザイナで生成されたコード 

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components. It is disposed only on an explicit
			// Dispose, not from a finalizer.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			sendButton = new Button();
			subjectComboBox = new ComboBox();
			templateComboBox = new ComboBox();
			titleLabel = new Label();
			templateLabel = new Label();
			statusStrip = new StatusStrip();
			itemStatusLabel = new ToolStripStatusLabel();
			progressStatusLabel = new ToolStripStatusLabel();
			previewCheckBox = new CheckBox();
			noteLabel = new Label();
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
			splitContainer = new SplitContainer();
			loadButton = new Button();
			webBrowser = new WebBrowser();
			messageTextBox = new TextBox();
			statusStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			SuspendLayout();
			//  
			//sendButton 
			//  
			sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			sendButton.FlatStyle = FlatStyle.System;
			sendButton.Font = new Font("MS UI Gothic", 9f, FontStyle.Bold, GraphicsUnit.Point, 128);
			sendButton.Location = new Point(733, 239);
			sendButton.Name = "sendButton";
			sendButton.Size = new Size(133, 29);
			sendButton.TabIndex = 5;
			sendButton.Text = "取引ナビに一括投稿";
			sendButton.Click += SendButton_Click;
			//  
			//subjectComboBox 
			//  
			subjectComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			subjectComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			subjectComboBox.Location = new Point(80, 222);
			subjectComboBox.Name = "subject";
			subjectComboBox.Size = new Size(227, 20);
			subjectComboBox.TabIndex = 0;
			subjectComboBox.SelectedIndexChanged += Subject_SelectedIndexChanged;
			//  
			//templateComboBox 
			//  
			templateComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			templateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			templateComboBox.Location = new Point(80, 248);
			templateComboBox.Name = "template";
			templateComboBox.Size = new Size(527, 20);
			templateComboBox.TabIndex = 1;
			templateComboBox.SelectedIndexChanged += Template_SelectedIndexChanged;
			templateComboBox.Click += Template_Click;
			//  
			//titleLabel 
			//  
			titleLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			titleLabel.BorderStyle = BorderStyle.Fixed3D;
			titleLabel.Location = new Point(4, 223);
			titleLabel.Name = "label3";
			titleLabel.Size = new Size(68, 19);
			titleLabel.TabIndex = 37;
			titleLabel.Text = "タイトル";
			titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			//  
			//templateLabel 
			//  
			templateLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			templateLabel.BorderStyle = BorderStyle.Fixed3D;
			templateLabel.Location = new Point(4, 249);
			templateLabel.Name = "label4";
			templateLabel.Size = new Size(68, 19);
			templateLabel.TabIndex = 37;
			templateLabel.Text = "テンプレート";
			templateLabel.TextAlign = ContentAlignment.MiddleCenter;
			//  
			//statusStrip 
			//  
			statusStrip.Items.AddRange(new ToolStripItem[] {
				itemStatusLabel,
				progressStatusLabel
			});
			statusStrip.Location = new Point(0, 640);
			statusStrip.Name = "statusStrip1";
			statusStrip.Size = new Size(884, 22);
			statusStrip.SizingGrip = false;
			statusStrip.TabIndex = 38;
			statusStrip.Text = "statusStrip1";
			//  
			//itemStatusLabel 
			//  
			itemStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
			itemStatusLabel.BorderStyle = Border3DStyle.SunkenOuter;
			itemStatusLabel.Name = "toolStripItemStatus";
			itemStatusLabel.Size = new Size(669, 17);
			itemStatusLabel.Spring = true;
			itemStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
			//  
			//progressStatusLabel 
			//  
			progressStatusLabel.AutoSize = false;
			progressStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
			progressStatusLabel.BorderStyle = Border3DStyle.SunkenOuter;
			progressStatusLabel.Name = "toolStripStatus";
			progressStatusLabel.Size = new Size(200, 17);
			progressStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
			//  
			//previewCheckBox 
			//  
			previewCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			previewCheckBox.AutoSize = true;
			previewCheckBox.Checked = true;
			previewCheckBox.CheckState = CheckState.Checked;
			previewCheckBox.Location = new Point(749, 276);
			previewCheckBox.Name = "preview";
			previewCheckBox.Size = new Size(120, 16);
			previewCheckBox.TabIndex = 4;
			previewCheckBox.Text = "プレビューを確認する";
			previewCheckBox.UseVisualStyleBackColor = true;
			//  
			//noteLabel 
			//  
			noteLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			noteLabel.AutoSize = true;
			noteLabel.Location = new Point(7, 289);
			noteLabel.Name = "label5";
			noteLabel.Size = new Size(453, 24);
			noteLabel.TabIndex = 43;
			noteLabel.Text = "※テンプレートタグはメッセージ投稿時に変換されます。" + "\r\n" + "※一度投稿したメッセージは削除することができないため内容をよく確認してから投稿して下さい。";
			noteLabel.TextAlign = ContentAlignment.MiddleLeft;
			//  
			//statusLabel 
			//  
			statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			statusLabel.BorderStyle = BorderStyle.Fixed3D;
			statusLabel.Location = new Point(4, 275);
			statusLabel.Name = "label6";
			statusLabel.Size = new Size(68, 19);
			statusLabel.TabIndex = 37;
			statusLabel.Text = "ステータス";
			statusLabel.TextAlign = ContentAlignment.MiddleCenter;
			//  
			//itemStatusComboBox 
			//  
			itemStatusComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			itemStatusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			itemStatusComboBox.FormattingEnabled = true;
			itemStatusComboBox.Location = new Point(80, 275);
			itemStatusComboBox.Name = "itemStatus";
			itemStatusComboBox.Size = new Size(227, 20);
			itemStatusComboBox.TabIndex = 2;
			itemStatusComboBox.SelectedIndexChanged += ItemStatus_SelectedIndexChanged;
			//  
			//listView 
			//  
			listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listView.CheckBoxes = true;
			listView.Columns.AddRange(new ColumnHeader[] {
				auctionIdColumn,
				titleColumn,
				recipientColumn,
				priceColumn,
				quantityColumn,
				endTimeColumn,
				memoColumn,
				postStatusColumn
			});
			listView.FullRowSelect = true;
			listView.GridLines = true;
			listView.HideSelection = false;
			listView.Location = new Point(3, 3);
			listView.Name = "listView";
			listView.Size = new Size(863, 213);
			listView.TabIndex = 5;
			listView.UseCompatibleStateImageBehavior = false;
			listView.View = View.Details;
			listView.ItemChecked += ListView_ItemChecked;
			//  
			//auctionIdColumn 
			//  
			auctionIdColumn.Text = "オークションID";
			//  
			//titleColumn 
			//  
			titleColumn.Text = "オークションタイトル";
			titleColumn.Width = 305;
			//  
			//recipientColumn 
			//  
			recipientColumn.Text = "送信先";
			recipientColumn.TextAlign = HorizontalAlignment.Center;
			//  
			//priceColumn 
			//  
			priceColumn.Text = "落札価格";
			priceColumn.TextAlign = HorizontalAlignment.Right;
			//  
			//quantityColumn 
			//  
			quantityColumn.Text = "数量";
			quantityColumn.TextAlign = HorizontalAlignment.Center;
			//  
			//endTimeColumn 
			//  
			endTimeColumn.Text = "終了日時";
			//  
			//memoColumn 
			//  
			memoColumn.Text = "取引メモ";
			//  
			//postStatusColumn 
			//  
			postStatusColumn.Text = "投稿ステータス";
			postStatusColumn.Width = 108;
			//  
			//splitContainer 
			//  
			splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			splitContainer.FixedPanel = FixedPanel.Panel2;
			splitContainer.Location = new Point(7, 12);
			splitContainer.Name = "splitContainer1";
			splitContainer.Orientation = Orientation.Horizontal;
			//  
			//splitContainer.Panel1 
			//  
			splitContainer.Panel1.Controls.Add(loadButton);
			splitContainer.Panel1.Controls.Add(listView);
			splitContainer.Panel1.Controls.Add(itemStatusComboBox);
			splitContainer.Panel1.Controls.Add(templateComboBox);
			splitContainer.Panel1.Controls.Add(subjectComboBox);
			splitContainer.Panel1.Controls.Add(previewCheckBox);
			splitContainer.Panel1.Controls.Add(sendButton);
			splitContainer.Panel1.Controls.Add(statusLabel);
			splitContainer.Panel1.Controls.Add(titleLabel);
			splitContainer.Panel1.Controls.Add(templateLabel);
			//  
			//splitContainer.Panel2 
			//  
			splitContainer.Panel2.Controls.Add(noteLabel);
			splitContainer.Panel2.Controls.Add(webBrowser);
			splitContainer.Panel2.Controls.Add(messageTextBox);
			splitContainer.Size = new Size(869, 623);
			splitContainer.SplitterDistance = 299;
			splitContainer.TabIndex = 46;
			//  
			//loadButton 
			//  
			loadButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			loadButton.Location = new Point(613, 247);
			loadButton.Name = "loadButton";
			loadButton.Size = new Size(50, 23);
			loadButton.TabIndex = 38;
			loadButton.Text = "読込";
			loadButton.UseVisualStyleBackColor = true;
			loadButton.Click += LoadButton_Click;
			//  
			//webBrowser 
			//  
			webBrowser.AllowWebBrowserDrop = false;
			webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			webBrowser.Location = new Point(3, 3);
			webBrowser.MinimumSize = new Size(20, 20);
			webBrowser.Name = "webBrowser";
			webBrowser.ScriptErrorsSuppressed = true;
			webBrowser.Size = new Size(863, 280);
			webBrowser.TabIndex = 3;
			webBrowser.Visible = false;
			webBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;
			//  
			//messageTextBox 
			//  
			messageTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			messageTextBox.BackColor = SystemColors.Window;
			messageTextBox.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 128);
			messageTextBox.Location = new Point(3, 3);
			messageTextBox.Multiline = true;
			messageTextBox.Name = "message";
			messageTextBox.ScrollBars = ScrollBars.Vertical;
			messageTextBox.Size = new Size(863, 280);
			messageTextBox.TabIndex = 47;
			messageTextBox.TextChanged += Message_TextChanged;
			messageTextBox.KeyDown += Message_KeyDown;
			//  
			//MultiSendForm 
			//  
			AutoScaleMode = AutoScaleMode.Inherit;
			ClientSize = new Size(884, 662);
			Controls.Add(statusStrip);
			Controls.Add(splitContainer);
			KeyPreview = true;
			MinimumSize = new Size(600, 340);
			Name = "MultiSendForm";
			Text = "取引ナビ一括投稿フォーム";
			FormClosing += MultiSendForm_FormClosing;
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel1.PerformLayout();
			splitContainer.Panel2.ResumeLayout(false);
			splitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
			splitContainer.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
	#endregion 
}
