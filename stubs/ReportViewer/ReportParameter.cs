// Stands in for Microsoft.Reporting.WebForms (ReportViewer, not served here): a report parameter (a name with its
// values) and the rendering warning type that LocalReport.Render hands back.
using System;
using System.Collections.Specialized;

namespace Microsoft.Reporting.WebForms
{
    [Serializable]
    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new StringCollection();
            Values.Add(value);
        }

        public string Name { get; set; }

        public StringCollection Values { get; private set; }
    }

    /// <summary>A rendering warning; the stand-in renderer gives none.</summary>
    [Serializable]
    public sealed class Warning
    {
        public string Message { get; set; }
    }
}
