/*
 * Issues a batch of gift certificates of one type, each bound to members picked from a paged
 * member grid. On first load the page reads the certificate type from the query string, fills the
 * read-only base fields and loads the member grade filter; the grid is filled by gvVipInfo_Bind
 * using the conditions from GetConditionsVip. Client script calls CreateData through AjaxPro.
 * CreateData validates the inputs, builds every certificate number and checks them against the
 * store in chunks, then passes the same raw parameters to CreateData1, which builds the numbers
 * again, applies quota checks and saves the whole list in one call. Validation failures return
 * short digit codes, and quota failures or success return message text.
 */
using System;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using AjaxPro;
using System.Drawing;
using System.Security.Cryptography;
using JalviNo.CalteNo.Domain;

public partial class ProCode_Prc_CustGiftCertificateBatch : BasePage
{
    /// <summary>
    /// Shared by InitInfo, both creation methods and gvVipInfo_Bind for reading base info, checking
    /// numbers and saving.
    /// </summary>
    RMGiftCertificateBll _giftBll = new RMGiftCertificateBll();
    RMVipTypeBll _vipTypeBll = new RMVipTypeBll();

    /// <summary>
    /// 会员是否按区域管理
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            // The value is stored only on the first load, so the getter falls back to "0" whenever
            // the ViewState entry is absent.
            if (this.ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }

