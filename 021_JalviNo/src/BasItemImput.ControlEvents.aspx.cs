/*
 * Handles the postbacks of an item maintenance page. The rule checks guard changes to the
 * stock-management type, the stock flag, the sale flag, the trial flag and the day-clear flag.
 * Each check asks the business-logic objects about the item's current state, and when a rule is
 * broken it alerts and puts the control back to its previous value. Additional barcodes are
 * written straight to the database. Supplier and customer price rows are only added to, removed
 * from or edited in each grid's in-memory DtSource table and then rebound. Most handlers register
 * a TabShowDiv call or a scripted button click so the page reopens on the tab in use after the
 * postback. Four checkbox preferences are kept per browser as "1"/"0" cookies.
 */
using System;
using System.Linq;
using System.Text;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using System.Data;
using System.Web.UI.WebControls;

public partial class ProCode_Bas_BasItemImput : BasePage
{
	/// <summary>
	/// Business-logic helpers are created once per page instance, so each request gets its own set;
	/// the handlers below share them instead of creating new ones per call.
	/// </summary>
	private BDItemClsBll _objItemClsBll = new BDItemClsBll();
    private BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    private BDSupcustInfoBll _objSupcustBll = new BDSupcustInfoBll();
    private BDBaseCodeBll _objBaseCodeBll = new BDBaseCodeBll();
    private t_bd_item_info model = new t_bd_item_info();
    private BDItemBarcodeBll _objItemBarcodeBll = new BDItemBarcodeBll();
    /// <summary>
    /// Reused as the row to insert by btAddCode_Click; its item_no, item_barcode and modify_date
    /// are overwritten on each add.
    /// </summary>
    private t_bd_item_barcode modelBar = new t_bd_item_barcode();
    private BDSupcustItemBll _objSupBll = new BDSupcustItemBll();
    private BDItemSetupBll _bdSetup = new BDItemSetupBll();
    private BDItemBrandBll _dbBrand = new BDItemBrandBll();
    private SYSOperatorBll _sysOperatorBll = new SYSOperatorBll();
    private PCPriceFlowMasterBll _objPcPriceFlowMasterBll = new PCPriceFlowMasterBll();
    
    public string operation = "";

    public string Refreshid = "noRefreshid";

    /// <summary>
    /// Declared static, so each table is one instance shared by every request and user in the
    /// application domain, not per page.
    /// </summary>
    private static DataTable dtSupStar = new DataTable();
    private static DataTable dtCustomerStar = new DataTable();

    /// <summary>
    /// 根据 SID, item_stock_type 获取关联查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

