<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptAItemStockQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptAItemStockQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
