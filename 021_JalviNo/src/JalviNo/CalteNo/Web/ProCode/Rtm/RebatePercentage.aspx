<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_RebatePercentage" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>返利提成</title></head>
<body>
<form id="form1" runat="server">
    <h3>返利提成</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGGNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFFileName" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFExistNames" runat="server" Style="display: none" />
    <div id="divQuery">
    <asp:RadioButton ID="RadioButton5" runat="server" GroupName="rdoDeductPriority" Text="品牌优先" />
    <asp:RadioButton ID="RadioButton6" runat="server" GroupName="rdoDeductPriority" Text="系列优先" />
    <br />日期：<uc:UCOperDate ID="ucOperDateStart" runat="server" />
    分店：<uc:UCBranchNo ID="ucWarehouse" runat="server" UCBaseType="Branch" />
    计算日期：<asp:TextBox ID="txtRunDay" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClientClick="return saveDeduct(ProCode_Rtm_RebatePercentage, '所选期间没有需要计算的数据!', [_el('RadioButton5').checked]);" />
    </div>
</form>
</body>
</html>
