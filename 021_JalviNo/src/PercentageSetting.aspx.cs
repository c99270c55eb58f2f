/*
 * Loads commission-related system settings into a form and writes them back. On first load, InitUI
 * reads each stored value through PubClass.GetSystemValue and sets the radio buttons and
 * checkboxes. btnSave_Click reverses that mapping and stores each choice with
 * PubClass.SetSystemValue, so the string codes in both methods must stay in step. The
 * CheckedChanged handlers keep dependent controls enabled or cleared while the user edits, and
 * InitUI applies the same dependencies to the loaded state. The page keeps no state of its own
 * between requests beyond its controls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Aspose.Cells;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;


public class ProCode_Rtm_PercentageSetting : BasePage
{
    /// <summary>
    /// Controls declared in the page markup; ASP.NET binds each field to the control with the same
    /// ID.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected TextBox hidGGNO;
    protected TextBox hidBFNO;
    protected TextBox hidBFFileName;
    protected TextBox hidBFExistNames;
    protected RadioButton RadioButton1;
    protected RadioButton RadioButton2;
    protected RadioButton RadioButton3;
    protected RadioButton RadioButton4;
    protected RadioButton RadioButton5;
    protected RadioButton RadioButton6;
    protected RadioButton rdoCalType1;
    protected RadioButton rdoCalType2;
    protected CheckBox chkSpecNotT;
    protected CheckBox chkVipPriceP;
    protected CheckBox chkCompon;
    protected CheckBox chkSave;
    protected CheckBox chkSpeSave;
    protected CheckBox chkVipJf;
    protected TextBox txtSaleRate;
    protected RadioButton rdoCoverByProject;
    protected RadioButton rodCoverByDetail;
    protected RadioButton rdoAutoCalcY;
    protected RadioButton rdoAutoCalcN;
    protected Button btnSave;
    protected Button Button2;

    SYSPosStatusBll _bll = new SYSPosStatusBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Controls are filled from stored settings only on first load; on postback they keep the
        // user's edits from view state, which btnSave_Click then reads.
        if (!IsPostBack)
        {
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_PercentageSetting), this.Page);
            InitUI();
        }
        // Runs on every request, postbacks included, so the layout script is registered again each
        // time.
        RegisterJs("SetDivHegith(0, '', 'divQuery');", this.Page);
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    protected void InitUI()
    {
        string deduct_type = PubClass.GetSystemValue("deduct_type", "0");
        string deduct_priority = PubClass.GetSystemValue("deduct_priority", "0");
        string deduct_specitem = PubClass.GetSystemValue("deduct_specitem", "0");
        string vippriceitem_join = PubClass.GetSystemValue("vippriceitem_join", "0");
        string pay_sav_notjoin = PubClass.GetSystemValue("pay_sav_notjoin", "0");
        string pay_shp_notjoin = PubClass.GetSystemValue("pay_shp_notjoin", "0");
        string pay_jf_notjoin = PubClass.GetSystemValue("pay_jf_notjoin", "0");
        string deduct_plan_new = PubClass.GetSystemValue("deduct_plan_new", "0");
        string sale_rate = PubClass.GetSystemValue("sale_rate", "1.00");
        string SaleManComputTime = PubClass.GetSystemValue("SaleManComputTime", "0/00/00");
        // Start with both priority options disabled; only deduct_type "0" turns them back on,
        // matching RadioButton4_CheckedChanged.
        RadioButton5.Enabled = false;
        RadioButton6.Enabled = false;
        // A value outside "0" to "3" matches no case, leaving the type buttons as the markup set
        // them and the priority options disabled.
        switch(deduct_type)
        {
            case "0":
                RadioButton4.Checked = true;
                RadioButton5.Enabled = true;
                RadioButton6.Enabled = true;
                RadioButton1.Checked = false;
                RadioButton3.Checked = false;
                RadioButton2.Checked = false;
                break;
            case "1":
                RadioButton1.Checked = true;
                RadioButton4.Checked = false;
                RadioButton2.Checked = false;
                RadioButton3.Checked = false;
                break;
            case "2":
                RadioButton2.Checked = true;
                RadioButton4.Checked = false;
                RadioButton3.Checked = false;
                RadioButton1.Checked = false;
                break;
            case "3":
                RadioButton3.Checked = true;
                RadioButton4.Checked = false;
                RadioButton1.Checked = false;
                RadioButton2.Checked = false;
                break;
        }
        // Exactly one priority option is checked for "0" or "1"; any other stored value leaves
        // both unchecked.
        RadioButton5.Checked = deduct_priority == "0";
        RadioButton6.Checked = deduct_priority == "1";
        chkSpecNotT.Checked = deduct_specitem == "1";
        chkVipPriceP.Checked = vippriceitem_join == "1";
        // pay_sav_notjoin packs two checkboxes into one code: "0" neither, "1" both, "2" only
        // chkSave, "3" only chkSpeSave, the same codes btnSave_Click writes; any other value
        // leaves both untouched.
        if (pay_sav_notjoin == "0")
        {
            chkSave.Checked = false;
            chkSpeSave.Checked = false;
        }
        else if (pay_sav_notjoin == "1")
        {
            chkSave.Checked = true;
            chkSpeSave.Checked = true;
        }
        else if (pay_sav_notjoin == "2")
        {
            chkSave.Checked = true;
            chkSpeSave.Checked = false;
        }
        else if (pay_sav_notjoin == "3")
        {
            chkSave.Checked = false;
            chkSpeSave.Checked = true;
        }
        chkCompon.Checked = pay_shp_notjoin == "1";
        chkVipJf.Checked = pay_jf_notjoin == "1";
        rodCoverByDetail.Checked = deduct_plan_new == "1";// "0" 表示覆盖方案(老方案)  "1" 表示覆盖折扣
        rdoCoverByProject.Checked = !rodCoverByDetail.Checked;
        txtSaleRate.Text = sale_rate;
        // The default "0/00/00" splits into three parts, and only the first is compared, "1"
        // selecting rdoAutoCalcY; a value with no '/' yields one part and neither radio button is
        // set.
        string[] arrSaleManComputTime = SaleManComputTime.Split('/');
        if (arrSaleManComputTime != null && arrSaleManComputTime.Length > 1)
        {
            rdoAutoCalcY.Checked = arrSaleManComputTime[0] == "1";
            rdoAutoCalcN.Checked = !rdoAutoCalcY.Checked;
        }

        string calType = PubClass.GetSystemValue("deduct_cal_type", "0"); //0:按品牌系列商品
        // Runs after the checkboxes were loaded so that calculation type "1" overrides them: all
        // six are cleared and disabled, the same as rdoCalType2_CheckedChanged.
        if (calType == "1")
        {
            rdoCalType2.Checked = true;
            chkSpecNotT.Enabled = false;
            chkVipPriceP.Enabled = false;
            chkCompon.Enabled = false;
            chkSave.Enabled = false;
            chkSpeSave.Enabled = false;
            chkVipJf.Enabled = false;

            chkSpecNotT.Checked = false;
            chkVipPriceP.Checked = false;
            chkCompon.Checked = false;
            chkSave.Checked = false;
            chkSpeSave.Checked = false;
            chkVipJf.Checked = false;
        }
        else
        {
            rdoCalType1.Checked = true;
            chkSpecNotT.Enabled = true;
            chkVipPriceP.Enabled = true;
            chkCompon.Enabled = true;
            chkSave.Enabled = true;
            chkSpeSave.Enabled = true;
            chkVipJf.Enabled = true;
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            //业务方式
            string saleType = "0";
            // None of RadioButton1 to RadioButton3 checked means RadioButton4, stored as "0", the
            // inverse of InitUI's switch.
            if (RadioButton1.Checked)
            {
                saleType = "1";
            }
            else if (RadioButton2.Checked)
            {
                saleType = "2";
            }
            else if (RadioButton3.Checked)
            {
                saleType = "3";
            }
            PubClass.SetSystemValue("deduct_type", saleType);

            //特价商品优先
            PubClass.SetSystemValue("deduct_priority", RadioButton5.Checked ? "0" : "1");

            //特价商品不参加
            PubClass.SetSystemValue("deduct_specitem", chkSpecNotT.Checked ? "1" : "0");

            //vip价商品参与计算
            PubClass.SetSystemValue("vippriceitem_join", chkVipPriceP.Checked ? "1" : "0");

            //计算比例的时候 0:按品牌系列商品，1：按商品数量
            PubClass.SetSystemValue("deduct_cal_type", rdoCalType2.Checked ? "1" : "0");

            //储值卡支付不参加
            if (chkSave.Checked && chkSpeSave.Checked)
            {
                // Both checked stores "1", neither "0", a lone chkSave "2" and a lone chkSpeSave
                // "3"; for example chkSave on and chkSpeSave off saves "2", which InitUI maps back
                // to the same two states.
                PubClass.SetSystemValue("pay_sav_notjoin", "1");
            }
            else if (!chkSave.Checked && !chkSpeSave.Checked)
            {
                PubClass.SetSystemValue("pay_sav_notjoin", "0");
            }
            else if (chkSave.Checked)
            {
                PubClass.SetSystemValue("pay_sav_notjoin", "2");
            }
            else if (chkSpeSave.Checked)
            {
                PubClass.SetSystemValue("pay_sav_notjoin", "3");
            }

            //提成不参与运算
            PubClass.SetSystemValue("pay_shp_notjoin", chkCompon.Checked ? "1" : "0");

            //积分支付不参加
            PubClass.SetSystemValue("pay_jf_notjoin", chkVipJf.Checked ? "1" : "0");

            //方案覆盖模式
            PubClass.SetSystemValue("deduct_plan_new", rodCoverByDetail.Checked ? "1" : "0");// "0" 表示覆盖方案(老方案)  "1" 表示覆盖折扣

            //营业员提成方式 0:结账时即时提成,1:按小时更新提成统计
            PubClass.SetSystemValue("SaleManComputTime", rdoAutoCalcY.Checked ? "1/04/00" : "0/00/00");

            // The rate is validated only after every other setting has been stored, so an
            // out-of-range rate shows the failure alert while those earlier writes remain and
            // sale_rate keeps its old value.
            decimal tmpSaleRate = SIString.TryDec(txtSaleRate.Text, 0);
            // Bounds are inclusive: 0 and 1 pass, while 1.5 or -0.1 throws and reaches the catch
            // below.
            if (tmpSaleRate < 0 || tmpSaleRate > 1)
            {
                throw new Exception("请设置0到1之间的小数");
            }
            // Stored with two decimals, so 0.456 is saved as "0.46" and 1 as "1.00", the same
            // shape as the default InitUI reads.
            PubClass.SetSystemValue("sale_rate", tmpSaleRate.ToString("0.00"));
            Alert("保存成功", this.Page);
        }
        catch (Exception ex)
        {
            // Any exception from the store or the range check is shown to the user instead of
            // propagating.
            Alert("保存失败，原因：" + ex.Message, this.Page);
        }
    }
    /// <summary>
    /// The priority options apply only to RadioButton4's business type, so their enabled state
    /// follows its checked state.
    /// </summary>
    protected void RadioButton4_CheckedChanged(object sender, EventArgs e)
    {
        RadioButton5.Enabled = RadioButton4.Checked;
        RadioButton6.Enabled = RadioButton4.Checked;
    }
    /// <summary>
    /// chkVipPriceP is usable only while chkSpecNotT is checked; unchecking clears it so its
    /// setting is saved as "0".
    /// </summary>
    protected void chkSpecNotT_CheckedChanged(object sender, EventArgs e)
    {
        chkVipPriceP.Enabled = chkSpecNotT.Checked;
        if (!chkSpecNotT.Checked) chkVipPriceP.Checked = false;
    }
    /// <summary>
    /// Re-enables the checkboxes without restoring the values rdoCalType2_CheckedChanged cleared.
    /// </summary>
    protected void rdoCalType1_CheckedChanged(object sender, EventArgs e)
    {
        chkSpecNotT.Enabled = true;
        chkVipPriceP.Enabled = true;
        chkCompon.Enabled = true;
        chkSave.Enabled = true;
        chkSpeSave.Enabled = true;
        chkVipJf.Enabled = true;
    }
    /// <summary>
    /// Calculation type "1" excludes all these options, so they are disabled and cleared, and
    /// btnSave_Click then stores each as "0".
    /// </summary>
    protected void rdoCalType2_CheckedChanged(object sender, EventArgs e)
    {
        chkSpecNotT.Enabled = false;
        chkVipPriceP.Enabled = false;
        chkCompon.Enabled = false;
        chkSave.Enabled = false;
        chkSpeSave.Enabled = false;
        chkVipJf.Enabled = false;

        chkSpecNotT.Checked = false;
        chkVipPriceP.Checked = false;
        chkCompon.Checked = false;
        chkSave.Checked = false;
        chkSpeSave.Checked = false;
        chkVipJf.Checked = false;
    }
}
