/*
 * Edits a per-branch maximum and minimum sale price and a memo for one item, inside a page that
 * calls script functions on its parent window. On the first request, Page_Load reads the branch,
 * item and mode from the query string and fills the two pickers. In mode 1 it also locks the
 * pickers and loads the saved setting through the shared _objExtendBll. btnSave_Click rebuilds a
 * model from the controls with ControlToModel, validates it and passes it to the same BLL. The
 * mode survives postbacks in ViewState, but the branch and item properties hold values only during
 * the first request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
public partial class ProCode_Bas_BranchItemPriceSetInput : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Bas_BranchItemPriceSetInput), this.Page);
        // Query-string values are read only on the first request; on later postbacks the mode
        // comes from ViewState and the branch and item come from the picker controls.
        if (!IsPostBack)
        {
            if (Request.QueryString["type"] != null)
            {
                ViewState["OperType"] = Request.QueryString["type"];
            }
            if (Request.QueryString["branch_no"] != null)
            {
                BranchNo = Request.QueryString["branch_no"];
            }
            if (Request.QueryString["branch_name"] != null)
            {
                BranchName = Request.QueryString["branch_name"];
            }
            // A picker is filled only when both number and name are present; a number without a
            // name leaves it blank.
            if (!string.IsNullOrEmpty(BranchNo) && !string.IsNullOrEmpty(BranchName))
            {
                ucWarehouse.objNo.Text = BranchNo;
                ucWarehouse.objName.Text = BranchName;
            }
            if (Request.QueryString["item_no"] != null)
            {
                ItemNo = Request.QueryString["item_no"];
            }
            if (Request.QueryString["item_name"] != null)
            {
                ItemName = Request.QueryString["item_name"];
            }
            if (!string.IsNullOrEmpty(ItemNo) && !string.IsNullOrEmpty(ItemName))
            {
                txtItemNo.objNo.Text = ItemNo;
                txtItemNo.objName.Text = ItemName;
            }
            // A missing type defaults to 1, so a link with only branch_no and item_no opens in
            // edit mode; type=0 leaves both pickers editable and the price fields empty.
            if (OperType == 1)
            {
                ucWarehouse.ctlEnabled = false;
                txtItemNo.ctlEnabled = false;
                // A null result means no saved setting exists, so the fields stay blank.
                t_pc_branch_price_extend model = _objExtendBll.GetExtendSet(BranchNo, ItemNo);
                if (model != null)
                {
                    txtMomo.Text = model.price_memo;
                    // A null bound shows as an empty box, which ControlToModel turns back into
                    // null on save.
                    txtMaxPrice.Text = model.sale_max_price.HasValue ? model.sale_max_price.Value.ToString() : "";
                    txtMinPrice.Text = model.sale_min_price.HasValue ? model.sale_min_price.Value.ToString() : "";
                }
            }
        }
    }
    public int OperType
    {
        get
        {
            if (ViewState["OperType"] == null)
            {
                return 1;
            }
            return Convert.ToInt16(ViewState["OperType"].ToString());
        }
    }
    /// <summary>
    /// These are plain properties, not kept in ViewState, so they are null on a postback.
    /// </summary>
    public string BranchNo { get; set; }
    public string BranchName { get; set; }
    public string ItemNo { get; set; }
    public string ItemName { get; set; }
    protected void btnInsert_Click(object sender, EventArgs e)
    {
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        t_pc_branch_price_extend model = ControlToModel();
        try
        {
            BDItemInfoBll itemBll = new BDItemInfoBll();
            BDBranchInfoBll branchBll = new BDBranchInfoBll();
            if (string.IsNullOrEmpty(model.branch_no))
            {
                ProCode_Bas_BranchItemPriceSetInput.Alert("机构不能为空!", Page);
                return;
            }
            if (string.IsNullOrEmpty(model.item_no))
            {
                ProCode_Bas_BranchItemPriceSetInput.Alert("商品不能为空!", Page);
                return;
            }
            // "ALL" applies the setting to every branch, so there is no single branch to look up;
            // only head office (not an area operator) may use it and skips the access check.
            if (model.branch_no != "ALL" || !GVar.LoginBranchNo.Equals("0000") || GVar.IsAreaOper)
            {
                // For example, a head-office login saving branch_no "0001" still goes through this
                // check.
                if (!branchBll.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                {
                    ProCode_Bas_BranchItemPriceSetInput.Alert("机构不存在或无权限！", Page);
                    return;
                }
            }

            if (!itemBll.Exists(model.item_no))
            {
                ProCode_Bas_BranchItemPriceSetInput.Alert("商品不存在!", Page);
                return;
            }
            // Either bound alone is accepted; only a setting with neither bound is rejected.
            if ((!model.sale_max_price.HasValue) && (!model.sale_min_price.HasValue))
            {
                ProCode_Bas_BranchItemPriceSetInput.Alert("最高价和最低价至少输入一个!", Page);
                return;

            }
            int n = 0;
            // When AddPriceSet returns zero or less, no message is shown.
            n = _objExtendBll.AddPriceSet(model);
            if (n > 0)
            {
                ProCode_Bas_BranchItemPriceSetInput.Alert("保存成功!", Page);
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the lookups or the save are caught here and shown with their
            // message, not rethrown.
            ProCode_Bas_BranchItemPriceSetInput.Alert("保存失败!原因：" + ex.Message, Page);
        }
    }
    private t_pc_branch_price_extend ControlToModel()
    {
        t_pc_branch_price_extend model = new t_pc_branch_price_extend();
        model.branch_no = ucWarehouse.objNo.Text;
        model.item_no = txtItemNo.objNo.Text;
        model.price_memo = txtMomo.Text;
        // Blank text leaves the nullable price null, meaning no bound on that side; what
        // non-numeric text becomes is up to SIString.TryDec.
        if (!string.IsNullOrEmpty(txtMaxPrice.Text))
        {
            model.sale_max_price = SIString.TryDec(txtMaxPrice.Text);
        }
        if (!string.IsNullOrEmpty(txtMinPrice.Text))
        {
            model.sale_min_price = SIString.TryDec(txtMinPrice.Text);
        }
        return model;
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Registering through ScriptManager lets the script run after a partial postback in
        // UpdatePanel1; the string carries its own script tags, so addScriptTags is false.
        ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }
    private BDBranchExtendBll _objExtendBll = new BDBranchExtendBll();

}
