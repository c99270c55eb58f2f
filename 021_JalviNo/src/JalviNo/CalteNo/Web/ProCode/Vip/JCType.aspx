<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_JCType" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="btnModify" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" OnRowDataBound="gvItemFabric_RowDataBound" OnBind="gvItemFabric_Bind"></tc3:GridViewEx>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:Label ID="lbItemCls" runat="server"></asp:Label>
    <asp:TextBox ID="txtCodeID" runat="server" />
    <asp:TextBox ID="txtCodeName" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="btnBack" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
</form>
</body>
</html>
