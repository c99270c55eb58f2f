/*
 * Registers, edits and manages the POS terminals of each branch: a paged grid lists them, and a
 * modal popup form adds or edits one terminal at a time. Row actions (modify, delete, unbind,
 * approve) read the selected branch and POS id from the hidden fields hidBranchNo and hidPosId.
 * The hidden fields hidIsNew and hidPosStatus carry the form's mode and the record's original
 * status across postbacks. btnInsert_Click or btnModify_Click must set IsNew and fill the form
 * before btnSave_Click reads it. GetData turns the search boxes and the data-grant conditions into
 * the grid's query, and system settings decide which buttons, columns and branches appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public partial class ProCode_Rtm_RegistePOSNo : BasePage
{
	/// <summary>
	/// Business objects for terminal records and branch lookups, created fresh with each page
	/// instance.
	/// </summary>
	SYSPosStatusBll _sysPosStatusBll = new SYSPosStatusBll();
    BDBranchInfoBll _branchBll = new BDBranchInfoBll();

    /// <summary>
    /// Relative folder and file name of the POS program whose version StrVer reads.
    /// </summary>
    private string _dicPath = "../../POS/POSUpdate/";
    private string _posName = "JalviNo.CalteNo.Pos.exe";
    /// <summary>
    /// Cache for StrVer; it stays null while the program file is missing or its version comments
    /// are blank.
    /// </summary>
    private string _strVer;

    /// <summary>
    /// Guards against adding the approve-status column twice. It starts false with each page
    /// instance and Page_Load sets it true on postbacks, so gvPOSList_Bind adds the column only
    /// during the first load, and only once.
    /// </summary>
    private bool blAdded;

    #region 属性

    /// <summary>
    /// POS程序版本号
    /// </summary>
    public string StrVer
    {
        get
        {
            // The lookup runs only while the cache is null, so a missing file is checked again on
            // each read.
            if (_strVer == null)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(Server.MapPath(_dicPath + _posName));
                if (fi.Exists)
                {
                    System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(Server.MapPath(_dicPath + _posName));
                    // The version is taken from the file's Comments field, not its file version
                    // number, and only when that field is non-blank.
                    if (SIString.TryStr(fvi.Comments).Trim() != string.Empty)
                    {
                        _strVer = SIString.TryStr(fvi.Comments).Trim();
                    }
                }
            }
            return _strVer;
        }
    }

    /// <summary>
    /// 判断是否是新增状态
    /// </summary>
    public bool IsNew
    {
        get
        {
            // The hidden box holds "1" for a new record; any other text, including empty, means
            // edit mode.
            if (hidIsNew.Text.Trim() == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set { hidIsNew.Text = value ? "1" : "0"; }
    }
    #endregion
	
	#region 初次加载
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // 是否显示审核按钮
            if (PubClass.GetSystemValue("pos_reg_approve", "0") == "1")
            {
                btnApprove.Visible = true;
            }
            else
            {
                btnApprove.Visible = false;
            }
            
            // enable_hq_pos decides whether the branch picker offers head office as well;
            // btnSave_Click checks the same setting before adding.
            if (PubClass.GetSystemValue("enable_hq_pos", "0") == "1")
            {
                txtBranchNo.BranchCls = BranchCls.AllBrands;
            }
            else 
            {
                txtBranchNo.BranchCls = BranchCls.HasNotHQ;
            }

            /* 增加增值POS信息显示列 */
            if (PubClass.GetSystemValue("use_micro_pos", "0").Trim() == "1")
            {
                BoundFieldEx itemBoundField = new BoundFieldEx();
                itemBoundField.HeaderText = "增值POS";
                itemBoundField.ColName = "posflag_name";
                itemBoundField.DataField = "posflag_name";
                itemBoundField.SortExpression = "posflag_name";
                itemBoundField.HeaderStyle.Width = 110;
                gvPOSList.Columns.Add(itemBoundField);
                
                // 显示增值POS选择
                tdMicroPos.Visible = true;
                ddlMicroPos.Visible = true;
                lblMicroTip.Visible = true;
            }

            gvPOSList.DataTableBing();

            // Only the values "0" and "2" can be chosen; SetFormByModel maps any other stored
            // status to "0" and keeps the real one in hidPosStatus.
            DataTable dtStatus = new DataTable();
            dtStatus.Columns.Add("status");
            dtStatus.Columns.Add("status_name");

            dtStatus.Rows.Add("0", "正常");
            dtStatus.Rows.Add("2", "停用");

            ddlPos.DataSource = dtStatus;
            ddlPos.DataTextField = "status_name";
            ddlPos.DataValueField = "status";
            ddlPos.DataBind();


            DataTable dtMicroPos = new DataTable();
            dtMicroPos.Columns.Add("id");
            dtMicroPos.Columns.Add("name");

            // Value "0" with an empty label is the default, and ClearForm resets the dropdown to
            // it.
            dtMicroPos.Rows.Add("0", "");
            dtMicroPos.Rows.Add("1", "微POS/3900");
            dtMicroPos.Rows.Add("2", "自助收银(Windows)");
            dtMicroPos.Rows.Add("3", "自助收银(Android)");

            ddlMicroPos.DataSource = dtMicroPos;
            ddlMicroPos.DataTextField = "name";
            ddlMicroPos.DataValueField = "id";
            ddlMicroPos.DataBind();

            // A branch user gets the branch code filled in, and the store list is loaded at once
            // by calling the change handler directly.
            if (GVar.LoginBranchNo != "0000")
            {
                txtBranchNo.SetColName(GVar.LoginBranchNo);
                hidStoreChange_Click(null, null);
            }
                
            // Hidden after the change handler on purpose, since that handler always shows the
            // popup.
            ModalPopupExtender.Hide();
			blAdded = false;
        }
        else
        {
			blAdded = true;
        }
        // Pressing Enter in the branch code box clicks the hidden store-change button, so the
        // branch is checked and its stores reload without submitting the form.
        txtBranchNo.objNo.Attributes.Add("onkeydown", " if(event.keyCode==13){ document.getElementById('" + hidStoreChange.ClientID + "').click(); return false;} ");
        RegisterJs("SetDivHegith(2, '', 'divQuery');", this.Page); //重设框体
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvPOSList', 'SheetDetailDiv')", this.Page);//调整列宽
    }

    protected override void OnPreRender(EventArgs e)
    {
        #region Pagging 功能生成 Grid 隐藏列与列位置关系,开放脚本功能
        // Publishes the grid's column layout for client script as "{name:index,...}". The index
        // counts every column, but only IDataField columns are listed: with pos_id at 0, a plain
        // field at 1 and pos_desc at 2, the result is "{pos_id:0,pos_desc:2}".
        string sCols = string.Empty;
        int iIndex = -1;
        foreach (DataControlField dc in this.gvPOSList.Columns)
        {
            iIndex++;
            IDataField itemCol = dc as IDataField;
            if (itemCol != null)
            {
                sCols += itemCol.ColName + ":" + iIndex + ",";
            }
        }
        // Removes the trailing comma; with no data fields the result is "{}".
        if (sCols != string.Empty)
        {
            sCols = sCols.Substring(0, sCols.Length - 1);
        }
        this.hidGvColIndex.Text = "{" + sCols + "}";
        #endregion
        base.OnPreRender(e);
    }
	
	protected void gvPOSList_Bind()
	{
		// Applies the operator's saved column layout for this menu, so the menuId request value
		// must be present.
		ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvPOSList);
        if (PubClass.GetSystemValue("pos_reg_approve", "0") == "1" && !blAdded)
        {
			blAdded = true;
			//审核状态
			BoundFieldEx iBoundFieldstock = new BoundFieldEx();
			iBoundFieldstock.HeaderText = "审核状态";
			iBoundFieldstock.HeaderStyle.Width = 80;
			iBoundFieldstock.DataField = "approve_flag";
			iBoundFieldstock.SortExpression = "approve_flag";
			iBoundFieldstock.ColName = "approve_flag";
			iBoundFieldstock.ColVisible = true;
			gvPOSList.Columns.Add(iBoundFieldstock);
        }

        // Keeps a hidden memo column out of print: print visibility is lowered to match display
        // visibility, but never raised. The grid must have an "other" column for this step.
        if ((gvPOSList.GetColumn("other") as IDataField).PrtVisible)
        {
            (gvPOSList.GetColumn("other") as IDataField).PrtVisible = (gvPOSList.GetColumn("other") as IDataField).ColVisible;
        }

        // Takes the paging and sorting state from the grid, fills it through GetData, and writes
        // the result back for display.
        PagingBase pgm = ColumnsSetting.GetPagingModel(gvPOSList);
        pgm = GetData(pgm);
        ColumnsSetting.SetPagingModel(pgm, gvPOSList);
	}

    public void SetExColumns(GridViewEx grid)
    {
        // Appends each column from GetItemProColumn, in its order, after the existing columns.
        List<BoundFieldEx> iExCols = GetItemProColumn();
        foreach (BoundFieldEx ex in iExCols)
        {
            grid.Columns.Add(ex);
        }
    }
	#endregion
	

	#region EventHandler
    protected void gvPOSList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Cell 14 is compared with the program version as plain strings, not numbers: with a
            // cell value of "2.1" and a program version of "2.3", Compare returns below zero and
            // the cell turns red. Nothing is marked when either value is blank.
            if (!string.IsNullOrWhiteSpace(e.Row.Cells[14] == null ? "" : e.Row.Cells[14].Text)
                && !string.IsNullOrWhiteSpace(this.StrVer)
                && string.Compare(e.Row.Cells[14].Text, this.StrVer) < 0)
            {
                e.Row.Cells[14].Attributes.Add("style", "color:Red;");
            }
			
			// Clicking a POS id link runs script that clicks the modify button, so btnModify_Click
			// opens the row's record.
			string strFunction = " document.all." + btnModify.ClientID + ".click();";
	        int iIndex = gvPOSList.GetColIndex("pos_id");
			// Assumes the pos_id cell's first control is a HyperLink; the step is skipped when the
			// grid has no pos_id column.
			if (iIndex >= 0)
            {
                (e.Row.Cells[iIndex].Controls[0] as HyperLink).NavigateUrl = "javascript:" + strFunction;
                (e.Row.Cells[iIndex].Controls[0] as HyperLink).Style.Add("text-decoration", "underline");
                (e.Row.Cells[iIndex].Controls[0] as HyperLink).Attributes.Add("onmouseover", "this.style.color='red';");
                (e.Row.Cells[iIndex].Controls[0] as HyperLink).Attributes.Add("onmouseout", "this.style.color='black';");
            }
		}
    }

	protected void btnSave_Click(object sender, EventArgs args)
    {
        // Each failed check alerts, shows the popup again so the typed input stays, and returns
        // before any write.
        if (IsNew)
        {
            t_sys_pos_status info = GetEnityModel();
            if (!_branchBll.BranchExist(info.branch_no))
            {
                Alert("分店[" + SIString.TryStr(info.branch_no).Trim() + "]不存在！", this.Page);
                // Clears both the shown and the coded branch value on the client, so the branch
                // that was not found is not submitted again.
                RegisterJs2("clearBranch", "$('input[id$=\"txtBranchNo_txtShow\"]').val('');$('input[id$=\"txtBranchNo_txtNO\"]').val('');", this);
                ModalPopupExtender.Show();
                return;
            }

            // Branch "0000" is head office, and terminals there are refused unless enable_hq_pos
            // is "1".
            if (PubClass.GetSystemValue("enable_hq_pos", "0") != "1" && info.branch_no == "0000")
            {
                Alert("总部不允许添加POS机，请重新选择其它门店！", this.Page);
                ModalPopupExtender.Show();
                return;
            }


            // A store belongs to a branch when its code starts with the branch code: branch "0101"
            // accepts store "010101" and rejects "020101". An empty store list gives an empty
            // store code, and the check still passes.
            if (!info.pos_store.StartsWith(info.branch_no))
            {
                Alert("仓库[" + info.pos_store + "]不存在或非分店[" + info.branch_no + "]下属仓库！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            if (string.IsNullOrEmpty(info.pos_id))
            {
                Alert("POS机号不能为空！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            // The POS id must be exactly four characters: "001" and "00001" are both refused.
            if (info.pos_id.Length != 4)
            {
                Alert("POS机号长度必须为4位！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            if (string.IsNullOrEmpty(info.pos_desc))
            {
                Alert("POS机名称[" + info.pos_desc + "]不能为空！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            // The POS id must be unused in every branch, not only in the chosen one, so the
            // branch-pair check below only matters when the two lookups disagree.
            if (_sysPosStatusBll.PosExists(info.pos_id))
            {
                Alert(string.Format("POS机号[{0}]已存在！", info.pos_id), this.Page);
                ModalPopupExtender.Show();
                return;
            }
            
            if (_sysPosStatusBll.Exists(info.branch_no, info.pos_id))
            {
                Alert(string.Format("分店[{0}]下已存在POS机[{1}]！", info.branch_no, info.pos_id), this.Page);
                ModalPopupExtender.Show();
                return;
            }

            if (_sysPosStatusBll.PosNameExists(info.pos_id, info.pos_desc, IsNew))
            {
                Alert(string.Format("POS机名称[{0}]已存在！", info.pos_desc), this.Page);
                ModalPopupExtender.Show();
                return;
            }

            _sysPosStatusBll.CheckAndInsert(info);
            gvPOSList.DataTableBing();
        }
        else
        {
            // In edit mode the POS id is not length-checked, because RefreshForm disables that box
            // and the id comes from the loaded record.
            t_sys_pos_status info = GetEnityModel();

            // The dropdown shows only normal or stopped. Unless stopped is picked now or was
            // stored before, the original status from hidPosStatus is kept: stored "1" with "0"
            // picked saves "1". Stored "2" with "0" picked saves "0".
            if (info.status != "2" && hidPosStatus.Text != "2")
            {
                info.status = hidPosStatus.Text;
            }

            if (!_branchBll.BranchExist(info.branch_no))
            {
                Alert("分店[" + SIString.TryStr(info.branch_no).Trim() + "]不存在！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            if (!info.pos_store.StartsWith(info.branch_no))
            {
                Alert("仓库[" + info.pos_store + "]不存在或非分店[" + info.branch_no + "]下属仓库！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            if (string.IsNullOrEmpty(info.pos_id))
            {
                Alert("POS机号[" + info.pos_id + "]不能为空！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            if (string.IsNullOrEmpty(info.pos_desc))
            {
                Alert("POS机名称[" + info.pos_desc + "]不能为空！", this.Page);
                ModalPopupExtender.Show();
                return;
            }

            // An update needs the branch and POS id pair to exist; the record may have been
            // deleted since the form opened.
            if (!_sysPosStatusBll.Exists(info.branch_no, info.pos_id))
            {
                Alert(string.Format("更新失败，分店[{0}]下POS机[{1}]不存在！", info.branch_no, info.pos_id), this.Page);
                ModalPopupExtender.Show();
                return;
            }

            if (_sysPosStatusBll.PosNameExists(info.pos_id, info.pos_desc, IsNew))
            {
                Alert(string.Format("POS机名称[{0}]已存在！", info.pos_desc), this.Page);
                ModalPopupExtender.Show();
                return;
            }

            _sysPosStatusBll.UpdatePart(info);
            gvPOSList.DataTableBing();
        }

        // With "continue adding" checked, the popup stays open in new mode and keeps the branch
        // and store list, so the next terminal goes into the same branch.
        if (chkInsert.Checked)
        {
            IsNew = true;
            RefreshForm();
            ClearForm(false);
            ModalPopupExtender.Show();

        }
        else
        {
            IsNew = false;
            RefreshForm();
            ClearForm(false);
            ModalPopupExtender.Hide();
        }      
        Alert("保存成功!", this.Page);
    }

    protected void btnQuery_Click(object sender, EventArgs args)
    {
        gvPOSList.DataTableBing();
    }
    /// <summary>
    /// 删除POS机
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs args)
    {
        string strBranchNo = hidBranchNo.Text.Trim();       
        string strPOSId = hidPosId.Text.Trim();
        if (strBranchNo.Length != 4 && strPOSId.Length != 4)
        {
            Alert("请选择一条记录!", this.Page);
            return;
        }

        // A terminal bound to a device (a non-blank MAC) must have status "2" before it can be
        // deleted; an unbound one can be deleted in any status.
        if (_sysPosStatusBll.GetPosMac(strBranchNo, strPOSId).Trim() != string.Empty
            && _sysPosStatusBll.GetPosStatus(strBranchNo,strPOSId) != "2")
        {
            Alert("已经绑定的POS机的POS状态必须为停用才可删除!", this.Page);
            return;
        }

        // A zero count means no row matched, for example after another user deleted it; the grid
        // is refreshed in both cases.
        if (_sysPosStatusBll.DeletePart(strBranchNo, strPOSId) > 0)
        {
            gvPOSList.DataTableBing();
            // Only the branch is cleared; the POS id stays in its hidden field.
            hidBranchNo.Text = "";            
            Alert("删除成功!", this.Page);
        }
        else
        {
            gvPOSList.DataTableBing();
            Alert("删除失败!该POS信息不存在或已被删除!", this.Page);
        }
    }

    protected void btnUnLock_Click(object sender, EventArgs args)
    {
        string strBranchNo = hidBranchNo.Text.Trim();
        string strPOSId = hidPosId.Text.Trim();
        if (strBranchNo.Length != 4 && strPOSId.Length != 4)
        {
            Alert("请选择一条记录!", this.Page);
            return;
        }

        // An empty MAC means the terminal is not bound to a device, so there is nothing to unbind.
        string strPosID = _sysPosStatusBll.GetPosMac(strBranchNo, strPOSId);
        if (strPosID == string.Empty)
        {
            Alert("POS机[" + strPOSId + "]现处于未绑定状态，不能解绑！", this.Page);
            gvPOSList.DataTableBing();
            return;
        }

        // The unbind is recorded under the current operator id.
        if (_sysPosStatusBll.UnLockPart(strBranchNo, strPOSId, GVar.OperId) > 0)
        {
            gvPOSList.DataTableBing();
            Alert("解绑成功!", this.Page);
        }
        else
        {
            gvPOSList.DataTableBing();
            Alert("解绑失败!该POS信息不存在或已被解绑!", this.Page);
        }
    }

    protected void btnApprove_Click(object sender, EventArgs args)
    {
        string strBranchNo = hidBranchNo.Text.Trim();
        string strPOSId = hidPosId.Text.Trim();
        if (strBranchNo.Length != 4 && strPOSId.Length != 4)
        {
            Alert("请选择一条记录!", this.Page);
            return;
        }

        // Only a bound terminal can be approved, and the checks run in order: bound first, then
        // not yet approved.
        string strPosID = _sysPosStatusBll.GetPosMac(strBranchNo, strPOSId);
        if (strPosID == string.Empty)
        {
            Alert("POS机[" + strPOSId + "]现处于未绑定状态，不能审核！", this.Page);
            gvPOSList.DataTableBing();
            return;
        }

        // An approve flag of "1" means already approved.
        if (_sysPosStatusBll.GetPosApprove(strBranchNo, strPOSId) == "1")
        {
            Alert("POS机[" + strPOSId + "]已经审核，请选择！", this.Page);
            gvPOSList.DataTableBing();
            return;
        }

        if (_sysPosStatusBll.ApprovePOS(strBranchNo, strPOSId, GVar.OperId) > 0)
        {
            gvPOSList.DataTableBing();
            Alert("审核成功!", this.Page);
        }
        else
        {
            gvPOSList.DataTableBing();
            Alert("审核失败!该POS信息不存在或已被审核!", this.Page);
        }
    }

    protected void btnInsert_Click(object sender, EventArgs args)
    {
        IsNew = true;
        // Head office users and TradeType "1" start with an empty branch; other users keep the
        // branch filled in on first load.
        ClearForm(GVar.LoginBranchNo == "0000" || GVar.TradeType == "1");
        RefreshForm();
        ModalPopupExtender.Show();
    }

    protected void btnModify_Click(object sender, EventArgs args)
    {
        string strBranchNo = hidBranchNo.Text.Trim();
        string strPOSId = hidPosId.Text.Trim();
        // Both hidden values must be four characters here, so either one missing or malformed
        // counts as no selection.
        if (strBranchNo.Length != 4 || strPOSId.Length != 4)
        {
            Alert("请选择一条记录!", this.Page);
            return;
        }

        DataTable dt = _sysPosStatusBll.SelectById(strBranchNo, strPOSId);
        if (dt.Rows.Count > 0)
        {
            IsNew = false;

            t_sys_pos_status entity = new t_sys_pos_status();
            entity.pos_id = dt.Rows[0]["pos_id"].ToString();
            entity.branch_no = dt.Rows[0]["branch_no"].ToString();
            entity.pos_store = dt.Rows[0]["pos_store"].ToString();
            entity.other = dt.Rows[0]["other"].ToString();
            entity.pos_desc = dt.Rows[0]["pos_desc"].ToString();
            entity.status = dt.Rows[0]["status"].ToString();

            // ydpos_flag is read only when use_micro_pos is on, matching the grid column added in
            // Page_Load.
            if (PubClass.GetSystemValue("use_micro_pos", "0").Trim() == "1")
            {
                entity.UseMicroPos = dt.Rows[0]["ydpos_flag"].ToString();
            }

            // The form is filled before RefreshForm, so the locked branch and POS id boxes show
            // the loaded values.
            SetFormByModel(entity);
            RefreshForm();
            ModalPopupExtender.Show();
        }
        else
        {
            Alert("该记录不存在或已被删除!", this.Page);
        } 
    }

    #region 二次打开表格显示列修改界面
    public void btnSet_Click(object sender, EventArgs e)
    {
        // Opens the column layout window for this menu and operator; report type 1 matches the
        // type gvPOSList_Bind uses to load the layout.
        string strMenuID = Request.QueryString["menuId"].ToString();
        int iRptType = 1;
        OpenColumnsSettingWindow(strMenuID, iRptType, GVar.OperId, this.gvPOSList, this.Page, this.btnQuery.ClientID, null);
    }

    #endregion

    protected void hidStoreChange_Click(object sender, EventArgs e)
    {
        string sBranchNo = txtBranchNo.objNo.Text.Trim();

        // A code that is not four characters or is unknown clears the branch and binds an empty
        // store list, so no store from an earlier branch can be saved.
        if (sBranchNo.Length != 4 || !_branchBll.BranchExist(sBranchNo))
        {
            txtBranchNo.objNo.Text = string.Empty;
            txtBranchNo.objName.Text = string.Empty;

            DataTable dtStore = new DataTable();
            dtStore.Columns.Add("branch_no");
            dtStore.Columns.Add("branch_name");

            ddlStore.DataSource = dtStore;
            ddlStore.DataTextField = "branch_name";
            ddlStore.DataValueField = "branch_no";
            ddlStore.DataBind();
            ModalPopupExtender.Show();
            return;
        }

        txtBranchNo.objName.Text = _branchBll.GetBranchName(sBranchNo);
        // The "%" pattern lists every store of the branch.
        ddlStore.DataSource = _branchBll.SelectStoresOfBranch(txtBranchNo.objNo.Text.Trim(), "%");
        ddlStore.DataTextField = "branch_name";
        ddlStore.DataValueField = "branch_no";
        ddlStore.DataBind();

        // The popup is shown again because this postback comes from inside the open form.
        ModalPopupExtender.Show();
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvPOSList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        //如果演示版
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            //运行演示版打印
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport iReport = new CommReport();

        // QueryString keys match without regard to case, so "MenuId" reads the same value as
        // "menuId".
        string sMenuId = Request.QueryString["MenuId"].ToString();
        string sReportName = "BasicCode";

        ReportParameter iParam = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter iParamMenu = new ReportParameter("print_title", CommonBLL.GetMenuName(sMenuId).Trim());
        ReportParameter iParamTime = new ReportParameter("searchTime", "");

        ReportParameter[] rptParams = new ReportParameter[3];
        rptParams[0] = iParam;
        rptParams[1] = iParamMenu;
        rptParams[2] = iParamTime;
        
        // GeAllData asks for every matching row rather than the current page, so the printout
        // covers the whole filtered list.
        PagingBase _pm = new PagingBase();
        _pm.GeAllData = true;
        iReport.menuId = sMenuId;
        iReport.listDf = gvPOSList.Columns;
        iReport.rptParam = rptParams;
        iReport.dtdata = this.GetData(_pm).ResultDt; //查询
        
        // The report data goes to the session under "pintQryData", and the window opened next
        // reads it from there, so it must be stored before that window loads.
        Session["pintQryData"] = iReport;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + sReportName + "&menuId="
            + System.Web.HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(sMenuId)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');"
            + "var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }
	#endregion

	#region Data Access
	public PagingBase GetData(PagingBase pageModel)
    {
        string keyword = txtKeyword.Text.Trim();
        // Placeholder hint text counts as no input; the text must match the hint exactly.
        if (keyword.Equals("关键字可输入POS机编号、POS机名称进行查询")) { keyword = string.Empty; }

        string sBranch = txtBranch.Text.Trim();
        if (sBranch.Equals("分店可输入分店编号、分店名称进行查询")) { sBranch = string.Empty; }

         // 获取数据范围权限
        Dictionary<string, string> dicGrant = new Dictionary<string, string>();
        // Fills the operator's data-scope limits, which SelectAll applies along with the search
        // text.
        GetDataGrantConditions(ref dicGrant);

        // Both values are wrapped for a contains match: keyword "01" becomes "%01%", and an empty
        // box becomes "%%", which matches any value.
        return _sysPosStatusBll.SelectAll(pageModel, "%" + keyword + "%", "%" + sBranch + "%", dicGrant);
    }
    #endregion

    #region privte method
    /// <summary>
    /// POS机实体Model
    /// </summary>
    /// <returns></returns>
    private t_sys_pos_status GetEnityModel()
    {
        t_sys_pos_status model = new t_sys_pos_status();
        model = new t_sys_pos_status();
        model.branch_no = txtBranchNo.objNo.Text.Trim();
        model.pos_id = txtPosID.Text.Trim();
        model.pos_desc = txtPosName.Text.Trim();
        // SelectedValue is empty when the store list is empty, and btnSave_Click then fails the
        // store check.
        model.pos_store = SIString.TryStr(ddlStore.SelectedValue).Trim();
        model.other = txtMemo.Text.Trim();
        // oper_date is six characters: two-digit year, then month and day.
        model.oper_date = DateTime.Now.ToString("yyMMdd");
        model.last_time = DateTime.Now;
        model.last_cashier = GVar.OperId;
        model.status = "0";
        model.com_flag = "0";

        // The dropdown's value replaces the default status of "0" set above; btnSave_Click may
        // still replace it in edit mode.
        model.status = ddlPos.SelectedValue;

        // The terminal type is set only while its dropdown is visible and is otherwise left unset.
        if (ddlMicroPos.Visible)
        {
            model.UseMicroPos = SIString.TryStr(ddlMicroPos.SelectedValue).Trim();
        }

        return model;
    }

    /// <summary>
    /// 根据Model类确定窗口的控件输入
    /// </summary>
    /// <param name="model"></param>
    private void SetFormByModel(t_sys_pos_status model)
    {
        txtBranchNo.SetColName(SIString.TryStr(model.branch_no).Trim());
        txtBranchNo.objNo.Text = SIString.TryStr(model.branch_no).Trim();
        txtBranchNo.objTextShow.Text = "[" + SIString.TryStr(model.branch_no).Trim() + "]" + _branchBll.GetBranchName(model.branch_no);

        txtPosID.Text = SIString.TryStr(model.pos_id).Trim();
        txtPosName.Text = SIString.TryStr(model.pos_desc).Trim();
        txtMemo.Text = SIString.TryStr(model.other).Trim();

        // Keeps the stored status in hidPosStatus so btnSave_Click can restore it; the dropdown
        // can show only "0" or "2".
        string sStatus = SIString.TryStr(model.status, "0").Trim();
        hidPosStatus.Text = sStatus;
        if (sStatus != "2")
        {
            sStatus = "0";
        }

        ddlPos.SelectedValue = sStatus;

        if (PubClass.GetSystemValue("use_micro_pos", "0").Trim() == "1")
        {
            ddlMicroPos.SelectedValue = string.IsNullOrEmpty(model.UseMicroPos) ? "0" : model.UseMicroPos;
        }

        // The store list is rebuilt for the record's branch before the stored store is selected,
        // so the stored value must be one of that branch's stores.
        ddlStore.DataSource = _branchBll.SelectStoresOfBranch(txtBranchNo.objNo.Text.Trim(), "%");
        ddlStore.DataTextField = "branch_name";
        ddlStore.DataValueField = "branch_no";
        ddlStore.DataBind();
        ddlStore.SelectedValue = model.pos_store;

    }

    /// <summary>
    /// 清空画面
    /// </summary>
    private void ClearForm()
    {
        // The plain overload also clears the branch and its store list.
        ClearForm(true);
    }

    private void ClearForm(bool isClearBranch)
    {
        // When the branch is kept, its store list stays bound too, ready for the next record.
        if (isClearBranch)
        {
            txtBranchNo.objNo.Text = string.Empty;
            txtBranchNo.SetColName(string.Empty);
            txtBranchNo.objTextShow.Text = string.Empty;
            txtBranchNo.ctlEnabled = true;
            DataTable dtStore = new DataTable();
            dtStore.Columns.Add("branch_no");
            dtStore.Columns.Add("branch_name");

            ddlStore.DataSource = dtStore;
            ddlStore.DataTextField = "branch_name";
            ddlStore.DataValueField = "branch_no";
            ddlStore.DataBind();
        }

        txtPosID.Text = string.Empty;
        txtPosName.Text = string.Empty;
        txtMemo.Text = string.Empty;
        // Index 0 is the normal status and the empty terminal type, the first rows bound in
        // Page_Load.
        ddlPos.SelectedIndex = 0;

        ddlMicroPos.SelectedIndex = 0;
    }

    /// <summary>
    /// 更新画面显示状态
    /// </summary>
    private void RefreshForm()
    {
        // In new mode the branch is editable only for head office or TradeType "1", the same rule
        // btnInsert_Click uses to clear it. In edit mode the branch, POS id and lookup are locked,
        // because the record is identified by its branch and POS id.
        if (IsNew)
        {
            txtBranchNo.objNo.Enabled = true;
            if (GVar.LoginBranchNo != "0000" && GVar.TradeType != "1")
            {
                txtBranchNo.objNo.Enabled = false;
            }
            txtPosID.Enabled = true;
        }
        else
        {
            txtBranchNo.objNo.Enabled = false;
            txtPosID.Enabled = false;
            txtBranchNo.ctlEnabled = false;
        }

        // The lookup image's onclick is stashed in hidImgClick when disabling and put back when
        // enabling. The same script key is used in both branches, so only one of the two runs per
        // request.
        // the form's boxes are on the page only while the popup shows (a save that closes it still comes here)
        if (txtBranchNo.objNo.Enabled)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyImgClick", "if(document.getElementById('hidImgClick') != null && document.getElementById('hidImgClick').value != ''){ document.getElementById('" + txtBranchNo.objImage.ClientID + "').onclick = document.getElementById('hidImgClick').value;};", true);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyImgClick", "if(document.getElementById('hidImgClick') != null && document.getElementById('" + txtBranchNo.objImage.ClientID + "').onclick != null){ document.getElementById('hidImgClick').value=document.getElementById('" + txtBranchNo.objImage.ClientID + "').onclick;document.getElementById('" + txtBranchNo.objImage.ClientID + "').onclick = '';};", true);
        }
    }
    #endregion
}
