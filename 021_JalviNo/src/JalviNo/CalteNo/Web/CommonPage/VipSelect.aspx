<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_VipSelect" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>会员选择</h3>
    会员卡号/姓名/手机：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="查询" />
    <asp:GridView ID="gvVipList" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvVipList_RowDataBound">
        <Columns>
            <asp:BoundField DataField="card_id" HeaderText="会员ID" />
            <asp:BoundField DataField="card_no" HeaderText="会员卡号" />
            <asp:BoundField DataField="vip_name" HeaderText="姓名" />
            <asp:BoundField DataField="mobile_hidden" HeaderText="手机" />
            <asp:BoundField DataField="Type_Name" HeaderText="会员等级" />
            <asp:BoundField DataField="branch_name" HeaderText="发卡门店" />
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
