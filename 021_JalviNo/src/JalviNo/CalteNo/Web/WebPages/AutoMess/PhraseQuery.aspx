<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PhraseQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.AutoMess.PhraseQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
