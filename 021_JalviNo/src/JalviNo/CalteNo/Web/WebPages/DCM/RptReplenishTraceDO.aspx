<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptReplenishTraceDO.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptReplenishTraceDO" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
