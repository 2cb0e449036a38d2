/*
 * Declares the main window's state and builds its starting layout for either a seller or a bidder
 * view, chosen by the constructor's mode argument. The constructor creates the designer controls,
 * then binds each grid and combo box to a DataTable field, so later code fills or changes a table
 * and the bound control shows it. It also derives plain and bold fonts from the auction grid and
 * turns on double buffering for two grids through reflection. For mode 0 it retitles tabs and
 * counterpart columns and hides a fixed group of controls. A static import exposes the Internet
 * Options panel.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using App.Parsing;
using WelvaTix;
using WelvaTix.NaviBrowser.Data;

namespace AuctionCsvExport
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Shown in the window title built by the constructor, so changing it changes the caption
		/// text directly.
		/// </summary>
		private const string AppVersion = "2.92";

		/// <summary>
		/// A query prefix whose last parameter has no value in the constant itself.
		/// </summary>
		private const string VersionCheckUrl = "http://www.vendor-site.example/software/navibrowser/beta_check?version=";

		private const string ZipCodeSearchUrl = "https://www.post.japanpost.jp/cgi-zip/zipcode.php";

		/// <summary>
		/// Under the current user, this FeatureControl key is where Windows reads the
		/// per-executable rendering mode that the WebBrowser control uses.
		/// </summary>
		private const string BrowserEmulationKey = "Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION";

		/// <summary>
		/// A sibling FeatureControl key that sets the document compatibility mode for the
		/// WebBrowser control per executable.
		/// </summary>
		private const string DocumentCompatibleModeKey = "Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_DOCUMENT_COMPATIBLE_MODE";

		/// <summary>
		/// Set once from the constructor argument. The value 1 gives the seller caption, and only 0
		/// runs the relabel-and-hide block. Any other value gets the bidder caption but keeps the
		/// full layout.
		/// </summary>
		internal int ListingMode;

		private FetchStep fetchStep;

		private bool fetchMessagesAfterList;

		private DownloadControlHost host;

		private int pageIndex;

		private Dictionary<string, AuctionItem> itemsByKey = new Dictionary<string, AuctionItem>();

		private List<AuctionItem> itemRecords = new List<AuctionItem>();

		/// <summary>
		/// Has no initializer, so it stays null until some code assigns a list.
		/// </summary>
		private List<string> pendingUrls;

		private string storedAuctionIds = "";

		private List<ItemSummary> auctionRecords = new List<ItemSummary>();

		private int newMessageCount;

		private int sortDirection;

		private List<string> urlHistory = new List<string>();

		private List<MailMessage> bidRecords = new List<MailMessage>();

		/// <summary>
		/// Field initializers run before the constructor body, so this table and the others below
		/// already exist when the constructor binds them as grid and combo data sources.
		/// </summary>
		internal DataTable CurrentItemsTable = new DataTable();

		internal DataTable messagesTable = new DataTable();

		internal DataTable NewMessagesTable = new DataTable();

		internal DataTable SentMessagesTable = new DataTable();

		internal DataTable CompletedItemsTable = new DataTable();

		/// <summary>
		/// Bound to ShippingCombo in the constructor. Rows added here become its choices.
		/// </summary>
		internal DataTable ShippingMethods = new DataTable();

		/// <summary>
		/// Bound to PaymentCombo in the constructor, the same way ShippingMethods feeds the
		/// shipping combo.
		/// </summary>
		internal DataTable PaymentMethodsTable = new DataTable();

		internal SQLiteDataAdapter ShippingAdapter;

		internal SQLiteDataAdapter PaymentAdapter;

		internal SalesDatabase Database;

		internal AuctionItem OrderInfo;

		internal Buyer CurrentBuyer;

		private bool isDirty;

		private bool isNewBuyer;

		private Dictionary<string, int> columnIndexes = new Dictionary<string, int>();

		private ItemSummary currentAuction;

		/// <summary>
		/// Both fonts are built once in the constructor from the auction grid's font. They are
		/// reused rather than created per row.
		/// </summary>
		private Font boldFont;

		private Font normalFont;

		private List<ItemSummary> extraSelection = new List<ItemSummary>();

		internal string DataFolder = "";

		/// <summary>
		/// Eight colours at indices 0 to 7, each parsed from "#RRGGBB" hex. For example, "#EEEEEE"
		/// gives red, green and blue of 0xEE = 238 each, a light grey. Any lookup must stay in the
		/// 0 to 7 range.
		/// </summary>
		internal Color[] rowColors = new Color[8]
		{
			ColorTranslator.FromHtml("#F5B2B2"),
			ColorTranslator.FromHtml("#9FD9F6"),
			ColorTranslator.FromHtml("#FFF9B1"),
			ColorTranslator.FromHtml("#A5D4AD"),
			ColorTranslator.FromHtml("#EEEEEE"),
			ColorTranslator.FromHtml("#FCD7A1"),
			ColorTranslator.FromHtml("#A3BCE2"),
			ColorTranslator.FromHtml("#D7E7AF")
		};

		/// <summary>
		/// Ten counter suffixes at indices 0 to 9. The last entry is longer than one character, so
		/// code should not assume a fixed suffix width.
		/// </summary>
		internal string[] countUnits = new string[10] { "個", "台", "点", "冊", "本", "枚", "件", "匹", "式", "セット" };

		internal Config AppConfig;

		internal ConfigDatabase ConfigDb;

		/// <summary>
		/// Has no initializer, so it is null until assigned elsewhere.
		/// </summary>
		internal string[] MessageSubjectList;

		/// <summary>
		/// Five rating keys ordered from best at index 0 to worst at index 4.
		/// </summary>
		internal string[] ratingLevels = new string[5] { "veryGood", "good", "normal", "bad", "veryBad" };

		/// <summary>
		/// Starts as true, so any read before other code clears it sees true.
		/// </summary>
		private bool isChangingStatus = true;

		/// <summary>
		/// Also starts as true, unlike suppressSelectionEvents, which defaults to false.
		/// </summary>
		private bool showStatusBar = true;

		private bool suppressSelectionEvents;

		private IContainer components;

		private WebBrowser Browser;

		private StatusStrip StatusBar;

		private ToolStripStatusLabel statusLabel;

		private DataGridView AuctionGrid;

		private TabPage newMessageTab;

		private DataGridView NewMessageGrid;

		private TabPage sentMessageTab;

		private DataGridView SentMessageGrid;

		private DataGridView CompletedGrid;

		private DataGridView messageViewGrid;

		private Panel AuctionListPanel;

		private Splitter leftSplitter;

		private Panel InputPanel;

		private Splitter rightSplitter;

		private Panel MessageListPanel;

		private MenuStrip mainMenu;

		private ToolStripMenuItem toolStripMenuItemAccount;

		private ToolStrip toolBar;

		private ToolStripButton loadAuctionButton;

		private ToolStripDropDownButton loadMessageButton;

		private ToolStripMenuItem loadMessage1;

		private ToolStripMenuItem loadMessage3;

		private ToolStripMenuItem loadMessage5;

		private ToolStripMenuItem loadMessage10;

		private ToolStripMenuItem loadMessage15;

		private ToolStripMenuItem loadMessage20;

		private ToolStripMenuItem loadMessage25;

		private ToolStripMenuItem loadMessage30;

		private ToolStripMenuItem loadMessage40;

		private ToolStripMenuItem loadMessage50;

		private ToolStripMenuItem loadMessage75;

		private ToolStripMenuItem loadMessage100;

		private ToolStripButton loadAllButton;

		private ToolStripButton loadStopButton;

		private ToolStripMenuItem loadMessage125;

		private ToolStripMenuItem loadMessage150;

		private ToolStripMenuItem loadMessage200;

		private ToolStripMenuItem loadMessage300;

		private ToolStripMenuItem loadMessage400;

		private ToolStripMenuItem loadMessage500;

		private Splitter topSplitter;

		private Panel MessagePanel;

		private ToolStripButton openViewFormButton;

		private ToolStripButton openEvaluateButton;

		private ToolStripButton openSendFormButton;

		private ToolStripLabel toolStatusLabel;

		private Label auctionTitleLabel;

		private GroupBox filterGroup;

		private ToolStrip filterToolBar;

		private SplitContainer filterSplitContainer;

		private Panel filterPanel;

		private Button openTradeListButton;

		private Label itemTitleLabel;

		private ComboBox PaymentCombo;

		private ComboBox ShippingCombo;

		private Label totalPriceLabel;

		private Label paymentLabel;

		private TextBox priceTextBox;

		private Label shippingLabel;

		private Label priceLabel;

		private Label feeLabel;

		private Label shipCostLabel;

		private Label quantityLabel;

		private TextBox PaymentFeeBox;

		private TextBox QuantityBox;

		private TextBox ShippingCostBox;

		private CheckBox ShipFreeCheck;

		private CheckBox ShipAfterCheck;

		private SplitContainer detailSplitContainer;

		private Label addressLabel;

		private TextBox UserIdBox;

		private Label nameLabel;

		private Label userIdLabel;

		private Label shipCodeLabel;

		private Label mailLabel;

		private Label phoneLabel;

		private Button openShipCheckerButton;

        private Label userMemoLabel;

        private TextBox UserMemoBox;

        private Label tradeMemoLabel;

        private TextBox memoTextBox;

        private Label conditionLabel;

		private Label noteLabel;

		private Label deadlineLabel;

		private Label memoLabel;

		private ToolStrip bottomToolBar;

		private ToolStripButton openItemPageButton;

		private ToolStripButton openRatingPageButton;

		private ToolStripButton openAutoInputButton;

		private CheckBox SkipRatingCheck;

		private TextBox naviMessage;

		private Button openZipCheckerButton;

		private Label zipCodeLabel;

		private Panel resultPanel;

		private ToolStripMenuItem loadMessageSelected;

		private ToolStripSeparator firstSeparator;

		private Label auctionIdLabel;

		private TextBox AuctionIdBox;

		private ToolStripMenuItem toolStripMenuItem_Login;

		private ToolStripMenuItem loadMessage;

		private ToolStripButton openMultiSendFormButton;

		private ToolStripMenuItem toolStripMenuItemFile;

		private ToolStripMenuItem toolStripMenuItemTool;

		private ToolStripMenuItem toolStripMenuItem_Configure;

		private ToolStripMenuItem toolStripMenuItemHelp;

		private ToolStripMenuItem toolStripMenuItemLink;

		private ToolStripMenuItem toolStripMenuItem_MyAuction;

		private ToolStripSeparator secondSeparator;

		private ToolStripMenuItem toolStripMenuItem_WatchList;

		private ToolStripMenuItem toolStripMenuItem_SellingList;

		private ToolStripMenuItem toolStripMenuItem_SoldList;

		private ToolStripMenuItem toolStripMenuItem_ClosedList;

		private ToolStripSeparator thirdSeparator;

		private ToolStripMenuItem toolStripMenuItem_FeeDetail;

		private ToolStripMenuItem toolStripMenuItem_PaymentDetail;

		private LinkLabel helpLinkLabel;

		private ContextMenuStrip contextMenuSold;

		private ToolStripMenuItem contextMenu_OpenMessage;

		private ToolStripMenuItem contextMenu_ReplyMessage;

		private ToolStripSeparator fourthSeparator;

		private ToolStripMenuItem contextMenu_RefreshMessage;

		private ToolStripSeparator fifthSeparator;

		private ToolStripMenuItem contextMenu_StatusDecrement;

		private ToolStripMenuItem contextMenu_StatusIncrement;

		private ToolStripMenuItem contextMenu_OpenItem;

		private ToolStripMenuItem contextMenu_OpenRating;

		private ToolStripSeparator sixthSeparator;

		private ToolStripMenuItem contextMenu_ExportCsv;

		private ToolStripSeparator seventhSeparator;

		private ToolStripMenuItem contextMenu_CompleteItem;

		private ContextMenuStrip contextMenuCompleted;

		private ToolStripSeparator eighthSeparator;

		private ToolStripMenuItem contextMenu_DeleteItem;

		private ToolStripMenuItem contextMenu_ReloadMessage;

		private ToolStripSeparator ninthSeparator;

		private ToolStripMenuItem toolStripMenuItem_Search;

		private ToolStripMenuItem toolStripMenuItem_Analyzer;

		private ToolStripMenuItem toolStripMenuItem_Import;

		internal TextBox AddressBox;

		internal TextBox NameBox;

		internal TextBox Custom1Box;

		internal TextBox MailBox;

		internal TextBox Custom3Box;

		internal TextBox Custom2Box;

		internal TextBox PhoneBox;

		private ToolStripMenuItem contextMenu_OpenMessage2;

		private ToolStripMenuItem contextMenu_RollbackItem;

		private ToolStripSeparator tenthSeparator;

		private ToolStripMenuItem contextMenu_ExportCsv2;

		private ToolStripSeparator eleventhSeparator;

		private ToolStripMenuItem contextMenu_DeleteItem2;

		private ToolStripMenuItem toolStripMenuItem_OpenDataFolder;

		private ToolStripMenuItem toolStripMenuItem_OpenContact;

		private ToolStripSeparator twelfthSeparator;

		private ToolStripMenuItem toolStripMenuItem_OpenTemplateFolder;

		private ToolStripStatusLabel progressStatusLabel;

		private ToolStripProgressBar progressBar;

		private Button copyAddressButton;

		internal TextBox ZipCodeBox;

		private ToolStripButton SaveButton;

		private ToolStripButton openMultiRatingFormButton;

		internal ToolStripComboBox StatusCombo;

		private ToolStripMenuItem toolStripMenuItemData;

		private ToolStripMenuItem toolStripMenuItem_ShortCutF5;

		private ToolStripMenuItem toolStripMenuItem_ShortCutF6;

		private ToolStripMenuItem toolStripMenuItem_ShortCutF7;

		private ToolStripSeparator thirteenthSeparator;

		private ToolStripMenuItem toolStripMenuItem_ShortCutTab;

		private ToolStripMenuItem toolStripMenuItem_ShortCutC1;

		private ToolStripMenuItem toolStripMenuItem_ShortCutC2;

		private ToolStripMenuItem toolStripMenuItem_ShortCutC3;

		private ToolStripMenuItem toolStripMenuItem_ShortCutC4;

		private ToolStripMenuItem toolStripMenuItem_ShortCuts;

		private ToolStripStatusLabel lastStatusLabel;

		private SaveFileDialog csvSaveDialog;

		internal Label Custom1Label;

		internal Label Custom3Label;

		internal Label Custom2Label;

		private ToolStripButton openManualRegistrationButton;

		private Timer currentReadTimer;

		private ToolStripSeparator fourteenthSeparator;

		private ToolStripMenuItem contextMenu_UnreadItem;

		private ToolStripMenuItem contextMenu_ReadItem;

		private ContextMenuStrip contextMenuNewMessage;

		private ToolStripMenuItem contextMenu_OpenMessage3;

		private ToolStripMenuItem contextMenu_ReplyMessage3;

		private ToolStripSeparator fifteenthSeparator;

		private ToolStripMenuItem contextMenu_OpenItem2;

		private ToolStripMenuItem contextMenu_OpenRating2;

		private ToolStripSeparator sixteenthSeparator;

		private ToolStripMenuItem contextMenu_UnreadMessage;

		private ToolStripMenuItem contextMenu_ReadMessage;

		private ToolStripSeparator seventeenthSeparator;

		private ToolStripMenuItem contextMenu_DeleteMessage;

		private ToolStripMenuItem contextMenu_DeleteAllMessage;

		private ToolStripSeparator eighteenthSeparator;

		private ToolStripMenuItem toolStripMenuItem_ShortCutF10;

		private ToolStripMenuItem toolStripMenuItemNetbanks;

		private ToolStripMenuItem openNetbankYucho;

		private ToolStripMenuItem openNetbankMUFG;

		private ToolStripMenuItem openNetbankMizuho;

		private ToolStripMenuItem openNetbankSumitomo;

		private ToolStripMenuItem openNetbankRisona;

		private ToolStripMenuItem openNetbankJNB;

		private ToolStripMenuItem openNetbankSBI;

		private ToolStripMenuItem openNetbankRakuten;

		private ToolStripMenuItem openNetbankShinsei;

		private ToolStripSeparator nineteenthSeparator;

		private ToolStripMenuItem toolStripMenuItemCorporate;

		private ToolStripMenuItem linkSeltavan;

		private ToolStripMenuItem linkWelvaTix2;

		private ToolStripMenuItem toolStripMenuItem_ShortCutCD;

		private ToolStripMenuItem toolStripMenuItem_ShortCutCF;

		private ToolStripSeparator twentiethSeparator;

		private ToolStripSeparator twentyFirstSeparator;

		private ToolStripMenuItem contextMenu_RefreshMessage2;

		private Button loadCurrentMessageButton;

		private ToolStripMenuItem toolStripMenuItem_ShortcutCR;

		private ToolStripMenuItem toolStripMenuItem_ShortcutCO;

		protected TabPage currentTab;

		protected Label benefitLabel;

		protected Label costLabel;

		protected TextBox BenefitBox;

		protected TextBox CostBox;

		protected Label activeTabDateLabel;

		protected Label activeTabStatusLabel;

		protected Button openPriceDetailButton;

		protected ComboBox UnitCombo;

		protected ToolStripButton launchBidderButton;

		protected ToolStripButton openRelistFormButton;

		protected ToolStripButton launchSellerButton;

		private ToolStripSeparator twentySecondSeparator;

		private ToolStripSeparator twentyThirdSeparator;

		private ToolStripSeparator twentyFourthSeparator;

		protected TabPage completedTab;

		private ToolStripMenuItem contextMenu_ReplyMessage2;

		private ToolStripMenuItem toolStripMenuItem_ShortcutF1;

		private ToolStripMenuItem toolStripMenuItem_ShortcutF2;

		private ToolStripMenuItem toolStripMenuItem_ShortcutCE;

		private ToolStripSeparator twentyFifthSeparator;

		private ToolStripMenuItem toolStripMenuItem_BiddingList;

		private ToolStripMenuItem toolStripMenuItem_WonList;

		private ToolStripMenuItem toolStripMenuItem_PaymentList;

		public ToolStripMenuItem toolStripMenuItem_ShortcutCW;

		private Timer completedReadTimer;

		private ToolStripMenuItem contextMenu_UnreadItem2;

		private ToolStripMenuItem contextMenu_ReadItem2;

		private ToolStripSeparator twentySixthSeparator;

		private FolderBrowserDialog folderBrowserDialog;

		private ContextMenuStrip contextMenuMessage;

		private ToolStripMenuItem toolStripMenuItem_CopyText;

		private ToolStripSeparator twentySeventhSeparator;

		private ToolStripMenuItem toolStripMenuItem_CopyName;

		private ToolStripMenuItem toolStripMenuItem_CopyZipcode;

		private ToolStripMenuItem toolStripMenuItem_CopyAddress;

		private ToolStripMenuItem toolStripMenuItem_CopyTel;

		private ToolStripMenuItem toolStripMenuItem_CopyCustomerMemo;

		private ToolStripMenuItem toolStripMenuItem_CopyMail;

		private ToolStripMenuItem toolStripMenuItem_CopyShipcode;

		private ToolStripMenuItem toolStripMenuItem_CopyCustom1;

		private ToolStripMenuItem toolStripMenuItem_CopyCustom2;

		private ToolStripMenuItem toolStripMenuItem_CopyCustom3;

		private ToolStripMenuItem toolStripMenuItem_CopyMemo;

		private ToolStripSeparator twentyEighthSeparator;

		private ToolTip hintToolTip;

		private ToolStripMenuItem toolstripMenuItem_ShortCutF9;

		private ToolStripMenuItem toolstripMenuItem_ShortCutSF9;

		private ToolStripSeparator twentyNinthSeparator;

		private ToolStripMenuItem contextMenu_ExportLabel;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvSimple;

		private ToolStripSeparator thirtiethSeparator;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvYamatoB2;

		private ToolStripSeparator thirtyFirstSeparator;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvYubinAddress;

		private ToolStripSeparator thirtySecondSeparator;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvSagawa;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvYamatoB2Mail;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvYupack;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvSagawaMail;

		private ToolStripSeparator thirtyThirdSeparator;

		private ToolStripMenuItem toolStripMenuItemTraces;

		private ToolStripMenuItem openTraceYamato;

		private ToolStripMenuItem openTraceYubin;

		private ToolStripMenuItem openTraceSagawa;

		internal TextBox ItemTitleBox;

		internal TextBox TotalPriceBox;

		private ToolStripSeparator thirtyFourthSeparator;

		private ToolStripMenuItem toolStripMenuItem_Backup;

		private Button openClickPostButton;

		internal TabControl MainTabs;

		private ToolStripMenuItem toolStripMenuItem_ExportCSV;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvWebYupackPrint;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvWebYupackPrintAddress;

		private ToolStripSeparator thirtyFifthSeparator;

		private ToolStripMenuItem toolStripMenuItem_ImportCSV;

		private OpenFileDialog csvOpenDialog;

		private ToolStripMenuItem toolStripMenuItem_ExportCsvClickpost;

		private DataGridViewTextBoxColumn newMessageAID;

		private DataGridViewTextBoxColumn newMessageTitle;

		private DataGridViewTextBoxColumn newMessageSubject;

		private DataGridViewTextBoxColumn newMessageYID;

		private DataGridViewTextBoxColumn newMessageDate;

		private DataGridViewTextBoxColumn newMessagePosition;

		private DataGridViewTextBoxColumn newMessage;

		private DataGridViewTextBoxColumn newMessageBold;

		private DataGridViewTextBoxColumn sentMessageAID;

		private DataGridViewTextBoxColumn sentMessageItem;

		private DataGridViewTextBoxColumn sentMessageSubject;

		private DataGridViewTextBoxColumn sentMessageYID;

		private DataGridViewTextBoxColumn sentMessageDate;

		private DataGridViewTextBoxColumn sentMessagePosition;

		private DataGridViewTextBoxColumn sentMessage;

		private DataGridViewTextBoxColumn completedIcon;

		private DataGridViewTextBoxColumn completedAID;

		private DataGridViewTextBoxColumn completedTitle;

		private DataGridViewTextBoxColumn completedYID;

		private DataGridViewTextBoxColumn completedRating;

		private DataGridViewTextBoxColumn completedName;

		private DataGridViewTextBoxColumn completedPrice;

		private DataGridViewTextBoxColumn completedQuantity;

		private DataGridViewTextBoxColumn completedDate;

		private DataGridViewTextBoxColumn completedCompletedDate;

		private DataGridViewTextBoxColumn completedMemo;

		private DataGridViewTextBoxColumn completedOld;

		private DataGridViewTextBoxColumn completedStore;

		private DataGridViewTextBoxColumn completedBold;

		private DataGridViewTextBoxColumn completedStatusSort;

		private DataGridViewTextBoxColumn currentColumnIcon;

		private DataGridViewTextBoxColumn currentColumnAID;

		private DataGridViewTextBoxColumn currentColumnTitle;

		private DataGridViewTextBoxColumn currentColumnYID;

		private DataGridViewTextBoxColumn currentColumnRating;

		private DataGridViewTextBoxColumn currentColumnName;

		private DataGridViewTextBoxColumn currentColumnPrice;

		private DataGridViewTextBoxColumn currentColumnQuantity;

		private DataGridViewTextBoxColumn currentColumnDate;

		private DataGridViewTextBoxColumn currentColumnCompletedDate;

		private DataGridViewTextBoxColumn currentColumnMemo;

		private DataGridViewTextBoxColumn currentColumnOld;

		private DataGridViewTextBoxColumn currentColumnStore;

		private DataGridViewTextBoxColumn currentColumnBold;

		private DataGridViewTextBoxColumn currentColumnSortStatus;

		internal TextBox ShipCodeBox;

		private DataGridViewTextBoxColumn messageViewID;

		private DataGridViewTextBoxColumn messageViewSender;

		private DataGridViewTextBoxColumn messageViewSubject;

		private DataGridViewTextBoxColumn messageViewDate;

		private DataGridViewTextBoxColumn messageViewMessage;

		private ToolStripButton openMultiShippingFormButton;

		/// <summary>
		/// The optional argument defaults to 1, so a parameterless call builds the seller layout.
		/// Passing 0 gives the bidder layout.
		/// </summary>
		public MainForm(int mode = 1)
		{
			// Creates every control field used below. Each later line dereferences those fields,
			// so nothing may move above this call.
			InitializeComponent();
			ListingMode = mode;
			// The caption ends in "Seller" only when the mode is exactly 1. For example, mode 0
			// yields the fixed prefix, "2.92", " BETA for " and then "Bidder".
			Text = "取引ナビブラウザ" + AppVersion + " BETA for " + ((ListingMode == 1) ? "Seller" : "Bidder");
			// Each grid binds to a distinct table. Changes made to a table's rows later show up in
			// its grid without rebinding.
			AuctionGrid.DataSource = CurrentItemsTable;
			messageViewGrid.DataSource = messagesTable;
			NewMessageGrid.DataSource = NewMessagesTable;
			SentMessageGrid.DataSource = SentMessagesTable;
			CompletedGrid.DataSource = CompletedItemsTable;
			ShippingCombo.DataSource = ShippingMethods;
			PaymentCombo.DataSource = PaymentMethodsTable;
			// Binding a DataSource lets a ComboBox pick an item on its own. Setting -1 afterward
			// leaves both combos with no selection until the user or code chooses one.
			ShippingCombo.SelectedIndex = -1;
			PaymentCombo.SelectedIndex = -1;
			// Copies the grid's current font and style, so later changes to the grid font do not
			// alter this instance.
			normalFont = new Font(AuctionGrid.Font, AuctionGrid.Font.Style);
			// ORs the Bold flag into the existing style, so other bits such as italic are kept.
			// For a Regular font (0), 0 | Bold (1) gives Bold.
			boldFont = new Font(AuctionGrid.Font, AuctionGrid.Font.Style | FontStyle.Bold);
			// Runs only for mode 0. It retitles both list tabs and the counterpart column, swaps
			// which launcher button is visible, and hides the cost, benefit, price-detail, unit,
			// relist, multi-shipping, click-post and CSV-import controls.
			if (ListingMode == 0)
			{
				currentTab.Text = "取引中リスト（落札分）";
				completedTab.Text = "取引完了リスト（落札分）";
				// Both grids get the same header, so the current and completed lists label the
				// counterpart column alike.
				currentColumnYID.HeaderText = "出品者";
				completedYID.HeaderText = "出品者";
				// Exactly one of the two launcher buttons ends up visible in this mode. In mode 1,
				// the designer settings decide which is visible.
				launchBidderButton.Visible = false;
				launchSellerButton.Visible = true;
				// The import item and its separator are hidden together, which avoids leaving a
				// stray separator line in the menu.
				toolStripMenuItem_ImportCSV.Visible = false;
				thirtyFifthSeparator.Visible = false;
				openMultiShippingFormButton.Visible = false;
				openRelistFormButton.Visible = false;
				UnitCombo.Visible = false;
				benefitLabel.Visible = false;
				activeTabStatusLabel.Visible = false;
				activeTabDateLabel.Visible = false;
				costLabel.Visible = false;
				openPriceDetailButton.Visible = false;
				CostBox.Visible = false;
				BenefitBox.Visible = false;
				openClickPostButton.Visible = false;
			}
			// DoubleBuffered is a non-public instance property on Control, so it is reached
			// through reflection with NonPublic | Instance. Setting it to true makes the grid
			// paint off-screen first, which cuts flicker when many rows redraw.
			typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(AuctionGrid, true, null);
			// Only the two item grids get double buffering. The message grids keep the default
			// painting.
			typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(CompletedGrid, true, null);
		}

		/// <summary>
		/// Binds to the exported LaunchInternetControlPanel function of the Internet Options
		/// control-panel module. The function opens that dialog owned by the window handle passed
		/// in. It is static, so callers need no form instance.
		/// </summary>
		[DllImport("inetcpl.cpl")]
		public static extern bool LaunchInternetControlPanel(IntPtr parent);
	}
}
