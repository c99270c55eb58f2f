-- 024 (EVMETOR.ISHOP4) sheets and reports: purchase, stock, wholesale, finance, YouZan orders, stocktakes, stock-and-sales
-- balances, sales targets, branch sales rank, on-line logins, phone shop pictures, tax ticket settings.
-- Columns follow 016's entities and the SQL of the BLLs in 024_EVMETORISHOP4/src/BLL.

-- 采购单据 (PO ...)
CREATE TABLE t_pm_sheet_master (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    db_no          varchar(1)     NULL,
    branch_no      varchar(20)    NULL,
    d_branch_no    varchar(20)    NULL,
    voucher_no     varchar(20)    NULL,
    supcust_no     varchar(20)    NULL,
    coin_no        varchar(10)    NULL,
    pay_way        varchar(10)    NULL,
    pay_date       datetime       NULL,
    order_amt      numeric(16, 4) NULL,
    sheet_amt      numeric(16, 4) NULL,
    order_man      varchar(20)    NULL,
    order_status   varchar(1)     NULL DEFAULT '0',
    approve_flag   varchar(1)     NULL DEFAULT '0',
    confirm_man    varchar(20)    NULL,
    work_date      datetime       NULL,
    valid_date     datetime       NULL,
    acct_flag      varchar(1)     NULL,
    com_flag       varchar(1)     NULL,
    in_flag        varchar(1)     NULL,
    trans_flag     varchar(1)     NULL,
    order_paid     numeric(16, 4) NULL,
    sale_way       varchar(1)     NULL,
    paid_amt       numeric(16, 4) NULL,
    audit_status   varchar(1)     NULL DEFAULT '0',
    is_syn         int            NULL DEFAULT 0,
    syn_msg        varchar(200)   NULL,
    k3_no          varchar(40)    NULL,
    modified_id    varchar(20)    NULL,
    modified_date  datetime       NULL,
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    branch_flag    varchar(20)    NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0,
    time_stamp     timestamp   NULL
);

-- 库存单据 (DO 配送出库, DI 配送收货, DY 分店要货申请 ...)
CREATE TABLE t_im_sheet_master (
    sheet_no        varchar(20)    NOT NULL PRIMARY KEY,
    trans_no        varchar(4)     NULL,
    db_no           varchar(1)     NULL,
    branch_no       varchar(20)    NULL,
    d_branch_no     varchar(20)    NULL,
    voucher_no      varchar(20)    NULL,
    supcust_no      varchar(20)    NULL,
    coin_no         varchar(10)    NULL,
    pay_way         varchar(10)    NULL,
    dept_id         varchar(20)    NULL,
    dept_flag       varchar(1)     NULL,
    sheet_amt       numeric(16, 4) NULL,
    order_man       varchar(20)    NULL,
    order_status    varchar(1)     NULL DEFAULT '0',
    approve_flag    varchar(1)     NULL DEFAULT '0',
    confirm_man     varchar(20)    NULL,
    work_date       datetime       NULL,
    com_flag        varchar(1)     NULL DEFAULT '0',
    in_flag         varchar(1)     NULL,
    other_appr_flag varchar(1)     NULL,
    other_appr_man  varchar(20)    NULL,
    sale_way        varchar(1)     NULL,
    reverse_flag    varchar(1)     NULL,
    reverse_sheet   varchar(20)    NULL,
    direct_flag     varchar(1)     NULL,
    trans_flag      varchar(1)     NULL,
    acct_flag       varchar(1)     NULL,
    other1          varchar(40)    NULL,
    other2          varchar(40)    NULL,
    other3          varchar(40)    NULL,
    area_appr_flag  varchar(1)     NULL,
    area_appr_man   varchar(20)    NULL,
    reason_no       varchar(20)    NULL,
    md_flag         varchar(1)     NULL,
    audit_status    varchar(1)     NULL DEFAULT '0',
    check_flag      varchar(1)     NULL,
    oper_id         varchar(20)    NULL,
    oper_date       datetime       NULL,
    branch_flag     varchar(20)    NULL,
    memo            varchar(200)   NULL,
    print_num       int            NULL DEFAULT 0,
    time_stamp      timestamp   NULL
);

