<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateSetDetail" Title="礼券设置" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>礼券设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_ServerClick">新增</button>
    <button type="button" id="Button1" runat="server" style="display: none">Button1</button>
    <button type="button" id="btnSave" runat="server" OnServerClick="btnSave_ServerClick">保存</button>
    <button type="button" id="btnReturn" runat="server" OnServerClick="btnReturn_ServerClick">返回</button>
    <button type="button" id="btnHidReturn" runat="server" style="display: none">返回</button>
    <button type="button" id="btnHidInsert" runat="server" style="display: none">新增</button>
    <asp:HiddenField ID="hidDivIndex" runat="server" />
    <asp:HiddenField ID="hidSBSelectRowID" runat="server" />
    <asp:HiddenField ID="hidUBSelectRowID" runat="server" />
    <asp:HiddenField ID="hidGoodsSelectRowID" runat="server" />
    <asp:HiddenField ID="hidServiceSelectRowID" runat="server" />
    <asp:HiddenField ID="hidNewSelJCTypeNo" runat="server" />
    <asp:HiddenField ID="hidNewSelJCTypeName" runat="server" />
    <asp:HiddenField ID="hidNewSelBranchNo" runat="server" />
    <asp:HiddenField ID="hidNewSelBranchName" runat="server" />
    <asp:HiddenField ID="hidNewSelClsBrandNo" runat="server" />
    <asp:HiddenField ID="hidNewSelClsBrandName" runat="server" />
    <asp:HiddenField ID="hidNewGoodsNo" runat="server" />
    <asp:Button ID="hidSBBtnSelectNewBranch" runat="server" OnClick="hidSBBtnSelectNewBranch_Click" Text="刷新" Style="display: none" />
    <asp:Button ID="hidUBBtnSelectNewBranch" runat="server" OnClick="hidUBBtnSelectNewBranch_Click" Text="刷新" Style="display: none" />
    <asp:Button ID="hidGoodsBtnSelectNew" runat="server" OnClick="hidGoodsBtnSelectNew_Click" Text="刷新" Style="display: none" />
    <asp:Button ID="hidServiceBtnSelectNew" runat="server" OnClick="hidServiceBtnSelectNew_Click" Text="刷新" Style="display: none" />
    <asp:HiddenField ID="hidCertCode" runat="server" />
    <asp:HiddenField ID="hidCertCodeOther" runat="server" />
    <asp:HiddenField ID="hidAction" runat="server" />
    <asp:HiddenField ID="hidBtnState" runat="server" />
    <asp:HiddenField ID="HisSave" runat="server" />
    <asp:HiddenField ID="hidCertCls" runat="server" />
    编码：<asp:TextBox ID="txtCertCode" runat="server" />
    <br />发放状态：<asp:DropDownList ID="ddlSendStatus" runat="server"><asp:ListItem Value="1">允许发放</asp:ListItem><asp:ListItem Value="0">停止发放</asp:ListItem></asp:DropDownList>
    描述：<asp:TextBox ID="txtDescrible" runat="server" />
    <br />券类别：<asp:DropDownList ID="ddlCertClass" runat="server" />
    使用场景：<asp:RadioButtonList ID="rdoUsedScene" runat="server" />
    <br />券类型：<asp:DropDownList ID="ddlCertType" runat="server"><asp:ListItem Value="0">代金券</asp:ListItem><asp:ListItem Value="1">领用券</asp:ListItem><asp:ListItem Value="2">折扣券</asp:ListItem></asp:DropDownList>
    券面金额：<asp:TextBox ID="txtCertVal" runat="server" /><span id="yy">元</span>
    折扣：<asp:TextBox ID="txtDisAmt" runat="server" />
    <br />预发数量：<asp:TextBox ID="txtPreNums" runat="server" />
    <br />有效期：<input type="radio" id="radDate" runat="server" name="rdoValidity" />按日期
    从<uc:UCCalendar ID="txtBeginAndEnd" runat="server" />
    <input type="radio" id="radDay" runat="server" name="rdoValidity" />按天数
    从发放日第<asp:TextBox ID="txtStartDay" runat="server" />
    日起，<asp:TextBox ID="txtValidity" runat="server" />日内有效
    <br />使用日：<asp:CheckBox ID="chkMonday" runat="server" Text="星期一" />
    <asp:CheckBox ID="chkTuesday" runat="server" Text="星期二" />
    <asp:CheckBox ID="chkWednesday" runat="server" Text="星期三" />
    <asp:CheckBox ID="chkThursday" runat="server" Text="星期四" />
    <asp:CheckBox ID="chkFriday" runat="server" Text="星期五" />
    <asp:CheckBox ID="chkSaturday" runat="server" Text="星期六" />
    <asp:CheckBox ID="chkSunday" runat="server" Text="星期日" />
    <br />每人每日限用（张）：<asp:TextBox ID="txtLimitUse" runat="server" />
    每人每日限领（张）：<asp:TextBox ID="txtLimitGet" runat="server" />
    每人总共限领（张）：<asp:TextBox ID="txtLimitAll" runat="server" />
    <br />最低消费：消费指定范围内的商品满<asp:TextBox ID="txtUseAmt" runat="server" />可使用
    最低消费数量：<asp:TextBox ID="txtUseNum" runat="server" />
    <br />使用数量：同一单可使用（张）<asp:TextBox ID="txtUseServalGiftCertificate" runat="server" />
    <br />耗费积分规则：<asp:CheckBox ID="cbHFYJ" runat="server" Text="耗用原价积分" />
    <asp:CheckBox ID="cbHFHYJ" runat="server" Text="耗用会员价积分" />
    <br />商品限制：<asp:CheckBox ID="cbPLUS" runat="server" Text="仅限PLUS会员使用" />
    <asp:CheckBox ID="cbGIFT" runat="server" Text="赠品不可用" />
    <asp:CheckBox ID="cbPROM" runat="server" Text="促销商品不可用" />
    <asp:CheckBox ID="cbSPEC" runat="server" Text="特价商品不可用" />
    <asp:CheckBox ID="cbDouble" runat="server" Text="允许叠加使用" />
    <asp:Label ID="Label2" runat="server"></asp:Label>
    <asp:Label ID="Label3" runat="server"></asp:Label>
    <asp:Label ID="Label4" runat="server"></asp:Label>
    <asp:Label ID="Label5" runat="server"></asp:Label>
    <br /><asp:CheckBox ID="chkLimitSendBranch" runat="server" Text="限定发放门店" />
    <asp:Button ID="btnSBAdd" runat="server" OnClick="btnSBAdd_Click" Text="新增" />
    <asp:Button ID="btnSBDelete" runat="server" OnClick="btnSBDelete_Click" Text="删除" />
    <br /><asp:CheckBox ID="chkLimitUseBranch" runat="server" Text="限定使用门店" />
    <asp:Button ID="btnUBAdd" runat="server" OnClick="btnUBAdd_Click" Text="新增" />
    <asp:Button ID="btnUBDelete" runat="server" OnClick="btnUBDelete_Click" Text="删除" />
    <br /><tc3:GridViewEx ID="gvSBList" runat="server" data-rowid="hidSBSelectRowID" OnBind="gvSBList_Bind" OnCellEdit="gvSBList_CellEdit" AutoGenerateColumns="False"><Columns><tc3:EditCellField ColName="branch_no" DataField="branch_no" HeaderText="门店编码" /><tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" /></Columns></tc3:GridViewEx>
    <br /><tc3:GridViewEx ID="gvUBList" runat="server" data-rowid="hidUBSelectRowID" OnBind="gvUBList_Bind" OnCellEdit="gvUBList_CellEdit" AutoGenerateColumns="False"><Columns><tc3:EditCellField ColName="branch_no" DataField="branch_no" HeaderText="门店编码" /><tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店名称" /><tc3:EditCellField ColName="share_rate" DataField="share_rate" HeaderText="分摊值" /></Columns></tc3:GridViewEx>
    <br /><asp:CheckBox ID="chkLimitGoods" runat="server" Text="限定使用商品范围" />
    <asp:Label ID="Label1" runat="server"></asp:Label>
    导入商品：<asp:FileUpload ID="fileUploadItemNo" runat="server" onchange="takeFileName(this, 'hideFileName')" />
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    商品范围：<asp:RadioButtonList ID="radLimitGoods" runat="server" OnSelectedIndexChanged="radLimitGoods_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="I">商品</asp:ListItem><asp:ListItem Value="C">类别</asp:ListItem><asp:ListItem Value="B">品牌</asp:ListItem></asp:RadioButtonList>
    <asp:Button ID="btnGoodsImport" runat="server" OnClick="btnGoodsImport_Click" Text="导入" />
    <asp:Button ID="btnGoodsAdd" runat="server" OnClick="btnGoodsAdd_Click" Text="新增" />
    <asp:Button ID="btnGoodsDelete" runat="server" OnClick="btnGoodsDelete_Click" Text="删除" />
    <br /><tc3:GridViewEx ID="gvGoodsList" runat="server" data-rowid="hidGoodsSelectRowID" OnBind="gvGoodsList_Bind" OnCellEdit="gvGoodsList_CellEdit" AutoGenerateColumns="False"><Columns><tc3:EditCellField ColName="code_id" DataField="code_id" HeaderText="编码" /><tc3:BoundFieldEx ColName="code_name" DataField="code_name" HeaderText="名称" /></Columns></tc3:GridViewEx>
    <br /><asp:CheckBox ID="chkLimitServiceLimit" runat="server" Text="限定使用项目范围" />
    项目范围：<asp:RadioButtonList ID="rdoLimitService" runat="server" OnSelectedIndexChanged="radLimitService_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="I">计次方案</asp:ListItem><asp:ListItem Value="C">计次方案类型</asp:ListItem></asp:RadioButtonList>
    <asp:Button ID="btnServiceAdd" runat="server" OnClick="btnServiceAdd_Click" Text="新增" />
    <asp:Button ID="btnServiceDel" runat="server" OnClick="btnServiceDel_Click" Text="删除" />
    <br /><tc3:GridViewEx ID="gvServiceList" runat="server" data-rowid="hidServiceSelectRowID" OnBind="gvServiceList_Bind" OnCellEdit="gvServiceList_CellEdit" AutoGenerateColumns="False"><Columns><tc3:EditCellField ColName="code_id" DataField="code_id" HeaderText="编码" /><tc3:BoundFieldEx ColName="code_name" DataField="code_name" HeaderText="名称" /></Columns></tc3:GridViewEx>
    <br />前台发放设置：<input type="radio" id="rdoHand" runat="server" name="rdoCodeWay" />手工填写券号信息
    <br /><input type="radio" id="rdoRandm" runat="server" name="rdoCodeWay" />系统按【6位日期+随机位数】生成
    随机位数：<asp:TextBox ID="txtRandm" runat="server" />
    <br /><input type="radio" id="rdoBranchRandm" runat="server" name="rdoCodeWay" />系统按【4位门店编号+6位日期+随机位数】生成
    随机位数：<asp:TextBox ID="txtBranchRandm" runat="server" />
    <br /><input type="radio" id="rdoTransaction" runat="server" name="rdoCodeWay" />系统按【顺序流水号】生成
    前缀：<asp:TextBox ID="txtPrefix" runat="server" />
    <input type="radio" id="R2" runat="server" name="rdoNoWay" />使用固定编码
    <input type="radio" id="R1" runat="server" name="rdoNoWay" />使用门店编号
    起始号码：<asp:TextBox ID="txtStartNo" runat="server" />
    步长：<asp:TextBox ID="txtStep" runat="server" />
    后缀：<asp:TextBox ID="txtSuffiex" runat="server" />
    <br />供应商：<uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <asp:TextBox ID="hidSupNo" runat="server" Style="display: none" />
    分摊值：<asp:TextBox ID="ShareRate" runat="server" />
    分摊方式：<asp:DropDownList ID="ddlShareType" runat="server"><asp:ListItem Value="0">不分摊</asp:ListItem><asp:ListItem Value="1">按金额</asp:ListItem><asp:ListItem Value="2">按比率</asp:ListItem></asp:DropDownList>
</asp:Content>
