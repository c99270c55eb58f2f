/*
 * Runs a three-step wizard that builds a branch requisition sheet from sales or stock-target data.
 * Step 1 collects a date range, a shipping branch, class, brand and supplier filters and a mode.
 * Step 2 shows the candidate items in gvDetail, where rows can be removed. Step 3 writes the
 * chosen rows as one sheet through SendGuideBll and lists it in gvOrderList. setButtonsStatus
 * switches the visible panels between the steps. The rows and the new sheet number carry between
 * postbacks in the grid's DtSource and in hidden text boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Dcm_DYGuide : BasePage
{
    /// <summary>
    /// Passed to PubClass.GetSheetNo whenever DateGridQuery draws a new sheet number.
    /// </summary>
    private const string _transNo = "DY";
    private SendGuideBll _sendGuideBll = new SendGuideBll();
    SYSMenuBll _sysMenuBll = new SYSMenuBll();
    PMSheetMasterBll _pmSheetBll = new PMSheetMasterBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type with AjaxPro on every request, so the client script built in
        // getopen can call isExitsBllNO.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Dcm_DYGuide), this.Page);
        if (!IsPostBack)
        {
            
            // If the client-side checkDetete() returns false, the click returns false and no
            // postback happens.
            this.btnDelect.Attributes.Add("onclick", "if(!checkDetete()) return false;");
            // The default range runs from one month ago to tomorrow. The upper bound is a day
            // ahead so today's sales fall inside it.
            this.txtSaleDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            this.txtSaleDate.Text2 = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
        }
        // Registered on every request, postbacks included, so the step-2 div is sized again after
        // each round trip.
        RegisterJs("SetDivHegith(1, '', 'DivSetup1');", Page);
    }
    #region 按钮
    /// <summary>
    /// 向导上一步按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPre_Click(object sender, EventArgs e)
    {
        // Back to step 1. That state also clears both grids and resets the dates and mode, so
        // earlier filter input is not kept.
        this.setButtonsStatus("1");
    }
    /// <summary>
    /// 向导下一步按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        // Switches to step 2 before validating. Each failed check switches back to step 1, and
        // step 1 resets the filters to their defaults.
        this.setButtonsStatus("2");
        if (this.txtSaleDate.Text.Trim() == ""||this.txtSaleDate.Text2.Trim()=="")
        {
            Alert("日期不能为空!", Page);
            this.setButtonsStatus("1");
            return;
        }
        if (this.txtBranchNO.objNo.Text.Trim() == "")
        {
            Alert("发货机构不能为空!", Page);
            this.txtBranchNO.Focus();
            this.setButtonsStatus("1");
            return;
        }
        DataTable dt = SelectOrderDetailMessage();
        // A null table means no mode in rdoCheck matched in SelectOrderDetailMessage. It is
        // handled the same way as an empty result.
        if (dt == null || dt.Rows.Count <= 0)
        {
            this.btnNextEnd.Enabled = false;
            Alert("此向导无数据，请重新选择", Page);
            this.setButtonsStatus("1");
            return;
        }


        // The table is kept in the grid's DtSource. btnDelect_Click and DateGridQuery later read
        // and change that same table.
        gvDetail.DtSource = dt;
        gvDetail.DataTableBing();
    }
    /// <summary>
    /// 删除详细按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelect_Click(object sender, EventArgs e)
    {
        // hidSelectIndexStr holds 1-based row numbers separated by commas, set in the browser. An
        // empty value removes nothing.
        if (!string.IsNullOrEmpty(hidSelectIndexStr.Text))
        {
            string selectIndex = hidSelectIndexStr.Text;
            var splitList = from q in selectIndex.Split(',')
                            select q;
            List<string> strList = splitList.ToList();
            List<int> selectIndexList = new List<int>();
            if (strList != null && strList.Count > 0)
            {
                foreach (string str in strList)
                {
                    // Turns each 1-based number into a 0-based index. For example, "1,3" becomes 0
                    // and 2.
                    int selindex = Convert.ToInt32(str) - 1;
                    selectIndexList.Add(selindex);
                }
            }
            // Rows are removed from the highest index down. Removing index 0 first would shift row
            // 2 to index 1 and the wrong row would go. Reversing relies on the list being in
            // ascending order.
            selectIndexList.Reverse();
            foreach (var v in selectIndexList)
            {
                gvDetail.DtSource.Rows.RemoveAt(v);
            }
            // Rebinds from the trimmed table, then clears the hidden selection fields so a stale
            // selection is not used again.
            gvDetail.DataTableBing();
            this.hidItemBarcode.Text = "";
            this.hidSelectedRowId.Text = "";
            this.hidSelectItemNOStr.Text = "";
        }
    }
    /// <summary>
    /// 向导结束按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNextEnd_Click(object sender, EventArgs e)
    {
        // Clears any earlier sheet number before generating, so gvOrderList cannot show an old
        // sheet if generation fails.
        this.hidSHEET_NO.Text = "";
        if (gvDetail.DtSource == null || gvDetail.DtSource.Rows.Count <= 0)
        {
            Alert("详细列表中无商品信息，请点击[上一步]重新选择!", Page);
            return;
        }
        // The screen moves to step 3 even when DateGridQuery inserts nothing. In that case no
        // success alert appears and hidSHEET_NO stays empty.
        DateGridQuery();
        this.setButtonsStatus("3");
        
    }
    /// <summary>
    /// 关闭向导页面按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        this.hidSHEET_NO.Text = "";
        this.setButtonsStatus("1");
        
    }
    #endregion

    #region 表格行绑定
    protected void gvOrderList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //超链接
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Finds the SHEET_NO column by name. If the column is not found, the cell keeps its
            // plain value and gets no link.
            int colIndex = gvOrderList.GetColIndex("SHEET_NO");
            // A201 is the menu id whose menu_code path getopen uses to locate DYSheet.aspx.
            string menuid = "A201";//打开单据界面
            string javascriptopen = "";
            string sheetNo = (e.Row.DataItem as DataRowView)["SHEET_NO"].ToString();
            if (colIndex >= 0)
            {
                // The link runs the script from getopen, which checks that the sheet still exists
                // before opening it in the parent frame.
                javascriptopen = getopen(menuid, sheetNo);
                (e.Row.Cells[colIndex].Controls[0] as HyperLink).NavigateUrl = "javascript:" + javascriptopen;
                (e.Row.Cells[colIndex].Controls[0] as HyperLink).Style.Add("TEXT-DECORATION", "underline");
                (e.Row.Cells[colIndex].Controls[0] as HyperLink).Attributes.Add("onmouseover", "this.style.color='red';");
                (e.Row.Cells[colIndex].Controls[0] as HyperLink).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    #endregion

    #region 表格控件
    protected void gvDetail_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
    }
    /// <summary>
    /// 表格绑定
    /// </summary>
    protected void gvDetail_Bind()
    {
        //列设置的处理
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvDetail);
        // Applies the saved column layout for this menu, level 1 and the current operator to
        // gvDetail.
        ColumnsSetting.SetGeneralColunms(gvDetail);
    }
    /// <summary>
    /// 表格绑定
    /// </summary>
    public void gvOrderList_Bind()
    {
        // The sheet number that DateGridQuery stored after a successful insert selects which order
        // rows are paged into gvOrderList.
        string sheetNo = this.hidSHEET_NO.Text.Trim();
        //列设置的处理
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvOrderList);
        // Reads the grid's current paging state, lets GetOrderList fill it for the sheet, then
        // writes it back to the grid.
        EVMETOR.ISHOP4.MODEL.PagingBase pModel = ColumnsSetting.GetPagingModel(this.gvOrderList);
        pModel = GetOrderList(sheetNo, pModel);
        ColumnsSetting.SetPagingModel(pModel, gvOrderList);
    }
    #endregion


    /// <summary>
    /// 设置向导的显示状态
    /// </summary>
    /// <param name="status">向导的当前状态</param>
    private void setButtonsStatus(string status)
    {
        // "1" shows the criteria panel and resets all inputs and grids. "2" shows the editable
        // detail grid. "3" shows the generated order list. txtlevel records the current step. Any
        // other value changes nothing.
        switch (status)
        {
            case "1":
                {

                    this.hidSelectItemNOStr.Text = "";
                    this.hidSelectIndexStr.Text = "";
                    this.btnNext.Enabled = true;
                    this.btnPre.Visible = false;
                    this.btnClose.Visible = false;
                    this.DivSetup.Visible = true;
                    this.DivSetup1.Visible = false;
                    this.btnDelect.Visible = false;
                    this.txtlevel.Text = "1";
                    this.btnNextEnd.Visible = false;
                    this.btnNext.Visible = true;
                    this.txtSaleDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
                    this.txtSaleDate.Text2 = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                    // Index 0 of rdoCheck is the first mode in its item list.
                    // SelectOrderDetailMessage tells the modes apart by their text values.
                    this.rdoCheck.SelectedIndex = 0;
                    this.gvDetail.DtSource = null;
                    this.gvDetail.ResetEmptyData();
                    this.gvOrderList.DtSource = null;
                    this.gvOrderList.ResetEmptyData();
                    this.btnNextEnd.Enabled = true;
                    this.lblHead.Text = "配送向导";
                    
                    break;
                }
            case "2":
                {
                    this.hidSelectItemNOStr.Text = "";
                    this.hidSelectIndexStr.Text = "";
                    this.btnNextEnd.Visible = true;
                    this.btnNext.Visible = false;
                    this.gvDetail.Visible = true;
                    this.DivSetup.Visible = false;
                    this.DivSetup1.Visible = true;
                    this.btnPre.Visible = true;
                    this.btnClose.Visible = true;
                    this.gvOrderList.Visible = false;
                    this.btnDelect.Visible = true;
                    this.txtlevel.Text = "2";
                    this.btnNextEnd.Enabled = true;
                    this.lblHead.Text = "商品配送列表";
                    // Clears gvOrderList so a sheet generated earlier does not show when the
                    // wizard comes back to step 2.
                    this.gvOrderList.DtSource = null;
                    this.gvOrderList.ResetEmptyData();
                    break;
                }
            case "3":
                {
                    this.gvOrderList.Visible = true;
                    this.gvDetail.Visible = false;
                    this.btnPre.Visible = false;
                    this.btnNext.Enabled = false;
                    this.btnNextEnd.Visible = false;
                    this.btnDelect.Visible = false;
                    this.btnClose.Visible = true;
                    this.txtlevel.Text = "3";
                    this.btnNextEnd.Enabled = true;
                    // The detail table is dropped once the sheet is generated, so a second
                    // generation needs a new pass through step 2.
                    this.gvDetail.DtSource = null;
                    this.gvDetail.ResetEmptyData();
                    break;
                }
        }
    }
    /// <summary>
    /// 查询单据详细
    /// </summary>
    protected DataTable SelectOrderDetailMessage()
    {
        string stardate = this.txtSaleDate.Text.Trim();
        string enddate = this.txtSaleDate.Text2.Trim();
        // lbranchNo is the branch the user is logged in at. branchNo is the shipping branch chosen
        // in the form.
        string lbranchNo = GVar.LoginBranchNo;
        string branchNo = txtBranchNO.objNo.Text.Trim();
        string branchHeader = BasePage.GVar.BranchHeader;
        string classList = string.Empty;
        // Turns "01|02" into " like '01%'   or item_clsno like '02%'  ", a prefix match for each
        // code. Empty entries are skipped. Single quotes are doubled so each value stays inside
        // its string literal.
        if (!string.IsNullOrWhiteSpace(txtClassList.Text.Trim()))
        {
            StringBuilder whereString = new StringBuilder();
            string[] mclassList = txtClassList.Text.Trim().Split('|');
            if (mclassList.Length > 0)
            {
                for (int i = 0; i < mclassList.Length; i++)
                {
                    if (mclassList[i] != "")
                    {
                        if (i == 0)
                        {
                            whereString.AppendFormat(" like '{0}%'  ", mclassList[i].Replace("'", "''"));
                        }
                        else
                        {
                            whereString.AppendFormat(" or item_clsno like '{0}%'  ", mclassList[i].Replace("'", "''"));
                        }

                    }
                }
            }
            if (whereString.Length > 0)
            {
                classList = whereString.ToString();
            }
        }
        else
        {
            // With no class filter, " like '%'" matches every class.
            classList = " like '%'";
        }

        string brandList = string.Empty;
        // Builds the brand fragment the same way as the class fragment, against item_brand. An
        // empty box gives " like '%' ", which matches every brand.
        if (!string.IsNullOrWhiteSpace(txtBrandList.Text.Trim()))
        {
            StringBuilder whereString = new StringBuilder(); 
            string[] mbrandlist = txtBrandList.Text.Trim().Split('|');
            if (mbrandlist.Length > 0)
            {
                for (int i = 0; i < mbrandlist.Length; i++)
                {
                    if (mbrandlist[i] != "")
                    {
                        if (i == 0)
                        {
                            whereString.AppendFormat(" like '{0}%'  ", mbrandlist[i].Replace("'", "''"));
                        }
                        else
                        {
                            whereString.AppendFormat(" or item_brand like '{0}%'  ", mbrandlist[i].Replace("'", "''"));
                        }

                    }
                }
            }
            if (whereString.Length > 0)
            {
                brandList = whereString.ToString();
            }
        }
        else
        {
            brandList = " like '%' ";
        }
        

        string supNo = this.txtSupNo.objNo.Text.Trim();
        DataTable dt = null;
        branchHeader = GVar.BranchHeader;
        //判断数据获取方式
        if (GVar.TradeType == "1") //直营        
        {
            branchHeader = GVar.LoginBranchNo;
        }
        // The mode is chosen by the radio item's text value. Any other value leaves dt null, and
        // btnNext_Click then reports no data.
        if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按库存存量指标要货")
        {
            dt = _sendGuideBll.SelectOrderDetailByDYStorTarget(stardate, enddate, lbranchNo, branchNo,
                classList, brandList, supNo, branchHeader, GVar.IsBranchLeague, GVar.TradeType);
        }

        else if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按销量要货")
        {
            dt = _sendGuideBll.SelectOrderDetailByDYSales(stardate, enddate, lbranchNo, branchNo,
            classList, brandList,  supNo, branchHeader, GVar.IsBranchLeague, GVar.TradeType);
        }
        return dt;

    }
    /// <summary>
    /// 生成单号数据
    /// </summary>
    private void DateGridQuery()
    {
        string validdate = "";
        // The valid-until date is today plus the Order_Valid_Day system value in days, so 7 gives
        // a date one week ahead. If the value is empty, the date is today.
        if (PubClass.GetSystemValue("Order_Valid_Day").Trim() != "")
        {
            validdate= PubClass.FormatDate(DateTime.Now.AddDays(int.Parse(PubClass.GetSystemValue("Order_Valid_Day").Trim())));
        }
        else
        {
            validdate = PubClass.FormatDate(DateTime.Now);
        }
        DataTable dt = null;
        // Uses the table shown in step 2, including any deletions made there.
        dt = gvDetail.DtSource;

        DataTable tempDataTable = dt.Clone();
        //从内存找出选中的行
        string hidSelectItemNOStr = this.hidSelectItemNOStr.Text;
        //判断当前数据是否需要过滤
        if (dt != null)
        {
           
            // hidSelectItemNOStr lists item_no values separated by commas. Only rows with a
            // matching item_no are copied into the clone. If the list is empty, every row is used.
            if (!string.IsNullOrEmpty(hidSelectItemNOStr))
            {
                var splitList = from q in hidSelectItemNOStr.Split(',')
                                select q;
                List<string> strList = splitList.ToList();
                if (strList != null && strList.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string itemno = dt.Rows[i]["item_no"].ToString().Trim();
                        if (strList.Contains(itemno))
                        {
                            tempDataTable.Rows.Add(dt.Rows[i].ItemArray);
                        }

                    }
                }
                else
                {
                    tempDataTable = dt;
                }
            }
            else
            {
                tempDataTable = dt;
            }

            //循环进货订单，将相应的参数赋值后进行生成要货单操作
            string oper = BasePage.GVar.LoginBranchNo.Trim();
            string branchno = this.txtBranchNO.objNo.Text.Trim(); //进货方
            string sheet_no = "";            
            int tempCount = 0;
            string item_no = "";
            string item_size = "";
            string sub_amt = "";
            string real_qty = "";
            string tag_price = "";
            string large_qty = "";
            decimal order_qty = 0;
            int selectCount = 0;
            int creatOrderCount = 0;
            string main_supcust = "";
            string tax = "";
            string sale_price = "";
            string getordersheetno = "";
            string sheetno = "";
            string main_supcusts = "";
            string item_branchno = "";
            tempCount = tempDataTable.Rows.Count;
            // One caret-separated record per row in this order: item_no, sheet_no (empty),
            // order_qty, large_qty, main_supcust, real_qty, item_size (empty), tag_price, sub_amt,
            // tax, sale_price, main_supcusts, branch_no. str_buffers adds the sheet number as a
            // fourteenth field.
            string[] str_buffer = new string[tempCount];//每条订单条件的记录

            string[] str_buffers = new string[str_buffer.Length];//每条订单条件的记录加上要货单号




            string sup_no_before = "";
            if (tempCount == 1)
            {
                creatOrderCount = 1;
                selectCount = 1;
                main_supcust = tempDataTable.Rows[0]["main_supcust"].ToString().Trim();
                main_supcusts = tempDataTable.Rows[0]["main_supcusts"].ToString().Trim();
                // Blank numeric columns become "0" and a blank tax becomes "1", so the later
                // decimal conversions and the insert always get a value.
                real_qty = (tempDataTable.Rows[0]["real_qty"].ToString().Trim() == "") ? "0" : tempDataTable.Rows[0]["real_qty"].ToString().Trim();
                tag_price = (tempDataTable.Rows[0]["valid_price"].ToString().Trim() == "") ? "0" : tempDataTable.Rows[0]["valid_price"].ToString().Trim();
                tax = (tempDataTable.Rows[0]["tax"].ToString().Trim() == "") ? "1" : tempDataTable.Rows[0]["tax"].ToString().Trim();
                sale_price = (tempDataTable.Rows[0]["sale_price"].ToString().Trim() == "") ? "0" : tempDataTable.Rows[0]["sale_price"].ToString().Trim();
                sub_amt = (tempDataTable.Rows[0]["sub_amt"].ToString().Trim() == "") ? "0" : tempDataTable.Rows[0]["sub_amt"].ToString().Trim();
                item_no = tempDataTable.Rows[0]["item_no"].ToString().Trim();
                order_qty = System.Convert.ToDecimal(tempDataTable.Rows[0]["real_qty"].ToString().Trim() == "" ? "0" : tempDataTable.Rows[0]["real_qty"].ToString().Trim());
                // large_qty is real_qty divided by item_spec. For example, 24 pieces with
                // item_spec 12 give 2. A blank or zero item_spec gives "0" instead of dividing by
                // zero.
                large_qty = (tempDataTable.Rows[0]["item_spec"].ToString() == "" || System.Convert.ToDecimal(tempDataTable.Rows[0]["item_spec"].ToString()) == 0) ? "0" : (System.Convert.ToDecimal(real_qty)/ System.Convert.ToDecimal(tempDataTable.Rows[0]["item_spec"].ToString())).ToString();
                item_branchno = tempDataTable.Rows[0]["branch_no"].ToString().Trim();
                str_buffer[0] = item_no + "^" + sheet_no + "^" + order_qty + "^" + large_qty + "^" + main_supcust + "^" + real_qty + "^" + item_size + "^" +
                    tag_price + "^" + sub_amt + "^" + tax + "^" + sale_price + "^" + main_supcusts + "^" + item_branchno;
                // A single row gets its own sheet number directly.
                sheetno = PubClass.GetSheetNo(_transNo);
                getordersheetno = sheetno;
                str_buffers[0] = str_buffer[0] + "^" + sheetno;
            }
            else
            {
                for (int i = 0; i < tempCount; i++)
                {
                    selectCount = selectCount + 1;
                    main_supcust = tempDataTable.Rows[i]["main_supcust"].ToString().Trim();
                    main_supcusts = tempDataTable.Rows[i]["main_supcusts"].ToString().Trim();
                    real_qty = (tempDataTable.Rows[i]["real_qty"].ToString().Trim() == "") ? "0" : tempDataTable.Rows[i]["real_qty"].ToString().Trim();
                    tag_price = (tempDataTable.Rows[i]["valid_price"].ToString().Trim() == "") ? "0" : tempDataTable.Rows[i]["valid_price"].ToString().Trim();
                    tax = (tempDataTable.Rows[i]["tax"].ToString().Trim() == "") ? "1" : tempDataTable.Rows[i]["tax"].ToString().Trim();
                    sale_price = (tempDataTable.Rows[i]["sale_price"].ToString().Trim() == "") ? "0" : tempDataTable.Rows[i]["sale_price"].ToString().Trim();
                    sub_amt = (tempDataTable.Rows[i]["sub_amt"].ToString().Trim() == "") ? "0" : tempDataTable.Rows[i]["sub_amt"].ToString().Trim();
                    item_no = tempDataTable.Rows[i]["item_no"].ToString().Trim();
                    order_qty = System.Convert.ToDecimal(tempDataTable.Rows[i]["real_qty"].ToString().Trim() == "" ? "0" : tempDataTable.Rows[i]["real_qty"].ToString().Trim());
                    large_qty = (tempDataTable.Rows[i]["item_spec"].ToString() == "" || System.Convert.ToDecimal(tempDataTable.Rows[i]["item_spec"].ToString()) == 0) ? "0" : (System.Convert.ToDecimal(real_qty) / System.Convert.ToDecimal(tempDataTable.Rows[i]["item_spec"].ToString())).ToString();
                    
                    item_branchno = tempDataTable.Rows[i]["branch_no"].ToString().Trim();
                    str_buffer[i] = item_no + "^" + sheet_no + "^" + order_qty + "^" + large_qty + "^" + main_supcust + "^" + real_qty + "^" + item_size + "^" +
                        tag_price + "^" + sub_amt + "^" + tax + "^" + sale_price + "^" + main_supcusts + "^" + item_branchno;

                }
                // One sheet number is drawn for the whole batch. Both branches below add that same
                // number, so all selected rows go under one sheet.
                sheetno = PubClass.GetSheetNo(_transNo);
                for (int i = 0; i < str_buffer.Length; i++)
                {

                    if (str_buffer[i] != null)
                    {
                        if (i == 0)
                        {
                            creatOrderCount = creatOrderCount + 1;
                            getordersheetno = sheetno;
                        }
                        string[] mstr_bufferSplit = str_buffer[i].Trim().Split('^');
                        if (sup_no_before != mstr_bufferSplit[2])
                        {
                            creatOrderCount = creatOrderCount + 1;
                            sup_no_before = mstr_bufferSplit[2].Trim();
                            getordersheetno = sheetno;
                            str_buffers[i] = str_buffer[i] + "^" + sheetno;
                        }
                        else
                        {
                            str_buffers[i] = str_buffer[i] + "^" + sheetno;
                        }


                    }
                }

            }
            int number = 0;
            // The BLL receives the records with the login branch, the operator, the shipping
            // branch and the valid-until date. A result above zero counts as success.
            number = _sendGuideBll.InsertDYOrderDetail(oper, GVar.OperId, str_buffers, branchno,
              validdate);
            if (number > 0)
            {
                // selectCount is the number of rows sent, so the alert reports how many items were
                // allocated.
                Alert("自动生成分店要货申请单，配货" + selectCount+ "种", Page);
                this.lblHead.Text = "分店要货申请单列表";
                // Stores the new sheet number for gvOrderList_Bind before the grid rebinds.
                this.hidSHEET_NO.Text = getordersheetno;
                this.gvOrderList.DataTableBing();
            }
        }
    }
    /// <summary>
    /// 查询订单详细
    /// </summary>
    /// <param name="sheetno">要货单号</param>
    /// <param name="pageModel">分页实体</param>
    /// <returns></returns>
    public EVMETOR.ISHOP4.MODEL.PagingBase GetOrderList(string sheetno, EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        // Fills the paging model with the rows of the given sheet from SendGuideBll.
        pageModel = _sendGuideBll.GetDYOrderList(sheetno, pageModel);
        return pageModel;
    }

    /// <summary>
    /// 获取链接
    /// </summary>
    /// <param name="menuid"></param>
    /// <returns></returns>
    public string getopen(string menuid, string sheetNo)
    {
        EVMETOR.ISHOP4.MODEL.t_sys_menu menu = _sysMenuBll.GetMenuByids(menuid);
        string openJs = "";
        string openName = "分店要货单";
        string general = "";
        // The target page sits in the same folder as menu A201's own page. The last segment of the
        // resolved menu_code is replaced with DYSheet.aspx.
        var menuCoder = ResolveUrl(menu.menu_code);
        var path = menuCoder.Substring(0, menuCoder.LastIndexOf("/") + 1) + "DYSheet.aspx";
        string openUrl = path + "?menuId=" + menuid + "&sheetNo=" + sheetNo + "&general=" + general;

        // The script asks the server through AjaxPro whether the sheet still exists. If the answer
        // is "0", it alerts that the sheet was deleted. Otherwise it opens the sheet with
        // parent.AddMenu and alerts when AddMenu returns false. Script errors are swallowed.
        openJs = "try{ if(ProCode_Dcm_DYGuide.isExitsBllNO('" + sheetNo.Trim() + "').value=='0'){   alert('分店要货单[" + sheetNo.Trim() + "]已删除,请重新生成！');}else { var objre=parent.AddMenu('" + menuid + "', '" + openName + "', '" + openUrl + "', 'BROW');if(objre!='undefined'){ if(objre==false)alert('如已打开分店要货单页面，请先关闭后再打开！');}}}catch(e){} ";
        return openJs;
    }

    [AjaxPro.AjaxMethod()]
    public string isExitsBllNO(string sheetNo)
    {
        // Returns "1" or "0" as a string, which the script from getopen compares against '0'.
        if (!_pmSheetBll.Exists(sheetNo))
        {
            return "0";
        }
        return "1";
    }
}
