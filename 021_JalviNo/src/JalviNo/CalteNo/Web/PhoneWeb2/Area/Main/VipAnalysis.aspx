<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VipAnalysis.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Main.VipAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员分析</title></head>
<body>
    <h3>会员分析</h3>
</body>
</html>
