<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MDSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.MDSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
