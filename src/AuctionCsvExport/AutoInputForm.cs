/*
 * Shows eight values taken in automatically, with the tags configured for them, so the user can
 * choose which ones to keep. Transfer copies only the checked rows into the owning MainForm's
 * boxes. The constructor fills each row from fields and AppConfig. checkBoxes and valueBoxes keep
 * the same row order, which ValueBox_TextChanged relies on to find the check box of an edited box.
 * Cancel or closing the window changes nothing in the main window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AuctionCsvExport
{

	/// <summary>
	/// 自動取込データの確認フォームクラス
	/// </summary>
	public class AutoInputForm : Form
	{

		private MainForm mainForm; // MainFormの参照
		/// <summary>
		/// The check boxes and value boxes of the eight fields, in the order of the auto-input
		/// tags: name, zip code, address, phone, mail, custom 1-3.
		/// </summary>
		private CheckBox[] checkBoxes;
		private TextBox[] valueBoxes;

		private System.ComponentModel.IContainer components;
		private CheckBox nameCheckBox;
		private Label nameTagLabel;
		private TextBox nameTextBox;
		private CheckBox zipCheckBox;
		private Label zipTagLabel;
		private TextBox zipTextBox;
		private CheckBox addressCheckBox;
		private Label addressTagLabel;
		private TextBox addressTextBox;
		private CheckBox phoneCheckBox;
		private Label phoneTagLabel;
		private TextBox phoneTextBox;
		private CheckBox mailCheckBox;
		private Label mailTagLabel;
		private TextBox mailTextBox;
		private CheckBox custom1CheckBox;
		private Label custom1TagLabel;
		private TextBox custom1TextBox;
		private CheckBox custom2CheckBox;
		private Label custom2TagLabel;
		private TextBox custom2TextBox;
		private CheckBox custom3CheckBox;
		private Label custom3TagLabel;
		private TextBox custom3TextBox;
		private Label noteLabel;
		private Button transferButton;
		private Button cancelButton;

		/// <summary>
		/// fields needs at least eight entries in tag order, AutoInputTag eight and CustomLabel
		/// three; fewer makes the indexing throw.
		/// </summary>
		public AutoInputForm(MainForm owner, string[] fields)
		{
			InitializeComponent();

			mainForm = owner;
			checkBoxes = new CheckBox[] { nameCheckBox, zipCheckBox, addressCheckBox, phoneCheckBox, mailCheckBox, custom1CheckBox, custom2CheckBox, custom3CheckBox };
			valueBoxes = new TextBox[] { nameTextBox, zipTextBox, addressTextBox, phoneTextBox, mailTextBox, custom1TextBox, custom2TextBox, custom3TextBox };
			Label[] tagLabels = new Label[] { nameTagLabel, zipTagLabel, addressTagLabel, phoneTagLabel, mailTagLabel, custom1TagLabel, custom2TagLabel, custom3TagLabel };
			// The custom fields are named as in the main window.
			custom1CheckBox.Text = mainForm.AppConfig.CustomLabel[0];
			custom2CheckBox.Text = mainForm.AppConfig.CustomLabel[1];
			custom3CheckBox.Text = mainForm.AppConfig.CustomLabel[2];
			for (int i = 0; i < 8; i++) {
				tagLabels[i].Text = mainForm.AppConfig.AutoInputTag[i];
				// Setting Text already raises ValueBox_TextChanged, which checks a non-empty row.
				// The next line then sets the state for every row, so an empty value starts
				// unchecked. A null entry shows as empty but is unequal to "", so its row starts
				// checked.
				valueBoxes[i].Text = fields[i];
				// As in the direct transfer, only the values found are chosen at first.
				checkBoxes[i].Checked = fields[i] != "";
			}
		}

		/// <summary>
		/// Writes the chosen values into the main window's boxes, each into the box the direct
		/// transfer in MainForm.OnAutoInputClick uses.
		/// </summary>
		private void TransferButton_Click(object sender, EventArgs e)
		{
			// A checked row overwrites the main box even when its value is empty; an unchecked row
			// leaves the main box as it was.
			if (nameCheckBox.Checked) { mainForm.NameBox.Text = nameTextBox.Text; }
			if (zipCheckBox.Checked) { mainForm.ZipCodeBox.Text = zipTextBox.Text; }
			if (addressCheckBox.Checked) { mainForm.AddressBox.Text = addressTextBox.Text; }
			if (phoneCheckBox.Checked) { mainForm.PhoneBox.Text = phoneTextBox.Text; }
			if (mailCheckBox.Checked) { mainForm.MailBox.Text = mailTextBox.Text; }
			if (custom1CheckBox.Checked) { mainForm.Custom1Box.Text = custom1TextBox.Text; }
			if (custom2CheckBox.Checked) { mainForm.Custom2Box.Text = custom2TextBox.Text; }
			if (custom3CheckBox.Checked) { mainForm.Custom3Box.Text = custom3TextBox.Text; }
			Close();
		}

		/// <summary>
		/// A value the user types in is chosen with it.
		/// </summary>
		private void ValueBox_TextChanged(object sender, EventArgs e)
		{
			// A sender outside valueBoxes gives -1 and is ignored. Clearing a box never unchecks
			// it.
			int index = Array.IndexOf(valueBoxes, sender);
			if (index >= 0 && valueBoxes[index].Text != "") {
				checkBoxes[index].Checked = true;
			}
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			Close();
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
			nameCheckBox = new CheckBox();
			nameTagLabel = new Label();
			nameTextBox = new TextBox();
			zipCheckBox = new CheckBox();
			zipTagLabel = new Label();
			zipTextBox = new TextBox();
			addressCheckBox = new CheckBox();
			addressTagLabel = new Label();
			addressTextBox = new TextBox();
			phoneCheckBox = new CheckBox();
			phoneTagLabel = new Label();
			phoneTextBox = new TextBox();
			mailCheckBox = new CheckBox();
			mailTagLabel = new Label();
			mailTextBox = new TextBox();
			custom1CheckBox = new CheckBox();
			custom1TagLabel = new Label();
			custom1TextBox = new TextBox();
			custom2CheckBox = new CheckBox();
			custom2TagLabel = new Label();
			custom2TextBox = new TextBox();
			custom3CheckBox = new CheckBox();
			custom3TagLabel = new Label();
			custom3TextBox = new TextBox();
			noteLabel = new Label();
			transferButton = new Button();
			cancelButton = new Button();
			SuspendLayout();
			//
			//nameCheckBox
			//
			nameCheckBox.AutoSize = true;
			nameCheckBox.Location = new Point(12, 14);
			nameCheckBox.Name = "nameCheckBox";
			nameCheckBox.Size = new Size(120, 16);
			nameCheckBox.TabIndex = 0;
			nameCheckBox.Text = "氏名";
			nameCheckBox.UseVisualStyleBackColor = true;
			//
			//nameTagLabel
			//
			nameTagLabel.BorderStyle = BorderStyle.Fixed3D;
			nameTagLabel.Location = new Point(136, 12);
			nameTagLabel.Name = "nameTagLabel";
			nameTagLabel.Size = new Size(110, 19);
			nameTagLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//nameTextBox
			//
			nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			nameTextBox.Location = new Point(254, 12);
			nameTextBox.Name = "nameTextBox";
			nameTextBox.Size = new Size(330, 19);
			nameTextBox.TabIndex = 1;
			nameTextBox.TextChanged += ValueBox_TextChanged;
			//
			//zipCheckBox
			//
			zipCheckBox.AutoSize = true;
			zipCheckBox.Location = new Point(12, 42);
			zipCheckBox.Name = "zipCheckBox";
			zipCheckBox.Size = new Size(120, 16);
			zipCheckBox.TabIndex = 2;
			zipCheckBox.Text = "郵便番号";
			zipCheckBox.UseVisualStyleBackColor = true;
			//
			//zipTagLabel
			//
			zipTagLabel.BorderStyle = BorderStyle.Fixed3D;
			zipTagLabel.Location = new Point(136, 40);
			zipTagLabel.Name = "zipTagLabel";
			zipTagLabel.Size = new Size(110, 19);
			zipTagLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//zipTextBox
			//
			zipTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			zipTextBox.Location = new Point(254, 40);
			zipTextBox.Name = "zipTextBox";
			zipTextBox.Size = new Size(330, 19);
			zipTextBox.TabIndex = 3;
			zipTextBox.TextChanged += ValueBox_TextChanged;
			//
			//addressCheckBox
			//
			addressCheckBox.AutoSize = true;
			addressCheckBox.Location = new Point(12, 70);
			addressCheckBox.Name = "addressCheckBox";
			addressCheckBox.Size = new Size(120, 16);
			addressCheckBox.TabIndex = 4;
			addressCheckBox.Text = "住所";
			addressCheckBox.UseVisualStyleBackColor = true;
			//
			//addressTagLabel
			//
			addressTagLabel.BorderStyle = BorderStyle.Fixed3D;
			addressTagLabel.Location = new Point(136, 68);
			addressTagLabel.Name = "addressTagLabel";
			addressTagLabel.Size = new Size(110, 19);
			addressTagLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//addressTextBox
			//
			addressTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			addressTextBox.Location = new Point(254, 68);
			addressTextBox.Name = "addressTextBox";
			addressTextBox.Size = new Size(330, 19);
			addressTextBox.TabIndex = 5;
			addressTextBox.TextChanged += ValueBox_TextChanged;
			//
			//phoneCheckBox
			//
			phoneCheckBox.AutoSize = true;
			phoneCheckBox.Location = new Point(12, 98);
			phoneCheckBox.Name = "phoneCheckBox";
			phoneCheckBox.Size = new Size(120, 16);
			phoneCheckBox.TabIndex = 6;
			phoneCheckBox.Text = "電話番号";
			phoneCheckBox.UseVisualStyleBackColor = true;
			//
			//phoneTagLabel
			//
			phoneTagLabel.BorderStyle = BorderStyle.Fixed3D;
			phoneTagLabel.Location = new Point(136, 96);
			phoneTagLabel.Name = "phoneTagLabel";
			phoneTagLabel.Size = new Size(110, 19);
			phoneTagLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//phoneTextBox
			//
			phoneTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			phoneTextBox.Location = new Point(254, 96);
			phoneTextBox.Name = "phoneTextBox";
			phoneTextBox.Size = new Size(330, 19);
			phoneTextBox.TabIndex = 7;
			phoneTextBox.TextChanged += ValueBox_TextChanged;
			//
			//mailCheckBox
			//
			mailCheckBox.AutoSize = true;
			mailCheckBox.Location = new Point(12, 126);
			mailCheckBox.Name = "mailCheckBox";
			mailCheckBox.Size = new Size(120, 16);
			mailCheckBox.TabIndex = 8;
			mailCheckBox.Text = "メールアドレス";
			mailCheckBox.UseVisualStyleBackColor = true;
			//
			//mailTagLabel
			//
			mailTagLabel.BorderStyle = BorderStyle.Fixed3D;
			mailTagLabel.Location = new Point(136, 124);
			mailTagLabel.Name = "mailTagLabel";
			mailTagLabel.Size = new Size(110, 19);
			mailTagLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//mailTextBox
			//
			mailTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			mailTextBox.Location = new Point(254, 124);
			mailTextBox.Name = "mailTextBox";
			mailTextBox.Size = new Size(330, 19);
			mailTextBox.TabIndex = 9;
			mailTextBox.TextChanged += ValueBox_TextChanged;
			//
			//custom1CheckBox
			//
			custom1CheckBox.AutoSize = true;
			custom1CheckBox.Location = new Point(12, 154);
			custom1CheckBox.Name = "custom1CheckBox";
			custom1CheckBox.Size = new Size(120, 16);
			custom1CheckBox.TabIndex = 10;
			custom1CheckBox.Text = "カスタム1";
			custom1CheckBox.UseVisualStyleBackColor = true;
			//
			//custom1TagLabel
			//
			custom1TagLabel.BorderStyle = BorderStyle.Fixed3D;
			custom1TagLabel.Location = new Point(136, 152);
			custom1TagLabel.Name = "custom1TagLabel";
			custom1TagLabel.Size = new Size(110, 19);
			custom1TagLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//custom1TextBox
			//
			custom1TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			custom1TextBox.Location = new Point(254, 152);
			custom1TextBox.Name = "custom1TextBox";
			custom1TextBox.Size = new Size(330, 19);
			custom1TextBox.TabIndex = 11;
			custom1TextBox.TextChanged += ValueBox_TextChanged;
			//
			//custom2CheckBox
			//
			custom2CheckBox.AutoSize = true;
			custom2CheckBox.Location = new Point(12, 182);
			custom2CheckBox.Name = "custom2CheckBox";
			custom2CheckBox.Size = new Size(120, 16);
			custom2CheckBox.TabIndex = 12;
			custom2CheckBox.Text = "カスタム2";
			custom2CheckBox.UseVisualStyleBackColor = true;
			//
			//custom2TagLabel
			//
			custom2TagLabel.BorderStyle = BorderStyle.Fixed3D;
			custom2TagLabel.Location = new Point(136, 180);
			custom2TagLabel.Name = "custom2TagLabel";
			custom2TagLabel.Size = new Size(110, 19);
			custom2TagLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//custom2TextBox
			//
			custom2TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			custom2TextBox.Location = new Point(254, 180);
			custom2TextBox.Name = "custom2TextBox";
			custom2TextBox.Size = new Size(330, 19);
			custom2TextBox.TabIndex = 13;
			custom2TextBox.TextChanged += ValueBox_TextChanged;
			//
			//custom3CheckBox
			//
			custom3CheckBox.AutoSize = true;
			custom3CheckBox.Location = new Point(12, 210);
			custom3CheckBox.Name = "custom3CheckBox";
			custom3CheckBox.Size = new Size(120, 16);
			custom3CheckBox.TabIndex = 14;
			custom3CheckBox.Text = "カスタム3";
			custom3CheckBox.UseVisualStyleBackColor = true;
			//
			//custom3TagLabel
			//
			custom3TagLabel.BorderStyle = BorderStyle.Fixed3D;
			custom3TagLabel.Location = new Point(136, 208);
			custom3TagLabel.Name = "custom3TagLabel";
			custom3TagLabel.Size = new Size(110, 19);
			custom3TagLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//custom3TextBox
			//
			custom3TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			custom3TextBox.Location = new Point(254, 208);
			custom3TextBox.Name = "custom3TextBox";
			custom3TextBox.Size = new Size(330, 19);
			custom3TextBox.TabIndex = 15;
			custom3TextBox.TextChanged += ValueBox_TextChanged;
			//
			//noteLabel
			//
			noteLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			noteLabel.AutoSize = true;
			noteLabel.Location = new Point(12, 248);
			noteLabel.Name = "noteLabel";
			noteLabel.Size = new Size(300, 12);
			noteLabel.Text = "※チェックした項目を取引情報に転送します。";
			//
			//transferButton
			//
			transferButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			transferButton.Font = new Font("MS UI Gothic", 9f, FontStyle.Bold, GraphicsUnit.Point, 128);
			transferButton.Location = new Point(398, 270);
			transferButton.Name = "transferButton";
			transferButton.Size = new Size(90, 28);
			transferButton.TabIndex = 16;
			transferButton.Text = "転送";
			transferButton.UseVisualStyleBackColor = true;
			transferButton.Click += TransferButton_Click;
			//
			//cancelButton
			//
			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelButton.Location = new Point(494, 270);
			cancelButton.Name = "copyAddressButton";
			cancelButton.Size = new Size(90, 28);
			cancelButton.TabIndex = 17;
			cancelButton.Text = "キャンセル";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += CancelButton_Click;
			//
			//AutoInputForm
			//
			AcceptButton = transferButton;
			AutoScaleMode = AutoScaleMode.Inherit;
			CancelButton = cancelButton;
			ClientSize = new Size(596, 310);
			Controls.Add(cancelButton);
			Controls.Add(transferButton);
			Controls.Add(noteLabel);
			Controls.Add(nameTextBox);
			Controls.Add(nameTagLabel);
			Controls.Add(nameCheckBox);
			Controls.Add(zipTextBox);
			Controls.Add(zipTagLabel);
			Controls.Add(zipCheckBox);
			Controls.Add(addressTextBox);
			Controls.Add(addressTagLabel);
			Controls.Add(addressCheckBox);
			Controls.Add(phoneTextBox);
			Controls.Add(phoneTagLabel);
			Controls.Add(phoneCheckBox);
			Controls.Add(mailTextBox);
			Controls.Add(mailTagLabel);
			Controls.Add(mailCheckBox);
			Controls.Add(custom1TextBox);
			Controls.Add(custom1TagLabel);
			Controls.Add(custom1CheckBox);
			Controls.Add(custom2TextBox);
			Controls.Add(custom2TagLabel);
			Controls.Add(custom2CheckBox);
			Controls.Add(custom3TextBox);
			Controls.Add(custom3TagLabel);
			Controls.Add(custom3CheckBox);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AutoInputForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "自動取込データの確認";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
