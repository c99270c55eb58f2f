-- 023_BLL (WxMessageSend, the member SMS/WeChat message service) on an eShop5 store database: the system and
-- message settings it reads at start, the member and message tables its jobs read and write, and one member.
-- Columns come from the SQL in 023's DataOfSqlServer and 001's (which 023 uses).

CREATE TABLE t_sys_system (
    sys_var_id     varchar(40)  NOT NULL PRIMARY KEY,
    sys_var_name   varchar(100) NULL,
    sys_var_value  varchar(255) NULL,
    is_changed     varchar(4)   NULL,
    sys_var_desc   varchar(255) NULL,
    sys_ver_flag   varchar(10)  NULL,
    sys_inited     varchar(1)   NULL,
    memo           varchar(255) NULL
);

CREATE TABLE mess_t_sys_system (
    sys_var_id     varchar(40)  NOT NULL PRIMARY KEY,
    sys_var_name   varchar(100) NULL,
    sys_var_value  varchar(500) NULL
);

CREATE TABLE t_sys_parameters (
    Sys_var_id     varchar(40)  NOT NULL PRIMARY KEY,
    Sys_var_value  varchar(255) NULL
);

CREATE TABLE t_bd_branch_info (
    branch_no    varchar(20)  NOT NULL PRIMARY KEY,
    branch_name  varchar(60)  NULL,
    address      varchar(100) NULL,
    branch_tel   varchar(40)  NULL,
    branch_clsno varchar(40)  NULL
);

CREATE TABLE t_rm_vip_type (
    type_id    varchar(10) NOT NULL PRIMARY KEY,
    type_name  varchar(40) NULL,
    acc_flag   varchar(1)  NULL
);

CREATE TABLE t_rm_vip_info (
    card_id       varchar(30)  NOT NULL PRIMARY KEY,
    card_no       varchar(30)  NULL,
    card_type     varchar(10)  NULL,
    card_status   varchar(1)   NULL,
    vip_name      varchar(40)  NULL,
    vip_sex       varchar(4)   NULL,
    vip_tel       varchar(40)  NULL,
    social_id     varchar(30)  NULL,
    mobile        varchar(20)  NULL,
    vip_add       varchar(100) NULL,
    live_place    varchar(100) NULL,
    birthday      datetime     NULL,
    bth_flag      varchar(1)   NULL,
    openid        varchar(60)  NULL,
    residual_amt  varchar(100) NULL,
    acc_num       decimal(16,4) NULL,
    dec_num       decimal(16,4) NULL,
    branch_no       varchar(20)  NULL,
    vip_start_date  datetime     NULL,
    oper_date       datetime     NULL
);

CREATE TABLE t_rm_vip_info_spec_mombaby (
    card_id        varchar(30) NOT NULL,
    baby_name      varchar(40) NULL,
    baby_birthday  datetime    NULL,
    birth_flag     varchar(1)  NULL
);

CREATE TABLE mess_t_vip_message (
    flow_id        numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    mess_type      varchar(2)    NULL,
    send_flag      varchar(1)    NULL,
    oper_date      datetime      NULL DEFAULT (getdate()),
    branch_no      varchar(20)   NULL,
    card_id        varchar(30)   NULL,
    card_type      varchar(10)   NULL,
    to_card_type   varchar(10)   NULL,
    father_card    varchar(30)   NULL,
    giv_acc_num    decimal(16,4) NULL,
    oper_type      varchar(2)    NULL,
    change_amt     decimal(16,4) NULL,
    savelist_amt   decimal(16,4) NULL,
    flow_no        varchar(40)   NULL,
    item_no        varchar(40)   NULL,
    acc_num        decimal(16,4) NULL,
    flow_amt       decimal(16,4) NULL,
    send_year      varchar(10)   NULL,
    send_date      varchar(20)   NULL,
    card_little    varchar(20)   NULL,
    send_flag_wx   varchar(1)    NULL,
    plan_no        varchar(40)   NULL,
    mess           varchar(1000) NULL
);

CREATE TABLE t_ms_mess_flow (
    flow_id    numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    cust_no    varchar(30)   NULL,
    group_no   varchar(30)   NULL,
    mobile     varchar(20)   NULL,
    oper_id    varchar(20)   NULL,
    oper_date  datetime      NULL,
    send_date  datetime      NULL,
    mess       varchar(1000) NULL,
    region     varchar(1)    NULL,
    mess_id    varchar(30)   NULL,
    memo       varchar(200)  NULL,
    cust_name  varchar(40)   NULL,
    card_id    varchar(30)   NULL,
    wx_flag    varchar(1)    NULL
);

