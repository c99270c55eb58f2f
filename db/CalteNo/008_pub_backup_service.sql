-- 008_PubBackupServiceApplication (PubBackupService.Application, BackupAppService): the tables its
-- inserts write besides t_rm_vip_savelist (004_eshop_monitor.sql). Columns from its SQL.

-- Special-balance entries of stored-value cards (VipSavCardSpec).
CREATE TABLE t_rm_vip_specsav (
    flow_id          numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id          varchar(20)    NULL,
    acc_num          numeric(16, 4) NULL,
    real_num         numeric(16, 4) NULL,
    check_flag       varchar(1)     NULL,
    check_items      varchar(255)   NULL,
    savelist_flowno  varchar(30)    NULL,
    oper_date        datetime       NULL,
    value_type       varchar(2)     NULL,
    pay_rate         varchar(20)    NULL,
    spec_name        varchar(60)    NULL,
    begin_date       datetime       NULL,
    end_date         datetime       NULL
);

-- Luggage deposits (TendLuggage).
CREATE TABLE t_rm_tend_luggage_info (
    id            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no       varchar(30)    NULL,
    card_no       varchar(20)    NULL,
    card_id       varchar(20)    NULL,
    flow_id       int            NULL,
    branch_no     varchar(6)     NULL,
    item_no       varchar(20)    NULL,
    limit_qty     numeric(16, 4) NULL,
    real_qty      numeric(16, 4) NULL,
    oper_date     datetime       NULL,
    sell_way      char(1)        NULL,
    oper_id       varchar(6)     NULL,
    cust_name     varchar(40)    NULL,
    cust_tel      varchar(20)    NULL,
    memo          varchar(100)   NULL,
    other1        varchar(100)   NULL,
    com_flag      varchar(1)     NULL,
    sale_man      varchar(20)    NULL,
    item_barcode  varchar(20)    NULL,
    sale_price    numeric(16, 4) NULL
);
