/*
 * Wraps a start and end date pair of HTML inputs. Text and Text2 read and write their values
 * directly, TwoDate hides the cell that holds the end input, and ctlEnabled disables both inputs.
 * Width values are kept in fields and applied on the first request as CSS widths.
 */
using System;

public partial class Controls_UCTime : System.Web.UI.UserControl
{
    private int _beginWidth = 200;
    private int _endWidth = 100;
    private bool _ctlEnabled = true;
    private bool _twoDate = true;


    public string Text
    {
        set { this.txtBeginTime.Value = value; }
        get { return this.txtBeginTime.Value; }
    }

    public string Text2
    {
        set { this.txtEndTime.Value = value; }
        get { return this.txtEndTime.Value; }
    }

    /// <summary>
    /// 开始日期显示宽度 
    /// </summary>
    public int BeginWidth
    {
        set
        {
            _beginWidth = value;
            // Setting the width later changes only the Size attribute; the CSS width from the
            // first load still applies.
            txtBeginTime.Size = _beginWidth;
        }
        get
        {
            return _beginWidth;
        }
    }

    /// <summary>
    /// 结束日期显示宽度 
    /// </summary>
    public int EndWidth
    {
        set
        {
            _endWidth = value;
            txtEndTime.Size = _endWidth;
        }
        get
        {
            return _endWidth;
        }
    }

    /// <summary>
    /// 控件是否可用
    /// </summary>
    public bool ctlEnabled
    {
        set
        {
            _ctlEnabled = value;
            if (_ctlEnabled)
            {
                // Disabled inputs are not submitted by the browser, so edits made while disabled
                // cannot come back.
                this.txtBeginTime.Disabled = false;
                this.txtEndTime.Disabled = false;
            }
            else
            {
                this.txtBeginTime.Disabled = true;
                this.txtEndTime.Disabled = true;
            }
        }

        get
        {
            return _ctlEnabled;
        }
    }

    /// <summary>
    /// 是否显示TwoDate，默认为显示
    /// </summary>
    public bool TwoDate
    {
        set
        {
            _twoDate = value;
            if (_twoDate)
            {
                tdEnd.Visible = true;
            }
            else
            {
                // A hidden cell is not rendered, so txtEndTime is not rendered either.
                tdEnd.Visible = false;
            }
        }
        get
        {
            return _twoDate;
        }
    }

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs only on the first request; the style is kept in view state for postbacks.
            this.txtBeginTime.Style.Add("width", _beginWidth + "px");
            this.txtEndTime.Style.Add("width", _endWidth + "px");
        }
    }
}
