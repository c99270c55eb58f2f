-- For 014's PLUS procedures (db/CalteNo/014_procedures.sql) and VipPlusService's grant and refund: the columns
-- of 016's t_rm_vip_plus, t_rm_vip_plusflow (024_webservice_plus.sql) and t_rm_giftgoodsvip (024_rm.sql) that those
-- files do not create; loaded after them (files load in name order).
ALTER TABLE t_rm_vip_plus ADD source_price numeric(16, 4) NULL;
ALTER TABLE t_rm_vip_plus ADD show_wx_flag varchar(1) NULL;
ALTER TABLE t_rm_vip_plus ADD consume_rate numeric(16, 4) NULL;
ALTER TABLE t_rm_vip_plus ADD spec_flag varchar(1) NULL;
ALTER TABLE t_rm_vip_plus ADD check_flag varchar(1) NULL;
ALTER TABLE t_rm_vip_plus ADD check_items varchar(255) NULL;
ALTER TABLE t_rm_vip_plus ADD send_cert_flag varchar(1) NULL;
ALTER TABLE t_rm_vip_plus ADD auto_vip_type_flag varchar(1) NULL;
ALTER TABLE t_rm_vip_plus ADD auto_vip_type varchar(8) NULL;
ALTER TABLE t_rm_vip_plus ADD contract_flowno varchar(30) NULL;
ALTER TABLE t_rm_vip_plusflow ADD return_flowno varchar(30) NULL;
ALTER TABLE t_rm_vip_plusflow ADD voucher_no varchar(30) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD gift_nums numeric(16, 4) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD valid_start_date datetime NULL;
ALTER TABLE t_rm_giftgoodsvip ADD valid_end_date datetime NULL;
ALTER TABLE t_rm_giftgoodsvip ADD gift_flag varchar(1) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD gift_date datetime NULL;
ALTER TABLE t_rm_giftgoodsvip ADD gift_oper_id varchar(6) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD gift_branch_no varchar(6) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD get_oper_id varchar(6) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD get_branch_no varchar(6) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD get_date datetime NULL;
ALTER TABLE t_rm_giftgoodsvip ADD send_flowno varchar(30) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD take_num numeric(16, 4) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD plan_no varchar(30) NULL;
ALTER TABLE t_rm_giftgoodsvip ADD memo varchar(255) NULL;
