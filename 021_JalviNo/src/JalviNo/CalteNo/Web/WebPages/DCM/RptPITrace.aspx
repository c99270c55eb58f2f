<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptPITrace.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptPITrace" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
