/*
 * Sets up the item entry form for adding a product, either as a blank item or as a copy of the
 * item currently shown. NewToControl resets the inputs to starting values and reads the query
 * string to pre-select class, brand, supplier or one of two code pickers. It then calls
 * GetDefaultData, which overlays values from a setup-table template row keyed 'default'. Because
 * GetDefaultData runs last, its values replace the resets, except for class, brand and supplier
 * when the caller passed them. Both methods look up the supplier's mode and set ckStock and
 * txtCombRate the same way, and CopyAdd keeps the loaded item's fields but clears its identity and
 * gives the copy its own image file.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using EVMETOR.Common;
using EVMETOR.ISHOP4.Model;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Bas_BasItemImput : BasePage
{
    /// <summary>
    /// 新增
    /// </summary>
    private void NewToControl()
    {
        // Add mode shows both labels; CopyAdd shows the same two.
        this.lblSupAlert.Visible = true;
        this.lblBranchPrice.Visible = true;
        strTitle = "新增商品";
        //清除商品图片
        upLoadImg.SetImage("");
        txtItemNo.Enabled = true;
        txtItemNo.Focus();
        // Text fields are emptied so nothing from the previously viewed item carries into the new
        // one.
        txtSize.Value = "";
        txtItemName.Text = "";
        txtEnglishName.Text = "";
        txtSubName.Text = "";
        txtItemNo.Text = "";
        txtSubNo.Text = "";
        txtHelpCode.Text = "";
        cbxAdd.Enabled = true;
        // The cbxAdd cookie holds the last choice: value "1" checks the box, any other value
        // clears it, and with no cookie the box keeps its current state.
        if (Request.Cookies["cbxAdd"] != null)
        {
            cbxAdd.Checked = Request.Cookies["cbxAdd"].Value == "1" ? true : false;
        }
        if (this.ddlItemType.Items.Count > 0)
        {
            this.ddlItemType.SelectedIndex = 0;
        }

        txtPoCycle.Text = "0";
        txtUseDays.Text = "";

        txtVipAccNum.Text = "0.00";
        txtNotSaleDays.Text = "0";
        txtFirst_remind.Text = "0";
        txtSecond_remind.Text = "0";
        txtThird_remind.Text = "0";
        // Starting flags are change price, discount, promotion and present price on, and the rest
        // off. GetDefaultData overwrites most of these from the template row, but never touches
        // ckTryflag or ckBaseSnFlag, so those always start off.
        this.ckBranchPrice.Checked = false;
        this.ckChangePrice.Checked = true;
        this.ckDiscount.Checked = true;
        this.ckFocus.Checked = false;
        this.ckIsMilk.Checked = false;
        this.ckHigh.Checked = false;
        this.ckPromotionFlag.Checked = true;
        this.ckBaseSnFlag.Checked = false;
        this.ckPresentPrice.Checked = true;
        this.ckTryflag.Checked = false;
        txtValidDays.Text = "0.00";
        txtItemRemark.Text = "";
        txtItemSupcust.Text = "";

        //默认购销
        ckStock.Checked = true;

        //默认 数量型
        this.ddlMeasureFlag.SelectedValue = "0";
        if (this.ddlListStockType.Items.Count>0)
        {
            this.ddlListStockType.SelectedIndex = 0;
        }

        //建档人
        if (this.txtBuildMan.Text.Trim() == "")
        {
            txtBuildMan.Text = GVar.OperName;
        }
        // The build operator above is filled only when blank, so a name already on the form stays.
        // The build date always resets to now, and both modifier fields are cleared.
        txtBuildDate.Text = PubClass.FormatDateTime(DateTime.Now);
        txtModiOper.Text = "";
        txtModiDate.Text = "";

        // typeid picks which lookup receives typeno and typename: 0 class, 1 brand, 2 supplier, 3
        // ucProCode8, 4 ucProCode9. Example: typeid=1, typeno=B01 fills the brand with B01 and
        // clears the class unless item_clsno is also present.
        string sFlag = Request.QueryString["typeid"];
        string sKey = Request.QueryString["typeno"];
        string sKeyName = Request.QueryString["typename"];

        if (sFlag == "0")
        {
            txtItemCls.objNo.Text = sKey;
            txtItemCls.objName.Text = sKeyName;
        }
        else if (!string.IsNullOrEmpty(Request.QueryString["item_clsno"]))
        {       
            // Fallback when typeid is not 0: an explicit item_clsno, with its name taken from
            // item_clsname.
            txtItemCls.objNo.Text = Request.QueryString["item_clsno"].ToString();
            txtItemCls.objName.Text = Request.QueryString["item_clsname"].ToString();
        }
        else
        {
             // With neither source, number, name and shown text are all cleared so no earlier
             // class remains.
             txtItemCls.objNo.Text = "";
             txtItemCls.objName.Text = ""; 
             txtItemCls.objTextShow.Text = ""; 
        }

        if (sFlag == "1")
        {
            txtBranch.objNo.Text = sKey;
            txtBranch.objName.Text = sKeyName;
        }
        else if (!string.IsNullOrEmpty(Request.QueryString["item_brand"]))
        {       
            txtBranch.objNo.Text = Request.QueryString["item_brand"].ToString();
            txtBranch.objName.Text = Request.QueryString["brand_name"].ToString();
        }
        else
        {
             txtBranch.objNo.Text = "";
             txtBranch.objName.Text = ""; 
             txtBranch.objTextShow.Text = ""; 
        }

        //存在sKey条件
        if (sFlag == "2" || !string.IsNullOrEmpty(Request.QueryString["main_supcust"]))
        {
            if (sFlag == "2")
            {
                txtSupNo.objNo.Text = sKey;
                txtSupNo.objName.Text = sKeyName;
            }
            else
            {
                txtSupNo.objNo.Text = Request.QueryString["main_supcust"].ToString();
                txtSupNo.objName.Text = Request.QueryString["supcust_name"].ToString();
            }

            // The supplier lookup result is split on '#': part 0 is the mode label and part 1 the
            // rate. An empty result or one without '#' leaves txtSupFlag, txtCombRate and ckStock
            // as they were. Example: "联营#15" sets the mode to 联营 and formats 15 into txtCombRate.
            string sSupFlag = _objSupBll.selSupFlag2(txtSupNo.objNo.Text.Trim());
            if (sSupFlag != "")
            {
				 
                if (sSupFlag.Split('#').Length > 1)
                {
					
                    txtSupFlag.Text = sSupFlag.Split('#')[0];
                    // 购销 and unknown labels keep ckStock checked and editable and zero the rate.
                    // 代销 forces stock on and locks it. 联营 forces stock off, locks it and takes the
                    // rate. 扣率代销 keeps stock on, locks it and takes the rate. GetDefaultData
                    // repeats this switch for template suppliers.
                    switch (txtSupFlag.Text.Trim())
                    {
                        case "购销":
                            ckStock.Checked = true;
                            ckStock.Enabled = true;
                            txtCombRate.Enabled = false;
                            txtCombRate.Text = PubClass.FormatRate("0");
                            break;
                        case "代销":
                            ckStock.Checked = true;
                            ckStock.Enabled = false;
                            txtCombRate.Enabled = false;
                            txtCombRate.Text = PubClass.FormatRate("0");
                            break;
                        case "联营":
                            ckStock.Checked = false;
                            ckStock.Enabled = false;
                            // Only the two rate-bearing modes relabel lblCombRate; the other modes
                            // leave whatever label text was already set.
                            lblCombRate.Text = "联营扣率：";
                            txtCombRate.Enabled = true;
                            txtCombRate.Text = PubClass.FormatRate(sSupFlag.Split('#')[1]);
                            break;
                        case "扣率代销":
                            ckStock.Checked = true;
                            ckStock.Enabled = false;
                            lblCombRate.Text = "代销扣率：";
                            txtCombRate.Enabled = true;
                            txtCombRate.Text = PubClass.FormatRate(sSupFlag.Split('#')[1]);
                            break;
                        default:
                            ckStock.Checked = true;
                            ckStock.Enabled = true;
                            txtCombRate.Enabled = false;
                            txtCombRate.Text = PubClass.FormatRate("0");
                            break;
                    }
                }
            }
        }
        else
        {
            // With no supplier source, the lookup, mode and rate are reset and ckStock is
            // unlocked.
            txtSupNo.objNo.Text = "";
            txtSupNo.objName.Text = "";
            txtSupNo.objTextShow.Text = "";
            txtSupFlag.Text = "";
            txtCombRate.Text = PubClass.FormatRate("0");
            ckStock.Enabled = true;
        }
        // ucProCode8 and ucProCode9 have no query fallback: they are filled only for typeid 3 or 4
        // and cleared otherwise.
        if (sFlag == "3")
        {
            ucProCode8.objNo.Text = sKey;
            ucProCode8.objName.Text = sKeyName;
        }
        else
        {
            ucProCode8.objNo.Text = string.Empty;
            ucProCode8.objName.Text = string.Empty;
        }
        if (sFlag == "4")
        {
            ucProCode9.objNo.Text = sKey;
            ucProCode9.objName.Text = sKeyName;
        }
        else
        {
            ucProCode9.objNo.Text = string.Empty;
            ucProCode9.objName.Text = string.Empty;
        }

        //默认参加积分
        this.ckPoint.Checked = true;

        // When cbxPrice is checked, the prices already on the form are kept for the new item;
        // otherwise every price field resets to 0.00. GetDefaultData can still overwrite several
        // of them from the template.
        if (!cbxPrice.Checked)
        {
            this.txtPrice.Text = "0.00";
            this.txtSalePrice.Text = "0.00";
            this.txtBasePrice.Text = "0.00";
            this.txtBasePrice1.Text = "0.00";
            this.txtBasePrice2.Text = "0.00";
            this.txtBasePrice3.Text = "0.00";
            this.txtBasePrice4.Text = "0.00";
            this.txtBasePrice5.Text = "0.00";
            this.txtBasePrice6.Text = "0.00";
            this.txtBasePrice7.Text = "0.00";
            this.txtBasePrice8.Text = "0.00";
            this.txtSaleMinPrice.Text = "0.00";
            this.txtVipPrice.Text = "0.00";
            this.txtVipPrice2.Text = "0.00";
            this.txtVipPrice3.Text = "0.00";
            this.txtVipPrice4.Text = "0.00";
            this.txtVipPrice5.Text = "0.00";
            this.txtSchemePrice.Text = "0.00";
        }
        // Tax rates start from the Const defaults; a template row replaces them through
        // FormatRate.
        txtPurchaseTax.Text = Const.GoodsPurchaseTax.ToString();
        txtSaleTax.Text = Const.GoodsSaleTax.ToString();
        txtRate.Text = "0.00";
        if (ddlListDpfmType.Items.Count > 0)
        {
            ddlListDpfmType.SelectedValue = "0";
        }
        txtItemSize.Text = "";
        txtPurchaseSpec.Text = "1.00";
        txtProductArea.Text = "";
        txtUnitNo.Text = "";

        // Record navigation and the auxiliary, supplier and customer buttons are disabled in add
        // mode, as they are in CopyAdd.
        btnUp.Enabled = false;
        btnDown.Enabled = false;

        #region
        txtVipPrice2.Enabled = true;
        txtVipPrice3.Enabled = true;
        txtVipPrice4.Enabled = true;
        txtVipPrice5.Enabled = true;

        txtPrice.Enabled = true;
        txtSalePrice.Enabled = true;
        txtBasePrice.Enabled = true;
        txtVipPrice.Enabled = true;
        txtSchemePrice.Enabled = true;
        #endregion


        btn1AuxiliaryAttributes.Enabled = false;
        btn1Supcust.Enabled = false;
        btnCustomer.Enabled = false;

        //默认毛利率
        txtMlRate.Enabled = true;
        // The margin starts at zero. The line below re-enables ckStock even if a supplier mode
        // above locked it, and GetDefaultData may lock it again from the item type or template
        // supplier.
        txtMlRate.Text = PubClass.FormatRate("0.00");
        //单品包装系数
        txtPackageRatio.Text = "1";
        //三黄金参加计算
        ckVipMarkPercentageCompute.Checked = true;
        //更改购销开关
        ckStock.Enabled = true;
        //默认数据、
        GetDefaultData();
    }
    /// <summary>
    /// 获取设置表默认值
    /// </summary>
    public void GetDefaultData()
    {
        // Without a setup row keyed 'default', the resets from NewToControl stand. Only the first
        // matching row is read.
        if (_bdSetup.Exists("default"))
        {
            // Select loads the whole setup table, and the 'default' row is then filtered in memory
            // with DataTable.Select.
            DataTable dt = _bdSetup.Select();
            DataRow[] dr = dt.Select(" item_no='default'");
            if (dr != null && dr.Length > 0)
            {
                // A template class fills in only when the calling page passed no item_clsno and no
                // class through typeid 0. The same rule applies to brand and supplier below.
                if (!string.IsNullOrEmpty(dr[0]["item_clsno"].ToString().Trim()) && string.IsNullOrEmpty(Request.QueryString["item_clsno"]) && Request.QueryString["typeid"] != "0")
                {
                    // Only objNo is set from the template; objName stays as NewToControl left it.
                    txtItemCls.objNo.Text = dr[0]["item_clsno"].ToString().Trim();
                }
                if (!string.IsNullOrEmpty(dr[0]["item_brand"].ToString().Trim()) && string.IsNullOrEmpty(Request.QueryString["item_brand"]) && Request.QueryString["typeid"] != "1")
                {
                    // As with the class, only the brand number is set here, not its name.
                    txtBranch.objNo.Text = dr[0]["item_brand"].ToString().Trim();
                }
                try
                {
                    // An empty combine_sta selects the first item type; otherwise the stored value
                    // is selected. If no list item matches, DropDownList throws, the catch absorbs
                    // it, and the ckStock rule below is skipped.
                    if (dr[0]["combine_sta"].ToString() == "" || dr[0]["combine_sta"].ToString() == null)
                    {
                        ddlItemType.SelectedIndex = 0;
                    }
                    else
                    {
                        ddlItemType.SelectedValue = dr[0]["combine_sta"].ToString();
                    }

                    // Item types '1' and 'P' turn ckStock off and lock it; any other type turns it
                    // on and unlocks it.
                    if (ddlItemType.SelectedValue.Trim() == "1" || ddlItemType.SelectedValue.Trim() == "P")
                    {
                        ckStock.Checked = false;
                        ckStock.Enabled = false;
                    }
                    else
                    {
                        ckStock.Checked = true;
                        ckStock.Enabled = true;
                    }

                }
                catch (Exception)
                {
                   
                }
                // Sub name and help code are copied as stored; unit and size are trimmed first.
                txtSubName.Text = dr[0]["item_subname"].ToString();
                txtHelpCode.Text = dr[0]["item_rem"].ToString();

                txtUnitNo.Text = dr[0]["unit_no"].ToString().Trim();
                txtItemSize.Text = dr[0]["item_size"].ToString().Trim();

                if (!string.IsNullOrEmpty(dr[0]["main_supcust"].ToString().Trim()) && string.IsNullOrEmpty(Request.QueryString["main_supcust"]) && Request.QueryString["typeid"] != "2")
                {
                    //供应商
                    txtSupNo.objNo.Text = dr[0]["main_supcust"].ToString().Trim();

                    if (!string.IsNullOrEmpty(txtSupNo.objNo.Text))
                    {
                        // Same mode lookup and switch as in NewToControl. It sets txtSupFlag,
                        // ckStock and txtCombRate for the template supplier, and runs only when
                        // the caller passed no supplier.
                        string sSupFlag = _objSupBll.selSupFlag2(txtSupNo.objNo.Text.Trim());
                        if (sSupFlag != "")
                        {
                            if (sSupFlag.Split('#').Length > 1)
                            {
                                txtSupFlag.Text = sSupFlag.Split('#')[0];
                                switch (txtSupFlag.Text.Trim())
                                {
                                    case "购销":
                                        ckStock.Checked = true;
                                        ckStock.Enabled = true;
                                        txtCombRate.Enabled = false;
                                        txtCombRate.Text = PubClass.FormatRate("0");
                                        break;
                                    case "代销":
                                        ckStock.Checked = true;
                                        ckStock.Enabled = false;
                                        txtCombRate.Enabled = false;
                                        txtCombRate.Text = PubClass.FormatRate("0");
                                        break;
                                    case "联营":
                                        ckStock.Checked = false;
                                        ckStock.Enabled = false;
                                        lblCombRate.Text = "联营扣率：";
                                        txtCombRate.Enabled = true;
                                        txtCombRate.Text = PubClass.FormatRate(sSupFlag.Split('#')[1]);
                                        break;
                                    case "扣率代销":
                                        ckStock.Checked = true;
                                        ckStock.Enabled = false;
                                        lblCombRate.Text = "代销扣率：";
                                        txtCombRate.Enabled = true;
                                        txtCombRate.Text = PubClass.FormatRate(sSupFlag.Split('#')[1]);
                                        break;
                                    default:
                                        ckStock.Checked = true;
                                        ckStock.Enabled = true;
                                        txtCombRate.Enabled = false;
                                        txtCombRate.Text = PubClass.FormatRate("0");
                                        break;
                                }
                            }
                        }
                    }
                }

                // Template tax values replace the Const defaults set in NewToControl.
                txtPurchaseTax.Text = PubClass.FormatRate(dr[0]["purchase_tax"].ToString());
                txtSaleTax.Text = PubClass.FormatRate(dr[0]["sale_tax"].ToString());

                // Margin = (sale − price) / sale, rounded to two decimals before FormatRate.
                // Example: sale_price 10 and price 8 give 0.2, shown as "0.20". A blank or
                // non-positive sale price skips the division, so the divisor is never zero, and
                // the margin shows 0.0.
                if (!string.IsNullOrEmpty(dr[0]["sale_price"].ToString().Trim()) && SIString.TryDec(dr[0]["sale_price"].ToString().Trim()) > 0)
                {
                    this.txtMlRate.Text = PubClass.FormatRate(((SIString.TryDec(dr[0]["sale_price"].ToString().Trim()) - SIString.TryDec(dr[0]["price"].ToString().Trim())) / SIString.TryDec(dr[0]["sale_price"].ToString().Trim())).ToString("0.00"));
                }
                else
                {
                    this.txtMlRate.Text = PubClass.FormatRate("0.0");
                }
                // Template prices overwrite the price fields whether or not cbxPrice kept earlier
                // values.
                this.txtPrice.Text = PubClass.FormatPrice(dr[0]["price"].ToString().Trim());
                this.txtSalePrice.Text = PubClass.FormatPrice(dr[0]["sale_price"].ToString().Trim());
                this.txtBasePrice.Text = PubClass.FormatPrice(dr[0]["base_price"].ToString().Trim());
                this.txtVipPrice.Text = PubClass.FormatPrice(dr[0]["vip_price"].ToString());
                //账期
                this.txtPoCycle.Text = PubClass.FormatPrice(dr[0]["po_cycle"].ToString());
                //最低售价
                this.txtSaleMinPrice.Text = PubClass.FormatPrice(dr[0]["sale_min_price"].ToString());
                this.txtSchemePrice.Text = PubClass.FormatPrice(dr[0]["trans_price"].ToString());
                // item_stock '1' checks ckStock and any other value clears it. This overrides the
                // checked state chosen by the supplier mode and item type above, but
                // ckStock.Enabled keeps the state they left.
                if (dr[0]["item_stock"].ToString().Trim() == "1")
                {
                    this.ckStock.Checked = true;
                }
                else
                {
                    this.ckStock.Checked = false;
                }

                // Flag columns use '1' for on; any other value, including empty, turns the box
                // off.
                if (dr[0]["en_dis"].ToString().Trim() == "1")
                {
                    this.ckDiscount.Checked = true;
                }
                else
                {
                    this.ckDiscount.Checked = false;
                }
                if (dr[0]["is_focus"].ToString().Trim() == "1")
                {
                    this.ckFocus.Checked = true;
                }
                else
                {
                    this.ckFocus.Checked = false;
                }
                // is_milk is cast straight to bool, so the column must hold a boolean, unlike the
                // '1'-coded flags around it.
                this.ckIsMilk.Checked = (bool)dr[0]["is_milk"];
                // A blank milk stage leaves the dropdown selection unchanged.
                if (!string.IsNullOrWhiteSpace(dr[0]["milkstage_no"].ToString())) {
                    this.ddMilkStage.SelectedValue = dr[0]["milkstage_no"].ToString();
                }
                if (dr[0]["is_high"].ToString().Trim() == "1")
                {
                    this.ckHigh.Checked = true;
                }
                else
                {
                    this.ckHigh.Checked = false;
                }
                //是否促销商品
                if (dt.Columns.Contains("promote_flag")) 
	            {
                    // promote_flag uses 'Y' rather than '1', and is read only when the column
                    // exists; without it, the checked default from NewToControl stays.
                    this.ckPromotionFlag.Checked = dr[0]["promote_flag"].ToString().Trim() == "Y";
                }
                if (dr[0]["vip_acc_flag"].ToString().Trim() == "1")
                {
                    this.ckPoint.Checked = true;
                }
                else
                {
                    this.ckPoint.Checked = false;
                }
                if (dr[0]["branch_price"].ToString().Trim() == "1")
                {
                    this.ckBranchPrice.Checked = true;
                }
                else
                {
                    this.ckBranchPrice.Checked = false;
                }
                if (dr[0]["change_price"].ToString().Trim() == "1")
                {
                    this.ckChangePrice.Checked = true;
                }
                else
                {
                    this.ckChangePrice.Checked = false;
                }
                if (dr[0]["en_gift"].ToString().Trim() == "1")
                {
                    this.ckPresentPrice.Checked = true;
                }
                else
                {
                    this.ckPresentPrice.Checked = false;
                }

                ddlListDpfmType.SelectedValue = dr[0]["dpfm_type"].ToString().Trim();
                // The return rate goes through FormatRate like the tax rates; dpfm_type is
                // selected by its stored value.
                txtRate.Text = PubClass.FormatRate(dr[0]["return_rate"].ToString());

                /*进价*/
                this.txtBasePrice1.Text = PubClass.FormatPrice(dr[0]["base_price1"].ToString().Trim());
                this.txtBasePrice2.Text = PubClass.FormatPrice(dr[0]["base_price2"].ToString().Trim());
                this.txtBasePrice3.Text = PubClass.FormatPrice(dr[0]["base_price3"].ToString().Trim());
                this.txtBasePrice4.Text = PubClass.FormatPrice(dr[0]["base_price4"].ToString().Trim());
                this.txtBasePrice5.Text = PubClass.FormatPrice(dr[0]["base_price5"].ToString().Trim());
                this.txtBasePrice6.Text = PubClass.FormatPrice(dr[0]["base_price6"].ToString().Trim());
                this.txtBasePrice7.Text = PubClass.FormatPrice(dr[0]["base_price7"].ToString().Trim());
                this.txtBasePrice8.Text = PubClass.FormatPrice(dr[0]["base_price8"].ToString().Trim());

                // Each pro_codeN is looked up under code type SN, so pro_code1 under S1 and so on.
                // A hit fills the number and name, and a miss still fills the number so the stored
                // code shows. An empty code leaves that lookup untouched.
                if (!string.IsNullOrEmpty(dr[0]["pro_code1"].ToString().Trim()))
                {
                    DataTable dt1 = _objBaseCodeBll.SelectByTypeNoAndCodeId("S1", dr[0]["pro_code1"].ToString().Trim());
                    if (dt1.Rows.Count > 0)
                    {
                        txtProCode1.objNo.Text = dr[0]["pro_code1"].ToString().Trim();
                        txtProCode1.objName.Text = dt1.Rows[0]["code_name"].ToString().Trim();
                    }
                    else if (!string.IsNullOrEmpty(dr[0]["pro_code1"].ToString().Trim()))
                    {
                        txtProCode1.objNo.Text = dr[0]["pro_code1"].ToString().Trim();
                    }
                }
                if (!string.IsNullOrEmpty(dr[0]["pro_code2"].ToString().Trim()))
                {
                    DataTable dt2 = _objBaseCodeBll.SelectByTypeNoAndCodeId("S2", dr[0]["pro_code2"].ToString().Trim());
                    if (dt2.Rows.Count > 0)
                    {
                        txtProCode2.objNo.Text = dr[0]["pro_code2"].ToString().Trim();
                        txtProCode2.objName.Text = dt2.Rows[0]["code_name"].ToString().Trim();
                    }
                    else if (!string.IsNullOrEmpty(dr[0]["pro_code2"].ToString().Trim()))
                    {
                        txtProCode2.objNo.Text = dr[0]["pro_code2"].ToString().Trim();
                    }
                }
                if (!string.IsNullOrEmpty(dr[0]["pro_code3"].ToString().Trim()))
                {
                    DataTable dt3 = _objBaseCodeBll.SelectByTypeNoAndCodeId("S3", dr[0]["pro_code3"].ToString().Trim());
                    if (dt3.Rows.Count > 0)
                    {
                        txtProCode3.objNo.Text = dr[0]["pro_code3"].ToString().Trim();
                        txtProCode3.objName.Text = dt3.Rows[0]["code_name"].ToString().Trim();
                    }
                    else if (!string.IsNullOrEmpty(dr[0]["pro_code3"].ToString().Trim()))
                    {
                        txtProCode3.objNo.Text = dr[0]["pro_code3"].ToString().Trim();
                    }
                }
                if (!string.IsNullOrEmpty(dr[0]["pro_code4"].ToString().Trim()))
                {
                    DataTable dt4 = _objBaseCodeBll.SelectByTypeNoAndCodeId("S4", dr[0]["pro_code4"].ToString().Trim());
                    if (dt4.Rows.Count > 0)
                    {
                        txtProCode4.objNo.Text = dr[0]["pro_code4"].ToString().Trim();
                        txtProCode4.objName.Text = dt4.Rows[0]["code_name"].ToString().Trim();
                    }
                    else if (!string.IsNullOrEmpty(dr[0]["pro_code4"].ToString().Trim()))
                    {
                        txtProCode4.objNo.Text = dr[0]["pro_code4"].ToString().Trim();
                    }
                }
                if (!string.IsNullOrEmpty(dr[0]["pro_code5"].ToString().Trim()))
                {
                    DataTable dt5 = _objBaseCodeBll.SelectByTypeNoAndCodeId("S5", dr[0]["pro_code5"].ToString().Trim());
                    if (dt5.Rows.Count > 0)
                    {
                        txtProCode5.objNo.Text = dr[0]["pro_code5"].ToString().Trim();
                        txtProCode5.objName.Text = dt5.Rows[0]["code_name"].ToString().Trim();
                    }
                    else if (!string.IsNullOrEmpty(dr[0]["pro_code5"].ToString().Trim()))
                    {
                        txtProCode5.objNo.Text = dr[0]["pro_code5"].ToString().Trim();
                    }
                }
                if (!string.IsNullOrEmpty(dr[0]["pro_code6"].ToString().Trim()))
                {
                    DataTable dt6 = _objBaseCodeBll.SelectByTypeNoAndCodeId("S6", dr[0]["pro_code6"].ToString().Trim());
                    if (dt6.Rows.Count > 0)
                    {
                        txtProCode6.objNo.Text = dr[0]["pro_code6"].ToString().Trim();
                        txtProCode6.objName.Text = dt6.Rows[0]["code_name"].ToString().Trim();
                    }
                    else if (!string.IsNullOrEmpty(dr[0]["pro_code6"].ToString().Trim()))
                    {
                        txtProCode6.objNo.Text = dr[0]["pro_code6"].ToString().Trim();
                    }
                }
                // '1' checks ckVipMarkPercentageCompute; any other value, or empty, clears it and
                // replaces the checked default from NewToControl.
                if (!string.IsNullOrEmpty(dr[0]["vip_mark_percentage"].ToString().Trim()))
                {
                    this.ckVipMarkPercentageCompute.Checked = (dr[0]["vip_mark_percentage"].ToString().Trim() == "1");
                }
                else
                {
                    this.ckVipMarkPercentageCompute.Checked = false;
                }
            }
        }


    }






    /// <summary>
    /// 复制新增
    /// </summary>
    private void CopyAdd()
    {
        // Copy mode starts from the item on the form. Only the item number, sub number, hidItem
        // and the audit fields are cleared, so every other field carries into the new item, and
        // cbxAdd is locked.
        strTitle = "复制新增商品";
        this.cbxAdd.Enabled = false;
        btnUp.Enabled = false;
        btnDown.Enabled = false;
        this.txtItemNo.Text = "";
        txtItemNo.Enabled = true;
        txtItemNo.Focus();
        txtSubNo.Text = "";
        txtBuildMan.Text = GVar.OperName;
        txtBuildDate.Text = PubClass.FormatDateTime(DateTime.Now);
        txtModiOper.Text = "";
        txtModiDate.Text = "";
        hidItem.Value = "";
        txtItemNo.Focus();
        this.txtPrice.Enabled = true;
        this.txtSalePrice.Enabled = true;
        this.txtBasePrice.Enabled = true;
        this.txtVipPrice.Enabled = true;
        this.txtSchemePrice.Enabled = true;
        #region 会员价

        txtVipPrice2.Enabled = true;
        txtVipPrice3.Enabled = true;
        txtVipPrice4.Enabled = true;
        txtVipPrice5.Enabled = true;
        #endregion

        // Same price rule as NewToControl, except that the eight base prices are reset here too
        // and no template refills anything afterwards.
        if (!cbxPrice.Checked)
        {
            this.txtPrice.Text = "0.00";
            this.txtSalePrice.Text = "0.00";
            this.txtBasePrice.Text = "0.00";
            this.txtVipPrice.Text = "0.00";
            this.txtSchemePrice.Text = "0.00";
            this.txtSaleMinPrice.Text = "0.00";
            #region 会员价

            txtVipPrice2.Text = "0.00";
            txtVipPrice3.Text = "0.00";
            txtVipPrice4.Text = "0.00";
            txtVipPrice5.Text = "0.00";

            this.txtBasePrice1.Text = "0.00";
            this.txtBasePrice2.Text = "0.00";
            this.txtBasePrice3.Text = "0.00";
            this.txtBasePrice4.Text = "0.00";
            this.txtBasePrice5.Text = "0.00";
            this.txtBasePrice6.Text = "0.00";
            this.txtBasePrice7.Text = "0.00";
            this.txtBasePrice8.Text = "0.00";
            #endregion
        }

        this.lblSupAlert.Visible = true;
        this.lblBranchPrice.Visible = true;
        // The branch, barcode and supplier lists are rebound using the now-empty item number
        // instead of the source item's number.
        BindBranchList(txtItemNo.Text.Trim());
        BindBarcodeList(txtItemNo.Text.Trim());
        BindSupList(txtItemNo.Text.Trim());

        //可以编辑毛利率
        this.txtMlRate.Enabled = true;

        btn1AuxiliaryAttributes.Enabled = false;
        btn1Supcust.Enabled = false;
        btnCustomer.Enabled = false;

        //获取 图片
        if (string.IsNullOrWhiteSpace(this.upLoadImg.imgUrl)) {
            // With no image there is nothing to copy, so the method ends here.
            return;
        }
        string imgurl = string.Empty;
        string newimgurl = string.Empty;
        string filename = string.Empty;
        // The copy gets a fresh GUID file name so the new item does not point at the source item's
        // file.
        string newfilename = System.Guid.NewGuid().ToString();
        imgurl = upLoadImg.imgUrl;

        // startIndex and length bracket the file name between the last '/' and the last '.'.
        // Example: "/img/p/abc.jpg" gives startIndex 7 and length 3, so the name is "abc". A URL
        // with no '.', or with its last '.' before the last '/', makes length negative and
        // returns.
        int startIndex = imgurl.LastIndexOf('/') + 1;
        int length = imgurl.LastIndexOf('.') - imgurl.LastIndexOf('/') - 1;
        if (startIndex + length >= imgurl.Length || startIndex < 0 || length < 0) {
            return;
        }
        filename = imgurl.Substring(startIndex, length);
        if (!string.IsNullOrWhiteSpace(filename)) {
            // Replace puts the GUID in place of the old name wherever that text appears in the
            // URL.
            newimgurl = imgurl.Replace(filename, newfilename);
        }
        // Both URLs are mapped to physical paths, and the copy runs only when the source file
        // exists and a new URL was built. SetImage then shows newimgurl, which is empty when the
        // extracted name was blank.
        if (System.IO.File.Exists(Server.MapPath(imgurl)) && !string.IsNullOrWhiteSpace(newimgurl)) {
            System.IO.File.Copy(Server.MapPath(imgurl), Server.MapPath(newimgurl));
        }
        upLoadImg.SetImage(newimgurl);
    }
}
