<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_Itemlocation" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rblLocation" runat="server"><asp:ListItem Value="0">按销售定位</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">按进货定位</asp:ListItem><asp:ListItem Value="4">选择商品</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem></asp:RadioButtonList>
    <asp:HiddenField ID="txtBegin_DATE" runat="server" />
    <asp:TextBox ID="txtDay" runat="server" />
    <asp:HiddenField ID="txtEnd_DATE" runat="server" />
    <asp:TextBox ID="txttotal" runat="server" />
    <asp:Button ID="btnNext" runat="server" OnClick="btnNext_Click" Text="btnNext" />
    <asp:Button ID="btnNext1" runat="server" OnClick="btnNext1_Click" Text="btnNext1" />
    <asp:Button ID="btnPur" runat="server" OnClick="btnPur_Click" Text="btnPur" />
    <asp:Button ID="btnUp" runat="server" OnClick="btnUp_Click" Text="btnUp" />
</form>
</body>
</html>
