<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptTrySaleQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptTrySaleQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
