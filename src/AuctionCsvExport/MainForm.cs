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
		/// Version string sent with the version-check request; the URL below expects it appended
		/// after "version=".
		/// </summary>
		private const string AppVersion = "2.92";

		/// <summary>
		/// The query parameter is left open so the version can be concatenated directly, with no
		/// separator in between.
		/// </summary>
		private const string VersionCheckUrl = "http://www.vendor-site.example/software/navibrowser/beta_check?version=";

		private const string ZipCodeSearchUrl = "https://www.post.japanpost.jp/cgi-zip/zipcode.php";

		/// <summary>
		/// Per-process registry feature keys for the WebBrowser control. Values written under these
		/// keys pick the rendering engine and document mode the embedded browser uses; they take
		/// effect for controls created after the value is written.
		/// </summary>
		private const string BrowserEmulationKey = "Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION";

		private const string DocumentCompatibleModeKey = "Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_DOCUMENT_COMPATIBLE_MODE";

		internal int ListingMode;

		private FetchStep fetchStep;

		private bool fetchMessagesAfterList;

		private DownloadControlHost host;

		private int pageIndex;

		private Dictionary<string, AuctionItem> itemsByKey = new Dictionary<string, AuctionItem>();

		private List<AuctionItem> itemRecords = new List<AuctionItem>();

		/// <summary>
		/// Queue of URLs still to fetch. It has no initializer, so it stays null until assigned,
		/// and any use before that will throw.
		/// </summary>
		private List<string> pendingUrls;

		private string storedAuctionIds = "";

		private List<ItemSummary> auctionRecords = new List<ItemSummary>();

		private int newMessageCount;

		private int sortDirection;

		private List<string> urlHistory = new List<string>();

		private List<MailMessage> bidRecords = new List<MailMessage>();

		internal DataTable CurrentItemsTable = new DataTable();

		internal DataTable messagesTable = new DataTable();

		internal DataTable NewMessagesTable = new DataTable();

		internal DataTable SentMessagesTable = new DataTable();

		internal DataTable CompletedItemsTable = new DataTable();

		internal DataTable ShippingMethods = new DataTable();

		internal DataTable PaymentMethodsTable = new DataTable();

		internal SQLiteDataAdapter ShippingAdapter;

		internal SQLiteDataAdapter PaymentAdapter;

		internal SalesDatabase Database;

		internal AuctionItem OrderInfo;

		internal Buyer CurrentBuyer;

		private bool isDirty;

		private bool isNewBuyer;

		/// <summary>
		/// Maps column names to grid column positions. A lookup of an unknown name will throw, so
		/// callers need ContainsKey or TryGetValue.
		/// </summary>
		private Dictionary<string, int> columnIndexes = new Dictionary<string, int>();

		private ItemSummary currentAuction;

		private Font boldFont;

		private Font normalFont;

		private List<ItemSummary> extraSelection = new List<ItemSummary>();

		internal string DataFolder = "";

		/// <summary>
		/// Eight row highlight colors given as HTML hex strings. Code that picks a color by index
		/// must keep it within 0..7.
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
		/// Japanese counter words for quantities, offered as unit choices. Their order is the index
		/// order, so reordering them changes which unit a stored index refers to.
		/// </summary>
		internal string[] countUnits = new string[10] { "個", "台", "点", "冊", "本", "枚", "件", "匹", "式", "セット" };

		internal Config AppConfig;

		internal ConfigDatabase ConfigDb;

		internal string[] MessageSubjectList;

		/// <summary>
		/// Rating levels ordered from best to worst. If code stores or compares ratings by
		/// position, that order is significant.
		/// </summary>
		internal string[] ratingLevels = new string[5] { "veryGood", "good", "normal", "bad", "veryBad" };

		private bool isChangingStatus = true;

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

		private ToolStripMenuItem fileMenu;

		private ToolStrip toolBar;

		private ToolStripButton loadAuctionButton;

		private ToolStripDropDownButton loadMessageButton;

		private ToolStripMenuItem editMenu;

		private ToolStripMenuItem viewMenu;

		private ToolStripMenuItem toolsMenu;

		private ToolStripMenuItem helpMenu;

		private ToolStripMenuItem openItemMenu;

		private ToolStripMenuItem copyUrlMenu;

		private ToolStripMenuItem saveMenu;

		private ToolStripMenuItem exportMenu;

		private ToolStripMenuItem printMenu;

		private ToolStripMenuItem refreshMenu;

		private ToolStripMenuItem settingsMenu;

		private ToolStripMenuItem closeMenu;

		private ToolStripButton loadAllButton;

		private ToolStripButton loadStopButton;

		private ToolStripMenuItem navigateMenu;

		private ToolStripMenuItem favoritesMenu;

		private ToolStripMenuItem historyMenu;

		private ToolStripMenuItem zoomMenu;

		private ToolStripMenuItem languageMenu;

		private ToolStripMenuItem themeMenu;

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

		private TextBox AutoInputTextBox;

		private Button openZipCheckerButton;

		private Label zipCodeLabel;

		private Panel resultPanel;

		private ToolStripMenuItem contextMenuEdit;

		private ToolStripSeparator firstSeparator;

		private Label auctionIdLabel;

		private TextBox AuctionIdBox;

		private ToolStripMenuItem contextOpenMenu;

		private ToolStripMenuItem contextCopyMenu;

		private ToolStripButton openMultiSendFormButton;

		private ToolStripMenuItem contextSaveMenu;

		private ToolStripMenuItem contextPrintMenu;

		private ToolStripMenuItem contextDeleteMenu;

		private ToolStripMenuItem contextRenameMenu;

		private ToolStripMenuItem contextMoveMenu;

		private ToolStripMenuItem contextSortMenu;

		private ToolStripSeparator secondSeparator;

		private ToolStripMenuItem contextSelectAllMenu;

		private ToolStripMenuItem contextFilterMenu;

		private ToolStripMenuItem contextRefreshMenu;

		private ToolStripMenuItem contextExportMenu;

		private ToolStripSeparator thirdSeparator;

		private ToolStripMenuItem contextDetailMenu;

		private ToolStripMenuItem contextHideMenu;

		private LinkLabel helpLinkLabel;

		private ContextMenuStrip linkContextMenu;

		private ToolStripMenuItem linkOpenMenu;

		private ToolStripMenuItem linkCopyMenu;

		private ToolStripSeparator fourthSeparator;

		private ToolStripMenuItem linkSaveMenu;

		private ToolStripSeparator fifthSeparator;

		private ToolStripMenuItem linkBookmarkMenu;

		private ToolStripMenuItem linkShareMenu;

		private ToolStripMenuItem linkPrintMenu;

		private ToolStripMenuItem linkDeleteMenu;

		private ToolStripSeparator sixthSeparator;

		private ToolStripMenuItem linkPropertiesMenu;

		private ToolStripSeparator seventhSeparator;

		private ToolStripMenuItem linkRefreshMenu;

		private ContextMenuStrip tabContextMenu;

		private ToolStripSeparator eighthSeparator;

		private ToolStripMenuItem tabCloseMenu;

		private ToolStripMenuItem tabCloseOthersMenu;

		private ToolStripSeparator ninthSeparator;

		private ToolStripMenuItem tabDuplicateMenu;

		private ToolStripMenuItem tabPinMenu;

		private ToolStripMenuItem importMenuItem;

		internal TextBox AddressBox;

		internal TextBox NameBox;

		internal TextBox Custom1Box;

		internal TextBox MailBox;

		internal TextBox Custom3Box;

		internal TextBox Custom2Box;

		internal TextBox PhoneBox;

		private ToolStripMenuItem toolsOptionsMenu;

		private ToolStripMenuItem toolsClearMenu;

		private ToolStripSeparator tenthSeparator;

		private ToolStripMenuItem toolsExportMenu;

		private ToolStripSeparator eleventhSeparator;

		private ToolStripMenuItem toolsImportMenu;

		private ToolStripMenuItem toolsBackupMenu;

		private ToolStripMenuItem toolsRestoreMenu;

		private ToolStripSeparator twelfthSeparator;

		private ToolStripMenuItem toolsAboutMenu;

		private ToolStripStatusLabel progressStatusLabel;

		private ToolStripProgressBar progressBar;

		private Button copyAddressButton;

		internal TextBox ZipCodeBox;

		private ToolStripButton SaveButton;

		private ToolStripButton openMultiRatingFormButton;

		internal ToolStripComboBox StatusCombo;

		private ToolStripMenuItem windowMenu;

		private ToolStripMenuItem FileMenuItem;

		private ToolStripMenuItem EditMenuItem;

		private ToolStripMenuItem ViewMenuItem;

		private ToolStripSeparator thirteenthSeparator;

		private ToolStripMenuItem windowCascadeMenu;

		private ToolStripMenuItem windowMinimizeMenu;

		private ToolStripMenuItem windowMaximizeMenu;

		private ToolStripMenuItem windowRestoreMenu;

		private ToolStripMenuItem windowListMenu;

		private ToolStripMenuItem windowFocusMenu;

		private ToolStripStatusLabel lastStatusLabel;

		private SaveFileDialog csvSaveDialog;

		internal Label Custom1Label;

		internal Label Custom3Label;

		internal Label Custom2Label;

		private ToolStripButton openManualRegistrationButton;

		private Timer currentReadTimer;

		private ToolStripSeparator fourteenthSeparator;

		private ToolStripMenuItem recentMenu;

		private ToolStripMenuItem recentClearMenu;

		private ContextMenuStrip recentContextMenu;

		private ToolStripMenuItem recentOpenMenu;

		private ToolStripMenuItem recentPinMenu;

		private ToolStripSeparator fifteenthSeparator;

		private ToolStripMenuItem recentRemoveMenu;

		private ToolStripMenuItem recentCopyMenu;

		private ToolStripSeparator sixteenthSeparator;

		private ToolStripMenuItem recentFirstMenu;

		private ToolStripMenuItem recentSecondMenu;

		private ToolStripSeparator seventeenthSeparator;

		private ToolStripMenuItem recentThirdMenu;

		private ToolStripMenuItem recentFourthMenu;

		private ToolStripSeparator eighteenthSeparator;

		private ToolStripMenuItem BillingMenuItem;

		private ToolStripMenuItem recentSixthMenu;

		private ToolStripMenuItem recentSeventhMenu;

		private ToolStripMenuItem recentEighthMenu;

		private ToolStripMenuItem recentNinthMenu;

		private ToolStripMenuItem recentTenthMenu;

		private ToolStripMenuItem recentEleventhMenu;

		private ToolStripMenuItem recentTwelfthMenu;

		private ToolStripMenuItem recentThirteenthMenu;

		private ToolStripMenuItem recentFourteenthMenu;

		private ToolStripMenuItem recentFifteenthMenu;

		private ToolStripSeparator nineteenthSeparator;

		private ToolStripMenuItem exportCsvMenu;

		private ToolStripMenuItem exportXmlMenu;

		private ToolStripMenuItem exportPdfMenu;

		private ToolStripMenuItem exportExcelMenu;

		private ToolStripMenuItem exportPrintMenu;

		private ToolStripSeparator twentiethSeparator;

		private ToolStripSeparator twentyFirstSeparator;

		private ToolStripMenuItem resetButtonMenu;

		private Button loadCurrentMessageButton;

		private ToolStripMenuItem helpMenuItem;

		private ToolStripMenuItem aboutMenuItem;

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

		private ToolStripMenuItem completedOpenMenu;

		private ToolStripMenuItem completedCopyMenu;

		private ToolStripMenuItem completedSaveMenu;

		private ToolStripMenuItem completedPrintMenu;

		private ToolStripSeparator twentyFifthSeparator;

		private ToolStripMenuItem completedDeleteMenu;

		private ToolStripMenuItem completedRefreshMenu;

		private ToolStripMenuItem completedFilterMenu;

		public ToolStripMenuItem PublicMenuItem;

		private Timer completedReadTimer;

		private ToolStripMenuItem completedSortMenu;

		private ToolStripMenuItem completedExportMenu;

		private ToolStripSeparator twentySixthSeparator;

		private FolderBrowserDialog folderBrowserDialog;

		private ContextMenuStrip folderContextMenu;

		private ToolStripMenuItem folderOpenMenu;

		private ToolStripSeparator twentySeventhSeparator;

		private ToolStripMenuItem folderCreateMenu;

		private ToolStripMenuItem folderRenameMenu;

		private ToolStripMenuItem folderDeleteMenu;

		private ToolStripMenuItem folderMoveMenu;

		private ToolStripMenuItem folderCopyMenu;

		private ToolStripMenuItem folderPropertiesMenu;

		private ToolStripMenuItem folderRefreshMenu;

		private ToolStripMenuItem folderSortMenu;

		private ToolStripMenuItem folderFilterMenu;

		private ToolStripMenuItem folderExportMenu;

		private ToolStripMenuItem folderImportMenu;

		private ToolStripSeparator twentyEighthSeparator;

		private ToolTip hintToolTip;

		private ToolStripMenuItem HelpMenuItem;

		private ToolStripMenuItem OptionsMenuItem;

		private ToolStripSeparator twentyNinthSeparator;

		private ToolStripMenuItem hintSaveMenu;

		private ToolStripMenuItem hintPrintMenu;

		private ToolStripSeparator thirtiethSeparator;

		private ToolStripMenuItem hintDeleteMenu;

		private ToolStripSeparator thirtyFirstSeparator;

		private ToolStripMenuItem hintRefreshMenu;

		private ToolStripSeparator thirtySecondSeparator;

		private ToolStripMenuItem hintFilterMenu;

		private ToolStripMenuItem hintSortMenu;

		private ToolStripMenuItem hintExportMenu;

		private ToolStripMenuItem hintImportMenu;

		private ToolStripSeparator thirtyThirdSeparator;

		private ToolStripMenuItem hintMoveMenu;

		private ToolStripMenuItem hintRenameMenu;

		private ToolStripMenuItem hintPropertiesMenu;

		private ToolStripMenuItem hintShareMenu;

		internal TextBox ItemTitleBox;

		internal TextBox TotalPriceBox;

		private ToolStripSeparator thirtyFourthSeparator;

		private ToolStripMenuItem ToolsMenuItem;

		private Button openClickPostButton;

		internal TabControl MainTabs;

		private ToolStripMenuItem tabNewMenu;

		private ToolStripMenuItem tabRenameMenu;

		private ToolStripMenuItem tabMoveMenu;

		private ToolStripSeparator thirtyFifthSeparator;

		private ToolStripMenuItem tabDeleteMenu;

		private OpenFileDialog csvOpenDialog;

		private ToolStripMenuItem tabRefreshMenu;

		private DataGridViewTextBoxColumn itemIdColumn;

		private DataGridViewTextBoxColumn itemTitleColumn;

		private DataGridViewTextBoxColumn itemPriceColumn;

		private DataGridViewTextBoxColumn itemQuantityColumn;

		private DataGridViewTextBoxColumn itemStatusColumn;

		private DataGridViewTextBoxColumn itemDateColumn;

		private DataGridViewTextBoxColumn itemSellerColumn;

		private DataGridViewTextBoxColumn itemBuyerColumn;

		private DataGridViewTextBoxColumn itemCategoryColumn;

		private DataGridViewTextBoxColumn itemConditionColumn;

		private DataGridViewTextBoxColumn itemShippingColumn;

		private DataGridViewTextBoxColumn itemFeeColumn;

		private DataGridViewTextBoxColumn itemTotalColumn;

		private DataGridViewTextBoxColumn itemDeadlineColumn;

		private DataGridViewTextBoxColumn itemNoteColumn;

		private DataGridViewTextBoxColumn itemMemoColumn;

		private DataGridViewTextBoxColumn bidIdColumn;

		private DataGridViewTextBoxColumn bidAmountColumn;

		private DataGridViewTextBoxColumn sellerNameColumn;

		private DataGridViewTextBoxColumn bidderNameColumn;

		private DataGridViewTextBoxColumn bidDateColumn;

		private DataGridViewTextBoxColumn bidStatusColumn;

		private DataGridViewTextBoxColumn bidNoteColumn;

		private DataGridViewTextBoxColumn historyIdColumn;

		private DataGridViewTextBoxColumn historyTitleColumn;

		private DataGridViewTextBoxColumn completedMemoColumn;

		private DataGridViewTextBoxColumn historyPriceColumn;

		private DataGridViewTextBoxColumn historyStatusColumn;

		private DataGridViewTextBoxColumn historySellerColumn;

		private DataGridViewTextBoxColumn historyBuyerColumn;

		private DataGridViewTextBoxColumn historyNoteColumn;

		private DataGridViewTextBoxColumn historyMemoColumn;

		private DataGridViewTextBoxColumn pendingIdColumn;

		private DataGridViewTextBoxColumn pendingSellerColumn;

		private DataGridViewTextBoxColumn pendingTitleColumn;

		private DataGridViewTextBoxColumn pendingPriceColumn;

		private DataGridViewTextBoxColumn pendingDateColumn;

		private DataGridViewTextBoxColumn pendingStatusColumn;

		private DataGridViewTextBoxColumn pendingNoteColumn;

		private DataGridViewTextBoxColumn completedIdColumn;

		private DataGridViewTextBoxColumn completedTitleColumn;

		private DataGridViewTextBoxColumn completedPriceColumn;

		private DataGridViewTextBoxColumn completedDateColumn;

		private DataGridViewTextBoxColumn completedStatusColumn;

		private DataGridViewTextBoxColumn completedNoteColumn;

		internal TextBox ShipCodeBox;

		private DataGridViewTextBoxColumn sellerIdColumn;

		private DataGridViewTextBoxColumn sellerTitleColumn;

		private DataGridViewTextBoxColumn sellerPriceColumn;

		private DataGridViewTextBoxColumn sellerDateColumn;

		private DataGridViewTextBoxColumn sellerStatusColumn;

		private ToolStripButton openMultiShippingFormButton;

		/// <summary>
		/// Creates the main window in seller mode (1, the default) or buyer mode (0). The title
		/// treats any mode other than 1 as the buyer ("Bidder") label, but the buyer-specific
		/// relabeling below runs only for exactly 0, so other values get a buyer title with seller
		/// layout.
		/// </summary>
		public MainForm(int mode = 1)
		{
			InitializeComponent();
			ListingMode = mode;
			Text = "取引ナビブラウザ" + AppVersion + " BETA for " + ((ListingMode == 1) ? "Seller" : "Bidder");
			// Each grid is bound to its own DataTable field. Code that refills these tables must
			// clear and reload the same instances rather than assign new tables, or the grids stay
			// bound to the old, stale objects.
			AuctionGrid.DataSource = CurrentItemsTable;
			messageViewGrid.DataSource = messagesTable;
			NewMessageGrid.DataSource = NewMessagesTable;
			SentMessageGrid.DataSource = SentMessagesTable;
			CompletedGrid.DataSource = CompletedItemsTable;
			ShippingCombo.DataSource = ShippingMethods;
			PaymentCombo.DataSource = PaymentMethodsTable;
			// Setting SelectedIndex to -1 after binding leaves both combos empty instead of
			// auto-selecting the first shipping or payment row. If these lines moved above the
			// DataSource assignments, binding would select the first row again.
			ShippingCombo.SelectedIndex = -1;
			PaymentCombo.SelectedIndex = -1;
			// Both fonts are derived from the grid's designer font, so they exist only after
			// InitializeComponent. The bold variant keeps the original style bits and adds Bold,
			// so an italic grid font yields bold italic. Both are new Font objects owned by this
			// form.
			normalFont = new Font(AuctionGrid.Font, AuctionGrid.Font.Style);
			boldFont = new Font(AuctionGrid.Font, AuctionGrid.Font.Style | FontStyle.Bold);
			// In buyer mode the two list tabs and the counterpart column headers are retitled to
			// refer to won lots and the seller, and the seller-only controls on the active-list
			// tab are hidden. This has to run after InitializeComponent, which creates these
			// controls and sets their seller-mode defaults.
			if (ListingMode == 0)
			{
				currentTab.Text = "取引中リスト（落札分）";
				completedTab.Text = "取引完了リスト（落札分）";
				pendingSellerColumn.HeaderText = "出品者";
				sellerNameColumn.HeaderText = "出品者";
				launchBidderButton.Visible = false;
				launchSellerButton.Visible = true;
				tabDeleteMenu.Visible = false;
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
			// DoubleBuffered is a protected property of Control, so it can only be set from
			// outside through reflection with NonPublic binding. Turning it on cuts flicker when
			// large grids repaint or are recolored. If the property lookup returned null, SetValue
			// would throw here and abort construction.
			typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(AuctionGrid, true, null);
			// The completed-deals grid gets the same double buffering; the other grids keep the
			// default and may flicker on heavy redraws.
			typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(CompletedGrid, true, null);
		}

		/// <summary>
		/// Opens the Internet Options control panel from inetcpl.cpl. The parent handle owns the
		/// dialog, and IntPtr.Zero gives it no owner.
		/// </summary>
		[DllImport("inetcpl.cpl")]
		public static extern bool LaunchInternetControlPanel(IntPtr parent);
	}
}
