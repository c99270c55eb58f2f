<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DYNewSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DYNewSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
