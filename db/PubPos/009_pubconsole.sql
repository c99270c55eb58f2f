-- 009_PubConsole (PubConsole promotion engine): the till's head-office database, read through
-- ServerDal/LocalDal (src/PubInstance) and GCommonBll. Columns from the rows PromoteBll reads
-- and the DAL's SQL. Seed: one branch's goods and one plan of each kind the engine applies.

-- Promotion plans (one row per plan; the flag columns are those PromoteBll.GetPlanMaster reads).
CREATE TABLE t_rm_plan_master (
    plan_no        varchar(20)    NOT NULL PRIMARY KEY,
    plan_name      varchar(50)    NOT NULL,
    plan_memo      varchar(200)   NULL,
    begin_date     datetime       NOT NULL,
    end_date       datetime       NOT NULL,
    week           varchar(7)     NULL,
    vip_type       varchar(6)     NULL,
    oper_date      datetime       NULL,
    confirm_date   datetime       NULL,
    approve_flag   varchar(1)     NOT NULL,
    rule_no        varchar(2)     NOT NULL,
    range_flag     varchar(1)     NOT NULL,
    cross_flag     varchar(1)     NULL,
    multiple_flag  varchar(1)     NULL,
    notacc_flag    varchar(1)     NULL,
    et_give_qty    numeric(16, 4) NULL,
    orgi_compute   varchar(1)     NULL,
    orgi_cond      varchar(1)     NULL,
    pub_flag       varchar(1)     NULL,
    gift_type      varchar(2)     NULL,
    sect_dis       varchar(1)     NULL,
    over_nodis     varchar(1)     NULL,
    mutex_plan     varchar(200)   NULL,
    no_paywaylist  varchar(200)   NULL,
    vipnew_inqty   numeric(16, 4) NULL,
    vipnew_flag    varchar(1)     NULL,
    card_limit     varchar(1)     NULL,
    is_time        varchar(1)     NULL,
    time_begin     varchar(8)     NULL,
    time_end       varchar(8)     NULL,
    amt            numeric(16, 4) NULL,
    ex_amt         numeric(16, 4) NULL
);

-- Plan parameters: ITEMn/CLSn/BRANDn range, Tn threshold, Rn result, Gn group, DRn discount flag ...
CREATE TABLE t_rm_plan_detail (
    plan_no    varchar(20) NOT NULL,
    row_id     numeric(14, 0) NOT NULL,
    rule_para  varchar(10) NOT NULL,
    rule_val   varchar(50) NULL,
    stop_flag  varchar(1)  NULL,
    PRIMARY KEY (plan_no, row_id, rule_para)
);

CREATE TABLE t_rm_plan_rule (
    rule_no        varchar(2)   NOT NULL,
    range_flag     varchar(1)   NOT NULL,
    rule_describe  varchar(200) NOT NULL,
    plu_flag       varchar(1)   NULL,
    PRIMARY KEY (rule_no, range_flag)
);

CREATE TABLE t_rm_plan_branch (
    plan_no    varchar(20) NOT NULL,
    branch_no  varchar(6)  NOT NULL,
    PRIMARY KEY (plan_no, branch_no)
);

CREATE TABLE t_bd_item_info (
    item_no      varchar(40)    NOT NULL PRIMARY KEY,
    item_subno   varchar(30)    NULL,
    item_name    varchar(60)    NULL,
    item_clsno   varchar(20)    NULL,
    item_brand   varchar(20)    NULL,
    unit_no      varchar(6)     NULL,
    price        numeric(16, 4) NULL,
    sale_price   numeric(16, 4) NULL,
    vip_price    numeric(16, 4) NULL,
    item_rem     varchar(60)    NULL,
    combine_sta  varchar(1)     NULL
);

CREATE TABLE t_bd_item_cls (
    item_clsno    varchar(20) NOT NULL PRIMARY KEY,
    item_clsname  varchar(40) NULL
);

-- Brands (type_no PP), gift types (GT) and series (RG).
CREATE TABLE t_bd_base_code (
    type_no    varchar(4)  NOT NULL,
    code_id    varchar(20) NOT NULL,
    code_name  varchar(40) NULL,
    PRIMARY KEY (type_no, code_id)
);

CREATE TABLE t_bd_item_combsplit (
    comb_item_no  varchar(40)    NOT NULL,
    item_no       varchar(40)    NOT NULL,
    item_qty      numeric(16, 4) NULL
);

