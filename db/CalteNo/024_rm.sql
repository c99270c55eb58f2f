-- 024_EVMETORISHOP4, members and promotions (RM* business classes of EVMETOR.ISHOP4.BLL): the tables they
-- read and write beyond t_rm_vip_type / t_rm_vip_info (012), t_rm_plan_master (004), t_rm_vip_acclist,
-- t_rm_vip_savelist, t_rm_payflow (004) and t_rm_vip_specsav (008). Columns from the 016 entities and the
-- fields the pages read and write.

ALTER TABLE t_rm_vip_type ADD stored_discount numeric(16, 4) NULL;

-- Member levels' multi-level points quotas (RMVipTypeBll.SaveVipMultiAccAmt).
CREATE TABLE t_rm_vip_multiaccamt (
    type_id    varchar(8)     NOT NULL,
    acc_val    numeric(16, 4) NOT NULL,
    amt_val    numeric(16, 4) NULL,
    oper_id    varchar(6)     NULL,
    oper_date  datetime       NULL,
    PRIMARY KEY (type_id, acc_val)
);

-- Member-day discounts by goods class (VipDaySet).
CREATE TABLE t_rm_vip_day_discount (
    code_id    varchar(40)    NOT NULL PRIMARY KEY,
    code_name  varchar(60)    NULL,
    discount   numeric(16, 4) NULL
);

-- Branch groups sharing members' points (PRIVIDOR_jfdh).
CREATE TABLE t_rm_vip_branch_group (
    group_id    varchar(10)  NOT NULL,
    group_name  varchar(60)  NULL,
    branch_no   varchar(6)   NOT NULL,
    PRIMARY KEY (group_id, branch_no)
);

-- Member attribute kinds: V1-V9 and V0 (annex_property1-10), D1-D3 (vip_spec_date1-3); one in use (use_flag 1) adds
-- its column to 会员查询 (BasePage.GetVipProColumn).
CREATE TABLE t_rm_vip_pro (
    type_no    varchar(10)  NOT NULL PRIMARY KEY,
    type_name  varchar(60)  NULL,
    use_flag   varchar(1)   NULL
);

-- Salesmen (t_rm_saleman of 016).
CREATE TABLE t_rm_saleman (
    sale_id      varchar(6)     NOT NULL PRIMARY KEY,
    sale_name    varchar(30)    NULL,
    branch_no    varchar(6)     NULL,
    sale_status  varchar(1)     NULL,
    return_rate  numeric(16, 4) NULL,
    memo         varchar(100)   NULL
);

-- Goods taken for points (RMVipInfoBll.ScoreDec).
CREATE TABLE t_rm_vip_good_flow (
    flow_id    numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no    varchar(30)    NULL,
    card_id    varchar(20)    NULL,
    item_no    varchar(40)    NULL,
    vg_num     numeric(16, 4) NULL,
    vg_type    varchar(2)     NULL,
    pay_amt    numeric(16, 4) NULL,
    pay_way    varchar(4)     NULL,
    branch_no  varchar(6)     NULL,
    oper_id    varchar(6)     NULL,
    oper_date  datetime       NULL
);

-- Stored-value grant of each branch (t_sys_saving_grant of 016; ValueCardRecharge, VipBranchSaveSet).
CREATE TABLE t_sys_saving_grant (
    branch_no   varchar(6)     NOT NULL PRIMARY KEY,
    grant_type  varchar(1)     NULL,
    grant_amt   numeric(16, 4) NULL,
    begin_date  datetime       NULL,
    end_date    datetime       NULL
);

-- Recharge gift goods and the gifts given to members.
CREATE TABLE t_rm_giftgoods (
    item_no  varchar(40)  NOT NULL PRIMARY KEY,
    bz       varchar(100) NULL
);

CREATE TABLE t_rm_giftgoodsvip (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id     varchar(20)    NULL,
    item_no     varchar(40)    NULL,
    begin_date  datetime       NULL,
    end_date    datetime       NULL,
    max_num     numeric(16, 4) NULL,
    used_num    numeric(16, 4) NULL,
    oper_id     varchar(6)     NULL,
    branch_no   varchar(6)     NULL,
    flow_no     varchar(30)    NULL,
    oper_date   datetime       NULL
);

-- Certificate bags.
CREATE TABLE t_vip_certbags_set (
    flow_id    numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    bag_name   varchar(60)    NULL,
    memo       varchar(100)   NULL,
    oper_id    varchar(6)     NULL,
    oper_date  datetime       NULL
);

