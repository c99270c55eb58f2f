<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Fim_FimSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoAutoBalacneY" runat="server" GroupName="rdoAutoBalacne" />
    <asp:RadioButton ID="rdoAutoBalacneN" runat="server" GroupName="rdoAutoBalacne" />
    <asp:RadioButton ID="rdoPayAtonceY" runat="server" GroupName="rdoPayAtonce" />
    <asp:RadioButton ID="rdoPayAtonceN" runat="server" GroupName="rdoPayAtonce" />
    <div id="divSub1" runat="server"></div>
    <asp:TextBox ID="txtBalDayNum" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
