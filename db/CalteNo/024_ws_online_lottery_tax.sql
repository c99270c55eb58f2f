-- The tills' web services (021 PosService.Orders/.SheetsAndMembers: 024 PosServiceBll's ChOrder, Lottery,
-- VipValueAdded and Weight pieces, 027 VipAppointmentBll and
-- PosTaxTicketBll): online return/exchange applications, the stores' take-out shop numbers, birthday-plan flows,
-- face bindings, lotteries and online prizes, online score exchange, tax tickets and appointments.
-- Columns from the 016 entities of the same name where there is one.

-- 退换货申请 (线上维权): order_state 0 待处理, 1 同意, 2 驳回, 3 完成; order_type T 退货, H 换货.
CREATE TABLE t_rm_chorder_new (
    sheet_no       varchar(30)    NOT NULL PRIMARY KEY,
    branch_no      varchar(6)     NULL,
    order_no       varchar(40)    NULL,
    flow_no        varchar(30)    NULL,
    business_type  varchar(10)    NULL,
    order_type     varchar(1)     NULL,
    order_state    varchar(2)     NULL,
    cur_flow_id    varchar(10)    NULL,
    card_id        varchar(20)    NULL,
    cust_name      varchar(60)    NULL,
    cust_tel       varchar(30)    NULL,
    amount         numeric(16, 4) NULL,
    apply_reason   varchar(255)   NULL,
    back_reason    varchar(255)   NULL,
    urge_flag      varchar(1)     NULL,
    modify_type    varchar(20)    NULL,
    modify_oper    varchar(6)     NULL,
    modify_date    datetime       NULL,
    oper_date      datetime       NULL,
    memo           varchar(255)   NULL
);

CREATE TABLE t_rm_chorder_new_detail (
    sheet_no   varchar(30)    NOT NULL,
    row_id     int            NOT NULL,
    item_no    varchar(40)    NULL,
    item_name  varchar(100)   NULL,
    qty        numeric(16, 4) NULL,
    price      numeric(16, 4) NULL,
    amt        numeric(16, 4) NULL,
    PRIMARY KEY (sheet_no, row_id)
);

-- 外卖平台门店号: the store's shop number on each platform (business_type EL 饿了么, MT 美团 ...).
CREATE TABLE t_bd_branch_online (
    branch_no         varchar(6)  NOT NULL,
    business_type     varchar(10) NOT NULL,
    online_branch_no  varchar(60) NULL,
    PRIMARY KEY (branch_no, business_type)
);

CREATE TABLE t_vip_birthday_plan_flow (
    flow_id    bigint      IDENTITY(1,1) NOT NULL PRIMARY KEY,
    plan_no    varchar(20) NULL,
    card_id    varchar(20) NULL,
    branch_no  varchar(6)  NULL,
    flow_no    varchar(30) NULL,
    oper_date  datetime    NULL
);

-- 人脸绑定: the card a face id belongs to.
CREATE TABLE t_rm_vip_face (
    face_id    varchar(60) NOT NULL PRIMARY KEY,
    card_id    varchar(20) NULL,
    mobile     varchar(20) NULL,
    iswx       varchar(1)  NULL,
    oper_date  datetime    NULL
);

-- 抽奖: flag 0 未抽, 1 已抽, 2 作废.
CREATE TABLE t_wx_lottery_his (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    branch_no    varchar(6)     NULL,
    card_id      varchar(20)    NULL,
    flow_no      varchar(30)    NULL,
    sale_amount  numeric(16, 4) NULL,
    oper_date    datetime       NULL,
    shopid       varchar(40)    NULL,
    lottery_id   bigint         NULL,
    award_id     bigint         NULL,
    full_money   numeric(16, 4) NULL,
    num          int            NULL,
    flag         varchar(1)     NULL,
    com_flag     varchar(1)     NULL,
    memo         varchar(255)   NULL
);

CREATE TABLE t_wx_lottery_draw_info (
    flow_id          numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id               bigint         NULL,
    shopid           varchar(40)    NULL,
    award_name       varchar(100)   NULL,
    typeflag         int            NULL,
    fullmoney        numeric(16, 4) NULL,
    starttime        datetime       NULL,
    endtime          datetime       NULL,
    num              numeric(16, 4) NULL,
    onlineoroffline  int            NULL,
    award_id         bigint         NULL,
    useflag          varchar(1)     NULL,
    num2             numeric(16, 4) NULL,
    num3             numeric(16, 4) NULL,
    num4             numeric(16, 4) NULL,
    num5             numeric(16, 4) NULL,
    num6             numeric(16, 4) NULL,
    fullmoney2       numeric(16, 4) NULL,
    fullmoney3       numeric(16, 4) NULL,
    fullmoney4       numeric(16, 4) NULL,
    fullmoney5       numeric(16, 4) NULL,
    fullmoney6       numeric(16, 4) NULL,
    award_id2        bigint         NULL,
    award_id3        bigint         NULL,
    award_id4        bigint         NULL,
    award_id5        bigint         NULL,
    award_id6        bigint         NULL,
    is_gf            varchar(1)     NULL
);

