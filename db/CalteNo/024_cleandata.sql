-- 024_EVMETORISHOP4, SYSCleanDataBll (系统管理 - 数据清理): the tables it cleans that no other file creates, with the
-- columns of their entities (016 t_rm_operator_log, t_im_flow).

-- 收银日志: the cashiers' operation log the POS uploads.
CREATE TABLE t_rm_operator_log (
    flow_no      numeric(18, 0) NOT NULL,
    oper_date    datetime       NOT NULL,
    sheet_no     varchar(30)    NULL,
    item_no      varchar(40)    NULL,
    cashier_no   varchar(20)    NULL,
    oper_type    varchar(10)    NULL,
    money        numeric(16, 4) NULL,
    shift        varchar(10)    NULL,
    vip_id       varchar(30)    NULL,
    card_no      varchar(30)    NULL,
    cash_no      varchar(20)    NULL,
    price        numeric(16, 4) NULL,
    process      varchar(100)   NULL,
    com_flag     varchar(1)     NULL,
    memo         varchar(200)   NULL,
    award_grant  varchar(20)    NULL,
    branch_no    varchar(6)     NULL
);

-- 业务流水: the stock flow of every sheet line.
CREATE TABLE t_im_flow (
    flow_id       numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    voucher_no    varchar(20)    NULL,
    oper_date     datetime       NULL,
    item_no       varchar(40)    NULL,
    real_qty      numeric(16, 4) NULL,
    price         numeric(16, 4) NULL,
    sale_price    numeric(16, 4) NULL,
    sheet_amt     numeric(16, 4) NULL,
    branch_no     varchar(6)     NULL,
    d_branch_no   varchar(6)     NULL,
    trans_no      varchar(4)     NULL,
    db_no         varchar(1)     NULL,
    pre_qnty      numeric(16, 4) NULL,
    cost_price    numeric(16, 4) NULL,
    supcust_no    varchar(20)    NULL,
    sale_way      varchar(1)     NULL,
    oper_id       varchar(6)     NULL,
    valid_date    datetime       NULL,
    acc_date      datetime       NULL,
    pay_flag      varchar(1)     NULL,
    sup_sale_way  varchar(1)     NULL,
    sup_ly_rate   numeric(16, 4) NULL,
    profit_amt    numeric(16, 4) NULL,
    pos_id        varchar(10)    NULL,
    memo          varchar(200)   NULL,
    sale_date     datetime       NULL,
    dpfm_type     varchar(1)     NULL,
    order_man     varchar(20)    NULL,
    return_rate   numeric(16, 4) NULL,
    cls_rate      numeric(16, 4) NULL,
    brand_rate    numeric(16, 4) NULL,
    inPrice       numeric(16, 4) NULL,
    com_flag      varchar(1)     NULL,
    pre_qnty_ret  numeric(16, 4) NULL,
    upload_date   datetime       NULL,
    batch_flag    varchar(1)     NULL
);
