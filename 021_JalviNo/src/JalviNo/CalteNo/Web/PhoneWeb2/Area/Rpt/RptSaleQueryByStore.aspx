<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptSaleQueryByStore.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Rpt.RptSaleQueryByStore" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
