using System;
using System.Data;

namespace GarriVio.AccessBll
{
    /// <summary>
    /// Business-layer entry points for bills and scan records. Each method passes straight through
    /// to BillAccessDal with no checks of its own.
    /// </summary>
    public class BillAccessBll
    {
        /// <summary>
        /// 导入单号表
        /// </summary>
        /// <param name="dtBill"></param>
        /// <param name="showProcessMethod"></param>
        /// <returns></returns>
        public static bool ImportBillList(DataTable dtBill, SetProgressValueDelegate showProcessMethod)
        {
            // True once the import is committed; a failed import throws.
            return GarriVio.AccessDal.BillAccessDal.ImportBillList(dtBill, showProcessMethod);

        }
        /// <summary>
        /// 根据类型获取单据列表
        /// </summary>
        /// <param name="billType"></param>
        /// <returns></returns>
        public static DataTable GetBillListByType(string billType)
        {
            return GarriVio.AccessDal.BillAccessDal.GetBillListByType(billType);
        }
        /// <summary>
        /// 获取所有单据列表（当前几天）
        /// </summary>
        /// <param name="CurrentTime"></param>
        /// <returns></returns>
        public static DataTable GetAllSheetList(DateTime CurrentTime, DateTime endDateTime)
        {
            // The end date is inclusive: the DAL extends the range to the start of the following
            // day.
            return GarriVio.AccessDal.BillAccessDal.GetAllSheetList(CurrentTime, endDateTime);
        }
        /// <summary>
        /// 根据单号获取条码表
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="billType"></param>
        /// <returns></returns>
        public static DataTable GetBarcodesBySheetNo(string sheetNo, string billType)
        {
            return GarriVio.AccessDal.BillAccessDal.GetBarcodesBySheetNo(sheetNo, billType);
        }

        /// <summary>
        /// 获取单据详情【重扫】
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        public static DataTable GetSheetDetail(string sheetNo)
        {
            // Throws if sheetNo is null, because the DAL trims it before querying.
            return GarriVio.AccessDal.BillAccessDal.GetSheetDetail(sheetNo);
        }

        /// <summary>
        /// 获取单据详情【重扫】
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="nSubType"></param>
        /// <returns></returns>
        public static DataTable GetSheetDetail(string sheetNo, string nSubType)
        {
            return GarriVio.AccessDal.BillAccessDal.GetSheetDetail(sheetNo, nSubType);
        }

        /// <summary>
        /// Returns a record to pending. It only succeeds when the record is currently 'Y' or 'E'.
        /// </summary>
        public static bool UpdateBuseFlag(int ID)
        {
            return GarriVio.AccessDal.BillAccessDal.UpdateBuseFlag(ID);
        }
        /// <summary>
        /// 保存扫描信息
        /// </summary>
        /// <param name="cBillNo">单号</param>
        /// <param name="cBillType">类型</param>
        /// <returns></returns>
        public static bool UpdateBuseFlag(string cBillNo, string cBillType)
        {
            // Only pending records change. False means no pending record matched, including when
            // the bill was already saved.
            return GarriVio.AccessDal.BillAccessDal.UpdateBuseFlag(cBillNo, cBillType);
        }
        /// <summary>
        /// 保存过期日期信息
        /// </summary>
        /// <param name="cBillNo">单号</param>
        /// <param name="cBillType">类型</param>
        /// <returns></returns>
        public static bool UpdateBuseFlagExp(string cBillNo, string cBillType)
        {
            return GarriVio.AccessDal.BillAccessDal.UpdateBuseFlagExp(cBillNo, cBillType);
        }

        public static DataTable GetTPList()
        {
            return GarriVio.AccessDal.BillAccessDal.GetTPList();
        }
        /// <summary>
        /// Saves every pending TP record in one statement, including any added after GetTPList was
        /// read.
        /// </summary>
        public static bool UpdateTPBuseFlag()
        {
            return GarriVio.AccessDal.BillAccessDal.UpdateTPBuseFlag();
        }
    }
}
