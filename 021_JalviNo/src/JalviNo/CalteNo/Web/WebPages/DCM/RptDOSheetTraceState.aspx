<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptDOSheetTraceState.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptDOSheetTraceState" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
