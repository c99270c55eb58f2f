<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_NewVipGiveAccSet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>新会员赠积分</title></head>
<body>
<form id="form1" runat="server">
    <h3>新会员赠积分</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>会员类型：<asp:DropDownList ID="ddlviptype" runat="server" OnSelectedIndexChanged="ddlviptype_SelectedIndexChanged" AutoPostBack="True" /></div>
    <asp:RadioButton ID="radScoreN" runat="server" GroupName="radScore" OnCheckedChanged="radScore_OnCheckedChaged" AutoPostBack="True" Text="不赠送积分" />
    <asp:RadioButton ID="radScoreY" runat="server" GroupName="radScore" OnCheckedChanged="radScore_OnCheckedChaged" AutoPostBack="True" Text="赠送积分" />
    <div>赠送积分：<asp:TextBox ID="txtScoreVal" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</form>
</body>
</html>
