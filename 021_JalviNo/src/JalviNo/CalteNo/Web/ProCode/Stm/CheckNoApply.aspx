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
    <button type="button" id="btnReturn" runat="server" onclick="window.close()">返回</button>
    <div>单号：<asp:TextBox ID="txtSheetNo" runat="server" /></div>
    <div>状态：<asp:TextBox ID="txtStatus" runat="server" /></div>
    <div>盘点范围：<asp:DropDownList ID="ddlOperRange" runat="server" OnSelectedIndexChanged="ddlOperRange_OnSelectedIndexChanged" AutoPostBack="True" /></div>
    <div>申请门店：<asp:TextBox ID="txtBranchMsg" runat="server" /></div>
    <asp:Button ID="imgBtnBranch" runat="server" Text="选择" OnClientClick="openDiv('branchDiv'); return false;" />
    <div>门店：<asp:TextBox ID="txtBranchNo" runat="server" /></div>
    <div>门店名称：<asp:TextBox ID="txtBranchName" runat="server" /></div>
    <div>类别/品牌：<asp:TextBox ID="txtClsBrandNo" runat="server" /></div>
    <asp:Button ID="imgBtnClsBrandNo" runat="server" Text="选择" OnClientClick="_openLayer('../../CommonPage/BaseMoreSelect.aspx?type_no=' + (_el('ddlOperRange').value == '3' ? 'Brand' : 'Cls'), 'dialogWidth=600px;dialogHeight=450px', function (w) { var v = w.document.getElementById('hidPreItem').value; if (v) _el('txtClsBrandNo').value = v.split('|').join(','); }); return false;" />
    <div>名称：<asp:TextBox ID="txtClsBrandName" runat="server" /></div>
    <div>备注：<asp:TextBox ID="txtRemark" runat="server" /></div>
    <asp:Panel ID="branchDiv" runat="server" Style="display: none">
    <asp:TextBox ID="keyWord" runat="server" />
    <asp:Button ID="btnBranchSearch" runat="server" OnClick="select_OnClick" Text="查询" />
    <tc3:GridViewEx ID="gvBranch" runat="server" OnRowDataBound="gvBranch_RowDataBound" AutoGenerateColumns="False"><Columns><tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店编码" /><tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" /></Columns></tc3:GridViewEx>
    </asp:Panel>
    <asp:Button ID="select" runat="server" OnClick="select_OnClick" Text="查询" />
</form>
</body>
</html>
