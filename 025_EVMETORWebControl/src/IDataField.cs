using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 数据列: what every GridViewEx column carries besides its header. ColName is the column's id (stored in
    /// t_sys_columns, found by GridViewEx.GetColIndex), ColVisible shows or hides it, PrtVisible says whether
    /// prints and exports take it, GlobalFormat/GlobalFormatString how its values are written, PriceGrant the
    /// price right it needs, ColFlag its role (2 the check column, 1 or 3 the row-number column), and IsSum/SumDec
    /// its total in the grid's footer.
    /// </summary>
    public interface IDataField
    {
        string ColName { get; set; }
        bool ColVisible { get; set; }
        bool PrtVisible { get; set; }
        GlobalFormatType GlobalFormat { get; set; }
        string GlobalFormatString { get; set; }
        PriceGrantType PriceGrant { get; set; }
        int ColFlag { get; set; }
        bool IsSum { get; set; }
        decimal SumDec { get; set; }
    }

    /// <summary>The view-state keys and value formatting the column classes share.</summary>
    internal static class DataFieldState
    {
        /// <summary>
        /// The width of a column whose markup declares none: what 设置 (ColumnSet) shows, saves and restores for it, as
        /// ColumnsSetting.GetSettings gives a column stored without a width.
        /// </summary>
        public const int DefaultWidth = 100;

        public static T Get<T>(StateBag state, string key, T defaultValue)
        {
            object value = state[key];
            return value == null ? defaultValue : (T)value;
        }

        /// <summary>
        /// Writes a cell value with the column's format string: a .NET format ("N2", "yyyy-MM-dd") or a
        /// composite one ("{0:N2}"). Empty values give an empty text; text that holds a number is formatted as
        /// the number.
        /// </summary>
        public static string Format(object value, string format)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;
            if (string.IsNullOrEmpty(format))
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (format.Contains("{0"))
                return string.Format(CultureInfo.CurrentCulture, format, value);
            string text = value as string;
            if (text != null)
            {
                decimal number;
                if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                    return number.ToString(format, CultureInfo.CurrentCulture);
                return text;
            }
            IFormattable formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(format, CultureInfo.CurrentCulture)
                : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>The value a column's DataField holds for a row being bound.</summary>
        public static object Eval(Control container, string dataField)
        {
            object dataItem = DataBinder.GetDataItem(container);
            if (dataItem == null || string.IsNullOrEmpty(dataField))
                return null;
            return DataBinder.GetPropertyValue(dataItem, dataField);
        }
    }
}
