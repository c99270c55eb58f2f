-- 002_GarriVio (stock-taking scanner data transfer): the tables its login, main form and sheet
-- upload use, with the rows it needs to start. Columns come from the SQL in 002's Dal/Bll code.

CREATE TABLE t_sys_operator (
    oper_id      varchar(20)  NOT NULL PRIMARY KEY,
    oper_name    varchar(40)  NULL,
    oper_pw      varchar(40)  NULL,
    oper_status  varchar(10)  NULL,
    area_no      varchar(20)  NULL,
    branch_no    varchar(20)  NULL,
    price_grant  varchar(10)  NULL
);

CREATE TABLE t_sys_role (
    role_id    varchar(20) NOT NULL PRIMARY KEY,
    role_name  varchar(40) NULL,
    branch     varchar(2)  NULL
);

CREATE TABLE t_sys_oper_roles (
    oper_id  varchar(20) NOT NULL,
    role_id  varchar(20) NOT NULL
);

CREATE TABLE t_sys_system (
    sys_var_id     varchar(40)  NOT NULL PRIMARY KEY,
    sys_var_value  varchar(255) NULL
);

CREATE TABLE t_bd_branch_info (
    branch_no     varchar(20) NOT NULL PRIMARY KEY,
    branch_name   varchar(60) NULL,
    trade_type    varchar(2)  NULL,
    branch_clsno  varchar(20) NULL,
    isSupVisible  varchar(2)  NULL,
    property      varchar(2)  NULL
);

CREATE TABLE t_bd_item_info (
    item_no        varchar(20)    NOT NULL PRIMARY KEY,
    item_subno     varchar(20)    NULL,
    item_name      varchar(60)    NULL,
    item_subname   varchar(40)    NULL,
    item_clsno     varchar(20)    NULL,
    item_brand     varchar(20)    NULL,
    unit_no        varchar(10)    NULL,
    item_size      varchar(20)    NULL,
    main_supcust   varchar(20)    NULL,
    price          decimal(16,4)  NULL,
    sale_price     decimal(16,4)  NULL,
    base_price     decimal(16,4)  NULL,
    purchase_spec  decimal(16,4)  NULL,
    sale_tax       decimal(16,4)  NULL,
    purchase_tax   decimal(16,4)  NULL,
    item_stock     varchar(1)     NULL,
    combine_sta    varchar(1)     NULL,
    sale_flag      varchar(1)     NULL
);

CREATE TABLE t_bd_item_barcode (
    item_no       varchar(20) NOT NULL,
    item_barcode  varchar(30) NOT NULL
);

CREATE TABLE t_im_check_init (
    sheet_no       varchar(30) NOT NULL PRIMARY KEY,
    branch_no      varchar(20) NULL,
    oper_range     varchar(2)  NULL,
    check_cls      varchar(255) NULL,
    check_counter  varchar(255) NULL,
    other1         varchar(40) NULL,
    approve_flag   varchar(1)  NULL
);

CREATE TABLE t_im_check_master (
    sheet_no      varchar(30)   NOT NULL PRIMARY KEY,
    check_no      varchar(30)   NULL,
    trans_no      varchar(4)    NULL,
    branch_no     varchar(20)   NULL,
    approve_flag  varchar(1)    NULL,
    oper_date     datetime      NULL,
    oper_id       varchar(20)   NULL,
    sheet_amt     decimal(16,4) NULL,
    branch_flag   varchar(20)   NULL,
    oper_range    varchar(2)    NULL,
    check_cls     varchar(255)  NULL
);

CREATE TABLE t_im_check_detail (
    sheet_no     varchar(30)   NOT NULL,
    item_no      varchar(20)   NOT NULL,
    real_qty     decimal(16,4) NULL,
    sale_price   decimal(16,4) NULL,
    recheck_qty  decimal(16,4) NULL
);

