/*
 * Edits per-item stock upper and lower limits (max_qty, min_qty) for one warehouse and one
 * optional storage location, holding the working rows in the DataTable gvStandard.DtSource. Rows
 * come from the query-string record loaded on first GET, single-cell edits, the multi-select list
 * in hidItems, or an Excel import. Before saving or printing, the client posts the grid as JSON in
 * hidDetailData. PrepareDetailDataBeforeSave turns that JSON into fresh rows, and the handlers
 * then drop rows whose item_no is empty. Saving hands the remaining table to UpdateStockTarget.
 * Printing stores it in session and starts the client-side Print(). The static fields,
 * month_average_sales above all, are set on the first GET and read by later postbacks and by the
 * Ajax methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using AjaxPro;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
using System.Text;
using System.Web.SessionState;
using System.Data.OleDb;
using EVMETOR.Common;
using System.IO;
using EVMETOR.ISHOP4.MODEL.Common;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.Util;
using Newtonsoft.Json;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.BLL.Common;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;
using SIString = EVMETOR.Common.SIString;
namespace Web.SSReport
{
    /// <summary>
    /// Every postback handler changes gvStandard.DtSource in place and then rebinds it with
    /// DataTableBing or DataBind, so the table is the single working copy of the rows between
    /// requests.
    /// </summary>
    public class ProCode_Bas_StockageInput : BasePage
    {
        protected HtmlForm fmSheetMaster;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        protected HtmlButton btnSave;
        protected HtmlButton btnAddRow;
        protected HtmlButton btnDeleteRow;
        protected HtmlButton btnItems;
        protected HtmlInputText hideFileName;
        protected HtmlInputFile fileUploadItemNo;
        protected HtmlButton btnImport;
        protected HtmlButton btnPrint;
        protected HtmlButton btnReturn;
        protected Button ctl00_btnGoServer;
        protected Button btnDeleteDetail;
        protected TextBox hidReturnUrl;
        protected TextBox hidNewUrl;
        protected TextBox hidTransNO;
        protected TextBox hidSheetNo;
        protected TextBox hidTempSheetNo;
        protected TextBox hidSheetState;
        protected TextBox hidIsChange;
        protected TextBox hidViewtState;
        protected TextBox hidItems;
        protected Button btnRefresh;
        protected Button btnSelectAll;
        protected TextBox PromptApprove;
        protected TextBox ctl00_hidCurrSelectedRowId;
        /// <summary>
        /// Carries the client's grid contents as a JSON array of ItemJsonData entries, each with
        /// rowIndex, colName and value; only PrepareDetailDataBeforeSave reads it.
        /// </summary>
        protected HtmlInputHidden hidDetailData;
        protected HtmlInputHidden hidSysParams;
        protected System.Web.UI.WebControls.Image Image3;
        protected Controls_UCBranchNo txtBranchNo;
        protected Controls_UCItemPlace txtItemPlace;
        protected Button btnHid;
        protected GridViewEx gvStandard;
        protected UpdatePanel UpdatePanel2;
        protected TextBox txtBranchList;
        protected HtmlImage txtBranchImg;
        protected RadioButtonList rdoCheck;
        protected DropDownList stockFlag;
        protected HtmlGenericControl divbm1;
        protected HtmlInputText saleDay;
        protected HtmlInputText probDay;
        protected HtmlGenericControl divbm2;
        protected HtmlInputText txtNum;
        protected HtmlInputCheckBox cbxIsRepeat;
        /// <summary>
        /// Holds the 1-based index of the grid row chosen for deletion; btnDeleteRow_Click
        /// subtracts one before removing.
        /// </summary>
        protected HiddenField HSelectID;

        /// <summary>
        /// Instance field, so it starts false on every request; the import methods set it to true
        /// and also copy it into ViewState["isImport"] so that the flag lasts past the current
        /// request.
        /// </summary>
        private bool isImport;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Registers this page type with AjaxPro on every request, including postbacks, so that
            // client script can call GetItemQty and GetItemInfo.
            Utility.RegisterTypeForAjax(typeof(ProCode_Bas_StockageInput), this.Page);
            if (!IsPostBack)
            {
                // Read only on the first GET and kept in a static field, so later postbacks and
                // Ajax calls see the same value; any non-empty value shows grid column 6 and turns
                // on the average_sales lookups in every method below.
                month_average_sales = CommonBLL.GetSystemValue("month_average_sales");
                if (month_average_sales != "")
                {
                    (gvStandard.Columns[6] as IDataField).ColVisible = true;
                }
                // These three query-string values go into static fields; only itemNo decides which
                // load path runs below.
                itemNo = SIString.TryStr(Request.QueryString["item_no"]).Trim();
                branchNo = SIString.TryStr(Request.QueryString["branch_no"]).Trim();
                placeNo = SIString.TryStr(Request.QueryString["place_no"]).Trim();
                //JSON返回排序条件
                string jsonUrl = SIString.TryStr(Request.QueryString["JsonUrl"]).Trim();

                // A non-empty item_no loads that one record through the three-argument overload;
                // otherwise the two-argument overload runs with empty item and branch.
                if (!string.IsNullOrEmpty(itemNo))
                {
                    //从商品货位页面带过来的参数                   
                    setOrderMessage(itemNo, branchNo, placeNo);
                    // menuId must be present in the query string, because calling Trim on a
                    // missing value throws before the page can render.
                    hidReturnUrl.Text = "StockageObjective.aspx?menuId=" + Request.QueryString["menuId"].Trim() + "&branch_no=" + Request.QueryString["branch_no"].Trim();
                }
                else
                {
                    //从菜单进来                   
                    setOrderMessage("", "");
                    hidReturnUrl.Text = "StockageObjective.aspx?menuId=" + Request.QueryString["menuId"].Trim();
                }
                if (!string.IsNullOrEmpty(jsonUrl))
                {
                    // The JsonUrl value is appended to the return address so that the list page
                    // gets it back when the user returns.
                    hidReturnUrl.Text += "&JsonUrl=" + jsonUrl;
                }
            }

            // Set on every request, not only the first, because the read-only attribute is not
            // kept by the control between postbacks.
            txtItemPlace.objTextShow.Attributes.Add("readonly", "readonly");
            // Both layout scripts are registered on postbacks too, so the detail area is resized
            // and its header rebuilt after each partial refresh.
            RegisterJs2("divHegith", "SetDivHegith(4,'SheetBasic','SheetDetailDiv');", this.Page);
            RegisterJs2("", "SetHeader('div_RootHeader','gvStandard', 'SheetDetailDiv')", this.Page);
            // Reads the target and argument of the current postback, under the keys held in
            // postEventSourceID and postEventArgumentID, so that client script posting back as
            // btnSave can ask for a save or a print.
            string target = Request.Params.Get(postEventSourceID);
            string argument = Request.Params.Get(postEventArgumentID);
            if (target == "btnSave" && !string.IsNullOrEmpty(argument))
            {
                string retMsg = string.Empty;


                // After SaveSheet the method returns at once, so the print branch never runs in
                // the same request; "PrintSheet" runs Print and then falls through to the end of
                // Page_Load.
                if (argument == "SaveSheet")
                {
                    SaveSheet(ref retMsg);
                    Alert(retMsg, this.Page);
                    return;
                }if (argument=="PrintSheet")
                {
                    Print();
                }
            }


        }
        #region 菜单传参
        //菜单传参
        static string itemNo = string.Empty;
        static string branchNo = string.Empty;
        static string placeNo = string.Empty;
        #endregion

        //商品调库
        static string meunID = string.Empty;
        /// <summary>
        /// Empty means the feature is off; see the read in Page_Load.
        /// </summary>
        static string month_average_sales = string.Empty;
        private IMStockTargetBll _objStockTarget = new IMStockTargetBll();
        private BDPlaceItemInfoBll _objPlaceItenInfo = new BDPlaceItemInfoBll();
        private BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
        /// <summary>
        /// Collects the first-column values of the imported sheet as a comma-joined list; as an
        /// instance field it is empty at the start of each request, and the import methods save it
        /// to ViewState.
        /// </summary>
        private string importCardId = "";
        /// <summary>
        /// Used when no item is given. When nothing matches, one blank row is added so that the
        /// grid still shows a line the user can edit. The average_sales column is always added but
        /// never filled in this overload. DataColumnCollection.Add throws if SelectMessage already
        /// returns a column of that name, so the query result must not contain it.
        /// </summary>
        private void setOrderMessage(string strItemNO, string strBranchNo)
        {

            //获取要显示的数据
            DataTable dt = this._objStockTarget.SelectMessage(strItemNO, strBranchNo);

            if (dt.Rows.Count < 1)
            {
                txtBranchNo.objNo.Text = string.Empty;
                txtBranchNo.objName.Text = string.Empty;
                dt.Rows.Add(dt.NewRow());
            }
            else
            {
                txtBranchNo.objNo.Text = strBranchNo;
            }
            dt.Columns.Add("average_sales");
            gvStandard.DtSource = dt;
            gvStandard.DataTableBing();
        }
        /// <summary>
        /// Used when an item, warehouse and location come from the query string. The warehouse and
        /// location boxes are set only when a record exists. average_sales is filled for row 0
        /// only, and only when month_average_sales is on.
        /// </summary>
        private void setOrderMessage(string strItemNO, string strBranchNo, string strPlaceNo)
        {
            //获取要显示的数据
            DataTable dt = this._objStockTarget.SelectMessage(strItemNO, strBranchNo, strPlaceNo);
            if (dt.Rows.Count < 1)
            {
                txtBranchNo.objNo.Text = string.Empty;
                txtBranchNo.objName.Text = string.Empty;
                txtItemPlace.objNo.Text = string.Empty;
                txtItemPlace.objName.Text = string.Empty;
                dt.Rows.Add(dt.NewRow());
            }
            else
            {
                txtBranchNo.objNo.Text = strBranchNo;
                txtItemPlace.objNo.Text = strPlaceNo;
            }
            //计算日均销量
            if (month_average_sales != "")
            {

                // Only the first four characters of the warehouse number are passed, so
                // strBranchNo must be at least four characters long or Substring throws; for a
                // warehouse "0102A" the call receives "0102".
                string month_sales = this._objStockTarget.GetItemNoSale(strBranchNo.Substring(0, 4), strItemNO.Trim());
                dt.Columns.Add("average_sales");
                // TryDec turns an unparsable sales string into 0, and GVar.NumberFormat then
                // formats the result, so a blank result shows as a formatted zero, not an empty
                // cell.
                dt.Rows[0]["average_sales"] = SIString.TryDec(month_sales, 0).ToString(GVar.NumberFormat);
            }
            else
            {
                dt.Columns.Add("average_sales");
            }
            gvStandard.DtSource = dt;
            gvStandard.DataTableBing();
        }
        /// <summary>
        /// Adds one empty row to the end of the current table and rebinds it, so the user gets a
        /// new line to type into.
        /// </summary>
        protected void btnLeft_Click(object sender, EventArgs e)
        {
            gvStandard.DtSource.Rows.Add(gvStandard.DtSource.NewRow());
            gvStandard.DataTableBing();
        }

        #region AJAX
        //关联销售数据
        [AjaxMethod]
        public string GetItemQty(string itemNo, string branchNo, decimal saleDay, decimal overDay, decimal Num, string qtyStyle, string type)
        {
            try
            {
                decimal qty = 0;
                int temp = 1;
                string[] itemNoList = itemNo.Split('/');
                // This check runs after Split, so an empty string gets the "details empty"
                // message; a null itemNo has already thrown in Split and ends in the catch block.
                if (itemNo.Length <= 0)
                {
                    return "{success:true, error:false, msg:'明细不能为空！', data:[]}";
                }

                // The day counts are checked only for the two sales-based rules; the
                // fixed-quantity rule "3" ignores saleDay and overDay.
                if (type != "3")
                {
                    if (saleDay <= 0 || overDay <= 0)
                    {
                        return "{success:true, error:false, msg:'计算天数不可为0！', data:[]}";
                    }
                }
                //返回json格式的字符串
                StringBuilder str = new StringBuilder();
                foreach (string item in itemNoList)
                {
                    if (item.Trim() == "") continue;
                    //判断是哪种计算规定来计算
                    if (type == "3")//按固定数量
                    {
                        qty = Num;
                    }
                    else if (type == "2")//按周转天数
                    {
                        qty = _objStockTarget.GetItemDOSale(item, branchNo, saleDay, overDay);
                    }
                    else//按日均销售
                    {
                        qty = _objStockTarget.GetItemNoSale(item, branchNo, saleDay, overDay);
                    }
                    str.Append("{item_no:'" + item + "',qty:" + qty.ToString() + "},");
                    temp++;
                }
                // Removes the trailing comma left by the last appended object; this needs at least
                // one appended item.
                string strInfo = str.ToString().Substring(0, str.Length - 1);

                return "{success:true, error:false, msg:'', data:[" + strInfo.ToString() + "]}";
            }
            catch (Exception er)
            {
                // Failures still report success:true, so the client has to test the error flag to
                // tell a thrown exception from a normal reply.
                return "{success:true, error:true, msg:'" + er.Message + "'}";
            }
        }

        //查询一条数据
        [AjaxMethod]
        public string GetItemInfo(string itemNumber, string branchNo)
        {
            try
            {
                string itemNo = this._objItemInfoBll.GetItemNoByBarcode(SIString.TryStr(itemNumber).Trim());
                string strSaleFlag = string.Empty;//判断是否专柜
                string strErrorInfo = string.Empty;

                DataTable sm = _objItemInfoBll.GetItemStatus(itemNo.Trim(), branchNo);
                if (sm.Rows.Count > 0 && sm.Rows != null)
                {
                    DataRow smRow = sm.Rows[0];
                    strSaleFlag = smRow["sale_flag"].ToString().Trim();
                    if (strSaleFlag == "2")
                    {
                        return "{success:false, error:false, msg:'商品已淘汰，请重新输入！'}";
                    }
                }
                //判断是否管理库存
                if (!this._objItemInfoBll.GetItemStock(itemNo.Trim()))
                {
                    return "{success:false, error:false, msg:'商品不管理库存，请重新输入！'}";
                }
                DataTable dt = _objStockTarget.SelectItemNo(itemNo.Trim(), branchNo);
                if (dt.Rows.Count > 0 && dt.Rows != null)
                {
                    DataRow dr = dt.Rows[0];
                    if (dr == null)
                    {
                        return "{success:false, error:false, msg:'该商品不存在!'}";
                    }
                    SheetManageBLL sheetBll = new SheetManageBLL();//判断数据权限
                    // The permission check uses the operator's class, brand and grant-type
                    // settings from GVar; when it fails, the message comes from
                    // sheetBll.AlterMessage.
                    if (!sheetBll.GetItemDataGrantBranch(itemNo.Trim(), GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, branchNo, ""))
                    {
                        return "{success:false, error:true, msg:'" + sheetBll.AlterMessage + "'}";
                    }
                    //传回Json参数格式
                    Hashtable ht = new Hashtable();
                    ht.Add("item_no", dr["item_no"].ToString());
                    ht.Add("item_name", dr["item_name"].ToString());
                    ht.Add("unit_no", dr["unit_no"].ToString());
                    ht.Add("item_size", dr["item_size"].ToString());
                    ht.Add("item_subno", dr["item_subno"].ToString());
                    ht.Add("min_qty", dr["min_qty"].ToString().Trim());
                    ht.Add("max_qty", dr["max_qty"].ToString().Trim());
                    // The JSON gets an average_sales key only when the setting is on, so client
                    // code must allow for the key being absent.
                    if (month_average_sales != "")
                    {

                        // Like the grid paths, this needs a warehouse number of at least four
                        // characters.
                        string month_sales = this._objStockTarget.GetItemNoSale(branchNo.Substring(0, 4), itemNo.Trim());
                        ht.Add("average_sales", SIString.TryDec(month_sales, 0).ToString(GVar.NumberFormat));
                    }
                    string strJson = JsonConvert.SerializeObject(ht);
                    return "{success:true, error:false, msg:'', data:[" + strJson + "]}";
                }
                else
                {
                    return "{success:true, error:false, msg:'', data:[]}";
                }

            }
            catch (Exception er)
            {
                return "{success:false, error:true, msg:'" + er.Message + "'}";

            }
        }
        #endregion

     
        

        #region 删除单据明细
        /// <summary>
        /// Removes the row at HSelectID minus one. For example, a value of 3 removes Rows[2].
        /// Values below 1, or past the end of the table, remove nothing. The grid is then refilled
        /// with one blank row if it became empty, so the user always has a line to edit.
        /// </summary>
        protected void btnDeleteRow_Click(object sender, EventArgs e)
        {
            int iIndex = SIString.TryInt(HSelectID.Value);
            DataTable dtShow = gvStandard.DtSource;
            if (iIndex > 0 && dtShow.Rows.Count > iIndex - 1)
            {
                dtShow.Rows.RemoveAt(iIndex - 1);
                gvStandard.DtSource = dtShow;
                gvStandard.DataTableBing();
            }
            if (gvStandard.DtSource.Rows.Count <= 0)
            {
                gvStandard.DtSource.Rows.Add(gvStandard.DtSource.NewRow());
                gvStandard.DataTableBing();
            }

        }

        #endregion


        protected void btnSetData_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 获取库位编号查询仓库编号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSetBranchData_Click(object sender, EventArgs e)
        {
            string placeno = txtItemPlace.objNo.Text;
            if (!string.IsNullOrEmpty(placeno))
            {
                BDItemPlaceBLL bllb = new BDItemPlaceBLL();
                DataTable dt = bllb.SelectByPlaceNo(placeno);
                if (dt.Rows.Count > 0)
                {
                    txtBranchNo.objNo.Text = dt.Rows[0]["branch_no"].ToString();
                }
            }
        }

        #region 判断库存上下限数据

        // 新增时 检查货位是否为可以输入
        protected bool CheckCellEdit()
        {
            if (!string.IsNullOrEmpty(txtItemPlace.objNo.Text.Trim()))
            {
                bool isplace = _objPlaceItenInfo.Exists(txtItemPlace.objNo.Text.Trim());
                if (!isplace)
                {
                    Alert("你输入的库位不存在，请重新选择!", this.Page);
                    return false;
                }
            }
            if (txtBranchNo.objNo.Text.Trim() == string.Empty)
            {
                Alert("仓库不能为空,请输入！", this.Page);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Validates and fills a row after one of its cells is edited. hidIsChange is set to "1"
        /// before any check, so even a cancelled edit marks the page as changed. Only item_no,
        /// max_qty and min_qty have rules; edits to other columns pass through unchanged.
        /// </summary>
        protected void gvStandard_CellEdit(object sender, GridViewCellEventArgs e)
        {
            DataRow dr = e.CurrentRow;
            object value = dr[e.ColumnName];
            string barCode = string.Empty;
            string strSaleFlag = string.Empty;//判断是否专柜
            string strErrorInfo = string.Empty;
            string branchNo = string.Empty;
            hidIsChange.Text = "1";
            if (!CheckCellEdit())
            {
                e.Cancel = true;
                return;
            }
            switch (e.ColumnName.ToLower())
            {
                case "item_no":
                    // Clearing the item code blanks the whole row and resets both limits to 0, so
                    // no stale item data stays on a row without an item.
                    if (value.ToString().Trim().Equals(string.Empty))
                    {
                        dr["item_no"] = string.Empty;
                        dr["item_name"] = string.Empty;
                        dr["item_subno"] = string.Empty;
                        dr["min_qty"] = 0;
                        dr["max_qty"] = 0;
                        dr["unit_no"] = string.Empty;
                        dr["item_size"] = string.Empty;
                        if (month_average_sales != "")
                        {
                            dr["average_sales"] = string.Empty;
                        }
                        return;
                    }
                    //转换条码
                    barCode = this._objItemInfoBll.GetItemNoByBarcode(SIString.TryStr(value).Trim());

                    //判断货号是否存在
                    DataRow[] sm = gvStandard.DtSource.Select(" item_no = '" + barCode.Trim() + "'");
                    if (sm.Length > 1 || (sm.Length == 1 && sm[0] != dr))
                    {
                        Alert("页面已经存在[" + barCode.Trim() + "]商品，请重新输入！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                    //判断是否专柜，是否管理库存
                    branchNo = txtBranchNo.objNo.Text.Trim();
                    // Status is checked against the warehouse in the header box, which
                    // CheckCellEdit has already made sure is non-empty.
                    DataTable dtSale = _objItemInfoBll.GetItemStatus(barCode.Trim(), branchNo);
                    if (dtSale.Rows.Count > 0 && dtSale.Rows != null)
                    {
                        DataRow drSale = dtSale.Rows[0];
                        strSaleFlag = drSale["sale_flag"].ToString().Trim();
                        if (strSaleFlag == "2")
                        {
                            Alert("[" + barCode.Trim() + "]商品已淘汰，请重新输入！", this.Page);
                            e.Cancel = true;
                            return;
                        }
                    }

                    //判断是否管理库存
                    if (!this._objItemInfoBll.GetItemStock(barCode.Trim()))
                    {
                        Alert("[" + barCode.Trim() + "]商品不管理库存，请重新输入！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                    //根据明细货号 查询明细信息
                    DataTable dt = _objStockTarget.SelectItemNo(barCode.Trim(), branchNo);
                    if (dt.Rows.Count > 0 && dt.Rows != null)
                    {
                        DataRow dr1 = dt.Rows[0];
                        if (dr1 == null)
                        {
                            return;
                        }
                        dr["item_no"] = dr1["item_no"].ToString().Trim();
                        dr["item_name"] = dr1["item_name"].ToString().Trim();
                        dr["item_subno"] = dr1["item_subno"].ToString().Trim();
                        dr["min_qty"] = 0;
                        dr["max_qty"] = 0;
                        dr["unit_no"] = dr1["unit_no"].ToString().Trim();
                        dr["item_size"] = dr1["item_size"].ToString().Trim();
                        //计算日均销量
                        if (month_average_sales != "")
                        {

                            // The warehouse number is cut to its first four characters here as
                            // well, so a shorter number throws.
                            string month_sales = this._objStockTarget.GetItemNoSale(branchNo.Substring(0, 4), barCode.Trim());
                            dr["average_sales"] = SIString.TryDec(month_sales, 0).ToString(GVar.NumberFormat);
                        }
                        return;
                    }
                    else
                    {
                        //根据值查询出具体商品
                        FindItemOnCellEdit(sender, e, value.ToString());
                        return;
                    }
                case "max_qty":
                    // Blank or non-numeric limits count as 0 in this comparison. With max 5 and
                    // min 10 the edit is cancelled, but with max 0 and min 10 it is cancelled as
                    // well, so the user should set the upper limit first.
                    if (SIString.TryDec(dr["max_qty"].ToString().Trim(), 0) < SIString.TryDec(dr["min_qty"].ToString().Trim(), 0))
                    {
                        Alert("库存上限数不能小于库存下限数！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                    break;
                case "min_qty":
                    if (SIString.TryDec(dr["max_qty"].ToString().Trim(), 0) < SIString.TryDec(dr["min_qty"].ToString().Trim(), 0))
                    {
                        Alert("库存下限数不能大于库存上限数！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                    break;
            }
        }

        /// <summary>
        /// 根据值查询商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="itemNo"></param>
        public void FindItemOnCellEdit(object sender, GridViewCellEventArgs e, string itemNo)
        {
            SheetManageBLL bll = new SheetManageBLL();          
            //先查询是否有货号存在
            int existCount = bll.ItemExist(itemNo.Trim(),"");
            if (existCount == 0)
            {
                Alert("商品[" + itemNo.Trim() + "]不存在！", this.Page);
            }
            else if (existCount >= 1)
            {
                // Relies on the edited column being an EditClickCellField and on the cell's first
                // control being a TextBox; any other column layout gives null here and the next
                // lines throw.
                EditClickCellField fld = ((GridViewEx)sender).Columns[e.ColumnIndex] as EditClickCellField;
                TextBox objBox = ((GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as TextBox;
                // setTimeout with a delay of 0 runs PopWindow after the current script block
                // finishes, so the window opens once the partial refresh has rendered the target
                // box.
                RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + fld.BtnURL + "&item_no=" + System.Web.HttpUtility.JavaScriptStringEncode(itemNo.Trim()) + "&freQty=1','" + fld.OpenParam + "','" + objBox.ClientID + "')},0);", this.Page);
                objBox.Text = string.Empty;
            }
            e.Cancel = false;
        }
        #endregion

        protected void ctl00_btnGoServer_click(object sender, EventArgs e)
        {
        }

        protected void btnDeleteDetail_click(object sender, EventArgs e)
        {
            // Shares the same HSelectID-based removal as the row-delete button.
            btnDeleteRow_Click(sender, e);
        }

        protected void btnExecFunc_click(object sender, EventArgs e)
        {
        }

        #region 从后台加载配制信息
        /// <summary>
        /// Loads this operator's saved column layout for the menu given in the query string, with
        /// settings type 2, and then applies the general column settings to gvStandard.
        /// </summary>
        protected void gvStandard_Bind()
        {
            ColumnsSettingNew.GetSettings(Request["menuId"].Trim(), 2, GVar.OperId, gvStandard);
            ColumnsSettingNew.SetGeneralColunms(gvStandard);
        }
        #endregion

        /// <summary>
        /// Direct save handler. It checks the location, rebuilds the rows from the client JSON, and
        /// rejects the save when any row with an item has a negative upper limit. Any exception,
        /// including the one PrepareDetailDataBeforeSave throws for a missing delete-flag column,
        /// ends in the generic failure alert. hidIsChange is reset only after the loop finishes
        /// without error.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {

            try
            {
                if (!string.IsNullOrEmpty(txtItemPlace.objNo.Text.Trim()))
                {
                    bool isplace = _objPlaceItenInfo.Exists(txtItemPlace.objNo.Text.Trim());
                    if (!isplace)
                    {
                        Alert("你输入的库位不存在，请重新选择!", this.Page);
                        return;
                    }
                }
                PrepareDetailDataBeforeSave();
                //固定不保存删除的操作
                for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
                {
                    if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() != "" && SIString.TryDec(gvStandard.DtSource.Rows[i]["max_qty"].ToString().Trim()) < 0)
                    {
                        Alert("列表中存在库存上限不能小于0的商品不能保存，请重新输入!", this.Page);
                        return;
                    }
                    this._objStockTarget.UpdateStockTarget(txtBranchNo.objNo.Text.Trim(), txtItemPlace.objNo.Text.Trim(), gvStandard.DtSource);
                }
            }
            catch (Exception ex)
            {
                Alert("保存失败！", this.Page); return;
            }
            hidIsChange.Text = "0";
            Alert("保存成功！", this.Page);
        }


        /// <summary>
        /// Save path used by the "SaveSheet" postback in Page_Load; it returns true only when at
        /// least one item row was written and puts the message for the user in retMsg. The rows are
        /// rebuilt from the client JSON first. The item codes are then checked for existence, and
        /// each row's limits are checked, before the table is handed to UpdateStockTarget.
        /// </summary>
        public bool SaveSheet(ref string retMsg)
        {
            bool existData = false;
            try
            {
                retMsg = string.Empty;
                PrepareDetailDataBeforeSave();
                //先判断货号是否存在
                List<string> lst = new List<string>();
                for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
                {
                    if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() != "")
                    {
                        // Commas are removed from each code before the existence check, so a code
                        // typed as "12,345" is checked as "12345".
                        lst.Add(gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim().Replace(",", ""));
                    }

                }
                if (lst.Count() > 0)
                {
                    // ItemNoNotExists returns the codes from the list that have no item record; a
                    // non-empty result blocks the whole save.
                    lst = this._objStockTarget.ItemNoNotExists(lst);
                    if (lst.Count > 0)
                    {
                        StringBuilder sbNoExists = new StringBuilder();
                        foreach (string itemNoError in lst)
                        {
                            sbNoExists.AppendFormat("{0},", itemNoError);
                        }
                        // Codes are joined with commas and the trailing one trimmed, so missing
                        // codes A and B give "A,B" in the message.
                        string errorInfo = sbNoExists.ToString().TrimEnd(',');
                        retMsg = string.Format("货号[{0}]不存在，请检查输入!", errorInfo);
                        //清空掉不存在的货号，留下有用的数据
                        DataTable dtNoExists = gvStandard.DtSource;
                        // This pass removes only rows whose item_no is empty, which includes the
                        // rows blanked by PrepareDetailDataBeforeSave; rows with missing codes
                        // stay so the user can correct them.
                        for (int i = 0; i < dtNoExists.Rows.Count; i++)
                        {
                            DataRow dr = dtNoExists.Rows[i];
                            if (string.IsNullOrEmpty(SIString.TryStr(dr["item_no"])))
                            {
                                dtNoExists.Rows.Remove(dr);
                                // Stepping the index back after Remove makes sure the row that
                                // moved into position i is checked too.
                                i -= 1;
                            }
                        }
                        gvStandard.DataSource = dtNoExists;
                        gvStandard.DataBind();
                        return false;
                    }
                }
                //固定不保存删除的操作
                for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
                {
                    if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() != "")
                    {
                        // Only negative upper limits are rejected here; an upper limit of exactly
                        // 0 passes this test.
                        if (SIString.TryDec(gvStandard.DtSource.Rows[i]["max_qty"].ToString().Trim()) < 0)
                        {
                            retMsg = "列表中存在库存上限为0的商品不能保存，请重新输入!";
                            DataTable dt = gvStandard.DtSource;
                            gvStandard.DataSource = dt;
                            gvStandard.DataBind();
                            return false;
                        }
                        // Upper below lower is rejected only when both are non-zero. Max 3 with
                        // min 5 is rejected, while max 0 with min 5, or max 3 with min 0, is
                        // accepted.
                        if (SIString.TryDec(gvStandard.DtSource.Rows[i]["max_qty"].ToString().Trim()) < SIString.TryDec(gvStandard.DtSource.Rows[i]["min_qty"].ToString().Trim()) && SIString.TryDec(gvStandard.DtSource.Rows[i]["max_qty"].ToString().Trim()) != 0 && SIString.TryDec(gvStandard.DtSource.Rows[i]["min_qty"].ToString().Trim()) != 0)
                        {
                            retMsg = "列表中存在库存上限应该大于库存下限，请重新输入!";
                            DataTable dt = gvStandard.DtSource;
                            gvStandard.DataSource = dt;
                            gvStandard.DataBind();
                            return false;
                        }
                        existData = true;
                    }
                    // Blank rows are dropped in the same pass, so the table handed to
                    // UpdateStockTarget holds only rows that have an item code.
                    if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
                    {
                        gvStandard.DtSource.Rows.RemoveAt(i);
                        i -= 1;
                    }
                }
                if (gvStandard.DtSource.Rows.Count > 0)
                {
                    if (existData)
                    {
                        this._objStockTarget.UpdateStockTarget(txtBranchNo.objNo.Text.Trim(), txtItemPlace.objNo.Text.Trim(), gvStandard.DtSource);                        
                        gvStandard.DataTableBing();
                    }                  
                }
            }
            catch (Exception ex)
            {
                retMsg = "保存失败！";
                return false;
            }
            // Reached when the table had no item rows, so nothing was written; the page state is
            // left unchanged and the user is told there is nothing to save.
            if (!existData)
            {
                retMsg = "无可保存数据！";
                return false;
            }

            hidIsChange.Text = "0";
            retMsg = "保存成功！";
            return true;
        }

        #region 明细表预处理
        /// <summary>
        /// 用于将页面提交的JSON串转化成数据源
        /// </summary>
        /// <returns></returns>
        private void PrepareDetailDataBeforeSave()
        {
            string detailData = hidDetailData.Value;
            if (string.IsNullOrEmpty(detailData))
            {
                return;
            }

            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            IList<ItemJsonData> sourceData = jsonSerializer.Deserialize<IList<ItemJsonData>>(detailData);

            if (sourceData.Count > 0)
            {
                int maxRowIndex = sourceData.Max(p => p.rowIndex);
                string itemNoStr = string.Empty;

                GridViewEx gv = this.gvStandard;
                // The flag column must be a real grid column. item_no is used as a fallback, and
                // with neither present the method throws before any row is changed.
                if (string.IsNullOrEmpty(gv.DeleteFlagColName))
                {
                    if (gv.CheckExistsColName("item_no"))
                    {
                        gv.DeleteFlagColName = "item_no";
                    }
                    else
                    {
                        throw new ArgumentNullException("请为GridViewEx设置DeleteFlagColName!");
                    }
                }
                else
                {
                    if (!gv.CheckExistsColName(gv.DeleteFlagColName))
                    {
                        throw new ArgumentNullException("请为GridViewEx设置DeleteFlagColName!");
                    }
                }

                //先对表里的明细删除标记赋值为empty
                foreach (DataRow dr in gv.DtSource.Rows)
                {
                    dr[gv.DeleteFlagColName] = "";
                }

                DataRow drNew;
                //把客户端提交的值重新转化回数据表中
                for (int i = 0; i <= maxRowIndex; i++)
                {
                    IEnumerable<ItemJsonData> rows2process = sourceData.Where(p => p.rowIndex == i);
                    drNew = gv.DtSource.NewRow();
                    foreach (ItemJsonData p in rows2process)
                    {
                        if (gv.DtSource.Columns.Contains(p.colName))
                        {
                            // The column's GlobalFormat decides the conversion. Text values are
                            // copied as they are. Master-data values are copied only when
                            // non-empty, so a blank does not overwrite the column default. Numeric
                            // formats go through TryDec with a default of 0, so "abc" becomes 0.
                            // Columns with any other format are left unset.
                            IDataField fld = gv.Columns[gv.GetColIndex(p.colName)] as IDataField;
                            switch (fld.GlobalFormat)
                            {
                                case GlobalFormatType.Text:
                                    drNew[p.colName] = p.value;
                                    break;
                                case GlobalFormatType.MasterDataItem:
                                case GlobalFormatType.MasterDataBranch:
                                    if (!string.IsNullOrEmpty(p.value))
                                    {
                                        drNew[p.colName] = p.value;
                                    }
                                    break;
                                case GlobalFormatType.Num:
                                case GlobalFormatType.Sum:

                                case GlobalFormatType.Amount:
                                case GlobalFormatType.Price:
                                    drNew[p.colName] =SIString.TryDec( p.value, 0);
                                    break;
                            }

                        }
                    }
                    gv.DtSource.Rows.Add(drNew);
                }

                // Marks the grid as changed so that the grid control knows its source table was
                // rewritten in this request.
                gv.IsChange = true;
            }
        }
        #endregion

        #region 多选商品
        /// <summary>
        /// Adds the items listed in hidItems, separated by commas. Blank entries are skipped. An
        /// item already on the page, or one that does not manage stock, gets an alert and is
        /// skipped, while the rest still go through. For each item found for the warehouse,
        /// placeholder rows are cleared before the new row is added. When row 0 is blank, Clear()
        /// removes every row in the table, not only that one. A blank row is always appended at the
        /// end as the next entry line.
        /// </summary>
        protected void btnSelectAll_click(object sender, EventArgs e)
        {
            BDItemPlaceBLL bllP = new BDItemPlaceBLL();
            string placeNo = txtItemPlace.objNo.Text.Trim();
            string itemNoStr = hidItems.Text.Trim();
            string[] itemNoList = itemNoStr.Split(',');
            string branchNo = txtBranchNo.objNo.Text.ToString().Trim();
            if (itemNoList.Length <= 0)
            {
                return;
            }

            foreach (string itemNo in itemNoList)
            {
                if (string.IsNullOrEmpty(itemNo))
                    continue;
                //货号存在页面，不存在在补充
                DataRow[] sm = gvStandard.DtSource.Select(" item_no = '" + itemNo.ToString().Trim() + "'");
                if (sm.Length > 0)
                {
                    Alert("页面已经存在[" + itemNo.ToString().Trim() + "]商品，请重新输入！", this.Page);
                    continue;
                }


                //判断是否管理库存
                if (!this._objItemInfoBll.GetItemStock(itemNo.ToString().Trim()))
                {
                    Alert("[" + itemNo.ToString().Trim() + "]商品不管理库存，请重新输入！", this.Page);
                    continue;
                }

                //根据明细货号 查询明细信息
                DataTable dt = _objStockTarget.SelectItemNo(itemNo, branchNo);
                if (dt.Rows.Count > 0 && dt.Rows != null)
                {
                    hidIsChange.Text = "1";
                    if (gvStandard.DtSource.Rows.Count > 0)
                    {
                        if (gvStandard.DtSource.Rows[0]["item_no"].ToString().Trim() == "")
                        {
                            gvStandard.DtSource.Clear();
                        }
                        else
                        {
                            for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
                            {
                                if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
                                {
                                    gvStandard.DtSource.Rows.RemoveAt(i);
                                    i -= 1;
                                }
                            }
                        }
                    }
                    DataRow dr = gvStandard.DtSource.NewRow();
                    // Unlike a cell edit, this path copies the stored min_qty and max_qty from the
                    // item record instead of resetting them to 0.
                    dr["item_no"] = dt.Rows[0]["item_no"].ToString().Trim();
                    dr["item_name"] = dt.Rows[0]["item_name"].ToString().Trim();
                    dr["item_subno"] = dt.Rows[0]["item_subno"].ToString().Trim();
                    dr["min_qty"] = dt.Rows[0]["min_qty"].ToString().Trim();
                    dr["max_qty"] = dt.Rows[0]["max_qty"].ToString().Trim();
                    dr["unit_no"] = dt.Rows[0]["unit_no"].ToString().Trim();
                    dr["item_size"] = dt.Rows[0]["item_size"].ToString().Trim();
                    //加载货位
                    DataTable dtPlace = bllP.SelectByPlaceNo(placeNo);
                    if (dtPlace.Rows.Count > 0)
                    {
                        dr["place_no"] = placeNo;
                        dr["place_name"] = dtPlace.Rows[0]["place_name"].ToString();
                    }
                    //计算日均销量
                    if (month_average_sales != "")
                    {

                        // Requires a warehouse number of at least four characters, as in the other
                        // average-sales lookups.
                        string month_sales = this._objStockTarget.GetItemNoSale(branchNo.Substring(0, 4), itemNo.Trim());
                        dr["average_sales"] = SIString.TryDec(month_sales, 0).ToString(GVar.NumberFormat);
                    }
                    gvStandard.DtSource.Rows.Add(dr);
                    gvStandard.DtSource.Select("item_no<>''", "item_no DESC");
                }
            }
            DataRow ddr = gvStandard.DtSource.NewRow();//加入空数据行
            gvStandard.DtSource.Rows.Add(ddr);
            gvStandard.DataTableBing();

        }
        #endregion

        /// <summary>
        /// Looks for the item_no column that is an EditClickCellField in each data row and reads
        /// the client id of its input control. The loop stops once i passes the configured column
        /// count, because a row can hold more cells than gvStandard.Columns has entries.
        /// </summary>
        protected void gvStandard_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string strID = string.Empty;
                for (int i = 0; i < e.Row.Cells.Count; i++)
                {

                    if (i >= gvStandard.Columns.Count)
                    {
                        return;
                    }
                    IDataField fld = gvStandard.Columns[i] as IDataField;
                    if (fld != null)
                    {
                        if (fld.ColName.ToLower() == "item_no" && gvStandard.Columns[i] is EditClickCellField)
                        {
                            strID = e.Row.Cells[i].Controls[0].ClientID;
                        }
                    }
                }
            }
        }

        #region 打印
        /// <summary>
        /// Print from the print button. The rows are rebuilt from the client JSON first, so the
        /// report shows what is on screen. In demo or IsNoneDog mode, printing needs print_demo_use
        /// to be "1". Blank rows are dropped, and the report setup is stored in session before the
        /// client-side Print() is started.
        /// </summary>
        protected void btnPrint_Click(object sender, EventArgs e)
        {

            PrepareDetailDataBeforeSave();

            // Checked before blank rows are removed, so a grid holding only blank rows passes this
            // test and prints an empty report.
            if (gvStandard.DtSource == null || gvStandard.DtSource.Rows.Count == 0)
            {
                Alert("当前列表无数据，不能打印！", this.Page);
                return;
            }

            if (GVar.IsDemo || GVar.IsNoneDog)
            {
                if (PubClass.GetSystemValue("print_demo_use") != "1")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                    return;
                }
            }
            for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
            {
                if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
                {
                    gvStandard.DtSource.Rows.RemoveAt(i);
                    i -= 1;
                }
            }
            //获取Gridview中的数据来打印报表
            var vfrm = new CommReport();
            string _menuId = Request.QueryString["MenuId"].ToString();
            Microsoft.Reporting.WebForms.ReportParameter fm = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
            Microsoft.Reporting.WebForms.ReportParameter menuName = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(_menuId).Trim());
            Microsoft.Reporting.WebForms.ReportParameter to = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
            // The report receives three parameters: the operator name, the menu title used as
            // print title, and an empty searchTime.
            Microsoft.Reporting.WebForms.ReportParameter[] rptParam = new Microsoft.Reporting.WebForms.ReportParameter[3] { fm, menuName, to };
            PagingBase pageInfo = new PagingBase();
            pageInfo.GeAllData = true;
            vfrm.menuId = _menuId;
            vfrm.listDf = gvStandard.Columns;
            vfrm.rptParam = rptParam;
            vfrm.dtdata = gvStandard.DtSource;
            // The report object is stored under "pintQryData" and the rows are stored as JSON
            // under a page-specific key, which GetPrintObj returns to the client when it asks for
            // the print data.
            Session["pintQryData"] = vfrm;
            Session["ProCode_Bas_StockageInput.PrintObj"] = vfrm.dtdata.ToJson();
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);

        }
        /// <summary>
        /// Page method that client script calls to get the row JSON stored by the last print in
        /// this session; it returns null if nothing has been printed yet.
        /// </summary>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static object GetPrintObj()
        {
            return System.Web.HttpContext.Current.Session["ProCode_Bas_StockageInput.PrintObj"];
        }

        /// <summary>
        /// Print path for the "PrintSheet" postback argument; it runs the same steps, checks and
        /// session keys as btnPrint_Click.
        /// </summary>
        protected void Print()
        {

            PrepareDetailDataBeforeSave();

            if (gvStandard.DtSource == null || gvStandard.DtSource.Rows.Count == 0)
            {
                Alert("当前列表无数据，不能打印！", this.Page);
                return;
            }

            if (GVar.IsDemo || GVar.IsNoneDog)
            {
                if (PubClass.GetSystemValue("print_demo_use") != "1")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                    return;
                }
            }
            for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
            {
                if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
                {
                    gvStandard.DtSource.Rows.RemoveAt(i);
                    i -= 1;
                }
            }
            //获取Gridview中的数据来打印报表
            var vfrm = new CommReport();
            string _menuId = Request.QueryString["MenuId"].ToString();
            Microsoft.Reporting.WebForms.ReportParameter fm = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
            Microsoft.Reporting.WebForms.ReportParameter menuName = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(_menuId).Trim());
            Microsoft.Reporting.WebForms.ReportParameter to = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
            Microsoft.Reporting.WebForms.ReportParameter[] rptParam = new Microsoft.Reporting.WebForms.ReportParameter[3] { fm, menuName, to };
            PagingBase pageInfo = new PagingBase();
            pageInfo.GeAllData = true;
            vfrm.menuId = _menuId;
            vfrm.listDf = gvStandard.Columns;
            vfrm.rptParam = rptParam;
            vfrm.dtdata = gvStandard.DtSource;
            Session["pintQryData"] = vfrm;
            Session["ProCode_Bas_StockageInput.PrintObj"] = vfrm.dtdata.ToJson();
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);

        }
        #endregion


        /// <summary>
        /// Rebinds the current DtSource without reloading it from the database, so a refresh shows
        /// only what the page already holds.
        /// </summary>
        protected void setData()
        {
            gvStandard.DataTableBing();
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnRefresh_Click(object sender, EventArgs e)
        {
            setData();
        }

        #region 选择执行操作
        //选择执行操作
        protected void dpTotalDate_TextChanged(object sender, EventArgs e)
        {
            if (rdoCheck.SelectedValue != "2")
            {
                divbm2.Visible = true;
                divbm1.Visible = false;

            }
            else
            {
                divbm2.Visible = true;
                divbm1.Visible = false;
            }
        }
        #endregion
        /// <summary>
        /// 批量导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            string fName = hideFileName.Value.Trim();
            if (string.IsNullOrEmpty(fName))
            {
                Alert("请先选择要导入的文件，然后再导入!", this.Page);
                return;
            }
            UploadAndImportFileNew(fName, "fileUploadItemNo");
        }
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="strUploadType">上传货号或者会员卡号</param>
        private void UploadAndImportFile(string fileName, string strUploadType)
        {
            try
            {
                string strFilePath = string.Empty;
                //判断Web.config中 是否配置上传路径  
                try
                {
                    // The upload folder is taken from the third ';'-separated part of the
                    // ChartImageHandler setting, minus its first four characters; a part such as
                    // "dir=~/upload/" gives "~/upload/". A missing setting or too few parts throws
                    // here and shows the configuration alert.
                    strFilePath = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
                }
                catch
                {
                    Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                    return;
                }
                //判断路径是否在服务器上存在，不存在，则创建
                if (!Directory.Exists(strFilePath))
                {
                    Directory.CreateDirectory(strFilePath);
                }
                //处理上传的文件名称（把时间带上）
                string name = Path.GetFileNameWithoutExtension(fileName);
                string extension = Path.GetExtension(fileName);
                // The saved name is the original name, then the current time in yyyyMMddhhmmss
                // form, then the extension, so repeated uploads of the same file normally get
                // different names.
                string file_Name = string.Format("{0}{1}{2}", name, System.DateTime.Now.ToString("yyyyMMddhhmmss"), extension);
                //上传文件到服务器的位置（路径和文件名）
                string file_Path = Path.Combine(strFilePath, file_Name);
                //如果该目录中存在相同的文件名，则删除该文件
                if (File.Exists(file_Path))
                {
                    File.Delete(file_Path);
                }
                //只能上传excel文件
                if (!extension.ToUpper().Equals(".XLS") && !extension.ToUpper().Equals(".XLSX"))
                {
                    Alert("导入的格式不正确，只能导入xls文件", this.Page);
                    return;
                }

                //将附件存储到本地服务器
                if (strUploadType.Equals("fileUploadItemNo"))
                {
                    this.fileUploadItemNo.PostedFile.SaveAs(file_Path);
                }

                // Despite their names, the two lists hold "code|value" entries from columns 1 and
                // 2, which are later written to max_qty and min_qty.
                string _strCardID_qty = "";
                string _strCardID_price = "";
                if (extension.ToUpper().Equals(".XLS"))
                {
                    using (FileStream fs = new FileStream(file_Path, FileMode.Open, FileAccess.Read))
                    {
                        HSSFWorkbook hssfworkbook = new HSSFWorkbook(fs);
                        ISheet sheet = hssfworkbook.GetSheetAt(0);
                        for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)
                        {
                            // A row without a first cell has no code and is skipped.
                            if (sheet.GetRow(j) == null || sheet.GetRow(j).GetCell(0) == null) continue;
                            string cardid = sheet.GetRow(j).GetCell(0).ToString();
                            importCardId = importCardId + cardid + ",";
                            if (sheet.GetRow(j).GetCell(1) != null)
                            {
                                _strCardID_qty += cardid + "|" + sheet.GetRow(j).GetCell(1).ToString() + ",";
                            }
                            if (sheet.GetRow(j).GetCell(2) != null)
                            {
                                _strCardID_price += cardid + "|" + sheet.GetRow(j).GetCell(2).ToString() + ",";
                            }
                        }
                        importCardId = importCardId.TrimEnd(',');
                        _strCardID_qty = _strCardID_qty.TrimEnd(',');
                        _strCardID_price = _strCardID_price.TrimEnd(',');
                    }
                }
                if (extension.ToUpper().Equals(".XLSX"))
                {
                    using (FileStream fs = new FileStream(file_Path, FileMode.Open, FileAccess.Read))
                    {
                        XSSFWorkbook hssfworkbook = new XSSFWorkbook(fs);
                        ISheet sheet = hssfworkbook.GetSheetAt(0);
                        for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)
                        {
                            if (sheet.GetRow(j) == null || sheet.GetRow(j).GetCell(0) == null) continue;
                            string cardid = sheet.GetRow(j).GetCell(0).ToString();
                            importCardId = importCardId + cardid + ",";
                            if (sheet.GetRow(j).GetCell(1) != null)
                            {
                                _strCardID_qty += cardid + "|" + sheet.GetRow(j).GetCell(1).ToString() + ",";
                            }
                            if (sheet.GetRow(j).GetCell(2) != null)
                            {
                                _strCardID_price += cardid + "|" + sheet.GetRow(j).GetCell(2).ToString() + ",";
                            }
                        }
                        importCardId = importCardId.TrimEnd(',');
                        _strCardID_qty = _strCardID_qty.TrimEnd(',');
                        _strCardID_price = _strCardID_price.TrimEnd(',');
                    }
                }
                isImport = true;
                // ViewState keeps the import flag and the list of imported codes for the postbacks
                // that follow.
                ViewState["isImport"] = isImport;
                ViewState["importCardId"] = importCardId;
                #region 导入成功后
                string[] artifacs = importCardId.Split(',');
                string branchNo = txtBranchNo.objNo.Text.ToString().Trim();
                string[] strCQtylist = _strCardID_qty.Split(',');
                string[] strCPricelist = _strCardID_price.Split(',');
                GetPlace();
                if (artifacs.Length <= 0)
                {
                    return;
                }

                foreach (string item in artifacs)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        //货号存在页面，不存在在补充
                        DataRow[] sm = gvStandard.DtSource.Select(" item_no = '" + item.ToString().Trim() + "' ");
                        if (sm.Length > 0)
                        {
                            Alert("页面已经存在[" + item.ToString().Trim() + "]商品，请重新输入！", this.Page);
                        }
                        else
                        {
                            //判断是否管理库存
                            if (!this._objItemInfoBll.GetItemStock(item.ToString().Trim()))
                            {
                                Alert("[" + item.ToString().Trim() + "]商品不管理库存，请重新输入！", this.Page);
                                continue;
                            }
                            //根据明细货号 查询明细信息
                            DataTable dt = _objStockTarget.SelectItemNo(item, branchNo);

                            if (dt.Rows.Count > 0 && dt.Rows != null)
                            {
                                hidIsChange.Text = "1";
                                if (gvStandard.DtSource.Rows.Count > 0)
                                {
                                    if (gvStandard.DtSource.Rows[0]["item_no"].ToString().Trim() == "")
                                    {
                                        gvStandard.DtSource.Clear();
                                    }
                                    else
                                    {
                                        for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
                                        {
                                            if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
                                            {
                                                gvStandard.DtSource.Rows.RemoveAt(i);
                                                i -= 1;
                                            }
                                        }
                                    }
                                }
                                DataRow dr = gvStandard.DtSource.NewRow();
                                dr["item_no"] = dt.Rows[0]["item_no"].ToString().Trim();
                                dr["item_name"] = dt.Rows[0]["item_name"].ToString().Trim();
                                dr["item_subno"] = dt.Rows[0]["item_subno"].ToString().Trim();
                                dr["min_qty"] = dt.Rows[0]["min_qty"].ToString().Trim();
                                dr["max_qty"] = dt.Rows[0]["max_qty"].ToString().Trim();
                                // Takes the first entry whose lowercase text contains the item
                                // number and removes "code|" to leave the value. For item A1, the
                                // entry "a1|5" gives max_qty "5".
                                foreach (string j2 in strCQtylist)
                                {
                                    if (j2.ToLower().Contains(dt.Rows[0]["item_no"].ToString().Trim().ToLower()))
                                    {
                                        string strCQV = j2.ToLower().Replace(dt.Rows[0]["item_no"].ToString().Trim().ToLower() + "|", "");
                                        dr["max_qty"] = strCQV;
                                        break;
                                    }
                                }
                                foreach (string j3 in strCPricelist)
                                {
                                    if (j3.ToLower().Contains(dt.Rows[0]["item_no"].ToString().Trim().ToLower()))
                                    {
                                        string strCPV = j3.ToLower().Replace(dt.Rows[0]["item_no"].ToString().Trim().ToLower() + "|", "");
                                        dr["min_qty"] = strCPV;
                                        break;
                                    }
                                }
                                dr["unit_no"] = dt.Rows[0]["unit_no"].ToString().Trim();
                                dr["item_size"] = dt.Rows[0]["item_size"].ToString().Trim();
                                gvStandard.DtSource.Rows.Add(dr);
                                gvStandard.DtSource.Select("item_no<>''", "item_no DESC");
                            }
                        }
                    }
                }

                DataRow drr = gvStandard.DtSource.NewRow();//加入空数据行
                gvStandard.DtSource.Rows.Add(drr);
                gvStandard.DataTableBing();
                #endregion

                //删除文件
                if (File.Exists(file_Path))
                {
                    File.Delete(file_Path);
                }
                Alert("导入完成,无效,淘汰或停购的商品号会自动舍弃", this.Page);
            }
            catch (Exception er)
            {
                Alert(er.ToString(), this.Page);

            }
        }
        /// <summary>
        /// Import path in use. It replaces every row in the grid with the rows of the first sheet.
        /// Columns C0 to C3 are read as item code, upper limit, lower limit and location. Each
        /// location must exist and have status "0", and the item is looked up in the warehouse that
        /// owns that location, not the one in the header. The first row that fails a check shows an
        /// alert and stops the import; rows added before it stay in DtSource, but no trailing blank
        /// row is added and the grid is not rebound.
        /// </summary>
        private void UploadAndImportFileNew(string fileName, string strUploadType)
        {
            try
            {
                string strFilePath = string.Empty;
                //判断Web.config中 是否配置上传路径  
                try
                {
                    strFilePath = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
                }
                catch
                {
                    Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                    return;
                }
                //判断路径是否在服务器上存在，不存在，则创建
                if (!Directory.Exists(strFilePath))
                {
                    Directory.CreateDirectory(strFilePath);
                }
                //处理上传的文件名称（把时间带上）
                string name = Path.GetFileNameWithoutExtension(fileName);
                string extension = Path.GetExtension(fileName);
                string file_Name = string.Format("{0}{1}{2}", name, System.DateTime.Now.ToString("yyyyMMddhhmmss"), extension);
                //上传文件到服务器的位置（路径和文件名）
                string file_Path = Path.Combine(strFilePath, file_Name);
                //如果该目录中存在相同的文件名，则删除该文件
                if (File.Exists(file_Path))
                {
                    File.Delete(file_Path);
                }
                //只能上传excel文件
                if (!extension.ToUpper().Equals(".XLS") && !extension.ToUpper().Equals(".XLSX"))
                {
                    Alert("导入的格式不正确，只能导入xls文件", this.Page);
                    return;
                }

                //将附件存储到本地服务器
                if (strUploadType.Equals("fileUploadItemNo"))
                {
                    this.fileUploadItemNo.PostedFile.SaveAs(file_Path);
                }

                DataTable dt = new DataTable();
                if (extension.ToUpper().Equals(".XLS") || extension.ToUpper().Equals(".XLSX"))
                {
                    // ExcelHelper loads the whole sheet into dt, which is the source of the rows.
                    // The second pass over the file only builds importCardId for ViewState, and
                    // empty first cells add empty entries there.
                    dt = ExcelHelper.GetDataTable(file_Path, false, null, false);
                    using (FileStream fs = new FileStream(file_Path, FileMode.Open, FileAccess.Read))
                    {
                        if (extension.ToUpper().Equals(".XLS"))
                        {
                            HSSFWorkbook hssfworkbook = new HSSFWorkbook(fs);
                            ISheet sheet = hssfworkbook.GetSheetAt(0);
                            for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)
                            {
                                string itemNo = sheet.GetRow(j) == null || sheet.GetRow(j).GetCell(0) == null ? string.Empty : sheet.GetRow(j).GetCell(0).ToString();
                                importCardId = importCardId + itemNo + ",";
                            }
                            importCardId = importCardId.TrimEnd(',');
                        }
                        if (extension.ToUpper().Equals(".XLSX"))
                        {
                            XSSFWorkbook hssfworkbook = new XSSFWorkbook(fs);
                            ISheet sheet = hssfworkbook.GetSheetAt(0);
                            for (int j = sheet.FirstRowNum; j <= sheet.LastRowNum; j++)
                            {
                                string itemNo = sheet.GetRow(j) == null || sheet.GetRow(j).GetCell(0) == null ? string.Empty : sheet.GetRow(j).GetCell(0).ToString();
                                importCardId = importCardId + itemNo + ",";

                            }
                            importCardId = importCardId.TrimEnd(',');
                        }
                    }
                }
                isImport = true;
                ViewState["isImport"] = isImport;
                ViewState["importCardId"] = importCardId;
                #region 导入成功后

                if (dt.Rows.Count == 0)
                {
                    Alert("导入的数据为空，请重新导入！", this.Page);
                    return;
                }

                List<dynamic> lstItem = dt.ToList<dynamic>();
                // Keeps the first row for each pair of item code and location and drops later
                // repeats. For example, (A,5,1,L1), (A,6,2,L1) and (A,7,3,L2) keep the first and
                // third rows.
                List<dynamic> lstItemNoDis = lstItem.Where((x, i) => lstItem.FindIndex(z => z["C0"] == x["C0"] && z["C3"] == x["C3"]) == i).ToList();

                BDItemPlaceBLL bllPlace = new BDItemPlaceBLL();
                // All current rows, including rows typed by hand, are removed, so the import
                // replaces the grid's contents instead of adding to them.
                gvStandard.DtSource.Rows.Clear();
                foreach (dynamic row in lstItemNoDis)
                {
                    string item = row["C0"].ToString().Trim();

                    string itemMaxQty = row["C1"].ToString().Trim();
                    string itemMinQty = row["C2"].ToString().Trim();
                    string itemPlaceNo = row["C3"].ToString().Trim();

                    string placeName = string.Empty;
                    string branchNo2 = string.Empty;
                    //判断是否管理库存
                    if (!this._objItemInfoBll.GetItemStock(item))
                    {
                        Alert("[" + item + "]商品不管理库存，请重新输入！", this.Page);
                        return;
                    }
                    //根据商品货号查询库位并获取库位所属仓库
                    DataTable dtPlace = bllPlace.SelectByPlaceNo(itemPlaceNo);
                    if (dtPlace.Rows.Count > 0)
                    {
                        if (dtPlace.Rows[0]["status"].ToString() == "0")
                        {
                            branchNo2 = dtPlace.Rows[0]["branch_no"].ToString();
                            placeName = dtPlace.Rows[0]["place_name"].ToString();
                        }
                        else
                        {
                            Alert("[" + itemPlaceNo + "]库位不可用，请重新输入！", this.Page);
                            return;
                        }
                    }
                    else
                    {
                        Alert("[" + item + "]商品，[" + itemPlaceNo + "]库位不存在，请重新输入！", this.Page);
                        return;
                    }
                    //根据明细货号 查询明细信息
                    DataTable dt2 = _objStockTarget.SelectItemNo(item, branchNo2);
                    if (dt2.Rows.Count > 0 && dt2.Rows != null)
                    {

                        DataRow dr = gvStandard.DtSource.NewRow();
                        dr["item_no"] = dt2.Rows[0]["item_no"].ToString().Trim();
                        dr["item_name"] = dt2.Rows[0]["item_name"].ToString().Trim();
                        dr["item_subno"] = dt2.Rows[0]["item_subno"].ToString().Trim();
                        dr["min_qty"] = dt2.Rows[0]["min_qty"].ToString().Trim();
                        dr["max_qty"] = dt2.Rows[0]["max_qty"].ToString().Trim();
                        dr["unit_no"] = dt2.Rows[0]["unit_no"].ToString().Trim();
                        dr["item_size"] = dt2.Rows[0]["item_size"].ToString().Trim();

                        // Non-empty sheet values override the stored limits; blank cells keep the
                        // values from the item record.
                        if (!string.IsNullOrEmpty(itemMaxQty))
                        {
                            dr["max_qty"] = itemMaxQty;
                        }
                        if (!string.IsNullOrEmpty(itemMinQty))
                        {
                            dr["min_qty"] = itemMinQty;
                        }
                        if (string.IsNullOrEmpty(itemPlaceNo))
                        {
                            Alert("请输入[" + item + "]商品库位，此栏位不能为空！", this.Page);
                            return;
                        }

                        dr["place_no"] = itemPlaceNo;
                        dr["place_name"] = placeName;
                        if (month_average_sales != "")
                        {
                            // Imported rows show a formatted zero for average sales; no sales
                            // lookup is done on this path.
                            dr["average_sales"] = SIString.TryDec(0, 0).ToString(GVar.NumberFormat);
                        }
                        gvStandard.DtSource.Rows.Add(dr);
                        gvStandard.DtSource.Select("item_no<>''", "item_no DESC");
                    }
                }

                DataRow drr = gvStandard.DtSource.NewRow();//加入空数据行
                gvStandard.DtSource.Rows.Add(drr);
                gvStandard.DataTableBing();
                #endregion

                //删除文件
                if (File.Exists(file_Path))
                {
                    File.Delete(file_Path);
                }
                Alert("导入完成,无效,淘汰或停购的商品号会自动舍弃", this.Page);
            }
            catch (Exception er)
            {
                Alert(er.ToString(), this.Page);

            }
        }

        /// <summary>
        /// Returns the storage locations visible to the logged-in operator, looked up by login
        /// branch, area number and trade type for BranchCls.BranchPlaceItem. When the login branch
        /// is "0000" and the operator is an area operator, the area number is passed and TradeType
        /// is set to "99". In every other case the area number stays empty and the operator's own
        /// trade type is used.
        /// </summary>
        public DataTable GetPlace()
        {
            string branchno = GVar.LoginBranchNo;
            string operId = GVar.OperId;
            string TradeType = GVar.TradeType;
            String cBranchAearNo = string.Empty;
            if (branchno == "0000")
            {
                if (GVar.IsAreaOper)
                {
                    cBranchAearNo = GVar.CBranchAearNo;//区域编号
                    TradeType = "99";//只查区域
                }
            }
            DataTable dt = UCItemPlaceBLL.GetItemPlaceAll(branchno, cBranchAearNo, TradeType, BranchCls.BranchPlaceItem);
            return dt;
        }
    }
}
