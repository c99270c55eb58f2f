-- 015_JalviNoCalteNoDomainCore (sheet validators): a business sheet header that BaseBusinessValidator reads
-- before a delete. Columns from the entity class t_kb_sheet_master (016) and its base classes.

CREATE TABLE t_kb_sheet_master (
    sheet_no      varchar(20)   NOT NULL PRIMARY KEY,
    oper_date     datetime      NULL,
    oper_id       varchar(20)   NULL,
    branch_flag   varchar(1)    NULL,
    memo          varchar(255)  NULL,
    trans_no      varchar(10)   NULL,
    time_stamp    timestamp     NULL,
    print_num     int           NULL,
    order_status  varchar(1)    NULL,
    approve_flag  varchar(1)    NULL,
    confirm_man   varchar(20)   NULL,
    work_date     datetime      NULL,
    sheet_amt     numeric(16,4) NULL,
    branch_no     varchar(6)    NULL,
    voucher_no    varchar(20)   NULL,
    supcust_no    varchar(20)   NULL,
    audit_status  varchar(1)    NULL,
    kb_type       varchar(2)    NULL
);
