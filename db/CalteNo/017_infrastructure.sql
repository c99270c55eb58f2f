-- 017_JalviNoCalteNoInfrastructure (EvmetorRepository, the EF6 context of the CalteNo web site): system
-- settings, read and saved through EF and ConfigManager. Columns from the entity class t_sys_system (016).

CREATE TABLE t_sys_system (
    sys_var_id     varchar(40)  NOT NULL PRIMARY KEY,
    sys_var_name   varchar(100) NULL,
    sys_var_value  varchar(255) NULL,
    is_changed     varchar(1)   NULL,
    sys_var_desc   varchar(255) NULL,
    sys_ver_flag   varchar(10)  NULL,
    sys_inited     varchar(1)   NULL,
    memo           varchar(255) NULL,
    branch_no      varchar(6)   NULL
);
