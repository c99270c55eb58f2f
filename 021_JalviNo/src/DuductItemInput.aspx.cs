/*
 * Lets an operator create or edit a per-store, per-item setting made of a type, a decimal rate and
 * a memo. The B radio stores type "0" and the J radio stores type "1". Page_Load prefills the
 * store and item pickers from the query string, starts the rate box at a formatted zero, and in
 * edit mode locks the pickers and loads the saved setting through GetItemSet. btnSave_Click builds
 * the record from the controls and checks store, item and access. For type "1" it also checks the
 * store's sale price before calling AddSet, and btnClose_Click hands control back to the parent
 * window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Rtm_DuductItemInput : BasePage
{
    RMDuductItemBll _objDuductItemBll = new RMDuductItemBll();
    RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
    RMTendVipInfoBll _tendBll = new RMTendVipInfoBll();
    RMVipDiscountBll _vipDisBll = new RMVipDiscountBll();
    private EVMETOR.ISHOP4.MODEL.t_rm_vip_type model = new EVMETOR.ISHOP4.MODEL.t_rm_vip_type();

    static string supcustFlag = string.Empty;

    /// <summary>
    /// Missing type means 1, the edit mode. The value is read from view state on every postback,
    /// and a non-numeric value throws.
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
    /// Query-string values reach only the first render, through the controls. The auto-properties
    /// are empty on later postbacks.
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


            // The zero default is set before the edit-mode load, so a new record starts at zero
            // and a found record overwrites it.
            this.txtDiscount.Text = PubClass.FormatRate("0.00");

            if (this.OperType == 1)
            {

                this.ucWarehouse.ctlEnabled = false;
                this.txtItemNo.ctlEnabled = false;

                var model = this._objDuductItemBll.GetItemSet(BranchNo, ItemNo);
                if (model != null)
                {
                    this.txtMomo.Text = model.memo;
                    this.txtDiscount.Text = PubClass.FormatRate(EVMETOR.Common.SIString.TryStr(model.item_rate));

                    // Only "0" selects B. Any other value, including null, selects J, so exactly
                    // one radio ends up checked.
                    if (model.dpfm_type == "0")
                    {
                        this.rdoDpfmTypeB.Checked = true;
                        this.rdoDpfmTypeJ.Checked = false;
                    }
                    else
                    {
                        this.rdoDpfmTypeB.Checked = false;
                        this.rdoDpfmTypeJ.Checked = true;
                    }
                }
            }
        }

    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// ControlToModel runs inside the try, so a rate box holding text that is not a number ends in
    /// the catch and its message is shown. No store value skips the access check here.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            EVMETOR.ISHOP4.MODEL.t_bd_deduct_item_set model = ControlToModel();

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

            if (!branchBll.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                BasePage.Alert("机构不存在或无权限！", this.Page);
                return;
            }

            if (!itemBll.Exists(model.item_no))
            {
                BasePage.Alert("商品不存在!", this.Page);
                return;
            }

            // Only type "1" is compared with the store's sale price, and the test is strictly
            // less-than. A sale price of 8.50 with a rate of 9.00 is rejected, while a rate of
            // 8.50 passes. A type "0" rate gets no range check.
            if (model.dpfm_type == "1")
            {
                decimal dSalePrice = PubClass.GetSalePrice(model.item_no, model.branch_no);
                if (dSalePrice < model.item_rate)
                {
                    BasePage.Alert("商品提成金额大于机构的零售价!", this.Page);
                    return;
                }
            }

            int result = _objDuductItemBll.AddSet(model);

            // If AddSet returns zero or less, no message appears.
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
    private EVMETOR.ISHOP4.MODEL.t_bd_deduct_item_set ControlToModel()
    {
        // The rate text is trimmed before conversion, so " 1.5 " gives 1.5. An empty box throws
        // during conversion. The memo is taken as typed.
        EVMETOR.ISHOP4.MODEL.t_bd_deduct_item_set model = new EVMETOR.ISHOP4.MODEL.t_bd_deduct_item_set
        {
            branch_no = this.ucWarehouse.objNo.Text,

            item_no = this.txtItemNo.objNo.Text,
            dpfm_type = this.rdoDpfmTypeB.Checked ? "0" : "1",
            item_rate = Convert.ToDecimal(this.txtDiscount.Text.Trim()),
            memo = this.txtMomo.Text
        };

        return model;
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // The script runs client-side after the postback: it calls the parent's ExecFun first and
        // then closes the parent.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }
}
