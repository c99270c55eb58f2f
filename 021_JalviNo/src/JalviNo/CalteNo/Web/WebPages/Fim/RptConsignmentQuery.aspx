<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptConsignmentQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RptConsignmentQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
