-- The store database's own price functions and the scanner-sheet procedure that 002_GarriVio calls
-- (fn_get_sale_price, fn_get_base_price, fn_get_scheme_price, fn_get_valid_price, pr_pda_bat_bill_sheet),
-- with the price columns and sheet tables they read and write (columns from 016's entities and 002's SQL).

-- Branch prices (a row overrides the item's own price for that branch) and suppliers' agreed prices.
ALTER TABLE t_pc_branch_price ADD supcust_no varchar(20) NULL, price decimal(16,4) NULL, base_price decimal(16,4) NULL,
    sale_price decimal(16,4) NULL, scheme_price decimal(16,4) NULL;
ALTER TABLE t_bd_item_info ADD scheme_price decimal(16,4) NULL;

CREATE TABLE t_bd_supcust_item (
    item_no          varchar(20)   NOT NULL,
    supcust_no       varchar(20)   NOT NULL,
    appointed_price  decimal(16,4) NULL,
    last_price       decimal(16,4) NULL,
    PRIMARY KEY (item_no, supcust_no)
);

-- The sheets 002 makes: purchase (PI/PO/RO/DY), wholesale (SO/SS/RI) and transfer (DI/DO), master and lines.
CREATE TABLE t_pm_sheet_master (
    sheet_no      varchar(30)   NOT NULL PRIMARY KEY,
    trans_no      varchar(4)    NULL,
    db_no         varchar(1)    NULL,
    branch_no     varchar(20)   NULL,
    supcust_no    varchar(20)   NULL,
    approve_flag  varchar(1)    NULL,
    oper_date     datetime      NULL,
    valid_date    datetime      NULL,
    order_status  varchar(1)    NULL,
    order_man     varchar(20)   NULL,
    oper_id       varchar(20)   NULL,
    sheet_amt     decimal(16,4) NULL,
    branch_flag   varchar(20)   NULL,
    memo          varchar(255)  NULL,
    other1        varchar(255)  NULL
);

CREATE TABLE t_pm_sheet_detail (
    sheet_no     varchar(30)   NOT NULL,
    item_no      varchar(20)   NOT NULL,
    order_qty    decimal(16,4) NULL,
    real_qty     decimal(16,4) NULL,
    large_qty    decimal(16,4) NULL,
    orgi_price   decimal(16,4) NULL,
    valid_price  decimal(16,4) NULL,
    sub_amt      decimal(16,4) NULL,
    tax          decimal(16,4) NULL,
    sale_price   decimal(16,4) NULL,
    num1         decimal(16,4) NULL,
    num2         decimal(16,4) NULL,
    num3         decimal(16,4) NULL
);

CREATE TABLE t_wm_sheet_master (
    sheet_no      varchar(30)   NOT NULL PRIMARY KEY,
    trans_no      varchar(4)    NULL,
    db_no         varchar(1)    NULL,
    branch_no     varchar(20)   NULL,
    supcust_no    varchar(20)   NULL,
    approve_flag  varchar(1)    NULL,
    oper_date     datetime      NULL,
    order_status  varchar(1)    NULL,
    order_man     varchar(20)   NULL,
    oper_id       varchar(20)   NULL,
    sheet_amt     decimal(16,4) NULL,
    branch_flag   varchar(20)   NULL,
    memo          varchar(255)  NULL,
    other1        varchar(255)  NULL
);

CREATE TABLE t_wm_sheet_detail (
    sheet_no     varchar(30)   NOT NULL,
    item_no      varchar(20)   NOT NULL,
    order_qty    decimal(16,4) NULL,
    real_qty     decimal(16,4) NULL,
    large_qty    decimal(16,4) NULL,
    orgi_price   decimal(16,4) NULL,
    valid_price  decimal(16,4) NULL,
    sub_amt      decimal(16,4) NULL,
    tax          decimal(16,4) NULL,
    sale_price   decimal(16,4) NULL,
    num1         decimal(16,4) NULL,
    num3         decimal(16,4) NULL
);

CREATE TABLE t_im_sheet_master (
    sheet_no      varchar(30)   NOT NULL PRIMARY KEY,
    trans_no      varchar(4)    NULL,
    db_no         varchar(1)    NULL,
    branch_no     varchar(20)   NULL,
    d_branch_no   varchar(20)   NULL,
    approve_flag  varchar(1)    NULL,
    oper_date     datetime      NULL,
    order_status  varchar(1)    NULL,
    order_man     varchar(20)   NULL,
    oper_id       varchar(20)   NULL,
    sheet_amt     decimal(16,4) NULL,
    branch_flag   varchar(20)   NULL,
    memo          varchar(255)  NULL,
    other1        varchar(255)  NULL
);

CREATE TABLE t_im_sheet_detail (
    sheet_no     varchar(30)   NOT NULL,
    item_no      varchar(20)   NOT NULL,
    order_qty    decimal(16,4) NULL,
    real_qty     decimal(16,4) NULL,
    large_qty    decimal(16,4) NULL,
    orgi_price   decimal(16,4) NULL,
    valid_price  decimal(16,4) NULL,
    sub_amt      decimal(16,4) NULL,
    tax          decimal(16,4) NULL,
    sale_price   decimal(16,4) NULL,
    num1         decimal(16,4) NULL,
    num3         decimal(16,4) NULL
);
GO

-- 零售价: the branch's sale price of an item (its 6-character store, else its 4-character branch), else the item's.
CREATE FUNCTION dbo.fn_get_sale_price (@item_no varchar(20), @branch_no varchar(20))
RETURNS decimal(16,4)
AS
BEGIN
    RETURN ISNULL(ISNULL((SELECT sale_price FROM t_pc_branch_price WHERE item_no = @item_no AND branch_no = @branch_no),
                         (SELECT sale_price FROM t_pc_branch_price WHERE item_no = @item_no AND branch_no = LEFT(@branch_no, 4))),
                  (SELECT sale_price FROM t_bd_item_info WHERE item_no = @item_no))
END
GO

-- 批发价: the branch's wholesale price of an item, else the item's (the customer, @cust_no, keeps no price of its own here).
CREATE FUNCTION dbo.fn_get_base_price (@item_no varchar(20), @cust_no varchar(20), @branch_no varchar(20))
RETURNS decimal(16,4)
AS
BEGIN
    RETURN ISNULL(ISNULL((SELECT base_price FROM t_pc_branch_price WHERE item_no = @item_no AND branch_no = @branch_no),
                         (SELECT base_price FROM t_pc_branch_price WHERE item_no = @item_no AND branch_no = LEFT(@branch_no, 4))),
                  (SELECT base_price FROM t_bd_item_info WHERE item_no = @item_no))
END
GO

-- 配送价: the price of an item sent from @out_branch to @in_branch: the receiving branch's scheme price, else the
-- item's scheme price, else its purchase price.
CREATE FUNCTION dbo.fn_get_scheme_price (@item_no varchar(20), @in_branch varchar(20), @out_branch varchar(20), @branch_no varchar(20))
RETURNS decimal(16,4)
AS
BEGIN
    RETURN ISNULL(ISNULL((SELECT scheme_price FROM t_pc_branch_price WHERE item_no = @item_no AND branch_no = LEFT(@in_branch, 4)),
                         (SELECT scheme_price FROM t_bd_item_info WHERE item_no = @item_no)),
                  (SELECT price FROM t_bd_item_info WHERE item_no = @item_no))
END
GO

-- 有效进价: the purchase price of an item from a supplier for a branch: the supplier's agreed price, else the
-- branch's purchase price, else the item's.
CREATE FUNCTION dbo.fn_get_valid_price (@item_no varchar(20), @supcust_no varchar(20), @branch_no varchar(20))
RETURNS decimal(16,4)
AS
BEGIN
    DECLARE @price decimal(16,4)
    SET @price = (SELECT appointed_price FROM t_bd_supcust_item WHERE item_no = @item_no AND supcust_no = @supcust_no AND appointed_price > 0)
    IF @price IS NULL
        SET @price = ISNULL((SELECT price FROM t_pc_branch_price WHERE item_no = @item_no AND branch_no = LEFT(@branch_no, 4)),
                            (SELECT price FROM t_bd_item_info WHERE item_no = @item_no))
    RETURN @price
END
GO

-- 上传数据: turns the scanned rows of t_im_pdjin sheet @cBillNO (not yet imported) into a sheet of type @v_trans_no
-- (CR stock-take of batch @cBatchno; PI/PO/RO/DY purchase and SO/SS/RI wholesale with @cShopNo as supplier or
-- customer; DI/DO transfer with @cShopNo as the other branch) for the rows' branch, numbered as 002 numbers sheets
-- (t_sys_sheetno_flow: type + branch + yyMMdd + 4-digit counter), one line per item (quantities summed) priced by
-- the price functions. Rows of unknown items are refused (memo, sheet_flag '2'); imported rows get sheet_flag '1'
-- and the new sheet's number. @iResult: the number of lines (-1: nothing made); @strResult: the sheet number or why not.
-- (@iPDANo, the scanner's number, is already part of the scanned sheet's number.)
CREATE PROCEDURE dbo.pr_pda_bat_bill_sheet
    @iPDANo varchar(10), @cShopNo varchar(20), @v_trans_no varchar(4), @cBatchno varchar(30), @cBillNO varchar(40),
    @iResult int = 0 OUTPUT, @strResult varchar(180) = '' OUTPUT, @OperId varchar(20) = ''
AS
BEGIN
    DECLARE @branch_no varchar(20), @branch varchar(4), @sheet_no varchar(30), @value int, @last varchar(10), @db_no varchar(1)
    SET @iResult = -1
    IF ISNULL(@v_trans_no, '') NOT IN ('CR', 'PI', 'PO', 'RO', 'DY', 'SO', 'SS', 'RI', 'DI', 'DO')
    BEGIN
        SET @strResult = '不支持的单据类型' + ISNULL(@v_trans_no, '')
        RETURN
    END
    IF @v_trans_no = 'CR' AND NOT EXISTS (SELECT 1 FROM t_im_check_init WHERE sheet_no = @cBatchno)
    BEGIN
        SET @strResult = '盘点批次' + ISNULL(@cBatchno, '') + '不存在'
        RETURN
    END
    UPDATE t_im_pdjin SET memo = '商品不存在', sheet_flag = '2'
    WHERE sheet_no = @cBillNO AND ISNULL(sheet_flag, '0') = '0'
      AND NOT EXISTS (SELECT 1 FROM t_bd_item_info i WHERE i.item_no = t_im_pdjin.item_no)
    SET @branch_no = (SELECT MAX(branch_no) FROM t_im_pdjin WHERE sheet_no = @cBillNO AND ISNULL(sheet_flag, '0') = '0')
    IF @branch_no IS NULL
    BEGIN
        SET @strResult = '单据' + ISNULL(@cBillNO, '') + '没有可生成的明细'
        RETURN
    END
    SET @branch = LEFT(@branch_no, 4)

    -- the sheet number (CommandInfo.GetSheetValue's rule)
    IF NOT EXISTS (SELECT 1 FROM t_sys_sheetno_flow WHERE sheet_id = @v_trans_no AND branch_no = @branch)
    BEGIN
        INSERT INTO t_sys_sheetno_flow (sheet_id, branch_no, sheet_value, temp_value, last_time) VALUES (@v_trans_no, @branch, '1', '0', GETDATE())
        SET @value = 1
    END
    ELSE
    BEGIN
        SELECT @value = CONVERT(int, ISNULL(sheet_value, '0')), @last = CONVERT(char(10), last_time, 121)
        FROM t_sys_sheetno_flow WHERE sheet_id = @v_trans_no AND branch_no = @branch
        IF @last = CONVERT(char(10), GETDATE(), 121)
            SET @value = CASE WHEN @value = 0 THEN 1 ELSE @value END + 1
        ELSE
            SET @value = 1
        IF @value > 9999 SET @value = 1
        UPDATE t_sys_sheetno_flow SET sheet_value = CONVERT(varchar(10), @value), last_time = GETDATE()
        WHERE sheet_id = @v_trans_no AND branch_no = @branch
    END
    SET @sheet_no = @v_trans_no + @branch + CONVERT(varchar(6), GETDATE(), 12) + RIGHT('0000' + CONVERT(varchar(4), @value), 4)
    SET @db_no = CASE WHEN @v_trans_no IN ('SO', 'RO', 'SS', 'DO') THEN '-' ELSE '+' END

    IF @v_trans_no = 'CR'
    BEGIN
        INSERT INTO t_im_check_master (sheet_no, check_no, trans_no, branch_no, approve_flag, oper_date, oper_id, sheet_amt, branch_flag, oper_range, check_cls)
        SELECT @sheet_no, @cBatchno, @v_trans_no, @branch_no, '0', GETDATE(), @OperId, 0, @branch, oper_range, check_cls
        FROM t_im_check_init WHERE sheet_no = @cBatchno
        INSERT INTO t_im_check_detail (sheet_no, item_no, real_qty, sale_price, recheck_qty)
        SELECT @sheet_no, item_no, SUM(check_qty), dbo.fn_get_sale_price(item_no, @branch), 0
        FROM t_im_pdjin WHERE sheet_no = @cBillNO AND ISNULL(sheet_flag, '0') = '0' GROUP BY item_no
        SET @iResult = (SELECT COUNT(*) FROM t_im_check_detail WHERE sheet_no = @sheet_no)
    END
    ELSE IF @v_trans_no IN ('PI', 'PO', 'RO', 'DY')
    BEGIN
        INSERT INTO t_pm_sheet_master (sheet_no, trans_no, db_no, branch_no, supcust_no, approve_flag, oper_date, valid_date, order_status, order_man, oper_id, sheet_amt, branch_flag)
        VALUES (@sheet_no, @v_trans_no, @db_no, @branch_no, @cShopNo, '0', GETDATE(), DATEADD(day, 30, GETDATE()), '0', @OperId, @OperId, 0, @branch)
        INSERT INTO t_pm_sheet_detail (sheet_no, item_no, real_qty, large_qty, orgi_price, valid_price, sub_amt, tax, sale_price)
        SELECT @sheet_no, p.item_no, p.qty, CASE WHEN ISNULL(i.purchase_spec, 0) = 0 THEN p.qty ELSE p.qty * 1.0 / i.purchase_spec END,
               dbo.fn_get_valid_price(p.item_no, @cShopNo, @branch), dbo.fn_get_valid_price(p.item_no, @cShopNo, @branch),
               p.qty * dbo.fn_get_valid_price(p.item_no, @cShopNo, @branch), i.purchase_tax, dbo.fn_get_sale_price(p.item_no, @branch)
        FROM (SELECT item_no, SUM(check_qty) AS qty FROM t_im_pdjin WHERE sheet_no = @cBillNO AND ISNULL(sheet_flag, '0') = '0' GROUP BY item_no) p
        INNER JOIN t_bd_item_info i ON i.item_no = p.item_no
        UPDATE t_pm_sheet_master SET sheet_amt = ISNULL((SELECT SUM(sub_amt) FROM t_pm_sheet_detail WHERE sheet_no = @sheet_no), 0) WHERE sheet_no = @sheet_no
        SET @iResult = (SELECT COUNT(*) FROM t_pm_sheet_detail WHERE sheet_no = @sheet_no)
    END
    ELSE IF @v_trans_no IN ('SO', 'SS', 'RI')
    BEGIN
        INSERT INTO t_wm_sheet_master (sheet_no, trans_no, db_no, branch_no, supcust_no, approve_flag, oper_date, order_status, order_man, oper_id, sheet_amt, branch_flag)
        VALUES (@sheet_no, @v_trans_no, @db_no, @branch_no, @cShopNo, '0', GETDATE(), '0', @OperId, @OperId, 0, @branch)
        INSERT INTO t_wm_sheet_detail (sheet_no, item_no, real_qty, large_qty, orgi_price, valid_price, sub_amt, tax, sale_price)
        SELECT @sheet_no, p.item_no, p.qty, CASE WHEN ISNULL(i.purchase_spec, 0) = 0 THEN p.qty ELSE p.qty * 1.0 / i.purchase_spec END,
               dbo.fn_get_base_price(p.item_no, '', @branch), dbo.fn_get_base_price(p.item_no, '', @branch),
               p.qty * dbo.fn_get_base_price(p.item_no, '', @branch), i.sale_tax, dbo.fn_get_sale_price(p.item_no, @branch)
        FROM (SELECT item_no, SUM(check_qty) AS qty FROM t_im_pdjin WHERE sheet_no = @cBillNO AND ISNULL(sheet_flag, '0') = '0' GROUP BY item_no) p
        INNER JOIN t_bd_item_info i ON i.item_no = p.item_no
        UPDATE t_wm_sheet_master SET sheet_amt = ISNULL((SELECT SUM(sub_amt) FROM t_wm_sheet_detail WHERE sheet_no = @sheet_no), 0) WHERE sheet_no = @sheet_no
        SET @iResult = (SELECT COUNT(*) FROM t_wm_sheet_detail WHERE sheet_no = @sheet_no)
    END
    ELSE
    BEGIN
        -- DI: this branch receives from @cShopNo; DO: this branch sends to @cShopNo
        INSERT INTO t_im_sheet_master (sheet_no, trans_no, db_no, branch_no, d_branch_no, approve_flag, oper_date, order_status, order_man, oper_id, sheet_amt, branch_flag)
        VALUES (@sheet_no, @v_trans_no, @db_no, @branch_no, @cShopNo, '0', GETDATE(), '0', @OperId, @OperId, 0, @branch)
        INSERT INTO t_im_sheet_detail (sheet_no, item_no, real_qty, large_qty, orgi_price, valid_price, sub_amt, tax, sale_price)
        SELECT @sheet_no, p.item_no, p.qty, CASE WHEN ISNULL(i.purchase_spec, 0) = 0 THEN p.qty ELSE p.qty * 1.0 / i.purchase_spec END,
               p.price, p.price, p.qty * p.price, i.sale_tax, dbo.fn_get_sale_price(p.item_no, @branch)
        FROM (SELECT item_no, SUM(check_qty) AS qty,
                     CASE WHEN @v_trans_no = 'DI' THEN dbo.fn_get_scheme_price(item_no, @branch_no, @cShopNo, @branch)
                          ELSE dbo.fn_get_scheme_price(item_no, @cShopNo, @branch_no, @branch) END AS price
              FROM t_im_pdjin WHERE sheet_no = @cBillNO AND ISNULL(sheet_flag, '0') = '0' GROUP BY item_no) p
        INNER JOIN t_bd_item_info i ON i.item_no = p.item_no
        UPDATE t_im_sheet_master SET sheet_amt = ISNULL((SELECT SUM(sub_amt) FROM t_im_sheet_detail WHERE sheet_no = @sheet_no), 0) WHERE sheet_no = @sheet_no
        SET @iResult = (SELECT COUNT(*) FROM t_im_sheet_detail WHERE sheet_no = @sheet_no)
    END

    UPDATE t_im_pdjin SET sheet_flag = '1', ref_sheetno = @sheet_no, ref_qty = check_qty
    WHERE sheet_no = @cBillNO AND ISNULL(sheet_flag, '0') = '0'
    SET @strResult = @sheet_no
END
GO
