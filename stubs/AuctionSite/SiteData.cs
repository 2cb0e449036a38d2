// Stands in for the auction site (with its sign-in service) and the Click Post site, for local runs and tests only.
// The site's in-memory data: read from a seed file (XmlSerializer) at start, then changed by what is posted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace AuctionSite
{
	[XmlRoot("AuctionSite")]
	public class SiteData
	{
		/// <summary>The user signed in at start; empty means nobody (pages then send the browser to sign in).</summary>
		[XmlAttribute] public string SignedIn = "";
		[XmlArrayItem("User")] public List<User> Users = new List<User>();
		[XmlArrayItem("Auction")] public List<Auction> Auctions = new List<Auction>();
		[XmlArrayItem("Rating")] public List<Rating> Ratings = new List<Rating>();
		[XmlArrayItem("Relist")] public List<Relist> Relists = new List<Relist>();
		[XmlArrayItem("Package")] public List<Package> Packages = new List<Package>();

		public static SiteData Load(string file)
		{
			using (var stream = File.OpenRead(file))
				return (SiteData)new XmlSerializer(typeof(SiteData)).Deserialize(stream);
		}

		public User FindUser(string id) => Users.FirstOrDefault(u => string.Equals(u.Id, id, StringComparison.OrdinalIgnoreCase));

		public Auction FindAuction(string id) => Auctions.FirstOrDefault(a => a.Id == id);
	}

	public class User
	{
		[XmlAttribute] public string Id = "";
		/// <summary>Empty: any password signs in.</summary>
		[XmlAttribute] public string Password = "";
		/// <summary>A number, or 新規 / 停止中 / 登録削除済み, as the site prints it.</summary>
		[XmlAttribute] public string Rating = "0";
		[XmlAttribute] public bool Store;
		[XmlAttribute] public string Name = "";
		[XmlAttribute] public string Zip = "";
		[XmlAttribute] public string Address = "";
		[XmlAttribute] public string Phone = "";
	}

	public class Auction
	{
		[XmlAttribute] public string Id = "";
		[XmlAttribute] public string Seller = "";
		/// <summary>"old": the common trade page (/top, posting form); "new": the seller/buyer trade pages (/seller/top, /buyer/top).</summary>
		[XmlAttribute] public string Kind = "old";
		[XmlAttribute] public DateTime EndTime;
		/// <summary>The seller pays shipping (送料負担：出品者).</summary>
		[XmlAttribute] public bool ShipFree;
		/// <summary>The price is shown tax-included (stores).</summary>
		[XmlAttribute] public bool TaxIncluded;
		public string Title = "";
		[XmlElement("Trade")] public List<Trade> Trades = new List<Trade>();

		[XmlIgnore] public bool IsNew => Kind == "new";

		public Trade FindTrade(string buyer) => Trades.FirstOrDefault(t => string.Equals(t.Buyer, buyer, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>One winner of an auction and the trade with that winner.</summary>
	public class Trade
	{
		[XmlAttribute] public string Buyer = "";
		[XmlAttribute] public int Quantity = 1;
		/// <summary>Winning price of one item.</summary>
		[XmlAttribute] public int Price;
		/// <summary>The winner's delivery details; null until the winner has sent them.</summary>
		public Delivery Delivery;
		public Payment Payment;
		[XmlElement("Status")] public List<Status> Statuses = new List<Status>();
		[XmlElement("Message")] public List<Message> Messages = new List<Message>();

		public bool Has(string kind) => Statuses.Any(s => s.Kind == kind);
	}

	public class Delivery
	{
		[XmlAttribute] public string Name = "";
		[XmlAttribute] public string Zip = "";
		[XmlAttribute] public string Address = "";
		[XmlAttribute] public string Phone = "";
		/// <summary>配送方法</summary>
		[XmlAttribute] public string Method = "";
	}

	public class Payment
	{
		[XmlAttribute] public string Method = "Yahoo!かんたん決済";
		/// <summary>Amount paid; 0 means price × quantity.</summary>
		[XmlAttribute] public int Amount;
	}

	/// <summary>A step of the trade shown under 取引の状況.</summary>
	public class Status
	{
		/// <summary>delivery (お届け情報), payment (支払い完了), shipping (発送の連絡) or received (受け取り連絡).</summary>
		[XmlAttribute] public string Kind = "";
		[XmlAttribute] public DateTime Date;
	}

	public class Message
	{
		[XmlAttribute] public string From = "";
		[XmlAttribute] public DateTime Date;
		/// <summary>Number of the subject chosen on the old trade page's form (0: none).</summary>
		[XmlAttribute] public int Subject;
		[XmlText] public string Body = "";
	}

	public class Rating
	{
		[XmlAttribute] public string AuctionId = "";
		[XmlAttribute] public string From = "";
		[XmlAttribute] public string To = "";
		/// <summary>veryGood, good, normal, bad or veryBad.</summary>
		[XmlAttribute] public string Level = "";
		[XmlAttribute] public DateTime Date;
		[XmlText] public string Comment = "";
	}

	public class Relist
	{
		[XmlAttribute] public string AuctionId = "";
		[XmlAttribute] public string NewId = "";
		[XmlAttribute] public int Price;
		[XmlAttribute] public DateTime Date;
		[XmlText] public string Title = "";
	}

	/// <summary>A Click Post label paid for by a user.</summary>
	public class Package
	{
		[XmlAttribute] public string Number = "";
		[XmlAttribute] public string Owner = "";
		[XmlAttribute] public DateTime Date;
		[XmlAttribute] public bool Printed;
		[XmlAttribute] public string Zip = "";
		[XmlAttribute] public string Address = "";
		[XmlAttribute] public string Name = "";
		[XmlAttribute] public string Title = "";
	}
}
