-- The stored procedures and the function that 004_EVMETOReShopMonitor (AutoCheckService, connection string
-- DBCommon: database CalteNo) calls, written from its timed jobs, and the tables they use that no
-- other file creates (columns from 016's entities of the same name):
--   fn_get_residual_amt             a card's stored balance (t_rm_vip_info.residual_amt, kept as 013's AmtDeEncrypt
--                                   text) as a number (SaveModify); fn_set_residual_amt is the stored form of an amount
--   pr_vip_fa_plan_compute          referrers' commissions on members' sales (VipRoyaltyComput)
--   pr_rm_deduct_run                salesmen's commissions on yesterday's sales (SaleManDeductComput)
--   pr_auto_vip_acc_clear           expired member points (AutoAccClear, setting auto_clear_acc "1_<months>")
--   pr_vip_rebate_plan_compute_one  the rebate of one member sale (VipReateComput)
--   pr_vip_rebate_plan_save_one     a member's computed rebates put on the card (VipReateSave; RETURN 1 done, 0 not)
--   pr_da_jxc_daysum_rerun          day sums of late till uploads summed again (JXCDaySumMoify)
--   pr_plus_downgrade_run           expired PLUS memberships stopped, cards back to their type (PlusVipAutoDowngrade)
--   pr_vip_acc_rebate_compute       points turned into stored-value rebates (VipAccRebateCompute)
--   pr_vip_deduct_task              the month's results of each marketing salesman (VipRewardComputeTask)
--   pr_vip_marketing_group_compute  the member count of each member group (VipGroupComputeTask)
--   pr_vip_alloc_sale_run           members without a salesman get the one of their last sale (VipSaleManAssignTask)

-- Referral commission plans: deduct_rate1 (percent) for the member's referrer (t_rm_vip_info.father_card),
-- deduct_rate2 for the referrer's referrer; vip_type a comma list of card types (empty: all).
CREATE TABLE t_vip_fa_plan_master (
    plan_no            varchar(20)    NOT NULL PRIMARY KEY,
    plan_name          varchar(60)    NULL,
    plan_memo          varchar(200)   NULL,
    begin_date         datetime       NULL,
    end_date           datetime       NULL,
    push_type          varchar(2)     NULL,
    push_way           varchar(2)     NULL,
    vip_type           varchar(255)   NULL,
    approve_flag       varchar(1)     NULL,
    oper_date          datetime       NULL,
    oper_man           varchar(6)     NULL,
    confirm_date       datetime       NULL,
    confirm_man        varchar(6)     NULL,
    stop_date          datetime       NULL,
    stop_man           varchar(6)     NULL,
    deduct_rate1       numeric(16, 4) NULL,
    deduct_rate2       numeric(16, 4) NULL,
    wx_referrer_first  varchar(1)     NULL
);

CREATE TABLE t_vip_fa_plan_detail (
    plan_no   varchar(20)    NOT NULL,
    code_no   varchar(40)    NOT NULL,
    push_amt  numeric(16, 4) NULL,
    PRIMARY KEY (plan_no, code_no)
);

-- One commission per sale line, plan and referrer; fa_status '0' until paid out.
CREATE TABLE t_vip_fa_plan_result (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    referer_id   varchar(20)    NULL,
    card_id      varchar(20)    NULL,
    flow_no      varchar(30)    NULL,
    branch_no    varchar(6)     NULL,
    oper_date    datetime       NULL,
    item_no      varchar(40)    NULL,
    sale_qty     numeric(16, 4) NULL,
    sale_amt     numeric(16, 4) NULL,
    deduct_rate  numeric(16, 4) NULL,
    deduct_amt   numeric(16, 4) NULL,
    plan_no      varchar(20)    NULL,
    cal_date     datetime       NULL,
    fa_status    varchar(1)     NULL,
    fa_date      datetime       NULL,
    fa_flow_no   varchar(30)    NULL
);

-- Sale rebate plans: reward_ratio percent of a member sale, at most max_rebate a sale; branches in
-- t_vip_rebate_plan_branch (none: every branch), items left out in t_vip_rebate_plan_exclude.
CREATE TABLE t_vip_rebate_plan_master (
    plan_no          varchar(20)    NOT NULL PRIMARY KEY,
    plan_name        varchar(60)    NULL,
    vip_type         varchar(255)   NULL,
    plan_conditions  varchar(255)   NULL,
    reward_ratio     numeric(16, 4) NOT NULL DEFAULT 0,
    max_rebate       numeric(16, 4) NULL,
    approve_flag     varchar(1)     NULL,
    oper_date        datetime       NULL,
    plan_limit       varchar(20)    NULL,
    begin_date       datetime       NULL,
    end_date         datetime       NULL,
    oper_man         varchar(6)     NULL,
    confirm_date     datetime       NULL,
    confirm_man      varchar(6)     NULL,
    stop_date        datetime       NULL,
    stop_man         varchar(6)     NULL,
    vip_group        varchar(255)   NULL,
    memo             varchar(200)   NULL,
    spec_flag        varchar(1)     NULL,
    check_flag       varchar(1)     NULL,
    check_items      varchar(255)   NULL
);

CREATE TABLE t_vip_rebate_plan_branch (
    plan_no    varchar(20) NOT NULL,
    branch_no  varchar(6)  NOT NULL,
    PRIMARY KEY (plan_no, branch_no)
);

CREATE TABLE t_vip_rebate_plan_exclude (
    plan_no  varchar(20) NOT NULL,
    item_no  varchar(40) NOT NULL,
    PRIMARY KEY (plan_no, item_no)
);

CREATE TABLE t_vip_rebate_plan_range (
    plan_no  varchar(20) NOT NULL,
    code_no  varchar(40) NOT NULL,
    PRIMARY KEY (plan_no, code_no)
);

-- The computed rebates (004_eshop_monitor.sql) also keep the plan, the sale amount and the sale's date.
ALTER TABLE t_vip_rebate_sale_compute ADD plan_no varchar(20) NULL, com_no numeric(18, 0) NULL, sale_amt numeric(16, 4) NULL,
    item_no varchar(40) NULL, cls_no varchar(20) NULL, brand_no varchar(20) NULL, sale_date datetime NULL;

-- Points rebates per card type: every rebate_values points make rebate_rate yuan of stored value.
CREATE TABLE t_rm_vip_rebateset (
    card_type      varchar(8)     NOT NULL PRIMARY KEY,
    rebate_rate    numeric(16, 4) NOT NULL DEFAULT 0,
    rebate_values  numeric(16, 4) NOT NULL DEFAULT 0,
    rebate_type    int            NOT NULL DEFAULT 0,
    rebate_int     varchar(20)    NULL,
    memo           varchar(100)   NULL,
    modify_date    datetime       NULL
);

