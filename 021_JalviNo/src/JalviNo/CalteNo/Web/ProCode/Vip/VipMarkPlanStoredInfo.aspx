<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipMarkPlanStoredInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>营销方案赠送计次</title></head>
<body>
<form id="form1" runat="server">
    <h3>营销方案赠送计次</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="hidden" id="hidServerNo" runat="server" />
    <input type="hidden" id="hidBranchNo" runat="server" />
    <asp:Button ID="btnSelect" runat="server" Text="选择计次项目" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="新增" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnCellEdit="gvList_CellEdit" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="ckBox" HeaderText="选择">
            <ItemTemplate><asp:CheckBox ID="ckBox" runat="server" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="server_no" DataField="server_no" HeaderText="计次项目" />
        <tc3:BoundFieldEx ColName="server_name" DataField="server_name" HeaderText="项目名称" />
        <tc3:BoundFieldEx ColName="stored_flag" DataField="stored_flag" HeaderText="类型" />
        <tc3:BoundFieldEx ColName="consume_count" DataField="consume_count" HeaderText="次数" />
        <tc3:BoundFieldEx ColName="consume_amt" DataField="consume_amt" HeaderText="金额" />
        <tc3:BoundFieldEx ColName="valid_days" DataField="valid_days" HeaderText="有效天数" />
    </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="hidGiftStoredList" runat="server" />
    <asp:Button ID="hidGetCertCode" runat="server" OnClick="hidGetCertCode_Click" Text="刷新" Style="display: none" />
    <asp:Button ID="linkCerts" runat="server" OnClick="linkCerts_Click" Text="确定" />
<script type="text/javascript">
    /* The plan's 计次项目 list as the plan page holds it (its hidGiftStoredList) comes into this page's hidGiftStoredList when it opens. */
    function GetParentStored() {
        var plan = Doc.parentModalDialog();
        if (!plan || plan === window) return;
        var id = '';
        var source = (id && plan.document.getElementById(id)) || plan.document.querySelector('[id$="hidGiftStoredList"]');
        if (source) document.getElementById('hidGiftStoredList').value = source.value;
    }
</script>
</form>
</body>
</html>
