<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreRule" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>积分规则</title></head>
<body>
<form id="form1" runat="server">
    <h3>积分规则</h3>
<div id="divQuery">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="divQuery"></div>
    <asp:TextBox ID="hidRDSel" runat="server" Style="display: none" />
    <asp:Button ID="btnBind" runat="server" OnClick="btnBind_Click" Text="刷新" Style="display: none" />
    <div>会员卡等级：<asp:DropDownList ID="ddlviptype" runat="server" OnSelectedIndexChanged="ddlviptype_SelectedIndexChanged" AutoPostBack="True" /></div>
    <div>记录会员消费额与积分：<asp:RadioButton ID="Radio1" runat="server" GroupName="Radio1" Text="启用" /> <asp:RadioButton ID="Radio1_2" runat="server" GroupName="Radio1" Text="不启用" /></div>
    <div>每单按整数累加积分：<asp:RadioButton ID="Radio2" runat="server" GroupName="Radio2" Text="启用" /> <asp:RadioButton ID="Radio2_2" runat="server" GroupName="Radio2" Text="不启用" /></div>
    <div>消费特价商品记积分：<asp:RadioButton ID="Radio3" runat="server" GroupName="Radio3" OnCheckedChanged="Radio3_CheckedChanged" AutoPostBack="True" Text="启用" /> <asp:RadioButton ID="Radio3_2" runat="server" GroupName="Radio3" OnCheckedChanged="Radio3_2_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>手工折扣特价商品记积分：<asp:RadioButton ID="Radio4" runat="server" GroupName="Radio4" Text="启用" /> <asp:RadioButton ID="Radio4_2" runat="server" GroupName="Radio4" Text="不启用" /></div>
    <div>买赠商品不记积分：<asp:RadioButton ID="Radio5" runat="server" GroupName="Radio5" Text="启用" /> <asp:RadioButton ID="Radio5_2" runat="server" GroupName="Radio5" Text="不启用" /></div>
    设置商品是否积分：<asp:RadioButtonList ID="rdoItem" runat="server"><asp:ListItem Value="1" Text="启用" /><asp:ListItem Value="0" Text="不启用" Selected="True" /></asp:RadioButtonList>
    <div>设置商品积分：<asp:RadioButton ID="rbItemY" runat="server" GroupName="rbItem" OnCheckedChanged="rbItemY_CheckedChanged" AutoPostBack="True" Text="启用" /> <asp:RadioButton ID="rbItemN" runat="server" GroupName="rbItem" OnCheckedChanged="rbItemN_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>检查方式：<asp:DropDownList ID="ddlItemtype" runat="server"><asp:ListItem Value="0" Text="折扣率" /><asp:ListItem Value="1" Text="毛利率" /></asp:DropDownList></div>
    <div>比率：<asp:TextBox ID="txtItemRate" runat="server" /></div>
    <div>会员宝宝生日倍数积分：<asp:RadioButton ID="rdoVipBabyBirthdayY" runat="server" GroupName="rdoVipBabyBirthday" Text="启用" /> <asp:RadioButton ID="rdoVipBabyBirthdayN" runat="server" GroupName="rdoVipBabyBirthday" Text="不启用" /></div>
    <div>倍数：<asp:TextBox ID="txtVipBabyBirthdayNum" runat="server" /></div>
    <div>会员生日倍数积分：<asp:RadioButton ID="Radio6" runat="server" GroupName="Radio6" Text="启用" /> <asp:RadioButton ID="Radio6_2" runat="server" GroupName="Radio6" Text="不启用" /></div>
    <div>倍数：<asp:TextBox ID="tb1" runat="server" /></div>
    <div>会员生日所在月倍数积分：<asp:RadioButton ID="Radio7" runat="server" GroupName="Radio7" Text="启用" /> <asp:RadioButton ID="Radio7_2" runat="server" GroupName="Radio7" Text="不启用" /></div>
    <div>倍数：<asp:TextBox ID="tb3" runat="server" /></div>
    <div>每月第几天倍数积分：<asp:RadioButton ID="Radio8" runat="server" GroupName="Radio8" Text="启用" /> <asp:RadioButton ID="Radio8_2" runat="server" GroupName="Radio8" Text="不启用" /></div>
    <div>倍数：<asp:TextBox ID="tbVip" runat="server" /></div>
    <div>每月第几天：<asp:TextBox ID="tb2" runat="server" /></div>
    <div>每星期几倍数积分：<asp:RadioButton ID="Radio9" runat="server" GroupName="Radio9" Text="启用" /> <asp:RadioButton ID="Radio9_2" runat="server" GroupName="Radio9" Text="不启用" /></div>
    <div id="Week" runat="server">星期：</div>
    <input type="checkbox" id="week1" runat="server" />星期一
    <input type="checkbox" id="week2" runat="server" />星期二
    <input type="checkbox" id="week3" runat="server" />星期三
    <input type="checkbox" id="week4" runat="server" />星期四
    <input type="checkbox" id="week5" runat="server" />星期五
    <input type="checkbox" id="week6" runat="server" />星期六
    <input type="checkbox" id="week7" runat="server" />星期日
    <input type="hidden" id="hidweek" runat="server" />
    <div>倍数：<asp:TextBox ID="tb4" runat="server" /></div>
    <div>子卡积1分，对应父卡积分：<asp:TextBox ID="tbfk" runat="server" /></div>
    <input type="radio" id="rd1" runat="server" name="rdRule" onserverchange="rdr_Change" />固定积分，按消费X元积1分
    <div>消费金额：<asp:TextBox ID="tb5" runat="server" /></div>
    <input type="radio" id="rd2" runat="server" name="rdRule" onserverchange="rdr_Change" />消费次数积分，每次消费满X元积N分
    <div>消费满：<asp:TextBox ID="tb6" runat="server" /></div>
    <div>积分：<asp:TextBox ID="tb7" runat="server" /></div>
    <input type="radio" id="rd3" runat="server" name="rdRule" onserverchange="rdr_Change" />按商品档案中的单品积分值积分
    <input type="radio" id="rd4" runat="server" name="rdRule" onserverchange="rdr_Change" />按各类别消费金额积分
    <div>其余类别消费金额：<asp:TextBox ID="tb8" runat="server" /></div>
    <asp:TextBox ID="hidNO1" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNO2" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNO3" runat="server" Style="display: none" />
    <input type="hidden" id="scroll" runat="server" />
    <div id="mydiv1" runat="server"></div>
    <div>类别：<uc:UCBaseCode ID="ProType" runat="server" UCBaseType="ItemCls" /></div>
    <div>消费金额：<asp:TextBox ID="txtProMoney" runat="server" /></div>
    <div>积分：<asp:TextBox ID="txtVipNum" runat="server" /></div>
    <asp:Button ID="btnAdd1" runat="server" OnClientClick="if (!CheckCode(1, 'ProType')) return false;" OnClick="btnAdd_Click" Text="添加" />
    <asp:Button ID="btnDel1" runat="server" OnClientClick="ChangeUI('4');" OnClick="btnDel_Click" Text="删除" />
    <tc3:GridViewEx ID="gv1" runat="server" AutoGenerateColumns="False" data-selbox="hidNO1" data-selcol="-1"><Columns><tc3:BoundFieldEx ColName="vip_item_cls" DataField="vip_item_cls" HeaderText="类别编码" /><tc3:BoundFieldEx ColName="item_clsname" DataField="item_clsname" HeaderText="类别名称" /><tc3:BoundFieldEx ColName="vip_amt" DataField="vip_amt" HeaderText="消费金额" /><tc3:BoundFieldEx ColName="vip_num" DataField="vip_num" HeaderText="积分" /><tc3:TemplateFieldEx ColName="flow_id"><HeaderTemplate><span style="display: none">流水号</span></HeaderTemplate><ItemTemplate><span style="display: none"><%# Eval("flow_id") %></span></ItemTemplate></tc3:TemplateFieldEx></Columns></tc3:GridViewEx>
    <input type="radio" id="rd5" runat="server" name="rdRule" onserverchange="rdr5_Change" onclick="ChangeUI('5')" />按消费金额区间积分（一）
    <input type="radio" id="rd6" runat="server" name="rdRule" onserverchange="rdr5_Change" onclick="ChangeUI('6')" />按消费金额区间积分（二）
    <input type="radio" id="rd7" runat="server" name="rdRule" onserverchange="rdr5_Change" onclick="ChangeUI('7')" />按消费金额区间积分（三）
    <input type="radio" id="rd8" runat="server" name="rdRule" onserverchange="rdr5_Change" onclick="ChangeUI('8')" />按消费金额区间积分（四）
    <asp:Button ID="btnAdd2" runat="server" OnClick="btnAdd_Click" Text="添加" />
    <asp:Button ID="btnDel2" runat="server" OnClick="btnDel_Click" Text="删除" />
    <div id="mydiv2" runat="server"></div>
    <div>消费金额上限：<asp:TextBox ID="txtCostUp" runat="server" /></div>
    <div>消费金额下限：<asp:TextBox ID="txtCostDown" runat="server" /></div>
    <div>金额：<asp:TextBox ID="txtCostMoney" runat="server" /></div>
    <tc3:GridViewEx ID="gv2" runat="server" AutoGenerateColumns="False" data-selbox="hidNO2" data-selcol="-1"><Columns><tc3:BoundFieldEx ColName="low_amt" DataField="low_amt" HeaderText="消费金额下限" /><tc3:BoundFieldEx ColName="high_amt" DataField="high_amt" HeaderText="消费金额上限" /><tc3:BoundFieldEx ColName="vip_amt" DataField="vip_amt" HeaderText="金额" /><tc3:TemplateFieldEx ColName="flow_id"><HeaderTemplate><span style="display: none">流水号</span></HeaderTemplate><ItemTemplate><span style="display: none"><%# Eval("flow_id") %></span></ItemTemplate></tc3:TemplateFieldEx></Columns></tc3:GridViewEx>
    <input type="radio" id="rd9" runat="server" name="rdRule" onserverchange="rdr_Change" />按品牌消费金额积分
    <div>其余品牌消费金额：<asp:TextBox ID="tb9" runat="server" /></div>
    <div>积分：<asp:TextBox ID="tb9j" runat="server" /></div>
    <div id="mydiv3" runat="server"></div>
    <div>品牌：<uc:UCBaseCode ID="txtPP" runat="server" UCBaseType="TrandMark" /></div>
    <div>消费金额：<asp:TextBox ID="txtPPMoney" runat="server" /></div>
    <div>积分：<asp:TextBox ID="txtPPVipNum" runat="server" /></div>
    <asp:Button ID="btnAdd3" runat="server" OnClientClick="if (!CheckCode(3, 'txtPP')) return false;" OnClick="btnAdd_Click" Text="添加" />
    <asp:Button ID="btnDel3" runat="server" OnClientClick="ChangeUI('9');" OnClick="btnDel_Click" Text="删除" />
    <tc3:GridViewEx ID="gv3" runat="server" AutoGenerateColumns="False" data-selbox="hidNO3" data-selcol="-1"><Columns><tc3:BoundFieldEx ColName="vip_item_cls" DataField="vip_item_cls" HeaderText="品牌编码" /><tc3:BoundFieldEx ColName="item_brandname" DataField="item_brandname" HeaderText="品牌名称" /><tc3:BoundFieldEx ColName="vip_amt" DataField="vip_amt" HeaderText="消费金额" /><tc3:BoundFieldEx ColName="vip_num" DataField="vip_num" HeaderText="积分" /><tc3:TemplateFieldEx ColName="flow_id"><HeaderTemplate><span style="display: none">流水号</span></HeaderTemplate><ItemTemplate><span style="display: none"><%# Eval("flow_id") %></span></ItemTemplate></tc3:TemplateFieldEx></Columns></tc3:GridViewEx>
    <div>新会员赠积分：<asp:RadioButton ID="radScoreY" runat="server" GroupName="radScore" OnCheckedChanged="radScore_OnCheckedChaged" AutoPostBack="True" Text="启用" /> <asp:RadioButton ID="radScoreN" runat="server" GroupName="radScore" OnCheckedChanged="radScore_OnCheckedChaged" AutoPostBack="True" Text="不启用" /></div>
    <div>赠送积分：<asp:TextBox ID="txtScoreVal" runat="server" /></div>
    <div>计次消费记积分：<asp:RadioButton ID="radJcAccY" runat="server" GroupName="radJcAcc" Text="启用" /> <asp:RadioButton ID="radJcAccN" runat="server" GroupName="radJcAcc" Text="不启用" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="关闭" OnClientClick="CloseTabPage(); return false;" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="添加" />
    <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" Text="删除" />
