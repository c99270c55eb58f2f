/*
 * Fills the item maintenance form from one item record returned by
 * _objItemInfoBll.SelectOrderMessage. It reads only the first row: basic fields first, then the
 * item type and supplier mode, which together lock or unlock the stock controls. Branch prices may
 * then replace the head-office prices in that row, and the gross margin is computed from the
 * result. Each price group is shown in clear or masked according to one character of
 * GVar.PriceRight. Attribute codes are resolved to names, and the supplier, branch and barcode
 * grids are bound, with the supplier and branch sources kept in page fields.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.AjaxControls;
using EVMETOR.Common;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;
using AjaxPro;


public partial class ProCode_Bas_BasItemImput : BasePage
{
    /// <summary>
    /// 给页面赋值
    /// </summary>
    protected void setOrderMessage(string strItemNO)
    {
        // The whole body is skipped when the query returns no rows, so every control keeps
        // whatever value it already had from the markup or an earlier load.
        System.Data.DataTable dtOrderMessage = _objItemInfoBll.SelectOrderMessage(strItemNO);

        //商品基础信息
        if (dtOrderMessage.Rows.Count > 0)
        {
            // Only row 0 is ever read; if the item number matched several rows, the later ones are
            // ignored.
            this.txtItemNo.Text = dtOrderMessage.Rows[0]["item_no"].ToString().Trim();
            this.txtItemName.Text = dtOrderMessage.Rows[0]["item_name"].ToString().Trim();
            this.txtEnglishName.Text = dtOrderMessage.Rows[0]["item_englishname"].ToString().Trim();
            this.txtSubName.Text = dtOrderMessage.Rows[0]["item_subname"].ToString().Trim();
            this.txtSubNo.Text = dtOrderMessage.Rows[0]["item_subno"].ToString().Trim();
            this.txtHelpCode.Text = dtOrderMessage.Rows[0]["item_rem"].ToString().Trim();
            // The class and brand pickers are composite controls: objNo holds the code and objName
            // holds the label shown next to it.
            this.txtItemCls.objNo.Text = dtOrderMessage.Rows[0]["item_clsno"].ToString().Trim();
            this.txtItemCls.objName.Text = dtOrderMessage.Rows[0]["item_clsname"].ToString().Trim();
            this.txtBranch.objNo.Text = dtOrderMessage.Rows[0]["item_brand"].ToString().Trim();
            this.txtBranch.objName.Text = dtOrderMessage.Rows[0]["brand_name"].ToString().Trim();

            // Any exception in this block is caught and dropped, so an item type the list cannot
            // select stops the type and stock setup but the rest of the form still loads.
            try
            {
                // An empty combine_sta selects the first list entry.
                if (dtOrderMessage.Rows[0]["combine_sta"].ToString() == ""
                    || dtOrderMessage.Rows[0]["combine_sta"].ToString() == null)
                {
                    ddlItemType.SelectedIndex = 0;
                }
                else
                {
                    // The "4" and "P" entries are only added on demand. The Contains check means a
                    // repeated load on the same page adds each at most once.
                    if (dtOrderMessage.Rows[0]["combine_sta"].ToString() == "4"
                        && !ddlItemType.Items.Contains(new ListItem("自动转货", "4")))
                    {
                        ddlItemType.Items.Add(new ListItem("自动转货", "4"));
                    }

                    if (dtOrderMessage.Rows[0]["combine_sta"].ToString() == "P"
                        && !ddlItemType.Items.Contains(new ListItem("自动加工", "P")))
                    {
                        ddlItemType.Items.Add(new ListItem("自动加工", "P"));
                    }

                    // Setting SelectedValue to a value that is not in the list throws. That is why
                    // "4" and "P" are added just above.
                    ddlItemType.SelectedValue = dtOrderMessage.Rows[0]["combine_sta"].ToString();
                }
                //设置商品属性
                if (ddlItemType.SelectedValue.Trim() == "1" || ddlItemType.SelectedValue.Trim() == "A" || ddlItemType.SelectedValue.Trim() == "P")
                {
                    ckStock.Checked = false;
                    ckStock.Enabled = false;
                    if (ddlItemType.SelectedValue.Trim() == "P")
                    {
                        ddlListStockType.SelectedValue = "B";
                        ddlListStockType.Enabled = false;
                    }
                }
                else
                {
                    ckStock.Enabled = true;
                }
            }
            catch (Exception) { }

            // The supplier mode is set after the item type, so its ckStock settings override those
            // above. For example, type "2" with mode "B" ends checked and locked. Only modes "C"
            // and "F" read sup_rate into the rate box and make it editable.
            switch (dtOrderMessage.Rows[0]["item_sup_flag"].ToString().Trim())
            {
                case "A":
                    // Mode "A" is the only one that enables the add-supplier button. Modes "B",
                    // "C" and "F" disable it, and the default case leaves it as it was.
                    txtSupFlag.Text = "购销";
                    txtCombRate.Enabled = false;
                    txtCombRate.Text = PubClass.FormatRate("0");
                    btn1AddSup.Enabled = true;
                    break;
                // Mode "B" shows a zero rate and forces the stock checkbox on and locked.
                case "B":
                    txtSupFlag.Text = "代销";
                    txtCombRate.Enabled = false;
                    txtCombRate.Text = PubClass.FormatRate("0");
                    ckStock.Checked = true;
                    ckStock.Enabled = false;
                    btn1AddSup.Enabled = false;
                    break;
                // Mode "C" relabels the rate box and shows sup_rate. It also clears and locks the
                // stock checkbox.
                case "C":
                    txtSupFlag.Text = "联营";
                    txtCombRate.Text = PubClass.FormatRate(dtOrderMessage.Rows[0]["sup_rate"]);
                    txtCombRate.Enabled = true;
                    lblCombRate.Text = "联营扣率：";
                    ckStock.Checked = false;
                    ckStock.Enabled = false;
                    btn1AddSup.Enabled = false;
                    break;
                // Mode "F" shows sup_rate like "C", but forces the stock checkbox on.
                case "F":
                    txtSupFlag.Text = "扣率代销";
                    txtCombRate.Text = PubClass.FormatRate(dtOrderMessage.Rows[0]["sup_rate"]);
                    txtCombRate.Enabled = true;
                    lblCombRate.Text = "代销扣率：";
                    ckStock.Checked = true;
                    ckStock.Enabled = false;
                    btn1AddSup.Enabled = false;
                    break;
                // An empty or unknown flag displays like "A" with a zero rate, but it does not
                // touch the stock checkbox or the add-supplier button.
                default:
                    txtSupFlag.Text = "购销";
                    txtCombRate.Enabled = false;
                    txtCombRate.Text = PubClass.FormatRate("0");
                    break;
            }

            // strSupTag receives the displayed label, such as "代销", not the one-letter flag.
            strSupTag = txtSupFlag.Text.Trim();

            //补货周期、使用日期、会员累计消费金额、呆滞系数、第一次、
            //第二次、第三次提醒日期
            this.txtPoCycle.Text = dtOrderMessage.Rows[0]["po_cycle"].ToString().Trim();
            // TryInt falls back to 0, so an empty or non-numeric value shows "0". For example, ""
            // becomes "0" and " 12 " becomes "12".
            this.txtUseDays.Text = dtOrderMessage.Rows[0]["used_days"].ToString().Trim();
            this.txtVipAccNum.Text = PubClass.FormatNum(dtOrderMessage.Rows[0]["vip_acc_num"].ToString().Trim());
            this.txtNotSaleDays.Text = SIString.TryInt(dtOrderMessage.Rows[0]["not_sale_days"].ToString().Trim(), 0).ToString();
            this.txtFirst_remind.Text = SIString.TryInt(dtOrderMessage.Rows[0]["first_remind"].ToString().Trim(), 0).ToString();
            this.txtSecond_remind.Text = SIString.TryInt(dtOrderMessage.Rows[0]["second_remind"].ToString().Trim(), 0).ToString();
            this.txtThird_remind.Text = SIString.TryInt(dtOrderMessage.Rows[0]["third_remind"].ToString().Trim(), 0).ToString();

            txtItemSize.Text = dtOrderMessage.Rows[0]["item_size"].ToString().Trim();
            txtProductArea.Text = dtOrderMessage.Rows[0]["product_area"].ToString().Trim();
            txtPurchaseSpec.Text = dtOrderMessage.Rows[0]["purchase_spec"].ToString().Trim();
            if (dtOrderMessage.Rows[0]["build_date"].ToString().Trim() == null)
            {
                txtBuildDate.Text = string.Empty;
            }
            else
            {
                // The creation date is formatted by PubClass.FormatDateTime. The modify date below
                // uses FormatDate instead.
                txtBuildDate.Text = PubClass.FormatDateTime(dtOrderMessage.Rows[0]["build_date"].ToString());
            }
            // new_oper_id is shown twice: as a name resolved by _sysOperatorBll, and as the raw id
            // in txtBuildNo.
            this.txtBuildMan.Text = _sysOperatorBll.GetOperatorName(dtOrderMessage.Rows[0]["new_oper_id"].ToString().Trim());
            this.txtBuildNo.Text = dtOrderMessage.Rows[0]["new_oper_id"].ToString().Trim();
            this.txtModiDate.Text = PubClass.FormatDate(dtOrderMessage.Rows[0]["modify_date"].ToString().Trim());
            // A blank last_modi_name leaves the modifier box empty.
            if (dtOrderMessage.Rows[0]["last_modi_name"].ToString().Trim() != "")
            {
                this.txtModiOper.Text = dtOrderMessage.Rows[0]["last_modi_name"].ToString().Trim();
            }
            else
            {
                this.txtModiOper.Text = "";
            }

            txtProductArea.Text = dtOrderMessage.Rows[0]["product_area"].ToString().Trim();
            txtPackageRatio.Text = dtOrderMessage.Rows[0]["package_ratio"].ToString().Trim();
            // The main supplier fills the visible picker. hidSupNo below gets the same number in a
            // separate control.
            this.txtSupNo.objNo.Text = dtOrderMessage.Rows[0]["main_supcust"].ToString().Trim();
            this.txtSupNo.objName.Text = dtOrderMessage.Rows[0]["supcust_name"].ToString().Trim();
            // Purchase and sale tax go through FormatRate, the same formatter used for the margin
            // and the supplier rate.
            txtPurchaseTax.Text = PubClass.FormatRate(dtOrderMessage.Rows[0]["purchase_tax"].ToString());
            txtSaleTax.Text = PubClass.FormatRate(dtOrderMessage.Rows[0]["sale_tax"].ToString());

            // hidSupNo keeps the main supplier number apart from the picker's objNo text.
            hidSupNo.Text = dtOrderMessage.Rows[0]["main_supcust"].ToString().Trim();
            

            string item_no;
            // The trimmed parameter, not txtItemNo, is used as the key for the branch price
            // lookup.
            item_no = strItemNO.ToString().Trim();

            // operation is a page field, read from the query string each time this runs.
            operation = Request.QueryString["operation"];
            // Branch prices apply only when the page was opened with operation=ItemQuery and the
            // logged-in branch is not "0000".
            if (operation != null &&
                operation == "ItemQuery" &&
                GVar.LoginBranchNo.Trim() != "0000")
            {
                // A new PCBranchPriceBll is created per call. Its Select is keyed by branch number
                // and item number.
                EVMETOR.ISHOP4.BLL.PCBranchPriceBll objPcBranchPriceBll = new EVMETOR.ISHOP4.BLL.PCBranchPriceBll();
                System.Data.DataTable dtBranch = objPcBranchPriceBll.Select(GVar.LoginBranchNo.Trim(), item_no.Trim());

                // When a branch row exists, its prices and sale_flag overwrite the item row in
                // memory. All later displays, the margin and the sale flag list then show branch
                // values. With no branch row, the head-office values stay.
                if (dtBranch != null && dtBranch.Rows.Count > 0)
                {
                    dtOrderMessage.Rows[0]["price"] = dtBranch.Rows[0]["price"];
                    dtOrderMessage.Rows[0]["sale_price"] = dtBranch.Rows[0]["sale_price"];
                    dtOrderMessage.Rows[0]["base_price"] = dtBranch.Rows[0]["base_price"];
                    dtOrderMessage.Rows[0]["base_price1"] = dtBranch.Rows[0]["base_price1"];
                    dtOrderMessage.Rows[0]["base_price2"] = dtBranch.Rows[0]["base_price2"];
                    dtOrderMessage.Rows[0]["base_price3"] = dtBranch.Rows[0]["base_price3"];
                    dtOrderMessage.Rows[0]["base_price4"] = dtBranch.Rows[0]["base_price4"];
                    dtOrderMessage.Rows[0]["base_price5"] = dtBranch.Rows[0]["base_price5"];
                    dtOrderMessage.Rows[0]["base_price6"] = dtBranch.Rows[0]["base_price6"];
                    dtOrderMessage.Rows[0]["base_price7"] = dtBranch.Rows[0]["base_price7"];
                    dtOrderMessage.Rows[0]["base_price8"] = dtBranch.Rows[0]["base_price8"];
                    dtOrderMessage.Rows[0]["vip_price"] = dtBranch.Rows[0]["vip_price"];
                    dtOrderMessage.Rows[0]["vip_price2"] = dtBranch.Rows[0]["vip_price2"];
                    dtOrderMessage.Rows[0]["vip_price3"] = dtBranch.Rows[0]["vip_price3"];
                    dtOrderMessage.Rows[0]["vip_price4"] = dtBranch.Rows[0]["vip_price4"];
                    dtOrderMessage.Rows[0]["vip_price5"] = dtBranch.Rows[0]["vip_price5"];
                    dtOrderMessage.Rows[0]["scheme_price"] = dtBranch.Rows[0]["scheme_price"];
                    // sale_flag is copied along with the prices, so ddlSaleFlag later reflects the
                    // branch setting.
                    dtOrderMessage.Rows[0]["sale_flag"] = dtBranch.Rows[0]["sale_flag"];
                }
            }


            //计算毛利率
            if (SIString.TryDec(dtOrderMessage.Rows[0]["sale_price"]) > 0)
            {
                // Margin is (sale_price - price) / sale_price, cut to four decimals before
                // formatting. For example, sale 10.00 and price 8.00 give 0.2000. This runs after
                // the branch override above, so it uses the prices shown. A sale
                // price of zero or less shows 0.00 and avoids division by zero.
                txtMlRate.Text = PubClass.FormatRate(((
SIString.TryDec(dtOrderMessage.Rows[0]["sale_price"]) - SIString.TryDec(dtOrderMessage.Rows[0]["price"]))
                    / SIString.TryDec(dtOrderMessage.Rows[0]["sale_price"])).ToString("0.0000"));
            }
            else
            {
                // When sale_price is zero, negative or not a number, the margin shows as zero and
                // no division happens.
                txtMlRate.Text = PubClass.FormatRate("0.00");
            }

            // Position 0 of GVar.PriceRight controls both the purchase price and the margin.
            // Without it the margin box turns into a password box.
            if (!GVar.PriceRight.Substring(0, 1).Equals("1"))
            {
                this.txtMlRate.TextMode = TextBoxMode.Password;
                // A password-mode TextBox does not render its Text property. The value is
                // therefore written as an HTML value attribute, which the browser displays masked.
                this.txtMlRate.Attributes.Add("value", this.txtMlRate.Text);
            }

            //售价权限
            if (GVar.PriceRight.Substring(0, 1).Equals("1"))
            {
                // The purchase price appears in clear only when PriceRight position 0 is "1".
                this.txtPrice.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["price"].ToString().Trim());
            }
            else
            {
                this.txtPrice.TextMode = TextBoxMode.Password;
                this.txtPrice.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["price"].ToString().Trim()));
            }
            // Position 2 controls the sale price. The minimum sale price further down reuses the
            // same position.
            if (GVar.PriceRight.Substring(2, 1).Equals("1"))
            {
                this.txtSalePrice.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["sale_price"].ToString().Trim());
            }
            else
            {
                // The same masking applies to every price group: switch to password mode and put
                // the formatted price in the value attribute.
                this.txtSalePrice.TextMode = TextBoxMode.Password;
                this.txtSalePrice.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["sale_price"].ToString().Trim()));
            }


            // Position 3 of PriceRight covers base_price and base_price1 through base_price8
            // together.
            if (GVar.PriceRight.Substring(3, 1).Equals("1"))
            {
                this.txtBasePrice.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price"].ToString().Trim());
                this.txtBasePrice1.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price1"].ToString().Trim());
                this.txtBasePrice2.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price2"].ToString().Trim());
                this.txtBasePrice3.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price3"].ToString().Trim());
                this.txtBasePrice4.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price4"].ToString().Trim());
                this.txtBasePrice5.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price5"].ToString().Trim());
                this.txtBasePrice6.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price6"].ToString().Trim());
                this.txtBasePrice7.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price7"].ToString().Trim());
                this.txtBasePrice8.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price8"].ToString().Trim());
            }
            else
            {
                this.txtBasePrice.TextMode = TextBoxMode.Password;
                this.txtBasePrice.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price"].ToString().Trim()));
                this.txtBasePrice1.TextMode = TextBoxMode.Password;
                this.txtBasePrice1.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price1"].ToString().Trim()));
                this.txtBasePrice2.TextMode = TextBoxMode.Password;
                this.txtBasePrice2.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price2"].ToString().Trim()));
                this.txtBasePrice3.TextMode = TextBoxMode.Password;
                this.txtBasePrice3.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price3"].ToString().Trim()));
                this.txtBasePrice4.TextMode = TextBoxMode.Password;
                this.txtBasePrice4.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price4"].ToString().Trim()));
                this.txtBasePrice5.TextMode = TextBoxMode.Password;
                this.txtBasePrice5.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price5"].ToString().Trim()));
                this.txtBasePrice6.TextMode = TextBoxMode.Password;
                this.txtBasePrice6.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price6"].ToString().Trim()));
                this.txtBasePrice7.TextMode = TextBoxMode.Password;
                this.txtBasePrice7.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price7"].ToString().Trim()));
                this.txtBasePrice8.TextMode = TextBoxMode.Password;
                this.txtBasePrice8.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["base_price8"].ToString().Trim()));
            }

            // Position 4 covers the five VIP prices together.
            if (GVar.PriceRight.Substring(4, 1).Equals("1"))
            {
                this.txtVipPrice.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price"].ToString());
                this.txtVipPrice2.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price2"].ToString());
                this.txtVipPrice3.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price3"].ToString());
                this.txtVipPrice4.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price4"].ToString());
                this.txtVipPrice5.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price5"].ToString());
            }
            else
            {
                this.txtVipPrice.TextMode = TextBoxMode.Password;
                this.txtVipPrice.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price"].ToString().Trim()));
                this.txtVipPrice2.TextMode = TextBoxMode.Password;
                this.txtVipPrice2.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price2"].ToString().Trim()));
                this.txtVipPrice3.TextMode = TextBoxMode.Password;
                this.txtVipPrice3.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price3"].ToString().Trim()));
                this.txtVipPrice4.TextMode = TextBoxMode.Password;
                this.txtVipPrice4.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price4"].ToString().Trim()));
                this.txtVipPrice5.TextMode = TextBoxMode.Password;
                this.txtVipPrice5.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["vip_price5"].ToString().Trim()));
            }

            // Position 5 covers the scheme price. Position 1 is not read anywhere in this method.
            if (GVar.PriceRight.Substring(5, 1).Equals("1"))
            {
                this.txtSchemePrice.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["scheme_price"].ToString());
            }
            else
            {
                this.txtSchemePrice.TextMode = TextBoxMode.Password;
                this.txtSchemePrice.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["scheme_price"].ToString().Trim()));
            }

            // The minimum sale price shares position 2 with the sale price, so the two are shown
            // or masked together.
            if (GVar.PriceRight.Substring(2, 1).Equals("1"))
            {
                this.txtSaleMinPrice.Text = PubClass.FormatPrice(dtOrderMessage.Rows[0]["sale_min_price"].ToString());
            }
            else
            {
                this.txtSaleMinPrice.TextMode = TextBoxMode.Password;
                this.txtSaleMinPrice.Attributes.Add("value", PubClass.FormatPrice(dtOrderMessage.Rows[0]["sale_min_price"].ToString().Trim()));
            }

            // Each flag column is compared as trimmed text with "1". Any other value, including
            // empty or DBNull, leaves the box unchecked.
            if (dtOrderMessage.Rows[0]["branch_price"].ToString().Trim() == "1")
            {
                this.ckBranchPrice.Checked = true;
            }
            else
            {
                this.ckBranchPrice.Checked = false;
            }

            if (dtOrderMessage.Rows[0]["change_price"].ToString().Trim() == "1")
            {
                this.ckChangePrice.Checked = true;
            }
            else
            {
                this.ckChangePrice.Checked = false;
            }
            //拆分允许
            if (dtOrderMessage.Rows[0]["base_sn_flag"].ToString().Trim() == "1")
            {
                this.ckBaseSnFlag.Checked = true;
            }
            else
            {
                this.ckBaseSnFlag.Checked = false;
            }

            if (dtOrderMessage.Rows[0]["try_flag"].ToString().Trim() == "1")
            {
                this.ckTryflag.Checked = true;
            }
            else
            {
                this.ckTryflag.Checked = false;
            }

            // These SelectedValue assignments sit outside the try block. The stored values must
            // match existing list item values.
            ddlMeasureFlag.SelectedValue = dtOrderMessage.Rows[0]["measure_flag"].ToString().Trim();
            ddlSaleFlag.SelectedValue = dtOrderMessage.Rows[0]["sale_flag"].ToString().Trim();
            // Stock type "B" was forced earlier for type "P". The next line replaces it with the
            // stored stock_type, so the list shows that value while staying locked.
            if (ddlItemType.SelectedValue.Trim() == "P")
            {
                ddlListStockType.Enabled = false;
            }
            ddlListStockType.SelectedValue = dtOrderMessage.Rows[0]["stock_type"].ToString().Trim();
            // en_gift drives the present-price checkbox.
            if (dtOrderMessage.Rows[0]["en_gift"].ToString().Trim() == "1")
            {
                this.ckPresentPrice.Checked = true;
            }
            else
            {
                this.ckPresentPrice.Checked = false;
            }

            this.txtItemSupcust.Text = dtOrderMessage.Rows[0]["item_supcust"].ToString().Trim();
            this.txtItemRemark.Text = dtOrderMessage.Rows[0]["memo"].ToString().Trim();
            this.txtValidDays.Text = PubClass.FormatNum(dtOrderMessage.Rows[0]["valid_days"].ToString().Trim());
            // This overwrites the Checked state set by the item type and supplier mode. It leaves
            // their Enabled state unchanged, so a locked box can show the stored value.
            if (dtOrderMessage.Rows[0]["item_stock"].ToString().Trim() == "1")
            {
                this.ckStock.Checked = true;
            }
            else
            {
                this.ckStock.Checked = false;
            }

            if (dtOrderMessage.Rows[0]["en_dis"].ToString().Trim() == "1")
            {
                this.ckDiscount.Checked = true;
            }
            else
            {
                this.ckDiscount.Checked = false;
            }

            if (dtOrderMessage.Rows[0]["is_focus"].ToString().Trim() == "1")
            {
                this.ckFocus.Checked = true;
            }
            else
            {
                this.ckFocus.Checked = false;
            }

            if (dtOrderMessage.Rows[0]["is_high"].ToString().Trim() == "1")
            {
                this.ckHigh.Checked = true;
            }
            else
            {
                this.ckHigh.Checked = false;
            }
            // promote_flag is read only if the result has that column, and it uses "Y" rather than
            // "1". Without the column, the checkbox keeps its earlier state.
            if (dtOrderMessage.Columns.Contains("promote_flag"))
            {
                if (dtOrderMessage.Rows[0]["promote_flag"].ToString().Trim() == "Y")
                {
                    this.ckPromotionFlag.Checked = true;
                }
                else
                {
                    this.ckPromotionFlag.Checked = false;
                }
            }
            // is_milk is cast straight to bool, so the column must hold a non-null boolean.
            ckIsMilk.Checked = (bool)dtOrderMessage.Rows[0]["is_milk"];

            var stageNo = dtOrderMessage.Rows[0]["milkstage_no"].ToString();
            // A blank milk stage leaves the dropdown on its current selection.
            if (!string.IsNullOrWhiteSpace(stageNo))
            {
                ddMilkStage.SelectedValue = stageNo;
            }
            // The stage list can be edited only for milk items.
            ddMilkStage.Enabled = (bool)dtOrderMessage.Rows[0]["is_milk"];

            // vip_acc_flag drives the point checkbox, using the same "1" rule as the other flags.
            if (dtOrderMessage.Rows[0]["vip_acc_flag"].ToString().Trim() == "1")
            {
                this.ckPoint.Checked = true;
            }
            else
            {
                this.ckPoint.Checked = false;
            }

            if (dtOrderMessage.Rows[0]["item_day_clear"].ToString().Trim() == "1")
            {
                this.ckDayClear.Checked = true;
            }
            else
            {
                this.ckDayClear.Checked = false;
            }

            // dpfm_type is selected directly, so it must match a list value like the other
            // dropdowns.
            ddlListDpfmType.SelectedValue = dtOrderMessage.Rows[0]["dpfm_type"].ToString().Trim();

            // return_rate uses the same rate formatting as the other percentages.
            txtRate.Text = PubClass.FormatRate(dtOrderMessage.Rows[0]["return_rate"].ToString());

            // item_picture is passed as text to the upload control, which shows the stored image.
            upLoadImg.SetImage(dtOrderMessage.Rows[0]["item_picture"].ToString());

            txtUnitNo.Text = dtOrderMessage.Rows[0]["unit_no"].ToString().Trim();

            #region 商品属性代码
            // Attribute codes 1 to 9 are read as trimmed text. Codes 1–6 are looked up by code id,
            // and codes 7–9 by code name.
            string Proname1 = dtOrderMessage.Rows[0]["pro_code1"].ToString().Trim();
            string Proname2 = dtOrderMessage.Rows[0]["pro_code2"].ToString().Trim();
            string Proname3 = dtOrderMessage.Rows[0]["pro_code3"].ToString().Trim();
            string Proname4 = dtOrderMessage.Rows[0]["pro_code4"].ToString().Trim();
            string Proname5 = dtOrderMessage.Rows[0]["pro_code5"].ToString().Trim();
            string Proname6 = dtOrderMessage.Rows[0]["pro_code6"].ToString().Trim();
            string Proname7 = dtOrderMessage.Rows[0]["pro_code7"].ToString().Trim();
            string Proname8 = dtOrderMessage.Rows[0]["pro_code8"].ToString().Trim();
            string Proname9 = dtOrderMessage.Rows[0]["pro_code9"].ToString().Trim();

            // For attributes 1–6, the base code table type is "S" followed by the slot number. If
            // the lookup finds nothing, only the code is shown, with no name.
            if (!string.IsNullOrEmpty(Proname1))
            {
                // A blank code skips the lookup, and the picker keeps its current text.
                System.Data.DataTable Proame1Dt = _objBaseCodeBll.SelectByTypeNoAndCodeId("S1", Proname1);
                if (Proame1Dt.Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(Proname1))
                    {
                        this.txtProCode1.objNo.Text = Proname1;
                        this.txtProCode1.objName.Text = Proame1Dt.Rows[0]["code_name"].ToString().Trim();
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Proname1))
                    {
                        this.txtProCode1.objNo.Text = Proname1;
                    }
                }
            }
            if (!string.IsNullOrEmpty(Proname2))
            {
                System.Data.DataTable Proame2Dt = _objBaseCodeBll.SelectByTypeNoAndCodeId("S2", Proname2);
                if (Proame2Dt.Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(Proname2))
                    {
                        this.txtProCode2.objNo.Text = Proname2;
                        this.txtProCode2.objName.Text = Proame2Dt.Rows[0]["code_name"].ToString().Trim();
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Proname2))
                    {
                        this.txtProCode2.objNo.Text = Proname2;
                    }
                }
            }
            if (!string.IsNullOrEmpty(Proname3))
            {
                System.Data.DataTable Proame3Dt = _objBaseCodeBll.SelectByTypeNoAndCodeId("S3", Proname3);
                if (Proame3Dt.Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(Proname3))
                    {
                        this.txtProCode3.objNo.Text = Proname3;
                        this.txtProCode3.objName.Text = Proame3Dt.Rows[0]["code_name"].ToString().Trim();
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Proname3))
                    {
                        this.txtProCode3.objNo.Text = Proname3;
                    }
                }
            }
            if (!string.IsNullOrEmpty(Proname4))
            {
                System.Data.DataTable Proame4Dt = _objBaseCodeBll.SelectByTypeNoAndCodeId("S4", Proname4);
                if (Proame4Dt.Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(Proname4))
                    {
                        this.txtProCode4.objNo.Text = Proname4;
                        this.txtProCode4.objName.Text = Proame4Dt.Rows[0]["code_name"].ToString().Trim();
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Proname4))
                    {
                        this.txtProCode4.objNo.Text = Proname4;
                    }
                }
            }
            if (!string.IsNullOrEmpty(Proname5))
            {
                System.Data.DataTable Proame5Dt = _objBaseCodeBll.SelectByTypeNoAndCodeId("S5", Proname5);
                if (Proame5Dt.Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(Proname5))
                    {
                        this.txtProCode5.objNo.Text = Proname5;
                        this.txtProCode5.objName.Text = Proame5Dt.Rows[0]["code_name"].ToString().Trim();
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Proname5))
                    {
                        this.txtProCode5.objNo.Text = Proname5;
                    }
                }
            }
            if (!string.IsNullOrEmpty(Proname6))
            {
                System.Data.DataTable Proame6Dt = _objBaseCodeBll.SelectByTypeNoAndCodeId("S6", Proname6);
                if (Proame6Dt.Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(Proname6))
                    {
                        this.txtProCode6.objNo.Text = Proname6;
                        this.txtProCode6.objName.Text = Proame6Dt.Rows[0]["code_name"].ToString().Trim();
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Proname6))
                    {
                        this.txtProCode6.objNo.Text = Proname6;
                    }
                }
            }

            // The plain boxes for attributes 7–9 are cleared first, so text from an earlier load
            // does not survive when the new value resolves or is blank.
            this.txtProCode7.Text = String.Empty;
            this.txtProCode8.Text = String.Empty;
            this.txtProCode9.Text = String.Empty;
            if (!string.IsNullOrEmpty(Proname7))
            {

                // For attributes 7–9 the stored text is treated as a name. A match fills the
                // separate ucProCode picker with the code id and name.
                DataTable dtpropName7 = _objBaseCodeBll.SelectByTypeNoAndCodeName("S7", Proname7);
                if (dtpropName7.Rows.Count > 0)
                {
                    this.ucProCode7.objNo.Text = dtpropName7.Rows[0]["code_id"].ToString().Trim();
                    this.ucProCode7.objName.Text = dtpropName7.Rows[0]["code_name"].ToString().Trim();
                }
                else
                {
                    // An unmatched name goes into the plain text box as it is, and the picker is
                    // left untouched.
                    this.txtProCode7.Text = Proname7;
                }
            }
            // Attribute 8 works the same way as 7, using base code type "S8".
            if (!string.IsNullOrEmpty(Proname8))
            {
                DataTable dtpropName8 = _objBaseCodeBll.SelectByTypeNoAndCodeName("S8", Proname8);
                if (dtpropName8.Rows.Count > 0)
                {
                    this.ucProCode8.objNo.Text = dtpropName8.Rows[0]["code_id"].ToString().Trim();
                    this.ucProCode8.objName.Text = dtpropName8.Rows[0]["code_name"].ToString().Trim();
                }
                else
                {
                    this.txtProCode8.Text = Proname8;
                }
            }
            // Attribute 9 works the same way, using type "S9".
            if (!string.IsNullOrEmpty(Proname9))
            {
                DataTable dtpropName9 = _objBaseCodeBll.SelectByTypeNoAndCodeName("S9", Proname9);
                if (dtpropName9.Rows.Count > 0)
                {
                    this.ucProCode9.objNo.Text = dtpropName9.Rows[0]["code_id"].ToString().Trim();
                    this.ucProCode9.objName.Text = dtpropName9.Rows[0]["code_name"].ToString().Trim();
                }
                else
                {
                    this.txtProCode9.Text = Proname9;
                }
            }
            #endregion
            //填充供应商列表
            BindSupList(this.txtItemNo.Text.Trim());
            // After binding, the grid's DtSource is kept in dtSupStar. The same is done for the
            // branch list in dtCustomerStar.
            dtSupStar = gvSupList.DtSource;

            //填充分店列表
            BindCustomerList(this.txtItemNo.Text.Trim());
            // dtCustomerStar holds the branch grid source as it stood right after this load.
            dtCustomerStar = gvCustomerList.DtSource;
            //绑定条码列表
            BindBarcodeList(this.txtItemNo.Text.Trim());
            // The add checkbox is disabled whenever an existing item is loaded.
            cbxAdd.Enabled = false;

            // SIString.TryStr defaults to "0", so a missing or null vip_mark_percentage leaves the
            // percentage box unchecked.
            if (SIString.TryStr(dtOrderMessage.Rows[0]["vip_mark_percentage"], "0") == "1")
            {
                this.ckVipMarkPercentageCompute.Checked = true;
            }
            else
            {
                this.ckVipMarkPercentageCompute.Checked = false;
            }
        }
    }
}
