namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// 打印类型: the kind of label; templates and print settings are kept per kind.
    /// </summary>
    public enum PrintType
    {
        价签
    }

    /// <summary>
    /// 单据类型 of the sheet picker (frmSheetSel).
    /// </summary>
    public enum SelSheetEmnu
    {
        采购单,
        采购订单,
        直调入库单,
        直调出库单,
        存货盘点单,
        批发销售单,
        促销单,
        DM促销单,
        会员限量特价单,
        店E宝价签单
    }
}
