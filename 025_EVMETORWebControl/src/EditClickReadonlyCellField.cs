using System.Web.UI;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 只读选择列: the read-only form of EditClickCellField. Its cells show the DataTextField value (the name
    /// of what DataField codes), never a text box; prints and exports take that column.
    /// </summary>
    public class EditClickReadonlyCellField : EditClickCellField
    {
        public string DataTextField { get { return DataFieldState.Get(ViewState, "DataTextField", string.Empty); } set { ViewState["DataTextField"] = value; } }

        protected override bool Editable
        {
            get { return false; }
        }

        protected override object GetValue(Control controlContainer)
        {
            if (string.IsNullOrEmpty(DataTextField))
                return base.GetValue(controlContainer);
            return DataFieldState.Eval(controlContainer, DataTextField);
        }
    }
}
