<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptCustSaleQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Wsm.RptCustSaleQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
