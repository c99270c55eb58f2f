/*
 * Provides a user control with a begin and an end date-time box and a list of named periods.
 * Picking a period fills both boxes with that period's bounds in yyyy-MM-dd HH:mm form, with the
 * begin at 00:00 and the end at 23:59. Page_Load fills the boxes once on the first request, and
 * later list changes call SetDate again through dpTotalDate_TextChanged. The width and enable
 * properties keep their value in a field and apply it to the contained controls at once. Text and
 * Text2 expose the box contents to the host page as raw strings.
 */
#region Using
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
#endregion

public partial class Controls_UCOperDateWithTime : System.Web.UI.UserControl
{
    /// <summary>
    /// These default widths are only read back by the getters. The setters are what push a width
    /// into the boxes' Size.
    /// </summary>
    private int _beginWidth = 100;
    private int _endWidth=100;
    /// <summary>
    /// Starts true, but the field alone changes nothing on the page. The boxes become read-only
    /// only when the ctlEnabled setter runs with false.
    /// </summary>
    private bool _ctlEnabled = true;
    /// <summary>
    /// Pixel width of the period list. Page_Load applies it on the first request, so the 560
    /// default takes effect even if dpWidth is never set.
    /// </summary>
    private int _dpWidth = 560;
       
    /// <summary>
    /// Returns or replaces the begin box's raw string, whether SetDate or the user put it there.
    /// Nothing here parses or checks it, so callers must cope with empty or malformed text.
    /// </summary>
    public string Text
    {
        get
        {
            return txtBeginDate.Value;
        }
        set
        {
            txtBeginDate.Value = value;
        }
    }

    /// <summary>
    /// Same as Text, but for the end box.
    /// </summary>
    public string Text2
    {
        get
        {
            return txtEndDate.Value;
        }
        set
        {
            txtEndDate.Value = value;
        }
    }

     //开始时间文本框宽度
     public int BeginWidth
     {
         set
         {
             _beginWidth = value;
             // Size renders the input's size attribute, which counts characters rather than
             // pixels, unlike dpWidth.
             txtBeginDate.Size = _beginWidth;
         }
         get
         {
             return _beginWidth;
         }

     }

     //结束时间、本季等文本框宽度
     public int EndWidth
     {
        set
        {
            _endWidth = value;
            txtEndDate.Size = _endWidth;
        }
        get
        {
            return _endWidth;
        }
     }

     /// <summary>
     /// Setting true restores the date picker on focus, editing and the period list. Setting false
     /// makes both boxes read-only, shades them and disables the list.
     /// </summary>
     public  bool ctlEnabled
     {
         set
         {
             _ctlEnabled = value;
             if (_ctlEnabled)
             {
                 txtBeginDate.Disabled = false;
                 txtEndDate.Disabled = false;
                 txtBeginDate.Attributes.Remove("onfocus");
                 txtBeginDate.Attributes.Remove("onfocus");

                 // On focus, the picker script opens with a year-month-day hour:minute format, the
                 // same layout that SetDate writes.
                 txtBeginDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D %h:%m',true,'whyGreen');");
                 txtEndDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D %h:%m',true,'whyGreen');;");
                 txtBeginDate.Attributes.Remove("readonly");
                 txtEndDate.Attributes.Remove("readonly");
                 txtBeginDate.Style.Remove("background");
                 txtEndDate.Style.Remove("background");
                 dpTotalDate.Enabled = true;
             }
             else
             {
                 // Focus no longer opens a picker, and readonly blocks typing. Disabled is not set
                 // here, and readonly inputs are still submitted with the form, unlike disabled
                 // ones.
                 txtBeginDate.Attributes.Add("onfocus", "return true;");
                 txtEndDate.Attributes.Add("onfocus", "return true;");
                 txtBeginDate.Attributes.Add("readonly", "readonly");
                 txtEndDate.Attributes.Add("readonly", "readonly");
                 // The gray background is the only visual sign that the box is locked.
                 txtBeginDate.Style.Add("background", "#ECE7D8");
                 txtEndDate.Style.Add("background", "#ECE7D8");
                 // Disabling the list also stops dpTotalDate_TextChanged from being triggered, so
                 // SetDate cannot rewrite the locked boxes through it.
                 dpTotalDate.Enabled = false;
             }
         }
         get
         {
             return _ctlEnabled;
         }
     }
    
