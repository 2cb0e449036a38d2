/*
 * Holds auction trading data in memory: listed items, a short item summary, mail log entries,
 * entry keys and buyer records. Each class keeps its state in private fields behind get/set
 * properties. MailMessage, AuctionItem and Buyer also have a constructor that takes an
 * SQLiteDataReader on a current row and reads its columns by name. Those constructors turn each
 * column into text with ToString and run Int32, double or DateTime Parse on the numeric and date
 * ones, so column names and stored formats must match what they read. AuctionItem can be reduced
 * to an ItemSummary through ToSummary and computes a payable total through GetTotalCost.
 */
using System;
using System.Data.SQLite;

namespace WelvaTix.NaviBrowser.Data
{
    /// <summary>
    /// An exception type that carries only a message; being internal, it can be thrown and caught
    /// only inside this assembly.
    /// </summary>
    internal class NaviDataException : Exception
    {
        public NaviDataException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 取引きデータクラス
    /// </summary>
    public class ItemSummary
    {
        /* auction ID */
        private string _aid;
        /* yahoo user ID */
        private string _yid;
        /* sold flag */
        private Int32 _sold;
        /// <summary>
        /// Holds the same easynavi value as AuctionItem; it stays 0 when the constructor is not
        /// given one.
        /// </summary>
        private Int32 _easynavi;

        /* accessor ------------*/
        public string AuctionId
        {
            set{ this._aid = value; }
            get{ return this._aid; }
        }

        public string UserId
        {
            set{ this._yid = value; }
            get{ return this._yid; }
        }

        public Int32 sold
        {
            set{ this._sold = value; }
            get{ return this._sold; }
        }

        public Int32 easynavi
        {
            set{ this._easynavi = value; }
            get{ return this._easynavi; }
        }

        /// <summary>
        /// The easynavi argument is optional, so a call with three arguments yields an ItemSummary
        /// whose easynavi is 0.
        /// </summary>
        public ItemSummary(string aid, string yid, Int32 sold, Int32 easynavi = 0)
        {
            this.AuctionId = aid;
            this.UserId = yid;
            this.sold = sold;
            this.easynavi = easynavi;
        }
    }

    /// <summary>
    /// メールログデータクラス
    /// </summary>
    public class MailMessage
    {
        //ID
        private Int32 _id;
        /* auction ID */
        private string _aid;
        /* trade partner's userid */
        private string _yid;
        /* pos */
        private Int32 _position;
        /* sender */
        private string _sender;
        /* subject */
        private string _subject;
        /* message */
        private string _message;
        /* mail date */
        private DateTime _date;
        /* unread (1), read (0) or hidden (-1) */
        private Int32 _bold;
        /* created */
        private DateTime _created;

