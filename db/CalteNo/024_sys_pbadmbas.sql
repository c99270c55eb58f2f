-- The role page (ProCode_Adm_Role) keeps in t_sys_role.branch the kind of store a role is for (1 总部 ... 7, its
-- radio list and role tree): the administrators' role of 024_sys.sql is the head office's.
UPDATE t_sys_role SET branch = '1' WHERE role_id = '001' AND branch = '0000';
