-- 012_EVMETORCommon (EVMETOR.Common, with 029 JalviNo.eShop.CloudVIpService): the tables its jobs
-- write. Columns from the SQL in DBCommon (settings, sheet numbers) and CloudMemberService
-- (VipLevelDownload, VipInfoDownload) and from the entity classes of 016.

-- Rebate settings; DBCommon.GetRebateSystemValue_Service reads the head office row (branch 0000).
CREATE TABLE t_vip_rebate_system_set (
    sys_var_id     varchar(40)  NOT NULL,
    branch_no      varchar(8)   NOT NULL,
    sys_var_name   varchar(100) NULL,
    sys_var_value  varchar(255) NULL,
    memo           varchar(255) NULL,
    flow_id        numeric(20, 0) NULL,
    oper_date      datetime     NULL,
    CONSTRAINT PK_t_vip_rebate_system_set PRIMARY KEY (sys_var_id, branch_no)
);

-- Sheet number counters, one per sheet type and branch (DBCommon.GetSaleSheetNo).
CREATE TABLE t_sys_sheetno_flow (
    sheet_id     varchar(4)   NOT NULL,
    branch_no    varchar(8)   NOT NULL,
    sheet_value  numeric(10, 0) NULL,
    temp_value   numeric(10, 0) NULL,
    last_time    datetime     NULL,
    other1       varchar(40)  NULL,
    CONSTRAINT PK_t_sys_sheetno_flow PRIMARY KEY (sheet_id, branch_no)
);

-- Member levels, rebuilt from the cloud by CloudMemberService.VipLevelDownload.
CREATE TABLE t_rm_vip_type (
    type_id               varchar(8)   NOT NULL PRIMARY KEY,
    type_name             varchar(30)  NULL,
    sale_way              char(1)      NULL,
    discount              numeric(16, 4) NULL,
    oper_id               varchar(6)   NULL,
    oper_date             datetime     NULL,
    acc_flag              char(1)      NULL,
    acc_amt               numeric(16, 4) NULL,
    sale_amt              numeric(16, 4) NULL,
    limit_times           numeric(16, 0) NULL,
    card_type             varchar(40)  NULL,
    ic_type               varchar(40)  NULL,
    saving_flag           char(1)      NULL,
    memo                  varchar(60)  NULL,
    price_type            int          NULL,
    item_flag             char(1)      NULL,
    update_acc            numeric(16, 4) NULL DEFAULT 0,
    update_amt            numeric(16, 4) NULL DEFAULT 0,
    multiaccamt_flag      varchar(1)   NULL,
    branch_clsno          varchar(3)   NULL,
    update_now_acc        numeric(16, 4) NULL DEFAULT 0,
    quota_type            varchar(4)   NULL,
    update_rec_amt        numeric(16, 4) NULL DEFAULT 0,
    type_ratamt_toplimit  varchar(10)  NULL
);

-- Member cards, kept in step with the cloud by CloudMemberService.VipInfoDownload.
CREATE TABLE t_rm_vip_info (
    card_id         varchar(20)  NOT NULL PRIMARY KEY,
    card_no         varchar(20)  NULL,
    card_type       char(8)      NULL,
    vip_name        varchar(40)  NULL,
    vip_sex         char(2)      NULL,
    vip_tel         char(16)     NULL,
    mobile          varchar(20)  NULL,
    vip_email       varchar(30)  NULL,
    social_id       varchar(18)  NULL,
    bth_flag        varchar(10)  NULL,
    birthday        datetime     NULL,
    vip_add         varchar(40)  NULL,
    vip_tax         numeric(16, 4) NULL,
    vip_start_date  datetime     NULL,
    vip_end_date    datetime     NULL,
    sav_start_date  datetime     NULL,
    sav_end_date    datetime     NULL,
    use_num         int          NULL,
    save_amt        numeric(16, 4) NULL DEFAULT 0,
    residual_amt    varchar(40)  NULL,
    consum_amt      numeric(16, 4) NULL,
    consum_count    numeric(16, 0) NULL,
    acc_num         numeric(16, 4) NULL,
    dec_num         numeric(16, 4) NULL,
    card_status     char(1)      NULL,
    branch_no       varchar(8)   NULL,
    oper_date       datetime     NULL,
    father_card     varchar(20)  NULL,
    marriage        varchar(20)  NULL,
    homeplace       varchar(20)  NULL,
    reg_place       varchar(20)  NULL,
    live_place      nvarchar(50) NULL,
    company         varchar(40)  NULL,
    duty            varchar(20)  NULL,
    degree          varchar(20)  NULL,
    favor           varchar(50)  NULL,
    memo            varchar(255) NULL,
    oper_id         varchar(6)   NULL,
    modify_date     datetime     NULL,
    modify_oper     varchar(6)   NULL,
    vip_zjm         varchar(40)  NULL,
    openid          varchar(60)  NULL,
    other3          varchar(20)  NULL,
    sale_id         varchar(6)   NULL,
    pass            varchar(50)  NULL
);
