<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptBranchProfit.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptBranchProfit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
