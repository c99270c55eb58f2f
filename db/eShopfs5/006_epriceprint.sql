-- 006_iShopFSMiniEPricePrint (价格标签, the price-tag plug-in of 007) on the eShop clothing edition 5 database:
-- the item, price, promotion and sheet tables its queries read (iShopFSMini.EPrincPrintBiz.GetItemInfoBll and the
-- sheet pickers). Columns come from those queries and from PrintItemInfo. No rows: items come in with the data.

CREATE TABLE t_bd_item_info (
    item_no         varchar(20)    NOT NULL PRIMARY KEY,
    item_subno      varchar(20)    NULL,
    item_name       varchar(60)    NULL,
    unit_no         varchar(10)    NULL,
    item_size       varchar(30)    NULL,
    product_area    varchar(40)    NULL,
    item_clsno      varchar(20)    NULL,
    item_brand      varchar(20)    NULL,
    main_supcust    varchar(20)    NULL,
    sale_price      decimal(16,4)  NULL,
    base_price      decimal(16,4)  NULL,
    vip_price       decimal(16,4)  NULL,
    build_date      datetime       NULL,
    memo            varchar(255)   NULL,
    tags_price      decimal(16,4)  NULL,
    item_level      varchar(20)    NULL,
    safe_standard   varchar(60)    NULL,
    exec_standard   varchar(60)    NULL,
    model           varchar(40)    NULL,
    inside_metrial  varchar(100)   NULL,
    metrial_no      varchar(100)   NULL,
    year_no         varchar(10)    NULL,
    season_name     varchar(20)    NULL
);

CREATE TABLE t_bd_item_barcode (
    item_no       varchar(20) NOT NULL,
    item_barcode  varchar(30) NOT NULL,
    color_code    varchar(20) NULL,
    size_code     varchar(20) NULL
);

CREATE TABLE t_bd_item_fabric (
    item_no          varchar(20)   NOT NULL,
    fabric_name      varchar(40)   NULL,
    content_percent  decimal(8,2)  NULL
);

CREATE TABLE t_bd_item_lining (
    item_no          varchar(20)   NOT NULL,
    lining_name      varchar(40)   NULL,
    content_percent  decimal(8,2)  NULL
);

-- Special prices of running promotions, per branch.
CREATE TABLE t_rm_spec_price (
    item_no     varchar(20)   NOT NULL,
    branch_no   varchar(20)   NOT NULL,
    spec_price  decimal(16,4) NULL,
    start_date  datetime      NULL,
    end_date    datetime      NULL
);

-- Sheets of the sheet picker: master (trans_no, approve_flag) and detail (quantity; promotion price and dates).
CREATE TABLE t_pm_sheet_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_pm_sheet_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, real_qty decimal(16,4) NULL);
CREATE TABLE t_im_sheet_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_im_sheet_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, real_qty decimal(16,4) NULL);
CREATE TABLE t_im_check_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_im_check_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, real_qty decimal(16,4) NULL);
CREATE TABLE t_wm_sheet_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_wm_sheet_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, real_qty decimal(16,4) NULL);
CREATE TABLE t_pt_price_tag_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_pt_price_tag_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, real_qty decimal(16,4) NULL);
CREATE TABLE t_rm_spec_sheet_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_rm_spec_sheet_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, price decimal(16,4) NULL, begin_date datetime NULL, end_date datetime NULL);
CREATE TABLE t_dm_sheet_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_dm_sheet_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, price decimal(16,4) NULL, begin_date datetime NULL, end_date datetime NULL);
CREATE TABLE t_rm_vip_specsav_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_rm_vip_specsav_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, price decimal(16,4) NULL, begin_date datetime NULL, end_date datetime NULL);

-- Price-change sheets (调价单, trans_no PX): the new retail and member prices.
CREATE TABLE t_pc_price_flow_master (sheet_no varchar(30) NOT NULL PRIMARY KEY, trans_no varchar(4) NULL, branch_no varchar(20) NULL, oper_date datetime NULL, approve_flag varchar(1) NULL);
CREATE TABLE t_pc_price_flow_detail (sheet_no varchar(30) NOT NULL, item_no varchar(20) NOT NULL, new_price decimal(16,4) NULL, new_vip1 decimal(16,4) NULL, start_date datetime NULL, end_date datetime NULL);

-- Sheets uploaded by the stock-taking scanner (3700), as 002 writes them.
CREATE TABLE t_im_pdjin (
    sheet_no   varchar(40)   NOT NULL,
    branch_no  varchar(20)   NULL,
    item_no    varchar(20)   NULL,
    check_qty  decimal(16,4) NULL,
    uptime     datetime      NULL
);
