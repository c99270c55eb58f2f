<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Visit_AddVip" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员回访-新增</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员回访-新增</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelect" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCardId" runat="server" Style="display: none" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" Style="display: none" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    回访日期：<uc:UCCalendar ID="txtVisitDate" runat="server" />
    回访主题：<uc:UCBaseCode ID="ucVisitSubject" runat="server" UCBaseType="VisitSubject" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvVipInfo3" runat="server" AutoGenerateColumns="False" data-selbox="hidCardId" data-selcol="1">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><input type="checkbox" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员ID" />
        <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="会员卡号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="vip_sex" DataField="vip_sex" HeaderText="性别" />
        <tc3:BoundFieldEx ColName="vip_tel" DataField="vip_tel" HeaderText="电话" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidSelectedRowId" runat="server" Style="display: none" />
    <asp:Button ID="btnInsertVip" runat="server" OnClick="btnInsertVip_Click" Text="选择会员" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
<script type="text/javascript">
    // 删除 of the chosen members (AddVip.aspx.cs btnDelete_Click): the ticked member (hidCardId, filled by the
    // grid's ticks) and its row number (hidSelectedRowId, 1 for the first row) go to the server, after the
    // user's word.
    function CheckDeleteVip() {
        var card = document.getElementById('hidCardId'), rowNo = document.getElementById('hidSelectedRowId');
        var grid = document.getElementById('gvVipInfo3'), n = 0, at = 0;
        if (grid) {
            Array.prototype.forEach.call(grid.rows, function (r) {
                var c = r.cells[0] && r.cells[0].querySelector('input[type=checkbox]');
                if (!c) return;
                n++;
                if (c.checked && !at) at = n;
            });
        }
        if (trim(card.value) === '' || !at) {
            alert('请先选择要删除的会员！');
            return false;
        }
        rowNo.value = at;
        return confirm('确定要删除选中的会员吗？');
    }
</script>
</form>
</body>
</html>
