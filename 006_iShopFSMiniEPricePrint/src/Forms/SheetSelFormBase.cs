/*
 * Provides the dialogs that bring items into the tag list, plus a small dialog that asks for one
 * batch print count. SheetSelFormBase shows a sheet grid above an item grid. Loading fills the
 * sheet grid through GetSheets, and each change of the current sheet row refills the item grid
 * through GetItems with that row's sheet_no. 确定 then raises SelectItemBackEvent with the chosen
 * rows and the eliminate flag and closes. The subclasses only choose what GetSheets and GetItems
 * ask GetItemInfoBll for. Every data call runs inside Try, so a failure shows a message box
 * instead of escaping the event handler.
 */
using System;
using System.Data;
using System.Windows.Forms;
using iShopFSMini.EPrincPrintBiz;
using iShopFSMini.Infrastructure;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// The sheet pickers' common window: sheets above, the chosen sheet's items below; 确定 hands
    /// the items back through SelectItemBackEvent.
    /// </summary>
    public class SheetSelFormBase : Form
    {
        public event SendData.SelectItemBack SelectItemBackEvent;

        protected readonly GetItemInfoBll itemInfoBll = new GetItemInfoBll();
        protected readonly DataGridView dgvSheet = new DataGridView();
        protected readonly DataGridView dgvItem = new DataGridView();
        /// <summary>
        /// Passed back unchanged with the rows; subclasses set it in their constructors, before the
        /// form is shown.
        /// </summary>
        protected bool eliminate;

        public SheetSelFormBase(string title)
        {
            Text = title;
            Width = 760;
            Height = 520;
            StartPosition = FormStartPosition.CenterParent;
            // Both grids are read-only, select whole rows and have no blank new row, so
            // SelectedRows holds only real data rows.
            foreach (DataGridView dgv in new[] { dgvSheet, dgvItem })
            {
                dgv.ReadOnly = true;
                dgv.AllowUserToAddRows = false;
                dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
            dgvSheet.Dock = DockStyle.Top;
            dgvSheet.Height = 200;
            // Single selection keeps CurrentRow the one sheet whose items are shown below.
            dgvSheet.MultiSelect = false;
            dgvItem.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button btnCancel = new Button { Text = "取消" };
            Button btnOk = new Button { Text = "确定" };
            btnCancel.Click += (s, e) => Close();
            btnOk.Click += (s, e) => SendBack();
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            // Docking runs from the last-added control back to the first: buttons take the bottom,
            // dgvSheet the top, and dgvItem fills what is left.
            Controls.Add(dgvItem);
            Controls.Add(dgvSheet);
            Controls.Add(buttons);
            // This also fires while the grid is being rebound, when CurrentRow can be null. The
            // sheet query must return a sheet_no column, or the cell lookup throws into Try's
            // message box.
            dgvSheet.SelectionChanged += (s, e) =>
            {
                if (dgvSheet.CurrentRow != null)
                    Try(() => dgvItem.DataSource = GetItems(Convert.ToString(dgvSheet.CurrentRow.Cells["sheet_no"].Value)));
            };
            // The sheet list is queried once, on Load, and isn't refreshed while the form stays
            // open.
            Load += (s, e) => Try(() => dgvSheet.DataSource = GetSheets());
        }

        /// <summary>
        /// The base versions return empty tables, so a picker that overrides neither shows empty
        /// grids.
        /// </summary>
        protected virtual DataTable GetSheets()
        {
            return new DataTable();
        }

        protected virtual DataTable GetItems(string sheetNo)
        {
            return new DataTable();
        }

        /// <summary>
        /// Any exception from the action is caught and shown with the application name as caption;
        /// the rest of the action's work is skipped.
        /// </summary>
        protected void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AppInfo.AppName);
            }
        }

        /// <summary>
        /// The selected item rows, or all of them when none is selected.
        /// </summary>
        protected void SendBack()
        {
            DataTable items = dgvItem.DataSource as DataTable;
            // A grid with no DataTable source or no rows sends nothing and prompts for a sheet
            // instead.
            if (items == null || items.Rows.Count == 0)
            {
                MessageBox.Show("请选择单据！", AppInfo.AppName);
                return;
            }
            // With 10 rows and 3 selected the array holds 3; with none selected it holds all 10.
            // Selected rows are read from the end of SelectedRows backwards, so rows[0] is
            // SelectedRows[2]. Without a selection the rows keep their table order.
            DataRow[] rows = new DataRow[dgvItem.SelectedRows.Count > 0 ? dgvItem.SelectedRows.Count : items.Rows.Count];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = dgvItem.SelectedRows.Count > 0 ? ((DataRowView)dgvItem.SelectedRows[rows.Length - 1 - i].DataBoundItem).Row : items.Rows[i];
            // With no subscriber the rows go nowhere, but the form still closes.
            SelectItemBackEvent?.Invoke(rows, eliminate);
            Close();
        }
    }

    /// <summary>
    /// 选择单据: the approved sheets of one kind and their items; the sheet quantity is the print
    /// count, a promotion sheet's price and dates the special price and its dates.
    /// </summary>
    public class frmSheetSel : SheetSelFormBase
    {
        /// <summary>
        /// Set once in the constructor from the sheet kind. The two column strings are select-list
        /// fragments over the aliases i and d, handed on to GetItemInfoBll.
        /// </summary>
        private readonly string masterTable, detailTable, transNo, priceColumns, qtyColumn;

        public frmSheetSel(SelSheetEmnu sheet, bool isShowColor, string title, bool eliminate) : base(title)
        {
            this.eliminate = eliminate;
            // Promotion kinds map the detail's price and dates onto spec_price and the sales
            // dates. They pass a constant 1 instead of a quantity column, so each item prints one
            // tag.
            const string Prices = "i.sale_price, i.vip_price";
            const string PromotionPrices = "i.sale_price, i.vip_price, d.price as spec_price, d.begin_date as sales_begin_date, d.end_date as sales_end_date";
            // For example, 采购订单 gives t_pm_sheet_master and t_pm_sheet_detail with the code PO.
            // Any kind not listed uses the t_pt_price_tag tables with PT.
            switch (sheet)
            {
                case SelSheetEmnu.采购单: Set("t_pm_sheet", "PI", Prices, "d.real_qty", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                case SelSheetEmnu.采购订单: Set("t_pm_sheet", "PO", Prices, "d.real_qty", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                case SelSheetEmnu.直调入库单: Set("t_im_sheet", "DI", Prices, "d.real_qty", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                case SelSheetEmnu.直调出库单: Set("t_im_sheet", "DO", Prices, "d.real_qty", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                case SelSheetEmnu.存货盘点单: Set("t_im_check", "CR", Prices, "d.real_qty", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                case SelSheetEmnu.批发销售单: Set("t_wm_sheet", "SS", Prices, "d.real_qty", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                case SelSheetEmnu.促销单: Set("t_rm_spec_sheet", "PS", PromotionPrices, "1", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                case SelSheetEmnu.DM促销单: Set("t_dm_sheet", "DM", PromotionPrices, "1", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                case SelSheetEmnu.会员限量特价单: Set("t_rm_vip_specsav", "VS", PromotionPrices, "1", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
                default: Set("t_pt_price_tag", "PT", Prices, "d.real_qty", out masterTable, out detailTable, out transNo, out priceColumns, out qtyColumn); break;
            }
        }

        /// <summary>
        /// Out parameters let one helper fill the readonly fields; C# accepts a readonly field as
        /// an out argument only inside a constructor.
        /// </summary>
        private static void Set(string table, string trans, string prices, string qty,
            out string master, out string detail, out string transNo, out string priceColumns, out string qtyColumn)
        {
            master = table + "_master";
            detail = table + "_detail";
            transNo = trans;
            priceColumns = prices;
            qtyColumn = qty;
        }

        protected override DataTable GetSheets()
        {
            return itemInfoBll.GetSheetList(masterTable, transNo);
        }

        protected override DataTable GetItems(string sheetNo)
        {
            return itemInfoBll.GetSheetItems(detailTable, sheetNo, priceColumns, qtyColumn);
        }
    }

    /// <summary>
    /// 从3700盘点机导入: the sheets the stock-taking scanner uploaded (t_im_pdjin) for this branch;
    /// the counted quantity is the print count.
    /// </summary>
    public class frmPdjSel : SheetSelFormBase
    {
        public frmPdjSel(string title) : base(title)
        {
        }

        protected override DataTable GetSheets()
        {
            return itemInfoBll.GetPdjSheetList(AppInfo.BranchNo);
        }

        protected override DataTable GetItems(string sheetNo)
        {
            // Items are read from t_im_pdjin itself rather than a _detail table, and the counted
            // check_qty becomes the print count.
            return itemInfoBll.GetSheetItems("t_im_pdjin", sheetNo, "i.sale_price, i.vip_price", "d.check_qty");
        }
    }

    /// <summary>
    /// 商品调价单: the approved price-change sheets; the new retail and member prices go on the
    /// tags, one each.
    /// </summary>
    public class frmDebPriceSel : SheetSelFormBase
    {
        public frmDebPriceSel(string title) : base(title)
        {
        }

        protected override DataTable GetSheets()
        {
            return itemInfoBll.GetSheetList("t_pc_price_flow_master", "PX");
        }

        protected override DataTable GetItems(string sheetNo)
        {
            // The aliases put the new price, new member price and their dates into the tag fields;
            // the constant 1 prints one tag per item.
            return itemInfoBll.GetSheetItems("t_pc_price_flow_detail", sheetNo,
                "d.new_price as sale_price, d.new_vip1 as vip_price, d.start_date as sales_begin_date, d.end_date as sales_end_date", "1");
        }
    }

    /// <summary>
    /// 选择商品: items found by number, sub-code or name; one row per barcode in colour mode.
    /// </summary>
    public class frmSelItemInfo : SheetSelFormBase
    {
        private readonly bool isShowColor;
        private readonly TextBox txtSearch = new TextBox { Width = 200 };

        public frmSelItemInfo(bool isShowColor, bool allowRepeat, string date) : base("选择商品")
        {
            this.isShowColor = isShowColor;
            // Allowing repeats turns elimination off, so eliminate is always the inverse of
            // allowRepeat.
            this.eliminate = !allowRepeat;
            // With the sheet grid hidden, the item grid is filled only by the search below.
            dgvSheet.Visible = false;
            FlowLayoutPanel search = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            Button btnFind = new Button { Text = "查询" };
            // Each search replaces the whole item grid, and AcceptButton lets Enter run it.
            btnFind.Click += (s, e) => Try(() => dgvItem.DataSource = itemInfoBll.GetItemInfo(this.isShowColor, txtSearch.Text));
            AcceptButton = btnFind;
            search.Controls.Add(new Label { Text = "商品：", AutoSize = true });
            search.Controls.Add(txtSearch);
            search.Controls.Add(btnFind);
            // Added last, so it docks first and sits at the top of the form.
            Controls.Add(search);
        }
    }

    /// <summary>
    /// Carries the count chosen in frmPrintModifyNum to whoever subscribes.
    /// </summary>
    public delegate void PrintModifyCallback(decimal printNum);

    /// <summary>
    /// 批量修改打印份数: asks for one print count for all items.
    /// </summary>
    public class frmPrintModifyNum : Form
    {
        public event PrintModifyCallback EventPrintModifyCallback;

        public frmPrintModifyNum(string title)
        {
            Text = title;
            Width = 300;
            Height = 130;
            StartPosition = FormStartPosition.CenterParent;
            // The range is 0 to 9999 and starts at 1; a count of 0 is accepted and passed on.
            NumericUpDown num = new NumericUpDown { Minimum = 0, Maximum = 9999, Value = 1, Left = 20, Top = 20 };
            Button btnOk = new Button { Text = "确定", Left = 160, Top = 18 };
            btnOk.Click += (s, e) =>
            {
                // Closing the dialog any other way raises nothing.
                EventPrintModifyCallback?.Invoke(num.Value);
                Close();
            };
            AcceptButton = btnOk;
            Controls.Add(num);
            Controls.Add(btnOk);
        }
    }
}
