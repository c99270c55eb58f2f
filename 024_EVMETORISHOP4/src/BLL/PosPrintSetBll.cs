/*
 * Reads and saves each branch's counter print settings in t_sys_posprint_info. Saving tries an
 * update on branch_no and inserts a row only when nothing was updated, so the first save for a
 * branch creates its row and later saves overwrite it.
 */
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// POS开单打印: how a store's counter prints (t_sys_posprint_info: print_type 1 Windows printer, 2 serial
    /// port com_no; cutpaper_order the paper-cut characters).
    /// </summary>
    public class PosPrintSetBll
    {
        public DataTable GetPrintSetInfo(string branchNo)
        {
            // A null branchNo is sent as an empty string, so it only matches a row stored with an
            // empty branch_no.
            return DBHelper.GetData("select * from t_sys_posprint_info where branch_no = @branch_no", new SqlParameter("@branch_no", branchNo ?? string.Empty));
        }

        public bool SavePrintSetInfo(string branchNo, string printType, string comNo, string printerName, string cutOrder)
        {
            // Null optional values are stored as empty strings. branchNo and printType are passed
            // as given.
            var param = new[]
            {
                new SqlParameter("@branch_no", branchNo), new SqlParameter("@print_type", printType), new SqlParameter("@com_no", comNo ?? string.Empty),
                new SqlParameter("@printer_name", printerName ?? string.Empty), new SqlParameter("@cutpaper_order", cutOrder ?? string.Empty)
            };
            int rows = DBHelper.ExecuteSql("update t_sys_posprint_info set print_type = @print_type, com_no = @com_no, printer_name = @printer_name, "
                + "cutpaper_order = @cutpaper_order where branch_no = @branch_no", param);
            // No row updated means the branch has no settings yet, so the same values are
            // inserted.
            if (rows == 0)
            {
                rows = DBHelper.ExecuteSql("insert into t_sys_posprint_info (branch_no, print_type, com_no, printer_name, cutpaper_order) "
                    + "values (@branch_no, @print_type, @com_no, @printer_name, @cutpaper_order)", PagingHelper.Copy(param));
            }
            // The result is true when either the update or the insert wrote a row.
            return rows > 0;
        }
    }
}
