<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KBGuide.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.KBGuide" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
