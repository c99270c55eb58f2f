/*
 * A date-range input user control: one or two HTML text boxes that open a WdatePicker calendar on
 * focus. Property setters write straight into the boxes' values, sizes, attributes and styles.
 * Page_Load adds width styles, the change handler, the CheckDate link and the date-time picker,
 * but only on the first request. TwoDate sets the end cell's visibility, which Page_Load then
 * reads, so the properties should be set before Page_Load runs for their values to count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.Common;
public class Controls_UCCalendar : System.Web.UI.UserControl
{
    protected HtmlInputText txtBeginDate;
    protected HtmlTableCell tdEnd;
    protected HtmlInputText txtEndDate;

    private int _beginWidth = 200;
    private int _endWidth = 100;
    bool _ctlEnabled = true;
    private bool _twoDate = true;
    private bool _showTime = false;

    public string Text
    {
        get { return txtBeginDate.Value; }
        set
        {
            this.txtBeginDate.Value = value;
            #region 特殊设置(为了删选方便 存为 yyyy-MM-dd 形式)

            // When the system setting set_long_datetime is "1" and the value parses as a date, the
            // box keeps only the yyyy-MM-dd part and any time of day is dropped; otherwise the raw
            // string stays as given.
            if (PubClass.GetSystemValue("set_long_datetime", "0") == "1")
            {
                DateTime? dt = value.TryDateTime();
                if (dt != null)
                    this.txtBeginDate.Value = value.TryDateTime().Value.ToString("yyyy-MM-dd");
            }
            #endregion
        }
    }

    public string Text2
    {
        get { return txtEndDate.Value; }
        set
        {
            txtEndDate.Value = value;
            #region 特殊设置(为了删选方便 存为 yyyy-MM-dd 形式)

            // Same date-only rule as Text, applied to the end box.
            if (PubClass.GetSystemValue("set_long_datetime", "0") == "1")
            {
                DateTime? dt = value.TryDateTime();
                if (dt != null)
                    this.txtEndDate.Value = value.TryDateTime().Value.ToString("yyyy-MM-dd");
            }
            #endregion
        }
    }

    public int BeginWidth
    {
        get { return _beginWidth; }
        set
        {
            _beginWidth = value;
            // Sets the size attribute at once; the CSS pixel width is added separately in
            // Page_Load on first load from the stored field, so 150 gives size=150 and
            // width:150px.
            txtBeginDate.Size = _beginWidth;//宽度
        }
    }
    public int EndWidth
    {
        get { return _endWidth; }
        set
        {
            _endWidth = value;
            txtEndDate.Size = _endWidth;//宽度
        }
    }

    public bool ctlEnabled
    {
        get { return _ctlEnabled; }
        set
        {
            this._ctlEnabled = value;
            // Enabling removes readonly and wires the date-only picker on focus. Disabling swaps
            // in a no-op focus handler, marks both boxes readonly and shades them, but leaves
            // Disabled as it was.
            if (_ctlEnabled)
            {
                txtBeginDate.Disabled = false;
                txtEndDate.Disabled = false;
                txtBeginDate.Attributes.Remove("readonly");
                txtEndDate.Attributes.Remove("readonly");
                txtBeginDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D',false,'whyGreen');this.select();");
                txtEndDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D',false,'whyGreen');this.select();");
                txtBeginDate.Style.Add("background", "#00000");
                txtEndDate.Style.Add("background", "#00000");
            }
            else
            {
                txtBeginDate.Attributes.Add("onfocus", "return true;");
                txtEndDate.Attributes.Add("onfocus", "return true;");
                txtBeginDate.Attributes.Add("readonly", "readonly");
                txtEndDate.Attributes.Add("readonly", "readonly");
                txtBeginDate.Style.Add("background", "#ECE7D8");
                txtEndDate.Style.Add("background", "#ECE7D8");
            }
        }
    }

    public bool TwoDate
    {
        get
        {
            return _twoDate;
        }
        set
        {
            _twoDate = value;
            if (_twoDate)
            {
                // Page_Load reads this visibility to decide whether to cross-check the two boxes,
                // so TwoDate must be set before the first load.
                this.tdEnd.Visible = true;
            }
            else
            {
                this.tdEnd.Visible = false;
            }
        }
    }
    /// <summary>
    /// 有时间选项
    /// </summary>
    public bool ShowTime
    {
        get { return _showTime; }
        // The value is only stored here; it takes effect in Page_Load on the first request, and
        // only when the control is enabled.
        set { _showTime = value; }
    }

    public string onClientChanged
    {
        get;
        set;
    }

    protected void Page_Load(object sender, EventArgs e)
    {


        if (!IsPostBack)
        {
            txtBeginDate.Style.Add("width", _beginWidth + "px");//宽度
            txtEndDate.Style.Add("width", _endWidth + "px");

            // Only the begin box gets the client change handler.
            if (!string.IsNullOrEmpty(onClientChanged))
            {
                this.txtBeginDate.Attributes.Add("onchange", onClientChanged);
            }
            if (tdEnd.Visible == true)
            {
                // Each box passes its own id and the other box's client id to CheckDate, so the
                // script always receives begin first and end second.
                this.txtBeginDate.Attributes.Add("onPropertyChange", "CheckDate(this.id,'" + txtEndDate.ClientID + "')");
                this.txtEndDate.Attributes.Add("onPropertyChange", "CheckDate('" + txtBeginDate.ClientID + "',this.id)");

            }
            // Replaces the date-only focus handler set by ctlEnabled with a picker that includes
            // hours and minutes; when the control is disabled, the readonly no-op handler stays.
            if (ShowTime && _ctlEnabled)
            {
                this.txtBeginDate.Attributes.Remove("onblur");
                this.txtBeginDate.Attributes.Remove("onfocus");
                this.txtBeginDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D %h:%m',true,'whyGreen');");//需要传时分格式
                if (tdEnd.Visible == true)
                {
                    txtEndDate.Attributes.Remove("onblur");
                    this.txtEndDate.Attributes.Remove("onfocus");
                    this.txtEndDate.Attributes.Add("onfocus", "new WdatePicker(this,'%Y-%M-%D %h:%m',true,'whyGreen');");//需要传时分格式
                }
            }
        }
    }
}
