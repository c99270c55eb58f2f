/*
 * Drives a pair of date-time text inputs and a radio list of preset periods. Choosing a preset
 * fills the begin input with a midnight time and the end input with 23:59:59. Page_Load fills the
 * inputs once on the first request from whichever preset is selected, and dpTotalDate_TextChanged
 * does the same through SetDate on later changes. Text and Text2 read and write the two input
 * values directly, and the width properties push their values into the inputs and the list.
 * ctlEnabled switches the inputs between an editable mode that opens a picker on focus and a
 * read-only greyed mode, and enables or disables the preset list to match.
 */
using System;
using System.Web.UI;


public partial class Controls_UCOperDateWithHMS : UserControl
{

    #region  usercontrol common properties
    /// <summary>
    /// 得到或设置时分秒日期选择器开始日期  
    /// </summary>
    public string Text
    {
        // Returns the raw string in the begin input, in whatever shape the picker or SetDate wrote
        // it, such as "yyyy-MM-dd HH:mm:ss"; nothing is parsed or validated here.
        get { return txtBeginDate.Value; }
        set { txtBeginDate.Value = value; }
    }
    /// <summary>
    /// 得到或设置时分秒日期选择器结束日期  
    /// </summary>
    public string Text2
    {
        // Works like Text, but on the end input.
        get { return txtEndDate.Value; }
        set { txtEndDate.Value = value; }
    }

    /// <summary>
    /// This default stays in the field only, because txtBeginDate.Size is set only when BeginWidth
    /// is assigned, so the markup's size applies until then. Size on an HTML text input counts
    /// characters, not pixels.
    /// </summary>
    private int _beginWidth = 100;
    /// <summary>
    /// 得到或设置时分秒日期选择器开始日期控件宽度
    /// </summary>
    public int BeginWidth
    {
        get { return _beginWidth; }
        set
        {
            _beginWidth = value;
            txtBeginDate.Size = _beginWidth;
        }
    }

    /// <summary>
    /// Like _beginWidth, this reaches txtEndDate.Size only through the EndWidth setter.
    /// </summary>
    private int _endWidth = 100;
    /// <summary>
    /// 得到或设置时分秒日期选择器结束日期控件宽度
    /// </summary>
    public int EndWidth
    {
        get { return _endWidth; }
        set
        {
            _endWidth = value;
            txtEndDate.Size = _endWidth;
        }
    }


    /// <summary>
    /// This is an ordinary field and is not kept across postbacks, so each new request starts at
    /// true unless the property is set again during that request.
    /// </summary>
    private bool _ctlEnabled = true;
    /// <summary>
    /// 得到或设置时分秒日期选择器控件可操作性
    /// </summary>
    public bool ctlEnabled
    {
        get
        {
            return _ctlEnabled;
        }
        set
        {
            _ctlEnabled = value;
            // The enabled branch clears the disabled state, reattaches the picker focus handler,
            // and removes the readonly attribute and grey background that the disabled branch
            // adds.
            if (_ctlEnabled)
            {
                //设置开始日期可操作性
                txtBeginDate.Disabled = false;
                txtEndDate.Disabled = false;
                txtBeginDate.Attributes.Remove("onfocus");
                txtBeginDate.Attributes.Remove("onfocus");
                // The focus handler opens the WdatePicker script with a year-month-day
                // hour:minute:second pattern, the same shape as the "yyyy-MM-dd HH:mm:ss" text
                // SetDate writes, so both sources fill the inputs alike.
                txtBeginDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D %h:%m:%s',true,'whyGreen');");
                txtEndDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D %h:%m:%s',true,'whyGreen');;");
                txtBeginDate.Attributes.Remove("readonly");
                txtEndDate.Attributes.Remove("readonly");
                txtBeginDate.Style.Remove("background");
                txtEndDate.Style.Remove("background");
                dpTotalDate.Enabled = true;
                // Returning here skips the disabling steps below.
                return;
            }
            //设置开始日期不可操作性
            txtBeginDate.Attributes.Add("onfocus", "return true;");
            txtEndDate.Attributes.Add("onfocus", "return true;");
            txtBeginDate.Attributes.Add("readonly", "readonly");
            txtEndDate.Attributes.Add("readonly", "readonly");
            txtBeginDate.Style.Add("background", "#ECE7D8");
            txtEndDate.Style.Add("background", "#ECE7D8");
            dpTotalDate.Enabled = false;
        }
    }

    /// <summary>
    /// Page_Load applies this default of 560 to dpTotalDate.Width on the first request; the int
    /// converts to a pixel Unit.
    /// </summary>
    private int _dpWidth = 560;
    /// <summary>
    /// 得到或设置“常用日期”下拉宽度
    /// </summary>
    public int dpWidth
    {
        get { return _dpWidth; }
        set
        {
            _dpWidth = value;
            dpTotalDate.Width = _dpWidth;
        }
    }

    #endregion


