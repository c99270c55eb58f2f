-- The tills' web services (021 PosService.MembersAndReturns.asmx.cs, PosService.MemberPlus.asmx.cs,
-- LicenseService.asmx.cs; 024 PosServiceBll's Funds, JiCi, MemberProfile, Other and Return pieces): the member extras the till keeps and the rows it reads.

-- 会员: the store the card is kept at (com_flag), the WeChat user id and Alipay id the card is bound to.
ALTER TABLE t_rm_vip_info ADD com_flag varchar(6) NULL;
ALTER TABLE t_rm_vip_info ADD userid varchar(100) NULL;
ALTER TABLE t_rm_vip_info ADD zfb_id varchar(100) NULL;

-- 母婴会员的宝宝资料 (016 t_rm_vip_info_spec_mombaby)
CREATE TABLE t_rm_vip_info_spec_mombaby (
    baby_id              int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id              varchar(30)   NOT NULL,
    baby_name            varchar(40)   NULL,
    baby_zjm             varchar(40)   NULL,
    baby_sex             varchar(2)    NULL,
    baby_birthday        datetime      NULL,
    baby_birthday_lunar  datetime      NULL,
    diaper_brand         varchar(60)   NULL,
    first_milk           varchar(60)   NULL,
    second_milk          varchar(60)   NULL,
    third_milk           varchar(60)   NULL,
    mother_name          varchar(40)   NULL,
    pre_birthdate        datetime      NULL,
    birth_flag           varchar(1)    NULL,
    baby_weight          decimal(16,4) NULL
);

-- 短信验证码: the last code sent to a mobile number and when
CREATE TABLE t_rm_vip_msgcode (
    mobile     varchar(20) NOT NULL PRIMARY KEY,
    code       varchar(10) NULL,
    oper_date  datetime    NULL
);

-- 会员欠款/结款单 (016 t_vip_recpay_master / t_vip_recpay_detail)
CREATE TABLE t_vip_recpay_master (
    flow_id       numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no       varchar(40)   NULL,
    should_amt    decimal(16,4) NULL,
    already_amt   decimal(16,4) NULL,
    already_amt2  decimal(16,4) NULL,
    oper_id       varchar(20)   NULL,
    oper_date     datetime      NULL,
    approve_flag  varchar(1)    NULL,
    card_id       varchar(30)   NULL,
    card_no       varchar(30)   NULL,
    branch_no     varchar(20)   NULL,
    sale_man      varchar(20)   NULL,
    memo          varchar(255)  NULL
);

CREATE TABLE t_vip_recpay_detail (
    flow_id       numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no       varchar(40)   NULL,
    voucher_no    varchar(40)   NULL,
    should_amt    decimal(16,4) NULL,
    already_amt   decimal(16,4) NULL,
    already_amt2  decimal(16,4) NULL,
    memo          varchar(255)  NULL
);

-- 退货/换货: a return (sell_way B) or exchange line keeps the receipt it goes back to in voucher_no.
ALTER TABLE t_rm_saleflow ADD voucher_no varchar(40) NULL;

-- 会员欠款: a receipt paid on the member's account owes its QK payments until settled (t_vip_recpay_detail).
INSERT INTO t_bd_payment_info (pay_way, pay_flag, pay_name, rate, default_amt, acc_flag, jf_flag, jk_flag, pay_memo) VALUES ('QK', '0', '会员欠款', 1, 0, '0', '0', '0', '会员结款');

-- 时光机服/计时计次定金收款 (016 t_rm_salespe_info): pay_flag DJ collected, QR confirmed by the service.
CREATE TABLE t_rm_salespe_info (
    flow_id       numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no       varchar(40)   NULL,
    branch_no     varchar(20)   NULL,
    pay_way       varchar(10)   NULL,
    cust_name     varchar(60)   NULL,
    cust_man      varchar(40)   NULL,
    cust_addr     varchar(255)  NULL,
    cust_tel      varchar(40)   NULL,
    cust_other1   varchar(100)  NULL,
    cust_other2   varchar(100)  NULL,
    oper_id       varchar(20)   NULL,
    oper_date     datetime      NULL,
    sale_amt      decimal(16,4) NULL,
    pay_flag      varchar(2)    NULL,
    pay_no        varchar(40)   NULL,
    pay_amt       decimal(16,4) NULL,
    pay_oper      varchar(20)   NULL,
    pay_date      datetime      NULL,
    com_flag      varchar(1)    NULL,
    temp_cust_no  varchar(30)   NULL
);

-- 工整洗工单: each work order row the laundry system hands the till, kept as it came (content, JSON).
CREATE TABLE t_rm_gzw_worder (
    flow_id     numeric(18,0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    table_name  varchar(60)   NULL,
    order_no    varchar(60)   NULL,
    content     text          NULL,
    oper_date   datetime      NULL
);
