-- A till's login of operator 1001 at store 0001, which 操作员停用 (OperatorStop) lists and 踢出 ends; the tills write
-- t_sys_connection, no site page does.
INSERT INTO t_sys_connection (oper_guid, oper_id, branch_no, ip_addr, login_time, last_time) VALUES ('6F1C2A7E-52H8-4D3B-9A11-0001POS00001', '1001', '0001', 'POS-H8', '2026-01-05 08:00', '2026-01-05 08:30');
