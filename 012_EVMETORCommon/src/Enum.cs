namespace EVMETOR.Common
{
    /// <summary>
    /// 常规数据类型
    /// </summary>
    public enum BaseType
    {
        /// <summary>
        /// 用户
        /// </summary>
        User,
        /// <summary>
        /// 部门
        /// </summary>
        Position,
        /// <summary>
        /// 业务员
        /// </summary>
        Saleman,
        /// <summary>
        /// 客户
        /// </summary>
        Custom,

        /// <summary>
        /// 供应商
        /// </summary>
        Supplier,
        /// <summary>
        /// 商品分类
        /// </summary>
        ItemCls,
        /// <summary>
        /// 连锁片区
        /// </summary>
        BranchArea,
        /// <summary>
        /// 费用
        /// </summary>
        CostCode,
        /// <summary>
        /// 商标
        /// </summary>
        TrandMark,
        /// <summary>
        /// 门店
        /// </summary>
        Branch,
        /// <summary>
        /// 商品
        /// </summary>
        Item,

        /// <summary>
        /// 菜单
        /// </summary>
        Menu,
        /// <summary>
        /// 会员卡
        /// </summary>
        Vip,
        /// <summary>
        /// 往来单位
        /// </summary>
        SupplierOrCustom,
        /// <summary>
        /// 支票号
        /// </summary>
        CheckNo,
        /// <summary>
        /// 商品组合
        /// </summary>
        GroupItem,
        /// <summary>
        /// 原因
        /// </summary>
        Reason,
        /// <summary>
        /// 站点
        /// </summary>
        Station,
        /// <summary>
        /// 通用代码
        /// </summary>
        Code,
        /// <summary>
        /// 往来单位
        /// </summary>
        Handler,
        /// <summary>
        /// 角色
        /// </summary>
        Role,
        /// <summary>
        /// 收货地址
        /// </summary>
        DeliveryAddress,
        /// <summary>
        /// 单据列表
        /// </summary>
        SheetList,
        /// <summary>
        /// 商品
        /// </summary>
        ItemNo,
        /// <summary>
        /// 门店采购组织
        /// </summary>
        Sesion,
        /// <summary>
        /// 门店列表
        /// </summary>
        BranchList,

        /// <summary>
        /// 会员分类/会员等级
        /// </summary>
        VipType,
        
        /// <summary>
        /// 会员分类全部
        /// </summary>
        VipTypeAll,

        /// <summary>
        /// 门店仓库
        /// </summary>
        BranchWarehouse,
        /// <summary>
        /// 柜组
        /// </summary>
        Counter,
        /// <summary>
        /// Implicit value 30, while UCType.FeedCode is 25. Members with the same name hold
        /// different numbers in the two enums, so convert between them by name, not by casting.
        /// </summary>
        FeedCode,
        /// <summary>
        /// 串码
        /// </summary>
        ItemSn,

        /// <summary>
        /// 会员商品关联查询
        /// </summary>
        VipItemInfo,

        /// <summary>
        /// 拜访主题管理
        /// </summary>
        VisitSubject,

        /// <summary>
        /// 通用查询单据
        /// </summary>
        SheetLists,
        /// <summary>
        /// 客户拜访签到单据
        /// </summary>
        CRSheetList,
        /// <summary>
        /// 门店库存
        /// </summary>
        BranchStm,
        /// <summary>
        /// 客户有权限的门店
        /// </summary>
        CustomBranch,

        /// <summary>
        /// 客户有权限的片区
        /// </summary>
        CustomArea,

        /// <summary>
        /// 全部会员
        /// </summary>
        VipInfo,
        // Members the web pages (021) name in full; they count on from VipInfo.
        ItemType,
        Brand,
        Sale,
        FrmMenu,
        VipCardType,
        VipMarketingGroup,
        貨号,
        单据类型,
        branch,
        BRANCH,
        Yz_Branch,
        Oper,
        USERS,
        employee,
        Man,
        vip,
        prc,
        MemberName,
        OutItemFlag,
        ItemAttrName,
        ProCode1, ProCode2, ProCode3, ProCode4, ProCode5, ProCode6, ProCode7, ProCode8, ProCode9,
    }

    /// <summary>
    /// 门店分类
    /// </summary>
    public enum BranchCls
    {
        /// <summary>
        /// 所有
        /// </summary>
        All = 0,
        /// <summary>
        /// 所有门店(零售)
        /// </summary>
        AllBranch = 1,
        /// <summary>
        /// 门店
        /// </summary>
        Branch = 2,
        /// <summary>
        /// 所有仓库
        /// </summary>
        AllStoreHouse = 3,
        /// <summary>
        /// 总中心
        /// </summary>
        HqOrDc = 4,
        /// <summary>
        /// 加盟店
        /// </summary>
        LocalStore = 5,
        /// <summary>
        /// 门店
        /// </summary>
        BranchOnly = 6,
        /// <summary>
        /// 配送中心
        /// </summary>
        DcOrJs = 7,
        /// <summary>
        /// 所有门店
        /// </summary>
        AllBranchOrAll = 8,
        /// <summary>
        /// 门店(不含加盟)
        /// </summary>
        AllBranchNoJm = 9,
        /// <summary>
        /// 门店(不含代议)
        /// </summary>
        AllBranchNoDY = 23,
        /// <summary>
        /// 门店仓库不含加盟
        /// </summary>
        AllStoreNoJm = 10,
        /// <summary>
        /// 门店仓库(不含总中心)
        /// </summary>
        AllStoreNoAll,
        // Members the web pages (021) name in full; they count on from AllStoreNoAll.
        HQ,
        BRANCH,

        // Members the web pages (021) name; they count on from the last one above.
        AllBrands,
        HasNotHQ,
        AllBranchExceptStore,
        W,
        NoBranch,
        NoItem,
        BranchPlaceItem,
        供应商,
        NoStockHouse,
    }

    /// <summary>
    /// 会员状态
    /// </summary>
    public enum CardStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 挂失  挂失后可以解挂变为正常卡
        /// </summary>
        Loss = 2,
        /// <summary>
        /// 待注销
        /// </summary>
        ToVoid = 3,
        /// <summary>
        /// 黑名单
        /// </summary>
        BlackList = 4,
        /// <summary>
        /// 已注销(失效卡) 注销后无法进行该卡的任何操作,只能重新办一张新卡
        /// </summary>
        Other = 5,
        // Names the web pages (021) use for the same card_status codes: 0 正常, 2 挂失, 3 作废, 4 黑名单, 5 无效.
        Lost = 2,
        Discard = 3,
        Past = 5,
        CardNormal = 0,
        CardLost = 2,
        CardInvalid = 3,
        BlackListCard = 4,
        Frost = 2,
        Disable = 3,
        Blacklist = 4,
        Invalidauth = 5,
        Valid = 0,
        Cancel = 3,
        正常 = 0,
        挂失 = 2,
        作废 = 3,
        黑名单 = 4,
    }

    /// <summary>
    /// Scope of a stock check. Values are set explicitly, so reordering members keeps each number.
    /// </summary>
    public enum CheckRange
    {
        AllCheck = 0,
        SingleCheck = 1,
        ClsCheck = 2,
        BrandCheck = 3,

        // The name the stock-take pages (021) use for the class check.
        ClassCheck = 2,
    }
    /// <summary>
    /// 实效天数类型
    /// </summary>
    public enum DayType
    {
        /// <summary>
        /// 月同日
        /// </summary>
        EqualMonth = 0,
        /// <summary>
        /// 日同日
        /// </summary>
        EqualDate = 1,
        /// <summary>
        /// 日同日
        /// </summary>
        NearDay = 2
    }
    //0采购价1零售价2标签价3会员价4优惠活动
    public enum EnOperGrant
    {
        /// <summary>
        /// Values follow the order listed in the comment above the enum; changing a number breaks
        /// that correspondence.
        /// </summary>
        INPRICE = 0,
        SALEPRICE = 1,
        BASEPRICE = 2,
        VIPPRICE = 3,
        SCHEMEPRICE = 4
    }

    /// <summary>
    /// 日志数据类型
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// 操作日志
        /// </summary>
        Operate,
        /// <summary>
        /// 错误日志
        /// </summary>
        Error,
        /// <summary>
        /// 监控日志
        /// </summary>
        Monitor,
        // 004 writes these two kinds too; their original numbers are unknown, so they count on from Monitor.
        Warning,
        Introduction,
    }

    /// <summary>
    /// 功能号
    /// </summary>
    public enum PageType
    {
        /// <summary>
        /// 无
        /// </summary>
        NULL = 0,
        /// <summary>
        /// 商品档案
        /// </summary>
        BasItem = 1,
        /// <summary>
        /// From NULL to UCBaseCode every screen number is explicit and unique. A member added among
        /// them needs an unused number, since two members with one value compare equal.
        /// </summary>
        PXPrice = 2,
        /// <summary>
        /// 采购单
        /// </summary>
        Purchase = 3,
        /// <summary>
        /// 采购收货
        /// </summary>
        TradeAssistant = 4,
        /// <summary>
        /// 采购订单
        /// </summary>
        PurchaseOrder = 5,
        /// <summary>
        /// 采购订单执行状态查询
        /// </summary>
        PurchaseOrderState = 6,

        /// <summary>
        /// 客户档案 
        /// </summary>
        CustomerFiles = 7,

        /// <summary>
        /// 批发销售单
        /// </summary>
        Wholesale = 8,

        /// <summary>
        /// 批发订单
        /// </summary>
        WholesaleOrder = 9,

        /// <summary>
        /// 批发订单执行状态查询
        /// </summary>
        WholesaleOrderState = 10,

        CustSet = 11,

        /// <summary>
        /// 新增商品
        /// </summary>
        AddProductinfo = 12,

        /// <summary>
        /// 修改供应商 客户档案信息 
        /// </summary>
        SupCustSet = 13,
        /// <summary>
        /// 促销组合
        /// </summary>
        Promotion = 14,

         /// <summary>
        /// 手工促销组合
        /// </summary>
        ManualPromotion = 15,
        ManualPromotionqry = 16,
        stropPromotion = 17,

        /// <summary>
        /// 支票申请
        /// </summary>
        CheckNoApply = 18,
        /// <summary>
        /// 注册POS机号
        /// </summary>
        RegistePosNo = 19,

        /// <summary>
        /// 业务员档案
        /// </summary>
        SaleMan = 20,

        VipGoods = 21,  
        
        MonthTargetSet = 22,

        /// <summary>
        /// 工厂直送单 5.3.2
        /// </summary>
        Connect = 23,
        /// <summary>
        /// Values 24 to 32 run without gaps after Connect, and the groups below keep the same
        /// unbroken count up to 49.
        /// </summary>
        OutConnect=24,
        InConnect = 25,
        InFromConnect = 26,
        ToConnectIn = 27,
        DUnitConnect = 28,
        UnitConnectIn = 29,
        UnitConnectOut = 30,
        FromConnect = 31,
        ToConnect = 32,

        SendSaleGuide = 33,
        GuidePurchase = 34,

        /// <summary>
        /// 角色菜单维护
        /// </summary>
        Role = 35,
        BranchArea = 36,
        trun = 37,
        //盘点
        StockCheckSheet = 38,
        StockQuery = 39,
        //连锁配送单
        ChainDeliver = 40,
        //连锁请货单
        ChainApply = 41,
        ChainDeliOrIn = 42,
        ChainDeliQuery = 43,
        ChainDeliQueryOut = 44,
        
        // 各种结算单
        Settlement = 45,
        DXSettlement = 46,
        LYSettlement = 47,
        JoinBranchSettle = 48,

        /// <summary>
        /// 引用代码设置
        /// </summary>
        UCBaseCode = 49,

        /// <summary>
        /// MailMsg has no explicit value and follows UCBaseCode at 50, so CheckDetailsReport is 51
        /// and YPCheckDetailsReport is 52. Giving a number to any of them moves the ones after it.
        /// </summary>
        MailMsg,
        /// <summary>
        /// 盘点明细表
        /// </summary>
        CheckDetailsReport,
        /// <summary>
        /// 盘点差异明细表
        /// </summary>
        YPCheckDetailsReport,
        // Members the web pages (021) name in full; they count on from YPCheckDetailsReport.
        StockImport,
        ImportStock,
        SupplierInput,
        Oper,
        JCBranch,
        VipMarkPlanInfo_MultiSelect,
        ValueCardRecharge_Multi,
        VipMarkPlanInfo,
        VipRecharge,
        CouponTurnSetup,
        基础代码设置,
        Branch,

        // Members the web pages (021) name; they count on from the last one above.
        DepartmentArea,
        Search,
        促销设置条件,
        BcLossQue,
        GoodsReceiptBill,
        GoodsIssueBill,
        ReceivableManage,
        PaymentManage,
        PriceAdjustSingle,
        PriceAdjust,
        PriceAdjustSelect,
        ItemBarcodeQuery,
        Posmenu,
        PosCheck,
        BasicData,
        报货入库单,
        采购退货单,
        物流工作台,
    }

    /// <summary>
    /// Document states. Only New is explicit, so the rest count on from it: Save 1, Approve 2,
    /// unAgree 3, Agree 4, Stop 5. Inserting or reordering a member shifts every later value.
    /// </summary>
    public enum SheetState
    {
        New = 0,
        Save,
        Approve,
        unAgree,
        Agree,
        Stop,
        // States the web pages (021) name in full; they count on from Stop, so each keeps a value of its own.
        Saving,
        Approved,
        Agreeing,
        Agreed,
        Approving,
        Agreed1,
        Default,
        Stoped,
        制单,
        查看,
        查询,
        审核,
        添加,

        // Members the web pages (021) name; they count on from the last one above.
        Edit,
        Select,
        Add,
        物理删除,
        新建,
        复核_已通过,
        复核_批准,
        NEW,
        PASSED,
        录入,
        初始,
        BROWSE,
        Revoke,
        Cancel,
        // the pages' add and edit: an opener passes Insert / Modify (or Change), its editor compares 0 / 1 or reads Update
        Insert = New,
        Modify = Save,
        Update = Save,
        Change = Save,
        // the rebate sheet's names for a saved, unapproved sheet, a new one and an approved one: the sheet master's
        // Saving, Default and Approved
        Draft = Saving,
        Unknown = Default,
        Normal = Approved,
        // the item licence pages open their editor with ADD / MODIFY, which reads them as Insert / 1 (load the record)
        ADD = Insert,
        MODIFY = Save,
    }

    /// <summary>
    /// 引用类型
    /// </summary>
    public enum UCType
    {
        /// <summary>
        /// 用户
        /// </summary>
        User,
        /// <summary>
        /// 部门
        /// </summary>
        Position,
        /// <summary>
        /// 业务员
        /// </summary>
        Saleman,
        /// <summary>
        /// 客户
        /// </summary>
        Custom,
        /// <summary>
        /// 供应商
        /// </summary>
        Supplier = 31,
        /// <summary>
        /// 商品分类
        /// </summary>
        ItemCls = 4,
        /// <summary>
        /// 连锁片区
        /// </summary>
        BranchArea,
        /// <summary>
        /// 费用
        /// </summary>
        CostCode,
        /// <summary>
        /// 往来单位
        /// </summary>
        Handler,
        /// <summary>
        /// 通用代码
        /// </summary>
        Code,
        /// <summary>
        /// 站点
        /// </summary>
        Station,
        /// <summary>
        /// 原因
        /// </summary>
        Reason,
        /// <summary>
        /// 商品组合
        /// </summary>
        GroupItem,
        /// <summary>
        /// 往来单位
        /// </summary>
        SupplierOrCustom,
        /// <summary>
        /// 商标
        /// </summary>
        TrandMark,
        /// <summary>
        /// 支票号
        /// </summary>
        CheckNo,
        /// <summary>
        /// 门店
        /// </summary>
        Branch,
        /// <summary>
        /// 收货地址
        /// </summary>
        DeliveryAddress,
        /// <summary>
        /// 角色
        /// </summary>
        Role,

        /// <summary>
        /// 单据列表
        /// </summary>
        SheetList,
        /// <summary>
        /// 商品
        /// </summary>
        ItemNo,
        /// <summary>
        /// 门店采购组织
        /// </summary>
        BranchList,
        /// <summary>
        /// Implicit value 21, right after BranchList at 20. BaseType lists this pair the other way
        /// round (Sesion 24, BranchList 25).
        /// </summary>
        Sesion,

        /// <summary>
        /// 会员等级
        /// </summary>
        VipType,

        /// <summary>
        /// 会员分类
        /// </summary>
        VipTypeAll,

        /// <summary>
        /// 柜组
        /// </summary>
        Counter,

        /// <summary>
        /// Counting on from ItemCls = 4 gives 25 here; the implicit run ends at CRSheetList = 30.
        /// </summary>
        FeedCode,
        /// <summary>
        /// 串码
        /// </summary>
        ItemSn,

        /// <summary>
        /// 会员商品关联查询
        /// </summary>
        VipItemInfo,

        /// <summary>
        /// 拜访主题
        /// </summary>
        VisitSubject,

        /// <summary>
        /// 通用查询单据
        /// </summary>
        SheetLists,
        /// <summary>
        /// 客户拜访签到单据
        /// </summary>
        CRSheetList,

        /// <summary>
        /// Set to 32 because the implicit run ends at CRSheetList = 30 and Supplier already holds
        /// 31. Left implicit, BranchStm would be 31 and equal Supplier.
        /// </summary>
        BranchStm = 32,
        /// <summary>
        /// Continues implicitly at 33, then CustomArea 34 and VipInfo 35. All are above Supplier's
        /// 31, so no value is shared.
        /// </summary>
        CustomBranch,

        /// <summary>
        /// 片区
        /// </summary>
        CustomArea,

        /// <summary>
        /// 全部会员
        /// </summary>
        VipInfo,
        // Members the web pages (021) name in full; the item pro-code pickers take the numbers the item pages keep in memo (45-50, 75, 73, 74).
        ProCode1 = 45,
        ProCode2,
        ProCode3,
        ProCode4,
        ProCode5,
        ProCode6,
        ProCode7 = 75,
        ProCode8 = 73,
        ProCode9,
        移动支付1 = 76,
        移动支付2,
        移动支付3,
        移动支付4,
        移动支付5,
        移动支付6,
        移动支付7,
        移动支付8,
        移动支付9,
        移动支付10,

        // Further pickers the web pages (021) name; they count on from 移动支付10.
        Item_Pro_Code_7,
        Item_Pro_Code_8,
        Item_Pro_Code_9,
        Oper,
        Cust,
        Cust_new,
        Vend,
        Sale,
        ItemClass,
        BranchInfo,
        CounterClass,
        EmpInfo,
        Qualifica,
        SysAppParam,
        DepInfo,
        IRelItem,
        SupOrCus,
        ItemBrand,
        VipMarkPlan,
        LicenseType,
        StockTakeLot,
        SysfrmRole,
        SaleCode,
        StockTake,
        IPayMode,
        IncomeType,
        SerialCode,
        VipMarkPlanInfo,
        VipVisitingTheme,
        BusinessType,
        CustArea,
        MemberInfo,
        MemberInfo_new,
        VipGrade,
        VipGrade_new,
        MemberGrade,
        ColorInfo,
        SizeInfo,
        MemberTag,
        CpnType,
        CpnBag,
        ItemInfo,
        NumberScheme,
        ArtificerInfo,
        员工,
        客户,
        供应商客户,
        供应商,
        营业员,
        商品类别,
        分店区域,
        经手人,
        职务,
        代码,
        岗位,
        原因类型,
        复合商品,
        供应商或客户,
        品牌,
        盘点批号,
        角色,
        MemNO,
        会员等级,
        PLUS方案类别,
        送货人,
        分店单店选择商品库存,
        出配货方,
        入货方,
        退货入库发货方,
        Control_WebControlBaseCode_MemEmployBase,
        Control_WebControlBaseCode_Item,
        Control_WebControlBaseCode_group,
        Control_WebControlBaseCode_Branch,
        Control_BaseCodeName,
        Control_WebControlBaseCode_Usr,
        Control_WebControlBaseCode_Clerk,
        Control_WebControlBaseCode_Customer,
        ALLCustom,
        Control_WebControlBaseCode_Vendor,
        Control_WebControlBaseCode_StcClass,
        Control_WebControlBaseCode_Disty,
        Control_WebControlBaseCode_Store,
        Control_WebControlBaseCode_Emp,
        BasicCode_Worker,
        BasicCode,
        BasicCode_Counter,
        BasicCode_Rank,
        BasicCode_StlReson,
        GroupBasicCode,
        Control_WebControlBaseCode_SupplierOrCustomer,
        Control_WebControlBaseCode_Brand,
        Control_WebControlBaseCode_CertStyle,
        BasicCode_Docket,
        Control_WebControlBaseCode_Role,
        Control_WebControlBaseCode_POSTrade,
        PaymentType,
        Control_WebControlBaseCode_MemberType,
        ControlSPMemberType,
        Control_WebControlBaseCode_MemberTypeAll,
        Control_WebControl_DealType,
        Control_WebControlBaseCode_SalesMemberBase,
        Control_WebControlBaseCode_USRSubject,
        Control_WebControlBaseCode_ActiveType,
        Control_WebControlBaseCode_ActiveRange,
        BasicCode_Vendor,
        BasicCode_StcClass,
        BasicCode_Area,
        BasicCode_Region,
        BasicCode_SaleStore,
        BasicCode_SupplierUnit,
        Control_WebControlBaseCode_Peason,
        Control_WebControlBaseCode_Promotions,
        Control_WebControlBaseCode_CheckPlanDocket,
        BasicCode_Package,
        BasicCode_FlowType,
        BasicCode_Flow,
        BasicCode_FlowNode,
        BasicCode_Process,
        BasicCode_ProcessNode,
        BasicCode_Approve,
        BasicCode_ApproveNode,
        BasicCode_ApproveType,
        BasicCode_ApproveUser,
        BasicCode_ItemPlace,
        PlusSchemeList,
        Control_WebControlBaseCode_GiftPackage,
        BranchBase,
        WholesaleSaleCust,
        ByCondWholesaleSaleCust,
        BRANCHNO,
        ITEMPLACE_CLS,
        当前经办人,
        当前收单员,
        当前仓库,
        当前分店区域,
        StoreHouse,
        UndistributedStore,
        Office,
        UnOffice,
    }
}
