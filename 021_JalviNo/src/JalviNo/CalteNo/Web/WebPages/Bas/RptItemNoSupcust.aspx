<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptItemNoSupcust.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptItemNoSupcust" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
