<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptReplenishTraceSum.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptReplenishTraceSum" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
