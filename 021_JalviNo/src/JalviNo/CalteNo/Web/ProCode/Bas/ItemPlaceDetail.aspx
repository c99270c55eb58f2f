<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemPlaceDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>货架货位</title></head>
<body>
<form id="form1" runat="server">
    <h3>货架货位</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    编码：<asp:TextBox ID="txtplace_no" runat="server" />
    库位名称：<asp:TextBox ID="txtplace_name" runat="server" />
    状态：<asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="0">启用</asp:ListItem><asp:ListItem Value="1">停用</asp:ListItem></asp:DropDownList>
    仓库：<asp:DropDownList ID="ddlBranchNo" runat="server" />
    上级货位：<asp:TextBox ID="txtParentPlace" runat="server" />
    描述：<asp:TextBox ID="txtPlaceDesc" runat="server" />
    <asp:TextBox ID="hidParentPlace" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsChanged" runat="server" Style="display: none" />
    <asp:CheckBox ID="cbxAdd" runat="server" Text="连续新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnInsert_Click" Text="保存" />
    <asp:TextBox ID="hidPlaceNo" runat="server" Style="display: none" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" Style="display: none" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
