using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace Properties
{
	/// <summary>
	/// User settings: window bounds (Width 0 = never saved), panel sizes, column widths and sort
	/// strings. Written by the forms when they close and saved by the main window on exit.
	/// </summary>
	internal sealed class AppSettings2 : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the instance so its indexer locks on each read and write. Every form
		/// shares this one object through Default, from any thread.
		/// </summary>
		private static readonly AppSettings2 defaultInstance = (AppSettings2)Synchronized(new AppSettings2());

		public static AppSettings2 Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// The default string is parsed by the type's converter. "0, 0, 0, 0" gives X, Y, Width and
		/// Height of zero, so the zero width marks bounds that were never saved.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle MainFormSize
		{
			// The indexer key must equal the property name, because the base class finds settings
			// by that name. Renaming one side only throws at run time. The cast unboxes, so the
			// stored value must be exactly a Rectangle.
			get { return (Rectangle)this["MainFormSize"]; }
			set { this["MainFormSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("Normal")]
		public FormWindowState MainFormState
		{
			// "Normal" is converted by enum member name, so the default depends on that name of
			// FormWindowState.
			get { return (FormWindowState)this["MainFormState"]; }
			set { this["MainFormState"] = value; }
		}

		/// <summary>
		/// "0, 0" parses to Size.Empty, the unsaved value shared by all four panel sizes.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("0, 0")]
		public Size AuctionListPanelSize
		{
			get { return (Size)this["AuctionListPanelSize"]; }
			set { this["AuctionListPanelSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0")]
		public Size MessageListPanelSize
		{
			get { return (Size)this["MessageListPanelSize"]; }
			set { this["MessageListPanelSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0")]
		public Size MessagePanelSize
		{
			get { return (Size)this["MessagePanelSize"]; }
			set { this["MessagePanelSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0")]
		public Size InputPanelSize
		{
			get { return (Size)this["InputPanelSize"]; }
			set { this["InputPanelSize"] = value; }
		}

		/// <summary>
		/// An empty string is the unsaved value for this and every other column-width and sort
		/// string below.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string CurrentGridColumnsSize
		{
			get { return (string)this["CurrentGridColumnsSize"]; }
			set { this["CurrentGridColumnsSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string NewMessageGridColumnsSize
		{
			get { return (string)this["NewMessageGridColumnsSize"]; }
			set { this["NewMessageGridColumnsSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string SentMessageGridColumnsSize
		{
			get { return (string)this["SentMessageGridColumnsSize"]; }
			set { this["SentMessageGridColumnsSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string CompleteGridColumnsSize
		{
			get { return (string)this["CompleteGridColumnsSize"]; }
			set { this["CompleteGridColumnsSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string SortCurrentItem
		{
			get { return (string)this["SortCurrentItem"]; }
			set { this["SortCurrentItem"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string SortCompletedItem
		{
			get { return (string)this["SortCompletedItem"]; }
			set { this["SortCompletedItem"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string SortNewMessage
		{
			get { return (string)this["SortNewMessage"]; }
			set { this["SortNewMessage"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string SortSentMessage
		{
			get { return (string)this["SortSentMessage"]; }
			set { this["SortSentMessage"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle ViewFormSize
		{
			get { return (Rectangle)this["ViewFormSize"]; }
			set { this["ViewFormSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle SendFormSize
		{
			get { return (Rectangle)this["SendFormSize"]; }
			set { this["SendFormSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle MultiSendFormSize
		{
			get { return (Rectangle)this["MultiSendFormSize"]; }
			set { this["MultiSendFormSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle MultiRatingFormSize
		{
			get { return (Rectangle)this["MultiRatingFormSize"]; }
			set { this["MultiRatingFormSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle RatingFormSize
		{
			get { return (Rectangle)this["RatingFormSize"]; }
			set { this["RatingFormSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle MultiBidderDialogSize
		{
			get { return (Rectangle)this["MultiBidderDialogSize"]; }
			set { this["MultiBidderDialogSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string MultiBidderGridColumnsSize
		{
			get { return (string)this["MultiBidderGridColumnsSize"]; }
			set { this["MultiBidderGridColumnsSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle ManualRegistrationFormSize
		{
			get { return (Rectangle)this["ManualRegistrationFormSize"]; }
			set { this["ManualRegistrationFormSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0, 0, 0")]
		public Rectangle SearchFormSize
		{
			get { return (Rectangle)this["SearchFormSize"]; }
			set { this["SearchFormSize"] = value; }
		}

		/// <summary>
		/// The search form keeps each panel size as one int, 0 until the form first saves it.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int SearchItemPanelSize
		{
			get { return (int)this["SearchItemPanelSize"]; }
			set { this["SearchItemPanelSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int SearchMessagePanelSize
		{
			get { return (int)this["SearchMessagePanelSize"]; }
			set { this["SearchMessagePanelSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int SearchCustomerPanelSize
		{
			get { return (int)this["SearchCustomerPanelSize"]; }
			set { this["SearchCustomerPanelSize"] = value; }
		}
	}
}
