/*
 * Writes small tables to temporary .xls and .xlsx files with ExcelHelper and reads them back, both
 * from a path and from a stream. It checks column naming, blank-row skipping, and the error and
 * null cases. Each file gets a GUID name and is deleted in finally, even when an assert fails.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace JalviNo.CalteNo.Common.Tests
{
    public class ExcelTests
    {
        [Fact]
        public void Exported_sheet_reads_back_with_header_names_or_C_numbered_columns()
        {
            var table = new DataTable();
            table.Columns.Add("item_no", typeof(string));
            table.Columns.Add("price", typeof(decimal));
            table.Rows.Add("0001", 12.5m);
            // An all-blank row between two filled ones, which is expected to be left out when
            // read.
            table.Rows.Add(DBNull.Value, DBNull.Value);
            table.Rows.Add("0002", 3m);

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                ExcelHelper.GenerateExcel(table, path);

                DataTable withHeader = ExcelHelper.GetDataTable(path);
                Assert.Equal(new[] { "item_no", "price" }, new[] { withHeader.Columns[0].ColumnName, withHeader.Columns[1].ColumnName });
                // The all-blank row is skipped.
                Assert.Equal(2, withHeader.Rows.Count);
                Assert.Equal("0001", withHeader.Rows[0]["item_no"]);
                Assert.Equal(12.5m, SIConverter.TryDec(withHeader.Rows[0]["price"]));
                Assert.Equal("0002", withHeader.Rows[1]["item_no"]);

                // Without the header flag, the columns are named C0, C1 and the header line
                // becomes row 0. That gives three rows (header, 0001 and 0002), with the blank row
                // still skipped.
                DataTable noHeader = ExcelHelper.GetDataTable(path, false, null, false);
                Assert.Equal(3, noHeader.Rows.Count);
                Assert.Equal("item_no", noHeader.Rows[0]["C0"]);
                Assert.Equal("0001", noHeader.Rows[1]["C0"]);

                // A sheet name the file lacks is expected to throw, while a path with its
                // extension removed gives null instead.
                Assert.Throws<Exception>(() => ExcelHelper.GetDataTable(path, true, "NoSuchSheet"));
                Assert.Null(ExcelHelper.GetDataTable(Path.ChangeExtension(path, null)));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Uploaded_xlsx_with_an_unknown_content_type_is_read()
        {
            var table = new DataTable();
            table.Columns.Add("item_no", typeof(string));
            table.Rows.Add("0001");

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                ExcelHelper.GenerateExcelXLSX(table, path);
                using (FileStream upload = File.OpenRead(path))
                {
                    // The content type says nothing about the format, so reading must still
                    // succeed for an xlsx stream.
                    DataTable read = ExcelHelper.GetDataTable(upload, "application/octet-stream");
                    Assert.Equal("0001", read.Rows[0]["item_no"]);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
