<%@ Page MasterPageFile="~/MasterPage.master" Title="储值卡提醒" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ValueTendCardMind" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>储值卡提醒</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="lbtnDelete" runat="server" OnServerClick="lbtnDelete_Click">删除</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">保存</button>
    <button type="button" id="btnItems" runat="server" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&amp;HidButtonID=btnItemSelect','dialogWidth=800px;dialogHeight=480px;title=商品选择','HSelectItems')">选择项目</button>
    <button type="button" id="btnExit" runat="server" onclick="CloseTabPage()">关闭</button>
    <div><asp:Label ID="lblSearch" runat="server" Text="关键字："></asp:Label><asp:TextBox ID="txtSearchText" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="查询" /></div>
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" AutoGenerateColumns="False" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound" data-selbox="HCardID,HCardNO" data-selcol="0,1" data-selbtn="btnSelectRow">
        <Columns>
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员ID" />
            <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="会员卡号" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="mobile_hidden" DataField="mobile_hidden" HeaderText="手机" />
            <tc3:BoundFieldEx ColName="now_acc_num" DataField="now_acc_num" HeaderText="当前积分" />
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnSelectRow" runat="server" OnClick="btnSelectRow_Click" Text="选择会员" Style="display: none" />
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:Button ID="btnItemSelect" runat="server" OnClick="btnItemSelect_Click" Text="添加项目" Style="display: none" />
    <asp:HiddenField ID="HCardID" runat="server" />
    <asp:HiddenField ID="HCardNO" runat="server" />
    <div id="Div1">
    <tc3:GridViewEx ID="gvTendItemList" runat="server" AutoGenerateColumns="False" IsEidt="True" OnBind="gvTendItemList_Bind" OnCellEdit="gvTendItemList_CellEdit" data-rowbox="HItemRow">
        <Columns>
            <tc3:EditClickCellField ColName="item_no" DataField="item_no" HeaderText="项目编码" BtnURL="../../CommonPage/ItemSelect.aspx?mutilFlag=0" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="项目名称" />
            <tc3:EditCellField ColName="limit_qty" DataField="limit_qty" HeaderText="限定次数" />
            <tc3:BoundFieldEx ColName="real_qty" DataField="real_qty" HeaderText="剩余次数" />
            <tc3:EditCellField ColName="sale_price" DataField="sale_price" HeaderText="单价" />
            <tc3:EditCellField ColName="limit_amt" DataField="limit_amt" HeaderText="限定金额" />
            <tc3:EditCellField ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:EditCellField ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:EditCellField ColName="comments" DataField="comments" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:HiddenField ID="HItemRow" runat="server" />
</asp:Content>
