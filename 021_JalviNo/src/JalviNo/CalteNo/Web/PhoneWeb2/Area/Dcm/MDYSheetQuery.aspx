<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MDYSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Dcm.MDYSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
