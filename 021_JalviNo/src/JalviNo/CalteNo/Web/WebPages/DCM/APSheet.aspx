<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="APSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.APSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
