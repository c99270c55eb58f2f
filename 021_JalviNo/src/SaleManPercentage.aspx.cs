/*
 * Serves three AjaxPro methods for a salesman deduction run: counting sale flow for a date range
 * and branch, creating a deduction record with a new sheet number, and running the deduction per
 * branch prefix. Each method catches every exception and returns a fixed string instead, so
 * callers see "false", "0" or "" rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;


using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

using EVMETOR.Common;
public partial class ProCode_Rtm_SaleManPercentage : BasePage
{
    private SYSPosStatusBll _bll = new SYSPosStatusBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // AjaxPro registration happens only on the first request, while the height script is
            // registered on every load.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_SaleManPercentage), this.Page);
            Init();
        }

        RegisterJs("SetDivHegith(0, '', 'divQuery');", Page);
    }

    protected void Init()
    { 
    }

    [AjaxPro.AjaxMethod]
    public string RunDeduct(string beginDate, string endDate, string branchNo,string deductNo,string adt_from,string adt_to)
    {
        try
        {
            // Branches with sale flow are looked up with adt_from and adt_to, while beginDate and
            // endDate are only passed on to RunDuduct.
            Dictionary<string, string> dicCondition = new Dictionary<string, string>();
            dicCondition.Add("oper_date_start", adt_from);
            dicCondition.Add("oper_date_end", adt_to);
            dicCondition.Add("branch_no", branchNo);
            dicCondition.Add("tradeType", GVar.TradeType);
            dicCondition.Add("loginBranchNo", GVar.LoginBranchNo);

            RptQueryBll bll = new RptQueryBll();
            DataTable dt = bll.GetSaleFlowBranch(dicCondition);
            if (dt == null || dt.Rows.Count <= 0)
            {
                return "true";
            }

            string savebranchno;

            RMCondrcdBll wsBll;

            foreach (DataRow dr in dt.Rows)
            {
                // Each branch is reduced to its first four characters plus %, so 00010203 gives
                // 0001%. Branches that share a prefix each trigger a run with the same pattern.
                savebranchno = dr["branch_no"].ToString().Substring(0, 4) + "%";

                wsBll = new RMCondrcdBll();                 
                wsBll.RunDuduct(beginDate, endDate, savebranchno, deductNo, GVar.OperId,adt_from,adt_to);
                
            }

            return "true";
        }
        catch
        {
            return "false";
        }
    }

    [AjaxPro.AjaxMethod]
    public string CheckSaleFlow(string beginDate, string endDate, string branchNo)
    {
        try
        {
            Dictionary<string, string> dicCondition = new Dictionary<string, string>();
            dicCondition.Add("oper_date_start", beginDate);
            dicCondition.Add("oper_date_end", endDate);
            dicCondition.Add("branch_no", branchNo);
            dicCondition.Add("tradeType", GVar.TradeType);
            dicCondition.Add("loginBranchNo", GVar.LoginBranchNo);

            RptQueryBll bll = new RptQueryBll();
            // Any exception yields "0", the same string as an empty range.
            int num = bll.GetSaleFlowCount(dicCondition);

            return num.ToString();
        }
        catch
        {
            return "0";
        }
    }

    [AjaxPro.AjaxMethod]
    public string GetDudctSheetNo(string beginDate, string endDate)
    {
        try
        {
            string sheetno = PubClass.GetSheetNo("DM");
            t_bd_deduct_condrcd model = new t_bd_deduct_condrcd();
            model.deduct_no = sheetno;
            model.oper_date = DateTime.Now;
            model.oper_id = GVar.OperId;
            // Deduction settings are copied from system values at creation time, and each defaults
            // to "0".
            model.deduct_type = PubClass.GetSystemValue("deduct_type", "0");
            model.deduct_priority = PubClass.GetSystemValue("deduct_priority", "0");
            model.deduct_specitem = PubClass.GetSystemValue("deduct_specitem", "0");
            model.vippriceitem_join = PubClass.GetSystemValue("vippriceitem_join", "0");
            model.begin_date = beginDate;
            model.end_date = endDate;
            RMCondrcdBll bll=new RMCondrcdBll();
            
            //插入
            if (bll.InsertPart(model) > 0)
            {
                return sheetno;
            }
            else
            {
                return "";
            }
        }
        catch
        {
            return "";
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
 
    }
}
