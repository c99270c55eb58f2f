/*
 * Edits or adds one customer record through t_rm_gzcustomer_bll. When temp_cust_no is in the query
 * string, GetData loads that record into the form and locks cbxAdd off. On save, btnInsert_Click
 * checks the required fields, calls _bif.Update and then clicks a hidden refresh button on the
 * opener window or the parent frame, depending on cbxAdd.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using Microsoft.Reporting.WebForms;
using Autofac;

public partial class ProCode_Rtm_GZCustomerDetail : BasePage
{
    t_rm_gzcustomer_bll _bif = new t_rm_gzcustomer_bll();
    private static string strTitle;
    /// <summary>
    /// Being static, this value is shared by every request in the application. If no element has
    /// this id, the click throws and the catch reloads the parent with a random filter parameter
    /// instead.
    /// </summary>
    public static string Refreshid = "noRefreshid";

   
    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            GetData();
        }
        this.Page.Title = "客户档案编辑";
    }
    public void GetData()
    {
        // The presence of temp_cust_no means an existing record is being edited. cbxAdd is cleared
        // and disabled, so after saving the parent-frame refresh path is used.
        if (Request.QueryString["temp_cust_no"] != null)
        {
            cbxAdd.Checked = false;
            cbxAdd.Enabled = false;
            string tempCustNo = Request.QueryString["temp_cust_no"];
            hidBranchNo.Text = tempCustNo;
            DataTable dt = _bif.GZCustomerByID(tempCustNo);
            // If the id matches no record, the form stays empty.
            if (dt.Rows.Count > 0)
            {
                txtCust_No.Text = dt.Rows[0]["temp_cust_no"].ToString();
                txtCust_Name.Text = dt.Rows[0]["cust_name"].ToString();
                txtBranchNo.objNo.Text = dt.Rows[0]["branch_no"].ToString();
                // The branch name is looked up from the loaded branch number.
                txtBranchNo.objName.Text = PubClass.GetBaseName(txtBranchNo.objNo.Text, BaseType.Branch);

                txtCust_Tel.Text = dt.Rows[0]["cust_tel"].ToString();
                txtCust_Man.Text = dt.Rows[0]["cust_man"].ToString();
                txtCust_Addr.Text = dt.Rows[0]["cust_addr"].ToString();
                txtCust_Memo1.Text = dt.Rows[0]["cust_other1"].ToString();
                txtCust_Memo2.Text = dt.Rows[0]["cust_other2"].ToString();
            }
        }
    }

    //添加客户信息
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // The model is filled before validation, and the checks below use the same trimmed text
        // boxes.
        t_rm_gzcustomer_model model = new t_rm_gzcustomer_model();
        model.temp_cust_no = txtCust_No.Text.Trim();
        model.cust_name = txtCust_Name.Text.Trim();
        model.branch_no = txtBranchNo.objNo.Text.Trim();
        model.cust_man = txtCust_Man.Text.Trim();
        model.cust_tel = txtCust_Tel.Text.Trim();
        model.cust_addr = txtCust_Addr.Text.Trim();
        model.cust_other1 = txtCust_Memo1.Text.Trim();
        model.cust_other2 = txtCust_Memo2.Text.Trim();

        // Checks run in the order name, contact, branch; the first empty one gets focus and stops
        // the save.
        if (txtCust_Name.Text.Trim() == "")
        {
            Alert("请输入客户名称！", Page);
            txtCust_Name.Focus();
            return;
        }

        if (txtCust_Man.Text.Trim() == "")
        {
            Alert("请输入联系人！", Page);
            txtCust_Man.Focus();
            return;
        }
        if (txtBranchNo.objNo.Text.Trim() == "")
        {
            Alert("请输入分店编号！", Page);
            txtBranchNo.objNo.Focus();
            return;
        }
        // Update handles both a new and an existing record and returns a bool. hidIsChanged is
        // reset to "0" only on success.
        if (_bif.Update(model))
        {
            Alert("保存成功！", Page);
            hidIsChanged.Text = "0";
        }
        else
        {
            Alert("保存失败！", Page);
        }
        // This runs even when the save failed. With cbxAdd checked the page reaches its opener
        // through window.dialogArguments; otherwise it uses the parent frame. Both routes click
        // ctl00_MPContent_hidBtn and ignore any errors.
        if (cbxAdd.Checked)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> try{window.dialogArguments.aspnetForm.ctl00_MPContent_hidBtn.click();}catch(e){ }</script>", false);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> try{parent.document.getElementById('ctl00_MPContent_hidBtn').click();}catch(e){}</script>", false);
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>parent.close();try{parent.document.getElementById('" + Refreshid + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }
}
