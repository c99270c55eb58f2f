<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MOOSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Stm.MOOSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
