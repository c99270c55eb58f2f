<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_VIP_BatchToSave" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>批量转储值</title></head>
<body>
<form id="form1" runat="server">
    <h3>批量转储值</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Image ID="Image8" runat="server" />
    <div id="Span1" runat="server"></div>
    <asp:Label ID="lbTip" runat="server"></asp:Label>
    <div>会员ID：<asp:TextBox ID="txtCondCardId" runat="server" /></div>
    <div>会员卡号：<asp:TextBox ID="txtCondCardNo" runat="server" /></div>
    <asp:Button ID="btnQ" runat="server" OnClick="btnQ_Click" Text="查询" />
    <div>会员等级：<asp:DropDownList ID="ddlCardType" runat="server" /></div>
    <div>当前积分大于等于：<asp:TextBox ID="txtCondAccNum" runat="server" /></div>
    <asp:TextBox ID="hidTxtLoad" runat="server" Style="display: none" />
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" data-selnot="hidNSelectedCards" data-selcol="2" data-selsep="^" AutoGenerateColumns="False" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound">
        <Columns>
            <tc3:TemplateFieldEx ColName="Selected" HeaderText="选择"><ItemTemplate><input type="checkbox" id="cbSelected" runat="server" checked="true" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员ID" />
            <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="会员卡号" />
            <tc3:BoundFieldEx ColName="card_type" DataField="card_type" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="mobile_hidden" DataField="mobile_hidden" HeaderText="手机" />
            <tc3:BoundFieldEx ColName="residual_amt" DataField="residual_amt" HeaderText="储值余额" />
            <tc3:BoundFieldEx ColName="now_acc_num" DataField="now_acc_num" HeaderText="当前积分" />
        </Columns>
    </tc3:GridViewEx>
    <asp:RadioButton ID="rdoLowScoreA" runat="server" Text="积分不足的会员卡按剩余积分转换" />
    <asp:RadioButton ID="rdoLowScoreN" runat="server" Text="积分不足的会员卡不转换" />
    转换方式：<asp:DropDownList ID="conversionType" runat="server" OnTextChanged="conversionType_TextChanged" AutoPostBack="True"><asp:ListItem Value="按积分" Text="按积分" /><asp:ListItem Value="按百分比" Text="按百分比" /></asp:DropDownList>
    <div>使用积分：<asp:TextBox ID="txtUseNum" runat="server" /></div>
    <div id="proportion" runat="server" visible="false">%</div>
    <asp:Button ID="btnConvert" runat="server" OnClick="btnConvert_Click" Text="批量转储值" />
    <div id="divview" style="display: none">正在转换，请稍候……</div>
    <asp:TextBox ID="hidNSelectedCards" runat="server" Style="display: none" />
</form>
</body>
</html>
