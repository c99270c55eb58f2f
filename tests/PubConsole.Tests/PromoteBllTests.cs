/*
 * Reads the promotion plans for a branch from the PubPos database through PromoteBll, with the
 * till context pointing at the server DAL, and checks the parsed fields of each rule.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Enterprise.Tests.Shared;
using PubConsole;
using PubInstance;
using Xunit;

// Finding the plans for a sale at head office (db/PubPos on the SQL Server stand-in).
[Collection("SpContext")]
public class PromoteBllTests
{
    /// <summary>
    /// Items 1001 and 1003 are put in class 01 and 1005 in class 03, so a class-range discount can
    /// match. GetPromoteMaster's result feeds GetPlanMaster.
    /// </summary>
    static List<t_rm_plan_master> PlansFor(SqlServerStandIn sql, string branch, params string[] items)
    {
        var db = new DBHelper(SqlClientFactory.Instance, sql.ConnectionString("PubPos"));
        // The shared context is replaced on each call, which is why the class joins the SpContext
        // collection.
        SpContext.GetMcContext().SParam = new SysParam { SGConn = new SGConn { IsConnectServer = true, ServerDal = new ServerDal(db) }, dbHelper = db, BranchNo = branch };
        var bll = new PromoteBll();
        var lstItem = items.Select(i => new t_bd_item_info { item_no = i, item_clsno = i == "1005" ? "03" : "01", item_brand = "" }).ToList();
        return bll.GetPlanMaster(bll.GetPromoteMaster(lstItem, "", branch, "0", 1), "0", branch, null);
    }

    [Fact]
    public void PlansOfTheBranch_ForTheSaleItems_AreReadAndParsed()
    {
        using (var sql = SqlServerStandIn.Start())
        {
            var plans = PlansFor(sql, "0001", "1001", "1003", "1005");
            Assert.Equal(new[] { "DA0001", "PQ0001", "PS0001" }, plans.Select(p => p.plan_no).OrderBy(p => p));
            var pq = plans.Single(p => p.rule_no == "PQ");
            Assert.Equal(("1001", 8m, 1m), (pq.Buy_Item, pq.Result_Price, pq.Buy_Qty_Money));
            var ps = plans.Single(p => p.rule_no == "PS");
            Assert.Equal(("1003", 5m, 2m, "2"), (ps.Buy_Item, ps.Result_Price, ps.Add_Qty_Money, ps.card_limit));
            var da = plans.Single(p => p.rule_no == "DA");
            Assert.Equal(("C", "03", 0.8m), (da.range_flag, da.Buy_Item, da.Result_Price));

            // For branch 0002 the result is null, not an empty list.
            Assert.Null(PlansFor(sql, "0002", "1001", "1003", "1005"));
        }
    }
}
