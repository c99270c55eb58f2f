<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptSelfpurchaseAnalysis.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RptSelfpurchaseAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
