/*
 * Lists VIP members in a paged grid and opens a modal entry page for adding and modifying them.
 * The grid is filtered by a type tree, a keyword box and two check boxes. gvVipInfoList_Bind calls
 * DataBindGridView, which picks one of three business-layer queries from the view-state flag
 * strQurey and the selected tree node, then masks names and phone numbers; the result is copied
 * into Session. Print and export call DataBindGridView again on a fresh paging model, and export
 * then reshapes the rows through dtFormat. btnQuery_Click sets strQurey and a tree selection
 * clears it, so whichever happened last decides what later paging and refreshes query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.Common;
using JalviNo.CalteNo.Domain;
using System.Collections.Generic;

public partial class ProCode_Vip_VipInfo : BasePage
{
    /// <summary>
    /// Query mode flag: "1" means the keyword box drives the query, while "0" or empty means the
    /// tree selection does. It is kept in ViewState so paging postbacks keep the same mode.
    /// </summary>
    string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    /// <summary>
    /// Holds the page number computed by the next and previous handlers. As a static field, it
    /// belongs to the class rather than to one page instance.
    /// </summary>
    static int index = 0;
    private RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    private RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    private BDBaseCodeBll _objBasecode = new BDBaseCodeBll();

    /// <summary>
    /// 菜单ID
    /// </summary>
    public string MenuID
    {
        get
        {
            // Empty until a menuId query value has been copied here on the first load.
            if (this.ViewState["MenuID"] == null)
            {
                return "";
            }
            return this.ViewState["MenuID"].ToString();
        }
    }

    /// <summary>
    /// 会员是否按区域管理
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            if (this.ViewState["vip_manage_by_area"] == null)
            {
                // Falls back to "0" when the setting was never stored.
                return "0";
            }
            return this.ViewState["vip_manage_by_area"].ToString();
        }
    }

    /// <summary>
    /// 会员资料录入页地址
    /// </summary>
    public string Url
    {
        get
        {
            // JavaScript string expression with these slots: {0} menu id, {1} sheet state number,
            // {2} extra query text starting with "&", and {3} grid row count. For example, menu
            // "12", state 2, "&card_id=A" and 30 rows give
            // 'VipInfoInput.aspx?menuId=12&gvCount=30&type=2&card_id=A&filter='+Math.random(). The
            // random suffix makes every dialog URL different.
            return "'VipInfoInput.aspx?menuId={0}&gvCount={3}&type={1}{2}&filter='+Math.random()";
        }
    }

    /// <summary>
    /// 弹出窗口参数
    /// </summary>
    public string UrlParam
    {
        get
        {
            // Reads the iHeight and iWidth variables declared by PageSize, so PageSize must come
            // first in the same script. {0} becomes the dialog title.
            return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'";
        }
    }

    /// <summary>
    /// 弹出窗口大小
    /// </summary>
    public string PageSize
    {
        get
        {
            // Centres the 790x500 dialog. With availWidth 1290, iLeft = (1290 - 10 - 790) / 2 =
            // 245.
            return "var iWidth=790;var iHeight=500;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The hint text is compared literally, so the box turns grey only while it still shows the
        // placeholder.
        if (txtCardID.Text == "关键字可输入会员ID、会员卡号、姓名、其它ID号、联系电话、发卡门店进行查询")
        {
            txtCardID.ForeColor = System.Drawing.Color.Silver;

        }
        else
        {
            txtCardID.ForeColor = System.Drawing.Color.Black;
        }

        if (!IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
            {
                this.ViewState["MenuID"] = Request.QueryString["menuId"];
            }

            // Read once and cached in view state, so VipManageByArea needs no settings lookup on
            // later postbacks.
            this.ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");

            //注册回车执行查询
            txtCardID.Attributes.Add("onkeydown", "if(event.keyCode==13) { document.all." + btnQuery.ClientID + ".click();return false; }");
            // The client check receives the selected card id, and returning false cancels the
            // postback when the check fails.
            btnDelete.Attributes.Add("onclick", "if(!RunCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            btnModify.Attributes.Add("onclick", "if(!ModifyCheck($('#" + hidCardID.ClientID + "').val())) return false;");
            if (PubClass.GetSystemValue(SystemKeyConstants.DisabledExport).Equals("1"))
            {
                btnExport.Disabled = true;
            }

            // Builds a root node with an empty value. DataBindGridView treats an empty value as
            // "all types" and calls SelectAll.
            BindTree("所有等级");

            gvVipInfoList.ResetEmptyData();  //解决回车查询出现空行问题
        }

        // Runs on every request. A client-side postback whose event argument is "Load" forces a
        // rebind.
        string strParam = Request.Params.Get("__EVENTARGUMENT");
        if (strParam == "Load")
        {
            ExecFunc();
        }

        // Registered on each request so the layout and header scripts run again after every
        // partial postback.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvVipInfoList', 'SheetDetailDiv')", this.Page);
    }
    private void ExecFunc()
    {
        gvVipInfoList.DataTableBing();    //数据绑定
    }
    /// <summary>
    /// 选中树节点，根据会员等级查询
    /// </summary>
    protected void TVVip_Type_SelectedNodeChanged(object sender, EventArgs e)
    {
        hidCardID.Text = "";
        // Clearing the mode returns the query to tree filtering, so the typed keyword is ignored
        // from now on.
        strQurey = string.Empty;
        if (TVVipType.SelectedNode.ChildNodes != null)
        {
            hidVipType.Text = TVVipType.SelectedNode.Value;
        }
        else if (TVVipType.SelectedNode.Parent != null)
        {
            hidVipType.Text = TVVipType.SelectedNode.Parent.Value;
        }
        // The filter changed, so paging starts again at the first page.
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();    //数据绑定
    }

    /// <summary>
    /// 绑定会员类型树
    /// </summary>
    /// <param name="ddlValue">ddlGroup选择项</param>
    private void BindTree(string ddlValue)
    {
        // Clears the nodes first so that rebuilding the tree never duplicates them.
        TVVipType.Nodes.Clear();
        TreeNode trAll = new TreeNode(ddlValue, "");
        trAll.Expanded = true;
        TVVipType.Nodes.Add(trAll);

        string vipManageByArea = VipManageByArea;
        bool isAreaLogin = GVar.IsAreaOper;
        string areaNo = GVar.CBranchAearNo;


        #region 取出树的类型结构
        DataTable dtType = _objVipTypeBll.Select(GVar.LoginBranchNo, vipManageByArea, isAreaLogin, areaNo);
        foreach (DataRow row in dtType.Rows)
        {
            TreeNode tr = new TreeNode();
            // For example, type_id " 01 " and type_name "金卡" give the text "[01]金卡" and the value
            // "01".
            tr.Text = "[" + row["type_id"].ToString().Trim() + "]" + row["type_name"].ToString();
            tr.Value = row["type_id"].ToString().Trim();
            tr.Expanded = false;
            trAll.ChildNodes.Add(tr);
        }
        #endregion
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    protected void gvVipInfoList_Bind()
    {
        #region 列表显示
        #region 根据用户权限授权列
        // Applies this operator's column settings for the menu to the grid before the paging model
        // is read from it.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvVipInfoList);
        #endregion

        //构造查询参数
        PagingBase pagedQuery = ColumnsSetting.GetPagingModel(gvVipInfoList);

        pagedQuery = DataBindGridView(pagedQuery);

        ColumnsSetting.SetPagingModel(pagedQuery, gvVipInfoList);
        // Copy keeps the session table separate from the paging model's table, which later binds
        // can change.
        DataTable dt = pagedQuery.ResultDt.Copy();
        Session["VipInfo"] = null;
        Session["VipInfo"] = dt;
        #endregion
    }

    /// <summary>
    /// 数据源绑定
    /// </summary>
    /// <param name="pageModel">数据源</param>
    /// <returns>返回数据源</returns>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {

        // Stays empty when nothing is selected or when the root node is selected, which sends the
        // query down the "all" path.
        string cardType = "";
        if (TVVipType.SelectedNode != null)
        {
            cardType = TVVipType.SelectedNode.Value.Trim();
        }

        string vipManageByArea = VipManageByArea;
        bool isAreaLogin = GVar.IsAreaOper;
        string areaNo = GVar.CBranchAearNo;
        bool isPreciseMatch = false;
        isPreciseMatch = chkPreciseMatch.Checked;

        // These keys are what the business-layer queries receive. Dictionary.Add throws on a
        // duplicate key, so each path adds cardType at most once.
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("loginBranchNo", GVar.LoginBranchNo);
        param.Add("isVipOnly", GVar.IsVipOnly);
        param.Add("vipManageByArea", vipManageByArea);
        param.Add("isAreaLogin", isAreaLogin.ToString());
        param.Add("areaNo", areaNo);
        param.Add("currentBranchTradeType", GVar.TradeType);
        param.Add("oper_id", GVar.OperId);
        param.Add("sale_flag", GVar.Sale_flag.ToString());
        param.Add("sale_id", GVar.Sale_id);
        param.Add("isPreciseMatch", isPreciseMatch.ToString());
        param.Add("vip_alone_manage", PubClass.GetSystemValue("vip_alone_manage", "0"));//会员定制功能
        param.Add("vipquery_flag", PubClass.GetSystemValue("vipquery_flag", "0"));//查询门店会员

        string queryVipID = txtCardID.Text.Trim();
        // Keyword mode always passes cardID and adds cardType only when chkCardType is checked.
        // Otherwise an empty type runs SelectAll and a chosen type runs TVSelect.
        if (strQurey == "1")
        {
            param.Add("cardID", queryVipID);

            if (chkCardType.Checked == false)
            {
                _objVipInfoBll.SelectQurey(pageModel, param);   //数据绑定
            }
            else
            {
                param.Add("cardType", cardType);
                _objVipInfoBll.SelectQurey(pageModel, param);   //数据绑定
            }
        }
        else if (cardType == "")  //全部
        {
            _objVipInfoBll.SelectAll(pageModel, param);


        }
        else  //树选中 cardType 按会员类型查询
        {
            param.Add("cardType", cardType);
            _objVipInfoBll.TVSelect(pageModel, param);   //数据绑定
        }

        if (pageModel.ResultDt != null && pageModel.ResultDt.Rows.Count > 0)
        {
            //会员姓名和电话号码显示格式设置
            string showType = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
            // Masking applies only when the setting is "0" or "1"; any other value leaves names
            // and numbers unchanged.
            if (showType == "0" || showType == "1")
            {
                for (int i = 0; i < pageModel.ResultDt.Rows.Count; i++)
                {
                    string name = Convert.ToString(pageModel.ResultDt.Rows[i]["vip_name"]);
                    if (!string.IsNullOrEmpty(name))
                    {
                        if (name.Length > 1)
                        {
                            // For example, "张三丰" becomes "张三*". A one-character name is left as it
                            // is.
                            name = name.Substring(0, name.Length - 1) + "*";
                            pageModel.ResultDt.Rows[i]["vip_name"] = name;
                        }
                    }
                    string vipTel = Convert.ToString(pageModel.ResultDt.Rows[i]["vip_tel"]);
                    if (!string.IsNullOrEmpty(vipTel))
                    {
                        if (vipTel.Length >= 8)
                        {
                            // For example, "13812345678" becomes "138****5678", and an 8-digit
                            // "12345678" becomes "123****8". Lengths 3 to 7 fall to the next
                            // branch, so "12345" becomes "123****". Shorter values are left
                            // unchanged.
                            vipTel = vipTel.Substring(0, 3) + "****" + vipTel.Substring(7);
                        }
                        else if (vipTel.Length >= 3)
                        {
                            vipTel = vipTel.Substring(0, 3) + "****";
                        }
                        pageModel.ResultDt.Rows[i]["vip_tel"] = vipTel;
                    }
                    string mobile = Convert.ToString(pageModel.ResultDt.Rows[i]["mobile"]);
                    if (!string.IsNullOrEmpty(mobile))
                    {
                        if (mobile.Length >= 8)
                        {
                            // Same masking rule as vip_tel, applied to the mobile column.
                            mobile = mobile.Substring(0, 3) + "****" + mobile.Substring(7);
                        }
                        else if (mobile.Length >= 3)
                        {
                            mobile = mobile.Substring(0, 3) + "****";
                        }
                        pageModel.ResultDt.Rows[i]["mobile"] = mobile;
                    }

                }
            }
        }
        return pageModel;
    }

    /// <summary>
    /// 新增
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        string strVipType = "";
        if (TVVipType.SelectedNode != null)
        {
            strVipType = TVVipType.SelectedNode.Value.Trim();
        }
        // Both values are escaped because they end up inside a URL that sits inside a script
        // literal.
        string param = string.Format("&card_id={0}&type_no={1}", Uri.EscapeDataString(hidCardID.Text.Trim()), Uri.EscapeDataString(strVipType));
        string strUrl = string.Format(this.Url, Uri.EscapeDataString(MenuID), (int)SheetState.Add, param, gvVipInfoList.RowCount);
        string strUrlParam = string.Format(this.UrlParam, "新增");
        string strPageSize = this.PageSize;
        // Passing false means the script string must carry its own script tags. The key "SHOW" is
        // shared with btnModify_Click.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", strPageSize, strUrl, strUrlParam), false);
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvVipInfoList.DataTableBing();
    }

    /// <summary>
    /// 修改
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Uses the hidden card id, which ModifyCheck validates on the client before this postback
        // happens.
        string param = string.Format("&card_id={0}", Uri.EscapeDataString(hidCardID.Text.Trim()));
        string strUrl = string.Format(this.Url, Uri.EscapeDataString(MenuID), (int)SheetState.Modify, param, gvVipInfoList.RowCount);
        string strUrlParam = string.Format(this.UrlParam, "修改");
        string strPageSize = this.PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", strPageSize, strUrl, strUrlParam), false);
    }

    /// <summary>
    /// 删除
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string cardId = hidCardID.Text.Trim();
        // Does nothing when no card is selected.
        if (cardId != "")
        {
            // Cards that already have business records are refused before any delete is attempted.
            if (!_objVipInfoBll.CanDelete(cardId))
            {
                Alert(string.Format("会员卡[{0}]已有业务发生，不能删除!", cardId), this.Page);
                return;
            }

            int flag = _objVipInfoBll.Delete(cardId);
            // A positive count means rows were deleted, so the selection is cleared and the list
            // reloads from the first page.
            if (flag > 0)
            {
                hidCardID.Text = "";
                gvVipInfoList.CurrentPageIndex = 0;
                gvVipInfoList.DataTableBing(); //数据绑定
                Alert("删除成功!", this.Page);
            }
            else
            {
                Alert("删除失败!", this.Page);
            }
        }
    }

    /// <summary>
    /// GridView_事件行绑，对绑定的数据格式化
    /// </summary>
    protected void gvVipInfoList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int iCardId = gvVipInfoList.GetColIndex("card_id");
            if (iCardId >= 0)
            {
                // Expects the card_id cell's first control to be a HyperLink.
                string cardId = ((HyperLink)e.Row.Cells[iCardId].Controls[0]).Text.Trim();
                string param = string.Format("&card_id={0}", Uri.EscapeDataString(cardId));
                string strUrl = string.Format(this.Url, Uri.EscapeDataString(MenuID), (int)SheetState.Modify, param, gvVipInfoList.RowCount);
                string strUrlParam = string.Format(this.UrlParam, "修改");
                string strPageSize = this.PageSize;
                string strJs = string.Format("{0}window.showModalDialog({1}, window, {2});"
                                                , strPageSize, strUrl, strUrlParam);
                ((HyperLink)e.Row.Cells[iCardId].Controls[0]).NavigateUrl = "javascript:" + strJs.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[iCardId].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[iCardId].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[iCardId].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

                // Builds the same dialog script again for the card_no column, so clicking either
                // column opens the modify page for that card.
                param = string.Format("&card_id={0}", Uri.EscapeDataString(cardId));
                strUrl = string.Format(this.Url, Uri.EscapeDataString(MenuID), (int)SheetState.Modify, param, gvVipInfoList.RowCount);
                strUrlParam = string.Format(this.UrlParam, "修改");
                strPageSize = this.PageSize;
                strJs = string.Format("{0}window.showModalDialog({1}, window, {2});"
                                                , strPageSize, strUrl, strUrlParam);
                int iCardNo = gvVipInfoList.GetColIndex("card_no");
                ((HyperLink)e.Row.Cells[iCardNo].Controls[0]).NavigateUrl = "javascript:" + strJs.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[iCardNo].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[iCardNo].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[iCardNo].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

            }
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Checks the grid currently on screen, not a new query.
        if (gvVipInfoList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // Demo or IsNoneDog mode blocks printing unless print_demo_use is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        #region 制作数据源,组织参数
        CommReport model = new CommReport();
        string menuId = MenuID;
        ReportParameter reportParms1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter reportParms2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter reportParms3 = new ReportParameter("searchTime", "");
        ReportParameter[] reportParms = new ReportParameter[] { reportParms1, reportParms2, reportParms3 };
        PagingBase pageModel = new PagingBase();
        // A new PagingBase with GeAllData set is used instead of the grid's paging model, so the
        // grid's own page state is left untouched.
        pageModel.GeAllData = true;

        model.menuId = menuId;
        model.listDf = this.gvVipInfoList.Columns;
        model.rptParam = reportParms;
        model.dtdata = DataBindGridView(pageModel).ResultDt;
        // Stores two session entries: the report model, and a JSON copy of the rows that
        // GetPrintObj returns to the client's Print() call.
        Session["pintQryData"] = model;
        Session["ProCode_Vip_VipInfo.PrintObj"] = model.dtdata.ToJson();

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print();</script>", false);
        #endregion
    }

    /// <summary>
    /// 导出
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        if (PubClass.GetSystemValue(SystemKeyConstants.DisabledExport).Equals("1"))
        {
            Alert("您的系统暂不支持导出功能！", this.Page);
            return;
        }
        if (gvVipInfoList.RowCount == 0)
        {
            Alert("当前列表无数据，不能导出！", this.Page);
            return;
        }
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持导出功能！');</script>", false);
                return;
            }
        }
        CommReport model = new CommReport();
        PagingBase pageModel = new PagingBase();
        string menuId = Request.QueryString["MenuId"].ToString();
        ReportParameter reportParms1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter reportParms2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter reportParms3 = new ReportParameter("searchTime", "");
        ReportParameter[] reportParms = new ReportParameter[] { reportParms1, reportParms2, reportParms3 };
        pageModel.GeAllData = true;
        model.menuId = menuId;
        model.listDf = this.gvVipInfoList.Columns;
        model.rptParam = reportParms;
        model.dtdata = DataBindGridView(pageModel).ResultDt;
        // Export receives the reshaped rows and, as its title, the menu name held in rptParam[1].
        model.dtdata = dtFormat(model.dtdata, model.listDf);

        Export(model.dtdata, model.rptParam[1].Values[0]);
    }


    /// <summary>
    /// Reorders the columns to match the grid field order and renames them to the header texts,
    /// then drops invisible or shielded fields and any column not listed. The rows are then copied
    /// into an all-string table with a running number in the first column. Fields removed from
    /// formatCols are also removed from the grid's Columns collection passed in by btnExport_Click.
    /// </summary>
    private DataTable dtFormat(DataTable targetDt, DataControlFieldCollection formatCols)
    {
        List<string> aExportCols = new List<string>();//导出列头

        // Position for the next column placed. This local shadows the static field.
        int index = 0;
        List<string> shieldCols = new List<string>() { "累计积分", "已用积分", "剩余积分", "储值余额", "手机" };

        foreach (DataControlField item in formatCols)
        {
            BoundFieldEx bfield = item as BoundFieldEx;
            HyperLinkFieldEx lfield = item as HyperLinkFieldEx;
            TemplateFieldEx tfield = item as TemplateFieldEx;
            if (bfield != null && targetDt.Columns.IndexOf(bfield.DataField) != -1)
            {
                // For example, fields card_id and vip_name go to ordinals 0 and 1 and take their
                // header texts as column names.
                targetDt.Columns[bfield.DataField].SetOrdinal(index++);
                targetDt.Columns[bfield.DataField].ColumnName = bfield.HeaderText;
                aExportCols.Add(bfield.HeaderText);
                if (!bfield.Visible)
                {
                    // Removed by header text, because the column was renamed one line earlier.
                    targetDt.Columns.Remove(bfield.HeaderText);
                    aExportCols.Remove(bfield.HeaderText);
                }
            }
            else if (lfield != null && targetDt.Columns.IndexOf(lfield.DataTextField) != -1)
            {
                targetDt.Columns[lfield.DataTextField].SetOrdinal(index++);
                targetDt.Columns[lfield.DataTextField].ColumnName = lfield.HeaderText;
                aExportCols.Add(lfield.HeaderText);
                if (!lfield.Visible)
                {
                    targetDt.Columns.Remove(lfield.HeaderText);
                    aExportCols.Remove(lfield.HeaderText);
                }
            }
            else if (tfield != null && tfield.ColFlag == 1)
            {
                aExportCols.Add(tfield.HeaderText);
                // A template field with ColFlag 1 adds an empty "行号" column at the current
                // position to hold the row number.
                targetDt.Columns.Add("行号").SetOrdinal(index++);
                if (!tfield.Visible)
                {
                    targetDt.Columns.Remove(tfield.ColName);
                    aExportCols.Remove(tfield.HeaderText);
                }
            }
        }

        #region 隐藏列不做导出
        // When set_vipinfo_hide is "1", any column whose header appears in shieldCols is removed
        // from the export.
        bool isHide = PubClass.GetSystemValue("set_vipinfo_hide").Equals("1");

        List<DataControlField> formatCols2 = new List<DataControlField>();
        foreach (DataControlField item in formatCols)
        {
            BoundFieldEx bfield = item as BoundFieldEx;

            bool isHideCol = false;
            if (bfield != null && targetDt.Columns.IndexOf(bfield.HeaderText) != -1)
            {
                isHideCol = isHide;
            }

            if (isHideCol)
            {
                if (shieldCols.Contains(bfield.HeaderText))
                {
                    targetDt.Columns.Remove(bfield.HeaderText);
                    aExportCols.Remove(bfield.HeaderText);
                    formatCols2.Add(item);
                }
            }
        }

        // Fields are removed after the loop because a collection cannot change while foreach is
        // enumerating it.
        foreach (DataControlField item in formatCols2)
        {
            formatCols.Remove(item);
        }
        #endregion

        #region 剔除额外的列数据(未按格式显示的NPara的列才能导出)：
        // Iterates over an array snapshot so columns can be removed while looping. Only listed
        // headers and "行号" survive.
        DataColumn[] dCols = new DataColumn[targetDt.Columns.Count];
        targetDt.Columns.CopyTo(dCols, 0);
        foreach (DataColumn dc in dCols)
        {
            if (aExportCols.IndexOf(dc.ColumnName) == -1 && dc.ColumnName != "行号")
            {
                targetDt.Columns.Remove(dc.ColumnName);
            }

        }
        #endregion

        // Clone copies the schema but no rows. That is why each DataType can still be changed to
        // String, which lets formatted text be stored.
        DataTable dt = targetDt.Clone();
        dt.Clear();
        foreach (DataColumn dc in dt.Columns)
        {
            dc.DataType = typeof(String);
        }
        int number = 1;
        //开始循环导出
        foreach (DataRow dr in targetDt.Rows)
        {
            DataRow newdr = dt.NewRow();
            newdr.ItemArray = dr.ItemArray;
            // Overwrites the first column with 1, 2, 3 and so on. That column is "行号" when the
            // grid's template field comes first.
            newdr[0] = number++;
            foreach (DataControlField item in formatCols)
            {
                BoundFieldEx bfield = item as BoundFieldEx;
                // A field is reformatted only when it has a GlobalFormat and a non-empty value.
                // Otherwise the value copied through ItemArray stays as it is.
                if (bfield != null && bfield.GlobalFormat != GlobalFormatType.NoFormat && targetDt.Columns.Contains(item.HeaderText) && !string.IsNullOrEmpty(dr[item.HeaderText].ToString()))
                {

                    newdr[bfield.HeaderText] = Formatter(dr[bfield.HeaderText].ToString(), bfield.GlobalFormat, bfield.GlobalFormatString);
                }
                else
                {
                    HyperLinkFieldEx hfield = item as HyperLinkFieldEx;
                    if (hfield != null && hfield.GlobalFormat != GlobalFormatType.NoFormat && targetDt.Columns.Contains(item.HeaderText) && !string.IsNullOrEmpty(dr[item.HeaderText].ToString()))
                    {

                        newdr[hfield.HeaderText] = Formatter(dr[hfield.HeaderText].ToString(), hfield.GlobalFormat, hfield.GlobalFormatString);
                    }
                    else
                    {
                        TemplateFieldEx titem = item as TemplateFieldEx;
                        if (titem != null && titem.GlobalFormat != GlobalFormatType.NoFormat && targetDt.Columns.Contains(item.HeaderText) && !string.IsNullOrEmpty(dr[item.HeaderText].ToString()))
                        {

                            newdr[titem.HeaderText] = Formatter(dr[titem.HeaderText].ToString(), titem.GlobalFormat, titem.GlobalFormatString);
                        }
                    }
                }

            }
            dt.Rows.Add(newdr);
        }
        targetDt.AcceptChanges();
        dt.AcceptChanges();
        return dt;
    }

    /// <summary>
    /// Page method for the client-side Print() script. EnableSession is required to read Session
    /// here. It returns the JSON stored by btnPrint_Click, or null if no print has run.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["ProCode_Vip_VipInfo.PrintObj"];
    }

    #region 查询
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // When the box still shows the placeholder there is no keyword, so mode "0" is chosen and
        // the box is emptied.
        if (txtCardID.Text != "关键字可输入会员ID、会员卡号、姓名、其它ID号、联系电话、发卡门店进行查询")
        {
            //若查询是有值，进入查询的方式
            strQurey = "1";
        }
        else
        {
            strQurey = "0";

            txtCardID.Text = "";

        }
        // A new query always starts from the first page.
        gvVipInfoList.CurrentPageIndex = 0;
        gvVipInfoList.DataTableBing();    //数据绑定
        txtCardID.Focus();
    }
    #endregion 查询

    #region 列表设置保存
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int menuType = 1;
        // Opens the column settings window for this menu and operator, passing the grid and the
        // refresh button's client id.
        OpenColumnsSettingWindow(menuId, menuType, GVar.OperId, this.gvVipInfoList, this.Page, this.btnRefresh.ClientID,"VipInfo");
    }
    #endregion 列表设置保存

    protected void hidbtnNext_Click(object sender, EventArgs e)
    {
        // Moves one page forward from the grid's current index.
        index = this.gvVipInfoList.CurrentPageIndex + 1;
        if (index < 0)
        {
            index = 0;
        }
        this.gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();    //数据绑定
    }
    protected void hidbtnOn_Click(object sender, EventArgs e)
    {
        // On page 0 this gives -1, which the clamp below turns back into 0, so the grid stays on
        // the first page.
        index = this.gvVipInfoList.CurrentPageIndex - 1;
        if (index < 0)
        {
            index = 0;
        }
        this.gvVipInfoList.CurrentPageIndex = index;
        gvVipInfoList.DataTableBing();    //数据绑定
    }
}
