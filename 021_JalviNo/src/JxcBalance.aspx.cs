/*
 * Page for rerunning the JxcBranchWeekBanlace balance of one branch from a chosen start date.
 * Page_Load fills the branch list, proposes the day after that branch's last rerun date, and lists
 * logged messages. btnJxc_Click checks the date against the last rerun and a 30-day window before
 * running the rerun and updating the operator log.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using System.Data;
using EVMETOR.Common;

public partial class ProCode_Rpt_JxcBalance : BasePage
{
    JxcWeekBLL jmbll = new JxcWeekBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Client-side guard that cancels the postback when no date is chosen; otherwise it
            // shows the divview element while the server works.
            btnJxc.Attributes.Add("onclick", "if(document.all." + this.txtRERUN_DATE.ClientID + ".value==''){alert('请选择重算开始日期!');return false;} ;document.getElementById('divview').style.display = 'block';");
            SetDataList();
            this.SetDatime();
            this.SetMsg();
        }
    }

    /// <summary>
    /// Builds one line per log row, with branch number and memo, for the branches returned by
    /// GetDataGrantBranch. The label row appears only if there is at least one line.
    /// </summary>
    private void SetMsg()
    {
        string datagran = GetDataGrantBranch();
        DataTable dt = jmbll.GetLosLog(datagran);
        StringBuilder sb = new StringBuilder();
        if (dt != null && dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                sb.AppendFormat("门店编号[{0}] &nbsp;&nbsp; {1}", SIString.TryStr(dr["branch_no"]), SIString.TryStr(dr["memo"]));
                sb.AppendLine("</br>");
            }
        }
        if (sb.Length > 0)
        {
            this.lblToop.Visible = true;
            this.lblMsg.Text = sb.ToString();
        }
    }
    private void SetDataList()
    {
        ddrbranch_no.Items.Clear();
        DataTable dt = jmbll.GetBranchListJxc(GVar.LoginBranchNo);
        ListItem li = null;
        for (int i = 0; i < dt.Rows.Count; ++i)
        {
            li = new ListItem();
            li.Text = "[" + dt.Rows[i]["branch_no"].ToString().Trim() + "]" + dt.Rows[i]["branch_name"].ToString().Trim();
            li.Value = dt.Rows[i]["branch_no"].ToString().Trim();
            ddrbranch_no.Items.Add(li);
        }
    }
    /// <summary>
    /// Reads the last rerun date stored under the branch number plus _rerundate and proposes the
    /// next day, so a last rerun on day D shows D plus one. Setting hidNOCode to 1 records that an
    /// earlier rerun exists and enables the check in btnJxc_Click.
    /// </summary>
    public void SetDatime()
    {
        if (ddrbranch_no.SelectedItem != null && ddrbranch_no.SelectedValue.Trim() != "")
        {
            string rerundate = PubClass.GetSystemValue(ddrbranch_no.SelectedValue.Trim() + "_rerundate");
            if (rerundate != "")
            {
                txtRERUN_DATE.Value = Convert.ToDateTime(rerundate.Trim()).AddDays(1).ToString("yyyy-MM-dd");
                this.hidNOCode.Text = "1";
            }
            else
            {
                txtRERUN_DATE.Value = "";
            }
        }
    }

    protected void btnJxc_Click(object sender, EventArgs e)
    {
        if (ddrbranch_no.SelectedValue != "" && this.hidNOCode.Text.Trim() == "1")
        {
            string rerundate = PubClass.GetSystemValue(ddrbranch_no.SelectedValue.Trim() + "_rerundate");
            // A date on or before the last rerun is refused unless the imflow_rerun setting is 1.
            if (rerundate.Trim() != "" && Convert.ToDateTime(this.txtRERUN_DATE.Value) <= Convert.ToDateTime(rerundate))
            {
                if (PubClass.GetSystemValue("imflow_rerun") != "1")
                {
                    Alert("重算日期需要晚于" + rerundate + ",之前日期已重算过...", this.Page);
                    return;
                }
            }
        }
        DateTime dtnow = Convert.ToDateTime(txtRERUN_DATE.Value);
        // Rejects a start more than 30 days before today. For example, a start 30 days back gives
        // today, which is not earlier, so it passes; a start 31 days back gives yesterday and
        // fails.
        if (dtnow.AddDays(30) < Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")))
        {
            Alert("注意：重算日期跨度不能大于30天，否则将影响用户的正常操作", this.Page);
            return;
        }
        string no = "";
        string startdate = "";
        string retmsg = "";
        no = ddrbranch_no.SelectedValue;
        startdate = this.txtRERUN_DATE.Value.Trim();
        retmsg = "";
        // On success the operator log for the branch is updated and the user is told to redo the
        // week or month closing.
        if (jmbll.JxcBranchWeekBanlace(no, startdate, ref retmsg) == true)
        {
            jmbll.UpOperatorLog(no);
            Alert("重算成功，请重新周结或月结本期数据。", this.Page);
        }
        else
        {
            Alert("重算失败或无数据需要重算!", this.Page);
        }
    }
    protected void btnSet_Click(object sender, EventArgs e)
    {

    }
}
