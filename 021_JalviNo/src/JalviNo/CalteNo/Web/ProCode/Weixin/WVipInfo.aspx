<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Weixin_WVipInfo" Title="微信会员注册" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>微信会员注册</h3>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvOrder" runat="server" OnBind="gvOrder_Bind" OnRowDataBound="gvOrder_RowDataBound" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" value='<%# Eval("card_id") %>' onclick="var v=[];$('[id$=gvOrder] input:checkbox:checked').each(function(){v.push(this.value);});$('[id$=hidSheetNo]').val(v.join(','));" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员卡号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="登记日期" />
        <tc3:BoundFieldEx ColName="deal_name" DataField="deal_name" HeaderText="审核状态" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:TextBox ID="hidSheetNo" runat="server" Style="display: none" />
    审核状态：<asp:RadioButtonList ID="rblApprove" runat="server">
        <asp:ListItem Value="-1" Text="全部" Selected="True" />
        <asp:ListItem Value="0" Text="未审核" />
        <asp:ListItem Value="1" Text="已审核" />
    </asp:RadioButtonList>
    会员卡号：<asp:TextBox ID="txtCardNo" runat="server" />
    会员类型：<asp:TextBox ID="txtCardType" runat="server" />
    手机：<asp:TextBox ID="txtMobileNo" runat="server" />
    姓名：<asp:TextBox ID="txtVipName" runat="server" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnApprove" runat="server" OnClick="btnApprove_Click" Text="审核" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnReturn" runat="server" OnClick="btnReturn_Click" Text="返回" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" Style="display: none" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</asp:Content>
