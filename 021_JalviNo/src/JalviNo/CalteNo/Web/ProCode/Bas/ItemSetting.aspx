<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="商品设置" Inherits="ProCode_Bas_ItemSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>商品设置</h3>
    <div>自动生成货号：<asp:RadioButton ID="rdoAutoItemNOY" runat="server" GroupName="rdoAutoItemNO" OnCheckedChanged="rdoAutoItemNOY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoAutoItemNON" runat="server" GroupName="rdoAutoItemNO" OnCheckedChanged="rdoAutoItemNON_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>货号位数：<asp:TextBox ID="txtItemNoNum" runat="server" Enabled="false" /></div>
    <div>顺序号步长：<asp:TextBox ID="txtNoNum" runat="server" Enabled="false" /></div>
    <div>货号前缀类型：<asp:DropDownList ID="ddlItemNoPreType" runat="server" Enabled="false" OnSelectedIndexChanged="ddlItemNoPreType_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">固定前缀</asp:ListItem><asp:ListItem Value="1">类别</asp:ListItem></asp:DropDownList></div>
    <div id="divbm1" runat="server"></div>
    <div>类别编码位数：<asp:TextBox ID="txtPreNums1" runat="server" Enabled="false" /></div>
    <div id="divbm2" runat="server"></div>
    <div>固定前缀：<asp:TextBox ID="txtPreNums2" runat="server" Enabled="false" /></div>
    <div>供应商编码位数：<asp:TextBox ID="txtVenderNo" runat="server" Enabled="false" /></div>
    <div>自动生成自编码：<asp:RadioButton ID="rdoSubNoY" runat="server" GroupName="rdoSubNo" OnCheckedChanged="rdoSubNoY_CheckedChanged" AutoPostBack="True" Text="是" />
    <asp:RadioButton ID="rdoSubNoN" runat="server" GroupName="rdoSubNo" OnCheckedChanged="rdoSubNoN_CheckedChanged" AutoPostBack="True" Text="否" /></div>
    <div>自编码位数：<asp:TextBox ID="txtSubNo" runat="server" Enabled="false" /></div>
    <div>自编码顺序号步长：<asp:TextBox ID="txtSubNum" runat="server" Enabled="false" /></div>
    <div>自编码前缀类型：<asp:DropDownList ID="ddlPris" runat="server" Enabled="false" OnSelectedIndexChanged="ddlPris_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">固定前缀</asp:ListItem><asp:ListItem Value="1">类别</asp:ListItem><asp:ListItem Value="2">供应商</asp:ListItem><asp:ListItem Value="3">货号</asp:ListItem></asp:DropDownList></div>
    <div id="divSub1" runat="server"></div>
    <div>自编码类别编码位数：<asp:TextBox ID="txtPreNum1" runat="server" Enabled="false" /></div>
    <div id="divSub2" runat="server"></div>
    <div>自编码固定前缀：<asp:TextBox ID="txtPreNum2" runat="server" Enabled="false" /></div>
    <div id="divSub3" runat="server"></div>
    <div>自编码供应商编码位数：<asp:TextBox ID="txtPreNum3" runat="server" Enabled="false" /></div>
    <div id="divSub4" runat="server"></div>
    <div>自编码货号位数：<asp:TextBox ID="txtPreNum4" runat="server" Enabled="false" /></div>
    <asp:CheckBox ID="ckGetItemNo" runat="server" Enabled="false" OnCheckedChanged="ckGetItemNo_CheckedChanged" AutoPostBack="True" Text="自编码等于货号" />
    <div>供应商名称不能重复：<asp:RadioButton ID="rdoSupplierNameY" runat="server" GroupName="rdoSupplierName" Text="启用" />
    <asp:RadioButton ID="rdoSupplierNameN" runat="server" GroupName="rdoSupplierName" Text="不启用" /></div>
    <div>不允许转换不同经营方式的供应商：<asp:RadioButton ID="rdoStockSupplierY" runat="server" GroupName="rdoStockSupplier" Text="启用" />
    <asp:RadioButton ID="rdoStockSupplierN" runat="server" GroupName="rdoStockSupplier" Text="不启用" /></div>
    <div>客户名称不能重复：<asp:RadioButton ID="rdoCustNameY" runat="server" GroupName="rdoCustName" Text="启用" />
    <asp:RadioButton ID="rdoCustNameN" runat="server" GroupName="rdoCustName" Text="不启用" /></div>
    <div>商品名称不能重复：<asp:RadioButton ID="rdoItemNameY" runat="server" GroupName="rdoItemName" Text="启用" />
    <asp:RadioButton ID="rdoItemNameN" runat="server" GroupName="rdoItemName" Text="不启用" /></div>
    <div>商品自编码允许重复：<asp:RadioButton ID="rdoOneOwnCodingY" runat="server" GroupName="rdoOneOwnCoding" Text="启用" />
    <asp:RadioButton ID="rdoOneOwnCodingN" runat="server" GroupName="rdoOneOwnCoding" Text="不启用" /></div>
    <div>当前零售价必须大于或等于进价：<asp:RadioButton ID="rdoSalePriceY" runat="server" GroupName="rdoSalePrice" Text="启用" />
    <asp:RadioButton ID="rdoSalePriceN" runat="server" GroupName="rdoSalePrice" Text="不启用" /></div>
    <div>校验商品的PLU编码：<asp:RadioButton ID="rdoItmePluY" runat="server" GroupName="rdoItmePlu" Text="启用" />
    <asp:RadioButton ID="rdoItmePluN" runat="server" GroupName="rdoItmePlu" Text="不启用" /></div>
    <div>自编码允许为空：<asp:RadioButton ID="rdoItemsubNoY" runat="server" GroupName="rdoItemsubNo" Text="启用" />
    <asp:RadioButton ID="rdoItemsubNoN" runat="server" GroupName="rdoItemsubNo" Text="不启用" /></div>
    <div>助记码是否随商品名称自动更新：<asp:RadioButton ID="rdoZJMUpdateY" runat="server" GroupName="rdoZJMUpdate" Text="启用" />
    <asp:RadioButton ID="rdoZJMUpdateN" runat="server" GroupName="rdoZJMUpdate" Text="不启用" /></div>
    <div>商品存量指标管理方式：<asp:RadioButton ID="rdoStoeDisY" runat="server" GroupName="rdoStoeDis" Text="启用" />
    <asp:RadioButton ID="rdoStoeDisN" runat="server" GroupName="rdoStoeDis" Text="不启用" /></div>
    <div>新品审核后对于进价低于等于零的信息进行提示：<asp:RadioButton ID="rdoWarnAppItemZeroY" runat="server" GroupName="rdoWarnAppItemZero" Text="启用" />
    <asp:RadioButton ID="rdoWarnAppItemZeroN" runat="server" GroupName="rdoWarnAppItemZero" Text="不启用" /></div>
    <div>新品审核加盟商进价采用商品档案进价：<asp:RadioButton ID="rdoInPriceByGoodsY" runat="server" GroupName="rdoInPriceByGoods" Text="启用" />
    <asp:RadioButton ID="rdoInPriceByGoodsN" runat="server" GroupName="rdoInPriceByGoods" Text="不启用" /></div>
    <div>商品货号默认精确查询长度：<asp:TextBox ID="txtItemNoPreciseLength" runat="server" /></div>
    <div>商品批量修改安全性长度：<asp:RadioButton ID="rdoBatchSafeLengthY" runat="server" GroupName="rdoBatchSafeLength" OnCheckedChanged="rdoBatchSafeLengthY_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoBatchSafeLengthN" runat="server" GroupName="rdoBatchSafeLength" OnCheckedChanged="rdoBatchSafeLengthN_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>安全长度：<asp:TextBox ID="txtBatchSafeLength" runat="server" /></div>
    <div>只允许零库存商品变更是否管理库存属性：<asp:RadioButton ID="rdoItemZeroCanChangeStockY" runat="server" GroupName="rdoItemZeroCanChangeStock" Text="启用" />
    <asp:RadioButton ID="rdoItemZeroCanChangeStockN" runat="server" GroupName="rdoItemZeroCanChangeStock" Text="不启用" /></div>
    <div>加盟总部及其下属自营店 商品是否默认为淘汰：<asp:RadioButton ID="rdoItemDieOutWithJoinGroupY" runat="server" GroupName="rdoItemDieOutWithJoinGroup" Text="是" />
    <asp:RadioButton ID="rdoItemDieOutWithJoinGroupN" runat="server" GroupName="rdoItemDieOutWithJoinGroup" Text="否" /></div>
    <div>商品零售价校验：<asp:RadioButton ID="rdoCheckItemSalePriceY" runat="server" GroupName="rdoCheckItemSalePrice" OnCheckedChanged="rdoCheckItemSalePriceY_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoCheckItemSalePriceN" runat="server" GroupName="rdoCheckItemSalePrice" OnCheckedChanged="rdoCheckItemSalePriceN_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>零售价倍数：<asp:TextBox ID="txtCheckItemSalePrice" runat="server" /></div>
    <div>商品类别级数：<asp:DropDownList ID="ddlItemType" runat="server"><asp:ListItem Value="1">1级</asp:ListItem><asp:ListItem Value="2">2级</asp:ListItem><asp:ListItem Value="3">3级</asp:ListItem><asp:ListItem Value="4">4级</asp:ListItem><asp:ListItem Value="5">5级</asp:ListItem><asp:ListItem Value="6">6级</asp:ListItem></asp:DropDownList></div>
    <div id="div1" runat="server"></div>
    <asp:TextBox ID="txtType" runat="server" />
    <div>商品类别必须选择末级类别：<asp:RadioButton ID="rdoItemTypeEndY" runat="server" GroupName="rdoItemTypeEnd" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeEndN" runat="server" GroupName="rdoItemTypeEnd" Text="不启用" /></div>
    <asp:Panel ID="Panel4" runat="server"></asp:Panel>
    <div>总部集中调价：<asp:RadioButton ID="rdoAllPrcChangeY" runat="server" GroupName="rdoAllPrcChange" Text="启用" />
    <asp:RadioButton ID="rdoAllPrcChangeN" runat="server" GroupName="rdoAllPrcChange" Text="不启用" /></div>
    <div>调价方式：<asp:RadioButton ID="rdoPrcChangeItem" runat="server" GroupName="rdoPrcChange" Text="按商品" />
    <asp:RadioButton ID="rdoPrcChangeSheet" runat="server" GroupName="rdoPrcChange" Text="按单据" /></div>
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <div>调价单必录备注：<asp:RadioButton ID="rdoPXMemoY" runat="server" GroupName="rdoPXMemo" Text="是" />
    <asp:RadioButton ID="rdoPXMemoN" runat="server" GroupName="rdoPXMemo" Text="否" /></div>
    <div>系统启用会员价数量：<asp:DropDownList ID="ddlVipPriceNum" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlVipPriceNumSelected_Changed"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem></asp:DropDownList></div>
    <div>系统启用批发价数量：<asp:DropDownList ID="ddlWsPriceNum" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWsPriceNumSelected_Changed"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem><asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem></asp:DropDownList></div>
    <table><tr id="TrPriceAlter" runat="server"><td></td></tr></table>
    <div>改价：<asp:RadioButton ID="RdPriceAlterY" runat="server" GroupName="RdPriceAlter" Text="是" />
    <asp:RadioButton ID="RdPriceAlterN" runat="server" GroupName="RdPriceAlter" Text="否" /></div>
    <asp:CheckBox ID="ckOutPrice" runat="server" Text="原零售价" />
    <asp:CheckBox ID="ckInprice" runat="server" Text="进价" />
    <asp:CheckBox ID="ckExchagePrice" runat="server" Text="零售价" />
    <asp:CheckBox ID="ckWhPrice" runat="server" Text="批发价" />
    <asp:CheckBox ID="ckWhPrice1" runat="server" Text="批发价1" />
    <asp:CheckBox ID="ckWhPrice2" runat="server" Text="批发价2" />
    <asp:CheckBox ID="ckWhPrice3" runat="server" Text="批发价3" />
    <asp:CheckBox ID="ckWhPrice4" runat="server" Text="批发价4" />
    <asp:CheckBox ID="ckWhPrice5" runat="server" Text="批发价5" />
    <asp:CheckBox ID="ckWhPrice6" runat="server" Text="批发价6" />
    <asp:CheckBox ID="ckWhPrice7" runat="server" Text="批发价7" />
    <asp:CheckBox ID="ckWhPrice8" runat="server" Text="批发价8" />
    <asp:CheckBox ID="ckVipPrice" runat="server" Text="会员价1" />
    <asp:CheckBox ID="ckVipPrice2" runat="server" Text="会员价2" />
    <asp:CheckBox ID="ckVipPrice3" runat="server" Text="会员价3" />
    <asp:CheckBox ID="ckVipPrice4" runat="server" Text="会员价4" />
    <asp:CheckBox ID="ckVipPrice5" runat="server" Text="会员价5" />
    <div>属性1：<asp:RadioButton ID="rdoItemTypeZDY1Y" runat="server" GroupName="rdoItemTypeZDY1" OnCheckedChanged="rdoItemTypeZDY1Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY1N" runat="server" GroupName="rdoItemTypeZDY1" OnCheckedChanged="rdoItemTypeZDY1N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性1名称：<asp:TextBox ID="txtTypeName1" runat="server" /></div>
    <div>属性2：<asp:RadioButton ID="rdoItemTypeZDY2Y" runat="server" GroupName="rdoItemTypeZDY2" OnCheckedChanged="rdoItemTypeZDY2Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY2N" runat="server" GroupName="rdoItemTypeZDY2" OnCheckedChanged="rdoItemTypeZDY2N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性2名称：<asp:TextBox ID="txtTypeName2" runat="server" /></div>
    <div>属性3：<asp:RadioButton ID="rdoItemTypeZDY3Y" runat="server" GroupName="rdoItemTypeZDY3" OnCheckedChanged="rdoItemTypeZDY3Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY3N" runat="server" GroupName="rdoItemTypeZDY3" OnCheckedChanged="rdoItemTypeZDY3N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性3名称：<asp:TextBox ID="txtTypeName3" runat="server" /></div>
    <div>属性4：<asp:RadioButton ID="rdoItemTypeZDY4Y" runat="server" GroupName="rdoItemTypeZDY4" OnCheckedChanged="rdoItemTypeZDY4Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY4N" runat="server" GroupName="rdoItemTypeZDY4" OnCheckedChanged="rdoItemTypeZDY4N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性4名称：<asp:TextBox ID="txtTypeName4" runat="server" /></div>
    <div>属性5：<asp:RadioButton ID="rdoItemTypeZDY5Y" runat="server" GroupName="rdoItemTypeZDY5" OnCheckedChanged="rdoItemTypeZDY5Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY5N" runat="server" GroupName="rdoItemTypeZDY5" OnCheckedChanged="rdoItemTypeZDY5N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性5名称：<asp:TextBox ID="txtTypeName5" runat="server" /></div>
    <div>属性6：<asp:RadioButton ID="rdoItemTypeZDY6Y" runat="server" GroupName="rdoItemTypeZDY6" OnCheckedChanged="rdoItemTypeZDY6Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY6N" runat="server" GroupName="rdoItemTypeZDY6" OnCheckedChanged="rdoItemTypeZDY6N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性6名称：<asp:TextBox ID="txtTypeName6" runat="server" /></div>
    <div>属性7：<asp:RadioButton ID="rdoItemTypeZDY7Y" runat="server" GroupName="rdoItemTypeZDY7" OnCheckedChanged="rdoItemTypeZDY7Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY7N" runat="server" GroupName="rdoItemTypeZDY7" OnCheckedChanged="rdoItemTypeZDY7N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性7名称：<asp:TextBox ID="txtTypeName7" runat="server" /></div>
    <asp:CheckBox ID="chkItemTypeZDY7" runat="server" Text="手工录入" />
    <div>属性8：<asp:RadioButton ID="rdoItemTypeZDY8Y" runat="server" GroupName="rdoItemTypeZDY8" OnCheckedChanged="rdoItemTypeZDY8Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY8N" runat="server" GroupName="rdoItemTypeZDY8" OnCheckedChanged="rdoItemTypeZDY8N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性8名称：<asp:TextBox ID="txtTypeName8" runat="server" /></div>
    <asp:CheckBox ID="chkItemTypeZDY8" runat="server" Text="手工录入" />
    <div>属性9：<asp:RadioButton ID="rdoItemTypeZDY9Y" runat="server" GroupName="rdoItemTypeZDY9" OnCheckedChanged="rdoItemTypeZDY9Y_CheckedChanged" AutoPostBack="True" Text="启用" />
    <asp:RadioButton ID="rdoItemTypeZDY9N" runat="server" GroupName="rdoItemTypeZDY9" OnCheckedChanged="rdoItemTypeZDY9N_CheckedChanged" AutoPostBack="True" Text="不启用" /></div>
    <div>属性9名称：<asp:TextBox ID="txtTypeName9" runat="server" /></div>
    <asp:CheckBox ID="chkItemTypeZDY9" runat="server" Text="手工录入" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</asp:Content>
