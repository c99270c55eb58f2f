<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptSupplierFundsQueryHis.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RptSupplierFundsQueryHis" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
