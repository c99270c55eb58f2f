-- 001_EVMETORAutoMess (the AutoSendMsg tray program) on an eShop5 store database: the common phrases
-- (message templates) its template picker lists and edits. The settings and member tables it shares
-- with 023_BLL are created in 023_bll.sql.

CREATE TABLE t_ms_comm_used (
    id            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    mess_title    varchar(50)   NULL,
    mess_content  varchar(500)  NULL,
    mess_type     varchar(20)   NULL
);

INSERT INTO t_ms_comm_used (mess_title, mess_content, mess_type) VALUES ('生日祝福', '#cust#sex，祝您生日快乐！', '会员生日');

-- 001 AutoSendMsg: the days each member's bought item lasts, which the use-day reminder
-- (GetVipUseDays) reads with the member's sales since lastsale_date.
CREATE TABLE t_vip_item_useday (
    card_id        varchar(30)  NOT NULL,
    item_no        varchar(40)  NOT NULL,
    use_day        int          NULL,
    lastsale_date  datetime     NULL
);

-- 001 AutoSendMsg: the company name the message-count report sends (GetCustomName) and the
-- stock flow the eShop4 and eBeauty5 decision-maker reports total today's sales from (GetSaleData).
CREATE TABLE t_sys_customer (
    name  varchar(100) NULL
);

CREATE TABLE t_im_flow (
    flow_id     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    oper_date   datetime      NULL,
    item_no     varchar(40)   NULL,
    branch_no   varchar(20)   NULL,
    trans_no    varchar(4)    NULL,
    sale_way    varchar(1)    NULL,
    real_qty    decimal(16,4) NULL,
    cost_price  decimal(16,4) NULL,
    sheet_amt   decimal(16,4) NULL,
    profit_amt  decimal(16,4) NULL
);
