<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SheetMain.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Main.SheetMain" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>单据</title></head>
<body>
    <h3>单据</h3>
</body>
</html>
