// Stands in for Microsoft.Reporting.WebForms (ReportViewer, not served here): a named data set of a report (a
// DataTable or a list of objects), and the collection the report and its subreport event carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Microsoft.Reporting.WebForms
{
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public object Value { get; set; }

        /// <summary>The data as a table: a DataTable as it is, a DataView's table, a list of objects by their public properties.</summary>
        internal DataTable ToTable()
        {
            if (Value is DataTable) return (DataTable)Value;
            if (Value is DataView) return ((DataView)Value).ToTable();
            if (Value is DataSet) return ((DataSet)Value).Tables.Count > 0 ? ((DataSet)Value).Tables[0] : new DataTable();
            DataTable table = new DataTable(Name);
            IEnumerable items = Value as IEnumerable;
            if (items == null)
                items = Value == null ? new object[0] : new[] { Value };
            PropertyDescriptor[] props = null;
            foreach (object item in items)
            {
                if (props == null)
                {
                    props = TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>().ToArray();
                    foreach (PropertyDescriptor p in props)
                        table.Columns.Add(p.Name, typeof(object));
                }
                table.Rows.Add(props.Select(p => p.GetValue(item) ?? DBNull.Value).ToArray());
            }
            return table;
        }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    /// <summary>Raised once for each subreport while the report is rendered; the handler adds the subreport's data.</summary>
    public sealed class SubreportProcessingEventArgs : EventArgs
    {
        internal SubreportProcessingEventArgs(string reportPath)
        {
            ReportPath = reportPath;
            DataSources = new ReportDataSourceCollection();
        }

        public string ReportPath { get; private set; }

        public ReportDataSourceCollection DataSources { get; private set; }
    }
}
