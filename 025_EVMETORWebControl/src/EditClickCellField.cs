using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 编辑选择列: an edit column whose text box is followed by a button that opens the selection window
    /// BtnURL with the window options OpenParam; the window writes its choice back into the text box
    /// (the site's PopWindow script).
    /// </summary>
    public class EditClickCellField : EditCellField
    {
        public string BtnURL { get { return DataFieldState.Get(ViewState, "BtnURL", string.Empty); } set { ViewState["BtnURL"] = value; } }
        public string OpenParam { get { return DataFieldState.Get(ViewState, "OpenParam", string.Empty); } set { ViewState["OpenParam"] = value; } }

        protected override void AddEditControls(DataControlFieldCell cell, TextBox box)
        {
            cell.Controls.Add(new PopButton(this, box));
        }

        /// <summary>The "..." button; the text box's client id is known when the row renders.</summary>
        private sealed class PopButton : Control
        {
            private readonly EditClickCellField _field;
            private readonly TextBox _box;

            public PopButton(EditClickCellField field, TextBox box)
            {
                _field = field;
                _box = box;
            }

            protected override void Render(HtmlTextWriter writer)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, "...");
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "PopWindow('" + HttpUtility.JavaScriptStringEncode(_field.BtnURL) + "','"
                    + HttpUtility.JavaScriptStringEncode(_field.OpenParam) + "','" + _box.ClientID + "');");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
        }
    }
}
