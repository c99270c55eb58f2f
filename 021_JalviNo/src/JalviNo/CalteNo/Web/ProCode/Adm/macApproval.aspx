<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_macApproval" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnPass" runat="server" OnServerClick="btnPass_Click">btnPass</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">btnSave</button>
    <button type="button" id="btnStop" runat="server" OnServerClick="btnStop_Click">btnStop</button>
    <button type="button" id="btnDel" runat="server" OnServerClick="btnDel_Click">btnDel</button>
    <asp:TextBox ID="txtKeyword" runat="server" />
    <input type="hidden" id="hidSelectedMac" runat="server" />
    <input type="button" id="btnGvUserBind" runat="server" OnServerClick="btnGvUserBind_Click" />
    <input type="hidden" id="hidUsers" runat="server" />
    <input type="button" id="btnAddUser" runat="server" OnServerClick="btnAddUser_Click" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvMac" runat="server" OnBind="gvMac_Bind" OnRowDataBound="gvMac_RowDataBound" OnCellEdit="gvMac_CellEdit"></tc3:GridViewEx>
    <button type="button" id="btnInsert" runat="server">btnInsert</button>
    <button type="button" id="btnRemove" runat="server" OnServerClick="btnRemove_Click">btnRemove</button>
    <tc3:GridViewEx ID="gvUsers" runat="server" OnBind="gvUsers_Bind"></tc3:GridViewEx>
</form>
</body>
</html>
