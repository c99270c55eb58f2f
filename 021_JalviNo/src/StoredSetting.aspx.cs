/*
 * A settings page that edits a fixed set of on/off system values, each shown as a pair of yes/no
 * radio buttons. On the first request, ShowData reads each value through the shared
 * SettingConverter and checks the matching button. On save, btnSave_Click turns each Y button into
 * a stored string, hands the converter one log entry per setting, commits everything with a single
 * SaveSystemValues call, and then reloads the buttons. The converter, built from the static key
 * list, is the only state the two paths share. Errors in either path reach the user as a browser
 * alert script rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JalviNo.CalteNo.Domain;
using EVMETOR.Common.CommonManager;
using JalviNo.CalteNo.WebApi.ExModels;

/// <summary>
/// Page code-behind whose radio button fields are bound by name to controls in the page markup, so
/// renaming a field requires the same change in the markup.
/// </summary>
public class ProCode_Vip_StoredSetting : BasePage
{
    /// <summary>
    /// Each setting has a Y and an N button. ShowData only sets the matching one to Checked = true,
    /// and btnSave_Click reads only the Y button, so the Y button alone decides what gets stored.
    /// </summary>
    protected System.Web.UI.WebControls.RadioButton rdoAutoServerNoY;
    protected System.Web.UI.WebControls.RadioButton rdoAutoServerNoN;
    protected System.Web.UI.WebControls.RadioButton rdoJCAllowAllY;
    protected System.Web.UI.WebControls.RadioButton rdoJCAllowAllN;
    protected System.Web.UI.WebControls.RadioButton rdoJCConsumePrintSaleManY;
    protected System.Web.UI.WebControls.RadioButton rdoJCConsumePrintSaleManN;
    protected System.Web.UI.WebControls.RadioButton rdoJCCustomRechargeY;
    protected System.Web.UI.WebControls.RadioButton rdoJCCustomRechargeN;
    protected System.Web.UI.WebControls.RadioButton rdoAllowTFCustomSaleY;
    protected System.Web.UI.WebControls.RadioButton rdoAllowTFCustomSaleN;
    protected System.Web.UI.WebControls.RadioButton rdoJCConsumePrintWorkerY;
    protected System.Web.UI.WebControls.RadioButton rdoJCConsumePrintWorkerN;
    protected System.Web.UI.WebControls.RadioButton rdoPresellChangePriceY;
    protected System.Web.UI.WebControls.RadioButton rdoPresellChangePriceN;
    protected System.Web.UI.WebControls.RadioButton rdoXCreverseY;
    protected System.Web.UI.WebControls.RadioButton rdoXCreverseN;
    protected System.Web.UI.WebControls.RadioButton rdoJCReturnSHPY;
    protected System.Web.UI.WebControls.RadioButton rdoJCReturnSHPN;
    protected System.Web.UI.WebControls.RadioButton rdoJCAutoPrintY;
    protected System.Web.UI.WebControls.RadioButton rdoJCAutoPrintN;
    protected System.Web.UI.WebControls.RadioButton rdojiciServerTecherY;
    protected System.Web.UI.WebControls.RadioButton rdojiciServerTecherN;
    protected System.Web.UI.WebControls.RadioButton rdojiciServerSaleManY;
    protected System.Web.UI.WebControls.RadioButton rdojiciServerSaleManN;
    protected System.Web.UI.WebControls.RadioButton rdojiciOutdateReturnSheetNoY;
    protected System.Web.UI.WebControls.RadioButton rdojiciOutdateReturnSheetNoN;
    protected System.Web.UI.WebControls.RadioButton rdojiciOutdateReturnStordY;
    protected System.Web.UI.WebControls.RadioButton rdojiciOutdateReturnStordN;
    protected System.Web.UI.WebControls.RadioButton rdoJCReturnNPItemStockY;
    protected System.Web.UI.WebControls.RadioButton rdoJCReturnNPItemStockN;
    protected System.Web.UI.WebControls.RadioButton RdoJCConsumeQueryY;
    protected System.Web.UI.WebControls.RadioButton RdoJCConsumeQueryN;
    protected System.Web.UI.WebControls.Button btnClose;
    protected System.Web.UI.WebControls.Button btnSave;
    #region 页面初始化与页面控件事件
    /// <summary>
    /// 系统变量类型为字符串，存储在DB中，通过此转换器封装操作。
    /// </summary>
    private SettingConverter _settingConverter = new SettingConverter(SysList);
    /// <summary>
    /// Being static, this list is initialized before any instance exists. That is why the instance
    /// field initializer above can pass it to the SettingConverter constructor even though it
    /// appears later in the source.
    /// </summary>
    private static List<string> SysList = new List<string>
            {
                "JC_ALLOW_ALL",
                "JC_CONSUME_P_SALEMAN",
                "JC_CUSMTOM_RECHARGE",
                "TF_CUSTOM_RECHARGE",
                "POS_PRINT_WORKER",
                "JP_PRESELL_CHANGE_PRICE",
                "XCREVERSE",
                "JC_RETURN_SHP",
                "JC_AUTO_PRINT",
                "JC_SERVER_TEACHER",
                "JC_SERVER_SALEMAN",
                "JC_OUTDATE_RETURN_SHEET",
                "JC_OUTDATE_RETURN_STORD",
                "jc_return_npitem_stock",
                "JC_CONSUME_QUERY",
                "JC_SERVER_NO_AUTO",
            };
    /// <summary>
    /// 保存设置
    /// </summary>
    public void btnSave_Click(object sender, EventArgs e)
    {
        // These five values are passed unchanged to every GetOperLog call below. Only strDesc,
        // strOldCont and the key differ per setting.
        string strWorkType = "通用设置";
        string strDesc = string.Empty;
        string strOperType = "U";
        string strOldCont = string.Empty;
        string strTableName = "t_sys_system";
        try
        {
            // Used only for the first setting. The later settings compute the same "1"/"0" choice
            // inline with a conditional expression.
            string _strValue = string.Empty;
            ///允许分店查看其它分店计次信息
            if (rdoJCAllowAllY.Checked)
            {
                _strValue = "1";
            }
            else
            {
                _strValue = "0";
            }
            // Y checked stores "1" and N checked stores "0". ShowData below treats any non-empty
            // value other than "0" as Y for this key.
            _settingConverter.SetSystemValue("jc_allow_all", _strValue);
            strDesc = "允许分店查看其它分店计次信息设置：" + (rdoJCAllowAllY.Checked ? "启用" : "不启用");
            // Holds the 启用/不启用 text of the state just chosen, which is the same text appended to
            // strDesc.
            strOldCont = rdoJCAllowAllY.Checked ? "启用" : "不启用";
            // Each setting's log call comes right after its SetSystemValue and before the single
            // SaveSystemValues at the end, so every log call has already run by the time the save
            // result is known.
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_allow_all");

            /// 计次方案自动生成编号
            _settingConverter.SetSystemValue("jc_server_no_auto", rdoAutoServerNoY.Checked ? "1" : "0");
            strDesc = "计次方案编号自动生成：" + (rdoAutoServerNoY.Checked ? "启用" : "不启用");
            strOldCont = rdoAutoServerNoY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_server_no_auto");

            ///计次消费打印营业员信息
            _settingConverter.SetSystemValue("jc_consume_p_saleman", rdoJCConsumePrintSaleManY.Checked ? "1" : "0");
            strDesc = "计次消费打印营业员信息：" + (rdoJCConsumePrintSaleManY.Checked ? "启用" : "不启用");
            strOldCont = rdoJCConsumePrintSaleManY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_consume_p_saleman");

            ///预售套餐可以修改充值金额
            _settingConverter.SetSystemValue("jc_cusmtom_recharge", rdoJCCustomRechargeY.Checked ? "1" : "0");
            strDesc = "预售套餐充值允许自定义充值金额：" + (rdoJCCustomRechargeY.Checked ? "启用" : "不启用");
            strOldCont = rdoJCCustomRechargeY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_cusmtom_recharge");

            ///计次套餐允许新增方案时修改套餐售价
            _settingConverter.SetSystemValue("tf_custom_recharge", rdoAllowTFCustomSaleY.Checked ? "1" : "0");
            strDesc = "计次套餐方案允许修改套餐售价：" + (rdoAllowTFCustomSaleY.Checked ? "启用" : "不启用");
            strOldCont = rdoAllowTFCustomSaleY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "tf_custom_recharge");

            ///计次消费打印技师信息
            _settingConverter.SetSystemValue(SystemKeyConstants.pos_print_worker, rdoJCConsumePrintWorkerY.Checked ? "1" : "0");
            strDesc = "计次消费打印技师信息：" + (rdoJCConsumePrintWorkerY.Checked ? "启用" : "不启用");
            strOldCont = rdoJCConsumePrintWorkerY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, SystemKeyConstants.pos_print_worker);

            ///预售套餐可以修改查看消费明细时的金额
            _settingConverter.SetSystemValue("jp_presell_change_price", rdoPresellChangePriceY.Checked ? "1" : "0");
            strDesc = "预售套餐允许修改明细消费金额：" + (rdoPresellChangePriceY.Checked ? "启用" : "不启用");
            strOldCont = rdoPresellChangePriceY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jp_presell_change_price");

            ///是否可以反冲消费次数
            _settingConverter.SetSystemValue("XCreverse", rdoXCreverseY.Checked ? "1" : "0");
            strDesc = "计次消费录入负数可以反冲消费次数：" + (rdoXCreverseY.Checked ? "启用" : "不启用");
            strOldCont = rdoXCreverseY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "XCreverse");

            ///是否默认退回券
            _settingConverter.SetSystemValue("jc_return_shp", rdoJCReturnSHPY.Checked ? "1" : "0");
            strDesc = "计次退剩余方案,套餐时默认退回礼券：" + (rdoJCReturnSHPY.Checked ? "启用" : "不启用");
            strOldCont = rdoJCReturnSHPY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_return_shp");

            ///开启自动打印功能
            _settingConverter.SetSystemValue("jc_auto_print", rdoJCAutoPrintY.Checked ? "1" : "0");
            strDesc = "计次充值、消费、退单完成后立即打印小票：" + (rdoJCAutoPrintY.Checked ? "启用" : "不启用");
            strOldCont = rdoJCAutoPrintY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_auto_print");

            /// <summary>
            /// 是否指定技师
            /// </summary>
            _settingConverter.SetSystemValue("jc_server_teacher", rdojiciServerTecherY.Checked ? "0" : "1");
            // The log text follows the button, not the stored value. Choosing Y logs 启用 even
            // though "0" is written.
            strDesc = "服务专版每单必选技师：" + (rdojiciServerTecherY.Checked ? "启用" : "不启用");
            strOldCont = rdojiciServerTecherY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_server_teacher");

            /// <summary>
            /// 是否指定销售员
            /// </summary>
            _settingConverter.SetSystemValue("jc_server_saleman", rdojiciServerSaleManY.Checked ? "1" : "0");
            strDesc = "服务专版每单必选销售员：" + (rdojiciServerSaleManY.Checked ? "启用" : "不启用");
            strOldCont = rdojiciServerSaleManY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_server_saleman");

            /// <summary>
            /// 计次次数用完的方案和过去方案是否可以退倒退单
            /// </summary>
            _settingConverter.SetSystemValue("jc_outdate_return_sheet", rdojiciOutdateReturnSheetNoY.Checked ? "1" : "0");
            strDesc = "次数使用完的计次方案和过期方案允许退单：" + (rdojiciOutdateReturnSheetNoY.Checked ? "启用" : "不启用");
            strOldCont = rdojiciOutdateReturnSheetNoY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_outdate_return_sheet");

            /// <summary>
            /// 计次次数用完的方案和过去方案是否可以退方案
            /// </summary>
            _settingConverter.SetSystemValue("jc_outdate_return_stord", rdojiciOutdateReturnStordY.Checked ? "1" : "0");
            strDesc = "次数使用完的计次方案和过期方案允许退方案：" + (rdojiciOutdateReturnStordY.Checked ? "启用" : "不启用");
            strOldCont = rdojiciOutdateReturnStordY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_outdate_return_stord");

            ///计次退单是否可以退库存
            _settingConverter.SetSystemValue("jc_return_npitem_stock", rdoJCReturnNPItemStockY.Checked ? "1" : "0");
            strDesc = "计次退单退次数时退非比例商品的库存：" + (rdoJCReturnNPItemStockY.Checked ? "启用" : "不启用");
            strOldCont = rdoJCReturnNPItemStockY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "jc_return_npitem_stock");

            ///前台其他计次消费查询禁止手工输入
            _settingConverter.SetSystemValue("JC_CONSUME_QUERY", RdoJCConsumeQueryY.Checked ? "1" : "0");
            strDesc = "前台其他计次消费查询禁止手工输入：" + (RdoJCConsumeQueryY.Checked ? "启用" : "不启用");
            strOldCont = RdoJCConsumeQueryY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strWorkType, strDesc, strOperType, strOldCont, strTableName, "JC_CONSUME_QUERY");

            // All SetSystemValue calls above are committed together here. Nothing is persisted per
            // setting before this point.
            JalviNo.CalteNo.Common.ResultResponse<bool> respSave = _settingConverter.SaveSystemValues();
            if (!respSave.IsSuccess)
            {
                // On failure the method returns before ShowData, so the buttons keep the values
                // the user just posted rather than being reloaded.
                Alert(respSave.Message, this.Page);
                return;
            }
            string strShow = "保存成功!";
            Alert(strShow, this.Page);
            // Reloading after a successful save re-reads every value through the converter, so the
            // page shows what was actually stored.
            ShowData();
        }
        catch (Exception ex)
        {
            // The exception message is escaped with JavaScriptStringEncode so quotes or line
            // breaks in it cannot end the script string early. The doubled backslash produces a \n
            // escape in the script, which shows as a line break in the alert.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW16", "<script>alert('保存失败!\\n" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>", false);
        }
    }

    /// <summary>
    /// 窗体重新绑定
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Values are loaded only on the first request. On postbacks the radio states come from the
        // posted form, which is what btnSave_Click reads.
        if (!IsPostBack)
        {
            ShowData();
        }
        // Registered on every request, postbacks included, so the script runs after each page
        // render.
        BasePage.RegisterJs("SetDivHegith(2, '', 'divQuery',50);", this.Page);
    }
    #endregion

    #region 页面数据展示
    /// <summary>
    /// 页面绑定
    /// </summary>
    private void ShowData()
    {
        try
        {
            #region 默认查询数据展示
            ///允许分店查看其它分店计次信息设置
            var strjcAllowAll = _settingConverter.GetSystemValue("jc_allow_all", "0");
            // This setting alone uses a looser test. Any non-empty value other than "0" checks Y,
            // so a stored "2" shows Y here, while the same "2" would show N for the settings that
            // require exactly "1".
            if (!string.IsNullOrEmpty(strjcAllowAll) && !strjcAllowAll.Equals("0"))
            {
                rdoJCAllowAllY.Checked = true;
            }
            else
            {
                rdoJCAllowAllN.Checked = true;
            }

            ///计次消费是否打印营业员信息
            var strServerSaleMan = _settingConverter.GetSystemValue("jc_consume_p_saleman", "0");
            // Only an exact "1" checks Y. Null, empty or any other string falls through to N.
            if (!string.IsNullOrEmpty(strServerSaleMan) && strServerSaleMan.Equals("1"))
            {
                rdoJCConsumePrintSaleManY.Checked = true;
            }
            else
            {
                rdoJCConsumePrintSaleManN.Checked = true;
            }

            ///计次方案自动生成编号
            var blnServerNoAuto = _settingConverter.GetSystemValue("jc_server_no_auto", "0");
            if (!string.IsNullOrEmpty(blnServerNoAuto) && blnServerNoAuto.Equals("1"))
            {
                rdoAutoServerNoY.Checked = true;
            }
            else
            {
                rdoAutoServerNoN.Checked = true;
            }

            //允许修改计次充值金额
            var jcCusmtomRecharge = _settingConverter.GetSystemValue("jc_cusmtom_recharge", "0");
            if (!string.IsNullOrEmpty(jcCusmtomRecharge) && jcCusmtomRecharge.Equals("1"))
            {
                rdoJCCustomRechargeY.Checked = true;
            }
            else
            {
                rdoJCCustomRechargeN.Checked = true;
            }

            //计次套餐是否允许新增方案时自定义修改售价
            var blnAllowCustomSale = _settingConverter.GetSystemValue("tf_custom_recharge", "0");
            if (!string.IsNullOrEmpty(blnAllowCustomSale) && blnAllowCustomSale.Equals("1"))
            {
                rdoAllowTFCustomSaleY.Checked = true;
            }
            else
            {
                rdoAllowTFCustomSaleN.Checked = true;
            }

            ///计次消费打印时是否打印技师信息
            var strConsumePrintWorker = _settingConverter.GetSystemValue(SystemKeyConstants.pos_print_worker, "0");
            if (!string.IsNullOrEmpty(strConsumePrintWorker) && strConsumePrintWorker.Equals("1"))
            {
                rdoJCConsumePrintWorkerY.Checked = true;
            }
            else
            {
                rdoJCConsumePrintWorkerN.Checked = true;
            }

            ///预售套餐可以修改查看消费明细时的金额
            var strPresellChangePrice = _settingConverter.GetSystemValue("jp_presell_change_price", "0");
            // Comparing with == "1" gives the same result as the longer IsNullOrEmpty plus Equals
            // form above, since null and empty strings are never equal to "1".
            if (strPresellChangePrice == "1")
            {
                rdoPresellChangePriceY.Checked = true;
            }
            else
            {
                rdoPresellChangePriceN.Checked = true;
            }

            // 是否可以反冲消费次数
            var blnXCreverse = _settingConverter.GetSystemValue("XCreverse", "0");
            if (blnXCreverse == "1")
            {
                rdoXCreverseY.Checked = true;
            }
            else
            {
                rdoXCreverseN.Checked = true;
            }

            // 是否默认退回券
            var blnJCReturnSHP = _settingConverter.GetSystemValue("jc_return_shp", "0");
            if (blnJCReturnSHP == "1")
            {
                rdoJCReturnSHPY.Checked = true;
            }
            else
            {
                rdoJCReturnSHPN.Checked = true;
            }

            //开启自动打印功能
            var blnJCAutoPrint = _settingConverter.GetSystemValue("jc_auto_print", "0");
            if (blnJCAutoPrint == "1")
            {
                rdoJCAutoPrintY.Checked = true;
            }
            else
            {
                rdoJCAutoPrintN.Checked = true;
            }

            //是否选择技师
            string IsSaleMan = _settingConverter.GetSystemValue("jc_server_teacher", "0");
            // Mirrors the inverted save mapping: a stored "0" checks Y. A missing value, passed
            // through with the "0" second argument, therefore also shows Y, unlike every other
            // setting on this page.
            if (IsSaleMan == "0")
            {
                rdojiciServerTecherY.Checked = true;
            }
            else
            {
                rdojiciServerTecherN.Checked = true;
            }

            //是否选择销售员
            string IsTech = _settingConverter.GetSystemValue("jc_server_saleman", "0");
            if (IsTech == "1")
            {
                rdojiciServerSaleManY.Checked = true;
            }
            else
            {
                rdojiciServerSaleManN.Checked = true;
            }

            /// <summary>
            /// 计次次数用完的方案和过去方案是否可以退倒退单
            /// </summary>
            var blnOutdateReturnSheet = _settingConverter.GetSystemValue("jc_outdate_return_sheet", "0");
            // Both outdate settings follow the plain mapping, with "1" checking Y, and are
            // independent of each other.
            if (blnOutdateReturnSheet == "1")
            {
                rdojiciOutdateReturnSheetNoY.Checked = true;
            }
            else
            {
                rdojiciOutdateReturnSheetNoN.Checked = true;
            }
            /// <summary>
            /// 计次次数用完的方案和过去方案是否可以退方案
            /// </summary>
            var blnOutdateReturnStord = _settingConverter.GetSystemValue("jc_outdate_return_stord", "0");
            if (blnOutdateReturnStord == "1")
            {
                rdojiciOutdateReturnStordY.Checked = true;
            }
            else
            {
                rdojiciOutdateReturnStordN.Checked = true;
            }

            //是否自动退非比例商品库存
            var blnJCReturnNPItemStock = _settingConverter.GetSystemValue("jc_return_npitem_stock", "0");
            // This key is lowercase here and in btnSave_Click, while SysList lists it in lowercase
            // too, unlike the other entries there.
            if (blnJCReturnNPItemStock == "1")
            {
                rdoJCReturnNPItemStockY.Checked = true;
            }
            else
            {
                rdoJCReturnNPItemStockN.Checked = true;
            }

            ///前台其他计次消费查询禁止手工输入
            var blnJcConsumeQuery = _settingConverter.GetSystemValue("JC_CONSUME_QUERY", "0");
            if (blnJcConsumeQuery == "1")
            {
                RdoJCConsumeQueryY.Checked = true;
            }
            else
            {
                RdoJCConsumeQueryN.Checked = true;
            }
            #endregion
        }
        catch
        {
            // The bare catch stops at the first failing read. Buttons set before the failure keep
            // their new state, and later pairs keep whatever state the request already had.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('数据展示出错!');</script>", false);
        }
    }
    #endregion

}
