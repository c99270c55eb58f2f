-- A points member and a gift the points buy (积分兑换商品).
INSERT INTO t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, card_status, branch_no, acc_num, dec_num, oper_date) VALUES ('V0002', 'V0002', '01', '王五', '13700000002', '0', '0000', 500, 0, '2026-01-01');
INSERT INTO t_rm_vip_good (branch_no, item_no, item_barcode, vg_type, vg_num, vg_vip_num, vg_vip_cash, branch_flag, oper_id, oper_date) VALUES ('0000', '690000000001', '690000000001', '0', 1, 100, 0, '1', '1001', '2026-01-01');
