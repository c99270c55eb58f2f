<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RPSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.RPSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
