<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_RegisteKLKLShop" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">btnInsert</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidOpenUrl" runat="server" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" />
    <asp:TextBox ID="hidOrder_Status" runat="server" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvKLKLList" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvKLKLList_RowDataBound" OnBind="gvKLKLList_Bind">
    <Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:HyperLinkFieldEx ColName="shopid" DataTextField="shopid" HeaderText="商户号" />
        <tc3:BoundFieldEx ColName="other" DataField="other" HeaderText="备注" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="登记日期" />
    </Columns>
    </tc3:GridViewEx>
    <asp:Panel ID="modalPanel" runat="server"></asp:Panel>
    <asp:Panel ID="panelHeader" runat="server"></asp:Panel>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <input type="hidden" id="hidImgClick" />
    <asp:TextBox ID="txtShopID" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
    <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtender" runat="server" />
    <asp:TextBox ID="hidIsNew" runat="server" />
    <asp:TextBox ID="hidBranchNo" runat="server" />
    <asp:TextBox ID="hidShopId" runat="server" />
    <asp:TextBox ID="hidGvColIndex" runat="server" />
</form>
</body>
</html>
