<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptReplenishTraceShort.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptReplenishTraceShort" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
