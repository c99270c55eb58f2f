/*
 * Backs the product settings page. It reads a fixed set of system setting keys through one
 * SettingConverter into radio buttons, check boxes, drop-downs and text boxes, and writes them
 * back on save. Show fills the page on the first request, after SaveCheck attaches client-side
 * checks, and again after SetDefault has stored the default values. Save reads every control,
 * stages each value with SetSystemValue, writes an operation log entry for many of them, then
 * persists everything with one SaveSystemValues call. The auto-numbering rules for item numbers
 * and own codes are packed into slash-separated strings that Save builds and Show splits, so both
 * sides must keep the same field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;

using System.Collections;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Bas_ItemSetting : BasePage
{
    /// <summary>
    /// Supplies the initial state of the rdoItemDieOutWithJoinGroup radio pair in Show. Save writes
    /// that pair's value under join_h_item_dieout through _settingConverter, not through this
    /// service.
    /// </summary>
    private IItemSettingService _itemSettingService = new ItemSettingService();
    /// <summary>
    /// SaveCheck and Show run only on the first request, so a postback keeps what the user has
    /// typed instead of reloading the stored settings. The div-resize script is registered on every
    /// request, postbacks included.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack) { SaveCheck(); Show(); }
        RegisterJs("SetDivHegith(2, '', 'divQuery',51);", this.Page);
    }

    /// <summary>
    /// Switching automatic item numbering on or off only enables or disables its inputs. Nothing is
    /// stored until Save runs.
    /// </summary>
    protected void rdoAutoItemNOY_CheckedChanged(object sender, EventArgs e)
    {
        ShowEnable();
    }
    protected void rdoAutoItemNON_CheckedChanged(object sender, EventArgs e)
    {
        ShowUnEnable();
    }
    /// <summary>
    /// Does the same for automatic own-code numbering, through ShowEnable1 and ShowUnEnable1.
    /// </summary>
    protected void rdoSubNoY_CheckedChanged(object sender, EventArgs e)
    {
        ShowEnable1();
    }
    protected void rdoSubNoN_CheckedChanged(object sender, EventArgs e)
    {
        ShowUnEnable1();
    }
    /// <summary>
    /// Value "1" shows the divbm1 prefix input and hides divbm2. Any other value does the opposite.
    /// Save picks the rule by SelectedIndex (1 for the cls form, 0 for the gd form), so it relies
    /// on the item with value "1" sitting at index 1.
    /// </summary>
    protected void ddlItemNoPreType_SelectedIndexChanged(object sender, EventArgs e)
    {
       
        if (ddlItemNoPreType.SelectedValue == "1")
        {
            divbm1.Visible = true;
            divbm2.Visible = false;
            txtPreNums1.Enabled = true;
            txtPreNums2.Enabled = false;
        }
        else
        {
            divbm2.Visible = true;
            divbm1.Visible = false;
            txtPreNums2.Enabled = true;
            txtPreNums1.Enabled = false;
        }
    }
    /// <summary>
    /// There are four modes, one panel each: "1" uses divSub1/txtPreNum1, "2" uses
    /// divSub3/txtPreNum3, "3" uses divSub4/txtPreNum4, and anything else uses divSub2/txtPreNum2.
    /// Only the selected mode's prefix box stays enabled.
    /// </summary>
    protected void ddlPris_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlPris.SelectedValue == "1")
        {
            divSub1.Visible = true;
            divSub2.Visible = false;
            txtPreNum1.Enabled = true;
            txtPreNum2.Enabled = false;
            divSub3.Visible = false;
            txtPreNum3.Enabled = false;
            divSub4.Visible = false;
            txtPreNum4.Enabled = false;
            txtSubNo.Enabled = true;
            txtSubNum.Enabled = true;

        }
        else if (ddlPris.SelectedValue == "2")
        {
            divSub1.Visible = false;
            divSub2.Visible = false;
            txtPreNum1.Enabled = false;
            txtPreNum2.Enabled = false;
            divSub3.Visible = true;
            txtPreNum3.Enabled = true;
            divSub4.Visible = false;
            txtPreNum4.Enabled = false;
            txtSubNo.Enabled = true;
            txtSubNum.Enabled = true;
        }
        else if (ddlPris.SelectedValue == "3")
        {
            // Mode "3" also disables the length and step boxes, because the itemno rule that Save
            // builds for index 3 stores only the txtPreNum4 number.
            txtSubNo.Enabled = false;
            txtSubNum.Enabled = false;
            divSub1.Visible = false;
            divSub2.Visible = false;
            txtPreNum1.Enabled = false;
            txtPreNum2.Enabled = false;
            divSub3.Visible = false;
            txtPreNum3.Enabled = false;
            divSub4.Visible = true;
            txtPreNum4.Enabled = true;            
        }
        else
        {
            divSub2.Visible = true;
            divSub1.Visible = false;
            txtPreNum2.Enabled = true;
            txtPreNum1.Enabled = false;
            divSub3.Visible = false;
            txtPreNum3.Enabled = false;
            divSub4.Visible = false;
            txtPreNum4.Enabled = false;
            txtSubNo.Enabled = true;
            txtSubNum.Enabled = true;
        }

    }
    
    //分类名称
    protected void rdoItemTypeZDY1Y_CheckedChanged(object sender, EventArgs e)
    {
        // Enabling a custom attribute only unlocks its name box. CheckProCode rejects the save
        // later if that name is left blank or duplicates another box.
        txtTypeName1.Enabled = true;
    }
    protected void rdoItemTypeZDY1N_CheckedChanged(object sender, EventArgs e)
    {
        // Clearing the text matters. CheckProCode compares each enabled name against the text of
        // all eight other boxes, switched off or not, so a stale name would still count as a
        // duplicate.
        txtTypeName1.Enabled = false;
        txtTypeName1.Text = "";
    }
    protected void rdoItemTypeZDY2Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName2.Enabled = true;
    }
    protected void rdoItemTypeZDY2N_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName2.Enabled = false;
        txtTypeName2.Text = "";
    }
    protected void rdoItemTypeZDY3Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName3.Enabled = true;
    }
    protected void rdoItemTypeZDY3N_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName3.Enabled = false;
        txtTypeName3.Text = "";
    }
    protected void rdoItemTypeZDY4Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName4.Enabled = true;
    }
    protected void rdoItemTypeZDY4N_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName4.Enabled = false;
        txtTypeName4.Text = "";
    }
    protected void rdoItemTypeZDY5Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName5.Enabled = true;
    }
    protected void rdoItemTypeZDY5N_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName5.Enabled = false;
        txtTypeName5.Text = "";
    }
    protected void rdoItemTypeZDY6Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName6.Enabled = true;
    }
    protected void rdoItemTypeZDY6N_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName6.Enabled = false;
        txtTypeName6.Text = "";
    }
    /// <summary>
    /// Attributes 7 to 9 also have a check box, saved as auto_pro_code7 to auto_pro_code9. It is
    /// usable only while its attribute is switched on.
    /// </summary>
    protected void rdoItemTypeZDY7Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName7.Enabled = true;
        chkItemTypeZDY7.Enabled = true;
    }
    protected void rdoItemTypeZDY7N_CheckedChanged(object sender, EventArgs e)
    {
        // Switching off also unchecks the box, so Save writes "0" for the matching auto_pro_code
        // key.
        txtTypeName7.Enabled = false;
        txtTypeName7.Text = "";
        chkItemTypeZDY7.Enabled = false;
        chkItemTypeZDY7.Checked = false;
    }
    protected void rdoItemTypeZDY8Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName8.Enabled = true;
        chkItemTypeZDY8.Enabled = true;
    }
    protected void rdoItemTypeZDY8N_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName8.Enabled = false;
        txtTypeName8.Text = "";
        chkItemTypeZDY8.Enabled = false;
        chkItemTypeZDY8.Checked = false;
    }
    protected void rdoItemTypeZDY9Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName9.Enabled = true;
        chkItemTypeZDY9.Enabled = true;
    }
    protected void rdoItemTypeZDY9N_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName9.Enabled = false;
        txtTypeName9.Text = "";
        chkItemTypeZDY9.Enabled = false;
        chkItemTypeZDY9.Checked = false;
    }


    /// <summary>
    /// Save and SetDefault catch their own exceptions and report them through Alert, so these click
    /// handlers add no handling.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        Save();
    }
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }

    /// <summary>
    /// An empty selection is ignored and leaves the check boxes as they are. Otherwise
    /// SetVipPriceNum enables that many member-price check boxes and disables and unchecks the
    /// rest.
    /// </summary>
    protected void ddlVipPriceNumSelected_Changed(object sender, EventArgs e)
    {
        string selectedVal = ddlVipPriceNum.SelectedValue.Trim();
        if (selectedVal != "")
        {
            SetVipPriceNum(selectedVal);
        }
        
    }

    /// <summary>
    /// Same as the member-price handler, applied to the eight wholesale-price check boxes through
    /// SetWsPriceNum.
    /// </summary>
    protected void ddlWsPriceNumSelected_Changed(object sender, EventArgs e)
    {
        string selectedVal = ddlWsPriceNum.SelectedValue.Trim();
        if (selectedVal != "")
        {
            SetWsPriceNum(selectedVal);
        }        
    }

    /// <summary>
    /// Built with SysList, the keys this page reads and writes. A static field is initialized
    /// before any instance field initializer runs, so SysList is already filled here.
    /// </summary>
    private SettingConverter _settingConverter = new SettingConverter(SysList);

    /// <summary>
    /// Keys here are upper case, while the calls below pass lower-case or mixed-case names. How the
    /// two are matched is decided inside SettingConverter.
    /// </summary>
    private static List<string> SysList = new List<string>
        {
            "BD_REPEAT_ITEMNAME",
            "BI_SUP_REPEAT_SET",
            "BI_STOCK_SUP_SET",
            "BI_CUST_REPEAT_SET",
            "BI_CODE_REPEATABILI",
            "BI_SUB_HAVE_SET",
            "ZJM_UPDATE",
            "ITEM_ZERO_CAN_CHANGE_STOCK",
            "BI_INPRC_SALEPRC",
            "VERIFY_PLU",
            "PLACE_MAINTENANCE",
            "WARN_ZERO_APPITEM",
            "GYS_INPRICE_BYGOODS",
            "ITEMNO_PRECISE_LEN",
            "ITEM_BATCH_SAFE_LEN",
            "ITEM_BATCH_SAFE_LEN_NUM",
            "ITEM_SALE_PRICE_CHECK",
            "ITEM_SALE_PRICE_TIMES",
            "JOIN_H_ITEM_DIEOUT",
            "BI_CHANGE_PRICE",
            "CHANG_PRICE_HQ",
            "PXMEMO",
            "VIP_PRICE_NUM",
            "WS_PRICE_NUM",
            "BD_PX_USESTRING",
            "ITEM_CLS_END",
            "ITEM_CLS_LEVEL",
            "ITEM_PRO_CODE1",
            "ITEM_PRO_CODE2",
            "ITEM_PRO_CODE3",
            "ITEM_PRO_CODE4",
            "ITEM_PRO_CODE5",
            "ITEM_PRO_CODE6",
            "ITEM_PRO_CODE7",
            "ITEM_PRO_CODE8",
            "ITEM_PRO_CODE9",
            "AUTO_PRO_CODE7",
            "AUTO_PRO_CODE8",
            "AUTO_PRO_CODE9",
            "BI_AUTO_ITEMNO_SET",
            "BI_AUTO_SUBNO_SET"
        };

    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {
        // Values are only staged with SetSystemValue until SaveSystemValues near the end. Any
        // validation failure below returns before that call and before PubClass.UpdateSql, but the
        // GetOperLog calls made up to that point have already run.
        try
        {
            // These five values are shared by every GetOperLog call below. Only function_code and
            // oper_memo change from one setting to the next.
            string role_code = "商品设置";
            string function_code = "";
            string oper_type = "U";
            string oper_memo = "";
            string table_name = "t_rm_vip_reference";

            //商品名称
            if (rdoItemNameN.Checked)
            {
                // Each flag below follows the same pattern: the checked radio of the pair decides
                // "0" or "1", and when neither radio is checked nothing is written for that key.
                _settingConverter.SetSystemValue("bd_repeat_itemname", "0");
            }
            else if (rdoItemNameY.Checked)
            {
                _settingConverter.SetSystemValue("bd_repeat_itemname", "1");
            }
            function_code = "设置 -- 商品名称不能重复";
            // The memo is tested on the N radio only: "不启用" when it is checked, "启用" in every
            // other case.
            oper_memo = rdoItemNameN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "bd_repeat_itemname");

            //供应商名称不能重复
            if (rdoSupplierNameN.Checked)
            {
                _settingConverter.SetSystemValue("bi_sup_repeat_set", "0");
            }
            else if (rdoSupplierNameY.Checked)
            {
                _settingConverter.SetSystemValue("bi_sup_repeat_set", "1");
            }
            function_code = "设置 -- 供应商名称不能重复";            
            oper_memo = rdoSupplierNameN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "bi_sup_repeat_set");

            //供应商不允许转换 
            if (rdoStockSupplierN.Checked)
            {
                _settingConverter.SetSystemValue("bi_stock_sup_set", "0");
            }
            else if (rdoStockSupplierY.Checked)
            {
                _settingConverter.SetSystemValue("bi_stock_sup_set", "1");
            }
            function_code = "设置 -- 不允许转换不同经营方式的供应商";            
            oper_memo = rdoStockSupplierN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "bi_stock_sup_set");

            //客户名称不能重复
            if (rdoCustNameN.Checked)
            {
                _settingConverter.SetSystemValue("bi_cust_repeat_set", "0");
            }
            else if (rdoCustNameY.Checked)
            {
                _settingConverter.SetSystemValue("bi_cust_repeat_set", "1");
            }
            function_code = "设置 -- 客户名称不能重复";            
            oper_memo = rdoCustNameN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "bi_cust_repeat_set");

            //自编码允许重复
            if (rdoOneOwnCodingN.Checked)
            {
                _settingConverter.SetSystemValue("bi_code_repeatabili", "0");
            }
            else if (rdoOneOwnCodingY.Checked)
            {
                _settingConverter.SetSystemValue("bi_code_repeatabili", "1");
            }
            function_code = "设置 -- 商品自编码允许重复";            
            oper_memo = rdoOneOwnCodingN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "bi_code_repeatabili");

            //自编码允许为空
            if (rdoItemsubNoN.Checked)
            {
                _settingConverter.SetSystemValue("bi_sub_have_set", "0");
            }
            else if (rdoItemsubNoY.Checked)
            {
                _settingConverter.SetSystemValue("bi_sub_have_set", "1");
            }
            function_code = "设置 -- 自编码允许为空";
            oper_memo = rdoItemsubNoN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "bi_sub_have_set");

            //助记码是否随商品名称自动更新
            if (rdoZJMUpdateN.Checked)
            {
                _settingConverter.SetSystemValue("zjm_update", "0");
            }
            else if (rdoZJMUpdateY.Checked)
            {
                _settingConverter.SetSystemValue("zjm_update", "1");
            }
            function_code = "设置 -- 助记码是否随商品名称自动更新";
            oper_memo = rdoZJMUpdateN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "zjm_update");

            //只允许零库存商品变更是否管理库存属性
            if (rdoItemZeroCanChangeStockN.Checked)
            {
                _settingConverter.SetSystemValue("item_zero_can_change_stock", "0");
            }
            else if (rdoItemZeroCanChangeStockY.Checked)
            {
                _settingConverter.SetSystemValue("item_zero_can_change_stock", "1");
            }
            function_code = "设置 -- 只允许零库存商品变更是否管理库存属性";
            oper_memo = rdoItemZeroCanChangeStockN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_zero_can_change_stock");

            //当前零售价必须大于或等于进价
            if (rdoSalePriceN.Checked)
            {
                _settingConverter.SetSystemValue("bi_inprc_saleprc", "0");
            }
            else if (rdoSalePriceY.Checked)
            {
                _settingConverter.SetSystemValue("bi_inprc_saleprc", "1");
            }
            function_code = "设置 -- 当前零售价必须大于或等于进价";            
            oper_memo = rdoSalePriceN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "bi_inprc_saleprc");

            //校验商品的PLU编码
            if (rdoItmePluN.Checked)
            {
                _settingConverter.SetSystemValue("verify_plu", "0");
            }
            else if (rdoItmePluY.Checked)
            {
                _settingConverter.SetSystemValue("verify_plu", "1");
            }
            function_code = "设置 -- 校验商品的PLU编码";            
            oper_memo = rdoItmePluN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "verify_plu");

            //商品存量指标管理方式
            if (rdoStoeDisN.Checked)
            {
                _settingConverter.SetSystemValue("place_maintenance", "0");
            }
            else if (rdoStoeDisY.Checked)
            {
                _settingConverter.SetSystemValue("place_maintenance", "1");
            }
            function_code = "设置 -- 商品存量指标管理方式";            
            oper_memo = rdoStoeDisN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "place_maintenance");

            //新品审核后商品为零对商品批发价进行提示
            if (rdoWarnAppItemZeroN.Checked)
            {
                _settingConverter.SetSystemValue("warn_zero_appitem", "0");
            }
            else if (rdoWarnAppItemZeroY.Checked)
            {
                _settingConverter.SetSystemValue("warn_zero_appitem", "1");
            }
            function_code = "设置 -- 新品审核后对于进价低于等于零的信息进行提示";            
            oper_memo = rdoWarnAppItemZeroN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "warn_zero_appitem");

            //新品审核加盟商进价采用商品档案进价
            if (rdoInPriceByGoodsN.Checked)
            {
                _settingConverter.SetSystemValue("gys_inprice_bygoods", "0");
            }
            else if (rdoInPriceByGoodsY.Checked)
            {
                _settingConverter.SetSystemValue("gys_inprice_bygoods", "1");
            }
            function_code = "设置 -- 新品审核加盟商进价采用商品档案进价";            
            oper_memo = rdoInPriceByGoodsN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "gys_inprice_bygoods");

            // Text that does not parse falls back to 13 through SIString.TryInt. The normalized
            // number, not the raw text, is both stored and logged; for example, "abc" stores and
            // logs "13".
            string precise_length = SIString.TryInt(txtItemNoPreciseLength.Text, 13).ToString();

            _settingConverter.SetSystemValue("itemno_precise_len", precise_length);
            function_code = "设置 -- 商品货号默认精确查询长度";            
            _settingConverter.GetOperLog(role_code, function_code, oper_type, precise_length, table_name, "itemno_precise_len");

            // 商品批量修改安全性
            if (rdoBatchSafeLengthN.Checked)
            {
                _settingConverter.SetSystemValue("item_batch_safe_len", "0");
            }
            else if (rdoBatchSafeLengthY.Checked)
            {
                _settingConverter.SetSystemValue("item_batch_safe_len", "1");
            }
            function_code = "设置 -- 商品批量修改安全性长度";            
            oper_memo = rdoBatchSafeLengthN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_batch_safe_len");

            if (rdoBatchSafeLengthY.Checked)
            {
                // The count is stored only while the safety check is on, and blank or unparsable
                // text stores 1000. With the check off an empty string is stored, which Show and
                // the N handler treat as an empty box.
                oper_memo = SIString.TryInt(txtBatchSafeLength.Text, 1000).ToString();
            }
            else
            {
                oper_memo = "";
            }
            _settingConverter.SetSystemValue("item_batch_safe_len_num", oper_memo);
            function_code = "设置 -- 商品批量修改安全性长度值";            
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_batch_safe_len_num");

            // 商品零售价校验
            if (rdoCheckItemSalePriceN.Checked)
            {
                _settingConverter.SetSystemValue("item_sale_price_check", "0");
            }
            else if (rdoCheckItemSalePriceY.Checked)
            {
                _settingConverter.SetSystemValue("item_sale_price_check", "1");
            }
            function_code = "设置 -- 商品零售价校验";            
            oper_memo = rdoCheckItemSalePriceN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_sale_price_check");

            if (rdoCheckItemSalePriceY.Checked)
            {
                // Same rule as the batch safety count, with a fallback of 100 for the multiple. An
                // empty string is stored while the check is off.
                oper_memo = SIString.TryInt(txtCheckItemSalePrice.Text, 100).ToString();
            }
            else
            {
                oper_memo = "";
            }
            _settingConverter.SetSystemValue("item_sale_price_times", oper_memo);
            function_code = "设置 -- 商品零售价校验倍数值";            
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_sale_price_times");

            // Stored straight from the Y radio, so "0" is stored whenever Y is not checked.
            _settingConverter.SetSystemValue("join_h_item_dieout", rdoItemDieOutWithJoinGroupY.Checked ? "1" : "0");
            function_code = "商品设置 -- 加盟总部及其下属自营店 商品是否默认为淘汰";
            oper_memo = rdoItemDieOutWithJoinGroupN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "join_h_item_dieout");

            // Always written as "1". Show maps "1" to rdoPrcChangeSheet, so after a save from this
            // page that option is the one shown.
            _settingConverter.SetSystemValue("bi_change_price", "1");
            string changePrice_hq = _settingConverter.GetSystemValue("chang_price_hq", "1");
            if (rdoAllPrcChangeN.Checked)
            {
                _settingConverter.SetSystemValue("chang_price_hq", "0");
            }
            else if (rdoAllPrcChangeY.Checked)
            {
                _settingConverter.SetSystemValue("chang_price_hq", "1");
            }
            function_code = "设置 -- 总部集中调价";            
            oper_memo = rdoAllPrcChangeN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "chang_price_hq");

            // The selected count is stored even when it is empty. Show selects it back into the
            // list only when it is not empty.
            string VipPriceNum = ddlVipPriceNum.SelectedValue.Trim();
            _settingConverter.SetSystemValue("vip_price_num", VipPriceNum);
            function_code = "设置 -- 系统启用会员价数量";
            oper_memo = VipPriceNum;
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "vip_price_num");

            string WsPriceNum = ddlWsPriceNum.SelectedValue.Trim();
            _settingConverter.SetSystemValue("ws_price_num", WsPriceNum);
            function_code = "设置 -- 系统启用批发价数量";
            oper_memo = WsPriceNum;
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "ws_price_num");

            //调价单必录备注
            if (rdoPXMemoN.Checked)
            {
                _settingConverter.SetSystemValue("PXMemo", "0");
            }
            else if (rdoPXMemoY.Checked)
            {
                _settingConverter.SetSystemValue("PXMemo", "1");
            }
            function_code = "设置 -- 系统启用调价单必须录入备注";            
            // Unlike the other flags, this log memo is the stored digit itself, tested on the Y
            // radio.
            oper_memo = rdoPXMemoY.Checked ? "1" : "0";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "PXMemo");

            // 调价单经营价更改项            
            StringBuilder buPx = new StringBuilder();
            // The append order defines a 17-character string with one "1" or "0" per check box.
            // Show reads the flags back by the same positions, so reordering here without changing
            // Show would move flags to other boxes. Show pads shorter stored strings with "0", so
            // a flag appended at the end reads as unchecked for older values.
            buPx.Append(ckInprice.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice.Checked == true ? "1" : "0");
            buPx.Append(ckOutPrice.Checked == true ? "1" : "0");
            buPx.Append(ckExchagePrice.Checked == true ? "1" : "0");
            buPx.Append(ckVipPrice.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice1.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice2.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice3.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice4.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice5.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice6.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice7.Checked == true ? "1" : "0");
            buPx.Append(ckWhPrice8.Checked == true ? "1" : "0");
            buPx.Append(ckVipPrice2.Checked == true ? "1" : "0");
            buPx.Append(ckVipPrice3.Checked == true ? "1" : "0");
            buPx.Append(ckVipPrice4.Checked == true ? "1" : "0");
            buPx.Append(ckVipPrice5.Checked == true ? "1" : "0");
            _settingConverter.SetSystemValue("bd_px_usestring", buPx.ToString());

            // 商品类别必须选择末级类别
            if (rdoItemTypeEndN.Checked)
            {
                _settingConverter.SetSystemValue("item_cls_end", "0");
            }
            else if (rdoItemTypeEndY.Checked)
            {
                _settingConverter.SetSystemValue("item_cls_end", "1");
            }
            function_code = "设置 -- 商品类别必须选择末级类别";            
            oper_memo = rdoItemTypeEndN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_cls_end");

            // Stores the drop-down's value. Show restores it by index as the level minus one: for
            // example "3" selects index 2. This relies on the values running 1, 2, 3… in list
            // order.
            string ItemClsLevel = ddlItemType.SelectedValue.Trim();
            _settingConverter.SetSystemValue("item_cls_level", ItemClsLevel);
            function_code = "设置 -- 商品分类";
            oper_memo = "设置商品分类为" + ItemClsLevel + "级类别";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_cls_level");

            // 自定义属性名称
            string pro_code1 = string.Empty;
            string pro_code2 = string.Empty;
            string pro_code3 = string.Empty;
            string pro_code4 = string.Empty;
            string pro_code5 = string.Empty;
            string pro_code6 = string.Empty;
            string pro_code7 = string.Empty;
            string pro_code8 = string.Empty;
            string pro_code9 = string.Empty;
            // The full list is passed so that CheckProCode can compare each name against the other
            // eight boxes.
            List<TextBox> textBoxes = new List<TextBox> { txtTypeName1, txtTypeName2, txtTypeName3, txtTypeName4, txtTypeName5, txtTypeName6, txtTypeName7, txtTypeName8, txtTypeName9 };
            // Attributes are checked in order 1 to 9 and the method stops at the first failure, so
            // only one alert shows. No item_pro_code key is staged unless all nine pass.
            if (!CheckProCode(rdoItemTypeZDY1Y, txtTypeName1, ref pro_code1, textBoxes))
            {
                return;
            }
            if (!CheckProCode(rdoItemTypeZDY2Y, txtTypeName2, ref pro_code2, textBoxes))
            {
                return;
            }
            if (!CheckProCode(rdoItemTypeZDY3Y, txtTypeName3, ref pro_code3, textBoxes))
            {
                return;
            }
            if (!CheckProCode(rdoItemTypeZDY4Y, txtTypeName4, ref pro_code4, textBoxes))
            {
                return;
            }
            if (!CheckProCode(rdoItemTypeZDY5Y, txtTypeName5, ref pro_code5, textBoxes))
            {
                return;
            }
            if (!CheckProCode(rdoItemTypeZDY6Y, txtTypeName6, ref pro_code6, textBoxes))
            {
                return;
            }
            if (!CheckProCode(rdoItemTypeZDY7Y, txtTypeName7, ref pro_code7, textBoxes))
            {
                return;
            }
            if (!CheckProCode(rdoItemTypeZDY8Y, txtTypeName8, ref pro_code8, textBoxes))
            {
                return;
            }
            if (!CheckProCode(rdoItemTypeZDY9Y, txtTypeName9, ref pro_code9, textBoxes))
            {
                return;
            }
            // Each value is "0" for a switched-off attribute, or "1/" followed by the trimmed
            // name, for example "1/Color". ShowProCode splits on "/" and shows the second part.
            _settingConverter.SetSystemValue("item_pro_code1", pro_code1);
            _settingConverter.SetSystemValue("item_pro_code2", pro_code2);
            _settingConverter.SetSystemValue("item_pro_code3", pro_code3);
            _settingConverter.SetSystemValue("item_pro_code4", pro_code4);
            _settingConverter.SetSystemValue("item_pro_code5", pro_code5);
            _settingConverter.SetSystemValue("item_pro_code6", pro_code6);
            _settingConverter.SetSystemValue("item_pro_code7", pro_code7);
            _settingConverter.SetSystemValue("item_pro_code8", pro_code8);
            _settingConverter.SetSystemValue("item_pro_code9", pro_code9);
            // The auto flags are saved whatever the radio state. The N handlers uncheck these
            // boxes, so a switched-off attribute 7, 8 or 9 normally saves "0".
            _settingConverter.SetSystemValue("auto_pro_code7", chkItemTypeZDY7.Checked ? "1" : "0");
            _settingConverter.SetSystemValue("auto_pro_code8", chkItemTypeZDY8.Checked ? "1" : "0");
            _settingConverter.SetSystemValue("auto_pro_code9", chkItemTypeZDY9.Checked ? "1" : "0");
            // These log entries are written only once all nine checks have passed. They use the
            // untrimmed box text.
            function_code = "设置 -- 属性1" + (string.IsNullOrEmpty(txtTypeName1.Text)?"":",值为："+txtTypeName1.Text);            
            oper_memo = rdoItemTypeZDY1N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code1");
            function_code = "设置 -- 属性2" + (string.IsNullOrEmpty(txtTypeName2.Text) ? "" : ",值为：" + txtTypeName2.Text); 
            oper_memo = rdoItemTypeZDY2N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code2");
            function_code = "设置 -- 属性3" + (string.IsNullOrEmpty(txtTypeName3.Text) ? "" : ",值为：" + txtTypeName3.Text);              
            oper_memo = rdoItemTypeZDY3N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code3");
            function_code = "设置 -- 属性4" + (string.IsNullOrEmpty(txtTypeName4.Text) ? "" : ",值为：" + txtTypeName4.Text);             
            oper_memo = rdoItemTypeZDY4N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code4");
            function_code = "设置 -- 属性5" + (string.IsNullOrEmpty(txtTypeName5.Text) ? "" : ",值为：" + txtTypeName5.Text);             
            oper_memo = rdoItemTypeZDY5N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code5");
            function_code = "设置 -- 属性6" + (string.IsNullOrEmpty(txtTypeName6.Text) ? "" : ",值为：" + txtTypeName6.Text);             
            oper_memo = rdoItemTypeZDY6N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code6");
            function_code = "设置 -- 属性7" + (string.IsNullOrEmpty(txtTypeName7.Text) ? "" : ",值为：" + txtTypeName7.Text);             
            oper_memo = rdoItemTypeZDY7N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code7");
            function_code = "设置 -- 属性8" + (string.IsNullOrEmpty(txtTypeName8.Text) ? "" : ",值为：" + txtTypeName8.Text);             
            oper_memo = rdoItemTypeZDY8N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code8");
            function_code = "设置 -- 属性9" + (string.IsNullOrEmpty(txtTypeName9.Text) ? "" : ",值为：" + txtTypeName9.Text);             
            oper_memo = rdoItemTypeZDY9N.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(role_code, function_code, oper_type, oper_memo, table_name, "item_pro_code9");


            //商品货号
            string Item_No = "0";
            // Item_No stays "0" while automatic numbering is off. Show treats "0" or an empty
            // value as off.
            if (rdoAutoItemNOY.Checked)
            {
                ShowEnable();
                // Both boxes must be non-blank here. After that, text that does not parse counts
                // as 0 through SIString.TryInt.
                if (txtItemNoNum.Text.Trim() == "")
                {
                    Alert("货号位数不能为空！", base.Page);
                    txtItemNoNum.Focus();
                    return;
                }
                if (txtNoNum.Text.Trim() == "")
                {
                    Alert("顺序号步长不能为空！", base.Page);
                    txtNoNum.Focus();
                    return;
                }
                // Blank text was rejected above, so a 0 here comes either from unparsable text or
                // from a literal zero.
                int noNum = SIString.TryInt(txtNoNum.Text.Trim(), 0);
                int itemNoNum = SIString.TryInt(txtItemNoNum.Text.Trim(), 0);
                // Only lengths from 0 to 40 pass. The message mentions only the upper bound.
                if (itemNoNum < 0 || itemNoNum > 40)
                {
                    Alert("货号位数不能大于40！", base.Page);
                    txtItemNoNum.Focus();
                    return;
                }
                // Index 1 builds the cls form "cls/prefixLength/serialLength/step/totalLength",
                // and the vendor number is appended after the branch. For example, total 13,
                // prefix 4, vendor 2 and step 1 give prefixLength 6, serial length 7 and
                // "cls/4/7/1/13/2". The visibility lines keep the shown panel in step with the
                // saved rule.
                if (ddlItemNoPreType.SelectedIndex == 1)
                {
                    divbm1.Visible = true;
                    divbm2.Visible = false;
                    int vendorNoLength = SIString.TryInt(txtVenderNo.Text.Trim(), 0);
                    int prefixLength = SIString.TryInt(txtPreNums1.Text.Trim(), 0) + vendorNoLength;
                    // The total must exceed the prefix plus vendor lengths, which leaves at least
                    // one digit for the serial part (xh is 1 or more).
                    if (itemNoNum <= prefixLength)
                    {
                        Alert("货号编码位数不能小于或等于前缀位数！", base.Page);
                        txtPreNums1.Focus();
                        return;
                    }
                    Item_No = "cls/";
                    Item_No += txtPreNums1.Text.Trim() + "/";
                    int xh = itemNoNum - prefixLength;
                    Item_No += xh + "/" + noNum + "/" + itemNoNum;
                }
                else if (ddlItemNoPreType.SelectedIndex == 0)
                {
                    divbm2.Visible = true;
                    divbm1.Visible = false;
                    int vendorNoLength = SIString.TryInt(txtVenderNo.Text.Trim(), 0);
                    int fixedLength = SIString.TryInt(txtPreNums2.Text.Trim().Length, 0) + vendorNoLength;
                    if (itemNoNum <= fixedLength)
                    {
                        Alert("长度编码位数不能小于或等于固定位数！", base.Page);
                        txtPreNums2.Focus();
                        return;
                    }
                    // This is reached only when the total length is above fixedLength. Because the
                    // total is at most 40, this check cannot fail once the one above has passed.
                    if (40 <= fixedLength)
                    {
                        Alert("货号固定位数长度不能大于或等于货号最大长度！", base.Page);
                        txtPreNums2.Focus();
                        return;
                    }
                    Item_No = "gd/";
                    Item_No += txtPreNums2.Text.Trim() + "/";
                    Item_No += noNum + "/" + itemNoNum;
                }
                // The vendor text is appended to both forms as the last field: field 5 for cls and
                // field 4 for gd. Those are the positions Show reads it from.
                Item_No += "/" + txtVenderNo.Text;
                _settingConverter.SetSystemValue("bi_auto_itemno_set", Item_No);
            }
            else
            {
                _settingConverter.SetSystemValue("bi_auto_itemno_set", "0");
            }

            //自编码            
            string bi_auto_subno_set = "0";
            // The own-code rule takes one of five forms, told apart by the first field. It is
            // "equalno/" when the own code copies the item number; otherwise "gd", "cls", "sup" or
            // "itemno" is chosen from the ddlPris index.
            if (rdoSubNoY.Checked)
            {
                ShowEnable();
                // With ckGetItemNo checked, none of the other own-code inputs are validated. The
                // stored "equalno/" has a first field that Show matches by falling into its last
                // branch, which checks ckGetItemNo again.
                if(ckGetItemNo.Checked)
                {
                    bi_auto_subno_set = "equalno/";
                }
                else
                {
                    // Index 3 (the itemno form) uses neither length nor step, so blank values and
                    // lengths over 30 are let through only for that mode.
                    if (txtSubNo.Text.Trim() == "" && ddlPris.SelectedIndex != 3)
                {
                    Alert("自编码位数不能为空！", base.Page);
                    txtSubNo.Focus();
                    return;
                }
                if (txtSubNum.Text.Trim() == "" && ddlPris.SelectedIndex != 3)
                {
                    Alert("顺序号步长不能为空！", base.Page);
                    txtSubNum.Focus();
                    return;
                }
                // In this block noNum holds the code length (txtSubNo) and itemNoNum holds the
                // step (txtSubNum), the reverse of the item-number block above.
                int noNum = SIString.TryInt(txtSubNo.Text.Trim(), 0);
                if (noNum < 0 || (noNum > 30 && ddlPris.SelectedIndex != 3))
                {
                    Alert("自编码位数不能大于30！", base.Page);
                    txtSubNo.Focus();
                    return;
                }
                int itemNoNum = SIString.TryInt(txtSubNum.Text.Trim(), 0);
                // cls form: "cls/prefixLength/step/step/length", with the step written in both
                // fields 2 and 3. Show reads the step from field 3 and the length from field 4.
                // For example, prefix 2, step 1 and length 8 give "cls/2/1/1/8".
                if (ddlPris.SelectedIndex == 1)
                {
                    bi_auto_subno_set = "cls/";
                    int clsNum = SIString.TryInt(txtPreNum1.Text.Trim(), 0);
                    if (noNum <= clsNum)
                    {
                        Alert("自编码编码位数不能小于或等于前缀位数！", base.Page);
                        txtPreNum1.Focus();
                        return;
                    }
                    bi_auto_subno_set += clsNum + "/" + itemNoNum + "/" + itemNoNum + "/" + noNum;                    
                }
                else if (ddlPris.SelectedIndex == 0)
                {
                    bi_auto_subno_set = "gd/";
                    int gdNum = SIString.TryInt(txtPreNum2.Text.Trim().Length, 0);
                    if (noNum <= gdNum)
                    {
                        Alert("自编码固定编码位数长度不能大于或等于编码位数！", base.Page);
                        txtPreNum2.Focus();
                        return;
                    }
                    bi_auto_subno_set += txtPreNum2.Text.Trim() + "/" + itemNoNum + "/" + noNum;                    
                }
                else if (ddlPris.SelectedIndex == 2)
                {
                    bi_auto_subno_set = "sup/";
                    int supNum = SIString.TryInt(txtPreNum3.Text.Trim(), 0);
                    if (noNum <= supNum)
                    {
                        Alert("自编码编码位数不能小于或等于前缀位数！", base.Page);
                        txtPreNum3.Focus();
                        return;
                    }
                    bi_auto_subno_set += supNum + "/" + itemNoNum + "/" + itemNoNum + "/" + noNum;                    
                }
                else if(ddlPris.SelectedIndex == 3)
                {
                    bi_auto_subno_set = "itemno/";
                    int itemnoNum = SIString.TryInt(txtPreNum4.Text.Trim(),0);
                    bi_auto_subno_set += itemnoNum;                    
                }
                }
                _settingConverter.SetSystemValue("bi_auto_subno_set", bi_auto_subno_set);
            }
            else
            {
                _settingConverter.SetSystemValue("bi_auto_subno_set", "0");
            }


            // This is the single point where values are persisted. On failure the converter's
            // message is shown and PubClass.UpdateSql is skipped.
            var flag = _settingConverter.SaveSystemValues();
            if (!flag.IsSuccess)
            {
                Alert(flag.Message, this.Page);
                return;
            }
            PubClass.UpdateSql();
            string alert = "保存成功!";


            Alert(alert, this.Page);

        }
        catch (System.Exception ex)
        {
            // Any exception thrown after the first statement, including one from SaveSystemValues,
            // ends here and is shown with its message.
            Alert("保存失败！\n" + ex.Message, this.Page);
        }
    }
    /// <summary>
    /// 自定义属性效验
    /// </summary>
    /// <param name="rdoItemTypeY"></param>
    /// <param name="txtTypeName"></param>
    /// <param name="pro_code"></param>
    /// <param name="textBoxes"></param>
    /// <returns></returns>
    private bool CheckProCode(RadioButton rdoItemTypeY, TextBox txtTypeName, ref string pro_code, List<TextBox> textBoxes)
    {
        // Returns false to make Save stop. For an enabled attribute, pro_code gets "1/" plus the
        // trimmed name appended, so Save passes in an empty string; for example, "Color" yields
        // "1/Color". A disabled attribute sets pro_code to "0".
        bool bl = true;
        if (rdoItemTypeY.Checked)
        {                    
            if (txtTypeName.Text.Trim() != "")
            {
                string item = txtTypeName.Text.Trim();
                pro_code = pro_code + "1";
                pro_code = pro_code + "/";
                pro_code = pro_code + item;
                // Compares against the trimmed text of every other box, enabled or not, with
                // case-sensitive equality. Blank boxes cannot cause a match, because an empty name
                // never reaches this branch.
                IEnumerable<string> strings = textBoxes.Where(t => t != txtTypeName).Select(t => t.Text.Trim());
                if (strings.Contains(item))
                {
                    Alert("自定义属性名称【" + item + "】已重用，请更换其它属性名称！", base.Page);
                    txtTypeName.Focus();
                    bl = false;
                }                
            }
            else
            {
                Alert("自定义属性启用后，名称不可为空！", base.Page);
                txtTypeName.Focus();
                bl = false;
            }
        }
        else
        {
            pro_code = "0";
        }
        return bl;
    }
    /// <summary>
    /// 设为默认系统设置
    /// </summary>
    public void SetDefault()
    {
        // Stages a default for each key listed below and then persists them all. Unlike Save, it
        // writes no operation log entries. Show runs afterwards, so the page reflects the stored
        // defaults.
        try
        {
            //商品名称不能重复
            _settingConverter.SetSystemValue("bd_repeat_itemname", "0");
            //该商品必须归类到供应商
            _settingConverter.SetSystemValue("bd_need_supplier", "1");
            //供应商名称不能重复
            _settingConverter.SetSystemValue("bi_sup_repeat_set", "1");
            //供应商不允许转换 
            _settingConverter.SetSystemValue("bi_stock_sup_set", "0");
            //客户名称不能重复
            _settingConverter.SetSystemValue("bi_cust_repeat_set", "1");
            //自编码允许重复
            _settingConverter.SetSystemValue("bi_code_repeatabili", "0");
            //当前零售价必须大于或等于进价
            _settingConverter.SetSystemValue("bi_inprc_saleprc", "1");
            //自编码允许为空
            _settingConverter.SetSystemValue("bi_sub_have_set", "0");
            //校验商品的PLU编码
            _settingConverter.SetSystemValue("verify_plu", "0");
            //商品存量指标管理方式
            _settingConverter.SetSystemValue("place_maintenance", "0");
            //新品审核后商品为零对不对商品批发价进行提示
            _settingConverter.SetSystemValue("warn_zero_appitem", "0");
            //商品货号默认精确查询长度
            _settingConverter.SetSystemValue("itemno_precise_len", "13");
            _settingConverter.SetSystemValue("item_batch_safe_len", "1");
            _settingConverter.SetSystemValue("item_batch_safe_len_num", "1000");

            _settingConverter.SetSystemValue("join_h_item_dieout", "0");

            _settingConverter.SetSystemValue("bi_change_price", "1");

            //总部集中调价
            _settingConverter.SetSystemValue("chang_price_hq", "1");

            //经营价更改项
            string pxString = "11101000000000000";
            // The same 17 flag positions that Save builds. This default checks ckInprice,
            // ckWhPrice, ckOutPrice and ckVipPrice and leaves the rest unchecked, and it equals
            // what Show derives from an empty stored value.
            _settingConverter.SetSystemValue("bd_px_usestring", pxString);
            _settingConverter.SetSystemValue("item_cls_end", "0");
            _settingConverter.SetSystemValue("item_cls_level", "3");

            _settingConverter.SetSystemValue("item_pro_code1", "0");
            _settingConverter.SetSystemValue("item_pro_code2", "0");
            _settingConverter.SetSystemValue("item_pro_code3", "0");
            _settingConverter.SetSystemValue("item_pro_code4", "0");
            _settingConverter.SetSystemValue("item_pro_code5", "0");
            _settingConverter.SetSystemValue("item_pro_code6", "0");
            _settingConverter.SetSystemValue("item_pro_code7", "0");
            _settingConverter.SetSystemValue("item_pro_code8", "0");
            _settingConverter.SetSystemValue("item_pro_code9", "0");

            // The numbering inputs are disabled here because Show, on reading "0", only sets the N
            // radios and does not touch these inputs.
            ShowUnEnable();
            _settingConverter.SetSystemValue("bi_auto_itemno_set", "0");
            ShowUnEnable1();
            _settingConverter.SetSystemValue("bi_auto_subno_set", "0");
            // SaveSystemValues stores the defaults set just above and Show re-reads them, so the
            // page displays them.
            _settingConverter.SaveSystemValues();
            Show();
            Alert("还原默认成功！", base.Page);
        }
        catch (System.Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, base.Page);
        }
    }
    /// <summary>
    /// 数据显示方法
    /// </summary>
    public void Show()
    {
        // Most branches set both radios of a pair, so an earlier selection is cleared. The default
        // passed to GetSystemValue decides which radio shows when a key has no value; for example,
        // zjm_update and bi_inprc_saleprc default to on.
        try {
        #region 显示数据
        //商品名称不能重复
        if (_settingConverter.GetSystemValue("bd_repeat_itemname", "0").Equals("0"))
        {
            rdoItemNameN.Checked = true;
            rdoItemNameY.Checked = false;
        }
        else
        {
            rdoItemNameY.Checked = true;
            rdoItemNameN.Checked = false;
        }
        //供应商名称不能重复
        if (_settingConverter.GetSystemValue("bi_sup_repeat_set", "0").Equals("0"))
        {
            rdoSupplierNameN.Checked = true;
            rdoSupplierNameY.Checked = false;
        }
        else
        {
            rdoSupplierNameN.Checked = false;
            rdoSupplierNameY.Checked = true;
        }
        //供应商不允许转换
        if (_settingConverter.GetSystemValue("bi_stock_sup_set", "0").Equals("0"))
        {
            rdoStockSupplierN.Checked = true;
            rdoStockSupplierY.Checked = false;
        }
        else
        {
            rdoStockSupplierN.Checked = false;
            rdoStockSupplierY.Checked = true;
        }
        //客户名称不能重复
        if (_settingConverter.GetSystemValue("bi_cust_repeat_set", "0").Equals("0"))
        {
            rdoCustNameN.Checked = true;
            rdoCustNameY.Checked = false;
        }
        else
        {
            rdoCustNameN.Checked = false;
            rdoCustNameY.Checked = true;
        }
        //自编码允许重复
        if (_settingConverter.GetSystemValue("bi_code_repeatabili", "0").Equals("0"))
        {
            rdoOneOwnCodingN.Checked = true;
            rdoOneOwnCodingY.Checked = false;
        }
        else
        {
            rdoOneOwnCodingY.Checked = true;
            rdoOneOwnCodingN.Checked = false;
        }
        //自编码允许为空
        if (_settingConverter.GetSystemValue("bi_sub_have_set", "0").Equals("0"))
        {
            rdoItemsubNoN.Checked = true;
            rdoItemsubNoY.Checked = false;
        }
        else
        {
            rdoItemsubNoY.Checked = true;
            rdoItemsubNoN.Checked = false;
        }

        //助记码随商品名称自动更新
        if (_settingConverter.GetSystemValue("zjm_update", "1").Equals("0"))
        {
            rdoZJMUpdateN.Checked = true;
            rdoZJMUpdateY.Checked = false;
        }
        else
        {
            rdoZJMUpdateY.Checked = true;
            rdoZJMUpdateN.Checked = false;
        }

        //当前零售价必须大于或等于进价
        if (_settingConverter.GetSystemValue("bi_inprc_saleprc", "1").Equals("0"))
        {
            rdoSalePriceN.Checked = true;
            rdoSalePriceY.Checked = false;
        }
        else
        {
            rdoSalePriceN.Checked = false;
            rdoSalePriceY.Checked = true;
        }

        //只允许零库存商品变更是否管理库存属性
        if (_settingConverter.GetSystemValue("item_zero_can_change_stock", "0").Equals("0"))
        {
            rdoItemZeroCanChangeStockN.Checked = true;
            rdoItemZeroCanChangeStockY.Checked = false;
        }
        else
        {
            rdoItemZeroCanChangeStockY.Checked = true;
            rdoItemZeroCanChangeStockN.Checked = false;
        }

        //校验商品的PLU编码
        if (_settingConverter.GetSystemValue("verify_plu", "0").Equals("0"))
        {
            rdoItmePluN.Checked = true;
            rdoItmePluY.Checked = false;
        }
        else
        {
            rdoItmePluY.Checked = true;
            rdoItmePluN.Checked = false;
        }
        //商品存量指标管理方式
        if (_settingConverter.GetSystemValue("place_maintenance", "0").Equals("0"))
        {
            rdoStoeDisN.Checked = true;
            rdoStoeDisY.Checked = false;
        }
        else
        {
            rdoStoeDisY.Checked = true;
            rdoStoeDisN.Checked = false;
        }
        //新品审核后商品为零对商品批发价进行提示
        if (_settingConverter.GetSystemValue("warn_zero_appitem", "0").Equals("0"))
        {
            rdoWarnAppItemZeroN.Checked = true;
            rdoWarnAppItemZeroY.Checked = false;
        }
        else
        {
            rdoWarnAppItemZeroY.Checked = true;
            rdoWarnAppItemZeroN.Checked = false;
        }
        //新品审核加盟商进价采用商品档案进价
        if (_settingConverter.GetSystemValue("gys_inprice_bygoods", "0").Equals("0"))
        {
            rdoInPriceByGoodsN.Checked = true;
            rdoInPriceByGoodsY.Checked = false;
        }
        else
        {
            rdoInPriceByGoodsY.Checked = true;
            rdoInPriceByGoodsN.Checked = false;
        }

        // 商品货号默认精确查询长度
        txtItemNoPreciseLength.Text = SIString.TryInt(_settingConverter.GetSystemValue("itemno_precise_len"), 13).ToString();

        //商品批量修改安全性
        if (_settingConverter.GetSystemValue("item_batch_safe_len","1").Equals("0"))
        {
            // Off disables and empties the count box, matching rdoBatchSafeLengthN_CheckedChanged
            // and the empty value that Save stores.
            rdoBatchSafeLengthN.Checked = true;
            rdoBatchSafeLengthY.Checked = false;
            txtBatchSafeLength.Enabled = false;
            txtBatchSafeLength.Text = "";
        }
        else
        {
            rdoBatchSafeLengthY.Checked = true;
            rdoBatchSafeLengthN.Checked = false;
            txtBatchSafeLength.Enabled = true;
            // A missing or unparsable count shows 1000, the same fallback that Save uses.
            txtBatchSafeLength.Text = SIString.TryInt(_settingConverter.GetSystemValue("item_batch_safe_len_num"),1000).ToString();
        }

        // 商品零售价校验
        if (_settingConverter.GetSystemValue("item_sale_price_check", "0").Equals("0"))
        {
            rdoCheckItemSalePriceN.Checked = true;
            rdoCheckItemSalePriceY.Checked = false;
            txtCheckItemSalePrice.Enabled = false;
            txtCheckItemSalePrice.Text = "";
        }
        else
        {
            rdoCheckItemSalePriceY.Checked = true;
            rdoCheckItemSalePriceN.Checked = false;
            txtCheckItemSalePrice.Enabled = true;
            txtCheckItemSalePrice.Text = SIString.TryInt(_settingConverter.GetSystemValue("item_sale_price_times"), 100).ToString();
        }

        // Read from _itemSettingService rather than _settingConverter, even though Save writes
        // this pair under join_h_item_dieout.
        rdoItemDieOutWithJoinGroupY.Checked = this._itemSettingService.ItemDieOutDefaultInJoinHeadContainsChild();
        rdoItemDieOutWithJoinGroupN.Checked = !rdoItemDieOutWithJoinGroupY.Checked;

        // Only "0" and "1" change these radios. Any other value leaves them as they were.
        if (_settingConverter.GetSystemValue("bi_change_price").Equals("0"))
        {
            rdoPrcChangeItem.Checked = true;
            rdoPrcChangeSheet.Checked = false;
        }
        else if (_settingConverter.GetSystemValue("bi_change_price").Equals("1"))
        {
            rdoPrcChangeItem.Checked = false;
            rdoPrcChangeSheet.Checked = true;
        }

        //集中调价
        if (_settingConverter.GetSystemValue("chang_price_hq", "1").Equals("1"))
        {
            rdoAllPrcChangeY.Checked = true;
        }
        else
        {
            rdoAllPrcChangeN.Checked = true;
        }

        //调价备注设置
        if (_settingConverter.GetSystemValue("PXMemo", "0").Equals("1"))
        {
            rdoPXMemoY.Checked = true;
        }
        else
        {
            rdoPXMemoN.Checked = true;
        }

        // Stored flags are normalized before indexing. An empty value becomes "111" + "01" +
        // twelve zeros, the same 17 characters that SetDefault stores. A shorter value is padded
        // with "0", so missing trailing flags read as unchecked. Characters past position 16 are
        // ignored.
        string pxUserString = _settingConverter.GetSystemValue("bd_px_usestring");
        string zeroData = "000000000000";
        if (pxUserString.Length == 0)
        {
            pxUserString = pxUserString.PadRight(3, '1') + "01" + zeroData;
        }
        else
        {
            pxUserString = pxUserString.PadRight(17, '0');
        }

        char[] charString = pxUserString.ToCharArray();

        ckInprice.Checked = charString[0].Equals('1');          //调价进价        
        ckWhPrice.Checked = charString[1].Equals('1');          //调价批发价
        ckOutPrice.Checked = charString[2].Equals('1');          //调价原零售价
        ckExchagePrice.Checked = charString[3].Equals('1');      //调价零售价
        ckVipPrice.Checked = charString[4].Equals('1');      //调价会员价1
        ckWhPrice1.Checked = charString[5].Equals('1');      //调价批发价1
        ckWhPrice2.Checked = charString[6].Equals('1');      //调价批发价2
        ckWhPrice3.Checked = charString[7].Equals('1');      //调价批发价3
        ckWhPrice4.Checked = charString[8].Equals('1');      //调价批发价4
        ckWhPrice5.Checked = charString[9].Equals('1');      //调价批发价5
        ckWhPrice6.Checked = charString[10].Equals('1');     //调价批发价6
        ckWhPrice7.Checked = charString[11].Equals('1');     //调价批发价7
        ckWhPrice8.Checked = charString[12].Equals('1');      //调价批发价8
        ckVipPrice2.Checked = charString[13].Equals('1');    //调价会员价2
        ckVipPrice3.Checked = charString[14].Equals('1');    //调价会员价3
        ckVipPrice4.Checked = charString[15].Equals('1');    //调价会员价4
        ckVipPrice5.Checked = charString[16].Equals('1');    //调价会员价5

        //会员价、批发价数量
        string vip_price_num = _settingConverter.GetSystemValue("vip_price_num", "5");
        string ws_price_num = _settingConverter.GetSystemValue("ws_price_num", "8");
        // An empty stored count leaves the list selection as it was.
        if (!String.IsNullOrEmpty(vip_price_num))
        {
            ddlVipPriceNum.SelectedValue = vip_price_num;
        }
        if (!String.IsNullOrEmpty(ws_price_num))
        {
            ddlWsPriceNum.SelectedValue = ws_price_num;
        }
        // These calls come after the flags above. They disable the check boxes beyond each stored
        // count and also uncheck flags that the bd_px_usestring step has just set. For example, a
        // count of 2 clears ckVipPrice3 to ckVipPrice5.
        SetVipPriceNum(vip_price_num);
        SetWsPriceNum(ws_price_num);


        //商品类别
        string item_cls_level = _settingConverter.GetSystemValue("item_cls_level");
        // The level maps to a list index one lower, so "3" selects index 2. A value of "0" or an
        // empty value keeps the current selection.
        if (!item_cls_level.Equals("0") && !String.IsNullOrEmpty(item_cls_level))
        {
            ddlItemType.SelectedIndex = int.Parse(item_cls_level) - 1;
        }


        if (_settingConverter.GetSystemValue("item_cls_end", "0").Equals("0"))
        {
            rdoItemTypeEndN.Checked = true;
            rdoItemTypeEndY.Checked = false;
        }
        else
        {
            rdoItemTypeEndN.Checked = false;
            rdoItemTypeEndY.Checked = true;
        }
        //商品货号
        string item_no = _settingConverter.GetSystemValue("bi_auto_itemno_set");
        // The rule is restored field by field from the string Save builds. gd reads the prefix
        // text, step, length and vendor from fields 1 to 4. cls reads the prefix length from field
        // 1, step from field 3, length from field 4 and vendor from field 5, and skips the serial
        // length in field 2, which Save recomputes.
        if (!item_no.Equals("0") && !String.IsNullOrEmpty(item_no))
        {
            rdoAutoItemNOY.Checked = true;
            string[] splitNO = item_no.Split('/');
            if (splitNO[0].Trim().Equals("gd"))
            {
                ddlItemNoPreType.SelectedIndex = 0;
                divbm1.Visible = false;
                divbm2.Visible = true;
                txtPreNums2.Text = splitNO[1];
                txtItemNoNum.Text = splitNO[3];
                txtNoNum.Text = splitNO[2];
                txtVenderNo.Text = splitNO[4];
            }
            else if (splitNO[0].Trim().Equals("cls"))
            {
                ddlItemNoPreType.SelectedIndex = 1;
                divbm2.Visible = false;
                divbm1.Visible = true;
                txtPreNums1.Text = splitNO[1];
                txtItemNoNum.Text = splitNO[4];
                txtNoNum.Text = splitNO[3];
                txtVenderNo.Text = splitNO[5];
            }
            // Runs after the list index is set, because ShowEnable chooses which prefix box to
            // enable from the current selection.
            ShowEnable();
        }
        else
        {
            rdoAutoItemNON.Checked = true;
            rdoAutoItemNOY.Checked = false;
        }

        //自编码
        string item_subNo = _settingConverter.GetSystemValue("bi_auto_subno_set");
        // Own-code fields are read back by the same positions Save writes: gd uses fields 1 to 3;
        // cls and sup use field 1 for the prefix, field 3 for the step and field 4 for the length;
        // itemno uses field 1 only.
        if (!item_subNo.Equals("0") && !String.IsNullOrEmpty(item_subNo))
        {
            rdoSubNoY.Checked = true;
            string[] splitNo = item_subNo.Split('/');
            if (splitNo[0].Trim().Equals("gd"))
            {
                ddlPris.SelectedIndex = 0;
                divSub1.Visible = false;
                divSub2.Visible = true;
                txtPreNum2.Text = splitNo[1];
                txtSubNo.Text = splitNo[3];
                txtSubNum.Text = splitNo[2];
            }
            else if (splitNo[0].Trim().Equals("cls"))
            {
                ddlPris.SelectedIndex = 1;
                divSub2.Visible = false;
                divSub1.Visible = true;
                txtPreNum1.Text = splitNo[1];
                txtSubNo.Text = splitNo[4];
                txtSubNum.Text = splitNo[3];
            }
            else if (splitNo[0].Trim().Equals("sup"))
            {
                ddlPris.SelectedIndex = 2;
                divSub1.Visible = false;
                divSub2.Visible = false;
                divSub3.Visible = true;
                divSub4.Visible = false;
                txtPreNum3.Enabled = true;
                txtPreNum3.Text = splitNo[1];
                txtSubNo.Text = splitNo[4];
                txtSubNum.Text = splitNo[3];
            }
            else if(splitNo[0].Trim().Equals("itemno"))
            {
                ddlPris.SelectedIndex = 3;
                divSub1.Visible = false;
                divSub2.Visible = false;
                divSub3.Visible = false;
                divSub4.Visible = true;
                txtPreNum4.Enabled = true;
                txtPreNum4.Text = splitNo[1];
                txtSubNo.Enabled = false;
                txtSubNum.Enabled = false;
            }
            else
            {
                // Any other first field, including the "equalno" form that Save writes, is taken
                // to mean the own code copies the item number.
                ckGetItemNo.Checked = true;
            }
            // ShowEnable1 enables the inputs for the selected mode. The ckGetItemNo handler is
            // then called directly with null arguments, which it does not use, to disable them
            // again when copying is on.
            ShowEnable1();
            ckGetItemNo_CheckedChanged(null,null);
        }
        else
        {
            rdoSubNoN.Checked = true;
            rdoSubNoY.Checked = false;
        }

        //商品类别自定义属性
        string pro_code1 = _settingConverter.GetSystemValue("item_pro_code1", "0");
        string pro_code2 = _settingConverter.GetSystemValue("item_pro_code2", "0");
        string pro_code3 = _settingConverter.GetSystemValue("item_pro_code3", "0");
        string pro_code4 = _settingConverter.GetSystemValue("item_pro_code4", "0");
        string pro_code5 = _settingConverter.GetSystemValue("item_pro_code5", "0");
        string pro_code6 = _settingConverter.GetSystemValue("item_pro_code6", "0");
        string pro_code7 = _settingConverter.GetSystemValue("item_pro_code7", "0");
        string pro_code8 = _settingConverter.GetSystemValue("item_pro_code8", "0");
        string pro_code9 = _settingConverter.GetSystemValue("item_pro_code9", "0");
        string auto_pro_code7 = _settingConverter.GetSystemValue("auto_pro_code7", "0");
        string auto_pro_code8 = _settingConverter.GetSystemValue("auto_pro_code8", "0");
        string auto_pro_code9 = _settingConverter.GetSystemValue("auto_pro_code9", "0");
        // Attributes 7 to 9 also pass their auto check box and flag. The others use the optional
        // defaults, so ShowProCode skips its check-box branch for them.
        ShowProCode(rdoItemTypeZDY1Y, rdoItemTypeZDY1N, txtTypeName1, pro_code1);
        ShowProCode(rdoItemTypeZDY2Y, rdoItemTypeZDY2N, txtTypeName2, pro_code2);
        ShowProCode(rdoItemTypeZDY3Y, rdoItemTypeZDY3N, txtTypeName3, pro_code3);
        ShowProCode(rdoItemTypeZDY4Y, rdoItemTypeZDY4N, txtTypeName4, pro_code4);
        ShowProCode(rdoItemTypeZDY5Y, rdoItemTypeZDY5N, txtTypeName5, pro_code5);
        ShowProCode(rdoItemTypeZDY6Y, rdoItemTypeZDY6N, txtTypeName6, pro_code6);
        ShowProCode(rdoItemTypeZDY7Y, rdoItemTypeZDY7N, txtTypeName7, pro_code7,chkItemTypeZDY7,auto_pro_code7);
        ShowProCode(rdoItemTypeZDY8Y, rdoItemTypeZDY8N, txtTypeName8, pro_code8, chkItemTypeZDY8, auto_pro_code8);
        ShowProCode(rdoItemTypeZDY9Y, rdoItemTypeZDY9N, txtTypeName9, pro_code9, chkItemTypeZDY9, auto_pro_code9);

        // 年份季节统一规则商品前缀。
        if (!"NONE".Equals(_settingConverter.GetSystemValue(SystemKeyConstants.FeatureYearSeason, "NONE")))
        {
            // Runs after ShowProCode, so it overrides any enabling that ShowProCode applied to
            // attributes 8 and 9.
            rdoItemTypeZDY8Y.Enabled = rdoItemTypeZDY8N.Enabled = txtTypeName8.Enabled = rdoItemTypeZDY9Y.Enabled = rdoItemTypeZDY9N.Enabled =             txtTypeName9.Enabled = false;
        }
        #endregion
        }
        catch (Exception ex)
        {
            // A failure part way through leaves the controls set up to that point and skips the
            // rest.
            Alert("数据展示失败！\n" + ex.Message, this.Page);
        }
    }
    
    /// <summary>
    /// 分类名称
    /// </summary>
    /// <param name="rdoItemTypeY"></param>
    /// <param name="rdoItemTypeN"></param>
    /// <param name="txtTypeName"></param>
    /// <param name="pro_code"></param>
    private void ShowProCode(RadioButton rdoItemTypeY, RadioButton rdoItemTypeN, TextBox txtTypeName, string pro_code, CheckBox chkItemType = null, string autoProCode = "")
    {
        // pro_code is "1/name" for an enabled attribute and "0" or empty otherwise, and the name
        // is field 1 after splitting on "/". The two names tested below lock the radios and the
        // box, so those attributes cannot be switched off or renamed from this page.
        if (!pro_code.Equals("0") && !String.IsNullOrEmpty(pro_code))
        {
            rdoItemTypeY.Checked = true;
            rdoItemTypeN.Checked = false;
            string[] Code = pro_code.Split('/');
            txtTypeName.Text = Code[1];
            txtTypeName.Enabled = true;
            if (Code[1] == "花色" || Code[1] == "尺码")
            {
                rdoItemTypeY.Enabled = false;
                rdoItemTypeN.Enabled = false;
                txtTypeName.Enabled = false;
            }
            if (chkItemType != null)
            {
                chkItemType.Enabled = true;
                chkItemType.Checked = "1".Equals(autoProCode);
            }
        }
        else
        {
            // This branch clears the Y radio and the name. It leaves the N radio and the box's
            // enabled state as they were.
            rdoItemTypeY.Checked = false;
            txtTypeName.Text = "";
            if (chkItemType != null)
            {
                chkItemType.Enabled = false;
                chkItemType.Checked = false;
            }
        }
    }

    /// <summary>
    /// 决定会员价的checkbox显示数量
    /// </summary>
    /// <param name="selectedVal"></param>
    public void SetVipPriceNum(string selectedVal)
    {
        // Enables the first n member-price check boxes, with n parsed from selectedVal and 5 used
        // when it does not parse. Each threshold that fails disables and unchecks that box and
        // every later one. For example, n = 3 enables boxes 1 to 3 and disables and unchecks 4 and
        // 5; 0 disables all five, and 2.5 acts like 2.
        decimal dNum = SIString.TryDec(selectedVal, 5);
        if (dNum >= 1)
        {
            ckVipPrice.Enabled = true;
        }
        else
        {
            ckVipPrice.Enabled = false;
            ckVipPrice2.Enabled = false;
            ckVipPrice3.Enabled = false;
            ckVipPrice4.Enabled = false;
            ckVipPrice5.Enabled = false;
            ckVipPrice.Checked = false;
            ckVipPrice2.Checked = false;
            ckVipPrice3.Checked = false;
            ckVipPrice4.Checked = false;
            ckVipPrice5.Checked = false;
        }
        if (dNum >= 2)
        {
            ckVipPrice2.Enabled = true;
        }
        else
        {
            ckVipPrice2.Enabled = false;
            ckVipPrice3.Enabled = false;
            ckVipPrice4.Enabled = false;
            ckVipPrice5.Enabled = false;
            ckVipPrice2.Checked = false;
            ckVipPrice3.Checked = false;
            ckVipPrice4.Checked = false;
            ckVipPrice5.Checked = false;
        }
        if (dNum >= 3)
        {
            ckVipPrice3.Enabled = true;
        }
        else
        {
            ckVipPrice3.Enabled = false;
            ckVipPrice4.Enabled = false;
            ckVipPrice5.Enabled = false;
            ckVipPrice3.Checked = false;
            ckVipPrice4.Checked = false;
            ckVipPrice5.Checked = false;
        }
        if (dNum >= 4)
        {
            ckVipPrice4.Enabled = true;
        }
        else
        {
            ckVipPrice4.Enabled = false;
            ckVipPrice5.Enabled = false;
            ckVipPrice4.Checked = false;
            ckVipPrice5.Checked = false;
        }
        if (dNum >= 5)
        {
            ckVipPrice5.Enabled = true;
        }
        else
        {
            ckVipPrice5.Enabled = false;
            ckVipPrice5.Checked = false;
        }
    }

    /// <summary>
    /// 决定批发价的checkbox显示数量
    /// </summary>
    /// <param name="selectedVal"></param>
    public void SetWsPriceNum(string selectedVal)
    {
        // The same cascade for the eight numbered wholesale-price boxes, with 8 as the fallback.
        // For example, "6" enables ckWhPrice1 to ckWhPrice6 and disables and unchecks ckWhPrice7
        // and ckWhPrice8. ckWhPrice itself is not touched.
        decimal dNum = SIString.TryDec(selectedVal, 8);
        if (dNum >= 1)
        {
            ckWhPrice1.Enabled = true;
        }
        else
        {
            ckWhPrice1.Enabled = false;
            ckWhPrice2.Enabled = false;
            ckWhPrice3.Enabled = false;
            ckWhPrice4.Enabled = false;
            ckWhPrice5.Enabled = false;
            ckWhPrice6.Enabled = false;
            ckWhPrice7.Enabled = false;
            ckWhPrice8.Enabled = false;
            ckWhPrice1.Checked = false;
            ckWhPrice2.Checked = false;
            ckWhPrice3.Checked = false;
            ckWhPrice4.Checked = false;
            ckWhPrice5.Checked = false;
            ckWhPrice6.Checked = false;
            ckWhPrice7.Checked = false;
            ckWhPrice8.Checked = false;
        }
        if (dNum >= 2)
        {
            ckWhPrice2.Enabled = true;
        }
        else
        {
            ckWhPrice2.Enabled = false;
            ckWhPrice3.Enabled = false;
            ckWhPrice4.Enabled = false;
            ckWhPrice5.Enabled = false;
            ckWhPrice6.Enabled = false;
            ckWhPrice7.Enabled = false;
            ckWhPrice8.Enabled = false;
            ckWhPrice2.Checked = false;
            ckWhPrice3.Checked = false;
            ckWhPrice4.Checked = false;
            ckWhPrice5.Checked = false;
            ckWhPrice6.Checked = false;
            ckWhPrice7.Checked = false;
            ckWhPrice8.Checked = false;
        }
        if (dNum >= 3)
        {
            ckWhPrice3.Enabled = true;
        }
        else
        {
            ckWhPrice3.Enabled = false;
            ckWhPrice4.Enabled = false;
            ckWhPrice5.Enabled = false;
            ckWhPrice6.Enabled = false;
            ckWhPrice7.Enabled = false;
            ckWhPrice8.Enabled = false;
            ckWhPrice3.Checked = false;
            ckWhPrice4.Checked = false;
            ckWhPrice5.Checked = false;
            ckWhPrice6.Checked = false;
            ckWhPrice7.Checked = false;
            ckWhPrice8.Checked = false;
        }
        if (dNum >= 4)
        {
            ckWhPrice4.Enabled = true;
        }
        else
        {
            ckWhPrice4.Enabled = false;
            ckWhPrice5.Enabled = false;
            ckWhPrice6.Enabled = false;
            ckWhPrice7.Enabled = false;
            ckWhPrice8.Enabled = false;
            ckWhPrice4.Checked = false;
            ckWhPrice5.Checked = false;
            ckWhPrice6.Checked = false;
            ckWhPrice7.Checked = false;
            ckWhPrice8.Checked = false;
        }
        if (dNum >= 5)
        {
            ckWhPrice5.Enabled = true;
        }
        else
        {
            ckWhPrice5.Enabled = false;
            ckWhPrice6.Enabled = false;
            ckWhPrice7.Enabled = false;
            ckWhPrice8.Enabled = false;
            ckWhPrice5.Checked = false;
            ckWhPrice6.Checked = false;
            ckWhPrice7.Checked = false;
            ckWhPrice8.Checked = false;
        }
        if (dNum >= 6)
        {
            ckWhPrice6.Enabled = true;
        }
        else
        {
            ckWhPrice6.Enabled = false;
            ckWhPrice7.Enabled = false;
            ckWhPrice8.Enabled = false;
            ckWhPrice6.Checked = false;
            ckWhPrice7.Checked = false;
            ckWhPrice8.Checked = false;
        }
        if (dNum >= 7)
        {
            ckWhPrice7.Enabled = true;
        }
        else
        {
            ckWhPrice7.Enabled = false;
            ckWhPrice8.Enabled = false;
            ckWhPrice7.Checked = false;
            ckWhPrice8.Checked = false;
        }
        if (dNum >= 8)
        {
            ckWhPrice8.Enabled = true;
        }
        else
        {
            ckWhPrice8.Enabled = false;
            ckWhPrice8.Checked = false;
        }
    }
    /// <summary>
    /// Re-enabling refills a blank box from the stored count, showing 1000 when the stored value
    /// does not parse.
    /// </summary>
    protected void rdoBatchSafeLengthY_CheckedChanged(object sender, EventArgs e)
    {
        txtBatchSafeLength.Enabled = true;
        if (txtBatchSafeLength.Text == "")
        {
            txtBatchSafeLength.Text = SIString.TryInt(_settingConverter.GetSystemValue("item_batch_safe_len_num"),1000).ToString();
        }
    }
    /// <summary>
    /// Emptying the box matches Save, which stores an empty count whenever the safety check is off.
    /// </summary>
    protected void rdoBatchSafeLengthN_CheckedChanged(object sender, EventArgs e)
    {
        txtBatchSafeLength.Enabled = false;
        txtBatchSafeLength.Text = "";
    }
    /// <summary>
    /// Re-enabling refills a blank box from the stored multiple, showing 100 when the stored value
    /// does not parse.
    /// </summary>
    protected void rdoCheckItemSalePriceY_CheckedChanged(object sender, EventArgs e)
    {
        txtCheckItemSalePrice.Enabled = true;
        if (txtCheckItemSalePrice.Text == "")
        {
            txtCheckItemSalePrice.Text = SIString.TryInt(_settingConverter.GetSystemValue("item_sale_price_times"), 100).ToString();
        }
    }
    protected void rdoCheckItemSalePriceN_CheckedChanged(object sender, EventArgs e)
    {
        txtCheckItemSalePrice.Enabled = false;
        txtCheckItemSalePrice.Text = "";
    }

    /// <summary>
    /// Enables all item-number inputs, then keeps only the prefix box that matches the rule type:
    /// value "0" uses txtPreNums2 and anything else uses txtPreNums1. It does not change the
    /// visibility of divbm1 or divbm2.
    /// </summary>
    public void ShowEnable()
    {
        txtItemNoNum.Enabled = true;
        txtNoNum.Enabled = true;
        ddlItemNoPreType.Enabled = true;
        txtPreNums1.Enabled = true;
        txtVenderNo.Enabled = true;
        if (ddlItemNoPreType.SelectedValue == "0")
        {
            txtPreNums1.Enabled = false;
            txtPreNums2.Enabled = true;
        }
        else
        {
            txtPreNums2.Enabled = false;
            txtPreNums1.Enabled = true;
        }
    }

    /// <summary>
    /// Length and step are left as they are in mode index 3, which does not use them. Value "0"
    /// enables txtPreNum2, "2" enables txtPreNum3 and "3" enables txtPreNum4. Any other value
    /// enables txtPreNum1 and disables only txtPreNum2.
    /// </summary>
    public void ShowEnable1()
    {
        if (ddlPris.SelectedIndex != 3)
        {
            txtSubNo.Enabled = true;
            txtSubNum.Enabled = true;
        }
        ddlPris.Enabled = true;
        txtPreNum1.Enabled = true;
        ckGetItemNo.Enabled = true;
        if (ddlPris.SelectedValue == "0")
        {
            txtPreNum1.Enabled = false;
            txtPreNum2.Enabled = true;
        }
        else if (ddlPris.SelectedValue == "2")
        {
            txtPreNum1.Enabled = false;
            txtPreNum2.Enabled = false;
            txtPreNum3.Enabled = true;
            txtPreNum4.Enabled = false;
        }
        else if (ddlPris.SelectedValue == "3")
        {
            txtPreNum1.Enabled = false;
            txtPreNum2.Enabled = false;
            txtPreNum3.Enabled = false;
            txtPreNum4.Enabled = true;
        }
        else
        {
            txtPreNum2.Enabled = false;
            txtPreNum1.Enabled = true;
        }
    }
    /// <summary>
    /// Disables every item-number input without clearing it, so switching numbering back on shows
    /// what was typed before.
    /// </summary>
    public void ShowUnEnable()
    {
        txtItemNoNum.Enabled = false;
        txtNoNum.Enabled = false;
        ddlItemNoPreType.Enabled = false;
        txtPreNums1.Enabled = false;
        txtPreNums2.Enabled = false;
        txtVenderNo.Enabled = false;
    }
    /// <summary>
    /// Also unchecks ckGetItemNo, so switching the own-code rule off and on again does not keep the
    /// copy option.
    /// </summary>
    public void ShowUnEnable1()
    {
        txtSubNo.Enabled = false;
        txtSubNum.Enabled = false;
        ddlPris.Enabled = false;
        txtPreNum1.Enabled = false;
        txtPreNum2.Enabled = false;
        txtPreNum3.Enabled = false;
        txtPreNum4.Enabled = false;
        ckGetItemNo.Enabled = false;
        ckGetItemNo.Checked = false;
    }
    /// <summary>
    /// 数据效验方法
    /// </summary>
    public void SaveCheck()
    {
        // Attaches client-side onblur checks that call the page's checkObject script.
        txtItemNoNum.Attributes.Add("onblur", "checkObject(this,2)");
        // The step boxes also reset a value of zero or below to 1 and take back focus. Save itself
        // only checks these boxes for blank text.
        txtNoNum.Attributes.Add("onblur", "checkObject(this,2);if(this.value*1<=0){alert('顺序号步长必须大于零');this.value='1';this.focus();}");
        txtPreNums1.Attributes.Add("onblur", "checkObject(this,2)");
        txtSubNo.Attributes.Add("onblur", "checkObject(this,2)");
        txtSubNum.Attributes.Add("onblur", "checkObject(this,2);if(this.value*1<=0){alert('顺序号步长必须大于零');this.value='1';this.focus();}");
        txtPreNum1.Attributes.Add("onblur", "checkObject(this,2)");
        txtPreNum4.Attributes.Add("onblur", "checkObject(this,14)");
    }


    /// <summary>
    /// When checked, every own-code input is disabled so that only the copy rule applies. When
    /// unchecked, the inputs are re-enabled, except length and step in mode index 3, and all four
    /// prefix boxes are enabled whatever the mode.
    /// </summary>
    protected void ckGetItemNo_CheckedChanged(object sender, EventArgs e)
    {
        if(ckGetItemNo.Checked)
        {
            txtSubNo.Enabled = false;
            txtSubNum.Enabled = false;
            ddlPris.Enabled = false;
            txtPreNum1.Enabled = false;
            txtPreNum2.Enabled = false;
            txtPreNum3.Enabled = false;
            txtPreNum4.Enabled = false;
        }
        else
        {
            if (ddlPris.SelectedIndex != 3)
            {
                txtSubNo.Enabled = true;
                txtSubNum.Enabled = true;
            }
            ddlPris.Enabled = true;
            txtPreNum1.Enabled = true;
            txtPreNum2.Enabled = true;
        txtPreNum3.Enabled = true;
        txtPreNum4.Enabled = true;
        }
    }
}
