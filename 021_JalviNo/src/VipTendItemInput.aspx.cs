/*
 * Maintains a grid of items tied to a card type. On first load it fills the grid from the card
 * type's saved item list, then merges any item numbers passed in the query string. Items arrive
 * two ways: as a comma-separated list in HSelectItems, handled by btnItemSelect_Click, or typed
 * into a grid cell, handled by gvTendItemList_CellEdit. Both paths look up the item, check the
 * login branch's data grant and copy the name and sale price into the row. The grid's DtSource
 * table is the shared state, and gvTendItemList_Bind keeps one blank row in it for new input.
 */
using System;
using System.Data;
using EVMETOR.Common;
using EVMETOR.WebControl;
using AjaxPro;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Text;

public class ProCode_Vip_VipTendItemInput : BasePage
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlButton lbtnDelete;
    protected System.Web.UI.HtmlControls.HtmlButton btnSave;
    protected System.Web.UI.HtmlControls.HtmlButton btnItems;
    protected System.Web.UI.HtmlControls.HtmlButton btnExit;
    protected System.Web.UI.WebControls.HiddenField HSelectItems;
    protected System.Web.UI.WebControls.Button btnItemSelect;
    protected System.Web.UI.WebControls.HiddenField HCardID;
    protected System.Web.UI.WebControls.HiddenField HCardNO;
    protected System.Web.UI.WebControls.HiddenField HCardType;
    protected GridViewEx gvTendItemList;
    protected System.Web.UI.WebControls.HiddenField HItemRow;
    protected System.Web.UI.WebControls.HiddenField HItemNo;

    /// <summary>
    /// 会员管理 Bll
    /// </summary>
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    /// <summary>
    /// Bll Order 帐务类
    /// </summary>
    PMSheetMasterBll _masterBll = new PMSheetMasterBll();
    /// <summary>
    /// 会员卡储值BLL
    /// </summary>
    RMTendVipInfoBll _tendBll = new RMTendVipInfoBll();
    /// <summary>
    /// 商品bLL
    /// </summary>
    BDItemInfoBll _itemBll = new BDItemInfoBll();
    /// <summary>
    /// 工作流控制
    /// </summary>
    SheetManageBLL _SMBll = new SheetManageBLL();
    /// <summary>
    /// 会员类型
    /// </summary>
    private string card_type = string.Empty;
    /// <summary>
    /// 卡id号
    /// </summary>
    private string card_id = string.Empty;
    /// <summary>
    /// 卡号
    /// </summary>
    private string card_no = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type so client script can call DeleteIsExist through AjaxPro.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipTendItemInput), this.Page);
        // 取参数
        if (Request.QueryString["cardType"] != null && Request.QueryString["cardType"].ToString() != "")
        {
            // The card type is read on every request, including postbacks, so card_type and
            // HCardType are set before any handler runs.
            card_type = Request.QueryString["cardType"].ToString().Trim();
            this.HCardType.Value = card_type;
        }
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["itemNoStr"] != null && Request.QueryString["itemNoStr"].ToString() != "")
            {
                // The list is stored before ShowTendItem runs, so those items are merged right
                // after the saved list loads.
                this.HSelectItems.Value = Request.QueryString["itemNoStr"].ToString().Trim();
            }
            gvTendItemList.ResetEmptyData();
            ShowTendItem(card_type);
        }
        RegisterJs("SetDivHegith(11, '', 'Div1');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvTendItemList', 'Div1')", this.Page);
    }
    /// <summary>
    /// Binds the card type's saved items first and only then runs the selection handler with null
    /// arguments, because that handler skips item numbers already in the loaded table.
    /// </summary>
    private void ShowTendItem(string card_type)
    {
        DataTable dt = _tendBll.GetVipLvItemList(card_type);
        this.gvTendItemList.DtSource = dt;
        this.gvTendItemList.DataTableBing();
        if (this.HSelectItems.Value != "")
        {
            this.btnItemSelect_Click(null, null);
        }
    }
    [AjaxPro.AjaxMethod]
    public int DeleteIsExist(string card_type, string itemNo)
    {
        // Returns the BLL's result unchanged to the client caller.
        int iRtn = _tendBll.IsExistVipLvItem(card_type, itemNo);
        return iRtn;
    }

    /// <summary>
    /// 删除储值方式
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnDelete_Click(object sender, EventArgs e)
    {
        int iRow = 0;
        if (gvTendItemList.DtSource != null)
        {
            // HItemRow holds a 1-based row number; for example "3" removes Rows[2], while 0 or a
            // non-numeric value only shows the alert.
            if (int.TryParse(this.HItemRow.Value, out iRow))
            {
                if (iRow > 0)
                {
                    gvTendItemList.DtSource.Rows.RemoveAt(iRow - 1);
                    gvTendItemList.DataTableBing();
                }
                else
                {
                    Alert("请选择要删除的项目！", this.Page);
                }
            }
            else
            {
                Alert("请选择要删除的项目！", this.Page);
            }

        }
        else
        {
            Alert("请选择要删除的项目！", this.Page);
        }


    }
    /// <summary>
    /// 选择储值项目
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnItemSelect_Click(object sender, EventArgs e)
    {
        // Messages for items refused by the data grant are collected and shown in one alert after
        // the loop, so one refused item does not stop the rest.
        StringBuilder sbMsg = new StringBuilder();//提示信息集合
        RMTendVipInfoBll _vipTendBll = new RMTendVipInfoBll();
        string vip_id = HCardID.Value.Trim();
        // A value such as "A01,B02" yields two item numbers, processed in order.
        string[] SelectItems = this.HSelectItems.Value.Split(',');
        DataRow drNew;
        DataRow drItem;
        DataTable dt_ItemInfo;
        foreach (string item_no in SelectItems)
        {
            // Only numbers not already in the table are added, so selecting an existing item again
            // changes nothing.
            if ((gvTendItemList.DtSource.Select(string.Format(" item_no = '{0}'", item_no))).Length <= 0)
            {
                drNew = gvTendItemList.DtSource.NewRow();
                drItem = null;
                dt_ItemInfo = _itemBll.GetItemInfoByItem(item_no);
                if (dt_ItemInfo != null && dt_ItemInfo.Rows.Count > 0)
                {
                    drItem = dt_ItemInfo.Rows[0];
                }
                // Item numbers that the lookup does not find are skipped without a message.
                if (drItem != null)
                {
                    if (!_SMBll.GetItemDataGrantBranch(item_no, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, GVar.LoginBranchNo, ""))
                    {
                        sbMsg.AppendLine(_SMBll.AlterMessage);
                        continue;
                    }
                    drNew["item_no"] = item_no;
                    drNew["item_name"] = drItem["item_name"].ToString();
                    drNew["sale_price"] = drItem["sale_price"].ToString();


                    // The blank input row is removed before appending, so the new item takes its
                    // place; gvTendItemList_Bind adds a blank row back only when none remains.
                    DataRow[] drHaveItem = gvTendItemList.DtSource.Select("item_no='' or item_no is null ");
                    if (drHaveItem.Length > 0)
                        gvTendItemList.DtSource.Rows.Remove(drHaveItem[0]);


                    gvTendItemList.DtSource.Rows.Add(drNew);

                }

            }
        }
        // Alert is called even when no message was collected.
        Alert(sbMsg.ToString(), this.Page);
        gvTendItemList.DataTableBing();

    }

    /// <summary>
    /// 储值项目DataGrid选择商品编号
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvTendItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow currRow = e.CurrentRow;
        object cellValue = currRow[e.ColumnName];

        string strSql = string.Empty;
        // Only the item_no column is checked; edits to other columns fall through to the rebind.
        switch (e.ColumnName.ToLower())
        {
            case ColumnName.item_no:
                // Clearing the cell resets the name and price to empty and 0 and returns without
                // rebinding.
                if (cellValue.ToString().Trim().Equals(string.Empty))
                {
                    currRow[ColumnName.item_no] = string.Empty;
                    currRow[ColumnName.item_name] = string.Empty;
                    currRow[ColumnName.sale_price] = 0m;
                    return;
                }
                else
                {
                    // The edited row already holds the new value, so ExistsItem reports a
                    // duplicate only when a second row has the same number.
                    if (ExistsItem(SIString.TryStr(cellValue).Trim(), gvTendItemList.DtSource))
                    {
                        Alert("已经存在相同项目编号！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                    // Items flagged as not for sale at the login branch are refused before any
                    // lookup.
                    if (!_itemBll.IsSaleflag(cellValue.ToString(), GVar.LoginBranchNo))
                    {
                        Alert("[" + cellValue.ToString() + "]为停售或淘汰商品不允许设置为储值项目！", Page);
                        e.Cancel = true;
                        return;
                    }
                    DataRow drItem = null;
                    DataTable dt_ItemInfo = _itemBll.GetItemInfoByItem(cellValue.ToString());
                    if (dt_ItemInfo != null && dt_ItemInfo.Rows.Count > 0)
                    {
                        drItem = dt_ItemInfo.Rows[0];
                    }
                    if (drItem != null)
                    {
                        if (!_SMBll.GetItemDataGrantBranch(cellValue.ToString(), GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, GVar.LoginBranchNo, ""))
                        {
                            Alert(_SMBll.AlterMessage, Page);
                            e.Cancel = true;
                            return;
                        }
                        currRow[ColumnName.item_name] = drItem["item_name"].ToString();
                        currRow[ColumnName.sale_price] = drItem["sale_price"].ToString();

                    }
                    else
                    {
                        // e.Cancel is set to true after this call, so the false set inside
                        // FindItemOnCellEdit does not stand for this edit.
                        FindItemOnCellEdit(sender, e, cellValue.ToString());
                        e.Cancel = true;
                        return;
                    }

                }
                break;
            default:
                break;
        }
        gvTendItemList.DataTableBing();
    }
    /// <summary>
    /// Applies the general column settings, then appends a blank row only when no row has an empty
    /// or null item_no, so repeated binds keep a single input row; it then refreshes the sums.
    /// </summary>
    protected void gvTendItemList_Bind()
    {

        ColumnsSetting.SetGeneralColunms(gvTendItemList);
        if (gvTendItemList.DtSource != null)
        {
            DataRow drNew = gvTendItemList.DtSource.NewRow();

            DataRow[] drHaveItem = gvTendItemList.DtSource.Select("item_no='' or item_no is null ");
            if (drHaveItem.Length == 0)
            {
                gvTendItemList.DtSource.Rows.Add(drNew);
            }
        }

        gvTendItemList.DataSumRefresh();
    }
    /// <summary>
    /// 选择商品编号-唤起查询界面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <param name="itemNo"></param>
    public void FindItemOnCellEdit(object sender, GridViewCellEventArgs e, string itemNo)
    {

        SheetManageBLL _bll = new SheetManageBLL();
        int existsQty = _bll.ItemExist(itemNo.Trim(), "");
        // A count of 0 only alerts; 1 or more opens the search popup; a negative count does
        // neither.
        if (existsQty == 0)//已停售
        {
            Alert("商品[" + itemNo.Trim() + "]不存在！", Page);
        }
        else if (existsQty >= 1)
        {
            // Takes the button URL and open parameters from the edited column and the TextBox
            // inside the edited cell; the TextBox's client id is the third PopWindow argument.
            EditClickCellField field = ((GridViewEx)sender).Columns[e.ColumnIndex] as EditClickCellField;
            System.Web.UI.WebControls.TextBox TB = ((GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as System.Web.UI.WebControls.TextBox;
            // The popup URL carries the typed item number and freQty=1, and a zero-delay timer
            // defers the PopWindow call.
            RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + field.BtnURL + "&item_no=" + itemNo.Trim() + "&freQty=1','" + field.OpenParam + "','" + TB.ClientID + "')},0);", Page);
            // The typed text is cleared so the unmatched number does not stay in the cell.
            TB.Text = string.Empty;
        }
        e.Cancel = false;

    }
    /// <summary>
    /// Searches the grid's table for the number and returns true only when more than one row
    /// matches; a null dt returns false.
    /// </summary>
    bool ExistsItem(string ItemNO, DataTable dt)
    {
        if (dt != null)
        {
            DataRow[] drs = gvTendItemList.DtSource.Select(string.Format(" item_no = '{0}'", ItemNO));
            if (drs.Length > 1)
                return true;
            else
                return false;
        }
        return false;
    }
}
