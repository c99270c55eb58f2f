-- The stored procedures of 014 (JalviNo.CalteNo.Domain) and 017 (EvmetorRepository) on the site's database,
-- each written from its callers:
--   price lists   PriceService: pr_get_scheme_price_list(_new), pr_get_valid_price_list, pr_get_pf_price,
--                 pr_get_base_price_list, pr_get_item_price_base_list, pr_get_avg_cost_list(2), pr_get_item_procode
--   home page     TipMessageService: pr_get_sheet_notapprove, pr_get_frame_noticetip, pr_get_frame_saleinfo,
--                 pr_get_frame_vip_saleinfo
--   PLUS members  VipPlusService: pr_vip_plus_run, pr_plus_upgrade_run, pr_vip_plus_buy_run, pr_vip_plus_his_proc
--   recharge      VipRechargeSendService.SendRebate / EvmetorRepository: pr_vip_save_rebate_cert_set
--   promotions    PromotionSyncService / EvmetorRepository: pr_prom_oneclicksync
-- Item lists come as one '|'-joined string (item numbers without '|').

-- PLUS gift rules (016 t_rm_vip_plus_gift_set): plan_type 0 fixed, 1 random, 2 birthday; gift_type 0 coupon
-- (gift_no a t_rm_giftcert_baseinfo cert_code, gift_qty of them, valid gift_date days), 1 goods, 2 service, 5 birthday goods.
CREATE TABLE t_rm_vip_plus_gift_set (
    flow_id     numeric(16, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    plus_no     varchar(20)    NULL,
    plan_type   varchar(1)     NULL,
    gift_type   varchar(1)     NULL,
    gift_no     varchar(40)    NULL,
    gift_qty    int            NULL,
    gift_date   int            NULL,
    gift_amt    numeric(16, 4) NULL,
    gift_acc    numeric(16, 4) NULL,
    memo        varchar(255)   NULL,
    next_month  varchar(1)     NULL
);

-- Card type changes of a member (016 t_rm_vipupgrade_record): upgrade_type 5 by a PLUS plan (memo its plus_no).
CREATE TABLE t_rm_vipupgrade_record (
    flow_id       numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id       varchar(20)    NULL,
    old_cardtype  varchar(8)     NULL,
    new_cardtype  varchar(8)     NULL,
    upgrade_type  varchar(1)     NULL,
    oper_date     datetime       NULL,
    auto_flag     varchar(1)     NULL,
    memo          varchar(255)   NULL
);

GO

-- ------------------------------------------------------------------------------------------------ price lists

-- 配送价: the price a branch (@fromBranchNo) delivers an item at to @toBranchNo: the receiving branch's
-- scheme_price, else the delivering branch's, else the item's own.
CREATE PROCEDURE pr_get_scheme_price_list
    @itemNos       varchar(8000),
    @toBranchNo    varchar(20),
    @fromBranchNo  varchar(20),
    @loginBranchNo varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    SELECT i.item_no,
           CAST(ISNULL(COALESCE((SELECT p.scheme_price FROM t_pc_branch_price p WHERE p.branch_no = @toBranchNo AND p.item_no = i.item_no),
                                (SELECT p.scheme_price FROM t_pc_branch_price p WHERE p.branch_no = @fromBranchNo AND p.item_no = i.item_no),
                                i.scheme_price), 0) AS numeric(16, 4)) AS price
    FROM t_bd_item_info i
    WHERE '|' + @itemNos + '|' LIKE '%|' + i.item_no + '|%'
END
GO

CREATE PROCEDURE pr_get_scheme_price_list_new
    @itemNos       varchar(8000),
    @toBranchNo    varchar(20),
    @fromBranchNo  varchar(20),
    @loginBranchNo varchar(20)
AS
BEGIN
    EXEC pr_get_scheme_price_list @itemNos, @toBranchNo, @fromBranchNo, @loginBranchNo
END
GO

-- 档案进价: the purchase price of each item from supplier @supcust_no at @branch_no: the supplier's agreed price
-- (t_bd_supcust_item.appointed_price), else the branch's purchase price, else the item's.
CREATE PROCEDURE pr_get_valid_price_list
    @itemno_list varchar(8000),
    @supcust_no  varchar(20),
    @branch_no   varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    SELECT i.item_no,
           CAST(ISNULL(COALESCE((SELECT s.appointed_price FROM t_bd_supcust_item s WHERE s.supcust_no = @supcust_no AND s.item_no = i.item_no AND s.appointed_price > 0),
                                (SELECT p.price FROM t_pc_branch_price p WHERE p.branch_no = @branch_no AND p.item_no = i.item_no),
                                i.price), 0) AS numeric(16, 4)) AS price
    FROM t_bd_item_info i
    WHERE '|' + @itemno_list + '|' LIKE '%|' + i.item_no + '|%'
END
GO

-- Wholesale prices by price level (a customer's acc_level): level 1..8 is base_price1..8, any other the
-- base_price; the branch's price first, else the item's. Items without a price of that level answer 0.
CREATE PROCEDURE pr_get_item_price_base_list
    @itemno_list varchar(8000),
    @branch_no   varchar(20),
    @acc_level   varchar(10)
AS
BEGIN
    SET NOCOUNT ON
    SELECT i.item_no,
           CAST(ISNULL(COALESCE(
               CASE @acc_level WHEN '1' THEN p.base_price1 WHEN '2' THEN p.base_price2 WHEN '3' THEN p.base_price3
                    WHEN '4' THEN p.base_price4 WHEN '5' THEN p.base_price5 WHEN '6' THEN p.base_price6
                    WHEN '7' THEN p.base_price7 WHEN '8' THEN p.base_price8 ELSE p.base_price END,
               CASE @acc_level WHEN '1' THEN i.base_price1 WHEN '2' THEN i.base_price2 WHEN '3' THEN i.base_price3
                    WHEN '4' THEN i.base_price4 WHEN '5' THEN i.base_price5 WHEN '6' THEN i.base_price6
                    WHEN '7' THEN i.base_price7 WHEN '8' THEN i.base_price8 ELSE i.base_price END), 0) AS numeric(16, 4)) AS price
    FROM t_bd_item_info i
    LEFT JOIN t_pc_branch_price p ON p.branch_no = @branch_no AND p.item_no = i.item_no
    WHERE '|' + @itemno_list + '|' LIKE '%|' + i.item_no + '|%'
END
GO

-- 基础售价 for customer @supcust_no: the wholesale price of the customer's price level (t_bd_supcust_info.acc_level).
CREATE PROCEDURE pr_get_base_price_list
    @itemno_list varchar(8000),
    @supcust_no  varchar(20),
    @branch_no   varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @acc_level varchar(10)
    SELECT @acc_level = acc_level FROM t_bd_supcust_info WHERE supcust_no = @supcust_no
    EXEC pr_get_item_price_base_list @itemno_list, @branch_no, @acc_level
END
GO

-- 批发价 for customer @supcust_no: the customer's agreed price (t_bd_supcust_item), else the wholesale price of the
-- customer's level at the branch, else the item's; NULL when none of them is set.
CREATE PROCEDURE pr_get_pf_price
    @itemno_list varchar(8000),
    @branch_no   varchar(20),
    @supcust_no  varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @acc_level varchar(10)
    SELECT @acc_level = acc_level FROM t_bd_supcust_info WHERE supcust_no = @supcust_no
    SELECT i.item_no,
           CAST(COALESCE(
               (SELECT s.appointed_price FROM t_bd_supcust_item s WHERE s.supcust_no = @supcust_no AND s.item_no = i.item_no AND s.appointed_price > 0),
               CASE @acc_level WHEN '1' THEN p.base_price1 WHEN '2' THEN p.base_price2 WHEN '3' THEN p.base_price3
                    WHEN '4' THEN p.base_price4 WHEN '5' THEN p.base_price5 WHEN '6' THEN p.base_price6
                    WHEN '7' THEN p.base_price7 WHEN '8' THEN p.base_price8 ELSE p.base_price END,
               CASE @acc_level WHEN '1' THEN i.base_price1 WHEN '2' THEN i.base_price2 WHEN '3' THEN i.base_price3
                    WHEN '4' THEN i.base_price4 WHEN '5' THEN i.base_price5 WHEN '6' THEN i.base_price6
                    WHEN '7' THEN i.base_price7 WHEN '8' THEN i.base_price8 ELSE i.base_price END) AS numeric(16, 4)) AS price
    FROM t_bd_item_info i
    LEFT JOIN t_pc_branch_price p ON p.branch_no = @branch_no AND p.item_no = i.item_no
    WHERE '|' + @itemno_list + '|' LIKE '%|' + i.item_no + '|%'
END
GO

-- The branch's average cost of the items it keeps stock of (t_im_branch_stock); an item without a stock row at
-- the branch is left out (the purchase checks then skip it).
CREATE PROCEDURE pr_get_avg_cost_list
    @itemno_list varchar(8000),
    @branch_no   varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    SELECT s.item_no, CAST(ISNULL(s.avg_cost, 0) AS numeric(16, 4)) AS price
    FROM t_im_branch_stock s
    WHERE s.branch_no = @branch_no AND '|' + @itemno_list + '|' LIKE '%|' + s.item_no + '|%'
END
GO

-- The cost price of every listed item at the branch: its average cost there, else the item's purchase price.
CREATE PROCEDURE pr_get_avg_cost_list2
    @itemno_list varchar(8000),
    @branch_no   varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    SELECT i.item_no,
           CAST(ISNULL(COALESCE((SELECT s.avg_cost FROM t_im_branch_stock s WHERE s.branch_no = @branch_no AND s.item_no = i.item_no), i.price), 0) AS numeric(16, 4)) AS price
    FROM t_bd_item_info i
    WHERE '|' + @itemno_list + '|' LIKE '%|' + i.item_no + '|%'
END
GO

-- 商品耗材: the nine property codes of each item.
CREATE PROCEDURE pr_get_item_procode
    @itemno_list varchar(8000)
AS
BEGIN
    SET NOCOUNT ON
    SELECT item_no, pro_code1, pro_code2, pro_code3, pro_code4, pro_code5, pro_code6, pro_code7, pro_code8, pro_code9
    FROM t_bd_item_info
    WHERE '|' + @itemno_list + '|' LIKE '%|' + item_no + '|%'
END
GO

-- ------------------------------------------------------------------------------------------------ home page

-- 未审核单据: for each sheet kind whose menu the operator's roles may open (grant0), the number of its sheets not
-- yet approved at the operator's branch (first 4 characters of branch_no) and the earliest one's date (param).
-- Only kinds with such sheets are listed.
CREATE PROCEDURE pr_get_sheet_notapprove
    @oper_id varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @branch varchar(4)
    SELECT @branch = LEFT(ISNULL(branch_no, '0000'), 4) FROM t_sys_operator WHERE oper_id = @oper_id
    SET @branch = ISNULL(@branch, '0000')
    SELECT s.menu_id, ISNULL(m.menu_name, s.menu_name) AS menu_name, ISNULL(m.menu_code, '') AS menu_code,
           '1' AS show_num, s.num, s.param
    FROM (
        SELECT k.menu_id, k.menu_name, COUNT(*) AS num, CONVERT(varchar(10), MIN(x.oper_date), 120) AS param
        FROM (SELECT 'A201' AS menu_id, '分店要货单' AS menu_name, 'PM' AS tbl, 'DY' AS trans_no
              UNION ALL SELECT '2201', '采购订单', 'PM', 'PO'
              UNION ALL SELECT '2202', '采购收货单', 'PM', 'PI'
              UNION ALL SELECT '2203', '采购退货', 'PM', 'RO'
              UNION ALL SELECT 'A203', '直调出库单', 'IM', 'DO'
              UNION ALL SELECT 'A204', '直调入库单', 'IM', 'DI'
              UNION ALL SELECT 'A202', '店间直调申请单', 'IM', 'AP'
              UNION ALL SELECT '9303', '转仓单', 'IM', 'IO'
              UNION ALL SELECT '5201', '批发订单', 'WM', 'SS'
              UNION ALL SELECT '5202', '批发销售单', 'WM', 'SO'
              UNION ALL SELECT '5203', '批发退货单', 'WM', 'RI') k
        INNER JOIN (SELECT 'PM' AS tbl, trans_no, branch_no, oper_date FROM t_pm_sheet_master WHERE approve_flag = '0'
                    UNION ALL SELECT 'IM', trans_no, branch_no, oper_date FROM t_im_sheet_master WHERE approve_flag = '0'
                    UNION ALL SELECT 'WM', trans_no, branch_no, oper_date FROM t_wm_sheet_master WHERE approve_flag = '0') x
            ON x.tbl = k.tbl AND x.trans_no = k.trans_no
        WHERE LEFT(x.branch_no, 4) = @branch
        GROUP BY k.menu_id, k.menu_name
    ) s
    LEFT JOIN t_sys_menu m ON m.menu_id = s.menu_id
    WHERE EXISTS (SELECT 1 FROM t_sys_oper_roles r INNER JOIN t_sys_role_grant g ON g.role_id = r.role_id
                  WHERE r.oper_id = @oper_id AND g.menu_id = s.menu_id AND g.grant0 = '1')
    ORDER BY s.menu_id
END
GO

-- 首页提醒: the reminders of the menus the operator's roles may open, each with its count: 6406 members whose
-- birthday falls in the next 7 days, 2306 approved purchase orders past their valid date and not finished,
-- 3101 approved promotions ending within 7 days, 9402 items with negative stock, 1209 new-item applications not
-- approved, 6409 today's automatic member upgrades. @flag 'ALL' or 'MENULIST' lists them all, a menu id only that
-- one; @param, when given, is handed back as each row's param.
CREATE PROCEDURE pr_get_frame_noticetip
    @oper_id varchar(20),
    @flag    varchar(10) = 'ALL',
    @param   varchar(10) = ''
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @today datetime, @b varchar(5), @e varchar(5)
    SET @today = CONVERT(varchar(10), GETDATE(), 120)
    SET @b = RIGHT(CONVERT(varchar(10), @today, 120), 5)
    SET @e = RIGHT(CONVERT(varchar(10), DATEADD(day, 7, @today), 120), 5)
    SELECT s.menu_id, ISNULL(m.menu_name, s.menu_name) AS menu_name, ISNULL(m.menu_code, '') AS menu_code,
           '1' AS show_num, s.num, CASE WHEN ISNULL(@param, '') = '' THEN CONVERT(varchar(10), @today, 120) ELSE @param END AS param
    FROM (
        SELECT '6406' AS menu_id, '会员生日提醒' AS menu_name,
               (SELECT COUNT(*) FROM t_rm_vip_info WHERE birthday IS NOT NULL AND
                    CASE WHEN @b <= @e THEN CASE WHEN RIGHT(CONVERT(varchar(10), birthday, 120), 5) BETWEEN @b AND @e THEN 1 ELSE 0 END
                         ELSE CASE WHEN RIGHT(CONVERT(varchar(10), birthday, 120), 5) >= @b OR RIGHT(CONVERT(varchar(10), birthday, 120), 5) <= @e THEN 1 ELSE 0 END
                    END = 1) AS num
        UNION ALL
        SELECT '2306', '到期采购订单',
               (SELECT COUNT(*) FROM t_pm_sheet_master WHERE trans_no = 'PO' AND approve_flag = '1' AND ISNULL(order_status, '0') <> '1'
                    AND valid_date IS NOT NULL AND valid_date < DATEADD(day, 1, @today))
        UNION ALL
        SELECT '3101', '促销到期',
               (SELECT COUNT(*) FROM t_rm_plan_master WHERE approve_flag = '1' AND end_date >= @today AND end_date < DATEADD(day, 7, @today))
        UNION ALL
        SELECT '9402', '异常库存商品', (SELECT COUNT(*) FROM t_im_branch_stock WHERE stock_qty < 0)
        UNION ALL
        SELECT '1209', '新品申请提醒', (SELECT COUNT(*) FROM t_bd_appitem_info WHERE ISNULL(approve_flag, '0') <> '1')
        UNION ALL
        SELECT '6409', '今日会员自动升级',
               (SELECT COUNT(*) FROM t_rm_vipupgrade_record WHERE auto_flag = '1' AND oper_date >= @today)
    ) s
    LEFT JOIN t_sys_menu m ON m.menu_id = s.menu_id
    WHERE (ISNULL(@flag, 'ALL') IN ('ALL', 'MENULIST') OR s.menu_id = @flag)
      AND EXISTS (SELECT 1 FROM t_sys_oper_roles r INNER JOIN t_sys_role_grant g ON g.role_id = r.role_id
                  WHERE r.oper_id = @oper_id AND g.menu_id = s.menu_id AND g.grant0 = '1')
    ORDER BY s.menu_id
END
GO

-- 销售统计 of branch @branch_no (a prefix; '' or 'ALL' every branch) for @day_flag 0 today, 1 yesterday, 2 this
-- month, one row per figure: sale_amt (day sums: wholesale + till sales - till returns), profit_amt (till sale
-- lines: amount - cost), flow_cnt (till receipts + approved wholesale sales - wholesale returns).
CREATE PROCEDURE pr_get_frame_saleinfo
    @data_type varchar(1),
    @branch_no varchar(20),
    @day_flag  varchar(1),
    @oper_id   varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @b datetime, @e datetime, @br varchar(20), @receipts int, @wholesale int
    SET @br = CASE WHEN ISNULL(@branch_no, 'ALL') = 'ALL' THEN '' ELSE @branch_no END
    SET @b = CONVERT(varchar(10), GETDATE(), 120)
    IF @day_flag = '1' SET @b = DATEADD(day, -1, @b)
    SET @e = DATEADD(day, 1, @b)
    IF @day_flag = '2' SET @b = DATEADD(day, 1 - DAY(@b), @b)
    SELECT @receipts = COUNT(DISTINCT flow_no) FROM t_rm_saleflow WHERE oper_date >= @b AND oper_date < @e AND branch_no LIKE @br + '%'
    SELECT @wholesale = ISNULL(SUM(CASE WHEN trans_no = 'RI' THEN -1 ELSE 1 END), 0) FROM t_wm_sheet_master
    WHERE approve_flag = '1' AND trans_no IN ('SO', 'RI') AND oper_date >= @b AND oper_date < @e AND branch_no LIKE @br + '%'
    SELECT 'sale_amt' AS item,
           CAST((SELECT ISNULL(SUM(ISNULL(so_amt, 0) + ISNULL(pos_amt, 0) - ISNULL(pos_ret_amt, 0)), 0) FROM t_da_jxc_daysum
                 WHERE oper_date >= CONVERT(varchar(10), @b, 120) AND oper_date < CONVERT(varchar(10), @e, 120) AND branch_no LIKE @br + '%') AS numeric(16, 4)) AS value
    UNION ALL
    SELECT 'profit_amt',
           CAST((SELECT ISNULL(SUM(ISNULL(sale_money, 0) - ISNULL(cost_price, 0) * ISNULL(sale_qnty, 0)), 0) FROM t_rm_saleflow
                 WHERE oper_date >= @b AND oper_date < @e AND branch_no LIKE @br + '%') AS numeric(16, 4))
    UNION ALL
    SELECT 'flow_cnt', CAST(@receipts + @wholesale AS numeric(16, 4))
END
GO

-- 会员统计 of branch @branch_no for @day_flag (as above): new_vip (cards opened), active_vip (cards that bought),
-- vip_per_price and vip_per_qty (their sale amount and quantity per active card).
CREATE PROCEDURE pr_get_frame_vip_saleinfo
    @branch_no varchar(20),
    @day_flag  varchar(1),
    @oper_id   varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @b datetime, @e datetime, @br varchar(20), @active int, @amt numeric(16, 4), @qty numeric(16, 4)
    SET @br = CASE WHEN ISNULL(@branch_no, 'ALL') = 'ALL' THEN '' ELSE @branch_no END
    SET @b = CONVERT(varchar(10), GETDATE(), 120)
    IF @day_flag = '1' SET @b = DATEADD(day, -1, @b)
    SET @e = DATEADD(day, 1, @b)
    IF @day_flag = '2' SET @b = DATEADD(day, 1 - DAY(@b), @b)
    SELECT @active = COUNT(DISTINCT card_id), @amt = ISNULL(SUM(sale_money), 0), @qty = ISNULL(SUM(sale_qnty), 0)
    FROM t_rm_saleflow
    WHERE ISNULL(card_id, '') <> '' AND oper_date >= @b AND oper_date < @e AND branch_no LIKE @br + '%'
    SELECT 'new_vip' AS item,
           CAST((SELECT COUNT(*) FROM t_rm_vip_info WHERE vip_start_date >= @b AND vip_start_date < @e AND ISNULL(branch_no, '') LIKE @br + '%') AS numeric(16, 4)) AS value
    UNION ALL SELECT 'active_vip', CAST(@active AS numeric(16, 4))
    UNION ALL SELECT 'vip_per_price', CAST(CASE WHEN @active > 0 THEN @amt / @active ELSE 0 END AS numeric(16, 4))
    UNION ALL SELECT 'vip_per_qty', CAST(CASE WHEN @active > 0 THEN @qty / @active ELSE 0 END AS numeric(16, 4))
END
GO

-- ------------------------------------------------------------------------------------------------ PLUS members

-- PLUS会员方案送券: for each PLUS purchase in force (t_rm_vip_plusflow sold 'A' or given 'C', not refunded, today
-- within begin_date..end_date) of card @card_id / plan @plus_no (NULL: every card / plan; 023's daily job), the
-- plan's fixed coupons (gift set plan_type 0, gift_type 0: gift_qty coupons of cert_code gift_no, valid gift_date
-- days, else the coupon's own validity_day, else 30) go to the card once per purchase: t_rm_gift_certificate rows
-- with status 1 (unused), send_flowno and memo the purchase's flow_no, plan_no the plan (at most 100 per rule).
CREATE PROCEDURE pr_vip_plus_run
    @plus_no varchar(20) = NULL,
    @card_id varchar(20) = NULL,
    @oper_id varchar(20) = NULL
AS
BEGIN
    INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, used_type,
                                       oper_id, oper_date, begin_date, end_date, send_branch, send_flowno, memo)
    SELECT f.flow_no + g.gift_no + CONVERT(varchar(10), n.i), g.gift_no, c.cert_type, ISNULL(g.gift_amt, c.cert_amt), f.card_id,
           f.plus_no, '1', '0', ISNULL(@oper_id, f.oper_id), GETDATE(), GETDATE(),
           DATEADD(day, ISNULL(NULLIF(g.gift_date, 0), ISNULL(NULLIF(c.validity_day, 0), 30)), GETDATE()),
           f.branch_no, f.flow_no, f.flow_no
    FROM t_rm_vip_plusflow f
    INNER JOIN t_rm_vip_plus_gift_set g ON g.plus_no = f.plus_no AND g.plan_type = '0' AND g.gift_type = '0'
    INNER JOIN t_rm_giftcert_baseinfo c ON c.cert_code = g.gift_no
    INNER JOIN (SELECT t.d * 10 + u.d + 1 AS i FROM (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) u CROSS JOIN (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) t) n ON n.i <= ISNULL(g.gift_qty, 1)
    WHERE f.sell_way IN ('A', 'C') AND ISNULL(f.return_flowno, '') = ''
      AND f.begin_date <= GETDATE() AND f.end_date >= GETDATE()
      AND (@plus_no IS NULL OR f.plus_no = @plus_no) AND (@card_id IS NULL OR f.card_id = @card_id)
      AND NOT EXISTS (SELECT 1 FROM t_rm_gift_certificate x WHERE x.card_id = f.card_id AND x.send_flowno = f.flow_no AND x.cert_code = g.gift_no)
END
GO

-- PLUS会员升级: a plan that upgrades the card type (auto_vip_type_flag 1, auto_vip_type) moves card @card_id to it,
-- with a t_rm_vipupgrade_record row of upgrade_type 5 and memo the plan (the refund of the plan moves it back) and a
-- level change in t_rm_vip_updown_record (004's pr_plus_downgrade_run moves it back when the membership ends).
CREATE PROCEDURE pr_plus_upgrade_run
    @card_id varchar(20),
    @plus_no varchar(20)
AS
BEGIN
    DECLARE @new_type varchar(8), @old_type varchar(8)
    SELECT @new_type = auto_vip_type FROM t_rm_vip_plus
    WHERE plus_no = @plus_no AND auto_vip_type_flag = '1' AND ISNULL(auto_vip_type, '') <> ''
    SELECT @old_type = RTRIM(card_type) FROM t_rm_vip_info WHERE card_id = @card_id
    IF @new_type IS NOT NULL AND @old_type IS NOT NULL AND @old_type <> @new_type
    BEGIN
        INSERT INTO t_rm_vipupgrade_record (card_id, old_cardtype, new_cardtype, upgrade_type, oper_date, auto_flag, memo)
        VALUES (@card_id, @old_type, @new_type, '5', GETDATE(), '1', @plus_no)
        INSERT INTO t_rm_vip_updown_record (card_id, card_no, branch_no, old_level, new_level, oper_date)
        SELECT card_id, card_no, branch_no, @old_type, @new_type, GETDATE() FROM t_rm_vip_info WHERE card_id = @card_id
        UPDATE t_rm_vip_info SET card_type = @new_type WHERE card_id = @card_id
    END
END
GO

-- 更新PLUS会员购买金额: the purchase @flow_no of plan @plus_no by card @card_id gets as real_amt what its pay flows
-- paid; the card's membership row notes the purchase (last_date) and, when it is not a renewal, starts with it.
CREATE PROCEDURE pr_vip_plus_buy_run
    @card_id       varchar(20),
    @plus_no       varchar(20),
    @flow_no       varchar(30),
    @is_renew_plus varchar(1) = '0'
AS
BEGIN
    UPDATE t_rm_vip_plusflow
    SET real_amt = (SELECT ISNULL(SUM(pay_amount), 0) FROM t_rm_payflow WHERE flow_no = @flow_no)
    WHERE flow_no = @flow_no AND card_id = @card_id AND plus_no = @plus_no
    UPDATE t_rm_vip_plusinfo
    SET last_date = GETDATE(),
        start_date = CASE WHEN @is_renew_plus = '1' THEN start_date
                          ELSE ISNULL((SELECT MIN(f.begin_date) FROM t_rm_vip_plusflow f WHERE f.flow_no = @flow_no AND f.card_id = @card_id), start_date) END
    WHERE card_id = @card_id
END
GO

-- PLUS会员历史记录: brings each card's membership (t_rm_vip_plusinfo) in line with its purchases that are not
-- refunded: the plan of the purchase in force today (else as it was) and the end of the last purchase as end_date.
-- A membership whose end has passed is stopped by 004's pr_plus_downgrade_run, which first moves its card back.
CREATE PROCEDURE pr_vip_plus_his_proc
AS
BEGIN
    UPDATE t_rm_vip_plusinfo
    SET plus_no = ISNULL((SELECT MIN(f.plus_no) FROM t_rm_vip_plusflow f
                          WHERE f.card_id = t_rm_vip_plusinfo.card_id AND f.sell_way IN ('A', 'C') AND ISNULL(f.return_flowno, '') = ''
                            AND f.begin_date = (SELECT MAX(h.begin_date) FROM t_rm_vip_plusflow h
                                                WHERE h.card_id = t_rm_vip_plusinfo.card_id AND h.sell_way IN ('A', 'C')
                                                  AND ISNULL(h.return_flowno, '') = '' AND h.begin_date <= GETDATE() AND h.end_date >= GETDATE())),
                         plus_no),
        end_date = ISNULL((SELECT MAX(f.end_date) FROM t_rm_vip_plusflow f
                           WHERE f.card_id = t_rm_vip_plusinfo.card_id AND f.sell_way IN ('A', 'C') AND ISNULL(f.return_flowno, '') = ''),
                          end_date)
    WHERE EXISTS (SELECT 1 FROM t_rm_vip_plusflow f WHERE f.card_id = t_rm_vip_plusinfo.card_id AND f.sell_way IN ('A', 'C'))
END
GO

-- ------------------------------------------------------------------------------------------------ recharge gifts

-- 充值赠送分期返利/礼券 of recharge @voucher_no by card @card_id at @login_branch_no:
--  * @send_cnt monthly instalments of @send_amt (t_rm_vip_rebate, the first due now; 027's ValueCardAutoRebate pays
--    them to the card at the branch's till login, 001/023 read them for the messages);
--  * @send_cnt_spec x @send_amt_spec onto the card's special account opened for this recharge (t_rm_vip_specsav);
--  * @send_cert_cnt monthly batches of @send_cert_qty coupons of @send_cert_code, and @send_certbag_cnt monthly
--    batches of @send_certbag_perqty coupon bags @send_certbag_id (each bag its t_vip_certbags_set_detail coupons),
--    as t_rm_gift_certificate rows (status 1, valid from their month on for the coupon's validity_day, else 30 days).
-- (Rows are numbered 1..100 from two digit tables: at most 100 instalments, coupons and bags per recharge.)
-- @is_online is 1 for a recharge made on line (SendRebate), 0 from EvmetorRepository. Rows are counted (no NOCOUNT):
-- SendRebate takes a count above 0 as success.
CREATE PROCEDURE pr_vip_save_rebate_cert_set
    @voucher_no          varchar(30),
    @card_id             varchar(20),
    @send_cnt            int = 0,
    @send_amt            numeric(16, 4) = NULL,
    @oper_id             varchar(20) = NULL,
    @login_branch_no     varchar(20) = NULL,
    @send_cert_code      varchar(20) = NULL,
    @send_cert_qty       int = 0,
    @send_cert_cnt       int = 0,
    @send_certbag_id     varchar(20) = NULL,
    @send_certbag_perqty int = 0,
    @send_certbag_cnt    int = 0,
    @send_cnt_spec       int = NULL,
    @send_amt_spec       numeric(16, 4) = NULL,
    @is_online           varchar(1) = '0'
AS
BEGIN
    IF ISNULL(@send_cnt, 0) > 0 AND ISNULL(@send_amt, 0) > 0
    BEGIN
        INSERT INTO t_rm_vip_rebate (voucher_no, card_id, branch_no, send_cnt, send_amt, send_date, send_flag, oper_id, oper_date)
        SELECT @voucher_no, @card_id, @login_branch_no, n.i, @send_amt, DATEADD(month, n.i - 1, GETDATE()), '0', NULL, NULL
        FROM (SELECT t.d * 10 + u.d + 1 AS i FROM (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) u CROSS JOIN (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) t) n
        WHERE n.i <= @send_cnt
    END
    IF ISNULL(@send_cnt_spec, 0) > 0 AND ISNULL(@send_amt_spec, 0) > 0
    BEGIN
        UPDATE t_rm_vip_specsav SET acc_num = ISNULL(acc_num, 0) + @send_cnt_spec * @send_amt_spec
        WHERE card_id = @card_id AND savelist_flowno = @voucher_no
    END
    IF ISNULL(@send_cert_code, '') <> '' AND ISNULL(@send_cert_qty, 0) > 0 AND ISNULL(@send_cert_cnt, 0) > 0
    BEGIN
        INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, used_type,
                                           oper_id, oper_date, begin_date, end_date, send_branch, send_flowno, memo)
        SELECT @voucher_no + 'C' + CONVERT(varchar(10), n.i), c.cert_code, c.cert_type, c.cert_amt, @card_id, @voucher_no, '1', '0',
               @oper_id, GETDATE(), DATEADD(month, (n.i - 1) / @send_cert_qty, GETDATE()),
               DATEADD(day, ISNULL(NULLIF(c.validity_day, 0), 30), DATEADD(month, (n.i - 1) / @send_cert_qty, GETDATE())),
               @login_branch_no, @voucher_no, @voucher_no
        FROM (SELECT t.d * 10 + u.d + 1 AS i FROM (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) u CROSS JOIN (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) t) n
        INNER JOIN t_rm_giftcert_baseinfo c ON c.cert_code = @send_cert_code
        WHERE n.i <= @send_cert_qty * @send_cert_cnt
    END
    IF ISNULL(@send_certbag_id, '') <> '' AND ISNULL(@send_certbag_perqty, 0) > 0 AND ISNULL(@send_certbag_cnt, 0) > 0
    BEGIN
        INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, used_type,
                                           oper_id, oper_date, begin_date, end_date, send_branch, send_flowno, memo)
        SELECT @voucher_no + 'B' + CONVERT(varchar(10), b.i) + d.cert_code + CONVERT(varchar(10), k.i), c.cert_code, c.cert_type, c.cert_amt,
               @card_id, @send_certbag_id, '1', '0', @oper_id, GETDATE(), DATEADD(month, (b.i - 1) / @send_certbag_perqty, GETDATE()),
               DATEADD(day, ISNULL(NULLIF(c.validity_day, 0), 30), DATEADD(month, (b.i - 1) / @send_certbag_perqty, GETDATE())),
               @login_branch_no, @voucher_no, @voucher_no
        FROM (SELECT t.d * 10 + u.d + 1 AS i FROM (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) u CROSS JOIN (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) t) b
        INNER JOIN t_vip_certbags_set_detail d ON d.certbags_id = @send_certbag_id
        INNER JOIN t_rm_giftcert_baseinfo c ON c.cert_code = d.cert_code
        INNER JOIN (SELECT t.d * 10 + u.d + 1 AS i FROM (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) u CROSS JOIN (SELECT 0 AS d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) t) k ON k.i <= ISNULL(d.cert_num, 1)
        WHERE b.i <= @send_certbag_perqty * @send_certbag_cnt
    END
END
GO

-- ------------------------------------------------------------------------------------------------ promotions

-- 同步促销到促销中台: every approved promotion plan still running (not stopped, not ended) that the sync table
-- t_rm_plan_tozt does not hold in that state yet is queued there for the sync job.
CREATE PROCEDURE pr_prom_oneclicksync
AS
BEGIN
    INSERT INTO t_rm_plan_tozt (plan_no, approve_flag, oper_id, oper_date)
    SELECT p.plan_no, p.approve_flag, NULL, GETDATE()
    FROM t_rm_plan_master p
    WHERE p.approve_flag = '1' AND p.stop_date IS NULL AND (p.end_date IS NULL OR p.end_date >= CONVERT(varchar(10), GETDATE(), 120))
      AND NOT EXISTS (SELECT 1 FROM t_rm_plan_tozt z WHERE z.plan_no = p.plan_no AND z.approve_flag = p.approve_flag)
END
GO
