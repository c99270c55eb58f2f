<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="新品默认值" Inherits="ProCode_Bas_NewItemDefault" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>新品默认值</h3>
    <asp:Button ID="btnSave" runat="server" Text="保存" />
    <div>货品类型：<asp:DropDownList ID="ddlItemType" runat="server" OnSelectedIndexChanged="ddlItemType_SelectedIndexChanged" AutoPostBack="True" /></div>
    <div>分配方式：<asp:DropDownList ID="ddlListDpfmType" runat="server"><asp:ListItem Value="0">按比例</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem></asp:DropDownList></div>
    <asp:RadioButtonList ID="rdoBranchPrice" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoChangePrice" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoDiscount" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoPoint" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoPosgive" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoPromotionFlag" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoPurchase" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoStock" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <div>加盟商基准零售价：<asp:TextBox ID="txtBasePrice" runat="server" /></div>
    <div>品牌：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>助记码：<asp:TextBox ID="txtHelpCode" runat="server" /></div>
    <div>类别：<uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" /></div>
    <div>货号规格：<asp:TextBox ID="txtItemSize" runat="server" /></div>
    <div>订货周期（天）：<asp:TextBox ID="txtPoCycle" runat="server" /></div>
    <div>商品价格：<asp:TextBox ID="txtPrice" runat="server" /></div>
    <div>进项税率：<asp:TextBox ID="txtPurchaseTax" runat="server" /></div>
    <asp:TextBox ID="txtRate" runat="server" />
    <div>最低售价：<asp:TextBox ID="txtSaleMinPrice" runat="server" /></div>
    <div>最新售价：<asp:TextBox ID="txtSalePrice" runat="server" /></div>
    <div>销项税率：<asp:TextBox ID="txtSaleTax" runat="server" /></div>
    <div>方案价：<asp:TextBox ID="txtSchemePrice" runat="server" /></div>
    <div>商品名称：<asp:TextBox ID="txtSubName" runat="server" /></div>
    <div>主供应商：<uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" /></div>
    <div>单位：<asp:TextBox ID="txtUnitNo" runat="server" /></div>
    <div>会员价：<asp:TextBox ID="txtVipPrice" runat="server" /></div>
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
</asp:Content>
