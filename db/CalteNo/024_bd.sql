-- 024_EVMETORISHOP4, base archives (BD*/PC* business classes of EVMETOR.ISHOP4.BLL): items, branches, classes,
-- brands, base codes, suppliers, payment codes and branch areas, with the columns of their entities in 016
-- (and the few the MODEL classes add). t_bd_item_info, t_bd_branch_info and t_pc_branch_price are created by
-- 004_eshop_monitor.sql (022_webapi.sql adds the branch entity's columns): the
-- columns still missing are added here.

ALTER TABLE t_bd_item_info ADD item_subno varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD item_subname varchar(60) NULL;
ALTER TABLE t_bd_item_info ADD item_clsno varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD item_brand varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD item_brandname varchar(60) NULL;
ALTER TABLE t_bd_item_info ADD unit_no varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD item_size varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD combine_sta varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD measure_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD status varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD sale_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD display_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD po_cycle int NULL;
ALTER TABLE t_bd_item_info ADD so_cycle int NULL;
ALTER TABLE t_bd_item_info ADD automin_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD en_gift varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD change_price varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD en_dis varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD branch_price varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD item_com varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD purchase_tax numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD sale_tax numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD purchase_spec numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD shipment_spec numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD item_supcust varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD main_supcust varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD item_sup_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD sup_rate numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD item_stock varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD build_date datetime NULL;
ALTER TABLE t_bd_item_info ADD modify_date datetime NULL;
ALTER TABLE t_bd_item_info ADD stop_date datetime NULL;
ALTER TABLE t_bd_item_info ADD abc varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD item_rem varchar(200) NULL;
ALTER TABLE t_bd_item_info ADD sale_min_price numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD vip_acc_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD vip_acc_num numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD dpfm_type varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD return_rate numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD update_date varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code1 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code2 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code3 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code4 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code5 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code6 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code7 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code8 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD pro_code9 varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD valid_days numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD product_area varchar(200) NULL;
ALTER TABLE t_bd_item_info ADD memo varchar(200) NULL;
ALTER TABLE t_bd_item_info ADD item_picture varchar(200) NULL;
ALTER TABLE t_bd_item_info ADD picture_type varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD new_oper_id varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD modify_oper_id varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD base_sn_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD com_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD used_days int NULL;
ALTER TABLE t_bd_item_info ADD try_flag varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD stock_type varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD not_sale_days int NULL;
ALTER TABLE t_bd_item_info ADD package_ratio int NULL;
ALTER TABLE t_bd_item_info ADD item_day_clear varchar(40) NULL;
ALTER TABLE t_bd_item_info ADD item_englishname varchar(60) NULL;
ALTER TABLE t_bd_item_info ADD net_flag varchar(40) NULL;

-- batch item changes (ItemUpDateBll) also set these
ALTER TABLE t_bd_item_info ADD promote_flag varchar(1) NULL;
ALTER TABLE t_bd_item_info ADD comb_rate numeric(16, 4) NULL;
ALTER TABLE t_bd_item_info ADD first_remind int NULL;
ALTER TABLE t_bd_item_info ADD second_remind int NULL;
ALTER TABLE t_bd_item_info ADD third_remind int NULL;
ALTER TABLE t_bd_item_info ADD is_focus varchar(1) NULL;
ALTER TABLE t_bd_item_info ADD vip_mark_percentage varchar(1) NULL;

ALTER TABLE t_bd_branch_info ADD branch_zno varchar(60) NULL;
ALTER TABLE t_bd_branch_info ADD oper_num int NULL;
ALTER TABLE t_bd_branch_info ADD channel_fee numeric(16, 4) NULL;
ALTER TABLE t_bd_branch_info ADD ubranch_type varchar(40) NULL;
ALTER TABLE t_bd_branch_info ADD other1 varchar(40) NULL;
ALTER TABLE t_bd_branch_info ADD other2 varchar(40) NULL;
ALTER TABLE t_bd_branch_info ADD other3 varchar(40) NULL;
ALTER TABLE t_bd_branch_info ADD other4 varchar(40) NULL;
ALTER TABLE t_bd_branch_info ADD other5 varchar(40) NULL;

CREATE TABLE t_bd_item_cls (
    item_clsno         varchar(40) NOT NULL,
    item_clsname       varchar(60) NULL,
    item_flag          varchar(40) NULL,
    cls_parent         varchar(40) NULL,
    display_flag       varchar(40) NULL,
    return_rate        numeric(16, 4) NULL,
    comp_rate          numeric(16, 4) NOT NULL DEFAULT 0,
    trans_flag         varchar(40) NULL,
    net_flag           varchar(40) NULL,
    CONSTRAINT PK_t_bd_item_cls PRIMARY KEY (item_clsno)
);

CREATE TABLE t_bd_item_brand (
    item_brand         varchar(40) NOT NULL,
    item_brandname     varchar(60) NULL,
    item_flag          varchar(40) NULL,
    brand_parent       varchar(40) NULL,
    display_flag       varchar(40) NULL,
    return_rate        numeric(16, 4) NULL,
    comp_rate          numeric(16, 4) NOT NULL DEFAULT 0,
    trans_flag         varchar(40) NULL,
    licence_type       varchar(40) NULL,
    net_flag           varchar(40) NULL,
    CONSTRAINT PK_t_bd_item_brand PRIMARY KEY (item_brand)
);

CREATE TABLE t_bd_base_code (
    type_no            varchar(40) NOT NULL,
    code_id            varchar(40) NOT NULL,
    code_name          varchar(60) NULL,
    english_name       varchar(60) NULL,
    code_type          varchar(40) NULL,
    memo               varchar(200) NULL,
    CONSTRAINT PK_t_bd_base_code PRIMARY KEY (type_no, code_id)
);

CREATE TABLE t_bd_basecode_type (
    type_no            varchar(40) NOT NULL,
    type_name          varchar(60) NULL,
    use_flag           varchar(40) NULL,
    CONSTRAINT PK_t_bd_basecode_type PRIMARY KEY (type_no)
);

CREATE TABLE t_bd_supcust_info (
    supcust_no         varchar(40) NOT NULL,
    supcust_flag       varchar(40) NULL,
    sup_name           varchar(60) NULL,
    region_no          varchar(40) NULL,
    sup_type           varchar(40) NULL,
    sup_man            varchar(40) NULL,
    sup_addr           varchar(200) NULL,
    zip                varchar(40) NULL,
    sup_email          varchar(40) NULL,
    sup_tel            varchar(40) NULL,
    sup_fax            varchar(40) NULL,
    sup_acct_back      varchar(40) NULL,
    sup_acct_no        varchar(40) NULL,
    sup_tax_no         varchar(40) NULL,
    sup_acct_name      varchar(60) NULL,
    display_flag       varchar(40) NULL,
    check_out_flag     varchar(40) NULL,
    check_out_date     numeric(16, 4) NULL,
    check_out_day      numeric(16, 4) NULL,
    credit_amt         numeric(16, 4) NULL,
    sub_no             varchar(40) NULL,
    pay_flag           varchar(40) NULL,
    order_flag         varchar(40) NULL,
    purchase_day       int NULL,
    po_cycle           int NULL,
    acc_level          varchar(40) NULL,
    reg_type           varchar(40) NULL,
    oper_id            varchar(40) NULL,
    purchase_week      varchar(40) NULL,
    sale_way           varchar(40) NULL,
    shopcard           varchar(40) NULL,
    modify_date        datetime NULL,
    settle_branch      varchar(40) NULL,
    com_flag           varchar(40) NULL,
    mobile             varchar(40) NULL,
    discount           numeric(16, 4) NOT NULL DEFAULT 1,
    trans_flag         varchar(40) NULL,
    vip_card_id        varchar(40) NULL,
    memo               varchar(200) NULL,
    supcust_clsno      varchar(40) NULL,
    other1             varchar(40) NULL,
    other2             varchar(40) NULL,
    other3             varchar(40) NULL,
    backup_amt         numeric(16, 4) NULL,
    branch_grant       varchar(200) NULL,
    vip_bind_type      varchar(40) NULL,
    shop_card_picture  varchar(200) NULL,
    sup_accno_picture  varchar(200) NULL,
    CONSTRAINT PK_t_bd_supcust_info PRIMARY KEY (supcust_no)
);

CREATE TABLE t_bd_supcust_item (
    item_no            varchar(40) NOT NULL,
    supcust_no         varchar(40) NOT NULL,
    appointed_price    numeric(16, 4) NULL,
    top_price          numeric(16, 4) NULL,
    bottom_price       numeric(16, 4) NULL,
    last_price         numeric(16, 4) NULL,
    sale_way           varchar(40) NULL,
    contract_date      datetime NULL,
    memo               varchar(200) NULL,
    other1             varchar(40) NULL,
    other2             varchar(40) NULL,
    other3             varchar(40) NULL,
    num1               numeric(16, 4) NULL,
    num2               numeric(16, 4) NULL,
    num3               numeric(16, 4) NULL,
    direct_flag        varchar(40) NULL,
    default_flag       varchar(40) NULL,
    supcust_flag       varchar(40) NULL,
    CONSTRAINT PK_t_bd_supcust_item PRIMARY KEY (supcust_no, item_no)
);

CREATE TABLE t_bd_payment_info (
    pay_way            varchar(40) NOT NULL,
    pay_flag           varchar(40) NOT NULL,
    pay_name           varchar(60) NULL,
    rate               numeric(16, 4) NULL,
    default_amt        numeric(16, 4) NULL,
    acc_flag           varchar(40) NULL,
    jf_flag            varchar(40) NULL,
    jk_flag            varchar(40) NULL,
    pay_memo           varchar(200) NULL,
    open_drawer_flag   varchar(40) NULL,
    virtual_flag       varchar(40) NULL,
    CONSTRAINT PK_t_bd_payment_info PRIMARY KEY (pay_way, pay_flag)
);

CREATE TABLE t_bd_branch_area (
    branch_clsno       varchar(40) NOT NULL,
    branch_clsname     varchar(60) NULL,
    branch_flag        varchar(40) NULL,
    branch_cls_parent  varchar(40) NULL,
    branch_display_flag varchar(40) NULL,
    CONSTRAINT PK_t_bd_branch_area PRIMARY KEY (branch_clsno)
);

CREATE TABLE t_bd_item_barcode (
    item_no            varchar(40) NOT NULL,
    item_barcode       varchar(40) NOT NULL,
    modify_date        datetime NULL,
    CONSTRAINT PK_t_bd_item_barcode PRIMARY KEY (item_no, item_barcode)
);

CREATE TABLE t_bd_item_combsplit (
    comb_item_no       varchar(40) NOT NULL,
    item_no            varchar(40) NOT NULL,
    item_qty           numeric(16, 4) NULL,
    memo               varchar(200) NULL,
    relation_px        varchar(40) NULL,
    CONSTRAINT PK_t_bd_item_combsplit PRIMARY KEY (comb_item_no, item_no)
);

CREATE TABLE t_bd_supcust_cls (
    supcust_clsno        varchar(40) NOT NULL,
    supcust_clsname      varchar(60) NULL,
    supcust_flag         varchar(40) NOT NULL,
    supcust_cls_parent   varchar(40) NULL,
    supcust_display_flag varchar(40) NULL,
    supcust_comp_rate    numeric(16, 4) NULL,
    CONSTRAINT PK_t_bd_supcust_cls PRIMARY KEY (supcust_clsno, supcust_flag)
);

CREATE TABLE t_bd_delivery_staff_area (
    delivery_staff_id  varchar(40) NOT NULL,
    area_id            varchar(40) NOT NULL,
    CONSTRAINT PK_t_bd_delivery_staff_area PRIMARY KEY (delivery_staff_id, area_id)
);

CREATE TABLE t_pc_branch_price_extend (
    branch_no            varchar(40) NOT NULL,
    item_no              varchar(40) NOT NULL,
    IsNotCalcCommission  varchar(1) NULL,
    memo                 varchar(200) NULL,
    dm_max_vol           numeric(16, 4) NULL,
    dm_min_vol           numeric(16, 4) NULL,
    dm_memo              varchar(200) NULL,
    sale_max_price       numeric(16, 4) NULL,
    sale_min_price       numeric(16, 4) NULL,
    price_memo           varchar(200) NULL,
    CONSTRAINT PK_t_pc_branch_price_extend PRIMARY KEY (branch_no, item_no)
);

CREATE TABLE t_bd_item_place (
    place_no           varchar(40) NOT NULL PRIMARY KEY,
    place_name         varchar(60) NULL,
    parent_place       varchar(40) NULL,
    status             varchar(1) NULL,
    place_desc         varchar(200) NULL,
    branch_no          varchar(40) NULL
);

CREATE TABLE t_bd_place_item_info (
    place_no           varchar(40) NOT NULL,
    item_no            varchar(40) NOT NULL,
    branch_no          varchar(40) NULL,
    CONSTRAINT PK_t_bd_place_item_info PRIMARY KEY (place_no, item_no)
);

CREATE TABLE t_bd_item_tax (
    item_no            varchar(40) NOT NULL PRIMARY KEY,
    tax_no             varchar(40) NULL,
    oper_date          datetime NULL
);

CREATE TABLE t_bd_licence_type (
    type_no            varchar(40) NOT NULL PRIMARY KEY,
    type_name          varchar(60) NULL,
    memo               varchar(200) NULL
);

CREATE TABLE t_bd_item_multi_unit (
    item_no            varchar(40) NOT NULL,
    item_unit          varchar(40) NULL,
    unit_id            varchar(40) NOT NULL,
    unit_name          varchar(60) NULL,
    memo               varchar(200) NULL,
    CONSTRAINT PK_t_bd_item_multi_unit PRIMARY KEY (item_no, unit_id)
);

CREATE TABLE t_bd_technician_info (
    technician_no      varchar(40) NOT NULL PRIMARY KEY,
    technician_name    varchar(60) NULL,
    branch_no          varchar(40) NULL,
    mobile             varchar(40) NULL,
    sex                varchar(40) NULL,
    job                varchar(40) NULL,
    grade              varchar(40) NULL,
    deduct_amt         numeric(16, 4) NOT NULL DEFAULT 0,
    memo               varchar(200) NULL,
    technician_pic     varchar(200) NULL,
    evaluate_num_avg   numeric(16, 4) NULL
);

CREATE TABLE t_bd_item_setup (
    item_no            varchar(40) NOT NULL PRIMARY KEY,
    item_subno         varchar(40) NULL,
    item_name          varchar(60) NULL,
    item_subname       varchar(60) NULL,
    item_clsno         varchar(40) NULL,
    item_brand         varchar(40) NULL,
    item_brandname     varchar(60) NULL,
    combine_sta        varchar(40) NULL,
    item_rem           varchar(200) NULL,
    unit_no            varchar(40) NULL,
    item_size          varchar(40) NULL,
    main_supcust       varchar(40) NULL,
    item_stock         varchar(40) NULL,
    branch_price       varchar(40) NULL,
    change_price       varchar(40) NULL,
    promote_flag       varchar(40) NULL,
    vip_acc_flag       varchar(40) NULL,
    en_dis             varchar(40) NULL,
    status             varchar(40) NULL,
    en_gift            varchar(40) NULL,
    dpfm_type          varchar(40) NULL,
    price              numeric(16, 4) NULL,
    sale_price         numeric(16, 4) NULL,
    base_price         numeric(16, 4) NULL,
    vip_price          numeric(16, 4) NULL,
    sale_min_price     numeric(16, 4) NULL,
    trans_price        numeric(16, 4) NULL,
    purchase_tax       numeric(16, 4) NULL,
    sale_tax           numeric(16, 4) NULL,
    return_rate        numeric(16, 4) NULL,
    po_cycle           int NULL
);

-- copies of items taken before a batch change (ItemUpDateBll.CopyItem)
CREATE TABLE t_bd_item_info_bak (
    bak_date           datetime NOT NULL,
    item_no            varchar(40) NOT NULL,
    item_name          varchar(60) NULL,
    item_clsno         varchar(40) NULL,
    item_brand         varchar(40) NULL,
    main_supcust       varchar(40) NULL,
    price              numeric(16, 4) NULL,
    sale_price         numeric(16, 4) NULL,
    vip_price          numeric(16, 4) NULL,
    base_price         numeric(16, 4) NULL,
    sale_flag          varchar(40) NULL
);

CREATE TABLE t_bd_item_update_flow (
    flow_no            numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    old_itemno         varchar(40) NULL,
    new_itemno         varchar(40) NULL,
    item_name          varchar(60) NULL,
    oper_date          datetime NULL,
    oper_id            varchar(40) NULL,
    flag               varchar(1) NULL,
    type               varchar(1) NULL,
    memo               varchar(200) NULL,
    com_flag           varchar(1) NULL
);

CREATE TABLE t_bd_item_cls_weixin (
    item_clsno         varchar(40) NOT NULL PRIMARY KEY,
    item_clsname       varchar(60) NULL
);

CREATE TABLE t_bd_item_info_weixin (
    item_no            varchar(40) NOT NULL PRIMARY KEY,
    item_clsno         varchar(40) NULL,
    item_name          varchar(60) NULL,
    unit_no            varchar(40) NULL,
    price              numeric(16, 4) NULL,
    dish_desc          varchar(500) NULL,
    big_pic            varchar(200) NULL,
    small_pic          varchar(200) NULL,
    stopflag           int NULL
);

CREATE TABLE t_bd_branch_info_weixin (
    branch_no          varchar(40) NOT NULL PRIMARY KEY,
    branch_name        varchar(60) NULL,
    branch_address     varchar(200) NULL,
    descinfo           varchar(500) NULL,
    Tel                varchar(40) NULL,
    longitude          numeric(16, 6) NULL,
    latitude           numeric(16, 6) NULL,
    provice            varchar(40) NULL,
    city               varchar(40) NULL,
    saletime           varchar(60) NULL
);

CREATE TABLE t_bd_item_cls_yz (
    item_clsno         varchar(40) NOT NULL PRIMARY KEY,
    item_clsname       varchar(60) NULL,
    cls_parent         varchar(40) NULL,
    is_parent          varchar(1) NULL
);

CREATE TABLE t_bd_item_info_yz (
    flow_id            numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    item_no            varchar(40) NOT NULL,
    item_name          varchar(60) NULL,
    item_rem           varchar(200) NULL,
    item_size          varchar(40) NULL,
    item_clsno         varchar(40) NULL,
    unit_no            varchar(40) NULL,
    price              numeric(16, 4) NULL,
    orgi_price         varchar(40) NULL,
    saleflag           varchar(1) NULL,
    stock_qty          numeric(16, 4) NULL,
    memo               varchar(500) NULL,
    num_iid            numeric(18, 0) NULL,
    upflag             varchar(1) NULL
);

-- Stock by store (and by batch) that the item, branch and price look-ups read.
CREATE TABLE t_im_branch_stock (
    item_no            varchar(40) NOT NULL,
    branch_no          varchar(40) NOT NULL,
    stock_qty          numeric(16, 4) NULL,
    route_qty          numeric(16, 4) NULL,
    avg_cost           numeric(16, 4) NULL,
    cost_amt           numeric(16, 4) NULL,
    last_inprice       numeric(16, 4) NULL,
    last_baseprice     numeric(16, 4) NULL,
    min_qty            numeric(16, 4) NOT NULL DEFAULT 0,
    max_qty            numeric(16, 4) NOT NULL DEFAULT 0,
    acc_qty            numeric(16, 4) NULL,
    oper_date          datetime NULL,
    com_flag           varchar(1) NULL,
    CONSTRAINT PK_t_im_branch_stock PRIMARY KEY (branch_no, item_no)
);

CREATE TABLE t_im_barcode_stock (
    item_no            varchar(40) NOT NULL,
    branch_no          varchar(40) NOT NULL,
    item_barcode       varchar(40) NOT NULL,
    stock_qty          numeric(16, 4) NULL,
    valid_date         datetime NULL,
    produce_date       datetime NULL,
    preStock_Qty       numeric(16, 4) NULL,
    CONSTRAINT PK_t_im_barcode_stock PRIMARY KEY (branch_no, item_no, item_barcode)
);

-- 储值连锁 setting of each branch (BDBranchInfoBll.Get/AddOrUpdateSavChainSetting; model t_rm_vip_areaset).
CREATE TABLE t_rm_vip_areaset (
    branch_no          varchar(40) NOT NULL PRIMARY KEY,
    area_no            varchar(40) NULL,
    chain_mode         varchar(1) NULL,
    oper_id            varchar(40) NULL
);

-- print settings of items (BDItemInfoBll.UpdateItemPrintInfoList): label and kitchen printers, "1" prints.
CREATE TABLE t_bd_item_print_info (
    item_no            varchar(40) NOT NULL PRIMARY KEY,
    Label_print        varchar(1) NULL,
    Kitchen_print1     varchar(1) NULL,
    Kitchen_print2     varchar(1) NULL,
    Kitchen_print3     varchar(1) NULL,
    Kitchen_print4     varchar(1) NULL
);

-- 混售商品成分 (BDItemElementBll): element shares of a mixed-sale item, for all branches (ALL) or one branch.
CREATE TABLE t_bd_item_element (
    comb_item_no       varchar(40) NOT NULL,
    item_no            varchar(40) NOT NULL,
    branch_no          varchar(40) NOT NULL,
    item_qty           numeric(16, 4) NULL,
    CONSTRAINT PK_t_bd_item_element PRIMARY KEY (comb_item_no, branch_no, item_no)
);

-- Start rows: the head office's store, a branch with its store, two areas, item classes and brands, the
-- base code types and some codes, the usual payment codes, a supplier and three items.
UPDATE t_bd_branch_info SET branch_clsno = '01', display_flag = '1', IsClose = '0', isBranchPay = '0' WHERE branch_no = '0000';
INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, display_flag, IsClose, isBranchPay, branch_header) VALUES ('000001', '总部仓库', '0', '01', '1', '0', '0', '0000');
INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, display_flag, IsClose, isBranchPay, branch_header) VALUES ('0001', '一号店', '1', '0101', '1', '0', '0', '0000');
INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, display_flag, IsClose, isBranchPay, branch_header) VALUES ('000101', '一号店仓库', '1', '0101', '1', '0', '0', '0001');

