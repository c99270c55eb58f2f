using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Aspose.Cells;
using Enterprise.Tests.Shared;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The branch stock report's Excel export (ProCode_Stm_RptBranchStockQuery) through the Aspose.Cells stand-in
    /// (stubs/Aspose.Cells), read back with NPOI.
    /// </summary>
    public sealed class ExcelExportTests : IDisposable
    {
        private readonly SqlServerStandIn _server = SqlServerStandIn.Start();
        private readonly HostedSite _site;

        public ExcelExportTests()
        {
            _site = new HostedSite(HostedSite.SiteWebConfig(_server)
                .Replace("</httpHandlers>", "  <add verb=\"GET\" path=\"branchstock.axd\" type=\"" + typeof(BranchStockExport).AssemblyQualifiedName + "\" />\n    </httpHandlers>"));
        }

        public void Dispose()
        {
            _site.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// An operator without the purchase-price right (PriceRight "011") gets an .xls with the report's sheet, the
        /// column names as the header row, no 进价 column, and the quantities and prices in the default masks.
        /// </summary>
        [Fact]
        public void BranchStockExportIsAnXlsWithoutTheHiddenPriceColumn()
        {
            var headers = new Dictionary<string, string> { { "Cookie", HostedSite.LoginCookies("011") } };
            HostedSite.Answer answer = _site.Send("GET", "branchstock.axd", headers, null);

            Assert.True(answer.Status == 200, answer.Text);
            Assert.Equal("application/vnd.ms-excel", answer.Headers["Content-Type"].Split(';')[0]);
            Assert.Contains("Information1001.xls", answer.Headers["Content-Disposition"]);

            var book = new HSSFWorkbook(new MemoryStream(answer.Body));
            ISheet sheet = book.GetSheetAt(0);
            Assert.Equal("门店库存分布报表", sheet.SheetName);
            Assert.Equal(new[] { "货号", "品名", "零售价", "库存数量" }, sheet.GetRow(0).Cells.Select(c => c.StringCellValue).ToArray());
            Assert.Equal(new[] { "000101", "可乐", "1,234.50", "1,234,567" }, sheet.GetRow(1).Cells.Select(c => c.StringCellValue).ToArray());
            Assert.Equal(2, sheet.LastRowNum);
            Assert.Equal("Tahoma", book.GetFontAt(0).FontName);
        }

        /// <summary>
        /// The export step of the report's query button (btnQuery_Click) for the rows its query returned: the page's
        /// own CreateStaticData fills the workbook, which is then sent as the page sends it.
        /// </summary>
        public sealed class BranchStockExport : IHttpHandler, IRequiresSessionState
        {
            public bool IsReusable { get { return false; } }

            public void ProcessRequest(HttpContext context)
            {
                var dt = new DataTable();
                dt.Columns.Add("货号");
                dt.Columns.Add("品名");
                dt.Columns.Add("进价", typeof(decimal));
                dt.Columns.Add("零售价", typeof(decimal));
                dt.Columns.Add("库存数量", typeof(decimal));
                dt.Rows.Add("000101", "可乐", 2.4m, 1234.5m, 1234567.4m);
                dt.Rows.Add("000102", "雪碧", 2m, 3m, 12m);

                var page = new ProCode_Stm_RptBranchStockQuery();
                Workbook book = new Workbook();
                Aspose.Cells.Style st = book.DefaultStyle;
                st.Font.Name = "Tahoma";
                book.DefaultStyle = st;
                typeof(ProCode_Stm_RptBranchStockQuery).GetMethod("CreateStaticData", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(page, new object[] { book, dt });
                book.Save("Information" + BasePage.GVar.OperId + ".xls", FileFormatType.Excel2003, SaveType.OpenInExcel, context.Response);
            }
        }
    }
}
