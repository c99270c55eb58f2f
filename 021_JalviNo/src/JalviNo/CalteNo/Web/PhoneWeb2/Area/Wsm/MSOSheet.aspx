<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MSOSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Wsm.MSOSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
