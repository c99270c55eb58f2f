<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Fim_FLSheet" MasterPageFile="~/ProCode/SheetDetailPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="CPHSheetMaster" runat="server">
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <uc:UCOperDate ID="txtBeginWithEnd" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="hidSheetFLDate" runat="server" />
    <asp:Button ID="btnSupcust" runat="server" OnClick="btnSupcust_Click" Text="btnSupcust" />
</asp:Content>
<asp:Content ContentPlaceHolderID="CHPSheetDetail" runat="server">
    <tc3:GridViewEx ID="gvStandard" runat="server" OnCellEdit="gvStandard_CellEdit"></tc3:GridViewEx>
</asp:Content>
