/*
 * Edits one branch record inside the modal dialog opened by the branch list page. On first load
 * GetData chooses the mode from the branch_no query parameter. When it is present, the record is
 * loaded into the fields, its code goes into hidBranchNo and the save-and-add-another box is
 * disabled; otherwise the page is in add mode. btnInsert_Click inserts when hidBranchNo is empty
 * and updates otherwise, then clicks the list page's hidden button so its grid rebinds. strTitle
 * in ViewState remembers the mode across postbacks.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using System.Data;
using System.Text;


public class ProCode_Weixin_WBranchWarehouseDetail : BasePage
{
    EVMETOR.ISHOP4.BLL.t_bd_branch_info_weixin _bif = new EVMETOR.ISHOP4.BLL.t_bd_branch_info_weixin();
    protected UpdatePanel UpdatePanel1;
    protected Controls_UCBranchNo txtBranchNo;
    protected TextBox txtbranch_tel;
    protected TextBox txtSaleTime;
    protected TextBox txtLongitude;
    protected TextBox txtLatitude;
    protected TextBox txtProvice;
    protected TextBox txtCity;
    protected TextBox txtbranch_address;
    protected TextBox txtbranch_desc;
    protected TextBox hidIsChanged;
    protected CheckBox cbxAdd;
    protected Button btnSave;
    protected TextBox hidBranchNo;

    //定义一个全局变量，用于返回父页面刷新行使用
    public static string Refreshid = "noRefreshid";
    /// <summary>
    /// Mode marker read only by btnInsert_Click, which compares it with the add title; the edit
    /// title has a trailing space and never matches.
    /// </summary>
    private string strTitle
    {
        get { return Convert.ToString(ViewState["strTitle"] ?? ""); }
        set { ViewState["strTitle"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            GetData();
        }
        this.Page.Title = "分店维护";
    }

    public void GetData()
    {
        // A present but empty branch_no still selects edit mode but leaves hidBranchNo empty, so
        // saving takes the insert path.
        if (Request.QueryString["branch_no"] != null)
        {
            strTitle = "门店修改 ";
            cbxAdd.Checked = false;
            cbxAdd.Enabled = false;
            //有门店号，说明是修改/删除          
            string branch_no = Request.QueryString["branch_no"];  //要修改/删除的门店号
            // Set before the lookup, so even when no row is found, saving takes the update path
            // with blank fields.
            hidBranchNo.Text = branch_no;
            DataTable dt = _bif.GetBranchByID1(branch_no);

            if (dt.Rows.Count > 0)
            {
                txtBranchNo.objNo.Text = dt.Rows[0]["branch_no"].ToString(); //门店编码               
                txtBranchNo.objName.Text = dt.Rows[0]["branch_name"].ToString();//门店名称

                txtbranch_address.Text = dt.Rows[0]["branch_address"].ToString();//地址
                txtbranch_desc.Text = dt.Rows[0]["descinfo"].ToString();//备注
                txtbranch_tel.Text = dt.Rows[0]["Tel"].ToString(); //电话

                txtLongitude.Text = PubClass.FormatRate(dt.Rows[0]["longitude"].ToString()); //经度
                txtLatitude.Text = PubClass.FormatRate(dt.Rows[0]["latitude"].ToString());//纬度
                txtProvice.Text = dt.Rows[0]["provice"].ToString(); //省
                txtCity.Text = dt.Rows[0]["city"].ToString();//市
                txtSaleTime.Text = dt.Rows[0]["saletime"].ToString();//营业时间

                return;
            }
        }
        else
        {
            strTitle = "门店新增";
        }
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Empty hidBranchNo means insert. After a plain insert the new code is stored there, so
        // pressing save again updates that record instead of inserting it twice.
        if (hidBranchNo.Text.Trim() == "")
        {
            EVMETOR.ISHOP4.MODEL.t_bd_branch_info_weixin branchInfo = new EVMETOR.ISHOP4.MODEL.t_bd_branch_info_weixin();
            branchInfo.branch_no = this.txtBranchNo.objNo.Text.Trim();
            branchInfo.branch_name = this.txtBranchNo.objName.Text.Trim();
            branchInfo.branch_address = this.txtbranch_address.Text.Trim();
            branchInfo.descinfo = txtbranch_desc.Text.Trim();
            branchInfo.Tel = txtbranch_tel.Text.Trim();            
            branchInfo.longitude = SIString.TryDec(txtLongitude.Text.Trim());
            branchInfo.latitude = SIString.TryDec(txtLatitude.Text.Trim());
            branchInfo.provice = txtProvice.Text.Trim();
            branchInfo.city = txtCity.Text.Trim();
            branchInfo.saletime = txtSaleTime.Text.Trim();

            // Checks run in this order and each one stops the save: empty code, the reserved
            // head-office code "0000", name too long, code already present, empty name.
            if (this.txtBranchNo.objNo.Text.Trim() == "" || branchInfo.branch_no == null)
            {
                BasePage.Alert("请输入门店编码！", this.Page);
                return;
            }

            if (this.txtBranchNo.objNo.Text.Trim() == "0000")
            {
                BasePage.Alert("门店不能为总部，请重新输入门店编码！", this.Page);
                return;
            }

            // Length is counted in bytes of the server's default ANSI code page, so the limit
            // depends on that code page; on a double-byte code page, 15 Chinese characters give 30
            // bytes and pass, while 16 give 32 and fail.
            int nameLength = Encoding.Default.GetByteCount(branchInfo.branch_name.Trim());
            if (nameLength > 30)
            {
                BasePage.Alert("输入门店名称长度超出，请重新输入！", this.Page);
                return;
            }

            // Checks both the untrimmed text and the trimmed code, and rejects a match on either.
            if ((this._bif.Exists(this.txtBranchNo.objNo.Text)) || this._bif.Exists(branchInfo.branch_no))
            {
                BasePage.Alert("已存在此门店编码，请重新输入！", this.Page);
                return;
            }

            if (this.txtBranchNo.objName.Text.Trim() == "" || branchInfo.branch_name.Trim()=="")
            {
                BasePage.Alert("请输入门店名称 ！", this.Page);
                return;
            }

            if (_bif.Add(branchInfo))
            {
                // Save-and-add-another applies only in add mode: the fields are cleared and
                // hidBranchNo stays empty, so the next save inserts again.
                if (strTitle.Equals("门店新增") && this.cbxAdd.Checked)
                {                    
                    SetNew(); //保存并新增
                    hidBranchNo.Text = "";
                }
                else
                {
                    hidBranchNo.Text = this.txtBranchNo.objNo.Text.Trim();
                }
                Alert("保存成功！", this.Page);               

                this.hidIsChanged.Text = "0";//点击保存后，文本框内容未被修改
            }
            else
            {
                Alert("保存失败！", this.Page);
            }                     
            txtBranchNo.Focus();
        }
        else
        {
            // The update path builds the record from the fields, taking the code from the code box
            // rather than from hidBranchNo.
            EVMETOR.ISHOP4.MODEL.t_bd_branch_info_weixin branchInfo = new EVMETOR.ISHOP4.MODEL.t_bd_branch_info_weixin();
            branchInfo.branch_no = this.txtBranchNo.objNo.Text.Trim();
            branchInfo.branch_name = this.txtBranchNo.objName.Text.Trim();
            branchInfo.branch_address = this.txtbranch_address.Text.Trim();
            branchInfo.descinfo = this.txtbranch_desc.Text.Trim();
            branchInfo.Tel = this.txtbranch_tel.Text.Trim();
            branchInfo.longitude = SIString.TryDec(txtLongitude.Text.Trim());
            branchInfo.latitude = SIString.TryDec(txtLatitude.Text.Trim());
            branchInfo.provice = txtProvice.Text.Trim();
            branchInfo.city = txtCity.Text.Trim();
            branchInfo.saletime = txtSaleTime.Text.Trim();

            // Only the name is checked on update.
            if (this.txtBranchNo.objName.Text.Trim() == "")
            {
                BasePage.Alert("请输入仓库名称！", this.Page);
                txtBranchNo.objName.Focus();
                return;
            }

            if (_bif.Update(branchInfo))
            {
                BasePage.Alert("保存成功！", this.Page);
                txtBranchNo.objName.Focus();
                this.hidIsChanged.Text = "0";//点击保存后，文本框内容未被修改
            }
            else
            {
                BasePage.Alert("保存失败！", this.Page);
            }
        }

        // Reached after every insert or update that passed validation, whether or not it
        // succeeded. Both scripts click ctl00_MPContent_hidBtn on the list page, whose handler
        // rebinds the grid. With add-another checked, the opener is reached through
        // dialogArguments, the window passed to showModalDialog; otherwise it is reached through
        // parent. try/catch hides the error when the element is missing.
        if (this.cbxAdd.Checked)
        {
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script> try{window.dialogArguments.aspnetForm.ctl00_MPContent_hidBtn.click();}catch(e){ }</script>", false);
        }
        else
        {
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script> try{parent.document.getElementById('ctl00_MPContent_hidBtn').click();}catch(e){}</script>", false);
        }
    }

    /// <summary>
    /// Clears only the input fields; the caller handles hidBranchNo and the checkbox.
    /// </summary>
    public void SetNew()
    {
        txtBranchNo.objNo.Text = "";
        txtBranchNo.objName.Text = "";
        txtbranch_address.Text = "";
        txtbranch_desc.Text = "";
        txtbranch_tel.Text = "";
        txtSaleTime.Text = "";
        txtLongitude.Text = "";
        txtLatitude.Text = "";
        txtProvice.Text = "";
        txtCity.Text = "";
    }

    protected void btnExit_Click(object sender, EventArgs e)
    {
        Response.Redirect("WBranchWarehouse.aspx");
    }

    /// <summary>
    /// Uses branch_no from the query string, not hidBranchNo, so in add mode the value passed is
    /// null.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string branchNo = Request.QueryString["branch_no"];//要修改/删除的仓库编码

        if (_bif.Delete(branchNo))
        {
            Alert("删除成功！", this.Page);           
        }
        else
        {
            Alert("删除失败！", this.Page);
        }
    }
    /// <summary>
    /// 页面关闭后，需要刷新上级页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the parent window, then tries to click the element whose id is Refreshid in it;
        // if that throws, the parent reloads with a random filter parameter appended.
        ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>parent.close();try{parent.document.getElementById('" + Refreshid + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }
}
