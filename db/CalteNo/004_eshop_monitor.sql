-- 004_EVMETOReShopMonitor (EVMETOR.eShop.Monitor, the monitor service AutoCheckService): the tables
-- its timed jobs read and write. Columns from the SQL in AutoCheckService and the entity classes of
-- 016. The stored procedures and dbo.fn_get_residual_amt it calls are in 004_procedures.sql.

-- Branches (BranchPirceMoify, VipRoyaltyComput).
CREATE TABLE t_bd_branch_info (
    branch_no    varchar(6)   NOT NULL PRIMARY KEY,
    branch_name  varchar(60)  NULL,
    trade_type   varchar(1)   NULL
);

-- Items and their prices (BranchPirceMoify completes t_pc_branch_price for every branch).
CREATE TABLE t_bd_item_info (
    item_no       varchar(20)    NOT NULL PRIMARY KEY,
    item_name     varchar(60)    NULL,
    price         numeric(16, 4) NULL,
    base_price    numeric(16, 4) NULL,
    sale_price    numeric(16, 4) NULL,
    vip_price     numeric(16, 4) NULL,
    scheme_price  numeric(16, 4) NULL,
    vip_price2    numeric(16, 4) NULL,
    vip_price3    numeric(16, 4) NULL,
    vip_price4    numeric(16, 4) NULL,
    vip_price5    numeric(16, 4) NULL,
    base_price1   numeric(16, 4) NULL,
    base_price2   numeric(16, 4) NULL,
    base_price3   numeric(16, 4) NULL,
    base_price4   numeric(16, 4) NULL,
    base_price5   numeric(16, 4) NULL,
    base_price6   numeric(16, 4) NULL,
    base_price7   numeric(16, 4) NULL,
    base_price8   numeric(16, 4) NULL
);

CREATE TABLE t_pc_branch_price (
    branch_no     varchar(6)     NOT NULL,
    item_no       varchar(20)    NOT NULL,
    supcust_no    varchar(12)    NULL,
    price         numeric(16, 4) NULL,
    base_price    numeric(16, 4) NULL,
    sale_price    numeric(16, 4) NULL,
    vip_price     numeric(16, 4) NULL,
    scheme_price  numeric(16, 4) NULL,
    vip_price2    numeric(16, 4) NULL,
    vip_price3    numeric(16, 4) NULL,
    vip_price4    numeric(16, 4) NULL,
    vip_price5    numeric(16, 4) NULL,
    price_list    varchar(20)    NULL,
    sale_flag     varchar(1)     NULL,
    com_flag      varchar(1)     NULL,
    base_price1   numeric(16, 4) NULL,
    base_price2   numeric(16, 4) NULL,
    base_price3   numeric(16, 4) NULL,
    base_price4   numeric(16, 4) NULL,
    base_price5   numeric(16, 4) NULL,
    base_price6   numeric(16, 4) NULL,
    base_price7   numeric(16, 4) NULL,
    base_price8   numeric(16, 4) NULL,
    CONSTRAINT PK_t_pc_branch_price PRIMARY KEY (branch_no, item_no)
);

-- Operators (VipSettleErrorOrder reads the name); the first operator.
CREATE TABLE t_sys_operator (
    oper_id      varchar(6)   NOT NULL PRIMARY KEY,
    oper_name    varchar(30)  NULL,
    oper_status  varchar(2)   NULL,
    oper_type    varchar(1)   NULL,
    branch_no    varchar(6)   NULL
);

-- Promotion plans; rule PS plans become scale-transfer tasks (AutoGenerateScaleTask).
CREATE TABLE t_rm_plan_master (
    plan_no        varchar(20)  NOT NULL PRIMARY KEY,
    plan_memo      varchar(100) NULL,
    rule_no        varchar(4)   NULL,
    vip_type       varchar(255) NULL,
    begin_date     datetime     NULL,
    end_date       datetime     NULL,
    stop_date      datetime     NULL,
    partstop_date  datetime     NULL,
    approve_flag   varchar(1)   NULL,
    oper_date      datetime     NULL
);

