-- 微信会员登记: the members who signed up through WeChat, waiting for approval into t_rm_vip_info (ProCode/Weixin/WVipInfo);
-- deal_flag '0' waiting, '1' approved.
CREATE TABLE t_rm_vip_info_weixin (
    card_id    varchar(20)  NOT NULL PRIMARY KEY,
    vip_name   varchar(40)  NULL,
    mobile     varchar(20)  NULL,
    openid     varchar(60)  NULL,
    oper_date  datetime     NULL,
    deal_flag  varchar(1)   NULL DEFAULT ('0')
);

INSERT INTO t_rm_vip_info_weixin (card_id, vip_name, mobile, openid, oper_date, deal_flag) VALUES ('WX0001', '微信会员一', '13900000001', 'oWX0001', '2026-01-05', '0');
INSERT INTO t_rm_vip_info_weixin (card_id, vip_name, mobile, openid, oper_date, deal_flag) VALUES ('WX0002', '微信会员二', '13900000002', 'oWX0002', '2026-01-06', '0');

-- A WeChat mall order of store 0001 with two lines.
INSERT INTO t_order_bill_weixin (sheet_no, ver, IsDownload, oper_date, branch_no, status, orderman, ordertel, pay_type, send_address, modify_oper, memo)
VALUES ('WO0001', '2', '0', '2026-01-06', '0001', '待发货', '张三', '13900000003', '微信支付', '一号路1号', '1001', '请尽快发货');
INSERT INTO t_order_bill_weixin_detail (sheet_no, item_no, real_qty) VALUES ('WO0001', '690000000001', 2);
INSERT INTO t_order_bill_weixin_detail (sheet_no, item_no, real_qty) VALUES ('WO0001', '690000000002', 1);

-- The order detail page's lines grid (G103, table 2) for operator 1001.
INSERT INTO t_sys_columns (frm_id, frm_name, table_id, oper_id, oper_date, col_id, col_name, col_defname, col_visible, col_defvisible, prt_visible, col_width, col_defwidth, col_order, col_flag, col_format, page_size, def_page_size)
VALUES ('G103', '微订单明细', 2, '1001', '2026-01-01', 'item_no&item_name&real_qty&', '货号&品名&数量&', '货号&品名&数量&', '1&1&1&', '1&1&1&', '1&1&1&', '120&200&80&', '120&200&80&', '1&2&3&', '0&0&0&', '&&&', 20, 20);

-- Two messages of today (one sent, one waiting) for the message queries' detail and summary views (RptMessageQuery, RptMessageQueryNew).
INSERT INTO t_ms_mess_flow (mobile, oper_id, oper_date, send_date, mess, region, cust_name, card_id, wx_flag) VALUES ('13800000000', '1001', GETDATE(), GETDATE(), '您的储值已到账', '1', '李四', 'V0001', '0');
INSERT INTO t_ms_mess_flow (mobile, oper_id, oper_date, mess, region, cust_name, card_id, wx_flag) VALUES ('13900000001', '1001', GETDATE(), '欢迎注册会员', '0', '微信会员一', 'WX0001', '1');
