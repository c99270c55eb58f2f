<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Stm_CheckNoApply" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>盘点申请</title></head>
<body>
<form id="form1" runat="server">
    <h3>盘点申请</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnNew" runat="server" OnServerClick="btnNew_onClick">新增</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_onClick">保存</button>
    <button type="button" id="btnReturn" runat="server">返回</button>
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:TextBox ID="txtStatus" runat="server" />
    <div>类别判断：<asp:DropDownList ID="ddlOperRange" runat="server" OnSelectedIndexChanged="ddlOperRange_OnSelectedIndexChanged" AutoPostBack="True" /></div>
    <asp:TextBox ID="txtBranchMsg" runat="server" />
    <asp:Button ID="imgBtnBranch" runat="server" Text="imgBtnBranch" />
    <div>控制店铺数据：<asp:TextBox ID="txtBranchNo" runat="server" /></div>
    <asp:TextBox ID="txtBranchName" runat="server" />
    <div>不存在对应的类别[：<asp:TextBox ID="txtClsBrandNo" runat="server" /></div>
    <asp:Button ID="imgBtnClsBrandNo" runat="server" Text="imgBtnClsBrandNo" />
    <asp:TextBox ID="txtClsBrandName" runat="server" />
    <asp:TextBox ID="txtRemark" runat="server" />
    <asp:Panel ID="branchDiv" runat="server"></asp:Panel>
    <asp:TextBox ID="keyWord" runat="server" Style="display: none" />
    <asp:Button ID="btnBranchSearch" runat="server" Text="btnBranchSearch" />
    <tc3:GridViewEx ID="gvBranch" runat="server" OnRowDataBound="gvBranch_RowDataBound"></tc3:GridViewEx>
    <asp:Button ID="select" runat="server" OnClick="select_OnClick" Text="select" />
</form>
</body>
</html>