ALTER TABLE t_im_sheet_detail ADD row_id numeric(16, 4) NULL;
ALTER TABLE t_im_sheet_detail ADD order_qty numeric(16, 4) NULL;
ALTER TABLE t_im_sheet_detail ADD large_qty numeric(16, 4) NULL;
ALTER TABLE t_im_sheet_detail ADD orgi_price numeric(16, 4) NULL;
ALTER TABLE t_im_sheet_detail ADD valid_price numeric(16, 4) NULL;
ALTER TABLE t_im_sheet_detail ADD sub_amt numeric(16, 4) NULL;
ALTER TABLE t_im_sheet_detail ADD sale_price numeric(16, 4) NULL;
ALTER TABLE t_im_sheet_detail ADD tax numeric(16, 4) NULL;
ALTER TABLE t_im_sheet_detail ADD other1 varchar(40) NULL;
ALTER TABLE t_im_sheet_detail ADD memo varchar(200) NULL;

-- 批发单据 (SO 批发订单 ...)
CREATE TABLE t_wm_sheet_master (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    db_no          varchar(1)     NULL,
    branch_no      varchar(20)    NULL,
    voucher_no     varchar(20)    NULL,
    supcust_no     varchar(20)    NULL,
    pay_way        varchar(10)    NULL,
    discount       numeric(16, 4) NULL,
    coin_no        varchar(10)    NULL,
    sheet_amt      numeric(16, 4) NULL,
    paid_amt       numeric(16, 4) NULL,
    order_man      varchar(20)    NULL,
    order_status   varchar(1)     NULL DEFAULT '0',
    approve_flag   varchar(1)     NULL DEFAULT '0',
    confirm_man    varchar(20)    NULL,
    work_date      datetime       NULL,
    valid_date     datetime       NULL,
    com_flag       varchar(1)     NULL,
    audit_status   varchar(1)     NULL DEFAULT '0',
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    branch_flag    varchar(20)    NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0,
    time_stamp     timestamp   NULL
);

-- 组合拆零单
CREATE TABLE t_im_comb_split_master (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    item_no        varchar(40)    NULL,
    qty            numeric(16, 4) NULL,
    price          numeric(16, 4) NULL,
    cs_flag        varchar(1)     NULL,
    db_no          varchar(1)     NULL,
    valid_date     datetime       NULL,
    produce_date   datetime       NULL,
    item_barcode   varchar(40)    NULL,
    dept_id        varchar(20)    NULL,
    com_flag       varchar(1)     NULL,
    approve_flag   varchar(1)     NULL DEFAULT '0',
    order_status   varchar(1)     NULL DEFAULT '0',
    confirm_man    varchar(20)    NULL,
    work_date      datetime       NULL,
    sheet_amt      numeric(16, 4) NULL,
    branch_no      varchar(20)    NULL,
    confirmFlag    varchar(1)     NULL,
    audit_status   varchar(1)     NULL DEFAULT '0',
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    branch_flag    varchar(20)    NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0,
    time_stamp     timestamp   NULL
);

ALTER TABLE t_im_comb_split_detail ADD row_id numeric(16, 4) NULL;
ALTER TABLE t_im_comb_split_detail ADD item_barcode varchar(40) NULL;
ALTER TABLE t_im_comb_split_detail ADD produce_date datetime NULL;
ALTER TABLE t_im_comb_split_detail ADD qty numeric(16, 4) NULL;
ALTER TABLE t_im_comb_split_detail ADD price numeric(16, 4) NULL;
ALTER TABLE t_im_comb_split_detail ADD valid_date datetime NULL;
ALTER TABLE t_im_comb_split_detail ADD memo varchar(200) NULL;
ALTER TABLE t_im_comb_split_detail ADD hide_qty numeric(16, 4) NULL;

