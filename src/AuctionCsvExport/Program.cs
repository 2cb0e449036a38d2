using System;
using System.Windows.Forms;

namespace AuctionCsvExport
{
	internal static class Program
	{
		/// <summary>
		/// Starts the seller edition, or the buyer edition when the first argument is MainForm.BidderArgument.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm((args.Length > 0 && args[0] == MainForm.BidderArgument) ? 0 : 1));
		}
	}
}
