/*
 * Backs an item entry form: it holds the form's controls, copies their values into the shared
 * `model` entity, and reacts when a supplier is picked. ControlToModel reads each text box,
 * dropdown and checkbox in turn and turns them into the entity's codes, numbers, dates and "1"/"0"
 * flags, with system settings deciding some defaults. btnHid_Click looks up the chosen supplier's
 * type and rate, may refuse a change of supplier type while the item has stock, and then sets the
 * stock checkbox and rate box to suit that type. The rate and stock state it leaves behind is what
 * ControlToModel later reads into sup_rate and item_stock.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Application.API;
using JalviNo.CalteNo.Common;
using System;
using EVMETOR.WebControl;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Bas_BasItemImput : BasePage
{
    protected TextBox txtItemNo;  //商品编号
    protected TextBox txtItemName;  //商品名称
    protected TextBox txtSubNo;  //编号补充码
    protected TextBox txtHelpCode;  //助记符
    protected Controls_UCBaseCode txtBranch;  //品牌
    protected TextBox txtSubName;  //商品名称补充
    protected Controls_UCBaseCode txtItemCls;  //商品类别
    protected TextBox txtItemSize;  //商品规格
    protected Controls_UCBaseCode txtSupNo;  //主供应商
    protected TextBox txtUnitNo;  //单位
    /// <summary>
    /// Holds a supplier type name, not a code; ControlToModel maps it to a one-letter code and
    /// btnHid_Click fills it from the supplier lookup.
    /// </summary>
    protected TextBox txtSupFlag;  //供应商类型
    /// <summary>
    /// btnHid_Click changes this caption depending on whether the supplier type is joint operation
    /// or rate-based consignment.
    /// </summary>
    protected Label lblCombRate;
    protected TextBox txtCombRate;  //联营扣率    
    protected TextBox txtPurchaseSpec;  //商品供货规格
    /// <summary>
    /// The values "1" and "P" make ControlToModel force item_stock to "0" whatever ckStock shows,
    /// and btnHid_Click treats "A" and "4" specially.
    /// </summary>
    protected DropDownList ddlItemType;  //商品属性(单品，组合，服务)
    protected DropDownList ddlMeasureFlag;  //计量方式
    protected TextBox txtPrice;  //成本单价
    protected TextBox txtSalePrice;  //零售单价
    protected TextBox txtBasePrice;  //基准价1
    protected TextBox txtSaleMinPrice;  //最低售价
    protected TextBox txtSchemePrice;  //促销单价
    protected TextBox txtVipPrice;  //会员价
    /// <summary>
    /// Read only when ckIsMilk is checked; otherwise the stored stage is cleared.
    /// </summary>
    protected DropDownList ddMilkStage;
    protected CheckBox ckStock;  //库存管理
    protected CheckBox ckDiscount;  //参加会员折扣
    protected CheckBox ckChangePrice; //允许改价
    protected CheckBox ckPresentPrice;  //允许赠品
    protected CheckBox ckPoint;  //是否积分
    protected CheckBox ckBranchPrice;  //门店定价
    protected CheckBox ckTryflag;  //允许试吃品
    protected CheckBox ckDayClear;  //单日清零
    protected CheckBox ckVipMarkPercentageCompute;//会员指定时按比例计算
    protected CheckBox ckFocus;  //会员关注度
    protected CheckBox ckHigh;  //高值耗材
    protected CheckBox ckIsMilk;
    protected CheckBox ckPromotionFlag;//参加赠品活动

    protected TextBox txtItemSupcust;  //供方产品号
    protected TextBox txtProductArea;  //产地
    protected TextBox txtEnglishName;  //英文名称
    protected TextBox txtValidDays; //保质天数
    protected TextBox txtPoCycle;  //补货周期
    protected TextBox txtPurchaseTax;  //进项税率
    protected TextBox txtSaleTax;  //销项税率
    protected DropDownList ddlSaleFlag;  //销售方式
    protected TextBox txtItemRemark;  //备注
    protected CheckBox ckBaseSnFlag;  //基准价管理
    protected DropDownList ddlListDpfmType;  //价格差处理方式
    protected TextBox txtRate;  //价格差处理方式：方式
    protected DropDownList ddlListStockType;  //库存控制方式
    protected TextBox txtVipAccNum; //会员积分比例
    protected TextBox txtUseDays;  //使用天数
    protected TextBox txtPackageRatio;  //包装系数
    protected TextBox txtNotSaleDays;  //滞销天数
    protected TextBox txtFirst_remind;  //临期1级时间
    protected TextBox txtSecond_remind;  //临期2级时间
    protected TextBox txtThird_remind;  //临期3级时间    



    protected TextBox txtBuildMan;  //录入人
    protected TextBox txtBuildNo;  //录入人
    protected TextBox txtBuildDate;  //录入日期

    protected TextBox txtVipPrice2;  //饼干专用
    protected TextBox txtVipPrice3;  //饼干专用
    protected TextBox txtVipPrice4;  //饼干专用
    protected TextBox txtVipPrice5;  //饼干专用
    protected TextBox txtBasePrice1; //饼干专用
    protected TextBox txtBasePrice2; //饼干专用
    protected TextBox txtBasePrice3; //饼干专用
    protected TextBox txtBasePrice4; //饼干专用
    protected TextBox txtBasePrice5; //饼干专用
    protected TextBox txtBasePrice6; //饼干专用
    protected TextBox txtBasePrice7; //饼干专用
    protected TextBox txtBasePrice8; //饼干专用

    protected GridViewEx gvBarcodeList; //条码明细
    protected Controls_UCBaseCode txtProCode1; //前台分类
    protected Controls_UCBaseCode txtProCode2; //前台分类
    protected Controls_UCBaseCode txtProCode3; //前台分类
    protected Controls_UCBaseCode txtProCode4; //前台分类
    protected Controls_UCBaseCode txtProCode5; //前台分类
    protected Controls_UCBaseCode txtProCode6; //前台分类
    protected Controls_UCBaseCode ucProCode7; //前台分类
    /// <summary>
    /// Free-text alternative to ucProCode7; when visible and non-blank its text wins over the
    /// picker's name.
    /// </summary>
    protected TextBox txtProCode7;
    protected Controls_UCBaseCode ucProCode8; //前台分类
    protected TextBox txtProCode8;
    protected Controls_UCBaseCode ucProCode9; //前台分类
    protected TextBox txtProCode9;    
    /// <summary>
    /// Its imgUrl is copied straight into item_picture.
    /// </summary>
    protected Controls_UCPictureUpload upLoadImg;
    protected GridViewEx gvSupList; //关联供应商
    protected GridViewEx gvBranchList; //关联门店

    /// <summary>
    /// 控件数据赋值给实体
    /// </summary>
    private void ControlToModel()
    {
        // Fills every field of the shared model from the controls, in order, so a later assignment
        // (such as the item_stock override below) replaces an earlier one.
        model.item_no = txtItemNo.Text.Trim();
        model.item_name = txtItemName.Text.Trim();
        model.item_englishname = txtEnglishName.Text.Trim();
        model.item_subname = txtSubName.Text.Trim();
        // When setting bi_sub_have_set is "1", a blank sub number is stored as "0"; under any
        // other setting the trimmed text is stored as is, even when empty.
        if (PubClass.GetSystemValue("bi_sub_have_set") != "1")
        {
            model.item_subno = txtSubNo.Text.Trim();
        }
        else
        {
            if (txtSubNo.Text.Trim() == "")
            {
                model.item_subno = "0";
            }
            else
            {
                model.item_subno = txtSubNo.Text.Trim();
            }
        }
        model.item_rem = txtHelpCode.Text.Trim();
        // Class and brand codes are upper-cased, so a typed "ab01" is stored as "AB01".
        model.item_clsno = txtItemCls.objNo.Text.Trim().ToUpper();
        model.item_brand = txtBranch.objNo.Text.Trim().ToUpper();
        // Maps the type name to its code: 购销 A, 代销 B, 联营 C, 租赁 D, 扣率代销 F; any other text, blank
        // included, falls back to A.
        switch (txtSupFlag.Text.Trim())
        {
            case "购销":
                model.item_sup_flag = "A";
                break;
            case "代销":
                model.item_sup_flag = "B";
                break;
            case "联营":
                model.item_sup_flag = "C";
                break;
            case "租赁":
                model.item_sup_flag = "D";
                break;
            case "扣率代销":
                model.item_sup_flag = "F";
                break;
            default:
                model.item_sup_flag = "A";
                break;
        }
        // The rate box is read even when btnHid_Click has disabled it, so for types without a rate
        // it carries the value formatted from "0" there.
        model.sup_rate = SIString.TryDec(txtCombRate.Text.Trim(), 0);
        model.main_supcust = txtSupNo.objNo.Text.Trim();
        model.unit_no = txtUnitNo.Text.Trim();
        model.combine_sta = ddlItemType.SelectedValue;
        // The narrowing cast to short? does no range check in the default unchecked context, so a
        // typed 40000 would wrap to -25536.
        model.po_cycle = (short?)SIString.TryInt(txtPoCycle.Text.Trim());
        model.used_days = (short?)SIString.TryInt(txtUseDays.Text.Trim()); //饼干专用
        model.not_sale_days = (short?)SIString.TryInt(txtNotSaleDays.Text.Trim()); //饼干专用        
        model.first_remind = SIString.TryInt(txtFirst_remind.Text, 0);
        model.second_remind = SIString.TryInt(txtSecond_remind.Text, 0);
        model.third_remind = SIString.TryInt(txtThird_remind.Text, 0);
        model.vip_acc_num = SIString.TryDec(txtVipAccNum.Text.Trim(), 0);
        model.measure_flag = ddlMeasureFlag.SelectedValue;
        model.sale_flag = ddlSaleFlag.SelectedValue;
        model.item_supcust = txtItemSupcust.Text.Trim();
        model.memo = txtItemRemark.Text.Trim();
        model.valid_days = SIString.TryDec(txtValidDays.Text.Trim(), 0);
        model.item_size = txtItemSize.Text.Trim();
        model.product_area = txtProductArea.Text.Trim();
        model.purchase_spec = SIString.TryDec(txtPurchaseSpec.Text.Trim(), 0);
        // A blank build date means now; any other text goes through Convert.ToDateTime, which
        // throws FormatException when it cannot be read as a date.
        if (txtBuildDate.Text.Trim() == "")
        {
            model.build_date = DateTime.Now;
        }
        else
        {
            model.build_date = Convert.ToDateTime(txtBuildDate.Text.Trim());
        }
        // A blank builder name, or one equal to the signed-in operator's name, records the current
        // operator id; otherwise the id held in txtBuildNo is kept.
        if (txtBuildMan.Text.Trim() == "" || txtBuildMan.Text.Trim() == GVar.OperName)
        {
            model.new_oper_id = GVar.OperId;
        }
        else
        {
            model.new_oper_id = txtBuildNo.Text.Trim();
        }
        model.unit_no = txtUnitNo.Text.Trim();
        model.item_picture = upLoadImg.imgUrl;
        // An empty package ratio defaults to 1; other text goes through Convert.ToInt32, which
        // throws on "1.5" or a whitespace-only entry.
        if (string.IsNullOrEmpty(txtPackageRatio.Text))
            model.packge_ratio = 1;
        else
            model.packge_ratio = Convert.ToInt32(txtPackageRatio.Text);
        // Codes 1 to 6 take the pickers' code text untrimmed.
        model.pro_code1 = this.txtProCode1.objNo.Text;
        model.pro_code2 = this.txtProCode2.objNo.Text;
        model.pro_code3 = this.txtProCode3.objNo.Text;
        model.pro_code4 = this.txtProCode4.objNo.Text;
        model.pro_code5 = this.txtProCode5.objNo.Text;
        model.pro_code6 = this.txtProCode6.objNo.Text;
        // When the free-text box is hidden or blank, the picker's display name (objName), not its
        // code, is what gets stored.
        if (txtProCode7.Visible == true && !string.IsNullOrWhiteSpace(txtProCode7.Text))
            model.pro_code7 = txtProCode7.Text.Trim();
        else
            model.pro_code7 = this.ucProCode7.objName.Text;
        //兼容最早的系统
        if (EnableYearSeason)
        {
            // Codes 8 and 9 follow the same rule as code 7: typed text if visible and non-blank,
            // else the picker's name.
            if (txtProCode8.Visible == true && !string.IsNullOrWhiteSpace(txtProCode8.Text))
                model.pro_code8 = txtProCode8.Text.Trim();
            else
                model.pro_code8 = this.ucProCode8.objName.Text;
            if (txtProCode9.Visible == true && !string.IsNullOrWhiteSpace(txtProCode9.Text))
                model.pro_code9 = txtProCode9.Text.Trim();
            else
                model.pro_code9 = this.ucProCode9.objName.Text;
        }
        else
        {
            // With EnableYearSeason off, the text boxes are copied directly, whether visible or
            // empty.
            model.pro_code8 = this.txtProCode8.Text;
            model.pro_code9 = this.txtProCode9.Text;
        }

        // Blank prices and taxes become 0; purchase_tax alone uses decimal.Parse, which throws on
        // unreadable text such as "13%".
        model.purchase_tax = txtPurchaseTax.Text.Trim() != "" ? decimal.Parse(txtPurchaseTax.Text.Trim()) : 0;
        model.sale_tax = txtSaleTax.Text.Trim() != "" ? SIString.TryDec(txtSaleTax.Text) : 0;
        model.price = txtPrice.Text.Trim() != "" ? SIString.TryDec(txtPrice.Text) : 0;
        model.sale_price = txtSalePrice.Text.Trim() != "" ? SIString.TryDec(txtSalePrice.Text) : 0;
        model.base_price = txtBasePrice.Text.Trim() != "" ? SIString.TryDec(txtBasePrice.Text) : 0;
        model.base_price1 = txtBasePrice1.Text.Trim() != "" ? SIString.TryDec(txtBasePrice1.Text) : 0;
        model.base_price2 = txtBasePrice2.Text.Trim() != "" ? SIString.TryDec(txtBasePrice2.Text) : 0;
        model.base_price3 = txtBasePrice3.Text.Trim() != "" ? SIString.TryDec(txtBasePrice3.Text) : 0;
        model.base_price4 = txtBasePrice4.Text.Trim() != "" ? SIString.TryDec(txtBasePrice4.Text) : 0;
        model.base_price5 = txtBasePrice5.Text.Trim() != "" ? SIString.TryDec(txtBasePrice5.Text) : 0;
        model.base_price6 = txtBasePrice6.Text.Trim() != "" ? SIString.TryDec(txtBasePrice6.Text) : 0;
        model.base_price7 = txtBasePrice7.Text.Trim() != "" ? SIString.TryDec(txtBasePrice7.Text) : 0;
        model.base_price8 = txtBasePrice8.Text.Trim() != "" ? SIString.TryDec(txtBasePrice8.Text) : 0;
        model.vip_price = txtVipPrice.Text.Trim() != "" ? SIString.TryDec(txtVipPrice.Text) : 0;
        model.vip_price2 = txtVipPrice2.Text.Trim() != "" ? SIString.TryDec(txtVipPrice2.Text) : 0; //饼干专用
        model.vip_price3 = txtVipPrice3.Text.Trim() != "" ? SIString.TryDec(txtVipPrice3.Text) : 0; //饼干专用
        model.vip_price4 = txtVipPrice4.Text.Trim() != "" ? SIString.TryDec(txtVipPrice4.Text) : 0; //饼干专用
        model.vip_price5 = txtVipPrice5.Text.Trim() != "" ? SIString.TryDec(txtVipPrice5.Text) : 0; //饼干专用
        model.scheme_price = txtSchemePrice.Text.Trim() != "" ? SIString.TryDec(txtSchemePrice.Text.Trim()) : 0;
        model.sale_min_price = txtSaleMinPrice.Text.Trim() != "" ? SIString.TryDec(txtSaleMinPrice.Text.Trim()) : 0;

        // Each checkbox becomes a "1"/"0" string flag, except promote_flag, which uses "Y"/"N",
        // and is_milk, which is stored as a bool.
        if (ckBranchPrice.Checked)
        {
            model.branch_price = "1";
        }
        else
        {
            model.branch_price = "0";
        }
        if (ckBaseSnFlag.Checked)
        {
            model.base_sn_flag = "1";
        }
        else
        {
            model.base_sn_flag = "0";
        }
        if (ckChangePrice.Checked)
        {
            model.change_price = "1";
        }
        else
        {
            model.change_price = "0";
        }
        if (ckPresentPrice.Checked)
        {
            model.en_gift = "1";
        }
        else
        {
            model.en_gift = "0";
        }
        if (ckStock.Checked)
        {
            model.item_stock = "1";
        }
        else
        {
            model.item_stock = "0";
        }
        if (ckDayClear.Checked)
        {
            model.item_day_clear = "1";
        }
        else
        {
            model.item_day_clear = "0";
        }
        // This override must stay after the ckStock mapping: combination types "1" and "P" always
        // end with item_stock "0", even when the box is ticked; placed earlier, the checkbox would
        // overwrite it.
        if (model.combine_sta == "1" || model.combine_sta == "P")
        {
            model.item_stock = "0";
        }
        if (ckDiscount.Checked)
        {
            model.en_dis = "1";
        }
        else
        {
            model.en_dis = "0";
        }
        if (ckFocus.Checked)
        {
            model.is_focus = "1";
        }
        else
        {
            model.is_focus = "0";
        }

        model.is_milk = ckIsMilk.Checked;

        // A milk stage is kept only for milk items, so unticking the box clears any stage still
        // selected in the dropdown.
        if (ckIsMilk.Checked)
        {
            model.milkstage_no = ddMilkStage.SelectedValue;
        }
        else
        {
            model.milkstage_no = string.Empty;
        }

        if (ckHigh.Checked)
        {
            model.is_high = "1";
        }
        else
        {
            model.is_high = "0";
        }

        // Unlike the neighbouring flags, the gift promotion flag is stored as "Y" or "N".
        if (ckPromotionFlag.Checked)
        {
            model.promote_flag = "Y";
        }
        else
        {
            model.promote_flag = "N";
        }
        if (ckPoint.Checked)
        {
            model.vip_acc_flag = "1";
        }
        else
        {
            model.vip_acc_flag = "0";
        }
        if (ckTryflag.Checked)
        {
            model.try_flag = "1";
        }
        else
        {
            model.try_flag = "0";
        }
        model.stock_type = ddlListStockType.SelectedValue;
        model.dpfm_type = ddlListDpfmType.SelectedValue;
        // An empty rate box stores 0 rather than calling TryDec.
        if (string.IsNullOrEmpty(txtRate.Text))
        {
            model.return_rate = 0;
        }
        else
        {
            model.return_rate = SIString.TryDec(txtRate.Text);
        }
        model.product_area = txtProductArea.Text.Trim();

        if (ckVipMarkPercentageCompute.Checked)
        {
            model.vip_mark_percentage = "1";
        }
        else
        {
            model.vip_mark_percentage = "0";
        }

    }

    /// <summary>
    /// 绑定系列细码数据
    /// </summary>
    protected new void gvList_Bind()
    { }

    /// <summary>
    /// 绑定关联供应商列表数据
    /// </summary>
    protected void gvSupList_Bind()
    {
        // Only applies general column settings to the grid; no data source is assigned here.
        ColumnsSetting.SetGeneralColunms(gvSupList);
    }

    /// <summary>
    /// 绑定关联门店列表数据
    /// </summary>
    protected void gvBranchList_Bind()
    {
        // Same as the supplier grid: column setup only.
        ColumnsSetting.SetGeneralColunms(gvBranchList);
    }

    /// <summary>
    /// 绑定条码明细列表数据
    /// </summary>
    protected void gvBarcodeList_Bind()
    {
        // Same as the other grids: column setup only.
        ColumnsSetting.SetGeneralColunms(gvBarcodeList);
    }

    /// <summary>
    /// 窗体关闭后重绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnHid_Click(object sender, EventArgs e)
    {
        // The lookup result is read as "type#rate", e.g. "联营#15" gives type 联营 and rate "15"; an
        // empty result or one without '#' leaves the form unchanged.
        string sup_flag_rate = _objSupBll.selSupFlag2(txtSupNo.objNo.Text.Trim());
        #region
        if (sup_flag_rate != "")//供应商信息表里有该供应商
        {
            if (sup_flag_rate.Split('#').Length > 1)
            {
                txtSupFlag.Text = sup_flag_rate.Split('#')[0];

                // strSupTag is compared with the new type to detect a change of supplier type.
                string strCurTag = txtSupFlag.Text.Trim();
                string supTag = strSupTag;
                // With setting bi_stock_sup_set at "1", a type change is refused while the item
                // has stock: the supplier is reset from the stored item row, or cleared when no
                // row exists, an alert is shown, and the method returns before any checkbox or
                // rate changes.
                if (PubClass.GetSystemValue("bi_stock_sup_set", "0") == "1")
                {
                    BDItemInfoBll objItemInfoBll = new BDItemInfoBll();
                    List<t_im_branch_stock> listStcok = new List<t_im_branch_stock>();
                    bool HasStock = objItemInfoBll.GetGoodsStockByItemNo(txtItemNo.Text.Trim()).Count > 0;
                    // Only a change of type is blocked; switching to another supplier of the same
                    // type passes even when stock exists.
                    if (strCurTag != supTag)
                    {
                        if (HasStock)
                        {
                            DataTable dtItem = _objItemInfoBll.GetItemInfoByItem(txtItemNo.Text.Trim());
                            if (dtItem.Rows.Count > 0)
                            {
                                // Restores the picker's code, name and the "[code]name" display
                                // text together so they stay consistent.
                                txtSupNo.objNo.Text = dtItem.Rows[0]["main_supcust"].ToString().Trim();
                                txtSupNo.objName.Text = dtItem.Rows[0]["sup_name"].ToString().Trim();
                                txtSupNo.objTextShow.Text = "[" + txtSupNo.objNo.Text.Trim() + "]" + txtSupNo.objName.Text.Trim();
                                txtSupFlag.Text = supTag;
                            }
                            else
                            {
                                txtSupNo.objNo.Text = "";
                                txtSupNo.objName.Text = "";
                                txtSupNo.objTextShow.Text = "";
                                txtSupFlag.Text = "";
                            }
                            BasePage.Alert("商品有库存时，不允许转换不同的供应商：！", this.Page);
                            return;
                        }
                    }

                }
                // Sets the stock checkbox and rate box to match the type name now in txtSupFlag.
                switch (txtSupFlag.Text.Trim())
                {
                    case "购销":
                        // For 购销, stock is ticked unless the item type is "A"; it is re-enabled
                        // unless the type is also "4", so a "4" item keeps whatever enabled state
                        // the box already had.
                        if (ddlItemType.SelectedValue.Trim() != "A")
                        {
                            ckStock.Checked = true;
                            if (ddlItemType.SelectedValue.Trim() != "4")
                            {
                                ckStock.Enabled = true;
                            }
                        }
                        // Rate is fixed at zero and locked for types that carry no rate.
                        txtCombRate.Enabled = false;
                        txtCombRate.Text = PubClass.FormatRate("0");
                        break;
                    // For 代销, stock is forced on and locked.
                    case "代销":
                        ckStock.Checked = true;
                        ckStock.Enabled = false;
                        txtCombRate.Enabled = false;
                        txtCombRate.Text = PubClass.FormatRate("0");
                        break;
                    // For 联营, stock is forced off and locked, and the rate becomes editable,
                    // prefilled from the part after '#'.
                    case "联营":
                        ckStock.Checked = false;
                        ckStock.Enabled = false;
                        lblCombRate.Text = "联营扣率：";
                        txtCombRate.Enabled = true;
                        txtCombRate.Text = PubClass.FormatRate(sup_flag_rate.Split('#')[1]);
                        //考虑重量商品联营时 自动判断联营扣率
                        this.checkSupplyWithWeight();
                        break;
                    // For 扣率代销, stock is forced on and locked as for 代销, but the rate is editable
                    // and prefilled like 联营.
                    case "扣率代销":
                        ckStock.Checked = true;
                        ckStock.Enabled = false;
                        lblCombRate.Text = "代销扣率：";
                        txtCombRate.Enabled = true;
                        txtCombRate.Text = PubClass.FormatRate(sup_flag_rate.Split('#')[1]);
                        //考虑重量商品联营时 自动判断联营扣率
                        this.checkSupplyWithWeight();
                        break;
                    // Covers 租赁 and any unknown name: stock ticked and enabled, rate locked at
                    // zero.
                    default:
                        ckStock.Checked = true;
                        ckStock.Enabled = true;
                        txtCombRate.Enabled = false;
                        txtCombRate.Text = PubClass.FormatRate("0");
                        break;
                }
            }
        }
        #endregion
    }
}
