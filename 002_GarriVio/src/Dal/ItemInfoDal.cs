/*
 * Reads and writes item, supplier, branch and stock-count sheet data for handheld devices, sending
 * all SQL through Gfunc.db. Item lists for a branch come from GetItemListByBranchNo. It picks one
 * of two SQL builders by GlobalVar.AppVersion and GlobalVar.SXpdType, then maps the result rows
 * through ItemsTableToList into ItemInfo objects. Scanned data flows back through CreatePdjIn,
 * which stores device lines in t_im_pdjin, and through CreateSheet or the stored procedure in
 * CreatePdjSheet, which turn them into sheet rows. Every method relies on GlobalVar settings being
 * loaded first, and several branches differ for the one AppVersion whose items are keyed by
 * barcode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GarriVio.Com;
using GarriVio.Mod;

namespace GarriVio.Dal
{

    /// <summary>
    /// Holds no fields of its own: every member except CreatePdjSheet is static, and shared
    /// settings are read from GlobalVar on each call.
    /// </summary>
    public class ItemInfoDal
    {
        //按门店取商品库存信息
        public static List<ItemInfo> GetItemListByBranchNo(string branchNo)
        {
            // The SX3500, SX3700 and SX3700+ device types on the two version strings tested here
            // use GetItemSql1, which can narrow the list by a stock-check sheet. Every other
            // combination uses GetItemSql, and an AppVersion not listed there yields an empty SQL
            // string.
            string sql = "";
            if (GlobalVar.AppVersion.Trim() == "思迅eShop商业管理系统4" && (GlobalVar.SXpdType.Trim() == "SX3500" || GlobalVar.SXpdType.Trim() == "SX3700" || GlobalVar.SXpdType.Trim() == "SX3700+"))
            {
                // branchNo may carry a sheet number after a '$', as in "B1$S9". GetItemSql1 needs
                // the full value to read that sheet, so it must be called before the suffix is
                // cut.
                sql = GetItemSql1(branchNo);
                // Only the part before '$' is bound to @branch_no, so "B1$S9" queries branch "B1".
                // A '$' at index 0 fails the > 0 test and leaves the value unchanged.
                if (branchNo.IndexOf("$") > 0) branchNo = branchNo.Substring(0, branchNo.IndexOf("$"));
            }
            else if (GlobalVar.AppVersion.Trim() == "思迅eShop服装管理系统4" && (GlobalVar.SXpdType.Trim() == "SX3500" || GlobalVar.SXpdType.Trim() == "SX3700" || GlobalVar.SXpdType.Trim() == "SX3700+"))
            {
                // Same build-then-split order as the branch above, for the second version string.
                sql = GetItemSql1(branchNo);
                if (branchNo.IndexOf("$") > 0) branchNo = branchNo.Substring(0, branchNo.IndexOf("$"));
            }
            else
            {
                // GetItemSql takes no branch argument; the branch enters its query only through
                // the @branch_no parameter bound below.
                sql = GetItemSql();
            }
            // Both builders reference @branch_no, so this one parameter serves either query,
            // including the multi-statement temp-table batch that GetItemSql1 can produce.
            DataTable dt = Gfunc.db.GetData(sql, new SqlParameter("@branch_no", branchNo)); 
            
            // A null or empty table becomes an empty list, never null.
            return ItemsTableToList(dt);
        }

        /// <summary>
        /// Each variant keeps only items with sale_flag '0', combine_sta other than '1' and
        /// item_stock '1'. It left-joins the branch's t_im_branch_stock row, so items with no stock
        /// row still appear with a null stock_qty, which ItemsTableToList parses. Versions not
        /// listed fall to default and get an empty string.
        /// </summary>
        private static string GetItemSql()
        {
            string sql = string.Empty;

            switch (GlobalVar.AppVersion)
            {
                case "思迅iShop管理系统3":
                    // UNION ALL returns one row per item with its own item_subno, plus one row per
                    // barcode in t_bd_item_barcode with item_subno set to that barcode. An item
                    // with two extra barcodes therefore yields three rows sharing one item_no.
                    // Prices are read directly from t_bd_item_info.
                    sql = @"SELECT item_no = ltrim(rtrim(t_bd_item_info.item_no)),   
                                 item_subno = ltrim(rtrim(t_bd_item_info.item_subno)),   
                                 t_bd_item_info.item_name,   
                                 t_bd_item_info.unit_no,   
                                 t_bd_item_info.item_size,  
                                 t_bd_item_info.main_supcust, 
                                 t_bd_item_info.price,   
                                 t_bd_item_info.sale_price, 
			                     t_bd_item_info.base_price,
			                     stock_qty = d.stock_qty 
                            FROM t_bd_item_info   left join 
		                        ( select b.item_no, b.stock_qty from  t_im_branch_stock  b where  b.branch_no =  @branch_no )  d
     		                        on  t_bd_item_info.item_no   = d.item_no  
	                        WHERE t_bd_item_info.sale_flag = '0' and t_bd_item_info.combine_sta <> '1' and t_bd_item_info.item_stock='1'
                            UNION ALL
                             SELECT item_no = ltrim(rtrim(t_bd_item_info.item_no)),
			                        item_subno = ltrim(rtrim(t_bd_item_barcode.item_barcode)),    
                                    t_bd_item_info.item_name,   
                                    t_bd_item_info.unit_no,   
                                    t_bd_item_info.item_size,   
                                    t_bd_item_info.main_supcust,
                                    t_bd_item_info.price,   
                                    t_bd_item_info.sale_price, 
	                                t_bd_item_info.base_price,
	                                stock_qty = d.stock_qty 
                             FROM t_bd_item_barcode, t_bd_item_info  left join 
		                            ( select b.item_no, b.stock_qty from  t_im_branch_stock  b where  b.branch_no =  @branch_no )  d
     		                            on  t_bd_item_info.item_no   = d.item_no 
                             WHERE t_bd_item_info.sale_flag = '0' and  t_bd_item_info.item_no = t_bd_item_barcode.item_no 
                            and t_bd_item_info.combine_sta <> '1' and t_bd_item_info.item_stock='1' ";
                    break;
                case "思迅eShop商业管理系统4":
                case "思迅eShop美丽管家管理系统5":
                case "思迅eShop5商业管理系统":
                case "思迅eShop服装5":
                case "思迅eShop考拉母婴管理系统6":
                case "思迅eShop小象称重管理系统5":
                case "思迅eShop美丽管家管理系统5.5":
                    // Same shape as the query above, but each price is resolved per branch by
                    // dbo.fn_get_branch_price. In the first half only, a name over 40 bytes
                    // (DATALENGTH) is replaced by item_subname and item_size is cut to 30
                    // characters. The barcode half returns both unchanged.
                    sql = @"SELECT item_no = ltrim(rtrim(t_bd_item_info.item_no)),   
                                 item_subno = ltrim(rtrim(t_bd_item_info.item_subno)),   
                                 (case when DATALENGTH(item_name) >40 then item_subname else item_name end) as item_name,   
                                 t_bd_item_info.unit_no,   
                                 (case when DATALENGTH(item_size) >30 then left(item_size,30)  else item_size end) item_size,   
                                 t_bd_item_info.main_supcust, 
                                 dbo.fn_get_branch_price(t_bd_item_info.item_no,'price',@branch_no) as price,   
                                 dbo.fn_get_branch_price(t_bd_item_info.item_no,'sale_price',@branch_no) as sale_price, 
			                     dbo.fn_get_branch_price(t_bd_item_info.item_no,'base_price',@branch_no) as base_price,
			                     stock_qty = d.stock_qty 
                            FROM t_bd_item_info   left join 
		                        ( select b.item_no, b.stock_qty from  t_im_branch_stock  b where  b.branch_no =  @branch_no )  d
     		                        on  t_bd_item_info.item_no   = d.item_no  
	                        WHERE t_bd_item_info.sale_flag = '0' and t_bd_item_info.combine_sta <> '1' and t_bd_item_info.item_stock='1'
                            UNION ALL
                             SELECT item_no = ltrim(rtrim(t_bd_item_info.item_no)),
			                        item_subno = ltrim(rtrim(t_bd_item_barcode.item_barcode)),    
                                    t_bd_item_info.item_name,   
                                    t_bd_item_info.unit_no,   
                                    t_bd_item_info.item_size,  
                                    t_bd_item_info.main_supcust,
                                    dbo.fn_get_branch_price(t_bd_item_info.item_no,'price',@branch_no) as price,   
                                 dbo.fn_get_branch_price(t_bd_item_info.item_no,'sale_price',@branch_no) as sale_price, 
			                     dbo.fn_get_branch_price(t_bd_item_info.item_no,'base_price',@branch_no) as base_price,
	                                stock_qty = d.stock_qty 
                             FROM t_bd_item_barcode, t_bd_item_info  left join 
		                            ( select b.item_no, b.stock_qty from  t_im_branch_stock  b where  b.branch_no =  @branch_no )  d
     		                            on  t_bd_item_info.item_no   = d.item_no 
                             WHERE t_bd_item_info.sale_flag = '0' and  t_bd_item_info.item_no = t_bd_item_barcode.item_no 
                            and t_bd_item_info.combine_sta <> '1' and t_bd_item_info.item_stock='1' ";

                    break;
                case "思迅eShop服装管理系统4":
                    // Barcode-keyed variant: item_no and item_subno are both the barcode, giving
                    // one row per barcode and none for the bare item. Stock comes from
                    // t_im_barcode_stock for that barcode and branch, defaulting to 0.00 through
                    // isnull. The item's sale_flag is not tested here.
                    sql = @"SELECT 
                             item_no    = ltrim(rtrim(t_bd_item_barcode.item_barcode)),
                             item_subno = ltrim(rtrim(t_bd_item_barcode.item_barcode)),
                            (case when DATALENGTH(item_name) >40 then item_subname else item_name end) as item_name,   
                             t_bd_item_info.unit_no,   
                             (case when DATALENGTH(item_size) >30 then left(item_size,30)  else item_size end) item_size,  
                             t_bd_item_info.main_supcust, 
                             dbo.fn_get_branch_price(t_bd_item_info.item_no,'price',@branch_no) as price,   
                             dbo.fn_get_branch_price(t_bd_item_info.item_no,'sale_price',@branch_no) as sale_price, 
			                 dbo.fn_get_branch_price(t_bd_item_info.item_no,'base_price',@branch_no) as base_price,
	                         stock_qty = isnull( t_im_barcode_stock.stock_qty , 0.00 ) 
                            FROM   t_bd_item_barcode
		                        inner join t_bd_item_info on t_bd_item_barcode.item_no = t_bd_item_info.item_no  
                                        and t_bd_item_info.combine_sta <> '1' and t_bd_item_info.item_stock='1'
		                        left join t_im_barcode_stock on t_im_barcode_stock.item_barcode = t_bd_item_barcode.item_barcode 
                                            and t_im_barcode_stock.item_no = t_bd_item_info.item_no  
                                            and t_im_barcode_stock.branch_no = @branch_no ";
                    break;
                default:
                    // An unknown AppVersion leaves sql empty.
                    break;
            }

            return sql;
        }

        /// <summary>
        /// Builds the branch item query, optionally restricted by a stock-check sheet. It first
        /// reads the sheet's scope into range and dvalue, then appends either a two-part UNION ALL
        /// or the barcode-keyed single query, adding filter clauses chosen by range. With no '$' in
        /// branchNo, range and dvalue stay empty and no filter is added.
        /// </summary>
        private static string GetItemSql1(string branchNo)
        {
            string sql = string.Empty;
            StringBuilder sbSql = new StringBuilder();
            string sheetno = "";
            // range receives oper_range from the first matching T_IM_CHECK_INIT row; dvalue
            // receives that row's list already rewritten as quoted values.
            string range = "";
            string dvalue = "";

            string strSql;
            DataTable dtClsSql;
            //取小类ITEM_CLSNO
            if (branchNo.Contains("$"))
            {
                // Everything after the first '$' is the sheet number: "B1$S9" gives "S9".
                sheetno = branchNo.Substring(branchNo.IndexOf("$") + 1);
                strSql = "";
                if (GlobalVar.AppVersion == "思迅eShop服装管理系统4")
                {
                    // For the barcode-keyed version, oper_range '4' is also accepted; in that case
                    // the list comes from check_counter instead of check_cls.
                    strSql = "SELECT oper_range,(case when oper_range='4' then ";
                    // The SQL replace turns a stored list A,B into 'A','B', ready for an IN (...)
                    // clause. An all-blank list becomes an empty string, which later turns
                    // filtering off.
                    strSql += " (case when ltrim(rtrim(check_counter))='' then '' else ''''+replace(check_counter,',',''',''')+'''' end) ";
                    strSql += " else (case when ltrim(rtrim(check_cls))='' then '' else ''''+replace(check_cls,',',''',''')+'''' end) ";
                    strSql += "end) as arrcls  FROM T_IM_CHECK_INIT where sheet_no=@sheet_no and oper_range in('2','3','4') ";

                }
                else
                {
                    strSql = "SELECT oper_range,";
                    strSql += " (case when ltrim(rtrim(check_cls))='' then '' else ''''+replace(check_cls,',',''',''')+'''' end) as arrcls  ";
                    strSql += " FROM T_IM_CHECK_INIT where sheet_no=@sheet_no and oper_range in('2','3') ";

                }


                // Only the first row is read. A missing sheet, or one whose range is outside the
                // accepted set, leaves range and dvalue empty, and the full list is returned.
                dtClsSql = Gfunc.db.GetData(strSql, new SqlParameter("@sheet_no", sheetno));

                if (dtClsSql.Rows.Count > 0)
                {
                    range = dtClsSql.Rows[0][0].ToString().Trim();
                    dvalue = dtClsSql.Rows[0][1].ToString().Trim();
                }
            }
            switch (GlobalVar.AppVersion)
            {
                case "思迅iShop管理系统3":
                case "思迅eShop商业管理系统4":
                case "思迅eShop美丽管家管理系统5":
                case "思迅eShop5商业管理系统":
                case "思迅eShop服装5":
                case "思迅eShop考拉母婴管理系统6":
                case "思迅eShop小象称重管理系统5":
                case "思迅eShop美丽管家管理系统5.5":
                    // With AllowSubNo "1" on SX3500, the version check below wraps the whole union
                    // in SELECT ... INTO #temp_subno_table so the closing block can group rows by
                    // item_subno. The opening and closing fragments are emitted under identical
                    // conditions; if one were emitted without the other, the batch would not
                    // parse.
                    if (GlobalVar.AllowSubNo == "1" && GlobalVar.SXpdType == "SX3500")
                    {

                        // The first version in the case list is not in this check, so for it no
                        // temp table is built.
                        if (GlobalVar.AppVersion == "思迅eShop商业管理系统4" || GlobalVar.AppVersion == "思迅eShop美丽管家管理系统5" || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") || GlobalVar.AppVersion.Equals("思迅eShop服装5") || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6") || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                        {
                            sbSql.Append(" select  * into #temp_subno_table ");
                            sbSql.Append(" from ( ");
                        }

                    }

                    sbSql.Append("SELECT item_no = ltrim(rtrim(t_bd_item_info.item_no)),   ");
                    sbSql.Append("item_subno = ltrim(rtrim(t_bd_item_info.item_subno)),   ");
                    sbSql.Append("t_bd_item_info.item_name,   ");
                    sbSql.Append("t_bd_item_info.unit_no,   ");
                    sbSql.Append("t_bd_item_info.item_size,t_bd_item_info.main_supcust,   ");
                    sbSql.Append("dbo.fn_get_branch_price(t_bd_item_info.item_no,'price',@branch_no) as price,");
                    sbSql.Append("dbo.fn_get_branch_price(t_bd_item_info.item_no,'sale_price',@branch_no) as sale_price,");
                    sbSql.Append("dbo.fn_get_branch_price(t_bd_item_info.item_no,'base_price',@branch_no) as base_price,");
                    sbSql.Append(" stock_qty = d.stock_qty ");
                    sbSql.Append(" FROM t_bd_item_info ");
                    //2015-09-02 添加数据表关联条件(t_pc_branch_price不为空时才有数据)
                    sbSql.Append(" inner join (select t_pc_branch_price.item_no from t_pc_branch_price where sale_flag ='0' and branch_no =@branch_no) c  on t_bd_item_info.item_no   = c.item_no ");
                    sbSql.Append(" left join ( select b.item_no, b.stock_qty from  t_im_branch_stock  b where  b.branch_no =  @branch_no )  d");
                    sbSql.Append("   on  t_bd_item_info.item_no   = d.item_no  ");

                    sbSql.Append(" WHERE t_bd_item_info.sale_flag = '0' and t_bd_item_info.combine_sta <> '1' and t_bd_item_info.item_stock='1' ");

                    // An empty dvalue (no sheet, or a sheet with a blank list) skips every scope
                    // clause.
                    if (dvalue != "")
                    {

                        // For the version missing from the inner check, dvalue keeps its quotes.
                        // This half then matches the first two characters of item_clsno with IN,
                        // while the barcode half matches the whole trimmed code.
                        if (range == "2")
                        {
                            if (GlobalVar.AppVersion == "思迅eShop商业管理系统4" || GlobalVar.AppVersion == "思迅eShop美丽管家管理系统5" || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") || GlobalVar.AppVersion.Equals("思迅eShop服装5") || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6") || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                            {
                                // Strips the quotes added by the SQL to get a plain comma list for
                                // prefix matching. Because dvalue itself is reassigned, the
                                // barcode half later sees it already unquoted.
                                dvalue = dvalue.Replace("'", "");

                                if (dvalue.Contains(","))
                                {
                                    string[] sArray = dvalue.Split(new char[] { ',' });
                                    // The 1=2 seed lets every code join with "or". The list
                                    // '01','02' becomes " and (1=2 or item_clsno LIKE '01%' or
                                    // item_clsno LIKE '02%' )", a prefix match on each class code.
                                    sbSql.Append(" and (1=2 ");

                                    for (int j = 0; j < sArray.Length; j++)
                                    {
                                        sbSql.Append("  or t_bd_item_info.item_clsno" + " LIKE '" + sArray[j] + "%' ");

                                    }
                                    sbSql.Append("  )");
                                }
                                else
                                    sbSql.Append(" and t_bd_item_info.item_clsno" + " LIKE '" + dvalue + "%' ");

                            }
                            else
                                sbSql.Append(" and left(t_bd_item_info.item_clsno,2) in(" + dvalue + ") ");
                        }
                        else if (range == "3")
                        {
                            // Brand scope: the quoted list from the sheet goes straight into IN.
                            sbSql.Append(" and t_bd_item_info.item_brand in(" + dvalue + ") ");
                        }

                    }



                    // Second half: one row per extra barcode, with item_no as well as item_subno
                    // set to the barcode. GetItemSql keeps the real item_no here instead.
                    sbSql.Append(" UNION ALL");
                    sbSql.Append(" SELECT item_no = ltrim(rtrim(t_bd_item_barcode.item_barcode)),");
                    sbSql.Append("  item_subno = ltrim(rtrim(t_bd_item_barcode.item_barcode)),    ");
                    sbSql.Append("  t_bd_item_info.item_name,   ");
                    sbSql.Append("  t_bd_item_info.unit_no,   ");
                    sbSql.Append("  t_bd_item_info.item_size,t_bd_item_info.main_supcust,   ");
                    sbSql.Append("dbo.fn_get_branch_price(t_bd_item_info.item_no,'price',@branch_no) as price,");
                    sbSql.Append("dbo.fn_get_branch_price(t_bd_item_info.item_no,'sale_price',@branch_no) as sale_price,");
                    sbSql.Append("dbo.fn_get_branch_price(t_bd_item_info.item_no,'base_price',@branch_no) as base_price,");
                    sbSql.Append("  stock_qty = d.stock_qty ");
                    sbSql.Append("  FROM t_bd_item_barcode, t_bd_item_info  left join ");
                    sbSql.Append("   ( select b.item_no, b.stock_qty from  t_im_branch_stock  b where  b.branch_no =  @branch_no )  d");
                    sbSql.Append("       on  t_bd_item_info.item_no   = d.item_no ");
                    sbSql.Append(" WHERE t_bd_item_info.sale_flag = '0' and  t_bd_item_info.item_no = t_bd_item_barcode.item_no  ");
                    sbSql.Append(" and t_bd_item_info.combine_sta <> '1' and t_bd_item_info.item_stock='1' ");

                    if (dvalue != "")
                    {

                        if (range == "2")
                        {
                            if (GlobalVar.AppVersion == "思迅eShop商业管理系统4" || GlobalVar.AppVersion == "思迅eShop美丽管家管理系统5" || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") || GlobalVar.AppVersion.Equals("思迅eShop服装5") || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6") || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                            {
                                // For the listed versions dvalue was already unquoted in the first
                                // half, so this Replace changes nothing. For the remaining version
                                // this block is skipped and dvalue stays quoted for the IN below.
                                dvalue = dvalue.Replace("'", "");


                                if (dvalue.Contains(","))
                                {
                                    string[] sArray = dvalue.Split(new char[] { ',' });
                                    sbSql.Append(" and (1=2 ");

                                    for (int j = 0; j < sArray.Length; j++)
                                    {
                                        sbSql.Append("  or ltrim(rtrim(t_bd_item_info.item_clsno))" + " LIKE '" + sArray[j] + "%' ");

                                    }
                                    sbSql.Append("  )");
                                }
                                else
                                    sbSql.Append(" and ltrim(rtrim(t_bd_item_info.item_clsno))" + " LIKE '" + dvalue + "%' ");

                            }
                            else
                            {
                                // IN compares whole trimmed class codes, so a sheet list '01'
                                // matches code "01" but not "0101".
                                sbSql.Append(" and ltrim(rtrim(t_bd_item_info.item_clsno)) in (" + dvalue + ") ");
                            }
                        }
                        else if (range == "3")
                        {
                            sbSql.Append(" and ltrim(rtrim(t_bd_item_info.item_brand)) in (" + dvalue + ") ");
                        }

                    }
                    // Closes the SELECT ... INTO opened at the start, under the same two
                    // conditions.
                    if (GlobalVar.AllowSubNo == "1" && GlobalVar.SXpdType == "SX3500")
                    {
                        if (GlobalVar.AppVersion == "思迅eShop商业管理系统4" || GlobalVar.AppVersion == "思迅eShop美丽管家管理系统5" || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") || GlobalVar.AppVersion.Equals("思迅eShop服装5") || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6") || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                        {
                            // Rows with an empty item_subno are dropped before the temp table is
                            // filled.
                            sbSql.Append(" ) as AA where item_subno<>'' ");
                            sbSql.Append(" select * from #temp_subno_table ");
                            // Keeps rows whose item_no is the largest item_no of some item_subno
                            // group. For a subno shared by "A1" and "B2", only the "B2" row
                            // survives in that group, unless "A1" is itself the maximum of another
                            // group. Results are sorted by item_subno, and the temp table is
                            // dropped in the same batch.
                            sbSql.Append(" where item_no in(select max(item_no) from #temp_subno_table group by item_subno) order by item_subno asc");
                            sbSql.Append(" drop table #temp_subno_table ");
                        }

                    }

                    sql = sbSql.ToString();
                    break;

                // Barcode-keyed variant, with the same row shape as in GetItemSql but the name cut
                // to 10 characters. Results are ordered by item_no, which here is the barcode.
                case "思迅eShop服装管理系统4":
                    sbSql.Append(" SELECT ");
                    sbSql.Append("         item_no    = ltrim(rtrim(t_bd_item_barcode.item_barcode)),");
                    sbSql.Append("         item_subno = ltrim(rtrim(t_bd_item_barcode.item_barcode)),");
                    sbSql.Append("         left(t_bd_item_info.item_name,10) as item_name, ");
                    sbSql.Append("         t_bd_item_info.unit_no,   ");
                    sbSql.Append("         t_bd_item_info.item_size, ");
                    sbSql.Append("         t_bd_item_info.main_supcust, ");
                    sbSql.Append("         dbo.fn_get_branch_price(t_bd_item_info.item_no,'price',@branch_no) as price,   ");
                    sbSql.Append("        dbo.fn_get_branch_price(t_bd_item_info.item_no,'sale_price',@branch_no) as sale_price, ");
                    sbSql.Append("         dbo.fn_get_branch_price(t_bd_item_info.item_no,'base_price',@branch_no) as base_price,");
                    sbSql.Append("         stock_qty = isnull( t_im_barcode_stock.stock_qty , 0.00 ) ");
                    sbSql.Append("        FROM   t_bd_item_barcode ");
                    sbSql.Append("            inner join t_bd_item_info on t_bd_item_barcode.item_no = t_bd_item_info.item_no and t_bd_item_info.combine_sta <> '1' and t_bd_item_info.item_stock='1' ");
                    sbSql.Append("            left join t_im_barcode_stock on t_im_barcode_stock.item_barcode = t_bd_item_barcode.item_barcode  ");
                    sbSql.Append("                        and t_im_barcode_stock.item_no = t_bd_item_info.item_no  ");
                    sbSql.Append("                        and t_im_barcode_stock.branch_no = @branch_no ");
                    if (dvalue != "")
                    {

                        // WHERE 1=1 is added only when a scope exists, so each following filter
                        // can start with "and"; the query above has no WHERE of its own.
                        sbSql.Append(" where 1=1 ");

                        if (range == "2")
                        {
                            sbSql.Append(" and (");
                            string[] arrPppname = null;
                            // IndexOf > 0 means a list that starts with a comma is treated as a
                            // single value.
                            if (dvalue.IndexOf(',') > 0)
                            {
                                arrPppname = dvalue.Split(',');
                            }
                            else
                            {
                                arrPppname = new string[1] { dvalue };
                            }

                            // Joins class prefixes with "or" after every element except the last,
                            // stripping quotes from each. The list '01','02' gives "( item_clsno
                            // like '01%' or item_clsno like '02%' )".
                            for (int i = 0; i < arrPppname.Length; i++)
                            {
                                if (i == arrPppname.Length - 1)
                                {
                                    sbSql.Append(" ltrim(rtrim(t_bd_item_info.item_clsno)) like '" + arrPppname[i].Replace("'", "") + "%'  ");
                                }
                                else
                                {

                                    sbSql.Append(" ltrim(rtrim(t_bd_item_info.item_clsno)) like '" + arrPppname[i].Replace("'", "") + "%' or ");
                                }
                            }
                            sbSql.Append(" ) ");
                        }
                        else if (range == "3")
                        {
                            sbSql.Append(" and ltrim(rtrim(t_bd_item_info.item_brand)) in (" + dvalue + ") ");
                        }
                        else if (range == "4")
                        {
                            // Range '4', read only for this version, limits the list to items
                            // assigned in t_bd_counter_item_info to the listed counter_id values.
                            sbSql.Append(" and t_bd_item_barcode.item_no in (select item_no from dbo.t_bd_counter_item_info where counter_id in(" + dvalue + ")) ");
                        }
                    }
                    sbSql.Append("  order by item_no asc ");
                    sql = sbSql.ToString();
                    break;

                default:
                    break;
            }

            return sql;
        }

        /// <summary>
        /// DataTable 转成 List
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static List<ItemInfo> ItemsTableToList(DataTable dt)
        {
            // Every column read here must exist in the results of both SQL builders. Text fields
            // except unit_no and item_size are trimmed. Numeric columns go through
            // Gfunc.ParseDecimal, which receives DBNull for items without a stock row.
            List<ItemInfo> list = new List<ItemInfo>();

            if (dt == null || dt.Rows.Count < 1) return list;

            foreach (DataRow dr in dt.Rows)
            {
                ItemInfo item = new ItemInfo();
                item.Item_no = dr["item_no"].ToString().Trim();
                item.Item_subno = dr["item_subno"].ToString().Trim();
                //供应商编码
                item.Main_supcust = dr["main_supcust"].ToString().Trim();
                // Double quotes in names become spaces, the same substitution GetItemNo applies
                // when it compares names.
                item.Item_name = dr["item_name"].ToString().Trim().Replace('"', ' ');
                item.Unit_no = dr["unit_no"].ToString();
                item.Item_size = dr["item_size"].ToString();

                item.Price = Gfunc.ParseDecimal(dr["price"]);
                item.Sale_price = Gfunc.ParseDecimal(dr["sale_price"]);
                item.Base_price = Gfunc.ParseDecimal(dr["base_price"]);
                item.Stock_qty = Gfunc.ParseDecimal(dr["stock_qty"]);

                list.Add(item);

            }

            return list;
        }
        //按条码取商品货号
        public static bool GetItemNoByBarcode(string barcode, ref string itemNo, ref bool bCut)
        {
            // Both ref outputs are reset first, so the caller never sees values left over from a
            // previous call.
            bool bRecord = false;
            bCut = false;
            itemNo = "";
            //按商品条码取
            string sql = "Select item_no from t_bd_item_barcode where item_barcode = @cbarcode ";
            using (SqlDataReader dr = Gfunc.db.GetReader(sql, new SqlParameter("@cbarcode", barcode)))
            {
                if (dr.Read())
                {
                    itemNo = dr["item_no"].ToString();
                    bRecord = true;
                }
                dr.Close();
            }
            //没有找到且CutNum大于0则去掉条码末尾CutNum位再找
            if (!bRecord && GlobalVar.CutNum > 0 && barcode.Length > GlobalVar.CutNum)
            {
                // Fallback when the exact lookup fails: with CutNum 5, a 13-character code is cut
                // to its first 8 characters and looked up again. bCut is set whenever this second
                // lookup runs, even if it also finds nothing, in which case the method still
                // returns false. A barcode no longer than CutNum skips the retry.
                barcode = barcode.Substring(0, barcode.Length - GlobalVar.CutNum);
                bCut = true;
                using (SqlDataReader dr = Gfunc.db.GetReader(sql, new SqlParameter("@cbarcode", barcode)))
                {
                    if (dr.Read())
                    {
                        //判断使用的条码是自定义前几位
                        itemNo = dr["item_no"].ToString();
                        bRecord = true;
                    }
                    dr.Close();
                }
            }
            // True only when one of the two lookups found a row; if a barcode has several rows,
            // the first one the reader returns wins.
            return bRecord;
        }
        //取进场价/原价/税率/最低售价
        public static bool GetPriceInfoByNo(string itemNo, ItemInfo item)
        {
            // Fills the given item for itemNo; if no row matches, the object is left untouched and
            // false is returned. Null columns become 0.00, except purchase_spec, which defaults to
            // 1.00.
            bool bRecord = false;
            string sql = @"select orgiprice = isnull(price,0.00),
                                saleprice = isnull(sale_price,0.00),
                                purchase_spec  = isnull(purchase_spec,1.00), 
                                purtax  = isnull(purchase_tax,0.00),
                                sale_min_price=isnull(sale_min_price,0.00),
                                base_price = isnull(base_price,0.00),
                                sale_tax = isnull(sale_tax,0.00)
                           from t_bd_item_info where item_no = @item_no";
            // item is written only when a row is found and is not checked for null before that.
            using (SqlDataReader dr = Gfunc.db.GetReader(sql, new SqlParameter("@item_no", itemNo)))
            {
                if (dr.Read())
                {
                    item.Orgiprice = Gfunc.ParseDecimal(dr["orgiprice"]);
                    item.Sale_price = Gfunc.ParseDecimal(dr["saleprice"]);
                    item.Purchase_spec = Gfunc.ParseDecimal(dr["purchase_spec"]);
                    item.Purtax = Gfunc.ParseDecimal(dr["purtax"]);
                    item.Min_sale_price = Gfunc.ParseDecimal(dr["sale_min_price"]);
                    item.Base_price = Gfunc.ParseDecimal(dr["base_price"]);
                    item.Saletax = Gfunc.ParseDecimal(dr["sale_tax"]);
                    bRecord = true;
                }
                dr.Close();
            }
            return bRecord;
        }
        //判断商品是否存在
        public static bool ExistItemNo(string itemNo)
        {
            // For the barcode-keyed version itemNo is counted as a barcode in t_bd_item_barcode;
            // otherwise it is counted as an item_no in t_bd_item_info.
            int icount = 0;
            string sql = string.Empty;
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
            {
                sql = "select count(*) from t_bd_item_barcode where item_barcode = @item_no";
            }
            else
            {
                sql = "select count(*) from t_bd_item_info where item_no = @item_no";
            }

            using (SqlDataReader dr = Gfunc.db.GetReader(sql, new SqlParameter("@item_no", itemNo)))
            {
                if (dr.Read())
                {
                    icount = Gfunc.ParseInt(dr[0], 0);
                }
                dr.Close();
            }
            return icount > 0;
        }
        /// <summary>
        /// 查询组合明细表货号
        /// </summary>
        /// <returns></returns>
        public static DataTable GetItemComb(string comb_itemno)
        {
            // Returns the component item_no and item_qty rows of one combined item. The emptiness
            // check below always passes, since sql is assigned just before it.
            string sql = string.Empty;

            sql = "select comb_item_no,item_no,item_qty from t_bd_item_combsplit where comb_item_no =@comb_item_no";

            DataTable dt = null;
            if (!String.IsNullOrEmpty(sql))
            {
                dt = Gfunc.db.GetData(sql, new SqlParameter("@comb_item_no", comb_itemno));
            }

            return dt;
        }
        /// <summary>
        /// 按条码或商品小码或货号取商品货号 IC
        /// </summary>
        /// <returns></returns>
        public static DataTable GetItemNo(string qtyType, string itemSubNo)
        {
            // Resolves a code to item rows by the kind named in qtyType. For the barcode-keyed
            // version only "item_barcode" is handled, and any other kind returns null rather than
            // an empty table.
            string sql = string.Empty;
            string likename = "%";
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
            {
                if (qtyType == "item_barcode")
                    sql = "select item_barcode,item_no from t_bd_item_barcode where item_barcode = @item_no";
            }
            else
            {
                // A qtyType of "item_subno&xyz" searches by item_subno with the name pattern
                // "xyz"; 11 is the length of "item_subno&". Without that suffix the pattern stays
                // "%", which matches any name, so the caller supplies any wildcards it needs.
                if (qtyType.StartsWith("item_subno&"))
                {
                    likename = qtyType.Substring(11);
                    qtyType = "item_subno";
                }
                if (qtyType == "item_subno")
                    sql = "select item_no as item_no,item_stock from t_bd_item_info where item_subno = @item_no and replace(item_name,'\"',' ') like @likename";
                else if (qtyType == "item_barcode")
                    sql = "select item_no from t_bd_item_barcode where item_barcode = @item_no";
                else
                    sql = "select item_no,item_stock from t_bd_item_info where item_no = @item_no";
            }
            DataTable dt = null;
            if (!String.IsNullOrEmpty(sql))
            {
                // likename is trimmed before binding, so " x " becomes "x".
                dt = Gfunc.db.GetData(sql, new SqlParameter("@item_no", itemSubNo), new SqlParameter("@likename", likename.Trim()));
            }
            return dt;
        }
        /// <summary>
        /// 取盘点或进货单据明细IC
        /// </summary>
        /// <param name="sheetno"></param>
        public static DataTable GetPdjSheet(string sheetno)
        {
            // Returns the lines of one sheet not yet flagged '1'; a null sheet_flag counts as '0',
            // so fresh rows are included. The left join keeps lines whose item is missing from
            // t_bd_item_info, with a null item_subno.
            string sql = string.Empty;
            sql = @"select p.sheet_no,p.sup_no,p.item_no,i.item_subno,p.item_name,p.item_barcode,
                           p.item_unit_no,p.check_qty,p.ref_qty,p.sheet_flag,p.item_inprice,p.item_saleprice,p.produce_date,p.valid_date
                             
                    from t_im_pdjin p left join t_bd_item_info i on p.item_no=i.item_no where  p.sheet_no =@sheet_no and isnull(p.sheet_flag,'0') <>'1'";
            DataTable dt = null;
            dt = Gfunc.db.GetData(sql, new SqlParameter("@sheet_no", sheetno));

            return dt;
        }
        /// <summary>
        /// 取盘点或进货单据错误明细IC
        /// </summary>
        /// <param name="sheetno"></param>
        public static DataTable GetPdjErr(string sheetno)
        {
            // Returns only lines whose memo is set. sheet_type is derived from the first letter of
            // sheet_no (I, C, M, P), and any other letter falls to the last label.
            string sql = string.Empty;
            sql = @"select p.sheet_no,p.sup_no,p.item_no,i.item_subno,p.item_name,(case LEFT(p.sheet_no,1) when 'I' then '采集' when 'C' then '出库' when 'M' then '配送' when 'P' then '出库' ELSE '盘点' end) sheet_type,
                       p.item_unit_no,p.iPDANo,p.check_qty,p.ref_qty,  p.sheet_flag,p.item_inprice,p.item_saleprice,p.memo
                    from t_im_pdjin p left join t_bd_item_info i on p.item_no=i.item_no where p.memo is not null and  p.sheet_no =@sheet_no";


            DataTable dt = null;
            dt = Gfunc.db.GetData(sql, new SqlParameter("@sheet_no", sheetno));

            return dt;
        }
        /// <summary>
        /// 存在的未生成单据
        /// </summary>
        public static DataTable ExistSheet()
        {
            // Lists each pending sheet once (DISTINCT over type, number and device) for the branch
            // in GlobalVar.Stock_no. A sheet_flag of '0' or null counts as pending, and '0' is the
            // flag CreatePdjIn writes.
            string sql = string.Empty;
            sql = @"select distinct  (case LEFT(sheet_no,1) when 'I' then '采集' when 'C' then '出库' when 'M' then '配送' when 'P' then '入库' ELSE '盘点' end) sheet_type,sheet_no,iPDANo  
                    from t_im_pdjin where  isnull(sheet_flag,'0') ='0' and branch_no =@branch_no";
            SqlParameter[] marParms = { new SqlParameter("@branch_no", GlobalVar.Stock_no) };

            DataTable dt = null;
            dt = Gfunc.db.GetData(sql, marParms);

            return dt;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal: "O'K" becomes
        /// "O''K". Null becomes an empty string, and no other character is changed.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成盘点或进货明细
        /// </summary>
        /// <param name="suOrbranchNo"></param>
        /// <param name="dtDeatil"></param>
        /// <returns></returns>
        //生成盘点或进货明细
        public static bool CreatePdjIn(string suOrbranchNo, DataTable dtDeatil)
        {
            // Builds one conditional insert per row and runs the list through ExecuteSqlTran.
            // Returns false for a null or empty table, otherwise true when ExecuteSqlTran reports
            // a positive count.
            if (dtDeatil == null) return false;
            if (!(dtDeatil.Rows.Count > 0)) return false;
            // The device number from GlobalVar.SXpdNum is appended to every stored sheet number,
            // so sheet "S9" sent from device "3" is stored as "S9-3".
            string iPDANo = GlobalVar.SXpdNum;
            Random r = new Random();
            // Fallback sheet number for rows without one: today's date as yyyyMMdd plus a random
            // value from 1000 to 9999. The value is shared by every such row in this call.
            string orgsheetno = DateTime.Now.ToString("yyyyMMdd") + r.Next(1000, 10000).ToString();
            string sql_cmd = "";
            List<string> strSql = new List<string>();
            // Placeholders: {0} sheet, {1} supplier, {2} item, {3} qty, {4} in-price, {5} sale
            // price, {6} name, {7} barcode, {8} and {9} date literals (already quoted, or null),
            // {10} subno. The IF NOT EXISTS guard skips a row already stored with the same sheet,
            // device, quantity, item and barcode and no ref_sheetno, so sending the same data
            // twice adds nothing the second time.
            sql_cmd = " if not exists(select 1 from t_im_pdjin where sheet_no=ltrim(rtrim('{0}'))+'-'+ltrim(rtrim('" + iPDANo + "')) and iPDANo='" + iPDANo + "'  and check_qty={3} and item_no='{2}' and item_barcode='{7}'  and ref_sheetno is null)";
            sql_cmd += " begin";
            sql_cmd += "  insert into t_im_pdjin(sheet_no,sup_no,item_no,item_name,ITEM_FLAG,check_qty,iPDANo,sheet_flag,item_inprice,item_saleprice,branch_no,item_barcode,produce_date,valid_date,item_subno )";
            // The branch_no column keeps only the first 6 characters of suOrbranchNo. New rows get
            // ITEM_FLAG 0 and sheet_flag '0', so they appear in ExistSheet and GetPdjSheet.
            sql_cmd += "      values(ltrim(rtrim('{0}'))+'-'+ltrim(rtrim('" + iPDANo + "')),'{1}','{2}','{6}',0,'{3}','" + iPDANo + "','0','{4}','{5}',left('" + SqlText(suOrbranchNo) + "',6),'{7}',{8},{9},'{10}')";
            sql_cmd += "end	";

            for (int i = 0; i < dtDeatil.Rows.Count; i++)
            {
                // Rows with a blank item_no produce no statement.
                if (string.IsNullOrEmpty(dtDeatil.Rows[i]["item_no"].ToString().Trim())) continue;

                string item_no = SqlText(dtDeatil.Rows[i]["item_no"].ToString().Trim());
                string item_name = dtDeatil.Rows[i]["item_name"].ToString().Trim();
                // Quotes in names are removed rather than doubled. The name is then capped at 40
                // bytes in Encoding.Default; a cut through a multi-byte character can decode to
                // '?', which TrimEnd removes, along with any genuine trailing '?'.
                if (item_name.Contains("'"))
                {
                    item_name = item_name.Replace("'", "");
                }
                byte[] bytes = Encoding.Default.GetBytes(item_name);
                if (bytes.Length > 40)
                {
                    item_name = Encoding.Default.GetString(bytes, 0, 40);
                    item_name = item_name.TrimEnd('?');
                }

                string sup_no = SqlText(dtDeatil.Rows[i]["sup_no"].ToString().Trim());
                string sheet_no = SqlText(string.IsNullOrEmpty(dtDeatil.Rows[i]["sheet_no"].ToString().Trim()) ? orgsheetno : dtDeatil.Rows[i]["sheet_no"].ToString().Trim());

                // SIString.TryDec is given 0 as the fallback for the quantity and both prices.
                decimal check_qty = SIString.TryDec(dtDeatil.Rows[i]["check_qty"], 0);
                decimal item_inprice = SIString.TryDec(dtDeatil.Rows[i]["item_inprice"], 0);
                decimal item_saleprice = SIString.TryDec(dtDeatil.Rows[i]["item_saleprice"], 0);
                // Barcode, both dates and subno are optional columns; when absent from dtDeatil
                // they default to empty.
                string item_barcode = SqlText(dtDeatil.Columns.Contains("item_barcode") ? dtDeatil.Rows[i]["item_barcode"].ToString().Trim() : "");
                string produce_date = dtDeatil.Columns.Contains("produce_date") ? dtDeatil.Rows[i]["produce_date"].ToString().Trim() : "";
                string valid_date = dtDeatil.Columns.Contains("valid_date") ? dtDeatil.Rows[i]["valid_date"].ToString().Trim() : "";
                string item_subno = SqlText(dtDeatil.Columns.Contains("item_subno") ? dtDeatil.Rows[i]["item_subno"].ToString().Trim() : "");

                // A date beginning with yyyyMMdd is rewritten as the quoted literal 'yyyy-MM-dd'
                // only if DateTime.TryParse accepts it. Shorter, empty or invalid values become
                // the unquoted SQL null.
                if (!string.IsNullOrEmpty(produce_date) && produce_date.Length >= 8)
                {
                    string str = produce_date.Substring(0, 4) + "-" + produce_date.Substring(4, 2) + "-" + produce_date.Substring(6, 2);
                    DateTime dtime;
                    if (DateTime.TryParse(str, out dtime))
                        produce_date = string.Format("'{0}'", str);
                    else produce_date = "null";
                }
                else
                {
                    produce_date = "null";
                }
                if (!string.IsNullOrEmpty(valid_date) && valid_date.Length >= 8)
                {
                    string str = valid_date.Substring(0, 4) + "-" + valid_date.Substring(4, 2) + "-" + valid_date.Substring(6, 2);
                    DateTime dtime;
                    if (DateTime.TryParse(str, out dtime))
                        valid_date = string.Format("'{0}'", str);
                    else valid_date = "null";
                }
                else
                {
                    valid_date = "null";
                }

                strSql.Add(string.Format(sql_cmd, sheet_no, sup_no, item_no, check_qty, item_inprice, item_saleprice, item_name, item_barcode, produce_date, valid_date,item_subno));
            }
            try
            {
                // Any exception from running the batch is passed on to the caller.
                return Gfunc.db.ExecuteSqlTran(strSql) > 0;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// 生成单据信息
        /// </summary>
        /// <param name="sheetType">单据类型</param>
        /// <param name="branch_no">本店代码</param>
        /// <param name="suOrbranchNo">对方供应商或部门</param>
        public DataSet CreatePdjSheet(string sheetType, string branch_no, string suOrbranchNo, string CheckNo, string cBillNO, ref  int ref_code, ref string ref_sheet_no)
        {
            // Delegates sheet creation to the stored procedure pr_pda_bat_bill_sheet. The returned
            // DataSet is always empty; the results come back through ref_code and ref_sheet_no.
            DataSet ds = new DataSet();
            SqlDataReader drR = null;
            ref_sheet_no = " ";
            SqlParameter[] marParms ={
                               new SqlParameter("@iPDANo", GlobalVar.SXpdNum),
                               new SqlParameter("@cShopNo",suOrbranchNo),
                               new SqlParameter("@v_trans_no", sheetType),
                               new SqlParameter("@cBatchno", CheckNo),
                               new SqlParameter("@cBillNO", cBillNO),
                               new SqlParameter("@iResult", SqlDbType.Int),
                               new SqlParameter("@strResult", SqlDbType.VarChar,180),
                               new SqlParameter("@OperId",GlobalVar.OperId)
                 };
            // Parameters at index 5 and 6 (@iResult, and @strResult of up to 180 characters) are
            // outputs. Their indexes are read below, so the array order must stay as it is.
            marParms[5].Direction = ParameterDirection.Output;
            marParms[6].Direction = ParameterDirection.Output;

            try
            {
                drR = Gfunc.db.RunProcedure("pr_pda_bat_bill_sheet", marParms);
                // The reader is closed before the outputs are read, because ADO.NET fills output
                // parameter values only once the reader is closed.
                drR.Close();
                drR.Dispose();
                // A DBNull result makes Convert.ToInt16 throw, and the catch passes that exception
                // on.
                ref_code = Convert.ToInt16(marParms[5].Value);
                // A null output is replaced with "" before ToString. A DBNull value also yields ""
                // through ToString.
                if (marParms[6].Value == null) marParms[6].Value = "";

                ref_sheet_no = marParms[6].Value.ToString();
            }
            catch (System.Exception E)
            {

                throw E;
            }
            finally
            {
                if (drR != null)
                {
                    drR.Close();
                    drR.Dispose();
                }
            }

            return ds;
        }
        /// <summary> 
        /// 生成单据信息
        /// </summary>
        /// <param name="sheetType">单据类型</param>
        /// <param name="branch_no">本店代码</param>
        /// <param name="suOrbranchNo">对方供应商或部门</param>
        public static bool CreateSheet(string sheetType, string branch_no, string suOrbranchNo, DataTable dtDeatil, ref  string ref_sheet_no)
        {
            // Writes the sheet directly with SQL instead of through the procedure. It rejects null
            // or empty detail tables and branch numbers shorter than 4 characters, because
            // Substring(0, 4) is used throughout.
            ref_sheet_no = "";
            if (dtDeatil == null) return false;
            if (!(dtDeatil.Rows.Count > 0)) return false;
            if (branch_no.Length < 4) return false;

            string check_no = "";
            // "CR#S9" splits into sheetType "CR" and check_no "S9"; check_no names the
            // t_im_check_init row whose scope is copied into a stock-check master.
            if (sheetType.Contains("CR#"))
            {
                check_no = sheetType.Substring(3);
                sheetType = sheetType.Substring(0, 2);
            }

            //使用sql直接拼下发单据的方式，断网的情况下可以继续下发，不应该使用接口处理
            #region sql直接拼下发单据的方式
            string sheetno = CommandInfo.GetSheetValue(sheetType, branch_no.Substring(0, 4));
            ref_sheet_no = sheetno;
            // GetTables is split on '$' into master and detail table names. A value without a
            // second part leaves both names empty, and the method returns false without writing
            // anything.
            string sheetTables = CommandInfo.GetTables(sheetType);
            string tableMaster = "";
            string tableDetail = "";
            if (sheetTables != "")
            {
                string[] arrPppname = sheetTables.Split(new char[] { '$' });
                if (arrPppname.Length > 1)
                {
                    tableMaster = arrPppname[0].Trim();
                    tableDetail = arrPppname[1].Trim();
                }
            }

            string masterLeftT01 = "";
            string masterLeftBase_trans_no = "";

            // For SX3700 and SX3700+ with a counterparty given, DI sheets use suOrbranchNo as
            // branch_no from here on. PI and PO sheets add a supcust_no column and value to the
            // master insert through placeholders {2} and {3}. Other device types leave both
            // strings empty, so those placeholders expand to nothing.
            if (GlobalVar.SXpdType == "SX3700")
            {
                if (suOrbranchNo != "")
                {
                    switch (sheetType)
                    {
                        case "DI":
                            branch_no = suOrbranchNo;
                            break;
                        case "PI":
                        case "PO":
                            masterLeftT01 = ",supcust_no";
                            masterLeftBase_trans_no = ",'" + SqlText(suOrbranchNo) + "'";
                            break;
                    }
                }

            }
            if (GlobalVar.SXpdType == "SX3700+")
            {
                if (suOrbranchNo != "")
                {
                    switch (sheetType)
                    {
                        case "DI":
                            branch_no = suOrbranchNo;
                            break;
                        case "PI":
                        case "PO":
                            masterLeftT01 = ",supcust_no";
                            masterLeftBase_trans_no = ",'" + SqlText(suOrbranchNo) + "'";
                            break;
                    }
                }

            }

            string amount = "0";
            // amount is a SQL expression, not a number, and is placed into the detail insert as
            // {5}, the valid_price. The type is matched with IndexOf on a slash list, so "PI" is
            // found in "PO/PI/RO". Types found in no list keep the literal 0.
            if ("PO/PI/RO".IndexOf(sheetType) >= 0)
                amount = "dbo.fn_get_valid_price(item_no,'" + SqlText(suOrbranchNo) + "','" + SqlText(branch_no.Substring(0, 4)) + "')";
            else if ("RI/SO/SS".IndexOf(sheetType) >= 0)
                amount = " dbo.fn_get_base_price(item_no,'','" + SqlText(branch_no.Substring(0, 4)) + "')";
            else if ("DI".IndexOf(sheetType) >= 0)
                amount = " dbo.fn_get_scheme_price(item_no,'" + SqlText(branch_no) + "','" + SqlText(suOrbranchNo) + "','" + SqlText(branch_no.Substring(0, 4)) + "')";
            else if ("DO/DY".IndexOf(sheetType) >= 0)
                amount = " dbo.fn_get_scheme_price(item_no,'" + SqlText(suOrbranchNo) + "','" + SqlText(branch_no) + "','" + SqlText(branch_no.Substring(0, 4)) + "')";

            //离线盘点下发插入单据与明细
            List<string> strSql = new List<string>();
            if (tableMaster != "" && tableDetail != "")
            {
                #region 单笔插入

                string sql_cmd = "";

                // The master row is inserted only if its sheet number is absent, so repeating the
                // call with the same number adds no second master.
                sql_cmd += "   BEGIN IF NOT EXISTS(select sheet_no from " + tableMaster + " where sheet_no = '{0}') ";
                if (tableMaster.Trim() != "t_im_check_master")
                {
                    // db_no is '-' for types in "SO/RO/SS/DO" and '+' otherwise.
                    string amt1 = "+";
                    if ("SO/RO/SS/DO".IndexOf(sheetType.Trim().ToUpper()) >= 0) amt1 = "-";
                    // DI without SX3700+ leaves branch_no blank and puts the own branch in
                    // d_branch_no. With SX3700+, branch_no gets the first 4 characters of
                    // suOrbranchNo, so that value must then be at least 4 long.
                    if (sheetType == "DI" && GlobalVar.SXpdType != "SX3700+")
                    {

                        sql_cmd += "        BEGIN ";
                        sql_cmd = sql_cmd + "        insert into " + tableMaster + "(sheet_no,trans_no,db_no,branch_no,d_branch_no,approve_flag,oper_date,order_status,oper_id,sheet_amt,branch_flag{2})  ";
                        sql_cmd += "        select '{0}','{1}','" + amt1 + "',' ','" + SqlText(branch_no) + "','0',getdate(),'0','" + GlobalVar.OperId + "',0,'" + SqlText(branch_no.Substring(0, 4)) + "' {3}";
                        sql_cmd += "        END ";
                    }
                    else if (sheetType == "DI" && GlobalVar.SXpdType == "SX3700+")
                    {

                        sql_cmd += "        BEGIN ";
                        sql_cmd = sql_cmd + "        insert into " + tableMaster + "(sheet_no,trans_no,db_no,branch_no,d_branch_no,approve_flag,oper_date,order_status,oper_id,sheet_amt,branch_flag{2})  ";
                        sql_cmd += "        select '{0}','{1}','" + amt1 + "','" + SqlText(suOrbranchNo.Substring(0, 4)) + "','" + SqlText(branch_no) + "','0',getdate(),'0','" + GlobalVar.OperId + "',0,'" + SqlText(branch_no.Substring(0, 4)) + "' {3}";
                        sql_cmd += "        END ";
                    }
                    else
                    {
                        sql_cmd += "        BEGIN ";
                        sql_cmd = sql_cmd + "        insert into " + tableMaster + "(sheet_no,trans_no,db_no,branch_no,approve_flag,oper_date,order_status,oper_id,sheet_amt,branch_flag{2})  ";
                        sql_cmd += "        select '{0}','{1}','" + amt1 + "','" + SqlText(branch_no) + "','0',getdate(),'0','" + GlobalVar.OperId + "',0,'" + SqlText(branch_no.Substring(0, 4)) + "' {3}";
                        sql_cmd += "        END ";
                    }
                }
                else
                {
                    // A stock-check master copies oper_range and check_cls from the
                    // t_im_check_init row of check_no, so no master is inserted if that row is
                    // missing.
                    sql_cmd += "        BEGIN ";
                    sql_cmd = sql_cmd + "        insert into " + tableMaster + "(sheet_no,check_no,trans_no,branch_no,approve_flag,oper_date,oper_id,sheet_amt,branch_flag,oper_range,check_cls)  ";
                    sql_cmd += "        select '{0}','" + SqlText(check_no) + "','{1}','" + SqlText(branch_no) + "','0',getdate(),'" + GlobalVar.OperId + "',0,'" + SqlText(branch_no.Substring(0, 4)) + "',oper_range,check_cls from t_im_check_init where sheet_no='" + SqlText(check_no) + "'  ";
                    sql_cmd += "        END ";

                }
                sql_cmd += "        END ";

                // The stock-check template has no {2} or {3}, so it is formatted with two
                // arguments only.
                if (tableMaster.Trim() != "t_im_check_master")
                    strSql.Add(string.Format(sql_cmd, sheetno, SqlText(sheetType), masterLeftT01, masterLeftBase_trans_no));
                else strSql.Add(string.Format(sql_cmd, sheetno, SqlText(sheetType)));
                string sql_detail = "";
                if (tableDetail.Trim() != "t_im_check_detail")
                {
                    // The detail tax column is purchase_tax for t_pm_sheet_detail and sale_tax
                    // elsewhere. orgi_price comes from base_price for t_wm_sheet_detail and from
                    // sale_price elsewhere.
                    string sale_tax = "sale_tax";
                    if (tableDetail.Trim() == "t_pm_sheet_detail") sale_tax = "purchase_tax";
                    //新修改2015-10-08 解决小象基础价问题
                    string sale_price = "sale_price";
                    if (tableDetail.Trim() == "t_wm_sheet_detail") sale_price = "base_price";

                    if (!GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                    {
                        //2014-01-02 取pda单据时从新取商品信息
                        sql_detail += "  BEGIN ";
                        // Placeholders: {0} sheet, {1} item, {2} qty, {3} stock qty, {4} barcode,
                        // {5} price expression. The guard inserts each item once per sheet, so if
                        // dtDeatil lists an item twice, only the first row's quantity is stored.
                        // large_qty is qty divided by PURCHASE_SPEC, or qty itself when the spec
                        // is 0: 24 with spec 12 gives 2. sub_amt is qty times the price
                        // expression.
                        sql_detail = sql_detail + "   IF NOT EXISTS(select item_no from " + tableDetail + " where sheet_no = '{0}' and item_no = '{1}') ";
                        sql_detail += "        BEGIN ";
                        sql_detail = sql_detail + "        insert into " + tableDetail + "(sheet_no,item_no,real_qty,large_qty,orgi_price,valid_price,sub_amt,tax,sale_price)  ";
                        sql_detail += "        select '{0}',item_no,{2},(case when PURCHASE_SPEC=0 then {2} else {2}/PURCHASE_SPEC end)," + sale_price + ",{5},{2}*{5}," + sale_tax + ",dbo.fn_get_sale_price(item_no,'" + SqlText(branch_no.Substring(0, 4)) + "') from t_bd_item_info where item_no = '{1}' ";
                        sql_detail += "        END ";
                        sql_detail += "    END";
                    }
                    else
                    {

                        sql_detail += "  BEGIN ";
                        sql_detail = sql_detail + "   IF NOT EXISTS(select item_no from " + tableDetail + " where sheet_no = '{0}' and item_no = '{1}') ";
                        sql_detail += "        BEGIN ";
                        // The barcode-keyed version inserts num1 = 1 and the branch sale price in
                        // num3 instead of large_qty and sale_price.
                        sql_detail = sql_detail + "        insert into " + tableDetail + "(sheet_no,item_no,real_qty,orgi_price,valid_price,sub_amt,tax,num1,num3)  ";
                        sql_detail += "        select '{0}',item_no,{2}," + sale_price + ",{5},{2}*{5}," + sale_tax + ",1,dbo.fn_get_sale_price(item_no,'" + SqlText(branch_no.Substring(0, 4)) + "') from t_bd_item_info where item_no = '{1}' ";
                        sql_detail += "        END ";
                        sql_detail += "    END";
                    }


                }
                else
                {
                    sql_detail += "  BEGIN ";
                    sql_detail = sql_detail + "   IF NOT EXISTS(select item_no from " + tableDetail + " where sheet_no = '{0}' and item_no = '{1}') ";
                    sql_detail += "        BEGIN ";
                    // The stock-check detail stores the counted qty in real_qty and the row's
                    // stockqty in recheck_qty.
                    sql_detail = sql_detail + "        insert into " + tableDetail + "(sheet_no,item_no,real_qty,sale_price,recheck_qty)  ";
                    sql_detail += "        select '{0}',item_no,{2},dbo.fn_get_sale_price(item_no,'" + SqlText(branch_no.Substring(0, 4)) + "'),{3} from t_bd_item_info where item_no = '{1}' ";
                    sql_detail += "        END ";
                    sql_detail += "    END";

                }


                // The barcode-keyed version also records each barcode's quantity in
                // t_im_sheet_barcode_qty, once per sheet and barcode, with line_no 0.
                if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                {
                    sql_detail += "  BEGIN ";
                    sql_detail += "   IF NOT EXISTS(select item_no from t_im_sheet_barcode_qty where sheet_no = '{0}' and item_barcode = '{4}') ";
                    sql_detail += "        BEGIN ";
                    sql_detail += "        insert into t_im_sheet_barcode_qty([trans_no],[sheet_no],[line_no],[item_no],[item_barcode],[qty],[qty3])  ";
                    sql_detail += "        select '" + SqlText(sheetType) + "','{0}',0,'{1}','{4}',{2},0 ";
                    sql_detail += "        END ";
                    sql_detail += "    END";

                }
                for (int j = 0; j < dtDeatil.Rows.Count; j++)
                {
                    // Each row needs both item_no and item_barcode. The table must have
                    // item_barcode, qty and stockqty columns, or the indexer throws. Rows with a
                    // zero quantity are skipped.
                    if (string.IsNullOrEmpty(dtDeatil.Rows[j]["item_no"].ToString().Trim()) || string.IsNullOrEmpty(dtDeatil.Rows[j]["item_barcode"].ToString().Trim()))
                    {
                        continue;
                    }
                    string item_no = SqlText(dtDeatil.Rows[j]["item_no"].ToString().Trim());
                    string item_barcode = SqlText(dtDeatil.Rows[j]["item_barcode"].ToString().Trim());
                    decimal qty = SIString.TryDec(dtDeatil.Rows[j]["qty"], 0);
                    decimal stockqty = SIString.TryDec(dtDeatil.Rows[j]["stockqty"], 0);
                    if (qty != 0)
                        strSql.Add(string.Format(sql_detail, sheetno, item_no, qty, stockqty, item_barcode, amount));
                }
                // strSql already holds the master statement, so only the version test decides this
                // branch. The update resets each detail row's real_qty to the sum of its barcode
                // quantities, so several barcodes of one item add up even though only one detail
                // row was inserted.
                if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4") && strSql.Count > 0)
                {
                    sql_detail = "  BEGIN ";
                    sql_detail = sql_detail + "   IF  EXISTS(select item_no from " + tableDetail + " where sheet_no = '{0}') ";
                    sql_detail = sql_detail + "        update " + tableDetail + " set real_qty =isnull((select sum(qty) from t_im_sheet_barcode_qty where item_no = " + tableDetail + ".item_no and sheet_no=" + tableDetail + ".sheet_no),0) ";
                    sql_detail += "        where sheet_no ='{0}'";
                    sql_detail += "    END";
                    strSql.Add(string.Format(sql_detail, sheetno));

                }
                try
                {
                    // Returns true when ExecuteSqlTran reports a positive count; exceptions are
                    // passed on.
                    return Gfunc.db.ExecuteSqlTran(strSql) > 0;
                }
                catch (Exception E)
                {
                    throw E;
                }
                #endregion

            }
            else
            {
                return false;
            }
            #endregion
        }

        //取供应商信息t_bd_supcust_info
        public static DataTable GetSupcustInfo()
        {
            // Returns suppliers with supcust_flag 'S', excluding those with sale_way 'C', with
            // supplier numbers trimmed.
            return Gfunc.db.GetData(" select supcust_no=ltrim(rtrim(supcust_no)),sup_name from t_bd_supcust_info where supcust_flag='S' and sale_way <> 'C' ");
        }

        public static DataTable GetSupcustInfoNew()
        {
            // Returns the same supplier list without the sale_way filter, and adds sub_no.
            return Gfunc.db.GetData(" select supcust_no=ltrim(rtrim(supcust_no)),sup_name,sub_no from t_bd_supcust_info where supcust_flag='S'");
        }

        //取门店信息t_bd_branch_info
        public static DataTable GetBranchInfo(string branchno)
        {
            // "0000" lists every branch whose number is 6 characters long. Any other value is used
            // as a prefix, so "0001" lists the 6-character branches starting with 0001. The
            // initial empty DataTable is replaced in both cases.
            DataTable dt = new DataTable();
            if (branchno == "0000")
            {
                dt = Gfunc.db.GetData("  select branch_no=ltrim(rtrim(branch_no)),branch_name,property from t_bd_branch_info  where LEN(branch_no)=6");
            }
            else
            {
                dt = Gfunc.db.GetData("  select branch_no=ltrim(rtrim(branch_no)),branch_name,property from t_bd_branch_info  where LEN(branch_no)=6 and branch_no like @branch_no + '%'", new SqlParameter("@branch_no", branchno));
            }

            return dt;
        }

        //取商品组合信息
        public static string GetItemCombineSta(string itemNo)
        {
            // Returns combine_sta as text, or an empty string when the item is missing or the
            // value is null.
            string sql = "select combine_sta from t_bd_item_info where item_No=@item_no";
            DataTable dt = Gfunc.db.GetData(sql, new SqlParameter("@item_no", itemNo));
            object obj = (dt != null && dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value) ? dt.Rows[0][0] : null;
            if (obj == null)
            {
                return string.Empty;
            }
            else
            {
                return obj.ToString();
            }

        }
        //是否需要管理库存
        public static bool IsManageStock(string itemNo)
        {
            // itemNo may be either a barcode or an item number. If several rows match, only the
            // first is used. Returns true only for item_stock "1"; a missing item gives false.
            string sql = @"  select item_stock  from t_bd_item_info  WHERE item_no  in  
                        (select item_no from t_bd_item_barcode   WHERE item_barcode=@item_no)
                        OR item_no=@item_no ";
            DataTable dt = Gfunc.db.GetData(sql, new SqlParameter("@item_no", itemNo));
            object obj = (dt != null && dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value) ? dt.Rows[0][0] : null;
            if (obj == null)
            {
                return false;
            }
            else
            {
                return obj.ToString() == "1";
            }

        }

        public static DataTable GetAutoItems()
        {
            // Returns pairs of combined item and component, for combined items whose combine_sta
            // is '4'.
            string sql = "SELECT  cs.comb_item_no , cs.item_no FROM t_bd_item_combsplit cs INNER JOIN t_bd_item_info i ON cs.comb_item_no = i.item_no AND i.combine_sta = '4' ";
            return Gfunc.db.GetData(sql);
        }
        public static DataTable GetElementItems()
        {
            // Returns the item numbers whose combine_sta is 'A'.
            string sql = "SELECT item_no FROM t_bd_item_info WHERE combine_sta='A'";
            return Gfunc.db.GetData(sql);

        }
        public static DataTable GetKBItems()
        {
            // combine_sta '1' here is the same value the item list queries exclude.
            string sql = "SELECT item_no FROM t_bd_item_info WHERE combine_sta='1'";
            return Gfunc.db.GetData(sql);
        }
    }
}
