<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GoodsApplicateDetail.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Base.GoodsApplicateDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
