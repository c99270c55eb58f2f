<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MAPSheet1.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Dcm.MAPSheet1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