CREATE TABLE mess_t_sys_breakpoint (
    breakpoint_id    varchar(60)  NOT NULL,
    breakpoint_val   varchar(60)  NULL,
    Type_describe    varchar(100) NULL,
    Oper_date        datetime     NULL,
    Breakpoint_type  varchar(10)  NULL
);

CREATE TABLE t_rm_vip_savelist (
    flow_id     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no     varchar(40)   NULL,
    card_id     varchar(30)   NULL,
    card_no     varchar(30)   NULL,
    branch_no   varchar(20)   NULL,
    oper_type   varchar(2)    NULL,
    oper_des    varchar(100)  NULL,
    consum_amt  decimal(16,4) NULL,
    real_amt    decimal(16,4) NULL,
    remain_amt  decimal(16,4) NULL,
    specsav_flag varchar(1)   NULL,
    ope_date    datetime      NULL,
    com_flag    varchar(1)    NULL
);

CREATE TABLE t_rm_vip_acclist (
    flow_id     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no     varchar(40)   NULL,
    card_id     varchar(30)   NULL,
    card_no     varchar(30)   NULL,
    branch_no   varchar(20)   NULL,
    oper_type   varchar(2)    NULL,
    oper_des    varchar(100)  NULL,
    acc_num     decimal(16,4) NULL,
    remain_acc  decimal(16,4) NULL,
    ope_date    datetime      NULL,
    com_flag    varchar(1)    NULL
);

-- The day summary the owner's daily report reads (GetBranchSaleData).
CREATE TABLE t_da_jxc_daysum (
    branch_no       varchar(20)    NOT NULL,
    item_no         varchar(40)    NOT NULL,
    oper_date       datetime       NOT NULL,
    so_qty          decimal(16,4)  NULL,
    so_amt          decimal(16,4)  NULL,
    pos_qty         decimal(16,4)  NULL,
    pos_amt         decimal(16,4)  NULL,
    pos_ret_qty     decimal(16,4)  NULL,
    pos_ret_amt     decimal(16,4)  NULL,
    pos_send_qty    decimal(16,4)  NULL,
    avg_cost_amt    decimal(16,4)  NULL,
    avg_profit_amt  decimal(16,4)  NULL
);

CREATE TABLE t_rm_payflow (
    flow_id       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no       varchar(40)   NULL,
    card_id       varchar(30)   NULL,
    card_no       varchar(30)   NULL,
    sell_way      varchar(2)    NULL,
    sale_amount   decimal(16,4) NULL,
    pay_amount    decimal(16,4) NULL,
    oper_orderno  varchar(40)   NULL,
    rdm_no        varchar(40)   NULL,
    oper_date     datetime      NULL,
    com_flag      varchar(1)    NULL
);

CREATE TABLE t_rm_tend_luggage_info (
    flow_id    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no    varchar(40)  NULL,
    card_no    varchar(30)  NULL,
    item_no    varchar(40)  NULL,
    other2     varchar(40)  NULL,
    branch_no  varchar(20)  NULL,
    sell_way   varchar(2)   NULL,
    com_flag   varchar(1)   NULL,
    memo       varchar(100) NULL,
    limit_qty  decimal(16,4) NULL,
    real_qty   decimal(16,4) NULL,
    oper_date  datetime     NULL
);

CREATE TABLE t_rm_gift_certificate (
    Flow_id      int IDENTITY(1,1) NOT NULL,
    giftcert_no  varchar(40)   NOT NULL PRIMARY KEY,
    cert_code    varchar(20)   NULL,
    gift_type    varchar(10)   NULL,
    gift_money   decimal(16,4) NULL,
    card_id      varchar(30)   NULL,
    plan_no      varchar(40)   NULL,
    status       varchar(1)    NULL,
    used_type    varchar(1)    NULL,
    oper_id      varchar(20)   NULL,
    oper_date    datetime      NULL,
    begin_date   datetime      NULL,
    end_date     datetime      NULL,
    send_branch  varchar(20)   NULL,
    send_flowno  varchar(40)   NULL,
    flow_no      varchar(40)   NULL
);

