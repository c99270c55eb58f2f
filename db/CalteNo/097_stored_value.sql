-- A member of a valid period (a recharge's present points are given to such members) who holds a count plan:
-- 储值卡提醒 (6205) lists such members, whose stored-value items it sets.
INSERT INTO t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, card_status, branch_no, acc_num, dec_num, vip_start_date, vip_end_date, oper_date) VALUES ('V0048', 'V0048', '01', '钱七', '13700000048', '0', '0000', 0, 0, '2026-01-01', '2030-12-31', '2026-01-01');
INSERT INTO t_rm_vip_storedinfo (server_no, server_name, stored_flag, consum_count, consum_amt, begin_date, end_date) VALUES ('JC0001', '洗车十次', '1', 10, 100, '2026-01-01', '2027-12-31');
INSERT INTO t_rm_vip_stored (card_id, server_no, branch_no, consum_count, begin_date, end_date, oper_id, oper_date) VALUES ('V0048', 'JC0001', '0000', 10, '2026-01-01', '2027-12-31', '1001', '2026-01-01');