-- Marketing salesmen: their targets (t_vip_saleman_plan) and each month's results against them.
CREATE TABLE t_vip_saleman_plan (
    sale_id        varchar(6)     NOT NULL,
    flag           varchar(1)     NOT NULL,
    vip_qty        numeric(16, 4) NULL,
    vip_qty_n      numeric(16, 4) NULL,
    vip_qty_o      numeric(16, 4) NULL,
    yf_qty         numeric(16, 4) NULL,
    yf_qty_n       numeric(16, 4) NULL,
    yf_qty_o       numeric(16, 4) NULL,
    sale_qty       numeric(16, 4) NULL,
    sale_qty_n     numeric(16, 4) NULL,
    sale_qty_o     numeric(16, 4) NULL,
    sale_amt       numeric(16, 4) NULL,
    sale_amt_n     numeric(16, 4) NULL,
    sale_amt_o     numeric(16, 4) NULL,
    allsale_qty    numeric(16, 4) NULL,
    allsale_qty_n  numeric(16, 4) NULL,
    allsale_qty_o  numeric(16, 4) NULL,
    allsale_amt    numeric(16, 4) NULL,
    allsale_amt_n  numeric(16, 4) NULL,
    allsale_amt_o  numeric(16, 4) NULL,
    ret_qty        numeric(16, 4) NULL,
    ret_qty_n      numeric(16, 4) NULL,
    ret_qty_o      numeric(16, 4) NULL,
    avg_price      numeric(16, 4) NULL,
    avg_price_n    numeric(16, 4) NULL,
    avg_price_o    numeric(16, 4) NULL,
    oper_id        varchar(6)     NULL,
    oper_date      datetime       NULL,
    memo           varchar(200)   NULL,
    PRIMARY KEY (sale_id, flag)
);

CREATE TABLE t_vip_saleman_plan_result (
    sale_id          varchar(6)     NOT NULL,
    plan_year        varchar(4)     NOT NULL,
    plan_month       varchar(2)     NOT NULL,
    vip_qty          numeric(16, 4) NULL,
    vip_qty_n        numeric(16, 4) NULL,
    vip_qty_o        numeric(16, 4) NULL,
    vip_qty_r        numeric(16, 4) NULL,
    vip_qty_n_r      numeric(16, 4) NULL,
    vip_qty_o_r      numeric(16, 4) NULL,
    yf_qty           numeric(16, 4) NULL,
    yf_qty_n         numeric(16, 4) NULL,
    yf_qty_o         numeric(16, 4) NULL,
    yf_qty_r         numeric(16, 4) NULL,
    yf_qty_n_r       numeric(16, 4) NULL,
    yf_qty_o_r       numeric(16, 4) NULL,
    sale_qty         numeric(16, 4) NULL,
    sale_qty_n       numeric(16, 4) NULL,
    sale_qty_o       numeric(16, 4) NULL,
    sale_qty_r       numeric(16, 4) NULL,
    sale_qty_n_r     numeric(16, 4) NULL,
    sale_qty_o_r     numeric(16, 4) NULL,
    sale_amt         numeric(16, 4) NULL,
    sale_amt_n       numeric(16, 4) NULL,
    sale_amt_o       numeric(16, 4) NULL,
    sale_amt_r       numeric(16, 4) NULL,
    sale_amt_n_r     numeric(16, 4) NULL,
    sale_amt_o_r     numeric(16, 4) NULL,
    allsale_qty      numeric(16, 4) NULL,
    allsale_qty_n    numeric(16, 4) NULL,
    allsale_qty_o    numeric(16, 4) NULL,
    allsale_qty_r    numeric(16, 4) NULL,
    allsale_qty_n_r  numeric(16, 4) NULL,
    allsale_qty_o_r  numeric(16, 4) NULL,
    allsale_amt      numeric(16, 4) NULL,
    allsale_amt_n    numeric(16, 4) NULL,
    allsale_amt_o    numeric(16, 4) NULL,
    allsale_amt_r    numeric(16, 4) NULL,
    allsale_amt_n_r  numeric(16, 4) NULL,
    allsale_amt_o_r  numeric(16, 4) NULL,
    ret_qty          numeric(16, 4) NULL,
    ret_qty_n        numeric(16, 4) NULL,
    ret_qty_o        numeric(16, 4) NULL,
    ret_qty_r        numeric(16, 4) NULL,
    ret_qty_n_r      numeric(16, 4) NULL,
    ret_qty_o_r      numeric(16, 4) NULL,
    avg_price        numeric(16, 4) NULL,
    avg_price_n      numeric(16, 4) NULL,
    avg_price_o      numeric(16, 4) NULL,
    avg_price_r      numeric(16, 4) NULL,
    avg_price_n_r    numeric(16, 4) NULL,
    avg_price_o_r    numeric(16, 4) NULL,
    oper_id          varchar(6)     NULL,
    oper_date        datetime       NULL,
    PRIMARY KEY (sale_id, plan_year, plan_month)
);

-- Member groups (t_vip_marketing_group_master, 024_rm.sql): the conditions of a group (all must hold) on the
-- member filters of t_vip_marketing_group_items, and the last count of the group's members.
CREATE TABLE t_vip_marketing_group_items (
    filter_no     varchar(20)  NOT NULL PRIMARY KEY,
    filter_name   varchar(60)  NULL,
    english_name  varchar(60)  NULL,
    brief_desc    varchar(200) NULL,
    category      int          NOT NULL DEFAULT 0,
    sequence      int          NOT NULL DEFAULT 0,
    memo          varchar(200) NULL
);

CREATE TABLE t_vip_marketing_group_detail (
    flow_id          numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    group_no         numeric(18, 0) NOT NULL,
    filter_no        varchar(20)    NULL,
    value_text_from  varchar(60)    NULL,
    value_text_to    varchar(60)    NULL,
    value_num_from   numeric(16, 4) NULL,
    value_num_to     numeric(16, 4) NULL,
    value_amt_from   numeric(16, 4) NULL,
    value_amt_to     numeric(16, 4) NULL,
    value_list       varchar(500)   NULL,
    type             varchar(2)     NULL
);

CREATE TABLE t_vip_marketing_group_vip (
    flow_id    numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    group_no   numeric(18, 0) NOT NULL,
    vip_count  int            NOT NULL DEFAULT 0,
    task_time  int            NOT NULL DEFAULT 0,
    task_date  datetime       NULL,
    memo       varchar(200)   NULL
);

-- Salesman changes of members.
CREATE TABLE t_vip_allocation_flow (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id      varchar(20)  NULL,
    old_oper_id  varchar(6)   NULL,
    new_oper_id  varchar(6)   NULL,
    oper_id      varchar(6)   NULL,
    oper_date    datetime     NULL
);

