using System;
using WelvaTix.NaviBrowser.Tool;

namespace AuctionCsvExport
{
	public partial class MainForm
	{
		/// <summary>
		/// Opens the import dialog modally, passing this window, and disposes it on return.
		/// </summary>
		private void OnImportClick(object sender, EventArgs e)
		{
			ImportForm importForm = new ImportForm(this);
			importForm.ShowDialog();
			importForm.Dispose();
		}
	}
}
