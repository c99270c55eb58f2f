-- Member groups a group marketing plan (营销方案, 会员分组营销) chooses from.
INSERT INTO t_vip_marketing_group_master (group_name, brief_desc) VALUES ('高价值会员', '近一年消费满1000元');
INSERT INTO t_vip_marketing_group_master (group_name, brief_desc) VALUES ('沉睡会员', '半年未消费');