-- Count (计次) services and the cards holding them.
CREATE TABLE t_rm_vip_storedinfo (
    server_no         varchar(20)    NOT NULL PRIMARY KEY,
    server_name       varchar(60)    NULL,
    server_id         varchar(20)    NULL,
    service_id        varchar(20)    NULL,
    stored_flag       varchar(1)     NULL,
    begin_flag        varchar(1)     NULL,
    begin_date        datetime       NULL,
    end_date          datetime       NULL,
    valid_days        int            NULL,
    consum_count      int            NULL,
    consum_amt        numeric(16, 4) NULL,
    cost_amt          numeric(16, 4) NULL,
    single_cost_amt   numeric(16, 4) NULL,
    return_rate       numeric(16, 4) NULL,
    bonus_type        int            NULL,
    bonus_value       numeric(16, 4) NULL,
    send_flag         varchar(1)     NULL,
    send_count        int            NULL,
    stop_flag         varchar(1)     NULL,
    demo_flag         varchar(1)     NULL,
    dpfm_type         varchar(2)     NULL,
    branch_no         varchar(6)     NULL,
    old_branch_no     varchar(6)     NULL,
    limit_sendbranch  varchar(1)     NULL,
    limit_usebranch   varchar(1)     NULL,
    limit_use_day     int            NULL,
    limit_use_month   int            NULL,
    gift_sheet_no     varchar(30)    NULL,
    is_sync_online    varchar(1)     NULL,
    memo              varchar(100)   NULL,
    oper_id           varchar(6)     NULL,
    oper_date         datetime       NULL,
    oper_lastid       varchar(6)     NULL,
    oper_lastdate     datetime       NULL
);

CREATE TABLE t_rm_vip_stored (
    flow_id       numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id       varchar(20)    NULL,
    server_no     varchar(20)    NULL,
    branch_no     varchar(6)     NULL,
    cust_no       varchar(20)    NULL,
    cust_name     varchar(60)    NULL,
    tel_no        varchar(20)    NULL,
    pay_way       varchar(4)     NULL,
    sale_man      varchar(6)     NULL,
    send_flowno   varchar(30)    NULL,
    confirm_man   varchar(6)     NULL,
    consum_count  int            NULL,
    begin_date    datetime       NULL,
    end_date      datetime       NULL,
    oper_id       varchar(6)     NULL,
    oper_date     datetime       NULL
);

-- Gift certificates: classes, kinds, their numbering, branches, goods, services, supplier shares, the
-- certificates issued and their status changes.
CREATE TABLE t_rm_cert_cls (
    cert_clsno    varchar(20)  NOT NULL PRIMARY KEY,
    cert_clsname  varchar(60)  NULL,
    cert_parent   varchar(20)  NULL
);

CREATE TABLE t_rm_giftcert_baseinfo (
    cert_code           varchar(20)    NOT NULL PRIMARY KEY,
    send_status         varchar(1)     NULL,
    cert_type           varchar(20)    NULL,
    cert_clsno          varchar(20)    NULL,
    usedscene           varchar(20)    NULL,
    cert_amt            numeric(16, 4) NULL,
    pre_nums            int            NULL,
    validity_type       varchar(1)     NULL,
    oper_id             varchar(6)     NULL,
    oper_date           datetime       NULL,
    begin_date          datetime       NULL,
    end_date            datetime       NULL,
    start_day           int            NULL,
    validity_day        int            NULL,
    week                varchar(7)     NULL,
    limituse_day        int            NULL,
    limitget_day        int            NULL,
    limitget_all        int            NULL,
    consume_amt         numeric(16, 4) NULL,
    consume_num         int            NULL,
    dis_amt             numeric(16, 4) NULL,
    limit_sendbranch    varchar(1)     NULL,
    limit_usebranch     varchar(1)     NULL,
    limit_goodstype     varchar(1)     NULL,
    limit_goods         varchar(1)     NULL,
    limit_server        varchar(1)     NULL,
    limit_servertype    varchar(1)     NULL,
    limit_use_num       int            NULL,
    memo                varchar(100)   NULL,
    share_type          varchar(1)     NULL,
    double_use          varchar(1)     NULL,
    iorgi_flag          varchar(1)     NULL,
    not_giftflag        varchar(1)     NULL,
    not_promotion_item  varchar(1)     NULL,
    not_spec_item       varchar(1)     NULL,
    only_plus_use       varchar(1)     NULL,
    vipsale_ispv        varchar(1)     NULL
);

CREATE TABLE t_rm_giftcert_genset (
    cert_code    varchar(20)  NOT NULL PRIMARY KEY,
    gen_type     varchar(1)   NULL,
    random_num   int          NULL,
    prefix       varchar(20)  NULL,
    suffiex      varchar(20)  NULL,
    prefix_type  varchar(1)   NULL,
    start_no     varchar(20)  NULL,
    step         int          NULL
);

CREATE TABLE t_rm_giftcert_sendbranch (
    cert_code  varchar(20)  NOT NULL,
    branch_no  varchar(6)   NOT NULL,
    PRIMARY KEY (cert_code, branch_no)
);

CREATE TABLE t_rm_giftcert_usebranch (
    cert_code    varchar(20)    NOT NULL,
    branch_no    varchar(6)     NOT NULL,
    share_value  numeric(16, 4) NULL,
    PRIMARY KEY (cert_code, branch_no)
);

CREATE TABLE t_rm_giftcert_goods (
    cert_code   varchar(20)  NOT NULL,
    code_id     varchar(40)  NOT NULL,
    goods_type  varchar(1)   NULL,
    PRIMARY KEY (cert_code, code_id)
);

CREATE TABLE t_rm_giftcert_server (
    cert_code  varchar(20)  NOT NULL,
    code_id    varchar(20)  NOT NULL,
    PRIMARY KEY (cert_code, code_id)
);

CREATE TABLE t_rm_giftcert_shareset (
    cert_code    varchar(20)    NOT NULL,
    supcust_no   varchar(20)    NOT NULL,
    share_value  numeric(16, 4) NULL,
    PRIMARY KEY (cert_code, supcust_no)
);

