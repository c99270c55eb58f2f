<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RoomStatus.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RoomStatus" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
