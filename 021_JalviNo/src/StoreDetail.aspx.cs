/*
 * Adds or edits one branch record: either a 4-character store or a 6-character warehouse under a
 * store. The query values "type" and "branch_no" choose the mode. On the first GET, Page_Load
 * binds the lookup lists through BindDDLBranchHeader, DdlCss_option_SelectChanged and SetRaido,
 * and only then calls GetData, because GetData selects values that must already be among the bound
 * items. btnInsert_Click reads the controls into t_bd_branch_info models, validates them, and
 * inserts or updates through BDStoreBll; a new store is saved together with a generated warehouse.
 * ViewState keeps the title and refresh target across postbacks, while hidden text boxes carry the
 * current code, a changed flag and the loaded payment setting.
 */
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

public partial class ProCode_Bas_StoreDetail : BasePage
{
    /// <summary>
    /// Every branch lookup, insert, update and delete on this page goes through _bif. _bab only
    /// supplies the area list bound in SetRaido. Both are created with each page instance, so each
    /// request gets its own.
    /// </summary>
    BDStoreBll _bif = new BDStoreBll();
    BDBranchAreaBll _bab = new BDBranchAreaBll();
    /// <summary>
    /// Kept in ViewState so it survives postbacks. GetData sets it to the edit or add caption, and
    /// both insert paths compare it with the add caption to decide whether to clear the form for
    /// another entry. Missing state reads as an empty string.
    /// </summary>
    private string strTitle
    {
        get { return Convert.ToString(ViewState["strTitle"] ?? ""); }
        set { ViewState["strTitle"] = value; }
    }
    /// <summary>
    /// Id of an element in the parent window that btnClose_Click clicks after closing. It is taken
    /// from the query string on first load and held in ViewState, and reads "noRefreshid" when
    /// never set.
    /// </summary>
    public string Refreshid
    {
        get { return Convert.ToString(ViewState["Refreshid"] ?? "noRefreshid"); }
        set { ViewState["Refreshid"] = value; }
    }
    /// <summary>
    /// Set from the system setting only on the first GET. As a plain field it starts as false on
    /// every postback, so only GetData calls made during that first load see the setting. When
    /// true, adding a warehouse also offers trade type "6".
    /// </summary>
    public bool _blWareHouse;
    /// <summary>
    /// Superior-branch code shared by GetData, BindDDLBranchHeader, the header change handler and
    /// DdlCss_option_SelectChanged, where a trade type "3" record uses it to limit the apply-goods
    /// list. Like the other fields it is not kept between requests.
    /// </summary>
    public string _branch_header = "";

