/*
 * Server side of an operator maintenance page. On first load it fills the form from an existing
 * operator (edit or copy) or prepares a blank one. On save it validates the form, builds a
 * t_sys_operator plus role, data, service and MAC grant sets, and inserts or updates them through
 * SYSOperatorBll. OPSTATE, set by InitPage to "ADD" or "Modify", decides which save path runs.
 * Cashier, price and mobile rights travel as strings of '0'/'1', one character per checkbox,
 * written by GetDataFromUI and read back by setOrderMessage. The password box holds the encrypted
 * stored password while ViewState "oldPwd" keeps its decrypted form, and btnSave_Click reads the
 * saved row back to check the password.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EvmetorISHOP4;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Domain.Members;
using JalviNo.CalteNo.Domain.Vip.Entites;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.PublicComponent;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using JalviNo.CalteNo.WebApi.Adm;
using System.Text;
using EVMETOR.ISHOP4.MODEL;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Adm_OperatorDetail : BasePage
{
    #region 页面属性

    /// <summary>
    /// Business-layer helpers created with each page instance. SYSOperatorBll does the operator
    /// reads and writes; the others back the lookups and existence checks used in validation and
    /// binding.
    /// </summary>
    private SYSOperatorBll _objOperatorBll = new SYSOperatorBll();
    private BDItemClsBll _objItemClsBll = new BDItemClsBll();
    private BDItemBrandBll _objItemBrand = new BDItemBrandBll();
    private BDBaseCodeBll _objBaseCodeBll = new BDBaseCodeBll();
    private BDTechnicianBll bdTechnicianBll = new BDTechnicianBll();
    private BDBranchInfoBll _objBranch = new BDBranchInfoBll();
    private SYSRoleBll _objRoleBll = new SYSRoleBll();
    private BDBranchAreaBll _objBranchArea = new BDBranchAreaBll();
    private RMSalemanBll rmSalemanBll = new RMSalemanBll();

    /// <summary>
    /// Saved grant rows of the operator in hidoperId. They are filled in Page_Load and
    /// ddlDataGrantType_SelectedIndexChanged before the grids bind, because the RowDataBound
    /// handlers tick checkboxes by matching against them. Instance fields are not kept across
    /// postbacks, so on any request that does not refill them they are new empty tables.
    /// </summary>
    private DataTable dtDataGrant = new DataTable();
    private DataTable dtMacGrant = new DataTable();
    private DataTable dtServiceGrant = new DataTable();

    /// <summary>
    /// Static, so it lives for the whole application rather than one request. The last Refreshid
    /// passed on any query string becomes the default for later page loads that lack one. It names
    /// the element on the opener's form that is clicked to refresh its list.
    /// </summary>
    static private string Refreshid = "noRefreshid";
    #endregion
    /// <summary>
    /// 页面载入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request. A password-mode TextBox does not render its Text back to the
        // browser, so the startup script registered near the end of Page_Load writes the values in
        // on the client instead.
        this.txtOperatorPwd.TextMode = TextBoxMode.Password;
        this.txtConfirmPwd.TextMode = TextBoxMode.Password;

        if (!IsPostBack)
        {
            // Shows the basic information panel first on the initial load.
            RegisterJs("TabShowDiv('divBlock1','btnOperatorInfo');", Page);

            this.hidRefreshid.Value = Refreshid;
            // A Refreshid on the query string replaces the static default and is echoed into
            // hidRefreshid.
            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"].ToString();
                this.hidRefreshid.Value = Refreshid;
            }

            //页面按钮指向
            btnOperatorInfo.Attributes.Add("onclick", "if(!ShowIsDiv(1,'btnOperatorInfo')) return false;");
            // Each tab button runs the client ShowIsDiv check. Returning false from onclick stops
            // the postback, so the server click handler runs only when the check allows it.
            btnPriceGrant.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btnPriceGrant')) return false;");
            btnDataGrant.Attributes.Add("onclick", "if(!ShowIsDiv(3,'btnDataGrant')) return false;");
            btnServiceGrant.Attributes.Add("onclick", "if(!ShowIsDiv(9,'btnServiceGrant')) return false;");
            btnPosGrant.Attributes.Add("onclick", "if(!ShowIsDiv(4,'btnPosGrant')) return false;");
            btnMacGrant.Attributes.Add("onclick", "if(!ShowIsDiv(5,'btnMacGrant')) return false;");
            btnUnBindwxlogin.Attributes.Add("onclick", "UnBindwxlogin();");

            // Defaults for a new operator: the ID and copy-source picker are editable, and the MAC
            // grant tab stays off until MAC approval is ticked.
            this.txtOperatorID.Enabled = true;
            btnMacGrant.Enabled = false;
            this.srcOperId.ctlEnabled = true;

            //修改操作员、增加操作员、复制新增操作员
            if (Request.QueryString["type"] == "3")
            {
                // type=3 with an OperatorId opens an existing operator for editing. The ID and
                // copy source are locked because the ID is the key passed to UpdateOperator.
                if (!string.IsNullOrEmpty(Request.QueryString["OperatorId"]))
                {
                    hidoperId.Text = Request.QueryString["OperatorId"];
                    lblTitle.Text = "修改操作员";
                    this.txtOperatorID.Enabled = false;
                    this.srcOperId.ctlEnabled = false;

                    // Operator 1001 gets fixed settings: status and role cannot be changed, every
                    // flag box is forced on except MAC approval, and all grant tabs are hidden.
                    // setOrderMessage later sets some Checked values again from the stored row,
                    // but these boxes stay disabled, and GetDataFromUI forces 1001's grant strings
                    // to all ones.
                    if (this.hidoperId.Text.Trim()=="1001")
                    {
                        this.ddlOperStatus.Enabled = false;
                        this.txtRole.ctlEnabled = false;
                        this.btnPosGrant.Enabled = true;
                        this.cbCashierFlag.Checked = true;
                        this.cbCashierFlag.Enabled = false;
                        this.cbBuyerFlag.Checked = true;
                        this.cbBuyerFlag.Enabled = false;
                        this.cbSalesmanFlag.Checked = true;
                        this.cbSalesmanFlag.Enabled = false;
                        this.cbMacApprovalFlag.Checked = false;
                        this.cbMacApprovalFlag.Enabled = false;
                        this.cbStockFlag.Checked = true;
                        this.cbStockFlag.Enabled = false;
                        this.cbOtherStockFlag.Checked = true;
                        this.cbOtherStockFlag.Enabled = false;
                        this.cbLicesen.Checked = true;
                        this.cbLicesen.Enabled = false;
                        this.btnPriceGrant.Visible = false;
                        this.btnDataGrant.Visible = false;
                        this.btnServiceGrant.Visible = false;
                        this.btnPosGrant.Visible = false;
                        this.btnMacGrant.Visible = false;
                    }
                    // These checks run before setOrderMessage loads the row, so they see the
                    // controls' initial state. setOrderMessage sets the POS and MAC buttons again
                    // from the stored flags.
                    if (this.cbCashierFlag.Checked)
                    {
                        btnPosGrant.Enabled = true;
                    }
                    if (this.cbMacApprovalFlag.Checked)
                    {
                        btnMacGrant.Enabled = true;
                    }

                    // When system setting price_data_grant is "0", the price, data and service
                    // grant tabs are turned off. Any other value, including empty, enables them.
                    if (PubClass.GetSystemValue("price_data_grant") == "0")
                    {
                        this.btnDataGrant.Enabled = false;
                        this.btnServiceGrant.Enabled = false;
                        this.btnPriceGrant.Enabled = false;
                    }
                    else
                    {
                        this.btnDataGrant.Enabled = true;
                        this.btnServiceGrant.Enabled = true;
                        this.btnPriceGrant.Enabled = true;
                    }
                    // Loads the stored row into the form. It also sets hidbranchtype through
                    // GetRoleBranch, which InitSuperGrantFlag reads next, so this call must come
                    // first.
                    this.setOrderMessage(hidoperId.Text.Trim());

                    //设置全局权限开关状态
                    this.InitSuperGrantFlag();
                }

            }
            else
            {
                // setMess presets one field of a new operator as "kind$value": kind 0 sets the
                // role, 1 the area and 2 the branch. For example "2$0101" fills branch 0101 and
                // copies that branch's branch_clsno into the area.
                if (!string.IsNullOrEmpty(Request.QueryString["setMess"]))
                {
                    if (Request.QueryString["setMess"].Trim() != "")
                    {
                        string[] setMess = Request.QueryString["setMess"].Trim().Split('$');
                        if (setMess.Length > 0)
                        {
                            if (setMess[0].Trim() == "0")//角色
                            {
                                this.txtRole.objNo.Text = setMess[1];
                                string branchtype = this.GetRoleBranch(setMess[1]);
                                // Role branch type "2" is area-based. The branch is fixed to
                                // "0000" and locked, and the POS grant tab is disabled.
                                if (branchtype == "2")
                                {
                                    this.txtBranchNo.objNo.Text = "0000";
                                    this.txtBranchNo.objName.Enabled = false;
                                    this.txtBranchNo.objNo.Enabled = false;
                                    this.txtBranchNo.ctlEnabled = false;
                                    this.btnPosGrant.Enabled = false;
                                }
                            }
                            else if (setMess[0].Trim() == "1")//地区
                            {
                                this.txtBranchArea.objNo.Text = setMess[1];
                            }
                            else if (setMess[0].Trim() == "2")//机构
                            {
                                this.txtBranchNo.objNo.Text = setMess[1];
                                DataTable dtBranch = this._objBranch.SelectBranchByBranchNo(this.txtBranchNo.objNo.Text.Trim());
                                // The area follows the chosen branch's branch_clsno when the
                                // branch is found.
                                if (dtBranch != null && dtBranch.Rows.Count > 0)
                                {
                                    this.txtBranchArea.objNo.Text = dtBranch.Rows[0]["branch_clsno"].ToString();
                                }
                            }

                        }
                    }
                    this.txtOperatorID.Focus();
                    this.txtOperatorID.Enabled = true;
                }
                // type=2 copies an existing operator. The form is filled from the source, then ID,
                // name and password are cleared so a new key and password must be entered. cbxAdd
                // is enabled again at the end because setOrderMessage disables it.
                if (Request.QueryString["type"] == "2")//跟据已有的数据新增
                {
                    this.cbxAdd.Enabled = false;
                    hidoperId.Text = Request.QueryString["OperatorId"];
                    this.setOrderMessage(hidoperId.Text.Trim());
                    this.CopyAdd();
                    this.txtOperatorID.Text = "";
                    this.txtOperatorName.Text = "";
                    this.txtOperatorPwd.Text = "";
                    this.cbxAdd.Enabled = true;
                }
                else
                {
                    // A plain new operator gets home data ticked by default, and POS grants stay
                    // off until the cashier flag is ticked.
                    this.ckbHomeDr.Checked = true;
                    this.btnPosGrant.Enabled = false;
                    //设置全局权限开关状态
                    this.InitSuperGrantFlag();
                }

                if (PubClass.GetSystemValue("price_data_grant") == "0")
                {
                    this.btnDataGrant.Enabled = false;
                    this.btnServiceGrant.Enabled = false;
                    this.btnPriceGrant.Enabled = false;
                }
                else
                {
                    this.btnDataGrant.Enabled = true;
                    this.btnServiceGrant.Enabled = true;
                    this.btnPriceGrant.Enabled = true;
                }
                // The marketing tab is enabled only when AccessAuthorization.IsAccessible returns
                // true, and this check runs only for new or copied operators.
                AccessAuthorization access = new AccessAuthorization();
                if (access.IsAccessible())
                {
                    this.btnMarketingInfo.Enabled = true;
                }
                else
                {
                    this.btnMarketingInfo.Enabled = false;
                }
            }

            // The grant tables must be loaded before the grids bind below, because the
            // RowDataBound handlers read them. For a copy, hidoperId holds the source operator's
            // ID, so the new operator's grids start ticked like the source's.
            this.dtDataGrant = this._objOperatorBll.SelectDataGrantByOperId(this.hidoperId.Text.Trim());
            this.dtServiceGrant = this._objOperatorBll.SelectServiceGrantByOperId(this.hidoperId.Text.Trim());
            this.dtMacGrant = this._objOperatorBll.SelectMacGrantByOperId(this.hidoperId.Text.Trim());
            // Sets the drop-down to the operator's stored data grant type before InitPage and the
            // parameterless GetDataGrantType run. The grid therefore binds classes or brands to
            // match, and the right saved rows are ticked.
            this.GetDataGrantType(hidoperId.Text.Trim());
            this.InitPage();
            this.GetDataGrantType();
            this.GetMacGrant();
            this.GetServiceGrant();
            #region 密码版本控制
            // The confirmation (second) password field is shown only if three checks pass: the
            // Vfunc2 system value is set, LockOper.ValueAddedFunV2 accepts it for the current
            // branch, and the connection type is not Model. Any failing check hides both label and
            // box.
            string configval = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.Vfunc2.Key);
            if ( string.IsNullOrWhiteSpace(configval) )
            {
                this.lblConfirmPwd.Visible = this.txtConfirmPwd.Visible = false;
            }

            string lkval = string.Empty;
            if ( !JalviNo.CalteNo.Common.LockOper.ValueAddedFunV2(JalviNo.CalteNo.Domain.SystemKeyConstants.Vfunc2.Value, configval, SIString.TryStr(txtBranchNo.objNo.Text), ref lkval) )
            {
                // The chained &= leaves both txtConfirmPwd.Visible and lblConfirmPwd.Visible
                // false, whatever their prior values.
                this.lblConfirmPwd.Visible &= this.txtConfirmPwd.Visible &= false;
            }

            if ( EVMETOR.Common.WebHelper.GetConType() == EnumConType.Model )
                this.lblConfirmPwd.Visible = this.txtConfirmPwd.Visible = false;
            #endregion
        }
        // Runs on every request, postbacks included, to put the password and confirmation values
        // back into the browser fields, which password-mode boxes do not do themselves. The values
        // are JavaScript-encoded before being placed inside the quoted strings.
        ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "setpasswold", "<script>document.getElementById('" + txtOperatorPwd.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode(txtOperatorPwd.Text) + "';$('#" + this.txtConfirmPwd.ClientID + "').val('" + HttpUtility.JavaScriptStringEncode(this.txtConfirmPwd.Text) + "');</script>", false);
        // Reactivates the current tab on the client after each round trip.
        RegisterJs2("tabClk", "activeThisTab();", this.Page);

        // The trade version decides which cashier right boxes apply. Outside version "A", cb39 and
        // cb47 are disabled and unchecked; in version "A", cb40–cb46 and cb48 are. This runs in
        // Page_Load before click handlers, so a save then writes '0' for the disabled positions of
        // cashier_grant.
        if (PubClass.GetSystemValue("TradeVersions") != "A")
        {
            this.cb39.Disabled = true;
            this.cb39.Checked = false;
            this.cb47.Disabled = true;
            this.cb47.Checked = false;
        }
        else
        {
            this.cb40.Disabled = true;
            this.cb40.Checked = false;
            this.cb41.Disabled = true;
            this.cb41.Checked = false;
            this.cb42.Disabled = true;
            this.cb42.Checked = false;
            this.cb43.Disabled = true;
            this.cb43.Checked = false;
            this.cb44.Disabled = true;
            this.cb44.Checked = false;
            this.cb45.Disabled = true;
            this.cb45.Checked = false;
            this.cb46.Disabled = true;
            this.cb46.Checked = false;
            this.cb48.Disabled = true;
            this.cb48.Checked = false;
        }
    }
    /// <summary>
    /// Shows the super-grant lock checkbox only when three conditions hold: the operator is not
    /// 1001, the role maps to hidbranchtype "0" (role branch "1" in GetRoleBranch), and system
    /// setting super_grant_flag is "1". hidbranchtype must already be set when this is called.
    /// </summary>
    public void InitSuperGrantFlag()
    {
        if (this.hidoperId.Text.Trim() != "1001" && this.hidbranchtype.Text.Trim() == "0" && PubClass.GetSystemValue("super_grant_flag", "0") == "1")
        {
            this.ckSuperFlag.Visible = true;
        }
    }
    #region 事件方法

    /// <summary>
    /// Ticking the super-grant lock disables the price, data and service grant tabs, turns off the
    /// data and service restrictions, and checks all six price rights r1–r6. Unticking re-enables
    /// the tabs unless price_data_grant is "0", but leaves the price and restriction boxes as they
    /// are. setOrderMessage calls this directly so the buttons match the stored flag.
    /// </summary>
    protected void ckSuperFlag_CheckedChanged(object sender, EventArgs e)
    {
        if (this.ckSuperFlag.Checked)
        {
            this.btnDataGrant.Enabled = false;
            this.btnServiceGrant.Enabled = false;
            this.btnPriceGrant.Enabled = false;
            this.chkUseDataGrant.Checked = false;
            this.chkUseServiceGrant.Checked = false;
            this.r1.Checked = true;
            this.r2.Checked = true;
            this.r3.Checked = true;
            this.r4.Checked = true;
            this.r5.Checked = true;
            this.r6.Checked = true;
        }
        else
        {
            if (PubClass.GetSystemValue("price_data_grant") != "0")
            {
                this.btnDataGrant.Enabled = true;
                this.btnServiceGrant.Enabled = true;
                this.btnPriceGrant.Enabled = true;
            }
        }
    }
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // HisSave is set to "1" at the start and back to "0" only after a successful save, so it
        // stays "1" whenever validation or saving stops early.
        HisSave.Value = "1";
        //检验新增信息
        if (string.IsNullOrEmpty(this.txtOperatorID.Text.Trim()))
        {
            Alert("编码不能为空，请输入！", this.Page);
            this.txtOperatorID.Focus();
            return;
        }
        // Operator IDs must be exactly four characters after trimming. For example, "0012" passes,
        // while "012" and "00123" are rejected.
        if (this.txtOperatorID.Text.Trim().Length != 4)
        {
            Alert("操作员编码必须为4位请重新输入！", this.Page);
            this.txtOperatorID.Focus();
            return;
        }
        if (string.IsNullOrEmpty(this.txtOperatorName.Text.Trim()))
        {
            Alert("名称不能为空，请输入！", this.Page);
            this.txtOperatorName.Focus();
            return;
        }
        if (string.IsNullOrEmpty(this.txtRole.objNo.Text.Trim()))
        {
            Alert("角色不能为空，请输入！", this.Page);
            this.txtRole.Focus();
            return;
        }
        if (string.IsNullOrEmpty(this.txtBranchNo.objNo.Text.Trim()))
        {
            Alert("机构不能为空，请输入！", this.Page);
            this.txtOperatorID.Focus();
            return;
        }
        if (!this._objRoleBll.Exists(this.txtRole.objNo.Text.Trim()))
        {
            Alert("角色不存在，请输入！", this.Page);
            this.txtRole.objNo.Focus();
            return;
        }

        // For an area-based role (branch type containing "2"), the area must exist in the area
        // list with code "B". Any other role needs an existing branch.
        string branchtype=this.GetRoleBranch(this.txtRole.objNo.Text.Trim());
        if (branchtype.Contains("2"))//角色里面包含地区
        {
            if (!this._objBranchArea.Exists(this.txtBranchArea.objNo.Text.Trim(), "B"))
            {
                Alert("区域不存在，请输入！", this.Page);
                this.txtBranchArea.objNo.Focus();
                return;
            }
        }
        else
        {
            if (!this._objBranch.Exists(this.txtBranchNo.objNo.Text.Trim()))
            {
                Alert("机构不存在，请输入！", this.Page);
                this.txtBranchNo.objNo.Focus();
                return;
            }
        }

        // A linked salesman must be chosen and must exist in the operator's branch.
        if (this.ckSaleman.Checked)
        {
            if (this.ucSaleman.objNo.Text.Trim() == "")
            {
                Alert("请选择需要关联的营销员！", this.Page);
                this.ucSaleman.objNo.Focus();
                return;
            }
            if (!rmSalemanBll.Exists(this.txtBranchNo.objNo.Text.Trim(), this.ucSaleman.objNo.Text.Trim()))
            {
                Alert(string.Format("机构{0}不存在营业员{1},请重新选择营销员！", this.txtBranchNo.objNo.Text.Trim(), this.ucSaleman.objNo.Text.Trim()), this.Page); this.ucSaleman.objNo.Focus();
                return;
            }
        }

        if (this.ckTch.Checked)
        {
            if (this.ucTch.objNo.Text.Trim() == "")
            {
                Alert("请选择需要关联的技师！", this.Page);
                this.ucTch.objNo.Focus();
                return;
            }
            if (!this.bdTechnicianBll.Exists(this.ucTch.objNo.Text.Trim()))
            {
                Alert(string.Format("不存在技师{0},请重新选择技师！", this.ucTch.objNo.Text.Trim()), this.Page); this.ucTch.objNo.Focus();
                return;
            }

            // A technician may be linked to only one operator. If FindOperIdByTechNo returns
            // another operator's ID the save stops, while a match with this operator's own ID is
            // allowed so re-saving does not fail.
            string operId = bdTechnicianBll.FindOperIdByTechNo(this.ucTch.objNo.Text.Trim()).Trim();//判断要绑定的技师是否已经被其他操作员绑定
            if (!string.IsNullOrWhiteSpace(operId))
            {
                if (!operId.Equals(this.txtOperatorID.Text.Trim()))
                {
                    Alert(string.Format("技师【{0}】已被用户【{1}】绑定,请先解绑后再绑定！", this.ucTch.objNo.Text.Trim(), operId), this.Page);
                    this.ucTch.objNo.Focus();
                    return;
                }
            }

        }

        // A filled copy source is checked to exist only while the copy-source picker is editable
        // (new operators). After an insert, its column settings are copied to the new operator.
        if (this.srcOperId.ctlEnabled && !(this.srcOperId.objNo.Text.Trim() == ""))
        {
            //检测被复制项是否存在
            DataTable dt = _objOperatorBll.SelectOperatorById(this.srcOperId.objNo.Text.Trim());
            if (dt == null || dt.Rows.Count <= 0)
            {
                Alert(string.Format("被复制的操作员{0}不存在，请确认！", this.srcOperId.objNo.Text.Trim()), this.Page);
                this.srcOperId.Focus();
                return;
            }
        }

        bool bl = false;
        string dataGrantNoType = "0";
        // decSt is the plain password the saved row is expected to hold. It starts as the
        // decrypted password stored by setOrderMessage, or empty for a new operator, and is
        // replaced below when a new password is typed.
        if (this.ViewState["oldPwd"] == null)
        {
            this.ViewState["oldPwd"] = "";
        }

        string decSt = this.ViewState["oldPwd"].ToString();
        // GetDataFromUI returns encrypted passwords, so the 50-character limit applies to the
        // encrypted form. The same call also reformats txtDiscount and txtSaveDiscount, and its
        // Decimal.Parse throws on text that is not a number.
        t_sys_operator operatorInfo = GetDataFromUI();
        if ((operatorInfo.oper_pw ?? "").Length > 50 || (operatorInfo.confirm_pw ?? "").Length > 50)
        {
            Alert("用户密码或二级密码过长，请修正", this.Page);
            return;
        }
        if (this.OPSTATE.Text.Equals("ADD"))//增加操作员
        {
            // For a new operator the typed text is the plain password. An empty box later means
            // the password defaults to the operator ID.
            decSt = this.txtOperatorPwd.Text.Trim();
            if (_objOperatorBll.SelectOperatorById(this.txtOperatorID.Text.Trim()).Rows.Count > 0)
            {
                Alert("不允许添加重复的用户!", this.Page);
                return;
            }

            // When app login is ticked and LimitAppCount is set, the value is Base64-decoded as
            // ASCII and must split on '_' into exactly two parts. The first part must equal
            // GlobalContext.Gvar.LockKey; the second is a positive app user limit. The save is
            // refused when the limit is not above CheckAppCount's count: limit 5 with 5 counted
            // fails, limit 5 with 4 counted passes. Any other shape stops with an alert.
            string lscSt = PubClass.GetSystemValue("LimitAppCount", "");
            if (chkapplogin.Checked && !string.IsNullOrEmpty(lscSt))
            {
                string dslc = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(lscSt));
                if (!string.IsNullOrEmpty(dslc))
                {
                    string[] dslcs = dslc.Split('_');
                    if (dslcs != null && dslcs.Count() == 2)
                    {
                        string dslc1 = dslcs[0];
                        int dslc2 = SIString.TryInt(dslcs[1], 0);
                        if (GlobalContext.Gvar.LockKey.Trim() != dslc1.Trim())
                        {
                            Alert("APP登录用户数锁校验异常!", this.Page);
                            return;
                        }
                        if (dslc2 <= 0)
                        {
                            Alert("APP登录用户数校验异常!", this.Page);
                            return;
                        }
                        // A new operator passes an empty ID to CheckAppCount, whereas the Modify
                        // path passes the operator's own ID.
                        int groupcount = this._objOperatorBll.CheckAppCount("");
                        if (dslc2 <= groupcount)
                        {
                            Alert("APP登录用户数超过限制!", this.Page);
                            return;
                        }
                    }
                    else
                    {
                        Alert("APP登录用户数参数异常!", this.Page);
                        return;
                    }
                }
                else
                {
                    Alert("APP登录用户数解密异常!", this.Page);
                    return;
                }
            }

            // GetUseRole returns null, after showing its own alert, when the operator already has
            // rows for this role in ADD mode; that ends the save here.
            DataTable dt = GetUseRole(this.txtOperatorID.Text.Trim(), this.txtRole.objNo.Text.Trim());
            if (dt == null)
            {
                return;
            }
            // The insert receives the operator model, the role rows and the three grant sets, all
            // built from the current form state.
            bl = _objOperatorBll.InsertOperator(GetDataFromUI(), dt, GetDataGrant(this.txtOperatorID.Text.Trim()), GetServiceGrant(this.txtOperatorID.Text.Trim()), GetMacGrantData(this.txtOperatorID.Text.Trim()));//调用插入Market_Oper的方法
            // A filled copy source also copies its column settings to the new operator through
            // SYSColumnsBll.
            if (this.srcOperId.objNo.Text.Trim() != "")
            {
                SYSColumnsBll columnsBll = new SYSColumnsBll();
                columnsBll.CopyColumnsSet(this.srcOperId.objNo.Text.Trim(), new string[] { this.txtOperatorID.Text.Trim() });
            }

        }
        else if (this.OPSTATE.Text.Equals("Modify"))
        {
            // dataGrantNoType mirrors the drop-down index (0 for item classes, 1 for brands) and
            // is passed to UpdateOperator.
            if (this.ddlDataGrantType.SelectedIndex == 0)
            {
                dataGrantNoType = "0";
            }
            else if (this.ddlDataGrantType.SelectedIndex == 1)
            {
                dataGrantNoType = "1";
            }

            string lscS = PubClass.GetSystemValue("LimitAppCount", "");
            if (chkapplogin.Checked && !string.IsNullOrEmpty(lscS))
            {
                string dsl = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(lscS));
                if (!string.IsNullOrEmpty(dsl))
                {
                    string[] dsls = dsl.Split('_');
                    if (dsls != null && dsls.Count() == 2)
                    {
                        string dsl1 = dsls[0];
                        int dsl2 = SIString.TryInt(dsls[1], 0);
                        if (GlobalContext.Gvar.LockKey.Trim() != dsl1.Trim())
                        {
                            Alert("APP登录用户数锁校验异常!", this.Page);
                            return;
                        }
                        if (dsl2 <= 0)
                        {
                            Alert("APP登录用户数校验异常!", this.Page);
                            return;
                        }
                        int groupcount = this._objOperatorBll.CheckAppCount(txtOperatorID.Text.Trim());
                        if (dsl2 <= groupcount)
                        {
                            Alert("APP登录用户数超过限制!", this.Page);
                            return;
                        }
                    }
                    else
                    {
                        Alert("APP登录用户数参数异常!", this.Page);
                        return;
                    }
                }
                else
                {
                    Alert("APP登录用户数解密异常!", this.Page);
                    return;
                }
            }


            // When the user did not change the password, the box still holds the stored encrypted
            // value. If the text equals the stored oper_pw, it is decrypted back to plain so
            // GetDataFromUI does not encrypt it twice, and decSt keeps the old plain password.
            // Otherwise the text is a new plain password and becomes decSt.
            DataTable dttem = _objOperatorBll.SelectOperatorById(this.txtOperatorID.Text.Trim());
            if (dttem != null && dttem.Rows.Count > 0)
            {
                string a = dttem.Rows[0]["oper_pw"].ToString();
                if (this.txtOperatorPwd.Text.ToString() == a)
                {
                    this.txtOperatorPwd.Text = SIString.Decrypt(this.txtOperatorPwd.Text);
                }
                else
                {
                    decSt = this.txtOperatorPwd.Text.ToString();
                }
            }
            bl = _objOperatorBll.UpdateOperator(GetDataFromUI(), this.txtOperatorID.Text.Trim(), GetUseRole(this.txtOperatorID.Text.Trim(), this.txtRole.objNo.Text.Trim()), GetDataGrant(this.txtOperatorID.Text.Trim()), GetServiceGrant(this.txtOperatorID.Text.Trim()), GetMacGrantData(this.txtOperatorID.Text.Trim()), dataGrantNoType);
            // Re-encrypts the box after the update, so it again matches the stored oper_pw on the
            // next save.
            this.txtOperatorPwd.Text = SIString.Encrypt(this.txtOperatorPwd.Text);
            // When someone edits their own operator (other than 1001), they are told that changed
            // rights take effect only after logging in again.
            if (this.hidoperId.Text.Trim() != "1001" && this.hidoperId.Text.Trim() == GVar.OperId.Trim())
            {
                RegisterJs2("messloginout", "alert('修改用户相关权限，需重新登录系统才能启用！');", this.Page);
            }
        }
        else if (Request.QueryString["type"] == "2")//复制新增
        {
            if (this.ddlDataGrantType.SelectedIndex == 0)
            {
                dataGrantNoType = "0";
            }
            else if (this.ddlDataGrantType.SelectedIndex == 1)
            {
                dataGrantNoType = "1";
            }
            //ePos和Market端复制新增时，若密码未修改却被判断为修改过，会保存输入框中的密码，因此需要还原新增前的密码。
            DataTable dttem = _objOperatorBll.SelectOperatorById(this.txtOperatorID.Text.Trim());
            if (dttem != null && dttem.Rows.Count > 0)
            {
                string a = dttem.Rows[0]["oper_pw"].ToString().Trim();
                if (this.txtOperatorPwd.Text.ToString().Trim() == a)
                {
                    this.txtOperatorPwd.Text = SIString.Decrypt(this.txtOperatorPwd.Text.Trim());
                }
                else
                {
                    decSt = this.txtOperatorPwd.Text.ToString().Trim();
                }
            }

            bl = _objOperatorBll.UpdateOperator(GetDataFromUI(), this.txtOperatorID.Text.Trim(), GetUseRole(this.txtOperatorID.Text.Trim(), this.txtRole.objNo.Text.Trim()), GetDataGrant(this.txtOperatorID.Text.Trim()), GetServiceGrant(this.txtOperatorID.Text.Trim()), GetMacGrantData(this.txtOperatorID.Text.Trim()), dataGrantNoType);//调用插入Market_Oper的方法
            this.txtOperatorPwd.Text = SIString.Encrypt(this.txtOperatorPwd.Text.Trim());
        }


        // An empty password box means GetDataFromUI stored the encrypted operator ID as the
        // password, which is what this message reports.
        if (bl)
        {
            if (this.txtOperatorPwd.Text.ToString().Trim() == "")
            {

                Alert("保存成功！密码框为空默认密码等于编码!", this.Page);
            }
            else
            {
                RegisterJs2("", "alert('保存成功！')", this.Page);
            }
            
            // With "continue adding" ticked and enabled, the form returns to ADD with a cleared ID
            // for the next operator. Otherwise it stays on the saved operator in Modify mode, with
            // the ID and copy source locked.
            if (this.cbxAdd.Enabled && this.cbxAdd.Checked)
            {
                OPSTATE.Text = "ADD";
                txtOperatorID.Text = "";
                this.txtOperatorID.Enabled = true;
                this.ClearUI();
            }
            else
            {
                OPSTATE.Text = "Modify";
                this.txtOperatorID.Enabled = false;
                this.srcOperId.ctlEnabled = false;
            }
            // Clicks the element named by Refreshid on the opener dialog's form to refresh its
            // list. The try/catch keeps the script quiet when there is no opener or no such
            // element, and the second argument of JavaScriptStringEncode adds the surrounding
            // quotes.
            RegisterJs2("messfresh", "try{window.dialogArguments.aspnetForm[" + HttpUtility.JavaScriptStringEncode(Refreshid, true) + "].click();}catch(e){};", this.Page);
            this.HisSave.Value = "0";
        }
        else
        {
            Alert("保存失败！", this.Page);
        }

        // Runs whether or not the save succeeded. The stored password is decrypted and compared
        // with decSt, or with the operator ID when decSt is blank, to match GetDataFromUI's
        // default.
        System.Data.DataTable dtSaved = _objOperatorBll.SelectOperatorById(this.txtOperatorID.Text.Trim());

       if (dtSaved != null && dtSaved.Rows.Count > 0 )
        {
            string sql = SIString.Decrypt(dtSaved.Rows[0]["oper_pw"].ToString());

            // For example, a new operator 0012 saved with an empty box is expected to read back
            // "0012". On a match the decrypted value becomes the new ViewState "oldPwd".
            if (sql != (decSt.Trim() == "" ? this.txtOperatorID.Text.Trim() : decSt))
            {
                // On a mismatch the box gets the previous plain password. A new operator is then
                // saved again with its ID as password, an existing one is updated again, and the
                // user is asked to choose a new password.
                txtOperatorPwd.Text = this.ViewState["oldPwd"].ToString();//将界面上的密码项还原
                if (this.OPSTATE.Text.Equals("ADD"))//增加操作员
                {
                    this.txtOperatorPwd.Text = this.txtOperatorID.Text.Trim();
                    DataTable dt2 = GetUseRole(this.txtOperatorID.Text.Trim(), this.txtRole.objNo.Text.Trim());
                    if (dt2 == null)
                    {
                        return;
                    }
                    bl = _objOperatorBll.InsertOperator(GetDataFromUI(), dt2, GetDataGrant(this.txtOperatorID.Text.Trim()), GetServiceGrant(this.txtOperatorID.Text.Trim()), GetMacGrantData(this.txtOperatorID.Text.Trim()));//调用插入Market_Oper的方法
                    this.txtOperatorPwd.Text = SIString.Encrypt(this.txtOperatorPwd.Text);
                }
                else if (this.OPSTATE.Text.Equals("Modify"))
                {
                    bl = _objOperatorBll.UpdateOperator(GetDataFromUI(), this.txtOperatorID.Text.Trim(), GetUseRole(this.txtOperatorID.Text.Trim(), this.txtRole.objNo.Text.Trim()), GetDataGrant(this.txtOperatorID.Text.Trim()), GetServiceGrant(this.txtOperatorID.Text.Trim()), GetMacGrantData(this.txtOperatorID.Text.Trim()), dataGrantNoType);
                    if (this.hidoperId.Text.Trim() != "1001" && this.hidoperId.Text.Trim() == GVar.OperId.Trim())
                    {
                        RegisterJs2("messloginout", "alert('修改用户相关权限，需重新登录系统才能启用！');", this.Page);
                    }
                }
                RegisterJs2("pwdfailed", "alert('您的密码组合异常而保存不成功，请重新设置新密码！！')", this.Page);
            }
            else
                this.ViewState["oldPwd"] = sql;
        }

        // After a successful save, the cached price and data rights (keys starting GetPriceRights_
        // and GetDataRights_) are cleared so the changes apply at once. If clearing throws, the
        // user is told to clear the cache by hand.
        if (bl)
        {
            #region 清除权限缓存
            try
            {
                AdmController ac = new AdmController();
                ac.ClearCache(new List<string> { 
                        "GetPriceRights_",
                        "GetDataRights_"
                });
            }
            catch(Exception ex)
            {
                Alert(string.Format("清除缓存失败！用户信息已修改,为确保数据即时生效,请到 系统->系统安全->缓存管理 中进行手工删除系统缓存！{0}",ex.Message),this.Page );
                return;
            }
            #endregion
        }
        
                

    }

    /// <summary>
    /// 价格,数据权限打开新页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPriceGrant_Click(object sender, EventArgs e)
    {
        // The tab buttons only switch the visible client-side panel; the controls on every panel
        // are posted with the form and read on save.
        RegisterJs("TabShowDiv('divBlock2','btnPriceGrant');", this.Page);
    }
    protected void btnDataGrant_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock1','btnDataGrant');", this.Page);
    }
    protected void btnServiceGrant_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock9','btnServiceGrant');", this.Page);
    }
    protected void btnPosGrant_Click(object sender, EventArgs e)
    {
        // The POS rights panel is shown only for cashiers.
        if (this.cbCashierFlag.Checked)
        {
            RegisterJs("TabShowDiv('divBlock1','btnPosGrant');", this.Page);
        }
        else
        {
            Alert("此功能只有操作员才有此权限", this.Page);
        }

    }
    protected void btnMobileGrant_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock7','btnMobileGrant');", this.Page);
    }
    protected void btnMarketingInfo_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock8','btnMarketingInfo');", this.Page);
    }
    protected void btnMacGrant_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock5','btnMacGrant');", this.Page);
    }
    /// <summary>
    /// 切换在显示的商品权限,从数据库读取页面展示的数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlDataGrantType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Reloads the saved grants before rebinding, since dtDataGrant is not kept from the
        // previous request. Only rows whose data_type matches the new selection are ticked.
        this.dtDataGrant = _objOperatorBll.SelectDataGrantByOperId(this.hidoperId.Text.Trim());
        RegisterJs("TabShowDiv('divBlock3','btnDataGrant');", this.Page);
        GetDataGrantType();

    }
    /// <summary>
    /// 该页面按钮激活单击事件,无实际方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOperatorInfo_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 角色更改以后，改变机构及地区框里的值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnHid_Click(object sender, EventArgs e)
    {
        // Called after the role changes. Area-based roles ("2") lock the branch to "0000" and open
        // the area picker; other roles clear and lock the area, reopen the branch picker and
        // reapply any setMess preset. When the role's branch type is empty, hidbranchtype is
        // cleared.
        string branchtype = "";
        branchtype = this.GetRoleBranch(this.txtRole.objNo.Text.Trim());
        if (branchtype != "" && branchtype != null)
        {
            if (!branchtype.Contains("2"))//角色里面包含地区
            {
                this.txtBranchArea.objNo.Text = "";
                this.txtBranchArea.objTextShow.Text = "";
                this.txtBranchArea.objName.Text = "";
                this.txtBranchArea.objName.Enabled = false;
                this.txtBranchArea.objNo.Enabled = false;
                this.txtBranchArea.ctlEnabled = false;
                this.txtBranchNo.objNo.Text = "";
                this.txtBranchNo.objName.Text = "";
                this.txtBranchNo.objTextShow.Text = "";
                this.txtBranchNo.objName.Enabled = true;
                this.txtBranchNo.objNo.Enabled = true;
                this.txtBranchNo.ctlEnabled = true;
                // Reapplies the setMess preset of a new operator: kind 2 fills the branch and
                // looks up its area through hidGetArea_Click, and kind 1 fills the area.
                string referExe = (null == Request.QueryString["setMess"]) ? "" : Request.QueryString["setMess"].Trim();
                string[] setMess = referExe.Split('$');
                if (setMess.Length > 1)
                {
                    if (setMess[0].Trim() == "2")//机构
                    {
                        this.txtBranchNo.objNo.Text = setMess[1];
                        this.hidGetArea_Click(sender, e);
                    }
                    else if (setMess[0].Trim() == "1")//地区
                    {
                        this.txtBranchArea.objNo.Text = setMess[1];
                    }
                    else
                    {
                        this.txtBranchArea.objName.Text = "";
                    }

                }
                else
                {
                    this.txtBranchArea.objName.Text = "";
                }
                // The cashier flag can be chosen again, and the POS tab follows its state.
                this.cbCashierFlag.Enabled = true;
                if (this.cbCashierFlag.Checked)
                {
                    btnPosGrant.Enabled = true;
                }
                else
                {
                    btnPosGrant.Enabled = false;
                }
            }
            else
            {
                this.txtBranchArea.objName.Enabled = true;
                this.txtBranchArea.objNo.Enabled = true;
                this.txtBranchArea.ctlEnabled = true;
                this.txtBranchNo.objNo.Text="0000";
                this.txtBranchNo.objName.Text="总部";
                this.txtBranchNo.objTextShow.Text="[0000]总部";
                this.txtBranchNo.objName.Enabled = false;
                this.txtBranchNo.objNo.Enabled = false;
                this.txtBranchNo.ctlEnabled = false;
                // Area-based operators sit at branch 0000 and cannot be cashiers, so the cashier
                // flag is cleared and the POS tab disabled.
                this.cbCashierFlag.Checked = false;
                btnPosGrant.Enabled = false;
            }
        }
        else
        {
            this.hidbranchtype.Text = "";
        }

    }

    protected void hidGetArea_Click(object sender, EventArgs e)
    {
        // A role must be chosen first, because hidbranchtype, set from the role, decides which
        // branches are allowed.
        if (this.txtRole.objName.Text.Trim() == "")
        {
            Alert("请先选择角色！", this.Page);
            this.txtBranchNo.objNo.Text = "";
            this.txtBranchNo.objName.Text = "";
            this.txtBranchNo.objTextShow.Text = "";
            return;
        }

        DataTable dt = _objBranch.SelectBranchByBranchNo(this.txtBranchNo.objNo.Text.Trim());
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                // The branch is accepted when its trade_type occurs in hidbranchtype; its name and
                // area are then filled in. Otherwise branch and area are cleared with an alert.
                // For example, a role with branch type "4" sets hidbranchtype to "8", so branches
                // with trade_type "8" pass.
                if (this.hidbranchtype.Text.Trim().IndexOf(dt.Rows[0]["trade_type"].ToString().Trim()) > -1)
                {
                    this.txtBranchNo.objName.Text = dt.Rows[0]["branch_name"].ToString();
                    this.txtBranchNo.objTextShow.Text = string.Format("[{0}]{1}", txtBranchNo.objNo.Text.Trim(), dt.Rows[0]["branch_name"].ToString());
                    this.txtBranchArea.objNo.Text = dt.Rows[0]["branch_clsno"].ToString();
                    this.txtBranchArea.objName.Text = dt.Rows[0]["branch_clsname"].ToString();
                    this.txtBranchArea.objTextShow.Text =string.Format("[{0}]{1}", txtBranchArea.objNo.Text.Trim(),txtBranchArea.objName.Text.Trim()) ;
                }
                else
                {
                    Alert("请选择与所选角色机构类型相同的机构！", this.Page);
                    this.txtBranchNo.objNo.Text = "";
                    this.txtBranchNo.objName.Text = "";
                    this.txtBranchNo.objTextShow.Text = "";
                    this.txtBranchArea.objNo.Text = "";
                    this.txtBranchArea.objName.Text = "";
                    this.txtBranchArea.objTextShow.Text = "";
                }
            }
            else
            {
                // An unknown branch number clears only the area and leaves the typed number in
                // place.
                this.txtBranchArea.objNo.Text = "";
                this.txtBranchArea.objName.Text = "";
                this.txtBranchArea.objTextShow.Text = "";
            }
        }
        else
        {
            this.txtBranchArea.objNo.Text = "";
            this.txtBranchArea.objName.Text = "";
            this.txtBranchArea.objTextShow.Text = "";
        }
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock1','btnOperatorInfo');",this.Page);
        // Closes the dialog and refreshes the opener by clicking its Refreshid element. If that
        // fails, the opener reloads its own URL with a random filter parameter appended.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> window.close();try{window.dialogArguments.aspnetForm[" + HttpUtility.JavaScriptStringEncode(Refreshid, true) + "].click();}catch(e){window.dialogArguments.location.href = window.dialogArguments.location.href  + '?filter='+Math.random();}</script>", false);
    }

    #region ckb
    /// <summary>
    /// The POS grant tab follows the cashier flag.
    /// </summary>
    protected void cbCashierFlag_CheckedChanged(object sender, EventArgs e)
    {
        if (this.cbCashierFlag.Checked)
        {
            btnPosGrant.Enabled = true;
        }
        else
        {
            btnPosGrant.Enabled = false;
        }
    }
    /// <summary>
    /// Ticking MAC approval enables the MAC tab, switches to it, and asks for computer identifiers
    /// to be assigned.
    /// </summary>
    protected void cbMacApprovalFlag_CheckedChanged(object sender, EventArgs e)
    {
        if (this.cbMacApprovalFlag.Checked)
        {
            btnMacGrant.Enabled = true;
            
            RegisterJs("TabShowDiv('divBlock5','btnMacGrant');alert('请为该用户分配计算机标识权限');", this.Page);
        }
        else
        {
            btnMacGrant.Enabled = false;
        }
    }
    #endregion

    #region GridView 打开新的页面
    /// <summary>
    /// Ticks a row when a saved grant has the same data_no and a data_type equal to the drop-down's
    /// value, so class grants and brand grants never tick each other's rows. The checkbox is taken
    /// from Controls[1] of the first cell. If the layout differs or a column is missing, the
    /// exception is shown in an alert instead of stopping the page.
    /// </summary>
    protected void gvDataGrantType_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        string dataGrantNoType = this.ddlDataGrantType.SelectedValue.Trim();
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HtmlInputCheckBox ck = (HtmlInputCheckBox)e.Row.Cells[0].Controls[1];
                for (int j = 0; j < this.dtDataGrant.Rows.Count; j++)
                {
                    if ((this.dtDataGrant.Rows[j]["data_no"].ToString().Trim().Equals(ck.Value.Trim())) && (dataGrantNoType.Equals(this.dtDataGrant.Rows[j]["data_type"].ToString().Trim())))
                    {
                        ck.Checked = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Alert("商品数据权限数据存在异常，请重新设置！\n"+ex.Message, this.Page);
        }
    }


    /// <summary>
    /// Same matching for service grants, but on data_no only.
    /// </summary>
    protected void gvServiceGrantType_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HtmlInputCheckBox ck = (HtmlInputCheckBox)e.Row.Cells[0].Controls[1];
                for (int j = 0; j < this.dtServiceGrant.Rows.Count; j++)
                {
                    if ((this.dtServiceGrant.Rows[j]["data_no"].ToString().Trim().Equals(ck.Value.Trim())))
                    {
                        ck.Checked = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Alert("服务数据权限数据存在异常，请重新设置！\n" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// MAC rows are ticked when a saved mac_addr equals the checkbox value.
    /// </summary>
    protected void gvMacGrant_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HtmlInputCheckBox ck = (HtmlInputCheckBox)e.Row.Cells[0].Controls[1];
                for (int j = 0; j < this.dtMacGrant.Rows.Count; j++)
                {
                    if ((this.dtMacGrant.Rows[j]["mac_addr"].ToString().Trim().Equals(ck.Value.Trim())))
                    {
                        ck.Checked = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Alert("MAC权限数据存在异常，请重新设置！\n" + ex.Message, this.Page);
        }
    }
    #endregion
    #endregion

    #region 自定义方法

    /// <summary>
    /// 打开复制新增页面时设置页面
    /// </summary>
    private void CopyAdd()
    {
        // Only the title differs from a new operator; the copied data comes from setOrderMessage.
        this.lblTitle.Text = "复制新增操作员";
    }
    /// <summary>
    /// 根据角色获取他的业务类型
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    private string GetRoleBranch(string roleId)
    {
        // Returns the role's branch value from SelectBranchByRoleId1 and, as a side effect, stores
        // the matching trade type in hidbranchtype, which hidGetArea_Click and InitSuperGrantFlag
        // read. The mapping is 1→0, 2→99, 3→3, 4→8, 5→9, 6→2 and 7→1; other values leave
        // hidbranchtype unchanged. A null table returns an empty string.
        DataTable dt = this._objRoleBll.SelectBranchByRoleId1(roleId);
        string branch = "";
        if (dt != null)
        {
            branch += dt.Rows[0]["branch"].ToString();
            switch (dt.Rows[0]["branch"].ToString())
            {
                case "1":
                    this.hidbranchtype.Text = "0";
                    break;
                case "2":
                    this.hidbranchtype.Text = "99";
                    break;
                case "3":
                    this.hidbranchtype.Text = "3";
                    break;
                case "4":
                    this.hidbranchtype.Text = "8";
                    break;
                case "5":
                    this.hidbranchtype.Text = "9";
                    break;
                case "6":
                    this.hidbranchtype.Text = "2";
                    break;
                case "7":
                    this.hidbranchtype.Text = "1";
                    break;
            }
            return branch;
        }
        return "";
    }
    
    /// <summary>
    /// 页面加载时初始化页面方法
    /// </summary>
    private void InitPage()
    {
        // No OperatorId means a new operator and type=2 means a copy; both are saved by insert.
        // Anything else edits the existing operator.
        if (string.IsNullOrEmpty(Request.QueryString["OperatorId"]))//新增
        {
            this.OPSTATE.Text = "ADD";
            return;
        }
        if (Request.QueryString["type"] == "2")//复制所有新增
        {
            this.OPSTATE.Text = "ADD";
            return;
        }
        this.OPSTATE.Text = "Modify";
    }


    /// <summary>
    /// 获取商品数据权限并且绑定数据
    /// </summary>
    private void GetDataGrantType()
    {

        // The drop-down index picks the source table: 0 for item classes, 1 for brands.
        // GetDataGrant later saves the same index as data_type.
        DataTable dt = null;
        if (this.ddlDataGrantType.SelectedIndex == 0)//读取一级商品
        {
            dt = _objItemClsBll.SelectOneItemCls();
        }
        else if (ddlDataGrantType.SelectedIndex == 1)//读取二级数据
        {
            dt = _objItemBrand.SelectOneItemBrand();//读取厂家
        }
        // 编码 and 名称 show the class's or the brand's number and name (its first two columns), which GetDataGrant reads back.
        ((BoundField)gvDataGrantType.Columns[1]).DataField = dt.Columns[0].ColumnName;
        ((BoundField)gvDataGrantType.Columns[2]).DataField = dt.Columns[1].ColumnName;
        gvDataGrantType.DataSource = dt;
        gvDataGrantType.DataBind();
    }
    /// <summary>
    /// 获取服务数据权限并绑定
    /// </summary>
    private void GetServiceGrant()
    {
        DataTable dt;
        // Binds the service list. Which rows are ticked comes from dtServiceGrant in
        // gvServiceGrantType_OnRowDataBound.
        dt = dt = this._objBaseCodeBll.GetBaseServiceGrant();
        gvServiceGrantType.DataSource = dt;
        gvServiceGrantType.DataBind();
    }
    /// <summary>
    /// 获取MAC权限并绑定
    /// </summary>
    private void GetMacGrant()
    {
        var macBll = new SYSMacBll();
        // Only approved MACs are listed; the ticked ones become the operator's MAC grants in
        // GetMacGrantData.
        gvMacGrant.DataSource = macBll.GetApprovedMacs();
        gvMacGrant.DataBind();
    }
    /// <summary>
    /// 获取用户信息保存到MODLE
    /// </summary>
    /// <returns></returns>
    private t_sys_operator GetDataFromUI()
    {
        // Builds the operator model from the form. It is called more than once per save, and each
        // call encrypts the current password box and rewrites txtDiscount and txtSaveDiscount as
        // formatted rates.
        t_sys_operator oper = new t_sys_operator();

        oper.oper_id = this.txtOperatorID.Text.Trim();
        oper.oper_name = this.txtOperatorName.Text.Trim();
        oper.oper_status = this.ddlOperStatus.SelectedValue.ToString();
        // An empty password box stores the encrypted operator ID, so operator 0012 gets password
        // 0012.
        if (this.txtOperatorPwd.Text.ToString().Trim() == "" || this.txtOperatorPwd.Text.ToString().Trim() == null)
        {
            oper.oper_pw = SIString.Encrypt(this.txtOperatorID.Text.Trim());
        }
        else
        {
            oper.oper_pw = SIString.Encrypt(this.txtOperatorPwd.Text.Trim());
        }
        // confirm_pw is left unset when the confirmation box is empty.
        if (!string.IsNullOrEmpty(this.txtConfirmPwd.Text))
        {
            oper.confirm_pw = SIString.Encrypt(this.txtConfirmPwd.Text.Trim());
        }
        // A blank discount saves 1; blank cashier single and whole-order discounts save 0.
        if (this.txtDiscount.Text.Trim() != "")
        {
            oper.discount_rate = Decimal.Parse(this.txtDiscount.Text.Trim());
        }
        else
        {
            oper.discount_rate = 1;
        }
         if (this.txtDiscount.Text.Trim() != "")
         {
             this.txtDiscount.Text = PubClass.FormatRate(Decimal.Parse(this.txtDiscount.Text.Trim()));
         }
            
        if (this.txtCashierDctOne.Text.Trim() != "")
        {
            oper.cashier_dct_one = Convert.ToDecimal(this.txtCashierDctOne.Text);
        }
        else
        {
            oper.cashier_dct_one = 0;
        }
        if (this.txtCashierDctAll.Text.Trim() != "")
        {
            oper.cashier_dct_all = Convert.ToDecimal(this.txtCashierDctAll.Text);
        }
        else
        {
            oper.cashier_dct_all = 0;
        }
        if (this.txtBranchNo.objNo.Text != "")
        {
            oper.branch_no = this.txtBranchNo.objNo.Text;
        }

        // The technician and salesman numbers are kept only while their switches are on; otherwise
        // they are saved blank.
        oper.technician_flag = this.ckTch.Checked?"1":"0";
        oper.technician_no = this.ckTch.Checked ? this.ucTch.objNo.Text.Trim() : "";

        oper.sale_flag = this.ckSaleman.Checked ? "1" : "0";
        oper.sale_id = this.ckSaleman.Checked ? this.ucSaleman.objNo.Text.Trim() : "";
        // Decision_Flag is set only when ticked; otherwise the model's default is kept.
        if (this.ckbDecFlag.Checked)
        {
            oper.Decision_Flag = "1";
        }
        if (!string.IsNullOrEmpty(this.txtOperatorMobile.Text))
        {
            oper.Mobile = this.txtOperatorMobile.Text.Trim();
        }
        oper.last_time = DateTime.Now;
        oper.cashier_flag = this.cbCashierFlag.Checked ? "1" : "0";
        oper.buyer_flag = this.cbBuyerFlag.Checked ? "1" : "0";
        oper.salesman_flag = this.cbSalesmanFlag.Checked ? "1" : "0";
        oper.approval_mac_flag = this.cbMacApprovalFlag.Checked ? true : false;
        oper.stock_flag = this.cbStockFlag.Checked ? "1" : "0";
        oper.other_stock_flag = this.cbOtherStockFlag.Checked ? "1" : "0";
        oper.get_licesence_flag = this.cbLicesen.Checked ? "1" : "0";
        oper.audit_flag = this.chkAudit.Checked ? "1" : "0";

        // cashier_grant holds one '0'/'1' character per cashier right box, with cbN writing
        // position N-1 (cb1 → index 0, cb65 → index 64). Non-cashiers keep the all-zero string.
        string cashier_grant = "00000000000000000000000000000000000000000000000000000000000000000";
        if (this.cbCashierFlag.Checked)
        {
            char[] chrOne = cashier_grant.ToCharArray();
            chrOne[0] = this.cb1.Checked ? '1' : '0';
            chrOne[1] = this.cb2.Checked ? '1' : '0';
            chrOne[2] = this.cb3.Checked ? '1' : '0';
            chrOne[3] = this.cb4.Checked ? '1' : '0';
            chrOne[4] = this.cb5.Checked ? '1' : '0';
            chrOne[5] = this.cb6.Checked ? '1' : '0';
            chrOne[6] = this.cb7.Checked ? '1' : '0';
            chrOne[7] = this.cb8.Checked ? '1' : '0';
            chrOne[8] = this.cb9.Checked ? '1' : '0';
            chrOne[9] = this.cb10.Checked ? '1' : '0';
            chrOne[10] = this.cb11.Checked ? '1' : '0';
            chrOne[11] = this.cb12.Checked ? '1' : '0';
            chrOne[12] = this.cb13.Checked ? '1' : '0';
            chrOne[13] = this.cb14.Checked ? '1' : '0';
            chrOne[14] = this.cb15.Checked ? '1' : '0';
            chrOne[15] = this.cb16.Checked ? '1' : '0';
            chrOne[16] = this.cb17.Checked ? '1' : '0';
            chrOne[17] = this.cb18.Checked ? '1' : '0';
            chrOne[18] = this.cb19.Checked ? '1' : '0';
            chrOne[19] = this.cb20.Checked ? '1' : '0';
            chrOne[20] = this.cb21.Checked ? '1' : '0';
            chrOne[21] = this.cb22.Checked ? '1' : '0';
            chrOne[22] = this.cb23.Checked ? '1' : '0';
            chrOne[23] = this.cb24.Checked ? '1' : '0';
            chrOne[24] = this.cb25.Checked ? '1' : '0';
            chrOne[25] = this.cb26.Checked ? '1' : '0';
            chrOne[26] = this.cb27.Checked ? '1' : '0';
            chrOne[27] = this.cb28.Checked ? '1' : '0';
            chrOne[28] = this.cb29.Checked ? '1' : '0';
            chrOne[29] = this.cb30.Checked ? '1' : '0';
            chrOne[30] = this.cb31.Checked ? '1' : '0';
            chrOne[31] = this.cb32.Checked ? '1' : '0';
            chrOne[32] = this.cb33.Checked ? '1' : '0';
            chrOne[33] = this.cb34.Checked ? '1' : '0';
            chrOne[34] = this.cb35.Checked ? '1' : '0';
            chrOne[35] = this.cb36.Checked ? '1' : '0';
            chrOne[36] = this.cb37.Checked ? '1' : '0';
            chrOne[37] = this.cb38.Checked ? '1' : '0';
            chrOne[38] = this.cb39.Checked ? '1' : '0';
            chrOne[39] = this.cb40.Checked ? '1' : '0';
            chrOne[40] = this.cb41.Checked ? '1' : '0';
            chrOne[41] = this.cb42.Checked ? '1' : '0';
            chrOne[42] = this.cb43.Checked ? '1' : '0';
            chrOne[43] = this.cb44.Checked ? '1' : '0';
            chrOne[44] = this.cb45.Checked ? '1' : '0';
            chrOne[45] = this.cb46.Checked ? '1' : '0';
            chrOne[46] = this.cb47.Checked ? '1' : '0';
            chrOne[47] = this.cb48.Checked ? '1' : '0';
            chrOne[48] = this.cb49.Checked ? '1' : '0';
            chrOne[49] = this.cb50.Checked ? '1' : '0';
            chrOne[50] = this.cb51.Checked ? '1' : '0';
            chrOne[51] = this.cb52.Checked ? '1' : '0';
            chrOne[52] = this.cb53.Checked ? '1' : '0';
            chrOne[53] = this.cb54.Checked ? '1' : '0';
            chrOne[54] = this.cb55.Checked ? '1' : '0';
            chrOne[55] = this.cb56.Checked ? '1' : '0';
            chrOne[56] = this.cb57.Checked ? '1' : '0';
            chrOne[57] = this.cb58.Checked ? '1' : '0';
            chrOne[58] = this.cb59.Checked ? '1' : '0';
            chrOne[59] = this.cb60.Checked ? '1' : '0';

            chrOne[60] = this.cb61.Checked ? '1' : '0';
            chrOne[61] = this.cb62.Checked ? '1' : '0';
            chrOne[62] = this.cb63.Checked ? '1' : '0';
            chrOne[63] = this.cb64.Checked ? '1' : '0';
            chrOne[64] = this.cb65.Checked ? '1' : '0';
            // Rebuilds the string from the character array.
            cashier_grant = "";
            foreach (var a in chrOne)
            {
                cashier_grant += a;
            }
        }
        oper.cashier_grant = cashier_grant;
        // Operator 1001 gets an all-ones cashier_grant whatever the boxes say.
        if (this.txtOperatorID.Text.Trim() == "1001")
        {
            oper.cashier_grant = "1111111111111111111111111111111111111111111111111111111111111111";
        }

        // In price_grant, r1–r6 map to positions 0–5; for example, only r1 and r3 ticked gives
        // "101000". Operator 1001 gets all six.
        string price_grant = "000000";
        {
            char[] chrTwo = price_grant.ToCharArray();
            chrTwo[0] = this.r1.Checked ? '1' : '0';
            chrTwo[1] = this.r2.Checked ? '1' : '0';
            chrTwo[2] = this.r3.Checked ? '1' : '0';
            chrTwo[3] = this.r4.Checked ? '1' : '0';
            chrTwo[4] = this.r5.Checked ? '1' : '0';
            chrTwo[5] = this.r6.Checked ? '1' : '0';
            price_grant = "";
            foreach (var a in chrTwo)
            {
                price_grant += a;
            }

            oper.price_grant = price_grant;
            if (this.txtOperatorID.Text.Trim() == "1001")
            {
                oper.cashier_grant = "1111111111111111111111111111111111111111111111111111111111111111";
                oper.price_grant = "111111";
            }

            // data_grant is stored inverted: ticking chkUseDataGrant saves "0", and
            // setOrderMessage reads "1" back as unticked. service_grant is stored directly.
            oper.data_grant = this.chkUseDataGrant.Checked ? "0" : "1";
            oper.service_grant = this.chkUseServiceGrant.Checked ? "1" : "0";
            // output_rate and oper_type are the same fixed values for every operator saved here.
            oper.output_rate = 1;

            oper.oper_type = "用户";
            oper.area_no = this.txtBranchArea.objNo.Text.Trim();

            oper.Home_data_flag = this.ckbHomeDr.Checked ? "1" : "0";

            oper.Member_salesperson = this.ckbAlterMemberSalesperson.Checked ? "1" : "0";

            //权限设置锁定标志
            oper.SuperGrant_flag = this.ckSuperFlag.Checked ? "1" : "0";
            //微信登录 1开启 0关闭
            oper.WxLongin_flag = this.chkwxlogin.Checked ? "1" : "0";

            // The copy source is stored so setOrderMessage can show it again later.
            oper.Columnset_oper = this.srcOperId.objNo.Text.Trim();
            #region 移动终端
            // In mobile_grant, the eight mobile report boxes fill positions 0–7 in order, from
            // cbsale to cbsalezoushi. Operator 1001 gets all ones.
            string mobile_grant = "00000000";
            {
                char[] chrThree = mobile_grant.ToCharArray();
                chrThree[0] = this.cbsale.Checked ? '1' : '0';
                chrThree[1] = this.cbsumguest.Checked ? '1' : '0';
                chrThree[2] = this.cbavgguest.Checked ? '1' : '0';
                chrThree[3] = this.cbvipguest.Checked ? '1' : '0';
                chrThree[4] = this.cbgross.Checked ? '1' : '0';
                chrThree[5] = this.cbguossamount.Checked ? '1' : '0';
                chrThree[6] = this.cbguossma.Checked ? '1' : '0';
                chrThree[7] = this.cbsalezoushi.Checked ? '1' : '0';
                mobile_grant = "";
                foreach (var a in chrThree)
                {
                    mobile_grant += a;
                }
                oper.mobile_grant = mobile_grant;
                if (this.txtOperatorID.Text.Trim() == "1001")
                {
                    oper.mobile_grant = "11111111";
                }

                if (!string.IsNullOrEmpty(this.txtOpenId.Text))
                {
                    oper.OpenId = this.txtOpenId.Text.Trim();
                }

                //整单折扣率
                if (this.txtSaveDiscount.Text.Trim() != "")
                {
                    // A blank whole-order discount saves 0.00 here, while setOrderMessage shows a
                    // blank stored value as 1.
                    oper.save_discount = Decimal.Parse(this.txtSaveDiscount.Text.Trim());
                }
                else
                {
                    oper.save_discount = 0.00M;
                }
                if (this.txtSaveDiscount.Text.Trim() != "")
                {
                    this.txtSaveDiscount.Text = PubClass.FormatRate(Decimal.Parse(this.txtSaveDiscount.Text.Trim()));
                }

                oper.AppLongin_flag = this.chkapplogin.Checked ? "1" : "0";

                #endregion
                return oper;
            }
        }
    }
    

    /// <summary>
    /// 将数据表转换为model，用于保存对数据权限的修改
    /// </summary>
    /// <returns></returns>
    private List<t_sys_oper_data_grant> GetDataGrant(string operId)
    {
        // Returns one row per listed class or brand, ticked or not, with data_grant "1" or "0", so
        // unticked rows are saved too. Rows whose name cell renders as "&nbsp;" (an empty bound
        // field) are skipped.
        List<t_sys_oper_data_grant> list = new List<t_sys_oper_data_grant>();
        for (int i = 0; i < this.gvDataGrantType.Rows.Count; i++)
        {
            if (!(this.gvDataGrantType.Rows[i].Cells[2].Text == "&nbsp;"))
            {
                string dataSupNo = this.gvDataGrantType.Rows[i].Cells[1].Text.ToString();
                t_sys_oper_data_grant model = new t_sys_oper_data_grant();
                model.oper_id = operId;
                model.data_no = dataSupNo;
                model.other = "";
                if (this.ddlDataGrantType.SelectedIndex == 0)
                {
                    model.data_type = "0";
                }
                else if (this.ddlDataGrantType.SelectedIndex == 1)
                {
                    model.data_type = "1";
                }
                if (((HtmlInputCheckBox)this.gvDataGrantType.Rows[i].FindControl("chkDataGrant")).Checked == true)
                {
                    model.data_grant = "1";
                }
                else
                {
                    model.data_grant = "0";
                }
                list.Add(model);

            }
        }

        return list;
    }
    /// <summary>
    /// 将服务权限信息转换成Model对象，用于保存对服务权限的修改
    /// </summary>
    /// <returns></returns>
    private List<t_sys_oper_service_grant> GetServiceGrant(string operId)
    {
        // Unlike data grants, only ticked services are returned, and nothing at all when
        // chkUseServiceGrant is off.
        List<t_sys_oper_service_grant> lst = new List<t_sys_oper_service_grant>();
        if (chkUseServiceGrant.Checked)
        {
            for (int i = 0; i < this.gvServiceGrantType.Rows.Count; i++)
            {
                if (!(this.gvServiceGrantType.Rows[i].Cells[2].Text == "&nbsp;"))
                {
                    string dataSupNo = this.gvServiceGrantType.Rows[i].Cells[1].Text.ToString();
                    t_sys_oper_service_grant model = new t_sys_oper_service_grant();
                    model.oper_id = operId;
                    model.data_no = dataSupNo;
                    model.data_type = "0";
                    if (((HtmlInputCheckBox)this.gvServiceGrantType.Rows[i].FindControl("chkServiceGrant")).Checked == true)
                    {
                        lst.Add(model);
                    }
                }
            }
        }
        return lst;
    }
    /// <summary>
    /// MAC权限修改时数据转换
    /// </summary>
    /// <returns></returns>
    private DataTable GetMacGrantData(string operId)
    {
        // Builds an oper_id/mac_addr table from the ticked rows, reading the address from the
        // third cell; rows whose cell is empty are skipped.
        DataTable dt = new DataTable();
        dt.Columns.Add("oper_id");
        dt.Columns.Add("mac_addr");
        for (int i = 0; i < this.gvMacGrant.Rows.Count; i++)
        {
            if ((((HtmlInputCheckBox)this.gvMacGrant.Rows[i].FindControl("chkMacGrant")).Checked == true) && !(this.gvMacGrant.Rows[i].Cells[2].Text == "&nbsp;"))
            {
                DataRow dr = dt.NewRow();
                dr["oper_id"] = operId;
                dr["mac_addr"] = this.gvMacGrant.Rows[i].Cells[2].Text.ToString();
                dt.Rows.Add(dr);
            }
        }
        return dt;

    }
    /// <summary>
    /// 将绑定的角色转换成DataTable
    /// </summary>
    /// <returns></returns>
    /// 
  
    public DataTable GetUseRole(string operId, string RoleId)
    {
        // Builds the role rows for insert or update. In ADD mode, an operator that already has
        // rows for this role is refused with null. Otherwise a table with SelectOperatorRole's
        // schema gets one row per comma-separated role ID, skipping empty parts, so "R1,,R2" gives
        // two rows.
        DataTable dtRole = null;
        dtRole = this._objOperatorBll.SelectOperatorRole(operId, RoleId);
        if (dtRole.Rows.Count > 0 && this.OPSTATE.Text.Equals("ADD"))
        {
            Alert("请选择其他角色", this.Page);
            return null;
        }
        DataTable dt1 = dtRole.Clone();
        string[] Role = System.Text.RegularExpressions.Regex.Split(RoleId, ",");
        string role = "";
        DataRow row;
        foreach (string item in Role)
        {
            row = dt1.NewRow();
            if (item.ToString() == "")
            {
                continue;
            }
            role = item.ToString();
            row["oper_id"] = operId;
            row["role_id"] = role;
            dt1.Rows.Add(row);
        }

        return dt1;
    }

    /// <summary>
    /// 根据传入的值设置页面的方法
    /// </summary>
    /// <param name="strOperatorId">操作员ID</param>
    private void setOrderMessage(string strOperatorId)
    {
        // Fills the form from the stored row. The password box receives oper_pw encrypted as
        // stored, while ViewState["oldPwd"] gets its decrypted form; btnSave_Click relies on this
        // to tell an unchanged password from a new one. An ID with no row leaves the form
        // untouched.
        DataTable dt = this._objOperatorBll.SelectOperatorById(strOperatorId);
        if (dt.Rows.Count > 0)
        {
            object discount_rate = null;
            this.txtOperatorID.Text = dt.Rows[0]["oper_id"].ToString().Trim();
            this.txtOperatorName.Text = dt.Rows[0]["oper_name"].ToString().Trim();
            this.txtOperatorPwd.Text = dt.Rows[0]["oper_pw"].ToString();
            this.ViewState["oldPwd"] = SIString.Decrypt(dt.Rows[0]["oper_pw"].ToString());
            this.txtConfirmPwd.Text = SIString.Decrypt(dt.Rows[0]["confirm_pw"].ToString().Trim());
            this.txtLastTime.Text = dt.Rows[0]["last_time"].ToString().Trim();
            this.ddlOperStatus.SelectedValue = dt.Rows[0]["oper_status"].ToString().Trim();
            discount_rate = dt.Rows[0]["discount_rate"];
            if (dt.Rows[0]["decision_flag"].ToString().Trim() == "1")
            {
                this.ckbDecFlag.Checked = true;
            }
            // The literal text "NULL" is treated as no mobile number.
            this.txtOperatorMobile.Text = dt.Rows[0]["mobile"].ToString() != "NULL" ? dt.Rows[0]["mobile"].ToString().Trim() : "";
            // A blank stored discount is shown as 1.
            if (discount_rate.Equals(null))
            {
                discount_rate = "1";
            }
            else if (discount_rate.ToString().Trim() == "")
            {
                discount_rate = "1";
            }
            this.txtDiscount.Text = PubClass.FormatRate(Convert.ToDecimal(discount_rate).ToString("N2"));
            this.txtCashierDctOne.Text = PubClass.FormatNum(Convert.ToDecimal(dt.Rows[0]["cashier_dct_one"].ToString()));
            this.txtCashierDctAll.Text = PubClass.FormatNum(Convert.ToDecimal(dt.Rows[0]["cashier_dct_all"].ToString()));

            string stockFlag = SIString.TryStr(dt.Rows[0]["stock_flag"].ToString().Trim());
            if (stockFlag.Equals("0"))
            {
                this.cbStockFlag.Checked = false;
            }
            else
            {
                this.cbStockFlag.Checked = true;
            }

            string otherStockFlag = SIString.TryStr(dt.Rows[0]["other_stock_flag"].ToString().Trim());
            if (otherStockFlag.Equals("0"))
            {
                this.cbOtherStockFlag.Checked = false;
            }
            else
            {
                this.cbOtherStockFlag.Checked = true;
            }
            string getLicesenceFlag = SIString.TryStr(dt.Rows[0]["get_licesence_flag"].ToString().Trim());
            if (getLicesenceFlag.Equals("1"))
            {
                this.cbLicesen.Checked = true;
            }
            else
            {
                this.cbLicesen.Checked = false;
            }


            string wxlongin = SIString.TryStr(dt.Rows[0]["wxlongin_flag"].ToString().Trim());
            if (wxlongin.Equals("1"))
            {
                this.chkwxlogin.Checked = true;
            }
            else
            {
                this.chkwxlogin.Checked = false;
            }

            if (dt.Columns.Contains("columnset_oper"))
            {
                this.srcOperId.objNo.Text = dt.Rows[0]["columnset_oper"].ToString() != "NULL" ? dt.Rows[0]["columnset_oper"].ToString().Trim() : "";
            }

            #region 设置营销员和技师
            string sale_flag = SIString.TryStr(dt.Rows[0]["sale_flag"].ToString().Trim());
            this.ckSaleman.Checked = sale_flag == "1";
            string sale_id = SIString.TryStr(dt.Rows[0]["sale_id"].ToString().Trim());
            this.ucSaleman.objNo.Text = sale_id;
            this.ucSaleman.ctlEnabled = this.ckSaleman.Checked;

            string technician_flag = SIString.TryStr(dt.Rows[0]["technician_flag"].ToString().Trim());
            this.ckTch.Checked = technician_flag == "1";
            string technician_no = SIString.TryStr(dt.Rows[0]["technician_no"].ToString().Trim());
            this.ucTch.objNo.Text = technician_no;
            this.ucTch.ctlEnabled = this.ckTch.Checked;
            #endregion

            // The role picker is filled only when exactly one role row exists. The area and branch
            // pickers are filled from their own lookups either way.
            DataTable dtrole = _objOperatorBll.SelectOperRolesByOperId(strOperatorId);//获取角色绑定的ID和名称

            int rno = dtrole.Rows.Count;
            if (rno == 1)
            {
                this.txtRole.objNo.Text = dtrole.Rows[0][0].ToString();
                this.txtRole.objName.Text = dtrole.Rows[0][1].ToString();

                string branchtype = "";
                branchtype = this.GetRoleBranch(this.txtRole.objNo.Text.Trim());
                if (branchtype != "" && branchtype != null)
                {
                    if (branchtype.Contains("2"))//角色里面包含地区
                    {
                        this.btnPosGrant.Enabled = false;
                    }
                }
            }
            
            DataTable dtArea = _objOperatorBll.SelectOperAreaByOperId(strOperatorId);//获取地区绑定的相关信息
            if (dtArea.Rows.Count > 0)
            {
                this.txtBranchArea.objNo.Text = dtArea.Rows[0][0].ToString();
                this.txtBranchArea.objName.Text = dtArea.Rows[0][1].ToString();
            }

            DataTable dtBranch = _objOperatorBll.SelectBranchByOperId(strOperatorId);//获取机构绑定的相关信息
            if (dtBranch.Rows.Count > 0)
            {
                this.txtBranchNo.objNo.Text = dtBranch.Rows[0][0].ToString();
                this.txtBranchNo.objName.Text = dtBranch.Rows[0][1].ToString();
            }

            // Area-based roles open the area picker and lock the branch; other roles do the
            // reverse.
            string roleBranchType = GetRoleBranch(this.txtRole.objNo.Text.Trim());
            if (roleBranchType != "" && roleBranchType != null)
            {
                if (!roleBranchType.Contains("2"))//角色里面包含地区
                {
                    this.txtBranchArea.objName.Enabled = false;
                    this.txtBranchArea.objNo.Enabled = false;
                    this.txtBranchArea.ctlEnabled = false;
                    this.txtBranchNo.objName.Enabled = true;
                    this.txtBranchNo.objNo.Enabled = true;
                    this.txtBranchNo.ctlEnabled = true;
                }
                else
                {
                    this.txtBranchArea.objName.Enabled = true;
                    this.txtBranchArea.objNo.Enabled = true;
                    this.txtBranchArea.ctlEnabled = true;
                    this.txtBranchNo.objName.Enabled = false;
                    this.txtBranchNo.objNo.Enabled = false;
                    this.txtBranchNo.ctlEnabled = false;
                }
            }
                        
            string cashier_flag = dt.Rows[0]["cashier_flag"].ToString().Trim();


            string tradeVersion = PubClass.GetSystemValue("TradeVersions");

            // The buyer and salesman flags default to ticked when the stored value is empty.
            this.cbBuyerFlag.Checked = (dt.Rows[0]["buyer_flag"] ?? "").ToString() == "" || (dt.Rows[0]["buyer_flag"] ?? "").ToString() == "1";
            this.cbSalesmanFlag.Checked = (dt.Rows[0]["salesman_flag"] ?? "").ToString() == "" || (dt.Rows[0]["salesman_flag"] ?? "").ToString() == "1";

            // Cashier rights are read only for cashiers: position N-1 of cashier_grant ticks cbN.
            // Positions 0–25 and 32–34 are read without a length check, so a shorter string throws
            // and the empty catch leaves later boxes in their current state. Other positions fall
            // back to a default when missing: ticked for cb41–cb46 (outside version "A"), cb51,
            // cb52, cb54–cb56 and cb58–cb65.
            if (cashier_flag.Equals("1"))
            {
                this.cbCashierFlag.Checked = true;
                btnPosGrant.Enabled = true;

                try
                {
                    string strCustGrant = dt.Rows[0]["cashier_grant"].ToString().Trim();
                    char[] custgrant = strCustGrant.ToCharArray();
                    this.cb1.Checked = custgrant[0].Equals('1');
                    this.cb2.Checked = custgrant[1].Equals('1');
                    this.cb3.Checked = custgrant[2].Equals('1');
                    this.cb4.Checked = custgrant[3].Equals('1');
                    this.cb5.Checked = custgrant[4].Equals('1');
                    this.cb6.Checked = custgrant[5].Equals('1');
                    this.cb7.Checked = custgrant[6].Equals('1');
                    this.cb8.Checked = custgrant[7].Equals('1');
                    this.cb9.Checked = custgrant[8].Equals('1');
                    this.cb10.Checked = custgrant[9].Equals('1');
                    this.cb11.Checked = custgrant[10].Equals('1');
                    this.cb12.Checked = custgrant[11].Equals('1');
                    this.cb13.Checked = custgrant[12].Equals('1');
                    this.cb14.Checked = custgrant[13].Equals('1');
                    this.cb15.Checked = custgrant[14].Equals('1');
                    this.cb16.Checked = custgrant[15].Equals('1');
                    this.cb17.Checked = custgrant[16].Equals('1');
                    this.cb18.Checked = custgrant[17].Equals('1');
                    this.cb19.Checked = custgrant[18].Equals('1');
                    this.cb20.Checked = custgrant[19].Equals('1');
                    this.cb21.Checked = custgrant[20].Equals('1');
                    this.cb22.Checked = custgrant[21].Equals('1');
                    this.cb23.Checked = custgrant[22].Equals('1');
                    this.cb24.Checked = custgrant[23].Equals('1');
                    this.cb25.Checked = custgrant[24].Equals('1');
                    // Version "A" disables cb26 as well as the boxes handled below.
                    if (tradeVersion == "A")
                    {
                        this.cb26.Checked = false;
                        this.cb26.Disabled = true;
                    }
                    else
                    {
                        this.cb26.Checked = custgrant[25].Equals('1');
                    }                   
                    this.cb27.Checked = custgrant.Length > 26 ? custgrant[26].Equals('1') : false;
                    this.cb28.Checked = custgrant.Length > 27 ? custgrant[27].Equals('1') : false;
                    this.cb29.Checked = custgrant.Length > 28 ? custgrant[28].Equals('1') : false;
                    this.cb30.Checked = custgrant.Length > 29 ? custgrant[29].Equals('1') : false;
                    this.cb31.Checked = custgrant.Length > 30 ? custgrant[30].Equals('1') : false;
                    this.cb32.Checked = custgrant.Length > 31 ? custgrant[31].Equals('1') : false;
                    this.cb33.Checked = custgrant[32].Equals('1');
                    this.cb34.Checked = custgrant[33].Equals('1');
                    this.cb35.Checked = custgrant[34].Equals('1');
                    this.cb36.Checked = custgrant.Length > 35 ? custgrant[35].Equals('1') : false;
                    this.cb37.Checked = custgrant.Length > 36 ? custgrant[36].Equals('1') : false;
                    this.cb38.Checked = custgrant.Length > 37 ? custgrant[37].Equals('1') : false;

                    // cb39 is read here but cleared again outside version "A", which also disables
                    // cb47. Version "A" disables cb40–cb46 and cb48 instead and reads cb47 from
                    // position 46.
                    this.cb39.Checked = custgrant.Length > 38 ? custgrant[38].Equals('1') : false;
                    if (tradeVersion != "A")
                    {
                        this.cb39.Disabled = true;
                        this.cb39.Checked = false;
                        
                        this.cb40.Checked = custgrant.Length > 39 ? custgrant[39].Equals('1') : false;
                        this.cb41.Checked = custgrant.Length > 40 ? custgrant[40].Equals('1') : true;
                        this.cb42.Checked = custgrant.Length > 41 ? custgrant[41].Equals('1') : true;
                        this.cb43.Checked = custgrant.Length > 42 ? custgrant[42].Equals('1') : true;
                        this.cb44.Checked = custgrant.Length > 43 ? custgrant[43].Equals('1') : true;
                        this.cb45.Checked = custgrant.Length > 44 ? custgrant[44].Equals('1') : true;
                        this.cb46.Checked = custgrant.Length > 45 ? custgrant[45].Equals('1') : true;
                        this.cb47.Disabled = true;
                        this.cb47.Checked = false;
                        this.cb48.Checked = custgrant.Length > 47 ? custgrant[47].Equals('1') : false;
                        this.cb49.Checked = custgrant.Length > 48 ? custgrant[48].Equals('1') : false;
                        this.cb50.Checked = custgrant.Length > 49 ? custgrant[49].Equals('1') : false;

                    }
                    else
                    {
                        this.cb40.Disabled = true;
                        this.cb40.Checked = false;
                        this.cb41.Disabled = true;
                        this.cb41.Checked = false;
                        this.cb42.Disabled = true;
                        this.cb42.Checked = false;
                        this.cb43.Disabled = true;
                        this.cb43.Checked = false;
                        this.cb44.Disabled = true;
                        this.cb44.Checked = false;

                        this.cb45.Disabled = true;
                        this.cb45.Checked = false;
                        this.cb46.Disabled = true;
                        this.cb46.Checked = false;
                        
                        this.cb47.Checked = custgrant.Length > 46 ? custgrant[46].Equals('1') : false;
                        this.cb48.Disabled = true;
                        this.cb48.Checked = false;
                        this.cb49.Checked = custgrant.Length > 48 ? custgrant[48].Equals('1') : false;
                        this.cb50.Checked = custgrant.Length > 49 ? custgrant[49].Equals('1') : false;

                    }




                    this.cb51.Checked = custgrant.Length > 50 ? custgrant[50].Equals('1') : true;
                    this.cb52.Checked = custgrant.Length > 51 ? custgrant[51].Equals('1') : true;
                    this.cb53.Checked = custgrant.Length > 52 ? custgrant[52].Equals('1') : false;
                    this.cb54.Checked = custgrant.Length > 53 ? custgrant[53].Equals('1') : true;
                    this.cb55.Checked = custgrant.Length > 54 ? custgrant[54].Equals('1') : true;
                    this.cb56.Checked = custgrant.Length > 55 ? custgrant[55].Equals('1') : true;
                    this.cb57.Checked = custgrant.Length > 56 ? custgrant[56].Equals('1') : false;
                    this.cb58.Checked = custgrant.Length > 57 ? custgrant[57].Equals('1') : true;
                    this.cb59.Checked = custgrant.Length > 58 ? custgrant[58].Equals('1') : true;
                    this.cb60.Checked = custgrant.Length > 59 ? custgrant[59].Equals('1') : true;

                    this.cb61.Checked = custgrant.Length > 60 ? custgrant[60].Equals('1') : true;
                    this.cb62.Checked = custgrant.Length > 61 ? custgrant[61].Equals('1') : true;
                    this.cb63.Checked = custgrant.Length > 62 ? custgrant[62].Equals('1') : true;
                    this.cb64.Checked = custgrant.Length > 63 ? custgrant[63].Equals('1') : true;
                    this.cb65.Checked = custgrant.Length > 64 ? custgrant[64].Equals('1') : true;
                }
                catch
                {
                }
            }
            // Price rights r1–r6 come from the first six characters; a shorter string stops
            // filling at the first missing one.
            string price_grant = dt.Rows[0]["price_grant"].ToString().Trim();
            if (price_grant != "" || price_grant != null)
            {
                char[] pricegrant = price_grant.ToCharArray();
                try
                {
                    this.r1.Checked = pricegrant[0].Equals('1');
                    this.r2.Checked = pricegrant[1].Equals('1');
                    this.r3.Checked = pricegrant[2].Equals('1');
                    this.r4.Checked = pricegrant[3].Equals('1');
                    this.r5.Checked = pricegrant[4].Equals('1');
                    this.r6.Checked = pricegrant[5].Equals('1');
                }
                catch
                {

                }

            }

            string approval_mac_flag = dt.Rows[0]["approval_mac_flag"].ToString().Trim();//设置MAC判断开关
            // The stored flag is compared with "True", the text form of a boolean value.
            if (approval_mac_flag.Equals("True"))
            {
                this.cbMacApprovalFlag.Checked = true;
                this.cbMacApprovalFlag.Enabled = true;
                btnMacGrant.Enabled = true;
            }


            //审核打印标志
            string audit_flag = dt.Rows[0]["audit_flag"].ToString().Trim();
            this.chkAudit.Checked = audit_flag.Equals("1");


            // home_data_flag falls back to "1" (ticked) and member_salesperson to "0" (unticked).
            string Home_data_flag = SIString.TryStr(dt.Rows[0]["home_data_flag"], "1");
            this.ckbHomeDr.Checked = Home_data_flag != "0";

            string Member_salesperson = SIString.TryStr(dt.Rows[0]["member_salesperson"], "0");
            this.ckbAlterMemberSalesperson.Checked = Member_salesperson != "0";

            // This is the inverse of GetDataFromUI: a stored data_grant of "1" leaves
            // chkUseDataGrant unticked.
            this.chkUseDataGrant.Checked = !(SIString.TryStr(dt.Rows[0]["data_grant"], "0").Equals("1"));

            this.chkUseServiceGrant.Checked = SIString.TryStr(dt.Rows[0]["service_grant"], "0").Equals("1");

            // "Continue adding" is not offered while editing an existing operator.
            this.cbxAdd.Enabled = false;

            // When super grants are enabled system-wide, the stored lock is applied and its
            // handler called directly, so the grant tabs match it.
            if (PubClass.GetSystemValue("super_grant_flag", "0") == "1")
            {
                this.ckSuperFlag.Checked = SIString.TryStr(dt.Rows[0]["super_grant_flag"], "0").Equals("1");
                this.ckSuperFlag_CheckedChanged(ckSuperFlag, null);
            }

            //移动终端的权限权限
            string mobile_grant = dt.Rows[0]["mobile_grant"].ToString().Trim();
            // mobile_grant characters 0–7 tick the eight mobile boxes in GetDataFromUI's order.
            if (!string.IsNullOrWhiteSpace(mobile_grant))
            {
                char[] mobilegrant = mobile_grant.ToCharArray();
                try
                {
                    this.cbsale.Checked = mobilegrant[0].Equals('1');
                    this.cbsumguest.Checked = mobilegrant[1].Equals('1');
                    this.cbavgguest.Checked = mobilegrant[2].Equals('1');
                    this.cbvipguest.Checked = mobilegrant[3].Equals('1');
                    this.cbgross.Checked = mobilegrant[4].Equals('1');
                    this.cbguossamount.Checked = mobilegrant[5].Equals('1');
                    this.cbguossma.Checked = mobilegrant[6].Equals('1');
                    this.cbsalezoushi.Checked = mobilegrant[7].Equals('1');
                }
                catch
                {

                }
            }
            /***************微信绑定关系*******************/
            this.txtOpenId.Text = dt.Rows[0]["openid"].ToString() != "NULL" ? dt.Rows[0]["openid"].ToString().Trim() : "";

            //整单折扣率
            discount_rate = dt.Rows[0]["save_discount"];
            // A blank whole-order discount is shown as 1.
            if (discount_rate == null)
            {
                discount_rate = "1";
            }
            else if (discount_rate.ToString().Trim() == "")
            {
                discount_rate = "1";
            }
            this.txtSaveDiscount.Text = PubClass.FormatRate(Convert.ToDecimal(discount_rate).ToString("N2"));

            chkapplogin.Checked = SIString.TryStr(dt.Rows[0]["applongin_flag"], "0").Equals("1");

            // Final step: the POS tab stays off for non-cashiers, whatever the earlier steps set.
            if (!this.cbCashierFlag.Checked)
            {
                btnPosGrant.Enabled = false;
            }
        }
    }
    /// <summary>
    /// 根据操作员获取他所拥有的权限类型，用于设置页面商品权限是一级还是二级
    /// </summary>
    /// <param name="OperId"></param>
    /// <returns></returns>
    public void GetDataGrantType(string OperId)
    {
        //首先查询指定操作员他的数据类型，根据数据类型设置下拉选项
        string dataGrantType = this._objOperatorBll.SelectDataGrantTypeByOperId(OperId);

        // Selects the operator's stored data grant type in the drop-down, so the later bind lists
        // classes or brands to match.
        ddlDataGrantType.SelectedValue = dataGrantType;


    }
    #endregion


    #region 特殊方法

    /// <summary>
    /// Resets the entry fields after a save with continue adding; the caller has already cleared
    /// the operator ID. Role, branch, area, flags and grant boxes are left as they were.
    /// </summary>
    public void ClearUI()
    {
        this.txtOperatorName.Text = "";
        this.txtOperatorPwd.Text = "";
        this.txtConfirmPwd.Text = "";
        this.txtLastTime.Text = "";
        this.txtDiscount.Text = "";
        this.txtSaveDiscount.Text = "";
        this.txtCashierDctAll.Text = "";
        this.txtCashierDctOne.Text = "";
        this.cbMacApprovalFlag.Checked = false;
        this.btnPosGrant.Enabled = this.cbCashierFlag.Checked;
        this.ddlOperStatus.SelectedValue = "正常";
        // Blanks the browser's password field, which the password-mode box does not do by itself.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "pass", "<script>document.getElementById('" + txtOperatorPwd.ClientID + "').value='" + txtOperatorPwd.Text + "';</script>", false);
        // Calls the client SetCheckedStatus, passing {keepStatusType:1} when the cashier flag is
        // on.
        string sc = this.cbCashierFlag.Checked ? "{keepStatusType:1}" : string.Empty;
        RegisterJs2("SetCheckBoxCheckedStatus", "SetCheckedStatus("+sc+");",this.Page);
        
    }
    #endregion




    /// <summary>
    /// 营销员开关改变事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ckSaleman_CheckedChanged(object sender, EventArgs e)
    {
        // The salesman picker is usable only while its switch is on. Switching off clears it, so
        // GetDataFromUI saves an empty sale_id, and the marketing tab is shown again after the
        // postback.
        this.ucSaleman.ctlEnabled = this.ckSaleman.Checked;
        if (!this.ckSaleman.Checked)
        {
            this.ucSaleman.objNo.Text = "";
            this.ucSaleman.objName.Text = "";
            this.ucSaleman.objTextShow.Text = "";
        }
        RegisterJs("TabShowDiv('divBlock8','btnMarketingInfo');", this.Page);
    }

    /// <summary>
    /// 修改技师开关
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ckTch_CheckedChanged(object sender, EventArgs e)
    {
        // The technician picker follows its switch the same way, and switching off clears it so
        // technician_no is saved empty.
        this.ucTch.ctlEnabled = this.ckTch.Checked;
        if (!this.ckTch.Checked)
        {
            this.ucTch.objNo.Text = "";
            this.ucTch.objName.Text = "";
            this.ucTch.objTextShow.Text = "";
        }
    }
}
