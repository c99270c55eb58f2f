<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ValueTendCardRecharge" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="btnAdd" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnOpen" runat="server" Text="btnOpen" />
    <asp:Button ID="btnApprove" runat="server" OnClick="btnApprove_Click" Text="btnApprove" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
    <asp:Button ID="btnExit" runat="server" Text="btnExit" />
    <asp:Button ID="btnLoad" runat="server" OnClick="btnLoad_Click" Text="btnLoad" />
    <asp:HiddenField ID="HIsChange" runat="server" />
    <asp:Image ID="Image3" runat="server" />
    <div id="spTitle" runat="server"></div>
    <asp:TextBox ID="txtSheetNO" runat="server" />
    <asp:Label ID="lblVipNO" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtUcVipID" runat="server" />
    <asp:HiddenField ID="txtVipNO" runat="server" />
    <asp:Button ID="btnLoadItem" runat="server" OnClick="btnLoadItem_Click" Text="btnLoadItem" />
    <asp:Label ID="lblFillAmt" runat="server"></asp:Label>
    <asp:TextBox ID="txtFillAmt" runat="server" />
    <uc:UCBaseCode ID="ucSaleman" runat="server" />
    <asp:DropDownList ID="ddlPayWay" runat="server" />
    <asp:Button ID="hidPayBack" runat="server" OnClick="hidPayBack_Click" Text="hidPayBack" />
    <asp:Label ID="lblComments" runat="server"></asp:Label>
    <asp:TextBox ID="txtComments" runat="server" OnTextChanged="txtComments_TextChanged" AutoPostBack="True" />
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
    <tc3:GridViewEx ID="gvTendItemList" runat="server" AutoGenerateColumns="False" OnBind="gvTendItemList_Bind" OnCellEdit="gvTendItemList_CellEdit">
        <Columns>
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="item_no" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="sale_price" />
            <tc3:BoundFieldEx ColName="old_qty" DataField="old_qty" HeaderText="old_qty" />
            <tc3:BoundFieldEx ColName="old_amt" DataField="old_amt" HeaderText="old_amt" />
            <tc3:BoundFieldEx ColName="num1" DataField="num1" HeaderText="num1" />
            <tc3:EditCellField ColName="num2" DataField="num2" HeaderText="num2" />
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="HItemRow" runat="server" />
    <asp:TextBox ID="hidSheetNo" runat="server" />
</form>
</body>
</html>
