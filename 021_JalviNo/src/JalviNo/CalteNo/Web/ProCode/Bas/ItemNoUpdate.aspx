<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemNoUpdate" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnNO" runat="server" Text="btnNO" />
    <asp:Image ID="imgBtnItem" runat="server" />
    <asp:RadioButtonList ID="rblUpdType" runat="server" OnSelectedIndexChanged="rblUpdType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="1" Selected="True">货号</asp:ListItem><asp:ListItem Value="2">供应商编码</asp:ListItem></asp:RadioButtonList>
    <asp:TextBox ID="txtItemName" runat="server" />
    <asp:TextBox ID="txtItemNew" runat="server" />
    <asp:TextBox ID="txtItemNo" runat="server" OnTextChanged="txtItemNo_TextChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="txtShowItem" runat="server" OnTextChanged="txtShowItem_TextChanged" AutoPostBack="True" />
    <uc:UCBaseCode ID="txtSupcustNo" runat="server" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="btnModify" />
</form>
</body>
</html>
