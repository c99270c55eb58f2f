/*
 * Shows a pair of begin/end date inputs plus a radio list of preset periods, and fills both inputs
 * with a yyyy-MM-dd range for the chosen period. On the first request Page_Load wires the
 * client-side date check, applies the radio list width and calls SetDate once. Each later change
 * of the radio list posts back into dpTotalDate_TextChanged, which runs SetDate again. The public
 * properties write straight through to the inputs or the radio list, so their effect depends on
 * when the page sets them. Every computed range comes from the server clock through DateTime.Now.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

public partial class Controls_UCOperDate : System.Web.UI.UserControl
{
    /// <summary>
    /// Backing value for BeginWidth; only the setter copies it into the input's Size, so this
    /// default of 100 reaches the page only if the property is set.
    /// </summary>
    private int _beginWidth = 100;
    private int _endWidth = 100;
    /// <summary>
    /// Records the last value given to ctlEnabled; nothing here applies it on load, so the inputs
    /// keep their markup state until the setter runs.
    /// </summary>
    private bool _ctlEnabled = true;
    /// <summary>
    /// Default pixel width for the preset radio list; Page_Load applies it on the first request,
    /// and the dpWidth setter applies a new value at once.
    /// </summary>
    private int _dpWidth = 560;
    /// <summary>
    /// Records the last dpIsShow value; the visibility change itself happens only inside the
    /// setter.
    /// </summary>
    private bool _dpIsShow = true;
    #region
    /// <summary>
    /// Begin date as the raw string in the begin input; reading it gives whatever the user or
    /// SetDate last put there, without validation.
    /// </summary>
    public string Text
    {
        get
        {
            return this.txtBeginDate.Value;
        }
        set
        {
            this.txtBeginDate.Value = value;
            // The value is stored first, so when the "set_long_datetime" setting is not "1", or
            // the string does not parse, the input keeps the string exactly as given.
            if (PubClass.GetSystemValue("set_long_datetime", "0") == "1")
            {
                DateTime? beginDate = EVMETOR.Common.SIString.TryDateTime(value);
                if (beginDate != null)
                {
                    // With the setting on, a value carrying a time of day is cut to its date part,
                    // so a date followed by a time is shown as only its yyyy-MM-dd date.
                    this.txtBeginDate.Value = EVMETOR.Common.SIString.TryDateTime(value).Value.ToString("yyyy-MM-dd");
                }
            }

        }
    }

    /// <summary>
    /// End-date counterpart of Text, reading and writing txtEndDate with the same optional cut to
    /// yyyy-MM-dd.
    /// </summary>
    public string Text2
    {
        get
        {
            return this.txtEndDate.Value;
        }
        set
        {
            this.txtEndDate.Value = value;
            if (PubClass.GetSystemValue("set_long_datetime", "0") == "1")
            {
                DateTime? endDate = EVMETOR.Common.SIString.TryDateTime(value);
                if (endDate != null)
                {
                    this.txtEndDate.Value = EVMETOR.Common.SIString.TryDateTime(value).Value.ToString("yyyy-MM-dd");
                }
            }
        }
    }
    /// <summary>
    /// Width of the begin input, which is written as its HTML size attribute (a count of
    /// characters, not pixels).
    /// </summary>
    public int BeginWidth
    {
        get
        {
            return _beginWidth;
        }
        set
        {
            _beginWidth = value;
            this.txtBeginDate.Size = _beginWidth;
        }
    }
    /// <summary>
    /// Width of the end input, which is written as its HTML size attribute in the same way as
    /// BeginWidth.
    /// </summary>
    public int EndWidth
    {
        get
        {
            return _endWidth;
        }
        set
        {
            _endWidth = value;
            this.txtEndDate.Size = _endWidth;
        }
    }
    /// <summary>
    /// Turns both date inputs between an editable state with a pop-up picker and a locked, greyed
    /// read-only state.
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
            if (_ctlEnabled)
            {
                // Clearing Disabled and the readonly attribute undoes both ways of locking the
                // inputs, whichever one was used before.
                this.txtBeginDate.Disabled = false;
                this.txtEndDate.Disabled = false;
                this.txtBeginDate.Attributes.Remove("readonly");
                this.txtEndDate.Attributes.Remove("readonly");
                // On focus the inputs open a WdatePicker with the %Y-%M-%D pattern, which matches
                // the yyyy-MM-dd strings the server writes, and then select the current text.
                this.txtBeginDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D',false,'whyGreen');this.select();");
                this.txtEndDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D',false,'whyGreen');this.select();");
                this.txtBeginDate.Style.Add("background", "#00000");
                this.txtEndDate.Style.Add("background", "#00000");
            }
            else
            {
                // Replacing the onfocus handler with "return true;" is what stops the picker from
                // opening, because the attribute collection keeps one value per name.
                this.txtBeginDate.Attributes.Add("onfocus", "return true;");
                this.txtEndDate.Attributes.Add("onfocus", "return true;");
                // The lock uses readonly rather than Disabled, and a browser still submits
                // readonly inputs with the form, so Text and Text2 keep their values across a
                // postback.
                this.txtBeginDate.Attributes.Add("readonly", "readonly");
                this.txtEndDate.Attributes.Add("readonly", "readonly");
                this.txtBeginDate.Style.Add("background", "#ECE7D8");
                this.txtEndDate.Style.Add("background", "#ECE7D8");
            }
        }
    }
    /// <summary>
    /// Pixel width of the preset radio list, applied to the list at the moment it is set.
    /// </summary>
    public int dpWidth
    {
        get
        {
            return _dpWidth;
        }
        set
        {
            _dpWidth = value;
            this.dpTotalDate.Width = Unit.Pixel(_dpWidth);
        }
    }
    /// <summary>
    /// Hides or shows the preset radio list together with the table cell that holds it, so no empty
    /// cell is left in the layout.
    /// </summary>
    public bool dpIsShow
    {
        get
        {
            return _dpIsShow;
        }
        set
        {
            _dpIsShow = value;
            this.dpTotalDate.Visible = _dpIsShow;
            this.TDdpTotalDate.Visible = _dpIsShow;
        }
    }
    #endregion
    #region
    protected void Page_Load(object sender, EventArgs e)
    {
        // The attributes and width only need to be set on the first request: attributes of HTML
        // controls are kept in view state, and on postbacks the change handler recomputes the
        // range.
        if (!IsPostBack)
        {
            // Both inputs call the same client function with the begin id first and the end id
            // second, so either edit checks the pair in the same order.
            txtBeginDate.Attributes.Add("onPropertyChange", "CheckDate(this.id,'" + this.txtEndDate.ClientID + "')");
            txtEndDate.Attributes.Add("onPropertyChange", "CheckDate('" + this.txtBeginDate.ClientID + "',this.id)");

            this.dpTotalDate.Width = Unit.Pixel(_dpWidth);
            // Fills the inputs from whichever preset the radio list has selected in markup; if
            // none is selected, the inputs keep their markup values.
            SetDate();
        }
    }
    #endregion

    #region
    /// <summary>
    /// Computes a begin/end pair from the selected preset and the current server date and writes
    /// both as yyyy-MM-dd; an empty or unknown selection leaves both inputs unchanged.
    /// </summary>
    public void SetDate()
    {

        string Day = this.dpTotalDate.SelectedValue, dayYear, DayWeek, DayMonth, LastMonth;
        dayYear = DateTime.Now.Year.ToString();
        // DayOfWeek.ToString() gives the English enum names, so the week cases below match
        // whatever the server culture is.
        DayWeek = DateTime.Now.DayOfWeek.ToString();
        // Month is kept unpadded ("1" to "12"), which is why the month cases compare against
        // single digits and pad them only when a date string is built.
        DayMonth = DateTime.Now.Month.ToString();
        switch (Day)
        {

            // Today and yesterday give a one-day range with equal begin and end.
            case "今天":
                txtBeginDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                break;
            case "昨天":
                txtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                txtEndDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                break;
            // Weeks start on Monday; begin steps back by the number of days since Monday and end
            // is today, so on a Wednesday begin is two days earlier, and on a Sunday it is six.
            case "本周":
                switch (DayWeek)
                {
                    case "Monday":
                        txtBeginDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                        break;
                    case "Tuesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                        break;
                    case "Wednesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd");
                        break;
                    case "Thursday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd");
                        break;
                    case "Friday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-4).ToString("yyyy-MM-dd");
                        break;
                    case "Saturday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd");
                        break;
                    case "Sunday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");
                        break;
                }
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                break;
            // Last week runs Monday to Sunday; on a Tuesday begin is eight days back (previous
            // Monday) and end two days back (previous Sunday), each case shifting both by one day.
            case "上周":
                switch (DayWeek)
                {
                    case "Monday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                        break;
                    case "Tuesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-8).ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd");
                        break;
                    case "Wednesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-9).ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd");
                        break;
                    case "Thursday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Now.AddDays(-4).ToString("yyyy-MM-dd");
                        break;
                    case "Friday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-11).ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd");
                        break;
                    case "Saturday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-12).ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");
                        break;
                    case "Sunday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-13).ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd");
                        break;
                }
                break;
            // Begin is the first of the current month and end is today; every case pads the month,
            // so month 3 builds "-03-01".
            case "本月":
                switch (DayMonth)
                {
                    case "1":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "3":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "5":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "7":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "8":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "10":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "12":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "4":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "6":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "9":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "11":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        break;
                    case "2":
                        DayMonth = DayMonth.Length < 2 ? "0" + DayMonth : DayMonth;
                        // Both branches give the first of February, so the leap-year test changes
                        // nothing in this case.
                        if (Convert.ToInt32(dayYear) % 4 == 0 && Convert.ToInt32(dayYear) % 100 != 0 ||
                            Convert.ToInt32(dayYear) % 400 == 0)//闰年                          
                        {
                            txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            txtBeginDate.Value = DateTime.Parse(dayYear + "-" + DayMonth + "-01").ToString("yyyy-MM-dd");
                        }
                        break;
                }
                // For this month, this quarter and this week the range ends today rather than at
                // the period's last day.
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                break;
            case "上月":
                // The previous month is found by subtracting one, so January yields "0"; that case
                // is handled apart because it also needs the year rolled back.
                LastMonth = (int.Parse(DayMonth) - 1).ToString();
                switch (LastMonth)
                {
                    case "0":
                        LastMonth = "12";
                        // In January the range becomes the first to the thirty-first of December
                        // of the year before.
                        txtBeginDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-" + LastMonth + "-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-" + LastMonth + "-31").ToString("yyyy-MM-dd");
                        break;
                    case "1":
                    case "3":
                    case "5":
                    case "7":
                    case "8":
                    case "10":
                    case "12":
                        // Thirty-one-day months end on day 31; this case is reached for months 1,
                        // 3, 5, 7, 8 and 10, and "12" never arrives because December only follows
                        // the "0" case.
                        LastMonth = LastMonth.Length < 2 ? "0" + LastMonth : LastMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + LastMonth + "-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-" + LastMonth + "-31").ToString("yyyy-MM-dd");
                        break;
                    case "4":
                    case "6":
                    case "9":
                    case "11":
                        // Thirty-day months end on day 30, and the month is padded so that April
                        // becomes "-04-01" to "-04-30".
                        LastMonth = LastMonth.Length < 2 ? "0" + LastMonth : LastMonth;
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-" + LastMonth + "-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-" + LastMonth + "-30").ToString("yyyy-MM-dd");
                        break;
                    case "2":
                        LastMonth = LastMonth.Length < 2 ? "0" + LastMonth : LastMonth;
                        // February is reached only when the current month is March, so the current
                        // year is the right one to test for a leap year, and the end day is 29 or
                        // 28.
                        if (Convert.ToInt32(dayYear) % 4 == 0 && Convert.ToInt32(dayYear) % 100 != 0 ||
                            Convert.ToInt32(dayYear) % 400 == 0)//闰年                 
                        {
                            txtBeginDate.Value = DateTime.Parse(dayYear + "-" + LastMonth + "-01").ToString("yyyy-MM-dd");
                            txtEndDate.Value = DateTime.Parse(dayYear + "-" + LastMonth + "-29").ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            txtBeginDate.Value = DateTime.Parse(dayYear + "-" + LastMonth + "-01").ToString("yyyy-MM-dd");
                            txtEndDate.Value = DateTime.Parse(dayYear + "-" + LastMonth + "-28").ToString("yyyy-MM-dd");
                        }
                        break;
                }
                break;
            // Begin is the first day of the current calendar quarter (months 1–3, 4–6, 7–9 or
            // 10–12), and end is today.
            case "本季":
                switch (DayMonth)
                {
                    case "1":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-01-01").ToString("yyyy-MM-dd");
                        break;
                    case "2":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-01-01").ToString("yyyy-MM-dd");
                        break;
                    case "3":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-01-01").ToString("yyyy-MM-dd");
                        break;
                    case "4":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-04-01").ToString("yyyy-MM-dd");
                        break;
                    case "5":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-04-01").ToString("yyyy-MM-dd");
                        break;
                    case "6":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-04-01").ToString("yyyy-MM-dd");
                        break;
                    case "7":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-07-01").ToString("yyyy-MM-dd");
                        break;
                    case "8":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-07-01").ToString("yyyy-MM-dd");
                        break;
                    case "9":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-07-01").ToString("yyyy-MM-dd");
                        break;
                    case "10":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-10-01").ToString("yyyy-MM-dd");
                        break;
                    case "11":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-10-01").ToString("yyyy-MM-dd");
                        break;
                    case "12":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-10-01").ToString("yyyy-MM-dd");
                        break;
                }
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                break;
            case "上季":
                // LastMonth holds the current month here, and each case maps it to the full
                // previous quarter; in months 1 to 3 that is October 1 to December 31 of the year
                // before.
                LastMonth = DayMonth;
                switch (LastMonth)
                {
                    case "1":
                        txtBeginDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-10-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-12-31").ToString("yyyy-MM-dd");
                        break;
                    case "2":
                        txtBeginDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-10-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-12-31").ToString("yyyy-MM-dd");
                        break;
                    case "3":
                        txtBeginDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-10-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-12-31").ToString("yyyy-MM-dd");
                        break;
                    case "4":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-01-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-03-31").ToString("yyyy-MM-dd");
                        break;
                    case "5":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-01-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-03-31").ToString("yyyy-MM-dd");
                        break;
                    case "6":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-01-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-03-31").ToString("yyyy-MM-dd");
                        break;
                    case "7":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-04-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-06-30").ToString("yyyy-MM-dd");
                        break;
                    case "8":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-04-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-06-30").ToString("yyyy-MM-dd");
                        break;
                    case "9":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-04-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-06-30").ToString("yyyy-MM-dd");
                        break;
                    case "10":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-07-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-09-30").ToString("yyyy-MM-dd");
                        break;
                    case "11":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-07-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-09-30").ToString("yyyy-MM-dd");
                        break;
                    case "12":
                        txtBeginDate.Value = DateTime.Parse(dayYear + "-07-01").ToString("yyyy-MM-dd");
                        txtEndDate.Value = DateTime.Parse(dayYear + "-09-30").ToString("yyyy-MM-dd");
                        break;
                }
                break;
            case "今年":
                DateTime myDate = DateTime.Now;
                // The first day of next year minus one day gives the last day of this year, so
                // this range covers the whole year rather than ending today.
                DateTime AddDate = new DateTime(myDate.Year + 1, 1, 1);
                txtBeginDate.Value = DateTime.Parse(dayYear + "-01-01").ToString("yyyy-MM-dd");
                txtEndDate.Value = AddDate.AddDays(-1).ToString("yyyy-MM-dd");
                break;
            case "去年":
                // Last year spans its first to its last day, built from the current year minus
                // one.
                txtBeginDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-01-01").ToString("yyyy-MM-dd");
                txtEndDate.Value = DateTime.Parse((int.Parse(dayYear) - 1).ToString() + "-12-31").ToString("yyyy-MM-dd");
                break;
        }
    }
    #endregion

    #region
    /// <summary>
    /// Runs on the postback after the preset radio list changes, after Page_Load has skipped its
    /// first-request work, so this is how the inputs follow the new choice.
    /// </summary>
    protected void dpTotalDate_TextChanged(object sender, EventArgs e)
    {
        SetDate();
    }
    #endregion
}