CREATE TABLE t_rm_giftcert_baseinfo (
    cert_code  varchar(20)  NOT NULL PRIMARY KEY,
    cert_type  varchar(20)  NULL,
    memo       varchar(100) NULL,
    week       varchar(7)   NULL,
    consume_amt decimal(16,4) NULL,
    begin_date    datetime    NULL,
    end_date      datetime    NULL,
    validity_type varchar(1)  NULL,
    start_day     int         NULL
);

CREATE TABLE t_rm_vip_storedinfo (
    server_no    varchar(20) NOT NULL PRIMARY KEY,
    server_name  varchar(60) NULL,
    stored_flag  varchar(1)  NULL,
    begin_flag   varchar(1)  NULL,
    consum_count int         NULL
);

CREATE TABLE t_rm_vip_stored (
    sheet_no      varchar(40)   NOT NULL PRIMARY KEY,
    card_id       varchar(30)   NULL,
    server_no     varchar(20)   NULL,
    tot_num       decimal(16,4) NULL,
    ret_num       decimal(16,4) NULL,
    real_money    decimal(16,4) NULL,
    approve_flag  varchar(1)    NULL,
    oper_date     datetime      NULL,
    valid_date    datetime      NULL,
    cust_no       varchar(30)   NULL,
    cust_name     varchar(40)   NULL,
    tel_no        varchar(20)   NULL
);

CREATE TABLE t_rm_vip_stored_saleflow (
    flow_id        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_no       varchar(40)   NULL,
    branch_no      varchar(20)   NULL,
    consume_count  int           NULL,
    oper_date      datetime      NULL,
    approve_date   datetime      NULL
);

CREATE TABLE t_rm_vipupgrade_record (
    flow_id       numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id       varchar(30)   NULL,
    old_cardtype  varchar(10)   NULL,
    new_cardtype  varchar(10)   NULL,
    upgrade_type  varchar(1)    NULL,
    oper_date     datetime      NULL,
    auto_flag     varchar(1)    NULL,
    memo          varchar(255)  NULL
);

CREATE TABLE t_rm_vip_manualgrade_record (
    flow_id    numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id    varchar(30)   NULL,
    oper_date  datetime      NULL
);

CREATE TABLE t_rm_vip_plus (
    plus_no    varchar(20) NOT NULL PRIMARY KEY,
    plus_name  varchar(40) NULL
);

CREATE TABLE t_rm_vip_plusinfo (
    card_id    varchar(30) NOT NULL,
    plus_no    varchar(20) NULL,
    stop_flag  varchar(1)  NULL,
    end_date   datetime    NULL
);

CREATE TABLE t_rm_vip_plusflow (
    flow_id    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no    varchar(40) NULL,
    card_id    varchar(30) NULL,
    plus_no    varchar(20) NULL,
    oper_date  datetime    NULL,
    com_flag   varchar(1)  NULL
);

-- The rebates the rebate notices read (t_rm_vip_rebate), the timed-service packages the package top-up notice reads,
-- the POS API call log the monitor job uploads and clears, the baby marketing plans BabyMarktingSentGift reads, and
-- the operators, roles, items and till sale lines the daily summary to decision makers and the stored-card payment
-- notice read.
CREATE TABLE t_rm_vip_rebate (
    voucher_no  varchar(40)   NULL,
    card_id     varchar(30)   NULL,
    oper_type   varchar(2)    NULL,
    send_flag   varchar(1)    NULL,
    send_cnt    decimal(16,4) NULL,
    send_amt    decimal(16,4) NULL,
    oper_date   datetime      NULL
);

CREATE TABLE t_rm_vip_stored_package (
    sheet_no      varchar(40) NOT NULL PRIMARY KEY,
    package_no    varchar(20) NULL,
    approve_flag  varchar(1)  NULL,
    oper_date     datetime    NULL,
    approve_date  datetime    NULL
);

CREATE TABLE t_rm_vip_packageinfo (
    package_no    varchar(20) NOT NULL PRIMARY KEY,
    package_name  varchar(60) NULL,
    pack_way      varchar(1)  NULL
);

CREATE TABLE t_rm_vip_packageinfo_detail (
    package_no          varchar(20) NULL,
    server_no           varchar(20) NULL,
    default_valid_date  varchar(40) NULL
);

