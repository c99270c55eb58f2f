<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Visit_VisitType" Title="回访类型" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>回访类型</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="divTree"><asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" /></div>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    </div>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvItemFabric" runat="server" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound" OnRowCreated="gvItemCls_gvItemFabric" AutoGenerateColumns="False">
    <Columns>
        <tc3:HyperLinkFieldEx ColName="visit_typeno" DataTextField="visit_typeno" HeaderText="回访类型编码" />
        <tc3:BoundFieldEx ColName="visit_type" DataField="visit_type" HeaderText="回访类型名称" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    </div>
    <asp:Panel ID="pnlInsert" runat="server" Style="display: none">
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    回访类型编码：<asp:TextBox ID="txtCodeID" runat="server" />
    回访类型名称：<asp:TextBox ID="txtCodeName" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
    </asp:Panel>
<script type="text/javascript">
    // 保存 of the visit type panel (VisitType.aspx.cs btnSave_Click): a new type's code has two characters.
    function SaveCheckBrand() {
        var code = _el('txtCodeID');
        if (trim(_el('hidClsNo').value) === '' && trim(code.value).length != 2) {
            alert('请输入两位数的回访类型编码！');
            code.focus();
            return false;
        }
        return true;
    }
</script>
</asp:Content>
