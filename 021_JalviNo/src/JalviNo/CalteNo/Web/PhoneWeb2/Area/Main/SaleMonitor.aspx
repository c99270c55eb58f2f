<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SaleMonitor.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Main.SaleMonitor" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>销售监控</title></head>
<body>
    <h3>销售监控</h3>
</body>
</html>
