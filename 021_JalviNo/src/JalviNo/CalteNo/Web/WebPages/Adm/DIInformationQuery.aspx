<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DIInformationQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Adm.DIInformationQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
