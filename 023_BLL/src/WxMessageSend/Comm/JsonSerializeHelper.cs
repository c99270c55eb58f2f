/*
 * Turns objects into JSON text with JavaScriptSerializer. A DataTable is first flattened into one
 * dictionary per row, keyed by column name, so each row becomes a plain object.
 */
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;

namespace WxMessageSend.Comm
{
    /// <summary>
    /// JSON text of an object; a DataTable becomes an array with one object per row.
    /// </summary>
    public class JsonSerializeHelper
    {
        public string Serialize(object obj)
        {
            return new JavaScriptSerializer().Serialize(obj);
        }

        public string Serialize(DataTable dt)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            foreach (DataRow dr in dt.Rows)
            {
                Dictionary<string, object> row = new Dictionary<string, object>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // DBNull becomes null so the field is written as JSON null; an empty table
                    // gives [].
                    row[dc.ColumnName] = dr[dc] == System.DBNull.Value ? null : dr[dc];
                }
                rows.Add(row);
            }
            return new JavaScriptSerializer().Serialize(rows);
        }
    }
}
