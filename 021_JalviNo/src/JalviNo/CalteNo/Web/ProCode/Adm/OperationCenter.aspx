<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_OperationCenter" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="button" id="btnUpload1" runat="server" />
    <asp:Button ID="btnLoginLogoDel" runat="server" OnClick="btnLoginLogoDel_Click" Text="btnLoginLogoDel" />
    <input type="button" id="btnUpload2" runat="server" />
    <asp:Button ID="btnMainLogoDel" runat="server" OnClick="btnMainLogoDel_Click" Text="btnMainLogoDel" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:TextBox ID="txtIP" runat="server" />
    <asp:DropDownList ID="ddlMap" runat="server"><asp:ListItem Value="china">中国</asp:ListItem></asp:DropDownList>
    <asp:RadioButton ID="rdoShowMapDataY" runat="server" GroupName="rdoShowMapData" />
    <asp:RadioButton ID="rdoShowMapDataN" runat="server" GroupName="rdoShowMapData" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:TextBox ID="hidDescription" runat="server" />
    <asp:TextBox ID="hidModifyValue" runat="server" />
</form>
</body>
</html>