INSERT INTO t_vip_marketing_group_items (filter_no, filter_name, english_name, category, sequence) VALUES ('card_type', '会员类型', 'card type (value_list)', 0, 1);
INSERT INTO t_vip_marketing_group_items (filter_no, filter_name, english_name, category, sequence) VALUES ('branch_no', '发卡门店', 'branch (value_list)', 0, 2);
INSERT INTO t_vip_marketing_group_items (filter_no, filter_name, english_name, category, sequence) VALUES ('vip_sex', '性别', 'sex (value_list)', 0, 3);
INSERT INTO t_vip_marketing_group_items (filter_no, filter_name, english_name, category, sequence) VALUES ('sale_id', '营销员', 'salesman (value_list)', 0, 4);
INSERT INTO t_vip_marketing_group_items (filter_no, filter_name, english_name, category, sequence) VALUES ('acc_num', '积分', 'points (value_num)', 1, 5);
INSERT INTO t_vip_marketing_group_items (filter_no, filter_name, english_name, category, sequence) VALUES ('consum_count', '消费次数', 'purchases (value_num)', 1, 6);
INSERT INTO t_vip_marketing_group_items (filter_no, filter_name, english_name, category, sequence) VALUES ('birth_month', '生日月份', 'birthday month (value_num)', 1, 7);
INSERT INTO t_vip_marketing_group_items (filter_no, filter_name, english_name, category, sequence) VALUES ('consum_amt', '累计消费', 'spent (value_amt)', 2, 8);
GO

-- The card balance from its stored text (013 AmtDeEncrypt.Decrypt): character p of n is shifted back by
-- (n - p - 2) * 2, the text is read backwards and is the amount times 10000; blank or '0' is 0.
CREATE FUNCTION fn_get_residual_amt (@amt varchar(100))
RETURNS numeric(16, 4)
AS
BEGIN
    DECLARE @s varchar(100), @r varchar(100), @len int
    SET @s = LTRIM(RTRIM(ISNULL(@amt, '')))
    IF @s = '' OR @s = '0' RETURN 0
    SET @len = LEN(@s)
    SET @r = ''
    IF @len >= 1 SET @r = CHAR(UNICODE(SUBSTRING(@s, 1, 1)) - (@len - 3) * 2) + @r
    IF @len >= 2 SET @r = CHAR(UNICODE(SUBSTRING(@s, 2, 1)) - (@len - 4) * 2) + @r
    IF @len >= 3 SET @r = CHAR(UNICODE(SUBSTRING(@s, 3, 1)) - (@len - 5) * 2) + @r
    IF @len >= 4 SET @r = CHAR(UNICODE(SUBSTRING(@s, 4, 1)) - (@len - 6) * 2) + @r
    IF @len >= 5 SET @r = CHAR(UNICODE(SUBSTRING(@s, 5, 1)) - (@len - 7) * 2) + @r
    IF @len >= 6 SET @r = CHAR(UNICODE(SUBSTRING(@s, 6, 1)) - (@len - 8) * 2) + @r
    IF @len >= 7 SET @r = CHAR(UNICODE(SUBSTRING(@s, 7, 1)) - (@len - 9) * 2) + @r
    IF @len >= 8 SET @r = CHAR(UNICODE(SUBSTRING(@s, 8, 1)) - (@len - 10) * 2) + @r
    IF @len >= 9 SET @r = CHAR(UNICODE(SUBSTRING(@s, 9, 1)) - (@len - 11) * 2) + @r
    IF @len >= 10 SET @r = CHAR(UNICODE(SUBSTRING(@s, 10, 1)) - (@len - 12) * 2) + @r
    IF @len >= 11 SET @r = CHAR(UNICODE(SUBSTRING(@s, 11, 1)) - (@len - 13) * 2) + @r
    IF @len >= 12 SET @r = CHAR(UNICODE(SUBSTRING(@s, 12, 1)) - (@len - 14) * 2) + @r
    IF @len >= 13 SET @r = CHAR(UNICODE(SUBSTRING(@s, 13, 1)) - (@len - 15) * 2) + @r
    IF @len >= 14 SET @r = CHAR(UNICODE(SUBSTRING(@s, 14, 1)) - (@len - 16) * 2) + @r
    IF @len >= 15 SET @r = CHAR(UNICODE(SUBSTRING(@s, 15, 1)) - (@len - 17) * 2) + @r
    IF @len >= 16 SET @r = CHAR(UNICODE(SUBSTRING(@s, 16, 1)) - (@len - 18) * 2) + @r
    IF @len >= 17 SET @r = CHAR(UNICODE(SUBSTRING(@s, 17, 1)) - (@len - 19) * 2) + @r
    IF @len >= 18 SET @r = CHAR(UNICODE(SUBSTRING(@s, 18, 1)) - (@len - 20) * 2) + @r
    IF @len >= 19 SET @r = CHAR(UNICODE(SUBSTRING(@s, 19, 1)) - (@len - 21) * 2) + @r
    IF @len >= 20 SET @r = CHAR(UNICODE(SUBSTRING(@s, 20, 1)) - (@len - 22) * 2) + @r
    IF ISNUMERIC(@r) = 0 RETURN 0
    RETURN CONVERT(numeric(20, 4), @r) / 10000.0
END
GO

-- The stored text of a card balance (013 AmtDeEncrypt.Encrypt): the amount times 10000, read backwards, character
-- p of n shifted by (n - p - 2) * 2.
CREATE FUNCTION fn_set_residual_amt (@amt numeric(16, 4))
RETURNS varchar(100)
AS
BEGIN
    DECLARE @s varchar(100), @r varchar(100), @len int
    SET @s = CONVERT(varchar(30), CONVERT(bigint, ROUND(ISNULL(@amt, 0) * 10000, 0)))
    SET @len = LEN(@s)
    SET @r = ''
    IF @len >= 1 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len, 1)) + (@len - 3) * 2)
    IF @len >= 2 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 1, 1)) + (@len - 4) * 2)
    IF @len >= 3 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 2, 1)) + (@len - 5) * 2)
    IF @len >= 4 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 3, 1)) + (@len - 6) * 2)
    IF @len >= 5 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 4, 1)) + (@len - 7) * 2)
    IF @len >= 6 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 5, 1)) + (@len - 8) * 2)
    IF @len >= 7 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 6, 1)) + (@len - 9) * 2)
    IF @len >= 8 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 7, 1)) + (@len - 10) * 2)
    IF @len >= 9 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 8, 1)) + (@len - 11) * 2)
    IF @len >= 10 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 9, 1)) + (@len - 12) * 2)
    IF @len >= 11 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 10, 1)) + (@len - 13) * 2)
    IF @len >= 12 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 11, 1)) + (@len - 14) * 2)
    IF @len >= 13 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 12, 1)) + (@len - 15) * 2)
    IF @len >= 14 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 13, 1)) + (@len - 16) * 2)
    IF @len >= 15 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 14, 1)) + (@len - 17) * 2)
    IF @len >= 16 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 15, 1)) + (@len - 18) * 2)
    IF @len >= 17 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 16, 1)) + (@len - 19) * 2)
    IF @len >= 18 SET @r = @r + CHAR(UNICODE(SUBSTRING(@s, @len - 17, 1)) + (@len - 20) * 2)
    RETURN @r
