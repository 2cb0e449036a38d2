namespace AuctionCsvExport
{
	/// <summary>
	/// State of MainForm's hidden browser (the field fetchStep): which page it is waiting for.
	/// </summary>
	internal enum FetchStep
	{
		none,
		login,
		wonList,
		soldList,
		tradeMessages,
		auctionPages,
		cancel,
		logout
	}
}
