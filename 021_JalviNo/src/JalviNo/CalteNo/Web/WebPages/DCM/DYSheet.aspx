<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DYSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.DYSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>分店要货单</title></head>
<body>
    <h3>分店要货单</h3>
</body>
</html>