INSERT INTO t_bd_branch_area (branch_clsno, branch_clsname, branch_flag, branch_cls_parent, branch_display_flag) VALUES ('01', '华东区', 'B', '', '1');
INSERT INTO t_bd_branch_area (branch_clsno, branch_clsname, branch_flag, branch_cls_parent, branch_display_flag) VALUES ('0101', '上海', 'B', '01', '1');

INSERT INTO t_bd_item_cls (item_clsno, item_clsname, item_flag, cls_parent, display_flag, comp_rate) VALUES ('01', '食品', '0', '', '1', 0);
INSERT INTO t_bd_item_cls (item_clsno, item_clsname, item_flag, cls_parent, display_flag, comp_rate) VALUES ('0101', '饮料', '0', '01', '1', 0);
INSERT INTO t_bd_item_cls (item_clsno, item_clsname, item_flag, cls_parent, display_flag, comp_rate) VALUES ('02', '日用品', '0', '', '1', 0);

INSERT INTO t_bd_item_brand (item_brand, item_brandname, item_flag, brand_parent, display_flag) VALUES ('01', '自有品牌', '0', '', '1');
INSERT INTO t_bd_item_brand (item_brand, item_brandname, item_flag, brand_parent, display_flag) VALUES ('02', '通用品牌', '0', '', '1');