    protected void Page_Load(System.Object sender, System.EventArgs e)
    {
        // Everything inside runs only on the initial request. The order matters because GetData
        // sets SelectedValue on lists that the three binding calls fill first.
        if (!IsPostBack)
        {
            // The setting is compared after trimming; only exactly "1" enables the trial-goods
            // warehouse option.
            _blWareHouse = PubClass.GetSystemValue("systrialwarehouse").Trim().Equals("1");
            // Adds a client-side handler so that pressing Enter while the save button has focus
            // fires its click through jQuery.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"].ToString();
            }
            // An empty "type" means a store with a 4-character code. Any other value, including a
            // missing parameter, is treated as a parent code, and the user types only a
            // 2-character suffix: parent "0102" plus "01" gives warehouse "010201".
            if (Request.QueryString["type"] == "")
            {
                this.txtbranch_no.MaxLength = 4;
            }
            else
            {
                this.txtbranch_no.MaxLength = 2;
            }
            BindDDLBranchHeader();
            // Called with null sender and args to build the price-option and apply-goods lists for
            // the trade type currently selected; it also rebinds the superior-branch list.
            DdlCss_option_SelectChanged(null, null);
            // SetRaido runs after DdlCss_option_SelectChanged, so for a new store or an edited
            // 4-character store its apply-goods binding replaces the one just made.
            SetRaido();
            GetData();
        }
        // The title is set on every request, postbacks included.
        this.Page.Title = "分店(信息)维护";
    }

    #region 方法
    /// <summary>
    /// Fills the form from the record named by the "branch_no" query value, or presets defaults
    /// when none is given. In both cases it decides which controls are visible and which are
    /// locked. Add mode splits further on "type": empty means a store, otherwise "type" is the
    /// parent code of a warehouse.
    /// </summary>
    public void GetData()
    {
        if (Request.QueryString["branch_no"] != null)
        {
            strTitle = "机构修改 ";
            this.cbxAdd.Checked = false;
            this.cbxAdd.Enabled = false;
            string branch_no = Request.QueryString["branch_no"];
            // A non-empty hidBranchNo marks the form as editing an existing record, so
            // btnInsert_Click takes its update branch.
            hidBranchNo.Text = branch_no;
            // dt holds the record itself and dt1 the record named by its first four characters,
            // the owning store; for a 4-character code both name the same code. dt1.Rows[0] is
            // read below only when this record is closed.
            DataTable dt = _bif.GetBranchByID1(branch_no);
            DataTable dt1 = _bif.GetBranchInfoByID(branch_no.Substring(0, 4));
            // Every record under "0000" hides chkIsClose, and "0000" itself also hides
            // chkCloseStore.
            if (branch_no.Substring(0, 4) == "0000")
            {
                this.chkIsClose.Visible = false;
            }
            if (branch_no.Substring(0, 4) == "0000" && branch_no.Length == 4)
            {
                this.chkCloseStore.Visible = false;
            }
            this.chkIsClose.Enabled = true;
            if (dt.Rows.Count > 0)
            {
                // Each listed trade type selects itself in the drop-down and hides or locks the
                // controls that do not apply to it. Types "5" and "6" appear in the add list as
                // warehouse and trial-goods warehouse. An unlisted type leaves the drop-down
                // selection unchanged.
                string type = dt.Rows[0]["trade_type"].ToString();
                switch (type)
                {
                    case "0":
                        ddltrade_type.SelectedValue = "0";
                        this.lblMaxOnlineCount.Visible = false;
                        this.txtMaxOnlineCount.Visible = false;
                        this.cbxIsSupcust.Visible = false;
                        this.chkIsVipOnly.Visible = false;
                        this.txtarea.Width = System.Web.UI.WebControls.Unit.Pixel(150);
                        ckbBranchPay.Visible = false;
                        break;
                    case "1":
                        ddltrade_type.SelectedValue = "1";
                        break;
                    case "2":
                        ddltrade_type.SelectedValue = "2";
                        this.chkCloseStore.Enabled = false;
                        ckbBranchPay.Visible = false;
                        break;
                    case "3":
                        ddltrade_type.SelectedValue = "3";
                        this.chkCloseStore.Enabled = false;
                        break;
                    case "4":
                        ddltrade_type.SelectedValue = "4";
                        break;
                    case "5":
                        ddltrade_type.SelectedValue = "5";
                        this.lblMaxOnlineCount.Visible = false;
                        this.txtMaxOnlineCount.Visible = false;
                        this.cbxIsSupcust.Visible = false;
                        this.chkIsVipOnly.Visible = false;
                        this.txtarea.Width = System.Web.UI.WebControls.Unit.Pixel(150);
                        this.chkIsClose.Enabled = false;
                        this.lab_ubranch_type.Enabled = false;
                        ckbBranchPay.Visible = false;
                        break;
                    case "6":
                        ddltrade_type.SelectedValue = "6";
                        this.lblMaxOnlineCount.Visible = false;
                        this.txtMaxOnlineCount.Visible = false;
                        this.cbxIsSupcust.Visible = false;
                        this.chkIsVipOnly.Visible = false;
                        this.txtarea.Width = System.Web.UI.WebControls.Unit.Pixel(150);
                        this.chkIsClose.Visible = false;
                        break;
                    case "8":
                        ddltrade_type.SelectedValue = "8";
                        this.lblCreditAmt.Visible = true;
                        this.txtCreditAmt.Visible = true;
                        this.chkCloseStore.Enabled = false;
                        break;
                    case "9":
                        ddltrade_type.SelectedValue = "9";
                        break;
                }
                txtbranch_no.Text = dt.Rows[0]["branch_no"].ToString();
                txtbranch_name.Text = dt.Rows[0]["branch_name"].ToString();
                this.DDLubranch_type.SelectedValue = dt.Rows[0]["ubranch_type"].ToString();
                txtOther1.Text = dt.Rows[0]["other1"].ToString();
                txtOther2.Text = dt.Rows[0]["other2"].ToString();
                txtOther3.Text = dt.Rows[0]["other3"].ToString();
                txtOther4.Text = dt.Rows[0]["other4"].ToString();
                txtOther5.Text = dt.Rows[0]["other5"].ToString();
                // chkCloseStore shows this record's own closed flag. Only when it is closed is the
                // owning store's flag in dt1 read. If that store is closed too, chkIsClose is
                // ticked and chkCloseStore is locked, so the box cannot be cleared while the store
                // stays closed.
                if (!string.IsNullOrEmpty(dt.Rows[0]["IsClose"].ToString())
                    && dt.Rows[0]["IsClose"].ToString() == "1")
                {
                    this.chkCloseStore.Checked = true;
                    this.chkCloseStore.Enabled = true;
                    if (!string.IsNullOrEmpty(dt1.Rows[0]["IsClose"].ToString())
                        && dt1.Rows[0]["IsClose"].ToString() == "1")
                    {
                        this.chkIsClose.Checked = true;
                        this.chkCloseStore.Enabled = false;
                    }
                }
                else
                {
                    this.chkIsClose.Checked = false;
                }
                //加载绑定上级门店信息
                this._branch_header = dt.Rows[0]["branch_header"].ToString().Trim();
                DdlCss_option_SelectChanged(null, null);
                string branchHeader = dt.Rows[0]["branch_header"].ToString().Trim();
                // An empty header leaves whatever item the binding selected.
                if (!string.IsNullOrEmpty(branchHeader))
                {
                    if (DDLBranchHeader != null)
                        DDLBranchHeader.SelectedValue = branchHeader;
                }
                ddlprice_option.SelectedValue = dt.Rows[0]["price_option"].ToString();
                // The ratio box is editable only for options that include a markup rate, which are
                // 5, 6, 8, 9 and A in the lists built by DdlCss_option_SelectChanged.
                switch (dt.Rows[0]["price_option"].ToString())
                {
                    case "5":
                    case "6":
                    case "8":
                    case "9":
                    case "A":
                        txtprice_ratio.Enabled = true;
                        break;
                    default:
                        txtprice_ratio.Enabled = false;
                        break;
                }
                txtprice_ratio.Text = PubClass.FormatPrice(dt.Rows[0]["price_ratio"].ToString());
                // Codes longer than four characters are warehouses. Their price settings were
                // copied from the store when they were added and are locked here. Their area stays
                // editable only when they belong to "0000".
                if (branch_no.Length > 4)
                {
                    ddlprice_option.Enabled = false;
                    txtprice_ratio.Enabled = false;
                }
                if (branch_no.Length > 4 && branch_no.Substring(0, 4).ToString().Trim() != "0000")
                {
                    this.ddlArea.Enabled = false;
                }
                txtaddress.Text = dt.Rows[0]["address"].ToString();
                txtMemo.Text = dt.Rows[0]["memo"].ToString();
                txtarea.Text = dt.Rows[0]["area"].ToString();
                this.txtCreditAmt.Text = dt.Rows[0]["pi_limited"].ToString();
                txtbranch_man.Text = dt.Rows[0]["branch_man"].ToString();
                txtEmail.Text = dt.Rows[0]["branch_email"].ToString();
                txtTel.Text = dt.Rows[0]["branch_tel"].ToString();
                txtFax.Text = dt.Rows[0]["branch_fax"].ToString();
                txtZip.Text = dt.Rows[0]["zip"].ToString();
                this.txtMaxOnlineCount.Text = dt.Rows[0]["max_online_count"].ToString();
                // Flags are stored as "1" or "0"; any other value, including the empty text of a
                // DBNull, leaves the box unchecked.
                this.cbxIsSupcust.Checked = dt.Rows[0]["isSupVisible"].ToString() == "1" ? true : false;
                this.chkIsVipOnly.Checked = dt.Rows[0]["IsVipOnly"].ToString() == "1" ? true : false;
                this.txtoperNum.Text = dt.Rows[0]["oper_num"].ToString();
                // Code, property, trade type and both superior-branch controls are locked in edit
                // mode.
                ddlType.Enabled = false;
                txtbranch_no.Enabled = false;
                ddltrade_type.Enabled = false;
                DDLBranchHeader.Enabled = false;
                txtUpBranch.Enabled = false;
                // Selects the area only if its code is among the bound items, because assigning
                // SelectedValue to a value missing from a bound list makes ASP.NET throw. Values
                // are compared after trimming.
                for (int i = 0; i < ddlArea.Items.Count; i++)
                {
                    if (ddlArea.Items[i].Value.Trim() == dt.Rows[0]["branch_clsno"].ToString().Trim())
                    {
                        ddlArea.SelectedValue = dt.Rows[0]["branch_clsno"].ToString().Trim();
                        break;
                    }
                }
                //绑定配送机构
                ddlBranchPrice.SelectedValue = dt.Rows[0]["ref_branch_no"].ToString();
                ddlBranchPrice.Enabled = false;
                ddlApplyGoodsBranch.SelectedValue = dt.Rows[0]["apply_branch_no"].ToString();
                // Trade type "5" records also keep their apply-goods branch locked.
                if (ddltrade_type.SelectedValue == "5")
                {
                    this.ddlApplyGoodsBranch.Enabled = false;
                }
                //是否启用统一收款工具
                if (EVMETOR.Common.SIString.TryStr(dt.Rows[0]["isBranchPay"], "0") == "0")
                {
                    ckbBranchPay.Checked = false;
                    hidChangeBranchPay.Text = "0";
                }
                else
                {
                    ckbBranchPay.Checked = true;
                    hidChangeBranchPay.Text = "1";
                }
            }
        }
        else
        {
            //新增时不允许修改关闭门店属性
            this.chkIsClose.Enabled = false;
            // A record being added cannot be closed, so both closing boxes are locked.
            this.chkCloseStore.Enabled = false;
            strTitle = "机构新增";
            txtUpBranch.Enabled = false;
            // An empty "type" adds a store. The three leading trade types are removed, highest
            // index first so earlier removals do not shift the remaining indexes, and "3" is
            // preselected with a zero ratio that stays locked.
            if (Request.QueryString["type"] == "")//新增门店
            {
                ddlType.SelectedIndex = 2;
                ddlBranchPrice.SelectedValue = "";
                ddlBranchPrice.Enabled = true;
                ddlApplyGoodsBranch.SelectedValue = "";
                this.ddltrade_type.Items.RemoveAt(2);
                this.ddltrade_type.Items.RemoveAt(1);
                this.ddltrade_type.Items.RemoveAt(0);
                ddltrade_type.SelectedValue = "3";
                txtprice_ratio.Text = PubClass.FormatPrice("0");
                txtprice_ratio.Enabled = false;
                ckbBranchPay.Visible = true;
            }
            else//新增仓库
            {
                // Otherwise "type" carries the parent code. The trade type list is rebuilt with
                // only warehouse "5", plus trial-goods "6" when the system setting enabled it, and
                // the parent's data in dt2 supplies the displayed superior name, price option,
                // ratio and area.
                ddlBranchPrice.Enabled = false;
                ddlApplyGoodsBranch.Enabled = false;
                this.chkIsVipOnly.Visible = false;
                this.cbxIsSupcust.Visible = false;
                this.lblMaxOnlineCount.Visible = false;
                this.txtMaxOnlineCount.Visible = false;
                this.txtarea.Style.Add("width", "150px");
                ddlType.SelectedIndex = 3;
                ddltrade_type.Items.Clear();
                ddltrade_type.Items.Add(new System.Web.UI.WebControls.ListItem("仓库", "5"));
                if (_blWareHouse)
                {
                    ddltrade_type.Items.Add(new System.Web.UI.WebControls.ListItem("试用品仓", "6"));
                }
                ddltrade_type.SelectedValue = "5";
                // The parent code must match at least one row, since Rows[0] is read directly.
                DataTable dt2 = _bif.GetBranchByID2(Request.QueryString["type"].ToString());
                txtUpBranch.Text = dt2.Rows[0]["branch_name"].ToString();

                //绑定上级门店信息
                {
                    // Among dt2's rows with 4-character codes, sorted by code, the first decides
                    // the superior branch: a type "1" row is its own header, and any other row
                    // passes on its branch_header. For example, parent "0102" of type "3" with
                    // header "0000" selects "0000". With no such row, the list is rebound and
                    // "0000" is selected when it is present.
                    DataRow[] dts = dt2.Select(" len(branch_no)='4' ", "branch_no", DataViewRowState.CurrentRows);
                    if (dts.Any())
                    {
                        if (dts[0]["trade_type"].ToString() == "1")
                        {
                            DDLBranchHeader.SelectedValue = dts[0]["branch_no"].ToString().Trim();
                        }
                        else
                        {
                            DDLBranchHeader.SelectedValue = dts[0]["branch_header"].ToString().Trim();
                        }
                    }
                    else
                    {
                        this.BindDDLBranchHeader();
                        var dtt1 = this.DDLBranchHeader.DataSource as DataTable;
                        if (dtt1.Select("branch_no='0000'", "branch_no", DataViewRowState.CurrentRows).Any())
                        {
                            DDLBranchHeader.SelectedValue = "0000";
                        }
                    }
                }
                DDLBranchHeader.Enabled = false;
                // Trade type is "5" here, so this builds the full price-option list. The parent's
                // option is then selected, and the ratio box follows the same markup rule as in
                // edit mode.
                DdlCss_option_SelectChanged(null, null);
                ddlprice_option.SelectedValue = dt2.Rows[0]["price_option"].ToString();
                switch (dt2.Rows[0]["price_option"].ToString())
                {
                    case "5":
                    case "6":
                    case "8":
                    case "9":
                    case "A":
                        txtprice_ratio.Enabled = true;
                        break;
                    default:
                        txtprice_ratio.Enabled = false;
                        break;
                }
                for (int i = 0; i < ddlArea.Items.Count; i++)
                {
                    if (ddlArea.Items[i].Value.Trim() == dt2.Rows[0]["branch_clsno"].ToString().Trim())
                    {
                        ddlArea.SelectedValue = dt2.Rows[0]["branch_clsno"].ToString().Trim();
                        break;
                    }
                }
                // Only warehouses of "0000" may choose an area; under any other parent the area
                // stays the parent's.
                if (Request.QueryString["type"].Trim() == "0000")
                {
                    ddlArea.Enabled = true;
                }
                else
                {
                    ddlArea.Enabled = false;
                }
                ddlprice_option.Enabled = false;
                // The ratio shown is zero for "0000" and the parent's ratio otherwise, formatted
                // as a rate and locked either way.
                if (Request.QueryString["type"].Trim() == "0000")
                {
                    txtprice_ratio.Text = PubClass.FormatRate("0");
                }
                else
                {
                    txtprice_ratio.Text = PubClass.FormatRate(dt2.Rows[0]["price_ratio"].ToString());
                }
                txtprice_ratio.Enabled = false;
            }
            // Property type is fixed in add mode too, and unified payment starts unchecked.
            ddlType.Enabled = false;
            //是否启用统一收款工具
            ckbBranchPay.Checked = false;
        }
    }

    /// <summary>
    /// 保存分店信息
    /// </summary>
    protected void btnInsert_Click(object sender, System.EventArgs e)
    {
        // Upper bound for the area, 99999999.99, which allows at most eight digits before the
        // decimal point. Of the patterns below, the postcode must be exactly six digits not
        // starting with 0, so "100080" passes and "012345" fails. The mobile pattern needs exactly
        // eleven digits. The email and landline patterns are not anchored, so they match any part
        // of the text. A phone passes if it fits either a landline form such as "010-12345678" or
        // the mobile form.
        decimal maxvalue = decimal.Parse("99999999.99");
        //对电子邮件正则表达式  
        string strReg = @"\w{1,}@\w{1,}\.\w{1,}";
        //邮编  
        string postalcodePattern = @"^[1-9]\d{5}$";
        //固话  
        string telephonePattern = @"0\d{2}-\d{8}|0\d{2}-\d{7}|0\d{3}-\d{7}|0\d{3}-\d{8}";
        //手机  
        string strPhone = "^[0-9]{11}$";
        // An empty hidBranchNo means nothing has been saved from this form yet, so the record is
        // inserted. After a successful insert it receives the new code, unless the form is cleared
        // for another entry, and that sends the next save to the update branch.
        if (hidBranchNo.Text.Trim() == "")
        {
            #region 门店新增
            // Adding a store builds two models: m for the store and m1 for its warehouse. The
            // warehouse gets the store code plus "01", the store name plus a warehouse suffix,
            // trade type "5" and branch_up pointing at the store. For example, store "0102" also
            // creates warehouse "010201".
            if (Request.QueryString["type"] == "")
            {
                EVMETOR.ISHOP4.MODEL.t_bd_branch_info m = new EVMETOR.ISHOP4.MODEL.t_bd_branch_info();

                m.branch_no = txtbranch_no.Text.Trim();
                m.branch_name = txtbranch_name.Text.Trim();
                m.trade_type = ddltrade_type.SelectedValue;
                m.price_option = ddlprice_option.SelectedValue;
                decimal ratio = 0;
                // A ratio that does not parse becomes 0. Option "8" is listed as retail price
                // times the rate, so a zero there is replaced with 1, and blank input gives retail
                // × 1. The warehouse reuses the same ratio.
                decimal.TryParse(txtprice_ratio.Text.Trim(), out ratio);
                if (m.price_option == "8" && ratio == 0)
                {
                    ratio = 1;
                }
                m.price_ratio = ratio;
                m.branch_clsno = ddlArea.SelectedValue;
                m.property = ddlType.SelectedValue;
                m.branch_man = txtbranch_man.Text;
                m.branch_tel = txtTel.Text;
                m.branch_fax = txtFax.Text;
                m.zip = txtZip.Text;
                // Blank area text counts as 0; text that is not a number makes Convert.ToDecimal
                // throw a FormatException.
                m.area = txtarea.Text == "" ? 0 : System.Convert.ToDecimal(txtarea.Text);
                m.memo = txtMemo.Text.Trim();
                if (m.trade_type == "8")
                {
                    // The credit limit is read only for trade type "8"; other types leave
                    // pi_limited at the model's default.
                    m.pi_limited = this.txtCreditAmt.Text.Trim() == "" ? 0 : System.Convert.ToDecimal(this.txtCreditAmt.Text.Trim());
                }
                m.address = txtaddress.Text;
                m.branch_email = txtEmail.Text;
                m.ref_branch_no = this.ddlBranchPrice.SelectedValue.Trim();
                m.apply_branch_no = this.ddlApplyGoodsBranch.SelectedValue.Trim();
                m.max_online_count = txtMaxOnlineCount.Text == "" ? 0 : System.Convert.ToInt32(txtMaxOnlineCount.Text.Trim());
                m.isSupVisible = this.cbxIsSupcust.Checked ? "1" : "0";
                m.IsVipOnly = this.chkIsVipOnly.Checked ? "1" : "0";
                m.IsBranchPay = ckbBranchPay.Checked ? "1" : "0";
                // A blank user count is 0; otherwise the text goes through TryInt.
                m.oper_num = txtoperNum.Text.Trim() == "" ? 0 : EVMETOR.Common.SIString.TryInt((object)txtoperNum.Text.Trim());
                m.branch_header = this.DDLBranchHeader.SelectedValue;
                m.ubranch_type = this.DDLubranch_type.SelectedValue;
                if (string.IsNullOrWhiteSpace(m.ubranch_type))
                    m.ubranch_type = "0";
                m.other1 = this.txtOther1.Text.Trim();
                m.other2 = this.txtOther2.Text.Trim();
                m.other3 = this.txtOther3.Text.Trim();
                m.other4 = this.txtOther4.Text.Trim();
                m.other5 = this.txtOther5.Text.Trim();
                //仓库
                EVMETOR.ISHOP4.MODEL.t_bd_branch_info m1 = new t_bd_branch_info();
                m1.branch_no = txtbranch_no.Text.Trim() + "01";
                m1.branch_up = txtbranch_no.Text.Trim();
                m1.branch_name = txtbranch_name.Text.Trim() + "仓库";
                m1.trade_type = "5";
                m1.price_option = ddlprice_option.SelectedValue;
                m1.price_ratio = ratio;
                m1.branch_clsno = ddlArea.SelectedValue;
                m1.property = ddlType.SelectedValue;
                m1.branch_man = txtbranch_man.Text;
                m1.branch_tel = txtTel.Text;
                m1.branch_fax = txtFax.Text;
                m1.zip = txtZip.Text;
                m1.area = txtarea.Text == "" ? 0 : System.Convert.ToDecimal(txtarea.Text);
                m1.address = txtaddress.Text;
                m1.branch_email = txtEmail.Text;
                m1.max_online_count = txtMaxOnlineCount.Text == "" ? 0 : System.Convert.ToInt32(txtMaxOnlineCount.Text.Trim());
                m1.isSupVisible = this.cbxIsSupcust.Checked ? "1" : "0";
                m1.IsVipOnly = this.chkIsVipOnly.Checked ? "1" : "0";
                m1.IsClose = this.chkIsClose.Checked ? "1" : "0";
                m1.ubranch_type = this.DDLubranch_type.SelectedValue;
                if (string.IsNullOrWhiteSpace(m1.ubranch_type))
                    m1.ubranch_type = "0";
                m1.other1 = this.txtOther1.Text.Trim();
                m1.other2 = this.txtOther2.Text.Trim();
                m1.other3 = this.txtOther3.Text.Trim();
                m1.other4 = this.txtOther4.Text.Trim();
                m1.other5 = this.txtOther5.Text.Trim();
                // A type "1" store heads its own warehouse; other stores pass their selected
                // superior branch on to it.
                if (m.trade_type == "1")
                {
                    m1.branch_header = m.branch_no;
                }
                else
                {
                    m1.branch_header = this.DDLBranchHeader.SelectedValue;
                }
                if (txtbranch_no.Text.Trim() == null || m1.branch_no == null)
                {
                    Alert("请输入机构编码！", this.Page);
                    return;
                }
                #region 门店判断
                int maxlength;
                // The limit is 30 bytes in the system's default encoding and is measured on the
                // warehouse name, so the store name must leave room for the suffix. Characters
                // that take several bytes in that encoding count several times.
                maxlength = System.Text.Encoding.Default.GetByteCount(m1.branch_name.Trim());
                if (maxlength > 30)
                {
                    Alert("输入机构名称长度超出，请重新输入！", this.Page);
                    return;
                }
                // Both the store code and the derived warehouse code must be unused.
                if (_bif.Exists(txtbranch_no.Text) || _bif.Exists(m1.branch_no))
                {
                    Alert("已存在此机构编码，请重新输入！", this.Page);
                    return;
                }
                if (txtbranch_name.Text.Trim() == "" || m.branch_name.Trim() == "")
                {
                    Alert("请输入机构名称 ！", this.Page);
                    return;
                }

                // Store codes must be exactly four characters, such as "0102"; this check comes
                // after the existence and name checks.
                if (m.branch_no.Length != 4)
                {
                    Alert("请输入4位的机构编码！", this.Page);
                    txtbranch_no.Focus();
                    return;
                }

                if (m.branch_tel != "" && m.branch_tel.Trim() != "" && !Regex.IsMatch(m.branch_tel.Trim(), telephonePattern) && !Regex.IsMatch(m1.branch_tel.Trim(), strPhone))
                {
                    Alert("电话号码格式错误！", this.Page);
                    txtTel.Focus();
                    return;
                }
                if (m.zip != "" && m.zip.Trim() != "" && !Regex.IsMatch(m.zip.Trim(), postalcodePattern))
                {
                    Alert("邮编格式错误！", this.Page);
                    txtZip.Focus();
                    return;
                }
                if (m.branch_email != "" && m.branch_email.Trim() != "" && !Regex.IsMatch(m.branch_email.Trim(), strReg))
                {
                    Alert("邮箱格式错误！", this.Page);
                    txtEmail.Focus();
                    return;
                }
                if (m.oper_num > 5000 && m.oper_num != null)
                {
                    Alert("最大用户数不能超过5000！", this.Page);
                    txtoperNum.Focus();
                    return;
                }
                // Trade types "8" and "1" are refused when the selected price option is the
                // purchase-price entry, matched by its display text.
                if (ddltrade_type.SelectedValue == "8" || ddltrade_type.SelectedValue == "1")
                {
                    if (ddlprice_option.SelectedItem.Text == "进货价")
                    {
                        Alert("加盟店的配送价格不允许选择进价，请重新选择！", this.Page);
                        ddlprice_option.Focus();
                        return;
                    }
                }
                // A type "1" store must sit directly under "0000".
                if (m.trade_type == "1" && m.branch_header != "0000")
                {
                    Alert("加盟总部/加盟商上级机构必须为总部，请重新选择！", this.Page);
                    DDLBranchHeader.Focus();
                    return;
                }
                if (m1.area > maxvalue && m1.area != null)
                {
                    Alert("最大面积不可超过8位数！", this.Page);
                    txtarea.Focus();
                    return;
                }
                #endregion 门店判断
                // Because of &&, the warehouse m1 is inserted only when inserting the store m
                // returned a positive count. Any count of zero or less from either call reports
                // failure.
                if (_bif.Insert(m) > 0 && _bif.Insert(m1) > 0)
                {
                    // With the add caption and "keep adding" checked, the form is cleared and
                    // hidBranchNo emptied, so the next save inserts again. Otherwise the code is
                    // locked and remembered, which turns the next save into an update.
                    if (strTitle.Equals("机构新增") && this.cbxAdd.Checked)
                    {
                        this.SetNew();
                        this.hidBranchNo.Text = "";
                    }
                    else
                    {
                        txtbranch_no.Enabled = false;
                        this.hidBranchNo.Text = txtbranch_no.Text.Trim();
                    }
                    Alert("保存成功！", this.Page);
                    this.hidIsChanged.Text = "0";
                }
                else
                {
                    Alert("保存失败！", this.Page);
                }

            }
            #endregion 门店新增

            #region 仓库新增
            else
            {

                EVMETOR.ISHOP4.MODEL.t_bd_branch_info m = new EVMETOR.ISHOP4.MODEL.t_bd_branch_info();
                // Adding a warehouse: its code is the parent code from "type" plus the two typed
                // characters, and it is inserted on its own. Trade type is "6" only when that item
                // was chosen, otherwise "5".
                m.branch_no = Request.QueryString["type"].ToString().Trim() + txtbranch_no.Text.Trim();
                m.branch_name = this.txtbranch_name.Text;
                m.branch_up = Request.QueryString["type"].ToString().Trim();
                m.trade_type = ddltrade_type.SelectedValue == "6" ? "6" : "5";
                // Price option, ratio and area are copied from the parent row, and an unparsable
                // parent ratio becomes 0. If no row comes back, option "1", ratio 0 and an empty
                // area are used instead.
                DataTable dt = _bif.GetBranchByID2(Request.QueryString["type"].ToString());
                if (dt != null && dt.Rows.Count > 0)
                {
                    m.price_option = dt.Rows[0]["price_option"].ToString().Trim();
                    decimal ratio = 0;
                    decimal.TryParse(dt.Rows[0]["price_ratio"].ToString(), out ratio);
                    m.price_ratio = ratio;
                    m.branch_clsno = dt.Rows[0]["branch_clsno"].ToString().Trim();
                }
                else
                {
                    m.price_option = "1";
                    m.branch_clsno = "";
                    m.price_ratio = 0;
                }
                m.property = ddlType.SelectedValue;
                m.branch_man = txtbranch_man.Text;
                m.branch_tel = txtTel.Text;
                m.branch_fax = txtFax.Text;
                m.zip = txtZip.Text;
                m.area = txtarea.Text == "" ? 0 : System.Convert.ToDecimal(txtarea.Text);
                m.address = txtaddress.Text;
                m.branch_email = txtEmail.Text;
                m.max_online_count = txtMaxOnlineCount.Text == "" ? 0 : System.Convert.ToInt32(txtMaxOnlineCount.Text.Trim());
                m.isSupVisible = this.cbxIsSupcust.Checked ? "1" : "0";
                m.IsVipOnly = this.chkIsVipOnly.Checked ? "1" : "0";
                m.memo = this.txtMemo.Text.Trim();
                m.IsClose = this.chkCloseStore.Checked ? "1" : "0";
                m.oper_num = txtoperNum.Text.Trim() == "" ? 0 : EVMETOR.Common.SIString.TryInt((object)txtoperNum.Text.Trim());
                m.branch_header = this.DDLBranchHeader.SelectedValue;
                m.ubranch_type = this.DDLubranch_type.SelectedValue;
                if (string.IsNullOrWhiteSpace(m.ubranch_type))
                    m.ubranch_type = "0";
                m.other1 = this.txtOther1.Text.Trim();
                m.other2 = this.txtOther2.Text.Trim();
                m.other3 = this.txtOther3.Text.Trim();
                m.other4 = this.txtOther4.Text.Trim();
                m.other5 = this.txtOther5.Text.Trim();
                // Validation runs only after the model is built. Any failure shows an alert,
                // focuses the box concerned where one is given, and returns without saving.
                if (txtbranch_no.Text.Trim() == "")
                {
                    Alert("请输入机构编码！", this.Page);
                    txtbranch_no.Focus();
                    return;
                }
                if (txtbranch_name.Text.Trim() == "")
                {
                    Alert("请输入仓库名称！", this.Page);
                    txtbranch_name.Focus();
                    return;
                }
                // Square brackets are refused anywhere in the name.
                if (txtbranch_name.Text.Trim().IndexOf("[") >= 0 || txtbranch_name.Text.Trim().IndexOf("]") >= 0)//名称不能包含"[ ]"
                {
                    Alert("仓库名称不允许包含'[]'符号，请纠正!", this.Page);
                    txtbranch_name.Focus();
                    return;
                }
                if (_bif.Exists(m.branch_no))
                {
                    Alert("已存在此分店编码，请重新输入！", this.Page);
                    return;
                }

                // Parent code plus suffix must total six characters, as in "0102" + "01"; a 1- or
                // 3-character suffix fails here after the existence check.
                if (m.branch_no.Length != 6)
                {
                    Alert("请输入2位的机构编码！", this.Page);
                    txtbranch_no.Focus();
                    return;
                }
                if (m.branch_tel != "" && m.branch_tel.Trim() != "" && !Regex.IsMatch(m.branch_tel.Trim(), telephonePattern) && !Regex.IsMatch(m.branch_tel.Trim(), strPhone))
                {
                    Alert("电话号码格式错误！", this.Page);
                    txtTel.Focus();
                    return;
                }
                if (m.zip != "" && m.zip.Trim() != "" && !Regex.IsMatch(m.zip.Trim(), postalcodePattern))
                {
                    Alert("邮编格式错误！", this.Page);
                    txtZip.Focus();
                    return;
                }
                if (m.branch_email != "" && m.branch_email.Trim() != "" && !Regex.IsMatch(m.branch_email.Trim(), strReg))
                {
                    Alert("邮箱格式错误！", this.Page);
                    txtEmail.Focus();
                    return;
                }

                if (m.oper_num > 5000 && m.oper_num != null)
                {
                    Alert("最大用户数不能超过5000！", this.Page);
                    txtoperNum.Focus();
                    return;
                }

                if (m.area > maxvalue && m.area != null)
                {
                    Alert("最大面积不可超过8位数！", this.Page);
                    txtarea.Focus();
                    return;
                }
                // On success with "keep adding" checked, GetData runs again to reset the add-mode
                // controls before the fields are cleared.
                if (_bif.Insert(m) > 0)
                {
                    if (strTitle.Equals("机构新增") && this.cbxAdd.Checked)
                    {
                        this.GetData();
                        this.SetNew();
                        this.hidBranchNo.Text = "";
                    }
                    else
                    {
                        txtbranch_no.Enabled = false;
                        this.hidBranchNo.Text = txtbranch_no.Text.Trim();
                    }
                    Alert("保存成功！", this.Page);
                    this.hidIsChanged.Text = "0";
                }
                else
                {
                    Alert("保存失败！", this.Page);
                }
            }
            #endregion

            // Focus returns to the code box after every insert attempt that reached the save call;
            // validation failures return earlier.
            txtbranch_no.Focus();
        }
        else
        {
            // Updating an existing record rebuilds the model from the form.
            EVMETOR.ISHOP4.MODEL.t_bd_branch_info m = new EVMETOR.ISHOP4.MODEL.t_bd_branch_info();
            m.branch_no = txtbranch_no.Text.Trim();
            m.branch_name = txtbranch_name.Text.Trim();
            m.trade_type = ddltrade_type.SelectedValue;
            if (m.trade_type == "8")
            {
                m.pi_limited = this.txtCreditAmt.Text.Trim() == "" ? 0 : System.Convert.ToDecimal(this.txtCreditAmt.Text.Trim());
            }
            m.price_option = ddlprice_option.SelectedValue;
            m.branch_clsno = ddlArea.SelectedValue;
            m.property = ddlType.SelectedValue;
            m.branch_man = txtbranch_man.Text;
            m.branch_tel = txtTel.Text;
            m.branch_fax = txtFax.Text;
            m.zip = txtZip.Text;
            m.area = txtarea.Text == "" ? 0 : System.Convert.ToDecimal(txtarea.Text);
            m.address = txtaddress.Text;
            m.memo = this.txtMemo.Text.Trim();
            m.branch_email = txtEmail.Text;
            m.max_online_count = txtMaxOnlineCount.Text == "" ? 0 : System.Convert.ToInt32(txtMaxOnlineCount.Text.Trim());
            m.isSupVisible = this.cbxIsSupcust.Checked ? "1" : "0";
            m.IsVipOnly = this.chkIsVipOnly.Checked ? "1" : "0";
            m.IsBranchPay = ckbBranchPay.Checked ? "1" : "0";
            m.apply_branch_no = ddlApplyGoodsBranch.SelectedValue.ToString().Trim();
            m.oper_num = txtoperNum.Text.Trim() == "" ? 0 : EVMETOR.Common.SIString.TryInt((object)txtoperNum.Text.Trim());
            m.ubranch_type = this.DDLubranch_type.SelectedValue;
            if (string.IsNullOrWhiteSpace(m.ubranch_type))
                m.ubranch_type = "0";
            m.other1 = this.txtOther1.Text.Trim();
            m.other2 = this.txtOther2.Text.Trim();
            m.other3 = this.txtOther3.Text.Trim();
            m.other4 = this.txtOther4.Text.Trim();
            m.other5 = this.txtOther5.Text.Trim();
            //判断是否是仓库，确定上级编码
            if (this.hidBranchNo.Text.Trim().Length > 4)
            {
                m.branch_up = this.hidBranchNo.Text.Trim().Substring(0, 4);
            }
            else
            {
                m.branch_up = "";
            }
            // Warehouse types "5" and "6" save the state of chkCloseStore; all other types save
            // chkIsClose.
            if (m.trade_type == "5" || m.trade_type == "6")
            {
                m.IsClose = this.chkCloseStore.Checked ? "1" : "0";
            }
            else
            {
                m.IsClose = this.chkIsClose.Checked ? "1" : "0";
            }

            // A ratio that does not parse is saved as 0.
            decimal ratio = 0;
            decimal.TryParse(txtprice_ratio.Text.Trim(), out ratio);
            m.price_ratio = ratio;

            // Same name checks as the warehouse insert path, applied to every record being
            // updated.
            if (txtbranch_name.Text.Trim() == "")
            {
                Alert("请输入仓库名称！", this.Page);
                txtbranch_name.Focus();
                return;
            }
            if (txtbranch_name.Text.Trim().IndexOf("[") >= 0 || txtbranch_name.Text.Trim().IndexOf("]") >= 0)//名称不能包含"[ ]"
            {
                Alert("机构名称不允许包含'[]'符号，请纠正!", this.Page);
                txtbranch_name.Focus();
                return;
            }

            // The same purchase-price restriction for types "8" and "1" as when adding.
            if (ddltrade_type.SelectedValue == "8" || ddltrade_type.SelectedValue == "1")
            {
                if (ddlprice_option.SelectedItem.Text == "进货价")
                {
                    Alert("加盟店的配送价格不允许选择进价，请重新选择！", this.Page);
                    ddlprice_option.Focus();
                    return;
                }
            }

            // An area above 99999999.99 is refused.
            if (m.area > maxvalue && m.area != null)
            {
                Alert("最大面积不可超过8位数！", this.Page);
                txtarea.Focus();
                return;
            }
            if (m.branch_tel != "" && m.branch_tel.Trim() != "" && !Regex.IsMatch(m.branch_tel.Trim(), telephonePattern) && !Regex.IsMatch(m.branch_tel.Trim(), strPhone))
            {
                Alert("电话号码格式错误！", this.Page);
                txtTel.Focus();
                return;
            }
            if (m.zip != "" && m.zip.Trim() != "" && !Regex.IsMatch(m.zip.Trim(), postalcodePattern))
            {
                Alert("邮编格式错误！", this.Page);
                txtZip.Focus();
                return;
            }
            if (m.branch_email != "" && m.branch_email.Trim() != "" && !Regex.IsMatch(m.branch_email.Trim(), strReg))
            {
                Alert("邮箱格式错误！", this.Page);
                txtEmail.Focus();
                return;
            }

            if (m.oper_num > 5000 && m.oper_num != null)
            {
                Alert("最大用户数不能超过5000！", this.Page);
                txtoperNum.Focus();
                return;
            }
            // Closing is refused in two cases: the record is the last open warehouse of its store,
            // checked with the store prefix and the full code, or it is still in use in POS
            // registration. For that lookup a 4-character store code gets a trailing "%", as in
            // "0102%", while a warehouse code is passed as it is.
            if (m.IsClose == "1")
            {
                if (_bif.IsLastNoCloseStore(m.branch_no.Substring(0, 4), m.branch_no))
                {
                    Alert("最后一个仓库不允许关闭，如果需要关闭仓库，必须先关闭门店！", this.Page);
                    return;
                }
                if (_bif.IsUsedRegistStore(m.branch_no.Trim().Length == 4 ? m.branch_no.Trim() + "%" : m.branch_no.Trim()))
                {
                    Alert("当前门店仓库已在[零售管理]下的[登记POS机]功能中应用到，请先删除此门店仓库在该功能中的应用再进行关闭操作！", this.Page);
                    return;
                }
            }

            if (_bif.Update(m) > 0)
            {
                // After a successful update the child records are updated with the new price
                // option, ratio and area, and the changed flag is reset.
                Alert("保存成功！", this.Page);
                //只要修改成功就更新子门店
                if (m.trade_type.Trim() != "5" || m.trade_type.Trim() != "6")
                {
                    _bif.UpdateBranchs(m.branch_no, m.price_option, m.price_ratio, m.branch_clsno);
                }
                txtbranch_name.Focus();
                this.hidIsChanged.Text = "0";
                // hidChangeBranchPay still holds the value loaded by GetData or saved last. Only
                // when the checkbox now differs are system settings refreshed and the new value
                // stored, so an unchanged setting causes no refresh.
                string hidChangeBranchPay = ckbBranchPay.Checked ? "1" : "0";
                if (!(this.hidChangeBranchPay.Text.Trim().Equals(hidChangeBranchPay)))
                {
                    EVMETOR.ISHOP4.BLL.CommonBLL.RefreshSystemSetting();
                    this.hidChangeBranchPay.Text = hidChangeBranchPay;
                }
            }
            else
            {
                Alert("保存失败！", this.Page);
            }
        }
        // When "keep adding" is checked, a startup script tries to click a hidden button on the
        // form of the dialog's opener and ignores any script error. This runs after every save
        // attempt that did not return early.
        if (cbxAdd.Checked)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> try{window.dialogArguments.aspnetForm.ctl00_MPContent_hidBtn.click();}catch(e){ }</script>", false);
        }
    }
    /// <summary>
    /// Clears the entry fields for the next record, setting the credit amount to "0" and the ratio
    /// to a formatted zero; drop-down selections, checkboxes and locks stay as they are. The "type"
    /// query value must be present, since it is trimmed here.
    /// </summary>
    public void SetNew()
    {
        txtbranch_no.Text = "";
        txtbranch_man.Text = "";
        txtbranch_name.Text = "";
        txtarea.Text = "";
        this.txtCreditAmt.Text = "0";
        txtaddress.Text = "";
        txtMemo.Text = "";
        txtEmail.Text = "";
        txtUpBranch.Text = "";
        txtTel.Text = "";
        txtOther1.Text = "";
        txtOther2.Text = "";
        txtOther3.Text = "";
        txtOther4.Text = "";
        txtOther5.Text = "";
        txtMaxOnlineCount.Text = "";
        if (Request.QueryString["type"].Trim() == "0000")
        {
            txtprice_ratio.Text = PubClass.FormatPrice("0");
        }
        else
        {
            txtprice_ratio.Text = PubClass.FormatPrice("0");
        }
        txtFax.Text = "";
        txtZip.Text = "";
    }

    protected void btnExit_Click(object sender, System.EventArgs e)
    {
        // Leaves for the list page without saving.
        Response.Redirect("StoreInfo.aspx");
    }

    /// <summary>
    /// 暂时取消删除
    /// 
    /// </summary>
    protected void btnDelete_Click(object sender, System.EventArgs e)
    {
        // Trial-goods warehouses, trade type "6", are never deleted here.
        if (ddltrade_type.SelectedValue == "6")
        {
            Alert("试用品仓库不允许删除！", this.Page);
            return;
        }
        int result = _bif.Delete("branchNo");
        // Any result of zero or more is reported as success.
        if (result >= 0)
        {
            Alert("删除成功！", this.Page);
        }
        else
        {
            Alert("删除失败！", this.Page);
        }
    }
    #endregion

    #region 下拉框
    /// <summary>
    /// 绑定下拉框数据
    /// </summary>
    public void SetRaido()
    {
        // The area list is always bound. The price-reference and apply-goods lists are bound here
        // only for a new store (empty "type") or when editing a 4-character code.
        ddlArea.DataTextField = "branch_clsname";
        ddlArea.DataValueField = "branch_clsno";
        ddlArea.DataSource = _bab.Select();
        ddlArea.DataBind();

        {
            //门店配送选项
            string sBranchNo = "";
            if (Request.QueryString["branch_no"] != null)
            {
                sBranchNo = Request.QueryString["branch_no"].ToString().Trim();
            }
            if (Request.QueryString["type"] == "" || sBranchNo.Length == 4)
            {
                ddlBranchPrice.DataTextField = "branch_name";
                ddlBranchPrice.DataValueField = "branch_no";
                // Price-reference candidates are branches of trade types 0, 1, 3 and 8.
                ddlBranchPrice.DataSource = _bif.SelectBranch("", "'0','1','3','8'");
                ddlBranchPrice.DataBind();

                DataTable dtbranch = _bif.SelectBranch("", "'0','1','2','3','8'");
                // Apply-goods candidates leave out the record itself, so editing "0102" drops row
                // "0102". With no code the filter is branch_no<>'', which keeps every row with a
                // non-empty code. Copy() gives each DataView its own table.
                dtbranch = new DataView(dtbranch.Copy(), "branch_no<>'" + sBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                //编辑先去除加盟商自身
                if (sBranchNo != "")
                {
                    // When the edited record is type "8", every type "8" row is removed as well,
                    // so such a branch is not offered another type "8" branch.
                    string tradeType = _bif.SelectBranch(sBranchNo).Rows[0]["trade_type"].ToString().Trim();
                    if (tradeType == "8")
                    {
                        dtbranch = new DataView(dtbranch.Copy(), "trade_type<>'8'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }
                }
                ddlApplyGoodsBranch.DataTextField = "branch_name";
                ddlApplyGoodsBranch.DataValueField = "branch_no";
                ddlApplyGoodsBranch.DataSource = dtbranch;
                ddlApplyGoodsBranch.DataBind();
            }
        }
    }

    /// <summary>
    /// 提交状态框丢失的问题
    /// </summary>
    protected void btnClose_Click(object sender, System.EventArgs e)
    {
        // The script closes the parent window and clicks the element whose id is Refreshid,
        // JavaScript-encoded for the string literal. If that throws, it reloads the parent with a
        // random "filter" query value appended.
        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>parent.close();try{parent.document.getElementById('" + System.Web.HttpUtility.JavaScriptStringEncode(Refreshid) + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }

    protected void Ddlprice_option_SelectChanged(System.Object sender, System.EventArgs e)
    {
        // Only a DropDownList sender updates the ratio box, which is editable for the markup
        // options 5, 6, 8, 9 and A. The changed flag is set in every case.
        var dd = sender as System.Web.UI.WebControls.DropDownList;
        if (dd != null)
        {
            if (dd.SelectedValue == "5" || dd.SelectedValue == "6" || dd.SelectedValue == "8"
                || dd.SelectedValue == "9" || dd.SelectedValue == "A") //值相加
            {
                this.txtprice_ratio.Enabled = true;
            }
            else
            {
                this.txtprice_ratio.Enabled = false;
            }
        }
        this.hidIsChanged.Text = "1";
    }
    protected void DdlCss_option_SelectChanged(System.Object sender, System.EventArgs e)
    {
        // Rebuilds the dependent lists whenever the trade type changes, and is also called
        // directly with nulls. It starts from all branches of trade types 0, 1, 2, 3 and 8 and
        // narrows them into the apply-goods candidates.
        DataTable dt = _bif.SelectBranch("", "'0','1','2','3','8'");
        this.hidIsChanged.Text = "1";
        // Type "8" shows the credit amount. Types 2, 0 and 5 hide the unified-payment box and
        // leave the credit controls as they were. Any other type zeroes and hides the credit
        // amount and shows the payment box.
        if (ddltrade_type.SelectedValue == "8")
        {
            this.lblCreditAmt.Visible = true;
            this.txtCreditAmt.Visible = true;
            this.ckbBranchPay.Visible = true;
        }
        else if (ddltrade_type.SelectedValue == "2"
            || ddltrade_type.SelectedValue == "0"
             || ddltrade_type.SelectedValue == "5")
        {
            this.ckbBranchPay.Visible = false;
        }
        else
        {
            this.txtCreditAmt.Text = "0";
            this.lblCreditAmt.Visible = false;
            this.txtCreditAmt.Visible = false;
            this.ckbBranchPay.Visible = true;
        }
        // Types 0, 3 and 2 get the full price-option list with "2" preselected.
        if (ddltrade_type.SelectedValue == "0"
            || ddltrade_type.SelectedValue == "3"
            || ddltrade_type.SelectedValue == "2")
        {
            ddlprice_option.Items.Clear();
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("进货价", "1"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("成本价", "2"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("配送价", "3"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("零售价", "4"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("批发价", "7"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("进货价*(1+加价率)", "5"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("零售价*(1+加价率)", "6"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("零售价*加价率", "8"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("成本价*(1+加价率)", "9"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("配送价*(1+加价率)", "A"));
            ddlprice_option.SelectedValue = "2";

        }
        else if (ddltrade_type.SelectedValue == "8"
            || ddltrade_type.SelectedValue == "1")
        {
            // Types 8 and 1 get a list without purchase, cost and retail price and without the
            // cost-based markup, default to "3", and lose all type "8" candidates.
            ddlprice_option.Items.Clear();
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("配送价", "3"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("批发价", "7"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("进货价*(1+加价率)", "5"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("零售价*(1+加价率)", "6"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("零售价*加价率", "8"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("配送价*(1+加价率)", "A"));
            ddlprice_option.SelectedValue = "3";
            dt = new DataView(dt.Copy(), "trade_type<>'8'", "branch_no", DataViewRowState.CurrentRows).ToTable();
        }
        else if (ddltrade_type.SelectedValue == "5" || ddltrade_type.SelectedValue == "6")
        {
            // Warehouse types keep the option selected before the rebuild, and get no apply-goods
            // candidates because dt is emptied.
            string where2 = ddlprice_option.SelectedValue;
            ddlprice_option.Items.Clear();
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("进货价", "1"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("成本价", "2"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("配送价", "3"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("零售价", "4"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("批发价", "7"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("进货价*(1+加价率)", "5"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("零售价*(1+加价率)", "6"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("零售价*加价率", "8"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("成本价*(1+加价率)", "9"));
            ddlprice_option.Items.Add(new System.Web.UI.WebControls.ListItem("配送价*(1+加价率)", "A"));
            ddlprice_option.SelectedValue = where2;
            dt.Clear();
        }
        // Any type other than empty, 0 and 2 narrows candidates to types 0, 2 and 1, so type "4"
        // keeps those rows. Types 1 and 8 then narrow further to 0 and 2.
        string _otypes = ddltrade_type.SelectedValue;
        if (_otypes != "" && _otypes != "0" && _otypes != "2")
        {
            dt = new DataView(dt.Copy(),
                "trade_type='0' or trade_type='2' or trade_type='1'"
                , "branch_no", DataViewRowState.CurrentRows).ToTable();
        }
        if (_otypes != "" && (_otypes == "1" || _otypes == "8"))
        {
            dt = new DataView(dt.Copy(),
               " trade_type='0' or trade_type='2'"
               , "branch_no", DataViewRowState.CurrentRows).ToTable();
        }
        else if (_otypes != "" && _otypes == "3")
        {
            //门店值过滤加盟总部
            string branchHeader = string.IsNullOrEmpty(this._branch_header) ? this.DDLBranchHeader.SelectedValue : this._branch_header;
            // Type "3" uses the stored header when present and the drop-down's selection
            // otherwise. Under "0000" it may apply to types 0 and 2; under any other header only
            // that header, and only if it is a type "1" row. For example, header "0105" leaves
            // just row "0105".
            if (branchHeader == "0000")
            {
                dt = new DataView(dt.Copy(),
                   " trade_type='0' or trade_type='2'"
                   , "branch_no", DataViewRowState.CurrentRows).ToTable();
            }
            else
            {
                dt = new DataView(dt.Copy(),
                   " trade_type='1' and branch_no='" + branchHeader + "'"
                   , "branch_no", DataViewRowState.CurrentRows).ToTable();
            }
        }

        ddlApplyGoodsBranch.DataTextField = "branch_name";
        ddlApplyGoodsBranch.DataValueField = "branch_no";
        ddlApplyGoodsBranch.DataSource = dt;
        ddlApplyGoodsBranch.DataBind();

        // The superior-branch list is rebound last, so it reflects the trade type just handled.
        this.BindDDLBranchHeader();
    }

    /// <summary>
    /// 绑定上级机构
    /// </summary>
    private void BindDDLBranchHeader()
    {
        // Candidates are branches of types 0 and 1 from SelectBranch3. The record named by
        // "branch_no" supplies _branch_header, replacing any value set earlier in the request, and
        // its first row is read directly.
        var dt1 = _bif.SelectBranch3("", "'0','1'");
        String branch_no = Request.QueryString["branch_no"];
        DataTable dt2 = _bif.GetBranchByID1(branch_no);
        this._branch_header = dt2.Rows[0]["branch_header"].ToString().Trim();
        var _trade_type = ddltrade_type.SelectedValue;
        if (_trade_type != "")
        {
            // Types 2 and 1, and type 8 while the header drop-down is enabled, are offered only
            // type 0 rows. An enabled type 8 record whose header is neither empty nor "0000" also
            // keeps that header row, so its current value can still be selected. Other types, or
            // no selection, keep the whole list.
            if (_trade_type == "2" || _trade_type == "1"
                || (this.DDLBranchHeader.Enabled && _trade_type == "8")
                )
            {
                if (!string.IsNullOrEmpty(_branch_header)
                    && _branch_header != "0000"
                    && _trade_type == "8"
                    )
                {
                    dt1 = new DataView(dt1.Copy(),
                   "trade_type='0' or branch_no='" + _branch_header + "'"
                   , "branch_no", DataViewRowState.CurrentRows).ToTable();
                }
                else
                {
                    dt1 = new DataView(dt1.Copy(),
                   "trade_type='0'"
                   , "branch_no", DataViewRowState.CurrentRows).ToTable();
                }
            }
        }

        DDLBranchHeader.DataTextField = "branch_name";
        DDLBranchHeader.DataValueField = "branch_no";
        DDLBranchHeader.DataSource = dt1;
        DDLBranchHeader.DataBind();
    }

    /// <summary>
    /// This handler and the next two only mark the form as changed; hidIsChanged is reset to "0"
    /// after a successful save.
    /// </summary>
    protected void DdlArea_option_SelectChanged(System.Object sender, System.EventArgs e)
    {
        this.hidIsChanged.Text = "1";
    }
    protected void ddlBranchPrice_option_SelectChanged(System.Object sender, System.EventArgs e)
    {
        this.hidIsChanged.Text = "1";
    }
    protected void ddlApplyGoodsBranch_option_SelectChanged(System.Object sender, System.EventArgs e)
    {
        this.hidIsChanged.Text = "1";
    }
    protected void ddlBranchHeader_option_SelectChanged(System.Object sender, System.EventArgs e)
    {
        // A header other than "0000" limits the apply-goods choices to that header among type "1"
        // branches. Choosing "0000" rebuilds the lists through DdlCss_option_SelectChanged. The
        // choice is kept in _branch_header for the rest of the request.
        string branchHeader = this.DDLBranchHeader.SelectedValue;
        this._branch_header = branchHeader;
        if (branchHeader != "0000")
        {
            DataTable dtbranch = _bif.SelectBranch("", "'1'");
            dtbranch = new DataView(dtbranch.Copy(), " branch_no='" + branchHeader + "' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
            ddlApplyGoodsBranch.DataTextField = "branch_name";
            ddlApplyGoodsBranch.DataValueField = "branch_no";
            ddlApplyGoodsBranch.DataSource = dtbranch;
            ddlApplyGoodsBranch.DataBind();
        }
        else
        {
            this.DdlCss_option_SelectChanged(null, null);
        }
    }
    #endregion
}