END
GO

-- Referral commissions of the sales between the dates at a branch by members of a card type: for each approved,
-- running plan of that type, the referrer (father_card) gets deduct_rate1 percent of each sale line and the
-- referrer's referrer deduct_rate2 percent; returns count negative. A line is counted once per plan and referrer.
CREATE PROCEDURE pr_vip_fa_plan_compute
    @card_type varchar(8),
    @branch_no varchar(6),
    @begin_date datetime,
    @end_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO t_vip_fa_plan_result (referer_id, card_id, flow_no, branch_no, oper_date, item_no, sale_qty, sale_amt,
        deduct_rate, deduct_amt, plan_no, cal_date, fa_status)
    SELECT v.father_card, f.card_id, f.flow_no, f.branch_no, f.oper_date, f.item_no,
           CASE WHEN f.sell_way = 'B' THEN -f.sale_qnty ELSE f.sale_qnty END,
           CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END,
           p.deduct_rate1,
           ROUND(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END * p.deduct_rate1 / 100.0, 2),
           p.plan_no, GETDATE(), '0'
    FROM t_rm_saleflow f
    INNER JOIN t_rm_vip_info v ON v.card_id = f.card_id
    INNER JOIN t_vip_fa_plan_master p ON p.approve_flag = '1' AND p.stop_date IS NULL
        AND (p.begin_date IS NULL OR p.begin_date <= f.oper_date) AND (p.end_date IS NULL OR p.end_date >= f.oper_date)
    WHERE v.card_type = @card_type AND f.branch_no = @branch_no AND f.oper_date >= @begin_date AND f.oper_date <= @end_date
      AND ISNULL(v.father_card, '') <> '' AND ISNULL(p.deduct_rate1, 0) <> 0
      AND (ISNULL(p.vip_type, '') = '' OR ',' + p.vip_type + ',' LIKE '%,' + @card_type + ',%')
      AND NOT EXISTS (SELECT 1 FROM t_vip_fa_plan_result r WHERE r.flow_no = f.flow_no AND r.item_no = f.item_no
                      AND r.plan_no = p.plan_no AND r.referer_id = v.father_card)

    INSERT INTO t_vip_fa_plan_result (referer_id, card_id, flow_no, branch_no, oper_date, item_no, sale_qty, sale_amt,
        deduct_rate, deduct_amt, plan_no, cal_date, fa_status)
    SELECT r1.father_card, f.card_id, f.flow_no, f.branch_no, f.oper_date, f.item_no,
           CASE WHEN f.sell_way = 'B' THEN -f.sale_qnty ELSE f.sale_qnty END,
           CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END,
           p.deduct_rate2,
           ROUND(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END * p.deduct_rate2 / 100.0, 2),
           p.plan_no, GETDATE(), '0'
    FROM t_rm_saleflow f
    INNER JOIN t_rm_vip_info v ON v.card_id = f.card_id
    INNER JOIN t_rm_vip_info r1 ON r1.card_id = v.father_card
    INNER JOIN t_vip_fa_plan_master p ON p.approve_flag = '1' AND p.stop_date IS NULL
        AND (p.begin_date IS NULL OR p.begin_date <= f.oper_date) AND (p.end_date IS NULL OR p.end_date >= f.oper_date)
    WHERE v.card_type = @card_type AND f.branch_no = @branch_no AND f.oper_date >= @begin_date AND f.oper_date <= @end_date
      AND ISNULL(r1.father_card, '') <> '' AND ISNULL(p.deduct_rate2, 0) <> 0
      AND (ISNULL(p.vip_type, '') = '' OR ',' + p.vip_type + ',' LIKE '%,' + @card_type + ',%')
      AND NOT EXISTS (SELECT 1 FROM t_vip_fa_plan_result r WHERE r.flow_no = f.flow_no AND r.item_no = f.item_no
                      AND r.plan_no = p.plan_no AND r.referer_id = r1.father_card)
END
GO

-- Salesmen's commissions on yesterday's sales, as 024's RMCondrcdBll.RunDuduct computes them: the goods' own rate
-- (t_bd_deduct_item_set) first, else its class's, else its brand's, in percent of the net sale amount; goods kept
-- out of commission and sales without a salesman count nothing. The run is kept as deduct_no 'AUTO' + date.
CREATE PROCEDURE pr_rm_deduct_run
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @begin datetime, @end datetime, @deduct_no varchar(30)
    SET @end = CONVERT(datetime, CONVERT(varchar(10), GETDATE(), 120))
    SET @begin = DATEADD(day, -1, @end)
    SET @deduct_no = 'AUTO' + CONVERT(varchar(8), @begin, 112)

    DELETE FROM t_bd_deduct_result WHERE deduct_no = @deduct_no
    DELETE FROM t_bd_deduct_condrcd WHERE deduct_no = @deduct_no
    INSERT INTO t_bd_deduct_condrcd (deduct_no, oper_date, oper_id, deduct_type, begin_date, end_date)
    VALUES (@deduct_no, GETDATE(), '1001', '0', CONVERT(varchar(10), @begin, 120), CONVERT(varchar(10), @begin, 120))

    INSERT INTO t_bd_deduct_result (deduct_no, branch_no, sale_id, item_no, sale_amt, deduct_rate, deduct_amt, begin_date,
        end_date, oper_id, oper_date)
    SELECT @deduct_no, s.branch_no, s.sale_man, s.item_no, s.sale_amt, s.rate,
           ROUND(CASE WHEN s.dpfm_type = '1' THEN s.sale_qty * s.rate ELSE s.sale_amt * s.rate / 100.0 END, 2),
           @begin, @begin, '1001', GETDATE()
    FROM (SELECT f.branch_no, f.sale_man, f.item_no,
                 SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END) AS sale_amt,
                 SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_qnty ELSE f.sale_qnty END) AS sale_qty,
                 (SELECT MAX(d.dpfm_type) FROM t_bd_deduct_item_set d WHERE d.branch_no = f.branch_no AND d.item_no = f.item_no
                    AND d.item_rate IS NOT NULL) AS dpfm_type,
                 COALESCE((SELECT MAX(d.item_rate) FROM t_bd_deduct_item_set d WHERE d.branch_no = f.branch_no AND d.item_no = f.item_no),
                          (SELECT MAX(c.cls_rate) FROM t_bd_duduct_cls_set c INNER JOIN t_bd_item_info i ON i.item_clsno = c.item_clsno
                            WHERE c.branch_no = f.branch_no AND i.item_no = f.item_no),
                          (SELECT MAX(b.brand_rate) FROM t_bd_duduct_brand_set b INNER JOIN t_bd_item_info i ON i.item_brand = b.item_brand
                            WHERE b.branch_no = f.branch_no AND i.item_no = f.item_no)) AS rate
          FROM t_rm_saleflow f
          WHERE f.oper_date >= @begin AND f.oper_date < @end AND ISNULL(f.sale_man, '') <> ''
            AND NOT EXISTS (SELECT 1 FROM t_pc_branch_price_extend e WHERE e.branch_no = f.branch_no AND e.item_no = f.item_no
                            AND e.IsNotCalcCommission = '1')
          GROUP BY f.branch_no, f.sale_man, f.item_no) s
    WHERE s.rate IS NOT NULL
