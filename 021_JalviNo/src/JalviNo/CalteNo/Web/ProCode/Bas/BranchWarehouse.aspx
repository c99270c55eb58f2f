<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BranchWarehouse" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>分店(仓库)</title></head>
<body>
<form id="form1" runat="server">
    <h3>分店(仓库)</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:TreeView ID="TVBranch" runat="server" OnSelectedNodeChanged="TVBranch_SelectedNodeChanged" />
    <tc3:GridViewEx ID="gvBranch" runat="server" AutoGenerateColumns="False" OnBind="gvBranch_Bind" OnRowDataBound="gvBranch_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="trade_type" DataField="trade_type" HeaderText="经营方式" />
            <tc3:BoundFieldEx ColName="branch_man" DataField="branch_man" HeaderText="负责人" />
            <tc3:BoundFieldEx ColName="branch_tel" DataField="branch_tel" HeaderText="电话" />
            <tc3:BoundFieldEx ColName="address" DataField="address" HeaderText="地址" />
        </Columns>
    </tc3:GridViewEx>
</form>
</body>
</html>
