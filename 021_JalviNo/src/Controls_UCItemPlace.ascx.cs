/*
 * Lets the user enter or pick a code for a base record and shows it three ways: in a code box, in
 * a read-only name box, and as "[code]name" in a display box. On the first request, Page_Load
 * sizes the boxes and looks up the name for any preset code. For BranchArea it also wires the pick
 * button to open a selection window whose URL carries the control IDs. A typed code is resolved
 * either by the postback handler hidQuery_OnClick or by the AjaxPro method SelectNoWin, which
 * returns script for the browser to run. Both ask GetBranchNo for the first page of 10 rows.
 * Exactly one row fills the boxes and clicks an optional hidden button. No row clears the boxes,
 * and other outcomes click the open button so the user can choose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;

using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Common;
using System.Web.UI.WebControls;
using System.Drawing;

public partial class Controls_UCItemPlace : System.Web.UI.UserControl
{
    private SYSRoleBll _objRoleBll = new SYSRoleBll();
    private EVMETOR.Common.SIFunctions comFun = new EVMETOR.Common.SIFunctions();
    //控件属性
    private EVMETOR.Common.UCType _ucBaseType;
    /// <summary>
    /// Picks which kind of record is looked up. Page_Load and SetColName map it to BaseType by
    /// member name, and only BranchArea gets a client click handler on btnNO.
    /// </summary>
    public EVMETOR.Common.UCType UCBaseType
    {
        get { return _ucBaseType; }
        set { _ucBaseType = value; }
    }

    private EVMETOR.Common.PageType _PageName;
    /// <summary>
    /// Sent as text to GetBranchNo and the selection URL; the PosCheck value changes what happens
    /// when no single row matches.
    /// </summary>
    public EVMETOR.Common.PageType PageName
    {
        get { return _PageName; }
        set { _PageName = value; }
    }

    private EVMETOR.Common.BranchCls _BranchCls;
    /// <summary>
    /// Passed to GetBranchNo and into the selection window URL.
    /// </summary>
    public EVMETOR.Common.BranchCls BranchCls
    {
        get { return _BranchCls; }
        set { _BranchCls = value; }
    }


    private int _noWidth = 100;
    /// <summary>
    /// Pixel width of the code box, 100 by default; the setter applies it at once, and Page_Load
    /// applies it again on the first request.
    /// </summary>
    public int noWidth
    {
        get { return _noWidth; }
        set
        {
            _noWidth = value;
            txtNO.Width = Unit.Pixel(_noWidth);
        }
    }

    private int _nameWidth = 150;
    /// <summary>
    /// Pixel width of the name box, 150 by default, applied the same way as noWidth.
    /// </summary>
    public int nameWidth
    {
        get { return _nameWidth; }
        set
        {
            _nameWidth = value;
            txtName.Width = Unit.Pixel(_nameWidth);
        }
    }

    private bool _ctlEnabled = true;
    public bool ctlEnabled
    {
        get { return _ctlEnabled; }
        set
        {
            _ctlEnabled = value;
            // Enabling removes the readonly attribute and restores black on white; disabling only
            // adds readonly and grey, leaving Enabled untouched, so the code box still posts its
            // value with the form, which a disabled input would not.
            if (_ctlEnabled)
            {
                this.txtNO.Enabled = true;
                this.imgNO.Disabled = false;
                this.txtNO.Attributes.Remove("readonly");
                this.txtNO.ForeColor = Color.Black;
                this.txtNO.BackColor = Color.White;
                this.txtShow.Enabled = true;
                this.txtShow.Attributes.Remove("readonly");
                this.btnNO.Enabled = true;
            }
            else
            {
                //修改控件显示效果  与SObase显示保持一致
                this.txtNO.Attributes.Add("readonly", "readonly");
                imgNO.Disabled = true;
                this.txtNO.BackColor = Color.FromArgb(236, 231, 216);
                this.txtShow.Attributes.Add("readonly", "readonly");
                btnNO.Enabled = false;

            }
        }
    }

    /// <summary>
    /// 控件编码文本框
    /// </summary>
    public TextBox objNo
    {
        get { return txtNO; }
        // Replacing the box reference also overwrites the display box with "[code]", so objNo has
        // to be set before objName for the name to be appended.
        set
        {
            txtNO = value;
            if (!string.IsNullOrEmpty(txtNO.Text))
            {
                //显示+名称
                this.txtShow.Text = string.Format("[{0}]", txtNO.Text);
            }
        }
    }

    /// <summary>
    /// 控件名称文本框
    /// </summary>
    public TextBox objName
    {
        get { return txtName; }
        set
        {
            txtName = value;
            //显示+名称
            if (!string.IsNullOrEmpty(txtName.Text))
            {
                // The name is appended only when the display text ends with "]". For example,
                // objNo "A01" gives "[A01]", and objName "Shelf" then gives "[A01]Shelf"; a second
                // objName call appends nothing. On an empty display box, LastIndexOf returns -1
                // and equals Length - 1, so the bare name is written.
                if (this.txtShow.Text.LastIndexOf("]") == txtShow.Text.Length - 1)
                {
                    this.txtShow.Text += txtName.Text;
                }
            }
        }
    }

    /// <summary>
    /// 控件编码&名称显示文本框
    /// </summary>
    public TextBox objTextShow
    {
        get { return txtShow; }
        set { txtShow = value; }
    }

    /// <summary>
    /// 控件图片控件
    /// </summary>
    public System.Web.UI.HtmlControls.HtmlImage objImage
    {
        // Read-only access to the image; ctlEnabled toggles its Disabled flag.
        get { return imgNO; }
    }

    #region 是否两个文本框显示
    private bool _TwoShow = true;
    /// <summary>
    /// 是否两个文本框显示
    /// </summary>
    public bool TwoShow
    {
        // Hiding the name box stops it being rendered at all, which is why the generated scripts
        // test getElementById for it before touching it.
        get { return _TwoShow; }
        set
        {
            _TwoShow = value;
            if (_TwoShow)
            {
                this.txtName.Visible = true;
            }
            else
            {
                this.txtName.Visible = false;
            }
        }
    }
    #endregion

    private string _hidButtonID = "";
    /// <summary>
    /// Client ID of a button to click after a single match; the scripts look for it both in the
    /// dialog opener's document through window.dialogArguments and in the current page.
    /// </summary>
    public string HidButtonID
    {
        get { return _hidButtonID; }
        set { _hidButtonID = value; }
    }

    private string _strJS = "";
    /// <summary>
    /// Script text placed in front of every script that hidQuery_OnClick registers.
    /// </summary>
    public string StrJS
    {
        get { return _strJS; }
        set { _strJS = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request so the client proxy Controls_UCItemPlace, which the
        // script built in SelectNoWin calls, is always present.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Controls_UCItemPlace), this.Page);
        if (!IsPostBack)
        {
            this.txtNO.Width = Unit.Pixel(_noWidth);
            this.txtName.Width = Unit.Pixel(_nameWidth);

            // Enum.Parse is case-sensitive here (ignoreCase false), so the UCType member name must
            // also exist in BaseType, or an ArgumentException is thrown.
            EVMETOR.Common.BaseType cType = (EVMETOR.Common.BaseType)Enum.Parse(typeof(EVMETOR.Common.BaseType), _ucBaseType.ToString(), false);
            this.txtName.Text = PubClass.GetBaseName(txtNO.Text, cType);
            this.txtName.Attributes.Add("readonly", "readonly");

            // Builds the display text from trimmed values; for example, code " A01 " and name
            // "Shelf " give "[A01]Shelf". With no preset code, the display box keeps its markup
            // value.
            if (!string.IsNullOrEmpty(txtNO.Text))
            {
                //编码+"]"+ 名称
                txtShow.Text = "[" + txtNO.Text.Trim() + "]" + txtName.Text.Trim();
            }
            // Only BranchArea gets a tooltip and client handler; any other type leaves btnNO with
            // its default server postback.
            switch (_ucBaseType)
            {
                case UCType.BranchArea:
                    this.txtNO.Attributes.Add("title", "请输入货架货位编码");
                    // The script exits if the button carries a disabled attribute and sends the
                    // name box ID only when that box is rendered. The URL carries type, hidQuery's
                    // client ID as BtnID, branch class, page name, hidden button and box IDs; the
                    // trailing return false cancels btnNO's own postback.
                    this.btnNO.Attributes.Add("onclick", "if(this.attributes['disabled'] && this.attributes['disabled'].value=='disabled') return; var nameID=''; if(document.getElementById('"+txtName.ClientID+"')!=null){ nameID='"+txtName.ClientID+"';}   OpenQueryWindow3('','../../CommonPage/UCItemPlaceSelect.aspx?UCBaseType=" + _ucBaseType.ToString().Trim()
                        + "&BtnID=" + this.hidQuery.ClientID + "&BranchCls=" + BranchCls.ToString().Trim() + "&PageName=" + PageName.ToString().Trim() + "&HidButtonID=" + HidButtonID.ToString().Trim() + "&txtShow=" + txtShow.ClientID + "&txtNO=" + txtNO.ClientID + "&txtName='+nameID); return false;");
                    break;
            }
        }
    }

    /// <summary>
    /// 输入编码 失去焦点
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // Only the first page of 10 rows is requested, unordered, so the Rows.Count tests below
        // see at most 10 matches.
        PagingBase objPagingBase = null;
        PagingBase objPB = new PagingBase();
        objPB.PageSize = 10;
        objPB.PageIndex = 0;
        objPB.OrderStr = "";
        if (txtNO.Text.Trim() != "")
        {
            // Unlike SelectNoWin, this path uses the login branch and trade type as they are, with
            // no area-operator substitution.
            string strBranchNo = BasePage.GVar.LoginBranchNo;
            string strOperID = BasePage.GVar.OperId;
            string strTradeType = BasePage.GVar.TradeType;
            objPagingBase = UCBranchNoBLL.GetBranchNo((UCType)_ucBaseType, ((EVMETOR.Common.PageType)this.PageName).ToString().Trim(), this.BranchCls, strBranchNo, txtNO.Text, "G", "", strOperID, strTradeType, objPB);
            DataTable dtPlace = objPagingBase.ResultDt;
            // Column 1 holds the code and column 2 the name; the code is trimmed and the name is
            // kept as returned.
            if (dtPlace.Rows.Count == 1)
            {
                txtNO.Text = dtPlace.Rows[0][1].ToString().Trim();
                txtName.Text = dtPlace.Rows[0][2].ToString();
                string StrWindow = "";
                if (_hidButtonID.ToString().Trim() != "")
                {
                    StrWindow = " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                }
                // The hidden button script, then focus on the name box, each wrapped in try/catch
                // so a missing element does not stop the rest; the return skips the miss handling
                // below.
                BasePage.RegisterJs(_strJS + StrWindow + " try{ document.getElementById('" + this.txtName.ClientID.Trim() + "').focus();}catch(e){}", this.Page);
                return;
            }
            else if (dtPlace.Rows.Count < 1)
            {
                // With no row the boxes are cleared, but control still falls through, so the
                // picker is opened below; with 2 to 10 rows the typed code stays and the picker
                // opens as well.
                txtNO.Text = "";
                txtName.Text = "";

            }
            // On a PosCheck page a miss only clicks the hidden button, and only when one is set;
            // the picker is never opened there.
            if (this._PageName == PageType.PosCheck)
            {
                if (_hidButtonID.ToString().Trim() != "")
                {
                    string StrWindow = " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + _hidButtonID.ToString().Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                    BasePage.RegisterJs(_strJS + StrWindow + " try{ document.getElementById('" + this.txtName.ClientID.Trim() + "').focus();}catch(e){}", this.Page);
                }
            }
            else
            {
                // Clears the name box if it is rendered and then clicks btnOpen in both cases, so
                // the user chooses from the list.
                BasePage.RegisterJs(_strJS + "try{ if(document.getElementById('" + this.txtName.ClientID + "')!=null){ document.all." + this.txtName.ClientID + ".value='';document.all." + this.btnOpen.ClientID + ".click();}else{document.all." + this.btnOpen.ClientID + ".click();}}catch(e){}", this.Page);
            }
        }
        else
        {
            // A blank code clears both boxes and registers no script.
            txtNO.Text = "";
            txtName.Text = "";
        }
    }

    #region Ajax方法

    [AjaxPro.AjaxMethod]
    public string CheckCustomIsBranch(string supcustNo, string branchNo)
    {
        BDItemCombsplitBll itemCombsplitBll = new BDItemCombsplitBll();
        string isBranch = "0";

        isBranch = itemCombsplitBll.GetCheckCustomIsBranch(supcustNo, branchNo);
        isBranch = string.IsNullOrEmpty(isBranch) ? "0" : isBranch;
        return isBranch;
    }
    #region 窗口模式 按编码查询
    [AjaxPro.AjaxMethod]
    /// <summary>
    /// 按编码查询基本资料
    /// </summary>
    /// <param name="strNo"></param>
    /// <returns></returns>
    public string SelectNoWin(string strNo, string txtNoID, string txtNameID, string btnID, string ucBaseType, string pageName, string branchCls, string hidbuttonid)
    {
        string b = "";
        PagingBase objPagingBase = null;
        PagingBase objPB = new PagingBase();
        objPB.PageSize = 10;
        objPB.PageIndex = 0;
        objPB.OrderStr = "";
        if (strNo.Trim() != "")
        {
            string strBranchNo = BasePage.GVar.LoginBranchNo;
            string strOperID = BasePage.GVar.OperId;
            string strTradeType = BasePage.GVar.TradeType;
            //判断区地级权限 查询数据区域 LayBD_Branch
            if (strBranchNo == "0000" && BasePage.GVar.IsAreaOper)
            {
                // An area operator logged in on branch "0000" queries with the area branch number
                // and trade type "99" in place of the session values.
                strBranchNo = BasePage.GVar.CBranchAearNo;
                strTradeType = "99";
            }
            // All three parses are case-sensitive and throw on an unknown name; pageName itself is
            // passed on as raw text.
            UCType controlsType = (UCType)Enum.Parse(typeof(UCType), ucBaseType, false);
            EVMETOR.Common.PageType pType = (PageType)Enum.Parse(typeof(PageType), pageName, false);
            BranchCls bCls = (BranchCls)Enum.Parse(typeof(BranchCls), branchCls, false);
            objPagingBase = UCBranchNoBLL.GetBranchNo(controlsType, pageName, bCls, strBranchNo, strNo, "G", "", strOperID, strTradeType, objPB);
            DataTable dtNo = objPagingBase.ResultDt;
            if (dtNo.Rows.Count == 1)
            {
                string judgeCode = string.Empty;
                // When the display box ID is passed, the code box ID is derived by text
                // replacement, for example "ctl00_X_txtShow" becomes "ctl00_X_txtNO". The display
                // box then gets the encoded "[code]name".
                if (txtNoID.Contains("txtShow"))
                {
                    string stID = txtNoID;
                    txtNoID = txtNoID.Replace("txtShow", "txtNO");
                    string textShow = HttpUtility.JavaScriptStringEncode(string.Format("[{0}]{1}", dtNo.Rows[0][1].ToString().Trim(), dtNo.Rows[0][2].ToString()));
                    judgeCode += "document.all." + stID + ".value='" + textShow + "';";
                }
                judgeCode += "document.all." + txtNoID + ".value='" + dtNo.Rows[0][1].ToString().Trim() + "';";
                b = judgeCode;
                // The name box is filled and focused only when its ID was given; otherwise the
                // result sets just the code.
                if (txtNameID.Trim() != "")
                {
                    b = judgeCode + " document.all." + txtNameID + ".value='" + HttpUtility.JavaScriptStringEncode(dtNo.Rows[0][2].ToString()) + "';try{document.getElementById('" + txtNameID + "').focus();}catch(e){}";
                }
                if (hidbuttonid.Trim() != "")
                {
                    b = b + " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + hidbuttonid.Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + hidbuttonid.Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                }

                #region 加盟商客户只能属于自己管理的仓库(发货类单据;RefSheet(退货类单据传入货号)
                string customType = string.Empty;
                // Only the first non-empty part of the '/'-separated setting is compared, so "2/1"
                // yields "2".
                string s_CustomType = PubClass.GetSystemValue("adm_customer_type", string.Empty);
                if (!string.IsNullOrWhiteSpace(s_CustomType))
                {
                    string[] arrCustomType = s_CustomType.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    customType = SIString.TryStr(arrCustomType[0]);
                }
                if (controlsType == UCType.BranchBase)
                {
                    // For BranchBase as an area operator with customer type "2" on branch "0000",
                    // the script reads the host page's transaction type. For SS, SO or RI with a
                    // customer number, it checks through the Ajax proxy that the picked branch
                    // manages that customer. On "0" it alerts and clears the code and name boxes.
                    if (BasePage.GVar.IsAreaOper && customType == "2" && BasePage.GVar.LoginBranchNo == "0000")
                    {
                        b += "var transNo = document.all.ctl00_hidTransNO.value;";
                        b += "if(transNo == 'SS' || transNo == 'SO' || transNo == 'RI'){";
                        b += "  var supcustNo = trim(document.all.ctl00_CPHSheetMaster_txtSupcustNo_txtNO.value);";
                        b += "if(supcustNo != ''){";
                        b += "  var result = Controls_UCItemPlace.CheckCustomIsBranch(supcustNo, '" + dtNo.Rows[0][1].ToString().Trim() + "').value;";
                        b += "if (result == '0') {";
                        b += "   alert('['+supcustNo+']不是[" + dtNo.Rows[0][1].ToString().Trim() + "]仓库所管理的客户！');";
                        b += "   document.all." + txtNoID + ".value='';";
                        b += "   document.all." + txtNameID + ".value='';";
                        b += "}}} ";
                    }
                }
                #endregion

            }
            else
            {
                //仓库需求 默认带出ALL时出赋值
                //如果是仓库查询结果2条查询结果时，判断第一行记录是否是ALL仓库时
                if (controlsType == UCType.BranchBase && dtNo.Rows.Count == 2)
                {
                    if (dtNo.Rows[0][1].ToString().Trim().ToUpper() == "ALL" || dtNo.Rows[1][1].ToString().Trim().ToUpper() == "ALL")
                    {
                        if (dtNo.Rows[0][1].ToString().Trim().ToUpper() == "ALL")
                        {
                            string judgeCode = string.Empty;
                            if (txtNoID.Contains("txtShow"))
                            {
                                string stID = txtNoID;
                                txtNoID = txtNoID.Replace("txtShow", "txtNO");
                                string textShow = HttpUtility.JavaScriptStringEncode(string.Format("[{0}]{1}", dtNo.Rows[1][1].ToString().Trim(), dtNo.Rows[1][2].ToString()));
                                judgeCode += "document.all." + stID + ".value='" + textShow + "';";
                            }
                            judgeCode += "document.all." + txtNoID + ".value='" + dtNo.Rows[1][1].ToString().Trim() + "';";
                            b = judgeCode;
                            if (txtNameID.Trim() != "")
                            {
                                b = judgeCode + " document.all." + txtNameID + ".value='" + HttpUtility.JavaScriptStringEncode(dtNo.Rows[1][2].ToString()) + "';try{document.getElementById('" + txtNameID + "').focus();}catch(e){}";
                            }
                            if (hidbuttonid.Trim() != "")
                            {
                                b = b + " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + hidbuttonid.Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + hidbuttonid.Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                            }
                        }
                        else
                        {
                            string judgeCode = string.Empty;
                            if (txtNoID.Contains("txtShow"))
                            {
                                string stID = txtNoID;
                                txtNoID = txtNoID.Replace("txtShow", "txtNO");
                                string textShow = HttpUtility.JavaScriptStringEncode(string.Format("[{0}]{1}", dtNo.Rows[0][1].ToString().Trim(), dtNo.Rows[0][2].ToString()));
                                judgeCode += "document.all." + stID + ".value='" + textShow + "';";
                            }
                            judgeCode += "document.all." + txtNoID + ".value='" + dtNo.Rows[0][1].ToString().Trim() + "';";
                            b = judgeCode;
                            if (txtNameID.Trim() != "")
                            {
                                b = judgeCode + " document.all." + txtNameID + ".value='" + HttpUtility.JavaScriptStringEncode(dtNo.Rows[0][2].ToString()) + "';try{document.getElementById('" + txtNameID + "').focus();}catch(e){}";
                            }
                            if (hidbuttonid.Trim() != "")
                            {
                                b = b + " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + hidbuttonid.Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + hidbuttonid.Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                            }
                        }
                        // Returning here skips the miss handling, so neither the clear nor the
                        // picker click is added.
                        return b;
                    }
                }
                if (dtNo.Rows.Count < 1)
                {
                    // No match: the display box is cleared as well when its ID was passed, and the
                    // code box ID is derived the same way as above.
                    if (txtNoID.Contains("txtShow"))
                    {
                        string stID = txtNoID;
                        txtNoID = txtNoID.Replace("txtShow", "txtNO");
                        b = "document.all." + stID + ".value='';";
                    }
                    else
                    {
                        b = "";
                    }
                    b = b + " document.all." + txtNoID + ".value='';";
                    if (txtNameID != "")
                    {
                        b = b + "document.all." + txtNameID + ".value='';";
                    }
                }
                // For PosCheck with a hidden button, the result is replaced by the click script
                // plus name-box focus; without a hidden button, the clearing script built above is
                // returned as is.
                if (pType == PageType.PosCheck)
                {
                    if (hidbuttonid.Trim() != "")
                    {
                        string StrWindow = " try{ if (window.dialogArguments != null) { var father = window.dialogArguments.document.getElementById('" + hidbuttonid.Trim() + "'); if (father != null){ father.click();} } var myhidbtn = document.getElementById('" + hidbuttonid.Trim() + "'); if (myhidbtn != null){ myhidbtn.click();} }catch(e){}";
                        b = StrWindow + " try{ document.getElementById('" + txtNameID + "').focus();}catch(e){}";
                    }
                }
                else
                {
                    if (txtNameID != "")
                    {
                        // Clears the name box if present and then clicks btnID, the button passed
                        // in by the caller.
                        b = b + " try{if(document.getElementById('" + txtNameID + "')!=null){document.all." + txtNameID + ".value='';document.all." + btnID + ".click();}else{document.all." + btnID + ".click();}}catch(e){}";
                    }
                    else
                    {
                        b = b + " document.all." + btnID + ".click();";
                    }
                }
            }
        }
        else
        {
            // Blank input: clear the display, code and name boxes, the display and name only when
            // their IDs were given.
            if (txtNoID.Contains("txtShow"))
            {
                string stID = txtNoID;
                txtNoID = txtNoID.Replace("txtShow", "txtNO");
                b = "document.all." + stID + ".value='';";
            }
            else
            {
                b = "";
            }
            b = b + "document.all." + txtNoID + ".value='';";
            if (txtNameID != "")
            {
                b = b + "document.all." + txtNameID + ".value='';";
            }
        }

        return b;
    }

    #endregion
    //用于添加层的文本框中名称显示
    public void SetColName(string val)
    {
        // A blank value clears only the name box and leaves the code box as it was; a non-blank
        // value sets the trimmed code and looks its name up again. The display box is not updated
        // here.
        if (EVMETOR.Common.SIString.TryStr(val).Trim() == string.Empty)
        {
            this.txtName.Text = string.Empty;
            return;
        }
        txtNO.Text = EVMETOR.Common.SIString.TryStr(val).Trim();
        EVMETOR.Common.BaseType cType = (EVMETOR.Common.BaseType)Enum.Parse(typeof(EVMETOR.Common.BaseType), _ucBaseType.ToString(), false);
        this.txtName.Text = PubClass.GetBaseName(txtNO.Text, cType);
    }
    #endregion
}
