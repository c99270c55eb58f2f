<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WItemInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnItems" runat="server">btnItems</button>
    <button type="button" id="btnDeleteItem" runat="server" OnServerClick="btnDeleteItem_Click">btnDeleteItem</button>
    <button type="button" id="btnGroup" runat="server" OnServerClick="btnGroup_Click">btnGroup</button>
    <button type="button" id="btnUnder" runat="server" OnServerClick="btnUnder_Click">btnUnder</button>
    <button type="button" id="btnCom" runat="server" OnServerClick="btnCom_Click">btnCom</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:TextBox ID="hidItemNO" runat="server" />
    <asp:TextBox ID="hidItemDetail" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvItemCls" runat="server" OnBind="gvItemCls_Bind" OnCellEdit="gvItemCls_CellEdit" OnRowDataBound="gvItemCls_RowDataBound"></tc3:GridViewEx>
    <asp:Panel ID="pnlInsert" runat="server"></asp:Panel>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdbMode" runat="server" />
    <uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    <asp:TextBox ID="txtClsNO" runat="server" />
    <asp:TextBox ID="txtClsName" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="btnBack" />
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="hidItem" runat="server" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="btnModify" />
    <asp:Button ID="btnSaveItem" runat="server" OnClick="btnSaveItem_Click" Text="btnSaveItem" />
</form>
</body>
</html>