-- 存量指标
CREATE TABLE t_im_stock_target (
    branch_no      varchar(20)    NOT NULL,
    item_no        varchar(40)    NOT NULL,
    place_no       varchar(20)    NOT NULL DEFAULT '',
    min_qty        numeric(16, 4) NULL,
    max_qty        numeric(16, 4) NULL,
    display_flag   varchar(1)     NULL,
    CONSTRAINT PK_t_im_stock_target PRIMARY KEY (branch_no, item_no, place_no)
);

-- 盘点批号 and the stock it starts from
CREATE TABLE t_im_check_init (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    oper_range     varchar(1)     NULL,
    branch_no      varchar(20)    NULL,
    check_cls      varchar(255)   NULL,
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    confirm_man    varchar(20)    NULL,
    work_date      datetime       NULL,
    audit_status   varchar(1)     NULL DEFAULT '0',
    approve_flag   varchar(1)     NULL DEFAULT '0',
    start_time     datetime       NULL,
    end_time       datetime       NULL,
    sheet_amt      numeric(16, 4) NULL,
    branch_flag    varchar(20)    NULL,
    com_flag       varchar(1)     NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0,
    time_stamp     timestamp   NULL
);

CREATE TABLE t_im_check_bak (
    sheet_no       varchar(20)    NOT NULL,
    branch_no      varchar(20)    NOT NULL,
    item_no        varchar(40)    NOT NULL,
    stock_qty      numeric(16, 4) NULL,
    cost_price     numeric(16, 4) NULL,
    item_barcode   varchar(40)    NULL
);

-- 结算 / 收付款
CREATE TABLE t_fm_recpay_master (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    supcust_no     varchar(20)    NULL,
    branch_no      varchar(20)    NULL,
    settle_date    datetime       NULL,
    sheet_amt      numeric(16, 4) NULL,
    is_bysheet     varchar(1)     NULL,
    pay_way        varchar(10)    NULL,
    approve_flag   varchar(1)     NULL DEFAULT '0',
    confirm_man    varchar(20)    NULL,
    work_date      datetime       NULL,
    flag_post      varchar(1)     NULL,
    audit_status   varchar(1)     NULL DEFAULT '0',
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    branch_flag    varchar(20)    NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0,
    time_stamp     timestamp   NULL
);

ALTER TABLE t_fm_recpay_detail ADD branch_no varchar(20) NULL;
ALTER TABLE t_fm_recpay_detail ADD sheet_amt numeric(16, 4) NULL;
ALTER TABLE t_fm_recpay_detail ADD coin_no varchar(10) NULL;
ALTER TABLE t_fm_recpay_detail ADD discount numeric(16, 4) NULL;
ALTER TABLE t_fm_recpay_detail ADD other1 varchar(60) NULL;

CREATE TABLE t_fm_recpay_gx_master (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    sup_no         varchar(20)    NULL,
    branch_no      varchar(20)    NULL,
    start_date     datetime       NULL,
    end_date       datetime       NULL,
    sheet_amt      numeric(16, 4) NULL,
    pay_way        varchar(10)    NULL,
    approve_flag   varchar(1)     NULL DEFAULT '0',
    confirm_man    varchar(20)    NULL,
    work_date      datetime       NULL,
    audit_status   varchar(1)     NULL DEFAULT '0',
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    branch_flag    varchar(20)    NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0,
    time_stamp     timestamp   NULL
);

-- 加盟店返利方案 (FL): each detail is a tier
CREATE TABLE t_fm_recpay_fl_master (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    sheet_type     varchar(1)     NULL,
    branch_no      varchar(20)    NULL,
    customer_no    varchar(20)    NULL,
    begin_date     datetime       NULL,
    end_date       datetime       NULL,
    return_type    varchar(1)     NULL,
    code           varchar(20)    NULL,
    vaild_date     datetime       NULL,
    use_type       varchar(1)     NULL,
    approve_flag   varchar(1)     NULL DEFAULT '0',
    order_status   varchar(1)     NULL DEFAULT '0',
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    confirm_man    varchar(20)    NULL,
    work_date      datetime       NULL,
    modified_date  datetime       NULL,
    modified_id    varchar(20)    NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0
);

