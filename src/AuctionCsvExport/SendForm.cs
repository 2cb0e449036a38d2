/*
 * Builds and posts one trade message for a single auction item and its partner, using an embedded
 * browser that shows the contact pages. The constructor takes shared state from the owning main
 * form and fills the status and subject lists. Choosing a subject lists the .txt templates in that
 * subject's folder, and loading a template runs BuildMessage, which reloads the item and buyer
 * from the database and replaces bracketed tags with their values. Posting checks the text and
 * navigates the browser; DocumentCompleted then advances the sendStep state: it fills and submits
 * the preview form, then either stops at the confirmation page or submits the send form. Status
 * changes are written back through the main form or the database, and closing the form saves its
 * bounds and warns about unsent text.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows.Forms;

using Properties;
using App.Parsing;
using Formatting;

using WelvaTix.NaviBrowser.Data;

namespace AuctionCsvExport {
    /// <summary>
    /// 取引ナビ投稿フォームのクラスです。
    /// </summary>
    public partial class SendForm : Form {
        #region フィールド

        /// <summary>
        /// 取引ナビブラウザの参照を格納します。
        /// </summary>
        private MainForm mainForm;

        /// <summary>
        /// メッセージ作成時に使用する各データを格納します。
        /// </summary>
        private SalesDatabase database;
        /// <summary>
        /// Replaced by ReloadItem every time a template is built, so the post, navigation, print
        /// and status handlers use whatever copy was loaded last.
        /// </summary>
        private AuctionItem item;
        /// <summary>
        /// Never null after the constructor or ReloadItem, because both substitute a placeholder
        /// built from the item's user ID.
        /// </summary>
        private Buyer buyer;

        /// <summary>
        /// メッセージを投稿済みかどうかを格納します。
        /// </summary>
        private bool messageSent;

        /// <summary>
        /// フォームが表示済みで、メッセージが編集されているかを格納します。
        /// </summary>
        private bool messageEdited;

        /// <summary>
        /// 転送状態を格納します。
        /// </summary>
        private enum SendStep { None, Previewing, Submitting } // 転送用

        /// <summary>
        /// 現在の転送状態を格納します。
        /// </summary>
        private SendStep sendStep;

        /// <summary>
        /// ステータス変更時など、ステータスの変更イベントのフラグです。
        /// </summary>
        private bool suppressStatusEvent = true;

        #endregion
        #region コントロール

        private System.ComponentModel.IContainer components;
        private Label itemCaptionLabel;
        private Label partnerLabel;
        private Label subjectCaptionLabel;
        private Label templateCaptionLabel;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel remainingLabel;
        private TextBox messageTextBox;
        private Button loadButton;
        private Button printButton;
        private Button postButton;
        private ComboBox subjectComboBox;
        private LinkLabel itemLinkLabel;
        private LinkLabel userLinkLabel;
        private ComboBox templateComboBox;
        private CheckBox previewCheckBox;
        /// <summary>
        /// Hosts the contact pages; sendStep is set to Previewing in postButton_Click and moves on
        /// from there only in this browser's DocumentCompleted handler.
        /// </summary>
        private WebBrowser naviBrowser;
        private Panel browserPanel;
        private Label statusCaptionLabel;
        private Label messageCaptionLabel;
        private ComboBox statusComboBox;

        #endregion
        #region コンストラクタ

        /// <summary>
        /// <see cref="SendForm"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="owner">取引ナビブラウザ</param>
        /// <param name="auctionItem">商品データ</param>
        /// <param name="partner">ユーザーデータ</param>
        public SendForm(MainForm owner, AuctionItem auctionItem, Buyer partner) {
            // Controls must exist before they are filled below. A saved size whose width is
            // nonzero, written by SendForm_FormClosing, then restores the form's bounds; a zero
            // width means nothing has been saved yet, so the designer bounds stay.
            InitializeComponent();

            // フォームの位置と大きさを前回の設定に戻す
            if (AppSettings2.Default.SendFormSize.Width != 0)
                this.Bounds = AppSettings2.Default.SendFormSize;

            mainForm = owner;
            // The same database instance is used by BuildMessage, ReloadItem and the status
            // handler.
            database = owner.Database;
            item = auctionItem;
            buyer = partner;

            // Status names come from configuration in list order, so item.status doubles as the
            // combo index. Example: with five names, status 2 selects the third entry, while
            // status 7 leaves nothing selected. This runs while suppressStatusEvent is still true,
            // so the selection does not write back to the database.
            statusComboBox.Items.AddRange(mainForm.AppConfig.SellStatus.ToArray());
            if (item.status < statusComboBox.Items.Count) {
                statusComboBox.SelectedIndex = item.status;
            }

            // A null partner is allowed; a placeholder with the item's user ID keeps later reads
            // of buyer.UserId working.
            if (buyer == null) {
                buyer = new Buyer(auctionItem.UserId);
            }

            // 商品名
            Text = "投稿フォーム - " + item.title;

            // Link text has the form "[ID] title", the same shape BuildMessage uses for the
            // [ID付商品名] tag.
            itemLinkLabel.Text = "[" + item.AuctionId + "] " + item.title;
            userLinkLabel.Text = buyer.UserId;

            // ListingMode 1 labels the partner as the winning bidder, any other mode as the
            // seller; printButton_Click applies the same rule.
            partnerLabel.Text = (mainForm.ListingMode == 1) ? "落札者" : "出品者";

            // The position of a subject in this list matters: postButton_Click requires a
            // selection, and the preview step checks the page radio whose value is that index plus
            // one.
            subjectComboBox.Items.AddRange(mainForm.MessageSubjectList); // タイトル

            // 旧のプレビュー設定の値を反映
            previewCheckBox.Checked = mainForm.AppConfig.SendingPreview;

            // From here on, user changes to the status combo are saved by
            // statusComboBox_SelectedIndexChanged.
            suppressStatusEvent = false;

            // A completed item (completed == 1) keeps its status, so the combo is locked.
            if (auctionItem.completed == 1) {
                statusComboBox.Enabled = false;
            }
        }

        #endregion
        #region メソッド

        /// <summary>
        /// 投稿ボタンをクリックしたときの処理です。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="EventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void postButton_Click(object sender, EventArgs e) {
            // タイトルがセットされているか
            if (subjectComboBox.SelectedIndex < 0) {
                // Without a subject there is no subject radio to check on the preview page, so
                // posting stops here.
                MessageBox.Show("タイトルを選択してください。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // メッセージに文字が入力されているか
            if (messageTextBox.Text.Trim() == "") {
                // Whitespace-only text counts as empty.
                MessageBox.Show("投稿するメッセージを入力してください。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // メッセージが3072バイトを超えていないか
            // 改行をUnixに置換してから送信しないとカウントにたまに不整合が発生する
            // 正確に再現できず（というかたまたまヒットしてたのが悪い訳だが）
            // どう重いのかわからないが、代替で1024*3でエスケープする事に
            // 
            // 強制改行の場合は0x0d*0x0aで改行に含まれる場合は0x0aで送信される様だ
            // そのためUnixに置換してやった方がいいらしい
            if (Encoding.UTF8.GetByteCount(messageTextBox.Text.Replace("\r\n", "\n")) > 3072) {
                // CRLF pairs are counted as single LF bytes, and the UTF-8 total may not exceed
                // 3072 bytes. Example: 1024 full-width characters at 3 bytes each make exactly
                // 3072 and pass, while one more fails. Plain ASCII counts 1 byte per character, so
                // up to 3072 of those pass.
                MessageBox.Show("メッセージの長さが全角1024文字を超えています。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Must be set before Navigate; the DocumentCompleted that follows for the contact page
            // fills the form only when the step is Previewing.
            sendStep = SendStep.Previewing; // 送信条件1、プレビュー押下

            // 送信用ナビを表示
            naviBrowser.Navigate(UrlBuilder.ContactUrl(item.ToSummary(), database.GetDatabaseName()));

            // コントロールを無効化
            subjectComboBox.Enabled = false;
            // Subject and message are locked because the preview step reads
            // subjectComboBox.SelectedIndex and messageTextBox.Text later, after the page has
            // loaded.
            templateComboBox.Enabled = false;

            // テキストボックスとボタンも無効化
            messageTextBox.Enabled = false;
            postButton.Enabled = false;
            loadButton.Enabled = false;

            // Shows the browser so the user can watch, and confirm when the preview checkbox is
            // on.
            naviBrowser.Visible = true;
            // Set as soon as navigation starts, before any page confirms the post, so from now on
            // SendForm_FormClosing no longer asks about unsent text.
            messageSent = true; // メッセージ投稿済み
        }

        /// <summary>
        /// テンプレート読込ボタンをクリックした時の処理です。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="EventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void loadButton_Click(object sender, EventArgs e) {
            // BuildMessage reads SelectedItem, so nothing is loaded until a template is picked.
            if (templateComboBox.SelectedIndex == -1) {
                MessageBox.Show("テンプレートを選択してください。");
                return;
            }

            // テンプレートを読み込み
            messageTextBox.Text = BuildMessage(templateComboBox.SelectedItem.ToString()).Trim();
            // Assigning Text raises TextChanged, which sets messageEdited to true, so the flag is
            // cleared only after the assignment. A freshly loaded template therefore counts as
            // unedited.
            messageEdited = false;
        }

        /// <summary>
        /// テンプレートが選択された時の処理です
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="EventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void templateComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // Selecting a template loads it only when auto-load is configured; otherwise the load
            // button is the only way to load it.
            if (!mainForm.AppConfig.AutoLoadNaviTemplate)
                return;

            // メッセージが編集されていた場合は上書きの確認
            if (messageEdited && MessageBox.Show("メッセージが編集されていますがテンプレートを読み込みますか？",
                "上書きの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                // Answering No keeps the edited text, although the template selection itself has
                // already changed.
                return;
            }

            // テンプレートを読み込み
            messageTextBox.Text = BuildMessage(templateComboBox.SelectedItem.ToString()).Trim();
            // Cleared after the assignment for the same reason as in loadButton_Click.
            messageEdited = false;
        }

        /// <summary>
        /// 商品名リンクをクリックしたときの処理です。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="LinkLabelLinkClickedEventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void itemLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Opens the item's share URL with the system's default handler.
            Process.Start(UrlBuilder.AuctionPageShareUrl(item.AuctionId));
        }

        /// <summary>
        /// ユーザーリンクをクリックしたときの処理です。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="LinkLabelLinkClickedEventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void userLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Uses the item's user ID, not buyer.UserId, to open the rating page.
            Process.Start(UrlBuilder.RatingPageShareUrl(item.UserId));
        }

        /// <summary>
        /// メッセージテキストボックスに文字が入力されるごとに発生する
        /// textChangedイベントから呼び出されます。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="EventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void messageTextBox_TextChanged(object sender, EventArgs e) {
            // Any text change marks the message as edited, including programmatic ones. The
            // remaining count is (3072 - UTF-8 bytes after CRLF→LF) / 3, rounded down. Example: 10
            // ASCII characters give (3072-10)/3 = 1020.67, shown as 1020; 3080 bytes give -2.67,
            // shown as -3, so over-limit text shows a negative count.
            messageEdited = true;

            // 何文字残ってるかカウント&表示
            // ここはエスケープしなくてよし
            remainingLabel.Text = "残り " + Math.Floor(((3072 -
                Encoding.UTF8.GetByteCount(messageTextBox.Text.Replace("\r\n", "\n"))) / 3d)).ToString() + "文字";
        }

        /// <summary>
        /// テンプレートを読み込み、整形されたメッセージを返します。
        /// </summary>
        /// <param name="templateName">読み込むテンプレート名</param>
        /// <returns>整形されたメッセージ</returns>
        private string BuildMessage(string templateName) {
            // Stays empty if the file cannot be read, and callers then put an empty text into the
            // box.
            string message = "";

            // テンプレートを読み込み
            try {
                // The path is DataFolder\template\<selected subject>\<templateName>.txt, so a
                // subject must be selected. The bytes go through JapaneseText.DecodeBytes, and the
                // result is trimmed.
                message = JapaneseText.DecodeBytes(File.ReadAllBytes(mainForm.DataFolder + "\\template\\" +
                    subjectComboBox.SelectedItem.ToString() + "\\" + templateName + ".txt")).Trim();

                // BOMを除外する
                if (message.Length > 0 && message[0] == 0xfeff) {
                    // Drops a leading U+FEFF left by decoding so the message does not start with
                    // an invisible character.
                    message = message.Remove(0, 1);
                }
            } catch {
                // エラー処理
                MessageBox.Show("テンプレートファイルの読み込みに失敗しました。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The read is the only statement here that can fail, so message is still empty at
                // this point.
                return message;
            }

            // テンプレートを整形
            try {
                // Re-reads the item and buyer just before substitution so the tags reflect the
                // latest saved data. This also replaces the form's item and buyer fields for later
                // handlers.
                ReloadItem(item.AuctionId, item.UserId);
                #region 置き換え処理
                // Full-width brackets are turned into ASCII brackets first, so templates may write
                // tags with either kind.
                message = message.Replace("［", "[");
                message = message.Replace("］", "]");
                // Each Replace swaps every occurrence of a tag. A tag whose value is missing stays
                // in the text unchanged.
                message = message.Replace("[商品ID]", item.AuctionId);
                message = message.Replace("[商品URL]", UrlBuilder.AuctionPageUrl(item.AuctionId));
                message = message.Replace("[ID付商品名]", "[" + item.AuctionId + "] " + item.title);
                message = message.Replace("[商品名]", item.title);
                message = message.Replace("[取引相手ID]", buyer.UserId);
                // The [MyYahooID] tag is filled with the database name.
                message = message.Replace("[MyYahooID]", database.GetDatabaseName());
                message = message.Replace("[数量]", item.quantity.ToString());
                message = message.Replace("[郵便番号]", buyer.zipcode);
                message = message.Replace("[住所]", buyer.address);
                message = message.Replace("[氏名]", buyer.name);

                String fullName = buyer.name.Replace("\u3000", " ");
                message = message.Replace("[苗字]", fullName.Contains(" ") ? fullName.Substring(0, fullName.IndexOf(" ")) : buyer.name);
                message = message.Replace("[電話番号]", buyer.tel);

                // These values are inserted as stored on the item.
                message = message.Replace("[追跡番号]", item.shipcode);
                message = message.Replace("[カスタム1]", item.custom1);
                message = message.Replace("[カスタム2]", item.custom2);
                message = message.Replace("[カスタム3]", item.custom3);

                // The eight auto-input tags map to AutoInputTag indexes 0 to 7 in order.
                message = message.Replace("[自動取込1]", mainForm.AppConfig.AutoInputTag[0]);
                message = message.Replace("[自動取込2]", mainForm.AppConfig.AutoInputTag[1]);
                message = message.Replace("[自動取込3]", mainForm.AppConfig.AutoInputTag[2]);
                message = message.Replace("[自動取込4]", mainForm.AppConfig.AutoInputTag[3]);
                message = message.Replace("[自動取込5]", mainForm.AppConfig.AutoInputTag[4]);
                message = message.Replace("[自動取込6]", mainForm.AppConfig.AutoInputTag[5]);
                message = message.Replace("[自動取込7]", mainForm.AppConfig.AutoInputTag[6]);
                message = message.Replace("[自動取込8]", mainForm.AppConfig.AutoInputTag[7]);

                message = message.Replace("[取引メモ]", item.memo);
                message = message.Replace("[ユーザーメモ]", buyer.memo);

                // The index is range-checked; a negative or too-large unit leaves [単位] in the
                // text.
                if (item.unit >= 0 && item.unit < mainForm.countUnits.Length) {
                    message = message.Replace("[単位]", mainForm.countUnits[item.unit]);
                }

                if (item.shipping >= 0) {
                    // DataTable.Select filters on "id = N", and column index 2 of the first
                    // matching row replaces [発送方法]. A negative ID or no matching row leaves the
                    // tag in place.
                    DataRow[] shippingRows = mainForm.ShippingMethods.Select("id = " + item.shipping);
                    if (shippingRows.Length > 0) {
                        message = message.Replace("[発送方法]", shippingRows[0][2].ToString());
                    }
                }

                if (item.payment >= 0) {
                    // Column 1 of the first matching payment row fills [支払方法] and column 2 fills
                    // [振込口座].
                    DataRow[] paymentRows = mainForm.PaymentMethodsTable.Select("id = " + item.payment);
                    if (paymentRows.Length > 0) {
                        message = message.Replace("[支払方法]", paymentRows[0][1].ToString());
                        message = message.Replace("[振込口座]", paymentRows[0][2].ToString());
                    }
                }

                // 投稿フォームでは出力されない。振込み口座の情報
                message = message.Replace("[銀行名]", "");
                // These four bank tags are always removed, so they print nothing on this form.
                message = message.Replace("[支店名]", "");
                message = message.Replace("[口座番号]", "");
                message = message.Replace("[口座名義]", "");

                // "#,0" groups thousands and drops any fraction. Example: 12345 becomes "12,345".
                // For [落札価格×数量], a price of 1500 with quantity 3 gives "4,500".
                message = message.Replace("[落札価格]", item.price.ToString("#,0"));
                message = message.Replace("[落札価格×数量]", (item.price * item.quantity).ToString("#,0"));
                message = message.Replace("[送料]", item.shipcost.ToString("#,0"));
                message = message.Replace("[手数料]", item.fee.ToString("#,0"));
                message = message.Replace("[入金金額]", item.GetTotalCost().ToString("#,0"));

                // An offset tag adds a signed amount that may contain commas. Example: price 3000
                // with [落札価格:-1,000円] gives 2000, printed as "2,000". The replaced text is rebuilt
                // from the captured group so that it matches the tag exactly.
                MatchCollection matches = Regex.Matches(message, @"\[落札価格:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);

                foreach (Match match in matches) {
                    // 加算応報に注意しないとランタイムエラーになる
                    double value = item.price + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
                    // Replace swaps every copy of the same tag, so a repeated match later finds
                    // nothing left and changes nothing. An offset outside the int range makes
                    // int.Parse throw, which ends in the catch below.
                    message = message.Replace("[落札価格:" + match.Groups["PARAM1"].Value + "円]", value.ToString("#,0"));
                }

                matches = Regex.Matches(message, @"\[落札価格×数量:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);

                foreach (Match match in matches) {
                    // 加算応報に注意しないとランタイムエラーになる
                    double value = item.price * item.quantity + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
                    // Same offset rule applied to price × quantity. Example: 1500 × 2 with
                    // [落札価格×数量:+200円] gives 3,200.
                    message = message.Replace("[落札価格×数量:" + match.Groups["PARAM1"].Value + "円]", value.ToString("#,0"));
                }

                matches = Regex.Matches(message, @"\[送料:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);

                foreach (Match match in matches) {
                    // 加算応報に注意しないとランタイムエラーになる
                    double value = item.shipcost + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
                    // Same offset rule applied to the shipping cost.
                    message = message.Replace("[送料:" + match.Groups["PARAM1"].Value + "円]", value.ToString("#,0"));
                }

                matches = Regex.Matches(message, @"\[手数料:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);

                foreach (Match match in matches) {
                    // 加算応報に注意しないとランタイムエラーになる
                    double value = item.fee + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
                    // Same offset rule applied to the fee.
                    message = message.Replace("[手数料:" + match.Groups["PARAM1"].Value + "円]", value.ToString("#,0"));
                }

                matches = Regex.Matches(message, @"\[入金金額:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);

                foreach (Match match in matches) {
                    // 加算応報に注意しないとランタイムエラーになる
                    double value = item.GetTotalCost() + int.Parse(match.Groups["PARAM1"].Value.Replace(",", ""));
                    // Same offset rule applied to GetTotalCost().
                    message = message.Replace("[入金金額:" + match.Groups["PARAM1"].Value + "円]", value.ToString("#,0"));
                }

                // The pending-item lookup runs only when a template uses one of these tags.
                if (message.Contains("[複数商品名]") || message.Contains("[複数商品URL]") || message.Contains("[複ID付商品名]") ||
                    message.Contains("[複価格付商品名]") || message.Contains("[複ID価格付商品名]") || message.Contains("[合計落札価格") ||
                    message.Contains("[合計入金金額") || message.Contains("[合計落札数]") || message.Contains("[合計商品数]")) {
                    // The five builders hold one line per pending item: index 0 titles, 1 titles
                    // with price, 2 ID and title, 3 ID, title and price, 4 item URLs. AppendLine
                    // ends every entry, including the last, with a newline.
                    StringBuilder[] itemLines = { new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder() };
                    long sum = 0;
                    int totalQuantity = 0;
                    // The pending items are fetched for the item's user and the current listing
                    // mode, and every total below comes from this list.
                    List<AuctionItem> pendingItems = database.GetPendingItems(item.UserId, mainForm.ListingMode);
                    foreach (AuctionItem pending in pendingItems) {
                        itemLines[0].AppendLine(pending.title);
                        itemLines[2].AppendLine("[" + pending.AuctionId + "] " + pending.title);

                        // A quantity of 1 prints only the price, as "（1,500円）"; larger quantities
                        // add the count, as "（1,500円×3）".
                        if (pending.quantity == 1) {
                            itemLines[1].AppendLine(pending.title + " （" + pending.price.ToString("#,0") + "円）");
                            itemLines[3].AppendLine("[" + pending.AuctionId + "] " + pending.title + " （" + pending.price.ToString("#,0") + "円）");
                        } else {
                            itemLines[1].AppendLine(pending.title + " （" + pending.price.ToString("#,0") + "円" + "×" + pending.quantity.ToString() + "）");
                            itemLines[3].AppendLine("[" + pending.AuctionId + "] " + pending.title + " （" + pending.price.ToString("#,0") + "円×" + pending.quantity.ToString() + "）");
                        }

                        itemLines[4].AppendLine(UrlBuilder.AuctionPageUrl(pending.AuctionId));
                        // The product is cast to long and then added to the running total.
                        sum += (long)(pending.price * pending.quantity);
                        totalQuantity += pending.quantity;
                    }
                    message = message.Replace("[複数商品名]", itemLines[0].ToString());
                    message = message.Replace("[複数商品URL]", itemLines[4].ToString());
                    message = message.Replace("[複価格付商品名]", itemLines[1].ToString());
                    message = message.Replace("[複ID付商品名]", itemLines[2].ToString());
                    message = message.Replace("[複ID価格付商品名]", itemLines[3].ToString());
                    message = message.Replace("[合計落札価格]", sum.ToString("#,0"));
                    // [合計落札数] counts list entries while [合計商品数] adds up their quantities. Example:
                    // two items with quantities 1 and 3 give 2 and 4.
                    message = message.Replace("[合計落札数]", pendingItems.Count.ToString());
                    message = message.Replace("[合計商品数]", totalQuantity.ToString());

                    // 変数置き換え、+の記号いらねーよ
                    MatchCollection m = Regex.Matches(message, @"\[合計落札価格:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
                    // Offsets for [合計落札価格] use the price-only sum, so they must be replaced before
                    // fee and shipping are added below.
                    foreach (Match n in m) {
                        double t = sum + int.Parse(n.Groups["PARAM1"].Value.Replace(",", ""));
                        message = message.Replace("[合計落札価格:" + n.Groups["PARAM1"].Value + "円]", t.ToString("#,0"));
                    }

                    // The sum now becomes the payment total: the current item's fee is added once,
                    // and its shipcost only when shipafter and shipfree are both 0. Example: 4,500
                    // plus fee 200 plus shipping 800 gives 5,500; with shipfree set to 1 it gives
                    // 4,700.
                    sum += item.fee;
                    //送料無料の取引は送料を加算しない
                    if (item.shipafter == 0 && item.shipfree == 0)
                        sum += item.shipcost;

                    // Unlike the per-item tags, this total counts fee and shipping only once, from
                    // the current item.
                    message = message.Replace("[合計入金金額]", sum.ToString("#,0"));

                    // 変数置き換え、+の記号いらねーよ
                    m = Regex.Matches(message, @"\[合計入金金額:(?<PARAM1>[+-]?[0-9,]+)円\]", RegexOptions.Compiled);
                    // Same offset rule applied to the payment total.
                    foreach (Match n in m) {
                        double t = sum + int.Parse(n.Groups["PARAM1"].Value.Replace(",", ""));
                        message = message.Replace("[合計入金金額:" + n.Groups["PARAM1"].Value + "円]", t.ToString("#,0"));
                    }
                }

                // Dates come from DateTime.Now as month and day without leading zeros. The (ddd)
                // forms add the current culture's abbreviated day name.
                message = message.Replace("[一昨日]", DateTime.Now.AddDays(-2).ToString("M月d日"));
                message = message.Replace("[昨日]", DateTime.Now.AddDays(-1).ToString("M月d日"));
                message = message.Replace("[昨日曜日]", DateTime.Now.AddDays(-1).ToString("M月d日(ddd)"));
                message = message.Replace("[今日]", DateTime.Now.ToString("M月d日"));
                message = message.Replace("[今日曜日]", DateTime.Now.ToString("M月d日(ddd)"));
                message = message.Replace("[明日]", DateTime.Now.AddDays(1).ToString("M月d日"));
                message = message.Replace("[明日曜日]", DateTime.Now.AddDays(1).ToString("M月d日(ddd)"));
                message = message.Replace("[明後日]", DateTime.Now.AddDays(2).ToString("M月d日"));
                // The month tags print only the month number, moved by calendar months.
                message = message.Replace("[先月]", DateTime.Now.AddMonths(-1).ToString("M月"));
                message = message.Replace("[今月]", DateTime.Now.ToString("M月"));
                message = message.Replace("[来月]", DateTime.Now.AddMonths(1).ToString("M月"));

                // [日付:N日後] shifts today by N days, and N may be negative. Unlike the money tags,
                // this pattern does not accept commas.
                MatchCollection o = Regex.Matches(message, @"\[日付:(?<PARAM1>[+-]?[0-9]+)日後\]", RegexOptions.Compiled);

                foreach (Match p in o) {
                    message = message.Replace("[日付:" + p.Groups["PARAM1"].Value + "日後]", DateTime.Now.AddDays(int.Parse(p.Groups["PARAM1"].Value)).ToString("M月d日"));
                }

                o = Regex.Matches(message, @"\[日付曜日:(?<PARAM1>[+-]?[0-9]+)日後\]", RegexOptions.Compiled);

                foreach (Match p in o) {
                    message = message.Replace("[日付曜日:" + p.Groups["PARAM1"].Value + "日後]", DateTime.Now.AddDays(int.Parse(p.Groups["PARAM1"].Value)).ToString("M月d日(ddd)"));
                }

                // The year forms put the four-digit year in front of the same month-day text.
                o = Regex.Matches(message, @"\[年日付:(?<PARAM1>[+-]?[0-9]+)日後\]", RegexOptions.Compiled);

                foreach (Match p in o) {
                    message = message.Replace("[年日付:" + p.Groups["PARAM1"].Value + "日後]", DateTime.Now.AddDays(int.Parse(p.Groups["PARAM1"].Value)).ToString("yyyy年M月d日"));
                }

                o = Regex.Matches(message, @"\[年日付曜日:(?<PARAM1>[+-]?[0-9]+)日後\]", RegexOptions.Compiled);

                foreach (Match p in o) {
                    message = message.Replace("[年日付曜日:" + p.Groups["PARAM1"].Value + "日後]", DateTime.Now.AddDays(int.Parse(p.Groups["PARAM1"].Value)).ToString("yyyy年M月d日(ddd)"));
                }
                #endregion
            } catch (Exception e) {
                // Any failure during substitution shows the exception dialog, and the message is
                // returned with whatever was replaced up to that point.
                ExceptionForm dialog = new ExceptionForm(e, "メッセージの生成に失敗しました。");
                dialog.ShowDialog();
                dialog.Dispose();
            }

            return message;
        }

        ///<summary>
        /// 取引ナビ投稿用のデータを作成します。
        /// </summary>
        private void ReloadItem(string auctionId, string userId) {
            // 投稿直前の情報に切替える
            mainForm.SaveItemDetails();

            // Runs after mainForm.SaveItemDetails, so the database is read only after the main
            // form has saved.
            item = database.GetItem(auctionId, userId);
            buyer = database.GetCustomer(userId);

            // The customer lookup may return null, which is handled the same way as in the
            // constructor.
            if (buyer == null) {
                buyer = new Buyer(item.UserId);
            }
        }

        /// <summary>
        /// 取引ナビ投稿用ウェブブラウザのDocumentCompleted
        /// イベントから呼び出されます。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="WebBrowserDocumentCompletedEventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void naviBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            // ブラウザのドキュメントからHTMLとURLを取得
            string url = e.Url.ToString();
            // Every check below is a substring test on the page body's HTML, read again on each
            // completed document.
            string html = naviBrowser.Document.Body.InnerHtml;

            // ログイン状態の確認
            if (url.Contains("login.yahoo.co.jp")) {
                // A redirect to the login host stops processing with a notice and leaves sendStep
                // as it is.
                MessageBox.Show("ヤフオクにログインしてください。", "お知らせ");
                return;
            }

            // On a certificate warning, the internet options are opened through
            // MainForm.LaunchInternetControlPanel and the current URL is reloaded if that
            // succeeds. Processing of this page then continues with the checks below.
            if (html.Contains("サイトのセキュリティ証明書には問題があります。")) {
                MessageBox.Show("現在の設定では取引ナビの情報を取得することができません。\r\n\r\nこの後に開くインターネットオプションの詳細設定タブで\r\n[サーバーの証明書失効を確認する] のチェックを解除してください。", "お知らせ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (MainForm.LaunchInternetControlPanel(this.Handle)) {
                    naviBrowser.Navigate(naviBrowser.Url.ToString());
                } else {
                    MessageBox.Show("取引ナビブラウザからインターネットオプションを開くことができませんでした。\r\n\r\nコントロールパネルまたはInternetExplorerからインターネットオプションを開き、詳細設定タブの[サーバーの証明書失効を確認する] のチェックを解除してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // URL取得後の取引ナビページのみ
            if (!url.StartsWith("https://contact.auctions.yahoo.co.jp")) { return; }
            // URLとHTMLのチェック
            if (html.Contains(">取引ナビ 投稿の完了</") || html.Contains(">投稿の完了</"))
                mainForm.FetchSingleMessage(item.AuctionId, item.UserId, item.easynavi);
            #region 例外処理
            // By now only contact-host pages remain, and a completion page has already asked the
            // main form to fetch this item's messages. Each error text below shows its own message
            // and returns, leaving sendStep unchanged.
            if (html.Contains(">システムエラーが発生しました。")) {
                ShowError("取引ナビでシステムエラーが発生しました。" + "\n" +
                     "メッセージを投稿された場合は、メッセージ一覧に反映されているかご確認ください。" + "\n" +
                     "メッセージ一覧に反映されていない場合は、お手数ですが、再度メッセージを投稿してください。");
                return;
            } else if (html.Contains("取引ナビにアクセスできませんでした。") || html.Contains("指定されたドキュメントは存在しません。")) {
                ShowError("取引ナビへアクセスできませんでした。");
                return;
            } else if (html.Contains("あなたの投稿可能回数の上限に達したため")) {
                ShowError("投稿可能回数の上限に達したため投稿できません。\r\n" +
                     "以降のご連絡には連絡掲示板またはメールなどをご利用ください。");
                return;
            } else if (html.Contains("落札者削除済みのため、")) {
                ShowError("落札者削除済みのため投稿できません。");
                return;
            } else if (html.Contains("落札者削除されたため、")) {
                ShowError("落札者削除されたため投稿できません。");
                return;
            }
            #endregion
            #region 終了処理
            // Completion text closes the form without asking when SentNaviClosing is set;
            // otherwise SentNaviDialog asks first. Close goes through SendForm_FormClosing, where
            // messageSent is already true.
            if (mainForm.AppConfig.SentNaviClosing && html.Contains(">取引ナビ 投稿の完了</")) {
                // 送信完了と同時に終了（プレビュー無し）
                Close();
            } else if (mainForm.AppConfig.SentNaviClosing && html.Contains(">投稿の完了</")) {
                Close();
            } else if (mainForm.AppConfig.SentNaviDialog && html.Contains(">取引ナビ 投稿の完了</") && MessageBox.Show(
                "メッセージを投稿しました。\r\n" +
                "この投稿フォームを閉じますか？\r\n\r\n" +
                "このメッセージはオプション設定で非表示にできます。",
                "取引ナビの投稿完了", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                Close();
            } else if (mainForm.AppConfig.SentNaviDialog && html.Contains(">投稿の完了</") && MessageBox.Show(
                "メッセージを投稿しました。\r\n" +
                "この投稿フォームを閉じますか？\r\n\r\n" +
                "このメッセージはオプション設定で非表示にできます。",
                "取引ナビの投稿完了", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                Close();
            }
            #endregion
            try {
                // Any exception from focusing the browser is ignored.
                naviBrowser.Focus();
            } catch {
            }
            #region メッセージ転送処理
            // A URL scheme of exactly "http" selects the first page layout, and any other scheme
            // selects the second. Both branches use the same two steps.
            if (e.Url.Scheme == "http") {
                #region 取引ナビ(旧)

                // Previewing fills the form and submits it for preview; Submitting handles the
                // preview page that follows.
                switch (sendStep) { // 転送ステータス
                    #region 条件1(プレビュー)
                    case SendStep.Previewing:

                        try {
                            // The first form whose action contains the preview path is used.
                            HtmlElement form = null; // *転送に使用するフォーム

                            foreach (HtmlElement candidate in naviBrowser.Document.Forms) {
                                if (candidate.GetAttribute("action").Contains("/jp/show/contact_preview#message")) {
                                    form = candidate;
                                    break;
                                }
                            }

                            // 転送ページの内容を書き換え
                            foreach (HtmlElement input in form.GetElementsByTagName("input")) {
                                // The subject radio whose value equals the selected index plus one
                                // gets checked. Example: the third subject, index 2, matches value
                                // "3".
                                if (input.Name == "subject") { // *テンプレート名チェック
                                    if (input.GetAttribute("value") == (subjectComboBox.SelectedIndex + 1).ToString()) {
                                        input.SetAttribute("checked", "true");
                                        break;
                                    }
                                }
                            }
                            foreach (HtmlElement textArea in form.GetElementsByTagName("textarea")) {
                                // The textarea named comment receives the message text unchanged,
                                // with the user's line breaks.
                                if (textArea.Name == "comment") {
                                    textArea.InnerText = messageTextBox.Text;
                                    break;
                                }
                            }

                            // The step changes before submit so that the next DocumentCompleted,
                            // for the preview page, takes the Submitting branch.
                            sendStep = SendStep.Submitting; // 条件2(送信)
                            form.InvokeMember("submit");
                        } catch {
                            ShowError("取引ナビ（旧）の転送時にエラーが発生しました。\r\n" +
                                 "こちらのエラーが繰り返し発生する場合は、support@navibrowser.exampleまでご連絡ください。");
                        }
                        break;

                    #endregion
                    #region 条件2(送信)
                    case SendStep.Submitting:

                        try {
                            // Scrolls the preview page to a fixed offset.
                            naviBrowser.Document.Window.ScrollTo(new Point(0, 230));

                            // Cleared before the optional submit so that the page after sending
                            // goes through only the text checks above, not this switch.
                            sendStep = SendStep.None; // HTML名チェック以外通らないように

                            // When the preview checkbox is on, the flow stops at the preview for
                            // the user to confirm in the browser; when it is off, form index 1 is
                            // submitted automatically.
                            if (!previewCheckBox.Checked) { // プレビューが無い場合は送信にジャンプ
                                naviBrowser.Document.Forms[1].InvokeMember("submit");
                            }
                        } catch {
                            ShowError("取引ナビ（旧）の送信時にエラーが発生しました。\r\n" +
                                "こちらのエラーが繰り返し発生する場合は、support@navibrowser.exampleまでご連絡ください。");
                        }
                        break;

                        #endregion
                }
                #endregion
            } else {
                #region 取引ナビ(新)

                switch (sendStep) { // 転送ステータス

                    #region 条件1(プレビュー)
                    case SendStep.Previewing:

                        try {
                            HtmlElement form = null; // *転送に使用するフォーム

                            foreach (HtmlElement candidate in naviBrowser.Document.Forms) {
                                // In this layout, the form is found by an action containing
                                // "/preview" and the textarea is named body.
                                if (candidate.GetAttribute("action").Contains("/preview")) {
                                    form = candidate;
                                    break;
                                }
                            }

                            // 転送ページの内容を書き換え
                            foreach (HtmlElement input in form.GetElementsByTagName("input")) {
                                if (input.Name == "subject") { // *テンプレート名チェック
                                    if (input.GetAttribute("value") == (subjectComboBox.SelectedIndex + 1).ToString()) {
                                        input.SetAttribute("checked", "true");
                                        break;
                                    }
                                }
                            }
                            foreach (HtmlElement textArea in form.GetElementsByTagName("textarea")) {
                                if (textArea.Name == "body") {
                                    textArea.InnerText = messageTextBox.Text;
                                    break;
                                }
                            }

                            sendStep = SendStep.Submitting; // 条件2(送信)
                            form.InvokeMember("submit");
                        } catch (Exception ex) {
                            // The full exception text is shown before the general error message.
                            MessageBox.Show(ex.ToString());
                            ShowError("取引ナビの転送時にエラーが発生しました。\r\n" +
                                 "こちらのエラーが繰り返し発生する場合は、support@navibrowser.exampleまでご連絡ください。");
                        }
                        break;

                    #endregion
                    #region 条件2(送信)
                    case SendStep.Submitting:

                        try {
                            // A style element appended to the body sets sans-serif 13px for the
                            // preview page and its message block.
                            naviBrowser.Document.Body.InnerHtml += "<style>" +
                                "*,body{font-family:sans-serif;font-size:13px;}" +
                                ".acMdmainTable.ptsCnfrmMsg .plibThshdwTbl td.ptsMsgTd pre" +
                                "{font-family:sans-serif;font-size:13px;}" +
                                "</style>";
                            naviBrowser.Document.Window.ScrollTo(new Point(195, 265));

                            // Cleared before the optional submit for the same reason as in the
                            // first layout.
                            sendStep = SendStep.None; // HTML名チェック以外通らないように

                            if (!previewCheckBox.Checked) { // プレビューが無い場合は送信にジャンプ
                                // When the preview checkbox is off, the first form whose action
                                // contains "/send" is submitted.
                                foreach (HtmlElement form in naviBrowser.Document.Forms) {
                                    if (form.GetAttribute("action").Contains("/send")) {
                                        form.InvokeMember("submit");
                                        break;
                                    }
                                }
                            }
                        } catch (Exception ex) {
                            MessageBox.Show(ex.ToString());
                            ShowError("取引ナビの送信時にエラーが発生しました。\r\n" +
                                 "こちらのエラーが繰り返し発生する場合は、support@navibrowser.exampleまでご連絡ください。");
                        }
                        break;

                    #endregion
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// エラー処理を表示します。
        /// </summary>
        /// <param name="message">エラーメッセージ</param>
        private void ShowError(string message) {
            // Every error in this form is shown the same way: the given text, an OK button and an
            // error icon.
            MessageBox.Show(message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// フォームでキーが押された時のイベントから呼び出されます。
        /// Escキーでフォームを閉じます。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="KeyEventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void SendForm_KeyDown(object sender, KeyEventArgs e) {
            // Escape closes through SendForm_FormClosing, so the unsent-message prompt still
            // applies.
            if (e.KeyCode == Keys.Escape) {
                Close();
            }
        }

        /// <summary>
        /// フォームが閉じられた時のイベントから呼び出されます。
        /// 強制終了防止の処理に使われます。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="FormClosingEventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void SendForm_FormClosing(object sender, FormClosingEventArgs e) {
            // The close is cancelled only when nothing has been posted, the box is not empty and
            // the user answers No, which is the default button.
            if (!messageSent && messageTextBox.Text != "" && MessageBox.Show(
                "未送信のメッセージが入力されています。\r\n投稿フォームを閉じますか？", "終了確認",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
                e.Cancel = true;
                return;
            }

            // フォームサイズ保存の仕方が微妙に変更
            // Floatの小数点以下2桁だと誤差が発生してフォームが広がる
            // 数回閉じる度に広がるのはこの誤差が累積されているためだ
            // 現在のフォームの状態を保存するのではなく
            // 通常表示から変化した出力を保存するように修正
            if (WindowState == FormWindowState.Minimized) { return; }
            // The current bounds are saved; a maximized form saves RestoreBounds instead, its
            // normal-state size. A minimized form returns above without saving, so the previous
            // value is kept.
            AppSettings2.Default.SendFormSize = this.Bounds;
            if (WindowState != FormWindowState.Normal) {
                AppSettings2.Default.SendFormSize = RestoreBounds;
            }
        }

        /// <summary>
        /// subjectComboBoxのSelectedIndexChangedイベントから呼び出されます。
        /// ファイルフォルダから読み込んだテンプレートをコンボボックスに
        /// 格納します。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="EventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void subjectComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // Nothing to list when no subject is selected.
            if (subjectComboBox.SelectedIndex < 0) { return; }
            // テンプレートを読み込み
            try {
                // Cleared first so the templates of a previous subject do not remain.
                templateComboBox.Items.Clear();

                string folder = mainForm.DataFolder + "\\template\\" + subjectComboBox.SelectedItem.ToString();
                if (Directory.Exists(folder)) {
                    string[] files = Directory.GetFiles(folder, "*.txt");
                    if (files.Length > 0) {
                        foreach (String file in files) {
                            String fileName = Path.GetFileName(file);
                            // Removes the last four characters, the ".txt" extension. Example:
                            // "通常.txt" becomes "通常".
                            templateComboBox.Items.Add(fileName.Remove(fileName.Length - 4));
                        }

                        // Selecting index 0 raises templateComboBox_SelectedIndexChanged, which
                        // loads the first template into the message box.
                        if (mainForm.AppConfig.AutoLoadNaviTemplate) {
                            templateComboBox.SelectedIndex = 0;
                        }
                    }
                } else {
                    // A missing subject folder is created, and the template list stays empty.
                    Directory.CreateDirectory(folder);
                }
            } catch { // エラー処理
                // Any error while listing or creating the folder shows this message.
                MessageBox.Show("テンプレートフォルダの読み込み時にエラーが発生しました。");
            }
        }

        /// <summary>
        /// templateComboBoxのGotFocusイベントから呼び出される。
        /// タイトルが未選択の場合はメッセージを表示する。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="EventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void templateComboBox_GotFocus(object sender, EventArgs e) {
            // Only a warning; focus still moves to the template combo.
            if (subjectComboBox.SelectedIndex == -1) {
                MessageBox.Show("先にタイトルを選択してください。");
            }
        }

        /// <summary>
        /// 印刷ボタンがクリックされた時の処理です。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="EventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void printButton_Click(object sender, EventArgs e) {
            // Whitespace-only text counts as nothing to print.
            if (messageTextBox.Text.Trim() == "") {
                MessageBox.Show("印刷するメッセージがありません。");
                return;
            }

            try {
                StringBuilder text = new StringBuilder();

                // The header lines hold the item ID, item name, partner and subject, followed by
                // the trimmed message between rule lines and a footer with the output time and
                // template.
                text.AppendLine("■商品ID：" + item.AuctionId);
                text.AppendLine("■商品名：" + item.title);
                // The partner label follows the same ListingMode rule as the constructor.
                if (mainForm.ListingMode == 1) {
                    text.AppendLine("■落札者：" + item.UserId);
                } else {
                    text.AppendLine("■出品者：" + item.UserId);
                }

                if (subjectComboBox.SelectedIndex >= 0) {
                    text.AppendLine("■タイトル：" + subjectComboBox.SelectedItem.ToString());
                }
                text.AppendLine("――――――――――――――――――――――――――――");
                text.AppendLine("");
                text.AppendLine(messageTextBox.Text.Trim());
                text.AppendLine("");
                text.AppendLine("――――――――――――――――――――――――――――");
                text.AppendLine("出力日時：" + DateTime.Now.ToString());
                if (templateComboBox.SelectedIndex >= 0) {
                    text.AppendLine("テンプレート：" + templateComboBox.SelectedItem.ToString());
                }
                // Overwrites print.txt in the data folder on every print.
                File.WriteAllText(mainForm.DataFolder + "\\print.txt", text.ToString());
            } catch (Exception ex) {
                ExceptionForm dialog = new ExceptionForm(ex, "印刷ファイルの出力に失敗しました。");
                dialog.ShowDialog();
                dialog.Dispose();
                return;
            }

            try {
                // Runs the system notepad.exe with its /p print switch and the quoted file path.
                // It is started only if the file was written.
                System.Diagnostics.Process.Start(Environment.GetFolderPath(
                    Environment.SpecialFolder.System) + @"\notepad.exe", @"/p """ + mainForm.DataFolder + @"\print.txt""");
            } catch (Exception ex) {
                ExceptionForm dialog = new ExceptionForm(ex, "メッセージの印刷に失敗しました。");
                dialog.ShowDialog();
                dialog.Dispose();
            }
        }

        /// <summary>
        /// messageTextBoxの KeyDownイベントから呼び出されます。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="KeyEventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void messageTextBox_KeyDown(object sender, KeyEventArgs e) {
            // Ctrl+A selects the whole message.
            if (e.KeyCode == Keys.A && e.Control) {
                ((TextBox)sender).SelectAll();
            }
        }

        /// <summary>
        /// statusComboBoxのSelectedIndexChangedイベントから呼び出されます。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e"><see cref="EventArgs"/> に、このイベントに関する情報を格納したオブジェクト。</param>
        private void statusComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // True only until the end of the constructor, so setting the initial index is not
            // saved.
            if (suppressStatusEvent) { return; }

            int status = statusComboBox.SelectedIndex;

            // メインフォームと同じインスタンスを通す
            if (item.AuctionId == mainForm.OrderInfo.AuctionId && item.UserId == mainForm.OrderInfo.UserId) {
                // When the main form is showing this same item and user, the change goes through
                // its status combo instead of being written here.
                mainForm.StatusCombo.SelectedIndex = status;
                return;
            }

            // SetItemStatus takes a list, so a single summary is wrapped in one.
            List<ItemSummary> summaries = new List<ItemSummary>();
            summaries.Add(item.ToSummary());

            if (database.SetItemStatus(summaries, status)) {
                // The main grid's row for this item is looked up so its icon can follow the new
                // status.
                DataGridViewRow row = mainForm.FindCurrentRow(item.AuctionId, item.UserId);

                //======== ↑読込↓書込 ========

                if (row != null) {
                    // The icon cell holds the status plus one as text. Example: status 0 is stored
                    // as "1". It is written only when it differs.
                    if (row.Cells["currentColumnIcon"].Value.ToString() !=
                        (status + 1).ToString()) {
                        row.Cells["currentColumnIcon"].Value = (status + 1).ToString();
                    }
                } else {
                    // 無いだろう
                    MessageBox.Show("ステータスの変更に失敗しました。");
                }
            } else {
                // A false result from SetItemStatus leaves the grid untouched.
                MessageBox.Show("ステータスの更新に失敗しました。");
            }
        }

        /// <summary>
        /// 使用しているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、それ以外の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            // Disposes the container's components before the base form cleans up.
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }
        #endregion

    }
}
