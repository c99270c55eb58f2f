<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MAOSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Rtm.MAOSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
