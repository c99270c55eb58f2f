<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_YZSystemSettingNew" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>有赞设置(新)</title></head>
<body>
<form id="form1" runat="server">
    <h3>有赞设置(新)</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    AppID：<asp:TextBox ID="txtAppID" runat="server" />
    AppSecret：<asp:TextBox ID="txtAppSecert" runat="server" />
    门店编号：<asp:TextBox ID="txtBranchNo" runat="server" />
    Token：<asp:TextBox ID="txtToken" runat="server" />
    <asp:Button ID="btnToken" runat="server" OnClick="btnToken_Click" Text="获取Token" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="Button2" Style="display: none" />
</form>
</body>
</html>
