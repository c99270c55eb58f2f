<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_Role" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>角色管理</title></head>
<body>
<form id="form1" runat="server">
    <h3>角色管理</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TreeView ID="TVRoles" runat="server" OnSelectedNodeChanged="TVRoles_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server">删除</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <button type="button" id="btnGrintCoty" runat="server" OnServerClick="btnGrintCoty_Click">btnGrintCoty</button>
    <button type="button" id="btnSaves" runat="server" OnServerClick="btnSaves_Click">权限保存</button>
    <button type="button" id="btnReturn" runat="server">返回</button>
    <asp:TextBox ID="hidRolesNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentRole" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTic" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectRoleId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsSave" runat="server" Style="display: none" />
    <div>防止双击树节点出错：<asp:DropDownList ID="ddlMoudle" runat="server" OnSelectedIndexChanged="ddlMoudle_SelectedIndexChanged" AutoPostBack="True" /></div>
    <asp:CheckBox ID="cbAll" runat="server" Text="全选，取消全选" />
    <div id="divHead" runat="server" enableviewstate="false"></div>
    <div id="divRight" runat="server" enableviewstate="false"></div>
    <asp:TextBox ID="IDS" runat="server" />
    <asp:TextBox ID="IDSNO" runat="server" />
    <asp:Panel ID="pnlInsert" runat="server"></asp:Panel>
    <asp:Label ID="lblRolesTitle" runat="server"></asp:Label>
    <div>判断是否有相同的角色了：<asp:TextBox ID="txtRoleNO" runat="server" /></div>
    <div>新角色名称不能相同：<asp:TextBox ID="txtRoleName" runat="server" /></div>
    <asp:RadioButtonList ID="radioBranch" runat="server"><asp:ListItem Value="1">总部</asp:ListItem><asp:ListItem Value="2">区域</asp:ListItem><asp:ListItem Value="3">自营店</asp:ListItem><asp:ListItem Value="4">加盟店(强加盟)</asp:ListItem><asp:ListItem Value="5">商场专柜</asp:ListItem><asp:ListItem Value="6">配送中心</asp:ListItem><asp:ListItem Value="7">加盟总部/加盟商(弱加盟)</asp:ListItem></asp:RadioButtonList>
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave1" runat="server" Text="保存" />
    <input type="hidden" id="hidLastRoleId" runat="server" />
    <asp:Panel ID="pnlCopy" runat="server"></asp:Panel>
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <tc3:GridViewEx ID="gvRoleGrant" runat="server"></tc3:GridViewEx>
    <asp:Button ID="btnCopySave" runat="server" OnClick="btnCopySave_Click" Text="复制" />
    <asp:Button ID="btnCopyClose" runat="server" OnClick="btnCopyClose_Click" Text="复制" />
    <asp:Button ID="btnDelect" runat="server" OnClick="btnDelect_Click" Text="删除" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
</form>
</body>
</html>
