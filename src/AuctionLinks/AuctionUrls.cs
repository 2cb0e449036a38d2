/*
 * Builds the addresses the program opens on the auction site. Fixed list, account and login pages
 * are constants, and per-item pages are made by appending an auction ID or user ID to a fixed
 * prefix. BuildAuctionPageLink and BuildRatingLink share one static flag, so only the first link
 * either one produces in the process is wrapped in the referral prefix, and every later link is
 * the bare page address. BuildContactUrl picks one of four trade pages from the item's easynavi
 * and sold fields.
 */
using System;
using WelvaTix.NaviBrowser.Data;

namespace AuctionLinks
{
	public static class AuctionUrls
	{
		/// <summary>
		/// Addresses ending in an open apg= parameter need the caller to append its value; the
		/// watchlist and closed-without-winner addresses end without one.
		/// </summary>
		public const string SellingListUrl = "https://auctions.yahoo.co.jp/openuser/jp/show/mystatus?alocale=0jp&select=selling&s1=bids&o1=a&apg=";

		public const string BiddingListUrl = "https://auctions.yahoo.co.jp/openuser/jp/show/mystatus?select=bidding&apg=";

		public const string ClosedWithWinnerUrl = "https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=closed&hasWinner=1&apg=";

		public const string WonListUrl = "https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=won&apg=";

		public const string WatchlistUrl = "https://auctions.yahoo.co.jp/openwatchlist/jp/show/mystatus?select=watchlist&watchclosed=0";

		public const string ClosedWithoutWinnerUrl = "https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=closed&hasWinner=0";

		public const string BillingDetailsUrl = "https://auctions.yahoo.co.jp/billing/c/details";

		public const string WalletListUrl = "https://receive.wallet.yahoo.co.jp/list";

		public const string PaymentDetailsUrl = "https://details.payment.yahoo.co.jp/PaymentDetailList";

		/// <summary>
		/// Ends with userID=, so BuildRatingLink appends the user ID directly after it.
		/// </summary>
		public const string RatingUrl = "https://auctions.yahoo.co.jp/jp/show/rating?userID=";

		public const string SellerUrl = "https://auctions.yahoo.co.jp/seller/";

		public const string MyStatusUrl = "https://auctions.yahoo.co.jp/user/jp/show/mystatus";

		public const string LoginUrl = "https://login.yahoo.co.jp/config/login?auth_lv=pw&.lg=jp&.intl=jp&.src=auc&.done=https%3A%2F%2Fauctions.yahoo.co.jp%2F";

		public const string LogoutUrl = "https://login.yahoo.co.jp/config/login?.lg=jp&.intl=jp&logout=1&.src=auc&.done=https%3A%2F%2Fauctions.yahoo.co.jp%2F";

		private const string ReferralLinkPrefix = "http://link.referral.example/yahoo/?code=1002&link=";

		/// <summary>
		/// Shared by both link builders. It is private and nothing in this class clears it, so once
		/// either builder has run it stays true for the life of the process.
		/// </summary>
		private static bool referralLinkUsed;

		public static string BuildAuctionPageUrl(string auctionId)
		{
			// The ID is concatenated as is, without escaping.
			return "https://page.auctions.yahoo.co.jp/jp/auction/" + auctionId;
		}

		public static string BuildAuctionPageLink(string auctionId)
		{
			string url = "https://page.auctions.yahoo.co.jp/jp/auction/" + auctionId;
			if (referralLinkUsed)
			{
				return url;
			}
			referralLinkUsed = true;
			// For a first call with an ID x1, the whole page address is escaped (':' becomes %3A
			// and '/' becomes %2F) and put after the prefix. A second call with the same ID
			// returns the plain page address.
			return ReferralLinkPrefix + Uri.EscapeDataString(url);
		}

		public static string BuildRatingLink(string userId)
		{
			string url = RatingUrl + userId;
			if (referralLinkUsed)
			{
				return url;
			}
			referralLinkUsed = true;
			return ReferralLinkPrefix + Uri.EscapeDataString(url);
		}

		public static string BuildFeedbackUrl(string auctionId, string targetId)
		{
			// The query order differs from the argument order: targetId goes into t and auctionId
			// into aID.
			return "https://auctions.yahoo.co.jp/jp/show/leavefeedback?t=" + targetId + "&aID=" + auctionId + "&nr=1";
		}

		public static string BuildResubmitUrl(string auctionId)
		{
			return "https://auctions.yahoo.co.jp/sell/jp/show/resubmit?aID=" + auctionId;
		}

		/// <summary>
		/// sold == 1 means myId is the seller (syid) and the target's UserId is the buyer (bid).
		/// Otherwise the roles are swapped.
		/// </summary>
		public static string BuildContactUrl(ItemSummary target, string myId)
		{
			// easynavi 2 selects the separate seller/ or buyer/ paths. Any other value uses the
			// shared top path, with the same syid/bid assignment.
			if (target.easynavi == 2)
			{
				if (target.sold == 1)
				{
					return "https://contact.auctions.yahoo.co.jp/seller/top?aid=" + target.AuctionId + "&syid=" + myId + "&bid=" + target.UserId;
				}
				return "https://contact.auctions.yahoo.co.jp/buyer/top?aid=" + target.AuctionId + "&syid=" + target.UserId + "&bid=" + myId;
			}
			if (target.sold == 1)
			{
				return "https://contact.auctions.yahoo.co.jp/top?aid=" + target.AuctionId + "&syid=" + myId + "&bid=" + target.UserId;
			}
			return "https://contact.auctions.yahoo.co.jp/top?aid=" + target.AuctionId + "&syid=" + target.UserId + "&bid=" + myId;
		}
	}
}
