-- 024_EVMETORISHOP4, the item editor (ProCode_Bas_BasItemImput; BDItemInfoBll.InsertItem/UpdateAndSup/SelectOrderMessage,
-- ExistItem; 027 MilkStageDefineAppService): the item columns the editor adds to t_bd_item_info (model
-- EVMETOR.ISHOP4.MODEL.t_bd_item_info), the milk stages (entity t_rm_vip_baby_milkstage) and the new-item
-- applications (entity t_bd_appitem_info) whose numbers a new item may not take.

ALTER TABLE t_bd_item_info ADD is_milk bit NOT NULL DEFAULT 0;
ALTER TABLE t_bd_item_info ADD milkstage_no varchar(20) NULL;
ALTER TABLE t_bd_item_info ADD is_high varchar(1) NULL;

CREATE TABLE t_rm_vip_baby_milkstage (
    milkstage_no       varchar(20) NOT NULL PRIMARY KEY,
    milkstage_name     varchar(60) NULL,
    start_month        int NOT NULL DEFAULT 0,
    end_month          int NOT NULL DEFAULT 0,
    oper_id            varchar(40) NULL,
    oper_date          datetime NOT NULL
);

CREATE TABLE t_bd_appitem_info (
    item_no varchar(20) NOT NULL PRIMARY KEY, item_subno varchar(40) NULL, item_name varchar(60) NULL, item_subname varchar(60) NULL,
    item_clsno varchar(40) NULL, item_brand varchar(40) NULL, item_brandname varchar(60) NULL, unit_no varchar(40) NULL,
    item_size varchar(40) NULL, product_area varchar(200) NULL, price numeric(16, 4) NULL, base_price numeric(16, 4) NULL,
    sale_price numeric(16, 4) NULL, combine_sta varchar(1) NULL, status varchar(1) NULL, display_flag varchar(1) NULL,
    other1 varchar(40) NULL, other2 varchar(40) NULL, other3 varchar(40) NULL, num1 numeric(16, 4) NULL, num2 numeric(16, 4) NULL,
    num3 numeric(16, 4) NULL, po_cycle int NULL, so_cycle int NULL, automin_flag varchar(1) NULL, en_dis varchar(1) NULL,
    direct varchar(1) NULL, change_price varchar(1) NULL, purchase_tax numeric(16, 4) NULL, sale_tax numeric(16, 4) NULL,
    purchase_spec numeric(16, 4) NULL, shipment_spec numeric(16, 4) NULL, item_supcust varchar(40) NULL, main_supcust varchar(40) NULL,
    lose_rate numeric(16, 4) NULL, item_sup_flag varchar(1) NULL, item_stock varchar(1) NULL, item_counter varchar(40) NULL,
    sup_ly_rate numeric(16, 4) NULL, build_date datetime NULL, modify_date datetime NULL, stop_date datetime NULL,
    return_rate numeric(16, 4) NULL, abc varchar(1) NULL, branch_price varchar(1) NULL, item_rem varchar(200) NULL,
    vip_price numeric(16, 4) NULL, sale_min_price numeric(16, 4) NULL, base_price1 numeric(16, 4) NULL, base_price2 numeric(16, 4) NULL,
    base_price3 numeric(16, 4) NULL, branch_no varchar(6) NULL, cost_compute varchar(1) NULL, com_flag varchar(1) NULL,
    vip_acc_flag varchar(1) NULL, vip_acc_num numeric(16, 4) NULL, approve_flag varchar(1) NULL, oper_id varchar(40) NULL,
    oper_date datetime NULL, pro_code1 varchar(40) NULL, pro_code2 varchar(40) NULL, pro_code3 varchar(40) NULL,
    pro_code4 varchar(40) NULL, pro_code5 varchar(40) NULL, pro_code6 varchar(40) NULL, en_gift varchar(1) NULL,
    app_branch_no varchar(6) NULL, measure_flag varchar(1) NULL, base_sn_flag varchar(1) NULL, sale_flag varchar(1) NULL,
    valid_days numeric(16, 4) NULL, scheme_price numeric(16, 4) NULL, dpfm_type varchar(1) NULL, modify_oper_id varchar(40) NULL,
    memo varchar(200) NULL, item_picture varchar(200) NULL, stock_type varchar(1) NULL
);

INSERT INTO t_rm_vip_baby_milkstage (milkstage_no, milkstage_name, start_month, end_month, oper_id, oper_date) VALUES ('1', '一段', 0, 6, '1001', '2026-01-01');
INSERT INTO t_rm_vip_baby_milkstage (milkstage_no, milkstage_name, start_month, end_month, oper_id, oper_date) VALUES ('2', '二段', 6, 12, '1001', '2026-01-01');
INSERT INTO t_rm_vip_baby_milkstage (milkstage_no, milkstage_name, start_month, end_month, oper_id, oper_date) VALUES ('3', '三段', 12, 36, '1001', '2026-01-01');