-- Sold lines, for the member/quantity limits.
CREATE TABLE t_rm_saleflow (
    flow_no     varchar(30)    NOT NULL,
    flow_id     int            NOT NULL,
    branch_no   varchar(6)     NULL,
    card_id     varchar(20)    NULL,
    item_no     varchar(40)    NULL,
    plan_no     varchar(20)    NULL,
    sell_way    varchar(1)     NULL,
    sale_qnty   numeric(16, 4) NULL,
    sale_price  numeric(16, 4) NULL,
    oper_date   datetime       NULL
);

CREATE TABLE t_rm_vip_type (
    type_id    varchar(2)  NOT NULL PRIMARY KEY,
    type_name  varchar(30) NULL
);

CREATE TABLE t_rm_vip_info (
    card_id    varchar(20) NOT NULL PRIMARY KEY,
    card_type  varchar(2)  NULL
);

-- Coupon plans held by members (FQ): qty given, dec_qty used.
CREATE TABLE t_rm_vip_fq (
    card_id   varchar(20)    NOT NULL,
    plan_no   varchar(20)    NOT NULL,
    icb_type  varchar(1)     NOT NULL,
    icb_no    varchar(40)    NOT NULL,
    qty       numeric(16, 4) NULL,
    dec_qty   numeric(16, 4) NULL
);

CREATE TABLE t_pub_vip_day (
    plan_no          varchar(20) NOT NULL PRIMARY KEY,
    is_vip_day       varchar(1)  NULL,
    vip_day_list     varchar(100) NULL,
    is_spec_day      varchar(1)  NULL,
    spec_day_type    varchar(2)  NULL,
    spec_valid_type  varchar(2)  NULL
);

-- Special price (@), crystal (9), spend-and-save (p), spend-and-gift (m), VIP day (VB) settings.
CREATE TABLE t_rm_spec_price (
    sheet_no    varchar(20)    NOT NULL,
    branch_no   varchar(6)     NOT NULL,
    prom_type   varchar(2)     NOT NULL,
    cls_no      varchar(20)    NULL,
    pp_no       varchar(20)    NULL,
    reach_val   numeric(16, 4) NULL,
    vip_type    varchar(6)     NULL,
    num_flag    varchar(1)     NULL,
    discount    numeric(16, 4) NULL,
    add_val     numeric(16, 4) NULL,
    send_val    numeric(16, 4) NULL,
    begin_date  datetime       NULL,
    end_date    datetime       NULL
);

CREATE TABLE t_rm_spec_price_item (
    sheet_no    varchar(20)    NOT NULL,
    item_no     varchar(40)    NOT NULL,
    spec_price  numeric(16, 4) NULL
);

CREATE TABLE t_sys_branch_option (
    branch_no  varchar(6)   NOT NULL,
    var_id     varchar(24)  NOT NULL,
    var_value  varchar(100) NULL,
    PRIMARY KEY (branch_no, var_id)
);

CREATE TABLE t_sys_system (
    sys_var_id     varchar(20) NOT NULL PRIMARY KEY,
    sys_var_value  varchar(40) NULL
);

INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('pos_enable_scs', '0');
INSERT INTO t_rm_vip_type (type_id, type_name) VALUES ('01', '普通会员');

INSERT INTO t_bd_item_cls (item_clsno, item_clsname) VALUES ('01', '饮品');
INSERT INTO t_bd_item_cls (item_clsno, item_clsname) VALUES ('02', '面包');
INSERT INTO t_bd_item_cls (item_clsno, item_clsname) VALUES ('03', '日用');
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, price, sale_price, vip_price, item_rem, combine_sta) VALUES ('1001', '1', '纯牛奶', '01', 'B1', '盒', 6, 10, 9.5, '', '0');
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, price, sale_price, vip_price, item_rem, combine_sta) VALUES ('1002', '2', '全麦面包', '02', 'B2', '个', 3, 6, 6, '', '0');
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, price, sale_price, vip_price, item_rem, combine_sta) VALUES ('1003', '3', '橙汁', '01', 'B1', '瓶', 4, 8, 8, '', '0');
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, price, sale_price, vip_price, item_rem, combine_sta) VALUES ('1004', '4', '曲奇', '02', 'B3', '盒', 2, 5, 5, '', '0');
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, price, sale_price, vip_price, item_rem, combine_sta) VALUES ('1005', '5', '水杯', '03', 'B4', '个', 10, 20, 20, '', '0');
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, price, sale_price, vip_price, item_rem, combine_sta) VALUES ('1006', '6', '纸巾', '03', 'B4', '包', 1, 3, 3, '', '0');

