<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_Itemlocation" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>淘汰商品定位</title></head>
<body>
<form id="form1" runat="server">
    <h3>淘汰商品定位</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Label ID="lblTitle" runat="server">定位类型</asp:Label>：
    <asp:RadioButtonList ID="rblLocation" runat="server"><asp:ListItem Value="0">按销售定位</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">按进货定位</asp:ListItem><asp:ListItem Value="4">选择商品</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem></asp:RadioButtonList>
    <asp:HiddenField ID="txtBegin_DATE" runat="server" />
    天数：<asp:TextBox ID="txtDay" runat="server" />
    <asp:HiddenField ID="txtEnd_DATE" runat="server" />
    数量：<asp:TextBox ID="txttotal" runat="server" />
    <asp:Button ID="btnNext" runat="server" OnClick="btnNext_Click" Text="下一步" />
    <asp:Button ID="btnNext1" runat="server" OnClick="btnNext1_Click" Text="确定" />
    <asp:Button ID="btnPur" runat="server" OnClick="btnPur_Click" Text="确定" />
    <asp:Button ID="btnUp" runat="server" OnClick="btnUp_Click" Text="上一步" />
</form>
</body>
</html>
