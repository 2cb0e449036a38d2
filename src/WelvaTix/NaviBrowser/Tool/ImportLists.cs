using System.Runtime.CompilerServices;

namespace WelvaTix.NaviBrowser.Tool
{
	/// <summary>
	/// オークション情報が格納されています。
	/// </summary>
	public class AuctionList
	{
		/// <summary>
		/// オークションの数です。
		/// </summary>
		public int Count;
		/// <summary>
		/// オークションの詳細です。
		/// </summary>
		public AucItem[] AucItems;
	}


	/// <summary>
	/// オークション情報（オークションID、ユーザーID、価格、タイトルなど）です。
	/// </summary>
	public class AucItem
	{
		/// <summary>
		/// オークションIDです。
		/// </summary>
		public string AucId;
		/// <summary>
		/// オークションタイトルです。
		/// </summary>
		public string Title;
		/// <summary>
		/// 数量です。
		/// </summary>
		public string Quantity;
		/// <summary>
		/// 価格です。
		/// </summary>
		public string Price;
		/// <summary>
		///	ユーザーIDです。
		/// </summary>
		public string UserId;
		/// <summary>
		/// 日時です。
		/// </summary>
		public string Time;
		/// <summary>
		/// ステータスです。
		/// </summary>
		public int Status;
		/// <summary>
		/// 太字表示かどうかです（backupitems.xml ではステータス番号）。
		/// </summary>
		public string IsBold;
		/// <summary>
		/// 終了日時です（backupitems.xml）。
		/// </summary>
		public string Text;
	}


	/// <summary>
	/// 取引の情報です。
	/// </summary>
	public class Information
	{
		/// <summary>
		/// オークションIDです。
		/// </summary>
		public string AucID;
		/// <summary>
		/// 商品名です。
		/// </summary>
		public string Name;
		/// <summary>
		/// 商品価格です。
		/// </summary>
		public int AucPrice;
		/// <summary>
		/// 数量です。
		/// </summary>
		public int Quantity;
		/// <summary>
		/// 単位です。
		/// </summary>
		public int Unit;
		/// <summary>
		/// 送料です。
		/// </summary>
		public int Cost;
		/// <summary>
		/// 送料統一のチェックです。
		/// </summary>
		public bool Costchk;
		/// <summary>
		/// 手数料です。
		/// </summary>
		public int Service;
		/// <summary>
		/// 消費税対象のチェックです。
		/// </summary>
		public bool Taxchk;
		/// <summary>
		/// 送料負担です。
		/// </summary>
		public int SendMethod;
		/// <summary>
		/// 支払い方法です。
		/// </summary>
		public int PayMethod;
		/// <summary>
		/// ユーザーIDです。
		/// </summary>
		public string UserID;
		/// <summary>
		/// ユーザー名です。
		/// </summary>
		public string UserName;
		/// <summary>
		/// 郵便番号です。
		/// </summary>
		public string Zip;
		/// <summary>
		/// 住所です。
		/// </summary>
		public string Address;
		/// <summary>
		/// 電話番号です。
		/// </summary>
		public string Tel;
		/// <summary>
		/// メールアドレスです。
		/// </summary>
		public string Mail;
		/// <summary>
		/// カスタムフィールド１です。
		/// </summary>
		public string Custom1;
		/// <summary>
		/// カスタムフィールド２です。
		/// </summary>
		public string Custom2;
		/// <summary>
		/// カスタムフィールド３です。
		/// </summary>
		public string Custom3;
		/// <summary>
		/// 取引メモです。
		/// </summary>
		public string Memo;
		/// <summary>
		/// 評価不要かどうかです。
		/// </summary>
		public bool NonEval;
	}
}
