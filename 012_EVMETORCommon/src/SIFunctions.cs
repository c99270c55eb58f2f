namespace EVMETOR.Common
{
    /// <summary>
    /// 公共函数 of the pages.
    /// </summary>
    public class SIFunctions
    {
        /// <summary>
        /// A sheet number as the pages show it: type and store, date (yyMMdd) and sequence (4 digits)
        /// joined with '-' (e.g. PO0001-240105-0042); shorter text stays as it is.
        /// </summary>
        public static string FormatSheetNo(string sheetNo)
        {
            if (string.IsNullOrEmpty(sheetNo) || sheetNo.Length <= 10 || sheetNo.Contains("-"))
            {
                return sheetNo;
            }
            int n = sheetNo.Length;
            return sheetNo.Substring(0, n - 10) + "-" + sheetNo.Substring(n - 10, 6) + "-" + sheetNo.Substring(n - 4);
        }
    }
}
