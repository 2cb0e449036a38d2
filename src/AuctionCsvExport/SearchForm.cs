using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using WelvaTix.NaviBrowser.Data;

namespace AuctionCsvExport
{
    /// <summary>
    /// The search window has three tabs: messages, auctions and customers. Each tab's results stay
    /// in its own DataTable across tab switches until the next search or reset.
    /// </summary>
    public class SearchForm : System.Windows.Forms.Form
    {
		#region "変数宣言"
		private MainForm mainForm;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageAuction;
		private System.Windows.Forms.DataGridView AuctionResult;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TabPage tabPageMessage;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Button auctionSearch;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker auctionTo;
		private System.Windows.Forms.DateTimePicker auctionFrom;
		private System.Windows.Forms.TextBox auctionPriceTo;
		private System.Windows.Forms.TextBox auctionPriceFrom;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox auctionKeyword;
		private System.Windows.Forms.ComboBox auctionParam;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox exceptSender;
		private System.Windows.Forms.Button messageSearch;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DateTimePicker messageTo;
		private System.Windows.Forms.DateTimePicker messageFrom;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox messageKeyword;
		private System.Windows.Forms.DataGridView MessageResult;
		private System.Windows.Forms.TabPage tabPageCustomer;
		private System.Windows.Forms.CheckBox auctionDateRange;
		private System.Windows.Forms.CheckBox auctionPriceRange;
		private System.Windows.Forms.TextBox auctionText;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox messageTarget;
		private System.Windows.Forms.CheckBox messageRange;
		private System.Windows.Forms.Button messageReset;
		private System.Windows.Forms.TextBox messageText;
		private System.Windows.Forms.Button auctionReset;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button customerReset;
		private System.Windows.Forms.Button customerSearch;
		private System.Windows.Forms.TextBox customerKeyword;
		private System.Windows.Forms.ComboBox customerParam;
		private System.Windows.Forms.DataGridView customerResult;
		private System.Windows.Forms.DataGridView customerAuction;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel resultStatus;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnAID;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnTitle;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnYID;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnRating;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnQuantity;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnEndtime;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnShipcode;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnCustom1;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnCustom2;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnCustom3;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnMemo;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnCompleted;
		private System.Windows.Forms.DataGridViewTextBoxColumn auctionColumnCompletedDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnSender;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnSubject;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnAID;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnTitle;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnCompleted;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnMessage;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageColumnYID;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem shortcutKeyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Message;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Auction;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Customer;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionAID;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionTitle;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionYID;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionRating;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionQuantity;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionEndtime;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionCompleted;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionCompletedDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn customersAuctionMemo;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnYID;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnName;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnZipcode;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnAddress;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnTel;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnEval;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnMail;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnMemo;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumnCreated;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem selectItemToolStripMenuItem;
		//投稿またはメッセージを検索した結果の格納先
        internal DataTable auctionData = new DataTable();
        internal DataTable messageData = new DataTable();
        internal DataTable customerData = new DataTable();
        internal DataTable customerAuctionData = new DataTable();

        #endregion

        //[1] フォームのコンストラクタ
        public SearchForm(MainForm parent)
        {
            //[1-1] InitializeComponentプロシージャを呼び出し
			InitializeComponent();

            //[1-2] 検索画面のサイズを前回と同じにする
            if (Properties.AppSettings2.Default.SearchFormSize.Width != 0)
            {
                // A zero width is taken as no saved size yet, so the designer size is kept.
                this.Bounds = Properties.AppSettings2.Default.SearchFormSize;
            }

            //[1-3] 検索画面の各フレームのサイズを前回と同じにする
            if ( Properties.AppSettings2.Default.SearchItemPanelSize > 0 )
            {
                // Only positive distances are restored; a non-positive value leaves the designer's
                // SplitterDistance.
                this.splitContainer1.SplitterDistance = Properties.AppSettings2.Default.SearchItemPanelSize;
            }
            if ( Properties.AppSettings2.Default.SearchMessagePanelSize > 0 )
            {
                this.splitContainer2.SplitterDistance = Properties.AppSettings2.Default.SearchMessagePanelSize;
            }
            if ( Properties.AppSettings2.Default.SearchCustomerPanelSize > 0 )
            {
                this.splitContainer3.SplitterDistance = Properties.AppSettings2.Default.SearchCustomerPanelSize;
            }
    
            //[1-9] 親フォーム保存
            mainForm = parent;

			//[1-10]～[1-13] 検索結果を表示するデータテーブルは、最初の検索で列ができてから各一覧に設定する
			// (a grid bound to a table that has no columns yet does not map the columns the first
			// fill adds under Mono, and its SelectionChanged handlers then read empty cells).

            //[1-15] カスタムラベル名設定
            this.auctionColumnCustom1.HeaderText = mainForm.AppConfig.CustomLabel[0] ;
            // The custom labels are appended after the four designer items, so they sit at indices
            // 4 to 6, with memo at 7 and all fields at 8. This must match the switch in
            // AuctionSearchMethod, and CustomLabel needs at least three entries.
            this.auctionColumnCustom2.HeaderText = mainForm.AppConfig.CustomLabel[1] ;
            this.auctionColumnCustom3.HeaderText = mainForm.AppConfig.CustomLabel[2] ;
            this.auctionParam.Items.Add(mainForm.AppConfig.CustomLabel[0] );
            this.auctionParam.Items.Add(mainForm.AppConfig.CustomLabel[1] );
            this.auctionParam.Items.Add(mainForm.AppConfig.CustomLabel[2] );
            this.auctionParam.Items.Add("取引メモ");
            this.auctionParam.Items.Add("すべての項目");
        }
		
        //[2] フレームのロードプロシージャ
        private void SearchForm_Load(object sender, System.EventArgs e)
        {
			//[2-1] 全てのオークションコンボボックスに初期値を設定します。
			messageTarget.SelectedIndex  = 0;
			// The indices are set in Load, after the constructor has added auctionParam's custom
			// items.
			auctionParam.SelectedIndex   = 0;
            customerParam.SelectedIndex  = 0;
        }
		
