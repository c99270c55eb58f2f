/*
 * Edit dialog for one sales target. The query string picks the target kind and, for edits, the
 * record key; Page_Load shows only the picker row for that kind, and LoadData fills and locks the
 * form from the stored target. btnSave_Click checks the chosen code against the business layer and
 * checks the amount, builds a t_da_sale_target and inserts or updates it depending on HAction. It
 * then asks the parent window to close and run OpenTargetCallback; cancel does the same with
 * false. The query values are read only on first load, and hidden fields keep them across
 * postbacks.
 */
using System;
using System.Web;
using System.Web.Http;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.COM.Code;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Common;

public partial class ProCode_Rpt_VipAddTarget : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // action "1" means edit an existing target; btnSave_Click inserts only when HAction is
            // "0".
            HAction.Value = Request["action"];
            Hyearmonth.Value = Request["yearmonth"];
            Hcodeid.Value = Request["codeid"];
            Htimetype.Value = Request["timetype"];
            Hplantype.Value = Request["plantype"];
            Htargettype.Value = Request["targettype"];

            // Types "0" and "5" share the branch picker. A type outside "0"-"5" changes no row's
            // visibility, so the rows keep their markup defaults, and btnSave_Click then sets no
            // Code_id.
            if (Htargettype.Value == "0" || Htargettype.Value == "5")
            {
                trBranch.Visible = true;
                trCls.Visible = false;
                trBrand.Visible = false;
                trSaleMan.Visible = false;
                trOperator.Visible = false;
            }

            else if (Htargettype.Value == "1")
            {
                trBranch.Visible = false;
                trCls.Visible = true;
                trBrand.Visible = false;
                trSaleMan.Visible = false;
                trOperator.Visible = false;
            }
            else if (Htargettype.Value == "2")
            {
                trBranch.Visible = false;
                trCls.Visible = false;
                trBrand.Visible = true;
                trSaleMan.Visible = false;
                trOperator.Visible = false;
            }
            else if (Htargettype.Value == "3")
            {

                trBranch.Visible = false;
                trCls.Visible = false;
                trBrand.Visible = false;
                trSaleMan.Visible = true;
                trOperator.Visible = false;
            }
            else if (Htargettype.Value == "4")
            {
                trBranch.Visible = false;
                trCls.Visible = false;
                trBrand.Visible = false;
                trSaleMan.Visible = false;
                trOperator.Visible = true;
            }

            // timetype "0" starts the field at the current year as "yyyy"; any other value starts
            // it at "yyyy-MM". hidYearMonth is the value that gets saved, so both are set
            // together.
            if (Htimetype.Value == "0")
            {
                txtYearMonth.Text = System.DateTime.Now.ToString("yyyy");
                hidYearMonth.Value = System.DateTime.Now.ToString("yyyy");
                txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y',false,'whyGreen');this.select();");
            }
            else
            {
                txtYearMonth.Text = System.DateTime.Now.ToString("yyyy-MM");
                hidYearMonth.Value = System.DateTime.Now.ToString("yyyy-MM");
                txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y',false,'whyGreen');this.select();");
            }
            // The client-side setYearMonthText handler runs after a date is picked, which is how
            // the picked value can reach hidYearMonth.
            txtYearMonth.Attributes.Add("onPicked", "setYearMonthText();");
            if (HAction.Value.Equals("1"))
            {
                LoadData();
            }
            else
            {
                // For a new target the handler is called directly with null arguments to apply the
                // year-mode defaults; it reads only radYear.Checked, so the nulls are not used.
                radYear.Checked = true;
                radYear_CheckedChanged(null, null);
            }
        }
    }

    private void LoadData()
    {
        // Looks up the stored target by year-month, code, plan type and time type. If nothing is
        // found, the form keeps the defaults set in Page_Load.
        t_da_sale_target model = EVMETOR.ISHOP4.BLL.TargetQueryBLL.GetSaleTarget(this.Hyearmonth.Value, this.Hcodeid.Value, this.Hplantype.Value, this.Htimetype.Value);
        if (model != null)
        {
            if (Htargettype.Value == "0" || Htargettype.Value == "5")
            {
                txtBranchNO.objNo.Text = model.Code_id;
                txtBranchNO.objName.Text = model.Code_name;
                // Locks the picker so the code, which is part of the record key, cannot change
                // during an update.
                txtBranchNO.objNo.Enabled = false;
                txtBranchNO.objName.Enabled = false;
                txtBranchNO.ctlEnabled = false;
            }
            else if (Htargettype.Value == "1")
            {
                txtCls.objNo.Text = model.Code_id;
                txtCls.objName.Text = model.Code_name;
                txtCls.objNo.Enabled = false;
                txtCls.objName.Enabled = false;
                txtCls.ctlEnabled = false;
            }
            else if (Htargettype.Value == "2")
            {
                txtBrand.objNo.Text = model.Code_id;
                txtBrand.objName.Text = model.Code_name;
                txtBrand.objNo.Enabled = false;
                txtBrand.objName.Enabled = false;
                txtBrand.ctlEnabled = false;
            }
            else if (Htargettype.Value == "3")
            {
                txtSaleMan.objNo.Text = model.Code_id;
                txtSaleMan.objName.Text = model.Code_name;
                txtSaleMan.objNo.Enabled = false;
                txtSaleMan.objName.Enabled = false;
                this.txtSaleMan.ctlEnabled = false;
            }
            else if (Htargettype.Value == "4")
            {
                txtOperator.objNo.Text = model.Code_id;
                txtOperator.objName.Text = model.Code_name;
                txtOperator.objNo.Enabled = false;
                txtOperator.objName.Enabled = false;
                txtOperator.ctlEnabled = false;
            }
            // Stored Time_type "0" selects the month radio and anything else selects the year
            // radio. This matches btnSave_Click, which writes "1" for year and "0" for month.
            if (model.Time_type == "0")
            {
                radMonth.Checked = true;
            }
            else
            {
                radYear.Checked = true;
            }
            // A four-character value is a year. Otherwise the first four characters, a dash and
            // the two characters at index 5 and 6 are kept; a seven-character "YYYY-MM" value
            // comes out unchanged.
            if (model.Year_month.Length == 4)
            {
                this.txtYearMonth.Text = model.Year_month.Substring(0, 4);
                hidYearMonth.Value = model.Year_month.Substring(0, 4);
            }
            else
            {
                this.txtYearMonth.Text = model.Year_month.Substring(0, 4) + "-" + model.Year_month.Substring(5, 2);
                hidYearMonth.Value = model.Year_month.Substring(0, 4) + "-" + model.Year_month.Substring(5, 2);
            }
            // The amount is converted to a string and parsed back to decimal so it can be
            // formatted with the application's price format.
            this.txtSaleAmt.Text = decimal.Parse(model.Sale_amt.ToString()).ToString(GVar.PriceFormat);
            this.txtProfitAmt.Text = decimal.Parse(model.Profit_amt.ToString()).ToString(GVar.PriceFormat);
            this.txtMemo.Text = model.Memo;
            // The period fields are also part of the key, so they are locked together with the
            // picker, and HAction is set to "1" so that saving updates the record.
            radYear.Enabled = false;
            radMonth.Enabled = false;
            txtYearMonth.Enabled = false;
            HAction.Value = "1";
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        EVMETOR.ISHOP4.MODEL.t_da_sale_target model = new EVMETOR.ISHOP4.MODEL.t_da_sale_target();

        #region 校验、参数转换
        // Each target kind first requires a code, then checks that it exists through the business
        // layer. The checks for branch, salesperson and operator also pass the operator's branch,
        // trade type and area scope. A failed check alerts and returns before anything is written.
        if (Htargettype.Value == "0" || Htargettype.Value == "5")
        {
            if (string.IsNullOrEmpty(this.txtBranchNO.objNo.Text))
            {
                Alert("请选择分店！",Page);
                return;
            }
            if (!EVMETOR.ISHOP4.BLL.TargetQueryBLL.ExistsBranchNo(this.txtBranchNO.objNo.Text.Trim(), GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("请选择或输入有效分店！",Page);
                return;
            }
            model.Code_id = this.txtBranchNO.objNo.Text.Trim();
            model.Code_name = this.txtBranchNO.objName.Text.Trim();
        }

        else if (Htargettype.Value == "1")
        {
            if (string.IsNullOrEmpty(this.txtCls.objNo.Text))
            {
                Alert("请选择类别！",Page);
                return;
            }
            if (!EVMETOR.ISHOP4.BLL.TargetQueryBLL.ExistsCLS(this.txtCls.objNo.Text.Trim()))
            {
                Alert("请选择或输入有效类别！",Page);
                return;
            }
            model.Code_id = this.txtCls.objNo.Text.Trim();
            model.Code_name = this.txtCls.objName.Text.Trim();
        }

        else if (Htargettype.Value == "2")
        {
            if (string.IsNullOrEmpty(this.txtBrand.objNo.Text))
            {
                Alert("请选择品牌！",Page);
                return;
            }
            if (!EVMETOR.ISHOP4.BLL.TargetQueryBLL.ExistsBrand(this.txtBrand.objNo.Text.Trim()))
            {
                Alert("请选择或输入有效品牌！",Page);
                return;
            }
            model.Code_id = this.txtBrand.objNo.Text.Trim();
            model.Code_name = this.txtBrand.objName.Text.Trim();
        }

        else if (Htargettype.Value == "3")
        {
            if (string.IsNullOrEmpty(this.txtSaleMan.objNo.Text))
            {
                Alert("请选择营业员！",Page);
                return;
            }
            if (!EVMETOR.ISHOP4.BLL.TargetQueryBLL.ExistsSaleID(this.txtSaleMan.objNo.Text.Trim(), GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("请选择或输入有效营业员！",Page);
                return;
            }
            model.Code_id = this.txtSaleMan.objNo.Text.Trim();
            model.Code_name = this.txtSaleMan.objName.Text.Trim();
        }

        else if (Htargettype.Value == "4")
        {
            if (string.IsNullOrEmpty(this.txtOperator.objNo.Text))
            {
                Alert("请选择业务员！",Page);
                return;
            }
            if (!EVMETOR.ISHOP4.BLL.TargetQueryBLL.ExistsOperator(this.txtOperator.objNo.Text.Trim(), GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("请选择或输入有效业务员！",Page);
                return;
            }
            model.Code_id = this.txtOperator.objNo.Text.Trim();
            model.Code_name = this.txtOperator.objName.Text.Trim();
        }

        // Convert.ToDecimal throws on text that is not a number, and that case is caught below.
        // Only negative values are rejected, so zero passes.
        try
        {
            decimal x = Convert.ToDecimal(this.txtSaleAmt.Text.Trim());
            if (x < 0)
            {
                Alert("目标数必须大于0！",Page);
                this.txtSaleAmt.Focus();
                return;
            }
        }
        catch
        {
            Alert("目标数必须为数字！",Page);
            this.txtSaleAmt.Focus();
            return;
        }
        // Profit is forced to "0" before it is parsed below, so this page always saves a profit
        // amount of zero.
        this.txtProfitAmt.Text = "0";

        // The saved period comes from the hidden field, not the visible text box.
        model.Year_month = this.hidYearMonth.Value.ToString().Trim();
        model.Plan_type = Htargettype.Value;
        // Year mode is stored as "1" and month mode as "0".
        model.Time_type = radYear.Checked ? "1" : "0";
        model.Sale_amt = Convert.ToDecimal(this.txtSaleAmt.Text.ToString());
        model.Profit_amt = Convert.ToDecimal(txtProfitAmt.Text.ToString());
        #endregion

        model.Memo = this.txtMemo.Text.Trim();
        try
        {
            // Only a new target is checked for a duplicate, on the same four keys that LoadData
            // and the update use. Any HAction other than "0" updates.
            if (HAction.Value.Equals("0"))
            {
                if (TargetQueryBLL.ExistsSaleTarget(model.Year_month, model.Code_id, model.Plan_type, model.Time_type))
                {
                    Alert("已添加有相同目标数，请重新选择！",Page);
                    return;
                }
                TargetQueryBLL.InsertSaleTarget(model);
            }
            else
            {
                TargetQueryBLL.UpdateSaleTarget(model);
            }
            // On success the parent window is asked to close this dialog and call
            // OpenTargetCallback(true); the listing page defines that callback, and a true value
            // makes it refresh its grid.
            ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW" , " parent.close(function(){ parent.OpenTargetCallback(true);} );  ", true);
        }
        catch (Exception ex)
        {
            // Shows the exception text from the duplicate check, insert or update directly to the
            // user.
            Alert(ex.Message,Page);
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Closes with false, so the parent callback does not refresh.
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "parent.close(function(){ parent.OpenTargetCallback(false);} );", true);
    }

    /// <summary>
    /// Year mode uses a "yyyy" value and a year-only picker, while month mode uses "yyyy-MM" and a
    /// year-month picker. Switching the radio resets the period to the current year or month.
    /// </summary>
    protected void radYear_CheckedChanged(object sender, EventArgs e)
    {
        if (radYear.Checked)
        {
            this.txtYearMonth.Text = System.DateTime.Now.ToString("yyyy");
            hidYearMonth.Value = System.DateTime.Now.ToString("yyyy");
            txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y',false,'whyGreen');this.select();");
        }
        else
        {
            this.txtYearMonth.Text = System.DateTime.Now.ToString("yyyy-MM");
            hidYearMonth.Value = System.DateTime.Now.ToString("yyyy-MM");
            txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M',false,'whyGreen');this.select();");
        }
        txtYearMonth.Attributes.Add("onPicked", "setYearMonthText();");
    }
}
