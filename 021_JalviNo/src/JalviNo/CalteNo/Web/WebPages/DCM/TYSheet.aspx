<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TYSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TYSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
