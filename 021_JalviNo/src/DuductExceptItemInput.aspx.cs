/*
 * Lets an operator create or edit a record that pairs a store number and an item number with a
 * memo. On the first request, Page_Load takes the store and item from the query string and puts
 * them into the two picker controls. In edit mode it also locks both pickers and loads the saved
 * memo through GetExceptItemSet. btnSave_Click rebuilds the record from the controls with
 * ControlToModel, checks it step by step and hands it to AddExceptSet. btnClose_Click returns
 * control to the hosting parent window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Rtm_DuductExceptItemInput : BasePage
{
    RMDuductItemBll _objDuductItemBll = new RMDuductItemBll();
    RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
    RMTendVipInfoBll _tendBll = new RMTendVipInfoBll();
    RMVipDiscountBll _vipDisBll = new RMVipDiscountBll();
    private EVMETOR.ISHOP4.MODEL.t_rm_vip_type model = new EVMETOR.ISHOP4.MODEL.t_rm_vip_type();
    static string supcustFlag = string.Empty;

    /// <summary>
    /// Defaults to 1 when no type was passed, and 1 is the edit mode. The value is kept in view
    /// state, so it survives postbacks. A non-numeric or out-of-range type throws when read.
    /// </summary>
    public int OperType
    {
        get
        {
            if (this.ViewState["OperType"] == null)
            {
                return 1;
            }
            else
            {
                return Convert.ToInt16(this.ViewState["OperType"].ToString());
            }
        }
    }

    //门店编号
    public string BranchNo { get; set; }
    //门店名称
    public string BranchName { get; set; }

    //商品编号
    public string ItemNo { get; set; }
    //商品名称
    public string ItemName { get; set; }

    /// <summary>
    /// The query-string values are read only on the first request. BranchNo and friends are plain
    /// properties that are not kept across postbacks, so saving reads the store and item back from
    /// the controls instead.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_DuductItemInput), this.Page);

        if (!IsPostBack)
        {
            if (Request.QueryString["type"] != null)
            {
                this.ViewState["OperType"] = Request.QueryString["type"];
            }

            if (Request.QueryString["branch_no"] != null)
            {
                BranchNo = Request.QueryString["branch_no"];
            }
            if (Request.QueryString["branch_name"] != null)
            {
                BranchName = Request.QueryString["branch_name"];
            }

            // A picker is prefilled only when both the number and the name arrived. For example,
            // branch_no without branch_name leaves the store picker empty.
            if ((!string.IsNullOrEmpty(BranchNo)) && (!string.IsNullOrEmpty(BranchName)))
            {
                this.ucWarehouse.objNo.Text = BranchNo;
                this.ucWarehouse.objName.Text = BranchName;
            }

            if (Request.QueryString["item_no"] != null)
            {
                ItemNo = Request.QueryString["item_no"];
            }
            if (Request.QueryString["item_name"] != null)
            {
                ItemName = Request.QueryString["item_name"];
            }

            if ((!string.IsNullOrEmpty(ItemNo)) && (!string.IsNullOrEmpty(ItemName)))
            {
                this.txtItemNo.objNo.Text = ItemNo;
                this.txtItemNo.objName.Text = ItemName;
            }

            // In edit mode the pickers are disabled so the record's store and item cannot change.
            // If no saved record is found, the memo box simply stays blank.
            if (this.OperType == 1)
            {
                this.ucWarehouse.ctlEnabled = false;
                this.txtItemNo.ctlEnabled = false;

                var model = this._objDuductItemBll.GetExceptItemSet(BranchNo, ItemNo);
                if (model != null)
                {
                    this.txtMomo.Text = model.memo;
                }
            }
        }

    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The checks run in order, and each failure alerts and returns before anything is written. Any
    /// exception from the lookups or the write is shown with its message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        EVMETOR.ISHOP4.MODEL.t_pc_branch_price_extend model = ControlToModel();

        try
        {

            EVMETOR.ISHOP4.BLL.BDItemInfoBll itemBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
            EVMETOR.ISHOP4.BLL.BDBranchInfoBll branchBll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();

            if (string.IsNullOrEmpty(model.branch_no))
            {
                BasePage.Alert("机构不能为空!", this.Page);
                return;
            }

            if (string.IsNullOrEmpty(model.item_no))
            {
                BasePage.Alert("商品不能为空!", this.Page);
                return;
            }

            // "ALL" skips the store check for head office (not an area operator) only, so its
            // exclusion can apply to every store. Any other store must exist and be usable by the
            // signed-in operator.
            if ((model.branch_no != "ALL" || !GVar.LoginBranchNo.Equals("0000") || GVar.IsAreaOper) && !branchBll.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                BasePage.Alert("机构不存在或无权限！", this.Page);
                return;
            }

            if (!itemBll.Exists(model.item_no))
            {
                BasePage.Alert("商品不存在!", this.Page);
                return;
            }

            int result = _objDuductItemBll.AddExceptSet(model);

            // A result of zero or less shows no message at all.
            if (result > 0)
            {
                BasePage.Alert("保存成功!", this.Page);
            }

        }
        catch (Exception ex)
        {
            BasePage.Alert("保存失败!原因：" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 客户端转换成实体
    /// </summary>
    private EVMETOR.ISHOP4.MODEL.t_pc_branch_price_extend ControlToModel()
    {
        // The picker names are not copied, and no text is trimmed, so a store number of only
        // spaces passes the empty check and reaches Exists.
        EVMETOR.ISHOP4.MODEL.t_pc_branch_price_extend model = new EVMETOR.ISHOP4.MODEL.t_pc_branch_price_extend
        {
            branch_no = this.ucWarehouse.objNo.Text,

            item_no = this.txtItemNo.objNo.Text,
            memo = this.txtMomo.Text
        };

        return model;
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // The script runs in the browser after the postback. It calls ExecFun on the parent window
        // and then asks the parent to close.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }
}
