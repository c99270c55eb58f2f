/*
 * Serves a Web Forms page for querying, adding, editing, batch-generating, deleting and printing
 * gift certificates. Page_Load sets a default date range and column layout; the grid is then
 * filled from GetConditions through the certificate business object with paging. The
 * comma-separated list in hidGiftNo is shared state: row binding re-checks rows from it, and
 * Modify and Delete read from it. Client script calls the AjaxPro methods SaveData, SaveData1,
 * CreateData and GetGiftInfo. These return either message text or short numeric codes. CreateData
 * checks a whole numbered batch before CreateData1 checks it again and writes it in one batch
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;


public partial class ProCode_Prc_GiftProject : BasePage
{
    /// <summary>
    /// Handles every certificate read and write on this page: list, lookup, existence checks,
    /// insert, update, batch write and delete.
    /// </summary>
    RMGiftCertificateBll _giftBll = new RMGiftCertificateBll();
    /// <summary>
    /// Used only for the area check that refuses a head-office login ("0000") when the operator's
    /// area does not contain it.
    /// </summary>
    BDBranchInfoBll _objBranchBll=new BDBranchInfoBll();
    /// <summary>
    /// Supplies the "GC" code list that fills both certificate-type drop-downs.
    /// </summary>
    BDBaseCodeBll _objBaseCodeBll = new BDBaseCodeBll();

    #region 页面事件

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so client script can always reach the
        // AjaxMethod-marked methods below.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Prc_GiftProject), Page);

        if (!IsPostBack)
        {
            // The default start is one month back; a non-blank Query_Day system value overrides it
            // below.
            txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddMonths(-1));
            //加载系统参数设置的默认查询天数
            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                // For example, Query_Day "7" gives today minus 7 days. int.Parse throws if the
                // value is not a whole number.
                txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddDays(-int.Parse(PubClass.GetSystemValue("Query_Day").Trim())));
            }

            txtOperDate.Text2 = PubClass.FormatDate(DateTime.Now);

            // Request["menuId"] must be present or Trim throws. Defaults are applied before the
            // operator's saved settings so that GetSettings has a base layout to override.
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvList);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvList);
            gvList.DataTableBing();

            //加载类型 礼券标识
            ddlTypeName.DataSource = _objBaseCodeBll.SelectTable("GC", "");
            ddlTypeName.DataTextField = "code_name";
            ddlTypeName.DataValueField = "code_id";
            ddlTypeName.DataBind();
            // Setting SelectedValue to "0" assumes the "GC" list holds a code with id "0"; ASP.NET
            // rejects a value that is not in the bound items.
            ddlTypeName.SelectedValue = "0";

            //加载批量生成数据 礼券类型
            ddlTypeNameAll.DataSource = _objBaseCodeBll.SelectTable("GC", "");
            ddlTypeNameAll.DataTextField = "code_name";
            ddlTypeNameAll.DataValueField = "code_id";
            ddlTypeNameAll.DataBind();
            ddlTypeNameAll.SelectedValue = "0";

        }

        // Runs on postbacks too, so the new-entry panel always shows the current branch and
        // operator, with a validity of today to one month ahead.
        hidNewBranchName.Text = BasePage.GVar.LoginBranchName;
        hidNewOperId.Text = BasePage.GVar.OperName;
        hidNewOperDate.Text = PubClass.FormatDate(DateTime.Now);

        hidNewBegin.Text = PubClass.FormatDate(DateTime.Now);
        hidNewEnd.Text = PubClass.FormatDate(DateTime.Now.AddMonths(1));

        // Registers client calls that size SheetDetailDiv and pin the grid header over it.
        BasePage.RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvList', 'SheetDetailDiv')", this.Page);
    }


    /// <summary>
    /// 礼券列表绑定
    /// </summary>
    protected void gvList_Bind()
    {
        // Column settings are read again on each bind, so changes made in the column-settings
        // window take effect. The paging model carries page and sort state in, and SetPagingModel
        // copies the results back onto the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvList);
        PagingBase pgTmp = ColumnsSetting.GetPagingModel(gvList);
        _giftBll.GetList(pgTmp, GetConditions());
        ColumnsSetting.SetPagingModel(pgTmp, gvList);
    }

    protected void gvList_RowDataBound(object sender,GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The number is JavaScript-string-encoded and then URI-escaped, so quotes or reserved
            // characters stay inside the string literal of the javascript: href.
            string strModifyFn = " ModifyModel('" + Uri.EscapeDataString(HttpUtility.JavaScriptStringEncode(SIString.TryStr((e.Row.DataItem as DataRowView)["giftcert_no"]).Trim())) + "');";
            // GetColIndex gives a negative value when the number column is not shown; the link
            // styling is then skipped.
            int iColIndex = gvList.GetColIndex("giftcert_no");
            if (iColIndex >= 0)
            {
                ((System.Web.UI.WebControls.HyperLink)e.Row.Cells[iColIndex].Controls[0]).NavigateUrl = "javascript:" + strModifyFn;
                ((System.Web.UI.WebControls.HyperLink)e.Row.Cells[iColIndex].Controls[0]).Style.Add("text-decoration", "underline");
                ((System.Web.UI.WebControls.HyperLink)e.Row.Cells[iColIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((System.Web.UI.WebControls.HyperLink)e.Row.Cells[iColIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

            }

            //选中行的处理
            if (hidGiftNo.Text.Trim() != "")
            {
                // hidGiftNo holds the selected numbers joined by commas. Rows whose trimmed number
                // is in that list get their first-cell checkbox re-checked, so the selection
                // survives paging and re-binding.
                string[] delArry = hidGiftNo.Text.Trim().Split(',');

                if (delArry.Contains(SIString.TryStr((e.Row.DataItem as DataRowView)["giftcert_no"]).Trim()))
                {
                    (e.Row.Cells[0].Controls[0] as CheckBox).Checked = true;
                }
            }
        }
       
    }


    /// <summary>
    /// 取得查询条件
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        // Only non-blank filters are added, so an empty field puts no restriction on the query.
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            conditions.Add("oper_date_start", txtOperDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            conditions.Add("oper_date_end", txtOperDate.Text2.Trim());
        }
        if (!string.IsNullOrEmpty(rblStatus.SelectedValue))
        {
            conditions.Add("status", rblStatus.SelectedValue);
        }
        if (!string.IsNullOrEmpty(txtOperID.objNo.Text.Trim()))
        {
            conditions.Add("oper_id", txtOperID.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtGiftNo.Text.Trim()))
        {
            conditions.Add("giftcert_no",txtGiftNo.Text.Trim());
        }

        // The dictionary is passed by ref to GetDataGrantConditions, which can add entries to it
        // before it is returned.
        GetDataGrantConditions(ref conditions);
        return conditions;
    }

    #endregion

    #region 按钮事件

    /// <summary>
    /// 查询按钮的事件
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        DateTime beginDt = DateTime.Now;
        DateTime endDt = DateTime.Now;
        // Both ends of the range must parse and the start must not be after the end. Otherwise an
        // alert is shown and the grid is not rebound.
        if (!DateTime.TryParse(txtOperDate.Text, out beginDt))
        {
            BasePage.Alert("促销开始日期有误,请重新输入！", Page);
            return;
        }
        if (!DateTime.TryParse(txtOperDate.Text2, out endDt))
        {
            BasePage.Alert("促销结束日期有误,请重新输入！", Page);
            return;
        }
        if (beginDt > endDt)
        {
            BasePage.Alert("促销开始日期不能大于结束日期,请重新输入！", Page);
            return;
        }
        // A new query clears the selection, returns to the first page and drops any sort, so old
        // sort state does not carry over to the new result.
        hidGiftNo.Text = "";
        gvList.CurrentPageIndex = 0;
        gvList.Attributes["SortExpression"] = null;
        gvList.Attributes["SortDirection"] = null;
        gvList.DataTableBing();
    }

    /// <summary>
    /// 新增前数据的初始化
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Builds a blank model for the entry panel. Validity runs from today to one month ahead,
        // status is "1", branch and operator come from the login, and the type comes from
        // ddlTypeName or "0" when nothing is selected.
        t_rm_gift_certificate mGift = new t_rm_gift_certificate();
        mGift.giftcert_no = string.Empty;
        mGift.begin_date = DateTime.Now;
        mGift.end_date = DateTime.Now.AddMonths(1);
        mGift.gift_money = 0;
        mGift.gift_type = ddlTypeName.SelectedValue == null ? "0" : ddlTypeName.SelectedValue.Trim();
        mGift.status = "1";
        mGift.send_branch = BasePage.GVar.LoginBranchNo;
        mGift.oper_id = BasePage.GVar.OperId;
        mGift.oper_date = DateTime.Now;
        mGift.datatype = "";
        mGift.datalist ="";
        mGift.branchlist = "";
        // Fills the panel first, then unlocks the number box for a new entry, then opens pnlNew on
        // the client.
        RefreshBaseData(mGift);
        RefreshBaseStatus(true);
        BasePage.RegisterJs("openDiv('pnlNew');", this.Page);
    }


    /// <summary>
    /// 修改前要做的事
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // The action needs at least one selected certificate; the whole trimmed hidGiftNo text is
        // passed to SelectById.
        string strGift = hidGiftNo.Text.Trim();
        if (strGift == string.Empty)
        {
            BasePage.Alert("请选择一条记录!", Page);
            return;
        }

        // Only the first returned row is used; each column is copied onto the model through the
        // SIString conversions.
        DataTable objTable = _giftBll.SelectById(strGift);
        if (objTable.Rows.Count > 0)
        {
            t_rm_gift_certificate mGift = new t_rm_gift_certificate();
            mGift.giftcert_no = SIString.TryStr(objTable.Rows[0]["giftcert_no"]).Trim();
            mGift.status = SIString.TryStr(objTable.Rows[0]["status"]).Trim();
            mGift.gift_money = SIString.TryDec(objTable.Rows[0]["gift_money"]);
            mGift.begin_date = SIString.TryDateTime(objTable.Rows[0]["begin_date"]);
            mGift.end_date = SIString.TryDateTime(objTable.Rows[0]["end_date"]);
            mGift.send_branch = SIString.TryStr(objTable.Rows[0]["send_branch"]).Trim();
            mGift.oper_id = SIString.TryStr(objTable.Rows[0]["oper_id"]).Trim();
            mGift.oper_date = SIString.TryDateTime(objTable.Rows[0]["oper_date"]);
            mGift.gift_type = SIString.TryStr(objTable.Rows[0]["gift_type"]).Trim();
            mGift.branchlist = SIString.TryStr(objTable.Rows[0]["branchlist"]).Trim();
            mGift.datatype = SIString.TryStr(objTable.Rows[0]["datatype"]).Trim();
            mGift.datalist = SIString.TryStr(objTable.Rows[0]["datalist"]).Trim();
            RefreshBaseData(mGift);
            // false makes the number box read-only, so an edit cannot change the record's key.
            RefreshBaseStatus(false);
            // Removes the BigDiv overlay and opens the panel after 300 ms rather than at once.
            BasePage.RegisterJs("setTimeout(function(){$('#BigDiv').remove();openDiv('" + pnlNew.ClientID + "');},300);", this.Page);
            return;
        }

        // Reached only when SelectById returns no rows.
        BasePage.Alert("该记录不存在或已被删除!", Page);


    }

    [AjaxPro.AjaxMethodAttribute()]
    public string SaveData(string giftcert_no, string gift_money, string status, string begin_date, string end_date, string gift_type, string branchlist, string datatype, string datalist)
    {

        // Dates that do not convert fall back to now and now plus one month. Checks run in this
        // order, and the first failure returns its message: number, amount, area rule, existing
        // number, begin date.
        string giftNo = SIString.TryStr(giftcert_no).Trim();
        decimal giftAmt = SIString.TryDec(gift_money);
        DateTime beginDt = SIString.TryDateTime(begin_date, DateTime.Now);
        DateTime endDt = SIString.TryDateTime(end_date, DateTime.Now.AddMonths(1));
        string giftType = SIString.TryStr(gift_type, "0").Trim();
        branchlist = SIString.TryStr(branchlist, "").Trim();
        datatype = SIString.TryStr(datatype, "").Trim();
        datalist = SIString.TryStr(datalist, "").Trim();
        if (giftNo == string.Empty)
        {
            return "请输入券号!";
        }
        if (giftAmt <= 0)
        {
            return "礼券面值必须大于0!";
        }
        // Refuses an area operator who is logged in at "0000" when ExistBranchArear reports that
        // their area does not include "0000".
        if (BasePage.GVar.IsAreaOper && !this._objBranchBll.ExistBranchArear(BasePage.GVar.CBranchAearNo, "0000") && BasePage.GVar.LoginBranchNo.Trim().Equals("0000"))
        {
            return "当前区域不包含总部，请选择分店登录！";
        }
        // For a number that already exists, a non-empty GetExistsBranchNo result is returned to
        // the client as the message. An empty result lets the save go on to CheckAndInsert.
        if (_giftBll.Exists(giftNo))
        {
            string strbranchNo = this._giftBll.GetExistsBranchNo(giftNo);
            if (!string.IsNullOrEmpty(strbranchNo))
            {
                return strbranchNo;
            }

        }

        // Compares against midnight today, so a begin date of today passes and any earlier day
        // fails.
        if (beginDt < DateTime.Today)
        {
            return "礼券有效开始日期不能在今天之前!";
        }
        t_rm_gift_certificate mGift = new t_rm_gift_certificate();
        mGift.giftcert_no = giftNo;
        // Only an empty string becomes "1"; a null status is kept as null.
        mGift.status = status == string.Empty ? "1" : status;
        mGift.gift_money = giftAmt;
        mGift.begin_date = beginDt;
        mGift.end_date = endDt;
        mGift.send_branch = BasePage.GVar.LoginBranchNo;
        mGift.oper_id = BasePage.GVar.OperId;
        mGift.oper_date = DateTime.Now;
        mGift.gift_type = giftType;
        mGift.branchlist = branchlist;
        mGift.datatype = datatype;
        mGift.datalist = datalist;
        _giftBll.CheckAndInsert(mGift);
        return "保存成功！";
    }

    [AjaxPro.AjaxMethodAttribute()]
    public string SaveData1(string giftcert_no, string gift_money, string status, string begin_date, string end_date, string gift_type, string branchlist, string datatype, string datalist)
    {

        // Converts its inputs the same way as SaveData but does no validation. It updates the
        // record when the number exists and inserts it otherwise. In both cases send_branch,
        // oper_id and oper_date are taken from the current login and clock.
        string giftNo = SIString.TryStr(giftcert_no).Trim();
        decimal giftAmt = SIString.TryDec(gift_money);
        DateTime beginDt = SIString.TryDateTime(begin_date, DateTime.Now);
        DateTime endDt = SIString.TryDateTime(end_date, DateTime.Now.AddMonths(1));
        string giftType = SIString.TryStr(gift_type, "0").Trim();
        branchlist = SIString.TryStr(branchlist,"").Trim();
        datatype = SIString.TryStr(datatype, "").Trim();
        datalist = SIString.TryStr(datalist, "").Trim();

        t_rm_gift_certificate mGift = new t_rm_gift_certificate();
        mGift.giftcert_no = giftNo;
        mGift.status = status == string.Empty ? "1" : status;
        mGift.gift_money = giftAmt;
        mGift.begin_date = beginDt;
        mGift.end_date = endDt;
        mGift.send_branch = BasePage.GVar.LoginBranchNo;
        mGift.oper_id = BasePage.GVar.OperId;
        mGift.oper_date = DateTime.Now;
        mGift.gift_type = giftType;
        mGift.branchlist = branchlist;
        mGift.datatype = datatype;
        mGift.datalist = datalist;
        if (_giftBll.Exists(giftNo))
        {
            _giftBll.UpdateModel(mGift);
            return "修改成功！";
        }
        else
        {
            _giftBll.CheckAndInsert(mGift);
            return "保存成功！";
        }

    }


    protected void btnOK_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Checks a batch before anything is written and returns codes: "1" empty begin number, "2"
    /// zero step, "3" zero quantity, "4" generated length over 20, "5" a generated number already
    /// exists, "6" amount not above 0, "7" begin date before today. Only when every check passes
    /// does it hand the original strings to CreateData1.
    /// </summary>
    [AjaxPro.AjaxMethodAttribute()]
    public string CreateData(string giftStatus, string strgiftAmt, string strbeginDt, string strendDt,
        string strBeginNo, string strStep, string strQty, string strRandom, string strPre,
        string gift_type, string branchlist, string datatype, string datalist)
    {

        //字段验证
        decimal giftAmt = SIString.TryDec(strgiftAmt);
        DateTime beginDt = SIString.TryDateTime(strbeginDt, DateTime.Now);
        DateTime endDt = SIString.TryDateTime(strendDt, DateTime.Now.AddMonths(1));
        if (BasePage.GVar.IsAreaOper && !this._objBranchBll.ExistBranchArear(BasePage.GVar.CBranchAearNo, "0000") && BasePage.GVar.LoginBranchNo.Trim().Equals("0000"))
        {
            return "当前区域不包含总部，请选择分店登录！";
        }
        if (giftAmt <= 0)
        {
            return "6";
        }
        if (beginDt < DateTime.Today)
        {
            return "7";
        }

        int BeginNo = SIString.TryInt(strBeginNo);
        int step = SIString.TryInt(strStep);
        int qty = SIString.TryInt(strQty);
        int random = SIString.TryInt(strRandom);
        string prefix = SIString.TryStr(strPre).Trim();

        // The typed width of the begin number, leading zeros included, becomes the minimum width
        // each generated number is zero-padded to.
        int giftNoLenth = strBeginNo.Length;//金额早其实券号的长度
        //字段的有效性验证
        if (strBeginNo == string.Empty)
        {
            return "1";
        }

        if (step == 0)
        {
            return "2";
        }
        if (qty == 0)
        {
            return "3";
        }
        //还要验证起始券号和数量计算出的结束券号和前缀、随机数的长度之和要小于20位
        int iTo = BeginNo + step * (qty - 1);

        int giftNoLen = 0;

        // The numeric part is as wide as the larger of the last number's digits and the typed
        // width. In the example, 100 has 3 digits against 4 typed, so it is 4; with prefix "AB"
        // and 2 random digits the total is 8, within the limit of 20.
        if (iTo.ToString().Length >= giftNoLenth)
        {
            giftNoLen = iTo.ToString().Length;
        }
        else
        {
            giftNoLen = strBeginNo.Trim().Length;
        }
        giftNoLen = giftNoLen + prefix.Length + random;

        if (giftNoLen > 20)
        {
            return "4";
        }

        List<t_rm_gift_certificate> giftDt = new List<t_rm_gift_certificate>();
        string giftNo = string.Empty;
        string RandData = string.Empty;
        int calNo = 0;
        // Builds every number the same way CreateData1 does, but only to check each against
        // existing records; no model is created in this loop.
        for (int i = 0; i < qty; i++)
        {
            if (random > 0)
            {
                // Each random digit comes from NextSecureInt(10). The Substring and PadLeft
                // branches that follow keep the suffix at exactly random characters.
                RandData = string.Concat(Enumerable.Range(0, random).Select(d => NextSecureInt(10).ToString()).ToArray());
                if (RandData.Length >= random)
                {
                    RandData = RandData.Substring(0, random);
                }
                else
                {
                    RandData = RandData.PadLeft(random, '0');
                }
            }
            //序列
            calNo = BeginNo + i * step;
            if (calNo.ToString().Length >= giftNoLenth)
            {
                giftNo = prefix + calNo.ToString() + RandData;
            }
            else
            {
                giftNo = prefix + calNo.ToString().PadLeft(giftNoLenth, '0') + RandData;
            }
            // The first clash stops the whole batch with "5". The random digits drawn here are not
            // passed on; CreateData1 draws its own and checks again.
            if (_giftBll.CheckGiftNo(giftNo))
            {
                return "5";
            }
        }
        string sResult=CreateData1(giftStatus, strgiftAmt, strbeginDt, strendDt, strBeginNo, strStep, strQty, strRandom, strPre, gift_type, branchlist, datatype, datalist);
        return sResult;

    }

    /// <summary>
    /// Runs the same conversions and checks as CreateData, then builds one model per number.
    /// BatchUpdate is called only after every number has passed CheckGiftNo, so a "5" part-way
    /// through writes nothing.
    /// </summary>
    public string CreateData1(string giftStatus, string strgiftAmt, string strbeginDt, string strendDt,
        string strBeginNo, string strStep, string strQty, string strRandom, string strPre,
        string gift_type, string branchlist, string datatype, string datalist)
    {

        decimal giftAmt = SIString.TryDec(strgiftAmt);
        DateTime beginDt = SIString.TryDateTime(strbeginDt, DateTime.Now);
        DateTime endDt = SIString.TryDateTime(strendDt, DateTime.Now.AddMonths(1));
        if (BasePage.GVar.IsAreaOper && !this._objBranchBll.ExistBranchArear(BasePage.GVar.CBranchAearNo, "0000") && BasePage.GVar.LoginBranchNo.Trim().Equals("0000"))
        {
            return "当前区域不包含总部，请选择分店登录！";
        }
        if (giftAmt <= 0)
        {
            return "6";
        }
        if (beginDt < DateTime.Today)
        {
            return "7";
        }

        int BeginNo = SIString.TryInt(strBeginNo);
        int step = SIString.TryInt(strStep);
        int qty = SIString.TryInt(strQty);
        int random = SIString.TryInt(strRandom);
        string prefix = SIString.TryStr(strPre).Trim();

        if (string.IsNullOrEmpty(strBeginNo))
        {
            return "1";
        }
        // Here the empty check comes first, so the width is read from a non-empty begin number.
        int giftNoLenth = strBeginNo.Length;//金额早其实券号的长度

        if (step == 0)
        {
            return "2";
        }
        if (qty == 0)
        {
            return "3";
        }

        int iTo = BeginNo + step * (qty - 1);

        int giftNoLen = 0;

        if (iTo.ToString().Length >= giftNoLenth)
        {
            giftNoLen = iTo.ToString().Length;
        }
        else
        {
            giftNoLen = strBeginNo.Trim().Length;
        }
        giftNoLen = giftNoLen + prefix.Length + random;

        if (giftNoLen > 20)
        {
            return "4";
        }
        List<t_rm_gift_certificate> giftDt = new List<t_rm_gift_certificate>();
        string giftNo = string.Empty;
        string RandData = string.Empty;
        int calNo = 0;
        for (int i = 0; i < qty; i++)
        {
            if (random > 0)
            {
                RandData = string.Concat(Enumerable.Range(0, random).Select(d => NextSecureInt(10).ToString()).ToArray());
                if (RandData.Length >= random)
                {
                    RandData = RandData.Substring(0, random);
                }
                else
                {
                    RandData = RandData.PadLeft(random, '0');
                }
            }
            //序列
            calNo = BeginNo + i * step;
            if (calNo.ToString().Length >= giftNoLenth)
            {
                giftNo = prefix + calNo.ToString() + RandData;
            }
            else
            {
                giftNo = prefix + calNo.ToString().PadLeft(giftNoLenth, '0') + RandData;
            }
            if (_giftBll.CheckGiftNo(giftNo))
            {
                return "5";
            }
          
            // Every model in the batch shares the same amount, dates, status, restrictions, branch
            // and operator; only giftcert_no differs.
            t_rm_gift_certificate gift = new t_rm_gift_certificate();
            gift.giftcert_no = giftNo;
            gift.status = giftStatus == string.Empty ? "1" : giftStatus;
            gift.gift_money = giftAmt;
            gift.begin_date = beginDt;
            gift.end_date = endDt;
            gift.send_branch = BasePage.GVar.LoginBranchNo;
            gift.oper_id = BasePage.GVar.OperId;
            gift.oper_date = DateTime.Now;
            // An empty type becomes "1" in batch generation; an empty status also becomes "1".
            gift.gift_type = gift_type == string.Empty ? "1" : gift_type;
            gift.branchlist = branchlist;
            gift.datatype = datatype;
            gift.datalist = datalist;
            giftDt.Add(gift);
        }

        _giftBll.BatchUpdate(giftDt);
        return "生成成功！";
    }

    protected void btnCreate_Click(object sender, EventArgs e)
    {

    }



    /// <summary>
    /// 删除按钮的事件
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Deletion needs at least one selected certificate in hidGiftNo.
        if (hidGiftNo.Text.Trim() == "")
        {
            BasePage.Alert("删除失败，请先选择礼券！", Page);
            return;
        }
        string delKey = "";
        foreach (string s in hidGiftNo.Text.Trim().Split(','))
        {
            // Turns the comma list into quoted literals, doubling any single quote. For example,
            // A1,B'2 becomes 'A1','B''2'.
            delKey += (delKey == "" ? "" : ",") + "'" + s.Replace("'", "''") + "'";
        }
        // If any selected certificate has been used, nothing is deleted and the operator must
        // choose again.
        bool isExsistUsedGiftNo = _giftBll.IsExsistUsedGiftNo(delKey);
        if (isExsistUsedGiftNo)
        {
            BasePage.Alert("所选礼券中存在已经使用的礼券，已使用的礼券不可删除，请重新选择！", Page);
            return;
        }
        // A row count of 0 means none of the selected certificates was found, so the failure alert
        // is shown instead.
        int iRows = _giftBll.Delete(delKey);
        if (iRows > 0)
        {
            BasePage.Alert("删除成功！", Page);
        }
        else
        {
            BasePage.Alert("删除失败，礼券可能已被删除！", Page);
        }
        // The selection is cleared and the grid rebound whether or not rows were removed.
        hidGiftNo.Text = "";

        gvList.DataTableBing();
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string strMenuId = Request.QueryString["menuId"].ToString();
        int iFlag = 1;
        // Flag 1 matches the settings index used by ColumnsSetting in Page_Load and gvList_Bind;
        // btnQuery's client id is passed along with the grid.
        BasePage.OpenColumnsSettingWindow(strMenuId, iFlag, BasePage.GVar.OperId, gvList, Page, btnQuery.ClientID, null);
    }


    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing needs at least one row in the current list.
        if (gvList.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", Page);
            return;
        }

        // In demo or IsNoneDog mode, printing is allowed only when the print_demo_use system value
        // is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            //如果是演示版或没有加密狗，有时也需要打印功能
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport commRpt = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        string strRptName = "BasicCode";

        //增加报表的打印参数
        Microsoft.Reporting.WebForms.ReportParameter paramOper = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter paramTitle = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        Microsoft.Reporting.WebForms.ReportParameter param = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");

        Microsoft.Reporting.WebForms.ReportParameter[] rptParam = { paramOper, paramTitle, param };

        PagingBase pageTemp = new PagingBase();
        // GeAllData makes GetList return every row that matches the current filters, not just the
        // shown page.
        pageTemp.GeAllData = true;//全部信息


        commRpt.menuId = menuId;
        commRpt.listDf = gvList.Columns;
        commRpt.rptParam = rptParam;
        commRpt.dtdata = this._giftBll.GetList(pageTemp, GetConditions()).ResultDt;

        // The report settings and data are handed to the report page through this session key, so
        // it must be set before the window below opens.
        Session["pintQryData"] = commRpt;

        //将信息加入报表中
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + strRptName + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuId)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);


    }
    
    #endregion

    #region Public
    /// <summary>
    /// Copies a certificate model into the entry panel. An empty status shows as "1", an empty type
    /// as "0", and the amount is shown with two decimals.
    /// </summary>
    public void RefreshBaseData(t_rm_gift_certificate model)
    {
        txtGiftNoInput.Text = SIString.TryStr(model.giftcert_no).Trim();
        ddlStatusInput.SelectedValue = SIString.TryStr(model.status).Trim() == string.Empty ? 
                                                                                            "1" : 
                                                                               SIString.TryStr(model.status).Trim();
        ddlTypeName.SelectedValue = SIString.TryStr(model.gift_type).Trim() == string.Empty ?
                                                                                            "0" :
                                                                                SIString.TryStr(model.gift_type).Trim();

        txtAmtInput.Text = SIString.TryDec(model.gift_money).ToString("0.00");

        // Begin date falls back to today when it has no value; end date and operation date are
        // left blank instead.
        txtVaildDateInput.Text = SIString.TryDateTime(model.begin_date).HasValue ? PubClass.FormatDate(model.begin_date) : PubClass.FormatDate(DateTime.Now);
        txtVaildDateInput.Text2 = SIString.TryDateTime(model.end_date).HasValue ? SIString.TryDateTime(model.end_date, DateTime.Now).ToString("yyyy-MM-dd") : string.Empty;

        txtBranchInput.Text = PubClass.GetBaseName(model.send_branch, BaseType.branch).Trim();

        txtOperIDInput.Text =PubClass.GetBaseName( model.oper_id,BaseType.employee).Trim();

        txtOperDateInput.Text = SIString.TryDateTime(model.oper_date).HasValue ? SIString.TryDateTime(model.oper_date, DateTime.Now).ToString("yyyy-MM-dd") : string.Empty;

        //加载限制门店
        txtBranchList.Text = model.branchlist.Trim();
        string strNameList = "";
        if (model.branchlist.Trim() != "")
        {
            string[] branch = model.branchlist.Split('|');
            for (int i = 0; i < branch.Length; i++)
            {
                if (strNameList != "")
                {
                    strNameList += "|"+PubClass.GetBaseName(branch[i], BaseType.branch).Trim();
                }
                else
                {
                    strNameList +=PubClass.GetBaseName(branch[i], BaseType.branch).Trim();
                }
            }
            txtBranchNameList.Text = strNameList;
        }
        else
        {
            txtBranchNameList.Text = "ALL";
        }


        //加载数据类型
        ddlGrantType.SelectedValue = model.datatype.Trim();
        if (ddlGrantType.SelectedValue != "")
        {
            txtDataList.Text =model.datalist.Trim();
            strNameList = "";
            if (model.datalist.Trim() != "")
            {
                string[] datalist = model.datalist.Split('|');
                for (int i = 0; i < datalist.Length; i++)
                {
                    if (strNameList != "")
                    {
                        strNameList += "|" + PubClass.GetBaseName(datalist[i], ddlGrantType.SelectedValue=="0"?BaseType.prc:BaseType.vip).Trim();
                    }
                    else
                    {
                        strNameList += PubClass.GetBaseName(datalist[i], ddlGrantType.SelectedValue == "0" ? BaseType.prc : BaseType.vip).Trim();
                    }
                }
                txtDataNameList.Text = strNameList;
            }
            else
            {
                txtDataNameList.Text = "";
            }

        }
        

    }

    /// <summary>
    /// 新增、修改状态的处理
    /// </summary>
    public void RefreshBaseStatus(bool isNew)
    {
        // A new entry may type its number; an existing one keeps the number read-only, since it is
        // the key used by SaveData1's update.
        if (isNew)
        {
            txtGiftNoInput.ReadOnly = false;
        }
        else
        {
            txtGiftNoInput.ReadOnly = true;
        }
    }
    #endregion

    /// <summary>
    /// Returns an object literal in single quotes for client script, or an empty string when the
    /// number is empty or no row is found. Branch names show "ALL" when there is no branch
    /// restriction, and data names are empty when there is no data list.
    /// </summary>
    [AjaxPro.AjaxMethodAttribute()]
    public string GetGiftInfo(string giftNo)
    {
        string result = string.Empty;
        if (giftNo == string.Empty)
        {
            return result;
        }
        DataTable objTable = _giftBll.SelectById(giftNo);
        if (objTable.Rows.Count > 0)
        {
            //限制门店
            string strbranchName = "";
            string strbranchNo = SIString.TryStr(objTable.Rows[0]["branchlist"]).Trim();
            if (strbranchNo != "")
            {
                string[] branch = strbranchNo.Split('|');
                for (int i = 0; i < branch.Length; i++)
                {
                    if (strbranchName != "")
                    {
                        strbranchName += "|" + PubClass.GetBaseName(branch[i], BaseType.branch).Trim();
                    }
                    else
                    {
                        strbranchName += PubClass.GetBaseName(branch[i], BaseType.branch).Trim();
                    }
                }
            }
            else
            {
                strbranchName = "ALL";
            }

            //限制数据
            string strdataName="";
            string strdataNo = SIString.TryStr(objTable.Rows[0]["datalist"]).Trim();
            string strdatatype=SIString.TryStr(objTable.Rows[0]["datatype"]).Trim();
            // Data items are looked up as BaseType.prc when datatype is "0" and as BaseType.vip
            // otherwise, matching RefreshBaseData.
            if (strdataNo != "")
            {
                string[] Data = strdataNo.Split('|');
                for (int i = 0; i < Data.Length; i++)
                {
                    if (strdataName != "")
                    {
                        strdataName += "|" + PubClass.GetBaseName(Data[i], strdatatype=="0"?BaseType.prc:BaseType.vip).Trim();
                    }
                    else
                    {
                        strdataName += PubClass.GetBaseName(Data[i], strdatatype == "0" ? BaseType.prc : BaseType.vip).Trim();
                    }
                }
            }
            // Text fields pass through JavaScriptStringEncode so they cannot end the single-quoted
            // value. Money and dates are formatted values and are not encoded; a date that does
            // not convert falls back to today.
            result = "giftcert_no:'" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(objTable.Rows[0]["giftcert_no"]).Trim()) + "',";
         
           
            result = result + "status:'" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(objTable.Rows[0]["status"], "0").Trim()) + "',";
          
            result = result + "gift_money:'" + SIString.TryDec(objTable.Rows[0]["gift_money"]).ToString("0.00") + "',";
          
            result = result + "begin_date:'" + PubClass.FormatDate(SIString.TryDateTime(objTable.Rows[0]["begin_date"], DateTime.Today)) + "',";
           
            result = result + "end_date:'" + PubClass.FormatDate(SIString.TryDateTime(objTable.Rows[0]["end_date"], DateTime.Today)) + "',";
           
            result = result + "send_branch:'" + HttpUtility.JavaScriptStringEncode(PubClass.GetBaseName(SIString.TryStr(objTable.Rows[0]["send_branch"]), BaseType.branch)) + "',";
           
            result = result + "oper_id:'" + HttpUtility.JavaScriptStringEncode(PubClass.GetBaseName(SIString.TryStr(objTable.Rows[0]["oper_id"]), BaseType.employee)) + "',";
           
            result = result + "oper_date:'" + PubClass.FormatDate(SIString.TryDateTime(objTable.Rows[0]["oper_date"], DateTime.Today)) + "',";
           
            result = result + "gift_type:'" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(objTable.Rows[0]["gift_type"]).Trim()) + "',";
           
            result = result + "branchlist:'" + HttpUtility.JavaScriptStringEncode(strbranchNo) + "',";
          
            result = result + "branchNamelist:'" + HttpUtility.JavaScriptStringEncode(strbranchName) + "',";
           
            result = result + "datatype:'" + HttpUtility.JavaScriptStringEncode(strdatatype) + "',";
           
            result = result + "datalist:'" + HttpUtility.JavaScriptStringEncode(strdataNo) + "',";
           
            result = result + "dataNamelist:'" + HttpUtility.JavaScriptStringEncode(strdataName) + "'";
          

            // The braces are added only after every field has been appended, so a not-found lookup
            // returns no braces at all.
            result = "{" + result + "}";
        }
        return result;
    }

    /// <summary>
    /// 取得0到maxValue之间的安全随机数
    /// </summary>
    private static int NextSecureInt(int maxValue)
    {
        // Any maxValue of 1 or less returns 0 without drawing bytes.
        if (maxValue <= 1)
        {
            return 0;
        }
        // Fills four bytes from a new RandomNumberGenerator on each call, reads them as an
        // unsigned int and reduces it modulo maxValue, giving 0 to maxValue − 1. For example,
        // 4294967295 % 10 gives 5.
        byte[] buffer = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(buffer);
        }
        return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
    }
}
