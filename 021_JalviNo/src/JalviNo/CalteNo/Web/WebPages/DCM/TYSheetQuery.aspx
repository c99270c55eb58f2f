<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TYSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TYSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
