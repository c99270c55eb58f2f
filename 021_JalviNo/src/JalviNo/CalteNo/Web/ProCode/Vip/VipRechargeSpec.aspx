<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargeSpec" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div id="is_Show" runat="server"></div>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_ServerClick">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_ServerClick">btnModify</button>
    <button type="button" id="btnDelete" runat="server">btnDelete</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtBranchList" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <div id="is_scroll" runat="server"></div>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" OnBind="gvVipRecharge_Bind" OnRowDataBound="gvVipRecharge_RowDataBound"></tc3:GridViewEx>
    <asp:HiddenField ID="HFlowID" runat="server" />
    <asp:TextBox ID="txtType" runat="server" />
</form>
</body>
</html>
