/*
 * Adds the IDataField settings to a BoundField and keeps each of them in the field's ViewState, so
 * they survive postbacks. When GlobalFormatString is set, it takes over value formatting from the
 * base class.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 数据绑定列: a BoundField that carries the IDataField settings and writes its values with
    /// GlobalFormatString.
    /// </summary>
    public class BoundFieldEx : BoundField, IDataField
    {
        public BoundFieldEx()
        {
            // Every new column starts at DataFieldState.DefaultWidth; a width set afterwards in
            // markup or code replaces it.
            HeaderStyle.Width = DataFieldState.DefaultWidth;
        }

        public string ColName { get { return DataFieldState.Get(ViewState, "ColName", string.Empty); } set { ViewState["ColName"] = value; } }
        /// <summary>
        /// Maps straight to Visible, so hiding the column and clearing ColVisible are the same
        /// switch.
        /// </summary>
        public bool ColVisible { get { return Visible; } set { Visible = value; } }
        public bool PrtVisible { get { return DataFieldState.Get(ViewState, "PrtVisible", true); } set { ViewState["PrtVisible"] = value; } }
        public GlobalFormatType GlobalFormat { get { return DataFieldState.Get(ViewState, "GlobalFormat", GlobalFormatType.None); } set { ViewState["GlobalFormat"] = value; } }
        public string GlobalFormatString { get { return DataFieldState.Get(ViewState, "GlobalFormatString", string.Empty); } set { ViewState["GlobalFormatString"] = value; } }
        public PriceGrantType PriceGrant { get { return DataFieldState.Get(ViewState, "PriceGrant", PriceGrantType.None); } set { ViewState["PriceGrant"] = value; } }
        public int ColFlag { get { return DataFieldState.Get(ViewState, "ColFlag", 0); } set { ViewState["ColFlag"] = value; } }
        public bool IsSum { get { return DataFieldState.Get(ViewState, "IsSum", false); } set { ViewState["IsSum"] = value; } }
        public decimal SumDec { get { return DataFieldState.Get(ViewState, "SumDec", 0m); } set { ViewState["SumDec"] = value; } }

        protected override string FormatDataValue(object dataValue, bool encode)
        {
            // With no GlobalFormatString the base formatting applies; otherwise DataFormatString
            // is bypassed, and encode, which BoundField passes from its HtmlEncode setting,
            // decides whether the text is HTML-encoded.
            if (string.IsNullOrEmpty(GlobalFormatString))
                return base.FormatDataValue(dataValue, encode);
            string text = DataFieldState.Format(dataValue, GlobalFormatString);
            return encode ? HttpUtility.HtmlEncode(text) : text;
        }
    }
}
