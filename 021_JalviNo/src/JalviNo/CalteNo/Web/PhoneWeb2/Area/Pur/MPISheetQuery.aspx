<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MPISheetQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Pur.MPISheetQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
