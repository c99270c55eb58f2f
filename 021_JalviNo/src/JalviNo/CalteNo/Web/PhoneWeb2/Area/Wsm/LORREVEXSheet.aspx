<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LORREVEXSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Wsm.LORREVEXSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
