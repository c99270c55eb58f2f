<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptRebateQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RptRebateQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
