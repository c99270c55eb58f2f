<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipRechargeSpecDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>专项储值方案</title></head>
<body>
<form id="form1" runat="server">
    <h3>专项储值方案</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:TextBox ID="hidtxtType" runat="server" Style="display: none" />
    <div>方案编号：<asp:TextBox ID="txtPlanNo" runat="server" /></div>
    <div>方案名称：<asp:TextBox ID="txtPlanName" runat="server" /></div>
    <div>分店机构：<asp:TextBox ID="txtBranchList" runat="server" /></div>
    <div>专项储值项目：<asp:DropDownList ID="ddlSaleItems" runat="server" OnSelectedIndexChanged="ddlSaleItems_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="C" Text="类别" /><asp:ListItem Value="B" Text="品牌" /><asp:ListItem Value="I" Text="商品" /><asp:ListItem Value="J" Text="计次" /><asp:ListItem Value="S" Text="门店" /></asp:DropDownList></div>
    <div>类别：<uc:UCBaseCode ID="txtClass" runat="server" UCBaseType="ItemCls" /></div>
    <div>品牌：<uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" /></div>
    <div>商品：<uc:UCBaseCode ID="txtItem" runat="server" UCBaseType="ItemNo" /></div>
    <div>计次：<uc:UCBaseCode ID="txtJici" runat="server" /></div>
    <div>门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>付款比例：<asp:TextBox ID="txtPayRate" runat="server" /></div>
    <asp:Button ID="btnAddSpec" runat="server" OnClick="btnAddSpec_Click" Text="添加" />
    <asp:Button ID="btnDelSpec" runat="server" OnClick="btnDelSpec_Click" Text="删除" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvSpec" runat="server" AutoGenerateColumns="False" IsEidt="True" OnCellEdit="gvSpec_CellEdit" data-selbox="hidDelTypeNo" data-selkey="{1}|{0}">
        <Columns>
            <tc3:BoundFieldEx ColName="check_flag" DataField="check_flag" HeaderText="专项类型" />
            <tc3:BoundFieldEx ColName="check_item_no" DataField="check_item_no" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="check_item_name" DataField="check_item_name" HeaderText="名称" />
            <tc3:EditCellField ColName="pay_rate" DataField="pay_rate" HeaderText="付款比例" />
        </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="hidDelTypeNo" runat="server" Style="display: none" />
    <input type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click" value="保存" />
</form>
</body>
</html>