CREATE TABLE t_cm_scale_trans_task (
    flow_id     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    trans_no    varchar(4)   NULL,
    sheet_no    varchar(20)  NULL,
    valid_date  datetime     NULL,
    valid_type  char(1)      NULL,
    memo        varchar(100) NULL,
    oper_date   datetime     NULL
);

CREATE TABLE t_cm_scale_trans_log (
    flow_id    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    trans_no   varchar(4)   NULL,
    sheet_no   varchar(20)  NULL,
    memo       varchar(255) NULL,
    oper_date  datetime     NULL
);

-- Sheet details whose temporary ("TM") numbers TempSheetMoify purges after seven days.
-- The purchase and wholesale lines carry 016's columns (t_pm_sheet_detail, t_wm_sheet_detail); flow_id is their key.
CREATE TABLE t_pm_sheet_detail (
    flow_id        numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    row_id         numeric(16, 4) NULL,
    sheet_no       varchar(20)    NOT NULL,
    item_no        varchar(20)    NULL,
    real_qty       numeric(16, 4) NULL,
    sub_amt        numeric(16, 4) NULL,
    order_qty      numeric(16, 4) NULL,
    large_qty      numeric(16, 4) NULL,
    send_qty       numeric(16, 4) NULL,
    orgi_price     numeric(16, 4) NULL,
    valid_price    numeric(16, 4) NULL,
    tax            numeric(16, 4) NULL,
    sale_price     numeric(16, 4) NULL,
    come_num       numeric(16, 4) NULL,
    memo           varchar(200)   NULL,
    other1         varchar(40)    NULL,
    produce_date   datetime       NULL,
    valid_date     datetime       NULL,
    licence        varchar(40)    NULL,
    item_barcode   varchar(40)    NULL,
    order_send_qty numeric(16, 4) NULL
);
CREATE TABLE t_wm_sheet_detail (
    flow_id        numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    row_id         numeric(16, 4) NULL,
    sheet_no       varchar(20)    NOT NULL,
    item_no        varchar(20)    NULL,
    real_qty       numeric(16, 4) NULL,
    sub_amt        numeric(16, 4) NULL,
    orgi_price     numeric(16, 4) NULL,
    valid_price    numeric(16, 4) NULL,
    order_qty      numeric(16, 4) NULL,
    large_qty      numeric(16, 4) NULL,
    tax            numeric(16, 4) NULL,
    cost_price     numeric(16, 4) NULL,
    send_qty       numeric(16, 4) NULL,
    sale_price     numeric(16, 4) NULL,
    memo           varchar(200)   NULL,
    num1           numeric(16, 4) NULL,
    come_num       numeric(16, 4) NULL,
    memo1          varchar(200)   NULL,
    memo2          varchar(200)   NULL,
    item_barcode   varchar(40)    NULL,
    produce_date   datetime       NULL,
    valid_date     datetime       NULL
);
CREATE TABLE t_im_sheet_detail (sheet_no varchar(20) NOT NULL, item_no varchar(20) NULL, real_qty numeric(16, 4) NULL);
CREATE TABLE t_im_check_detail (sheet_no varchar(20) NOT NULL, item_no varchar(20) NULL, real_qty numeric(16, 4) NULL);
CREATE TABLE t_pc_price_flow_detail (sheet_no varchar(20) NOT NULL, item_no varchar(20) NULL, new_price numeric(16, 4) NULL);
CREATE TABLE t_fm_charge_detail (sheet_no varchar(20) NOT NULL, charge_no varchar(20) NULL, charge_amt numeric(16, 4) NULL);
CREATE TABLE t_fm_recpay_detail (sheet_no varchar(20) NOT NULL, voucher_no varchar(20) NULL, pay_amt numeric(16, 4) NULL);
CREATE TABLE t_im_comb_split_detail (sheet_no varchar(20) NOT NULL, item_no varchar(20) NULL, real_qty numeric(16, 4) NULL);

