using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Domain.Common.Implement;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 单据管理: what the sheet pages do to any sheet, whatever its type: approve, stop, agree, delete and
    /// print count on the sheet's master table (chosen by its type, as the sheet numbers are), and the item
    /// checks of the lines (code or barcode, data rights). AlterMessage holds the message of the last
    /// refusal or success.
    /// </summary>
    public class SheetManageBLL
    {
        public string AlterMessage { get; set; }

        #region 单据

        private static string MasterTable(string transNo)
        {
            string table = SheetNoService.GetMasterTableName(transNo ?? string.Empty);
            if (string.IsNullOrEmpty(table))
            {
                throw new ArgumentException("unknown sheet type " + transNo, "transNo");
            }
            return table;
        }

        private static string KeyColumn(string transNo)
        {
            return transNo == "PS" ? "plan_no" : "sheet_no";
        }

        private static DataRow Master(string transNo, string sheetNo)
        {
            DataTable dt = DBHelper.GetData("select * from " + MasterTable(transNo) + " where " + KeyColumn(transNo) + " = @sheet_no", new SqlParameter("@sheet_no", sheetNo ?? string.Empty));
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        /// <summary>Whether a sheet of the type with this number exists.</summary>
        public bool SheetExist(string transNo, string sheetNo)
        {
            return Master(transNo, sheetNo) != null;
        }

        public bool IsApprove(SheetBase sheet)
        {
            return IsApprove(sheet.TransNO, sheet.SheetNo);
        }

        /// <summary>Whether the sheet is approved (approve_flag 1).</summary>
        public bool IsApprove(string transNo, string sheetNo)
        {
            DataRow master = Master(transNo, sheetNo);
            return master != null && Convert.ToString(master["approve_flag"]).Trim() == "1";
        }

        /// <summary>
        /// Approves a saved sheet: approve_flag 1, the approving operator and the time, and the stock its lines
        /// move (SheetStockService). A sheet that is missing or already approved is refused.
        /// </summary>
        public bool Approve(SheetBase sheet, string operId)
        {
            int rows = DBHelper.ExecuteSql("update " + MasterTable(sheet.TransNO) + " set approve_flag = '1', confirm_man = @confirm_man, work_date = @work_date where "
                + KeyColumn(sheet.TransNO) + " = @sheet_no and (approve_flag is null or approve_flag <> '1')",
                new SqlParameter("@confirm_man", operId), new SqlParameter("@work_date", DateTime.Now), new SqlParameter("@sheet_no", sheet.SheetNo ?? string.Empty));
            if (rows > 0)
            {
                DBHelper.ExecuteSqlTran(SheetStockService.Statements(sheet.TransNO, sheet.SheetNo));
            }
            AlterMessage = rows > 0 ? "审核成功!" : (Master(sheet.TransNO, sheet.SheetNo) == null ? "单据不存在!" : "单据已审核!");
            return rows > 0;
        }

        /// <summary>
        /// 快速收货: approves the receipt a head office delivery created (its master and lines are written by
        /// the caller).
        /// </summary>
        public bool ApproveDIQuick(SheetBase sheet, string operId)
        {
            return Approve(sheet, operId);
        }

        /// <summary>
        /// 终止: an approved sheet that is still open (order_status neither 2 done nor 3 stopped) is stopped.
        /// </summary>
        public bool StopSheet(string transNo, string sheetNo, string operId)
        {
            int rows = DBHelper.ExecuteSql("update " + MasterTable(transNo) + " set order_status = '3' where " + KeyColumn(transNo)
                + " = @sheet_no and approve_flag = '1' and (order_status is null or order_status not in ('2', '3'))", new SqlParameter("@sheet_no", sheetNo ?? string.Empty));
            AlterMessage = rows > 0 ? "终止成功!" : "单据未审核、已完成或已终止，不能终止!";
            return rows > 0;
        }

        /// <summary>The sheet query page's stop: as StopSheet, for a sheet of the logged-in store's list.</summary>
        public bool StopSheet1(string transNo, string sheetNo, string branchNo, string operId)
        {
            return StopSheet(transNo, sheetNo, operId);
        }

        /// <summary>
        /// 审批: writes the agreement flag (audit_status) of a sheet not stopped.
        /// </summary>
        public bool AgreeSheet(string agreeFlag, string sheetNo, string operId)
        {
            string transNo = (sheetNo ?? string.Empty).Length >= 2 ? sheetNo.Substring(0, 2) : string.Empty;
            int rows = DBHelper.ExecuteSql("update " + MasterTable(transNo) + " set audit_status = @audit_status where sheet_no = @sheet_no and (order_status is null or order_status <> '3')",
                new SqlParameter("@audit_status", agreeFlag), new SqlParameter("@sheet_no", sheetNo));
            AlterMessage = rows > 0 ? "操作成功!" : "单据不存在或已终止!";
            return rows > 0;
        }

        /// <summary>
        /// Deletes a sheet not yet approved with its lines.
        /// </summary>
        public bool DeleteSheetPage(string transNo, string sheetNo, string other)
        {
            if (IsApprove(transNo, sheetNo))
            {
                AlterMessage = "单据已审核，不能删除!";
                return false;
            }
            var statements = new[] { SheetNoService.GetDetailTableName(transNo), MasterTable(transNo) }
                .Select(t => new System.Collections.Generic.KeyValuePair<string, SqlParameter[]>("delete from " + t + " where " + KeyColumn(transNo) + " = @sheet_no",
                    new[] { new SqlParameter("@sheet_no", sheetNo ?? string.Empty) })).ToList();
            bool deleted = DBHelper.ExecuteSqlTran(statements) > 0;
            AlterMessage = deleted ? "删除成功!" : "单据不存在!";
            return deleted;
        }

        /// <summary>
        /// Whether a sheet of the type was entered with an operation date after the given time (the
        /// computer's clock is behind).
        /// </summary>
        public bool CheckSheetOperDate(string transNo, DateTime now)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from " + MasterTable(transNo) + " where trans_no = @trans_no and oper_date > @now",
                new SqlParameter("@trans_no", transNo), new SqlParameter("@now", now))) > 0;
        }

        /// <summary>
        /// Adds to the print count of a sheet (its type is the first two letters of the number) and
        /// returns the new count.
        /// </summary>
        public int PrintNumInc(string sheetNo, int count)
        {
            string transNo = (sheetNo ?? string.Empty).Length >= 2 ? sheetNo.Substring(0, 2) : string.Empty;
            string table = MasterTable(transNo);
            DBHelper.ExecuteSql("update " + table + " set print_num = isnull(print_num, 0) + @count where " + KeyColumn(transNo) + " = @sheet_no",
                new SqlParameter("@count", count), new SqlParameter("@sheet_no", sheetNo));
            return SIString.TryInt(DBHelper.GetSingle("select print_num from " + table + " where " + KeyColumn(transNo) + " = @sheet_no", new SqlParameter("@sheet_no", sheetNo)));
        }

        #endregion

        #region 商品

        /// <summary>
        /// The item number of a barcode; text that is no barcode comes back as it is.
        /// </summary>
        public string GetItemNoByBar(string code)
        {
            object itemNo = DBHelper.GetSingle("select item_no from t_bd_item_barcode where item_barcode = @code", new SqlParameter("@code", code ?? string.Empty));
            return itemNo == null ? code : itemNo.ToString().Trim();
        }

        /// <summary>
        /// The item a typed code names: an item number as it is, else the item of a barcode. When the barcode
        /// belongs to several items the code comes back with multipleItems set, for the page to let the
        /// operator choose; empty when nothing matches.
        /// </summary>
        public string GetItemNoByBarEx(string code, ref bool multipleItems)
        {
            multipleItems = false;
            if (ItemExist(code, string.Empty) > 0)
            {
                return code;
            }
            DataTable items = DBHelper.GetData("select distinct item_no from t_bd_item_barcode where item_barcode = @code", new SqlParameter("@code", code ?? string.Empty));
            if (items.Rows.Count == 0)
            {
                return string.Empty;
            }
            if (items.Rows.Count > 1)
            {
                multipleItems = true;
                return code;
            }
            return items.Rows[0][0].ToString().Trim();
        }

        /// <summary>
        /// The items of a barcode; isBarcode tells whether the text is a barcode at all.
        /// </summary>
        public DataTable SelectbarcodeInfo(string barcode, string itemNo, out bool isBarcode)
        {
            DataTable dt = DBHelper.GetData("select b.item_no, b.item_barcode, i.item_name from t_bd_item_barcode b left join t_bd_item_info i on i.item_no = b.item_no "
                + "where b.item_barcode = @barcode", new SqlParameter("@barcode", barcode ?? string.Empty));
            isBarcode = dt.Rows.Count > 0;
            return dt;
        }

        /// <summary>Whether the item's stock is kept (item_stock 1).</summary>
        public bool IsStockItem(string itemNo)
        {
            return SIString.TryStr(DBHelper.GetSingle("select item_stock from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo ?? string.Empty))).Trim() == "1";
        }

        /// <summary>Whether the item is a bundle (捆绑, combine_sta 1), whose parts keep the stock.</summary>
        public bool IsKBItem(string itemNo)
        {
            return SIString.TryStr(DBHelper.GetSingle("select combine_sta from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo ?? string.Empty))).Trim() == "1";
        }

        /// <summary>
        /// How many items have this number.
        /// </summary>
        public int ItemExist(string itemNo, string other)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo ?? string.Empty)));
        }

        /// <summary>
        /// How many items a scanned code names, as item number or barcode.
        /// </summary>
        public int ItemExistScan(string code, string transNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_bd_item_info i where i.item_no = @code or exists "
                + "(select 1 from t_bd_item_barcode b where b.item_no = i.item_no and b.item_barcode = @code)", new SqlParameter("@code", code ?? string.Empty)));
        }

        /// <summary>
        /// Whether the operator's data rights cover the item: its class (data right type 0) or brand (1) must
        /// be in the quoted list of the operator ("ALL" or empty: every item).
        /// </summary>
        public bool GetItemDataGrant(string itemNo, string itemClsDataGrant, string itemBrandDataGrant, string dataGrantType)
        {
            DataTable dt = DBHelper.GetData("select item_clsno, item_brand from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo ?? string.Empty));
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            bool byBrand = (dataGrantType ?? string.Empty).Trim() == "1";
            string grant = byBrand ? itemBrandDataGrant : itemClsDataGrant;
            if (string.IsNullOrWhiteSpace(grant) || grant.Trim().ToUpper() == "ALL")
            {
                return true;
            }
            string value = Convert.ToString(dt.Rows[0][byBrand ? "item_brand" : "item_clsno"]).Trim();
            return grant.Split(',').Select(g => g.Trim().Trim('\'')).Any(g => g.Length > 0 && (byBrand ? value == g : value.StartsWith(g)));
        }

        /// <summary>
        /// As GetItemDataGrant, for an item that is on sale at the store (BDItemInfoBll.IsSaleflag).
        /// </summary>
        public bool GetItemDataGrantBranch(string itemNo, string itemClsDataGrant, string itemBrandDataGrant, string dataGrantType, string branchNo, string other)
        {
            if (!GetItemDataGrant(itemNo, itemClsDataGrant, itemBrandDataGrant, dataGrantType))
            {
                AlterMessage = "商品[" + itemNo + "]不存在或没有该商品的权限!";
                return false;
            }
            if (!new BDItemInfoBll().IsSaleflag(itemNo, branchNo))
            {
                AlterMessage = "商品[" + itemNo + "]在门店[" + branchNo + "]已停用!";
                return false;
            }
            return true;
        }

        /// <summary>
        /// How the store's counter prints (PosPrintSetBll's settings).
        /// </summary>
        public DataTable GetPosPrintInfo(string branchNo)
        {
            return new PosPrintSetBll().GetPrintSetInfo(branchNo);
        }

        /// <summary>
        /// 单据查询: the sheets of the type that match the page's filters, newest first; the logged-in store
        /// sees its own sheets (the head office 0000 all of them). The page is filled and its rows returned.
        /// </summary>
        public DataTable GetMessage(SheetWhere where, PagingBase page)
        {
            string table = MasterTable(where.TransNo);
            string key = KeyColumn(where.TransNo);
            var param = new System.Collections.Generic.List<SqlParameter> { new SqlParameter("@trans_no", where.TransNo) };
            string sql = "select m.*, o.oper_name from " + table + " m left join t_sys_operator o on o.oper_id = m.oper_id where m.trans_no = @trans_no";
            if (!string.IsNullOrEmpty(where.SheetNo))
            {
                sql += " and m." + key + " like @sheet_no";
                param.Add(new SqlParameter("@sheet_no", "%" + where.SheetNo + "%"));
            }
            if (!string.IsNullOrEmpty(where.Memo))
            {
                sql += " and m.memo like @memo";
                param.Add(new SqlParameter("@memo", "%" + where.Memo + "%"));
            }
            if (!string.IsNullOrEmpty(where.Begindate))
            {
                sql += " and m.oper_date >= @begin_date";
                param.Add(new SqlParameter("@begin_date", DateTime.Parse(where.Begindate).Date));
            }
            if (!string.IsNullOrEmpty(where.Enddate))
            {
                sql += " and m.oper_date < @end_date";
                param.Add(new SqlParameter("@end_date", DateTime.Parse(where.Enddate).Date.AddDays(1)));
            }
            if (!string.IsNullOrEmpty(where.OperID))
            {
                sql += " and m.oper_id = @oper_id";
                param.Add(new SqlParameter("@oper_id", where.OperID));
            }
            if (!string.IsNullOrEmpty(where.ApproveFlag))
            {
                sql += where.ApproveFlag == "1" ? " and m.approve_flag = '1'" : " and (m.approve_flag is null or m.approve_flag <> '1')";
            }
            if (!string.IsNullOrEmpty(where.SupcustNo))
            {
                sql += " and m." + (table == "t_fm_recpay_fl_master" ? "customer_no" : "supcust_no") + " = @supcust_no";
                param.Add(new SqlParameter("@supcust_no", where.SupcustNo));
            }
            if (where.OrderStatus.HasValue)
            {
                sql += " and m.order_status = @order_status";
                param.Add(new SqlParameter("@order_status", where.OrderStatus.Value.ToString()));
            }
            if (!string.IsNullOrEmpty(where.BranchFlag) && where.BranchFlag != "0000")
            {
                sql += " and m.branch_no like @branch_no";
                param.Add(new SqlParameter("@branch_no", where.BranchFlag + "%"));
            }
            page.PageIndex = where.CurrentPageIndex;
            PagingHelper.Fill(page, sql, "oper_date desc", param.ToArray());
            return page.ResultDt;
        }

        #endregion

        #region 单据明细 (编辑中的明细: the detail table's rows under the temporary number)

        private static string DetailTable(string transNo)
        {
            string table = SheetNoService.GetDetailTableName(transNo ?? string.Empty);
            if (string.IsNullOrEmpty(table))
            {
                throw new ArgumentException("unknown sheet type " + transNo, "transNo");
            }
            return table;
        }

        /// <summary>The columns of a table, without the identity flow_id.</summary>
        private static System.Collections.Generic.List<string> Columns(string table)
        {
            return DBHelper.GetData("select * from " + table + " where 1 = 0").Columns.Cast<DataColumn>()
                .Select(c => c.ColumnName).Where(c => !c.Equals("flow_id", StringComparison.OrdinalIgnoreCase)).ToList();
        }

        private static System.Collections.Generic.KeyValuePair<string, SqlParameter[]> Statement(string sql, params SqlParameter[] param)
        {
            return new System.Collections.Generic.KeyValuePair<string, SqlParameter[]>(sql, param);
        }

        /// <summary>
        /// The statements that copy the lines of one number to another (replacing what the target had).
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, SqlParameter[]>> CopyLines(string transNo, string fromNo, string toNo)
        {
            string table = DetailTable(transNo);
            var others = Columns(table).Where(c => !c.Equals("sheet_no", StringComparison.OrdinalIgnoreCase)).ToList();
            return new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, SqlParameter[]>>
            {
                Statement("delete from " + table + " where sheet_no = @to_no", new SqlParameter("@to_no", toNo)),
                Statement("insert into " + table + " (sheet_no, " + string.Join(", ", others) + ") select @to_no, " + string.Join(", ", others) + " from " + table
                    + " where sheet_no = @from_no", new SqlParameter("@to_no", toNo), new SqlParameter("@from_no", fromNo))
            };
        }

        /// <summary>
        /// Opens a saved sheet for editing: its lines are copied under the temporary number.
        /// </summary>
        public void InsertTemp(string transNo, string tempSheetNo, string sheetNo)
        {
            DBHelper.ExecuteSqlTran(CopyLines(transNo, sheetNo, tempSheetNo));
        }

        /// <summary>
        /// 临时单据: the operator's sheets of the type left unsaved, i.e. the temporary numbers (CommonBLL.GetTempSheetNo:
        /// type, operator, 15 digits of time) that still have lines, newest first, with their count of lines.
        /// </summary>
        public DataTable GetTempSheetList(string transNo, string operId)
        {
            string prefix = (transNo ?? string.Empty) + (operId ?? string.Empty);
            return DBHelper.GetData("select sheet_no, count(1) as item_count from " + DetailTable(transNo) + " where sheet_no like @prefix and len(sheet_no) = @len"
                + " group by sheet_no order by sheet_no desc", new SqlParameter("@prefix", prefix + "%"), new SqlParameter("@len", prefix.Length + 15));
        }

        /// <summary>Drops the lines being edited.</summary>
        public void DeleteTempSheet(string transNo, string tempSheetNo)
        {
            DBHelper.ExecuteSql("delete from " + DetailTable(transNo) + " where sheet_no = @sheet_no", new SqlParameter("@sheet_no", tempSheetNo ?? string.Empty));
        }

        /// <summary>
        /// The lines of a sheet (a saved number or the temporary one; a stock-take passes "temporary|check
        /// number" and its lines are those of the first part), with the item's name, unit and size where the
        /// lines are items.
        /// </summary>
        public void GetItemList(string transNo, string sheetNo, PagingBase page)
        {
            string no = (sheetNo ?? string.Empty).Split('|')[0];
            string table = DetailTable(transNo);
            var columns = Columns(table);
            // rownum: the line's number, which the sheet pages show and export (as row_number)
            if (!columns.Contains("item_no"))
            {
                string lineOrder = columns.Contains("row_id") ? "row_id" : "sheet_no";
                PagingHelper.Fill(page, "select row_number() over (order by d." + lineOrder + ") as rownum, d.* from " + table + " d where d.sheet_no = @sheet_no", lineOrder,
                    new SqlParameter("@sheet_no", no));
                return;
            }
            string itemOrder = columns.Contains("row_id") ? "row_id, item_no" : "item_no";
            PagingHelper.Fill(page, "select row_number() over (order by d." + itemOrder.Replace(", ", ", d.") + ") as rownum, d.*, i.item_name, i.item_subno, i.unit_no, i.item_size, "
                + "i.item_clsno, i.item_brand from " + table + " d left join t_bd_item_info i on i.item_no = d.item_no where d.sheet_no = @sheet_no", itemOrder,
                new SqlParameter("@sheet_no", no));
        }

        /// <summary>The lines of an order being edited (its temporary number, else its number).</summary>
        public void GetItemListSO(string transNo, SheetBase sheet, PagingBase page)
        {
            GetItemList(transNo, string.IsNullOrEmpty(sheet.TempSheetNo) ? sheet.SheetNo : sheet.TempSheetNo, page);
        }

        /// <summary>The lines of a stock-take sheet (the operator's data rights are applied by the grid).</summary>
        public void GetItemListCR(string transNo, string sheetNo, PagingBase page, DataGrantEntity dataGrant)
        {
            GetItemList(transNo, sheetNo, page);
        }

        public void GetItemListDY(string sheetNo, SheetBase sheet, PagingBase page)
        {
            GetItemList(sheet.TransNO, string.IsNullOrEmpty(sheet.TempSheetNo) ? sheetNo : sheet.TempSheetNo, page);
        }

        public void GetItemListDO(string sheetNo, SheetBase sheet, PagingBase page)
        {
            GetItemList(sheet.TransNO, string.IsNullOrEmpty(sheet.TempSheetNo) ? sheetNo : sheet.TempSheetNo, page);
        }

        /// <summary>The lines of a split sheet (the warehouse is the sheet's own).</summary>
        public void GetItemListCS(string transNo, string sheetNo, string warehouse, PagingBase page)
        {
            GetItemList(transNo, sheetNo, page);
        }

        /// <summary>All the lines of a sheet, for export.</summary>
        public void ExportData(string transNo, string sheetNo, PagingBase page)
        {
            page.GeAllData = true;
            GetItemList(transNo, sheetNo, page);
        }

        public int SheetItemExist(string transNo, string tempSheetNo, string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from " + DetailTable(transNo) + " where sheet_no = @sheet_no and item_no = @item_no",
                new SqlParameter("@sheet_no", tempSheetNo ?? string.Empty), new SqlParameter("@item_no", itemNo ?? string.Empty)));
        }

        /// <summary>
        /// Adds the chosen items (numbers joined with ',') to the lines being edited, those not there yet,
        /// with quantity 0 and the item's purchase and sale prices (of the store when one is given).
        /// </summary>
        public void SelectItems(SheetBase sheet, string itemNos, string branchNo)
        {
            AlterMessage = string.Empty;
            string table = DetailTable(sheet.TransNO);
            var columns = Columns(table);
            string priceBranch = branchNo ?? string.Empty;
            foreach (string itemNo in (itemNos ?? string.Empty).Split(',').Select(i => i.Trim()).Where(i => i.Length > 0).Distinct())
            {
                if (ItemExist(itemNo, string.Empty) == 0)
                {
                    AlterMessage += "商品[" + itemNo + "]不存在!";
                    continue;
                }
                if (SheetItemExist(sheet.TransNO, sheet.TempSheetNo, itemNo) > 0)
                {
                    continue;
                }
                decimal price = PubClass.GetValidPrice(itemNo, string.Empty, priceBranch);
                var values = new System.Collections.Generic.Dictionary<string, object>
                {
                    { "sheet_no", sheet.TempSheetNo }, { "item_no", itemNo }, { "real_qty", 0m }, { "sub_amt", 0m }, { "valid_price", price }, { "orgi_price", price },
                    { "sale_price", PubClass.GetSalePrice(itemNo, priceBranch) },
                    { "row_id", SIString.TryDec(DBHelper.GetSingle("select max(row_id) from " + table + " where sheet_no = @sheet_no", new SqlParameter("@sheet_no", sheet.TempSheetNo))) + 1 }
                };
                Insert(table, values.Where(v => columns.Contains(v.Key)).ToDictionary(v => v.Key, v => v.Value));
            }
        }

        private static void Insert(string table, System.Collections.Generic.Dictionary<string, object> values)
        {
            var names = values.Keys.ToList();
            DBHelper.ExecuteSql("insert into " + table + " (" + string.Join(", ", names) + ") values (" + string.Join(", ", names.Select((n, i) => "@v" + i)) + ")",
                names.Select((n, i) => new SqlParameter("@v" + i, values[n] ?? DBNull.Value)).ToArray());
        }

        /// <summary>A scanned item: its line's quantity grows by qty (the amount at the line's price).</summary>
        public void ScanItemNo(string transNo, string tempSheetNo, string itemNo, decimal qty)
        {
            DBHelper.ExecuteSql("update " + DetailTable(transNo) + " set real_qty = isnull(real_qty, 0) + @qty, sub_amt = (isnull(real_qty, 0) + @qty) * isnull(valid_price, 0) "
                + "where sheet_no = @sheet_no and item_no = @item_no", new SqlParameter("@qty", qty), new SqlParameter("@sheet_no", tempSheetNo), new SqlParameter("@item_no", itemNo));
        }

        /// <summary>
        /// A scanned fresh (weighed) item whose barcode holds the amount: quantity and amount both grow and
        /// the price follows from them.
        /// </summary>
        public void ScanFreshItemNo(string transNo, string tempSheetNo, string itemNo, decimal amount, bool byWeight, decimal qty)
        {
            DBHelper.ExecuteSql("update " + DetailTable(transNo) + " set real_qty = isnull(real_qty, 0) + @qty, sub_amt = isnull(sub_amt, 0) + @amount, "
                + "valid_price = case when isnull(real_qty, 0) + @qty = 0 then valid_price else (isnull(sub_amt, 0) + @amount) / (isnull(real_qty, 0) + @qty) end "
                + "where sheet_no = @sheet_no and item_no = @item_no", new SqlParameter("@qty", qty), new SqlParameter("@amount", amount),
                new SqlParameter("@sheet_no", tempSheetNo), new SqlParameter("@item_no", itemNo));
        }

        /// <summary>
        /// Writes the grid's page into the lines being edited: each row's columns that the detail table has,
        /// by item (by row number where the lines are no items, else by flow_id, a row without one being added); deleted rows are removed.
        /// </summary>
        public bool PageUpdate(SheetBase sheet, DataTable pageData)
        {
            AlterMessage = string.Empty;
            if (pageData == null)
            {
                return true;
            }
            string table = DetailTable(sheet.TransNO);
            var all = Columns(table);
            // lines that are no items and have no row number (返利单's t_fm_recpay_fl_detail) are known by their flow_id
            string key = all.Contains("item_no") ? "item_no" : all.Contains("row_id") ? "row_id" : "flow_id";
            if (!pageData.Columns.Contains(key))
            {
                return true;
            }
            var columns = all.Where(c => pageData.Columns.Contains(c) && c != "sheet_no" && c != key).ToList();
            var statements = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, SqlParameter[]>>();
            foreach (DataRow row in pageData.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    statements.Add(Statement("delete from " + table + " where sheet_no = @sheet_no and " + key + " = @key",
                        new SqlParameter("@sheet_no", sheet.TempSheetNo), new SqlParameter("@key", row[key, DataRowVersion.Original])));
                    continue;
                }
                if (row[key] == DBNull.Value || Convert.ToString(row[key]).Trim().Length == 0 || columns.Count == 0)
                {
                    // a line typed into a blank row of lines known by their flow_id is added
                    if (key == "flow_id" && columns.Any(c => row[c] != DBNull.Value))
                    {
                        statements.Add(Statement("insert into " + table + " (sheet_no, " + string.Join(", ", columns) + ") values (@sheet_no, " + string.Join(", ", columns.Select((c, i) => "@v" + i)) + ")",
                            columns.Select((c, i) => new SqlParameter("@v" + i, row[c])).Concat(new[] { new SqlParameter("@sheet_no", sheet.TempSheetNo) }).ToArray()));
                    }
                    continue;
                }
                var param = columns.Select((c, i) => new SqlParameter("@v" + i, row[c] is string && (string)row[c] == string.Empty && pageData.Columns[c].DataType != typeof(string) ? DBNull.Value : row[c])).ToList();
                param.Add(new SqlParameter("@sheet_no", sheet.TempSheetNo));
                param.Add(new SqlParameter("@key", row[key] is string ? ((string)row[key]).Trim() : row[key]));
                statements.Add(Statement("update " + table + " set " + string.Join(", ", columns.Select((c, i) => c + " = @v" + i)) + " where sheet_no = @sheet_no and " + key + " = @key",
                    param.ToArray()));
            }
            DBHelper.ExecuteSqlTran(statements);
            return true;
        }

        /// <summary>
        /// Before a save: the sheet must not be approved already and must have lines.
        /// </summary>
        public bool CheckBeforeUpdate(SheetBase sheet, SheetState state)
        {
            if (!string.IsNullOrEmpty(sheet.SheetNo) && IsApprove(sheet.TransNO, sheet.SheetNo))
            {
                AlterMessage = "单据已审核，不能保存!";
                return false;
            }
            if (SheetDetailCount(sheet) == 0)
            {
                AlterMessage = "单据没有商品明细，不能保存!";
                return false;
            }
            AlterMessage = string.Empty;
            return true;
        }

        private static int SheetDetailCount(SheetBase sheet)
        {
            string table = DetailTable(sheet.TransNO);
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from " + table + " where sheet_no = @sheet_no" + (Columns(table).Contains("item_no") ? " and item_no is not null" : string.Empty),
                new SqlParameter("@sheet_no", sheet.TempSheetNo ?? string.Empty)));
        }

        /// <summary>
        /// Saves the sheet: its master row from the model (every property that is a column of the master table,
        /// added or replaced) and its lines from those being edited, all or nothing. An approved sheet is refused.
        /// </summary>
        public bool Update(SheetBase sheet, SheetState state)
        {
            if (IsApprove(sheet.TransNO, sheet.SheetNo))
            {
                AlterMessage = "单据已审核，不能保存!";
                return false;
            }
            string table = MasterTable(sheet.TransNO);
            string key = KeyColumn(sheet.TransNO);
            var columns = Columns(table);
            var values = sheet.GetType().GetProperties()
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && columns.Any(c => c.Equals(p.Name, StringComparison.OrdinalIgnoreCase)))
                .Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string))
                .GroupBy(p => p.Name.ToLowerInvariant()).Select(g => g.First())
                .ToDictionary(p => p.Name, p => p.GetValue(sheet));
            values[key] = sheet.SheetNo;
            if (columns.Contains("trans_no"))
            {
                values["trans_no"] = sheet.TransNO;
            }
            var names = values.Keys.ToList();
            Func<SqlParameter[]> param = () => names.Select((n, i) => new SqlParameter("@v" + i, values[n] ?? DBNull.Value)).ToArray();
            var statements = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, SqlParameter[]>>
            {
                Statement("delete from " + table + " where " + key + " = @sheet_no", new SqlParameter("@sheet_no", sheet.SheetNo)),
                Statement("insert into " + table + " (" + string.Join(", ", names) + ") values (" + string.Join(", ", names.Select((n, i) => "@v" + i)) + ")", param())
            };
            statements.AddRange(CopyLines(sheet.TransNO, sheet.TempSheetNo, sheet.SheetNo));
            DBHelper.ExecuteSqlTran(statements);
            AlterMessage = "保存成功!";
            return true;
        }

        /// <summary>Deletes a sheet not yet approved, with its lines and those being edited.</summary>
        public bool DeleteSheet(SheetBase sheet)
        {
            if (!DeleteSheetPage(sheet.TransNO, sheet.SheetNo, string.Empty))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(sheet.TempSheetNo))
            {
                DeleteTempSheet(sheet.TransNO, sheet.TempSheetNo);
            }
            return true;
        }

        /// <summary>How many items have a number, name or barcode containing the text.</summary>
        public int QueryLikeItem(string text)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_bd_item_info i where i.item_no like @text or i.item_name like @text or exists "
                + "(select 1 from t_bd_item_barcode b where b.item_no = i.item_no and b.item_barcode like @text)", new SqlParameter("@text", "%" + (text ?? string.Empty) + "%")));
        }

        #endregion

        #region 打印模板 (t_sys_printDesign: one design per page frm_id and number table_id; oper_id holds its name)

        public DataTable getPrintDesignModels(string frmId)
        {
            return DBHelper.GetData("select frm_id, table_id, oper_id, oper_date, default_flag, display_head, display_pagesum from t_sys_printDesign where frm_id = @frm_id order by table_id",
                new SqlParameter("@frm_id", frmId ?? string.Empty));
        }

        /// <summary>1 when the page prints through a saved design (新模式), else 0.</summary>
        public int getPrintDesignModel(string frmId)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_printDesign where frm_id = @frm_id", new SqlParameter("@frm_id", frmId ?? string.Empty))) > 0 ? 1 : 0;
        }

        public DataTable GetPrintDesginInfo(string frmId, string tableId)
        {
            return DBHelper.GetData("select * from t_sys_printDesign where frm_id = @frm_id and table_id = @table_id",
                new SqlParameter("@frm_id", frmId ?? string.Empty), new SqlParameter("@table_id", SIString.TryInt(tableId)));
        }

        /// <summary>The design text, empty when the page has none under that number.</summary>
        public string GetPrintDesign(string frmId, string tableId)
        {
            return SIString.TryStr(DBHelper.GetSingle("select col_name from t_sys_printDesign where frm_id = @frm_id and table_id = @table_id",
                new SqlParameter("@frm_id", frmId ?? string.Empty), new SqlParameter("@table_id", SIString.TryInt(tableId))));
        }

        /// <summary>Saves a design under its number (replacing it, keeping whether it is the default); 1 when saved.</summary>
        public int InsertPrintDesign(string frmId, int? tableId, string name, string design, string displayHead, string displayPageSum)
        {
            int number = tableId ?? 0;
            int defaultFlag = SIString.TryInt(DBHelper.GetSingle("select default_flag from t_sys_printDesign where frm_id = @frm_id and table_id = @table_id",
                new SqlParameter("@frm_id", frmId), new SqlParameter("@table_id", number)));
            return DBHelper.ExecuteSqlTran(new[]
            {
                Statement("delete from t_sys_printDesign where frm_id = @frm_id and table_id = @table_id", new SqlParameter("@frm_id", frmId), new SqlParameter("@table_id", number)),
                Statement("insert into t_sys_printDesign (frm_id, table_id, oper_id, oper_date, col_name, default_flag, display_head, display_pagesum) "
                    + "values (@frm_id, @table_id, @name, @oper_date, @design, @default_flag, @display_head, @display_pagesum)",
                    new SqlParameter("@frm_id", frmId), new SqlParameter("@table_id", number), new SqlParameter("@name", name ?? string.Empty),
                    new SqlParameter("@oper_date", DateTime.Now), new SqlParameter("@design", design ?? string.Empty), new SqlParameter("@default_flag", defaultFlag),
                    new SqlParameter("@display_head", displayHead ?? "0"), new SqlParameter("@display_pagesum", displayPageSum ?? "0"))
            }) > 0 ? 1 : 0;
        }

        /// <summary>Makes the design the page's default; 1 when it exists, else 0.</summary>
        public int SetDefaultPrint(string frmId, int tableId)
        {
            if (GetPrintDesginInfo(frmId, tableId.ToString()).Rows.Count == 0)
            {
                return 0;
            }
            DBHelper.ExecuteSqlTran(new[]
            {
                Statement("update t_sys_printDesign set default_flag = 0 where frm_id = @frm_id", new SqlParameter("@frm_id", frmId)),
                Statement("update t_sys_printDesign set default_flag = 1 where frm_id = @frm_id and table_id = @table_id", new SqlParameter("@frm_id", frmId), new SqlParameter("@table_id", tableId))
            });
            return 1;
        }

        public int DeletePrintModel(string frmId, int tableId)
        {
            return DBHelper.ExecuteSql("delete from t_sys_printDesign where frm_id = @frm_id and table_id = @table_id",
                new SqlParameter("@frm_id", frmId ?? string.Empty), new SqlParameter("@table_id", tableId));
        }

        #endregion
    }
}
