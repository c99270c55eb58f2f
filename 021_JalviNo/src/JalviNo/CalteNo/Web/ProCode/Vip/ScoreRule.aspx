<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_ScoreRule" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<div id="divQuery">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="divQuery"></div>
    <asp:TextBox ID="hidRDSel" runat="server" />
    <asp:Button ID="btnBind" runat="server" OnClick="btnBind_Click" Text="btnBind" />
    <asp:DropDownList ID="ddlviptype" runat="server" OnSelectedIndexChanged="ddlviptype_SelectedIndexChanged" AutoPostBack="True" />
    <asp:RadioButton ID="Radio1" runat="server" GroupName="Radio1" />
    <asp:RadioButton ID="Radio1_2" runat="server" GroupName="Radio1" />
    <asp:RadioButton ID="Radio2" runat="server" GroupName="Radio2" />
    <asp:RadioButton ID="Radio2_2" runat="server" GroupName="Radio2" />
    <asp:RadioButton ID="Radio3" runat="server" GroupName="Radio3" OnCheckedChanged="Radio3_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="Radio3_2" runat="server" GroupName="Radio3" OnCheckedChanged="Radio3_2_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="Radio4" runat="server" GroupName="Radio4" />
    <asp:RadioButton ID="Radio4_2" runat="server" GroupName="Radio4" />
    <asp:RadioButton ID="Radio5" runat="server" GroupName="Radio5" />
    <asp:RadioButton ID="Radio5_2" runat="server" GroupName="Radio5" />
    <asp:RadioButtonList ID="rdoItem" runat="server"><asp:ListItem Value="1" Text="启用" /><asp:ListItem Value="0" Text="不启用" Selected="True" /></asp:RadioButtonList>
    <asp:RadioButton ID="rbItemY" runat="server" GroupName="rbItem" OnCheckedChanged="rbItemY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rbItemN" runat="server" GroupName="rbItem" OnCheckedChanged="rbItemN_CheckedChanged" AutoPostBack="True" />
    <asp:DropDownList ID="ddlItemtype" runat="server" />
    <asp:TextBox ID="txtItemRate" runat="server" />
    <asp:RadioButton ID="rdoVipBabyBirthdayY" runat="server" GroupName="rdoVipBabyBirthday" />
    <asp:RadioButton ID="rdoVipBabyBirthdayN" runat="server" GroupName="rdoVipBabyBirthday" />
    <asp:TextBox ID="txtVipBabyBirthdayNum" runat="server" />
    <asp:RadioButton ID="Radio6" runat="server" GroupName="Radio6" />
    <asp:RadioButton ID="Radio6_2" runat="server" GroupName="Radio6" />
    <asp:TextBox ID="tb1" runat="server" />
    <asp:RadioButton ID="Radio7" runat="server" GroupName="Radio7" />
    <asp:RadioButton ID="Radio7_2" runat="server" GroupName="Radio7" />
    <asp:TextBox ID="tb3" runat="server" />
    <asp:RadioButton ID="Radio8" runat="server" GroupName="Radio8" />
    <asp:RadioButton ID="Radio8_2" runat="server" GroupName="Radio8" />
    <asp:TextBox ID="tbVip" runat="server" />
    <asp:TextBox ID="tb2" runat="server" />
    <asp:RadioButton ID="Radio9" runat="server" GroupName="Radio9" />
    <asp:RadioButton ID="Radio9_2" runat="server" GroupName="Radio9" />
    <div id="Week" runat="server"></div>
    <input type="checkbox" id="week1" runat="server" />
    <input type="checkbox" id="week2" runat="server" />
    <input type="checkbox" id="week3" runat="server" />
    <input type="checkbox" id="week4" runat="server" />
    <input type="checkbox" id="week5" runat="server" />
    <input type="checkbox" id="week6" runat="server" />
    <input type="checkbox" id="week7" runat="server" />
    <input type="hidden" id="hidweek" runat="server" />
    <asp:TextBox ID="tb4" runat="server" />
    <asp:TextBox ID="tbfk" runat="server" />
    <input type="radio" id="rd1" runat="server" name="rdRule" />
    <asp:TextBox ID="tb5" runat="server" />
    <input type="radio" id="rd2" runat="server" name="rdRule" />
    <asp:TextBox ID="tb6" runat="server" />
    <asp:TextBox ID="tb7" runat="server" />
    <input type="radio" id="rd3" runat="server" name="rdRule" />
    <input type="radio" id="rd4" runat="server" name="rdRule" />
    <asp:TextBox ID="tb8" runat="server" />
    <asp:TextBox ID="hidNO1" runat="server" />
    <asp:TextBox ID="hidNO2" runat="server" />
    <asp:TextBox ID="hidNO3" runat="server" />
    <input type="hidden" id="scroll" runat="server" />
    <div id="mydiv1" runat="server"></div>
    <uc:UCBaseCode ID="ProType" runat="server" />
    <asp:TextBox ID="txtProMoney" runat="server" />
    <asp:TextBox ID="txtVipNum" runat="server" />
    <asp:Button ID="btnAdd1" runat="server" Text="btnAdd1" />
    <asp:Button ID="btnDel1" runat="server" Text="btnDel1" />
    <tc3:GridViewEx ID="gv1" runat="server"></tc3:GridViewEx>
    <input type="radio" id="rd5" runat="server" name="rdRule" />
    <input type="radio" id="rd6" runat="server" name="rdRule" />
    <input type="radio" id="rd7" runat="server" name="rdRule" />
    <input type="radio" id="rd8" runat="server" name="rdRule" />
    <asp:Button ID="btnAdd2" runat="server" Text="btnAdd2" />
    <asp:Button ID="btnDel2" runat="server" Text="btnDel2" />
    <div id="mydiv2" runat="server"></div>
    <asp:TextBox ID="txtCostUp" runat="server" />
    <asp:TextBox ID="txtCostDown" runat="server" />
    <asp:TextBox ID="txtCostMoney" runat="server" />
    <tc3:GridViewEx ID="gv2" runat="server"></tc3:GridViewEx>
    <input type="radio" id="rd9" runat="server" name="rdRule" />
    <asp:TextBox ID="tb9" runat="server" />
    <asp:TextBox ID="tb9j" runat="server" />
    <div id="mydiv3" runat="server"></div>
    <uc:UCBaseCode ID="txtPP" runat="server" />
    <asp:TextBox ID="txtPPMoney" runat="server" />
    <asp:TextBox ID="txtPPVipNum" runat="server" />
    <asp:Button ID="btnAdd3" runat="server" Text="btnAdd3" />
    <asp:Button ID="btnDel3" runat="server" Text="btnDel3" />
    <tc3:GridViewEx ID="gv3" runat="server"></tc3:GridViewEx>
    <asp:RadioButton ID="radScoreY" runat="server" GroupName="radScore" OnCheckedChanged="radScore_OnCheckedChaged" AutoPostBack="True" />
    <asp:RadioButton ID="radScoreN" runat="server" GroupName="radScore" OnCheckedChanged="radScore_OnCheckedChaged" AutoPostBack="True" />
    <asp:TextBox ID="txtScoreVal" runat="server" />
    <asp:RadioButton ID="radJcAccY" runat="server" GroupName="radJcAcc" />
    <asp:RadioButton ID="radJcAccN" runat="server" GroupName="radJcAcc" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="btnAdd" />
    <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" Text="btnDel" />
</div>
</form>
</body>
</html>
