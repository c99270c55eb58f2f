<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ItemShowGroup.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.ItemShowGroup" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
