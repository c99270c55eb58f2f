<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkPlanCertInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>营销方案赠券</title></head>
<body>
<form id="form1" runat="server">
    <h3>营销方案赠券</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>礼券类型：<uc:UCBaseCode ID="ddlCertCode" runat="server" /></div>
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="新增" />
    <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" Text="删除" />
    <div>面额：<asp:TextBox ID="txtCertAmt" runat="server" /></div>
    <div>赠送张数：<asp:TextBox ID="txtSendNum" runat="server" /></div>
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnCellEdit="gvList_CellEdit" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="ckBox" HeaderText="选择">
            <ItemTemplate><asp:CheckBox ID="ckBox" runat="server" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="cert_code" DataField="cert_code" HeaderText="券类型" />
        <tc3:BoundFieldEx ColName="cert_type" DataField="cert_type" HeaderText="券名称" />
        <tc3:BoundFieldEx ColName="cert_amt" DataField="cert_amt" HeaderText="面额" />
        <tc3:EditCellField ColName="send_num" DataField="send_num" HeaderText="赠送张数" />
    </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="hidGetCertCode" runat="server" OnClick="hidGetCertCode_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="hidParentHidId" runat="server" />
    <asp:HiddenField ID="hidGiftCertList" runat="server" />
    <asp:HiddenField ID="hidMkPlanInfo" runat="server" />
    <asp:HiddenField ID="hidParentHidPlanNo" runat="server" />
    <asp:LinkButton ID="linkCerts" runat="server" OnClick="linkCerts_Click" Text="确定"></asp:LinkButton>
<script type="text/javascript">
    /* The plan's 礼券 list as the plan page holds it (its hidGiftCertList) comes into this page's hidGiftCertList when it opens. */
    function GetParentCerts() {
        var plan = Doc.parentModalDialog();
        if (!plan || plan === window) return;
        var id = document.getElementById('hidParentHidId').value;
        var source = (id && plan.document.getElementById(id)) || plan.document.querySelector('[id$="hidGiftCertList"]');
        if (source) document.getElementById('hidGiftCertList').value = source.value;
    }
</script>
</form>
</body>
</html>
