/*
 * Issues gift certificates in bulk for one certificate type, either as unassigned numbers or
 * spread evenly across selected members. On first load the form is filled from the type's settings
 * and the login branch. Members are found through a paged grid, by keyword and grade search or by
 * importing a spreadsheet of card ids, and the ticked ids are kept as comma lists in hidden text
 * boxes across postbacks. The client calls CreateData through AjaxPro; it validates the numbering
 * plan and checks for existing numbers, then hands off to CreateData1, which applies member scope,
 * branch, pre-issue and per-member limits and inserts the whole batch in one call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI.WebControls;
using AjaxPro;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using JalviNo.CalteNo.Domain;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

/// <summary>
/// Page class; the protected control fields are bound from the markup, and both server events and
/// AjaxPro calls run on instances of it.
/// </summary>
public class ProCode_Prc_GiftCertificateBatch : BasePage
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected TextBox hidGiftType;
    /// <summary>
    /// Selection buffers: hidSelVip and uncheckedVip carry ids ticked or unticked on the client
    /// since the last postback, and checkedVip holds the running selection; btnVipSearch_Click and
    /// gvVipInfo_Bind merge the first two into it.
    /// </summary>
    protected TextBox hidSelVip;
    protected TextBox checkedVip;
    protected TextBox uncheckedVip;
    protected TextBox txtCertCodeAll;
    protected DropDownList ddlCertTypeAll;
    protected TextBox txtCertValAll;
    protected TextBox txtDescribleAll;
    protected TextBox txtPreAll;
    protected TextBox txtGiftBeginNoAll;
    protected TextBox txtQtyAll;
    protected TextBox txtStepAll;
    protected TextBox txtVipNums;
    protected TextBox txtRandomAll;
    protected TextBox txtOperIdAll;
    protected TextBox txtBranchAll;
    protected Controls_UCBranchNo txtUcBranchNo;
    protected DropDownList ddlStatusAll;
    protected TextBox txtOperDateAll;
    protected Controls_UCCalendar txtValidDateAll;
    protected TextBox txtMemo;
    protected TextBox txtVipSearch;
    protected DropDownList ddlVipGrade;
    protected TextBox txtRecordCount;
    protected System.Web.UI.HtmlControls.HtmlInputText hideFileName;
    protected FileUpload fileUploadItemNo;
    protected Button btnImport;
    protected Button btnVipSearch;
    protected EVMETOR.WebControl.GridViewEx gvVipInfo;
    protected Button btnSaveCreate;
    protected Button btnBackAll;

    /// <summary>
    /// One business-layer object per page instance; all database work on this page goes through
    /// these four.
    /// </summary>
    private RMGiftCertificateBll _giftBll = new RMGiftCertificateBll();
    private RMVipTypeBll _vipTypeBll = new RMVipTypeBll();
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    private RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();

    /// <summary>
    /// Tells gvVipInfo_Bind to limit the grid to the card ids stored under ViewState
    /// "importCardId". It lives in ViewState so paging postbacks keep the import filter, and any
    /// stored value that is not a bool reads as false.
    /// </summary>
    private bool _isImortNo
    {
        get
        {
            if (ViewState["is_import_no"] != null && ViewState["is_import_no"].GetType() == typeof(bool))
            {
                return Convert.ToBoolean(ViewState["is_import_no"]);
            }
            return false;
        }
        set
        {
            ViewState["is_import_no"] = value;
        }
    }

    
    //会员管理 是否按区域管理   0：否  1：是
    public string VipManageByArea
    {
        // Page_Load stores the setting in ViewState on first load; if it was never stored this
        // reads as "0".
        get
        {
            if (ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }
            return ViewState["vip_manage_by_area"].ToString();
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The search box holds the placeholder prompt until the user types; it is grey only while
        // that exact text is present, and this runs on every request so the colour follows the
        // posted value.
        if (this.txtVipSearch.Text == "关键字可输入会员ID、姓名、手机进行查询")
            this.txtVipSearch.ForeColor = System.Drawing.Color.Silver;
        else
            this.txtVipSearch.ForeColor = System.Drawing.Color.Black;

        // Disabled on every request, not only the first, so postbacks cannot re-enable it.
        ddlStatusAll.Enabled = false;
        // Registered on each request so the AjaxPro client proxy for CreateData is emitted on
        // postbacks as well.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Prc_GiftCertificateBatch), Page);
        if (!IsPostBack)
        {
            
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.vip_manage_by_area, "0");
           
            // The certificate type code comes from the query string and is kept in hidGiftType for
            // later calls.
            string giftType = Request["giftType"].Trim();
            hidGiftType.Text = giftType;
            //获取选择的礼券信息
            InitInfo(giftType);

            // The grid shows its empty view until a search or an import binds it.
            gvVipInfo.ResetEmptyData();

            //会员等级
            ddlVipGrade.Items.Add(new ListItem("ALL", "-1"));
            DataTable dtVipType = _vipTypeBll.Select();
            if (dtVipType != null && dtVipType.Rows != null && dtVipType.Rows.Count > 0)
            {
                for (int i = 0; i < dtVipType.Rows.Count; i++)
                {
                    ddlVipGrade.Items.Add(new ListItem(dtVipType.Rows[i]["type_name"].ToString(), dtVipType.Rows[i]["type_id"].ToString()));
                }
            }

            // With send_tax_input "0" the sending branch is the fixed login branch; otherwise a
            // branch picker is shown whose "[no]name" text CreateData1 later splits to choose the
            // sending branch. Both cases overwrite the name-only text that InitInfo wrote into
            // txtBranchAll.
            if (PubClass.GetSystemValue("send_tax_input", "0").Equals("0"))
            {
                txtBranchAll.Visible = true;
                txtUcBranchNo.Visible = false;
                txtBranchAll.Text = "[" + GVar.LoginBranchNo + "]" + GVar.LoginBranchName;
            }
            else
            {
                txtBranchAll.Visible = false;
                txtUcBranchNo.Visible = true;
                txtUcBranchNo.objNo.Text = GVar.LoginBranchNo;
                txtUcBranchNo.objName.Text = GVar.LoginBranchName;
                txtUcBranchNo.objTextShow.Text = "[" + GVar.LoginBranchNo + "]" + GVar.LoginBranchName;
            }
        }
        // Registered on every request so the client-side type-change handler runs after each
        // render, postbacks included.
        RegisterJs2("COB", "TypeChangEven()", Page);
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    /// <param name="giftType"></param>
    public void InitInfo(string giftType)
    {
        // On an unknown type the page only alerts and returns, leaving the certificate fields
        // empty; Page_Load still continues with its own setup.
        t_rm_giftcert_baseinfo giftModel = _giftBll.GetGiftCertModel(giftType);
        if (giftModel == null)
        {
            Alert("礼券类型[" + giftType + "]不存在，请重新选择！", Page);
            return;
        }
        ddlCertTypeAll.SelectedValue = giftModel.cert_type;
        txtCertCodeAll.Text = giftModel.cert_code;
        txtDescribleAll.Text = giftModel.memo.ToString();
        txtCertValAll.Text = PubClass.FormatAmount(giftModel.cert_amt.ToString());
        // validity_type "1" uses the fixed dates from the type. Any other value counts from today:
        // with start_day 2 and validity_day 30 the range starts at midnight two days ahead and
        // ends one second before midnight 32 days ahead.
        if (giftModel.validity_type.ToString().Trim() == "1")
        {
            txtValidDateAll.Text = PubClass.FormatDateTime(giftModel.begin_date);
            txtValidDateAll.Text2 = PubClass.FormatDateTime(giftModel.end_date);
        }
        else
        {
            int startDay = Convert.ToInt32(giftModel.start_day);
            int validDay = Convert.ToInt32(giftModel.validity_day);
            txtValidDateAll.Text = PubClass.FormatDateTime(DateTime.Now.Date.AddDays(startDay));
            txtValidDateAll.Text2 = PubClass.FormatDateTime(DateTime.Now.Date.AddDays(startDay + validDay).AddSeconds(-1));
        }

        // Operator and date are display only; CreateData1 takes the operator from GVar again when
        // it builds each certificate.
        txtBranchAll.Text = GVar.LoginBranchName;
        txtOperIdAll.Text = GVar.OperName;
        txtOperDateAll.Text = PubClass.FormatDate(DateTime.Now);
    }

    /// <summary>
    /// Builds the filter dictionary for the member grid query from the keyword box, the grade
    /// dropdown and the operator's sales identity.
    /// </summary>
    private Dictionary<string, string> GetConditionsVip()
    {
        Dictionary<string, string> dicConditions = new Dictionary<string, string>();
        // The placeholder text means no keyword, so it is never sent as a search value.
        if (txtVipSearch.Text != "关键字可输入会员ID、姓名、手机进行查询")
            dicConditions.Add("searchVal", txtVipSearch.Text.Trim());
        if (!string.IsNullOrWhiteSpace(ddlVipGrade.SelectedValue) && ddlVipGrade.SelectedValue != "-1")
        {
            dicConditions.Add("vipTypeId", ddlVipGrade.SelectedValue.Trim());
        }
        // Passed by ref so GetDataGrantConditions can add entries of its own before the operator
        // keys are appended.
        GetDataGrantConditions(ref dicConditions);

        dicConditions.Add("oper_id", GVar.OperId);
        dicConditions.Add("sale_flag", GVar.Sale_flag.ToString());
        dicConditions.Add("sale_id", GVar.Sale_id);
        return dicConditions;
    }

    /// <summary>
    /// AjaxPro entry point called by the page script. Every failed check returns a short code: "6"
    /// non-positive amount, "1" empty begin number, "2" zero step, "3" zero quantity, "7" members
    /// chosen without a per-member count, "4" number longer than 20, "9" quantity not matching
    /// members times per-member count, "5" or "8" an existing number (without or with members).
    /// When all checks pass, the text from CreateData1 is returned unchanged.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string CreateData(string certCode, string certAmt, string certDescirbe, string strPre, 
        string strBeginNo, string selCardIDs, string strStep, string strQty, string strRandom, 
        string strbeginDt, string strendDt, string giftStatus, string giftType, string perVipNums,string memo,string ucBranchNo)
    {
        decimal dCertAmt = SIString.TryDec(certAmt);
        DateTime dbeginDt = SIString.TryDateTime(strbeginDt, DateTime.Now);
        DateTime dendDt = SIString.TryDateTime(strendDt, DateTime.Now.AddMonths(1));
        // Only gift type "1" may have an amount of zero or less.
        if (dCertAmt <= 0 && giftType != "1")
        {
            return "6";
        }
        int iBeginNo = SIString.TryInt(strBeginNo);
        int iStep = SIString.TryInt(strStep);
        int iQty = SIString.TryInt(strQty);
        int iRandom = SIString.TryInt(strRandom);
        strPre = SIString.TryStr(strPre).Trim();
        // Begin-number width sets the minimum digit count; leading zeros in strBeginNo are kept
        // through padding further down.
        int iBeginNoLength = strBeginNo.Length;
        if (strBeginNo == string.Empty)
        {
            return "1";
        }
        if (iStep == 0)
        {
            return "2";
        }
        if (iQty == 0)
        {
            return "3";
        }
        if (selCardIDs != "" && perVipNums == "")
        {
            return "7";
        }
        // Length check on the highest number. Begin "0001", step 1, quantity 50 gives top 50; "50"
        // is shorter than four digits, so width 4 is used, and with prefix "A" plus 3 random
        // digits the total is 8, within the limit of 20.
        int iCurNoTop = iBeginNo + iStep * (iQty - 1);
        int iNewNoLength = 0;
        if (iCurNoTop.ToString().Length >= iBeginNoLength)
        {
            iNewNoLength = iCurNoTop.ToString().Length;
        }
        else
        {
            iNewNoLength = strBeginNo.Trim().Length;//如果重新生成的单号小于原号头则取原号头的长度
        }
        iNewNoLength += strPre.Length + iRandom;//重新计算礼券编码的长度
        if (iNewNoLength > 20)
        {
            return "4";
        }
        int vipNums = 0;
        if (selCardIDs != "")
        {
            // The quantity must split evenly: 3 members with 2 certificates each requires a
            // quantity of exactly 6.
            vipNums = selCardIDs.Split(',').Length;
            if (iQty > (vipNums * SIString.TryInt(perVipNums)) || iQty < (vipNums * SIString.TryInt(perVipNums)))
            {
                return "9";
            }
            
        }
        List<t_rm_gift_certificate> sendGifts = new List<t_rm_gift_certificate>();
        string noInPart = string.Empty;
        string randomPart = string.Empty;

        #region 判断单号是否重复
        int iNewNoTemp = 0;
        int iQtyPartCount = 0;
        // Builds every planned number and checks it against stored certificates, so a clash is
        // reported before CreateData1 runs any member checks.
        for (int i = 0; i < iQty; i++)
        {
            if (iRandom > 0)
            {
                // Each GetRandomNumber(10) call gives one digit, so the string already has exactly
                // iRandom characters and the trim and pad branches leave it as it is.
                randomPart = string.Concat(Enumerable.Range(0, iRandom).Select(d => GetRandomNumber(10).ToString()).ToArray());
                if (randomPart.Length >= iRandom)
                {
                    randomPart = randomPart.Substring(0, iRandom);
                }
                else
                {
                    randomPart = randomPart.PadLeft(iRandom, '0');///防止出来的是3位的整数
                }
            }
            // Numbers shorter than the begin width are left-padded with zeros: begin "0001" with
            // step 5 gives 0001, 0006, 0011.
            iNewNoTemp = (iBeginNo + i * iStep);
            if (iNewNoTemp.ToString().Length >= iBeginNoLength)
            {
                // Single quotes in the prefix are doubled so each number forms one quoted literal
                // in the comma list passed to BatchCheckGiftNo.
                noInPart += (noInPart == "" ? "" : ",") + "'" + strPre.Replace("'", "''") + iNewNoTemp.ToString() + randomPart + "'";
            }
            else
            {
                noInPart += (noInPart == "" ? "" : ",") + "'" + strPre.Replace("'", "''") + iNewNoTemp.ToString().PadLeft(iBeginNoLength, '0') + randomPart + "'";//如果生成的号段位数不够则在号头位置补0
            }
            iQtyPartCount += 1;
            // The list is checked in chunks of 2000 numbers, plus the final partial chunk, then
            // reset; quantity 4500 makes three calls with 2000, 2000 and 500 numbers.
            if (iQtyPartCount >= 2000 || i == iQty - 1)
            {
                if (_giftBll.BatchCheckGiftNo(noInPart))
                {
                    if (selCardIDs == "")
                    {
                        return "5";
                    }
                    return "8";
                }
                iQtyPartCount = 0;
                noInPart = "";
            }
        }
        #endregion
         
        // CreateData1 parses every argument again and draws new random suffixes, so when iRandom
        // is above zero its numbers are not the ones checked above, which is why it checks again.
        string strLastCardIds = CreateData1(certCode, certAmt, certDescirbe, strPre,
         strBeginNo, selCardIDs, strStep, strQty, strRandom,
         strbeginDt, strendDt, giftStatus, giftType, perVipNums,memo,ucBranchNo);
        return strLastCardIds;
    }


    /// <summary>
    /// Does the actual issuing. For each selected card it checks that the member falls within the
    /// login branch's scope, then builds all certificate rows, checks for repeated and existing
    /// numbers, enforces the type's pre-issue limit and the per-member daily and total limits, and
    /// only then inserts. Any failure returns a message text and nothing is inserted by
    /// BatchUpdate.
    /// </summary>
    public string CreateData1(string certCode, string certAmt, string certDescirbe, string strPre,
        string strBeginNo, string selCardIDs, string strStep, string strQty, string strRandom,
        string strbeginDt, string strendDt, string giftStatus, string giftType, string perVipNums, string memo,string ucBranchNo)
    {
        decimal dCertAmt = SIString.TryDec(certAmt);
        DateTime dbeginDt = SIString.TryDateTime(strbeginDt, DateTime.Now);
        DateTime dendDt = SIString.TryDateTime(strendDt, DateTime.Now.AddMonths(1));
        int iBeginNo = SIString.TryInt(strBeginNo);
        int iStep = SIString.TryInt(strStep);
        int iQty = SIString.TryInt(strQty);
        int iRandom = SIString.TryInt(strRandom);
        strPre = SIString.TryStr(strPre).Trim();
        int iBeginNoLength = strBeginNo.Length;
        // Comma-split card ids; their order fixes which member receives which run of numbers.
        string[] cardIDs = selCardIDs.Split(',');
        string strLastCardIds = "";
        int iNecesVipNums = 0;
        int iCurNoTop = iBeginNo + iStep * (iQty - 1);
        int iNewNoLength = 0;
        if (iCurNoTop.ToString().Length >= iBeginNoLength)
        {
            iNewNoLength = iCurNoTop.ToString().Length;
        }
        else
        {
            iNewNoLength = strBeginNo.Trim().Length;//如果重新生成的单号小于原号头则取原号头的长度
        }
        iNewNoLength += strPre.Length + iRandom;//重新计算礼券编码的长度
        List<t_rm_gift_certificate> sendGifts = new List<t_rm_gift_certificate>();
        string noInPart = string.Empty;
        string randomPart = string.Empty;
        #region 校验会员和门店信息
        // Scope check per selected member; the first member outside the operator's scope ends the
        // call with a message.
        for (int j = 0; j < cardIDs.Length; j++)
        {
            string card_id = cardIDs[j];
            Dictionary<string, string> dicConditions = new Dictionary<string, string>();
            dicConditions.Add("card_id", card_id);
            // The login context is passed with the card id so GetVipInfo applies the same area and
            // trade-type view as the member grid.
            dicConditions.Add("isAreaLogin", GVar.IsAreaOper.ToString()); //判断当前登陆用户是否区域经销
            dicConditions.Add("isVipOnly", GVar.IsVipOnly);//判断当前门店是交易门店or会员门店
            dicConditions.Add("currentBranchTradeType", GVar.TradeType);
            dicConditions.Add("loginBranchNo", GVar.LoginBranchNo);//查询当前登录门店信息
            dicConditions.Add("areaNo", GVar.CBranchAearNo);
            dicConditions.Add("oper_id", GVar.OperId);
            dicConditions.Add("sale_flag", GVar.Sale_flag.ToString());
            dicConditions.Add("sale_id", GVar.Sale_id);
            t_rm_vip_info vipModel = _objVipInfoBll.GetVipInfo(dicConditions);

            // Three system switches, read again for every member, choose which scope rule applies
            // below.
            bool vipgroup_flag = CommonBLL.GetSystemValue("vipgroup_flag") == "1";//控制集团账户会员隔离权限
            bool vipquery_flag = CommonBLL.GetSystemValue("vipquery_flag") == "1";//控制混合账户会员隔离权限
            bool vip_manage_by_area = CommonBLL.GetSystemValue("vip_manage_by_area") == "1";//是否区域经销商
            // Operator "1001" bypasses all member scope rules.
            if (GVar.OperId != "1001")
            {
                #region 会员范围隔离处理
                // Area management: the member's issuing branch and the login branch pass if their
                // branch_clsno values match; failing that, only a franchise headquarters login can
                // still pass, through the header checks.
                if (vip_manage_by_area)//区域经销
                {
                    DataTable dt_vip = _objBranchBll.SelectBranchSome(vipModel.branch_no);//发卡门店
                    DataTable dt_st = _objBranchBll.SelectBranchSome(GVar.LoginBranchNo);//当前门店
                    bool flag = false;
                    if (dt_vip != null && dt_vip.Rows.Count != 0 && dt_st != null && dt_st.Rows.Count != 0 &&
                        dt_vip.Rows[0]["branch_clsno"].ToString() == dt_st.Rows[0]["branch_clsno"].ToString())
                    {
                        flag = true;
                    }
                    if (!flag)
                    {
                        if (GVar.IsBranchLeague)//加盟总部
                        {
                            DataTable dtVip = this._objBranchBll.SelectBranchSome(vipModel.branch_no);
                            // With TradeType other than "3", the member's branch must list the
                            // login branch as its branch_header; with "3", GVar.BranchHeader must
                            // equal either the member's branch or its header.
                            if (GVar.TradeType != "3")
                            {
                                if (dtVip.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo)
                                {
                                    return "所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！";
                                }
                            }
                            else
                            {
                                if (GVar.BranchHeader != dtVip.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dtVip.Rows[0]["branch_header"].ToString())
                                {
                                    return "所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！";
                                }
                            }
                        }
                        else
                        {
                            return "所选会员的发卡门店不属于当前登录门店所属区域！";
                        }
                    }
                }
                else if (vipquery_flag && vipgroup_flag != false && GVar.LoginBranchNo != "0000")//非区域经销且混合账户会员隔离权限打开
                {
                    DataTable dt_vip = _vipTypeBll.GetVipBranchGroupMes(vipModel.branch_no);//发卡门店
                    DataTable dt_st = _vipTypeBll.GetVipBranchGroupMes(GVar.LoginBranchNo);//当前门店

                    bool flag = false;//发卡门店和当前门店不属于同一群组
                    if (dt_vip != null && dt_vip.Rows.Count != 0 && dt_st != null && dt_st.Rows.Count != 0 &&
                        dt_vip.Rows[0]["group_id"].ToString() == dt_st.Rows[0]["group_id"].ToString())
                    {
                        flag = true;
                    }
                    if (!flag)
                    {
                        if (GVar.IsBranchLeague)//加盟总部
                        {

                            DataTable dtVip = this._objBranchBll.SelectBranchSome(vipModel.branch_no);
                            if (GVar.TradeType != "3")
                            {
                                if (dtVip.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo)
                                {
                                    return "所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！";
                                }
                            }
                            else
                            {
                                if (GVar.BranchHeader != dtVip.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dtVip.Rows[0]["branch_header"].ToString())
                                {
                                    return "所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！";
                                }
                            }
                        }
                        else
                        {
                            return "所选会员的发卡门店不属于当前登录门店所属群组范围！";
                        }
                    }
                }
                else if (GVar.IsVipOnly == "0")//当前登录门店可以交易
                {
                    if (GVar.IsBranchLeague)   //如果当前登录门店是加盟总部
                    {
                        DataTable dt = this._objBranchBll.SelectBranchSome(vipModel.branch_no);
                        if (GVar.TradeType != "3")
                        {
                            if (dt.Rows[0]["branch_no"].ToString() != GVar.LoginBranchNo && dt.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo)
                            {
                                return "所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！";
                            }
                        }
                        else
                        {
                            if (GVar.BranchHeader != dt.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dt.Rows[0]["branch_header"].ToString())
                            {
                                return "所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！";
                            }
                        }
                    }
                }
                else if (vipModel.branch_no != GVar.LoginBranchNo)//如果所选会员的发卡门店号和当前登录不一致
                {
                    return "所选会员不属于当前登录门店！";
                }
                #endregion
            }
        }
        #endregion

        #region 生成礼券单号和礼券信息
        // With the branch picker active, "[0001]Name" splits on ']' into "[0001", and dropping the
        // first character gives "0001" as the branch number.
        string no = GVar.LoginBranchNo;
        if (!PubClass.GetSystemValue("send_tax_input", "0").Equals("0"))
        {
            string newSendBranch = ucBranchNo;
            if (newSendBranch.Contains("]"))
            {
                string[] sendBranch = newSendBranch.Split(']');
                no = sendBranch[0].Substring(1, sendBranch[0].Length - 1);
            }
        }
        // Branch "0001", code "A1" and begin "0001" give the pattern "0001A1%", startIndex 10,
        // iCertCodeAndBranchNo 7 and iLength 4.
        string tempCodeRule = (no + certCode).ToString();
        
        int startIndex = (no + certCode + strBeginNo).Length;
        int iCertCodeAndBranchNo = (no + certCode).Length + 1;
        int iLength = strBeginNo.Length;
        _giftBll.GetMaxGiftCertNo(tempCodeRule + '%', startIndex, iCertCodeAndBranchNo, iLength); //获取当前加盟总部最大门店共享流水号
        //一起提交
        int iCurQty = 0;
        int sendGiftIndex = 0;

        string noInPart2 = "";
        HashSet<string> generatedNos = new HashSet<string>();
        string chkPart = "";
        int chkCount = 0;
        #region 生成礼券单号和礼券信息
        // Builds one row per certificate in number order, with the same padding and random-suffix
        // rules that CreateData checked.
        for (int i = 0; i < iQty; i++)
        {
            if (iRandom > 0)
            {
                randomPart = string.Concat(Enumerable.Range(0, iRandom).Select(d => GetRandomNumber(10).ToString()).ToArray());
                if (randomPart.Length >= iRandom)
                {
                    randomPart = randomPart.Substring(0, iRandom);
                }
                else
                {
                    randomPart = randomPart.PadLeft(iRandom, '0');///防止出来的是3位的整数
                }
            }

            iCurNoTop = iBeginNo + i * iStep;
            if (iCurNoTop.ToString().Length >= iBeginNoLength)
            {
                noInPart = strPre + iCurNoTop.ToString() + randomPart;
            }
            else
            {
                noInPart = strPre + iCurNoTop.ToString().PadLeft(iBeginNoLength, '0') + randomPart;//如果生成的号段位数不够则在号头位置补0
            }


            string cardID = "";
            // Cards are assigned in runs of perVipNums. With cards A,B,C and 2 each: A gets
            // numbers 1 and 2, B gets 3 and 4, C gets 5 and 6. Each card joins strLastCardIds
            // once, when its run fills or at the last certificate, and iNecesVipNums records how
            // many the last card received (2 here).
            if (selCardIDs != "")
            {
                cardID = cardIDs[sendGiftIndex].ToString();
                iCurQty += 1;
                if (i == iQty - 1)
                {
                    iNecesVipNums = iCurQty;
                }
                if (iCurQty >= SIString.TryInt(perVipNums))
                {
                    iCurQty = 0;
                    sendGiftIndex += 1;
                    strLastCardIds = strLastCardIds + (strLastCardIds == "" ? "" : ",") + cardID;
                }
                else if (i == iQty - 1)//处理最后
                {
                    strLastCardIds = strLastCardIds + (strLastCardIds == "" ? "" : ",") + cardID;
                }
            }
            t_rm_gift_certificate gift = new t_rm_gift_certificate();

            gift.card_id = cardID;

            gift.cert_code = certCode;
            gift.giftcert_no = noInPart;
            // Empty status or gift type fall back to "1".
            gift.status = giftStatus == string.Empty ? "1" : giftStatus;
            gift.gift_money = dCertAmt;
            gift.begin_date = dbeginDt;
            gift.end_date = dendDt;
            gift.send_branch = GVar.LoginBranchNo;
            // With the branch picker active, the sending branch is taken from the picker text, and
            // if the type is limited to its listed sending branches that branch must appear in the
            // type's branch list. The type and its list are fetched again for every certificate.
            if (!PubClass.GetSystemValue("send_tax_input", "0").Equals("0"))
            {
                string newSendBranch = ucBranchNo;
                if (newSendBranch.Contains("]"))
                {
                    string[] sendBranch = newSendBranch.Split(']');
                    gift.send_branch = sendBranch[0].Substring(1, sendBranch[0].Length - 1);
                    t_rm_giftcert_baseinfo giftModel = this._giftBll.GetGiftCertModel(certCode);
                    // “只限发放门店”选择“是”的请况下增加判断
                    if (giftModel.limit_sendbranch == "1")
                    {
                        Dictionary<string, string> dicCondition = new Dictionary<string, string>();
                        dicCondition.Add("cert_code", certCode);
                        DataTable existData = this._giftBll.GetLimitSendBranchList(dicCondition);
                        bool isExist = IsIncludeData(existData, "branch_no", gift.send_branch);
                        if (!isExist)
                        {
                            return "当前发放门店不在设置发券门店中";
                        }
                    }
                }
            }
            gift.oper_id = GVar.OperId;
            gift.oper_date = DateTime.Now;
            gift.gift_type = giftType == string.Empty ? "1" : giftType;
            gift.memo = memo;
            sendGifts.Add(gift);
            // noInPart2 collects every number of the batch for the pending-count query further
            // down.
            noInPart2 += (noInPart2 == "" ? "" : ",") + "'" + gift.giftcert_no.ToString().Trim().Replace("'", "''") + "'";
            // HashSet.Add returns false on a repeat within this batch, which can happen only
            // through equal random suffixes or overlapping padded numbers; it returns the same
            // codes as an existing-number clash.
            if (!generatedNos.Add(gift.giftcert_no))
            {
                return selCardIDs == "" ? "5" : "8";
            }
            chkPart += (chkPart == "" ? "" : ",") + "'" + gift.giftcert_no.Replace("'", "''") + "'";
            chkCount += 1;
            // Same 2000-number chunking against stored certificates as in CreateData, now on the
            // numbers that will actually be inserted.
            if (chkCount >= 2000 || i == iQty - 1)
            {
                if (_giftBll.BatchCheckGiftNo(chkPart))
                {
                    return selCardIDs == "" ? "5" : "8";
                }
                chkCount = 0;
                chkPart = "";
            }
        }

        #endregion
        // Passes the full number list and the batch size; IsOutPreNums then decides whether this
        // batch would go past the type's pre-issue quantity.
        int iNoSendNo = _giftBll.GetNoSendGiftNoNums(noInPart2, sendGifts.Count);//当前券已生成未发布的礼券数量
        if (_giftBll.IsOutPreNums(certCode, iNoSendNo))
        {
            return "批量生成礼券数量与以往已发布的礼券数总和已超出设定的预发数量，无法批量生成新的礼券！";
        }

        if (selCardIDs.ToString().Trim() != "")//验证会员每日领取礼券数和领取总数是否超过设置值
        {
            string[] gocardIDs = strLastCardIds.Split(',');
            for (int loopnum = 0; loopnum < gocardIDs.Length; loopnum++)
            {
                // Every card but the last is tested with perVipNums; the last uses iNecesVipNums,
                // the count it actually received, in both the daily and the total limit checks.
                int thiscount = loopnum == (gocardIDs.Length - 1) ? iNecesVipNums : SIString.TryInt(perVipNums);
                if (_giftBll.IsOutMemberDayGet(certCode, gocardIDs[loopnum], "", thiscount))
                {
                    return "当前会员[" + gocardIDs[loopnum] + "]批量生成礼券数量与以往已发布的礼券数总和已超出预设每日会员限领礼券张数，请重新选择！";
                }
                if (_giftBll.IsOutMemberAllGet(certCode, gocardIDs[loopnum], "", thiscount))
                {
                    return "当前会员[" + gocardIDs[loopnum] + "]批量生成礼券数量与以往已发布的礼券数总和已超出预设会员限领礼券总张数，请重新选择！";
                }
            }
        }
        // Single batch insert, reached only after every check above has passed.
        _giftBll.BatchUpdate(sendGifts);//批量插入礼券
        #endregion

        
        return "生成成功！";
    }

    /// <summary>
    /// Returns a uniform integer from 0 to maxValue-1 drawn from the cryptographic generator; 1 or
    /// less returns 0. Raw values at or above limit are redrawn so every remainder is equally
    /// likely: for 10, uint.MaxValue 4294967295 % 10 is 5, limit is 4294967290, and the accepted
    /// values 0..4294967289 divide evenly into ten groups.
    /// </summary>
    private static int GetRandomNumber(int maxValue)
    {
        if (maxValue <= 1) return 0;
        byte[] buffer = new byte[4];
        uint range = (uint)maxValue;
        uint limit = uint.MaxValue - (uint.MaxValue % range);
        uint value;
        // A new generator is created and disposed on each call, so one certificate number with n
        // random digits creates n generators.
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
        }
        return (int)(value % range);
    }

    /// <summary>
    /// True when any row has columnName equal to fieldData. The value goes into a DataTable.Select
    /// filter with single quotes doubled so it stays one string literal; a null table or null value
    /// gives false or compares as empty.
    /// </summary>
    private bool IsIncludeData(DataTable dt, string columnName, string fieldData)
    {
        if (dt == null) return false;
        if (dt.Select(columnName + "='" + (fieldData ?? string.Empty).Replace("'", "''") + "'").Length > 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Search: merges the pending selection into checkedVip, then rebinds from the first page. With
    /// checkedVip "A,B", newly ticked "B,C" and unticked "A", the result is "B,C"; hidSelVip is
    /// cleared only when there were unticked ids.
    /// </summary>
    protected void btnVipSearch_Click(object sender, EventArgs e)
    {
        string selOption = hidSelVip.Text.ToString().Trim();
        if (!string.IsNullOrEmpty(selOption))
        {
            if (string.IsNullOrEmpty(checkedVip.Text.Trim()))
            {
                checkedVip.Text = selOption;
            }
            else
            {
                string[] sels = checkedVip.Text.Trim().Split(',');
                foreach (string obj in selOption.Split(','))
                {
                    if (!sels.Contains(obj))
                    {
                        checkedVip.Text = checkedVip.Text + "," + obj;
                    }
                }
            }
        }


        string unselOption = uncheckedVip.Text.Trim();
        if (!string.IsNullOrEmpty(unselOption))
        {
            string[] presel = unselOption.Split(',');
            List<string> allsel = checkedVip.Text.Trim().Split(',').ToList<string>();
            foreach (string obj in presel)
            {
                if (allsel.Contains(obj))
                {
                    allsel.Remove(obj);
                }
            }
            checkedVip.Text = string.Join(",", allsel.ToArray());
            uncheckedVip.Text = "";
            hidSelVip.Text = "";
        }

        string vmabyarea = this.VipManageByArea;    //会员区域管理
        bool isArOper = GVar.IsAreaOper;            //登陆db账户是否区域
        string cBranchAearNo = GVar.CBranchAearNo;  //当前门店所属区域

        // Page size defaults to 200; a record count of 5000 or less from txtRecordCount replaces
        // it, and larger values are ignored.
        this.gvVipInfo.CurrentPageIndex = 0;
        this.gvVipInfo.PageSize = 200;
        if (!string.IsNullOrEmpty(txtRecordCount.Text.Trim()))
        {
            int recordCount = SIString.TryInt(txtRecordCount.Text.Trim());
            if (recordCount <= 5000)
            {
                this.gvVipInfo.PageSize = recordCount;
            }
        }
        // A keyword search ends any import filter, so later binds query all members in scope
        // again.
        _isImortNo = false;
        this.gvVipInfo.DataTableBing();
        RegisterJs("BtnTabClick('divVipInfo')", Page);
    }

    /// <summary>
    /// Grid bind handler: repeats the selection merge so ticks made before paging are kept, then
    /// runs the paged member query with the saved column layout.
    /// </summary>
    protected void gvVipInfo_Bind()
    {
        string selOption = hidSelVip.Text.ToString().Trim();
        if (!string.IsNullOrEmpty(selOption))
        {
            if (string.IsNullOrEmpty(checkedVip.Text.Trim()))
            {
                checkedVip.Text = selOption;
            }
            else
            {
                string[] sels = checkedVip.Text.Trim().Split(',');
                foreach (string obj in selOption.Split(','))
                {
                    if (!sels.Contains(obj))
                    {
                        checkedVip.Text = checkedVip.Text + "," + obj;
                    }
                }
            }
        }

        string unselOption = uncheckedVip.Text.Trim();
        if (!string.IsNullOrEmpty(unselOption))
        {
            string[] presel = unselOption.Split(',');
            List<string> allsel = checkedVip.Text.Trim().Split(',').ToList<string>();
            foreach (string obj in presel)
            {
                if (allsel.Contains(obj))
                {
                    allsel.Remove(obj);
                }
            }
            checkedVip.Text = string.Join(",", allsel.ToArray());
            uncheckedVip.Text = "";
            hidSelVip.Text = "";
        }

        string vmabyarea = this.VipManageByArea;    //会员区域管理
        bool isArOper = GVar.IsAreaOper;            //登陆db账户是否区域
        string cBranchAearNo = GVar.CBranchAearNo;  //当前门店所属区域

        // Column layout and paging come from the saved settings for this menu id and operator; the
        // menuId query parameter must be present.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvVipInfo);
        PagingBase _pagingModel = ColumnsSetting.GetPagingModel(this.gvVipInfo);

        Dictionary<string, string> dicConditions = GetConditionsVip();
        // While an import is active, the quoted id list from UploadAndImportFile restricts the
        // query, and GetVipInfoPage also receives the flag.
        if (_isImortNo)
        {
            dicConditions.Add("vipno_list", this.ViewState["importCardId"].ToString());
        }
        // GetVipInfoPage fills the paging model in place, and SetPagingModel then pushes the rows
        // and counts to the grid.
        _giftBll.GetVipInfoPage(_pagingModel, dicConditions, GVar.LoginBranchNo, GVar.IsVipOnly, vmabyarea, isArOper, cBranchAearNo, GVar.TradeType, _isImortNo);
        ColumnsSetting.SetPagingModel(_pagingModel, this.gvVipInfo);

        RegisterJs("BtnTabClick('divVipInfo')", Page);
    }

    /// <summary>
    /// Import button: the chosen file name arrives in the hidden input, so an empty value means no
    /// file was picked.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Registered again because this postback re-renders the page that carries the AjaxPro
        // proxy.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Prc_GiftCertificateBatch), Page);
        string fileName = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(fileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", Page);
            return;
        }
        UploadAndImportFile(hideFileName.Value.Trim(), "fileUploadItemNo");
        RegisterJs("BtnTabClick('divVipInfo')", Page);
    }

    /// <summary>
    /// Saves the uploaded workbook under a time-stamped name, reads the first column of its first
    /// sheet into a quoted, comma-separated id list, turns on the import filter and rebinds the
    /// grid, then deletes the saved file. Any exception is shown to the user as an alert.
    /// </summary>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        try
        {
            string importCardIds = string.Empty;
            string uploadPath = string.Empty;
            try
            {
                // The folder comes from the third ';' segment of the ChartImageHandler app setting
                // with its first four characters removed; a missing setting or a short segment
                // throws and ends the import with an alert.
                uploadPath = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
                return;
            }
            if (!Directory.Exists(uploadPath))
                Directory.CreateDirectory(uploadPath);
            string filenameWithoutExt = Path.GetFileNameWithoutExtension(fileName);
            string filenameExt = Path.GetExtension(fileName);
            // The time stamp is added before the extension so repeated imports of the same file
            // get separate names.
            string tFileName = string.Format("{0}{1}{2}"
                , filenameWithoutExt, DateTime.Now.ToString("yyyyMMddhhmmss"), filenameExt);
            string saveFile = Path.Combine(uploadPath, tFileName);
            if (File.Exists(saveFile))
                File.Delete(saveFile);

            // Only .xls and .xlsx pass, and this check runs before the file is saved.
            if (!filenameExt.ToUpper().Equals(".XLS") && !filenameExt.ToUpper().Equals(".XLSX"))
            {
                Alert("导入的格式不正确，只能导入xls文件", Page);
                return;
            }
            if (strUploadType.Equals("fileUploadItemNo"))
            {
                fileUploadItemNo.SaveAs(saveFile);
            }
            if (filenameExt.ToUpper().Equals(".TXT"))
            {
                using (StreamReader sr = new StreamReader(saveFile, Encoding.GetEncoding("GB2312")))
                {
                    string temp = sr.ReadLine();
                    while (temp != null)
                    {
                        importCardIds = importCardIds + "'" + temp.Replace("'", "''") + "'" + ",";
                        temp = sr.ReadLine();
                    }
                    importCardIds = importCardIds.TrimEnd(new char[] { ',' });
                }
            }
            // .xls goes through HSSF and .xlsx through XSSF, with the same loop: rows that are
            // null or have no first cell are skipped, and cells 1001 and 1002 become
            // "'1001','1002'".
            if (filenameExt.ToUpper().Equals(".XLS"))
            {
                DataTable dt = new DataTable();
                using (FileStream file = new FileStream(saveFile, FileMode.Open, FileAccess.Read))
                {
                    HSSFWorkbook hssfworkbook = new HSSFWorkbook(file);
                    ISheet sheet = hssfworkbook.GetSheetAt(0);
                    for (int ii = sheet.FirstRowNum; ii <= sheet.LastRowNum; ii++)
                    {
                        if (sheet.GetRow(ii) != null)//null is when the row only contains empty cells 
                        {
                            if (sheet.GetRow(ii).GetCell(0) != null)
                            {
                                string value = sheet.GetRow(ii).GetCell(0).ToString();
                                importCardIds = importCardIds + "'" + value.Replace("'", "''") + "'" + ",";
                            }
                        }
                    }
                    importCardIds = importCardIds.TrimEnd(new char[] { ',' });
                }
            }
            if (filenameExt.ToUpper().Equals(".XLSX"))
            {
                DataTable dt = new DataTable();
                using (FileStream file = new FileStream(saveFile, FileMode.Open, FileAccess.Read))
                {
                    XSSFWorkbook hssfworkbook = new XSSFWorkbook(file);
                    ISheet sheet = hssfworkbook.GetSheetAt(0);
                    for (int ii = sheet.FirstRowNum; ii <= sheet.LastRowNum; ii++)
                    {
                        if (sheet.GetRow(ii) != null)//null is when the row only contains empty cells 
                        {
                            if (sheet.GetRow(ii).GetCell(0) != null)
                            {
                                string value = sheet.GetRow(ii).GetCell(0).ToString();
                                importCardIds = importCardIds + "'" + value.Replace("'", "''") + "'" + ",";
                            }
                        }
                    }
                    importCardIds = importCardIds.TrimEnd(new char[] { ',' });
                }
            }
            // A first column with no usable cells aborts before the import flag is set, so any
            // earlier filter state stays as it was.
            if (string.IsNullOrEmpty(importCardIds))
            {
                Alert("导入失败,文件第一列没有数据", Page);
                return;
            }

            // The flag and the id list must both be stored before DataTableBing, because the bind
            // reads them from ViewState.
            _isImortNo = true;
            ViewState["importCardId"] = importCardIds;

            // Same page-size rule as the search button; the current page index is not reset here.
            this.gvVipInfo.PageSize = 200;
            if (!string.IsNullOrEmpty(txtRecordCount.Text.Trim()))
            {
                int recordCount = SIString.TryInt(txtRecordCount.Text.Trim());
                if (recordCount <= 5000)
                {
                    this.gvVipInfo.PageSize = recordCount;
                }
            }
            this.gvVipInfo.DataTableBing();



            // The saved upload is removed once the grid is bound; ids that match no member drop
            // out of the query result.
            if (File.Exists(saveFile))
                File.Delete(saveFile);
            Alert("导入完成,无效的会员号会自动舍弃", Page);


        }
        catch (Exception er)
        {
            Alert(er.ToString(), Page);
        }

    }
}