INSERT INTO t_bd_basecode_type (type_no, type_name, use_flag) VALUES ('S8', '年份', '1');
INSERT INTO t_bd_basecode_type (type_no, type_name, use_flag) VALUES ('S9', '季节', '1');
INSERT INTO t_bd_basecode_type (type_no, type_name, use_flag) VALUES ('SW', '经营方式', '1');
INSERT INTO t_bd_basecode_type (type_no, type_name, use_flag) VALUES ('CT', '客户类型', '1');
INSERT INTO t_bd_basecode_type (type_no, type_name, use_flag) VALUES ('JC', '计次类型', '1');
INSERT INTO t_bd_basecode_type (type_no, type_name, use_flag) VALUES ('GC', '礼券类型', '1');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('S8', '01', '2026');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('S9', '01', '春季');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('S9', '02', '夏季');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('SW', 'A', '购销');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('SW', 'B', '代销');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('SW', 'C', '联营');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('CT', '01', '普通客户');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('JC', '01', '洗护计次');
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('GC', '01', '通用礼券');

INSERT INTO t_bd_payment_info (pay_way, pay_flag, pay_name, rate, default_amt, acc_flag, jf_flag, jk_flag, pay_memo) VALUES ('RMB', '0', '人民币', 1, 0, '1', '1', '1', '系统默认');
INSERT INTO t_bd_payment_info (pay_way, pay_flag, pay_name, rate, default_amt, acc_flag, jf_flag, jk_flag, pay_memo) VALUES ('CRD', '0', '银行卡', 1, 0, '1', '1', '1', '系统默认');
INSERT INTO t_bd_payment_info (pay_way, pay_flag, pay_name, rate, default_amt, acc_flag, jf_flag, jk_flag, pay_memo) VALUES ('SAV', '0', '储值卡', 1, 0, '0', '0', '0', '系统默认');
INSERT INTO t_bd_payment_info (pay_way, pay_flag, pay_name, rate, default_amt, acc_flag, jf_flag, jk_flag, pay_memo) VALUES ('01', '1', '其他收入', 1, 0, '1', '0', '0', '');
INSERT INTO t_bd_payment_info (pay_way, pay_flag, pay_name, rate, default_amt, acc_flag, jf_flag, jk_flag, pay_memo) VALUES ('XJ', '2', '现金', 1, 0, '1', '0', '0', '');

