<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FUSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Fim.FUSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
