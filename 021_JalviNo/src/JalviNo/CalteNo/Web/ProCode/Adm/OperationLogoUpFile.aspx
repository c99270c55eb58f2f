<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_OperationLogoUpFile" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>运营指挥中心logo上传</title></head>
<body>
<form id="form1" runat="server">
    <h3>运营指挥中心logo上传</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:TextBox ID="hidUpType" runat="server" Style="display: none" />
    <input type="button" id="btnUpload" runat="server" value="上传" OnServerClick="btnUpload_ServerClick" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
</form>
</body>
</html>
