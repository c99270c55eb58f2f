<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCItemPlaceSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>货架货位选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3>货架货位选择</h3>
    <asp:TextBox ID="txtPageName" runat="server" Style="display: none" />
    <asp:TextBox ID="txtUCType" runat="server" Style="display: none" />
    <asp:TextBox ID="txtItemNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidflg" runat="server" Style="display: none" />
    <asp:TextBox ID="txtBranchCls" runat="server" Style="display: none" />
    <asp:TextBox ID="txtRoleId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <div id="divDetail" runat="server"></div>
    <asp:Label ID="lblQuery" runat="server"></asp:Label>
    编码/名称：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="查询" />
    <asp:CheckBox ID="ckbNoItem" runat="server" OnCheckedChanged="ckbNoItem_CheckedChanged" AutoPostBack="True" Text="不含商品" Visible="false" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <tc3:GridViewEx ID="gvBaseCode" runat="server" OnRowDataBound="gvBaseCode_RowDataBound" OnSorting="gvBaseCode_Sorting" OnPageIndexChanging="gvBaseCode_PageIndexChanging" AutoGenerateColumns="False" OnBind="gvBaseCode_Bing">
        <Columns>
            <tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" />
            <tc3:BoundFieldEx ColName="place_no" DataField="place_no" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="place_name" DataField="place_name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构" />
        </Columns>
    </tc3:GridViewEx>
</form>
</body>
</html>
