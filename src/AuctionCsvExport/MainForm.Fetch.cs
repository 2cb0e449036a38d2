/*
 * Runs the main window's hidden-browser state machine. Loading the form prepares the data folders,
 * configuration and master tables, restores the layout and navigates with fetchStep set to login.
 * Each top-level DocumentCompleted then branches on fetchStep. Login opens the database for the
 * login ID. The won and sold lists page through closed auctions into itemsByKey, then
 * NavigateAuctionPages visits each unstored auction, collects itemRecords and inserts them at the
 * end. tradeMessages visits each record's contact page and stores new messages. The fields
 * pageIndex, pendingUrls, itemsByKey, itemRecords and auctionRecords carry progress from one page
 * load to the next, and EndFetch closes a successful run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using App.Parsing;
using Properties;
using WelvaTix.NaviBrowser.Data;

namespace AuctionCsvExport
{
	public partial class MainForm
	{
		/// <summary>
		/// 取引メッセージの件名。SendForm/MultiSendForm の件名リストになり、index + 1 が取引ナビの
		/// 件名ラジオボタンの値として送られる。各件名は DataFolder\template\ の下のフォルダ名でもある。
		/// </summary>
		private static readonly string[] MessageSubjects = new string[] { "取引について", "支払いについて", "発送について", "受け取りについて", "その他" };

		/// <summary>
		/// フォームの読み込み。設定とマスタを読み込み、ログイン中のIDの確認を始める。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFormLoad(object sender, EventArgs e)
		{
			// A caller may choose the folder before the form loads; otherwise it is "data" beside
			// the executable. backup\ must exist before SalesDatabase upgrades an old database.
			if (DataFolder == "")
			{
				DataFolder = Path.Combine(Application.StartupPath, "data");
			}
			Directory.CreateDirectory(DataFolder);
			// DataFolder comes from the block above, so these paths are relative to the folder
			// chosen or defaulted there.
			Directory.CreateDirectory(DataFolder + "\\backup");
			Directory.CreateDirectory(DataFolder + "\\template");

			AppConfig = Config.Load(DataFolder + "\\" + ConfigFileName);

			// 発送方法・支払方法マスタ
			ConfigDb = new ConfigDatabase(DataFolder);
			// The loaders receive the method tables by ref and return their adapters.
			ShippingAdapter = ConfigDb.LoadShippingAdapter(ref ShippingMethods);
			PaymentAdapter = ConfigDb.LoadPaymentAdapter(ref PaymentMethodsTable);
			ShippingCombo.ValueMember = "ID";
			ShippingCombo.DisplayMember = "発送方法";
			PaymentCombo.ValueMember = "ID";
			PaymentCombo.DisplayMember = "支払方法";
			// With -1 neither combo shows a selection until a row is chosen.
			ShippingCombo.SelectedIndex = -1;
			PaymentCombo.SelectedIndex = -1;

			StatusCombo.Items.AddRange(AppConfig.SellStatus.ToArray());
			Custom1Label.Text = AppConfig.CustomLabel[0];
			Custom2Label.Text = AppConfig.CustomLabel[1];
			Custom3Label.Text = AppConfig.CustomLabel[2];
			MessageSubjectList = MessageSubjects;

			RestoreLayout();

			ConfigureBrowserEmulation();
			isChangingStatus = false;

			// ログインIDの確認
			fetchStep = FetchStep.login;
			// The page that this loads arrives at OnPageDocumentCompleted in the login step, which
			// reads the login ID from it.
			Browser.Navigate(UrlBuilder.UserStatusUrl);
		}

		/// <summary>
		/// 前回終了時のウィンドウとレイアウトを復元する（SaveSettingsOnClose の逆）
		/// </summary>
		private void RestoreLayout()
		{
			// A saved width of 0 is taken as nothing saved, so the designer size stays; the same
			// test guards each panel below.
			if (AppSettings2.Default.MainFormSize.Width != 0)
			{
				Bounds = AppSettings2.Default.MainFormSize;
			}
			WindowState = AppSettings2.Default.MainFormState;
			if (AppSettings2.Default.AuctionListPanelSize.Width != 0)
			{
				AuctionListPanel.Size = AppSettings2.Default.AuctionListPanelSize;
			}
			if (AppSettings2.Default.MessageListPanelSize.Width != 0)
			{
				MessageListPanel.Size = AppSettings2.Default.MessageListPanelSize;
			}
			if (AppSettings2.Default.MessagePanelSize.Width != 0)
			{
				MessagePanel.Size = AppSettings2.Default.MessagePanelSize;
			}
			if (AppSettings2.Default.InputPanelSize.Width != 0)
			{
				InputPanel.Size = AppSettings2.Default.InputPanelSize;
			}
			RestoreColumnWidths(AuctionGrid, AppSettings2.Default.CurrentGridColumnsSize);
			RestoreColumnWidths(NewMessageGrid, AppSettings2.Default.NewMessageGridColumnsSize);
			RestoreColumnWidths(SentMessageGrid, AppSettings2.Default.SentMessageGridColumnsSize);
			RestoreColumnWidths(CompletedGrid, AppSettings2.Default.CompleteGridColumnsSize);
		}

		/// <summary>
		/// カンマ区切りの列幅を先頭の列から復元する
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="sizes"></param>
		private static void RestoreColumnWidths(DataGridView grid, string sizes)
		{
			// An empty string means no widths were saved.
			if (sizes == "")
			{
				return;
			}
			string[] widths = sizes.Split(',');
			// Widths map to columns by position: "80,120" on a four-column grid sets the first
			// two, and "80,120,60,40,30" ignores the fifth. Each entry must parse as an int.
			for (int i = 0; i < Math.Min(widths.Length, grid.Columns.Count); ++i)
			{
				grid.Columns[i].Width = int.Parse(widths[i]);
			}
		}

		/// <summary>
		/// 前回終了時の並び順を復元する。列は最初の読み込みで作られるので、一覧を読み込んだ後に呼ぶ。
		/// </summary>
		private void RestoreSortOrders()
		{
			try
			{
				// The four assignments share one try, so a failure at one table also leaves the
				// tables after it in their default order.
				CurrentItemsTable.DefaultView.Sort = AppSettings2.Default.SortCurrentItem;
				CompletedItemsTable.DefaultView.Sort = AppSettings2.Default.SortCompletedItem;
				NewMessagesTable.DefaultView.Sort = AppSettings2.Default.SortNewMessage;
				SentMessagesTable.DefaultView.Sort = AppSettings2.Default.SortSentMessage;
			}
			catch (Exception)
			{
				// A saved sort naming a column that no longer exists leaves the default order.
			}
		}

		/// <summary>
		/// ブラウザのページ移動が完了
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPageDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Frames raise their own DocumentCompleted; only the page itself is handled.
			if (e.Url != Browser.Url)
			{
				return;
			}

			string uri = e.Url.ToString();

			// The download-control host cannot attach where the browser has no ActiveX instance
			// (Mono); pages are then read with the browser's defaults.
			if (host == null)
			{
				try
				{
					host = new DownloadControlHost(Browser);
					// The flags are ORed onto the current ones and apply to pages loaded after
					// this point.
					host.DlControl |= DLCTL.NO_FRAMEDOWNLOAD | DLCTL.NO_DLACTIVEXCTLS | DLCTL.NO_JAVA | DLCTL.NO_RUNACTIVEXCTLS | DLCTL.NO_SCRIPTS | DLCTL.SILENT | DLCTL.RESYNCHRONIZE;
				}
				catch (Exception)
				{
				}
			}

			// These steps return before the login-page check, so a page that arrives after a
			// cancel never brings the browser forward.
			switch (fetchStep)
			{
				case FetchStep.none:
				case FetchStep.cancel:
					// 更新していない、またはキャンセル後に届いたページ
					return;

				case FetchStep.logout:
					// ログアウト完了：データベースを閉じてログインからやり直す
					Database = null;
					SetControlsEnabled(false);
					progressStatusLabel.Text = "ログインIDの確認中";
					fetchStep = FetchStep.login;
					Browser.BringToFront();
					Browser.Navigate(UrlBuilder.LoginUrl);
					return;
			}

			// Any step can land here. Resetting to login means the first page after the user logs
			// in goes through the login case, which returns to the user-status page and opens the
			// database.
			if (uri.Contains("login.yahoo.co.jp"))
			{
				// ログインページはブラウザを表示してログインしてもらい、ログイン後にIDの確認からやり直す
				fetchStep = FetchStep.login;
				progressStatusLabel.Text = "ヤフオク!にログインしてください";
				Browser.BringToFront();
				return;
			}

			string html = Browser.Document.Body.InnerHtml;

			// The browser's own cancelled-navigation page is treated as a connection failure, and
			// the run ends.
			if (html.Contains(">Web ページへのナビゲーションは取り消されました</"))
			{
				fetchStep = FetchStep.none;
				progressBar.Value = 0;
				progressStatusLabel.Text = "通信エラー";
				MessageBox.Show("インターネットへの接続に失敗しました。\r\nセキュリティソフトのファイアウォールの設定を確認して下さい。", "通信エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (Database != null)
				{
					SetControlsEnabled(true);
				}
				return;
			}

			try
			{
				switch (fetchStep)
				{
					case FetchStep.login:

						// After a login the site may show another page. Navigating back keeps the
						// step at login, so the next completion is handled here again.
						if (!uri.StartsWith(UrlBuilder.UserStatusUrl))
						{
							// ログイン後に表示されたページからマイ・オークションへ戻る
							Browser.Navigate(UrlBuilder.UserStatusUrl);
							break;
						}
						OpenDatabase(AuctionPageParser.ParseLoginId(html));
						break;

					case FetchStep.wonList:
					case FetchStep.soldList:

						if (!IsOwnPage(html))
						{
							break;
						}
						// Paging stops at the first auction already stored (storedAuctionIds) or at a
						// page with fewer than 50 rows.
						if (fetchStep == FetchStep.soldList ? AuctionPageParser.ParseEndedAuctions(html, ref itemsByKey, storedAuctionIds) : AuctionPageParser.ParseWonAuctions(html, ref itemsByKey, storedAuctionIds))
						{
							// pageIndex is incremented before use, so each request asks for the
							// next page number of the same list.
							Browser.Navigate((fetchStep == FetchStep.soldList ? UrlBuilder.ClosedSoldUrl : UrlBuilder.ClosedWonUrl) + (++pageIndex).ToString());
						}
						else
						{
							NavigateAuctionPages();
						}
						break;

					case FetchStep.auctionPages:

						if (!IsOwnPage(html))
						{
							break;
						}
						// The auction ID is the last path segment of the requested URL, for
						// example "123" from ".../x/123".
						string aid = pendingUrls[pageIndex].Substring(pendingUrls[pageIndex].LastIndexOf('/') + 1);
						// A redirect to a URL without the ID, or an ID no longer in itemsByKey, is
						// skipped, but progress still advances.
						if (uri.Contains(aid) && itemsByKey.ContainsKey(aid))
						{
							// Attributes named sizcacheN and sizset with numeric values are
							// stripped, for example ` sizcache12="3"`, before the item parsers
							// run.
							html = Regex.Replace(html, @"\ssizcache\d+=""?\d+""?", "", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
							html = Regex.Replace(html, @"\ssizset=""?\d+""?", "", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

							// A page that no longer exists (null) adds nothing.
							if (ListingMode == 1)
							{
								List<AuctionItem> items = AuctionPageParser.ParseSoldItems(html, itemsByKey[aid]);
								if (items != null)
								{
									itemRecords.AddRange(items);
								}
							}
							else
							{
								AuctionItem item = AuctionPageParser.ParseWonItem(html, itemsByKey[aid]);
								if (item != null)
								{
									itemRecords.Add(item);
								}
							}
						}

						// The bar counts finished pages: after the first page (pageIndex 0) it
						// reads 1 of pendingUrls.Count.
						progressBar.Value = pageIndex + 1;
						if (++pageIndex < pendingUrls.Count)
						{
							progressStatusLabel.Text = "オークション情報取得中（" + (pageIndex + 1).ToString() + "/" + pendingUrls.Count.ToString() + "）";
							Browser.Navigate(pendingUrls[pageIndex]);
						}
						else
						{
							// Records are inserted in one call only after the last page, so a run
							// that ends early through an error or a failed ID check stores none of
							// them.
							Database.InsertItems(itemRecords, AppConfig.ShippingDefaultCost, AppConfig.AutoLoadShippingFree);
							RefreshAuctionGrid(true);
							EndAuctionList();
						}
						break;

					case FetchStep.tradeMessages:

						// Here pageIndex indexes auctionRecords rather than pendingUrls.
						ItemSummary record = auctionRecords[pageIndex];
						// Messages already stored are skipped, so only new ones are added.
						List<MailMessage> messages = AuctionPageParser.ParseTradeLog(html, record, Database.GetDatabaseName(), Database.CountMessages(record));
						if (messages.Count > 0)
						{
							Database.InsertMessages(messages);
							// The running total appears in the final status text.
							newMessageCount += messages.Count;
						}
						// 落札分は出品者の連絡先を登録する（新しい取引ナビのみ）
						if (ListingMode == 0 && record.easynavi == 2 && Database.GetCustomer(record.UserId) == null)
						{
							Database.InsertCustomer(AuctionPageParser.ParseSellerProfile(html, record.UserId));
						}

						progressBar.Value = pageIndex + 1;
						if (++pageIndex < auctionRecords.Count)
						{
							progressStatusLabel.Text = "取引ナビのメッセージ取得中（" + (pageIndex + 1).ToString() + "/" + auctionRecords.Count.ToString() + "）";
							Browser.Navigate(UrlBuilder.ContactUrl(auctionRecords[pageIndex], Database.GetDatabaseName()));
						}
						else
						{
							EndFetch("取引ナビの更新完了（新着" + newMessageCount.ToString() + "件）");
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// Any exception while parsing or storing ends the run at the page where it
				// happened. Rows already inserted stay inserted.
				fetchStep = FetchStep.none;
				progressBar.Value = 0;
				progressStatusLabel.Text = "";
				ExceptionForm form = new ExceptionForm(ex, "ページ解析中にエラーが発生しました");
				form.ShowDialog();
				form.Dispose();
				if (Database != null)
				{
					SetControlsEnabled(true);
				}
			}
		}

		/// <summary>
		/// ログイン中のIDのデータベースを開いて一覧を表示する
		/// </summary>
		/// <param name="id"></param>
		private void OpenDatabase(string id)
		{
			// naviMessage is brought in front of the browser that was shown for login.
			naviMessage.BringToFront();
			// Each login ID gets its own database under DataFolder, so switching IDs switches
			// data.
			Database = new SalesDatabase(DataFolder, id);
			RefreshAuctionGrid(true);
			RefreshNewMessageGrid();
			RefreshSentMessageGrid();
			RefreshCompleteGrid();
			RestoreSortOrders();
			fetchStep = FetchStep.none;
			// Controls are enabled only once a database exists, since the grids and handlers read
			// from it.
			SetControlsEnabled(true);
			progressStatusLabel.Text = "ログインID：" + id;
		}

		/// <summary>
		/// ページにログイン中のIDがあるかを確かめる。無い場合は更新を中止する。
		/// </summary>
		/// <param name="html"></param>
		/// <returns></returns>
		private bool IsOwnPage(string html)
		{
			// The page passes if it contains the open database's name, which is the login ID text,
			// anywhere.
			if (html.Contains(Database.GetDatabaseName()))
			{
				return true;
			}
			fetchStep = FetchStep.none;
			progressBar.Value = 0;
			progressStatusLabel.Text = "";
			MessageBox.Show("ログイン中のIDをページ内に確認することができませんでした。", "ページ取得エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			SetControlsEnabled(true);
			return false;
		}

		/// <summary>
		/// オークション一覧で見つけた未登録のオークションのページ取得を始める
		/// </summary>
		private void NavigateAuctionPages()
		{
			// Only auctions with no stored item are fetched. When every one is already stored, the
			// list phase ends without navigating.
			pendingUrls = new List<string>();
			foreach (string aid in itemsByKey.Keys)
			{
				if (Database.CountItemsByItemId(aid) == 0)
				{
					pendingUrls.Add(UrlBuilder.AuctionPageUrl(aid));
				}
			}
			pageIndex = 0;
			itemRecords.Clear();
			if (pendingUrls.Count == 0)
			{
				EndAuctionList();
				return;
			}
			fetchStep = FetchStep.auctionPages;
			progressBar.Value = 0;
			// Maximum matches the page count, so the last page fills the bar.
			progressBar.Maximum = pendingUrls.Count;
			progressStatusLabel.Text = "オークション情報取得中（1/" + pendingUrls.Count.ToString() + "）";
			Browser.Navigate(pendingUrls[pageIndex]);
		}

		/// <summary>
		/// オークション一覧の更新後、全更新ではメッセージの取得に進む
		/// </summary>
		private void EndAuctionList()
		{
			// When messages follow the list, EndFetch is left to the last message page if
			// FetchCurrentMessages started a fetch. Otherwise the run ends here.
			if (fetchMessagesAfterList)
			{
				FetchCurrentMessages(int.MaxValue);
				if (fetchStep == FetchStep.tradeMessages)
				{
					return;
				}
			}
			EndFetch("オークションの更新完了");
		}

		/// <summary>
		/// 更新を終えて一覧と表示中の取引を読み込み直す
		/// </summary>
		/// <param name="message"></param>
		private void EndFetch(string message)
		{
			fetchStep = FetchStep.none;
			progressStatusLabel.Text = message;
			RefreshAuctionGrid(true);
			RefreshNewMessageGrid();
			RefreshSentMessageGrid();
			RefreshCompleteGrid();
			// OrderInfo, when set, is the trade on display, which is reloaded so it shows the
			// newly stored data.
			if (OrderInfo != null)
			{
				ShowTradeDetail(OrderInfo.AuctionId, OrderInfo.UserId, OrderInfo.title);
			}
			SetControlsEnabled(true);
		}
	}
}
