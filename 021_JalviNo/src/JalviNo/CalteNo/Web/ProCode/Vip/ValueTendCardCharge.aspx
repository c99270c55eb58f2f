<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ValueTendCardCharge" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnAdd" runat="server" OnServerClick="btnAdd_Click">btnAdd</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_Click">btnSave</button>
    <button type="button" id="btnOpen" runat="server">btnOpen</button>
    <button type="button" id="btnApprove" runat="server" OnServerClick="btnApprove_Click">btnApprove</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnExit" runat="server">btnExit</button>
    <asp:Button ID="btnLoad" runat="server" OnClick="btnLoad_Click" Text="btnLoad" />
    <asp:HiddenField ID="HIsChange" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    <div id="spTitle" runat="server"></div>
    <asp:TextBox ID="txtSheetNO" runat="server" />
    <asp:Label ID="lblVipNO" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtUcVipID" runat="server" />
    <asp:HiddenField ID="txtVipNO" runat="server" />
    <asp:Button ID="btnLoadItem" runat="server" OnClick="btnLoadItem_Click" Text="btnLoadItem" />
    <asp:Label ID="lblOriItem" runat="server"></asp:Label>
    <asp:DropDownList ID="ddlOriItem" runat="server" OnSelectedIndexChanged="ddlOriItem_SelectedIndexChanged" AutoPostBack="True" />
    <asp:Label ID="lblOriQty" runat="server"></asp:Label>
    <asp:TextBox ID="txtOriQty" runat="server" OnTextChanged="txtOriQty_TextChanged" AutoPostBack="True" />
    <asp:HiddenField ID="HMaxQty" runat="server" />
    <asp:Label ID="lblSalePrice" runat="server"></asp:Label>
    <asp:TextBox ID="txtSalePrice" runat="server" />
    <asp:Label ID="lblOriAmt" runat="server"></asp:Label>
    <asp:TextBox ID="txtOriAmt" runat="server" />
    <asp:Label ID="lblComments" runat="server"></asp:Label>
    <asp:TextBox ID="txtComments" runat="server" />
    <asp:Label ID="lblOper" runat="server"></asp:Label>
    <asp:TextBox ID="txtOper" runat="server" />
    <asp:Label ID="lblOperTime" runat="server"></asp:Label>
    <asp:TextBox ID="txtOperTime" runat="server" />
    <asp:Label ID="lblApporve" runat="server"></asp:Label>
    <asp:TextBox ID="txtApporve" runat="server" />
    <asp:HiddenField ID="HIsApporve" runat="server" />
    <div id="ApproveDiv" runat="server"></div>
    <asp:Label ID="lblchkStatus" runat="server"></asp:Label>
    <asp:Label ID="lblApporveTime" runat="server"></asp:Label>
    <asp:TextBox ID="txtApporveTime" runat="server" />
    <asp:Image ID="Image4" runat="server" />
    <div id="Span1" runat="server"></div>
    <tc3:GridViewEx ID="gvTendItemList" runat="server" OnBind="gvTendItemList_Bind" OnCellEdit="gvTendItemList_CellEdit" OnRowDataBound="gvTendItemList_RowDataBound"></tc3:GridViewEx>
</form>
</body>
</html>
