<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Vip_VipInfo" Title="会员档案" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员档案</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="divTree">
    <asp:TreeView ID="TVVipType" runat="server" OnSelectedNodeChanged="TVVip_Type_SelectedNodeChanged" />
    </div>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnExport" runat="server" OnServerClick="btnExport_Click">导出</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="hidCardID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidVipType" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPageIndex" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtCardID" runat="server" />
    <asp:CheckBox ID="chkCardType" runat="server" Text="按会员等级" />
    <asp:CheckBox ID="chkPreciseMatch" runat="server" Text="精确匹配" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" AutoGenerateColumns="False" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound" data-selbox="hidCardID" data-selcol="0">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="card_id" DataTextField="card_id" HeaderText="会员ID" />
            <tc3:HyperLinkFieldEx ColName="card_no" DataTextField="card_no" HeaderText="会员卡号" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="Type_Name" DataField="Type_Name" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
            <tc3:BoundFieldEx ColName="vip_tel" DataField="vip_tel" HeaderText="电话" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="下一页" Style="display: none" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="上一页" Style="display: none" />
</asp:Content>
