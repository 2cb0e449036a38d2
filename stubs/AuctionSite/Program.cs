// Stands in for the auction site (with its sign-in service) and the Click Post site, for local runs and tests only.
// Usage: mono AuctionSite.exe PORT SEED.xml  (serves http://127.0.0.1:PORT/HOST/PATH for https://HOST/PATH until stopped)
using System;
using System.Threading;

namespace AuctionSite
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length != 2 || !int.TryParse(args[0], out int port)) {
				Console.Error.WriteLine("usage: AuctionSite.exe PORT SEED.xml");
				return 2;
			}
			var server = new AuctionSiteServer();
			server.Start(port, args[1]);
			Console.WriteLine("Auction site stand-in on " + server.BaseUrl + " (seed " + args[1] + ", signed in: " + (server.Data.SignedIn == "" ? "nobody" : server.Data.SignedIn) + ")");
			// Runs until the process is stopped (Ctrl+C or kill); it reads no input, so it can run in the background.
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
