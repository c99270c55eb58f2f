<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GoodsApplicateEdit.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Base.GoodsApplicateEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
