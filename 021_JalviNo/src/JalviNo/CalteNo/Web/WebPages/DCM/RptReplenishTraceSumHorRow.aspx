<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptReplenishTraceSumHorRow.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptReplenishTraceSumHorRow" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
