<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemPrintSettings" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">类别</asp:ListItem><asp:ListItem Value="1">品牌</asp:ListItem><asp:ListItem Value="2">供应商</asp:ListItem></asp:DropDownList>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSaves" runat="server">btnSaves</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:HiddenField ID="hidClsPPSup" runat="server" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:TextBox ID="txtItemNo" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:TextBox ID="hidRolesNo" runat="server" />
    <div id="divHead" runat="server"></div>
    <div id="divRight" runat="server"></div>
    <asp:TextBox ID="IDS" runat="server" />
    <asp:TextBox ID="IDSNO" runat="server" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
</form>
</body>
</html>
