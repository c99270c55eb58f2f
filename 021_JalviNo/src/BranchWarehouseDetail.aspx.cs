/*
 * Maintains one branch or warehouse record on a web form, either editing an existing code or
 * adding a new one. Page_Load reads system switches, binds the dropdowns, then calls GetData,
 * which fills the form in edit mode (query value branch_no present) or prepares add mode. The
 * query value "type" picks the add shape: empty adds a 4-character top-level branch together with
 * an automatic warehouse, anything else is the parent code that a 2-character suffix is appended
 * to. DdlCss_option_SelectChanged rebuilds price options, list sources and visibility from the
 * selected trade type, so callers set _branch_header before calling it and select values after it.
 * btnInsert_Click validates, saves through BDBranchInfoBll, then syncs the self-operated chain
 * setting and operator area numbers, carrying state across postbacks in ViewState properties and
 * hidden text boxes.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL.Bas;

public partial class ProCode_Bas_BranchWarehouseDetail : BasePage
{
    /// <summary>
    /// Branch data access used for every read, existence check, insert, update and delete on this
    /// page.
    /// </summary>
    BDBranchInfoBll _bif = new BDBranchInfoBll();
    /// <summary>
    /// Used only by SetRaido to load the area list.
    /// </summary>
    BDBranchAreaBll _bab = new BDBranchAreaBll();

    /// <summary>
    /// Kept in ViewState so a postback still knows whether the page opened in add or edit mode;
    /// btnInsert_Click compares it with the add title before clearing the form for continuous
    /// entry.
    /// </summary>
    private string strTitle
    {
        get { return Convert.ToString(ViewState["strTitle"] ?? ""); }
        set { ViewState["strTitle"] = value; }
    }
    /// <summary>
    /// Id of the element in the parent window that btnClose_Click clicks to refresh it; falls back
    /// to "noRefreshid" when the query string gave none.
    /// </summary>
    public string Refreshid
    {
        get { return Convert.ToString(ViewState["Refreshid"] ?? "noRefreshid"); }
        set { ViewState["Refreshid"] = value; }
    }
    /// <summary>
    /// Plain field, so it starts empty on every request. BindDDLBranchHeader fills it from the
    /// record being edited, ddlBranchHeader_option_SelectChanged from the user's choice, and
    /// DdlCss_option_SelectChanged reads it to filter the apply-goods list for trade type "3".
    /// </summary>
    public string _branch_header = "";
    /// <summary>
    /// Assigned only on the first request, so it is false during postbacks; GetData uses it with
    /// TradeVerions to decide whether the trial warehouse option is offered.
    /// </summary>
    public bool _blWareHouse;

    //条件值是否修改（价格条件和加价率）
    public bool isJmPrice;
    //储存联企业开关值
    public bool _sav_chain_flag;

    /// <summary>
    /// 交易版本
    /// </summary>
    public string TradeVerions
    {
        get { return Convert.ToString(ViewState["tradeVersion"] ?? ""); }
        set { ViewState["tradeVersion"] = value; }
    }

    /// <summary>
    /// Order of the first-load calls matters: the header list and trade-type-dependent lists must
    /// exist before GetData selects values in them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Evaluated outside the IsPostBack check because SetSaveChainEnable is also reached from
        // the trade type handler on postbacks.
        _sav_chain_flag = PubClass.GetSystemValue("sav_chain_flag").Trim().Equals("1");
        if (!IsPostBack)
        {
            isJmPrice = PubClass.GetSystemValue("jm_add_cost_price").Trim().Equals("1");
            _blWareHouse = PubClass.GetSystemValue("systrialwarehouse").Trim().Equals("1");
            TradeVerions = PubClass.GetSystemValue("TradeVersions").Trim();

            // Pressing Enter inside the save button triggers its click through jQuery.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"].ToString();
            }

            // A missing "type" key returns null rather than "", so that case takes the else branch
            // and also gets a 2-character limit, the same as adding under a parent.
            if (Request.QueryString["type"] == "")
            {
                txtbranch_no.MaxLength = 4;
            }
            else
            {
                txtbranch_no.MaxLength = 2;
            }
            // DdlCss_option_SelectChanged runs with whatever trade type the markup selects;
            // GetData later re-runs it after choosing the record's trade type.
            BindDDLBranchHeader();
            DdlCss_option_SelectChanged(null, null);
            SetSaveChainEnable();
            SetRaido();
            // Runs last because it selects stored values inside the lists bound by the calls
            // above.
            GetData();
        }
        // Set on every request, including postbacks.
        Page.Title = "分店(仓库)维护";
    }

    /// <summary>
    /// Edit mode is chosen purely by the presence of branch_no in the query string; otherwise the
    /// form is set up for adding.
    /// </summary>
    public void GetData()
    {
        if (Request.QueryString["branch_no"] != null)
        {
            strTitle = "机构修改 ";
            cbxAdd.Checked = false;
            cbxAdd.Enabled = false;
            string strBranchNo = Request.QueryString["branch_no"];
            hidBranchNo.Text = strBranchNo;
            // The first four characters identify the top-level branch, so for "000101" the parent
            // record and the chain setting are both read for "0001".
            DataTable dt = _bif.GetBranchByID1(strBranchNo);
            DataTable dt4 = _bif.GetBranchInfoByID(strBranchNo.Substring(0, 4));
            DataTable dtSavChain = _bif.GetBranchSavChainSetting(strBranchNo.Substring(0, 4));
            if (dtSavChain.Rows.Count > 0)
            {
                string chainMode = dtSavChain.Rows[0]["chain_mode"].ToString();
                cbxSelfSav.Checked = "1".Equals(chainMode);
            }
            // Any code under "0000" hides chkIsClose; the record "0000" itself additionally hides
            // chkCloseStore.
            if (strBranchNo.Substring(0, 4) == "0000")
            {
                chkIsClose.Visible = false;
            }
            if (strBranchNo.Substring(0, 4) == "0000" && strBranchNo.Length == 4)
            {
                chkCloseStore.Visible = false;
            }
            // Defaults applied before the trade type switch; individual cases then hide or disable
            // what does not apply to that type.
            chkIsClose.Enabled = true;
            lblFee.Visible = true;
            txtChannelFee.Visible = true;
            txtChannelFee.Text = dt.Rows[0]["channel_fee"].ToString();
            txtChannelFee.Enabled = true;
            if (dt.Rows.Count > 0)
            {
                var trade_type = dt.Rows[0]["trade_type"].ToString();
                // Each case selects the trade type and adjusts visibility; types "2", "5", "6" and
                // "9" force the self-operated option off, while "4" and "8" leave it as Page_Load
                // set it.
                switch (trade_type)
                {
                    case "0":
                        ddltrade_type.SelectedValue = "0";
                        lblMaxOnlineCount.Visible = false;
                        txtMaxOnlineCount.Visible = false;
                        cbxIsSupcust.Visible = false;
                        chkIsVipOnly.Visible = false;
                        txtarea.Width = Unit.Pixel(150);
                        ckbBranchPay.Visible = false;
                        SetSaveChainEnable();
                        break;
                    case "1":
                        ddltrade_type.SelectedValue = "1";
                        lblCreditAmt.Visible = true;
                        txtCreditAmt.Visible = true;
                        SetSaveChainEnable();
                        break;
                    case "2":
                        ddltrade_type.SelectedValue = "2";
                        chkCloseStore.Enabled = false;
                        ckbBranchPay.Visible = false;
                        SetSaveChainEnable(false);
                        break;
                    case "3":
                        ddltrade_type.SelectedValue = "3";
                        chkCloseStore.Enabled = false;
                        SetSaveChainEnable();
                        break;
                    case "4":
                        ddltrade_type.SelectedValue = "4";
                        break;
                    case "5":
                        ddltrade_type.SelectedValue = "5";
                        lblMaxOnlineCount.Visible = false;
                        txtMaxOnlineCount.Visible = false;
                        cbxIsSupcust.Visible = false;
                        chkIsVipOnly.Visible = false;
                        txtarea.Width = Unit.Pixel(150);
                        chkIsClose.Enabled = false;
                        ckbBranchPay.Visible = false;
                        lblFee.Visible = false;
                        txtChannelFee.Visible = false;
                        txtChannelFee.Enabled = false;
                        SetSaveChainEnable(false);
                        break;
                    case "6":
                        ddltrade_type.SelectedValue = "6";
                        lblMaxOnlineCount.Visible = false;
                        txtMaxOnlineCount.Visible = false;
                        cbxIsSupcust.Visible = false;
                        chkIsVipOnly.Visible = false;
                        txtarea.Width = Unit.Pixel(150);
                        chkIsClose.Visible = false;
                        // With version "B" the trial warehouse also loses the branch pay checkbox.
                        if (TradeVerions == "B")
                        {
                            ckbBranchPay.Visible = false;
                        }
                        lblFee.Visible = false;
                        txtChannelFee.Visible = false;
                        txtChannelFee.Enabled = false;
                        SetSaveChainEnable(false);
                        break;
                    case "8":
                        ddltrade_type.SelectedValue = "8";
                        lblCreditAmt.Visible = true;
                        txtCreditAmt.Visible = true;
                        chkCloseStore.Enabled = false;
                        break;
                    case "9":
                        ddltrade_type.SelectedValue = "9";
                        SetSaveChainEnable(false);
                        break;
                }
                txtbranch_no.Text = dt.Rows[0]["branch_no"].ToString();
                txtbranch_name.Text = dt.Rows[0]["branch_name"].ToString();

                // A closed record checks chkCloseStore; if the top-level record is closed as well,
                // chkIsClose is checked and chkCloseStore is locked. For "000101" with both
                // "000101" and "0001" closed, the result is both boxes checked and chkCloseStore
                // disabled.
                if (!string.IsNullOrEmpty(dt.Rows[0]["IsClose"].ToString()) && dt.Rows[0]["IsClose"].ToString() == "1")
                {
                    chkCloseStore.Checked = true;
                    chkCloseStore.Enabled = true;
                    if (!string.IsNullOrEmpty(dt4.Rows[0]["IsClose"].ToString()) && dt4.Rows[0]["IsClose"].ToString() == "1")
                    {
                        chkIsClose.Checked = true;
                        chkCloseStore.Enabled = false;
                    }
                }
                else
                {
                    chkIsClose.Checked = false;
                }

                // Set before DdlCss_option_SelectChanged so its trade type "3" filter uses this
                // record's header; that call also rebuilds the price list and resets its
                // selection.
                _branch_header = dt.Rows[0]["branch_header"].ToString().Trim();
                DdlCss_option_SelectChanged(null, null);
                var listBranchName = dt.Rows[0]["branch_header"].ToString().Trim();
                // The header is selected only when the record has one, since BindDDLBranchHeader
                // just rebound the list without a selection.
                if (!string.IsNullOrEmpty(listBranchName) && DDLBranchHeader != null)
                    DDLBranchHeader.SelectedValue = listBranchName;


                // Assigned after the price list rebuild so the stored option is not overwritten by
                // the rebuild's default.
                ddlprice_option.SelectedValue = dt.Rows[0]["price_option"].ToString();
                // Only the options whose text includes a mark-up rate ("5", "6", "8", "9", "A")
                // let the user edit the ratio; the same rule is in Ddlprice_option_SelectChanged.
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

                // Sub-records, whose codes are longer than four characters, cannot change pricing
                // here.
                if (strBranchNo.Length > 4)
                {
                    ddlprice_option.Enabled = false;
                    txtprice_ratio.Enabled = false;
                }

                // A sub-record keeps its area editable only under "0000": "000101" stays editable,
                // "000201" does not.
                if ((strBranchNo.Length > 4) && (strBranchNo.Substring(0, 4).ToString().Trim() != "0000"))
                {
                    ddlArea.Enabled = false;
                }

                txtaddress.Text = dt.Rows[0]["address"].ToString();
                txtMemo.Text = dt.Rows[0]["memo"].ToString();
                txtarea.Text = dt.Rows[0]["area"].ToString();
                txtCreditAmt.Text = dt.Rows[0]["pi_limited"].ToString();
                txtbranch_man.Text = dt.Rows[0]["branch_man"].ToString();
                txtEmail.Text = dt.Rows[0]["branch_email"].ToString();
                txtTel.Text = dt.Rows[0]["branch_tel"].ToString();
                txtFax.Text = dt.Rows[0]["branch_fax"].ToString();
                txtZip.Text = dt.Rows[0]["zip"].ToString();
                txtMaxOnlineCount.Text = dt.Rows[0]["max_online_count"].ToString();
                cbxIsSupcust.Checked = (dt.Rows[0]["isSupVisible"].ToString() == "1") ? true : false;
                chkIsVipOnly.Checked = (dt.Rows[0]["IsVipOnly"].ToString() == "1") ? true : false;
                txtoperNum.Text = dt.Rows[0]["oper_num"].ToString();
                // Code, type, trade type, header and parent are identity fields and are locked
                // once a record exists.
                ddlType.Enabled = false;
                txtbranch_no.Enabled = false;
                ddltrade_type.Enabled = false;
                DDLBranchHeader.Enabled = false;
                txtUpBranch.Enabled = false;

                #region 设置区域
                // The area is selected only when the list holds a matching item; htxtAreaNo
                // records the loaded area so SetUserInfoAreaNoByBracnhClsNo can detect a change
                // after saving.
                for (int i = 0; i < ddlArea.Items.Count; i++)
                {
                    if (ddlArea.Items[i].Value.Trim() == dt.Rows[0]["branch_clsno"].ToString().Trim())
                    {
                        ddlArea.SelectedValue = dt.Rows[0]["branch_clsno"].ToString().Trim();
                        htxtAreaNo.Text = dt.Rows[0]["branch_clsno"].ToString().Trim();
                        break;
                    }
                }
                #endregion

                ddlBranchPrice.SelectedValue = dt.Rows[0]["ref_branch_no"].ToString();
                ddlBranchPrice.Enabled = false;
                ddlApplyGoodsBranch.SelectedValue = dt.Rows[0]["apply_branch_no"].ToString();
                if (ddltrade_type.SelectedValue == "5")
                {
                    ddlApplyGoodsBranch.Enabled = false;
                }
                // hidChangeBranchPay remembers the loaded flag so the save handler refreshes
                // system settings only when the flag actually changes.
                if (SIString.TryStr(dt.Rows[0]["isBranchPay"], "0") == "0")
                {
                    ckbBranchPay.Checked = false;
                    hidChangeBranchPay.Text = "0";
                }
                else
                {
                    ckbBranchPay.Checked = true;
                    hidChangeBranchPay.Text = "1";
                }

                if (SIString.TryStr(dt.Rows[0]["auto_join"], "0") == "1")
                {
                    chkNewItemAutoJoin.Checked = true;
                }
                else
                {
                    chkNewItemAutoJoin.Checked = false;
                }

                if (SIString.TryStr(dt.Rows[0]["auto_selft"], "0") == "1")
                {
                    chkAutoAgreeSelfPur.Checked = true;
                }
                else
                {
                    chkAutoAgreeSelfPur.Checked = false;
                }
            }
        }
        else
        {
            // Add mode: closing flags make no sense for a record that does not exist yet.
            chkIsClose.Enabled = false;
            chkCloseStore.Enabled = false;
            htxtAreaNo.Text = "";
            strTitle = "机构新增";
            txtUpBranch.Enabled = false;
            // Adding a top-level branch: the three lowest trade type items are removed highest
            // index first, so each removal leaves the next index pointing at the intended item;
            // trade type "3" is then preselected.
            if (Request.QueryString["type"] == "")
            {
                ddlType.SelectedIndex = 2;
                ddlBranchPrice.SelectedValue = "";
                ddlBranchPrice.Enabled = true;
                ddlApplyGoodsBranch.SelectedValue = "";
                ddltrade_type.Items.RemoveAt(2);
                ddltrade_type.Items.RemoveAt(1);
                ddltrade_type.Items.RemoveAt(0);
                ddltrade_type.SelectedValue = "3";
                txtprice_ratio.Text = PubClass.FormatPrice("0");
                txtprice_ratio.Enabled = false;
                ckbBranchPay.Visible = true;
                lblFee.Visible = true;
                txtChannelFee.Visible = true;
                txtChannelFee.Enabled = true;
            }
            else
            {
                // Adding under a parent: only warehouse types are offered, and branch-level fields
                // are hidden.
                ddlBranchPrice.Enabled = false;
                ddlApplyGoodsBranch.Enabled = false;
                chkIsVipOnly.Visible = false;
                cbxIsSupcust.Visible = false;
                lblMaxOnlineCount.Visible = false;
                txtMaxOnlineCount.Visible = false;
                txtarea.Style.Add("width", "150px");
                ddlType.SelectedIndex = 3;
                ddltrade_type.Items.Clear();
                ddltrade_type.Items.Add(new ListItem("仓库", "5"));
                // The trial warehouse option needs a business type other than "1" plus either the
                // trial warehouse switch or trade version "B".
                string business_type = GVar.business_type;
                if (business_type != "1")
                {
                    if (_blWareHouse || (TradeVerions != "" && TradeVerions == "B"))
                    {
                        ddltrade_type.Items.Add(new ListItem("试用品仓", "6"));
                    }
                }
                ddltrade_type.SelectedValue = "5";
                lblFee.Visible = false;
                txtChannelFee.Visible = false;
                txtChannelFee.Enabled = false;
                // The parent record is read by the "type" code; its name fills txtUpBranch and its
                // pricing and area are copied below.
                DataTable dt = _bif.GetBranchByID2(Request.QueryString["type"].ToString());
                txtUpBranch.Text = dt.Rows[0]["branch_name"].ToString();
                // Looks for a 4-character code in the result; a parent with trade type "1" becomes
                // the header itself, otherwise the parent's own header is used.
                var arrBranch = dt.Select(" len(branch_no)='4' ", "branch_no", DataViewRowState.CurrentRows);
                if (arrBranch.Any())
                {
                    if (arrBranch[0]["trade_type"].ToString() == "1")
                    {
                        DDLBranchHeader.SelectedValue = arrBranch[0]["branch_no"].ToString().Trim();
                    }
                    else
                    {
                        DDLBranchHeader.SelectedValue = arrBranch[0]["branch_header"].ToString().Trim();
                    }
                }
                else
                {
                    // With no 4-character row, the header list is rebound and "0000" is selected
                    // only if it is present.
                    BindDDLBranchHeader();
                    // The cast holds because BindDDLBranchHeader always assigns a DataTable as the
                    // source.
                    var bhdt = (DataTable)DDLBranchHeader.DataSource;
                    if (bhdt.Select("branch_no='0000'", "branch_no", DataViewRowState.CurrentRows).Any())
                    {
                        DDLBranchHeader.SelectedValue = "0000";
                    }
                }
                DDLBranchHeader.Enabled = false;
                // Runs with trade type "5" selected, which keeps the previous price selection and
                // empties the apply-goods list before the parent's price option is applied.
                DdlCss_option_SelectChanged(null, null);
                ddlprice_option.SelectedValue = dt.Rows[0]["price_option"].ToString();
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
                for (int i = 0; i < ddlArea.Items.Count; i++)
                {
                    if (ddlArea.Items[i].Value.Trim() == dt.Rows[0]["branch_clsno"].ToString().Trim())
                    {
                        ddlArea.SelectedValue = dt.Rows[0]["branch_clsno"].ToString().Trim();
                        break;
                    }
                }
                // Only warehouses under "0000" may pick an area and start with a zero ratio; under
                // other parents both follow the parent.
                if (Request.QueryString["type"].Trim() == "0000")
                {
                    ddlArea.Enabled = true;
                }
                else
                {
                    ddlArea.Enabled = false;
                }
                ddlprice_option.Enabled = false;
                if (Request.QueryString["type"].Trim() == "0000")
                {
                    txtprice_ratio.Text = PubClass.FormatRate("0");
                }
                else
                {
                    txtprice_ratio.Text = PubClass.FormatRate(dt.Rows[0]["price_ratio"].ToString());
                }
                txtprice_ratio.Enabled = false;
            }
            // Type and branch pay are fixed for every new record.
            ddlType.Enabled = false;
            ckbBranchPay.Checked = false;
        }
    }

    /// <summary>
    /// Handles insert and update: an empty hidBranchNo means nothing has been saved yet, otherwise
    /// the record is updated. Each validation failure shows an alert and returns before any write.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Eight integer digits with two decimals; larger areas are rejected after parsing.
        decimal maxArea = 99999999.99m;

        string strMail = @"\w{1,}@\w{1,}\.\w{1,}";
        // Six digits not starting with zero: "100080" passes, "012345" fails.
        string strZip = "^[1-9]\\d{5}$";
        // Accepts a 3- or 4-digit area code starting with 0 followed by a 7- or 8-digit number,
        // such as "010-12345678"; strMobile allows exactly 11 digits instead.
        string strPhone = @"0\d{2}-\d{8}|0\d{2}-\d{7}|0\d{3}-\d{7}|0\d{3}-\d{8}";
        string strMobile = @"^[0-9]{11}$";

        if (hidBranchNo.Text.Trim() == "")
        {
            if (Request.QueryString["type"] == "")
            {
                #region 供应商 分店（仓库）
                // Top-level add: builds the branch record and a companion warehouse record and
                // inserts both.
                t_bd_branch_info model = new t_bd_branch_info();
                model.branch_no = txtbranch_no.Text.Trim();
                model.branch_name = txtbranch_name.Text.Trim();
                model.trade_type = ddltrade_type.SelectedValue;
                model.price_option = ddlprice_option.SelectedValue;
                Decimal price_ratio = new Decimal(0);
                // TryParse leaves 0 on unparsable text; option "8" multiplies retail price by the
                // rate, so a blank or zero rate becomes 1 to keep the retail price instead of
                // zero.
                Decimal.TryParse(txtprice_ratio.Text.Trim(), out price_ratio);
                if (model.price_option == "8" && price_ratio == 0)
                {
                    price_ratio = 1;
                }
                model.price_ratio = price_ratio; //加价率

                model.branch_clsno = ddlArea.SelectedValue; //区域
                model.property = ddlType.SelectedValue;
                model.branch_man = txtbranch_man.Text;
                model.branch_tel = txtTel.Text;
                model.branch_fax = txtFax.Text;
                model.zip = txtZip.Text;
                // Non-numeric area text makes Convert.ToDecimal throw a FormatException, which
                // this handler does not catch; the same holds for the other Convert calls below.
                model.area = (txtarea.Text == "" ? 0 : System.Convert.ToDecimal(txtarea.Text));
                model.memo = txtMemo.Text.Trim();
                // Credit limit is stored only for trade types "8" and "1"; other types leave the
                // model default.
                if (model.trade_type == "8" || model.trade_type == "1")
                {
                    model.pi_limited = (txtCreditAmt.Text.Trim() == "" ? 0 : System.Convert.ToDecimal(txtCreditAmt.Text.Trim())); //信用额度
                }
                model.address = txtaddress.Text;
                model.branch_email = txtEmail.Text;
                model.ref_branch_no = ddlBranchPrice.SelectedValue.Trim();
                model.apply_branch_no = ddlApplyGoodsBranch.SelectedValue.Trim();
                model.max_online_count = (txtMaxOnlineCount.Text == "" ? 0 : System.Convert.ToInt32(txtMaxOnlineCount.Text.Trim()));
                model.isSupVisible = (cbxIsSupcust.Checked ? "1" : "0");
                model.IsVipOnly = (chkIsVipOnly.Checked ? "1" : "0");
                model.IsBranchPay = (ckbBranchPay.Checked ? "1" : "0");
                model.oper_num = txtoperNum.Text.Trim() == "" ? 0 : SIString.TryInt(txtoperNum.Text.Trim()); //操作员数量
                model.channel_fee = txtChannelFee.Text.Trim() == "" ? 0 : SIString.TryDec(txtChannelFee.Text.Trim(), 0); //通道费率;
                model.branch_header = DDLBranchHeader.SelectedValue; //上级机构
                model.auto_join = chkNewItemAutoJoin.Checked ? "1" : "0";
                model.auto_selft = chkAutoAgreeSelfPur.Checked ? "1" : "0";

                // The companion warehouse takes the typed code plus "01" and the name plus the
                // warehouse suffix, e.g. "0012" becomes "001201", with trade type "5" and the same
                // pricing and area.
                t_bd_branch_info model1 = new t_bd_branch_info();
                model1.branch_no = txtbranch_no.Text.Trim() + "01"; //自动追加01
                model1.branch_up = txtbranch_no.Text.Trim(); //自动上级门店仓库编码
                model1.branch_name = txtbranch_name.Text.Trim() + "仓库";
                model1.trade_type = "5";
                model1.price_option = ddlprice_option.SelectedValue;
                model1.price_ratio = price_ratio;
                model1.branch_clsno = ddlArea.SelectedValue; //区域
                model1.property = ddlType.SelectedValue;
                model1.branch_man = txtbranch_man.Text;
                model1.branch_tel = txtTel.Text;
                model1.branch_fax = txtFax.Text;
                model1.zip = txtZip.Text;
                model1.area = (txtarea.Text == "" ? 0 : System.Convert.ToDecimal(txtarea.Text));
                model1.address = txtaddress.Text;
                model1.branch_email = txtEmail.Text;
                model1.max_online_count = (txtMaxOnlineCount.Text == "" ? 0 : System.Convert.ToInt32(txtMaxOnlineCount.Text.Trim()));
                model1.isSupVisible = (cbxIsSupcust.Checked ? "1" : "0");
                model1.IsVipOnly = (chkIsVipOnly.Checked ? "1" : "0");
                model1.IsClose = (chkIsClose.Checked ? "1" : "0");
                // Any other trade type copies the header chosen in the dropdown to the warehouse.
                if (model.trade_type == "1") //加盟总部/加盟商的上级机构默认总部
                {
                    model1.branch_header = model.branch_no;
                }
                else
                {
                    model1.branch_header = DDLBranchHeader.SelectedValue;
                }

                if (txtbranch_no.Text.Trim() == null || model1.branch_no == null)
                {
                    BasePage.Alert("请输入机构编码！", this.Page);
                    return;
                }
                // The 30-byte limit is checked on the warehouse name, which is longer than the
                // typed name; with a two-byte ANSI code page the suffix takes 4 bytes, leaving 26
                // bytes, e.g. 13 two-byte characters.
                int pBranchNameLen = System.Text.Encoding.Default.GetByteCount(model1.branch_name.Trim());
                if (pBranchNameLen > 30)
                {
                    Alert("输入机构名称长度超出，请重新输入！", Page);
                    return;
                }
                // Both the branch code and the derived warehouse code must be unused.
                if (_bif.Exists(txtbranch_no.Text) || _bif.Exists(model1.branch_no))
                {
                    BasePage.Alert("已存在此机构编码，请重新输入！", this.Page);
                    return;
                }
                if (txtbranch_name.Text.Trim() == "" || model.branch_name.Trim() == "")
                {
                    BasePage.Alert("请输入机构名称 ！", this.Page);
                    return;
                }
                // The server repeats the 4-character rule because MaxLength is only enforced by
                // the browser.
                if (model.branch_no.Length != 4)
                {
                    BasePage.Alert("请输入4位的机构编码！", this.Page);
                    txtbranch_no.Focus();
                    return;
                }
                // The phone is accepted when it matches either the landline or the mobile pattern.
                if ((model.branch_tel != "") && (model.branch_tel.Trim() != "") && (!Regex.IsMatch(model.branch_tel.Trim(), strPhone)) && (!Regex.IsMatch(model1.branch_tel.Trim(), strMobile)))
                {
                    BasePage.Alert("电话号码格式错误！", this.Page);
                    txtTel.Focus();
                    return;
                }
                if ((model.zip != "") && (model.zip.Trim() != "") && (!Regex.IsMatch(model.zip.Trim(), strZip)))
                {
                    BasePage.Alert("邮编格式错误！", this.Page);
                    txtZip.Focus();
                    return;
                }
                // The remaining checks in this else-if chain run only after the email passes.
                if ((model.branch_email != "") && (model.branch_email.Trim() != "") && (!Regex.IsMatch(model.branch_email.Trim(), strMail)))
                {
                    BasePage.Alert("邮箱格式错误！", this.Page);
                    txtEmail.Focus();
                    return;
                }
                else if (model.oper_num > 5000)
                {
                    BasePage.Alert("最大用户数不能超过5000！", this.Page);
                    txtoperNum.Focus();
                    return;
                }
                else if ((model.channel_fee > 100) || (model.channel_fee < 0))
                {
                    BasePage.Alert("通道费率必须在0-100区间！", this.Page);
                    txtChannelFee.Focus();
                    return;
                }
                else
                {
                    // Franchise trade types "8" and "1" may not use the purchase price option.
                    if ((ddltrade_type.SelectedValue == "8" || (ddltrade_type.SelectedValue == "1")))
                    {
                        if (ddlprice_option.SelectedItem.Text == "进货价")
                        {
                            BasePage.Alert("加盟店的配送价格不允许选择进价，请重新选择！", this.Page);
                            ddlprice_option.Focus();
                            return;
                        }
                    }

                    // Trade type "1" must hang under "0000".
                    if (model.trade_type == "1" && model.branch_header != "0000")
                    {
                        BasePage.Alert("加盟总部/加盟商上级机构必须为总部，请重新选择！", this.Page);
                        DDLBranchHeader.Focus();
                        return;
                    }
                    else if (model1.area > maxArea)
                    {
                        BasePage.Alert("最大面积不可超过8位数！", this.Page);
                        txtarea.Focus();
                        return;
                    }

                    //是否自营 保存
                    var savChain = new t_rm_vip_areaset();
                    // Built before the insert so it can be saved right after both records exist.
                    savChain.chain_mode = cbxSelfSav.Checked ? "1" : "0";
                    savChain.branch_no = model.branch_no;
                    savChain.area_no = "";
                    savChain.oper_id = GVar.OperId;

                    // The warehouse insert runs only when the branch insert returned a positive
                    // count.
                    if (_bif.Insert(model) > 0 && _bif.Insert(model1) > 0)
                    {
                        // Failures in the chain setting save or the price creation are swallowed,
                        // so the success message still appears.
                        try
                        {
                            _bif.AddOrUpdateSavChainSetting(savChain);
                            this._bif.CreateBranchPriceAsync(model.branch_no);
                        }
                        catch { }

                        // Continuous add clears the fields and keeps hidBranchNo empty so the next
                        // click inserts again; otherwise the code is locked and stored so the next
                        // click updates.
                        if (strTitle.Equals("机构新增") && cbxAdd.Checked)
                        {
                            SetNew();
                            hidBranchNo.Text = "";
                        }
                        else
                        {
                            txtbranch_no.Enabled = false;
                            hidBranchNo.Text = txtbranch_no.Text.Trim();
                        }
                        BasePage.Alert("保存成功！", this.Page);
                        hidIsChanged.Text = "0";
                    }
                    else
                    {
                        BasePage.Alert("保存失败！", this.Page);
                    }
                }
                #endregion
            }
            else
            {
                #region 机构
                // The stored code is the parent code plus the typed suffix, e.g. "0001" and "02"
                // give "000102"; the parent code also becomes branch_up.
                t_bd_branch_info model = new t_bd_branch_info();
                model.branch_no = Request.QueryString["type"].ToString().Trim() + txtbranch_no.Text.Trim();
                model.branch_name = txtbranch_name.Text;
                model.branch_up = Request.QueryString["type"].ToString().Trim();
                // Any selection other than "6" is saved as a warehouse of type "5".
                model.trade_type = ((ddltrade_type.SelectedValue == "6") ? "6" : "5");
                DataTable udt = _bif.GetBranchByID2(Request.QueryString["type"].ToString());
                // Pricing and area are inherited from the parent; without a parent row they
                // default to option "1", no area and a zero ratio.
                if (udt != null && udt.Rows.Count > 0)
                {
                    model.price_option = udt.Rows[0]["price_option"].ToString().Trim();
                    Decimal price_ratio = new Decimal(0);
                    Decimal.TryParse(udt.Rows[0]["price_ratio"].ToString(), out price_ratio);
                    model.price_ratio = price_ratio; //加价率
                    model.branch_clsno = udt.Rows[0]["branch_clsno"].ToString().Trim(); //区域
                }
                else
                {
                    model.price_option = "1";
                    model.branch_clsno = "";
                    model.price_ratio = 0;
                }
                model.property = ddlType.SelectedValue;
                model.branch_man = txtbranch_man.Text;
                model.branch_tel = txtTel.Text;
                model.branch_fax = txtFax.Text;
                model.zip = txtZip.Text;
                model.area = (txtarea.Text == "" ? 0 : System.Convert.ToDecimal(txtarea.Text));
                model.address = txtaddress.Text;
                model.branch_email = txtEmail.Text;
                model.max_online_count = (txtMaxOnlineCount.Text == "" ? 0 : System.Convert.ToInt32(txtMaxOnlineCount.Text.Trim()));
                model.isSupVisible = (cbxIsSupcust.Checked ? "1" : "0");
                model.IsVipOnly = (chkIsVipOnly.Checked ? "1" : "0");
                model.memo = txtMemo.Text.Trim();
                model.IsClose = (chkCloseStore.Checked ? "1" : "0");
                model.oper_num = txtoperNum.Text.Trim() == "" ? 0 : SIString.TryInt(txtoperNum.Text.Trim()); //操作员数量
                model.branch_header = DDLBranchHeader.SelectedValue;
                if (txtbranch_no.Text.Trim() == "")
                {
                    BasePage.Alert("请输入机构编码！", this.Page);
                    txtbranch_no.Focus();
                    return;
                }

                if (txtbranch_name.Text.Trim() == "")
                {
                    BasePage.Alert("请输入仓库名称！", this.Page);
                    txtbranch_name.Focus();
                    return;
                }
                // Square brackets are rejected in the name.
                if (txtbranch_name.Text.Trim().IndexOf("[") >= 0 || txtbranch_name.Text.Trim().IndexOf("]") >= 0)
                {
                    BasePage.Alert("仓库名称不允许包含'[]'符号，请纠正!", this.Page);
                    txtbranch_name.Focus();
                    return;
                }

                if (_bif.Exists(model.branch_no))
                {
                    BasePage.Alert("已存在此分店编码，请重新输入！", this.Page);
                    return;
                }
                // A 6-character total catches a 1-character suffix or a parent code that is not
                // four characters long.
                if (model.branch_no.Length != 6)
                {
                    BasePage.Alert("请输入2位的机构编码！", this.Page);
                    txtbranch_no.Focus();
                    return;
                }
                if ((model.branch_tel != "") && (model.branch_tel.Trim() != "") && (!Regex.IsMatch(model.branch_tel.Trim(), strPhone)) && (!Regex.IsMatch(model.branch_tel.Trim(), strMobile)))
                {
                    BasePage.Alert("电话号码格式错误！", this.Page);
                    txtTel.Focus();
                    return;
                }
                if ((model.zip != "") && (model.zip.Trim() != "") && (!Regex.IsMatch(model.zip.Trim(), strZip)))
                {
                    BasePage.Alert("邮编格式错误！", this.Page);
                    txtZip.Focus();
                    return;
                }
                if ((model.branch_email != "") && (model.branch_email.Trim() != "") && (!Regex.IsMatch(model.branch_email.Trim(), strMail)))
                {
                    BasePage.Alert("邮箱格式错误！", this.Page);
                    txtEmail.Focus();
                    return;
                }
                else if (model.oper_num > 5000)
                {
                    BasePage.Alert("最大用户数不能超过5000！", this.Page);
                    txtoperNum.Focus();
                    return;
                }
                else if (model.area > maxArea)
                {
                    BasePage.Alert("最大面积不可超过8位数！", this.Page);
                    txtarea.Focus();
                    return;
                }
                // On continuous add, GetData rebuilds add mode (trade type list, parent values)
                // before SetNew clears the text fields.
                if (_bif.Insert(model) > 0)
                {
                    if (strTitle.Equals("机构新增") && cbxAdd.Checked)
                    {
                        GetData();
                        SetNew();
                        hidBranchNo.Text = "";
                    }
                    else
                    {
                        txtbranch_no.Enabled = false;
                        hidBranchNo.Text = txtbranch_no.Text.Trim();
                    }
                    BasePage.Alert("保存成功！", this.Page);
                    hidIsChanged.Text = "0";
                }
                else
                {
                    BasePage.Alert("保存失败！", this.Page);
                }
                #endregion

            }
            txtbranch_no.Focus();
        }
        else
        {
            #region 店仓 修改
            // Update path: rebuilds the model from the form and saves over the existing record.
            t_bd_branch_info model = new t_bd_branch_info();
            model.branch_no = txtbranch_no.Text.Trim();
            model.branch_name = txtbranch_name.Text.Trim();
            model.trade_type = ddltrade_type.SelectedValue;
            if (model.trade_type == "8" || model.trade_type == "1")
            {
                model.pi_limited = (txtCreditAmt.Text.Trim() == "" ? 0 : System.Convert.ToDecimal(txtCreditAmt.Text.Trim()));
            }
            model.price_option = ddlprice_option.SelectedValue;
            model.branch_clsno = ddlArea.SelectedValue; //区域
            model.property = ddlType.SelectedValue;
            model.branch_man = txtbranch_man.Text;
            model.branch_tel = txtTel.Text;
            model.branch_fax = txtFax.Text;
            model.zip = txtZip.Text;
            model.area = (txtarea.Text == "" ? 0 : System.Convert.ToDecimal(txtarea.Text));
            model.address = txtaddress.Text;
            model.memo = txtMemo.Text.Trim();
            model.branch_email = txtEmail.Text;
            model.max_online_count = (txtMaxOnlineCount.Text == "" ? 0 : System.Convert.ToInt32(txtMaxOnlineCount.Text.Trim()));
            model.isSupVisible = (cbxIsSupcust.Checked ? "1" : "0");
            model.IsVipOnly = (chkIsVipOnly.Checked ? "1" : "0");
            model.IsBranchPay = (ckbBranchPay.Checked ? "1" : "0"); //配送审核
            model.apply_branch_no = ddlApplyGoodsBranch.SelectedValue.ToString().Trim();
            model.oper_num = txtoperNum.Text.Trim() == "" ? 0 : SIString.TryInt(txtoperNum.Text.Trim()); //操作员数量
            model.auto_join = chkNewItemAutoJoin.Checked ? "1" : "0";
            model.auto_selft = chkAutoAgreeSelfPur.Checked ? "1" : "0";

            #region 取branch_up
            // Sub-records take the first four characters of the stored code as parent; top-level
            // records get an empty parent.
            if (hidBranchNo.Text.Trim().Length > 4)
            {
                model.branch_up = hidBranchNo.Text.Trim().Substring(0, 4);
            }
            else
            {
                model.branch_up = "";
            }
            #endregion

            // Warehouse types "5" and "6" take their closed flag from chkCloseStore; other types
            // use chkIsClose and also validate the channel fee range.
            if (model.trade_type == "5" || model.trade_type == "6")
            {
                model.IsClose = (chkCloseStore.Checked ? "1" : "0");
            }
            else
            {
                model.IsClose = (chkIsClose.Checked ? "1" : "0");
                model.channel_fee = txtChannelFee.Text.Trim() == "" ? 0 : SIString.TryDec(txtChannelFee.Text.Trim(), 0); //通道费率;
                if ((model.channel_fee > 100) || (model.channel_fee < 0))
                {
                    BasePage.Alert("通道费率必须在0-100区间！", this.Page);
                    txtChannelFee.Focus();
                    return;
                }
            }

            // Unlike the top-level insert, a zero rate is saved as is here for every option.
            Decimal price_ratio = new Decimal(0);
            Decimal.TryParse(txtprice_ratio.Text.Trim(), out price_ratio);
            model.price_ratio = price_ratio; //加价率

            if (txtbranch_name.Text.Trim() == "")
            {
                BasePage.Alert("请输入仓库名称！", this.Page);
                txtbranch_name.Focus();
                return;
            }
            if (txtbranch_name.Text.Trim().IndexOf("[") >= 0 || txtbranch_name.Text.Trim().IndexOf("]") >= 0)
            {
                BasePage.Alert("机构名称不允许包含'[]'符号，请纠正!", this.Page);
                txtbranch_name.Focus();
                return;
            }

            if ((ddltrade_type.SelectedValue == "8" || (ddltrade_type.SelectedValue == "1")))
            {
                if (ddlprice_option.SelectedItem.Text == "进货价")
                {
                    BasePage.Alert("加盟店的配送价格不允许选择进价，请重新选择！", this.Page);
                    ddlprice_option.Focus();
                    return;
                }
            }
            if (model.area > maxArea)
            {
                BasePage.Alert("最大面积不可超过8位数！", this.Page);
                txtarea.Focus();
                return;
            }
            if ((model.branch_tel != "") && (model.branch_tel.Trim() != "") && (!Regex.IsMatch(model.branch_tel.Trim(), strPhone)) && (!Regex.IsMatch(model.branch_tel.Trim(), strMobile)))
            {
                BasePage.Alert("电话号码格式错误！", this.Page);
                txtTel.Focus();
                return;
            }
            if ((model.zip != "") && (model.zip.Trim() != "") && (!Regex.IsMatch(model.zip.Trim(), strZip)))
            {
                BasePage.Alert("邮编格式错误！", this.Page);
                txtZip.Focus();
                return;
            }
            if ((model.branch_email != "") && (model.branch_email.Trim() != "") && (!Regex.IsMatch(model.branch_email.Trim(), strMail)))
            {
                BasePage.Alert("邮箱格式错误！", this.Page);
                txtEmail.Focus();
                return;
            }
            if (model.oper_num > 5000)
            {
                BasePage.Alert("最大用户数不能超过5000！", this.Page);
                txtoperNum.Focus();
                return;
            }

            // Closing is refused when this is the last open warehouse under its top-level code, or
            // when POS registration still uses it.
            if (model.IsClose == "1")
            {
                if (_bif.IsLastNoCloseStore(model.branch_no.Substring(0, 4), model.branch_no))
                {
                    BasePage.Alert("最后一个仓库不允许关闭，如果需要关闭仓库，必须先关闭门店！", this.Page);
                    return;
                }
                else
                {
                    // A 4-character code is passed with a trailing percent sign, e.g. "0001%",
                    // while a longer code is passed unchanged.
                    if (_bif.IsUsedRegistStore(model.branch_no.Trim().Length == 4 ? (model.branch_no.Trim() + "%") : model.branch_no.Trim()))
                    {
                        BasePage.Alert("当前门店仓库已在[零售管理]下的[登记POS机]功能中应用到，请先删除此门店仓库在该功能中的应用再进行关闭操作！", this.Page);
                        return;
                    }
                }
            }

            //是否自营 保存
            var savChain = new t_rm_vip_areaset();
            savChain.chain_mode = cbxSelfSav.Checked ? "1" : "0";
            savChain.branch_no = model.branch_no;
            savChain.area_no = "";
            savChain.oper_id = GVar.OperId;

            // When the operator area sync fails, the handler returns before the success message,
            // the chain setting save and the branch pay refresh.
            if (_bif.Update(model) > 0)
            {
                if (!SetUserInfoAreaNoByBracnhClsNo())
                {
                    Alert("用户的区域信息更新失败，其他正常!", Page);
                    return;
                }
                BasePage.Alert("保存成功！", this.Page);
                // The new area becomes the baseline for the next comparison in
                // SetUserInfoAreaNoByBracnhClsNo.
                htxtAreaNo.Text = ddlArea.SelectedValue;
                if (model.trade_type.Trim() != "5" || model.trade_type.Trim() != "6")
                {
                    _bif.UpdateBranchs(model.branch_no, model.price_option, model.price_ratio, model.branch_clsno); //更新下属机构区域、价格、加价比例
                }

                // Chain setting errors are ignored; the update has already been reported as
                // successful.
                try
                {
                    _bif.AddOrUpdateSavChainSetting(savChain);
                }
                catch { }

                txtbranch_name.Focus();
                hidIsChanged.Text = "0";

                // System settings are refreshed only when the branch pay flag differs from the
                // last loaded or saved value, and the hidden value is updated so a repeat save
                // does not refresh again.
                string isBranchPay = ckbBranchPay.Checked ? "1" : "0";
                if (hidChangeBranchPay.Text.Trim() != isBranchPay)
                {
                    CommonBLL.RefreshSystemSetting();
                    hidChangeBranchPay.Text = isBranchPay;
                }

            }
            else
            {
                BasePage.Alert("保存失败！", this.Page);
            }
            #endregion
        }

        // With continuous add checked, the opener dialog's hidden button is clicked to refresh it;
        // the script swallows any error, for example when no dialog opener exists.
        if (cbxAdd.Checked)
        {
            ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script> try{window.dialogArguments.aspnetForm.ctl00_MPContent_hidBtn.click();}catch(e){ }</script>", false);
        }
    }

    /// <summary>
    /// Clears only text fields for the next entry; dropdowns, checkboxes and hidden fields keep
    /// their values.
    /// </summary>
    public void SetNew()
    {
        txtbranch_no.Text = "";
        txtbranch_man.Text = "";
        txtbranch_name.Text = "";
        txtarea.Text = "";
        txtCreditAmt.Text = "0";
        txtaddress.Text = "";
        txtMemo.Text = "";
        txtEmail.Text = "";
        txtUpBranch.Text = "";
        txtTel.Text = "";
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

    /// <summary>
    /// Returns to the branch and warehouse list page.
    /// </summary>
    protected void btnExit_Click(object sender, EventArgs e)
    {
        Response.Redirect("BranchWarehouse.aspx");
    }

    /// <summary>
    /// Trial warehouses (trade type "6") are never deleted; otherwise the code from the query
    /// string is passed to the delete call.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (ddltrade_type.SelectedValue == "6")
        {
            BasePage.Alert("试用品仓库不允许删除！", this.Page);
            return;
        }
        string strBranchNo = Request.QueryString["branch_no"];
        if (_bif.Delete(strBranchNo) >= 0)
        {
            BasePage.Alert("删除成功！", this.Page);
        }
        else
        {
            BasePage.Alert("删除失败！", this.Page);
        }
    }

    /// <summary>
    /// Always binds the area list; the price reference and apply-goods lists are bound only when
    /// adding a top-level branch or editing a 4-character code.
    /// </summary>
    public void SetRaido()
    {
        DataTable dt = _bab.Select();
        ddlArea.DataTextField = "branch_clsname";
        ddlArea.DataValueField = "branch_clsno";
        ddlArea.DataSource = dt;
        ddlArea.DataBind();

        string strBranchNo = "";
        if (Request.QueryString["branch_no"] != null)
        {
            strBranchNo = Request.QueryString["branch_no"].ToString().Trim();
        }

        if (Request.QueryString["type"] == "" || strBranchNo.Length == 4)
        {
            //获取供应商类 for 加盟店的进货价
            DataTable dsSub = _bif.SelectBranch("", "'0','1','3','8'");
            ddlBranchPrice.DataTextField = "branch_name";
            ddlBranchPrice.DataValueField = "branch_no";
            ddlBranchPrice.DataSource = dsSub;
            ddlBranchPrice.DataBind();

            // The record being edited is removed from its own apply-goods candidates.
            DataTable dsSub1 = _bif.SelectBranch("", "'0','1','2','3','8'");
            dsSub1 = new DataView(dsSub1.Copy(), "branch_no<>'" + strBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
            if (strBranchNo != "")
            {
                // A franchise store (type "8") may not apply for goods from another type "8"
                // record.
                var trade_type = _bif.SelectBranch(strBranchNo).Rows[0]["trade_type"].ToString().Trim();
                if (trade_type == "8")//加盟门店
                {
                    dsSub1 = new DataView(dsSub1.Copy(), "trade_type<>'8'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                }
            }

            // In edit mode GetData later calls DdlCss_option_SelectChanged, which rebinds this
            // list and replaces this binding.
            ddlApplyGoodsBranch.DataTextField = "branch_name";
            ddlApplyGoodsBranch.DataValueField = "branch_no";
            ddlApplyGoodsBranch.DataSource = dsSub1;
            ddlApplyGoodsBranch.DataBind();
        }

    }

    /// <summary>
    /// Closes the parent dialog and clicks the refresh element named by Refreshid; the id is
    /// JavaScript-encoded before it is placed in the script, and if the click fails the parent
    /// reloads with a random filter value.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script>parent.close();" +
            "try{parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Refreshid) + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }



    /// <summary>
    /// A null sender only marks the form changed; otherwise the ratio box is enabled just for the
    /// mark-up rate options.
    /// </summary>
    protected void Ddlprice_option_SelectChanged(object sender, System.EventArgs e)
    {
        DropDownList ddl = sender as DropDownList;
        if (ddl != null)
        {
            switch (ddl.SelectedValue)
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
        }
        hidIsChanged.Text = "1";
    }
    /// <summary>
    /// Central refresh for the trade type. Starts from records of types "0", "1", "2", "3" and "8",
    /// sets credit and branch pay visibility, rebuilds the price options, narrows the apply-goods
    /// list, rebinds the header list and updates the self-operated and auto option visibility.
    /// </summary>
    protected void DdlCss_option_SelectChanged(object sender, EventArgs e)
    {
        //获取供应商类 for 加盟店的进货价 
        DataTable dtSub = _bif.SelectBranch("", "'0','1','2','3','8'");

        hidIsChanged.Text = "1";
        // Type "8" shows credit and branch pay; types "2", "0", "5" and "6" hide branch pay; every
        // other type resets the credit amount to "0" and shows credit again only for type "1".
        if (ddltrade_type.SelectedValue == "8")
        {
            lblCreditAmt.Visible = true;
            txtCreditAmt.Visible = true;
            ckbBranchPay.Visible = true;
        }
        else if (ddltrade_type.SelectedValue == "2" || ddltrade_type.SelectedValue == "0" || ddltrade_type.SelectedValue == "5" || ddltrade_type.SelectedValue == "6")
        {
            ckbBranchPay.Visible = false;
        }
        else
        {
            txtCreditAmt.Text = "0";

            lblCreditAmt.Visible = false;
            txtCreditAmt.Visible = false;
            ckbBranchPay.Visible = true;
            if (ddltrade_type.SelectedValue == "1")
            {
                lblCreditAmt.Visible = true;
                txtCreditAmt.Visible = true;
            }
        }
        // Types "0", "3" and "2" get the full price list with cost price "2" as the default.
        if (ddltrade_type.SelectedValue == "0" || ddltrade_type.SelectedValue == "3" || ddltrade_type.SelectedValue == "2")
        {
            ddlprice_option.Items.Clear();
            ddlprice_option.Items.Add(new ListItem("进货价", "1"));
            ddlprice_option.Items.Add(new ListItem("成本价", "2"));
            ddlprice_option.Items.Add(new ListItem("配送价", "3"));
            ddlprice_option.Items.Add(new ListItem("零售价", "4"));
            ddlprice_option.Items.Add(new ListItem("批发价", "7"));
            ddlprice_option.Items.Add(new ListItem("进货价*(1+加价率)", "5"));
            ddlprice_option.Items.Add(new ListItem("零售价*(1+加价率)", "6"));
            ddlprice_option.Items.Add(new ListItem("零售价*加价率", "8"));
            ddlprice_option.Items.Add(new ListItem("成本价*(1+加价率)", "9"));
            ddlprice_option.Items.Add(new ListItem("配送价*(1+加价率)", "A"));
            ddlprice_option.SelectedValue = "2";
        }
        else if (ddltrade_type.SelectedValue == "8" || (ddltrade_type.SelectedValue == "1"))
        {
            ddlprice_option.Items.Clear();
            if (isJmPrice)
            {
                if (ddltrade_type.SelectedValue == "8")
                {
                    ddlprice_option.Items.Add(new ListItem("成本价", "2"));

                }
            }
            ddlprice_option.Items.Add(new ListItem("配送价", "3"));
            ddlprice_option.Items.Add(new ListItem("批发价", "7"));
            ddlprice_option.Items.Add(new ListItem("进货价*(1+加价率)", "5"));
            ddlprice_option.Items.Add(new ListItem("零售价*(1+加价率)", "6"));
            ddlprice_option.Items.Add(new ListItem("零售价*加价率", "8"));
            ddlprice_option.Items.Add(new ListItem("配送价*(1+加价率)", "A"));
            ddlprice_option.SelectedValue = "3";

            dtSub = new DataView(dtSub.Copy(), "trade_type<>'8'", "branch_no", DataViewRowState.CurrentRows).ToTable();
        }
        else if (ddltrade_type.SelectedValue == "5" || ddltrade_type.SelectedValue == "6")
        {
            // Warehouse types keep the current price selection across the rebuild, and their
            // apply-goods list is emptied.
            String pprice = ddlprice_option.SelectedValue;
            ddlprice_option.Items.Clear();
            ddlprice_option.Items.Add(new ListItem("进货价", "1"));
            ddlprice_option.Items.Add(new ListItem("成本价", "2"));
            ddlprice_option.Items.Add(new ListItem("配送价", "3"));
            ddlprice_option.Items.Add(new ListItem("零售价", "4"));
            ddlprice_option.Items.Add(new ListItem("批发价", "7"));
            ddlprice_option.Items.Add(new ListItem("进货价*(1+加价率)", "5"));
            ddlprice_option.Items.Add(new ListItem("零售价*(1+加价率)", "6"));
            ddlprice_option.Items.Add(new ListItem("零售价*加价率", "8"));
            ddlprice_option.Items.Add(new ListItem("成本价*(1+加价率)", "9"));
            ddlprice_option.Items.Add(new ListItem("配送价*(1+加价率)", "A"));
            ddlprice_option.SelectedValue = pprice;
            dtSub.Clear();
        }

        //绑定 回仓申请仓库
        string trade_type = ddltrade_type.SelectedValue;
        // For types other than "0" and "2", apply-goods candidates are narrowed to types "0", "2"
        // and "1".
        if (trade_type != "" && trade_type != "0" && trade_type != "2")
        {
            dtSub = new DataView(dtSub.Copy(), "trade_type='0' or trade_type='2' or trade_type='1'", "branch_no", DataViewRowState.CurrentRows).ToTable();
        }

        if ((trade_type != "" && (trade_type == "1" || trade_type == "8")))
        {
            dtSub = new DataView(dtSub.Copy(), " trade_type='0' or trade_type='2'", "branch_no", DataViewRowState.CurrentRows).ToTable();
        }
        else if (trade_type != "" && trade_type == "3")
        {
            string branch_header = _branch_header;
            if (branch_header == "0000")
            {
                dtSub = new DataView(dtSub.Copy(), " trade_type='0' or trade_type='2'", "branch_no", DataViewRowState.CurrentRows).ToTable();
            }
            else
            {
                dtSub = new DataView(dtSub.Copy(), " trade_type='1' and branch_no='" + branch_header + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
            }
        }
        ddlApplyGoodsBranch.DataTextField = "branch_name";
        ddlApplyGoodsBranch.DataValueField = "branch_no";
        ddlApplyGoodsBranch.DataSource = dtSub;
        ddlApplyGoodsBranch.DataBind();

        // Rebinding clears the header selection, so callers that need a header reselect it
        // afterwards.
        BindDDLBranchHeader();
        // The self-operated option is offered only for types "3", "8", "1" and "0".
        if (ddltrade_type.SelectedValue == "3" || ddltrade_type.SelectedValue == "8" || ddltrade_type.SelectedValue == "1" || ddltrade_type.SelectedValue == "0")
        {
            SetSaveChainEnable();
        }
        else
        {
            SetSaveChainEnable(false);
        }
        this.SetNewItemAutoJoin(); //配送等增加：自动接收新货品
        this.SetAutoAgreeSelfPur(); //批发等增加：自动同意自采申请

    }

    /// <summary>
    /// Loads records of types "0" and "1" as header candidates and reloads _branch_header from the
    /// record named in the query string.
    /// </summary>
    private void BindDDLBranchHeader()
    {
        DataTable dsSub = _bif.SelectBranch3("", "'0','1'");
        var editBranchNo = Request.QueryString["branch_no"];
        var dtCurBranch = _bif.GetBranchByID1(editBranchNo);
        _branch_header = dtCurBranch.Rows[0]["branch_header"].ToString().Trim();
        string trade_type = ddltrade_type.SelectedValue;
        if (trade_type != "")
        {
            // Types "2" and "1", and type "8" while the header list is editable, are limited to
            // type "0" records; a type "8" record with a header other than "0000" also keeps that
            // header in the list.
            if ((trade_type == "2" || trade_type == "1"
                || (DDLBranchHeader.Enabled && trade_type == "8"))
                )
            {
                if (!string.IsNullOrEmpty(_branch_header) && _branch_header != "0000" && trade_type == "8")
                {
                    dsSub = new DataView(dsSub.Copy(), "trade_type='0' or branch_no='" + _branch_header + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                }
                else
                {
                    dsSub = new DataView(dsSub.Copy(), "trade_type='0'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                }
            }
        }

        DDLBranchHeader.DataTextField = "branch_name";
        DDLBranchHeader.DataValueField = "branch_no";
        DDLBranchHeader.DataSource = dsSub;
        DDLBranchHeader.DataBind();
    }

    protected void DdlArea_option_SelectChanged(object sender, System.EventArgs e)
    {
        hidIsChanged.Text = "1";
    }

    protected void ddlBranchPrice_option_SelectChanged(object sender, System.EventArgs e)
    {
        hidIsChanged.Text = "1";
    }

    protected void ddlApplyGoodsBranch_option_SelectChanged(object sender, System.EventArgs e)
    {
        hidIsChanged.Text = "1";
    }

    /// <summary>
    /// A header other than "0000" limits the apply-goods list to that header's type "1" record;
    /// choosing "0000" runs the full trade type refresh instead.
    /// </summary>
    protected void ddlBranchHeader_option_SelectChanged(object sender, System.EventArgs e)
    {
        string branch_header = DDLBranchHeader.SelectedValue;
        _branch_header = branch_header;
        if (branch_header != "0000")
        {
            DataTable dsSub = _bif.SelectBranch("", "'1'");
            dsSub = new DataView(dsSub.Copy(), " branch_no='" + branch_header + "' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
            ddlApplyGoodsBranch.DataTextField = "branch_name";
            ddlApplyGoodsBranch.DataValueField = "branch_no";
            ddlApplyGoodsBranch.DataSource = dsSub;
            ddlApplyGoodsBranch.DataBind();
        }
        else
        {
            DdlCss_option_SelectChanged(null, null);
        }
    }

    /// <summary>
    /// Shows the self-operated option only when the system switch is on and the caller allows it;
    /// in every other case it is hidden and unchecked, so the save handlers store chain mode "0".
    /// </summary>
    public void SetSaveChainEnable(bool enable = true)
    {
        if (_sav_chain_flag)
        {
            if (enable)
            {
                lblSavChainMode.Visible = true;
                cbxSelfSav.Visible = true;
                return;
            }
        }

        lblSavChainMode.Visible = false;
        cbxSelfSav.Visible = false;
        cbxSelfSav.Checked = false;
    }

    //配送等增加：自动接收新货品
    public void SetNewItemAutoJoin()
    {
        string ddltype = ddltrade_type.SelectedValue;
        if (ddltype == "1")                     //仅加盟总部才有自动接收新货品
        {
            txtFax.Width = Unit.Pixel(150);     //上一行为空，变窄显示          
            chkNewItemAutoJoin.Visible = true;
        }
        else
        {
            txtFax.Width = Unit.Pixel(150);     //上一行为空，变窄显示
            chkNewItemAutoJoin.Visible = false;
        }
    }

    //批发等增加：自动同意自采申请
    public void SetAutoAgreeSelfPur()
    {
        string ddltype = ddltrade_type.SelectedValue;
        if (ddltype == "1")                     //仅加盟总部才有自动同意自采申请
        {
            txtaddress.Width = Unit.Pixel(200); //上一行为批发、信用额度等，变窄显示
            chkAutoAgreeSelfPur.Visible = true;
        }
        else
        {
            txtaddress.Width = Unit.Pixel(200); //上一行为批发、信用额度等，变窄显示
            chkAutoAgreeSelfPur.Visible = false;
        }
    }

    /// <summary>
    /// Returns true without a call when the selected area equals the baseline in htxtAreaNo;
    /// otherwise it returns the operator update result, e.g. a change from "01" to "02" updates
    /// operators of this branch. Any exception returns false.
    /// </summary>
    private bool SetUserInfoAreaNoByBracnhClsNo()
    {
        try
        {
            var branchNo = txtbranch_no.Text.Trim();
            var areaNo = ddlArea.SelectedValue.Trim();
            SYSOperatorBll opb = new SYSOperatorBll();

            var oldAreaNo = htxtAreaNo.Text.Trim();
            if (areaNo.Trim() != oldAreaNo.Trim())
            {
                var res = opb.UpdateUserAreaNo(branchNo, areaNo, oldAreaNo);
                return res;
            }

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
