/*
 * Main first installs one SysParam on SpContext.GetMcContext(), whose server and local data access
 * both wrap the same DBHelper built from the PubPos connection string. Only then does it choose a
 * path, so whichever path runs finds the SysParam already set. On the sale path every row of
 * t_bd_item_info becomes one sale line, and the rule classes rewrite that one list in a fixed
 * order. The result is printed to the console and then shown in a read-only grid.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using PubConsole;
using PubInstance;

// Runs the promotion engine as the till does when a sale is totalled: the plans for the sale's goods
// are read from head office, then item special prices (PQ), limited special prices (PS), bundles (PG)
// and class discounts (DA) are applied, and the priced lines are shown. With the argument "sheet" it
// shows the back-office promotion-sheet detail editor (UCPromData) instead.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var db = new DBHelper(SqlClientFactory.Instance, ConfigurationManager.ConnectionStrings["PubPos"].ConnectionString);
        string branch = ConfigurationManager.AppSettings["BranchNo"];
        SpContext.GetMcContext().SParam = new SysParam
        {
            SGConn = new SGConn { IsConnectServer = true, ServerDal = new ServerDal(db), LocalDal = new LocalDal(db) },
            dbHelper = db, BranchNo = branch, ProductId = "hbposv10", PriceRight = true,
        };

        if (args.Length > 0 && args[0] == "sheet")
        {
            var frm = new FrmSheetProm { Text = "促销单明细", Width = 1000, Height = 620 };
            var uc = new UCPromData { Dock = DockStyle.Fill, TypeFlag = PromDataType.MainItem, RuleNo = "PI", FrmProm = frm };
            frm.Controls.Add(uc);
            // Init waits for the form's Load event, so it runs once the control sits in the form
            // and the form is being shown.
            frm.Load += (s, e) => uc.Init();
            Application.Run(frm);
            return;
        }

        // The sale: item, quantity
        var qty = new Dictionary<string, decimal> { { "1001", 2 }, { "1002", 1 }, { "1003", 5 }, { "1004", 2 }, { "1005", 1 }, { "1006", 1 } };
        var sale = new List<t_rm_saleflow>();
        foreach (DataRow r in db.GetDataTable("select item_no, item_name, item_clsno, item_brand, sale_price, vip_price from t_bd_item_info order by item_no").Rows)
        {
            // Every item row must have an entry in qty, or the indexer throws
            // KeyNotFoundException; a quantity for an item absent from the table is never used.
            var q = qty[r["item_no"].ToString()];
            var price = Convert.ToDecimal(r["sale_price"]);
            // source_price keeps the pre-promotion price for the totals below; for example, an
            // item priced at 3.50 with quantity 2 starts with sale_money 7.00.
            sale.Add(new t_rm_saleflow { flow_id = sale.Count + 1, item_no = r["item_no"].ToString(), item_name = r["item_name"].ToString(),
                item_clsno = r["item_clsno"].ToString(), item_brand = r["item_brand"].ToString(), sale_qnty = q,
                sale_price = price, source_price = price, sale_money = price * q });
        }

        var bll = new PromoteBll();
        var items = sale.Select(s => new t_bd_item_info { item_no = s.item_no, item_clsno = s.item_clsno, item_brand = s.item_brand }).ToList();
        // GetPromoteMaster's result feeds GetPlanMaster, and a null answer becomes an empty list,
        // so the FindAll calls below never meet null.
        var plans = bll.GetPlanMaster(bll.GetPromoteMaster(items, "", branch, "0", 1), "0", branch, null) ?? new List<t_rm_plan_master>();
        // Iterating a copy lets the PQ and PS calls add or remove lines of sale; enumerating sale
        // itself would throw InvalidOperationException once the list changed.
        foreach (var line in sale.ToList())
        {
            new PromoteForPQ().ExecForPQ(sale, plans.FindAll(p => p.rule_no == "PQ"), line);
            new PromoteForPS().ExecForPS(sale, plans.FindAll(p => p.rule_no == "PS"), line, "");
        }
        // Bundles are priced after the per-line special prices and class discounts come last, one
        // plan at a time, so each step sees the prices the earlier steps left.
        var gps = bll.GetPromotionOfPG(sale, branch, "", new List<string>());
        if (gps != null) new PromoteForPG().ExecResultPG(sale, gps);
        foreach (var plan in plans.FindAll(p => p.rule_no == "DA"))
            new PromoteForDA().ExecResultDA(sale, plan);

        var dt = new DataTable();
        foreach (var c in new[] { "商品", "名称", "数量", "原价", "售价", "金额", "方案", "优惠" }) dt.Columns.Add(c);
        foreach (var s in sale)
        {
            dt.Rows.Add(s.item_no, s.item_name, s.sale_qnty.ToString("0.##"), s.source_price.ToString("0.00"), s.sale_price.ToString("0.00"),
                s.sale_money.ToString("0.00"), s.plan_no, s.spec_flag);
            Console.WriteLine("{0} {1} x{2:0.##} {3:0.00} -> {4:0.00} = {5:0.00} {6} {7}", s.item_no, s.item_name, s.sale_qnty, s.source_price, s.sale_price, s.sale_money, s.plan_no, s.spec_flag);
        }
        // The second sum rebuilds the undiscounted total from source_price; a line of 2 at 3.50
        // sold at 3.00 counts 6.00 in the first sum and 7.00 in the second.
        Console.WriteLine("total {0:0.00} (was {1:0.00})", sale.Sum(s => s.sale_money), sale.Sum(s => s.source_price * s.sale_qnty));
        var form = new Form { Text = string.Format("促销结算：合计 {0:0.00}（原价 {1:0.00}）", sale.Sum(s => s.sale_money), sale.Sum(s => s.source_price * s.sale_qnty)), Width = 760, Height = 360 };
        form.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = dt, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill });
        Application.Run(form);
    }
}