CREATE TABLE t_rm_gift_certificate (
    giftcert_no  varchar(40)    NOT NULL PRIMARY KEY,
    cert_code    varchar(20)    NULL,
    gift_type    varchar(10)    NULL,
    gift_money   numeric(16, 4) NULL,
    card_id      varchar(20)    NULL,
    usecard_id   varchar(20)    NULL,
    plan_no      varchar(30)    NULL,
    status       varchar(1)     NULL,
    used_type    varchar(1)     NULL,
    oper_id      varchar(6)     NULL,
    oper_date    datetime       NULL,
    begin_date   datetime       NULL,
    end_date     datetime       NULL,
    send_branch  varchar(6)     NULL,
    send_flowno  varchar(30)    NULL,
    flow_no      varchar(30)    NULL,
    pay_oper     varchar(6)     NULL,
    pay_date     datetime       NULL,
    pay_branch   varchar(6)     NULL,
    branchlist   varchar(255)   NULL,
    datatype     varchar(1)     NULL,
    datalist     varchar(255)   NULL,
    memo         varchar(100)   NULL
);

CREATE TABLE t_rm_giftcert_status (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    giftcert_no  varchar(40)    NULL,
    gift_status  varchar(1)     NULL,
    begin_date   datetime       NULL,
    end_date     datetime       NULL,
    memo         varchar(100)   NULL,
    oper_id      varchar(6)     NULL,
    oper_date    datetime       NULL
);

-- Promotion plans: the columns the guide saves beyond 004's, the parameters, branches, excluded goods,
-- cost sharing, rule names and the plans handed to the central service.
ALTER TABLE t_rm_plan_master ADD plan_name varchar(50) NULL;
ALTER TABLE t_rm_plan_master ADD week varchar(7) NULL;
ALTER TABLE t_rm_plan_master ADD oper_man varchar(6) NULL;
ALTER TABLE t_rm_plan_master ADD confirm_date datetime NULL;
ALTER TABLE t_rm_plan_master ADD confirm_man varchar(6) NULL;
ALTER TABLE t_rm_plan_master ADD stop_man varchar(6) NULL;
ALTER TABLE t_rm_plan_master ADD range_flag varchar(1) NULL;
ALTER TABLE t_rm_plan_master ADD oper_branch varchar(6) NULL;
ALTER TABLE t_rm_plan_master ADD plan_area varchar(255) NULL;
ALTER TABLE t_rm_plan_master ADD other_para varchar(20) NULL;
ALTER TABLE t_rm_plan_master ADD acc_flag varchar(1) NULL;
ALTER TABLE t_rm_plan_master ADD year_no varchar(4) NULL;
ALTER TABLE t_rm_plan_master ADD season_id varchar(10) NULL;
ALTER TABLE t_rm_plan_master ADD branch_list varchar(2000) NULL;
ALTER TABLE t_rm_plan_master ADD no_check varchar(1) NULL;

CREATE TABLE t_rm_plan_detail (
    plan_no    varchar(20)    NOT NULL,
    row_id     numeric(14, 0) NOT NULL,
    rule_para  varchar(10)    NOT NULL,
    rule_val   varchar(50)    NULL,
    stop_flag  varchar(1)     NULL,
    PRIMARY KEY (plan_no, row_id, rule_para)
);

CREATE TABLE t_rm_plan_branch (
    plan_no    varchar(20)  NOT NULL,
    branch_no  varchar(6)   NOT NULL,
    PRIMARY KEY (plan_no, branch_no)
);

CREATE TABLE t_rm_plan_exceptgoods (
    plan_no  varchar(20)  NOT NULL,
    item_no  varchar(40)  NOT NULL,
    PRIMARY KEY (plan_no, item_no)
);

CREATE TABLE t_rm_plan_shareset (
    plan_no       varchar(20)    NOT NULL PRIMARY KEY,
    share_type    varchar(1)     NULL,
    share_value   numeric(16, 4) NULL,
    supcust_no    varchar(20)    NULL,
    supcust_type  varchar(1)     NULL
);

CREATE TABLE t_rm_plan_rule (
    rule_no        varchar(2)    NOT NULL,
    range_flag     varchar(1)    NOT NULL,
    rule_describe  varchar(200)  NOT NULL,
    PRIMARY KEY (rule_no, range_flag)
);

CREATE TABLE t_rm_plan_tozt (
    flow_id       numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    plan_no       varchar(20)    NULL,
    approve_flag  varchar(1)     NULL,
    oper_id       varchar(6)     NULL,
    oper_date     datetime       NULL
);

INSERT INTO t_rm_vip_type (type_id, type_name, sale_way, discount, acc_flag, acc_amt, saving_flag, price_type, limit_times, oper_id, oper_date) VALUES ('01', '普通会员', '1', 1, '1', 1, '1', 1, 99999, '1001', '2026-01-01');
INSERT INTO t_rm_vip_type (type_id, type_name, sale_way, discount, acc_flag, acc_amt, saving_flag, price_type, limit_times, oper_id, oper_date) VALUES ('02', '金卡会员', '1', 0.95, '1', 1, '1', 1, 99999, '1001', '2026-01-01');
INSERT INTO t_rm_vip_pro (type_no, type_name, use_flag) VALUES ('V1', '会员属性一', '0');
INSERT INTO t_rm_cert_cls (cert_clsno, cert_clsname, cert_parent) VALUES ('01', '通用券', '');
INSERT INTO t_rm_plan_rule (rule_no, range_flag, rule_describe) VALUES ('FG', 'I', '商品满数量赠送');
INSERT INTO t_rm_plan_rule (rule_no, range_flag, rule_describe) VALUES ('FJ', 'I', '商品特价');
INSERT INTO t_rm_plan_rule (rule_no, range_flag, rule_describe) VALUES ('MN', 'A', '全场满金额减');