CREATE TABLE t_fm_recpay_fl_detail (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_no       varchar(20)    NOT NULL,
    branch_no      varchar(20)    NULL,
    total_amt      numeric(16, 4) NULL,
    return_amt     numeric(16, 4) NULL,
    memo           varchar(200)   NULL,
    other1         varchar(40)    NULL,
    other2         varchar(40)    NULL,
    other3         varchar(40)    NULL,
    num1           numeric(16, 4) NULL,
    num2           numeric(16, 4) NULL
);

-- 供应商周期费用 (BDSupcustItemBll.getSupplyFee)
CREATE TABLE t_fm_supcyclecost_master (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    supcust_no     varchar(20)    NULL,
    start_date     datetime       NULL,
    end_date       datetime       NULL,
    sheet_status   varchar(1)     NULL,
    approve_flag   varchar(1)     NULL DEFAULT '0',
    work_date      datetime       NULL,
    confirm_man    varchar(20)    NULL,
    audit_status   varchar(1)     NULL DEFAULT '0',
    sheet_amt      numeric(16, 4) NULL,
    branch_list    varchar(255)   NULL,
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    branch_flag    varchar(20)    NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0,
    time_stamp     timestamp   NULL
);

CREATE TABLE t_fm_supcyclecost_detail (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_no       varchar(20)    NOT NULL,
    row_id         int            NULL,
    charge_no      varchar(20)    NULL,
    pay_type       varchar(1)     NULL,
    default_amt    numeric(16, 4) NULL,
    calender       varchar(1)     NULL,
    charge_date    int            NOT NULL DEFAULT 0,
    charge_type    varchar(1)     NULL,
    memo           varchar(200)   NULL
);

CREATE TABLE t_fm_supcyclecost_branch (
    sheet_no       varchar(20)    NOT NULL,
    branch_no      varchar(20)    NOT NULL
);

-- 内部往来账款 (返利账款 trans_no FL, other1 = the plan)
CREATE TABLE t_fm_internal_flow (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pay_type       int            NULL,
    voucher_no     varchar(20)    NULL,
    trans_no       varchar(4)     NULL,
    coin_no        varchar(10)    NULL,
    discount       numeric(16, 4) NULL,
    should_amt     numeric(16, 4) NULL,
    already_amt    numeric(16, 4) NULL,
    paid_sheetno   varchar(20)    NULL,
    tax_amt        numeric(16, 4) NULL,
    pay_way        varchar(10)    NULL,
    oper_date      datetime       NULL,
    acc_date       datetime       NULL,
    pay_date       datetime       NULL,
    supcust_no     varchar(20)    NULL,
    dept_id        varchar(20)    NULL,
    memo           varchar(200)   NULL,
    other1         varchar(40)    NULL,
    other2         varchar(40)    NULL,
    other3         varchar(40)    NULL,
    fl_amt         numeric(16, 4) NULL,
    discount_amt   numeric(16, 4) NULL
);

-- 配送返利方案 and the distribution lines rebated
CREATE TABLE t_fm_rebate_master (
    sheet_no       varchar(20)    NOT NULL PRIMARY KEY,
    trans_no       varchar(4)     NULL,
    scheme_name    varchar(60)    NULL,
    acc_type       varchar(1)     NULL,
    voucher_no     varchar(20)    NULL,
    inout_flag     varchar(1)     NULL,
    branch_no      varchar(20)    NULL,
    begin_date     datetime       NULL,
    end_date       datetime       NULL,
    is_internal    varchar(1)     NULL,
    sheet_amt      numeric(16, 4) NULL,
    pay_way        varchar(10)    NULL,
    approve_flag   varchar(1)     NULL DEFAULT '0',
    order_status   varchar(1)     NULL DEFAULT '0',
    audit_status   varchar(1)     NULL DEFAULT '0',
    confirm_man    varchar(20)    NULL,
    work_date      datetime       NULL,
    com_flag       varchar(1)     NULL,
    create_date    datetime       NULL,
    create_branch  varchar(20)    NULL,
    create_operid  varchar(20)    NULL,
    modified_id    varchar(20)    NULL,
    modified_date  datetime       NULL,
    oper_id        varchar(20)    NULL,
    oper_date      datetime       NULL,
    branch_flag    varchar(20)    NULL,
    memo           varchar(200)   NULL,
    print_num      int            NULL DEFAULT 0,
    time_stamp     timestamp   NULL
);

