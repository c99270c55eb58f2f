/*
 * Reads an NPOI worksheet into a DataTable whose columns are all typed object. One pass finds the
 * widest row, and the columns are named from the header row or by position. Each later row is
 * converted cell by cell through GetCellValue, and rows that IsEmptyRow finds empty, before or
 * after conversion, are skipped.
 */
using NPOI.SS.UserModel;
using System;
using System.Data;

namespace JalviNo.CalteNo.Common
{
    public partial class ExcelHelper
    {
        /// <summary>
        /// 工作表读到DataTable: 有列头时首行为列名, 否则列名为 C0, C1, ...; 空行跳过
        /// </summary>
        /// <param name="sheet">工作表</param>
        /// <param name="hasColumnHeader">首行是否为列头</param>
        /// <param name="isU8">U8格式(没有调用方传 true, 读法相同)</param>
        private static DataTable GetDataTable(ISheet sheet, bool hasColumnHeader, bool isU8)
        {
            DataTable dt = new DataTable(sheet.SheetName);
            int firstRowNum = sheet.FirstRowNum;
            int colCount = 0;
            // Rows may be absent or differ in width, so the column count is the largest
            // LastCellNum; e.g. rows of 3 and 5 cells give columns 0 to 4.
            for (int i = firstRowNum; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row != null && row.LastCellNum > colCount)
                {
                    colCount = row.LastCellNum;
                }
            }

            IRow headerRow = hasColumnHeader ? sheet.GetRow(firstRowNum) : null;
            for (int j = 0; j < colCount; j++)
            {
                string colName = "C" + j;
                if (headerRow != null)
                {
                    ICell cell = headerRow.GetCell(j);
                    string title = cell == null ? string.Empty : cell.ToString().Trim();
                    // A blank or repeated header keeps the positional name, e.g. headers Name,
                    // blank, Name become Name, C1, C2.
                    if (!string.IsNullOrEmpty(title) && !dt.Columns.Contains(title))
                    {
                        colName = title;
                    }
                }
                dt.Columns.Add(colName, typeof(object));
            }

            // With a header the data starts one row below it, so the header row never becomes a
            // data row.
            for (int i = hasColumnHeader ? firstRowNum + 1 : firstRowNum; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row == null || IsEmptyRow(row))
                {
                    continue;
                }
                DataRow dr = dt.NewRow();
                for (int j = 0; j < colCount; j++)
                {
                    dr[j] = GetCellValue(row.GetCell(j), dt.Columns[j].DataType);
                }
                if (!IsEmptyRow(dr, colCount))
                {
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
    }
}
