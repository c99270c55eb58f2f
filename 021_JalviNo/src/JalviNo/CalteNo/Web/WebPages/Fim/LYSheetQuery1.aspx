<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LYSheetQuery1.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.LYSheetQuery1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
