<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkPlanCertInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:UCBaseCode ID="ddlCertCode" runat="server" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="btnAdd" />
    <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" Text="btnDel" />
    <asp:TextBox ID="txtCertAmt" runat="server" />
    <asp:TextBox ID="txtSendNum" runat="server" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnCellEdit="gvList_CellEdit" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="ckBox">
            <ItemTemplate><asp:CheckBox ID="ckBox" runat="server" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="cert_code" DataField="cert_code" HeaderText="券类型" />
        <tc3:BoundFieldEx ColName="cert_type" DataField="cert_type" HeaderText="券名称" />
        <tc3:BoundFieldEx ColName="cert_amt" DataField="cert_amt" HeaderText="面额" />
        <tc3:EditCellField ColName="send_num" DataField="send_num" HeaderText="赠送张数" />
    </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="hidGetCertCode" runat="server" OnClick="hidGetCertCode_Click" Text="hidGetCertCode" />
    <asp:HiddenField ID="hidParentHidId" runat="server" />
    <asp:HiddenField ID="hidGiftCertList" runat="server" />
    <asp:HiddenField ID="hidMkPlanInfo" runat="server" />
    <asp:HiddenField ID="hidParentHidPlanNo" runat="server" />
    <asp:LinkButton ID="linkCerts" runat="server" OnClick="linkCerts_Click"></asp:LinkButton>
</form>
</body>
</html>
