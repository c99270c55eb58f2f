<%@ Page Language="C#" AutoEventWireup="true" Title="返利单" Inherits="ProCode_Fim_FLSheet" MasterPageFile="~/ProCode/SheetDetailPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="CPHSheetMaster" runat="server">
    <h3>返利单</h3>
    <div>加盟店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" /></div>
    <div>日期：<uc:UCOperDate ID="txtBeginWithEnd" runat="server" /></div>
    <div>备注：<asp:TextBox ID="txtMemo" runat="server" /></div>
    <asp:TextBox ID="hidSheetFLDate" runat="server" Style="display: none" />
    <asp:Button ID="btnSupcust" runat="server" OnClick="btnSupcust_Click" Text="供应商" />
</asp:Content>
<asp:Content ContentPlaceHolderID="CHPSheetDetail" runat="server">
    <tc3:GridViewEx ID="gvStandard" runat="server" AutoGenerateColumns="false" OnCellEdit="gvStandard_CellEdit">
        <Columns>
            <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
            <tc3:EditCellField ColName="total_amt" DataField="total_amt" HeaderText="超过金额" AutoPostBack="True" />
            <tc3:EditCellField ColName="return_amt" DataField="return_amt" HeaderText="返利金额" AutoPostBack="True" />
        </Columns>
    </tc3:GridViewEx>
</asp:Content>
