/*
 * Backs a page that lists and edits per-branch stored-value grant settings, each keyed by branch
 * number and holding an amount, a grant type and a date range. The grid is filled on first load
 * and on btnGetData through gvVipRecharge_Bind, which passes a paging model to the business layer
 * and writes the page back into the grid. Adding, updating, deleting and reading single grants go
 * through AjaxPro methods that client script calls directly. Each returns a plain string: "0" for
 * success, an empty string when nothing was written or found, and any other text is a message to
 * show.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public class ProCode_Vip_VipBranchSaveSet : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected HtmlButton btnInsert;
    protected HtmlButton btnModify;
    protected HtmlButton btnDelete;
    protected HtmlButton btnExit;
    protected System.Web.UI.WebControls.Image Image8;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected EVMETOR.WebControl.GridViewEx gvVipRecharge;
    protected Button btnGetData;
    protected HiddenField HFlowID;
    protected Controls_UCBaseCode txtBranchList;
    protected TextBox txtEndAmt;
    protected TextBox txtBeginDate;
    protected TextBox txtEndDate;
    protected DropDownList ddlGrantType;

    /// <summary>
    /// Shared by the grid binding and every Ajax method; all grant reads and writes go through it.
    /// </summary>
    private RMVipSaveGrantSetBll bll = new RMVipSaveGrantSetBll();
    private BDBranchInfoBll _dbBranchInfoBll = new BDBranchInfoBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this class with AjaxPro on every request so the client-side proxies for the
        // [AjaxMethod] members stay available after postbacks.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipBranchSaveSet), this.Page);
        if (!IsPostBack)
        {
            BindData();
        }
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVipRecharge', 'divQuery')", this.Page);
    }

    private void BindData()
    {
        gvVipRecharge.DataTableBing();
    }

    protected void gvVipRecharge_Bind()
    {
        // Column layout comes from the menuId query value, list type 1 and the current operator,
        // so the same grid can show differently per operator.
        ColumnsSettingNew.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvVipRecharge);
        // The grid's current page state is read into a paging model, filled by the business layer,
        // then copied back so the grid shows that page and its totals.
        PagingBase paging = ColumnsSettingNew.GetPagingModel(gvVipRecharge);
        bll.GetData(paging);
        ColumnsSettingNew.SetPagingModel(paging, gvVipRecharge);
    }

    [AjaxPro.AjaxMethod]
    public string AddRechareg(string start_amt, string end_amt, string begin_date, string end_date, string send_amt)
    {
        try
        {
            return "0";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    [AjaxPro.AjaxMethod]
    public string AddRecharegBranch(string grant_amt, string grant_type, string begin_date, string end_date, string branch_no)
    {
        try
        {
            DateTime beginDate;
            // The dates are checked with TryParse first, so the later DateTime.Parse calls only
            // run on strings already known to parse.
            if (!DateTime.TryParse(begin_date, out beginDate))
            {
                return "开始日期格式有误";
            }
            DateTime endDate;
            if (!DateTime.TryParse(end_date, out endDate))
            {
                return "结束日期格式有误";
            }
            // Equal dates pass, so a one-day grant is allowed; only a start later than the end is
            // refused.
            if (beginDate > endDate)
            {
                return "开始日期不能大于结束日期";
            }
            t_sys_saving_grant model = new t_sys_saving_grant();
            // The amount goes through SIString.TryDec rather than decimal.Parse.
            model.grant_amt = SIString.TryDec(grant_amt);
            model.begin_date = DateTime.Parse(begin_date);
            model.end_date = DateTime.Parse(end_date);
            model.grant_type = SIString.TryStr(grant_type);
            model.branch_no = branch_no;
            string existing = "";
            // Exists runs before Insert, so a branch that already has a grant returns a message
            // pointing to modify and never reaches Insert.
            if (bll.Exists(model))
            {
                existing += model.branch_no;
            }
            if (!string.IsNullOrEmpty(existing))
            {
                return "该分店已授权，可以选择修改";
            }
            string log = "新增--";
            log = log + " 分店机构：" + model.branch_no;
            log = log + " 授权金额：" + model.grant_amt;
            log = log + " ：" + model.grant_amt;
            log = log + " 授权方式：" + model.grant_type;
            log = log + " 开始日期：" + model.begin_date;
            log = log + " 结束日期：" + model.end_date;
            // Only a positive affected-row count logs and returns "0"; zero rows returns an empty
            // string and writes no log entry.
            if (bll.Insert(model) > 0)
            {
                PubClass.GetOperLog("储值授权", log, "U", model.grant_amt.ToString(), "t_sys_saving_grant", "后台数据库日志");
                return "0";
            }
            return "";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    [AjaxPro.AjaxMethod]
    public string UpRecharegBranch(string grant_amt, string grant_type, string begin_date, string end_date, string branch_no)
    {
        try
        {
            DateTime beginDate;
            if (!DateTime.TryParse(begin_date, out beginDate))
            {
                return "开始日期格式有误";
            }
            DateTime endDate;
            if (!DateTime.TryParse(end_date, out endDate))
            {
                return "结束日期格式有误";
            }
            if (beginDate > endDate)
            {
                return "开始日期不能大于结束日期";
            }
            // Builds the same model as the add path, but with no existence check; Update decides
            // which row matches.
            t_sys_saving_grant model = new t_sys_saving_grant();
            model.grant_amt = SIString.TryDec(grant_amt);
            model.begin_date = DateTime.Parse(begin_date);
            model.end_date = DateTime.Parse(end_date);
            model.grant_type = SIString.TryStr(grant_type);
            model.branch_no = branch_no;
            string log = "修改--";
            log = log + " 分店机构：" + model.branch_no;
            log = log + " 授权金额：" + model.grant_amt;
            log = log + " ：" + model.grant_amt;
            log = log + " 授权方式：" + model.grant_type;
            log = log + " 开始日期：" + model.begin_date;
            log = log + " 结束日期：" + model.end_date;
            if (bll.Update(model) > 0)
            {
                PubClass.GetOperLog("储值授权", log, "U", model.grant_amt.ToString(), "t_sys_saving_grant", "后台数据库日志");
                return "0";
            }
            return "";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    [AjaxPro.AjaxMethod]
    public string DelRechareg(string branch_no)
    {
        try
        {
            // Only branch_no is set, so Delete works from the branch number alone, and "0" is
            // returned whatever Delete reports.
            t_sys_saving_grant model = new t_sys_saving_grant();
            model.branch_no = branch_no;
            bll.Delete(model);
            return "0";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    [AjaxPro.AjaxMethod]
    public string GetRechareg(string branch_no)
    {
        t_sys_saving_grant model = bll.GetData(branch_no);
        if (model != null)
        {
            string branchName = PubClass.GetBaseName(model.branch_no, BaseType.Branch);
            // Builds a JavaScript object literal by hand; the doubled braces emit literal braces,
            // the amount uses "#0.00" (5 becomes "5.00") and dates use yyyy-MM-dd so they can go
            // straight back into date text boxes.
            return string.Format("{{branch_no:'{0}',grant_type:'{1}',grant_amt:'{2}',begin_date:'{3}',end_date:'{4}',branch_name:'{5}'}}",
                model.branch_no,
                model.grant_type,
                model.grant_amt.Value.ToString("#0.00"),
                model.begin_date.Value.ToString("yyyy-MM-dd"),
                model.end_date.Value.ToString("yyyy-MM-dd"),
                branchName);
        }
        // An empty string tells the caller that the branch has no grant.
        return "";
    }

    protected void btnGetData_Click(object sender, EventArgs e)
    {
        BindData();
    }
}
