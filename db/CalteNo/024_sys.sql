-- 024_EVMETORISHOP4, system family (EVMETOR.ISHOP4.BLL PubClass, CommonBLL, SYS*): settings, operators and
-- their roles and rights, menus, grid layouts and print settings, the operation log.

-- Operator columns the operator page writes that 021_site.sql does not add.
ALTER TABLE t_sys_operator ADD Member_salesperson varchar(1) NULL;
ALTER TABLE t_sys_operator ADD Columnset_oper varchar(6) NULL;

-- Roles, the operators' roles and the rights of a role on each menu (grant0 open, grant1 save, grant2
-- delete, grant3 approve, ..., grant7 change prices).
CREATE TABLE t_sys_role (
    role_id    varchar(6)   NOT NULL PRIMARY KEY,
    role_name  varchar(40)  NULL,
    branch     varchar(6)   NULL,
    memo       varchar(100) NULL
);

CREATE TABLE t_sys_oper_roles (
    oper_id  varchar(6)  NOT NULL,
    role_id  varchar(6)  NOT NULL,
    CONSTRAINT PK_t_sys_oper_roles PRIMARY KEY (oper_id, role_id)
);

CREATE TABLE t_sys_role_grant (
    role_id  varchar(6)   NOT NULL,
    menu_id  varchar(10)  NOT NULL,
    grant0   varchar(1)   NULL,
    grant1   varchar(1)   NULL,
    grant2   varchar(1)   NULL,
    grant3   varchar(1)   NULL,
    grant4   varchar(1)   NULL,
    grant5   varchar(1)   NULL,
    grant6   varchar(1)   NULL,
    grant7   varchar(1)   NULL,
    grant8   varchar(1)   NULL,
    grant9   varchar(1)   NULL,
    grant10  varchar(1)   NULL,
    grant11  varchar(1)   NULL,
    grant12  varchar(1)   NULL,
    CONSTRAINT PK_t_sys_role_grant PRIMARY KEY (role_id, menu_id)
);

-- An operator's data rights (data_type 0 item classes, 1 brands), service rights and login computers.
CREATE TABLE t_sys_oper_data_grant (
    oper_id     varchar(6)   NOT NULL,
    data_type   varchar(1)   NOT NULL,
    data_no     varchar(20)  NOT NULL,
    data_grant  varchar(1)   NULL,
    other       varchar(40)  NULL,
    CONSTRAINT PK_t_sys_oper_data_grant PRIMARY KEY (oper_id, data_type, data_no)
);

CREATE TABLE t_sys_oper_service_grant (
    oper_id    varchar(6)   NOT NULL,
    data_type  varchar(1)   NOT NULL,
    data_no    varchar(20)  NOT NULL,
    CONSTRAINT PK_t_sys_oper_service_grant PRIMARY KEY (oper_id, data_type, data_no)
);

CREATE TABLE t_sys_operator_mac (
    oper_id   varchar(6)   NOT NULL,
    mac_addr  varchar(40)  NOT NULL,
    CONSTRAINT PK_t_sys_operator_mac PRIMARY KEY (oper_id, mac_addr)
);

-- Menus: modules (menu_type MODU), the groups of a module (t_sys_menu_sub) and their pages (menu_type MENU,
-- menu_parent = the group).
CREATE TABLE t_sys_menu (
    menu_id      varchar(10)  NOT NULL PRIMARY KEY,
    menu_name    varchar(60)  NULL,
    menu_code    varchar(200) NULL,
    menu_type    varchar(4)   NULL,
    menu_parent  varchar(10)  NULL,
    menu_order   int          NULL,
    trade_type   varchar(20)  NULL,
    expl_flag    varchar(1)   NULL,
    branch_flag  varchar(1)   NULL,
    open_parameter varchar(200) NULL   -- the page's query (TransNo=..), read by CommonPage/ColumnSet for sheets
);

CREATE TABLE t_sys_menu_sub (
    sub_id     varchar(10)  NOT NULL PRIMARY KEY,
    sub_name   varchar(60)  NULL,
    sub_order  int          NULL
);

