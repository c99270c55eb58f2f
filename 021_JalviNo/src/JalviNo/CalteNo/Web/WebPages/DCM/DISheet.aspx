<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DISheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DISheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
