/*
 * Provides a reusable code-lookup box for ASP.NET pages: a code box (txtNO), a combined
 * "[code]name" box (txtShow), a read-only name box (txtName) and buttons that open selection
 * dialogs. On first load, Page_Load builds client-side onkeydown, onblur and onclick scripts and
 * picker URLs from UCBaseType, PageName, FilterCondition, HidButtonID and the rendered client IDs,
 * so the host must set those properties before that first load. SelectNoWin, which AjaxPro exposes
 * to client script, and the server-side hidQuery_OnClick both look a typed code up through
 * UCCommonBLL.GetBaseCode. Both use the login branch, operator and trade type from BasePage.GVar,
 * and both add Y/N/ALL rows for member-type lookups that find nothing. A single match fills the
 * boxes and can click a host-supplied hidden button; any other result clears the boxes and clicks
 * the picker button so the user can choose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.BCWeb;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL.CommonSetting;
using EVMETOR.ISHOP4.BLL.VipCard;
using EVMETOR.ISHOP4.BLL.BCWeb.ControlSettingBll;


using AjaxPro;

/// <summary>
/// Values kept in plain fields (lookup type, page, filter, hidden-button ID, widths) are not saved
/// in view state, so on each request they hold only what markup or the host sets during that
/// request. The generated scripts, by contrast, are rendered into control attributes once, on the
/// first load.
/// </summary>
public class Controls_UCBaseCode : System.Web.UI.UserControl
{
    SYSRoleBll _objRoleBll = new SYSRoleBll();
    /// <summary>
    /// Embedded without encoding into the Enter-key scripts and most picker URLs. The empty default
    /// matters: Page_Load calls FilterCondition.ToString(), which throws NullReferenceException on
    /// null, so a host must never assign null here.
    /// </summary>
    string _FilterCondition = "";
    /// <summary>
    /// Pixel widths for the code and name boxes. The property setters apply them at once, and
    /// Page_Load applies the stored field values again on first load; for example, noWidth = 120
    /// renders txtNO as 120px wide.
    /// </summary>
    int _noWidth = 100;
    int _nameWidth = 150;
    /// <summary>
    /// Records the last value given to ctlEnabled. Only the setter changes the child controls, so
    /// this default of true has no effect on rendering by itself.
    /// </summary>
    bool _ctlEnabled = true;
    /// <summary>
    /// Records the last value given to TwoShow. txtName is hidden only when the setter runs with
    /// false; leaving this default does not touch the control.
    /// </summary>
    bool _TwoShow = true;
    /// <summary>
    /// Client ID of a host button to click after a single match. The empty default means no click
    /// script is added. Page_Load calls ToString() on it, so null would throw there in the same way
    /// as FilterCondition.
    /// </summary>
    string _hidButtonID = "";
    /// <summary>
    /// Sent as the txtOtherID query parameter by the default open-query script and by the fallback
    /// and ReceivableManage/PaymentManage image and button handlers. It is concatenated directly,
    /// so a null value becomes an empty parameter.
    /// </summary>
    string _txtOtherID = "";
    SIFunctions comFun = new SIFunctions();

    /// <summary>
    /// Lookup kind. Its enum name is written into every script and URL Page_Load builds, parsed
    /// back into BaseType to resolve the name, and switched on to choose per-type titles and
    /// dialogs.
    /// </summary>
    private UCType _ucBaseType;
    private PageType _PageName;
    /// <summary>
    /// Read only by the BasicCode_Vendor…CheckPlanDocket case of the Page_Load switch, which copies
    /// it into txtShow.Enabled. Because a bool defaults to false, txtShow is disabled for those
    /// types unless the host sets TxtShowEnabled to true.
    /// </summary>
    private bool _txtShowEnabled;

    /// <summary>
    /// Child controls declared in the markup. txtNO holds the code, txtShow the "[code]name"
    /// display, and txtName the read-only name. hidQuery's client ID is passed to picker pages as
    /// BtnID, and btnOpen carries the client script that opens the picker.
    /// </summary>
    protected TextBox txtShow;
    protected Button btnNO;
    protected Button btnProClean;
    protected Button btnView;
    protected TextBox txtNO;
    protected HtmlImage imgNO;
    protected TextBox txtName;
    protected Button btnOpen;
    protected Button hidQuery;
    /// <summary>
    /// Cleared together with the code and name when a server-side lookup finds nothing or the code
    /// is empty; nothing in this file sets it to a value.
    /// </summary>
    protected TextBox HidBranchType;

    /// <summary>
    /// 基础条码类型
    /// </summary>
    public UCType UCBaseType
    {
        get { return _ucBaseType; }
        set { _ucBaseType = value; }
    }

    /// <summary>
    /// 页面名称
    /// </summary>
    public PageType PageName
    {
        get { return _PageName; }
        set { _PageName = value; }
    }

    /// <summary>
    /// 过滤条件(名称)所属柜组值
    /// </summary>
    public string FilterCondition
    {
        get { return _FilterCondition; }
        set { _FilterCondition = value; }
    }

    /// <summary>
    /// 编码长度（单位：像素）
    /// </summary>
    public int noWidth
    {
        get { return _noWidth; }
        // Writes to txtNO at once, so txtNO must already be assigned when this runs, or a
        // NullReferenceException follows; setting it from markup or after the control tree is
        // built meets that.
        set { _noWidth = value; txtNO.Width = Unit.Pixel(_noWidth); }
    }

    /// <summary>
    /// 名称长度（单位：像素）
    /// </summary>
    public int nameWidth
    {
        get { return _nameWidth; }
        // Like noWidth, this needs txtName to be assigned already. It takes effect even when
        // TwoShow has hidden the box.
        set { _nameWidth = value; txtName.Width = Unit.Pixel(_nameWidth); }
    }

    /// <summary>
    /// 编码 名称是否显示(true:可操作;false:不可操作) 2009-1-12
    /// </summary>
    public bool TxtShowEnabled
    {
        get { return _txtShowEnabled; }
        set
        {
            // Only stored here. It takes effect when Page_Load's switch reaches the
            // BasicCode_Vendor…CheckPlanDocket group on first load, so it must be set before that
            // load.
            _txtShowEnabled = value;
        }
    }

    /// <summary>
    /// 设置当前控件是否可用
    /// </summary>
    public bool ctlEnabled
    {
        get { return _ctlEnabled; }

        set
        {
            _ctlEnabled = value;

            // Enabling undoes every attribute the disabling branch adds: the readonly attributes
            // come off both boxes, the image is re-enabled, txtNO gets black-on-white colours, and
            // btnNO is enabled again.
            if (_ctlEnabled)
            {
                txtNO.Enabled = true;
                imgNO.Disabled = false;
                txtNO.Attributes.Remove("readonly");
                txtNO.ForeColor = System.Drawing.Color.Black;
                txtNO.BackColor = System.Drawing.Color.White;
                txtShow.Enabled = true;
                txtShow.Attributes.Remove("readonly");
                btnNO.Enabled = true;
            }
            else
            {
                // Disabling uses the readonly attribute plus a grey background instead of Enabled
                // = false on txtNO, so the code still goes out with the posted form; a disabled
                // input would be left out of it.
                txtNO.Attributes.Add("readonly", "readonly");
                imgNO.Disabled = true;
                txtNO.BackColor = System.Drawing.Color.FromArgb(236, 231, 216);
                txtShow.Attributes.Add("readonly", "readonly");
                btnNO.Enabled = false;

            }
        }
    }

    /// <summary>
    /// 编码输入框TextBox控件
    /// </summary>
    public TextBox objNo
    {
        // Replacing the control through this setter makes later code (Page_Load scripts, lookups)
        // use the new TextBox and its ClientID. It must therefore happen before Page_Load if the
        // generated scripts are to point at it.
        get { return txtNO; }
        set { txtNO = value; }
    }

    /// <summary>
    /// 名称输入框TextBox控件
    /// </summary>
    public TextBox objName
    {
        get { return txtName; }
        set { txtName = value; }
    }

    /// <summary>
    /// 图片按钮
    /// </summary>
    public HtmlImage objImage
    {
        get { return imgNO; }
    }

    /// <summary>
    /// 编码名称输入TextBox控件
    /// </summary>
    public TextBox objTextShow
    {
        // Exposes the "[code]name" box. Client scripts clear txtNO and txtName when this box is
        // blurred empty, so a host writing here changes what those handlers see.
        get { return txtShow; }
        set { txtShow = value; }
    }

    /// <summary>
    /// 验证按钮
    /// </summary>
    public Button objbtnNO
    {
        get { return btnNO; }
        set { btnNO = value; }
    }

    /// <summary>
    /// 交易类型(用于二维码输入框)
    /// </summary>
    public String TransNO { get; set; }

    #region UcBaseCode控件部分修复后领料单拣货无法完成2014-04-09
    /// <summary>
    /// 是否显示第二个输入框
    /// </summary>
    public bool TwoShow
    {
        get { return _TwoShow; }
        set
        {
            _TwoShow = value;

            // A control with Visible = false is not rendered at all. That is why every generated
            // script checks document.getElementById(txtName) for null and passes an empty name ID
            // when TwoShow is false.
            if (_TwoShow)
            {
                txtName.Visible = true;
            }
            else
            {
                txtName.Visible = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// 查询按钮dell事件id
    /// </summary>
    public string HidButtonID
    {
        get { return _hidButtonID; }
        set { _hidButtonID = value; }
    }

    /// <summary>
    /// 其他信息代码ID
    /// </summary>
    public string TxtOtherID
    {
        get { return _txtOtherID; }
        set { _txtOtherID = value; }
    }

    /// <summary>
    /// Backing field for IsWorder. It is read only by the StcClass case in Page_Load, where true
    /// adds the alphanumeric filter and sends IsWorder=1 to the category picker.
    /// </summary>
    private bool Isworder;

    /// <summary>
    ///  商品类别选择时是否限制编码只能输入字母和数字(IsWorder=1)
    /// </summary>
    public bool IsWorder
    {
        get { return Isworder; }
        set { Isworder = value; }
    }

    /// <summary>
    /// 页面加载事件，初始化部分事件处理
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Runs on every request, postbacks included, so the Controls_UCBaseCode client proxy is
        // emitted each time the page renders. SelectNoWin's returned script calls
        // Controls_UCBaseCode.CheckCustomIsBranch through this proxy.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Controls_UCBaseCode), this.Page);


        // All client handlers are attached only on the first load and are carried across postbacks
        // by the controls' view state. Property values that change on a postback therefore do not
        // regenerate the scripts.
        if (!Page.IsPostBack)
        {
            //编码输入框加载事件
            txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + txtName.ClientID + "')!=null){BaseCodeHidQuery(this.id,'" + txtName.ClientID + "', '" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "','" + FilterCondition.ToString() + "'); event.stopPropagation(); }else{BaseCodeHidQuery(this.id,'','" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "','" + FilterCondition.ToString() + "');} return false; }");

            // The same Enter handler on the display box, so typing a code into either txtNO or
            // txtShow starts the same lookup.
            txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + txtName.ClientID + "')!=null){BaseCodeHidQuery(this.id,'" + txtName.ClientID + "', '" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "','" + FilterCondition.ToString() + "'); event.stopPropagation(); }else{BaseCodeHidQuery(this.id,'','" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "','" + FilterCondition.ToString() + "');} return false; }");
            // Default click script for btnOpen. It opens UCBaseCode.aspx, passing txtNO as the
            // target, hidQuery's ID as BtnID, and the show/code/other IDs. nameID is worked out
            // when the user clicks, so the URL ends with "&txtName=" followed by txtName's client
            // ID, or with nothing when the name box is hidden.
            string strOpenQuery = "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&FilterCondition=" + this.FilterCondition.ToString() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtOtherID=" + this._txtOtherID + "&txtName='+nameID); return false;";
            // Member-employee lookups get only the blur handlers: emptying the code clears the
            // name. Unlike the final else branch, no checkObject call runs on blur.
            if (this.UCBaseType == UCType.Control_WebControlBaseCode_MemEmployBase)
            {
                txtNO.Attributes.Add("onblur", "if(trim(this.value)==''){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");
                // Emptying the display box clears the code and name too. For example, deleting
                // "[A01]Apple" from txtShow blanks txtNO and txtName, so a postback does not keep
                // a stale code behind an empty display.
                txtShow.Attributes.Add("onblur", "if(trim(this.value)==''){document.getElementById('" + this.txtNO.ClientID + "').value=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");
            }
            else if (this.UCBaseType == UCType.Control_WebControlBaseCode_Item)
            {
                // Item lookups get the same blur-only handlers as member employees. On most pages
                // the Item case of the switch below then replaces the onkeydown handlers with
                // item-dialog scripts.
                txtNO.Attributes.Add("onblur", "if(trim(this.value)==''){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");
                txtShow.Attributes.Add("onblur", "if(trim(this.value)==''){document.getElementById('" + this.txtNO.ClientID + "').value=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");
            }
            else if (this.UCBaseType == UCType.Control_WebControlBaseCode_group)
            {
                // Group lookups replace the default Enter handlers with a copy that leaves out
                // stopPropagation. No onblur is added in this branch, so emptying the box does not
                // clear the name.
                txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){BaseCodeHidQuery(this.id,'" + this.txtName.ClientID + "', '" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "','" + FilterCondition.ToString() + "');}else{BaseCodeHidQuery(this.id,'','" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "','" + FilterCondition.ToString() + "');} return false; }");
                txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){BaseCodeHidQuery(this.id,'" + this.txtName.ClientID + "', '" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "','" + FilterCondition.ToString() + "');}else{BaseCodeHidQuery(this.id,'','" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "','" + FilterCondition.ToString() + "');} return false; }");
            }
            else if (this.UCBaseType == UCType.Control_WebControlBaseCode_Branch && this.PageName == PageType.BcLossQue)
            {
                //分店的一些查询问题
                txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){BaseCodeHidQuery(this.id,'" + this.txtName.ClientID + "', '" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "', document.getElementById('txtBranchNo_txtNO').value);}else{BaseCodeHidQuery(this.id,'','" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "', document.getElementById('txtBranchNo_txtNO').value);} return false; }");
                // For branch lookups on BcLossQue, the filter argument is read from the element
                // 'txtBranchNo_txtNO' each time Enter is pressed, instead of using the
                // FilterCondition fixed at render time, so it follows whatever branch is currently
                // typed on the page.
                txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){BaseCodeHidQuery(this.id,'" + this.txtName.ClientID + "', '" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "',document.getElementById('txtBranchNo_txtNO').value);}else{BaseCodeHidQuery(this.id,'','" + btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + HidButtonID.ToString() + "', document.getElementById('txtBranchNo_txtNO').value);} return false; }");

                // Besides clearing the name on an empty code, blur calls the client function
                // checkObject(this, 6); a true result makes the handler return false.
                txtNO.Attributes.Add("onblur", "if(trim(this.value)==''){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} } if(checkObject(this,6)){return false;}");
                txtShow.Attributes.Add("onblur", "if(trim(this.value)==''){document.getElementById('" + this.txtNO.ClientID + "').value='';  if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");
                // Replaces the default open-query script so that btnOpen also sends the branch
                // number typed in 'txtBranchNo_txtNO' as FilterCondition, read with jQuery at
                // click time. This variant leaves out txtOtherID.
                strOpenQuery = "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&FilterCondition='+$('#txtBranchNo_txtNO').val()+'&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;";
            }
            else
            {
                //增加编码框的信息  
                txtNO.Attributes.Add("onblur", "if(trim(this.value)==''){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} } if(checkObject(this,6)){return false;}");
                // Default blur handling for every other lookup type: the same clearing as above,
                // plus the checkObject call on the code box.
                txtShow.Attributes.Add("onblur", "if(trim(this.value)==''){document.getElementById('" + this.txtNO.ClientID + "').value='';  if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");

            }

            //对需要判断分店的情况进行判断
            if (PageName == PageType.GoodsReceiptBill)
            {
                // On goods receipt bills, the image and button read the branch from the page
                // element 'ctl00_CPHSheetMaster_txtBranchIN_txtNO' at click time and send it as
                // ApplyBranchNo. If that element is missing, an empty branch is sent.
                // FilterCondition and txtOtherID are not passed on this page.
                imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}var branchno='';if(document.getElementById('ctl00_CPHSheetMaster_txtBranchIN_txtNO')!=null){branchno=document.getElementById('ctl00_CPHSheetMaster_txtBranchIN_txtNO').value};   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ApplyBranchNo='+branchno+'&txtName='+nameID);return false;");
                btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}var branchno='';if(document.getElementById('ctl00_CPHSheetMaster_txtBranchIN_txtNO')!=null){branchno=document.getElementById('ctl00_CPHSheetMaster_txtBranchIN_txtNO').value};   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ApplyBranchNo='+branchno+'&txtName='+nameID);return false;");
            }
            else if (PageName == PageType.GoodsIssueBill)
            {
                // Goods issue bills do the same but read the branch from
                // 'ctl00_CPHSheetMaster_txtBranchOut_txtNO'.
                imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}var branchno='';if(document.getElementById('ctl00_CPHSheetMaster_txtBranchOut_txtNO')!=null){branchno=document.getElementById('ctl00_CPHSheetMaster_txtBranchOut_txtNO').value};   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ApplyBranchNo='+branchno+'&txtName='+nameID); return false;");
                btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}var branchno='';if(document.getElementById('ctl00_CPHSheetMaster_txtBranchOut_txtNO')!=null){branchno=document.getElementById('ctl00_CPHSheetMaster_txtBranchOut_txtNO').value};   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ApplyBranchNo='+branchno+'&txtName='+nameID);return false;");

            }
            else if (UCBaseType == UCType.Control_WebControlBaseCode_Branch && PageName == PageType.BcLossQue)
            {
                // Branch lookups on BcLossQue send the live value of 'txtBranchNo_txtNO' as
                // FilterCondition from the image and button, matching the Enter and btnOpen
                // scripts set above.
                imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&FilterCondition='+document.getElementById('txtBranchNo_txtNO').value+'&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&FilterCondition='+document.getElementById('txtBranchNo_txtNO').value+'&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
            }
            else if (PageName == PageType.ReceivableManage || PageName == PageType.PaymentManage)
            {
                // Receivable and payment pages send FilterCondition and txtOtherID from the image
                // and button, in the same URL form as the fallback branch.
                imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&FilterCondition=" + this.FilterCondition.ToString() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtOtherID=" + this._txtOtherID + "&txtName='+nameID);return false;");
                btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&FilterCondition=" + this.FilterCondition.ToString() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtOtherID=" + this._txtOtherID + "&txtName='+nameID);return false;");
            }
            else
            {
                //对查询按钮的加载事件
                imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&FilterCondition=" + this.FilterCondition.ToString() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtOtherID=" + this._txtOtherID + "&txtName='+nameID);return false;");
                // Every other page uses the generic UCBaseCode.aspx picker with the fixed
                // FilterCondition and txtOtherID. The switch below still replaces these handlers
                // for customer, vendor, category, item and several basic-code types.
                btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCode.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&FilterCondition=" + this.FilterCondition.ToString() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtOtherID=" + this._txtOtherID + "&txtName='+nameID);return false;");
            }
            // Set after the if-chains so the BcLossQue variant of strOpenQuery is used. Switch
            // cases that set their own btnOpen onclick replace this one.
            btnOpen.Attributes.Add("onclick", strOpenQuery);
            //文本框大小
            txtNO.Width = Unit.Pixel(this._noWidth);
            // Applies the widths again, because the property setters only run when the host
            // assigns them.
            txtName.Width = Unit.Pixel(this._nameWidth);
            // Converts the lookup type to BaseType by name, case-sensitively. BaseType must define
            // a member with exactly the same name as the current UCType value; otherwise
            // Enum.Parse throws ArgumentException and the page fails on first load.
            BaseType baseTypeName = (BaseType)Enum.Parse(typeof(BaseType), _ucBaseType.ToString(), false);
            // The name is resolved from whatever code txtNO holds on first load (from markup or
            // set by the host beforehand), so a preset code shows its name without any user
            // action.
            this.txtName.Text = PubClass.GetBaseName(txtNO.Text, baseTypeName);
            // The name box is read-only in the browser; only scripts and the lookups in this file
            // fill it.
            txtName.Attributes.Add("readonly", "readonly");
            if (!String.IsNullOrEmpty(txtNO.Text))
            {
                // Builds the display text from the resolved code and name: code "A01" with name
                // "Apple" gives "[A01]Apple".
                txtShow.Text = "[" + txtNO.Text.Trim() + "]" + txtName.Text.Trim();
                if (this.PageName == PageType.ReceivableManage)
                {
                    // Receivable pages keep a comma-terminated code list and show it as is. "A01"
                    // becomes "A01," and "A01,B02," is left unchanged; the display box then shows
                    // the list instead of "[code]name".
                    if (!this.txtNO.Text.Trim().EndsWith(","))
                    {
                        this.txtNO.Text = this.txtNO.Text.Trim() + ",";
                    }
                    this.txtShow.Text = this.txtNO.Text;

                }

                //添加
                if (_ucBaseType == UCType.Control_BaseCodeName)
                {
                    // Runs after the ReceivableManage step, so for Control_BaseCodeName the
                    // display box shows only the trimmed code, with no brackets and no name.
                    txtShow.Text = txtNO.Text.Trim();
                }
            }
            // Runs after both if-chains, so any handler set in a case here replaces the one chosen
            // above. Cases that only set a title keep the handlers from the chains.
            switch (_ucBaseType)
            {
                case UCType.Control_WebControlBaseCode_Usr:
                    txtNO.Attributes.Add("title", "请输入操作员的编码");
                    break;
                case UCType.Control_WebControlBaseCode_Clerk:
                    txtNO.Attributes.Add("title", "请输入收银员的编码");
                    break;
                case UCType.Control_WebControlBaseCode_Customer:
                    txtNO.Attributes.Add("title", "请输入客户的编码");
                    //总部添加 客户必须重新选择
                    if (this.PageName == PageType.PriceAdjustSingle)
                    {
                        // When a customer is already chosen on single price adjustment, a confirm
                        // dialog asks before opening the customer picker. Cancelling returns
                        // false, so the selection stays as it is.
                        imgNO.Attributes.Add("onclick", "if(document.getElementById('" + this.txtNO.ClientID + "').value!='') {if(!confirm('变动客户,将变动所选商品的单价,请确认是否变更?')) {return false;}} var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                        btnNO.Attributes.Add("onclick", "if(document.getElementById('" + this.txtNO.ClientID + "').value!='') {if(!confirm('变动客户,将变动所选商品的单价,请确认是否变更?')) {return false;}} var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");

                    }
                    else
                    {
                        // On other pages the customer picker opens through OpenQueryWindow2 with
                        // no confirmation.
                        imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                        btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                    }
                    // Replaces btnOpen for customer lookups on every page, including BcLossQue, so
                    // the picker opened after an ambiguous lookup is CustomSelect.aspx and not the
                    // generic page.
                    btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow2('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    break;
                case UCType.ALLCustom:
                    // The all-customer lookup uses the same confirm-and-picker logic as the
                    // customer case, with its own type name in the URLs.
                    txtNO.Attributes.Add("title", "请输入客户的编码");
                    //总部添加 客户必须重新选择
                    if (this.PageName == PageType.PriceAdjustSingle)
                    {
                        imgNO.Attributes.Add("onclick", "if(document.getElementById('" + this.txtNO.ClientID + "').value!='') {if(!confirm('变动客户,将变动所选商品的单价,请确认是否变更?')) {return false;}} var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                        btnNO.Attributes.Add("onclick", "if(document.getElementById('" + this.txtNO.ClientID + "').value!='') {if(!confirm('变动客户,将变动所选商品的单价,请确认是否变更?')) {return false;}} var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");

                    }
                    else
                    {
                        imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                        btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    }
                    btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow2('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/CustomSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    break;
                case UCType.Control_WebControlBaseCode_Vendor:
                    txtNO.Attributes.Add("title", "请输入供应商的编码或助记码");
                    //总部添加 客户必须重新选择
                    if (this.PageName == PageType.PriceAdjust)
                    {
                        // On price adjustment, changing an already chosen vendor first asks for
                        // confirmation, because the chosen vendor drives the item prices. The
                        // picker opens through OpenQueryWindow5 on SupcustSelect.aspx.
                        imgNO.Attributes.Add("onclick", "if(document.getElementById('" + this.txtNO.ClientID + "').value!='') {if(!confirm('变动供应商,将变动所选商品的价格,请确认是否变更?')) {return false;}} var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow5('','" + Settings.Path + "/CommonPage/SupcustSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + " &txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                        btnNO.Attributes.Add("onclick", "if(document.getElementById('" + this.txtNO.ClientID + "').value!='') {if(!confirm('变动供应商,将变动所选商品的价格,请确认是否变更?')) {return false;}} var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow5('','" + Settings.Path + "/CommonPage/SupcustSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + " &txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");

                    }
                    else
                    {
                        imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow5('','" + Settings.Path + "/CommonPage/SupcustSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                        btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow5('','" + Settings.Path + "/CommonPage/SupcustSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);  return false;");
                    }
                    // Unlike the other btnOpen scripts, this one passes txtShow's client ID, not
                    // txtNO's, as the first argument to the window helper.
                    btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow5('" + txtShow.ClientID + "','" + Settings.Path + "/CommonPage/SupcustSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    break;
                case UCType.Control_WebControlBaseCode_Branch:
                    // Branch lookups only get a title here, so they keep the handlers from the
                    // BcLossQue branches or the generic ones.
                    txtNO.Attributes.Add("title", "请输入营业员的编码");
                    break;
                case UCType.Control_WebControlBaseCode_StcClass:
                    txtNO.Attributes.Add("title", "请输入商品类别的编码");
                    // Parsing PageName's own name back into PageType gives the same value, so this
                    // is a plain comparison. On multi-card recharge pages, category lookups keep
                    // the generic handlers from the chains.
                    if (((PageType)Enum.Parse(typeof(PageType), this.PageName.ToString())) != PageType.ValueCardRecharge_Multi)
                    {

                        if (this.IsWorder == true)
                        {
                            // On each key release, non-alphanumeric characters are stripped: "A-1
                            // b" becomes "A1b". Then the client function limitLength(this, 2) is
                            // called. IsWorder=1 is also sent to ItemClsSelect.aspx from all three
                            // launchers.
                            this.txtNO.Attributes.Add("onkeyup", "try{value=value.replace(/[^A-Za-z0-9]/g,'');}catch(e){};limitLength(this,2)");
                            imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow4('','" + Settings.Path + "/CommonPage/ItemClsSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&IsWorder=1&txtName='+nameID); return false;");
                            btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow4('','" + Settings.Path + "/CommonPage/ItemClsSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&IsWorder=1&txtName='+nameID); return false;");
                            btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow4('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/ItemClsSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&IsWorder=1&txtName='+nameID); return false;");

                        }
                        else
                        {

                            // Without IsWorder the category picker opens with the same parameters,
                            // minus the IsWorder flag, and no input filter is attached.
                            imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow4('','" + Settings.Path + "/CommonPage/ItemClsSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                            btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow4('','" + Settings.Path + "/CommonPage/ItemClsSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                            btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow4('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/ItemClsSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                        }


                    }
                    break;


                case UCType.Control_WebControlBaseCode_Disty:
                    txtNO.Attributes.Add("title", "请输入分店区域的编码");
                    break;
                case UCType.Control_WebControlBaseCode_Store:
                    txtNO.Attributes.Add("title", "请输入分店的编码");
                    break;
                case UCType.Control_WebControlBaseCode_Emp:
                    txtNO.Attributes.Add("title", "请输入经手人的编码");
                    break;
                case UCType.BasicCode_Worker:
                    txtNO.Attributes.Add("title", "请输入职务编码");
                    break;
                case UCType.BasicCode:
                    txtNO.Attributes.Add("title", "请输入代码编号");
                    break;
                case UCType.BasicCode_Counter:
                    txtNO.Attributes.Add("title", "请输入柜组编码");
                    break;
                case UCType.BasicCode_Rank:
                    txtNO.Attributes.Add("title", "请输入岗位编码");
                    break;
                case UCType.BasicCode_StlReson:
                    txtNO.Attributes.Add("title", "请输入原因编号");
                    break;
                case UCType.GroupBasicCode:
                    txtNO.Attributes.Add("title", "请输入复合商品编号");
                    break;
                case UCType.Control_WebControlBaseCode_SupplierOrCustomer:
                    txtNO.Attributes.Add("title", "请输入供应商或者是客户的编码");
                    break;
                case UCType.Control_WebControlBaseCode_Brand:
                    txtNO.Attributes.Add("title", "请输入品牌编码");
                    break;
                case UCType.Control_WebControlBaseCode_CertStyle:
                    txtNO.Attributes.Add("title", "请输入证照类型编码");
                    break;
                case UCType.BasicCode_Docket:
                    txtNO.Attributes.Add("title", "请输入盘点批号编码");
                    break;
                case UCType.Control_WebControlBaseCode_Role:
                    txtNO.Attributes.Add("title", "请输入角色编码");
                    break;
                case UCType.Control_WebControlBaseCode_POSTrade:
                    txtNO.Attributes.Add("title", "请输入单号");
                    break;
                case UCType.Control_WebControlBaseCode_Item:
                    // Item lookups replace the Enter, image, button and open scripts with
                    // item-dialog versions, except on multi-card recharge pages, which get only a
                    // title.
                    if (((PageType)Enum.Parse(typeof(PageType), this.PageName.ToString())) != PageType.ValueCardRecharge_Multi)
                    {
                        string pageNameParam = "";
                        // pageNameParam is non-empty only on PriceAdjustSelect. That page falls
                        // into the last branch below, so the ItemBarcodeQuery and Posmenu branches
                        // always send an empty pageName.
                        if (this.PageName == PageType.PriceAdjustSelect)
                        {
                            pageNameParam = PageName.ToString().Trim();
                        }
                        if (this.PageName == PageType.ItemBarcodeQuery)
                        {
                            txtNO.Attributes.Add("title", "请输入商品货号");
                            // On Enter, the client GetItemInfo(code, codeId, nameId) is tried
                            // first; a true result ends the handler. Otherwise a modal
                            // ItemSelect.aspx opens with the typed text as item_no, and a
                            // non-empty returned value is written into txtNO.
                            txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtNO.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&TransNO=" + TransNO + "&item_no=' + document.getElementById('" + txtNO.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result;return false; }");
                            // The display-box variant sends MasterSel=2 with the code and display
                            // box IDs. It searches on txtShow's text and writes the dialog's
                            // result back into txtShow.
                            txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtShow.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&MasterSel=2&txtNo=" + txtNO.ClientID + "&txtShow=" + txtShow.ClientID + "&pageName=" + pageNameParam + "&TransNO=" + TransNO + "&item_no=' + document.getElementById('" + txtShow.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtShow.ClientID + "').value=result;return false; }");
                            txtNO.Attributes.Add("onclick", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtNO.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&TransNO=" + TransNO + "&TransNO='" + TransNO + "'&item_no=' + document.getElementById('" + txtNO.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result; return false;}");
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            // The format arguments map to {0} path, {1} pageNameParam, {2} txtNO,
                            // {3} txtName, {4} TransNO, {5} txtShow. This URL has no {3}, so the
                            // name box ID is not sent. The surrounding single quotes make the URL
                            // a JavaScript string literal inside showModalDialog(...).
                            sb.AppendFormat("'{0}/CommonPage/ItemSelect.aspx?mutilFlag=0&MasterSel=2&pageName={1}&txtNo={2}&txtShow={5}&TransNO={4}'", Settings.Path, pageNameParam, txtNO.ClientID, txtName.ClientID, TransNO, txtShow.ClientID);
                            // The image and button open the item dialog without reading its return
                            // value here. return false stops the button from posting back.
                            imgNO.Attributes.Add("onclick", string.Format("var result=showModalDialog({0},'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');return false;", sb.ToString()));
                            btnNO.Attributes.Add("onclick", string.Format("var result=showModalDialog({0},'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');return false;", sb.ToString()));
                            // btnOpen opens the item dialog without an item_no and passes
                            // HidButtonID; a non-empty result replaces txtNO's value.
                            btnOpen.Attributes.Add("onclick", "var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&HidButtonID=" + HidButtonID + "'; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result; return false;");
                        }
                        else if (this.PageName == PageType.Posmenu)
                        {
                            txtNO.Attributes.Add("title", "请输入商品货号");
                            txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtNO.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&TransNO=" + TransNO + "&item_no=' + document.getElementById('" + txtNO.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result;return false; }");
                            // Point-of-sale menu pages use the same scheme as barcode query, but
                            // with MasterSel=3.
                            txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtShow.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&MasterSel=3&txtNo=" + txtNO.ClientID + "&txtShow=" + txtShow.ClientID + "&pageName=" + pageNameParam + "&TransNO=" + TransNO + "&item_no=' + document.getElementById('" + txtShow.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtShow.ClientID + "').value=result;return false; }");
                            txtNO.Attributes.Add("onclick", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtNO.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&TransNO=" + TransNO + "&TransNO='" + TransNO + "'&item_no=' + document.getElementById('" + txtNO.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result; return false;}");
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            // Unlike the barcode-query URL, this one also sends txtName={3}, so
                            // the dialog receives all three box IDs.
                            sb.AppendFormat("'{0}/CommonPage/ItemSelect.aspx?mutilFlag=0&MasterSel=3&pageName={1}&txtNo={2}&txtShow={5}&TransNO={4}&txtName={3}'", Settings.Path, pageNameParam, txtNO.ClientID, txtName.ClientID, TransNO, txtShow.ClientID);
                            imgNO.Attributes.Add("onclick", string.Format("var result=showModalDialog({0},'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');return false;", sb.ToString()));
                            btnNO.Attributes.Add("onclick", string.Format("var result=showModalDialog({0},'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');return false;", sb.ToString()));
                            btnOpen.Attributes.Add("onclick", "var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&HidButtonID=" + HidButtonID + "'; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result; return false;");

                        }
                        else
                        {
                            txtNO.Attributes.Add("title", "请输入商品货号");
                            // Default item pages also call the client SetItemName(result, nameId)
                            // after a selection from the Enter dialog, so the name box is filled
                            // as well as the code.
                            txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtNO.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&item_no=' + document.getElementById('" + txtNO.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result;SetItemName(result,'" + txtName.ClientID + "');return false; }");
                            // The display-box Enter dialog here uses MasterSel=1 and sends the
                            // code, display and name box IDs along with TransNO.
                            txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtShow.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&MasterSel=1&txtNo=" + txtNO.ClientID + "&txtShow=" + txtShow.ClientID + "&txtName=" + txtName.ClientID + "&pageName=" + pageNameParam + "&TransNO=" + TransNO + "&item_no=' + document.getElementById('" + txtShow.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtShow.ClientID + "').value=result;return false; }");
                            txtNO.Attributes.Add("onclick", "if(event.keyCode==13){if (GetItemInfo(document.getElementById('" + txtNO.ClientID + "').value,'" + txtNO.ClientID + "','" + txtName.ClientID + "')) return ;var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&item_no=' + document.getElementById('" + txtNO.ClientID + "').value + ''; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result;SetItemName(result,'" + txtName.ClientID + "'); return false;}");
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            // Sends all three box IDs and TransNO with MasterSel=1; this is the
                            // only item URL whose pageName can be non-empty.
                            sb.AppendFormat("'{0}/CommonPage/ItemSelect.aspx?mutilFlag=0&MasterSel=1&pageName={1}&txtShow={5}&txtNo={2}&txtName={3}&TransNO={4}'", Settings.Path, pageNameParam, txtNO.ClientID, txtName.ClientID, TransNO, txtShow.ClientID);
                            imgNO.Attributes.Add("onclick", string.Format("var result=showModalDialog({0},'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no'); return false;", sb.ToString()));
                            btnNO.Attributes.Add("onclick", string.Format("var result=showModalDialog({0},'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no'); return false;", sb.ToString()));
                            // After a selection, btnOpen writes the chosen code into txtNO and
                            // asks SetItemName to fill the name box.
                            btnOpen.Attributes.Add("onclick", "var url='" + Settings.Path + "/CommonPage/ItemSelect.aspx?mutilFlag=0&pageName=" + pageNameParam + "&HidButtonID=" + HidButtonID + "'; var result=showModalDialog(url,'subpage','dialogHeight=463px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no');if(result == null) return;if(result.length <= 0) return;document.getElementById('" + txtNO.ClientID + "').value=result;SetItemName(result,'" + txtName.ClientID + "'); return false;");

                        }
                    }
                    else
                    {
                        // On multi-card recharge pages, item lookups keep the generic
                        // UCBaseCode.aspx handlers and only get the item-code title.
                        txtNO.Attributes.Add("title", "请输入商品货号");
                    }

                    break;
                case UCType.PaymentType:
                    txtNO.Attributes.Add("title", "请输入付款方式代码");
                    break;
                case UCType.Control_WebControlBaseCode_MemberType:
                // Two member-type kinds share one title. Both also receive the Y/N/ALL rows in the
                // lookups when nothing is found.
                case UCType.ControlSPMemberType:
                    txtNO.Attributes.Add("title", "请输入会员等级代码");
                    break;
                case UCType.Control_WebControlBaseCode_MemberTypeAll:
                    txtNO.Attributes.Add("title", "请输入会员等级代码");
                    // FilterCondition is URL-encoded and sent as ValueNotIn to UCBaseCodeAll.aspx.
                    // For example, "A,B" is sent as "A%2cB".
                    imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCodeAll.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ValueNotIn=" + HttpUtility.UrlEncode(this.FilterCondition) + "&txtName='+nameID); return false;");
                    btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCodeAll.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ValueNotIn=" + HttpUtility.UrlEncode(this.FilterCondition) + "&txtName='+nameID); return false;");
                    btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/UCBaseCodeAll.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ValueNotIn=" + HttpUtility.UrlEncode(this.FilterCondition) + "&txtName='+nameID); return false;");
                    break;
                case UCType.Control_WebControl_DealType:
                    txtNO.Attributes.Add("title", "请输入收支类型代码");
                    break;
                case UCType.Control_WebControlBaseCode_SalesMemberBase:
                    txtNO.Attributes.Add("title", "请输入会员ID");
                    break;

                case UCType.Control_WebControlBaseCode_USRSubject:
                    txtNO.Attributes.Add("title", "请输入主题ID");
                    break;

                case UCType.Control_WebControlBaseCode_MemEmployBase:
                    txtNO.Attributes.Add("title", "请输入会员ID");
                    break;
                case UCType.Control_WebControlBaseCode_ActiveType:
                    txtNO.Attributes.Add("title", "请输入促销类型代码");
                    break;
                case UCType.Control_WebControlBaseCode_ActiveRange:
                    txtNO.Attributes.Add("title", "请输入促销范围代码");
                    break;
                case UCType.BasicCode_Vendor:
                case UCType.BasicCode_StcClass:
                case UCType.BasicCode_Area:
                case UCType.BasicCode_Region:
                case UCType.BasicCode_SaleStore:
                case UCType.BasicCode_SupplierUnit:
                case UCType.Control_WebControlBaseCode_Peason:
                case UCType.Control_WebControlBaseCode_Promotions:
                case UCType.Control_WebControlBaseCode_CheckPlanDocket:
                    // This group of basic-code types lets the host decide whether the display box
                    // is usable (see TxtShowEnabled, which defaults to false). The types open
                    // BasicCodeSelect.aspx through OpenQueryWindow2.
                    txtShow.Enabled = TxtShowEnabled;
                    txtNO.Attributes.Add("title", "请输入编码");
                    imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/BasicCodeSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                    btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/BasicCodeSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow2('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/BasicCodeSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");

                    // The clear button is shown only for this group and for gift packages. Its
                    // script blanks the name, code and display boxes on the client without a
                    // postback.
                    btnProClean.Visible = true;
                    btnProClean.Attributes.Add("onclick", " document.getElementById('" + this.txtName.ClientID + "').value='';  document.getElementById('" + this.txtNO.ClientID + "').value='';document.getElementById('" + this.txtShow.ClientID + "').value='';  return false;");
                    break;
                case UCType.BasicCode_Package:
                case UCType.BasicCode_FlowType:
                case UCType.BasicCode_Flow:
                case UCType.BasicCode_FlowNode:
                case UCType.BasicCode_Process:
                case UCType.BasicCode_ProcessNode:
                case UCType.BasicCode_Approve:
                case UCType.BasicCode_ApproveNode:
                case UCType.BasicCode_ApproveType:
                case UCType.BasicCode_ApproveUser:
                    // For package, flow, process and approval codes, the display box is always
                    // disabled, so entry is only through the code box or the picker.
                    txtShow.Enabled = false;
                    txtNO.Attributes.Add("title", "请输入编码");
                    imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/BasicCodeSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                    btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/BasicCodeSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow2('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/BasicCodeSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    break;
                case UCType.BasicCode_ItemPlace:
                    txtNO.Attributes.Add("title", "请输入编码");
                    // Item-place codes use the same launcher layout as the basic codes but open
                    // ItemPlaceSelect.aspx.
                    imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/ItemPlaceSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID);return false;");
                    btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow2('','" + Settings.Path + "/CommonPage/ItemPlaceSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow2('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/ItemPlaceSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    break;
                case UCType.PlusSchemeList:
                    txtNO.Attributes.Add("title", "请输入PLUS方案编号");
                    // PLUS scheme lookups reuse the UCBaseCodeAll.aspx picker and the URL-encoded
                    // ValueNotIn filter of the MemberTypeAll case.
                    imgNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCodeAll.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ValueNotIn=" + HttpUtility.UrlEncode(this.FilterCondition) + "&txtName='+nameID); return false;");
                    btnNO.Attributes.Add("onclick", "var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','" + Settings.Path + "/CommonPage/UCBaseCodeAll.aspx?UCBaseType=" + _ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ValueNotIn=" + HttpUtility.UrlEncode(this.FilterCondition) + "&txtName='+nameID); return false;");
                    btnOpen.Attributes.Add("onclick", "var nameID='';if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}  OpenQueryWindow('" + this.txtNO.ClientID + "','" + Settings.Path + "/CommonPage/UCBaseCodeAll.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BtnID=" + hidQuery.ClientID + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + this.HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&ValueNotIn=" + HttpUtility.UrlEncode(this.FilterCondition) + "&txtName='+nameID); return false;");
                    break;
                case UCType.Control_WebControlBaseCode_GiftPackage:
                    // Gift packages get the clear button, which blanks all three boxes.
                    btnProClean.Visible = true;
                    btnProClean.Attributes.Add("onclick", " document.getElementById('" + this.txtName.ClientID + "').value='';  document.getElementById('" + this.txtNO.ClientID + "').value='';document.getElementById('" + this.txtShow.ClientID + "').value='';  return false;");

                    //增加查看方案明细的按钮
                    btnView.Visible = true;
                    // The view button passes only the code box ID, so OpenGiftPackageWindow reads
                    // whatever code is current when it is clicked.
                    btnView.Attributes.Add("onclick", " OpenGiftPackageWindow('" + txtNO.ClientID + "'); return false;");
                    txtNO.Attributes.Add("title", "请输入方案编码或名称");
                    break;
                // Types with no case here keep the handlers chosen by the if-chains and get no
                // title.
                default:

                    break;
            }
        }
    }

    /// <summary>
    /// 方法，获得商货号，名称
    /// </summary>
    /// <param name="item_no"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string GetItemInfo(string item_no)
    {
        string strValue = "";
        return strValue;
    }


    /// <summary>
    /// 方法，获得类别编号，名称
    /// </summary>
    /// <param name="item_clsno"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string GetItemCls(string item_clsno)
    {
        string strValue = "";
        return strValue;
    }


    /// <summary>
    /// 方法，获得商货号，赋予名称
    /// </summary>
    /// <param name="item_no"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string SetItemName(string item_no, string txtNameID)
    {
        string strValue = "";
        return strValue;
    }

    /// <summary>
    /// 方法，获得商货号，赋予名称
    /// </summary>
    /// <param name="item_clsno"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string SetItemClsName(string item_clsno, string txtClsNameID)
    {
        string strValue = "";
        return strValue;
    }

    #region Control代码处理事件部分

    /// <summary>
    /// 输入验证触发事件
    /// </summary>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // Server-side lookup of the typed code. One match is written straight into the boxes; more
        // than one clears the name and clicks btnOpen through registered script; no match clears
        // the code, name and HidBranchType and also clicks btnOpen; an empty code only clears.
        PagingBase resultPage = null;
        PagingBase objPaging = new PagingBase();
        // At most 10 rows are fetched. Only whether the count is 0, 1 or more matters below, so
        // the page size just limits how much is read.
        objPaging.PageSize = 10;
        objPaging.PageIndex = 0;
        objPaging.OrderStr = "";

        if (this.txtNO.Text.Trim() != "")
        {
            // The branch, operator and trade type come from the login context, not from the
            // request, so the lookup is always limited to what the current operator can see.
            string _currBranchNo = BasePage.GVar.LoginBranchNo;
            string _currUserId = BasePage.GVar.OperId;
            string _currTradeType = BasePage.GVar.TradeType;

            // When the login branch is "0000" and the operator is an area operator, the area
            // branch number and trade type "99" are used instead.
            if (_currBranchNo == "0000" && BasePage.GVar.IsAreaOper)
            {
                _currBranchNo = BasePage.GVar.CBranchAearNo;
                _currTradeType = "99";
            }
            // Extra filters passed to GetBaseCode. SelectNoWin also sends ItemClsDataGrant; this
            // handler does not.
            Dictionary<string, string> Addition = new Dictionary<string, string>();
            Addition.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
            Addition.Add("sale_id", BasePage.GVar.Sale_id);
            resultPage = UCCommonBLL.GetBaseCode(_ucBaseType, PageName, _currBranchNo, txtNO.Text, "G", "", _currUserId, _currTradeType, BasePage.GVar.IsVipOnly, objPaging, Addition);
            // Rows are read by position below: column 1 is the code and column 2 the name.
            DataTable dt = resultPage.ResultDt;

            #region 会员限制处理
            // When a member-type lookup finds nothing, the codes Y, N and ALL (any letter case,
            // surrounding spaces ignored) still resolve to a row. For example, " all " adds the
            // row (1, "ALL", …). This needs a result table with at least four columns, or Rows.Add
            // throws.
            if (_ucBaseType == UCType.Control_WebControlBaseCode_MemberTypeAll && dt.Rows.Count == 0)
            {
                if (txtNO.Text.Trim().ToUpper() == "Y")
                {
                    dt.Rows.Add(new object[] { 1, "Y", "所有会员", string.Empty });
                }
                else if (txtNO.Text.Trim().ToUpper() == "N")
                {
                    dt.Rows.Add(new object[] { 1, "N", "非会员", string.Empty });
                }
                else if (txtNO.Text.Trim().ToUpper() == "ALL")
                {
                    dt.Rows.Add(new object[] { 1, "ALL", "不再限制", string.Empty });
                }
            }

            if (_ucBaseType == UCType.ControlSPMemberType && dt.Rows.Count == 0)
            {
                if (txtNO.Text.Trim().ToUpper() == "Y")
                {
                    dt.Rows.Add(new object[] { 1, "Y", "所有会员", string.Empty });
                }
                else if (txtNO.Text.Trim().ToUpper() == "N")
                {
                    dt.Rows.Add(new object[] { 1, "N", "非会员", string.Empty });
                }
                else if (txtNO.Text.Trim().ToUpper() == "ALL")
                {
                    dt.Rows.Add(new object[] { 1, "ALL", "不再限制", string.Empty });
                }
            }
            #endregion

            // Only an exact single row counts as a match; both the code and the name are taken
            // from it.
            if (dt.Rows.Count == 1)
            {
                string strReturn = "";
                // The code box is overwritten with the stored code, so a case or spacing
                // difference in what was typed is replaced by the database value.
                this.txtNO.Text = dt.Rows[0][1].ToString().Trim();
                this.txtName.Text = dt.Rows[0][2].ToString();
                if (_hidButtonID.ToString().Trim() != "")
                {
                    // The script clicks the host's hidden button both in the window that opened
                    // this dialog (window.dialogArguments) and in the current page; errors are
                    // swallowed so a missing element does nothing.
                    strReturn = " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                }
                // The name box gets focus after the fill, so the cursor leaves the code box once a
                // code is resolved.
                BasePage.RegisterJs(strReturn + " try{document.getElementById('" + this.txtName.ClientID.Trim() + "').focus();}catch(e){}", this.Page);
            }
            else if (dt.Rows.Count > 1)
            {
                // An ambiguous code clears the name and clicks btnOpen, so the picker opens for
                // the user to choose. This script uses document.all with the client IDs.
                BasePage.RegisterJs("try{if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.all." + txtName.ClientID + ".value='';document.all." + btnOpen.ClientID + ".click();}else{document.all." + btnOpen.ClientID + ".click();}}catch(e){}", this.Page);
            }
            else
            {
                // On no match, the code and name are cleared first, then btnOpen is clicked so the
                // user can search in the picker.
                this.txtNO.Text = "";
                this.txtName.Text = "";
                this.HidBranchType.Text = "";
                BasePage.RegisterJs("try{if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.all." + txtName.ClientID + ".value='';document.all." + btnOpen.ClientID + ".click();}else{document.all." + btnOpen.ClientID + ".click();}}catch(e){}", this.Page);
            }
        }
        else
        {
            // An empty or whitespace code clears the boxes without opening the picker.
            this.txtNO.Text = "";
            this.txtName.Text = "";
            this.HidBranchType.Text = "";
        }

    }

    /// <summary>
    /// 判断供应商，除了连锁部，其他的是不能得到对应的仓库数据的
    /// </summary>
    /// <param name="supcustNo">供应商编码</param>
    /// <param name="branchNo">仓库的</param>
    /// <returns>为供应商是，判断是否是保巢外的仓库，0是否，1是 2009-12-4</returns>
    [AjaxMethod]
    public string CheckCustomIsBranch(string supcustNo, string branchNo)
    {
        BDItemCombsplitBll _objCombsplitBll = new BDItemCombsplitBll();

        // The BLL result is passed through unless it is null or empty, in which case "0" is
        // returned; callers compare the text with '0'.
        string intResult = "0";

        intResult = _objCombsplitBll.GetCheckCustomIsBranch(supcustNo, branchNo);
        intResult = string.IsNullOrEmpty(intResult) ? "0" : intResult;
        return intResult;
    }

    /// <summary>
    /// 方法，获得编码，名称
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public string SelectNoWin(string strNo, string txtNoID, string txtNameID, string btnID, string ucBaseType, string pageName, string hidbuttonid)
    {
        // Client-callable version of the lookup. It returns a JavaScript snippet for the caller to
        // run instead of changing controls: fill the boxes for a single match, or clear and click
        // the picker button btnID. For the basic-code types listed below, an empty result returns
        // "".
        string Returnstr = "";
        if (strNo.Trim() != "")
        {
            string _currBranchNo = BasePage.GVar.LoginBranchNo;
            string _currUserId = BasePage.GVar.OperId;
            string _currTradeType = BasePage.GVar.TradeType;

            // Same area-operator substitution as hidQuery_OnClick: login branch "0000" with an
            // area operator uses the area branch and trade type "99".
            if (_currBranchNo == "0000" && BasePage.GVar.IsAreaOper)
            {
                _currBranchNo = BasePage.GVar.CBranchAearNo;
                _currTradeType = "99";
            }

            PagingBase resultPage = null;
            PagingBase objPaging = new PagingBase();
            objPaging.PageSize = 10;
            objPaging.PageIndex = 0;
            objPaging.OrderStr = "";

            // The type and page names arrive as strings from client script and must exactly match
            // UCType and PageType member names (as Page_Load writes them); any other text makes
            // Enum.Parse throw.
            UCType uCType = ((UCType)Enum.Parse(typeof(UCType), ucBaseType));
            PageType pageType = ((PageType)Enum.Parse(typeof(PageType), pageName));

            Dictionary<string, string> Addition = new Dictionary<string, string>();
            Addition.Add("sale_flag", BasePage.GVar.Sale_flag.ToString());
            Addition.Add("sale_id", BasePage.GVar.Sale_id);
            // The item-category grant is sent only by this client path, so the two lookups can
            // return different rows for the same code.
            Addition.Add("ItemClsDataGrant", BasePage.GVar.ItemClsDataGrant);
            resultPage = UCCommonBLL.GetBaseCode(uCType, pageType, _currBranchNo, strNo.Trim(), "G", "", _currUserId, _currTradeType, BasePage.GVar.IsVipOnly, objPaging, Addition);
            //插件了不存在太多的相似性的问题
            DataTable dtResult = new DataTable();
            // When the system value SOExactQueryCustom is "1", customer lookups are narrowed to an
            // exact code match, so a code that is a prefix of others can still resolve to one
            // customer.
            if (EVMETOR.ISHOP4.DAL.CommonDAL.GetSystemValue("SOExactQueryCustom", "0") == "1")
            {
                if (uCType == UCType.Control_WebControlBaseCode_Customer || uCType == UCType.ALLCustom)
                {
                    DataTable dtSource = resultPage.ResultDt.Clone();
                    // Single quotes are doubled for the DataTable filter syntax: "O'K" becomes
                    // "O''K".
                    string filterNo = strNo.Replace("'", "''");
                    DataRow[] rows = resultPage.ResultDt.Select(" 客户编码='" + filterNo + "'");
                    DataRow[] subRows = resultPage.ResultDt.Select(" sub_no='" + filterNo + "'");
                    // An exact customer-code match wins over an exact sub_no match. If neither
                    // gives exactly one row, the full result is kept and the code stays ambiguous.
                    // For example, "C01" against "C01" and "C010" keeps only the "C01" row.
                    if (rows.Length == 1)
                    {
                        dtSource.ImportRow(rows[0]);
                    }
                    else if (subRows.Length == 1)
                    {
                        dtSource.ImportRow(subRows[0]);
                    }
                    if (dtSource == null || dtSource.Rows.Count <= 0)
                    {
                        // No exact match, so the unfiltered rows are used and normal 0/1/many
                        // handling follows.
                        dtResult = resultPage.ResultDt;
                    }
                    else
                    {
                        dtResult = dtSource;
                    }
                }
                else
                {
                    dtResult = resultPage.ResultDt;
                }
            }
            else
            {
                dtResult = resultPage.ResultDt;
            }

            #region 会员限制处理

            // Same Y/N/ALL rows as in hidQuery_OnClick, here based on the strNo argument.
            if (uCType == UCType.Control_WebControlBaseCode_MemberTypeAll && dtResult.Rows.Count == 0)
            {
                if (strNo.Trim().ToUpper() == "Y")
                {
                    dtResult.Rows.Add(new object[] { 1, "Y", "所有会员", string.Empty });
                }
                else if (strNo.Trim().ToUpper() == "N")
                {
                    dtResult.Rows.Add(new object[] { 1, "N", "非会员", string.Empty });
                }
                else if (strNo.Trim().ToUpper() == "ALL")
                {
                    dtResult.Rows.Add(new object[] { 1, "ALL", "不再限制", string.Empty });
                }
            }
            // Like the MemberTypeAll block above, this check reads the method arguments.
            if (uCType == UCType.ControlSPMemberType && dtResult.Rows.Count == 0)
            {
                if (strNo.Trim().ToUpper() == "Y")
                {
                    dtResult.Rows.Add(new object[] { 1, "Y", "所有会员", string.Empty });
                }
                else if (strNo.Trim().ToUpper() == "N")
                {
                    dtResult.Rows.Add(new object[] { 1, "N", "非会员", string.Empty });
                }
                else if (strNo.Trim().ToUpper() == "ALL")
                {
                    dtResult.Rows.Add(new object[] { 1, "ALL", "不再限制", string.Empty });
                }
            }


            #endregion
            // For vendor and the basic-code, flow, process and approval types, an empty result
            // returns an empty script: the boxes are not cleared and the picker does not open,
            // unlike the generic no-match path.
            if (dtResult.Rows.Count == 0 && uCType == UCType.Control_WebControlBaseCode_Vendor) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_Vendor) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_StcClass) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_Area) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_Region) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_SaleStore) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_SupplierUnit) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.Control_WebControlBaseCode_Promotions) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.Control_WebControlBaseCode_CheckPlanDocket) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.Control_WebControlBaseCode_Peason) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_Package) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_FlowType) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_Flow) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_FlowNode) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_Process) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_ProcessNode) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_Approve) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_ApproveNode) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_ApproveType) return "";
            if (dtResult.Rows.Count == 0 && uCType == UCType.BasicCode_ApproveUser) return "";

            // A single row fills the boxes directly. Row column 1 is the code and column 2 the
            // name.
            if (dtResult.Rows.Count == 1)
            {
                string strValue = string.Empty;
                // When the caller passed the display box ID, it is filled with "[code]name", and
                // then the ID is changed to the code box by replacing "txtShow" with "txtNO". For
                // example, "ctl00_x_txtShow" becomes "ctl00_x_txtNO".
                if (txtNoID.Contains("txtShow"))
                {
                    string temp = txtNoID;
                    txtNoID = txtNoID.Replace("txtShow", "txtNO");
                    string strValueShow = string.Format("[{0}]{1}", dtResult.Rows[0][1].ToString().Trim(), dtResult.Rows[0][2].ToString());
                    strValue += JsElement(temp) + ".value='" + HttpUtility.JavaScriptStringEncode(strValueShow) + "';";
                }
                // Every value written into the script goes through JavaScriptStringEncode, so
                // quotes in codes or names cannot end the string literal early.
                strValue += JsElement(txtNoID) + ".value='" + HttpUtility.JavaScriptStringEncode(dtResult.Rows[0][1].ToString().Trim()) + "';";
                if (txtNameID.Trim() != "")
                {
                    // With a name box, the script fills it and moves focus to it; without one,
                    // only the code (and display) boxes are set.
                    Returnstr = strValue + " " + JsElement(txtNameID) + ".value='" + HttpUtility.JavaScriptStringEncode(dtResult.Rows[0][2].ToString()) + "';try{document.getElementById('" + HttpUtility.JavaScriptStringEncode(txtNameID) + "').focus();}catch(e){}";
                }
                else
                {
                    Returnstr = strValue;
                }

                if (hidbuttonid.Trim() != "")
                {
                    // Same parent-and-own hidden-button click as the server-side handler, with the
                    // ID encoded for the script string.
                    Returnstr += " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(hidbuttonid.Trim()) + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + HttpUtility.JavaScriptStringEncode(hidbuttonid.Trim()) + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                }

                if (pageName == "VipRecharge" && uCType == UCType.Control_WebControlBaseCode_group)
                {
                    // For group lookups on the VipRecharge page, column 4 of the match is
                    // converted with TryDec and written with two decimals into the element
                    // 'txtCertAmt'; for example, 50 becomes "50.00".
                    Returnstr += " try{ var _txtOther = document.getElementById('txtCertAmt'); if (_txtOther != null){ $(_txtOther).val('" + dtResult.Rows[0][4].ToString().TryDec(0).ToString("0.00") + "');} }catch(e){} ";
                }

                #region 连锁经营下， 财务联营 所有财务的单据

                string admCustomer = "";
                // Only the first '/'-separated part of adm_customer_type is used; for example,
                // "2/1" gives "2".
                string admCustomerType = PubClass.GetSystemValue("adm_customer_type", string.Empty);

                if (!string.IsNullOrWhiteSpace(admCustomerType))
                {
                    var varValues = admCustomerType.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                    admCustomer = varValues[0].TryStr();
                }

                // The extra check is added only for customer lookups by an area operator logged in
                // at branch "0000" when that setting part is "2".
                if (uCType == UCType.Control_WebControlBaseCode_Customer &&
                    BasePage.GVar.IsAreaOper &&
                    admCustomer == "2" &&
                    BasePage.GVar.LoginBranchNo == "0000")
                {
                    // The appended script reads the page's hidden transaction number and checks
                    // the customer only for 'SS', 'SO' and 'RI' documents, and only when the
                    // branch box on the sheet is not empty.
                    Returnstr += "var transNo = document.all.ctl00_hidTransNO.value;";
                    Returnstr += "if(transNo == 'SS' || transNo == 'SO' || transNo == 'RI'){";
                    Returnstr += "  var branchNo = trim(document.all.ctl00_CPHSheetMaster_txtBranchNo_txtNO.value);";
                    Returnstr += "if(branchNo != ''){";
                    // Calls CheckCustomIsBranch through the AjaxPro proxy registered in Page_Load
                    // and reads .value directly, so the check runs before the rest of the script
                    // continues.
                    Returnstr += "  var result = Controls_UCBaseCode.CheckCustomIsBranch('" + HttpUtility.JavaScriptStringEncode(dtResult.Rows[0][1].ToString().Trim()) + "', branchNo).value;";
                    Returnstr += "if (result == '0') {";
                    // When the check returns '0', the user is told which customer and branch do
                    // not match, and the code and name boxes are cleared.
                    Returnstr += "   alert('[" + HttpUtility.JavaScriptStringEncode(dtResult.Rows[0][1].ToString().Trim()) + "]不是['+branchNo+']仓库所管理的客户！');";
                    Returnstr += "   " + JsElement(txtNoID) + ".value='';";
                    Returnstr += "   " + JsElement(txtNameID) + ".value='';";
                    Returnstr += "}}} ";
                }

                #endregion
            }
            else if (uCType == UCType.Control_WebControlBaseCode_Store && dtResult.Rows.Count == 2)
            {
                //如果等于2的是，bcweb专用的操作，是一个专属专递的
                if (dtResult.Rows[0][1].ToString().Trim().ToUpper() == "ALL" || dtResult.Rows[1][1].ToString().Trim().ToUpper() == "ALL")
                {
                    // A store lookup that returns exactly two rows, one with code "ALL" (any
                    // case), is treated as one match on the other row. For example, rows ("ALL",
                    // "S01") select S01; rows ("S01", "ALL") also select S01.
                    if (dtResult.Rows[0][1].ToString().Trim().ToUpper() == "ALL")
                    {
                        string strValue = string.Empty;
                        if (txtNoID.Contains("txtShow"))
                        {
                            string temp = txtNoID;
                            txtNoID = txtNoID.Replace("txtShow", "txtNO");
                            string strValueShow = string.Format("[{0}]{1}", dtResult.Rows[1][1].ToString().Trim(), dtResult.Rows[1][2].ToString());
                            strValue += JsElement(temp) + ".value='" + HttpUtility.JavaScriptStringEncode(strValueShow) + "';";
                        }
                        // Same fill steps as the single-match path, but reading row 1, because row
                        // 0 is the ALL entry.
                        strValue += JsElement(txtNoID) + ".value='" + HttpUtility.JavaScriptStringEncode(dtResult.Rows[1][1].ToString().Trim()) + "';";
                        if (txtNameID.Trim() != "")
                        {
                            Returnstr = strValue + " " + JsElement(txtNameID) + ".value='" + HttpUtility.JavaScriptStringEncode(dtResult.Rows[1][2].ToString()) + "';try{document.getElementById('" + HttpUtility.JavaScriptStringEncode(txtNameID) + "').focus();}catch(e){}";
                        }
                        else
                        {
                            Returnstr = strValue;
                        }
                        if (hidbuttonid.Trim() != "")
                        {
                            Returnstr += " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(hidbuttonid.Trim()) + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + HttpUtility.JavaScriptStringEncode(hidbuttonid.Trim()) + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                        }
                    }
                    else
                    {
                        string strValue = string.Empty;
                        if (txtNoID.Contains("txtShow"))
                        {
                            string temp = txtNoID;
                            txtNoID = txtNoID.Replace("txtShow", "txtNO");
                            string strValueShow = string.Format("[{0}]{1}", dtResult.Rows[0][1].ToString().Trim(), dtResult.Rows[0][2].ToString());
                            strValue += JsElement(temp) + ".value='" + HttpUtility.JavaScriptStringEncode(strValueShow) + "';";
                        }
                        // Here row 1 is the ALL entry, so row 0 supplies the code and name.
                        strValue += JsElement(txtNoID) + ".value='" + HttpUtility.JavaScriptStringEncode(dtResult.Rows[0][1].ToString().Trim()) + "';";
                        if (txtNameID.Trim() != "")
                        {
                            Returnstr = strValue + " " + JsElement(txtNameID) + ".value='" + HttpUtility.JavaScriptStringEncode(dtResult.Rows[0][2].ToString()) + "';try{document.getElementById('" + HttpUtility.JavaScriptStringEncode(txtNameID) + "').focus();}catch(e){}";
                        }
                        else
                        {
                            Returnstr = strValue;
                        }
                        if (hidbuttonid.Trim() != "")
                        {
                            Returnstr += " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(hidbuttonid.Trim()) + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + HttpUtility.JavaScriptStringEncode(hidbuttonid.Trim()) + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                        }
                    }
                }
                else
                {
                    if (dtResult.Rows.Count < 1)
                    {
                        if (txtNoID.Contains("txtShow"))
                        {
                            string temp = txtNoID;
                            txtNoID = txtNoID.Replace("txtShow", "txtNO");
                            Returnstr = JsElement(temp) + ".value='';";
                        }
                        else
                        {
                            Returnstr = string.Empty;
                        }
                        Returnstr += " " + JsElement(txtNoID) + ".value='';";
                        if (txtNameID != "")
                        {
                            Returnstr += JsElement(txtNameID) + ".value='';";
                        }
                    }
                    // Two store rows without an ALL entry are ambiguous: the name box is cleared
                    // and btnID is clicked to open the picker.
                    if (txtNameID != "")
                    {
                        Returnstr = Returnstr + " try{if(document.getElementById('" + HttpUtility.JavaScriptStringEncode(txtNameID) + "')!=null){" + JsElement(txtNameID) + ".value='';" + JsElement(btnID) + ".click();}else{" + JsElement(btnID) + ".click();}}catch(e){}";
                    }
                    else
                    {
                        Returnstr += " " + JsElement(btnID) + ".click();";
                    }
                }
            }
            else
            {
                // Zero rows (for types not returned early above) or more than one row end up here.
                // Zero rows first clears the code, display and name boxes; both cases then click
                // btnID so the picker opens.
                if (dtResult.Rows.Count < 1)
                {
                    if (txtNoID.Contains("txtShow"))
                    {
                        string temp = txtNoID;
                        txtNoID = txtNoID.Replace("txtShow", "txtNO");
                        Returnstr = JsElement(temp) + ".value='';";
                    }
                    else
                    {
                        Returnstr = string.Empty;
                    }
                    Returnstr += " " + JsElement(txtNoID) + ".value='';";
                    if (txtNameID != "")
                    {
                        Returnstr += JsElement(txtNameID) + ".value='';";
                    }
                }
                if (txtNameID != "")
                {
                    // When a name box ID was given, the click is wrapped so a missing name element
                    // still opens the picker; errors are swallowed.
                    Returnstr = Returnstr + " try{if(document.getElementById('" + HttpUtility.JavaScriptStringEncode(txtNameID) + "')!=null){" + JsElement(txtNameID) + ".value='';" + JsElement(btnID) + ".click();}else{" + JsElement(btnID) + ".click();}}catch(e){}";
                }
                else
                {
                    Returnstr += " " + JsElement(btnID) + ".click();";
                }
            }
        }
        else
        {
            // An empty or whitespace code only clears the boxes; no lookup runs and the picker
            // does not open.
            if (txtNoID.Contains("txtShow"))
            {
                string temp = txtNoID;
                txtNoID = txtNoID.Replace("txtShow", "txtNO");
                Returnstr = JsElement(temp) + ".value='';";
            }
            else
            {
                Returnstr = string.Empty;
            }
            Returnstr += JsElement(txtNoID) + ".value='';";
            if (txtNameID != "")
            {
                Returnstr += JsElement(txtNameID) + ".value='';";
            }
        }
        return Returnstr;
    }

    /// <summary>
    /// Builds a document.all lookup expression for an element ID, escaping it for a single-quoted
    /// JavaScript string; for example, the ID a'b becomes document.all['a\'b'].
    /// </summary>
    private static string JsElement(string id)
    {
        return "document.all['" + HttpUtility.JavaScriptStringEncode(id) + "']";
    }

    #endregion
}
