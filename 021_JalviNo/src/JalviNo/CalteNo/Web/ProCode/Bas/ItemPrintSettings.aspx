<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_ItemPrintSettings" Title="商品打印设置" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>商品打印设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    分类方式：<asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">类别</asp:ListItem><asp:ListItem Value="1">品牌</asp:ListItem><asp:ListItem Value="2">供应商</asp:ListItem></asp:DropDownList>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSaves" runat="server" onclick="SavePrint()">保存</button>
    <button type="button" id="btnReturn" runat="server" onclick="window.close()">返回</button>
    <asp:HiddenField ID="hidClsPPSup" runat="server" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    货号：<asp:TextBox ID="txtItemNo" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:TextBox ID="hidRolesNo" runat="server" Style="display: none" />
    <div id="divHead" runat="server"></div>
    <div id="divRight" runat="server"></div>
    <asp:TextBox ID="IDS" runat="server" Style="display: none" />
    <asp:TextBox ID="IDSNO" runat="server" Style="display: none" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
<script type="text/javascript">
    /* 保存: each item's print boxes as "<item_no>_grant<N>=1|0" (their rid), comma-joined, to Save; the list stays as saved. */
    function SavePrint() {
        var data = Array.prototype.map.call(document.querySelectorAll('input[rid]'), function (c) { return c.getAttribute('rid') + '=' + (c.checked ? 1 : 0); });
        alert(ProCode_Bas_ItemPrintSettings.Save(data.join(',')).value);
    }
</script>
</asp:Content>
