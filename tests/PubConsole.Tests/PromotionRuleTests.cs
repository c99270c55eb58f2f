/*
 * Runs each promotion rule class directly on hand-built sale lines and plans, with no database.
 * Each rule edits the sale list in place: it changes price and money, sets spec_flag to the rule's
 * tag, and splits a line when only part of its quantity qualifies. For that reason the tests
 * compare the whole list afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using PubConsole;
using Xunit;

// The engine reads the till's context (a singleton), so every test class that sets it runs in this collection.
[CollectionDefinition("SpContext", DisableParallelization = true)]
public class SpContextCollection { }

[Collection("SpContext")]
public class PromotionRuleTests
{
    public PromotionRuleTests()
    {
        // Every test starts from a context for branch 0001 that is not connected to a server.
        SpContext.GetMcContext().SParam = new SysParam { SGConn = new SGConn { IsConnectServer = false }, BranchNo = "0001" };
    }

    /// <summary>
    /// sale_money is quantity times price, and source_price equals sale_price, so a discount can be
    /// checked against the price before promotion.
    /// </summary>
    static t_rm_saleflow Line(string item, decimal qty, decimal price, string cls = "01", string brand = "B1") =>
        new t_rm_saleflow { item_no = item, item_clsno = cls, item_brand = brand, sale_qnty = qty, sale_price = price, source_price = price, sale_money = qty * price };

    static t_rm_plan_master Plan(string planNo, string rule, string item, decimal result, decimal buyQty = 0) =>
        new t_rm_plan_master { plan_no = planNo, rule_no = rule, range_flag = "I", Buy_Item = item, Result_Price = result, Buy_Qty_Money = buyQty, PromoteFlag = true };

    [Theory]
    [InlineData("A", "", "1001,1005")]
    [InlineData("C", "03", "1005")]
    [InlineData("B", "b1", "1001")]
    [InlineData("I", "1005", "1005")]
    public void DA_DiscountsLinesInRange_ButNeverGiftsOrNoPromotionLines(string range, string buyItem, string expected)
    {
        var sale = new List<t_rm_saleflow> { Line("1001", 2, 10), Line("1005", 1, 20, "03", "B4"), Line("1006", 1, 3, "03", "B4"), Line("1007", 1, 5, "03", "B1") };
        sale[2].is_sale_gift = true;
        sale[3].promote_flag = "N";
        var plan = new t_rm_plan_master { plan_no = "DA1", rule_no = "DA", range_flag = range, Buy_Item = buyItem, Result_Price = 0.8m };

        new PromoteForDA().ExecResultDA(sale, plan);

        var discounted = sale.Where(s => s.spec_flag == "dm").Select(s => s.item_no).ToArray();
        Assert.Equal(expected.Split(','), discounted);
        // Each discounted line's money is source price times 0.8 times quantity, for example 1001:
        // 10 × 0.8 × 2 = 16.
        Assert.All(sale.Where(s => s.spec_flag == "dm"), s => Assert.Equal(s.source_price * 0.8m * s.sale_qnty, s.sale_money));
        // The gift line keeps its price of 3.
        Assert.Equal(3m, sale[2].sale_price);
    }

    [Fact]
    public void PQ_SpecialPrice_ForAllUnits_OrOnlyPastTheThresholdWithMultipleFlag()
    {
        var sale = new List<t_rm_saleflow> { Line("1001", 2, 10) };
        // Threshold 1 without the multiple flag: both units of the line get price 8, and the line
        // is tagged pq.
        new PromoteForPQ().ExecForPQ(sale, new List<t_rm_plan_master> { Plan("PQ1", "PQ", "1001", 8, 1) }, sale[0]);
        Assert.Equal(new[] { (2m, 8m, "pq") }, sale.Select(s => (s.sale_qnty, s.sale_price, s.spec_flag)));

        // Threshold 3 with lines of 2 and 4: 2 and 1 stay at 10, the 3 beyond the threshold get 8.
        sale = new List<t_rm_saleflow> { Line("1001", 2, 10), Line("1001", 4, 10) };
        var plan = Plan("PQ2", "PQ", "1001", 8, 3);
        plan.Multiple_Flag = "1";
        // The second line is cut into a part kept at 10 and a new line at 8 appended after it, and
        // the ordered comparison checks that order.
        new PromoteForPQ().ExecForPQ(sale, new List<t_rm_plan_master> { plan }, sale[1]);
        Assert.Equal(new[] { (2m, 10m), (1m, 10m), (3m, 8m) }, sale.Select(s => (s.sale_qnty, s.sale_price)));
    }

    [Fact]
    public void PS_LimitedQuantity_SplitsTheLine_AndMemberOnlyPlansNeedACard()
    {
        var plan = Plan("PS1", "PS", "1003", 5);
        plan.Add_Qty_Money = 2;
        plan.card_limit = "2";
        var sale = new List<t_rm_saleflow> { Line("1003", 5, 8) };
        // With card_limit 2 and no card number the plan still applies. The 5 units split into 2 at
        // price 5 tagged ps and 3 left at 8, and ExecForPS returns true.
        Assert.True(new PromoteForPS().ExecForPS(sale, new List<t_rm_plan_master> { plan }, sale[0], ""));
        Assert.Equal(new[] { (2m, 5m, "ps"), (3m, 8m, "") }, sale.Select(s => (s.sale_qnty, s.sale_price, s.spec_flag)));

        // card_limit 1 without a card number makes ExecForPS return false and leaves the line at
        // 8.
        plan.card_limit = "1";
        sale = new List<t_rm_saleflow> { Line("1003", 5, 8) };
        Assert.False(new PromoteForPS().ExecForPS(sale, new List<t_rm_plan_master> { plan }, sale[0], ""));
        Assert.Equal(8m, sale.Single().sale_price);
    }

    [Fact]
    public void PG_Bundle_FiresAsOftenAsTheScarcestItemAllows()
    {
        // Two groups of one unit each: group 1 is item 1002 at 4, and group 2 is 1004 at 3. With
        // one unit of 1002 and two of 1004 the bundle fires once, so 1004 splits into one unit at
        // 3 tagged pg and one left at 5.
        var a = Plan("PG1", "PG", "1002", 4, 1); a.Group_NO = 1;
        var b = Plan("PG1", "PG", "1004", 3, 1); b.Group_NO = 2;
        var gp = new t_rm_promotion_gp { Plan_No = "PG1", LstPromoteItem = { a, b } };
        var sale = new List<t_rm_saleflow> { Line("1002", 1, 6), Line("1004", 2, 5) };

        new PromoteForPG().ExecResultPG(sale, new List<t_rm_promotion_gp> { gp });

        Assert.Equal(new[] { ("1002", 1m, 4m, "pg"), ("1004", 1m, 3m, "pg"), ("1004", 1m, 5m, "") },
            sale.Select(s => (s.item_no, s.sale_qnty, s.sale_price, s.spec_flag)));
    }

    [Fact]
    public void PG_GroupWhoseLaterItemIsBarredFromPromotion_IsNotApplied()
    {
        var a = Plan("PG1", "PG", "1002", 4, 1); a.Group_NO = 1;
        var b = Plan("PG1", "PG", "1004", 3, 1); b.Group_NO = 2;
        var gp = new t_rm_promotion_gp { Plan_No = "PG1", LstPromoteItem = { a, b } };
        var sale = new List<t_rm_saleflow> { Line("1002", 1, 6), Line("1004", 1, 5) };
        // Barring 1004 stops the bundle for both items, so 1002 also keeps its price of 6.
        sale[1].promote_flag = "N";

        new PromoteForPG().ExecResultPG(sale, new List<t_rm_promotion_gp> { gp });

        Assert.Equal(new[] { ("1002", 6m, ""), ("1004", 5m, "") }, sale.Select(s => (s.item_no, s.sale_price, s.spec_flag)));
    }

    [Fact]
    public void SaleThatQualifiesForNoPlan_IsLeftAsItWas()
    {
        // Item 2001 in class 05 and brand B9 fits none of the plans. Every rule must leave
        // quantity, price, money, plan_no and spec_flag untouched, and the PS call returns false.
        var sale = new List<t_rm_saleflow> { Line("2001", 3, 7, "05", "B9") };
        var pq = Plan("PQ1", "PQ", "1001", 8, 1);
        var ps = Plan("PS1", "PS", "1003", 5); ps.Add_Qty_Money = 2; ps.card_limit = "2";
        var g1 = Plan("PG1", "PG", "1002", 4, 1); g1.Group_NO = 1;

        new PromoteForPQ().ExecForPQ(sale, new List<t_rm_plan_master> { pq }, sale[0]);
        Assert.False(new PromoteForPS().ExecForPS(sale, new List<t_rm_plan_master> { ps }, sale[0], ""));
        new PromoteForPG().ExecResultPG(sale, new List<t_rm_promotion_gp> { new t_rm_promotion_gp { LstPromoteItem = { g1 } } });
        new PromoteForDA().ExecResultDA(sale, new t_rm_plan_master { range_flag = "C", Buy_Item = "03", Result_Price = 0.8m });

        var line = Assert.Single(sale);
        Assert.Equal((3m, 7m, 21m, "", ""), (line.sale_qnty, line.sale_price, line.sale_money, line.plan_no, line.spec_flag));
    }
}
