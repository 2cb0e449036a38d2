using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace AuctionCsvExport
{
	public partial class MainForm
	{
		/// <summary>Command-line arguments that start the buyer or the seller edition.</summary>
		internal const string BidderArgument = "/bidder";

		internal const string SellerArgument = "/seller";

		/// <summary>The Config file in DataFolder: OnFormLoad loads it, ConfigForm saves it.</summary>
		internal const string ConfigFileName = "config.xml";

		private void LaunchBidderApp(object sender, EventArgs e)
		{
			Process.Start(Application.ExecutablePath, BidderArgument);
		}

		private void LaunchSellerApp(object sender, EventArgs e)
		{
			Process.Start(Application.ExecutablePath, SellerArgument);
		}
	}
}
