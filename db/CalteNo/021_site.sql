-- 021_JalviNo (the web site, JalviNo.CalteNo.Web): what its start and login read. The operator
-- columns of the entity t_sys_operator (016) that 004 does not create (the login reads the whole
-- row through EF); oper_pw holds SIConverter.Encrypt of the password, as the other programs keep it.
ALTER TABLE t_sys_operator ADD oper_pw varchar(32) NULL;
ALTER TABLE t_sys_operator ADD last_time datetime NULL;
ALTER TABLE t_sys_operator ADD output_rate numeric(16, 4) NULL;
ALTER TABLE t_sys_operator ADD cashier_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD data_grant varchar(40) NULL;
ALTER TABLE t_sys_operator ADD service_grant varchar(100) NULL;
ALTER TABLE t_sys_operator ADD confirm_pw varchar(200) NULL;
ALTER TABLE t_sys_operator ADD cashier_grant varchar(60) NULL;
ALTER TABLE t_sys_operator ADD limit_discount numeric(16, 4) NULL;
ALTER TABLE t_sys_operator ADD save_discount numeric(16, 4) NULL;
ALTER TABLE t_sys_operator ADD contral_center varchar(30) NULL;
ALTER TABLE t_sys_operator ADD price_grant varchar(60) NULL;
ALTER TABLE t_sys_operator ADD cashier_dct_one numeric(16, 4) NULL;
ALTER TABLE t_sys_operator ADD cashier_dct_all numeric(16, 4) NULL;
ALTER TABLE t_sys_operator ADD area_no varchar(5) NULL;
ALTER TABLE t_sys_operator ADD discount_rate numeric(16, 4) NULL;
ALTER TABLE t_sys_operator ADD approval_mac_flag bit NULL;
ALTER TABLE t_sys_operator ADD stock_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD other_stock_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD get_licesence_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD audit_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD home_data_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD mobile varchar(50) NULL;
ALTER TABLE t_sys_operator ADD buyer_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD salesman_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD sale_flag varchar(10) NULL;
ALTER TABLE t_sys_operator ADD sale_id varchar(10) NULL;
ALTER TABLE t_sys_operator ADD technician_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD technician_no varchar(15) NULL;
ALTER TABLE t_sys_operator ADD super_grant_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD sopen_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD wxlongin_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD applongin_flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD Decision_Flag varchar(1) NULL;
ALTER TABLE t_sys_operator ADD mobile_grant varchar(200) NULL;
ALTER TABLE t_sys_operator ADD openid varchar(300) NULL;
ALTER TABLE t_sys_operator ADD oper_wxid varchar(300) NULL;

-- The first operator 1001 (created by 004) logs in with the password 1001; its cashier discount limits are 0, as the
-- operator page saves them when left empty (the page shows them back as numbers).
UPDATE t_sys_operator SET oper_pw = '30.-', data_grant = '1', price_grant = '111111', cashier_dct_one = 0, cashier_dct_all = 0 WHERE oper_id = '1001';

-- System jobs (entity t_sys_job): published by the domain services, consumed by SysJobAppService,
-- which the site starts.
CREATE TABLE t_sys_job (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    job_type       varchar(100) NULL,
    create_date    datetime     NOT NULL,
    complete_date  datetime     NULL,
    job_status     varchar(1)   NULL,
    fail_times     int          NOT NULL DEFAULT 0,
    arg            varchar(4000) NULL,
    msg            varchar(4000) NULL
);

-- The version the login and main pages show (and add to their style sheet's address).
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('DataBase_Version', '数据库版本', 'V6 6.5');
