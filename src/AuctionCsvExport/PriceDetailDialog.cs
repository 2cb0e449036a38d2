/*
 * Shows one auction item's profit breakdown in a fixed-size dialog, as a two-column list split
 * into sales, cost and profit groups. The constructor first builds the controls, then adds rows in
 * order while subtracting each cost from a running profit. That profit becomes the last row, in
 * the profit group. Pressing Escape closes the dialog.
 */
namespace AuctionCsvExport
{
    using WelvaTix.NaviBrowser.Data;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PriceDetailDialog : Form
    {
        private IContainer components;
        private ListView listView;
        private ColumnHeader columnItem;
        private ColumnHeader columnValue;
        private Label noteLabel;

        public PriceDetailDialog(AuctionItem item)
        {
            this.InitializeComponent();
            double profit = 0.0;
            // Unit price and quantity rows appear only when more than one item was sold; for a
            // single item, only the total row is shown.
            if (item.quantity > 1)
            {
                // Groups[0..2] are sales, cost and profit, in the order InitializeComponent adds
                // them.
                this.listView.Items.Add(new ListViewItem(new string[] { "落札単価", item.price.ToString("#,0 円") }, this.listView.Groups[0]));
                this.listView.Items.Add(new ListViewItem(new string[] { "数量", "×" + item.quantity.ToString() + " 個" }, this.listView.Groups[0]));
            }
            double salePrice = item.price * item.quantity;
            this.listView.Items.Add(new ListViewItem(new string[] { "落札価格", salePrice.ToString("#,0 円") }, this.listView.Groups[0]));
            // Profit starts from the sales total just listed, and each cost row below is
            // subtracted in turn. For example, 1,000 × 2 starts it at 2,000.
            profit = item.price * item.quantity;
            if (item.quantity > 1)
            {
                this.listView.Items.Add(new ListViewItem(new string[] { "仕入単価", item.cost.ToString("#,0 円") }, this.listView.Groups[1]));
                this.listView.Items.Add(new ListViewItem(new string[] { "数量", "×" + item.quantity.ToString() + " 個" }, this.listView.Groups[1]));
            }
            int purchasePrice = item.cost * item.quantity;
            this.listView.Items.Add(new ListViewItem(new string[] { "仕入価格", purchasePrice.ToString("#,0 円") }, this.listView.Groups[1]));
            profit -= item.cost * item.quantity;
            // Shipping is deducted only when the seller bears it and it is positive.
            if ((item.shipfree == 1) && (item.shipcost > 0))
            {
                this.listView.Items.Add(new ListViewItem(new string[] { "送料負担", item.shipcost.ToString("#,0 円") }, this.listView.Groups[1]));
                profit -= item.shipcost;
            }
            // The fee comes from base_price and base_quantity, not price and quantity. 8% is
            // rounded (midpoint to even), then 10% is added and floored: 1,234 × 1 gives 98.72 →
            // 99 → 108.9 → 108.
            double fee = Math.Floor((Math.Round(item.base_price * item.base_quantity * 0.08) * 1.1));
            this.listView.Items.Add(new ListViewItem(new string[] { "落札手数料(8.8%)", fee.ToString("#,0 円") }, this.listView.Groups[1]));
            // Keep this the same as the fee expression above, or the profit will not match the
            // listed fee.
            profit -= Math.Floor((Math.Round(item.base_price * item.base_quantity * 0.08) * 1.1));
            // The profit row has an empty label, so its group header alone names it. It must be
            // added last to include every deduction above.
            this.listView.Items.Add(new ListViewItem(new string[] { "", profit.ToString("#,0 円") }, this.listView.Groups[2]));
        }

        private void PriceDetailDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // The form sees Escape even while the list has focus, because KeyPreview is set.
            if (e.KeyCode == Keys.Escape)
            {
                base.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Must run before any rows are added, because the constructor reads listView.Groups by
        /// index. The key handler is attached here, so Escape works as soon as the dialog is shown.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewGroup salesGroup = new ListViewGroup("売上", HorizontalAlignment.Left);
            ListViewGroup costGroup = new ListViewGroup("費用", HorizontalAlignment.Left);
            ListViewGroup profitGroup = new ListViewGroup("収益", HorizontalAlignment.Left);
            this.listView = new ListView();
            this.columnItem = new ColumnHeader();
            this.columnValue = new ColumnHeader();
            this.noteLabel = new Label();
            base.SuspendLayout();
            this.listView.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            this.listView.Columns.AddRange(new ColumnHeader[] { this.columnItem, this.columnValue });
            salesGroup.Header = "売上";
            salesGroup.Name = "listViewGroup1";
            costGroup.Header = "費用";
            costGroup.Name = "listViewGroup2";
            profitGroup.Header = "収益";
            profitGroup.Name = "listViewGroup3";
            this.listView.Groups.AddRange(new ListViewGroup[] { salesGroup, costGroup, profitGroup });
            this.listView.HeaderStyle = ColumnHeaderStyle.None;
            this.listView.Location = new Point(12, 12);
            this.listView.Name = "listView1";
            this.listView.Scrollable = false;
            this.listView.Size = new Size(0xc5, 0x101);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.columnItem.Text = "項目";
            this.columnItem.Width = 0x6d;
            this.columnValue.Text = "";
            this.columnValue.TextAlign = HorizontalAlignment.Right;
            this.columnValue.Width = 70;
            this.noteLabel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new Point(0x12, 0x11b);
            this.noteLabel.Name = "label1";
            this.noteLabel.Size = new Size(0xb9, 0x18);
            this.noteLabel.TabIndex = 1;
            this.noteLabel.Text = "※落札手数料はヤフオク!から取得した\r\n\u3000 落札金額・数量で計算しています。\r\n";
            base.AutoScaleMode = AutoScaleMode.Inherit;
            base.ClientSize = new Size(0xdf, 0x13f);
            base.Controls.Add(this.noteLabel);
            base.Controls.Add(this.listView);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "PriceDetailDialog";
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "収益明細";
            base.TopMost = true;
            base.KeyDown += new KeyEventHandler(this.PriceDetailDialog_KeyDown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