END
GO

-- Expired points (auto_clear_acc "1_<months>"): a member keeps at most the points earned in the last <months>
-- months; the rest is cleared with a points flow (db_flag -1, oper_type '9').
CREATE PROCEDURE pr_auto_vip_acc_clear
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @set varchar(255), @months int, @since datetime
    SELECT @set = sys_var_value FROM t_sys_system WHERE sys_var_id = 'auto_clear_acc'
    SET @set = LTRIM(RTRIM(ISNULL(@set, '')))
    IF LEFT(@set, 2) <> '1_' RETURN 0
    IF ISNUMERIC(SUBSTRING(@set, 3, 10)) = 0 RETURN 0
    SET @months = CONVERT(int, SUBSTRING(@set, 3, 10))
    IF @months < 1 OR @months > 99 RETURN 0
    SET @since = DATEADD(month, -@months, GETDATE())

    INSERT INTO t_rm_vip_acclist (card_id, card_no, card_type, branch_no, flow_no, db_flag, acc_num, remain_acc, oper_des,
        oper_type, oper_id, ope_date, memo)
    SELECT v.card_id, v.card_no, v.card_type, v.branch_no, 'QL' + CONVERT(varchar(8), GETDATE(), 112), -1,
           v.acc_num - (SELECT ISNULL(SUM(a.acc_num), 0) FROM t_rm_vip_acclist a WHERE a.card_id = v.card_id AND a.acc_num > 0
                        AND ISNULL(a.db_flag, 1) <> -1 AND a.ope_date >= @since),
           (SELECT ISNULL(SUM(a.acc_num), 0) FROM t_rm_vip_acclist a WHERE a.card_id = v.card_id AND a.acc_num > 0
            AND ISNULL(a.db_flag, 1) <> -1 AND a.ope_date >= @since),
           '积分过期自动清零', '9', '1001', GETDATE(), 'auto_clear_acc ' + @set
    FROM t_rm_vip_info v
    WHERE ISNULL(v.acc_num, 0) > (SELECT ISNULL(SUM(a.acc_num), 0) FROM t_rm_vip_acclist a WHERE a.card_id = v.card_id
                                  AND a.acc_num > 0 AND ISNULL(a.db_flag, 1) <> -1 AND a.ope_date >= @since)

    UPDATE t_rm_vip_info
    SET acc_num = (SELECT ISNULL(SUM(a.acc_num), 0) FROM t_rm_vip_acclist a WHERE a.card_id = t_rm_vip_info.card_id
                   AND a.acc_num > 0 AND ISNULL(a.db_flag, 1) <> -1 AND a.ope_date >= @since)
    WHERE ISNULL(acc_num, 0) > (SELECT ISNULL(SUM(a.acc_num), 0) FROM t_rm_vip_acclist a WHERE a.card_id = t_rm_vip_info.card_id
                                AND a.acc_num > 0 AND ISNULL(a.db_flag, 1) <> -1 AND a.ope_date >= @since)
    RETURN 1
END
GO

-- The rebate of one member sale (flow_no): the approved, running rebate plan of the card type and branch (the latest
-- confirmed) gives reward_ratio percent of the sale lines it does not leave out, at most max_rebate. The sale gets
-- one row in t_vip_rebate_sale_compute (rebate_status '0' to be paid, '2' nothing to pay), and the branch's
-- 'rebate_break' moves to flow_id, so the sale is not computed again.
CREATE PROCEDURE pr_vip_rebate_plan_compute_one
    @flow_no varchar(30),
    @card_id varchar(20),
    @branch_no varchar(6),
    @card_type varchar(8),
    @flow_id numeric(18, 0)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @plan_no varchar(20), @ratio numeric(16, 4), @max numeric(16, 4), @sale_amt numeric(16, 4),
            @rebate numeric(16, 4), @sale_date datetime, @com_no numeric(18, 0)
    SET @plan_no = NULL
    SELECT @plan_no = p.plan_no, @ratio = p.reward_ratio, @max = p.max_rebate
    FROM t_vip_rebate_plan_master p
    WHERE p.approve_flag = '1' AND p.stop_date IS NULL
      AND (p.begin_date IS NULL OR p.begin_date <= GETDATE()) AND (p.end_date IS NULL OR p.end_date >= GETDATE())
      AND (ISNULL(p.vip_type, '') = '' OR ',' + p.vip_type + ',' LIKE '%,' + @card_type + ',%')
      AND (NOT EXISTS (SELECT 1 FROM t_vip_rebate_plan_branch b WHERE b.plan_no = p.plan_no)
           OR EXISTS (SELECT 1 FROM t_vip_rebate_plan_branch b WHERE b.plan_no = p.plan_no AND b.branch_no = @branch_no))
    ORDER BY p.confirm_date, p.plan_no

    SELECT @sale_amt = ISNULL(SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END), 0),
           @sale_date = MAX(f.oper_date), @com_no = MAX(f.com_no)
    FROM t_rm_saleflow f
    WHERE f.flow_no = @flow_no
      AND NOT EXISTS (SELECT 1 FROM t_vip_rebate_plan_exclude x WHERE x.plan_no = @plan_no AND x.item_no = f.item_no)

    SET @rebate = 0
    IF @plan_no IS NOT NULL AND ISNULL(@sale_amt, 0) > 0
        SET @rebate = ROUND(@sale_amt * @ratio / 100.0, 2)
    IF @max IS NOT NULL AND @max > 0 AND @rebate > @max
        SET @rebate = @max

    INSERT INTO t_vip_rebate_sale_compute (flow_no, branch_no, card_id, plan_no, com_no, sale_amt, rebate_amt, rebate_status,
        oper_date, sale_date)
    VALUES (@flow_no, @branch_no, @card_id, @plan_no, @com_no, ISNULL(@sale_amt, 0), @rebate,
            CASE WHEN @rebate > 0 THEN '0' ELSE '2' END, GETDATE(), @sale_date)

    IF EXISTS (SELECT 1 FROM t_vip_rebate_system_set WHERE sys_var_id = 'rebate_break' AND branch_no = @branch_no)
        UPDATE t_vip_rebate_system_set SET flow_id = @flow_id, oper_date = GETDATE()
        WHERE sys_var_id = 'rebate_break' AND branch_no = @branch_no AND ISNULL(flow_id, 0) < @flow_id
    ELSE
        INSERT INTO t_vip_rebate_system_set (sys_var_id, branch_no, sys_var_name, sys_var_value, flow_id, oper_date)
        VALUES ('rebate_break', @branch_no, '消费返利断点', '', @flow_id, GETDATE())
    RETURN 1
