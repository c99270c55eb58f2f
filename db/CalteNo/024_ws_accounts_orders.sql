-- The tills' web services (021 PosService.asmx.cs and PosService.CardsAndRegister.asmx.cs: 024 PosServiceBll's
-- Order, Pay, Tend and Vip pieces): the cashiers' shift accounts, customer orders and their payments, non-sale bills,
-- the coupons used at the till and the members' health checks.

-- 交班记录 (columns of the 016 entity t_rm_pos_account)
CREATE TABLE t_rm_pos_account (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    branch_no   varchar(6)     NULL,
    pos_no      varchar(8)     NULL,
    cashier_id  varchar(6)     NULL,
    oper_date   datetime       NULL,
    start_time  datetime       NULL,
    end_time    datetime       NULL,
    sale_amt    numeric(16, 4) NULL,
    hand_amt    numeric(16, 4) NULL,
    com_flag    varchar(1)     NULL
);

-- 客订单: order_status 0 open, 1 sent (out_flow_no the sale), 2 returned (out_flow_no the refund)
CREATE TABLE t_rm_cus_order (
    flow_no       varchar(30)    NOT NULL,
    flow_id       int            NOT NULL,
    branch_no     varchar(6)     NOT NULL,
    item_no       varchar(20)    NULL,
    order_qty     numeric(16, 4) NULL,
    send_qty      numeric(16, 4) NULL,
    sale_price    numeric(16, 4) NULL,
    sale_money    numeric(16, 4) NULL,
    card_id       varchar(20)    NULL,
    cust_name     varchar(60)    NULL,
    cust_tel      varchar(30)    NULL,
    oper_id       varchar(6)     NULL,
    sale_man      varchar(20)    NULL,
    oper_date     datetime       NULL,
    pre_date      datetime       NULL,
    out_date      datetime       NULL,
    out_flow_no   varchar(30)    NULL,
    order_status  varchar(1)     NULL,
    memo          varchar(255)   NULL,
    CONSTRAINT PK_t_rm_cus_order PRIMARY KEY (branch_no, flow_no, flow_id)
);

-- 订单收款 / 退款 (sell_way A received, B paid back)
CREATE TABLE t_rm_cus_order_pay (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no     varchar(30)    NULL,
    branch_no   varchar(6)     NULL,
    sell_way    varchar(1)     NULL,
    pay_way     varchar(4)     NULL,
    pay_amount  numeric(16, 4) NULL,
    pay_card    varchar(20)    NULL,
    oper_id     varchar(6)     NULL,
    counter_no  varchar(8)     NULL,
    sale_man    varchar(20)    NULL,
    oper_date   datetime       NULL,
    memo        varchar(100)   NULL
);

-- 非交易单 (the till's cash in / out and other non-sale bills)
CREATE TABLE t_rm_fjy_bill (
    flow_id    numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no    varchar(30)    NULL,
    branch_no  varchar(6)     NULL,
    pos_id     varchar(8)     NULL,
    fjy_type   varchar(10)    NULL,
    amount     numeric(16, 4) NULL,
    oper_id    varchar(6)     NULL,
    oper_date  datetime       NULL,
    memo       varchar(255)   NULL
);

-- 优惠券使用流水 (sell_way A used, B given back)
CREATE TABLE t_rm_tend_vip_flow (
    flow_id    numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    branch_no  varchar(6)     NULL,
    flow_no    varchar(30)    NULL,
    card_id    varchar(20)    NULL,
    card_no    varchar(20)    NULL,
    item_no    varchar(20)    NULL,
    qty        numeric(16, 4) NULL,
    sell_way   varchar(1)     NULL,
    oper_id    varchar(6)     NULL,
    sale_man   varchar(20)    NULL,
    oper_date  datetime       NULL
);

-- 会员身体检查信息
CREATE TABLE t_rm_vip_health (
    flow_id         numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id         varchar(20)    NOT NULL,
    check_date      datetime       NULL,
    height          numeric(10, 2) NULL,
    weight          numeric(10, 2) NULL,
    blood_pressure  varchar(20)    NULL,
    blood_sugar     numeric(10, 2) NULL,
    body_fat        numeric(10, 2) NULL,
    check_result    varchar(255)   NULL,
    oper_id         varchar(6)     NULL,
    memo            varchar(255)   NULL
);
