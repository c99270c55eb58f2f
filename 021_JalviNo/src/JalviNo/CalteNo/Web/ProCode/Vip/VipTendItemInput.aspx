<%@ Page MasterPageFile="~/MasterPage.master" Title="会员专享品类" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipTendItemInput" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员专享品类</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="lbtnDelete" runat="server" OnServerClick="lbtnDelete_Click">删除</button>
    <button type="button" id="btnSave" runat="server" onclick="window.returnValue = Array.prototype.map.call(document.querySelectorAll('[id$=_gvTendItemList] td:first-child input'), function (b) { return trim(b.value); }).filter(String).join(','); window.close();">保存</button>
    <button type="button" id="btnItems" runat="server" onclick="PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&HidButtonID=btnItemSelect', 'dialogWidth=800px;dialogHeight=480px;title=选择商品', 'HSelectItems')">选择商品</button>
    <button type="button" id="btnExit" runat="server" onclick="window.close()">关闭</button>
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:Button ID="btnItemSelect" runat="server" OnClick="btnItemSelect_Click" Text="添加商品" Style="display: none" />
    <asp:HiddenField ID="HCardID" runat="server" />
    <asp:HiddenField ID="HCardNO" runat="server" />
    <asp:HiddenField ID="HCardType" runat="server" />
    <div id="Div1">
    <tc3:GridViewEx ID="gvTendItemList" runat="server" AutoGenerateColumns="False" IsEidt="True" OnCellEdit="gvTendItemList_CellEdit" OnBind="gvTendItemList_Bind" data-rowbox="HItemRow">
        <Columns>
            <tc3:EditCellField ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:HiddenField ID="HItemRow" runat="server" />
    <asp:HiddenField ID="HItemNo" runat="server" />
</asp:Content>
