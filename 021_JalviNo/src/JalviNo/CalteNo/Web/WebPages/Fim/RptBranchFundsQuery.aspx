<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptBranchFundsQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RptBranchFundsQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
