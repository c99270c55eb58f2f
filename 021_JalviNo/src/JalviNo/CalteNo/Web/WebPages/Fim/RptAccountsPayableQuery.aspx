<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptAccountsPayableQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RptAccountsPayableQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
