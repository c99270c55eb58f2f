/*
 * Backs a popup that lists the barcodes of one item. The search box is prefilled from the bracode
 * query value on the first request, and the item number is read from the itemno query value on
 * every binding. Binding passes the trimmed search text, the item number and the paging model to
 * the business layer and writes the page back to the grid. Each row's click reports its Cells[2]
 * text and its row index to onRowClicked.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.DBUtility;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.MODEL.Enum;
using Aspose.Cells;
using EVMETOR.WebControlNew;
using JalviNo.CalteNo.Web;


public class CommonPage_ItemBarcode : BasePage
{
    #region 初始化

    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.WebControls.TextBox txtQuery;
    protected System.Web.UI.WebControls.Button hidQuery;
    protected EVMETOR.WebControl.GridViewEx gvItembarcodeList;
    protected System.Web.UI.WebControls.TextBox hidPreItem;

    /// <summary>
    /// Fetches barcode pages for DataBindGridView.
    /// </summary>
    BDItemInfoBll bdItemInfoBll = new BDItemInfoBll();
    /// <summary>
    /// 商品编号
    /// </summary>
    public string itemno { get; set; }

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            gvItembarcodeList.PageSize = SIString.TryInt(PubClass.GetSystemValue("pop_pagesize_set", "12"));
            txtQuery.Text = Request.QueryString["bracode"];
            SetColumnWidth();
            gvItembarcodeList.DataTableBing();
        }
    }

    #endregion

    #region 宽度设置
    /// <summary>
    /// 初始设置数据类表(1)的列宽
    /// </summary>
    private void SetColumnWidth()
    {
        // With the fixed value "200", setColumnWidth shows the item_barcode column and, because
        // 200 is above 1, sets its header width to 200 pixels.
        string StoreColWidth = "item_barcode";
        setColumnWidth(StoreColWidth, "200");
    }
    #endregion

    #region 查询


    /// <summary>
    /// 查询按钮 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // Clears the hint text so it is not sent as a filter, then rebinds the current page.
        if (txtQuery.Text == "关键字可输入编码进行查询")
        {
            txtQuery.Text = "";
        }
        gvItembarcodeList.DataTableBing();
    }
    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    public void DataBindGridView()
    {
        gvItembarcodeList.Visible = true;
        PagingBase pb = ColumnsSetting.GetPagingModel(gvItembarcodeList);
        string defalutQueryText = "关键字可输入批次号进行查询";
        if (txtQuery.Text == defalutQueryText)
        {
            txtQuery.Text = "";
        }
        // itemno is read from the query string on each binding instead of being kept in page
        // state.
        itemno = Request.QueryString["itemno"];
        bdItemInfoBll.GetItemBarcode(txtQuery.Text.Trim(), itemno, pb);
        ColumnsSetting.SetPagingModel(pb, gvItembarcodeList);
    }
    #endregion

    #region 数据表格事件


    /// <summary>
    /// 行数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvItemList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string attr = string.Empty;
            // Every data row reports its Cells[2] text and its row index to the client
            // onRowClicked function.
            attr += "onRowClicked('" + e.Row.Cells[2].Text + "'," + e.Row.RowIndex + ")";
            if (attr != "")
            {
                e.Row.Attributes.Add("onclick", attr);
            }
        }
    }

    #region 设置列宽度

    /// <summary>
    /// 设置列宽及可见性
    /// </summary>
    /// <param name="colName"></param>
    /// <param name="val"></param>
    private void setColumnWidth(string colName, string val)
    {
        // "0" hides the column and returns; a value above 1 shows it and sets the header width;
        // "1" shows it unchanged.
        DataControlField col = gvItembarcodeList.GetColumn(colName);
        if (val == "0")
        {
            (col as IDataField).ColVisible = false;
            return;
        }
        else
        {
            (col as IDataField).ColVisible = true;
        }
        if (SIString.TryInt(val, 1) > 1)
        {
            col.HeaderStyle.Width = Unit.Parse(val);
        }
    }

    #endregion
    #endregion
}
