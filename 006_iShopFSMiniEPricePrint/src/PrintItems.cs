using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using iShopFSMini.EPrincPrintBiz;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// 待打印商品列表, bound to the main grid.
    /// </summary>
    public class PrintItemInfoList : BindingList<PrintItemInfo>
    {
        /// <summary>
        /// Adds one item per table row; each column fills the property of the same name (any case),
        /// DBNull and unknown columns are skipped.
        /// </summary>
        public void AddDataTableToValue(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                PrintItemInfo item = new PrintItemInfo();
                SetValues(item, row);
                Add(item);
            }
        }

        /// <summary>
        /// Fills an item from a row the same way.
        /// </summary>
        public static void SetValues(PrintItemInfo item, DataRow row)
        {
            foreach (DataColumn col in row.Table.Columns)
            {
                PropertyInfo prop = typeof(PrintItemInfo).GetProperty(col.ColumnName,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (prop == null || row[col] == DBNull.Value)
                    continue;
                object value = row[col];
                prop.SetValue(item, prop.PropertyType == typeof(string)
                    ? (value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : value.ToString().Trim())
                    : Convert.ChangeType(value, prop.PropertyType));
            }
        }
    }

    /// <summary>
    /// The one tag list of the process.
    /// </summary>
    public class PrintItems
    {
        public static readonly PrintItems Instance = new PrintItems();

        public PrintItemInfoList CurrentPrintItemInfoList { get; } = new PrintItemInfoList();
    }
}
