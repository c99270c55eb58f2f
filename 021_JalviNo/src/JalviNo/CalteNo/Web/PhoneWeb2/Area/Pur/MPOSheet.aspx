<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MPOSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Pur.MPOSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
