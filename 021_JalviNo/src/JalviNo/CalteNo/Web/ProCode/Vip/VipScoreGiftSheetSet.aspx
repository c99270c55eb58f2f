<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipScoreGiftSheetSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>积分赠送单</title></head>
<body>
<form id="form1" runat="server">
    <h3>积分赠送单</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="HIsClose" runat="server" />
    <div>
    <button type="button" id="btnBaseInfo" onclick="ShowMainDivByRadio('btnBaseInfo');document.getElementById('hidCurrentPage').value='1';">基本信息</button>
    <button type="button" id="btnPromoteDetail" onclick="ShowMainDivByRadio('btnPromoteDetail');document.getElementById('hidCurrentPage').value='2';">明细</button>
    </div>
    <div id="divMain">
    <div id="divBaseInfo">
    <div>单据号：<asp:TextBox ID="txtPlanNo" runat="server" /></div>
    <div>操作员：<asp:TextBox ID="txtOperName" runat="server" /></div>
    <asp:RadioButton ID="radC" runat="server" GroupName="radRange" Text="按类别" AutoPostBack="true" OnCheckedChanged="hidbtnResetDetail_Click" />
    <asp:RadioButton ID="radB" runat="server" GroupName="radRange" Text="按品牌" AutoPostBack="true" OnCheckedChanged="hidbtnResetDetail_Click" />
    <asp:RadioButton ID="radI" runat="server" GroupName="radRange" Text="按商品" AutoPostBack="true" OnCheckedChanged="hidbtnResetDetail_Click" />
    <div>操作日期：<asp:TextBox ID="txtOperDate" runat="server" /></div>
    <asp:RadioButton ID="radAmt" runat="server" GroupName="radGiftType" Text="按金额" />
    <asp:RadioButton ID="radNum" runat="server" GroupName="radGiftType" Text="按数量" />
    <div>审核人：<asp:TextBox ID="txtConfirmName" runat="server" /></div>
    <div>买满金额：<asp:TextBox ID="txtBuyAmt" runat="server" /></div>
    <div>赠送积分：<asp:TextBox ID="txtGiftScore" runat="server" /></div>
    <div>审核日期：<asp:TextBox ID="txtConfirmDate" runat="server" /></div>
    <div>有效日期：<uc:UCCalendar ID="txtBeginAndEnd" runat="server" /></div>
    <div>终止人：<asp:TextBox ID="txtStopName" runat="server" /></div>
    <div>会员等级：<uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" /></div>
    <div>终止日期：<asp:TextBox ID="txtStopDate" runat="server" /></div>
    <div>备注：<asp:TextBox ID="txtMemo" runat="server" /></div>
    <div>分店：<asp:TextBox ID="txtBranchList" runat="server" /></div>
    <asp:Button ID="btnNO" runat="server" Text="选择分店" OnClientClick="SelectBranchWindows2(); return false;" />
    </div>
    <div id="divPromoteDetail" style="display: none">
    <asp:Image ID="Image4" runat="server" />
    <asp:ImageButton ID="ImgGridMore" runat="server" AlternateText="选择商品" OnClientClick="return SelectRangeItems();" />
    <asp:Button ID="ImgGridInsert" runat="server" CommandName="gvList" OnClick="btnRowAdd_Click" Text="新增行" />
    <asp:Button ID="ImgGridDelete" runat="server" CommandName="gvList" OnClick="btnRowDelete_Click" Text="删除行" />
    <tc3:GridViewEx ID="gvList" runat="server" OnCellEdit="gvList_CellEdit" OnRowDataBound="gvList_RowDataBound" OnBind="gvList_Bind" AutoGenerateColumns="False"></tc3:GridViewEx>
    </div>
    </div>
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnSelectRow" runat="server" Style="display: none" Text="选择" />
    <asp:Button ID="hidbtnSelects" runat="server" OnClick="hidbtnSelects_Click" Text="添加商品" Style="display: none" />
    <asp:Button ID="hidbtnResetDetail" runat="server" OnClick="hidbtnResetDetail_Click" Text="刷新" Style="display: none" />
    <asp:Button ID="btnCloseSave" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    <asp:TextBox ID="hidtxtSelects" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtSelectsRowID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtSelectsGvlistRowID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtRuleNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtRangeFlag" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtIsModeChange" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrentPage" runat="server" Style="display: none" />
    <asp:TextBox ID="hidRightToUpdate" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDetailDataChange" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDetailDataExist" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBranchNoList" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurMode" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsDeleteRow" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedSendRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedbrandRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedBClsRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectItemOrSend" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectBrandOrCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsSave" runat="server" Style="display: none" />
</form>
</body>
</html>
