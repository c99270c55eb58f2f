-- A count plan (计次方案 JC52, of a count type 52) with its goods and its recharge and use stores.
INSERT INTO t_bd_base_code (type_no, code_id, code_name) VALUES ('JC', '52', '美容计次');
INSERT INTO t_rm_vip_storedinfo (server_no, server_name, server_id, service_id, stored_flag, begin_flag, valid_days, consum_count, consum_amt, cost_amt, single_cost_amt, return_rate, bonus_type, bonus_value, send_flag, stop_flag, demo_flag, dpfm_type, branch_no, limit_sendbranch, limit_usebranch, is_sync_online, oper_id, oper_date, oper_lastid, oper_lastdate)
VALUES ('JC52', '美容十次', '52', '01', '0', '0', 365, 10, 300, 20, 2, 0, 0, 0, '0', '0', '0', '1', '0000', '1', '1', '1', '1001', '2026-12-01', '1001', '2026-12-02');
INSERT INTO t_rm_vip_storedinfo_item (server_no, item_kind, item_no, real_qty, valid_price, sub_amt, consume_deduct) VALUES ('JC52', 0, '690000000002', 1, 10, 10, 0);
INSERT INTO t_rm_vip_storedinfo_item (server_no, item_kind, item_no, real_qty, valid_price, sub_amt, consume_deduct) VALUES ('JC52', 0, '690000000005', 1, 90, 90, 0);
INSERT INTO t_rm_vip_storedinfo_branch (server_no, branch_flag, branch_no) VALUES ('JC52', '0', '0001');
INSERT INTO t_rm_vip_storedinfo_branch (server_no, branch_flag, branch_no) VALUES ('JC52', '0', '000101');
INSERT INTO t_rm_vip_storedinfo_branch (server_no, branch_flag, branch_no) VALUES ('JC52', '1', '0001');
INSERT INTO t_rm_vip_storedinfo_branch (server_no, branch_flag, branch_no) VALUES ('JC52', '1', '000101');
