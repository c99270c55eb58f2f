<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_MobileAdm2" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>手机管理(新)</title></head>
<body>
<form id="form1" runat="server">
    <h3>手机管理(新)</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>
        <input type="button" id="tabSrv" value="手机端" onclick="TabSelect('Srv')" />
        <input type="button" id="tabSet" value="图片轮播" onclick="TabSelect('Set')" />
    </div>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="divSrv" data-tab="Srv">
        <div>手机端网址：<asp:TextBox ID="txtWWW" runat="server" /></div>
        <div>激活服务器地址：<asp:TextBox ID="txtActiveServerUrl" runat="server" />
        <asp:Button ID="btnActiveServerUrl" runat="server" OnClick="btnActiveServerUrl_Click" Text="保存" />
        <asp:Label ID="txtActiveMessage" runat="server"></asp:Label></div>
        <asp:Button ID="btnMobile" runat="server" Text="手机端二维码" />
        <asp:Button ID="btnApp" runat="server" OnClick="btnApp_Click" Text="生成APP下载二维码" />
        <asp:Label ID="lblAppMessage" runat="server"></asp:Label>
        <asp:Image ID="imgMobile" runat="server" />
        <asp:Label ID="lbShow" runat="server">手机端二维码</asp:Label>
        <asp:Image ID="imgApp" runat="server" />
        <asp:Label ID="lbShow2" runat="server">APP下载二维码</asp:Label>
    </div>
    <div id="divSet" data-tab="Set" style="display: none">
        <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
        <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
        <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
        <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
        <asp:TextBox ID="hidId" runat="server" Style="display: none" />
        <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
        <div>关键字：<asp:TextBox ID="txtItemNo" runat="server" />
        <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" /></div>
        <tc3:GridViewEx ID="gvOrderList" runat="server" OnRowDataBound="gvOrderList_RowDataBound" OnBind="gvOrderList_Bind" AutoGenerateColumns="False" data-rowbox="hidId">
        <Columns>
            <tc3:BoundFieldEx ColName="Id" DataField="Id" HeaderText="编号" />
            <tc3:BoundFieldEx ColName="name" DataField="name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="position" DataField="position" HeaderText="位置" />
            <tc3:BoundFieldEx ColName="sort" DataField="sort" HeaderText="排序" />
            <tc3:BoundFieldEx ColName="pitures_path" DataField="pitures_path" HeaderText="图片路径" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" />
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <div data-tab="Srv">
        <asp:Button ID="btnDownload" runat="server" OnClick="btnDownload_Click" Text="生成手机端二维码" />
    </div>
<script type="text/javascript">
    /* Shows the tab name ('Srv' 手机端, 'Set' 图片轮播: the picture list) and hides the other's blocks. */
    function TabSelect(name) {
        Array.prototype.forEach.call(document.querySelectorAll('[data-tab]'), function (d) {
            d.style.display = d.getAttribute('data-tab') === name ? '' : 'none';
        });
    }
</script>
</form>
</body>
</html>
