-- The head-office database's own functions that 012_EVMETORCommon (fn_get_time, on DBCommon) and
-- 017_JalviNoCalteNoInfrastructure (fn_get_item_tax and fn_get_sale_price, mapped by EvmetorRepository's
-- [DbFunction] stubs for LINQ to Entities) call.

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

-- 零售价: the branch's sale price of an item (t_pc_branch_price, its 6-character store or its 4-character branch),
-- else the item's own.
CREATE FUNCTION dbo.fn_get_sale_price (@item_no varchar(40), @branch_no varchar(20))
RETURNS numeric(16, 4)
AS
BEGIN
    RETURN ISNULL(ISNULL((SELECT sale_price FROM t_pc_branch_price WHERE item_no = @item_no AND branch_no = @branch_no),
                         (SELECT sale_price FROM t_pc_branch_price WHERE item_no = @item_no AND branch_no = LEFT(@branch_no, 4))),
                  (SELECT sale_price FROM t_bd_item_info WHERE item_no = @item_no))
END
GO

-- An item's tax rate: @tax_type 'P' (purchase) the purchase tax, else the sale tax; the rate the caller passes,
-- else the item's own (t_bd_item_info). No branch or dated tax is kept, so @branch_no and @date choose nothing.
CREATE FUNCTION dbo.fn_get_item_tax (@item_no varchar(40), @branch_no varchar(20), @date varchar(30), @tax_type varchar(10),
                                     @purchase_tax numeric(16, 4), @sale_tax numeric(16, 4))
RETURNS numeric(16, 4)
AS
BEGIN
    IF UPPER(ISNULL(@tax_type, '')) = 'P'
        RETURN ISNULL(ISNULL(@purchase_tax, (SELECT purchase_tax FROM t_bd_item_info WHERE item_no = @item_no)), 0)
    RETURN ISNULL(ISNULL(@sale_tax, (SELECT sale_tax FROM t_bd_item_info WHERE item_no = @item_no)), 0)
END
GO
