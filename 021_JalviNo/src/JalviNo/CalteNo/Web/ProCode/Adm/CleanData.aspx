<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Title="数据清理" Inherits="ProCode_Adm_CleanData" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>数据清理</h3>
    <asp:CheckBox ID="ckSysLog" runat="server" OnCheckedChanged="CheckBox_CheckedChanged" AutoPostBack="True" />
    <div>删除：<asp:TextBox ID="txtDate5" runat="server" OnTextChanged="txtDate5_TextChanged" AutoPostBack="True" /></div>
    <input type="text" id="txtDates5" runat="server" />
    <asp:TextBox ID="txtNum5" runat="server" />
    <asp:TextBox ID="txtTotalNum5" runat="server" />
    <asp:TextBox ID="txtTotalPlace5" runat="server" />
    <asp:TextBox ID="txtClearPlace5" runat="server" />
    <asp:CheckBox ID="ckPosLog" runat="server" OnCheckedChanged="CheckBox_CheckedChanged" AutoPostBack="True" />
    <div>删除：<asp:TextBox ID="txtDate2" runat="server" OnTextChanged="txtDate2_TextChanged" AutoPostBack="True" /></div>
    <input type="text" id="txtDates2" runat="server" />
    <asp:TextBox ID="txtNum2" runat="server" />
    <asp:TextBox ID="txtTotalNum2" runat="server" />
    <asp:TextBox ID="txtTotalPlace2" runat="server" />
    <asp:TextBox ID="txtClearPlace2" runat="server" />
    <asp:CheckBox ID="ckExportFile" runat="server" OnCheckedChanged="CheckBox_CheckedChanged" AutoPostBack="True" />
    <div>删除：<asp:TextBox ID="txtDate8" runat="server" OnTextChanged="txtDate8_TextChanged" AutoPostBack="True" /></div>
    <input type="text" id="txtDates8" runat="server" />
    <asp:TextBox ID="txtNum8" runat="server" />
    <asp:TextBox ID="txtTotalNum8" runat="server" />
    <asp:TextBox ID="txtTotalPlace8" runat="server" />
    <asp:TextBox ID="txtClearPlace8" runat="server" />
    <asp:CheckBox ID="ckPosFlow" runat="server" OnCheckedChanged="CheckBox_CheckedChanged" AutoPostBack="True" />
    <div>删除：<asp:TextBox ID="txtDate1" runat="server" OnTextChanged="txtDate1_TextChanged" AutoPostBack="True" /></div>
    <div>获取日期和默认大小：<input type="text" id="txtDates1" runat="server" /></div>
    <asp:TextBox ID="txtNum1" runat="server" />
    <asp:TextBox ID="txtTotalNum1" runat="server" />
    <asp:TextBox ID="txtTotalPlace1" runat="server" />
    <asp:TextBox ID="txtClearPlace1" runat="server" />
    <asp:CheckBox ID="ckIcFlow" runat="server" OnCheckedChanged="CheckBox_CheckedChanged" AutoPostBack="True" />
    <div>删除：<asp:TextBox ID="txtDate3" runat="server" OnTextChanged="txtDate3_TextChanged" AutoPostBack="True" /></div>
    <input type="text" id="txtDates3" runat="server" />
    <asp:TextBox ID="txtNum3" runat="server" />
    <asp:TextBox ID="txtTotalNum3" runat="server" />
    <asp:TextBox ID="txtTotalPlace3" runat="server" />
    <asp:TextBox ID="txtClearPlace3" runat="server" />
    <asp:CheckBox ID="ckSheet" runat="server" OnCheckedChanged="CheckBox_CheckedChanged" AutoPostBack="True" />
    <div>删除：<asp:TextBox ID="txtDate6" runat="server" OnTextChanged="txtDate6_TextChanged" AutoPostBack="True" /></div>
    <input type="text" id="txtDates6" runat="server" />
    <asp:TextBox ID="txtNum6" runat="server" />
    <asp:TextBox ID="txtTotalNum6" runat="server" />
    <asp:TextBox ID="txtTotalPlace6" runat="server" />
    <asp:TextBox ID="txtClearPlace6" runat="server" />
    <asp:CheckBox ID="ckPay" runat="server" OnCheckedChanged="CheckBox_CheckedChanged" AutoPostBack="True" />
    <div>删除：<asp:TextBox ID="txtDate7" runat="server" OnTextChanged="txtDate7_TextChanged" AutoPostBack="True" /></div>
    <input type="text" id="txtDates7" runat="server" />
    <asp:TextBox ID="txtNum7" runat="server" />
    <asp:TextBox ID="txtTotalNum7" runat="server" />
    <asp:TextBox ID="txtTotalPlace7" runat="server" />
    <asp:TextBox ID="txtClearPlace7" runat="server" />
    <asp:CheckBox ID="ckCmData" runat="server" OnCheckedChanged="CheckBox_CheckedChanged" AutoPostBack="True" />
    <div>删除：<asp:TextBox ID="txtDate9" runat="server" OnTextChanged="txtDate9_TextChanged" AutoPostBack="True" /></div>
    <input type="text" id="txtDates9" runat="server" />
    <asp:TextBox ID="txtNum9" runat="server" />
    <asp:TextBox ID="txtTotalNum9" runat="server" />
    <asp:TextBox ID="txtTotalPlace9" runat="server" />
    <asp:TextBox ID="txtClearPlace9" runat="server" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" />
    <asp:Button ID="btnExict" runat="server" Text="btnExict" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
    <asp:Button ID="btnDelect" runat="server" OnClick="btnDelect_Click" Text="删除" />
</asp:Content>
