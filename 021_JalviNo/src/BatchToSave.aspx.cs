/*
 * Lets an operator find member cards and convert each chosen card's points into stored-value money
 * in one batch. Page_Load fills the card-type filter and stores the area setting in ViewState. The
 * query button resets the grid to its first page and rebinds it, and setDataList puts the full
 * list of matching card IDs into Session["BatchToSaveData"]. The convert button takes every card
 * in that session list except the IDs posted in hidNSelectedCards and checks each card. It prices
 * the points with the tiered rules in getAmtRecursion and saves through ScoreToSaveAmt. Failures
 * are gathered and shown in alerts of about twenty lines each.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Domain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ProCode_VIP_BatchToSave : BasePage
{
    /// <summary>
    /// Business-layer objects that each page instance creates for member records, card types,
    /// branches and the points-to-money settings.
    /// </summary>
    private RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    private RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    private RMVipSaveSetBll _objVipSaveSetBll = new RMVipSaveSetBll();

    /// <summary>
    /// Area-management setting that Page_Load stores in ViewState on the first request. It reads
    /// "0" until that happens, and it is passed to every card query and type lookup.
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            if (ViewState["vip_manage_by_area"] == null)
                return "0";
            else
                return ViewState["vip_manage_by_area"].ToString();
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // The client-side check stops the postback when the points box is empty; otherwise it
            // shows the 'divview' element while the batch runs.
            this.btnConvert.Attributes.Add("onclick", "if (document.getElementById('txtUseNum').value==''){alert('请正确输入使用的积分！');return false;} document.getElementById('divview').style.display = 'block';");
            lbTip.Text = string.Format("提示：会员积分兑换储值支持多档自动匹配兑换，具体规则请点击:{0}多档兑换{1}。",
                "<a style=\"cursor:pointer;color: blue;text-decoration: underline;\" onclick=\"javascript:var iWidth=340;var iHeight=320;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;window.showModalDialog('VipAcc2SavAmtRules.aspx?menuId=&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=兑换规则; center=yes; scroll=no; resizable=no; status=no');\">",
                "</a>");
            this.rdoLowScoreA.Checked = true;
            this.gvVipInfoList.DataTableBing();
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            // When the whole-multiple setting is on, "use whatever is left" is disabled and "skip
            // the card" is forced. That is because a card's leftover points would rarely make an
            // exact multiple of a rule.
            bool vip_to_savamt_accm = "1" == PubClass.GetSystemValue("vip_to_savamt_accm", "0");//积分转储值是否启用整数倍换取
            if (vip_to_savamt_accm == true)
            {
                this.rdoLowScoreA.Enabled = false;
                this.rdoLowScoreN.Checked = true;
                this.rdoLowScoreN.Enabled = false;
            }
            bool IsAreaOper = GVar.IsAreaOper;
            string areaID = GVar.CBranchAearNo;
            // The "ALL" entry is inserted at the top only when at least one card type came back.
            // GetQueryCond treats "ALL" as no type filter.
            DataTable dt_type_list = _objVipTypeBll.getVipTypeInfoByArea(GVar.LoginBranchNo, VipManageByArea, IsAreaOper, areaID);
            if (dt_type_list != null)
            {
                if (dt_type_list.Rows.Count > 0)
                {
                    DataRow dr = dt_type_list.NewRow();
                    dr["TYPE_NAME"] = "全部";
                    dr["TYPE_ID"] = "ALL";
                    dt_type_list.Rows.InsertAt(dr, 0);
                }
                this.ddlCardType.DataSource = dt_type_list;
                this.ddlCardType.DataTextField = "TYPE_NAME";
                this.ddlCardType.DataValueField = "TYPE_ID";
                this.ddlCardType.DataBind();
            }
        }
    }

    /// <summary>
    /// Refuses to query until points-to-money rules exist, because the convert step needs them to
    /// price points.
    /// </summary>
    protected void btnQ_Click(object sender, EventArgs e)
    {
        bool bHasSetting = _objVipSaveSetBll.HasVipAcc2SaveAmtSetting();
        if (!bHasSetting)
        {
            BasePage.RegisterJs2("SHOW", "alert('请先在[会员管理]->[储值业务]中设置积分转储值相关参数！')", this.Page);
            return;
        }
        // A value of "1" makes GetQueryCond return an always-false filter, so setting "0" lets the
        // real search filter apply.
        hidTxtLoad.Text = "0";
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();
        // Fills the session list that btnConvert_Click later converts. setDataList leaves it null
        // when nothing matches, which is the case the else branch below reports.
        setDataList();
        if (Session["BatchToSaveData"] != null)
        {
            if (((DataTable)Session["BatchToSaveData"]).Rows.Count == 0)
            {
                BasePage.RegisterJs2("SHOW", "alert('查无数据！')", this.Page);
                return;
            }
        }
        else
        {
            BasePage.RegisterJs2("SHOW", "alert('查无数据！')", this.Page);
        }

    }

    /// <summary>
    /// Runs the batch conversion. The input is read either as a point count or as a percentage of
    /// each card's available points, depending on conversionType.
    /// </summary>
    protected void btnConvert_Click(object sender, EventArgs e)
    {
        bool bHasSetting = _objVipSaveSetBll.HasVipAcc2SaveAmtSetting();
        if (!bHasSetting)
        {
            BasePage.RegisterJs2("SHOW", "alert('请先在[会员管理]->[储值业务]中设置积分转储值相关参数！')", this.Page);
            return;
        }
        //本次转换的积分数
        decimal score = 0;
        bool vip_to_savamt_accm = "1" == PubClass.GetSystemValue("vip_to_savamt_accm", "0");//积分转储值是否启用整数倍换取
        DataTable dt_Acc2AmtList = _objVipSaveSetBll.GetAcctoAmtList();
        if (conversionType.SelectedValue == "按积分")
        {
            if (!decimal.TryParse(txtUseNum.Text.Trim(), out score))
            {
                this.txtUseNum.Text = "";
                this.txtUseNum.Focus();
                BasePage.RegisterJs2("SHOW3", "alert('请正确输入使用的积分！')", this.Page);
                return;
            }
            if (score <= 0)
            {
                this.txtUseNum.Focus();
                BasePage.RegisterJs2("SHOW3", "alert('使用的积分不能小于或等于0！')", this.Page);
                return;
            }

            // In whole-multiple mode, the entered point count must split exactly into the rule
            // tiers. For example, with a single rule of 5 points for 1 yuan, 15 passes and 12
            // fails because 12 % 5 leaves 2, which sets isNum to false.
            if (vip_to_savamt_accm == true)
            {
                bool isNum = true;
                getAmtRecursion(0, score, dt_Acc2AmtList, ref isNum);
                if (!isNum)
                {
                    this.txtUseNum.Focus();
                    BasePage.RegisterJs2("SHOW3", "alert('已经开启了积分转储值必须按照指定积分的整数倍换取功能，本次使用积分值应该与储值业务中积分转储值中的积分构成倍数。比如：会员积分每 5 分可以换取储值金额 1 元。那么，本次使用积分应该是5的倍数如10,15,20等等。')", this.Page);
                    return;
                }
            }
        }
        else
        {
            if (!decimal.TryParse(txtUseNum.Text.Trim(), out score))
            {
                this.txtUseNum.Text = "";
                this.txtUseNum.Focus();
                BasePage.RegisterJs2("SHOW3", "alert('请正确输入百分比！')", this.Page);
                return;
            }
            if (score <= 0 || score > 100)
            {
                this.txtUseNum.Focus();
                BasePage.RegisterJs2("SHOW3", "alert('百分比不能大于100或小于0')", this.Page);
                return;
            }
            // Percentage mode is refused while whole-multiple mode is on, since a percentage of a
            // balance cannot be kept to exact multiples.
            if (vip_to_savamt_accm == true)
            {
                this.txtUseNum.Focus();
                BasePage.RegisterJs2("SHOW3", "alert('建议将储值业务内积分转储值必须按照指定积分的整数倍换取选为不启用')", this.Page);
                return;
            }
        }
        bool selectflag = false;
        #region 判断gvVipInfoList查询有无数据
        // Column 2 holds the card ID, so an empty grid or rows with blank IDs mean no query has
        // been run yet.
        foreach (GridViewRow gr in this.gvVipInfoList.Rows)
        {
            string curSave = gr.Cells[2].Text.Replace("&nbsp;", "").Trim();
            if (!string.IsNullOrEmpty(curSave))
            {
                selectflag = true;
                break;
            }
        }
        if (!selectflag)
        {
            BasePage.RegisterJs2("SHOW3", "alert('请先查询数据！')", this.Page);
            return;
        }
        #endregion
        #region 判断需要进行积分转储值的会员卡
        selectflag = false;
        List<string> lstRecycleVip = new List<string>();
        // The cards come from the session list of the whole query result, so they can span all
        // grid pages and not only the visible one.
        DataTable dtRecycle = (DataTable)Session["BatchToSaveData"];
        if (dtRecycle == null || dtRecycle.Rows.Count == 0)
        {
            BasePage.RegisterJs2("SHOW3", "alert('请先查询数据！')", this.Page);
            return;
        }
        string hidNSelectedCards = this.hidNSelectedCards.Text.Trim();
        // Card IDs posted in this '^'-separated field are excluded; every other card in the list
        // is converted. For example, "A1^B2" skips A1 and B2. A blank field splits into a single
        // empty entry, so it excludes nothing.
        string[] sNSelectedCards = hidNSelectedCards.Split('^');
        string cur_cardID = "";
        bool isChecked;
        foreach (DataRow dr in dtRecycle.Rows)
        {
            cur_cardID = dr["card_id"].ToString().Trim();
            if (sNSelectedCards != null && sNSelectedCards.Length > 0)
            {
                isChecked = false;
                for (int i = 0; i < sNSelectedCards.Length; i++)
                {
                    if (sNSelectedCards[i] == cur_cardID)
                    {
                        isChecked = true;
                        break;
                    }
                }
                if (isChecked)
                {
                    continue;
                }
            }
            selectflag = true;
            lstRecycleVip.Add(cur_cardID);
        }
        if (!selectflag)
        {
            BasePage.RegisterJs2("SHOW3", "alert('请选择需要进行积分转储值的会员卡！')", this.Page);
            return;
        }
        #endregion
        List<string> lstResultIDs = new List<string>();
        Dictionary<decimal, string> dic_rulesCache = new Dictionary<decimal, string>();
        string card_id = null;
        foreach (string cardID in lstRecycleVip)
        {
            // Reset on each card, so that a message left by an earlier card cannot carry into this
            // card's result.
            card_id = "";
            decimal use_acc = 0;
            t_rm_vip_info vipInfo = _objVipInfoBll.GetVipInfoByCardID(cardID);
            if (vipInfo == null)
            {
                card_id = "[" + cardID + "]：获取会员信息失败！";
                lstResultIDs.Add(card_id);
                continue;
            }
            #region 数据逻辑校验
            DataTable dt = _objVipTypeBll.GetVipTypeById(vipInfo.card_type);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Only card types whose saving_flag is "1" can receive stored value.
                if (dt.Rows[0]["saving_flag"].ToString().Trim() != "1")
                {
                    card_id = "[" + cardID + "]：此卡不是储值卡！";
                    lstResultIDs.Add(card_id);
                    continue;
                }
            }
            else
            {
                card_id = "[" + cardID + "]：此卡卡类别不存在！";
                lstResultIDs.Add(card_id);
                continue;
            }
            // Only cards whose status is "0" are converted.
            if (vipInfo.card_status != "0")
            {
                card_id = "[" + cardID + "]：会员卡状态不正常！";
                lstResultIDs.Add(card_id);
                continue;
            }
            // A null use limit counts as unlimited and passes; only a limit of zero or below stops
            // the card.
            if (vipInfo.use_num <= 0 && vipInfo.use_num != null)
            {
                card_id = "[" + cardID + "]：会员卡限用次数小于或等于零！";
                lstResultIDs.Add(card_id);
                continue;
            }
            decimal can_use_amt = 0;
            // Available points are acc_num minus dec_num. If the text fails to parse, the value
            // stays 0 and the card is reported by the non-positive check below.
            decimal.TryParse((vipInfo.acc_num - vipInfo.dec_num).ToString(), out can_use_amt);

            if (conversionType.SelectedValue == "按积分")
            {
                // When the card holds fewer points than requested, the "A" option spends all that
                // the card has. The other option skips the card with no entry in the failure list.
                if (can_use_amt < score)
                {
                    if (rdoLowScoreA.Checked)
                    {
                        use_acc = can_use_amt;
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    use_acc = score;
                }
            }
            else
            {
                // Takes a share of the available points and rounds it down. For example, 257
                // points at 30% gives 77.1, which floors to 77.
                use_acc = Math.Floor(can_use_amt * (score / Convert.ToDecimal(100.0)));

            }
            // This check is reached only by cards not already skipped. In skip mode, a card with
            // zero points is dropped silently above, because 0 is less than any accepted score.
            if (can_use_amt <= 0)
            {
                card_id = "[" + cardID + "]：此卡当前积分为[" + can_use_amt.ToString("#0.00") + "]，不能进行积分转储值操作！";
                lstResultIDs.Add(card_id);
                continue;
            }

            if ((vipInfo.sav_start_date > DateTime.Now) || (vipInfo.sav_end_date < DateTime.Now))
            {
                card_id = "[" + cardID + "]：会员卡已过期！";
                lstResultIDs.Add(card_id);
                continue;
            }
            //增加会员积分时间控制
            if ((vipInfo.vip_start_date > DateTime.Now) || (vipInfo.vip_end_date < DateTime.Now))
            {
                // Member-points validity window, checked separately from the stored-value window
                // above.
                card_id = "[" + cardID + "]：会员卡积分已过期！";
                lstResultIDs.Add(card_id);
                continue;
            }
            #endregion
            #region 积分积分转储值开始
            string savOrAccNoteNo = null;
            // An area operator whose area has no branch "0000" may not run this while logged in as
            // "0000". Returning here ends the loop after any earlier cards were already converted,
            // and no summary or grid refresh follows.
            if (GVar.IsAreaOper)
            {
                if (_objBranchBll.ExistBranchArear(GVar.CBranchAearNo, "0000") == false)
                {
                    if (GVar.LoginBranchNo.Trim().Equals("0000"))
                    {
                        BasePage.RegisterJs2("SHOW1", "alert('当前区域不包含总部，请选择分店登录！')", this.Page);
                        return;
                    }
                }
            }

            string hh_amt = null;
            // The money for use_acc is computed by parseAcc2Amt when dic_rulesCache has no entry
            // for that point count.
            if (!dic_rulesCache.ContainsKey(use_acc))
            {
                hh_amt = parseAcc2Amt(dt_Acc2AmtList, use_acc.ToString());
            }
            else
            {
                hh_amt = dic_rulesCache[use_acc];
            }
            decimal decMoney = decimal.Parse(PubClass.FormatAmount(hh_amt));
            // The balance is stored encrypted, so it is decrypted, increased by the converted
            // money and encrypted again.
            decimal residual_amt = _objVipInfoBll.Decrypt(vipInfo.residual_amt) + decMoney;
            vipInfo.residual_amt = _objVipInfoBll.Encrypt(residual_amt.ToString());
            vipInfo.save_amt = decMoney;
            // now_acc_num is the balance after this deduction, while dec_num becomes only this
            // call's deduction. For example, acc 500, dec 120 and use 100 give now_acc_num 280 and
            // dec_num 100.
            vipInfo.now_acc_num = vipInfo.acc_num - vipInfo.dec_num - use_acc;
            vipInfo.dec_num = use_acc;
            vipInfo.branch_no = GVar.LoginBranchNo;
            vipInfo.oper_id = GVar.OperId;
            vipInfo.vip_date = System.DateTime.Now;
            // A new sheet number with the "PT" prefix is taken for the login branch for each card
            // converted.
            savOrAccNoteNo = CommonBLL.GetSheetNo("PT", vipInfo.branch_no);

            vipInfo.memo = "积分转储值";
            bool vipChgOk = false;
            // On failure, ScoreToSaveAmt may return its own message through card_id. That message
            // is prefixed with the card ID; otherwise a generic failure text is used.
            vipChgOk = _objVipInfoBll.ScoreToSaveAmt(vipInfo, savOrAccNoteNo, GVar.OperGuid, ref card_id);
            if (!vipChgOk)
            {
                if (!string.IsNullOrEmpty(card_id))
                {
                    card_id = "[" + cardID + "]：" + card_id;
                }
                else
                {
                    card_id = "[" + cardID + "]：积分转储值失败！";
                }
                lstResultIDs.Add(card_id);
            }
            #endregion
        }
        //批量积分转储值结束
        if (lstResultIDs.Count == 0)
        {
            BasePage.RegisterJs2("SHOW3", "alert('批量积分转储值成功！')", this.Page);
        }
        else
        {
            //将执行失败的会员信息进行分页处理，预防提示信息过多
            int index = 0;
            int pageIndex = 0;
            List<string> lsPage = new List<string>();
            string strPageTip = "";
            foreach (string singTip in lstResultIDs)
            {
                // The first page holds entries 1–20. Each later page starts with the entry that
                // overflowed and then takes 20 more, so it holds 21. For example, 45 failures give
                // pages of 1–20, 21–41 and 42–45.
                index++;
                if (index <= 20)
                {
                    if (!string.IsNullOrEmpty(singTip.Trim()))
                    {
                        if (strPageTip == "")
                        {
                            strPageTip = "  " + singTip;
                        }
                        else
                        {
                            // The doubled backslash keeps a literal \r\n in the script, which
                            // JavaScript turns into a line break inside the alert text.
                            strPageTip += "\\r\\n  " + singTip;
                        }
                    }
                }
                else
                {
                    index = 0;
                    lsPage.Add(strPageTip);
                    strPageTip = "  " + singTip;
                }
            }
            if (strPageTip != "")
            {
                lsPage.Add(strPageTip);
            }
            if (lsPage.Count > 0)
            {
                foreach (string curTip in lsPage)
                {
                    pageIndex++;
                    if (!string.IsNullOrEmpty(curTip))
                    {
                        string msg = "以下会员卡转换失败（第 " + pageIndex.ToString() + " 页,共 " + lsPage.Count.ToString()
                            + " 页）:\\r\\n--------------------------------------------------------\\r\\n" + curTip;
                        // Each page is registered under its own key, "ErrTip" plus the page
                        // number, so that one alert per page is emitted.
                        BasePage.RegisterJs2("ErrTip" + pageIndex.ToString(), "alert('" + msg + "')", this.Page);
                    }
                }
            }
            else
            {
                BasePage.RegisterJs2("SHOW3", "alert('批量积分转储值失败！')", this.Page);
            }
        }
        // Rebinds the grid and reloads the session list, so the points and balances shown reflect
        // the conversions just made.
        ShowDataToUI();
        setDataList();
    }
    /// <summary>
    /// Converts a point count given as text into a formatted money string. It returns null for
    /// zero, negative or unparseable input.
    /// </summary>
    private string parseAcc2Amt(DataTable rules, string acc)
    {
        decimal accnum = SIString.TryDec(acc, 0);
        if (accnum <= 0)
        {
            return null;
        }
        bool isNum = true;
        decimal amt = getAmtRecursion(0, accnum, rules, ref isNum);
        return PubClass.FormatAmount(amt);
    }

    /// <summary>
    /// 递归查找
    /// </summary>
    /// <param name="vipamt"></param>
    /// <param name="remainacc"></param>
    /// <param name="rules"></param>
    /// <param name="isNum"></param>
    /// <returns></returns>
    private decimal getAmtRecursion(decimal vipamt, decimal remainacc, DataTable rules, ref bool isNum)
    {
        if (remainacc <= 0)
        {
            return vipamt;
        }
        if (rules.Rows.Count <= 0)
        {
            return vipamt;
        }
        // Rows are sorted by vip_acc descending, so drs[0] is the largest tier that still fits the
        // remaining points.
        DataRow[] drs = rules.Select(" vip_acc<=" + remainacc, "vip_acc desc", DataViewRowState.CurrentRows);
        if (drs.Length <= 0)
        {
            isNum = false;
            // No tier fits, so the leftover is priced at the smallest tier's rate instead of being
            // dropped.
            DataTable dtMinAmt = rules.Select(" vip_acc=min(vip_acc)", "vip_acc desc", DataViewRowState.CurrentRows).CopyToDataTable();
            if (dtMinAmt != null && dtMinAmt.Rows.Count > 0)
            {
                decimal dtAcc = SIString.TryDec(dtMinAmt.Rows[0]["vip_acc"].ToString(), 0);
                decimal dtAmt = SIString.TryDec(dtMinAmt.Rows[0]["vip_amt"].ToString(), 0);
                if (dtAcc > 0)
                {
                    return vipamt + dtAmt * remainacc / dtAcc;
                }
            }
        }
        decimal ddrAcc = SIString.TryDec(drs[0]["vip_acc"].ToString(), 0);
        decimal ddrAmt = SIString.TryDec(drs[0]["vip_amt"].ToString(), 0);
        if (drs.Length == 1)
        {
            // The remainder test runs only when a single tier fits. With several tiers, a
            // remainder can still be used up by the smaller tiers in the next call.
            if (remainacc % ddrAcc != 0)
            {
                isNum = false;
            }
        }
        decimal num = Math.Floor(remainacc / ddrAcc);
        vipamt = vipamt + ddrAmt * num;
        remainacc = remainacc - ddrAcc * num;
        if (drs.Length > 1)
        {
            // Drops the tier just used, so that the next call considers only the smaller tiers
            // that fit here.
            rules = drs.CopyToDataTable();
            rules.Rows.RemoveAt(0);
        }
        return getAmtRecursion(vipamt, remainacc, rules, ref isNum);
    }

    //*************************************************************************************************
    //* 数据绑定到UI
    //*************************************************************************************************
    private void ShowDataToUI()
    {
        hidTxtLoad.Text = "0";
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// Paged data source for the grid. It sends the filter and the login context to
    /// selectWithCond2, which fills pageModel.ResultDt; the rows are then adjusted for display.
    /// </summary>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        string condition = GetQueryCond();
        Dictionary<string, string> dicQueryCondParame = new Dictionary<string, string>();
        dicQueryCondParame.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dicQueryCondParame.Add("vipManageByArea", VipManageByArea);
        dicQueryCondParame.Add("isVipOnly", GVar.IsVipOnly);
        dicQueryCondParame.Add("currentBranchTradeType", GVar.TradeType);
        dicQueryCondParame.Add("loginBranchNo", GVar.LoginBranchNo);
        dicQueryCondParame.Add("areaNo", GVar.CBranchAearNo);
        dicQueryCondParame.Add("oper_id", GVar.OperId);
        dicQueryCondParame.Add("sale_flag", GVar.Sale_flag.ToString());
        dicQueryCondParame.Add("sale_id", GVar.Sale_id);
        _objVipInfoBll.selectWithCond2(condition, pageModel, dicQueryCondParame);
        bool vip_to_savamt_accm = "1" == PubClass.GetSystemValue("vip_to_savamt_accm", "0");//积分转储值是否启用整数倍换取
        decimal acc_tip = 0;
        // The smallest rule's vip_acc is the least number of points that can be converted in
        // whole-multiple mode.
        DataTable dt_sav_loss = _objVipSaveSetBll.GetMinVipAcc2SavAmt();
        if (dt_sav_loss != null && dt_sav_loss.Rows.Count > 0)
        {
            acc_tip = SIString.TryDec(dt_sav_loss.Rows[0]["vip_acc"].ToString(), 0);
        }
        if (pageModel.ResultDt != null && pageModel.ResultDt.Rows.Count > 0)
        {
            DataTable newDt = new DataTable();
            newDt = pageModel.ResultDt;
            for (int i = 0; i < newDt.Rows.Count; i++)
            {
                DataRow dr = newDt.Rows[i];
                if (vip_to_savamt_accm == true)
                {
                    decimal now_acc_num = 0;
                    now_acc_num = SIString.TryDec(dr["now_acc_num"], 0);
                    if (now_acc_num < acc_tip)
                    {
                        // In whole-multiple mode, rows below the smallest tier are marked
                        // unselected. For example, with a smallest tier of 5, a card with 3 points
                        // gets Selected = 0.
                        dr["Selected"] = 0;
                    }
                }
                string residual_amt = string.Empty;
                try
                {
                    // Replaces the encrypted balance with its decrypted value in
                    // GVar.AmountFormat. If decryption or conversion throws, the cell is left
                    // empty.
                    residual_amt = Convert.ToDecimal(_objVipInfoBll.Decrypt(pageModel.ResultDt.Rows[i]["residual_amt"].ToString())).ToString(GVar.AmountFormat);
                }
                catch (Exception)
                {
                }
                dr["residual_amt"] = residual_amt;
            }
            pageModel.ResultDt = newDt;
        }
        return pageModel;
    }

    protected void gvVipInfoList_Bind()
    {
        // Loads the operator's column settings for the page's menuId, then runs DataBindGridView
        // with the grid's paging state and writes the result back to the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvVipInfoList);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfoList);
        pageModel = DataBindGridView(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvVipInfoList);
    }

    /// <summary>
    /// Runs the same filter and login context as the grid, but without paging. The full card list
    /// goes into Session["BatchToSaveData"], or null when nothing matches.
    /// </summary>
    protected void setDataList()
    {
        string condition = GetQueryCond();
        string curOper_id = GVar.OperId;
        Dictionary<string, string> dicQueryCondParame = new Dictionary<string, string>();
        dicQueryCondParame.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dicQueryCondParame.Add("vipManageByArea", VipManageByArea);
        dicQueryCondParame.Add("isVipOnly", GVar.IsVipOnly);
        dicQueryCondParame.Add("currentBranchTradeType", GVar.TradeType);
        dicQueryCondParame.Add("loginBranchNo", GVar.LoginBranchNo);
        dicQueryCondParame.Add("areaNo", GVar.CBranchAearNo);
        dicQueryCondParame.Add("oper_id", curOper_id);
        dicQueryCondParame.Add("sale_flag", GVar.Sale_flag.ToString());
        dicQueryCondParame.Add("sale_id", GVar.Sale_id);
        DataTable dtALLVip = _objVipInfoBll.GetcardIdList2(condition, dicQueryCondParame);
        Session["BatchToSaveData"] = null;
        if (dtALLVip != null && dtALLVip.Rows.Count > 0)
        {
            Session["BatchToSaveData"] = dtALLVip;
        }
    }

    private string GetQueryCond()
    {
        string condition = "";
        // "1" forces an empty result through an always-false clause.
        if (hidTxtLoad.Text.Trim() == "1")
        {
            condition = " and 1=0 ";
        }
        else
        {
            string cardID = txtCondCardId.Text.Trim();
            string cardNo = txtCondCardNo.Text.Trim();
            string cardType = ddlCardType.SelectedValue.Trim();
            string accNum = txtCondAccNum.Text.Trim();
            decimal decAccNum = 0;
            if (!string.IsNullOrEmpty(cardID))
            {
                // Free text is put into the SQL with single quotes doubled, and the card ID and
                // card number match as substrings.
                condition += " and card_id like '%" + cardID.Replace("'", "''") + "%' ";
            }
            if (!string.IsNullOrEmpty(cardNo))
            {
                condition += " and card_no like '%" + cardNo.Replace("'", "''") + "%' ";
            }

            if (!string.IsNullOrEmpty(cardType) && cardType != "ALL")
            {
                condition += " and a.card_type ='" + cardType.Replace("'", "''") + "' ";
            }
            if (decimal.TryParse(accNum, out decAccNum))
            {
                // Invariant culture keeps '.' as the decimal separator in the SQL, so 150.5 is
                // written as 150.5 whatever the server culture.
                condition += " and (isnull(acc_num,0) - isnull(dec_num,0)) >=" + decAccNum.ToString(CultureInfo.InvariantCulture) + " ";
            }
        }
        return condition;
    }

    /// <summary>
    /// Disables the row checkbox when the row has no card ID in column 2. In whole-multiple mode,
    /// it is also disabled when the points in column 7 fall below the smallest rule. The setting
    /// and that rule are read again for every row.
    /// </summary>
    protected void gvVipInfoList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {//=========绑定Dataable类型数据源行，此类型为数据行.
            HtmlInputCheckBox cb = (HtmlInputCheckBox)e.Row.FindControl("cbSelected");//获取GridView中的CheckBox单选框（每行的）
            string cardId = e.Row.Cells[2].Text.ToString().Replace("&nbsp;", "").Trim();
            bool vip_to_savamt_accm = "1" == PubClass.GetSystemValue("vip_to_savamt_accm", "0");//积分转储值是否启用整数倍换取
            decimal acc_tip = 0;
            DataTable dt_sav_loss = _objVipSaveSetBll.GetMinVipAcc2SavAmt();
            if (dt_sav_loss != null && dt_sav_loss.Rows.Count > 0)
            {
                acc_tip = SIString.TryDec(dt_sav_loss.Rows[0]["vip_acc"].ToString(), 0);
            }
            if (string.IsNullOrEmpty(cardId))
            {
                cb.Checked = false;
                cb.Disabled = true;
            }
            if (vip_to_savamt_accm == true)
            {
                decimal now_acc_num = 0;
                now_acc_num = SIString.TryDec(e.Row.Cells[7].Text, 0);
                if (now_acc_num < acc_tip)
                {
                    cb.Checked = false;
                    cb.Disabled = true;
                }
            }
        }

    }

    /// <summary>
    /// 切换兑换类型：按百分比时显示百分比提示并切换输入校验方式
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void conversionType_TextChanged(object sender, EventArgs e)
    {
        // The two values tested here must match the dropdown items that btnConvert_Click checks;
        // any value other than "按百分比" takes the points branch.
        if (conversionType.SelectedValue == "按百分比")
        {
            proportion.Visible = true;
            this.txtUseNum.Attributes.Add("onblur", "checkObject(this,9)");
        }
        else
        {
            proportion.Visible = false;
            this.txtUseNum.Attributes.Add("onblur", "checkObject(this,10)");
        }
    }
}
