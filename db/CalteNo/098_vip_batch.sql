-- The member's points as 批量积分奖励 reads them (isnull(now_acc_num, 0) of t_rm_vip_info): a column computed from the
-- points earned and used, as the data classes compute it, a number with decimals as the points columns are.
ALTER TABLE t_rm_vip_info ADD now_acc_num AS (isnull(acc_num, 0) - isnull(dec_num, 0) + 0.0);
-- A member inside his membership dates, with points (批量积分奖励 and 批量转储值), and the points-to-stored-value
-- rule 批量转储值 converts by (10 points give 1).
INSERT INTO t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, card_status, branch_no, residual_amt, acc_num, dec_num, vip_start_date, vip_end_date, oper_date) VALUES ('V0047', 'V0047', '01', '赵六', '13700000047', '0', '0000', dbo.fn_set_residual_amt(0), 300, 0, '2026-01-01', '2099-12-31', '2026-01-01');
INSERT INTO t_vip_acctoamt_set (card_type, vip_acc, vip_amt, oper_id, oper_date) VALUES ('0', 10, 1, '1001', '2026-01-01');
