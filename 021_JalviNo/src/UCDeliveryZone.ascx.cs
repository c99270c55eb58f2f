/*
 * Lets a user choose colors (and sizes) for an item and load delivery-zone data, keeping the
 * selection in hidden fields across postbacks. Color IDs live in hidColorNO as a comma-separated
 * list of single-quoted codes. SetColorID builds that list from a table's first column, and the
 * public getters strip the quotes. Button handlers edit the list, copy it into hidColorNO1 through
 * SetColorID1 and rebind gvColor, while hidColorQueryNO and hidisdbclick choose which query
 * HaveColorData runs. The hosting page must contain a DropDownList named ddlListCodeType, and
 * Title should be set before ItemNO.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using EVMETOR.Common;

public partial class Controls_UCDeliveryZone : System.Web.UI.UserControl
{
    /// <summary>
    /// Business object behind the color lookups here: loading an item's colors, building the grid
    /// source, the AJAX color query and the business check before deletion.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDColorAndSIze _objColorGroupDeatil = new EVMETOR.ISHOP4.BLL.BDColorAndSIze();

    private EVMETOR.ISHOP4.BLL.BDBaseCodeBll _objBaseCode = new EVMETOR.ISHOP4.BLL.BDBaseCodeBll();

    private EVMETOR.ISHOP4.BLL.BDItemInfoBll _objItemInfoBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();

    /// <summary>
    /// 配送区域
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDSupcustClsBll _bllSupCls = new EVMETOR.ISHOP4.BLL.BDSupcustClsBll();

    /// <summary>
    /// Written by the SelectColor1 and SelectSize1 setters, but the getters read the hidden fields
    /// instead, so these do not carry values across postbacks.
    /// </summary>
    private string _selectColor1;
    private string _selectSize1;

    private string _itemNO = "";
    private string _isExist = "";
    private string _title = "";

    //返回选中的花色
    public string SelectColor
    {
        get
        {
            // Code type "2" allows a single color, so the list is cut to its first entry and
            // written back to hidColorNO; reading this property therefore changes state. Example:
            // "'A','B'" becomes "A".
            if (((DropDownList)this.Page.FindControl("ddlListCodeType")).SelectedValue.Trim() == "2")
            {
                if (hidColorNO.Text.Trim().Contains(","))
                {
                    string strColorID = hidColorNO.Text.Trim();
                    hidColorNO.Text = strColorID.Substring(0, strColorID.IndexOf(",")).Replace("'", "");
                }
            }
            else
            {
                hidColorNO.Text.Trim().Replace("'", "");
            }

            return hidColorNO.Text.Trim().Replace("'", "");
        }
    }

    //返回选中的花色
    public string CheckColor
    {
        get
        {
            // Returns the whole selection without quotes, so "'A','B'" gives "A,B", and never
            // shortens the stored list.
            return hidColorNO.Text.Trim().Replace("'", "");
        }
    }

    public string SelectSize
    {
        get
        {
            return hidSizeNO.Text.Trim().Replace("'", "");
        }
    }


    //返回选中的花色
    public string SelectColor1
    {
        get
        {
            // Reads the hidden field, not _selectColor1, so a value set on an earlier request
            // survives the postback.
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
    /// 线上条码商品 花色尺码设置
    /// </summary>
    public void SetItemColorSize()
    {

        // Code type "3" forces both the current and the secondary color and size selections to
        // "00".
        if (((DropDownList)this.Page.FindControl("ddlListCodeType")).SelectedValue.Trim() == "3")
        {
            hidColorNO.Text = "00";
            hidSizeNO.Text = "00";
            hidColorNO1.Text = "00";
            hidSizeNO1.Text = "00";
        }
    }

    /// <summary>
    /// 赋值商品编码值
    /// </summary>
    public string ItemNO
    {
        set
        {
            _itemNO = value;
            // Kept in a hidden field so the delete handlers can still check business for this item
            // on later postbacks.
            hidItemNo.Value = _itemNO;
            // Reads hidTitle, so Title must already be set; SetColorID then rebuilds hidColorNO
            // from the returned rows and clears hidColorGroup before the grid is rebound.
            DataTable dtColorGroup = _objColorGroupDeatil.ColorList(_itemNO, hidTitle.Value.Trim());

            SetColorID(dtColorGroup);
            gvColor.DataTableBing();
        }
    }

    /// <summary>
    /// 是否删除判断
    /// </summary>
    public string IsExist
    {
        set
        {
            _isExist = value;
            hidIsExit.Value = _isExist;
        }
    }

    public string Title
    {
        set
        {
            _title = value;
            // Read by the ItemNO setter, and compared in both delete handlers, where the copy-new
            // title skips the business check.
            hidTitle.Value = _title;
        }
    }
    #region 页面初始化
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, so the client proxies for GetZoneData and GetColorData are
        // also emitted on postbacks.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Controls_UCDeliveryZone), this.Page);
        if (!Page.IsPostBack)
        {
            // Pressing Enter in the query box clicks the query button on the client.
            this.txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) document.all." + this.btnQuery.ClientID + ".click();");
            SetDefaultData();
        }
    }
    #endregion

    protected void btnDeleteColor_Click(object sender, EventArgs e)
    {
        // Copied before any check, so hidColorNO1 holds the old selection even when the deletion
        // is refused.
        hidColorNO1.Text = hidColorNO.Text.Trim();
        BasePage.RegisterJs("InputCSS();", this.Page);
        if (hidDelColor.Text.Trim() != "")
        {
            string strSel = hidColorNO.Text.Trim();
            // The leading comma makes every entry start with ",", so one Replace removes it.
            // Example: "'A','B','C'" with hidDelColor "'B'" becomes ",'A','C'", and Substring(1)
            // stores "'A','C'".
            strSel = "," + strSel;
            string[] strDels = hidDelColor.Text.Trim().Split(',');
            for (int i = 0; i < strDels.Length; i++)
            {
                #region 检查商品花色是否已经存在业务
                string strColor = "," + strDels[i].Trim();
                // Outside copy-new mode, the first color already in use aborts with an alert
                // before hidColorNO is written, so no entry is removed.
                if (this.hidTitle.Value != "复制新增商品")
                {
                    if (hidItemNo.Value.Trim() != "" && _objColorGroupDeatil.CheckBusiness(hidItemNo.Value.Trim(), "S5", strDels[i].Trim()))
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('选中花色已经存在业务，不能删除!');</script>", false);
                        return;
                    }
                }
                #endregion
                strSel = strSel.Replace(strColor, "");
            }
            // When every entry was removed the empty string is stored; otherwise the added leading
            // comma is dropped.
            if (strSel.Trim() != "")
            {
                hidColorNO.Text = strSel.Substring(1); ;
            }
            else
            {
                hidColorNO.Text = strSel;
            }

            // Clearing the flag makes a later HaveColorData call use the selected list rather than
            // the ALLCOLOR branch.
            this.hidisdbclick.Text = "";
            SetColorID1(gvColor.DtSource);
            gvColor.DataTableBing();
        }
    }

    protected void btnDeleteSize_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("InputCSS();", this.Page);
        // Same removal scheme as for colors, checked against "SI" business; only hidSizeNO is
        // updated and no grid is rebound.
        if (hidDelSize.Text.Trim() != "")
        {
            //删除业务检查
            string strSel = hidSizeNO.Text.Trim();
            strSel = "," + strSel;
            string[] strDels = hidDelSize.Text.Trim().Split(',');
            for (int i = 0; i < strDels.Length; i++)
            {
                #region 检查商品尺码是否已经存在业务
                string strSize = "," + strDels[i].Trim();

                if (this.hidTitle.Value != "复制新增商品")
                {
                    if (hidItemNo.Value.Trim() != "" && _objColorGroupDeatil.CheckBusiness(hidItemNo.Value.Trim(), "SI", strDels[i].Trim()))
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('选中尺码已经存在业务，不能删除!');</script>", false);
                        return;
                    }
                }
                #endregion
                strSel = strSel.Replace(strSize, "");
            }
            if (strSel.Trim() != "")
            {
                hidSizeNO.Text = strSel.Substring(1); ;
            }
            else
            {
                hidSizeNO.Text = "";
            }
        }
    }

    protected void gvColor_Bind()
    {
        // HaveColorData also rewrites hidColorNO and clears hidColorGroup and hidColorQueryNO as
        // side effects.
        gvColor.DtSource = this.HaveColorData();
    }

    //花色选择按钮
    protected void btnColor_Click(object sender, EventArgs e)
    {
        string strCodeType = ((DropDownList)this.Page.FindControl("ddlListCodeType")).SelectedValue;
        // Cleared so the grid is built from the current selection; the script then fills and opens
        // the color dialog.
        hidisdbclick.Text = "";
        gvColor.DataTableBing();
        BasePage.RegisterJs("GetColorData2();UCShowDiv('divColor');", this.Page);
    }

    protected void lstColorGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    //花色选择确定按钮 
    protected void btnColorChk_Click(object sender, EventArgs e)
    {
        // "N" in hidA reopens the dialog and leaves the selection unchanged.
        if (hidA.Text.Trim() == "N")
        {
            BasePage.RegisterJs("GetColorData2();UCShowDiv('divColor');", this.Page);
            return;
        }
        BasePage.RegisterJs("InputCSS();", this.Page);
        // Copies the grid's current colors into hidColorNO1 before the rebind; the pending query
        // list is cleared afterwards.
        SetColorID1(gvColor.DtSource);
        gvColor.DataTableBing();

        hidColorQueryNO.Text = "";
    }

    //全选按钮选择
    protected void btnColorChkAll_Click(object sender, EventArgs e)
    {
        string strCodeType = ((DropDownList)this.Page.FindControl("ddlListCodeType")).SelectedValue;
        // Under code type "2", a whole group cannot be added once the grid has rows, since that
        // type allows a single color.
        if (strCodeType == "2")
        {
            if (gvColor.Rows.Count > 0)
            {
                BasePage.RegisterJs("TabShowDiv('divBlock3');alert('商品的货号规则为[花色+货号]，请单选！')", this.Page);
                return;
            }
        }
        BasePage.RegisterJs("InputCSS();", this.Page);
        // Appends the chosen group as a quoted entry, so "'G1'" plus group G2 gives "'G1','G2'".
        string strColorGroup = hidColorGroup.Text.Trim();
        if (strColorGroup == "")
        {
            strColorGroup = "'" + (lstColorGroup.Value.Trim()) + "'";
        }
        else
        {
            strColorGroup = strColorGroup + ",'" + lstColorGroup.Value.Trim() + "'";
        }
        hidColorGroup.Text = strColorGroup;
        // Flag "1" together with an empty query list makes HaveColorData query with the group
        // argument "'ALLCOLOR'".
        this.hidisdbclick.Text = "1";
        SetColorID1(gvColor.DtSource);
        gvColor.DataTableBing();
        hidColorQueryNO.Text = "";
    }

    protected void gvQueryColor_Bind()
    {
    }

    protected void btnSelectSize_Click(object sender, EventArgs e)
    {
    }

    private void SetDefaultData()
    {
    }

    [AjaxPro.AjaxMethod]
    /// <summary>
    /// 获得配送区域资料
    /// </summary>
    /// <param name="colorGroup"></param>
    /// <param name="colorID"></param>
    /// <param name="havecolorId"></param>
    /// <returns></returns>
    public DataTable GetZoneData(string colorGroup, string colorID, string havecolorId)
    {
        // Ignores its three arguments and returns every zone; AjaxPro exposes it to client script.
        return _bllSupCls.SelectZone();
    }
    /// <summary>
    /// 已经拥有的配送区域资料
    /// </summary>
    /// <returns></returns>
    private DataTable HaveZoneData()
    {
        // Uses hidColorNO as the list of class numbers and clears the pending query list.
        string strColor = hidColorNO.Text.Trim();
        hidColorQueryNO.Text = "";
        return _bllSupCls.SelectZoneByClsNo(strColor);

    }

    [AjaxPro.AjaxMethod]
    /// <summary>
    /// 按花色组获得花色资料 要这样写 才能AJAX.OD
    /// </summary>
    /// <param name="colorGroup"></param>
    /// <param name="colorID"></param>
    /// <param name="havecolorId"></param>
    /// <returns></returns>
    public DataTable GetColorData(string colorGroup, string colorID, string havecolorId)
    {
        // Trims only the group argument; colorID goes to the lookup unchanged.
        return _objColorGroupDeatil.Select(colorGroup.Trim(), colorID);
    }
    /// <summary>
    /// 已经拥有的花色资料
    /// </summary>
    /// <returns></returns>
    private DataTable HaveColorData()
    {
        string strColor = hidColorNO.Text.Trim();
        string strColorGroupNo = hidColorGroup.Text.Trim();

        DataTable dt = null;
        // With flag "1" and no query, the current colors are passed with the fixed group
        // "'ALLCOLOR'"; otherwise the group is dropped and the queried colors are merged in.
        if (hidColorQueryNO.Text.Trim() == ""
            && hidisdbclick.Text.Trim() == "1")
        {
            dt = _objColorGroupDeatil.SelectList(strColor, "'ALLCOLOR'");

        }
        else
        {
            strColorGroupNo = "";
            if (strColor.Trim() == "" && hidColorQueryNO.Text.Trim() != "")
            {
                strColor = hidColorQueryNO.Text.Trim();
            }
            else if (strColor.Trim() != "" && hidColorQueryNO.Text.Trim() != "")
            {
                // Example: current "'A'" and queried "'B'" give "'A','B'"; when the current list
                // is empty, the query is used alone.
                strColor = strColor + "," + hidColorQueryNO.Text.Trim();
            }
            //选择的颜色编码
            dt = _objColorGroupDeatil.SelectList(strColor, strColorGroupNo);


        }
        // The query is cleared and hidColorNO is rebuilt from the returned rows, so the hidden
        // list matches the table handed back.
        hidColorQueryNO.Text = "";
        SetColorID(dt);
        return dt;

    }

    /// <summary>
    /// 设置已经选中的花色
    /// </summary>
    /// <param name="selColor"></param>
    private void SetColorID(DataTable selColor)
    {
        // Both lists are cleared first, so a null table leaves no selection and no group.
        hidColorNO.Text = "";
        hidColorGroup.Text = "";
        if (selColor != null)
        {
            for (int i = 0; i < selColor.Rows.Count; i++)
            {
                string strColorID = hidColorNO.Text.Trim();
                if (strColorID == "")
                {
                    // Each code is trimmed and wrapped in quotes, so rows "A" and "B" give
                    // "'A','B'".
                    hidColorNO.Text = "'" + selColor.Rows[i][0].ToString().Trim() + "'";
                }
                else
                {
                    hidColorNO.Text = strColorID + ",'" + selColor.Rows[i][0].ToString().Trim() + "'";
                }
            }
        }
    }

    /// <summary>
    /// 设置已经删除的花色
    /// </summary>
    /// <param name="selColor"></param>
    private void SetColorID1(DataTable selColor)
    {
        // Same format as SetColorID, but a null or empty table copies hidColorNO instead of
        // leaving the list empty.
        hidColorNO1.Text = "";
        if (selColor != null && selColor.Rows.Count > 0)
        {

            for (int i = 0; i < selColor.Rows.Count; i++)
            {
                string strColorID = hidColorNO1.Text.Trim();
                if (strColorID == "")
                {
                    hidColorNO1.Text = "'" + selColor.Rows[i][0].ToString().Trim() + "'";
                }
                else
                {
                    hidColorNO1.Text = strColorID + ",'" + selColor.Rows[i][0].ToString().Trim() + "'";
                }

            }
        }
        else
        {
            hidColorNO1.Text = hidColorNO.Text.Trim();
        }
    }

    protected void btnSizeClose_Click(object sender, EventArgs e)
    {
        // Only restores input styling on the client; the selection stays as it was.
        BasePage.RegisterJs("InputCSS();", this.Page);
    }

    protected void btnColorClose_Click(object sender, EventArgs e)
    {
        BasePage.RegisterJs("InputCSS();", this.Page);
    }

    protected void gvColor_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
