/*
 * Hosts an embedded browser that opens the click post site and moves data between it and the
 * owning MainForm. The transfer button copies item title, recipient name, postal code and address
 * from the owner's text boxes into the site's package form, after checking that a package page is
 * open. When the site tries to open a new window, the package number is read from the current page
 * and copied into the owner's ShipCodeBox, and the label is shown in the embedded browser instead.
 * The owner form passed to the constructor is the shared state that both directions depend on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace AuctionCsvExport
{

    /// <summary>
    /// クリックポストフォームクラス
    /// </summary>
    public partial class TransferForm : Form
    {
        // URL
        private const string IndexPage = "https://clickpost.jp/";
        /// <summary>
        /// Used as a URL prefix, so any page under this path passes the check in
        /// transferButton_Click.
        /// </summary>
        private const string PackagePage = "https://clickpost.jp/packages/";
        /// <summary>
        /// The package number is appended to this to build the label address.
        /// </summary>
        private const string LabelPage = "https://clickpost.jp/labels/label/";
        private const string MyPage = "https://clickpost.jp/mypage/index";

        // オーナー
        private MainForm ownerForm;

        // 配送情報
        private string printTitle;
        /// <summary>
        /// Overwritten from the owner form on every transfer click and only read within that click.
        /// </summary>
        private string receiverName;
        private string zipCode;
        private string address;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">オーナーフォーム</param>
        public TransferForm(MainForm owner)
        {
            InitializeComponent();
            // Both the transfer handler and the new-window handler read the owner's text boxes
            // through this reference.
            ownerForm = owner;

            // トップページに移動
            clickPostBrowser.Navigate(IndexPage);
        }

        /// <summary>
        /// 「webclickpost_DocumentCompleted」ハンドラ
        /// </summary>
        /// <param name="sender">WebBrowser</param>
        /// <param name="e"></param>
        private void webclickpost_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        /// <summary>
        /// 「ClickpostForm_KeyDown」イベントハンドラ
        /// </summary>
        /// <param name="sender">ClickpostForm</param>
        /// <param name="e">Key</param>
        private void ClickpostForm_KeyDown(object sender, KeyEventArgs e)
        {
            // ESCキーでフォームを閉じる
            if (e.KeyCode == Keys.Escape)
            {
                // The form receives Escape because KeyPreview is set in the designer, so key
                // presses reach the form before its child controls.
                Close();
            }
        }

        /// <summary>
        /// 「inputData_Click」イベントハンドラ
        /// </summary>
        /// <description>顧客からの注文内容をクリックポストの入力フォームへ「転送」するボタン</description>
        /// <param name="sender">Button（入力用</param>
        /// <param name="e"></param>
        private void transferButton_Click(object sender, EventArgs e)
        {
            // 対象外Webページへのアクセス
            if (clickPostBrowser.Document == null || !clickPostBrowser.Document.Url.ToString().StartsWith(PackagePage))
            {
                // Shown when no document has loaded or the current URL does not start with
                // PackagePage.
                MessageBox.Show("このボタンは新規入力画面（1件申込）を開いた状態でクリックしてください。", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // GetElementById returns null when an id is missing from the page, so the SetAttribute
            // call throws and the catch below reports a generic failure. Clearing all four fields
            // first means a field that fails validation is left empty rather than keeping an
            // earlier value.
            try
            {
                // 1. 初期化
                clickPostBrowser.Document.GetElementById("package_zip").SetAttribute("value", "");
                clickPostBrowser.Document.GetElementById("package_receiver_address").SetAttribute("value", "");
                clickPostBrowser.Document.GetElementById("package_receiver_name").SetAttribute("value", "");
                clickPostBrowser.Document.GetElementById("package_print_title").SetAttribute("value", "");

                // 2. 配送情報の取得
                printTitle = ownerForm.ItemTitleBox.Text;
                receiverName = ownerForm.NameBox.Text;
                zipCode = ownerForm.ZipCodeBox.Text;
                address = ownerForm.AddressBox.Text;

                // 3. 配送情報の入力
                string errors = "";
                // Only the length is checked: "1234567" and "123-4567" are accepted, while "12345"
                // adds an error.
                if (zipCode.Length >= 7 && zipCode.Length <= 8)
                {
                    clickPostBrowser.Document.GetElementById("package_zip").SetAttribute("value", zipCode);
                }
                else
                {
                    // Errors accumulate instead of returning early, so every missing item is
                    // reported in one message while the valid fields are still filled in.
                    errors += "・郵便番号を入力してください。\r\n";
                }
                if (address.Length > 0)
                {
                    clickPostBrowser.Document.GetElementById("package_receiver_address").SetAttribute("value", address);
                }
                else
                {
                    errors += "・お届け先住所を入力してください。\r\n";
                }
                if (receiverName.Length > 0)
                {
                    // Full-width spaces become ASCII spaces, so a name written with a full-width
                    // space between its parts is sent with a plain space.
                    clickPostBrowser.Document.GetElementById("package_receiver_name").SetAttribute("value", receiverName.Replace("　"," "));
                }
                else
                {
                    errors += "・お届け先氏名を入力してください。\r\n";
                }
                if (printTitle.Length > 0)
                {
                    clickPostBrowser.Document.GetElementById("package_print_title").SetAttribute("value", printTitle);
                }
                else
                {
                    errors += "・内容品を入力してください。\r\n";
                }

                // 4. 配送情報入力結果
                if (errors.Length > 0)
                {
                    // 入力画面のエラー状態をディスプレイ表示の上中止
                    MessageBox.Show(errors, "転送エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // 配送情報の入力状態までスクロールしてから入力結果をディスプレイ表示して中止
                    clickPostBrowser.Document.Window.ScrollTo(new Point(0, 930));
                    MessageBox.Show("配送情報を転送しました。\r\n入力内容を確認してから確認画面へ進んで下さい。", "転送完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {
                // Catches any exception in the block, including a form field missing from the
                // loaded page.
                MessageBox.Show("転送に失敗しました。", "転送失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 「webclickpost_NewWindow」イベントハンドラ
        /// </summary>
        /// <description>送り状発行ボタン押下時に発生</description>
        private void webclickpost_NewWindow(object sender, CancelEventArgs e)
        {
            // 送り状番号抽出
            HtmlElement packageNumberField = clickPostBrowser.Document.GetElementById("pkg_no");
            // If the page has no pkg_no element, e.Cancel stays false and the new window opens as
            // usual.
            if (packageNumberField != null)
            {
                // 送り状番号を転記する
                string packageNumber = packageNumberField.GetAttribute("value");
                // Short-circuit order: an empty box is filled without asking, a box that already
                // holds the same number is left alone with no prompt, and a different number is
                // replaced only after the user answers Yes.
                if (ownerForm.ShipCodeBox.Text == "" || (ownerForm.ShipCodeBox.Text != packageNumber && MessageBox.Show("追跡番号欄にお問い合わせ番号を上書きしますか？", "上書きの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
                {
                    ownerForm.ShipCodeBox.Text = packageNumber;
                    MessageBox.Show("お問い合わせ番号（" + packageNumber + "）を追跡番号欄に転記しました。", "お問い合わせ番号の入力完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // 送り状のラベル表示
                myPageButton.Visible = true;
                // The label opens in the embedded browser, and the pop-up window is cancelled.
                clickPostBrowser.Navigate(LabelPage + packageNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 「openMypage_Click」イベントハンドラ
        /// </summary>
        /// <description>マイページへ戻るボタンとして表示用</description>
        private void openMypage_Click(object sender, EventArgs e)
        {
            // クリックポストのマイページに戻る
            clickPostBrowser.Navigate(MyPage);
            // The button is hidden again until the next label is shown.
            myPageButton.Visible = false;
        }
    }
}
