<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_GiftCertSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>礼券选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>礼券选择</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <tc3:GridViewEx ID="gvItemList" runat="server" OnBind="gvItemList_Bind" OnCellEdit="gvItemList_CellEdit" OnRowDataBound="gvItemList_OnRowDataBound" AutoGenerateColumns="False">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chkItem" HeaderText="选择" />
            <tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" />
            <tc3:BoundFieldEx ColName="cert_code" DataField="cert_code" HeaderText="礼券编码" />
            <tc3:BoundFieldEx ColName="cert_type" DataField="cert_type" HeaderText="礼券类型" />
            <tc3:BoundFieldEx ColName="cert_clsname" DataField="cert_clsname" HeaderText="礼券类别" />
            <tc3:BoundFieldEx ColName="cert_amt" DataField="cert_amt" HeaderText="面值" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidSelectAllFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
    <asp:HiddenField ID="hidReturnRowData" runat="server" />
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:HiddenField ID="hidRowCount" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
    <asp:Button ID="btnSelectAll" runat="server" OnClick="btnSelectAllEvent" Text="全选" />
</form>
</body>
</html>
