<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DZGuide.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.DZGuide" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