-- The clothing edition keeps a sheet's quantity per barcode here; the
-- detail's real_qty is their sum per item.
CREATE TABLE t_im_sheet_barcode_qty (
    trans_no      varchar(4)    NULL,
    sheet_no      varchar(30)   NOT NULL,
    line_no       int           NULL,
    item_no       varchar(20)   NOT NULL,
    item_barcode  varchar(30)   NOT NULL,
    qty           decimal(16,4) NULL,
    qty3          decimal(16,4) NULL
);

CREATE TABLE t_sys_sheetno_flow (
    sheet_id     varchar(4)  NOT NULL,
    branch_no    varchar(20) NOT NULL,
    sheet_value  varchar(10) NULL,
    temp_value   varchar(10) NULL,
    last_time    datetime    NULL
);

CREATE TABLE t_im_pdjin (
    sheet_no        varchar(40)   NOT NULL,
    sup_no          varchar(20)   NULL,
    item_no         varchar(20)   NULL,
    item_subno      varchar(20)   NULL,
    item_name       varchar(60)   NULL,
    item_barcode    varchar(30)   NULL,
    item_unit_no    varchar(10)   NULL,
    ITEM_FLAG       int           NULL,
    check_qty       decimal(16,4) NULL,
    ref_qty         decimal(16,4) NULL,
    iPDANo          varchar(10)   NULL,
    sheet_flag      varchar(1)    NULL,
    item_inprice    decimal(16,4) NULL,
    item_saleprice  decimal(16,4) NULL,
    branch_no       varchar(20)   NULL,
    produce_date    datetime      NULL,
    valid_date      datetime      NULL,
    ref_sheetno     varchar(40)   NULL,
    memo            varchar(255)  NULL
);

-- What the scanner download (下传资料) reads besides the items: stock per branch, branch prices,
-- suppliers, counters' items and the combination split of an item.
CREATE TABLE t_im_branch_stock (
    branch_no  varchar(20)   NOT NULL,
    item_no    varchar(20)   NOT NULL,
    stock_qty  decimal(16,4) NULL
);

CREATE TABLE t_pc_branch_price (
    branch_no  varchar(20) NOT NULL,
    item_no    varchar(20) NOT NULL,
    sale_flag  varchar(1)  NULL
);

CREATE TABLE t_bd_supcust_info (
    supcust_no    varchar(20) NOT NULL PRIMARY KEY,
    sup_name      varchar(60) NULL,
    supcust_flag  varchar(1)  NULL,
    sale_way      varchar(1)  NULL,
    sub_no        varchar(20) NULL
);

CREATE TABLE t_bd_counter_item_info (
    counter_id  varchar(20) NOT NULL,
    item_no     varchar(20) NOT NULL
);

CREATE TABLE t_bd_item_combsplit (
    comb_item_no  varchar(20)   NOT NULL,
    item_no       varchar(20)   NOT NULL,
    item_qty      decimal(16,4) NULL
);

-- The first operator: 1001, password 1001 (oper_pw holds the program's Gfunc.Encrypt of it).
INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, area_no, branch_no, price_grant)
VALUES ('1001', '系统管理员', '30.-', '正常', '', '0000', '111111');

INSERT INTO t_sys_role (role_id, role_name, branch) VALUES ('01', '系统管理员', '0');
INSERT INTO t_sys_oper_roles (oper_id, role_id) VALUES ('1001', '01');

INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('price_data_grant', '0');

-- Head office 0000 and its warehouse 000001 (trade type 5: a warehouse under the branch).
INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, isSupVisible) VALUES ('0000', '总部', '0', '', '1');
INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, isSupVisible) VALUES ('000001', '总部仓库', '5', '', '1');
GO

-- 门店价格: the price of an item for a branch ('price', 'sale_price' or else 'base_price'), read by the scanner
-- download (ItemInfoDal). Plainest form: the item's own price; no branch price table is kept here.
CREATE FUNCTION dbo.fn_get_branch_price (@item_no varchar(20), @price_type varchar(20), @branch_no varchar(20))
RETURNS decimal(16,4)
AS
BEGIN
    RETURN (SELECT CASE @price_type WHEN 'price' THEN price WHEN 'sale_price' THEN sale_price ELSE base_price END
            FROM t_bd_item_info WHERE item_no = @item_no)
END
GO
