<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" Title="计次类型" AutoEventWireup="true" Inherits="ProCode_Vip_JCType" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>计次类型</h3>
    <div id="divTree">
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    </div>
    <div id="div_RootHeader">
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemFabric" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvItemFabric_RowDataBound" OnBind="gvItemFabric_Bind">
        <Columns>
            <tc3:HyperLinkFieldEx ColName="code_id" DataTextField="code_id" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="code_name" DataField="code_name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <div id="divFrom" style="display: none">
    <div><asp:Label ID="lbItemCls" runat="server"></asp:Label></div>
    <div>编码：<asp:TextBox ID="txtCodeID" runat="server" /></div>
    <div>名称：<asp:TextBox ID="txtCodeName" runat="server" /></div>
    <div>备注：<asp:TextBox ID="txtMemo" runat="server" /></div>
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
    </div>
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</asp:Content>
