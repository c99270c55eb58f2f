-- The store database's own functions and procedures that 001_EVMETORAutoMess (and 023_BLL, on the same
-- eShop5 database) call: fn_get_time, fn_get_branch_name, fn_get_residual_amt, pr_vip_normal_mark_run
-- (精准营销: the plans' text messages) and pr_vip_ls_plan_mark_run (券使用营销: certificates for members
-- who used enough certificates), with the plan tables they read (columns from 016's entities).

-- 精准营销方案 (targeted marketing plans) with their members; send_type: five flags, the 4th "1" = send a text.
CREATE TABLE t_vip_mk_plan_master (
    plan_no          varchar(30)    NOT NULL PRIMARY KEY,
    plan_name        varchar(60)    NULL,
    plan_memo        varchar(200)   NULL,
    oper_date        datetime       NULL,
    oper_man         varchar(6)     NULL,
    branch_flag      varchar(6)     NULL,
    confirm_date     datetime       NULL,
    confirm_man      varchar(6)     NULL,
    approve_flag     varchar(1)     NULL,
    plan_type        varchar(2)     NULL,
    send_type        varchar(5)     NULL,
    send_begin_date  datetime       NULL,
    send_end_date    datetime       NULL,
    cert_code        varchar(20)    NULL,
    send_num         numeric(16, 4) NULL,
    send_amt         numeric(16, 4) NULL,
    stop_date        datetime       NULL,
    stop_man         varchar(6)     NULL,
    send_content     varchar(500)   NULL
);

CREATE TABLE t_vip_mk_plan_vip (
    plan_no  varchar(30) NOT NULL,
    card_id  varchar(30) NOT NULL,
    PRIMARY KEY (plan_no, card_id)
);

-- 券使用营销方案: members (of vip_type, when set) who used usedcert_num certificates of the counted kinds
-- (t_vip_ls_statistics_cert) at the plan's branches within its dates get the certificates of t_vip_ls_send_cert.
CREATE TABLE t_vip_ls_plan_master (
    plan_no       varchar(30)  NOT NULL PRIMARY KEY,
    plan_name     varchar(60)  NULL,
    plan_memo     varchar(200) NULL,
    begin_date    datetime     NULL,
    end_date      datetime     NULL,
    vip_type      varchar(200) NULL,
    usedcert_num  int          NULL,
    approve_flag  varchar(1)   NULL,
    oper_date     datetime     NULL,
    oper_man      varchar(6)   NULL,
    confirm_date  datetime     NULL,
    confirm_man   varchar(6)   NULL,
    stop_date     datetime     NULL,
    stop_man      varchar(6)   NULL,
    branch_flag   varchar(6)   NULL
);

CREATE TABLE t_vip_ls_plan_branch (
    plan_no    varchar(30) NOT NULL,
    branch_no  varchar(20) NOT NULL,
    PRIMARY KEY (plan_no, branch_no)
);

CREATE TABLE t_vip_ls_send_cert (
    plan_no    varchar(30)    NOT NULL,
    cert_code  varchar(20)    NOT NULL,
    send_num   numeric(16, 4) NULL,
    PRIMARY KEY (plan_no, cert_code)
);

CREATE TABLE t_vip_ls_statistics_cert (
    plan_no    varchar(30) NOT NULL,
    cert_code  varchar(20) NOT NULL,
    PRIMARY KEY (plan_no, cert_code)
);

-- Where and when a certificate was used (status "2"), and a kind's value and days of validity (016's entities).
ALTER TABLE t_rm_gift_certificate ADD pay_date datetime NULL, pay_branch varchar(20) NULL;
ALTER TABLE t_rm_giftcert_baseinfo ADD cert_amt numeric(16, 4) NULL, validity_day int NULL;
-- Member types that keep a stored balance (001's balance notice reads it).
ALTER TABLE t_rm_vip_type ADD saving_flag varchar(1) NULL;
GO

-- A day's start (@flag 0: 00:00:00) or end (@flag 1: 23:59:59.997) of @date.
CREATE FUNCTION dbo.fn_get_time (@date datetime, @flag int)
RETURNS datetime
AS
BEGIN
    IF @date IS NULL RETURN NULL
    IF @flag = 1
        RETURN DATEADD(ms, -3, DATEADD(day, 1, CONVERT(datetime, CONVERT(varchar(10), @date, 120))))
    RETURN CONVERT(datetime, CONVERT(varchar(10), @date, 120))
END
GO

-- A branch's name (a 6-character number that is not a branch falls back to its 4-character branch).
CREATE FUNCTION dbo.fn_get_branch_name (@branch_no varchar(20))
RETURNS varchar(60)
AS
BEGIN
    RETURN ISNULL((SELECT branch_name FROM t_bd_branch_info WHERE branch_no = @branch_no),
                  (SELECT branch_name FROM t_bd_branch_info WHERE branch_no = LEFT(@branch_no, 4)))
END
GO

-- A member's stored balance from t_rm_vip_info.residual_amt, which holds it as AmtDeEncrypt.Encrypt (013) writes
-- it: each character shifted by (length - position - 2) * 2, the text reversed, the amount times 10000.
CREATE FUNCTION dbo.fn_get_residual_amt (@residual_amt varchar(100))
RETURNS numeric(16, 4)
AS
BEGIN
    DECLARE @s varchar(100), @r varchar(100), @i int, @n int
    SET @s = LTRIM(RTRIM(ISNULL(@residual_amt, '')))
    IF @s = '' OR @s = '0' RETURN 0
    SET @n = LEN(@s)
    SET @i = 1
    SET @r = ''
    WHILE @i <= @n
    BEGIN
        SET @r = NCHAR(UNICODE(SUBSTRING(@s, @i, 1)) - (@n - @i - 2) * 2) + @r
        SET @i = @i + 1
    END
    IF ISNUMERIC(@r) = 0 RETURN 0
    RETURN CONVERT(numeric(18, 4), @r) / 10000.0
END
GO

-- 会员营销: queues the text (send_content) of each approved targeted-marketing plan that sends one (4th flag of
-- send_type) and is within its sending dates, once per plan and active member, as an 'M' message waiting for the
-- SMS job (send_flag '0'; send_flag_wx '2': the job itself queues a WeChat copy where it sends by WeChat).
CREATE PROCEDURE dbo.pr_vip_normal_mark_run
AS
BEGIN
    DECLARE @now datetime
    SET @now = GETDATE()
    INSERT INTO mess_t_vip_message (mess_type, oper_type, send_flag, oper_date, branch_no, card_id, card_type, mess, plan_no, send_flag_wx)
    SELECT '2', 'M', '0', @now, '0000', v.card_id, v.card_type, m.send_content, m.plan_no, '2'
    FROM t_vip_mk_plan_master m
    INNER JOIN t_vip_mk_plan_vip p ON p.plan_no = m.plan_no
    INNER JOIN t_rm_vip_info v ON v.card_id = p.card_id
    WHERE m.approve_flag = '1' AND SUBSTRING(ISNULL(m.send_type, ''), 4, 1) = '1' AND ISNULL(m.send_content, '') <> ''
      AND ISNULL(m.send_begin_date, @now) <= @now AND @now <= dbo.fn_get_time(ISNULL(m.send_end_date, @now), 1)
      AND v.card_status = '0'
      AND NOT EXISTS (SELECT 1 FROM mess_t_vip_message x WHERE x.oper_type = 'M' AND x.plan_no = m.plan_no AND x.card_id = p.card_id)
END
GO

-- 券使用营销: for each approved, running plan, each active member (of the plan's vip_type list, when set) who used
-- (status '2') at least usedcert_num certificates of the counted kinds within the plan's dates (at its branches,
-- when it names some) and has nothing from the plan yet gets send_num certificates of each kind the plan sends,
-- valid from today for the kind's validity_day days (else to the plan's end). @message tells what was sent.
CREATE PROCEDURE dbo.pr_vip_ls_plan_mark_run
    @message varchar(2000) = '' OUTPUT
