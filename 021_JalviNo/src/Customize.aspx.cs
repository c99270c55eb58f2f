/*
 * Runs the role-permission editor: a tree of branches and their roles on the left, and on the
 * right a checkbox table of one role's menu rights, filtered by module. Selecting a role node
 * fills the module drop-down and rebuilds the rights table. Rights are saved either by a postback
 * through btnSaves_Click or by the AjaxPro method SaveRights, and both turn comma lists of menu
 * ids into a Hashtable of id to "1" or "0". Hidden text boxes (hidRolesNo, hidParentRole,
 * hidIsSave, IDS, IDSNO, hidSelectRoleId) carry the current role and pending changes between the
 * browser and these handlers. The rights table is built as controls on every request, so each
 * postback path that needs it must rebuild it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EvmetorWxpayCore;
using JalviNo.CalteNo.Domain.Vip;
using JalviNo.CalteNo.Domain.Vip.Implement;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Adm_Customize : BasePage
{
    #region private object

    /// <summary>
    /// Business-layer helpers used for the role tree, for reading and writing rights, and for
    /// finding the logged-in operator's role.
    /// </summary>
    private SYSRoleBll _objRole = new SYSRoleBll();
    private SYSCustomizeBll _objCustomize = new SYSCustomizeBll();
    private SYSOperatorBll _sysOperBll = new SYSOperatorBll();

    #endregion

    #region page event

    /// <summary>
    /// 页面事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        // Registers this page type with AjaxPro so client script can call SaveRights, IsHaveRole
        // and GetChildModules.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_Customize), Page);

        if (!this.IsPostBack)
        {
            // The client checks get the hidden fields' ClientIDs so they can read the selected
            // role, and a false result cancels the postback.
            this.btnGrintCoty.Attributes.Add("onclick", "if(!RunCheck('" + this.hidRolesNo.ClientID + "')) return false;");
            this.btnCopySave.Attributes.Add("onclick", "if(!CopySaveCheck('" + this.hidRolesNo.ClientID + "," + this.hidSelectRoleId.ClientID + "')) return false;");
            BindTree("");


            // The select-all box stays disabled until a role (a depth-2 node) is chosen.
            cbAll.Enabled = false;
            // Rows[0] assumes the operator has at least one role row, and an empty result throws
            // here. Role "00" is the only one that sees the role tree, and every other operator is
            // placed on their own role.
            DataTable dt = _sysOperBll.SelectOperatorRole(GVar.OperId);
            if (dt.Rows[0]["role_id"].ToString() == "00")
            {
                this.tdRoles.Style.Remove("display");
            }
            else
            {
                this.tdRoles.Style["display"] = "none";
            }
          
            SelectTreeView(this.TVRoles, dt.Rows[0]["role_id"].ToString());
           
        }
        else
        {
            // The rights table is made of dynamic controls that are not restored on postback. When
            // the tree itself posts back and the current role is still selected, the table is
            // rebuilt here. DataSource is not kept across requests, so it is null on every
            // postback until InitGrant binds it.
            if (Request.Params.Get(postEventSourceID) == "ctl00$MPContent$TVRoles")
            {
                if (ddlMoudle.DataSource == null)
                {

                    if (null != this.TVRoles.SelectedNode)
                    {
                        if (hidRolesNo.Text.Trim() == this.TVRoles.SelectedValue.ToString())
                        {
                            ddlMoudle_SelectedIndexChanged(sender, e);
                        }
                    }
                }
            }
        }


        // Runs on every request so the right-hand panels are resized after each render.
        BasePage.RegisterJs("SetDivHegith(2, '', 'divRight1');SetDivHegith(2, '', 'divRight');$('#rightList').height($('#divRight1').height() - 20);SetDivTreeHeightIn5();", this.Page);
    }

    /// <summary>
    /// 选择树上显示的角色
    /// </summary>
    /// <param name="treeView"></param>
    /// <param name="selectStr"></param>
    private void SelectTreeView(TreeView treeView, string selectStr)
    {

        // Scans only depth-2 nodes (root, branch, role), whose text has the form
        // "[role_id]role_name" set by AddChilNode. The brackets keep "[01]" from matching "[010]".
        // The loop does not stop at a hit, so with several matches the last one stays selected.
        // The steps after Select repeat TVRoles_SelectedNodeChanged, which does not fire for a
        // selection made in code.
        treeView.Focus();

        for (int subNode1 = 0; subNode1 < treeView.Nodes.Count; subNode1++)
        {
            

            for (int subNode2 = 0; subNode2 < treeView.Nodes[subNode1].ChildNodes.Count; subNode2++)
            {
             

                for (int subNode3 = 0; subNode3 < treeView.Nodes[subNode1].ChildNodes[subNode2].ChildNodes.Count; subNode3++)
                {
                    
                    //查询出来的比较
                    if (treeView.Nodes[subNode1].ChildNodes[subNode2].ChildNodes[subNode3].Text.Contains("[" + selectStr + "]"))
                    {
                        treeView.Nodes[subNode1].ChildNodes[subNode2].ChildNodes[subNode3].Select();
                        // Cleared first so a node with no value leaves no stale role id behind.
                        this.hidRolesNo.Text = "";


                        //选择三级节点查找
                        if (TVRoles.SelectedNode.Depth == 2)
                        {
                            if (TVRoles.SelectedNode.ChildNodes != null)
                            {
                                this.hidRolesNo.Text = TVRoles.SelectedNode.Value;
                            }
                            this.hidParentRole.Text = TVRoles.SelectedNode.Parent.Value;
                            //加载权限
                            InitGrant(this.hidRolesNo.Text.Trim());
                        }
                        else if (TVRoles.SelectedNode.Parent != null)
                        {
                            this.hidParentRole.Text = TVRoles.SelectedNode.Value;
                        }
                        else
                        {
                            this.hidParentRole.Text = "";
                        }

                        this.cbAll.Checked = false;
                        if (TVRoles.SelectedNode.Depth < 2)
                        {
                            this.cbAll.Enabled = false;
                        }
                        else
                        {
                            this.cbAll.Enabled = true;
                        }

                        // Client hook run after the selection changes, as in
                        // TVRoles_SelectedNodeChanged.
                        BasePage.RegisterJs2("getsel", "getSel();", Page);

                    }
                }
            }
        }
    }

    /// <summary>
    /// 角色授权窗口复制按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGrintCoty_Click(object sender, EventArgs e)
    {

        // hidRolesNo must hold a role, and then gvRoleGrant is filled with the candidate source
        // roles. DataSource is read back from the same request, where RoleGrantBind has just set
        // it to a DataTable.
        if (this.hidRolesNo.Text.Trim() != "")
        {
            RoleGrantBind();
            //显示要复制的权限
            if (hidRolesNo.Text.Trim() == this.TVRoles.SelectedValue.ToString())
            {
                // Rebuilds the rights table, which is otherwise lost on this postback.
                ddlMoudle_SelectedIndexChanged(sender, e);
            }

            if (((DataTable)this.gvRoleGrant.DataSource).Rows.Count > 0)
            {
                BasePage.RegisterJs2("clsModifyopenDiv", "openDiv('" + this.pnlCopy.ClientID + "');", Page);
            }
            else
            {
                BasePage.Alert("目前此类型角色下没有其它角色可以进行权限复制.", Page);
            }
        }
    }

    /// <summary>
    /// 角色授权窗口关闭按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCopyClose_Click(object sender, EventArgs e)
    {
        // Closes the copy dialog on the client and removes its overlay.
        BasePage.RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();CloseDiv();", Page);
    }

    /// <summary>
    /// 树选项改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVRoles_SelectedNodeChanged(object sender, EventArgs e)
    {


        // hidIsSave is "1" when the client has unsaved checkbox changes. The save runs before
        // hidRolesNo is cleared, so the rights are written to the previously selected role.
        if (this.hidIsSave.Text.Trim() == "1")
        {
            btnSaves_Click(sender, e);
            this.hidIsSave.Text = "";
        }


        // Depth 0 is the root "角色" node, depth 1 a branch and depth 2 a role. Only a role loads
        // rights. A branch stores its own value as the parent, and the root stores "".
        this.hidRolesNo.Text = "";

        //选择三级节点查找
        if (TVRoles.SelectedNode.Depth == 2)
        {
            if (TVRoles.SelectedNode.ChildNodes != null)
            {
                this.hidRolesNo.Text = TVRoles.SelectedNode.Value;
            }
            this.hidParentRole.Text = TVRoles.SelectedNode.Parent.Value;
            //加载权限
            InitGrant(this.hidRolesNo.Text.Trim());
        }
        else if (TVRoles.SelectedNode.Parent != null)
        {
            this.hidParentRole.Text = TVRoles.SelectedNode.Value;
        }
        else
        {
            this.hidParentRole.Text = "";
        }
        this.cbAll.Checked = false;
        if (TVRoles.SelectedNode.Depth < 2)
        {
            this.cbAll.Enabled = false;
        }
        else
        {
            this.cbAll.Enabled = true;
        }

        BasePage.RegisterJs2("getsel", "getSel();", Page);
    }

    /// <summary>
    /// 功能改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlMoudle_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The rights table is rebuilt for the current role and the chosen module, and the
        // select-all box is reset because the visible rows change.
        this.InitRight(this.hidRolesNo.Text.Trim(), this.ddlMoudle.SelectedValue);
        cbAll.Checked = false;
    }

    /// <summary>
    /// 保存角色下权限到子类
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSaves_Click(object sender, EventArgs e)
    {
        // Needs a selected role and a bound module list, otherwise nothing is saved.
        if (string.IsNullOrEmpty(hidRolesNo.Text.Trim()) || ddlMoudle.SelectedItem == null)
        {
            return;
        }

        // IDS holds the comma-separated menu ids to grant and IDSNO those to revoke, both filled
        // by client script. For example "A01,A0102" and "A0103" give {A01:"1", A0102:"1",
        // A0103:"0"}.
        string rights = this.IDS.Text;
        string nullRights = this.IDSNO.Text;
        string[] rightArr = rights.Split(',');
        string[] nullRightArr = nullRights.Split(',');
        Hashtable htable = new Hashtable();

        GetHasRight(htable, rightArr, true);
        GetHasRight(htable, nullRightArr, false);

        // When both lists are empty, the table is redrawn and the user is told there is nothing to
        // save.
        if (htable.Count < 1)
        {
            this.InitRight(this.hidRolesNo.Text.Trim(), this.ddlMoudle.SelectedValue);
            BasePage.Alert("没有权限设置！", Page);
            return;
        }

        //保存权限信息
        int rowCount = this._objCustomize.SetRight(htable, this.hidRolesNo.Text.Trim());

        try
        {
            if (rowCount > 0)
            {
                BasePage.Alert("权限保存成功！", Page);
                this.hidIsSave.Text = "";
            }
            else
            {
                BasePage.Alert("权限保存失败！", Page);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

        // Redraws the table so it shows the stored state after the save.
        this.InitRight(this.hidRolesNo.Text.Trim(), this.ddlMoudle.SelectedValue);
    }

    /// <summary>
    /// Copies rights between the role picked in the dialog (hidSelectRoleId) and the current role
    /// (hidRolesNo), but only when the picked role has granted rights. Afterwards it rebuilds the
    /// tree and selects the current role again (or the operator's own role for operators other than
    /// "00"), then closes the dialog on the client.
    /// </summary>
    protected void btnCopySave_Click(object sender, EventArgs e)
    {
        try
        {
            string roleId = hidSelectRoleId.Text.Trim();
            if (!string.IsNullOrEmpty(roleId) && !string.IsNullOrEmpty(hidRolesNo.Text.Trim()))
            {
                if (_objRole.SelectGrantRightByRoleId(roleId) != null)
                {
                    bool isSave = this._objCustomize.CopyGrantRight(roleId, hidRolesNo.Text.Trim());
                    if (isSave)
                    {
                        BasePage.Alert("复制权限成功", Page);
                    }
                    else
                    {
                        BasePage.Alert("复制权限成功", Page);
                    }
                }
                else
                {
                    BasePage.Alert("选择的角色没有权限，请重新选择", Page);
                }

                string selNode = _objRole.SelectBranchByRoleId(hidRolesNo.Text.Trim());
                BindTree(selNode);

                DataTable dt = _sysOperBll.SelectOperatorRole(GVar.OperId);
                if (dt.Rows[0]["role_id"].ToString() == "00")
                {
                    this.tdRoles.Style.Remove("display");
                    SelectTreeView(this.TVRoles, hidRolesNo.Text.Trim());
                }
                else
                {
                    this.tdRoles.Style["display"] = "none";
                    SelectTreeView(this.TVRoles, dt.Rows[0]["role_id"].ToString());
                }
            }
            BasePage.RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();" + "SelectLastRole();", Page);

        }
        catch (Exception ex)
        {

            throw ex;
        }   
    }

    #endregion

    #region AjaxMethod

    /// <summary>
    /// AjaxPro entry point that does the same work as btnSaves_Click without a postback. It returns
    /// a JavaScript object literal string, not strict JSON. Exceptions, including a null strRoleId,
    /// come back as success:false with the exception message.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string SaveRights(string strRoleId,string strRights,string strNoRights)
    {
        try
        {
            if (string.IsNullOrEmpty(strRoleId.Trim()))
            {
                return "{success:false,msg:'角色为空!'}";
            }
            // A trailing comma such as "A01,A02," is trimmed to give ["A01","A02"]. GetHasRight
            // skips empty items anyway.
            var pars = strRights.TrimEnd(',');
            string[] rightArr = pars.Split(',');
            var par = strNoRights.TrimEnd(',');
            string[] nullRightArr = par.Split(',');
            Hashtable htable = new Hashtable();

            GetHasRight(htable, rightArr, true);
            GetHasRight(htable, nullRightArr, false);

            // The row count is ignored here, so success:true only means no exception was thrown.
            this._objCustomize.SetRight(htable, strRoleId);


            return "{success:true}";
        }
        catch (Exception ex)
        {
            return string.Format("{0}success:false,msg:'{1}'{2}",'{',ex.Message,'}');
        }
    }

    /// <summary>
    /// Returns "1" when SelectRole finds any row for the given value and "0" when it finds none or
    /// returns null.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string IsHaveRole(string strRole)
    {
        DataTable dt = _objRole.SelectRole(strRole);
        if (dt != null && dt.Rows.Count>0)
        {
            return "1";
        }
        else
        {
            return "0";
        }
       
    }
    #endregion

    #region private method

    /// <summary>
    /// 绑定树列表
    /// </summary>
    private void BindTree(string selNode)
    {
        // Builds root "角色" → one node per branch row → that branch's roles. Branch codes "1" to
        // "7" map to fixed display names.
        TVRoles.Nodes.Clear();

        string branchName = "";
        string branch = "";

        DataTable dtBranch = _objRole.SelectBranch();

        DataTable dtRole = null;
        if (dtBranch != null)
        {
            bool hasSel = true;
            TreeNode fnode = new TreeNode("角色", "");
            fnode.Expanded = true;
            foreach (DataRow dr in dtBranch.Rows)
            {
                TreeNode node = new TreeNode();
                // Rows with an empty branch add no node.
                if (!dr["branch"].ToString().Trim().Equals(""))
                {
                    branch = dr["branch"].ToString().Trim();

                    // branchName is declared outside the loop, so an unmapped code takes the
                    // previous row's name, or "" if it is the first.
                    switch (branch)
                    {
                        case "1":
                            branchName = "总部";
                            break;
                        case "2":
                            branchName = "区域";
                            break;
                        case "3":
                            branchName = "自营店";
                            break;
                        case "4":
                            branchName = "加盟店";
                            break;
                        case "5":
                            branchName = "商场专柜";
                            break;
                        case "6":
                            branchName = "配送中心";
                            break;
                        case "7":
                            branchName = "加盟总部/加盟商";
                            break;
                        default:

                            break;
                    }



                    node.Text = branchName;
                    node.Value = dr["branch"].ToString().Trim();
          
                    fnode.ChildNodes.Add(node);

                    //根据区域获得角色
                    dtRole = _objRole.SelectRoleByBranch(branch);
                    this.AddChilNode(node, dtRole, hasSel, selNode);
                }
                if (selNode == "")
                {
                    node.Expanded = true;

                }
                else
                {
                    node.Expanded = true;
                }
            }
            fnode.Selected = !hasSel;
            TVRoles.Nodes.Add(fnode);
        }
    }

    /// <summary>
    /// 加入节点
    /// </summary>
    private void AddChilNode(TreeNode fnode, DataTable dt, bool hasSel, string selNode)
    {

        // Each role node's text is "[role_id]role_name", for example "[0101]店长". SelectTreeView
        // relies on this format to find a role by id.
        foreach (DataRow dr in dt.Rows)
        {


            TreeNode node = new TreeNode();
            node.Text = "[" + dr["role_id"].ToString().Trim() + "]" + dr["role_name"].ToString().Trim();
            node.Value = dr["role_id"].ToString().Trim();
            if (dr["branch"].ToString().Trim().Equals(selNode))
            {
                hasSel = true;
            }
            fnode.ChildNodes.Add(node);
            fnode.Expanded = true;
        }

    }

    #endregion

    #region 加载角色权限信息

    /// <summary>
    /// 加载角色权限信息
    /// </summary>
    /// <param name="roleId"></param>
    private void InitGrant(string roleId)
    {
        // A "全部" row with menu_id "%%" is inserted at index 0, so after binding the default
        // selection is "%%". That value is passed to InitRight as the module filter.
        DataTable dt = this._objRole.SelectRoleMouduleByRoleId(roleId);
        DataRow row = dt.NewRow();
        row["menu_id"] = "%%";
        row["menu_name"] = "全部";
        dt.Rows.InsertAt(row, 0);
        this.ddlMoudle.DataSource = dt;
        this.ddlMoudle.DataValueField = "menu_id";
        this.ddlMoudle.DataTextField = "menu_name";
        this.ddlMoudle.DataBind();

        this.InitRight(roleId, this.ddlMoudle.SelectedValue);
    }

    /// <summary>
    /// 加载角色权限信息
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="moudle"></param>
    private void InitRight(string roleId, string moudle)
    {
        // Both containers are emptied first because the table is rebuilt from scratch on each
        // call. A null result from the business layer leaves the body empty and disables
        // select-all.
        this.divRight.Controls.Clear();
        this.divHead.Controls.Clear();
        this.divHead.Controls.Add(this.GetHeadTable());

        DataTable dt = this._objCustomize.GetRightByRoleAndMoudle(roleId, moudle);

        if (dt != null)
        {
            this.divRight.Controls.Add(this.GetTable(dt));
            cbAll.Enabled = true;
        }
        else
        {
            cbAll.Enabled = false;
        }
    }

    /// <summary>
    /// 构造权限表头部分
    /// </summary>
    /// <returns></returns>
    private HtmlTable GetHeadTable()
    {
        HtmlTable table = new HtmlTable();
        table.Attributes.Add("width", "100%");
        table.Attributes.Add("cellpadding", "0");
        table.Attributes.Add("cellspacing", "0");
        HtmlTableRow tr = GetHeaderRow();
        table.Rows.Add(tr);

        return table;
    }

    private HtmlTableRow GetHeaderRow()
    {
        // The header has one bold column, "功能模块", matching the single column of the rights rows.
        HtmlTableRow tr = GetRow(new HtmlTableCell[] { GetFirstHeaderTextCell("　功能模块") }, "");
        tr.Attributes.Add("style", "font-weight:bold");
        return tr;
    }

    /// <summary>
    /// 构造权限表，多层次
    /// </summary>
    /// <returns></returns>
    private HtmlTable GetTable(DataTable dt)
    {
        // Each 'MODU' row becomes a clickable bar row. Only the first non-empty top module gets
        // its child rows here, because row2Count stops after one pass. Children are matched on the
        // first character of menu_id. For example, top "A01" gives key "A", so "A0102" and "A0205"
        // both appear under it. Child rows are named after the top id, which lets ShowMoudle fold
        // them.
        HtmlTable table = new HtmlTable();
        table.Attributes.Add("border", "0px");
        table.Attributes.Add("width", "100%");
        table.Attributes.Add("cellpadding", "0");
        table.Attributes.Add("cellspacing", "0");
        if (null == dt || dt.Rows.Count < 1)
            return table;
        DataRow[] topMoudles = dt.Select(" menu_type = 'MODU' ");
        int row2Count = 0;
        foreach (DataRow topMoudle in topMoudles)
        {
            string topMenuId = topMoudle["menu_id"].ToString();
            if (String.IsNullOrEmpty(topMenuId))
            {
                continue;
            }
            table.Rows.Add(GetBarRow(new HtmlTableCell[] { GetMenuCell(topMoudle["menu_name"].ToString(), topMoudle["menu_id"].ToString(), topMoudle["grant0"].ToString() == "1" ? true : false) }, topMoudle["menu_id"].ToString()));
            if (row2Count <= 0)
            {
                row2Count++;
                // Substring(0, 1) throws on an empty menu_id, which is why empty top ids are
                // skipped above.
                string key = topMenuId.Substring(0, 1);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow drow = dt.Rows[i];
                    if (dt.Rows[i]["menu_type"].ToString().Trim() != "MODU" && (dt.Rows[i]["menu_id"].ToString().Trim().Substring(0, 1) == key))
                    {
                        string grounp = topMenuId + "," + drow["menu_id"].ToString();
                        string menuId = drow["menu_id"].ToString();

                        table.Rows.Add(GetRow(new HtmlTableCell[] { GetFristCell(drow["menu_name"].ToString(), grounp, drow["grant0"].ToString() == "1" ? true : false) }, topMenuId));
                    }
                }
            }
        }
        return table;
    }

    /// <summary>
    /// Picks either every row sharing the first character of menu_id or the exact row. Returns
    /// false for no rows, and true only when none of the rows has grant0 equal to 1.
    /// </summary>
    private bool SetModuleDefaultCheck(DataTable dt, string menu_id, bool isTopModule)
    {
        DataRow[] dataRows;
        if (isTopModule)
        {
            string topMenuId = menu_id.Substring(0, 1);
            dataRows = dt.Select(string.Format(" menu_id like '{0}%'", topMenuId));
        }
        else
        {
            dataRows = dt.Select(" menu_id = '" + menu_id + "'");
        }
        bool allRight = true;
        if (dataRows != null && dataRows.Length <= 0)
        {
            return false;
        }
        foreach (DataRow dr in dataRows)
        {
            if (SIString.TryInt(dr["grant0"].ToString()) == 1)
            {
                allRight = false;
                break;
            }
        }
        return allRight;
    }

    /// <summary>
    /// Returns true only when every row whose menu_id starts with the top id's first character has
    /// column "g" + grantNum equal to 1. For example, grantNum "2" reads column g2. With no
    /// matching rows it returns false.
    /// </summary>
    private bool SetFunctionDefaultCheck(DataTable dt, string topMenuId, string grantNum)
    {
        string check = topMenuId.Substring(0, 1);

        DataRow[] dataRows = dt.Select(string.Format(" menu_id like '{0}%'", check));
        bool allRight = true;
        if (dataRows != null && dataRows.Length <= 0)
        {
            return false;
        }
        foreach (DataRow dr in dataRows)
        {
            if (SIString.TryInt(dr["g" + grantNum].ToString()) != 1)
            {
                allRight = false;
                break;
            }

        }
        return allRight;
    }

    /// <summary>
    /// Returns a JavaScript array literal of the child rows for one module, using the same
    /// first-character match as GetTable. For example, moudleId "A01" with child "A0102" named "X"
    /// and grant0 "1" gives
    /// [{row_name:'A01',menu_name:'X',groupM:'A01',groupI:'A0102',checked:'1'}]. With no matches
    /// the trailing-comma check finds "[" and the result is "[]". An empty moudleId throws at
    /// Substring.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string GetChildModules(string roleId, string moudleId)
    {
        moudleId = moudleId.Trim();
        string key = moudleId.Substring(0, 1);
        DataTable dt = this._objCustomize.GetRightByRoleAndMoudle(roleId, moudleId);

        AccessAuthorization authorization = new AccessAuthorization();
        authorization.IsAccessible();

        StringBuilder sb = new StringBuilder();
        sb.Append("[");
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow drow = dt.Rows[i];
            if (dt.Rows[i]["menu_type"].ToString().Trim() != "MODU" && (dt.Rows[i]["menu_id"].ToString().Trim().Substring(0, 1) == key))
            {
                string currentMenuId = drow["menu_id"].ToString().Trim();
                string row_name = drow["menu_name"].ToString().Trim();
                row_name = row_name.Replace("&nbsp;", "");
                string grant = drow["grant0"].ToString().Trim();
                sb.AppendFormat("{0}row_name:'{1}',menu_name:'{2}',groupM:'{3}',groupI:'{4}',checked:'{5}'", '{', moudleId, row_name, moudleId, currentMenuId, grant);
                sb.Append("},");
            }
        }
        if (sb[sb.Length - 1].ToString().Equals(","))
        {
            sb.Remove(sb.Length - 1, 1);
        }
        sb.Append("]");
        return sb.ToString();
    }

    /// <summary>
    /// The collapse image goes only into the last cell and gets id "img" + menu so client script
    /// can swap it. The row's onclick passes the same menu id that GetRow puts into child rows'
    /// name attribute.
    /// </summary>
    private HtmlTableRow GetBarRow(HtmlTableCell[] cells, string menu)
    {
        HtmlTableRow tr = new HtmlTableRow();
        int i = 0;
        for (i = 0; i < cells.Length; i++)
        {
            if (i == cells.Length - 1)
            {
                Image img = new Image();
                img.ImageUrl = "~/Images/layout_button_ups.jpg";
                img.Attributes.Add("onmouseover", "this.style.cursor='pointer'");
                img.Attributes.Add("title", "折叠/展开");
                img.Attributes.Add("id", "img" + menu);
                img.ImageAlign = ImageAlign.Right;


                cells[i].Controls.Add(img);
            }
            tr.Cells.Add(cells[i]);
            tr.Attributes.Add("onclick", "ShowMoudle(this,'" + menu + "');");
            tr.Attributes.Add("title", "双击--折叠/展开");
            tr.Attributes.Add("onmouseover", "this.style.cursor='pointer'");
        }
        return tr;
    }

    /// <summary>
    /// Top-level checkbox (layer 1) with groupM set to the module id. Its click handler CheckMoudle
    /// works on the rows of that group.
    /// </summary>
    private HtmlTableCell GetMenuCell(string value, string gounp, bool defaultCheck)
    {
        HtmlTableCell cell = GetBgCell();
        cell.Attributes.Add("align", "left");
        cell.Attributes.Add("width", "150");
        HtmlInputCheckBox cb = GetCloCheckBox(gounp, 1);
        cb.Checked = defaultCheck;
        cell.Controls.Add(cb);
        Literal lite = new Literal();
        lite.Text = value;
        cell.Controls.Add(lite);
        return cell;
    }

    private HtmlTableCell GetBgCell()
    {
        HtmlTableCell cell = GetCell();
        cell.Attributes.Add("class", "roleTb");
        return cell;
    }

    private HtmlTableCell GetCell()
    {
        HtmlTableCell cell = new HtmlTableCell();
        cell.Attributes.Add("width", "70");
        cell.Attributes.Add("align", "center");
        return cell;
    }

    private HtmlImage GetImgCell()
    {
        HtmlImage img = new HtmlImage();
        img.Src = "~/Images/layout_button_ups.jpg";
        img.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
        return img;
    }

    /// <summary>
    /// Checkbox tagged with grantGroup and groupM attributes for the client handler
    /// grantGroupClick.
    /// </summary>
    private HtmlTableCell GetBgCheckBoxCell(string grantId, string groupM, bool defaultCheck)
    {
        HtmlTableCell cell = GetBgCell();
        cell.Attributes.Add("class", "roleTb");
        HtmlInputCheckBox cb = new HtmlInputCheckBox();
        cb.Checked = defaultCheck;
        cb.Attributes.Add("grantGroup", grantId);
        cb.Attributes.Add("groupM", groupM);
        cb.Attributes.Add("onclick", "grantGroupClick(this)");
        cell.Controls.Add(cb);
        return cell;
    }

    private HtmlTableCell GetFirstHeaderTextCell(string value)
    {
        HtmlTableCell cell = GetCell();
        cell.Attributes.Add("align", "left");
        cell.Attributes.Add("width", "150");
        cell.InnerText = value;
        cell.Attributes.Add("class", "roleTb");
        return cell;
    }

    private HtmlTableRow GetRow(HtmlTableCell[] cells, string name)
    {
        HtmlTableRow tr = new HtmlTableRow();
        foreach (HtmlTableCell cell in cells)
        {
            tr.Cells.Add(cell);
        }
        tr.Attributes.Add("name", name);
        return tr;
    }

    /// <summary>
    /// Child checkbox (layer 2). gounp is "top,child", so the box gets both groupM and groupI. The
    /// eight non-breaking spaces indent it under its module.
    /// </summary>
    private HtmlTableCell GetFristCell(string value, string gounp, bool defaultCheck)
    {
        HtmlTableCell cell = GetCell();
        cell.Attributes.Add("align", "left");
        cell.Attributes.Add("width", "150");

        cell.InnerHtml = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
        HtmlInputCheckBox cb = GetCloCheckBox(gounp, 2);
        cb.Checked = defaultCheck;
        cell.Controls.Add(cb);
        Literal lite = new Literal();
        lite.Text = value;
        cell.Controls.Add(lite);
        return cell;
    }

    /// <summary>
    /// Only grant "1" gets a real checkbox, and any other value shows a static image instead.
    /// </summary>
    private HtmlTableCell GetCheckBoxCell(string grant, string grounp, string right, string cbId)
    {
        HtmlTableCell cell = GetCell();
        if (grant == "1")
        {
            cell.Controls.Add(GetCheckBox(grant, grounp, right, cbId));
        }
        else
        {
            cell.Controls.Add(GetDisableCb());
        }
        return cell;
    }

    /// <summary>
    /// Layer 1 wires CheckMoudle and layer 2 wires CheckItems. Any other layer gets no click
    /// handler.
    /// </summary>
    private HtmlInputCheckBox GetCloCheckBox(string grounp, int layer)
    {
        HtmlInputCheckBox cb = GetCheckBox(grounp);
        if (layer == 1)
        {
            cb.Attributes.Add("onclick", "CheckMoudle(this)");
        }
        else if (layer == 2)
        {
            cb.Attributes.Add("onclick", "CheckItems(this)");
        }
        return cb;
    }

    private HtmlInputCheckBox GetCheckBox(string grounp)
    {
        HtmlInputCheckBox cb = new HtmlInputCheckBox();
        // One part sets only groupM and two parts set groupM and groupI. Three or more parts set
        // neither attribute.
        string[] gounps = grounp.Split(',');
        if (gounps.Length == 1)
        {
            cb.Attributes.Add("groupM", gounps[0].ToString());
        }
        else if (gounps.Length == 2)
        {
            cb.Attributes.Add("groupM", gounps[0].ToString());
            cb.Attributes.Add("groupI", gounps[1].ToString());
        }
        return cb;
    }

    private Image GetDisableCb()
    {
        Image img = new Image();
        img.ImageUrl = "~/Images/sys_discheckbox.bmp";
        return img;
    }

    /// <summary>
    /// rid carries the right's id for checkOpen. The box is disabled unless grant is "1" and is
    /// pre-checked when right is "1".
    /// </summary>
    private HtmlInputCheckBox GetCheckBox(string grant, string grounp, string right, string cbId)
    {
        HtmlInputCheckBox cb = GetCheckBox(grounp);
        cb.Attributes.Add("rid", cbId);
        cb.Attributes.Add("onclick", "return checkOpen(this);");
        if (!grant.Trim().Equals("1"))
        {
            cb.Attributes.Add("disabled", "true");
        }
        if (right.Trim().Equals("1"))
        {
            cb.Attributes.Add("checked", "ture");
        }
        return cb;
    }

    private Hashtable GetHasRight(Hashtable htable, string[] rights, bool flag)
    {
        // Empty items, for example from "".Split(','), are skipped. Hashtable.Add throws
        // ArgumentException on a duplicate key, so an id listed twice, or in both the grant and
        // the revoke list, aborts the save.
        foreach (string right in rights)
        {
            if (!String.IsNullOrEmpty(right))
            {
                if (!flag)
                {
                    htable.Add(right, "0");
                }
                else
                {
                    htable.Add(right, "1");
                }
            }
        }
        return htable;
    }
    #endregion

    #region 当角色授权点击复制时窗口上要显示的角色

    /// <summary>
    /// 当角色授权点击复制时窗口上要显示的角色
    /// </summary>
    public void RoleGrantBind()
    {
        // Finds the current role's branch first, then lists through SelectRole1 the roles offered
        // as copy sources in the dialog grid.
        string selNode = _objRole.SelectBranchByRoleId(hidRolesNo.Text.Trim());
        DataTable dt = _objRole.SelectRole1(hidRolesNo.Text.Trim(), selNode);

        gvRoleGrant.DataSource = dt;
        gvRoleGrant.DataBind();
    }
    #endregion

}
