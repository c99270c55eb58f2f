/*
 * Lets an operator find members, choose one, and maintain that member's stored-value items (item
 * number, price, limit quantity and amount, comments, dates), with changes held in the item grid's
 * DataTable until a save writes them. Searching rebinds the member grid and clears the item grid.
 * Choosing a member relies on the hidden fields HCardID and HCardNO, and btnSelectRow then loads
 * that card's items through ShowTendItem. Items come in from the comma-separated HSelectItems list
 * or from typing in the grid, and are removed by the one-based row in HItemRow. An item number
 * whose limit count from GetTendVipNum is above zero cannot be deleted, renumbered or re-added,
 * and the item grid's bind method keeps one blank row at the end for new entries.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;
using System.Data;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;


using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Domain;
public partial class ProCode_Vip_ValueTendCardMind : BasePage
{
    /// <summary>
    /// 逻辑类参数定义
    /// </summary>
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    PMSheetMasterBll _masterBll = new PMSheetMasterBll();
    RMTendVipInfoBll _tendBll = new RMTendVipInfoBll();
    BDItemInfoBll _itemBll = new BDItemInfoBll();
    /// <summary>
    /// After GetItemDataGrantBranch returns false, the methods below read AlterMessage from this
    /// same instance, so that call and the read must stay paired on one object.
    /// </summary>
    SheetManageBLL _SMBll = new SheetManageBLL();
    string card_id = string.Empty;
    string card_no = string.Empty;

    //单据交易码
    private const string _transNo = "PI";

    //连锁会员查询选项
    public string VipManageByArea
    {
        get
        {
            // Before the first page load stores a value, this reports "0". The value is passed to
            // the member query as the chain-member option.
            if (this.ViewState["vip_manage_by_area"] == null) { return "0"; }
            return this.ViewState["vip_manage_by_area"].ToString();
        }
    }

    #region 页面初始化
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {          
            // Read only on the first request. ViewState carries it across postbacks, so the system
            // setting is read once per page visit.
            this.ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            gvVipInfoList.ResetEmptyData();
        }

        // Registered on every request, postbacks included, so the layout script runs again after
        // each response.
        RegisterJs("SetDivHegith(11, '', 'Div1');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvTendItemList', 'Div1')", this.Page);
    }
    #endregion

    #region 绑定会员列表
    /// <summary>
    /// 绑定会员列表
    /// </summary>
    protected void gvVipInfoList_Bind()
    {
        // Request["menuId"] must be present, because Trim on a null value throws a
        // NullReferenceException.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvVipInfoList); //获取显示列表控制
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvVipInfoList);
        string searchText = "";
        // Placeholder text counts as no search. The textbox is cleared so the placeholder never
        // reaches the query.
        if (txtSearchText.Text.Trim().Equals("请输入关键字.."))
        {
            txtSearchText.Text = "";
            searchText = "";
        }
        // Reassigned from the textbox in every case, so the placeholder case ends up as an empty
        // string.
        searchText = txtSearchText.Text.Trim();
        string queryBrach = GVar.LoginBranchNo;
        // Area operators search by their area number instead of the login branch.
        if (GVar.IsAreaOper)
        {
            queryBrach = GVar.CBranchAearNo;
        }
        // The same paging model goes into the query and is then handed to SetPagingModel for
        // binding.
        _objVipInfoBll.SelectTendVidInfo(searchText, pagingModel, queryBrach, GVar.IsVipOnly, VipManageByArea, GVar.IsAreaOper);
        ColumnsSetting.SetPagingModel(pagingModel, gvVipInfoList);//执行绑定操作
    }
    #endregion

    #region 保存储值项目
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The member check comes before anything is collected, so nothing is read from the grid
        // when no card is chosen.
        List<t_rm_tend_vip_info> tend_vip = new List<t_rm_tend_vip_info>();
        //获取卡号
        if (string.IsNullOrEmpty(HCardID.Value.Trim()) || string.IsNullOrEmpty(HCardNO.Value.Trim()))
        {
            Alert("请选择一名会员！", this.Page);
            return;
        }

        try
        {
            // The grid's table may hold only the blank entry row, so passing this check does not
            // mean there are real items. The second check after the loop covers that case.
            if (gvTendItemList.DtSource == null || gvTendItemList.DtSource.Rows.Count == 0)
            {
                Alert("储值项目为空！", this.Page);
                return;
            }
            foreach (DataRow dr in gvTendItemList.DtSource.Rows)
            {
                if (dr != null)
                {
                    t_rm_tend_vip_info tend = new t_rm_tend_vip_info();
                    tend.card_id = this.HCardID.Value;
                    tend.card_no = this.HCardNO.Value;
                    // The second argument of each Try helper is its fallback: numbers default to
                    // 0, and dates that cannot be read default to the current time.
                    tend.item_no = SIString.TryStr(dr["item_no"]).Trim();
                    tend.limit_qty = SIString.TryDec(dr["limit_qty"], 0);
                    tend.sale_price = SIString.TryDec(dr["sale_price"], 0);
                    tend.limit_amt = SIString.TryDec(dr["limit_amt"], 0);
                    tend.com_flag = SIString.TryStr(dr["com_flag"]).Trim();
                    tend.comments = SIString.TryStr(dr["comments"]).Trim();
                    tend.begin_date = SIString.TryDateTime(dr["begin_date"], DateTime.Now);
                    tend.end_date = SIString.TryDateTime(dr["end_date"], DateTime.Now);
                    // The length check runs before the blank-number filter. One over-long comment
                    // stops the whole save, and nothing is written.
                    if (PubClass.IsOverChar(tend.comments, 21))
                    {
                        Alert(string.Format("{0} 备注过长，最大字符数为20(一个汉字充当两个字符)。", tend.item_no), this.Page);
                        return;
                    }

                    // Rows without an item number, such as the blank entry row, are left out.
                    if (!string.IsNullOrEmpty(tend.item_no))
                    {
                        tend_vip.Add(tend);
                    }
                   
                }
            }
            // Reached when the only rows were blank.
            if (tend_vip == null || tend_vip.Count == 0)
            {
                Alert("储值项目为空！", this.Page);
                return;
            }

            // The whole collected list is handed over together with the card id and number.
            _tendBll.InTendVipInfo(HCardID.Value, HCardNO.Value, tend_vip);
            Alert("保存成功", this.Page);
        }
        catch (Exception ex)
        {
            // Every failure, including one from the business layer, ends here with the exception
            // text appended.
            Alert("保存失败" + ex.Message, this.Page);
        }
    }

    #endregion

    #region 删除储值项目
    protected void lbtnDelete_Click(object sender, EventArgs e)
    {
        // HItemRow holds a one-based row number. A value of "3" removes Rows[2], while 0 or text
        // that is not a number only prompts for a selection.
        int itemRow = 0;
        if (gvTendItemList.DtSource != null)
        {
            if (int.TryParse(HItemRow.Value, out itemRow))
            {
                if (itemRow > 0)
                {
                    DataRow deleteViptendRow = gvTendItemList.DtSource.Rows[itemRow - 1];
                    if (deleteViptendRow != null)
                    {
                        int limitNum = 0;
                        RMTendVipInfoBll objTendBll = new RMTendVipInfoBll();
                        string itemNo = SIString.TryStr(deleteViptendRow["item_no"], "");
                        // The member check comes after the row is fetched, but before any lookup
                        // that uses the card.
                        if (string.IsNullOrEmpty(HCardID.Value.Trim()) || string.IsNullOrEmpty(HCardNO.Value.Trim()))
                        {
                            Alert("请选择一名会员！", this.Page);
                            return;
                        }
                        string cardId = HCardID.Value.Trim();
                        // A stored limit count above zero for this card and item blocks deletion.
                        limitNum = objTendBll.GetTendVipNum(cardId,itemNo);
                        if (limitNum > 0)  //限定次数大于0不能删除
                        {
                            Alert("限定次数非 0 次，不能删除！", this.Page);
                        }
                        else
                        {
                            //项目中配置的不能删除，只录入会员表中的才能被删除
                            DataTable memberTypeItemDt = objTendBll.GetTendVipTypeItemInfo(cardId, itemNo);
                            // Any returned row means the item comes from the member type's
                            // configuration.
                            if (memberTypeItemDt.Rows.Count > 0)
                            {
                                Alert("项目[" + itemNo + "]为默认项目不允许删除！", this.Page); 
                            }
                            else
                            {
                                // Only the in-memory table changes here. Nothing is written until
                                // btnSave_Click.
                                gvTendItemList.DtSource.Rows.RemoveAt(itemRow - 1);
                                gvTendItemList.DataTableBing();
                            }
                        }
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
        else
        { 
            Alert("请选择要删除的项目！", this.Page);
        }
    }
    #endregion

    #region 查询
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Rebinding runs the member query again with the current search text. The item grid is
        // emptied because the earlier selection no longer applies.
        gvVipInfoList.DataTableBing();
        gvTendItemList.DtSource = null;
        gvTendItemList.DataBind();
    }
    #endregion

    #region 行选择 客户单点载入数据 用于储值项目明细
    /// <summary>
    /// 行选择触发事件 用于储值项目明细
    /// </summary>           
    protected void btnSelectRow_Click(object sender, EventArgs e)
    {
        if (gvVipInfoList.DtSource != null)
        {
            // If either hidden card field is empty, nothing is loaded and the selection is left as
            // it was.
            if (string.IsNullOrEmpty(HCardID.Value.Trim()) || string.IsNullOrEmpty(HCardNO.Value.Trim()))
            {
                return;
            }
            ShowTendItem(HCardID.Value, HCardNO.Value);

            #region 当前行选中
            int index = 0;
            // A linear scan in which the first row with a matching card_id wins. When none
            // matches, SelectedIndex keeps its old value.
            foreach (DataRow dr in gvVipInfoList.DtSource.Rows)
            {
                if (SIString.TryStr(dr["card_id"]).Equals(HCardID.Value))
                {
                    gvVipInfoList.SelectedIndex = index;
                    break;
                }
                index++;
            }
            #endregion
        }
    }
    #endregion

    #region  选择商品项目
    protected void btnItemSelect_Click(object sender, EventArgs e)
    {
        // Messages from every skipped item are gathered and shown in one alert at the end.
        StringBuilder committedMsg = new StringBuilder();
        RMTendVipInfoBll rmTendBll = new RMTendVipInfoBll();
        //查询条件
        //获取会员卡号
        string vip_cardId = HCardID.Value.Trim();
        if (string.IsNullOrEmpty(HCardID.Value.Trim()) || string.IsNullOrEmpty(HCardNO.Value.Trim()))
        {
            Alert("请选择一名会员！", this.Page);
            return;
        }
        if (gvTendItemList.DtSource == null)
        {
            Alert("请选择一名会员！", this.Page);
            return;
        }

        // For example, "A01,B02" gives two item numbers, handled in order.
        string[] arrItemNoSelect = HSelectItems.Value.Split(',');

        foreach (string itemNoSelect in arrItemNoSelect)
        {
            // Single quotes are doubled for the DataTable filter syntax. Items already in the grid
            // are skipped without a message.
            if (gvTendItemList.DtSource.Select(string.Format(" item_no = '{0}'", itemNoSelect.Replace("'", "''"))).Length <= 0)
            {
                // Items that already have a nonzero limit count for this card are reported and
                // skipped.
                int num = rmTendBll.GetTendVipNum(vip_cardId, itemNoSelect);
                if (num > 0)  //限定次数大于0不能修改
                {
                    committedMsg.AppendFormat("商品[{0}]限定次数非 0 次，不能修改项目编号！", itemNoSelect);
                    committedMsg.AppendLine();
                    continue;
                }
                DataRow row = gvTendItemList.DtSource.NewRow();
                DataRow masterTable = null;
                DataTable dt = null;
                dt = _itemBll.GetItemInfoByItem(itemNoSelect);
                // An item that this lookup cannot find is skipped without a message.
                if (dt != null && dt.Rows.Count > 0)
                {
                    masterTable = dt.Rows[0];
                }
                if (masterTable != null)
                {
                    // If the branch data grant fails, a message is collected and the row is
                    // not added.
                    if (!_SMBll.GetItemDataGrantBranch(itemNoSelect, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, GVar.LoginBranchNo, ""))
                    {
                        committedMsg.AppendLine(_SMBll.AlterMessage);
                        continue;
                    }
                    row["item_no"] = itemNoSelect;
                    row["item_name"] = masterTable["item_name"].ToString();
                    row["sale_price"] = masterTable["sale_price"].ToString();
                    row["limit_qty"] = 0;
                    row["real_qty"] = 0;
                    row["leave_qty"] = 0;
                    row["limit_amt"] = 0;
                    row["comments"] = string.Empty;

                    // The new row takes the place of the blank entry row, so only real items come
                    // before the blank row the bind step adds back.
                    DataRow[] rows = gvTendItemList.DtSource.Select("item_no='' or item_no is null ");
                    if (rows.Length > 0)
                    {
                        gvTendItemList.DtSource.Rows.Remove(rows[0]);
                    }
                    gvTendItemList.DtSource.Rows.Add(row);
                }              
            }
        }
        // The alert is raised even when no message was gathered.
        Alert(committedMsg.ToString(), this.Page);
        gvTendItemList.DataTableBing();
    }
    
    #endregion

    #region 查询储值项目明细
    /// <summary>
    /// 查询储值项目明细
    /// </summary>
    /// <param name="CardID"></param>
    /// <param name="CardNO"></param>
    private void ShowTendItem(string CardID, string CardNO)
    {
        // Replaces the grid's table with a fresh query for the card, dropping any unsaved edits.
        DataTable dataSource = _tendBll.GetTendVipInfoList(CardID, CardNO);
        gvTendItemList.DtSource = dataSource;
        gvTendItemList.DataTableBing();
    }
    #endregion

    #region 绑定储值项目清单
    /// <summary>
    /// 绑定储值项目清单
    /// </summary>
    protected void gvTendItemList_Bind()
    {
        // The new row is created every time, but it is added only when no blank row exists, so a
        // bind adds at most one blank row.
        ColumnsSetting.SetGeneralColunms(this.gvTendItemList);
        if (this.gvTendItemList.DtSource != null)
        {
            DataRow dr = this.gvTendItemList.DtSource.NewRow();

            DataRow[] rows = this.gvTendItemList.DtSource.Select("item_no='' or item_no is null ");
            if (rows.Length == 0)
            {
                this.gvTendItemList.DtSource.Rows.Add(dr);
            }
        }
        // Totals are recomputed after the possible blank row has been added.
        this.gvTendItemList.DataSumRefresh();
    }
    #endregion

    /// <summary>
    /// 会员列表行绑定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvVipInfoList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
    }

    #region 修改储值项目
    /// <summary>
    /// Item-number edits are checked against limit counts, duplicates, sale status and data grants,
    /// with e.Cancel set on any rejection. Comment edits are shortened.
    /// </summary>
    protected void gvTendItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow rowItemList = e.CurrentRow;
        // The row already holds the new value, while e.OldValue holds the one being replaced.
        object newValue = rowItemList[e.ColumnName];
        string message = string.Empty;
        if (e.ColumnName.ToLower() == "item_no")
        {
            if (rowItemList != null)
            {
                RMTendVipInfoBll objTendBll = new RMTendVipInfoBll();
                // The limit check uses the old number, so an item already in use for this card
                // cannot be renamed.
                string itemNo = SIString.TryStr(e.OldValue, "");
                if (string.IsNullOrEmpty(HCardID.Value.Trim()) || string.IsNullOrEmpty(HCardNO.Value.Trim())) {
                    Alert("请选择一名会员！", this.Page);
                    return;
                }
                string cardId = HCardID.Value.Trim();
                int limitNum = objTendBll.GetTendVipNum(cardId, itemNo);
                if (limitNum > 0) {
                    Alert("限定次数非 0 次，不能修改项目编号！", this.Page);
                    e.Cancel = true;
                    return;
                }
            }
            // Clearing the number turns the row back into a blank entry row and skips the rebind
            // at the end.
            if (newValue.ToString().Trim().Equals(string.Empty))
            {
                rowItemList["item_no"] = string.Empty;
                rowItemList["item_name"] = string.Empty;
                rowItemList["sale_price"] = 0;
                rowItemList["limit_qty"] = 0;
                rowItemList["real_qty"] = 0;
                rowItemList["leave_qty"] = 0;
                rowItemList["limit_amt"] = 0;
                rowItemList["comments"] = string.Empty;
                return;
            }
            // ExistsItem counts the edited row as well, which already holds the new value.
            if (ExistsItem(SIString.TryStr(newValue).Trim(), this.gvTendItemList.DtSource))
            {
                Alert("已经存在相同项目编号！", this.Page);
                e.Cancel = true;
                return;
            }
            //检查商品状态
            if (!_itemBll.IsSaleflag(newValue.ToString(), GVar.LoginBranchNo))
            {
                Alert("[" + newValue.ToString() + "]为停售或淘汰商品不允许设置为储值项目！", this.Page);
                e.Cancel = true;
                return;
            }
            // This direct lookup runs first, and the fuzzier ItemExist path is used only when it
            // finds nothing.
            DataRow masterTable = null;
            DataTable dt = null;
            dt = _itemBll.GetItemInfoByItem(newValue.ToString());
            if (dt != null && dt.Rows.Count > 0)
            {
                masterTable = dt.Rows[0];
            }
            if (masterTable != null)
            {
                if (!_SMBll.GetItemDataGrantBranch(newValue.ToString(), GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, GVar.LoginBranchNo, ""))
                {
                    Alert(this._SMBll.AlterMessage, this.Page);
                    e.Cancel = true;
                    return;
                }
                rowItemList["item_name"] = masterTable["item_name"].ToString();
                rowItemList["sale_price"] = masterTable["sale_price"].ToString();
            }
            else
            {
                // The value of existsInfo picks the branch: 0 means not found, 1 means a single
                // match loaded through GetItemInfoByItemForMind, and any other value opens the
                // pick window.
                SheetManageBLL managerBLL = new SheetManageBLL();
                string itemNotNull = newValue.ToString().Trim();
                int existsInfo = managerBLL.ItemExist(itemNotNull, "");
                if (existsInfo == 0)
                {
                    Alert("商品[" + itemNotNull + "]不存在！", this.Page);
                    e.Cancel = true;
                    return;
                }
                else if (existsInfo == 1)
                {
                    dt = _itemBll.GetItemInfoByItemForMind(itemNotNull);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        masterTable = dt.Rows[0];
                    }
                    if (masterTable != null)
                    {
                        // The resolved item number can differ from what was typed, so the grant,
                        // duplicate and sale checks are repeated on the resolved number.
                        if (!_SMBll.GetItemDataGrantBranch(masterTable["item_no"].ToString(), GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, GVar.LoginBranchNo, ""))
                        {
                            // The resolved number in the grant message is swapped for the text the
                            // operator typed.
                            Alert(_SMBll.AlterMessage.Replace(masterTable["item_no"].ToString(), itemNotNull), this.Page);
                            e.Cancel = true;
                            return;
                        }
                        string resolvedNo = masterTable["item_no"].ToString();
                        // The edited row is excluded, because it holds the typed text and not the
                        // resolved number.
                        if (gvTendItemList.DtSource.Select(string.Format(" item_no = '{0}'", resolvedNo.Replace("'", "''"))).Any(r => r != rowItemList))
                        {
                            Alert("已经存在相同项目编号！", this.Page);
                            e.Cancel = true;
                            return;
                        }
                        if (!_itemBll.IsSaleflag(resolvedNo, GVar.LoginBranchNo))
                        {
                            Alert("[" + itemNotNull + "]为停售或淘汰商品不允许设置为储值项目！", this.Page);
                            e.Cancel = true;
                            return;
                        }
                        // The typed text is replaced with the resolved item number.
                        rowItemList["item_no"] = masterTable["item_no"].ToString();
                        rowItemList["item_name"] = masterTable["item_name"].ToString();
                        rowItemList["sale_price"] = masterTable["sale_price"].ToString();
                    }
                    else
                    {
                        Alert("商品[" + itemNotNull + "]不存在！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    // The pick window is opened with the typed text. The edit is then cancelled,
                    // overriding the false set inside FindItemOnCellEdit.
                    FindItemOnCellEdit(sender, e, newValue.ToString());
                    e.Cancel = true;
                    return;
                }
            }
        }
        // Shortens over-long comments in place instead of rejecting the edit.
        if (e.ColumnName.ToLower() == "comments")
        {
            string comments = SIString.TryStr(rowItemList["comments"]);
            string tendcomments = "";
            // The prefix grows one character at a time and stops at the first prefix that
            // IsOverChar reports as over 20, so the result is that prefix.
            if (PubClass.IsOverChar(comments, 20))
            {
                for (int i = 0; i < comments.Length; i++)
                {
                    if (PubClass.IsOverChar(tendcomments, 20))
                    {
                        break;
                    }
                    else
                    {
                        tendcomments = tendcomments + comments.Substring(i, 1);
                    }
                }
                rowItemList["comments"] = tendcomments;
            }
        }
        // Every path that does not return early rebinds, which refreshes the blank row and the
        // totals.
        gvTendItemList.DataTableBing();  
    }
    #endregion

    #region 快速查询
    /// <summary>
    /// Opens the column's pick window for the typed text and clears the cell, which is the target
    /// the window is given by its client id.
    /// </summary>
    public void FindItemOnCellEdit(object sender, GridViewCellEventArgs e, string itemNo)
    { 
        SheetManageBLL _managerBLL = new SheetManageBLL();
        EditClickCellField clickCell = ((GridViewEx)sender).Columns[e.ColumnIndex] as EditClickCellField;
        TextBox txtCell = ((GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as TextBox;
        // The text is URL-encoded for the query string, then escaped again because it is placed
        // inside a JavaScript string literal.
        string itemNoParam = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(itemNo.Trim()));
        // setTimeout with 0 delays the popup until the current client script has finished.
        RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + clickCell.BtnURL + "&item_no=" + itemNoParam + "&freQty=1','" + clickCell.OpenParam + "','" + txtCell.ClientID + "')},0);", this.Page);
     
        txtCell.Text = string.Empty;
        e.Cancel = false;
    }
    #endregion

    #region 判断储值商品列表中是否存在选中列表
    /// <summary>
    /// The dt argument only gates the lookup, and the query runs on the grid's own table.
    /// </summary>
    private bool ExistsItem(string ItemNO, DataTable dt)
    {
        if (dt != null)
        {
            DataRow[] dataRows = gvTendItemList.DtSource.Select(string.Format(" item_no = '{0}'", (ItemNO ?? string.Empty).Replace("'", "''")));
            // The count is above 1 and not above 0 because the edited row already holds the new
            // number. For example, typing A01 when one other row has A01 gives 2, which is a
            // duplicate.
            if (dataRows.Length > 1)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
