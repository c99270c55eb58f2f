// Stands in for Microsoft.Reporting.WebForms (ReportViewer, not served here): the report viewer control. It renders
// its local report as plain HTML: the display name, a table of the parameters, then one table per data source
// (column names as the header row).
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    [ToolboxData("<{0}:ReportViewer runat=\"server\"></{0}:ReportViewer>")]
    public class ReportViewer : WebControl
    {
        private readonly LocalReport _localReport = new LocalReport();

        public ReportViewer() : base(HtmlTextWriterTag.Div)
        {
            ShowExportControls = true;
            ShowPrintButton = true;
        }

        public LocalReport LocalReport { get { return _localReport; } }

        /// <summary>The stand-in has no export menu; the pages export through LocalReport.Render.</summary>
        public bool ShowExportControls { get; set; }

        /// <summary>When set, a print button (window.print()) is rendered above the report.</summary>
        public bool ShowPrintButton { get; set; }

        /// <summary>Back to an empty report: no definition, data sources, parameters or subreport handlers.</summary>
        public void Reset()
        {
            _localReport.Clear();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (ShowPrintButton)
                writer.Write("<div><input type=\"button\" value=\"Print\" onclick=\"window.print()\" /></div>");
            if (!string.IsNullOrEmpty(_localReport.DisplayName))
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H3);
                writer.WriteEncodedText(_localReport.DisplayName);
                writer.RenderEndTag();
            }
            if (_localReport.Parameters.Count > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "report-parameters");
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                foreach (ReportParameter p in _localReport.Parameters)
                    Row(writer, HtmlTextWriterTag.Td, new object[] { p.Name, string.Join(", ", p.Values.Cast<string>()) });
                writer.RenderEndTag();
            }
            foreach (KeyValuePair<string, DataTable> t in _localReport.CollectData())
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
                writer.AddAttribute("data-source", t.Key);
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                Row(writer, HtmlTextWriterTag.Th, t.Value.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName));
                foreach (DataRow dr in t.Value.Rows)
                    Row(writer, HtmlTextWriterTag.Td, dr.ItemArray);
                writer.RenderEndTag();
            }
        }

        private static void Row(HtmlTextWriter writer, HtmlTextWriterTag cellTag, IEnumerable<object> values)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (object v in values)
            {
                writer.RenderBeginTag(cellTag);
                writer.WriteEncodedText(v == null ? "" : v.ToString());
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
