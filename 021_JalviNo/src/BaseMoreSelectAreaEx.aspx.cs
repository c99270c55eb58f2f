/*
 * Builds a multi-select picker page whose list holds brands, categories, zones, member levels,
 * branches or suppliers, chosen by the type_no query parameter and defaulting to Brand. Page_Load
 * sets the title and, on the first request only, refreshes gvList and ticks the rows whose code
 * appears in the pipe-separated id parameter. gvList_Bind loads the table for the current type and
 * renames its key and name columns to code_id and code_name so one grid layout serves every type.
 * Branch lists then pass through ChainStoreRightFilter and the data-grant branch list before they
 * reach gvList.DtSource. getDeliveryID is shared between Page_Load and gvList_Bind but only lives
 * for one request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public class CommonPage_BaseMoreSelectAreaEx : BasePage
{
    #region 控件
    protected UpdatePanel UpdatePanel1;
    protected TextBox txtQuery;
    protected CheckBox cbArea;
    protected Button hidQuery;
    protected TextBox hidTypeNo;
    protected EVMETOR.WebControl.GridViewEx gvList;
    protected HiddenField hidMutilSelectFlag;
    protected HiddenField hidShowColorCol;
    #endregion
    #region 变量
    public string getVal = "";
    public string getDeliveryID = "";
    #endregion
    #region 页面加载
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the hint text is always shown in grey
        // and anything the user types is shown in black.
        if (txtQuery.Text == "关键字可输入机构编号/名称进行查询")
            txtQuery.ForeColor = System.Drawing.Color.Silver;
        else
            txtQuery.ForeColor = System.Drawing.Color.Black;
        // On postbacks hidTypeNo and the row checkboxes keep their state through view state, so
        // the title, client script and pre-checking are set up only once.
        if (!IsPostBack)
        {
            string type_no = Request.QueryString["type_no"];
            if (string.IsNullOrEmpty(type_no))
            {
                // gvList_Bind applies the same Brand default, so the page title and the loaded
                // data always agree on the type.
                type_no = "Brand";
            }
            if (type_no == "Brand")
            {
                Title = "品牌选择";
            }
            else if (type_no == "Cls")
            {
                Title = "类别选择";
            }
            else if (type_no == "Zone")
            {
                Title = "区域选择";
                // id is a pipe-separated list of codes to pre-check, and deliveryId and operType
                // narrow the zone list.
                string strVal = Request.QueryString["id"];
                string deliveryId = Request.QueryString["deliveryId"];
                string operType = Request.QueryString["operType"];
                int intoper = Convert.ToInt32(Request.QueryString["operType"]);
                if (string.IsNullOrEmpty(strVal))
                {
                    // With no id, getVal becomes -100 and is split like any other list, so only a
                    // row whose code cell reads exactly -100 would be ticked.
                    strVal = "-100";
                }
                if (string.IsNullOrEmpty(deliveryId))
                {
                    // This % default matches the one gvList_Bind uses when it has to re-read
                    // deliveryId on a postback.
                    deliveryId = "%";
                }
                // getVal is only filled for Zone, so the other types get no pre-checked rows.
                getVal = strVal.Trim();
                getDeliveryID = deliveryId;
            }
            else if (type_no == "VipType" || type_no == "SavType")
            {
                Title = "会员等级选择";
            }
            else if (type_no == "Branch")
            {
                Title = "分店选择";
                txtQuery.ForeColor = System.Drawing.Color.Silver;
                // The client functions cls and res clear the hint on focus and restore it on blur.
                // Setting Text here makes the box start out showing the hint.
                txtQuery.Attributes.Add("onfocus", "cls('txtQuery','关键字可输入机构编号/名称进行查询');this.select();");
                txtQuery.Attributes.Add("onblur", "res('txtQuery','关键字可输入机构编号/名称进行查询')");
                txtQuery.Text = "关键字可输入机构编号/名称进行查询";
            }
            else if (type_no == "Supcust")
            {
                Title = "供应商选择";
            }
            // The resolved type is kept in a server-side text box so client code can read it after
            // the query string default has been applied.
            hidTypeNo.Text = type_no;
            // Enter in the search box clicks the hidden query button and returns false, which
            // stops the browser's default form submission.
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode == 13) { $('#" + hidQuery.ClientID + "').click();return false;}");

            gvList.DataTableBing();
            // Each row's third cell is compared with every code in getVal. For example, getVal
            // "01|03" ticks CheckBox1 in the rows whose cell text is 01 or 03.
            string[] sCode = getVal.Split('|');
            string sValue = "";
            for (int i = 0; i < gvList.Rows.Count; i++)
            {
                sValue = Convert.ToString(gvList.Rows[i].Cells[2].Text.Trim());
                for (int j = 0; j < sCode.Length; j++)
                {
                    if (sCode[j] == sValue)
                    {
                        CheckBox checkBox = (CheckBox)gvList.Rows[i].FindControl("CheckBox1");
                        checkBox.Checked = true;
                    }
                }
            }
        }
    }
    #endregion

    #region hidQuery_OnClick
    /// <summary>
    /// Rebinds the grid so it picks up the current txtQuery text.
    /// </summary>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        gvList.DataTableBing();
    }
    #endregion
    #region gvList_Bind
    /// <summary>
    /// Builds the table for the current type, renames its key and name columns to code_id and
    /// code_name, and assigns it to gvList.DtSource. An unrecognised type throws instead.
    /// </summary>
    protected void gvList_Bind()
    {
        string type_no = Request.QueryString["type_no"];
        if (string.IsNullOrEmpty(type_no))
        {
            type_no = "Brand";
        }
        string pagetype = SIString.TryStr(Request.QueryString["pagetype"]);
        DataTable dt = null;
        // The dictionary is filled only by the branch and supplier cases.
        Dictionary<string, string> dataGrantConditions = new Dictionary<string, string>();
        if (type_no == "Brand")
        {
            BDItemBrandBll ib = new BDItemBrandBll();
            // The keyword is wrapped in % on both sides, so "ab" becomes "%ab%".
            dt = ib.SelectBrand(GVar.ItemBrandDataGrant, "%" + txtQuery.Text.Trim() + "%");
            dt.Columns["item_brand"].ColumnName = "code_id";
            dt.Columns["item_brandname"].ColumnName = "code_name";
        }
        else if (type_no == "Cls")
        {
            BDItemClsBll ib = new BDItemClsBll();
            dt = ib.SelectTable(txtQuery.Text.Trim(),GVar.ItemClsDataGrant);
            dt.Columns["item_clsno"].ColumnName = "code_id";
            dt.Columns["item_clsname"].ColumnName = "code_name";
        }
        else if (type_no == "Zone")
        {
            BDSupcustClsBll ib = new BDSupcustClsBll();
            // Convert.ToInt32 turns a missing operType into 0. getDeliveryID is an instance field,
            // so on postbacks it is empty again and is re-read from the query string with the same
            // % default.
            int intoper = Convert.ToInt32(Request.QueryString["operType"]);
            if (string.IsNullOrEmpty(getDeliveryID))
                getDeliveryID = string.IsNullOrEmpty(Request.QueryString["deliveryId"]) ? "%" : Request.QueryString["deliveryId"];
            dt = ib.SelectTable2(txtQuery.Text.Trim(),getDeliveryID.Trim(),intoper);
            dt.Columns["supcust_clsno"].ColumnName = "code_id";
            dt.Columns["supcust_clsname"].ColumnName = "code_name";
        }
        else if (type_no == "VipType")
        {
            RMVipTypeBll vtb = new RMVipTypeBll();
            dt = vtb.SelectTable(txtQuery.Text.Trim());
            dt.Columns["type_id"].ColumnName = "code_id";
            dt.Columns["type_name"].ColumnName = "code_name";
        }
        else if (type_no == "SavType")
        {
            RMVipTypeBll vtb = new RMVipTypeBll();
            dt = vtb.SelectSavTable(txtQuery.Text.Trim());
            dt.Columns["type_id"].ColumnName = "code_id";
            dt.Columns["type_name"].ColumnName = "code_name";
        }
        else if (type_no.Contains("Branch"))
        {
            BDBranchInfoBll bibll = new BDBranchInfoBll();
            string strkeyWord = "";
            // The grey hint text counts as no keyword.
            if (txtQuery.Text.Trim() != "关键字可输入机构编号/名称进行查询")
            {
                strkeyWord = txtQuery.Text.Trim();
            }
            dt = bibll.SelectBranch();
            if (type_no == "AllBranch")
            {
                dt = bibll.NewSelectBranch(strkeyWord);
            }
            else if (type_no == "BranchPX")
            {
                // The quoted lists are passed through unchanged as the second argument of
                // SelectBranch2.
                dt = bibll.SelectBranch2(strkeyWord, "'0','1','3','8','2'");
            }
            else if (type_no == "BranchNoZB")
            {
                dt = bibll.SelectBranch2(strkeyWord, "'1','3','8'");
            }
            else if (type_no == "BranchNo")
            {
                dt = bibll.SelectBranch2(strkeyWord, "'0','3','8'");
            }
            else if (type_no == "OpenedBranchNoZB")
            {
                dt = bibll.SelectBranch2(strkeyWord, "'1','3','8'");
                // Clone copies only the schema. Select keeps the rows whose IsClose is '0', empty
                // or null, and ImportRow copies them into the new table, so the result keeps the
                // original columns.
                DataTable tmp = dt.Clone();
                DataRow[] drsTmp = dt.Select(" IsClose='0' or IsClose='' or IsClose is null");
                foreach (DataRow dr in drsTmp)
                {
                    tmp.ImportRow(dr);
                }
                dt = tmp;
            }
            else if (type_no == "OpenedBranchNoZBCert")
            {
                // The system setting enable_hq_pos defaults to "0" when it is unset. Only the
                // value "1" adds '0' to the list passed to SelectBranch2.
                var inStoreCond = "'1','3','8'";
                //如果开启了总部参加正向则可进行选择
                if (PubClass.GetSystemValue("enable_hq_pos", "0") == "1")
                {
                    inStoreCond = "'0','1','3','8'";
                }
                dt = bibll.SelectBranch2(strkeyWord, inStoreCond);
                DataTable tmp = dt.Clone();
                DataRow[] drsTmp = dt.Select(" IsClose='0' or IsClose='' or IsClose is null");
                foreach (DataRow dr in drsTmp)
                {
                    tmp.ImportRow(dr);
                }
                dt = tmp;
            }
            else if (type_no == "AllBranchStock")
            {
                dt = bibll.SelectBranchStock(strkeyWord);
            }
            else if (!cbArea.Checked)
            {
                dt = bibll.SelectBranch4(strkeyWord, "'0','1','3','8'");
            }
            else
            {
                dt = bibll.SelectBranch5(strkeyWord, "'0','1','3','8'");
            }
            // OpenedBranch first takes the SelectBranch4 or SelectBranch5 rows, then keeps every
            // row whose IsClose, read as '0' when null, is not '1'.
            if (type_no == "OpenedBranch")
            {
                DataTable tmp = dt.Clone();
                DataRow[] drsTmp = dt.Select("  isnull(IsClose,'0')<>'1'");
                foreach (DataRow dr in drsTmp)
                {
                    tmp.ImportRow(dr);
                }
                dt = tmp;
            }
            // Filtering runs in a fixed order: chain-store rules first, then the data-grant branch
            // list.
            dt = ChainStoreRightFilter(dt);
            GetDataGrantConditions(ref dataGrantConditions);
            if (dataGrantConditions.Keys.Contains("DataGrantBranch"))
            {
                // The DataGrantBranch value is pasted inside IN(...) of a DataTable.Select
                // expression, so it must already be a comma-separated list of quoted branch
                // numbers.
                dt = GetNewDataTable(dt, " branch_no IN(" + dataGrantConditions["DataGrantBranch"] + ")");
            }
            // These renames need all four columns. A missing column makes the Columns indexer
            // return null, and the assignment then throws.
            dt.Columns["branch_no"].ColumnName = "code_id";
            dt.Columns["branch_name"].ColumnName = "code_name";
            dt.Columns["branch_clsno"].ColumnName = "code_clsno";
            dt.Columns["branch_clsname"].ColumnName = "code_clsname";
        }
        else if (type_no == "Supcust")
        {
            BDSupcustInfoBll biBll = new BDSupcustInfoBll();

            // Dictionary.Add throws on a key that already exists, so GetDataGrantConditions must
            // not supply any of the six keys added below.
            dataGrantConditions.Clear();
            GetDataGrantConditions(ref dataGrantConditions);
            dataGrantConditions.Add("LoginBranchNo", GVar.LoginBranchNo);
            dataGrantConditions.Add("OperId", GVar.OperId);
            dataGrantConditions.Add("IsAreaOper", GVar.IsAreaOper.ToString());
            dataGrantConditions.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
            dataGrantConditions.Add("BranchHeader", GVar.BranchHeader);
            dataGrantConditions.Add("TradeType", GVar.TradeType);
            dt = biBll.SelectMoreSupcust("%" + txtQuery.Text.Trim() + "%",dataGrantConditions);
            dt.Columns["supcust_no"].ColumnName = "code_id";
            dt.Columns["sup_name"].ColumnName = "code_name";
        }

        // dt is still null only when type_no matched none of the cases, for example "Foo".
        if (dt == null)
        {
            throw new Exception("设置信息残缺！");
        }
        gvList.DtSource = dt;
    }

    /// <summary>
    /// 链锁商店铺数据权限过滤
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    private DataTable ChainStoreRightFilter(DataTable dt)
    {
        // The menu parameter picks the rule. Each rule builds a DataView over a copy of the table
        // with a row filter and a branch_no sort, and ToTable returns the filtered rows as a new
        // table.
        string pagename = SIString.TryStr(Request.QueryString["menu"]);
        switch (pagename)
        {
            case "PurchaseGuide":
                if (GVar.IsBranchLeague)
                {
                    if (GVar.TradeType == "1")
                    {
                        // For a league branch with trade type "1", the rows kept are the login
                        // branch and the branches whose branch_header is the login branch.
                        dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' or branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }
                    else
                    {
                        dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }
                }
                else
                {
                    // For a non-league user without SuperGrant_flag, only rows with branch_header
                    // '0000' and trade_type other than '1' are kept.
                    if (!GVar.SuperGrant_flag)
                    {
                        dt = new DataView(dt.Copy(), " branch_header='0000' and trade_type<>'1' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }
                }
                break;
            case "DcmGuide":
                if (GVar.IsBranchLeague)
                {
                    if (GVar.TradeType == "1")
                    {
                        dt = new DataView(dt.Copy(), " branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    }
                }
                else
                {
                    dt = new DataView(dt.Copy(), " branch_header='0000' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                }
                break;
            case "JCPlanDetail":
                // Filtering applies only when OperId is not "1001" and the user is either away
                // from branch "0000" or an area operator. Otherwise the table is returned
                // unchanged.
                if (GVar.OperId != "1001" && (GVar.LoginBranchNo != "0000" || GVar.IsAreaOper))
                {
                    if (GVar.IsBranchLeague)
                    {
                        if (GVar.TradeType == "1")
                        {
                            dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' or branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                        else
                        {
                            dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                    }
                    else
                    {
                        if (GVar.IsAreaOper)
                        {
                            var areaNo = GVar.CBranchAearNo;
                            // Area operators keep rows whose branch_clsno starts with
                            // CBranchAearNo, so an area "02" keeps "02", "0201" and so on.
                            dt = new DataView(dt.Copy(), " branch_clsno like '" + areaNo + "%' and branch_header='0000' and trade_type<>'1' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                        else
                        {
                            dt = new DataView(dt.Copy(), " branch_no ='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                    }
                }
                break;
            // These three menus return the table unfiltered.
            case "VipScoreRuleSheetSet":
            case "VipScoreGiftSheetSet":
            case "VipCumalativeFullGiftSet":
                break;

            default:
                // Any other menu is filtered unless OperId is "1001" or SuperGrant_flag is set.
                // The league cases are the same as PurchaseGuide, and non-league users are limited
                // to header '0000', further narrowed by area for area operators.
                if (GVar.OperId != "1001" && !GVar.SuperGrant_flag)
                {
                    if (GVar.IsBranchLeague)
                    {
                        if (GVar.TradeType == "1")
                        {
                            dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' or branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                        else
                        {
                            dt = new DataView(dt.Copy(), "branch_no='" + GVar.LoginBranchNo + "' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                    }
                    else
                    {
                        if (GVar.IsAreaOper)
                        {
                            dt = new DataView(dt.Copy(), " branch_header='0000' and branch_clsno like '" + GVar.CBranchAearNo + "%' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                        else
                        {
                            dt = new DataView(dt.Copy(), " branch_header='0000' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
                        }
                    }
                }
                break;
        }

        return dt;
    }

    /// <summary>
    /// 创建新的DataTable
    /// </summary>
    /// <param name="dt"></param>
    /// <param name="condition"></param>
    /// <returns></returns>
    private DataTable GetNewDataTable(DataTable dt, string condition)
    {
        // Copies the schema of dt, then imports the rows matching condition in the order Select
        // returns them. No match yields an empty table with the same columns.
        DataTable newtable = new DataTable();
        newtable = dt.Clone();
        DataRow[] foundRows = dt.Select(condition);
        for (int i = 0; i < foundRows.Length; i++)
        {
            newtable.ImportRow(foundRows[i]);
        }
        return newtable;
    }
    #endregion

    #region GetString => 获取回调信息
    /// <summary>
    /// 获取回调信息
    /// </summary>
    /// <returns>回调信息</returns>
    public string GetString()
    {
        // Returns the raw callback query parameter, or null when it is absent.
        return Request.QueryString["callback"];
    }
    #endregion


}