-- The buttons of a menu whose rights the pages check (GRANT_ID = the grant number).
CREATE TABLE t_sys_menu_grant (
    menu_id   varchar(10)  NOT NULL,
    grant_id  int          NOT NULL,
    buttons   varchar(100) NULL,
    func_id   varchar(10)  NULL,
    other     varchar(40)  NULL,
    CONSTRAINT PK_t_sys_menu_grant PRIMARY KEY (menu_id, grant_id)
);

-- Each operator's layout of a page's grid; the col_* lists are joined with '&'.
CREATE TABLE t_sys_columns (
    flow_id         numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    frm_id          varchar(20)   NOT NULL,
    frm_name        varchar(60)   NULL,
    table_id        int           NOT NULL,
    oper_id         varchar(6)    NOT NULL,
    oper_date       datetime      NULL,
    col_id          varchar(4000) NULL,
    col_name        varchar(4000) NULL,
    col_defname     varchar(4000) NULL,
    col_visible     varchar(1000) NULL,
    col_defvisible  varchar(1000) NULL,
    prt_visible     varchar(1000) NULL,
    col_width       varchar(2000) NULL,
    col_defwidth    varchar(2000) NULL,
    col_order       varchar(2000) NULL,
    col_flag        varchar(2000) NULL,
    col_format      varchar(2000) NULL,
    page_size       int           NULL,
    def_page_size   int           NULL
);

-- Print settings of a page's grid: report title, amount in words and three footers.
CREATE TABLE t_sys_print_set (
    frm_id        varchar(20)  NOT NULL,
    oper_id       varchar(6)   NOT NULL,
    table_id      varchar(10)  NOT NULL,
    title_id      varchar(20)  NOT NULL,
    title_name    varchar(40)  NULL,
    title_text    varchar(200) NULL,
    display_flag  varchar(1)   NULL,
    print_order   int          NULL,
    CONSTRAINT PK_t_sys_print_set PRIMARY KEY (frm_id, oper_id, table_id, title_id)
);

CREATE TABLE t_sys_operator_log (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    oper_date      datetime      NOT NULL,
    oper_id        varchar(6)    NULL,
    computer_name  varchar(60)   NULL,
    trans_no       varchar(100)  NULL,
    branch_no      varchar(6)    NULL,
    description    varchar(4000) NULL,
    memo           varchar(200)  NULL,
    modify_type    varchar(10)   NULL,
    modify_values  varchar(4000) NULL,
    table_name     varchar(60)   NULL
);

-- Settings of one store (payment settings).
CREATE TABLE t_sys_branch_option (
    branch_no  varchar(6)   NOT NULL,
    var_id     varchar(40)  NOT NULL,
    var_value  varchar(255) NULL,
    CONSTRAINT PK_t_sys_branch_option PRIMARY KEY (branch_no, var_id)
);

-- Settings of the message module.
CREATE TABLE mess_t_sys_system (
    sys_var_id     varchar(40)  NOT NULL PRIMARY KEY,
    sys_var_name   varchar(100) NULL,
    sys_var_value  varchar(255) NULL,
    sys_var_desc   varchar(255) NULL
);

-- Messages to the stores.
CREATE TABLE t_sys_mailmsg_info (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    msg_branch   varchar(6)    NULL,
    msg_oper     varchar(6)    NULL,
    msg_subject  varchar(200)  NULL,
    msg_detail   varchar(4000) NULL,
    msg_from     varchar(6)    NULL,
    oper_id      varchar(6)    NULL,
    oper_date    datetime      NULL,
    com_flag     varchar(1)    NULL
);

-- Start rows: the administrator's role with the system module and its pages.
INSERT INTO t_sys_role (role_id, role_name, branch, memo) VALUES ('001', '系统管理员', '0000', '');
INSERT INTO t_sys_oper_roles (oper_id, role_id) VALUES ('1001', '001');

