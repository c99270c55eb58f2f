// Stands in for System.Web.DataVisualization (the ASP.NET Chart control; Mono has none): the Chart members the pages
// use. It draws no picture: it renders its titles, then each series' points as a plain table (X, Y), the Y values
// in the format of its chart area's Y axis labels.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    [ToolboxData("<{0}:Chart runat=\"server\"></{0}:Chart>")]
    public class Chart : WebControl
    {
        private readonly SeriesCollection _series = new SeriesCollection();
        private readonly TitleCollection _titles = new TitleCollection();
        private readonly ChartAreaCollection _chartAreas = new ChartAreaCollection();

        public Chart() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get { return _series; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TitleCollection Titles { get { return _titles; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartAreaCollection ChartAreas { get { return _chartAreas; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Title t in _titles)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(t.Text ?? "");
                writer.RenderEndTag();
            }
            foreach (Series s in _series)
            {
                ChartArea area = _chartAreas.FirstOrDefault(a => a.Name == s.ChartArea);
                string yFormat = area == null ? null : area.AxisY.LabelStyle.Format;
                writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                writer.RenderBeginTag(HtmlTextWriterTag.Caption);
                writer.WriteEncodedText(s.Name ?? "");
                writer.RenderEndTag();
                foreach (DataPoint p in s.Points)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    Cell(writer, p.LegendText ?? Convert.ToString(p.XValue, CultureInfo.CurrentCulture));
                    foreach (double y in p.YValues)
                        Cell(writer, y.ToString(yFormat, CultureInfo.CurrentCulture));
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }

        private static void Cell(HtmlTextWriter writer, string text)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.WriteEncodedText(text);
            writer.RenderEndTag();
        }
    }

    public enum SeriesChartType
    {
        /// <summary>
        /// Only three chart types exist here; the real enum has many more, such as Column, Line and
        /// Bar.
        /// </summary>
        FastLine,
        Pie,
        Radar
    }

    public class Series
    {
        private readonly Dictionary<string, string> _customProperties = new Dictionary<string, string>();

        public Series()
        {
            Points = new DataPointCollection();
            EmptyPointStyle = new DataPointCustomProperties();
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public string ChartArea { get; set; }
        public int BorderWidth { get; set; }
        public int ShadowOffset { get; set; }
        public string Label { get; set; }
        public string ToolTip { get; set; }
        public DataPointCustomProperties EmptyPointStyle { get; private set; }
        public DataPointCollection Points { get; private set; }

        /// <summary>A custom property such as "DrawingStyle".</summary>
        public string this[string name]
        {
            // Values set through this indexer are kept only in this dictionary and never rendered;
            // in the real control Series derives from DataPointCustomProperties, whose indexer and
            // CustomProperties string share one set of values.
            get { string v; return _customProperties.TryGetValue(name, out v) ? v : null; }
            set { _customProperties[name] = value; }
        }
    }

    public class DataPointCustomProperties
    {
        public string CustomProperties { get; set; }
    }

    public class DataPoint : DataPointCustomProperties
    {
        public DataPoint()
        {
            YValues = new double[] { 0 };
        }

        public object XValue { get; set; }
        public double[] YValues { get; set; }
        public string LegendText { get; set; }

        public void SetValueXY(object xValue, params object[] yValue)
        {
            XValue = xValue;
            YValues = yValue.Select(y => Convert.ToDouble(y, CultureInfo.InvariantCulture)).ToArray();
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>One point per item of the source: X from xField, Y from each comma-separated field of yFields.</summary>
        public void DataBind(Collections.IEnumerable dataSource, string xField, string yFields, string otherFields)
        {
            // otherFields is ignored here, while the real method binds the extra point properties
            // it names, such as Label or Tooltip.
            string[] ys = yFields.Split(',').Select(f => f.Trim()).ToArray();
            foreach (object item in dataSource)
            {
                DataPoint p = new DataPoint();
                p.SetValueXY(DataBinder.GetPropertyValue(item, xField),
                    ys.Select(f => { object v = DataBinder.GetPropertyValue(item, f); return v == null || v is DBNull ? (object)0d : v; }).ToArray());
                Add(p);
            }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
    }

    public class Title
    {
        public Title()
        {
        }

        public Title(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public System.Drawing.ContentAlignment Alignment { get; set; }
    }

    public class TitleCollection : Collection<Title>
    {
    }

    public class ChartArea
    {
        public ChartArea()
        {
            Area3DStyle = new ChartArea3DStyle();
            AxisX = new Axis();
            AxisY = new Axis();
        }

        public string Name { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartArea3DStyle Area3DStyle { get; private set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Axis AxisX { get; private set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Axis AxisY { get; private set; }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        public ChartArea this[string name]
        {
            get
            {
                ChartArea area = this.FirstOrDefault(a => a.Name == name);
                if (area == null)
                    throw new ArgumentException("The chart has no chart area named '" + name + "'.", "name");
                return area;
            }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartArea3DStyle
    {
        public bool IsClustered { get; set; }
        public bool IsRightAngleAxes { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Axis
    {
        public Axis()
        {
            LabelStyle = new LabelStyle();
        }

        public double Interval { get; set; }
        public int LineWidth { get; set; }
        public float LabelAutoFitMaxFontSize { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public LabelStyle LabelStyle { get; private set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LabelStyle
    {
        public string Format { get; set; }
    }
}
