/*
 * Static data-access helpers for documents, all running parameterised SQL through Gfunc.db. They
 * list open stocktake numbers, pass statement lists to ExecuteSqlTran, count a document and read
 * its approval flag, and test whether an item belongs to a class, brand or counter list. They also
 * read a document's item/quantity rows and check whether a bundled item may be stocked. Several
 * methods switch on the exact GlobalVar.AppVersion string to pick a table or a branch-prefix
 * length.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GarriVio.Mod;
using GarriVio.Com;
namespace GarriVio.Dal
{
    public class BillDal
    {
        /// <summary>
        /// 返回盘点流水数据 数据格式为 0000000001 后8位
        /// </summary>
        /// <returns></returns>
        public static DataTable GetPdBillNo()
        {
            // Returns only unapproved, uncompleted stocktakes whose oper_date lies between 30 days
            // back and one day ahead. The one column is unnamed, so callers must read it by index.
            string sql = "select right(rtrim(sheet_no),8) from t_im_check_init where approve_flag = '0' and com_flag = '0' "
                       + "and oper_date >=  dateadd(dd,-30,getdate()) and oper_date <= dateadd(dd,  1,getdate())";
            return Gfunc.db.GetData(sql);
        }

        public static DataTable GetPdBillNo(string branch_no)
        {
            string sql = "select right(rtrim(sheet_no),8) from t_im_check_init where approve_flag = '0' and com_flag = '0' "
                       + "and oper_date >=  dateadd(dd,-30,getdate()) and oper_date <= dateadd(dd,  1,getdate())";
            // Branches match on a shared prefix: 4 characters for most versions and 3 for one. For
            // example, with a 4-character rule, login branch "000102" matches rows whose branch_no
            // starts "0001". Other versions get no branch filter, and the parameter is then sent
            // but unused.
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
            {
                sql += " and left(branch_no,4) = left(@branch_no,4) ";
            }
            else if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3"))
            {
                sql += " and left(branch_no,3) = left(@branch_no,3) ";
            }
            else if (GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
                    || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
                     || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统")
                     || GlobalVar.AppVersion.Equals("思迅eShop服装5")
                     || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6")
                     || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5")
                     || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
            {
                sql += " and left(branch_no,4) = left(@branch_no,4) ";
            }

            DataTable dt = Gfunc.db.GetData(sql,
                new System.Data.SqlClient.SqlParameter("@branch_no", (object)branch_no ?? string.Empty));
            return dt;
        }
        /// <summary>
        /// 提交操作语句
        /// </summary>
        /// <param name="listCom"></param>
        /// <returns></returns>
        public static bool CommitListCom(List<CommandInfo> listCom)
        {
            int n = Gfunc.db.ExecuteSqlTran(listCom);
            
            return true;
        }
        /// <summary>
        /// 判断单据是否存在
        /// </summary>
        /// <returns>单据数量</returns>
        public static int ExistsBillNo(string sheetNo, string billType, ref string approveFlag)
        {
            int n = 0;
            string sql = string.Empty;
            // Version checks compare billType exactly, so lowercase codes match no branch. MO and
            // DO share the im master table.
            if (billType.Equals("PI") || billType.Equals("RO"))
            {   //进退补货
                // The grouping on approve_flag yields one row per flag value. Only the first row
                // read below supplies the count and the flag.
                sql = @"select count(*),approve_flag 
                    from t_pm_sheet_master where sheet_No = @sheet_No and trans_no = @trans_no group by approve_flag";
            }
            else if (billType.Equals("MO") || billType.Equals("DO"))
            {   //柜组调进调出
                sql = @"select count(*),approve_flag 
                    from t_im_sheet_master where sheet_No = @sheet_No and trans_no = @trans_no group by approve_flag";
            }
            else if (billType.Equals("SO"))    //小票
            {
                sql = @"select count(*),approve_flag 
                    from t_wm_sheet_master where sheet_No = @sheet_No and trans_no = @trans_no group by approve_flag";
            }
            else if (billType.Equals("CR"))    //盘点单
            {
                sql = @"select count(*),approve_flag 
                    from t_im_check_master where sheet_No = @sheet_No and trans_no = @trans_no group by approve_flag";
            }
            else if (billType.Equals("TP"))    //价格单 暂无数据
            {
            }
            
            using (SqlDataReader sdr = Gfunc.db.GetReader(sql,
                new System.Data.SqlClient.SqlParameter("@sheet_No", sheetNo),
                new System.Data.SqlClient.SqlParameter("@trans_no", billType)))
            {
                // With no row, the method returns 0 and leaves approveFlag as the caller passed
                // it.
                if (sdr.Read())
                {
                    n = Gfunc.ParseInt(sdr[0]);
                    approveFlag = sdr[1].ToString();
                }
                sdr.Close();
            }
            return n;
        }
        /// <summary>
        /// 货号是否属于分类
        /// </summary>
        /// <param name="flag">2柜台仓库 1分类 0品牌</param>
        /// <returns></returns>
        public static int CheckClsItem(string checkCls, string itemNo, int flag)
        {
            int n = 0;
            // A null or blank list returns 0 without querying.
            if (string.IsNullOrEmpty(checkCls) || checkCls.Trim() == "")
                return 0;
            // The list is wrapped in commas, so "01,0203" becomes ",01,0203,%". The SQL then tests
            // it against '%,' + code + ',%', which matches a code only as a whole comma-separated
            // entry.
            checkCls = "," + checkCls.Trim() + ",%";
            string sql = "";
            // Class and brand (flag 1 and 0) also try the value's first 4 and first 2 characters.
            // For example, item_clsno "020305" passes through its prefix "0203" against
            // ",01,0203,%". Any other flag compares only the full item_counter.
            if (flag == 1)
            {
                //采用left某,4 and 某2 and 某 要求赋值左对其(小类左对齐而非右对齐)，这样才能防止混淆
                sql = @"select count(*) from t_bd_item_info 
                                    where (item_no=@itemno) and (
                                        (@checkcls like '%,'+left(ltrim(rtrim(item_clsno)),4)+',%') 
                                        or(@checkcls like '%,'+left(ltrim(rtrim(item_clsno)),2)+',%')
                                        or(@checkcls like '%,'+ltrim(rtrim(item_clsno))+',%')             ) ";
            }
            else if (flag == 0)
            {
                sql = @"select count(*) from t_bd_item_info 
                                    where (item_no=@itemno) and (
                                        (@checkcls like '%,'+left(ltrim(rtrim(item_brand)),4)+',%') 
                                        or(@checkcls like '%,'+left(ltrim(rtrim(item_brand)),2)+',%')
                                        or(@checkcls like '%,'+ltrim(rtrim(item_brand))+',%')             ) ";
            }
            else
            {
                sql = @"select count(*)  from t_bd_item_info where item_no= @itemno and @checkcls like '%,'+ltrim(rtrim(item_counter))+',%'";
            }
            using (SqlDataReader sdr = Gfunc.db.GetReader(sql,
                new System.Data.SqlClient.SqlParameter("@itemno", itemNo),
                new System.Data.SqlClient.SqlParameter("@checkcls", checkCls)))
            {
                if (sdr.Read())
                {
                    n = Gfunc.ParseInt(sdr[0].ToString());
                }
                sdr.Close();
            }
            return n;


        }
        /// <summary>
        /// 获取单据明细
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="billType"></param>
        /// <returns></returns>
        public static DataTable GetDataDetail(string sheetNo, string billType)
        {
            string sql = string.Empty;
            // Each type reads item_no and real_qty from its own detail table. For MO/DO, one
            // version uses t_cm_sheet_detail instead.
            if (billType.Equals("PI") || billType.Equals("RO"))
            {   //进退补货
                sql = @"select item_no,real_qty from t_pm_sheet_detail where sheet_No=@sheet_no";
            }
            else if (billType.Equals("MO") || billType.Equals("DO"))
            {   //柜组调进调出
                if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3"))
                {
                    sql = @"select item_no,real_qty from t_cm_sheet_detail where sheet_No = @sheet_no";
                }
                else
                {
                    sql = @"select item_no,real_qty from t_im_sheet_detail where sheet_No = @sheet_no ";
                }
            }
            else if (billType.Equals("SO"))    //小票
            {
                sql = @"select item_no,real_qty from t_wm_sheet_detail where sheet_No = @sheet_no";
            }
            else if (billType.Equals("CR"))    //盘点单
            {
                sql = @"select item_no,real_qty from t_im_check_detail where sheet_No = @sheet_no";
            }
            else if (billType.Equals("TP"))    //价格单 暂无数据
            {
            }
            // For this version the barcode-quantity table replaces whatever was chosen above, for
            // every billType. Its columns are aliased to item_no and real_qty so callers see the
            // same shape.
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                sql = @"select item_barcode as item_no,qty as real_qty from t_im_sheet_barcode_qty where sheet_No=@sheet_no ";//将所有服装二维码都转成单据明细表
            DataTable dt = Gfunc.db.GetData(sql,
                new System.Data.SqlClient.SqlParameter("@sheet_no", sheetNo));
            // An empty result is returned as null, so callers must test for null rather than for
            // zero rows.
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                return null;
            }
            return dt;
        }

        /// <summary>
        /// 检查组包商品是否符合规则 商品进销存==1，或者商品进销存==0且合成状态==1
        /// </summary>
        /// <param name="item_no"></param>
        /// <returns>true 正确</returns>
        public static bool ValidaItemStock(string item_no)
        {
            if (!string.IsNullOrEmpty(item_no))
            {
                string sql = string.Empty;
                // isnull maps NULL columns to "0", so an item with no values counts as item_stock
                // 0 and combine_sta 0.
                sql = "select isnull(item_stock,'0'),isnull(combine_sta,'0') from t_bd_item_info where item_no=@item_no";

                DataTable dt = Gfunc.db.GetData(sql,
                    new System.Data.SqlClient.SqlParameter("@item_no", item_no));
                if (dt != null && dt.Rows.Count > 0)
                {
                    // True when item_stock is "1", or when it is "0" with combine_sta "1". It is
                    // false for any other pair, for an unknown item, or for a null or empty
                    // item_no.
                    if (dt.Rows[0][0].ToString() == "0" && dt.Rows[0][1].ToString() == "1")
                    {
                        return true;
                    }
                    else if (dt.Rows[0][0].ToString() == "1")
                    {
                        return true;
                    }
                }
            }
         
            return false;
        }

    }
}
