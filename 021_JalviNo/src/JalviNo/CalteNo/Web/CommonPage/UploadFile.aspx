<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UploadFile" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入文件</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>导入文件</h3>
    文件：<asp:FileUpload ID="fileUpload" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    <asp:Button ID="btnUpload" runat="server" OnClick="btnUpload_Click" Text="导入" />
</form>
</body>
</html>
