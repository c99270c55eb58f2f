<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Title="自定义桌面" Inherits="ProCode_Adm_Customize" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>自定义桌面</h3>
    <asp:TextBox ID="IDS" runat="server" Style="display: none" />
    <asp:TextBox ID="IDSNO" runat="server" Style="display: none" />
    <asp:TreeView ID="TVRoles" runat="server" OnSelectedNodeChanged="TVRoles_SelectedNodeChanged" />
    <asp:Button ID="btnGrintCoty" runat="server" OnClick="btnGrintCoty_Click" Text="权限复制" />
    <asp:CheckBox ID="cbAll" runat="server" Text="全选" onclick="CheckAllRights(event.target)" />
    <div>模块：<asp:DropDownList ID="ddlMoudle" runat="server" OnSelectedIndexChanged="ddlMoudle_SelectedIndexChanged" AutoPostBack="True" /></div>
    <div id="divHead" runat="server" enableviewstate="false"></div>
    <div id="divRight" runat="server" enableviewstate="false"></div>
    <asp:TextBox ID="hidIsSave" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentRole" runat="server" Style="display: none" />
    <asp:TextBox ID="hidRolesNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectRoleId" runat="server" Style="display: none" />
    <asp:Panel ID="pnlCopy" runat="server" Style="display: none">
    <h4>从角色复制权限</h4>
    <tc3:GridViewEx ID="gvRoleGrant" runat="server" AutoGenerateColumns="False" data-selbox="hidSelectRoleId" data-selcol="0">
        <Columns>
            <tc3:BoundFieldEx ColName="role_id" DataField="role_id" HeaderText="角色编码" />
            <tc3:BoundFieldEx ColName="role_name" DataField="role_name" HeaderText="角色名称" />
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnCopySave" runat="server" OnClick="btnCopySave_Click" Text="保存" />
    <asp:Button ID="btnCopyClose" runat="server" OnClick="btnCopyClose_Click" Text="关闭" />
    </asp:Panel>
    <table><tr><td id="tdRoles" runat="server"></td></tr></table>
    <asp:Button ID="btnSaves" runat="server" OnClick="btnSaves_Click" Text="权限保存" />
</asp:Content>