CREATE TABLE t_sys_trace_apilog (
    pos_flag      varchar(20)   NULL,
    method_name   varchar(100)  NULL,
    invoke_spend  decimal(16,4) NULL,
    create_date   datetime      NULL
);

CREATE TABLE t_vip_bs_plan_master (
    plan_no       varchar(40) NOT NULL PRIMARY KEY,
    vip_type      varchar(20) NULL,
    cal_type      int         NULL,
    begin_date    datetime    NULL,
    end_date      datetime    NULL,
    approve_flag  varchar(1)  NULL,
    confirm_date  datetime    NULL
);

CREATE TABLE t_vip_bs_plan_time (
    time_guid    varchar(40) NOT NULL PRIMARY KEY,
    plan_no      varchar(40) NULL,
    birth_days   int         NULL,
    birth_range  varchar(40) NULL
);

CREATE TABLE t_vip_bs_plan_cert (
    time_guid  varchar(40) NULL,
    plan_no    varchar(40) NULL,
    cert_code  varchar(20) NULL,
    send_num   int         NULL,
    pre_day    int         NULL
);

CREATE TABLE t_sys_operator (
    oper_id        varchar(6)  NOT NULL PRIMARY KEY,
    oper_name      varchar(40) NULL,
    mobile         varchar(20) NULL,
    openid         varchar(60) NULL,
    area_no        varchar(40) NULL,
    branch_no      varchar(20) NULL,
    decision_flag  varchar(1)  NULL
);

CREATE TABLE t_sys_oper_roles (
    oper_id  varchar(6) NOT NULL,
    role_id  varchar(6) NOT NULL
);

CREATE TABLE t_sys_role (
    role_id  varchar(6) NOT NULL PRIMARY KEY,
    branch   varchar(6) NULL
);

CREATE TABLE t_bd_item_info (
    item_no        varchar(40)   NOT NULL PRIMARY KEY,
    item_name      varchar(100)  NULL,
    item_sup_flag  varchar(1)    NULL,
    sup_rate       decimal(16,4) NULL
);

CREATE TABLE t_rm_saleflow (
    flow_id    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no    varchar(40) NULL,
    branch_no  varchar(20) NULL,
    card_id    varchar(30) NULL,
    item_no    varchar(40) NULL,
    oper_date  datetime    NULL
);

-- Start settings: WeChat only (send_type 1), a round every 1 minute, sending all day.
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('send_type', '发送方式', '1');
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('onlySendWx', '只发微信', '0');
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('link_net_messname', '短信签名', '门店');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('auto_time', '发送间隔(分钟)', '1');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('time_Start', '发送开始', '00:00');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('time_end', '发送结束', '23:59:59');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('saleSMS_sendTitem', '短信时段', '00:00/23:59:59');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('allsalehh', '有效小时', '24');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('vip', '会员生日', '1/3/#cust，祝您生日快乐！');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('acc_num', '积分满', '1/500/#cust，您的积分已满500分');

INSERT INTO t_rm_vip_type (type_id, type_name, acc_flag) VALUES ('01', '普通会员', '1');

-- Two members: one whose birthday is tomorrow, one whose points reached 500 (a notice the POS left waiting).
-- On its first round the service queues the birthday greeting and the points notice for WeChat.
INSERT INTO t_rm_vip_info (card_id, card_no, card_type, card_status, vip_name, vip_sex, mobile, birthday, branch_no)
VALUES ('V0001', 'V0001', '01', '0', '王芳', '女', '13800000000', DATEADD(year, -30, DATEADD(day, 1, GETDATE())), '0001');
INSERT INTO t_rm_vip_info (card_id, card_no, card_type, card_status, vip_name, vip_sex, mobile, acc_num, vip_start_date, branch_no)
VALUES ('V0002', 'V0002', '01', '0', '李强', '男', '13900000000', 520, DATEADD(year, -1, GETDATE()), '0001');
INSERT INTO mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, oper_date) VALUES ('2', 'J', '0', '0000', 'V0002', GETDATE());

-- ProductEshop5 (eShop5): the special-purpose stored value (专项储值) that the #save label of its notices adds to the balance.
CREATE TABLE t_rm_vip_specsav (
    flow_id     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id     varchar(30)   NULL,
    acc_num     decimal(16,4) NULL,
    dec_num     decimal(16,4) NULL,
    end_date    datetime      NULL
);
