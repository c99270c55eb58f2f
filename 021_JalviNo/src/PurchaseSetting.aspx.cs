/*
 * Shows the purchasing system settings on a web form, writes the user's choices back, and can
 * restore a fixed set of defaults. On the first request, Page_Load calls Show, which reads each
 * setting by key through _settingConverter and turns it into a checked radio pair or a text value.
 * Page_Load then attaches client-side blur checks. Save reads the controls back in a fixed order,
 * hands each value to SetSystemValue, records a log line with GetOperLog, and finally calls
 * SaveSystemValues once and reports its result. SetDefault writes fixed values, calls
 * SaveSystemValues and then Show again, while ShowEnable1 and ShowUnEnable1 keep the supplier-code
 * inputs in step with the chosen mode.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Configuration;


/// <summary>
/// Most settings appear as a pair of radio buttons: a control ending in Y means on and one ending
/// in N means off. Show decides which of the two is checked from the stored value, and Save decides
/// the stored value from which of the two is checked.
/// </summary>
public class ProCode_Pur_PurchaseSetting : BasePage
{
    /// <summary>
    /// These buttons choose whether supplier codes are generated automatically. Their
    /// CheckedChanged handlers only enable or disable the code inputs below; nothing is stored
    /// until Save runs.
    /// </summary>
    protected System.Web.UI.WebControls.RadioButton rdoSupNoY;
    protected System.Web.UI.WebControls.RadioButton rdoSupNoN;
    /// <summary>
    /// txtSubNo holds the total digit count of a generated supplier code and txtSubNum the sequence
    /// step. Save stores them as the last two slash-separated segments of bi_auto_sup_set, step
    /// first and then digit count.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtSubNo;
    protected System.Web.UI.WebControls.TextBox txtSubNum;
    /// <summary>
    /// Index 0 of ddlPris is the "gd" mode, whose fixed prefix text is typed into txtPreNum2 inside
    /// divSub2. Index 1 is the "cls" mode, whose prefix length goes into txtPreNum1 inside divSub1.
    /// Only one of the two panels is visible at a time.
    /// </summary>
    protected System.Web.UI.WebControls.DropDownList ddlPris;
    protected HtmlGenericControl divSub1;
    protected System.Web.UI.WebControls.TextBox txtPreNum1;
    protected HtmlGenericControl divSub2;
    protected System.Web.UI.WebControls.TextBox txtPreNum2;
    /// <summary>
    /// These boxes hold the numeric settings Order_Valid_Day and external_acc. Show fills in 30
    /// when the stored value is empty, and Save refuses an empty box.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtSheetDate;
    protected System.Web.UI.WebControls.TextBox txtPayDate;
    protected System.Web.UI.WebControls.RadioButton rdoMainSupperY;
    protected System.Web.UI.WebControls.RadioButton rdoMainSupperN;
    protected System.Web.UI.WebControls.RadioButton rdoSheetPurY;
    protected System.Web.UI.WebControls.RadioButton rdoSheetPurN;
    protected System.Web.UI.WebControls.RadioButton rdoPIByPOQtyY;
    protected System.Web.UI.WebControls.RadioButton rdoPIByPOQtyN;
    protected System.Web.UI.WebControls.RadioButton rdoSheetExitY;
    protected System.Web.UI.WebControls.RadioButton rdoSheetExitN;
    protected System.Web.UI.WebControls.RadioButton rdoPrice1Y;
    protected System.Web.UI.WebControls.RadioButton rdoPrice1N;
    protected System.Web.UI.WebControls.RadioButton rdoPrice2Y;
    protected System.Web.UI.WebControls.RadioButton rdoPrice2N;
    protected System.Web.UI.WebControls.RadioButton rdoPODuplicateY;
    protected System.Web.UI.WebControls.RadioButton rdoPODuplicateN;
    protected System.Web.UI.WebControls.RadioButton rdoPurCostSaveY;
    protected System.Web.UI.WebControls.RadioButton rdoPurCostSaveN;
    protected System.Web.UI.WebControls.RadioButton rdoAtuoPayY;
    protected System.Web.UI.WebControls.RadioButton rdoAtuoPayN;
    protected System.Web.UI.WebControls.RadioButton rdoItemPriceY;
    protected System.Web.UI.WebControls.RadioButton rdoItemPriceN;
    protected System.Web.UI.WebControls.RadioButton rdoPurInpSaveY;
    protected System.Web.UI.WebControls.RadioButton rdoPurInpSaveN;
    protected System.Web.UI.WebControls.RadioButton rdoNum1Y;
    protected System.Web.UI.WebControls.RadioButton rdoNum1N;
    protected System.Web.UI.WebControls.RadioButton rdoInPrice0Y;
    protected System.Web.UI.WebControls.RadioButton rdoInPrice0N;
    protected System.Web.UI.WebControls.RadioButton rdoPrice0Y;
    protected System.Web.UI.WebControls.RadioButton rdoPrice0N;
    protected System.Web.UI.WebControls.RadioButton rdoPrice0BY;
    protected System.Web.UI.WebControls.RadioButton rdoPrice0BN;
    protected System.Web.UI.WebControls.RadioButton rdozidongSupY;
    protected System.Web.UI.WebControls.RadioButton rdozidongSupN;
    protected System.Web.UI.WebControls.RadioButton rdoInOnlyOneY;
    protected System.Web.UI.WebControls.RadioButton rdoInOnlyOneN;
    protected System.Web.UI.WebControls.RadioButton rdoInSheetY;
    protected System.Web.UI.WebControls.RadioButton rdoInSheetN;
    protected System.Web.UI.WebControls.RadioButton rdoSheetReturnY;
    protected System.Web.UI.WebControls.RadioButton rdoSheetReturnN;
    protected System.Web.UI.WebControls.RadioButton rdoPurInOutY;
    protected System.Web.UI.WebControls.RadioButton rdoPurInOutN;
    protected System.Web.UI.WebControls.RadioButton rdoAllowEditPMY;
    protected System.Web.UI.WebControls.RadioButton rdoAllowEditPMN;
    protected System.Web.UI.WebControls.RadioButton rdoGenSheetY;
    protected System.Web.UI.WebControls.RadioButton rdoGenSheetN;
    protected System.Web.UI.WebControls.RadioButton rdoOverNotInY;
    protected System.Web.UI.WebControls.RadioButton rdoOverNotInN;
    protected System.Web.UI.WebControls.RadioButton rdoPurTaxInputY;
    protected System.Web.UI.WebControls.RadioButton rdoPurTaxInputN;
    protected System.Web.UI.WebControls.RadioButton rdoPurGuideChangeStockY;
    protected System.Web.UI.WebControls.RadioButton rdoPurGuideChangeStockN;
    protected System.Web.UI.WebControls.RadioButton rdoCombineSplitUsePromotionY;
    protected System.Web.UI.WebControls.RadioButton rdoCombineSplitUsePromotionN;
    protected System.Web.UI.WebControls.RadioButton rdoSalesQtyByBranchY;
    protected System.Web.UI.WebControls.RadioButton rdoSalesQtyByBranchN;
    protected System.Web.UI.WebControls.RadioButton rdoCreateFundsWithPurZeroY;
    protected System.Web.UI.WebControls.RadioButton rdoCreateFundsWithPurZeroN;
    protected System.Web.UI.WebControls.RadioButton rdoImportInPriceY;
    protected System.Web.UI.WebControls.RadioButton rdoImportInPriceN;
    /// <summary>
    /// btnSave runs the validation and write path in Save, and btnDefault runs SetDefault.
    /// </summary>
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnDefault;
    protected System.Web.UI.WebControls.Button Button2;

    //持久层操作实例
    private static List<string> SysList = new List<string>
    {
        "Order_Valid_Day".ToUpper(), 
        "External_Acc".ToUpper(),
        "SupItem_Ctrl".ToUpper(),
        "Rtn_By_Sheet".ToUpper(),
        "Must_Order".ToUpper(),
        "pi_by_po_qty".ToUpper(),
        "Prompt_Out_Avg".ToUpper(),
        "Purchase_atuo_pay".ToUpper(),
        "Prompt_In_Avg".ToUpper(),
        "Prompt_PO_Duplicate".ToUpper(),
        "Prompt_AR_Inprc".ToUpper(),
        "Noallow_In_Avg".ToUpper(),
        "Noallow_AR_Inprc".ToUpper(),
        "RO_Auto_Calc_Price".ToUpper(),
        "auto_update_supp".ToUpper(),
        "pi_change_inprice".ToUpper(),
        "pi_change_inprice_b".ToUpper(),
        "PO_Stock_One-Off".ToUpper(),
        "pi_zero".ToUpper(),
        "PI_QtyLimit_ByOrder".ToUpper(),
        "get_sheet".ToUpper(),
        "pur_in_out".ToUpper(),
        "allow_edit_pm".ToUpper(),
        "gen_sheet".ToUpper(),
        "over_not_In".ToUpper(),
        "pur_tax_input".ToUpper(),
        "PurGuideAdjustBranch".ToUpper(),
        "CombineSplitUseSale".ToUpper(),
        "po_sale_qty_branch".ToUpper(),
        "supfunds_pur_zero".ToUpper(),
        "puchase_import_price".ToUpper(),
        "BI_Auto_Sup_Set".ToUpper()
    };

    /// <summary>
    /// SysList holds every setting key in upper case and is passed to the converter's constructor.
    /// The keys given to GetSystemValue and SetSystemValue later in this class are written in mixed
    /// case, for example "external_acc" here against "EXTERNAL_ACC" in the list. This is an
    /// instance field and ASP.NET creates a new page object for each request, so each request
    /// builds its own converter over the one shared static list.
    /// </summary>
    SettingConverter _settingConverter = new SettingConverter(SysList);

    /// <summary>
    /// Tags a Y button with the setting key it stands for, under the attribute name "data-id"
    /// unless another name is passed. The tag is rendered with the button's markup, so client
    /// script can map the control to its key.
    /// </summary>
    private void setAttribute(System.Web.UI.WebControls.RadioButton control, string value, string key = "data-id")
    {
        // AttributeCollection.Add overwrites an existing entry, so calling this again for the same
        // button leaves one attribute holding the last value. This happens when SetDefault re-runs
        // Show on a postback.
        control.Attributes.Add(key, value);
    }

    /// <summary>
    /// 即时刷新
    /// </summary>
    public void Show()
    {
        #region
        // Any exception in this block skips every setting after the failing one and becomes a
        // single alert. Controls not yet reached keep the values they already held.
        try
        {
            //采购订单有效天数
            if (_settingConverter.GetSystemValue("Order_Valid_Day") == "")
            {
                // An empty stored value shows 30, the same number SetDefault writes. Any other
                // text is shown exactly as stored, whether or not it is a number.
                txtSheetDate.Text = "30";
            }
            else
            {
                txtSheetDate.Text = this._settingConverter.GetSystemValue("Order_Valid_Day");
            }
            // 付款日期默认为业务发生后N天
            if (_settingConverter.GetSystemValue("external_acc") == "")
            {
                // The payment-days box uses the same empty-to-30 fallback as the order validity
                // box above.
                txtPayDate.Text = "30";
            }
            else
            {
                txtPayDate.Text = this._settingConverter.GetSystemValue("external_acc");
            }
            //按主供应商选择商品
            setAttribute(rdoMainSupperY, "supitem_ctrl");
            // This follows the "0 means off" rule. Only an exact "0" checks N, and any other
            // value, such as "1", "2" or " 0" with a space, checks Y. If GetSystemValue returned
            // null, the Equals call would throw and the catch alert would appear.
            if (_settingConverter.GetSystemValue("supitem_ctrl").Equals("0"))
            {
                rdoMainSupperN.Checked = true;
                rdoMainSupperY.Checked = false;
            }
            else
            {
                rdoMainSupperY.Checked = true;
                rdoMainSupperN.Checked = false;
            }

            //按采购收货单退货
            setAttribute(rdoSheetExitY, "rtn_by_sheet");
            // Return by receipt sheet follows the same rule, so a value other than "0" displays as
            // on.
            if (_settingConverter.GetSystemValue("rtn_by_sheet").Equals("0"))
            {
                rdoSheetExitN.Checked = true;
                rdoSheetExitY.Checked = false;
            }
            else
            {
                rdoSheetExitY.Checked = true;
                rdoSheetExitN.Checked = false;
            }
            //按采购订单收货
            setAttribute(rdoSheetPurY, "must_order");
            // must_order is also shown as on for any value other than "0".
            // rdoSheetPur_CheckedChanged ties the pi_by_po_qty pair to this pair when the user
            // changes it.
            if (_settingConverter.GetSystemValue("must_order").Equals("0"))
            {
                rdoSheetPurN.Checked = true;
                rdoSheetPurY.Checked = false;
            }
            else
            {
                rdoSheetPurY.Checked = true;
                rdoSheetPurN.Checked = false;
            }

            //采购收货单按原单数量收货
            setAttribute(rdoPIByPOQtyY, "pi_by_po_qty");
            // This call passes "0" as a second argument and compares whatever comes back against
            // "0", like the keys above.
            if (_settingConverter.GetSystemValue("pi_by_po_qty", "0").Equals("0"))
            {
                rdoPIByPOQtyN.Checked = true;
                rdoPIByPOQtyY.Checked = false;
            }
            else
            {
                rdoPIByPOQtyY.Checked = true;
                rdoPIByPOQtyN.Checked = false;
            }
            //退货时价格低于成本价时提示
            setAttribute(rdoPrice1Y, "Prompt_out_avg");
            // Prompt_out_avg follows the "0 means off" rule, so any value other than "0" shows the
            // prompt as on.
            if (_settingConverter.GetSystemValue("Prompt_out_avg").Equals("0"))
            {
                rdoPrice1N.Checked = true;
                rdoPrice1Y.Checked = false;
            }
            else
            {
                rdoPrice1Y.Checked = true;
                rdoPrice1N.Checked = false;
            }

            //收货、退货审核后提示付款
            setAttribute(rdoAtuoPayY, "Purchase_atuo_pay");
            // This pair follows the opposite rule: only an exact "1" checks Y. So "2" or an empty
            // value shows N here, whereas for supitem_ctrl above the same "2" would show Y.
            if (_settingConverter.GetSystemValue("Purchase_atuo_pay").Equals("1"))
            {
                rdoAtuoPayY.Checked = true;
                rdoAtuoPayN.Checked = false;
            }
            else
            {
                rdoAtuoPayN.Checked = true;
                rdoAtuoPayY.Checked = false;
            }
            //进价高于成本价时提示
            setAttribute(rdoPrice2Y, "Prompt_in_avg");
            // Prompt_in_avg goes back to the "0 means off" rule.
            if (_settingConverter.GetSystemValue("Prompt_in_avg").Equals("0"))
            {
                rdoPrice2N.Checked = true;
                rdoPrice2Y.Checked = false;
            }
            else
            {
                rdoPrice2Y.Checked = true;
                rdoPrice2N.Checked = false;
            }

            setAttribute(rdoPODuplicateY, "Prompt_po_duplicate");
            // This is the "1 means on" rule written as a boolean assignment. Setting N to the
            // negation of Y guarantees exactly one button of the pair is checked, whatever the
            // stored value.
            rdoPODuplicateY.Checked = _settingConverter.GetSystemValue("Prompt_po_duplicate").Equals("1");
            rdoPODuplicateN.Checked = !rdoPODuplicateY.Checked;

            //进价高于商品档案进价时提示
            setAttribute(rdoItemPriceY, "Prompt_ar_inprc");
            // Prompt_ar_inprc uses the "0 means off" rule; SetDefault writes "1" for it.
            if (_settingConverter.GetSystemValue("Prompt_ar_inprc").Equals("0"))
            {
                rdoItemPriceN.Checked = true;
                rdoItemPriceY.Checked = false;
            }
            else
            {
                rdoItemPriceY.Checked = true;
                rdoItemPriceN.Checked = false;
            }
            //采购订单收货单进价高于成本价时不允许做单
            setAttribute(rdoPurCostSaveY, "Noallow_in_avg");
            // The two settings that block a sheet use the "1 means on" rule, so an empty or
            // unexpected stored value shows them as off.
            if (_settingConverter.GetSystemValue("Noallow_in_avg").Equals("1"))
            {
                rdoPurCostSaveY.Checked = true;
                rdoPurCostSaveN.Checked = false;
            }
            else
            {
                rdoPurCostSaveN.Checked = true;
                rdoPurCostSaveY.Checked = false;
            }
            //采购订单收货单进价高于商品档案进价时不允许做单
            setAttribute(rdoPurInpSaveY, "Noallow_ar_inprc");
            if (_settingConverter.GetSystemValue("Noallow_ar_inprc").Equals("1"))
            {
                rdoPurInpSaveY.Checked = true;
                rdoPurInpSaveN.Checked = false;
            }
            else
            {
                rdoPurInpSaveN.Checked = true;
                rdoPurInpSaveY.Checked = false;
            }
            //收货单按数量与总价自动计算单价
            setAttribute(rdoNum1Y, "ro_auto_calc_price");
            // ro_auto_calc_price is treated as on only when it is exactly "1".
            if (_settingConverter.GetSystemValue("ro_auto_calc_price").Equals("1"))
            {
                rdoNum1Y.Checked = true;
                rdoNum1N.Checked = false;
            }
            else
            {
                rdoNum1N.Checked = true;
                rdoNum1Y.Checked = false;
            }
            //收货审核后，自动更新商品主供应商
            setAttribute(rdozidongSupY, "auto_update_supp");
            // auto_update_supp also needs an exact "1" to display as on.
            if (_settingConverter.GetSystemValue("auto_update_supp").Equals("1"))
            {
                rdozidongSupN.Checked = false;
                rdozidongSupY.Checked = true;
            }
            else
            {
                rdozidongSupN.Checked = true;
                rdozidongSupY.Checked = false;
            }

            //		收货审核后更新商品档案进价
            setAttribute(rdoPrice0Y, "pi_change_inprice");
            // Trim lets " 1" or "1 " count as on here, unlike the neighbouring settings, which are
            // compared without trimming.
            if (_settingConverter.GetSystemValue("pi_change_inprice").Trim().Equals("1"))
            {
                rdoPrice0Y.Checked = true;
                rdoPrice0N.Checked = false;

            }
            else
            {
                rdoPrice0N.Checked = true;
                rdoPrice0Y.Checked = false;
            }
            //自营收货审核后更新机构价格
            setAttribute(rdoPrice0BY, "pi_change_inprice_b");
            // pi_change_inprice_b is trimmed the same way before the "1" comparison.
            if (_settingConverter.GetSystemValue("pi_change_inprice_b").Trim().Equals("1"))
            {
                rdoPrice0BY.Checked = true;
                rdoPrice0BN.Checked = false;
            }
            else
            {
                rdoPrice0BN.Checked = true;
                rdoPrice0BY.Checked = false;
            }


            //订单收货一次
            setAttribute(rdoInOnlyOneY, "PO_stock_one-off");
            // The key contains a hyphen and mixed case. Save and SetDefault write it with the same
            // spelling that is read here.
            if (_settingConverter.GetSystemValue("PO_stock_one-off").Equals("1"))
            {
                rdoInOnlyOneY.Checked = true;
                rdoInOnlyOneN.Checked = false;
            }
            else
            {
                rdoInOnlyOneN.Checked = true;
                rdoInOnlyOneY.Checked = false;
            }

            //采购允许0进价单据入库
            setAttribute(rdoInPrice0Y, "pi_zero");
            // pi_zero counts as on only for an exact "1".
            if (_settingConverter.GetSystemValue("pi_zero").Equals("1"))
            {
                rdoInPrice0Y.Checked = true;
                rdoInPrice0N.Checked = false;
            }
            else
            {
                rdoInPrice0N.Checked = true;
                rdoInPrice0Y.Checked = false;
            }

            //按单收货实际入库数量不能大于订单数量
            setAttribute(rdoInSheetY, "PI_QtyLimit_ByOrder");
            // PI_QtyLimit_ByOrder uses the "1 means on" rule. Note that the N button is set first
            // in the Y branch, unlike most pairs; the outcome is the same.
            if (_settingConverter.GetSystemValue("PI_QtyLimit_ByOrder").Equals("1"))
            {
                rdoInSheetN.Checked = false;
                rdoInSheetY.Checked = true;
            }
            else
            {
                rdoInSheetN.Checked = true;
                rdoInSheetY.Checked = false;
            }

            //按单退货时不能多次引用原始单据
            setAttribute(rdoSheetReturnY, "get_sheet");
            // get_sheet uses the "1 means on" rule.
            if (_settingConverter.GetSystemValue("get_sheet").Equals("1"))
            {
                rdoSheetReturnN.Checked = false;
                rdoSheetReturnY.Checked = true;
            }
            else
            {
                rdoSheetReturnY.Checked = false;
                rdoSheetReturnN.Checked = true;
            }

            setAttribute(rdoPurInOutY, "pur_in_out");
            // From here on, each key is read with the two-argument call and "0" means off. Any
            // other returned value, such as "1" or "yes", shows Y.
            if (_settingConverter.GetSystemValue("pur_in_out", "0").Equals("0"))
            {
                rdoPurInOutN.Checked = true;
                rdoPurInOutY.Checked = false;
            }
            else
            {
                rdoPurInOutY.Checked = true;
                rdoPurInOutN.Checked = false;
            }


            setAttribute(rdoAllowEditPMY, "allow_edit_pm");
            // allow_edit_pm follows the same "0 means off" rule as pur_in_out.
            if (_settingConverter.GetSystemValue("allow_edit_pm", "0").Equals("0"))
            {
                rdoAllowEditPMN.Checked = true;
                rdoAllowEditPMY.Checked = false;
            }
            else
            {
                rdoAllowEditPMY.Checked = true;
                rdoAllowEditPMN.Checked = false;
            }

            setAttribute(rdoGenSheetY, "gen_sheet");
            // gen_sheet is displayed by the same rule.
            if (_settingConverter.GetSystemValue("gen_sheet", "0").Equals("0"))
            {
                rdoGenSheetN.Checked = true;
                rdoGenSheetY.Checked = false;
            }
            else
            {
                rdoGenSheetY.Checked = true;
                rdoGenSheetN.Checked = false;
            }


            setAttribute(rdoOverNotInY, "over_not_In");
            if (_settingConverter.GetSystemValue("over_not_In", "0").Equals("0"))
            {
                rdoOverNotInN.Checked = true;
                rdoOverNotInY.Checked = false;
            }
            else
            {
                rdoOverNotInY.Checked = true;
                rdoOverNotInN.Checked = false;
            }

            setAttribute(rdoPurTaxInputY, "pur_tax_input");
            // pur_tax_input uses the same rule.
            if (_settingConverter.GetSystemValue("pur_tax_input", "0").Equals("0"))
            {
                rdoPurTaxInputN.Checked = true;
                rdoPurTaxInputY.Checked = false;
            }
            else
            {
                rdoPurTaxInputY.Checked = true;
                rdoPurTaxInputN.Checked = false;
            }

            setAttribute(rdoPurGuideChangeStockY, "PurGuideAdjustBranch");
            // PurGuideAdjustBranch is shown as off only for an exact "0".
            if (_settingConverter.GetSystemValue("PurGuideAdjustBranch", "0").Equals("0"))
            {
                rdoPurGuideChangeStockN.Checked = true;
                rdoPurGuideChangeStockY.Checked = false;
            }
            else
            {
                rdoPurGuideChangeStockY.Checked = true;
                rdoPurGuideChangeStockN.Checked = false;
            }

            setAttribute(rdoCombineSplitUsePromotionY, "CombineSplitUseSale");
            // Here N is computed first and Y is its negation, so exactly one button is checked and
            // anything but "0" shows as on.
            rdoCombineSplitUsePromotionN.Checked = _settingConverter.GetSystemValue("CombineSplitUseSale", "0").Equals("0");
            rdoCombineSplitUsePromotionY.Checked = !rdoCombineSplitUsePromotionN.Checked;

            // redioButton po_sale_qty_branch
            rdoSalesQtyByBranchN.Checked = _settingConverter.GetSystemValue("po_sale_qty_branch", "0").Equals("0");
            // The sales-by-branch pair and the two pairs after it are filled without calling
            // setAttribute, so their Y buttons carry no data-id attribute.
            rdoSalesQtyByBranchY.Checked = !rdoSalesQtyByBranchN.Checked;

            // supfunds_pur_zero is shown as off only for an exact "0".
            rdoCreateFundsWithPurZeroN.Checked = this._settingConverter.GetSystemValue("supfunds_pur_zero", "0").Equals("0");
            rdoCreateFundsWithPurZeroY.Checked = !rdoCreateFundsWithPurZeroN.Checked;

            // puchase_import_price is read with the key spelled exactly as Save writes it.
            rdoImportInPriceN.Checked = this._settingConverter.GetSystemValue("puchase_import_price", "0").Equals("0");
            rdoImportInPriceY.Checked = !rdoImportInPriceN.Checked;

            #region 供应商自动生成编码
            // The stored value is either "0" for off or four slash-separated segments: mode,
            // prefix, step and digit count, the same layout Save builds. For example, "cls/2/1/6"
            // selects ddlPris index 1 and sets txtPreNum1 "2", txtSubNum "1" and txtSubNo "6".
            string strsupNO = _settingConverter.GetSystemValue("bi_auto_sup_set");
            // Both "0" and an empty string leave automatic supplier codes off.
            if (!strsupNO.Equals("0") && !string.IsNullOrEmpty(strsupNO))
            {
                rdoSupNoY.Checked = true;
                // A value with fewer than four segments makes sp[1] or sp[3] throw
                // IndexOutOfRangeException, which ends in the catch alert. For example, "gd/S/2/6"
                // selects index 0 and sets txtPreNum2 "S", step 2 and digits 6.
                string[] sp = strsupNO.Split('/');
                // Only "gd" and "cls" select a mode. Any other first segment leaves the drop-down
                // and panels as they were, but the step and digit boxes are still filled below.
                if (sp[0].Trim().Equals("gd"))
                {
                    ddlPris.SelectedIndex = 0;
                    divSub1.Visible = false;
                    divSub2.Visible = true;
                    txtPreNum2.Text = sp[1];
                    txtPreNum2.Enabled = true;
                }
                else if (sp[0].Trim().Equals("cls"))
                {
                    ddlPris.SelectedIndex = 1;
                    divSub2.Visible = false;
                    divSub1.Visible = true;
                    txtPreNum1.Text = sp[1];
                    txtPreNum1.Enabled = true;
                }
                // sp[3] is the digit count and sp[2] the step, matching the order in which Save
                // appends subNumInfo and then subInfo.
                txtSubNo.Text = sp[3];
                txtSubNum.Text = sp[2];
                // This must run after the drop-down index is set above, because ShowEnable1 uses
                // ddlPris.SelectedValue to pick which prefix box to enable.
                ShowEnable1();
            }
            else
            {
                // In the off state, the code inputs are all disabled and keep whatever text they
                // had.
                rdoSupNoN.Checked = true;
                rdoSupNoY.Checked = false;
                ShowUnEnable1();
            }
            #endregion 

            #endregion
        }
        catch
        {
            // ASP.NET emits a startup script only once per type and key, so the "SHOWd" key shows
            // this alert at most once per response.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }
    #region 窗体事件

    /// <summary>
    /// Settings are read only on the first request. On a postback, the controls come back from the
    /// posted form and view state, so the user's edits reach Save without being overwritten by
    /// stored values. RegisterJs runs on every request because registered scripts are not carried
    /// across postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Show();
            SaveCheck();
        }

        RegisterJs("SetDivHegith(2, '', 'divQuery',50);SetDivTreeHeightIn5();", Page);
    }
    /// <summary>
    ///保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // SaveCheck adds the blur handlers again before saving. Save repeats its own server-side
        // checks, so a bypassed client check is still caught there.
        SaveCheck();
        Save();
    }
    /// <summary>
    /// 默认选项
    /// </summary>
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        // SetDefault writes the defaults and refreshes the form itself, so this handler needs
        // nothing else.
        SetDefault();
    }

    protected void rdoSupNoY_CheckedChanged(object sender, EventArgs e)
    {
        // This only enables the inputs. bi_auto_sup_set changes only when Save runs.
        ShowEnable1();
    }

    protected void rdoSupNoN_CheckedChanged(object sender, EventArgs e)
    {
        // This only disables the inputs. The text in them is kept and is ignored by Save while N
        // is checked.
        ShowUnEnable1();
    }
    /// <summary>
    /// 编号变更时触发
    /// </summary>
    protected void ddlPris_SelectedIndexChanged(object sender, EventArgs e)
    {
        // This handler tests SelectedValue "0", while Show and Save go by SelectedIndex 0 and 1.
        // The two checks agree only while the first list item's value is "0". The panel being
        // hidden is not cleared, so its text survives in view state.
        if (ddlPris.SelectedValue == "0")
        {
            divSub1.Visible = false;
            divSub2.Visible = true;

            txtPreNum2.Enabled = true;
        }
        else
        {
            divSub2.Visible = false;
            divSub1.Visible = true;
            txtPreNum1.Enabled = true;

        }
    }
    #endregion

    #region 保存方法

    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {
        #region
        // Validation failures return early with an alert. Settings earlier in the sequence have by
        // then already been passed to SetSystemValue and logged, but SaveSystemValues has not run.
        // Any exception, such as Convert.ToDecimal receiving non-numeric text, is caught and
        // reported only as a generic save failure.
        try
        {
            //系统设置日志
            string ObjectType = "采购设置";
            string Oper_Comment = "";
            string Oper_Type = "U";
            string Last_Value = "";
            string Object_Code = "t_rm_vip_reference";

            //采购订单有效天数
            if (txtSheetDate.Text.Trim() == "")
            {
                // Trim makes a box holding only spaces count as empty. Returning here means
                // nothing at all is written on this click.
                Alert("采购订单有效天数不能为空,请重新输入!", this.Page);
                txtSheetDate.Focus();
                return;
            }
            else
            {
                // The decimal round trip normalises the number: "030" is stored as "30", while the
                // log text below keeps the raw "030". "12.5" stays "12.5", and text such as "abc"
                // throws a FormatException caught at the end. Parsing follows the server's current
                // culture.
                decimal a = Convert.ToDecimal(txtSheetDate.Text.Trim());
                _settingConverter.SetSystemValue("Order_Valid_Day", a.ToString());

                //操作类容
                Oper_Comment = "设置采购订单有效天数为：" + txtSheetDate.Text;
                Last_Value = txtSheetDate.Text;
                //设置日志
                _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "Order_Valid_Day");
            }

            //付款日期默认为业务发生后N天
            if (txtPayDate.Text.Trim() == "")
            {
                // Returning here happens after Order_Valid_Day has already been passed to
                // SetSystemValue and logged, but before SaveSystemValues.
                Alert("付款日期默认为业务发生后N天不能为空,请重新输入!", this.Page);
                txtPayDate.Focus();
                return;
            }
            else
            {
                // This is the same decimal normalisation as above; for example, "45" is stored as
                // "45".
                Decimal a = Convert.ToDecimal(txtPayDate.Text.Trim());
                _settingConverter.SetSystemValue("external_acc", a.ToString());

                //操作类容
                Oper_Comment = "设置付款日期默认为业务发生后天数为：" + txtPayDate.Text;
                Last_Value = txtPayDate.Text;
                //设置日志
                _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "external_acc");
            }

            //按主供应商选择商品
            if (rdoMainSupperN.Checked == true)
            {
                // Radio pairs are written as follows: N checked gives "0", Y checked gives "1",
                // and with neither checked no SetSystemValue call is made. The log below is
                // written in every case, and its text says 启用 whenever N is not checked.
                _settingConverter.SetSystemValue("supitem_ctrl", "0");
            }
            else if (rdoMainSupperY.Checked == true)
            {
                _settingConverter.SetSystemValue("supitem_ctrl", "1");
            }
            //操作类容
            Oper_Comment = "按主供应商选择商品：" + (rdoMainSupperN.Checked == true ? "不启用" : "启用");
            // Last_Value is just the readable on or off word, not the stored "0" or "1".
            Last_Value = rdoMainSupperN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "supitem_ctrl");


            //按采购收货单退货
            if (rdoSheetExitN.Checked == true)
            {
                _settingConverter.SetSystemValue("rtn_by_sheet", "0");
            }
            else if (rdoSheetExitY.Checked == true)
            {
                _settingConverter.SetSystemValue("rtn_by_sheet", "1");
            }
            //操作类容
            Oper_Comment = "按采购收货单退货：" + (rdoSheetExitN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoSheetExitN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "rtn_by_sheet");


            //按采购订单收货
            if (rdoSheetPurN.Checked == true)
            {
                _settingConverter.SetSystemValue("must_order", "0");
            }
            else if (rdoSheetPurY.Checked == true)
            {
                _settingConverter.SetSystemValue("must_order", "1");
            }
            //操作类容
            Oper_Comment = "按采购订单收货：" + (rdoSheetPurN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoSheetPurN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "must_order");

            //采购收货单按原单数量收货
            if (rdoPIByPOQtyN.Checked == true)
            {
                // pi_by_po_qty is stored from the pair that rdoSheetPur_CheckedChanged may have
                // disabled and forced to N.
                _settingConverter.SetSystemValue("pi_by_po_qty", "0");
            }
            else if (rdoPIByPOQtyY.Checked == true)
            {
                _settingConverter.SetSystemValue("pi_by_po_qty", "1");
            }
            //操作类容
            Oper_Comment = "采购收货必须按原单数量收货：" + (rdoPIByPOQtyN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoPIByPOQtyN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "pi_by_po_qty");




            //退货时价格低于成本价时提示
            if (rdoPrice1N.Checked == true)
            {
                _settingConverter.SetSystemValue("Prompt_out_avg", "0");
            }
            else if (rdoPrice1Y.Checked == true)
            {
                _settingConverter.SetSystemValue("Prompt_out_avg", "1");
            }
            //操作类容
            Oper_Comment = "退货价低于成本价时提示：" + (rdoPrice1N.Checked == true ? "不启用" : "启用");
            Last_Value = rdoPrice1N.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "Prompt_out_avg");

            //收货、退货审核后提示付款
            if (rdoAtuoPayN.Checked == true)
            {
                // Purchase_atuo_pay is written with the key spelled exactly as Show reads it.
                _settingConverter.SetSystemValue("Purchase_atuo_pay", "0");
            }
            else if (rdoAtuoPayY.Checked == true)
            {
                _settingConverter.SetSystemValue("Purchase_atuo_pay", "1");
            }
            //操作类容
            Oper_Comment = "采购收货、采购退货审核后提示付款：" + (rdoAtuoPayN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoAtuoPayN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "Purchase_atuo_pay");

            //进价高于成本价时提示
            if (rdoPrice2N.Checked == true)
            {
                _settingConverter.SetSystemValue("Prompt_in_avg", "0");
            }
            else if (rdoPrice2Y.Checked == true)
            {
                _settingConverter.SetSystemValue("Prompt_in_avg", "1");
            }
            //操作类容
            Oper_Comment = "进价高于成本价时提示：" + (rdoPrice2N.Checked == true ? "不启用" : "启用");
            Last_Value = rdoPrice2N.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "Prompt_in_avg");


            // This is a single expression, so any state other than N checked, including neither
            // button checked, stores "1".
            _settingConverter.SetSystemValue("Prompt_po_duplicate", rdoPODuplicateN.Checked ? "0" : "1");
            //操作类容
            Oper_Comment = "采购订单重复订货时提示：" + (rdoPODuplicateN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoPODuplicateN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "Prompt_po_duplicate");

            //进价高于商品档案进价时提示
            if (rdoItemPriceN.Checked == true)
            {
                _settingConverter.SetSystemValue("Prompt_ar_inprc", "0");
            }
            else if (rdoItemPriceY.Checked == true)
            {
                _settingConverter.SetSystemValue("Prompt_ar_inprc", "1");
            }
            //操作类容
            Oper_Comment = "进价高于商品档案进价时提示：" + (rdoItemPriceN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoItemPriceN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "Prompt_ar_inprc");

            //采购订单 收货生单进价高于成本价时不允许做单
            if (rdoPurCostSaveN.Checked == true)
            {
                // Noallow_in_avg and Noallow_ar_inprc below are written and logged the same way as
                // the prompt settings.
                _settingConverter.SetSystemValue("Noallow_in_avg", "0");
            }
            else if (rdoPurCostSaveY.Checked == true)
            {
                _settingConverter.SetSystemValue("Noallow_in_avg", "1");
            }
            //操作类容
            Oper_Comment = "采购订单、收货单单价高于成本价时不允许做单：" + (rdoPurCostSaveN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoPurCostSaveN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "Noallow_in_avg");

            //采购订单 收货生单进价高于商品档案进价时不允许做单
            if (rdoPurInpSaveN.Checked == true)
            {
                _settingConverter.SetSystemValue("Noallow_ar_inprc", "0");
            }
            else if (rdoPurInpSaveY.Checked == true)
            {
                _settingConverter.SetSystemValue("Noallow_ar_inprc", "1");
            }
            //操作类容
            Oper_Comment = "采购订单、收货单单价高于商品档案进价时不允许做单：" + (rdoPurInpSaveN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoPurInpSaveN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "Noallow_ar_inprc");

            //收货单按数量与总价自动计算单价
            if (rdoNum1N.Checked == true)
            {
                _settingConverter.SetSystemValue("ro_auto_calc_price", "0");
            }
            else if (rdoNum1Y.Checked == true)
            {
                _settingConverter.SetSystemValue("ro_auto_calc_price", "1");
            }
            //操作类容
            Oper_Comment = "收货单按数量与总价自动计算单价：" + (rdoNum1N.Checked == true ? "不启用" : "启用");
            Last_Value = rdoNum1N.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "ro_auto_calc_price");

            //收货审核后，自动更新商品主供应商
            _settingConverter.GetSystemValue("auto_update_supp", "0");
            if (rdozidongSupN.Checked == true)
            {
                _settingConverter.SetSystemValue("auto_update_supp", "0");

            }
            else if (rdozidongSupY.Checked == true)
            {
                _settingConverter.SetSystemValue("auto_update_supp", "1");
            }
            //操作类容
            Oper_Comment = "收货审核后，自动更新商品主供应商：" + (rdozidongSupN.Checked == true ? "不启用" : "启用");
            Last_Value = rdozidongSupN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "auto_update_supp");

            _settingConverter.GetSystemValue("pi_change_inprice", "0");
            if (rdoPrice0N.Checked == true)
            {
                // The key is written as "0" or "1" with no spaces, so Show's Trim is only needed
                // for values set elsewhere.
                _settingConverter.SetSystemValue("pi_change_inprice", "0");

            }
            else if (rdoPrice0Y.Checked == true)
            {
                _settingConverter.SetSystemValue("pi_change_inprice", "1");
            }
            //操作类容
            Oper_Comment = "收货审核后更新商品档案进价：" + (rdoPrice0N.Checked == true ? "不启用" : "启用");
            Last_Value = rdoPrice0N.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "pi_change_inprice");

            _settingConverter.GetSystemValue("pi_change_inprice_b", "0");
            if (rdoPrice0BN.Checked == true)
            {
                _settingConverter.SetSystemValue("pi_change_inprice_b", "0");
            }
            else if (rdoPrice0BY.Checked == true)
            {
                _settingConverter.SetSystemValue("pi_change_inprice_b", "1");
            }
            //操作类容
            Oper_Comment = "自营店收货审核后更新机构价格：" + (rdoPrice0BN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoPrice0BN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "pi_change_inprice_b");


            //订单收货一次
            if (rdoInOnlyOneN.Checked == true)
            {
                // The hyphenated key is written with the same spelling Show and SetDefault use.
                _settingConverter.SetSystemValue("PO_stock_one-off", "0");
            }
            else if (rdoInOnlyOneY.Checked == true)
            {
                _settingConverter.SetSystemValue("PO_stock_one-off", "1");
            }
            //操作类容
            Oper_Comment = "采购订单只允许入库一次：" + (rdoInOnlyOneN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoInOnlyOneN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "PO_stock_one-off");

            //采购允许0进价单据入库
            if (rdoInPrice0N.Checked == true)
            {
                _settingConverter.SetSystemValue("pi_zero", "0");
            }
            else
                if (rdoInPrice0Y.Checked == true)
                {
                    _settingConverter.SetSystemValue("pi_zero", "1");
                }
            //操作类容
            Oper_Comment = "采购收货允许0进价商品入库：" + (rdoInPrice0N.Checked == true ? "不启用" : "启用");
            Last_Value = rdoInPrice0N.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "pi_zero");

            //按单收货实际入库数量不能大于订单数量
            if (rdoInSheetN.Checked == true)
            {
                // PI_QtyLimit_ByOrder is written by the same two-way pattern.
                _settingConverter.SetSystemValue("PI_QtyLimit_ByOrder", "0");
            }
            else if (rdoInSheetY.Checked == true)
            {
                _settingConverter.SetSystemValue("PI_QtyLimit_ByOrder", "1");
            }
            //操作类容
            Oper_Comment = "按单收货实际入库数量不能大于订单数量：" + (rdoInSheetN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoInSheetN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "PI_QtyLimit_ByOrder");

            //按单退货时不能多次引用原始单据
            if (rdoSheetReturnN.Checked == true)
            {
                _settingConverter.SetSystemValue("get_sheet", "0");
            }
            else if (rdoSheetReturnY.Checked == true)
            {
                _settingConverter.SetSystemValue("get_sheet", "1");
            }
            //操作类容
            Oper_Comment = "按单退货时不能多次引用原始单据：" + (rdoSheetReturnN.Checked == true ? "不启用" : "启用");
            Last_Value = rdoSheetReturnN.Checked == true ? "不启用" : "启用";
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "get_sheet");          

            // This pair and the next four settings, pur_in_out through pur_tax_input, use the same
            // two-way write but have no GetOperLog call, so changes to them leave no log entry.
            if (rdoPurInOutN.Checked == true)
            {
                _settingConverter.SetSystemValue("pur_in_out", "0");
            }
            else if (rdoPurInOutY.Checked == true)
            {
                _settingConverter.SetSystemValue("pur_in_out", "1");
            }

            if (rdoAllowEditPMN.Checked == true)
            {
                _settingConverter.SetSystemValue("allow_edit_pm", "0");
            }
            else if (rdoAllowEditPMY.Checked == true)
            {
                _settingConverter.SetSystemValue("allow_edit_pm", "1");
            }

            if (rdoGenSheetN.Checked == true)
            {
                _settingConverter.SetSystemValue("gen_sheet", "0");
            }
            else if (rdoGenSheetY.Checked == true)
            {
                _settingConverter.SetSystemValue("gen_sheet", "1");
            }

            if (rdoOverNotInN.Checked == true)
            {
                _settingConverter.SetSystemValue("over_not_In", "0");
            }
            else if (rdoOverNotInY.Checked == true)
            {
                _settingConverter.SetSystemValue("over_not_In", "1");
            }

            if (rdoPurTaxInputN.Checked == true)
            {
                _settingConverter.SetSystemValue("pur_tax_input", "0");
            }
            else if (rdoPurTaxInputY.Checked == true)
            {
                _settingConverter.SetSystemValue("pur_tax_input", "1");
            }
          
            // PurGuideAdjustBranch is written and then logged.
            if (rdoPurGuideChangeStockN.Checked == true)
            {
                _settingConverter.SetSystemValue("PurGuideAdjustBranch", "0");
            }
            else if (rdoPurGuideChangeStockY.Checked == true)
            {
                _settingConverter.SetSystemValue("PurGuideAdjustBranch", "1");
            }

            // This entry uses 禁用 as its off word, not the 不启用 used by the other entries.
            Oper_Comment = string.Format("采购向导可调整机构仓库：{0}", rdoPurGuideChangeStockN.Checked == true ? "禁用" : "启用");
            Last_Value = rdoPurGuideChangeStockN.Checked == true ? "禁用" : "启用";
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "PurGuideAdjustBranch");

            //捆绑商品拆分应用商品促销价格
            _settingConverter.SetSystemValue("CombineSplitUseSale", rdoCombineSplitUsePromotionY.Checked == true ? "1" : "0");
            // Here the stored value is decided by Y: Y checked stores "1" and anything else stores
            // "0". Neither button checked therefore gives "0", the opposite fallback of
            // Prompt_po_duplicate.
            Oper_Comment = string.Format("捆绑商品拆分应用促销进价：{0}", rdoCombineSplitUsePromotionY.Checked == true ? "启用" : "不启用");
            Last_Value = rdoCombineSplitUsePromotionY.Checked == true ? "启用" : "不启用";
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "CombineSplitUseSale");

            //采购销量按分店统计
            if (rdoSalesQtyByBranchN.Checked == true)
            {
                // po_sale_qty_branch is written by the two-way pattern, so neither button checked
                // leaves it unchanged.
                _settingConverter.SetSystemValue("po_sale_qty_branch", "0");
            }
            else if (rdoSalesQtyByBranchY.Checked == true)
            {
                _settingConverter.SetSystemValue("po_sale_qty_branch", "1");
            }
            Oper_Comment = string.Format("给分店做采购时商品参考信息销量按分店统计：{0}", rdoSalesQtyByBranchY.Checked == true ? "启用" : "不启用");
            Last_Value = rdoSalesQtyByBranchN.Checked == true ? "不启用" : "启用";
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "po_sale_qty_branch");

            //采购收货/退货单据金额为零可生成供应商账款
            if (rdoCreateFundsWithPurZeroY.Checked == true)
            {
                // Only Y checked stores "1"; every other state, including neither checked, stores
                // "0".
                _settingConverter.SetSystemValue("supfunds_pur_zero", "1");
            }
            else
            {
                _settingConverter.SetSystemValue("supfunds_pur_zero", "0");
            }
            Oper_Comment = string.Format("采购收货/退货单据金额为零可生成供应商账款：{0}",
            rdoCreateFundsWithPurZeroY.Checked == true ? "启用" : "不启用");
            Last_Value = rdoCreateFundsWithPurZeroY.Checked == true ? "启用" : "不启用";
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "supfunds_pur_zero");

            //采购单据导入时以导入单据的价格为准
            if (rdoImportInPriceY.Checked == true)
            {
                // The same Y-decides rule applies to puchase_import_price.
                _settingConverter.SetSystemValue("puchase_import_price", "1");
            }
            else
            {
                _settingConverter.SetSystemValue("puchase_import_price", "0");
            }
            Oper_Comment = string.Format("采单据导入时以导入单据的价格为准：{0}",
            rdoImportInPriceY.Checked == true ? "启用" : "不启用");
            Last_Value = rdoImportInPriceY.Checked == true ? "启用" : "不启用";
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "puchase_import_price");

            #region 供应商自动生成编码设置
            // defInfo starts at "0", the off value Show recognises. It stays "0" if ddlPris is at
            // neither index 0 nor 1.
            string defInfo = "0";
            if (rdoSupNoY.Checked == true)
            {
                // This re-enables the inputs to match the current mode, so they remain editable if
                // a check below returns early.
                ShowEnable1();

                //编码位数--INT类型
                if (string.IsNullOrEmpty(txtSubNo.Text.Trim()))
                {
                    Alert("请输入编码位数！", this.Page);
                    txtSubNo.Focus();
                    return;
                }
                // subInfo is the total code length; the range check below accepts 0 through 8.
                int subInfo = 0;
                if (!int.TryParse(txtSubNo.Text.Trim(), out subInfo))
                {
                    Alert("编码位数请输入1-8之间的正整数！", this.Page);
                    txtSubNo.Focus();
                    return;
                }
                // For example, "9" or "-1" are rejected here, while "6" passes.
                if (subInfo < 0 || subInfo > 8)
                {
                    Alert("编码位数不能大于8位！", this.Page);
                    txtSubNo.Focus();
                    return;
                }

                //顺序号步长--INT类型 顺序号步长为1-100之间的正整数整数，会出现0001,0003,0005.....
                if (string.IsNullOrEmpty(txtSubNum.Text.Trim()))
                {
                    Alert("请输入顺序号步长！", this.Page);
                    txtSubNum.Focus();
                    return;
                }
                // The step only has to parse as an int to be accepted.
                int subNumInfo = 0;
                if (!int.TryParse(txtSubNum.Text.Trim(), out subNumInfo))
                {
                    Alert("顺序号步长必须为1-100之间的正整数！", this.Page);
                    txtSubNum.Focus();
                    return;
                }

                // Index 1 is the "cls" mode, in which the prefix is a number of leading digits
                // rather than fixed text.
                if (ddlPris.SelectedIndex == 1)
                {
                    //"cls"代表--区域编码/前缀+顺序号--区域编码/前缀位数--INT类型
                    defInfo = "cls/";
                    if (string.IsNullOrEmpty(txtPreNum1.Text.Trim()))
                    {
                        Alert("请输入区域编码前缀位数！", this.Page);
                        txtPreNum1.Focus();
                        return;
                    }
                    int prefixDigits = 0;
                    if (!int.TryParse(txtPreNum1.Text.Trim(), out prefixDigits))
                    {
                        Alert("区域编码前缀位数必须为1-2之间的正整数！", this.Page);
                        txtPreNum1.Focus();
                        return;
                    }

                    // The prefix length must be 1 or 2.
                    if (prefixDigits <= 0 || prefixDigits > 2)
                    {
                        Alert("区域编码前缀位数必须为1-2之间的正整数！", this.Page);
                        txtPreNum1.Focus();
                        return;
                    }

                    // The prefix must leave room for the sequence part. For example, digits 2 with
                    // prefix 2 are rejected, while digits 6, prefix 2 and step 1 give "cls/2/1/6".
                    if (subInfo <= prefixDigits)
                    {
                        Alert("前缀使用区域编码位数必须小于编码位数！", this.Page);
                        txtPreNum1.Focus();
                        return;
                    }
                    // Appending ints to the string uses their decimal text, giving the slash
                    // layout that Show splits.
                    defInfo = defInfo + prefixDigits + "/" + subNumInfo + "/" + subInfo;
                }
                else if (ddlPris.SelectedIndex == 0)
                {
                    //gd代表--固定编码值+自定义前缀+顺序号 --固定编码值位数--STRING类型
                    if (string.IsNullOrEmpty(txtPreNum2.Text) || txtPreNum2.Text.Trim() == "")
                    {
                        Alert("请输入固定编码值！", this.Page);
                        txtPreNum2.Focus();
                        return;
                    }
                    // The fixed text must be shorter than the total length. For example, "AB" with
                    // digits 2 is rejected, while "AB" with digits 6 and step 2 gives "gd/AB/2/6".
                    if (txtPreNum2.Text.Trim().Length >= subInfo)
                    {
                        Alert("固定编码位数不能大于或等于编码位数！", this.Page);
                        txtPreNum2.Focus();
                        return;
                    }
                    defInfo = "gd/" + txtPreNum2.Text.Trim() + "/" + subNumInfo + "/" + subInfo;
                }
                // bi_auto_sup_set is written only once every check above has passed.
                _settingConverter.SetSystemValue("bi_auto_sup_set", defInfo);
                //操作类容
                Oper_Comment = string.Format("自动生成供应商编码：启用，编号位数：{0}，顺序号步长：{1}", txtSubNo.Text, txtSubNum.Text);
                Last_Value = "启用";
            }
            else
            {
                // The off choice stores "0" without checking any of the code inputs.
                defInfo = "0";
                _settingConverter.SetSystemValue("bi_auto_sup_set", defInfo);
                //操作类容
                Oper_Comment = "自动生成供应商编码：不启用";
                Last_Value = "不启用";
            }
            //设置日志
            _settingConverter.GetOperLog(ObjectType, Oper_Comment, Oper_Type, Last_Value, Object_Code, "bi_auto_sup_set");
            #endregion

            //更新系统设置
            ResultResponse<bool> eu = _settingConverter.SaveSystemValues();
            // SaveSystemValues returns a ResultResponse<bool>. Its IsSuccess decides between the
            // fixed success text and the message it carries.
            if (eu.IsSuccess)
            {
                var message = "保存成功！";
                Alert(message, this.Page);
            }
            else
            {
                Alert(eu.Message, this.Page);
            }
        }
        catch
        {
            // The exception detail is dropped here, unlike SetDefault, which appends ex.Message to
            // its alert.
            Alert("保存失败！", this.Page);
        }
        #endregion
    }
    /// <summary>
    /// 默认选项
    /// </summary>
    public void SetDefault()
    {
        #region
        // Only the keys named below are reset. pi_by_po_qty, Purchase_atuo_pay,
        // Prompt_po_duplicate, pi_change_inprice_b, get_sheet, allow_edit_pm, gen_sheet,
        // pur_tax_input, supfunds_pur_zero and puchase_import_price keep their stored values,
        // which Show then redisplays. No log entries are written.
        try
        {
            //采购订单有效天数
            _settingConverter.SetSystemValue("Order_Valid_Day", "30");
            // 付款日期默认为业务发生后N天
            _settingConverter.SetSystemValue("external_acc", "30");
            //按主供应商选择商品
            _settingConverter.SetSystemValue("supitem_ctrl", "0");
            //按采购收货单退货
            _settingConverter.SetSystemValue("rtn_by_sheet", "0");
            //按采购订单收货
            _settingConverter.SetSystemValue("must_order", "0");
            //退货时价格低于成本价时提示
            _settingConverter.SetSystemValue("Prompt_out_avg", "1");
            //进价高于成本价时提示
            _settingConverter.SetSystemValue("Prompt_in_avg", "1");
            //采购订单 收货生单进价高于成本价时不允许做单
            _settingConverter.SetSystemValue("Noallow_in_avg", "0");
            //进价高于商品档案进价时提示
            _settingConverter.SetSystemValue("Prompt_ar_inprc", "1");
            //采购订单 收货生单进价高于商品档案进价时不允许做单
            _settingConverter.SetSystemValue("Noallow_ar_inprc", "0");
            //收货单按数量与总价自动计算单价
            _settingConverter.SetSystemValue("ro_auto_calc_price", "0");
            //收货审核后，自动更新商品主供应商
            _settingConverter.SetSystemValue("auto_update_supp", "0");
            //收货审核后更新商品档案进价
            _settingConverter.SetSystemValue("pi_change_inprice", "0");
            //订单收货一次
            _settingConverter.SetSystemValue("PO_stock_one-off", "0");
            //采购允许0进价单据入库
            _settingConverter.SetSystemValue("pi_zero", "0");
            //按单收货实际入库数量不能大于订单数量
            _settingConverter.SetSystemValue("PI_QtyLimit_ByOrder", "0");
            //是否按单收货
            _settingConverter.SetSystemValue("pur_in_out", "0");
            //订单收货只允许一次
            _settingConverter.SetSystemValue("over_not_In", "0");

            //采购好收货向导是否可以调整机构和仓库默认第二阶段为禁用
            _settingConverter.SetSystemValue("PurGuideAdjustBranch", "0");

            //捆绑商品参考组合拆分价格是否应用促销活动价格
            _settingConverter.SetSystemValue("CombineSplitUseSale", "0");

            //采购单据生成时，商品参考信息中的销量是否按当前分店统计
            _settingConverter.SetSystemValue("po_sale_qty_branch", "0");

            //供应商自动编码
            _settingConverter.SetSystemValue("bi_auto_sup_set", "0");

            // The returned result is not inspected, so the success alert follows unless something
            // throws. Show catches its own errors, so a display failure produces its own alert and
            // is still followed by the success message.
            _settingConverter.SaveSystemValues();
            //刷新显示
            Show();
            // Show has run before this point, so the form already reflects the values read back
            // after the reset.
            Alert("还原默认成功！", this.Page);
        }
        catch (Exception ex)
        {
            // Unlike Save, the failure alert includes the exception message after a line break.
            Alert("还原默认失败！\n" + ex.Message, this.Page);
        }
        #endregion
    }
    /// <summary>
    /// 添加前端验证
    /// </summary>
    public void SaveCheck()
    {
        // The second argument to the client-side checkObject function selects which check it
        // applies. The two day boxes share the same check.
        txtSheetDate.Attributes.Add("onblur", "checkObject(this,2)");//采购订单有效天数
        txtPayDate.Attributes.Add("onblur", "checkObject(this,2)");//付款日期默认为业务发生后N天

        // The cls prefix-length box gets a different check from the day boxes.
        txtPreNum1.Attributes.Add("onblur", "checkObject(this,27)");//编号前缀位数
    }

    /// <summary>
    /// 设置系统赋值后，供应商自动生成编码为使用状态
    /// </summary>
    public void ShowEnable1()
    {
        //供应商自动编码的选择方法为可访问状态
        txtSubNo.Enabled = true;
        // ShowEnable1 enables the digit box, the step box and the drop-down, plus the one prefix
        // box that matches the mode: SelectedValue "0" (gd) enables txtPreNum2; any other value
        // enables txtPreNum1. The other prefix box is disabled.
        txtSubNum.Enabled = true;
        ddlPris.Enabled = true;
        if (ddlPris.SelectedValue == "0")
        {
            txtPreNum2.Enabled = true;
            // Disabling the cls box keeps only the gd prefix editable.
            txtPreNum1.Enabled = false;
        }
        else
        {
            txtPreNum1.Enabled = true;
            txtPreNum2.Enabled = false;
        }
    }

    /// <summary>
    /// 设置RadioButton选项不选中后，供应商自动生成编码为禁用状态
    /// </summary>
    public void ShowUnEnable1()
    {
        //供应商自动编码的选择方法为不可访问状态
        txtSubNo.Enabled = false;
        // Both branches disable both prefix boxes, so the result does not depend on the drop-down;
        // every supplier-code input ends up disabled.
        txtSubNum.Enabled = false;
        ddlPris.Enabled = false;
        if (ddlPris.SelectedValue == "0")
        {
            txtPreNum2.Enabled = false;
            txtPreNum1.Enabled = false;
        }
        else
        {
            txtPreNum1.Enabled = false;
            txtPreNum2.Enabled = false;
        }
    }
     #endregion

    /// <summary>
    /// 采购订单入库方法时选择采购订单
    /// </summary>
    protected void rdoSheetPur_CheckedChanged(object sender, EventArgs e)
    {
        // This ties the pi_by_po_qty pair to must_order. Turning must_order on enables that pair
        // and checks Y. Turning it off disables the pair and forces N, so the next Save stores
        // pi_by_po_qty as "0".
        if(rdoSheetPurY.Checked ==true)
        {
            rdoPIByPOQtyY.Enabled =true ;
            rdoPIByPOQtyN.Enabled =true ;
            // Switching must_order on always selects Y for pi_by_po_qty, replacing any earlier
            // choice in that pair.
            rdoPIByPOQtyY.Checked = true;
            rdoPIByPOQtyN.Checked = false;
        }
        else
        {
            rdoPIByPOQtyY.Enabled =false ;
            rdoPIByPOQtyN.Enabled = false ;
            // Forcing N while the pair is disabled lets Save's two-way write find N checked and
            // store "0".
            rdoPIByPOQtyY.Checked = false;
            rdoPIByPOQtyN.Checked = true;
        }     
    }
}
