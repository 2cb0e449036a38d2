/*
 * Shows a rating web page in an embedded browser and fills its "rating" and "rate" fields from a
 * chosen rating level and a text template file. Choosing a level lists the .txt files under
 * DataFolder\template\<level name>\. Choosing a template reads that file and writes both fields
 * into the page, and each completed page load fills them again. The submit button posts the page's
 * first form, and a later page showing a fixed completion message can close the form, either
 * directly or after asking. Window bounds are restored from and saved to AppSettings2.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Formatting;
using Properties;

namespace AuctionCsvExport;

public class RatingForm : Form
{
    private MainForm mainForm;
    private System.ComponentModel.IContainer components = null;
    private WebBrowser webBrowser;
    private ComboBox ratingValueComboBox;
    private ComboBox ratingFileComboBox;
    private Button submitButton;

    public RatingForm(MainForm manager, string url)
    {
        this.InitializeComponent();

        // A zero width means no bounds have been saved yet, so the designer size is kept.
        if (AppSettings2.Default.RatingFormSize.Width != 0)
        {
            this.Bounds = AppSettings2.Default.RatingFormSize;
        }

        mainForm = manager;
        webBrowser.Navigate(url);
    }

    private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        if (webBrowser.DocumentTitle != "")
        {
            this.Text = webBrowser.DocumentTitle;
        }

        webBrowser.Document.Window.ScrollTo(new Point(0, 130));
        
        // Both fields present marks the input page; otherwise the page is checked as a possible
        // result page after submitting.
        if (webBrowser.Document.GetElementById("rating") != null && webBrowser.Document.GetElementById("rate") != null)
        {
            // ratingLevels is indexed by the level combo position, so its order must match the
            // five items added in InitializeComponent.
            webBrowser.Document.GetElementById("rating").SetAttribute("value", mainForm.ratingLevels[ratingValueComboBox.SelectedIndex]);

            if (ratingFileComboBox.SelectedIndex >= 0)
            {
                if (File.Exists(mainForm.DataFolder + @"\template\" + ratingValueComboBox.SelectedItem!.ToString() + @"\" + ratingFileComboBox.SelectedItem!.ToString() + ".txt"))
                {
                    string comment = JapaneseText.DecodeBytes(File.ReadAllBytes(mainForm.DataFolder + @"\template\" + ratingValueComboBox.SelectedItem!.ToString() + @"\" + ratingFileComboBox.SelectedItem!.ToString() + ".txt")).Trim();
                    // A leading byte order mark left by decoding is stripped so it is not written
                    // into the page field.
                    if (comment.Length > 0 && comment[0] == '\uFEFF')
                    {
                        comment = comment.Remove(0, 1);
                    }
                    webBrowser.Document.GetElementById("rate").SetAttribute("value", comment);
                }
            }
        }
        else
        {
            // SentRatingClosing takes precedence; the Yes/No dialog is shown only when closing
            // without asking is off.
            if (mainForm.AppConfig.SentRatingClosing && webBrowser.Document.Body.InnerText.Contains("自動的に、評価一覧ページに移動します。"))
            {
                this.Close();
            }
            else if (mainForm.AppConfig.SentRatingDialog && webBrowser.Document.Body.InnerText.Contains("自動的に、評価一覧ページに移動します。"))
            {
                if (MessageBox.Show("評価を投稿しました。\r\nこのフォームを閉じますか？\r\n\r\nこのメッセージはオプション設定で非表示にできます。", "評価の投稿完了", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.Close();
                }
            }
        }
    }

    private void RatingForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            this.Close();
        }
    }

    private void RatingForm_Load(object sender, EventArgs e)
    {
        // Setting index 0 raises SelectedIndexChanged, which loads the template list for the first
        // level.
        ratingValueComboBox.SelectedIndex = 0;
    }

    private void ratingValueComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ratingValueComboBox.SelectedIndex == -1)
        {
            return;
        }
        try
        {
            ratingFileComboBox.Items.Clear();
            // Example: the level "良い" gives DataFolder\template\良い\.
            string templateFolder = mainForm.DataFolder + "\\template\\" + ratingValueComboBox.SelectedItem!.ToString() + "\\";
            if (Directory.Exists(templateFolder))
            {
                string[] fileNames = Directory.GetFiles(templateFolder, "*.txt");
                if (fileNames.Length >= 1)
                {
                    foreach (var fileName in fileNames)
                    {
                        string name = Path.GetFileName(fileName);
                        // Drops the four-character ".txt" extension; the handlers append ".txt"
                        // again to rebuild the full path.
                        ratingFileComboBox.Items.Add(name.Remove(name.Length - 4));
                    }
                    // Selecting the first file raises ratingFileComboBox_SelectedIndexChanged,
                    // which fills the page right away; with no files the cleared list stays empty
                    // and nothing is selected.
                    ratingFileComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                // A missing level folder is created, and the template list stays empty.
                Directory.CreateDirectory(templateFolder);
            }
        }
        catch
        {
            MessageBox.Show("評価テンプレートフォルダの読み込み時にエラーが発生しました。");
        }
    }

    private void ratingFileComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ratingFileComboBox.SelectedIndex == -1)
        {
            return;
        }
        string comment;
        try
        {
            comment = JapaneseText.DecodeBytes(File.ReadAllBytes(mainForm.DataFolder + @"\template\" + ratingValueComboBox.SelectedItem!.ToString() + @"\" + ratingFileComboBox.SelectedItem!.ToString() + ".txt")).Trim();
            if (comment.Length > 0 && comment[0] == '\uFEFF')
            {
                comment = comment.Remove(0, 1);
            }
        }
        catch
        {
            MessageBox.Show("テンプレートファイルの読み込みに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        try
        {
            // Errors while writing into the page, such as when no document has loaded yet, are
            // silently ignored.
            if (webBrowser.Document.GetElementById("rating") != null && webBrowser.Document.GetElementById("rate") != null)
            {
                webBrowser.Document.GetElementById("rating").SetAttribute("value", mainForm.ratingLevels[ratingValueComboBox.SelectedIndex]);
                webBrowser.Document.GetElementById("rate").SetAttribute("value", comment);
            }
        }
        catch
        {
        }
    }

    private void submitButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Relies on the rating fields being in the page's first form.
            webBrowser.Document.Forms[0].InvokeMember("submit");
        }
        catch
        {
            MessageBox.Show("評価の投稿に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    private void RatingForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Bounds are not saved while minimized, so the previously saved value stays.
        if (this.WindowState == FormWindowState.Minimized)
        {
            return;
        }

        AppSettings2.Default.RatingFormSize = this.Bounds;
        if (this.WindowState != FormWindowState.Normal)
        {
            // When maximized, RestoreBounds gives the normal-size rectangle, so the next open does
            // not start at maximized dimensions.
            AppSettings2.Default.RatingFormSize = this.RestoreBounds;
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

    /// <summary>
    /// KeyPreview lets the form's KeyDown handler see Escape even while a child control has focus.
    /// </summary>
    private void InitializeComponent()
    {
        ratingValueComboBox = new ComboBox();
        ratingFileComboBox = new ComboBox();
        submitButton = new Button();
        webBrowser = new WebBrowser();
        this.SuspendLayout();
        
        ratingValueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        ratingValueComboBox.FormattingEnabled = true;
        ratingValueComboBox.Items.AddRange(new object[] { "非常に良い", "良い", "どちらでもない", "悪い", "非常に悪い" });
        ratingValueComboBox.Location = new Point(12, 12);
        ratingValueComboBox.Name = "ratingValue";
        ratingValueComboBox.Size = new Size(121, 20);
        ratingValueComboBox.TabIndex = 1;
        ratingValueComboBox.SelectedIndexChanged += new EventHandler(this.ratingValueComboBox_SelectedIndexChanged);
        
        ratingFileComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        ratingFileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        ratingFileComboBox.FormattingEnabled = true;
        ratingFileComboBox.Location = new Point(139, 13);
        ratingFileComboBox.Name = "ratingFile";
        ratingFileComboBox.Size = new Size(543, 20);
        ratingFileComboBox.TabIndex = 2;
        ratingFileComboBox.SelectedIndexChanged += new EventHandler(this.ratingFileComboBox_SelectedIndexChanged);
        
        submitButton.Location = new Point(688, 12);
        submitButton.Name = "submitButton";
        submitButton.Size = new Size(84, 22);
        submitButton.TabIndex = 0;
        submitButton.Text = "評価を投稿";
        submitButton.UseVisualStyleBackColor = true;
        submitButton.Click += new EventHandler(this.submitButton_Click);
        
        webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        webBrowser.Location = new Point(0, 40);
        webBrowser.MinimumSize = new Size(20, 20);
        webBrowser.Name = "webBrowser1";
        webBrowser.ScriptErrorsSuppressed = true;
        webBrowser.Size = new Size(784, 522);
        webBrowser.TabIndex = 3;
        webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
        
        this.AutoScaleMode = AutoScaleMode.Inherit;
        this.ClientSize = new Size(784, 562);
        this.Controls.Add(submitButton);
        this.Controls.Add(ratingFileComboBox);
        this.Controls.Add(ratingValueComboBox);
        this.Controls.Add(webBrowser);
        this.KeyPreview = true;
        this.Name = "RatingForm";
        this.Text = "評価投稿フォーム";
        this.FormClosing += new FormClosingEventHandler(this.RatingForm_FormClosing);
        this.Load += new EventHandler(this.RatingForm_Load);
        this.KeyDown += new KeyEventHandler(this.RatingForm_KeyDown);
        this.ResumeLayout(false);
    }
}
