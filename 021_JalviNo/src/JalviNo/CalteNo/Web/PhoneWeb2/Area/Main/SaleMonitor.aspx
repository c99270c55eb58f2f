<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SaleMonitor.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Main.SaleMonitor" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
