<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StartBusinessGuide.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.StartBusinessGuide" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
