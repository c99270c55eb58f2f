/*
 * Combines a code box (txtNO), a read-only name box and a display box (txtShow) that shows
 * "[code]name". Buttons open CommonPage/UCPromotionProject.aspx through OpenQueryWindow3. On the
 * first load, client scripts are built with UCBaseType, PageName, BranchCls and HidButtonID baked
 * into their text, so the host must set these before that load. The name is then filled from the
 * code, and CheckCustomIsBranch is registered for AjaxPro calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.PublicComponent;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL.Entity;
using EVMETOR.Common;

public partial class Controls_UCPromotionProject : System.Web.UI.UserControl
{
    /// <summary>
    /// Its ToString must exactly match a BaseType member name (case matters), or Enum.Parse in
    /// Page_Load throws ArgumentException.
    /// </summary>
    private EVMETOR.Common.UCType _ucBaseType;
    private EVMETOR.Common.PageType _PageName;
    private EVMETOR.Common.BranchCls _BranchCls;
    /// <summary>
    /// Pixel widths; the setters apply them at once, and Page_Load applies them again on the first
    /// request.
    /// </summary>
    private int _noWidth = 100;
    private int _nameWidth = 150;
    private bool _ctlEnabled = true;
    private bool _TwoShow = true;
    private string _hidButtonID = "";
    private string _strJS = "";


    public EVMETOR.Common.UCType UCBaseType
    {
        get { return _ucBaseType; }
        set { _ucBaseType = value; }
    }

    public EVMETOR.Common.PageType PageName
    {
        get { return _PageName; }
        set { _PageName = value; }
    }

    public EVMETOR.Common.BranchCls BranchCls
    {
        set { _BranchCls = value; }
        get { return _BranchCls; }
    }

    /// <summary>
    /// No.控件显示宽度 
    /// </summary>
    public int noWidth
    {
        set
        {
            _noWidth = value;
            this.txtNO.Width = Unit.Pixel(_noWidth);
        }
        get
        {
            return _noWidth;
        }
    }

    /// <summary>
    /// Name控件显示宽度 
    /// </summary>
    public int nameWidth
    {
        set
        {
            _nameWidth = value;
            this.txtName.Width = Unit.Pixel(_nameWidth);
        }
        get
        {
            return _nameWidth;
        }
    }

    /// <summary>
    /// 控件是否可用
    /// </summary>
    public bool ctlEnabled
    {
        // Disabling adds readonly rather than setting Enabled false, so txtNO's value still posts
        // back; only enabling resets txtNO's colours and Enabled.
        set
        {
            _ctlEnabled = value;
            if (_ctlEnabled)
            {
                this.txtNO.Enabled = true;
                this.imgNO.Disabled = false;

                this.txtNO.Attributes.Remove("readonly");
                this.txtNO.ForeColor = Color.Black;
                this.txtNO.BackColor = Color.White;

                this.txtShow.Enabled = true;
                txtShow.Attributes.Remove("readonly");

                this.btnNO.Enabled = true;
            }
            else
            {
                this.txtNO.Attributes.Add("readonly", "readonly");
                this.imgNO.Disabled = true;

                txtNO.BackColor = Color.FromArgb(236, 231, 216);

                this.txtShow.Attributes.Add("readonly", "readonly");

                this.btnNO.Enabled = false;
            }
        }

        get
        {
            return _ctlEnabled;
        }
    }
    /// <summary>
    /// No控件
    /// </summary>
    public TextBox objNo
    {
        set
        {
            // Replaces the designer field, so the scripts and ClientIDs used afterwards refer to
            // the new box.
            txtNO = value;

            if (!string.IsNullOrEmpty(txtNO.Text))
            {
                txtShow.Text = string.Format("[{0}]", txtNO.Text);
            }

        }
        get { return this.txtNO; }
    }

    /// <summary>
    ///  Name控件
    /// </summary>
    public TextBox objName
    {

        set
        {
            // Appends only while txtShow ends with "]": after objNo "P01", a name of "Spring"
            // gives "[P01]Spring". An empty txtShow also passes, because -1 equals Length-1.
            txtName = value;
            if (!string.IsNullOrEmpty(txtName.Text) && txtShow.Text.LastIndexOf("]") == txtShow.Text.Length - 1)
            {
                txtShow.Text = txtShow.Text + txtName.Text;
            }
        }
        get
        {
            return txtName;
        }
    }

    /// <summary>
    ///  显示信息控件
    /// </summary>
    public TextBox objTextShow
    {
        set { txtShow = value; }
        get { return txtShow; }
    }

    /// <summary>
    /// Image图标控件
    /// </summary>
    public System.Web.UI.HtmlControls.HtmlImage objImage
    {
        get
        {
            return imgNO;
        }
    }

    /// <summary>
    /// 是否显示Name，默认为显示
    /// </summary>
    public bool TwoShow
    {
        set
        {
            _TwoShow = value;
            // A hidden txtName is not rendered, so the scripts' getElementById check finds null
            // and takes the branch without the name box.
            if (_TwoShow)
            {
                txtName.Visible = true;
            }
            else
            {
                txtName.Visible = false;
            }
        }
        get
        {
            return _TwoShow;
        }
    }

    /// <summary>
    /// 隐藏查询按钮的ID（主要用于保存相应的值回传）
    /// </summary>
    public string HidButtonID
    {
        set { _hidButtonID = value; }
        get { return _hidButtonID; }
    }

    private EVMETOR.Common.SIFunctions comFun = new EVMETOR.Common.SIFunctions();
    private EVMETOR.ISHOP4.BLL.SYSRoleBll _objRoleBll = new SYSRoleBll();

    public string StrJS
    {
        set
        {
            _strJS = value;
        }
        get
        {
            return _strJS;
        }
    }

    public bool IsWOrder { get; set; }

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so CheckCustomIsBranch stays callable from the client.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Controls_UCPromotionProject), this.Page);
        

        // The attributes are set once and kept in view state across postbacks.
        if (!IsPostBack)
        {
            // Enter (key 13) calls BranchHidQuery; when txtName is not rendered, an empty id is
            // passed instead.
            txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + txtName.ClientID + "')!=null){BranchHidQuery(this.id,'" + txtName.ClientID + "', '" + btnOpen.ClientID + "','" + this._ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "');}else{BranchHidQuery(this.id,'','" + btnOpen.ClientID + "','" + this._ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "');} }");
            txtNO.Attributes.Add("onblur", "if(trim(this.value)==''){ if(document.getElementById('" + txtName.ClientID + "')!=null){document.getElementById('" + txtName.ClientID + "').value='';} } if(checkObject(this,6)){return false;}");
            // Leaves at once when the button renders as disabled; otherwise it opens the query
            // page, adding HidButtonID and txtName to the query string only when txtName exists.
            // return false stops the button's postback.
            btnNO.Attributes.Add("onclick", "if(this.attributes['disabled'] && this.attributes['disabled'].value=='disabled') return;" + "if(document.getElementById('" + txtName.ClientID + "')==null){OpenQueryWindow3('','../../CommonPage/UCPromotionProject.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + BranchCls.ToString().Trim() + "&PageName=" + PageName.ToString().Trim() + "&txtShow=" + txtShow.ClientID + "&txtNO=" + txtNO.ClientID + "'); return false;}else{OpenQueryWindow3('','../../CommonPage/UCPromotionProject.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + BranchCls.ToString().Trim() + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + txtShow.ClientID + "&txtNO=" + txtNO.ClientID + "&txtName=" + txtName.ClientID + "'); return false;}");
            // Same as btnNO except that txtNO's ClientID is passed as OpenQueryWindow3's first
            // argument.
            btnOpen.Attributes.Add("onclick", "if(document.getElementById('" + txtName.ClientID + "')==null){OpenQueryWindow3('" + txtNO.ClientID + "','../../CommonPage/UCPromotionProject.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + BranchCls.ToString().Trim() + "&PageName=" + PageName.ToString().Trim() + "&txtShow=" + txtShow.ClientID + "&txtNO=" + txtNO.ClientID + "');return false;}else{OpenQueryWindow3('" + txtNO.ClientID + "','../../CommonPage/UCPromotionProject.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + BranchCls.ToString().Trim() + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + txtShow.ClientID + "&txtNO=" + txtNO.ClientID + "&txtName=" + txtName.ClientID + "');return false;}");
            // return false keeps Enter from submitting the form.
            txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + txtName.ClientID + "')!=null){BranchHidQuery(this.id,'" + txtName.ClientID + "', '" + btnOpen.ClientID + "','" + this._ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "'); return false;}else{BranchHidQuery(this.id,'','" + btnOpen.ClientID + "','" + this._ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "'); return false;} }");
            txtShow.Attributes.Add("onblur", "if(trim(this.value)==''){ document.getElementById('" + txtShow.ClientID + "').value='';  if(document.getElementById('" + txtName.ClientID + "')!=null){document.getElementById('" + txtName.ClientID + "').value='';} }");

            txtNO.Width = Unit.Pixel(_noWidth);
            txtName.Width = Unit.Pixel(_nameWidth);

            BaseType baseType = (BaseType)(Enum.Parse(typeof(BaseType), this._ucBaseType.ToString(), false));
            // The name is looked up from the code using the parsed BaseType.
            txtName.Text = PubClass.GetBaseName(txtNO.Text, baseType);

            txtName.Attributes.Add("readonly", "readonly");

            if (!string.IsNullOrEmpty(txtNO.Text))
            {
                // Builds the display text the same way objNo and objName do, but with both parts
                // trimmed.
                txtShow.Text = "[" + txtNO.Text.Trim() + "]" + txtName.Text.Trim();
            }
        }
    }

    protected void hidQuery_OnClick(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// 将当前检查的促销分组是否跟门店是总部客户供应商的交易客户
    /// </summary>
    /// <param name="supcustNo"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckCustomIsBranch(string supcustNo,string branchNo)
    {
        EVMETOR.ISHOP4.BLL.BDItemCombsplitBll ItemPricePlanBll = new EVMETOR.ISHOP4.BLL.BDItemCombsplitBll();
        string strReturn = "0";
        strReturn= ItemPricePlanBll.GetCheckCustomIsBranch(supcustNo,branchNo);
        // Null or empty from the BLL becomes "0"; any other string is passed through unchanged.
        strReturn = string.IsNullOrEmpty(strReturn) ? "0" : strReturn;
        return strReturn;
    }




}
