/*
 * Shows the reference data of DtRela in a read-only grid, with a Close button docked on the right.
 * InIt rebuilds the whole control each time it runs, so PriceRight, the format strings and DtRela
 * must be set before it is called. The Close button only raises OnCloseItemRela and leaves the
 * response to the owner.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PubConsole
{
    /// <summary>
    /// 调价参考面板：显示商品的进价、售价、会员价等参考价格（无价格权限时不显示进价），关闭按钮触发 OnCloseItemRela
    /// </summary>
    public class UCItemRela : UserControl
    {
        public delegate void CloseRelaDelegate();

        public event CloseRelaDelegate OnCloseItemRela;

        public bool PriceRight { get; set; }
        public string PriceFormat { get; set; }
        public string NumberFormat { get; set; }
        public string AmountFormat { get; set; }

        private readonly DataGridView _grid = new DataGridView();
        private readonly Button _btnClose = new Button();

        /// <summary>
        /// 参考数据：item_no, item_name, in_price, sale_price, vip_price, stock_qty, sale_amt
        /// </summary>
        public DataTable DtRela { get; set; }

        public void InIt()
        {
            Controls.Clear();
            _btnClose.Text = "关闭";
            _btnClose.Dock = DockStyle.Right;
            _btnClose.Width = 60;
            // Removing the handler before adding it keeps exactly one handler, even when InIt is
            // called again.
            _btnClose.Click -= BtnClose_Click;
            _btnClose.Click += BtnClose_Click;
            _grid.Dock = DockStyle.Fill;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.AutoGenerateColumns = false;
            _grid.Columns.Clear();
            AddColumn("item_no", "商品编码", null);
            AddColumn("item_name", "商品名称", null);
            // Without PriceRight the in_price column is never created, even if DtRela holds that
            // column.
            if (PriceRight) AddColumn("in_price", "进价", PriceFormat);
            AddColumn("sale_price", "售价", PriceFormat);
            AddColumn("vip_price", "会员价", PriceFormat);
            AddColumn("stock_qty", "库存", NumberFormat);
            AddColumn("sale_amt", "近期销售额", AmountFormat);
            _grid.DataSource = DtRela;
            Controls.Add(_grid);
            Controls.Add(_btnClose);
        }

        private void AddColumn(string name, string header, string format)
        {
            // DataPropertyName equals the column name, so each grid column binds to the DtRela
            // column of the same name.
            var col = new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = header };
            if (!string.IsNullOrEmpty(format)) col.DefaultCellStyle.Format = format;
            _grid.Columns.Add(col);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Raises the event only when something has subscribed; otherwise the click does
            // nothing.
            OnCloseItemRela?.Invoke();
        }
    }
}
