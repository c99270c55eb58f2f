/*
 * Edits the component list of one composite item. The first non-postback request fills the header
 * from the item record and the grid from the item's stored component rows. Later postbacks add,
 * edit, delete and validate rows held in gvStandard.DtSource, and btnSave_Click writes them
 * through UpdateCombItemNo. The type label in txtItemType, set at load from combine_sta, decides
 * which components are accepted: bundle and auto-processing items refuse batch-stock components,
 * auto-transfer items refuse stock-managed ones, and the two document types refuse consignment
 * components when dx_flag is "1". hidIsChange marks unsaved edits, and printing hands a CommReport
 * to the report page through Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using Microsoft.Reporting.WebForms;



public partial class ProCode_Bas_ItemComposeInput : BasePage
{
    #region 定义变量
    BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();//商品信息业务类
    BDItemCombsplitBll _objItemCombsplitBll = new BDItemCombsplitBll();//商品捆绑/拆分关系业务类
    t_bd_item_info model = new t_bd_item_info();//商品信息实体类


    SIFunctions _comFun = new SIFunctions();

    /// <summary>
    /// This field belongs to the current request only. It holds whatever the first load or an
    /// item-number cell edit of this request assigned to it.
    /// </summary>
    string itemNo = string.Empty;

    string _tradeversions = "";

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request reads item_no from the query string and loads data. Postbacks
        // work on the rows already held by the grid.
        if (!IsPostBack)
        {

            // The client handler cancels the postback whenever ColumnSetting() returns false.
            btnSet.Attributes.Add("onclick", "if(!ColumnSetting()) return false;");//设置字段
            // TryStr turns a missing query value into a string before Trim, so an absent item_no
            // leaves the header and grid unfilled rather than failing.
            itemNo = SIString.TryStr(Request.QueryString["item_no"]).Trim();
            if (!string.IsNullOrEmpty(itemNo))
            {
                setOrderMessage(itemNo);
            }

            //设置返回页面
            hidReturnUrl.Text = "ItemCompose.aspx?menuId=" + Request.QueryString["menuId"].Trim();
        }

        // This value is read again on every request, postbacks included.
        _tradeversions = PubClass.GetSystemValue("tradeversions", "");

        // The postback to btnSave_Click only happens when the client-side checkData() returns
        // true.
        btnSave.Attributes.Add("onclick", "if(!checkData()){return false;}");//保存
        //计算自适应表头
        RegisterJs2("divHegith", "SetDivHegith(5,'SheetBasic','SheetDetailDiv');", Page);
    }



    #region 初始化界面单据信息
    /// <summary>
    /// 修改信息时
    /// </summary>
    private void setOrderMessage(string strItemNO)
    {
        // combineSta stays empty when the item lookup returns no row. In that case the header
        // boxes keep their values and the consignment filter below is skipped.
        string combineSta = string.Empty;

        // Only the first returned row is used to fill the header.
        DataTable dtOrdMessage = _objItemInfoBll.SelectOrderMessage(strItemNO);
        if (dtOrdMessage.Rows.Count > 0)
        {
            txtItemNo.Text = dtOrdMessage.Rows[0]["item_no"].ToString().Trim();
            txtUnitNo.Text = dtOrdMessage.Rows[0]["unit_no"].ToString().Trim();
            txtItemSize.Text = dtOrdMessage.Rows[0]["item_size"].ToString().Trim();
            txtItemName.Text = dtOrdMessage.Rows[0]["item_name"].ToString().Trim();
            combineSta = dtOrdMessage.Rows[0]["combine_sta"].ToString().Trim();

            // The combine_sta code is turned into a display label: "1" bundled item, "2" document
            // split, "3" document combine, "4" auto transfer, "P" auto processing, and anything
            // else ordinary item. Save, cell edit and the item picker compare these exact label
            // strings later, so the label text acts as the type key.
            if (combineSta == "1")
            {
                txtItemType.Text = "捆绑商品";
            }
            else if (combineSta == "2")
            {
                txtItemType.Text = "制单拆分";
            }
            else if (combineSta == "3")
            {
                txtItemType.Text = "制单组合";

            }
            else if (combineSta == "4")
            {
                txtItemType.Text = "自动转货";

            }
            else if (combineSta == "P")
            {
                txtItemType.Text = "自动加工";
            }
            else
            {
                txtItemType.Text = "普通商品";

            }
            // The first character of GVar.PriceRight decides whether the purchase price may be
            // shown. Without it the box switches to password mode. Its value is written as an
            // attribute because an ASP.NET password TextBox does not render its Text.
            if (!GVar.PriceRight.Substring(0, 1).Equals("1"))
            {
                txtPrice.TextMode = TextBoxMode.Password;
                txtPrice.Attributes.Add("value", PubClass.FormatPrice(dtOrdMessage.Rows[0]["price"].ToString().Trim()));
            }
            else
            {
                txtPrice.Text = PubClass.FormatAmount(dtOrdMessage.Rows[0]["price"].ToString().Trim());

            }
            // The third character of PriceRight (index 2) controls the sale price in the same way.
            if (!GVar.PriceRight.Substring(2, 1).Equals("1"))
            {
                txtSalePrice.TextMode = TextBoxMode.Password;
                txtSalePrice.Attributes.Add("value", PubClass.FormatPrice(dtOrdMessage.Rows[0]["sale_price"].ToString().Trim()));
            }
            else
            {
                txtSalePrice.Text = PubClass.FormatAmount(dtOrdMessage.Rows[0]["sale_price"].ToString().Trim());
            }
        }
        // 制单拆分、 制单组合
        DataTable dt = _objItemCombsplitBll.SelectOrderMessage(strItemNO);
        // For the two document types, consignment components are removed from the loaded rows.
        // Passing comb_item_no only chooses which column names the removed items in the alert;
        // filtering is still done by item_sup_flag.
        if (!string.IsNullOrEmpty(combineSta))
        {
            if ("2".Equals(combineSta) || "3".Equals(combineSta))
            {
                DxFilter(dt, "comb_item_no");
            }
        }

        // When no component rows exist, one blank row is added so the grid shows an editable line.
        // The footer totals are set to zero directly instead of being computed over that blank
        // row.
        if (dt.Rows.Count < 1)
        {
            dt.Rows.Add(dt.NewRow());
            foreach (DataControlField dc in gvStandard.Columns)
            {
                // Every column of gvStandard must implement IDataField here, because the cast
                // result is used without a null check.
                IDataField gc = dc as IDataField;
                if (gc.IsSum)
                {
                    gc.SumDec = Convert.ToDecimal(0);
                }
            }
        }
        else
        {
            foreach (DataControlField dc in gvStandard.Columns)
            {
                IDataField gc = dc as IDataField;
                if (gc.IsSum)
                {
                    // Each summed column gets its total from DataTable.Compute over the column
                    // named by ColName. For example, item_qty values 2 and 3 give a footer of 5.
                    gc.SumDec = Convert.ToDecimal(dt.Compute("Sum(" + gc.ColName + ")", ""));
                }
            }
        }
        gvStandard.DtSource = dt;
        gvStandard.DataTableBing();
    }
    #endregion

    #region gvStandard相关事件
    //查询
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // The grid returns to its first page before rebinding. btnSet_Click passes btnQuery's
        // client id to the column settings window, so this handler also refreshes the grid after a
        // settings change.
        gvStandard.CurrentPageIndex = 0;
        gvStandard.DataTableBing();
    }

    protected void btnLeft_Click(object sender, EventArgs e)
    {
        // This appends an all-blank row for typing a new component. The picker removes blank rows
        // again, and save skips the item checks for rows without an item number.
        gvStandard.DtSource.Rows.Add(gvStandard.DtSource.NewRow());
        gvStandard.DataTableBing();
    }


    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            SheetManageBLL objSheetManage = new SheetManageBLL();
            // Auto-transfer items use their own validation branch below; all other types use this
            // one. Either branch, if it does not return early, ends in the same UpdateCombItemNo
            // write.
            if (txtItemType.Text.Trim() != "自动转货")
            {
                StringBuilder sbSaleError = new StringBuilder();
                decimal dTotalOriCost = 0;      //全部成分总原价
                decimal dTotalQty = 0;          //全部成分总数量
                // Every row is visited, blank ones included. Blank rows skip the item checks but
                // still add their price and quantity to the totals.
                for (int rowIndex = 0; rowIndex < gvStandard.DtSource.Rows.Count; rowIndex++)
                {

                    // A row with an item number must have a quantity above zero. A non-numeric
                    // quantity makes Convert.ToDecimal throw, and the outer catch then reports a
                    // failed save.
                    if (gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString().Trim() != "")
                    {
                        // 验证成分数量
                        if (Convert.ToDecimal(gvStandard.DtSource.Rows[rowIndex]["item_qty"].ToString().Trim()) <= 0)
                        {
                            Alert("列表中存在成分数量为0的商品不能保存，请重新输入！", Page);
                            return;
                        }
                        #region 自动加工拆分比例库管
                        // The component's item record is read again at save time, so the
                        // stock_type checks use current data rather than what the row held when it
                        // was added.
                        DataTable dtItem = _objItemInfoBll.SelectOrderMessage(gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString().Trim());
                        if (dtItem.Rows.Count > 0 && dtItem.Rows != null)
                        {
                            DataRow dr = dtItem.Rows[0];
                            if (dr != null)
                            {
                                //捆绑拆分(只能是非批次库管)
                                if (txtItemType.Text.Trim() == "捆绑商品" && dr["stock_type"].ToString().ToLower() == "p")
                                {
                                    Alert("捆绑商品的成分商品只能选择非批次库管商品，" + gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString() + "不能为成分商品！", Page);
                                    return;
                                }

                                //自动加工(只能是非批次库管)
                                if (txtItemType.Text.Trim() == "自动加工"
                                    && (dr["stock_type"].ToString().ToLower() == "p"))
                                {
                                    Alert("自动加工商品的成分商品只能选择非批次库管商品，" + gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString() + "不能为成分商品！", Page);
                                    return;
                                }
                            }

                        }
                        #endregion

                        // 商品编号
                        int Check = objSheetManage.ItemExist(gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString().Trim(), "");

                        // ItemExist returning 0 means the item number is unknown. The first
                        // failing row stops the whole save before anything is written.
                        if (Check == 0)
                        {
                            Alert("商品[" + gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString().Trim() + "]不存在，请重新输入！", Page);
                            return;
                        }
                    }

                    //售价
                    if (SIString.TryDec(gvStandard.DtSource.Rows[rowIndex]["sale_price"], 0) <= 0)
                    {
                        sbSaleError.Append(gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString().Trim());
                    }

                    // 计算 总原价
                    decimal dPrice = SIString.TryDec(gvStandard.DtSource.Rows[rowIndex]["price"], 0);
                    // The totals feed the weighted reference cost. For example, price 4 with qty 1
                    // and price 10 with qty 3 give a cost of 34 over a quantity of 4.
                    decimal dQty = SIString.TryDec(gvStandard.DtSource.Rows[rowIndex]["item_qty"], 0);
                    dTotalQty += dQty;
                    dTotalOriCost += dPrice * dQty;

                }

                if (txtItemType.Text.Trim() == "自动加工")
                {
                    // The reference cost is the quantity-weighted average price: 34 / 4 = 8.5 in
                    // the example above. A total quantity of zero gives 0, so the check below
                    // passes.
                    decimal dRefCost = (dTotalQty > 0) ? SIString.TryDec(dTotalOriCost / dTotalQty, 0) : 0;
                    decimal dCost = SIString.TryDec(txtPrice.Text, 0);

                    // The save is refused when the weighted component cost is higher than the
                    // purchase price in the header.
                    if (dRefCost > dCost)
                    {
                        Alert("成分商品的比例加权后的进价不能超过自动加工商品的进货价！", Page);
                        return;
                    }
                }

            }
            else
            {
                // For auto transfer there is no quantity or existence check here. Instead,
                // components already used by another composite item are collected and reported
                // together.
                StringBuilder sbError = new StringBuilder();
                StringBuilder sbSaleError = new StringBuilder();
                for (int rowIndex = 0; rowIndex < gvStandard.DtSource.Rows.Count; rowIndex++)
                {

                    if (gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString().Trim() != "")
                    {


                        string sItemNo = gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString().Trim();
                        // IsComponentItem returns text about the item's existing parent items.
                        // When that text is non-empty and does not contain this item's number, the
                        // component belongs to some other item.
                        string sBaseItem = _objItemCombsplitBll.IsComponentItem(sItemNo);
                        if (sBaseItem.Length > 0 && (!sBaseItem.Contains(txtItemNo.Text.Trim())))
                        {
                            sbError.Append(sItemNo + ",");
                        }

                    }

                    //售价
                    if (SIString.TryDec(gvStandard.DtSource.Rows[rowIndex]["sale_price"], 0) <= 0)
                    {
                        sbSaleError.Append(gvStandard.DtSource.Rows[rowIndex]["item_no"].ToString().Trim());
                    }

                }

                // All offending item numbers go into one alert, and the trailing comma is trimmed
                // off.
                if (sbError.Length > 0)
                {
                    Alert("商品[" + sbError.ToString().TrimEnd(',') + "]已经是成分商品，自动转货类型不允许重复的成分商品被使用，请重新输入！", Page);
                    return;
                }
            }

            //数据库保存成分信息
            _objItemCombsplitBll.UpdateCombItemNo(txtItemNo.Text.Trim(), gvStandard.DtSource);



        }
        catch (Exception)
        {
            // Any exception, from validation parsing or from the database write, ends in this one
            // generic message and leaves hidIsChange unchanged.
            Alert("保存失败！", Page);
            return;
        }

        //标识为没有修改过
        hidIsChange.Text = "0";
        //提示保存成功
        Alert("保存成功！", Page);

    }

    protected void btnDeleteRow_Click(object sender, EventArgs e)
    {
        // HSelectID holds a one-based row number from the client. Zero, non-numeric or
        // out-of-range values are ignored. For example, 3 removes the row at index 2.
        int SelectID = SIString.TryInt(HSelectID.Value);
        if (SelectID > 0 && gvStandard.DtSource.Rows.Count > SelectID - 1)
        {
            gvStandard.DtSource.Rows.RemoveAt(SelectID - 1);
            gvStandard.DataTableBing();
            hidIsChange.Text = "1";
        }

    }

    protected void btnExecFunc_click(object sender, EventArgs e)
    {
    }

    /**
     * 删除空行
     * */
    void RemoveEmptyRow(DataTable dt)
    {
        // A row counts as empty when every column's ToString() is empty, which includes DBNull
        // values. flag is reset after each kept row so the next row is judged on its own.
        bool flag = true;
        for (int i = 0; i < dt.Rows.Count; )
        {
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                if (!string.IsNullOrEmpty(dt.Rows[i][j].ToString()))
                {
                    flag = false;
                    break;
                }
            }

            // The index only moves on when a row is kept, because RemoveAt shifts the following
            // rows down into the current index.
            if (flag)
            {
                dt.Rows.RemoveAt(i);
            }
            else
            {
                ++i;
                flag = true;
            }
        }
    }

    #endregion

    #region foot查询商品信息
    protected void btnSelectAll_click(object sender, EventArgs e)
    {
        // hidItems holds the comma-separated item numbers chosen in the picker. Empty entries are
        // skipped inside the loop.
        string hidValue = hidItems.Text.Trim();
        string[] itemsArry = hidValue.Split(',');
        if (itemsArry.Length <= 0) return;
        int flag = 0;
        string zdxfItemNo = "";
        string zdjgItemNo = "";
        // Blank rows are cleared first so that the duplicate check and the newly appended rows
        // work only against real components.
        RemoveEmptyRow(gvStandard.DtSource);
        // The loop variable shadows the itemNo field, and this handler never assigns that field.
        foreach (string itemNo in itemsArry)
        {
            if (!string.IsNullOrEmpty(itemNo))
            {
                flag = 0;
                for (int j = 0; j < gvStandard.DtSource.Rows.Count; j++)
                {

                    // Items already in the grid are skipped silently; they are not reported.
                    if (itemNo == gvStandard.DtSource.Rows[j]["item_no"].ToString().Trim())
                    {
                        flag = 1;
                        break;
                    }
                }
                //如果表格中已经存在返回
                if (flag == 1)
                {
                    continue;
                }

                DataTable tbSource = _objItemInfoBll.SelectOrderMessage(itemNo);
                // With consignment control active for a document type, DxFilter deletes a
                // consignment item's row and alerts. The empty table then fails the row-count
                // check below and the item is not added.
                if (IsDxLimitType(txtItemType.Text.Trim()))
                {
                    DxFilter(tbSource);
                }
                if (tbSource.Rows.Count > 0)
                {
                    // zdxfItemNo collects items refused for being composite themselves or for
                    // being discontinued (sale_Flag "2"). zdjgItemNo collects refusals specific to
                    // the type. Both lists are reported after the grid is rebound.
                    if (tbSource.Rows[0]["combine_sta"].ToString() != "0" && tbSource.Rows[0]["combine_sta"].ToString() != "")
                    {
                        zdxfItemNo += zdxfItemNo == "" ? tbSource.Rows[0]["item_no"].ToString() : "," + tbSource.Rows[0]["item_no"].ToString();
                        continue;
                    }
                    if (tbSource.Rows[0]["sale_Flag"].ToString() == "2")
                    {
                        zdxfItemNo += zdxfItemNo == "" ? tbSource.Rows[0]["item_no"].ToString() : "," + tbSource.Rows[0]["item_no"].ToString();
                        continue;
                    }
                    // Auto transfer refuses items whose item_stock is "1".
                    if ((txtItemType.Text.Trim() == "自动转货" && tbSource.Rows[0]["item_stock"].ToString() == "1" ))
                    {
                        if (zdjgItemNo == "")
                        {
                            zdjgItemNo += zdxfItemNo == "" ? tbSource.Rows[0]["item_no"].ToString() : "," + tbSource.Rows[0]["item_no"].ToString();
                        }
                        else
                        {
                            zdjgItemNo += zdxfItemNo == "" ? "," + tbSource.Rows[0]["item_no"].ToString() : "," + tbSource.Rows[0]["item_no"].ToString();
                        }
                        continue;
                    }
                    //捆绑(只能是非批次库管)
                    if (txtItemType.Text.Trim() == "捆绑商品" && tbSource.Rows[0]["stock_type"].ToString().ToLower() == "p")
                    {
                        zdjgItemNo += zdxfItemNo == "" ? tbSource.Rows[0]["item_no"].ToString() : "," + tbSource.Rows[0]["item_no"].ToString();
                        continue;
                    }

                    //自动加工(只能是非批次库管、管理库存的普通商品)
                    if (txtItemType.Text.Trim() == "自动加工"
                        && (tbSource.Rows[0]["stock_type"].ToString().ToLower() == "p"
                            || tbSource.Rows[0]["item_stock"].ToString() == "0"))
                    {
                        zdjgItemNo += zdxfItemNo == "" ? tbSource.Rows[0]["item_no"].ToString() : "," + tbSource.Rows[0]["item_no"].ToString();
                        continue;
                    }

                    // The page is marked changed only when a row is actually appended.
                    hidIsChange.Text = "1";
                    DataRow dr = gvStandard.DtSource.NewRow();
                    // The purchase price is the valid price for the item's main supplier at the
                    // login branch. The sale price is the login branch's price.
                    decimal price = PubClass.GetValidPrice(tbSource.Rows[0]["item_no"].ToString().Trim(), PubClass.GetItemMainSupcust(tbSource.Rows[0]["item_no"].ToString().Trim()), GVar.LoginBranchNo);
                    decimal sale_price = PubClass.GetSalePrice(tbSource.Rows[0]["item_no"].ToString().Trim(), GVar.LoginBranchNo);
                    dr["item_no"] = tbSource.Rows[0]["item_no"].ToString().Trim();
                    dr["item_name"] = tbSource.Rows[0]["item_name"].ToString().Trim();
                    dr["item_subno"] = tbSource.Rows[0]["item_subno"].ToString().Trim();

                    // 自动转货类型，成分数量默认为1
                    if (txtItemType.Text.Trim() == "自动转货")
                    {
                        // Auto-transfer components start at quantity 1, so their line amounts
                        // below equal the unit prices. Other types start at 0, and their line
                        // amounts stay 0 until the quantity is edited in gvStandard_CellEdit.
                        dr["item_qty"] = 1;
                    }
                    else
                    {
                        dr["item_qty"] = PubClass.FormatNum(0);
                    }

                    dr["unit_no"] = tbSource.Rows[0]["unit_no"].ToString().Trim();
                    dr["item_size"] = tbSource.Rows[0]["item_size"].ToString().Trim();


                    // 自动转货时
                    if (txtItemType.Text.Trim() == "自动转货")
                    {
                        // For auto transfer, priceQty and sale_priceQty are filled with the unit
                        // prices, which matches the default quantity of 1.
                        dr["price"] = PubClass.FormatAmount(price);
                        dr["sale_price"] = PubClass.FormatAmount(sale_price);
                        dr["priceQty"] = PubClass.FormatAmount(price);
                        dr["sale_priceQty"] = PubClass.FormatAmount(sale_price);

                    }
                    // 制单拆分/制单组合
                    else
                    {
                        dr["price"] = PubClass.FormatAmount(price);
                        dr["sale_price"] = PubClass.FormatAmount(sale_price);
                        dr["priceQty"] = PubClass.FormatAmount(0);
                        dr["sale_priceQty"] = PubClass.FormatAmount(0);
                    }

                    dr["memo"] = string.Empty;
                    gvStandard.DtSource.Rows.Add(dr);
                }
            }
        }

        // 移除商品编号为空的行
        for (int j = 0; j < gvStandard.DtSource.Rows.Count; )
        {
            // After each removal the scan restarts from the first row. Any remaining blank row is
            // still reached before the loop ends.
            if (gvStandard.DtSource.Rows[j]["item_no"].ToString().Trim() == "")
            {
                gvStandard.DtSource.Rows.RemoveAt(j);
                j = 0;
            }
            else
            {
                j++;
            }
        }

        // Footer totals are recomputed here only for auto transfer.
        if (txtItemType.Text.Trim() == "自动转货" && gvStandard.DtSource.Rows.Count > 0)
        {
            foreach (DataControlField dc in gvStandard.Columns)
            {
                IDataField gc = dc as IDataField;
                if (gc.IsSum)
                {
                    gc.SumDec = Convert.ToDecimal(gvStandard.DtSource.Compute("Sum(" + gc.ColName + ")", ""));
                }
            }
        }
        //重新绑定
        gvStandard.DataTableBing();

        // The alerts come after the rebind, so the grid already shows the accepted rows while the
        // refused ones are reported.
        if (txtItemType.Text.Trim()== "捆绑商品" && zdjgItemNo != "")
        {
            Alert("捆绑商品的成分商品只能选择非批次库管商品，" + (zdxfItemNo) + zdjgItemNo + "已自动移除！", Page);
        }

        if (txtItemType.Text.Trim() == "自动加工" && zdjgItemNo != "")
        {
            Alert("成分商品只能选择[普通商品]且非批次库管商品且必须要管理库存的商品，" + (zdxfItemNo) + zdjgItemNo + "已自动移除！", Page);

        }


        // For auto transfer the handler returns here, so the general discontinued-item message
        // below is not added.
        if (txtItemType.Text.Trim() == "自动转货" && zdjgItemNo != "")
        {
            Alert("成分商品只能选择[普通商品]且商品必须为未淘汰的商品并且商品必须为不管理库存的商品，" + zdxfItemNo +"," + zdjgItemNo + "已自动移除！", Page);
            return;
        }
        if (zdxfItemNo != "")
        {
            Alert("成分商品只能选择[普通商品]且所选商品必须为未淘汰的商品，" + zdxfItemNo + "已自动移除！", Page);
        }
    }
    #endregion

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        //这里进行单据的检查
        if (string.IsNullOrEmpty(txtItemNo.Text.Trim()))
        {
            // An empty header item number means no item was loaded, so printing stops.
            Alert("单据必须为审核或保存状态才可打印！", Page);
            return;
        }

        // When GVar.IsDemo or GVar.IsNoneDog is set, printing only continues if the system value
        // print_demo_use is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        //声明打印类

        CommReport comreport = new CommReport();

        //菜单的编码
        string menuCode = Request.QueryString["MenuId"].ToString();
        //返回页面的名称
        string _commrptName = "ItemCompose";
        //设置报表参数
        ReportParameter param0 = new ReportParameter("inoper_id", GVar.OperName);
        // The report title is the menu name looked up from the MenuId query value.
        ReportParameter param1 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuCode).Trim());
        ReportParameter param2 = new ReportParameter("item_no", txtItemNo.Text);
        ReportParameter param3 = new ReportParameter("item_name", txtItemName.Text);
        // Without the first PriceRight right, the purchase price prints as "****". With it, an
        // empty box prints as 0.00.
        ReportParameter param4 = new ReportParameter("price", GVar.PriceRight.Substring(0, 1).Equals("1") ? (txtPrice.Text.Trim() == ""?"0.00": txtPrice.Text ): "****");
        ReportParameter param5 = new ReportParameter("item_size", txtItemSize.Text);
        ReportParameter param6 = new ReportParameter("item_type", txtItemType.Text);
        // The sale price is masked by the third PriceRight character, in the same way as on
        // screen.
        ReportParameter param7 = new ReportParameter("sale_price", GVar.PriceRight.Substring(2, 1).Equals("1") ? txtSalePrice.Text : "****");
        ReportParameter param8 = new ReportParameter("unitno", txtUnitNo.Text);

        ReportParameter[] paramArray = new ReportParameter[] { param0, param1, param2, param3, param4, param5, param6, param7, param8 };
        PagingBase pagingBase = new PagingBase();
        pagingBase.GeAllData = true;

        comreport.menuId = menuCode;
        comreport.listDf = gvStandard.Columns;
        comreport.rptParam = paramArray;
        // The report rows are read again from the database, so unsaved grid edits do not appear in
        // the printout.
        comreport.dtdata = _objItemCombsplitBll.SelectOrderMessage(txtItemNo.Text.Trim());

        // The report page reads its settings from this session key. A later print in the same
        // session overwrites it.
        Session["pintQryData"] = comreport;
        // The menu code is URL-encoded for the query string and then JavaScript-escaped, because
        // it sits inside a quoted script literal.
        string menuCodeParam = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuCode));
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + _commrptName + "&menuId=" + menuCodeParam + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int tableIndex = 1;
        // Table index 1 selects this grid's saved column layout for the menu and operator.
        // btnQuery's client id lets the settings window trigger a refresh afterwards.
        OpenColumnsSettingWindow(menuId, tableIndex, GVar.OperId, gvStandard, Page, btnQuery.ClientID, null);
    }

    protected void gvStandard_CellEdit(Object sender, GridViewCellEventArgs e)
    {
        // The edited value is trimmed in place before any check. hidIsChange is set even when a
        // later check cancels the edit.
        DataRow dr = e.CurrentRow;
        object oValue = dr[e.ColumnName];
        dr[e.ColumnName] = oValue.ToString().Trim();
        hidIsChange.Text = "1";


        //获取商品信息
        switch (e.ColumnName.ToLower())
        {
            //商品编号
            case "item_no":
                // Clearing the item number resets every field of the row to empty or zero instead
                // of removing the row.
                if (oValue.ToString().Trim().Equals(string.Empty) || oValue.ToString().Trim() == "")
                {
                    dr["item_no"] = string.Empty;
                    dr["item_name"] = string.Empty;
                    dr["item_subno"] = string.Empty;
                    dr["item_qty"] = PubClass.FormatNum(0);
                    dr["unit_no"] = string.Empty;
                    dr["item_size"] = string.Empty;
                    dr["price"] = PubClass.FormatAmount(0);
                    dr["sale_price"] = PubClass.FormatAmount(0);
                    dr["priceQty"] = PubClass.FormatAmount(0);
                    dr["sale_priceQty"] = PubClass.FormatAmount(0);
                    dr["memo"] = string.Empty;
                }
                else
                {
                    // Typed input may be a barcode, so it is first resolved to an item number.
                    // That result is also stored in the itemNo field.
                    itemNo = _objItemInfoBll.GetItemNoByBarcode(oValue.ToString().Trim());
                    // A code that resolves to no item record returns no rows and falls through to
                    // FindItemOnCellEdit in the else branch.
                    DataTable tbSource = _objItemInfoBll.SelectOrderMessage(itemNo.Trim());
  
                    if (tbSource.Rows.Count > 0 && tbSource.Rows != null)
                    {
                        DataRow tbSourceDr = tbSource.Rows[0];
                        if (tbSourceDr == null)
                        {
                            break;
                        }
                        //成分商品不能为[代销商品]目的为权限的使用与结算考虑
                        if (IsDxLimitType(txtItemType.Text.Trim()) && tbSourceDr["item_sup_flag"].ToString() == "B")
                        {
                            Alert("【制单组合】或者【制单拆分】的商品，其成分商品不允许定义为代销商品！", Page);
                            e.Cancel = true;
                            return;
                        }

                        // Only ordinary items (combine_sta "0" or empty) can be components.
                        if (tbSourceDr["combine_sta"].ToString() != "0" && tbSourceDr["combine_sta"].ToString() != "")
                        {
                            Alert("成分商品只能选择[普通商品]，请重新输入！", Page);
                            e.Cancel = true;
                            return;
                        }

                        //捆绑(只能是非批次库管)
                        if (txtItemType.Text.Trim() == "捆绑商品" && tbSourceDr["stock_type"].ToString().ToLower() == "p")
                        {
                            Alert("捆绑商品的成分商品只能选择非批次库管商品，" + tbSourceDr["item_no"].ToString()
                                + "不能为成分商品！", Page);
                            e.Cancel = true;
                            return;
                        }
                        //自动加工(只能是非批次库管、管理库存的普通商品)
                        if (txtItemType.Text.Trim() == "自动加工")
                        {
                            if (tbSourceDr["stock_type"].ToString().ToLower() == "p")
                            {
                                Alert("自动加工商品的成分商品只能选择非批次库管商品，" + tbSourceDr["item_no"].ToString()
                                    + "不能为成分商品！", Page);
                                e.Cancel = true;
                                return;
                            }
                            if (tbSourceDr["item_stock"].ToString().ToLower() == "0")
                            {
                                Alert("成分商品必须为管理库存商品，" + tbSourceDr["item_no"].ToString()
                                    + "不能为成分商品！", Page);
                                e.Cancel = true;
                                return;
                            }
                        }

                        //淘汰商品禁止添加
                        if (tbSourceDr["sale_Flag"].ToString() == "2")
                        {
                            // Discontinued items (sale_Flag "2") are refused for every item type.
                            Alert("该商品已淘汰，禁止发生业务！", Page);
                            e.Cancel = true;
                            return;
                        }

                        //自动转货(商品必须为不管理库存的普通商品)
                        if (txtItemType.Text.Trim() == "自动转货" && tbSourceDr["item_stock"].ToString() == "1")
                        {
                            Alert("成分商品必须为不管理库存的普通商品！", Page);
                            e.Cancel = true;
                            return;
                        }
                        //制单类型 组合 拆分 则时管理库存的(因为之前都可能是智能包材)
                        if (txtItemType.Text.Trim().Contains("制单") && tbSourceDr["item_stock"].ToString() == "0")
                        {
                            // Contains matches both document-type labels, which require
                            // stock-managed components.
                            Alert("成分商品必须为管理库存的普通商品！", Page);
                            e.Cancel = true;
                            return;
                        }

                        //成分商品不能重复
                        DataRow[] drsItem = gvStandard.DtSource.Select(" item_no = '" + itemNo.Trim().Replace("'", "''") + "'");
                        // A match in any row other than the current one means another row
                        // already holds this item, so the edit is rejected.
                        if (drsItem.Length > 1 || (drsItem.Length == 1 && drsItem[0] != dr))
                        {
                            // The filter doubles single quotes, so an item number that contains an
                            // apostrophe still forms a valid Select expression.
                            Alert("页面已经存在[" + itemNo.Trim() + "]商品，请重新输入！", Page);
                            e.Cancel = true;
                            return;
                        }

                        // Prices are looked up with the resolved item number, not the text that
                        // was typed.
                        decimal price = PubClass.GetValidPrice(itemNo.Trim(), PubClass.GetItemMainSupcust(itemNo.Trim()), GVar.LoginBranchNo);
                        decimal sale_price = PubClass.GetSalePrice(itemNo.Trim(), GVar.LoginBranchNo);
                        // The row stores the record's own item number, so a scanned barcode is
                        // replaced by the item number.
                        dr["item_no"] = tbSourceDr["item_no"].ToString().Trim();
                        dr["item_name"] = tbSourceDr["item_name"].ToString().Trim();
                        dr["item_subno"] = tbSourceDr["item_subno"].ToString().Trim();

                        // 自动转货类型，成分数量默认为1
                        if (txtItemType.Text.Trim() == "自动转货")
                        {
                            dr["item_qty"] = 1;
                        }
                        else
                        {
                            dr["item_qty"] = PubClass.FormatNum(0);
                        }

                        dr["unit_no"] = tbSourceDr["unit_no"].ToString().Trim();
                        dr["item_size"] = tbSourceDr["item_size"].ToString().Trim();
                        dr["price"] = PubClass.FormatAmount(price);
                        dr["sale_price"] = PubClass.FormatAmount(sale_price);

                        // 自动转货时
                        if (txtItemType.Text.Trim() == "自动转货")
                        {
                            dr["priceQty"] = PubClass.FormatAmount(price);
                            dr["sale_priceQty"] = PubClass.FormatAmount(sale_price);

                        }
                        // 制单拆分/制单组合
                        else
                        {
                            dr["priceQty"] = PubClass.FormatAmount(0);
                            dr["sale_priceQty"] = PubClass.FormatAmount(0);
                        }

                        dr["memo"] = string.Empty;
                    }
                    else
                    {
                        //敲入非当前编号查询
                        //调用初始化数据设置
                        FindItemOnCellEdit(sender, e, oValue.ToString());

                        // 自动转货类型，成分数量默认为1
                        if (txtItemType.Text.Trim() == "自动转货")
                        {
                            // This also runs when FindItemOnCellEdit has just blanked item_no for
                            // an unknown item, so that row keeps quantity 1.
                            dr["item_qty"] = 1;
                        }
                    }

                }
                break;
            // 改成分数量时，自动转货类型如果数量不大于0，则提示[商品编码]的成分数量必须大于0
            case "item_qty":
                 //成分数量
                if (txtItemType.Text.Trim() == "自动转货")
                {
                    // Only auto transfer refuses a quantity of zero or less at edit time. Other
                    // types accept it here, but save refuses it for rows that have an item number.
                    decimal compositeQty = SIString.TryDec(dr["item_qty"]);
                    if (compositeQty <= 0)
                    {
                        Alert("商品[" + dr["item_no"].ToString().Trim() + "]的成分数量必须大于0，请重新输入！", Page);
                        e.Cancel = true;
                        return;
                    }
                }
                // Both line amounts are quantity times unit price, for example qty 3 at 2.50 gives
                // 7.50. Non-numeric values count as 0.
                dr["priceQty"] = PubClass.FormatAmount(SIString.TryDec(dr["item_qty"], 0) * SIString.TryDec(dr["price"], 0));
                dr["sale_priceQty"] = PubClass.FormatAmount(SIString.TryDec(dr["sale_price"], 0) * SIString.TryDec(dr["item_qty"], 0));
                // The quantity is reformatted last, after it has been used in both products.
                dr["item_qty"] = PubClass.FormatNum(dr["item_qty"]);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Runs when the typed text matched no item record. An unknown item is reported and the cell
    /// cleared. A known one (ItemExist of 1 or more) opens the column's popup URL with item_no and
    /// freQty=1, aimed at the cell's text box, and the box is then emptied. Either way the edit is
    /// not cancelled.
    /// </summary>
    public void FindItemOnCellEdit(object sender, GridViewCellEventArgs e,string itemNo)
    {
        SheetManageBLL objSheetManage = new SheetManageBLL();
        int intCheck = objSheetManage.ItemExist(itemNo.Trim(), "");
        if (intCheck == 0)
        {
            Alert("商品[" + itemNo.Trim() + "]不存在！", Page);
            DataRow dr = e.CurrentRow;
            dr["item_no"] = string.Empty;
        }
        else if (intCheck >= 1)
        {
            // sender must be a GridViewEx and the edited column an EditClickCellField. Its BtnURL
            // must already carry a query string, since the extra parameters are appended with '&'.
            EditClickCellField objEditClickCellField = ((GridViewEx)sender).Columns[e.ColumnIndex] as EditClickCellField;
            TextBox txtBoxControl = ((GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as TextBox;
            string itemNoURL = objEditClickCellField.BtnURL + "&item_no=" + HttpUtility.UrlEncode(itemNo.Trim()) + "&freQty=1";
            // setTimeout with 0 delays PopWindow until the current script run has finished. Both
            // string arguments are JavaScript-escaped because they sit inside quoted literals.
            RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + HttpUtility.JavaScriptStringEncode(itemNoURL) + "','" + HttpUtility.JavaScriptStringEncode(objEditClickCellField.OpenParam) + "','" + txtBoxControl.ClientID + "')},0);", Page);
            txtBoxControl.Text = string.Empty;
        }


        e.Cancel = false;
    }

    //查询商品信息
    protected void ctl00_btnGoServer_click(object sender, EventArgs e)
    {
    }
    protected void gvStandard_Bind()
    {
        // The operator's saved column settings for this menu and table 1 are applied first, and
        // then the general column settings.
        string menuId = Request.QueryString["menuId"].ToString();
        int tableIndex = 1;

        string operId = GVar.OperId;
        ColumnsSetting.GetSettings(menuId, tableIndex, operId, gvStandard);

        ColumnsSetting.SetGeneralColunms(gvStandard);

    }

    /**
     * 数据显示
     * */
    protected void gvStandard_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //自动转货类型界面
        if (txtItemType.Text.Trim() == "自动转货")
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                for (int iCell = 0; iCell < e.Row.Cells.Count; iCell++)
                {
                    if (iCell > gvStandard.Columns.Count - 1)
                    {
                        return;
                    }
                    IDataField gc = gvStandard.Columns[iCell] as IDataField;
                }
            }
        }
    }

    #region 代销相关
    /// <summary>
    /// 判定代销功能是否开启
    /// </summary>
    /// <returns></returns>
    private static bool IsDxFunctionOn()
    {
        // The consignment control is on only when dx_flag is exactly "1"; a missing value defaults
        // to "0".
        bool bResult = "1".Equals(PubClass.GetSystemValue("dx_flag","0"));
        return bResult;
    }

    /// <summary>
    /// 代销功能开启时，制单拆分，制单组合类型时，成分商品不允许是代销的商品
    /// </summary>
    /// <param name="itemType"></param>
    /// <returns></returns>
    private bool IsDxLimitType(string itemType)
    {
        bool bResult = false;

        if (string.IsNullOrEmpty(itemType)) return bResult;

        if (!IsDxFunctionOn())
        {
            return bResult;
        }

        // Only the two exact document-type labels are limited, and only while the consignment
        // control is on.
        bResult = itemType == "制单组合" || itemType == "制单拆分";

        return bResult;
    }

    /// <summary>
    /// 若有代销商品则过滤
    /// </summary>
    /// <param name="dt"></param>
    private void DxFilter(DataTable dt, string columnName = null)
    {
        // A null or empty table is returned as it is, with no alert.
        if (dt == null || dt.Rows.Count == 0)
        {
            return;
        }

        bool isFunctionOn = IsDxFunctionOn();
        string columnNameType = "item_sup_flag";
        string typeValue = "B";
        // The filter always tests item_sup_flag for "B". columnName only chooses which column
        // names the removed items in the alert. A table without item_sup_flag loses no rows.
        string itemNoName = columnName ?? "item_no";


        if (isFunctionOn)
        {
            StringBuilder sbResult = new StringBuilder();
            DataColumnCollection columns = dt.Columns;
            foreach (DataRow dr in dt.Rows)
            {
                if (columns.Contains(columnNameType) && typeValue.Equals(SIString.TryStr(dr[columnNameType])))
                {
                    if (columns.Contains(itemNoName))
                    {
                        if (sbResult.Length > 0)
                        {
                            sbResult.Append(",");
                        }
                        sbResult.Append(SIString.TryStr(dr[itemNoName]));
                    }

                    // Delete on a row loaded as Unchanged only marks it as deleted, so the loop
                    // can continue. AcceptChanges below then removes every marked row, and
                    // Rows.Count afterwards leaves them out.
                    dr.Delete();
                }
            }
            dt.AcceptChanges();

            if (sbResult.Length > 0)
            {
                // The alert lists the removed item numbers that were collected from the chosen
                // column.
                Alert(string.Format("【制单组合】或者【制单拆分】的商品，其成分商品不允许定义为代销商品！商品【{0}】已自动移除。", string.Join(",",sbResult)), Page);
            }
            
        }
    }
    #endregion

}
