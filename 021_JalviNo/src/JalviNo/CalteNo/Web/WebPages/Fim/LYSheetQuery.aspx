<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LYSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.LYSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
