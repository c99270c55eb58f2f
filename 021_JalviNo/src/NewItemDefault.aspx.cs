/*
 * Edits the single default record that the item-setup table keeps under the item number "default".
 * The first load fills the form from that record. Saving copies every field back into a
 * t_bd_item_setup, checks that any entered class, supplier and brand exist, then updates the
 * record or inserts it if absent. The item-type dropdown gains the option with value "4" when the
 * system setting ItemType_combine_sta is "1" or the stored record already uses that value.
 * Choosing item type "1" sets stock management to "0" and disables that choice.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using System.Data;

/// <summary>
/// 新品默认设置
/// </summary>
public partial class ProCode_Bas_NewItemDefault : BasePage
{
    private static string strTitle;

    //新品默认设置
    private BDItemSetupBll _bdSetup = new BDItemSetupBll();
    private BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Controls are filled only on the first load so postbacks keep the user's edits. The
        // Enter-key handler triggers btnSave's client-side click.
        if (!IsPostBack)
        {
            //绑定回车键
            this.btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + this.btnSave.ClientID + "').click();}");

            //常规参数设置：货品套装后可以执行自动转货
            if (PubClass.GetSystemValue("ItemType_combine_sta").Equals("1"))
            {
                // Added before GetData runs, so a stored combine_sta of "4" can be selected.
                ddlItemType.Items.Add(new ListItem("自动转货", "4"));
            }

            GetData();
        }
        this.Page.Title = "新品默认值";
    }

    /// <summary>
    /// 获取商品信息
    /// </summary>
    public void GetData()
    {
        // Fetches the whole setup table and filters it in memory with DataTable.Select for item_no
        // 'default'. If no row matches, the form keeps its markup defaults.
        if (this._bdSetup.Exists("default"))
        {
            DataTable tab = this._bdSetup.Select();
            DataRow[] dr = tab.Select(" item_no='default'");
            if (dr != null && dr.Length > 0)
            {
                //类别
                txtItemCls.objNo.Text = dr[0]["item_clsno"].ToString().Trim();
                //品牌
                txtBranch.objNo.Text = dr[0]["item_brand"].ToString().Trim();
                txtBranch.objName.Text = dr[0]["item_brandname"].ToString().Trim();
                //货品类型
                try
                {
                    // An empty stored type selects the first entry. Assigning a SelectedValue that
                    // is not in the list throws, so value "4" is added on demand even when the
                    // system setting leaves it out. Any other unknown value falls into the empty
                    // catch, which leaves the previous selection.
                    if (dr[0]["combine_sta"].ToString() == "" || dr[0]["combine_sta"].ToString() == null)
                    {
                        ddlItemType.SelectedIndex = 0;
                    }
                    else
                    {
                        if (dr[0]["combine_sta"].ToString() == "4" && !(ddlItemType.Items.Contains(new ListItem("自动转货", "4"))))
                        {
                            ddlItemType.Items.Add(new ListItem("自动转货", "4"));
                        }
                        ddlItemType.SelectedValue = dr[0]["combine_sta"].ToString();
                    }
                    // Sets rdoStock from the item type. The stored item_stock assigned further
                    // down then overwrites the selection, so only this block's Enabled state
                    // remains.
                    if (ddlItemType.SelectedValue.Trim() == "1")
                    {
                        rdoStock.SelectedValue = "0";
                        rdoStock.Enabled = false;
                    }
                    else
                    {
                        rdoStock.SelectedValue = "1";
                        rdoStock.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                }
                txtSubName.Text = dr[0]["item_subname"].ToString();
                txtHelpCode.Text = dr[0]["item_rem"].ToString();
                txtUnitNo.Text = dr[0]["unit_no"].ToString().Trim();
                txtItemSize.Text = dr[0]["item_size"].ToString().Trim();
                txtSupNo.objNo.Text = dr[0]["main_supcust"].ToString().Trim();

                // Rates pass through FormatRate and amounts through FormatPrice before display.
                txtPurchaseTax.Text = PubClass.FormatRate(dr[0]["purchase_tax"].ToString());
                txtSaleTax.Text = PubClass.FormatRate(dr[0]["sale_tax"].ToString());
                txtPrice.Text = PubClass.FormatPrice(dr[0]["price"].ToString().Trim());
                txtSalePrice.Text = PubClass.FormatPrice(dr[0]["sale_price"].ToString().Trim());
                txtBasePrice.Text = PubClass.FormatPrice(dr[0]["base_price"].ToString().Trim());
                txtVipPrice.Text = PubClass.FormatPrice(dr[0]["vip_price"].ToString());
                txtPoCycle.Text = PubClass.FormatPrice(dr[0]["po_cycle"].ToString());
                txtSaleMinPrice.Text = PubClass.FormatPrice(dr[0]["sale_min_price"].ToString());
                txtSchemePrice.Text = PubClass.FormatPrice(dr[0]["trans_price"].ToString());

                rdoStock.SelectedValue = dr[0]["item_stock"].ToString().Trim();
                rdoPurchase.SelectedValue = dr[0]["status"].ToString().Trim();
                rdoDiscount.SelectedValue = dr[0]["en_dis"].ToString().Trim();
                rdoPoint.SelectedValue = dr[0]["vip_acc_flag"].ToString().Trim();
                rdoBranchPrice.SelectedValue = dr[0]["branch_price"].ToString().Trim();
                rdoChangePrice.SelectedValue = dr[0]["change_price"].ToString().Trim();
                //促销数据库参照IsOrNo01值Y->1,N->0
                if (tab.Columns.Contains("promote_flag"))
                {
                    // The database stores "Y"/"N" while the radio list uses "1"/"0", and
                    // btnInsert_Click maps back the same way. "Y" shows as 1 and any other value
                    // as 0. The column test allows a table without promote_flag.
                    rdoPromotionFlag.SelectedValue = (dr[0]["promote_flag"].ToString().Trim().Equals("Y") ? "1" : "0");
                }
                rdoPosgive.SelectedValue = dr[0]["en_gift"].ToString().Trim();
                ddlListDpfmType.SelectedValue = dr[0]["dpfm_type"].ToString().Trim();
                txtRate.Text = PubClass.FormatRate(dr[0]["return_rate"].ToString());
            }
        }
    }
    /// <summary>
    /// 改变货品类型
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlItemType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Same rule as in GetData: type "1" sets stock management to "0" and disables it; any
        // other type resets it to "1" and enables it.
        if (ddlItemType.SelectedValue.Trim() == "1")
        {
            rdoStock.SelectedValue = "0";
            rdoStock.Enabled = false;
        }
        else 
        {
            rdoStock.SelectedValue = "1";
            rdoStock.Enabled = true;
        }
    }

    /// <summary>
    /// 恢复默认值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        
    }

    /// <summary>
    /// 新增货品档案
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        #region 货品
        // The record is always keyed by item_no "default" with subno "0", so saving replaces the
        // one default row.
        t_bd_item_setup entity = new t_bd_item_setup();
        //货号
        entity.item_no = "default";
        entity.item_subno = "0";
        entity.item_name = "商品默认值设置，不要删除";
        entity.item_subname = "";
        //类别ID
        entity.item_clsno = !string.IsNullOrEmpty(txtItemCls.objNo.Text.Trim()) ? txtItemCls.objNo.Text.Trim().ToUpper() : "";
        //品牌ID
        entity.item_brand = !string.IsNullOrEmpty(txtBranch.objNo.Text.Trim()) ? txtBranch.objNo.Text.Trim().ToUpper() : "";
        // Class and brand codes are trimmed and upper-cased before the existence checks below; the
        // brand name is only trimmed.
        entity.item_brandname = txtBranch.objName.Text.Trim();
        //货品类型
        entity.combine_sta = ddlItemType.SelectedValue.Trim();
        //商品名称
        entity.item_subname = txtSubName.Text.Trim();
        //助记码
        entity.item_rem = txtHelpCode.Text.Trim();
        //单位
        entity.unit_no = txtUnitNo.Text.Trim();
        //货号规格
        entity.item_size = txtItemSize.Text.Trim();

        //主供应商
        entity.main_supcust = txtSupNo.objNo.Text.Trim();
        //进项税率
        entity.purchase_tax = (txtPurchaseTax.Text.Trim() != "" ? SIString.TryDec(txtPurchaseTax.Text.Trim()) : 0);
        //销项税率
        entity.sale_tax = (this.txtSaleTax.Text.Trim() != "" ? SIString.TryDec(txtSaleTax.Text) : 0);
        //商品价格
        entity.price = txtPrice.Text.Trim() != "" ? SIString.TryDec(txtPrice.Text) : 0;
        //最新售价
        entity.sale_price = txtSalePrice.Text.Trim() != "" ? SIString.TryDec(txtSalePrice.Text) : 0;
        //加盟商基准零售价
        entity.base_price = txtBasePrice.Text.Trim() != "" ? SIString.TryDec(txtBasePrice.Text) : 0;
        //会员价
        entity.vip_price = txtVipPrice.Text.Trim() != "" ? SIString.TryDec(txtVipPrice.Text) : 0;
        //订货周期（天）
        entity.po_cycle = (txtPoCycle.Text.Trim() != "" ? SIString.TryInt(txtPoCycle.Text.Trim()) : 0);
       //最低售价
        entity.sale_min_price = txtSaleMinPrice.Text.Trim() != "" ? SIString.TryDec(txtSaleMinPrice.Text.Trim()) : 0;
        //方案价
        entity.trans_price = txtSchemePrice.Text.Trim() != "" ? SIString.TryDec(txtSchemePrice.Text.Trim()) : 0;

        //库存管理
        entity.item_stock = rdoStock.SelectedValue.Trim();
        //品牌折扣开单
        entity.branch_price = rdoBranchPrice.SelectedValue.Trim();
        //允许收银改价
        entity.change_price = rdoChangePrice.SelectedValue.Trim();
        //允许促销
        entity.promote_flag = rdoPromotionFlag.SelectedValue.Trim().Equals("1") ? "Y" : "N";
        //允许积分
        entity.vip_acc_flag = rdoPoint.SelectedValue.Trim();
        //允许折扣
        entity.en_dis = rdoDiscount.SelectedValue.Trim();
        //是否停购
        entity.status = rdoPurchase.SelectedValue.Trim();
        //允许赠送
        entity.en_gift = rdoPosgive.SelectedValue.Trim();
        //分配方式
        entity.dpfm_type = ddlListDpfmType.SelectedValue;
        // Unlike the other numeric fields, this test runs without Trim, so whitespace-only text
        // goes to SIString.TryDec instead of defaulting to 0.
        if (string.IsNullOrEmpty(txtRate.Text))
        {
            entity.return_rate = 0;
        }
        else
        {
            entity.return_rate = SIString.TryDec(txtRate.Text);
        }
        #endregion

        #region 查询商品类别、主供应商、品牌是否存在
        //查询商品类别是否存在
        BDItemClsBll objBDItemClsBll = new BDItemClsBll();
        // Each existence check runs only when its code is non-empty, so a blank class, supplier or
        // brand is accepted. The first failing check alerts and stops the save.
        if (!string.IsNullOrEmpty(entity.item_clsno) && !objBDItemClsBll.Exists(entity.item_clsno, "0"))
        {
            Alert("类别不存在，请重新选择!", this.Page);
            return;
        }
        //查询主供应商是否存在
        BDSupcustInfoBll objSupcustInfoBLL = new BDSupcustInfoBll();
        if (!string.IsNullOrEmpty(entity.main_supcust) && !objSupcustInfoBLL.Exists(entity.main_supcust, "S"))
        {
            Alert("供应商不存在，请重新选择!", this.Page);
            return;
        }
        //查询品牌是否存在
        BDItemBrandBll objBDItemBrandBll = new BDItemBrandBll();
        if (!string.IsNullOrEmpty(entity.item_brand) && !objBDItemBrandBll.Exists(entity.item_brand))
        {
            Alert("品牌不存在，请重新选择!", this.Page);
            return;
        }
        #endregion

        #region 调用接口更新或修正数据

        int rowsAffected = 0;
        // Updates when the default row exists and inserts otherwise. If zero rows are affected,
        // the method ends without any message.
        if (this._bdSetup.Exists("default"))
        {
            rowsAffected = this._bdSetup.Update(entity);
        }
        else
        {
            rowsAffected = this._bdSetup.Insert(entity);
        }

        if (rowsAffected > 0)
        {
            Alert("保存成功!", this.Page);
        }
        #endregion
    }
}
