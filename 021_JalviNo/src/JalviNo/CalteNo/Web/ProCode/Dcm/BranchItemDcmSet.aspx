<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Title="门店配送商品" Inherits="ProCode_Dcm_BranchItemDcmSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>门店配送商品</h3>
    <div>关键字：<asp:TextBox ID="txtCardID" runat="server" /></div>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <asp:TextBox ID="hidCardID" runat="server" Style="display: none" />
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound" AutoGenerateColumns="False" data-selbox="hidCardID" data-selkey="{0}&amp;branch_name={1}&amp;item_no={2}&amp;item_name={3}"><Columns><tc3:HyperLinkFieldEx ColName="branch_no" DataTextField="branch_no" HeaderText="机构编码" /><tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" /><tc3:HyperLinkFieldEx ColName="item_no" DataTextField="item_no" HeaderText="商品编码" /><tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="商品名称" /><tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" /><tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" /><tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" /><tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" /><tc3:BoundFieldEx ColName="sale_min_price" DataField="sale_min_price" HeaderText="最低售价" /><tc3:BoundFieldEx ColName="sale_max_price" DataField="sale_max_price" HeaderText="最高售价" /><tc3:BoundFieldEx ColName="dm_min_vol" DataField="dm_min_vol" HeaderText="最低配送量" /><tc3:BoundFieldEx ColName="dm_max_vol" DataField="dm_max_vol" HeaderText="最高配送量" /><tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" /></Columns></tc3:GridViewEx>
    <asp:TreeView ID="TVVipType" runat="server" OnSelectedNodeChanged="TVVip_Type_SelectedNodeChanged" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    <asp:FileUpload ID="fileUploadItemNo" runat="server" onchange="takeFileName(this, 'hideFileName')" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" Style="display: none" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" Style="display: none" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="导入" />
</asp:Content>
