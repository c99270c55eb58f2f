<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JalvinoOnline.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Adm.JalvinoOnline" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
