/*
 * Shows yearly and monthly sales summaries in two read-only tabs. The constructor asks the owner's
 * database to fill one DataTable per period and binds each table to its grid. Both grids use the
 * fixed columns from CreateColumns, which bind to the query's column aliases.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AuctionCsvExport
{

	/// <summary>
	/// 売上集計フォームクラス
	/// </summary>
	public class SalesReportForm : Form
	{

		private System.ComponentModel.IContainer components;
		private TabControl tabControl;
		private TabPage yearlyTab;
		private TabPage monthlyTab;
		private DataGridView yearlyGrid;
		private DataGridView monthlyGrid;
		private Button closeButton;

		/// <summary>年別の集計（FillYearlySummary）</summary>
		private DataTable yearlyTable = new DataTable();
		/// <summary>月別の集計（FillMonthlySummary）</summary>
		private DataTable monthlyTable = new DataTable();

		public SalesReportForm(MainForm owner)
		{
			InitializeComponent();

			// The owner's Database must already be open, because both tables are filled from it
			// before they are bound.
			owner.Database.FillYearlySummary(yearlyTable);
			owner.Database.FillMonthlySummary(monthlyTable);
			yearlyGrid.DataSource = yearlyTable;
			monthlyGrid.DataSource = monthlyTable;
		}

		/// <summary>
		/// The columns of both grids, in the order of the summary query: the DataPropertyName is
		/// the query's column alias and the header its Japanese name.
		/// </summary>
		private static DataGridViewColumn[] CreateColumns(string periodHeader)
		{
			// Each row pairs a column alias from the query with its header. Only the first row's
			// header changes between the two grids.
			string[,] columns = new string[,] {
				{ "month", periodHeader },
				{ "aid", "落札件数" },
				{ "quantity", "数量" },
				{ "price", "売上金額" },
				{ "cost", "仕入金額" },
				{ "shipcost", "送料負担" },
				{ "fee", "落札手数料" },
				{ "benefit", "利益" },
				{ "average", "平均落札額" },
				{ "yid", "取引相手数" }
			};
			DataGridViewColumn[] gridColumns = new DataGridViewColumn[columns.GetLength(0)];
			for (int i = 0; i < gridColumns.Length; i++) {
				gridColumns[i] = new DataGridViewTextBoxColumn();
				gridColumns[i].DataPropertyName = columns[i, 0];
				gridColumns[i].HeaderText = columns[i, 1];
				gridColumns[i].Name = columns[i, 0] + "Column";
				gridColumns[i].ReadOnly = true;
				gridColumns[i].Width = 85;
				// The period column keeps default formatting. The other columns are right-aligned
				// with thousands separators, for example 1234567 shown as "1,234,567".
				if (i > 0) {
					gridColumns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					gridColumns[i].DefaultCellStyle.Format = "#,0";
				}
			}
			return gridColumns;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tabControl = new TabControl();
			yearlyTab = new TabPage();
			monthlyTab = new TabPage();
			yearlyGrid = new DataGridView();
			monthlyGrid = new DataGridView();
			closeButton = new Button();
			tabControl.SuspendLayout();
			yearlyTab.SuspendLayout();
			monthlyTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)yearlyGrid).BeginInit();
			((System.ComponentModel.ISupportInitialize)monthlyGrid).BeginInit();
			SuspendLayout();
			//
			//tabControl
			//
			tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tabControl.Controls.Add(yearlyTab);
			tabControl.Controls.Add(monthlyTab);
			tabControl.Location = new Point(8, 8);
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			tabControl.Size = new Size(888, 408);
			tabControl.TabIndex = 0;
			//
			//yearlyTab
			//
			yearlyTab.Controls.Add(yearlyGrid);
			yearlyTab.Name = "yearlyTab";
			yearlyTab.Padding = new Padding(3);
			yearlyTab.TabIndex = 0;
			yearlyTab.Text = "年別集計";
			yearlyTab.UseVisualStyleBackColor = true;
			//
			//monthlyTab
			//
			monthlyTab.Controls.Add(monthlyGrid);
			monthlyTab.Name = "monthlyTab";
			monthlyTab.Padding = new Padding(3);
			monthlyTab.TabIndex = 1;
			monthlyTab.Text = "月別集計";
			monthlyTab.UseVisualStyleBackColor = true;
			//
			//yearlyGrid
			//
			yearlyGrid.AllowUserToAddRows = false;
			yearlyGrid.AllowUserToDeleteRows = false;
			yearlyGrid.AutoGenerateColumns = false;
			yearlyGrid.BackgroundColor = SystemColors.Window;
			yearlyGrid.Columns.AddRange(CreateColumns("年"));
			yearlyGrid.Dock = DockStyle.Fill;
			yearlyGrid.Name = "yearlyGrid";
			yearlyGrid.ReadOnly = true;
			yearlyGrid.RowHeadersVisible = false;
			yearlyGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			yearlyGrid.TabIndex = 0;
			//
			//monthlyGrid
			//
			monthlyGrid.AllowUserToAddRows = false;
			monthlyGrid.AllowUserToDeleteRows = false;
			monthlyGrid.AutoGenerateColumns = false;
			monthlyGrid.BackgroundColor = SystemColors.Window;
			monthlyGrid.Columns.AddRange(CreateColumns("年月"));
			monthlyGrid.Dock = DockStyle.Fill;
			monthlyGrid.Name = "monthlyGrid";
			monthlyGrid.ReadOnly = true;
			monthlyGrid.RowHeadersVisible = false;
			monthlyGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			monthlyGrid.TabIndex = 0;
			//
			//closeButton
			//
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Location = new Point(806, 424);
			closeButton.Name = "closeButton";
			closeButton.Size = new Size(90, 26);
			closeButton.TabIndex = 1;
			closeButton.Text = "閉じる";
			closeButton.UseVisualStyleBackColor = true;
			//
			//SalesReportForm
			//
			AutoScaleMode = AutoScaleMode.Inherit;
			CancelButton = closeButton;
			ClientSize = new Size(904, 458);
			Controls.Add(closeButton);
			Controls.Add(tabControl);
			MinimizeBox = false;
			Name = "SalesReportForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "売上の集計";
			tabControl.ResumeLayout(false);
			yearlyTab.ResumeLayout(false);
			monthlyTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)yearlyGrid).EndInit();
			((System.ComponentModel.ISupportInitialize)monthlyGrid).EndInit();
			ResumeLayout(false);
		}
	}
}
