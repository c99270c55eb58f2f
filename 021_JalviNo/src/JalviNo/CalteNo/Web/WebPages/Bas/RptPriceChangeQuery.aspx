<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptPriceChangeQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptPriceChangeQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
