using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using WelvaTix.NaviBrowser.Data;

namespace AuctionCsvExport.Tests
{
	/// <summary>
	/// The main window as OnFormLoad prepares it, on a data folder the test chose, without the
	/// login on the site that OnFormLoad starts.
	/// </summary>
	internal static class TestMainWindow
	{
		/// <summary>
		/// Options, shipping and payment methods (with the combos' members), statuses and the
		/// user's sales database in dir. The Load handler is removed, so Show() starts no login.
		/// </summary>
		public static MainForm Create(string dir, string userId)
		{
			MainForm form = new MainForm(1);
			form.DataFolder = dir;
			form.AppConfig = Config.Load(dir + "\\" + MainForm.ConfigFileName);
			form.ConfigDb = new ConfigDatabase(dir);
			DataTable shipping = form.ShippingMethods;
			DataTable payment = form.PaymentMethodsTable;
			form.ShippingAdapter = form.ConfigDb.LoadShippingAdapter(ref shipping);
			form.PaymentAdapter = form.ConfigDb.LoadPaymentAdapter(ref payment);
			ComboBox shippingCombo = (ComboBox)typeof(MainForm).GetField("ShippingCombo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
			ComboBox paymentCombo = (ComboBox)typeof(MainForm).GetField("PaymentCombo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
			shippingCombo.ValueMember = "ID";
			shippingCombo.DisplayMember = "発送方法";
			paymentCombo.ValueMember = "ID";
			paymentCombo.DisplayMember = "支払方法";
			shippingCombo.SelectedIndex = -1;
			paymentCombo.SelectedIndex = -1;
			form.StatusCombo.Items.AddRange(form.AppConfig.SellStatus.ToArray());
			form.Database = new SalesDatabase(dir, userId);
			typeof(Form).GetEvent("Load").RemoveEventHandler(form, Delegate.CreateDelegate(typeof(EventHandler), form, "OnFormLoad"));
			return form;
		}

		/// <summary>
		/// Browsers use the engine stand-in, and pages go to a local address (the site stand-in's
		/// when one runs there), never to the real site, unless the environment names them.
		/// </summary>
		public static void UseLocalSite()
		{
			if (Environment.GetEnvironmentVariable("MONO_BROWSER_ENGINE") == null)
			{
				// Mono reads it each time a WebBrowser is created.
				Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
			}
			if (Environment.GetEnvironmentVariable("AUCTION_SITE_URL") == null)
			{
				// The engine reads it for each page.
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				Environment.SetEnvironmentVariable("AUCTION_SITE_URL", "http://127.0.0.1:" + port);
			}
		}

		/// <summary>The type of Mono's message box window.</summary>
		public static readonly Type MessageBoxType = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");

		/// <summary>The text that a message box or the error window shows.</summary>
		public static string DialogText(Form box)
		{
			return box is ExceptionForm ? string.Concat(box.Controls.Cast<Control>().Select(c => c.Text + "\n")) : (string)MessageBoxType.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
		}
	}
}
