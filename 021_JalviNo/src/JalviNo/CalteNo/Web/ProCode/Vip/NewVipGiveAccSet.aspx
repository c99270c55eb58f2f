<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_NewVipGiveAccSet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:DropDownList ID="ddlviptype" runat="server" OnSelectedIndexChanged="ddlviptype_SelectedIndexChanged" AutoPostBack="True" />
    <asp:RadioButton ID="radScoreN" runat="server" GroupName="radScore" OnCheckedChanged="radScore_OnCheckedChaged" AutoPostBack="True" />
    <asp:RadioButton ID="radScoreY" runat="server" GroupName="radScore" OnCheckedChanged="radScore_OnCheckedChaged" AutoPostBack="True" />
    <asp:TextBox ID="txtScoreVal" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
