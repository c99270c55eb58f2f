<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipGoods" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TextBox ID="hidFlowId" runat="server" />
    <asp:TextBox ID="hidVgNo" runat="server" />
    <asp:TextBox ID="hidBranchNo" runat="server" />
    <asp:TextBox ID="hidbdate" runat="server" />
    <asp:TextBox ID="hidedate" runat="server" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:TextBox ID="ctl00_hidSheet_No" runat="server" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">btnCopy</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="txtItemNo" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvItemGift" runat="server" OnBind="gvItemGift_Bind" OnRowDataBound="gvItemGift_RowDataBound"></tc3:GridViewEx>
</form>
</body>
</html>