INSERT INTO t_sys_menu_sub (sub_id, sub_name, sub_order) VALUES ('A1', '系统管理', 1);
INSERT INTO t_sys_menu (menu_id, menu_name, menu_code, menu_type, menu_parent, menu_order, trade_type, expl_flag) VALUES ('A000', '系统', '', 'MODU', '', 10, '', '0');
INSERT INTO t_sys_menu (menu_id, menu_name, menu_code, menu_type, menu_parent, menu_order, trade_type, expl_flag) VALUES ('A101', '操作员管理', '~/ProCode/Adm/Operator.aspx', 'MENU', 'A1', 1, '', '1');
INSERT INTO t_sys_menu (menu_id, menu_name, menu_code, menu_type, menu_parent, menu_order, trade_type, expl_flag) VALUES ('A102', '角色管理', '~/ProCode/Adm/Role.aspx', 'MENU', 'A1', 2, '', '0');
INSERT INTO t_sys_menu (menu_id, menu_name, menu_code, menu_type, menu_parent, menu_order, trade_type, expl_flag) VALUES ('E201', '系统参数', '~/ProCode/Adm/SystemSetting.aspx', 'MENU', 'E2', 0, '', '0');
INSERT INTO t_sys_menu (menu_id, menu_name, menu_code, menu_type, menu_parent, menu_order, trade_type, expl_flag) VALUES ('A104', '修改密码', '~/ProCode/Adm/ModifyPwd.aspx', 'MENU', 'A1', 4, '', '1');

INSERT INTO t_sys_menu_grant (menu_id, grant_id, buttons, func_id, other) VALUES ('A101', 0, '打开', '', '');
INSERT INTO t_sys_menu_grant (menu_id, grant_id, buttons, func_id, other) VALUES ('A101', 1, '保存', '', '');
INSERT INTO t_sys_menu_grant (menu_id, grant_id, buttons, func_id, other) VALUES ('A101', 2, '删除', '', '');

