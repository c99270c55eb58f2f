/*
 * Edits one deduction-brand setting, made of a branch, a brand, a rate and a memo. On first load
 * it copies the operation type, branch and brand from the query string into the picker controls
 * and sets a default rate. In modify mode it locks both pickers and loads the memo and rate from
 * the stored setting. Save builds a model from the controls, checks that the branch and brand are
 * filled in and exist, and passes it to AddSet; Close runs the parent window's ExecFun and close.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Rtm_DuductBrandInput : BasePage
{
    private RMDuductBrandBll _objDuductBrandBll = new RMDuductBrandBll();

    private static string supcustFlag = string.Empty;

    public int OperType
    {
        get
        {
            // With no stored value, meaning no "type" was given on first load, the page runs in
            // modify mode. A non-numeric type value makes Convert.ToInt16 throw.
            if (ViewState["OperType"] == null)
                return (int)EVMETOR.Common.SheetState.Modify;
            return Convert.ToInt16(ViewState["OperType"].ToString());
        }
    }

    /// <summary>
    /// These auto-properties are not kept in ViewState, so they hold values only during the
    /// first-load request that sets them.
    /// </summary>
    public string BranchNo
    {
        get;
        set;
    }

    public string BranchName
    {
        get;
        set;
    }

    public string ItemBrand
    {
        get;
        set;
    }

    public string ItemBrandName
    {
        get;
        set;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_DuductBrandInput), this.Page);
        if (!IsPostBack)
        {
            if (Request.QueryString["type"] != null)
                ViewState["OperType"] = Request.QueryString["type"];

            if (Request.QueryString["branch_no"] != null)
                BranchNo = Request.QueryString["branch_no"];

            if (Request.QueryString["branch_name"] != null)
                BranchName = Request.QueryString["branch_name"];

            // A picker is filled only when both its number and its name were supplied.
            if (!string.IsNullOrEmpty(BranchNo) && !string.IsNullOrEmpty(BranchName))
            {
                ucWarehouse.objNo.Text = BranchNo;
                ucWarehouse.objName.Text = BranchName;
            }

            if (Request.QueryString["item_brand"] != null)
                ItemBrand = Request.QueryString["item_brand"];

            if (Request.QueryString["item_brandname"] != null)
                ItemBrandName = Request.QueryString["item_brandname"];

            if (!string.IsNullOrEmpty(ItemBrand) && !string.IsNullOrEmpty(ItemBrandName))
            {
                txtItemBrand.objNo.Text = ItemBrand;
                txtItemBrand.objName.Text = ItemBrandName;
            }

            // This default rate is overwritten below when a stored setting is found in modify
            // mode.
            txtDiscount.Text = PubClass.FormatRate("0.00");
            if (OperType == (int)EVMETOR.Common.SheetState.Modify) 
            {
                ucWarehouse.ctlEnabled = false;
                txtItemBrand.ctlEnabled = false;
                // The lookup uses the branch and brand taken from the query string, so missing
                // keys simply leave the defaults in place.
                t_bd_duduct_brand_set objSet = _objDuductBrandBll.GetItemSet(BranchNo, ItemBrand);
                if (objSet != null)
                {
                    txtMomo.Text = objSet.memo;
                    txtDiscount.Text =PubClass.FormatRate( SIString.TryStr(objSet.brand_rate));
                }
            }
        }
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
    }

   
    /// <summary>
    /// 具体设置项新增或修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // A rate that cannot be converted throws here, and the catch below reports it as a
            // failed save.
            t_bd_duduct_brand_set objModel = ControlToModel();
            BDItemBrandBll bll = new BDItemBrandBll();
            BDBranchInfoBll bllb = new BDBranchInfoBll();
            if (string.IsNullOrEmpty(objModel.branch_no))
            {
                BasePage.Alert("机构不能为空!", this.Page);
                return;
            }
            if (string.IsNullOrEmpty(objModel.item_brand))
            {
                BasePage.Alert("品牌不能为空!", this.Page);
                return;
            }
            // Besides existence, the branch is checked against the login branch, trade type, area
            // flag and operator, so branches outside the user's rights are rejected.
            if (!bllb.Exists(objModel.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                BasePage.Alert("机构不存在或无权限！", this.Page);
                return;
            }
            if (!bll.Exists(objModel.item_brand))
            {
                BasePage.Alert("品牌不存在!", this.Page);
                return;
            }
            // Only a positive row count shows the success alert; zero shows nothing.
            int _nRetRow = _objDuductBrandBll.AddSet(objModel);
            if (_nRetRow > 0)
                BasePage.Alert("保存成功!", this.Page);
        }
        catch (Exception ex)
        {
            BasePage.Alert("保存失败!原因：" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 界面上信息放到对象中
    /// </summary>
    private t_bd_duduct_brand_set ControlToModel()
    {
        // Convert.ToDecimal throws on empty or non-numeric rate text, which the caller's catch
        // turns into an alert.
        t_bd_duduct_brand_set objModel = new t_bd_duduct_brand_set
        {
            branch_no = ucWarehouse.objNo.Text,
            item_brand = txtItemBrand.objNo.Text,
            brand_rate = Convert.ToDecimal(txtDiscount.Text.Trim()),
            memo = txtMomo.Text,
        };
        return objModel;
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // The last argument is false because the script string already carries its own script
        // tags.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }
}
