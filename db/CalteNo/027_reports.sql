-- 027 reports: start rows that give each report of 022 (purchase, member sale, gift
-- certificate, sale flow, funds, chart) and the CS/YX query methods something to show.
-- Every table is created elsewhere (024_bd, 024_rm, 024_sheets, 004, 012).

-- 串码商品 (base_sn_flag = 1) and a combined item with its component (组合拆分)
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, price, base_price, sale_price, vip_price, combine_sta, measure_flag, status, item_stock, main_supcust, base_sn_flag, package_ratio, purchase_spec, build_date) VALUES ('690000000004', '4', '手机', '02', '02', '台', 800, 900, 1000, 980, '0', '0', '1', '1', '0001', '1', 1, 1, '2026-12-01');
INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, item_brand, unit_no, price, base_price, sale_price, vip_price, combine_sta, measure_flag, status, item_stock, main_supcust, base_sn_flag, package_ratio, purchase_spec, build_date) VALUES ('690000000005', '5', '矿泉水礼盒', '0101', '01', '盒', 6, 8, 12, 11, '1', '0', '1', '1', '0001', '0', 1, 1, '2026-12-01');
INSERT INTO t_bd_item_combsplit (comb_item_no, item_no, item_qty, memo) VALUES ('690000000005', '690000000001', 6, '');

-- 采购订单 (PO), 收货 (PI, voucher_no = the order), 退货 (RO) and a supplier payment
INSERT INTO t_pm_sheet_master (sheet_no, trans_no, branch_no, supcust_no, voucher_no, sheet_amt, approve_flag, order_status, oper_id, oper_date, memo) VALUES ('PO2612010001', 'PO', '0001', '0001', '', 250, '1', '0', '1001', '2026-12-01 09:00:00', '');
INSERT INTO t_pm_sheet_master (sheet_no, trans_no, branch_no, supcust_no, voucher_no, sheet_amt, approve_flag, order_status, oper_id, oper_date, memo) VALUES ('PI2612030001', 'PI', '0001', '0001', 'PO2612010001', 230, '1', '0', '1001', '2026-12-03 10:00:00', '');
INSERT INTO t_pm_sheet_master (sheet_no, trans_no, branch_no, supcust_no, voucher_no, sheet_amt, approve_flag, order_status, oper_id, oper_date, memo) VALUES ('RO2612050001', 'RO', '0001', '0001', '', 5, '1', '0', '1001', '2026-12-05 11:00:00', '');
INSERT INTO t_pm_sheet_detail (sheet_no, row_id, item_no, real_qty, valid_price, orgi_price, sub_amt) VALUES ('PO2612010001', 1, '690000000001', 100, 1, 1, 100);
INSERT INTO t_pm_sheet_detail (sheet_no, row_id, item_no, real_qty, valid_price, orgi_price, sub_amt) VALUES ('PO2612010001', 2, '690000000002', 50, 3, 3, 150);
INSERT INTO t_pm_sheet_detail (sheet_no, row_id, item_no, real_qty, valid_price, orgi_price, sub_amt) VALUES ('PI2612030001', 1, '690000000001', 80, 1, 1, 80);
INSERT INTO t_pm_sheet_detail (sheet_no, row_id, item_no, real_qty, valid_price, orgi_price, sub_amt) VALUES ('PI2612030001', 2, '690000000002', 50, 3, 3, 150);
INSERT INTO t_pm_sheet_detail (sheet_no, row_id, item_no, real_qty, valid_price, orgi_price, sub_amt) VALUES ('RO2612050001', 1, '690000000001', 5, 1, 1, 5);
INSERT INTO t_fm_recpay_master (sheet_no, trans_no, supcust_no, branch_no, sheet_amt, approve_flag, oper_id, oper_date, memo) VALUES ('RP2612060001', 'RP', '0001', '0001', 200, '1', '1001', '2026-12-06 09:00:00', '');

