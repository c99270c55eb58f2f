/*
 * Manages roles and their operation rights. A tree groups roles under branch-type nodes, a popup
 * panel inserts, edits, copy-inserts or deletes a role, and a checkbox grid shows and saves the
 * rights of each menu. Selecting a role node stores its id in hidRolesNo, then InitGrant fills the
 * module dropdown and InitRight builds the rights table through GetTable. The AjaxPro methods
 * SaveRights, IsHaveRole and GetChildModules give client script the same data and save path
 * without a full postback. State shared between requests lives in hidden fields: hidRolesNo is the
 * current role, hidTic marks Modify or Copy mode, hidParentRole holds a branch code and hidIsSave
 * flags unsaved rights. Before rendering, rows are removed or reduced by business type, system
 * values and access authorization, and both the server table and GetChildModules apply these
 * rules.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
public partial class ProCode_Adm_Role : BasePage
{
    // 角色权限管理
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so client script can call the methods marked
        // AjaxPro.AjaxMethod on this page type.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_Role), this.Page);
        if (!IsPostBack)
        {
            
            // The client checks are attached only on the first load. Control attributes are kept
            // in view state, so they stay in place on later postbacks.
            btnSave1.Attributes.Add("onclick", "if(!SaveCheck()) return false;");
            // RunCheck receives the client id of hidRolesNo, so the script can block Modify, Copy
            // and rights-copy while no role is selected.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + this.hidRolesNo.ClientID + "')) return false;");
            btnCopy.Attributes.Add("onclick", "if(!RunCheck('" + this.hidRolesNo.ClientID + "')) return false;");
            btnGrintCoty.Attributes.Add("onclick", "if(!RunCheck('" + this.hidRolesNo.ClientID + "')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheckDelect('" + this.hidRolesNo.ClientID + "')) return false;");
            // Both client ids are joined with a comma into one string argument, so CopySaveCheck
            // must split it itself.
            btnCopySave.Attributes.Add("onclick", "if(!CopySaveCheck('" + this.hidRolesNo.ClientID + "," + hidSelectRoleId.ClientID + "')) return false;");

            // An empty selNode builds the full tree with no branch preferred.
            BindTree("");
            // The select-all box stays disabled until InitRight has rendered rights for a role.
            cbAll.Enabled = false;
        }
        else
        {
            // 防止双击树节点出错
            if (Request.Params.Get(postEventSourceID) == "ctl00$MPContent$TVRoles" && ddlMoudle.DataSource == null && TVRoles.SelectedNode != null
                 && this.hidRolesNo.Text.Trim() == TVRoles.SelectedValue.ToString())
            {
                // The rights grid is made of dynamic controls that view state does not restore.
                // When the tree posts back while the same role stays selected, SelectedNodeChanged
                // does not fire, so the grid is rebuilt here. The DataSource null test means the
                // dropdown has not yet been bound in this request.
                ddlMoudle_SelectedIndexChanged(sender, e);
            }
        }
        // Registered on every request because each postback re-renders the page and the panel
        // heights have to be set again on the client.
        RegisterJs("SetDivHegith(2, '', 'divRight1');SetDivHegith(2, '', 'divRight');$('#rightList').height($('#divRight1').height() - 20);SetDivTreeHeightIn5();",
            this.Page);
    }

    // 新增角色
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Clearing hidRolesNo is what makes btnSave_Click take its insert branch.
        lblRolesTitle.Text = "角色新增";
        hidRolesNo.Text = "";
        txtRoleNO.Text = "";
        txtRoleName.Text = "";
        txtMemo.Text = "";
        // hidParentRole holds the branch code of the selected branch node, or the parent branch of
        // a selected role, so the new role starts in that branch.
        if (this.hidParentRole.Text.Trim() != "")
        {
            radioBranch.SelectedValue = this.hidParentRole.Text;
        }
        else
        {
            // With the root or no node selected, the user picks the branch.
            radioBranch.Enabled = true;
        }
        txtRoleNO.Enabled = true;
        chkInsert.Checked = true;
        txtRoleNO.Focus();
        // An empty hidTic means neither Modify nor Copy, which matches the insert branch of the
        // save.
        hidTic.Text = ""; 
        chkInsert.Enabled = true;
        chkInsert.Checked = true;
        // Any existing overlay is removed before pnlInsert opens, so two overlays never stack.
        RegisterJs2("clsInsertopenDiv", "$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }

    // 修改角色
    protected void btnModify_Click(object sender, EventArgs e)
    {
        hidTic.Text = "";
        lblRolesTitle.Text = "角色修改";
        string rolesNo = hidRolesNo.Text.Trim();
        // Rows[0] requires SelectRole to return at least one row for the id in hidRolesNo.
        DataTable dtTable = _objRole.SelectRole(rolesNo);
        txtRoleNO.Text = dtTable.Rows[0]["role_id"].ToString();
        txtRoleName.Text = dtTable.Rows[0]["role_name"].ToString();
        radioBranch.SelectedValue = dtTable.Rows[0]["branch"].ToString();
        txtMemo.Text = dtTable.Rows[0]["memo"].ToString();
        // In edit mode the branch and the id are locked, so Update changes only the name and the
        // memo.
        radioBranch.Enabled = false;
        txtRoleNO.Enabled = false;
        txtRoleName.Focus();
        chkInsert.Enabled = false;
        chkInsert.Checked = false;
        // "Modify" tells btnSave_Click to call Update instead of inserting.
        hidTic.Text = "Modify";
        // hidRolesNo must stay non-empty here, otherwise btnSave_Click would treat the save as a
        // new role.
        hidRolesNo.Text = txtRoleNO.Text.Trim();
        // The dynamic rights grid is lost on this postback, so it is rebuilt only when the edited
        // role is still the selected tree node.
        if (hidRolesNo.Text.Trim() == TVRoles.SelectedValue.ToString()) {
            ddlMoudle_SelectedIndexChanged(sender, e);
        }
        RegisterJs2("clsModifyopenDiv", "openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }


    // 删除角色
    protected void btnDelect_Click(object sender, EventArgs e)
    {
        string rolesNo = hidRolesNo.Text.Trim();
        // The branch is read before the delete, so the tree can still be rebuilt around that
        // branch after the role is gone.
        string brande = _objRole.SelectBranchByRoleId(rolesNo);
        if (!string.IsNullOrEmpty(rolesNo))
        {
            // 有无人，有权限
            if (!_objRole.ExistsRoleByRoleId(rolesNo))
            {
                // Reached only when no user is assigned to the role. A count above zero from the
                // delete means success.
                int cot = _objRole.DelectRightByRole(rolesNo);
                if (cot > 0)
                {
                    Alert("角色删除成功！", this.Page);
                }
                else
                {
                    Alert("角色删除失败！", this.Page);
                }
            }
            else
            {
                Alert("该角色已经分配用户，不允许删除！", this.Page);
            }

            // The tree is rebuilt whatever the outcome, so it always reflects the database.
            BindTree(brande);
        }
    }

    // 复制新增角色
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        hidTic.Text = "";
        lblRolesTitle.Text = "复制新增角色";
        string rolesNo = hidRolesNo.Text.Trim();
        DataTable dtTable = _objRole.SelectRole(rolesNo);
        txtRoleNO.Text = dtTable.Rows[0]["role_id"].ToString();
        txtRoleName.Text = dtTable.Rows[0]["role_name"].ToString();
        radioBranch.SelectedValue = dtTable.Rows[0]["branch"].ToString();
        txtMemo.Text = dtTable.Rows[0]["memo"].ToString();
        radioBranch.Enabled = false;
        // Unlike Modify, the id box stays editable so the user can type the new role's id, while
        // hidRolesNo keeps the source role's id.
        txtRoleNO.Enabled = true;
        chkInsert.Enabled = false;
        chkInsert.Checked = false;
        txtRoleNO.Focus();
        // In "Copy" mode btnSave_Click inserts txtRoleNO as a new role with the rights of the role
        // in hidRolesNo.
        hidTic.Text = "Copy";
        if (hidRolesNo.Text.Trim() == TVRoles.SelectedValue.ToString())
        {
            ddlMoudle_SelectedIndexChanged(sender, e);
        }
        RegisterJs2("clsModifyopenDiv", "openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }


    // 权限复制
    protected void btnGrintCoty_Click(object sender, EventArgs e)
    {
        if ((this.hidRolesNo.Text.Trim()) != "")
        {
            // Binds gvRoleGrant to the other roles of the same branch, which are the candidates to
            // copy rights from.
            RoleGrantBind();
            if (hidRolesNo.Text.Trim() == TVRoles.SelectedValue.ToString())
            {
                ddlMoudle_SelectedIndexChanged(sender, e);
            }
            // Reads the DataTable that RoleGrantBind set as the grid's source in this same
            // request.
            if (((DataTable)this.gvRoleGrant.DataSource).Rows.Count > 0)
            {
                // The copy panel opens only when at least one candidate role exists.
                RegisterJs2("clsModifyopenDiv", "openDiv('" + pnlCopy.ClientID + "');", this.Page);
            }
            else
            {
                Alert("目前此类型角色下没有其它角色可以进行权限复制.", this.Page);
            }
        }
    }

    // 权限复制保存
    protected void btnCopySave_Click(object sender, EventArgs e)
    {
        try
        {
            // copyNo is the role whose rights are copied and hidRolesNo is the role that receives
            // them. Nothing is copied unless both are non-empty.
            string copyNo = this.hidSelectRoleId.Text.Trim();
            if (!string.IsNullOrEmpty(copyNo))
            {
                if (!string.IsNullOrEmpty(this.hidRolesNo.Text.Trim()))
                {
                    // A null result means the source role has no rights, so no copy is attempted.
                    if (_objRole.SelectGrantRightByRoleId(copyNo) != null)
                    {
                        // 更新权限
                        bool flag = _objRole.CopyGrantRight(copyNo, this.hidRolesNo.Text.Trim()); //  修改权限
                        if (flag)
                        {
                            Alert("复制权限成功", this.Page);
                        }
                        else
                        {
                            Alert("复制权限失败", this.Page);
                        }
                    }
                    else
                    {
                        Alert("选择的角色没有权限，请重新选择", this.Page);
                    }
                    // The tree is rebuilt around the target role's branch.
                    string branch2 = _objRole.SelectBranchByRoleId(this.hidRolesNo.Text.Trim());
                    BindTree(branch2);
                }
            }
            // Registered even when nothing was copied, so the overlay always closes and
            // SelectLastRole runs on the client.
            RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();SelectLastRole();", this.Page);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    //保存
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // An empty hidRolesNo means insert, set by btnInsert_Click. Otherwise hidTic chooses
        // between Modify and Copy.
        if (hidRolesNo.Text.Trim() == "")
        {
            t_sys_role roleInfo = new t_sys_role();
            roleInfo.role_id = txtRoleNO.Text.Trim();

            if (TVRoles.SelectedNode == null)
            {
                roleInfo.branch = this.radioBranch.SelectedValue.Trim();
            }
            else
            {
                roleInfo.branch = TVRoles.SelectedNode.Value;
                radioBranch.Enabled = false;
            }

            // The stored branch is the radio selection, which btnInsert_Click preset from
            // hidParentRole when a branch was selected.
            roleInfo.branch = radioBranch.SelectedValue.Trim();
            roleInfo.role_name = txtRoleName.Text.Trim();
            roleInfo.memo = txtMemo.Text.Trim();

            // Role ids must be unique. On a clash the popup is reopened with the id cleared and
            // the branch editable, and the save stops.
            DataTable dtTable = _objRole.SelectRole(txtRoleNO.Text.Trim());
            if (dtTable.Rows.Count > 0)
            {
                Alert("存在相同编码的角色，请重新输入！", this.Page);

                RegisterJs2("goonInsert", "$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
                txtRoleNO.Text = "";
                txtRoleNO.Focus();
                radioBranch.Enabled = true;
                return;
            }

            //新角色名称不能相同
            if (_objRole.ExistRoleName(txtRoleName.Text.Trim()))
            {
                // Role names must also be unique across all roles, not only within one branch. The
                // popup reopens with the name cleared.
                Alert("已存在相同角色名称的角色，请重新输入！", this.Page);

                RegisterJs2("goonInsert", "$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
                txtRoleName.Text = "";
                txtRoleName.Focus();
                radioBranch.Enabled = true;
                return;
            }

            // Only a positive insert count counts as success. The tree is rebuilt, the new role's
            // rights grid is loaded, and both hidden ids are set to the new id.
            if (_objRole.InsertRole(roleInfo) > 0)
            {
                string branch = _objRole.SelectBranchByRoleId(txtRoleNO.Text.Trim());
                BindTree(branch);

                InitGrant(txtRoleNO.Text.Trim());
                hidRolesNo.Text = txtRoleNO.Text.Trim();
                hidLastRoleId.Value = txtRoleNO.Text.Trim();
                Alert("角色新增成功", this.Page);
            }
        }
            // 修改。复制权限
        else
        {
            // 修改、保存角色
            t_sys_role roleInfo = new t_sys_role();
            // Modify and Copy both build the record from the popup. Copy uses it as the new role
            // and Modify as the updated one.
            roleInfo.role_id = txtRoleNO.Text.Trim();
            roleInfo.role_name = txtRoleName.Text.Trim();
            roleInfo.branch = this.radioBranch.SelectedValue.ToString(); 
            roleInfo.memo = txtMemo.Text;

            // 修改角色功能的时候
            if (this.hidTic.Text.Trim() == "Modify")
            {
                // Only a positive update count shows a message.
                if (_objRole.Update(roleInfo) > 0)
                {
                    Alert("角色修改成功", this.Page);
                }
            }
            else if (this.hidTic.Text.Trim() == "Copy")
            {
                // 判断是否有相同的角色了
                DataTable dtTable1 = _objRole.SelectRole(txtRoleNO.Text.Trim());
                // A copy proceeds only when the typed id is not taken. hidRolesNo still holds the
                // source id and txtRoleNO is the new one.
                if (dtTable1.Rows.Count <= 0)
                {
                    //Insert 新角色
                    bool flag = _objRole.InsetCopyGrantRight(roleInfo, this.hidRolesNo.Text.Trim(), txtRoleNO.Text.Trim());//  插入角色及权限

                    if (flag)
                    {
                        Alert("复制新增成功！", this.Page);
                    }
                    else
                    {
                        Alert("复制新增失败！", this.Page);
                    }
                }
                else
                {
                    Alert("已有新角色，请重新选择", this.Page);
                }
            }

            //重新刷新TVRoles 树
            string branch = _objRole.SelectBranchByRoleId(txtRoleNO.Text.Trim());
            // After a Copy this rebuilds around the new role, since txtRoleNO holds its id.
            BindTree(branch);
            InitGrant(txtRoleNO.Text.Trim());
        }
        // Saved on every path so client script can reselect the role that was just saved.
        hidLastRoleId.Value = txtRoleNO.Text.Trim();
        // chkInsert is unchecked and disabled in Modify and Copy, so this continue-adding path
        // follows only an insert with the box left checked.
        if (chkInsert.Checked)
        {
            // 如果保存后，继续添加时的执行方法：
            RegisterJs2("goonInsert", "$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);

            lblRolesTitle.Text = "角色新增";
            this.hidRolesNo.Text = "";
            this.txtRoleNO.Text = "";
            this.txtRoleName.Text = "";
            this.txtMemo.Text = "";
            this.radioBranch.Enabled = true;
            this.txtRoleNO.Enabled = true;
            this.chkInsert.Checked = true;
            this.txtRoleNO.Focus();
            this.hidTic.Text = "";
        }
        else
        {
            // The saved role becomes the current role, and the client reselects it in the tree.
            this.hidRolesNo.Text = this.txtRoleNO.Text.Trim();
            RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();SelectLastRole();", this.Page);
        }
    }

    //取消
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Closing the panel does not rebuild the tree, but the dynamic rights grid must be rebuilt
        // for the current role.
        RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();CloseDiv();", this.Page);
        InitGrant(hidRolesNo.Text.Trim());
    }
    // 取消
    protected void btnCopyClose_Click(object sender, EventArgs e)
    {
        // Closes the rights-copy panel and its overlay on the client.
        RegisterJs2("clsModifyopenDiv", "$('#BigDiv').remove();CloseDiv();", this.Page);
    }

    /// <summary>
    ///　角色树
    /// </summary>
    protected void TVRoles_SelectedNodeChanged(object sender, EventArgs e)
    {
        // hidIsSave "1" flags unsaved rights edits for the previously selected role. They are
        // saved first, while hidRolesNo still names that role, so this must run before hidRolesNo
        // is cleared.
        if (hidIsSave.Text.Trim() == "1")
        {
            btnSaves_Click(sender, e);
            hidIsSave.Text = "";
        }
        // Cleared so that selecting a branch or the root leaves no current role behind.
        hidRolesNo.Text = ""; // 对应的roleI

        // 树节点的深度为2的时候调用方法（即选择角色的时候）
        if (TVRoles.SelectedNode.Depth == 2)
        {
            // 有子节点的时候，把RoleId赋值
            if (this.TVRoles.SelectedNode.ChildNodes != null)
            {
                // ChildNodes的父節點的Depth=1
                hidRolesNo.Text = TVRoles.SelectedNode.Value;
            }
            // 父节点不为空
            this.hidParentRole.Text = TVRoles.SelectedNode.Parent.Value;
            // Depth 0 is the root, depth 1 a branch and depth 2 a role. Only a role loads a module
            // list and a rights grid.
            InitGrant(hidRolesNo.Text.Trim());
        }
        else if (TVRoles.SelectedNode.Parent != null)
        {
            // 父节点不为空
            hidParentRole.Text = TVRoles.SelectedNode.Value;
        }
        else
        {
            // Selecting the root clears the preset branch, and a new role's branch can then be
            // chosen freely.
            hidParentRole.Text = "";
            radioBranch.Enabled = true;
        }

        // 全选，取消全选
        this.cbAll.Checked = false;

        // Select-all makes sense only when a role's rights are shown.
        if (TVRoles.SelectedNode.Depth < 2)
        {
            this.cbAll.Enabled = false;
        }
        else
        {
            this.cbAll.Enabled = true;
        }

        // Calls the client getSel function after every node change.
        RegisterJs2("getsel", "getSel();", this.Page);
    }

    // 模塊 
    protected void ddlMoudle_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The leading "%%" entry added by InitGrant, labelled as all, is passed through like any
        // other module id.
        InitRight(hidRolesNo.Text.Trim(), ddlMoudle.SelectedValue);
        cbAll.Checked = false;
    }

    // 权限保存
    protected void btnSaves_Click(object sender, EventArgs e)
    {
        // Saving needs both a current role and a bound module list. Otherwise nothing happens.
        if (string.IsNullOrEmpty(hidRolesNo.Text.Trim()) || ddlMoudle.SelectedItem == null)
        {
            return;
        }
        // IDS carries the checked tokens and IDSNO the unchecked ones, each as a comma-separated
        // list.
        string IdsHava = IDS.Text;
        string IdsNo = IDSNO.Text;
        string[] haveRoles = IdsHava.Split(',');
        string[] noRoles = IdsNo.Split(',');

        // GetHasRight merges both lists under each key. For example, IDS "A_1,A_2" with IDSNO
        // "A_3" gives htable["A"] = "1,2,-3".
        Hashtable htable = new Hashtable();
        GetHasRight(htable, haveRoles, true);
        GetHasRight(htable, noRoles, false);
        // The table is empty when no token has exactly one underscore, for example when both
        // fields are empty, because "".Split gives one empty string. The grid is then redrawn and
        // an alert is shown.
        if (htable.Count < 1)
        {
            InitRight(hidRolesNo.Text.Trim(), ddlMoudle.SelectedValue);
            Alert("没有权限设置！", this.Page);
            return;
        }

        // A positive result from SetRight is success, and clearing hidIsSave stops the next node
        // change from saving again.
        int num = _objRole.SetRight(htable, hidRolesNo.Text.Trim());
        try
        {

            if (num > 0)
            {
                Alert("权限保存成功！", this.Page);
                hidIsSave.Text = "";
            }
            else
            {
                Alert("权限保存失败！", this.Page);
            }
        }
        catch (Exception error)
        {
            throw error;
        }
        // Rebuilt after every save so the grid reflects the stored rights.
        InitRight(hidRolesNo.Text.Trim(), ddlMoudle.SelectedValue); // 保存后刷新页面

    }

    /// <summary>
    /// The Ajax counterpart of btnSaves_Click. The role and token lists come as arguments and the
    /// result is a JavaScript object literal in a string: success true, or false with the status
    /// number or the exception message.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string SaveRights(string strRoleId, string strRights, string strNoRights)
    {
        try
        {
            if (string.IsNullOrEmpty(strRoleId.Trim()))//没有选中角色时retrun
            {
                return "{success:false,msg:'角色为空!'}";
            }
            string[] haveRights = strRights.Split(',');
            string[] noRights = strNoRights.Split(',');
            Hashtable htable = new Hashtable();
            GetHasRight(htable, haveRights, true);
            GetHasRight(htable, noRights, false);
            int status = _objRole.SetRight(htable, strRoleId);

            if (status > 0)
            {
                return "{success:true}";
            }
            else
            {
                return string.Format("{{success:false,msg:'{0}'}}", status);
            }
        }
        catch (Exception ex)
        {
            return string.Format("{{success:false,msg:'{0}'}}", ex.Message);
        }
    }
    /// <summary>
    /// 刷新roleid是否存在
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string IsHaveRole(string strRole)
    {

        // Client script uses this to test whether a role id is taken. It returns "1" when
        // SelectRole yields rows and "0" for a null or empty table.
        DataTable dtTable = _objRole.SelectRole(strRole);
        if (dtTable != null && dtTable.Rows.Count > 0)
        {
            return "1";
        }
        return "0";
    }

    #region 方法

    /// <summary>
    /// 绑定角色树
    /// </summary>
    /// <param name="selNode"></param>
    private void BindTree(string selNode)
    {
        //删除结点
        TVRoles.Nodes.Clear();

        string fName = "";
        string branch = "";
        // Each row of SelectBranch with a non-empty branch code becomes a depth-1 node under a
        // single root.
        DataTable branchInfo = _objRole.SelectBranch(); // 机构类型
        DataTable dtRoles = null;
        bool hasSel = true;

        if (branchInfo != null)
        {
            // The root's value is empty, and TVRoles_SelectedNodeChanged relies on its missing
            // parent to recognise it.
            TreeNode tNode = new TreeNode("角色", "");
            tNode.Expanded = true;
            foreach (DataRow branchRow in branchInfo.Rows)
            {
                TreeNode fnode = new TreeNode();
                if (!branchRow["branch"].ToString().Trim().Equals(""))
                {
                    branch = branchRow["branch"].ToString().Trim();
                    // Maps branch codes 1 to 7 to their display labels.
                    switch (branch)
                    {
                        case "1":
                            fName = "总部";
                            break;
                        case "2":
                            fName = "区域";
                            break;
                        case "3":
                            fName = "自营店";
                            break;
                        case "4":
                            fName = "加盟店(强加盟)";
                            break;
                        case "5":
                            fName = "商场专柜";
                            break;
                        case "6":
                            fName = "配送中心";
                            break;
                        case "7":
                            fName = "加盟总部/加盟商(弱加盟)";
                            break;
                        default:
                            break;

                    }
                    fnode.Text = fName;
                    // The node value is the raw branch code. It later becomes hidParentRole and
                    // presets radioBranch.
                    fnode.Value = branchRow["branch"].ToString().Trim();//Type_id 客户端树节点的对应的值
                    tNode.ChildNodes.Add(fnode);
                    // Roles of the branch are added as depth-2 children, each carrying its role_id
                    // as value.
                    dtRoles = _objRole.SelectRoleByBranch(branch);
                    AddChilNode(fnode, dtRoles, hasSel, selNode);
                }
                if (selNode == "")
                {
                    fnode.Expanded = true;
                }
                else
                {
                    fnode.Expanded = true;
                }
            }
            tNode.Selected = hasSel ? false : true;
            this.TVRoles.Nodes.Add(tNode);

        }
    }

    /// <summary>
    /// 加载机构节点下的角色节点
    /// </summary>
    private void AddChilNode(TreeNode fnode, DataTable dt, bool hasSel, string selNode)
    {
        foreach (DataRow rows in dt.Rows)
        {
            TreeNode child = new TreeNode();
            // The node shows "[id]name", and its value is the bare role_id that becomes hidRolesNo
            // when selected.
            child.Text = "[" + rows["role_id"].ToString().Trim() + "]" + rows["role_name"].ToString().Trim();
            child.Value = rows["role_id"].ToString().Trim();
            if (rows["branch"].ToString().Trim().Equals(selNode))
            {
                hasSel = true;
            }
            fnode.ChildNodes.Add(child);
            fnode.Expanded = true;
        }
    }

    /// <summary>
    /// 初始化权限设置
    /// </summary>
    private void InitGrant(string roleId)
    {
        // 初始化功能模块
        DataTable dt = _objRole.SelectRoleMouduleByRoleId(roleId); // 当前角色功能
        // 盛行2-没有习惯之家权限
        if (dt != null)
        {
            // When IsWx3 is true, the first row with menu_id W000 is dropped from the module list.
            if (_operGrant.IsWx3())
            {
                var rows = dt.Select("menu_id = 'W000'");
                if (rows != null && rows.Count() > 0)
                {
                    dt.Rows.Remove(rows[0]);
                }
            }
        }
        // With no data an empty table with the two bound columns is built, so the "all" entry can
        // still be added.
        if (dt == null)
        {
            dt = new DataTable();
            dt.Columns.Add("menu_id");
            dt.Columns.Add("menu_name");
        }
        // The "%%" row is inserted at index 0 so the dropdown selects it after binding, and the
        // first InitRight call covers every module.
        DataRow blankRow = dt.NewRow();
        blankRow["menu_id"] = "%%";
        blankRow["menu_name"] = "全部";
        dt.Rows.InsertAt(blankRow, 0);
        ddlMoudle.DataSource = dt;
        ddlMoudle.DataValueField = "menu_id";
        ddlMoudle.DataTextField = "menu_name";
        ddlMoudle.DataBind();

        // 根据功能模块初始化 操作权限
        InitRight(roleId, ddlMoudle.SelectedValue);
    }

    /// <summary>
    /// 初始化操作权限
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="moudle"></param>
    private void InitRight(string roleId, string moudle)
    {
        // Both containers are cleared, because dynamic controls would otherwise pile up, and the
        // header is added back each time.
        this.divRight.Controls.Clear();
        this.divHead.Controls.Clear();
        this.divHead.Controls.Add(GetHeadTable());
        // Each row describes one menu: menu_type MODU marks a top module, grantN = "1" means right
        // N can be given, and gN = "1" means the role already has it.
        DataTable dt = _objRole.GetRightByRoleAndMoudle(roleId, moudle); // 获取角色的权限

        if (dt != null)
        {
            // 如果是微微3.0及以上版本，不显示习惯之家
            if (_operGrant.IsWx3())
            {
                // Here every row starting with W is removed, not only the W000 module row that
                // InitGrant drops.
                var rows = dt.Select("menu_id like 'W%'");
                if (rows != null && rows.Count() > 0)
                {
                    foreach (var r in rows)
                    {
                        dt.Rows.Remove(r);
                    }
                }
            }
            // Business type "1" drops J7-prefixed rows. Type "2" drops J3-prefixed rows and four
            // listed ids. GetChildModules applies the same rule.
            string businessType = GVar.business_type;
            if (businessType == "1")
            {
                var rows = dt.Select("menu_id like 'J7%'");
                if (rows != null && rows.Count() > 0)
                {
                    foreach (var r in rows)
                    {
                        dt.Rows.Remove(r);
                    }
                }
            }
            else if (businessType == "2")
            {
                var rows = dt.Select("menu_id like 'J3%' or  menu_id  in ('7107','7205','D220','D222') "); 
                if (rows != null && rows.Count() > 0)
                {
                    foreach (var r in rows)
                    {
                        dt.Rows.Remove(r);
                    }
                }
            }

            // A missing syz_yzf value counts as "0", which removes the row with menu_id 4206.
            string syz_yzf = PubClass.GetSystemValue("syz_yzf");
            if (string.IsNullOrEmpty(syz_yzf))
            {
                syz_yzf = "0";
            }
            if (syz_yzf == "0")
            {
                DataRow[] drs = dt.Select("menu_id='4206'");
                if (drs != null && drs.Count() > 0)
                {
                    dt.Rows.Remove(drs[0]);
                }
            }

            //成本调价按钮控制
            string enable_scale = PubClass.GetSystemValue("enable_scale", "0");
            // Removes at most the first two matching rows, which covers both ids when each occurs
            // once.
            if (enable_scale == "0")
            {
                DataRow[] args = dt.Select(" (menu_id = 'G130' or menu_id = 'G134' )");
                if (args != null)
                {
                    if (args.Count()>0)
                    {
                        dt.Rows.Remove(args[0]);
                    }
                    if (args.Count() > 1)
                    {
                        dt.Rows.Remove(args[1]);
                    }
                }
            }

            // Select-all is enabled only when rows were returned. A null result leaves the grid
            // empty and the box disabled.
            divRight.Controls.Add(GetTable(dt, roleId));
            cbAll.Enabled = true;
        }
        else
        {
            cbAll.Enabled = false;
        }
    }

    #region 操作权限的http控件

    /// <summary>
    /// The header sits in divHead and the body rows in divRight, so each GetHeadTable call builds
    /// one single-row table.
    /// </summary>
    private HtmlTable GetHeadTable()
    {
        HtmlTable tb = new HtmlTable();

        tb.Attributes.Add("width", "100%");
        tb.Attributes.Add("cellpadding", "0");
        tb.Attributes.Add("cellspacing", "0");

        tb.Rows.Add(GetHeaderRow());

        return tb;
    }

    /// <summary>
    ///
    ///　顶部表头
    /// </summary>
    /// <returns></returns>
    private HtmlTableRow GetHeaderRow()
    {
        // Column order must match GetTable's checkbox columns: rights 0 to 7, then 9 and 12. Right
        // 8 has no column.
        HtmlTableRow tr = GetRow(new HtmlTableCell[]
                                    {
                                        GetFirstHeaderTextCell("　功能模块"),
                                        GetHeaderTextCell("打开"),
                                        GetHeaderTextCell("编辑"),
                                        GetHeaderTextCell("删除"),
                                        GetHeaderTextCell("审核"),
                                        GetHeaderTextCell("设置"),
                                        GetHeaderTextCell("打印输出"),
                                        GetHeaderTextCell("导出数据"),
                                        GetHeaderTextCell("改价"),
                                        GetHeaderTextCell("模板设置"),
                                        GetHeaderTextCell("终止"),
                                    }, "");
        tr.Attributes.Add("style", "font-weight:bold");
        return tr;
    }

    /// <summary>
    /// 表头格式
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private HtmlTableCell GetHeaderTextCell(string value)
    {
        HtmlTableCell hcell = GetCell();
        hcell.InnerText = value;
        hcell.Attributes.Add("class", "roleTb");
        return hcell;
    }
    /// <summary>
    /// The base for every cell: 70 pixels wide and centered. The callers override the width or
    /// alignment for the name column.
    /// </summary>
    private HtmlTableCell GetCell()
    {
        HtmlTableCell cell = new HtmlTableCell();
        cell.Attributes.Add("width", "70");
        cell.Attributes.Add("align", "center");
        return cell;
    }

    /// <summary>
    /// 权限设置
    /// </summary>
    /// <param name="dt"></param>
    /// <param name="roleId"></param>
    /// <returns></returns>
    private HtmlTable GetTable(DataTable dt, string roleId)
    {
        HtmlTable tb = new HtmlTable();

        tb.Attributes.Add("border", "0px");
        tb.Attributes.Add("width", "100%");
        tb.Attributes.Add("cellpadding", "0");
        tb.Attributes.Add("cellspacing", "0");
        // With no rows an empty but styled table is returned.
        if (dt == null || dt.Rows.Count < 1)
        {
            return tb;
        }
        // The role's branch code. "1" relaxes the restriction on rights starting with 7 below.
        string brathc = _objRole.SelectBranchByRoleId(roleId);// 角色类型(去掉加盟店，自营店，加盟总部对应的模块)
        // Each top module row gets a collapsible bar row, and its child rows are matched by the
        // first character of menu_id.
        DataRow[] menus = dt.Select(" menu_type = 'MODU' ");
        // record lets only the first module's child rows be rendered here. The other modules show
        // only their bar rows, and GetChildModules returns one module's child rows as a literal.
        int record = 0;

        bool isAccessible = false;
        // Rights starting with 7 that stay intact for a branch-"1" role when access is not
        // authorized. GetChildModules holds the same list.
        string[] storeRightStr = { "7000", "7108", "7109", "7118", "7121", "7122", "7206", "7222", "7401", "7402", "7403", "7701",
            "7702","7703","7704","7705","7706","7707", "7804", "7805","7806", "7807","7808", "7809",  "7810",
            "7811", "7812"};
        {
            AccessAuthorization bll = new AccessAuthorization();
            isAccessible = bll.IsAccessible();
        }

        foreach (var dr in menus)
        {
            string menuId = dr["menu_id"].ToString();
            if (!string.IsNullOrEmpty(menuId))
            {
                // The bar row has a module checkbox, checked when every matching row holds all
                // available rights. It also has one checkbox per right column, checked when every
                // matching row holds that right.
                tb.Rows.Add(GetBarRow(new HtmlTableCell[]
                                          {
                                              GetMenuCell(dr["menu_name"].ToString(), dr["menu_id"].ToString(), SetModuleDefaultCheck(dt, menuId, true)),
                                              GetBgCheckBoxCell("0", menuId, this.SetFunctionDefaultCheck(dt, menuId, "0")),
                                              GetBgCheckBoxCell("1", menuId, this.SetFunctionDefaultCheck(dt, menuId, "1")),
                                              GetBgCheckBoxCell("2", menuId, this.SetFunctionDefaultCheck(dt, menuId, "2")),
                                              GetBgCheckBoxCell("3", menuId, this.SetFunctionDefaultCheck(dt, menuId, "3")),
                                              GetBgCheckBoxCell("4", menuId, this.SetFunctionDefaultCheck(dt, menuId, "4")),
                                              GetBgCheckBoxCell("5", menuId, this.SetFunctionDefaultCheck(dt, menuId, "5")),
                                              GetBgCheckBoxCell("6", menuId, this.SetFunctionDefaultCheck(dt, menuId, "6")),
                                              GetBgCheckBoxCell("7", menuId, this.SetFunctionDefaultCheck(dt, menuId, "7")),
                                              GetBgCheckBoxCell("9", menuId, this.SetFunctionDefaultCheck(dt, menuId, "9")),
                                              GetBgCheckBoxCell("12", menuId, this.SetFunctionDefaultCheck(dt, menuId, "12")),
                                              }, dr["menu_id"].ToString()));

                if (record <= 0)
                {
                    record++;
                    // Child rows are all non-MODU rows with the same first character, so a module
                    // id starting with "A" collects every non-module row starting with "A".
                    string items = menuId.Substring(0, 1);
                    for (int ii = 0; ii < dt.Rows.Count; ii++)
                    {
                        DataRow dr1 = dt.Rows[ii];

                        if (dt.Rows[ii]["menu_type"].ToString().Trim() != "MODU" &&
                            dt.Rows[ii]["menu_id"].ToString().Trim().Substring(0, 1) == items)
                        {
                            // 盛行2 连锁没有网店管理
                            string gounp = menuId + "," + dr1["menu_id"].ToString();
                            // gounp joins module and menu ids as "module,menu". GetCheckBox splits
                            // it into the groupM and groupI attributes.
                            string Grantgounp = dr1["menu_id"].ToString();
                            // A row is reduced to open only when it is 7108 and the branch is not
                            // "1". It is also reduced when access is not authorized, this is not a
                            // demo, the id starts with 7, and either the branch is not "1" or the
                            // id is not in storeRightStr.
                            if ((("7108" == Grantgounp) && (!"1".Equals(brathc))) 
                                || (!isAccessible
                                   && !GVar.IsDemo && Grantgounp.StartsWith("7") 
                                    && (!"1".Equals(brathc) || !storeRightStr.Contains(Grantgounp))) )
                            {
                                // This changes dt in memory before the cells read grantN, so the
                                // reduced rights show as disabled images instead of checkboxes.
                                SetYXMenuGrant(dr1); // 设置权限，防止操作产生导致权限显示不正确
                            }
                            // For branch-"1" roles the label of menu 1214 is replaced in memory.
                            // The label includes &nbsp; entities, which GetChildModules strips
                            // from names.
                            if (Grantgounp == "1214" && "1".Equals(brathc))
                            {
                                dr1["menu_name"] = "&nbsp;自采商品审批&nbsp;";
                            }
                            // The child row's name attribute is the module id. The bar row passes
                            // the same id to ShowMoudle, so the client can fold the module's rows.
                            tb.Rows.Add(GetRow(new HtmlTableCell[]
                                                   {
                                                       GetFristCell(dr1["menu_name"].ToString(),
                                                                    gounp, this.SetModuleDefaultCheck(dt, Grantgounp, false)),
                                                       GetCheckBoxCell(dr1["grant0"].ToString(), gounp,
                                                                       dr1["g0"].ToString(), Grantgounp + "_grant0"),
                                                       GetCheckBoxCell(dr1["grant1"].ToString(), gounp,
                                                                       dr1["g1"].ToString(), Grantgounp + "_grant1"),
                                                       GetCheckBoxCell(dr1["grant2"].ToString(), gounp,
                                                                       dr1["g2"].ToString(), Grantgounp + "_grant2"),
                                                       GetCheckBoxCell(dr1["grant3"].ToString(), gounp,
                                                                       dr1["g3"].ToString(), Grantgounp + "_grant3"),
                                                       GetCheckBoxCell(dr1["grant4"].ToString(), gounp,
                                                                       dr1["g4"].ToString(), Grantgounp + "_grant4"),
                                                       GetCheckBoxCell(dr1["grant5"].ToString(), gounp,
                                                                       dr1["g5"].ToString(), Grantgounp + "_grant5"),
                                                       GetCheckBoxCell(dr1["grant6"].ToString(), gounp,
                                                                       dr1["g6"].ToString(), Grantgounp + "_grant6"),
                                                       GetImgCheckBoxCell(dr1["grant7"].ToString(), gounp,
                                                                          dr1["g7"].ToString(), Grantgounp + "_grant7"),
                                                       GetImgCheckBoxCell(dr1["grant9"].ToString(), gounp,
                                                                          dr1["g9"].ToString(), Grantgounp + "_grant9"),
                                                       GetImgCheckBoxCell(dr1["grant12"].ToString(), gounp,
                                                                          dr1["g12"].ToString(), Grantgounp + "_grant12"),
                                                   }, menuId));
                        }
                    }
                }

            }

        }
        return tb;
    }

    /// <summary>
    /// 设置模块是否全部选中
    /// </summary>
    /// <param name="dt"></param>
    /// <param name="menu_id"></param>
    /// <param name="isTopModule">是否顶层模块</param>
    /// <returns></returns>
    private bool SetModuleDefaultCheck(DataTable dt, string menu_id, bool isTopModule)
    {
        DataRow[] drs;
        // A top module matches every row sharing its first character. An item matches its own
        // menu_id exactly.
        if (isTopModule)
        {
            string topMenuId = menu_id.Substring(0, 1);
            drs = dt.Select(string.Format(" menu_id like '{0}%'", topMenuId));
        }
        else
        {
            drs = dt.Select(" menu_id = '" + menu_id + "'");
        }

        bool defaultCheck = true;
        // No matching rows gives false, so a module without rows starts unchecked.
        if (drs != null && drs.Length <= 0)
        {
            return false;
        }
        foreach (var dr in drs)
        {
            // Returns false as soon as a row has a right it can be given (grantN = 1) but not yet
            // held (gN not 1). For example, grant1 = 1 with g1 = 0 unchecks the box, while grant2
            // = 0 is ignored whatever g2 holds.
            if (
                (SIString.TryInt(dr["grant0"].ToString()) == 1 && SIString.TryInt(dr["g0"].ToString()) != 1) ||
                (SIString.TryInt(dr["grant1"].ToString()) == 1 && SIString.TryInt(dr["g1"].ToString()) != 1) ||
                (SIString.TryInt(dr["grant2"].ToString()) == 1 && SIString.TryInt(dr["g2"].ToString()) != 1) ||
                (SIString.TryInt(dr["grant3"].ToString()) == 1 && SIString.TryInt(dr["g3"].ToString()) != 1) ||
                (SIString.TryInt(dr["grant4"].ToString()) == 1 && SIString.TryInt(dr["g4"].ToString()) != 1) ||
                (SIString.TryInt(dr["grant5"].ToString()) == 1 && SIString.TryInt(dr["g5"].ToString()) != 1) ||
                (SIString.TryInt(dr["grant6"].ToString()) == 1 && SIString.TryInt(dr["g6"].ToString()) != 1) ||
                (SIString.TryInt(dr["grant7"].ToString()) == 1 && SIString.TryInt(dr["g7"].ToString()) != 1) ||
                (SIString.TryInt(dr["grant9"].ToString()) == 1 && SIString.TryInt(dr["g9"].ToString()) != 1)
            )
            {
                defaultCheck = false;
                break;
            }
        }
        return defaultCheck;
    }

    /// <summary>
    /// Column box for right grantNum: true only when every row sharing the module's first character
    /// has gN equal to 1. Availability in grantN is not taken into account.
    /// </summary>
    private bool SetFunctionDefaultCheck(DataTable dt, string topMenuId, string grantNum)
    {
        string topItem = topMenuId.Substring(0, 1);
        DataRow[] drs = dt.Select(string.Format(" menu_id like '{0}%'", topItem));
        bool defaultCheck = true;
        if (drs != null && drs.Length <= 0)
        {
            return false;
        }
        foreach (var dr in drs)
        {
            if (
                SIString.TryInt(dr["g" + grantNum].ToString()) != 1
                )
            {
                defaultCheck = false;
                break;
            }
        }
        return defaultCheck;
    }
    //设置营销模块权限
    private void SetYXMenuGrant(DataRow drGrant)
    {
        // Sets every right flag except grant0 to "0", so only open stays available. Only the
        // in-memory row changes here.
        drGrant.BeginEdit();
        drGrant["grant1"] = "0";//修改
        drGrant["grant2"] = "0";//删除
        drGrant["grant3"] = "0";//审核
        drGrant["grant4"] = "0";//设置
        drGrant["grant5"] = "0";//打印输出
        drGrant["grant6"] = "0";//导出数据
        drGrant["grant7"] = "0";//改价
        drGrant["grant8"] = "0";
        drGrant["grant9"] = "0";//模板设置
        drGrant["grant12"] = "0";//终止
        drGrant.EndEdit();
    }

    /// <summary>
    /// 获取子模块及子权限
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="moudleId"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetChildModules(string roleId, string moudleId)
    {
        // The first character of the trimmed module id selects the child rows, so an empty
        // moudleId makes Substring throw.
        moudleId = moudleId.Trim();
        string item = moudleId.Substring(0, 1);
        // Applies the same system-value, business-type and scale filters as InitRight, so the rows
        // returned agree with the server-rendered grid.
        DataTable dt = _objRole.GetRightByRoleAndMoudle(roleId, moudleId); // 先要查询对应功能的数据
        if (dt != null)
        {
            //syz_yzf  0 习惯之家UI控制屏蔽“CRM中心-营销管理-增值服务”菜单，
            string syz_yzf = PubClass.GetSystemValue("syz_yzf");
            if (string.IsNullOrEmpty(syz_yzf))
            {
                syz_yzf = "0";
            }
            if (syz_yzf == "0")
            {
                DataRow[] drs = dt.Select("menu_id='4206'");
                if (drs != null && drs.Count() > 0)
                {
                    dt.Rows.Remove(drs[0]);
                }
            }
            string businessType = GVar.business_type;
            if (businessType == "1")
            {
                var rows = dt.Select("menu_id like 'J7%'");
                if (rows != null && rows.Count() > 0)
                {
                    foreach (var r in rows)
                    {
                        dt.Rows.Remove(r);
                    }
                }
            }
            else if (businessType == "2")
            {
                var rows = dt.Select("menu_id like 'J3%' or  menu_id  in ('7107','7205','D220','D222') ");
                if (rows != null && rows.Count() > 0)
                {
                    foreach (var r in rows)
                    {
                        dt.Rows.Remove(r);
                    }
                }
            }
            string enable_scale = PubClass.GetSystemValue("enable_scale", "0");
            if (enable_scale == "0")
            {
                DataRow[] args = dt.Select(" (menu_id = 'G130' or menu_id = 'G134' )");
                if (args != null)
                {
                    if (args.Count() > 0)
                    {
                        dt.Rows.Remove(args[0]);
                    }
                    if (args.Count() > 1)
                    {
                        dt.Rows.Remove(args[1]);
                    }
                }
            }
        }

        // Access authorization is checked here as in GetTable, and the role's branch decides which
        // rights starting with 7 are reduced.
        bool isAccessible = false;

        {
            AccessAuthorization bll = new AccessAuthorization();
            isAccessible = bll.IsAccessible();
            string Brathc = _objRole.SelectBranchByRoleId(roleId);
            // When not authorized and not a demo, every row starting with 7 is reduced, except
            // storeRightStr ids for branch "1". Otherwise only 7108 is reduced, and only for
            // non-"1" branches.
            if (!isAccessible && !GVar.IsDemo)
            {

                //202006 这人安装之家模块必须直接开启，因为卡券的兑换只是在安装之家才面对客户。表现层的控制是为了防止客户端方便的导出，数据在服务端是可以导出的
                string[] storeRightStr = { "7000", "7108", "7109", "7118", "7121", "7122", "7206", "7222", "7401", "7402", "7403", "7701",
            "7702","7703","7704","7705","7706","7707", "7804", "7805","7806", "7807","7808", "7809",  "7810", "7811", "7812"};
                foreach (var row in dt.Select(" menu_id like '7%' "))
                {
                    if ("1".Equals(Brathc))
                    {
                        string groups = row["menu_id"].ToString().Trim();
                        if (storeRightStr.Contains(groups))
                        {
                            continue;
                        }
                    }
                    SetYXMenuGrant(row);//设置营销模块权限防止操作产生导致权限显示不正确
                }
            }
            else if (!"1".Equals(Brathc))
            {
                //非品牌商时屏蔽营销管理/他人安装的促销
                var dr = dt.Select(" menu_id like '7108' ").FirstOrDefault();
                if (dr != null)
                {
                    SetYXMenuGrant(dr);//设置营销模块权限防止操作产生导致权限显示不正确
                }
            }
            

            // Builds a JavaScript array literal by hand. Each child row becomes an object with
            // names, group ids, a checked flag and ten entries in grants, one for each right
            // column.
            StringBuilder sber = new StringBuilder();

            sber.Append("[");
            for (int ii = 0; ii < dt.Rows.Count; ii++)
            {
                DataRow dr = dt.Rows[ii];

                if (dt.Rows[ii]["menu_type"].ToString().Trim() != "MODU" &&
                    dt.Rows[ii]["menu_id"].ToString().Trim().Substring(0, 1) == item)
                {
                    string gounp = dr["menu_id"].ToString().Trim();
                    string grantName = dr["menu_name"].ToString().Trim().Replace("&nbsp;", "");

                    // The opening brace is passed as the {0} argument because a literal brace in a
                    // format string would have to be escaped.
                    sber.AppendFormat("{0}row_name:'{1}',menu_name:'{2}',groupM:'{3}',groupI:'{4}',checked:'{5}',grants:[", "{",
                                      moudleId,
                                      grantName,
                                      moudleId,
                                      gounp,
                                      SetModuleDefaultCheck(dt, gounp, false) ? "1" : "0"
                        );

                    // Each entry carries whether the right can be given (grant), the checkbox id
                    // used as rid on server-rendered boxes (cbId) and whether the role holds it
                    // (checked).
                    sber.AppendFormat("{0}id:'g0',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant0"].ToString().Trim(), gounp + "_grant0", dr["g0"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g1',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant1"].ToString().Trim(), gounp + "_grant1", dr["g1"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g2',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant2"].ToString().Trim(), gounp + "_grant2", dr["g2"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g3',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant3"].ToString().Trim(), gounp + "_grant3", dr["g3"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g4',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant4"].ToString().Trim(), gounp + "_grant4", dr["g4"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g5',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant5"].ToString().Trim(), gounp + "_grant5", dr["g5"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g6',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant6"].ToString().Trim(), gounp + "_grant6", dr["g6"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g7',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant7"].ToString().Trim(), gounp + "_grant7", dr["g7"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g9',grant:'{1}',cbId:'{2}',checked:'{3}'{4},", "{", dr["grant9"].ToString().Trim(), gounp + "_grant9", dr["g9"].ToString().Trim(), "}");
                    sber.AppendFormat("{0}id:'g12',grant:'{1}',cbId:'{2}',checked:'{3}'{4}", "{", dr["grant12"].ToString().Trim(), gounp + "_grant12", dr["g12"].ToString().Trim(), "}");

                    sber.Append("]},");
                }
            }

            // Drops the trailing comma after the last object. With no matching rows the last
            // character is "[", so the result is "[]".
            if (sber[sber.Length - 1].ToString().Equals(","))
            {
                sber.Remove(sber.Length - 1, 1);
            }
            sber.Append("]");
            return sber.ToString();
        }
    }

    private HtmlTableRow GetBarRow(HtmlTableCell[] cells, string menu)
    {
        HtmlTableRow tr = new HtmlTableRow();

        for (int i = 0; i < cells.Length; i++)
        {
            // Only the last cell gets the fold image. Its id, "img" followed by the module id,
            // pairs it with the ShowMoudle call on the same row.
            if (i == cells.Length - 1)
            {
                System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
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
    /// A layer-1 checkbox, which runs CheckMoudle when clicked, placed before the module name.
    /// </summary>
    private HtmlTableCell GetMenuCell(string value, string gounp, bool defaultCheck)
    {
        HtmlTableCell hcell = GetBgCell();
        hcell.Attributes.Add("align", "left");
        hcell.Attributes.Add("width", "150");
        HtmlInputCheckBox cb = GetCloCheckBox(gounp, 1);
        cb.Checked = defaultCheck;
        hcell.Controls.Add(cb);
        Literal ltr = new Literal();
        ltr.Text = value;
        hcell.Controls.Add(ltr);
        return hcell;
    }
    private HtmlTableCell GetBgCell()
    {
        HtmlTableCell hcell = GetCell();
        hcell.Attributes.Add("class", "roleTb");
        return hcell;
    }
    /// <summary>
    /// A hidden copy of the fold image. It takes layout space without being shown, so the last
    /// columns of child rows line up with the bar row.
    /// </summary>
    private HtmlImage GetImgCell()
    {
        HtmlImage img = new HtmlImage();
        img.Src = "~/Images/layout_button_ups.jpg";
        img.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
        return img;
    }
    /// <summary>
    /// grantGroup holds the right number and groupM the module id, which together let
    /// grantGroupClick find the right column within the module.
    /// </summary>
    private HtmlTableCell GetBgCheckBoxCell(string grantId, string groupM, bool defaultCheck)
    {
        HtmlTableCell hcell = GetBgCell();
        hcell.Attributes.Add("class", "roleTb");
        HtmlInputCheckBox checkBox = new HtmlInputCheckBox();
        checkBox.Checked = defaultCheck;
        checkBox.Attributes.Add("grantGroup", grantId);
        checkBox.Attributes.Add("groupM", groupM);
        checkBox.Attributes.Add("onclick", "grantGroupClick(this)");
        hcell.Controls.Add(checkBox);
        return hcell;
    }
    private HtmlTableCell GetFirstHeaderTextCell(string value)
    {
        HtmlTableCell hcell = GetCell();
        hcell.Attributes.Add("align", "left");
        hcell.Attributes.Add("width", "150");
        hcell.InnerText = value;
        hcell.Attributes.Add("class", "roleTb");
        return hcell;
    }

    /// <summary>
    /// The name attribute groups the row under its module for client-side folding.
    /// </summary>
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

    private HtmlTableCell GetFristCell(string value, string gounp, bool defaultCheck)
    {
        HtmlTableCell hcell = GetCell();
        hcell.Attributes.Add("align", "left");
        hcell.Attributes.Add("width", "150");
        // The indentation is set first. The checkbox and label added afterwards follow it, which
        // indents child names under the module.
        hcell.InnerHtml = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
        HtmlInputCheckBox cb = GetCloCheckBox(gounp, 2);
        cb.Checked = defaultCheck;
        hcell.Controls.Add(cb);
        Literal ltr = new Literal();
        ltr.Text = value;
        hcell.Controls.Add(ltr);
        return hcell;
    }

    private HtmlTableCell GetCheckBoxCell(string grant, string grounp, string right, string cbId)
    {
        HtmlTableCell hcell = GetCell();
        // A right that cannot be given shows as a disabled-checkbox image, so there is no input to
        // toggle.
        if (grant.Equals("1"))
        {
            hcell.Controls.Add(GetCheckBox(grant, grounp, right, cbId));
        }
        else
        {
            hcell.Controls.Add(GetDisableCb());
        }
        return hcell;
    }

    private HtmlTableCell GetImgCheckBoxCell(string grant, string grounp, string right, string cbId)
    {
        HtmlTableCell hcell = GetCell();
        if (grant.Equals("1"))
        {
            hcell.Controls.Add(GetCheckBox(grant, grounp, right, cbId));
        }
        else
        {
            hcell.Controls.Add(GetDisableCb());
        }
        // Same as GetCheckBoxCell, plus a hidden image so the last three columns match the bar
        // row's layout.
        hcell.Controls.Add(GetImgCell());
        return hcell;
    }

    /// <summary>
    /// Layer 1 boxes are module boxes, which run CheckMoudle. Layer 2 boxes are item boxes, which
    /// run CheckItems.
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

        // "A" sets only groupM. "A,B" sets groupM to A and groupI to B. Any other count of parts
        // sets neither.
        string[] group = grounp.Split(',');

        if (group.Length == 1)
        {
            cb.Attributes.Add("groupM", group[0].ToString());
        }
        else if (group.Length == 2)
        {
            cb.Attributes.Add("groupM", group[0].ToString());
            cb.Attributes.Add("groupI", group[1].ToString());
        }
        return cb;
    }

    /// <summary>
    /// An image shown instead of a checkbox where a right cannot be given.
    /// </summary>
    private Image GetDisableCb()
    {
        Image img = new Image();
        img.ImageUrl = "~/Images/sys_discheckbox.bmp";
        return img;
    }

    /// <summary>
    /// rid carries "menuId_grantN" for client script. checkOpen decides on the click, and a held
    /// right (right = "1") renders the box checked.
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

    #endregion

    /// <summary>
    /// 得到需要设置权限的hashtable
    /// </summary>
    /// <param name="htable"></param>
    /// <param name="rights"></param>
    /// <returns></returns>
    private Hashtable GetHasRight(Hashtable htable, string[] rights, bool flag)
    {
        // Each token splits on '_'. Only tokens with exactly two parts count, and their second
        // part is prefixed with "-" when flag is false. A repeated key gets its values appended
        // with commas, and the same Hashtable is returned.
        foreach (string u in rights)
        {
            string[] s = u.Split('_');

            if (s.Length == 2)
            {
                if (!flag)
                {
                    s[1] = "-" + s[1];
                }
                if (htable[s[0]] == null)
                {
                    htable.Add(s[0], s[1]);
                }
                else
                {
                    htable[s[0]] = htable[s[0]] + "," + s[1];
                }
            }
        }

        return htable;
    }

    /// <summary>
    /// 权限复制数据源绑定
    /// </summary>
    public void RoleGrantBind()
    {
        // Candidates come from SelectRole1, given the current role and its branch.
        string brathc = _objRole.SelectBranchByRoleId(hidRolesNo.Text.Trim());
        DataTable dtTable = _objRole.SelectRole1(hidRolesNo.Text.Trim(), brathc);
        gvRoleGrant.DataSource = dtTable;
        gvRoleGrant.DataBind();
    }
    #endregion

    /// <summary>
    /// Used only through IsWx3, which decides whether the W menus are hidden.
    /// </summary>
    private IOperGrantService _operGrant = new OperGrantService();

    /// <summary>
    /// 角色管理
    /// </summary>
    private SYSRoleBll _objRole = new SYSRoleBll();


}
