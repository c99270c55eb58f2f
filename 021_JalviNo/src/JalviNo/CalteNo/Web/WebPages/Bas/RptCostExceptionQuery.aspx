<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptCostExceptionQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptCostExceptionQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
