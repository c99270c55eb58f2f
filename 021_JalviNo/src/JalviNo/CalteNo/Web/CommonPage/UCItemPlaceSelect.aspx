<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCItemPlaceSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txtPageName" runat="server" />
    <asp:TextBox ID="txtUCType" runat="server" />
    <asp:TextBox ID="txtItemNO" runat="server" />
    <asp:TextBox ID="hidflg" runat="server" />
    <asp:TextBox ID="txtBranchCls" runat="server" />
    <asp:TextBox ID="txtRoleId" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <div id="divDetail" runat="server"></div>
    <asp:Label ID="lblQuery" runat="server"></asp:Label>
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="hidQuery" />
    <asp:CheckBox ID="ckbNoItem" runat="server" OnCheckedChanged="ckbNoItem_CheckedChanged" AutoPostBack="True" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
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
