<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TISheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TISheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
