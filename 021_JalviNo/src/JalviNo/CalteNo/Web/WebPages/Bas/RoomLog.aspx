<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RoomLog.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RoomLog" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