        //[3] キーワード検索メソッド
        private void MessageSearchMethod()
        {
			//[3-1] メッセージ表示をクリア
			this.messageText.Text = "";
			
			//[3-3] 投稿者名、日付セレクタの選択項目、オークションセレクタ、キーワードを使用して
			//[3-3] 描画用の投稿・メッセージを検索し、検索結果データテーブルに格納する。
			this.messageData.Clear();

			StringBuilder messageFilter = new StringBuilder();

			
			// "WHERE 1" is always true, so every later condition can start with " AND " without
			// tracking whether it is the first.
			messageFilter.Append("WHERE 1");
			if( messageKeyword.Text != "" )
			{
				// Quotes are doubled for the SQL literal, then "^" is escaped before "%" and "_"
				// so the carets added for them are not doubled again; for example 50%_off becomes
				// 50^%^_off, which matches the literal text under ESCAPE '^'.
				messageFilter.Append(" AND message LIKE '%" + messageKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
			}
			
			if( exceptSender.Checked == true )
			{
				messageFilter.Append(" AND sender == yid");
			}
			
			// Checked is the picker's own check box; when it is unchecked, no date condition is
			// added. Dates are compared as "yyyy-MM-dd HH:mm:ss" text. For example, 2015-03-01
			// gives the range 2015-03-01 00:00:00 to 2015-03-01 23:59:59.
			if( messageFrom.Checked == true)
			{
				// The range runs from the start of the From day to the end of the To day. The two
				// pickers are not swapped, so a To date earlier than From matches nothing.
				if( messageRange.Checked == true )
				{
					messageFilter.Append(" AND date >= '"
					              + messageFrom.Value.ToString("yyyy-MM-dd 00:00:00")
					              + "' AND date <= '"
					              + messageTo.Value.ToString("yyyy-MM-dd 23:59:59")
					              + "'");
				}
				else
				{
					messageFilter.Append(" AND date >= '" + messageFrom.Value.ToString("yyyy-MM-dd 00:00:00") + "' AND date <= '" + messageFrom.Value.ToString("yyyy-MM-dd 23:59:59") + "'");
				}
			}

			// The indices follow messageTarget's items: 0 all, 1 in progress, 2 completed, 3 new
			// messages, 4 sent messages. Only 3 and 4 add conditions on the messages themselves.
			if( messageTarget.SelectedIndex == 3 )
			{
				messageFilter.Append(" AND bold != -1 AND sender == yid");
			}
			else if( messageTarget.SelectedIndex == 4 )
			{
				messageFilter.Append(" AND bold != -1 AND sender != yid");
			}
			
			String itemFilter;
			// itemFilter is passed separately from messageFilter and limits the auctions. Index 0
			// adds no limit, index 2 keeps completed auctions only, and every other index,
			// including 3 and 4, keeps completed = 0.
			if( messageTarget.SelectedIndex == 0 )
			{
				itemFilter = "";
			}
			else if( messageTarget.SelectedIndex == 2 )
			{
				itemFilter = " WHERE completed = 1";
			}
			else
			{
				itemFilter = " WHERE completed = 0";
			}

			mainForm.Database.FillMessageSummaries(this.messageData, messageFilter.ToString(), itemFilter);
			// The table is bound after it is filled, as the constructor note requires; rebinding
			// on every search is harmless once the columns exist.
			this.MessageResult.DataSource = messageData;

			// Focus moves to the grid only when there are rows, so after an empty search the
			// cursor stays in the search conditions.
			if( this.messageData.Rows.Count > 0 )
			{
				this.resultStatus.Text = messageData.Rows.Count.ToString("#,0") + "件のメッセージが見つかりました";
				this.MessageResult.Focus();
			}
			else
			{
				this.resultStatus.Text = "検索条件に一致するメッセージはありません";
			}
        }

		//[4] オークション検索メソッド
        private void AuctionSearchMethod()
        {
			//[4-1] オークションのメッセージ表示をクリア
            this.auctionText.Text = "";
			
			//[4-2] オークション一覧表示用のデータテーブルをクリアします
			this.auctionData.Clear();

			//[4-3] キーワード検索処理
			//データテーブルセレクタと検索キーワード文字列を使用して
			//グリッド描画用のリストを作成し、検索結果を返します
			 StringBuilder whereClause = new StringBuilder();
			
			whereClause.Append("WHERE 1");
			if( auctionKeyword.Text != "")
			{
				// The indices follow auctionParam's item order: 0 to 3 are the designer items
				// (title, AID, partner ID, tracking number), 4 to 6 are the custom labels added in
				// the constructor, 7 is memo and 8 is all fields. Inserting a designer item shifts
				// every case after it.
				switch(auctionParam.SelectedIndex)
				{
					case 0:
						whereClause.Append(" AND base_title LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
						break;
					case 1:
						whereClause.Append(" AND aid        LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
						break;
					case 2:
						whereClause.Append(" AND yid        LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
						break;
					case 3:
						whereClause.Append(" AND shipcode   LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
						break;
					case 4:
						whereClause.Append(" AND custom1    LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
						break;
					case 5:
						whereClause.Append(" AND custom2    LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
						break;
					case 6:
						whereClause.Append(" AND custom3    LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
						break;
					case 7:
						whereClause.Append(" AND memo       LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'");
						break;
					default:
						// The ORs are grouped in parentheses so they combine with the earlier
						// "WHERE 1" and the later price and date ANDs as one condition.
						whereClause.Append(" AND (");
						whereClause.Append("base_title LIKE '%" + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR ");
						whereClause.Append("aid LIKE '%"        + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR ");
						whereClause.Append("yid LIKE '%"        + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR ");
						whereClause.Append("shipcode LIKE '%"   + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR ");
						whereClause.Append("custom1 LIKE '%"     + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR ");
						whereClause.Append("custom2 LIKE '%"     + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR ");
						whereClause.Append("custom3 LIKE '%"     + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR ");
						whereClause.Append("memo LIKE '%"       + auctionKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^')");
						break;
				}
			}

			// Price text is written as a quoted literal. Without the range box only From is used,
			// and To's text is ignored even if it is still filled.
			if( (auctionPriceFrom.Text != "") || (auctionPriceTo.Text != "")  )
			{
				if( auctionPriceRange.Checked == true )
				{
					if( auctionPriceFrom.Text != "" &&  auctionPriceTo.Text != "" )
					{
						whereClause.Append(" AND base_price >= '" + auctionPriceFrom.Text.Replace("'", "''")
						              + "' AND base_price <= '" + auctionPriceTo.Text.Replace("'", "''") + "'");
					}
					else if( auctionPriceFrom.Text != "" )
					{
						whereClause.Append(" AND base_price >= '" + auctionPriceFrom.Text.Replace("'", "''") + "'");
					}
					else if (auctionPriceTo.Text != "")
					{
						whereClause.Append(" AND base_price <= '" + auctionPriceTo.Text.Replace("'", "''") + "'");
					}
				}
				else
				{
					whereClause.Append(" AND base_price = '" + auctionPriceFrom.Text.Replace("'", "''") + "'");
				}
			}
			
			// This uses the same day-bound pattern as the message search, applied to endtime;
			// without the range box it covers the From day only.
			if( auctionFrom.Checked == true)
			{
				if( auctionDateRange.Checked == true )
				{
					whereClause.Append(" AND endtime >= '"
					              + auctionFrom.Value.ToString("yyyy-MM-dd 00:00:00")
					              + "' AND endtime <= '"
					              + auctionTo.Value.ToString("yyyy-MM-dd 23:59:59")
					              + "'");
				}
				else
				{
					whereClause.Append(" AND endtime >= '"
					              + auctionFrom.Value.ToString("yyyy-MM-dd 00:00:00")
					              + "' AND endtime <= '"
					              + auctionFrom.Value.ToString("yyyy-MM-dd 23:59:59")
					              + "'");
				}
			}
			
			mainForm.Database.FillItemsFiltered(this.auctionData, whereClause.ToString());
			this.AuctionResult.DataSource = auctionData;

			if( this.auctionData.Rows.Count > 0 )
			{
				this.resultStatus.Text = auctionData.Rows.Count.ToString("#,0") + "件のオークションが見つかりました";
				this.AuctionResult.Focus();
			}
			else
			{
				this.resultStatus.Text = "検索条件に一致するオークションはありません";
			}
        }

        //[5] カスタマー検索メソッド
        private void CustomerSearchMethod()
        {
            // The lower history grid is cleared too, because it belonged to the previously
            // selected customer.
            this.customerData.Clear();
            this.customerAuctionData.Clear();

            // An empty keyword passes an empty clause. No "WHERE 1" is needed, because at most one
            // condition is built.
            string sqlWhere = "";

            if ( customerKeyword.Text != "")
            {
                // The indices follow customerParam's items: 0 Yahoo!ID, 1 name, 2 zip code, 3
                // address, 4 phone, 5 mail, 6 memo; 7 (all fields) falls to default.
                switch (customerParam.SelectedIndex)
                {
                    case 0:
                        sqlWhere = "WHERE yid LIKE '%" + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'";
                        break;
                    case 1:
                        sqlWhere = "WHERE name LIKE '%" + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'";
                        break;
                    case 2:
                        sqlWhere = "WHERE zipcode LIKE '%" + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'";
                        break;
                    case 3:
                        sqlWhere = "WHERE address LIKE '%" + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'";
                        break;
                    case 4:
                        sqlWhere = "WHERE tel LIKE '%" + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'";
                        break;
                    case 5:
                        sqlWhere = "WHERE mail LIKE '%" + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'";
                        break;
                    case 6:
                        sqlWhere = "WHERE memo LIKE '%" + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'";
                        break;
                    default:
                        // The OR chain needs no parentheses because it is the whole clause.
                        sqlWhere = "WHERE yid LIKE '%"      + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR " +
                                          "name LIKE '%"     + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR " +
                                          "zipcode LIKE '%"   + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR " +
                                          "address LIKE '%"   + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR " +
                                          "tel LIKE '%"       + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR " +
                                          "mail LIKE '%"      + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^' OR " +
                                          "memo LIKE '%"     + customerKeyword.Text.Replace("'", "''").Replace("^", "^^").Replace("%", "^%").Replace("_", "^_") + "%' ESCAPE '^'";
                        break;
                }
            }

            mainForm.Database.FillCustomers( this.customerData, sqlWhere );
            this.customerResult.DataSource = customerData;

            if (this.customerData.Rows.Count > 0)
            {
                this.resultStatus.Text = customerData.Rows.Count.ToString("#,0") + "件のユーザーが見つかりました";
                this.customerResult.Focus();
            }
            else
            {
                this.resultStatus.Text = "検索条件に一致するユーザーはいません";
            }
        }

        /// <summary>
        /// Replaces the history table's rows with the auctions for one partner ID.
        /// </summary>
        private void SearchCustomerAuction( string yid )
        {
            this.customerAuctionData.Clear();
            mainForm.Database.FillItemHistory( this.customerAuctionData, yid );
            this.customerAuction.DataSource = customerAuctionData;
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The switch matches on page Name rather than index, because the designer TabIndex
            // values do not follow the page order. The status line shows the count of the results
            // kept in each tab's table, or stays blank when there are none.
            switch(tabControl.SelectedTab.Name)
            {
                case "tabPageMessage":
                    this.messageKeyword.Focus();
                    this.resultStatus.Text = this.messageData.Rows.Count > 0 ? this.messageData.Rows.Count.ToString("#,0") + "件のメッセージが見つかりました" : "";
                    break;
                case "tabPageAuction":
                    this.auctionKeyword.Focus();
                    this.resultStatus.Text = this.auctionData.Rows.Count > 0 ? this.auctionData.Rows.Count.ToString("#,0") + "件のオークションが見つかりました" : "";
                    break;
                case "tabPageCustomer":
                    this.customerKeyword.Focus();
                    this.resultStatus.Text = this.customerData.Rows.Count > 0 ? this.customerData.Rows.Count.ToString("#,0") + "件のユーザーが見つかりました" : "";
                    break;
                default:
                    break;
            }
        }

        //[11] 検索ボタンクリックイベントハンドラー
        //詳細:検索ボタンをクリックした際のイベントを処理します
        private void messageSearch_Click(object sender, System.EventArgs e)
        {
			MessageSearchMethod();
        }
        private void auctionSearch_Click(object sender, System.EventArgs e)
        {
            AuctionSearchMethod();
        }
        private void customerSearchButton_Click(object sender, EventArgs e)
        {
            CustomerSearchMethod();
        }

        //[12] 投稿の「キーワード」テキストボックスのキー押下時イベントハンドラー
        //詳細:キーボードイベントを処理します
        private void messageKeyword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //[12-1] もし「Enter」キーが押下されたかつキーワードが入力されていた場合
            if (e.KeyCode == Keys.Return)
            {
                // Enter searches only with a keyword, whereas the Search button runs with an empty
                // keyword and uses the other conditions alone.
                if(messageKeyword.Text != "")
                    MessageSearchMethod();
            }
        }

        private void auctionKeyword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (auctionKeyword.Text != "")
                    AuctionSearchMethod();
            }
        }

        private void customerKeyword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (customerKeyword.Text != "")
                    CustomerSearchMethod();
            }
        }

	    //[13] メッセージ検索用リセットボタンクリックイベントハンドラー
	    //詳細:ステータスセレクタと検索キーワードテキストボックスを初期化し、検索結果データテーブルクリアを実行します。
	    private void messageReset_Click(object sender, System.EventArgs e)
	    {
			//[13-1] 検索条件の「キーワード」テキストボックスを清掃します
			messageKeyword.Text = "";

			//[13-2] ステータスセレクタをリセット
			messageTarget.SelectedIndex = 0;

			//[13-3] 日付範囲選択ボックスクリア
			this.messageFrom.Checked  = false;
			
			//[13-3] 投稿者名欄OFF
			this.messageData.Clear();
			// Clearing the table empties the grid, while the range box and the To date keep their
			// state.
			this.exceptSender.Checked = false;

			//[13-6] メッセージ表示をクリア
			this.messageText.Text = "";
	    }

	    //[14] オークション検索用リセットボタンクリックイベントハンドラー
	    //詳細:ステータスセレクタと検索キーワードテキストボックスを初期化し、検索結果データテーブルクリアを実行します。
	    private void auctionReset_Click(object sender, System.EventArgs e)
	    {
			//[14-1] 検索条件の「キーワード」テキストボックスを清掃します
			this.auctionKeyword.Text  = "";
			
			this.auctionParam.SelectedIndex = 0;
			
			this.auctionPriceFrom.Text 	   = "";
			this.auctionPriceTo.Text       = "";
			this.auctionPriceRange.Checked = false;
			
            this.auctionFrom.Checked       = false;

			//[10-8] リスト描画のための検索結果格納情報をクリアする
			this.auctionData.Clear();

            this.auctionText.Text = "";
	    }

        private void customerReset_Click(object sender, EventArgs e)
        {
            this.customerKeyword.Text = "";
            this.customerParam.SelectedIndex = 0;
            this.customerData.Clear();
            this.customerAuctionData.Clear();
        }

        private void MessageResult_SelectionChanged(object sender, EventArgs e)
        {
            if( this.MessageResult.SelectedRows.Count > 0 )
            {
                // This reads the hidden message column, which is filled from the bound "message"
                // field.
                this.messageText.Text = this.MessageResult.SelectedRows[0].Cells["messageColumnMessage"].Value.ToString();
            }
        }

        private void MessageResult_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // CellFormatting also fires for cells that have no value; those are left as they are.
            if (e.Value == null)
            {
                return;
            }

            if ( this.MessageResult.Columns[e.ColumnIndex].Name == "messageColumnCompleted" )
            {
                // A completed value of "1" shows as completed, and any other value shows as in
                // progress.
                e.Value = e.Value.ToString() == "1" ? "取引完了" : "取引中";
            }
        }

        private void AuctionResult_CellFormatting( object sender, DataGridViewCellFormattingEventArgs e )
        {
            if (e.Value == null)
            {
                return;
            }

            if ( this.AuctionResult.Columns[e.ColumnIndex].Name == "auctionColumnCompleted" )
            {
                e.Value = e.Value.ToString() == "1" ? "取引完了" : "取引中";
            }
            else if ( this.AuctionResult.Columns[e.ColumnIndex].Name == "auctionColumnCompletedDate" )
            {
                // Any completed date in the year 1970 is shown as unset.
                if( ( (DateTime)e.Value ).Year == 1970 )
                {
                    e.Value = "（未設定）";
                }
            }
        }

        private void AuctionResult_SelectionChanged( object sender, EventArgs e )
        {
            // MultiSelect is off, so the count is 0 or 1; zero occurs while the grid is rebinding
            // or clearing.
            if ( this.AuctionResult.SelectedRows.Count == 1 )
            {
                //メッセージ表示カラムにメッセージを表示
                this.auctionText.Text = this.ReadAuctionMessages(this.AuctionResult.SelectedRows[0].Cells["auctionColumnAID"].Value.ToString(), this.AuctionResult.SelectedRows[0].Cells["auctionColumnYID"].Value.ToString());
            }
        }

        /// <summary>
        /// Builds one text of all messages for an auction, in the order GetMessages returns them,
        /// with each following message quoted one level deeper. A null or empty list gives a fixed
        /// notice instead.
        /// </summary>
        private string ReadAuctionMessages( string AID, string YID )
        {
            List< MailMessage > messages = mainForm.Database.GetMessages(AID, YID);

            if ( messages == null || messages.Count == 0 )
            {
                return "メッセージをまだ取得していないかこのオークションには投稿がありません。";
            }

            StringBuilder message = new StringBuilder();

            string quotePrefix = "";

            foreach (MailMessage msg in messages)
            {
                message.AppendLine(quotePrefix + "--------------------------------------");
                message.AppendLine(quotePrefix + " Subject: " + msg.subject);
                message.AppendLine(quotePrefix + " From: " + msg.sender);
                message.AppendLine(quotePrefix + " Date: " + msg.date.ToString("yyyy年MM月dd日(ddd) HH時mm分"));
                message.AppendLine(quotePrefix + "--------------------------------------");

                message.AppendLine(quotePrefix + "");
                // Both "\r\n" and "<BR>" become a line break followed by the current prefix, so
                // every body line carries the quote marks. Only "&amp;" is decoded; other entities
                // stay as they are.
                message.AppendLine(quotePrefix + msg.message.Replace("\r\n", "\r\n" + quotePrefix).Replace("<BR>", "\r\n" + quotePrefix).Replace("&amp;", "&"));
                message.AppendLine(quotePrefix + "");
                message.AppendLine(quotePrefix + "");

                // The prefix grows after the message is written, so the first message is unquoted
                // and the third gets "> > ".
                quotePrefix += "> ";
            }

            return message.ToString();
        }

        private void AuctionResult_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if ( this.AuctionResult.SelectedRows.Count != 1 )
            {
                return;
            }

            AuctionItem item = mainForm.Database.GetItem(
                this.AuctionResult.SelectedRows[0].Cells["auctionColumnAID"].Value.ToString(),
                this.AuctionResult.SelectedRows[0].Cells["auctionColumnYID"].Value.ToString() );

            // When no item matches the AID and partner ID, nothing opens.
            if ( item == null )
            {
                return;
            }
            
            // The messages are read again from the database, whereas the message tab passes only
            // the single selected body.
            MessageViewForm messageViewForm = new MessageViewForm( mainForm, item, this.ReadAuctionMessages( this.AuctionResult.SelectedRows[0].Cells["auctionColumnAID"].Value.ToString(), this.AuctionResult.SelectedRows[0].Cells["auctionColumnYID"].Value.ToString() ) );
            messageViewForm.Show();
        }

        private void MessageResult_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if ( this.MessageResult.SelectedRows.Count != 1 )
            {
                return;
            }

            AuctionItem item = mainForm.Database.GetItem(
                this.MessageResult.SelectedRows[0].Cells["messageColumnAID"].Value.ToString(),
                this.MessageResult.SelectedRows[0].Cells["messageColumnYID"].Value.ToString() );

            if ( item == null )
            {
                return;
            }

            MessageViewForm messageViewForm = new MessageViewForm( mainForm, item, this.MessageResult.SelectedRows[0].Cells["messageColumnMessage"].Value.ToString() );
            messageViewForm.Show();
        }

        private void toolStripMenuItem_Message_Click(object sender, EventArgs e)
        {
            this.tabControl.SelectedTab = this.tabPageMessage;
        }
        private void toolStripMenuItem_Auction_Click(object sender, EventArgs e)
        {
            this.tabControl.SelectedTab = this.tabPageAuction;
        }

        private void toolStripMenuItem_Customer_Click(object sender, EventArgs e)
        {
            this.tabControl.SelectedTab = this.tabPageCustomer;
        }

        private void customerResult_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == null)
            {
                return;
            }

            if (this.customerResult.Columns[e.ColumnIndex].Name == "customerColumnEval")
            {
                // A refusal_eval of "1" shows as ×, and any other value as ○.
                e.Value = e.Value.ToString() == "1" ? "×" : "○";
            }
        }

        private void customerAuction_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.customerAuction.SelectedRows.Count != 1)
            {
                return;
            }

            AuctionItem item = mainForm.Database.GetItem(
                this.customerAuction.SelectedRows[0].Cells["customersAuctionAID"].Value.ToString(),
                this.customerAuction.SelectedRows[0].Cells["customersAuctionYID"].Value.ToString() );

            if ( item == null )
            {
                return;
            }

            MessageViewForm messageViewForm = new MessageViewForm( mainForm, item,
                this.ReadAuctionMessages(
                this.customerAuction.SelectedRows[0].Cells["customersAuctionAID"].Value.ToString(),
                this.customerAuction.SelectedRows[0].Cells["customersAuctionYID"].Value.ToString() ) );
            
            messageViewForm.Show();
        }

        private void customerAuction_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == null)
            {
                return;
            }

            if (this.customerAuction.Columns[e.ColumnIndex].Name == "customersAuctionCompleted")
            {
                e.Value = e.Value.ToString() == "1" ? "取引完了" : "取引中";
            }
            else if (this.customerAuction.Columns[e.ColumnIndex].Name == "customersAuctionCompletedDate")
            {
                if( ((DateTime)e.Value).Year == 1970 )
                {
                    e.Value = "（未設定）";
                }
            }
        }

        private void customerResult_SelectionChanged(object sender, EventArgs e)
        {
            if (this.customerResult.SelectedRows.Count != 1)
            {
                return;
            }

            // Selecting exactly one customer loads that customer's auctions into the lower grid;
            // other selection counts leave it unchanged.
            SearchCustomerAuction(this.customerResult.SelectedRows[0].Cells["customerColumnYID"].Value.ToString());
        }

        private void ResultText_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects all text in the read-only result boxes. The cast requires this
            // handler to be attached to TextBoxes only.
            if (e.KeyCode == Keys.A && e.Control)
                ((TextBox)sender).SelectAll();
        }
        private void auctionPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed characters other than 0 to 9 and backspace are dropped, keeping the price
            // boxes numeric.
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                if(e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
        }

        private void auctionPriceRange_CheckedChanged(object sender, EventArgs e)
        {
            // The upper-price box, its "～" and its "円" label are shown only in range mode.
            bool visible = this.auctionPriceRange.Checked == true;
            this.auctionPriceTo.Visible = visible;
            this.label3.Visible = visible;
            this.label10.Visible = visible;
        }
        private void auctionDateRange_CheckedChanged(object sender, EventArgs e)
        {
            // The To picker appears only when the From date is active and range mode is on.
            // auctionFrom_ValueChanged also calls this, so the check runs again when From's check
            // box changes.
            bool visible = this.auctionFrom.Checked == true && this.auctionDateRange.Checked == true;
            this.auctionTo.Visible = visible;
            this.label4.Visible = visible;
        }
        private void messageRange_CheckedChanged(object sender, EventArgs e)
        {
            bool visible = this.messageFrom.Checked == true && this.messageRange.Checked == true;
            this.messageTo.Visible = visible;
            this.label5.Visible = visible;
        }

        private void messageFrom_ValueChanged(object sender, EventArgs e)
        {
            bool visible = this.messageFrom.Checked == true;
            this.messageRange.Visible = visible;
            // The handler ignores its arguments, so null is passed.
            this.messageRange_CheckedChanged(null, null);
        }

        private void auctionFrom_ValueChanged(object sender, EventArgs e)
        {
            bool visible = this.auctionFrom.Checked == true;
            this.auctionDateRange.Visible = visible;
            this.auctionDateRange_CheckedChanged(null, null);

        }

        private void SearchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //検索画面フレームサイズ保存
            Properties.AppSettings2.Default.SearchItemPanelSize = this.splitContainer1.SplitterDistance;
            Properties.AppSettings2.Default.SearchMessagePanelSize = this.splitContainer2.SplitterDistance;
            Properties.AppSettings2.Default.SearchCustomerPanelSize = this.splitContainer3.SplitterDistance;

            // When the form is minimized, the previously saved size is kept. When it is maximized,
            // RestoreBounds replaces Bounds, so the next open restores the normal-state rectangle
            // rather than the maximized one.
            if (WindowState != FormWindowState.Minimized)
            {
                Properties.AppSettings2.Default.SearchFormSize = this.Bounds;
                if (WindowState != FormWindowState.Normal)
                {
                    Properties.AppSettings2.Default.SearchFormSize = RestoreBounds;
                }
            }
        }

