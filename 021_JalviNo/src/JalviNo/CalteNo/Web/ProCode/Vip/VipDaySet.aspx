<%@ Page MasterPageFile="~/MasterPage.master" Title="会员日设置" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipDaySet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员日设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="radVipDayY" runat="server" GroupName="radVipDay" OnCheckedChanged="radVipDay_OnCheckedChaged" AutoPostBack="True" Text="启用会员日" />
    <asp:RadioButton ID="radVipDayN" runat="server" GroupName="radVipDay" OnCheckedChanged="radVipDay_OnCheckedChaged" AutoPostBack="True" Text="不启用会员日" />
    <asp:RadioButton ID="radDiscount1" runat="server" GroupName="radDiscount" OnCheckedChanged="radDiscount_OnCheckedChaged" AutoPostBack="True" Text="每月固定日" />
    <div>每月：<asp:DropDownList ID="ddlDay" runat="server"><asp:ListItem Value="1" Text="1日" /><asp:ListItem Value="2" Text="2日" /><asp:ListItem Value="3" Text="3日" /><asp:ListItem Value="4" Text="4日" /><asp:ListItem Value="5" Text="5日" /><asp:ListItem Value="6" Text="6日" /><asp:ListItem Value="7" Text="7日" /><asp:ListItem Value="8" Text="8日" /><asp:ListItem Value="9" Text="9日" /><asp:ListItem Value="10" Text="10日" /><asp:ListItem Value="11" Text="11日" /><asp:ListItem Value="12" Text="12日" /><asp:ListItem Value="13" Text="13日" /><asp:ListItem Value="14" Text="14日" /><asp:ListItem Value="15" Text="15日" /><asp:ListItem Value="16" Text="16日" /><asp:ListItem Value="17" Text="17日" /><asp:ListItem Value="18" Text="18日" /><asp:ListItem Value="19" Text="19日" /><asp:ListItem Value="20" Text="20日" /><asp:ListItem Value="21" Text="21日" /><asp:ListItem Value="22" Text="22日" /><asp:ListItem Value="23" Text="23日" /><asp:ListItem Value="24" Text="24日" /><asp:ListItem Value="25" Text="25日" /><asp:ListItem Value="26" Text="26日" /><asp:ListItem Value="27" Text="27日" /><asp:ListItem Value="28" Text="28日" /><asp:ListItem Value="29" Text="29日" /><asp:ListItem Value="30" Text="30日" /><asp:ListItem Value="31" Text="31日" /></asp:DropDownList></div>
    <asp:RadioButton ID="radDiscount2" runat="server" GroupName="radDiscount" OnCheckedChanged="radDiscount_OnCheckedChaged" AutoPostBack="True" Text="指定日期" />
    <div>会员日：<asp:TextBox ID="txtVipDayVal" runat="server" /></div>
    <asp:Button ID="btnVipDayVal" runat="server" Text="选择" OnClientClick="PopWindow('../../CommonPage/DaySelect.aspx', 'dialogWidth=300px;dialogHeight=450px;title=日期选择', 'txtVipDayVal'); return false;" />
    <div>参与会员日的会员类别：<asp:TextBox ID="txtVipTypeList" runat="server" /></div>
    <asp:Button ID="btnVipType" runat="server" Text="选择" OnClientClick="PopWindow('../../CommonPage/BaseMoreSelect.aspx?type_no=VipType', 'dialogWidth=600px;dialogHeight=450px;title=会员类别', 'txtVipTypeList'); return false;" />
    <div id="div_RootHeaderGoods">会员类别折扣</div>
    <div id="SheetDetailGoods">
    <tc3:GridViewEx ID="gvClsList" runat="server" AutoGenerateColumns="False" IsEidt="True" OnBind="gvClsList_Bind" OnCellEdit="gvClsList_CellEditBrand" data-rowid="hidGoodsSelectRowID">
        <Columns>
            <tc3:BoundFieldEx ColName="code_id" DataField="code_id" HeaderText="类别编码" />
            <tc3:BoundFieldEx ColName="code_name" DataField="code_name" HeaderText="类别名称" />
            <tc3:EditCellField ColName="discount" DataField="discount" HeaderText="折扣" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:TextBox ID="hidCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidClsName" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidGoodsSelectRowID" runat="server" />
    <asp:Button ID="btnCls" runat="server" OnClick="btnCls_Click" Text="添加类别" Style="display: none" />
    <asp:Button ID="btnAllCls" runat="server" Text="全部类别" OnClientClick="_el('hidCls').value = 'ALL'; _el('hidClsName').value = '全部类别'; _el('btnCls').click(); return false;" />
    <asp:Button ID="btnSelCls" runat="server" Text="选择类别" OnClientClick="OpenQueryWindow4('类别选择', '../../CommonPage/ItemClsSelect.aspx?UCBaseType=ItemClass&PageName=NULL&txtShow=&txtNO=ctl00_MPContent_hidCls&txtName=ctl00_MPContent_hidClsName&HidButtonID=ctl00_MPContent_btnCls'); return false;" />
    <asp:Button ID="btnClsDelete" runat="server" OnClick="btnClsDelete_Click" Text="删除" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnCancel" runat="server" OnClick="ddlviptype_SelectedIndexChanged" Text="取消" />
</asp:Content>