-- Points discounts of a level, and its discounts by goods class.
CREATE TABLE t_rm_vip_discount (
    vip_type  varchar(8)     NOT NULL,
    acc_num   numeric(16, 4) NOT NULL,
    acc_disc  numeric(16, 4) NULL,
    memo      varchar(100)   NULL,
    PRIMARY KEY (vip_type, acc_num)
);

CREATE TABLE t_rm_vip_cls_discount (
    vip_type  varchar(8)     NOT NULL,
    cls_no    varchar(40)    NOT NULL,
    cls_name  varchar(60)    NULL,
    discount  numeric(16, 4) NULL,
    PRIMARY KEY (vip_type, cls_no)
);

-- Defaults of a new member (key "default").
CREATE TABLE t_rm_vip_setup (
    card_id         varchar(20)    NOT NULL PRIMARY KEY,
    card_type       varchar(8)     NULL,
    pass            varchar(50)    NULL,
    sale_id         varchar(6)     NULL,
    vip_sex         varchar(2)     NULL,
    vip_creditamt   numeric(16, 4) NULL,
    vip_start_date  varchar(20)    NULL,
    vip_end_date    varchar(20)    NULL,
    sav_start_date  varchar(20)    NULL,
    sav_end_date    varchar(20)    NULL
);

-- POS function keys.
CREATE TABLE t_rm_function (
    func_id      varchar(10)   NOT NULL PRIMARY KEY,
    func_name    varchar(40)   NULL,
    func_udname  varchar(40)   NULL,
    pos_key      varchar(20)   NULL,
    flag         varchar(1)    NULL,
    type         varchar(2)    NULL,
    memo         varchar(100)  NULL,
    other1       varchar(40)   NULL,
    branch_no    varchar(6)    NULL
);

-- Share of a purchase payable by stored value, per level and goods class (C) or brand (B).
CREATE TABLE t_rm_vip_savepay (
    vip_type   varchar(8)     NOT NULL,
    set_type   varchar(1)     NOT NULL,
    type_no    varchar(40)    NOT NULL,
    type_name  varchar(60)    NULL,
    pay_rate   numeric(16, 4) NULL,
    PRIMARY KEY (vip_type, type_no)
);

-- Deposited (寄存) goods: a level's goods, a card's goods and the fill sheets.
CREATE TABLE t_rm_tend_vip_type (
    card_type  varchar(8)   NOT NULL,
    item_no    varchar(40)  NOT NULL,
    PRIMARY KEY (card_type, item_no)
);

CREATE TABLE t_rm_tend_vip_info (
    card_id     varchar(20)    NOT NULL,
    card_no     varchar(20)    NULL,
    item_no     varchar(40)    NOT NULL,
    limit_qty   numeric(16, 4) NULL,
    real_qty    numeric(16, 4) NULL,
    sale_price  numeric(16, 4) NULL,
    limit_amt   numeric(16, 4) NULL,
    comments    varchar(100)   NULL,
    com_flag    varchar(1)     NULL,
    begin_date  datetime       NULL,
    end_date    datetime       NULL,
    PRIMARY KEY (card_id, item_no)
);

CREATE TABLE t_rm_tend_vip_conver_master (
    sheet_no      varchar(30)    NOT NULL PRIMARY KEY,
    trans_no      varchar(4)     NULL,
    card_id       varchar(20)    NULL,
    card_no       varchar(20)    NULL,
    branch_no     varchar(6)     NULL,
    work_date     datetime       NULL,
    oper_date     datetime       NULL,
    oper_id       varchar(6)     NULL,
    confirm_man   varchar(6)     NULL,
    sale_man_id   varchar(6)     NULL,
    pay_way       varchar(4)     NULL,
    ori_item_no   varchar(40)    NULL,
    ori_qty       numeric(16, 4) NULL,
    remain_qty    numeric(16, 4) NULL,
    sale_price    numeric(16, 4) NULL,
    sheet_amt     numeric(16, 4) NULL,
    approve_flag  varchar(1)     NULL,
    com_flag      varchar(1)     NULL,
    print_num     int            NULL,
    comments      varchar(100)   NULL
);

CREATE TABLE t_rm_tend_vip_conver_detail (
    sheet_no    varchar(30)    NOT NULL,
    item_no     varchar(40)    NOT NULL,
    num1        numeric(16, 4) NULL,
    real_qty    numeric(16, 4) NULL,
    sale_price  numeric(16, 4) NULL,
    other_amt   numeric(16, 4) NULL,
    old_qty     numeric(16, 4) NULL,
    old_amt     numeric(16, 4) NULL,
    comments    varchar(100)   NULL,
    PRIMARY KEY (sheet_no, item_no)
);

