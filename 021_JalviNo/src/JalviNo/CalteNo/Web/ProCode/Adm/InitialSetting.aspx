<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_InitialSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>初始设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>初始设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:DropDownList ID="ddlToolType" runat="server" />
    <asp:TextBox ID="txtDBIP" runat="server" />
    <asp:TextBox ID="txtDBName" runat="server" />
    <asp:TextBox ID="txtDBPort" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" Text="修改" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
</form>
</body>
</html>
