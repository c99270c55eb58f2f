<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptJointSaleQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RptJointSaleQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
