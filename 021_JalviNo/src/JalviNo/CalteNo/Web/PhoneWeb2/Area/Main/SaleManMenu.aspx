<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SaleManMenu.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Main.SaleManMenu" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>营业员</title></head>
<body>
    <h3>营业员</h3>
</body>
</html>
