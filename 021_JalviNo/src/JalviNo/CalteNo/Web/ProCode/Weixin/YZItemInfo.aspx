<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_YZItemInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TreeView ID="TVItemType" runat="server" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:Button ID="btnReturn" runat="server" Text="btnReturn" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <tc3:GridViewEx ID="gvItemCls" runat="server" OnCellEdit="gvItemCls_CellEdit" OnBind="gvItemCls_Bind"></tc3:GridViewEx>
    <asp:TextBox ID="hidClsNo" runat="server" />
    <asp:TextBox ID="hidItemNO" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnDeleteItem" runat="server" OnClick="btnDeleteItem_Click" Text="btnDeleteItem" />
    <asp:Button ID="btnGroup" runat="server" OnClick="btnGroup_Click" Text="btnGroup" />
    <asp:Button ID="btnUnder" runat="server" OnClick="btnUnder_Click" Text="btnUnder" />
    <asp:Button ID="btnItemUp" runat="server" OnClick="btnItemUp_Click" Text="btnItemUp" />
    <asp:Button ID="btnItemCom" runat="server" OnClick="btnItemCom_Click" Text="btnItemCom" />
    <asp:Button ID="btnPriceCom" runat="server" OnClick="btnPriceCom_Click" Text="btnPriceCom" />
    <asp:Button ID="btnClassDown" runat="server" OnClick="btnClassDown_Click" Text="btnClassDown" />
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" />
</form>
</body>
</html>
