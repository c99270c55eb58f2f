-- The services a count plan (计次方案, JCPlanDetail's 服务项目) is for; no page writes them.
INSERT INTO t_bd_service_info (service_id, service_name, service_status) VALUES ('01', '洗护', '1');
INSERT INTO t_bd_service_info (service_id, service_name, service_status) VALUES ('02', '理疗', '1');
