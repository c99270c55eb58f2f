<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_macApproval" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>电脑审批</title></head>
<body>
<form id="form1" runat="server">
    <h3>电脑审批</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnPass" runat="server" OnServerClick="btnPass_Click">btnPass</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">保存</button>
    <button type="button" id="btnStop" runat="server" OnServerClick="btnStop_Click">终止</button>
    <button type="button" id="btnDel" runat="server" OnServerClick="btnDel_Click">删除</button>
    <asp:TextBox ID="txtKeyword" runat="server" />
    <input type="hidden" id="hidSelectedMac" runat="server" />
    <input type="button" id="btnGvUserBind" runat="server" OnServerClick="btnGvUserBind_Click" />
    <input type="hidden" id="hidUsers" runat="server" />
    <input type="button" id="btnAddUser" runat="server" value="新增" OnServerClick="btnAddUser_Click" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvMac" runat="server" OnBind="gvMac_Bind" OnRowDataBound="gvMac_RowDataBound" OnCellEdit="gvMac_CellEdit"></tc3:GridViewEx>
    <button type="button" id="btnInsert" runat="server">新增</button>
    <button type="button" id="btnRemove" runat="server" OnServerClick="btnRemove_Click">btnRemove</button>
    <tc3:GridViewEx ID="gvUsers" runat="server" OnBind="gvUsers_Bind"></tc3:GridViewEx>
</form>
</body>
</html>
