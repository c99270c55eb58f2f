<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MROSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Pur.MROSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
