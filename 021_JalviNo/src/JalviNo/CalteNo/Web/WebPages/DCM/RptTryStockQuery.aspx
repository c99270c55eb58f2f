<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptTryStockQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptTryStockQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
