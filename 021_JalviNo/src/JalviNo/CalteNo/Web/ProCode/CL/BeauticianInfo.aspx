<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_CL_BeauticianInfo" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>美容师档案</title></head>
<body>
<form id="form1" runat="server">
    <h3>美容师档案</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TreeView ID="TreeViewType" runat="server" OnSelectedNodeChanged="TreeViewType_SelectedNodeChanged" />
    <div id="div_RootHeader">
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnReturn" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    </div>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="hfSelectedNo" runat="server" />
    <asp:HiddenField ID="hfBeauticianNo" runat="server" />
    <div id="divQuery">
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_RowDataBound" AutoGenerateColumns="False" data-selbox="hfSelectedNo" data-selcol="1">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:HyperLinkFieldEx ColName="beautician_no" DataTextField="beautician_no" HeaderText="美容师编号" />
        <tc3:BoundFieldEx ColName="beautician_name" DataField="beautician_name" HeaderText="美容师姓名" />
        <tc3:BoundFieldEx ColName="type_no" DataField="type_no" HeaderText="类型" />
        <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店" />
        <tc3:BoundFieldEx ColName="status" DataField="status" HeaderText="状态" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
    </div>
</form>
</body>
</html>
