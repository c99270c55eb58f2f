<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_PromotionGuide" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCTime.ascx" TagName="UCTime" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>促销方案</title></head>
<body>
<form id="form1" runat="server">
    <h3>促销方案</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="HIsClose" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <input type="button" id="btnpartStop" runat="server" value="部分终止" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <input type="button" id="btnExport" value="导出" onclick="ExportPlan()" />
    <asp:Button ID="btnSelectRow" runat="server" Style="display: none" OnClick="btnSelectRow_Click" Text="btnSelectRow" />
    <asp:Button ID="hidbtnSelects" runat="server" Style="display: none" OnClick="hidbtnSelects_Click" Text="hidbtnSelects" />
    <asp:Button ID="hidbtnSelectsNew" runat="server" Style="display: none" OnClick="hidbtnSelectsNew_Click" Text="hidbtnSelectsNew" />
    <asp:Button ID="hidbtnItemFilter" runat="server" Style="display: none" OnClick="hidbtnItemFilter_Click" Text="hidbtnItemFilter" />
    <asp:Button ID="hidbtnResetDetail" runat="server" Style="display: none" OnClick="hidbtnResetDetail_Click" Text="hidbtnResetDetail" />
    <asp:Button ID="hidbtnBarcode" runat="server" Style="display: none" OnClick="hidbtnBarcode_Click" Text="hidbtnBarcode" />
    <asp:Button ID="hidBtnPubCLSBrand" runat="server" Style="display: none" OnClick="hidBtnPubCLSBrand_Click" Text="hidBtnPubCLSBrand" />
    <asp:Button ID="btnCloseSave" runat="server" Style="display: none" Text="btnCloseSave" />
    <asp:Button ID="hidItemMode" runat="server" Style="display: none" OnClick="hidItemMode_Click" Text="hidItemMode" />
    <asp:TextBox ID="hidtxtSelects" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtItemFilter" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtSelectsRowID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtSelectsGvlistRowID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtRuleNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtRangeFlag" runat="server" Style="display: none" />
    <asp:TextBox ID="hidtxtIsModeChange" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrentPage" runat="server" Style="display: none" />
    <asp:TextBox ID="hidRightToUpdate" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDelay" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDetailDataChange" runat="server" Style="display: none" />
    <asp:TextBox ID="hidDetailDataExist" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPubDataChange" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPubDataExist" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBranchNoList" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurMode" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsDeleteRow" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedSendRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedbrandRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelectedBClsRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCurrSelecteddtRowId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectItemOrSend" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectBrandOrCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidMubDataExist" runat="server" Style="display: none" />
    <asp:TextBox ID="editItemIndex" runat="server" Style="display: none" />
    <asp:TextBox ID="hidIsSave" runat="server" Style="display: none" />
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    <asp:TextBox ID="hidPubtxtRuleNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPubtxtRangeFlag" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPE" runat="server" Style="display: none" />
    <input type="hidden" id="hidApproveFlag" runat="server" />
    <asp:TextBox ID="hidBarcodes" runat="server" Style="display: none" />
    <asp:Button ID="hidbtnBarcodes" runat="server" Style="display: none" Text="hidbtnBarcodes" />
    <asp:TextBox ID="hidpc" runat="server" Style="display: none" />
    <asp:TextBox ID="hiditemo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidrowdata" runat="server" Style="display: none" />
    <asp:TextBox ID="hidisCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidMitem" runat="server" Style="display: none" />
    <asp:TextBox ID="hidruno" runat="server" Style="display: none" />
    <asp:TextBox ID="hidrdo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidotherfige" runat="server" Style="display: none" />
    <asp:TextBox ID="hidArea" runat="server" Style="display: none" />
    <asp:TextBox ID="hidplanno" runat="server" Style="display: none" />
    <asp:Button ID="btnLoadbrand" runat="server" Style="display: none" OnClick="btnLoadbrand_Click" Text="btnLoadbrand" />
    <br />促销单号：<asp:TextBox ID="txtPlanNo" runat="server" />
    操作员：<asp:TextBox ID="txtOperName" runat="server" />
    <br />方案名称：<asp:TextBox ID="txtPlanName" runat="server" />
    操作日期：<asp:TextBox ID="txtOperDate" runat="server" />
    <br />备注：<asp:TextBox ID="txtPlanMemo" runat="server" />
    审核人：<asp:TextBox ID="txtConfirmName" runat="server" />
    <br />促销日期：<uc:UCCalendar ID="txtBeginAndEnd" runat="server" />
    审核日期：<asp:TextBox ID="txtConfirmDate" runat="server" />
    <br />促销时段：<uc:UCTime ID="txtTime" runat="server" />
    <br />星期：<asp:CheckBoxList ID="cblWeek" runat="server"><asp:ListItem Value="1">星期一</asp:ListItem><asp:ListItem Value="2">星期二</asp:ListItem><asp:ListItem Value="3">星期三</asp:ListItem><asp:ListItem Value="4">星期四</asp:ListItem><asp:ListItem Value="5">星期五</asp:ListItem><asp:ListItem Value="6">星期六</asp:ListItem><asp:ListItem Value="7">星期日</asp:ListItem></asp:CheckBoxList>
    <br />终止人：<asp:TextBox ID="txtStopName" runat="server" />
    会员类型：<uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" />
    终止日期：<asp:TextBox ID="txtStopDate" runat="server" />
    <br />区域：<asp:TextBox ID="txtArea" runat="server" />
    <img id="txtAreaImg" runat="server" src="~/Images/BlankImg.jpg" alt="区域选择" />
    <br />门店：<asp:TextBox ID="txtBranchList" runat="server" />
    <img id="txtBranchImg" runat="server" src="~/Images/BlankImg.jpg" alt="门店选择" />
    <br /><table><tr id="trYearSeason" runat="server"><td>
    年份：<asp:DropDownList ID="ddlYearNo" runat="server" />
    季节：<asp:DropDownList ID="ddlSeasonId" runat="server" />
    </td></tr></table>
    <br /><asp:CheckBox ID="chkAccFlag" runat="server" Text="参与积分活动" />
    <table><tr id="isButton5Show" runat="server"><td>
    <asp:Button ID="Button5" runat="server" Text="撤销" />
    </td></tr></table>
    <br />费用分摊：<asp:RadioButton ID="rdoSup" runat="server" Text="供应商分摊" />
    <asp:RadioButton ID="rdoSip" runat="server" Text="指定供应商" />
    供应商：<uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <br />分摊方式：<asp:RadioButton ID="rdoRate" runat="server" Text="按比率" />
    <asp:RadioButton ID="rdoFixed" runat="server" Text="固定金额" />
    <asp:RadioButton ID="rdoNoSet" runat="server" Text="不设置" />
    分摊值：<asp:TextBox ID="txbShareValue" runat="server" />
    <br />促销类型：<asp:RadioButton ID="rdoD" runat="server" Text="折扣" />
    <asp:RadioButton ID="rdoP" runat="server" Text="特价" />
    <asp:RadioButton ID="rdoF" runat="server" Text="买满" />
    <asp:CheckBox ID="chkM" runat="server" Text="必选商品" onclick="if (event.target.checked) document.getElementById('hidItemMode').click();" />
    <br />促销范围：<asp:RadioButton ID="rdoALL" runat="server" Text="全场" GroupName="Range" ToolTip="A" />
    <asp:RadioButton ID="rdoCLS" runat="server" Text="类别" GroupName="Range" ToolTip="C" />
    <asp:RadioButton ID="rdoBRAND" runat="server" Text="品牌" GroupName="Range" ToolTip="B" />
    <asp:RadioButton ID="rdoITEM" runat="server" Text="商品" GroupName="Range" ToolTip="I" />
    <br />条件：<asp:RadioButton ID="rdoAnd" runat="server" Text="且" />
    <asp:RadioButton ID="rdoOr" runat="server" Text="或" />
    <br />促销规则：<asp:RadioButton ID="rdoDD" runat="server" Text="DD 折扣" GroupName="Promote" ToolTip="DD" />
    <asp:CheckBox ID="chkDD" runat="server" Text="会员" />
    <asp:RadioButton ID="rdoDA" runat="server" Text="DA 满金额折扣" GroupName="Promote" ToolTip="DA" />
    <asp:RadioButton ID="rdoDQ" runat="server" Text="DQ 满数量折扣" GroupName="Promote" ToolTip="DQ" />
    <asp:CheckBox ID="chkDQ" runat="server" Text="会员" />
    <asp:RadioButton ID="rdoDM" runat="server" Text="DM 折扣" GroupName="Promote" ToolTip="DM" />
    <asp:CheckBox ID="chkDM" runat="server" Text="会员" />
    <asp:RadioButton ID="rdoMD" runat="server" Text="MD 折扣" GroupName="Promote" ToolTip="MD" />
    <asp:CheckBox ID="chkMD" runat="server" Text="会员" />
    <asp:RadioButton ID="rdoMA" runat="server" Text="MA 满金额" GroupName="Promote" ToolTip="MA" />
    <asp:RadioButton ID="rdoMQ" runat="server" Text="MQ 满数量" GroupName="Promote" ToolTip="MQ" />
    <asp:CheckBox ID="chkMQ" runat="server" Text="会员" />
    <asp:RadioButton ID="rdoDE" runat="server" Text="DE 折扣" GroupName="Promote" ToolTip="DE" />
    <asp:CheckBox ID="chkDE" runat="server" Text="会员" />
    <asp:RadioButton ID="rdoDF" runat="server" Text="DF 折扣" GroupName="Promote" ToolTip="DF" />
    <asp:CheckBox ID="chkDF" runat="server" Text="会员" />
    <asp:RadioButton ID="rdoPS" runat="server" Text="PS 特价" GroupName="Promote" ToolTip="PS" />
    <asp:CheckBox ID="chkPS" runat="server" Text="赠品" />
    <div id="vipPS" runat="server"></div>
    <asp:CheckBox ID="chkVipPS" runat="server" Text="会员价" />
    <asp:RadioButton ID="rdoPQ" runat="server" Text="PQ 满数量特价" GroupName="Promote" ToolTip="PQ" />
    <asp:CheckBox ID="chkPQ" runat="server" Text="赠品" />
    <asp:RadioButton ID="rdoPE" runat="server" Text="PE 特价" GroupName="Promote" ToolTip="PE" />
    <asp:RadioButton ID="rdoPG" runat="server" Text="PG 组合特价" GroupName="Promote" ToolTip="PG" />
    <asp:CheckBox ID="rdoPGT" runat="server" Text="无条件检查" />
    <asp:RadioButton ID="rdoMS" runat="server" Text="MS 满数量付金额" GroupName="Promote" ToolTip="MS" />
    <asp:RadioButton ID="rdoMSWO" runat="server" Text="MS 满数量付金额" GroupName="Promote" ToolTip="MS" />
    <asp:RadioButton ID="rdoMTWO" runat="server" Text="MT" GroupName="Promote" ToolTip="MT" />
    <asp:RadioButton ID="rdoPV" runat="server" Text="PV 会员特价" GroupName="Promote" ToolTip="PV" />
    <asp:Label ID="PVText" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoFS" runat="server" Text="FS 满金额送金额" GroupName="Promote" ToolTip="FS" />
    <asp:RadioButton ID="rdoFR" runat="server" Text="FR 满金额减" GroupName="Promote" ToolTip="FR" />
    <asp:RadioButton ID="rdoFI" runat="server" Text="FI 满金额加价购" GroupName="Promote" ToolTip="FI" />
    <asp:RadioButton ID="rdoFN" runat="server" Text="FN 满数量加价购" GroupName="Promote" ToolTip="FN" />
    <asp:RadioButton ID="rdoFP" runat="server" Text="FP 满数量加价" GroupName="Promote" ToolTip="FP" />
    <asp:RadioButton ID="rdoFG" runat="server" Text="FG 满数量赠送" GroupName="Promote" ToolTip="FG" />
    <asp:CheckBox ID="cbxDouble" runat="server" Text="重复赠送" />
    <asp:Label ID="lblMms" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoMP" runat="server" Text="MP 满数量送数量" GroupName="Promote" ToolTip="MP" />
    <asp:RadioButton ID="rdoFT" runat="server" Text="FT 满金额" GroupName="Promote" ToolTip="FT" />
    <asp:RadioButton ID="rdoFH" runat="server" Text="FH 满金额" GroupName="Promote" ToolTip="FH" />
    <asp:RadioButton ID="rdoFA" runat="server" Text="FA 满数量减" GroupName="Promote" ToolTip="FA" />
    <asp:RadioButton ID="rdoFC" runat="server" Text="FC 满数量" GroupName="Promote" ToolTip="FC" />
    <asp:RadioButton ID="rdoFU" runat="server" Text="FU 满金额减" GroupName="Promote" ToolTip="FU" />
    <asp:RadioButton ID="rdoFK" runat="server" Text="FK 满金额加价购" GroupName="Promote" ToolTip="FK" />
    <asp:RadioButton ID="rdoFSWO" runat="server" Text="FS 满金额送金额" GroupName="Promote" ToolTip="FS" />
    <asp:RadioButton ID="rdoFRWO" runat="server" Text="FR 满金额减" GroupName="Promote" ToolTip="FR" />
    <asp:RadioButton ID="rdoFIWO" runat="server" Text="FI 满金额加价购" GroupName="Promote" ToolTip="FI" />
    <asp:RadioButton ID="rdoFGWO" runat="server" Text="FG 满数量赠送" GroupName="Promote" ToolTip="FG" />
    <asp:CheckBox ID="cbxDoubleWO" runat="server" Text="重复赠送" />
    <asp:Label ID="lblMmsWO" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoMPWO" runat="server" Text="MP 满数量送数量" GroupName="Promote" ToolTip="MP" />
    <asp:RadioButton ID="rdoFTWO" runat="server" Text="FT 满金额" GroupName="Promote" ToolTip="FT" />
    <asp:RadioButton ID="rdoFHWO" runat="server" Text="FH 满金额" GroupName="Promote" ToolTip="FH" />
    <asp:RadioButton ID="rdoFB" runat="server" Text="FB 满数量减" GroupName="Promote" ToolTip="FB" />
    <asp:RadioButton ID="rdoFF" runat="server" Text="FF 买满赠送" GroupName="Promote" ToolTip="FF" />
    <asp:CheckBox ID="cbxDoubleFF" runat="server" Text="重复赠送" />
    <asp:Label ID="lblMmsFF" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoFO" runat="server" Text="FO 满数量加价购" GroupName="Promote" ToolTip="FO" />
    <asp:RadioButton ID="rdoFD" runat="server" Text="FD 满数量" GroupName="Promote" ToolTip="FD" />
    <asp:RadioButton ID="rdoFM" runat="server" Text="FM 满金额减" GroupName="Promote" ToolTip="FM" />
    <br /><table><tr id="trCls" runat="server"><td>
    <asp:Image ID="Image6" runat="server" />
    <asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="类别选择" OnClientClick="return PickInto('3', '0', '0', 'BaseMoreSelect.aspx?type_no=Cls');" />
    <asp:Button ID="Button3" runat="server" CommandName="gvPubCLS" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="Button4" runat="server" CommandName="gvPubCLS" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="gvPubCLS" runat="server" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnCellEdit="gvList_CellEdit"></tc3:GridViewEx>
    </td></tr></table>
    <br /><table><tr id="trBrand" runat="server"><td>
    <asp:Image ID="Image3" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="品牌选择" OnClientClick="PopWindow('PromotionSelectItem.aspx?range=B','dialogWidth=600px;dialogHeight=450px;title=品牌选择');return false;" />
    <asp:Button ID="Button1" runat="server" CommandName="gvPubBrand" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="Button2" runat="server" CommandName="gvPubBrand" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="gvPubBrand" runat="server" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnCellEdit="gvList_CellEditBrand">
        <Columns>
            <tc3:TemplateFieldEx ColName="row_number" ColFlag="1" HeaderText="行号" />
            <tc3:EditCellField ColName="brand_no" DataField="brand_no" HeaderText="品牌编码" />
            <tc3:BoundFieldEx ColName="brand_name" DataField="brand_name" HeaderText="品牌名称" />
        </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvPubBrandOther" runat="server"></tc3:GridViewEx>
    </td></tr></table>
    <br /><table><tr id="trItem" runat="server"><td>
    <asp:Image ID="Image10" runat="server" />
    <asp:ImageButton ID="ImageButton4" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="商品选择" OnClientClick="PopWindow('PromotionSelectItem.aspx','dialogWidth=600px;dialogHeight=450px;title=商品选择');return false;" />
    <asp:Button ID="Button8" runat="server" CommandName="gvItem" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="Button11" runat="server" CommandName="gvItem" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="gvItem" runat="server" data-rowbox="hidIsDeleteRow" AllowPaging="False" OnCellEdit="gvItem_CellEdit" OnBind="gvItem_Bind" AutoGenerateColumns="False">
        <Columns>
            <tc3:EditCellField ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        </Columns>
    </tc3:GridViewEx>
    </td></tr></table>
    <br /><asp:Image ID="Image4" runat="server" />
    导入商品：<input type="file" id="fileUploadItemNo" runat="server" />
    <asp:ImageButton ID="ImgItemFilter" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="商品筛选" OnClick="ImgItemFilter_Click" />
    <asp:ImageButton ID="ImgGridMore" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="商品选择" OnClientClick="return PickInto('2', '0', '0', DetailPicker());" />
    <asp:Button ID="btnUploadItemNo" runat="server" OnClick="btnUploadItemNo_Click" Text="导入" />
    <asp:Button ID="ImgGridInsert" runat="server" CommandName="gvList" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="ImgGridDelete" runat="server" CommandName="gvList" OnClick="btnRowDelete_Click" Text="删除" />
    <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvList" runat="server" AutoGenerateColumns="False" AllowPaging="False" OnRowDataBound="gvList_RowDataBound" OnCellEdit="gvList_CellEdit" OnSelectedIndexChanging="gvList_SelectedIndexChanged" AutoPostBack="True" OnRowCommand="gvList_RowCommand" OnBind="gvList_Bind"></tc3:GridViewEx>
    <table><tr><td id="importRemark" runat="server"></td></tr></table>
    <br /><asp:Image ID="Image5" runat="server" />
    <asp:ImageButton ID="ImgGridMoreBrand" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="品牌选择" OnClientClick="return !!document.getElementById('gvBrand') && PickInto('2', '0', '1', 'BaseMoreSelect.aspx?type_no=Brand');" />
    <asp:Button ID="ImgGridBrandInsert" runat="server" CommandName="gvBrand" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="ImgGridBrandDelete" runat="server" CommandName="gvBrand" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="gvBrand" runat="server" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnCellEdit="gvList_CellEditBrand"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvBrandOther" runat="server"></tc3:GridViewEx>
    <br /><asp:Image ID="Image2" runat="server" />
    <asp:Button ID="ImgSetInsert" runat="server" CommandName="gvSetBCls" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="ImgSetDelete" runat="server" CommandName="gvSetBCls" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="gvSetBCls" runat="server" AllowPaging="False" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnCellEdit="gvsetBCls_CellEdit"></tc3:GridViewEx>
    <br /><asp:Image ID="Image7" runat="server" />
    <asp:Button ID="Button6" runat="server" CommandName="GR1" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="Button7" runat="server" CommandName="GR1" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="GR1" runat="server" AllowPaging="False" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnCellEdit="gvsetGr1_CellEdit" OnBind="gr1_Bind"></tc3:GridViewEx>
    <br /><asp:Image ID="Image1" runat="server" />
    导入赠品：<input type="file" id="fileUploadSendItemNo" runat="server" />
    <asp:Button ID="btnUploadSendItemNo" runat="server" OnClick="btnUploadSendItemNo_Click" Text="导入" />
    <asp:ImageButton ID="ImgSendMore" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="赠品选择" OnClientClick="document.getElementById('hidCurrentPage').value='2';document.getElementById('hidSelectItemOrSend').value='1';PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&HidButtonID=hidbtnSelects','dialogWidth=800px;dialogHeight=480px;title=赠品选择','hidtxtSelects');return false;" />
    <asp:Button ID="ImgSendInsert" runat="server" CommandName="gvSend" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="ImgSendDelete" runat="server" CommandName="gvSend" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="gvGiftCert" runat="server" OnBind="gvGiftCert_Bind" OnCellEdit="gvGiftCert_CellEdit"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvGiftCertOther" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvSend" runat="server" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnBind="gvSend_Bind" OnCellEdit="gvSend_CellEdit" OnRowDataBound="gvSend_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="row_id" DataField="row_id" HeaderText="row_id" />
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
            <tc3:EditCellField ColName="qty" DataField="qty" HeaderText="赠送数量" />
        </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvSendOther" runat="server" AutoGenerateColumns="False">
        <Columns>
            <tc3:BoundFieldEx ColName="row_id" DataField="row_id" HeaderText="row_id" />
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
            <tc3:BoundFieldEx ColName="in_price" DataField="in_price" HeaderText="进价" />
            <tc3:BoundFieldEx ColName="qty" DataField="qty" HeaderText="赠送数量" />
        </Columns>
    </tc3:GridViewEx>
    <table><tr id="import0Remark" runat="server"><td></td></tr></table>
    <br /><asp:Image ID="Image8" runat="server" />
    <asp:Button ID="Button9" runat="server" CommandName="Gridbatch" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="选择" OnClientClick="PopWindow('../../CommonPage/ItemBarcode.aspx?itemno=' + encodeURIComponent(document.getElementById('hiditemo').value) + '&amp;HidButtonID=hidbtnBarcodeSelects','dialogWidth=800px;dialogHeight=480px;title=条码选择','hidBarcodes');return false;" />
    <asp:Button ID="Button10" runat="server" CommandName="Gridbatch" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="Gridbatch" runat="server" AllowPaging="False" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnCellEdit="gvsetGridbatch_CellEdit" OnRowDataBound="Gridbatch_RowDataBound" OnBind="Gridbatch_Bind"></tc3:GridViewEx>
    <br /><asp:Image ID="Image9" runat="server" />
    <asp:ImageButton ID="ImageItem" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="商品选择" OnClientClick="return !!document.getElementById('GridMItemList') && PickInto('4', '0', '0', 'ItemSelect.aspx?mutilFlag=1');" />
    <asp:Button ID="btnAddItem" runat="server" Text="选择" OnClientClick="document.getElementById('hidCurrentPage').value='2';document.getElementById('hidSelectItemOrSend').value='0';PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&HidButtonID=hidbtnSelects','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidtxtSelects');return false;" />
    <asp:Button ID="btrDelItem" runat="server" CommandName="GridMItemList" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="GridMItemList" runat="server" AllowPaging="False" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnBind="GridMItemList_Bind" OnCellEdit="GridMItemList_CellEdit"></tc3:GridViewEx>
    <br /><asp:Image ID="Image11" runat="server" />
    导入排除商品：<input type="file" id="fileUploadExecItemNo" runat="server" />
    <asp:Button ID="btnUploadExecItemNo" runat="server" OnClick="UploadAndImportExecFile_Click" Text="导入" />
    <asp:ImageButton ID="ImageButton5" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="商品选择" OnClientClick="return PickInto('5', '0', '0', 'ItemSelect.aspx?mutilFlag=1');" />
    <asp:ImageButton ID="ImageButton6" runat="server" ImageUrl="~/Images/BlankImg.jpg" AlternateText="商品过滤" OnClientClick="document.getElementById('hidCurrentPage').value='5';" OnClick="ImgExecItemFilter_Click" />
    <asp:Button ID="Button13" runat="server" CommandName="ExcludeItem" OnClick="btnRowAdd_Click" Text="新增" />
    <asp:Button ID="Button14" runat="server" CommandName="ExcludeItem" OnClick="btnRowDelete_Click" Text="删除" />
    <tc3:GridViewEx ID="GridExcludeItem" runat="server" data-rowbox="hidIsDeleteRow" AutoGenerateColumns="False" OnCellEdit="GridExcludeItem_CellEdit">
        <Columns>
            <tc3:EditCellField ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
            <tc3:BoundFieldEx ColName="price" DataField="price" HeaderText="进价" />
            <tc3:BoundFieldEx ColName="vip_price" DataField="vip_price" HeaderText="会员价" />
        </Columns>
    </tc3:GridViewEx>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <br /><asp:RadioButton ID="rboCheckSale" runat="server" Text="按销售" />
    <input type="text" id="proSale" runat="server" />
    <asp:RadioButton ID="rboCheckJH" runat="server" Text="按进货" />
    <input type="text" id="proJH" runat="server" />
    <asp:RadioButton ID="rboCheckJXC" runat="server" Text="按进销存" />
    <input type="text" id="proJXC" runat="server" />
    <asp:RadioButton ID="rboCheckVip" runat="server" Text="按会员" />
    会员类型：<asp:DropDownList ID="ddlVip" runat="server" />
    <input type="text" id="proVip" runat="server" />
    <asp:RadioButton ID="rboCheckZJTJ" runat="server" Text="按最近调价" />
    <input type="text" id="proZJTJ" runat="server" />
    数量位数：<asp:TextBox ID="proNumLen" runat="server" />
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="确定" />
    <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <br />批量折扣：<input type="text" id="txtDis" runat="server" />
    <asp:Button ID="btnDisOK" runat="server" OnClick="btnPatchDis_Click" Text="确定" />
    <asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <br />批量数量：<input type="text" id="txtNum" runat="server" />
    <asp:Button ID="btnBatchNumOK" runat="server" OnClick="btnPatchNum_Click" Text="确定" />
    <asp:Button ID="hidbtnBarcodeSelects" runat="server" Style="display: none" OnClick="hidbtnBarcodeSelects_Click" Text="hidbtnBarcodeSelects" />
