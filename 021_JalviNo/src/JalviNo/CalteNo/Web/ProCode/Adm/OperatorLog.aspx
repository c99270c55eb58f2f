<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_OperatorLog" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>操作日志</title></head>
<body>
<form id="form1" runat="server">
    <h3>操作日志</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnDelect" runat="server" OnServerClick="btnDelect_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnPrint" runat="server" OnServerClick="btnPrint_Click">打印</button>
    <button type="button" id="btnReturn" runat="server">返回</button>
    <asp:TextBox ID="hidFlowId" runat="server" Style="display: none" />
    <asp:Image ID="Image3" runat="server" />
    <uc:UCOperDate ID="ucDate" runat="server" />
    <uc:UCBaseCode ID="txtOperId" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtTranNo" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</form>
</body>
</html>
