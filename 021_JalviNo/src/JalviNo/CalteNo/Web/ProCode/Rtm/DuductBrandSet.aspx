<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Rtm_DuductBrandSet" Title="品牌扣率" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>品牌扣率</h3>
    关键字：<asp:TextBox ID="txtCardID" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <asp:TextBox ID="hidCardID" runat="server" Style="display: none" />
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound" AutoGenerateColumns="False" data-selbox="hidCardID" data-selkey="{0}&amp;branch_name={1}&amp;item_brand={2}&amp;item_brandname={3}">
    <Columns>
        <tc3:HyperLinkFieldEx ColName="branch_no" DataTextField="branch_no" HeaderText="机构编码" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
        <tc3:HyperLinkFieldEx ColName="item_brand" DataTextField="item_brand" HeaderText="品牌编码" />
        <tc3:BoundFieldEx ColName="item_brandname" DataField="item_brandname" HeaderText="品牌名称" />
        <tc3:BoundFieldEx ColName="brand_rate" DataField="brand_rate" HeaderText="扣率" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <div id="divTree"><asp:TreeView ID="TVVipType" runat="server" OnSelectedNodeChanged="TVVip_Type_SelectedNodeChanged" /></div>
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
</asp:Content>