END
GO

-- A member's rebates waiting at a branch (rebate_status '0') put on the card as stored value: a stored-value flow
-- @inflow_no (oper_type '4', money onto the card), the new balance, the rebates marked paid ('1').
-- RETURN 1 when done (also when there is nothing to pay), 0 when the card is not there.
CREATE PROCEDURE pr_vip_rebate_plan_save_one
    @branch_no varchar(6),
    @card_id varchar(20),
    @inflow_no varchar(20),
    @oper_id varchar(6)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @amt numeric(16, 4), @remain numeric(16, 4), @card_no varchar(20), @card_type varchar(8)
    IF NOT EXISTS (SELECT 1 FROM t_rm_vip_info WHERE card_id = @card_id) RETURN 0
    SELECT @amt = ISNULL(SUM(rebate_amt), 0) FROM t_vip_rebate_sale_compute
    WHERE branch_no = @branch_no AND card_id = @card_id AND rebate_status = '0'
    IF ISNULL(@amt, 0) > 0
    BEGIN
        SELECT @remain = dbo.fn_get_residual_amt(residual_amt) + @amt, @card_no = card_no, @card_type = card_type
        FROM t_rm_vip_info WHERE card_id = @card_id
        INSERT INTO t_rm_vip_savelist (card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, real_amt, remain_amt,
            oper_des, oper_type, oper_id, ope_date, memo)
        VALUES (@card_id, @card_no, @card_type, @branch_no, @inflow_no, '-1', @amt, @amt, @remain, '会员消费返利充值', '4',
            @oper_id, GETDATE(), '会员消费返利')
        UPDATE t_rm_vip_info SET residual_amt = dbo.fn_set_residual_amt(@remain) WHERE card_id = @card_id
    END
    UPDATE t_vip_rebate_sale_compute SET rebate_status = '1'
    WHERE branch_no = @branch_no AND card_id = @card_id AND rebate_status = '0'
    RETURN 1
END
GO

-- Day sums after late till uploads: for each waiting row of t_sys_modifydaysum (runflag '0') the till columns of
-- the item's day sums at the branch from that day on are summed again from the sale flows (sell_way A sale,
-- B return, C given), missing days are added, and the rows are marked done ('1').
CREATE PROCEDURE pr_da_jxc_daysum_rerun
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE t_da_jxc_daysum
    SET pos_qty = (SELECT ISNULL(SUM(f.sale_qnty), 0) FROM t_rm_saleflow f WHERE f.branch_no = t_da_jxc_daysum.branch_no
                   AND f.item_no = t_da_jxc_daysum.item_no AND CONVERT(varchar(10), f.oper_date, 120) = t_da_jxc_daysum.oper_date
                   AND f.sell_way = 'A'),
        pos_amt = (SELECT ISNULL(SUM(f.sale_money), 0) FROM t_rm_saleflow f WHERE f.branch_no = t_da_jxc_daysum.branch_no
                   AND f.item_no = t_da_jxc_daysum.item_no AND CONVERT(varchar(10), f.oper_date, 120) = t_da_jxc_daysum.oper_date
                   AND f.sell_way = 'A'),
        pos_ret_qty = (SELECT ISNULL(SUM(f.sale_qnty), 0) FROM t_rm_saleflow f WHERE f.branch_no = t_da_jxc_daysum.branch_no
                   AND f.item_no = t_da_jxc_daysum.item_no AND CONVERT(varchar(10), f.oper_date, 120) = t_da_jxc_daysum.oper_date
                   AND f.sell_way = 'B'),
        pos_ret_amt = (SELECT ISNULL(SUM(f.sale_money), 0) FROM t_rm_saleflow f WHERE f.branch_no = t_da_jxc_daysum.branch_no
                   AND f.item_no = t_da_jxc_daysum.item_no AND CONVERT(varchar(10), f.oper_date, 120) = t_da_jxc_daysum.oper_date
                   AND f.sell_way = 'B'),
        pos_send_qty = (SELECT ISNULL(SUM(f.sale_qnty), 0) FROM t_rm_saleflow f WHERE f.branch_no = t_da_jxc_daysum.branch_no
                   AND f.item_no = t_da_jxc_daysum.item_no AND CONVERT(varchar(10), f.oper_date, 120) = t_da_jxc_daysum.oper_date
                   AND f.sell_way = 'C')
    WHERE EXISTS (SELECT 1 FROM t_sys_modifydaysum m WHERE m.runflag = '0' AND m.branch_no = t_da_jxc_daysum.branch_no
                  AND LTRIM(m.item_no) = t_da_jxc_daysum.item_no AND t_da_jxc_daysum.oper_date >= m.oper_date)

    INSERT INTO t_da_jxc_daysum (branch_no, item_no, oper_date, so_qty, so_amt, pos_qty, pos_amt, pos_ret_qty, pos_ret_amt, pos_send_qty)
    SELECT f.branch_no, f.item_no, CONVERT(varchar(10), f.oper_date, 120), 0, 0,
           SUM(CASE WHEN f.sell_way = 'A' THEN f.sale_qnty ELSE 0 END), SUM(CASE WHEN f.sell_way = 'A' THEN f.sale_money ELSE 0 END),
           SUM(CASE WHEN f.sell_way = 'B' THEN f.sale_qnty ELSE 0 END), SUM(CASE WHEN f.sell_way = 'B' THEN f.sale_money ELSE 0 END),
           SUM(CASE WHEN f.sell_way = 'C' THEN f.sale_qnty ELSE 0 END)
    FROM t_rm_saleflow f
    WHERE EXISTS (SELECT 1 FROM t_sys_modifydaysum m WHERE m.runflag = '0' AND m.branch_no = f.branch_no
                  AND LTRIM(m.item_no) = f.item_no AND CONVERT(varchar(10), f.oper_date, 120) >= m.oper_date)
      AND NOT EXISTS (SELECT 1 FROM t_da_jxc_daysum d WHERE d.branch_no = f.branch_no AND d.item_no = f.item_no
                      AND d.oper_date = CONVERT(varchar(10), f.oper_date, 120))
    GROUP BY f.branch_no, f.item_no, CONVERT(varchar(10), f.oper_date, 120)

    UPDATE t_sys_modifydaysum SET runflag = '1' WHERE runflag = '0'
