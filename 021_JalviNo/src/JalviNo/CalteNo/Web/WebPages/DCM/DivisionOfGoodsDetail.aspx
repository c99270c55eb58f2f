<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DivisionOfGoodsDetail.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DivisionOfGoodsDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
