<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DYSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DYSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
