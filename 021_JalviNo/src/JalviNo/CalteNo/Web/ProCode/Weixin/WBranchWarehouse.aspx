<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Weixin_WBranchWarehouse" Title="微信门店仓库" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>微信门店仓库</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    </div>
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" Style="display: none" />
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParent" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:HiddenField ID="hidTreeSelectedValue" runat="server" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemFabric" runat="server" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound" AutoGenerateColumns="False" data-selbox="hidClsNo" data-selcol="1">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:HyperLinkFieldEx ColName="branch_no" DataTextField="branch_no" HeaderText="门店编码" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:BoundFieldEx ColName="Tel" DataField="Tel" HeaderText="电话" />
        <tc3:BoundFieldEx ColName="saletime" DataField="saletime" HeaderText="营业时间" />
        <tc3:BoundFieldEx ColName="provice" DataField="provice" HeaderText="省" />
        <tc3:BoundFieldEx ColName="city" DataField="city" HeaderText="市" />
        <tc3:BoundFieldEx ColName="branch_address" DataField="branch_address" HeaderText="地址" />
        <tc3:BoundFieldEx ColName="longitude" DataField="longitude" HeaderText="经度" />
        <tc3:BoundFieldEx ColName="latitude" DataField="latitude" HeaderText="纬度" />
        <tc3:BoundFieldEx ColName="descinfo" DataField="descinfo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    </div>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
</asp:Content>
