-- 027 CL (美容): beautician types, beauticians and service types, as 016's t_cl_* entities map them
-- (BeauticianTypeAppService, BeauticianInfoAppService, ServiceTypeAppService).
CREATE TABLE t_cl_beautician_type (
    type_no varchar(20) NOT NULL PRIMARY KEY,
    type_name varchar(50) NULL,
    memo varchar(200) NULL
);

CREATE TABLE t_cl_beautician_info (
    beautician_no varchar(20) NOT NULL PRIMARY KEY,
    beautician_name varchar(50) NULL,
    type_no varchar(20) NULL,
    branch_no varchar(20) NULL,
    status char(1) NULL,
    memo varchar(200) NULL
);

CREATE TABLE t_cl_service_type (
    type_no varchar(20) NOT NULL PRIMARY KEY,
    type_name varchar(50) NULL,
    memo varchar(200) NULL
);
