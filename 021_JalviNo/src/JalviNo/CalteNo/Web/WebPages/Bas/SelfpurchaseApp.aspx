<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelfpurchaseApp.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.SelfpurchaseApp" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