CREATE TABLE t_fm_rebate_detail (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_no       varchar(20)    NOT NULL,
    row_id         int            NULL,
    type_no        varchar(1)     NULL,
    item_no        varchar(40)    NULL,
    rebate_rate    int            NULL
);

CREATE TABLE t_fm_rebate_flow (
    branch_no       varchar(20)    NOT NULL,
    flow_id         numeric(18, 0) NOT NULL,
    sheet_no        varchar(20)    NOT NULL,
    item_no         varchar(40)    NULL,
    sheet_amt       numeric(16, 4) NULL,
    rebate_rate     int            NULL,
    rebate_amt      numeric(16, 4) NULL,
    rebate_sheet_no varchar(20)    NULL,
    type_no         varchar(1)     NULL,
    oper_date       datetime       NULL,
    create_date     datetime       NULL
);

-- 有赞订单
CREATE TABLE t_yz_sheet_master (
    sheet_no         varchar(20)    NOT NULL PRIMARY KEY,
    trans_no         varchar(4)     NULL,
    db_no            varchar(1)     NULL,
    voucher_no       varchar(40)    NULL,
    branch_no        varchar(20)    NULL,
    buyer_id         varchar(40)    NULL,
    buyer_nick       varchar(60)    NULL,
    buyer_message    varchar(200)   NULL,
    receiver_name    varchar(60)    NULL,
    receiver_address varchar(200)   NULL,
    receiver_zip     varchar(20)    NULL,
    receiver_mobile  varchar(20)    NULL,
    status           varchar(40)    NULL,
    feedback         varchar(40)    NULL,
    shipping_type    varchar(20)    NULL,
    post_fee         numeric(16, 4) NULL,
    total_fee        numeric(16, 4) NULL,
    discount_fee     numeric(16, 4) NULL,
    payment          numeric(16, 4) NULL,
    pay_time         datetime       NULL,
    pay_type         varchar(20)    NULL,
    order_man        varchar(20)    NULL,
    consign_time     datetime       NULL,
    sign_time        datetime       NULL,
    oper_id          varchar(20)    NULL,
    oper_date        datetime       NULL,
    branch_flag      varchar(20)    NULL,
    memo             varchar(200)   NULL,
    modified_id      varchar(20)    NULL,
    modified_date    datetime       NULL,
    out_stype        varchar(20)    NULL,
    is_no_express    varchar(1)     NULL,
    out_sid          varchar(40)    NULL,
    other1           varchar(40)    NULL
);

CREATE TABLE t_yz_sheet_detail (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_no       varchar(20)    NOT NULL,
    item_no        varchar(40)    NULL,
    orgi_price     numeric(16, 4) NULL,
    valid_price    numeric(16, 4) NULL,
    real_qty       numeric(16, 4) NULL,
    large_qty      numeric(16, 4) NULL,
    sub_amt        numeric(16, 4) NULL,
    discount_fee   numeric(16, 4) NULL,
    payment        numeric(16, 4) NULL,
    memo           varchar(200)   NULL
);

-- 进销存日汇总, 周结, 月结
CREATE TABLE t_da_jxc_daysum (
    branch_no      varchar(20)    NOT NULL,
    item_no        varchar(40)    NOT NULL,
    oper_date      varchar(10)    NOT NULL,
    so_qty         numeric(16, 4) NULL,
    so_amt         numeric(16, 4) NULL,
    pos_qty        numeric(16, 4) NULL,
    pos_amt        numeric(16, 4) NULL,
    pos_ret_qty    numeric(16, 4) NULL,
    pos_ret_amt    numeric(16, 4) NULL,
    pos_send_qty   numeric(16, 4) NULL
);

