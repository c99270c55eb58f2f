<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TreeView ID="TVVipType" runat="server" OnSelectedNodeChanged="TVVip_Type_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnExport" runat="server" OnServerClick="btnExport_Click">btnExport</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidCardID" runat="server" />
    <asp:TextBox ID="hidVipType" runat="server" />
    <asp:TextBox ID="hidPageIndex" runat="server" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:TextBox ID="txtCardID" runat="server" />
    <asp:CheckBox ID="chkCardType" runat="server" />
    <asp:CheckBox ID="chkPreciseMatch" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" AutoGenerateColumns="False" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="card_id" DataTextField="card_id" HeaderText="会员ID" />
            <tc3:HyperLinkFieldEx ColName="card_no" DataTextField="card_no" HeaderText="会员卡号" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="Type_Name" DataField="Type_Name" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
            <tc3:BoundFieldEx ColName="vip_tel" DataField="vip_tel" HeaderText="电话" />
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" />
</form>
</body>
</html>