-- Recharge offers and their specific balances; points to stored value; plus-card plans; count plans' branches.
CREATE TABLE t_rm_vip_saveset (
    flow_id              numeric(18, 0) NOT NULL PRIMARY KEY,
    branch_no            varchar(6)     NULL,
    card_type            varchar(8)     NULL,
    viptype_list         varchar(255)   NULL,
    spec_name            varchar(60)    NULL,
    start_amt            numeric(16, 4) NULL,
    end_amt              numeric(16, 4) NULL,
    begin_date           datetime       NULL,
    end_date             datetime       NULL,
    acc_type             varchar(1)     NULL,
    send_acc             numeric(16, 4) NULL,
    send_cnt             int            NULL,
    send_amt             numeric(16, 4) NULL,
    send_cnt_spec        int            NULL,
    send_amt_spec        numeric(16, 4) NULL,
    Send_Cert_code       varchar(20)    NULL,
    Send_cert_perqty     int            NULL,
    Send_cert_cnt        int            NULL,
    send_certbag_id      varchar(20)    NULL,
    send_certbag_perqty  int            NULL,
    send_certbag_cnt     int            NULL,
    sendg_list           varchar(255)   NULL,
    sendg_timetype       varchar(1)     NULL,
    sendg_daynum         int            NULL,
    sendg_startdate      datetime       NULL,
    sendg_enddate        datetime       NULL,
    sends_list           varchar(255)   NULL,
    sendp_list           varchar(255)   NULL,
    memo                 varchar(100)   NULL,
    show_wx_flag         varchar(1)     NULL
);

CREATE TABLE t_rm_vip_saveset_spec (
    flow_id          int            NOT NULL,
    ref_id           numeric(18, 0) NULL,          -- the rule's flow_id, as 016's entity and 014's rebate read it
    row_id           int            NOT NULL,
    check_flag       varchar(1)     NULL,
    check_item_no    varchar(255)   NULL,
    check_item_name  varchar(255)   NULL,
    pay_rate         numeric(16, 4) NULL,
    spec_name        varchar(60)    NULL,
    item_no          varchar(40)    NULL,
    server_no        varchar(20)    NULL,
    send_qty         numeric(16, 4) NULL,
    type             varchar(2)     NULL,
    PRIMARY KEY (flow_id, row_id)
);

CREATE TABLE t_vip_acctoamt_set (
    flow_id    numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_type  varchar(8)     NULL,
    vip_acc    numeric(16, 4) NULL,
    vip_amt    numeric(16, 4) NULL,
    oper_id    varchar(6)     NULL,
    oper_date  datetime       NULL
);

CREATE TABLE t_rm_vip_plusinfo (
    flow_id numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY, plus_no varchar(20) NULL, card_id varchar(20) NULL,
    start_date datetime NULL, end_date datetime NULL, stop_flag varchar(1) NULL, stop_date datetime NULL, last_date datetime NULL,
    last_showmsgdate datetime NULL, tip_flag varchar(1) NULL, limit_consume numeric(16, 4) NULL, time_stamp timestamp NULL
);

CREATE TABLE t_rm_vip_storedinfo_branch (
    server_no    varchar(20)  NOT NULL,
    branch_flag  varchar(1)   NOT NULL,
    branch_no    varchar(6)   NOT NULL,
    PRIMARY KEY (server_no, branch_flag, branch_no)
);

CREATE TABLE t_rm_vip_storedinfo_item (
    server_no       varchar(20)    NOT NULL,
    item_kind       int            NOT NULL,
    item_no         varchar(40)    NOT NULL,
    real_qty        numeric(16, 4) NULL,
    valid_price     numeric(16, 4) NULL,
    sub_amt         numeric(16, 4) NULL,
    consume_deduct  numeric(16, 4) NULL,
    item_barcode    varchar(40)    NULL,
    PRIMARY KEY (server_no, item_kind, item_no)
);

-- Member visits: types, subjects with their details, and the visits.
CREATE TABLE t_rm_vip_visit_cls (
    visit_typeno  varchar(10)  NOT NULL PRIMARY KEY,
    visit_type    varchar(60)  NULL
);

CREATE TABLE t_rm_vip_visit_master (
    visit_subjectno  varchar(10)   NOT NULL PRIMARY KEY,
    visit_subject    varchar(60)   NULL,
    visit_typeno     varchar(10)   NULL,
    visit_cycle      int           NULL,
    visit_state      int           NULL,
    visit_std        varchar(255)  NULL
);

CREATE TABLE t_rm_vip_visit_detail (
    visit_subjectno  varchar(10)   NOT NULL,
    visit_detailno   varchar(10)   NOT NULL,
    visit_detail     varchar(100)  NULL,
    visit_stdt       varchar(255)  NULL,
    PRIMARY KEY (visit_subjectno, visit_detailno)
);

CREATE TABLE t_rm_vip_visit (
    flow_no              numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    card_id              varchar(20)    NULL,
    visit_typeno         varchar(10)    NULL,
    visit_type           varchar(60)    NULL,
    visit_subjectno      varchar(10)    NULL,
    visit_subject        varchar(60)    NULL,
    visit_date           datetime       NULL,
    visit_content        varchar(500)   NULL,
    visit_way            varchar(2)     NULL,
    visit_status         varchar(1)     NULL,
    satisfaction_degree  varchar(20)    NULL,
    visit_oper_id        varchar(6)     NULL,
    branch_no            varchar(6)     NULL,
    com_flag             varchar(1)     NULL,
    review_acc           numeric(16, 4) NULL,
    review_gift          varchar(20)    NULL
);

