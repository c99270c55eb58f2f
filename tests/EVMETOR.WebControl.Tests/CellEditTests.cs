/*
 * Binds a three-row grid with a plain item column and an editable qty column whose values are 1.5,
 * 3 and 4.5. Each test simulates a post by setting a cell's text box and raising its data-changed
 * event. The CellEdit handler the test adds decides whether the change reaches DtSource.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace EVMETOR.WebControl.Tests
{
    /// <summary>Cells the user changed, as the page's post hands them to the text boxes.</summary>
    public class CellEditTests
    {
        private readonly GridHost _host;
        /// <summary>
        /// Collects the arguments each CellEdit call receives, so a test can count how many edits
        /// were raised.
        /// </summary>
        private readonly List<GridViewCellEventArgs> _edits = new List<GridViewCellEventArgs>();

        public CellEditTests()
        {
            // The invariant culture makes decimals display and parse with a dot, as in "1.5".
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            GridViewEx grid = new GridViewEx { AutoGenerateColumns = false, PageSize = 10 };
            grid.Columns.Add(GridHost.Column("item_no"));
            grid.Columns.Add(new EditCellField { ColName = "qty", DataField = "qty", HeaderText = "qty" });
            _host = new GridHost(grid);
            grid.DtSource = GridHost.Items(3);
            grid.DataTableBing();
        }

        private TextBox Cell(int row)
        {
            // The qty column is cell 1, and its first control is the text box that EditCellField
            // places there.
            return (TextBox)_host.Grid.Rows[row].Cells[1].Controls[0];
        }

        private void Post(int row, string text)
        {
            TextBox box = Cell(row);
            box.Text = text;
            ((IPostBackDataHandler)box).RaisePostDataChangedEvent();
        }

        [Fact]
        public void CancelledEdit_PutsTheOldValueBack()
        {
            _host.Grid.CellEdit += (sender, e) => e.Cancel = true;

            Post(0, "7");

            // A cancelled edit restores 1.5 in the table and in the box, and IsChange stays false.
            Assert.Equal(1.5m, _host.Grid.DtSource.Rows[0]["qty"]);
            Assert.Equal("1.5", Cell(0).Text);
            Assert.False(_host.Grid.IsChange);
        }

        [Fact]
        public void BreakNow_LeavesTheOtherChangedCellsOfThePost()
        {
            _host.Grid.CellEdit += (sender, e) => { _edits.Add(e); e.BreakNow = true; };

            Post(0, "7");
            Post(2, "8");

            // After BreakNow on row 0, the later change to row 2 raises no event, and row 2 keeps
            // 4.5 (3 × 1.5).
            Assert.Single(_edits);
            Assert.Equal(4.5m, _host.Grid.DtSource.Rows[2]["qty"]);
        }

        [Fact]
        public void TextThatIsNoNumber_IsNotTaken()
        {
            _host.Grid.CellEdit += (sender, e) => _edits.Add(e);

            Post(0, "abc");

            // Text that does not parse as a number raises no CellEdit, and both the table and the
            // box keep 1.5.
            Assert.Empty(_edits);
            Assert.Equal(1.5m, _host.Grid.DtSource.Rows[0]["qty"]);
            Assert.Equal("1.5", Cell(0).Text);
        }

        [Fact]
        public void GridNotEditable_ShowsTheValuesAsText()
        {
            // With IsEidt false, a rebind writes the value as plain cell text with no text box.
            _host.Grid.IsEidt = false;
            _host.Grid.DataTableBing();

            Assert.Empty(_host.Grid.Rows[0].Cells[1].Controls);
            Assert.Equal("1.5", _host.Grid.Rows[0].Cells[1].Text);
        }
    }
}
