-- PLUS memberships and stored-value save plans (024 PosServiceBll.Plus: PlusCertValidate, BuyVipPlus,
-- SavCardAddAmtSavePlanAsync; columns as the 016 entities name them).

-- PLUS plans; a card's current membership is t_rm_vip_plusinfo, every sale of a plan one t_rm_vip_plusflow row.
CREATE TABLE t_rm_vip_plus (
    flow_id        numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    plus_no        varchar(20)    NOT NULL,
    plus_name      varchar(60)    NULL,
    sale_price     numeric(16, 4) NULL,
    valid_days     int            NULL,
    vip_type       varchar(8)     NULL,
    dpfm_type      varchar(1)     NULL,
    status         varchar(1)     NULL,
    return_rate    numeric(16, 4) NULL,
    limit_consume  numeric(16, 4) NULL,
    demo_flag      varchar(1)     NULL,
    stop_flag      varchar(1)     NULL,
    memo           varchar(255)   NULL
);

CREATE TABLE t_rm_vip_plusflow (
    flow_id     numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id     varchar(20)    NULL,
    card_no     varchar(20)    NULL,
    card_type   varchar(8)     NULL,
    plus_no     varchar(20)    NULL,
    branch_no   varchar(6)     NULL,
    flow_no     varchar(30)    NULL,
    sale_amt    numeric(16, 4) NULL,
    real_amt    numeric(16, 4) NULL,
    sell_way    varchar(1)     NULL,
    oper_id     varchar(6)     NULL,
    oper_date   datetime       NULL,
    sale_man    varchar(20)    NULL,
    return_amt  numeric(16, 4) NULL,
    com_flag    varchar(1)     NULL,
    valid_days  int            NULL,
    memo        varchar(255)   NULL,
    begin_date  datetime       NULL,
    end_date    datetime       NULL
);

-- Save plans: an approved plan of a save type gives the gift sheet (t_sg_sheet_*) of the highest tier a
-- recharge reaches; each gift sent is one t_sg_send_flow row.
CREATE TABLE t_vip_save_plan_master (
    plan_no        varchar(20)   NOT NULL PRIMARY KEY,
    plan_name      varchar(60)   NULL,
    plan_memo      varchar(255)  NULL,
    plan_priority  int           NULL,
    calc_flag      varchar(1)    NULL,
    calc_days      int           NULL,
    begin_date     datetime      NULL,
    end_date       datetime      NULL,
    save_type      varchar(2)    NULL,
    vip_type       varchar(255)  NULL,
    branch_list    varchar(1000) NULL,
    approve_flag   varchar(1)    NULL,
    oper_date      datetime      NULL,
    oper_man       varchar(6)    NULL,
    confirm_date   datetime      NULL,
    confirm_man    varchar(6)    NULL,
    stop_date      datetime      NULL,
    stop_man       varchar(6)    NULL
);

CREATE TABLE t_vip_save_plan_detail (
    flow_id    numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    plan_no    varchar(20)    NULL,
    sg_no      varchar(30)    NULL,
    send_num   int            NULL,
    save_amt   numeric(16, 4) NULL,
    stop_flag  varchar(1)     NULL,
    other1     varchar(100)   NULL,
    other2     varchar(100)   NULL,
    other3     varchar(100)   NULL,
    num1       varchar(20)    NULL,
    num2       varchar(20)    NULL,
    num3       varchar(20)    NULL,
    memo       varchar(255)   NULL
);

CREATE TABLE t_sg_sheet_master (
    sheet_no      varchar(30)   NOT NULL PRIMARY KEY,
    trans_no      varchar(4)    NULL,
    sheet_name    varchar(60)   NULL,
    sheet_memo    varchar(255)  NULL,
    approve_flag  varchar(1)    NULL,
    begin_date    datetime      NULL,
    end_date      datetime      NULL,
    oper_id       varchar(6)    NULL,
    oper_date     datetime      NULL,
    confirm_man   varchar(6)    NULL,
    work_date     datetime      NULL,
    stop_man      varchar(6)    NULL,
    stop_date     datetime      NULL,
    branch_no     varchar(6)    NULL,
    memo          varchar(255)  NULL
);

CREATE TABLE t_sg_sheet_detail_certificate (
    ID              numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_no        varchar(30)  NULL,
    send_cert_type  varchar(20)  NULL,
    send_num        int          NULL,
    send_total      int          NULL,
    memo            varchar(255) NULL
);

CREATE TABLE t_sg_send_flow (
    ID            numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id       varchar(20)    NULL,
    sheet_no      varchar(30)    NULL,
    item_type     varchar(10)    NULL,
    send_status   varchar(1)     NULL,
    voucher_no    varchar(30)    NULL,
    voucher_desc  varchar(100)   NULL,
    sheet_amt     numeric(16, 4) NULL,
    oper_id       varchar(6)     NULL,
    oper_date     datetime       NULL,
    memo          varchar(255)   NULL
);

-- A recharge gift paid in instalments (send_cnt of them): each row one instalment of send_amt, due at send_date,
-- paid to the card (send_flag 1, oper_date the payment) by 027 LogInAppService.ValueCardAutoRebate at a till's login.
CREATE TABLE t_rm_vip_rebate (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    voucher_no  varchar(30)    NULL,
    card_id     varchar(20)    NULL,
    branch_no   varchar(6)     NULL,
    send_cnt    int            NULL,
    send_amt    numeric(16, 4) NULL,
    send_date   datetime       NULL,
    send_flag   varchar(1)     NULL,
    oper_id     varchar(6)     NULL,
    oper_date   datetime       NULL
);

-- Technicians' shifts per weekday (t_bd_base_classes flow_id; 1 the store's appointment periods), the shifts'
-- times, and each store's appointment setting (app_interval minutes) with its periods (022 DRController).
CREATE TABLE t_bd_base_classes (
    flow_id     numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    class_name  varchar(60)    NULL,
    branch_no   varchar(6)     NULL,
    class_del   varchar(1)     NULL
);

CREATE TABLE t_bd_class_time (
    flow_no     numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_id     numeric(16, 0) NULL,
    begin_time  varchar(5)     NULL,
    end_time    varchar(5)     NULL,
    class_days  int            NULL
);

CREATE TABLE t_bd_technician_classes (
    flow_id        numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    technician_no  varchar(20)    NULL,
    we_mon         numeric(16, 0) NULL,
    we_tues        numeric(16, 0) NULL,
    we_wed         numeric(16, 0) NULL,
    we_thur        numeric(16, 0) NULL,
    we_fri         numeric(16, 0) NULL,
    we_sat         numeric(16, 0) NULL,
    we_sun         numeric(16, 0) NULL
);

CREATE TABLE t_bd_appointment_set (
    flow_id        numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    app_qty        int            NULL,
    app_interval   int            NULL,
    better_arrive  int            NULL,
    branch_no      varchar(6)     NULL,
    auto_confirm   varchar(1)     NULL,
    time_type      varchar(1)     NULL,
    time_days      int            NULL
);

CREATE TABLE t_bd_appointment_time (
    time_no     numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_id     numeric(16, 0) NULL,
    begin_time  varchar(5)     NULL,
    end_time    varchar(5)     NULL,
    vip_qty     int            NULL
);
