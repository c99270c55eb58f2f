-- 会员卡设置 (6105): the card settings as its 还原默认 writes them, so the page's lists have a value to show.
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('pos_save_card_type', '储值卡类型', 'NONE');
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('pos_save_ictype', 'IC卡类型', 'NONE');
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('pos_save_Read_type', '读卡器类型', 'NONE');
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('pos_save_Read_Coe', '读卡器端口', 'NONE');
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('pos_save_Read_s', '波特率', '9600');
