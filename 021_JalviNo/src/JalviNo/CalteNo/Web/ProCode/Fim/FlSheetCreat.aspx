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
    <tc3:GridViewEx ID="gvStandard" runat="server" OnRowDataBound="gvStandard_RowDataBound" OnBind="gvStandard_Bind"></tc3:GridViewEx>
    <div>获取加盟店：<uc:UCBranchNo ID="txtBranchNo" runat="server" /></div>
    <asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" Text="btnCreate" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</form>
</body>
</html>
