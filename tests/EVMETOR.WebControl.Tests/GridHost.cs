/*
 * A Page subclass that holds one GridViewEx with the id gvList, so the grid can be bound, sent
 * events and rendered in tests without a web server. It also supplies the sample Items table and a
 * BoundFieldEx factory.
 */
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;

namespace EVMETOR.WebControl.Tests
{
    /// <summary>A page holding one grid, rendered into a string outside a hosted site.</summary>
    public sealed class GridHost : Page
    {
        public GridHost(GridViewEx grid)
        {
            // Outside Page.Render there is no post to validate controls' events against.
            EnableEventValidation = false;
            Grid = grid;
            grid.ID = "gvList";
            Controls.Add(grid);
        }

        public GridViewEx Grid { get; private set; }

        /// <summary>
        /// Page's own version throws for a control that is not inside a server form. Leaving this
        /// empty lets RenderControl render the bare grid.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        public string Html()
        {
            StringWriter text = new StringWriter();
            // Only the grid is rendered, not the whole page.
            Grid.RenderControl(new HtmlTextWriter(text));
            return text.ToString();
        }

        public static DataTable Items(int count)
        {
            DataTable table = new DataTable();
            table.Columns.Add("item_no", typeof(string));
            table.Columns.Add("qty", typeof(decimal));
            for (int i = 1; i <= count; i++)
                table.Rows.Add("I" + i.ToString("00"), i * 1.5m);
            return table;
        }

        public static BoundFieldEx Column(string name)
        {
            // SortExpression is set to the column name so that header clicks can sort by it.
            return new BoundFieldEx { ColName = name, DataField = name, HeaderText = name, SortExpression = name };
        }
    }
}
