// Stands in for Microsoft.Reporting.WebForms (ReportViewer, not served here): a local report. The stand-in renders
// no RDLC layout: a report is its parameters and the rows of its data sources (its own, then each subreport's as the
// SubreportProcessing handler supplies them), shown as plain HTML tables by ReportViewer and written as the same
// rows into an .xls file (through NPOI) by Render("Excel").
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Reporting.WebForms
{
    public sealed class LocalReport
    {
        private readonly List<ReportParameter> _parameters = new List<ReportParameter>();
        private readonly Dictionary<string, string> _subreports = new Dictionary<string, string>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public ReportDataSourceCollection DataSources { get; private set; }

        public string DisplayName { get; set; }

        public bool EnableExternalImages { get; set; }

        /// <summary>The RDLC text of the main report, as loaded.</summary>
        internal string ReportDefinition { get; private set; }

        public event SubreportProcessingEventHandler SubreportProcessing;

        public void LoadReportDefinition(TextReader report)
        {
            ReportDefinition = report.ReadToEnd();
        }

        public void LoadSubreportDefinition(string reportName, TextReader report)
        {
            _subreports[reportName] = report.ReadToEnd();
        }

        /// <summary>Sets the values of the named parameters (a parameter set again replaces the earlier values).</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter p in parameters)
            {
                _parameters.RemoveAll(x => x.Name == p.Name);
                _parameters.Add(p);
            }
        }

        /// <summary>The stand-in keeps no rendered copy, so there is nothing to throw away.</summary>
        public void Refresh()
        {
        }

        internal IList<ReportParameter> Parameters { get { return _parameters; } }

        /// <summary>The report's tables: its own data sources, then those each subreport's handler adds.</summary>
        internal List<KeyValuePair<string, DataTable>> CollectData()
        {
            List<KeyValuePair<string, DataTable>> tables = DataSources
                .Select(d => new KeyValuePair<string, DataTable>(d.Name, d.ToTable())).ToList();
            foreach (string name in _subreports.Keys)
            {
                SubreportProcessingEventArgs e = new SubreportProcessingEventArgs(name);
                SubreportProcessingEventHandler handler = SubreportProcessing;
                if (handler != null) handler(this, e);
                tables.AddRange(e.DataSources.Select(d => new KeyValuePair<string, DataTable>(name + "/" + d.Name, d.ToTable())));
            }
            return tables;
        }

        internal void Clear()
        {
            DataSources.Clear();
            _parameters.Clear();
            _subreports.Clear();
            ReportDefinition = null;
            DisplayName = null;
            SubreportProcessing = null;
        }

        /// <summary>Renders the report in the named format. "Excel": one .xls sheet with the parameters as
        /// name/value rows, then each data table with its column names as a header row.</summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            if (!string.Equals(format, "Excel", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The stand-in report renders only \"Excel\", not \"" + format + "\".", "format");

            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet(string.IsNullOrEmpty(DisplayName) ? "Report" : SheetName(DisplayName));
            int r = 0;
            foreach (ReportParameter p in _parameters)
            {
                IRow row = sheet.CreateRow(r++);
                row.CreateCell(0).SetCellValue(p.Name);
                row.CreateCell(1).SetCellValue(string.Join(", ", p.Values.Cast<string>()));
            }
            foreach (KeyValuePair<string, DataTable> t in CollectData())
            {
                if (r > 0) r++;
                IRow header = sheet.CreateRow(r++);
                for (int c = 0; c < t.Value.Columns.Count; c++)
                    header.CreateCell(c).SetCellValue(t.Value.Columns[c].ColumnName);
                foreach (DataRow dr in t.Value.Rows)
                {
                    IRow row = sheet.CreateRow(r++);
                    for (int c = 0; c < t.Value.Columns.Count; c++)
                        SetValue(row.CreateCell(c), dr[c]);
                }
            }
            using (MemoryStream ms = new MemoryStream())
            {
                book.Write(ms);
                mimeType = "application/vnd.ms-excel";
                encoding = null;
                fileNameExtension = "xls";
                streams = new string[0];
                warnings = new Warning[0];
                return ms.ToArray();
            }
        }

        private static void SetValue(ICell cell, object value)
        {
            if (value == null || value is DBNull) return;
            if (value is DateTime) cell.SetCellValue(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
            else if (value is bool) cell.SetCellValue((bool)value);
            else if (value is IConvertible && !(value is string) && !(value is char)) cell.SetCellValue(Convert.ToDouble(value));
            else cell.SetCellValue(value.ToString());
        }

        private static string SheetName(string name)
        {
            foreach (char c in new[] { '\\', '/', '?', '*', '[', ']', ':' }) name = name.Replace(c, '_');
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }
    }
}
