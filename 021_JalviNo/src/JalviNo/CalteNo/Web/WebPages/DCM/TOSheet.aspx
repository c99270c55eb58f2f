<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TOSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.TOSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
