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
            this.webclickpost = new System.Windows.Forms.WebBrowser();
            this.inputData = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.openMypage = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // webclickpost
            // 
            this.webclickpost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webclickpost.Location = new System.Drawing.Point(2, 2);
            this.webclickpost.MinimumSize = new System.Drawing.Size(20, 20);
            this.webclickpost.Name = "webBrowser1";
            this.webclickpost.ScriptErrorsSuppressed = true;
            this.webclickpost.Size = new System.Drawing.Size(1005, 586);
            this.webclickpost.TabIndex = 1;
            this.webclickpost.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webclickpost_DocumentCompleted);
            this.webclickpost.NewWindow += new System.ComponentModel.CancelEventHandler(this.webclickpost_NewWindow);
            // 
            // inputData
            // 
            this.inputData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.inputData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.inputData.Location = new System.Drawing.Point(717, 599);
            this.inputData.Name = "inputData";
            this.inputData.Size = new System.Drawing.Size(283, 36);
            this.inputData.TabIndex = 0;
            this.inputData.Text = "確認事項に同意して配送情報をフォームに転送";
            this.inputData.UseVisualStyleBackColor = true;
            this.inputData.Click += new System.EventHandler(this.inputData_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 599);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(391, 36);
            this.label1.TabIndex = 3;
            this.label1.Text = "【確認事項】\r\n※クリックポストでは信書を送付することはできません。\r\n※荷物のサイズは縦:14～34cm/横:9～25cm/厚さ:3cm以内/重さ:1kg以内です。";
            // 
            // openMypage
            // 
            this.openMypage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.openMypage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.openMypage.Location = new System.Drawing.Point(598, 599);
            this.openMypage.Name = "openMypage";
            this.openMypage.Size = new System.Drawing.Size(113, 36);
            this.openMypage.TabIndex = 0;
            this.openMypage.Text = "マイページに戻る";
            this.openMypage.UseVisualStyleBackColor = true;
            this.openMypage.Visible = false;
            this.openMypage.Click += new System.EventHandler(this.openMypage_Click);
            // 
            // ClickpostForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1008, 642);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.openMypage);
            this.Controls.Add(this.inputData);
            this.Controls.Add(this.webclickpost);
            this.KeyPreview = true;
            this.Name = "ClickpostForm";
            this.Text = "クリックポスト配送フォーム";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClickpostForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.WebBrowser webclickpost;
        private System.Windows.Forms.Button inputData;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button openMypage;
    }
}
