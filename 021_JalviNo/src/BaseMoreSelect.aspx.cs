/*
 * Code-behind for a multi-select popup that lists one kind of master data: brands, item classes,
 * zones, count plans, VIP or stored-value types, branches or suppliers. The kind comes from the
 * type_no query value and defaults to Brand. Page_Load sets the title and search-box behaviour for
 * that kind, asks gvList to rebind, then ticks rows whose id is in a '|'-separated list.
 * gvList_Bind picks the BLL query for the kind and renames its key and name columns to code_id and
 * code_name, so one grid layout serves every kind. Branch lists also pass through
 * ChainStoreRightFilter and the page's DataGrantBranch condition before binding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using AjaxControlToolkit;
using EVMETOR.WebControlBasePage;

public partial class CommonPage_BaseMoreSelect : BasePage
{
    //用来放款单号
    public static string getVal = "";
    //用来放配送中心
    public static string getDeliveryID = "";
    /// <summary>
    /// 页加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        //获取"关键字可输入机构编号/名称、区域编号进行查询"的颜色
        if (this.txtQuery.Text == "关键字可输入机构编号/名称、区域编号进行查询")
        {
            // The prompt text works as a hint: while the box still holds it, it is drawn silver,
            // and anything else turns black. This runs on every request, so postbacks keep the
            // right colour.
            this.txtQuery.ForeColor = Color.Silver;
        }
        else
        {
            this.txtQuery.ForeColor = Color.Black;
        }
        if (!IsPostBack)
        {
            /*获取页面类型*/
            string pageType = Request.QueryString["type_no"];
            // Brand is the default here and in gvList_Bind; both defaults must agree, or the title
            // and the listed data would describe different kinds.
            if (string.IsNullOrEmpty(pageType))
                pageType = "Brand"; //默认为品牌

            /*改变标题*/
            if (pageType == "Brand")
                this.Title = "品牌选择";
            else if (pageType == "Cls")
                this.Title = "类别选择";
            else if (pageType == "JCType")
                this.Title = "计次方案类型选择";
            else if (pageType == "JC")
                this.Title = "计次方案选择";
            else if (pageType == "Zone")
            {
                this.Title = "区域选择";
                string id = Request.QueryString["id"];
                string deliveryId = Request.QueryString["deliveryId"];
                // Convert.ToInt32 turns a missing operType into 0, but a non-numeric value throws
                // FormatException.
                int operType = Convert.ToInt32(Request.QueryString["operType"]);
                // A missing id falls back to -100 and a missing deliveryId to %, the same defaults
                // the preselection step and gvList_Bind use.
                if (string.IsNullOrEmpty(id))
                    id = "-100";
                if (string.IsNullOrEmpty(deliveryId))
                    deliveryId = "%";
                CommonPage_BaseMoreSelect.getVal = id.Trim();
                CommonPage_BaseMoreSelect.getDeliveryID = deliveryId;
                
            }
            else if (pageType == "VipType" || pageType == "SavType")
                this.Title = "会员等级选择";
            else if (pageType== "Branch")
            {
                this.Title = "分店选择";
                #region 机构查询框样式
                // For branches the query box starts filled with the prompt text. The onfocus and
                // onblur handlers pass that same text to the client functions cls and res, and
                // gvList_Bind treats it as an empty search.
                this.txtQuery.ForeColor = Color.Silver;
                this.txtQuery.Attributes.Add("onfocus", "cls('txtQuery','关键字可输入机构编号/名称、区域编号进行查询');this.select();");
                this.txtQuery.Attributes.Add("onblur", "res('txtQuery','关键字可输入机构编号/名称、区域编号进行查询')");
                this.txtQuery.Text = "关键字可输入机构编号/名称、区域编号进行查询";
                #endregion
            }
            else if (pageType == "Supcust")
                this.Title = "供应商选择";
            hidTypeNo.Text = pageType; //为本页类型赋值
            // Pressing Enter (keyCode 13) in the search box clicks the hidden hidQuery button, so
            // the grid rebinds through hidQuery_OnClick; return false stops the browser's own
            // Enter handling.
            this.txtQuery.Attributes.Add("onkeydown", "if(event.keyCode == 13) { $('#" + this.hidQuery.ClientID + "').click();return false;}");//当文本框按键时响应
            // The grid must be bound before the preselection loop below, because that loop walks
            // gvList.Rows.
            this.gvList.DataTableBing();

            #region 将已经被选中的行选中
            // Only Zone has a preselection list. For other kinds val stays empty, and Split
            // returns one empty string, which matches only a row whose third cell text is empty.
            string val = "";
            if (pageType == "Zone")
                val = string.IsNullOrEmpty(Request.QueryString["id"]) ? "-100" : Request.QueryString["id"].Trim();
            //找到分割当前值的分割符
            string[] text = val.Split(new char[] { '|' });
            //声明一个变量为一行的数据ID
            string strId = "";
            //循环查询出当前有多少行
            for (int i = 0; i < this.gvList.Rows.Count; i++)
            {
                //第二列为id
                strId =Convert.ToString( this.gvList.Rows[i].Cells[2].Text.Trim());
                //循环当前分割出来的ID
                for (int s = 0; s < text.Length; s++)
                {
                    //如果相等选中
                    if (text[s] == strId)
                    {
                        // Cells[2] is the third column. For example, id=03|07 splits into 03 and
                        // 07, and every row whose third cell reads 07 gets its CheckBox1 ticked.
                        CheckBox box = (CheckBox)this.gvList.Rows[i].FindControl("CheckBox1");
                        box.Checked = true;
                    }
                }
            }
            #endregion
        }

    }

    /// <summary>
    /// 查询按钮click事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // Rebinds with the current search text; it is reached by a click on hidQuery, including
        // the one the Enter-key handler fires.
        this.gvList.DataTableBing();//执行查询
    }
    /// <summary>
    /// 综合查询列表绑定
    /// </summary>
    protected void gvList_Bind()
    {
        //获取页面类型
        string pageType = Request.QueryString["type_no"];
        if (string.IsNullOrEmpty(pageType))
            pageType = "Brand"; //默认为品牌

        string pagetype = SIString.TryStr(Request.QueryString["pagetype"]);
        DataTable dt = null;
        // ht is filled only on the branch and supplier paths: by GetDataGrantConditions, and for
        // suppliers also by the operator's session values.
        Dictionary<string, string> ht = new Dictionary<string, string>();
        if (pageType == "Brand")//品牌
        {
            BDItemBrandBll bll = new BDItemBrandBll();
            // Brand and supplier searches wrap the text in % on both sides; the other kinds pass
            // the trimmed text unchanged to their BLL calls.
            dt = bll.SelectBrand(GVar.ItemBrandDataGrant, "%" + this.txtQuery.Text.Trim() + "%");
            // Each kind renames its own id and name columns to code_id and code_name. If a BLL
            // result lacks the source column, the Columns indexer returns null and the rename
            // throws.
            dt.Columns["item_brand"].ColumnName = "code_id";
            dt.Columns["item_brandname"].ColumnName = "code_name";
        }
        else if (pageType == "Cls")//类别
        {
            BDItemClsBll bll = new BDItemClsBll();
            dt = bll.SelectTable(this.txtQuery.Text.Trim(), GVar.ItemClsDataGrant);
            dt.Columns["item_clsno"].ColumnName = "code_id";
            dt.Columns["item_clsname"].ColumnName = "code_name";
        }
        else if (pageType == "Zone")//区域
        {
            BDSupcustClsBll bll = new BDSupcustClsBll();
            string deliveryID = string.IsNullOrEmpty(Request.QueryString["deliveryId"]) ? "%" : Request.QueryString["deliveryId"];
           // 页面类型 0/1/2 分别表示 生成/修补配送单/配送排单
            int operType = Convert.ToInt32(Request.QueryString["operType"]); 
            dt = bll.SelectTable2(this.txtQuery.Text.Trim(), deliveryID.Trim(), operType);
            dt.Columns["supcust_clsno"].ColumnName = "code_id";
            dt.Columns["supcust_clsname"].ColumnName = "code_name";
        }
        else if (pageType == "JCType")//计次方案类型
        {
            BDBaseCodeBll bll = new BDBaseCodeBll();
            dt = bll.GetAllCode("JC", this.txtQuery.Text.Trim(),"");
        }
        else if (pageType == "JC")//计次方案
        {
            RmVipStoredInfoBll bll = new RmVipStoredInfoBll();
            dt = bll.SelectJC(this.txtQuery.Text.Trim(), "");
            
            dt.Columns["server_no"].ColumnName = "code_id";
            dt.Columns["server_name"].ColumnName = "code_name";
        }
        else if (pageType == "VipType")//会员类型
        {
            RMVipTypeBll bll = new RMVipTypeBll();
            dt = bll.SelectTable(this.txtQuery.Text.Trim());
            dt.Columns["type_id"].ColumnName = "code_id";
            dt.Columns["type_name"].ColumnName = "code_name";
        }
        else if (pageType == "SavType")//储值方案
        {
            RMVipTypeBll bll = new RMVipTypeBll();
            dt = bll.SelectSavTable(this.txtQuery.Text.Trim());
            dt.Columns["type_id"].ColumnName = "code_id";
            dt.Columns["type_name"].ColumnName = "code_name";
        }
        else
        {
            #region 门店选择

            // Any type containing Branch lands here, such as AllBranch, BranchPX, OpenedBranch or
            // AllBranchStock. A type matching no check at all leaves dt null and ends in the
            // exception below.
            if (pageType.Contains("Branch"))
            {
                BDBranchInfoBll bllbusi = new BDBranchInfoBll();
                string strText = "";
                // The prompt text counts as no filter, so strText stays empty until the user types
                // something else.
                if (this.txtQuery.Text.Trim() != "关键字可输入机构编号/名称、区域编号进行查询")
                {
                    strText = this.txtQuery.Text.Trim();
                }
                //判断是否查询所有门店
                dt = bllbusi.SelectBranch();
                if (pageType == "AllBranch")
                {
                    dt = bllbusi.NewSelectBranch(strText);
                }
                else if (pageType == "BranchPX")
                {
                    // SelectBranch2 takes the search text plus a ready-quoted, comma-separated
                    // code list; these variants differ only in which codes they pass.
                    dt = bllbusi.SelectBranch2(strText, "'0','1','3','8','2'");
                }
                else if (pageType == "BranchNoZB")//自配门店
                {
                    dt = bllbusi.SelectBranch2(strText, "'1','3','8'");
                }
                else if (pageType == "BranchNo")//非自配门店
                {
                    dt = bllbusi.SelectBranch2(strText, "'0','3','8'");
                }
                else if (pageType == "OpenedBranchNoZB")//可以访问的营业门店-非自配门店
                {
                    // Clone copies only the schema, Select applies the filter, and ImportRow
                    // copies each match, so the original table is untouched. isnull turns a null
                    // IsClose into '0', so null, '0' and empty rows are kept and '1' is dropped.
                    dt = bllbusi.SelectBranch2(strText, "'1','3','8'");
                    DataTable dtNew = dt.Clone();
                    DataRow[] drOpenedBranch = dt.Select(" isnull(IsClose,'0')='0' or IsClose=''");
                    foreach (DataRow drBranch in drOpenedBranch)
                    {
                        dtNew.ImportRow(drBranch);
                    }
                    dt = dtNew;

                }
                else if (pageType == "OpenedBranchNoZBCert")//电子凭证推送选择配送点
                {
                    string branchType = "'1','3','8'";
                    // When the enable_hq_pos system value is 1 (default 0), code 0 joins the list.
                    if (PubClass.GetSystemValue("enable_hq_pos", "0") == "1")
                    {
                        branchType = "'0','1','3','8'";
                    }
                    dt = bllbusi.SelectBranch2(strText, branchType);
                    DataTable dtNew = dt.Clone();
                    DataRow[] drOpenedBranch = dt.Select(" IsClose='0' or IsClose='' or IsClose=null");
                    foreach (DataRow drBranch in drOpenedBranch)
                    {
                        dtNew.ImportRow(drBranch);
                    }
                    dt = dtNew;
                }
                else if (pageType == "AllBranchStock")
                {
                    dt = bllbusi.SelectBranchStock(strText);
                }
                else
                {
                    // Every other Branch-containing type, OpenedBranch included, uses this default
                    // code list.
                    dt = bllbusi.SelectBranch2(strText, "'0','1','3','8'");
                }

                // OpenedBranch is narrowed afterwards: it keeps rows whose IsClose, with null read
                // as '0', is anything but '1'.
                if (pageType == "OpenedBranch")
                {
                    DataTable dtNew = dt.Clone();
                    DataRow[] drOpenedBranch = dt.Select("  isnull(IsClose,'0')<>'1'");
                    foreach (DataRow drBranch in drOpenedBranch)
                    {
                        dtNew.ImportRow(drBranch);
                    }
                    dt = dtNew;
                }
 
                //连锁店数据权限
             
                    dt = ChainStoreRightFilter(dt);
                    // The chain-store filter runs first. If GetDataGrantConditions then adds a
                    // DataGrantBranch entry, its value is inserted verbatim between the
                    // parentheses of a branch_no IN filter.
                    GetDataGrantConditions(ref ht);
                    if (ht.Keys.Contains("DataGrantBranch"))
                    {
                        dt = GetNewDataTable(dt, " branch_no IN(" + ht["DataGrantBranch"] + ")");
                    }
                                
                // The rename comes last because ChainStoreRightFilter and the grant filter both
                // refer to branch_no.
                dt.Columns["branch_no"].ColumnName = "code_id";
                dt.Columns["branch_name"].ColumnName = "code_name";
            }
            #endregion

            #region 供应商

            else if (pageType == "Supcust")
            {
                BDSupcustInfoBll bllbusi = new BDSupcustInfoBll();

                ht.Clear();
                this.GetDataGrantConditions(ref ht);
                // Suppliers receive the grant conditions plus the login branch, operator id, area
                // and league flags, header branch and trade type. Add throws ArgumentException if
                // GetDataGrantConditions already put one of these keys in ht.
                ht.Add("LoginBranchNo", GVar.LoginBranchNo);
                ht.Add("OperId", GVar.OperId);
                ht.Add("IsAreaOper", GVar.IsAreaOper.ToString());
                ht.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
                ht.Add("BranchHeader", GVar.BranchHeader);
                ht.Add("TradeType", GVar.TradeType);

                dt = bllbusi.SelectMoreSupcust("%" + txtQuery.Text.Trim() + "%", ht);

                dt.Columns["supcust_no"].ColumnName = "code_id";
                dt.Columns["sup_name"].ColumnName = "code_name";
            }
            #endregion
        }

      


        if (dt == null)
            throw new Exception("设置信息残缺！");
        // dt is non-null here, so the grid always receives a table, possibly with no rows.
        gvList.DtSource = dt;
    }

    /// <summary>
    /// Narrows a branch table by the menu query value and the operator's GVar flags. Each filter
    /// runs as a DataView row filter on a copy and yields a new table sorted by branch_no. Every
    /// column a filter names (branch_header, trade_type, branch_clsno) must exist in dt, or the
    /// DataView throws.
    /// </summary>
    private DataTable ChainStoreRightFilter(DataTable dt)
    {
        string pageType = SIString.TryStr(Request.QueryString["menu"]);
        switch (pageType)
        {
            case "PurchaseGuide":
                #region 采购指引
                if (GVar.IsBranchLeague)
                {
                    #region 连锁数据权限

                    // For league operators, TradeType 1 also keeps branches headed by the login
                    // branch: login 0005 keeps 0005 and every row whose branch_header is 0005.
                    // Other trade types keep only the login branch itself.
                    if (GVar.TradeType == "1")
                    {
                        dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' or branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }
                    else
                    {
                        dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }

                    #endregion 连锁数据权限
                }
                else
                {
                    // Non-league operators without SuperGrant_flag see only header-0000 rows whose
                    // trade_type is not 1; with the flag, the table passes through unchanged.
                    if (!GVar.SuperGrant_flag)
                    {
                        dt = new DataView(dt.Copy(), " branch_header='0000' and trade_type<>'1' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }
                }
                #endregion
                break;
            case "DcmGuide":
                #region 采购指引
                if (GVar.IsBranchLeague)
                {
                    #region 连锁数据权限
                    // Here a league operator whose trade type is not 1 gets the table unfiltered,
                    // unlike under PurchaseGuide.
                    if (GVar.TradeType == "1")
                    {
                        dt = new DataView(dt.Copy(), " branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }
                    #endregion 连锁数据权限
                }
                else
                {
                    // Non-league operators always get the header-0000 filter under DcmGuide,
                    // whatever SuperGrant_flag says.
                    dt = new DataView(dt.Copy(), " branch_header='0000' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                }

                #endregion
                break;

            case "JCPlanDetail": 
         
                #region 计次方案执行门店
                // 非系统管理员,且不是分部，则只能看到自己的门店
                if (GVar.OperId != "1001" && (GVar.LoginBranchNo != "0000" || GVar.IsAreaOper))
                {
                    // Reached only when the operator id is not 1001 and either the login branch is
                    // not 0000 or the operator is an area operator; otherwise dt is returned as it
                    // came in.
                    if (GVar.IsBranchLeague)
                    {
                        #region 连锁数据权限

                        if (GVar.TradeType == "1")
                        {
                            dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' or branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                        else
                        {
                            dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }

                        #endregion 连锁数据权限
                    }
                    else //单体数据权限
                    {
                        if (GVar.IsAreaOper)
                        {
                            string s = GVar.CBranchAearNo;

                            // Area operators keep header-0000 rows of trade_type other than 1
                            // whose branch_clsno starts with CBranchAearNo; for example, 01
                            // matches 01 and 0102.
                            dt = new DataView(dt.Copy(), " branch_clsno like '" + s + "%' and branch_header='0000' and trade_type<>'1' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                        else
                        {
                            dt = new DataView(dt.Copy(), " branch_no ='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                    }
                }

                #endregion
         
                break;
            // These three menus skip the chain filter; only the later DataGrantBranch filter in
            // gvList_Bind still applies.
            case "VipScoreRuleSheetSet":
            case "VipScoreGiftSheetSet":
            case "VipCumalativeFullGiftSet":
                break;
            default:
                #region 默认判断
                // 非系统管理员,且不是分部，则只能看到自己的门店
                if (GVar.OperId != "1001" && !GVar.SuperGrant_flag)
                {
                    // The default case tests SuperGrant_flag instead of the login branch and area
                    // flag, and its area filter does not exclude trade_type 1.
                    if (GVar.IsBranchLeague)
                    {
                        #region 连锁数据权限

                        if (GVar.TradeType == "1")
                        {
                            dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' or branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                        else
                        {
                            dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }

                        #endregion 连锁数据权限
                    }
                    else //单体数据权限
                    {
                        if (GVar.IsAreaOper)
                        {
                            dt = new DataView(dt.Copy(), " branch_header='0000' and branch_clsno like '" + GVar.CBranchAearNo + "%' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                        else
                        {
                            // Non-area single-store operators see every header-0000 branch, not
                            // only their own.
                            dt = new DataView(dt.Copy(), " branch_header='0000' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                    }
                }
                #endregion
                break;
        }
        return dt;
    }

    /// <summary>
    /// Returns a new table with dt's schema, holding copies of the rows that match condition; dt is
    /// unchanged, and no match yields an empty table with the same columns.
    /// </summary>
    private DataTable GetNewDataTable(DataTable dt, string condition)
    {
        DataTable newdt = new DataTable();
        newdt = dt.Clone();
        DataRow[] dr = dt.Select(condition);
        for (int i = 0; i < dr.Length; i++)
        {
            newdt.ImportRow(dr[i]);
        }
        return newdt;
    }


    public string GetString()
    {
        // The callback query value is returned as given, with no trimming, and is null when the
        // query string lacks it.
        string callback = Request.QueryString["callback"];
        return callback;
    }
}