INSERT INTO t_sys_role_grant (role_id, menu_id, grant0, grant1, grant2, grant3, grant4, grant5, grant6, grant7, grant8, grant9, grant10, grant11, grant12) VALUES ('001', 'A101', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1');
INSERT INTO t_sys_role_grant (role_id, menu_id, grant0, grant1, grant2, grant3, grant4, grant5, grant6, grant7, grant8, grant9, grant10, grant11, grant12) VALUES ('001', 'A102', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1');
INSERT INTO t_sys_role_grant (role_id, menu_id, grant0, grant1, grant2, grant3, grant4, grant5, grant6, grant7, grant8, grant9, grant10, grant11, grant12) VALUES ('001', 'E201', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1');
INSERT INTO t_sys_role_grant (role_id, menu_id, grant0, grant1, grant2, grant3, grant4, grant5, grant6, grant7, grant8, grant9, grant10, grant11, grant12) VALUES ('001', 'A104', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1');

-- Company information, one row per store.
CREATE TABLE t_sys_customer (
    branch_no        varchar(6)   NOT NULL PRIMARY KEY,
    name             varchar(100) NULL,
    man              varchar(40)  NULL,
    zip              varchar(10)  NULL,
    tel              varchar(40)  NULL,
    fax              varchar(40)  NULL,
    address          varchar(200) NULL,
    email            varchar(60)  NULL,
    acct_no          varchar(40)  NULL,
    acct_back        varchar(60)  NULL,
    acct_name        varchar(60)  NULL,
    tax_no           varchar(40)  NULL,
    business_tax_no  varchar(40)  NULL,
    record_no        varchar(40)  NULL,
    record_remark    varchar(200) NULL
);

-- The settings of the automatic messages, which the message setting page reads all at once.
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('acc_num', '积分变动', '');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('vip', '会员生日', '');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('consumer_auto', '消费提醒', '');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('daysum', '日报', '');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('savecard_pay', '储值消费', '');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('card_save', '储值充值', '');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('card_little', '余额不足', '');
INSERT INTO mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) VALUES ('auto_time', '发送间隔', '5');

-- The stores' POS: bound to a computer (pos_mac) at its first login, approved by the head office.
CREATE TABLE t_sys_pos_status (
    flow_id         numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    branch_no       varchar(6)     NOT NULL,
    pos_id          varchar(4)     NOT NULL,
    pos_mac         varchar(40)    NULL,
    pos_desc        varchar(40)    NULL,
    pos_store       varchar(10)    NULL,
    host_ip         varchar(40)    NULL,
    host_name       varchar(60)    NULL,
    oper_date       varchar(10)    NULL,
    amount          numeric(16, 4) NULL,
    order_qty       numeric(16, 4) NULL,
    last_time       datetime       NULL,
    last_cashier    varchar(6)     NULL,
    status          varchar(1)     NULL,
    other           varchar(100)   NULL,
    com_flag        varchar(1)     NULL,
    client_version  varchar(40)    NULL,
    ydpos_flag      varchar(1)     NULL,
    hd_flag         varchar(1)     NULL,
    approve_flag    varchar(1)     NULL,
    approve_man     varchar(6)     NULL,
    approve_date    datetime       NULL
);

-- The menus a role may put on its operators' own desktop.
CREATE TABLE t_sys_customize_grant (
    role_id  varchar(6)   NOT NULL,
    menu_id  varchar(10)  NOT NULL,
    grant0   varchar(1)   NULL,
    CONSTRAINT PK_t_sys_customize_grant PRIMARY KEY (role_id, menu_id)
);

-- The stores' read marks of the notices (msg_id = t_sys_mailmsg_info.flow_id, oper_id = the store).
CREATE TABLE t_sys_mailmsg_log (
    flow_id    numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    msg_id     numeric(18, 0) NOT NULL,
    msg_flag   varchar(1)     NULL,
    oper_id    varchar(6)     NULL,
    oper_date  datetime       NULL
);

-- How a store's counter prints (print_type 1 Windows printer, 2 serial port com_no).
CREATE TABLE t_sys_posprint_info (
    branch_no       varchar(6)   NOT NULL PRIMARY KEY,
    print_type      varchar(1)   NULL,
    com_no          varchar(10)  NULL,
    printer_name    varchar(100) NULL,
    cutpaper_order  varchar(100) NULL
);

-- The shop id a store has with the card payment provider.
CREATE TABLE t_sys_branch_shopid (
    branch_no  varchar(6)   NOT NULL PRIMARY KEY,
    shopid     varchar(40)  NOT NULL,
    other      varchar(200) NULL,
    oper_date  datetime     NULL
);

-- Print designs of a page (frm_id), numbered by table_id; oper_id holds the design's name, col_name the design.
CREATE TABLE t_sys_printDesign (
    frm_id           varchar(20)    NOT NULL,
    table_id         smallint       NOT NULL,
    oper_id          varchar(60)    NULL,
    oper_date        datetime       NULL,
    col_name         text           NULL,
    default_flag     int            NULL,
    display_head     varchar(1)     NULL,
    display_pagesum  varchar(1)     NULL,
    CONSTRAINT PK_t_sys_printDesign PRIMARY KEY (frm_id, table_id)
);

-- The POS second-screen advertisements (adver_type 1 pictures, 2 text), each for a list of stores.
CREATE TABLE t_sys_pos_advertisement (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    adver_type     varchar(1)     NOT NULL,
    adver_content  varchar(1000)  NULL,
    branch_list    varchar(4000)  NULL,
    oper_date      datetime       NULL
);

-- The items the POS shows as best sellers.
CREATE TABLE t_sys_goodsale_item (
    item_no    varchar(40)  NOT NULL PRIMARY KEY,
    memo       varchar(200) NULL,
    row_order  int          NULL
);

-- The computers the back office was opened from (approval_flag 1 approved).
CREATE TABLE t_sys_mac (
    mac_addr          varchar(40)  NOT NULL PRIMARY KEY,
    computer_name     varchar(60)  NULL,
    approval_flag     int          NULL,
    branch_no         varchar(6)   NULL,
    remark            varchar(200) NULL,
    create_time       datetime     NULL,
    last_update_time  datetime     NULL,
    oper_id           varchar(6)   NULL
);
