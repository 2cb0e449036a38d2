/*
 * Turns pages and XML fetched from the auction site into the program's own objects, using regular
 * expressions only. The list parsers add auction IDs to a caller-owned dictionary and return true
 * when a page was full, so the caller fetches the next page. The item parsers fill in fields on
 * the AuctionItem they are given and return null for pages that are gone or whose bids were
 * removed. ParseTradeLog merges status entries and trade messages into one date-ordered list,
 * whose bodies come from payment and shipping details. Most parsers throw, with the whole page
 * source in the message, when an expected part is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelvaTix.NaviBrowser.Data;

namespace App.Parsing
{
    /// <summary>
    /// Stateless: every method works only on its arguments, so calls can be made in any order and
    /// from any thread.
    /// </summary>
    public static class AuctionPageParser
    {
        /// <summary>
        /// 終了したオークションのスクレイピング
        /// </summary>
        /// <param name="html">終了したオークションのhtml</param>
        /// <param name="result">終了した自動入札オークションのリストに加える</param>
        /// <param name="aids">既に追加されているオークションIDに含まれている場合は終了ページスキャン終了とする</param>
        /// <returns>次のページをスキャンする必要がある場合（１ページ分が50件以上）は true、それ以外は false</returns>
        public static bool ParseEndedAuctions(string html, ref Dictionary<string, AuctionItem> result, string aids = "")
        {
            // An empty list page, or a page number past the last one, ends the scan without
            // touching result.
            if (html.Contains(">終了したオークションはありません。<") || html.Contains(">一致するページはありませんでした。<")) return false;

            // Only the text between the LISTING comment markers is searched, so links elsewhere on
            // the page are never read as rows; a page without the markers is an error.
            var list = Regex.Match(html, @"<!--\s*.*?LISTING\s*-->(?<LIST>.+?)<!--\s*/.*?LISTING\s*-->", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!list.Success)
            {
                throw new Exception("終了したオークションリストの解析に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            html = list.Groups["LIST"].Value;
            // One match per table row. The ID is one character from 1-9 or a-z followed by digits,
            // taken from the item link.
            var matches = Regex.Matches(html, @"<TR.+?>.+?<A.+?href=""https://page(?<SERVER_ID>\d*)\.auctions.yahoo.co.jp/jp/auction/(?<AID>[1-9a-z]\d+)"".*?>(?<TITLE>.+?)</A>.*?</TD>\s*<TD.+?><B>(?<PRICE>[0-9,]+).+?<TD.+?>(?<ENDTIME>.+?)</TD>\s*<TD.+?>(?<WINNER>.+?)</TD>\s*<TD.+?>(?<MESSAGE>.+?)</TD>.+?</TR>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            foreach (Match match in matches)
            {
                // This is a substring test on the aids string, so any ID that appears anywhere in
                // it stops the scan at once. Rows added before that point stay in result, and
                // false is returned.
                if (aids.Contains(match.Groups["AID"].Value)) return false;
                // An ID already in result is skipped, so scanning the same page twice adds nothing
                // new.
                if (!result.ContainsKey(match.Groups["AID"].Value))
                {
                    result.Add(match.Groups["AID"].Value, new AuctionItem(match.Groups["AID"].Value));
                }
            }
            // A page holds at most 50 rows, so 50 matches means the next page may have more; 49 or
            // fewer means this was the last page.
            return matches.Count >= 50;
        }

        /// <summary>
        /// 落札したオークションのスクレイピング
        /// </summary>
        /// <param name="html">落札したオークションのhtml</param>
        /// <param name="result">落札した自動入札オークションのリストに加える</param>
        /// <param name="aids">既に追加されているオークションIDに含まれている場合は終了ページスキャン終了とする</param>
        /// <returns>次のページをスキャンする必要がある場合（１ページ分が50件以上）は true、それ以外は false</returns>
        public static bool ParseWonAuctions(string html, ref Dictionary<string, AuctionItem> result, string aids = "")
        {
            // Same flow as ParseEndedAuctions, for the won list: the empty-list text ends the scan
            // with false.
            if (html.Contains(">落札したオークションはありません。<") || html.Contains(">一致するページはありませんでした。<")) return false;

            // Here at least one whitespace character must come between LISTING and the closing
            // "-->".
            var list = Regex.Match(html, @"<!--\s*.*?LISTING\s+-->(?<LIST>.+?)<!--\s*/.*?LISTING\s*-->", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!list.Success)
            {
                throw new Exception("落札したオークションリストの解析に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            html = list.Groups["LIST"].Value;
            // The column after the end time is captured as SELLER instead of WINNER. Only AID is
            // used to fill result.
            var matches = Regex.Matches(html, @"<TR.+?>.+?<A.+?href=""https://page(?<SERVER_ID>\d*)\.auctions.yahoo.co.jp/jp/auction/(?<AID>[1-9a-z]\d+)"".*?>(?<TITLE>.+?)</A>.*?</TD>\s*<TD.+?><B>(?<PRICE>[0-9,]+).+?<TD.+?>(?<ENDTIME>.+?)</TD>\s*<TD.+?>(?<SELLER>.+?)</TD>\s*<TD.+?>(?<MESSAGE>.+?)</TD>.*?</TR>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            foreach (Match match in matches)
            {
                // As in the ended list, a substring hit in aids stops paging and leaves earlier
                // rows in result.
                if (aids.Contains(match.Groups["AID"].Value)) return false;
                if (!result.ContainsKey(match.Groups["AID"].Value))
                {
                    result.Add(match.Groups["AID"].Value, new AuctionItem(match.Groups["AID"].Value));
                }
            }
            // true when the page was full (50 or more rows), so the caller should request the next
            // page.
            return matches.Count >= 50;
        }

        /// <summary>
        /// Reads the API's XML response with a regex, not an XML parser, and adds items that have
        /// at least one bid.
        /// </summary>
        public static bool ParseApiAuctions(string xml, ref Dictionary<string, AuctionItem> result)
        {
            // A response with zero results returns false and adds nothing.
            if (xml.Contains("totalResultsReturned=\"0\"")) return false;

            // Each Item must contain AuctionID before Bids for the match to succeed; an item
            // without a numeric Bids value is not matched.
            var matches = Regex.Matches(xml, @"<Item>.*?<AuctionID>(?<AID>.+?)</AuctionID>.*?<Bids>(?<BIDS>\d+)</Bids>.*?</Item>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            foreach (Match match in matches)
            {
                // The first item with zero bids stops the loop and returns false; items before it
                // remain added. For example, bids 3, 1, 0, 5 adds the first two only.
                if (match.Groups["BIDS"].Value == "0") return false;
                if (!result.ContainsKey(match.Groups["AID"].Value))
                {
                    result.Add(match.Groups["AID"].Value, new AuctionItem(match.Groups["AID"].Value));
                }
            }
            // As with the HTML lists, 50 or more items means a full page and another request.
            return matches.Count >= 50;
        }

        /// <summary>
        /// 落札された商品一覧を解釈する
        /// </summary>
        /// <param name="html"></param>
        /// <param name="auction"></param>
        /// <returns></returns>
        public static List<AuctionItem> ParseSoldItems(string html, AuctionItem auction)
        {
            // null, not an exception, tells the caller the item page no longer exists.
            if (html.Contains("指定されたドキュメントは存在しません。"))
            {
                return null;
            }

            var items = new List<AuctionItem>();
            // This congratulation text is the only check that the page belongs to a seller whose
            // item sold; any other page throws.
            if (!html.Contains(">おめでとうございます!! あなたの商品が落札されました。<"))
            {
                throw new Exception("落札された商品ページの解析（メッセージ）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            // endtime, productName and the flags below are read from the whole page before it is
            // narrowed to the buyer table.
            var match = Regex.Match(html, @"""endtime"":\s*""(?<ENDTIME>.+?)""", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new Exception("落札された商品ページの解析（終了日時）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            // The passed-in auction is changed here. Its endtime, title, shipfree and easynavi are
            // then copied into every returned item.
            auction.endtime = DateTime.Parse(match.Groups["ENDTIME"].Value);
            match = Regex.Match(html, @"""productName"":\s*""(?<TITLE>.+?)""", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new Exception("落札された商品ページの解析（タイトル）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合はお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            // The product name is embedded page data, so HTML entities in it are decoded.
            auction.base_title = UnescapeHtml(match.Groups["TITLE"].Value);

            // shipfree is 1 when the page says the seller pays shipping, otherwise 0.
            match = Regex.Match(html, @">送料負担：出品者", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            auction.shipfree = match.Success ? 1 : 0;

            match = Regex.Match(html, @"https://contact.auctions.yahoo.co.jp/seller/", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            // easynavi is 2 when a link to the seller-side contact path is present, otherwise 0.
            auction.easynavi = match.Success ? 2 : 0;

            // Narrowing to the first PartnerTable keeps the row regex from matching rows in other
            // tables.
            match = Regex.Match(html, @"<table class=""PartnerTable"">.+?</table>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new Exception("落札された商品ページの解析（落札者リスト）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            html = match.Value;

            // One result per buyer row: the ID (letters, digits, underscore), the rating, the
            // quantity and the price. If no row matches, an empty list is returned and no error is
            // raised.
            foreach (Match row in Regex.Matches(html, @"<TR>\s*<TD.+?>(?<CUSTOMER>[a-zA-Z0-9_]+?)\s+/\s+評価.+?((?<RATING>-?\d+)|(?<RATING>新規)|(?<RATING>登録削除済み)|(?<RATING>停止中)).*?</TD>.+?</TD>\s*<TD.+?>(?<QUANTITY>\d+).+?<TD.+?>(?<PRICE>[0-9,]+).+?</TR>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline))
            {
                var item = new AuctionItem(auction.AuctionId);
                item.sold = 1;
                item.UserId = row.Groups["CUSTOMER"].Value;
                item.base_title = auction.base_title;
                // Thousands separators are removed before parsing, e.g. "12,800" gives 12800.
                item.base_price = double.Parse(row.Groups["PRICE"].Value.Replace(",", ""));
                item.base_quantity = int.Parse(row.Groups["QUANTITY"].Value);
                item.endtime = auction.endtime;
                // Word ratings become numbers: "新規" becomes 0, and "登録削除済み" or "停止中" becomes -999.
                // A numeric rating such as "-3" is parsed as it is.
                item.rating = int.Parse(row.Groups["RATING"].Value.Replace("新規", "0").Replace("登録削除済み", "-999").Replace("停止中", "-999"));
                item.shipfree = auction.shipfree;
                item.easynavi = auction.easynavi;
                items.Add(item);
            }
            // Each item carries sold = 1, which ParseWonItem sets to 0 for the buyer's own view.
            return items;
        }

        /// <summary>
        /// 落札した商品一覧を解釈する
        /// </summary>
        /// <param name="html"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static AuctionItem ParseWonItem(string html, AuctionItem item)
        {
            // A missing page and the two bid-deleted notices below all return null, so the caller
            // can drop the item.
            if (html.Contains("指定されたドキュメントは存在しません。"))
            {
                return null;
            }

            if (html.Contains(">あなたが落札しましたが、あなたの入札が削除されました。<"))
            {
                return null;
            }
            if (html.Contains(">あなたが落札しましたが、あなたの入札を出品者が削除しました。<"))
            {
                return null;
            }

            // The store icon, with title before class, counts as proof of a won-item page in place
            // of the congratulation text. Without the icon, that text must be present or the
            // method throws.
            if (Regex.IsMatch(html, @"<span\s*title=""ストア""\s*class=""Icon"">", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                item.store = 1;
            }
            else if (!html.Contains(">おめでとうございます!! あなたが落札しました。<"))
            {
                throw new Exception("落札した商品ページの解析（メッセージ）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }

            // As in ParseSoldItems, a missing endtime or productName throws, because later code
            // depends on both.
            var match = Regex.Match(html, @"""endtime"":\s*""(?<ENDTIME>.+?)""", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new Exception("落札した商品ページの解析（終了日時）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            item.endtime = DateTime.Parse(match.Groups["ENDTIME"].Value);
            match = Regex.Match(html, @"""productName"":\s*""(?<TITLE>.+?)""", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new Exception("落札した商品ページの解析（タイトル）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            item.base_title = UnescapeHtml(match.Groups["TITLE"].Value);

            // If the first icon check failed, the icon is checked again with class before title.
            // store becomes 1 or 0 here, so it always has a value after this block.
            if (item.store != 1)
            {
                match = Regex.Match(html, @"<span\s*class=""Icon""\s*title=""ストア"">", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                item.store = match.Success ? 1 : 0;
            }
            // tax is only ever set to true here. For non-store pages, or when the tax-included
            // price label is absent, it keeps the value it came in with.
            if (item.store == 1 && html.Contains(@"class=""Price__tax"">（税込")) item.tax = true;

            match = Regex.Match(html, @">送料負担：出品者", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            item.shipfree = match.Success ? 1 : 0;
            // Unlike ParseSoldItems, this looks for the buyer-side contact path; easynavi is 2
            // when it is found, otherwise 0.
            match = Regex.Match(html, @"https://contact.auctions.yahoo.co.jp/buyer/", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            item.easynavi = match.Success ? 2 : 0;

            // The PartnerTable here holds the seller's row, so only the first row in tbody is
            // read.
            match = Regex.Match(html, @"<table class=""PartnerTable"">.+?</table>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new Exception("落札した商品ページの解析（出品者情報）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            html = match.Value;
            // Same column layout as the buyer rows in ParseSoldItems, with the seller ID in place
            // of the customer ID.
            match = Regex.Match(html, @"<tbody>.+?<TD.+?>(?<SELLER>[a-zA-Z0-9_]+?)\s+/\s+評価.+?((?<RATING>-?\d+)|(?<RATING>新規)|(?<RATING>登録削除済み)|(?<RATING>停止中)).*?</TD>.+?</TD>\s*<TD.+?>(?<QUANTITY>\d+).+?<TD.+?>(?<PRICE>[0-9,]+).+?</TR>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new Exception("落札した商品ページの解析（出品者情報-2）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            // sold = 0 marks this as a bought item. UserId then holds the seller, whereas the
            // ParseSoldItems items hold the buyer.
            item.sold = 0;
            item.UserId = match.Groups["SELLER"].Value;
            item.base_price = double.Parse(match.Groups["PRICE"].Value.Replace(",", ""));
            item.base_quantity = int.Parse(match.Groups["QUANTITY"].Value);
            // Uses the same word-to-number rating mapping as ParseSoldItems.
            item.rating = int.Parse(match.Groups["RATING"].Value.Replace("新規", "0").Replace("登録削除済み", "-999").Replace("停止中", "-999"));
            return item;
        }

        /// <summary>
        /// 取引メッセージページの解釈
        /// </summary>
        /// <param name="html"></param>
        /// <param name="item"></param>
        /// <param name="myId">自分が行った取引状況の送信者として扱うID</param>
        /// <param name="skip">先頭から除外する件数</param>
        /// <returns></returns>
        public static List<MailMessage> ParseTradeLog(string html, ItemSummary item, string myId, int skip = 0)
        {
            // Status entries and trade messages are collected here, then sorted and numbered
            // before skip is applied.
            var messages = new List<MailMessage>();

            // Each entry gets a decreasing number of seconds added to its date: +30, +29, +28 and
            // so on. Among entries with the same parsed time, a later match therefore sorts
            // earlier. For example, two entries dated 10:15 become 10:15:30 and 10:15:29.
            int secondsOffset = 30;

            MatchCollection matches;

            if (html.Contains(">取引の状況<"))
            {
                // The search starts just after the section heading, so matching class names
                // earlier on the page are ignored. Entries with an empty date are skipped below.
                matches = Regex.Matches(html.Substring(html.IndexOf(">取引の状況<") + 1), @"class=""?decCnfWr""?>・(?<SUBJECT>.+?)<.+?>(?<DATE>.*?)</", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                foreach (Match status in matches)
                {
                    if (status.Groups["DATE"].Value != "")
                    {
                        // Subjects containing "行いました" or "しました" count as the user's own actions
                        // and are attributed to myId; all other status entries are attributed to
                        // the trade partner, item.UserId.
                        if (status.Groups["SUBJECT"].Value.Contains("行いました") || status.Groups["SUBJECT"].Value.Contains("しました") || status.Groups["SUBJECT"].Value.Contains("完了しました") && html.Contains(">落札者："))
                        {
                            messages.Add(new MailMessage(item.AuctionId, item.UserId, 0, myId, status.Groups["SUBJECT"].Value, "", ParseDate(status.Groups["DATE"].Value).AddSeconds(secondsOffset--), 1));
                        }
                        else
                        {
                            messages.Add(new MailMessage(item.AuctionId, item.UserId, 0, item.UserId, status.Groups["SUBJECT"].Value, "", ParseDate(status.Groups["DATE"].Value).AddSeconds(secondsOffset--), 1));
                        }
                    }
                }
            }
            // Each buyer or seller message gives its sender ID, its time and its text up to the
            // next tag.
            matches = Regex.Matches(html, @"id=""?(buyer|seller)id""?>(?<SENDER>.+?)</.+?decTime""?>(?<DATE>.+?)</.+?DD.+?>(?<MESSAGE>.+?)</", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            // The offset starts again at 30, so status entries and messages are offset
            // independently before the shared sort.
            secondsOffset = 30;
            foreach (Match message in matches)
            {
                messages.Add(new MailMessage(item.AuctionId, item.UserId, 0, message.Groups["SENDER"].Value, "取引メッセージ", UnescapeHtml(message.Groups["MESSAGE"].Value.Replace("<BR>", "\r\n").Replace("<br>", "\r\n")), ParseDate(message.Groups["DATE"].Value).AddSeconds(secondsOffset--), 1));
            }
            // When nothing was found, no delivery or payment parsing is done and the empty list is
            // returned unchanged.
            if (messages.Count == 0) return messages;

            var deliveryText = "";
            var paymentText = "";
            var shipmentText = "";
            // Only one of these notice texts, or the parsed delivery and payment details, ends up
            // in deliveryText.
            if (html.Contains(">「取引情報を公開する」ボタンを押すと表示されます。<"))
            {
                deliveryText = "落札者からお届け情報、お支払い情報の連絡がありました。\r\n取引ナビの「取引情報を公開する」ボタンを押して取引をはじめてください。";
            }
            else if (html.Contains(">本取引は出品者の意向により、出品者情報が開示されるまでお支払いできません。"))
            {
                deliveryText = "取引情報を入力しました。\r\n本取引は出品者の意向により、出品者情報が開示されるまでお支払いできません。\r\n出品者情報の開示をお待ちください。";
            }
            else if (html.Contains(">落札者からまとめて取引依頼がありました。") || html.Contains(">落札者が、この商品を含めたまとめて取引を希望しています。"))
            {
                deliveryText = "落札者からまとめて取引依頼がありました。\r\nまとめて取引をすると複数商品をまとめて取引ができるようになります。\r\n「まとめて取引をはじめる」から配送方法を設定し取引をすすめててください。\r\n商品ごとでの取引を希望する場合は、「単品で取引する」から取引をすすめてください。";
            }
            else
            {
                // On these waiting pages, no delivery or payment details are shown yet, so the three
                // texts stay empty.
                if (html.Contains(">落札者からの連絡をお待ちください。<") || html.Contains(">出品者情報を確認し、出品者と取引をはじめてください。<") || html.Contains(">落札者から同梱依頼がありました。<"))
                {
                    // 連絡をお待ちください
                }
                else
                {
                    Match match;
                    // Two delivery layouts: a single "お届け先" field, or a "住所" field holding a
                    // postal code and an address separated by a BR tag. In the second layout the
                    // character just before the postal code is not captured.
                    if (html.Contains(">お届け先<"))
                    {
                        match = Regex.Match(html, @"decThWrp""?>(\s+<p>)?お届け情報<.+?>氏名<.+?class=""?decCnfWr""?>(?<NAME>.+?)<.+?>お届け先<.+?class=""?decCnfWr""?>(?<TO>.+?)<.+?>配送方法<.+?class=""?decCnfWr""?>(?<SHIPPING>.+?)</", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                    }
                    else
                    {
                        match = Regex.Match(html, @"decThWrp""?>(\s+<p>)?お届け情報<.+?>氏名<.+?class=""?decCnfWr""?>(?<NAME>.+?)<.+?>住所<.+?class=""?decCnfWr""?>.(?<ZIPCODE>.+?)<BR>(?<ADDRESS>.+?)<.+?>配送方法<.+?class=""?decCnfWr""?>(?<SHIPPING>.+?)</", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                    }
                    if (match.Success)
                    {
                        if (html.Contains(">お届け先<"))
                        {
                            // The shipping text is cleaned by removing CRLF and double spaces,
                            // then replacing each remaining tag with "[匿名配送]". For example,
                            // "宅急便<img …>" becomes "宅急便[匿名配送]".
                            deliveryText = "【お届先情報】\r\n氏名：" + match.Groups["NAME"].Value + "\r\nお届け先：" + match.Groups["TO"].Value + "\r\n配送方法：" + Regex.Replace(match.Groups["SHIPPING"].Value.Replace("\r\n", "").Replace("  ", ""), @"<.+?>", "[匿名配送]", RegexOptions.Compiled).Trim();
                        }
                        else
                        {
                            deliveryText = "【お届先情報】\r\n氏名：" + match.Groups["NAME"].Value + "\r\n郵便番号：" + match.Groups["ZIPCODE"].Value + "\r\n住所：" + match.Groups["ADDRESS"].Value + "\r\n配送方法：" + Regex.Replace(match.Groups["SHIPPING"].Value.Replace("\r\n", "").Replace("  ", ""), @"<.+?>", "[匿名配送]", RegexOptions.Compiled).Trim();
                        }
                        // shipmentText starts from the same cleaned shipping method, and a
                        // tracking number may be appended below.
                        shipmentText = "【発送情報】\r\n配送方法：" + Regex.Replace(match.Groups["SHIPPING"].Value.Replace("\r\n", "").Replace("  ", ""), @"<.+?>", "[匿名配送]", RegexOptions.Compiled).Trim();
                        // The preferred delivery time is added only when both the label and a
                        // value are found.
                        if (html.Contains(">配送希望時間帯<"))
                        {
                            match = Regex.Match(html, @">配送希望時間帯<.+?class=""?decCnfWr""?>(?<TIME>.+?)<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                            if (match.Success)
                            {
                                deliveryText += "\r\n配送希望時間帯：" + match.Groups["TIME"].Value;
                            }
                        }

                        // The payment section is chosen in this order: easy payment, then a
                        // waiting-for-postage notice, then bank transfer with a scheduled date,
                        // then bank transfer without one. Only the first branch that applies runs.
                        if (html.Contains(@"class=""decCnfWr"">Yahoo!かんたん決済") || html.Contains(@"class=decCnfWr>Yahoo!かんたん決済"))
                        {
                            match = Regex.Match(html, @"decThWrp""?>お支払い情報<.+?>支払い方法<.+?class=""?decCnfWr""?>Yahoo!かんたん決済.+?>(支払い|受け取り)金額<.+?class=""?decCnfWr""?>(?<PRICE>.+?)<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                            if (match.Success)
                            {
                                deliveryText += "\r\n\r\n【お支払い情報】\r\n支払方法：Yahoo!かんたん決済\r\n支払金額：" + match.Groups["PRICE"].Value.Trim();
                                paymentText = "支払方法：Yahoo!かんたん決済\r\n支払金額：" + match.Groups["PRICE"].Value.Trim();
                            }
                            else
                            {
                                deliveryText += "\r\n\r\n【お支払い情報】\r\n支払方法：Yahoo!かんたん決済";
                                paymentText = "支払方法：Yahoo!かんたん決済";
                            }
                        }
                        else if (html.Contains("送料の連絡をお待ちください。</"))
                        {
                            deliveryText += "\r\n\r\n送料の連絡をお待ちください。";
                        }
                        else if (html.Contains(">支払い予定日<"))
                        {
                            // A field labelled "口座種別" selects the bank layout with branch, account
                            // type and number. Without it, the layout with "記号" and "番号" is used.
                            if (html.Contains(">口座種別<"))
                            {
                                match = Regex.Match(html, @"decThWrp""?>お支払い情報<.+?>銀行名<.+?class=""?decCnfWr""?>(?<BANK>.+?)<.+?>支店名<.+?class=""?decCnfWr""?>(?<BRANCH>.+?)<.+?>口座種別<.+?class=""?decCnfWr""?>(?<TYPE>.+?)<.+?>口座番号<.+?class=""?decCnfWr""?>(?<CODE>.+?)<.+?>口座名義<.+?class=""?decCnfWr""?>(?<NAME>.+?)<.+?>支払い予定日<.+?class=""?decCnfWr""?>(?<SCHEDULE>.+?)<.+?>(支払い|受け取り)金額<.+?class=""?decCnfWr""?>(?<PRICE>.+?)<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                                if (match.Success)
                                {
                                    deliveryText += "\r\n\r\n【お支払い情報】\r\n銀行名：" + match.Groups["BANK"].Value + "\r\n支店名：" + match.Groups["BRANCH"].Value + "\r\n口座番号：" + match.Groups["TYPE"].Value + " " + match.Groups["CODE"].Value + "\r\n口座名義：" + match.Groups["NAME"].Value + "\r\n支払予定日：" + match.Groups["SCHEDULE"].Value + "\r\n支払金額：" + match.Groups["PRICE"].Value;
                                    paymentText = "振込先：" + match.Groups["BANK"].Value + "（" + match.Groups["BRANCH"].Value + "）\r\n支払金額：" + match.Groups["PRICE"].Value;
                                }
                            }
                            else
                            {
                                // In this layout BRANCH holds the 記号 value, so it is left out of
                                // the shorter paymentText.
                                match = Regex.Match(html, @"decThWrp""?>お支払い情報<.+?>銀行名<.+?class=""?decCnfWr""?>(?<BANK>.+?)<.+?>記号<.+?class=""?decCnfWr""?>(?<BRANCH>.+?)<.+?>番号<.+?class=""?decCnfWr""?>(?<CODE>.+?)<.+?>口座名義<.+?class=""?decCnfWr""?>(?<NAME>.+?)<.+?>支払い予定日<.+?class=""?decCnfWr""?>(?<SCHEDULE>.+?)<.+?>(支払い|受け取り)金額<.+?class=""?decCnfWr""?>(?<PRICE>.+?)<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                                if (match.Success)
                                {
                                    deliveryText += "\r\n\r\n【お支払い情報】\r\n銀行名：" + match.Groups["BANK"].Value + "\r\n記号：" + match.Groups["BRANCH"].Value + "\r\n番号：" + match.Groups["CODE"].Value + "\r\n口座名義：" + match.Groups["NAME"].Value + "\r\n支払予定日：" + match.Groups["SCHEDULE"].Value + "\r\n支払金額：" + match.Groups["PRICE"].Value;
                                    paymentText = "振込先：" + match.Groups["BANK"].Value + "\r\n支払金額：" + match.Groups["PRICE"].Value;
                                }
                            }
                        }
                        else if (html.Contains(">口座種別<"))
                        {
                            // These two branches match the same two bank layouts without a
                            // scheduled payment date. If the match fails, no payment text is
                            // added.
                            match = Regex.Match(html, @"decThWrp""?>お支払い情報<.+?>銀行名<.+?class=""?decCnfWr""?>(?<BANK>.+?)<.+?>支店名<.+?class=""?decCnfWr""?>(?<BRANCH>.+?)<.+?>口座種別<.+?class=""?decCnfWr""?>(?<TYPE>.+?)<.+?>口座番号<.+?class=""?decCnfWr""?>(?<CODE>.+?)<.+?>口座名義<.+?class=""?decCnfWr""?>(?<NAME>.+?)<.+?>(支払い|受け取り)金額<.+?class=""?decCnfWr""?>(?<PRICE>.+?)<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                            if (match.Success)
                            {
                                deliveryText += "\r\n\r\n【お支払い情報】\r\n銀行名：" + match.Groups["BANK"].Value + "\r\n支店名：" + match.Groups["BRANCH"].Value + "\r\n口座番号：" + match.Groups["TYPE"].Value + " " + match.Groups["CODE"].Value + "\r\n口座名義：" + match.Groups["NAME"].Value + "\r\n支払金額：" + match.Groups["PRICE"].Value;
                                paymentText = "振込先：" + match.Groups["BANK"].Value + "（" + match.Groups["BRANCH"].Value + "）\r\n支払金額：" + match.Groups["PRICE"].Value;
                            }
                        }
                        else
                        {
                            match = Regex.Match(html, @"decThWrp""?>お支払い情報<.+?>銀行名<.+?class=""?decCnfWr""?>(?<BANK>.+?)<.+?>記号<.+?class=""?decCnfWr""?>(?<BRANCH>.+?)<.+?>番号<.+?class=""?decCnfWr""?>(?<CODE>.+?)<.+?>口座名義<.+?class=""?decCnfWr""?>(?<NAME>.+?)<.+?>(支払い|受け取り)金額<.+?class=""?decCnfWr""?>(?<PRICE>.+?)<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                            if (match.Success)
                            {
                                deliveryText += "\r\n\r\n【お支払い情報】\r\n銀行名：" + match.Groups["BANK"].Value + "\r\n記号：" + match.Groups["BRANCH"].Value + "\r\n番号：" + match.Groups["CODE"].Value + "\r\n口座名義：" + match.Groups["NAME"].Value + "\r\n支払金額：" + match.Groups["PRICE"].Value;
                                paymentText = "振込先：" + match.Groups["BANK"].Value + "\r\n支払金額：" + match.Groups["PRICE"].Value;
                            }
                        }
                        // Asking for postage takes priority over the tracking number; the two are
                        // never both added.
                        if (html.Contains("送料を連絡してください。</P>"))
                        {
                            deliveryText += "\r\n\r\n配送方法を確認し、送料を連絡してください。";
                        }
                        else if (html.Contains(">追跡番号<"))
                        {
                            // The tracking URL is only looked for after a tracking number was
                            // found, and it is captured up to a quote or a space.
                            match = Regex.Match(html, @">追跡番号<.+?class=""?decCnfWr""?>(?<TRACE>.+?)<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                            if (match.Success)
                            {
                                shipmentText += "\r\n追跡番号：" + match.Groups["TRACE"].Value;
                                match = Regex.Match(html, @">配送確認URL<.+?class=""?decCnfWr""?><A href=""?(?<URL>.+?)""? ", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                                if (match.Success)
                                {
                                    shipmentText += "\r\n配送確認URL：" + match.Groups["URL"].Value;
                                }
                            }
                        }
                    }
                }
            }
            // Sorts by date, then renumbers from 1. The order after this point is the one the skip
            // count and callers rely on.
            messages.Sort(delegate (MailMessage a, MailMessage b)
            {
                return a.date.CompareTo(b.date);
            });
            // position is set before skip is applied, so the messages returned keep their numbers
            // in the full list. For example, with skip = 2 the first returned message has position
            // 3.
            for (int i = 0; i < messages.Count; i++)
            {
                messages[i].position = i + 1;
                // Subject keywords pick the body, and the first matching test wins. Subjects that
                // match none of them, such as trade messages, keep the body they were created
                // with.
                if (messages[i].subject.Contains("お届け情報") || messages[i].subject.Contains("送料の連絡") || messages[i].subject.Contains("まとめて取引の依頼"))
                {
                    messages[i].message = UnescapeHtml(deliveryText);
                }
                else if (messages[i].subject.Contains("発送の連絡"))
                {
                    messages[i].message = UnescapeHtml(shipmentText);
                }
                else if (messages[i].subject.Contains("支払い完了"))
                {
                    messages[i].message = UnescapeHtml(paymentText);
                }
                else if (messages[i].subject.Contains("受け取り連絡"))
                {
                    messages[i].message = "商品を受け取りました。";
                }
            }
            // A skip larger than the count removes nothing and returns all messages; a skip equal
            // to the count returns an empty list.
            if (skip > 0 && skip <= messages.Count)
            {
                messages.RemoveRange(0, skip);
            }
            return messages;
        }

        /// <summary>
        /// 出品者情報ページの解釈（新ナビ）
        /// </summary>
        /// <param name="html">html</param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static Buyer ParseSellerProfile(string html, string userId)
        {
            // Only the name, postal code and address are filled in; every other field of the Buyer
            // keeps the value the constructor gave it.
            var seller = new Buyer(userId);

            // Uses the same address layout as the trade page: one character before the postal
            // code, then the postal code and the address separated by a BR tag.
            var match = Regex.Match(html, @"decThWrp""?>出品者情報\s*<.+?>氏名<.+?class=""?decCnfWr""?>(?<NAME>.+?)<.+?>住所<.+?class=""?decCnfWr""?>.(?<ZIPCODE>.+?)<BR>(?<ADDRESS>.+?)<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (match.Success)
            {
                seller.name = match.Groups["NAME"].Value;
                seller.zipcode = match.Groups["ZIPCODE"].Value;
                seller.address = match.Groups["ADDRESS"].Value;
                return seller;
            }
            else
            {
                throw new Exception("ページの解析（新ナビ出品者情報）に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
        }

        /// <summary>
        /// マイ・オークションのページからログイン中のIDを取得する
        /// </summary>
        /// <param name="html">UrlBuilder.UserStatusUrl のhtml</param>
        /// <returns>ログイン中のID</returns>
        public static string ParseLoginId(string html)
        {
            // The ID is the text of the element whose id is "myid", e.g. <span id="myid">user_01</span>.
            var match = Regex.Match(html, @"\sid=""?myid""?[^>]*>\s*(?<ID>[^<\s]+)\s*<", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (!match.Success)
            {
                // A page without the ID is an error here, not an empty result.
                throw new Exception("ログイン中のIDの取得に失敗しました。\r\n\r\n※同様のエラーが繰り返し表示される場合は、ページ仕様変更の可能性がありますので support@navitool.example へお問合せください。\r\n\r\n解析対象ページのソースコード：\r\n" + html);
            }
            return match.Groups["ID"].Value;
        }

        #region ---------- Util ----------

        /// <summary>
        /// 年を含まない日付文字列を日時にパースして返す
        /// 現在が５月以前で日付が６月以降の場合は前年の日付とみなす
        /// </summary>
        /// <param name="dateString"></param>
        /// <returns></returns>
        private static DateTime ParseDate(string dateString)
        {
            // DateTime.Parse fills in the current year when the string has no year, and this
            // method corrects that year below.
            var date = DateTime.Parse(dateString);
            // A date in June or later, seen in January to May, is moved to the previous year. For
            // example, in March a "12/20" string becomes December of last year. In June or later
            // no change is made.
            if (DateTime.Now.Month <= 5 && date.Month > 5)
            {
                date = date.AddYears(-1);
            }
            return date;
        }
        #endregion
        #region 文字変換系

        #region --- 特殊文字の変換 ---

        /// <summary>
        /// Decodes only these five named entities plus "&amp;nbsp;", which becomes an ordinary
        /// space; numeric character references are left as they are.
        /// </summary>
        public static string UnescapeHtml(string content)
        {
            // "&amp;" is decoded last, so "&amp;lt;" becomes "&lt;" and not "<".
            content = content.Replace("&quot;", "\"");
            content = content.Replace("&apos;", "'");
            content = content.Replace("&lt;", "<");
            content = content.Replace("&gt;", ">");
            content = content.Replace("&nbsp;", " ");
            content = content.Replace("&amp;", "&");
            return content;
        }

        /// <summary>
        /// Encodes &amp;, quote, apostrophe, &lt; and &gt;, and nothing else, so spaces are never
        /// turned into "&amp;nbsp;".
        /// </summary>
        public static string EscapeHtml(string content)
        {
            // "&" is escaped first, so the "&" in entities added by later steps is not escaped
            // again. For example, "<" becomes "&lt;" and not "&amp;lt;".
            content = content.Replace("&", "&amp;");
            content = content.Replace("\"", "&quot;");
            content = content.Replace("'", "&apos;");
            content = content.Replace("<", "&lt;");
            content = content.Replace(">", "&gt;");
            return content;
        }

        #endregion
        #endregion
    }
}
