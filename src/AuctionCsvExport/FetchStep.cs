namespace AuctionCsvExport
{
	/// <summary>
	/// State of MainForm's hidden browser (the field fetchStep): which page it is waiting for.
	/// </summary>
	internal enum FetchStep
	{
		none,
		login,
		wait1,
		wait2,
		wait3,
		wait4,
		cancel,
		logout
	}
}
