-- The tables of the tills' download service (DownloadBll) and of the POS calls PosServiceBll.CustSend /
-- PosServiceBll.Stock. Columns of the t_* tables come from 016's entities of the same name.

-- 变更日志: one row per changed row of a download table (com_table, key1 = the row's key); com_no is the number the
-- tills' increments (minFlowId, oldTS/targetTS) count by. Columns as the tills' own copy (012 AutoDoBranchDownDataDal).
CREATE TABLE t_sys_cm_data (
    com_no     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    com_table  varchar(40)    NOT NULL,
    key1       varchar(30)    NULL,
    key2       varchar(30)    NULL,
    key3       varchar(30)    NULL,
    key4       varchar(30)    NULL,
    key5       varchar(30)    NULL,
    key6       varchar(30)    NULL,
    key7       varchar(30)    NULL,
    oper_date  datetime       NULL
);

-- 客至送货单 lines (the model EVMETOR.ISHOP4.WEBSERVICE.Model.t_rm_salecust_send).
CREATE TABLE t_rm_salecust_send (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_no    varchar(30)    NOT NULL,
    flow_no     varchar(30)    NULL,
    branch_no   varchar(8)     NULL,
    cust_name   varchar(60)    NULL,
    cust_tel    varchar(30)    NULL,
    cust_addr   varchar(200)   NULL,
    item_no     varchar(40)    NULL,
    sale_qty    numeric(16, 4) NULL,
    sale_price  numeric(16, 4) NULL,
    gift_flag   varchar(1)     NULL,
    pay_flag    varchar(1)     NULL,
    send_flag   varchar(1)     NULL,
    oper_id     varchar(10)    NULL,
    oper_date   datetime       NULL
);

-- 拼多多实销: the receipts a till has reported (UpdatePdjSaleflowFlag).
CREATE TABLE t_rm_saleflow_pdj (
    branch_no  varchar(8)   NOT NULL,
    flow_no    varchar(30)  NOT NULL,
    pdj_flag   varchar(1)   NULL,
    oper_date  datetime     NULL,
    PRIMARY KEY (branch_no, flow_no)
);

-- 门店价格 change time (012 AutoDoBranchDownDataDal.GetLastModifyTime, DownloadBll.GetBranchPriceSqlLite).
ALTER TABLE t_pc_branch_price ADD modify_date datetime NULL;

-- 下载 (DownloadBll): 商品匹配, 会员特价, 生日方案, PLUS 价, 服务费, 门店收银样式 / 业态.
CREATE TABLE t_bd_item_match (
    item_no                varchar(200) NULL,
    match_item_no          varchar(200) NULL,
    memo                   varchar(200) NULL,
    oper_id                varchar(200) NULL,
    oper_date              datetime NULL
);

CREATE TABLE t_rm_vip_speprice_master (
    sheet_no               varchar(200) NULL,
    sheet_memo             varchar(200) NULL,
    begin_date             datetime NULL,
    end_date               datetime NULL,
    vip_type               varchar(200) NULL,
    oper_date              datetime NULL,
    oper_man               varchar(200) NULL,
    confirm_date           datetime NULL,
    confirm_man            varchar(200) NULL,
    stop_date              datetime NULL,
    stop_man               varchar(200) NULL,
    approve_flag           int NULL,
    oper_branch            varchar(200) NULL,
    mode_type              varchar(200) NULL,
    total_limit_qty        numeric(16, 4) NULL,
    vip_limit_qty          numeric(16, 4) NULL,
    day_limit_qty          numeric(16, 4) NULL
);

CREATE TABLE t_rm_vip_speprice_detail (
    sheet_no               varchar(200) NULL,
    item_no                varchar(200) NULL,
    sale_price             numeric(16, 4) NULL,
    vip_sheet_qty          numeric(16, 4) NULL
);

CREATE TABLE t_rm_vip_speprice_branch (
    sheet_no               varchar(200) NULL,
    branch_no              varchar(200) NULL
);

CREATE TABLE t_vip_birthday_plan_master (
    plan_no                varchar(200) NULL,
    plan_name              varchar(200) NULL,
    plan_memo              varchar(200) NULL,
    begin_date             datetime NULL,
    end_date               datetime NULL,
    weeks                  varchar(200) NULL,
    vip_type               varchar(200) NULL,
    oper_man               varchar(200) NULL,
    confirm_date           datetime NULL,
    confirm_man            varchar(200) NULL,
    stop_date              datetime NULL,
    stop_man               varchar(200) NULL,
    approve_flag           int NULL,
    plan_type              int NULL,
    day_type               int NULL,
    discount_value         numeric(16, 4) NULL,
    max_num                numeric(16, 4) NULL,
    oper_date              datetime NULL
);

CREATE TABLE t_vip_birthday_plan_detail (
    plan_no                varchar(200) NULL,
    plan_type              int NULL,
    code_no                varchar(200) NULL
);

CREATE TABLE t_vip_birthday_plan_branch (
    plan_no                varchar(200) NULL,
    branch_no              varchar(200) NULL
);

CREATE TABLE t_rm_vip_plusmaster (
    sheet_no               varchar(200) NULL,
    oper_date              datetime NULL,
    oper_id                varchar(200) NULL,
    branch_flag            varchar(200) NULL,
    memo                   varchar(200) NULL,
    trans_no               varchar(200) NULL,
    time_stamp             timestamp NULL,
    print_num              int NULL,
    order_status           varchar(200) NULL,
    approve_flag           varchar(200) NULL,
    confirm_man            varchar(200) NULL,
    work_date              datetime NULL,
    sheet_amt              numeric(16, 4) NULL,
    branch_no              varchar(200) NULL,
    plan_name              varchar(200) NULL,
    start_date             datetime NULL,
    end_date               datetime NULL,
    stop_flag              varchar(200) NULL,
    stop_date              datetime NULL
);

CREATE TABLE t_rm_vip_plusdetail (
    flow_id                numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    row_id                 numeric(16, 4) NULL,
    sheet_no               varchar(200) NULL,
    item_no                varchar(200) NULL,
    real_qty               numeric(16, 4) NULL,
    sub_amt                numeric(16, 4) NULL,
    stop_flag              varchar(200) NULL,
    stop_date              datetime NULL,
    plus_price             numeric(16, 4) NULL,
    memo                   varchar(200) NULL,
    limit_month_qty        numeric(16, 4) NULL,
    limit_month_consume    numeric(16, 4) NULL,
    limit_year_qty         numeric(16, 4) NULL,
    limit_year_consume     numeric(16, 4) NULL
);

CREATE TABLE t_bd_servicefee_set (
    fee_no                 varchar(200) NULL,
    fee_name               varchar(200) NULL,
    fee_type               varchar(200) NULL,
    fee_val                numeric(16, 4) NULL,
    start_date             datetime NULL,
    end_date               datetime NULL,
    valid_begin_date       varchar(200) NULL,
    valid_end_date         varchar(200) NULL,
    memo                   varchar(200) NULL,
    oper_id                varchar(200) NULL,
    oper_date              datetime NULL
);

CREATE TABLE t_sys_branch_cashierstyle (
    branch_no              varchar(200) NULL,
    style_no               int NULL,
    oper_id                varchar(200) NULL,
    oper_date              datetime NULL
);

CREATE TABLE t_sys_branch_formatsupport (
    branch_no              varchar(200) NULL,
    format_no              int NULL,
    oper_id                varchar(200) NULL,
    oper_date              datetime NULL
);
