<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_DownloadFile" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>文件下载</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>文件下载</h3>
</form>
</body>
</html>
