using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 超链接列: a HyperLinkField that carries the IDataField settings and writes its link text with
    /// GlobalFormatString.
    /// </summary>
    public class HyperLinkFieldEx : HyperLinkField, IDataField
    {
        public HyperLinkFieldEx()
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

        /// <summary>
        /// Mono's HyperLinkField keeps the column descriptors of the first data-bound row for the field's life, so a
        /// grid bound again with another table fails (column does not belong to table); they are let go at each
        /// binding, as .NET's field does.
        /// </summary>
        public override bool Initialize(bool sortingEnabled, Control control)
        {
            foreach (string name in new[] { "textProperty", "urlProperties" })
                typeof(HyperLinkField).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(this, null);
            return base.Initialize(sortingEnabled, control);
        }

        protected override string FormatDataTextValue(object dataTextValue)
        {
            if (string.IsNullOrEmpty(GlobalFormatString))
                return base.FormatDataTextValue(dataTextValue);
            return DataFieldState.Format(dataTextValue, GlobalFormatString);
        }
    }
}
