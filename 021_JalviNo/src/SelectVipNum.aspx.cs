/*
 * Lets a user filter VIP members, browse them in a grid paged by 10, and carry chosen members back
 * to the calling window. Chosen members are collected in a session DataTable of name, mobile and
 * card id: the key is "seldt" when the query string has "Seamil" and "GSseldt" when it does not.
 * btnYes_Click adds the checked rows to that table, and btnSelectAllVip_Click stores every match,
 * capped at 5000. After either one stores its rows it emits a script that closes the dialog and
 * clicks the parent element named by "Refreshid". Two AjaxPro methods let client script count all
 * matches and report mobiles that are already in the session table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Domain;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;

public partial class ProCode_Sms_SelectVipNum : BasePage
{
    /// <summary>
    /// _rtb loads the member type list for the drop-down, and _rib runs the paged search and the
    /// unpaged select-all search.
    /// </summary>
    private RMVipTypeBll _rtb = new RMVipTypeBll();
    private RMVipInfoBll _rib = new RMVipInfoBll();
    //vip基本资料

    public string VipManageByArea
    {
        get
        {
            if (ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }
            else
            {
                return ViewState["vip_manage_by_area"].ToString();
            }

        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type with AjaxPro so that client script can call the [AjaxMethod]
        // members SelectAllVip and IsExistsPhone.
        Utility.RegisterTypeForAjax(typeof(ProCode_Sms_SelectVipNum), Page);
        // The select-all button is shown when isAllvip is present in the query string with any
        // value, and stays hidden otherwise.
        if (Request.QueryString["isAllvip"]!=null)
        {
            btnSelectAllVip.Visible = true;
        }
        if (!IsPostBack)
        {
            // The setting is read once per page visit and kept in ViewState so postbacks reuse
            // the same value (Ajax calls, which have no ViewState, read the setting themselves);
            // VipManageByArea falls back to "0" while it is unset.
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");//是否开启vip按区域管理
            gvNum.PageSize= EVMETOR.Common.SIString.TryInt(PubClass.GetSystemValue("pop_pagesize_set", "10"));
            gvNum.PageSize = 10;//取消弹出窗页设置，只取默认固定为10
            // Types are bound before the first grid load, so the drop-down already holds its
            // entries, including the "%" entry, when the search reads its selected value.
            SetVipType();

            gvNum.DataTableBing();


        }
        this.Title = "会员选择";
        //调整表格表头宽度
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvNum', 'SheetDetailDiv')", Page);
    }
    #region 事件
    /// <summary>
    /// 会员查询按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        gvNum.DataTableBing();

    }
    /// <summary>
    /// 确认按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnYes_Click(object sender, EventArgs e)
    {
        // Holds the checked members as comma-separated "name$mobile$cardId" entries, for example
        // "Li&nbsp;$13800000000$A01,". Nothing is saved when it is empty.
        string sendStr = hidStoreCheckedCards.Text.Trim();
        if (!sendStr.Equals(""))
        {
            // Refreshid must be in the query string. It is JavaScript-encoded because it is placed
            // inside a quoted string in the script emitted at the end of this method.
            string cleartextboxid = System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["Refreshid"].ToString());//  用来刷新父窗体 移除框中数据
            DataTable dtnum = new DataTable();
            // An existing session table is extended rather than replaced, so selections pile up
            // across several confirmations. Otherwise a new table is built with the three columns
            // the rest of the page reads.
            if (Request.QueryString["Seamil"] != null)
            {
                if (Session["seldt"] != null)
                {
                    dtnum = (DataTable)Session["seldt"];
                }
                else
                {
                    DataColumn dc1 = new DataColumn();
                    DataColumn dc2 = new DataColumn();
                    DataColumn dc3 = new DataColumn();
                    dc1.ColumnName = "name";
                    dc2.ColumnName = "mobelNmu";
                    dc3.ColumnName = "cardId";
                    dtnum.Columns.Add(dc1);
                    dtnum.Columns.Add(dc2);
                    dtnum.Columns.Add(dc3);
                }
            }
            else
            {
                if (Session["GSseldt"] != null)
                {
                    dtnum = (DataTable)Session["GSseldt"];
                }
                else
                {
                    DataColumn dc1 = new DataColumn();
                    DataColumn dc2 = new DataColumn();
                    DataColumn dc3 = new DataColumn();
                    dc1.ColumnName = "name";
                    dc2.ColumnName = "mobelNmu";
                    dc3.ColumnName = "cardId";
                    dtnum.Columns.Add(dc1);
                    dtnum.Columns.Add(dc2);
                    dtnum.Columns.Add(dc3);
                }
            }


            // Entries are comma-separated, so a trailing comma leaves an empty entry, which the
            // blank check below skips.
            string[] sendarray = sendStr.Split(',');
            for (int i = 0; i < sendarray.Length; i++)
            {
                if (sendarray[i].Trim() != "")
                {
                    string[] tel_name = sendarray[i].Trim().Split('$');
                    // Entries that do not split into exactly three parts are skipped, and so are
                    // entries whose mobile is blank after "&nbsp;" is stripped.
                    if (tel_name.Length == 3)
                    {
                        if (!string.IsNullOrEmpty(tel_name[1].Replace("&nbsp;", "").Trim()))
                        {
                            // A row counts as a duplicate when both name and mobile match after
                            // "&nbsp;" is stripped; card id is not compared. For example,
                            // "Li$13800000000$A01" followed by "Li$13800000000$B02" keeps only the
                            // A01 row.
                            bool ishave = false;
                            for (int v = 0; v < dtnum.Rows.Count; v++)
                            {
                                if (dtnum.Rows[v]["name"].ToString().Equals(tel_name[0].Replace("&nbsp;", "").Trim())
                                    && dtnum.Rows[v]["mobelNmu"].ToString().Equals(tel_name[1].Replace("&nbsp;", "").Trim()))
                                {
                                    ishave = true;
                                }
                            }
                            if (!ishave)
                            {
                                DataRow newRow = dtnum.NewRow();
                                dtnum.Rows.Add(newRow);
                                newRow["name"] = tel_name[0].Replace("&nbsp;", "").Trim();
                                newRow["mobelNmu"] = tel_name[1].Replace("&nbsp;", "").Trim();
                                newRow["cardId"] = tel_name[2].Replace("&nbsp;", "").Trim();
                            }
                        }
                    }
                }
            }
            // The table is written back under the key it was read from, so later confirmations and
            // IsExistsPhone see the added rows.
            if (Request.QueryString["Seamil"] != null)
            {
                Session["seldt"] = dtnum;
            }
            else
            {
                Session["GSseldt"] = dtnum;
            }
            // The parent's close call gets a callback that clicks the element named by Refreshid.
            // Any error from that click is swallowed by the try/catch.
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOWtel", "<script>parent.close(function(){try{parent.document.getElementById('" + cleartextboxid + "').click();}catch(e){}});</script>", false);
        }
    }
    /// <summary>
    /// vip类型绑定
    /// </summary>
    public void SetVipType()
    {
        DataTable dt = new DataTable();
        string vipManageByArea = VipManageByArea;
        bool isAreaLogin = GVar.IsAreaOper;
        string areaNo = GVar.CBranchAearNo;
        // The type list depends on the login branch, the area setting held in ViewState, and the
        // operator's area login and area number.
        dt = _rtb.Select(GVar.LoginBranchNo, vipManageByArea, isAreaLogin, areaNo);
        dt.Copy();
        DataRow drnull = dt.NewRow();
        // The "%" row is put first, so it is the default selection, and "%" is then sent as
        // cardType when no type is picked.
        drnull["type_id"] = "%";
        drnull["type_name"] = "所有等级";
        dt.Rows.InsertAt(drnull, 0);
        dpVipType.DataValueField = "type_id";
        dpVipType.DataTextField = "type_name";
        dpVipType.DataSource = dt;
        dpVipType.DataBind();

    }
    /// <summary>
    /// VIP绑定
    /// </summary>
    public void gvNum_Bind()
    {
        // Outside Seamil mode every grid search clears GSseldt, so members confirmed earlier in
        // that mode are dropped. In Seamil mode, seldt is left as it is.
        if (Request.QueryString["Seamil"] == null)
        {
            Session["GSseldt"] = null;
        }
        // The paging model is read from the grid and handed to SelectVipNum. It is then written
        // back to the grid, so the search result reaches the grid through pb.
        PagingBase pb = ColumnsSetting.GetPagingModel(gvNum);
        string cardType = dpVipType.SelectedValue;
        // The "全部" (all) choice is sent as an empty string. Any other choice is sent as it stands.
        string vipSex = (dpSex.SelectedValue == "全部" ? "" : dpSex.SelectedValue);
        string card_id = txtCard_ID.Text.Trim();
        decimal minCard = SIString.TryDec(tbxMin.Text.Trim());
        decimal maxCard = SIString.TryDec(tbxMax.Text.Trim());
        decimal acc_min = SIString.TryDec(txt_acc_min.Text.Trim());
        decimal acc_max = SIString.TryDec(txt_acc_max.Text.Trim());
        string branchNo = txtBranch.objNo.Text.Trim();
        string itemClsno = txtItemCls.objNo.Text.Trim();
        // The brand code is passed under the key "itemBrand" and, unlike the other inputs, is not
        // trimmed.
        string tranMark = txtTranMark.objNo.Text;
        string tel = txtTel.Text.Trim();
        Dictionary<string, string> htKeys = new Dictionary<string, string>();
        htKeys.Add("cardType", cardType);
        htKeys.Add("vipSex", vipSex);
        htKeys.Add("cardID", card_id);
        htKeys.Add("minCard", minCard.ToString());
        htKeys.Add("maxCard", maxCard.ToString());
        htKeys.Add("accMin", acc_min.ToString());
        htKeys.Add("accMax", acc_max.ToString());
        htKeys.Add("branchNo", branchNo);
        htKeys.Add("itemClsno", itemClsno);
        htKeys.Add("itemBrand", tranMark);
        htKeys.Add("loginBranchNo", GVar.LoginBranchNo);
        htKeys.Add("isVipOnly", GVar.IsVipOnly);
        htKeys.Add("vipManageByArea", VipManageByArea);
        htKeys.Add("isAreaLogin", GVar.IsAreaOper + "");
        htKeys.Add("areaNo", GVar.CBranchAearNo);
        htKeys.Add("currentBranchTradeType", GVar.TradeType);
        htKeys.Add("sale_flag", GVar.Sale_flag + "");
        htKeys.Add("sale_id", GVar.Sale_id);
        htKeys.Add("oper_id", GVar.OperId);
        htKeys.Add("vipTel", tel);
        _rib.SelectVipNum(pb, htKeys);
        ColumnsSetting.SetPagingModel(pb, gvNum);
    }
    /// <summary>
    /// Ajax form of select-all that takes its filters as arguments. It sends fewer filters than
    /// btnSelectAllVip: no account range, item class, brand or phone. Nothing is written to the
    /// session here; only a count and a name and mobile list are returned.
    /// </summary>
    [AjaxMethod]
    public string SelectAllVip(string vipType, string vipSex, string card_id, string minCardStr, string maxCardStr, string branchNo)
    {
        decimal minCard = SIString.TryDec(minCardStr.Trim());
        decimal maxCard = SIString.TryDec(maxCardStr.Trim());
        DataTable dt = new DataTable();
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("cardType", vipType);
        dic.Add("vipSex", vipSex);
        dic.Add("cardID", card_id);
        dic.Add("minCard", minCard.ToString());
        dic.Add("maxCard", maxCard.ToString());
        dic.Add("branchNo", branchNo);
        dic.Add("loginBranchNo", GVar.LoginBranchNo);
        dic.Add("isVipOnly", GVar.IsVipOnly);
        dic.Add("vipManageByArea", PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0"));
        dic.Add("isAreaLogin", GVar.IsAreaOper + "");
        dic.Add("areaNo", GVar.CBranchAearNo);
        dic.Add("currentBranchTradeType", GVar.TradeType);
        dic.Add("sale_flag", GVar.Sale_flag + "");
        dic.Add("sale_id", GVar.Sale_id);
        dic.Add("oper_id", GVar.OperId);
        dt = _rib.SelectAllVipNum(dic);
        // Results are JavaScript object literals with unquoted keys, not strict JSON. For example,
        // no rows gives "{dataRow:0,error:true}", 6000 rows gives "{dataRow:6000,error:true}", and
        // 2 rows gives "{dataRow:2,error:false,data:[{...},{...}]}".
        string a = "{dataRow:0,error:true}";
        if (dt.Rows.Count > 0)
        {
            // More than 5000 matches are reported as an error with the count, and no data list is
            // sent.
            if (dt.Rows.Count > 5000)
            {
                a = "{dataRow:" + dt.Rows.Count + ",error:true}";
            }
            else
            {
                a = "{dataRow:" + dt.Rows.Count + ",error:false";
                List<Hashtable> htlist = new List<Hashtable>();
                foreach (DataRow dr in dt.Rows)
                {
                    Hashtable ht = new Hashtable();
                    ht.Add("name", dr["vip_name"].ToString());
                    // The key here is lower-case "mobelnmu", unlike the "mobelNmu" column of the
                    // session table.
                    ht.Add("mobelnmu", dr["mobile"].ToString());
                    htlist.Add(ht);
                }
                string Str_ht = JsonConvert.SerializeObject(htlist);
                a = a + ",data:" + Str_ht + "}";
            }
        }
        return a;
    }
    /// <summary>
    /// 判断电话是否重复
    /// </summary>
    /// <param name="strMess"></param>
    /// <returns></returns>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string IsExistsPhone(string strMess, string semail)
    {
        // Returns success 1 when strMess is empty. It returns 0 when there is no session table,
        // the table is empty or nothing matches. It returns 2 with the matching mobiles,
        // comma-joined in date. A non-empty semail selects the "seldt" table, and an empty one
        // selects "GSseldt".
        string a = "{success:0,date:''}";
        string DelMess = string.Empty;
        DataTable dtnum = new DataTable();
        if (!string.IsNullOrEmpty(strMess))
        {
            if (!string.IsNullOrEmpty(semail))
            {
                dtnum = (DataTable)Session["seldt"];
            }
            else
            {
                dtnum = (DataTable)Session["GSseldt"];
            }
            if (dtnum != null && dtnum.Rows.Count > 0)
            {
                string[] sendarray = strMess.Split(',');
                for (int i = 0; i < sendarray.Length; i++)
                {
                    for (int v = 0; v < dtnum.Rows.Count; v++)
                    {
                        // Each entry is expected in the form name$mobile$cardId. Only the mobile
                        // part, at index 1, is compared with the table.
                        string[] tel_name = sendarray[i].Trim().Split('$');
                        if (tel_name[1].Replace("&nbsp;", "").Trim() == dtnum.Rows[v]["mobelNmu"].ToString())
                        {
                            // The Contains check keeps each mobile from being listed twice. Both
                            // branches then break, so the row scan for an entry stops at the first
                            // row whose mobile matches.
                            if (DelMess.Contains(tel_name[1].Replace("&nbsp;", "").Trim()))
                            {
                                break;
                            }
                            else
                            {
                                DelMess += tel_name[1].Replace("&nbsp;", "").Trim() + ",";
                            }
                            break;
                        }
                    }
                }
                DelMess = DelMess.TrimEnd(',');
                // The result is reported only when the joined list is longer than two characters.
                // An empty list leaves success 0.
                if (DelMess.Length > 2)
                {
                    a = "{success:2,date:'" + DelMess + "'}";
                }
            }
        }
        else
        {
            a = "{success:1,date:''}";
        }
        return a;
    }

    /// <summary>
    /// Server-side select-all that uses the same filters as the grid search but no paging. In
    /// non-Seamil mode the result replaces GSseldt entirely instead of extending it. In Seamil mode
    /// nothing is stored, but the parent element is still clicked.
    /// </summary>
    protected void btnSelectAllVip_Click(object sender, EventArgs e)
    {
        string cleartextboxid = System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["Refreshid"].ToString());
        DataTable dt = new DataTable();
        string vipType = dpVipType.SelectedValue;
        string vipSex = (dpSex.SelectedValue == "全部" ? "" : dpSex.SelectedValue);
        string card_id = txtCard_ID.Text.Trim();
        decimal minCard = SIString.TryDec(tbxMin.Text.Trim());
        decimal maxCard = SIString.TryDec(tbxMax.Text.Trim());
        string branchNo = txtBranch.objNo.Text.Trim();
        decimal acc_min = SIString.TryDec(txt_acc_min.Text.Trim());
        decimal acc_max = SIString.TryDec(txt_acc_max.Text.Trim());
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("cardType", vipType);
        dic.Add("vipSex", vipSex);
        dic.Add("cardID", card_id);
        dic.Add("minCard", minCard.ToString());
        dic.Add("maxCard", maxCard.ToString());
        dic.Add("branchNo", branchNo);
        dic.Add("loginBranchNo", GVar.LoginBranchNo);
        dic.Add("isVipOnly", GVar.IsVipOnly);
        dic.Add("vipManageByArea", VipManageByArea);
        dic.Add("isAreaLogin", GVar.IsAreaOper + "");
        dic.Add("areaNo", GVar.CBranchAearNo);
        dic.Add("currentBranchTradeType", GVar.TradeType);
        dic.Add("sale_flag", GVar.Sale_flag + "");
        dic.Add("sale_id", GVar.Sale_id);
        dic.Add("oper_id", GVar.OperId);
        dic.Add("accMin", acc_min.ToString());
        dic.Add("accMax", acc_max.ToString());
        dic.Add("itemClsno", txtItemCls.objNo.Text.Trim());
        dic.Add("itemBrand", txtTranMark.objNo.Text);
        dic.Add("vipTel", txtTel.Text.Trim());
        dt = _rib.SelectAllVipNum(dic);
        if (dt.Rows.Count > 0)
        {
            // Above 5000 matches the user is alerted, and the method returns without storing
            // anything or closing the dialog.
            if (dt.Rows.Count > 5000)
            {
                BasePage.Alert("根据查询条件所匹配的会员数已大于5000，不能选择！" + "\r\n" + "所选会员过多会造成数据溢出或数据丢失的异常，请尽量筛选适当的会员数进行选择！", this.Page);
                return;
            }
            if (Request.QueryString["Seamil"] == null)
            {
                Session["GSseldt"] = dt;
            }
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOWtel", "<script>parent.close(function(){try{parent.document.getElementById('" + cleartextboxid + "').click();}catch(e){}});</script>", false);
        }
        else
        {
            // When nothing matches, the dialog stays open and the session is left unchanged.
            BasePage.Alert("根据查询条件没有匹配的会员信息！", this.Page);
        }
    }
    #endregion
}
