<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DISheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DISheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
