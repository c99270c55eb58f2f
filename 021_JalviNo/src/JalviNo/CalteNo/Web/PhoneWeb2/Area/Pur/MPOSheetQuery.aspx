<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MPOSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Pur.MPOSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
