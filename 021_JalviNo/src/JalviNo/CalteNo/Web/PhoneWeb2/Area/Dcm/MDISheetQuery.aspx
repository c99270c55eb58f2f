<%@ Page Language="C#" AutoEventWireup="true" Inherits="EVMETOR.ESHOP5.Web.PhoneWeb2.Area.Dcm.MDISheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