-- 营业员, 会员, 销售流水 (a member's receipt, a walk-in receipt, a serial-numbered phone) and payments
INSERT INTO t_rm_saleman (sale_id, sale_name, branch_no, sale_status, return_rate, memo) VALUES ('001', '张三', '0001', '0', 2, '');
INSERT INTO t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, card_status, branch_no, residual_amt, save_amt, consum_amt, sale_id, oper_date) VALUES ('V0001', 'V0001', '01', '李四', '13800000000', '0', '0001', dbo.fn_set_residual_amt(150), 200, 1032, '001', '2026-12-01 08:00:00');
INSERT INTO t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, source_price, sale_price, sale_money, sell_way, oper_id, sale_man, oper_date, cost_price, card_id, item_sn) VALUES (1, '2612020001', 1, '0001', '690000000001', 10, 2, 2, 20, 'A', '1001', '001', '2026-12-02 10:00:00', 1, 'V0001', '');
INSERT INTO t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, source_price, sale_price, sale_money, sell_way, oper_id, sale_man, oper_date, cost_price, card_id, item_sn) VALUES (1, '2612020001', 2, '0001', '690000000002', 2, 6, 6, 12, 'A', '1001', '001', '2026-12-02 10:00:00', 3, 'V0001', '');
INSERT INTO t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, source_price, sale_price, sale_money, sell_way, oper_id, sale_man, oper_date, cost_price, card_id, item_sn) VALUES (1, '2612020002', 1, '0001', '690000000001', 5, 2, 2, 10, 'A', '1001', '', '2026-12-02 11:00:00', 1, '', '');
INSERT INTO t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, source_price, sale_price, sale_money, sell_way, oper_id, sale_man, oper_date, cost_price, card_id, item_sn) VALUES (1, '2612030001', 1, '0001', '690000000004', 1, 1000, 1000, 1000, 'A', '1001', '001', '2026-12-03 15:00:00', 800, 'V0001', 'SN20261203001');
INSERT INTO t_rm_payflow (flow_no, com_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) VALUES ('2612020001', 1, '0001', 'A', 'RMB', 32, '', '1001', '2026-12-02 10:00:00', '');
INSERT INTO t_rm_payflow (flow_no, com_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) VALUES ('2612020002', 1, '0001', 'A', 'RMB', 10, '', '1001', '2026-12-02 11:00:00', '');
INSERT INTO t_rm_payflow (flow_no, com_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) VALUES ('2612030001', 1, '0001', 'A', 'SAV', 50, 'V0001', '1001', '2026-12-03 15:00:00', '');
INSERT INTO t_rm_payflow (flow_no, com_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) VALUES ('2612030001', 1, '0001', 'A', 'CRD', 950, '', '1001', '2026-12-03 15:00:00', '');

-- 会员储值: a recharge (CZ) and a payment from the card
INSERT INTO t_rm_vip_savelist (card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, real_amt, remain_amt, oper_des, oper_type, oper_id, ope_date, memo) VALUES ('V0001', 'V0001', '01', '0001', 'CZ2612010001', 1, 200, 200, 200, '充值', 'CZ', '1001', '2026-12-01 09:00:00', '');
INSERT INTO t_rm_vip_savelist (card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, real_amt, remain_amt, oper_des, oper_type, oper_id, ope_date, memo) VALUES ('V0001', 'V0001', '01', '0001', '2612030001', -1, 50, 50, 150, '消费', 'XF', '1001', '2026-12-03 15:00:00', '');

-- 礼券: one sent to the member and paid, one unsent
INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, oper_id, oper_date, begin_date, end_date, send_branch, pay_date, pay_branch, memo) VALUES ('GC2612010001', 'GC0001', '1', 50, 'V0001', '', '1', '1001', '2026-12-01 09:00:00', '2026-12-01', '2027-12-31', '0001', '2026-12-02 10:00:00', '0001', '');
INSERT INTO t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, oper_id, oper_date, begin_date, end_date, send_branch, pay_date, pay_branch, memo) VALUES ('GC2612010002', 'GC0002', '1', 20, '', '', '0', '1001', '2026-12-01 09:00:00', '2026-12-01', '2027-12-31', '0001', NULL, NULL, '');

-- 门店往来 (内部往来流水 with store 0001)
INSERT INTO t_fm_internal_flow (pay_type, voucher_no, trans_no, should_amt, already_amt, oper_date, supcust_no, memo) VALUES ('1', 'PI2612030001', 'PI', 500, 300, '2026-12-03 10:00:00', '0001', '');

-- 组合拆分: an approved combination sheet, a batch of the component in stock
INSERT INTO t_im_comb_split_master (sheet_no, trans_no, item_no, qty, price, cs_flag, branch_no, approve_flag, order_status, oper_id, oper_date, memo) VALUES ('CS2612040001', 'CS', '690000000005', 2, 6, '0', '0001', '1', '0', '1001', '2026-12-04 09:00:00', '');
INSERT INTO t_im_barcode_stock (item_no, branch_no, item_barcode, stock_qty, valid_date, produce_date) VALUES ('690000000001', '0001', 'B20261201', 24, '2027-06-01', '2026-12-01');
INSERT INTO t_im_branch_stock (item_no, branch_no, stock_qty, avg_cost, min_qty, max_qty, oper_date) VALUES ('690000000001', '0001', 100, 1.1, 0, 0, '2026-12-01');
