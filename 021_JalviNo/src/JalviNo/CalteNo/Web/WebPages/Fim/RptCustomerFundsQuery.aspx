<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptCustomerFundsQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RptCustomerFundsQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
