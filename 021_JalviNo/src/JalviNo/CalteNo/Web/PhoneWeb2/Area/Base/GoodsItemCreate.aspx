<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GoodsItemCreate.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Base.GoodsItemCreate" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