            return this.ViewState["vip_manage_by_area"].ToString();
        }
    }

    /// <summary>
    /// 初始化加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The placeholder is matched literally, and the same text is held in sDefault in
        // GetConditionsVip, so the two strings must stay identical or the placeholder would be
        // searched for.
        if (this.txtVipSearch.Text == "关键字可输入会员ID、姓名、手机进行查询")
        {
            this.txtVipSearch.ForeColor = Color.Silver;
        }
        else
        {
            this.txtVipSearch.ForeColor = Color.Black;
        }
        //基本信息类为固定值，不需要修改
        ddlStatusAll.Enabled = false;

        // Registered on every request so that the client proxy for the AjaxMethod CreateData is
        // always emitted.
        Utility.RegisterTypeForAjax(typeof(ProCode_Prc_CustGiftCertificateBatch), Page);
        if (!IsPostBack)
        {

            this.ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");

            // The page requires a giftType query parameter because Trim is called on it directly.
            string sGiftType = Request["giftType"].Trim();
            // Keeps the type on the page so that client script can send it back to CreateData.
            hidGiftType.Text = sGiftType;

            InitInfo(sGiftType);

            //初始化会员列表
            gvVipInfo.ResetEmptyData();

            //绑定会员等级列表
            ddlVipGrade.Items.Add(new ListItem("ALL", "-1"));
            // The "ALL" item uses the value -1, which GetConditionsVip treats as no grade filter.
            DataTable dtVipType = _vipTypeBll.Select();
            if (dtVipType != null && dtVipType.Rows != null && dtVipType.Rows.Count > 0)
            {
                for (int i = 0; i < dtVipType.Rows.Count; i++)
                {
                    ddlVipGrade.Items.Add(new ListItem(dtVipType.Rows[i]["type_name"].ToString(), dtVipType.Rows[i]["type_id"].ToString()));
                }
            }
        }

        // Runs on postbacks as well as on first load.
        RegisterJs2("COB", "TypeChangEven()", this.Page);
    }

    /// <summary>
    /// 加载基础信息
    /// </summary>
    public void InitInfo(string giftType)
    {
        // If the type is unknown, the user gets an alert and the base fields stay empty.
        t_rm_giftcert_baseinfo _model = _giftBll.GetGiftCertModel(giftType);
        if (_model == null)
        {
            Alert("礼券类型[" + giftType + "]不存在，请重新选择！", Page);
            return;
        }

        ddlCertTypeAll.SelectedValue = _model.cert_type;
        txtCertCodeAll.Text = _model.cert_code;
        txtDescribleAll.Text = _model.memo.ToString();

        txtCertValAll.Text = (PubClass.FormatAmount(_model.cert_amt.ToString())).ToString();

        //判断有效期方式1调整为有效开始和结束日期  

        if (_model.validity_type.ToString().Trim() == "1")
        {
            // Validity type "1" copies the fixed begin and end dates from the type.
            txtValidDateAll.Text = PubClass.FormatDateTime(_model.begin_date);
            txtValidDateAll.Text2 = PubClass.FormatDateTime(_model.end_date);
        }
        else
        {
            int startDay = Convert.ToInt32(_model.start_day);
            int validDay = Convert.ToInt32(_model.validity_day);

            // Otherwise the period is relative to today. It starts startDay days ahead, and it
            // ends one second before midnight of day startDay+validDay. For example, startDay 0
            // and validDay 30 give thirty whole days beginning today.
            txtValidDateAll.Text = PubClass.FormatDateTime(DateTime.Now.Date.AddDays(startDay));
            txtValidDateAll.Text2 = PubClass.FormatDateTime(DateTime.Now.Date.AddDays(startDay + validDay).AddSeconds(-1));
        }

        // The issuing branch, operator and date come from the current login, not from the
        // certificate type.
        txtBranchAll.Text = GVar.LoginBranchName;
        txtOperIdAll.Text = GVar.OperName;
        txtOperDateAll.Text = PubClass.FormatDate(DateTime.Now);
    }

    /// <summary>
    /// 构造查询条件
    /// </summary>
    /// <returns></returns>
    private Dictionary<string, string> GetConditionsVip()
    {
        // The keys built here are read by GetCustInfoPage when the member page is loaded.
        Dictionary<string, string> dic = new Dictionary<string, string>();

        string sDefault = "关键字可输入会员ID、姓名、手机进行查询";

        //赋值

        if (this.txtVipSearch.Text != sDefault)
            dic.Add("searchVal", this.txtVipSearch.Text.Trim());

        if (!string.IsNullOrWhiteSpace(ddlVipGrade.SelectedValue) && ddlVipGrade.SelectedValue != "-1")
            dic.Add("vipTypeId", ddlVipGrade.SelectedValue.Trim());

        // The data-grant entries are added by reference before the operator keys. Dictionary.Add
        // throws on a duplicate key, so these entries must not use oper_id, sale_flag or sale_id.
        GetDataGrantConditions(ref dic);

        // 添加应用员工所拥有的导购员和操作员权限
        dic.Add("oper_id", GVar.OperId);
        dic.Add("sale_flag", GVar.Sale_flag.ToString());
        dic.Add("sale_id", GVar.Sale_id);

        return dic;
    }

    /// <summary>
    /// 生成指定范围内的随机数
    /// </summary>
    /// <param name="maxValue"></param>
    /// <returns></returns>
    private static int GetRandomNumber(int maxValue)
    {
        // When maxValue is 0 or 1, the only possible result is 0, so no bytes are drawn.
        if (maxValue <= 1)
        {
            return 0;
        }

        byte[] bytes = new byte[4];
        // A new provider is created and disposed for each digit.
        using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
        {
            rng.GetBytes(bytes);
        }

        // Four random bytes form an unsigned 32-bit value, and the remainder keeps it in
        // 0..maxValue-1. With maxValue 10 this gives one decimal digit.
        return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxValue);
    }

    /// <summary>
    /// Ajax
    /// </summary>
    /// <returns></returns>
    [AjaxMethod()]
    public string CreateData(string certCode, string certAmt, string certDescirbe, string strPre, string strBeginNo, string selCardIDs, string strStep,
        string strQty, string strRandom, string strbeginDt, string strendDt, string giftStatus, string giftType, string perVipNums)
    {
        decimal dCertAmt = SIString.TryDec(certAmt);

        DateTime dtBeginDt = SIString.TryDateTime(strbeginDt, DateTime.Now);
        DateTime dtEndDt = SIString.TryDateTime(strendDt, DateTime.Now.AddMonths(1));

        // Code 10 means that no member was selected.
        if (selCardIDs == "" || string.IsNullOrEmpty(selCardIDs))
        {
            return "10";
        }

        // Code 6 means that the certificate value is zero or negative.
        if (dCertAmt <= 0)
        {
            //　礼券价值不能为空
            return "6";
        }

        int iBeginNo = SIString.TryInt(strBeginNo);
        int iStep = SIString.TryInt(strStep);
        int iQty = SIString.TryInt(strQty);
        int iRandom = SIString.TryInt(strRandom);

        strPre = SIString.TryStr(strPre).Trim();

        // The pad width is the length of the begin number as typed, so leading zeros count. For
        // example, "0001" gives width 4.
        int iSerialLength = strBeginNo.Length;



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

        // 计算当前批次的序热的长度
        int j = iBeginNo + iStep * (iQty - 1);
        // j is the last serial in the batch. The number length is the wider of j and the typed
        // begin number, plus the prefix and the random digits. For example, begin "0001", step 1,
        // qty 50 and prefix "GC" with 3 random digits give 4+2+3 = 9.
        int iTempLength = 0;
        if (j.ToString().Length >= iSerialLength)
        {
            iTempLength = j.ToString().Length;
        }
        else
        {
            iTempLength = strBeginNo.Trim().Length;
        }

        iTempLength = iTempLength + strPre.Length + iRandom;

        // Code 4 means that a certificate number would exceed 20 characters.
        if (iTempLength > 20)
        {
            return "4"; // 不能超过礼券长度20,票号长度不够
        }

        //批发的号码总数
        if (selCardIDs != "")
        {
            // Split counts one entry for each comma-separated ID.
            int iCustNums = (selCardIDs.Split(',')).Length;

            // The quantity must equal the member count times the count per member. For example, 3
            // members with 2 each need a quantity of exactly 6, otherwise code 9 is returned.
            if (iQty > (iCustNums * SIString.TryInt(perVipNums)) || iQty < (iCustNums * SIString.TryInt(perVipNums)))
            {
                return "9"; // 批发的礼券数量，和选择的会员数不一至
            }
        }


        //开始批量验证礼券号是否已存在

        string strCond = string.Empty;

        string strCerNo = string.Empty;
        //循环收集号码
        string strCardRandom = string.Empty;

        int h = 0;
        int iCheckNums = 0;


        for (int i = 0; i < iQty; i++)
        {
            //判断随机位数生成是什么样的

            if (iRandom > 0)
            {
                // Each random digit is drawn separately with GetRandomNumber(10).
                strCardRandom = string.Concat(Enumerable.Range(0, iRandom).Select(d => GetRandomNumber(10).ToString()).ToArray());
                //判断是否达到要求，如果随机生成的随机因子小
                if (strCardRandom.Length >= iRandom)
                {
                    strCardRandom = strCardRandom.Substring(0, iRandom);
                }
                else
                {//不足就补0
                    strCardRandom = strCardRandom.PadLeft(iRandom, '0');
                }
            }

            // Serials advance by the step. For example, with prefix "GC", begin "0001" and step 5,
            // i=2 gives h=11 and the number "GC0011" followed by the random digits. The values are
            // single-quoted with inner quotes doubled to form an IN-style list.
            h = iBeginNo + i * iStep;

            //判断是否应该补0,
            if (h.ToString().Length >= iSerialLength)
            {
                //不需要补0
                strCerNo = strPre + h.ToString() + strCardRandom;
            }
            else
            {
                //需要补0
                strCerNo = strPre + h.ToString().PadLeft(iSerialLength, '0') + strCardRandom;
            }

            //收集条件，准备批量验证
            strCond = strCond + (strCond == "" ? "" : ",") + "'" + strCerNo.Replace("'", "''") + "'";

            iCheckNums++;

            //每2000个号码验证一次是否已存在
            if (iCheckNums >= 2000 || i == iQty - 1)
            {
                // The numbers are checked every 2000 and once more at the end, so the list never
                // grows past 2000 entries. If any number exists, the method returns 5 when no
                // members are selected and 8 otherwise.
                if (_giftBll.BatchCheckGiftNo(strCond))
                {
                    if (selCardIDs == "")
                    {
                        return "5";
                    }
                    return "8";
                }

                // Both the counter and the list are reset after each check so that the next chunk
                // starts empty.
                iCheckNums = 0;
                strCond = "";
            }
        }

        // The raw strings are passed on unchanged, and CreateData1 parses them again. Because the
        // random digits are drawn again there, the saved numbers are not the ones checked above,
        // so CreateData1 repeats the existence check.
        return CreateData1(certCode, certAmt, certDescirbe, strPre, strBeginNo, selCardIDs, strStep, strQty, strRandom, strbeginDt, strendDt, giftStatus, giftType, perVipNums);
    }


    /// <summary>
    /// Ajax
    /// </summary>
    /// <returns></returns>
    public string CreateData1(string certCode, string certAmt, string certDescirbe, string strPre, string strBeginNo, string selCardIDs, string strStep,
        string strQty, string strRandom, string strbeginDt, string strendDt,
        string giftStatus, string giftType, string perVipNums)
    {
        decimal dCertAmt = SIString.TryDec(certAmt);

        DateTime dtBeginDt = SIString.TryDateTime(strbeginDt, DateTime.Now);
        DateTime dtEndDt = SIString.TryDateTime(strendDt, DateTime.Now.AddMonths(1));

        int iBeginNo = SIString.TryInt(strBeginNo);
        int iStep = SIString.TryInt(strStep);
        int iQty = SIString.TryInt(strQty);
        int iRandom = SIString.TryInt(strRandom);

        strPre = SIString.TryStr(strPre).Trim();

        int iSerialLength = strBeginNo.Length;

        // The member IDs keep the order in which they were selected, and certificates are handed
        // out in that order.
        string[] strSlecCustArr = selCardIDs.Split(new char[] { ',' });

        string newCondStr = "";
        int h = 0;


        //开始批量生成礼券
        List<t_rm_gift_certificate> listGift = new List<t_rm_gift_certificate>();

        string strCond = string.Empty;
        //整理出sql

        string strCerNo = string.Empty;
        //循环收集号码
        string strCardRandom = string.Empty;

        // hNums counts the certificates given so far to the current member, and greCustIndex
        // points at that member in strSlecCustArr.
        int hNums = 0;
        int greCustIndex = 0;

        //生成的票号
        string sCerNo = "";
        // The numbers are not stored yet, so only this set catches a number that repeats within
        // the batch, for example the same random digits on an equal serial.
        HashSet<string> generatedNos = new HashSet<string>();
        string chkPart = "";
        int chkCount = 0;
        for (int i = 0; i < iQty; i++)
        {

            //判断随机位数生成是什么样的
            if (iRandom > 0)
            {
                strCardRandom = string.Concat(Enumerable.Range(0, iRandom).Select(d => GetRandomNumber(10).ToString()).ToArray());
                //判断是否达到要求，如果随机生成的随机因子小
                if (strCardRandom.Length >= iRandom)
                {
                    strCardRandom = strCardRandom.Substring(0, iRandom);
                }
                else
                {
                    //不足就补0
                    strCardRandom = strCardRandom.PadLeft(iRandom, '0');
                }
            }

            h = iBeginNo + i * iStep;

            //流水号长度不足时自动补0
            if (h.ToString().Length >= iSerialLength)
            {
                //不需要补0
                strCerNo = strPre + h.ToString() + strCardRandom;
            }
            else
            {
                //需要补0
                strCerNo = strPre + h.ToString().PadLeft(iSerialLength, '0') + strCardRandom;
            }

            // Each member receives perVipNums consecutive certificates. For example, with 2 each
            // and members A and B, i=0 and 1 go to A, and i=2 and 3 go to B.
            sCerNo = strCerNo;

            //判断是否需要绑定会员卡
            string strCardId = "";

            if (selCardIDs != "")
            {
                //判断是否生成一次后需要跳会员

                strCardId = strSlecCustArr[greCustIndex].ToString();

                hNums++;

                // On the last iteration h is reused to hold the count given to the last member,
                // and that count is used in the per-member limit checks below.
                if (i == iQty - 1)
                {
                    h = hNums;
                }

                // A member is added to newCondStr once its share is complete, and a partly filled
                // last member is added at the final iteration.
                if (hNums >= SIString.TryInt(perVipNums))
                {
                    //会员完成并且跳到了下一个会员时需要查询所有的号是否都未出现过
                    hNums = 0;
                    greCustIndex++;
                    newCondStr = newCondStr + (newCondStr == "" ? "" : ",") + strCardId;
                }
                else
                {
                    if (i == iQty - 1)
                    {
                        newCondStr = newCondStr + (newCondStr == "" ? "" : ",") + strCardId;
                    }
                }
            }

            //构建实体，保存
            t_rm_gift_certificate gcModel = new t_rm_gift_certificate();
            gcModel.card_id = strCardId;
            gcModel.cert_code = certCode;
            gcModel.giftcert_no = sCerNo;
            // An empty status or gift type defaults to "1".
            gcModel.status = (giftStatus == string.Empty ? "1" : giftStatus);

            gcModel.gift_money = dCertAmt;
            gcModel.begin_date = dtBeginDt;
            gcModel.end_date = dtEndDt;
            gcModel.send_branch = GVar.LoginBranchNo;
            gcModel.oper_id = GVar.OperId;
            gcModel.oper_date = DateTime.Now;
            gcModel.gift_type = (giftType == string.Empty ? "1" : giftType);

            // strCond collects every number in the batch, not in chunks, for the pre-issue count
            // after the loop.
            listGift.Add(gcModel);

            //收集条件，准备批量验证
            strCond = strCond + (strCond == "" ? "" : ",") + "'" + gcModel.giftcert_no.ToString().Trim().Replace("'", "''") + "'";
            // A duplicate within the batch fails with the same codes as a number that already
            // exists.
            if (!generatedNos.Add(gcModel.giftcert_no))
            {
                return selCardIDs == "" ? "5" : "8";
            }
            chkPart += (chkPart == "" ? "" : ",") + "'" + gcModel.giftcert_no.Replace("'", "''") + "'";
            chkCount += 1;
            // The chunked store check works as in CreateData but uses its own list, so strCond
            // keeps the full set.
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

        //验证批次预发数
        int iCurNums = _giftBll.GetNoSendGiftNoNums(strCond, listGift.Count);
        // The batch is refused when the count returned for these numbers would take the
        // certificate code past its pre-issue limit.
        if (_giftBll.IsOutPreNums(certCode, iCurNums))
        {
            return "批量生成礼券数量与以往已发布的礼券数总和已超出设定的预发数量，无法批量生成新的礼券！";
        }

        //验证每天会员可领取数量
        if (selCardIDs.ToString().Trim() != "")
        {
            // Each member is checked against the daily and total limits for this code. The last
            // member is checked with h and the others with perVipNums.
            string[] strCheckCustArr = newCondStr.Split(new char[] { ',' });

            for (int k = 0; k < strCheckCustArr.Length; k++)
            {
                if (_giftBll.IsOutMemberDayGet(certCode, strCheckCustArr[k], "", k == (strCheckCustArr.Length - 1) ? h : SIString.TryInt(perVipNums)))
                {
                    return "当前会员[" + strCheckCustArr[k] + "]批量生成礼券数量与以往已发布的礼券数总和已超出预设每日会员限领礼券张数，请重新选择！";
                }

                if (_giftBll.IsOutMemberAllGet(certCode, strCheckCustArr[k], "", k == (strCheckCustArr.Length - 1) ? h : SIString.TryInt(perVipNums)))
                {
                    return "当前会员[" + strCheckCustArr[k] + "]批量生成礼券数量与以往已发布的礼券数总和已超出预设会员限领礼券总张数，请重新选择！";
                }
            }
        }

        //执行批量添加礼券
        _giftBll.BatchUpdate(listGift);
        return "生成成功！";
    }

    #region 查询

    /// <summary>
    /// 查询会员
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnVipSearch_Click(object sender, EventArgs e)
    {
        // The grid returns to the first page so that a new filter starts from page one.
        this.gvVipInfo.CurrentPageIndex = 0;
        this.gvVipInfo.DataTableBing();

        // Keeps the member tab open after the postback.
        RegisterJs("BtnTabClick('divVipInfo')", this.Page);
    }
    #endregion

    #region 绑定列表 gvVipInfo_Bind

    /// <summary>
    /// 绑定会员列表
    /// </summary>
    protected void gvVipInfo_Bind()
    {
        // 会员经理管理
        string vipManageByArea = this.VipManageByArea;

        // 是否区域操作员
        bool isAreaOper = GVar.IsAreaOper;

        // 操作员的管理区域
        string adminBranchAreaNo = GVar.CBranchAearNo;

        // Column settings are keyed by the menuId query parameter, which must be present, and by
        // the operator.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvVipInfo);

        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfo);

        // The query fills the paging model with the member page, scoped by branch, the VIP-only
        // flag, area management and trade type.
        _giftBll.GetCustInfoPage(pageModel, this.GetConditionsVip(), GVar.LoginBranchNo, GVar.IsVipOnly, vipManageByArea, isAreaOper, adminBranchAreaNo, GVar.TradeType);

        // The filled model is written back to the grid for display.
        ColumnsSetting.SetPagingModel(pageModel, gvVipInfo);

        RegisterJs("BtnTabClick('divVipInfo')", this.Page);
    }

    #endregion
}
