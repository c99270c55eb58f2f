<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MMakeVipWrite.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Vip.MMakeVipWrite" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