        private void selectItemMenu_Click(object sender, EventArgs e)
        {
            string auctionId;
            string yid;
            int completed;
            // SelectedIndex follows the order the pages were added: 0 messages, 1 auctions, 2
            // customers. contextMenuStrip1 is shared by all three grids, so the current tab
            // decides which grid's row is used. int.Parse needs the completed cell to hold integer
            // text.
            if ( this.tabControl.SelectedIndex == 0 && MessageResult.SelectedRows.Count == 1 )
            {
                auctionId = this.MessageResult.SelectedRows[0].Cells["messageColumnAID"].Value.ToString();
                yid = this.MessageResult.SelectedRows[0].Cells["messageColumnYID"].Value.ToString();
                completed = int.Parse( this.MessageResult.SelectedRows[0].Cells["messageColumnCompleted"].Value.ToString() );
            }
            else if ( this.tabControl.SelectedIndex == 1 && AuctionResult.SelectedRows.Count == 1 )
            {
                auctionId = this.AuctionResult.SelectedRows[0].Cells["auctionColumnAID"].Value.ToString();
                yid = this.AuctionResult.SelectedRows[0].Cells["auctionColumnYID"].Value.ToString();
                completed = int.Parse( this.AuctionResult.SelectedRows[0].Cells["auctionColumnCompleted"].Value.ToString() );
            }
            else if ( this.tabControl.SelectedIndex == 2 && customerAuction.SelectedRows.Count == 1 )
            {
                auctionId = this.customerAuction.SelectedRows[0].Cells["customersAuctionAID"].Value.ToString();
                yid = this.customerAuction.SelectedRows[0].Cells["customersAuctionYID"].Value.ToString();
                completed = int.Parse( this.customerAuction.SelectedRows[0].Cells["customersAuctionCompleted"].Value.ToString() );
            }
            else
            {
                return;
            }

            // A completed value of 0 selects the auction on main tab 0 through
            // SelectCurrentAuction; any other value uses tab 3 and SelectCompletedAuction. The tab
            // is switched before the select call.
            if ( completed == 0 )
            {
                //選択メール一覧
                this.mainForm.MainTabs.SelectedIndex = 0;

                this.mainForm.SelectCurrentAuction( auctionId, yid, true );
            }
            else
            {
                //完了メール一覧
                this.mainForm.MainTabs.SelectedIndex = 3;

                this.mainForm.SelectCompletedAuction( auctionId, yid );
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// menuStrip1 is hidden, but it carries the F1 to F3 shortcuts shown in the tab captions;
        /// Ctrl+Space on the context menu selects the row in the main form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageMessage = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.messageRange = new System.Windows.Forms.CheckBox();
            this.exceptSender = new System.Windows.Forms.CheckBox();
            this.messageReset = new System.Windows.Forms.Button();
            this.messageSearch = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.messageTo = new System.Windows.Forms.DateTimePicker();
            this.messageFrom = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.messageKeyword = new System.Windows.Forms.TextBox();
            this.messageTarget = new System.Windows.Forms.ComboBox();
            this.MessageResult = new System.Windows.Forms.DataGridView();
            this.messageColumnSender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumnSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumnAID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumnPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumnCompleted = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumnMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumnYID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messageText = new System.Windows.Forms.TextBox();
            this.tabPageAuction = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.auctionDateRange = new System.Windows.Forms.CheckBox();
            this.auctionPriceRange = new System.Windows.Forms.CheckBox();
            this.auctionReset = new System.Windows.Forms.Button();
            this.auctionSearch = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.auctionTo = new System.Windows.Forms.DateTimePicker();
            this.auctionFrom = new System.Windows.Forms.DateTimePicker();
            this.auctionPriceTo = new System.Windows.Forms.TextBox();
            this.auctionPriceFrom = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.auctionKeyword = new System.Windows.Forms.TextBox();
            this.auctionParam = new System.Windows.Forms.ComboBox();
            this.AuctionResult = new System.Windows.Forms.DataGridView();
            this.auctionColumnAID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnYID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnEndtime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnShipcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnCustom1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnCustom2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnCustom3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnMemo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnCompleted = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionColumnCompletedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.auctionText = new System.Windows.Forms.TextBox();
            this.tabPageCustomer = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.customerReset = new System.Windows.Forms.Button();
            this.customerSearch = new System.Windows.Forms.Button();
            this.customerKeyword = new System.Windows.Forms.TextBox();
            this.customerParam = new System.Windows.Forms.ComboBox();
            this.customerResult = new System.Windows.Forms.DataGridView();
            this.customerColumnYID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerColumnZipcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerColumnAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerColumnTel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerColumnEval = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerColumnMail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerColumnMemo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerColumnCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customerAuction = new System.Windows.Forms.DataGridView();
            this.customersAuctionAID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionYID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionEndtime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionCompleted = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionCompletedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customersAuctionMemo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.resultStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.shortcutKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Message = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Auction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Customer = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl.SuspendLayout();
            this.tabPageMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MessageResult)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPageAuction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AuctionResult)).BeginInit();
            this.tabPageCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerAuction)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageMessage);
            this.tabControl.Controls.Add(this.tabPageAuction);
            this.tabControl.Controls.Add(this.tabPageCustomer);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(860, 516);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabStop = false;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageMessage
            // 
            this.tabPageMessage.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageMessage.Controls.Add(this.splitContainer2);
            this.tabPageMessage.Location = new System.Drawing.Point(4, 22);
            this.tabPageMessage.Name = "tabPageMessage";
            this.tabPageMessage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMessage.Size = new System.Drawing.Size(852, 490);
            this.tabPageMessage.TabIndex = 1;
            this.tabPageMessage.Text = "メッセージ検索 [F1]";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer2.Panel1.Controls.Add(this.MessageResult);
            this.splitContainer2.Panel1MinSize = 100;
            this.splitContainer2.Panel2.Controls.Add(this.messageText);
            this.splitContainer2.Panel2MinSize = 100;
            this.splitContainer2.Size = new System.Drawing.Size(846, 484);
            this.splitContainer2.SplitterDistance = 303;
            this.splitContainer2.TabIndex = 4;
            this.splitContainer2.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.messageRange);
            this.groupBox2.Controls.Add(this.exceptSender);
            this.groupBox2.Controls.Add(this.messageReset);
            this.groupBox2.Controls.Add(this.messageSearch);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.messageTo);
            this.groupBox2.Controls.Add(this.messageFrom);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.messageKeyword);
            this.groupBox2.Controls.Add(this.messageTarget);
            this.groupBox2.Location = new System.Drawing.Point(0, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(846, 125);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "検索条件";
            // 
            // messageRange
            // 
            this.messageRange.AutoSize = true;
            this.messageRange.Location = new System.Drawing.Point(387, 92);
            this.messageRange.Name = "messageRange";
            this.messageRange.Size = new System.Drawing.Size(134, 16);
            this.messageRange.TabIndex = 7;
            this.messageRange.Text = "日付を範囲で指定する";
            this.messageRange.UseVisualStyleBackColor = true;
            this.messageRange.Visible = false;
            this.messageRange.CheckedChanged += new System.EventHandler(this.messageRange_CheckedChanged);
            // 
            // exceptSender
            // 
            this.exceptSender.AutoSize = true;
            this.exceptSender.Location = new System.Drawing.Point(239, 60);
            this.exceptSender.Name = "exceptSender";
            this.exceptSender.Size = new System.Drawing.Size(178, 16);
            this.exceptSender.TabIndex = 4;
            this.exceptSender.Text = "自身が送信したメッセージを除外";
            this.exceptSender.UseVisualStyleBackColor = true;
            // 
            // messageReset
            // 
            this.messageReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.messageReset.Location = new System.Drawing.Point(755, 23);
            this.messageReset.Name = "messageReset";
            this.messageReset.Size = new System.Drawing.Size(75, 23);
            this.messageReset.TabIndex = 2;
            this.messageReset.Text = "リセット";
            this.messageReset.UseVisualStyleBackColor = true;
            this.messageReset.Click += new System.EventHandler(this.messageReset_Click);
            // 
            // messageSearch
            // 
            this.messageSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.messageSearch.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.messageSearch.Location = new System.Drawing.Point(674, 23);
            this.messageSearch.Name = "messageSearch";
            this.messageSearch.Size = new System.Drawing.Size(75, 23);
            this.messageSearch.TabIndex = 1;
            this.messageSearch.Text = "検索";
            this.messageSearch.UseVisualStyleBackColor = true;
            this.messageSearch.Click += new System.EventHandler(this.messageSearch_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(239, 94);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "～";
            this.label5.Visible = false;
            // 
            // messageTo
            // 
            this.messageTo.Location = new System.Drawing.Point(260, 90);
            this.messageTo.MaxDate = new System.DateTime(2030, 12, 31, 0, 0, 0, 0);
            this.messageTo.MinDate = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.messageTo.Name = "messageTo";
            this.messageTo.Size = new System.Drawing.Size(121, 19);
            this.messageTo.TabIndex = 8;
            this.messageTo.Value = new System.DateTime(2030, 12, 31, 0, 0, 0, 0);
            this.messageTo.Visible = false;
            // 
            // messageFrom
            // 
            this.messageFrom.Checked = false;
            this.messageFrom.Location = new System.Drawing.Point(96, 90);
            this.messageFrom.MaxDate = new System.DateTime(2030, 12, 31, 0, 0, 0, 0);
            this.messageFrom.MinDate = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.messageFrom.Name = "messageFrom";
            this.messageFrom.ShowCheckBox = true;
            this.messageFrom.Size = new System.Drawing.Size(137, 19);
            this.messageFrom.TabIndex = 6;
            this.messageFrom.Value = new System.DateTime(2013, 10, 31, 0, 0, 0, 0);
            this.messageFrom.ValueChanged += new System.EventHandler(this.messageFrom_ValueChanged);
            // 
            // label8
            // 
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label8.Location = new System.Drawing.Point(15, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 23);
            this.label8.TabIndex = 2;
            this.label8.Text = "検索範囲";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Location = new System.Drawing.Point(15, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 23);
            this.label6.TabIndex = 2;
            this.label6.Text = "キーワード";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.Location = new System.Drawing.Point(15, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(73, 23);
            this.label7.TabIndex = 2;
            this.label7.Text = "送受信日";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // messageKeyword
            // 
            this.messageKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageKeyword.Location = new System.Drawing.Point(95, 25);
            this.messageKeyword.Name = "messageKeyword";
            this.messageKeyword.Size = new System.Drawing.Size(574, 19);
            this.messageKeyword.TabIndex = 0;
            this.messageKeyword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.messageKeyword_KeyDown);
            // 
            // messageTarget
            // 
            this.messageTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.messageTarget.FormattingEnabled = true;
            this.messageTarget.Items.AddRange(new object[] {
            "全てのオークション",
            "取引中オークション",
            "取引完了オークション",
            "新着メッセージ",
            "送信メッセージ"});
            this.messageTarget.Location = new System.Drawing.Point(96, 57);
            this.messageTarget.Name = "messageTarget";
            this.messageTarget.Size = new System.Drawing.Size(137, 20);
            this.messageTarget.TabIndex = 3;
            // 
            // MessageResult
            // 
            this.MessageResult.AllowUserToAddRows = false;
            this.MessageResult.AllowUserToDeleteRows = false;
            this.MessageResult.AllowUserToResizeRows = false;
            this.MessageResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.MessageResult.BackgroundColor = System.Drawing.SystemColors.Window;
            this.MessageResult.ColumnHeadersHeight = 20;
            this.MessageResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.MessageResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.messageColumnSender,
            this.messageColumnSubject,
            this.messageColumnDate,
            this.messageColumnAID,
            this.messageColumnTitle,
            this.messageColumnPrice,
            this.messageColumnCompleted,
            this.messageColumnMessage,
            this.messageColumnYID});
            this.MessageResult.ContextMenuStrip = this.contextMenuStrip1;
            this.MessageResult.Location = new System.Drawing.Point(0, 134);
            this.MessageResult.MultiSelect = false;
            this.MessageResult.Name = "messageResult";
            this.MessageResult.ReadOnly = true;
            this.MessageResult.RowHeadersVisible = false;
            this.MessageResult.RowTemplate.Height = 20;
            this.MessageResult.RowTemplate.ReadOnly = true;
            this.MessageResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.MessageResult.Size = new System.Drawing.Size(846, 167);
            this.MessageResult.StandardTab = true;
            this.MessageResult.TabIndex = 9;
            this.MessageResult.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.MessageResult_CellContentDoubleClick);
            this.MessageResult.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.MessageResult_CellFormatting);
            this.MessageResult.SelectionChanged += new System.EventHandler(this.MessageResult_SelectionChanged);
            // 
            // messageColumnSender
            // 
            this.messageColumnSender.DataPropertyName = "sender";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.messageColumnSender.DefaultCellStyle = dataGridViewCellStyle1;
            this.messageColumnSender.HeaderText = "送信者";
            this.messageColumnSender.Name = "messageColumnSender";
            this.messageColumnSender.ReadOnly = true;
            this.messageColumnSender.Width = 66;
            // 
            // messageColumnSubject
            // 
            this.messageColumnSubject.DataPropertyName = "subject";
            this.messageColumnSubject.HeaderText = "メッセージタイトル";
            this.messageColumnSubject.Name = "messageColumnSubject";
            this.messageColumnSubject.ReadOnly = true;
            this.messageColumnSubject.Width = 110;
            // 
            // messageColumnDate
            // 
            this.messageColumnDate.DataPropertyName = "date";
            dataGridViewCellStyle2.Format = "yyyy年MM月dd日(ddd) HH時mm分";
            this.messageColumnDate.DefaultCellStyle = dataGridViewCellStyle2;
            this.messageColumnDate.HeaderText = "送受信日時";
            this.messageColumnDate.Name = "messageColumnDate";
            this.messageColumnDate.ReadOnly = true;
            this.messageColumnDate.Width = 90;
            // 
            // messageColumnAID
            // 
            this.messageColumnAID.DataPropertyName = "aid";
            this.messageColumnAID.HeaderText = "オークションID";
            this.messageColumnAID.Name = "messageColumnAID";
            this.messageColumnAID.ReadOnly = true;
            this.messageColumnAID.Width = 93;
            // 
            // messageColumnTitle
            // 
            this.messageColumnTitle.DataPropertyName = "base_title";
            this.messageColumnTitle.HeaderText = "オークションタイトル";
            this.messageColumnTitle.Name = "messageColumnTitle";
            this.messageColumnTitle.ReadOnly = true;
            this.messageColumnTitle.Width = 117;
            // 
            // messageColumnPrice
            // 
            this.messageColumnPrice.DataPropertyName = "base_price";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "#,0 円";
            this.messageColumnPrice.DefaultCellStyle = dataGridViewCellStyle3;
            this.messageColumnPrice.HeaderText = "落札価格";
            this.messageColumnPrice.Name = "messageColumnPrice";
            this.messageColumnPrice.ReadOnly = true;
            this.messageColumnPrice.Width = 78;
            // 
            // messageColumnCompleted
            // 
            this.messageColumnCompleted.DataPropertyName = "completed";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.messageColumnCompleted.DefaultCellStyle = dataGridViewCellStyle4;
            this.messageColumnCompleted.HeaderText = "状態";
            this.messageColumnCompleted.Name = "messageColumnCompleted";
            this.messageColumnCompleted.ReadOnly = true;
            this.messageColumnCompleted.Width = 54;
            // 
            // messageColumnMessage
            // 
            this.messageColumnMessage.DataPropertyName = "message";
            this.messageColumnMessage.HeaderText = "(メッセージ本文)";
            this.messageColumnMessage.Name = "messageColumnMessage";
            this.messageColumnMessage.ReadOnly = true;
            this.messageColumnMessage.Visible = false;
            this.messageColumnMessage.Width = 107;
            // 
            // messageColumnYID
            // 
            this.messageColumnYID.DataPropertyName = "yid";
            this.messageColumnYID.HeaderText = "(取引相手)";
            this.messageColumnYID.Name = "messageColumnYID";
            this.messageColumnYID.ReadOnly = true;
            this.messageColumnYID.Visible = false;
            this.messageColumnYID.Width = 86;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectItemToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(355, 26);
            // 
            // selectItemToolStripMenuItem
            // 
            this.selectItemToolStripMenuItem.Name = "selectItemToolStripMenuItem";
            this.selectItemToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)));
            this.selectItemToolStripMenuItem.Size = new System.Drawing.Size(354, 22);
            this.selectItemToolStripMenuItem.Text = "このオークションをメイン画面で選択";
            this.selectItemToolStripMenuItem.Click += new System.EventHandler(this.selectItemMenu_Click);
            // 
            // messageText
            // 
            this.messageText.BackColor = System.Drawing.SystemColors.Window;
            this.messageText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageText.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.messageText.Location = new System.Drawing.Point(0, 0);
            this.messageText.Multiline = true;
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            this.messageText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.messageText.Size = new System.Drawing.Size(846, 177);
            this.messageText.TabIndex = 1;
            this.messageText.TabStop = false;
            this.messageText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ResultText_KeyDown);
            // 
            // tabPageAuction
            // 
            this.tabPageAuction.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAuction.Controls.Add(this.splitContainer1);
            this.tabPageAuction.Location = new System.Drawing.Point(4, 22);
            this.tabPageAuction.Name = "tabPageAuction";
            this.tabPageAuction.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAuction.Size = new System.Drawing.Size(852, 490);
            this.tabPageAuction.TabIndex = 0;
            this.tabPageAuction.Text = "オークション検索 [F2]";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel1.Controls.Add(this.AuctionResult);
            this.splitContainer1.Panel1MinSize = 100;
            this.splitContainer1.Panel2.Controls.Add(this.auctionText);
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(846, 484);
            this.splitContainer1.SplitterDistance = 303;
            this.splitContainer1.TabIndex = 3;
            this.splitContainer1.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.auctionDateRange);
            this.groupBox1.Controls.Add(this.auctionPriceRange);
            this.groupBox1.Controls.Add(this.auctionReset);
            this.groupBox1.Controls.Add(this.auctionSearch);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.auctionTo);
            this.groupBox1.Controls.Add(this.auctionFrom);
            this.groupBox1.Controls.Add(this.auctionPriceTo);
            this.groupBox1.Controls.Add(this.auctionPriceFrom);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.auctionKeyword);
            this.groupBox1.Controls.Add(this.auctionParam);
            this.groupBox1.Location = new System.Drawing.Point(0, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(846, 125);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "検索条件";
            // 
            // label13
            // 
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label13.Location = new System.Drawing.Point(15, 23);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(73, 23);
            this.label13.TabIndex = 9;
            this.label13.Text = "キーワード";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // auctionDateRange
            // 
            this.auctionDateRange.AutoSize = true;
            this.auctionDateRange.Location = new System.Drawing.Point(388, 93);
            this.auctionDateRange.Name = "auctionDateRange";
            this.auctionDateRange.Size = new System.Drawing.Size(134, 16);
            this.auctionDateRange.TabIndex = 9;
            this.auctionDateRange.Text = "日付を範囲で指定する";
            this.auctionDateRange.UseVisualStyleBackColor = true;
            this.auctionDateRange.Visible = false;
            this.auctionDateRange.CheckedChanged += new System.EventHandler(this.auctionDateRange_CheckedChanged);
            // 
            // auctionPriceRange
            // 
            this.auctionPriceRange.AutoSize = true;
            this.auctionPriceRange.Location = new System.Drawing.Point(388, 60);
            this.auctionPriceRange.Name = "auctionPriceRange";
            this.auctionPriceRange.Size = new System.Drawing.Size(134, 16);
            this.auctionPriceRange.TabIndex = 5;
            this.auctionPriceRange.Text = "価格を範囲で指定する";
            this.auctionPriceRange.UseVisualStyleBackColor = true;
            this.auctionPriceRange.CheckedChanged += new System.EventHandler(this.auctionPriceRange_CheckedChanged);
            // 
            // auctionReset
            // 
            this.auctionReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.auctionReset.Location = new System.Drawing.Point(755, 23);
            this.auctionReset.Name = "auctionReset";
            this.auctionReset.Size = new System.Drawing.Size(75, 23);
            this.auctionReset.TabIndex = 3;
            this.auctionReset.Text = "リセット";
            this.auctionReset.UseVisualStyleBackColor = true;
            this.auctionReset.Click += new System.EventHandler(this.auctionReset_Click);
            // 
            // auctionSearch
            // 
            this.auctionSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.auctionSearch.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.auctionSearch.Location = new System.Drawing.Point(674, 23);
            this.auctionSearch.Name = "auctionSearch";
            this.auctionSearch.Size = new System.Drawing.Size(75, 23);
            this.auctionSearch.TabIndex = 2;
            this.auctionSearch.Text = "検索";
            this.auctionSearch.UseVisualStyleBackColor = true;
            this.auctionSearch.Click += new System.EventHandler(this.auctionSearch_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(240, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "～";
            this.label4.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(365, 60);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 6;
            this.label10.Text = "円";
            this.label10.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(217, 61);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "円";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(240, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "～";
            this.label3.Visible = false;
            // 
            // auctionTo
            // 
            this.auctionTo.Location = new System.Drawing.Point(261, 90);
            this.auctionTo.MaxDate = new System.DateTime(2030, 12, 31, 0, 0, 0, 0);
            this.auctionTo.MinDate = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.auctionTo.Name = "auctionTo";
            this.auctionTo.Size = new System.Drawing.Size(121, 19);
            this.auctionTo.TabIndex = 10;
            this.auctionTo.Value = new System.DateTime(2030, 12, 31, 0, 0, 0, 0);
            this.auctionTo.Visible = false;
            // 
            // auctionFrom
            // 
            this.auctionFrom.Checked = false;
            this.auctionFrom.Location = new System.Drawing.Point(95, 89);
            this.auctionFrom.MaxDate = new System.DateTime(2030, 12, 31, 0, 0, 0, 0);
            this.auctionFrom.MinDate = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.auctionFrom.Name = "auctionFrom";
            this.auctionFrom.ShowCheckBox = true;
            this.auctionFrom.Size = new System.Drawing.Size(139, 19);
            this.auctionFrom.TabIndex = 8;
            this.auctionFrom.Value = new System.DateTime(2020, 12, 31, 0, 0, 0, 0);
            this.auctionFrom.ValueChanged += new System.EventHandler(this.auctionFrom_ValueChanged);
            // 
            // auctionPriceTo
            // 
            this.auctionPriceTo.Location = new System.Drawing.Point(261, 57);
            this.auctionPriceTo.Name = "auctionPriceTo";
            this.auctionPriceTo.Size = new System.Drawing.Size(98, 19);
            this.auctionPriceTo.TabIndex = 6;
            this.auctionPriceTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.auctionPriceTo.Visible = false;
            this.auctionPriceTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.auctionPrice_KeyPress);
            // 
            // auctionPriceFrom
            // 
            this.auctionPriceFrom.Location = new System.Drawing.Point(95, 58);
            this.auctionPriceFrom.Name = "auctionPriceFrom";
            this.auctionPriceFrom.Size = new System.Drawing.Size(116, 19);
            this.auctionPriceFrom.TabIndex = 4;
            this.auctionPriceFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.auctionPriceFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.auctionPrice_KeyPress);
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(15, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "終了日";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(15, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "落札価格";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // auctionKeyword
            // 
            this.auctionKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.auctionKeyword.Location = new System.Drawing.Point(95, 25);
            this.auctionKeyword.Name = "auctionKeyword";
            this.auctionKeyword.Size = new System.Drawing.Size(418, 19);
            this.auctionKeyword.TabIndex = 0;
            this.auctionKeyword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.auctionKeyword_KeyDown);
            // 
            // auctionParam
            // 
            this.auctionParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.auctionParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.auctionParam.FormattingEnabled = true;
            this.auctionParam.Items.AddRange(new object[] {
            "オークションタイトル",
            "オークションID",
            "取引相手のYahoo!ID",
            "追跡番号"});
            this.auctionParam.Location = new System.Drawing.Point(520, 25);
            this.auctionParam.Name = "auctionParam";
            this.auctionParam.Size = new System.Drawing.Size(148, 20);
            this.auctionParam.TabIndex = 1;
            // 
            // AuctionResult
            // 
            this.AuctionResult.AllowUserToAddRows = false;
            this.AuctionResult.AllowUserToDeleteRows = false;
            this.AuctionResult.AllowUserToResizeRows = false;
            this.AuctionResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AuctionResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.AuctionResult.BackgroundColor = System.Drawing.SystemColors.Window;
            this.AuctionResult.ColumnHeadersHeight = 20;
            this.AuctionResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.AuctionResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.auctionColumnAID,
            this.auctionColumnTitle,
            this.auctionColumnYID,
            this.auctionColumnRating,
            this.auctionColumnPrice,
            this.auctionColumnQuantity,
            this.auctionColumnEndtime,
            this.auctionColumnShipcode,
            this.auctionColumnCustom1,
            this.auctionColumnCustom2,
            this.auctionColumnCustom3,
            this.auctionColumnMemo,
            this.auctionColumnCompleted,
            this.auctionColumnCompletedDate});
            this.AuctionResult.ContextMenuStrip = this.contextMenuStrip1;
            this.AuctionResult.Location = new System.Drawing.Point(0, 134);
            this.AuctionResult.MultiSelect = false;
            this.AuctionResult.Name = "auctionResult";
            this.AuctionResult.ReadOnly = true;
            this.AuctionResult.RowHeadersVisible = false;
            this.AuctionResult.RowTemplate.Height = 20;
            this.AuctionResult.RowTemplate.ReadOnly = true;
            this.AuctionResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.AuctionResult.Size = new System.Drawing.Size(846, 167);
            this.AuctionResult.StandardTab = true;
            this.AuctionResult.TabIndex = 11;
            this.AuctionResult.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AuctionResult_CellContentDoubleClick);
            this.AuctionResult.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.AuctionResult_CellFormatting);
            this.AuctionResult.SelectionChanged += new System.EventHandler(this.AuctionResult_SelectionChanged);
            // 
            // auctionColumnAID
            // 
            this.auctionColumnAID.DataPropertyName = "aid";
            this.auctionColumnAID.HeaderText = "オークションID";
            this.auctionColumnAID.Name = "auctionColumnAID";
            this.auctionColumnAID.ReadOnly = true;
            this.auctionColumnAID.Width = 93;
            // 
            // auctionColumnTitle
            // 
            this.auctionColumnTitle.DataPropertyName = "base_title";
            this.auctionColumnTitle.HeaderText = "オークションタイトル";
            this.auctionColumnTitle.Name = "auctionColumnTitle";
            this.auctionColumnTitle.ReadOnly = true;
            this.auctionColumnTitle.Width = 117;
            // 
            // auctionColumnYID
            // 
            this.auctionColumnYID.DataPropertyName = "yid";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.auctionColumnYID.DefaultCellStyle = dataGridViewCellStyle5;
            this.auctionColumnYID.HeaderText = "取引相手";
            this.auctionColumnYID.Name = "auctionColumnYID";
            this.auctionColumnYID.ReadOnly = true;
            this.auctionColumnYID.Width = 78;
            // 
            // auctionColumnRating
            // 
            this.auctionColumnRating.DataPropertyName = "rating";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.auctionColumnRating.DefaultCellStyle = dataGridViewCellStyle6;
            this.auctionColumnRating.HeaderText = "評価";
            this.auctionColumnRating.Name = "auctionColumnRating";
            this.auctionColumnRating.ReadOnly = true;
            this.auctionColumnRating.Width = 54;
            // 
            // auctionColumnPrice
            // 
            this.auctionColumnPrice.DataPropertyName = "base_price";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "#,0 円";
            this.auctionColumnPrice.DefaultCellStyle = dataGridViewCellStyle7;
            this.auctionColumnPrice.HeaderText = "落札価格";
            this.auctionColumnPrice.Name = "auctionColumnPrice";
            this.auctionColumnPrice.ReadOnly = true;
            this.auctionColumnPrice.Width = 78;
            // 
            // auctionColumnQuantity
            // 
            this.auctionColumnQuantity.DataPropertyName = "base_quantity";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.auctionColumnQuantity.DefaultCellStyle = dataGridViewCellStyle8;
            this.auctionColumnQuantity.HeaderText = "数量";
            this.auctionColumnQuantity.Name = "auctionColumnQuantity";
            this.auctionColumnQuantity.ReadOnly = true;
            this.auctionColumnQuantity.Width = 54;
            // 
            // auctionColumnEndtime
            // 
            this.auctionColumnEndtime.DataPropertyName = "endtime";
            dataGridViewCellStyle9.Format = "yyyy年MM月dd日(ddd)";
            this.auctionColumnEndtime.DefaultCellStyle = dataGridViewCellStyle9;
            this.auctionColumnEndtime.HeaderText = "終了日";
            this.auctionColumnEndtime.Name = "auctionColumnEndtime";
            this.auctionColumnEndtime.ReadOnly = true;
            this.auctionColumnEndtime.Width = 66;
            // 
            // auctionColumnShipcode
            // 
            this.auctionColumnShipcode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.auctionColumnShipcode.DataPropertyName = "shipcode";
            this.auctionColumnShipcode.HeaderText = "追跡番号";
            this.auctionColumnShipcode.Name = "auctionColumnShipcode";
            this.auctionColumnShipcode.ReadOnly = true;
            this.auctionColumnShipcode.Width = 5;
            // 
            // auctionColumnCustom1
            // 
            this.auctionColumnCustom1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.auctionColumnCustom1.DataPropertyName = "custom1";
            this.auctionColumnCustom1.HeaderText = "カスタム1";
            this.auctionColumnCustom1.Name = "auctionColumnCustom1";
            this.auctionColumnCustom1.ReadOnly = true;
            this.auctionColumnCustom1.Width = 5;
            // 
            // auctionColumnCustom2
            // 
            this.auctionColumnCustom2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.auctionColumnCustom2.DataPropertyName = "custom2";
            this.auctionColumnCustom2.HeaderText = "カスタム2";
            this.auctionColumnCustom2.Name = "auctionColumnCustom2";
            this.auctionColumnCustom2.ReadOnly = true;
            this.auctionColumnCustom2.Width = 5;
            // 
            // auctionColumnCustom3
            // 
            this.auctionColumnCustom3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.auctionColumnCustom3.DataPropertyName = "custom3";
            this.auctionColumnCustom3.HeaderText = "カスタム3";
            this.auctionColumnCustom3.Name = "auctionColumnCustom3";
            this.auctionColumnCustom3.ReadOnly = true;
            this.auctionColumnCustom3.Width = 5;
            // 
            // auctionColumnMemo
            // 
            this.auctionColumnMemo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.auctionColumnMemo.DataPropertyName = "memo";
            this.auctionColumnMemo.HeaderText = "取引メモ";
            this.auctionColumnMemo.Name = "auctionColumnMemo";
            this.auctionColumnMemo.ReadOnly = true;
            this.auctionColumnMemo.Width = 5;
            // 
            // auctionColumnCompleted
            // 
            this.auctionColumnCompleted.DataPropertyName = "completed";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.auctionColumnCompleted.DefaultCellStyle = dataGridViewCellStyle10;
            this.auctionColumnCompleted.HeaderText = "状態";
            this.auctionColumnCompleted.Name = "auctionColumnCompleted";
            this.auctionColumnCompleted.ReadOnly = true;
            this.auctionColumnCompleted.Width = 54;
            // 
            // auctionColumnCompletedDate
            // 
            this.auctionColumnCompletedDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.auctionColumnCompletedDate.DataPropertyName = "completed_date";
            dataGridViewCellStyle11.Format = "yyyy年MM月dd日(ddd)";
            this.auctionColumnCompletedDate.DefaultCellStyle = dataGridViewCellStyle11;
            this.auctionColumnCompletedDate.HeaderText = "取引完了日";
            this.auctionColumnCompletedDate.Name = "auctionColumnCompletedDate";
            this.auctionColumnCompletedDate.ReadOnly = true;
            this.auctionColumnCompletedDate.Width = 5;
            // 
            // auctionText
            // 
            this.auctionText.BackColor = System.Drawing.SystemColors.Window;
            this.auctionText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.auctionText.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.auctionText.Location = new System.Drawing.Point(0, 0);
            this.auctionText.Multiline = true;
            this.auctionText.Name = "auctionText";
            this.auctionText.ReadOnly = true;
            this.auctionText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.auctionText.Size = new System.Drawing.Size(846, 177);
            this.auctionText.TabIndex = 0;
            this.auctionText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ResultText_KeyDown);
            // 
            // tabPageCustomer
            // 
            this.tabPageCustomer.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageCustomer.Controls.Add(this.splitContainer3);
            this.tabPageCustomer.Location = new System.Drawing.Point(4, 22);
            this.tabPageCustomer.Name = "tabPageCustomer";
            this.tabPageCustomer.Size = new System.Drawing.Size(852, 490);
            this.tabPageCustomer.TabIndex = 2;
            this.tabPageCustomer.Text = "ユーザー検索 [F3]";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.groupBox3);
            this.splitContainer3.Panel1.Controls.Add(this.customerResult);
            this.splitContainer3.Panel1MinSize = 100;
            this.splitContainer3.Panel2.Controls.Add(this.customerAuction);
            this.splitContainer3.Panel2MinSize = 100;
            this.splitContainer3.Size = new System.Drawing.Size(852, 490);
            this.splitContainer3.SplitterDistance = 277;
            this.splitContainer3.TabIndex = 4;
            this.splitContainer3.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.customerReset);
            this.groupBox3.Controls.Add(this.customerSearch);
            this.groupBox3.Controls.Add(this.customerKeyword);
            this.groupBox3.Controls.Add(this.customerParam);
            this.groupBox3.Location = new System.Drawing.Point(3, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(846, 61);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "検索条件";
            // 
            // label14
            // 
            this.label14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label14.Location = new System.Drawing.Point(15, 23);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(73, 23);
            this.label14.TabIndex = 10;
            this.label14.Text = "キーワード";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // customerReset
            // 
            this.customerReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.customerReset.Location = new System.Drawing.Point(755, 23);
            this.customerReset.Name = "customerReset";
            this.customerReset.Size = new System.Drawing.Size(75, 23);
            this.customerReset.TabIndex = 3;
            this.customerReset.Text = "リセット";
            this.customerReset.UseVisualStyleBackColor = true;
            this.customerReset.Click += new System.EventHandler(this.customerReset_Click);
            // 
            // customerSearch
            // 
            this.customerSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.customerSearch.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.customerSearch.Location = new System.Drawing.Point(674, 23);
            this.customerSearch.Name = "customerSearch";
            this.customerSearch.Size = new System.Drawing.Size(75, 23);
            this.customerSearch.TabIndex = 2;
            this.customerSearch.Text = "検索";
            this.customerSearch.UseVisualStyleBackColor = true;
            this.customerSearch.Click += new System.EventHandler(this.customerSearchButton_Click);
            // 
            // customerKeyword
            // 
            this.customerKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customerKeyword.Location = new System.Drawing.Point(95, 25);
            this.customerKeyword.Name = "customerKeyword";
            this.customerKeyword.Size = new System.Drawing.Size(418, 19);
            this.customerKeyword.TabIndex = 0;
            this.customerKeyword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.customerKeyword_KeyDown);
            // 
            // customerParam
            // 
            this.customerParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.customerParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.customerParam.FormattingEnabled = true;
            this.customerParam.Items.AddRange(new object[] {
            "Yahoo!ID",
            "氏名",
            "郵便番号",
            "住所",
            "電話番号",
            "メールアドレス",
            "ユーザーメモ",
            "すべての項目"});
            this.customerParam.Location = new System.Drawing.Point(520, 25);
            this.customerParam.Name = "customerParam";
            this.customerParam.Size = new System.Drawing.Size(148, 20);
            this.customerParam.TabIndex = 1;
            // 
            // customerResult
            // 
            this.customerResult.AllowUserToAddRows = false;
            this.customerResult.AllowUserToDeleteRows = false;
            this.customerResult.AllowUserToResizeRows = false;
            this.customerResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customerResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.customerResult.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.customerResult.BackgroundColor = System.Drawing.SystemColors.Window;
            this.customerResult.ColumnHeadersHeight = 20;
            this.customerResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.customerResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.customerColumnYID,
            this.customerColumnName,
            this.customerColumnZipcode,
            this.customerColumnAddress,
            this.customerColumnTel,
            this.customerColumnEval,
            this.customerColumnMail,
            this.customerColumnMemo,
            this.customerColumnCreated});
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.customerResult.DefaultCellStyle = dataGridViewCellStyle12;
            this.customerResult.Location = new System.Drawing.Point(3, 73);
            this.customerResult.MultiSelect = false;
            this.customerResult.Name = "customerResult";
            this.customerResult.ReadOnly = true;
            this.customerResult.RowHeadersVisible = false;
            this.customerResult.RowTemplate.Height = 20;
            this.customerResult.RowTemplate.ReadOnly = true;
            this.customerResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.customerResult.Size = new System.Drawing.Size(846, 202);
            this.customerResult.StandardTab = true;
            this.customerResult.TabIndex = 4;
            this.customerResult.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.customerResult_CellFormatting);
            this.customerResult.SelectionChanged += new System.EventHandler(this.customerResult_SelectionChanged);
            // 
            // customerColumnYID
            // 
            this.customerColumnYID.DataPropertyName = "yid";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.customerColumnYID.DefaultCellStyle = dataGridViewCellStyle13;
            this.customerColumnYID.HeaderText = "Yahoo!ID";
            this.customerColumnYID.Name = "customerColumnYID";
            this.customerColumnYID.ReadOnly = true;
            this.customerColumnYID.Width = 75;
            // 
            // customerColumnName
            // 
            this.customerColumnName.DataPropertyName = "name";
            this.customerColumnName.HeaderText = "氏名";
            this.customerColumnName.Name = "customerColumnName";
            this.customerColumnName.ReadOnly = true;
            this.customerColumnName.Width = 54;
            // 
            // customerColumnZipcode
            // 
            this.customerColumnZipcode.DataPropertyName = "zipcode";
            this.customerColumnZipcode.HeaderText = "郵便番号";
            this.customerColumnZipcode.Name = "customerColumnZipcode";
            this.customerColumnZipcode.ReadOnly = true;
            this.customerColumnZipcode.Width = 78;
            // 
            // customerColumnAddress
            // 
            this.customerColumnAddress.DataPropertyName = "address";
            this.customerColumnAddress.HeaderText = "住所";
            this.customerColumnAddress.Name = "customerColumnAddress";
            this.customerColumnAddress.ReadOnly = true;
            this.customerColumnAddress.Width = 54;
            // 
            // customerColumnTel
            // 
            this.customerColumnTel.DataPropertyName = "tel";
            this.customerColumnTel.HeaderText = "電話番号";
            this.customerColumnTel.Name = "customerColumnTel";
            this.customerColumnTel.ReadOnly = true;
            this.customerColumnTel.Width = 78;
            // 
            // customerColumnEval
            // 
            this.customerColumnEval.DataPropertyName = "refusal_eval";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.customerColumnEval.DefaultCellStyle = dataGridViewCellStyle14;
            this.customerColumnEval.HeaderText = "評価希望";
            this.customerColumnEval.Name = "customerColumnEval";
            this.customerColumnEval.ReadOnly = true;
            this.customerColumnEval.Width = 78;
            // 
            // customerColumnMail
            // 
            this.customerColumnMail.DataPropertyName = "mail";
            this.customerColumnMail.HeaderText = "メールアドレス";
            this.customerColumnMail.Name = "customerColumnMail";
            this.customerColumnMail.ReadOnly = true;
            this.customerColumnMail.Width = 94;
            // 
            // customerColumnMemo
            // 
            this.customerColumnMemo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.customerColumnMemo.DataPropertyName = "memo";
            this.customerColumnMemo.HeaderText = "ユーザーメモ";
            this.customerColumnMemo.Name = "customerColumnMemo";
            this.customerColumnMemo.ReadOnly = true;
            this.customerColumnMemo.Width = 87;
            // 
            // customerColumnCreated
            // 
            this.customerColumnCreated.DataPropertyName = "created";
            dataGridViewCellStyle15.Format = "yyyy年MM月dd日";
            this.customerColumnCreated.DefaultCellStyle = dataGridViewCellStyle15;
            this.customerColumnCreated.HeaderText = "初回登録日";
            this.customerColumnCreated.Name = "customerColumnCreated";
            this.customerColumnCreated.ReadOnly = true;
            this.customerColumnCreated.Width = 90;
            // 
            // customerAuction
            // 
            this.customerAuction.AllowUserToAddRows = false;
            this.customerAuction.AllowUserToDeleteRows = false;
            this.customerAuction.AllowUserToResizeRows = false;
            this.customerAuction.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customerAuction.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.customerAuction.BackgroundColor = System.Drawing.SystemColors.Window;
            this.customerAuction.ColumnHeadersHeight = 20;
            this.customerAuction.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.customerAuction.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.customersAuctionAID,
            this.customersAuctionTitle,
            this.customersAuctionYID,
            this.customersAuctionRating,
            this.customersAuctionPrice,
            this.customersAuctionQuantity,
            this.customersAuctionEndtime,
            this.customersAuctionCompleted,
            this.customersAuctionCompletedDate,
            this.customersAuctionMemo});
            this.customerAuction.ContextMenuStrip = this.contextMenuStrip1;
            this.customerAuction.Location = new System.Drawing.Point(3, 0);
            this.customerAuction.MultiSelect = false;
            this.customerAuction.Name = "customerAuction";
            this.customerAuction.ReadOnly = true;
            this.customerAuction.RowHeadersVisible = false;
            this.customerAuction.RowTemplate.Height = 20;
            this.customerAuction.RowTemplate.ReadOnly = true;
            this.customerAuction.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.customerAuction.Size = new System.Drawing.Size(846, 206);
            this.customerAuction.StandardTab = true;
            this.customerAuction.TabIndex = 5;
            this.customerAuction.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.customerAuction_CellContentDoubleClick);
            this.customerAuction.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.customerAuction_CellFormatting);
            // 
            // customersAuctionAID
            // 
            this.customersAuctionAID.DataPropertyName = "aid";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.customersAuctionAID.DefaultCellStyle = dataGridViewCellStyle16;
            this.customersAuctionAID.HeaderText = "オークションID";
            this.customersAuctionAID.Name = "customersAuctionAID";
            this.customersAuctionAID.ReadOnly = true;
            this.customersAuctionAID.Width = 93;
            // 
            // customersAuctionTitle
            // 
            this.customersAuctionTitle.DataPropertyName = "base_title";
            this.customersAuctionTitle.HeaderText = "オークションタイトル";
            this.customersAuctionTitle.Name = "customersAuctionTitle";
            this.customersAuctionTitle.ReadOnly = true;
            this.customersAuctionTitle.Width = 117;
            // 
            // customersAuctionYID
            // 
            this.customersAuctionYID.DataPropertyName = "yid";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.customersAuctionYID.DefaultCellStyle = dataGridViewCellStyle17;
            this.customersAuctionYID.HeaderText = "取引相手";
            this.customersAuctionYID.Name = "customersAuctionYID";
            this.customersAuctionYID.ReadOnly = true;
            this.customersAuctionYID.Width = 78;
            // 
            // customersAuctionRating
            // 
            this.customersAuctionRating.DataPropertyName = "rating";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.customersAuctionRating.DefaultCellStyle = dataGridViewCellStyle18;
            this.customersAuctionRating.HeaderText = "評価";
            this.customersAuctionRating.Name = "customersAuctionRating";
            this.customersAuctionRating.ReadOnly = true;
            this.customersAuctionRating.Width = 54;
            // 
            // customersAuctionPrice
            // 
            this.customersAuctionPrice.DataPropertyName = "base_price";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "#,0 円";
            this.customersAuctionPrice.DefaultCellStyle = dataGridViewCellStyle19;
            this.customersAuctionPrice.HeaderText = "落札価格";
            this.customersAuctionPrice.Name = "customersAuctionPrice";
            this.customersAuctionPrice.ReadOnly = true;
            this.customersAuctionPrice.Width = 78;
            // 
            // customersAuctionQuantity
            // 
            this.customersAuctionQuantity.DataPropertyName = "base_quantity";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.customersAuctionQuantity.DefaultCellStyle = dataGridViewCellStyle20;
            this.customersAuctionQuantity.HeaderText = "数量";
            this.customersAuctionQuantity.Name = "customersAuctionQuantity";
            this.customersAuctionQuantity.ReadOnly = true;
            this.customersAuctionQuantity.Width = 54;
            // 
            // customersAuctionEndtime
            // 
            this.customersAuctionEndtime.DataPropertyName = "endtime";
            dataGridViewCellStyle21.Format = "yyyy年MM月dd日(ddd)";
            this.customersAuctionEndtime.DefaultCellStyle = dataGridViewCellStyle21;
            this.customersAuctionEndtime.HeaderText = "終了日";
            this.customersAuctionEndtime.Name = "customersAuctionEndtime";
            this.customersAuctionEndtime.ReadOnly = true;
            this.customersAuctionEndtime.Width = 66;
            // 
            // customersAuctionCompleted
            // 
            this.customersAuctionCompleted.DataPropertyName = "completed";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.customersAuctionCompleted.DefaultCellStyle = dataGridViewCellStyle22;
            this.customersAuctionCompleted.HeaderText = "状態";
            this.customersAuctionCompleted.Name = "customersAuctionCompleted";
            this.customersAuctionCompleted.ReadOnly = true;
            this.customersAuctionCompleted.Width = 54;
            // 
            // customersAuctionCompletedDate
            // 
            this.customersAuctionCompletedDate.DataPropertyName = "completed_date";
            dataGridViewCellStyle23.Format = "yyyy年MM月dd日(ddd)";
            this.customersAuctionCompletedDate.DefaultCellStyle = dataGridViewCellStyle23;
            this.customersAuctionCompletedDate.HeaderText = "取引完了日";
            this.customersAuctionCompletedDate.Name = "customersAuctionCompletedDate";
            this.customersAuctionCompletedDate.ReadOnly = true;
            this.customersAuctionCompletedDate.Width = 90;
            // 
            // customersAuctionMemo
            // 
            this.customersAuctionMemo.DataPropertyName = "memo";
            this.customersAuctionMemo.HeaderText = "取引メモ";
            this.customersAuctionMemo.Name = "customersAuctionMemo";
            this.customersAuctionMemo.ReadOnly = true;
            this.customersAuctionMemo.Width = 71;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resultStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 539);
            this.statusStrip1.Name = "StatusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(884, 23);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "検索条件を入力してください。";
            // 
            // resultStatus
            // 
            this.resultStatus.Name = "resultStatus";
            this.resultStatus.Size = new System.Drawing.Size(164, 18);
            this.resultStatus.Text = "検索条件を指定してください";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.shortcutKeyToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(884, 26);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // shortcutKeyToolStripMenuItem
            // 
            this.shortcutKeyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Message,
            this.toolStripMenuItem_Auction,
            this.toolStripMenuItem_Customer});
            this.shortcutKeyToolStripMenuItem.Name = "ショートカットキーToolStripMenuItem";
            this.shortcutKeyToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.shortcutKeyToolStripMenuItem.Text = "ショートカットキー";
            // 
            // toolStripMenuItem_Message
            // 
            this.toolStripMenuItem_Message.Name = "toolStripMenuItem_Message";
            this.toolStripMenuItem_Message.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.toolStripMenuItem_Message.Size = new System.Drawing.Size(194, 22);
            this.toolStripMenuItem_Message.Text = "メッセージ検索";
            this.toolStripMenuItem_Message.Click += new System.EventHandler(this.toolStripMenuItem_Message_Click);
            // 
            // toolStripMenuItem_Auction
            // 
            this.toolStripMenuItem_Auction.Name = "toolStripMenuItem_Auction";
            this.toolStripMenuItem_Auction.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.toolStripMenuItem_Auction.Size = new System.Drawing.Size(194, 22);
            this.toolStripMenuItem_Auction.Text = "オークション検索";
            this.toolStripMenuItem_Auction.Click += new System.EventHandler(this.toolStripMenuItem_Auction_Click);
            // 
            // toolStripMenuItem_Customer
            // 
            this.toolStripMenuItem_Customer.Name = "toolStripMenuItem_Customer";
            this.toolStripMenuItem_Customer.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.toolStripMenuItem_Customer.Size = new System.Drawing.Size(194, 22);
            this.toolStripMenuItem_Customer.Text = "カスタマー検索";
            this.toolStripMenuItem_Customer.Click += new System.EventHandler(this.toolStripMenuItem_Customer_Click);
            // 
            // SearchForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tabControl);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(600, 600);
            this.Name = "SearchForm";
            this.Text = "検索フォーム";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchForm_FormClosing);
            this.Load += new System.EventHandler(this.SearchForm_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageMessage.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MessageResult)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPageAuction.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AuctionResult)).EndInit();
            this.tabPageCustomer.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerAuction)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
