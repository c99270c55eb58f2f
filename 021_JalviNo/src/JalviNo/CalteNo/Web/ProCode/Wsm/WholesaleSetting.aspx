<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="批发设置" Inherits="ProCode_Wsm_WholesaleSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>批发设置</h3>
    <div>自动生成客户编码：<asp:RadioButton ID="rdoSupNoY" runat="server" GroupName="rdoSupNo" OnCheckedChanged="rdoSupNoY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSupNoN" runat="server" GroupName="rdoSupNo" OnCheckedChanged="rdoSupNoN_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>编码位数：<asp:TextBox ID="txtSubNo" runat="server" /></div>
    <div>顺序号步长：<asp:TextBox ID="txtSubNum" runat="server" /></div>
    <div>前缀类型：<asp:DropDownList ID="ddlPris" runat="server" OnSelectedIndexChanged="ddlPris_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">固定前缀</asp:ListItem><asp:ListItem Value="1">区域编码</asp:ListItem></asp:DropDownList></div>
    <div id="divSub1" runat="server"></div>
    <div>区域编码位数：<asp:TextBox ID="txtPreNum1" runat="server" /></div>
    <div id="divSub2" runat="server"></div>
    <div>固定前缀：<asp:TextBox ID="txtPreNum2" runat="server" /></div>
    <div>批发单业务员默认当前登陆员：<asp:RadioButton ID="rdoBuyerDefaultY" runat="server" GroupName="rdoBuyerDefault" Text="启用" />
    <asp:RadioButton ID="rdoBuyerDefaultN" runat="server" GroupName="rdoBuyerDefault" Text="不启用" /></div>
    <div>批发订单有效天数：<asp:TextBox ID="txtSheetDate" runat="server" /></div>
    <div>按批发销售单退货：<asp:RadioButton ID="rdoSheetExitY" runat="server" GroupName="rdoSheetExit" Text="启用" />
    <asp:RadioButton ID="rdoSheetExitN" runat="server" GroupName="rdoSheetExit" Text="不启用" /></div>
    <div>按批发订单销售：<asp:RadioButton ID="rdoSheetPurY" runat="server" GroupName="rdoSheetPur" Text="启用" />
    <asp:RadioButton ID="rdoSheetPurN" runat="server" GroupName="rdoSheetPur" Text="不启用" /></div>
    <div>销售价低于成本价控制：<asp:RadioButton ID="rdoPrice2Y" runat="server" GroupName="rdoPrice2" Text="启用" />
    <asp:RadioButton ID="rdoPrice2N" runat="server" GroupName="rdoPrice2" Text="不启用" /></div>
    <asp:CheckBox ID="chkTip" runat="server" Text="提示" />
    <asp:CheckBox ID="chkNoSave" runat="server" Text="不允许保存" />
    <asp:CheckBox ID="chkNoApprove" runat="server" Text="不允许审核" />
    <div>允许营业执号重复：<asp:RadioButton ID="rdoShopCard2Y" runat="server" GroupName="rdoShopCard2" Text="启用" />
    <asp:RadioButton ID="rdoShopCard2N" runat="server" GroupName="rdoShopCard2" Text="不启用" /></div>
    <div>自动带出批发价：<asp:RadioButton ID="rdoNum1Y" runat="server" GroupName="rdoNum1" Text="是" />
    <asp:RadioButton ID="rdoNum1N" runat="server" GroupName="rdoNum1" Text="否" /></div>
    <div>批发销售库存不足时不允许审核：<asp:RadioButton ID="rdoStockNumY" runat="server" GroupName="rdoStockNum" Text="启用" />
    <asp:RadioButton ID="rdoStockNumN" runat="server" GroupName="rdoStockNum" Text="不启用" /></div>
    <div>审核后提示立即付款：<asp:RadioButton ID="rdozidongSupY" runat="server" GroupName="rdozidongSup" Text="启用" />
    <asp:RadioButton ID="rdozidongSupN" runat="server" GroupName="rdozidongSup" Text="不启用" /></div>
    <div>批发销售是否显示[预售数量]：<asp:RadioButton ID="rdopresellqtyY" runat="server" GroupName="rdopresellqty" Text="启用" />
    <asp:RadioButton ID="rdopresellqtyN" runat="server" GroupName="rdopresellqty" Text="不启用" /></div>
    <div>连锁客户管理方式：<asp:RadioButton ID="rdoAdmCustomer1" runat="server" GroupName="rdoAdmCustomer" Text="共享所有客户信息" />
    <asp:RadioButton ID="rdoAdmCustomer2" runat="server" GroupName="rdoAdmCustomer" Text="独立管理客户信息" />
    <asp:RadioButton ID="rdoAdmCustomer3" runat="server" GroupName="rdoAdmCustomer" Text="共享总部客户信息" /></div>
    <asp:CheckBox ID="cbxJMD" runat="server" Text="加盟店除外" />
    <div>总部可直接为门店批发出库或退货：<asp:RadioButton ID="rdoHeadquartersY" runat="server" GroupName="rdoHeadquarters" Text="启用" />
    <asp:RadioButton ID="rdoHeadquartersN" runat="server" GroupName="rdoHeadquarters" Text="不启用" /></div>
    <div>门店可以编辑总部为门店做的批发出库或退货单据：<asp:RadioButton ID="rdoAllowEditWMY" runat="server" GroupName="rdoAllowEditWM" Text="启用" />
    <asp:RadioButton ID="rdoAllowEditWMN" runat="server" GroupName="rdoAllowEditWM" Text="不启用" /></div>
    <div>总部可为下属门店所做客户结算单进行审核：<asp:RadioButton ID="rdoApproveForLowerLevelY" runat="server" GroupName="rdoApproveForLowerLevel" Text="启用" />
    <asp:RadioButton ID="rdoApproveForLowerLevelN" runat="server" GroupName="rdoApproveForLowerLevel" Text="不启用" /></div>
    <div>批发销售单引入微订单允许修改原单信息：<asp:RadioButton ID="rdoChangeWeiXinSheetY" runat="server" GroupName="rdoChangeWeiXinSheet" Text="启用" />
    <asp:RadioButton ID="rdoChangeWeiXinSheetN" runat="server" GroupName="rdoChangeWeiXinSheet" Text="不启用" /></div>
    <div>批发销售单引入微订单自动加载对应会员：<asp:RadioButton ID="rdoImportWXOrderForVipY" runat="server" GroupName="rdoImportWXOrderForVip" Text="启用" />
    <asp:RadioButton ID="rdoImportWXOrderForVipN" runat="server" GroupName="rdoImportWXOrderForVip" Text="不启用" /></div>
    <div>引入的会员有客户限制：<asp:RadioButton ID="rdoImportWXOrderForCusY" runat="server" GroupName="rdoImportWXOrderForCus" Text="启用" />
    <asp:RadioButton ID="rdoImportWXOrderForCusN" runat="server" GroupName="rdoImportWXOrderForCus" Text="不启用" /></div>
    <div>批发业务可使用会员卡积分：<asp:RadioButton ID="rdoWMusevipY" runat="server" GroupName="rdoWMusevip" Text="启用" />
    <asp:RadioButton ID="rdoWMusevipN" runat="server" GroupName="rdoWMusevip" Text="不启用" /></div>
    <div>客户授信额度：<asp:RadioButton ID="rdoUnPromitOnLessCreditY" runat="server" GroupName="rdoUnPromitOnLessCredit" Text="是" />
    <asp:RadioButton ID="rdoUnPromitOnLessCreditN" runat="server" GroupName="rdoUnPromitOnLessCredit" Text="否" /></div>
    <div>总部可修改客户所属机构：<asp:RadioButton ID="rdoAdmManageCustomerY" runat="server" GroupName="rdoAdmManageCustomer" Text="启用" />
    <asp:RadioButton ID="rdoAdmManageCustomerN" runat="server" GroupName="rdoAdmManageCustomer" Text="不启用" /></div>
    <div>批发销售单必须进行出库复核：<asp:RadioButton ID="rdoSoCheckY" runat="server" GroupName="rdoSoCheck" Text="启用" />
    <asp:RadioButton ID="rdoSoCheckN" runat="server" GroupName="rdoSoCheck" Text="不启用" /></div>
    <div>批发销售，批发订单折扣率允许大于1：<asp:RadioButton ID="rdoRateY" runat="server" GroupName="rdoRate" Text="启用" />
    <asp:RadioButton ID="rdoRateN" runat="server" GroupName="rdoRate" Text="不启用" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</asp:Content>
