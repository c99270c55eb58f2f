<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_BasicCodeSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div id="divDetail" runat="server"></div>
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="hidQuery" />
    <asp:Button ID="btnInsert" runat="server" Text="btnInsert" />
    <asp:Button ID="btnOK" runat="server" Text="btnOK" />
    <asp:TextBox ID="txtPageName" runat="server" />
    <asp:TextBox ID="txtUCType" runat="server" />
    <asp:TextBox ID="txtItemNO" runat="server" />
    <asp:TextBox ID="hidflg" runat="server" />
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind" OnSorting="gvItemList_Sorting" OnPageIndexChanging="gvItemList_PageIndexChanging" OnRowDataBound="gvItemList_RowDataBound"></tc3:GridViewEx>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
    <asp:HiddenField ID="hidReturnRowData" runat="server" />
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" />
    <asp:Label ID="lbItemCls" runat="server"></asp:Label>
    <asp:TextBox ID="txtCodeID" runat="server" />
    <asp:TextBox ID="txtCodeName" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="btnBack" />
</form>
</body>
</html>
