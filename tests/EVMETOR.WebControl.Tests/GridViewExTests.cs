/*
 * Drives GridViewEx directly: the Bind event as its data source, paging and the pager's count
 * text, PageDataUpdate as a veto on changing page, column sums in the footer, header sorting kept
 * in Attributes, and ResetEmptyData. Twelve sample rows at 5 per page make three pages.
 */
using System.Data;
using System.Globalization;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace EVMETOR.WebControl.Tests
{
    public class GridViewExTests
    {
        public GridViewExTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static GridHost Host(int pageSize)
        {
            GridViewEx grid = new GridViewEx { AutoGenerateColumns = false, PageSize = pageSize };
            grid.Columns.Add(GridHost.Column("item_no"));
            grid.Columns.Add(GridHost.Column("qty"));
            return new GridHost(grid);
        }

        [Fact]
        public void DataTableBing_ShowsTheRowsTheBindHandlerQueries_OnePageAtATime()
        {
            GridHost host = Host(5);
            int binds = 0;
            // DataTableBing raises Bind once; the handler supplies all 12 rows and the grid shows
            // only the first 5.
            host.Grid.Bind += delegate { binds++; host.Grid.DtSource = GridHost.Items(12); };

            host.Grid.DataTableBing();
            string html = host.Html();

            Assert.Equal(1, binds);
            Assert.Equal(12, host.Grid.RowCount);
            Assert.Equal(5, host.Grid.Rows.Count);
            Assert.Contains(">I01<", html);
            Assert.Contains(">I05<", html);
            Assert.DoesNotContain(">I06<", html);
            // The pager text carries the total of 12 and page 1 of 3, since 12 rows at 5 per page
            // round up to 3 pages.
            Assert.Contains("共12条 第1/3页", html);
            Assert.Contains("Page$2", html);
        }

        [Fact]
        public void PagerPost_RefusedByPageDataUpdate_StaysOnThePage()
        {
            GridHost host = Host(5);
            host.Grid.DtSource = GridHost.Items(12);
            host.Grid.DataTableBing();
            // A handler that returns false stops the page change, so the index stays 0 and I01 is
            // still shown.
            host.Grid.PageDataUpdate += delegate { return false; };

            ((IPostBackEventHandler)host.Grid).RaisePostBackEvent("Page$2");

            Assert.Equal(0, host.Grid.CurrentPageIndex);
            Assert.Contains(">I01<", host.Html());
        }

        [Fact]
        public void OnePageOfALargerResult_IsShownWhole_WithTheTotalsTheQueryGave()
        {
            GridHost host = Host(5);
            BoundFieldEx qty = (BoundFieldEx)host.Grid.Columns[1];
            qty.IsSum = true;
            qty.GlobalFormatString = "0.00";
            // The page index is set before binding. The handler then returns only that page's rows
            // (I06 to I10) along with the full RowCount and sum, and the grid shows those rows
            // whole instead of paging them again.
            host.Grid.CurrentPageIndex = 1;
            host.Grid.Bind += delegate
            {
                // What ColumnsSetting.SetPagingModel writes back: the page's rows, all rows' count and sums.
                DataTable page = GridHost.Items(10);
                for (int i = 0; i < 5; i++)
                    page.Rows.RemoveAt(0);
                host.Grid.DtSource = page;
                host.Grid.RowCount = 12;
                qty.SumDec = 117m;
            };

            host.Grid.DataTableBing();
            string html = host.Html();

            Assert.Equal(5, host.Grid.Rows.Count);
            Assert.Contains(">I06<", html);
            Assert.Contains(">I10<", html);
            Assert.Contains("共12条 第2/3页", html);
            // The footer shows SumDec, the sum taken from the query, in GlobalFormatString "0.00".
            Assert.Equal("117.00", host.Grid.FooterRow.Cells[1].Text);
        }

        [Fact]
        public void DataSumRefresh_TotalsTheRowsOfDtSource_InTheFooter()
        {
            GridHost host = Host(5);
            BoundFieldEx qty = (BoundFieldEx)host.Grid.Columns[1];
            qty.IsSum = true;
            host.Grid.DtSource = GridHost.Items(12);
            host.Grid.DataTableBing();
            // With no format string, the footer shows the decimal sum with the rows' single
            // decimal place: 117.0.
            Assert.Equal("117.0", host.Grid.FooterRow.Cells[1].Text);

            host.Grid.DtSource.Rows.Add("I13", 3m);
            // DataSumRefresh totals DtSource again after the added row: 117 + 3 = 120.
            host.Grid.DataSumRefresh();

            Assert.Equal(120m, qty.SumDec);
            Assert.Equal("120.0", host.Grid.FooterRow.Cells[1].Text);
        }

        [Fact]
        public void HeaderClick_KeepsTheSortForThePage_AndSortsDtSourceWhenNoHandlerQueries()
        {
            GridHost host = Host(20);
            host.Grid.AllowSorting = true;
            host.Grid.DtSource = GridHost.Items(3);
            host.Grid.DataTableBing();
            // The header cell's control is the sort link. It is taken afresh before the second
            // click because sorting rebinds the grid.
            IPostBackEventHandler qtyHeader = (IPostBackEventHandler)host.Grid.HeaderRow.Cells[1].Controls[0];

            qtyHeader.RaisePostBackEvent(string.Empty);
            // The first click sorts ascending, and the grid keeps the column and direction in its
            // Attributes.
            Assert.Equal("qty", host.Grid.Attributes["SortExpression"]);
            Assert.Equal("ASC", host.Grid.Attributes["SortDirection"]);

            qtyHeader = (IPostBackEventHandler)host.Grid.HeaderRow.Cells[1].Controls[0];
            qtyHeader.RaisePostBackEvent(string.Empty);
            Assert.Equal("DESC", host.Grid.Attributes["SortDirection"]);
            // The second click on the same column turns the sort to descending. With no Bind
            // handler, DtSource itself is sorted, so I03 (qty 4.5) comes first.
            Assert.Equal("I03", host.Grid.DtSource.Rows[0]["item_no"]);
            Assert.Equal("I03", host.Grid.Rows[0].Cells[0].Text);
        }

        [Fact]
        public void ResetEmptyData_LeavesAnEmptyTableWithTheGridsColumns()
        {
            GridHost host = Host(5);

            host.Grid.ResetEmptyData();
            // Adding a row to the new table shows it has the grid's two columns, while RowCount
            // stays 0 and the header still renders.
            host.Grid.DtSource.Rows.Add("I01", "2");

            Assert.Equal(new[] { "item_no", "qty" }, new[] { host.Grid.DtSource.Columns[0].ColumnName, host.Grid.DtSource.Columns[1].ColumnName });
            Assert.Equal(0, host.Grid.RowCount);
            Assert.Contains(">item_no<", host.Html());
        }
    }
}
