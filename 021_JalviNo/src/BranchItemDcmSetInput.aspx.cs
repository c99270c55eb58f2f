/*
 * Serves the modal dialog opened from the branch item list. On first load it fills the branch and
 * item pickers from the query string. In type 1 it locks the pickers and loads the stored memo and
 * maximum and minimum quantities. Saving builds a t_pc_branch_price_extend from the controls,
 * checks branch, item and permission, requires at least one quantity and calls AddDMSet. Closing
 * calls the opener's ExecFun and closes the dialog.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;

public partial class ProCode_Bas_BranchItemDcmSetInput : BasePage
{
    //门店扩展功能定义
    private BDBranchExtendBll _objExtendBll = new BDBranchExtendBll();
    #region //
    /// <summary>
    /// Reads the "type" query value stored in view state on first load; with no value it is 1, the
    /// locked edit mode.
    /// </summary>
    public int OperType
    {
        get
        {
            if (this.ViewState["OperType"] == null)
            {
                return 1;
            }
            return Convert.ToInt16(this.ViewState["OperType"].ToString());
        }
    }

    /// <summary>
    /// BranchNo, ItemNo and the two names are plain properties, set only on the first request and
    /// not kept across postbacks. Saving therefore reads the picker controls instead.
    /// </summary>
    public string BranchNo { get; set; }

    public string BranchName { get; set; }

    public string ItemNo { get; set; }

    public string ItemName { get; set; }
    #endregion //

    protected void Page_Load(object sender, EventArgs e)
    {
        //得到所有启用的可执行AJAX方法的类
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Bas_BranchItemDcmSetInput), this.Page);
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

            // The pickers are prefilled only when both a number and a name arrived. For example,
            // the add dialog opened with no selected node leaves them empty.
            if (!string.IsNullOrEmpty(BranchNo) && !string.IsNullOrEmpty(BranchName))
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
            if (!string.IsNullOrEmpty(ItemNo) && !string.IsNullOrEmpty(ItemName))
            {
                this.txtItemNo.objNo.Text = ItemNo;
                this.txtItemNo.objName.Text = ItemName;
            }
            // In mode 1 the branch and item cannot be changed, and the existing settings for that
            // pair fill the form. With no stored row the fields stay empty.
            if (OperType == 1)
            {
                ucWarehouse.ctlEnabled = false;
                txtItemNo.ctlEnabled = false;
                t_pc_branch_price_extend model = _objExtendBll.GetExtendSet(BranchNo, ItemNo);
                if (model != null)
                {
                    this.txtMomo.Text = model.dm_memo;
                    // An empty nullable quantity shows as empty text, which ControlToModel turns
                    // back into no value.
                    this.txtMaxQty.Text = model.dm_max_vol.HasValue ? model.dm_max_vol.Value.ToString() : "";
                    this.txtMinQty.Text = model.dm_min_vol.HasValue ? model.dm_min_vol.Value.ToString() : "";
                    
                }
            }
        }
    }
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
                Alert("机构不能为空!", Page);
                return;
            }
            if (string.IsNullOrEmpty(model.item_no))
            {
                Alert("商品不能为空!", Page);
                return;
            }
            // Same rule as the list page's delete: "ALL" skips the branch existence and permission
            // check only for a head office ("0000") login that is not an area operator.
            if ((model.branch_no != "ALL" || !GVar.LoginBranchNo.Equals("0000") || GVar.IsAreaOper) && !branchBll.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("机构不存在或无权限！", Page);
                return;
            }
            if (!itemBll.Exists(model.item_no))
            {
                Alert("商品不存在!", Page);
                return;
            }
            // Either quantity alone is enough; both empty is refused.
            if(!model.dm_max_vol.HasValue)
            {
                if(!model.dm_min_vol.HasValue)
                {
                    Alert("最大配送量和最小配送量至少输入一个!",Page);
                    return;
                }
            }

            //保存

           int iResult =  _objExtendBll.AddDMSet(model);

                // Only a positive result shows the success message.
                if (iResult > 0)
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
    /// 将控件的数据转换到model中
    /// </summary>
    /// <returns>t_pc_branch_price_extend实体</returns>
    private t_pc_branch_price_extend ControlToModel()
    {
        t_pc_branch_price_extend model = new t_pc_branch_price_extend();

       
        model.branch_no = this.ucWarehouse.objNo.Text;
        model.item_no = this.txtItemNo.objNo.Text;
        model.dm_memo = this.txtMomo.Text;
        // An empty box leaves its nullable quantity unset, which is what the save check tests.
        // Non-empty text goes through SIString.TryDec.
        if (!string.IsNullOrEmpty(this.txtMaxQty.Text))
        {
            model.dm_max_vol = SIString.TryDec(this.txtMaxQty.Text);
        }
        if (!string.IsNullOrEmpty(this.txtMinQty.Text))
        {
            model.dm_min_vol = SIString.TryDec(this.txtMinQty.Text);
        }

       

        return model;
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Tells the opener to run its ExecFun and then closes the dialog.
        ScriptManager.RegisterStartupScript(
            this.Page.Page,
            this.GetType(),
            "SHOW",
            string.Format("<script> parent.ExecFun();parent.close();</script>"),
            false);
    }
}
