/*
 * Sets up and runs a weekly settlement over a chosen week and one or more branches. On first load
 * the branch list is filled and the current year and week are written into txtweek as a
 * six-character code such as 202407. setBeginEndDate turns that code into a begin and end date and
 * puts each into its own single-item dropdown. It runs again on the blur-triggered hidden button
 * and again before settlement. btnWeek_Click then sends those two dates, a comma-joined branch
 * list and the week code to JxcWeekBLL.WeekBanlace and reports full, partial or failed success.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BLL.DBUtility;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.WEBSERVICE;

/// <summary>
/// 描述：周结销售
/// </summary>
public partial class ProCode_Rpt_WeekBalance : BasePage
{
    private JxcWeekBLL jmbll = new JxcWeekBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Blur script: if checkYearWeek rejects the text, it disables the settle button, shows
            // the error and refocuses the box. Otherwise it clicks the hidden btnweekCount, whose
            // postback refreshes the two date dropdowns.
            txtweek.Attributes.Add("onblur", "if(!checkYearWeek(document.getElementById('" + txtweek.ClientID + @"').value)){document.getElementById('" + btnWeek.ClientID + "').disabled = true;document.getElementById('" + lblError.ClientID + @"').innerHTML='&nbsp;周结期间输入格式不正确!';document.getElementById('" + txtweek.ClientID + @"').focus();}else{document.getElementById('" + btnweekCount.ClientID + @"').click();}");
            btnWeek.Attributes.Add("onclick", "document.getElementById('divview').style.display = 'block';");
            //查询门店信息
            SetDataList();
        }

    }
    /// <summary>
    /// 门店信息
    /// </summary>
    private void SetDataList()
    {
        // The list is cleared before refilling so that a repeated call does not duplicate items.
        ddrbranch_no.Items.Clear();

        string CBranchAearNo = BasePage.GVar.CBranchAearNo;//当前门店地区编码
        string LoginBranchNo = BasePage.GVar.LoginBranchNo;//0000 登录机构

        // An area operator logged in at "0000" gets the branches of its area. Every other login
        // gets the list built from its own login branch number.
        DataTable dt = null;
        //大区片代编码为==登录门店
        //门店属于大区的下属门店
        if (BasePage.GVar.IsAreaOper)
        {
            //机构登录
            if (LoginBranchNo.Trim() == "0000")
            {
                dt = jmbll.GetBranchListByAreaNo(CBranchAearNo, LoginBranchNo);
            }
            else//非机构登录
            {
                dt = jmbll.GetBranchList(BasePage.GVar.LoginBranchNo);
            }
        }
        else
        {
            dt = jmbll.GetBranchList(BasePage.GVar.LoginBranchNo);
        }
        ListItem li = null;
        // Each row becomes an item shown as "[branch_no]branch_name" whose value is the trimmed
        // branch number; dt must not be null here.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            li = new ListItem();
            li.Text = "[" + dt.Rows[i]["branch_no"].ToString().Trim() + "]" + dt.Rows[i]["branch_name"].ToString().Trim();
            li.Value = dt.Rows[i]["branch_no"].ToString().Trim();
            ddrbranch_no.Items.Add(li);
        }
        // FirstDay with Sunday makes week 1 the Sunday-started week holding January 1. The number
        // is padded to two digits, so week 7 in 2024 gives "202407".
        int weekOfYear = new GregorianCalendar().GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
        string weekText = "";
        if (weekOfYear.ToString().Length == 1)
        {
            weekText = "0" + weekOfYear.ToString();
        }
        else
        {
            weekText = weekOfYear.ToString();
        }
        txtweek.Text = DateTime.Now.Year.ToString() + weekText;
        setBeginEndDate();
    }
    protected void btnweekCount_Click(object sender, EventArgs e)
    {
        setBeginEndDate();

    }
    protected void setBeginEndDate()
    {
        string weekTag = txtweek.Text.Trim();
        // Expects at least five characters, a four-digit year then the week; a shorter value
        // throws.
        string weekyear = weekTag.Substring(0, 4);
        int weekNum = Convert.ToInt32(weekTag.Substring(4, weekTag.Length - 4));//输入的暝
        // The WeekSettle_Day setting picks the week layout, and an empty value falls back to "2".
        // With "2" weeks run Sunday to Saturday, and any other value gives Monday to Sunday.
        string tag = PubClass.GetSystemValue("WeekSettle_Day");
        if (string.IsNullOrEmpty(tag))
        {
            tag = "2";
        }
        DateTime begin = DateTime.Now; //周开始
        DateTime end = DateTime.Now;   //周结束

        int now_week = new GregorianCalendar().GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
        DateTime dLeft;
        int option;
        // The current week of the current year is taken from today; any other period is located
        // from the first day of the typed year.
        if (weekNum == now_week && weekyear == DateTime.Now.Year.ToString())
        {
            if (tag != "2")//周一-周日
            {
                // DayOfWeek counts Sunday as 0, so it is shifted to count Monday as 0, e.g.
                // Sunday 2024-03-10 gives begin 2024-03-04 and end 2024-03-10.
                begin = DateTime.Now.AddDays(0 - (((int)DateTime.Now.DayOfWeek + 6) % 7)).Date;
                end = DateTime.Now.AddDays(6 - (((int)DateTime.Now.DayOfWeek + 6) % 7)).Date;
            }
            else//周日-周六
            {
                begin = DateTime.Now.AddDays(0 - Convert.ToDouble(DateTime.Now.DayOfWeek)).Date;
                end = DateTime.Now.AddDays(6 - Convert.ToDouble(DateTime.Now.DayOfWeek)).Date;
            }
        }
        else
        {
            // The reference date is today's weekday within the typed week of the typed year, each
            // week being seven days from the week holding the first of January.
            option = weekNum - now_week;
            if (option > 0)
            {
                // Example: typed 202410, today a Wednesday (3), and 2024-01-01 a Monday (1). The
                // offset is 9*7 - 1 + 3 = 65 days, which gives Wednesday 2024-03-06. The
                // Sunday-start branch then yields 2024-03-03 to 2024-03-09.
                dLeft = new DateTime(Convert.ToInt32(weekyear), 1, 1).AddDays((weekNum - 1) * 7 - (int)new DateTime(Convert.ToInt32(weekyear), 1, 1).DayOfWeek + (int)DateTime.Now.DayOfWeek).Date;
            }
            else
            {
                dLeft = new DateTime(Convert.ToInt32(weekyear), 1, 1).AddDays((weekNum - 1) * 7 - (int)new DateTime(Convert.ToInt32(weekyear), 1, 1).DayOfWeek + (int)DateTime.Now.DayOfWeek).Date;
            }
            if (tag != "2")//周一-周日
            {
                begin = dLeft.AddDays(0 - (((int)dLeft.DayOfWeek + 6) % 7)).Date;
                end = dLeft.AddDays(6 - (((int)dLeft.DayOfWeek + 6) % 7)).Date;
            }
            else//周日-周六
            {
                begin = dLeft.AddDays(0 - Convert.ToDouble(dLeft.DayOfWeek)).Date;
                end = dLeft.AddDays(6 - ((int)Convert.ToDouble(dLeft.DayOfWeek))).Date;
            }

        }
        // Each dropdown is emptied and given exactly one item, so its selected value is always the
        // date just computed.
        ddrbegin.Items.Clear();
        ddrend.Items.Clear();

        ListItem li = new ListItem();
        li.Text = begin.ToString("yyyy-MM-dd");
        li.Value = begin.ToString("yyyy-MM-dd");
        ddrbegin.Items.Add(li);

        ListItem li1 = new ListItem();
        li1.Text = end.ToString("yyy-MM-dd");
        li1.Value = end.ToString("yyy-MM-dd");
        ddrend.Items.Add(li1);
        // The label text is chosen only by whether tag equals "1".
        if (tag == "1")
        {
            lblweek.Text = "周一至周日，周一为第一天";
        }
        else
        {
            lblweek.Text = "周日至周六，周日为第一天";
        }
    }

    #region 2017-01-10 执行周结
    /// <summary>
    /// 执行周结
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnWeek_Click(object sender, EventArgs e)
    {
        //更新日期
        string weektag = txtweek.Text.Trim();
        // The dates are recomputed from the current week text, so the settlement uses that period
        // even if the blur postback did not run.
        setBeginEndDate();
        //整理机构编码
        string branch_nos = "";
        // With "ALL" selected, every other item's value is joined with commas. At least one other
        // item must exist, because an empty string would make the Substring below throw.
        if (ddrbranch_no.SelectedValue == "ALL")
        {
            for (int i = 0; i < ddrbranch_no.Items.Count; i++)
            {
                if (ddrbranch_no.Items[i].Value != "ALL")
                {
                    branch_nos = branch_nos + ddrbranch_no.Items[i].Value.Trim() + ",";
                }
            }
            branch_nos = branch_nos.Substring(0, branch_nos.Length - 1);
        }
        else
        {
            branch_nos = ddrbranch_no.SelectedValue.Trim();
        }

        string branch_noserr = "";
        // One trailing comma is added back, so two branches are passed as "0001,0002," and a
        // single branch as "0001,".
        branch_nos = branch_nos + ",";
        // WeekBanlace returns overall success and fills branch_noserr by reference. A true result
        // with a non-empty list is reported as partial success naming the failed branches.
        if (jmbll.WeekBanlace(Convert.ToDateTime(ddrbegin.SelectedValue), Convert.ToDateTime(ddrend.SelectedValue), branch_nos, weektag, ref branch_noserr))
        {
            if (branch_noserr != "")
            {
                BasePage.Alert("周结成功!部分机构（" + branch_noserr + "）周结失败!", this.Page);
            }
            else
            {
                BasePage.Alert("周结成功!", this.Page);
            }                
        }
        else
        {
            BasePage.Alert("周结失败:" + branch_noserr, this.Page);
        }

    }
    #endregion

    protected void btnSet_Click(object sender, EventArgs e)
    {

    }
}
