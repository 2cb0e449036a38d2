/*
 * Builds the auction site's page addresses: constants for the list, billing, payment, rating,
 * profile, login and logout pages, and methods that join an auction ID or user ID to a base
 * address. The list constants ending in "apg=" are left open, so a caller completes them with the
 * value it wants. The two share methods use the static flag together: only the first share address
 * built in the process is wrapped in RedirectUrl, and every later one from either method is
 * returned bare. ContactUrl picks one of four contact addresses from an item's fields.
 */
using System;
using WelvaTix.NaviBrowser.Data;

namespace App.Parsing
{
    public static class UrlBuilder
    {
        //落札システム
        public const string OpenSellingUrl = "https://auctions.yahoo.co.jp/openuser/jp/show/mystatus?alocale=0jp&select=selling&s1=bids&o1=a&apg=";
        public const string OpenBiddingUrl = "https://auctions.yahoo.co.jp/openuser/jp/show/mystatus?select=bidding&apg=";
        public const string ClosedSoldUrl = "https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=closed&hasWinner=1&apg=";
        public const string ClosedWonUrl = "https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=won&apg=";

        //ウォッチ
        public const string WatchlistUrl = "https://auctions.yahoo.co.jp/openwatchlist/jp/show/mystatus?select=watchlist&watchclosed=0";

        //未落札システム
        public const string ClosedUnsoldUrl = "https://auctions.yahoo.co.jp/closeduser/jp/show/mystatus?select=closed&hasWinner=0";

        //ビリング
        public const string BillingDetailsUrl = "https://auctions.yahoo.co.jp/billing/c/details";

        //かんたん決済ページ
        public const string WalletReceiveUrl = "https://receive.wallet.yahoo.co.jp/list";

        //入金詳細
        public const string PaymentDetailsUrl = "https://details.payment.yahoo.co.jp/PaymentDetailList";

        //評価詳細
        public const string RatingUrl = "https://auctions.yahoo.co.jp/jp/show/rating?userID=";

        //出品者Top
        public const string SellerUrl = "https://auctions.yahoo.co.jp/seller/";

        //プロフィールページ
        public const string UserStatusUrl = "https://auctions.yahoo.co.jp/user/jp/show/mystatus";



        //ログイン
        public const string LoginUrl = "https://login.yahoo.co.jp/config/login?auth_lv=pw&.lg=jp&.intl=jp&.src=auc&.done=https%3A%2F%2Fauctions.yahoo.co.jp%2F";
        //ログアウト
        public const string LogoutUrl = "https://login.yahoo.co.jp/config/login?.lg=jp&.intl=jp&logout=1&.src=auc&.done=https%3A%2F%2Fauctions.yahoo.co.jp%2F";



        /// <summary>
        /// Prefix for the one wrapped share address; the target address is appended escaped.
        /// </summary>
        private const string RedirectUrl = "http://link.redirect.example/yahoo/?code=1002&link=";

        /// <summary>
        /// Shared by AuctionPageShareUrl and RatingPageShareUrl and never reset here, so at most
        /// one share address per run is wrapped, from whichever method runs first.
        /// </summary>
        static bool redirected = false;

        public static string AuctionPageUrl( string auctionId )
        {
            return "https://page.auctions.yahoo.co.jp/jp/auction/" + auctionId;
        }

        public static string AuctionPageShareUrl( string auctionId )
        {
            string url = "https://page.auctions.yahoo.co.jp/jp/auction/" + auctionId;
            if ( redirected ) return url;
            redirected = true;
            // For ID "x1" the first call returns RedirectUrl followed by
            // "https%3A%2F%2Fpage.auctions.yahoo.co.jp%2Fjp%2Fauction%2Fx1", because
            // EscapeDataString escapes ':' and '/'.
            return RedirectUrl + Uri.EscapeDataString( url );
        }

        public static string RatingPageShareUrl( string userId )
        {
            string url = RatingUrl + userId;
            // Returns bare when AuctionPageShareUrl has already set the flag.
            if ( redirected ) return url;
            redirected = true;
            return RedirectUrl + Uri.EscapeDataString( url );
        }

        /// <summary>
        /// targetId fills "t" and auctionId fills "aID"; both are appended unescaped.
        /// </summary>
        public static string FeedbackUrl( string auctionId, string targetId )
        {
            return "https://auctions.yahoo.co.jp/jp/show/leavefeedback?t=" + targetId + "&aID=" + auctionId + "&nr=1";
        }

        public static string ResubmitUrl( string auctionId )
        {
            return "https://auctions.yahoo.co.jp/sell/jp/show/resubmit?aID=" + auctionId;
        }

        /// <summary>
        /// For easynavi 2, sold 1, AuctionId "a1", myId "me" and UserId "u", this returns
        /// ".../seller/top?aid=a1&amp;syid=me&amp;bid=u". When sold is not 1, the roles swap:
        /// item.UserId goes in syid and myId in bid.
        /// </summary>
        public static string ContactUrl( WelvaTix.NaviBrowser.Data.ItemSummary item, string myId )
        {
            if ( item.easynavi == 2 )
            {
                if ( item.sold == 1 )
                {
                    return
                        "https://contact.auctions.yahoo.co.jp/seller/top?aid="
                        + item.AuctionId
                        + "&syid=" + myId + "&bid=" + item.UserId;
                }
                return
                    "https://contact.auctions.yahoo.co.jp/buyer/top?aid="
                    + item.AuctionId
                    + "&syid=" + item.UserId + "&bid=" + myId;
            }

            // Any easynavi value other than 2 uses the plain "/top" path, with the same role swap
            // on sold.
            if ( item.sold == 1 )
            {
                return
                    "https://contact.auctions.yahoo.co.jp/top?aid="
                    + item.AuctionId
                    + "&syid=" + myId + "&bid=" + item.UserId;
            }
            return
                "https://contact.auctions.yahoo.co.jp/top?aid=" + item.AuctionId + "&syid=" + item.UserId + "&bid=" + myId;
        }
    }
}