    /// <summary>
    /// Runs only on the first load. On postbacks the inputs keep their posted values, and a preset
    /// is reapplied only through dpTotalDate_TextChanged.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Applies the width even if dpWidth was never assigned.
            this.dpTotalDate.Width = this._dpWidth;
            // Uses whichever item the markup marks selected. If none is selected, SelectedValue is
            // empty, no case in SetDate matches, and both inputs stay as they are.
            SetDate();
        }

    }

    /// <summary>
    /// Maps the selected preset to begin and end strings. The presets are Chinese labels for today,
    /// yesterday, this week, last week, this month, last month, this quarter, last quarter, this
    /// year and last year. Every range is computed from DateTime.Now, the server's local clock. Any
    /// other value changes nothing.
    /// </summary>
    public void SetDate()
    {
        string str = this.dpTotalDate.SelectedValue;
        // DayOfWeek.ToString returns the English enum name whatever the culture, and the week
        // cases below compare against those names.
        string strWeek = DateTime.Now.DayOfWeek.ToString();
        string strYear = DateTime.Now.Year.ToString();
        // Month.ToString has no leading zero, so the month cases compare "1" through "12", and
        // padding is added only where a date string is built.
        string strMonth = DateTime.Now.Month.ToString();
        switch (str)
        {
            // Today: both bounds fall on the current day, from 00:00:00 to 23:59:59.
            case "今天":
                txtBeginDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";
                break;
            case "昨天":
                txtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00:00";
                txtEndDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 23:59:59";
                break;
            // This week starts on Monday, so the begin date steps back by the weekday's offset
            // from Monday. For example, on a Wednesday AddDays(-2) gives Monday, and on a Sunday
            // the start is six days back.
            case "本周":
                switch (strWeek)
                {
                    case "Monday":
                        txtBeginDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
                        break;
                    case "Tuesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00:00";
                        break;
                    case "Wednesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd")+ " 00:00:00" ;
                        break;
                    case "Thursday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd")+ " 00:00:00";
                        break;
                    case "Friday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-4).ToString("yyyy-MM-dd")+ " 00:00:00";
                        break;
                    case "Saturday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd")+ " 00:00:00";
                        break;
                    case "Sunday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd")+ " 00:00:00";
                        break;
                }
				// The end is today rather than the week's Sunday, so the range never runs past the
				// current day.
				txtEndDate.Value= DateTime.Now.ToString("yyyy-MM-dd")+" 23:59:59";
                break;
            // Last week is the full Monday-to-Sunday week before the current one. Begin is 7 plus
            // the offset days back and end is 1 plus the offset days back. For example, on a
            // Thursday (offset 3) begin is 10 days back, a Monday, and end is 4 days back, a
            // Sunday.
            case "上周":
                switch (DateTime.Now.DayOfWeek.ToString())
                {
                    case "Monday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd")+ " 00:00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")+ " 23:59:59";
                        break;
                    case "Tuesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-8).ToString("yyyy-MM-dd") +  " 00:00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd")+ " 23:59:59";
                        break;
                    case "Wednesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-9).ToString("yyyy-MM-dd")+ " 00:00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd")+ " 23:59:59";
                        break;
                    case "Thursday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd")+ " 00:00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-4).ToString("yyyy-MM-dd") + " 23:59:59";
                        break;
                    case "Friday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-11).ToString("yyyy-MM-dd")+ " 00:00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd")+ " 23:59:59";
                        break;
                    case "Saturday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-12).ToString("yyyy-MM-dd")+ " 00:00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd")+ " 23:59:59";
                        break;
                    case "Sunday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-13).ToString("yyyy-MM-dd") + " 00:00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd")+ " 23:59:59";
                        break;
                }
                break;
            // This month runs from the first day of the current month to today at 23:59:59.
            case "本月":
                switch (strMonth)
                {
                    case "1":
                    case "3":
                    case "5":
                    case "7":
                    case "8":
                    case "10":
                    case "12":
                        // Pads a single-digit month to two digits, so "3" becomes "03" and the
                        // parsed string reads as year-03-01.
                        strMonth = (strMonth.Length < 2 ? "0" + strMonth : strMonth);
                        txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                        break;
                    case "4":
                    case "6":
                    case "9":
                    case "11":
                        strMonth = (strMonth.Length < 2 ? "0" + strMonth : strMonth);
                        txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                        break;
                    case "2":
                        strMonth = (strMonth.Length < 2 ? "0" + strMonth : strMonth);
                        // Both branches produce the first of February, so the result is the same
                        // whichever way this test goes.
                        if ((Convert.ToInt32(strYear) % 4 == 0 && Convert.ToInt32(strYear) % 100 != 0) || Convert.ToInt32(strYear) % 400 == 0)
                        {
                            txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                        }
                        else
                        {
                            txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                        }
                        break;

                }

                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";
                break;
            // Last month covers the whole previous month, and the end day is chosen by that
            // month's length.
            case "上月":
                // Subtracting one in January gives 0, which the "0" case wraps to December of the
                // previous year. For example, in month 5 lastMonth becomes "4", is padded to "04",
                // and the range runs from 04-01 to 04-30.
                string lastMonth = (Int32.Parse(strMonth) - 1).ToString();
                switch (lastMonth)
                {
                    case "0":
                        lastMonth = "12";
                        txtBeginDate.Value =  DateTime.Parse((Int32.Parse(strYear) - 1).ToString() + "-" + lastMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                        txtEndDate.Value = DateTime.Parse((Int32.Parse(strYear) - 1).ToString() + "-" + lastMonth + "-31").ToString("yyyy-MM-dd") + " 23:59:59";
                        break;
                    case "1":
                    case "3":
                    case "5":
                    case "7":
                    case "8":
                    case "10":
                    case "12":
                        lastMonth = (lastMonth.Length < 2 ? "0" + lastMonth : lastMonth);
                        txtBeginDate.Value =  DateTime.Parse(strYear + "-" + lastMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-" + lastMonth + "-31").ToString("yyyy-MM-dd") + " 23:59:59";
                        break;
                    case "4":
                    case "6":
                    case "9":
                    case "11":
                        lastMonth = (lastMonth.Length < 2 ? "0" + lastMonth : lastMonth);
                        txtBeginDate.Value =  DateTime.Parse(strYear + "-" + lastMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                        txtEndDate.Value =  DateTime.Parse(strYear + "-" + lastMonth + "-30").ToString("yyyy-MM-dd") + " 23:59:59";
                        break;
                    case "2":
                        lastMonth = (lastMonth.Length < 2 ? "0" + lastMonth : lastMonth);
                        // Applies the Gregorian leap rule, divisible by 4 and not by 100, or
                        // divisible by 400, to end February on the 29th or the 28th. A year
                        // divisible by 400 gets 29, and one divisible by 100 but not by 400 gets
                        // 28.
                        if ((Convert.ToInt32(strYear) % 4 == 0 && Convert.ToInt32(strYear) % 100 != 0) || Convert.ToInt32(strYear) % 400 == 0)
                        {
                            txtBeginDate.Value =  DateTime.Parse(strYear + "-" + lastMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                            txtEndDate.Value =  DateTime.Parse(strYear + "-" + lastMonth + "-29").ToString("yyyy-MM-dd") + " 23:59:59";
                        }
                        else
                        {
                            txtBeginDate.Value =  DateTime.Parse(strYear + "-" + lastMonth + "-01").ToString("yyyy-MM-dd") + " 00:00:00";
                            txtEndDate.Value = DateTime.Parse(strYear + "-" + lastMonth + "-28").ToString("yyyy-MM-dd") + " 23:59:59";
                        }
                        break;

                }
                break;
            // This quarter starts on the first day of the quarter holding the current month
            // (months 1–3, 4–6, 7–9 or 10–12) and ends today.
            case "本季":
                switch (strMonth)
                {
                    case "1":
                    case "2":
                    case "3":
                        txtBeginDate.Value =  DateTime.Parse(strYear + "-" + "01-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                        break;
                    case "4":
                    case "5":
                    case "6":
                        txtBeginDate.Value =  DateTime.Parse(strYear + "-" + "04-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                        break;
                    case "7":
                    case "8":
                    case "9":
                        txtBeginDate.Value =  DateTime.Parse(strYear + "-" + "07-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                        break;
                    case "10":
                    case "11":
                    case "12":
                        txtBeginDate.Value =  DateTime.Parse(strYear + "-" + "10-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                        break;

                }
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";
                break;
            // Last quarter covers the whole previous quarter. In months 1–3 that quarter wraps
            // back to October 1 through December 31 of the previous year.
            case "上季":
                switch (strMonth)
                {
                    case "1":
                    case "2":
                    case "3":
                        txtBeginDate.Value =  DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-" + "10-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                        txtEndDate.Value =  DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-" + "12-" + "31").ToString("yyyy-MM-dd") + " 23:59:59";
                        break;
                    case "4":
                    case "5":
                    case "6":
                        txtBeginDate.Value =  DateTime.Parse(strYear + "-" + "01-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-" + "03-" + "31").ToString("yyyy-MM-dd") + " 23:59:59";
                        break;
                    case "7":
                    case "8":
                    case "9":
                        txtBeginDate.Value =  DateTime.Parse(strYear + "-" + "04-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-" + "06-" + "30").ToString("yyyy-MM-dd") + " 23:59:59";
                        break;
                    case "10":
                    case "11":
                    case "12":
                        txtBeginDate.Value = DateTime.Parse(strYear + "-" + "07-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-" + "09-" + "30").ToString("yyyy-MM-dd") + " 23:59:59";
                        break;


                }
                break;
            // This year runs from January 1 of the current year to today.
            case "今年":
                txtBeginDate.Value = DateTime.Parse(strYear + "-" + "01-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";
                break;
            // Last year covers the whole previous calendar year, January 1 through December 31.
            case "去年":
                txtBeginDate.Value = DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-" + "01-" + "01").ToString("yyyy-MM-dd") + " 00:00:00";
                txtEndDate.Value = DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-" + "12-" + "31").ToString("yyyy-MM-dd") + " 23:59:59";
                break;

        }

    }

    /// <summary>
    /// Reruns SetDate when the preset selection changes, which overwrites any values typed into the
    /// two inputs.
    /// </summary>
    protected void dpTotalDate_TextChanged(object sender, EventArgs e)
    {
        SetDate();
    }








}
