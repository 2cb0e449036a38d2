/*
 * Shows an error dialog with a heading from the caller and the full exception text, stack trace
 * included, in a read-only box that the user can select and copy from.
 */
namespace AuctionCsvExport
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Error dialog: the caller's message as the heading and the exception's text in a copyable box.
    /// </summary>
    public class ExceptionForm : Form
    {
        private IContainer components;
        private Label messageLabel;
        private TextBox detailTextBox;
        private Button closeButton;

        public ExceptionForm(Exception exception, string message)
        {
            this.InitializeComponent();
            this.messageLabel.Text = message;
            // Line endings become CRLF for the multiline box: "a\r\nb\nc" first becomes "a\nb\nc"
            // and then "a\r\nb\r\nc", with no doubled CR.
            this.detailTextBox.Text = exception.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.messageLabel = new Label();
            this.detailTextBox = new TextBox();
            this.closeButton = new Button();
            base.SuspendLayout();
            this.messageLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            this.messageLabel.Location = new Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(460, 36);
            this.messageLabel.TabIndex = 0;
            this.detailTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            this.detailTextBox.Location = new Point(12, 51);
            this.detailTextBox.Multiline = true;
            this.detailTextBox.Name = "detailTextBox";
            this.detailTextBox.ReadOnly = true;
            this.detailTextBox.ScrollBars = ScrollBars.Both;
            this.detailTextBox.Size = new Size(460, 250);
            this.detailTextBox.TabIndex = 1;
            this.detailTextBox.WordWrap = false;
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.OK;
            this.closeButton.Location = new Point(397, 310);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(75, 25);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "閉じる";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            base.AcceptButton = this.closeButton;
            base.CancelButton = this.closeButton;
            base.AutoScaleMode = AutoScaleMode.Inherit;
            base.ClientSize = new Size(484, 347);
            base.Controls.Add(this.closeButton);
            base.Controls.Add(this.detailTextBox);
            base.Controls.Add(this.messageLabel);
            base.MinimizeBox = false;
            base.MinimumSize = new Size(300, 200);
            base.Name = "ExceptionForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "エラー";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