CREATE TABLE t_da_jxc_week (
    branch_no      varchar(20)    NOT NULL,
    item_no        varchar(40)    NOT NULL,
    oper_date      varchar(20)    NOT NULL,
    start_date     datetime       NULL,
    end_date       datetime       NULL,
    cost_price     numeric(16, 4) NULL,
    init_qty       numeric(16, 4) NULL,
    init_amt       numeric(16, 4) NULL,
    so_qty         numeric(16, 4) NULL,
    so_amt         numeric(16, 4) NULL,
    pos_qty        numeric(16, 4) NULL,
    pos_amt        numeric(16, 4) NULL,
    pi_qty         numeric(16, 4) NULL,
    pi_amt         numeric(16, 4) NULL,
    mi_qty         numeric(16, 4) NULL,
    mi_amt         numeric(16, 4) NULL,
    mo_qty         numeric(16, 4) NULL,
    mo_amt         numeric(16, 4) NULL,
    oo_qty         numeric(16, 4) NULL,
    oo_amt         numeric(16, 4) NULL,
    settle_qty     numeric(16, 4) NULL,
    settle_amt     numeric(16, 4) NULL,
    com_flag       varchar(1)     NULL
);

CREATE TABLE t_da_jxc_month (
    branch_no      varchar(20)    NOT NULL,
    item_no        varchar(40)    NOT NULL,
    oper_date      varchar(20)    NOT NULL,
    start_date     datetime       NULL,
    end_date       datetime       NULL,
    cost_price     numeric(16, 4) NULL,
    init_qty       numeric(16, 4) NULL,
    init_amt       numeric(16, 4) NULL,
    so_qty         numeric(16, 4) NULL,
    so_amt         numeric(16, 4) NULL,
    pos_qty        numeric(16, 4) NULL,
    pos_amt        numeric(16, 4) NULL,
    pi_qty         numeric(16, 4) NULL,
    pi_amt         numeric(16, 4) NULL,
    mi_qty         numeric(16, 4) NULL,
    mi_amt         numeric(16, 4) NULL,
    mo_qty         numeric(16, 4) NULL,
    mo_amt         numeric(16, 4) NULL,
    oo_qty         numeric(16, 4) NULL,
    oo_amt         numeric(16, 4) NULL,
    settle_qty     numeric(16, 4) NULL,
    settle_amt     numeric(16, 4) NULL,
    com_flag       varchar(1)     NULL
);

-- 销售目标 (plan_type 0 门店 1 类别 2 品牌 3 营业员 4 操作员 5 会员; time_type 0 月 1 年 Z 活动)
CREATE TABLE t_da_sale_target (
    year_month     varchar(40)    NOT NULL,
    code_id        varchar(40)    NOT NULL,
    plan_type      varchar(1)     NOT NULL,
    time_type      varchar(1)     NOT NULL,
    code_name      varchar(60)    NULL,
    sale_amt       numeric(16, 4) NULL,
    profit_amt     numeric(16, 4) NULL,
    memo           varchar(200)   NULL,
    start_date     datetime       NULL,
    end_date       datetime       NULL,
    CONSTRAINT PK_t_da_sale_target PRIMARY KEY (year_month, code_id, plan_type, time_type)
);

-- 门店销售排名 (built per month by RptQueryBll.CreateBranchSaleRank)
CREATE TABLE t_rpt_branch_sale_rank (
    query_month    varchar(7)     NOT NULL,
    branch_no      varchar(20)    NOT NULL,
    sale_qty       numeric(16, 4) NULL,
    sale_amt       numeric(16, 4) NULL,
    avg_profit_amt numeric(16, 4) NULL,
    profitamt      numeric(16, 4) NULL,
    avg_rate       numeric(16, 4) NULL,
    bill_count     numeric(16, 4) NULL,
    ao_amt         numeric(16, 4) NULL,
    day_qty        numeric(16, 4) NULL,
    avg_sale_price numeric(16, 4) NULL,
    sale_area_amt  numeric(16, 4) NULL,
    thismonth_rat  numeric(16, 4) NULL,
    samemonth_rat  numeric(16, 4) NULL,
    create_date    datetime       NULL,
    CONSTRAINT PK_t_rpt_branch_sale_rank PRIMARY KEY (query_month, branch_no)
);