    protected void ddlListStockType_SelectedIndexChanged(object sender, EventArgs e)
    {
			 // With stockTypeAlter set to "1", the new stock type is validated, and a failed check
			 // switches the list back to the other type. With any other value, the block at the
			 // end undoes the change in both directions, so the type cannot be changed here.
			 if(stockTypeAlter.Value == "1")
			 {
				 // Switching to "P" is refused when stock is not managed, when the item type is
				 // "1" or "P", when the item is a component of a combination, or while the item is
				 // being counted or is in storage. Each refusal resets the list to "B".
				 if(ddlListStockType.SelectedValue == "P")
                {
                    if (!this.ckStock.Checked)
                    {
                        // Clicking btn1Attribute from script reopens the attribute tab after the
                        // postback, so the user sees the reverted list and the alert in context.
                        BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                        BasePage.Alert("不管理库存的商品的库管类型不允许为批次", this.Page);
                        this.ddlListStockType.SelectedValue = "B";
                        return;
                    }


                    if (this.ddlItemType.SelectedValue == "1")
                    {
                        BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                        BasePage.Alert("捆绑商品不允许使用批次库管！", this.Page);
                        this.ddlListStockType.SelectedValue = "B";
                        return;
                    }

                    if (this.ddlItemType.SelectedValue == "P")
                    {
                        BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                        BasePage.Alert("自动加工商品不允许使用批次库管！", this.Page);
                        this.ddlListStockType.SelectedValue = "B";
                        return;
                    }

                    BDItemElementBll itemElementBll = new BDItemElementBll();
                    // itemCombExists returns text; any non-blank result counts as "is a
                    // component", and an empty or whitespace-only result lets the change pass.
                    string exists = itemElementBll.itemCombExists(this.txtItemNo.Text.Trim()).Trim();
                    if (exists.Length > 0)
                    {
                        BasePage.Alert("当前商品是混售商品的成分商品，不允许为批次", this.Page);
                        this.ddlListStockType.SelectedValue = "B";
                        return;
                    }

                    //盘点中
                    BDItemCombsplitBll itemComBll = new BDItemCombsplitBll();

                    // SearchInventory and SearchTendLuggage are checked in the same order in both
                    // branches, and each undoes the change toward the opposite type ("B" here, "P"
                    // below).
                    if(itemComBll.SearchInventory(this.txtItemNo.Text.Trim()))
                    {
                        BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                        BasePage.Alert("当前商品正在进行盘点，禁止修改库管类型", this.Page);
                        this.ddlListStockType.SelectedValue = "B";
                        return;
                    }

                    //寄存中
                    if (itemComBll.SearchTendLuggage(this.txtItemNo.Text.Trim()))
                    {
                        BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                        BasePage.Alert("当前商品正在被寄存，禁止修改库管类型", this.Page);
                        this.ddlListStockType.SelectedValue = "B";
                        return;
                    }
                }
                else if (ddlListStockType.SelectedValue == "B")
                {
                   
                    //盘点中
                    BDItemCombsplitBll itemComBll = new BDItemCombsplitBll();

                    if(itemComBll.SearchInventory(this.txtItemNo.Text.Trim()))
                    {
                        BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                        BasePage.Alert("当前商品正在进行盘点，禁止修改库管类型", this.Page);
                        this.ddlListStockType.SelectedValue = "P";
                        return;
                    }

                    //寄存中
                    if (itemComBll.SearchTendLuggage(this.txtItemNo.Text.Trim()))
                    {
                        BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                        BasePage.Alert("当前商品正在被寄存，禁止修改库管类型", this.Page);
                        this.ddlListStockType.SelectedValue = "P";
                        return;
                    }

                    #region 需求：批次类型修改为批量类型
                    // takePlace tells whether batch business already exists for the item, and
                    // param reads the system switch item_batch2base. Traces: business exists and
                    // the switch is "1", so "B" is kept; business exists and the switch is off, so
                    // it reverts to "P"; no business and the switch is "1", so the change goes
                    // straight through.
                    bool takePlace = false;
                    bool param = false;



                    takePlace = itemComBll.ItemPBizNum(this.txtItemNo.Text.Trim());
                    param = PubClass.GetSystemValue("item_batch2base").Equals("1");
                    
                    if(takePlace)
                    {
                        if(param)
                        {
                            // This accept path returns before the attr2click registration at the
                            // end, so the attribute tab is not reopened here.
                            this.ddlListStockType.SelectedValue = "B";
                            return;
                        }
                        else
                        {
                            BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                            BasePage.Alert("当前批次商品已发生业务，不允许修改为标准商品！", this.Page);
                            this.ddlListStockType.SelectedValue = "P";
                            return;
                        }
                    }

                    // With the switch off and no business, the batch stock must still be zero.
                    // itemPStockNum returning true is treated as non-zero stock, and the list
                    // reverts to "P".
                    if(!param)
                    {
                        if(itemComBll.itemPStockNum(this.txtItemNo.Text.Trim()))
                        {
                            BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                            BasePage.Alert("当前商品批次库存不为0，请先将库存调整为0后才可以修改为标准商品！", this.Page);
                            this.ddlListStockType.SelectedValue = "P";
                            return;
                        }
                    }    
                    #endregion
                }

                // Reached only when every check for the chosen value passed; the new selection
                // stays and the attribute tab is reopened.
                BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
				return;
			 }
		    
			 // Fallback when stockTypeAlter is not "1": whichever value was just picked is swapped
			 // back to the other one.
			 if(ddlListStockType.SelectedValue == "P")
			 {
				 BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                 ddlListStockType.SelectedValue = "B";
				 return;
			 }
			 
			 if(ddlListStockType.SelectedValue == "B")
			 {
				 BasePage.RegisterJs2("attr2click", "$('#btn1Attribute').click();", this.Page);
                 ddlListStockType.SelectedValue = "P";
			 }
    }

    /// <summary>
    /// 删除条码
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btDelCode_Click(object sender, EventArgs e)
    {
        // hidNOCode carries the barcode chosen on the client; Delete returning more than zero rows
        // counts as success.
        string barcode = hidNOCode.Text;
        if (_objItemBarcodeBll.Delete(barcode) > 0)
        {
            BasePage.Alert("删除成功！", this.Page);
        }
        else
        {
            BasePage.Alert("删除失败！", this.Page);
        }
        // The hidden value is cleared so a later postback does not delete the same barcode again,
        // and the list is rebound from the database to show the result.
        hidNOCode.Text = "";
        BindBarcodeList(txtItemNo.Text.ToString().Trim());
        BasePage.RegisterJs("TabShowDiv('divBlock5','btn1AuxiliaryAttributes');", this.Page);
    }

