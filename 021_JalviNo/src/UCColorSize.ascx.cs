/*
 * Code-behind for a user control that lets a page pick the colors and sizes of one item and keeps
 * those picks in hidden fields as comma-separated quoted code lists such as 'A','B'. Postback
 * handlers add or remove codes. They rebind the color and size grids and register client script
 * that reopens the matching panel. SetColorID, SetSizeID and their "1" variants rebuild the lists
 * from grid tables. The host page supplies the code-type dropdown ddlListCodeType, a "BarCode"
 * session table, and the Title, IsExist and ItemNO values; Title must be set before ItemNO,
 * because ItemNO's loads read hidTitle. The user can also create new color or size codes, which
 * are saved through BDBaseCodeBll.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxPro;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public partial class Controls_UCColorSize : System.Web.UI.UserControl
{
    /// <summary>
    /// Business objects used for color lists, business checks, size lists and item-level business
    /// checks.
    /// </summary>
    private BDColorAndSIze _objColorGroupDeatil = new BDColorAndSIze();
    private BDBaseCodeBll _objBaseCode = new BDBaseCodeBll();
    private BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    /// <summary>
    /// Only written by the SelectColor1 and SelectSize1 setters; the getters read the hidden fields
    /// back, so these fields do not feed any output.
    /// </summary>
    private string _selectColor1;
    private string _selectSize1;

    private string _itemNO = "";
    private string _isExist = "";
    private string _title = "";
    /// <summary>
    /// 选择花色
    /// </summary>
    public string SelectColor
    {
        get
        {          
            // When the host page's code type is "2", only one color is kept. The getter trims
            // hidColorNO down to its first entry and writes that back, so reading it changes the
            // control's state. For example, 'A','B' becomes 'A', and the getter returns A.
            if (((DropDownList)this.Page.FindControl("ddlListCodeType")).SelectedValue.Trim() == "2") 
            {              
                if (hidColorNO.Text.Trim().Contains(",")) 
                {                 
                    string hidColor1 = hidColorNO.Text.Trim();
                    hidColorNO.Text = hidColor1.Substring(0, hidColor1.IndexOf(","));
                    hidColorNO.Text = hidColorNO.Text.Replace("'", "");
                }               
            }
            else 
            {               
                hidColorNO.Text.Trim().Replace("'", "");
            }            
            return hidColorNO.Text.Trim().Replace("'", ""); 
        }
    }
    /// <summary>
    /// 原始花色选中
    /// </summary>
    public string CheckColor
    {
        // Returns the whole selected list with its quotes removed, for example 'A','B' becomes
        // A,B, and does not change hidColorNO.
        get { return hidColorNO.Text.Trim().Replace("'", ""); }
    }

    /// <summary>
    /// 选择尺码
    /// </summary>
    public string SelectSize
    {
        // Same quote stripping for the selected sizes.
        get { return hidSizeNO.Text.Trim().Replace("'", ""); }
    }

    /// <summary>
    /// 全部花色
    /// </summary>
    public string SelectColor1
    {
        get
        {
            // Reads the full color list from hidColorNO1, which SetColorID1 fills from the grid's
            // current source.
            return hidColorNO1.Text.Trim().Replace("'", "");
        }
        set
        {
            _selectColor1 = value;
            hidColorNO1.Text = _selectColor1;
            
        }
    }

    public string SelectSize1
    { 

        get 
        {
            return hidSizeNO1.Text.Trim().Replace("'", "");
        }
        set
        {
            _selectSize1 = value;
            hidSizeNO1.Text = _selectSize1;
        }
    }

    /// <summary>
    /// 如果是条码货号正反颜色尺码全为0
    /// </summary>
    public void SetItemColorSize()
    {
        // For code type "3" all four lists are set to "00". The page must call this itself; no
        // handler here calls it.
        if (((DropDownList)this.Page.FindControl("ddlListCodeType")).SelectedValue.Trim() == "3")
        {
            hidColorNO.Text = "00";
            hidSizeNO.Text = "00";
            hidColorNO1.Text = "00";
            hidSizeNO1.Text = "00";
        }
    }

    public string ItemNO
    {
        set
        {
            _itemNO = value;
            // The item number is kept in a hidden field so that later postbacks (deletes and
            // business checks) can read it back.
            hidItemNo.Value = _itemNO;
            // hidColorNO is filled before the grid rebinds, because HaveColorData builds the
            // selected-color query from that field. Each list is loaded with the current hidTitle
            // value, which is why Title has to be set first.
            DataTable colorDataTable= _objColorGroupDeatil.ColorList(_itemNO, hidTitle.Value.Trim());           
            SetColorID(colorDataTable);
            gvColor.DataTableBing();//绑定花色之后
            DataTable sizeDataTable = _objBaseCode.SizeList(_itemNO, hidTitle.Value.Trim());            
            SetSizeID(sizeDataTable);           
            gvSize.DataTableBing();
        }
    }

    public string IsExist
    {
        set
        {
            _isExist = value;
            // Holds the size-group code that is restored into ddlSize whenever a size-group change
            // is refused, and that SetDefaultData tries to preselect.
            hidIsExit.Value = _isExist;
        }
    }

    public string Title
    {
        set
        {
            _title = value;
            // The title text is compared with the literal "复制新增商品". In that mode the business
            // checks that block deletes and size-group changes are skipped.
            hidTitle.Value = _title;
        }
    }
  
    protected void Page_Load(object sender, EventArgs e)
    {
        // The type is registered for AjaxPro on every request, so client script can call the
        // [AjaxMethod] members such as GetColorData.
        Utility.RegisterTypeForAjax(typeof(Controls_UCColorSize), this.Page);
        if (!Page.IsPostBack)
        {
            //设置查询文本框回车事件.
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) document.all." + btnQuery.ClientID + ".click();");
            txtQuery2.Attributes.Add("onkeydown", "if(event.keyCode==13) document.all." + btnQuery2.ClientID + ".click();");

            codeId.Attributes.Add("onkeydown", "if(event.keyCode==13) { return false;}");
            codeName.Attributes.Add("onkeydown", "if(event.keyCode==13) { return false;}");
            codeMemo.Attributes.Add("onkeydown", "if(event.keyCode==13) { return false;}");
            txtSizeCodeId.Attributes.Add("onkeydown", "if(event.keyCode==13) { return false;}");
            txtSizeCodeName.Attributes.Add("onkeydown", "if(event.keyCode==13) { return false;}");
            txtSizeCodeMemo.Attributes.Add("onkeydown", "if(event.keyCode==13) { return false;}");
            // Clears the size query text, triggers the query button on the client, runs
            // ColorSizeCheck, and returns false so that this button's own postback is cancelled.
            btnSelectSize.Attributes.Add("onclick", ";document.all." + txtQuery2.ClientID + ".value='';document.all." + btnQuery2.ClientID + ".click();ColorSizeCheck(false,'_gvQuerySize_');return false;");
            // If selSizeGroup returns false, the change event stops and no postback occurs.
            ddlSize.Attributes.Add("onchange", "if(!selSizeGroup('ucColorSize_gvSize')) return false;");
            SetDefaultData();
        }
    }
    
    #region 花色方法
    /// <summary>
    /// 增加花色时，删除花色
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteColor_Click(object sender, EventArgs e)
    {        
        // The color list from before the deletion is copied into hidColorNO1 first.
        hidColorNO1.Text = hidColorNO.Text.Trim();
        BasePage.RegisterJs("InputCSS();", this.Page);
        string strItemNo = hidItemNo.Value.Trim();
        if (hidDelColor.Text.Trim() != "")
        {
            // hidDelColor must hold codes in the same quoted form as hidColorNO, or Replace will
            // not match them. Prefixing a comma lets every entry, including the first, be removed
            // as ",'X'". For example, ",'A','B'" minus ",'A'" leaves ",'B'", and Substring(1) then
            // gives 'B'.
            string[] arrColor = hidDelColor.Text.Trim().Split(',');
            string delFlag = hidColorNO.Text.Trim();
            delFlag = "," + delFlag;
            for (int i = 0; i < arrColor.Length; i++)
            {
                string strColor = "," + arrColor[i].Trim();
                // 如果选中花色，存在业务，则提示
                if (hidTitle.Value != "复制新增商品")
                {

                    // Each code is checked for existing business under type "S5". The first
                    // blocked code ends the handler. Because hidColorNO is only written after the
                    // loop, none of the codes are removed in that case, including ones earlier in
                    // the list.
                    if (strItemNo != "" && _objColorGroupDeatil.CheckBusiness(strItemNo, "S5", arrColor[i].Trim()))
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('选中花色已经存在业务，不能删除!');</script>", false);
                        return;
                    }
                }
                delFlag = delFlag.Replace(strColor, "");
            }
            if (delFlag.Trim() != "")
            {
                hidColorNO.Text = delFlag.Substring(1);
            }
            else
            {
                hidColorNO.Text = delFlag;
            }
            // Clearing the flag makes HaveColorData take the explicit-list branch instead of the
            // color-group branch.
            hidisdbclick.Text = "";
            // hidColorNO1 is rebuilt from the grid's existing source, before the rebind below
            // replaces that source.
            SetColorID1(gvColor.DtSource);

            gvColor.DataTableBing();
        }
    }

    /// <summary>
    /// 增加尺码时，删除尺码
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteSize_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("InputCSS();", this.Page);
        string strItemNo = hidItemNo.Value.Trim();
        if (hidDelSize.Text.Trim() != "")
        {
            // Same comma-prefix removal as for colors, applied to hidSizeNO. Business is checked
            // under type "SI", and when every code is removed the list ends up empty.
            string[] arrColor = hidDelSize.Text.Trim().Split(',');
            string delFlag = hidSizeNO.Text.Trim();
            delFlag = "," + delFlag;
            for (int i = 0; i < arrColor.Length; i++)
            {
                string strColor = "," + arrColor[i].Trim();
                // 如果选中尺码，存在业务，则提示
                if (hidTitle.Value != "复制新增商品")
                {

                    if (strItemNo != "" && _objColorGroupDeatil.CheckBusiness(strItemNo, "SI", arrColor[i].Trim()))
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('选中尺码已经存在业务，不能删除!');</script>", false);
                        return;
                    }
                }
                delFlag = delFlag.Replace(strColor, "");
            }
            if (delFlag.Trim() != "")
            {
                hidSizeNO.Text = delFlag.Substring(1);
            }
            else
            {
                hidSizeNO.Text = "";
            }
            SetSizeID1(gvSize.DtSource);

            gvSize.DataTableBing();
        }
    }
    /// <summary>
    /// 已选花色绑定
    /// </summary>
    protected void gvColor_Bind()
    {
        // HaveColorData also rewrites hidColorNO and clears the query list, so binding this grid
        // changes those fields too.
        gvColor.DtSource = HaveColorData();
     
        gvColor.DataBind();
       
    }
  
    /// <summary>
    /// 选择花色
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnColor_Click(object sender, EventArgs e)
    {
        string strCodeID =((DropDownList)this.Page.FindControl("ddlListCodeType")).SelectedValue;
        // The double-click flag is cleared so that the rebind uses the explicit-list branch of
        // HaveColorData; the client script then reopens the color panel.
        hidisdbclick.Text = "";
        gvColor.DataTableBing();
        BasePage.RegisterJs("GetColorData2();UCShowDiv('divColor');", this.Page);
    }
    #endregion

    #region 尺码方法

    /// <summary>
    /// 已选尺码绑定
    /// </summary>
    protected void gvSize_Bind()
    {
        // Only the source is set here. HaveSizeData also normalizes hidSizeNO through SetSizeID.
        gvSize.DtSource = HaveSizeData();
    }
    /// <summary>
    /// 选择尺码
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSize_Click(object sender, EventArgs e)
    {
        // Both the selected and the selectable size grids are refreshed before the size panel is
        // shown again.
        gvSize.DataTableBing();
        gvQuerySize.DataTableBing();
        BasePage.RegisterJs("UCShowDiv('divSize');", this.Page);
    }

    #endregion

    /// <summary>
    /// 选择花色
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lstColorGroup_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// 花色选中
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnColorChk_Click(object sender, EventArgs e)
    {
        // hidA is set to "N" on the client side. In that case the panel is only reopened and
        // nothing is rebound.
        if (hidA.Text.Trim() == "N")
        {
            BasePage.RegisterJs("GetColorData2();UCShowDiv('divColor');", this.Page);
            return;
        }
        BasePage.RegisterJs("InputCSS();", this.Page);
        // hidColorNO1 is taken from the grid's source before the rebind. The query list is cleared
        // afterwards, so that codes picked in one query are not applied again.
        SetColorID1(gvColor.DtSource);
        gvColor.DataTableBing();
        hidColorQueryNO.Text = "";
    }
    /// <summary>
    /// 花色色组选中
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnColorChkAll_Click(object sender, EventArgs e)
    {
        string strCodeID = ((DropDownList)this.Page.FindControl("ddlListCodeType")).SelectedValue;

        // With code type "2" only one color is allowed, so adding a whole group is refused once
        // the grid already has rows. The user is sent to tab divBlock3 with a message.
        if (strCodeID == "2" && gvColor.Rows.Count > 0)
        {
            string str_Message = "商品的货号规则为[花色+货号]，请单选！";
            string tmptabIndex = "TabShowDiv('divBlock3');";

            BasePage.RegisterJs(tmptabIndex + "alert('" + str_Message + "')", this.Page);
            return;
        }

        BasePage.RegisterJs("InputCSS();", this.Page);
        // The chosen group code is appended in quoted form, for example 'G1' then 'G1','G2'.
        string txtTmp = hidColorGroup.Text.Trim();
        if (txtTmp == "")
        {
            txtTmp = "'" + lstColorGroup.Value.Trim() + "'";
        }
        else
        {
            txtTmp = txtTmp + ",'" + lstColorGroup.Value.Trim() + "'";
        }
        hidColorGroup.Text = txtTmp;
        // Flag "1" sends HaveColorData into its group branch on the rebind below.
        hidisdbclick.Text = "1";
        SetColorID1(gvColor.DtSource);
        gvColor.DataTableBing();
        hidColorQueryNO.Text = "";
    }

    // 初始化查询数据

    protected void gvQueryColor_Bind()
    {
    }


    /// <summary>
    /// 选择尺码组
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSelectSize_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 尺码搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery2_Click(object sender, EventArgs e)
    {
        // The selectable list is refreshed first, then hidSizeNO1 is rebuilt from the selected
        // grid's source.
        gvQuerySize.DataTableBing();
        SetSizeID1(gvSize.DtSource);
        BasePage.RegisterJs("UCShowDiv('divSize');", this.Page);
    }
    /// <summary>
    /// 选择尺码组下拉事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlSize_SelectedIndexChanged(object sender, EventArgs e)
    {
       
        // A size-group change is refused when the item already has business, unless the title is
        // the copy mode. ddlSize is then put back to the group stored in hidIsExit.
        if (hidItemNo.Value.Trim() != "" && hidTitle.Value != "复制新增商品" && _objItemInfoBll.CheckBusiness(hidItemNo.Value.Trim()))
        {
            BasePage.RegisterJs("UCShowDiv('divSize');", this.Page);
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('已经存在业务，不能更改尺码组!');</script>", false);
            // 还原选择尺码组
            if (hidIsExit.Value != "")
            {
                ddlSize.SelectedValue = hidIsExit.Value.Trim();
            }
            return;
           
        }
        
        // A new group replaces every size selection, including the group marker.
        hidSizeNO.Text = "";
        hidSizeNO1.Text = "";
        hidSizeGroup.Text = "";

        

        // Rows whose color_name is not empty are removed from the page's session "BarCode" table,
        // so barcode rows built from the old sizes do not remain. Select returns an array, which
        // allows the rows to be removed while that array is being looped.
        DataTable dtBarCode = (DataTable)Session["BarCode"];// 删除条码生成表中的尺码组数据
        DataRow[] drArr = dtBarCode.Select("color_name<>''");
        foreach (DataRow dr in drArr)
        {
            dtBarCode.Rows.Remove(dr);
        }
        Session["BarCode"] = dtBarCode;

        // Both grids are rebound against the now-empty selection.
        gvSize.DataTableBing();
        gvQuerySize.DataTableBing();
        SetSizeID1(gvSize.DtSource);
        BasePage.RegisterJs("UCShowDiv('divSize');", this.Page);
    }
    /// <summary>
    /// 尺码选中
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSizeChk_Click(object sender, EventArgs e)
    {
        // hidB "N" means the client rejected the choice; the size panel is only reopened.
        if (hidB.Text.Trim() == "N")
        {
            BasePage.RegisterJs("UCShowDiv('divSize');", this.Page);
            return;
        }
        BasePage.RegisterJs("InputCSS();", this.Page);
        gvSize.DataTableBing();
    }
    /// <summary>
    /// 选中尺码组尺码
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSizeChkAll_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("InputCSS();", this.Page);

        // The dropdown's group code is recorded before the business check.
        hidSizeGroup.Text = ddlSize.SelectedValue.Trim();

        DataTable dtSize = gvSize.DtSource;
        // A group may only be added to an existing size selection if the item has no business.
        // Otherwise the dropdown is restored from hidIsExit.
        if (dtSize != null && dtSize.Rows.Count != 0)
        {
            if (_objItemInfoBll.CheckBusiness(hidItemNo.Value.Trim()))
            {
                BasePage.RegisterJs("UCShowDiv('divSize');", this.Page);
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('已经存在业务，请全选相同的尺码组!');</script>", false);
                // 还原选择尺码组
                if (hidIsExit.Value != "")
                {
                    ddlSize.SelectedValue = hidIsExit.Value;
                }

               
           return;
            }
           
        }

        // The current selection is saved because SetSizeID overwrites hidSizeNO. The group's sizes
        // are captured, the old selection is restored, and then both are joined. For example, 'S'
        // plus a group giving 'M','L' yields 'S','M','L'.
        string hidSize = hidSizeNO.Text.Trim();
        string hidSizeTmp = "";

        DataTable dtTmpSize = GetSizeData();
        SetSizeID(dtTmpSize);

        hidSizeTmp = hidSizeNO.Text.Trim();

        hidSizeNO.Text = hidSize;

        SetSizeID1(gvSize.DtSource);
        if (hidSizeTmp != "" && hidSize != "")
        {
            hidSizeNO.Text = hidSize + "," + hidSizeTmp;
        }
        else if (hidSizeTmp != "" && hidSize == "")
        {
            hidSizeNO.Text = hidSizeTmp;
        }
        gvSize.DataTableBing();
    } 

    protected void gvQuerySize_Bind()
    {
        // The selectable sizes depend on the current group, the query text and the current
        // selection.
        gvQuerySize.DtSource = GetSizeData();
    }

    #region 设置初始化数据
    /// <summary>
    /// 设置默认数据
    /// </summary>
    private void SetDefaultData()
    {
        // The size-group dropdown lists codes of type "CZ", with code_id as the value and
        // code_name as the text.
        ddlSize.DataSource = _objBaseCode.SelectSize("CZ", "");
        ddlSize.DataValueField = "code_id";
        ddlSize.DataTextField = "code_name";
        ddlSize.DataBind();
        // Setting a value that is not in the list throws in ASP.NET, so an unknown or empty
        // hidIsExit falls back to the first group.
        try
        {
            ddlSize.SelectedValue = hidIsExit.Value;
        }
        catch
        {
            ddlSize.SelectedIndex = 0;
        }
        gvQuerySize.DataTableBing();
    }
    #endregion

    #region 获取数据
    /// <summary>
    /// 获取花色数据
    /// </summary>
    /// <param name="colorGroup"></param>
    /// <param name="colorID"></param>
    /// <param name="havecolorId"></param>
    /// <returns>花色DataTable数据源</returns>
    [AjaxMethod]
    public DataTable GetColorData(string colorGroup, string colorID, string havecolorId)
    {
        return _objColorGroupDeatil.Select(colorGroup.Trim(), colorID);
    }
     /// <summary>
     /// 获取已经选择花色
     /// </summary>
     /// <returns></returns>
    private DataTable HaveColorData()
    {
        string hidColor = hidColorNO.Text.Trim();
        string hidGroup = hidColorGroup.Text.Trim();
        DataTable dtTmpColor = null;
        // With no pending query codes and the double-click flag set to "1", the selection is
        // loaded with the literal group 'ALLCOLOR' rather than hidColorGroup.
        if (hidColorQueryNO.Text.Trim() == "" && hidisdbclick.Text.Trim() == "1")
        {
            dtTmpColor = _objColorGroupDeatil.SelectList(hidColor, "'ALLCOLOR'");
           
        }
        else
        {
            // Otherwise no group is used, and the pending query codes are appended to the current
            // ones. For example, 'A' plus 'B' gives 'A','B'.
            hidGroup = "";
            if (hidColor.Trim() == "" && hidColorQueryNO.Text.Trim() != "")
            {
                hidColor = hidColorQueryNO.Text.Trim();
            }
            else if (hidColor.Trim() != "" && hidColorQueryNO.Text.Trim() != "")
            {
                hidColor = hidColor + "," + hidColorQueryNO.Text.Trim();
            }
             dtTmpColor = _objColorGroupDeatil.SelectList(hidColor, hidGroup);
        }
        // The pending query codes are consumed here. SetColorID then rewrites hidColorNO from the
        // rows actually returned.
        hidColorQueryNO.Text = "";
        SetColorID(dtTmpColor);
        return dtTmpColor;
    }

    /// <summary>
    /// 设置花色色码隐藏域值
    /// </summary>
    /// <param name="selColor"></param>
    private void SetColorID(DataTable selColor)
    {
        // Both hidden fields are cleared, so a null table leaves no colors and no group. Column 0
        // of each row becomes a quoted entry; rows 01 and 02 give '01','02'.
        hidColorNO.Text = "";
        hidColorGroup.Text = "";
        if (selColor != null)
        {
            for (int i = 0; i < selColor.Rows.Count; i++)
            {
                string tmp = hidColorNO.Text.Trim();
                if (tmp == "")
                {
                    hidColorNO.Text = "'" + selColor.Rows[i][0].ToString().Trim() + "'";
                }
                else
                {
                    hidColorNO.Text = tmp + ",'" + selColor.Rows[i][0].ToString().Trim() + "'";
                }

            }
        }
    }
    /// <summary>
    /// 设置全部花色
    /// </summary>
    /// <param name="selColor"></param>
    private void SetColorID1(DataTable selColor)
    {
        hidColorNO1.Text = "";

        // An empty or null grid source does not leave the full list blank; it falls back to the
        // currently selected colors.
        if (selColor != null && selColor.Rows.Count > 0)
        {
            for (int i = 0; i < selColor.Rows.Count; i++)
            {
                string tmp = hidColorNO1.Text.Trim();
                if (tmp == "")
                {
                    hidColorNO1.Text = "'" + selColor.Rows[i][0].ToString().Trim() + "'";
                }
                else
                {
                    hidColorNO1.Text = tmp + ",'" + selColor.Rows[i][0].ToString().Trim() + "'";
                }

            }
        }
        else
        {
            hidColorNO1.Text = hidColorNO.Text.Trim();

        }
    }
    /// <summary>
    /// 获取未选尺码数据
    /// </summary>
    /// <returns>未选尺码数据源</returns>
    private DataTable GetSizeData()
    {       
        string sizeGroup = ddlSize.SelectedValue.Trim();
        string hidColor = hidSizeNO.Text.Trim();       
        // Type "SI" is queried with the chosen group, the query text and the current selection.
        return _objBaseCode.Select("SI", sizeGroup, txtQuery2.Text.Trim(), hidColor);

    }


    /// <summary>
    /// 获取已选尺码数据
    /// </summary>
    /// <returns>已选尺码数据源</returns>
    private DataTable HaveSizeData()
    {
        string hidColor = hidSizeNO.Text.Trim();
        string sizeGroup = hidSizeGroup.Text.Trim();
       
        // The stored list and group are handed to the color business object's size query. The
        // returned rows then rewrite the hidden fields through SetSizeID.
        DataTable dtTmpSize = _objColorGroupDeatil.SelectListSize(hidColor,sizeGroup);
        SetSizeID(dtTmpSize);
        return dtTmpSize;
    }
    /// <summary>
    /// 设置选择尺码
    /// </summary>
    /// <param name="selSize"></param>
    private void SetSizeID(DataTable selSize)
    {
        // Unlike SetColorID, this loop has no null check, so callers must pass a table. It also
        // clears hidSizeGroup.
        hidSizeNO.Text = "";
        hidSizeGroup.Text = "";
        for (int i = 0; i < selSize.Rows.Count; i++)
        {
            string tmp = hidSizeNO.Text.Trim();
            if (tmp == "")
            {
                hidSizeNO.Text = "'" + selSize.Rows[i][0].ToString().Trim() + "'";
            }
            else
            {
                hidSizeNO.Text = tmp + ",'" + selSize.Rows[i][0].ToString().Trim() + "'";
            }
        }
    }
    /// <summary>
    /// 设置全部尺码
    /// </summary>
    /// <param name="selSize"></param>
    private void SetSizeID1(DataTable selSize)
    {
        hidSizeNO1.Text = "";

        // As with SetColorID1, an empty or null source falls back to the currently selected sizes.
        if (selSize != null&& selSize.Rows.Count > 0 && selSize.Rows != null)
        {
            for (int i = 0; i < selSize.Rows.Count; i++)
            {
                string tmp = hidSizeNO1.Text.Trim();
                if (tmp == "")
                {
                    hidSizeNO1.Text = "'" + selSize.Rows[i][0].ToString().Trim() + "'";
                }
                else
                {
                    hidSizeNO1.Text = tmp + ",'" + selSize.Rows[i][0].ToString().Trim() + "'";
                }

            }
        }
        else
        {
            hidSizeNO1.Text = hidSizeNO.Text.Trim();
            
        }
    }
    #endregion

    #region 关闭
    /// <summary>
    /// 选择尺码关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSizeClose_Click(object sender, EventArgs e)
    {
        // Closing only reapplies the input styling on the client; no selection state changes.
        BasePage.RegisterJs("InputCSS();", this.Page);
    }

    protected void btnColorClose_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("InputCSS();", this.Page);
    }



    #endregion

    //新增花色
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // New color codes are saved with type "S5". Code and name are required, and both the code
        // and the name must be unused for that type; each failure reports through AlertError and
        // stops.
        try
        {
            BDBaseCodeBll col = new BDBaseCodeBll();
            if (string.IsNullOrWhiteSpace(codeId.Text.Trim()))
            {
                AlertError("请填写编码", this.Page);
                return;
            }

            if (string.IsNullOrWhiteSpace(codeName.Text.Trim()))
            {
                AlertError("请填写名称", this.Page);
                return;
            }
            t_bd_base_code model = new t_bd_base_code();
            model.type_no = "S5";//花色
            model.code_id = codeId.Text.Trim();
            model.code_name = codeName.Text.Trim();
            model.memo = codeMemo.Text.Trim();
            if (col.Exists(model.type_no, model.code_id))
            {
                AlertError("已存在此编码,请重新输入!", this.Page);
                return;
            }
            if (col.ExistName(model.type_no, model.code_id, model.code_name, true))
            {
                AlertError("已存在相同名称,请重新输入!", this.Page);
                return;
            }
           
            // On success the inputs are cleared, the color panel is reloaded and reopened, and the
            // insert panel is closed. Any exception is reported only as a general failure message.
            if (col.Insert(model) > 0)
            {
                codeId.Text = "";
                codeName.Text = "";
                codeMemo.Text = "";
    
                string scriptStr = "<script>GetColorData2();UCShowDiv('divColor');closeDiv('" + pnlInsert.ClientID + "');</script>";
                // This script uses the same type and key as the other popup scripts. ScriptManager
                // keeps only the first registration for a given type and key in one request.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                  "Controls_UCColorSize", scriptStr, false);
                return;
            }
            AlertError("增加失败!", this.Page);
        }
        catch
        {
            AlertError("您的操作失败!", this.Page);

        }
    }

    //新增花色按钮
    protected void btnColorAdd_Click(object sender, EventArgs e)
    {
        // The insert panel is opened at left 0 and top 50, and the color panel is reloaded behind
        // it.
        string strTop = "$('#" + pnlInsert.ClientID + "').css('left','0px');$('#" + pnlInsert.ClientID + "').css('top','50px');";
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
            "Controls_UCColorSize", "<script>ShowIsDiv(3,'btn1SuitSz');openDiv('" + pnlInsert.ClientID + "');" + strTop + "GetColorData2();UCShowDiv('divColor');</script>", false);
    }

    //关闭按钮
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the insert panel and reloads the color panel.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
          "Controls_UCColorSize", "<script>ShowIsDiv(3,'btn1SuitSz');closeDiv('" + pnlInsert.ClientID + "');GetColorData2();UCShowDiv('divColor');</script>", false);
    }

    //新增尺码保存
    protected void btnSizeAddSave_Click(object sender, EventArgs e)
    {
        // The same validation as for colors, but the new code is saved with type "S6".
        try
        {
            BDBaseCodeBll col = new BDBaseCodeBll();
            if (string.IsNullOrWhiteSpace(txtSizeCodeId.Text.Trim()))
            {
                AlertSizeError("请填写编码", this.Page);
                return;
            }

            if (string.IsNullOrWhiteSpace(txtSizeCodeName.Text.Trim()))
            {
                AlertSizeError("请填写名称", this.Page);
                return;
            }
            t_bd_base_code model = new t_bd_base_code();
            model.type_no = "S6";//尺码
            model.code_id = txtSizeCodeId.Text.Trim();
            model.code_name = txtSizeCodeName.Text.Trim();
            model.memo = txtSizeCodeMemo.Text.Trim();
            if (col.Exists(model.type_no, model.code_id))
            {
                AlertSizeError("已存在此编码,请重新输入!", this.Page);
                return;
            }
            if (col.ExistName(model.type_no, model.code_id, model.code_name, true))
            {
                AlertSizeError("已存在相同名称,请重新输入!", this.Page);
                return;
            }
            
            if (col.Insert(model) > 0)
            {
                txtSizeCodeId.Text = "";
                txtSizeCodeName.Text = "";
                txtSizeCodeMemo.Text = "";
                // The size query grid is refreshed so that the new code can appear in it, and then
                // the insert panel is closed.
                btnQuery2_Click(null, null);
                string scriptStr = "<script>closeDiv('" + pnlInsertSize.ClientID + "');</script>";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                  "Controls_UCColorSize", scriptStr, false);
                return;
            }
            AlertSizeError("增加失败!", this.Page);
        }
        catch
        {
            AlertSizeError("您的操作失败!", this.Page);

        }
    }

    //新增尺码
    protected void btnSizeAdd_Click(object sender, EventArgs e)
    {
        // The size query grid is refreshed before the size insert panel opens at left 0 and top
        // 50.
        btnQuery2_Click(null, null);
        string strTop = "$('#" + pnlInsertSize.ClientID + "').css('left','0px');$('#" + pnlInsertSize.ClientID + "').css('top','50px');";
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
            "Controls_UCColorSize", "<script>ShowIsDiv(3,'btn1SuitSz');openDiv('" + pnlInsertSize.ClientID + "');" + strTop + "</script>", false);
    }

    //关闭按钮
    protected void btnSizeAddClose_Click(object sender, EventArgs e)
    {
        // The size list is refreshed before the insert panel closes.
        btnQuery2_Click(null, null);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
          "Controls_UCColorSize", "<script>ShowIsDiv(3,'btn1SuitSz');closeDiv('" + pnlInsertSize.ClientID + "');</script>", false);
    }

    //花色提示信息
    private void AlertError(string str_Message, System.Web.UI.Page page)
    {
        // The script closes and then reopens the insert panel, shows the message, and repositions
        // the panel, so the user's typed values stay in view.
        string stryao = "$('#" + pnlInsert.ClientID + "').css('left','0px');$('#" + pnlInsert.ClientID + "').css('top','50px');";
        string stryaotanchu = "<script>GetColorData2();UCShowDiv('divColor');closeDiv('" + pnlInsert.ClientID + "');openDiv('" + pnlInsert.ClientID + "');alert('" + str_Message + "');" + stryao + "</script>";

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
          "Controls_UCColorSize", stryaotanchu, false);
    }

    //尺码提示信息
    private void AlertSizeError(string str_Message, System.Web.UI.Page page)
    {
        // The size query grid is refreshed first, so the size panel behind the popup stays current
        // while the error is shown.
        btnQuery2_Click(null, null);
        string stryao = "$('#" + pnlInsertSize.ClientID + "').css('left','0px');$('#" + pnlInsertSize.ClientID + "').css('top','50px');";
        string stryaotanchu = "<script>closeDiv('" + pnlInsertSize.ClientID + "');openDiv('" + pnlInsertSize.ClientID + "');alert('" + str_Message + "');" + stryao + "</script>";

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
          "Controls_UCColorSize", stryaotanchu, false);
    }
}