END
GO

-- Expired PLUS memberships: a card whose membership ended (and has no running one) goes back to the type it had
-- before its last change to the present type (t_rm_vip_updown_record), with a new level record for the cloud
-- member push; the memberships are stopped (stop_flag '1').
CREATE PROCEDURE pr_plus_downgrade_run
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO t_rm_vip_updown_record (card_id, card_no, branch_no, old_level, new_level, oper_date)
    SELECT v.card_id, v.card_no, v.branch_no, v.card_type,
           (SELECT u.old_level FROM t_rm_vip_updown_record u WHERE u.id = (SELECT MAX(u2.id) FROM t_rm_vip_updown_record u2
                                                                          WHERE u2.card_id = v.card_id AND u2.new_level = v.card_type)),
           GETDATE()
    FROM t_rm_vip_info v
    WHERE EXISTS (SELECT 1 FROM t_rm_vip_plusinfo p WHERE p.card_id = v.card_id AND ISNULL(p.stop_flag, '0') <> '1' AND p.end_date < GETDATE())
      AND NOT EXISTS (SELECT 1 FROM t_rm_vip_plusinfo p WHERE p.card_id = v.card_id AND ISNULL(p.stop_flag, '0') <> '1' AND p.end_date >= GETDATE())
      AND EXISTS (SELECT 1 FROM t_rm_vip_updown_record u WHERE u.card_id = v.card_id AND u.new_level = v.card_type
                  AND ISNULL(u.old_level, '') <> '' AND u.old_level <> v.card_type)

    UPDATE t_rm_vip_info
    SET card_type = (SELECT u.new_level FROM t_rm_vip_updown_record u
                     WHERE u.id = (SELECT MAX(u2.id) FROM t_rm_vip_updown_record u2 WHERE u2.card_id = t_rm_vip_info.card_id))
    WHERE EXISTS (SELECT 1 FROM t_rm_vip_plusinfo p WHERE p.card_id = t_rm_vip_info.card_id AND ISNULL(p.stop_flag, '0') <> '1' AND p.end_date < GETDATE())
      AND NOT EXISTS (SELECT 1 FROM t_rm_vip_plusinfo p WHERE p.card_id = t_rm_vip_info.card_id AND ISNULL(p.stop_flag, '0') <> '1' AND p.end_date >= GETDATE())
      AND EXISTS (SELECT 1 FROM t_rm_vip_updown_record u WHERE u.id = (SELECT MAX(u2.id) FROM t_rm_vip_updown_record u2
                                                                      WHERE u2.card_id = t_rm_vip_info.card_id)
                  AND u.old_level = t_rm_vip_info.card_type AND ISNULL(u.new_level, '') <> '')

    UPDATE t_rm_vip_plusinfo SET stop_flag = '1', stop_date = GETDATE()
    WHERE ISNULL(stop_flag, '0') <> '1' AND end_date < GETDATE()
END
GO

-- Points rebates (t_rm_vip_rebateset): a member of a card type with a set gets, for every rebate_values points, rebate_rate
-- yuan as one stored-value instalment due today (t_rm_vip_rebate, paid onto the card at the branch's next till login);
-- the points used leave the card with a points flow (db_flag -1).
CREATE PROCEDURE pr_vip_acc_rebate_compute
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO t_rm_vip_rebate (voucher_no, card_id, branch_no, send_cnt, send_amt, send_date, send_flag, oper_id, oper_date)
    SELECT 'JF' + CONVERT(varchar(8), GETDATE(), 112), v.card_id, v.branch_no, 1,
           FLOOR(v.acc_num / s.rebate_values) * s.rebate_rate, CONVERT(varchar(10), GETDATE(), 120), '0', '1001', GETDATE()
    FROM t_rm_vip_info v INNER JOIN t_rm_vip_rebateset s ON s.card_type = v.card_type
    WHERE s.rebate_values > 0 AND s.rebate_rate > 0 AND ISNULL(v.acc_num, 0) >= s.rebate_values AND ISNULL(v.card_status, '0') = '0'

    INSERT INTO t_rm_vip_acclist (card_id, card_no, card_type, branch_no, flow_no, db_flag, acc_num, remain_acc, oper_des,
        oper_type, oper_id, ope_date, memo)
    SELECT v.card_id, v.card_no, v.card_type, v.branch_no, 'JF' + CONVERT(varchar(8), GETDATE(), 112), -1,
           FLOOR(v.acc_num / s.rebate_values) * s.rebate_values, v.acc_num - FLOOR(v.acc_num / s.rebate_values) * s.rebate_values,
           '积分返利', '9', '1001', GETDATE(), 'pr_vip_acc_rebate_compute'
    FROM t_rm_vip_info v INNER JOIN t_rm_vip_rebateset s ON s.card_type = v.card_type
    WHERE s.rebate_values > 0 AND s.rebate_rate > 0 AND ISNULL(v.acc_num, 0) >= s.rebate_values AND ISNULL(v.card_status, '0') = '0'

    UPDATE t_rm_vip_info
    SET acc_num = acc_num - (SELECT FLOOR(t_rm_vip_info.acc_num / s.rebate_values) * s.rebate_values FROM t_rm_vip_rebateset s
                             WHERE s.card_type = t_rm_vip_info.card_type)
    WHERE ISNULL(card_status, '0') = '0'
      AND EXISTS (SELECT 1 FROM t_rm_vip_rebateset s WHERE s.card_type = t_rm_vip_info.card_type AND s.rebate_values > 0
                  AND s.rebate_rate > 0 AND ISNULL(t_rm_vip_info.acc_num, 0) >= s.rebate_values)
END
GO

-- This month's results of each salesman (t_rm_saleman) against the targets (t_vip_saleman_plan, flag '0'): members
-- joined with the salesman this month, and the quantities and amounts of their sales (sell_way A sale, B return).
CREATE PROCEDURE pr_vip_deduct_task
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @year varchar(4), @month varchar(2), @from datetime
    SET @year = CONVERT(varchar(4), YEAR(GETDATE()))
    SET @month = RIGHT('0' + CONVERT(varchar(2), MONTH(GETDATE())), 2)
    SET @from = CONVERT(datetime, @year + '-' + @month + '-01')

    DELETE FROM t_vip_saleman_plan_result WHERE plan_year = @year AND plan_month = @month
    INSERT INTO t_vip_saleman_plan_result (sale_id, plan_year, plan_month, vip_qty, vip_qty_r, sale_qty, sale_qty_r, sale_amt,
        sale_amt_r, ret_qty, ret_qty_r, oper_id, oper_date)
    SELECT s.sale_id, @year, @month, p.vip_qty,
           (SELECT COUNT(1) FROM t_rm_vip_info v WHERE v.sale_id = s.sale_id AND ISNULL(v.vip_start_date, v.oper_date) >= @from),
           p.sale_qty,
           (SELECT ISNULL(SUM(f.sale_qnty), 0) FROM t_rm_saleflow f INNER JOIN t_rm_vip_info v ON v.card_id = f.card_id
            WHERE v.sale_id = s.sale_id AND f.sell_way = 'A' AND f.oper_date >= @from),
           p.sale_amt,
           (SELECT ISNULL(SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END), 0) FROM t_rm_saleflow f
            INNER JOIN t_rm_vip_info v ON v.card_id = f.card_id WHERE v.sale_id = s.sale_id AND f.sell_way IN ('A', 'B') AND f.oper_date >= @from),
           p.ret_qty,
           (SELECT ISNULL(SUM(f.sale_qnty), 0) FROM t_rm_saleflow f INNER JOIN t_rm_vip_info v ON v.card_id = f.card_id
            WHERE v.sale_id = s.sale_id AND f.sell_way = 'B' AND f.oper_date >= @from),
           '1001', GETDATE()
    FROM t_rm_saleman s LEFT JOIN t_vip_saleman_plan p ON p.sale_id = s.sale_id AND p.flag = '0'
