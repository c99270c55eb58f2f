<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_YZItemInfoNew" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TreeView ID="TVItemType" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel3" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnClassDown" runat="server" OnServerClick="btnClassDown_Click">btnClassDown</button>
    <button type="button" id="btnItems" runat="server">btnItems</button>
    <button type="button" id="btnDeleteItem" runat="server" OnServerClick="btnDeleteItem_Click">btnDeleteItem</button>
    <button type="button" id="btnItemUp" runat="server" OnServerClick="btnItemUp_Click">btnItemUp</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:TextBox ID="hidItemNO" runat="server" />
    <asp:TextBox ID="hidItemDetail" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvItemCls" runat="server" OnBind="gvItemCls_Bind" OnCellEdit="gvItemCls_CellEdit"></tc3:GridViewEx>
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="hidItem" runat="server" />
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" Text="btnUpdate" />
</form>
</body>
</html>
