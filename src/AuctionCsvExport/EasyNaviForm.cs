/*
 * Shows one trade's contact page in an embedded browser so the user posts on the page itself. When
 * the window closes by itself, it asks the main form to re-read that trade's messages. The
 * constructor navigates once, the caption follows each loaded page's title, and Escape closes the
 * window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using App.Parsing;

using WelvaTix.NaviBrowser.Data;

namespace AuctionCsvExport
{
    /// <summary>
    /// 新型取引ナビ（easynavi == 2）の簡易投稿画面です。
    /// 取引ページをそのまま表示し、投稿はページ上で行います。
    /// </summary>
    public class EasyNaviForm : Form
    {
        /// <summary>
        /// Both are kept from the constructor for the close handler, which needs the main form and
        /// the trade's IDs.
        /// </summary>
        private MainForm mainForm;
        private AuctionItem item;
        private System.ComponentModel.IContainer components = null;
        private WebBrowser webBrowser;

        /// <summary>
        /// <see cref="EasyNaviForm"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="owner">メイン画面</param>
        /// <param name="auctionItem">商品データ</param>
        /// <param name="partner">ユーザーデータ（null の場合があります）。取引相手はページ上に表示されるため使用しません。</param>
        public EasyNaviForm(MainForm owner, AuctionItem auctionItem, Buyer partner)
        {
            this.InitializeComponent();

            mainForm = owner;
            item = auctionItem;

            // The new trade pages cannot be filled in automatically, so the trade's own page is
            // shown and the user posts on it.
            webBrowser.Navigate(UrlBuilder.ContactUrl(item.ToSummary(), mainForm.Database.GetDatabaseName()));
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // A page without a title keeps the previous caption, so the form's own caption stays
            // until a titled page loads.
            if (webBrowser.DocumentTitle != "")
            {
                this.Text = webBrowser.DocumentTitle;
            }
        }

        private void EasyNaviForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void EasyNaviForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Whatever was posted on the page is read back into the database. When the main
            // window is closing and takes this form with it, nothing is re-read.
            if (e.CloseReason == CloseReason.FormOwnerClosing || mainForm.IsDisposed || mainForm.Disposing)
            {
                return;
            }
            // Only this trade is fetched, selected by its auction ID, its user ID and its easynavi
            // value.
            mainForm.FetchSingleMessage(item.AuctionId, item.UserId, item.easynavi);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser1";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(984, 662);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            // 
            // EasyNaviForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.webBrowser);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(600, 340);
            this.Name = "EasyNaviForm";
            this.Text = "簡易投稿フォーム";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EasyNaviForm_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EasyNaviForm_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