INSERT INTO t_rm_plan_rule (rule_no, range_flag, rule_describe, plu_flag) VALUES ('PQ', 'I', '指定商品特价', '0');
INSERT INTO t_rm_plan_rule (rule_no, range_flag, rule_describe, plu_flag) VALUES ('PS', 'I', '商品序列限量特价', '0');
INSERT INTO t_rm_plan_rule (rule_no, range_flag, rule_describe, plu_flag) VALUES ('PG', 'I', '组合促销', '0');
INSERT INTO t_rm_plan_rule (rule_no, range_flag, rule_describe, plu_flag) VALUES ('DA', 'C', '类别整体折扣', '0');

-- PQ: 纯牛奶 8.00 from 1 unit.
INSERT INTO t_rm_plan_master (plan_no, plan_name, begin_date, end_date, week, vip_type, oper_date, confirm_date, approve_flag, rule_no, range_flag, multiple_flag, notacc_flag, et_give_qty, orgi_compute, orgi_cond, pub_flag, gift_type, sect_dis, over_nodis, card_limit, is_time) VALUES ('PQ0001', '牛奶特价', '2020-01-01', '2099-12-31', '1111111', '', '2020-01-01', '2020-01-01', '1', 'PQ', 'I', '0', '0', 0, '0', '0', '0', '00', '0', '0', '', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PQ0001', 1, 'ITEM1', '1001', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PQ0001', 1, 'R1', '8', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PQ0001', 1, 'T1', '1', '0');
-- PS: 橙汁 5.00 for the first 2 units of the day's sale (all-customer limit, card_limit 2).
INSERT INTO t_rm_plan_master (plan_no, plan_name, begin_date, end_date, week, vip_type, oper_date, confirm_date, approve_flag, rule_no, range_flag, multiple_flag, notacc_flag, et_give_qty, orgi_compute, orgi_cond, pub_flag, gift_type, sect_dis, over_nodis, card_limit, is_time) VALUES ('PS0001', '橙汁限量特价', '2020-01-01', '2099-12-31', '1111111', '', '2020-01-01', '2020-01-01', '1', 'PS', 'I', '0', '0', 0, '0', '0', '0', '00', '0', '0', '2', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PS0001', 1, 'ITEM1', '1003', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PS0001', 1, 'R1', '5', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PS0001', 1, 'T1', '2', '0');
-- PG: 全麦面包 + 曲奇 bought together: 4.00 + 3.00.
INSERT INTO t_rm_plan_master (plan_no, plan_name, begin_date, end_date, week, vip_type, oper_date, confirm_date, approve_flag, rule_no, range_flag, multiple_flag, notacc_flag, et_give_qty, orgi_compute, orgi_cond, pub_flag, gift_type, sect_dis, over_nodis, card_limit, is_time) VALUES ('PG0001', '早餐组合', '2020-01-01', '2099-12-31', '1111111', '', '2020-01-01', '2020-01-01', '1', 'PG', 'I', '0', '0', 0, '0', '0', '0', '00', '0', '0', '', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PG0001', 1, 'G1', '1', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PG0001', 1, 'ITEM1', '1002', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PG0001', 1, 'R1', '4', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PG0001', 1, 'T1', '1', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PG0001', 2, 'G2', '2', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PG0001', 2, 'ITEM2', '1004', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PG0001', 2, 'R2', '3', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('PG0001', 2, 'T2', '1', '0');
-- DA: class 03 (日用) at 80 %.
INSERT INTO t_rm_plan_master (plan_no, plan_name, begin_date, end_date, week, vip_type, oper_date, confirm_date, approve_flag, rule_no, range_flag, multiple_flag, notacc_flag, et_give_qty, orgi_compute, orgi_cond, pub_flag, gift_type, sect_dis, over_nodis, card_limit, is_time) VALUES ('DA0001', '日用八折', '2020-01-01', '2099-12-31', '1111111', '', '2020-01-01', '2020-01-01', '1', 'DA', 'C', '0', '0', 0, '0', '0', '0', '00', '0', '0', '', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('DA0001', 1, 'CLS1', '03', '0');
INSERT INTO t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) VALUES ('DA0001', 1, 'R1', '0.8', '0');

INSERT INTO t_rm_plan_branch (plan_no, branch_no) VALUES ('PQ0001', '0001');
INSERT INTO t_rm_plan_branch (plan_no, branch_no) VALUES ('PS0001', '0001');
INSERT INTO t_rm_plan_branch (plan_no, branch_no) VALUES ('PG0001', '0001');
INSERT INTO t_rm_plan_branch (plan_no, branch_no) VALUES ('DA0001', '0001');
