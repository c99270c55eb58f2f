<%@ Page MasterPageFile="~/MasterPage.master" Title="会员升级" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipUpgrade" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员升级</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="menuId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:TextBox ID="OPState" runat="server" Style="display: none" />
    <button type="button" id="btnIns" runat="server" onclick="['txtType', 'txtTypeID', 'hidBranchClsNo', 'txtjifen', 'txtNowacc', 'txtxiaofei', 'txtNowSav', 'txtsingle', 'txtSaveAmt'].forEach(function (id) { _el(id).value = ''; }); _el('txtTypeID').focus();">新增</button>
    <button type="button" id="btnClose" runat="server" onclick="window.close()">关闭</button>
    升级方式：<asp:RadioButtonList ID="rdoUpgrade" runat="server" OnSelectedIndexChanged="rdoUpgrade_SelectedChanged" AutoPostBack="True">
        <asp:ListItem Value="0" Text="累计积分" /><asp:ListItem Value="1" Text="消费额" /><asp:ListItem Value="2" Text="剩余积分" />
        <asp:ListItem Value="3" Text="剩余金额" /><asp:ListItem Value="4" Text="单次充值金额" /><asp:ListItem Value="6" Text="累计充值金额" />
    </asp:RadioButtonList>
    <asp:Label ID="lbShowTip" runat="server"></asp:Label>
    <div>会员等级：<asp:TextBox ID="txtType" runat="server" /></div>
    <div>等级编码：<asp:TextBox ID="txtTypeID" runat="server" /></div>
    <asp:CheckBox ID="chkUpdate" runat="server" Text="允许降级" />
    <asp:CheckBox ID="chkData" runat="server" Text="按期间消费额" />
    <div>月数：<asp:TextBox ID="txtDataMonth" runat="server" /></div>
    <asp:CheckBox ID="chkPlus" runat="server" Text="PLUS会员降级" />
    <asp:CheckBox ID="chkJC" runat="server" Text="计次会员降级" />
    <div>累计积分：<asp:TextBox ID="txtjifen" runat="server" /></div>
    <div>剩余积分：<asp:TextBox ID="txtNowacc" runat="server" /></div>
    <div>消费额：<asp:TextBox ID="txtxiaofei" runat="server" /></div>
    <div>剩余金额：<asp:TextBox ID="txtNowSav" runat="server" /></div>
    <asp:TextBox ID="hidflg" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBranchClsNo" runat="server" Style="display: none" />
    <div>单次充值金额：<asp:TextBox ID="txtsingle" runat="server" /></div>
    <div>累计充值金额：<asp:TextBox ID="txtSaveAmt" runat="server" /></div>
    <div id="SheetDetailDiv"><tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" AutoGenerateColumns="False" data-selbox="txtTypeID,txtType,hidBranchClsNo,txtjifen,txtxiaofei" data-selcol="0,1,2,3,4">
        <Columns>
            <tc3:BoundFieldEx ColName="type_id" DataField="type_id" HeaderText="等级编码" />
            <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="branch_clsno" DataField="branch_clsno" HeaderText="区域" />
            <tc3:BoundFieldEx ColName="update_acc" DataField="update_acc" HeaderText="升级积分" />
            <tc3:BoundFieldEx ColName="update_amt" DataField="update_amt" HeaderText="升级金额" />
        </Columns>
    </tc3:GridViewEx></div>
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="确定" />
</asp:Content>
