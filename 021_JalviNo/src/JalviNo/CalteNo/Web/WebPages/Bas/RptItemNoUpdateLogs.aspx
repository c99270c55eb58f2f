<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptItemNoUpdateLogs.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptItemNoUpdateLogs" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
