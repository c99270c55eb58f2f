<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptReplenishTrace.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptReplenishTrace" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