    //downlist所占用的宽度
    public int dpWidth
    {
        set
        {
            _dpWidth = value;
            // Converts the stored integer into a pixel Unit for the list's Width.
            dpTotalDate.Width = System.Web.UI.WebControls.Unit.Pixel(_dpWidth);
        }
        get
        {          
            return _dpWidth;
        }
    }

    /// <summary>
    /// 页面刷新事件
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request. On postbacks the boxes keep their posted values, and
        // SetDate runs only through dpTotalDate_TextChanged.
        if (!IsPostBack)
        {
            dpTotalDate.Width = System.Web.UI.WebControls.Unit.Pixel(_dpWidth);   
            SetDate();
        }     
    }

    /// <summary>
    /// 设置时间
    /// </summary>
    public void SetDate()
    {
        // Writes an opening hidden span straight to the response, and the closing tag is written
        // at the end. Anything written to the response between the two tags stays hidden.
        Response.Write("<span style='display:none'>");        
        // An empty or unmatched selection falls to the outer default, which leaves both boxes
        // unchanged.
        string strValue = dpTotalDate.SelectedValue;
        string strYear, strWeek, strMonth, strMonth2;
        strYear = DateTime.Now.Year.ToString();
        // DayOfWeek.ToString gives the English enum names, such as "Monday", whatever the culture,
        // which is what the inner week switches match.
        strWeek = DateTime.Now.DayOfWeek.ToString();
        // Month.ToString has no leading zero, for example "3". The month switches below rely on
        // this form and pad it themselves when building a date.
        strMonth = DateTime.Now.Month.ToString();

        switch (strValue)
        {            
            case "今天":
                txtBeginDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00";
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59";
                break;
            case "昨天":
                txtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00";
                txtEndDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 23:59";
                break;
            case "本周":
                // Weeks start on Monday. On a Wednesday, for example, the begin is today minus 2
                // days, which is Monday at 00:00.
                switch (strWeek)
                {
                    case "Monday":
                        txtBeginDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "Tuesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "Wednesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "Thursday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "Friday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-4).ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "Saturday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "Sunday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    default:
                        break;
                }               
                // The current week, month, quarter and year all end at today 23:59, not at the
                // period's last day.
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59";
                break;
            case "上周":
                // Gives the whole previous Monday-to-Sunday week. On a Wednesday, the begin is
                // today minus 9 days and the end is today minus 3 days, its Sunday.
                switch (strWeek)
                {
                   
                    case "Monday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "Tuesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-8).ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "Wednesday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-9).ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "Thursday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-4).ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "Friday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-11).ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "Saturday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-12).ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "Sunday":
                        txtBeginDate.Value = DateTime.Now.AddDays(-13).ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    default:
                        break;
                }               
                break;
            case "本月":
                // Each branch sets the begin to the first of the current month. Padding turns "3"
                // into "03", so the parsed string is yyyy-03-01.
                switch (strMonth)
                {
                    case "1":
                    case "3":
                    case "5":
                    case "7":
                    case "8":
                    case "10":
                    case "12":
                        strMonth = strMonth.Length < 2 ? "0" + strMonth : strMonth;
                        txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth + "-01").ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "4":
                    case "6":
                    case "9":
                    case "11":
                        strMonth = strMonth.Length < 2 ? "0" + strMonth : strMonth;
                        txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth + "-01").ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "2":
                        strMonth = strMonth.Length < 2 ? "0" + strMonth : strMonth;
                        //判断是否闰年
                       if ((Convert.ToInt32(strYear) % 4 == 0 && Convert.ToInt32(strYear) % 100 != 0) || Convert.ToInt32(strYear) % 400 == 0)
                       {
                           txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth + "-01").ToString("yyyy-MM-dd") + " 00:00";
                       }
                       else
                       {
                           txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth + "-01").ToString("yyyy-MM-dd") + " 00:00";
                       }
                        break;
                    default:
                        break;
                }
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59";
                break;
            case "上月":
                // Previous month number, unpadded. In March, for example, it is "2"; in January it
                // is "0", which the next case handles.
                strMonth2 = (int.Parse(strMonth) - 1).ToString();
                switch (strMonth2)
                {
                     // January wraps to December of the previous year, so the range runs from the
                     // first to the 31st of that December.
                     case "0":
                        strMonth2 = "12";
                        txtBeginDate.Value = DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-" + strMonth2 + "-01").ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-" + strMonth2 + "-31").ToString("yyyy-MM-dd") + " 23:59";
                         break;
                    case "1":
                    case "3":
                    case "5":
                    case "7":
                    case "8":
                    case "10":
                    case "12":
                        // Months with 31 days end on the 31st. The 30-day months below end on the
                        // 30th.
                        strMonth2 = strMonth2.Length < 2 ? "0" + strMonth2 : strMonth2;
                        txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth2 + "-01").ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-" + strMonth2 + "-31").ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "4":
                    case "6":
                    case "9":
                    case "11":
                        strMonth2 = strMonth2.Length < 2 ? "0" + strMonth2 : strMonth2;
                        txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth2 + "-01").ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-" + strMonth2 + "-30").ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "2":
                        strMonth2 = strMonth2.Length < 2 ? "0" + strMonth2 : strMonth2;
                        //取得2月的最后一天
                        if ((Convert.ToInt32(strYear) % 4 == 0 && Convert.ToInt32(strYear) % 100 != 0) || Convert.ToInt32(strYear) % 400 == 0)
                        {
                            txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth2 + "-01").ToString("yyyy-MM-dd") + " 00:00";
                            txtEndDate.Value = DateTime.Parse(strYear + "-" + strMonth2 + "-29").ToString("yyyy-MM-dd") + " 23:59";
                        }
                        else
                        {
                            txtBeginDate.Value = DateTime.Parse(strYear + "-" + strMonth2 + "-01").ToString("yyyy-MM-dd") + " 00:00";
                            txtEndDate.Value = DateTime.Parse(strYear + "-" + strMonth2 + "-28").ToString("yyyy-MM-dd") + " 23:59";
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "本季":
                // Maps the month to its quarter's first day. For example, months 4 to 6 begin at
                // yyyy-04-01, and the end is today.
                switch (strMonth)
                {
                    case "1":
                    case "2":
                    case "3":
                        txtBeginDate.Value = DateTime.Parse(strYear + "-01-01").ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "4":
                    case "5":
                    case "6":
                        txtBeginDate.Value = DateTime.Parse(strYear + "-04-01").ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "7":
                    case "8":
                    case "9":
                        txtBeginDate.Value = DateTime.Parse(strYear + "-07-01").ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    case "10":
                    case "11":
                    case "12":
                        txtBeginDate.Value = DateTime.Parse(strYear + "-10-01").ToString("yyyy-MM-dd") + " 00:00";
                        break;
                    default:
                        break;
                }
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59";
                break;
            case "上季":
                // Gives the whole previous quarter. In May it runs from yyyy-01-01 to yyyy-03-31.
                // In February it wraps to the previous year's October 1 to December 31.
                switch (strMonth)
                {
                    case "1":
                    case "2":
                    case "3":
                        txtBeginDate.Value = DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-10-01").ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-12-31").ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "4":
                    case "5":
                    case "6":
                        txtBeginDate.Value = DateTime.Parse(strYear + "-01-01").ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-03-31").ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "7":
                    case "8":
                    case "9":
                        txtBeginDate.Value = DateTime.Parse(strYear + "-04-01").ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-06-30").ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    case "10":
                    case "11":
                    case "12":
                        txtBeginDate.Value = DateTime.Parse(strYear + "-07-01").ToString("yyyy-MM-dd") + " 00:00";
                        txtEndDate.Value = DateTime.Parse(strYear + "-09-30").ToString("yyyy-MM-dd") + " 23:59";
                        break;
                    default:
                        break;
                }
                break;
            case "今年":
                // The begin is January 1 of the current year and the end is today.
                txtBeginDate.Value = DateTime.Parse(strYear + "-01-01").ToString("yyyy-MM-dd") + " 00:00";
                txtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59";
                break;
            case "去年":
                // The whole previous calendar year, from January 1 at 00:00 to December 31 at
                // 23:59.
                txtBeginDate.Value = DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-01-01").ToString("yyyy-MM-dd") + " 00:00";
                txtEndDate.Value = DateTime.Parse((int.Parse(strYear) - 1).ToString() + "-12-31").ToString("yyyy-MM-dd") + " 23:59";
                break;
            default:
                break;
        }
        // Closes the hidden span that was opened at the start of SetDate.
        Response.Write("</span>");    
    }

    /// <summary>
    /// 统一时间选择
    /// </summary>
    protected void dpTotalDate_TextChanged(object sender, EventArgs e)
    {
        // Recomputes both boxes from the newly selected period, which overwrites any range the
        // user typed earlier.
        SetDate();
    }
  
 }
