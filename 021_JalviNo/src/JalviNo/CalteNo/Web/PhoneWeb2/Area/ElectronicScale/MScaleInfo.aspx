<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MScaleInfo.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.ElectronicScale.MScaleInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
