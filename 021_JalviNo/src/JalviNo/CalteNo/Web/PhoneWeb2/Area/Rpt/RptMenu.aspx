<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptMenu.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Rpt.RptMenu" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
