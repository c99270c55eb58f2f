<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="存款付款设置" Inherits="ProCode_Vip_SavePaySetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>存款付款设置</h3>
    <asp:CheckBox ID="chkEnableSavePay" runat="server" Text="设置存款付款启用标志" />
    <asp:DropDownList ID="ddlVipType" runat="server" />
    <asp:RadioButton ID="rdoCls" runat="server" OnCheckedChanged="rdoCls_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoBrand" runat="server" />
    <uc:UCBaseCode ID="ucItemCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucItemBrand" runat="server" UCBaseType="TrandMark" />
    <asp:TextBox ID="txtPayRate" runat="server" />
    <asp:Button ID="btnAdd1" runat="server" Text="新增" />
    <asp:Button ID="btnDel1" runat="server" Text="删除" />
    <tc3:GridViewEx ID="gvPaySet" runat="server"></tc3:GridViewEx>
    <asp:TextBox ID="hidDelTypeNo" runat="server" Style="display: none" />
    <asp:Button ID="btnSave" runat="server" Text="保存" />
    <asp:Button ID="btnExit" runat="server" Text="btnExit" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="新增" />
    <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" Text="删除" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
</asp:Content>
