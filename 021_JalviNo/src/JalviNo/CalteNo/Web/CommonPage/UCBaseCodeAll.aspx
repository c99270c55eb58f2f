<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCBaseCodeAll" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txtPageName" runat="server" />
    <asp:TextBox ID="txtUCType" runat="server" />
    <asp:TextBox ID="txtItemNO" runat="server" />
    <asp:TextBox ID="txtValueNotIn" runat="server" />
    <asp:TextBox ID="hidflg" runat="server" />
    <input type="hidden" id="HidNO" runat="server" />
    <input type="hidden" id="HidName" runat="server" />
    <div id="divDetail" runat="server"></div>
    <asp:Label ID="lblQuery" runat="server"></asp:Label>
    <asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="hidQuery" />
    <asp:Button ID="btnInsert" runat="server" Text="btnInsert" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="btnOK" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" Text="btnClear" />
    <tc3:GridViewEx ID="gvBaseCode" runat="server" OnRowDataBound="gvBaseCode_RowDataBound" OnBind="gvBaseCode_Bing"></tc3:GridViewEx>
</form>
</body>
</html>
