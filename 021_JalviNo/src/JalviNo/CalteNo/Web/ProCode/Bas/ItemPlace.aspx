<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemPlace" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TreeView ID="TVItemType" runat="server" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="btnModify" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:FileUpload ID="fileUploadItemNo" runat="server" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound"></tc3:GridViewEx>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:TextBox ID="hidParent" runat="server" />
    <asp:HiddenField ID="hidTreeSelectedValue" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="Button1" />
</form>
</body>
</html>
