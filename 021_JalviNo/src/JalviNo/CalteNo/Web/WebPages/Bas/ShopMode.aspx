<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShopMode.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.ShopMode" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
