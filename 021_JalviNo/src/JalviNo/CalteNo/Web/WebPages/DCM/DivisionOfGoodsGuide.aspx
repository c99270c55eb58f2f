<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DivisionOfGoodsGuide.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DivisionOfGoodsGuide" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
