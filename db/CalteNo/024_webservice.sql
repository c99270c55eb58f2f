-- The tills' web services (021 PosService / QueueCallService / WSMonitorExtension, 024 WEBSERVICE).

-- Queue calling: the queue kinds of a store, the numbers taken, the screen settings per store.
CREATE TABLE t_qu_info (
    branch_no   varchar(6)   NOT NULL,
    qu_no       varchar(20)  NOT NULL,
    qu_name     varchar(60)  NULL,
    server_no   varchar(20)  NULL,
    memo        varchar(255) NULL,
    PRIMARY KEY (branch_no, qu_no)
);

CREATE TABLE t_qu_queue (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    queue_no    varchar(20)  NULL,
    sheet_no    varchar(30)  NULL,
    branch_no   varchar(6)   NULL,
    server_no   varchar(20)  NULL,
    state       varchar(1)   NULL,
    qu_time     datetime     NULL,
    memo        varchar(255) NULL
);

CREATE TABLE t_sys_branch_queue (
    branch_no   varchar(6)   NOT NULL,
    var_id      varchar(40)  NOT NULL,
    var_name    varchar(100) NULL,
    var_value   varchar(255) NULL,
    memo        varchar(255) NULL,
    PRIMARY KEY (branch_no, var_id)
);

-- SOAP call timing log written by WSMonitorExtension (PosServiceBll.AddPerformanceTranceLog).
CREATE TABLE t_sys_ws_trace_log (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    log_type     varchar(10)   NULL,
    pos_id       varchar(20)   NULL,
    method_name  varchar(100)  NULL,
    elapsed_ms   varchar(20)   NULL,
    log_info     varchar(1000) NULL,
    client_ip    varchar(100)  NULL,
    memo         varchar(255)  NULL,
    delay_ms     varchar(20)   NULL,
    oper_date    datetime      NULL
);

-- Certificate bags: the certificates in a bag (certbags_id = t_vip_certbags_set.flow_id) and the bags a card bought
-- at the till (016 entity columns, plus how it was paid; flow_type 1 sold, -1 returned against ori_flow_no).
CREATE TABLE t_vip_certbags_set_detail (
    certbags_id  varchar(20)    NOT NULL,
    cert_code    varchar(20)    NOT NULL,
    cert_num     numeric(16, 4) NULL,
    PRIMARY KEY (certbags_id, cert_code)
);

CREATE TABLE t_vip_certbags_flow (
    flow_id         numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id         varchar(20)    NULL,
    certbags_id     varchar(20)    NULL,
    sale_num        int            NULL,
    certbags_price  numeric(16, 4) NULL,
    flow_no         varchar(30)    NULL,
    branch_no       varchar(6)     NULL,
    oper_date       datetime       NULL,
    oper_id         varchar(6)     NULL,
    sale_man        varchar(6)     NULL,
    pay_way         varchar(4)     NULL,
    pay_card        varchar(60)    NULL,
    pay_amt         numeric(16, 4) NULL,
    flow_type       varchar(2)     NULL,
    ori_flow_no     varchar(30)    NULL,
    memo            varchar(255)   NULL
);

-- Count sheets (CR) the till saves against a check batch (t_im_check_init): 016 entity columns; the lines
-- (t_im_check_detail, created by 004) get the entity's columns too.
CREATE TABLE t_im_check_master (
    sheet_no      varchar(30)    NOT NULL PRIMARY KEY,
    trans_no      varchar(4)     NULL,
    check_no      varchar(30)    NULL,
    branch_no     varchar(6)     NULL,
    oper_range    varchar(20)    NULL,
    dup_process   varchar(1)     NULL,
    check_cls     varchar(20)    NULL,
    sheet_amt     numeric(16, 4) NULL,
    approve_flag  varchar(1)     NULL,
    confirm_man   varchar(6)     NULL,
    work_date     datetime       NULL,
    com_flag      varchar(1)     NULL,
    voucher_no    varchar(30)    NULL,
    oper_id       varchar(6)     NULL,
    oper_date     datetime       NULL,
    memo          varchar(255)   NULL
);
ALTER TABLE t_im_check_detail ADD row_id int NULL;
ALTER TABLE t_im_check_detail ADD check_date datetime NULL;
ALTER TABLE t_im_check_detail ADD in_price numeric(16, 4) NULL;
ALTER TABLE t_im_check_detail ADD sale_price numeric(16, 4) NULL;
ALTER TABLE t_im_check_detail ADD recheck_qty numeric(16, 4) NULL;
ALTER TABLE t_im_check_detail ADD stock_qty numeric(16, 4) NULL;
ALTER TABLE t_im_check_detail ADD item_barcode varchar(40) NULL;
ALTER TABLE t_im_check_detail ADD produce_date datetime NULL;
ALTER TABLE t_im_check_detail ADD valid_date datetime NULL;
ALTER TABLE t_im_check_detail ADD memo varchar(255) NULL;