    /// <summary>
    /// 增加附加条码到数据库
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btAddCode_Click(object sender, EventArgs e)
    {
        string barcode = txtAddBarcode.Text.ToString().Trim();

        // Both the new barcode and the item number must be non-blank after trimming; otherwise
        // only the prompt is shown and nothing is written.
        if (txtAddBarcode.Text.ToString().Trim() != "" && txtItemNo.Text.Trim() != "")
        {
            // A new barcode must not already exist as an additional barcode, and (next check) must
            // not equal any existing item number, so one code cannot resolve to two items.
            bool exitBar = _objItemBarcodeBll.Exists(barcode);
            if (exitBar)
            {
                BasePage.Alert("附加条码名称已经存在,请修改或者重新输入商品条码！", this.Page);
                txtAddBarcode.Focus();
                BasePage.RegisterJs("TabShowDiv('divBlock5','btn1AuxiliaryAttributes');", this.Page);
                return;
            }

            exitBar = _objItemInfoBll.Exists(barcode);
            if (exitBar)
            {
                BasePage.Alert("附加条码名称已经存在相同的商品编码,请修改或者重新输入商品条码！", this.Page);
                txtAddBarcode.Focus();
                BasePage.RegisterJs("TabShowDiv('divBlock5','btn1AuxiliaryAttributes');", this.Page);
                return;
            }

            modelBar.item_no = txtItemNo.Text.Trim();
            string itemno = txtItemNo.Text.Trim();
            if (itemno == null)
            {
                BasePage.Alert("商品货号不存在！", this.Page);
                txtAddBarcode.Focus();
                BasePage.RegisterJs("TabShowDiv('divBlock5','btn1AuxiliaryAttributes');", this.Page);
                return;
            }

            modelBar.item_barcode = barcode;
            // The modification time comes from the web server's local clock.
            modelBar.modify_date = System.DateTime.Now;

            // Insert returning more than zero is success; either way the list is rebound, the tab
            // reopened and the input box cleared on the client.
            if (_objItemBarcodeBll.Insert(modelBar) > 0)
            {
                BasePage.Alert("增加成功!", this.Page);
            }
            else
            {
                BasePage.Alert("增加失败!", this.Page);

            }
            BindBarcodeList(modelBar.item_no);
            BasePage.RegisterJs("TabShowDiv('divBlock5','btn1AuxiliaryAttributes');", this.Page);
            BasePage.RegisterJs2("clearCodeInput","$('#txtAddBarcode').val('');", this.Page);
            hidNOCode.Text = "";
            return;
        }
        else
        {
            BasePage.Alert("请输入商品附加条码！", this.Page);
            BasePage.RegisterJs("TabShowDiv('divBlock5','btn1AuxiliaryAttributes');", this.Page);
            hidNOCode.Text = "";
        }
    }

    /// <summary>
    /// 单机编辑单元格、检查附加条码列表重复
    /// </summary>

