<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptTryQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptTryQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
