using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 组合拆零单 (t_im_comb_split_master / t_im_comb_split_detail).
    /// </summary>
    public class IMCombSplitMasterBll
    {
        /// <summary>
        /// Empties the sheet being edited (its lines under the temporary number while it has one, as the sheet engine keeps
        /// them), when the page changes the item to combine or split.
        /// </summary>
        public int DeleteDetail(SheetBase sheet)
        {
            string sheetNo = string.IsNullOrEmpty(sheet.TempSheetNo) ? sheet.SheetNo : sheet.TempSheetNo;
            return DBHelper.ExecuteSql("DELETE FROM t_im_comb_split_detail WHERE sheet_no = @sheet_no", BdSql.P("@sheet_no", sheetNo ?? ""));
        }
    }
}
