/*
 * Implements a picker control for a code and its name. It has a display box that shows
 * "[code]name", a code box, a read-only name box and buttons that open a query popup. On first
 * load, Page_Load builds the browser handlers. Each handler either opens
 * ../../CommonPage/UCBranchNo.aspx with the control's client ids and settings in the query string,
 * or calls BranchHidQuery when Enter is pressed. Lookups go through UCBranchNoBLL.GetBranchNo in
 * two places. One is the hidQuery_OnClick postback, which fills the boxes on the server. The other
 * is the AjaxPro method SelectNoWin, which returns JavaScript text. The properties must be set
 * before Page_Load runs, because the scripts capture their values at that point.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using EVMETOR.ISHOP4.MODEL.BD;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Common;
using EVMETOR.ISHOP4.MODEL;

/// <summary>
/// The control's state is held in the private fields at the end of the class and in the designer
/// controls below. The noWidth, nameWidth, ctlEnabled and TwoShow setters change those controls
/// directly, so the controls must already exist when these properties are assigned.
/// </summary>
public class Controls_UCBranchNo : System.Web.UI.UserControl
{
    /// <summary>
    /// Sets the kind of lookup. It goes to the query page and to GetBranchNo, and it picks the
    /// tooltip in Page_Load. It is also parsed by name into BaseType to resolve names, so both
    /// enums must share the member names used here.
    /// </summary>
    private UCType _ucBaseType;
    /// <summary>
    /// Compared by name with "BranchArea" to choose the role-bound scripts. The value 物流工作台 changes
    /// what happens when a lookup does not return exactly one row.
    /// </summary>
    private PageType _PageName;
    /// <summary>
    /// Sent to the lookup and the query page. Combined with PageName, it selects the button scripts
    /// that ask for confirmation before a change.
    /// </summary>
    private BranchCls _BranchCls;

    /// <summary>
    /// Shows "[code]name". When its client id is passed to SelectNoWin, the code box id is derived
    /// from it by replacing "txtShow" with "txtNO".
    /// </summary>
    protected TextBox txtShow;
    protected Button btnNO;
    /// <summary>
    /// Its trimmed text is the key sent to GetBranchNo. After a single match it receives column 1
    /// of the result row.
    /// </summary>
    protected TextBox txtNO;
    protected HtmlImage imgNO;
    /// <summary>
    /// Made read-only on first load. It receives column 2 of a matched row.
    /// </summary>
    protected TextBox txtName;
    /// <summary>
    /// Clicking this server button runs hidQuery_OnClick. The confirmation scripts pass its client
    /// id to the query page as BtnID.
    /// </summary>
    protected Button hidQuery;
    /// <summary>
    /// Opens the popup seeded with the code box id. The lookup scripts click it when a search does
    /// not return exactly one row.
    /// </summary>
    protected Button btnOpen;
    /// <summary>
    /// Receives the role code read from the element 'txtRole_txtNO' just before the BranchArea
    /// popup opens. Its value is sent as the Id query parameter.
    /// </summary>
    protected TextBox HidRoleId;
    protected TextBox HidBranch;

    public UCType UCBaseType
    {
        set { _ucBaseType = value; }
        get { return _ucBaseType; }
    }

    public PageType PageName
    {
        set { _PageName = value; }
        get { return _PageName; }
    }

    public BranchCls BranchCls
    {
        set { _BranchCls = value; }
        get { return _BranchCls; }
    }

    EVMETOR.ISHOP4.BLL.SYSRoleBll _objRoleBll = new EVMETOR.ISHOP4.BLL.SYSRoleBll();


    /// <summary>
    /// Width of the code box in pixels. It defaults to 100 through _noWidth and is applied again in
    /// Page_Load on first load.
    /// </summary>
    public int noWidth
    {
        get { return _noWidth; }
        set
        {
            _noWidth = value;
            this.txtNO.Width = Unit.Pixel(_noWidth);
        }
    }

    /// <summary>
    /// Width of the name box in pixels. It defaults to 150 and is applied again on first load.
    /// </summary>
    public int nameWidth
    {
        get { return _nameWidth; }
        set
        {
            _nameWidth = value;
            this.txtName.Width = Unit.Pixel(_nameWidth);
        }
    }

    /// <summary>
    /// Enabling removes readonly from the code and display boxes, sets black text on white, and
    /// enables btnNO. Disabling only adds readonly, sets a grey background on the code box and
    /// disables btnNO. It does not set txtNO.Enabled back to false.
    /// </summary>
    public bool ctlEnabled
    {
        get { return _ctlEnabled; }
        set
        {
            _ctlEnabled = value;

            if (_ctlEnabled)
            {
                this.txtNO.Enabled = true;
                imgNO.Disabled = false;
                this.txtNO.Attributes.Remove("readonly");
                this.txtNO.ForeColor = System.Drawing.Color.Black;
                this.txtNO.BackColor = System.Drawing.Color.White;

                this.txtShow.Enabled = true;
                this.txtShow.Attributes.Remove("readonly");
                btnNO.Enabled = true;

            }
            else
            {
                // A readonly input still posts its value back, unlike a disabled one, so the
                // chosen code still reaches the server.
                this.txtNO.Attributes.Add("readonly", "readonly");
                imgNO.Disabled = true;
                this.txtNO.BackColor = System.Drawing.Color.FromArgb(236, 231, 216);
                this.txtShow.Attributes.Add("readonly", "readonly");
                // A disabled button renders disabled="disabled". The click scripts built outside
                // the BranchArea case check that attribute and return early, so this also blocks
                // the popup.
                btnNO.Enabled = false;
            }

        }
    }

    /// <summary>
    /// Swaps in a caller's code box. If that box already has text, the display is reset to just the
    /// code in brackets; for example, "0012" gives "[0012]".
    /// </summary>
    public TextBox objNo
    {
        set
        {
            this.txtNO = value;
            if (!string.IsNullOrEmpty(this.txtNO.Text))
            {
                this.txtShow.Text = string.Format("[{0}]", this.txtNO.Text);
            }
        }
        get
        {
            return this.txtNO;
        }
    }

    /// <summary>
    /// Swaps in a caller's name box. A non-empty name is added to the display only under the
    /// condition checked below.
    /// </summary>
    public TextBox objName
    {
        set
        {
            this.txtName = value;
            if (!string.IsNullOrEmpty(this.txtName.Text))
            {
                // The name is appended only when the display ends with "]". So objNo followed by
                // objName gives "[0012]Main", and a second objName call adds nothing. An empty
                // display also passes this test, because -1 equals 0 - 1, and then the name alone
                // is shown.
                if (this.txtShow.Text.LastIndexOf("]") == this.txtShow.Text.Length - 1)
                {
                    this.txtShow.Text = this.txtShow.Text + this.txtName.Text;
                }
            }
        }
        get
        {
            return this.txtName;
        }
    }

    public TextBox objTextShow
    {
        set
        {
            this.txtShow = value;
        }
        get
        {
            return this.txtShow;
        }
    }

    /// <summary>
    /// Read-only access to the popup image. ctlEnabled toggles its Disabled flag.
    /// </summary>
    public HtmlImage objImage
    {
        get
        {
            return imgNO;
        }
    
    }

    /// <summary>
    /// A server control with Visible set to false is not rendered. When the name box is hidden, the
    /// scripts' getElementById checks for it find null and take their code-only branches.
    /// </summary>
    public bool TwoShow
    {
        get
        {
            return _TwoShow;
        }
        set
        {
            _TwoShow = value;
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

    /// <summary>
    /// Client id of a page button that is clicked after a match. The click is made both in the
    /// current window and in window.dialogArguments' document. Page_Load, hidQuery_OnClick and the
    /// URLs call ToString on it, so it must not be null.
    /// </summary>
    public string HidButtonID
    {
        get { return _hidButtonID;}
        set 
        {
            _hidButtonID = value;
        }
    }

    /// <summary>
    /// Script text placed in front of every script that hidQuery_OnClick registers.
    /// </summary>
    public string StrJS
    {
        get
        {
            return _strJS;
        }
        set
        {
            _strJS = value;
        }
    }

    private SIFunctions comFun = new SIFunctions();

    /// <summary>
    /// When PageName is not BranchArea, true selects the OpenQueryWindow script set with IsWOrder=1
    /// in its URLs. Otherwise OpenQueryWindow3 is used without that parameter.
    /// </summary>
    public bool IsWOrder
    {
        get { return _isWOrder;}
        set { _isWOrder = value;}
    }

    /// <summary>
    /// All client behaviour is attached only on the first request. The attributes added here are
    /// kept in view state across postbacks, so they are not built again.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, so browser code can call the [AjaxPro.AjaxMethod] members, such
        // as Controls_UCBranchNo.CheckCustomIsBranch in the script that SelectNoWin returns.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Controls_UCBranchNo), this.Page);
        if (!IsPostBack)
        {
            // Each of the three script sets covers the same events: Enter and blur on the code and
            // display boxes, and clicks on btnNO and btnOpen. Only the BranchArea set reads a role
            // and sends it as Id.
            if (this.PageName.ToString().Equals("BranchArea"))
            {
                // In this set, Enter only copies the trimmed value of 'txtRole_txtNO' into
                // HidRoleId. It does not start a lookup.
                txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13)" + "{" +
                  "if(trim(document.getElementById('txtRole_txtNO').value)==null){ alert('请先选择角色!');return false;}else{document.getElementById('" + HidRoleId.ClientID + "').value=trim(document.getElementById('txtRole_txtNO').value);} " + "}");
                // Blur on an empty code clears the name box when it is rendered, then stops if
                // checkObject(this,6) returns true.
                txtNO.Attributes.Add("onblur", "if(trim(this.value)==''){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} } if(checkObject(this,6)){return false;}");
                // If the role box is blank, this shows the alert '请先选择角色!' and stops. Otherwise it
                // stores the role and opens the query page with the role as Id. The txtName
                // parameter is added only when the name box is rendered.
                btnNO.Attributes.Add("onclick", "if(trim(document.getElementById('txtRole_txtNO').value)==''){ alert('请先选择角色!');return false;}else{document.getElementById('" + HidRoleId.ClientID + "').value=trim(document.getElementById('txtRole_txtNO').value);}if(document.getElementById('" + this.txtName.ClientID + "')==null){OpenQueryWindow('','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&Id='+document.getElementById('" + HidRoleId.ClientID + "').value); return false;}else{OpenQueryWindow('','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName=" + this.txtName.ClientID + "&Id='+document.getElementById('" + HidRoleId.ClientID + "').value); return false;}");
                // Passes the code box id as the first argument, so the popup is seeded with the
                // typed code. The Id parameter is sent only in the branch where the name box
                // exists.
                btnOpen.Attributes.Add("onclick", "if(document.getElementById('" + this.txtName.ClientID + "')==null){OpenQueryWindow('" + this.txtNO.ClientID + "','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "');  return false;}else{OpenQueryWindow('" + this.txtNO.ClientID + "','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName=" + this.txtName.ClientID + "&Id='+document.getElementById('" + HidRoleId.ClientID + "').value); return false;}");
                // Returns false after storing the role, so Enter in the display box does not
                // submit the form.
                txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13)" + "{" +
                  "if(trim(document.getElementById('txtRole_txtNO').value)==null){ alert('请先选择角色!');return false;}else{document.getElementById('" + HidRoleId.ClientID + "').value=trim(document.getElementById('txtRole_txtNO').value); return false;} return false; " + "}");
                // Blanking the display box also clears the name box, if it is rendered.
                txtShow.Attributes.Add("onblur", "if(trim(this.value)==''){document.getElementById('" + this.txtShow.ClientID + "').value='';  if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");
            }
            else if (IsWOrder)
            {
                // Calls BranchHidQuery with the code box id, the name box id ('' when that box is
                // not rendered), the btnOpen id, the three enum names and HidButtonID. This is the
                // same order as SelectNoWin's parameters after strNo. Returning false keeps Enter
                // from submitting the form.
                txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){BranchHidQuery(this.id,'" + this.txtName.ClientID + "', '" + this.btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "');}else{BranchHidQuery(this.id,'','" + this.btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "');}  return false;}");
                txtNO.Attributes.Add("onblur", "if(trim(this.value)==''){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} } if(checkObject(this,6)){return false;}");
                // Returns at once while disabled. HidButtonID and txtName go into the URL only
                // when the name box is rendered, and both branches add IsWOrder=1.
                btnNO.Attributes.Add("onclick", "if(this.attributes['disabled'] && this.attributes['disabled'].value=='disabled') return;if(document.getElementById('" + this.txtName.ClientID + "')==null){OpenQueryWindow('','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&IsWOrder=1'); return false;}else{OpenQueryWindow('','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName=" + this.txtName.ClientID + "&IsWOrder=1'); return false;}");
                btnOpen.Attributes.Add("onclick", "if(document.getElementById('" + this.txtName.ClientID + "')==null){OpenQueryWindow('" + this.txtNO.ClientID + "','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&IsWOrder=1'); return false;}else{OpenQueryWindow('" + this.txtNO.ClientID + "','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName=" + this.txtName.ClientID + "&IsWOrder=1'); return false;}");
                txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){BranchHidQuery(this.id,'" + this.txtName.ClientID + "', '" + this.btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "'); return false;}else{BranchHidQuery(this.id,'','" + this.btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "'); return false;} }");
                txtShow.Attributes.Add("onblur", "if(trim(this.value)==''){document.getElementById('" + this.txtShow.ClientID + "').value='';   if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");
            }
            else
            {
                // The default Enter handler on the code box calls BranchHidQuery without returning
                // false. The display box handler below does return false.
                txtNO.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){BranchHidQuery(this.id,'" + this.txtName.ClientID + "', '" + this.btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "');}else{BranchHidQuery(this.id,'','" + this.btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "');} }");
                txtNO.Attributes.Add("onblur", "if(trim(this.value)==''){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} } if(checkObject(this,6)){return false;}");
                // The default set opens the popup with OpenQueryWindow3 instead of OpenQueryWindow
                // and sends no IsWOrder flag.
                btnNO.Attributes.Add("onclick", "if(this.attributes['disabled'] && this.attributes['disabled'].value=='disabled') return;if(document.getElementById('" + this.txtName.ClientID + "')==null){OpenQueryWindow3('','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "'); return false;}else{OpenQueryWindow3('','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName=" + this.txtName.ClientID + "'); return false;}");
                btnOpen.Attributes.Add("onclick", "if(document.getElementById('" + this.txtName.ClientID + "')==null){OpenQueryWindow3('" + this.txtNO.ClientID + "','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "');return false;}else{OpenQueryWindow3('" + this.txtNO.ClientID + "','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName=" + this.txtName.ClientID + "');return false;}");
                txtShow.Attributes.Add("onkeydown", "if(event.keyCode==13){ if(document.getElementById('" + this.txtName.ClientID + "')!=null){BranchHidQuery(this.id,'" + this.txtName.ClientID + "', '" + this.btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "'); return false;}else{BranchHidQuery(this.id,'','" + this.btnOpen.ClientID + "','" + _ucBaseType.ToString() + "','" + PageName.ToString() + "','" + BranchCls.ToString() + "','" + HidButtonID.ToString().Trim() + "'); return false;} }");
                txtShow.Attributes.Add("onblur", "if(trim(this.value)==''){ document.getElementById('" + this.txtShow.ClientID + "').value='';  if(document.getElementById('" + this.txtName.ClientID + "')!=null){document.getElementById('" + this.txtName.ClientID + "').value='';} }");
            }

            // Applies the stored widths again, so the 100 and 150 pixel defaults take effect even
            // if the width setters were never called.
            this.txtNO.Width = Unit.Pixel(_noWidth);
            this.txtName.Width = Unit.Pixel(_nameWidth);
            // Enum.Parse is case-sensitive here and throws ArgumentException if BaseType has no
            // member with this UCType name.
            BaseType baseType = (BaseType)Enum.Parse(typeof(BaseType), this._ucBaseType.ToString(), false);
            // Resolves the name for a code already in the box, for example one set in markup or
            // through SetColName before load.
            this.txtName.Text = PubClass.GetBaseName(this.txtNO.Text, baseType);
            this.txtName.Attributes.Add("readonly", "readonly");
            // The code is trimmed and wrapped in brackets; for example, code " 0012 " and name
            // "Main" give "[0012]Main". When the code is empty, the display box is left as it is.
            if (!string.IsNullOrEmpty(this.txtNO.Text))
            {
                this.txtShow.Text = "[" + this.txtNO.Text.Trim() + "]" + this.txtName.Text.Trim();
            }

            // Only the three listed kinds get a tooltip on the code box. The other UCType values
            // get none.
            switch (_ucBaseType)
            {
                case UCType.当前经办人:
                case UCType.当前收单员:
                    txtNO.Attributes.Add("title", "请输入分店编码");
                    // Adding the same attribute key again replaces the btnNO onclick set above.
                    // When a code is already filled, the new handler asks for confirmation first.
                    // It sends hidQuery's id as BtnID and reads the name box id at click time.
                    if (PageName == PageType.报货入库单 && BranchCls == BranchCls.供应商)
                        btnNO.Attributes.Add("onclick", "if(this.attributes['disabled'] && this.attributes['disabled'].value=='disabled') return;if(document.getElementById('" + this.txtNO.ClientID + "').value!='') {if(!confirm('变动收货分店,将变动所选商品的单价,请确认是否变更?')) {return false;}} var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");

                    // The same replacement for the other page type, with its own confirmation
                    // message. Both checks can run, but each needs a different PageName.
                    if (PageName == PageType.采购退货单 && BranchCls == BranchCls.供应商)
                        btnNO.Attributes.Add("onclick", "if(this.attributes['disabled'] && this.attributes['disabled'].value=='disabled') return;if(document.getElementById('" + this.txtNO.ClientID + "').value!='') {if(!confirm('变动发货分店,将变动所选商品的单价,请确认是否变更?')) {return false;}} var nameID=''; if(document.getElementById('" + this.txtName.ClientID + "')!=null){ nameID='" + this.txtName.ClientID + "';}   OpenQueryWindow('','../../CommonPage/UCBranchNo.aspx?UCBaseType=" + this._ucBaseType.ToString().Trim() + "&BtnID=" + this.hidQuery.ClientID + "&BranchCls=" + this.BranchCls.ToString().Trim() + "&PageName=" + this.PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + this.txtShow.ClientID + "&txtNO=" + this.txtNO.ClientID + "&txtName='+nameID); return false;");
                    break;
                case UCType.当前仓库:
                    txtNO.Attributes.Add("title", "请输入仓库编码");
                    break;
                case UCType.当前分店区域:
                    txtNO.Attributes.Add("title", "请输入分店区域编码");
                    break;
            }
        }
    }
    /// <summary>
    /// Server-side lookup behind the hidden query button. It is the postback counterpart of
    /// SelectNoWin and applies the same area-operator scope change.
    /// </summary>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
       // The lookup asks only for the first page of 10 rows. The code below only needs to know
       // whether there are 0, 1 or several rows.
       PagingBase objPb=null;
       PagingBase gridPageInfo = new PagingBase();
       gridPageInfo.PageSize = 10;
       gridPageInfo.PageIndex = 0;
       gridPageInfo.OrderStr =  "";

        // A blank code clears both boxes without calling the lookup.
        if (txtNO.Text.Trim() != "")
        {
            // The scope comes from the logged-in session. The area-operator case below replaces
            // both the branch and the trade type.
            string branchNo = BasePage.GVar.LoginBranchNo;
            string operId = BasePage.GVar.OperId;
            string tradeType = BasePage.GVar.TradeType;
            //如果登录门店是总部 并且是经营权在门店范围的操作员 那么只能针对门店范围进行权限控制
            if (branchNo == "0000" && BasePage.GVar.IsAreaOper)
            {
                branchNo = BasePage.GVar.CBranchAearNo;
                tradeType = "99";
            }

            // Passes the raw code box text, and PageName as its trimmed enum name. The "G" and ""
            // arguments are passed as they stand.
            objPb = UCBranchNoBLL.GetBranchNo(_ucBaseType, PageName.ToString().Trim(), BranchCls, branchNo, txtNO.Text, "G", "", operId, tradeType, gridPageInfo);
            DataTable dt = objPb.ResultDt;
            // A single match writes column 1 (the code) and column 2 (the name) back into the
            // boxes.
            if (dt.Rows.Count == 1)
            {
                string strHidButtonId = "";
                this.txtNO.Text = dt.Rows[0][1].ToString().Trim();
                this.txtName.Text = dt.Rows[0][2].ToString();

                if (_hidButtonID.ToString().Trim() != "")
                {
                    // window.dialogArguments holds the opener when this page runs as a modal
                    // dialog. The matching button is clicked there and also here, and any script
                    // error is swallowed.
                    strHidButtonId = " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                }

                // Registered script runs after the postback renders. It contains StrJS, the
                // optional button clicks, and then focus on the name box.
                BasePage.RegisterJs(_strJS + strHidButtonId + " try{ document.getElementById('" + this.txtName.ClientID.Trim() + "').focus();}catch(e){}", this.Page);
            }
            else
            {
                // Only an empty result clears the boxes. With several matches the typed code is
                // kept, so the btnOpen popup can be seeded with it.
                if (dt.Rows.Count < 1)
                {
                    this.txtNO.Text = "";
                    this.txtName.Text = "";
                }
                // On this page type, no popup opens. The hidden button is clicked only when
                // HidButtonID is set, even if nothing matched.
                if (_PageName == PageType.物流工作台)
                {
                    if (_hidButtonID.ToString().Trim() != "")
                    {
                        string strHidButtonId = " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                        BasePage.RegisterJs(_strJS + strHidButtonId + " try{ document.getElementById('" + this.txtName.ClientID.Trim() + "').focus();}catch(e){}", this.Page);
                    }

                }
                else
                {
                    // Clears the name box if it is rendered, then clicks btnOpen to open the query
                    // popup. This runs for zero rows and for several rows alike.
                    BasePage.RegisterJs(_strJS + "try{ if(document.getElementById('" + this.txtName.ClientID + "')!=null){ document.all." + txtName.ClientID + ".value='';document.all." + btnOpen.ClientID + ".click();}else{document.all." + btnOpen.ClientID + ".click();}}catch(e){}", this.Page);
                }
            }

        }
        else
        {
            this.txtNO.Text = "";
            this.txtName.Text = "";
        }
    }

    /// <summary>
    /// 供应商是否加盟商的门店客户
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string CheckCustomIsBranch(string supcustNo,string branchNo)
    {
        BDItemCombsplitBll bll = new BDItemCombsplitBll();
        string retVal = "0";
        retVal = bll.GetCheckCustomIsBranch(supcustNo, branchNo);
        // A null or empty result becomes "0". The script built in SelectNoWin reads "0" as "the
        // supplier is not a customer of this branch".
        retVal = string.IsNullOrEmpty(retVal) ? "0" : retVal;
        return retVal;
    }

    /// <summary>
    /// Does the same lookup and scope change as hidQuery_OnClick, but takes the enums as names and
    /// returns JavaScript statements instead of changing controls. One row fills the boxes. Two
    /// rows where one code is ALL choose the other row. No row clears the boxes. Any other count
    /// clicks btnID.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string SelectNoWin(string strNo, string txtNoID, string txtNameID, string btnID, string ucBaseType, string pageName, string branchCls, string hidbuttonid)
    {

        string retVal = "";
        PagingBase objPb = null;
        PagingBase gridPageInfo = new PagingBase();
        gridPageInfo.PageSize = 10;
        gridPageInfo.PageIndex = 0;
        gridPageInfo.OrderStr = "";

        // A blank code skips the lookup and returns only statements that clear the boxes.
        if (strNo.Trim() != "")
        {
            string branchNo = BasePage.GVar.LoginBranchNo;
            string operId = BasePage.GVar.OperId;
            string tradeType = BasePage.GVar.TradeType;
            //如果登录门店是总部 并且是经营权在门店范围的操作员 那么只能针对门店范围进行权限控制
            if (branchNo == "0000" && BasePage.GVar.IsAreaOper)
            {
                branchNo = BasePage.GVar.CBranchAearNo;
                tradeType = "99";
            }

            // Parsing is case-sensitive, so an unknown name throws before any lookup. pageName is
            // also passed to GetBranchNo untrimmed.
            UCType uc = (UCType)Enum.Parse(typeof(UCType), ucBaseType, false);
            PageType pg = (PageType)Enum.Parse(typeof(PageType), pageName, false);
            BranchCls bc = (BranchCls)Enum.Parse(typeof(BranchCls), branchCls, false);
            objPb = UCBranchNoBLL.GetBranchNo(uc, pageName, bc, branchNo, strNo, "G", "", operId, tradeType, gridPageInfo);
            DataTable dt = objPb.ResultDt;
            if (dt.Rows.Count == 1)
            {
                string sScript = string.Empty;
                // When the id passed is the display box, "[code]name" is written there. The code
                // box id is then derived by replacing every "txtShow" with "txtNO"; for example,
                // "ctl00_a_txtShow" becomes "ctl00_a_txtNO".
                if (txtNoID.Contains("txtShow"))
                {
                    string controlTxtShow = txtNoID;
                    txtNoID = txtNoID.Replace("txtShow", "txtNO");

                    //带下拉菜单的参照 需要对txtNoID赋值[*]+*****
                    string sNo = string.Format("[{0}]{1}", dt.Rows[0][1].ToString().Trim(), dt.Rows[0][2].ToString());
                    sScript += JsElem(controlTxtShow) + ".value='" + JsText(sNo) + "';";
                }

                // JsText escapes quotes and control characters, so a code containing ' cannot end
                // the string literal early.
                sScript += JsElem(txtNoID) + ".value='" + JsText(dt.Rows[0][1].ToString().Trim()) + "';";
                retVal = sScript;
                // With no name box id, the returned script sets only the code and display values,
                // and focus is not moved.
                if (txtNameID.Trim() != "")
                {
                    // The name assignment and focus are added only when a name box id is given.
                    // The code and display assignments in sScript are always returned.
                    retVal += " " + JsElem(txtNameID) + ".value='" + JsText(dt.Rows[0][2].ToString()) + "';try{document.getElementById('" + JsText(txtNameID) + "').focus();}catch(e){}";
                }

                //二维ABC门店查询拆出来的问题 因为目前门店加载用这个方法 所以如果是其他参照 希望谨慎操作吧
                if (hidbuttonid.Trim() != "")
                {
                    // Clicks the given button in the opener dialog and in this page, and ignores
                    // script errors.
                    retVal += " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + JsText(hidbuttonid.Trim()) + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + JsText(hidbuttonid.Trim()) + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                }

                //仓库期初，校验收发双方对应的客户（必须是发货方针对收方的，或者仓库进销联营客户），否则单据校验经营权不能引用该客户进行订单录入 
                string strMember = string.Empty;
                //查询参数设置
                string sqlModel = PubClass.GetSystemValue("adm_customer_type", string.Empty);
                // The system value is split on '/' with empty parts removed, and the first part is
                // taken. For example, "2/x" and "/2" both give "2", which turns on the customer
                // check below.
                if (!string.IsNullOrWhiteSpace(sqlModel))
                {
                    var dtKeyValuePart = sqlModel.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    strMember = SIString.TryStr(dtKeyValuePart[0]);
                }

                // The check is added only for 当前经办人 when an area operator is logged in at "0000".
                // For transaction types SS, SO or RI with a supplier entered, it calls
                // CheckCustomIsBranch without a callback and reads .value. On "0" it shows an
                // alert and clears the boxes.
                if (uc == UCType.当前经办人 && BasePage.GVar.IsAreaOper && strMember == "2" && BasePage.GVar.LoginBranchNo == "0000")
                {
                    retVal += "var transNo = document.all.ctl00_hidTransNO.value;";
                    retVal += "if(transNo == 'SS' || transNo == 'SO' || transNo == 'RI'){";
                    retVal += "  var supcustNo = trim(document.all.ctl00_CPHSheetMaster_txtSupcustNo_txtNO.value);";
                    retVal += "if(supcustNo != ''){";
                    retVal += "  var result = Controls_UCBranchNo.CheckCustomIsBranch(supcustNo, '" + JsText(dt.Rows[0][1].ToString().Trim()) + "').value;";
                    retVal += "if (result == '0') {";
                    retVal += "   alert('['+supcustNo+']不是[" + JsText(dt.Rows[0][1].ToString().Trim()) + "]仓库所管理的客户！');";
                    retVal += "   " + JsElem(txtNoID) + ".value='';";
                    retVal += "   " + JsElem(txtNameID) + ".value='';";
                    retVal += "}}} ";
                }

            }
            else
            {
                //当录入ALL时支持直接查询
                if (uc == UCType.当前经办人 && dt.Rows.Count == 2)
                {
                    // The codes are trimmed and upper-cased before the comparison. For rows "all"
                    // and "0012", row 0 matches ALL, so row 1 is used.
                    if (dt.Rows[0][1].ToString().Trim().ToUpper() == "ALL" || dt.Rows[1][1].ToString().Trim().ToUpper() == "ALL")
                    {
                        // Row 0 is ALL, so every value written below comes from row 1.
                        if (dt.Rows[0][1].ToString().Trim().ToUpper() == "ALL")
                        {
                            string sScript = string.Empty;
                            if (txtNoID.Contains("txtShow"))
                            {
                                string controlTxtShow = txtNoID;
                                txtNoID = txtNoID.Replace("txtShow", "txtNO");

                                //带下拉菜单的参照 需要对txtNoID赋值[*]+*****
                                string sNo = string.Format("[{0}]{1}", dt.Rows[1][1].ToString().Trim(), dt.Rows[1][2].ToString());
                                sScript += JsElem(controlTxtShow) + ".value='" + JsText(sNo) + "';";
                            }

                            sScript += JsElem(txtNoID) + ".value='" + JsText(dt.Rows[1][1].ToString().Trim()) + "';";
                            retVal = sScript;
                            if (txtNameID.Trim() != "")
                            {
                                retVal += " " + JsElem(txtNameID) + ".value='" + JsText(dt.Rows[1][2].ToString()) + "';try{document.getElementById('" + JsText(txtNameID) + "').focus();}catch(e){}";
                            }

                            //二维ABC门店查询拆出来的问题 因为目前门店加载用这个方法 所以如果是其他参照 希望谨慎操作吧
                            if (hidbuttonid.Trim() != "")
                            {
                                retVal += " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + JsText(hidbuttonid.Trim()) + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + JsText(hidbuttonid.Trim()) + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                            }
                        }
                        else
                        {
                            // Row 1 is ALL, so row 0 supplies the code and the name.
                            string sScript = string.Empty;
                            if (txtNoID.Contains("txtShow"))
                            {
                                string controlTxtShow = txtNoID;
                                txtNoID = txtNoID.Replace("txtShow", "txtNO");

                                //带下拉菜单的参照 需要对txtNoID赋值[*]+*****
                                string sNo = string.Format("[{0}]{1}", dt.Rows[0][1].ToString().Trim(), dt.Rows[0][2].ToString());
                                sScript += JsElem(controlTxtShow) + ".value='" + JsText(sNo) + "';";
                            }

                            sScript += JsElem(txtNoID) + ".value='" + JsText(dt.Rows[0][1].ToString().Trim()) + "';";
                            retVal = sScript;
                            if (txtNameID.Trim() != "")
                            {
                                retVal += " " + JsElem(txtNameID) + ".value='" + JsText(dt.Rows[0][2].ToString()) + "';try{document.getElementById('" + JsText(txtNameID) + "').focus();}catch(e){}";
                            }

                            //二维ABC门店查询拆出来的问题 因为目前门店加载用这个方法 所以如果是其他参照 希望谨慎操作吧
                            if (hidbuttonid.Trim() != "")
                            {
                                retVal += " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + JsText(hidbuttonid.Trim()) + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + JsText(hidbuttonid.Trim()) + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                            }
                        }
                        // Returning here skips the clear-and-popup steps below. Two rows that
                        // contain no ALL fall through and are handled as several matches.
                        return retVal;
                    }
                }

                // With no row, the display box (if it was the id given), the code box and the name
                // box are all cleared.
                if (dt.Rows.Count < 1)
                {
                    if (txtNoID.Contains("txtShow"))
                    {
                        string controlTxtShow = txtNoID;
                        txtNoID = txtNoID.Replace("txtShow", "txtNO");

                        retVal = JsElem(controlTxtShow) + ".value='';";
                    }
                    else
                    {
                        retVal = string.Empty;
                    }

                    retVal += " " + JsElem(txtNoID) + ".value='';";
                    if (txtNameID != "")
                    {
                        retVal = retVal + JsElem(txtNameID) + ".value='';";
                    }
                }

                // On this page type, only the optional button click and the name focus are
                // appended. btnID is not clicked.
                if (pg == PageType.物流工作台)
                {
                    if (hidbuttonid.Trim() != "")
                    {
                        string strHidButtonId = " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + JsText(hidbuttonid.Trim()) + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + JsText(hidbuttonid.Trim()) + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                        retVal += strHidButtonId + " try{ document.getElementById('" + JsText(txtNameID) + "').focus();}catch(e){}";
                    }
                }
                else
                {
                    // When a name box id is given, the name is cleared first. Both branches then
                    // click btnID, and this runs for zero rows as well as for several rows.
                    if (txtNameID != "")
                    {
                        retVal += " try{if(document.getElementById('" + JsText(txtNameID) + "')!=null){" + JsElem(txtNameID) + ".value='';" + JsElem(btnID) + ".click();}else{" + JsElem(btnID) + ".click();}}catch(e){}";
                    }
                    else
                    {
                        retVal +=  " " + JsElem(btnID) + ".click();";
                    }
                }
            }

        }
        else
        {
            // A blank code clears the display, code and name boxes, using the same id derivation
            // as above.
            if (txtNoID.Contains("txtShow"))
            {
                string controlTxtShow = txtNoID;
                txtNoID = txtNoID.Replace("txtShow", "txtNO");

                retVal = JsElem(controlTxtShow) + ".value='';";
            }
            else
            {
                retVal = string.Empty;
            }

            retVal += JsElem(txtNoID) + ".value='';";
            if (txtNameID != "")
            {
                retVal = retVal + JsElem(txtNameID) + ".value='';";
            }
        }
        return retVal;
    }

    /// <summary>
    /// Escapes the text for use inside a quoted JavaScript string. It does not add the surrounding
    /// quotes.
    /// </summary>
    private static string JsText(string value)
    {
        return HttpUtility.JavaScriptStringEncode(value);
    }

    /// <summary>
    /// Builds an element lookup expression; for example, the id a'b gives document.all['a\'b'].
    /// </summary>
    private static string JsElem(string id)
    {
        return "document.all['" + HttpUtility.JavaScriptStringEncode(id) + "']";
    }
    /// <summary>
    /// Default widths in pixels. Page_Load applies them on first load even if no setter was called.
    /// </summary>
    private int _noWidth = 100;
    private int _nameWidth = 150;
    /// <summary>
    /// Only records the last value given. Page_Load does not reapply enabled state, so the setter
    /// must be called for it to take effect.
    /// </summary>
    private bool _ctlEnabled = true;
    private bool _isWOrder;
    /// <summary>
    /// The name box stays visible unless TwoShow is set to false.
    /// </summary>
    private bool _TwoShow = true;
    /// <summary>
    /// Empty means no extra button is clicked after a lookup.
    /// </summary>
    private string _hidButtonID = "";
    private string _strJS = "";

    /// <summary>
    /// 设置控件自身的列名值
    /// </summary>
    public void SetColName(string val)
    {
        // A blank value clears only the name box and leaves the code box as it is. Otherwise the
        // code is trimmed, for example " 0012 " becomes "0012", and the name is resolved. The
        // display box is not updated either way.
        if (SIString.TryStr(val).Trim() == string.Empty)
        {
            txtName.Text = string.Empty;
        }
        else
        {
            txtNO.Text = SIString.TryStr(val).Trim();

            BaseType baseType = (BaseType)Enum.Parse(typeof(BaseType), this._ucBaseType.ToString(), false);
            this.txtName.Text = PubClass.GetBaseName(this.txtNO.Text, baseType);
        }
    }
}
