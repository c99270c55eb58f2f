<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptItemQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptItemQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