-- Stock day sums waiting for a re-run (JXCDaySumMoify).
CREATE TABLE t_sys_modifydaysum (
    branch_no    varchar(6)   NOT NULL,
    item_no      varchar(20)  NOT NULL,
    oper_date    varchar(10)  NOT NULL,
    runflag      varchar(1)   NULL,
    create_date  datetime     NULL
);

-- Member points flows (VipReateComput) and the rebates computed from them (VipReateSave).
CREATE TABLE t_rm_vip_acclist (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id     varchar(20)    NULL,
    card_no     varchar(20)    NULL,
    card_type   varchar(8)     NULL,
    branch_no   varchar(6)     NULL,
    flow_no     varchar(30)    NULL,
    new_cardno  varchar(20)    NULL,
    db_flag     smallint       NULL,
    acc_num     numeric(16, 4) NULL,
    remain_acc  numeric(16, 4) NULL,
    oper_des    varchar(60)    NULL,
    oper_type   varchar(2)     NULL,
    oper_id     varchar(6)     NULL,
    ope_date    datetime       NULL,
    memo        varchar(100)   NULL,
    vip_acc     numeric(16, 4) NULL
);

CREATE TABLE t_vip_rebate_sale_compute (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no        varchar(30)    NULL,
    branch_no      varchar(6)     NULL,
    card_id        varchar(20)    NULL,
    rebate_amt     numeric(16, 4) NULL,
    rebate_status  varchar(1)     NULL,
    oper_date      datetime       NULL
);

-- Till payments and stored-value card flows (SaveModify adds the missing card flows).
CREATE TABLE t_rm_payflow (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no      varchar(30)    NULL,
    com_no       int            NULL,
    branch_no    varchar(6)     NULL,
    sell_way     varchar(1)     NULL,
    pay_way      varchar(4)     NULL,
    pay_amount   numeric(16, 4) NULL,
    pay_card     varchar(20)    NULL,
    oper_id      varchar(6)     NULL,
    oper_date    datetime       NULL,
    memo         varchar(100)   NULL
);

CREATE TABLE t_rm_vip_savelist (
    flow_id       numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id       varchar(20)    NULL,
    card_no       varchar(20)    NULL,
    card_type     varchar(8)     NULL,
    branch_no     varchar(6)     NULL,
    flow_no       varchar(30)    NULL,
    db_flag       varchar(2)     NULL,
    consum_amt    numeric(16, 4) NULL,
    real_amt      numeric(16, 4) NULL,
    remain_amt    numeric(16, 4) NULL,
    pay_num       numeric(16, 4) NULL,
    oper_des      varchar(60)    NULL,
    oper_type     varchar(2)     NULL,
    oper_id       varchar(6)     NULL,
    ope_date      datetime       NULL,
    memo          varchar(100)   NULL,
    item_no       varchar(20)    NULL,
    other         varchar(100)   NULL,
    specsav_flag  varchar(1)     NULL
);

-- Cloud member: level changes to push (UploadVipLevel) and point orders to retry (VipSettleErrorOrder).
CREATE TABLE t_rm_vip_updown_record (
    id         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id    varchar(20)  NULL,
    card_no    varchar(20)  NULL,
    branch_no  varchar(6)   NULL,
    old_level  varchar(8)   NULL,
    new_level  varchar(8)   NULL,
    oper_date  datetime     NULL
);

CREATE TABLE t_rm_yunvip_operrecord (
    flow_id          numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id          varchar(20)    NULL,
    flow_no          varchar(30)    NULL,
    oper_type        varchar(1)     NULL,
    oper_status      varchar(1)     NULL,
    oper_date        datetime       NULL,
    memo             varchar(100)   NULL,
    oper_value       numeric(16, 4) NULL,
    pay_amount       numeric(16, 4) NULL,
    branch_no        varchar(6)     NULL,
    oper_id          varchar(6)     NULL,
    refund_order_no  varchar(30)    NULL
);

INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type) VALUES ('0000', '总部', '0');
INSERT INTO t_sys_operator (oper_id, oper_name, oper_status, oper_type, branch_no) VALUES ('1001', '系统管理员', '正常', '0', '0000');
