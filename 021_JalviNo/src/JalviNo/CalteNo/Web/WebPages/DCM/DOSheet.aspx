<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DOSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DOSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
