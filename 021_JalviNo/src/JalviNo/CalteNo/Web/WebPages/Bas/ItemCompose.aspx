<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ItemCompose.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.ItemCompose" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
