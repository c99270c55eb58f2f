/*
 * Code-behind for a dialog that adds or edits one sales target. A target holds a sales amount, a
 * gross-profit amount and a memo for a branch, category, brand, salesperson or operator over a
 * year, a month or a named custom date range. Page_Load copies the query-string parameters into
 * hidden fields, shows the selector row for the target type, and then either loads an existing
 * record through LoadData (action 1) or applies year defaults through radYear_CheckedChanged.
 * btnSave_Click validates the selected code, the amounts and the dates, builds a t_da_sale_target,
 * and inserts or updates it through TargetQueryBLL depending on HAction. Both buttons end by
 * calling close on the parent window with OpenTargetCallback.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Rpt_AddTarget : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request; on later postbacks the handlers read the hidden fields
        // filled here instead of Request.
        if (!IsPostBack)
        {
            HAction.Value = Request["action"];
            Hyearmonth.Value = Request["yearmonth"];
            Hcodeid.Value = Request["codeid"];
            Htimetype.Value = Request["timetype"];
            Hplantype.Value = Request["plantype"];
            Htargettype.Value = Request["targettype"];
            trName.Visible = false;
            // Target type 0 to 4 makes exactly one of trBranch, trCls, trBrand, trSaleMan or
            // trOperator visible. btnSave_Click uses the same values to pick which selector to
            // validate, so the two chains must stay in step. Any other value leaves the rows as
            // the markup declares them.
            if (Htargettype.Value == "0")
            {
                this.trBranch.Visible = true;
                this.trCls.Visible = false;
                this.trBrand.Visible = false;
                this.trSaleMan.Visible = false;
                this.trOperator.Visible = false;
            }
            else if (Htargettype.Value == "1")
            {
                this.trBranch.Visible = false;
                this.trCls.Visible = true;
                this.trBrand.Visible = false;
                this.trSaleMan.Visible = false;
                this.trOperator.Visible = false;
            }
            else if (Htargettype.Value == "2")
            {
                this.trBranch.Visible = false;
                this.trCls.Visible = false;
                this.trBrand.Visible = true;
                this.trSaleMan.Visible = false;
                this.trOperator.Visible = false;
            }
            else if (Htargettype.Value == "3")
            {
                this.trBranch.Visible = false;
                this.trCls.Visible = false;
                this.trBrand.Visible = false;
                this.trSaleMan.Visible = true;
                this.trOperator.Visible = false;
            }
            else if (Htargettype.Value == "4")
            {
                this.trBranch.Visible = false;
                this.trCls.Visible = false;
                this.trBrand.Visible = false;
                this.trSaleMan.Visible = false;
                this.trOperator.Visible = true;
            }

            //显示计划订单时间类型；年默认是显示年，月默认是显示年月
            if (Htimetype.Value == "0")
            {
                txtYearMonth.Text = DateTime.Now.ToString("yyyy");
                hidYearMonth.Value = DateTime.Now.ToString("yyyy");
                txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y',false,'whyGreen');this.select();");
            }
            else
            {
                txtYearMonth.Text = DateTime.Now.ToString("yyyy-MM");
                hidYearMonth.Value = DateTime.Now.ToString("yyyy-MM");
                txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y',false,'whyGreen');this.select();");
            }
            txtYearMonth.Attributes.Add("onPicked", "setYearMonthText();");
            // Action 1 means edit, and LoadData overwrites the defaults above with the stored
            // record when one is found. Any other action goes through radYear_CheckedChanged with
            // the year option checked, which resets the text to the current year whatever timetype
            // asked for.
            if (HAction.Value.Equals("1"))
            {
                LoadData();
            }
            else
            {
                radYear.Checked = true;
                radYear_CheckedChanged(null, null);
            }
        }
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    private void LoadData()
    {
        // Looks the record up by the query-string period, code, plan type and time type. When
        // nothing matches, the form keeps its defaults and HAction keeps the value passed in.
        t_da_sale_target model = TargetQueryBLL.GetSaleTarget(Hyearmonth.Value, Hcodeid.Value, Hplantype.Value, Htimetype.Value);
        if (model != null)
        {
            // Fills the selector for the current target type and disables it, so the code of an
            // existing target cannot be changed.
            if (Htargettype.Value == "0")
            {
                this.txtBranchNO.objNo.Text = model.Code_id;
                this.txtBranchNO.objName.Text = model.Code_name;
                this.txtBranchNO.objNo.Enabled = false;
                this.txtBranchNO.objName.Enabled = false;
                this.txtBranchNO.ctlEnabled = false;
            }
            else if (Htargettype.Value == "1")
            {
                this.txtCls.objNo.Text = model.Code_id;
                this.txtCls.objName.Text = model.Code_name;
                this.txtCls.objNo.Enabled = false;
                this.txtCls.objName.Enabled = false;
                this.txtCls.ctlEnabled = false;
            }
            else if (Htargettype.Value == "2")
            {
                this.txtBrand.objNo.Text = model.Code_id;
                this.txtBrand.objName.Text = model.Code_name;
                this.txtBrand.objNo.Enabled = false;
                this.txtBrand.objName.Enabled = false;
                this.txtBrand.ctlEnabled = false;
            }
            else if (Htargettype.Value == "3")
            {
                this.txtSaleMan.objNo.Text = model.Code_id;
                this.txtSaleMan.objName.Text = model.Code_name;
                this.txtSaleMan.objNo.Enabled = false;
                this.txtSaleMan.objName.Enabled = false;
                this.txtSaleMan.ctlEnabled = false;
            }
            else if (Htargettype.Value == "4")
            {
                this.txtOperator.objNo.Text = model.Code_id;
                this.txtOperator.objName.Text = model.Code_name;
                this.txtOperator.objNo.Enabled = false;
                this.txtOperator.objName.Enabled = false;
                this.txtOperator.ctlEnabled = false;
            }

            #region

            // Stored time type 0 is month, 1 is year and anything else is the custom range.
            // btnSave_Click writes the same codes back, using Z for the range.
            if (model.Time_type == "0")
            {
                radMonth.Checked = true;
            }
            else if (model.Time_type == "1")
            {
                radYear.Checked = true;
            }
            else
            {
                radAuto.Checked = true;
                txtYearMonthEnd.Visible = true;
            }
            // For a custom range the record keeps its theme name in Year_month and its dates in
            // start_date and end_date, so the name row is shown.
            if (radAuto.Checked)
            {
                txtYearMonth.Text = model.start_date;
                hidYearMonth.Value = model.start_date;
                txtYearMonthEnd.Text = model.end_date;
                txtName.Text = model.Year_month;
                trName.Visible = true;
            }
            else
            {
                // Year_month is either four characters for a year, or a year and two-digit month
                // with a separator at index 4. For example, a seven-character value is rebuilt as
                // its first four characters, a dash and characters 5 and 6, so Substring(5, 2)
                // needs at least seven characters.
                if (model.Year_month.Length == 4)
                {
                    txtYearMonth.Text = model.Year_month.Substring(0, 4);
                    hidYearMonth.Value = model.Year_month.Substring(0, 4);
                }
                else
                {
                    txtYearMonth.Text = model.Year_month.Substring(0, 4) + "-" + model.Year_month.Substring(5, 2);
                    hidYearMonth.Value = model.Year_month.Substring(0, 4) + "-" + model.Year_month.Substring(5, 2);
                }
            }
            #endregion
            // Amounts are shown with the shared price format from GVar.
            this.txtSaleAmt.Text = Decimal.Parse(model.Sale_amt.ToString()).ToString(GVar.PriceFormat);
            this.txtProfitAmt.Text = Decimal.Parse(model.Profit_amt.ToString()).ToString(GVar.PriceFormat);
            this.txtMemo.Text = model.Memo;
            // The period and range controls are locked, leaving only the amounts and memo
            // editable, because the period is part of the key used for the lookup.
            radYear.Enabled = false;
            radMonth.Enabled = false;
            radAuto.Enabled = false;
            txtYearMonth.Enabled = false;
            txtName.Enabled = false;
            txtYearMonthEnd.Enabled = false;
            // Makes btnSave_Click take the update path.
            HAction.Value = "1";
        }
    }
    /// <summary>
    /// 保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Checks run in order: code selection, sales amount, profit amount, then dates. The first
        // failure shows an alert, focuses the field where one applies, and returns without saving.
        t_da_sale_target model = new t_da_sale_target();
        if (Htargettype.Value == "0")
        {
            if (string.IsNullOrEmpty(txtBranchNO.objNo.Text))
            {
                Alert("请选择分店！", this.Page);
                return;
            };
            // Besides being non-empty, the branch, salesperson and operator codes are checked
            // against the user's login branch, trade type and area-operator scope from GVar; the
            // category and brand checks take only the code.
            if (!TargetQueryBLL.ExistsBranchNo(txtBranchNO.objNo.Text.Trim(), GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("请选择或输入有效分店！", this.Page);
                return;
            }
            model.Code_id = txtBranchNO.objNo.Text.Trim();
            model.Code_name = txtBranchNO.objName.Text.Trim();
        }
        else if (Htargettype.Value == "1")
        {
            if (string.IsNullOrEmpty(txtCls.objNo.Text))
            {
                Alert("请选择类别！", this.Page);
                return;
            };
            if (!TargetQueryBLL.ExistsCLS(txtCls.objNo.Text.Trim()))
            {
                Alert("请选择或输入有效类别！", this.Page);
                return;
            }
            model.Code_id = txtCls.objNo.Text.Trim();
            model.Code_name = txtCls.objName.Text.Trim();
        }
        else if (Htargettype.Value == "2")
        {
            if (string.IsNullOrEmpty(txtBrand.objNo.Text))
            {
                Alert("请选择品牌！", this.Page);
                return;
            };
            if (!TargetQueryBLL.ExistsBrand(txtBrand.objNo.Text.Trim()))
            {
                Alert("请选择或输入有效品牌！", this.Page);
                return;
            }
            model.Code_id = txtBrand.objNo.Text.Trim();
            model.Code_name = txtBrand.objName.Text.Trim();
        }
        else if (Htargettype.Value == "3")
        {
            if (string.IsNullOrEmpty(txtSaleMan.objNo.Text))
            {
                Alert("请选择营业员！", this.Page);
                return;
            };
            if (!TargetQueryBLL.ExistsSaleID(txtSaleMan.objNo.Text.Trim(), GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("请选择或输入有效营业员！", this.Page);
                return;
            }
            model.Code_id = txtSaleMan.objNo.Text.Trim();
            model.Code_name = txtSaleMan.objName.Text.Trim();
        }
        else if (Htargettype.Value == "4")
        {
            if (string.IsNullOrEmpty(txtOperator.objNo.Text))
            {
                Alert("请选择业务员！", this.Page);
                return;
            };
            if (!TargetQueryBLL.ExistsOperator(txtOperator.objNo.Text.Trim(), GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                Alert("请选择或输入有效业务员！", this.Page);
                return;
            }
            model.Code_id = txtOperator.objNo.Text.Trim();
            model.Code_name = txtOperator.objName.Text.Trim();
        }
        try
        {
            // The values are only checked here and are parsed again when the model is filled. A
            // conversion exception lands in catch and reports non-numeric input, a negative value
            // is rejected, and zero passes.
            decimal saleamt = Convert.ToDecimal(this.txtSaleAmt.Text.Trim());
            if (saleamt < 0)
            {
                Alert("销售目标必须大于0！", this.Page);
                txtSaleAmt.Focus();
                return;
            };

        }
        catch { Alert("销售目标必须为数字！", this.Page); txtSaleAmt.Focus(); return; }
        try
        {
            decimal profitamt = Convert.ToDecimal(this.txtProfitAmt.Text.Trim());
            if (profitamt < 0)
            {
                Alert("销售毛利必须大于0！", this.Page);
                txtProfitAmt.Focus();
                return;
            };

        }
        catch { Alert("销售毛利必须为数字！", this.Page); txtProfitAmt.Focus(); return; }

        #region
        // The period comes from the hidden field rather than the textbox; for a custom range it is
        // replaced below by the theme name.
        model.Year_month = hidYearMonth.Value.ToString().Trim();

        string dt = this.txtYearMonth.Text.Trim();
        string dtend = this.txtYearMonthEnd.Text.Trim();
        if (string.IsNullOrEmpty(dt))//计算开始日期
        {
            Alert("必须录入日期！", this.Page);
            txtYearMonth.Focus();
            return;
        }
        if (radAuto.Checked)
        {
            // MinValue is passed as the fallback and then tested, so a start or end date that
            // fails to convert is treated as missing.
            DateTime dt1 = EVMETOR.Common.SIString.TryDateTime(dt, DateTime.MinValue);
            DateTime dt2 = EVMETOR.Common.SIString.TryDateTime(dtend, DateTime.MinValue);
            string themeName = EVMETOR.Common.SIString.TryStr(txtName.Text);

            if (dt1 == DateTime.MinValue || dt2 == DateTime.MinValue)
            {
                Alert("开始日期和结束日期均不允许为空！", this.Page);
                txtYearMonth.Focus();
                return;
            }
            // Equal start and end dates pass; only an end before the start is rejected.
            if (dt2 < dt1)
            {
                Alert("结束日期必须大于开始日期！", this.Page);
                txtYearMonth.Focus();
                return;
            }
            if (string.IsNullOrEmpty(themeName))
            {
                Alert("结束主题必须录入！", this.Page);
                txtName.Focus();
                return;
            }
            model.Year_month = themeName;
            model.start_date = dt1.ToString("yyyy-MM-dd");
            model.end_date = dt2.ToString("yyyy-MM-dd");
        }
        // Plan_type is taken from the target type, not from the plantype query value that LoadData
        // uses.
        model.Plan_type = Htargettype.Value;
        if (radYear.Checked){
            model.Time_type = "1";
        }else if (radMonth.Checked){
            model.Time_type = "0";
        }else{
            model.Time_type = "Z";
        }
        model.Sale_amt = Convert.ToDecimal(txtSaleAmt.Text.ToString());
        model.Profit_amt = Convert.ToDecimal(txtProfitAmt.Text.ToString());
        model.Memo = txtMemo.Text.Trim();
        #endregion
        try
        {
            // Action 0 adds, and an existing record with the same period, code, plan type and time
            // type blocks the insert. Any other action updates using the model built above.
            if (HAction.Value.Equals("0"))
            {
                if (TargetQueryBLL.ExistsSaleTarget(model.Year_month, model.Code_id, model.Plan_type, model.Time_type))
                {
                    Alert("已添加有相同销售目标，请重新选择！", this.Page);
                    return;
                }
                TargetQueryBLL.InsertSaleTarget(model);
            }
            else
            {
                TargetQueryBLL.UpdateSaleTarget(model);
            }
            // Closes the dialog in the parent window and passes true to OpenTargetCallback, while
            // cancel passes false. Exceptions from the BLL calls are shown as alerts and leave the
            // dialog open.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", " parent.close(function(){ parent.OpenTargetCallback(true);} );  ", true);
        }
        catch (Exception ex)
        {
            Alert(ex.Message, this.Page);
        }
    }
    /// <summary>
    /// 取消新增计划单
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "parent.close(function(){ parent.OpenTargetCallback(false);} );", true);
    }
    /// <summary>
    /// Shared handler for the three period options, also called directly from Page_Load in add
    /// mode. Year shows the current year, month shows the current year and month, and the custom
    /// range clears the start date, shows the end date box and the theme name row. Each branch sets
    /// the date picker format to match.
    /// </summary>
    protected void radYear_CheckedChanged(object sender, EventArgs e)
    {
        txtYearMonthEnd.Visible = false;
        if (radYear.Checked)
        {
            trName.Visible = false;
            txtYearMonth.Text = DateTime.Now.ToString("yyyy");
            hidYearMonth.Value = DateTime.Now.ToString("yyyy");
            txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y',false,'whyGreen');this.select();");
        }
        else if (radMonth.Checked)
        {
            trName.Visible = false;
            txtYearMonth.Text = DateTime.Now.ToString("yyyy-MM");
            hidYearMonth.Value = DateTime.Now.ToString("yyyy-MM");
            txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M',false,'whyGreen');this.select();");
        }
        else
        {
            txtYearMonth.Text = "";
            hidYearMonth.Value = "";
            txtYearMonthEnd.Visible = true;
            txtYearMonth.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D',false,'whyGreen');this.select();");
            trName.Visible = true;
        }
        txtYearMonth.Attributes.Add("onPicked", "setYearMonthText();");

    }
}
