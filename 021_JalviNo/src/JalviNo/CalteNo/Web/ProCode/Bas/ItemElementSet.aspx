<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemElementSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">btnQuery</button>
    <button type="button" id="btnSave" runat="server">btnSave</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidOpenUrl" runat="server" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" />
    <asp:TextBox ID="hidOrder_Status" runat="server" />
    <input type="hidden" id="hidDetailData" runat="server" />
    <input type="hidden" id="hidSysParams" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnINQuery" runat="server" Text="btnINQuery" />
    <asp:TextBox ID="txtBranchNo" runat="server" />
    <asp:Button ID="btnSetCompose" runat="server" OnClick="btnSetCompose_Click" Text="btnSetCompose" />
    <uc:UCCalendar ID="ucOperDate" runat="server" />
    <asp:Button ID="btnReSet" runat="server" OnClick="btnReSet_Click" Text="btnReSet" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvSheetQuery" runat="server" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound"></tc3:GridViewEx>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image2" runat="server" />
    <asp:Button ID="ImgDeleteRow" runat="server" Text="ImgDeleteRow" />
    <tc3:GridViewEx ID="gvStandard" runat="server" OnBind="gvStandard_Bind" OnCellEdit="gvStandard_CellEdit"></tc3:GridViewEx>
    <asp:Button ID="btnSelectRow" runat="server" OnClick="btnSelectRow_Click" Text="btnSelectRow" />
    <asp:HiddenField ID="HSelectID" runat="server" />
    <asp:Button ID="btnDeleteRow" runat="server" OnClick="btnDeleteRow_Click" Text="btnDeleteRow" />
</form>
</body>
</html>
