<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Title="角色管理" Inherits="ProCode_Adm_Role" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>角色管理</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TreeView ID="TVRoles" runat="server" OnSelectedNodeChanged="TVRoles_SelectedNodeChanged" />
    <div>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" style="display: none">删除</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <button type="button" id="btnGrintCoty" runat="server" OnServerClick="btnGrintCoty_Click">权限复制</button>
    <button type="button" id="btnSaves" runat="server" OnServerClick="btnSaves_Click">权限保存</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="hidRolesNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentRole" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTic" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectRoleId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsSave" runat="server" Style="display: none" />
    <div>模块：<asp:DropDownList ID="ddlMoudle" runat="server" OnSelectedIndexChanged="ddlMoudle_SelectedIndexChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbAll" runat="server" Text="全选" onclick="CheckAllRights(event.target)" /></div>
    <div id="divHead" runat="server" enableviewstate="false"></div>
    <div id="divRight" runat="server" enableviewstate="false"></div>
    <asp:TextBox ID="IDS" runat="server" Style="display: none" />
    <asp:TextBox ID="IDSNO" runat="server" Style="display: none" />
    <asp:Panel ID="pnlInsert" runat="server" Style="display: none">
    <h4><asp:Label ID="lblRolesTitle" runat="server">角色新增</asp:Label></h4>
    <div>角色编码：<asp:TextBox ID="txtRoleNO" runat="server" /></div>
    <div>角色名称：<asp:TextBox ID="txtRoleName" runat="server" /></div>
    <div>机构类型：<asp:RadioButtonList ID="radioBranch" runat="server"><asp:ListItem Value="1">总部</asp:ListItem><asp:ListItem Value="2">区域</asp:ListItem><asp:ListItem Value="3">自营店</asp:ListItem><asp:ListItem Value="4">加盟店(强加盟)</asp:ListItem><asp:ListItem Value="5">商场专柜</asp:ListItem><asp:ListItem Value="6">配送中心</asp:ListItem><asp:ListItem Value="7">加盟总部/加盟商(弱加盟)</asp:ListItem></asp:RadioButtonList></div>
    <div>备注：<asp:TextBox ID="txtMemo" runat="server" /></div>
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave1" runat="server" Text="保存" Style="display: none" />
    <input type="hidden" id="hidLastRoleId" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="取消" />
    </asp:Panel>
    <asp:Panel ID="pnlCopy" runat="server" Style="display: none">
    <h4><asp:Label ID="Label1" runat="server">从角色复制权限</asp:Label></h4>
    <tc3:GridViewEx ID="gvRoleGrant" runat="server" AutoGenerateColumns="False" data-selbox="hidSelectRoleId" data-selcol="0">
        <Columns>
            <tc3:BoundFieldEx ColName="role_id" DataField="role_id" HeaderText="角色编码" />
            <tc3:BoundFieldEx ColName="role_name" DataField="role_name" HeaderText="角色名称" />
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnCopySave" runat="server" OnClick="btnCopySave_Click" Text="保存" />
    <asp:Button ID="btnCopyClose" runat="server" OnClick="btnCopyClose_Click" Text="取消" />
    </asp:Panel>
    <asp:Button ID="btnDelect" runat="server" OnClick="btnDelect_Click" Text="删除" />
</asp:Content>
