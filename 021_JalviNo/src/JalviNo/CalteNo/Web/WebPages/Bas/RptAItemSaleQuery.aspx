<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptAItemSaleQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptAItemSaleQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
