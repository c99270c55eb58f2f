<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MRptVipDeposit.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Vip.MRptVipDeposit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
