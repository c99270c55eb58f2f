/*
 * Backs a dialog that copies one branch's item deduct-rate settings to another branch. On first
 * load the operation type, source branch and item number come from the query string into
 * ViewState. btnSave_Click builds a model holding only the source branch and passes it, with the
 * target branch, item class and brand chosen in the picker controls, to ItemSetCopy. Closing calls
 * the parent window's ExecFun and then closes the dialog.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.WebControl;
using AjaxProEVMETOR;
using JalviNo.CalteNo.Common;

/// <summary>
/// 扣率商品设置复制
/// </summary>
public partial class ProCode_Rtm_DuductItemCopy : BasePage
{
    #region 属性定义
    /// <summary>
    /// The only business object this page calls; it performs the copy.
    /// </summary>
    EVMETOR.ISHOP4.BLL.RMDuductItemBll _objDuductItemBll = new EVMETOR.ISHOP4.BLL.RMDuductItemBll();
    EVMETOR.ISHOP4.BLL.RMVipTypeBll _rmVipTypeBll = new EVMETOR.ISHOP4.BLL.RMVipTypeBll();
    EVMETOR.ISHOP4.BLL.RMTendVipInfoBll _tendBll = new EVMETOR.ISHOP4.BLL.RMTendVipInfoBll();
    EVMETOR.ISHOP4.BLL.RMVipDiscountBll _vipDisBll = new EVMETOR.ISHOP4.BLL.RMVipDiscountBll();
    EVMETOR.ISHOP4.MODEL.t_rm_vip_type model = new EVMETOR.ISHOP4.MODEL.t_rm_vip_type();
    static string supcustFlag = string.Empty;
    /// <summary>
    /// 操作类型
    /// </summary>
    public int OperType
    {
        get
        {
            if (this.ViewState["OperType"] == null)
            {
                // Defaults to 1 when no type was passed.
                return 1;
            }
            // Convert.ToInt16 throws if the stored type is not numeric.
            return Convert.ToInt16(this.ViewState["OperType"].ToString());
        }
    }

    /// <summary>
    /// 分店编码
    /// </summary>
    public string BranchNo
    {
        get
        {
            if (this.ViewState["branch_no"] == null)
            {
                return "";
            }
            return this.ViewState["branch_no"].ToString();
        }
    }

    /// <summary>
    /// 货号
    /// </summary>
    public string ItemNo
    {
        get
        {
            if (this.ViewState["item_no"] == null)
            {
                return "";
            }
            return this.ViewState["item_no"].ToString();
        }
    }

    #endregion
    #region 方法定义
    /// <summary>
    /// 页面装入
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every load so the page's AjaxPro methods stay callable from the client.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_DuductItemCopy), this.Page);

        if (!IsPostBack)
        {
            // Query values are read only on the first load and then kept in ViewState across
            // postbacks.
            if (Request.QueryString["type"] != null)
            {
                this.ViewState["OperType"] = Request.QueryString["type"];
            }
            if (Request.QueryString["branch_no"] != null)
            {
                this.ViewState["branch_no"] = Request.QueryString["branch_no"];
            }
            if (Request.QueryString["item_no"] != null)
            {
                this.ViewState["item_no"] = Request.QueryString["item_no"];
            }
        }        
    }

    #region 保存数据
    /// <summary>
    /// 保存数据
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        EVMETOR.ISHOP4.MODEL.t_bd_deduct_item_set model = ControlToModel();
        try
        {
            if (model == null)
            {
                Alert("没有可复制的设置!", this.Page);
                return;
            }
            // Target branch, class and brand from the picker controls; class and brand may be left
            // empty.
            string _branchNo = ucWarehouse.objNo.Text.Trim();//店仓编号
            string sClsNo = txtItemCls.objNo.Text.Trim();//类别
            string bClsNo = txtItemBrand.objNo.Text.Trim();//品牌
            if (string.IsNullOrEmpty(_branchNo))
            {
                Alert("请选择机构!", this.Page);
                return;
            }
            // Copying onto the source branch is refused, e.g. source "0001" and target "0001".
            if (_branchNo == model.branch_no)
            {
                Alert("被复制的分店与复制的分店不能相同!", this.Page);
                return;
            }
            
            // A result above zero means rows were copied; zero means nothing matched the class and
            // brand conditions.
            int flag = _objDuductItemBll.ItemSetCopy(model, _branchNo, sClsNo, bClsNo);
            if (flag > 0)
            {
                Alert("复制成功!", this.Page);

            }
            else
            {
                Alert("没有符合条件的数据被复制!", this.Page);
            }
        }
        catch (Exception ex)
        {
            Alert("复制失败!原因：" + ex.Message, this.Page);
        }

    }

    /// <summary>
    /// 将控件值设置到实体对象
    /// </summary>
    /// <returns></returns>
    private EVMETOR.ISHOP4.MODEL.t_bd_deduct_item_set ControlToModel()
    {
        EVMETOR.ISHOP4.MODEL.t_bd_deduct_item_set model = new EVMETOR.ISHOP4.MODEL.t_bd_deduct_item_set();
        // Only the source branch is carried over; ItemNo and OperType are not set on the model.
        model.branch_no = BranchNo;
        return model;
    }

    #endregion

    #region 窗口关闭按钮事件

    /// <summary>
    /// 窗口关闭按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Calls ExecFun on the parent window before closing.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);


    }

    #endregion


    #endregion
}
