-- 技师评价标签 (016's t_bd_technician_tag), which 022's TechnicianTag controller lists and edits.
CREATE TABLE t_bd_technician_tag (
    flow_id  numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    tag      varchar(40)    NULL
);
INSERT INTO t_bd_technician_tag (tag) VALUES ('手法专业');
INSERT INTO t_bd_technician_tag (tag) VALUES ('服务热情');
