using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 编辑列: a column whose cells are text boxes while the grid is editable (GridViewEx.IsEidt) and the
    /// column is not ReadOnly. The text box is the cell's first control; a changed text is written to the
    /// grid's DtSource row and raised as the grid's CellEdit. ByteCount limits the input's length and
    /// AutoPostBack posts the page when a cell is left changed.
    /// </summary>
    public class EditCellField : BoundFieldEx
    {
        public int ByteCount { get { return DataFieldState.Get(ViewState, "ByteCount", 0); } set { ViewState["ByteCount"] = value; } }
        public bool AutoPostBack { get { return DataFieldState.Get(ViewState, "AutoPostBack", false); } set { ViewState["AutoPostBack"] = value; } }

        protected virtual bool Editable
        {
            get
            {
                GridViewEx grid = Control as GridViewEx;
                return !ReadOnly && grid != null && grid.IsEidt;
            }
        }

        protected override void InitializeDataCell(DataControlFieldCell cell, DataControlRowState rowState)
        {
            if (!Editable)
            {
                base.InitializeDataCell(cell, rowState);
                return;
            }
            GridViewEx grid = (GridViewEx)Control;
            TextBox box = new TextBox();
            // An id of its own, so the box renders it and the pages' scripts find the box by its ClientID.
            box.ID = "txtCol" + grid.Columns.IndexOf(this);
            if (ByteCount > 0)
                box.MaxLength = ByteCount;
            box.AutoPostBack = AutoPostBack;
            box.DataBinding += delegate
            {
                box.Text = DataFieldState.Format(DataFieldState.Eval(box.NamingContainer, DataField), GlobalFormatString);
            };
            box.TextChanged += delegate
            {
                if (!grid.OnCellValueChanged(cell, box.Text))
                    box.Text = DataFieldState.Format(grid.CellValue(cell), GlobalFormatString);
            };
            cell.Controls.Add(box);
            AddEditControls(cell, box);
        }

        /// <summary>Controls that follow the cell's text box.</summary>
        protected virtual void AddEditControls(DataControlFieldCell cell, TextBox box)
        {
        }

        protected override void OnDataBindField(object sender, EventArgs e)
        {
            // A cell holding a text box binds through the text box's own DataBinding.
            Control bound = sender as Control;
            if (bound is TextBox || (bound != null && bound.Controls.Count > 0 && bound.Controls[0] is TextBox))
                return;
            base.OnDataBindField(sender, e);
        }
    }
}
