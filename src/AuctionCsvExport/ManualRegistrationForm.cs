/*
 * Collects auction records into a checkable list and inserts the checked ones into the owner
 * form's database. Records arrive by three routes: IDs typed into the text box, which are loaded
 * one detail page at a time in a small embedded WebBrowser; a web-service listing for the account,
 * fetched page by page with a WebClient; and a scan of closed-auction list pages, whose IDs not
 * yet in the database are offered for loading. Each route fills the shared itemsById dictionary,
 * and then StartItemLoad walks its keys through WebBrowserDocumentCompleted. That handler
 * dispatches on parseMode and reuses pageNum as both a page counter and a list index.
 * SetFormEnabled disables the controls while a load runs and enables them again when it ends or
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using WelvaTix.NaviBrowser.Data;
using App.Parsing;

namespace AuctionCsvExport
{
    public class ManualRegistrationForm : Form
    {
        /// <summary>
        /// Tells WebBrowserDocumentCompleted what kind of page the next completed navigation should
        /// hold; Idle makes that handler ignore the page.
        /// </summary>
        private enum ParseMode { Idle = 0, ClosedWithWinner = 1, Won = 2, AuctionDetail = 3 };
        /// <summary>
        /// The caller appends the account ID and "&amp;page=N" to this query string, so it must end
        /// with the sellerID parameter.
        /// </summary>
        private const string OpenAuctionsUrl = "https://auctions.yahooapis.jp/AuctionWebService/V2/sellingList?sort=bids&order=d&buynow=1&adf=1&sellerID=";
        private const string AppId = "YOUR_APP_ID";
        private MainForm mainForm = null;
        private WebClient webClient = null;
        private DownloadControlHost browserCtrl = null;
        /// <summary>
        /// Snapshot of itemsById keys in load order; it stays null until the first load, which is
        /// why ClearListButtonClick checks it before clearing.
        /// </summary>
        private List<string> auctionIds = null;
        /// <summary>
        /// Shared counter with three uses: the web-service page number (starts at 1), the
        /// closed-list page number (pre-incremented from 0, so the first page requested is 1), and
        /// the index into auctionIds during detail loading (starts at 0).
        /// </summary>
        private int pageNum = 1;
        private ParseMode parseMode = ParseMode.Idle;
        /// <summary>
        /// Working set keyed by auction ID; each load route clears it first, and the parsers add to
        /// it through ref parameters.
        /// </summary>
        private Dictionary<string, WelvaTix.NaviBrowser.Data.AuctionItem> itemsById = new Dictionary<string, WelvaTix.NaviBrowser.Data.AuctionItem>();

        private System.ComponentModel.IContainer components = null;
        private TextBox aidList;
        private ListView listView;
        private Label label1;
        private Button loadSellingItemButton;
        private Button loadItemButton;
        private Button saveItemButton;
        private Label label2;
        private Button clearItemButton;
        private WebBrowser webBrowser;
        private ColumnHeader aidColumnHeader;
        private ColumnHeader titleColumnHeader;
        private ColumnHeader partnerColumnHeader;
        private ColumnHeader ratingColumnHeader;
        private ColumnHeader priceColumnHeader;
        private ColumnHeader quantityColumnHeader;
        private ColumnHeader endTimeColumnHeader;
        private Button checkOmissionsButton;

        public ManualRegistrationForm(MainForm owner)
        {
            // ServicePointManager is process-wide, so this protocol choice also applies to every
            // other web request in the program.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            this.InitializeComponents();

            // A saved width of 0 means no bounds have been stored yet, so the designer size is
            // kept.
            if (Properties.AppSettings2.Default.ManualRegistrationFormSize.Width != 0)
            {
                this.Bounds = Properties.AppSettings2.Default.ManualRegistrationFormSize;
            }

            this.mainForm = owner;

            // In listing mode 0 the web-service search of open auctions is not offered.
            if (mainForm.ListingMode == 0)
            {
                loadSellingItemButton.Visible = false;
            }

            this.webClient = new WebClient();
            this.webClient.Encoding = Encoding.UTF8;
            // The completion handler is wired only here, so every DownloadStringAsync on this
            // client ends in OpenAuctionsPageLoadCompleted.
            this.webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(this.OpenAuctionsPageLoadCompleted);

        }

        /// <summary>
        /// リセットボタンがクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearListButtonClick(object sender, EventArgs e)
        {
            // Empties the working set, the ID snapshot and the displayed rows; the ID text box is
            // left as it is.
            this.itemsById.Clear();
            if (this.auctionIds != null)
            {
                this.auctionIds.Clear();
            }
            this.listView.Items.Clear();
        }

        /// <summary>
        /// 登録ボタンがクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveItemButtonClick(object sender, EventArgs e)
        {
            // Only checked rows are saved; every parsed row starts checked, so the user unchecks
            // the ones to leave out.
            if (listView.CheckedItems.Count == 0)
            {
                MessageBox.Show("登録するオークションを選択してください。", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            List<WelvaTix.NaviBrowser.Data.AuctionItem> itemList = new List<WelvaTix.NaviBrowser.Data.AuctionItem>();

            // Each row's Tag holds the AuctionItem it was built from, so the parsed object is
            // saved rather than the displayed text.
            foreach (ListViewItem lvi in this.listView.CheckedItems)
            {
                itemList.Add((WelvaTix.NaviBrowser.Data.AuctionItem)lvi.Tag);
            }

            // The default shipping cost and the auto-load flag come from the owner's config. When
            // the insert returns false the form stays open with the list unchanged.
            if (mainForm.Database.InsertItems(itemList, mainForm.AppConfig.ShippingDefaultCost, mainForm.AppConfig.AutoLoadShippingFree))
            {

                mainForm.RefreshAuctionGrid(true);

                MessageBox.Show("オークションの登録を完了しました。", "登録完了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                this.Close();
            }
        }


        /// <summary>
        /// 即決検索ボタンがクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadSellingItemButtonClick(object sender, EventArgs e)
        {
            // Controls stay disabled until OpenAuctionsPageLoadCompleted finishes the paging or
            // reports an error.
            this.SetFormEnabled(false);

            this.itemsById.Clear();
            // The web service is paged from 1; OpenAuctionsPageLoadCompleted pre-increments this
            // value for each further page.
            this.pageNum = 1;
                webClient.Headers.Add("User-Agent", "Yahoo AppID: " + AppId);
                // The database name is used as the seller ID, the same value
                // WebBrowserDocumentCompleted later looks for in each page body.
                webClient.DownloadStringAsync(new Uri(OpenAuctionsUrl + mainForm.Database.GetDatabaseName() + "&page=" + pageNum));
        }

        /// <summary>
        /// データ取得ボタンがクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadItemButtonClick(object sender, EventArgs e)
        {
            this.SetFormEnabled(false);
            this.itemsById.Clear();
            
            // A line is accepted only if, once trimmed, it is one digit or lowercase letter
            // followed by 7 to 10 digits. For example "b12345678" and "12345678" pass, while
            // "B12345678" and "1234567" do not. Repeated IDs are kept once, and blank or
            // whitespace-only lines fail the match.
            foreach (string line in this.aidList.Lines)
            {
                if (line != "" && Regex.IsMatch(line.Trim(), @"^[0-9a-z]\d{7,10}$", RegexOptions.Compiled) && !itemsById.ContainsKey(line.Trim()))
                {
                    this.itemsById.Add(line.Trim(), new WelvaTix.NaviBrowser.Data.AuctionItem(line.Trim()));
                }
            }

            // With no valid IDs, StartItemLoad shows an input error and enables the controls
            // again.
            this.StartItemLoad();
            

        }

        /// <summary>
        /// ブラウザのページ移動が完了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            string uri = e.Url.ToString();

            try
            {
                // The browser host is created on the first completed navigation, normally the
                // about: page from ManualRegistrationForm_Load. Its download flags are therefore
                // set before any auction page loads: no scripts, Java, ActiveX or frame downloads,
                // and silent mode.
                if (this.browserCtrl == null)
                {
                    this.browserCtrl = new DownloadControlHost(webBrowser);
                    this.browserCtrl.DlControl |= DLCTL.NO_FRAMEDOWNLOAD | DLCTL.NO_DLACTIVEXCTLS | DLCTL.NO_JAVA | DLCTL.NO_RUNACTIVEXCTLS | DLCTL.NO_SCRIPTS | DLCTL.SILENT | DLCTL.RESYNCHRONIZE;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ブラウザの初期化に失敗しました。\r\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // Being sent to the login domain means the session is not signed in, so the form
            // closes rather than parsing a login page.
            if (uri.Contains("login.yahoo.co.jp"))
            {
                MessageBox.Show("ヤフオク!にログインしていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // Only pages whose URL contains the auction domain are parsed; other completed
            // navigations, including the initial about: page, pass through without action.
            if (uri.Contains("auctions.yahoo.co.jp"))
            {
                // URLs that also contain these image or social hosts are ignored even though they
                // mention the auction domain.
                if (uri.Contains("i.yimg.jp") || uri.Contains("facebook.com"))
                {
                    return;
                }

                string html = webBrowser.Document.Body.InnerHtml;

                // This text appears in the body when the embedded browser could not reach the
                // site, so it is reported as a connection failure.
                if (html.Contains(">Web ページへのナビゲーションは取り消されました</"))
                {
                    MessageBox.Show("インターネットへの接続に失敗しました。\r\nセキュリティソフトのファイアウォールの設定を確認して下さい。", "通信エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }

                // The page must show the same account ID that the database is named after;
                // otherwise the data could belong to another login, and the form closes.
                if (!html.Contains(mainForm.Database.GetDatabaseName()))
                {
                    MessageBox.Show("ログイン中のIDをページ内に確認することができませんでした。", "ページ取得エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }

                try
                {
                    switch (this.parseMode)
                    {
                        // Closed list of sold auctions: while the parser returns true the next
                        // page is requested; when it returns false, the IDs gathered across all
                        // pages go to CheckOmissions.
                        case ParseMode.ClosedWithWinner:
                            
                            if (AuctionPageParser.ParseEndedAuctions(html, ref this.itemsById, ""))
                            {
                                webBrowser.Navigate(UrlBuilder.ClosedSoldUrl + (++this.pageNum));
                            }
                            else
                            {
                                this.CheckOmissions(this.itemsById.Keys.ToList());
                            }
                            break;

                        case ParseMode.Won:

                            // Same paging as above, but over the closed list of won auctions.
                            if (AuctionPageParser.ParseWonAuctions(html, ref this.itemsById, ""))
                            {
                                webBrowser.Navigate(UrlBuilder.ClosedWonUrl + (++this.pageNum));
                            }
                            else
                            {
                                this.CheckOmissions(this.itemsById.Keys.ToList());
                            }
                            break;

                        case ParseMode.AuctionDetail:

                            // pageNum is the index of the auction being loaded. A page whose URL
                            // does not contain that ID, or whose ID is no longer in itemsById,
                            // adds no row, but the index still advances below.
                            if (uri.Contains(this.auctionIds[this.pageNum]) && this.itemsById.ContainsKey(this.auctionIds[this.pageNum]))
                            {
                                // Strips attributes such as ` sizcache12="3"` and ` sizset="4"`
                                // from the markup, so the parsers see the page without them.
                                html = Regex.Replace(html, @"\ssizcache\d+=""?\d+""?", "", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
                                html = Regex.Replace(html, @"\ssizset=""?\d+""?", "", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

                                try
                                {
                                    // In listing mode 1 a detail page can yield several sold
                                    // items, each becoming its own row; otherwise the page yields
                                    // exactly one won item.
                                    if (mainForm.ListingMode == 1)
                                    {
                                        foreach (WelvaTix.NaviBrowser.Data.AuctionItem item in AuctionPageParser.ParseSoldItems(html, this.itemsById[this.auctionIds[this.pageNum]]))
                                        {
                                            // Flags the item as entered by hand before it is
                                            // stored in the row's Tag.
                                            item.manual = 1;

                                            // The column order matches the headers set up in
                                            // InitializeComponents. The price is formatted with a
                                            // thousands separator, so 12345 shows as "12,345 円".
                                            string[] row = { 
                                                                item.AuctionId,
                                                                item.base_title, 
                                                                item.UserId,
                                                                item.rating.ToString(),
                                                                item.base_price.ToString("#,0 円"),
                                                                item.base_quantity.ToString(),
                                                                item.endtime.ToString()
                                                            };
                                            var lvi = new ListViewItem(row);
                                            lvi.Tag = item;
                                            // New rows start checked, so SaveItemButtonClick saves
                                            // them unless the user unchecks them.
                                            lvi.Checked = true;
                                            this.listView.Items.Add(lvi);
                                        }
                                        
                                    }
                                    else
                                    {
                                        // The item from itemsById, created from the typed ID, is
                                        // passed in and returned filled from the page.
                                        WelvaTix.NaviBrowser.Data.AuctionItem item = AuctionPageParser.ParseWonItem(html, this.itemsById[this.auctionIds[this.pageNum]]);
                                        item.manual = 1;

                                        string[] row = { 
                                                                item.AuctionId,
                                                                item.base_title, 
                                                                item.UserId,
                                                                item.rating.ToString(),
                                                                item.base_price.ToString("#,0 円"),
                                                                item.base_quantity.ToString(),
                                                                item.endtime.ToString()
                                                            };
                                        var lvi = new ListViewItem(row);
                                        lvi.Tag = item;
                                        lvi.Checked = true;
                                        this.listView.Items.Add(lvi);

                                    }
                                        
                                }
                                catch
                                {
                                }
                            }


                            // Pre-increment, then move on while IDs remain. With 3 IDs, indexes 0,
                            // 1 and 2 are loaded; after index 2 pageNum becomes 3, 3 > 3 fails,
                            // and the controls are enabled again.
                            if (this.auctionIds.Count > ++this.pageNum)
                            {
                                webBrowser.Navigate(UrlBuilder.AuctionPageUrl(this.auctionIds[this.pageNum]));
                            }
                            else
                            {
                                this.SetFormEnabled(true);
                            }
                            break;
                    }

                }
                catch(Exception ex)
                {
                    // Any other parsing failure stops the chain of navigations, shows the
                    // exception dialog and gives the controls back to the user.
                    ExceptionForm form = new ExceptionForm(ex, "ページ解析中にエラーが発生しました（手動登録フォーム）");
                    form.ShowDialog();
                    form.Dispose();
                    this.SetFormEnabled(true);

                }
            }

        }



        /// <summary>
        /// スタート
        /// </summary>
        private void StartItemLoad()
        {
            // The key order of the dictionary at this moment fixes the order in which detail pages
            // are visited.
            this.auctionIds = this.itemsById.Keys.ToList();

            if (auctionIds.Count == 0)
            {
                MessageBox.Show("取得するオークションIDが指定されていません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.SetFormEnabled(true);
                return;
            }

            // pageNum now serves as the index into auctionIds, replacing any page count left over
            // from an earlier listing scan.
            this.pageNum = 0;
            
            this.parseMode = ParseMode.AuctionDetail;

            // Loading continues in WebBrowserDocumentCompleted, which navigates to each following
            // ID in turn.
            webBrowser.Navigate(UrlBuilder.AuctionPageUrl(this.auctionIds[this.pageNum]));
        }

        /// <summary>
        /// オークション一覧を検索した結果のダウンロードが完了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenAuctionsPageLoadCompleted(object sender, DownloadStringCompletedEventArgs e)
        {

            // A failed request ends the paging at once and keeps whatever items earlier pages
            // added to itemsById.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "通信エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.SetFormEnabled(true);

            }
            else
            {

                // While the parser returns true, the next page is requested with pageNum
                // pre-incremented, so after page 1 comes page=2.
                if (AuctionPageParser.ParseApiAuctions(e.Result, ref this.itemsById))
                {
                    webClient.Headers.Add("User-Agent", "Yahoo AppID: " + AppId);
                    webClient.DownloadStringAsync(new Uri(OpenAuctionsUrl + mainForm.Database.GetDatabaseName() + "&page=" + ++this.pageNum));
                }
                else
                {

                    // When paging ends, the collected IDs are loaded through the same detail-page
                    // chain that typed IDs use.
                    this.auctionIds = this.itemsById.Keys.ToList();

                    if (this.auctionIds.Count > 0)
                    {
                        this.StartItemLoad();
                    }
                    else
                    {
                        MessageBox.Show("落札者がいる開催中のオークションは見つかりませんでした。", "調査完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.SetFormEnabled(true);
                    }
                }
            }

        }


        private void KeyDownHandler(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponents, so Escape closes the form even while a
            // child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// 操作の可否を切り替える
        /// </summary>
        /// <param name="isEnabled"></param>
        private void SetFormEnabled(bool isEnabled)
        {
            // The list view and the browser are not toggled here, so rows stay checkable while a
            // load runs.
            this.loadItemButton.Enabled = isEnabled;
            this.saveItemButton.Enabled = isEnabled;
            this.loadSellingItemButton.Enabled = isEnabled;
            this.clearItemButton.Enabled = isEnabled;
            this.aidList.Enabled = isEnabled;
            this.checkOmissionsButton.Enabled = isEnabled;
        }

        /// <summary>
        /// Ctrl+Aで全選択のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects all text in the text box that raised the event.
            if (e.KeyCode == Keys.A && e.Control)
            {
                ((TextBox)sender).SelectAll();
            }
        }

        /// <summary>
        /// フォームが表示完了したイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManualRegistrationForm_Load(object sender, EventArgs e)
        {
            // Gives the browser a first completed navigation, during which
            // WebBrowserDocumentCompleted creates its download-control host.
            this.webBrowser.Navigate("about:blank()");        
        }

        /// <summary>
        /// フォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManualRegistrationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds are not saved for a minimized window.
            if (this.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            Properties.AppSettings2.Default.ManualRegistrationFormSize = this.Bounds;

            // For a maximized window the restore bounds are saved instead, so the next open uses
            // the normal size.
            if (this.WindowState != FormWindowState.Normal)
            {
                Properties.AppSettings2.Default.ManualRegistrationFormSize = this.RestoreBounds;
            }
        }

        /// <summary>
        /// 取得漏れをチェックするボタンがクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckOmissionsButtonClick(object sender, EventArgs e)
        {
            // Starts a fresh scan of the closed lists; which list is scanned depends on the
            // owner's listing mode.
            this.SetFormEnabled(false);
            this.itemsById.Clear();
            this.pageNum = 0;

            if (mainForm.ListingMode == 1)
            {
                this.parseMode = ParseMode.ClosedWithWinner;
                // Pre-increment from 0, so page 1 is requested first; WebBrowserDocumentCompleted
                // keeps paging from there.
                webBrowser.Navigate(UrlBuilder.ClosedSoldUrl + (++this.pageNum));
            }
            else
            {
                this.parseMode = ParseMode.Won;
                webBrowser.Navigate(UrlBuilder.ClosedWonUrl + (++this.pageNum));
            }   

        }


        /// <summary>
        /// 終了済みオークションから、データベースに存在しないオークションを導きだす
        /// </summary>
        /// <param name="listedIds"></param>
        private void CheckOmissions(List<String> listedIds)
        {
            List<string> missingIds = new List<string>(); 

            foreach (string aid in listedIds)
            {

                // An ID is counted as missing when the database holds no record for it. Each
                // missing ID is appended to the ID text box, so it can be loaded or edited later.
                if (mainForm.Database.CountItemsByItemId(aid) == 0)
                {
                    missingIds.Add(aid);
                    this.aidList.AppendText(aid + "\r\n");
                }
            }

            if (missingIds.Count > 0)
            {
                if (MessageBox.Show(
                                "取得漏れの可能性があるオークションが" + missingIds.Count.ToString() + "件見つかりました。\r\n" +
                                "※削除後マイオークションに残っている場合も含まれます。\r\n\r\n" +
                                "これらのオークションの詳細情報を取得しますか？", 
                                "データ取得の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Re-reads the whole ID text box, which includes any IDs typed there earlier,
                    // and starts detail loading. It returns early because that load sets parseMode
                    // and enables the controls when it finishes.
                    this.LoadItemButtonClick(null, null);
                    return;
                }
            }
            else
            {
                MessageBox.Show("取得漏れの可能性があるオークションは見つかりませんでした。", "調査完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Declining, or finding nothing, ends the scan: parseMode is reset so that later page
            // loads are ignored, and the controls are enabled again.
            this.parseMode = ParseMode.Idle;

            this.SetFormEnabled(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponents()
        {
            this.aidList = new TextBox();
            this.listView = new ListView();
            this.aidColumnHeader = new ColumnHeader();
            this.titleColumnHeader = new ColumnHeader();
            this.partnerColumnHeader = new ColumnHeader();
            this.ratingColumnHeader = new ColumnHeader();
            this.priceColumnHeader = new ColumnHeader();
            this.quantityColumnHeader = new ColumnHeader();
            this.endTimeColumnHeader = new ColumnHeader();
            this.label1 = new Label();
            this.loadSellingItemButton = new Button();
            this.loadItemButton = new Button();
            this.saveItemButton = new Button();
            this.label2 = new Label();
            this.clearItemButton = new Button();
            this.webBrowser = new WebBrowser();
            this.checkOmissionsButton = new Button();
            this.SuspendLayout();
            // 
            // aidList
            // 
            this.aidList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            // The ID box is anchored to the top, bottom and left, so it grows in height but not in
            // width when the form is resized.
            this.aidList.Location = new System.Drawing.Point(12, 46);
            this.aidList.Multiline = true;
            this.aidList.Name = "aidList";
            this.aidList.Size = new System.Drawing.Size(89, 305);
            this.aidList.TabIndex = 1;
            this.aidList.KeyDown += new KeyEventHandler(this.TextBoxKeyDown);
            // 
            // listView
            // 
            this.listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Check boxes mark the rows that SaveItemButtonClick will insert.
            this.listView.CheckBoxes = true;
            this.listView.Columns.AddRange(new ColumnHeader[] {
                this.aidColumnHeader,
                this.titleColumnHeader,
                this.partnerColumnHeader,
                this.ratingColumnHeader,
                this.priceColumnHeader,
                this.quantityColumnHeader,
                this.endTimeColumnHeader});
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.Location = new System.Drawing.Point(107, 46);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(858, 305);
            this.listView.TabIndex = 3;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            // 
            // aidColumnHeader
            // 
            this.aidColumnHeader.Text = "オークションID";
            this.aidColumnHeader.Width = 96;
            // 
            // titleColumnHeader
            // 
            this.titleColumnHeader.Text = "オークションタイトル";
            this.titleColumnHeader.Width = 364;
            // 
            // partnerColumnHeader
            // 
            this.partnerColumnHeader.Text = "取引相手";
            this.partnerColumnHeader.TextAlign = HorizontalAlignment.Center;
            this.partnerColumnHeader.Width = 105;
            // 
            // ratingColumnHeader
            // 
            this.ratingColumnHeader.Text = "評価";
            this.ratingColumnHeader.TextAlign = HorizontalAlignment.Center;
            this.ratingColumnHeader.Width = 38;
            // 
            // priceColumnHeader
            // 
            this.priceColumnHeader.Text = "落札価格";
            this.priceColumnHeader.TextAlign = HorizontalAlignment.Right;
            this.priceColumnHeader.Width = 68;
            // 
            // quantityColumnHeader
            // 
            this.quantityColumnHeader.Text = "数量";
            this.quantityColumnHeader.TextAlign = HorizontalAlignment.Center;
            this.quantityColumnHeader.Width = 37;
            // 
            // endTimeColumnHeader
            // 
            this.endTimeColumnHeader.Text = "終了日時（予定）";
            this.endTimeColumnHeader.Width = 127;
            // 
            // label1
            // 
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 25);
            this.label1.TabIndex = 2;
            this.label1.Text = "オークションID";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // loadSellingItemButton
            // 
            this.loadSellingItemButton.Location = new System.Drawing.Point(242, 14);
            this.loadSellingItemButton.Name = "loadSellingItemButton";
            this.loadSellingItemButton.Size = new System.Drawing.Size(199, 25);
            this.loadSellingItemButton.TabIndex = 0;
            this.loadSellingItemButton.Text = "開催中の即決商品をチェック";
            this.loadSellingItemButton.UseVisualStyleBackColor = true;
            this.loadSellingItemButton.Click += new EventHandler(this.LoadSellingItemButtonClick);
            // 
            // loadItemButton
            // 
            this.loadItemButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.loadItemButton.Location = new System.Drawing.Point(12, 358);
            this.loadItemButton.Name = "loadItemButton";
            this.loadItemButton.Size = new System.Drawing.Size(89, 25);
            this.loadItemButton.TabIndex = 2;
            this.loadItemButton.Text = "データ取得";
            this.loadItemButton.UseVisualStyleBackColor = true;
            this.loadItemButton.Click += new EventHandler(this.LoadItemButtonClick);
            // 
            // saveItemButton
            // 
            this.saveItemButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.saveItemButton.Location = new System.Drawing.Point(730, 358);
            this.saveItemButton.Name = "saveItemButton";
            this.saveItemButton.Size = new System.Drawing.Size(235, 25);
            this.saveItemButton.TabIndex = 4;
            this.saveItemButton.Text = "チェックしたオークションを取引中リストに登録";
            this.saveItemButton.UseVisualStyleBackColor = true;
            this.saveItemButton.Click += new EventHandler(this.SaveItemButtonClick);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(116, 366);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(495, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "オークションIDのテキストボックスに登録したいオークションのIDを入力して【データ取得】をクリックしてください。";
            // 
            // clearItemButton
            // 
            this.clearItemButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.clearItemButton.Location = new System.Drawing.Point(896, 12);
            this.clearItemButton.Name = "clearItemButton";
            this.clearItemButton.Size = new System.Drawing.Size(69, 25);
            this.clearItemButton.TabIndex = 5;
            this.clearItemButton.Text = "リセット";
            this.clearItemButton.UseVisualStyleBackColor = true;
            this.clearItemButton.Click += new EventHandler(this.ClearListButtonClick);
            // 
            // webBrowser
            // 
            this.webBrowser.Location = new System.Drawing.Point(20, 55);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            // Script error dialogs are suppressed so that page loads are not interrupted by
            // pop-ups.
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(33, 27);
            this.webBrowser.TabIndex = 6;
            this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.WebBrowserDocumentCompleted);
            // 
            // checkOmissionsButton
            // 
            this.checkOmissionsButton.Location = new System.Drawing.Point(107, 14);
            this.checkOmissionsButton.Name = "checkOmissionsButton";
            this.checkOmissionsButton.Size = new System.Drawing.Size(129, 25);
            this.checkOmissionsButton.TabIndex = 0;
            this.checkOmissionsButton.Text = "取得漏れをチェック";
            this.checkOmissionsButton.UseVisualStyleBackColor = true;
            this.checkOmissionsButton.Click += new EventHandler(this.CheckOmissionsButtonClick);
            // 
            // ManualRegistrationForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(977, 395);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.clearItemButton);
            this.Controls.Add(this.saveItemButton);
            this.Controls.Add(this.loadItemButton);
            this.Controls.Add(this.checkOmissionsButton);
            this.Controls.Add(this.loadSellingItemButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.aidList);
            // Added last, the browser sits at the back of the z-order, behind the ID text box.
            this.Controls.Add(this.webBrowser);
            // Lets the form's KeyDown handler see keys before the focused control does.
            this.KeyPreview = true;
            this.Name = "ManualRegistrationForm";
            this.Text = "オークション手動登録フォーム";
            this.FormClosing += new FormClosingEventHandler(this.ManualRegistrationForm_FormClosing);
            this.Load += new EventHandler(this.ManualRegistrationForm_Load);
            this.KeyDown += new KeyEventHandler(this.KeyDownHandler);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
