<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelfpurchaseInfo.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.SelfpurchaseInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
