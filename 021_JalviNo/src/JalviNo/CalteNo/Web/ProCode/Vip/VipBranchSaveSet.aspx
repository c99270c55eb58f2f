<%@ Page MasterPageFile="~/MasterPage.master" Title="门店储值设置" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipBranchSaveSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>门店储值设置</h3>
    <button type="button" id="btnInsert" runat="server">新增</button>
    <button type="button" id="btnModify" runat="server">修改</button>
    <button type="button" id="btnDelete" runat="server">删除</button>
    <button type="button" id="btnExit" runat="server">关闭</button>
    <asp:Image ID="Image8" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvVipRecharge" runat="server" OnBind="gvVipRecharge_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="HFlowID" runat="server" />
    <div>分店机构：<uc:UCBaseCode ID="txtBranchList" runat="server" UCBaseType="Branch" /></div>
    <div>授权金额：<asp:TextBox ID="txtEndAmt" runat="server" /></div>
    <div>开始日期：<asp:TextBox ID="txtBeginDate" runat="server" /></div>
    <div>结束日期：<asp:TextBox ID="txtEndDate" runat="server" /></div>
    <div>授权方式：<asp:DropDownList ID="ddlGrantType" runat="server" /></div>
</asp:Content>
