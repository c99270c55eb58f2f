<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MDISheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Dcm.MDISheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
