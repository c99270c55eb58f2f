<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_TargetSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>销售目标</title></head>
<body>
<form id="form1" runat="server">
    <h3>销售目标</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <div id="divTree"><asp:TreeView ID="TVTargetType" runat="server" OnSelectedNodeChanged="TVTargetType_SelectedNodeChanged" /></div>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    导入文件：<input type="file" id="fileUploadItemNo" runat="server" />
    <button type="button" id="btnImport" runat="server" OnServerClick="btnImport_Click">导入</button>
    <button type="button" id="Button1" runat="server" style="display: none">Button1</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnExit" runat="server">退出</button>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="查询" />
    <asp:Image ID="Image4" runat="server" />
    <tc3:GridViewEx ID="gvMsg" runat="server" OnBind="gvMsg_Bind" OnRowDataBound="gvMsg_RowDataBound" data-selbox="Hyearmonth,Hcodeid,Hplantype,Htimetype" data-selcol="0,1,3,4" AutoGenerateColumns="False">
        <Columns>
            <tc3:BoundFieldEx ColName="year_month" DataField="year_month" HeaderText="日期" />
            <tc3:BoundFieldEx ColName="code_id" DataField="code_id" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="code_name" DataField="code_name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="plan_type" DataField="plan_type" HeaderText="类型" />
            <tc3:BoundFieldEx ColName="time_type" DataField="time_type" HeaderText="时间" />
            <tc3:BoundFieldEx ColName="sale_amt" DataField="sale_amt" HeaderText="销售目标" />
            <tc3:BoundFieldEx ColName="profit_amt" DataField="profit_amt" HeaderText="销售毛利" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
            <tc3:BoundFieldEx ColName="start_date" DataField="start_date" HeaderText="开始日期" />
            <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="结束日期" />
        </Columns>
    </tc3:GridViewEx>
    <asp:HiddenField ID="Hyearmonth" runat="server" />
    <asp:HiddenField ID="Hcodeid" runat="server" />
    <asp:HiddenField ID="Htimetype" runat="server" />
    <asp:HiddenField ID="Hplantype" runat="server" />
    <asp:HiddenField ID="Htargettype" runat="server" />
    <asp:HiddenField ID="Htargetname" runat="server" />
</form>
</body>
</html>