-- Salesmen's commission rates by goods, class and brand; commission runs and their results.
CREATE TABLE t_bd_deduct_item_set (
    branch_no  varchar(6)     NOT NULL,
    item_no    varchar(40)    NOT NULL,
    dpfm_type  varchar(2)     NULL,
    item_rate  numeric(16, 4) NULL,
    memo       varchar(100)   NULL,
    PRIMARY KEY (branch_no, item_no)
);

CREATE TABLE t_bd_duduct_cls_set (
    branch_no   varchar(6)     NOT NULL,
    item_clsno  varchar(40)    NOT NULL,
    cls_rate    numeric(16, 4) NULL,
    memo        varchar(100)   NULL,
    PRIMARY KEY (branch_no, item_clsno)
);

CREATE TABLE t_bd_duduct_brand_set (
    branch_no   varchar(6)     NOT NULL,
    item_brand  varchar(40)    NOT NULL,
    brand_rate  numeric(16, 4) NULL,
    memo        varchar(100)   NULL,
    PRIMARY KEY (branch_no, item_brand)
);

CREATE TABLE t_bd_deduct_condrcd (
    deduct_no          varchar(30)  NOT NULL PRIMARY KEY,
    oper_date          datetime     NULL,
    oper_id            varchar(6)   NULL,
    deduct_type        varchar(1)   NULL,
    deduct_priority    varchar(1)   NULL,
    deduct_specitem    varchar(1)   NULL,
    vippriceitem_join  varchar(1)   NULL,
    begin_date         varchar(20)  NULL,
    end_date           varchar(20)  NULL
);

CREATE TABLE t_bd_deduct_result (
    deduct_no    varchar(30)    NOT NULL,
    branch_no    varchar(6)     NOT NULL,
    sale_id      varchar(6)     NOT NULL,
    item_no      varchar(40)    NOT NULL,
    sale_amt     numeric(16, 4) NULL,
    deduct_rate  numeric(16, 4) NULL,
    deduct_amt   numeric(16, 4) NULL,
    begin_date   datetime       NULL,
    end_date     datetime       NULL,
    oper_id      varchar(6)     NULL,
    oper_date    datetime       NULL,
    PRIMARY KEY (deduct_no, branch_no, sale_id, item_no)
);

-- Member activity sheets (points rules, points gifts, cumulative gifts) and their rows.
CREATE TABLE t_rm_vipscorerule_master (
    sheet_no      varchar(30)    NOT NULL PRIMARY KEY,
    sheet_memo    varchar(200)   NULL,
    begin_date    datetime       NULL,
    end_date      datetime       NULL,
    vip_type      varchar(255)   NULL,
    range_flag    varchar(1)     NULL,
    branch_list   varchar(2000)  NULL,
    oper_branch   varchar(6)     NULL,
    oper_date     datetime       NULL,
    oper_man      varchar(6)     NULL,
    approve_flag  varchar(1)     NULL,
    confirm_man   varchar(6)     NULL,
    confirm_date  datetime       NULL,
    stop_man      varchar(6)     NULL,
    stop_date     datetime       NULL
);

CREATE TABLE t_rm_vipscorerule_detail (
    sheet_no   varchar(30)    NOT NULL,
    var_code   varchar(40)    NOT NULL,
    var_value  numeric(16, 4) NULL,
    send_flag  varchar(1)     NOT NULL,
    PRIMARY KEY (sheet_no, var_code, send_flag)
);

CREATE TABLE t_rm_vipscoregift_master (
    sheet_no      varchar(30)    NOT NULL PRIMARY KEY,
    sheet_memo    varchar(200)   NULL,
    begin_date    datetime       NULL,
    end_date      datetime       NULL,
    vip_type      varchar(255)   NULL,
    range_flag    varchar(1)     NULL,
    branch_list   varchar(2000)  NULL,
    oper_branch   varchar(6)     NULL,
    oper_date     datetime       NULL,
    oper_man      varchar(6)     NULL,
    approve_flag  varchar(1)     NULL,
    confirm_man   varchar(6)     NULL,
    confirm_date  datetime       NULL,
    stop_man      varchar(6)     NULL,
    stop_date     datetime       NULL,
    buy_amt       numeric(16, 4) NULL,
    gift_score    numeric(16, 4) NULL,
    gift_type     varchar(1)     NULL
);

CREATE TABLE t_rm_vipscoregift_detail (
    sheet_no   varchar(30)    NOT NULL,
    var_code   varchar(40)    NOT NULL,
    var_value  numeric(16, 4) NULL,
    send_flag  varchar(1)     NOT NULL,
    PRIMARY KEY (sheet_no, var_code, send_flag)
);

