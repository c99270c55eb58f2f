<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MRptVipSale.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Vip.MRptVipSale" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