    protected void gvBarcodeList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
    }


    protected void gvSupList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    protected void gvBranchList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows carry a DataRowView; header, footer and pager rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            string strFlag = (e.Row.DataItem as DataRowView)["sale_flag"].ToString().Trim();
            // A blank sale_flag is treated as the normal state. Any other text, for example a
            // non-empty flag value, paints the whole row red.
            if (string.IsNullOrWhiteSpace(strFlag))
            {
                strFlag = "正常";
            }
            if (strFlag != "正常")
            {
                e.Row.ForeColor = System.Drawing.Color.Red;
            }
        }
    }


    protected void btDelSup_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("TabShowDiv('divBlock7','btn1Supcust');", this.Page);

        // hidSupCode holds a 1-based row number, so "3" becomes index 2; the range check below
        // ignores indexes that are negative or past the last row.
        int iCode = SIString.TryInt(hidSupCode.Text) - 1;
        // The supplier grid always keeps at least one row: with one row left, the delete is
        // refused before any index is used.
        if (gvSupList.DtSource.Rows.Count == 1)
        {
            BasePage.Alert("最后一行，不允许删除！", this.Page);
            return;
        }
        if (iCode >= 0 && gvSupList.DtSource.Rows.Count > iCode)
        {
            // Only the in-memory DtSource table changes; DataTableBing redraws the grid from it
            // and hidIsDeleteRow is cleared afterwards.
            gvSupList.DtSource.Rows.RemoveAt(iCode);
            gvSupList.DataTableBing();
            hidIsDeleteRow.Text = string.Empty;
        }
    }

    protected void btAddSup_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("TabShowDiv('divBlock7','btn1Supcust');", this.Page);

        // Appends a blank row to the grid's in-memory table; nothing reaches the database in this
        // handler.
        gvSupList.DtSource.Rows.Add(gvSupList.DtSource.NewRow());
        gvSupList.DataTableBing();
    }


    #region 客户价格

    protected void btAddCustomer_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("TabShowDiv('divBlock8','btnCustomer');", this.Page);

        // Adds a blank customer-price row in memory only; the customer number is filled in through
        // gvCustomerList_CellEdit.
        gvCustomerList.DtSource.Rows.Add(gvCustomerList.DtSource.NewRow());
        gvCustomerList.DataTableBing();
    }

    /// <summary>
    /// gvList数据绑定
    /// </summary>
    protected void gvCustomerList_Bind()
    {
        // Applies the shared column configuration from ColumnsSetting to the customer grid.
        ColumnsSetting.SetGeneralColunms(gvCustomerList);
    }

    /// <summary>
    /// 绑定客户价格
    /// </summary>
    ///
    private void BindCustomerList(string itemNo)
    {
        // Replaces the grid's source with the customer prices loaded for itemNo, discarding any
        // unsaved in-memory edits.
        DataTable dtVendor = _objSupBll.SelectCustomerList(itemNo);
        gvCustomerList.DtSource = dtVendor;
        gvCustomerList.DataTableBing();
    }

    protected void gvCustomerList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        BasePage.RegisterJs("TabShowDiv('divBlock8','btnCustomer');", this.Page);
        DataRow dr = e.CurrentRow;
        // value is the cell's new content as already stored in the current row, so the duplicate
        // search below also finds this row.
        object value = dr[e.ColumnName];
        switch (e.ColumnName.ToLower())
        {
            case "supcust_no":
                //同一个客户录入价格重复提示并返回
                if (value.ToString().Trim() != "")
                {
                    // Single quotes are doubled to escape them inside the DataTable filter string.
                    // Because the edited row matches itself, a count above one means another row
                    // has the same customer; for example, two rows with the same number give a
                    // count of 2 and the edit is cancelled.
                    DataRow[] queryrows = gvCustomerList.DtSource.Select(" supcust_no = '" + value.ToString().Trim().Replace("'", "''") + "'");
                    if (queryrows.Length > 1)
                    {
                        BasePage.Alert("同一个商品客户价格不能重复，请重新输入！", this.Page);
                        e.Cancel = true;
                        return;
                    }

                    //检测客户是否存在
                    if (this._objSupcustBll.CustomerCount(value.ToString().Trim()) <= 0)
                    {
                        BasePage.Alert("客户不存在", this.Page);
                        e.Cancel = true;
                        return;
                    }

                    //取客户名称
                    string sSupName = _objSupcustBll.GetCustomerName(value.ToString().Trim());
                    // After the customer passes both checks, its name and sale way are copied into
                    // the row.
                    dr["sup_name"] = sSupName.ToString();

                    string sSaleWay = _objSupBll.selCustomerFlag(value.ToString().Trim());
                    dr["sale_way"] = sSaleWay.ToString();

                    // The four price columns are reset to 0 so the row does not keep prices
                    // entered for the previous customer.
                    dr["appointed_price"] = 0m;
                    dr["top_price"] = 0m;
                    dr["bottom_price"] = 0m;
                    dr["last_price"] = 0m;
                }
                break;
            default:
                BasePage.RegisterJs("TabShowDiv('divBlock8','btnCustomer');", this.Page);
                break;
        }
        // Registered again on every path that reaches the end, so the customer tab reopens after a
        // normal edit.
        BasePage.RegisterJs("TabShowDiv('divBlock8','btnCustomer');", this.Page);
    }

    protected void gvCustomerList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    protected void btDelCustomer_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("TabShowDiv('divBlock8','btnCustomer');", this.Page);

        // Same 1-based to 0-based conversion as the supplier delete, but with no last-row guard,
        // so the customer grid can be emptied.
        int iCode = SIString.TryInt(hidCustomerCode.Text) - 1;
        if (iCode >= 0 && gvCustomerList.DtSource.Rows.Count > iCode)
        {
            gvCustomerList.DtSource.Rows.RemoveAt(iCode);
            gvCustomerList.DataTableBing();
            hidCustomerIsDeleteRow.Text = string.Empty;
        }
    }

    #endregion
    protected void ddlSaleFlag_SelectedIndexChanged(object sender, EventArgs e)
    {
        BasePage.RegisterJs("TabShowDiv('divBlock2','btn1Attribute');", this.Page);
        // Only value "2" is checked. A non-zero quantity from GetStockQty for the item with branch
        // argument "0000" refuses the change and resets the list to "0"; a zero quantity keeps "2"
        // and only shows the notice.
        if (this.ddlSaleFlag.SelectedValue.Trim() == "2")
        {
            if (_objPcPriceFlowMasterBll.GetStockQty(txtItemNo.Text.Trim(), "0000") != 0)
            {
                BasePage.Alert("此处只修改总部仓库的属性为淘汰,当前库存不为零，无法淘汰商品！", this.Page);
                this.ddlSaleFlag.Focus();
                ddlSaleFlag.SelectedValue = "0";
                return;
            }
            BasePage.Alert("此处只修改总部仓库的属性为淘汰！", this.Page);

        }

    }

    protected void ckTryflag_OnCheckedChanged(object sender, EventArgs e)
    {
        // Only unchecking is checked. itemTryStockNum must return true, which the alert treats as
        // trial stock being zero; otherwise the box is checked again.
        if (!ckTryflag.Checked)
        {
            //退回为正品判断试用品库存是否为零
            if (!new BDItemInfoBll().itemTryStockNum(txtItemNo.Text.Trim()))
            {
                BasePage.Alert("当前试用品库存不为零，请先调整试用品库存后再更改为正品！", this.Page);
                ckTryflag.Checked = true;
            }
        }
    }

    protected void ckBaseSnFlag_SelectedIndexChanged(object sender, EventArgs e)
    {
        // No rule here; the handler only reopens the attribute tab after the postback.
        BasePage.RegisterJs("TabShowDiv('divBlock2','btn1Attribute');", this.Page);
    }


    protected void cbxCheckItem_CheckedChanged(object sender, EventArgs e)
    {
        if (cbxCheckItem.Checked)
        {
            // Unlike the cookie preferences below, this writes the system value Is_GetGoodsInfo
            // through PubClass, so the setting is not held per browser.
            PubClass.SetSystemValue("Is_GetGoodsInfo", "1");
        }
        else
        {
            PubClass.SetSystemValue("Is_GetGoodsInfo", "0");
        }
    }


    //选择存货是否
    protected void ckStock_CheckedChanged(object sender, EventArgs e)
    {
        // When IsZeroCanChangeStock() holds and the item still has stock, the change is refused in
        // both directions, which is why the box is flipped back with a negation instead of being
        // set to a fixed value.
        if(IsZeroCanChangeStock() && _objPcPriceFlowMasterBll.ExistStockQty(txtItemNo.Text.Trim()))
        {
			BasePage.Alert("当前库存不为0，不允许变更管理库存。请先将该商品的库存调整为0！", this.Page);

			ckStock.Checked = !ckStock.Checked;
			return;
        }
       

        BDItemElementBll itemCheck = new BDItemElementBll();
        // StaItem marks a component of an auto-transfer combination. Such items may not manage
        // stock (checking is refused) and are exempt from the batch rule below.
        bool StaItem = itemCheck.IsCombSta4Item(txtItemNo.Text.Trim());
        if (!ckStock.Checked)
        {
            // Unchecking is refused for a batch ("P") item that is not StaItem. Trace: "P" and
            // StaItem false gives the alert and the box goes back on; "P" and StaItem true falls
            // to the component checks instead.
            if (ddlListStockType.SelectedValue == "P" && !StaItem)
            {
                BasePage.Alert("当前商品为批次商品，必须管理库存！", this.Page);
                ckStock.Checked = true;
                return;
            }
            else
            {
                // A non-blank result from either component lookup, the combination lookup or the
                // auto-process split lookup, keeps stock managed.
                string strExists = itemCheck.itemCombExists(txtItemNo.Text.Trim()).Trim();
                if (strExists.Length > 0)
                {
                    BasePage.Alert("当前商品是成分商品，必须管理库存！", this.Page);
                    ckStock.Checked = true;
                    return;
                }

                string combSplitExists = new BDItemCombsplitBll().itemCombExistsByAutoProcess(txtItemNo.Text.Trim()).Trim();
                if (combSplitExists.Length > 0)
                {
                    BasePage.Alert("当前商品是成分商品，必须管理库存！", this.Page);
                    ckStock.Checked = true;
                    return;
                }
            }
        }
        else
        {
            if (StaItem)
            {
                BasePage.Alert("当前商品为自动转货商品的成分商品，不可管理库存！", this.Page);
                ckStock.Checked = false;
            }
        }
    }

    public void initWeightInfo()
    {
        // Adds the item type option "A"; each call adds another entry, and the day-clear box is
        // hidden.
        ddlItemType.Items.Add(new ListItem("混售商品", "A"));
        ckDayClear.Visible = false;
    }

    public void checkSupplyWithWeight()
    {
        BDItemElementBll itemCheck = new BDItemElementBll();
        // First rule: a component of a mixed-sale item may not have a supplier whose flag is "C"
        // or 联营; the supplier is reset to the item's main_supcust as stored in the database.
        string exists = itemCheck.itemCombExists(txtItemNo.Text.Trim()).Trim();
        if (exists.Length > 0)
        {
            if (txtSupFlag.Text.Trim() == "C" || txtSupFlag.Text.Trim() == "联营")
            {
                BasePage.Alert("当前商品为混售商品的成分商品，不能为联营供应商！", this.Page);

                //根据商品取得默认供应商
                DataTable dtItem = _objItemInfoBll.GetItemInfoByItem(txtItemNo.Text.Trim());
                if (dtItem.Rows.Count > 0)
                {
                    txtSupNo.objNo.Text = dtItem.Rows[0]["main_supcust"].ToString().Trim();
                    txtSupNo.objName.Text = dtItem.Rows[0]["sup_name"].ToString().Trim();

                    // selSupFlag2 returns "flag#rate"; only when it splits into at least two parts
                    // is the flag applied. For example "联营#12" sets the flag to 联营, unchecks and
                    // locks ckStock, and shows FormatRate("12") as an editable rate.
                    string sf = _objSupBll.selSupFlag2(txtSupNo.objNo.Text.Trim());
                    if (sf != "")
                    {
                        if (sf.Split('#').Length > 1)
                        {
                            txtSupFlag.Text = sf.Split('#')[0];
                            switch (txtSupFlag.Text.Trim())
                            {
                                case "购销":
                                    ckStock.Checked = true;
                                    ckStock.Enabled = true;
                                    txtCombRate.Enabled = false;
                                    txtCombRate.Text = PubClass.FormatRate("0");
                                    break;
                                case "代销":
                                    ckStock.Checked = true;
                                    ckStock.Enabled = false;
                                    txtCombRate.Enabled = false;
                                    txtCombRate.Text = PubClass.FormatRate("0");
                                    break;
                                case "联营":
                                    ckStock.Checked = false;
                                    ckStock.Enabled = false;
                                    lblCombRate.Text = "联营扣率：";
                                    txtCombRate.Enabled = true;
                                    txtCombRate.Text = PubClass.FormatRate(sf.Split('#')[1]);
                                    break;
                                case "扣率代销":
                                    ckStock.Checked = true;
                                    ckStock.Enabled = false;
                                    lblCombRate.Text = "代销扣率：";
                                    txtCombRate.Enabled = true;
                                    txtCombRate.Text = PubClass.FormatRate(sf.Split('#')[1]);
                                    break;
                                default:
                                    ckStock.Checked = true;
                                    ckStock.Enabled = true;
                                    txtCombRate.Enabled = false;
                                    txtCombRate.Text = PubClass.FormatRate("0");
                                    break;
                            }
                        }
                    }
                }
                // Returns whether or not a stored supplier was found, so the second rule is not
                // checked in the same call.
                return;
            }
        }

        // Second rule: item type "A" may not use a 扣率代销 supplier. It resets the supplier the same
        // way, also fills the combined "[no]name" display, and clears all three supplier fields
        // when the item has no stored row.
        if (ddlItemType.SelectedValue.Trim() == "A" && txtSupFlag.Text.Trim() == "扣率代销")
        {
            BasePage.Alert("当前商品为混售商品，不能为扣率代销供应商！", this.Page);

            //根据商品取得默认供应商
            DataTable dtItem = _objItemInfoBll.GetItemInfoByItem(txtItemNo.Text.Trim());
            if (dtItem.Rows.Count > 0)
            {
                txtSupNo.objNo.Text = dtItem.Rows[0]["main_supcust"].ToString().Trim();
                txtSupNo.objName.Text = dtItem.Rows[0]["sup_name"].ToString().Trim();
                txtSupNo.objTextShow.Text = "[" + txtSupNo.objNo.Text.Trim() + "]" + txtSupNo.objName.Text.Trim();
            }
            else
            {
                txtSupNo.objNo.Text = "";
                txtSupNo.objName.Text = "";
                txtSupNo.objTextShow.Text = "";
            }
            string sf = _objSupBll.selSupFlag2(txtSupNo.objNo.Text.Trim());
            if (sf != "")
            {
                if (sf.Split('#').Length > 1)
                {
                    txtSupFlag.Text = sf.Split('#')[0];
                    switch (txtSupFlag.Text.Trim())
                    {
                        case "购销":
                            ckStock.Checked = true;
                            ckStock.Enabled = true;
                            txtCombRate.Enabled = false;
                            txtCombRate.Text = PubClass.FormatRate("0");
                            break;
                        case "代销":
                            ckStock.Checked = true;
                            ckStock.Enabled = false;
                            txtCombRate.Enabled = false;
                            txtCombRate.Text = PubClass.FormatRate("0");
                            break;
                        case "联营":
                            ckStock.Checked = false;
                            ckStock.Enabled = false;
                            lblCombRate.Text = "联营扣率：";
                            txtCombRate.Enabled = true;
                            txtCombRate.Text = PubClass.FormatRate(sf.Split('#')[1]);
                            break;
                        case "扣率代销":
                            ckStock.Checked = true;
                            ckStock.Enabled = false;
                            lblCombRate.Text = "代销扣率：";
                            txtCombRate.Enabled = true;
                            txtCombRate.Text = PubClass.FormatRate(sf.Split('#')[1]);
                            break;
                        default:
                            ckStock.Checked = true;
                            ckStock.Enabled = true;
                            txtCombRate.Enabled = false;
                            txtCombRate.Text = PubClass.FormatRate("0");
                            break;
                    }
                    // Returns only after a "flag#rate" result was applied. An empty result, or one
                    // without '#', reaches the defaults below: blank flag, stock managed and
                    // editable, rate zero.
                    return;
                }
            }
            txtSupFlag.Text = "";
            ckStock.Checked = true;
            ckStock.Enabled = true;
            txtCombRate.Enabled = false;
            txtCombRate.Text = PubClass.FormatRate("0");
        }
    }

    #region 保存操作人习惯Cookies

    /// <summary>
    /// Each preference cookie gets no expiry, so it is a session cookie. When the request has none,
    /// a new one is added to the response; otherwise the response's cookie of that name is set, and
    /// the ASP.NET response collection creates it if it is absent.
    /// </summary>
    protected void cbxAdd_CheckedChanged(object sender, EventArgs e)
    {
        if (System.Web.HttpContext.Current.Request.Cookies["cbxAdd"] == null)
        {

            System.Web.HttpCookie cook = new System.Web.HttpCookie("cbxAdd");//初使化并设置Cookie的名称
            cook.Value = cbxAdd.Checked ? "1" : "0";
            System.Web.HttpContext.Current.Response.Cookies.Add(cook);//添加Cookie
        }
        else
        {
            Response.Cookies["cbxAdd"].Value = cbxAdd.Checked ? "1" : "0"; ;
        }
    }

    protected void cbxuploadwxshop_CheckedChanged(object sender, EventArgs e)
    {
        if (System.Web.HttpContext.Current.Request.Cookies["cbxuploadwxshop"] == null)
        {
            System.Web.HttpCookie cook = new System.Web.HttpCookie("cbxuploadwxshop");//初使化并设置Cookie的名称
            cook.Value = cbxuploadwxshop.Checked ? "1" : "0";
            System.Web.HttpContext.Current.Response.Cookies.Add(cook);//添加Cookie
        }
        else
        {
            Response.Cookies["cbxuploadwxshop"].Value = cbxuploadwxshop.Checked ? "1" : "0"; ;
        }
    }

    protected void cbxAdd2_CheckedChanged(object sender, EventArgs e)
    {
        if (System.Web.HttpContext.Current.Request.Cookies["cbxAdd2"] == null)
        {
            System.Web.HttpCookie cook = new System.Web.HttpCookie("cbxAdd2");//初使化并设置Cookie的名称
            cook.Value = cbxAdd2.Checked ? "1" : "0";
            System.Web.HttpContext.Current.Response.Cookies.Add(cook);//添加Cookie
        }
        else
        {
            Response.Cookies["cbxAdd2"].Value = cbxAdd2.Checked ? "1" : "0"; ;
        }
    }

    protected void cbxPrice_CheckedChanged(object sender, EventArgs e)
    {
        if (System.Web.HttpContext.Current.Request.Cookies["cbxPrice"] == null)
        {
            System.Web.HttpCookie cook = new System.Web.HttpCookie("cbxPrice");//初使化并设置Cookie的名称
            cook.Value = cbxPrice.Checked ? "1" : "0";
            System.Web.HttpContext.Current.Response.Cookies.Add(cook);//添加Cookie
        }
        else
        {
            Response.Cookies["cbxPrice"].Value = cbxPrice.Checked ? "1" : "0"; ;
        }
    }

    #endregion

    protected void ckDayClear_OnCheckedChanged(object sender, EventArgs e)
    {
        // Checking day-clear is refused for batch items; otherwise it forces type "B" and locks
        // the list so the type cannot become batch while day-clear is on.
        if (ckDayClear.Checked)
        {
            if (ddlListStockType.SelectedValue == "P")
            {
                BasePage.Alert("当前商品是批次商品，不允许为日清商品！", this.Page);
                ckDayClear.Checked = false;
                return;
            }
            ddlListStockType.SelectedValue = "B";
            ddlListStockType.Enabled = false;
        }
        else
        {
            // Unchecking unlocks the stock type list only when the system value item_batch is "1";
            // otherwise the list stays disabled.
            if (PubClass.GetSystemValue("item_batch") == "1")
            {
                ddlListStockType.Enabled = true;
            }
            else
            {
                ddlListStockType.Enabled = false;
            }
        }
    }

    #region 检查是否已经输入过交易单据

    protected void hidBtnDelItem_Click(object sender, EventArgs e)
    {
        // Copies the value held in hidSelectedItemType back into the item type list.
        ddlItemType.SelectedValue = hidSelectedItemType.Value;
    }

    /// <summary>
    /// 混售商品不允许在交易后删除
    /// </summary>
    private void checkIsOrNotModifyEleItemType()
    {
        // Acts only when the stored item type is "A" and the selected type differs; all other
        // cases leave the component list alone.
        string orgItemTypeStr = _objItemInfoBll.GetItemType(txtItemNo.Text.Trim());
        if (orgItemTypeStr == "A" && orgItemTypeStr != ddlItemType.SelectedValue.Trim())
        {
            BDItemElementBll eleItemBll = new BDItemElementBll();
            // The component list is read before DelAllCombItemNo runs, because the log entry needs
            // the item numbers that the delete removes.
            DataTable originEleItem = eleItemBll.GetAllItemNosByCombItemNo(txtItemNo.Text.Trim());
            bool isDel = eleItemBll.DelAllCombItemNo(txtItemNo.Text.Trim());
            if (isDel)
            {
                string sOpType = "商品档案";
                string sOpContent = "商品[" + txtItemNo.Text.Trim() + "]";
                string sOpFlag = "U";
                string sNoteID = txtItemNo.Text.Trim();
                string sOpTable = "t_bd_item_info";
                sOpContent += "商品类型原为混售商品，当前修改成商品类型为" + ddlItemType.SelectedItem.Text.Trim();
                StringBuilder sbItemElementInfo = new StringBuilder();
                // Builds "[X],[Y]," from components X and Y; TrimEnd drops the last comma, and
                // with no components the extra clause is left out of the log.
                for (int i = 0; i < originEleItem.Rows.Count; i++)
                {
                    sbItemElementInfo.Append("[" + originEleItem.Rows[i]["item_no"].ToString() + "],");
                }
                if (sbItemElementInfo.Length > 0)
                {
                    sOpContent += ",且其成分商品为" + sbItemElementInfo.ToString().TrimEnd(',') + ",且其成分商品已经删除";
                }
                PubClass.GetOperLog(sOpType, sOpContent, sOpFlag, sNoteID, sOpTable, "后台数据库日志");
            }
        }
    }

    #endregion

    protected void ckIsMilk_OnCheckedChanged(object sender, EventArgs e)
    {
        // The stage list is editable only while the milk box is checked.
        ddMilkStage.Enabled = ckIsMilk.Checked;
    }

    /// <summary>
    /// 打开分店价格时，先加载好价格信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidBranchPrice_Click(object sender, EventArgs e)
    {
        // Branch prices are loaded only while the grid has no rows, so reopening the tab does not
        // reload the grid or overwrite rows already shown.
        if (this.gvBranchList.Rows.Count == 0)
        {
            BindBranchList(txtItemNo.Text.Trim());
        }

        BasePage.RegisterJs("TabShowDiv('divBlock9','btn1BranchPrice');", this.Page);

    }
}
