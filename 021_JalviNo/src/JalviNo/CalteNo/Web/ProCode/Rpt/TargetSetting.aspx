<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_TargetSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVTargetType" runat="server" OnSelectedNodeChanged="TVTargetType_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <input type="text" id="hideFileName" runat="server" />
    <input type="file" id="fileUploadItemNo" runat="server" />
    <button type="button" id="btnImport" runat="server" OnServerClick="btnImport_Click">btnImport</button>
    <button type="button" id="Button1" runat="server">Button1</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="btnSearch" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvMsg" runat="server" OnBind="gvMsg_Bind" OnRowDataBound="gvMsg_RowDataBound"></tc3:GridViewEx>
    <asp:HiddenField ID="Hyearmonth" runat="server" />
    <asp:HiddenField ID="Hcodeid" runat="server" />
    <asp:HiddenField ID="Htimetype" runat="server" />
    <asp:HiddenField ID="Hplantype" runat="server" />
    <asp:HiddenField ID="Htargettype" runat="server" />
    <asp:HiddenField ID="Htargetname" runat="server" />
</form>
</body>
</html>
