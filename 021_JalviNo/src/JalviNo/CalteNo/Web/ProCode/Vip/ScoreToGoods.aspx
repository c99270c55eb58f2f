<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreToGoods" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>积分兑换商品</title></head>
<body>
<form id="form1" runat="server">
    <h3>积分兑换商品</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="tbStatus" runat="server" Style="display: none" />
    <asp:TextBox ID="tbParam" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItemBatch" runat="server" Style="display: none" />
    <asp:Image ID="Image8" runat="server" />
    <div id="sp_basic" runat="server"></div>
    <div>查询条件：<asp:DropDownList ID="ddlCondition" runat="server" /></div>
    <div>会员ID：<asp:TextBox ID="txtCondition" runat="server" /></div>
    <asp:HiddenField ID="hidOpenZeroChange" runat="server" />
    <asp:Button ID="hidPayBack" runat="server" OnClick="hidPayBack_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidFlowId" runat="server" Style="display: none" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:Button ID="btnScore" runat="server" OnClick="btnScore_Click" OnClientClick="GetUseScore();" Text="兑换" />
    <div>会员密码：<asp:TextBox ID="txtPwd" runat="server" /></div>
    <div>备注：<asp:TextBox ID="memo" runat="server" /></div>
    <input type="radio" id="rdoPoint" runat="server" name="rdoScoreWay" checked="true" />按积分冲减
    <div>冲减积分：<asp:TextBox ID="score" runat="server" /></div>
    <input type="radio" id="rdoAppointDate" runat="server" name="rdoScoreWay" />清除指定日期前积分
    <div>指定日期：<asp:TextBox ID="txtAppointDate" runat="server" /></div>
    <div>会员ID：<asp:TextBox ID="card_id" runat="server" /></div>
    <div>会员等级：<asp:TextBox ID="cardtype" runat="server" /></div>
    <div>会员卡号：<asp:TextBox ID="card_no" runat="server" /></div>
    <div>卡密码：<asp:TextBox ID="card_pwd" runat="server" /></div>
    <div id="vip_name_hiddenshow" style="display: none">姓名：<asp:TextBox ID="vip_name" runat="server" /></div>
    <div id="vip_name_show">姓名：<asp:TextBox ID="vip_name_hidden" runat="server" /></div>
    <div>累计积分：<asp:TextBox ID="acc_num" runat="server" /></div>
    <div>当前积分：<asp:TextBox ID="now_acc_num" runat="server" /></div>
    <div>兑换后积分：<asp:TextBox ID="now_acc_num_2" runat="server" /></div>
    <div>卡状态：<asp:TextBox ID="card_status" runat="server" /></div>
    <input type="checkbox" id="cbGoods" runat="server" />兑换礼品
    <div>兑换积分：<asp:TextBox ID="tbScore" runat="server" /></div>
    <div>兑换现金：<asp:TextBox ID="tbCash" runat="server" /></div>
    <div>付款方式：<asp:DropDownList ID="ddlPayType" runat="server" /></div>
    <tc3:GridViewEx ID="gvList" runat="server" AutoGenerateColumns="False" IsEidt="True" OnRowDataBound="gvList_RowDataBound" OnCellEdit="gvList_CellEdit">
        <Columns>
            <tc3:TemplateFieldEx ColName="sel" HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("flow_id") %>' onclick="GetUseScore();" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="礼品编码" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="礼品名称" />
            <tc3:BoundFieldEx ColName="vg_type" DataField="vg_type" HeaderText="礼品类型" />
            <tc3:BoundFieldEx ColName="vg_vip_num" DataField="vg_vip_num" HeaderText="兑换积分" />
            <tc3:BoundFieldEx ColName="vg_vip_cash" DataField="vg_vip_cash" HeaderText="兑换现金" />
            <tc3:EditCellField ColName="vg_num" DataField="vg_num" HeaderText="兑换数量" />
            <tc3:EditClickCellField ColName="item_barcode" DataField="item_barcode" HeaderText="批次条码" />
            <tc3:EditCellField ColName="valid_date" DataField="valid_date" HeaderText="有效期" />
            <tc3:EditCellField ColName="produce_date" DataField="produce_date" HeaderText="生产日期" />
            <tc3:TemplateFieldEx ColName="stock_type" HeaderText="库存类别"><ItemTemplate><%# Eval("stock_type") %></ItemTemplate></tc3:TemplateFieldEx>
        </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="SelID" runat="server" Style="display: none" />
    <asp:TextBox ID="SelItem" runat="server" Style="display: none" />
    <asp:Button ID="btnZero" runat="server" OnClick="btnZero_Click" Text="未查询到有效会员" Style="display: none" />
<script type="text/javascript">
    /* The ticked gifts go into SelItem as the exchange reads them (item_no,qty,points,stock_type,batch,produce date,valid date,
       cash,商品/礼券,flow_id|), their points into tbScore, their cash into tbCash (also the batch picker's callback). */
    function GetUseScore() {
        var sel = '', pts = 0, cash = 0;
        document.querySelectorAll('#gvList tr').forEach(function (r) {
            var box = r.cells[0].querySelector('input:checked'), c = r.cells;
            if (!box) return;
            var v = function (i) { var e = c[i].querySelector('input'); return e ? e.value : c[i].textContent.trim(); };
            var qty = Number(v(6)) || 0;
            pts += Number(v(4)) * qty;
            cash += Number(v(5)) * qty;
            sel += [v(1), qty, v(4), v(10), v(7), v(9), v(8), Number(v(5)) * qty, v(3) === '0' ? '商品' : '礼券', box.value].join(',') + '|';
        });
        document.getElementById('SelItem').value = sel;
        document.getElementById('tbScore').value = pts;
        document.getElementById('tbCash').value = cash;
        document.getElementById('now_acc_num_2').value = (Number(document.getElementById('now_acc_num').value) || 0) - pts;
    }
</script>
</form>
</body>
</html>
