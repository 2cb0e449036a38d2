/*
 * Shows one auction item's message in a resizable window: the constructor fills a title link, a
 * partner-ID link, the end time and the message text from the passed AuctionItem, and it labels
 * the partner according to the owner's ListingMode. The reply button reloads the item and customer
 * from the owner's database and opens a send form. The print button writes a header plus the
 * trimmed message to print.txt in the owner's data folder, then has Notepad print that file.
 * Closing saves the window bounds to settings, and the next form restores them. Double-clicking
 * the text widens the selection to a run of same-kind characters.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using WelvaTix.NaviBrowser.Data;
using Properties;
using App.Parsing;
using Formatting;

namespace AuctionCsvExport
{
	/// <summary>
	/// メッセージ内容の表示を行うビューフォームのクラスです。
	/// </summary>
	public class MessageViewForm : Form
	{
		//==============================================================
		// フィールド
		//==============================================================

		private MainForm mainForm = null;
		/// <summary>
		/// Set from owner.Database in the constructor; used here only by the reply button to reload
		/// the item and customer records.
		/// </summary>
		private SalesDatabase database = null;
		/// <summary>
		/// The item on display; its AuctionId and UserId drive both links, the reply lookup and the
		/// print header.
		/// </summary>
		private AuctionItem item = null;


		//==============================================================
		// コンポーネントデザイナ向け
		//==============================================================

		private IContainer components = null;


		//==============================================================
		// コントロールの宣言
		//==============================================================

		private Label labelCustomer;
		private Label labelTitle;
		
		/// <summary>
		/// Clicking it opens the auction page URL built from the item's AuctionId.
		/// </summary>
		private LinkLabel linkTitle;
		/// <summary>
		/// Clicking it opens the rating page URL built from the item's UserId.
		/// </summary>
		private LinkLabel linkCustomer;

		private Label labelDate;
		/// <summary>
		/// Receives the formatted end time, while labelDate is only its fixed caption.
		/// </summary>
		private Label dateLabel;
		
		private Panel panel1;
		/// <summary>
		/// The message shown to the user; the print button uses its trimmed text, so edits made in
		/// the box are printed.
		/// </summary>
		private TextBox messageText;
		
		private Button replyButton;
		private Button printButton;


		//==============================================================
		public MessageViewForm(MainForm owner, AuctionItem item, string message) 
		{
			// コンポーネント初期化
			InitializeComponent();

			// フォーム設定
			if (AppSettings2.Default.ViewFormSize.Width != 0) 
			{
				// A width of 0 means no size has been saved yet, and in that case the designer
				// size is kept; the closing handler below writes this setting.
				this.Bounds = AppSettings2.Default.ViewFormSize;
			}
			
			// 一時フィールド初期化
			mainForm = owner;
			database = owner.Database;
			this.item = item;

            // For example, AuctionId "A1" and title "Lamp" give the link text "[A1] Lamp".
            linkTitle.Text = "[" + this.item.AuctionId + "] " + this.item.title;
			messageText.Text = message;
			this.Text = this.item.title;
            linkCustomer.Text = this.item.UserId;
            // The ddd part is the abbreviated day name from the current culture, so an end time of
            // 5 March 14:07 shows as "03月05日(…) 14時07分".
            dateLabel.Text = this.item.endtime.ToString("MM月dd日(ddd) HH時mm分");
			
			// Mode 1 labels the partner as the winning bidder; any other value labels them as the
			// seller. The print output uses the same rule.
			switch (mainForm.ListingMode) 
			{
				case 1:
					// 落札取引
					labelCustomer.Text = "落札者";
					break;
				default:
					// 出品取引
					labelCustomer.Text = "出品者";
					break;
			}
		}


		//==============================================================

		private void replyButton_Click(object sender, EventArgs e) 
		{
			// A value of 2 opens the EasyNaviForm; every other value uses the ordinary SendForm.
			if (item.easynavi != 2) 
			{
				// The item and customer are fetched again from the database rather than reusing
				// the item passed to this form.
				SendForm sendForm = new SendForm(mainForm, database.GetItem(item.AuctionId, item.UserId), database.GetCustomer(item.UserId));
				// Show is modeless, so this view stays open next to the send form.
				sendForm.Show();
			} 
			else 
			{
				EasyNaviForm easyNaviForm = new EasyNaviForm(mainForm, database.GetItem(item.AuctionId, item.UserId), database.GetCustomer(item.UserId));
				easyNaviForm.Show();
			}
		}

		
		//==============================================================

		private void linkTitle_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
		{
			Process.Start(UrlBuilder.AuctionPageShareUrl(item.AuctionId));
		}
		
		
		//==============================================================

		private void linkCustomer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
		{
			Process.Start(UrlBuilder.RatingPageShareUrl(item.UserId));
		}

		
		//==============================================================

		private void MessageViewForm_KeyDown(object sender, KeyEventArgs e)
		{
			// フォームを閉じる ( ESC )
			if (e.KeyCode == Keys.Escape) 
			{
				// KeyPreview is on, so Escape closes the form even while the message box has
				// focus.
				Close();
			}
		}


		//==============================================================

		private void printButton_Click(object sender, EventArgs e) 
		{
			// A message of only whitespace counts as empty, and no file is written for it.
			if (messageText.Text.Trim() == "") 
			{
				System.Windows.Forms.MessageBox.Show("印刷するメッセージがありません。");
				return;
			}

			try 
			{
				// メッセージをテキストファイル化
				StringBuilder message = new StringBuilder();
				message.AppendLine("■商品ID：" + item.AuctionId);
				message.AppendLine("■商品名：" + item.title);
				
				if (mainForm.ListingMode == 1) 
				{
					message.AppendLine("■落札者：" + item.UserId);
				} 
				else 
				{
					message.AppendLine("■出品者：" + item.UserId);
				}

				message.AppendLine("――――――――――――――――――――――――――――");
				// Because the text is trimmed, leading and trailing blank lines in the box do not
				// reach the printout.
				message.AppendLine(messageText.Text.Trim());
				message.AppendLine("");
				message.AppendLine("――――――――――――――――――――――――――――");
				// DateTime.Now.ToString() uses the current culture's default date and time format.
				message.AppendLine("出力日時：" + DateTime.Now.ToString());

				// print.txt is overwritten each time; the second step prints whatever this step
				// last wrote.
				File.WriteAllText(mainForm.DataFolder + @"\print.txt", message.ToString());
			} 
			catch (Exception error) 
			{
				// Forms shown with ShowDialog are not disposed when they close, so the form is
				// disposed explicitly after the dialog returns.
				ExceptionForm errorForm = new ExceptionForm(error, "印刷ファイルの出力に失敗しました。");
				errorForm.ShowDialog();
				errorForm.Dispose();
				// The print step is skipped when the file could not be written.
				return;
			}

			// This try is separate from the write step, so a failure to start Notepad gets its own
			// message. Notepad is launched from the system folder with /p, and the path is quoted
			// so a data folder containing spaces still works.
			try 
			{
				// メモ帳でテキストファイルを印刷
				Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.System)
					+ @"\notepad.exe", "/p \"" + mainForm.DataFolder + @"\print.txt" + "\"");
			} 
			catch (Exception error) 
			{
				ExceptionForm errorForm = new ExceptionForm(error, "メッセージの印刷に失敗しました。");
				errorForm.ShowDialog();
				errorForm.Dispose();
			}
		}
		
		
		//==============================================================

		private void messageText_KeyDown(object sender, KeyEventArgs e)
		{
			// 全選択 ( Ctrl-A )
			if (e.KeyCode == Keys.A && e.Control) 
			{
				((TextBox)sender).SelectAll();
			}
		}


		//==============================================================

		private void MessageViewForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A minimized window's Bounds would be the minimized size, so nothing is saved in that
			// state.
			if (WindowState == FormWindowState.Minimized) return;
			// For a window in the normal state this is the final value saved.
			AppSettings2.Default.ViewFormSize = this.Bounds;
			// When maximized, Bounds is the screen-filling area; RestoreBounds stores the normal
			// size instead so the next window opens at it.
			if (WindowState != FormWindowState.Normal) 
			{
				AppSettings2.Default.ViewFormSize = RestoreBounds;
			}
		}


		//==============================================================

		private void messageText_DoubleClick(object sender, EventArgs e)
		{
			// Any exception while widening the selection is swallowed, so a double-click never
			// fails; the selection then stays as the text box set it.
			try 
			{
				TextBox textBox = (TextBox)sender;
				// The widening starts from the first selected character only; if nothing was
				// selected there is nothing to extend.
				if (textBox.SelectedText.Length == 0) return;
				
				// start and length describe the selection being built; length 1 covers the first
				// selected character at SelectionStart.
				int start = textBox.SelectionStart;
				int length = 1;

				// Only the first selected character counts, so a longer selection is replaced by
				// the run around that character.
				char clickedChar = textBox.SelectedText[0];
				CharKind clickedKind = JapaneseText.GetCharKind(clickedChar);
				// Characters whose kind is None (as JapaneseText.GetCharKind classifies them) keep
				// the default selection.
				if (clickedKind == CharKind.None) return;
			
				// Walks left from the character before the selection, moving the start back one
				// position per matching character.
				int position = textBox.SelectionStart - 1;
				while (position >= 0) 
				{
					// The walk stops at the first character of a different kind, and that
					// character stays outside the selection.
					if (clickedKind != JapaneseText.GetCharKind(textBox.Text[position])) 
					{
						break;
					}
					start--;
					length++;
					position--;
				}

				// Walks right from the character after the selection start, so the result is the
				// whole run of same-kind characters around it; e.g. a double-click inside a run of
				// five matching characters selects all five.
				position = textBox.SelectionStart + 1;
				while (position < textBox.Text.Length) 
				{
					if (clickedKind != JapaneseText.GetCharKind(textBox.Text[position])) 
					{
						break;
					}
					length++;
					position++;
				}
				
				// Example: with SelectionStart 4, if positions 3 and 2 match on the left and
				// position 5 matches on the right, then start is 2 and length is 4, selecting
				// positions 2 to 5.
				textBox.Select(start, length);
			}
			catch 
			{
			}
		}
		
		
		//==============================================================
		// フォームのデフォルトプロシージャ
		//==============================================================
		
		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit Dispose (disposing true),
			// not on the finalizer path.
			if ((disposing) && (components != null))
			{
				components.Dispose();
			}
			// The base class then disposes the child controls and releases the window handle.
			base.Dispose(disposing);
		}


		//==============================================================
		// フォーム デザイナ生成コード
		//==============================================================

		private void InitializeComponent()
		{
			this.labelCustomer = new System.Windows.Forms.Label();
			this.labelTitle = new System.Windows.Forms.Label();
			this.linkTitle = new System.Windows.Forms.LinkLabel();
			this.linkCustomer = new System.Windows.Forms.LinkLabel();
			this.labelDate = new System.Windows.Forms.Label();
			this.dateLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.messageText = new System.Windows.Forms.TextBox();
			this.replyButton = new System.Windows.Forms.Button();
			this.printButton = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.labelCustomer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelCustomer.Location = new System.Drawing.Point(14, 40);
			this.labelCustomer.Name = "label2";
			this.labelCustomer.Size = new System.Drawing.Size(68, 19);
			this.labelCustomer.TabIndex = 40;
			this.labelCustomer.Text = "取引相手";
			this.labelCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.labelTitle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelTitle.Location = new System.Drawing.Point(14, 14);
			this.labelTitle.Name = "label1";
			this.labelTitle.Size = new System.Drawing.Size(68, 19);
			this.labelTitle.TabIndex = 41;
			this.labelTitle.Text = "商品名";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// linkTitle
			// 
			this.linkTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.linkTitle.Location = new System.Drawing.Point(89, 12);
			this.linkTitle.Name = "linkTitle";
			this.linkTitle.Size = new System.Drawing.Size(416, 23);
			this.linkTitle.TabIndex = 2;
			this.linkTitle.TabStop = true;
			this.linkTitle.Text = "title";
			this.linkTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkTitle.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTitle_LinkClicked);
			// 
			// linkCustomer
			// 
			this.linkCustomer.Location = new System.Drawing.Point(89, 38);
			this.linkCustomer.Name = "linkCustomer";
			this.linkCustomer.Size = new System.Drawing.Size(121, 23);
			this.linkCustomer.TabIndex = 3;
			this.linkCustomer.TabStop = true;
			this.linkCustomer.Text = "yid";
			this.linkCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkCustomer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCustomer_LinkClicked);
			// 
			// label3
			// 
			this.labelDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelDate.Location = new System.Drawing.Point(216, 40);
			this.labelDate.Name = "label3";
			this.labelDate.Size = new System.Drawing.Size(68, 19);
			this.labelDate.TabIndex = 40;
			this.labelDate.Text = "終了日時";
			this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// date
			// 
			this.dateLabel.AutoSize = true;
			this.dateLabel.Location = new System.Drawing.Point(293, 43);
			this.dateLabel.Name = "date";
			this.dateLabel.Size = new System.Drawing.Size(27, 12);
			this.dateLabel.TabIndex = 42;
			this.dateLabel.Text = "date";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.messageText);
			this.panel1.Location = new System.Drawing.Point(0, 72);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(584, 290);
			this.panel1.TabIndex = 4;
			this.panel1.TabStop = true;
			// 
			// message
			// 
			this.messageText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.messageText.BackColor = System.Drawing.SystemColors.Window;
			this.messageText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.messageText.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.messageText.Location = new System.Drawing.Point(7, 3);
			this.messageText.Multiline = true;
			this.messageText.Name = "message";
			this.messageText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.messageText.Size = new System.Drawing.Size(575, 285);
			this.messageText.TabIndex = 5;
			this.messageText.DoubleClick += new System.EventHandler(this.messageText_DoubleClick);
			this.messageText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.messageText_KeyDown);
			// 
			// replyButton
			// 
			this.replyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.replyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.replyButton.Location = new System.Drawing.Point(511, 38);
			this.replyButton.Name = "replyButton";
			this.replyButton.Size = new System.Drawing.Size(61, 23);
			this.replyButton.TabIndex = 0;
			this.replyButton.Text = "返信";
			this.replyButton.Click += new System.EventHandler(this.replyButton_Click);
			// 
			// printButton
			// 
			this.printButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.printButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.printButton.Location = new System.Drawing.Point(511, 9);
			this.printButton.Name = "printButton";
			this.printButton.Size = new System.Drawing.Size(61, 23);
			this.printButton.TabIndex = 1;
			this.printButton.Text = "印刷";
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// ViewForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(584, 362);
			this.Controls.Add(this.replyButton);
			this.Controls.Add(this.printButton);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dateLabel);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.labelCustomer);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.linkTitle);
			this.Controls.Add(this.linkCustomer);
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "ViewForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessageViewForm_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MessageViewForm_KeyDown);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
