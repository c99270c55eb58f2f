<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ItemMatch.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.ItemMatch" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
