<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_RegistePOSNo" %>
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
    <button type="button" id="btnUnLock" runat="server" OnServerClick="btnUnLock_Click">btnUnLock</button>
    <button type="button" id="btnApprove" runat="server" OnServerClick="btnApprove_Click">btnApprove</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">btnPrint</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidOpenUrl" runat="server" />
    <asp:TextBox ID="hidSheet_No" runat="server" />
    <asp:TextBox ID="hidApprove_Flag" runat="server" />
    <asp:TextBox ID="hidOrder_Status" runat="server" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:TextBox ID="txtBranch" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <asp:Label ID="lblMicroTip" runat="server"></asp:Label>
    <tc3:GridViewEx ID="gvPOSList" runat="server" AutoGenerateColumns="False" OnBind="gvPOSList_Bind" OnRowDataBound="gvPOSList_RowDataBound">
    <Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店编号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" />
        <tc3:HyperLinkFieldEx ColName="pos_id" DataTextField="pos_id" HeaderText="POS机号" />
        <tc3:BoundFieldEx ColName="pos_desc" DataField="pos_desc" HeaderText="POS机描述" />
        <tc3:BoundFieldEx ColName="pos_store" DataField="pos_store" HeaderText="仓库" />
        <tc3:BoundFieldEx ColName="pos_mac" DataField="pos_mac" HeaderText="MAC地址" />
        <tc3:BoundFieldEx ColName="host_name" DataField="host_name" HeaderText="计算机名" />
        <tc3:BoundFieldEx ColName="status" DataField="status" HeaderText="状态" />
        <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核" />
        <tc3:BoundFieldEx ColName="ydpos_flag" DataField="ydpos_flag" HeaderText="移动POS" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="登记日期" />
        <tc3:BoundFieldEx ColName="last_time" DataField="last_time" HeaderText="最后登录时间" />
        <tc3:BoundFieldEx ColName="last_cashier" DataField="last_cashier" HeaderText="最后收银员" />
        <tc3:BoundFieldEx ColName="client_version" DataField="client_version" HeaderText="客户端版本" />
        <tc3:BoundFieldEx ColName="other" DataField="other" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    <asp:Panel ID="modalPanel" runat="server"></asp:Panel>
    <asp:Panel ID="panelHeader" runat="server"></asp:Panel>
    <asp:Label ID="lblClsTitle" runat="server"></asp:Label>
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <input type="hidden" id="hidImgClick" />
    <asp:TextBox ID="txtPosID" runat="server" />
    <asp:TextBox ID="txtPosName" runat="server" />
    <asp:DropDownList ID="ddlStore" runat="server" />
    <asp:DropDownList ID="ddlPos" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <table><tr><td id="tdMicroPos" runat="server"></td></tr></table>
    <asp:DropDownList ID="ddlMicroPos" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
    <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtender" runat="server" />
    <asp:Button ID="hidStoreChange" runat="server" OnClick="hidStoreChange_Click" Text="hidStoreChange" />
    <asp:TextBox ID="hidIsNew" runat="server" />
    <asp:TextBox ID="hidBranchNo" runat="server" />
    <asp:TextBox ID="hidPosId" runat="server" />
    <asp:TextBox ID="hidPosStatus" runat="server" />
    <asp:TextBox ID="hidGvColIndex" runat="server" />
</form>
</body>
</html>
