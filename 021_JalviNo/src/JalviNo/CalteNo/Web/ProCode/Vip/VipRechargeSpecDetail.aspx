<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargeSpecDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:TextBox ID="hidtxtType" runat="server" />
    <asp:TextBox ID="txtPlanNo" runat="server" />
    <asp:TextBox ID="txtPlanName" runat="server" />
    <asp:TextBox ID="txtBranchList" runat="server" />
    <asp:DropDownList ID="ddlSaleItems" runat="server" OnSelectedIndexChanged="ddlSaleItems_SelectedIndexChanged" AutoPostBack="True" />
    <uc:UCBaseCode ID="txtClass" runat="server" />
    <uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    <uc:UCBaseCode ID="txtItem" runat="server" UCBaseType="ItemNo" />
    <uc:UCBaseCode ID="txtJici" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtPayRate" runat="server" />
    <asp:Button ID="btnAddSpec" runat="server" OnClick="btnAddSpec_Click" Text="btnAddSpec" />
    <asp:Button ID="btnDelSpec" runat="server" OnClick="btnDelSpec_Click" Text="btnDelSpec" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvSpec" runat="server" OnCellEdit="gvSpec_CellEdit"></tc3:GridViewEx>
    <asp:TextBox ID="hidDelTypeNo" runat="server" />
    <input type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click" />
</form>
</body>
</html>
