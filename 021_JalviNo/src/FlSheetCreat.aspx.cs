/*
 * Lists a franchise branch's rebate amounts and posts them as internal flow vouchers.
 * btnCreate_Click checks that a branch is chosen and has a rebate scheme, loads the amounts into
 * the grid, and empties the grid again if unsettled rebates exist or the first row's second column
 * is empty. btnSave_Click writes one internal flow record for each grid row without a voucher
 * number and writes the new number back, so rows already saved are skipped on a later save.
 * btnPrint_Click hands the grid's columns and data to the shared report viewer through the
 * session. The fields are set inside handlers and last only for the request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.WebControl;
using EVMETOR.Common;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;

using Microsoft.Reporting.WebForms;

public partial class ProCode_Fim_FlSheetCreat : BasePage
{
    private FMRecpayFlMasterBll _objFlMaster = new FMRecpayFlMasterBll();
    private string branchJM = string.Empty;
    private DataTable flSheetAmt;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // View state is switched on for the first request only; later postbacks keep whatever
            // setting the page starts with.
            EnableViewState = true;
        }
    }

    protected void gvStandard_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    protected void gvStandard_Bind()
    {
        // Only refreshes the grid's sums; nothing shown here calls it.
        gvStandard.DataSumRefresh();
    }

    /// <summary>
    /// 生成
    /// </summary>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        //获取加盟店

        branchJM = txtBranchNo.objNo.Text.Trim();

        // The rest of the handler needs a branch number, so an empty box stops here with an alert.
        if (branchJM.Trim() == "")
        {
            BasePage.Alert("请选择加盟店！", this.Page);
            return;
        }
        //判断该加盟店是否有返利方案
        if (!_objFlMaster.ExistsFlSheet(branchJM.Trim()))
        {
            BasePage.Alert("该加盟店未存在有效的返利方案！", this.Page);
            return;
        }
        //获取当前加盟店所有方案满足返利条件的订货单
        flSheetAmt = _objFlMaster.GetFlSheetAmt(branchJM);
        // The grid is bound before the two checks below, so each failing check must clear DtSource
        // and rebind to remove the rows it just showed.
        gvStandard.DtSource = flSheetAmt;
        gvStandard.DataTableBing();
        //判断该加盟店是否存在有效的返利方案未生成返利账款
        if (_objFlMaster.ExistsFlSheetNo(branchJM.Trim()))
        {
            gvStandard.DtSource.Clear();
            gvStandard.DataSource = gvStandard.DtSource;
            gvStandard.DataBind();
            BasePage.Alert("该加盟店存在有效的返利方案未生成！请先处理加盟店结算中，\\r\\n加盟店[" 
                                + branchJM + "] 保存但未审核的结算单，或删除该结算单中返利账款 ！", this.Page);
            return;
        }
        // An empty value in the second column of the first row is read as "spending has not
        // reached the rebate threshold", and the grid is cleared.
        if (flSheetAmt.Rows[0][1].ToString() == "")
        {
            gvStandard.DtSource.Clear();
            gvStandard.DataSource = gvStandard.DtSource;
            gvStandard.DataBind();
            BasePage.Alert("该加盟店消费金额未达到返利要求！", this.Page);
            return;
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // One model object is reused for every row; each field, including IsNew, is set again on
        // each pass before the insert.
        t_fm_internal_flow flw_master = new t_fm_internal_flow();

        if (gvStandard.RowCount > 0)
        {

            DataTable RecpayFlamt = gvStandard.DtSource;
            int ic = RecpayFlamt.Rows.Count;
            string VoucherNo = string.Empty;
            try
            {
                for (int i = 0; i < ic; i++)
                {
                    // Rows that already carry a voucher number were saved before and are skipped,
                    // which stops a second save from posting the same rebate twice.
                    if (gvStandard.DtSource.Rows[i]["voucher_no"].ToString() == "")
                    {
                        // Each saved row gets its own new "FM" number, used both as the record's
                        // voucher_no and as the value written back into the grid.
                        VoucherNo = PubClass.GetSheetNo("FM");
                        flw_master.voucher_no = VoucherNo;
                        flw_master.other1 = gvStandard.DtSource.Rows[i]["sheet_no"].ToString();
                        flw_master.trans_no = "FL";
                        flw_master.coin_no = "RMB";
                        flw_master.supcust_no = gvStandard.DtSource.Rows[i]["branch_no"].ToString();
                        flw_master.memo = "加盟店返利";
                        flw_master.pay_way = "A";
                        flw_master.discount = 1;
                        // The row's should_amt is stored negated, so a row with 150 posts -150,
                        // while fl_amt is copied unchanged.
                        flw_master.should_amt = -SIString.TryDec(gvStandard.DtSource.Rows[i]["should_amt"].ToString());
                        flw_master.oper_date = DateTime.Now;
                        flw_master.acc_date = DateTime.Now;
                        flw_master.other2 = BasePage.GVar.OperId.ToString();
                        flw_master.fl_amt = SIString.TryDec(gvStandard.DtSource.Rows[i]["fl_amt"].ToString());
                        flw_master.IsNew = true;
                        // A failed insert stops the loop at once; rows saved before it already
                        // hold their voucher numbers in DtSource and are skipped if the save is
                        // run again.
                        if (_objFlMaster.InsertInternal(flw_master) <= 0)
                        {
                            BasePage.Alert("保存失败！", this.Page);
                            return;
                        }
                        gvStandard.DtSource.Rows[i]["voucher_no"] = VoucherNo;
                    }
                }
                // The grid is rebound after the loop so the new voucher numbers and sums show on
                // the page.
                flSheetAmt = gvStandard.DtSource;
                gvStandard.DataSource = flSheetAmt;
                gvStandard.DataSumRefresh();
                gvStandard.DataTableBing();
                BasePage.Alert("保存成功！", this.Page);
            }
            catch (Exception)
            {
                BasePage.Alert("保存失败！", this.Page);
            }

        }
        else
        {
            BasePage.Alert("该加盟店无有效数据，无法保存！", this.Page);
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        //验证是否有存取数据
        if (gvStandard.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // In demo or "IsNoneDog" mode printing is refused unless the system value print_demo_use
        // is "1".
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport report = new CommReport();
        string menuID = "4210";
        //打印报表
        string ReportName = "BasicCode";
        //动态参数
        ReportParameter rp_2 = new ReportParameter("inoper_id", BasePage.GVar.OperName);
        // Fills the print_title parameter from menu 4210's name, but it is replaced below with a
        // fixed title before the report is stored.
        ReportParameter rp_3 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuID).Trim());
        ReportParameter rp_4 = new ReportParameter("searchTime", "");
        ReportParameter[] rp = new ReportParameter[] { rp_2, rp_3, rp_4 };
        //查询条件  
        PagingBase s_where = new PagingBase();
        s_where.GeAllData = true;
        //显示所有行
        report.menuId = menuID;
        report.listDf = gvStandard.Columns;
        report.rptParam = rp;
        report.dtdata = gvStandard.DtSource;
        // rp[1] is rp_3, so this overwrites the print_title value taken from the menu name.
        report.rptParam[1].Values[0] = "加盟店返利账款";
        // The report settings pass to ReportShow.aspx through the "pintQryData" session key, so
        // they must be stored before the script below opens that window.
        Session["pintQryData"] = report;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + ReportName + "&menuId=" + menuID + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }
}
