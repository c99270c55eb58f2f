<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptSupplierFundsQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RptSupplierFundsQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
