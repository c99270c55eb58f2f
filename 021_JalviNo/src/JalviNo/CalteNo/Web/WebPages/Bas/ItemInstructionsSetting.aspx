<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ItemInstructionsSetting.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.Bas.ItemInstructionsSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
