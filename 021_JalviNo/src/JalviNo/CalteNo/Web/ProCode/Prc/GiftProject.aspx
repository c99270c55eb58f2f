<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_GiftProject" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound"></tc3:GridViewEx>
    <asp:DropDownList ID="ddlTypeName" runat="server" />
    <asp:DropDownList ID="ddlTypeNameAll" runat="server" />
    <asp:TextBox ID="hidNewBranchName" runat="server" />
    <asp:TextBox ID="hidNewOperId" runat="server" />
    <asp:TextBox ID="hidNewOperDate" runat="server" />
    <asp:TextBox ID="hidNewBegin" runat="server" />
    <asp:TextBox ID="hidNewEnd" runat="server" />
    <asp:TextBox ID="hidGiftNo" runat="server" />
    <asp:DropDownList ID="rblStatus" runat="server" />
    <uc:UCBaseCode ID="txtOperID" runat="server" />
    <asp:TextBox ID="txtGiftNo" runat="server" />
    <asp:Panel ID="pnlNew" runat="server"></asp:Panel>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:TextBox ID="txtGiftNoInput" runat="server" />
    <asp:DropDownList ID="ddlStatusInput" runat="server" />
    <asp:TextBox ID="txtAmtInput" runat="server" />
    <uc:UCOperDate ID="txtVaildDateInput" runat="server" />
    <asp:TextBox ID="txtBranchInput" runat="server" />
    <asp:TextBox ID="txtOperIDInput" runat="server" />
    <asp:TextBox ID="txtOperDateInput" runat="server" />
    <asp:TextBox ID="txtBranchList" runat="server" />
    <asp:TextBox ID="txtBranchNameList" runat="server" />
    <asp:DropDownList ID="ddlGrantType" runat="server" />
    <asp:TextBox ID="txtDataList" runat="server" />
    <asp:TextBox ID="txtDataNameList" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="btnModify" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="btnOK" />
    <asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" Text="btnCreate" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
