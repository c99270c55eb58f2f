/*
 * Lets a user add or edit a rate and memo for one branch and item category pair. On first load it
 * copies the operation type, branch and category from the query string into the page and its
 * picker controls. In edit mode it locks both pickers and fills the rate and memo from the stored
 * setting. Save rebuilds a model from the controls, checks both keys and their existence, and then
 * stores it through AddSet. Close hands control back to the parent window through script.
 */
using System;
using System.Web;
using System.Web.UI;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.AjaxControls;
using System.Web.Security;
using AjaxPro;

public partial class ProCode_Rtm_DuductClsInput : BasePage
{
    private RMDuductClsBll _objDuductClsBll = new RMDuductClsBll();
    private EVMETOR.ISHOP4.BLL.RMVipTypeBll _rmVipTypeBll = new EVMETOR.ISHOP4.BLL.RMVipTypeBll();
    private EVMETOR.ISHOP4.BLL.RMTendVipInfoBll _tendBll = new EVMETOR.ISHOP4.BLL.RMTendVipInfoBll();
    private EVMETOR.ISHOP4.BLL.RMVipDiscountBll _vipDisBll = new EVMETOR.ISHOP4.BLL.RMVipDiscountBll();
    private EVMETOR.ISHOP4.MODEL.t_rm_vip_type model = new EVMETOR.ISHOP4.MODEL.t_rm_vip_type();

    // 操作类型：0表示新增，1表示修改
    public int OperType
    {
        get
        {
            // When no type was passed, the page treats the request as an edit (1), not an add.
            if (this.ViewState["OperType"] == null)
                return 1;

            // A non-numeric or out-of-range short value throws here. For example, "0" yields 0,
            // which means add mode.
            return Convert.ToInt16(this.ViewState["OperType"].ToString());
        }
    }

    //机构编码
    public string BranchNo { get; set; }
    //机构编名称
    public string BranchName { get; set; }
    //类别编号
    public string ItemClsNo { get; set; }
    //类别名称
    public string ItemClseName { get; set; }

    private static string supcustFlag = string.Empty;

    /// <summary>
    /// 页面载入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so AjaxPro client calls to this page type
        // stay available.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_DuductClsInput), this.Page);

        if (!IsPostBack)
        {
            #region 初始化界面数据
            // ViewState keeps the type across postbacks. BranchNo and the other auto properties
            // are reset each request, so later handlers read the controls instead.
            if (Request.QueryString["type"] != null)
                this.ViewState["OperType"] = Request.QueryString["type"];

            if (Request.QueryString["branch_no"] != null)
                BranchNo = Request.QueryString["branch_no"];
            if (Request.QueryString["branch_name"] != null)
                BranchName = Request.QueryString["branch_name"];
            // The picker is filled only when both code and name arrived; with only one, it stays
            // empty.
            if (!string.IsNullOrEmpty(BranchNo) && !string.IsNullOrEmpty(BranchName))
            {
                ucWarehouse.objNo.Text = BranchNo;
                ucWarehouse.objName.Text = BranchName;
            }

            if (Request.QueryString["item_clsno"] != null)
                ItemClsNo = Request.QueryString["item_clsno"];
            if (Request.QueryString["item_clsname"] != null)
                ItemClseName = Request.QueryString["item_clsname"];
            if (!string.IsNullOrEmpty(ItemClsNo) && !string.IsNullOrEmpty(ItemClseName))
            {
                txtItemClsNo.objNo.Text = ItemClsNo;
                txtItemClsNo.objName.Text = ItemClseName;
            }

            // The default rate is shown first, and edit mode may overwrite it below.
            txtDiscount.Text = PubClass.FormatRate("0.00");

            if (OperType == 1)
            {
                ucWarehouse.ctlEnabled = false;
                txtItemClsNo.ctlEnabled = false;
                EVMETOR.ISHOP4.MODEL.t_bd_duduct_cls_set model = _objDuductClsBll.GetItemSet(BranchNo, ItemClsNo);
                // When no stored setting is found, the default rate stays and the memo stays
                // empty.
                if (model != null)
                {
                    txtMomo.Text = model.memo;
                    txtDiscount.Text = PubClass.FormatRate(SIString.TryStr(model.cls_rate));
                }
            }
            #endregion
        }
    }

    protected void btnInsert_Click(Object sender, EventArgs e)
    {

    }


    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The model is built before the empty checks, so a non-numeric rate throws and is
            // reported by the catch as a save failure.
            EVMETOR.ISHOP4.MODEL.t_bd_duduct_cls_set model = ControlToModel();
            BDItemClsBll _itemClsBLL = new BDItemClsBll();
            BDBranchInfoBll _branchBLL = new BDBranchInfoBll();
            if (String.IsNullOrEmpty(model.branch_no))
            {
                Alert("机构不能为空!", Page);
                return;
            }
            if (String.IsNullOrEmpty(model.item_clsno))
            {
                Alert("类别不能为空!", Page);
                return;
            }

            // Existence is checked against the logged-in user's branch, trade type, area flag and
            // operator id, so one message covers both a missing branch and a branch without
            // permission.
            if (!_branchBLL.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("机构不存在或无权限！", Page);
                return;
            }
            if (!_itemClsBLL.Exists(model.item_clsno, "0"))
            {
                Alert("类别不存在或已禁用!", Page);
                return;
            }

            // The same AddSet call serves both add and edit. Only a positive count shows success,
            // and a zero count shows nothing.
            int cnt = _objDuductClsBll.AddSet(model);
            if (cnt > 0)
            {
                Alert("保存成功!", Page);
                
            }
        }
        catch (Exception ex)
        {
            Alert("保存失败!原因：" + ex.Message, Page);
        }
    }

    /// <summary>
    /// 页面控件值转Model
    /// </summary>
    /// <returns></returns>
    private EVMETOR.ISHOP4.MODEL.t_bd_duduct_cls_set ControlToModel()
    {
        EVMETOR.ISHOP4.MODEL.t_bd_duduct_cls_set inputSet = new EVMETOR.ISHOP4.MODEL.t_bd_duduct_cls_set();
        inputSet.branch_no = ucWarehouse.objNo.Text;
        inputSet.item_clsno = txtItemClsNo.objNo.Text;
        // The text is trimmed and then converted, so empty or non-numeric input throws a
        // FormatException.
        inputSet.cls_rate = Convert.ToDecimal(txtDiscount.Text.Trim());
        inputSet.memo = txtMomo.Text;

        return inputSet;
    }


    protected void btnClose_Click(object sender, EventArgs e)
    {
        // The last argument is false because the string carries its own script tags. The script
        // calls the parent's ExecFun and then its close.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW",
                    "<script> parent.ExecFun();parent.close();</script>", false);
    }

}
