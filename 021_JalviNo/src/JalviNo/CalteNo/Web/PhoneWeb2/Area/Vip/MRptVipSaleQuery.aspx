<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MRptVipSaleQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Vip.MRptVipSaleQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
