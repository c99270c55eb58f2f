<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MRptVipPick.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Vip.MRptVipPick" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
