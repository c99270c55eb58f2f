<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TASheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TASheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