END
GO

-- The member count of each group (@group_no 0: every group): members meeting all the group's conditions
-- (t_vip_marketing_group_detail; value_list a comma list, value_num / value_amt ranges, an open end unbounded).
CREATE PROCEDURE pr_vip_marketing_group_compute
    @group_no numeric(18, 0) = 0,
    @oper_id varchar(6) = '1001'
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO t_vip_marketing_group_vip (group_no, vip_count, task_time, task_date, memo)
    SELECT m.flow_id, 0, 0, NULL, NULL FROM t_vip_marketing_group_master m
    WHERE (@group_no = 0 OR m.flow_id = @group_no)
      AND NOT EXISTS (SELECT 1 FROM t_vip_marketing_group_vip g WHERE g.group_no = m.flow_id)

    UPDATE t_vip_marketing_group_vip
    SET vip_count = (SELECT COUNT(1) FROM t_rm_vip_info v
                     WHERE NOT EXISTS (SELECT 1 FROM t_vip_marketing_group_detail d
                                       WHERE d.group_no = t_vip_marketing_group_vip.group_no
                                         AND 1 <> CASE d.filter_no
                            WHEN 'card_type' THEN CASE WHEN ',' + d.value_list + ',' LIKE '%,' + v.card_type + ',%' THEN 1 ELSE 0 END
                            WHEN 'branch_no' THEN CASE WHEN ',' + d.value_list + ',' LIKE '%,' + v.branch_no + ',%' THEN 1 ELSE 0 END
                            WHEN 'vip_sex' THEN CASE WHEN ',' + d.value_list + ',' LIKE '%,' + v.vip_sex + ',%' THEN 1 ELSE 0 END
                            WHEN 'sale_id' THEN CASE WHEN ',' + d.value_list + ',' LIKE '%,' + v.sale_id + ',%' THEN 1 ELSE 0 END
                            WHEN 'acc_num' THEN CASE WHEN ISNULL(v.acc_num, 0) >= ISNULL(d.value_num_from, ISNULL(v.acc_num, 0))
                                                      AND ISNULL(v.acc_num, 0) <= ISNULL(d.value_num_to, ISNULL(v.acc_num, 0)) THEN 1 ELSE 0 END
                            WHEN 'consum_count' THEN CASE WHEN ISNULL(v.consum_count, 0) >= ISNULL(d.value_num_from, ISNULL(v.consum_count, 0))
                                                      AND ISNULL(v.consum_count, 0) <= ISNULL(d.value_num_to, ISNULL(v.consum_count, 0)) THEN 1 ELSE 0 END
                            WHEN 'birth_month' THEN CASE WHEN v.birthday IS NOT NULL AND MONTH(v.birthday) >= ISNULL(d.value_num_from, 1)
                                                      AND MONTH(v.birthday) <= ISNULL(d.value_num_to, 12) THEN 1 ELSE 0 END
                            WHEN 'consum_amt' THEN CASE WHEN ISNULL(v.consum_amt, 0) >= ISNULL(d.value_amt_from, ISNULL(v.consum_amt, 0))
                                                      AND ISNULL(v.consum_amt, 0) <= ISNULL(d.value_amt_to, ISNULL(v.consum_amt, 0)) THEN 1 ELSE 0 END
                            ELSE 1 END)),
        task_time = task_time + 1,
        task_date = GETDATE(),
        memo = @oper_id
    WHERE @group_no = 0 OR group_no = @group_no
END
GO

-- Members without a salesman get the salesman of their last sale that had one (t_rm_saleflow.sale_man), each change
-- kept in t_vip_allocation_flow.
CREATE PROCEDURE pr_vip_alloc_sale_run
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO t_vip_allocation_flow (card_id, old_oper_id, new_oper_id, oper_id, oper_date)
    SELECT v.card_id, v.sale_id,
           (SELECT TOP 1 f.sale_man FROM t_rm_saleflow f WHERE f.card_id = v.card_id AND ISNULL(f.sale_man, '') <> '' ORDER BY f.oper_date DESC),
           '1001', GETDATE()
    FROM t_rm_vip_info v
    WHERE ISNULL(v.sale_id, '') = ''
      AND EXISTS (SELECT 1 FROM t_rm_saleflow f WHERE f.card_id = v.card_id AND ISNULL(f.sale_man, '') <> '')

    UPDATE t_rm_vip_info
    SET sale_id = (SELECT TOP 1 f.sale_man FROM t_rm_saleflow f WHERE f.card_id = t_rm_vip_info.card_id
                   AND ISNULL(f.sale_man, '') <> '' ORDER BY f.oper_date DESC)
    WHERE ISNULL(sale_id, '') = ''
      AND EXISTS (SELECT 1 FROM t_rm_saleflow f WHERE f.card_id = t_rm_vip_info.card_id AND ISNULL(f.sale_man, '') <> '')
END
GO
