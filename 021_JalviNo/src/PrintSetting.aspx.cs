/*
 * Shows and saves print-related system values: automatic page width, automatic line wrap, printing
 * only after approval, detail font size, and the print tip with its mode and tolerance. Show maps
 * the stored strings onto radio buttons and text boxes on the first request. Save writes the
 * current control state back and logs each setting. The two CheckedChanged handlers keep the mode
 * buttons and tolerance box enabled only when they apply, and Save builds the tip value from that
 * state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Adm_PrintSetting : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_PrintSetting), this.Page);

        if (!IsPostBack)
        {
            SaveCheck();
            Show();
        }

        RegisterJs("SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page); //自适应面板
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Save has no catch of its own. A throw stops the remaining settings, leaves earlier ones
        // stored, and its message is shown here.
        try
        {
            Save();

            BasePage.Alert("保存成功！", Page);
        }
        catch (Exception ex)
        {
            BasePage.Alert("保存失败！\n" + ex.Message, Page);
        }
    }

    //数据校验
    private bool SaveCheck()
    {
        return true;
    }

    //显示
    void Show()
    {
        try
        {
            // Auto width treats an unset key as "1" (on), and only exactly "1" selects Y. Auto
            // line defaults to "0" and also needs exactly "1" for Y. For approval printing,
            // exactly "0" selects N and any other value selects Y.
            if (PubClass.GetSystemValue("isOpenAutoWitdh", "1").Equals("1"))
            {
                rdoPrintAutoWidthY.Checked = true;
                rdoPrintAutoWidthN.Checked = false;
            }
            else
            {
                rdoPrintAutoWidthY.Checked = false;
                rdoPrintAutoWidthN.Checked = true;
            }

            if (PubClass.GetSystemValue("isOpenAutoLine", "0").Equals("1"))
            {
                rdoPrintAutoLineY.Checked = true;
                rdoPrintAutoLineN.Checked = false;
            }
            else
            {
                rdoPrintAutoLineY.Checked = false;
                rdoPrintAutoLineN.Checked = true;
            }
            //单据审核后打印:0=不启用，1=启用
            if (PubClass.GetSystemValue("PrtAfterApprove", "0").Equals("0"))
            {
                rdoSheetPrintN.Checked = true;
                rdoSheetPrintY.Checked = false;
            }
            else
            {
                rdoSheetPrintY.Checked = true;
                rdoSheetPrintN.Checked = false;
            }

            //单据自定义打印字体
            txtFontSize.Text = PubClass.GetSystemValue("sheet_font_size", "13");
            // An empty stored font size is still shown as "13".
            if (txtFontSize.Text == "") txtFontSize.Text = "13";
            //单据打印时提示
            string str_sheet_print_tips = PubClass.GetSystemValue("sheet_print_tips", "0//");
            // The value has the form "enabled/mode/limit". For example, "1/1/5" splits into
            // ["1","1","5"], which checks rdoPrintTipsY and rdoPrintTipsLimit and puts 5 in
            // txtPrintLimit, while "0//" splits into ["0","",""].
            string[] str_PrintTips = str_sheet_print_tips.Split('/');
            if ("0".Equals(str_PrintTips[0]))
            {
                rdoPrintTipsN.Checked = true;
                rdoPrintTipsY.Checked = false;
                rdoPrintTipsOnly.Enabled = false;
                rdoPrintTipsLimit.Enabled = false;
                // With tips off, both mode buttons and the tolerance box are disabled and the
                // tolerance is reset to "0".
                txtPrintLimit.Text = "0";
                txtPrintLimit.Enabled = false;
            }
            else
            {
                rdoPrintTipsY.Checked = true;
                rdoPrintTipsN.Checked = false;
                rdoPrintTipsOnly.Enabled = true;
                rdoPrintTipsLimit.Enabled = true;

                txtPrintLimit.Text = "0";

                // Mode "0" selects tips-only and keeps the tolerance box disabled. Any other mode
                // selects the limit button and reads the third field as the tolerance.
                if (str_PrintTips.Length > 1)
                {
                    if ("0".Equals(str_PrintTips[1]))
                    {
                        rdoPrintTipsOnly.Checked = true;
                        txtPrintLimit.Enabled = false;
                    }
                    else
                    {
                        txtPrintLimit.Enabled = true;
                        rdoPrintTipsLimit.Checked = true;
                        txtPrintLimit.Text = str_PrintTips[2];
                    }
                }

            }
        }
        catch (Exception eee)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    //保存
    void Save()
    {
        #region 日志记录基础变量定义
        string _TranCode = "系统设置";		//操作模块
        string _Description = "";			//操作说明:(U)
        string _TranMode = "U";				//操作类型 新增(A)、修改(U)、删除(D)
        string _OldValue = "";				//原值
        string _Tablename = "t_sys_system";		//作用表

        #endregion



        {
            _Description = "是否启用打印自动换页";
            // A checked Y button stores "1" and anything else stores "0". The logged value is the
            // label of the new choice, not the previous one.
            int intPrintAutoWidth = rdoPrintAutoWidthY.Checked ? 1 : 0;
            PubClass.SetSystemValue("isOpenAutoWitdh", intPrintAutoWidth.ToString());
            _OldValue = (rdoPrintAutoWidthY.Checked) ? "启用" : "不启用";
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
        }

        {
            _Description = "是否启用打印自动换行";
            int intPrintAutoLine = rdoPrintAutoLineY.Checked ? 1 : 0;
            PubClass.SetSystemValue("isOpenAutoLine", intPrintAutoLine.ToString());
            _OldValue = (rdoPrintAutoLineY.Checked) ? "启用" : "不启用";
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
        }

        {
            //单据审核后打印:0=不启用，1=启用
            if (rdoSheetPrintN.Checked)
            {
                PubClass.SetSystemValue("PrtAfterApprove", "0"); //不启用
            }
            else if (rdoSheetPrintY.Checked)
            {
                PubClass.SetSystemValue("PrtAfterApprove", "1");//启用
            }
            _Description = "单据审核后才能打印:" + (rdoSheetPrintN.Checked ? "不启用" : "启用");
            _OldValue = rdoSheetPrintN.Checked ? "不启用" : "启用";
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
        }

        {
            //单据自定义打印明细中字体设置
            PubClass.SetSystemValue("sheet_font_size", txtFontSize.Text.Trim());
            _Description = "单据自定义打印明细中字体设置：" + txtFontSize.Text;
            _OldValue = txtFontSize.Text;
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
        }
        {
            //单据打印时提示:1=是，0=否; 提示方式:0=只要出现差异进行提示 1=数量允许上下浮动X
            if (rdoPrintTipsN.Checked)
            {
                // Uses the same format Show parses, so the off value "0//" still splits into three
                // fields.
                PubClass.SetSystemValue("sheet_print_tips", "0//");
            }
            else if (rdoPrintTipsY.Checked)
            {
                // With tips on, the limit button and 5 typed, this stores "1/1/5". With tips-only
                // the box is normally "0", which gives "1/0/0".
                PubClass.SetSystemValue("sheet_print_tips", string.Format("{0}/{1}/{2}", "1", rdoPrintTipsOnly.Checked ? "0" : "1", txtPrintLimit.Text));
            }

            _Description = "打印时提示:" + (rdoPrintTipsN.Checked ? "不启用" : "启用");
            _OldValue = rdoPrintTipsN.Checked ? "不启用" : "启用";
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
        }
    }

    protected void rdoPrintTipsY_CheckedChanged(object sender, EventArgs e)
    {
        // Any toggle of the tip switch resets the tolerance to "0" and disables it. Turning tips
        // on enables both mode buttons and preselects tips-only, and turning them off disables
        // tips-only while leaving it checked.
        rdoPrintTipsLimit.Enabled = false;
        txtPrintLimit.Text = "0";
        txtPrintLimit.Enabled = false;
        if (rdoPrintTipsY.Checked)
        {
            rdoPrintTipsOnly.Enabled = true;
            rdoPrintTipsOnly.Checked = true;
            rdoPrintTipsLimit.Enabled = true;
        }
        else
        {
            rdoPrintTipsOnly.Enabled = false;
            rdoPrintTipsOnly.Checked = true;
        }
    }

    protected void rdoPrintTipsOnly_CheckedChanged(object sender, EventArgs e)
    {
        // The tolerance box is editable, and gets focus, only while the limit button is checked.
        if (this.rdoPrintTipsLimit.Checked)
        {
            txtPrintLimit.Enabled = true;
            txtPrintLimit.Focus();
        }
        else
            txtPrintLimit.Enabled = false;
    }
}
