/*
 * Shows the relist page at the URL it is given in an embedded browser, so listing is done on the
 * page itself. The caption follows each loaded page's title, and Escape closes the window. Nothing
 * is read back after it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AuctionCsvExport
{
    /// <summary>
    /// 再出品フォームです。再出品ページを表示し、出品はページ上で行います。
    /// </summary>
    public class RelistForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private WebBrowser webBrowser;

        /// <summary>
        /// <see cref="RelistForm"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="url">再出品ページのURL</param>
        public RelistForm(string url)
        {
            this.InitializeComponent();

            webBrowser.Navigate(url);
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

        private void RelistForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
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
            // RelistForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.webBrowser);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(600, 340);
            this.Name = "RelistForm";
            this.Text = "再出品フォーム";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RelistForm_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
