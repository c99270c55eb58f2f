<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Bas_NewItemDefault" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:Button ID="btnSave" runat="server" Text="btnSave" />
    <asp:DropDownList ID="ddlItemType" runat="server" OnSelectedIndexChanged="ddlItemType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:DropDownList ID="ddlListDpfmType" runat="server"><asp:ListItem Value="0">按比例</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem></asp:DropDownList>
    <asp:RadioButtonList ID="rdoBranchPrice" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoChangePrice" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoDiscount" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoPoint" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoPosgive" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoPromotionFlag" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoPurchase" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:RadioButtonList ID="rdoStock" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
    <asp:TextBox ID="txtBasePrice" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtHelpCode" runat="server" />
    <uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    <asp:TextBox ID="txtItemSize" runat="server" />
    <asp:TextBox ID="txtPoCycle" runat="server" />
    <asp:TextBox ID="txtPrice" runat="server" />
    <asp:TextBox ID="txtPurchaseTax" runat="server" />
    <asp:TextBox ID="txtRate" runat="server" />
    <asp:TextBox ID="txtSaleMinPrice" runat="server" />
    <asp:TextBox ID="txtSalePrice" runat="server" />
    <asp:TextBox ID="txtSaleTax" runat="server" />
    <asp:TextBox ID="txtSchemePrice" runat="server" />
    <asp:TextBox ID="txtSubName" runat="server" />
    <uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <asp:TextBox ID="txtUnitNo" runat="server" />
    <asp:TextBox ID="txtVipPrice" runat="server" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
</asp:Content>
