/*
 * Gives a TemplateField the same ViewState-backed IDataField settings as BoundFieldEx. After the
 * base has built a cell, it may overwrite a data cell's text with a running row number, offset by
 * the owning GridViewEx.
 */
using System.Globalization;
using System.Web.UI.WebControls;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 模板列: a TemplateField that carries the IDataField settings. A row-number column (ColFlag 1, "行号")
    /// without an ItemTemplate writes each row's number, counted over the grid's pages.
    /// </summary>
    public class TemplateFieldEx : TemplateField, IDataField
    {
        public TemplateFieldEx()
        {
            HeaderStyle.Width = DataFieldState.DefaultWidth;
        }

        public string ColName { get { return DataFieldState.Get(ViewState, "ColName", string.Empty); } set { ViewState["ColName"] = value; } }
        /// <summary>
        /// Maps straight to Visible, as in BoundFieldEx.
        /// </summary>
        public bool ColVisible { get { return Visible; } set { Visible = value; } }
        public bool PrtVisible { get { return DataFieldState.Get(ViewState, "PrtVisible", true); } set { ViewState["PrtVisible"] = value; } }
        public GlobalFormatType GlobalFormat { get { return DataFieldState.Get(ViewState, "GlobalFormat", GlobalFormatType.None); } set { ViewState["GlobalFormat"] = value; } }
        public string GlobalFormatString { get { return DataFieldState.Get(ViewState, "GlobalFormatString", string.Empty); } set { ViewState["GlobalFormatString"] = value; } }
        public PriceGrantType PriceGrant { get { return DataFieldState.Get(ViewState, "PriceGrant", PriceGrantType.None); } set { ViewState["PriceGrant"] = value; } }
        public int ColFlag { get { return DataFieldState.Get(ViewState, "ColFlag", 0); } set { ViewState["ColFlag"] = value; } }
        public bool IsSum { get { return DataFieldState.Get(ViewState, "IsSum", false); } set { ViewState["IsSum"] = value; } }
        public decimal SumDec { get { return DataFieldState.Get(ViewState, "SumDec", 0m); } set { ViewState["SumDec"] = value; } }

        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
        {
            // The base runs first so any template content is in place before the row-number check.
            base.InitializeCell(cell, cellType, rowState, rowIndex);
            GridViewEx grid = Control as GridViewEx;
            // Header, footer and pager cells are left alone; only data cells of a row-number
            // column with no ItemTemplate get a number.
            if (cellType == DataControlCellType.DataCell && ItemTemplate == null && ColFlag == 1 && rowIndex >= 0)
            {
                // When the field is not in a GridViewEx the offset is 0 and numbering starts at 1
                // on every page; example: BoundOffset 20 and rowIndex 4 write "25", with
                // invariant-culture digits.
                int offset = grid == null ? 0 : grid.BoundOffset;
                cell.Text = (offset + rowIndex + 1).ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
