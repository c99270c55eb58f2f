<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptSelfpurchaseQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptSelfpurchaseQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
