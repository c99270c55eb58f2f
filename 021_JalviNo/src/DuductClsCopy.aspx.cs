/*
 * Copies one branch's class deduct setting to other branches from a dialog. The query-string type,
 * branch_no and item_clsno go into ViewState on first load and are read back through the
 * properties on every postback. btnSave_Click validates every '|'-separated target branch before
 * copying to any, calls ItemSetCopy once per target, and lists the failed branches in one alert.
 * The close button runs the parent window's ExecFun before closing it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Rtm_DuductClsCopy : BasePage
{
    private RMDuductClsBll _objDuductClsBll = new RMDuductClsBll();
    private RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();

    private static string supcustFlag = string.Empty;

    /// <summary>
    /// Missing type means SheetState.Modify; non-numeric stored text makes Convert.ToInt16 throw.
    /// </summary>
    public int OperType
    {
        get
        {
            if (ViewState["OperType"] == null)
                return (int)EVMETOR.Common.SheetState.Modify;
            return Convert.ToInt16(ViewState["OperType"].ToString());
        }
    }

    public string BranchNo
    {
        get { return ViewState["branch_no"] == null ? "" : ViewState["branch_no"].ToString(); }
    }

    public string ItemClsNo
    {
        get { return ViewState["item_clsno"] == null ? "" : ViewState["item_clsno"].ToString(); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_DuductClsCopy), this.Page);
        if (!IsPostBack)
        {
            if (Request.QueryString["type"] != null)
                ViewState["OperType"] = Request.QueryString["type"];

            if (Request.QueryString["branch_no"] != null)
                ViewState["branch_no"] = Request.QueryString["branch_no"];

            if (Request.QueryString["item_clsno"] != null)
                ViewState["item_clsno"] = Request.QueryString["item_clsno"];

        }
    }
    /// <summary>
    /// 保存复制项
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        t_bd_duduct_cls_set objModel = ControlToModel();
        // The source branch and class number come from ViewState, so they survive the postback
        // that runs this handler.
        objModel.branch_no = BranchNo;
        objModel.item_clsno = ItemClsNo;
        try
        {
            if (objModel == null)
            {
                BasePage.Alert("没有可复制的设置!", this.Page);
                return;
            }
            string strbranch_no = ucWarehouse.Text.Trim();
            string stritem_clsno = txtItemCls.objNo.Text.Trim();
            if (string.IsNullOrEmpty(strbranch_no))
            {
                BasePage.Alert("请选择机构!", this.Page);
                return;
            }
            // For "0001|0002|0003" with source branch "0001", only "0002" and "0003" are handled,
            // because empty entries and the source branch are skipped in both loops.
            string[] strBranchArr = strbranch_no.Split('|');
            BDBranchInfoBll bllb = new BDBranchInfoBll();
            // All targets are checked first, so one unknown or out-of-scope branch stops the save
            // before anything is copied.
            foreach (string strBranch in strBranchArr)
            {
                if (string.IsNullOrEmpty(strBranch) || strBranch == objModel.branch_no)
                    continue;
                if (!bllb.Exists(strBranch, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                {
                    BasePage.Alert("[" + strBranch + "]机构不存在或无权限！", this.Page);
                    return;
                }
            }
            string strRtn = string.Empty;
            foreach (string strBranch in strBranchArr)
            {
                if (string.IsNullOrEmpty(strBranch) || strBranch == objModel.branch_no)
                    continue;
                // The class number from the picker is the third argument; a result of zero or less
                // marks that branch as failed, and the loop moves on.
                int _nRetRow = _objDuductClsBll.ItemSetCopy(objModel, strBranch, stritem_clsno);
                if (_nRetRow <= 0)
                {
                    strRtn += "[" + strBranch + "]门店、";
                }
            }
            if (!string.IsNullOrEmpty(strRtn))
            {
                // The trailing list separator is trimmed, so "[0002]...、" shows as a clean list
                // before the failure text.
                BasePage.Alert(strRtn.TrimEnd('、') + "复制失败!", this.Page);
                return;
            }
            BasePage.Alert("复制成功!", this.Page);
        }
        catch (Exception ex)
        {
            BasePage.Alert("复制失败!原因：" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 界面上信息放到对象中
    /// </summary>
    private t_bd_duduct_cls_set ControlToModel()
    {
        // Only branch_no is set here; btnSave_Click adds item_clsno afterwards.
        t_bd_duduct_cls_set objModel = new t_bd_duduct_cls_set
        {
            branch_no = BranchNo,
        };
        return objModel;
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // The parent window's ExecFun runs before the parent is closed.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }
}
