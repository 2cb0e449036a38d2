namespace AuctionCsvExport
{
    partial class SendForm
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.itemCaptionLabel = new System.Windows.Forms.Label();
            this.itemLinkLabel = new System.Windows.Forms.LinkLabel();
            this.partnerLabel = new System.Windows.Forms.Label();
            this.userLinkLabel = new System.Windows.Forms.LinkLabel();
            this.statusCaptionLabel = new System.Windows.Forms.Label();
            this.statusComboBox = new System.Windows.Forms.ComboBox();
            this.subjectCaptionLabel = new System.Windows.Forms.Label();
            this.subjectComboBox = new System.Windows.Forms.ComboBox();
            this.templateCaptionLabel = new System.Windows.Forms.Label();
            this.templateComboBox = new System.Windows.Forms.ComboBox();
            this.loadButton = new System.Windows.Forms.Button();
            this.messageCaptionLabel = new System.Windows.Forms.Label();
            this.browserPanel = new System.Windows.Forms.Panel();
            this.naviBrowser = new System.Windows.Forms.WebBrowser();
            this.messageTextBox = new System.Windows.Forms.TextBox();
            this.previewCheckBox = new System.Windows.Forms.CheckBox();
            this.printButton = new System.Windows.Forms.Button();
            this.postButton = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.remainingLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.browserPanel.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemCaptionLabel
            // 
            this.itemCaptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.itemCaptionLabel.Location = new System.Drawing.Point(12, 12);
            this.itemCaptionLabel.Name = "label1";
            this.itemCaptionLabel.Size = new System.Drawing.Size(68, 19);
            this.itemCaptionLabel.TabIndex = 20;
            this.itemCaptionLabel.Text = "商品";
            this.itemCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // itemLinkLabel
            // 
            this.itemLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemLinkLabel.AutoEllipsis = true;
            this.itemLinkLabel.Location = new System.Drawing.Point(86, 12);
            this.itemLinkLabel.Name = "itemLink";
            this.itemLinkLabel.Size = new System.Drawing.Size(542, 19);
            this.itemLinkLabel.TabIndex = 8;
            this.itemLinkLabel.TabStop = true;
            this.itemLinkLabel.Text = "商品名";
            this.itemLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.itemLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.itemLinkLabel_LinkClicked);
            // 
            // partnerLabel
            // 
            this.partnerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.partnerLabel.Location = new System.Drawing.Point(12, 37);
            this.partnerLabel.Name = "label2";
            this.partnerLabel.Size = new System.Drawing.Size(68, 19);
            this.partnerLabel.TabIndex = 21;
            this.partnerLabel.Text = "落札者";
            this.partnerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // userLinkLabel
            // 
            this.userLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userLinkLabel.AutoEllipsis = true;
            this.userLinkLabel.Location = new System.Drawing.Point(86, 37);
            this.userLinkLabel.Name = "userLink";
            this.userLinkLabel.Size = new System.Drawing.Size(542, 19);
            this.userLinkLabel.TabIndex = 9;
            this.userLinkLabel.TabStop = true;
            this.userLinkLabel.Text = "ユーザーID";
            this.userLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.userLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.userLinkLabel_LinkClicked);
            // 
            // statusCaptionLabel
            // 
            this.statusCaptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.statusCaptionLabel.Location = new System.Drawing.Point(12, 62);
            this.statusCaptionLabel.Name = "label6";
            this.statusCaptionLabel.Size = new System.Drawing.Size(68, 19);
            this.statusCaptionLabel.TabIndex = 22;
            this.statusCaptionLabel.Text = "ステータス";
            this.statusCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statusComboBox
            // 
            this.statusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statusComboBox.FormattingEnabled = true;
            this.statusComboBox.Location = new System.Drawing.Point(86, 62);
            this.statusComboBox.Name = "status";
            this.statusComboBox.Size = new System.Drawing.Size(227, 20);
            this.statusComboBox.TabIndex = 7;
            // The constructor's first selection passes through this handler while
            // suppressStatusEvent is still true, so it is not written back as a change.
            this.statusComboBox.SelectedIndexChanged += new System.EventHandler(this.statusComboBox_SelectedIndexChanged);
            // 
            // subjectCaptionLabel
            // 
            this.subjectCaptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.subjectCaptionLabel.Location = new System.Drawing.Point(12, 87);
            this.subjectCaptionLabel.Name = "label3";
            this.subjectCaptionLabel.Size = new System.Drawing.Size(68, 19);
            this.subjectCaptionLabel.TabIndex = 23;
            this.subjectCaptionLabel.Text = "タイトル";
            this.subjectCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // subjectComboBox
            // 
            this.subjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subjectComboBox.FormattingEnabled = true;
            this.subjectComboBox.Location = new System.Drawing.Point(86, 87);
            this.subjectComboBox.Name = "subject";
            this.subjectComboBox.Size = new System.Drawing.Size(227, 20);
            this.subjectComboBox.TabIndex = 0;
            this.subjectComboBox.SelectedIndexChanged += new System.EventHandler(this.subjectComboBox_SelectedIndexChanged);
            // 
            // templateCaptionLabel
            // 
            this.templateCaptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.templateCaptionLabel.Location = new System.Drawing.Point(12, 112);
            this.templateCaptionLabel.Name = "label4";
            this.templateCaptionLabel.Size = new System.Drawing.Size(68, 19);
            this.templateCaptionLabel.TabIndex = 24;
            this.templateCaptionLabel.Text = "テンプレート";
            this.templateCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // templateComboBox
            // 
            this.templateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templateComboBox.FormattingEnabled = true;
            this.templateComboBox.Location = new System.Drawing.Point(86, 112);
            this.templateComboBox.Name = "template";
            this.templateComboBox.Size = new System.Drawing.Size(486, 20);
            this.templateComboBox.TabIndex = 1;
            this.templateComboBox.SelectedIndexChanged += new System.EventHandler(this.templateComboBox_SelectedIndexChanged);
            // GotFocus is not listed in the designer's event list, so it is wired here in code.
            this.templateComboBox.GotFocus += new System.EventHandler(this.templateComboBox_GotFocus);
            // 
            // loadButton
            // 
            this.loadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.loadButton.Location = new System.Drawing.Point(578, 110);
            this.loadButton.Name = "loadButton";
            this.loadButton.Size = new System.Drawing.Size(50, 25);
            this.loadButton.TabIndex = 2;
            this.loadButton.Text = "読込";
            this.loadButton.UseVisualStyleBackColor = true;
            this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
            // 
            // messageCaptionLabel
            // 
            this.messageCaptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.messageCaptionLabel.Location = new System.Drawing.Point(12, 137);
            this.messageCaptionLabel.Name = "label5";
            this.messageCaptionLabel.Size = new System.Drawing.Size(68, 19);
            this.messageCaptionLabel.TabIndex = 25;
            this.messageCaptionLabel.Text = "メッセージ";
            this.messageCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // browserPanel
            // 
            this.browserPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browserPanel.Controls.Add(this.naviBrowser);
            this.browserPanel.Controls.Add(this.messageTextBox);
            this.browserPanel.Location = new System.Drawing.Point(12, 162);
            this.browserPanel.Name = "panel1";
            this.browserPanel.Size = new System.Drawing.Size(616, 316);
            this.browserPanel.TabIndex = 3;
            // 
            // naviBrowser
            // 
            this.naviBrowser.AllowWebBrowserDrop = false;
            this.naviBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.naviBrowser.Location = new System.Drawing.Point(0, 0);
            this.naviBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.naviBrowser.Name = "naviBrowser";
            this.naviBrowser.ScriptErrorsSuppressed = true;
            this.naviBrowser.Size = new System.Drawing.Size(616, 316);
            this.naviBrowser.TabIndex = 1;
            this.naviBrowser.Visible = false;
            this.naviBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.naviBrowser_DocumentCompleted);
            // 
            // messageTextBox
            // 
            this.messageTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.messageTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageTextBox.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.messageTextBox.Location = new System.Drawing.Point(0, 0);
            this.messageTextBox.Multiline = true;
            this.messageTextBox.Name = "message";
            this.messageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.messageTextBox.Size = new System.Drawing.Size(616, 316);
            this.messageTextBox.TabIndex = 0;
            this.messageTextBox.TextChanged += new System.EventHandler(this.messageTextBox_TextChanged);
            this.messageTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.messageTextBox_KeyDown);
            // 
            // previewCheckBox
            // 
            this.previewCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.previewCheckBox.AutoSize = true;
            this.previewCheckBox.Checked = true;
            this.previewCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.previewCheckBox.Location = new System.Drawing.Point(14, 492);
            this.previewCheckBox.Name = "preview";
            this.previewCheckBox.Size = new System.Drawing.Size(120, 16);
            this.previewCheckBox.TabIndex = 4;
            this.previewCheckBox.Text = "プレビューを確認する";
            this.previewCheckBox.UseVisualStyleBackColor = true;
            // 
            // printButton
            // 
            this.printButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.printButton.Location = new System.Drawing.Point(408, 486);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(75, 29);
            this.printButton.TabIndex = 6;
            this.printButton.Text = "印刷";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // postButton
            // 
            this.postButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.postButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.postButton.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.postButton.Location = new System.Drawing.Point(495, 486);
            this.postButton.Name = "postButton";
            this.postButton.Size = new System.Drawing.Size(133, 29);
            this.postButton.TabIndex = 5;
            this.postButton.Text = "取引ナビに投稿";
            this.postButton.Click += new System.EventHandler(this.postButton_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.remainingLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 527);
            this.statusStrip.Name = "statusStrip1";
            this.statusStrip.Size = new System.Drawing.Size(640, 22);
            this.statusStrip.TabIndex = 26;
            this.statusStrip.Text = "statusStrip1";
            // 
            // remainingLabel
            // 
            this.remainingLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.remainingLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.remainingLabel.Name = "toolStripStatusLabel1";
            this.remainingLabel.Size = new System.Drawing.Size(609, 17);
            this.remainingLabel.Spring = true;
            this.remainingLabel.Text = "残り 1024文字";
            this.remainingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SendForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(640, 549);
            this.Controls.Add(this.itemCaptionLabel);
            this.Controls.Add(this.itemLinkLabel);
            this.Controls.Add(this.partnerLabel);
            this.Controls.Add(this.userLinkLabel);
            this.Controls.Add(this.statusCaptionLabel);
            this.Controls.Add(this.statusComboBox);
            this.Controls.Add(this.subjectCaptionLabel);
            this.Controls.Add(this.subjectComboBox);
            this.Controls.Add(this.templateCaptionLabel);
            this.Controls.Add(this.templateComboBox);
            this.Controls.Add(this.loadButton);
            this.Controls.Add(this.messageCaptionLabel);
            this.Controls.Add(this.browserPanel);
            this.Controls.Add(this.previewCheckBox);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.postButton);
            this.Controls.Add(this.statusStrip);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(480, 400);
            this.Name = "SendForm";
            this.Text = "投稿フォーム";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SendForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SendForm_KeyDown);
            this.browserPanel.ResumeLayout(false);
            this.browserPanel.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
