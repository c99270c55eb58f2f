<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Fim_FlSheetCreat" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>返利单生成</title></head>
<body>
<form id="form1" runat="server">
    <h3>返利单生成</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <tc3:GridViewEx ID="gvStandard" runat="server" AutoGenerateColumns="False" OnRowDataBound="gvStandard_RowDataBound" OnBind="gvStandard_Bind">
        <Columns>
            <tc3:BoundFieldEx ColName="sheet_no" DataField="sheet_no" HeaderText="返利单号" />
            <tc3:BoundFieldEx ColName="fl_amt" DataField="fl_amt" HeaderText="返利金额" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="加盟店" />
            <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
            <tc3:BoundFieldEx ColName="total_amt" DataField="total_amt" HeaderText="订货金额" />
            <tc3:BoundFieldEx ColName="should_amt" DataField="should_amt" HeaderText="应返金额" />
            <tc3:BoundFieldEx ColName="voucher_no" DataField="voucher_no" HeaderText="账款单号" />
        </Columns>
    </tc3:GridViewEx>
    <div>加盟店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" /></div>
    <asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" Text="生成" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</form>
</body>
</html>
