-- 007_iShopFSMiniMain (eShop 辅助工具, the tool launcher) on an eShop clothing edition 5 database (eShopfs5):
-- the tables its login, store choice and main menu read, with the rows it needs to start. Columns come
-- from the SQL in 007's BLL (LoginBll, SysToolsBll). t_sys_tools (update check) is left out: the program
-- skips the check on a database without it.

CREATE TABLE t_sys_operator (
    oper_id      varchar(20)  NOT NULL PRIMARY KEY,
    oper_name    varchar(40)  NULL,
    oper_pw      varchar(40)  NULL,
    oper_status  varchar(10)  NULL,
    area_no      varchar(20)  NULL,
    branch_no    varchar(20)  NULL,
    price_grant  varchar(10)  NULL
);

CREATE TABLE t_sys_role (
    role_id    varchar(20) NOT NULL PRIMARY KEY,
    role_name  varchar(40) NULL,
    branch     varchar(2)  NULL
);

CREATE TABLE t_sys_oper_roles (
    oper_id  varchar(20) NOT NULL,
    role_id  varchar(20) NOT NULL
);

CREATE TABLE t_sys_role_grant (
    role_id  varchar(20) NOT NULL,
    menu_id  varchar(20) NOT NULL,
    grant0   varchar(1)  NULL
);

CREATE TABLE t_sys_system (
    sys_var_id     varchar(40)  NOT NULL PRIMARY KEY,
    sys_var_name   varchar(100) NULL,
    sys_var_value  varchar(255) NULL
);

CREATE TABLE t_bd_branch_info (
    branch_no     varchar(20) NOT NULL PRIMARY KEY,
    branch_name   varchar(60) NULL,
    branch_clsno  varchar(20) NULL
);

-- The first operator: 1001, password 1001 (oper_pw holds the program's Gfunc.Encrypt of it).
INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, area_no, branch_no, price_grant)
VALUES ('1001', '系统管理员', '30.-', '正常', '', '0000', '111111');

INSERT INTO t_sys_role (role_id, role_name, branch) VALUES ('01', '系统管理员', '0');
INSERT INTO t_sys_oper_roles (oper_id, role_id) VALUES ('1001', '01');

INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('price_data_grant', '价格数据权限', '0');
INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('auto_print', '自动打印', '0');

INSERT INTO t_bd_branch_info (branch_no, branch_name, branch_clsno) VALUES ('0000', '总部', '');