AS
BEGIN
    DECLARE @now datetime, @today datetime, @plan_no varchar(30), @begin datetime, @end datetime, @vip_type varchar(200),
            @used int, @max int, @i int, @cnt int, @total int
    SET @now = GETDATE()
    SET @today = dbo.fn_get_time(@now, 0)
    SET @message = ''
    SET @total = 0
    SET @plan_no = ''
    WHILE 1 = 1
    BEGIN
        SET @plan_no = (SELECT MIN(plan_no) FROM t_vip_ls_plan_master
                        WHERE plan_no > @plan_no AND approve_flag = '1' AND stop_date IS NULL
                          AND ISNULL(begin_date, @now) <= @now AND @now <= dbo.fn_get_time(ISNULL(end_date, @now), 1))
        IF @plan_no IS NULL BREAK
        SELECT @begin = ISNULL(begin_date, @today), @end = dbo.fn_get_time(ISNULL(end_date, @now), 1),
               @vip_type = ISNULL(vip_type, ''), @used = ISNULL(usedcert_num, 1)
        FROM t_vip_ls_plan_master WHERE plan_no = @plan_no
        SET @max = ISNULL((SELECT MAX(send_num) FROM t_vip_ls_send_cert WHERE plan_no = @plan_no), 0)
        SET @i = 1
        WHILE @i <= @max
        BEGIN
            INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, used_type,
                                               oper_id, oper_date, begin_date, end_date, send_branch, send_flowno)
            SELECT @plan_no + v.card_id + s.cert_code + CONVERT(varchar(10), @i), s.cert_code, b.cert_type, ISNULL(b.cert_amt, 0),
                   v.card_id, @plan_no, '1', '0', 'sys', @now, @today,
                   CASE WHEN ISNULL(b.validity_day, 0) > 0 THEN DATEADD(ms, -3, DATEADD(day, b.validity_day, @today)) ELSE @end END,
                   '0000', @plan_no
            FROM t_rm_vip_info v
            INNER JOIN t_vip_ls_send_cert s ON s.plan_no = @plan_no AND s.send_num >= @i
            LEFT JOIN t_rm_giftcert_baseinfo b ON b.cert_code = s.cert_code
            WHERE v.card_status = '0'
              AND (@vip_type = '' OR CHARINDEX(',' + v.card_type + ',', ',' + @vip_type + ',') > 0)
              AND NOT EXISTS (SELECT 1 FROM t_rm_gift_certificate x WHERE x.plan_no = @plan_no AND x.card_id = v.card_id AND x.oper_date < @now)
              AND (SELECT COUNT(*) FROM t_rm_gift_certificate g
                   WHERE g.card_id = v.card_id AND g.status = '2' AND g.pay_date >= @begin AND g.pay_date <= @end
                     AND g.cert_code IN (SELECT c.cert_code FROM t_vip_ls_statistics_cert c WHERE c.plan_no = @plan_no)
                     AND (NOT EXISTS (SELECT 1 FROM t_vip_ls_plan_branch pb WHERE pb.plan_no = @plan_no)
                          OR LEFT(ISNULL(g.pay_branch, ''), 4) IN (SELECT LEFT(pb.branch_no, 4) FROM t_vip_ls_plan_branch pb WHERE pb.plan_no = @plan_no))) >= @used
            SET @i = @i + 1
        END
        SET @cnt = (SELECT COUNT(*) FROM t_rm_gift_certificate WHERE plan_no = @plan_no AND oper_date = @now)
        IF @cnt > 0
        BEGIN
            SET @message = @message + '方案' + @plan_no + '发券' + CONVERT(varchar(10), @cnt) + '张;'
            SET @total = @total + @cnt
        END
    END
    IF @total = 0 SET @message = '没有需要发券的会员'
END
GO