        /* accessor */
        public Int32 MessageId
        {
            set{ this._id = value; }
            get{ return this._id; }
        }
         public string AuctionId
        {
            set{ this._aid = value; }
            get{ return this._aid; }
        }
        public string UserId
        {
            set{ this._yid = value; }
            get{ return this._yid; }
        }
        public Int32 position
        {
            set{ this._position = value; }
            get{ return this._position; }
        }
        public string sender
        {
            set{ this._sender = value; }
            get{ return this._sender; }
        }
        public string subject
        {
            set{ this._subject = value; }
            get{ return this._subject; }
        }
        public string message
        {
            set{ this._message = value; }
            get{ return this._message; }
        }
        public DateTime date
        {
            set{ this._date = value; }
            get{ return this._date; }
        }
        public DateTime created
        {
            set{ this._created = value; }
            get{ return this._created; }
        }
        public Int32 bold
        {
            set{ this._bold = value; }
            get{ return this._bold; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="yid">Yahoo User ID</param>
        /// <param name="aid">Auction ID</param>
        public MailMessage(string aid, string yid, Int32 position, string sender, string subject, string message, DateTime date, Int32 bold = 1)
        {
            // Neither MessageId nor created is assigned here, so they keep their defaults of 0 and
            // DateTime.MinValue until set. The default bold of 1 means unread, per the field
            // comment.
            this.AuctionId = aid;
            this.UserId = yid;
            this.position = position;
            this.sender = sender;
            this.subject = subject;
            this.message = message;
            this.date = date;
            this.bold = bold;
        }
        /// <summary>
        /// 他のDrから Constructを生成する
        /// </summary>
        /// <param name="dr"></param>
        public MailMessage(SQLiteDataReader dr)
        {
            // Reads the reader's current row, so the caller must already have advanced it with
            // Read. No id column is read, so MessageId stays 0. A NULL column turns into an empty
            // string through ToString, which becomes "" for text fields but makes Int32.Parse or
            // DateTime.Parse throw a FormatException.
            this.AuctionId = dr["aid"].ToString();
            this.UserId = dr["yid"].ToString();
            this.position = Int32.Parse(dr["position"].ToString());
            this.sender = dr["sender"].ToString();
            this.subject = dr["subject"].ToString();
            this.message = dr["message"].ToString();
            // DateTime.Parse uses the current culture, so the stored date text must be in a form
            // that culture accepts. The same holds for created below.
            this.date = DateTime.Parse(dr["date"].ToString());
            this.bold = Int32.Parse(dr["bold"].ToString());
            this.created = DateTime.Parse(dr["created"].ToString());
        }
    }

    /// <summary>
    /// 自分がしている
    /// オークションの一覧
    ///
    /// とても長いデータクラス。
    /// DBから一行を入手して、データクラスにする
    /// </summary>
    public class AuctionItem
    {
        /// <summary>
        /// Unlike ItemSummary and MailMessage, these fields have no comments. Each one maps to the
        /// row column read by the reader constructor, except _easynavi and _tax.
        /// </summary>
        private string _aid;
        private string _yid;
        private Int32 _sold;
        private string _base_title;
        private double _base_price;
        private Int32 _base_quantity;
        private DateTime _endtime;
        private Int32 _rating;
        private Int32 _store;
        /// <summary>
        /// Filled from the column named old, not from a column named easynavi.
        /// </summary>
        private Int32 _easynavi;
        private Int32 _status;
        private string _title;
        private double _price;
        private Int32 _quantity;
        private Int32 _unit;
        private Int32 _shipping;
        private Int32 _shipcost;
        private Int32 _shipafter;
        private Int32 _shipfree;
        private Int32 _payment;
        private Int32 _fee;
        private Int32 _cost;
        private string _shipcode;
        private string _custom1;
        private string _custom2;
        private string _custom3;
        private string _memo;
        private Int32 _completed;
        private DateTime _created;
        private Int32 _bold;
        private Int32 _manual;
        /// <summary>
        /// Parsed unconditionally from the row, so this column needs a parseable date even when the
        /// item is not completed; otherwise the reader constructor throws.
        /// </summary>
        private DateTime _completed_date;
        /// <summary>
        /// Set to false by every constructor; no row column feeds it.
        /// </summary>
        private bool _tax;
       

        /// <summary>
        /// Copies AuctionId, UserId, sold and easynavi into a new ItemSummary. Later changes to
        /// this item's fields do not reach the summary.
        /// </summary>
        public ItemSummary ToSummary()
        {
            return new ItemSummary(this.AuctionId, this.UserId, this.sold, this.easynavi);
        }

        /// <summary>
        /// 合計金額を算出するメソッド
        /// </summary>
        /// <returns></returns>
        public long GetTotalCost()
        {
            // Accumulates in long so that price times quantity plus fees does not overflow Int32
            // arithmetic.
            long total = 0;

            // The cast applies to price alone, so its fractional part is cut off before
            // multiplying. For price 1200.9, quantity 2 and fee 100, this gives 1200*2+100 = 2500.
            // The unit, cost, payment and tax values play no part in the total.
            total += (long)this.price * this.quantity + this.fee;
            // Shipping is added only when both shipafter and shipfree are 0. With shipcost 800 the
            // example total becomes 3300. If either flag is nonzero, it stays 2500.
            if (this.shipafter == 0 && this.shipfree == 0)
            {
                total += this.shipcost;
            }

            return total;
        }

        /* accessor */
        public string AuctionId
        {
            set{ this._aid = value; }
            get{ return this._aid; }
        }

        public string UserId
        {
            set{ this._yid = value; }
            get{ return this._yid; }
        }

        public Int32 sold
        {
            set{ this._sold = value; }
            get{ return this._sold; }
        }

        public string base_title
        {
            set{ this._base_title = value; }
            get{ return this._base_title; }
        }

        public double base_price
        {
            set{ this._base_price = value; }
            get{ return this._base_price; }
        }

        public Int32 base_quantity
        {
            set{ this._base_quantity = value; }
            get{ return this._base_quantity; }
        }

        public DateTime endtime
        {
            set{ this._endtime = value; }
            get{ return this._endtime; }
        }

        public Int32 rating
        {
            set{ this._rating = value; }
            get{ return this._rating; }
        }

        public Int32 store
        {
            set{ this._store = value; }
            get{ return this._store; }
        }

        public Int32 easynavi
        {
            set{ this._easynavi = value; }
            get{ return this._easynavi; }
        }

        public Int32 status
        {
            set{ this._status = value; }
            get{ return this._status; }
        }

        public string title
        {
            set{ this._title = value; }
            get{ return this._title; }
        }

        public double price
        {
            set{ this._price = value; }
            get{ return this._price; }
        }

        public Int32 quantity
        {
            set{ this._quantity = value; }
            get{ return this._quantity; }
        }

        public Int32 unit
        {
            set{ this._unit = value; }
            get{ return this._unit; }
        }

        public Int32 shipping
        {
            set{ this._shipping = value; }
            get{ return this._shipping; }
        }

        public Int32 shipcost
        {
            set{ this._shipcost = value; }
            get{ return this._shipcost; }
        }

        public Int32 shipafter
        {
            set{ this._shipafter = value; }
            get{ return this._shipafter; }
        }

        public Int32 shipfree
        {
            set{ this._shipfree = value; }
            get{ return this._shipfree; }
        }

        public Int32 payment
        {
            set{ this._payment = value; }
            get{ return this._payment; }
        }

        public Int32 fee
        {
            set{ this._fee = value; }
            get{ return this._fee; }
        }

        public Int32 cost
        {
            set{ this._cost = value; }
            get{ return this._cost; }
        }

        public string shipcode
        {
            set{ this._shipcode = value; }
            get{ return this._shipcode; }
        }

        public string custom1
        {
            set{ this._custom1 = value; }
            get{ return this._custom1; }
        }

        public string custom2
        {
            set{ this._custom2 = value; }
            get{ return this._custom2; }
        }

        public string custom3
        {
            set{ this._custom3 = value; }
            get{ return this._custom3; }
        }

        public string memo
        {
            set{ this._memo = value; }
            get{ return this._memo; }
        }

        public Int32 completed
        {
            set{ this._completed = value; }
            get{ return this._completed; }
        }

        public DateTime created
        {
            set{ this._created = value; }
            get{ return this._created; }
        }

        public Int32 bold
        {
            set{ this._bold = value; }
            get{ return this._bold; }
        }

        public Int32 manual
        {
            set{ this._manual = value; }
            get{ return this._manual; }
        }

        public DateTime completed_date
        {
            set{ this._completed_date = value; }
            get{ return this._completed_date; }
        }

        public bool tax
        {
            set { this._tax = value; }
            get { return this._tax; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public AuctionItem()
        {
            // Only tax is assigned. Strings stay null, numbers 0 and dates DateTime.MinValue, so
            // GetTotalCost on a fresh item returns 0.
            this.tax = false;
        }
        /// <summary>
        /// Sets just the auction ID; every other field keeps its default as in the parameterless
        /// constructor.
        /// </summary>
        public AuctionItem(string aid)
        {
            this.AuctionId = aid;
            this.tax = false;
        }
        /// <summary>
        /// Reads the current row of an already advanced reader. Each numeric and date column must
        /// hold parseable text. A NULL there becomes an empty string and makes Parse throw a
        /// FormatException, while NULL text columns become "".
        /// </summary>
        public AuctionItem(SQLiteDataReader dr)
        {
            this.AuctionId = dr["aid"].ToString();
            this.UserId = dr["yid"].ToString();
            this.sold = Int32.Parse(dr["sold"].ToString());
            this.base_title = dr["base_title"].ToString();
            // double.Parse follows the current culture's decimal separator, as does the parse of
            // price below.
            this.base_price = double.Parse(dr["base_price"].ToString());
            this.base_quantity = Int32.Parse(dr["base_quantity"].ToString());
            this.endtime = DateTime.Parse(dr["endtime"].ToString());
            this.rating = Int32.Parse(dr["rating"].ToString());
            this.store = Int32.Parse(dr["store"].ToString());
            // The easynavi value is stored in the column named "old".
            this.easynavi = Int32.Parse(dr["old"].ToString());
            this.status = Int32.Parse(dr["status"].ToString());
            this.title = dr["title"].ToString();
            this.price = double.Parse(dr["price"].ToString());
            this.quantity = Int32.Parse(dr["quantity"].ToString());
            this.unit = Int32.Parse(dr["unit"].ToString());
            this.shipping = Int32.Parse(dr["shipping"].ToString());
            this.shipcost = Int32.Parse(dr["shipcost"].ToString());
            this.shipafter = Int32.Parse(dr["shipafter"].ToString());
            this.shipfree = Int32.Parse(dr["shipfree"].ToString());
            this.payment = Int32.Parse(dr["payment"].ToString());
            this.fee = Int32.Parse(dr["fee"].ToString());
            this.cost = Int32.Parse(dr["cost"].ToString());
            this.shipcode = dr["shipcode"].ToString();
            this.custom1 = dr["custom1"].ToString();
            this.custom2 = dr["custom2"].ToString();
            this.custom3 = dr["custom3"].ToString();
            this.memo = dr["memo"].ToString();
            this.completed = Int32.Parse(dr["completed"].ToString());
            this.created = DateTime.Parse(dr["created"].ToString());
            this.bold = Int32.Parse(dr["bold"].ToString());
            this.manual = Int32.Parse(dr["manual"].ToString());
            this.completed_date = DateTime.Parse(dr["completed_date"].ToString());
            // Tax is not read from the row and is always false on an item built from the database.
            this.tax = false;
        }
    }
 

    /// <summary>
    /// Groups an auction ID, a user ID and a position. Unlike MailMessage, position is kept here as
    /// a string, so comparing it with a MailMessage position needs a conversion.
    /// </summary>
    public class EntryKey
    {
        private string _aid;
        private string _yid;
        private string _position;

        public string AuctionId
        {
            set { this._aid = value; }
            get { return this._aid; }
        }

        public string UserId
        {
            set { this._yid = value; }
            get { return this._yid; }
        }

        public string position
        {
            set { this._position = value; }
            get { return this._position; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="yid">Yahoo User ID</param>
        /// <param name="aid">Auction ID</param>
        public EntryKey(string aid, string yid, string position)
        {
            // Stores the three values as given; nothing checks them for null or empty.
            this.AuctionId = aid;
            this.UserId = yid;
            this.position = position;
        }
    }
    /// <summary>
    /// ユーザーデータテーブル定義
    /// </summary>
    /// User table
    public class Buyer
    {
        /// <summary>
        /// The buyer's user ID; the other fields below hold that buyer's contact details, a memo
        /// and a refusal_eval flag.
        /// </summary>
        private string _yid;
        private string _name;
        private string _zipcode;
        private string _address;
        private string _tel;
        private string _mail;
        /// <summary>
        /// Integer flag that all three constructors set. The parameterless and ID constructors set
        /// it to 0; the reader constructor parses it from the row.
        /// </summary>
        private Int32 _refusal_eval;
        private string _memo;
        private DateTime _created;

        public string UserId
        {
            set { this._yid = value; }
            get { return this._yid; }
        }
        public string name
        {
            set { this._name = value; }
            get { return this._name; }
        }

        public string zipcode
        {
            set { this._zipcode = value; }
            get { return this._zipcode; }
        }

        public string address
        {
            set { this._address = value; }
            get { return this._address; }
        }

        public string tel
        {
            set { this._tel = value; }
            get { return this._tel; }
        }

        public string mail
        {
            set { this._mail = value; }
            get { return this._mail; }
        }

        public Int32 refusal_eval
        {
            set { this._refusal_eval = value; }
            get { return this._refusal_eval; }
        }

        public string memo
        {
            set { this._memo = value; }
            get { return this._memo; }
        }

        public DateTime created
        {
            set { this._created = value; }
            get { return this._created; }
        }

        /// <summary>
        /// Constrcutor
        /// </summary>
        public Buyer()
        {
            // Only refusal_eval is set, so the text fields stay null here. Buyer(string yid) sets
            // them to "" instead, so code reading them must handle both null and empty.
            this.refusal_eval = 0;
        }
        public Buyer(string yid)
        {
            // Every text field starts as an empty string, but created is not assigned and stays
            // DateTime.MinValue.
            this.UserId = yid;
            this.name = "";
            this.zipcode = "";
            this.address = "";
            this.tel = "";
            this.mail = "";
            this.memo = "";
            this.refusal_eval = 0;
        }
        /// <summary>
        /// DBのDrからConstructor を生成する
        /// </summary>
        /// <param name="dr">Db Dr</param>
        public Buyer(SQLiteDataReader dr)
        {
            // Reads the reader's current row. Text columns that are NULL become "", while
            // refusal_eval and created must hold text that Int32.Parse and DateTime.Parse accept
            // under the current culture, or a FormatException is thrown.
            this.UserId = dr["yid"].ToString();
            this.name = dr["name"].ToString();
            this.zipcode = dr["zipcode"].ToString();
            this.address = dr["address"].ToString();
            this.tel = dr["tel"].ToString();
            this.mail = dr["mail"].ToString();
            this.memo = dr["memo"].ToString();
            this.refusal_eval = Int32.Parse(dr["refusal_eval"].ToString());
            this.created = DateTime.Parse(dr["created"].ToString());
        }

    }

}
