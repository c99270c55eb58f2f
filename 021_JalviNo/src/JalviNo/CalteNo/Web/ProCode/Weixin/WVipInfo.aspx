<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WVipInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<link rel="stylesheet" href="<%= ResolveUrl("~/CSS/InComCSS.css") %>" />
<script src="<%= ResolveUrl("~/JS/jquery.min.js") %>"></script>
<script src="<%= ResolveUrl("~/JS/Common.js") %>"></script>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvOrder" runat="server" OnBind="gvOrder_Bind" OnRowDataBound="gvOrder_RowDataBound" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk">
            <ItemTemplate><input type="checkbox" value='<%# Eval("card_id") %>' onclick="var v=[];$('#gvOrder input:checkbox:checked').each(function(){v.push(this.value);});$('#hidSheetNo').val(v.join(','));" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员卡号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="登记日期" />
        <tc3:BoundFieldEx ColName="deal_name" DataField="deal_name" HeaderText="审核状态" />
    </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:TextBox ID="hidSheetNo" runat="server" />
    <asp:RadioButtonList ID="rblApprove" runat="server">
        <asp:ListItem Value="-1" Text="全部" Selected="True" />
        <asp:ListItem Value="0" Text="未审核" />
        <asp:ListItem Value="1" Text="已审核" />
    </asp:RadioButtonList>
    <asp:TextBox ID="txtCardNo" runat="server" />
    <asp:TextBox ID="txtCardType" runat="server" />
    <asp:TextBox ID="txtMobileNo" runat="server" />
    <asp:TextBox ID="txtVipName" runat="server" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnApprove" runat="server" OnClick="btnApprove_Click" Text="btnApprove" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnReturn" runat="server" OnClick="btnReturn_Click" Text="btnReturn" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
