<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Title="门店支付宝设置" Inherits="ProCode_Adm_BranchZfb" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>门店支付宝设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">保存</button>
    <button type="button" id="btnExit" runat="server" onclick="CloseTabPage()">退出</button>
    <asp:HiddenField ID="HSelectItems" runat="server" />
    <asp:HiddenField ID="HCardID" runat="server" />
    <asp:HiddenField ID="HCardNO" runat="server" />
    <asp:HiddenField ID="HCardType" runat="server" />
    <tc3:GridViewEx ID="gvTendItemList" runat="server" AutoGenerateColumns="False" OnCellEdit="gvTendItemList_CellEdit" OnBind="gvTendItemList_Bind">
    <Columns>
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:EditCellField ColName="branch_zno" DataField="branch_zno" HeaderText="支付宝账号" ByteCount="60" />
    </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="HItemRow" runat="server" />
    <asp:HiddenField ID="HItemNo" runat="server" />
</asp:Content>
