using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 勾选列: a check box in each row (ColFlag 2 is the rows' selection column, whose header is a 全选 check box
    /// the pages read as "all rows chosen"). A box is checked when its DataField holds "1" or true, can be changed
    /// while Enabled and the grid editable, and a change is written to the grid's DtSource row and raised as the
    /// grid's CellEdit, as an edit column's text is.
    /// </summary>
    public class CheckBoxFieldEx : CheckBoxField, IDataField
    {
        public CheckBoxFieldEx()
        {
            HeaderStyle.Width = DataFieldState.DefaultWidth;
        }

        public string ColName { get { return DataFieldState.Get(ViewState, "ColName", string.Empty); } set { ViewState["ColName"] = value; } }
        public bool ColVisible { get { return Visible; } set { Visible = value; } }
        public bool PrtVisible { get { return DataFieldState.Get(ViewState, "PrtVisible", true); } set { ViewState["PrtVisible"] = value; } }
        public GlobalFormatType GlobalFormat { get { return DataFieldState.Get(ViewState, "GlobalFormat", GlobalFormatType.None); } set { ViewState["GlobalFormat"] = value; } }
        public string GlobalFormatString { get { return DataFieldState.Get(ViewState, "GlobalFormatString", string.Empty); } set { ViewState["GlobalFormatString"] = value; } }
        public PriceGrantType PriceGrant { get { return DataFieldState.Get(ViewState, "PriceGrant", PriceGrantType.None); } set { ViewState["PriceGrant"] = value; } }
        public int ColFlag { get { return DataFieldState.Get(ViewState, "ColFlag", 0); } set { ViewState["ColFlag"] = value; } }
        public bool IsSum { get { return DataFieldState.Get(ViewState, "IsSum", false); } set { ViewState["IsSum"] = value; } }
        public decimal SumDec { get { return DataFieldState.Get(ViewState, "SumDec", 0m); } set { ViewState["SumDec"] = value; } }

        public bool Enabled { get { return DataFieldState.Get(ViewState, "Enabled", true); } set { ViewState["Enabled"] = value; } }

        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
        {
            base.InitializeCell(cell, cellType, rowState, rowIndex);
            if (cellType == DataControlCellType.Header && ColFlag == 2)
                cell.Controls.AddAt(0, new CheckBox { ID = "chkAll", Text = HeaderText });
        }

        protected override void InitializeDataCell(DataControlFieldCell cell, DataControlRowState rowState)
        {
            GridViewEx grid = Control as GridViewEx;
            CheckBox box = new CheckBox();
            box.Enabled = Enabled && grid != null && grid.IsEidt;
            box.DataBinding += delegate
            {
                object value = DataFieldState.Eval(box.NamingContainer, DataField);
                box.Checked = value is bool ? (bool)value : Convert.ToString(value).Trim() == "1"
                    || string.Equals(Convert.ToString(value).Trim(), "true", StringComparison.OrdinalIgnoreCase);
            };
            if (grid != null)
            {
                box.CheckedChanged += delegate
                {
                    if (!grid.OnCellValueChanged(cell, box.Checked))
                        box.Checked = !box.Checked;
                };
            }
            cell.Controls.Add(box);
        }

        protected override void OnDataBindField(object sender, EventArgs e)
        {
            // The check box binds through its own DataBinding.
        }
    }
}
