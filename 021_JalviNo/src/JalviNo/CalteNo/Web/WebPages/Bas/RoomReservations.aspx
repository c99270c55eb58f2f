<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RoomReservations.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.RoomReservations" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
