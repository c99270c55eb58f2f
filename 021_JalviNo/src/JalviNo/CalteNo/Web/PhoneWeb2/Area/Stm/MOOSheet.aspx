<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MOOSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Stm.MOOSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
