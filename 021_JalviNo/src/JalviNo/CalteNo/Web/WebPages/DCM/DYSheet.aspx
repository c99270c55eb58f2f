<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DYSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DYSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
