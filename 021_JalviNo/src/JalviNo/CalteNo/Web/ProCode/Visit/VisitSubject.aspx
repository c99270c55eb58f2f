<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Visit_VisitSubject" Title="回访主题" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>回访主题</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="hidden" id="hidstdt" runat="server" />
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="divTree"><asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" /></div>
    <div id="div_RootHeader">
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    </div>
    <asp:TextBox ID="hidClsNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDetId" runat="server" Style="display: none" />
    <asp:TextBox ID="txtSubjs" runat="server" Style="display: none" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="btnSearch" Style="display: none" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="div3"><tc3:GridViewEx ID="gvItemFabric" runat="server" OnRowDataBound="gvItemFabric_RowDataBound" OnBind="gvItemFabric_Bind" OnCellEdit="gvItemFabric_CellEdit" AutoGenerateColumns="False">
    <Columns>
        <tc3:HyperLinkFieldEx ColName="visit_subjectno" DataTextField="visit_subjectno" HeaderText="主题编码" />
        <tc3:BoundFieldEx ColName="visit_subject" DataField="visit_subject" HeaderText="主题名称" />
        <tc3:BoundFieldEx ColName="visit_type" DataField="visit_type" HeaderText="回访类型" />
        <tc3:BoundFieldEx ColName="visit_cycle" DataField="visit_cycle" HeaderText="周期" />
        <tc3:BoundFieldEx ColName="visit_state" DataField="visit_state" HeaderText="启用" />
        <tc3:BoundFieldEx ColName="visit_std" DataField="visit_std" HeaderText="回访标准" />
    </Columns>
    </tc3:GridViewEx></div>
    <asp:Image ID="Image4" runat="server" />
    <asp:Label ID="lblReview" runat="server" Visible="false"></asp:Label>
    <asp:Button ID="ImgPageInsert" runat="server" OnClick="ImgPageInsert_Click" Text="新增明细" />
    <asp:Button ID="ImgPageUpdate" runat="server" OnClick="ImgPageUpdate_Click" Text="修改明细" />
    <asp:Button ID="ImgDelete" runat="server" OnClick="ImgDelete_Click" Text="删除明细" />
    <tc3:GridViewEx ID="gvObjectDetail" runat="server" OnBind="gvObjectDetail_Bind" OnRowDataBound="gvObjectDetail_RowDataBound" AutoGenerateColumns="False">
    <Columns>
        <tc3:BoundFieldEx ColName="visit_subjectno" DataField="visit_subjectno" HeaderText="主题编码" />
        <tc3:HyperLinkFieldEx ColName="visit_detailno" DataTextField="visit_detailno" HeaderText="明细编码" />
        <tc3:BoundFieldEx ColName="visit_detail" DataField="visit_detail" HeaderText="明细名称" />
        <tc3:BoundFieldEx ColName="visit_stdt" DataField="visit_stdt" HeaderText="满意度标准" />
    </Columns>
    </tc3:GridViewEx>
    <asp:Panel ID="pnlInsert" runat="server" Style="display: none">
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    主题编码：<asp:TextBox ID="txtCodeID" runat="server" />
    主题名称：<asp:TextBox ID="txtCodeName" runat="server" />
    回访标准：<asp:TextBox ID="txtVisitstd" runat="server" />
    周期(天)：<asp:TextBox ID="txtVisitcycle" runat="server" />
    <asp:CheckBox ID="ckState" runat="server" Text="启用" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="返回" />
    </asp:Panel>
    <asp:Panel ID="Panel1" runat="server" Style="display: none">
    <asp:Label ID="Label1" runat="server"></asp:Label>
    主题编码：<asp:TextBox ID="txtSubjectNo" runat="server" />
    明细编码：<asp:TextBox ID="txtDetailID" runat="server" />
    满意度标准：<asp:DropDownList ID="Dwsdt" runat="server">
        <asp:ListItem Value="1星">1星</asp:ListItem>
        <asp:ListItem Value="2星">2星</asp:ListItem>
        <asp:ListItem Value="3星">3星</asp:ListItem>
        <asp:ListItem Value="4星">4星</asp:ListItem>
        <asp:ListItem Value="5星">5星</asp:ListItem>
    </asp:DropDownList>
    明细名称：<asp:TextBox ID="txtDetailName" runat="server" />
    <asp:Label ID="lblInfo2" runat="server"></asp:Label>
    <asp:Button ID="btnSave2" runat="server" OnClick="btnSave2_Click" Text="保存" />
    <asp:Button ID="Close2" runat="server" OnClick="Close2_Click" Text="关闭" />
    </asp:Panel>
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
<script type="text/javascript">
    // 保存 of the detail panel (VisitSubject.aspx.cs btnSave2_Click): a detail needs its code.
    function SaveCheckDetail() {
        var code = _el('txtDetailID');
        if (trim(code.value) === '') {
            alert('明细编码不能为空,请重新输入！');
            code.focus();
            return false;
        }
        return true;
    }
</script>
</asp:Content>
