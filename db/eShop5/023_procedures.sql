-- The stored procedures that 023_BLL (WxMessageSend's BLL, on the store database named by its start settings,
-- DBName eShop5) calls, written from their callers, and the tables and columns they use that
-- 023_bll.sql lacks (columns from 016's entities of the same name):
--   pr_vip_get_gift_no              a new certificate number (DataOfSqlServer.AddSingleCert, OUTPUT @newGiftCertNo)
--   pr_vip_plus_his_proc            PLUS memberships follow their purchases, ended ones stop (ExcuteVipPlusSendCert)
--   pr_vip_plus_run                 PLUS plans' coupons for each purchase in force (ExcuteVipPlusSendCert)
--   pr_vip_plus_gen_coupon          PLUS plans' monthly certificates (BaseSendMessageService.vip_plus_run; a message)
--   pr_auto_delivery                branches receive the approved deliveries (branch_auto_delivery; a message)
--   pr_wxsf_write_consume_push_msg  members' till sales queued as WeChat notices (write_consume_push_msg)
--   pr_wxsf_write_push_msg          sent messages of members who follow the WeChat account queued for it (write_push_msg)
-- pr_vip_normal_mark_run, fn_get_residual_amt and fn_get_branch_name of this database are in 090_automess_procedures.sql.

-- A PLUS membership's dates; a PLUS purchase's kind (A sold, C given), the days it covers, where and by whom, and the
-- refund that cancelled it.
ALTER TABLE t_rm_vip_plusinfo ADD start_date datetime NULL, stop_date datetime NULL;
ALTER TABLE t_rm_vip_plusflow ADD sell_way varchar(1) NULL, begin_date datetime NULL, end_date datetime NULL, branch_no varchar(20) NULL,
    oper_id varchar(20) NULL, return_flowno varchar(40) NULL;

-- PLUS gift rules (as in db/CalteNo/014_procedures.sql): plan_type 0 fixed, 1 random, 2 birthday; gift_type 0 coupon (gift_no
-- a t_rm_giftcert_baseinfo cert_code, gift_qty of them, valid gift_date days), 1 goods, 2 service, 5 birthday goods;
-- next_month '1': the coupons come every month.
CREATE TABLE t_rm_vip_plus_gift_set (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    plus_no     varchar(20)    NULL,
    plan_type   varchar(1)     NULL,
    gift_type   varchar(1)     NULL,
    gift_no     varchar(40)    NULL,
    gift_qty    int            NULL,
    gift_date   int            NULL,
    gift_amt    numeric(16, 4) NULL,
    gift_acc    numeric(16, 4) NULL,
    memo        varchar(200)   NULL,
    next_month  varchar(1)     NULL
);

-- Stock sheets (deliveries 'DO' from branch_no to d_branch_no; in_flag '1' once received) and the branches' stock.
CREATE TABLE t_im_sheet_master (
    sheet_no      varchar(20)    NOT NULL PRIMARY KEY,
    trans_no      varchar(4)     NULL,
    branch_no     varchar(20)    NULL,
    d_branch_no   varchar(20)    NULL,
    voucher_no    varchar(20)    NULL,
    sheet_amt     numeric(16, 4) NULL,
    approve_flag  varchar(1)     NULL DEFAULT '0',
    in_flag       varchar(1)     NULL,
    confirm_man   varchar(20)    NULL,
    work_date     datetime       NULL,
    oper_id       varchar(20)    NULL,
    oper_date     datetime       NULL,
    memo          varchar(200)   NULL
);

CREATE TABLE t_im_sheet_detail (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_no     varchar(20)    NOT NULL,
    item_no      varchar(40)    NOT NULL,
    real_qty     numeric(16, 4) NULL,
    valid_price  numeric(16, 4) NULL,
    sub_amt      numeric(16, 4) NULL
);

CREATE TABLE t_im_branch_stock (
    branch_no   varchar(20)    NOT NULL,
    item_no     varchar(40)    NOT NULL,
    stock_qty   numeric(16, 4) NULL,
    last_inqty  numeric(16, 4) NULL,
    last_indate datetime       NULL,
    PRIMARY KEY (branch_no, item_no)
);
GO

-- A new certificate number: kind + branch + yymmdd + a four-digit number, one more than the day's last.
CREATE PROCEDURE pr_vip_get_gift_no
    @branch_no varchar(20),
    @cert_code varchar(20),
    @newGiftCertNo varchar(40) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @prefix varchar(40), @last int
    SET @prefix = ISNULL(@cert_code, '') + ISNULL(@branch_no, '') + CONVERT(varchar(6), GETDATE(), 12)
    SELECT @last = ISNULL(MAX(CONVERT(int, RIGHT(giftcert_no, 4))), 0) FROM t_rm_gift_certificate
    WHERE giftcert_no LIKE @prefix + '____' AND ISNUMERIC(RIGHT(giftcert_no, 4)) = 1
    SET @newGiftCertNo = @prefix + RIGHT('0000' + CONVERT(varchar(10), ISNULL(@last, 0) + 1), 4)
    RETURN 0
END
GO

-- PLUS memberships (as 014's pr_vip_plus_his_proc on the site's database): each card's membership follows its purchases
-- that are not refunded: the plan and begin of the purchase in force today (else as it was) and the end of the last
-- purchase; a membership whose end has passed and that no purchase carries on stops (stop_flag '1').
CREATE PROCEDURE pr_vip_plus_his_proc
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE t_rm_vip_plusinfo
    SET plus_no = ISNULL((SELECT MIN(f.plus_no) FROM t_rm_vip_plusflow f
                          WHERE f.card_id = t_rm_vip_plusinfo.card_id AND f.sell_way IN ('A', 'C') AND ISNULL(f.return_flowno, '') = ''
                            AND f.begin_date = (SELECT MAX(h.begin_date) FROM t_rm_vip_plusflow h
                                                WHERE h.card_id = t_rm_vip_plusinfo.card_id AND h.sell_way IN ('A', 'C')
                                                  AND ISNULL(h.return_flowno, '') = '' AND h.begin_date <= GETDATE() AND h.end_date >= GETDATE())),
                         plus_no),
        start_date = ISNULL((SELECT MAX(h.begin_date) FROM t_rm_vip_plusflow h
                             WHERE h.card_id = t_rm_vip_plusinfo.card_id AND h.sell_way IN ('A', 'C')
                               AND ISNULL(h.return_flowno, '') = '' AND h.begin_date <= GETDATE() AND h.end_date >= GETDATE()),
                            start_date),
        end_date = ISNULL((SELECT MAX(f.end_date) FROM t_rm_vip_plusflow f
                           WHERE f.card_id = t_rm_vip_plusinfo.card_id AND f.sell_way IN ('A', 'C') AND ISNULL(f.return_flowno, '') = ''),
                          end_date)
    WHERE EXISTS (SELECT 1 FROM t_rm_vip_plusflow f WHERE f.card_id = t_rm_vip_plusinfo.card_id AND f.sell_way IN ('A', 'C'))

    UPDATE t_rm_vip_plusinfo SET stop_flag = '0', stop_date = NULL
    WHERE stop_flag = '1' AND end_date >= GETDATE()
    UPDATE t_rm_vip_plusinfo SET stop_flag = '1', stop_date = GETDATE()
    WHERE ISNULL(stop_flag, '0') <> '1' AND end_date < GETDATE()
END
GO

-- PLUS会员方案送券 (as 014's pr_vip_plus_run on the site's database): for each PLUS purchase in force (t_rm_vip_plusflow
-- sold 'A' or given 'C', not refunded, today within begin_date..end_date) of card @card_id / plan @plus_no (NULL: every
-- card / plan, the service's call), the plan's fixed coupons (gift set plan_type '0', gift_type '0', not monthly: gift_qty
-- coupons of kind gift_no, up to 10, valid gift_date days, else the kind's validity_day, else 30) go to the card once per
-- purchase: t_rm_gift_certificate rows with status '1' (not used), send_flowno the purchase, plan_no the plan.
CREATE PROCEDURE pr_vip_plus_run
    @plus_no varchar(20) = NULL,
    @card_id varchar(30) = NULL,
    @oper_id varchar(20) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, used_type, oper_id,
        oper_date, begin_date, end_date, send_branch, send_flowno)
    SELECT f.flow_no + g.gift_no + CONVERT(varchar(10), n.n), g.gift_no, c.cert_type, ISNULL(g.gift_amt, c.cert_amt), f.card_id,
           f.plus_no, '1', '0', ISNULL(@oper_id, f.oper_id), GETDATE(), CONVERT(varchar(10), GETDATE(), 120),
           DATEADD(second, -1, DATEADD(day, ISNULL(NULLIF(g.gift_date, 0), ISNULL(NULLIF(c.validity_day, 0), 30)), CONVERT(varchar(10), GETDATE(), 120))),
           f.branch_no, f.flow_no
    FROM t_rm_vip_plusflow f
    INNER JOIN t_rm_vip_plus_gift_set g ON g.plus_no = f.plus_no AND g.plan_type = '0' AND g.gift_type = '0' AND ISNULL(g.next_month, '0') <> '1'
    INNER JOIN t_rm_giftcert_baseinfo c ON c.cert_code = g.gift_no
    INNER JOIN (SELECT 1 AS n UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5
                UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9 UNION ALL SELECT 10) n
        ON n.n <= ISNULL(g.gift_qty, 1)
    WHERE f.sell_way IN ('A', 'C') AND ISNULL(f.return_flowno, '') = '' AND f.begin_date <= GETDATE() AND f.end_date >= GETDATE()
      AND (@plus_no IS NULL OR f.plus_no = @plus_no) AND (@card_id IS NULL OR f.card_id = @card_id)
      AND NOT EXISTS (SELECT 1 FROM t_rm_gift_certificate x WHERE x.card_id = f.card_id AND x.send_flowno = f.flow_no AND x.cert_code = g.gift_no)
END
GO

-- PLUS会员定时送券: the plans' monthly coupons (gift set plan_type '0', gift_type '0', next_month '1'), as pr_vip_plus_run
-- but once a calendar month for each purchase in force (the month in the certificate number). Answers what it did as one
-- value, which the caller (@memo tells who) logs.
CREATE PROCEDURE pr_vip_plus_gen_coupon
    @memo varchar(100) = ''
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @month varchar(4), @count int
    SET @month = LEFT(CONVERT(varchar(6), GETDATE(), 12), 4)
    INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, used_type, oper_id,
        oper_date, begin_date, end_date, send_branch, send_flowno)
    SELECT f.flow_no + g.gift_no + @month + CONVERT(varchar(10), n.n), g.gift_no, c.cert_type, ISNULL(g.gift_amt, c.cert_amt), f.card_id,
           f.plus_no, '1', '0', f.oper_id, GETDATE(), CONVERT(varchar(10), GETDATE(), 120),
           DATEADD(second, -1, DATEADD(day, ISNULL(NULLIF(g.gift_date, 0), ISNULL(NULLIF(c.validity_day, 0), 30)), CONVERT(varchar(10), GETDATE(), 120))),
           f.branch_no, f.flow_no
    FROM t_rm_vip_plusflow f
    INNER JOIN t_rm_vip_plus_gift_set g ON g.plus_no = f.plus_no AND g.plan_type = '0' AND g.gift_type = '0' AND g.next_month = '1'
    INNER JOIN t_rm_giftcert_baseinfo c ON c.cert_code = g.gift_no
    INNER JOIN (SELECT 1 AS n UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5
                UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9 UNION ALL SELECT 10) n
        ON n.n <= ISNULL(g.gift_qty, 1)
    WHERE f.sell_way IN ('A', 'C') AND ISNULL(f.return_flowno, '') = '' AND f.begin_date <= GETDATE() AND f.end_date >= GETDATE()
      AND NOT EXISTS (SELECT 1 FROM t_rm_gift_certificate x WHERE x.giftcert_no = f.flow_no + g.gift_no + @month + CONVERT(varchar(10), n.n))
    SET @count = @@ROWCOUNT
    SELECT CASE WHEN @count > 0 THEN ISNULL(@memo, '') + ': ' + CONVERT(varchar(10), @count) + ' PLUS certificates' ELSE '' END AS message
END
GO

-- Branches receive the approved deliveries (trans_no 'DO') not yet received: each line's quantity is added to the
-- receiving branch's (d_branch_no) stock and the sheet is marked received (in_flag '1'). Answers what it did as one value.
CREATE PROCEDURE pr_auto_delivery
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @count int
    SELECT @count = COUNT(1) FROM t_im_sheet_master WHERE trans_no = 'DO' AND approve_flag = '1' AND ISNULL(in_flag, '0') <> '1'
    IF @count = 0
    BEGIN
        SELECT '' AS message
        RETURN 0
    END

    INSERT INTO t_im_branch_stock (branch_no, item_no, stock_qty)
    SELECT DISTINCT m.d_branch_no, d.item_no, 0
    FROM t_im_sheet_master m INNER JOIN t_im_sheet_detail d ON d.sheet_no = m.sheet_no
    WHERE m.trans_no = 'DO' AND m.approve_flag = '1' AND ISNULL(m.in_flag, '0') <> '1'
      AND NOT EXISTS (SELECT 1 FROM t_im_branch_stock s WHERE s.branch_no = m.d_branch_no AND s.item_no = d.item_no)

    UPDATE t_im_branch_stock
    SET stock_qty = ISNULL(stock_qty, 0) + (SELECT ISNULL(SUM(d.real_qty), 0) FROM t_im_sheet_master m INNER JOIN t_im_sheet_detail d ON d.sheet_no = m.sheet_no
                    WHERE m.trans_no = 'DO' AND m.approve_flag = '1' AND ISNULL(m.in_flag, '0') <> '1'
                      AND m.d_branch_no = t_im_branch_stock.branch_no AND d.item_no = t_im_branch_stock.item_no),
        last_inqty = (SELECT ISNULL(SUM(d.real_qty), 0) FROM t_im_sheet_master m INNER JOIN t_im_sheet_detail d ON d.sheet_no = m.sheet_no
                    WHERE m.trans_no = 'DO' AND m.approve_flag = '1' AND ISNULL(m.in_flag, '0') <> '1'
                      AND m.d_branch_no = t_im_branch_stock.branch_no AND d.item_no = t_im_branch_stock.item_no),
        last_indate = GETDATE()
    WHERE EXISTS (SELECT 1 FROM t_im_sheet_master m INNER JOIN t_im_sheet_detail d ON d.sheet_no = m.sheet_no
                  WHERE m.trans_no = 'DO' AND m.approve_flag = '1' AND ISNULL(m.in_flag, '0') <> '1'
                    AND m.d_branch_no = t_im_branch_stock.branch_no AND d.item_no = t_im_branch_stock.item_no)

    UPDATE t_im_sheet_master SET in_flag = '1', work_date = GETDATE()
    WHERE trans_no = 'DO' AND approve_flag = '1' AND ISNULL(in_flag, '0') <> '1'
    SELECT CONVERT(varchar(10), @count) + ' deliveries received' AS message
    RETURN 0
END
GO

-- Members' till sales of the last day (t_rm_payflow, sell_way A sale / B return) queued once each as a WeChat notice
-- for the WeChat account (mess_t_vip_message oper_type 'W', send_flag_wx '2': waiting for the account; send_flag '1':
-- not for the text-message jobs), for members who follow the account (openid).
CREATE PROCEDURE pr_wxsf_write_consume_push_msg
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO mess_t_vip_message (mess_type, oper_type, send_flag, send_flag_wx, oper_date, branch_no, card_id, card_type, flow_no,
        flow_amt, mess)
    SELECT '2', 'W', '1', '2', GETDATE(), ISNULL(v.branch_no, '0000'), v.card_id, v.card_type, p.flow_no,
           SUM(CASE WHEN p.sell_way = 'B' THEN -p.sale_amount ELSE p.sale_amount END),
           v.vip_name + ': ' + CONVERT(varchar(19), MAX(p.oper_date), 120) + ' '
               + CONVERT(varchar(20), CONVERT(numeric(16, 2), SUM(CASE WHEN p.sell_way = 'B' THEN -p.sale_amount ELSE p.sale_amount END)))
    FROM t_rm_payflow p INNER JOIN t_rm_vip_info v ON v.card_id = p.card_id
    WHERE p.sell_way IN ('A', 'B') AND p.oper_date >= DATEADD(day, -1, GETDATE()) AND ISNULL(v.openid, '') <> ''
      AND NOT EXISTS (SELECT 1 FROM mess_t_vip_message m WHERE m.oper_type = 'W' AND m.flow_no = p.flow_no AND m.card_id = v.card_id)
    GROUP BY v.branch_no, v.card_id, v.card_type, v.vip_name, p.flow_no
END
GO

-- Messages of the last day that the jobs have written (send_flag '1' sent or '2' handed on, with their text) for members
-- who follow the WeChat account (openid) and that are not yet queued for it (send_flag_wx '0' or empty) are queued for
-- the account (send_flag_wx '2').
CREATE PROCEDURE pr_wxsf_write_push_msg
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE mess_t_vip_message SET send_flag_wx = '2'
    WHERE ISNULL(send_flag_wx, '0') = '0' AND send_flag IN ('1', '2') AND ISNULL(mess, '') <> ''
      AND oper_date >= DATEADD(day, -1, GETDATE())
      AND EXISTS (SELECT 1 FROM t_rm_vip_info v WHERE v.card_id = mess_t_vip_message.card_id AND ISNULL(v.openid, '') <> '')
END
GO
