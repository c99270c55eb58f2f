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
            PopButton button = new PopButton(this, box);
            button.ID = "btnCol" + ((GridViewEx)Control).Columns.IndexOf(this);
            cell.Controls.Add(button);
        }

        /// <summary>The "..." button, a Button (the pages' row code takes Controls[1] as a Button and may give it
        /// its own onclick); it only opens the window, never submits: the window's choice posts through the box.
        /// The text box's client id is known when the row renders.</summary>
        private sealed class PopButton : Button
        {
            private readonly EditClickCellField _field;
            private readonly TextBox _box;

            public PopButton(EditClickCellField field, TextBox box)
            {
                _field = field;
                _box = box;
                Text = "...";
            }

            protected override void Render(HtmlTextWriter writer)
            {
                string onclick = Attributes["onclick"];
                if (string.IsNullOrEmpty(onclick))
                    onclick = "PopWindow('" + HttpUtility.JavaScriptStringEncode(_field.BtnURL) + "','"
                        + HttpUtility.JavaScriptStringEncode(_field.OpenParam) + "','" + _box.ClientID + "');";
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onclick);
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
        }
    }
}
