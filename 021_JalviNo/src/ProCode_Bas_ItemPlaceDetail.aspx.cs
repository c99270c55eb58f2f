/*
 * Runs the add and edit form for shelf storage locations (货位), driven by the query string. On the
 * first request, Page_Load reads "type" or "place_no" and fills and locks the matching controls.
 * SetData then binds the branch list, and GetData sets the edit or add state. btnInsert_Click
 * checks branch rights with isOrNotRightWithItemPlace, then inserts a new record when hidPlaceNo
 * is empty and otherwise updates the stored one. Hidden text boxes carry the branch, the parent
 * location and the saved code across postbacks, and Refreshid names the opener's element that
 * btnClose_Click clicks.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 部分功能：stock库存物料货位新增和修改页面
/// </summary>
public partial class ProCode_Bas_ItemPlaceDetail : BasePage
{
    /// <summary>
    ///title
    /// </summary>
    string strTitle;

    /// <summary>
    /// Used only by SetData to load the branch list; isOrNotRightWithItemPlace creates its own
    /// instance.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDBranchInfoBll _bif = new BDBranchInfoBll();

    /// <summary>
    /// 货架货位BLL
    /// </summary>
    private BDItemPlaceBLL _itemPlaceBll = new BDItemPlaceBLL();

    /// <summary>
    /// 刷新标识
    /// </summary>
    public static string Refreshid = "noRefreshid";

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request; on postbacks the values come back from view state and
        // the hidden boxes.
        if (!IsPostBack)
        {
            // Pressing Enter on the save button raises its click through jQuery.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            //刷新
            if (Request.QueryString["Refreshid"] != null)
            {
                // Kept for btnClose_Click, which clicks the parent-page element with this id; it
                // stays "noRefreshid" when the parameter is absent.
                Refreshid = Request.QueryString["Refreshid"].ToString();
            }
            //判断是否显示新增库位
            if (Request.QueryString["type"] != null)
            {
                #region 显示新增，自动生成编码
               
                // The length of "type" picks its meaning: exactly six characters is taken as a
                // branch number, and anything longer as a parent location code.
                if (Request.QueryString["type"].ToString().Length == 6)
                {
                    // The branch list is bound later by SetData, so this selection is set before
                    // the list has items.
                    ddlBranchNo.SelectedValue = Request.QueryString["type"].ToString();
                    ddlBranchNo.Enabled = false;
                    hidBranchNo.Text = Request.QueryString["type"].ToString();
                  
                }
                else if (Request.QueryString["type"].ToString().Length > 6)
                {
                    // A new code is later built as this parent code plus the entered code.
                    hidParentPlace.Text = Request.QueryString["type"].ToString();
                    txtParentPlace.Text = Request.QueryString["type"].ToString();
                    //根据库位编码查询店铺
                    DataTable dt = _itemPlaceBll.SelectByPlaceNo(Request.QueryString["type"].ToString());
                    // If no stored row matches the parent code, the branch stays unselected and
                    // editable.
                    if (dt.Rows.Count > 0)
                    {
                        DataRow row = dt.Rows[0];
                        ddlBranchNo.SelectedValue = row["branch_no"].ToString();
                        ddlBranchNo.Enabled = false;
                        hidBranchNo.Text = ddlBranchNo.SelectedValue;
                   }
                }
                #endregion
            }
            if (Request.QueryString["place_no"] != null)
            {
                #region 显示修改，带入编码
                // Edit mode locks the branch and the code, so the record's key cannot be changed
                // from the form.
                DataTable dt = _itemPlaceBll.SelectByPlaceNo(Request.QueryString["place_no"].ToString());
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    ddlBranchNo.SelectedValue = row["branch_no"].ToString();
                    ddlBranchNo.Enabled = false;
                    hidBranchNo.Text = ddlBranchNo.SelectedValue;

                    // A non-empty hidPlaceNo is what sends btnInsert_Click down the update path.
                    hidPlaceNo.Text = Request.QueryString["place_no"].ToString().Trim();
                    hidParentPlace.Text = row["parent_place"].ToString();
                    txtParentPlace.Text = row["parent_place"].ToString();

                    ddlStatus.SelectedValue = row["status"].ToString();
                    txtplace_name.Text = row["place_name"].ToString();

                    txtplace_no.Text = row["place_no"].ToString();
                    txtplace_no.Enabled = false;
                    txtPlaceDesc.Text = row["place_desc"].ToString();
                }
                #endregion
            }            
            // Runs after the query-string handling above, so the branch selection is made before
            // the list is bound.
            SetData();
            GetData();
        }
        this.Page.Title = "货架货位维护";
    }

    public void SetData()
    {
        //绑定店铺
        DataTable dt1 = _bif.SelectNotBranch();
        ddlBranchNo.DataTextField = "branch_name";
        ddlBranchNo.DataValueField = "branch_no";
        ddlBranchNo.DataSource = dt1;
        ddlBranchNo.DataBind();

    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void GetData()
    {

        //判断是否为修改并改变标题
        if (Request.QueryString["place_no"] != null)
        {
            strTitle = "货架货位修改";
            // In edit mode continuous add is unchecked and locked, so the dialog-refresh script at
            // the end of the save never runs for edits.
            cbxAdd.Checked = false;
            cbxAdd.Enabled = false;
            string place_no = Request.QueryString["place_no"];
            hidPlaceNo.Text = place_no;
            DataTable dt = _itemPlaceBll.SelectByPlaceNo(place_no);  
        }
        else
        {
            strTitle = "货架货位新增";
        }
    }

    /// <summary>
    /// 点击保存操作
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        #region  店铺权限判断
        // For a new record, rights are checked on the first four characters of the selected
        // branch; with no branch selected this check is skipped.
        if (!string.IsNullOrEmpty(ddlBranchNo.SelectedValue.Trim()))
        {
            //店铺权限判断添加
            if (!isOrNotRightWithItemPlace(ddlBranchNo.SelectedValue.Trim().Substring(0, 4)))
            {
                Alert("当前登录用户只有对登录所在的门店有新增功能！", this.Page);
                return;
            }
        }
        #endregion
        //新增
        if (hidPlaceNo.Text.Trim() == "")
        {
            #region Model
            // The model is built before validation so that its composed code can be checked for
            // duplicates.
            t_bd_item_place model = new t_bd_item_place();
            model.place_name = txtplace_name.Text.Trim();
            model.place_desc = txtPlaceDesc.Text.Trim();
            model.status = ddlStatus.SelectedValue;
            // If there is no parent and no branch is selected, place_no, parent_place and
            // branch_no are not assigned.
            if (string.IsNullOrEmpty(hidParentPlace.Text))
            {
                if (!string.IsNullOrEmpty(ddlBranchNo.SelectedValue))
                {
                    // The code is the branch number plus the entered text, e.g. branch 000101 with
                    // entry 01 gives 00010101.
                    model.place_no = ddlBranchNo.SelectedValue + txtplace_no.Text.Trim();
                    model.parent_place = "";
                    model.branch_no = ddlBranchNo.SelectedValue;
                }
            }
            else
            {
                model.place_no = hidParentPlace.Text.Trim() + txtplace_no.Text.Trim();
                model.parent_place = hidParentPlace.Text.Trim();
                model.branch_no = ddlBranchNo.SelectedValue;
            }

            #endregion
            #region 输入判断
            if (string.IsNullOrEmpty(txtplace_no.Text.Trim()))
            {
                Alert("请输入编码！", this.Page);
                return;
            }
            //判断编码是否已存在
            if (_itemPlaceBll.Exists(model.place_no))
            {
                Alert("已存在此编码，请重新输入！", this.Page);
                return;
            }
            
            if (string.IsNullOrEmpty(txtplace_name.Text.Trim()))
            {
                Alert("请输入库位名称！", this.Page);
                return;
            }
            // Counts bytes in the system default encoding, so a multibyte character counts as more
            // than one. Fifty bytes or more is rejected; e.g. 25 two-byte characters make 50 and
            // fail.
            int length = System.Text.Encoding.Default.GetByteCount(txtplace_name.Text.Trim());
            if (length >=50)
            {
                Alert("输入库位长度超出，请重新输入！", this.Page);
                return;
            }
            #endregion
            if (model != null)
            {
                if (_itemPlaceBll.Insert(model) > 0)
                {
                    // With continuous add checked, the fields are cleared for the next entry.
                    // Otherwise the code is locked and hidPlaceNo is set, so the next save updates
                    // this record.
                    if (Request.QueryString["place_no"] == null && cbxAdd.Checked == true)
                    {
                        GetData();
                        SetNew();
                    }
                    else
                    {
                        txtplace_no.Enabled = false;
                        txtplace_no.Text = model.place_no;
                        hidPlaceNo.Text = model.place_no;
                    }
                    Alert("保存成功！", this.Page);

                    // Marks the form as unchanged after a successful insert.
                    hidIsChanged.Text = "0";
                }
                else
                {
                    Alert("保存失败！", this.Page);
                }
            }
            txtplace_no.Focus();
        }
        //修改
        else
        {
            #region 输入判断
            if (string.IsNullOrEmpty(txtplace_name.Text.Trim()))
            {
                Alert("请输入库位名称！", this.Page);
                return;
            }
            int length = System.Text.Encoding.Default.GetByteCount(txtplace_name.Text.Trim());
            if (length >= 50)
            {
                Alert("输入库位长度超出，请重新输入！", this.Page);
                return;
            }
            #endregion
            #region Model
            t_bd_item_place model = new t_bd_item_place();
            // The key comes from the locked code box, filled at load time or after an insert.
            model.place_no = txtplace_no.Text;
            model.place_name = txtplace_name.Text;
            model.status = ddlStatus.SelectedValue;
            model.place_desc = txtPlaceDesc.Text;
            #endregion
            #region 按已保存记录取店铺和上级库位
            // The branch and parent are read from the stored row, not from the form, so an edit
            // cannot move a location; a missing row reports failure.
            DataTable placeDt = _itemPlaceBll.SelectByPlaceNo(model.place_no);
            if (placeDt.Rows.Count == 0)
            {
                Alert("保存失败！", this.Page);
                return;
            }
            DataRow placeRow = placeDt.Rows[0];
            string storedBranchNo = placeRow["branch_no"].ToString().Trim();
            if (!string.IsNullOrEmpty(storedBranchNo))
            {
                // A second rights check against the stored branch, alongside the one at the top
                // that used the form's branch.
                if (!isOrNotRightWithItemPlace(storedBranchNo))
                {
                    Alert("当前登录用户只有对登录所在的门店有新增功能！", this.Page);
                    return;
                }
            }
            model.parent_place = placeRow["parent_place"].ToString();
            model.branch_no = placeRow["branch_no"].ToString();
            #endregion
            // Nothing is shown when the update affects no rows.
            if (_itemPlaceBll.Update(model) > 0)
            {
                Alert("保存成功！", this.Page);
            }
        }
        if (cbxAdd.Checked)
        {
            // Clicks a hidden button in the window passed as dialogArguments; any script error is
            // swallowed.
            ScriptManager.RegisterStartupScript(
        this.Page, this.GetType(), "SHOW", "<script> try{window.dialogArguments.aspnetForm.ctl00_MPContent_hidBtn.click();}catch(e){ }</script>", false
        );
        }

    }


    /// <summary>
    /// 店铺权限判断添加
    /// </summary>
    /// <returns></returns>
    public bool isOrNotRightWithItemPlace(string branchNo)
    {
        // Starts as allowed, and only the branch-mismatch cases below change it.
        bool isHaveRight = true;
        string loginOperId = GVar.OperId.Trim();
        string loginBranchNo = GVar.LoginBranchNo.Trim();
        bool areaOper = GVar.IsAreaOper;
        string branchAearNo = GVar.CBranchAearNo;
        // Operator 1001 skips every check.
        if (loginOperId != "1001")
        {
            if (areaOper)
            {
                // An area operator logged in at branch 0000 is allowed only when
                // ExistsBranchAreaNo finds the branch's first four characters in the operator's
                // area.
                if (loginBranchNo.Equals("0000"))
                {
                    BDBranchInfoBll biBll = new BDBranchInfoBll();

                    branchNo = branchNo.Substring(0, 4);
                    bool isRightBranch = biBll.ExistsBranchAreaNo(branchNo, branchAearNo);
                    isHaveRight = isRightBranch;
                }
                else
                {
                    // Any other area operator must be logged in at the branch whose number matches
                    // the first four characters.
                    if (branchNo.Substring(0, 4) != loginBranchNo)
                    {
                        isHaveRight = false;
                    }
                }
            }
            else
            {
                // A non-area operator is restricted only when the login branch is not 0000 and
                // TradeType is not "1"; e.g. login 0001 with target 000205 compares 0002 to 0001
                // and is refused.
                if (!loginBranchNo.Equals("0000")
                                 && GVar.TradeType != "1")
                {
                    if (branchNo.Substring(0, 4) != loginBranchNo)
                    {
                        isHaveRight = false;
                    }
                }
            }
        }
        return isHaveRight;
    }


    /// <summary>
    /// 重置控件
    /// </summary>
    public void SetNew()
    {
        // Branch, parent and status are kept, so the next entry is created under the same branch
        // or parent.
        txtplace_no.Text = "";
        txtplace_name.Text = "";
        txtPlaceDesc.Text = "";
    }

    /// <summary>
    /// Refreshid is JavaScript-encoded. If the click fails, the parent reloads with a random filter
    /// parameter added to its URL.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the editor's layer and refreshes the opener's list (its Refreshid button), as the other editors' 关闭 do.
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script>parent.close();" +
            "try{parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Refreshid) + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }
    /// <summary>
    /// Empty; a change of status or branch only takes effect on save.
    /// </summary>
    protected void ddlStatus_SelectChanged(object sender, EventArgs e)
    {
    }
    protected void DdlBranchNo_option_SelectChanged(object sender, EventArgs e)
    {
    }

}
