/*
 * Computes rebate amounts for a branch's sales flow rows and records them, exposing three AjaxPro
 * methods for that work. CheckSaleFlow counts matching flow rows. GetDudctSheetNo creates a
 * condition record holding a new sheet number and a snapshot of the current deduct settings.
 * RunDeduct matches each flow row against the branch's rebate detail and inserts a rebate row for
 * each match. All three report results as strings and turn any exception into a fixed failure
 * value rather than throwing to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Aspose.Cells;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public class ProCode_Rtm_RebatePercentage : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected TextBox hidGGNO;
    protected TextBox hidBFNO;
    protected TextBox hidBFFileName;
    protected TextBox hidBFExistNames;
    protected RadioButton RadioButton5;
    protected RadioButton RadioButton6;
    protected Controls_UCOperDate ucOperDateStart;
    protected Controls_UCBranchNo ucWarehouse;
    protected TextBox txtRunDay;
    protected Button btnSave;

    SYSPosStatusBll _bll = new SYSPosStatusBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration happens on first load so client script can call the AjaxMethod members
        // below.
        if (!IsPostBack)
        {
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_RebatePercentage), this.Page);
            Init();
        }
        RegisterJs("SetDivHegith(0, '', 'divQuery');", this.Page);
    }
    protected void Init()
    {
        // Any login branch other than "0000" is fixed to its own branch number with the warehouse
        // picker locked; for "0000" the picker stays free.
        if (GVar.LoginBranchNo != "0000")
        {
            ucWarehouse.objNo.Text = GVar.LoginBranchNo;
            ucWarehouse.ctlEnabled = false;
        }
    }
    /// <summary>
    /// Returns "true" both when there is nothing to process and after processing, and "false" on
    /// any exception; the flow query takes its date range from adt_from and adt_to.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string RunDeduct(string beginDate, string endDate, string branchNo, string deductNo, string adt_from, string adt_to, bool isBrandFirst)
    {
        try
        {
            Dictionary<string, string> _param = new Dictionary<string, string>();
            _param.Add("oper_date_start", adt_from);//所选日期
            _param.Add("oper_date_end", adt_to);//所选日期
            _param.Add("branch_no", branchNo);
            _param.Add("tradeType", GVar.TradeType);
            _param.Add("loginBranchNo", GVar.LoginBranchNo);
            RptQueryBll bll = new RptQueryBll();
            DataTable dtFlow = bll.GetDcmFlowBranch(_param);
            if (dtFlow == null || dtFlow.Rows.Count <= 0)
            {
                return "true";
            }

            // Rebate detail is read once, then searched in memory for each flow row with
            // DataTable.Select.
            DataTable dtDetail = bll.GetRebateDetail(branchNo);
            if (dtDetail == null || dtDetail.Rows.Count <= 0)
            {
                return "true";
            }
            foreach (DataRow flowDr in dtFlow.Rows)
            {
                // A rule with type_no '1' on the exact item is tried first; single quotes in the
                // value are doubled so it stays one literal inside the Select filter.
                DataRow[] drs = dtDetail.Select("type_no = '1' and item_no = '" + flowDr["item_no"].ToString().Trim().Replace("'", "''") + "'");
                bool isInsert = false;
                if (drs != null && drs.Length > 0)//商品
                {
                    isInsert = true;
                }
                else //品牌 系列
                {
                    // Without an item rule, isBrandFirst sets the order: brand (type_no '3', exact
                    // match) before series (type_no '2'), or the reverse, and the first that
                    // matches wins.
                    if (isBrandFirst)//品牌优先
                    {
                        drs = dtDetail.Select("type_no = '3' and item_no = '" + flowDr["item_brand"].ToString().Trim().Replace("'", "''") + "'");//品牌
                        if (drs != null && drs.Length > 0)
                        {
                            isInsert = true;
                        }
                        else
                        {
                            // Series rules match by prefix: the row's item_clsno must begin with
                            // the rule's item_no, so class "0102" matches a rule "01" through
                            // '0102' like '01%'.
                            drs = dtDetail.Select("type_no = '2' and '" + flowDr["item_clsno"].ToString().Trim().Replace("'", "''") + "' like item_no + '%'");//系列
                            if (drs != null && drs.Length > 0)
                            {
                                isInsert = true;
                            }
                        }
                    }
                    else//系列优先
                    {
                        drs = dtDetail.Select("type_no = '2' and '" + flowDr["item_clsno"].ToString().Trim().Replace("'", "''") + "' like item_no + '%'");//系列
                        if (drs != null && drs.Length > 0)
                        {
                            isInsert = true;
                        }
                        else
                        {
                            drs = dtDetail.Select("type_no = '3' and item_no = '" + flowDr["item_brand"].ToString().Trim().Replace("'", "''") + "'");//品牌
                            if (drs != null && drs.Length > 0)
                            {
                                isInsert = true;
                            }
                        }
                    }
                }

                // Rows that match no rule are skipped; the first matching rule row, drs[0],
                // supplies the rate and the source sheet.
                if (isInsert)
                {
                    // The rebate amount is sub_amt times rebate_rate percent: sub_amt 200 with
                    // rebate_rate 5 gives 200 * 5 * 0.01 = 10.00.
                    bll.InsertRebateFlow(branchNo, Convert.ToDecimal(flowDr["flow_id"]), flowDr["sheet_no"].ToString(), flowDr["item_no"].ToString(), Convert.ToDecimal(flowDr["sheet_amt"]), 
                        Convert.ToInt32(drs[0]["rebate_rate"]), Convert.ToDecimal(flowDr["sub_amt"]) * Convert.ToInt32(drs[0]["rebate_rate"]) * 0.01M, drs[0]["sheet_no"].ToString(), drs[0]["type_no"].ToString(), flowDr["oper_date"].ToString());
                }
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
            Dictionary<string, string> _param = new Dictionary<string, string>();
            _param.Add("oper_date_start", beginDate);//所选日期
            _param.Add("oper_date_end", endDate);//所选日期
            _param.Add("branch_no", branchNo);
            _param.Add("tradeType", GVar.TradeType);
            _param.Add("loginBranchNo", GVar.LoginBranchNo);
            RptQueryBll bll = new RptQueryBll();
            // Any exception returns "0", the same result as finding no flow rows.
            return bll.GetDcmFlowCount(_param).ToString();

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
            // Each call draws a new sheet number from PubClass.GetSheetNo and stores it with the
            // current operator, the current time and four deduct settings copied from the system
            // values.
            string sheetNo = PubClass.GetSheetNo("DM");
            t_bd_deduct_condrcd cond = new t_bd_deduct_condrcd();
            cond.deduct_no = sheetNo;  //单据号
            cond.oper_date = DateTime.Now;  //录入时间
            cond.oper_id = GVar.OperId;  //操作员
            cond.deduct_type = PubClass.GetSystemValue("deduct_type", "0");  //业务方式
            cond.deduct_priority = PubClass.GetSystemValue("deduct_priority", "0");  //特价商品优先
            cond.deduct_specitem = PubClass.GetSystemValue("deduct_specitem", "0");  //特价商品不参加
            cond.vippriceitem_join = PubClass.GetSystemValue("vippriceitem_join", "0");
            cond.begin_date = beginDate;  //起始日期
            cond.end_date = endDate;  //结束日期
            RMCondrcdBll tCondrcdBll = new RMCondrcdBll();
            // Returns the sheet number only when InsertPart returns a value above zero; otherwise,
            // and on any exception, it returns an empty string.
            if (tCondrcdBll.InsertPart(cond) > 0)
            {
                return sheetNo;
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
}
