using System.Data;

namespace WxMessageSend.Comm
{
    public static class DataTableTools
    {
        /// <summary>
        /// The rows of dt that match the filter (DataTable.Select syntax), as a new table with the same columns.
        /// </summary>
        public static DataTable Where(DataTable dt, string filter)
        {
            DataTable result = dt.Clone();
            foreach (DataRow dr in dt.Select(filter))
            {
                result.ImportRow(dr);
            }
            return result;
        }
    }
}
