namespace AuctionCsvExport
{
    partial class TransferForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.clickPostBrowser = new System.Windows.Forms.WebBrowser();
            this.transferButton = new System.Windows.Forms.Button();
            this.noticeLabel = new System.Windows.Forms.Label();
            this.myPageButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // webclickpost
            // 
            this.clickPostBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clickPostBrowser.Location = new System.Drawing.Point(2, 2);
            this.clickPostBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.clickPostBrowser.Name = "webBrowser1";
            this.clickPostBrowser.ScriptErrorsSuppressed = true;
            this.clickPostBrowser.Size = new System.Drawing.Size(1005, 586);
            this.clickPostBrowser.TabIndex = 1;
            this.clickPostBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webclickpost_DocumentCompleted);
            this.clickPostBrowser.NewWindow += new System.ComponentModel.CancelEventHandler(this.webclickpost_NewWindow);
            // 
            // inputData
            // 
            this.transferButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.transferButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.transferButton.Location = new System.Drawing.Point(717, 599);
            this.transferButton.Name = "inputData";
            this.transferButton.Size = new System.Drawing.Size(283, 36);
            this.transferButton.TabIndex = 0;
            this.transferButton.Text = "確認事項に同意して配送情報をフォームに転送";
            this.transferButton.UseVisualStyleBackColor = true;
            this.transferButton.Click += new System.EventHandler(this.transferButton_Click);
            // 
            // label1
            // 
            this.noticeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.noticeLabel.AutoSize = true;
            this.noticeLabel.Location = new System.Drawing.Point(10, 599);
            this.noticeLabel.Name = "label1";
            this.noticeLabel.Size = new System.Drawing.Size(391, 36);
            this.noticeLabel.TabIndex = 3;
            this.noticeLabel.Text = "【確認事項】\r\n※クリックポストでは信書を送付することはできません。\r\n※荷物のサイズは縦:14～34cm/横:9～25cm/厚さ:3cm以内/重さ:1kg以内です。";
            // 
            // openMypage
            // 
            this.myPageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.myPageButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.myPageButton.Location = new System.Drawing.Point(598, 599);
            this.myPageButton.Name = "openMypage";
            this.myPageButton.Size = new System.Drawing.Size(113, 36);
            this.myPageButton.TabIndex = 0;
            this.myPageButton.Text = "マイページに戻る";
            this.myPageButton.UseVisualStyleBackColor = true;
            this.myPageButton.Visible = false;
            this.myPageButton.Click += new System.EventHandler(this.openMypage_Click);
            // 
            // ClickpostForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1008, 642);
            this.Controls.Add(this.noticeLabel);
            this.Controls.Add(this.myPageButton);
            this.Controls.Add(this.transferButton);
            this.Controls.Add(this.clickPostBrowser);
            this.KeyPreview = true;
            this.Name = "ClickpostForm";
            this.Text = "クリックポスト配送フォーム";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClickpostForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.WebBrowser clickPostBrowser;
        private System.Windows.Forms.Button transferButton;
        private System.Windows.Forms.Label noticeLabel;
        private System.Windows.Forms.Button myPageButton;
    }
}