INSERT INTO t_bd_supcust_info (supcust_no, supcust_flag, sup_name, region_no, display_flag, sale_way, discount) VALUES ('0001', 'S', '默认供应商', '', '1', 'A', 1);

INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, item_size, price, base_price, sale_price, vip_price, combine_sta, measure_flag, status, sale_flag, display_flag, item_stock, main_supcust, purchase_spec, package_ratio, build_date) VALUES ('690000000001', '1', '矿泉水', '0101', '01', '瓶', '550ml', 1, 1.5, 2, 1.8, '0', '0', '1', '0', '1', '1', '0001', 24, 1, GETDATE());
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, item_size, price, base_price, sale_price, vip_price, combine_sta, measure_flag, status, sale_flag, display_flag, item_stock, main_supcust, purchase_spec, package_ratio, build_date) VALUES ('690000000002', '2', '牙刷', '02', '02', '支', '', 3, 4, 6, 5.5, '0', '0', '1', '0', '1', '1', '0001', 12, 1, GETDATE());
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, item_size, price, base_price, sale_price, vip_price, combine_sta, measure_flag, status, sale_flag, display_flag, item_stock, main_supcust, purchase_spec, package_ratio, build_date) VALUES ('690000000003', '3', '苹果', '01', '01', 'kg', '', 6, 8, 10, 9, '0', '1', '1', '2', '1', '1', '0001', 1, 1, GETDATE());
INSERT INTO t_bd_item_barcode (item_no, item_barcode, modify_date) VALUES ('690000000001', '6900000000018', GETDATE());
INSERT INTO t_pc_branch_price (branch_no, item_no, supcust_no, price, base_price, sale_price, vip_price, sale_flag) VALUES ('0001', '690000000001', '0001', 1, 1.5, 2, 1.8, '0');
INSERT INTO t_pc_branch_price (branch_no, item_no, supcust_no, price, base_price, sale_price, vip_price, sale_flag) VALUES ('0001', '690000000002', '0001', 3, 4, 6, 5.5, '1');
INSERT INTO t_bd_supcust_cls (supcust_clsno, supcust_clsname, supcust_flag, supcust_cls_parent, supcust_display_flag) VALUES ('09', '本地', 'S', '', '1');
INSERT INTO t_bd_supcust_cls (supcust_clsno, supcust_clsname, supcust_flag, supcust_cls_parent, supcust_display_flag) VALUES ('01', '城区', 'C', '', '1');
INSERT INTO t_im_branch_stock (item_no, branch_no, stock_qty, avg_cost, min_qty, max_qty, oper_date) VALUES ('690000000001', '000101', 48, 1, 0, 0, GETDATE());
