/*
 * Builds the grid data for a promotion plan page. It filters the plan's detail rows into item or
 * brand lists with no duplicates, loads the exclude-items grid, and fills an exclude-items row
 * when its item_no cell is edited. ResetNewGridData and ExcludeItemGvBind both read through the
 * shared _detailBll. ExcludeItemGvBind also reads MasterModel.plan_no, so the plan must be set
 * before it runs. The cell-edit handler either stops after opening a selection popup or writes the
 * item's details into the current row and then calls CellEnd. The nested classes only describe the
 * shape of the export request data.
 */
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Prc_PromotionGuide : BasePage
{

    #region ResetNewGridData. 格式化 GridViewEx DataTable，用来显示 品牌 or 货号列表 Begin
    /// <summary>
    /// 格式化 GridViewEx DataTable，用来显示 品牌 or 货号列表
    /// </summary>
    public void ResetNewGridData(string planNo, string ruleNo, string rangeFlag)
    {
        // data and dtNew start empty; if neither branch below matches, no grid is bound at all.
        DataTable data = new DataTable();
        DataTable dtNew = new DataTable();
        // The item list is built only when ruleNo is FF or FO and rangeFlag is I; every other
        // combination falls through to the brand check.
        if (ruleNo=="FF"||ruleNo=="FO")
        {
            //货号
            if (rangeFlag == "I")
            {
                dtNew.Columns.Add("item_no");
                dtNew.Columns.Add("item_name");
                // every goods row (ITEM1, ITEM2... under each rule row), each item once
                data = _detailBll.GetWOGvListInfo(planNo);
                foreach (DataRow dr in data.Rows)
                {
                    // A row is skipped if its rule_para, trimmed and upper-cased, does not start
                    // with ITEM, or if its item_no is already in dtNew. Single quotes are doubled
                    // so the Select filter stays valid; for example, O'K is matched as 'O''K'.
                    if (!dr["rule_para"].ToString().Trim().ToUpper().StartsWith("ITEM") || dtNew.Select("item_no = '" + dr["item_no"].ToString().Replace("'", "''") + "'").Length > 0)
                        continue;
                    DataRow newRow = dtNew.NewRow();
                    newRow["item_no"] = dr["item_no"].ToString();
                    newRow["item_name"] = dr["item_name"].ToString();
                    dtNew.Rows.Add(newRow);
                }
                // DtSource is set first, and DataTableBing then binds that table to the grid.
                gvItem.DtSource = dtNew;
                gvItem.DataTableBing();
            }
        }
        if (ruleNo == "FO" && rangeFlag == "B")
        {
            dtNew.Columns.Add("brand_no");
            dtNew.Columns.Add("brand_name");
            // every brand row (BRAND1, BRAND2... under each rule row), each brand once
            data = _detailBll.GetWOGvListInfo(planNo);
            foreach (DataRow dr in data.Rows)
            {
                // Uses the same filter as the item branch, keyed on a rule_para starting with
                // BRAND and on brand_no. A brand repeated across several rule rows therefore
                // appears once.
                if (!dr["rule_para"].ToString().Trim().ToUpper().StartsWith("BRAND") || dtNew.Select("brand_no = '" + dr["brand_no"].ToString().Replace("'", "''") + "'").Length > 0)
                    continue;
                DataRow newRow = dtNew.NewRow();
                newRow["brand_no"] = dr["brand_no"].ToString();
                newRow["brand_name"] = dr["brand_name"].ToString();
                dtNew.Rows.Add(newRow);
            }
            gvPubBrand.DtSource = dtNew;
            gvPubBrand.DataTableBing();
        }
    }
    #endregion ResetNewGridData. 格式化 GridViewEx DataTable，用来显示 品牌 or 货号列表 Done
    #region ExcludeItemGvBind. Begin
    /// <summary>
    /// 排除货号列表
    /// </summary>
    public void ExcludeItemGvBind()
    {
        // Any exception while loading or binding is swallowed, so a failed load raises no error on
        // the page.
        try
        {
            DataTable dt = new DataTable();
            // With a plan number, the grid shows the stored excluded items. Without one, it gets a
            // single blank row whose item_no cell can then be edited.
            if (!string.IsNullOrEmpty(MasterModel.plan_no))
            {
                dt = _detailBll.GetExtItemInfo(MasterModel.plan_no);
            }else
            {
                dt.Columns.Add("item_no");
                dt.Columns.Add("item_name");
                dt.Columns.Add("item_subno");
                dt.Columns.Add("sale_price");
                dt.Columns.Add("price");
                dt.Columns.Add("vip_price");

                DataRow dr = dt.NewRow();
                dr["item_no"] = "";
                dr["item_name"] = "";
                dr["item_subno"] = "";
                // The prices are the text 0.00 because columns added without a type hold strings.
                dr["sale_price"] = "0.00";
                dr["price"] = "0.00";
                dr["vip_price"] = "0.00";
                dt.Rows.Add(dr);
            }
            GridExcludeItem.DtSource = dt;
            GridExcludeItem.DataTableBing();
            // DataBind follows DataTableBing here, whereas ResetNewGridData calls only
            // DataTableBing.
            GridExcludeItem.DataBind();
        }
        catch (Exception)
        {
        }
       
    }
    #endregion  ExcludeItemGvBind. Done
    #region CellEdit. 排除货号列表 Begin
    /// <summary>
    /// Only the item_no column has a case; edits to other columns do nothing. Exceptions are
    /// swallowed by the empty catch.
    /// </summary>
    protected void GridExcludeItem_CellEdit(object sender, GridViewCellEventArgs e)
    {
        try
        {
            DataRow curRow = e.CurrentRow;
            object value = curRow[e.ColumnName];
            var objlowerstring = e.ColumnName.ToLower();
            switch (objlowerstring)
            {
                case "item_no": //实际商品名称编辑
                    {
                        SheetManageBLL sheetBll = new SheetManageBLL();
                        string ItemNoStr = value.ToString();
                        // count is how many items QueryLikeItem matches for the typed text, and it
                        // selects one of the three outcomes below.
                        int count = sheetBll.QueryLikeItem(ItemNoStr);

                        var url = "../../CommonPage/ItemSelect.aspx?mutilFlag=0";
                        // When there is more than one match, a script is registered to open
                        // ItemSelect.aspx with the typed text. The text is passed through
                        // JavaScriptStringEncode and then escape(). The method returns before
                        // CellEnd, so the row is left unchanged.
                        if (count > 1 && !string.IsNullOrEmpty(ItemNoStr))
                        {
                            BoundField boundField = (BoundField)((GridViewEx)sender).Columns[e.ColumnIndex];

                            // The edit TextBox's client id is passed to PopWindow as its third
                            // argument.
                            var txtFoucs = ((GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as TextBox;
                            // A zero-delay setTimeout defers the PopWindow call until the current
                            // script has finished running.
                            BasePage.RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + url + "&item_no='+ escape('" + HttpUtility.JavaScriptStringEncode(ItemNoStr.Trim()) + "')+'&freQty=1','dialogHeight=450px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no','" + txtFoucs.ClientID + "')},0);", Page);
                            return;
                        }
                        else if (count == 1 && !string.IsNullOrEmpty(ItemNoStr))
                        {
                            // When there is exactly one match, item_no is stored as the typed text
                            // upper-cased and trimmed, and the other five columns are copied from
                            // the item info row.
                            BDItemInfoBll itemBll = new BDItemInfoBll();
                            DataRow dr = itemBll.GetItemInfoForPromote(ItemNoStr);
                            
                            e.CurrentRow["item_no"] = ItemNoStr.ToUpper().Trim();
                            e.CurrentRow["item_name"] = dr["item_name"];
                            e.CurrentRow["item_subno"] = dr["item_subno"];
                            e.CurrentRow["sale_price"] = dr["sale_price"];
                            e.CurrentRow["price"] = dr["price"];
                            e.CurrentRow["vip_price"] = dr["vip_price"];
                            // AcceptChanges marks the filled row as unchanged.
                            e.CurrentRow.AcceptChanges();
                        }
                        // CellEnd is reached for zero matches, for empty text, or for one match.
                        // With zero matches or empty text, the typed value stays in the row
                        // untouched.
                        CellEnd();

                    }
                    break;
            }
        }
        catch (Exception)
        {
        }
       
    }
    #endregion   CellEdit. 排除货号列表 Done

    #region 全局变量 Begin
    /// <summary>
    /// 促销指导方案传入的促销方案号
    /// </summary>
    public string _planNo = string.Empty;
    /// <summary>
    /// 促销方案 BLL 对象
    /// </summary>
    private RMPlanMasterBll _masterBll = new RMPlanMasterBll();
    /// <summary>
    /// 促销方案详细内容 BLL 对象
    /// </summary>
    private RMPlanDetailBll _detailBll = new RMPlanDetailBll();

    private SheetManageBLL _SMBll = new SheetManageBLL();
    private BDItemInfoBll _itemBll = new BDItemInfoBll();

    private string _msg = string.Empty;

    /// <summary>
    /// 选择门店界面，区分普通门店与展柜问题的标识。
    /// </summary>
    public string _BranchDis = "BranchNoZB";
    #endregion 全局变量 Done


    #region ExportRequest Begin
    /// <summary>
    /// 前端导出接口传入数据格式
    /// </summary>
    class ExportRequest
    {
        public ExportBaseInfo baseInfo { get; set; }
        public ExportPromotionInfo promotionInfo { get; set; }
        /// <summary>
        /// Each table-like section is a list of rows, and each row is a list of untyped cell
        /// values.
        /// </summary>
        public List<List<object>> clsBrandInfo { get; set; }
        public List<List<object>> miteminfo { get; set; }
        public List<List<object>> promotionDetails { get; set; }
        public List<List<object>> excludeItems { get; set; }
    }
    /// <summary>
    /// 导出促销方案的基本信息
    /// </summary>
    class ExportBaseInfo
    {
        public string planNo { get; set; }
        public string operName { get; set; }
        public string planName { get; set; }
        public string operDate { get; set; }
        public string planMemo { get; set; }
        public string confirmName { get; set; }
        /// <summary>
        /// Like the other fields, the date and time ranges are carried as preformatted strings.
        /// </summary>
        public string promotionDateRange { get; set; }
        public string confirmDate { get; set; }
        public string promotionTimeRange { get; set; }
        public string promotionDays { get; set; }
        public string stopName { get; set; }
        public string vipLevel { get; set; }
        public string stopDate { get; set; }
        public string branchList { get; set; }
        public string approve_flag { get; set; }

    }
    /// <summary>
    /// All five fields are kept as strings, including row_id. Unlike the other nested models, this
    /// class is public.
    /// </summary>
    public class barcodemodel
    {
        public string rule_para { set; get; }
        public string item_no { set; get; }
        public string rule_val { set; get; }
        public string row_id { get; set; }
        public string other_rule_val { get; set; }
    }
    /// <summary>
    /// 促销方案明细数据格式
    /// </summary>
    class ExportPromotionInfo
    {
        /// <summary>
        /// mode, range and desc are plain text values for the promotion detail section of the
        /// export.
        /// </summary>
        public string mode { get; set; }
        public string range { get; set; }
        public string desc { get; set; }
    }
    #endregion
}
