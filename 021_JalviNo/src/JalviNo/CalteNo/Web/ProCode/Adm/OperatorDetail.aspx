<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_OperatorDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>操作员</title></head>
<body>
<form id="form1" runat="server">
    <h3>操作员</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:TextBox ID="OPSTATE" runat="server" Style="display: none" />
    <asp:Button ID="btnDataGrant" runat="server" OnClick="btnDataGrant_Click" Text="数据权限" />
    <asp:Button ID="btnMacGrant" runat="server" OnClick="btnMacGrant_Click" Text="计算机标识权限" />
    <asp:Button ID="btnMarketingInfo" runat="server" OnClick="btnMarketingInfo_Click" Text="营销信息" />
    <asp:Button ID="btnOperatorInfo" runat="server" OnClick="btnOperatorInfo_Click" Text="操作员信息" />
    <asp:Button ID="btnPosGrant" runat="server" OnClick="btnPosGrant_Click" Text="收银权限" />
    <asp:Button ID="btnPriceGrant" runat="server" OnClick="btnPriceGrant_Click" Text="价格权限" />
    <asp:Button ID="btnServiceGrant" runat="server" OnClick="btnServiceGrant_Click" Text="服务权限" />
    <asp:Button ID="btnUnBindwxlogin" runat="server" Text="解除微信绑定" />
    <asp:CheckBox ID="cb1" runat="server" />
    <asp:CheckBox ID="cb10" runat="server" />
    <asp:CheckBox ID="cb11" runat="server" />
    <asp:CheckBox ID="cb12" runat="server" />
    <asp:CheckBox ID="cb13" runat="server" />
    <asp:CheckBox ID="cb14" runat="server" />
    <asp:CheckBox ID="cb15" runat="server" />
    <asp:CheckBox ID="cb16" runat="server" />
    <asp:CheckBox ID="cb17" runat="server" />
    <asp:CheckBox ID="cb18" runat="server" />
    <asp:CheckBox ID="cb19" runat="server" />
    <asp:CheckBox ID="cb2" runat="server" />
    <asp:CheckBox ID="cb20" runat="server" />
    <asp:CheckBox ID="cb21" runat="server" />
    <asp:CheckBox ID="cb22" runat="server" />
    <asp:CheckBox ID="cb23" runat="server" />
    <asp:CheckBox ID="cb24" runat="server" />
    <asp:CheckBox ID="cb25" runat="server" />
    <input type="checkbox" id="cb26" runat="server" />
    <asp:CheckBox ID="cb27" runat="server" />
    <asp:CheckBox ID="cb28" runat="server" />
    <asp:CheckBox ID="cb29" runat="server" />
    <asp:CheckBox ID="cb3" runat="server" />
    <asp:CheckBox ID="cb30" runat="server" />
    <asp:CheckBox ID="cb31" runat="server" />
    <asp:CheckBox ID="cb32" runat="server" />
    <asp:CheckBox ID="cb33" runat="server" />
    <asp:CheckBox ID="cb34" runat="server" />
    <asp:CheckBox ID="cb35" runat="server" />
    <asp:CheckBox ID="cb36" runat="server" />
    <asp:CheckBox ID="cb37" runat="server" />
    <asp:CheckBox ID="cb38" runat="server" />
    <input type="checkbox" id="cb39" runat="server" />
    <asp:CheckBox ID="cb4" runat="server" />
    <input type="checkbox" id="cb40" runat="server" />
    <input type="checkbox" id="cb41" runat="server" />
    <input type="checkbox" id="cb42" runat="server" />
    <input type="checkbox" id="cb43" runat="server" />
    <input type="checkbox" id="cb44" runat="server" />
    <input type="checkbox" id="cb45" runat="server" />
    <input type="checkbox" id="cb46" runat="server" />
    <input type="checkbox" id="cb47" runat="server" />
    <input type="checkbox" id="cb48" runat="server" />
    <asp:CheckBox ID="cb49" runat="server" />
    <asp:CheckBox ID="cb5" runat="server" />
    <asp:CheckBox ID="cb50" runat="server" />
    <asp:CheckBox ID="cb51" runat="server" />
    <asp:CheckBox ID="cb52" runat="server" />
    <asp:CheckBox ID="cb53" runat="server" />
    <asp:CheckBox ID="cb54" runat="server" />
    <asp:CheckBox ID="cb55" runat="server" />
    <asp:CheckBox ID="cb56" runat="server" />
    <asp:CheckBox ID="cb57" runat="server" />
    <asp:CheckBox ID="cb58" runat="server" />
    <asp:CheckBox ID="cb59" runat="server" />
    <asp:CheckBox ID="cb6" runat="server" />
    <asp:CheckBox ID="cb60" runat="server" />
    <asp:CheckBox ID="cb61" runat="server" />
    <asp:CheckBox ID="cb62" runat="server" />
    <asp:CheckBox ID="cb63" runat="server" />
    <asp:CheckBox ID="cb64" runat="server" />
    <asp:CheckBox ID="cb65" runat="server" />
    <asp:CheckBox ID="cb7" runat="server" />
    <asp:CheckBox ID="cb8" runat="server" />
    <asp:CheckBox ID="cb9" runat="server" />
    <asp:CheckBox ID="cbBuyerFlag" runat="server" Text="采购员" />
    <asp:CheckBox ID="cbCashierFlag" runat="server" OnCheckedChanged="cbCashierFlag_CheckedChanged" AutoPostBack="True" Text="收银员" />
    <asp:CheckBox ID="cbLicesen" runat="server" Text="领取许可证" />
    <asp:CheckBox ID="cbMacApprovalFlag" runat="server" OnCheckedChanged="cbMacApprovalFlag_CheckedChanged" AutoPostBack="True" Text="电脑审批" />
    <asp:CheckBox ID="cbOtherStockFlag" runat="server" Text="其他仓库" />
    <asp:CheckBox ID="cbSalesmanFlag" runat="server" Text="业务员" />
    <asp:CheckBox ID="cbStockFlag" runat="server" Text="仓管员" />
    <asp:CheckBox ID="cbavgguest" runat="server" Text="客单价" />
    <asp:CheckBox ID="cbgross" runat="server" Text="毛利" />
    <asp:CheckBox ID="cbguossamount" runat="server" Text="毛利额" />
    <asp:CheckBox ID="cbguossma" runat="server" Text="毛利率" />
    <asp:CheckBox ID="cbsale" runat="server" Text="销售额" />
    <asp:CheckBox ID="cbsalezoushi" runat="server" Text="销售走势" />
    <asp:CheckBox ID="cbsumguest" runat="server" Text="客流量" />
    <asp:CheckBox ID="cbvipguest" runat="server" Text="会员客流量" />
    <asp:CheckBox ID="cbxAdd" runat="server" Text="连续新增" />
    <asp:CheckBox ID="chkAudit" runat="server" Text="审核" />
    <asp:CheckBox ID="chkUseDataGrant" runat="server" Text="不使用商品数据权限" />
    <asp:CheckBox ID="chkUseServiceGrant" runat="server" Text="使用服务数据权限" />
    <asp:CheckBox ID="chkapplogin" runat="server" Text="APP登录" />
    <asp:CheckBox ID="chkwxlogin" runat="server" Text="微信登录" />
    <asp:CheckBox ID="ckSaleman" runat="server" OnCheckedChanged="ckSaleman_CheckedChanged" AutoPostBack="True" Text="关联营销员" />
    <asp:CheckBox ID="ckSuperFlag" runat="server" OnCheckedChanged="ckSuperFlag_CheckedChanged" AutoPostBack="True" Text="权限设置锁定" />
    <asp:CheckBox ID="ckTch" runat="server" OnCheckedChanged="ckTch_CheckedChanged" AutoPostBack="True" Text="关联技师" />
    <asp:CheckBox ID="ckbAlterMemberSalesperson" runat="server" Text="允许修改会员营销员" />
    <asp:CheckBox ID="ckbDecFlag" runat="server" Text="决策分析" />
    <asp:CheckBox ID="ckbHomeDr" runat="server" Text="首页数据" />
    <div>商品权限类型：<asp:DropDownList ID="ddlDataGrantType" runat="server" OnSelectedIndexChanged="ddlDataGrantType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">商品类别</asp:ListItem><asp:ListItem Value="1">厂家</asp:ListItem></asp:DropDownList></div>
    <div>状态：<asp:DropDownList ID="ddlOperStatus" runat="server"><asp:ListItem Value="正常">正常</asp:ListItem><asp:ListItem Value="停用">停用</asp:ListItem></asp:DropDownList></div>
    <tc3:GridViewEx ID="gvDataGrantType" runat="server" OnRowDataBound="gvDataGrantType_OnRowDataBound" AutoGenerateColumns="False"><Columns><asp:TemplateField HeaderText="选择"><ItemTemplate> <input type="checkbox" id="chkDataGrant" runat="server" value='<%# ((System.Data.DataRowView)Container.DataItem).Row[0] %>' /></ItemTemplate></asp:TemplateField><asp:BoundField HeaderText="编码" /><asp:BoundField HeaderText="名称" /></Columns></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvMacGrant" runat="server" OnRowDataBound="gvMacGrant_OnRowDataBound" AutoGenerateColumns="False"><Columns><asp:TemplateField HeaderText="选择"><ItemTemplate> <input type="checkbox" id="chkMacGrant" runat="server" value='<%# Eval("mac_addr") %>' /></ItemTemplate></asp:TemplateField><asp:BoundField DataField="computer_name" HeaderText="计算机名称" /><asp:BoundField DataField="mac_addr" HeaderText="计算机标识" /><asp:BoundField DataField="branch_no" HeaderText="机构" /><asp:BoundField DataField="remark" HeaderText="备注" /></Columns></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvServiceGrantType" runat="server" OnRowDataBound="gvServiceGrantType_OnRowDataBound" AutoGenerateColumns="False"><Columns><asp:TemplateField HeaderText="选择"><ItemTemplate> <input type="checkbox" id="chkServiceGrant" runat="server" value='<%# Eval("code_id") %>' /></ItemTemplate></asp:TemplateField><asp:BoundField DataField="code_id" HeaderText="编码" /><asp:BoundField DataField="code_name" HeaderText="名称" /></Columns></tc3:GridViewEx>
    <asp:HiddenField ID="hidRefreshid" runat="server" />
    <asp:TextBox ID="hidbranchtype" runat="server" Style="display: none" />
    <asp:TextBox ID="hidoperId" runat="server" Style="display: none" />
    <asp:Label ID="lblConfirmPwd" runat="server"></asp:Label>
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <div>价格权限：<asp:CheckBox ID="r1" runat="server" Text="进价" />
    <asp:CheckBox ID="r2" runat="server" Text="成本价" />
    <asp:CheckBox ID="r3" runat="server" Text="零售价" />
    <asp:CheckBox ID="r4" runat="server" Text="批发价" />
    <asp:CheckBox ID="r5" runat="server" Text="会员价" />
    <asp:CheckBox ID="r6" runat="server" Text="配送价" /></div>
    <div>列设置来源操作员：<uc:UCBaseCode ID="srcOperId" runat="server" UCBaseType="Oper" /></div>
    <div>区域：<uc:UCBaseCode ID="txtBranchArea" runat="server" UCBaseType="BranchArea" /></div>
    <div>机构：<uc:UCBaseCode ID="txtBranchNo" runat="server" UCBaseType="Branch" HidButtonID="hidGetArea" /></div>
    <div>整单折扣率：<asp:TextBox ID="txtCashierDctAll" runat="server" /></div>
    <div>单品折扣率：<asp:TextBox ID="txtCashierDctOne" runat="server" /></div>
    <div>二级密码：<asp:TextBox ID="txtConfirmPwd" runat="server" /></div>
    <div>折扣率：<asp:TextBox ID="txtDiscount" runat="server" /></div>
    <div>最后登录时间：<asp:TextBox ID="txtLastTime" runat="server" /></div>
    <div>微信：<asp:TextBox ID="txtOpenId" runat="server" /></div>
    <div>编码：<asp:TextBox ID="txtOperatorID" runat="server" /></div>
    <div>手机号：<asp:TextBox ID="txtOperatorMobile" runat="server" /></div>
    <div>名称：<asp:TextBox ID="txtOperatorName" runat="server" /></div>
    <div>密码：<asp:TextBox ID="txtOperatorPwd" runat="server" /></div>
    <div>角色：<uc:UCBaseCode ID="txtRole" runat="server" UCBaseType="Role" HidButtonID="btnHid" /></div>
    <div>储值折扣率：<asp:TextBox ID="txtSaveDiscount" runat="server" /></div>
    <div>营销员：<uc:UCBaseCode ID="ucSaleman" runat="server" UCBaseType="Saleman" /></div>
    <div>技师：<uc:UCBaseCode ID="ucTch" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnMobileGrant" runat="server" OnClick="btnMobileGrant_Click" Text="移动终端权限" />
    <asp:Button ID="btnHid" runat="server" OnClick="btnHid_Click" Text="btnHid" Style="display: none" />
    <asp:Button ID="hidGetArea" runat="server" OnClick="hidGetArea_Click" Text="hidGetArea" Style="display: none" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
<script type="text/javascript">
    /* After a save with 连续新增 the form is cleared for the next operator: the POS rights (cb1 ... cb65) are
       cleared too, unless the page asks to keep them ({keepStatusType:1}: the next one is a cashier as well). */
    function SetCheckedStatus(opts) {
        if (opts && opts.keepStatusType == 1) return;
        Array.prototype.forEach.call(document.querySelectorAll('input[type=checkbox]'), function (c) {
            if (/^cb\d+$/.test(c.id)) c.checked = false;
        });
    }
    /* 解除微信绑定: the operator's WeChat id is taken out of its box; saving the operator then keeps none. */
    function UnBindwxlogin() {
        var t = document.getElementById('txtOpenId');
        if (t) t.value = '';
    }
</script>
</form>
</body>
</html>