CREATE TABLE t_rm_vipcumalativefullgift_master (
    sheet_no      varchar(30)    NOT NULL PRIMARY KEY,
    sheet_memo    varchar(200)   NULL,
    begin_date    datetime       NULL,
    end_date      datetime       NULL,
    vip_type      varchar(255)   NULL,
    range_flag    varchar(1)     NULL,
    branch_list   varchar(2000)  NULL,
    oper_branch   varchar(6)     NULL,
    oper_date     datetime       NULL,
    oper_man      varchar(6)     NULL,
    approve_flag  varchar(1)     NULL,
    confirm_man   varchar(6)     NULL,
    confirm_date  datetime       NULL,
    stop_man      varchar(6)     NULL,
    stop_date     datetime       NULL,
    buy_qty       numeric(16, 4) NULL,
    gift_qty      numeric(16, 4) NULL,
    plus_no       varchar(20)    NULL,
    p_approve_flag varchar(1)    NULL
);

CREATE TABLE t_rm_vipcumalativefullgift_detail (
    sheet_no   varchar(30)    NOT NULL,
    var_code   varchar(40)    NOT NULL,
    var_value  numeric(16, 4) NULL,
    send_flag  varchar(1)     NOT NULL,
    PRIMARY KEY (sheet_no, var_code, send_flag)
);

ALTER TABLE t_rm_vip_info ADD vip_creditamt numeric(16, 4) NULL;
ALTER TABLE t_rm_vip_info ADD vip_date datetime NULL;

-- Specific-balance plans and their balances.
CREATE TABLE t_rm_vip_specsav_master (
    plan_no    varchar(20)  NOT NULL PRIMARY KEY,
    plan_name  varchar(60)  NULL,
    branch_no  varchar(6)   NULL
);

CREATE TABLE t_rm_vip_specsav_detail (
    plan_no          varchar(20)    NOT NULL,
    row_id           int            NOT NULL,
    spec_name        varchar(60)    NULL,
    check_flag       varchar(1)     NULL,
    check_item_no    varchar(255)   NULL,
    check_item_name  varchar(255)   NULL,
    pay_rate         numeric(16, 4) NULL,
    PRIMARY KEY (plan_no, row_id)
);

-- Goods members may take for points.
CREATE TABLE t_rm_vip_good (
    flow_id        numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    branch_no      varchar(6)     NULL,
    item_no        varchar(40)    NULL,
    item_barcode   varchar(40)    NULL,
    vg_type        varchar(2)     NULL,
    vg_num         smallint       NULL,
    vg_vip_num     numeric(16, 4) NULL,
    vg_vip_cash    numeric(16, 4) NULL,
    vg_bdate       datetime       NULL,
    vg_edate       datetime       NULL,
    vg_limit_num   numeric(16, 4) NULL,
    vip_limit_qty  int            NULL,
    branch_flag    varchar(1)     NULL,
    produce_date   varchar(20)    NULL,
    valid_date     varchar(20)    NULL,
    oper_id        varchar(6)     NULL,
    oper_date      datetime       NULL
);

-- A level's points rows, switches and new-member points.
CREATE TABLE t_rm_vip_set (
    flow_id       numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    vip_type      varchar(8)     NULL,
    jf_type       varchar(2)     NULL,
    vip_amt       numeric(16, 4) NULL,
    vip_num       numeric(16, 4) NULL,
    vip_item_cls  varchar(40)    NULL,
    low_amt       numeric(16, 4) NULL,
    high_amt      numeric(16, 4) NULL,
    memo          varchar(100)   NULL
);

CREATE TABLE t_rm_vip_scorerule (
    vip_type       varchar(8)    NOT NULL,
    sys_var_id     varchar(40)   NOT NULL,
    sys_var_value  varchar(255)  NULL,
    PRIMARY KEY (vip_type, sys_var_id)
);

CREATE TABLE t_rm_vip_giveset (
    vip_type    varchar(8)     NOT NULL,
    give_type   varchar(2)     NOT NULL,
    give_flag   varchar(1)     NULL,
    give_value  numeric(16, 4) NULL,
    item_cls    varchar(40)    NULL,
    oper_id     varchar(6)     NULL,
    oper_date   datetime       NULL,
    PRIMARY KEY (vip_type, give_type)
);

-- Delivery staff, credit customers and count-plan packages.
CREATE TABLE t_rm_delivery_staff (
    id                    varchar(20)    NOT NULL PRIMARY KEY,
    name                  varchar(40)    NULL,
    branch_no             varchar(6)     NULL,
    memo                  varchar(100)   NULL,
    is_use                bit            NULL,
    return_rate           numeric(16, 4) NULL,
    create_datetime       datetime       NULL,
    last_modify_datetime  datetime       NULL
);

CREATE TABLE t_rm_gzcustomer (
    flow_id       numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    flow_no       varchar(30)    NULL,
    temp_cust_no  varchar(30)    NULL,
    branch_no     varchar(6)     NULL,
    cust_name     varchar(60)    NULL,
    cust_man      varchar(30)    NULL,
    cust_addr     varchar(100)   NULL,
    cust_tel      varchar(30)    NULL,
    cust_other1   varchar(100)   NULL,
    cust_other2   varchar(100)   NULL,
    oper_id       varchar(6)     NULL,
    oper_date     datetime       NULL,
    sale_amt      numeric(16, 4) NULL,
    pay_flag      varchar(1)     NULL,
    pay_no        varchar(30)    NULL,
    pay_amt       numeric(16, 4) NULL,
    payed_amt     numeric(16, 4) NULL,
    pay_oper      varchar(6)     NULL,
    pay_date      datetime       NULL,
    com_flag      varchar(1)     NULL
);