CREATE TABLE t_sys_branch_draw_set (
    flow_id    numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    branch_no  varchar(6)   NULL,
    shopid     varchar(40)  NULL,
    award_id   varchar(40)  NULL,
    draw_flag  varchar(1)   NULL,
    memo       varchar(255) NULL
);

-- 线上活动奖品: get_flag 0 未领, 1 已领.
CREATE TABLE t_rm_online_prize (
    id          bigint         IDENTITY(1,1) NOT NULL PRIMARY KEY,
    shopid      varchar(40)    NULL,
    branch_no   varchar(6)     NULL,
    mobile      varchar(20)    NULL,
    card_id     varchar(20)    NULL,
    award_id    bigint         NULL,
    award_name  varchar(100)   NULL,
    num         numeric(16, 4) NULL,
    flow_no     varchar(30)    NULL,
    get_flag    varchar(1)     NULL,
    get_date    datetime       NULL,
    get_oper    varchar(6)     NULL,
    oper_date   datetime       NULL,
    memo        varchar(255)   NULL
);

-- 线上积分兑换: the items a card took for its points; send_flag 1 送货, 0 自提.
CREATE TABLE t_rm_olscore_flow (
    flow_id       numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no       varchar(30)    NULL,
    branch_no     varchar(6)     NULL,
    card_id       varchar(20)    NULL,
    item_no       varchar(40)    NULL,
    item_barcode  varchar(40)    NULL,
    qty           numeric(16, 4) NULL,
    send_flag     varchar(1)     NULL,
    acc_num       numeric(16, 4) NULL,
    amt           numeric(16, 4) NULL,
    oper_id       varchar(6)     NULL,
    oper_guid     varchar(60)    NULL,
    oper_date     datetime       NULL
);

CREATE TABLE t_rm_tax_ticket (
    Id               bigint         IDENTITY(1,1) NOT NULL PRIMARY KEY,
    branch_no        varchar(20)    NULL,
    sale_flow_no     varchar(30)    NULL,
    payer            varchar(60)    NULL,
    checker          varchar(60)    NULL,
    saler_addr       varchar(200)   NULL,
    saler_tel        varchar(40)    NULL,
    saler_bank       varchar(100)   NULL,
    saler_account    varchar(60)    NULL,
    ticket_category  varchar(20)    NULL,
    amount           numeric(16, 4) NOT NULL DEFAULT 0,
    card_id          varchar(20)    NULL,
    memo             varchar(255)   NULL,
    ticket_no        varchar(40)    NULL,
    ticket_code      varchar(40)    NULL,
    oper_date        datetime       NULL,
    oper_id          varchar(6)     NULL,
    sale_man         varchar(20)    NULL
);

-- 预约: appointment_status as ApponintmentStatusEnum (1 待确认, 2 已确认, 3 已取消, 4 已到店, 5 已评价).
CREATE TABLE t_rm_vip_appointment (
    v_guid              varchar(40)  NOT NULL PRIMARY KEY,
    branch_no           varchar(6)   NULL,
    card_id             varchar(20)  NULL,
    service_id          varchar(20)  NULL,
    appointment_date    datetime     NOT NULL,
    begin_date          varchar(10)  NULL,
    end_date            varchar(10)  NULL,
    oper_date           datetime     NOT NULL,
    oper_id             varchar(6)   NULL,
    check_date          datetime     NULL,
    check_oper_id       varchar(6)   NULL,
    cancel_date         datetime     NULL,
    cancel_oper_id      varchar(6)   NULL,
    arrive_date         datetime     NULL,
    arrive_oper_id      varchar(6)   NULL,
    memo                varchar(255) NULL,
    appointment_status  int          NOT NULL DEFAULT 1,
    server_no           varchar(20)  NULL,
    technician_no       varchar(40)  NULL
);

-- 抵扣金有效期 (days) read by the tills.
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('pay_method_validity', '抵扣金有效期(天)', '30');

-- 取货行的寄存单号 (sell_way B lines name their deposit flow here, as 023's reports read it).
ALTER TABLE t_rm_tend_luggage_info ADD other2 varchar(100) NULL;
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('privacy_link', '公司网站公开链接 (POS 登录)', '');
