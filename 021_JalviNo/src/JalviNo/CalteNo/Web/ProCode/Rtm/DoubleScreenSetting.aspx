<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DoubleScreenSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>双屏设置</title></head>
<body>
<form id="form1" runat="server">
    <h3>双屏设置</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGGNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFNO" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFFileName" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBFBranchList" runat="server" Style="display: none" />
    <input type="button" id="hidBFAdd" runat="server" OnServerClick="hidBFAdd_Click" style="display: none" />
    <asp:TextBox ID="hidBFExistNames" runat="server" Style="display: none" />
    <div id="divQuery">
    统一管理双屏播放及广告列表：<asp:RadioButton ID="rdoUnifySetY" runat="server" GroupName="rdoUnifySet" Text="是" />
    <asp:RadioButton ID="rdoUnifySetN" runat="server" GroupName="rdoUnifySet" Text="否" />
    <h4>播放文件</h4>
    <asp:Button ID="btnAddfBF" runat="server" Text="新增" OnClientClick="OpenAddFile(0); return false;" />
    <asp:Button ID="btnModifyPlay" runat="server" OnClick="btnModifyPlay_ServerClick" Text="修改" />
    <asp:Button ID="btnDelBF" runat="server" OnClick="btnDelBF_ServerClick" Text="删除" />
    <tc3:GridViewEx ID="gvBF" runat="server" AutoGenerateColumns="False" data-selbox="hidBFNO" data-selcol="1">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="rownumber" DataField="rownumber" HeaderText="行号" />
        <tc3:BoundFieldEx ColName="adver_content" DataField="adver_content" HeaderText="播放文件" />
        <tc3:BoundFieldEx ColName="branch_list" DataField="branch_list" HeaderText="适用分店" />
    </Columns>
    </tc3:GridViewEx>
    <h4>广告内容</h4>
    <asp:Button ID="btnAddfGG" runat="server" OnClick="btnAddfGG_ServerClick" Text="新增" />
    <asp:Button ID="btnModifyGG" runat="server" OnClick="btnModifyGG_ServerClick" Text="修改" />
    <asp:Button ID="btnDelGG" runat="server" OnClick="btnDelGG_ServerClick" Text="删除" />
    <tc3:GridViewEx ID="gvGG" runat="server" AutoGenerateColumns="False" data-selbox="hidGGNO" data-selcol="1">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="rownumber" DataField="rownumber" HeaderText="行号" />
        <tc3:BoundFieldEx ColName="adver_content" DataField="adver_content" HeaderText="广告内容" />
        <tc3:BoundFieldEx ColName="branch_list" DataField="branch_list" HeaderText="适用分店" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Panel ID="pnlNew" runat="server" Style="display: none">
    <asp:Label ID="lblGGTitle" runat="server"></asp:Label>
    适用分店：<uc:UCBaseCode ID="txtTo" runat="server" UCBaseType="BranchList" />
    广告内容：<asp:TextBox ID="txtGGContent" runat="server" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="确定" />
    <asp:Button ID="btnBack" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    </asp:Panel>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="Button2" Style="display: none" />
<script type="text/javascript">
    // The advertisement editor (DoubleScreenSetting.aspx.cs btnAddfGG/btnModifyGG): 新增 opens it empty, 修改 with
    // the row's content the server has filled in.
    function openNew() {
        _el('txtGGContent').value = '';
        openDiv('pnlNew');
    }
    function openModify() {
        openDiv('pnlNew');
    }
    // A play file (btnAddfBF, btnModifyPlay): DoubleScreenUpFile.aspx (type 0 new, 1 the ticked row, hidBFNO, for its
    // stores) gets the stores, the names already listed and the row, and gives the file back through refreshinfo.
    function OpenAddFile(type) {
        var rowNo = trim(_el('hidBFNO').value), stores = '', grid = _el('gvBF');
        if (type == 1 && grid) {
            Array.prototype.forEach.call(grid.rows, function (r) {
                if (r.cells.length > 3 && trim(r.cells[1].textContent) === rowNo) stores = trim(r.cells[3].textContent);
            });
        }
        var menu = /[?&]menuId=([^&]*)/i.exec(location.search);
        window.showModalDialog('DoubleScreenUpFile.aspx?menuId=' + (menu ? menu[1] : '') + '&type=' + type + '&branchlist=' + encodeURIComponent(stores)
            + '&existnames=' + encodeURIComponent(_el('hidBFExistNames').value) + '&rowid=' + encodeURIComponent(rowNo) + '&filter=' + Math.random(),
            window, 'dialogWidth=520px;dialogHeight=260px;title=播放文件');
    }
    // DoubleScreenUpFile's answer ("file$stores", or "rowid<n>$stores" for a changed row): hidBFAdd_Click adds or
    // changes the row.
    function refreshinfo(value) {
        _el('hidBFFileName').value = value;
        _el('hidBFAdd').click();
    }
</script>
</form>
</body>
</html>