CREATE TABLE t_rm_vip_stored_package (
    package_no  varchar(20)    NOT NULL,
    server_no   varchar(20)    NOT NULL,
    qty         numeric(16, 4) NULL,
    PRIMARY KEY (package_no, server_no)
);

-- Targeted marketing plans (精准营销) with their members and gifts; member groups; baby-age sections.
CREATE TABLE t_vip_mk_plan_master (
    plan_no          varchar(30)    NOT NULL PRIMARY KEY,
    plan_name        varchar(60)    NULL,
    plan_memo        varchar(200)   NULL,
    oper_date        datetime       NULL,
    oper_man         varchar(6)     NULL,
    branch_flag      varchar(6)     NULL,
    confirm_date     datetime       NULL,
    confirm_man      varchar(6)     NULL,
    approve_flag     varchar(1)     NULL,
    plan_type        varchar(2)     NULL,
    send_type        varchar(2)     NULL,
    send_begin_date  datetime       NULL,
    send_end_date    datetime       NULL,
    cert_code        varchar(20)    NULL,
    send_num         numeric(16, 4) NULL,
    send_amt         numeric(16, 4) NULL,
    find_cond        varchar(4000)  NULL,
    stop_date        datetime       NULL,
    stop_man         varchar(6)     NULL,
    send_content     varchar(500)   NULL
);

CREATE TABLE t_vip_mk_plan_vip (
    plan_no  varchar(30)  NOT NULL,
    card_id  varchar(20)  NOT NULL,
    PRIMARY KEY (plan_no, card_id)
);

CREATE TABLE t_vip_mk_plan_item (
    plan_no   varchar(30)    NOT NULL,
    item_no   varchar(40)    NOT NULL,
    send_num  numeric(16, 4) NULL,
    PRIMARY KEY (plan_no, item_no)
);

CREATE TABLE t_vip_mk_plan_cert (
    plan_no    varchar(30)    NOT NULL,
    cert_code  varchar(20)    NOT NULL,
    send_num   numeric(16, 4) NULL,
    PRIMARY KEY (plan_no, cert_code)
);

CREATE TABLE t_vip_mk_plan_stored (
    plan_no        varchar(30)    NOT NULL,
    server_no      varchar(20)    NOT NULL,
    consume_count  numeric(16, 4) NULL,
    consume_amt    numeric(16, 4) NULL,
    valid_days     numeric(16, 4) NULL,
    stored_flag    varchar(1)     NULL,
    PRIMARY KEY (plan_no, server_no)
);

CREATE TABLE t_vip_marketing_group_master (
    flow_id     numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    group_name  varchar(60)    NULL,
    brief_desc  varchar(200)   NULL
);

CREATE TABLE t_vip_baby_section_set (
    section_id     varchar(10)    NOT NULL PRIMARY KEY,
    section_name   varchar(60)    NULL,
    preg_type      varchar(2)     NULL,
    time_type      varchar(2)     NULL,
    section_start  numeric(16, 4) NULL,
    section_end    numeric(16, 4) NULL,
    memo           varchar(100)   NULL
);

-- Services (t_bd_service_info of 016) a count plan is for.
CREATE TABLE t_bd_service_info (
    service_id      varchar(20)   NOT NULL PRIMARY KEY,
    service_name    varchar(60)   NULL,
    group_id        varchar(20)   NULL,
    service_status  varchar(1)    NULL,
    service_pic     varchar(200)  NULL,
    memo            varchar(100)  NULL,
    branch_no       varchar(6)    NULL,
    oper_date       datetime      NULL
);

-- POS sale flows (t_rm_saleflow of 016): commission runs, delivery staff and the reports read them.
CREATE TABLE t_rm_saleflow (
    com_no        numeric(18, 0) NOT NULL,
    flow_no       varchar(30)    NOT NULL,
    flow_id       numeric(18, 0) NOT NULL,
    branch_no     varchar(6)     NULL,
    item_no       varchar(40)    NULL,
    sale_qnty     numeric(16, 4) NULL,
    source_price  numeric(16, 4) NULL,
    sale_price    numeric(16, 4) NULL,
    discount      numeric(16, 4) NULL,
    sale_money    numeric(16, 4) NULL,
    sell_way      varchar(1)     NULL,
    oper_id       varchar(6)     NULL,
    sale_man      varchar(6)     NULL,
    sale_rate     numeric(16, 4) NULL,
    oper_date     datetime       NULL,
    shift_no      varchar(10)    NULL,
    item_flag     varchar(1)     NULL,
    spec_flag     varchar(1)     NULL,
    pref_amt      numeric(16, 4) NULL,
    vip_price     numeric(16, 4) NULL,
    in_price      numeric(16, 4) NULL,
    cost_price    numeric(16, 4) NULL,
    acc_num       numeric(16, 4) NULL,
    dec_rate      numeric(16, 4) NULL,
    card_id       varchar(20)    NULL,
    card_no       varchar(20)    NULL,
    pro_id        int            NULL,
    com_flag      varchar(1)     NULL,
    memo          varchar(100)   NULL,
    plan_no       varchar(20)    NULL,
    item_sn       varchar(40)    NULL,
    vip_acc       numeric(16, 4) NULL,
    PRIMARY KEY (flow_no, flow_id)
);
