<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KBSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.KBSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
