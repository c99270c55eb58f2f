/*
 * Builds the dashboard for the current month. Each data method first derives a branch filter from
 * the login branch: '%' for head office, the area code with trade type '99' for area operators, or
 * the branch number plus '%' for a branch. It then passes the filter to MainCharBll, in most cases
 * with data-grant conditions. The first load fills the summary amount labels. The image buttons
 * either refresh those labels or bind the sales grid, then call the client's GetMainChart;
 * btnUpdate draws the sales and profit line chart.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Collections.Generic;
using EVMETOR.ISHOP4.MODEL;
using System.Web.UI.DataVisualization.Charting;


public partial class MainPage_MainChart : BasePage
{
    private EVMETOR.ISHOP4.BLL.MainCharBll _mcb = new EVMETOR.ISHOP4.BLL.MainCharBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // AddMonths(1) minus one millisecond lands on 23:59:59.999 of the month's last day,
            // printed as 23:59:59, e.g. the 30th in a 30-day month.
            DateTime firstDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);//本月月初
            string BeginDate = firstDate.ToString("yyyy-MM-dd").Replace("/", "-");
            DateTime lastDate = firstDate.AddMonths(1).AddMilliseconds(-1);//本月月底

            string Enddate = lastDate.ToString("yyyy-MM-dd HH:mm:ss").Replace("/", "-");
            BindShowNewData(BeginDate, Enddate);
            BindMoneyData(BeginDate, Enddate);
        }
        // Registered on every load, postbacks included; the script narrows #imgMainChart to 870px
        // when the screen is under 1440px wide.
        RegisterJs2("divChartWidth","if(window.screen.width<1440) $('#imgMainChart').width(870);", this.Page);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    private void LoadData()
    {
        BindKlineByDay("", "");
    }

    protected void btnUpdate_Click(object sender, EventArgs arg)
    {
        LoadData(); //加载用户数据
    }

    #region 毛利数据

    /// <summary>
    /// 日销售统计图
    /// </summary>
    /// <param name="beginDate"></param>
    /// <param name="endDate"></param>
    private void BindKlineByDay(string beginDate, string endDate)
    {
        string branchno;
        string trade_type = GVar.TradeType;
        // Head office sees all branches with '%', but area operators are limited to their area
        // code and trade type '99'. A branch login such as '0101' becomes the prefix pattern
        // '0101%'.
        if (GVar.LoginBranchNo == "0000") //登录部门为空
        {
            branchno = "%";
            if (GVar.IsAreaOper)
            {
                branchno = GVar.CBranchAearNo;
                trade_type = "99";
            }
        }
        else
        {
            branchno = GVar.LoginBranchNo + "%";
        }
        Dictionary<string, string> h = new Dictionary<string, string>();
        // GetDataGrantConditions fills h, which is passed unchanged to both queries.
        GetDataGrantConditions(ref h);

        DataTable dt = _mcb.GetBranchSaleK(beginDate, endDate, branchno, trade_type,h);
        DataTable dt2 = _mcb.GetBranchProfK(beginDate, endDate, branchno, trade_type,h);

        // The chart is drawn only when either result's first cell is non-empty; getdataitemmouth
        // turns each first row into a per-day dataset.
        if ((dt.Rows[0][0].ToString() != "") || (dt2.Rows[0][0].ToString() != ""))
        {
            DataSet ds1 = _mcb.getdataitemmouth(dt.Rows[0], "日"); //折现数据
            DataSet ds2 = _mcb.getdataitemmouth(dt2.Rows[0], "日"); //折线数据            
            setchart2(ds1, ds2);
        }
    }

    /// <summary>
    /// 设置统计图（折线图）
    /// </summary>
    /// <param name="ds1"></param>
    /// <param name="ds2"></param>
    private void setchart2(DataSet ds1, DataSet ds2)
    {
        // Both series bind ymonth as X and ysaleamt as Y from their own dataset. Sales is drawn 3
        // wide and profit 2. Both use ChartArea1, which the ChartAreas indexer below requires to
        // exist.
        Series series1 = new Series("销售");
        series1.ChartType = SeriesChartType.FastLine;
        series1.BorderWidth = 3;
        series1.ShadowOffset = 2;
        series1.Label = "#VALY";
        series1.ToolTip = "X value = #VALX \n" + "Y value = #VALY{C}";
        series1["DrawingStyle"] = "Cylinder";
        series1.Points.DataBind(ds1.Tables[0].DefaultView, "ymonth", "ysaleamt", "");
        series1.ChartArea = "ChartArea1";
        chart1.Series.Add(series1);
        Series series2 = new Series("毛利");
        series2.ChartType = SeriesChartType.FastLine;
        series2.BorderWidth = 2;
        series2.ShadowOffset = 1;
        series2.Label = "#VALY";
        series2.ToolTip = "X value = #VALX \n" + "Y value = #VALY{C}";
        series2["DrawingStyle"] = "Cylinder";
        series2.Points.DataBind(ds2.Tables[0].DefaultView, "ymonth", "ysaleamt", "");
        series2.ChartArea = "ChartArea1";
        chart1.Series.Add(series2);
        chart1.ChartAreas["ChartArea1"].Area3DStyle.IsClustered = true;
        chart1.ChartAreas["ChartArea1"].Area3DStyle.IsRightAngleAxes = true;
        // Y labels use currency format 'C'; with Interval 2, the X axis labels every second point.
        chart1.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "C";
        chart1.ChartAreas["ChartArea1"].AxisY.LabelAutoFitMaxFontSize = 7;
        chart1.ChartAreas["ChartArea1"].AxisY.LineWidth = 3;
        chart1.ChartAreas["ChartArea1"].AxisX.LineWidth = 3;
        chart1.ChartAreas["ChartArea1"].AxisX.Interval = 2;
    }

    #endregion

    protected void gvSalesData_Bind()
    {
        DateTime firstDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);//本月月初
        string BeginDate = firstDate.ToString("yyyy-MM-dd").Replace("/", "-");
        DateTime lastDate = firstDate.AddMonths(1).AddMilliseconds(-1);//本月月底
        string Enddate = lastDate.ToString("yyyy-MM-dd HH:mm:ss").Replace("/", "-");

        // The paging model comes from the grid's column settings, receives GetBranchSaleData's
        // rows in ResultDt, and is written back to the grid after filtering.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvSalesData);
        pageModel.GeAllData = true;
        string branchno;
        string trade_type = GVar.TradeType;
        if (GVar.LoginBranchNo == "0000") //登录部门为空
        {
            branchno = "%";
            if (GVar.IsAreaOper)
            {
                branchno = GVar.CBranchAearNo;
                trade_type = "99";
            }
        }
        else
        {
            branchno = GVar.LoginBranchNo + "%";
        }
        Dictionary<string, string> h = new Dictionary<string, string>();
        GetDataGrantConditions(ref h);

        _mcb.GetBranchSaleData(pageModel, BeginDate, Enddate, branchno, trade_type,h);//通过存储过程，高效获取数据

        // Walking backwards keeps the indexes still to visit valid after a Delete. Convert.ToInt32
        // rounds, so an amount of 0.3 also counts as zero here, and AcceptChanges then removes the
        // deleted rows before binding.
        for (int i = pageModel.ResultDt.Rows.Count - 1; i >= 0; i--)
        {
            DataRow dr = pageModel.ResultDt.Rows[i];
            if ((dr["IsClose"].ToString() == "1") && (Convert.ToInt32(dr["cost_amt"]) == 0) && (Convert.ToInt32(dr["sale_amt"]) == 0) && (Convert.ToInt32(dr["avg_profitamt"]) == 0))//当月月末结转，则删除操作
            {
                pageModel.ResultDt.Rows[i].Delete();
            }
        }
        pageModel.ResultDt.AcceptChanges();
        ColumnsSetting.SetPagingModel(pageModel, gvSalesData);
    }

    private void BindShowNewData(string beginDate, string endDate)
    {
        string branchno;
        string trade_type = GVar.TradeType;
        if (GVar.LoginBranchNo == "0000") //登录部门为空
        {
            branchno = "%";
            if (GVar.IsAreaOper)
            {
                branchno = GVar.CBranchAearNo;
                trade_type = "99";
            }
        }
        else
        {
            branchno = GVar.LoginBranchNo + "%";
        }
        Dictionary<string, string> h = new Dictionary<string, string>();
        GetDataGrantConditions(ref h);

        DataTable dt = _mcb.ShowAllData(beginDate, endDate, branchno, trade_type,h);
        // Rows are read by position 0 to 3, one should_amt per label; an empty result shows 0.00
        // in all four.
        if (dt.Rows.Count > 0)
        {
            lbPurchaseMoney.Text = Convert.ToDouble(dt.Rows[0]["should_amt"]).ToString(GVar.AmountFormat); //应付款
            lbSelfPayMoney.Text = Convert.ToDouble(dt.Rows[1]["should_amt"]).ToString(GVar.AmountFormat); //应收款
            lbInStock.Text = Convert.ToDouble(dt.Rows[2]["should_amt"]).ToString(GVar.AmountFormat); //总进货
            lbOutStock.Text = Convert.ToDouble(dt.Rows[3]["should_amt"]).ToString(GVar.AmountFormat); //总销售
        }
        else
        {
            lbPurchaseMoney.Text = "0.00";
            lbSelfPayMoney.Text = "0.00";
            lbInStock.Text = "0.00";
            lbOutStock.Text = "0.00";
        }
    }

    private void BindMoneyData(string beginDate, string endDate)
    {
        string branchno = "";
        string trade_type = GVar.TradeType;
        if (GVar.LoginBranchNo == "0000") //登录部门为空
        {
            branchno = "%";
            if (GVar.IsAreaOper)
            {
                branchno = GVar.CBranchAearNo;
                trade_type = "99";
            }
        }
        else
        {
            branchno = GVar.LoginBranchNo + "%";
        }
        // The 'C' and 'S' arguments select the two directions of franchise debt. Each label shows
        // the first row's should_amt, or 0.00 when the result is empty.
        DataTable dt1 = _mcb.GetMoneyInSelf(beginDate, endDate, branchno, "C", trade_type); //加盟商欠款
        DataTable dt2 = _mcb.GetMoneyInSelf(beginDate, endDate, branchno, "S", trade_type);//欠加盟商款 
        Dictionary<string, string> h = new Dictionary<string, string>();
        GetDataGrantConditions(ref h);

        // Total stock takes no date range and shows the first row's cost_amt.
        DataTable dt = _mcb.GetStockMoney(branchno, trade_type,h); //总库存

        if (dt1.Rows.Count != 0)
        {
            lbPayInMoney.Text = Convert.ToDouble(dt1.Rows[0]["should_amt"]).ToString(GVar.AmountFormat);
        }
        else
        {
            lbPayInMoney.Text = "0.00";
        }
        if (dt2.Rows.Count != 0)
        {
            lbPayOutMoney.Text = Convert.ToDouble(dt2.Rows[0]["should_amt"]).ToString(GVar.AmountFormat);
        }
        else
        {
            lbPayOutMoney.Text = "0.00";
        }
        if (dt.Rows.Count != 0)
        {
            lbstock.Text = Convert.ToDouble(dt.Rows[0]["cost_amt"]).ToString(GVar.AmountFormat);
        }
        else
        {
            lbstock.Text = "0.00";
        }
    }

    protected void ImgButtonGetData_OnClick(object sender, EventArgs arg)
    {
        // Month bounds are recomputed at click time, so a page left open across a month boundary
        // refreshes for the new month.
        DateTime firstDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);//本月月初
        string BeginDate = firstDate.ToString("yyyy-MM-dd").Replace("/", "-");
        DateTime lastDate = firstDate.AddMonths(1).AddMilliseconds(-1);//本月月底
        string Enddate = lastDate.ToString("yyyy-MM-dd HH:mm:ss").Replace("/", "-");
        BindShowNewData(BeginDate, Enddate);
        BindMoneyData(BeginDate, Enddate);
        RegisterJs("GetMainChart();", this.Page);
    }

    protected void ImgButtonSalesData_OnClick(object sender, EventArgs arg)
    {
        gvSalesData.DataTableBing();
        // The script sets the hidden field hidflag to '2' before calling GetMainChart; the GetData
        // button calls GetMainChart without setting it.
        RegisterJs("document.all.hidflag.value='2';GetMainChart();", this.Page);
    }
}
