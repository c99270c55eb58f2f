<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SheetMain.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Main.SheetMain" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