<script type="text/javascript">
    /* A changed promotion range or rule, or 赠品 (chkPS, chkPQ) ticked or cleared, reaches the server: the detail is reset for it (hidbtnResetDetail), then the
       class/brand/goods lists (hidBtnPubCLSBrand). */
    document.addEventListener('change', function (e) {
        var t = e.target;
        if ((t.type !== 'radio' || (t.name !== 'Range' && t.name !== 'Promote')) && t.id !== 'chkPS' && t.id !== 'chkPQ') return;
        try { sessionStorage.setItem('pgPubCLSBrand', location.pathname); } catch (x) { }
        document.getElementById('hidbtnResetDetail').click();
    });
    window.addEventListener('load', function () {
        var pending = null;
        try { pending = sessionStorage.getItem('pgPubCLSBrand'); sessionStorage.removeItem('pgPubCLSBrand'); } catch (x) { }
        if (pending === location.pathname) document.getElementById('hidBtnPubCLSBrand').click();
    });
    /* After a copy of a plan under approval is saved, the original plan is deleted through the plan list's 删除. */
    function DeleteOriginalPlan(planNo) {
        var list = Doc.parentModalDialog(), no = list && list.document.getElementById('ctl00_hidSheet_No'), del = list && list.document.getElementById('btnDelete');
        if (!no || !del || list === window) return;
        no.value = planNo;
        del.click();
    }
    /* After an import, the cursor goes to the first box of the filled grid. */
    function _gridFocus(id) {
        var g = document.getElementById(id);
        if (!g) return;
        g.scrollIntoView({ block: 'nearest' });
        var box = g.querySelector('input[type=text]');
        if (box) box.focus();
    }
    function gvListFocus() { _gridFocus('gvList'); }
    /* A picker (CommonPage) fills hidtxtSelects and presses hidbtnSelects, which puts the choice into the grid of
       hidCurrentPage (2 detail, 3 classes/brands of the plan, 4 required items), as hidSelectItemOrSend and
       hidSelectBrandOrCls tell. */
    function PickInto(page, itemOrSend, brandOrCls, picker) {
        document.getElementById('hidCurrentPage').value = page;
        document.getElementById('hidSelectItemOrSend').value = itemOrSend;
        document.getElementById('hidSelectBrandOrCls').value = brandOrCls;
        PopWindow('../../CommonPage/' + picker + '&HidButtonID=hidbtnSelects', 'dialogWidth=800px;dialogHeight=480px;title=选择', 'hidtxtSelects');
        return false;
    }
    /* The detail's picker follows the promotion range: classes, brands or items. */
    function DetailPicker() {
        var range = document.querySelector('input[name=Range]:checked');
        range = range ? range.value : '';
        return range === 'rdoBRAND' ? 'BaseMoreSelect.aspx?type_no=Brand' : range === 'rdoCLS' ? 'BaseMoreSelect.aspx?type_no=Cls' : 'ItemSelect.aspx?mutilFlag=1';
    }
    /* 导出 (ajax-methods.md A10): the edition check, then the plan as Export reads it, and the file it wrote is downloaded. */
    function _v(id) { var e = document.getElementById(id); return e ? e.value : ''; }
    function _label(name) { var r = document.querySelector('input[name=' + name + ']:checked'); return r ? r.parentNode.querySelector('label[for=' + r.id + ']').textContent : ''; }
    function _rows(id) {
        var g = document.getElementById(id), rows = [];
        if (!g || g.offsetParent === null) return [];
        Array.prototype.forEach.call(g.rows, function (r) {
            if (r.querySelector('td[colspan]')) return;
            var cells = Array.prototype.map.call(r.cells, function (c) { var i = c.querySelector('input[type=text]'); return (i ? i.value : c.textContent).trim(); });
            if (cells.join('') !== '') rows.push(cells);
        });
        return rows.length > 1 ? [rows] : [];
    }
    function ExportPlan() {
        var demo = ProCode_Prc_PromotionGuide.IsDemoVersion().value;
        if (demo !== '0') { alert(demo === '1' ? '演示版不能导出！' : demo); return; }
        var days = [];
        document.querySelectorAll('#cblWeek input:checked').forEach(function (c) { days.push(document.querySelector('label[for=' + c.id + ']').textContent); });
        var rule = document.querySelector('input[name=Promote]:checked');
        var data = {
            baseInfo: { planNo: _v('txtPlanNo'), operName: _v('txtOperName'), planName: _v('txtPlanName'), operDate: _v('txtOperDate'),
                planMemo: _v('txtPlanMemo'), confirmName: _v('txtConfirmName'), promotionDateRange: _v('txtBeginAndEnd_txtBeginDate') + ' 至 ' + _v('txtBeginAndEnd_txtEndDate'),
                confirmDate: _v('txtConfirmDate'), promotionTimeRange: _v('txtTime_txtBeginTime') + ' 至 ' + _v('txtTime_txtEndTime'), promotionDays: days.join(','),
                stopName: _v('txtStopName'), vipLevel: _v('txtVipType_txtShow'), stopDate: _v('txtStopDate'), branchList: _v('txtBranchList'), approve_flag: _v('hidApproveFlag') },
            promotionInfo: { mode: [_label('rdoD'), _label('rdoP'), _label('rdoF')].join(''), range: _label('Range'),
                desc: rule ? '【' + document.querySelector('label[for=' + rule.id + ']').textContent + '】' : '' },
            clsBrandInfo: _rows('gvPubCLS').concat(_rows('gvPubBrand')), miteminfo: _rows('GridMItemList'),
            promotionDetails: _rows('gvList').concat(_rows('gvSend')), excludeItems: _rows('GridExcludeItem')
        };
        var r = ProCode_Prc_PromotionGuide.Export(JSON.stringify(data));
        if (r.error) { alert(r.error.Message || r.error); return; }
        location.href = '../../' + encodeURI(r.value);
    }
    function gvSendFocus() { _gridFocus(document.getElementById('hidCurrentPage').value === '5' ? 'GridExcludeItem' : 'gvSend'); }
</script>
</form>
</body>
</html>
