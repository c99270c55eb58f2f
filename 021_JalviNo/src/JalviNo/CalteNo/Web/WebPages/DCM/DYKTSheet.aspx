<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DYKTSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DYKTSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
