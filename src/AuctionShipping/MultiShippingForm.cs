/*
 * Sends shipping notices for a batch of checked auctions through an embedded browser. AddAuctions
 * fills the list from the owner's database and tags each row with its item summary. The send
 * button resets the cursor, and SendNext finds the next checked row with easynavi 2 and navigates
 * to its trade contact page. Each DocumentCompleted event inspects the URL and the page HTML,
 * submits the preview form and then the submit form, and on completion or error writes the row's
 * status column and calls SendNext again. currentIndex, currentTarget and sendState carry the
 * position between these asynchronous page loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelvaTix.NaviBrowser.Data;
using AppSettings;
using AuctionLinks;
using AuctionCsvExport;

namespace AuctionShipping
{
	public partial class MultiShippingForm : Form
	{
		/// <summary>
		/// SendNext sets Navigating before each navigation, and the confirmation-page branch sets
		/// Idle. DocumentCompleted handles error pages and forms only while the state is
		/// Navigating.
		/// </summary>
		private enum SendState
		{
			Idle,
			Navigating,
			Completed,
			Failed
		}

		/// <summary>
		/// AddAuctions creates eight columns, so index 7 is the last one; it stays blank until a
		/// result is written.
		/// </summary>
		private const int StatusColumnIndex = 7;

		private MainForm owner;

		private ItemSummary currentTarget;

		/// <summary>
		/// Position of the row being sent. Each result handler writes to this row, then
		/// post-increments the index before calling SendNext, which resumes scanning from there.
		/// </summary>
		private int currentIndex;

		private SendState sendState;

		private bool interrupted;

		private IContainer components;

		private StatusStrip statusStrip;

		private Button sendButton;

		private ComboBox itemStatus;

		private ListView listView;

		private WebBrowser webBrowser;

		private SplitContainer splitContainer;

		private Label statusCaptionLabel;

		private CheckBox previewCheckBox;

		private ToolStripStatusLabel itemStatusLabel;

		private ToolStripStatusLabel statusLabel;

		private ColumnHeader auctionIdColumn;

		private ColumnHeader titleColumn;

		private ColumnHeader recipientColumn;

		private ColumnHeader priceColumn;

		private ColumnHeader quantityColumn;

		private ColumnHeader endTimeColumn;

		private ColumnHeader memoColumn;

		private ColumnHeader postStatusColumn;

		public MultiShippingForm(MainForm mainForm)
		{
			InitializeComponent();
			// A zero width means no size was saved, so the designer bounds are kept.
			if (UserSettings.Default.MultiSendFormSize.Width != 0)
			{
				base.Bounds = UserSettings.Default.MultiSendFormSize;
			}
			owner = mainForm;
			// The combo box order matters: ItemStatus_SelectedIndexChanged stores the selected
			// index itself as the status.
			itemStatus.Items.AddRange(owner.AppConfig.SellStatus.ToArray());
		}

		private void SendButton_Click(object sender, EventArgs e)
		{
			if (listView.CheckedItems.Count == 0)
			{
				MessageBox.Show("発送連絡するオークションを1つ以上選択してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// The scan restarts from the top row, so rows that already have a result are sent
			// again if they are still checked.
			currentIndex = 0;
			sendButton.Enabled = false;
			webBrowser.Visible = true;
			SendNext();
		}

		private void SendNext()
		{
			// The scan starts at currentIndex, so rows already handled in this batch are not
			// revisited.
			for (int index = currentIndex; index < listView.Items.Count; index++)
			{
				if (listView.Items[index].Checked)
				{
					currentTarget = (ItemSummary)listView.Items[index].Tag;
					if (currentTarget.easynavi != 2)
					{
						listView.Items[index].SubItems[StatusColumnIndex].Text = "旧型取引ナビにつき投稿不可";
						continue;
					}
					currentIndex = index;
					sendState = SendState.Navigating;
					// GetDatabaseName supplies myId, which becomes syid when the item was sold and
					// bid otherwise.
					webBrowser.Navigate(AuctionUrls.BuildContactUrl(currentTarget, owner.Database.GetDatabaseName()));
					return;
				}
			}
			// Reached when no checked row remains after currentIndex, including when every checked
			// row was skipped.
			sendState = SendState.Idle;
			statusLabel.Text = "発送連絡が完了しました";
			MessageBox.Show("発送連絡が完了しました。", "一括投稿完了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			sendButton.Enabled = true;
			webBrowser.Visible = false;
		}

		/// <summary>
		/// Drives one row's shipping notice. The trade page's "/seller/shipping/preview" form is
		/// submitted, and on the confirmation page the "/seller/shipping/submit" form is submitted
		/// too unless the confirmation page is to be shown; then the user sends it on the page. The
		/// completion page or an error page writes the row's result and moves on to the next row.
		/// </summary>
		private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			string url = e.Url.ToString();
			string html = webBrowser.Document.Body.InnerHtml;

			// ヤフオクにログインしていない場合
			if (url.Contains("login.yahoo.co.jp"))
			{
				MessageBox.Show("ヤフオクにログインしてください。", "お知らせ");
				return;
			}

			// 証明書の警告ページが表示された場合
			if (html.Contains("サイトのセキュリティ証明書には問題があります。"))
			{
				MessageBox.Show("現在の設定では取引ナビの情報を取得することができません。" + "\r\n\r\n" + "この後に開くインターネットオプションの詳細設定タブで" + "\r\n" + @"[サーバーの証明書失効を確認する] のチェックを解除してください。", "お知らせ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// When the panel opens, the same page is requested again, and that load raises
				// this handler anew.
				if (MainForm.LaunchInternetControlPanel(this.Handle))
				{
					webBrowser.Navigate(url);
				}
				else
				{
					MessageBox.Show("インターネットオプションを開くことができませんでした。" + "\r\n\r\n" + "コントロールパネルまたはInternetExplorerからインターネットオプションを開き、" + @"詳細設定タブの[サーバーの証明書失効を確認する] のチェックを解除してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			// 取引ナビ以外のドキュメントの場合はスキップして終了
			if (!url.StartsWith("https://contact.auctions.yahoo.co.jp"))
			{
				return;
			}

			// 発送連絡の完了ページ
			if (html.Contains(">発送連絡が完了しました<"))
			{
				// ローカルの情報を更新
				owner.FetchSingleMessage(currentTarget.AuctionId, currentTarget.UserId, currentTarget.easynavi);
				// This check comes before the sendState test because the state is already Idle
				// once the confirmation form has been handled, whether it was submitted here or by
				// the user.
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "発送連絡完了";
				SendNext();
				return;
			}

			// 送信中でなければどんなドキュメントが表示されてもスルー
			if (sendState != SendState.Navigating)
			{
				// Pages that load while the state is Idle are ignored here, such as the
				// confirmation page waiting for the user.
				return;
			}

			if (html.Contains(">システムエラーが発生しました。"))
			{
				// Every error branch follows the same pattern: write the row's status, move
				// currentIndex past the row, and let SendNext continue.
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "サーバーエラー";
				SendNext();
				return;
			}
			if (html.Contains("取引ナビにアクセスできませんでした。") || html.Contains("指定されたドキュメントは存在しません。"))
			{
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "ページエラー";
				SendNext();
				return;
			}
			if (html.Contains("落札者削除済みのため、") || html.Contains("落札者削除されたため、"))
			{
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "落札者削除";
				SendNext();
				return;
			}

			// ブラウザにフォーカスを置く。置かないと操作できなくなるため。
			try
			{
				webBrowser.Focus();
			}
			catch
			{
			}

			HtmlElement submitForm = null;
			HtmlElement previewForm = null;
			// If several forms match the same action, the last one in document order is used.
			foreach (HtmlElement form in webBrowser.Document.Forms)
			{
				if (form.GetAttribute("action").Contains("/seller/shipping/submit"))
				{
					submitForm = form;
				}
				else if (form.GetAttribute("action").Contains("/seller/shipping/preview"))
				{
					previewForm = form;
				}
			}

			if (submitForm != null)
			{
				// 確認ページ: with the confirmation page to be shown, the user sends it on the page,
				// and only the completion page above moves the batch on.
				try
				{
					// Set to Idle before submitting, so the pages that follow are ignored until
					// the completion page arrives.
					sendState = SendState.Idle;
					if (!previewCheckBox.Checked)
					{
						submitForm.InvokeMember("submit");
					}
				}
				catch
				{
					listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "送信エラー";
					SendNext();
				}
				return;
			}

			// 取引ページ: a page without the shipping notice form (for example one whose notice
			// was already sent) fails here and the row is marked.
			try
			{
				// A successful submit leaves sendState at Navigating. The confirmation page that
				// loads next therefore reaches the form search again and takes the submitForm
				// branch.
				previewForm.InvokeMember("submit");
			}
			catch
			{
				listView.Items[currentIndex++].SubItems[StatusColumnIndex].Text = "転送エラー";
				SendNext();
			}
		}

		private void ItemStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The grid icon value is the index plus one, so choosing the first status writes "1"
			// to the grid.
			int statusIndex = itemStatus.SelectedIndex;
			List<ItemSummary> targets = new List<ItemSummary>();
			foreach (ListViewItem item in listView.CheckedItems)
			{
				// Targets are rebuilt from the row text, with column 0 as the auction ID and
				// column 2 as the user ID, plus owner.ListingMode.
				targets.Add(new ItemSummary(item.SubItems[0].Text, item.SubItems[2].Text, owner.ListingMode, 0));
			}
			if (owner.Database.SetItemStatus(targets, statusIndex))
			{
				foreach (ItemSummary target in targets)
				{
					DataGridViewRow row = owner.FindCurrentRow(target.AuctionId, target.UserId);
					if (row != null)
					{
						if (row.Cells["currentColumnIcon"].Value.ToString() != (statusIndex + 1).ToString())
						{
							row.Cells["currentColumnIcon"].Value = (statusIndex + 1).ToString();
						}
					}
					else
					{
						// Shown when the row isn't in the owner's current grid, even though the
						// database update returned true.
						MessageBox.Show(target.AuctionId + ":" + target.UserId + "のステータスの変更に失敗しました。");
					}
				}
			}
			else
			{
				MessageBox.Show("ステータスの更新に失敗しました。");
			}
		}

		internal void AddAuctions(List<ItemSummary> targets)
		{
			// A null list is ignored, and items with no database record are left out without
			// notice.
			if (targets == null)
			{
				return;
			}
			foreach (ItemSummary target in targets)
			{
				AuctionItem record = owner.Database.GetItem(target.AuctionId, target.UserId);
				if (record != null)
				{
					string[] columns = new string[8];
					columns[0] = record.AuctionId;
					columns[1] = record.title;
					columns[2] = record.UserId;
					// For example, 12345 becomes "12,345 円".
					columns[3] = record.price.ToString("#,0 円");
					columns[4] = record.quantity.ToString();
					columns[5] = record.endtime.ToString("MM月dd日(ddd) HH時mm分");
					columns[6] = record.memo;
					columns[7] = "";
					ListViewItem item = new ListViewItem(columns);
					// Rows start checked, so the whole added batch is selected for sending.
					item.Checked = true;
					// The Tag holds the object that SendNext casts back to ItemSummary.
					item.Tag = record.ToSummary();
					listView.Items.Add(item);
				}
			}
			listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
		}

		private void ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// For example, 10 rows with 3 checked gives "10件中3件のオークションを選択".
			itemStatusLabel.Text = listView.Items.Count.ToString("#,0") + "件中" + listView.CheckedItems.Count.ToString("#,0") + "件のオークションを選択";
		}

		private void MultiShippingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Nothing is saved while minimized. When maximized, RestoreBounds replaces Bounds, so
			// the normal-window size is stored.
			if (base.WindowState != FormWindowState.Minimized)
			{
				UserSettings.Default.MultiSendFormSize = base.Bounds;
				if (base.WindowState != FormWindowState.Normal)
				{
					UserSettings.Default.MultiSendFormSize = base.RestoreBounds;
				}
			}
		}

		private void OnInterrupt(object sender, EventArgs e)
		{
			interrupted = true;
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects all text; the cast expects sender to be a TextBox.
			if (e.KeyCode == Keys.A && e.Control)
			{
				((TextBox)sender).SelectAll();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			sendButton = new System.Windows.Forms.Button();
			statusStrip = new System.Windows.Forms.StatusStrip();
			itemStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			itemStatus = new System.Windows.Forms.ComboBox();
			listView = new System.Windows.Forms.ListView();
			auctionIdColumn = new System.Windows.Forms.ColumnHeader();
			titleColumn = new System.Windows.Forms.ColumnHeader();
			recipientColumn = new System.Windows.Forms.ColumnHeader();
			priceColumn = new System.Windows.Forms.ColumnHeader();
			quantityColumn = new System.Windows.Forms.ColumnHeader();
			endTimeColumn = new System.Windows.Forms.ColumnHeader();
			memoColumn = new System.Windows.Forms.ColumnHeader();
			postStatusColumn = new System.Windows.Forms.ColumnHeader();
			splitContainer = new System.Windows.Forms.SplitContainer();
			statusCaptionLabel = new System.Windows.Forms.Label();
			webBrowser = new System.Windows.Forms.WebBrowser();
			previewCheckBox = new System.Windows.Forms.CheckBox();
			statusStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(splitContainer)).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			base.SuspendLayout();
			sendButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			sendButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			sendButton.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
			sendButton.Location = new System.Drawing.Point(736, 267);
			sendButton.Name = "sendButton";
			sendButton.Size = new System.Drawing.Size(133, 29);
			sendButton.TabIndex = 5;
			sendButton.Text = "発送連絡";
			sendButton.Click += new System.EventHandler(this.SendButton_Click);
			statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[2] { itemStatusLabel, statusLabel });
			statusStrip.Location = new System.Drawing.Point(0, 640);
			statusStrip.Name = "statusStrip1";
			statusStrip.Size = new System.Drawing.Size(884, 22);
			statusStrip.SizingGrip = false;
			statusStrip.TabIndex = 38;
			statusStrip.Text = "statusStrip1";
			itemStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			itemStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			itemStatusLabel.Name = "toolStripItemStatus";
			itemStatusLabel.Size = new System.Drawing.Size(669, 17);
			itemStatusLabel.Spring = true;
			itemStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			statusLabel.AutoSize = false;
			statusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			statusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			statusLabel.Name = "toolStripStatus";
			statusLabel.Size = new System.Drawing.Size(200, 17);
			statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			itemStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			itemStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			itemStatus.FormattingEnabled = true;
			itemStatus.Location = new System.Drawing.Point(81, 270);
			itemStatus.Name = "itemStatus";
			itemStatus.Size = new System.Drawing.Size(227, 20);
			itemStatus.TabIndex = 2;
			itemStatus.SelectedIndexChanged += new System.EventHandler(ItemStatus_SelectedIndexChanged);
			listView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			listView.CheckBoxes = true;
			listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[8] { auctionIdColumn, titleColumn, recipientColumn, priceColumn, quantityColumn, endTimeColumn, memoColumn, postStatusColumn });
			listView.FullRowSelect = true;
			listView.GridLines = true;
			listView.HideSelection = false;
			listView.Location = new System.Drawing.Point(3, 3);
			listView.Name = "listView";
			listView.Size = new System.Drawing.Size(863, 258);
			listView.TabIndex = 5;
			listView.UseCompatibleStateImageBehavior = false;
			listView.View = System.Windows.Forms.View.Details;
			listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(ListView_ItemChecked);
			auctionIdColumn.Text = "オークションID";
			titleColumn.Text = "オークションタイトル";
			titleColumn.Width = 305;
			recipientColumn.Text = "送信先";
			recipientColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			priceColumn.Text = "落札価格";
			priceColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			quantityColumn.Text = "数量";
			quantityColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			endTimeColumn.Text = "終了日時";
			memoColumn.Text = "取引メモ";
			postStatusColumn.Text = "投稿ステータス";
			postStatusColumn.Width = 108;
			splitContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			splitContainer.Location = new System.Drawing.Point(7, 12);
			splitContainer.Name = "splitContainer1";
			splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			splitContainer.Panel1.Controls.Add(previewCheckBox);
			splitContainer.Panel1.Controls.Add(listView);
			splitContainer.Panel1.Controls.Add(itemStatus);
			splitContainer.Panel1.Controls.Add(sendButton);
			splitContainer.Panel1.Controls.Add(statusCaptionLabel);
			splitContainer.Panel2.Controls.Add(webBrowser);
			splitContainer.Size = new System.Drawing.Size(869, 623);
			splitContainer.SplitterDistance = 299;
			splitContainer.TabIndex = 46;
			statusCaptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			statusCaptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			statusCaptionLabel.Location = new System.Drawing.Point(5, 270);
			statusCaptionLabel.Name = "label6";
			statusCaptionLabel.Size = new System.Drawing.Size(68, 19);
			statusCaptionLabel.TabIndex = 37;
			statusCaptionLabel.Text = "ステータス";
			statusCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			webBrowser.AllowWebBrowserDrop = false;
			webBrowser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			webBrowser.Location = new System.Drawing.Point(3, 3);
			webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			webBrowser.Name = "webBrowser";
			webBrowser.ScriptErrorsSuppressed = true;
			webBrowser.Size = new System.Drawing.Size(863, 314);
			webBrowser.TabIndex = 3;
			webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(WebBrowser_DocumentCompleted);
			previewCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			previewCheckBox.AutoSize = true;
			previewCheckBox.Checked = true;
			previewCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			previewCheckBox.Location = new System.Drawing.Point(606, 274);
			previewCheckBox.Name = "preview";
			previewCheckBox.Size = new System.Drawing.Size(124, 16);
			previewCheckBox.TabIndex = 38;
			previewCheckBox.Text = "確認画面を表示する";
			previewCheckBox.UseVisualStyleBackColor = true;
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			base.ClientSize = new System.Drawing.Size(884, 662);
			base.Controls.Add(statusStrip);
			base.Controls.Add(splitContainer);
			base.KeyPreview = true;
			base.MinimumSize = new System.Drawing.Size(600, 340);
			base.Name = "MultiShippingForm";
			base.Text = "取引ナビ一括発送連絡フォーム";
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(MultiShippingForm_FormClosing);
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel1.PerformLayout();
			splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(splitContainer)).EndInit();
			splitContainer.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
