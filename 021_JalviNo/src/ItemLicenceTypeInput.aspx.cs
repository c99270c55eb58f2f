/*
 * Edits one licence type record (number, name and memo) on a page shown inside a parent frame. On
 * first load the mode and record key come from the query string. They are kept in ViewState across
 * postbacks and read back through OperType and TypeNo. Page_Load fills the fields for an existing
 * record and ControlState locks or clears them for the mode. btnSave_Click inserts or updates
 * through the business layer, then switches to view mode, so a second save updates the record just
 * written; save, insert and close each send script to the parent page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;

public partial class ProCode_Bas_ItemLicenceTypeInput : BasePage
{

    #region 页面属性

    private BDItemLicenceTypeBll _bdLicence = new BDItemLicenceTypeBll();

    /// <summary>
    /// 操作类型
    /// </summary>
    public int OperType
    {
        get
        {
            // With no stored mode, as on a first load without a type parameter, the page treats
            // itself as viewing an existing record.
            if (ViewState["OperType"] == null)
            {
                return (int)SheetState.Select;
            }
            // The button handlers store shorts and the query string stores text, so both go
            // through ToString before conversion.
            return System.Convert.ToInt16(ViewState["OperType"].ToString());
        }
    }
    /// <summary>
    /// ISP4单据号
    /// </summary>
    public string TypeNo
    {
        get
        {
            if (ViewState["TypeNo"] == null)
            {
                return "";
            }
            return ViewState["TypeNo"].ToString();
        }
    }

    #endregion 页面属性

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            if (Request.QueryString["type"] != null)
            {
                ViewState["OperType"] = Request.QueryString["type"];
                
            }
            if (Request.QueryString["type_no"] != null)
            {
                ViewState["TypeNo"] = Request.QueryString["type_no"];
            }

            // Only the literal 1 loads the record. The first matching row fills the fields, and no
            // match leaves them unchanged.
            if (OperType == 1)
            {
                DataTable dt;
                dt = _bdLicence.Select(TypeNo);
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    txtTypeNo.Text = dr["type_no"].ToString().Trim();
                    txtTypeName.Text = dr["type_name"].ToString().Trim();
                    txtMemo.Text = dr["memo"].ToString().Trim();
                }
            }

            // Runs after loading so that Insert mode clears the fields and Select mode locks the
            // key field.
            ControlState(OperType);
        }

    }

    /// <summary>
    /// 设置控件属性
    /// </summary>
    /// <param name="OperType"></param>
    private void ControlState(int OperType)
    {
        // Modes other than Insert and Select leave the controls as they are.
        switch ((SheetState)OperType)
        {
            case SheetState.Insert:  //新增
                //控件属性
                txtTypeNo.ReadOnly = false;
                txtTypeNo.Enabled = true;

                //控件赋值
                txtTypeNo.Text = "";
                txtTypeName.Text = "";
                txtMemo.Text = "";
                break;
            case SheetState.Select:
                txtTypeNo.ReadOnly = true;
                txtTypeNo.Enabled = false;
                break;
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Both checks run on trimmed text, so input of only whitespace is rejected; the memo may
        // be empty.
        if (txtTypeNo.Text.Trim() == "")
        {
            BasePage.Alert("请输入类型编号！", this.Page);
            return;
        }
        if (txtTypeName.Text.Trim() == "")
        {
            BasePage.Alert("请输入证照名称！", this.Page);
            return;
        }
        try
        {
          
            int okflag = 0;

            t_bd_licence_type model = ControlToModel();
            if (OperType == (int)SheetState.Insert)
            {
                // The duplicate-number check runs only when a new record is being added.
                if (_bdLicence.Exists(model))
                {
                    txtTypeNo.Focus();
                    BasePage.Alert("类型编号已存在，请重新输入！", this.Page);
                    return;
                }
                okflag = _bdLicence.Insert(model);
            }
            else
            {
                okflag = _bdLicence.Update(model);
            }
            // After any save that did not throw, including one where okflag is 0, the page
            // switches to view mode for the saved number, so a later save calls Update.
            ViewState["TypeNo"] = model.type_no;
            ViewState["OperType"] = System.Convert.ToInt16(SheetState.Select);

            ControlState(OperType);

            // The return value is read as a count: anything above zero counts as success.
            if (okflag > 0)
            {
                BasePage.Alert("保存成功!", this.Page);
            }
            else
            {
                BasePage.Alert("保存失败!", this.Page);
            }
        }
        catch (Exception err)
        {
            // An exception shows its message, then returns before the parent refresh script is
            // registered.
            BasePage.Alert("保存失败!" + "\n" + err.Message, this.Page);
            return;
        }
        // Registered only after a save that did not throw, so the parent frame is asked to
        // refresh.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>parent.Refresh();</script>", false);
    }
    /// <summary>
    /// 赋值
    /// </summary>
    /// <returns></returns>
    private t_bd_licence_type ControlToModel()
    {
        t_bd_licence_type sm = new t_bd_licence_type();
        sm.type_no = txtTypeNo.Text.Trim();
        sm.type_name = txtTypeName.Text.Trim();
        sm.memo = txtMemo.Text.Trim();

        return sm;
    }
    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Clearing the key and switching to Insert sends the next save through the duplicate check
        // and Insert.
        ViewState["TypeNo"] = "";
        ViewState["OperType"] = System.Convert.ToInt16(SheetState.Insert);

        ControlState(OperType);
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>parent.Refresh();</script>", false);
    }


    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the parent and reloads it with a random filter value appended, so the URL differs
        // on each close.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.close();parent.location.href = parent.location.href  + '?filter='+Math.random();</script>", false);
       
    }
}
