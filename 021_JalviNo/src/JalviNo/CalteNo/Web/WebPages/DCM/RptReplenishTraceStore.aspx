<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptReplenishTraceStore.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptReplenishTraceStore" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
