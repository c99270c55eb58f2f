/*
 * Code-behind for a dialog page that creates or edits one VIP recharge promotion record: the
 * threshold amount, date range, branches and member grades, plus what is given away (general and
 * special-purpose amounts, points, gift certificates, certificate bags, goods, count-based service
 * plans and PLUS plans). Page_Load reads the mode and record id from the query string and either
 * blanks the form or fills it from the stored record. The grid-editing handlers keep each
 * GridViewEx's DtSource table up to date, padded with blank rows, across postbacks. btnSave_Click
 * then runs InsertOrUpdate, which validates everything, flattens the grids into delimited strings
 * on a t_rm_vip_saveset model and passes it with the special-purpose table to the BLL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Common.Common;
using DataTable = System.Data.DataTable;

public class ProCode_Vip_VipRechargePresentDetail : BasePage
{
    #region 页面控件
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button btnSelectType;
    protected System.Web.UI.WebControls.TextBox hidSelectPlanNo;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.TextBox hidtxtType;
    protected System.Web.UI.WebControls.TextBox hidtxtFlowID;
    protected System.Web.UI.WebControls.TextBox txtMemo;
    protected System.Web.UI.WebControls.TextBox txtStartAmt;
    protected System.Web.UI.WebControls.TextBox txtVipTypeList;
    protected System.Web.UI.WebControls.Button btnVipType;
    protected System.Web.UI.WebControls.TextBox txtBeginDate;
    protected System.Web.UI.WebControls.TextBox txtEndDate;
    protected System.Web.UI.WebControls.TextBox txtBranchList;
    protected System.Web.UI.WebControls.Button btnSendMoney;
    protected System.Web.UI.WebControls.Button btnSendMoneySpec;
    protected System.Web.UI.WebControls.Button btnSendAcc;
    protected System.Web.UI.WebControls.Button btnSendCert;
    protected System.Web.UI.WebControls.Button btnSendGiftBag;
    protected System.Web.UI.WebControls.Button btnSendItem;
    protected System.Web.UI.WebControls.Button btnSendJc;
    protected System.Web.UI.WebControls.Button btnSendPlus;
    protected System.Web.UI.WebControls.HiddenField HLastID;
    protected System.Web.UI.WebControls.HiddenField HLastName;
    protected System.Web.UI.WebControls.TextBox txtSendAmt;
    protected System.Web.UI.HtmlControls.HtmlGenericControl flCnt;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSendCnt;
    protected System.Web.UI.WebControls.TextBox txtSendAmtSpec;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Label1;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSendCntSpec;
    protected System.Web.UI.WebControls.DropDownList ddlSaleItems;
    protected Controls_UCBaseCode txtClass;
    protected Controls_UCBaseCode txtBrand;
    protected Controls_UCBaseCode txtItem;
    protected Controls_UCBaseCode txtJici;
    protected Controls_UCBaseCode txtBranch;
    protected System.Web.UI.WebControls.TextBox txtPayRate;
    protected System.Web.UI.WebControls.Button btnSelectSpec;
    protected System.Web.UI.WebControls.TextBox txtSpecName;
    protected System.Web.UI.WebControls.Button btnAddSpec;
    protected System.Web.UI.WebControls.Button btnDelSpec;
    protected System.Web.UI.UpdatePanel UpdatePanel2;
    protected EVMETOR.WebControl.GridViewEx gvSpec;
    protected System.Web.UI.WebControls.TextBox hidDelTypeNo;
    protected System.Web.UI.WebControls.DropDownList accType;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSendAcc;
    protected Controls_UCBaseCode txtGiftCert;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCertAmt;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSendGift;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSendGiftCnt;
    protected Controls_UCBaseCode txtGiftCertBag;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSendGiftBagPerQty;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSendGiftBagCnt;
    protected System.Web.UI.WebControls.Button btnItemAdd;
    protected System.Web.UI.WebControls.Button btnItemDel;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.WebControls.TextBox hidtxtItem;
    protected System.Web.UI.WebControls.Button hidbtnItem;
    protected System.Web.UI.WebControls.TextBox hidSendItemCode;
    protected EVMETOR.WebControl.GridViewEx gvSendItemList;
    protected System.Web.UI.WebControls.RadioButton rdoDateRange;
    protected System.Web.UI.WebControls.TextBox txtSendIStartDate;
    protected System.Web.UI.WebControls.TextBox txtSendIEndDate;
    protected System.Web.UI.WebControls.RadioButton rdoDaysum;
    protected System.Web.UI.WebControls.TextBox txtSendIDaysum;
    protected System.Web.UI.WebControls.Button btnJcAdd;
    protected System.Web.UI.WebControls.Button btnJcDel;
    protected System.Web.UI.WebControls.TextBox hidSendJcCode;
    protected System.Web.UI.WebControls.TextBox hidtxtJc;
    protected System.Web.UI.WebControls.Button hidbtnJc;
    protected EVMETOR.WebControl.GridViewEx gvSendJcList;
    protected System.Web.UI.UpdatePanel UpdatePanel3;
    protected Controls_UCBaseCode txtPlusSelect;
    protected System.Web.UI.WebControls.Button btnPlusAddHidden;
    protected System.Web.UI.WebControls.TextBox txtPlusSelectCode;
    protected System.Web.UI.WebControls.Button btnPlusAdd;
    protected System.Web.UI.WebControls.Button btnPlusDel;
    protected System.Web.UI.UpdatePanel UpdatePanel4;
    protected EVMETOR.WebControl.GridViewEx gvSendPlusList;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk_ShowWXFlag;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnSave;
    #endregion

    #region 全局变量
    /// <summary>
    /// Shared BLL for the save-set records; InsertOrUpdate, initUpdated, the count-plan handlers
    /// and the PLUS handlers all go through this one instance.
    /// </summary>
    EVMETOR.ISHOP4.BLL.RMVipSaveSetBll bll = new EVMETOR.ISHOP4.BLL.RMVipSaveSetBll();
    EVMETOR.ISHOP4.BLL.BDBranchInfoBll _dbBranchInfoBll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
    EVMETOR.ISHOP4.BLL.RMGiftCertificateBll _rmgiftcertificatebll = new EVMETOR.ISHOP4.BLL.RMGiftCertificateBll();
    EVMETOR.ISHOP4.BLL.RMVipInfoBll _vipBll = new EVMETOR.ISHOP4.BLL.RMVipInfoBll();
    EVMETOR.ISHOP4.BLL.BDItemInfoBll _itemBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
    EVMETOR.ISHOP4.BLL.RMGiftCertificateBll _giftBll = new EVMETOR.ISHOP4.BLL.RMGiftCertificateBll();
    string tradeVersion
        = "";
    /// <summary>
    /// Page fields start empty on every request, so type and flow_id only hold values within one
    /// request; the hidden text boxes hidtxtType and hidtxtFlowID carry them across postbacks.
    /// </summary>
    string type = "";
    string flow_id = "";
    /// <summary>
    /// Row count the special-purpose grid is padded to on first fill, and the cap on non-blank rows
    /// of one flag that btnAddSpec_Click allows.
    /// </summary>
    int maxRowsInSpecGrid = 30;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type with AjaxPro so that client script can call its public methods
        // through that library.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipRechargePresentDetail), this.Page);

        if (!IsPostBack)
        {
            // type "0" opens a blank form for a new record and "1" loads an existing record; any
            // other value skips both branches and leaves the controls as declared.
            type = Request.QueryString["type"];
            // Stored in a hidden box because btnSave_Click runs on a postback, where the
            // query-string branch is skipped.
            hidtxtType.Text = type;

            if (type == "0")//新增
            {
                initInserted();
            }
            else if (type == "1")//编辑 
            {
                flow_id = Request.QueryString["flow_id"];
                hidtxtFlowID.Text = flow_id;
                initUpdated(flow_id);
            }
            // Opens the first tab (general amount) on first load; each handler below re-registers
            // the tab it works in, because a postback would otherwise return to this default.
            RegisterJs("TabShowDiv('divBlock0','btnSendMoney');", this.Page);
            // Each tab button's client handler calls ShowIsDiv with its tab index 0 to 7, the same
            // numbers as the divBlockN panels the handlers pass to TabShowDiv, and the postback is
            // cancelled when that function returns false.
            btnSendMoney.Attributes.Add("onclick", "if(!ShowIsDiv(0,'"+btnSendMoney.ID+"')) return false;");
            btnSendMoneySpec.Attributes.Add("onclick", "if(!ShowIsDiv(1,'" + btnSendMoneySpec.ID + "')) return false;");
            btnSendAcc.Attributes.Add("onclick", "if(!ShowIsDiv(2,'" + btnSendAcc.ID + "')) return false;");
            btnSendCert.Attributes.Add("onclick", "if(!ShowIsDiv(3,'" + btnSendCert.ID + "')) return false;");
            btnSendGiftBag.Attributes.Add("onclick", "if(!ShowIsDiv(4,'" + btnSendGiftBag.ID + "')) return false;");
            btnSendItem.Attributes.Add("onclick", "if(!ShowIsDiv(5,'" + btnSendItem.ID + "')) return false;");
            btnSendJc.Attributes.Add("onclick", "if(!ShowIsDiv(6,'" + btnSendJc.ID + "')) return false;");
            btnSendPlus.Attributes.Add("onclick", "if(!ShowIsDiv(7,'" + btnSendPlus.ID + "')) return false;");
        }
    }

    //增加、修改
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The mode comes from the hidden box, not the query string; an unknown value saves nothing
        // and shows no message.
        type = hidtxtType.Text.Trim();
        if (type == "0")//增加
        {
            InsertOrUpdate(false);
        }
        else if (type == "1")//修改
        {
            InsertOrUpdate(true);
        }
    }


    /// <summary>
    /// Validates the whole form and saves it. Every rule failure shows an alert and returns before
    /// anything is written. Checks run in this order: branches and grades, amounts and counts,
    /// dates, gift certificate, goods and count-plan grids. After that the model is filled, the
    /// grid rows are serialized, and the special-purpose rows are checked, trimmed and saved.
    /// isUpdate picks Update, which uses the stored flow_id, or Insert, which runs a duplicate
    /// check first.
    /// </summary>
    public void InsertOrUpdate(bool isUpdate)
    {
        try
        {
            string strStartAmt = txtStartAmt.Text.Trim();
            // The upper amount is always saved as 0; only the lower threshold comes from the form.
            string strEndAmt = "0";
            string strBeginDate = txtBeginDate.Text.Trim();
            string strEndDate = txtEndDate.Text.Trim();
            string strSendAmt = txtSendAmt.Text.Trim();
            string strBranchList = txtBranchList.Text.Trim();
            string strSendAcc = txtSendAcc.Value.Trim();
            string strSendCnt = txtSendCnt.Value.Trim();
            string strGiftCert = txtGiftCert.objNo.Text.Trim();
            string strSendGift = txtSendGift.Value.Trim();
            string strSendGiftCnt = txtSendGiftCnt.Value.Trim();
            string strVipTypeList = txtVipTypeList.Text.Trim();
            string strAccType = accType.SelectedValue.Trim();
            string strGiftBag = txtGiftCertBag.objNo.Text.Trim();
            // TryInt turns an empty or non-numeric bag quantity or bag count into a number here,
            // so the later checks compare plain ints.
            int iGiftBagPerQty = SIString.TryInt(txtSendGiftBagPerQty.Value);
            int iGiftBagCnt = SIString.TryInt(txtSendGiftBagCnt.Value);
            string strSendAmtSpec = txtSendAmtSpec.Text.Trim();
            string strSendCntSpec = txtSendCntSpec.Value.Trim();
            string strShowWxFlag = chk_ShowWXFlag.Checked ? "1" : "0";

            string strMemo = txtMemo.Text.Trim();
            flow_id = hidtxtFlowID.Text.Trim();
            // Branch and grade lists are comma-joined selections in text boxes; an empty list
            // stops the save at once.
            if (strBranchList.Length <= 0)
            {
                Alert("必须选择分店机构！", this.Page);
                return;
            }

            if (strVipTypeList.Length <= 0)
            {
                Alert("必须选择会员等级！", this.Page);
                return;
            }
            // An empty amount is rejected here; a non-numeric one makes Convert.ToDecimal throw,
            // and the outer catch shows the exception text instead.
            if (String.IsNullOrEmpty(strStartAmt) || Convert.ToDecimal(strStartAmt) < 0)
            {
                Alert("[充值金额及以上]必须为数字，且大于0！", this.Page);
                return;
            }

            // Accepts only digits with no leading zero: "3" and "12" match, while "0", "03", "-1"
            // and "" do not. Both period counts below must therefore be at least 1 even when
            // nothing of that kind is given.
            string regex = "^[1-9]\\d*$";
            if (!Regex.IsMatch(strSendCnt, regex) || Convert.ToDecimal(strSendCnt)<1)
            {
                Alert("赠送通用金额返利期数必须为大于等于1的整数！", this.Page);
                return;
            }

            if (!Regex.IsMatch(strSendCntSpec, regex) || Convert.ToDecimal(strSendCntSpec) < 1)
            {
                Alert("赠送专项金额返利期数必须为大于等于1的整数！", this.Page);
                return;
            }

            // With a gift certificate chosen, its per-period quantity and period count must be
            // positive integers, and a chosen certificate bag also needs a positive count. The
            // certificate then counts as the giveaway, so the amount checks in the else branch are
            // skipped.
            if (strGiftCert.Length > 0)
            {
                if (!Regex.IsMatch(strSendGift, regex) || Convert.ToDecimal(strSendGift) < 1)
                {
                    Alert("每期赠送张数必须为大于等于1的整数！", this.Page);
                    return;
                }

                if (!Regex.IsMatch(strSendGiftCnt, regex) || Convert.ToDecimal(strSendGiftCnt) < 1)
                {
                    Alert("礼券赠送总期数必须为大于等于1的整数！", this.Page);
                    return;
                }

                if (strGiftBag.Length > 0 && (!Regex.IsMatch(iGiftBagCnt.ToString(), regex) || Convert.ToDecimal(iGiftBagCnt) < 1))
                {
                    Alert("券包赠送总期数必须为大于等于1的整数！", this.Page);
                    return;
                }
            }
            else if (string.IsNullOrEmpty(strSendAmt) || Convert.ToDecimal(strSendAmt) <= 0 || Convert.ToDecimal(strSendAmt) >= 100000)
            {
                if (string.IsNullOrEmpty(strSendAmtSpec) || Convert.ToDecimal(strSendAmtSpec) <= 0 || Convert.ToDecimal(strSendAmtSpec) >= 100000)
                {
                    if (string.IsNullOrEmpty(strSendAcc) || Convert.ToDecimal(strSendAcc) <= 0 || Convert.ToDecimal(strSendAcc) >= 100000)
                    {
                        if (string.IsNullOrEmpty(strGiftBag))
                        {
                            if (iGiftBagPerQty == 0 || iGiftBagCnt == 0)
                            {
                                //判断当中是否存在Null的情况
                                if (gvSendItemList.DtSource == null && gvSendJcList.DtSource == null)
                                {
                                    Alert("[通用赠送][专项赠送][赠送积分][赠送礼券][赠送券包][赠送商品][赠送计次项目]必须选择其中一项,且[赠送金额][赠送积分]其中一项必须为数字,且大于0,小于100000！", this.Page);
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            DateTime startDate;
            if (!DateTime.TryParse(strBeginDate, out startDate))
            {
                Alert("开始日期为空或格式不正确，请重新选择！", this.Page);
                return;
            }
            DateTime endDate;
            if (!DateTime.TryParse(strEndDate, out endDate))
            {
                Alert("结束日期为空或格式不正确，请重新选择！", this.Page);
                return;
            }
            DateTime s_date;
            // Today at midnight, made by round-tripping the short date string; an end date equal
            // to today therefore passes, and only earlier days are rejected.
            DateTime.TryParse(System.DateTime.Now.ToShortDateString(), out s_date);
            if (endDate < s_date)
            {
                Alert("结束日期不能小于当前日期！", this.Page);
                return;
            }
            if (startDate > endDate)
            {
                Alert("开始日期不能大于结束日期！", this.Page);
                return;
            }

            // A typed certificate code must exist in the certificate data before anything is built
            // from it.
            if (strGiftCert != string.Empty)
            {
                if (!_rmgiftcertificatebll.CertInfoExists(strGiftCert))
                {
                    Alert("输入的礼券号不存在！", this.Page);
                    return;
                }
            }
            #region 商品栏判断
            //赠送商品初始化
            if (gvSendItemList.DtSource == null)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("item_no", typeof(string));

                gvSendItemList.DtSource = dt;
            }
            if (gvSendJcList.DtSource == null)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("server_no", typeof(string));
                gvSendJcList.DtSource = dt;
            }

            // The goods validity settings only matter when at least one real item row exists: a
            // fixed range needs both dates, otherwise the day count must be filled in.
            if (gvSendItemList.DtSource.Select("isnull(item_no,'') <> ''").Length > 0)//所要设置的时间
            {
                if (rdoDateRange.Checked)
                {
                    if (string.IsNullOrEmpty(txtSendIStartDate.Text.Trim())
                        || string.IsNullOrEmpty(txtSendIEndDate.Text.Trim()))
                    {
                        Alert("固定日期开始和结束时间不能为空！", this.Page);
                        return;
                    }

                }
                else
                {
                    if (string.IsNullOrEmpty(txtSendIDaysum.Text.Trim()))
                    {
                        Alert("有效时间不能为空！", this.Page);
                        return;
                    }
                }
            }

            // Blank padding rows have an empty item_no and are left out, so the limit of 10 counts
            // real goods only; the count-plan and PLUS grids below use the same limit.
            DataRow[] dev = gvSendItemList.DtSource.Select("item_no <> ''");
            if (dev.Length > 10)
            {
                Alert("赠送商品数量过多，请分单操作！", this.Page);
                return;
            }

            DataRow[] dev2 = gvSendJcList.DtSource.Select("server_no <> ''");
            if (dev2.Length > 10)
            {
                Alert("赠送计次项目数量过多，请分单操作！", this.Page);
                return;
            }

            DataRow[] dev3 = null;
            // The PLUS grid is optional; dev3 stays null when it has no table, and the
            // serialization step checks for that.
            if (gvSendPlusList.DtSource != null)
            {
                dev3 = gvSendPlusList.DtSource.Select("plus_no <> ''");
                if (dev3 != null && dev3.Length > 10)
                {
                    Alert("赠送PLUS数量过多，请分单操作！", this.Page);
                    return;
                }
            }

            #endregion

            // The record handed to the BLL. Blank optional inputs fall back to fixed defaults: 0
            // points, 1 period, an empty certificate code, and account type "0".
            EVMETOR.ISHOP4.MODEL.t_rm_vip_saveset maxC = new t_rm_vip_saveset();

            maxC.start_amt = SIString.TryDec((strStartAmt));
            maxC.end_amt = SIString.TryDec((strEndAmt));
            maxC.begin_date = DateTime.Parse(strBeginDate);
            maxC.end_date = DateTime.Parse(strEndDate);
            maxC.send_amt = SIString.TryDec(strSendAmt);
            maxC.card_type = "";
            maxC.memo = string.IsNullOrEmpty(strMemo) ? "" : strMemo;
            maxC.send_acc = string.IsNullOrEmpty(strSendAcc.Trim()) ?
                       0 : SIString.TryDec((strSendAcc.Trim()));
            maxC.send_cnt = string.IsNullOrEmpty(strSendCnt) ? 1 : SIString.TryInt((strSendCnt));
            maxC.Send_Cert_code = string.IsNullOrEmpty(strGiftCert) ? "" : strGiftCert.Trim();

            // Per-period certificate quantity and certificate period count default to 1 when left
            // empty.
            maxC.Send_cert_perqty = string.IsNullOrEmpty(strSendGift) ? 1 : SIString.TryInt(strSendGift);
            maxC.Send_cert_cnt = string.IsNullOrEmpty(strSendGiftCnt) ? 1 : SIString.TryInt(strSendGiftCnt);
            maxC.viptype_list = string.IsNullOrEmpty(strVipTypeList) ? "ALL" : strVipTypeList.Trim();
            maxC.acc_type = string.IsNullOrEmpty(strAccType) ? "0" : strAccType.Trim();
            // Bag id, quantity and count are stored as entered; a missing bag is saved as an empty
            // code with zero quantities.
            maxC.send_certbag_id = strGiftBag;
            maxC.send_certbag_perqty = iGiftBagPerQty;
            maxC.send_certbag_cnt = iGiftBagCnt;
            maxC.send_amt_spec = SIString.TryDec(strSendAmtSpec);
            maxC.send_cnt_spec = string.IsNullOrEmpty(strSendCntSpec) ? 1 : SIString.TryInt((strSendCntSpec));
            // The special-purpose plan name is taken from whatever the text box holds, whether
            // typed or filled in by btnSelectType_Click.
            maxC.spec_name = this.txtSpecName.Text.Trim();
            maxC.show_wx_flag = strShowWxFlag;



            //检查[赠送的专项金额]
            if (gvSpec.DtSource != null
                && gvSpec.DtSource.Select(" check_item_no <> '' ").AsEnumerable().Count() > 0
                && maxC.send_amt_spec <= 0)
            {
                Alert("赠送专项金额为零，不需填赠送专项，请修改！", this.Page);
                return;
            }
            //赠送金额[定义专项设置的赠送金额]不能为0
            if (maxC.send_amt_spec > 0)
            {
                //检查[赠送的专项项目]
                if (gvSpec.DtSource == null
                    || gvSpec.DtSource.Select(" check_item_no <> '' ").AsEnumerable().Count() <= 0)
                {
                    Alert("赠送专项金额不为零，需填赠送专项！", this.Page);
                    return;
                }
            }

            // On update the record keeps its stored flow_id and the branches now selected on the
            // form.
            if (isUpdate)//修改
            {
                maxC.flow_id = SIString.TryInt(flow_id);
                maxC.branch_no = strBranchList;
            }
            else//新增
            {
                // For a new record, when the global IsVipOnly setting is "1" the login branch is
                // saved in place of the selected list; otherwise the selection is saved.
                if (BasePage.GVar.IsVipOnly == "1")//判断是否属会员专属门店
                {
                    maxC.branch_no = GVar.LoginBranchNo;
                }
                else//说明充值优惠使用者为总部
                {
                    maxC.branch_no = strBranchList;
                }
            }
            // Goods become "item$qty" pairs joined by '|'; every quantity must be above 0 or the
            // save stops at that row.
            if (dev.Length > 0)
            {
                string sendItemSet = "";
                decimal sendQty = 0;
                foreach (DataRow dr in dev)
                {
                    sendQty = SIString.TryDec(dr["send_qty"]);
                    if (sendQty <= 0)
                    {
                        Alert("商品赠送数量不能小于或等于0！", this.Page);
                        return;
                    }
                    // For example rows A (qty 2) and B (qty 1) build "A$2|B$1|", and the Remove
                    // below cuts the final '|' to give "A$2|B$1", the format initUpdated splits
                    // back apart.
                    sendItemSet += dr["item_no"].ToString() + "$" + sendQty.ToString() + "|";
                }

                sendItemSet = sendItemSet.Remove(sendItemSet.LastIndexOf('|'));

                maxC.sendg_list = sendItemSet;
            }
            else maxC.sendg_list = "";

            // Count-plan numbers are joined by '|' and each one is checked against the record's
            // branch list; the first plan whose branch limit does not cover those branches stops
            // the save and is named in the alert.
            if (dev2.Length > 0)
            {
                string sendJcSet = "";
                string strServerNo = string.Empty;
                List<string> unMatchJrServerNos = new List<string>();
                foreach (DataRow dr in dev2)
                {
                    strServerNo = dr["server_no"].ToString();
                    sendJcSet += strServerNo + "|";
                    unMatchJrServerNos.Add(strServerNo);
                }

                foreach (string serverNo in unMatchJrServerNos)
                {
                    if (!bll.CheckServerNoBranch(serverNo, maxC.branch_no))
                    {
                        Alert(string.Format("计次方案[{0}]限制充值门店不包含当前选择的门店！", serverNo), this.Page);
                        return;
                    }
                }

                // Cuts the trailing separator, so "J1|J2|" is stored as "J1|J2".
                sendJcSet = sendJcSet.Remove(sendJcSet.LastIndexOf('|'));

                maxC.sends_list = sendJcSet;
            }
            else maxC.sends_list = "";

            // PLUS numbers are joined the same way but keep the trailing '|', for example
            // "P1|P2|"; GvSendPlusBind skips the empty last piece when the record is loaded again.
            if (dev3 != null && dev3.Length > 0)
            {
                string sendPlusSet = "";
                string strPlusNo = string.Empty;
                foreach (DataRow dr in dev3)
                {
                    strPlusNo = dr["plus_no"].ToString();
                    sendPlusSet += strPlusNo + "|";
                }

                maxC.sendp_list = sendPlusSet;
            }
            else maxC.sendp_list = "";

            #region 天数设置
            // "0" means a fixed date range for the given goods and "1" means a number of days.
            maxC.sendg_timetype = rdoDateRange.Checked ? "0" : "1";
            // A non-numeric day count or date throws here, and the outer catch shows the exception
            // message; empty dates fall back to today.
            maxC.sendg_daynum = String.IsNullOrEmpty(txtSendIDaysum.Text) ? 0 : Convert.ToInt32(txtSendIDaysum.Text);
            maxC.sendg_startdate = String.IsNullOrEmpty(txtSendIStartDate.Text.Trim()) ? DateTime.Today : Convert.ToDateTime(txtSendIStartDate.Text);
            maxC.sendg_enddate = String.IsNullOrEmpty(txtSendIEndDate.Text.Trim()) ? DateTime.Today : Convert.ToDateTime(txtSendIEndDate.Text);

            // The day count is checked in both modes, but the date checks only in fixed-range
            // mode, where both dates must be today or later and in order.
            if (maxC.sendg_daynum < 0)
            {
                Alert("商品赠送有效天数不能小于0！", this.Page);
                return;
            }
            if (rdoDateRange.Checked)
            {
                if (maxC.sendg_startdate < DateTime.Today)
                {
                    Alert("商品赠送有效开始日期不能小于当天！", this.Page);
                    return;
                }
                if (maxC.sendg_enddate < DateTime.Today)
                {
                    Alert("商品赠送有效结束日期不能小于当天！", this.Page);
                    return;
                }
                if (maxC.sendg_enddate < maxC.sendg_startdate)
                {
                    Alert("商品赠送有效结束日期不能小于开始日期！", this.Page);
                    return;
                }
            }


            #endregion

            if (maxC.end_date < maxC.begin_date)
            {
                Alert("开始日期必须小于结束日期！", this.Page);
                return;
            }
            // Limits on the length of the comma-joined lists: 2000 characters for grades and 6000
            // for branches.
            if (maxC.viptype_list.Length > 2000)
            {
                Alert("选择的会员等级过多，请分单操作！", this.Page);
                return;
            }
            if (maxC.branch_no.Length > 6000)
            {
                Alert("选择的分店过多，请分单操作！", this.Page);
                return;
            }

            #region 处理营销设置
            if (true)
            {
                // Special-purpose rows: every row with an item code needs a pay rate above 0 and
                // at most 100, for example 50 passes while 0 and 120 fail; blank padding rows are
                // removed afterwards so that only real rows reach the database.
                var dt = gvSpec.DtSource;
                if (dt != null && dt.Rows.Count > 0)
                {
                    decimal decP = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (string.Empty.Equals(SIString.TryStr(dr["check_item_no"])))
                        {
                            continue;
                        }
                        decP = SIString.TryDec(dr["pay_rate"]);
                        if (decP <= 0 || decP > 100)
                        {
                            Alert("付款比例只能输入0(不包含)-100的数字！", this.Page);
                            return;
                        }
                    }

                    //移除空数据行
                    List<DataRow> emptyTypeNumbRows = dt.AsEnumerable().Where(x => string.IsNullOrEmpty(x.Field<string>("check_item_no"))).ToList();
                    if (emptyTypeNumbRows != null && emptyTypeNumbRows.Count > 0)
                    {
                        foreach (var row in emptyTypeNumbRows)
                        {
                            dt.Rows.Remove(row);
                        }
                    }
                }

                if (isUpdate)
                {

                    // Store-type rows ("S") are always saved with a 100 rate, the same value the
                    // form fixes when that type is chosen in ddlSaleItems.
                    foreach (DataRow dr in dt.Rows)
                    {
                        var str = dr["check_flag"].ToString();
                        if ("S".Equals(str))
                        {
                            dr["pay_rate"] = 100;
                        }
                    }
                    // A positive return counts as success; the script then makes the parent window
                    // post back through its btnGetData control and closes this dialog.
                    if (bll.Update(maxC, dt) > 0)
                    {
                        Alert("保存成功！", this.Page);
                        RegisterJs("parent.__doPostBack('btnGetData', '');parent.close();", this.Page);
                    }
                    else
                    {
                        Alert("保存失败！", this.Page);
                    }
                }
                else
                {
                    string strErrorMsg = "";
                    // Before an insert, the BLL reports a clashing record; when it also fills
                    // strErrorMsg, that text is shown instead of the generic duplicate message.
                    bool flag = bll.ExistsNoFlowId(maxC, ref strErrorMsg);
                    if (flag == true)
                    {
                        if (!String.IsNullOrEmpty(strErrorMsg))
                        {
                            Alert(strErrorMsg, this.Page);
                            return;
                        }

                        Alert("该充值优惠已存在，请无需再添加！", this.Page);
                        return;
                    }

                    foreach (DataRow dr in dt.Rows)
                    {
                        var str = dr["check_flag"].ToString();
                        if ("S".Equals(str))
                        {
                            dr["pay_rate"] = 100;
                        }
                    }
                    if (bll.Insert(maxC, dt) > 0)
                    {
                        Alert("保存成功！", this.Page);
                        RegisterJs("parent.__doPostBack('btnGetData', '');parent.close();", this.Page);
                    }
                    else
                    {
                        Alert("保存失败！", this.Page);
                    }
                }
            }
            #endregion
        }
        catch (Exception ex)
        {
            // Any exception during validation or saving, including a failed number or date
            // conversion, ends as an alert showing its message.
            Alert(ex.Message, this.Page);
        }
    }
    /// <summary>
    /// 取得某一记录JSON对,用于前端显示
    /// </summary>
    /// <param name="flow_id">记录序号</param>
    /// <returns></returns>
    public string GetRechareg(string flow_id)
    {
        // Returns one record as a single-quoted JSON-like string with two-decimal amounts and
        // yyyy-MM-dd dates. It returns "-100" when the record covers all branches ("ALL") and the
        // login branch is not "0000", and "" when no record is found.
        t_rm_vip_saveset model = bll.GetData(flow_id);
        if (model != null && model.branch_no == "ALL" && BasePage.GVar.LoginBranchNo.Trim() != "0000")
        {
            return "-100";
        }
        if (model != null)
        {
            // The branch list is turned into display names through PubClass.GetBaseName with the
            // Branch kind, for the branch_name field.
            BaseType _type = (BaseType)Enum.Parse(typeof(BaseType), "Branch", false);
            string branName = PubClass.GetBaseName(model.branch_no, _type);
            return string.Format("{{flow_id:'{0}',start_amt:'{1}',end_amt:'{2}',begin_date:'{3}',end_date:'{4}',send_amt:'{5}',branch_no:'{6}',branch_name:'{7}',send_acc:'{8}',send_cnt:'{9}',Send_Cert_code:'{10}',Send_Cert_Name:'{11}',Send_Cert_Amt:'{12}',Send_cert_perqty:'{13}',Send_cert_cnt:'{14}',viptype_list:'{15}',acc_type:'{16}'}}",
                                  model.flow_id, model.start_amt?.ToString("#0.00"), model.end_amt?.ToString("#0.00"),
                                  model.begin_date?.ToString("yyyy-MM-dd"), model.end_date?.ToString("yyyy-MM-dd"),
                                  model.send_amt?.ToString("#0.00"), model.branch_no, branName,
                                  model.send_acc?.ToString("#0.00"), model.send_cnt, model.Send_Cert_code,
                                  model.Send_Cert_Name,
                                  model.Send_Cert_Amt?.ToString("#0.00"), model.Send_cert_perqty, model.Send_cert_cnt,
                                  model.viptype_list, model.acc_type);
        }
        else return "";
    }

    #region 赠送商品相关方法
    //赠送商品　增加商品
    protected void btnItemAdd_Click(object sender, EventArgs e)
    {
        // Opens the goods picker as a modal dialog. The candidate goods list is put in
        // Session["ItemInfo"] before the dialog opens, for the picker page to read.
        RegisterJs("TabShowDiv('divBlock5','btnSendItem');", this.Page);
        _vipBll = new EVMETOR.ISHOP4.BLL.RMVipInfoBll();
        var sku = _vipBll.GetSendGiftGoods();
        Session["ItemInfo"] = sku;
        string sScript = @"var iWidth=495;var iHeight=480;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + sScript + "window.showModalDialog('../Prc/PromotionItemFilter.aspx?menuId=" + GetMenuIdForScript() + "&type=recharge',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=商品选择;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    private string GetMenuIdForScript()
    {
        // The menuId value is URL-encoded, then escaped for use inside the quoted JavaScript URL;
        // the call throws when the query string has no menuId.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()));
    }
    //赠送商品  删除
    protected void btnItemDel_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock5','btnSendItem');", this.Page);
        // hidSendItemCode holds the item code chosen in the grid; with none chosen nothing is
        // removed.
        if (string.IsNullOrEmpty(hidSendItemCode.Text.Trim()))
        {
            Alert("请选中要删除的商品！", this.Page);
            return;
        }
        // Clone copies only the schema; every row whose item_no differs from the chosen code is
        // imported back, so all rows with that code are dropped, and the table is padded to 10
        // rows again before binding.
        System.Data.DataTable dataTable = gvSendItemList.DtSource.Clone();
        System.Data.DataRow[] dataRows = gvSendItemList.DtSource.Select(" item_no <> '" + hidSendItemCode.Text.Trim() + "'");
        foreach (System.Data.DataRow dr in dataRows)
        {
            dataTable.ImportRow(dr);
        };
        FillEmptyDt(dataTable, 10);
        gvSendItemList.DtSource = dataTable;
        gvSendItemList.DataTableBing();
    }
    protected void gvSendItemList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
    }
    protected void gvSendJcList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
    }
    protected void gvSendItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {

    }
    protected void gvSendJcList_CellEdit(object sender, GridViewCellEventArgs e)
    {

    }
    protected void gvSendItemList_Bind()
    {
        // Applies the general column settings of ColumnsSetting to the goods grid; the two Bind
        // methods below do the same for their grids.
        ColumnsSetting.SetGeneralColunms(gvSendItemList);
    }
    protected void gvSendJcList_Bind()
    {
        ColumnsSetting.SetGeneralColunms(gvSendJcList);
    }
    #endregion

    #region 赠送计次

    #region 增加计次
    /// <summary>
    /// 赠送计次　增加商品"服务套次"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnJcAdd_Click(object sender, EventArgs e)
    {
        // Count plans are limited by branch, so the picker needs the selected branches; without
        // them the dialog is not opened.
        var branch_no = txtBranchList.Text.Trim();
        if (branch_no.Length <= 0)
        {
            Alert("请先选择分店机构！", this.Page);
            return;
        }
        RegisterJs("TabShowDiv('divBlock6','btnSendJc');", this.Page);
        // Plans open to both the login branch and the selected branches go into Session["JcInfo"]
        // for the picker dialog.
        System.Data.DataTable sku = bll.GetStoredInfo(BasePage.GVar.LoginBranchNo, branch_no);
        Session["JcInfo"] = sku;
        string sScript = "var iWidth=495;var iHeight=480;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + sScript + "window.showModalDialog('VipRechargePresentGetJc.aspx?menuId=" + GetMenuIdForScript() + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=请选择计次项目;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    //赠送计次  删除
    protected void btnJcDel_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock6','btnSendJc');", this.Page);
        if (string.IsNullOrEmpty(hidSendJcCode.Text.Trim()))
        {
            Alert("请选中要删除的项目！", this.Page);
            return;
        }
        // Removes every row whose server_no equals the chosen code and pads the table back to 14
        // rows, the size used for this grid.
        System.Data.DataTable dataTable = gvSendJcList.DtSource.Clone();
        System.Data.DataRow[] dataRows = gvSendJcList.DtSource.Select(" server_no <> '" + hidSendJcCode.Text.Trim() + "'");
        foreach (System.Data.DataRow dr in dataRows)
        {
            dataTable.ImportRow(dr);
        };
        FillEmptyDt(dataTable, 14);
        gvSendJcList.DtSource = dataTable;
        gvSendJcList.DataTableBing();
    }
    #endregion
    #endregion

    //脚本添加商品
    protected void hidbtnItem_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock5','btnSendItem');", this.Page);
        // hidtxtItem holds the item codes picked in the dialog, joined by commas; each piece is
        // passed on as one code.
        string itemNoList = this.hidtxtItem.Text.Trim();
        string[] arr = itemNoList.Split(new char[] { ',' });
        GvSendItemBind(arr);
    }
    /// <summary>
    /// Loads the picked items and merges them into the current goods grid. New rows get quantity 1,
    /// while rows already present keep theirs: with A (qty 3) in the grid and A,B picked, the
    /// result is A with 3 and B with 1. Blank padding rows are dropped during the merge, then 10
    /// rows are restored.
    /// </summary>
    public void GvSendItemBind(string[] itemNoList)
    {
        System.Data.DataTable dt = _itemBll.GetItemListByNos(itemNoList);
        dt.Columns.Add("send_qty", typeof(decimal));
        foreach (DataRow dr in dt.Rows)
        {
            dr["send_qty"] = 1;
        }
        if (gvSendItemList.DtSource != null)
        {
            DataTable boundTable = gvSendItemList.DtSource.Clone();
            DataRow[] allRecord = gvSendItemList.DtSource.Copy().Select(" item_no <> ''");
            foreach (DataRow dr in allRecord)
            {
                boundTable.ImportRow(dr);
            }
            foreach (DataRow dr in dt.Rows)
            {
                // Duplicates are judged by item_no against the rows the grid holds now, so an item
                // picked twice is not added twice.
                if (gvSendItemList.DtSource.Select(" item_no = '" + dr["item_no"].ToString() + "'").Length == 0)
                {
                    boundTable.ImportRow(dr);
                }
            }
            dt = boundTable;
        }


        FillEmptyDt(dt, 10);
        gvSendItemList.DtSource = dt;
        gvSendItemList.DataTableBing();
    }

    /// <summary>
    /// Replaces the count-plan grid with exactly the given plan numbers, reading only the listed
    /// columns. Unlike the goods grid, nothing is merged with earlier rows.
    /// </summary>
    public void GvSendJcBind(string[] serverNoList)
    {
        string branch_no = this.txtBranchList.Text.Trim();
        System.Data.DataTable dt = bll.GetStoredInfoByServerNos(serverNoList, "t.server_no,t.server_name,c.code_name,t.consum_count,t.valid_days");
        // An empty result still shows the alert and then goes on to bind whatever came back.
        if (dt == null || dt.Rows.Count == 0)
        {
            Alert("你选择的计次方案异常，请重新选择！", this.Page);
        }
        FillEmptyDt(dt, 14);
        gvSendJcList.DtSource = dt;
        gvSendJcList.DataTableBing();
    }
    /// <summary>
    /// 赠送商品数据绑定
    /// </summary>
    /// <param name="type">0为新增，1为修改</param>
    public void DataBindSendItem(string type)
    {
        if (type == "0")
        {
            gvSendItemList.ResetEmptyData();
            gvSendJcList.ResetEmptyData();
        }
        else if (type == "1")
        {

        }
    }
    /// <summary>
    /// 初始化新增页面字段
    /// </summary>
    #region  介绍
    public void initInserted()
    {
        //初始化赠送商品表
        DataBindSendItem("0");
        txtStartAmt.Text = "";
        txtBeginDate.Text = "";
        txtEndDate.Text = "";
        txtSendAmt.Text = "";
        txtBranchList.Text = "";
        txtVipTypeList.Text = "";
        txtGiftCert.objNo.Text = "";
        txtGiftCert.objName.Text = "";
        txtGiftCert.objTextShow.Text = "";
        txtSendAcc.Value = "";
        txtSendCnt.Value = "1";
        txtSendGift.Value = "0";
        txtSendGiftCnt.Value = "0";
        accType.Text = "0";
        txtSendIStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
        this.txtSendIEndDate.Text = DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd"); ;
        this.txtSendIDaysum.Text = "0";

        txtSendAmtSpec.Text = "";
        txtSendCntSpec.Value = "1";

        this.txtSpecName.Text = string.Empty;

        this.FillEmptySpecGridView();

        gvSendPlusList.ResetEmptyData();
        RegisterJs("TabShowDiv('divBlock0','btnSendMoney');", this.Page);
    }

    #endregion

    /// <summary>
    /// 初始化修改页面字段
    /// </summary>
    /// <param name="flow_id">所要初始化的记录序号</param>
    /// 
    #region 介绍
    public void initUpdated(string flow_id)
    {
        //专项设置方案
        System.Data.DataTable dtSpecT = bll.GetVipSaveSetSpec(flow_id);

        System.Data.DataRow catelog = bll.GetVipSaveSetByID(flow_id).Rows[0];
        DateTime? dtMin_Date = SIString.TryDateTime(catelog["begin_date"]);
        DateTime? dtMax_Date = SIString.TryDateTime(catelog["end_date"]);

        txtSendAmt.Text = catelog["send_amt"].ToString();
        txtStartAmt.Text = catelog["start_amt"].ToString();
        txtMemo.Text = SIString.TryStr(catelog["memo"], "");

        txtBeginDate.Text = dtMin_Date.HasValue ? dtMin_Date.Value.ToString("yyyy-MM-dd") : string.Empty; ;
        txtEndDate.Text = dtMax_Date.HasValue ? dtMax_Date.Value.ToString("yyyy-MM-dd") : string.Empty; ;
        txtBranchList.Text = catelog["branch_no"].ToString();
        txtVipTypeList.Text = catelog["viptype_list"].ToString();
        txtGiftCert.objNo.Text = catelog["Send_Cert_code"].ToString();
        // The WeChat display box is ticked for "1" and also when the stored flag is empty, so
        // older records without the flag show it as on.
        chk_ShowWXFlag.Checked = catelog["show_wx_flag"].ToString() == "1" || String.IsNullOrEmpty(catelog["show_wx_flag"].ToString());
        // 获取礼券 面值
        if (!string.IsNullOrEmpty(catelog["Send_Cert_code"].ToString()))
        {
            // The certificate face value is only displayed; it is looked up again because the
            // saved record keeps the code but not the amount.
            t_rm_giftcert_baseinfo ginfo = _giftBll.GetGiftCertModel(catelog["Send_Cert_code"].ToString());
            if (ginfo != null)
            {
                txtCertAmt.Value = ginfo.cert_amt.ToString();
            }
        }

        txtSendAcc.Value = catelog["send_acc"].ToString();
        txtSendCnt.Value = catelog["send_cnt"].ToString();
        txtSendGift.Value = catelog["Send_cert_perqty"].ToString();
        txtSendGiftCnt.Value = catelog["Send_cert_cnt"].ToString();
        accType.SelectedValue = catelog["acc_type"].ToString();
        txtSendAmtSpec.Text = catelog["send_amt_spec"].ToString();
        txtSendCntSpec.Value = catelog["send_cnt_spec"].ToString();
        // 专项方案添加名称绑定
        this.txtSpecName.Text = catelog["spec_name"].ToString();

        //发出券包
        txtGiftCertBag.objNo.Text = catelog["send_certbag_id"].ToString();
        txtSendGiftBagPerQty.Value = catelog["send_certbag_perqty"].ToString();
        txtSendGiftBagCnt.Value = catelog["send_certbag_cnt"].ToString();

        //设置时间赠送商品
        txtSendIStartDate.Text
            = catelog["sendg_startdate"] == DBNull.Value ? "" : Convert.ToDateTime(
            catelog["sendg_startdate"]).ToString("yyyy-MM-dd");
        txtSendIEndDate.Text = catelog["sendg_enddate"] == DBNull.Value ? "" : Convert.ToDateTime(
            catelog["sendg_enddate"]).ToString("yyyy-MM-dd");
        txtSendIDaysum.Text = catelog["sendg_daynum"].ToString();
        // Timetype "0" selects the fixed range; any other value selects the day-count option.
        rdoDateRange.Checked = catelog["sendg_timetype"].ToString() == "0";
        if (!rdoDateRange.Checked)
        {
            rdoDaysum.Checked = true;
        }

        string sendItemSet = catelog["sendg_list"].ToString();
        string sendJcSet = catelog["sends_list"].ToString();
        string sendPlusSet = catelog["sendp_list"].ToString();
        string[] arrayOfItemAndQty = sendItemSet.Split(new char[] { '|' });
        string[] arrayOfServerNoList = sendJcSet.Split(new char[] { '|' });
        string[] arrayOfPlusNoList = sendPlusSet.Split(new char[] { '|' });
        System.Collections.Generic.List<string> itemNoList = new System.Collections.Generic.List<string>();
        System.Collections.Generic.Dictionary<string, decimal> itemAndQty = new System.Collections.Generic.Dictionary<string, decimal>();
        // Parses "A$2|B$1" into the code list [A, B] and the quantity map {A: 2, B: 1}. Empty
        // pieces are skipped, and a code listed twice makes Dictionary.Add throw.
        if (arrayOfItemAndQty.Length > 0 && !string.IsNullOrEmpty(sendItemSet))
        {
            //绑定商品表
            foreach (string itemIdAndQty in arrayOfItemAndQty)
            {

                if (!string.IsNullOrEmpty(itemIdAndQty))
                {
                    itemNoList.Add(itemIdAndQty.Split(new char[] { '$' })[0]);
                    itemAndQty.Add(itemIdAndQty.Split(new char[] { '$' })[0], Convert.ToDecimal(itemIdAndQty.Split(new char[] { '$' })[1]));
                }
            }

            string[] arrItemNoList = itemNoList.ToArray();
            System.Data.DataTable dt = _itemBll.GetItemListByNos(arrItemNoList);
            dt.Columns.Add("send_qty", typeof(decimal));
            foreach (DataRow dr in dt.Rows)
            {
                // Quantities are matched by item_no, so the order in which the item lookup returns
                // rows does not matter.
                dr["send_qty"] = itemAndQty[dr["item_no"].ToString()];
            }
            FillEmptyDt(dt, 10);
            gvSendItemList.DtSource = dt;
            gvSendItemList.DataTableBing();
        }
        else
        {
            gvSendItemList.ResetEmptyData();
        }

        // An empty stored list splits into one empty string, so the IsNullOrEmpty test, not the
        // array length, decides whether a grid is loaded.
        if (arrayOfServerNoList.Length > 0 && !string.IsNullOrEmpty(sendJcSet))
        {
            //绑定计次表
            GvSendJcBind(arrayOfServerNoList);
        }
        else
        {
            gvSendJcList.ResetEmptyData();
        }

        if (arrayOfPlusNoList.Length > 0 && !string.IsNullOrEmpty(sendPlusSet))
        {
            GvSendPlusBind(arrayOfPlusNoList);
        }
        else
        {
            gvSendPlusList.ResetEmptyData();
        }

        if (dtSpecT != null && dtSpecT.Rows.Count > 0)
        {
            // Stored special-purpose rows are padded to the 30-row size; with none, a blank grid
            // of that size is built.
            FillEmptyDt(dtSpecT, this.maxRowsInSpecGrid);
            gvSpec.DtSource = dtSpecT;
            gvSpec.DataTableBing();
        }
        else
        {
            this.FillEmptySpecGridView();
        }
    }
    #endregion

    /// <summary>
    /// 创建空专项设置DataTable
    /// </summary>
    /// <returns></returns>
    private DataTable CreateEmptySpecGridView()
    {
        // Schema of the special-purpose grid: flag letter (C, B, I, J or S), its display label,
        // item code, item name and pay rate. AddSaveSetSpec, InsertOrUpdate and btnDelSpec all
        // read these column names.
        DataTable dt = new DataTable()
        {
            Columns =
            {
                { "check_flag", typeof(string) },
                { "check_flag_desc",typeof(string) },
                { "check_item_no", typeof( string) },
                { "check_item_name", typeof( string) },
                {"pay_rate", typeof(decimal) }
            }
        };

        return dt;
    }

    /// <summary>
    /// 填充空的专项设置GridView
    /// </summary>
    private void FillEmptySpecGridView()
    {
        // Builds the blank schema, pads it to maxRowsInSpecGrid rows and binds it, so the grid
        // always has blank rows for AddSaveSetSpec to fill.
        DataTable dt = this.CreateEmptySpecGridView();

        this.FillEmptyDt(dt, this.maxRowsInSpecGrid);

        gvSpec.DtSource = dt;
        gvSpec.DataTableBing();
    }

    /// <summary>
    /// Builds an extra filter for GetPlusInfo from the stored PLUS numbers, doubling single quotes
    /// and skipping blank pieces. For ["P1", "P2", ""] the loop yields " plus_no='P1' or
    /// plus_no='P2' or", and cutting at the last "or" gives " and ( plus_no='P1' or plus_no='P2'
    /// )". With no numbers the filter stays empty.
    /// </summary>
    public void GvSendPlusBind(string[] arr)
    {
        string typeWhere = string.Empty;
        if (arr.Length > 0)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(arr[i].Trim()))
                {
                    continue;
                }

                typeWhere = typeWhere + " plus_no='" + arr[i].TrimEnd().Replace("'", "''") + "' or";
            }
        }
        if (!string.IsNullOrEmpty(typeWhere))
        {
            typeWhere = " and (" + typeWhere.Substring(0, typeWhere.LastIndexOf("or")) + ")";
        }

        var plusInfo = bll.GetPlusInfo(typeWhere);
        BindPlusDataGrid(plusInfo);
    }

    /// <summary>
    /// 脚本新增计次项目
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidbtnJc_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock6','btnSendJc');", this.Page);
        // Comma-joined plan numbers from the count-plan dialog; the grid is replaced by exactly
        // this selection.
        string server_jc_List = this.hidtxtJc.Text.Trim();
        string[] arr = server_jc_List.Split(new char[] { ',' });
        GvSendJcBind(arr);
    }

    /// <summary>
    /// Shows only the code picker for the chosen special-purpose type. Store ("S") also fixes the
    /// pay rate at 100 and disables editing, which matches the rate InsertOrUpdate forces for S
    /// rows.
    /// </summary>
    protected void ddlSaleItems_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (this.ddlSaleItems.SelectedValue)
        {
            case "C":
                this.txtClass.Visible = true;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                this.txtPayRate.Enabled = true;
                break;
            case "B":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = true;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                this.txtPayRate.Enabled = true;
                break;
            case "I":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = true;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                this.txtPayRate.Enabled = true;
                break;
            case "J":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = true;
                this.txtBranch.Visible = false;
                this.txtPayRate.Enabled = true;
                break;
            case "S":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = true;
                this.txtPayRate.Text = "100";
                this.txtPayRate.Enabled = false;
                break;
        }
    }

    /// <summary>
    /// Adds the codes picked for the current type to the special-purpose grid. It checks that a
    /// special amount exists when rows exist, that a code and a non-zero rate are present, and that
    /// no overlap with rows of the same flag exists. It then writes the rows and clears the picker.
    /// </summary>
    protected void btnAddSpec_Click(object sender, EventArgs e)
    {

        BasePage.RegisterJs("TabShowDiv('divBlock1','btnSendMoneySpec');", this.Page);

        #region 处理函数

        // Maps the kept codes back to their names by position: p2 is the full code array and p_old
        // the full comma-joined name list. With codes "01,0101", names "Food,Snacks" and "0101"
        // dropped, "01" is at index 0 and gets "Food". Any null argument gives an empty string.
        Func<string, string[], string, string> getPlanName = (p_new, p2, p_old) =>
        {
            if (p_new == null || p2 == null || p2.Count() <= 0 || p_old == null)
            {
                return string.Empty;
            }

            string[] newPlans = p_new.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] oldPlans = p_old.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            List<string> exists = new List<string>();
            int index = 0;
            foreach (string p1 in newPlans)
            {
                index = p2.ToList().FindIndex(0, p2.Length, (t) => t == p1);
                if (index > -1)
                {
                    var exists_item = oldPlans.Skip(index).Take(1).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(exists_item))
                    {
                        exists.Add(exists_item);
                    }
                }
            }

            return string.Join(",", exists);
        };

        #endregion


        decimal dec_sendamtspec = SIString.TryDec(txtSendAmtSpec.Text.Trim(), 0);
        // Same guard as in InsertOrUpdate: existing special-purpose rows with no special amount
        // block the add.
        if (gvSpec.DtSource != null &&
            gvSpec.DtSource.Select(" check_item_no <> '' ").AsEnumerable().Count() > 0
            && dec_sendamtspec <= 0)
        {
            Alert("赠送专项金额为零，不需填赠送专项！", this.Page);
            return;
        }

        string typeNo = string.Empty;
        string typeName = string.Empty;
        var saleKey = this.ddlSaleItems.SelectedValue;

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
        }

        if (string.IsNullOrEmpty(typeNo))
        {
            Alert("编码不能为空，请重新选择！", this.Page);
            return;
        }

        // The picker returns its codes joined by commas; empty pieces are dropped.
        string[] arrTypeNo = typeNo.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);

        //判断层级参数
        var exist_set_brand_1 = PubClass.GetSystemValue("brand_one_level_6bit", "0") == "1";
        if (saleKey == "C" || (saleKey == "B" && !exist_set_brand_1))
        {
            // Keeps only codes with no shorter selected code as a prefix, so a parent covers its
            // children: ["01", "0101", "02"] becomes "01,02".
            typeNo = string.Join(",", arrTypeNo.Where(x => !arrTypeNo.Any(y => x.StartsWith(y) && !x.Equals(y))));
        }

        string strPayRateString = txtPayRate.Text.Trim();
        decimal decPayRate = 0;
        // TryParse leaves 0 on failure, so blank or non-numeric text is rejected along with an
        // explicit 0; the upper bound of 100 is enforced only at save time.
        decimal.TryParse(strPayRateString, out decPayRate);
        if (decPayRate == 0)
        {
            Alert("付款比例只能输入0(不包含)-100的数字，请重新输入！", this.Page);
            return;

        }

        var dt = this.gvSpec.DtSource;

        // The overlap check runs only when the table already has 10 or more rows; padded grids of
        // 10 or 30 rows always meet this, and all-blank rows are skipped in the loop.
        if (dt != null && dt.Rows.Count >= 10)
        {
            string strTypeNo = string.Empty;

            Func<string, bool> func_exists_default = null;
            if (func_exists_default == null)
            {
                // The lambda captures strTypeNo, so each call compares against the row being
                // checked in the loop. Overlap counts both ways: new "0101" clashes with existing
                // "01", and new "01" with existing "0101".
                func_exists_default = x => x.StartsWith(strTypeNo) || strTypeNo.StartsWith(x);
            }

            int itemCountNoEmpty = 0;
            foreach (DataRow dr in dt.Rows)
            {
                strTypeNo = SIString.TryStr(dr["check_item_no"]);
                if (string.Empty.Equals(strTypeNo))
                {
                    continue;
                }

                //类型应该与查找类型一致
                if (!saleKey.Equals(dr["check_flag"]))
                {
                    continue;
                }

                //类别与品牌需要判断层级
                if (saleKey == "C" || (saleKey == "B" && !exist_set_brand_1))
                {
                    if (arrTypeNo.Any(func_exists_default))
                    {
                        Alert(string.Format("编码[{0}]重复！", strTypeNo), this.Page);
                        return;
                    }
                }
                else
                {
                    // Item, count-plan and store codes have no hierarchy, so only an exact match
                    // counts as a duplicate.
                    if (typeNo.Split(new char[] { ',' }).Contains(strTypeNo))
                    {
                        Alert(string.Format("编码[{0}]重复！", strTypeNo), this.Page);
                        return;
                    }
                }

                itemCountNoEmpty++;
            }

            // Counts only non-blank rows of the current flag that existed before this add;
            // reaching more than maxRowsInSpecGrid stops it.
            if (itemCountNoEmpty > this.maxRowsInSpecGrid)
            {
                BasePage.Alert(string.Format("最多添加{0}条记录！", this.maxRowsInSpecGrid.ToString()), this.Page);
                return;
            }
        }

        var planName = getPlanName(typeNo, arrTypeNo, typeName);
        this.AddSaveSetSpec(typeNo, planName, decPayRate, saleKey);
        this.ClearSaveSetSpec();
    }

    private void ClearSaveSetSpec()
    {
        // Clears the picker for the selected type so that the next add starts empty, and sets the
        // rate back to its default of 100.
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
            case "S":
                this.txtBranch.objNo.Text = string.Empty;
                this.txtBranch.objName.Text = string.Empty;
                this.txtBranch.objTextShow.Text = string.Empty;
                break;
        }

        this.txtPayRate.Text = "100";
    }

    /// <summary>
    /// Writes each new code into the next blank grid row. Codes that are empty or already present
    /// with the same flag are skipped. Only min(codes, names) entries are considered, so a shorter
    /// name list limits how many are added. When no blank row is left, GetEmptySpecRow returns null
    /// and that code is not written.
    /// </summary>
    private void AddSaveSetSpec(string typeNo, string typeName, decimal decPayRate, string saleKey)
    {
        var dt = gvSpec.DtSource;
        if (dt == null)
        {
            dt = this.CreateEmptySpecGridView();
        }

        var arrTypeNo = typeNo.Split(new char[] { ',' });
        var arrTypeName = typeName.Split(new char[] { ',' });
        int minCount = Math.Min(arrTypeNo.Length, arrTypeName.Length);

        bool useEmptyRow = false;

        for (int i = 0; i < minCount; i++)
        {
            //判断是空数据或已存在数据行
            if (string.IsNullOrEmpty(arrTypeNo[i])
                || dt.AsEnumerable().Any(x => saleKey.Equals(x.Field<string>("check_flag")) && x.Field<string>("check_item_no") == arrTypeNo[i]))
            {
                continue;
            }

            if (!useEmptyRow)
            {
                useEmptyRow = true;
            }
            // Rows are filled in place in gvSpec.DtSource, so the grid can only grow into the
            // padding rows it already has.
            var dataRow = this.GetEmptySpecRow();
            if (dataRow != null)
            {
                dataRow["check_flag"] = saleKey;
                dataRow["check_flag_desc"] = this.GetCheckFlagDesc(saleKey);
                dataRow["check_item_no"] = arrTypeNo[i];
                dataRow["check_item_name"] = arrTypeName[i];
                dataRow["pay_rate"] = decPayRate;
            }
        }

        // The grid is rebound only when at least one code got past the skip test.
        if (useEmptyRow)
        {
            this.gvSpec.DtSource = dt;
            this.gvSpec.DataTableBing();
        }
    }

    /// <summary>
    /// Maps a flag letter to the label shown in the grid's description column; unknown letters give
    /// an empty label.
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
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the first row with no item code, which is the next slot to fill, or null when the
    /// grid has no table or no blank row.
    /// </summary>
    private DataRow GetEmptySpecRow()
    {
        DataTable dt = this.gvSpec.DtSource;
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

    protected void btnDelSpec_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("TabShowDiv('divBlock1','btnSendMoneySpec');", this.Page);

        string hidTypeNo = this.hidDelTypeNo.Text.Trim();
        if (string.IsNullOrEmpty(hidTypeNo))
        {
            Alert("请选择要删除的数据行！", this.Page);
            return;
        }

        // The value from the grid has the form "code|flag"; arr[0] is matched to check_item_no and
        // arr[1] to check_flag, and a value without '|' is ignored.
        var arr = hidTypeNo.Split(new char[] { '|' });
        if (arr.Length < 2)
        {
            return;
        }

        var dt = this.gvSpec.DtSource;
        if (dt != null && dt.Rows.Count > 0)
        {
            var rows = dt.AsEnumerable().Where(x => arr[1].Equals(x.Field<string>("check_flag")) && arr[0].Equals(x.Field<string>("check_item_no")));
            var dataRow = rows.FirstOrDefault();
            if (dataRow != null)
            {
                // Removes only the first matching row, then pads the table back to 10 rows and
                // rebinds.
                dt.Rows.Remove(dataRow);
                FillEmptyDt(dt, 10);
                this.gvSpec.DtSource = dt;
                this.gvSpec.DataTableBing();
            }
        }
    }

    protected void gvSpec_CellEdit(object sender, GridViewCellEventArgs e)
    {

    }

    /// <summary>
    /// 选择专项储值方案，须先输入【赠送专项金额】
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSelectSpec_Click(object sender, EventArgs e)
    {
        //检查[赠送的专项金额]
        decimal dec_sendamtspec = SIString.TryDec(txtSendAmtSpec.Text.Trim(), 0);
        // Choosing a saved special-purpose plan needs the special amount first when rows already
        // exist.
        if (gvSpec.DtSource != null &&
            gvSpec.DtSource.Select(" check_item_no <> '' ").AsEnumerable().Count() > 0
            && dec_sendamtspec <= 0)
        {
            Alert("赠送专项金额为零，不需填赠送专项！", this.Page);
            return;
        }

        string sScript = "var iWidth=700;var iHeight=530;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // Math.random() is appended to the dialog URL so that each opening requests a distinct
        // address.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + sScript + " window.showModalDialog('VipRechargeSpec.aspx?menuId=" + GetMenuIdForScript() + "&type=1&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=专项储值方案选择; center=yes; scroll=yes; resizable=no; status=no');</script>", false);
    }
    //用于专项储值方案选择
    public void btnSelectType_Click(object sender, EventArgs e)
    {
        // The plan number chosen in the dialog arrives in the hidden box; this local BLL is a
        // different type from the page's bll field.
        string plan_no = hidSelectPlanNo.Text;
        EVMETOR.ISHOP4.BLL.RMVipSpecSetBll bll = new EVMETOR.ISHOP4.BLL.RMVipSpecSetBll();
        DataTable dt = bll.GetVipSaveSetSpec(plan_no);

        // The chosen plan's rows replace the whole grid, and the plan name from the first row goes
        // into txtSpecName.
        FillEmptyDt(dt, 10);
        gvSpec.DtSource = dt;
        gvSpec.DataTableBing();

        if (dt != null && dt.Rows.Count > 0)
        {
            this.txtSpecName.Text = SIString.TryStr(dt.Rows[0]["plan_name"]);
        }
    }

    protected void gvSendPlusList_Bind()
    {
        ColumnsSetting.SetGeneralColunms(gvSendPlusList);
    }

    /// <summary>
    /// Adds one PLUS plan from the picker. An empty code does nothing, and a code already in the
    /// grid is refused. Otherwise the plan row from GetPlusInfo is appended to the current table,
    /// which is then copied without blank rows and re-padded.
    /// </summary>
    protected void btnPlusAdd_Click(object sender, EventArgs e)
    {
        string strPlusNo = txtPlusSelect.objNo.Text;
        if (string.IsNullOrEmpty(strPlusNo))
        {
            return;
        }

        if (gvSendPlusList.DtSource != null)
        {
            var rws = gvSendPlusList.DtSource.Select("plus_no = '" + strPlusNo.Trim() + "'");
            if (rws != null && rws.Length > 0)
            {
                BasePage.Alert("方案已存在！", this.Page);
                return;
            }
        }

        var dt = bll.GetPlusInfo(" and plus_no='" + strPlusNo.Replace("'", "''") + "'");
        if (dt != null && dt.Rows.Count > 0)
        {
            DataTable dt1 = gvSendPlusList.DtSource;
            if (dt1 != null)
            {
                // The new row is added as a value array, so the existing grid table must have the
                // same column order as the GetPlusInfo result.
                dt1.Rows.Add(dt.Rows[0].ItemArray);
            }
            else
            {
                dt1 = dt;
            }

            DataTable boundTable = dt1.Clone();
            if (dt1 != null)
            {
                //判断是否是去掉空行数据
                foreach (DataRow dr in dt1.Rows)
                {
                    // A row counts as blank when its second column is empty; such padding rows are
                    // left out, so they do not pile up before BindPlusDataGrid adds padding again.
                    if (string.IsNullOrEmpty(SIString.TryStr(dr[1])))
                    {
                        continue;
                    }
                    boundTable.ImportRow(dr);
                }
            }

            BindPlusDataGrid(boundTable);
        }
        else
        {
            // No row means the plan number is unknown or the plan has ended.
            BasePage.Alert(string.Format("方案{0}不存或已终止", strPlusNo), this.Page);
        }
    }

    protected void btnPlusDel_Click(object sender, EventArgs e)
    {
        var strPlusNo = this.txtPlusSelectCode.Text;
        if (string.IsNullOrEmpty(strPlusNo.Trim()))
        {
            BasePage.Alert("请选中要删除的PLUS方案！", this.Page);
            return;
        }


        // Copies every row except the one with the chosen plan number into a fresh table of the
        // same schema, which is then re-padded and bound.
        DataTable dtDest = gvSendPlusList.DtSource.Clone();

        DataRow[] dataRows = gvSendPlusList.DtSource.Select(" plus_no <> '" + strPlusNo.Trim() + "'");
        foreach (DataRow dr in dataRows)
        {
            dtDest.ImportRow(dr);
        };

        BindPlusDataGrid(dtDest);
    }

    /// <summary>
    /// 绑定PLUS信息
    /// </summary>
    /// <param name="dt"></param>
    private void BindPlusDataGrid(DataTable dt)
    {
        // All PLUS grid updates go through here, so the grid always shows 14 rows with blank
        // padding after the real plans.
        FillEmptyDt(dt, 14);
        gvSendPlusList.DtSource = dt;
        gvSendPlusList.DataTableBing();
    }
}
