/*
 * Writes a DataTable into a new worksheet of an .xlsx workbook at the given path using EPPlus.
 * Column names become the header row and the rows follow below it. DateTime columns get a
 * date-time number format, and every column is auto-fitted before the package is saved.
 */
using OfficeOpenXml;
using System;
using System.Data;
using System.IO;

namespace JalviNo.CalteNo.Common
{
    internal class EPPlusService : IExcel
    {
        /// <summary>
        /// 生成Excel
        /// </summary>
        /// <param name="data"></param>
        /// <param name="file">路径，必须以xlsx</param>
        /// <param name="sheetName">Sheet的名称</param>
        public void GenerateExcelXLSX(DataTable data, string file, string sheetName = "Sheet1")
        {
            FileInfo newFile = new FileInfo(file);

            using (ExcelPackage package = new ExcelPackage(newFile))
            {
                //Sheet1一般是系统默认
                ExcelWorksheet worksheet = package.Workbook.Worksheets.Add(sheetName);
                // With the header flag true, row 1 holds the column names and the data starts at
                // row 2, so each DataTable column keeps its position from column A onward.
                worksheet.Cells["A1"].LoadFromDataTable(data, true);

                int columIndex = 0;
                foreach (DataColumn dc in data.Columns)
                {
                    // The index is incremented before use because EPPlus column numbers start at
                    // 1, so the first DataTable column maps to Column(1).
                    columIndex++;
                    if (dc.DataType == typeof(DateTime))
                    {
                        worksheet.Column(columIndex).Style.Numberformat.Format = "yyyy-MM-dd HH:mm:ss";
                    }
                }

                //自适应宽度
                worksheet.Cells[worksheet.Dimension.Address].AutoFitColumns();

                package.Save();
            }
        }
    }
}
