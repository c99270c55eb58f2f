-- Phone wholesale sheets (issue 20): 016's t_wm_sheet_master maps these columns, which the EF queries of the
-- MSO / MRI / LORREVEX phone controllers (022 Phone/Wsm) select;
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
-- and these of 016's t_wm_sheet_detail (QueryDetails / ApproveSheet read the sheet lines through EF; flow_id is its key).
ALTER TABLE t_wm_sheet_detail ADD order_qty decimal(18, 4) NULL;
ALTER TABLE t_wm_sheet_detail ADD tax decimal(18, 4) NULL;
ALTER TABLE t_wm_sheet_detail ADD cost_price decimal(18, 4) NULL;
ALTER TABLE t_wm_sheet_detail ADD send_qty decimal(18, 4) NULL;
ALTER TABLE t_wm_sheet_detail ADD num1 decimal(18, 4) NULL;
ALTER TABLE t_wm_sheet_detail ADD come_num decimal(18, 4) NULL;
ALTER TABLE t_wm_sheet_detail ADD memo1 varchar(200) NULL;
ALTER TABLE t_wm_sheet_detail ADD memo2 varchar(200) NULL;
ALTER TABLE t_wm_sheet_detail ADD item_barcode varchar(40) NULL;
ALTER TABLE t_wm_sheet_detail ADD produce_date datetime NULL;
ALTER TABLE t_wm_sheet_detail ADD valid_date datetime NULL;
ALTER TABLE t_wm_sheet_detail ADD flow_id numeric(18, 0) NULL;
