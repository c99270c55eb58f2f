<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BranchCostType" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" OnRowDataBound="gvItemFabric_RowDataBound" OnBind="gvItemFabric_Bind"></tc3:GridViewEx>
    <asp:Panel ID="pnlInsert" runat="server"></asp:Panel>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <asp:Label ID="lbItemCls" runat="server"></asp:Label>
    <asp:TextBox ID="txtCodeID" runat="server" />
    <asp:TextBox ID="txtCodeName" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="btnBack" />
</form>
</body>
</html>
