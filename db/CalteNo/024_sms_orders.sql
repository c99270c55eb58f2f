-- 短信流水: the messages the SMS pages (ProCode/Sms SendOne, SendGroup) sent or left for the automatic sender
-- (region '0'), as 001's and 023's message services read and write them.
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

-- 微商城订单: the WeChat mall's orders, as 014's SO sheet check reads them (ver '2' = the mall; IsDownload '1' taken
-- into a sheet, '2' cancelled) and the order detail page (ProCode/Weixin/WOrderBillDetail) shows them. The mall writes them.
CREATE TABLE t_order_bill_weixin (
    sheet_no      varchar(30)   NOT NULL PRIMARY KEY,
    ver           varchar(2)    NULL,
    IsDownload    varchar(1)    NULL,
    oper_date     datetime      NULL,
    branch_no     varchar(6)    NULL,
    status        varchar(20)   NULL,
    orderman      varchar(40)   NULL,
    ordertel      varchar(40)   NULL,
    pay_type      varchar(20)   NULL,
    send_address  varchar(200)  NULL,
    modify_oper   varchar(40)   NULL,
    memo          varchar(200)  NULL
);

-- The lines of a WeChat mall order.
CREATE TABLE t_order_bill_weixin_detail (
    sheet_no  varchar(30)     NOT NULL,
    item_no   varchar(20)     NOT NULL,
    real_qty  numeric(16, 4)  NULL,
    PRIMARY KEY (sheet_no, item_no)
);
