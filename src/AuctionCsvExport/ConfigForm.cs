/*
 * Edits the application's settings in a tabbed dialog. The constructor copies every value of
 * MainForm.AppConfig into the controls and binds two grids to the main window's shipping and
 * payment tables. OK writes the controls back into that same Config object and saves it, then
 * pushes the grid edits to the database through the main window's adapters and refreshes the
 * status combo and custom labels. If either save fails, it returns early and the dialog stays
 * open. The grids edit the shared tables directly, so FormClosed rejects their changes whenever
 * the dialog ends without DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelvaTix.NaviBrowser.Data;

namespace AuctionCsvExport
{

	/// <summary>
	/// 設定画面クラス
	/// </summary>
	public class ConfigForm : Form
	{

		private MainForm mainForm; // MainFormの参照

		private System.ComponentModel.IContainer components;
		private TabControl tabControl;
		private TabPage generalTab;
		private TabPage statusTab;
		private TabPage autoInputTab;
		private TabPage shippingTab;
		private TabPage paymentTab;
		private TabPage senderTab;
		private GroupBox naviGroupBox;
		private CheckBox sendingPreviewCheckBox;
		private CheckBox autoLoadNaviTemplateCheckBox;
		private CheckBox sentNaviDialogCheckBox;
		private CheckBox sentNaviClosingCheckBox;
		private GroupBox ratingGroupBox;
		private CheckBox sentRatingDialogCheckBox;
		private CheckBox sentRatingClosingCheckBox;
		private GroupBox dialogGroupBox;
		private CheckBox clipboardDialogCheckBox;
		private CheckBox changeShippingDialogCheckBox;
		private CheckBox changePaymentDialogCheckBox;
		private GroupBox manualGroupBox;
		private Label shippingDefaultCostLabel;
		private NumericUpDown shippingDefaultCostNumericUpDown;
		private CheckBox autoLoadShippingFreeCheckBox;
		private Label statusNoteLabel;
		private TextBox statusTextBox;
		private GroupBox tagGroupBox;
		private Label nameTagLabel;
		private TextBox nameTagTextBox;
		private Label zipTagLabel;
		private TextBox zipTagTextBox;
		private Label addressTagLabel;
		private TextBox addressTagTextBox;
		private Label phoneTagLabel;
		private TextBox phoneTagTextBox;
		private Label mailTagLabel;
		private TextBox mailTagTextBox;
		private Label custom1TagLabel;
		private TextBox custom1TagTextBox;
		private Label custom2TagLabel;
		private TextBox custom2TagTextBox;
		private Label custom3TagLabel;
		private TextBox custom3TagTextBox;
		private GroupBox customLabelGroupBox;
		private Label customLabel1Label;
		private TextBox customLabel1TextBox;
		private Label customLabel2Label;
		private TextBox customLabel2TextBox;
		private Label customLabel3Label;
		private TextBox customLabel3TextBox;
		private CheckBox autoInputTransferCheckBox;
		private DataGridView shippingGrid;
		private DataGridView paymentGrid;
		private GroupBox yamatoGroupBox;
		private Label yamatoZipLabel;
		private TextBox yamatoZipTextBox;
		private Label yamatoAddress1Label;
		private TextBox yamatoAddress1TextBox;
		private Label yamatoAddress2Label;
		private TextBox yamatoAddress2TextBox;
		private Label yamatoNameLabel;
		private TextBox yamatoNameTextBox;
		private Label yamatoTelLabel;
		private TextBox yamatoTelTextBox;
		private Label yamatoIDLabel;
		private TextBox yamatoIDTextBox;
		private Label yamatoCodeLabel;
		private TextBox yamatoCodeTextBox;
		private GroupBox yupackGroupBox;
		private Label yupackZipLabel;
		private TextBox yupackZipTextBox;
		private Label yupackAddress1Label;
		private TextBox yupackAddress1TextBox;
		private Label yupackAddress2Label;
		private TextBox yupackAddress2TextBox;
		private Label yupackAddress3Label;
		private TextBox yupackAddress3TextBox;
		private Label yupackName1Label;
		private TextBox yupackName1TextBox;
		private Label yupackName2Label;
		private TextBox yupackName2TextBox;
		private Label yupackTelLabel;
		private TextBox yupackTelTextBox;
		private Label yupackMailLabel;
		private TextBox yupackMailTextBox;
		private Button okButton;
		private Button cancelButton;

		/// <summary>
		/// Reads AutoInputTag by index 0–7 and CustomLabel by 0–2, so shorter lists make this
		/// throw.
		/// </summary>
		public ConfigForm(MainForm owner)
		{
			InitializeComponent();

			mainForm = owner;
			Config config = mainForm.AppConfig;

			sendingPreviewCheckBox.Checked = config.SendingPreview;
			autoLoadNaviTemplateCheckBox.Checked = config.AutoLoadNaviTemplate;
			sentNaviDialogCheckBox.Checked = config.SentNaviDialog;
			sentNaviClosingCheckBox.Checked = config.SentNaviClosing;
			sentRatingDialogCheckBox.Checked = config.SentRatingDialog;
			sentRatingClosingCheckBox.Checked = config.SentRatingClosing;
			clipboardDialogCheckBox.Checked = config.ClipboardDialog;
			changeShippingDialogCheckBox.Checked = config.ChangeShippingDialog;
			changePaymentDialogCheckBox.Checked = config.ChangePaymentDialog;
			// "" (the default) registers a shipping cost of 0.
			int shippingDefaultCost;
			// "500" gives 500, and "" or "abc" gives 0. A parsed number outside the control's
			// 0–999999 range is rejected by the Value setter, which throws.
			shippingDefaultCostNumericUpDown.Value = int.TryParse(config.ShippingDefaultCost, out shippingDefaultCost) ? shippingDefaultCost : 0;
			autoLoadShippingFreeCheckBox.Checked = config.AutoLoadShippingFree;

			// Lines go one status per line, in list order, and OkButton_Click reads them back the
			// same way, so each line's position is its index in SellStatus.
			statusTextBox.Text = string.Join("\r\n", config.SellStatus.ToArray());

			nameTagTextBox.Text = config.AutoInputTag[0];
			zipTagTextBox.Text = config.AutoInputTag[1];
			addressTagTextBox.Text = config.AutoInputTag[2];
			phoneTagTextBox.Text = config.AutoInputTag[3];
			mailTagTextBox.Text = config.AutoInputTag[4];
			custom1TagTextBox.Text = config.AutoInputTag[5];
			custom2TagTextBox.Text = config.AutoInputTag[6];
			custom3TagTextBox.Text = config.AutoInputTag[7];
			customLabel1TextBox.Text = config.CustomLabel[0];
			customLabel2TextBox.Text = config.CustomLabel[1];
			customLabel3TextBox.Text = config.CustomLabel[2];
			autoInputTransferCheckBox.Checked = config.AutoInputTransfer;

			yamatoZipTextBox.Text = config.YamatoZip;
			yamatoAddress1TextBox.Text = config.YamatoAddress1;
			yamatoAddress2TextBox.Text = config.YamatoAddress2;
			yamatoNameTextBox.Text = config.YamatoName;
			yamatoTelTextBox.Text = config.YamatoTel;
			yamatoIDTextBox.Text = config.YamatoID;
			yamatoCodeTextBox.Text = config.YamatoCode;
			yupackZipTextBox.Text = config.YupackZip;
			yupackAddress1TextBox.Text = config.YupackAddress1;
			yupackAddress2TextBox.Text = config.YupackAddress2;
			yupackAddress3TextBox.Text = config.YupackAddress3;
			yupackName1TextBox.Text = config.YupackName1;
			yupackName2TextBox.Text = config.YupackName2;
			yupackTelTextBox.Text = config.YupackTel;
			yupackMailTextBox.Text = config.YupackMail;

			// The grids edit the main window's tables, which its shipping and payment combos show,
			// through views of their own so that sorting a grid leaves the combos' order alone.
			shippingGrid.DataSource = new DataView(mainForm.ShippingMethods);
			paymentGrid.DataSource = new DataView(mainForm.PaymentMethodsTable);
		}

		/// <summary>
		/// The ID column is the database key and is not edited. The columns are made again each
		/// time the grid binds, so it is hidden here.
		/// </summary>
		private void Grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			((DataGridView)sender).Columns["ID"].Visible = false;
		}

		/// <summary>
		/// A new row starts with a cost of 0: the cost column of the database takes no NULL.
		/// </summary>
		private void Grid_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
		{
			// Both grids use position 3, so the cost column must be fourth in each table; the
			// hidden ID column still counts in this index.
			e.Row.Cells[3].Value = 0;
		}

		/// <summary>
		/// Applies the settings, saves them to the file OnFormLoad reads, writes the shipping and
		/// payment tables to config.db and shows the new statuses and custom labels in the main
		/// window.
		/// </summary>
		private void OkButton_Click(object sender, EventArgs e)
		{
			Config config = mainForm.AppConfig;

			config.SendingPreview = sendingPreviewCheckBox.Checked;
			config.AutoLoadNaviTemplate = autoLoadNaviTemplateCheckBox.Checked;
			config.SentNaviDialog = sentNaviDialogCheckBox.Checked;
			config.SentNaviClosing = sentNaviClosingCheckBox.Checked;
			config.SentRatingDialog = sentRatingDialogCheckBox.Checked;
			config.SentRatingClosing = sentRatingClosingCheckBox.Checked;
			config.ClipboardDialog = clipboardDialogCheckBox.Checked;
			config.ChangeShippingDialog = changeShippingDialogCheckBox.Checked;
			config.ChangePaymentDialog = changePaymentDialogCheckBox.Checked;
			// Stored back as text so the constructor's TryParse reads it again; the control allows
			// no value the parse would reject.
			config.ShippingDefaultCost = ((int)shippingDefaultCostNumericUpDown.Value).ToString();
			config.AutoLoadShippingFree = autoLoadShippingFreeCheckBox.Checked;

			List<string> statuses = new List<string>();
			// Lines " 発送済み ", "" and "入金待ち" give ["発送済み", "入金待ち"]: blank lines are dropped, so
			// they leave no gap in the status indexes.
			foreach (string line in statusTextBox.Lines) {
				if (line.Trim() != "") { statuses.Add(line.Trim()); }
			}
			config.SellStatus = statuses;

			// Rebuilt in the order the constructor reads and AutoInputForm indexes: name, zip,
			// address, phone, mail, custom 1–3.
			config.AutoInputTag = new List<string> { nameTagTextBox.Text, zipTagTextBox.Text, addressTagTextBox.Text, phoneTagTextBox.Text, mailTagTextBox.Text, custom1TagTextBox.Text, custom2TagTextBox.Text, custom3TagTextBox.Text };
			config.CustomLabel = new List<string> { customLabel1TextBox.Text, customLabel2TextBox.Text, customLabel3TextBox.Text };
			config.AutoInputTransfer = autoInputTransferCheckBox.Checked;

			config.YamatoZip = yamatoZipTextBox.Text;
			config.YamatoAddress1 = yamatoAddress1TextBox.Text;
			config.YamatoAddress2 = yamatoAddress2TextBox.Text;
			config.YamatoName = yamatoNameTextBox.Text;
			config.YamatoTel = yamatoTelTextBox.Text;
			config.YamatoID = yamatoIDTextBox.Text;
			config.YamatoCode = yamatoCodeTextBox.Text;
			config.YupackZip = yupackZipTextBox.Text;
			config.YupackAddress1 = yupackAddress1TextBox.Text;
			config.YupackAddress2 = yupackAddress2TextBox.Text;
			config.YupackAddress3 = yupackAddress3TextBox.Text;
			config.YupackName1 = yupackName1TextBox.Text;
			config.YupackName2 = yupackName2TextBox.Text;
			config.YupackTel = yupackTelTextBox.Text;
			config.YupackMail = yupackMailTextBox.Text;

			// Config has already been changed in memory above, so on a failed save the new values
			// stay applied while the dialog remains open.
			if (!config.Save(mainForm.DataFolder + "\\" + MainForm.ConfigFileName)) {
				MessageBox.Show("設定ファイルの保存に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			// A grid cell still being edited is committed to its row before the tables are saved.
			shippingGrid.EndEdit();
			paymentGrid.EndEdit();
			// Ends the row edit held by each DataView's binding, so the edited row is part of the
			// table changes that the adapters' Update writes.
			BindingContext[shippingGrid.DataSource].EndCurrentEdit();
			BindingContext[paymentGrid.DataSource].EndCurrentEdit();
			// Shipping is written before payment. Update accepts the rows it writes as it goes, so
			// if payment fails, a later cancel can only roll back the rows not yet written.
			try {
				mainForm.ShippingAdapter.Update(mainForm.ShippingMethods);
				mainForm.PaymentAdapter.Update(mainForm.PaymentMethodsTable);
			} catch (Exception ex) {
				new ExceptionForm(ex, "発送方法・支払方法の保存に失敗しました。").ShowDialog();
				return;
			}

			// Clearing the status combo leaves it unselected, which changes no trade's status;
			// selecting a trade selects its status again.
			mainForm.StatusCombo.Items.Clear();
			// Each status's item index equals its position in SellStatus.
			mainForm.StatusCombo.Items.AddRange(config.SellStatus.ToArray());
			mainForm.Custom1Label.Text = config.CustomLabel[0];
			mainForm.Custom2Label.Text = config.CustomLabel[1];
			mainForm.Custom3Label.Text = config.CustomLabel[2];

			// Setting DialogResult closes the modal dialog, and FormClosed then keeps the table
			// changes.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Closing without OK drops the unsaved grid edits from the main window's tables.
		/// </summary>
		private void ConfigForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Covers Cancel, Escape, the close box and any close after a failed save.
			// RejectChanges drops added rows and restores edited and deleted ones to their last
			// accepted state.
			if (DialogResult != DialogResult.OK) {
				mainForm.ShippingMethods.RejectChanges();
				mainForm.PaymentMethodsTable.RejectChanges();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tabControl = new TabControl();
			generalTab = new TabPage();
			statusTab = new TabPage();
			autoInputTab = new TabPage();
			shippingTab = new TabPage();
			paymentTab = new TabPage();
			senderTab = new TabPage();
			naviGroupBox = new GroupBox();
			sendingPreviewCheckBox = new CheckBox();
			autoLoadNaviTemplateCheckBox = new CheckBox();
			sentNaviDialogCheckBox = new CheckBox();
			sentNaviClosingCheckBox = new CheckBox();
			ratingGroupBox = new GroupBox();
			sentRatingDialogCheckBox = new CheckBox();
			sentRatingClosingCheckBox = new CheckBox();
			dialogGroupBox = new GroupBox();
			clipboardDialogCheckBox = new CheckBox();
			changeShippingDialogCheckBox = new CheckBox();
			changePaymentDialogCheckBox = new CheckBox();
			manualGroupBox = new GroupBox();
			shippingDefaultCostLabel = new Label();
			shippingDefaultCostNumericUpDown = new NumericUpDown();
			autoLoadShippingFreeCheckBox = new CheckBox();
			statusNoteLabel = new Label();
			statusTextBox = new TextBox();
			tagGroupBox = new GroupBox();
			nameTagLabel = new Label();
			nameTagTextBox = new TextBox();
			zipTagLabel = new Label();
			zipTagTextBox = new TextBox();
			addressTagLabel = new Label();
			addressTagTextBox = new TextBox();
			phoneTagLabel = new Label();
			phoneTagTextBox = new TextBox();
			mailTagLabel = new Label();
			mailTagTextBox = new TextBox();
			custom1TagLabel = new Label();
			custom1TagTextBox = new TextBox();
			custom2TagLabel = new Label();
			custom2TagTextBox = new TextBox();
			custom3TagLabel = new Label();
			custom3TagTextBox = new TextBox();
			customLabelGroupBox = new GroupBox();
			customLabel1Label = new Label();
			customLabel1TextBox = new TextBox();
			customLabel2Label = new Label();
			customLabel2TextBox = new TextBox();
			customLabel3Label = new Label();
			customLabel3TextBox = new TextBox();
			autoInputTransferCheckBox = new CheckBox();
			shippingGrid = new DataGridView();
			paymentGrid = new DataGridView();
			yamatoGroupBox = new GroupBox();
			yamatoZipLabel = new Label();
			yamatoZipTextBox = new TextBox();
			yamatoAddress1Label = new Label();
			yamatoAddress1TextBox = new TextBox();
			yamatoAddress2Label = new Label();
			yamatoAddress2TextBox = new TextBox();
			yamatoNameLabel = new Label();
			yamatoNameTextBox = new TextBox();
			yamatoTelLabel = new Label();
			yamatoTelTextBox = new TextBox();
			yamatoIDLabel = new Label();
			yamatoIDTextBox = new TextBox();
			yamatoCodeLabel = new Label();
			yamatoCodeTextBox = new TextBox();
			yupackGroupBox = new GroupBox();
			yupackZipLabel = new Label();
			yupackZipTextBox = new TextBox();
			yupackAddress1Label = new Label();
			yupackAddress1TextBox = new TextBox();
			yupackAddress2Label = new Label();
			yupackAddress2TextBox = new TextBox();
			yupackAddress3Label = new Label();
			yupackAddress3TextBox = new TextBox();
			yupackName1Label = new Label();
			yupackName1TextBox = new TextBox();
			yupackName2Label = new Label();
			yupackName2TextBox = new TextBox();
			yupackTelLabel = new Label();
			yupackTelTextBox = new TextBox();
			yupackMailLabel = new Label();
			yupackMailTextBox = new TextBox();
			okButton = new Button();
			cancelButton = new Button();
			tabControl.SuspendLayout();
			generalTab.SuspendLayout();
			statusTab.SuspendLayout();
			autoInputTab.SuspendLayout();
			shippingTab.SuspendLayout();
			paymentTab.SuspendLayout();
			senderTab.SuspendLayout();
			naviGroupBox.SuspendLayout();
			ratingGroupBox.SuspendLayout();
			dialogGroupBox.SuspendLayout();
			manualGroupBox.SuspendLayout();
			tagGroupBox.SuspendLayout();
			customLabelGroupBox.SuspendLayout();
			yamatoGroupBox.SuspendLayout();
			yupackGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)shippingDefaultCostNumericUpDown).BeginInit();
			((System.ComponentModel.ISupportInitialize)shippingGrid).BeginInit();
			((System.ComponentModel.ISupportInitialize)paymentGrid).BeginInit();
			SuspendLayout();
			//
			//sendingPreviewCheckBox
			//
			sendingPreviewCheckBox.AutoSize = true;
			sendingPreviewCheckBox.Location = new Point(12, 20);
			sendingPreviewCheckBox.Name = "sendingPreviewCheckBox";
			sendingPreviewCheckBox.Size = new Size(270, 16);
			sendingPreviewCheckBox.TabIndex = 0;
			sendingPreviewCheckBox.Text = "投稿前にプレビューを確認する";
			sendingPreviewCheckBox.UseVisualStyleBackColor = true;
			//
			//autoLoadNaviTemplateCheckBox
			//
			autoLoadNaviTemplateCheckBox.AutoSize = true;
			autoLoadNaviTemplateCheckBox.Location = new Point(12, 44);
			autoLoadNaviTemplateCheckBox.Name = "autoLoadNaviTemplateCheckBox";
			autoLoadNaviTemplateCheckBox.Size = new Size(270, 16);
			autoLoadNaviTemplateCheckBox.TabIndex = 1;
			autoLoadNaviTemplateCheckBox.Text = "テンプレートを選択したら自動で読み込む";
			autoLoadNaviTemplateCheckBox.UseVisualStyleBackColor = true;
			//
			//sentNaviDialogCheckBox
			//
			sentNaviDialogCheckBox.AutoSize = true;
			sentNaviDialogCheckBox.Location = new Point(12, 68);
			sentNaviDialogCheckBox.Name = "sentNaviDialogCheckBox";
			sentNaviDialogCheckBox.Size = new Size(270, 16);
			sentNaviDialogCheckBox.TabIndex = 2;
			sentNaviDialogCheckBox.Text = "投稿後にフォームを閉じるか確認する";
			sentNaviDialogCheckBox.UseVisualStyleBackColor = true;
			//
			//sentNaviClosingCheckBox
			//
			sentNaviClosingCheckBox.AutoSize = true;
			sentNaviClosingCheckBox.Location = new Point(12, 92);
			sentNaviClosingCheckBox.Name = "sentNaviClosingCheckBox";
			sentNaviClosingCheckBox.Size = new Size(270, 16);
			sentNaviClosingCheckBox.TabIndex = 3;
			sentNaviClosingCheckBox.Text = "投稿後にフォームを自動で閉じる";
			sentNaviClosingCheckBox.UseVisualStyleBackColor = true;
			//
			//sentRatingDialogCheckBox
			//
			sentRatingDialogCheckBox.AutoSize = true;
			sentRatingDialogCheckBox.Location = new Point(12, 20);
			sentRatingDialogCheckBox.Name = "sentRatingDialogCheckBox";
			sentRatingDialogCheckBox.Size = new Size(270, 16);
			sentRatingDialogCheckBox.TabIndex = 0;
			sentRatingDialogCheckBox.Text = "投稿後にフォームを閉じるか確認する";
			sentRatingDialogCheckBox.UseVisualStyleBackColor = true;
			//
			//sentRatingClosingCheckBox
			//
			sentRatingClosingCheckBox.AutoSize = true;
			sentRatingClosingCheckBox.Location = new Point(12, 44);
			sentRatingClosingCheckBox.Name = "sentRatingClosingCheckBox";
			sentRatingClosingCheckBox.Size = new Size(270, 16);
			sentRatingClosingCheckBox.TabIndex = 1;
			sentRatingClosingCheckBox.Text = "投稿後にフォームを自動で閉じる";
			sentRatingClosingCheckBox.UseVisualStyleBackColor = true;
			//
			//clipboardDialogCheckBox
			//
			clipboardDialogCheckBox.AutoSize = true;
			clipboardDialogCheckBox.Location = new Point(12, 20);
			clipboardDialogCheckBox.Name = "clipboardDialogCheckBox";
			clipboardDialogCheckBox.Size = new Size(270, 16);
			clipboardDialogCheckBox.TabIndex = 0;
			clipboardDialogCheckBox.Text = "クリップボードへのコピーを通知する";
			clipboardDialogCheckBox.UseVisualStyleBackColor = true;
			//
			//changeShippingDialogCheckBox
			//
			changeShippingDialogCheckBox.AutoSize = true;
			changeShippingDialogCheckBox.Location = new Point(12, 44);
			changeShippingDialogCheckBox.Name = "changeShippingDialogCheckBox";
			changeShippingDialogCheckBox.Size = new Size(270, 16);
			changeShippingDialogCheckBox.TabIndex = 1;
			changeShippingDialogCheckBox.Text = "発送方法の送料で上書きする前に確認する";
			changeShippingDialogCheckBox.UseVisualStyleBackColor = true;
			//
			//changePaymentDialogCheckBox
			//
			changePaymentDialogCheckBox.AutoSize = true;
			changePaymentDialogCheckBox.Location = new Point(12, 68);
			changePaymentDialogCheckBox.Name = "changePaymentDialogCheckBox";
			changePaymentDialogCheckBox.Size = new Size(270, 16);
			changePaymentDialogCheckBox.TabIndex = 2;
			changePaymentDialogCheckBox.Text = "支払方法の手数料で上書きする前に確認する";
			changePaymentDialogCheckBox.UseVisualStyleBackColor = true;
			//
			//shippingDefaultCostLabel
			//
			shippingDefaultCostLabel.BorderStyle = BorderStyle.Fixed3D;
			shippingDefaultCostLabel.Location = new Point(12, 22);
			shippingDefaultCostLabel.Name = "shippingDefaultCostLabel";
			shippingDefaultCostLabel.Size = new Size(100, 19);
			shippingDefaultCostLabel.Text = "送料の初期値";
			shippingDefaultCostLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//shippingDefaultCostNumericUpDown
			//
			shippingDefaultCostNumericUpDown.Location = new Point(118, 22);
			shippingDefaultCostNumericUpDown.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
			shippingDefaultCostNumericUpDown.Name = "shippingDefaultCostNumericUpDown";
			shippingDefaultCostNumericUpDown.Size = new Size(90, 19);
			shippingDefaultCostNumericUpDown.TabIndex = 1;
			shippingDefaultCostNumericUpDown.TextAlign = HorizontalAlignment.Right;
			shippingDefaultCostNumericUpDown.ThousandsSeparator = true;
			//
			//autoLoadShippingFreeCheckBox
			//
			autoLoadShippingFreeCheckBox.AutoSize = true;
			autoLoadShippingFreeCheckBox.Location = new Point(12, 52);
			autoLoadShippingFreeCheckBox.Name = "autoLoadShippingFreeCheckBox";
			autoLoadShippingFreeCheckBox.Size = new Size(270, 16);
			autoLoadShippingFreeCheckBox.TabIndex = 2;
			autoLoadShippingFreeCheckBox.Text = "出品者の送料負担を商品ページから取り込む";
			autoLoadShippingFreeCheckBox.UseVisualStyleBackColor = true;
			//
			//statusNoteLabel
			//
			statusNoteLabel.AutoSize = true;
			statusNoteLabel.Location = new Point(8, 10);
			statusNoteLabel.Name = "statusNoteLabel";
			statusNoteLabel.Size = new Size(400, 24);
			statusNoteLabel.Text = "取引状況を1行に1つずつ入力してください。" + "\r\n" + "※並び順が取引状況の番号になります。登録済みの取引は番号で取引状況を保持します。";
			//
			//statusTextBox
			//
			statusTextBox.AcceptsReturn = true;
			statusTextBox.Location = new Point(8, 44);
			statusTextBox.Multiline = true;
			statusTextBox.Name = "statusTextBox";
			statusTextBox.ScrollBars = ScrollBars.Vertical;
			statusTextBox.Size = new Size(290, 220);
			statusTextBox.TabIndex = 0;
			//
			//nameTagLabel
			//
			nameTagLabel.BorderStyle = BorderStyle.Fixed3D;
			nameTagLabel.Location = new Point(12, 20);
			nameTagLabel.Name = "nameTagLabel";
			nameTagLabel.Size = new Size(100, 19);
			nameTagLabel.Text = "氏名";
			nameTagLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//nameTagTextBox
			//
			nameTagTextBox.Location = new Point(118, 20);
			nameTagTextBox.Name = "nameTagTextBox";
			nameTagTextBox.Size = new Size(166, 19);
			nameTagTextBox.TabIndex = 1;
			//
			//zipTagLabel
			//
			zipTagLabel.BorderStyle = BorderStyle.Fixed3D;
			zipTagLabel.Location = new Point(12, 46);
			zipTagLabel.Name = "zipTagLabel";
			zipTagLabel.Size = new Size(100, 19);
			zipTagLabel.Text = "郵便番号";
			zipTagLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//zipTagTextBox
			//
			zipTagTextBox.Location = new Point(118, 46);
			zipTagTextBox.Name = "zipTagTextBox";
			zipTagTextBox.Size = new Size(166, 19);
			zipTagTextBox.TabIndex = 3;
			//
			//addressTagLabel
			//
			addressTagLabel.BorderStyle = BorderStyle.Fixed3D;
			addressTagLabel.Location = new Point(12, 72);
			addressTagLabel.Name = "addressTagLabel";
			addressTagLabel.Size = new Size(100, 19);
			addressTagLabel.Text = "住所";
			addressTagLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//addressTagTextBox
			//
			addressTagTextBox.Location = new Point(118, 72);
			addressTagTextBox.Name = "addressTagTextBox";
			addressTagTextBox.Size = new Size(166, 19);
			addressTagTextBox.TabIndex = 5;
			//
			//phoneTagLabel
			//
			phoneTagLabel.BorderStyle = BorderStyle.Fixed3D;
			phoneTagLabel.Location = new Point(12, 98);
			phoneTagLabel.Name = "phoneTagLabel";
			phoneTagLabel.Size = new Size(100, 19);
			phoneTagLabel.Text = "電話番号";
			phoneTagLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//phoneTagTextBox
			//
			phoneTagTextBox.Location = new Point(118, 98);
			phoneTagTextBox.Name = "phoneTagTextBox";
			phoneTagTextBox.Size = new Size(166, 19);
			phoneTagTextBox.TabIndex = 7;
			//
			//mailTagLabel
			//
			mailTagLabel.BorderStyle = BorderStyle.Fixed3D;
			mailTagLabel.Location = new Point(12, 124);
			mailTagLabel.Name = "mailTagLabel";
			mailTagLabel.Size = new Size(100, 19);
			mailTagLabel.Text = "メールアドレス";
			mailTagLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//mailTagTextBox
			//
			mailTagTextBox.Location = new Point(118, 124);
			mailTagTextBox.Name = "mailTagTextBox";
			mailTagTextBox.Size = new Size(166, 19);
			mailTagTextBox.TabIndex = 9;
			//
			//custom1TagLabel
			//
			custom1TagLabel.BorderStyle = BorderStyle.Fixed3D;
			custom1TagLabel.Location = new Point(12, 150);
			custom1TagLabel.Name = "custom1TagLabel";
			custom1TagLabel.Size = new Size(100, 19);
			custom1TagLabel.Text = "カスタム1";
			custom1TagLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//custom1TagTextBox
			//
			custom1TagTextBox.Location = new Point(118, 150);
			custom1TagTextBox.Name = "custom1TagTextBox";
			custom1TagTextBox.Size = new Size(166, 19);
			custom1TagTextBox.TabIndex = 11;
			//
			//custom2TagLabel
			//
			custom2TagLabel.BorderStyle = BorderStyle.Fixed3D;
			custom2TagLabel.Location = new Point(12, 176);
			custom2TagLabel.Name = "custom2TagLabel";
			custom2TagLabel.Size = new Size(100, 19);
			custom2TagLabel.Text = "カスタム2";
			custom2TagLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//custom2TagTextBox
			//
			custom2TagTextBox.Location = new Point(118, 176);
			custom2TagTextBox.Name = "custom2TagTextBox";
			custom2TagTextBox.Size = new Size(166, 19);
			custom2TagTextBox.TabIndex = 13;
			//
			//custom3TagLabel
			//
			custom3TagLabel.BorderStyle = BorderStyle.Fixed3D;
			custom3TagLabel.Location = new Point(12, 202);
			custom3TagLabel.Name = "custom3TagLabel";
			custom3TagLabel.Size = new Size(100, 19);
			custom3TagLabel.Text = "カスタム3";
			custom3TagLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//custom3TagTextBox
			//
			custom3TagTextBox.Location = new Point(118, 202);
			custom3TagTextBox.Name = "custom3TagTextBox";
			custom3TagTextBox.Size = new Size(166, 19);
			custom3TagTextBox.TabIndex = 15;
			//
			//customLabel1Label
			//
			customLabel1Label.BorderStyle = BorderStyle.Fixed3D;
			customLabel1Label.Location = new Point(12, 20);
			customLabel1Label.Name = "customLabel1Label";
			customLabel1Label.Size = new Size(100, 19);
			customLabel1Label.Text = "カスタム1";
			customLabel1Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//customLabel1TextBox
			//
			customLabel1TextBox.Location = new Point(118, 20);
			customLabel1TextBox.Name = "customLabel1TextBox";
			customLabel1TextBox.Size = new Size(166, 19);
			customLabel1TextBox.TabIndex = 1;
			//
			//customLabel2Label
			//
			customLabel2Label.BorderStyle = BorderStyle.Fixed3D;
			customLabel2Label.Location = new Point(12, 46);
			customLabel2Label.Name = "customLabel2Label";
			customLabel2Label.Size = new Size(100, 19);
			customLabel2Label.Text = "カスタム2";
			customLabel2Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//customLabel2TextBox
			//
			customLabel2TextBox.Location = new Point(118, 46);
			customLabel2TextBox.Name = "customLabel2TextBox";
			customLabel2TextBox.Size = new Size(166, 19);
			customLabel2TextBox.TabIndex = 3;
			//
			//customLabel3Label
			//
			customLabel3Label.BorderStyle = BorderStyle.Fixed3D;
			customLabel3Label.Location = new Point(12, 72);
			customLabel3Label.Name = "customLabel3Label";
			customLabel3Label.Size = new Size(100, 19);
			customLabel3Label.Text = "カスタム3";
			customLabel3Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//customLabel3TextBox
			//
			customLabel3TextBox.Location = new Point(118, 72);
			customLabel3TextBox.Name = "customLabel3TextBox";
			customLabel3TextBox.Size = new Size(166, 19);
			customLabel3TextBox.TabIndex = 5;
			//
			//autoInputTransferCheckBox
			//
			autoInputTransferCheckBox.AutoSize = true;
			autoInputTransferCheckBox.Location = new Point(14, 252);
			autoInputTransferCheckBox.Name = "autoInputTransferCheckBox";
			autoInputTransferCheckBox.Size = new Size(350, 16);
			autoInputTransferCheckBox.TabIndex = 2;
			autoInputTransferCheckBox.Text = "自動取込データを確認画面を開かずに取引情報へ直接転送する";
			autoInputTransferCheckBox.UseVisualStyleBackColor = true;
			//
			//shippingGrid
			//
			shippingGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			shippingGrid.BackgroundColor = SystemColors.Window;
			shippingGrid.Dock = DockStyle.Fill;
			shippingGrid.Name = "shippingGrid";
			shippingGrid.RowHeadersWidth = 24;
			shippingGrid.TabIndex = 0;
			shippingGrid.DataBindingComplete += Grid_DataBindingComplete;
			shippingGrid.DefaultValuesNeeded += Grid_DefaultValuesNeeded;
			//
			//paymentGrid
			//
			paymentGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			paymentGrid.BackgroundColor = SystemColors.Window;
			paymentGrid.Dock = DockStyle.Fill;
			paymentGrid.Name = "paymentGrid";
			paymentGrid.RowHeadersWidth = 24;
			paymentGrid.TabIndex = 0;
			paymentGrid.DataBindingComplete += Grid_DataBindingComplete;
			paymentGrid.DefaultValuesNeeded += Grid_DefaultValuesNeeded;
			//
			//yamatoZipLabel
			//
			yamatoZipLabel.BorderStyle = BorderStyle.Fixed3D;
			yamatoZipLabel.Location = new Point(12, 20);
			yamatoZipLabel.Name = "yamatoZipLabel";
			yamatoZipLabel.Size = new Size(100, 19);
			yamatoZipLabel.Text = "郵便番号";
			yamatoZipLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yamatoZipTextBox
			//
			yamatoZipTextBox.Location = new Point(118, 20);
			yamatoZipTextBox.Name = "yamatoZipTextBox";
			yamatoZipTextBox.Size = new Size(166, 19);
			yamatoZipTextBox.TabIndex = 1;
			//
			//yamatoAddress1Label
			//
			yamatoAddress1Label.BorderStyle = BorderStyle.Fixed3D;
			yamatoAddress1Label.Location = new Point(12, 46);
			yamatoAddress1Label.Name = "yamatoAddress1Label";
			yamatoAddress1Label.Size = new Size(100, 19);
			yamatoAddress1Label.Text = "住所";
			yamatoAddress1Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yamatoAddress1TextBox
			//
			yamatoAddress1TextBox.Location = new Point(118, 46);
			yamatoAddress1TextBox.Name = "yamatoAddress1TextBox";
			yamatoAddress1TextBox.Size = new Size(166, 19);
			yamatoAddress1TextBox.TabIndex = 3;
			//
			//yamatoAddress2Label
			//
			yamatoAddress2Label.BorderStyle = BorderStyle.Fixed3D;
			yamatoAddress2Label.Location = new Point(12, 72);
			yamatoAddress2Label.Name = "yamatoAddress2Label";
			yamatoAddress2Label.Size = new Size(100, 19);
			yamatoAddress2Label.Text = "住所（建物名）";
			yamatoAddress2Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yamatoAddress2TextBox
			//
			yamatoAddress2TextBox.Location = new Point(118, 72);
			yamatoAddress2TextBox.Name = "yamatoAddress2TextBox";
			yamatoAddress2TextBox.Size = new Size(166, 19);
			yamatoAddress2TextBox.TabIndex = 5;
			//
			//yamatoNameLabel
			//
			yamatoNameLabel.BorderStyle = BorderStyle.Fixed3D;
			yamatoNameLabel.Location = new Point(12, 98);
			yamatoNameLabel.Name = "yamatoNameLabel";
			yamatoNameLabel.Size = new Size(100, 19);
			yamatoNameLabel.Text = "氏名";
			yamatoNameLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yamatoNameTextBox
			//
			yamatoNameTextBox.Location = new Point(118, 98);
			yamatoNameTextBox.Name = "yamatoNameTextBox";
			yamatoNameTextBox.Size = new Size(166, 19);
			yamatoNameTextBox.TabIndex = 7;
			//
			//yamatoTelLabel
			//
			yamatoTelLabel.BorderStyle = BorderStyle.Fixed3D;
			yamatoTelLabel.Location = new Point(12, 124);
			yamatoTelLabel.Name = "yamatoTelLabel";
			yamatoTelLabel.Size = new Size(100, 19);
			yamatoTelLabel.Text = "電話番号";
			yamatoTelLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yamatoTelTextBox
			//
			yamatoTelTextBox.Location = new Point(118, 124);
			yamatoTelTextBox.Name = "yamatoTelTextBox";
			yamatoTelTextBox.Size = new Size(166, 19);
			yamatoTelTextBox.TabIndex = 9;
			//
			//yamatoIDLabel
			//
			yamatoIDLabel.BorderStyle = BorderStyle.Fixed3D;
			yamatoIDLabel.Location = new Point(12, 150);
			yamatoIDLabel.Name = "yamatoIDLabel";
			yamatoIDLabel.Size = new Size(100, 19);
			yamatoIDLabel.Text = "請求先顧客コード";
			yamatoIDLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yamatoIDTextBox
			//
			yamatoIDTextBox.Location = new Point(118, 150);
			yamatoIDTextBox.Name = "yamatoIDTextBox";
			yamatoIDTextBox.Size = new Size(166, 19);
			yamatoIDTextBox.TabIndex = 11;
			//
			//yamatoCodeLabel
			//
			yamatoCodeLabel.BorderStyle = BorderStyle.Fixed3D;
			yamatoCodeLabel.Location = new Point(12, 176);
			yamatoCodeLabel.Name = "yamatoCodeLabel";
			yamatoCodeLabel.Size = new Size(100, 19);
			yamatoCodeLabel.Text = "運賃管理番号";
			yamatoCodeLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yamatoCodeTextBox
			//
			yamatoCodeTextBox.Location = new Point(118, 176);
			yamatoCodeTextBox.Name = "yamatoCodeTextBox";
			yamatoCodeTextBox.Size = new Size(166, 19);
			yamatoCodeTextBox.TabIndex = 13;
			//
			//yupackZipLabel
			//
			yupackZipLabel.BorderStyle = BorderStyle.Fixed3D;
			yupackZipLabel.Location = new Point(12, 20);
			yupackZipLabel.Name = "yupackZipLabel";
			yupackZipLabel.Size = new Size(100, 19);
			yupackZipLabel.Text = "郵便番号";
			yupackZipLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yupackZipTextBox
			//
			yupackZipTextBox.Location = new Point(118, 20);
			yupackZipTextBox.Name = "yupackZipTextBox";
			yupackZipTextBox.Size = new Size(166, 19);
			yupackZipTextBox.TabIndex = 1;
			//
			//yupackAddress1Label
			//
			yupackAddress1Label.BorderStyle = BorderStyle.Fixed3D;
			yupackAddress1Label.Location = new Point(12, 46);
			yupackAddress1Label.Name = "yupackAddress1Label";
			yupackAddress1Label.Size = new Size(100, 19);
			yupackAddress1Label.Text = "住所1";
			yupackAddress1Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yupackAddress1TextBox
			//
			yupackAddress1TextBox.Location = new Point(118, 46);
			yupackAddress1TextBox.Name = "yupackAddress1TextBox";
			yupackAddress1TextBox.Size = new Size(166, 19);
			yupackAddress1TextBox.TabIndex = 3;
			//
			//yupackAddress2Label
			//
			yupackAddress2Label.BorderStyle = BorderStyle.Fixed3D;
			yupackAddress2Label.Location = new Point(12, 72);
			yupackAddress2Label.Name = "yupackAddress2Label";
			yupackAddress2Label.Size = new Size(100, 19);
			yupackAddress2Label.Text = "住所2";
			yupackAddress2Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yupackAddress2TextBox
			//
			yupackAddress2TextBox.Location = new Point(118, 72);
			yupackAddress2TextBox.Name = "yupackAddress2TextBox";
			yupackAddress2TextBox.Size = new Size(166, 19);
			yupackAddress2TextBox.TabIndex = 5;
			//
			//yupackAddress3Label
			//
			yupackAddress3Label.BorderStyle = BorderStyle.Fixed3D;
			yupackAddress3Label.Location = new Point(12, 98);
			yupackAddress3Label.Name = "yupackAddress3Label";
			yupackAddress3Label.Size = new Size(100, 19);
			yupackAddress3Label.Text = "住所3";
			yupackAddress3Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yupackAddress3TextBox
			//
			yupackAddress3TextBox.Location = new Point(118, 98);
			yupackAddress3TextBox.Name = "yupackAddress3TextBox";
			yupackAddress3TextBox.Size = new Size(166, 19);
			yupackAddress3TextBox.TabIndex = 7;
			//
			//yupackName1Label
			//
			yupackName1Label.BorderStyle = BorderStyle.Fixed3D;
			yupackName1Label.Location = new Point(12, 124);
			yupackName1Label.Name = "yupackName1Label";
			yupackName1Label.Size = new Size(100, 19);
			yupackName1Label.Text = "氏名1";
			yupackName1Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yupackName1TextBox
			//
			yupackName1TextBox.Location = new Point(118, 124);
			yupackName1TextBox.Name = "yupackName1TextBox";
			yupackName1TextBox.Size = new Size(166, 19);
			yupackName1TextBox.TabIndex = 9;
			//
			//yupackName2Label
			//
			yupackName2Label.BorderStyle = BorderStyle.Fixed3D;
			yupackName2Label.Location = new Point(12, 150);
			yupackName2Label.Name = "yupackName2Label";
			yupackName2Label.Size = new Size(100, 19);
			yupackName2Label.Text = "氏名2";
			yupackName2Label.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yupackName2TextBox
			//
			yupackName2TextBox.Location = new Point(118, 150);
			yupackName2TextBox.Name = "yupackName2TextBox";
			yupackName2TextBox.Size = new Size(166, 19);
			yupackName2TextBox.TabIndex = 11;
			//
			//yupackTelLabel
			//
			yupackTelLabel.BorderStyle = BorderStyle.Fixed3D;
			yupackTelLabel.Location = new Point(12, 176);
			yupackTelLabel.Name = "yupackTelLabel";
			yupackTelLabel.Size = new Size(100, 19);
			yupackTelLabel.Text = "電話番号";
			yupackTelLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yupackTelTextBox
			//
			yupackTelTextBox.Location = new Point(118, 176);
			yupackTelTextBox.Name = "yupackTelTextBox";
			yupackTelTextBox.Size = new Size(166, 19);
			yupackTelTextBox.TabIndex = 13;
			//
			//yupackMailLabel
			//
			yupackMailLabel.BorderStyle = BorderStyle.Fixed3D;
			yupackMailLabel.Location = new Point(12, 202);
			yupackMailLabel.Name = "yupackMailLabel";
			yupackMailLabel.Size = new Size(100, 19);
			yupackMailLabel.Text = "メールアドレス";
			yupackMailLabel.TextAlign = ContentAlignment.MiddleCenter;
			//
			//yupackMailTextBox
			//
			yupackMailTextBox.Location = new Point(118, 202);
			yupackMailTextBox.Name = "yupackMailTextBox";
			yupackMailTextBox.Size = new Size(166, 19);
			yupackMailTextBox.TabIndex = 15;
			//
			//okButton
			//
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.Location = new Point(434, 416);
			okButton.Name = "okButton";
			okButton.Size = new Size(90, 26);
			okButton.TabIndex = 1;
			okButton.Text = "OK";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += OkButton_Click;
			//
			//cancelButton
			//
			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(530, 416);
			cancelButton.Name = "copyAddressButton";
			cancelButton.Size = new Size(90, 26);
			cancelButton.TabIndex = 2;
			cancelButton.Text = "キャンセル";
			cancelButton.UseVisualStyleBackColor = true;
			//
			//naviGroupBox
			//
			naviGroupBox.Controls.Add(sendingPreviewCheckBox);
			naviGroupBox.Controls.Add(autoLoadNaviTemplateCheckBox);
			naviGroupBox.Controls.Add(sentNaviDialogCheckBox);
			naviGroupBox.Controls.Add(sentNaviClosingCheckBox);
			naviGroupBox.Location = new Point(8, 8);
			naviGroupBox.Name = "naviGroupBox";
			naviGroupBox.Size = new Size(290, 118);
			naviGroupBox.TabStop = false;
			naviGroupBox.Text = "取引ナビの投稿";
			//
			//ratingGroupBox
			//
			ratingGroupBox.Controls.Add(sentRatingDialogCheckBox);
			ratingGroupBox.Controls.Add(sentRatingClosingCheckBox);
			ratingGroupBox.Location = new Point(8, 134);
			ratingGroupBox.Name = "ratingGroupBox";
			ratingGroupBox.Size = new Size(290, 70);
			ratingGroupBox.TabStop = false;
			ratingGroupBox.Text = "評価の投稿";
			//
			//dialogGroupBox
			//
			dialogGroupBox.Controls.Add(clipboardDialogCheckBox);
			dialogGroupBox.Controls.Add(changeShippingDialogCheckBox);
			dialogGroupBox.Controls.Add(changePaymentDialogCheckBox);
			dialogGroupBox.Location = new Point(306, 8);
			dialogGroupBox.Name = "dialogGroupBox";
			dialogGroupBox.Size = new Size(290, 94);
			dialogGroupBox.TabStop = false;
			dialogGroupBox.Text = "確認メッセージ";
			//
			//manualGroupBox
			//
			manualGroupBox.Controls.Add(shippingDefaultCostLabel);
			manualGroupBox.Controls.Add(shippingDefaultCostNumericUpDown);
			manualGroupBox.Controls.Add(autoLoadShippingFreeCheckBox);
			manualGroupBox.Location = new Point(306, 110);
			manualGroupBox.Name = "manualGroupBox";
			manualGroupBox.Size = new Size(290, 94);
			manualGroupBox.TabStop = false;
			manualGroupBox.Text = "オークションの手動登録";
			//
			//tagGroupBox
			//
			tagGroupBox.Controls.Add(nameTagLabel);
			tagGroupBox.Controls.Add(nameTagTextBox);
			tagGroupBox.Controls.Add(zipTagLabel);
			tagGroupBox.Controls.Add(zipTagTextBox);
			tagGroupBox.Controls.Add(addressTagLabel);
			tagGroupBox.Controls.Add(addressTagTextBox);
			tagGroupBox.Controls.Add(phoneTagLabel);
			tagGroupBox.Controls.Add(phoneTagTextBox);
			tagGroupBox.Controls.Add(mailTagLabel);
			tagGroupBox.Controls.Add(mailTagTextBox);
			tagGroupBox.Controls.Add(custom1TagLabel);
			tagGroupBox.Controls.Add(custom1TagTextBox);
			tagGroupBox.Controls.Add(custom2TagLabel);
			tagGroupBox.Controls.Add(custom2TagTextBox);
			tagGroupBox.Controls.Add(custom3TagLabel);
			tagGroupBox.Controls.Add(custom3TagTextBox);
			tagGroupBox.Location = new Point(8, 8);
			tagGroupBox.Name = "tagGroupBox";
			tagGroupBox.Size = new Size(290, 232);
			tagGroupBox.TabStop = false;
			tagGroupBox.Text = "自動取込タグ";
			//
			//customLabelGroupBox
			//
			customLabelGroupBox.Controls.Add(customLabel1Label);
			customLabelGroupBox.Controls.Add(customLabel1TextBox);
			customLabelGroupBox.Controls.Add(customLabel2Label);
			customLabelGroupBox.Controls.Add(customLabel2TextBox);
			customLabelGroupBox.Controls.Add(customLabel3Label);
			customLabelGroupBox.Controls.Add(customLabel3TextBox);
			customLabelGroupBox.Location = new Point(306, 8);
			customLabelGroupBox.Name = "customLabelGroupBox";
			customLabelGroupBox.Size = new Size(290, 102);
			customLabelGroupBox.TabStop = false;
			customLabelGroupBox.Text = "カスタム項目の名前";
			//
			//yamatoGroupBox
			//
			yamatoGroupBox.Controls.Add(yamatoZipLabel);
			yamatoGroupBox.Controls.Add(yamatoZipTextBox);
			yamatoGroupBox.Controls.Add(yamatoAddress1Label);
			yamatoGroupBox.Controls.Add(yamatoAddress1TextBox);
			yamatoGroupBox.Controls.Add(yamatoAddress2Label);
			yamatoGroupBox.Controls.Add(yamatoAddress2TextBox);
			yamatoGroupBox.Controls.Add(yamatoNameLabel);
			yamatoGroupBox.Controls.Add(yamatoNameTextBox);
			yamatoGroupBox.Controls.Add(yamatoTelLabel);
			yamatoGroupBox.Controls.Add(yamatoTelTextBox);
			yamatoGroupBox.Controls.Add(yamatoIDLabel);
			yamatoGroupBox.Controls.Add(yamatoIDTextBox);
			yamatoGroupBox.Controls.Add(yamatoCodeLabel);
			yamatoGroupBox.Controls.Add(yamatoCodeTextBox);
			yamatoGroupBox.Location = new Point(8, 8);
			yamatoGroupBox.Name = "yamatoGroupBox";
			yamatoGroupBox.Size = new Size(290, 210);
			yamatoGroupBox.TabStop = false;
			yamatoGroupBox.Text = "ヤマト運輸B2";
			//
			//yupackGroupBox
			//
			yupackGroupBox.Controls.Add(yupackZipLabel);
			yupackGroupBox.Controls.Add(yupackZipTextBox);
			yupackGroupBox.Controls.Add(yupackAddress1Label);
			yupackGroupBox.Controls.Add(yupackAddress1TextBox);
			yupackGroupBox.Controls.Add(yupackAddress2Label);
			yupackGroupBox.Controls.Add(yupackAddress2TextBox);
			yupackGroupBox.Controls.Add(yupackAddress3Label);
			yupackGroupBox.Controls.Add(yupackAddress3TextBox);
			yupackGroupBox.Controls.Add(yupackName1Label);
			yupackGroupBox.Controls.Add(yupackName1TextBox);
			yupackGroupBox.Controls.Add(yupackName2Label);
			yupackGroupBox.Controls.Add(yupackName2TextBox);
			yupackGroupBox.Controls.Add(yupackTelLabel);
			yupackGroupBox.Controls.Add(yupackTelTextBox);
			yupackGroupBox.Controls.Add(yupackMailLabel);
			yupackGroupBox.Controls.Add(yupackMailTextBox);
			yupackGroupBox.Location = new Point(306, 8);
			yupackGroupBox.Name = "yupackGroupBox";
			yupackGroupBox.Size = new Size(290, 236);
			yupackGroupBox.TabStop = false;
			yupackGroupBox.Text = "ゆうパックプリント";
			//
			//tabControl
			//
			tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tabControl.Controls.Add(generalTab);
			tabControl.Controls.Add(statusTab);
			tabControl.Controls.Add(autoInputTab);
			tabControl.Controls.Add(shippingTab);
			tabControl.Controls.Add(paymentTab);
			tabControl.Controls.Add(senderTab);
			tabControl.Location = new Point(8, 8);
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			tabControl.Size = new Size(612, 400);
			tabControl.TabIndex = 0;
			//
			//generalTab
			//
			generalTab.Controls.Add(naviGroupBox);
			generalTab.Controls.Add(ratingGroupBox);
			generalTab.Controls.Add(dialogGroupBox);
			generalTab.Controls.Add(manualGroupBox);
			generalTab.Name = "generalTab";
			generalTab.Padding = new Padding(3);
			generalTab.TabIndex = 0;
			generalTab.Text = "基本設定";
			generalTab.UseVisualStyleBackColor = true;
			//
			//statusTab
			//
			statusTab.Controls.Add(statusNoteLabel);
			statusTab.Controls.Add(statusTextBox);
			statusTab.Name = "statusTab";
			statusTab.Padding = new Padding(3);
			statusTab.TabIndex = 1;
			statusTab.Text = "取引状況";
			statusTab.UseVisualStyleBackColor = true;
			//
			//autoInputTab
			//
			autoInputTab.Controls.Add(tagGroupBox);
			autoInputTab.Controls.Add(customLabelGroupBox);
			autoInputTab.Controls.Add(autoInputTransferCheckBox);
			autoInputTab.Name = "autoInputTab";
			autoInputTab.Padding = new Padding(3);
			autoInputTab.TabIndex = 2;
			autoInputTab.Text = "自動取込";
			autoInputTab.UseVisualStyleBackColor = true;
			//
			//shippingTab
			//
			shippingTab.Controls.Add(shippingGrid);
			shippingTab.Name = "shippingTab";
			shippingTab.Padding = new Padding(3);
			shippingTab.TabIndex = 3;
			shippingTab.Text = "発送方法";
			shippingTab.UseVisualStyleBackColor = true;
			//
			//paymentTab
			//
			paymentTab.Controls.Add(paymentGrid);
			paymentTab.Name = "paymentTab";
			paymentTab.Padding = new Padding(3);
			paymentTab.TabIndex = 4;
			paymentTab.Text = "支払方法";
			paymentTab.UseVisualStyleBackColor = true;
			//
			//senderTab
			//
			senderTab.Controls.Add(yamatoGroupBox);
			senderTab.Controls.Add(yupackGroupBox);
			senderTab.Name = "senderTab";
			senderTab.Padding = new Padding(3);
			senderTab.TabIndex = 5;
			senderTab.Text = "依頼主情報";
			senderTab.UseVisualStyleBackColor = true;
			//
			//ConfigForm
			//
			AcceptButton = okButton;
			AutoScaleMode = AutoScaleMode.Inherit;
			CancelButton = cancelButton;
			ClientSize = new Size(628, 450);
			Controls.Add(cancelButton);
			Controls.Add(okButton);
			Controls.Add(tabControl);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ConfigForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "設定";
			FormClosed += ConfigForm_FormClosed;
			tabControl.ResumeLayout(false);
			generalTab.ResumeLayout(false);
			generalTab.PerformLayout();
			statusTab.ResumeLayout(false);
			statusTab.PerformLayout();
			autoInputTab.ResumeLayout(false);
			autoInputTab.PerformLayout();
			shippingTab.ResumeLayout(false);
			shippingTab.PerformLayout();
			paymentTab.ResumeLayout(false);
			paymentTab.PerformLayout();
			senderTab.ResumeLayout(false);
			senderTab.PerformLayout();
			naviGroupBox.ResumeLayout(false);
			naviGroupBox.PerformLayout();
			ratingGroupBox.ResumeLayout(false);
			ratingGroupBox.PerformLayout();
			dialogGroupBox.ResumeLayout(false);
			dialogGroupBox.PerformLayout();
			manualGroupBox.ResumeLayout(false);
			manualGroupBox.PerformLayout();
			tagGroupBox.ResumeLayout(false);
			tagGroupBox.PerformLayout();
			customLabelGroupBox.ResumeLayout(false);
			customLabelGroupBox.PerformLayout();
			yamatoGroupBox.ResumeLayout(false);
			yamatoGroupBox.PerformLayout();
			yupackGroupBox.ResumeLayout(false);
			yupackGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)shippingDefaultCostNumericUpDown).EndInit();
			((System.ComponentModel.ISupportInitialize)shippingGrid).EndInit();
			((System.ComponentModel.ISupportInitialize)paymentGrid).EndInit();
			ResumeLayout(false);
		}
	}
}
