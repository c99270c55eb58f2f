<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_JalviNoPayApply" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtno" runat="server" />
    <asp:TextBox ID="txtproduct" runat="server" />
    <asp:TextBox ID="txtcustno" runat="server" />
    <asp:TextBox ID="txtshopname" runat="server" />
    <asp:TextBox ID="txttype" runat="server" />
    <asp:TextBox ID="txtserialno" runat="server" />
    <iframe id="returnShow" runat="server"></iframe>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:TextBox ID="hidDescription" runat="server" />
    <asp:TextBox ID="hidModifyValue" runat="server" />
</form>
</body>
</html>
