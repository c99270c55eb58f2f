<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_SaleManPercentage" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>营业员提成</title></head>
<body>
<form id="form1" runat="server">
    <h3>营业员提成</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div id="divQuery">
    日期：<uc:UCOperDate ID="ucOperDateStart" runat="server" />
    分店：<uc:UCBranchNo ID="ucWarehouse" runat="server" UCBaseType="Branch" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" OnClientClick="return saveDeduct();" />
    </div>
<script type="text/javascript">
    // 保存: the period's sales flows (CheckSaleFlow), a run number (GetDudctSheetNo), then the run (RunDeduct).
    function saveDeduct() {
        var page = ProCode_Rtm_SaleManPercentage, begin = document.getElementById('ucOperDateStart_txtBeginDate').value,
            end = document.getElementById('ucOperDateStart_txtEndDate').value, branch = document.getElementById('ucWarehouse_txtNO').value;
        if (page.CheckSaleFlow(begin, end, branch).value == '0') { alert('所选期间没有销售流水!'); return false; }
        var no = page.GetDudctSheetNo(begin, end).value;
        if (!no) { alert('生成提成单号失败!'); return false; }
        alert(page.RunDeduct(begin, end, branch, no, begin, end).value == 'true' ? '计算完成!' : '计算失败!');
        return false;
    }
</script>
</form>
</body>
</html>
