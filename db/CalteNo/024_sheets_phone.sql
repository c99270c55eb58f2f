-- Phone wholesale sheets: 016's t_wm_sheet_master maps these columns, which the EF queries of the
-- MSO / MRI / LORREVEX phone controllers (022 Phone/Wsm) select.
ALTER TABLE t_wm_sheet_master ADD paid_order decimal(18, 4) NULL;
ALTER TABLE t_wm_sheet_master ADD pay_date datetime NULL;
ALTER TABLE t_wm_sheet_master ADD trans_flag varchar(10) NULL;
ALTER TABLE t_wm_sheet_master ADD acct_flag varchar(10) NULL;
ALTER TABLE t_wm_sheet_master ADD modified_id varchar(20) NULL;
ALTER TABLE t_wm_sheet_master ADD modified_date datetime NULL;
ALTER TABLE t_wm_sheet_master ADD other varchar(100) NULL;
ALTER TABLE t_wm_sheet_master ADD Company_no varchar(20) NULL;
ALTER TABLE t_wm_sheet_master ADD send_no varchar(20) NULL;
ALTER TABLE t_wm_sheet_master ADD car_id varchar(20) NULL;
ALTER TABLE t_wm_sheet_master ADD send_man varchar(20) NULL;
ALTER TABLE t_wm_sheet_master ADD other1 varchar(100) NULL;
ALTER TABLE t_wm_sheet_master ADD dis_amt decimal(18, 4) NULL;
