<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EleTicketSet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Adm.EleTicketSet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
