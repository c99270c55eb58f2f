<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemTaxNo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="btnModify" />
    <asp:FileUpload ID="fileUploadItemNo" runat="server" />
    <tc3:GridViewEx ID="gvOrderList" runat="server" OnBind="gvOrderList_Bind" OnRowDataBound="gvOrderList_RowDataBound"></tc3:GridViewEx>
    <asp:TextBox ID="hidItemN0" runat="server" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    <asp:TextBox ID="txtItemNo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="Button1" />
</form>
</body>
</html>
