<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TNSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TNSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
