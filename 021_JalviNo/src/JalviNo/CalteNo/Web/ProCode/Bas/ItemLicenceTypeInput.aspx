<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemLicenceTypeInput" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>证照类型</title></head>
<body>
<form id="form1" runat="server">
    <h3>证照类型</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    类型名称：<asp:TextBox ID="txtTypeName" runat="server" />
    类型编号：<asp:TextBox ID="txtTypeNo" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
