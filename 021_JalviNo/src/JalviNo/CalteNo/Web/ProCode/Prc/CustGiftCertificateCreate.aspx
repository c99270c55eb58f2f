<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_CustGiftCertificateCreate" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TreeView ID="TVVipType" runat="server" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_ServerClick">btnInsert</button>
    <button type="button" id="btnBatchInsert" runat="server" OnServerClick="btnBatchInsert_ServerClick">btnBatchInsert</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnModify" runat="server">btnModify</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidGiftNo" runat="server" />
    <asp:TextBox ID="hidCardID" runat="server" />
    <asp:TextBox ID="hidIsNew" runat="server" />
    <asp:TextBox ID="hidNewBranchName" runat="server" />
    <asp:TextBox ID="hidNewOperId" runat="server" />
    <asp:TextBox ID="hidNewOperDate" runat="server" />
    <asp:TextBox ID="hidNewBegin" runat="server" />
    <asp:TextBox ID="hidNewEnd" runat="server" />
    <asp:TextBox ID="txtCertNo" runat="server" />
    <asp:CheckBox ID="chkStatus" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound"></tc3:GridViewEx>
    <asp:Panel ID="pnlNew" runat="server"></asp:Panel>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <asp:TextBox ID="txtCertCode" runat="server" />
    <asp:DropDownList ID="ddlCertType" runat="server" />
    <asp:TextBox ID="txtCertVal" runat="server" />
    <div id="yy" runat="server"></div>
    <asp:TextBox ID="txtDescrible" runat="server" />
    <asp:TextBox ID="txtGiftNoInput" runat="server" />
    <asp:DropDownList ID="ddlStatusInput" runat="server" OnSelectedIndexChanged="ddlStatusInput_SelectedIndexChanged" AutoPostBack="True" />
    <uc:UCBaseCode ID="txtCardID" runat="server" />
    <asp:TextBox ID="txtBranchInput" runat="server" />
    <asp:TextBox ID="txtOperDateInput" runat="server" />
    <asp:TextBox ID="txtOperIDInput" runat="server" />
    <asp:TextBox ID="txtVaildBeginDateInput" runat="server" />
    <asp:TextBox ID="txtVaildEndDateInput" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="btnSave" />
    <asp:Button ID="btnBack" runat="server" Text="btnBack" />
</form>
</body>
</html>