-- 在线连接
CREATE TABLE t_sys_connection (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    oper_guid      varchar(40)    NOT NULL,
    oper_id        varchar(20)    NULL,
    branch_no      varchar(20)    NULL,
    ip_addr        varchar(60)    NULL,
    login_time     datetime       NULL,
    last_time      datetime       NULL
);

-- 手机图片, 税票打印设置
CREATE TABLE t_bd_phone_pitures (
    Id             varchar(40)    NOT NULL PRIMARY KEY,
    name           varchar(60)    NULL,
    position       varchar(20)    NULL,
    sort           int            NOT NULL DEFAULT 0,
    pitures_path   varchar(255)   NULL,
    oper_date      datetime       NULL,
    oper_id        varchar(20)    NULL
);

CREATE TABLE t_bd_tax_ticket_set (
    Id             bigint         IDENTITY(1,1) NOT NULL PRIMARY KEY,
    tax            numeric(16, 4) NOT NULL DEFAULT 0,
    payer          varchar(60)    NULL,
    checker        varchar(60)    NULL,
    saler_addr     varchar(200)   NULL,
    saler_tel      varchar(40)    NULL,
    saler_bank     varchar(100)   NULL,
    saler_account  varchar(60)    NULL,
    branch_no      varchar(20)    NULL
);

-- Start rows: stock limits of the sample items at head office, one approved distribution to branch 0001 with a
-- rebate plan on it, and a month's sales target.
INSERT INTO t_im_stock_target (branch_no, item_no, place_no, min_qty, max_qty, display_flag) VALUES ('0000', '690000000001', '', 24, 120, '1');
INSERT INTO t_im_stock_target (branch_no, item_no, place_no, min_qty, max_qty, display_flag) VALUES ('0000', '690000000002', '', 12, 60, '1');
INSERT INTO t_im_sheet_master (sheet_no, trans_no, db_no, branch_no, d_branch_no, sheet_amt, order_status, approve_flag, confirm_man, work_date, oper_id, oper_date, branch_flag, memo)
    VALUES ('DO00000000000001', 'DO', '-', '0000', '0001', 60, '0', '1', '1001', GETDATE(), '1001', GETDATE(), '0000', '配送出库');
INSERT INTO t_im_sheet_detail (sheet_no, row_id, item_no, order_qty, real_qty, orgi_price, valid_price, sub_amt, sale_price)
    VALUES ('DO00000000000001', 1, '690000000001', 24, 24, 1.5, 1.5, 36, 2);
INSERT INTO t_im_sheet_detail (sheet_no, row_id, item_no, order_qty, real_qty, orgi_price, valid_price, sub_amt, sale_price)
    VALUES ('DO00000000000001', 2, '690000000002', 6, 6, 4, 4, 24, 6);
INSERT INTO t_fm_rebate_master (sheet_no, trans_no, scheme_name, acc_type, branch_no, begin_date, end_date, approve_flag, oper_id, oper_date)
    VALUES ('FR00000000000001', 'FR', '饮料返利', '0', '0001', '2020-01-01', '2099-12-31', '1', '1001', GETDATE());
INSERT INTO t_fm_rebate_detail (sheet_no, row_id, type_no, item_no, rebate_rate) VALUES ('FR00000000000001', 1, '2', '01', 5);
INSERT INTO t_da_sale_target (year_month, code_id, plan_type, time_type, code_name, sale_amt, profit_amt, memo)
    VALUES ('2026-12', '0000', '0', '0', '总部', 100000, 20000, '');
