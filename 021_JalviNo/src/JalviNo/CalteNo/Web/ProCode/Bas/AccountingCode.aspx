<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_AccountingCode" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:TextBox ID="hidPayType" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <tc3:GridViewEx ID="gvItemFabric" runat="server" OnBind="gvItemFabric_Bind" OnRowDataBound="gvItemFabric_RowDataBound"></tc3:GridViewEx>
    <asp:Label ID="lbItemCls" runat="server"></asp:Label>
    <asp:TextBox ID="txtPayWay" runat="server" />
    <asp:TextBox ID="txtPayName" runat="server" />
    <asp:TextBox ID="txt_rate" runat="server" />
    <table><tr id="trJf" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxJf_flag" runat="server" />
    <table><tr><td id="tdAcc_flag" runat="server"></td></tr></table>
    <asp:CheckBox ID="cbxAcc_Flag" runat="server" />
    <table><tr id="trJk" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxJk_flag" runat="server" />
    <table><tr id="trOpenDrawerFlag" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxOpenDrawerFlag" runat="server" />
    <table><tr id="trVirtualFlag" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxVirtualFlag" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <div id="jk_tips" runat="server"></div>
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="btnBack" />
</form>
</body>
</html>
