<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptStockQueryForCls.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart.RptStockQueryForCls" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
