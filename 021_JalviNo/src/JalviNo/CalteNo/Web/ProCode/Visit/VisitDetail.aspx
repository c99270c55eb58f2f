<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Visit_VisitDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>回访登记</title></head>
<body>
<form id="form1" runat="server">
    <h3>回访登记</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <div>
    <asp:Button ID="btnVisitReg" runat="server" OnClick="btnVisitReg_Click" Text="回访登记" />
    <asp:Button ID="btnVipSale" runat="server" OnClick="btnVipSale_Click" Text="消费记录" />
    </div>
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSubNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidFlowNo" runat="server" Style="display: none" />
    <div id="divBlock1" runat="server">
    <div id="txtShow" runat="server"></div>
    <div id="Span2" runat="server"></div>
    <div id="Span3" runat="server"></div>
    <div id="Span4" runat="server"></div>
    <div id="Span5" runat="server"></div>
    <div id="Span6" runat="server"></div>
    <div id="Span7" runat="server"></div>
    <div id="Span8" runat="server"></div>
    <div id="Span9" runat="server"></div>
    <div id="Span10" runat="server"></div>
    回访状态：<asp:RadioButtonList ID="rdoStatus" runat="server"><asp:ListItem Value="1" Text="已回访" Selected="True" /><asp:ListItem Value="2" Text="未接通" /><asp:ListItem Value="3" Text="拒绝回访" /></asp:RadioButtonList>
    <table><tr><td id="tddetail1" runat="server"></td></tr></table>
    <asp:Label ID="lblDeatil1" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdoAdvice1" runat="server"><asp:ListItem Value="1" Text="很满意" Selected="True" /><asp:ListItem Value="2" Text="一般" /><asp:ListItem Value="3" Text="还需改进" /><asp:ListItem Value="4" Text="不满" /></asp:RadioButtonList>
    <table><tr><td id="tddetail2" runat="server"></td></tr></table>
    <asp:Label ID="lblDeatil2" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdoAdvice2" runat="server"><asp:ListItem Value="1" Text="很满意" Selected="True" /><asp:ListItem Value="2" Text="一般" /><asp:ListItem Value="3" Text="还需改进" /><asp:ListItem Value="4" Text="不满" /></asp:RadioButtonList>
    <table><tr><td id="tddetail3" runat="server"></td></tr></table>
    <asp:Label ID="lblDeatil3" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdoAdvice3" runat="server"><asp:ListItem Value="1" Text="很满意" Selected="True" /><asp:ListItem Value="2" Text="一般" /><asp:ListItem Value="3" Text="还需改进" /><asp:ListItem Value="4" Text="不满" /></asp:RadioButtonList>
    <table><tr><td id="tddetail4" runat="server"></td></tr></table>
    <asp:Label ID="lblDeatil4" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdoAdvice4" runat="server"><asp:ListItem Value="1" Text="很满意" Selected="True" /><asp:ListItem Value="2" Text="一般" /><asp:ListItem Value="3" Text="还需改进" /><asp:ListItem Value="4" Text="不满" /></asp:RadioButtonList>
    <table><tr><td id="tddetail5" runat="server"></td></tr></table>
    <asp:Label ID="lblDeatil5" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdoAdvice5" runat="server"><asp:ListItem Value="1" Text="很满意" Selected="True" /><asp:ListItem Value="2" Text="一般" /><asp:ListItem Value="3" Text="还需改进" /><asp:ListItem Value="4" Text="不满" /></asp:RadioButtonList>
    <table><tr><td id="tddetail6" runat="server"></td></tr></table>
    <asp:Label ID="lblDeatil6" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdoAdvice6" runat="server"><asp:ListItem Value="1" Text="很满意" Selected="True" /><asp:ListItem Value="2" Text="一般" /><asp:ListItem Value="3" Text="还需改进" /><asp:ListItem Value="4" Text="不满" /></asp:RadioButtonList>
    <table><tr><td id="tddetail7" runat="server"></td></tr></table>
    <asp:Label ID="lblDeatil7" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rdoAdvice7" runat="server"><asp:ListItem Value="1" Text="很满意" Selected="True" /><asp:ListItem Value="2" Text="一般" /><asp:ListItem Value="3" Text="还需改进" /><asp:ListItem Value="4" Text="不满" /></asp:RadioButtonList>
    回访内容：<asp:TextBox ID="txtConent" runat="server" />
    </div>
    <div id="divBlock2" runat="server">
    <tc3:GridViewEx ID="gvVisitSale" runat="server" OnBind="gvVisitSale_Bind"></tc3:GridViewEx>
    </div>
    <div id="divBlock3" runat="server">
    <div id="Span1" runat="server"></div>
    <div id="SpName" runat="server"></div>
    <div id="Spcardid" runat="server"></div>
    <div id="SpMobile" runat="server"></div>
    <div id="SpSex" runat="server"></div>
    <div id="SpBirthday" runat="server"></div>
    <div id="SpBbBirthday" runat="server"></div>
    <div id="SpAmount" runat="server"></div>
    <div id="SpSealeDate" runat="server"></div>
    <div id="SpSalesman" runat="server"></div>
    <table><tr><td id="td1" runat="server"></td></tr></table>
    <asp:Label ID="LabWay" runat="server"></asp:Label>
    <asp:RadioButtonList ID="RadioWay" runat="server" />
    <table><tr><td id="td2" runat="server"></td></tr></table>
    <asp:Label ID="Labdelivery" runat="server"></asp:Label>
    <asp:RadioButtonList ID="Radiodelivery" runat="server" />
    <table><tr><td id="td3" runat="server"></td></tr></table>
    <asp:Label ID="Labeambient" runat="server"></asp:Label>
    <asp:RadioButtonList ID="Radioambient" runat="server" />
    <table><tr><td id="td4" runat="server"></td></tr></table>
    <asp:Label ID="Labeattitude" runat="server"></asp:Label>
    <asp:RadioButtonList ID="Radioattitude" runat="server" />
    奖励积分：<asp:TextBox ID="txt_acc" runat="server" />
    赠送礼品：<uc:UCBaseCode ID="ucGift" runat="server" UCBaseType="VipItemInfo" />
    回访内容：<asp:TextBox ID="txtvisit_content" runat="server" />
    <table><tr><td id="tdtitle" runat="server"></td></tr></table>
    <table><tr><td id="tdstate" runat="server"></td></tr></table>
    <asp:RadioButtonList ID="Radostate" runat="server" />
    </div>
    <asp:Button ID="btnSelectSale" runat="server" OnClick="btnSelectSale_Click" Text="选择消费" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:HiddenField ID="hidRefreshid" runat="server" />
    <asp:TextBox ID="hidSelectID" runat="server" Style="display: none" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
