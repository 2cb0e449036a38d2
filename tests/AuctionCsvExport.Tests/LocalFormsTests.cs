/*
 * Drives the configuration, sales-report, auto-input and import dialogs of a main window built on
 * a temporary data folder. Each test opens its dialog by invoking the window's private handler
 * through reflection. A WinForms timer acts on the modal dialog, because ShowDialog keeps the test
 * thread inside its own message loop until the dialog closes. Once the dialog has closed, the
 * results are read back from the saved files, the config database or the main window's controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelvaTix.NaviBrowser.Data;
using WelvaTix.NaviBrowser.Tool;
using Xunit;

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// The local job of ConfigForm, SalesReportForm and AutoInputForm, each opened through the
	/// main window's own handler on a main window set up as OnFormLoad does, on a temporary data
	/// folder. Needs an X display (Xvfb) and Mono with MONO_IOMAP=all.
	/// </summary>
	public class LocalFormsTests : IDisposable
	{
		/// <summary>
		/// A new folder per test class instance; xUnit creates one instance per fact, so tests
		/// never share a folder.
		/// </summary>
		private readonly string dir;

		public LocalFormsTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "formtest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Collecting and waiting for finalizers first lets undisposed objects that hold files
			// in the folder release them before the recursive delete.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Directory.Delete(dir, true);
		}

		private static void Invoke(MainForm mainForm, string handler)
		{
			// Calls the handler as its event would, with a null sender. GetMethod throws
			// AmbiguousMatchException for an overloaded name, and a misspelt name ends in a
			// NullReferenceException.
			typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mainForm, new object[] { null, EventArgs.Empty });
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// Searches the whole control tree. Single throws unless exactly one control has the
			// name, so a renamed control fails at once.
			return (T)form.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Runs a main-window handler that shows a dialog, and acts on the dialog from a timer
		/// inside its modal loop. The act has to close the dialog.
		/// </summary>
		private static void RunDialog<T>(MainForm mainForm, string handler, Action<T> act) where T : Form
		{
			// An exception thrown inside Tick would surface inside the modal loop, so it is kept
			// here and rethrown after the handler returns.
			Exception failure = null;
			using (Timer timer = new Timer()) {
				timer.Interval = 100;
				timer.Tick += (sender, e) => {
					T form = Application.OpenForms.OfType<T>().FirstOrDefault();
					// The timer polls every 100 ms; ticks do nothing until the dialog exists and
					// is visible.
					if (form == null || !form.Visible) { return; }
					// Stopped before acting, so the act runs only once even if it pumps messages
					// itself.
					timer.Stop();
					try {
						act(form);
					} catch (Exception ex) {
						failure = ex;
					}
					// A failed act can leave the dialog open. Closing it here ends the modal loop,
					// so the handler call below can return.
					if (form.Visible) { form.Close(); }
				};
				timer.Start();
				// Blocks in the handler's ShowDialog until the dialog closes; the timer ticks from
				// inside that loop.
				Invoke(mainForm, handler);
			}
			// The act's exception becomes the inner exception, so its assert message is kept.
			if (failure != null) { throw new Exception("dialog act failed", failure); }
		}

		[Fact]
		public void ConfigFormSavesWhatTheNextStartReads()
		{
			MainForm mainForm = TestMainWindow.Create(dir, "seller_test");
			// Row 0 of the shipping methods loaded from config.db. The grid row is later found by
			// this name, not by its position.
			string shippingName = mainForm.ShippingMethods.Rows[0]["発送方法"].ToString();

			RunDialog<ConfigForm>(mainForm, "OnOptionsClick", form => {
				// One status per CRLF-separated line; the saved list holds one entry per line.
				Find<TextBox>(form, "statusTextBox").Text = "[1] 未連絡\r\n[2] 発送済み";
				Find<TextBox>(form, "customLabel1TextBox").Text = "仕入先";
				Find<TextBox>(form, "mailTagTextBox").Text = "メール：";
				Find<CheckBox>(form, "clipboardDialogCheckBox").Checked = false;
				Find<CheckBox>(form, "autoInputTransferCheckBox").Checked = true;
				Find<TextBox>(form, "yupackName1TextBox").Text = "山田商店";
				DataGridView grid = Find<DataGridView>(form, "shippingGrid");
				DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => shippingName.Equals(r.Cells["発送方法"].Value));
				row.Cells["基本送料"].Value = 777;
				Find<Button>(form, "okButton").PerformClick();
			});

			// Built with a backslash; MONO_IOMAP=all lets Mono resolve it on a system that
			// separates folders with '/'.
			Config next = Config.Load(dir + "\\" + MainForm.ConfigFileName);
			Assert.Equal(new[] { "[1] 未連絡", "[2] 発送済み" }, next.SellStatus);
			Assert.Equal("仕入先", next.CustomLabel[0]);
			Assert.Equal("メール：", next.AutoInputTag[4]);
			// The tag typed into the form lands at index 4, and the list still holds its 8
			// entries.
			Assert.Equal(8, next.AutoInputTag.Count);
			Assert.False(next.ClipboardDialog);
			Assert.True(next.AutoInputTransfer);
			Assert.Equal("山田商店", next.YupackName1);

			DataTable shipping = new DataTable();
			new ConfigDatabase(dir).LoadShippingAdapter(ref shipping);
			// The shipping charge is stored in config.db rather than in the config file. Its
			// column type is read back through Convert.ToInt64.
			Assert.Equal(777L, Convert.ToInt64(shipping.Select().First(r => r["発送方法"].ToString() == shippingName)["基本送料"]));

			// The open main window shows the new statuses and label at once, without a restart.
			Assert.Equal(new object[] { "[1] 未連絡", "[2] 発送済み" }, mainForm.StatusCombo.Items.Cast<object>().ToArray());
			Assert.Equal("仕入先", mainForm.Custom1Label.Text);
		}

		[Fact]
		public void SalesReportFormTotalsTheDatabase()
		{
			MainForm mainForm = TestMainWindow.Create(dir, "seller_test");
			// Three sold trades: two in May 2023 (1000 × 2 and 500 × 1) and one in January 2024
			// (3000 × 1).
			mainForm.Database.InsertItem(Item("a1", "buyer1", new DateTime(2023, 5, 10), 1000, 2), "", false);
			mainForm.Database.InsertItem(Item("a2", "buyer2", new DateTime(2023, 5, 20), 500, 1), "", false);
			mainForm.Database.InsertItem(Item("a3", "buyer1", new DateTime(2024, 1, 5), 3000, 1), "", false);

			// Filled inside the dialog's loop and checked once it has closed.
			string[][] yearly = null;
			string[][] monthly = null;
			RunDialog<SalesReportForm>(mainForm, "ShowSalesReport", form => {
				TabControl tabs = Find<TabControl>(form, "tabControl");
				yearly = Cells(Find<DataGridView>(form, "yearlyGrid"));
				// The monthly tab is selected before its grid is read.
				tabs.SelectedIndex = 1;
				monthly = Cells(Find<DataGridView>(form, "monthlyGrid"));
				form.Close();
			});

			// month, count, quantity, sales, cost, seller-paid shipping, 8.8% fee, profit
			Assert.Equal(2, yearly.Length);
			// Newest year first. For 2024: sales 3,000, fee 3000 × 0.088 = 264, profit 3000 − 0 −
			// 0 − 264 = 2,736.
			Assert.Equal(new[] { "2024年", "1", "1", "3,000", "0", "0", "264", "2,736" }, yearly[0].Take(8));
			// For 2023: 2 trades, 3 units, sales 1000 × 2 + 500 = 2,500, fee 2500 × 0.088 = 220,
			// profit 2,280.
			Assert.Equal(new[] { "2023年", "2", "3", "2,500", "0", "0", "220", "2,280" }, yearly[1].Take(8));
			Assert.Equal(2, monthly.Length);
			// Months also come newest first, zero-padded.
			Assert.Equal(new[] { "2024年01月", "1", "1", "3,000" }, monthly[0].Take(4));
			Assert.Equal(new[] { "2023年05月", "2", "3", "2,500" }, monthly[1].Take(4));
		}

		private static AuctionItem Item(string aid, string yid, DateTime endtime, double price, int quantity)
		{
			AuctionItem item = new AuctionItem(aid);
			item.UserId = yid;
			item.sold = 1;
			item.base_title = "商品 " + aid;
			item.base_price = price;
			item.base_quantity = quantity;
			item.endtime = endtime;
			item.rating = 10;
			return item;
		}

		private static string[][] Cells(DataGridView grid)
		{
			// FormattedValue is the text the grid shows, including the thousands separators that
			// the asserts expect.
			return grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => cell.FormattedValue.ToString()).ToArray()).ToArray();
		}

		[Fact]
		public void AutoInputFormTransfersTheChosenValues()
		{
			MainForm mainForm = TestMainWindow.Create(dir, "seller_test");
			// Values already in the window. The phone box keeps its value because its checkbox is
			// cleared below, and custom 3 keeps its value because its checkbox starts unchecked.
			mainForm.PhoneBox.Text = "03-1111-2222";
			mainForm.Custom3Box.Text = "前の値";
			TextBox message = (TextBox)typeof(MainForm).GetField("naviMessage", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm);
			// The auto-input form takes its values from the labelled lines of this message.
			message.Text = "よろしくお願いします。\r\n氏名：山田 太郎\r\n郵便番号：1234567\r\n住所：東京都千代田区1-2-3\r\n電話番号：09012345678\r\nメールアドレス：taro@example.com\r\nカスタム1：赤\r\n";

			// The handler shows the form without blocking, so the call returns and the form can be
			// found among the open forms.
			Invoke(mainForm, "OnAutoInputClick");
			AutoInputForm form = Application.OpenForms.OfType<AutoInputForm>().Single();
			Assert.False(Find<CheckBox>(form, "custom3CheckBox").Checked);
			Find<CheckBox>(form, "phoneCheckBox").Checked = false;
			Find<TextBox>(form, "custom2TextBox").Text = "L";
			// After the transfer, the zip 1234567 arrives as 123-4567, the unchecked fields keep
			// their old values, and the form hides.
			Find<Button>(form, "transferButton").PerformClick();

			Assert.Equal("山田 太郎", mainForm.NameBox.Text);
			Assert.Equal("123-4567", mainForm.ZipCodeBox.Text);
			Assert.Equal("taro@example.com", mainForm.MailBox.Text);
			Assert.Equal("赤", mainForm.Custom1Box.Text);
			Assert.Equal("L", mainForm.Custom2Box.Text);
			Assert.Equal("03-1111-2222", mainForm.PhoneBox.Text);
			Assert.Equal("前の値", mainForm.Custom3Box.Text);
			Assert.False(form.Visible);
		}

		[Fact]
		public void ImportOfAListFileThatIsNotXmlSaysSoAndOffersTheStepsAgain()
		{
			MainForm mainForm = TestMainWindow.Create(dir, "seller_test");
			string old = Path.Combine(dir, "seller_test");
			Directory.CreateDirectory(old);
			// Both list files stop after the root start tag, so reading either one as XML fails.
			File.WriteAllText(old + "\\closeitems.xml", "<AuctionList>");
			File.WriteAllText(old + "\\backupitems.xml", "<AuctionList>");
			List<string> messages = new List<string>();
			using (ImportForm form = new ImportForm(mainForm))
			using (Timer timer = new Timer())
			{
				// What step 2 leaves once the folder is chosen.
				Find<TextBox>(form, "oldDataFolder").Text = old;
				Button start = Find<Button>(form, "startImport");
				// Set by hand to the state the folder-choosing step would leave.
				start.Enabled = true;
				timer.Interval = 100;
				timer.Tick += (sender, e) => {
					// Answers each visible message box as it appears: first the confirmation, then
					// the failure report.
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == TestMainWindow.MessageBoxType && f.Visible);
					if (box == null) { return; }
					messages.Add(TestMainWindow.DialogText(box));
					// The confirmation is answered "Yes".
					box.DialogResult = DialogResult.Yes;
				};
				timer.Start();

				// Called directly. The message boxes it raises run their own loops, and the timer
				// answers them there.
				typeof(ImportForm).GetMethod("startImport_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { start, EventArgs.Empty });

				// Exactly two boxes. The start button is enabled again, so the steps can be
				// retried.
				Assert.Equal(2, messages.Count);
				Assert.StartsWith("リストファイルの読み込みに失敗しました。", messages[1]);
				Assert.True(start.Enabled);
			}
			mainForm.Dispose();
		}

		[Fact]
		public void ClosingTheImportFormAfterAnImportLeavesTheRestartToTheMainWindow()
		{
			MainForm mainForm = TestMainWindow.Create(dir, "seller_test");
			mainForm.Show();
			using (ImportForm form = new ImportForm(mainForm))
			{
				// What a finished import leaves.
				typeof(ImportForm).GetField("imported", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
				// Taken from the base Form type; invoking it on the dialog still reaches the
				// dialog's own override through virtual dispatch.
				MethodInfo closing = typeof(Form).GetMethod("OnFormClosing", BindingFlags.Instance | BindingFlags.NonPublic);

				// A restart while the dialog is still open would throw NotSupportedException here
				// (the test's domain has no entry assembly).
				closing.Invoke(form, new object[] { new FormClosingEventArgs(CloseReason.UserClosing, false) });
			}
			// The window was shown above, so it is disposed by hand once the dialog is gone.
			mainForm.Dispose();
		}
	}
}
