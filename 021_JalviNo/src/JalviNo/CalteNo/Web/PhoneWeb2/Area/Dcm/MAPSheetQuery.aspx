<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MAPSheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Dcm.MAPSheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
