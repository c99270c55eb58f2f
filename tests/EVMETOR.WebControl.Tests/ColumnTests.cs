/*
 * Binds each column type alone into a GridHost grid and checks what its cells hold. The checks
 * cover formatted text, link text, a row number that runs on across pages, a text box with a
 * pop-up button, a read-only name, and a check box that writes back to its row. The invariant
 * culture fixes the formats to "," grouping and "." decimals.
 */
using System.Data;
using System.Globalization;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace EVMETOR.WebControl.Tests
{
    /// <summary>The column classes that do more than hold a setting.</summary>
    public class ColumnTests
    {
        public ColumnTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Builds a one-column grid, binds the rows through DataTableBing and returns the host. The
        /// pageSize argument lets the row-number test split the rows into pages.
        /// </summary>
        private static GridHost Bind(DataControlField field, DataTable rows, int pageSize = 10)
        {
            GridViewEx grid = new GridViewEx { AutoGenerateColumns = false, PageSize = pageSize };
            grid.Columns.Add(field);
            GridHost host = new GridHost(grid);
            grid.DtSource = rows;
            grid.DataTableBing();
            return host;
        }

        [Fact]
        public void BoundFieldEx_WritesValuesWithGlobalFormatString()
        {
            DataTable rows = GridHost.Items(1);
            rows.Rows[0]["qty"] = 1234.5m;

            GridHost host = Bind(new BoundFieldEx { ColName = "qty", DataField = "qty", GlobalFormatString = "N2" }, rows);

            // N2 under the invariant culture turns 1234.5 into "1,234.50".
            Assert.Equal("1,234.50", host.Grid.Rows[0].Cells[0].Text);
        }

        [Fact]
        public void HyperLinkFieldEx_WritesItsLinkTextWithGlobalFormatString()
        {
            GridHost host = Bind(new HyperLinkFieldEx { ColName = "qty", DataTextField = "qty", GlobalFormatString = "0.000" }, GridHost.Items(1));

            // Items(1) gives qty 1.5, which "0.000" writes as "1.500".
            Assert.Equal("1.500", ((HyperLink)host.Grid.Rows[0].Cells[0].Controls[0]).Text);
        }

        [Fact]
        public void TemplateFieldEx_RowNumberColumn_CountsOverThePages()
        {
            GridHost host = Bind(new TemplateFieldEx { ColName = "row_number", ColFlag = 1 }, GridHost.Items(12), 5);

            ((IPostBackEventHandler)host.Grid).RaisePostBackEvent("Page$2");

            // After "Page$2" moves the grid to page index 1 with 5 rows per page, numbering runs
            // on from the previous page. The first row shows 1×5+0+1 = 6 and the fifth row shows
            // 10.
            Assert.Equal("6", host.Grid.Rows[0].Cells[0].Text);
            Assert.Equal("10", host.Grid.Rows[4].Cells[0].Text);
        }

        [Fact]
        public void EditClickCellField_ButtonOpensBtnUrlForTheCellsTextBox()
        {
            GridHost host = Bind(new EditClickCellField { ColName = "item_no", DataField = "item_no", BtnURL = "/CommonPage/ItemSelect.aspx?x=1", OpenParam = "600,400" }, GridHost.Items(1));

            // Decoding turns the rendered entities back into plain quotes, so the checks below can
            // use them.
            string html = System.Web.HttpUtility.HtmlDecode(host.Html());

            TextBox box = (TextBox)host.Grid.Rows[0].Cells[0].Controls[0];
            Assert.Equal("I01", box.Text);
            Assert.Contains("id=\"" + box.ClientID + "\"", html);
            // The button's script passes BtnURL, OpenParam and the text box's client id to
            // PopWindow.
            Assert.Contains("PopWindow('/CommonPage/ItemSelect.aspx?x=1','600,400','" + box.ClientID + "');", html);
        }

        [Fact]
        public void EditClickReadonlyCellField_ShowsTheDataTextFieldValue()
        {
            DataTable rows = GridHost.Items(1);
            rows.Columns.Add("item_name");
            rows.Rows[0]["item_name"] = "苹果";

            GridHost host = Bind(new EditClickReadonlyCellField { ColName = "item_no", DataField = "item_no", DataTextField = "item_name" }, rows);

            // The cell has no controls, and its text comes from DataTextField (item_name) rather
            // than from DataField.
            Assert.Empty(host.Grid.Rows[0].Cells[0].Controls);
            Assert.Equal("苹果", host.Grid.Rows[0].Cells[0].Text);
        }

        [Fact]
        public void CheckBoxFieldEx_ChecksFromTheRow_AndWritesTheChangeBack()
        {
            DataTable rows = GridHost.Items(2);
            rows.Columns.Add("chkItem", typeof(string));
            rows.Rows[0]["chkItem"] = "1";
            rows.Rows[1]["chkItem"] = "0";
            CheckBoxFieldEx field = new CheckBoxFieldEx { ColName = "chkItem", DataField = "chkItem", ColFlag = 2 };
            GridHost host = Bind(field, rows);
            CheckBox first = (CheckBox)host.Grid.Rows[0].Cells[0].Controls[0];
            CheckBox second = (CheckBox)host.Grid.Rows[1].Cells[0].Controls[0];
            Assert.True(first.Checked);
            Assert.False(second.Checked);
            // The header cell gets a check box of its own.
            Assert.IsType<CheckBox>(host.Grid.HeaderRow.Cells[0].Controls[0]);

            second.Checked = true;
            ((IPostBackDataHandler)second).RaisePostDataChangedEvent();
            // Checking the second box and raising its change writes "1" into that row's chkItem.
            Assert.Equal("1", host.Grid.DtSource.Rows[1]["chkItem"]);

            field.Enabled = false;
            host.Grid.DataTableBing();
            // With Enabled false, a rebind renders the boxes disabled.
            Assert.False(((CheckBox)host.Grid.Rows[0].Cells[0].Controls[0]).Enabled);
        }
    }
}
