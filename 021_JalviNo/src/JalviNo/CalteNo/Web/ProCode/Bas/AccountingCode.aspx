<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_AccountingCode" Title="会计科目" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会计科目</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPayType" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" AutoGenerateColumns="false" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound" data-selbox="hidClsNo" data-selcol="0"><Columns>
        <tc3:HyperLinkFieldEx ColName="pay_way" DataTextField="pay_way" HeaderText="编码" />
        <tc3:BoundFieldEx ColName="pay_name" DataField="pay_name" HeaderText="名称" />
        <tc3:BoundFieldEx ColName="rate" DataField="rate" HeaderText="汇率" />
        <tc3:BoundFieldEx ColName="jf_flag_name" DataField="jf_flag_name" HeaderText="是否积分" />
        <tc3:BoundFieldEx ColName="jk_flag_name" DataField="jk_flag_name" HeaderText="是否缴款" />
        <tc3:BoundFieldEx ColName="acc_flag" DataField="acc_flag" HeaderText="启用" />
        <tc3:BoundFieldEx ColName="open_drawer_flag" DataField="open_drawer_flag" HeaderText="开钱箱" />
        <tc3:BoundFieldEx ColName="virtual_flag" DataField="virtual_flag" HeaderText="虚拟付款" />
        <tc3:BoundFieldEx ColName="pay_memo" DataField="pay_memo" HeaderText="备注" />
    </Columns></tc3:GridViewEx>
    <div id="divFrom" style="display: none">
    类别：<asp:Label ID="lbItemCls" runat="server"></asp:Label>
    编码：<asp:TextBox ID="txtPayWay" runat="server" />
    账务代码名称：<asp:TextBox ID="txtPayName" runat="server" />
    汇率：<asp:TextBox ID="txt_rate" runat="server" />
    <table><tr id="trJf" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxJf_flag" runat="server" Text="是否积分" />
    <table><tr><td id="tdAcc_flag" runat="server"></td></tr></table>
    <asp:CheckBox ID="cbxAcc_Flag" runat="server" Text="启用" />
    <table><tr id="trJk" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxJk_flag" runat="server" Text="是否缴款" />
    <table><tr id="trOpenDrawerFlag" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxOpenDrawerFlag" runat="server" Text="开钱箱" />
    <table><tr id="trVirtualFlag" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxVirtualFlag" runat="server" Text="虚拟付款" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <div id="jk_tips" runat="server"></div>
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
    </div>
</asp:Content>
