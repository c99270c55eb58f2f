<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_CL_ServiceType" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务类型</title></head>
<body>
<form id="form1" runat="server">
    <h3>服务类型</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="div_RootHeader">
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnReturn" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    </div>
    <asp:HiddenField ID="hfCurrentServiceNo" runat="server" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound" AutoGenerateColumns="False" data-selbox="hfCurrentServiceNo" data-selcol="1">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:HyperLinkFieldEx ColName="type_no" DataTextField="type_no" HeaderText="类型编号" />
        <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="类型名称" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Panel ID="pnlInsert" runat="server" Style="display: none">
    <asp:Label ID="lblPanelTitle" runat="server"></asp:Label>
    类型编号：<asp:TextBox ID="txtTypeNo" runat="server" />
    类型名称：<asp:TextBox ID="txtTypeName" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnBack" runat="server" Text="返回" />
    </asp:Panel>
</form>
</body>
</html>
