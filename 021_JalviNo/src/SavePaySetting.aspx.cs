/*
 * Edits, for one member type at a time, a list of pay-rate rows keyed by either class codes or
 * brand codes, and keeps that list in view state until it is saved. On first load it reads the
 * enable flag, fills the member-type list and loads that type's rows. The set_type of the first
 * loaded row then decides which radio button is checked and which picker is shown. Add and delete
 * change only the view-state table and rebind the grid, keeping one blank placeholder row while
 * the table is empty. Save writes the enable flag and then passes the type, the set type ("C" or
 * "B") and the table to the business layer.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class ProCode_Vip_SavePaySetting : BasePage
{
    protected CheckBox chkEnableSavePay;
    protected DropDownList ddlVipType;
    protected RadioButton rdoCls;
    protected RadioButton rdoBrand;
    protected Controls_UCBaseCode ucItemCls;
    protected Controls_UCBaseCode ucItemBrand;
    protected TextBox txtPayRate;
    protected Button btnAdd1;
    protected Button btnDel1;
    protected EVMETOR.WebControl.GridViewEx gvPaySet;
    protected TextBox hidDelTypeNo;
    protected Button btnSave;
    protected Button btnExit;

    private RMVipTypeBll _rmVipType = new RMVipTypeBll();
    private RMVipSavePayBll _rmVipSavePay = new RMVipSavePayBll();

    /// <summary>
    /// The working table is kept in ViewState so that rows added or deleted survive postbacks. It
    /// is set only through BindPaySet and is null until that first runs, for example while no
    /// member type is selected.
    /// </summary>
    private DataTable dtPaySet
    {
        get { return ViewState["dtPaySet"] as DataTable; }
        set { ViewState["dtPaySet"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Pressing Enter (key code 13) while the save button has focus triggers a click on it
            // through a jQuery selector built from its client id.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");

            //是否启用存款付款
            bool enableSavePay = "1".Equals(PubClass.GetSystemValue("enable_save_pay"));
            // Only the exact value "1" checks the box; any other value, including null, leaves it
            // unchecked.
            chkEnableSavePay.Checked = enableSavePay;

            //加载会员类型
            BindVipType();

            //绑定存款付款信息
            BindGridView(false);
        }
    }

    #region 绑定会员类型

    /// <summary>
    /// 绑定会员类型
    /// </summary>
    private void BindVipType()
    {
        // If this returns null, the drop-down stays empty and BindGridView then returns at once
        // because SelectedValue is empty.
        DataTable dt = _rmVipType.getVipTypeInfo();
        if (dt != null)
        {
            ddlVipType.DataValueField = "type_id";
            ddlVipType.DataTextField = "type_name";
            ddlVipType.DataSource = dt;
            ddlVipType.DataBind();
        }
    }

    #endregion

    #region 绑定存款付款信息

    /// <summary>
    /// 绑定存款付款信息
    /// </summary>
    /// <param name="changeSetType">是否改变SetType</param>
    private void BindGridView(bool changeSetType = false)
    {
        string vipType = ddlVipType.SelectedValue.ToString();
        // With no type selected nothing is rebound, and dtPaySet keeps whatever it held before.
        if (string.IsNullOrEmpty(vipType)) { return; }

        DataTable dt = null;
        // True means the user switched radio buttons, so only rows of the newly checked set type
        // are read. False reads all of the type's rows and lets their stored set_type decide the
        // radios.
        if (changeSetType)
        {
            string strSetType = rdoCls.Checked ? "C" : "B";
            dt = _rmVipSavePay.Select(vipType, strSetType);
        }
        else
        {
            dt = _rmVipSavePay.Select(vipType);
        }
        // A null result becomes an empty three-column table, so the add, remove and delete code
        // always has the columns it reads.
        if(dt == null) { dt = CreateEmptyDataTable(); }
        else if(dt.Rows.Count > 0 && !changeSetType)
        {
            // Only the first row is read. "C" checks the class button; any other value, including
            // DBNull, checks the brand button.
            var type = dt.Rows[0]["set_type"];
            rdoCls.Checked = "C".Equals(type);
            rdoBrand.Checked = !rdoCls.Checked;
            RadioCheckedChange();
        }

        //添加一个空行
        AddEmptyRow(dt);

        //绑定存款付款明细
        BindPaySet(dt);
    }

    /// <summary>
    /// 绑定存款付款明细
    /// </summary>
    /// <param name="dt">存款付款信息</param>
    private void BindPaySet(DataTable dt)
    {
        dtPaySet = dt;
        this.gvPaySet.DataSource = dt;
        this.gvPaySet.DataBind();
    }

    /// <summary>
    /// 添加一个空行
    /// </summary>
    /// <param name="dt">要添加空行的数据</param>
    private void AddEmptyRow(DataTable dt)
    {
        // The placeholder row has every column null, so its type_no is what RemoveEmptyRow looks
        // for.
        if (dt != null && dt.Rows.Count == 0)
        {
            dt.Rows.Add(dt.NewRow());
        }
    }

    /// <summary>
    /// 去掉一个空行
    /// </summary>
    /// <param name="dt"></param>
    private void RemoveEmptyRow(DataTable dt)
    {
        if (dt != null && dt.Rows.Count > 0)
        {
            // Field<string> gives null for DBNull, so this finds the placeholder from AddEmptyRow.
            // Only the first such row is removed.
            var dr = dt.AsEnumerable().Where(x => string.IsNullOrEmpty(x.Field<string>("type_no"))).FirstOrDefault();
            if (dr != null)
            {
                dt.Rows.Remove(dr);
            }
        }
    }

    #endregion

    #region 会员类型改变

    /// <summary>
    /// 会员类型改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlVipType_SelectChanged(object sender, EventArgs e)
    {
        // Reloading with false lets the new type's stored set_type reset the radios and picker.
        this.BindGridView(false);
    }

    #endregion

    #region 增加一条存款付款设定明细

    /// <summary>
    /// 增加一条存款付款设定明细
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        string typeNo = string.Empty;
        string typeName = string.Empty;
        // The code and name are taken from whichever picker matches the checked radio button,
        // which is also the only visible one.
        if (rdoCls.Checked)
        {
            typeNo = ucItemCls.objNo.Text.Trim();
            typeName = ucItemCls.objName.Text.Trim();
        }
        else
        {
            typeNo = ucItemBrand.objNo.Text.Trim();
            typeName = ucItemBrand.objName.Text.Trim();
        }
        if (string.IsNullOrEmpty(typeNo))
        {
            Alert("编码不能为空，请重新选择！", this.Page);
            return;
        }
        string strPayRate = txtPayRate.Text.Trim();
        decimal decPayRate = new decimal(0);
        // Text that does not parse leaves the rate at 0, which the range check rejects, so blank
        // input is not stored. The check accepts above 0 through 100 inclusive.
        decimal.TryParse(strPayRate, out decPayRate);
        if ( decPayRate <= new decimal(0) || decPayRate > new decimal(100))
        {
            Alert("付款比例必须大于0且小于等于100，请重新输入！", this.Page);
            return;
        }

        //增加一条会员付款设定明细
        AddPaySet(typeNo, typeName, decPayRate);

        //清空设定信息
        ClearPaySet();
    }

    /// <summary>
    /// 增加一条会员付款设定明细
    /// </summary>
    /// <param name="typeNo">编码</param>
    /// <param name="typeName">名称</param>
    /// <param name="decPayRate">付款比例</param>
    private void AddPaySet(string typeNo, string typeName, decimal decPayRate)
    {
        // The table is null when no bind has happened yet, for example when no member type was
        // available on load.
        DataTable dt = this.dtPaySet;
        if (dt == null) { dt = CreateEmptyDataTable(); }

        // The new row is added before the placeholder is removed, so the table is never empty in
        // between. A code that is already present is added again as a second row, and btnDel_Click
        // later removes only the first match.
        DataRow dr = dt.NewRow();
        dr["type_no"] = typeNo;
        dr["type_name"] = typeName;
        dr["pay_rate"] = decPayRate;
        dt.Rows.Add(dr);

        //去掉空白行
        RemoveEmptyRow(dt);

        //绑定会员付款设定明细
        BindPaySet(dt);
    }

    /// <summary>
    /// 创建付款设定Datatable，包含字段 编码，名称，比例
    /// </summary>
    /// <returns></returns>
    private DataTable CreateEmptyDataTable()
    {
        // These column names must match the grid bindings and the names read by AddPaySet,
        // RemoveEmptyRow and btnDel_Click. pay_rate is decimal so the value from btnAdd_Click is
        // stored unchanged.
        DataTable dt = new DataTable()
        {
            Columns =
            {   
                {"type_no",typeof(string)},
                {"type_name",typeof(string)},
                {"pay_rate",typeof(decimal)}
            }
        };
        return dt;
    }

    /// <summary>
    /// 清空设定信息
    /// </summary>
    private void ClearPaySet()
    {
        // Only the picker matching the current radio is cleared, including its display text,
        // together with the rate box.
        if (rdoCls.Checked)
        {
            ucItemCls.objNo.Text = string.Empty;
            ucItemCls.objName.Text = string.Empty;
            ucItemCls.objTextShow.Text = string.Empty;
        }
        else
        {
            ucItemBrand.objNo.Text = string.Empty;
            ucItemBrand.objName.Text = string.Empty;
            ucItemBrand.objTextShow.Text = string.Empty;
        }
        txtPayRate.Text = string.Empty;
    }

    #endregion

    #region 删除存款付款设定明细

    /// <summary>
    /// 删除存款付款设定明细
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        // The text box is filled outside this class with the type_no of the row to delete.
        string delTypeNo = hidDelTypeNo.Text.Trim();
        if (string.IsNullOrEmpty(delTypeNo))
        {
            Alert("请选择要删除的数据行！", this.Page);
            return;
        }
        DataTable dt = this.dtPaySet;
        if (dt != null && dt.Rows.Count > 0)
        {
            // The first row whose type_no equals the chosen code is removed. When nothing matches,
            // the grid is left as it was.
            var dr = dt.AsEnumerable().Where(x => delTypeNo.Equals(x.Field<string>("type_no"))).FirstOrDefault();
            if (dr != null)
            {
                dt.Rows.Remove(dr);

                // If the last real row was removed, this puts the placeholder back so the grid
                // still shows a row.
                AddEmptyRow(dt);

                BindPaySet(dt);
            }
        }
    }

    #endregion

    #region 选择 指定商品 or 指定分类

    /// <summary>
    /// 选择 指定商品 or 指定分类
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoCls_CheckedChanged(object sender, EventArgs e)
    {
        if(sender == null) { return; }
        RadioButton rdo = sender as RadioButton;
        if(rdo == null) { return; }

        // By this point rdoCls.Checked already holds the new choice, so it is the newly shown
        // picker that gets cleared.
        ClearPaySet();
        // Rows for the new set type are reloaded from storage, which replaces any unsaved rows in
        // dtPaySet.
        this.BindGridView(true);
        RadioCheckedChange();
    }

    private void RadioCheckedChange()
    {
        if (rdoCls.Checked)
        {
            this.ucItemCls.Visible = true;
            this.ucItemBrand.Visible = false;
        }
        else
        {
            this.ucItemCls.Visible = false;
            this.ucItemBrand.Visible = true;
        }
    }

    #endregion

    #region 保存

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        try
        {
            //设置存款付款启用标志
            var flag = chkEnableSavePay.Checked ? "1" : "0";
            // The flag is written before the member-type check, so it is saved even when no type
            // is selected.
            CommonBLL.SetSystemValue("enable_save_pay", flag);

            string vipType = ddlVipType.SelectedValue.ToString();
            if (string.IsNullOrEmpty(vipType))
            {
                return;
            }
            DataTable dt = this.dtPaySet;
            // dt is the same object as the view-state table, so removing the placeholder here also
            // removes it from dtPaySet.
            RemoveEmptyRow(dt);

            string strSetType = rdoCls.Checked ? "C" : "B";
            
            int result = _rmVipSavePay.Insert(vipType, strSetType, dt);
            // Any positive return counts as success; zero or less shows the failure alert.
            if (result > 0)
            {
                Alert("保存成功！", this.Page);
            }
            else
            {
                Alert("保存失败！", this.Page);
            }
        }
        catch (Exception ex)
        {
            // The exception text is added to the failure message, so the grid and view state stay
            // as they were.
            Alert("保存失败！\n" + ex.Message, this.Page);
        }
    }

    #endregion
}
