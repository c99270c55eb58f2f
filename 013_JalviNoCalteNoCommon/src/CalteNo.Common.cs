/*
 * Declares writing a DataTable to an XLSX file, sheet name defaulting to "Sheet1".
 */
using System.Data;

namespace JalviNo.CalteNo.Common
{
    internal interface IExcel
    {
        void GenerateExcelXLSX(DataTable data, string file, string sheetName = "Sheet1");
    }
}
