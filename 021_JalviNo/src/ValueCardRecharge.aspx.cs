/*
 * Runs a page where a store operator looks up a stored-value member card, checks that the login
 * branch may serve it, and records a recharge with optional gifts. btnQ_Click loads the card into
 * read-only fields. recharge_amt_TextChanged or btnSelectType_Click fill gift fields from a
 * recharge plan and keep that plan in Session["tempSaveSet"]. btnAdd_Click validates, then either
 * commits at once or opens a payment dialog whose return runs hidPayBack_Click. UpdateResidualAmt
 * does the write, sends extra gifts and builds the comma list in hidPrintModel that
 * btnPosCardPrint_Click prints.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.WEBSERVICE.BLL;
using EVMETOR.ISHOP4.MODEL.Vip;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Domain.Admin.Contract;

public partial class ProCode_VIP_ValueCardRecharge : BasePage
{
    /// <summary>
    /// Used only in Page_Load. It decides whether btnCrtVip is hidden and, if not, which argument
    /// its client click passes to ShowWxdQrCode.
    /// </summary>
    private IOperGrantService _operGrant = new JalviNo.CalteNo.Domain.Admin.Implement.OperGrantService();

    /// <summary>
    /// Main business object. Card lookup, balance Decrypt/Encrypt, gift stock checks and the final
    /// UpdateResidualAmt or UpdateResidualAmtNew call all go through this instance. _rmVipInfoBll
    /// is a second instance of the same type; it is used only for AddScore and SaveGiftGoodsVip
    /// after a successful save.
    /// </summary>
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    /// <summary>
    /// Used only for GetVipBranchGroupMes, which supplies the group_id compared in the group
    /// visibility mode.
    /// </summary>
    RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    RMVipInfoBll _rmVipInfoBll = new RMVipInfoBll();
    /// <summary>
    /// Branch lookups. SelectBranchSome supplies the branch_clsno, branch_no and branch_header
    /// values for the visibility rules. ExistBranchArear serves the area rule for branch 0000, and
    /// GetBranchSavChainSetting serves SelectSpecSavDiv.
    /// </summary>
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    /// <summary>
    /// Recharge plan source. It supplies plan counts and details, plan-bound special gift rows,
    /// PLUS plan data and stored-count service names, and writes the AddJiCiSheet record after a
    /// recharge.
    /// </summary>
    RMVipSaveSetBll _saveBll = new RMVipSaveSetBll();
    /// <summary>
    /// Supplies the pay type list bound to ddlPayType. The selected pay_way value is what
    /// btnAdd_Click switches on to choose between an immediate commit and a payment dialog.
    /// </summary>
    BDPaymentInfoBll _bib = new BDPaymentInfoBll();
    /// <summary>
    /// Turns the gift item codes of a plan into the [item_no]item_name text shown in txtSendItems.
    /// </summary>
    BDItemInfoBll _itemBll = new BDItemInfoBll();
    /// <summary>
    /// Filled from the TradeVersions setting on first load only. As a plain field it holds its
    /// default again on every postback.
    /// </summary>
    private string tradeVersion = "";
    /// <summary>
    /// Win32 INI reader. btnPosCardPrint_Click uses it to read print_fontsize from the pos section
    /// of the ini file mapped from the site root. At most size characters are copied into retVal,
    /// and def is returned when the key is missing.
    /// </summary>
    [DllImport("kernel32")]
    private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
    /// <summary>
    /// Reads the vip_manage_by_area flag that Page_Load stores in ViewState on first load, so later
    /// postbacks need no settings read. Returns "0" when the flag was never stored. It is only
    /// forwarded to GetVipInfo; the visibility branches read the same setting again through
    /// CommonBLL.
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            if (this.ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }
            return this.ViewState["vip_manage_by_area"].ToString();
        }
    }
    /// <summary>
    /// True when the sav_chain_flag setting was "1" at first load. It turns on three
    /// chained-storage rules: the issuing-branch block in btnAdd_Click, the forced special recharge
    /// in SelectSpecSavDiv, and adding the login branch to S scope rows in UpdateResidualAmt.
    /// </summary>
    public bool _isSelfSav
    {
        get
        {
            if (this.ViewState["isSelfSav"] == null)
            {
                return false;
            }
            return (bool)this.ViewState["isSelfSav"];
        }
    }

    /// <summary>
    /// Registers the page type for AjaxPro on every request, so client calls work after postbacks
    /// too. The !IsPostBack block sets the defaults that later handlers rely on: the ViewState
    /// flags, the pay type list, and both scope grids filled with empty rows. All scope editors
    /// start disabled until chkIsSpecial or chkIsSpecialSend turns them on.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_VIP_ValueCardRecharge), this.Page);
        #region 初始化
        if (!IsPostBack)
        {
            // Pressing Enter in the card box clicks btnQ on the client. Typing a card number and
            // pressing Enter therefore runs btnQ_Click.
            cardid.Attributes.Add("onkeydown", "if(event.keyCode == 13){document.getElementById('" + btnQ.ClientID + "').click();}");
            this.ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            ddlPayType.DataSource = _bib.GetPayCode(false);
            ddlPayType.DataTextField = "pay_name";
            ddlPayType.DataValueField = "pay_way";
            ddlPayType.DataBind();
            // Defaults to RMB, which btnAdd_Click commits immediately without a payment dialog.
            if (ddlPayType != null && ddlPayType.Items.Count > 0)
            {
                ddlPayType.SelectedValue = "RMB";
            }
            tradeVersion = PubClass.GetSystemValue("TradeVersions", "");
            // Stored as a bool because _isSelfSav casts the ViewState value straight back to bool.
            // Storing another type under this key would make that cast throw.
            this.ViewState["isSelfSav"] = PubClass.GetSystemValue("sav_chain_flag", "0") == "1";
            #region 专项储值

            // The salesman picker starts read-only and shifted left. Later code reads only its
            // hidden number (objNo), and uses 9999 when that is empty.
            txtSaleman.objTextShow.Style.Value = "width:109px";
            txtSaleman.objTextShow.Enabled = false;
            txtSaleman.objbtnNO.Style.Value = "position:relative;left:-40px";
            this.ddlSaleItems.Enabled = false;

            // Only the class picker starts visible. ddlSaleItems_SelectedIndexChanged swaps which
            // of the five pickers shows once the option is enabled.
            txtClass.ctlEnabled = false;
            txtBrand.ctlEnabled = false;
            txtItem.ctlEnabled = false;
            txtJici.ctlEnabled = false;
            txtClass.Visible = true;
            txtBrand.Visible = false;
            txtItem.Visible = false;
            txtJici.Visible = false;
            txtBranch.Visible = false;
            this.txtPayRate.Enabled = false;
            btnAddSpec.Enabled = false;
            btnDelSpec.Enabled = false;
            btnSelectSpec.Enabled = false;
            gvSpec.Enabled = false;
            chkLimitDate.Enabled = false;
            txtLimitBeginDate.Enabled = false;
            txtLimitEndDate.Enabled = false;

            this.chkLimitDateSend.Enabled = false;
            this.txtLimitBeginDateSend.Enabled = false;
            this.txtLimitEndDateSend.Enabled = false;
            this.ddlSaleItemsSend.Enabled = false;

            txtClassSend.ctlEnabled = false;
            txtBrandSend.ctlEnabled = false;
            txtItemSend.ctlEnabled = false;
            txtJiciSend.ctlEnabled = false;
            txtClassSend.Visible = true;
            txtBrandSend.Visible = false;
            txtItemSend.Visible = false;
            txtJiciSend.Visible = false;
            txtBranchSend.Visible = false;
            this.txtPayRateSend.Enabled = false;
            btnAddSpecSend.Enabled = false;
            btnDelSpecSend.Enabled = false;
            btnSelectSpecSend.Enabled = false;
            gvSpecSend.Enabled = false;

            // Both grids get an empty ten-row source now, because GetEmptySpecRow and the row
            // counting in btnAddSpec_Click look for blank rows in DtSource.
            this.FillEmptySpecGridView(this.gvSpec);
            this.FillEmptySpecGridView(this.gvSpecSend);
            // Tab buttons call ShowIsDiv on the client with the tab number. A false return cancels
            // the postback, so switching tabs stays in the browser.
            btnPresent.Attributes.Add("onclick", "if(!ShowIsDiv(1,'btnPresent')) return false;");
            btnVipInfo.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btnVipInfo')) return false;");
            btnSpec.Attributes.Add("onclick", "if(!ShowIsDiv(3,'btnSpec')) return false;");
            btnSpecSend.Attributes.Add("onclick", "if(!ShowIsDiv(4,'btnSpecSend')) return false;");
            #endregion

            #region 显示代码设置
            // With nameOrPhone_ShowType "0", the name, phone and mobile boxes are read-only.
            // Clicking one runs showhidden_name to swap it with its _hidden twin, which
            // ShowDataToUI fills from the model's *_hidden values.
            string showType = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
            if (showType.Equals("0"))
            {
                vip_name.Enabled = true;
                vip_name.Attributes.Add("readOnly", "true");
                vip_name.Attributes.Add("onclick", "showhidden_name('vip_name_hiddenshow','vip_name_show');");
                vip_name_hidden.Attributes.Add("readOnly", "true");
                vip_name_hidden.Attributes.Add("onclick", "showhidden_name('vip_name_show','vip_name_hiddenshow');");

                vip_tel.Enabled = true;
                vip_tel.Attributes.Add("readOnly", "true");
                vip_tel.Attributes.Add("onclick", "showhidden_name('vip_tel_hiddenshow','vip_tel_show');");
                vip_tel_hidden.Attributes.Add("readOnly", "true");
                vip_tel_hidden.Attributes.Add("onclick", "showhidden_name('vip_tel_show','vip_tel_hiddenshow');");

                mobile.Enabled = true;
                mobile.Attributes.Add("readOnly", "true");
                mobile.Attributes.Add("onclick", "showhidden_name('mobile_hiddenshow','mobile_show');");
                mobile_hidden.Attributes.Add("readOnly", "true");
                mobile_hidden.Attributes.Add("onclick", "showhidden_name('mobile_show','mobile_hiddenshow');");
            }
            #endregion
            // When IsWx3 is true, the create-member button is hidden. Otherwise it stays visible
            // and passes 1 to ShowWxdQrCode if a shop id is set, else 0.
            if (_operGrant.IsWx3())
            {
                btnCrtVip.Visible = false;
            }
            else
            {
                string wxdShopId = _operGrant.GetWxdShopId();
                if (!string.IsNullOrEmpty(wxdShopId))
                {
                    btnCrtVip.OnClientClick = "return ShowWxdQrCode(1)";
                }
                else
                {
                    btnCrtVip.OnClientClick = "return ShowWxdQrCode(0)";
                }
            }
        }
        // Runs on every request, not only the first. The tab last chosen, kept in the HLastID and
        // HLastName hidden fields, is shown again after each postback. SelectSpecSavDiv sets
        // HLastID to 1 or 3 to pick the tab.
        BasePage.RegisterJs(string.Format("TabShowDiv('divBlock{0}','{1}');", HLastID.Value, HLastName.Value), Page);
        #endregion
    }

    #region 输入卡号回车
    /// <summary>
    /// Loads the card typed in cardid and fills the read-only panel. GetVipInfo gets the login
    /// context through parms and returns null when nothing matches; the selection popup then opens
    /// with the typed text. A found card must have a type name, be a stored-value card (SavingFlag
    /// "1") and pass the branch visibility rules before it is shown. In every case the amount and
    /// gift fields are cleared at the end, so a plan priced for one card never carries over to the
    /// next.
    /// </summary>
    protected void btnQ_Click(object sender, EventArgs e)
    {
        string searchType = cardid.Text.Trim();
        if (!string.IsNullOrEmpty(searchType))
        {
            #region 查询会员储值卡信息
            bool isAreaLogin = BasePage.GVar.IsAreaOper;
            string loginAreaNo = BasePage.GVar.CBranchAearNo;
            //经销商开储值卡进行权限限制
            Dictionary<string, string> parms = new Dictionary<string, string>();
            parms.Add("card_id", searchType);
            parms.Add("isAreaLogin", BasePage.GVar.IsAreaOper.ToString());
            parms.Add("vipManageByArea", VipManageByArea);
            parms.Add("isVipOnly", BasePage.GVar.IsVipOnly);
            parms.Add("currentBranchTradeType", BasePage.GVar.TradeType);
            parms.Add("loginBranchNo", BasePage.GVar.LoginBranchNo);
            parms.Add("areaNo", BasePage.GVar.CBranchAearNo);
            parms.Add("oper_id", BasePage.GVar.OperId);
            parms.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
            parms.Add("sale_id", BasePage.GVar.Sale_id);
            // The same ten keys are built again in btnAdd_Click and UpdateResidualAmt. Keep the
            // three copies in step if a key is added or renamed.
            t_rm_vip_info model = _objVipInfoBll.GetVipInfo(parms);

            if (model != null)
            {
                // A card whose type no longer resolves to a name is rejected before any other
                // check.
                if (String.IsNullOrEmpty(model.Type_Name))
                {
                    BasePage.RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", this.Page);
                    this.cardid.Focus();
                    return;
                }
                //按照系统设置来进行控制
                //增加借用门店的控制会员种类下的门店范围限制
                //isVipOnly = 0 所有会员
                //isVipOnly = 1 总部会员对下属门店可见
                //isVipOnly = 2 只可查看门店发的会员
                if (null == model.SavingFlag || model.SavingFlag != "1")
                {
                    // The type box is blanked and txtvip_type is reset to ALL, the value ClearUI
                    // also uses. Later plan lookups in recharge_amt_TextChanged then do not use
                    // this card's type.
                    BasePage.RegisterJs2("SHOW", "alert('此卡不是储值卡！')", this.Page);
                    this.card_type.Text = "";
                    this.txtvip_type.Value = "ALL";
                    this.cardid.Focus();
                    return;
                }

                // These three settings pick the visibility mode below. Area mode takes precedence
                // over group mode, and the last branch falls back on IsVipOnly. Operator id 1001
                // skips all three modes.
                bool vipgroup_flag = CommonBLL.GetSystemValue("vipgroup_flag") == "1";
                bool vipquery_flag = CommonBLL.GetSystemValue("vipquery_flag") == "1";
                bool isareavipmodel = CommonBLL.GetSystemValue("vip_manage_by_area") == "1";

                //非超级管理员的情况下判定
                if (BasePage.GVar.OperId != "1001")
                {
                    // 区域管理模式
                    if (isareavipmodel)
                    {
                        // Area mode. A card is visible when its issuing branch and the login
                        // branch share branch_clsno. Otherwise, with IsBranchLeague, the result
                        // depends on trade type. A login of any type other than 3 must be the card
                        // branch's branch_header. A type 3 login must have GVar.BranchHeader equal
                        // to the card branch or its header. Without IsBranchLeague the card is
                        // refused. Example: card branch 0102 with header 0100 and login branch
                        // 0100 of type 8 passes on the header rule even when branch_clsno differs.
                        DataTable AreasearchBranchMes = _objBranchBll.SelectBranchSome(model.branch_no);
                        DataTable ArealoginBranchMes = _objBranchBll.SelectBranchSome(BasePage.GVar.LoginBranchNo);
                        bool tf3 = false;
                        // Both lookups must return rows for a match. An empty result on either
                        // side counts as a different area and falls through to the league test.
                        if (AreasearchBranchMes != null && AreasearchBranchMes.Rows.Count != 0 && ArealoginBranchMes != null && ArealoginBranchMes.Rows.Count != 0 && AreasearchBranchMes.Rows[0]["branch_clsno"].ToString() == ArealoginBranchMes.Rows[0]["branch_clsno"].ToString())
                        {
                            tf3 = true;
                        }
                        if (!tf3)
                        {
                            if (BasePage.GVar.IsBranchLeague)
                            {
                                // 搜索出会员的发卡门店信息
                                DataTable branchMes = _objBranchBll.SelectBranchSome(model.branch_no);

                                // Rows[0] of the card branch lookup is read directly, so the
                                // card's issuing branch must exist in the branch table.
                                if (BasePage.GVar.TradeType != "3")
                                {
                                    // 登陆类型不是加盟店的情况下 根据加盟关系判定其是否具有可见性
                                    if (branchMes.Rows[0]["branch_header"].ToString() != BasePage.GVar.LoginBranchNo)
                                    {
                                        // 不具有可见性
                                        BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        this.cardid.Focus();
                                        return;
                                    }
                                }
                                else
                                {
                                    // 登陆类型是加盟店的情况下
                                    if (BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_no"].ToString() && BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_header"].ToString())
                                    {
                                        // 不具有可见性
                                        BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        this.cardid.Focus();
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属区域！')", this.Page);
                                this.cardid.Focus();
                                return;
                            }
                        }
                    }
                    // 群组管理模式,且当前登录门店必须是非0000门店
                    else if (vipquery_flag && vipgroup_flag != false && BasePage.GVar.LoginBranchNo != "0000")
                    {

                        //首先搜索出会员的发卡门店所属的群组信息
                        DataTable searchBranchMes = _objVipTypeBll.GetVipBranchGroupMes(model.branch_no);

                        //再搜索出该登陆门店的信息
                        DataTable loginBranchMes = _objVipTypeBll.GetVipBranchGroupMes(BasePage.GVar.LoginBranchNo);

                        // Group mode. It applies only when vipquery_flag and vipgroup_flag are
                        // both on and the login branch is not 0000. The card is visible when both
                        // branches report the same group_id. Otherwise the same league rule as in
                        // area mode decides, and without IsBranchLeague the card is refused.
                        bool tf = false;

                        //判定两个群组是否是同一个群组
                        if (searchBranchMes != null && searchBranchMes.Rows.Count != 0 && loginBranchMes != null && loginBranchMes.Rows.Count != 0 && searchBranchMes.Rows[0]["group_id"].ToString() == loginBranchMes.Rows[0]["group_id"].ToString())
                        {
                            tf = true;
                        }

                        if (!tf)
                        {
                            // 如果两个门店及其所属的群组不相同 则需要判定该两个门店是否在同一个加盟总部的范围内

                            if (BasePage.GVar.IsBranchLeague)
                            {
                                // 搜索出会员的发卡门店信息
                                DataTable branchMes = _objBranchBll.SelectBranchSome(model.branch_no);

                                if (BasePage.GVar.TradeType != "3")
                                {
                                    // 登陆类型不是加盟店的情况下 根据加盟关系判定其是否具有可见性

                                    if (branchMes.Rows[0]["branch_header"].ToString() != BasePage.GVar.LoginBranchNo)
                                    {
                                        // 不具有可见性
                                        BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        this.cardid.Focus();
                                        return;
                                    }
                                }
                                else
                                {
                                    // 登陆类型是加盟店的情况下

                                    if (BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_no"].ToString() && BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_header"].ToString())
                                    {
                                        // 不具有可见性
                                        BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        this.cardid.Focus();
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属群组范围！')", this.Page);
                                this.cardid.Focus();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Neither mode. With IsVipOnly "0" and IsBranchLeague, a login of type
                        // other than 3 passes when it is the card's branch or that branch's
                        // header; a type 3 login passes on the BranchHeader rule. With IsVipOnly
                        // "0" and no league, the card passes unchecked. Any other IsVipOnly value
                        // requires the card branch to equal the login branch exactly.
                        if (BasePage.GVar.IsVipOnly == "0")
                        {
                            // 不是区域管理模式也不是群组管理模式 且当前门店可以使用加盟范围的卡的情况下
                            if (BasePage.GVar.IsBranchLeague)
                            {
                                // 搜索出该会员的发卡门店信息
                                DataTable branchMes = _objBranchBll.SelectBranchSome(model.branch_no);
                                if (BasePage.GVar.TradeType != "3")
                                {
                                    // 如果当前门店和会员的发卡门店都不同，则需判断发卡门店是否是当前门店的别的下级门店
                                    if (branchMes.Rows[0]["branch_no"].ToString() != BasePage.GVar.LoginBranchNo && branchMes.Rows[0]["branch_header"].ToString() != BasePage.GVar.LoginBranchNo)
                                    {
                                        BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        this.cardid.Focus();
                                        return;
                                    }
                                }
                                else
                                {
                                    if (BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_no"].ToString() && BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_header"].ToString())
                                    {
                                        BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        this.cardid.Focus();
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (model.branch_no != BasePage.GVar.LoginBranchNo)
                            {
                                // 不是区域管理模式也不是群组管理模式，当前门店也不可以使用加盟范围的卡的情况下，判定会员的发卡门店是否与当前登录门店相同
                                BasePage.RegisterJs2("SHOW", "alert('所选会员不属于当前登录门店！')", this.Page);
                                this.cardid.Focus();
                                return;
                            }
                        }
                    }
                }

                // SelectSpecSavDiv runs before the panel is filled. From the chain setting and the
                // card's branch, it decides whether the special recharge tab is forced on and
                // locked.
                SelectSpecSavDiv(model);
                this.ShowDataToUI(model);
                // The issuing branch is kept in a hidden field for the chained-storage check in
                // btnAdd_Click, which runs before that handler fetches the card again.
                hidVipMakeBranch.Text = model.branch_no;

                // txtAccFlag is "1" only for cards whose type earns points and whose
                // vip_start_date to vip_end_date window contains now, with both bounds exclusive.
                // The plan handlers force the gift points to 0.00 when the flag is "0".
                if (model.AccingFlag.Trim() == "1")
                {
                    if (model.vip_start_date < DateTime.Now && model.vip_end_date > DateTime.Now)
                        txtAccFlag.Value = "1";
                    else
                        txtAccFlag.Value = "0";
                }
                else
                {
                    txtAccFlag.Value = "0";
                }

                model = null;
                this.recharge_amt.Focus();
            }
            else
            {
                // No match. The member selection page opens with the typed text as txtQuery and
                // the client ids of btnQ, cardid and btnZero. The panel is then cleared so nothing
                // from a previous card remains.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", "<script>PopWindow('../../CommonPage/VipSelect.aspx?HidButtonID=" + btnQ.ClientID + "&txtShow=" + cardid.ClientID + "&txtNO=" + cardid.ClientID + "&txtName=&txtQuery=" + searchType + "&zero=" + btnZero.ClientID + "','dialogHeight=452px;dialogWidth=581px;title=会员选择;center=yes; scroll=no; resizable=no; status=no','')</script>", false);
                this.cardid.Focus();
                ClearUI();
            }
            #endregion
        }
        else
        {
            this.cardid.Focus();
            BasePage.RegisterJs2("SHOW2", "alert('请输入会员ID！')", this.Page);
        }
        // Runs for a found card, a missing card and empty input alike. Amounts, plan text, coupon,
        // bag and special gift fields are emptied, so an amount must be entered again for the card
        // just loaded.
        this.recharge_amt.Text = "";
        this.pay_amt.Text = "";
        txtSendAmt.Text = "";
        txtYhMemo.Text = "";
        txtSendAcc.Value = "";
        txtSendCnt.Value = "";
        txtSendCert.Value = "";
        txtSendCertAmt.Value = "";
        txtSendCertQty.Value = "";
        txtSendCertCnt.Value = "";
        this.txtSendCertBag.Value = string.Empty;
        this.txtSendCertBagQty.Value = string.Empty;
        this.txtSendCertBagCnt.Value = string.Empty;
        this.txtSendAmtSpec.Text = string.Empty;
        this.txtSendCntSpec.Value = string.Empty;
        this.txtYhMemo.Text = "";
    }

    #endregion

    #region 显示数据
    //显示来自后台的数据到界面
    private void ShowDataToUI(t_rm_vip_info model)
    {
        // Fills the read-only panel from a vip record. It is called after lookup and again after a
        // recharge with the updated model. Masked and full name, phone and mobile values are both
        // written, so showhidden_name can swap them on the client.
        this.card_id.Text = model.card_id;
        this.card_no.Text = model.card_no;
        this.vip_name.Text = model.vip_name;

        this.card_type.Text = model.Type_Name;
        this.txtvip_type.Value = model.card_type;

        this.vip_tel.Text = model.vip_tel;
        this.mobile.Text = model.mobile;
        this.vip_name_hidden.Text = model.vip_name_hidden;
        this.vip_tel_hidden.Text = model.vip_tel_hidden;
        this.mobile_hidden.Text = model.mobile_hidden;

        // card_status is a numeric string cast to the CardStatus enum, and values matching no
        // listed member show 无效. Convert.ToInt16 reads a null string as 0, and non-numeric text
        // throws.
        switch ((CardStatus)(Convert.ToInt16(model.card_status)))
        {
            case CardStatus.正常:
                this.card_status.Text = "正常";
                break;
            case CardStatus.挂失:
                this.card_status.Text = "挂失";
                break;
            case CardStatus.作废:
                this.card_status.Text = "作废";
                break;
            case CardStatus.黑名单:
                this.card_status.Text = "黑名单";
                break;
            default:
                this.card_status.Text = "无效";
                break;
        }
        this.use_num.Text = PubClass.FormatNum(model.use_num.ToString());
        // residual_amt is stored as encrypted text; Decrypt returns the decimal balance that
        // FormatAmount shows. now_acc_num may be null, and then shows as a formatted zero.
        this.residual_amt.Text = PubClass.FormatAmount(_objVipInfoBll.Decrypt(model.residual_amt));
        this.now_acc_num.Text = model.now_acc_num == null ? PubClass.FormatAmount("0") : PubClass.FormatAmount(model.now_acc_num.ToString());
    }

    /// <summary>
    /// Empties the panel and the main gift fields after a failed lookup, and resets txtvip_type to
    /// ALL. It leaves the coupon and bag fields alone; btnQ_Click clears those itself after calling
    /// it.
    /// </summary>
    private void ClearUI()
    {
        this.card_id.Text = "";
        this.card_no.Text = "";
        this.txtvip_type.Value = "ALL";
        this.card_type.Text = "";
        this.vip_name.Text = "";
        this.vip_tel.Text = "";
        this.mobile.Text = "";
        this.card_status.Text = "";
        this.use_num.Text = "";
        this.residual_amt.Text = "";
        this.txtSendAmt.Text = "";
        this.txtYhMemo.Text = "";
        this.txtSendAcc.Value = "";
        this.txtSendCnt.Value = "";
        this.now_acc_num.Text = "";
        this.hidVipMakeBranch.Text = "";
        this.txtSendPlus.Value = "";
        this.txtSendAmtSpec.Text = string.Empty;
        this.txtSendCntSpec.Value = string.Empty;

        vip_name_hidden.Text = "";
        vip_tel_hidden.Text = "";
        mobile_hidden.Text = "";
    }
    #endregion



    //获取所选的储值卡赠送包的编号
    private string getCertBagIdFromControl()
    {
        // Returns the bag id from txtSendCertBag, which the plan handlers write as [id]name.
        // Splitting on both brackets and dropping empty entries gives the id and the name, and the
        // id is returned only when a name part also exists. Example: "[B7]Spring" gives "B7".
        // "[B7]" alone, or an empty box, gives an empty string, which callers treat as no bag.
        string certBagId = string.Empty;
        if (!string.IsNullOrEmpty(this.txtSendCertBag.Value.Trim()))
        {
            string[] sendCertBagAry = txtSendCertBag.Value.Trim()
                .Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
            if (sendCertBagAry.Length > 1)
            {
                certBagId = sendCertBagAry[0];
            }
        }
        return certBagId;
    }

    #region 转入
    /// <summary>
    /// Validates and starts a recharge. Amount checks run first, then the branch saving grant, the
    /// special scope grids and the chained-storage rule, none of which need the card. The card is
    /// then fetched again by cardid and checked for status, use count, saving dates, visibility,
    /// limits and gift stock. RMB, CRD and unknown pay types commit at once through
    /// UpdateResidualAmt. The three dialog pay types only open a payment page, and the commit waits
    /// for hidPayBack_Click.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        decimal recharge = new decimal(0);
        decimal realAmt = new decimal(0);
        //获取现金充值负数参数
        string pos_sav_plus = CommonBLL.GetSystemValue("pos_sav_plus").Trim();
        // Both boxes must parse as decimals, and if either fails the handler stops before any
        // setting is read. After that come three checks in order: a negative amount unless
        // pos_sav_plus is "1", amounts that must match when vip_sav_amt_equal is "1", and a zero
        // amount.
        if (!decimal.TryParse(recharge_amt.Text.Trim(), out recharge) || !decimal.TryParse(pay_amt.Text.Trim(), out realAmt))
        {
            this.recharge_amt.Focus();
            BasePage.RegisterJs2("SHOW3", "alert('请输入有效的充值金额和实付金额！')", this.Page);
            return;
        }
        /***判断现金充值负数***/

        //pos_sav_plus 为是否允许充负数金额 1为允许  0为不允许
        if (recharge < 0 && pos_sav_plus != "1")
        {
            this.recharge_amt.Focus();
            BasePage.RegisterJs2("SHOW3", "alert('不允许充负数金额!\\r\\n您可以在[会员管理]->[储值业务]关闭此限制！')", this.Page);
            return;
        }

        /***是否允许充值金额与实付金额不同***/
        //vip_sav_amt_equal 为1时充值金额与实付金额必须相等
        if (CommonBLL.GetSystemValue("vip_sav_amt_equal").Equals("1") && recharge != realAmt)
        {
            this.pay_amt.Focus();
            BasePage.RegisterJs2("SHOW4", "alert('充值金额与实付金额必须相等!\\r\\n您可以在[会员管理]->[储值业务]关闭此限制！')", this.Page);
            return;
        }

        // The zero check comes after the equality check. With vip_sav_amt_equal on, recharge 0 and
        // paid 5, the operator sees the equality alert first.
        if (recharge == 0)
        {
            this.recharge_amt.Focus();
            BasePage.RegisterJs2("SHOW3", "alert('充值金额不能为0！')", this.Page);
            return;
        }
        /***添加会员储蓄卡充值金额授权限制***/
        if (CommonBLL.GetSystemValue("saving_grant_set").Equals("1"))
        {
            // Grant limits apply only when saving_grant_set is "1" and the login is trade type 8,
            // or trade type 3 with is_selfsup_grant "1". If the branch has no grant row, the
            // recharge is blocked with a message whose wording depends on the trade type.
            if (BasePage.GVar.TradeType == "8" || (BasePage.GVar.TradeType == "3" && CommonBLL.GetSystemValue("is_selfsup_grant").Equals("1")))
            {
                RMVipInfoBll rmVip = new RMVipInfoBll();
                //查询当前门店是否设置了会员储蓄卡充值金额授权
                System.Data.DataTable dsSG = rmVip.GetSavingGrant(BasePage.GVar.LoginBranchNo);
                t_sys_saving_grant info = new t_sys_saving_grant();
                //如果没有设置授权，则给出提示并返回
                if (dsSG == null || dsSG.Rows.Count == 0)
                {
                    string tradeTypeName = (BasePage.GVar.TradeType == "8") ? "加盟店" : "自营店";
                    BasePage.RegisterJs2("SHOW", string.Format("alert('{0}没有设置储值卡充值权限，请在总部[会员管理——储值业务——储值授权]进行设置！')", tradeTypeName), this.Page);
                    return;
                }
                //如果已经设置了授权，那么判定剩余授权金额是否低于设置的授权额度
                else
                {
                    if (dsSG.Rows.Count > 0)
                    {
                        // Only the first grant row counts. grant_type selects the period that
                        // GetSavAmt sums: y, s or m. Any other value leaves both period start and
                        // end at the current moment.
                        info.grant_amt = Convert.ToDecimal(dsSG.Rows[0]["grant_amt"]);
                        info.grant_type = dsSG.Rows[0]["Grant_type"].ToString().Trim();
                    }
                    DateTime nowDate = DateTime.Now;
                    DateTime startTime = nowDate;//本期开始时间
                    DateTime endTime = nowDate;//本期结束时间
                    // Worked example for month 5. Type s fails the ≤3 test and passes ≤6, so the
                    // period runs from the 1st of month 4 at 00:00:00 to the 30th of month 6 at
                    // 23:59:59. Type m starts on the 1st of month 5; AddMonths(1) gives the 1st of
                    // month 6, AddDays(-1) gives the 31st of month 5, and the added time makes it
                    // 23:59:59.
                    switch (info.grant_type)
                    {

                        case "y"://按年

                            startTime = new DateTime(nowDate.Year, 1, 1);
                            endTime = new DateTime(nowDate.Year, 12, 31).AddHours(23).AddMinutes(59).AddSeconds(59);
                            break;
                        case "s"://按季度

                            if (nowDate.Month <= 3)
                            {
                                startTime = new DateTime(nowDate.Year, 1, 1);
                                endTime = new DateTime(nowDate.Year, 3, 31).AddHours(23).AddMinutes(59).AddSeconds(59);
                            }
                            else if (nowDate.Month <= 6)
                            {
                                startTime = new DateTime(nowDate.Year, 4, 1);
                                endTime = new DateTime(nowDate.Year, 6, 30).AddHours(23).AddMinutes(59).AddSeconds(59);
                            }
                            else if (nowDate.Month <= 9)
                            {
                                startTime = new DateTime(nowDate.Year, 7, 1);
                                endTime = new DateTime(nowDate.Year, 9, 30).AddHours(23).AddMinutes(59).AddSeconds(59);
                            }
                            else if (nowDate.Month <= 12)
                            {
                                startTime = new DateTime(nowDate.Year, 10, 1);
                                endTime = new DateTime(nowDate.Year, 12, 31).AddHours(23).AddMinutes(59).AddSeconds(59);
                            }
                            break;
                        case "m"://按月
                            startTime = new DateTime(nowDate.Year, nowDate.Month, 1);
                            endTime = startTime.AddMonths(1).AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);
                            break;

                        default:

                            break;

                    }
                    DataTable dtSavAmt = rmVip.GetSavAmt(BasePage.GVar.LoginBranchNo, startTime, endTime);
                    decimal savUsedAmt = new decimal(0);//已经消费的金额
                    // An empty result leaves the amount already saved this period at zero.
                    if (dtSavAmt.Rows.Count > 0)
                    {
                        savUsedAmt = Convert.ToDecimal(dtSavAmt.Rows[0]["sav_amt"]);
                    }
                    // grant_amt_below is only a warning threshold. An empty value is read as 0,
                    // which turns the warning off.
                    string limitGrantAmt = CommonBLL.GetSystemValue("grant_amt_below");
                    if (limitGrantAmt.Length <= 0)
                    {
                        limitGrantAmt = "0";
                    }
                    // Worked example: grant 10000 with 9500 already saved this period. A 600
                    // recharge gives 10000-9500-600 = -100 and is refused; a 300 recharge passes.
                    // With grant_amt_below at 1000, the remaining 500, computed without this
                    // recharge, is below 1000. A warning alert is queued, but the recharge
                    // continues.
                    if ((info.grant_amt - savUsedAmt - recharge) < 0)
                    {
                        BasePage.RegisterJs2("SHOW", "alert('充值金额已经超过授权金额，请在总部增加余额！')", this.Page);
                        return;
                    }
                    else
                    {
                        if (Convert.ToDecimal(limitGrantAmt) != 0)//系统判定授权额度为0的时候为关闭提示功能，所以只有在授权额度不为0的时候进行判定
                        {
                            if ((info.grant_amt - savUsedAmt) < Convert.ToDecimal(limitGrantAmt))
                            {
                                BasePage.RegisterJs2("SHOW", "alert('剩余授权金额额度低于" + limitGrantAmt + "！')", this.Page);
                            }
                        }
                    }
                }
            }
        }
        //判定是否录入充值方案特价
        if (chkIsSpecial.Checked)
        {
            // A special recharge needs a chosen scope type. If the limit-date box is ticked, both
            // date boxes must be non-blank; the two dates are not compared with each other here.
            if (string.IsNullOrEmpty(this.ddlSaleItems.SelectedValue))
            {
                BasePage.RegisterJs2("SHOW3", "alert('请选择专项储值项目！')", this.Page);
                return;
            }
            if (chkLimitDate.Checked)
            {
                if (string.IsNullOrWhiteSpace(this.txtLimitBeginDate.Text))
                {
                    BasePage.RegisterJs2("SHOW3", "alert('请选择专项储值限制使用开始时间！')", this.Page);
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.txtLimitEndDate.Text))
                {
                    BasePage.RegisterJs2("SHOW3", "alert('请选择专项储值限制使用结束时间！')", this.Page);
                    return;
                }
            }
            // Rows with an empty check_item_no are padding and are skipped. Every real row must
            // have pay_rate in (0,100]: 100 passes, while 0 and 100.5 stop the recharge.
            DataTable dtSpec = this.gvSpec.DtSource;
            if (dtSpec != null && dtSpec.Rows.Count > 0)
            {
                decimal decPayRate = 0;
                #region 专项储值编码拼装
                StringBuilder sbSpecAllItemNo = new StringBuilder();
                foreach (DataRow dr in dtSpec.Rows)
                {
                    //有效记录
                    if (!string.IsNullOrEmpty(SIString.TryStr(dr["check_item_no"])))
                    {
                        sbSpecAllItemNo.AppendFormat("{0},", dr["check_item_no"]);

                        decPayRate = SIString.TryDec(dr["pay_rate"]);
                        if (decPayRate <= 0 || decPayRate > 100)
                        {
                            BasePage.RegisterJs2("SHOW3", "alert('专项付款比例只能输入0(不包含)-100的数字！')", this.Page);
                            return;
                        }
                    }
                }
                // If every row is blank, the option is on but nothing was chosen.
                if (sbSpecAllItemNo.Length == 0)
                {
                    BasePage.RegisterJs2("SHOW3", "alert('请选择储值专项！')", this.Page);
                    return;
                }
                // Length guard. Each code is joined with a trailing comma, and the distinct
                // scope-type count is added to the joined length; the total must not exceed 4000.
                // Example: class codes 01 and 02 give "01,02," of length 6, plus 1 type, for a
                // total of 7.
                int specCheckFlagLen = dtSpec.AsEnumerable().Where(x => !string.IsNullOrEmpty(x.Field<string>("check_flag"))).Select(x => x.Field<string>("check_flag")).Distinct().Count();
                if (sbSpecAllItemNo.Length + specCheckFlagLen > 4000)
                {
                    BasePage.RegisterJs2("SHOW3", "alert('储值专项编码总长度超限，请重新选择！')", this.Page);
                    return;
                }
                #endregion
            }
        }
        //判定是否录入充值方案赠送特价
        if (chkIsSpecialSend.Checked)
        {
            // Same checks as above, applied to the gift grid gvSpecSend and its own date boxes.
            if (string.IsNullOrEmpty(this.ddlSaleItemsSend.SelectedValue))
            {
                BasePage.RegisterJs2("SHOW3", "alert('请选择专项赠送储值项目！')", this.Page);
                return;
            }
            if (chkLimitDateSend.Checked)
            {
                if (string.IsNullOrWhiteSpace(this.txtLimitBeginDateSend.Text))
                {
                    BasePage.RegisterJs2("SHOW3", "alert('请选择专项赠送储值限制使用开始时间！')", this.Page);
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.txtLimitEndDateSend.Text))
                {
                    BasePage.RegisterJs2("SHOW3", "alert('请选择专项赠送储值限制使用结束时间！')", this.Page);
                    return;
                }
            }
            DataTable dtSpec = this.gvSpecSend.DtSource;
            if (dtSpec != null && dtSpec.Rows.Count > 0)
            {
                decimal decPayRate = 0;
                #region 专项储值编码拼装
                StringBuilder sbSpecAllItemNo = new StringBuilder();
                foreach (DataRow dr in dtSpec.Rows)
                {
                    //有效记录
                    if (!string.IsNullOrEmpty(SIString.TryStr(dr["check_item_no"])))
                    {
                        sbSpecAllItemNo.AppendFormat("{0},", dr["check_item_no"]);

                        decPayRate = SIString.TryDec(dr["pay_rate"]);
                        if (decPayRate <= 0 || decPayRate > 100)
                        {
                            BasePage.RegisterJs2("SHOW3", "alert('赠送专项付款比例只能输入0(不包含)-100的数字！')", this.Page);
                            return;
                        }
                    }
                }
                if (sbSpecAllItemNo.Length == 0)
                {
                    BasePage.RegisterJs2("SHOW3", "alert('请选择储值赠送专项！')", this.Page);
                    return;
                }
                int specCheckFlagLen = dtSpec.AsEnumerable().Where(x => !string.IsNullOrEmpty(x.Field<string>("check_flag"))).Select(x => x.Field<string>("check_flag")).Distinct().Count();
                if (sbSpecAllItemNo.Length + specCheckFlagLen > 4000)
                {
                    BasePage.RegisterJs2("SHOW3", "alert('储值赠送专项编码总长度超限，请重新选择！')", this.Page);
                    return;
                }
                #endregion
            }
        }

        //门店储值自连锁
        if (_isSelfSav && !string.IsNullOrEmpty(hidVipMakeBranch.Text.Trim()) && !hidVipMakeBranch.Text.Trim().Equals(BasePage.GVar.LoginBranchNo))
        {
            // With chained storage on, a card issued by another branch is refused here. The
            // issuing branch comes from hidVipMakeBranch, set at lookup, and an empty hidden field
            // skips the check.
            BasePage.RegisterJs2("SHOW3", "alert('本门店已开启储值连锁，该会员发卡门店非本门店，不允许充值！')", this.Page);
            return;
        }

        bool isAreaLogin = BasePage.GVar.IsAreaOper;
        string loginAreaNo = BasePage.GVar.CBranchAearNo;
        #region 限制经销商操作自己门店的会员（同实际情况）
        Dictionary<string, string> parms = new Dictionary<string, string>();
        parms.Add("card_id", cardid.Text.Trim());
        parms.Add("isAreaLogin", BasePage.GVar.IsAreaOper.ToString());
        parms.Add("vipManageByArea", VipManageByArea);
        parms.Add("isVipOnly", BasePage.GVar.IsVipOnly);
        parms.Add("currentBranchTradeType", BasePage.GVar.TradeType);
        parms.Add("loginBranchNo", BasePage.GVar.LoginBranchNo);
        parms.Add("areaNo", BasePage.GVar.CBranchAearNo);
        parms.Add("oper_id", BasePage.GVar.OperId);
        parms.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
        parms.Add("sale_id", BasePage.GVar.Sale_id);
        // The card is read again from the current cardid text instead of reusing the lookup, so
        // every check below sees the stored state at submit time.
        t_rm_vip_info model = _objVipInfoBll.GetVipInfo(parms);
        if (model != null)
        {
            #region 判断表单是否有效
            if (String.IsNullOrEmpty(model.Type_Name))
            {
                BasePage.RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", this.Page);
                this.cardid.Focus();
                return;
            }
            if (null == model.SavingFlag || model.SavingFlag != "1")
            {
                BasePage.RegisterJs2("SHOW", "alert('此卡不是储值卡！')", this.Page);
                this.card_type.Text = "";
                this.txtvip_type.Value = "ALL";
                this.cardid.Focus();
                return;
            }

            // Only status "0" may be recharged. A null use_num passes, while a use_num of 0 or
            // less is refused. The saving window is refused only when sav_start_date is after now
            // or sav_end_date is before now, so both bounds count as valid.
            if (model.card_status != "0")
            {
                BasePage.RegisterJs2("SHOW6", "alert('会员卡状态不正常，不允许充值！')", this.Page);
                this.cardid.Focus();
                return;
            }
            if (model.use_num <= 0 && model.use_num != null)
            {
                BasePage.RegisterJs2("SHOW6", "alert('会员卡限用次数小于或等于零，不允许充值！')", this.Page);
                this.cardid.Focus();
                return;
            }
            if (model.sav_start_date > DateTime.Now || model.sav_end_date < DateTime.Now)
            {
                BasePage.RegisterJs2("SHOW6", "alert('会员卡已过期！')", this.Page);
                this.cardid.Focus();
                return;
            }
            #endregion

            // These visibility rules repeat the ones in btnQ_Click, so a card number edited after
            // lookup is still checked. Change both copies together.
            bool vipgroup_flag = CommonBLL.GetSystemValue("vipgroup_flag") == "1";
            bool vipquery_flag = CommonBLL.GetSystemValue("vipquery_flag") == "1";
            bool isareavipmodel = CommonBLL.GetSystemValue("vip_manage_by_area") == "1";

            //非超级管理员的情况下判定
            if (BasePage.GVar.OperId != "1001")
            {
                // 区域管理模式
                if (isareavipmodel)
                {
                    DataTable AreasearchBranchMes = _objBranchBll.SelectBranchSome(model.branch_no);
                    DataTable ArealoginBranchMes = _objBranchBll.SelectBranchSome(BasePage.GVar.LoginBranchNo);
                    bool tf3 = false;
                    if (AreasearchBranchMes != null && AreasearchBranchMes.Rows.Count != 0 && ArealoginBranchMes != null && ArealoginBranchMes.Rows.Count != 0 && AreasearchBranchMes.Rows[0]["branch_clsno"].ToString() == ArealoginBranchMes.Rows[0]["branch_clsno"].ToString())
                    {
                        tf3 = true;
                    }
                    if (!tf3)
                    {
                        if (BasePage.GVar.IsBranchLeague)
                        {
                            // 搜索出会员的发卡门店信息
                            DataTable branchMes = _objBranchBll.SelectBranchSome(model.branch_no);

                            if (BasePage.GVar.TradeType != "3")
                            {
                                // 登陆类型不是加盟店的情况下 根据加盟关系判定其是否具有可见性
                                if (branchMes.Rows[0]["branch_header"].ToString() != BasePage.GVar.LoginBranchNo)
                                {
                                    // 不具有可见性
                                    BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    this.cardid.Focus();
                                    return;
                                }
                            }
                            else
                            {
                                // 登陆类型是加盟店的情况下
                                if (BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_no"].ToString() && BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_header"].ToString())
                                {
                                    // 不具有可见性
                                    BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    this.cardid.Focus();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属区域！')", this.Page);
                            this.cardid.Focus();
                            return;
                        }
                    }
                }
                // 群组管理模式,且当前登录门店必须是非0000门店
                else if (vipquery_flag && vipgroup_flag != false && BasePage.GVar.LoginBranchNo != "0000")
                {

                    //首先搜索出会员的发卡门店所属的群组信息
                    DataTable searchBranchMes = _objVipTypeBll.GetVipBranchGroupMes(model.branch_no);

                    //再搜索出该登陆门店的信息
                    DataTable loginBranchMes = _objVipTypeBll.GetVipBranchGroupMes(BasePage.GVar.LoginBranchNo);

                    bool tf = false;

                    //判定两个群组是否是同一个群组
                    if (searchBranchMes != null && searchBranchMes.Rows.Count != 0 && loginBranchMes != null && loginBranchMes.Rows.Count != 0 && searchBranchMes.Rows[0]["group_id"].ToString() == loginBranchMes.Rows[0]["group_id"].ToString())
                    {
                        tf = true;
                    }

                    if (!tf)
                    {
                        // 如果两个门店及其所属的群组不相同 则需要判定该两个门店是否在同一个加盟总部的范围内

                        if (BasePage.GVar.IsBranchLeague)
                        {
                            // 搜索出会员的发卡门店信息
                            DataTable branchMes = _objBranchBll.SelectBranchSome(model.branch_no);

                            if (BasePage.GVar.TradeType != "3")
                            {
                                // 登陆类型不是加盟店的情况下 根据加盟关系判定其是否具有可见性

                                if (branchMes.Rows[0]["branch_header"].ToString() != BasePage.GVar.LoginBranchNo)
                                {
                                    // 不具有可见性
                                    BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    this.cardid.Focus();
                                    return;
                                }
                            }
                            else
                            {
                                // 登陆类型是加盟店的情况下

                                if (BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_no"].ToString() && BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_header"].ToString())
                                {
                                    // 不具有可见性
                                    BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    this.cardid.Focus();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属群组范围！')", this.Page);
                            this.cardid.Focus();
                            return;
                        }
                    }
                }
                else
                {
                    if (BasePage.GVar.IsVipOnly == "0")
                    {
                        // 不是区域管理模式也不是群组管理模式 且当前门店可以使用加盟范围的卡的情况下
                        if (BasePage.GVar.IsBranchLeague)
                        {
                            // 搜索出该会员的发卡门店信息
                            DataTable branchMes = _objBranchBll.SelectBranchSome(model.branch_no);
                            if (BasePage.GVar.TradeType != "3")
                            {
                                // 如果当前门店和会员的发卡门店都不同，则需判断发卡门店是否是当前门店的别的下级门店
                                if (branchMes.Rows[0]["branch_no"].ToString() != BasePage.GVar.LoginBranchNo && branchMes.Rows[0]["branch_header"].ToString() != BasePage.GVar.LoginBranchNo)
                                {
                                    BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    this.cardid.Focus();
                                    return;
                                }
                            }
                            else
                            {
                                if (BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_no"].ToString() && BasePage.GVar.BranchHeader != branchMes.Rows[0]["branch_header"].ToString())
                                {
                                    BasePage.RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    this.cardid.Focus();
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (model.branch_no != BasePage.GVar.LoginBranchNo)
                        {
                            // 不是区域管理模式也不是群组管理模式，当前门店也不可以使用加盟范围的卡的情况下，判定会员的发卡门店是否与当前登录门店相同
                            BasePage.RegisterJs2("SHOW", "alert('所选会员不属于当前登录门店！')", this.Page);
                            this.cardid.Focus();
                            return;
                        }
                    }
                }
            }

            //区域登录时，当前区域不包含总部则不允许在总部充值
            if (BasePage.GVar.IsAreaOper && !_objBranchBll.ExistBranchArear(BasePage.GVar.CBranchAearNo, "0000") && BasePage.GVar.LoginBranchNo.Trim().Equals("0000"))
            {
                // Refused when an area operator is logged in at branch 0000 and ExistBranchArear
                // reports that the area does not contain 0000.
                BasePage.RegisterJs2("SHOW1", "alert('当前区域不包含总部，请选择分店登录！')", this.Page);
                return;
            }

            //预判是否超储值金额上限及单次储值金额上限
            decimal savlimit = SIString.TryDec(CommonBLL.GetSystemValue("vip_save_toplimit").Trim());
            decimal savamtlimit = SIString.TryDec(CommonBLL.GetSystemValue("vip_savamt_toplimit").Trim());
            decimal rechargelimit = new decimal(0);
            rechargelimit = Convert.ToDecimal(recharge_amt.Text.Trim());

            decimal residuallimit = _objVipInfoBll.Decrypt(model.residual_amt);
            decimal limitdecimal = new decimal(0);
            limitdecimal = residuallimit + rechargelimit;

            if (savlimit > 0 && rechargelimit > savlimit)
            {
                BasePage.Alert(string.Format("充值金额不能大于储值卡单次充值上限 {0} !", savlimit), Page);
                return;
            }
            if (savamtlimit > 0 && limitdecimal > savamtlimit)
            {
                BasePage.Alert(string.Format("充值后余额大于储值卡余额上限 {0} ，不能进行充值!", savamtlimit), Page);
                return;
            }
            //充值卡内余额预警
            //充值产品编码
            string sendProductCode = txtSendCert.Value.Trim();
            // Gift coupon stock warning. txtIgnoreCertValidate starts at "0". When
            // ResidualGiftValidate returns false, the page asks for confirmation; on OK the client
            // sets the flag to "1" and clicks btnAdd again, so the second pass skips this check.
            // The flag goes back to "0" after a successful recharge.
            if (!string.IsNullOrEmpty(sendProductCode))
            {
                string IgnoreValidate = this.txtIgnoreCertValidate.Value.Trim();
                if ("0".Equals(IgnoreValidate))
                {
                    #region 余额预警
                    string warnMsg = string.Empty;
                    Dictionary<string, string> dictResidual = new Dictionary<string, string>();
                    // Takes the four characters after the opening bracket of the [code]name text;
                    // "[AB12]Coupon" gives "AB12". The text must be at least five characters long,
                    // or Substring throws.
                    sendProductCode = sendProductCode.Substring(1, 4);//电子券编码
                    dictResidual.Add("card_id", model.card_id);
                    dictResidual.Add("sendCertCode", sendProductCode);
                    dictResidual.Add("sendCertQty", txtSendCertQty.Value.Trim());
                    dictResidual.Add("sendCertCnt", txtSendCertCnt.Value.Trim());
                    bool ignoreResidual = _objVipInfoBll.ResidualGiftValidate(dictResidual, ref warnMsg);
                    if (!ignoreResidual)
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), null,
                                 "javascript: if(confirm('" + warnMsg + " 是否继续充值？')){document.getElementById('"
                                 + this.txtIgnoreCertValidate.ClientID + "').value='1'; document.getElementById('"
                                 + this.btnAdd.ClientID + "').click();} else{}", true);

                        return;
                    }
                    #endregion
                }
            }

            //储值卡赠送包的编号
            string sendCertBagId = getCertBagIdFromControl();
            // The same confirm-and-resubmit cycle for the gift bag, driven by its own flag
            // txtIgnoreCertBagValidate and by CertBagValidate.
            if (!string.IsNullOrEmpty(sendCertBagId))
            {
                string IgnoreValidate = this.txtIgnoreCertBagValidate.Value.Trim();
                if ("0".Equals(IgnoreValidate))
                {
                    #region 余额预警
                    string warnMsg = string.Empty;
                    Dictionary<string, string> dictResidual = new Dictionary<string,string>();
                    dictResidual.Add("card_id", model.card_id);
                    dictResidual.Add("sendCertBagCode", sendCertBagId);
                    dictResidual.Add("sendCertBagQty", txtSendCertBagQty.Value.Trim());
                    dictResidual.Add("sendCertBagCnt", txtSendCertBagCnt.Value.Trim());
                    bool ignoreResidual = _objVipInfoBll.CertBagValidate(dictResidual, ref warnMsg);
                    if (!ignoreResidual)
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), null,
                                 "javascript: if(confirm('" + warnMsg + " 是否继续充值？')){document.getElementById('"
                                 + this.txtIgnoreCertBagValidate.ClientID + "').value='1'; document.getElementById('"
                                 + this.btnAdd.ClientID + "').click();} else{}", true);

                        return;
                    }
                    #endregion
                }
            }

            //获取会员支付方式
            string payBillCode = ddlPayType.SelectedValue.Trim();
            // Each submit takes a new flow number, based on the card's issuing branch, and keeps
            // it in hidFlowId. hidPayBack_Click reads it to finish a dialog payment, and
            // btnPosCardPrint_Click uses it to find this recharge's gift certificates.
            string flowNo = CommonBLL.GetSheetNo("PT", model.branch_no);
            hidFlowId.Text = flowNo;
            // RMB, CRD and any unlisted pay type commit now. ZFB, WXF and SPY open a modal payment
            // page carrying the encrypted paid amount and the flow number. Nothing is saved until
            // that page leads to a hidPayBack_Click postback.
            switch (payBillCode)
            {
                case "RMB":
                case "CRD"://储值卡扣款
                    UpdateResidualAmt(flowNo);
                    break;
                case "ZFB":
                    hidFlowId.Text = flowNo;
                    OpenZFB(realAmt, flowNo, this.cardid.Text.Trim());
                    break;
                case "WXF":
                    hidFlowId.Text = flowNo;
                    OpenWZF(realAmt, flowNo, this.cardid.Text.Trim());
                    break;
                case "SPY":
                    hidFlowId.Text = flowNo;
                    OpenSPY(realAmt, flowNo, this.cardid.Text.Trim());
                    break;
                default:
                    UpdateResidualAmt(flowNo);
                    break;
            }

            // Returning here means the form reset below runs only when the card was not found.
            return;
        }
        else
        {
            cardid.Focus();
            BasePage.RegisterJs2("SHOW7", "alert('当前卡号无效！')", this.Page);
            ClearUI();
        }
        #endregion
        pay_amt.Text = "";
        recharge_amt.Text = "";
        txtMemo.Text = "";
        txtSendAmt.Text = "";
        txtYhMemo.Text = "";
        txtSendCnt.Value = "";
        txtSendAcc.Value = "";
        txtIgnoreCertValidate.Value = "0";
        this.txtSendAmtSpec.Text = string.Empty;
        this.txtSendCntSpec.Value = string.Empty;
        this.cardid.Focus();
    }

    /// <summary>
    /// Refuses the payment when either the shop number setting or the API address setting is empty.
    /// The paid amount is passed through Encrypt and sent as zpa. The page must have a menuId query
    /// value, which is escaped for a JavaScript string. Math.random in filter makes each dialog
    /// address different.
    /// </summary>
    protected void OpenSPY(decimal payAmt, string flowNo, string vip)
    {
        string ShopNo = PubClass.GetSystemValue("sisspay_shopno", "");
        if (string.IsNullOrEmpty(ShopNo))
        {
            BasePage.RegisterJs2("SHOW7", "alert('云汇支付商户号未设置,请到后台设置！')", this.Page);
            return;
        }
        string sissapi = PubClass.GetSystemValue("sisspay_sisspayapi", "");
        if (string.IsNullOrEmpty(sissapi))
        {
            BasePage.RegisterJs2("SHOW7", "alert('云汇支付服务器地址未设置,请到后台设置！')", this.Page);
            return;
        }
        string spa = _objVipInfoBll.Encrypt(payAmt.ToString());
        string sizeset = "var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + sizeset + " window.showModalDialog('../../CommonPage/SpyPay.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "&zpa=" + spa + "&flow=" + flowNo + "&vip=" + vip + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=云汇PAY付款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// The same dialog as OpenSPY without the settings checks, opening ZfbPay.aspx with the amount
    /// under zpa.
    /// </summary>
    protected void OpenZFB(decimal payAmt, string flowNo, string vip)
    {
        string spa = _objVipInfoBll.Encrypt(payAmt.ToString());
        string sizeset = "var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + sizeset + " window.showModalDialog('../../CommonPage/ZfbPay.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "&zpa=" + spa + "&flow=" + flowNo + "&vip=" + vip + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=支付宝付款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// The same dialog for WzfPay.aspx; here the amount key is wpa, not zpa.
    /// </summary>
    protected void OpenWZF(decimal payAmt, string flowNo, string vip)
    {
        string spa = _objVipInfoBll.Encrypt(payAmt.ToString());
        string sizeset = "var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + sizeset + " window.showModalDialog('../../CommonPage/WzfPay.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "&wpa=" + spa + "&flow=" + flowNo + "&vip=" + vip + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=微信支付付款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// Commits a recharge. It reloads the card, derives the new encrypted balance, save_amt, points
    /// and optional special records from the form, and sends them in one VipRechargeSaveRequest.
    /// tradeNo is empty for immediate pay types and comes from hidTradeNo after a dialog payment.
    /// On success it adds points, stored-count sheets, plan coupons and PLUS gifts, fills
    /// hidPrintModel and resets the form. On failure only the request's errMsg is shown.
    /// </summary>
    protected void UpdateResidualAmt(string flow_no, string tradeNo = "")
    {
        bool isAreaLogin = BasePage.GVar.IsAreaOper;
        string loginAreaNo = BasePage.GVar.CBranchAearNo;
        Dictionary<string, string> parms = new Dictionary<string, string>();
        parms.Add("card_id", cardid.Text.Trim());
        parms.Add("isAreaLogin", BasePage.GVar.IsAreaOper.ToString());
        parms.Add("vipManageByArea", VipManageByArea);
        parms.Add("isVipOnly", BasePage.GVar.IsVipOnly);
        parms.Add("currentBranchTradeType", BasePage.GVar.TradeType);
        parms.Add("loginBranchNo", BasePage.GVar.LoginBranchNo);
        parms.Add("areaNo", BasePage.GVar.CBranchAearNo);
        parms.Add("oper_id", BasePage.GVar.OperId);
        parms.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
        parms.Add("sale_id", BasePage.GVar.Sale_id);

        //根据会员IC卡号获取会员的全部信息--此处需要取出会员的累计储值数据
        t_rm_vip_info model = _objVipInfoBll.GetVipInfo(parms);

        // The card was just reloaded so the balance used below is the stored one at commit time,
        // since a dialog payment arrives in a later request than btnAdd_Click. hidPrintModel is
        // cleared first and stays empty unless the save succeeds.
        hidPrintModel.Text = "";//"打印储值卡充值单据所需信息";
        // An empty send count becomes "1". With "1", the whole gift amount is added to the balance
        // in this method. With any other value, the balance is left as is and the count is later
        // used as a divisor for the shown balance.
        decimal decSendAmt = SIString.TryDec(txtSendAmt.Text, 0);         // 赠送金额
        string strSendCnt = SIString.TryStr(txtSendCnt.Value, "1");              // 赠送方式
        decimal decSendAmtSpec = SIString.TryDec(txtSendAmtSpec.Text, 0);         // 专项赠送金额
        string strSendCntSpec = SIString.TryStr(txtSendCntSpec.Value, "1");             // 专项赠送方式
        decimal decRecharge = SIString.TryDec(recharge_amt.Text.Trim());        // 充值金额
        decimal decPayAmt = SIString.TryDec(pay_amt.Text.Trim());               // 实收金额
        string sendCertCode = txtSendCert.Value.Trim();                         // 权益类型
        if (!string.IsNullOrEmpty(sendCertCode))
        {
            // Same four-character code extraction as in btnAdd_Click.
            sendCertCode = sendCertCode.Substring(1, 4);
        }
        int sendCertQty = SIString.TryInt(txtSendCertQty.Value.Trim());         // 权益面额
        int sendCertCnt = SIString.TryInt(txtSendCertCnt.Value.Trim());         // 权益张数
        string sendCertBagId = this.getCertBagIdFromControl();                  // 赠送券包编号
        int sendCertBagQty = SIString.TryInt(txtSendCertBagQty.Value.Trim());   // 赠送券包赠送规则：面额
        int sendCertBagCnt = SIString.TryInt(txtSendCertBagCnt.Value.Trim());   // 赠送券包赠送规则：张数
        // save_amt is reset to zero so it carries only this recharge's amount, not the running
        // total read from the record.
        model.save_amt = (decimal?)0.0;

        t_rm_vip_specsav specsav = null;        // 专项储值
        t_rm_vip_specsav specsavSend = null;    // 专项赠送储值
        #region 添加充值记录
        // Ordinary recharge: the decrypted balance plus the recharge is encrypted again, e.g.
        // 120.50 + 200 = 320.50. A special recharge leaves residual_amt untouched and records the
        // amount as acc_num of a t_rm_vip_specsav with value_type "0".
        if (!chkIsSpecial.Checked)
        {
            decimal residual = _objVipInfoBll.Decrypt(model.residual_amt) + decRecharge;
            string resual_temp = _objVipInfoBll.Encrypt(residual.ToString());
            model.residual_amt = resual_temp;  //会员卡剩余金额
            model.save_amt += decRecharge; //充值金额
        }
        else
        {
            // 创建专项储值方案实体类
            specsav = new t_rm_vip_specsav();
            specsav.spec_name = string.IsNullOrEmpty(hidSelectPlanName.Text) ? "临时专项储值" : hidSelectPlanName.Text;
            specsav.card_id = model.card_id;
            specsav.acc_num = decRecharge;
            specsav.real_num = decPayAmt;
            specsav.memo = txtMemo.Text.Trim();
            specsav.value_type = "0";
            specsav.check_flag = string.Empty;
            specsav.check_items = string.Empty;
            specsav.pay_rate = string.Empty;
            DataTable dtSpec = this.gvSpec.DtSource;
            // Blank rows are dropped and the rest are grouped by check_flag in first-seen order
            // into three parallel ;-separated strings. Rows (C,01,100), (C,02,80) and (B,9,100)
            // give check_flag "C;B;", check_items "01,02,;9,;" and pay_rate "100,80,;100,;".
            // GetSpecCheckItemsName later splits flags and items on ';' and pairs them by index,
            // so the group order must match across strings.
            if (dtSpec != null && dtSpec.Rows.Count > 0)
            {
                //循环分组
                List<IGrouping<string, DataRow>> lstGroups = dtSpec.AsEnumerable().Where(x => !string.IsNullOrEmpty(x.Field<string>("check_item_no"))).GroupBy(x => x.Field<string>("check_flag")).ToList();
                foreach (var groupItem in lstGroups)
                {
                    specsav.check_flag += groupItem.Key + ";";

                    //专项业务关联编码字段
                    List<string> lstAllCheckItem = groupItem.Select(x => x.Field<string>("check_item_no") + ",").ToList();
                    //是否包含当前门店，如果专项业务是门店，且当前门店不包含到专项业务编码中，则将当前门店的编码加入到专项业务编码中
                    if (_isSelfSav && groupItem.Key.ToUpper().Equals("S") && !lstAllCheckItem.Contains(BasePage.GVar.LoginBranchNo))
                    {
                        // With chained storage on, an S (branch) group always gets the login
                        // branch. Every entry ends with a comma, so when the branch was already
                        // chosen the added entry equals an existing one, and Distinct removes it.
                        lstAllCheckItem.Add(BasePage.GVar.LoginBranchNo + ",");
                        lstAllCheckItem = lstAllCheckItem.Distinct().ToList();
                    }
                    specsav.check_items += string.Concat(lstAllCheckItem) + ";";
                    specsav.pay_rate += string.Concat(groupItem.Select(x => x.Field<decimal>("pay_rate").ToString() + ",").ToList()) + ";";
                }
            }
            // Use dates are set only when the box is ticked; otherwise this code leaves them
            // unset.
            if (chkLimitDate.Checked)
            {
                specsav.begin_date = SIString.TryDateTime(txtLimitBeginDate.Text.Trim());
                specsav.end_date = SIString.TryDateTime(txtLimitEndDate.Text.Trim());
            }
        }
        #endregion

        #region 判断有充值后赠送方式
        //赠送金额大于零，需要判断赠送方式，其他赠送项默认为充值后的赠送，不允许单独选择
        if (decSendAmt > 0)
        {
            // Worked example with a gift of 50. With send count "1", the balance and save_amt each
            // gain 50. With any other count, the +50 is taken back on both, so the saved balance
            // and save_amt are unchanged; the gift reaches the save only as sendAmt and sendCnt.
            decimal residual = _objVipInfoBll.Decrypt(model.residual_amt) + decSendAmt;
            if (!"1".Equals(strSendCnt))//充值后赠送，此时余额需要减去赠送金额
            {
                residual -= decSendAmt;
            }
            string resual_temp = _objVipInfoBll.Encrypt(residual.ToString());
            model.residual_amt = resual_temp;  //会员卡剩余金额
            model.save_amt += decSendAmt; //累计充值金额添加赠送金额

            if (!"1".Equals(strSendCnt))//充值后赠送 ，余额减去赠送后的余额
            {
                model.save_amt -= decSendAmt; //累计充值金额扣减赠送金额
            }
        }
        #endregion

        #region 判断有专项充值后赠送方式
        //赠送专项金额大于零，需要判断赠送方式，其他赠送项默认为充值后的赠送，不允许单独选择
        if (decSendAmtSpec > 0)
        {
            //添加专项赠送记录
            specsavSend = new t_rm_vip_specsav();
            // Special gift record with value_type "1" and no real payment. acc_num is the gift
            // amount when the special send count is "1" and 0 otherwise, mirroring the ordinary
            // gift above.
            specsavSend.spec_name = string.IsNullOrEmpty(hidSelectPlanNameSend.Text) ? "临时专项赠送储值" : hidSelectPlanNameSend.Text;
            specsavSend.card_id = model.card_id;
            specsavSend.real_num = 0;
            specsavSend.memo = txtMemo.Text.Trim();
            specsavSend.value_type = "1";
            specsavSend.acc_num = decSendAmtSpec;
            if (!"1".Equals(strSendCntSpec))//充值后赠送 ，余额减去赠送后的余额
            {
                specsavSend.acc_num -= decSendAmtSpec; //扣减赠送金额
            }
            specsavSend.check_flag = string.Empty;
            specsavSend.check_items = string.Empty;
            specsavSend.pay_rate = string.Empty;
            DataTable dtSpecSend = this.gvSpecSend.DtSource;
            // Built the same way as the recharge grid, including the chained-storage addition of
            // the login branch.
            if (dtSpecSend != null && dtSpecSend.Rows.Count > 0)
            {
                //循环分组
                List<IGrouping<string, DataRow>> lstGroups = dtSpecSend.AsEnumerable().Where(x => !string.IsNullOrEmpty(x.Field<string>("check_item_no"))).GroupBy(x => x.Field<string>("check_flag")).ToList();
                foreach (var groupItem in lstGroups)
                {
                    specsavSend.check_flag += groupItem.Key + ";";

                    //专项业务关联编码字段
                    List<string> lstAllCheckItem = groupItem.Select(x => x.Field<string>("check_item_no") + ",").ToList();
                    //是否包含当前门店，如果专项业务是门店，且当前门店不包含到专项业务编码中，则将当前门店的编码加入到专项业务编码中
                    if (_isSelfSav && groupItem.Key.ToUpper().Equals("S") && !lstAllCheckItem.Contains(BasePage.GVar.LoginBranchNo))
                    {
                        lstAllCheckItem.Add(BasePage.GVar.LoginBranchNo + ",");
                        lstAllCheckItem = lstAllCheckItem.Distinct().ToList();
                    }
                    specsavSend.check_items += string.Concat(lstAllCheckItem) + ";";
                    specsavSend.pay_rate += string.Concat(groupItem.Select(x => x.Field<decimal>("pay_rate").ToString() + ",").ToList()) + ";";
                }
            }
            if (chkLimitDateSend.Checked)
            {
                specsavSend.begin_date = SIString.TryDateTime(txtLimitBeginDateSend.Text.Trim());
                specsavSend.end_date = SIString.TryDateTime(txtLimitEndDateSend.Text.Trim());
            }
        }
        #endregion

        // Gift points are added to both the lifetime acc_num and the current now_acc_num, and an
        // empty box adds 0. Example: acc 1500, now 300 and gift 50 give 1550 and 350.
        decimal addSave = SIString.TryDec(txtSendAcc.Value, 0); // 会员的积分
        decimal savTotal = SIString.TryDec(model.acc_num, 0) + addSave;//累计积分
        model.acc_num = savTotal;
        decimal nowSave = SIString.TryDec(model.now_acc_num, 0) + addSave;//现有积分
        //由于活动日会员其实是积分 故使用now_acc_num 写入积分
        model.now_acc_num = nowSave;
        // consum_amt is the amount actually paid. branch_no is overwritten with the login branch,
        // so the saved record names where the recharge happened instead of the issuing branch.
        model.consum_amt = decPayAmt;
        model.branch_no = BasePage.GVar.LoginBranchNo;
        model.oper_id = BasePage.GVar.OperId;
        model.memo = txtMemo.Text.Trim();
        // The salesman number, or 9999 when none is picked.
        model.sale_id = string.IsNullOrEmpty(txtSaleman.objNo.Text.Trim()) ? "9999" : txtSaleman.objNo.Text.Trim();

        //如果购物券的授权卡导购不为空，则将储值卡的导购设置为授权卡的授权导购
        if (!string.IsNullOrEmpty(txtSendCertBag.Value))
        {
            //如果购物券的授权卡导购不能为空，否则不进行处理。获取授权卡导购代码
            //购物券的授权卡导购编码放在文本框最前方，以中括号【】包装
            string[] arrSendCertBag = txtSendCertBag.Value.Trim().Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
            // When a gift bag is set, the first bracketed part of its text replaces sale_id. This
            // is the same part that getCertBagIdFromControl returns as the bag id.
            if (arrSendCertBag.Length > 1)
            {
                model.sale_id = arrSendCertBag[0];
            }
        }
        //付款方式
        string strPayKind = ddlPayType.SelectedValue.Trim();
        model.branch_no = BasePage.GVar.LoginBranchNo;
        model.vip_date = DateTime.Now;
        //积分赠送卡积分
        VipRechargeSaveRequest request = new VipRechargeSaveRequest();
        request.model = model;
        request.specsav = specsav;
        request.specsavsend = specsavSend;
        request.flow_no = flow_no;
        request.favAmt = 0.0M;
        request.payType = strPayKind;
        request.sendAmt = decSendAmt;
        request.sendCnt = strSendCnt;
        request.sendCertCode = sendCertCode;
        request.sendCertQty = sendCertQty;
        request.sendCertCnt = sendCertCnt;
        request.errMsg = string.Empty;
        request.sendCntSpec = strSendCntSpec;
        request.sendAmtSpec = decSendAmtSpec;
        bool blnResult = false;
        // hideCardType "1" sends the request to UpdateResidualAmtNew with addAmt and SendCertAmt;
        // it is set from the plan's card_type only when open_gwqamt is on. Any other value goes to
        // UpdateResidualAmt with the gift bag data and tradeNo. The bag and tradeNo are not sent
        // on the first path.
        if (this.hideCardType.Text.Trim() == "1") //证书卡
        {
            request.addAmt = decRecharge;
            request.SendCertAmt = this.txtSendCertAmt.Value;
            blnResult = this._objVipInfoBll.UpdateResidualAmtNew(request, BasePage.GVar.OperGuid);
        }
        else
        {
            request.sendCertBagId = sendCertBagId; //赠送的券包ID
            request.sendCertBagQty = sendCertBagQty; //赠送规则设置的券包面额
            request.sendCertBagCnt = sendCertBagCnt; //赠送规则设置的券包张数
            request.tradeNo = tradeNo;
            blnResult = this._objVipInfoBll.UpdateResidualAmt(request, BasePage.GVar.OperGuid);
        }
        if (blnResult)
        {
            // An empty points box counts as 0; other non-numeric text makes decimal.Parse throw.
            decimal iFavAmt = decimal.Parse(string.IsNullOrEmpty(txtSendAcc.Value.Trim()) ? "0" : txtSendAcc.Value.Trim());
            //卡根据类型是否有效期判断增加积分
            if (model.AccingFlag == "1")
            {
                // AddScore adds points only when the card type earns points, now lies strictly
                // inside the vip date window and the gift is non-zero. Otherwise the gift is
                // zeroed, and txtAccFlag is set to "0" for the failed type or date checks. The
                // memo is replaced before the call, so AddScore receives its own fixed text rather
                // than the operator's memo.
                if (model.vip_start_date < DateTime.Now && model.vip_end_date > DateTime.Now)
                {
                    if (iFavAmt != 0)
                    {
                        model.memo = "充值优惠积分赠送";
                        string result = "";
                        _rmVipInfoBll.AddScore(model, iFavAmt, ref result, flow_no);
                    }
                    else
                    {
                        iFavAmt = 0;
                    }
                }
                else
                {
                    iFavAmt = 0;
                    txtAccFlag.Value = "0";
                }
            }
            else
            {
                iFavAmt = 0;
                txtAccFlag.Value = "0";
            }
            // 储值送计次（满足条件自动赠送）
            string strSendJci = txtSendJc.Value.Trim();
            // txtSendJc holds entries like "[S01]Wash;[S02]Wax". For each, the text before ']'
            // with '[' removed is the service number, S01 and S02 here, and a repeated number is
            // written only once. An entry without ']' makes Remove throw, so the field must keep
            // the bracketed format the plan handlers write.
            string[] strArrSendJc = strSendJci.Length <= 0 ? new string[0] : strSendJci.Split(';');
            List<string> lstProcessedJc = new List<string>();
            foreach (string strJciInfo in strArrSendJc)
            {
                string strServerNo = strJciInfo.Remove(strJciInfo.IndexOf(']')).Replace("[", "");
                if (!lstProcessedJc.Contains(strServerNo))
                {
                    // One stored-count sheet per service number, tied to this recharge through
                    // send_flowno.
                    t_rm_vip_stored model_rm_vip_stored = new t_rm_vip_stored();
                    model_rm_vip_stored.server_no = strServerNo;
                    model_rm_vip_stored.branch_no = BasePage.GVar.LoginBranchNo;
                    model_rm_vip_stored.oper_id = BasePage.GVar.OperId;
                    model_rm_vip_stored.confirm_man = BasePage.GVar.OperId;
                    model_rm_vip_stored.cust_no = model.card_id;
                    model_rm_vip_stored.cust_name = model.vip_name;
                    model_rm_vip_stored.tel_no = model.mobile;
                    model_rm_vip_stored.card_id = model.card_id;
                    model_rm_vip_stored.pay_way = ddlPayType.SelectedValue.Trim();
                    model_rm_vip_stored.sale_man = string.IsNullOrEmpty(txtSaleman.objNo.Text.Trim()) ? "9999" : txtSaleman.objNo.Text.Trim();
                    model_rm_vip_stored.send_flowno = flow_no;
                    _saveBll.AddJiCiSheet(model_rm_vip_stored);
                    lstProcessedJc.Add(strServerNo);
                }
            }
            //检查是否自动赠送券 计划赠送电子券
            t_rm_vip_saveset item = Session["tempSaveSet"] as t_rm_vip_saveset;
            // The plan comes from Session["tempSaveSet"], where recharge_amt_TextChanged or
            // btnSelectType_Click put it and CleanPresent nulls it. Without a plan, neither plan
            // coupons nor PLUS gifts are sent.
            if (item != null)
            {
                //是否有自动赠送券
                string sendList = item.sendg_list;
                // sendg_list has the form "code$max|code$max". Each part goes to SaveGiftGoodsVip
                // with its code and max number. An empty list sends nothing, and a part without
                // '$' makes the [1] index throw.
                string[] sendListAry = sendList.Length <= 0 ? new string[0] : sendList.Split('|');
                string certTimeType = item.sendg_timetype;
                string beginTime = string.Empty;
                string endTime = string.Empty;
                int validDays = Convert.ToInt32(item.sendg_daynum);

                #region 计算赠送电子券的有效期
                // sendg_timetype "0" uses the plan's fixed start and end. Any other value runs
                // from now for sendg_daynum days, e.g. 30 days ahead at the same time of day.
                if (certTimeType == "0")//固定时间
                {
                    beginTime = item.sendg_startdate.ToString();
                    endTime = item.sendg_enddate.ToString();
                }
                else//天数有效
                {
                    beginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    endTime = DateTime.Now.AddDays(validDays).ToString("yyyy-MM-dd HH:mm:ss");
                }
                #endregion
                foreach (string sendItem in sendListAry)//逐个赠送
                {
                    string certCode = sendItem.Split('$')[0];
                    string maxNumber = sendItem.Split('$')[1];
                    _rmVipInfoBll.SaveGiftGoodsVip(model.card_id, certCode, beginTime, endTime, maxNumber, BasePage.GVar.OperId, BasePage.GVar.LoginBranchNo, flow_no);
                }
            }
            //充值优惠赠送PLUS会员
            if (item != null && !string.IsNullOrEmpty(txtSendPlus.Value))
            {
                // PLUS gifts use a new flow number of their own, separate from the recharge flow
                // passed in. Each entry has its own try, so a failing entry raises an alert and
                // the loop goes on with the next one.
                PosServiceBll posService = new PosServiceBll();
                string strSendPlus = txtSendPlus.Value.Trim();
                string[] strPlusInfoList = strSendPlus.Length <= 0 ? new string[0] : strSendPlus.Split(';');
                if (strPlusInfoList != null && strPlusInfoList.Length > 0)
                {
                    string flowNo = CommonBLL.GetSheetNo("PT", model.branch_no);
                    foreach (string strPlusInfo in strPlusInfoList)
                    {
                        try
                        {
                            string memCode = strPlusInfo.Remove(strPlusInfo.IndexOf(']')).Replace("[", "");
                            // A non-empty message from PlusCertValidate skips the entry, with its
                            // wording changed to name the PLUS plan.
                            string strMessage = posService.PlusCertValidate(memCode, model.card_id);
                            if (!string.IsNullOrEmpty(strMessage))
                            {
                                strMessage = strMessage.Replace("会员储值赠送", "PLUS方案赠送");
                                BasePage.RegisterJs2("SHOW7", "alert('" + strMessage + "')", this.Page);
                                continue;
                            }
                            decimal salePrice = 0;
                            // The plan's sale_price is recorded as sale_amount, or 0 when the plan
                            // is not found or the price does not parse. The payment row itself
                            // carries pay_amount 0.
                            DataTable dtPlan = _saveBll.GetPlusInfo(" and plus_no='" + memCode.Replace("'", "''") + "'");
                            if (dtPlan != null && dtPlan.Rows.Count > 0)
                            {
                                decimal.TryParse(SIString.TryStr(dtPlan.Rows[0]["sale_price"], "0"), out salePrice);
                            }
                            string saleMan = string.IsNullOrEmpty(txtSaleman.objNo.Text.Trim()) ? "9999" : txtSaleman.objNo.Text.Trim();
                            // One-row payment table passed to BuyVipPlus. It holds flow_id 1, the
                            // card as pay_card, the recharge's tradeNo in other1 and sell_way C,
                            // matching the "C" also passed as an argument.
                            System.Data.DataTable dt = new System.Data.DataTable();
                            System.Data.DataColumn dc = null;
                            dc = new System.Data.DataColumn("flow_id", Type.GetType("System.Int32"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("flow_no", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("branch_no", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("pay_way", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("pay_card", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("pay_amount", Type.GetType("System.Decimal"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("card_id", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("card_no", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("oper_id", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("sale_man", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("memo", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("sale_amount", Type.GetType("System.Decimal"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("shift_no", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("upcert_flag", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("other1", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            dc = new System.Data.DataColumn("sell_way", Type.GetType("System.String"));
                            dt.Columns.Add(dc);
                            System.Data.DataRow dRow = dt.NewRow();
                            dRow["flow_id"] = 1;
                            dRow["flow_no"] = flowNo;
                            dRow["branch_no"] = BasePage.GVar.LoginBranchNo;
                            dRow["pay_way"] = this.ddlPayType.SelectedValue.Trim();
                            dRow["pay_card"] = model.card_no;
                            dRow["pay_amount"] = 0;
                            dRow["card_id"] = model.card_id;
                            dRow["card_no"] = model.card_no;
                            dRow["oper_id"] = BasePage.GVar.OperId;
                            dRow["sale_man"] = saleMan;
                            dRow["memo"] = string.Format("充值{0}元赠送PLUS会员{1}", decPayAmt, flow_no);
                            dRow["sale_amount"] = salePrice;
                            dRow["shift_no"] = "";
                            dRow["upcert_flag"] = "1";
                            dRow["other1"] = tradeNo;
                            dRow["sell_way"] = "C";
                            dt.Rows.Add(dRow);
                            bool result = posService.BuyVipPlus(model.card_id, memCode, flowNo, BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, saleMan, dt, "C", string.Format("充值{0}元赠送PLUS会员{1}", decPayAmt, flow_no));
                            if (!result)
                            {
                                BasePage.RegisterJs2("SHOW7", "alert('充值优惠赠送PLUS会员失败！')", this.Page);
                            }
                        }
                        catch (Exception ex)
                        {
                            BasePage.RegisterJs2("SHOW7", "alert('" + ex.Message + "')", this.Page);
                        }
                    }
                }
            }
            // Balance for display after the save, which this method does not write back. When the
            // send count is not "1", the first share of the gift, truncated to cents, is added.
            // Worked example: 50 over 3 gives 16.666…, ×100 = 1666.66, the int cast gives 1666,
            // /100 gives 16.66, so 320.50 shows as 337.16. The special gift share is computed the
            // same way without truncation: 30 over 3 gives 10.
            decimal residual_amt = _objVipInfoBll.Decrypt(model.residual_amt);
            decimal decMemAccNum = 0;
            if (!"1".Equals(strSendCnt))//充值后赠送
            {
                decimal cardSendNum = decSendAmt / int.Parse(strSendCnt);
                decimal rc = residual_amt + (decimal)(((int)(cardSendNum * 100)) / 100.0);
                var result = rc.ToString();
                residual_amt = decimal.Parse(result);
                model.residual_amt = _objVipInfoBll.Encrypt(result);
                decMemAccNum = decSendAmtSpec / int.Parse(strSendCntSpec);
            }
            else
            {
                decMemAccNum = decSendAmtSpec;
            }
            // hidPrintModel is a positional comma list that btnPosCardPrint_Click reads by index.
            // Fields 0 to 7: recharge, total gift (ordinary plus special), shown balance, card id,
            // pay type name, memo or a space, gift points, paid amount. Fields 8 to 10 hold the
            // special scope flags, names and amount, and 11 to 13 the same for the special gift.
            hidPrintModel.Text += decRecharge.ToString() + ",";
            hidPrintModel.Text += (decSendAmt + decSendAmtSpec).ToString() + ",";
            hidPrintModel.Text += residual_amt.ToString() + ",";
            hidPrintModel.Text += model.card_id + ",";
            hidPrintModel.Text += ddlPayType.SelectedItem.Text.Trim() + ",";
            hidPrintModel.Text += txtMemo.Text != "" ? txtMemo.Text.Trim() + "," : " ,";
            hidPrintModel.Text += addSave.ToString() + ",";
            hidPrintModel.Text += decPayAmt.ToString();

            //专项方案信息
            if (specsav != null)
            {
                hidPrintModel.Text += "," + specsav.check_flag;
                hidPrintModel.Text += "," + GetSpecCheckItemsName(specsav.check_flag, specsav.check_items);
                hidPrintModel.Text += "," + specsav.acc_num;
            }
            else
            {
                // Three fields are always added, with NONE in the first, so later indexes stay
                // aligned when there is no special record.
                hidPrintModel.Text += ",NONE,,";
            }
            if (specsavSend != null)
            {
                hidPrintModel.Text += "," + specsavSend.check_flag;
                hidPrintModel.Text += "," + GetSpecCheckItemsName(specsavSend.check_flag, specsavSend.check_items);
                hidPrintModel.Text += "," + decMemAccNum;
            }
            else
            {
                hidPrintModel.Text += ",NONE,,";
            }

            ShowDataToUI(model);
            model = null;
            BasePage.RegisterJs2("SHOW6", "alert('充值成功！')", this.Page);
            pay_amt.Text = "";
            recharge_amt.Text = "";
            txtMemo.Text = "";
            txtSendAmt.Text = "";
            txtYhMemo.Text = "";
            txtSendAcc.Value = "";
            txtSendCnt.Value = "";
            txtSendCert.Value = "";
            txtSendCertQty.Value = "";
            txtSendCertCnt.Value = "";
            txtSendCertAmt.Value = "";
            this.txtSendCertBag.Value = "";
            this.txtSendCertBagQty.Value = "";
            this.txtSendCertBagCnt.Value = "";
            this.txtSendItems.Value = "";
            this.txtSendJc.Value = "";
            this.txtIgnoreCertValidate.Value = "0";
            this.txtSendAmtSpec.Text = string.Empty;
            this.txtSendCntSpec.Value = string.Empty;
            // Unticks both special options and clears their pickers, so the next card starts as an
            // ordinary recharge.
            this.ResetSpecialControls();
            cardid.Focus();
            string btnPosCardPrintID = btnPosCardPrint.ClientID;
            // Asks on the client whether to print. OK clicks btnPosCardPrint, whose handler reads
            // the hidPrintModel just filled.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "divSale",
                "<script>if(confirm('是否打印充值凭证？')){document.getElementById('" + btnPosCardPrintID + "').click();}</script>", false);
            //处理附加规则
            PosServiceBll posService2 = new PosServiceBll();
            // Last step of a successful save. It passes the card id, read back from the panel just
            // refreshed, and this recharge's flow number to SavCardAddAmtSavePlanAsync with "0" as
            // the first argument.
            posService2.SavCardAddAmtSavePlanAsync("0", this.card_id.Text.Trim(), flow_no, "", BasePage.GVar.OperId, BasePage.GVar.LoginBranchNo);
        }
        else
        {
            // On failure none of the follow-up steps run: no points, coupons or print data. The
            // form keeps its values.
            BasePage.Alert(string.Format("充值失败！{0}", request.errMsg), Page);
        }
    }

    /// <summary>
    /// Builds the scope text for the receipt from the parallel strings made in UpdateResidualAmt.
    /// Both are split on ';' and must produce the same number of parts, or empty text is returned.
    /// Example: "C;B;" and "01,02,;9,;" split into three parts each; the empty last part is
    /// skipped, giving 类别-names;品牌-names;. btnPosCardPrint_Click splits this result on ';' and '-'.
    /// </summary>
    private string GetSpecCheckItemsName(string checkFlag, string specCheckItems)
    {
        if (string.IsNullOrWhiteSpace(checkFlag))
        {
            return string.Empty;
        }
        string[] arrCheckFlags = checkFlag.Split(new char[] { ';' });
        string[] arrCheckItems = specCheckItems.Split(new char[] { ';' });
        if (arrCheckFlags.Length != arrCheckItems.Length)
        {
            return string.Empty;
        }
        StringBuilder sbResult = new StringBuilder();

        //编码名称,最多显示前三个,用;分隔
        string strItemOtherCount = string.Empty;
        for (int i = 0; i < arrCheckFlags.Length; i++)
        {
            if (!string.IsNullOrEmpty(arrCheckFlags[i]))
            {
                sbResult.Append(GetCheckFlagDes(arrCheckFlags[i]));
                sbResult.Append("-");
                if (arrCheckFlags[i] == "C")
                {
                    // The name helpers are given each scope's item codes and return at most three
                    // names. strItemOtherCount is passed by ref to all of them and shared across
                    // scopes, and this method does not read it.
                    sbResult.Append(_objVipInfoBll.GetItemClassNamesTop3(arrCheckItems[i], ref strItemOtherCount));
                }
                else if (arrCheckFlags[i] == "B")
                {
                    sbResult.Append(this._objVipInfoBll.GetItemBrandNamesTop3(arrCheckItems[i], ref strItemOtherCount));
                }
                else if (arrCheckFlags[i] == "I")
                {
                    sbResult.Append(this._objVipInfoBll.GetItemNamesTop3(arrCheckItems[i], ref strItemOtherCount));
                }
                else if (arrCheckFlags[i] == "J")
                {
                    sbResult.Append(this._objVipInfoBll.GetStoredNamesTop3(arrCheckItems[i], ref strItemOtherCount));
                }
                else if (arrCheckFlags[i] == "S")
                {
                    sbResult.Append(this._objVipInfoBll.GetBranchNamesTop3(arrCheckItems[i], ref strItemOtherCount));
                }
                sbResult.Append(";");
            }
        }
        return sbResult.ToString();

    }

    #region 重置专项储值信息
    /// <summary>
    /// 重置专项储值信息
    /// </summary>
    private void ResetSpecialControls()
    {
        #region 专项储值
        // Clears the text and numbers of the class, brand, item and service pickers of both grids.
        // The branch pickers txtBranch and txtBranchSend are left as they are.
        this.txtClass.objTextShow.Text = "";
        this.txtClass.objNo.Text = "";
        this.txtBrand.objTextShow.Text = "";
        this.txtBrand.objNo.Text = "";
        this.txtItem.objTextShow.Text = "";
        this.txtItem.objNo.Text = "";
        this.txtJici.objTextShow.Text = "";
        this.txtJici.objNo.Text = "";
        #endregion

        #region 专项储值-赠送
        this.txtClassSend.objTextShow.Text = "";
        this.txtClassSend.objNo.Text = "";
        this.txtBrandSend.objTextShow.Text = "";
        this.txtBrandSend.objNo.Text = "";
        this.txtItemSend.objTextShow.Text = "";
        this.txtItemSend.objNo.Text = "";
        this.txtJiciSend.objTextShow.Text = "";
        this.txtJiciSend.objNo.Text = "";
        #endregion
        this.hidSelectPlanName.Text = string.Empty;
        this.hidSelectPlanNameSend.Text = string.Empty;
        //重置专项储值列表
        if (this.chkIsSpecial.Checked)
        {
            // A grid is emptied only while its option is ticked. The CheckedChanged handler is
            // then called directly, so control enabling follows the new state even when the box
            // was already off.
            this.FillEmptySpecGridView(this.gvSpec);
            this.chkIsSpecial.Checked = false;
        }
        this.chkIsSpecial_CheckedChanged(null, null);
        if (this.chkIsSpecialSend.Checked)
        {
            this.FillEmptySpecGridView(this.gvSpecSend);
            this.chkIsSpecialSend.Checked = false;
        }
        this.chkIsSpecialSend_CheckedChanged(null, null);
    }
    #endregion

    /// <summary>
    /// Replaces each of the letters C, B, I, J and S in the flag with its Chinese label; any other
    /// text is returned unchanged. On the single-letter flags GetSpecCheckItemsName passes, it
    /// gives the same label as GetCheckFlagDesc.
    /// </summary>
    private string GetCheckFlagDes(string checkFlag)
    {
        if (string.IsNullOrWhiteSpace(checkFlag))
        {
            return string.Empty;
        }
        if (checkFlag.Contains("C"))
        {
            checkFlag = checkFlag.Replace("C", "类别");
        }
        if (checkFlag.Contains("B"))
        {
            checkFlag = checkFlag.Replace("B", "品牌");
        }
        if (checkFlag.Contains("I"))
        {
            checkFlag = checkFlag.Replace("I", "商品");
        }
        if (checkFlag.Contains("J"))
        {
            checkFlag = checkFlag.Replace("J", "计次");
        }
        if (checkFlag.Contains("S"))
        {
            checkFlag = checkFlag.Replace("S", "门店");
        }
        return checkFlag;
    }
    /// <summary>
    /// 清除优惠项目相关值
    /// </summary>
    private void CleanPresent()
    {
        //清除主界面数据
        this.txtSendAmt.Text = "0.00";
        // Resets every gift field to the no-plan state before a new amount is priced. Gift amounts
        // become 0.00 and send counts 1. Coupon, bag, item, service and PLUS text is emptied, the
        // Session plan is removed and the plan button is disabled.
        this.txtSendAcc.Value = "0.00";
        this.txtSendCnt.Value = "1";
        this.txtSendCert.Value = string.Empty;
        this.txtSendCertQty.Value = string.Empty;
        this.txtSendCertCnt.Value = string.Empty;
        this.txtSendCertAmt.Value = string.Empty;
        this.txtSendCertBag.Value = string.Empty;
        this.txtSendCertBagQty.Value = string.Empty;
        this.txtSendCertBagCnt.Value = string.Empty;
        this.txtSendItems.Value = string.Empty;
        this.txtSendJc.Value = string.Empty;
        this.txtSendPlus.Value = string.Empty;
        this.txtSendAmtSpec.Text = "0.00";
        this.txtSendCntSpec.Value = "1";
        Session["tempSaveSet"] = null;
        btnSelectPlan.Enabled = false;
        txtYhMemo.Text = "";

        //专项赠送gridview清空
        if (this.chkIsSpecialSend.Checked)
        {
            // The gift grid is always emptied. If its option was ticked, it is unticked first and
            // the handler runs so the editors are disabled as well.
            this.chkIsSpecialSend.Checked = false;
            this.chkIsSpecialSend_CheckedChanged(null, null);
        }
        this.FillEmptySpecGridView(this.gvSpecSend);
    }
    #endregion

    #region 输入充值金额 提供优惠方式
    /// <summary>
    /// Prices a new amount against the branch's recharge plans. GetRechargeCount decides the path.
    /// More than one plan opens the plan picker and waits for btnSelectType_Click. No plan leaves
    /// the fields as CleanPresent set them. Exactly one plan is loaded at once by GetSaveSet with a
    /// null flow id, filling the fields UpdateResidualAmt later reads, and the plan is kept in
    /// Session.
    /// </summary>
    protected void recharge_amt_TextChanged(object sender, EventArgs e)
    {
        CleanPresent();
        // pay_amt is overwritten with the recharge amount on every change. If the paid amount
        // differs, it must be edited afterwards, subject to vip_sav_amt_equal.
        pay_amt.Text = recharge_amt.Text;
        string strVipType = this.txtvip_type.Value;  //当前选择会员类型
        decimal recharge = SIString.TryDec(pay_amt.Text);
        // IsVipOnly "1" is passed as a flag to the plan count. The plan lookups also take the card
        // type from txtvip_type, which is ALL when no card is loaded.
        bool isJcsFlag = (BasePage.GVar.IsVipOnly == "1");
        //根据充值金额判断优惠方式数量
        int saveCount = 0;
        saveCount = _saveBll.GetRechargeCount(recharge, BasePage.GVar.LoginBranchNo, isJcsFlag, strVipType);
        // With several plans, the gift amounts are reset to 0.00 and the counts to 1. The picker
        // opens, and btnSelectPlan stays enabled so it can be opened again.
        if (saveCount > 1)
        {
            recharge = 0;
            txtYhMemo.Text = "";
            txtSendAmt.Text = "0.00";
            txtSendCnt.Value = "1";
            this.txtSendAmtSpec.Text = "0.00";
            this.txtSendCntSpec.Value = "1";
            openSelectPlan();
            btnSelectPlan.Enabled = true;
        }
        else if (saveCount == 0)
        {
            return;
        }
        else
        {
            btnSelectPlan.Enabled = false;
            //如果会员不赠送积分，则累计积分设置为0
            //会员类型
            if (txtAccFlag.Value.Equals("0"))
            { txtSendAcc.Value = "0.00"; }
            // With a single matching plan the flow id is null, so GetSaveSet picks the plan from
            // the amount, branch and card type.
            t_rm_vip_saveset item = _saveBll.GetSaveSet(recharge, BasePage.GVar.LoginBranchNo, strVipType, null);
            if (item != null)
            {
                txtYhMemo.Text = string.IsNullOrEmpty(item.memo) ? "" : item.memo;
                // Nullable amounts are formatted as #0.00, so 50 becomes "50.00"; a null amount
                // leaves null text.
                txtSendAmt.Text = item.send_amt?.ToString("#0.00");
                txtSendCnt.Value = item.send_cnt.ToString();
                this.txtSendAmtSpec.Text = item.send_amt_spec?.ToString("#0.00");
                this.txtSendCntSpec.Value = item.send_cnt_spec.ToString();
                // Points: when txtAccFlag is "0", the gift points were already forced to 0.00.
                // Otherwise acc_type "0" gives send_acc as a fixed number, and "1" gives send_acc
                // per unit of the amount, e.g. 0.1 × 500 = 50.00. Any other acc_type gives 0.00.
                if (!txtAccFlag.Value.Equals("0"))
                {
                    if ("0".Equals(item.acc_type))
                    {
                        txtSendAcc.Value = item.send_acc?.ToString("#0.00");
                    }
                    else if ("1".Equals(item.acc_type))
                    {
                        txtSendAcc.Value = (item.send_acc * recharge)?.ToString("#0.00");
                    }
                    else
                    {
                        txtSendAcc.Value = "0.00";
                    }
                }
                //编码
                string[] sendListAry = item.sendg_list.Split('|');
                // Item codes are the parts of sendg_list before '$'. Their names are joined as
                // "[no]name;" and the last ';' is cut, so "[A1]Cup;[B2]Bag;" becomes
                // "[A1]Cup;[B2]Bag". Service text in txtSendJc is built the same way, and
                // UpdateResidualAmt parses its [no] prefixes back.
                List<string> lst = new List<string>();
                foreach (string sendItem in sendListAry)//逐个赠送
                {
                    lst.Add(sendItem.Split('$')[0]);
                }
                DataTable itemList = _itemBll.GetItemListByNos(lst.ToArray());
                string itemInfo = string.Empty;
                foreach (DataRow dr in itemList.Rows)
                {
                    itemInfo += "[" + dr["item_no"].ToString() + "]" + dr["item_name"].ToString() + ";";
                }
                itemInfo = itemInfo.Length > 0 ? itemInfo.Remove(itemInfo.LastIndexOf(';')) : "";
                txtSendItems.Value = itemInfo;

                string[] sendsListAry = item.sends_list.Split('|');
                DataTable DtSj = _saveBll.GetStoredInfo(sendsListAry, BasePage.GVar.LoginBranchNo, "");
                //门店计次渲染
                string sjData = string.Empty; ;
                foreach (DataRow dr in DtSj.Rows)
                {
                    sjData += "[" + dr["server_no"].ToString() + "]" + dr["server_name"].ToString() + ";";
                }
                sjData = sjData.Length > 0 ? sjData.Remove(sjData.LastIndexOf(';')) : "";
                txtSendJc.Value = sjData;
                // RenderPlus fills txtSendPlus in the same [no]name form.
                RenderPlus(item.sendp_list);
                // Kept in Session so UpdateResidualAmt, running in a later request, can send the
                // plan coupons and PLUS gifts.
                Session["tempSaveSet"] = item;
            }
            else
            {
                txtSendItems.Value = "";
                txtSendJc.Value = "";
                txtSendPlus.Value = "";
            }
            //是否开启授权券电子券赠送
            if (PubClass.GetSystemValue("open_gwqamt") == "1")
            {
                // With open_gwqamt "1", txtSendCertAmt takes the plan memo and hideCardType takes
                // the plan's card_type; "1" there routes the save to UpdateResidualAmtNew. Without
                // the setting, txtSendCertAmt takes Send_Cert_Amt and hideCardType keeps its
                // previous value.
                if (item != null && !string.IsNullOrEmpty(item.Send_Cert_code))
                {
                    this.txtSendCert.Value = "[" + item.Send_Cert_code + "]" + item.Send_Cert_Name;
                    this.txtSendCertQty.Value = item.Send_cert_perqty.ToString();
                    this.txtSendCertCnt.Value = item.Send_cert_cnt.ToString();
                    this.txtSendCertAmt.Value = item.memo ?? string.Empty;
                    this.hideCardType.Text = item.card_type; //卡类别：1：证书卡 0：代金券
                }
                else
                {
                    this.txtSendCert.Value = "";
                    this.txtSendCertQty.Value = "";
                    this.txtSendCertCnt.Value = "";
                    this.txtSendCertAmt.Value = "";
                    this.hideCardType.Text = "";
                }
            }
            else
            {
                if (item != null && !string.IsNullOrEmpty(item.Send_Cert_code))
                {
                    this.txtSendCert.Value = "[" + item.Send_Cert_code + "]" + item.Send_Cert_Name;
                    this.txtSendCertQty.Value = item.Send_cert_perqty.ToString();
                    this.txtSendCertCnt.Value = item.Send_cert_cnt.ToString();
                    this.txtSendCertAmt.Value = item.Send_Cert_Amt.ToString();
                }
                else
                {
                    this.txtSendCert.Value = "";
                    this.txtSendCertQty.Value = "";
                    this.txtSendCertCnt.Value = "";
                    this.txtSendCertAmt.Value = "";
                }
            }
            //储值卡赠送包
            if (null != item && !string.IsNullOrEmpty(item.send_certbag_id))
            {
                // The bag is written as [id]name, the format getCertBagIdFromControl reads back.
                this.txtSendCertBag.Value = "[" + item.send_certbag_id + "]" + item.send_certbag_name;
                this.txtSendCertBagQty.Value = item.send_certbag_perqty.ToString();
                this.txtSendCertBagCnt.Value = item.send_certbag_cnt.ToString();
            }
            else
            {
                this.txtSendCertBag.Value = string.Empty;
                this.txtSendCertBagQty.Value = string.Empty;
                this.txtSendCertBagCnt.Value = string.Empty;
            }

            #region 渲染专项充值方案赠送数据
            if (item != null)
            {
                // The plan may carry a special gift scope. If it does, the gift grid is loaded,
                // the option is ticked, and the option is locked unless mod_present_spec is "1".
                // The first row's spec_name becomes the plan name for the saved record. The
                // handler call afterwards syncs the editors, and unticks the box if the special
                // gift amount is not above 0.
                DataTable dtSpec = _saveBll.GetVipSaveSetSpec(item.flow_id.ToString());
                if (dtSpec != null && dtSpec.Rows.Count > 0)
                {
                    #region 是否允许更改专项方案
                    //页面显示控制
                    if (!"1".Equals(PubClass.GetSystemValue("mod_present_spec")))
                    {
                        this.chkIsSpecialSend.Enabled = false;
                    }
                    #endregion

                    this.chkIsSpecialSend.Checked = true;
                    this.FillEmptyDt(dtSpec, 10);
                    this.gvSpecSend.DtSource = dtSpec;
                    this.gvSpecSend.DataTableBing();
                    this.hidSelectPlanNameSend.Text = SIString.TryStr(dtSpec.Rows[0]["spec_name"]);
                }
                else
                {
                    this.chkIsSpecialSend.Checked = false;
                    this.chkIsSpecialSend.Enabled = true;
                    this.FillEmptySpecGridView(this.gvSpecSend);
                    //清除充值方案选中的项
                    this.hidSelectPlanNameSend.Text = string.Empty;
                }
                this.chkIsSpecialSend_CheckedChanged(null, null);
            }
            #endregion
        }
    }
    
    #endregion

    #region 储值卡小票打印
    /// <summary>
    /// Turns hidPrintModel into a receipt and prints it in the browser with jqprint. The defaults
    /// are a 180px table at font 12. A print_fontsize of n in the ini file gives font n+2 and a
    /// width of n×15 px, e.g. 10 gives 12 and 150px. The branch's pos print settings choose HTML
    /// table output, or plain text when print_type is "2".
    /// </summary>
    protected void btnPosCardPrint_Click(object sender, EventArgs e)
    {
        string printsize = "180px";  //打印纸张大小
        string printfontsize = "12";
        string rowHeight = "15px";  //每行高度
        bool ispringtype = true;
        string vary = "";
        string cutpaperorder = "";
        string iniFile = Server.MapPath("~/eShop4POS.ini");
        StringBuilder temp = new StringBuilder(255);
        GetPrivateProfileString("pos", "print_fontsize", "", temp, 255, iniFile);
        if (temp.ToString() != "")
        {
            // Non-numeric text in print_fontsize makes Convert.ToInt32 throw.
            printfontsize = (Convert.ToInt32(temp.ToString()) + 2).ToString();
            printsize = Convert.ToSingle(Convert.ToInt32(temp.ToString()) * 15) + "px";
        }

        //打印机设置
        DataTable dtPrintSet = new SheetManageBLL().GetPosPrintInfo(BasePage.GVar.LoginBranchNo.ToString());
        if (dtPrintSet.Rows.Count > 0)
        {
            #region 判断打印机类型
            if (dtPrintSet.Rows[0]["print_type"].ToString().Trim() == "2")
            {
                ispringtype = false;  //文本打印方式
            }

            string comno = "";
            comno = dtPrintSet.Rows[0]["com_no"].ToString().Trim();

            cutpaperorder = dtPrintSet.Rows[0]["cutpaper_order"].ToString().Trim();
            // cutpaper_order is a comma list of character codes. Each code becomes a
            // "+String.fromCharCode(n)" term appended to vary.
            foreach (string ToAdd in cutpaperorder.Split(','))
            {
                vary += "+String.fromCharCode(" + ToAdd + ")";
            }

            #endregion
        }

        #region 根据POS传过来的各种参数进行处理
        string[] prints = hidPrintModel.Text.Split(',');
        // Fewer than seven fields means no successful recharge since the last reset.
        if (prints == null || prints.Length < 7)
        {
            BasePage.Alert("无可打印数据！", this.Page);
            return;
        }
        string sourceFlowId = hidFlowId.Text;
        RMGiftCertificateBll bll = new RMGiftCertificateBll();
        // Gift certificates are looked up by the flow number in hidFlowId and the card id in field
        // 3.
        DataTable dt = bll.GetGiftCertInfoList(sourceFlowId, prints[3]);

        StringBuilder sBuilder = new StringBuilder();
        // pos_vipsav_branch "1" adds a line with the login branch. The time format uses full-width
        // colons.
        string val = PubClass.GetSystemValue("pos_vipsav_branch");
        string currentDate = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss");
        if (ispringtype)
        {
            sBuilder.Append(@"<table border=""0""  style=""" + "width:" + printsize + ";max-width:" + printsize + ";font-size:" + printfontsize + @";"" cellpadding=""0"" cellspacing=""0"">");
            sBuilder.Append(@"<tr><td  colspan=""2"" style=""white-space: nowrap;"">---------------------------------------------</td></tr>");
            sBuilder.Append("<tr style=\"height:" + rowHeight + ";\"><td align=\"center\"  colspan=\"2\">储值卡充值</td></tr>");
            if (val == "1")
            {
                sBuilder.Append(@"<tr><td  colspan=""2"">分店: [" + BasePage.GVar.LoginBranchNo + "]" + BasePage.GVar.LoginBranchName + "</td></tr>");
            }
            // In the table layout, fields 0 and 7 are parsed and shown with two decimals. The text
            // layout prints them as stored.
            decimal dData = 0;
            decimal.TryParse(prints[0], out dData);
            decimal dData2 = 0;
            decimal.TryParse(prints[7], out dData2);
            sBuilder.Append(@"<tr><td  colspan=""2"">会员编号: " + prints[3] + @"</td></tr>");
            sBuilder.Append(@"<tr><td  colspan=""2"">充值金额: " + dData.ToString("F") + @"</td></tr>");
            sBuilder.Append(@"<tr><td  colspan=""2"">实收金额: " + dData2.ToString("F") + @"</td></tr>");
            sBuilder.Append(@"<tr><td  colspan=""2"">充值时间: " + currentDate + @"</td></tr>");
            sBuilder.Append(@"<tr><td  colspan=""2"">赠送金额: " + prints[1] + @"</td></tr>");
            sBuilder.Append(@"<tr><td  colspan=""2"">赠送积分: " + prints[6] + @"</td></tr>");
            sBuilder.Append(@"<tr><td  colspan=""2"">卡内余额: " + prints[2] + @"</td></tr>");
            #region 专项
            // NONE in field 8 means there was no special recharge. Field 9 is the ;-separated
            // scope text from GetSpecCheckItemsName. Each part is split on '-' into a label and
            // names, and the names are split on '|' into one row each. Text without ';' is printed
            // whole on one line.
            if (prints.Length >= 11)
            {
                string temp_Flag = prints[8];
                if (!"NONE".Equals(temp_Flag))
                {
                    string specCheckFlags = prints[9];
                    decimal specAccNum = 0;
                    decimal.TryParse(prints[10], out specAccNum);
                    if (!string.IsNullOrEmpty(specCheckFlags))
                    {
                        sBuilder.Append(@"<tr><td  colspan=""2"" style=""max-width:200px;word-break: break-all;"">充值专项:</td></tr>");
                    }
                    if (specCheckFlags.Contains(";"))
                    {
                        foreach (string checkFlag in specCheckFlags.Split(';'))
                        {
                            if (!string.IsNullOrEmpty(checkFlag))
                            {
                                // Each non-empty part must contain '-', which
                                // GetSpecCheckItemsName always writes, or the [1] index throws.
                                string[] specAry = checkFlag.Split('-');
                                string checkFlagName = specAry[0];
                                string checkItemName = specAry[1];
                                if (!string.IsNullOrEmpty(checkFlagName))
                                {
                                    sBuilder.AppendFormat(@"<tr><td  colspan=""2"" style=""max-width:200px;word-break: break-all;"">{0}</td></tr>",
                                        checkFlagName + ":");
                                }
                                if (!string.IsNullOrEmpty(checkItemName))
                                {
                                    string[] arrItemname = checkItemName.Split('|');
                                    for (int j = 0; j < arrItemname.Length; j++)
                                    {
                                        sBuilder.AppendFormat(@"<tr><td  colspan=""2"" style=""max-width:200px;word-break: break-all;"">{0}</td></tr>", arrItemname[j]);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        sBuilder.AppendFormat(@"<tr><td  colspan=""2"" style=""max-width:200px;word-break: break-all;"">充值专项: {0}</td></tr>", specCheckFlags);
                    }
                    sBuilder.Append(@"<tr><td  colspan=""2"">专项余额: " + specAccNum.ToString("F") + @"</td></tr>");
                }
            }
            #endregion
            #region 专项赠送
            // Fields 11 to 13 repeat the same layout for the special gift.
            if (prints.Length >= 14)
            {
                string sendTemp_Flag = prints[11];
                if (!"NONE".Equals(sendTemp_Flag))
                {
                    string specSendCheckFlags = prints[12];
                    decimal specSendAccNum = 0;
                    decimal.TryParse(prints[13], out specSendAccNum);
                    if (!string.IsNullOrEmpty(specSendCheckFlags))
                    {
                        sBuilder.Append(@"<tr><td  colspan=""2"" style=""max-width:200px;word-break: break-all;"">充值赠送专项:</td></tr>");
                    }
                    if (specSendCheckFlags.Contains(";"))
                    {
                        foreach (string checkFlag in specSendCheckFlags.Split(';'))
                        {
                            if (!string.IsNullOrEmpty(checkFlag))
                            {
                                string[] specSendAry = checkFlag.Split('-');
                                string specSendCheckFlagName = specSendAry[0];
                                string specSendCheckItemName = specSendAry[1];
                                if (!string.IsNullOrEmpty(specSendCheckFlagName))
                                {
                                    sBuilder.AppendFormat(@"<tr><td  colspan=""2"" style=""max-width:200px;word-break: break-all;"">{0}</td></tr>",
                                        specSendCheckFlagName + ":");
                                }
                                if (!string.IsNullOrEmpty(specSendCheckItemName))
                                {
                                    string[] arrItemname = specSendCheckItemName.Split('|');
                                    for (int j = 0; j < arrItemname.Length; j++)
                                    {
                                        sBuilder.AppendFormat(@"<tr><td  colspan=""2"" style=""max-width:200px;word-break: break-all;"">{0}</td></tr>", arrItemname[j]);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        sBuilder.AppendFormat(@"<tr><td  colspan=""2"" style=""max-width:200px;word-break: break-all;"">充值赠送专项: {0}</td></tr>", specSendCheckFlags);
                    }
                    sBuilder.Append(@"<tr><td  colspan=""2"">专项赠送余额: " + specSendAccNum.ToString("F") + @"</td></tr>");
                }
            }
            #endregion
            sBuilder.Append(@"<tr><td  colspan=""2"">充值付款方式: " + prints[4] + @"</td></tr>");
            sBuilder.Append(@"<tr><td  colspan=""2"">备注: " + prints[5] + @"</td></tr>");
            sBuilder.Append(@"<tr><td  colspan=""2"" style=""white-space: nowrap;"">---------------------------------------------</td></tr>");
            //购物券
            if (dt != null && dt.Rows.Count > 0)
            {
                sBuilder.Append(@"<tr><td  colspan=""2""></td></tr>");
                sBuilder.Append(@"<td align=""center""  colspan=""2"">购物券</td></tr>");
                sBuilder.Append(@"<tr><td  colspan=""2"">您本次充值获得以下购物券：</td></tr>");
                foreach (DataRow row in dt.Rows)
                {
                    string memo = row["memo"].ToString().Trim();
                    string money = row["gift_money"].ToString().Trim();
                    string cert_no = row["giftcert_no"].ToString().Trim();
                    // cert_type "2" shows the face value with 折; any other type shows it with 元.
                    string type = row["cert_type"].ToString().Trim() == "2" ? "折" : "元";
                    sBuilder.Append(@"<tr><td  colspan=""2"">券号【" + cert_no + @"】</td></tr>");
                    sBuilder.Append(@"<tr><td  colspan=""2"">说明【" + memo + @"】</td></tr>");
                    sBuilder.Append(@"<tr><td  colspan=""2"">面额【" + money + type + @"】</td></tr>");
                    string day = row["giftcert_day"].ToString().Trim();
                    sBuilder.Append(@"<tr><td  colspan=""2"">有效期【" + day + @"】</td></tr>");
                    // A week value like "1,3,5," loses its last character and gets the 星期 prefix.
                    // An empty value, or one with no comma after its first character, prints 无效.
                    string startend = row["week"].ToString().Trim();
                    if (!string.IsNullOrEmpty(startend) && startend.IndexOf(",") > 0)
                    {
                        startend = "星期" + startend.Substring(0, startend.Length - 1);
                    }
                    else
                    {
                        startend = "无效";
                    }
                    sBuilder.Append(@"<tr><td  colspan=""2"">使用日【" + startend + @"】</td></tr>");
                    // An empty or zero consume_amt prints 不限制. Otherwise it is rounded to two
                    // places, e.g. 12.346 gives "12.35元".
                    string usingPrice = row["consume_amt"].ToString().Trim();
                    if (usingPrice == "")
                    {
                        usingPrice = "不限制";
                    }
                    else if (decimal.Parse(usingPrice) == 0M)
                    {
                        usingPrice = "不限制";
                    }
                    else
                    {
                        decimal tmp = Math.Round(decimal.Parse(usingPrice), 2);
                        usingPrice = tmp.ToString() + "元";
                    }
                    sBuilder.Append(@"<tr><td  colspan=""2"">最低使用消费额【" + usingPrice + @"】</td></tr>");
                    sBuilder.Append(@" ");
                }
            }
            sBuilder.Append(@"</table>");
        }
        else
        {
            // Text mode. Both the verbatim @"\r\n" and the escaped "\\r\\n" put a literal
            // backslash-r-backslash-n into the text. That becomes a line break once the text sits
            // inside the JavaScript string built at the end.
            sBuilder.Append(@"--------------------------------\r\n");
            sBuilder.Append("         储值卡充值\\r\\n");
            if (val == "1")
            {
                sBuilder.Append(" 分店: [" + BasePage.GVar.LoginBranchNo + "]" + BasePage.GVar.LoginBranchName + "\\r\\n");
            }
            sBuilder.Append(" 会员编号: " + prints[3] + @"\r\n");
            sBuilder.Append(" 充值金额: " + prints[0] + @"\r\n");
            sBuilder.Append(" 实收金额: " + prints[7] + @"\r\n");
            sBuilder.Append(" 充值时间: " + currentDate + @"\r\n");
            sBuilder.Append(" 赠送金额: " + prints[1] + @"\r\n");
            sBuilder.Append(" 赠送积分: " + prints[6] + @"\r\n");
            sBuilder.Append(" 卡内余额: " + prints[2] + @"\r\n");
            #region 专项
            if (prints.Length >= 11)
            {
                string temp_Flag = prints[8];
                if (!"NONE".Equals(temp_Flag))
                {
                    string specCheckFlags = prints[9];
                    decimal specAccNum = 0;
                    decimal.TryParse(prints[10], out specAccNum);
                    // Long scope text is wrapped at 16 characters on the first line and 30 on each
                    // later line. A 50-character text prints as lines of 16, 30 and 4.
                    int nLen = 16;//第一行字符个数
                    //将第一行进行分解
                    if (specCheckFlags.Length <= nLen)
                    {
                        sBuilder.Append(string.Format(" 充值专项: {0}\\r\\n",
                            specCheckFlags));
                    }
                    else
                    {
                        sBuilder.Append(string.Format(" 充值专项: {0}\\r\\n",
                            specCheckFlags.Substring(0, nLen)));
                        string sub = specCheckFlags.Substring(nLen);
                        nLen = 30;
                        //将其他行进行分解输出
                        while (true)
                        {
                            if (sub.Length <= nLen)
                            {
                                sBuilder.Append(string.Format("  {0}\\r\\n", sub));
                                break;
                            }
                            sBuilder.Append(string.Format("  {0}\\r\\n", sub.Substring(0, nLen)));
                            sub = sub.Substring(nLen);
                        }
                    }
                    sBuilder.Append(@" 专项余额: " + specAccNum.ToString("F") + @"\r\n");
                }
            }
            #endregion
            #region 专项赠送
            if (prints.Length >= 14)
            {
                string sendTemp_Flag = prints[11];
                if (!"NONE".Equals(sendTemp_Flag))
                {
                    string specSendCheckFlags = prints[12];
                    decimal specSendAccNum = 0;
                    decimal.TryParse(prints[13], out specSendAccNum);
                    // The gift heading is longer, so its first line takes only 12 characters
                    // before the same 30-character wrapping.
                    int nLen = 12;//第一行字符个数
                    //将第一行进行分解
                    if (specSendCheckFlags.Length <= nLen)
                    {
                        sBuilder.Append(string.Format(" 充值赠送专项: {0}\\r\\n",
                            specSendCheckFlags));
                    }
                    else
                    {
                        sBuilder.Append(string.Format(" 充值赠送专项: {0}\\r\\n",
                            specSendCheckFlags.Substring(0, nLen)));
                        string sub = specSendCheckFlags.Substring(nLen);
                        nLen = 30;
                        //将其他行进行分解输出
                        while (true)
                        {
                            if (sub.Length <= nLen)
                            {
                                sBuilder.Append(string.Format("  {0}\\r\\n", sub));
                                break;
                            }
                            sBuilder.Append(string.Format("  {0}\\r\\n", sub.Substring(0, nLen)));
                            sub = sub.Substring(nLen);
                        }
                    }
                    sBuilder.Append(@" 专项赠送余额: " + specSendAccNum.ToString("F") + @"\r\n");
                }
            }
            #endregion
            sBuilder.Append(@" 充值付款方式: " + prints[4] + @"\r\n");
            sBuilder.Append(@" 备注: " + prints[5] + @"\r\n");
            sBuilder.Append(@"--------------------------------\r\n");
            //购物券
            if (dt != null && dt.Rows.Count > 0)
            {
                sBuilder.Append(@"\r\n");
                sBuilder.Append(@"          购物券\r\n");
                sBuilder.Append(@"您本次充值获得以下购物券：\r\n");
                foreach (DataRow row in dt.Rows)
                {
                    string memo = row["memo"].ToString().Trim();
                    string money = row["gift_money"].ToString().Trim();
                    string cert_no = row["giftcert_no"].ToString().Trim();
                    string type = row["cert_type"].ToString().Trim() == "2" ? "折" : "元";
                    sBuilder.Append(@"券号【" + cert_no + @"】");
                    sBuilder.Append(@"说明【" + memo + @"】");
                    sBuilder.Append(@"面额【" + money + type + @"】");
                    string day = row["giftcert_day"].ToString().Trim();
                    sBuilder.Append(@"有效期【" + day + @"】");
                    string startend = row["week"].ToString().Trim();
                    if (!string.IsNullOrEmpty(startend) && startend.IndexOf(",") > 0)
                    {
                        startend = "星期" + startend.Substring(0, startend.Length - 1);
                    }
                    else
                    {
                        startend = "无效";
                    }
                    sBuilder.Append(@"使用日【" + startend + @"】");
                    string usingPrice = row["consume_amt"].ToString().Trim();
                    if (usingPrice == "")
                    {
                        usingPrice = "不限制";
                    }
                    else if (decimal.Parse(usingPrice) == 0M)
                    {
                        usingPrice = "不限制";
                    }
                    else
                    {
                        decimal tmp = Math.Round(decimal.Parse(usingPrice), 2);
                        usingPrice = tmp.ToString() + "元";
                    }
                    sBuilder.Append(@"最低使用消费额【" + usingPrice + @"】");
                    sBuilder.Append(@" ");
                }
            }
            sBuilder.Append(@"\r\n\r\n\r\n");
        }

        #endregion
        //插入打印指令
        var strJs = string.Format("var div=$('<div></div>'); div.html('{0}');div.jqprint();", sBuilder.ToString());
        // The receipt is placed inside a single-quoted JavaScript string passed to div.html and
        // printed with jqprint. The millisecond value gives the script key a different value on
        // each click, so each print is registered again.
        BasePage.RegisterJs2(DateTime.Now.Millisecond.ToString(), strJs, this.Page);
    }
    #endregion

    #region 付方式添加完返回后，实现转账逻辑
    /// <summary>
    /// Finishes a dialog payment. It takes the flow number set by btnAdd_Click and the trade number
    /// from hidTradeNo, and empties both fields before the commit so a later postback finds them
    /// blank. It then runs UpdateResidualAmt with the two values.
    /// </summary>
    protected void hidPayBack_Click(object sender, EventArgs e)
    {
        string flow_Id = hidFlowId.Text;
        string tradeNo = hidTradeNo.Text;
        hidFlowId.Text = "";
        hidTradeNo.Text = "";
        UpdateResidualAmt(flow_Id, tradeNo);
    }
    #endregion

    #region 未查询到会员
    /// <summary>
    /// Click target passed to the member selection page as zero; it only shows the not-found alert.
    /// </summary>
    protected void btnZero_Click(object sender, EventArgs e)
    {
        BasePage.Alert("未查询到有效会员", this.Page);
    }
    #endregion

    #region 专项储值
    /// <summary>
    /// Enables or disables all recharge scope editors together. The limit dates are enabled only
    /// when both the option and chkLimitDate are ticked. When enabled, picker visibility is
    /// refreshed for the current scope type.
    /// </summary>
    protected void chkIsSpecial_CheckedChanged(object sender, EventArgs e)
    {
        bool isEnable = this.chkIsSpecial.Checked;
        this.ddlSaleItems.Enabled = isEnable;
        this.txtClass.ctlEnabled = isEnable;
        this.txtBrand.ctlEnabled = isEnable;
        this.txtItem.ctlEnabled = isEnable;
        this.txtJici.ctlEnabled = isEnable;
        this.txtPayRate.Enabled = isEnable;
        this.btnAddSpec.Enabled = isEnable;
        this.btnDelSpec.Enabled = isEnable;
        this.btnSelectSpec.Enabled = isEnable;
        this.gvSpec.Enabled = isEnable;
        this.chkLimitDate.Enabled = isEnable;
        this.txtLimitBeginDate.Enabled = this.txtLimitEndDate.Enabled = chkLimitDate.Checked ? isEnable : false;
        //重新触发当前关联的数据限制
        if (isEnable)
        {
            this.ddlSaleItems_SelectedIndexChanged(null, null);
        }
    }
    /// <summary>
    /// Shows only the picker for the selected scope type, matching the labels in GetCheckFlagDesc:
    /// C 类别, B 品牌, I 商品, J 计次, S 门店. Other values leave visibility unchanged.
    /// </summary>
    protected void ddlSaleItems_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (ddlSaleItems.SelectedValue)
        {
            case "C":
                this.txtClass.Visible = true;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                break;
            case "B":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = true;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                break;
            case "I":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = true;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                break;
            case "J":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = true;
                this.txtBranch.Visible = false;
                break;
            case "S":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = true;
                break;
            default:
                break;
        }
    }
    #endregion

    #region 专项储值-赠送
    /// <summary>
    /// 判断专项储值赠送方案
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void chkIsSpecialSend_CheckedChanged(object sender, EventArgs e)
    {
        // Turning on the gift scope is refused when the special gift amount is 0 or less. The box
        // is unticked again and the editors keep their previous state.
        bool isEnable = this.chkIsSpecialSend.Checked;
        if (isEnable)
        {
            decimal decPreSendAmt = SIString.TryDec(this.txtSendAmtSpec.Text, 0);
            if (decPreSendAmt <= 0)
            {
                BasePage.RegisterJs2("SHOW3", "alert('赠送金额为零，不需填赠送专项！')", this.Page);
                this.chkIsSpecialSend.Checked = false;
                return;
            }
        }
        this.ddlSaleItemsSend.Enabled = isEnable;
        this.txtClassSend.ctlEnabled = isEnable;
        this.txtBrandSend.ctlEnabled = isEnable;
        this.txtItemSend.ctlEnabled = isEnable;
        this.txtJiciSend.ctlEnabled = isEnable;
        this.txtPayRateSend.Enabled = isEnable;
        this.btnAddSpecSend.Enabled = isEnable;
        this.btnDelSpecSend.Enabled = isEnable;
        this.btnSelectSpecSend.Enabled = isEnable;
        this.gvSpecSend.Enabled = isEnable;
        this.chkLimitDateSend.Enabled = isEnable;
        this.txtLimitBeginDateSend.Enabled = this.txtLimitEndDateSend.Enabled = chkLimitDateSend.Checked ? isEnable : false;
        //重新触发当前关联的数据限制
        if (isEnable)
        {
            this.ddlSaleItemsSend_SelectedIndexChanged(null, null);
        }
    }
    /// <summary>
    /// Same switch as ddlSaleItems_SelectedIndexChanged, for the gift pickers.
    /// </summary>
    protected void ddlSaleItemsSend_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (ddlSaleItemsSend.SelectedValue)
        {
            case "C":
                this.txtClassSend.Visible = true;
                this.txtBrandSend.Visible = false;
                this.txtItemSend.Visible = false;
                this.txtJiciSend.Visible = false;
                this.txtBranchSend.Visible = false;
                break;
            case "B":
                this.txtClassSend.Visible = false;
                this.txtBrandSend.Visible = true;
                this.txtItemSend.Visible = false;
                this.txtJiciSend.Visible = false;
                this.txtBranchSend.Visible = false;
                break;
            case "I":
                this.txtClassSend.Visible = false;
                this.txtBrandSend.Visible = false;
                this.txtItemSend.Visible = true;
                this.txtJiciSend.Visible = false;
                this.txtBranchSend.Visible = false;
                break;
            case "J":
                this.txtClassSend.Visible = false;
                this.txtBrandSend.Visible = false;
                this.txtItemSend.Visible = false;
                this.txtJiciSend.Visible = true;
                this.txtBranchSend.Visible = false;
                break;
            case "S":
                this.txtClassSend.Visible = false;
                this.txtBrandSend.Visible = false;
                this.txtItemSend.Visible = false;
                this.txtJiciSend.Visible = false;
                this.txtBranchSend.Visible = true;
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Resolves a plan's PLUS codes to [no]name text in txtSendPlus. "P1|P2" first builds "
    /// plus_no='P1' or plus_no='P2' or". The last "or" is cut and the rest wrapped, giving " and (
    /// plus_no='P1' or plus_no='P2' )". Quotes inside a code are doubled. Blank entries are
    /// skipped, and if all are blank an empty condition is passed to GetPlusInfo.
    /// </summary>
    private void RenderPlus(string listPlusNo)
    {
        txtSendPlus.Value = "";
        if (!string.IsNullOrEmpty(listPlusNo))
        {
            string[] temp = listPlusNo.Split('|'); //PLUS编码数组
            string param = string.Empty;
            if (temp.Length > 0)
            {
                for (int i = 0; i < temp.Length; i++)
                {
                    if (!string.IsNullOrWhiteSpace(temp[i].Trim()))
                    {
                        param += " plus_no='" + temp[i].TrimEnd().Replace("'", "''") + "' or";
                    }
                }
            }
            if (!string.IsNullOrEmpty(param))
            {
                param = " and (" + param.Substring(0, param.LastIndexOf("or")) + ")";
            }
            DataTable dtPlus = _saveBll.GetPlusInfo(param); //获取PLUS基础资料
            if (dtPlus != null && dtPlus.Rows.Count > 0)
            {
                string plusInfo = string.Empty;
                foreach (DataRow dr in dtPlus.Rows)
                {
                    plusInfo += "[" + dr["plus_no"].ToString() + "]" + dr["plus_name"].ToString() + ";";
                }
                plusInfo = plusInfo.Length > 0 ? plusInfo.Remove(plusInfo.LastIndexOf(';')) : "";
                txtSendPlus.Value = plusInfo;
            }
        }
    }

    #region 储值方案弹出窗口
    /// <summary>
    /// 选择储值方案选中后触发
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnSelectType_Click(object sender, EventArgs e)
    {
        // Runs after the plan picker has put a plan's flow id in hidSelectFlowId. It loads that
        // plan through GetSaveSet and fills the gift fields as recharge_amt_TextChanged does,
        // using pay_amt as the amount. Unlike that handler, it leaves txtSendPlus alone when no
        // plan is found, and it loads the special gift grid from hidSelectFlowId even then.
        if (string.IsNullOrWhiteSpace(SIString.TryStr(this.hidSelectFlowId.Text)))
        {
            BasePage.Alert("请选择一条记录！", this.Page);
            return;
        }
        bool isJcsFlag = (BasePage.GVar.IsVipOnly == "1");
        string strVipType = this.txtvip_type.Value;  //当前选择会员类型
        decimal recharge = SIString.TryDec(pay_amt.Text);

        // The flow id is parsed as a decimal and passed to GetSaveSet, where the single-plan path
        // passes null instead.
        var flowId = SIString.TryDec(this.hidSelectFlowId.Text);
        //如果会员不赠送积分，则累计积分设置为0
        //会员类型
        if (txtAccFlag.Value.Equals("0"))
        { txtSendAcc.Value = "0.00"; }
        t_rm_vip_saveset item = _saveBll.GetSaveSet(recharge, BasePage.GVar.LoginBranchNo, strVipType, flowId);
        if (item != null)
        {
            txtYhMemo.Text = string.IsNullOrEmpty(item.memo) ? "" : item.memo;
            txtSendAmt.Text = item.send_amt?.ToString("#0.00");
            txtSendCnt.Value = item.send_cnt.ToString();
            txtSendAmtSpec.Text = item.send_amt_spec?.ToString("#0.00");
            txtSendCntSpec.Value = item.send_cnt_spec.ToString();
            if (!txtAccFlag.Value.Equals("0"))
            {
                if ("0".Equals(item.acc_type))
                {
                    txtSendAcc.Value = item.send_acc?.ToString("#0.00");
                }
                else if ("1".Equals(item.acc_type))//如果充值折算积分，此时充值销售可以赠送积分，且按照设置的比率进行积分折算
                {
                    txtSendAcc.Value = (item.send_acc * recharge)?.ToString("#0.00");
                }
                else
                {
                    txtSendAcc.Value = "0.00";
                }
            }
            //编码
            string[] sendListAry = item.sendg_list.Split('|');
            List<string> lst = new List<string>();
            foreach (string sendItem in sendListAry)//逐个赠送
            {
                lst.Add(sendItem.Split('$')[0]);
            }
            DataTable itemList = _itemBll.GetItemListByNos(lst.ToArray());
            string itemInfo = string.Empty;
            foreach (DataRow dr in itemList.Rows)
            {
                itemInfo += "[" + dr["item_no"].ToString() + "]" + dr["item_name"].ToString() + ";";
            }
            itemInfo = itemInfo.Length > 0 ? itemInfo.Remove(itemInfo.LastIndexOf(';')) : "";
            txtSendItems.Value = itemInfo;

            string[] sendsListAry = item.sends_list.Split('|');
            DataTable DtSj = _saveBll.GetStoredInfo(sendsListAry, BasePage.GVar.LoginBranchNo, "");
            //门店计次渲染
            string sjData = string.Empty; ;
            foreach (DataRow dr in DtSj.Rows)
            {
                sjData += "[" + dr["server_no"].ToString() + "]" + dr["server_name"].ToString() + ";";
            }
            sjData = sjData.Length > 0 ? sjData.Remove(sjData.LastIndexOf(';')) : "";
            txtSendJc.Value = sjData;
            RenderPlus(item.sendp_list);
            Session["tempSaveSet"] = item;
        }
        else
        {
            txtSendItems.Value = "";
            txtSendJc.Value = "";
        }
        //是否开启授权券电子券赠送
        if (PubClass.GetSystemValue("open_gwqamt") == "1")
        {
            if (item != null && !string.IsNullOrEmpty(item.Send_Cert_code))
            {
                this.txtSendCert.Value = "[" + item.Send_Cert_code + "]" + item.Send_Cert_Name;
                this.txtSendCertQty.Value = item.Send_cert_perqty.ToString();
                this.txtSendCertCnt.Value = item.Send_cert_cnt.ToString();
                this.txtSendCertAmt.Value = item.memo ?? string.Empty;
                this.hideCardType.Text = item.card_type; //卡类别：1：证书卡 0：代金券
            }
            else
            {
                this.txtSendCert.Value = "";
                this.txtSendCertQty.Value = "";
                this.txtSendCertCnt.Value = "";
                this.txtSendCertAmt.Value = "";
                this.hideCardType.Text = "";
            }
        }
        else
        {
            if (item != null && !string.IsNullOrEmpty(item.Send_Cert_code))
            {
                this.txtSendCert.Value = "[" + item.Send_Cert_code + "]" + item.Send_Cert_Name;
                this.txtSendCertQty.Value = item.Send_cert_perqty.ToString();
                this.txtSendCertCnt.Value = item.Send_cert_cnt.ToString();
                this.txtSendCertAmt.Value = item.Send_Cert_Amt.ToString();
            }
            else
            {
                this.txtSendCert.Value = "";
                this.txtSendCertQty.Value = "";
                this.txtSendCertCnt.Value = "";
                this.txtSendCertAmt.Value = "";
            }
        }
        //储值卡赠送包
        if (null != item && !string.IsNullOrEmpty(item.send_certbag_id))
        {
            this.txtSendCertBag.Value = "[" + item.send_certbag_id + "]" + item.send_certbag_name;
            this.txtSendCertBagQty.Value = item.send_certbag_perqty.ToString();
            this.txtSendCertBagCnt.Value = item.send_certbag_cnt.ToString();
        }
        else
        {
            this.txtSendCertBag.Value = string.Empty;
            this.txtSendCertBagQty.Value = string.Empty;
            this.txtSendCertBagCnt.Value = string.Empty;
        }

        #region 渲染专项充值方案赠送数据
        {
            // The gift grid is loaded by the picked flow id, with the same locking, plan-name and
            // unticking rules as in recharge_amt_TextChanged.
            DataTable dtSpec = _saveBll.GetVipSaveSetSpec(this.hidSelectFlowId.Text);
            if (dtSpec != null && dtSpec.Rows.Count > 0)
            {
                #region 是否允许更改专项方案
                //页面显示控制
                if (!"1".Equals(PubClass.GetSystemValue("mod_present_spec")))
                {
                    this.chkIsSpecialSend.Enabled = false;
                }
                #endregion

                this.chkIsSpecialSend.Checked = true;
                this.FillEmptyDt(dtSpec, 10);
                this.gvSpecSend.DtSource = dtSpec;
                this.gvSpecSend.DataTableBing();
                this.hidSelectPlanNameSend.Text = SIString.TryStr(dtSpec.Rows[0]["spec_name"]);
            }
            else
            {
                this.chkIsSpecialSend.Checked = false;
                this.chkIsSpecialSend.Enabled = true;
                this.FillEmptySpecGridView(this.gvSpecSend);
                //清除充值方案选中的项
                this.hidSelectPlanNameSend.Text = string.Empty;
            }
            this.chkIsSpecialSend_CheckedChanged(null, null);
        }
        #endregion
    }
    #endregion

    #region 专项储值方案弹出窗口
    /// <summary>
    /// 选择专项储值方案窗口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSelectPlan_Click(object sender, EventArgs e)
    {
        openSelectPlan();
    }
    /// <summary>
    /// 打开方案选择窗口
    /// </summary>
    private void openSelectPlan()
    {
        // Opens the plan picker modally with type=1, the entered amount text and the card type in
        // the query string. The page must have a menuId query value.
        string sizeset = "var iWidth=700;var iHeight=530;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + sizeset + " window.showModalDialog('VipRechargePresent.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "&type=1&recharge_amt=" + this.recharge_amt.Text.Trim() + "&vip_type=" + this.txtvip_type.Value + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=充值优惠选择; center=yes; scroll=yes; resizable=no; status=no');</script>", false);
    }
    #endregion

    #region 专项储值
    /// <summary>
    /// 设置gridview编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSpec_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        // Cancels edits to pay_rate on S rows, so branch rows keep the rate they were added with.
        string curColumnName = e.ColumnName;
        string curCheckFlag = e.CurrentRow.Field<string>("check_flag");
        //如果是编码行，且编码类型为门店，付款比例不允许修改
        if (curColumnName == "pay_rate" && curCheckFlag == "S")
        {
            e.Cancel = true;
        }
    }
    /// <summary>
    /// 填充专项储值GridView
    /// </summary>
    /// <param name="gv"></param>
    private void FillEmptySpecGridView(GridViewEx gv)
    {
        // Ten rows, matching the limit btnAddSpec_Click enforces.
        System.Data.DataTable dt = this.CreateEmptySpecGridView();
        this.FillEmptyDt(dt, 10);
        gv.DtSource = dt;
        gv.DataTableBing();
    }
    /// <summary>
    /// 添加专项储值的数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddSpec_Click(object sender, EventArgs e)
    {
        // Adds the picked codes of the current scope type to gvSpec. For C, and for B unless
        // brand_one_level_6bit is "1", a code that starts with another picked code is dropped:
        // "01,0101,02" becomes "01,02".
        string typeNo = string.Empty;
        string typeName = string.Empty;
        string saleKey = this.ddlSaleItems.SelectedValue;
        switch (saleKey)
        {
            case "C":
                typeNo = this.txtClass.objNo.Text.Trim();
                typeName = this.txtClass.objName.Text.Trim();
                break;
            case "B":
                typeNo = this.txtBrand.objNo.Text.Trim();
                typeName = this.txtBrand.objName.Text.Trim();
                break;
            case "I":
                typeNo = this.txtItem.objNo.Text.Trim();
                typeName = this.txtItem.objName.Text.Trim();
                break;
            case "J":
                typeNo = this.txtJici.objNo.Text.Trim();
                typeName = this.txtJici.objName.Text.Trim();
                break;
            case "S":
                typeNo = this.txtBranch.objNo.Text.Trim();
                typeName = this.txtBranch.objName.Text.Trim();
                break;
            default:
                break;
        }
        if (string.IsNullOrEmpty(typeNo))
        {
            BasePage.Alert("编码不能为空，请重新选择！", this.Page);
            return;
        }
        //上级编码已经选中
        string[] arrTypeNo = typeNo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        bool isContainTwoBigType = PubClass.GetSystemValue("brand_one_level_6bit", "0") == "1";
        if (saleKey == "C" || (saleKey == "B" && !isContainTwoBigType))
        {
            typeNo = string.Join(",", arrTypeNo.Where(x => !arrTypeNo.Any(y => x.StartsWith(y) && x != y)));
        }

        //付款比例
        string strPayRate = this.txtPayRate.Text.Trim();
        decimal decPayRate = 0;
        decimal.TryParse(strPayRate, out decPayRate);
        // Only a zero or unparsable rate is refused here. The (0,100] range is checked for each
        // row in btnAdd_Click.
        if (decPayRate == 0)
        {
            BasePage.Alert("付款比例只能输入0(不包含)-100的数字，请重新输入！", this.Page);
            return;
        }

        //检查编码是否有相同的存在
        DataTable dtSaveSetSpec = this.gvSpec.DtSource;
        // Duplicate and size checks run once the source has ten or more rows, which is always true
        // after padding. For C and prefix-coded B, any prefix relation counts as a duplicate, so
        // 0101 is refused against a stored 01. Other types need an exact code match. Ten filled
        // rows block further additions.
        if (dtSaveSetSpec != null && dtSaveSetSpec.Rows.Count >= 10)
        {
            int nRowCount = 0;
            string strTypeNo = string.Empty;
            foreach (DataRow dr in dtSaveSetSpec.Rows)
            {
                strTypeNo = SIString.TryStr(dr["check_item_no"]);
                //空行跳过
                if (string.Empty.Equals(strTypeNo))
                {
                    continue;
                }
                //如果业务类型相同
                if (saleKey.Equals(dr["check_flag"]))
                {
                    if ((saleKey == "C" || (saleKey == "B" && !isContainTwoBigType)) ?
                        arrTypeNo.Any(x => x.StartsWith(strTypeNo) || strTypeNo.StartsWith(x)) :
                        (typeNo.Split(',')).Contains(strTypeNo))
                    {
                        BasePage.Alert(string.Format("编码[{0}]重复！", strTypeNo), this.Page);
                        return;
                    }
                }
                //计算行数
                nRowCount++;
            }
            if (nRowCount >= 10)
            {
                BasePage.Alert("最多添加10条记录！", this.Page);
                return;
            }
        }

        //添加到界面数据源
        this.AddSaveSetSpec(gvSpec, typeNo, typeName, decPayRate, saleKey);

        //清除专项储值输入
        this.ClearSaveSetSpec();
    }
    /// <summary>
    /// 清除专项储值的显示项
    /// </summary>
    private void ClearSaveSetSpec()
    {
        switch (this.ddlSaleItems.SelectedValue)
        {
            case "C":
                this.txtClass.objNo.Text = string.Empty;
                this.txtClass.objName.Text = string.Empty;
                this.txtClass.objTextShow.Text = string.Empty;
                break;
            case "B":
                this.txtBrand.objNo.Text = string.Empty;
                this.txtBrand.objName.Text = string.Empty;
                this.txtBrand.objTextShow.Text = string.Empty;
                break;
            case "I":
                this.txtItem.objNo.Text = string.Empty;
                this.txtItem.objName.Text = string.Empty;
                this.txtItem.objTextShow.Text = string.Empty;
                break;
            case "J":
                this.txtJici.objNo.Text = string.Empty;
                this.txtJici.objName.Text = string.Empty;
                this.txtJici.objTextShow.Text = string.Empty;
                break;
            default:
                break;
        }
        this.txtPayRate.Text = "100";
    }

    #endregion

    #region 专项储值-赠送
    /// <summary>
    /// 添加专项储值赠送的数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddSpecSend_Click(object sender, EventArgs e)
    {
        // Mirror of btnAddSpec_Click for the gift grid, reading the *Send pickers and
        // txtPayRateSend.
        string typeNo = string.Empty;
        string typeName = string.Empty;
        string saleKey = this.ddlSaleItemsSend.SelectedValue;
        switch (saleKey)
        {
            case "C":
                typeNo = this.txtClassSend.objNo.Text.Trim();
                typeName = this.txtClassSend.objName.Text.Trim();
                break;
            case "B":
                typeNo = this.txtBrandSend.objNo.Text.Trim();
                typeName = this.txtBrandSend.objName.Text.Trim();
                break;
            case "I":
                typeNo = this.txtItemSend.objNo.Text.Trim();
                typeName = this.txtItemSend.objName.Text.Trim();
                break;
            case "J":
                typeNo = this.txtJiciSend.objNo.Text.Trim();
                typeName = this.txtJiciSend.objName.Text.Trim();
                break;
            case "S":
                typeNo = this.txtBranchSend.objNo.Text.Trim();
                typeName = this.txtBranchSend.objName.Text.Trim();
                break;
            default:
                break;
        }
        if (string.IsNullOrEmpty(typeNo))
        {
            BasePage.Alert("编码不能为空，请重新选择！", this.Page);
            return;
        }
        //上级编码已经选中
        string[] arrTypeNo = typeNo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        bool isContainTwoBigType = PubClass.GetSystemValue("brand_one_level_6bit", "0") == "1";
        if (saleKey == "C" || (saleKey == "B" && !isContainTwoBigType))
        {
            typeNo = string.Join(",", arrTypeNo.Where(x => !arrTypeNo.Any(y => x.StartsWith(y) && x != y)));
        }

        //付款比例
        string strPayRate = this.txtPayRateSend.Text.Trim();
        decimal decPayRate = 0;
        decimal.TryParse(strPayRate, out decPayRate);
        if (decPayRate == 0)
        {
            BasePage.Alert("付款比例只能输入0(不包含)-100的数字，请重新输入！", this.Page);
            return;
        }

        //检查编码是否有相同的存在
        DataTable dtSaveSetSpec = this.gvSpecSend.DtSource;
        if (dtSaveSetSpec != null && dtSaveSetSpec.Rows.Count >= 10)
        {
            int nRowCount = 0;
            string strTypeNo = string.Empty;
            foreach (DataRow dr in dtSaveSetSpec.Rows)
            {
                strTypeNo = SIString.TryStr(dr["check_item_no"]);
                //空行跳过
                if (string.Empty.Equals(strTypeNo))
                {
                    continue;
                }
                //如果业务类型相同
                if (saleKey.Equals(dr["check_flag"]))
                {
                    if ((saleKey == "C" || (saleKey == "B" && !isContainTwoBigType)) ?
                        arrTypeNo.Any(x => x.StartsWith(strTypeNo) || strTypeNo.StartsWith(x)) :
                        (typeNo.Split(',')).Contains(strTypeNo))
                    {
                        BasePage.Alert(string.Format("编码[{0}]重复！", strTypeNo), this.Page);
                        return;
                    }
                }
                //计算行数
                nRowCount++;
            }
            if (nRowCount >= 10)
            {
                BasePage.Alert("最多添加10条记录！", this.Page);
                return;
            }
        }

        //添加到界面数据源
        this.AddSaveSetSpec(gvSpecSend, typeNo, typeName, decPayRate, saleKey);


        //清除专项储值输入
        this.ClearSaveSetSpecSend();
    }
    /// <summary>
    /// 清除专项储值赠送的显示项
    /// </summary>
    private void ClearSaveSetSpecSend()
    {
        switch (this.ddlSaleItemsSend.SelectedValue)
        {
            case "C":
                this.txtClassSend.objNo.Text = string.Empty;
                this.txtClassSend.objName.Text = string.Empty;
                this.txtClassSend.objTextShow.Text = string.Empty;
                break;
            case "B":
                this.txtBrandSend.objNo.Text = string.Empty;
                this.txtBrandSend.objName.Text = string.Empty;
                this.txtBrandSend.objTextShow.Text = string.Empty;
                break;
            case "I":
                this.txtItemSend.objNo.Text = string.Empty;
                this.txtItemSend.objName.Text = string.Empty;
                this.txtItemSend.objTextShow.Text = string.Empty;
                break;
            case "J":
                this.txtJiciSend.objNo.Text = string.Empty;
                this.txtJiciSend.objName.Text = string.Empty;
                this.txtJiciSend.objTextShow.Text = string.Empty;
                break;
            case "S":
                this.txtBranchSend.objNo.Text = string.Empty;
                this.txtBranchSend.objName.Text = string.Empty;
                this.txtBranchSend.objTextShow.Text = string.Empty;
                break;
            default:
                break;
        }
        this.txtPayRateSend.Text = "100";
    }
    #endregion

    #region 专项储值公用方法
    /// <summary>
    /// 获取和gridview列头相同结构的空数据表
    /// </summary>
    /// <returns></returns>
    private DataTable CreateEmptySpecGridView()
    {
        // Column layout shared by both grids. check_flag, check_item_no and pay_rate are the
        // columns that btnAdd_Click and UpdateResidualAmt read.
        DataTable dt = new DataTable
        {
            Columns = 
                {
                    new DataColumn("check_flag", typeof(string)),
                    new DataColumn("check_flag_desc", typeof(string)),
                    new DataColumn("check_item_no", typeof(string)),
                    new DataColumn("check_item_name", typeof(string)),
                    new DataColumn("pay_rate", typeof(decimal))
                }
        };
        return dt;
    }

    /// <summary>
    /// 获取gridview数据源的空行
    /// </summary>
    /// <param name="gv"></param>
    /// <returns></returns>
    private DataRow GetEmptySpecRow(GridViewEx gv)
    {
        // Returns the first padding row, found by an empty check_item_no, or null when every row
        // is filled.
        DataTable dt = gv.DtSource;
        if (dt != null && dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (string.Empty.Equals(SIString.TryStr(dr["check_item_no"])))
                {
                    return dr;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 添加专项储值的数据,如果编码中有逗号，则批量增加编码
    /// </summary>
    /// <param name="gv"></param>
    /// <param name="typeNo"></param>
    /// <param name="typeName"></param>
    /// <param name="saleKey"></param>
    private void AddSaveSetSpec(GridViewEx gv, string typeNo, string typeName, decimal decPayRate,
        string saleKey)
    {
        // Writes each code into the next padding row, pairing codes and names by position up to
        // the shorter list. Codes already present with the same scope type are skipped, and a code
        // is not added when no padding row is left. The grid is padded again and rebound only if
        // at least one code passed the checks.
        DataTable dt = gv.DtSource;
        if (dt == null)
        {
            dt = CreateEmptySpecGridView();
        }
        string[] arrTypeNo = typeNo.Split(new char[] { ',' });
        string[] arrTypeName = typeName.Split(new char[] { ',' });
        int nLen = Math.Min(arrTypeNo.Length, arrTypeName.Length);
        bool isHaveAdd = false;
        for (int i = 0; i < nLen; i++)
        {
            if (!string.IsNullOrEmpty(arrTypeNo[i])
                && !dt.AsEnumerable().Any(x => saleKey.Equals(x.Field<string>("check_flag"))
                    && x.Field<string>("check_item_no") == arrTypeNo[i]))
            {
                if (!isHaveAdd)
                {
                    isHaveAdd = true;
                }
                DataRow dr = GetEmptySpecRow(gv);
                if (dr != null)
                {
                    dr["check_flag"] = saleKey;
                    dr["check_flag_desc"] = GetCheckFlagDesc(saleKey);
                    dr["check_item_no"] = arrTypeNo[i];
                    dr["check_item_name"] = arrTypeName[i];
                    dr["pay_rate"] = decPayRate;
                }
            }
        }
        if (isHaveAdd)
        {
            FillEmptyDt(dt, 10);
            gv.DtSource = dt;
            gv.DataTableBing();
        }
    }

    /// <summary>
    /// Label for a scope type letter; unknown letters give empty text.
    /// </summary>
    private string GetCheckFlagDesc(string saleKey)
    {
        switch (saleKey)
        {
            case "C":
                return "类别";
            case "B":
                return "品牌";
            case "I":
                return "商品";
            case "J":
                return "计次";
            case "S":
                return "门店";
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// 删除专项储值的数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelSpec_Click(object sender, EventArgs e)
    {
        // hidDelTypeNo holds "code|flag", e.g. "0101|C". The first row with that flag and code is
        // removed and the grid is padded back to ten rows. Text without '|' does nothing.
        string typeNo = this.hidDelTypeNo.Text.Trim();
        if (string.IsNullOrEmpty(typeNo))
        {
            BasePage.Alert("请选择要删除的数据行！", this.Page);
            return;
        }
        string[] arr = typeNo.Split(new char[] { '|' });
        if (arr.Length < 2)
        {
            return;
        }
        DataTable dt = this.gvSpec.DtSource;
        if (dt != null && dt.Rows.Count > 0)
        {
            DataRow dr = dt.AsEnumerable().Where(x => arr[1].Equals(x.Field<string>("check_flag"))
                && arr[0].Equals(x.Field<string>("check_item_no"))).FirstOrDefault();
            if (dr != null)
            {
                dt.Rows.Remove(dr);
                FillEmptyDt(dt, 10);
                gvSpec.DtSource = dt;
                gvSpec.DataTableBing();
            }
        }
    }
    /// <summary>
    /// 删除专项储值赠送的数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelSpecSend_Click(object sender, EventArgs e)
    {
        // Same removal for the gift grid, using hidDelTypeNoSend.
        string typeNo = this.hidDelTypeNoSend.Text.Trim();
        if (string.IsNullOrEmpty(typeNo))
        {
            BasePage.Alert("请选择要删除的数据行！", this.Page);
            return;
        }
        string[] arr = typeNo.Split(new char[] { '|' });
        if (arr.Length < 2)
        {
            return;
        }
        DataTable dt = this.gvSpecSend.DtSource;
        if (dt != null && dt.Rows.Count > 0)
        {
            DataRow dr = dt.AsEnumerable().Where(x => arr[1].Equals(x.Field<string>("check_flag"))
                && arr[0].Equals(x.Field<string>("check_item_no"))).FirstOrDefault();
            if (dr != null)
            {
                dt.Rows.Remove(dr);
                FillEmptyDt(dt, 10);
                gvSpecSend.DtSource = dt;
                gvSpecSend.DataTableBing();
            }
        }
    }
    /// <summary>
    /// 专项储值方案选择
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSelectSpec_Click(object sender, EventArgs e)
    {
        string sizeset = "var iWidth=700;var iHeight=530;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // Opens the special plan picker modally with type=1. The page must have a menuId query
        // value.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + sizeset + " window.showModalDialog('VipRechargeSpec.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "&type=1&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=专项储值方案选择; center=yes; scroll=yes; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// 选择专项储值方案选中后触发
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnSelectTypeSpec_Click(object sender, EventArgs e)
    {
        // Replaces the whole recharge grid with the rows of the plan whose number is in
        // hidSelectPlanNo, passed through FillEmptyDt with 10.
        string sendSpecPlanNo = this.hidSelectPlanNo.Text;
        DataTable dtSpec = new RMVipSpecSetBll().GetVipSaveSetSpec(sendSpecPlanNo);
        this.FillEmptyDt(dtSpec, 10);
        this.gvSpec.DtSource = dtSpec;
        this.gvSpec.DataTableBing();
    }
    /// <summary>
    /// 选择专项赠送储值方案选中后触发
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnSelectTypeSpecSend_Click(object sender, EventArgs e)
    {
        // Same replacement for the gift grid, using hidSelectPlanNoSend.
        string sendSpecPlanNo = this.hidSelectPlanNoSend.Text;
        DataTable dtSpec = new RMVipSpecSetBll().GetVipSaveSetSpec(sendSpecPlanNo);
        this.FillEmptyDt(dtSpec, 10);
        this.gvSpecSend.DtSource = dtSpec;
        this.gvSpecSend.DataTableBing();
    }
    /// <summary>
    /// Sets the start state after a card lookup. When chained storage is on, chain_mode is "1" for
    /// the login branch and the card was issued elsewhere, a special recharge is forced: the option
    /// is ticked and locked, and tab 3 is shown. Every other case unticks and unlocks the option
    /// and shows tab 1. HLastID is set so the Page_Load script keeps that tab on later postbacks.
    /// </summary>
    public void SelectSpecSavDiv(t_rm_vip_info model)
    {
        string branchNo = model.branch_no; //发卡门店
        if (!string.IsNullOrEmpty(branchNo) && _isSelfSav)
        {
            DataTable dt = _objBranchBll.GetBranchSavChainSetting(BasePage.GVar.LoginBranchNo); //获取储值连锁信息
            if (dt.Rows.Count > 0)
            {
                string nChainMode = dt.Rows[0]["chain_mode"].ToString();//储值连锁模式
                if ("1".Equals(nChainMode) && !string.IsNullOrEmpty(branchNo) && !branchNo.Trim().Equals(BasePage.GVar.LoginBranchNo))
                {
                    chkIsSpecial.Checked = true;
                    chkIsSpecial.Enabled = false;
                    chkIsSpecial_CheckedChanged(null, null);
                    HLastID.Value = "3";
                    BasePage.RegisterJs("ShowIsDiv(3,'btnSpec')", this.Page);
                    return;
                }
            }
        }
        chkIsSpecial.Checked = false;
        chkIsSpecial.Enabled = true;
        chkIsSpecial_CheckedChanged(null, null);
        HLastID.Value = "1";
        BasePage.RegisterJs("ShowIsDiv(1,'btnPresent')", this.Page);
    }
    /// <summary>
    /// Enables both date boxes only while this box is ticked. chkIsSpecial_CheckedChanged also
    /// requires the special option itself to be ticked.
    /// </summary>
    protected void chkLimitDate_CheckedChanged(object sender, EventArgs e)
    {
        this.txtLimitBeginDate.Enabled = this.txtLimitEndDate.Enabled = chkLimitDate.Checked;
    }
    protected void chkLimitDateSend_CheckedChanged(object sender, EventArgs e)
    {
        this.txtLimitBeginDateSend.Enabled = this.txtLimitEndDateSend.Enabled = chkLimitDateSend.Checked;
    }
    #endregion
}
