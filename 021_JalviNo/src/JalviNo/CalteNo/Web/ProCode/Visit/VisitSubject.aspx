<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Visit_VisitSubject" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="hidden" id="hidstdt" runat="server" />
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:TextBox ID="hidDetId" runat="server" />
    <asp:TextBox ID="txtSubjs" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="btnSearch" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <div id="div3"><tc3:GridViewEx ID="gvItemFabric" runat="server" OnRowDataBound="gvItemFabric_RowDataBound" OnBind="gvItemFabric_Bind" OnCellEdit="gvItemFabric_CellEdit"></tc3:GridViewEx></div>
    <asp:Image ID="Image4" runat="server" />
    <asp:Label ID="lblReview" runat="server"></asp:Label>
    <asp:Button ID="ImgPageInsert" runat="server" OnClick="ImgPageInsert_Click" Text="ImgPageInsert" />
    <asp:Button ID="ImgPageUpdate" runat="server" OnClick="ImgPageUpdate_Click" Text="ImgPageUpdate" />
    <asp:Button ID="ImgDelete" runat="server" OnClick="ImgDelete_Click" Text="ImgDelete" />
    <tc3:GridViewEx ID="gvObjectDetail" runat="server" OnBind="gvObjectDetail_Bind" OnRowDataBound="gvObjectDetail_RowDataBound"></tc3:GridViewEx>
    <asp:Panel ID="pnlInsert" runat="server"></asp:Panel>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <asp:TextBox ID="txtCodeID" runat="server" />
    <asp:TextBox ID="txtCodeName" runat="server" />
    <asp:TextBox ID="txtVisitstd" runat="server" />
    <asp:TextBox ID="txtVisitcycle" runat="server" />
    <asp:CheckBox ID="ckState" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="btnBack" />
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:TextBox ID="txtSubjectNo" runat="server" />
    <asp:TextBox ID="txtDetailID" runat="server" />
    <asp:DropDownList ID="Dwsdt" runat="server" />
    <asp:TextBox ID="txtDetailName" runat="server" />
    <asp:Label ID="lblInfo2" runat="server"></asp:Label>
    <asp:Button ID="btnSave2" runat="server" OnClick="btnSave2_Click" Text="btnSave2" />
    <asp:Button ID="Close2" runat="server" OnClick="Close2_Click" Text="Close2" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
