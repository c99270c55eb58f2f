<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_PromotionGuide" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCTime.ascx" TagName="UCTime" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="HIsClose" runat="server" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <input type="button" id="btnpartStop" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnSelectRow" runat="server" OnClick="btnSelectRow_Click" Text="btnSelectRow" />
    <asp:Button ID="hidbtnSelects" runat="server" OnClick="hidbtnSelects_Click" Text="hidbtnSelects" />
    <asp:Button ID="hidbtnSelectsNew" runat="server" OnClick="hidbtnSelectsNew_Click" Text="hidbtnSelectsNew" />
    <asp:Button ID="hidbtnItemFilter" runat="server" OnClick="hidbtnItemFilter_Click" Text="hidbtnItemFilter" />
    <asp:Button ID="hidbtnResetDetail" runat="server" OnClick="hidbtnResetDetail_Click" Text="hidbtnResetDetail" />
    <asp:Button ID="hidbtnBarcode" runat="server" OnClick="hidbtnBarcode_Click" Text="hidbtnBarcode" />
    <asp:Button ID="hidBtnPubCLSBrand" runat="server" OnClick="hidBtnPubCLSBrand_Click" Text="hidBtnPubCLSBrand" />
    <asp:Button ID="btnCloseSave" runat="server" Text="btnCloseSave" />
    <asp:Button ID="hidItemMode" runat="server" OnClick="hidItemMode_Click" Text="hidItemMode" />
    <asp:TextBox ID="hidtxtSelects" runat="server" />
    <asp:TextBox ID="hidtxtItemFilter" runat="server" />
    <asp:TextBox ID="hidtxtSelectsRowID" runat="server" />
    <asp:TextBox ID="hidtxtSelectsGvlistRowID" runat="server" />
    <asp:TextBox ID="hidtxtRuleNo" runat="server" />
    <asp:TextBox ID="hidtxtRangeFlag" runat="server" />
    <asp:TextBox ID="hidtxtIsModeChange" runat="server" />
    <asp:TextBox ID="hidCurrentPage" runat="server" />
    <asp:TextBox ID="hidRightToUpdate" runat="server" />
    <asp:TextBox ID="hidDelay" runat="server" />
    <asp:TextBox ID="hidDetailDataChange" runat="server" />
    <asp:TextBox ID="hidDetailDataExist" runat="server" />
    <asp:TextBox ID="hidPubDataChange" runat="server" />
    <asp:TextBox ID="hidPubDataExist" runat="server" />
    <asp:TextBox ID="hidBranchNoList" runat="server" />
    <asp:TextBox ID="hidCurMode" runat="server" />
    <asp:TextBox ID="hidIsDeleteRow" runat="server" />
    <asp:TextBox ID="hidCurrSelectedRowId" runat="server" />
    <asp:TextBox ID="hidCurrSelectedSendRowId" runat="server" />
    <asp:TextBox ID="hidCurrSelectedbrandRowId" runat="server" />
    <asp:TextBox ID="hidCurrSelectedBClsRowId" runat="server" />
    <asp:TextBox ID="hidCurrSelecteddtRowId" runat="server" />
    <asp:TextBox ID="hidSelectItemOrSend" runat="server" />
    <asp:TextBox ID="hidSelectBrandOrCls" runat="server" />
    <asp:TextBox ID="hidMubDataExist" runat="server" />
    <asp:TextBox ID="editItemIndex" runat="server" />
    <asp:TextBox ID="hidIsSave" runat="server" />
    <input type="text" id="hideFileName" runat="server" />
    <asp:TextBox ID="hidPubtxtRuleNo" runat="server" />
    <asp:TextBox ID="hidPubtxtRangeFlag" runat="server" />
    <asp:TextBox ID="hidPE" runat="server" />
    <input type="hidden" id="hidApproveFlag" runat="server" />
    <asp:TextBox ID="hidBarcodes" runat="server" />
    <asp:Button ID="hidbtnBarcodes" runat="server" Text="hidbtnBarcodes" />
    <asp:TextBox ID="hidpc" runat="server" />
    <asp:TextBox ID="hiditemo" runat="server" />
    <asp:TextBox ID="hidrowdata" runat="server" />
    <asp:TextBox ID="hidisCls" runat="server" />
    <asp:TextBox ID="hidMitem" runat="server" />
    <asp:TextBox ID="hidruno" runat="server" />
    <asp:TextBox ID="hidrdo" runat="server" />
    <asp:TextBox ID="hidotherfige" runat="server" />
    <asp:TextBox ID="hidArea" runat="server" />
    <asp:TextBox ID="hidplanno" runat="server" />
    <asp:Button ID="btnLoadbrand" runat="server" OnClick="btnLoadbrand_Click" Text="btnLoadbrand" />
    <asp:TextBox ID="txtPlanNo" runat="server" />
    <asp:TextBox ID="txtOperName" runat="server" />
    <asp:TextBox ID="txtPlanName" runat="server" />
    <asp:TextBox ID="txtOperDate" runat="server" />
    <asp:TextBox ID="txtPlanMemo" runat="server" />
    <asp:TextBox ID="txtConfirmName" runat="server" />
    <uc:UCCalendar ID="txtBeginAndEnd" runat="server" />
    <asp:TextBox ID="txtConfirmDate" runat="server" />
    <uc:UCTime ID="txtTime" runat="server" />
    <asp:CheckBoxList ID="cblWeek" runat="server"><asp:ListItem Value="1">星期一</asp:ListItem><asp:ListItem Value="2">星期二</asp:ListItem><asp:ListItem Value="3">星期三</asp:ListItem><asp:ListItem Value="4">星期四</asp:ListItem><asp:ListItem Value="5">星期五</asp:ListItem><asp:ListItem Value="6">星期六</asp:ListItem><asp:ListItem Value="7">星期日</asp:ListItem></asp:CheckBoxList>
    <asp:TextBox ID="txtStopName" runat="server" />
    <uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" />
    <asp:TextBox ID="txtStopDate" runat="server" />
    <asp:TextBox ID="txtArea" runat="server" />
    <img id="txtAreaImg" runat="server" alt="" />
    <asp:TextBox ID="txtBranchList" runat="server" />
    <img id="txtBranchImg" runat="server" alt="" />
    <table><tr id="trYearSeason" runat="server"><td></td></tr></table>
    <asp:DropDownList ID="ddlYearNo" runat="server" />
    <asp:DropDownList ID="ddlSeasonId" runat="server" />
    <asp:CheckBox ID="chkAccFlag" runat="server" />
    <table><tr id="isButton5Show" runat="server"><td></td></tr></table>
    <asp:Button ID="Button5" runat="server" Text="Button5" />
    <asp:RadioButton ID="rdoSup" runat="server" />
    <asp:RadioButton ID="rdoSip" runat="server" />
    <uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <asp:RadioButton ID="rdoRate" runat="server" />
    <asp:RadioButton ID="rdoFixed" runat="server" />
    <asp:RadioButton ID="rdoNoSet" runat="server" />
    <asp:TextBox ID="txbShareValue" runat="server" />
    <asp:RadioButton ID="rdoD" runat="server" />
    <asp:RadioButton ID="rdoP" runat="server" />
    <asp:RadioButton ID="rdoF" runat="server" />
    <asp:CheckBox ID="chkM" runat="server" />
    <asp:RadioButton ID="rdoALL" runat="server" GroupName="Range" ToolTip="A" />
    <asp:RadioButton ID="rdoCLS" runat="server" GroupName="Range" ToolTip="C" />
    <asp:RadioButton ID="rdoBRAND" runat="server" GroupName="Range" ToolTip="B" />
    <asp:RadioButton ID="rdoITEM" runat="server" GroupName="Range" ToolTip="I" />
    <asp:RadioButton ID="rdoAnd" runat="server" />
    <asp:RadioButton ID="rdoOr" runat="server" />
    <asp:RadioButton ID="rdoDD" runat="server" GroupName="Promote" ToolTip="DD" />
    <asp:CheckBox ID="chkDD" runat="server" />
    <asp:RadioButton ID="rdoDA" runat="server" GroupName="Promote" ToolTip="DA" />
    <asp:RadioButton ID="rdoDQ" runat="server" GroupName="Promote" ToolTip="DQ" />
    <asp:CheckBox ID="chkDQ" runat="server" />
    <asp:RadioButton ID="rdoDM" runat="server" GroupName="Promote" ToolTip="DM" />
    <asp:CheckBox ID="chkDM" runat="server" />
    <asp:RadioButton ID="rdoMD" runat="server" GroupName="Promote" ToolTip="MD" />
    <asp:CheckBox ID="chkMD" runat="server" />
    <asp:RadioButton ID="rdoMA" runat="server" GroupName="Promote" ToolTip="MA" />
    <asp:RadioButton ID="rdoMQ" runat="server" GroupName="Promote" ToolTip="MQ" />
    <asp:CheckBox ID="chkMQ" runat="server" />
    <asp:RadioButton ID="rdoDE" runat="server" GroupName="Promote" ToolTip="DE" />
    <asp:CheckBox ID="chkDE" runat="server" />
    <asp:RadioButton ID="rdoDF" runat="server" GroupName="Promote" ToolTip="DF" />
    <asp:CheckBox ID="chkDF" runat="server" />
    <asp:RadioButton ID="rdoPS" runat="server" GroupName="Promote" ToolTip="PS" />
    <asp:CheckBox ID="chkPS" runat="server" />
    <div id="vipPS" runat="server"></div>
    <asp:CheckBox ID="chkVipPS" runat="server" />
    <asp:RadioButton ID="rdoPQ" runat="server" GroupName="Promote" ToolTip="PQ" />
    <asp:CheckBox ID="chkPQ" runat="server" />
    <asp:RadioButton ID="rdoPE" runat="server" GroupName="Promote" ToolTip="PE" />
    <asp:RadioButton ID="rdoPG" runat="server" GroupName="Promote" ToolTip="PG" />
    <asp:CheckBox ID="rdoPGT" runat="server" />
    <asp:RadioButton ID="rdoMS" runat="server" GroupName="Promote" ToolTip="MS" />
    <asp:RadioButton ID="rdoMSWO" runat="server" GroupName="Promote" ToolTip="MS" />
    <asp:RadioButton ID="rdoMTWO" runat="server" GroupName="Promote" ToolTip="MT" />
    <asp:RadioButton ID="rdoPV" runat="server" GroupName="Promote" ToolTip="PV" />
    <asp:Label ID="PVText" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoFS" runat="server" GroupName="Promote" ToolTip="FS" />
    <asp:RadioButton ID="rdoFR" runat="server" GroupName="Promote" ToolTip="FR" />
    <asp:RadioButton ID="rdoFI" runat="server" GroupName="Promote" ToolTip="FI" />
    <asp:RadioButton ID="rdoFN" runat="server" GroupName="Promote" ToolTip="FN" />
    <asp:RadioButton ID="rdoFP" runat="server" GroupName="Promote" ToolTip="FP" />
    <asp:RadioButton ID="rdoFG" runat="server" GroupName="Promote" ToolTip="FG" />
    <asp:CheckBox ID="cbxDouble" runat="server" />
    <asp:Label ID="lblMms" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoMP" runat="server" GroupName="Promote" ToolTip="MP" />
    <asp:RadioButton ID="rdoFT" runat="server" GroupName="Promote" ToolTip="FT" />
    <asp:RadioButton ID="rdoFH" runat="server" GroupName="Promote" ToolTip="FH" />
    <asp:RadioButton ID="rdoFA" runat="server" GroupName="Promote" ToolTip="FA" />
    <asp:RadioButton ID="rdoFC" runat="server" GroupName="Promote" ToolTip="FC" />
    <asp:RadioButton ID="rdoFU" runat="server" GroupName="Promote" ToolTip="FU" />
    <asp:RadioButton ID="rdoFK" runat="server" GroupName="Promote" ToolTip="FK" />
    <asp:RadioButton ID="rdoFSWO" runat="server" GroupName="Promote" ToolTip="FS" />
    <asp:RadioButton ID="rdoFRWO" runat="server" GroupName="Promote" ToolTip="FR" />
    <asp:RadioButton ID="rdoFIWO" runat="server" GroupName="Promote" ToolTip="FI" />
    <asp:RadioButton ID="rdoFGWO" runat="server" GroupName="Promote" ToolTip="FG" />
    <asp:CheckBox ID="cbxDoubleWO" runat="server" />
    <asp:Label ID="lblMmsWO" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoMPWO" runat="server" GroupName="Promote" ToolTip="MP" />
    <asp:RadioButton ID="rdoFTWO" runat="server" GroupName="Promote" ToolTip="FT" />
    <asp:RadioButton ID="rdoFHWO" runat="server" GroupName="Promote" ToolTip="FH" />
    <asp:RadioButton ID="rdoFB" runat="server" GroupName="Promote" ToolTip="FB" />
    <asp:RadioButton ID="rdoFF" runat="server" GroupName="Promote" ToolTip="FF" />
    <asp:CheckBox ID="cbxDoubleFF" runat="server" />
    <asp:Label ID="lblMmsFF" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoFO" runat="server" GroupName="Promote" ToolTip="FO" />
    <asp:RadioButton ID="rdoFD" runat="server" GroupName="Promote" ToolTip="FD" />
    <asp:RadioButton ID="rdoFM" runat="server" GroupName="Promote" ToolTip="FM" />
    <table><tr id="trCls" runat="server"><td></td></tr></table>
    <asp:Image ID="Image6" runat="server" />
    <asp:ImageButton ID="ImageButton2" runat="server" />
    <asp:Button ID="Button3" runat="server" Text="Button3" />
    <asp:Button ID="Button4" runat="server" Text="Button4" />
    <tc3:GridViewEx ID="gvPubCLS" runat="server"></tc3:GridViewEx>
    <table><tr id="trBrand" runat="server"><td></td></tr></table>
    <asp:Image ID="Image3" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" OnClientClick="PopWindow('PromotionSelectItem.aspx?range=B','dialogWidth=600px;dialogHeight=450px;title=品牌选择');return false;" />
    <asp:Button ID="Button1" runat="server" Text="Button1" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <tc3:GridViewEx ID="gvPubBrand" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvPubBrandOther" runat="server"></tc3:GridViewEx>
    <table><tr id="trItem" runat="server"><td></td></tr></table>
    <asp:Image ID="Image10" runat="server" />
    <asp:ImageButton ID="ImageButton4" runat="server" OnClientClick="PopWindow('PromotionSelectItem.aspx','dialogWidth=600px;dialogHeight=450px;title=商品选择');return false;" />
    <asp:Button ID="Button8" runat="server" CommandName="gvItem" OnClick="btnRowAdd_Click" Text="Button8" />
    <asp:Button ID="Button11" runat="server" CommandName="gvItem" OnClick="btnRowDelete_Click" Text="Button11" />
    <tc3:GridViewEx ID="gvItem" runat="server" AllowPaging="False" OnCellEdit="gvItem_CellEdit" OnBind="gvItem_Bind"></tc3:GridViewEx>
    <asp:Image ID="Image4" runat="server" />
    <input type="file" id="fileUploadItemNo" runat="server" />
    <asp:ImageButton ID="ImgItemFilter" runat="server" OnClick="ImgItemFilter_Click" />
    <asp:ImageButton ID="ImgGridMore" runat="server" />
    <asp:Button ID="btnUploadItemNo" runat="server" OnClick="btnUploadItemNo_Click" Text="btnUploadItemNo" />
    <asp:Button ID="ImgGridInsert" runat="server" CommandName="gvList" OnClick="btnRowAdd_Click" Text="ImgGridInsert" />
    <asp:Button ID="ImgGridDelete" runat="server" CommandName="gvList" OnClick="btnRowDelete_Click" Text="ImgGridDelete" />
    <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvList" runat="server" AutoGenerateColumns="False" AllowPaging="False" OnRowDataBound="gvList_RowDataBound" OnCellEdit="gvList_CellEdit" OnSelectedIndexChanging="gvList_SelectedIndexChanged" AutoPostBack="True" OnRowCommand="gvList_RowCommand" OnBind="gvList_Bind"></tc3:GridViewEx>
    <table><tr><td id="importRemark" runat="server"></td></tr></table>
    <asp:Image ID="Image5" runat="server" />
    <asp:ImageButton ID="ImgGridMoreBrand" runat="server" />
    <asp:Button ID="ImgGridBrandInsert" runat="server" Text="ImgGridBrandInsert" />
    <asp:Button ID="ImgGridBrandDelete" runat="server" Text="ImgGridBrandDelete" />
    <tc3:GridViewEx ID="gvBrand" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvBrandOther" runat="server"></tc3:GridViewEx>
    <asp:Image ID="Image2" runat="server" />
    <asp:Button ID="ImgSetInsert" runat="server" Text="ImgSetInsert" />
    <asp:Button ID="ImgSetDelete" runat="server" Text="ImgSetDelete" />
    <tc3:GridViewEx ID="gvSetBCls" runat="server"></tc3:GridViewEx>
    <asp:Image ID="Image7" runat="server" />
    <asp:Button ID="Button6" runat="server" Text="Button6" />
    <asp:Button ID="Button7" runat="server" Text="Button7" />
    <tc3:GridViewEx ID="GR1" runat="server"></tc3:GridViewEx>
    <asp:Image ID="Image1" runat="server" />
    <input type="file" id="fileUploadSendItemNo" runat="server" />
    <asp:Button ID="btnUploadSendItemNo" runat="server" OnClick="btnUploadSendItemNo_Click" Text="btnUploadSendItemNo" />
    <asp:ImageButton ID="ImgSendMore" runat="server" OnClientClick="document.getElementById('hidCurrentPage').value='2';document.getElementById('hidSelectItemOrSend').value='1';PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&HidButtonID=hidbtnSelects','dialogWidth=800px;dialogHeight=480px;title=赠品选择','hidtxtSelects');return false;" />
    <asp:Button ID="ImgSendInsert" runat="server" CommandName="gvSend" OnClick="btnRowAdd_Click" Text="ImgSendInsert" />
    <asp:Button ID="ImgSendDelete" runat="server" CommandName="gvSend" OnClick="btnRowDelete_Click" Text="ImgSendDelete" />
    <tc3:GridViewEx ID="gvGiftCert" runat="server" OnBind="gvGiftCert_Bind" OnCellEdit="gvGiftCert_CellEdit"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvGiftCertOther" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvSend" runat="server" AutoGenerateColumns="False" OnBind="gvSend_Bind" OnCellEdit="gvSend_CellEdit" OnRowDataBound="gvSend_RowDataBound">
        <Columns>
            <tc3:BoundFieldEx ColName="row_id" DataField="row_id" HeaderText="row_id" />
            <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
            <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
            <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
            <tc3:BoundFieldEx ColName="sale_price" DataField="sale_price" HeaderText="零售价" />
            <tc3:EditCellField ColName="qty" DataField="qty" HeaderText="赠送数量" />
        </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvSendOther" runat="server"></tc3:GridViewEx>
    <table><tr id="import0Remark" runat="server"><td></td></tr></table>
    <asp:Image ID="Image8" runat="server" />
    <asp:Button ID="Button9" runat="server" Text="Button9" />
    <asp:ImageButton ID="ImageButton3" runat="server" />
    <asp:Button ID="Button10" runat="server" Text="Button10" />
    <tc3:GridViewEx ID="Gridbatch" runat="server" OnRowDataBound="Gridbatch_RowDataBound" OnBind="Gridbatch_Bind"></tc3:GridViewEx>
    <asp:Image ID="Image9" runat="server" />
    <asp:ImageButton ID="ImageItem" runat="server" />
    <asp:Button ID="btnAddItem" runat="server" Text="btnAddItem" OnClientClick="document.getElementById('hidCurrentPage').value='2';document.getElementById('hidSelectItemOrSend').value='0';PopWindow('../../CommonPage/ItemSelect.aspx?mutilFlag=1&HidButtonID=hidbtnSelects','dialogWidth=800px;dialogHeight=480px;title=商品选择','hidtxtSelects');return false;" />
    <asp:Button ID="btrDelItem" runat="server" Text="btrDelItem" />
    <tc3:GridViewEx ID="GridMItemList" runat="server" OnBind="GridMItemList_Bind" OnCellEdit="GridMItemList_CellEdit"></tc3:GridViewEx>
    <asp:Image ID="Image11" runat="server" />
    <input type="file" id="fileUploadExecItemNo" runat="server" />
    <asp:Button ID="btnUploadExecItemNo" runat="server" Text="btnUploadExecItemNo" />
    <asp:ImageButton ID="ImageButton5" runat="server" />
    <asp:ImageButton ID="ImageButton6" runat="server" />
    <asp:Button ID="Button13" runat="server" Text="Button13" />
    <asp:Button ID="Button14" runat="server" Text="Button14" />
    <tc3:GridViewEx ID="GridExcludeItem" runat="server" OnCellEdit="GridExcludeItem_CellEdit"></tc3:GridViewEx>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rboCheckSale" runat="server" />
    <input type="text" id="proSale" runat="server" />
    <asp:RadioButton ID="rboCheckJH" runat="server" />
    <input type="text" id="proJH" runat="server" />
    <asp:RadioButton ID="rboCheckJXC" runat="server" />
    <input type="text" id="proJXC" runat="server" />
    <asp:RadioButton ID="rboCheckVip" runat="server" />
    <asp:DropDownList ID="ddlVip" runat="server" />
    <input type="text" id="proVip" runat="server" />
    <asp:RadioButton ID="rboCheckZJTJ" runat="server" />
    <input type="text" id="proZJTJ" runat="server" />
    <asp:TextBox ID="proNumLen" runat="server" />
    <asp:Button ID="btnGetData" runat="server" OnClick="btnGetData_Click" Text="btnGetData" />
    <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="text" id="txtDis" runat="server" />
    <asp:Button ID="btnDisOK" runat="server" Text="btnDisOK" />
    <asp:UpdatePanel ID="UpdatePanel4" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="text" id="txtNum" runat="server" />
    <asp:Button ID="btnBatchNumOK" runat="server" Text="btnBatchNumOK" />
    <asp:Button ID="btnRowAdd" runat="server" OnClick="btnRowAdd_Click" Text="btnRowAdd" />
    <asp:Button ID="btnRowDelete" runat="server" OnClick="btnRowDelete_Click" Text="btnRowDelete" />
    <asp:Button ID="hidbtnBarcodeSelects" runat="server" OnClick="hidbtnBarcodeSelects_Click" Text="hidbtnBarcodeSelects" />
    <asp:Button ID="btnPatchDis" runat="server" OnClick="btnPatchDis_Click" Text="btnPatchDis" />
    <asp:Button ID="btnPatchNum" runat="server" OnClick="btnPatchNum_Click" Text="btnPatchNum" />
    <asp:Button ID="UploadAndImportExecFile" runat="server" OnClick="UploadAndImportExecFile_Click" Text="UploadAndImportExecFile" />
</form>
</body>
</html>
