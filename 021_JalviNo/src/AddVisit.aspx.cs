/*
 * Builds a page for picking members across three search tabs and handing the picked rows back to
 * the page that opened it. Each tab has its own condition builder, grid and query. A search button
 * stores that tab's conditions in ViewState, and the grid's bind method reads them back, so later
 * page changes reuse the same filters. The OK button gathers checked rows from every grid that has
 * data into one table, stores it in Session["seldt"] and runs script in the parent. After each
 * postback, TabShowDiv and hidSelectID reopen the tab that was in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Domain;

public partial class ProCode_Visit_AddVisit : BasePage
{
    #region 成员

    /// <summary>
    /// Business-layer objects are created once per page instance; nearly all queries go through
    /// _rmVisitMaster.
    /// </summary>
    private RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    private RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    private BDBaseCodeBll _objBaseCodelBll = new BDBaseCodeBll();
    private RMVipVisitMasterBll _rmVisitMaster = new RMVipVisitMasterBll(); 

    /// <summary>
    /// Static, so it belongs to the class rather than to a request: the last first load that
    /// carried a Refreshid query value sets it for every later instance.
    /// </summary>
    public static string Refreshid = "noRefreshid";

  
    /// <summary>
    /// Returns the stored system setting, or "0" until Page_Load has saved it on the first request.
    /// The card-type lists and every condition builder read it.
    /// </summary>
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
    /// <summary>
    /// 指定会员查询条件
    /// </summary>
    public Dictionary<string, string> Condition1
    {
        // When nothing is stored, a fresh empty dictionary is returned but not saved, so changes
        // made to it are lost; assign through the setter to keep conditions.
        get
        {
            Dictionary<string, string> d = this.ViewState["Condition1"] as Dictionary<string, string>;
            if (d == null) d = new Dictionary<string, string>();
            return d;
        }
        set
        {
            ViewState["Condition1"] = value;
        }
    }
    /// <summary>
    /// 按销售查询条件
    /// </summary>
    public Dictionary<string, string> Condition2
    {
        get
        {
            Dictionary<string, string> d = this.ViewState["Condition2"] as Dictionary<string, string>;
            if (d == null) d = new Dictionary<string, string>();
            return d;
        }
        set
        {
            ViewState["Condition2"] = value;
        }
    }
    /// <summary>
    /// 按条件查询查询条件
    /// </summary>
    public Dictionary<string, string> Condition3
    {
        get
        {
            Dictionary<string, string> d = this.ViewState["Condition3"] as Dictionary<string, string>;
            if (d == null) d = new Dictionary<string, string>();
            return d;
        }
        set
        {
            ViewState["Condition3"] = value;
        }
    }
    #endregion
    /// <summary>
    /// All setup runs only on the first request; postbacks rely on ViewState and control state for
    /// the lists, dates and stored settings.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            BasePage.RegisterJs("TabShowDiv('divBlock1','btnAllVip');", Page);//默认选中第一个tab
            // Returning false from onclick cancels the button's postback, so ShowIsDiv decides
            // whether switching tabs also posts back.
            btnAllVip.Attributes.Add("onclick", "if(!ShowIsDiv(1,'btnAllVip')) return false;");
            btnSaleVip.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btnSaleVip')) return false;");
            btnPreVip.Attributes.Add("onclick", "if(!ShowIsDiv(3,'btnPreVip')) return false;");

            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"].ToString();
            }

            // This must run before the three GetVipType calls, because they pass VipManageByArea
            // to the card-type query.
            this.ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            GetVipType();
            GetVipType2();
            GetVipType3();

            // Sets the default sale date range to the last N days. A missing, non-numeric, zero or
            // negative setting falls back to 30. For example, "7" gives a range from seven days
            // ago to today, while "abc" or "-5" gives thirty days back.
            string day = PubClass.GetSystemValue("Report_Query_day");
            int days = 0;
            int.TryParse(day, out days);
            if (days<=0)
            {
                days = 30;
            }
            txtSaleDate.Text = DateTime.Now.AddDays(-days).ToString("yyyy-MM-dd");
            txtSaleDate.Text2 = DateTime.Now.ToString("yyyy-MM-dd");
            txtVipNo.Focus();

        }

    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        


    }

    /// <summary>
    /// Looks up the item name for the typed item number. The change causes a postback, so the sales
    /// tab is opened again and recorded in hidSelectID.
    /// </summary>
    protected void txtItemNo_TextChanged(object sender, EventArgs e)
    {
        this.txtItemName.Text = PubClass.GetBaseName(txtItemNo.Text.Trim(), EVMETOR.Common.BaseType.貨号);
        BasePage.RegisterJs("TabShowDiv('divBlock2','btnSaleVip');", Page);//按销售Tab
        hidSelectID.Text = "2";//触发“按销售”tab1
    }


    /// <summary>
    /// Only registers client script; the window is closed by the browser, not by server code.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("parent.close();", Page);
    
    }


    #region 按会员查询
     /// <summary>
     /// Fills the first tab's card-type list. The 全部 item is inserted at index 0 before the rows
     /// are added, so it stays first. Each row's second column is used as both text and value.
     /// </summary>
     public void GetVipType()
    {
        ddlVipType.Items.Insert(0, "全部");
        DataTable dt = _rmVisitMaster.GetVipCardType(BasePage.GVar.LoginBranchNo, this.VipManageByArea, BasePage.GVar.IsAreaOper, BasePage.GVar.CBranchAearNo);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            ddlVipType.Items.Add(dt.Rows[i][1].ToString());// 按名称
        }
        ddlVipType.SelectedIndex = 0;
    }

    /// <summary>
    /// Takes a snapshot of the filters into Condition1, then rebinds from page 0 so a new search
    /// never opens on a page number left over from an earlier one.
    /// </summary>
    protected void btnSelectVip_Click(object sender, EventArgs e)
    {
        
         Condition1 = GetConditions();
        gvVipInfo.CurrentPageIndex = 0;
        gvVipInfo.DataTableBing();
        BasePage.RegisterJs("TabShowDiv('divBlock1','btnAllVip');", Page);//全部会员
        hidSelectID.Text = "1";//触发“指定会员”tab1
    }
 
    /// <summary>
    /// Requires menuId in the request, because Trim on a missing value throws. Column settings for
    /// grid 1 are loaded, the paging model is read from the grid, the query fills it, and the
    /// result is written back to the grid.
    /// </summary>
    protected void gvVipInfo_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, this.gvVipInfo);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvVipInfo);
        queryVipInfo1(pageModel,Condition1);
        ColumnsSetting.SetPagingModel(pageModel, gvVipInfo);
    }

    private void queryVipInfo1(PagingBase pageModel, Dictionary<string, string> conditions)
    {
        _rmVisitMaster.GetVipInfo(pageModel, conditions);
    }


    /// <summary>
    /// Each key is added once with Add, so a repeated key would throw. GetDataGrantConditions may
    /// add further keys after the fixed ones.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();

        if (!string.IsNullOrEmpty(txtBranch.objNo.Text.Trim()))
        {
            conditions.Add("branch_no", txtBranch.objNo.Text.Trim());
        }

        // card_type is always present when the list has a value: choosing 全部 gives card_type = "",
        // and any other choice gives its text. vip_sex is handled the same way below, except that
        // an empty selected value leaves the key out.
        if (!string.IsNullOrEmpty(ddlVipType.SelectedValue))
        {
            string VipType = "";
            if (ddlVipType.SelectedValue.Equals("全部"))
            {
                VipType = "";
            }
            else
            {
                VipType = ddlVipType.SelectedItem.Text.Trim().ToString();
            }
            conditions.Add("card_type", VipType);
        }
        if (!string.IsNullOrEmpty(ddlSex.SelectedValue.Trim()))
        {
            string VipSex = "";
            if (ddlSex.SelectedValue.Equals("全部"))
            {
                VipSex = "";
            }
            else
            {
                VipSex = ddlSex.SelectedItem.Text.Trim().ToString();
               
            }
            conditions.Add("vip_sex", VipSex);
        }
        
        if (txtVipNo.Text.Trim() != "")
        {
            conditions.Add("card_no", txtVipNo.Text.Trim());
        }

        // These session values are added after the form filters and on every search, so each query
        // is scoped to the operator, branch and area of the current login.
        conditions.Add("IsVipOnly", BasePage.GVar.IsVipOnly);
        // BranchArea is added only for an area operator logged in at branch "0000". For example,
        // an area operator at branch "0102" gets no BranchArea key.
        if (BasePage.GVar.IsAreaOper && BasePage.GVar.LoginBranchNo.Equals("0000"))
        {
            conditions.Add("BranchArea", BasePage.GVar.CBranchAearNo);
        }
        conditions.Add("LoginBranchNo", BasePage.GVar.LoginBranchNo);
        conditions.Add("VipManageByArea", this.VipManageByArea);
        conditions.Add("IsAreaOper", BasePage.GVar.IsAreaOper ? "1" : "0");
        conditions.Add("CBranchAearNo", BasePage.GVar.CBranchAearNo);
        conditions.Add("TradeType", BasePage.GVar.TradeType);
        conditions.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
        conditions.Add("sale_id", BasePage.GVar.Sale_id);
        conditions.Add("oper_id", BasePage.GVar.OperId);
        GetDataGrantConditions(ref conditions);
        return conditions;
    }

    #endregion

    //选择查询出所选择的会员
    protected void btnSelectOK_Click(object sender, EventArgs e)
    {

        // Every tab whose grid has been bound adds its picks to the same dtSel, in the order tab
        // 1, 2, 3. The empty check after each tab sees the running total and runs only in the last
        // bound tab, so the alert is raised only when nothing has been chosen in any tab.
        string Refreshid = Request.QueryString["Refreshid"];
        // The six columns are strings by default, and their names match the grid cells 1 to 6 that
        // getSelectedDt copies.
        DataTable dtSel = new DataTable();
        DataColumn col_card_id = new DataColumn();
        DataColumn col_card_no = new DataColumn();
        DataColumn col_vip_name = new DataColumn();
        DataColumn col_vip_sex = new DataColumn();
        DataColumn col_vip_tel = new DataColumn();
        DataColumn col_mobile = new DataColumn();

        col_card_id.ColumnName = "card_id";
        col_card_no.ColumnName = "card_no";
        col_vip_name.ColumnName = "vip_name";
        col_vip_sex.ColumnName = "vip_sex";
        col_vip_tel.ColumnName = "vip_tel";
        col_mobile.ColumnName = "mobile";
        dtSel.Columns.Add(col_card_id);
        dtSel.Columns.Add(col_card_no);
        dtSel.Columns.Add(col_vip_name);
        dtSel.Columns.Add(col_vip_sex);
        dtSel.Columns.Add(col_vip_tel);
        dtSel.Columns.Add(col_mobile);

        //指定会员tab
        if (gvVipInfo.DtSource != null)
        {
            // The header checkbox in cell 0 chooses the source. When it is checked, the whole
            // query result is used; otherwise, only the rows shown on the current grid page are
            // used.
            CheckBox allbox = gvVipInfo.HeaderRow.Cells[0].FindControl("chkColorAll") as CheckBox;
            DataTable dtVipSel;
            if (allbox.Checked)
            {
               
                //绑定整个gridview
                EVMETOR.ISHOP4.MODEL.PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfo);
                // The flag is set on the model read from the grid, and ResultDt after the query
                // becomes the source for the selection, in place of the single page the grid
                // holds.
                pageModel.GeAllData = true;
                queryVipInfo1(pageModel,Condition1);
                dtVipSel = pageModel.ResultDt;
               
            }
            else
            {
                dtVipSel = gvVipInfo.DtSource;
                
            }
            // dtSel is shared with the later tabs, so rows from this tab stay in it while the next
            // tabs add theirs.
            getSelectedDt(gvVipInfo, dtVipSel, dtSel, allbox.Checked);
            if (dtSel.Rows.Count == 0 && gvVipInfo2.DtSource == null && gvVipInfo3.DtSource == null)
            {
                BasePage.Alert("请选择会员!", Page);
                BasePage.RegisterJs("TabShowDiv('divBlock1','btnAllVip');", Page);//指定会员tab
                hidSelectID.Text = "1";//触发“指定会员”tab
                return;
            }
            else if (dtSel.Rows.Count > 0)
            {             
                // Clicks hidBtn in the parent modal's document inside try/catch, so an error there
                // does not stop parent.close() from running.
                BasePage.RegisterJs2("myjs1", "try{Doc.parentModalDialog().document.getElementById('hidBtn').click();}catch(e){}parent.close();", Page);
              
            }
        }

        //按销售tab
        if (gvVipInfo2.DtSource != null)
        {
            // Same steps as the first tab, using grid 2, Condition2 and the sales query.
            CheckBox allbox = gvVipInfo2.HeaderRow.Cells[0].FindControl("chkColorAll") as CheckBox;
            DataTable dtVipSel;
            if (allbox.Checked)
            {

                //绑定整个gridview
                EVMETOR.ISHOP4.MODEL.PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfo2);
                pageModel.GeAllData = true;
                queryVipInfo2(pageModel, Condition2);
                dtVipSel = pageModel.ResultDt;

            }
            else
            {
                dtVipSel = gvVipInfo2.DtSource;

            }
            getSelectedDt(gvVipInfo2, dtVipSel, dtSel,allbox.Checked);
            
            // Only grid 3 is checked here, because when grid 3 has data its own block runs next
            // and repeats the empty check on the combined table.
            if (dtSel.Rows.Count == 0 && gvVipInfo3.DtSource == null)
            {
                BasePage.Alert("请选择会员!", Page);
                BasePage.RegisterJs("TabShowDiv('divBlock2','btnSaleVip');", Page);//按销售tab
                hidSelectID.Text = "2";//触发“按销售”tab
                return;
            }
            else if (dtSel.Rows.Count > 0)
            {
                BasePage.RegisterJs2("myjs1", "try{Doc.parentModalDialog().document.getElementById('hidBtn').click();}catch(e){}parent.close();", Page);

            }
        }


        //按条件查询tab
        if (gvVipInfo3.DtSource != null)
        {
            // Last tab: it has no later tab to defer to, so an empty combined table always raises
            // the alert here.
            CheckBox allbox = gvVipInfo3.HeaderRow.Cells[0].FindControl("chkColorAll") as CheckBox;
            DataTable dtVipSel;
            if (allbox.Checked)
            {

                //绑定整个gridview
                EVMETOR.ISHOP4.MODEL.PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfo3);
                pageModel.GeAllData = true;
                queryVipInfo3(pageModel, Condition3);
                dtVipSel = pageModel.ResultDt;
            }
            else
            {
                dtVipSel = gvVipInfo3.DtSource;
            }
            getSelectedDt(gvVipInfo3, dtVipSel, dtSel, allbox.Checked);
            if (dtSel.Rows.Count == 0)
            {
                BasePage.Alert("请选择会员!", Page);
                BasePage.RegisterJs("TabShowDiv('divBlock3','btnPreVip');", Page);//按条件查询
                hidSelectID.Text = "3";//触发“按条件查询”tab
                return;
            }
            else
            {
                BasePage.RegisterJs2("myjs1", "try{Doc.parentModalDialog().document.getElementById('hidBtn').click();}catch(e){}parent.close();", Page);

            }
        }
    }

    /// <summary>
    /// Adds the chosen rows of one grid to targetDt and stores targetDt in Session["seldt"].
    /// Session is written only when rows are merged or added, so if nothing new is picked it keeps
    /// what it held before.
    /// </summary>
    public void getSelectedDt(GridViewEx gvList, DataTable sourceDt, DataTable targetDt,bool isCheckedAll)
    {
        if (isCheckedAll)
        {
            // Merge appends every source row with no card_id check, and may add source columns
            // that targetDt lacks. Only the per-row path below removes duplicates.
            targetDt.Merge(sourceDt);
            Session["seldt"] = targetDt;//存入session中
        }
        else
        {
            // Walks only the rows rendered on the current grid page, reading cell 0's chkColor and
            // text cells 1 to 6. The &nbsp; text that empty cells render is removed before use.
            for (int i = 0; i < gvList.Rows.Count; i++)
            {
                CheckBox chk = gvList.Rows[i].Cells[0].FindControl("chkColor") as CheckBox;
                // Rows whose card_id cell is blank or only "&nbsp;" are skipped even when checked.
                if (chk.Checked&&!string.IsNullOrEmpty(gvList.Rows[i].Cells[1].Text.ToString().Replace("&nbsp;", "").Trim()))
                {
                   
                        //判断是否包含，包含则不添加，不包含则添加
                        DataRow[] drSelected1 = targetDt.Select("card_id ='" + gvList.Rows[i].Cells[1].Text.ToString().Replace("&nbsp;", "").Trim() + "'");
                       
                        // A card_id already in targetDt, from this grid or from an earlier tab, is
                        // skipped. For example, card "A" checked in tab 1 and in tab 2 is added
                        // once.
                        if (drSelected1.Length == 0)
                        {
                            DataRow dr = targetDt.NewRow();

                           // The row is attached before its fields are set; this works because
                           // every column accepts null until the values are written.
                           targetDt.Rows.Add(dr);
                            dr["card_id"] = gvList.Rows[i].Cells[1].Text.ToString().Replace("&nbsp;", "").Trim();
                            dr["card_no"] = gvList.Rows[i].Cells[2].Text.ToString().Replace("&nbsp;", "").Trim();
                            dr["vip_name"] = gvList.Rows[i].Cells[3].Text.ToString().Replace("&nbsp;", "").Trim();
                            dr["vip_sex"] = gvList.Rows[i].Cells[4].Text.ToString().Replace("&nbsp;", "").Trim();
                            dr["vip_tel"] = gvList.Rows[i].Cells[5].Text.ToString().Replace("&nbsp;", "").Trim();
                            dr["mobile"] = gvList.Rows[i].Cells[6].Text.ToString().Replace("&nbsp;", "").Trim();
                            Session["seldt"] = targetDt;//存入session中
                    }
                    
                }
               

            }

        }
    }

    #region 按销售查询

    /// <summary>
    /// Same as GetVipType but fills the sales tab's card-type list.
    /// </summary>
    public void GetVipType2()
    {
        ddlVip2.Items.Insert(0, "全部");
        DataTable dt = _rmVisitMaster.GetVipCardType(BasePage.GVar.LoginBranchNo, this.VipManageByArea, BasePage.GVar.IsAreaOper, BasePage.GVar.CBranchAearNo);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            ddlVip2.Items.Add(dt.Rows[i][1].ToString());
        }
        ddlVip2.SelectedIndex = 0;
    }

    /// <summary>
    /// Same card-type and sex rules as GetConditions, plus branch, item class, brand, item number
    /// and the sale date range. Each of these is added only when its box is not blank.
    /// </summary>
    private Dictionary<string, string> GetConditions2()
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        //判断卡类型
       
        if (!string.IsNullOrEmpty(ddlVip2.SelectedValue))
        {
            string VipType = "";
            if (ddlVip2.SelectedValue.Equals("全部"))
            {
                VipType = "";
            }
            else
            {
                VipType = ddlVip2.SelectedItem.Text.Trim().ToString();
            }
            conditions.Add("card_type", VipType);
        }
        if (!string.IsNullOrEmpty(ddlSex2.SelectedValue.Trim()))
        {
            string VipSex = "";
            if (ddlSex2.SelectedValue.Equals("全部"))
            {
                VipSex = "";
            }
            else
            {
                VipSex = ddlSex2.SelectedItem.Text.Trim().ToString();
            }
            conditions.Add("vip_sex", VipSex);
        }

        if (!string.IsNullOrEmpty(txtBranch2.objNo.Text.Trim()))
        {
            conditions.Add("branch_no", txtBranch2.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtItemCls.objNo.Text.Trim()))
        {
            conditions.Add("item_cls", txtItemCls.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtBrand.objNo.Text.Trim()))
        {
            conditions.Add("item_brand", txtBrand.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtItemNo.Text.Trim()))
        {
            conditions.Add("item_no", txtItemNo.Text.Trim());
        }
        // Text holds the start date and Text2 the end date; Page_Load pre-fills both.
        if (!string.IsNullOrEmpty(txtSaleDate.Text.Trim()))
        {
            conditions.Add("begindate", txtSaleDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtSaleDate.Text2.Trim()))
        {
            conditions.Add("enddate", txtSaleDate.Text2.Trim());
        }
        conditions.Add("IsVipOnly", BasePage.GVar.IsVipOnly);
        if (BasePage.GVar.IsAreaOper && BasePage.GVar.LoginBranchNo.Equals("0000"))
        {
            conditions.Add("BranchArea", BasePage.GVar.CBranchAearNo);
        }
        //允许超机构帮客户取货 
        string vip_otherbranch_qty = PubClass.GetSystemValue("vip_otherbranch_qty", "0");
        // The system setting is read on each search, defaulting to "0", and passed to the query as
        // a string.
        conditions.Add("vip_otherbranch_qty", vip_otherbranch_qty);

        conditions.Add("LoginBranchNo", BasePage.GVar.LoginBranchNo);
        conditions.Add("VipManageByArea", this.VipManageByArea);
        conditions.Add("IsAreaOper", BasePage.GVar.IsAreaOper ? "1" : "0");
        conditions.Add("CBranchAearNo", BasePage.GVar.CBranchAearNo);
        conditions.Add("TradeType", BasePage.GVar.TradeType);
        conditions.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
        conditions.Add("sale_id", BasePage.GVar.Sale_id);
        conditions.Add("oper_id", BasePage.GVar.OperId);
        GetDataGrantConditions(ref conditions);
        return conditions;
    }

    /// <summary>
    /// Same steps as gvVipInfo_Bind, using settings slot 2, grid 2, Condition2 and the sales query.
    /// </summary>
    protected void gvVipInfo2_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 2, BasePage.GVar.OperId, this.gvVipInfo2);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfo2);
        queryVipInfo2(pageModel, Condition2);
        ColumnsSetting.SetPagingModel(pageModel, gvVipInfo2);
    }

    private void queryVipInfo2(PagingBase pageModel,Dictionary<string,string> conditions)
    {
        _rmVisitMaster.GetVipInfo2(pageModel, conditions);
    }

    /// <summary>
    /// Opens tab 2 first, then stores the new conditions and rebinds grid 2 from page 0.
    /// </summary>
    protected void btnSelectVip2_Click(object sender, EventArgs e)
    {
       
        BasePage.RegisterJs("TabShowDiv('divBlock2','btnSaleVip');", Page);//按销售查询
        hidSelectID.Text = "2";//触发“按销售查询”tab2
        Condition2 = GetConditions2();
        gvVipInfo2.CurrentPageIndex = 0;
        gvVipInfo2.DataTableBing();


    }
    #endregion

    #region 按条件查询

    /// <summary>
    /// Opens tab 3, then stores a new Condition3 snapshot and rebinds grid 3 from page 0.
    /// </summary>
    protected void btnVipPre_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("TabShowDiv('divBlock3','btnPreVip');", Page);//按条件查询
        hidSelectID.Text = "3";//触发“按条件查询”tab3
       
            Condition3 = GetConditions3();
            gvVipInfo3.CurrentPageIndex = 0;
            gvVipInfo3.DataTableBing();

    }

    /// <summary>
    /// Same as GetVipType but fills the conditions tab's card-type list.
    /// </summary>
    public void GetVipType3()
    {
        ddlVipType3.Items.Insert(0, "全部");
        DataTable dt = _rmVisitMaster.GetVipCardType(BasePage.GVar.LoginBranchNo, this.VipManageByArea, BasePage.GVar.IsAreaOper, BasePage.GVar.CBranchAearNo);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            ddlVipType3.Items.Add(dt.Rows[i][1].ToString());// 按名称
        }
        ddlVipType3.SelectedIndex = 0;
    }

    /// <summary>
    /// Same steps as gvVipInfo_Bind, using settings slot 3, grid 3 and Condition3; the query is
    /// chosen by radio button in queryVipInfo3.
    /// </summary>
    protected void gvVipInfo3_Bind()
    {
       
          ColumnsSetting.GetSettings(Request["menuId"].Trim(), 3, BasePage.GVar.OperId, this.gvVipInfo3);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvVipInfo3);
        queryVipInfo3(pageModel, Condition3);
        ColumnsSetting.SetPagingModel(pageModel, gvVipInfo3);
    }

    /// <summary>
    /// Checks the five radio buttons in a fixed order and runs only the first checked one's query.
    /// If none is checked, no query runs and pageModel is left as it came.
    /// </summary>
    private void queryVipInfo3(PagingBase pageModel, Dictionary<string, string> conditions)
    {
        if (rdoVipBirth.Checked)
        {
            _rmVisitMaster.GetVipInfo3ByBirth(pageModel, conditions);
            BasePage.RegisterJs("TabShowDiv('divBlock3','btnPreVip');", Page);//按条件查询
            hidSelectID.Text = "3";//触发“按条件查询”tab3

        }
        else if (rdoVipSale.Checked)
        {
            _rmVisitMaster.GetVipInfo3BySaleDay(pageModel, conditions);
            BasePage.RegisterJs("TabShowDiv('divBlock3','btnPreVip');", Page);//按条件查询
            hidSelectID.Text = "3";//触发“按条件查询”tab3
        }
        else if (rdoVipMoney.Checked)
        {
            _rmVisitMaster.GetVipInfo3BySaleMoney(pageModel, conditions);
            BasePage.RegisterJs("TabShowDiv('divBlock3','btnPreVip');", Page);//按条件查询
            hidSelectID.Text = "3";//触发“按条件查询”tab3

        }
        else if (rdoVipScore.Checked)
        {
            _rmVisitMaster.GetVipInfo3BySaleScore(pageModel, conditions);
            BasePage.RegisterJs("TabShowDiv('divBlock3','btnPreVip');", Page);//按条件查询
            hidSelectID.Text = "3";//触发“按条件查询”tab3

        }
        else if (rdoVipNew.Checked)
        {
            _rmVisitMaster.GetVipInfo3ByNew(pageModel, conditions);
            BasePage.RegisterJs("TabShowDiv('divBlock3','btnPreVip');", Page);//按条件查询
            hidSelectID.Text = "3";//触发“按条件查询”tab3
        }
       
    }

    /// <summary>
    /// Builds the common filters, then one pair of keys per criterion. A criterion whose radio is
    /// not checked always gets "0". A checked criterion with a blank box gets no key at all.
    /// </summary>
    private Dictionary<string, string> GetConditions3()
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        //判断卡类型

        if (!string.IsNullOrEmpty(ddlVipType3.SelectedValue))
        {
            string VipType = "";
            if (ddlVipType3.SelectedValue.Equals("全部"))
            {
                VipType = "";
            }
            else
            {
                VipType = ddlVipType3.SelectedItem.Text.Trim().ToString();
            }
            conditions.Add("card_type", VipType);
        }
        if (!string.IsNullOrEmpty(ddlSex3.SelectedValue.Trim()))
        {
            string VipSex = "";
            if (ddlSex3.SelectedValue.Equals("全部"))
            {
                VipSex = "";
            }
            else
            {
                VipSex = ddlSex3.SelectedItem.Text.Trim().ToString();
            }
            conditions.Add("vip_sex", VipSex);
        }

        if (!string.IsNullOrEmpty(txtBranch3.objNo.Text.Trim()))
        {
            conditions.Add("branch_no", txtBranch3.objNo.Text.Trim());
        }
       
   
            // Example: with rdoVipSale checked and "90" typed, sale_day = "90", and birth_day,
            // sale_money, sale_score, new_day and last_day are all "0".
            if (rdoVipBirth.Checked)
            {
                if (!string.IsNullOrEmpty(txtVipBirth.Text.Trim()))
                {
                    conditions.Add("birth_day", txtVipBirth.Text.Trim());
                }
            }
            else
            {
                //必须保证调用存储过程是有参数，所以设置默认参数给存储
                conditions.Add("birth_day", "0");
            }
            if (rdoVipSale.Checked)
            {
                if (!string.IsNullOrEmpty(txtVipSale.Text.Trim()))
                {
                    conditions.Add("sale_day", txtVipSale.Text.Trim());
                }
            }
            else
            {
                //必须保证调用存储过程是有参数，所以设置默认参数给存储
                conditions.Add("sale_day", "0");
            }

            if (rdoVipMoney.Checked)
            {
                if (!string.IsNullOrEmpty(txtVipMoney.Text.Trim()))
                {
                    conditions.Add("sale_money", txtVipMoney.Text.Trim());
                }
            }
            else
            {
                //必须保证调用存储过程是有参数，所以设置默认参数给存储
                conditions.Add("sale_money", "0");
            }

            if (rdoVipScore.Checked)
            {
                if (!string.IsNullOrEmpty(txtVipScore.Text.Trim()))
                {
                    conditions.Add("sale_score", txtVipScore.Text.Trim());
                }
            }
            else
            {
                //必须保证调用存储过程是有参数，所以设置默认参数给存储
                conditions.Add("sale_score", "0");
            }

            // new_day and last_day are added together only when txtVipNew has text; last_day may
            // then be an empty string if txtVipLast is blank.
            if (rdoVipNew.Checked)
            {
                if (!string.IsNullOrEmpty(txtVipNew.Text.Trim()))
                {
                    conditions.Add("new_day", txtVipNew.Text.Trim());
                    conditions.Add("last_day", txtVipLast.Text.Trim()); 
                }
               
            }
            else
            {
                //必须保证调用存储过程是有参数，所以设置默认参数给存储
                conditions.Add("new_day", "0");
                conditions.Add("last_day", "0"); 
                
            }
       




        // The same session-based scoping keys as in GetConditions2 follow, so all three tabs share
        // the operator, branch and data-grant limits.
        conditions.Add("IsVipOnly", BasePage.GVar.IsVipOnly);
        if (BasePage.GVar.IsAreaOper && BasePage.GVar.LoginBranchNo.Equals("0000"))
        {
            conditions.Add("BranchArea", BasePage.GVar.CBranchAearNo);
        }
        //允许超机构帮客户取货
        string vip_otherbranch_qty = PubClass.GetSystemValue("vip_otherbranch_qty", "0");
        conditions.Add("vip_otherbranch_qty", vip_otherbranch_qty);
        conditions.Add("LoginBranchNo", BasePage.GVar.LoginBranchNo);
        conditions.Add("VipManageByArea", this.VipManageByArea);
        conditions.Add("IsAreaOper", BasePage.GVar.IsAreaOper ? "1" : "0");
        conditions.Add("CBranchAearNo", BasePage.GVar.CBranchAearNo);
        conditions.Add("TradeType", BasePage.GVar.TradeType);
        conditions.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
        conditions.Add("sale_id", BasePage.GVar.Sale_id);
        conditions.Add("oper_id", BasePage.GVar.OperId);
        GetDataGrantConditions(ref conditions);
        return conditions;

     
    }
   
       

    #endregion
    protected void rdoVipBirth_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected void rdoVipSale_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected void rdoVipMoney_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected void rdoVipScore_CheckedChanged(object sender, EventArgs e)
    {
    }
    
}
