/*
 * Code-behind for an ASP.NET Web Forms settings page that shows, checks, saves and resets sheet
 * and POS barcode system values through one SettingConverter per page instance, built with a fixed
 * key list. On the first request Show reads each key and maps its value into radio-button pairs
 * and numeric text boxes. A save postback runs btnSave_Click, which checks the barcode fields and
 * then lets Save write every control back, log most changes and commit with one SaveSystemValues
 * call. The restore button writes a fixed set of defaults, commits them and calls Show again. Two
 * CheckedChanged handlers enable or disable dependent controls by the same rules Show applies when
 * loading.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Common;

public partial class ProCode_Adm_SheetSetting : BasePage
{
    /// <summary>
    /// Built with SysList even though that field is declared below it: static initializers run
    /// before any instance exists, so the list is already filled here.
    /// </summary>
    SettingConverter _settingConverter = new SettingConverter(SysList);
    /// <summary>
    /// Fifteen keys in mixed case, handed to the converter at construction; print_so_title, which
    /// Show and Save also use, is not among them.
    /// </summary>
    private static List<string> SysList = new List<string>() { "SHEET_AUTO_SAVE", 
        "SHEET_QTY_AMT", "PROMPT_APPROVE", "SHOW_NONINVENTORY", "SHEET_VIEW_RIGHT", "POS_PLU_FRESHNO", "POS_PLU_FRESHAMT", 
        "POS_PLU_FRESHQTY","POS_PLU_FRESHQTY_JS","POS_WGTXSW_FORMAT", "POS_PLU_ID_FORMAT", "posprint_font_size", 
        "SHEET_NO_LARGE_QTY", "sheet_no_edit_large_qty", "POS_PRINT_SHOW_SEND" };

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Show runs only on the first request; on a postback the controls keep the user's posted
        // values, which the click handlers run after Page_Load and must read unchanged.
        if (!IsPostBack)
        {
            Show();
        }
        // Registered on every request, postbacks included, so the client layout script runs after
        // each round trip.
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);", this.Page);
    }

    /// <summary>
    /// 单据保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Checks run in a fixed order; the first failure alerts, focuses its box and returns, so
        // Save is reached only when every check passes.
        string cWgtItemId = "";
        cWgtItemId = txtFreshNo.Text.Trim();
        // Only the trimmed length is tested: any two characters pass, digits or not.
        if (cWgtItemId.Length != 2)
        {
            Alert("电子秤条码标识长度必须为2位!", this.Page);
            txtFreshNo.Focus();
            return;
        }
        int Len = 0;
        // The weight length matters only for the identifier+PLU+weight format, so it is checked
        // only when that radio is chosen; when the other one is chosen the box is ignored here but
        // is still appended to the saved format string.
        if (rdoCodeFmtY.Checked)
        {
            // int.TryParse accepts leading and trailing spaces, so " 5" passes although this box
            // is not trimmed.
            if (!int.TryParse(txtWgtLen.Text, out Len))
            {
                Alert("'重量长度值不正确!", this.Page);
                txtWgtLen.Focus();
                return;
            }
            // Allowed range is 1 to 9; 0 is rejected, unlike the precision fields below, which
            // accept 0.
            if (Len <= 0 || Len > 9)
            {
                Alert("重量长度值必须为1至9之间的数值!", this.Page);
                txtWgtLen.Focus();
                return;
            }
        }

        Len = 0;
        // txtFreshAmt must be 0 to 3, txtFreshWgt 0 to 4, txtFreshQty 0 to 4 and txtWgtxsw 0 to 3;
        // Show can load larger stored values, and those must be edited down before a save passes.
        if (!int.TryParse(txtFreshAmt.Text, out Len))
        {
            Alert("金额精度值不正确!", this.Page);
            txtFreshAmt.Focus();
            return;
        }
        if (Len < 0 || Len > 3)
        {
            Alert("金额精度值必须为0至3之间的数值!", this.Page);
            txtFreshAmt.Focus();
            return;
        }

        Len = 0;
        if (!int.TryParse(txtFreshWgt.Text, out Len))
        {
            Alert("重量精度值不正确!", this.Page);
            txtFreshWgt.Focus();
            return;
        }
        if (Len < 0 || Len > 4)
        {
            Alert("重量精度值必须为0至4之间的数值!", this.Page);
            txtFreshWgt.Focus();
            return;
        }

        Len = 0;
        if (!int.TryParse(txtFreshQty.Text, out Len))
        {
            Alert("计数精度值不正确!", this.Page);
            txtFreshQty.Focus();
            return;
        }
        if (Len < 0 || Len > 4)
        {
            Alert("计数精度值必须为0至4之间的数值!", this.Page);
            txtFreshQty.Focus();
            return;
        }

        Len = 0;
        if (!int.TryParse(txtWgtxsw.Text, out Len))
        {
            Alert("称重商品小计金额小数位不正确!", this.Page);
            txtWgtxsw.Focus();
            return;
        }
        if (Len < 0 || Len > 3)
        {
            Alert("称重商品小计金额小数位必须为0至3之间的数值!", this.Page);
            txtWgtxsw.Focus();
            return;
        }

        // The font size box has no check here, so its trimmed text goes to Save as entered.
        Save();
    }

    /// <summary>
    /// 默认恢复
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        // SetDefault writes, commits and reloads on its own, without the checks btnSave_Click
        // applies.
        SetDefault();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        // One try covers every control: if any read throws, the controls after it keep their
        // previous state and only the generic alert below appears.
        try
        {
            // Only the "0" case is handled; any other value leaves both auto-save radios as they
            // were, which on a first request is their markup state.
            if (_settingConverter.GetSystemValue("sheet_auto_save").Equals("0"))
            {
                rdoSheetAutoSaveY.Checked = false;
                rdoSheetAutoSaveN.Checked = true;
            }
            //此处采用的意思是，设置是否启用审核提示
            if (_settingConverter.GetSystemValue("Prompt_approve").Equals("0"))
            {
                rdoSheetApproveN.Checked = true;
                rdoSheetApproveY.Checked = false;
            }
            else
            {
                rdoSheetApproveY.Checked = true;
                rdoSheetApproveN.Checked = false;
            }

            // For the two-way keys from here on, exactly "1" selects Yes and any other value,
            // including a missing one, selects No.
            if (_settingConverter.GetSystemValue("print_so_title").Equals("1"))
            {
                rdoSheetTitleY.Checked = true;
                rdoSheetTitleN.Checked = false;
            }
            else
            {
                rdoSheetTitleN.Checked = true;
                rdoSheetTitleY.Checked = false;
            }

            if (_settingConverter.GetSystemValue("sheet_view_right").Equals("1"))
            {
                rodSheetViewControlY.Checked = true;
                rodSheetViewControlN.Checked = false;
            }
            else
            {
                rodSheetViewControlN.Checked = true;
                rodSheetViewControlY.Checked = false;
            }
            if (_settingConverter.GetSystemValue("sheet_qty_amt").Equals("1"))
            {
                rdoQtyAmtY.Checked = true;
                rdoQtyAmtN.Checked = false;
            }
            else
            {
                rdoQtyAmtN.Checked = true;
                rdoQtyAmtY.Checked = false;
            }

            if (_settingConverter.GetSystemValue("pos_print_show_send").Equals("1"))
            {
                rdoPOSPrintShowSendY.Checked = true;
                rdoPOSPrintShowSendN.Checked = false;
            }
            else
            {
                rdoPOSPrintShowSendN.Checked = true;
                rdoPOSPrintShowSendY.Checked = false;
            }


            //隐藏大额单据字符数量
            if (_settingConverter.GetSystemValue("sheet_no_large_qty").Equals("1"))
            {
                rdoSheetNoShowLargeY.Checked = true;
                rdoSheetNoShowLargeN.Checked = false;

                // Hiding large quantities locks the edit choice to No and skips reading
                // sheet_no_edit_large_qty, the same rule rdoSheetNoShowLarge_CheckedChanged
                // applies on the client's change.
                rdoEditLargeQtyY.Enabled = false;
                rdoEditLargeQtyN.Enabled = false;

                rdoEditLargeQtyN.Checked = true;
                rdoEditLargeQtyY.Checked = false;
            }
            else
            {
                rdoSheetNoShowLargeN.Checked = true;
                rdoSheetNoShowLargeY.Checked = false;

                rdoEditLargeQtyY.Enabled = true;
                rdoEditLargeQtyN.Enabled = true;

                if (_settingConverter.GetSystemValue("sheet_no_edit_large_qty").Equals("1"))
                {
                    rdoEditLargeQtyY.Checked = true;
                    rdoEditLargeQtyN.Checked = false;
                }
                else
                {
                    rdoEditLargeQtyN.Checked = true;
                    rdoEditLargeQtyY.Checked = false;
                }

            }

            string strValue = "";
            // The default "1" means a missing show_noninventory key shows Yes; the N radio is
            // always the opposite of Y.
            rdoShowNonInventoryY.Checked = _settingConverter.GetSystemValue("show_noninventory", "1").Equals("1");
            rdoShowNonInventoryN.Checked = !rdoShowNonInventoryY.Checked;

            strValue = "";
            // The font size is shown as stored, with no parsing or range check.
            strValue = _settingConverter.GetSystemValue("posprint_font_size", "12");
            this.txtSheetPosPrintFontSize.Text = strValue;

            strValue = "";
            strValue = _settingConverter.GetSystemValue("pos_plu_freshno", "22");
            // Any stored identifier that is not exactly two characters is replaced by "22", so the
            // length check in btnSave_Click passes if the page is saved unchanged.
            if (strValue.Length != 2)
            {
                strValue = "22";
            }
            this.txtFreshNo.Text = strValue;

            strValue = "";
            int Len = 0;

            strValue = _settingConverter.GetSystemValue("pos_plu_freshamt", "2");
            // A value that does not parse leaves Len at 0 and negatives are raised to 0, but there
            // is no upper limit: a stored "7" shows as 7 and is rejected on the next save.
            int.TryParse(strValue, out Len);
            if (Len < 0)
            {
                Len = 0;
            }
            this.txtFreshAmt.Text = Len.ToString();

            strValue = "";
            Len = 0;

            // Note the pairing: pos_plu_freshqty fills the weight-precision box and
            // pos_plu_freshqty_js fills the count-precision box, the same pairing Save uses.
            strValue = _settingConverter.GetSystemValue("pos_plu_freshqty", "2");
            int.TryParse(strValue, out Len);
            if (Len < 0)
            {
                Len = 0;
            }
            this.txtFreshWgt.Text = Len.ToString();

            strValue = "";
            Len = 0;

            strValue = _settingConverter.GetSystemValue("pos_plu_freshqty_js", "0");
            int.TryParse(strValue, out Len);
            if (Len < 0)
            {
                Len = 0;
            }
            this.txtFreshQty.Text = Len.ToString();

            strValue = "";
            Len = 0;

            strValue = _settingConverter.GetSystemValue("pos_wgtxsw_format", "2");
            int.TryParse(strValue, out Len);
            if (Len < 0)
            {
                Len = 0;
            }
            this.txtWgtxsw.Text = Len.ToString();

            strValue = "";
            Len = 0;
            // Stored as "flag/length": the first character is the format flag, the second a
            // separator, the rest the weight length; default "0/5".
            strValue = _settingConverter.GetSystemValue("pos_plu_id_format", "0/5");
            if (strValue.Length > 1)
            {
                // Example: "1/6" selects Yes, enables txtWgtLen and parses "6"; "0/5" selects No
                // and disables the box, yet still shows 5 in it.
                if (strValue.Substring(0, 1).Equals("1"))
                {
                    rdoCodeFmtY.Checked = true;
                    rdoCodeFmtN.Checked = false;
                    txtWgtLen.Enabled = true;
                }
                else
                {
                    rdoCodeFmtY.Checked = false;
                    rdoCodeFmtN.Checked = true;
                    txtWgtLen.Enabled = false;
                }

                // Substring(2) skips flag and separator; for a two-character value such as "1/" it
                // is empty, TryParse fails and Len stays 0.
                int.TryParse(strValue.Substring(2), out Len);
            }
            else
            {
                // A value of zero or one character selects No and shows length 0.
                rdoCodeFmtY.Checked = false;
                rdoCodeFmtN.Checked = true;
                txtWgtLen.Enabled = false;
            }
            txtWgtLen.Text = Len.ToString();
        }
        catch
        {
            // Registered through ScriptManager under the key "SHOWd", so the alert is delivered by
            // an UpdatePanel partial postback as well.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    /// <summary>
    /// 单据保存
    /// </summary>
    public void Save()
    {
        try
        {

            // aName, cType and strModule are shared by every log entry below, while bDesc and
            // dRemark are rebuilt before each GetOperLog call.
            String aName = "系统设置", bDesc = "", cType = "U", dRemark = "", strModule = "t_sys_system";

            // sheet_auto_save is always written: anything other than N stores "1".
            if (rdoSheetAutoSaveN.Checked)
            {
                _settingConverter.SetSystemValue("sheet_auto_save", "0");
            }
            else
            {
                _settingConverter.SetSystemValue("sheet_auto_save", "1");
            }

            // In the else-if pairs below, a key is written only when one of its two radios is
            // checked; if neither is, the key is left untouched.
            if (rdoQtyAmtN.Checked)
            {
                _settingConverter.SetSystemValue("sheet_qty_amt", "0");
            }
            else if (rdoQtyAmtY.Checked)
            {
                _settingConverter.SetSystemValue("sheet_qty_amt", "1");
            }

            if (rdoPOSPrintShowSendN.Checked)
            {
                _settingConverter.SetSystemValue("pos_print_show_send", "0");
            }
            else if (rdoPOSPrintShowSendY.Checked)
            {
                _settingConverter.SetSystemValue("pos_print_show_send", "1");
            }

            if (rdoSheetNoShowLargeN.Checked)
            {
                _settingConverter.SetSystemValue("sheet_no_large_qty", "0");
            }
            else if (rdoSheetNoShowLargeY.Checked)
            {
                _settingConverter.SetSystemValue("sheet_no_large_qty", "1");
            }

            // sheet_auto_save, sheet_qty_amt, pos_print_show_send, sheet_no_large_qty and
            // sheet_no_edit_large_qty are written without a GetOperLog entry; the keys from
            // Prompt_approve onward each get one.
            if (rdoEditLargeQtyN.Checked)
            {
                _settingConverter.SetSystemValue("sheet_no_edit_large_qty", "0");
            }
            else if (rdoEditLargeQtyY.Checked)
            {
                _settingConverter.SetSystemValue("sheet_no_edit_large_qty", "1");
            }
            if (rdoSheetApproveN.Checked)
            {
                _settingConverter.SetSystemValue("Prompt_approve", "0");
            }
            else if (rdoSheetApproveY.Checked)
            {
                _settingConverter.SetSystemValue("Prompt_approve", "1");
            }

            bDesc = "单据保存后提示审核:" + (rdoSheetApproveN.Checked ? "不启用" : "启用");
            dRemark = rdoSheetApproveN.Checked ? "不启用" : "启用";
            // The log text follows the N radio, so with neither radio checked the log says enabled
            // while the stored key is left unchanged.
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "Prompt_approve");


            _settingConverter.SetSystemValue("show_noninventory", rdoShowNonInventoryY.Checked ? "1" : "0");
            bDesc = "单据中显示不管理库存商品:" + (rdoShowNonInventoryN.Checked ? "不启用" : "启用");
            dRemark = rdoShowNonInventoryN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "show_noninventory");

            if (rdoSheetTitleN.Checked)
            {
                _settingConverter.SetSystemValue("print_so_title", "0");
            }
            else if (rdoSheetTitleY.Checked)
            {
                _settingConverter.SetSystemValue("print_so_title", "1");
            }
            bDesc = "单据模板(除模板1外)打印门店(仓库)名称：" + (rdoSheetTitleN.Checked ? "不启用" : "启用");
            dRemark = rdoSheetTitleN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "print_so_title");

            if (rodSheetViewControlN.Checked)
            {
                _settingConverter.SetSystemValue("sheet_view_right", "0");
            }
            else if (rodSheetViewControlY.Checked)
            {
                _settingConverter.SetSystemValue("sheet_view_right", "1");
            }
            bDesc = "单据查看增加用户价格及数据权限控制：" + (rodSheetViewControlN.Checked ? "不启用" : "启用");
            dRemark = rodSheetViewControlN.Checked ? "不启用" : "启用";
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "sheet_view_right");

            // Values are stored trimmed, but the log text and remark use the untrimmed box text.
            _settingConverter.SetSystemValue("posprint_font_size", txtSheetPosPrintFontSize.Text.Trim());
            bDesc = "后台单据POS打印字体大小：" + txtSheetPosPrintFontSize.Text;
            dRemark = txtSheetPosPrintFontSize.Text;
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "posprint_font_size");

            _settingConverter.SetSystemValue("pos_plu_freshno", txtFreshNo.Text.Trim());
            bDesc = "电子秤条码标识：" + txtFreshNo.Text;
            dRemark = txtFreshNo.Text;
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "pos_plu_freshno");

            _settingConverter.SetSystemValue("pos_plu_freshamt", txtFreshAmt.Text.Trim());
            bDesc = "条码金额精度：" + txtFreshAmt.Text;
            dRemark = txtFreshAmt.Text;
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "pos_plu_freshamt");

            _settingConverter.SetSystemValue("pos_plu_freshqty", txtFreshWgt.Text.Trim());
            bDesc = "条码重量精度：" + txtFreshWgt.Text;
            dRemark = txtFreshWgt.Text;
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "pos_plu_freshqty");

            _settingConverter.SetSystemValue("pos_plu_freshqty_js", txtFreshQty.Text.Trim());
            bDesc = "条码计数精度：" + txtFreshQty.Text;
            dRemark = txtFreshQty.Text;
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "pos_plu_freshqty_js");

            _settingConverter.SetSystemValue("pos_wgtxsw_format", txtWgtxsw.Text.Trim());
            bDesc = "称重商品小计金额小数位后" + txtWgtxsw.Text;
            dRemark = txtWgtxsw.Text;
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "pos_wgtxsw_format");

            // Rebuilds the "flag/length" string Show parses: Yes with 6 gives "1/6"; No gives "0/"
            // plus whatever the disabled box holds, e.g. "0/5".
            string strFormat = "";
            if (rdoCodeFmtY.Checked)
            {
                strFormat = "1/";
            }
            else
            {
                strFormat = "0/";
            }
            strFormat += txtWgtLen.Text.Trim();
            _settingConverter.SetSystemValue("pos_plu_id_format", strFormat);
            bDesc = "条码格式为“标识+PLU码+重量”：" + (rdoCodeFmtY.Checked ? "启用" : "不启用");
            dRemark = rdoCodeFmtY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(aName, bDesc, cType, dRemark, strModule, "pos_plu_id_format");

            // All values set above are committed by this single call; a failed response shows its
            // message and skips the success alert.
            ResultResponse<bool> response = _settingConverter.SaveSystemValues();
            if (!response.IsSuccess)
            {
                Alert(response.Message, this.Page);
                return;
            }
            string strNotice = string.Format("保存成功!");
            Alert(strNotice, this.Page);
        }
        catch
        {
            // Any exception from a set, log or commit call ends up here with a generic message,
            // and the exception detail is not shown.
            Alert("保存失败！", this.Page);
        }
    }

    public void rdoCodeFmt_CheckedChanged(object sender, EventArgs e)
    {
        // Wired to both code-format radios; a sender that is not a RadioButton is ignored.
        RadioButton rdoSender = sender as RadioButton;
        if (rdoSender != null)
        {
            // The box is enabled when Y is checked or N is unchecked, and disabled otherwise,
            // matching how Show sets it when loading.
            if (rdoSender.Equals(this.rdoCodeFmtY))
            {
                if (rdoSender.Checked)
                {
                    this.txtWgtLen.Enabled = true;
                }
                else
                {
                    this.txtWgtLen.Enabled = false;
                }
            }
            else
            {
                if (rdoSender.Checked)
                {
                    this.txtWgtLen.Enabled = false;
                }
                else
                {
                    this.txtWgtLen.Enabled = true;
                }
            }
        }
    }

    public void rdoSheetNoShowLarge_CheckedChanged(object sender, EventArgs e)
    {
        // The sender is used only as a null guard; the outcome depends only on
        // rdoSheetNoShowLargeN.
        RadioButton rdoSender = sender as RadioButton;
        if (rdoSender != null)
        {
            // Showing large quantities enables the edit choice, hiding them disables it; both
            // branches reset the choice to No, so a previous Yes is not kept after a toggle.
            if (rdoSheetNoShowLargeN.Checked)
            {
                rdoEditLargeQtyY.Enabled = true;
                rdoEditLargeQtyN.Enabled = true;

                rdoEditLargeQtyN.Checked = true;
            }
            else
            {
                rdoEditLargeQtyY.Enabled = false;
                rdoEditLargeQtyN.Enabled = false;

                rdoEditLargeQtyN.Checked = true;
            }
        }
    }

    /// <summary>
    /// Writes defaults for keys beyond those on this page; SaveSystemValues stores them, and Show
    /// then re-reads the values.
    /// </summary>
    public void SetDefault()
    {
        try
        {
            // Nineteen keys are written; sheet_qty_amt, show_noninventory, sheet_view_right,
            // posprint_font_size, pos_plu_freshqty_js, pos_wgtxsw_format, pos_print_show_send,
            // sheet_no_large_qty and sheet_no_edit_large_qty are not, so they keep their stored
            // values after Show reloads.
            _settingConverter.SetSystemValue("sheet_auto_save", "1");//自动保存
            _settingConverter.SetSystemValue("PrtAfterApprove", "0");//打印设置默认打印
            _settingConverter.SetSystemValue("Prompt_approve", "1");//自动提示审核：启用
            _settingConverter.SetSystemValue("prompt_zero", "1");//单据零值提示：启用
            _settingConverter.SetSystemValue("prompt_zero_OnlyHQ", "0");//提示审核用户：1-单据操作用户 2-总部门店审核员
            _settingConverter.SetSystemValue("print_so_title", "0");//打印门店(仓库)名称：不启用
            _settingConverter.SetSystemValue("sheet_font_size", "13");//单据界面字体大小：13号
            _settingConverter.SetSystemValue("trans_appr_hq", "1");
            _settingConverter.SetSystemValue("trans_appr_area", "1");
            _settingConverter.SetSystemValue("trans_sheet_app", "0");//中转单需申请：不启用
            _settingConverter.SetSystemValue("trans_in_by_send", "1");//中转单发货直接影响库存：启用
            _settingConverter.SetSystemValue("dcm_in_out", "0");
            _settingConverter.SetSystemValue("dcm_fast_in", "0");//配送单快速自动入库1是，0否
            _settingConverter.SetSystemValue("branch_scheme_price", "1");
            _settingConverter.SetSystemValue("no_price_warming", "1");// 单价为零提示：1启用0未启用
            _settingConverter.SetSystemValue("pos_plu_freshno", "22");//电子秤条码标识，默认22
            _settingConverter.SetSystemValue("pos_plu_freshamt", "2");//条码金额保留位数，默认2位
            _settingConverter.SetSystemValue("pos_plu_freshqty", "2");//条码重量保留位数，默认2位
            _settingConverter.SetSystemValue("pos_plu_id_format", "0/5");//电子秤条码格式
            // The ResultResponse returned here is not inspected, so the success alert below
            // appears whenever no exception is thrown.
            _settingConverter.SaveSystemValues();
            // Show catches its own errors and shows its own alert, so a display failure does not
            // reach the catch below.
            Show();
            // Registers a client call to SheetSettingLog under the key "sheetLog".
            RegisterJs2("sheetLog", "SheetSettingLog()", this.Page);
            Alert("还原默认成功！", this.Page);
        }
        catch (Exception Err)
        {
            // Unlike Save, the exception message is appended to the alert.
            Alert("还原默认失败！\n" + Err.Message, this.Page);
        }

    }
}
