<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Rtm_DeliveryStaffList" Title="送货员" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>送货员</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_onClick">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_onClick">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_onClick">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="hidOpenUrl" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" Style="display: none" />
    <asp:TextBox ID="hidOrder_Status" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtKeyword" runat="server" />
    门店：<uc:UCBranchNo ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_onClick" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvSalesList" runat="server" AutoGenerateColumns="False" OnBind="gvSalesList_Bind" OnRowDataBound="gvSalesList_RowDataBound" data-selbox="hidSaleID" data-selcol="1">
    <Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:HyperLinkFieldEx ColName="id" DataTextField="id" HeaderText="编号" />
        <tc3:BoundFieldEx ColName="name" DataField="name" HeaderText="名称" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:BoundFieldEx ColName="is_use" DataField="is_use" HeaderText="状态" />
        <tc3:BoundFieldEx ColName="return_rate" DataField="return_rate" HeaderText="提成比例" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        <tc3:BoundFieldEx ColName="create_datetime" DataField="create_datetime" HeaderText="创建时间" />
        <tc3:BoundFieldEx ColName="last_modify_datetime" DataField="last_modify_datetime" HeaderText="修改时间" />
        <tc3:BoundFieldEx ColName="supcust_clsname" DataField="supcust_clsname" HeaderText="配送区域" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    </div>
    <asp:TextBox ID="hidGvColIndex" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidSaleID" runat="server" />
</asp:Content>