</div>
<script type="text/javascript">
    /* A score rule type's radio (rd1..rd9, one group): the boxes of that rule open and those of the other rules shut,
       and the type is kept for the save with its list shown (ChangeUI). */
    function setEnable2(radio, type) {
        var own = Array.prototype.slice.call(arguments, 2);
        ['tb5', 'tb6', 'tb7', 'tb8', 'tb9', 'tb9j'].forEach(function (id) {
            var e = document.getElementById(id);
            if (e && own.indexOf(id) < 0) e.disabled = true;
        });
        own.forEach(function (id) {
            var e = document.getElementById(id);
            if (e) e.disabled = !radio.checked;
        });
        var j = document.getElementById('tb9j');
        if (j) j.disabled = type !== '9';
        ChangeUI(type);
    }
    /* A class (flag 1, rule 4) or brand (flag 3, rule 9) row is added only with a code that exists (IsExistCode); a typed
       code that was not picked counts as the box's code. */
    function CheckCode(flag, box) {
        var no = document.getElementById(box + '_txtNO');
        if (!no.value) no.value = document.getElementById(box + '_txtShow').value;
        if (!ProCode_Vip_ScoreRule.IsExistCode(flag, no.value).value) {
            alert((flag == 1 ? '商品类别' : '品牌') + '[' + no.value + ']不存在，请重新选择！');
            return false;
        }
        ChangeUI(flag == 1 ? '4' : '9');
        return true;
    }
</script>
</form>
</body>
</html>
