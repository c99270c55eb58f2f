/*
 * Runs the month-end settlement screen. On first load it fills the branch drop-down according to
 * the operator's role and trade type, proposes the current month, and derives the period's begin
 * and end dates from the system value MonthSettle_Day. When the month box loses focus with a valid
 * value, browser script clicks btnmonthCount, which posts back so the server recomputes the dates.
 * Settlement itself goes through the AjaxPro methods BeforeCheck and MonthSum, which browser
 * script calls directly. MonthSum replies with a script object literal whose begin, end and
 * lblmonth members come from setBeginEndDate2, a string-returning copy of setBeginEndDate's date
 * rules.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxPro;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.PublicComponent;
using EVMETOR.Common;
using EVMETOR.WebControl;


public partial class ProCode_Rpt_MonthBalance : BasePage
{
    /// <summary>
    /// Shared by the branch loading, BeforeCheck and MonthSum; each page object gets its own
    /// instance.
    /// </summary>
    JxcMonthBLL jmbll = new JxcMonthBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering the page type lets browser script call the AjaxPro-marked methods
        // BeforeCheck and MonthSum; this runs on every request, postbacks included.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rpt_MonthBalance), this.Page);

        if (!IsPostBack)
        {
            // When the client-side checkYearMonth rejects the typed period, the settle button is
            // disabled, an error is shown and focus returns to the box; otherwise btnmonthCount is
            // clicked so btnmonthCount_Click recomputes the dates on the server.
            txtmonth.Attributes.Add("onblur", "if(!checkYearMonth(document.getElementById('" + txtmonth.ClientID + "').value)){document.getElementById('" + btnMonth.ClientID + "').disabled = true;document.getElementById('" + lblError.ClientID + "').innerHTML='&nbsp;月结期间输入格式不正确!';document.getElementById('" + txtmonth.ClientID + "').focus();}else{document.getElementById('" + btnmonthCount.ClientID + "').click();}");
            // The postback goes ahead only if the client function monthBalance returns true;
            // divview is shown before it runs.
            btnMonth.Attributes.Add("onclick", "document.getElementById('divview').style.display = 'block';return monthBalance();");
            // Runs only on the first request, so postbacks don't reset the chosen branch or the
            // month.
            SetDataList();
        }
    }

    /// <summary>
    /// 绑定机构的下拉列表
    /// </summary>
    private void SetDataList()
    {
        //清空集合
        this.ddrbranch_no.Items.Clear();
        //当前用户的 区域
        string areaNo = GVar.CBranchAearNo;
        string LoginBranchNo = GVar.LoginBranchNo;

        DataTable dt = null;
        // The branch source depends on role: area operators signed in at branch 0000 get their
        // area's branches, other area operators and non-chain operators use GetBranchList, and
        // trade type 1 uses the chain main-branch list.
        if (GVar.IsAreaOper)
        {
            if (LoginBranchNo.Trim() == "0000")
            {
                dt = jmbll.GetBranchListByAreaNo(areaNo, LoginBranchNo);
            }
            else
            {
                dt = jmbll.GetBranchList(GVar.LoginBranchNo);
            }
        }
        else
        {
            //连锁 逻辑
            if (GVar.TradeType == "1")
            {
                dt = jmbll.GetChainMainBranchList(GVar.LoginBranchNo);
            }
            //离线（加盟）逻辑
            else
            {
                dt = jmbll.GetBranchList(GVar.LoginBranchNo);
            }
        }
        ListItem items = null;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            items = new ListItem();
            items.Text = "[" + dt.Rows[i]["branch_no"].ToString().Trim() + "]" + dt.Rows[i]["branch_name"].ToString().Trim(); ;
            items.Value = dt.Rows[i]["branch_no"].ToString().Trim();
            // A row whose branch_no is ALL goes to index 0, so it is the first and default choice
            // whatever order the table returns.
            if (items.Value == "ALL")  //加在第一位
            {
                this.ddrbranch_no.Items.Insert(0, items);
            }
            else
            {
                this.ddrbranch_no.Items.Add(items);
            }
        }
        //数据初始化
        if (System.DateTime.Now.Month.ToString().Length == 1)
        {
            // Single-digit months are zero-padded so the period is always six characters, e.g.
            // March 2013 becomes 201303, the yyyyMM shape setBeginEndDate slices.
            this.txtmonth.Text = System.DateTime.Now.Year.ToString() + "0" + System.DateTime.Now.Month.ToString();
        }
        else
        {
            this.txtmonth.Text = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString();  //月锁期间（如201305）
        }
        // Must run after txtmonth is set, because the dates are derived from it.
        setBeginEndDate();

    }

    /// <summary>
    /// Postback target of the month box's onblur script; it only refreshes the derived dates.
    /// </summary>
    protected void btnmonthCount_Click(object sender, EventArgs e)
    {
        //计算月结起止时间
        setBeginEndDate();
    }

    /// <summary>
    /// 设置月结起止时间
    /// </summary>
    protected void setBeginEndDate()
    {
        // Expects yyyyMM: the first four characters are the year and the rest the month, so text
        // shorter than five characters or containing non-digits makes Substring or Convert throw.
        string monthly = this.txtmonth.Text.Trim();
        string string_year = monthly.Substring(0, 4);
        int month = Convert.ToInt32(monthly.Substring(4, monthly.Length - 4));
        if (month < 1 || month > 12)
        {
            // A month outside 1..12 disables settlement and leaves the previous begin and end
            // items in place.
            btnMonth.Enabled = false;
            Alert("无效的期间数，请重新输入!", Page);
            return;
        }
        else btnMonth.Enabled = true;
        DateTime beginTime = System.DateTime.Now;
        DateTime endTime = System.DateTime.Now;
        bool success = false;
        int year;
        // MonthSettle_Day is the period's closing day. A missing value, text that TryParse rejects
        // (it leaves 0), or anything outside 1..31 falls back to 1.
        string mdsday = EVMETOR.ISHOP4.BLL.PubClass.GetSystemValue("MonthSettle_Day");
        int iday = 0;
        if (string.IsNullOrEmpty(mdsday))
        {
            iday = 1;
        }
        else
        {
            int.TryParse(mdsday, out iday);
        }
        if (iday <= 0 || iday > 31)
        {
            iday = 1;
        }

        // 设置月结截止时间
        try
        {
            // The end date is the closing day in the chosen month; DateTime throws when that month
            // is shorter, e.g. day 31 in April.
            endTime = new DateTime(Convert.ToInt32(string_year), month, iday);
            success = true;
        }
        catch
        {
        }
        if (!success)
        {
            // Only closing days 29-31 can fail. They clamp to the month's last day by stepping
            // back one day from the 1st of the next month: 201304 with day 31 gives 2013-04-30,
            // and December rolls into January of the next year.
            if (iday > 28)
            {
                month = month + 1;
                year = Convert.ToInt16(string_year);
                if (month >= 13)
                {
                    month = 1;
                    year = year + 1;
                }
                DateTime tempDate = new DateTime(year, month, 1);
                endTime = tempDate.AddDays(-1);
            }
        }

        success = false;
        year = Convert.ToInt16(string_year);
        // The begin date is the day after the closing day in the previous month. For example,
        // 201303 with day 25 gives begin 2013-02-26 and end 2013-03-25; January steps back to
        // December of the previous year.
        month = Convert.ToInt32(monthly.Substring(4, monthly.Length - 4)) - 1;
        int day = iday + 1;  //月结开始日期
        if (month <= 0)
        {
            month = 12;
            year--;
        }
        // When the day after closing doesn't exist in the previous month, the period starts on the
        // 1st of the chosen month. For example, day 30 with 201303 gives begin 2013-03-01, because
        // GetMonthDays gives 28 for February 2013.
        if (day > GetMonthDays(year, month))
        {
            day = 1;
            month++;
        }
        // Catches the month 13 produced by the roll-forward above when the previous month was
        // December.
        if (month > 12)
        {
            month = month - 12;
            year += 1;
        }
        //设置月结开始时间
        try
        {
            beginTime = new DateTime(year, month, day);
            success = true;
        }
        catch 
        { 
        }
        if (!success)
        {
            // Applies the same last-day clamp as the end date does.
            if (day > 28)
            {
                month = month + 1;
                if (month >= 13)
                {
                    month = 1;
                    year = year + 1;
                }
                DateTime tempDate = new DateTime(year, month, 1);
                beginTime = tempDate.AddDays(-1);
            }
        }

        // Each list gets exactly one item, so the drop-downs only display the computed dates.
        this.ddrbegin.Items.Clear();
        this.ddrend.Items.Clear();

        ListItem items = new ListItem();
        items.Text = beginTime.ToString("yyyy-MM-dd");
        items.Value = beginTime.ToString("yyyy-MM-dd");
        this.ddrbegin.Items.Add(items);

        ListItem items2 = new ListItem();
        // yyy prints the year with at least three digits, so four-digit years look the same as
        // with yyyy.
        items2.Text = endTime.ToString("yyy-MM-dd");
        items2.Value = endTime.ToString("yyy-MM-dd");
        this.ddrend.Items.Add(items2);

        // Shows the closing day actually used, after the fallbacks.
        this.lblmonth.Text = iday.ToString();
    }

    /// <summary>
    /// Days in a month. Any month value other than the listed ones, February included, reaches the
    /// leap-year test.
    /// </summary>
    protected int GetMonthDays(int year, int month)
    {
        switch (month)
        {
            case 1:
            case 3:
            case 5:
            case 7:
            case 8:
            case 10:
            case 12:
                return 31;

            case 4:
            case 6:
            case 9:
            case 11:
                return 30;

        }
        // 闰年
        if ((year % 100 != 0) && (year % 4 == 0))
        {
            // Returns 29 when the year divides by 4 and not by 100, e.g. 2012; otherwise 28.
            return 29;
        }
        else
        {
            return 28;
        }

    }

    protected void btnMonth_Click(object sender, EventArgs e)
    {
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 判断某期间是否已经月结
    /// </summary>
    /// <param name="monthly">月份期间</param>
    /// <param name="branchNo">机构编号</param>
    /// <returns>是否已经月结</returns>
    [AjaxPro.AjaxMethod]
    public bool BeforeCheck(string monthly, string branchNo)
    {
        // Any row for the period and branch counts as already settled; an empty table counts as
        // not settled.
        DataTable dt = jmbll.GetMonthInfo(monthly, branchNo);
        if (dt.Rows.Count > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 月结
    /// </summary>
    /// <param name="monthly">月份期间</param>
    /// <param name="beginTime">月结开始时间</param>
    /// <param name="endTime">月结结束时间</param>
    /// <param name="branchNo">机构编号列表</param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string MonthSum(string monthly, string beginTime, string endTime, string branchNo)
    {
        //判断月份期间是否输入正确(是否是201301这种格式)
        int month = Convert.ToInt32(monthly.Substring(4, monthly.Length - 4));
        // Uses the same month check as setBeginEndDate; this message is returned as plain text,
        // not as the object literal the other outcomes return.
        if (month < 1 || month > 12)
        {

            return "无效的期间数，请重新输入!";
        }
        string branchNoStr = "";
        // ALL expands to every branch: the chain main-branch list for trade type 1, otherwise
        // GetBranchInfo. Each row's first column is taken as the branch number.
        if (branchNo == "ALL")
        {
            //查询机构列表
            DataTable dtBranch = null;
            if (GVar.TradeType == "1")
            {
                dtBranch = jmbll.GetChainMainBranchList(GVar.LoginBranchNo);
                // Filtering a copy through a DataView drops the ALL row so it isn't passed on as a
                // branch number.
                dtBranch =  new System.Data.DataView(dtBranch.Copy(), "branch_no<>'ALL'", "", System.Data.DataViewRowState.CurrentRows).ToTable();
            }
            else
            {
                dtBranch = jmbll.GetBranchInfo();
            }
           
            //拼接机构编号列表
            foreach (DataRow row in dtBranch.Rows)
            {
                // Builds a comma-separated list, e.g. 0001,0002.
                if (branchNoStr == "")
                    branchNoStr = row[0].ToString();
                else
                    branchNoStr = branchNoStr + "," + row[0].ToString();
            }
        }
        else
        {
            //对选定的机构进行月结
            branchNoStr = branchNo;
        }

        {
            string msg = "";
            // A trailing comma is always appended before MonthBanlace receives the list: 0001,0002
            // becomes 0001,0002, and a single branch 0001 becomes 0001,.
            branchNoStr = branchNoStr + ",";
            // beginTime and endTime arrive as text and must parse with Convert.ToDateTime;
            // MonthBanlace fills msg through ref.
            if (jmbll.MonthBanlace(Convert.ToDateTime(beginTime), Convert.ToDateTime(endTime), branchNoStr, monthly,ref msg))
            {
                // A true result with a message means some branches failed: the reply carries
                // typevalue 0 and both texts joined by #.
                if (msg != "")
                {
                    PubClass.GetOperLog("月结", string.Format("对时间段{1}至{2}内的机构{0}进行日结，失败信息:{3}", branchNoStr, beginTime, endTime,msg ), "I", "月结失败", "t_da_jxc_month", "后台数据库日志");
                    return "{typevalue:0,success:'月结成功#部分机构（" + msg + "）月结失败',"+setBeginEndDate2(monthly)+ "}";
                }
                else
                {
                    PubClass.GetOperLog("月结", string.Format("对时间段{1}至{2}内的机构{0}进行日结", branchNoStr, beginTime, endTime), "I", "月结成功", "t_da_jxc_month", "后台数据库日志");
                    // typevalue is 1 only when every branch succeeded. Each reply appends the
                    // period's begin, end and lblmonth so the browser can refresh its fields.
                    return "{typevalue:1,success:'月结成功'," + setBeginEndDate2(monthly) + "}";
                }

            }
            else
            {
                PubClass.GetOperLog("月结", string.Format("对时间段{1}至{2}内的机构{0}进行日结，失败信息:{3}", branchNoStr, beginTime, endTime,msg), "I", "月结失败", "t_da_jxc_month", "后台数据库日志");
                return "{typevalue:0,success:'月结失败#" + msg + "'," + setBeginEndDate2(monthly) + "}";
            }

        }

}

    /// <summary>
    /// Repeats setBeginEndDate's date rules but returns a fragment such as
    /// begin:'2013-02-26',end:'2013-03-25',lblmonth:25 instead of setting controls, because
    /// MonthSum splices it into its reply; changes to either method should be mirrored in the
    /// other.
    /// </summary>
    protected string setBeginEndDate2(string monthly)
    {
        string string_year = monthly.Substring(0, 4);
        int month = Convert.ToInt32(monthly.Substring(4, monthly.Length - 4));
        if (month < 1 || month > 12)
        {
            return "无效的期间数，请重新输入!";
        }
        DateTime beginTime = System.DateTime.Now;
        DateTime endTime = System.DateTime.Now;
        bool success = false;
        int year;
        string mdsday = PubClass.GetSystemValue("MonthSettle_Day");
        int iday = 0;
        if (string.IsNullOrEmpty(mdsday))
        {
            iday = 1;
        }
        else
        {
            int.TryParse(mdsday, out iday);
        }
        if (iday <= 0 || iday > 31)
        {
            iday = 1;
        }

        try
        {
            endTime = new DateTime(Convert.ToInt32(string_year), month, iday);
            success = true;
        }
        catch
        {

        }
        if (!success)
        {
            if (iday > 28)
            {
                month = month + 1;
                year = Convert.ToInt16(string_year);
                if (month >= 13)
                {
                    month = 1;
                    year = year + 1;
                }
                DateTime tempDate = new DateTime(year, month, 1);
                endTime = tempDate.AddDays(-1);
            }
        }

        success = false;
        year = Convert.ToInt16(string_year);
        month = Convert.ToInt32(monthly.Substring(4, monthly.Length - 4)) - 1;
        int day = iday + 1;
        if (month <= 0)
        {
            month = 12;
            year--;
        }
        if (day > GetMonthDays(year, month))
        {
            day = 1;
            month++;
        }
        if (month > 12)
        {
            month = month - 12;
            year += 1;
        }
       
        try
        {
            beginTime = new DateTime(year, month, day);
            success = true;
        }
        catch
        {

        }
        if (!success)
        {
            if (day > 28)
            {
                month = month + 1;
                if (month >= 13)
                {
                    month = 1;
                    year = year + 1;
                }
                DateTime tempDate = new DateTime(year, month, 1);
                beginTime = tempDate.AddDays(-1);
            }
        }



        // Both dates go in single quotes and lblmonth is a bare number, matching the object
        // literal MonthSum wraps around this fragment.
        return "begin:'" + beginTime.ToString("yyyy-MM-dd") + "',end:'" + endTime.ToString("yyy-MM-dd") + "',lblmonth:" + iday.ToString();
    }
}
