-- The site's stored procedures, written from their callers:
--   pr_getOperationRights  014 OperGrantService.GetOperationRights (the menus and rights of an operator)
--   pr_get_sheet_status    021 SheetDetailPage.Master ApproveSheet (the approval state of an FL sheet)
-- and the approval tables the FL sheet's save and approve read and write (016 t_au_project_master,
-- t_au_sheet_auditflow).

-- Approval projects: a sheet kind (sheet_id) whose sheets need real_cnt approval steps while is_audited is '1'.
CREATE TABLE t_au_project_master (
    sheet_id    varchar(2)    NOT NULL PRIMARY KEY,
    trans_type  varchar(2)    NULL,
    sheet_name  varchar(40)   NULL,
    is_audited  varchar(1)    NULL,
    max_cnt     int           NULL,
    real_cnt    int           NULL,
    is_amt      varchar(1)    NULL,
    amt_type    varchar(1)    NULL,
    table_name  varchar(40)   NULL
);

-- The approval steps of one sheet (au_id 1..real_cnt): is_audited '1' once the step is done, is_pass '1' when passed.
CREATE TABLE t_au_sheet_auditflow (
    flow_id      numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sheet_id     varchar(2)     NOT NULL,
    au_id        int            NOT NULL,
    sheet_no     varchar(20)    NOT NULL,
    sheet_amt    numeric(16, 4) NULL,
    is_audited   varchar(1)     NULL,
    oper_date    datetime       NULL,
    oper_id      varchar(20)    NULL,
    is_pass      varchar(1)     NULL,
    creator      varchar(20)    NULL,
    create_date  datetime       NULL,
    memo         varchar(200)   NULL
);
GO

-- One row per menu (t_sys_menu, menu_type MENU) that the operator's roles hold, with the rights the roles give
-- (a right counts when any role has it): grant0 open, 1 edit, 2 delete, 3 approve, 4 setting, 5 print,
-- 6 export, 7 change price, 9 print settings, 12 stop. The module is the menu's first character + '000'
-- (its MODU menu), the function its group (t_sys_menu_sub).
CREATE PROCEDURE pr_getOperationRights
    @oper_id varchar(6)
AS
BEGIN
    SET NOCOUNT ON
    SELECT LEFT(m.menu_id, 1) + '000' AS moduleId, mo.menu_name AS moduleName,
           m.menu_parent AS funcId, s.sub_name AS funcName,
           m.menu_id AS menuId, m.menu_name AS menuName,
           CASE WHEN m.menu_code LIKE '%.aspx%' THEN '2' ELSE '1' END AS menuType,
           m.menu_code AS menuUrl, NULL AS menuParameter, NULL AS net_flag, NULL AS net_open_parameter,
           MAX(g.grant0) AS openGrant, MAX(g.grant1) AS editGrant, MAX(g.grant2) AS deleteGrant,
           MAX(g.grant3) AS approveGrant, MAX(g.grant4) AS settingGrant, MAX(g.grant5) AS printGrant,
           MAX(g.grant6) AS exportGrant, MAX(g.grant7) AS changePriceGrant, MAX(g.grant9) AS printSetGrant,
           ISNULL(m.menu_order, 0) AS menu_order, MAX(g.grant12) AS stopSheet, NULL AS isNewMenu
    FROM t_sys_oper_roles r
    INNER JOIN t_sys_role_grant g ON g.role_id = r.role_id
    INNER JOIN t_sys_menu m ON m.menu_id = g.menu_id
    LEFT JOIN t_sys_menu mo ON mo.menu_id = LEFT(m.menu_id, 1) + '000' AND mo.menu_type = 'MODU'
    LEFT JOIN t_sys_menu_sub s ON s.sub_id = m.menu_parent
    WHERE r.oper_id = @oper_id AND m.menu_type = 'MENU'
    GROUP BY m.menu_id, m.menu_name, m.menu_code, m.menu_parent, m.menu_order, mo.menu_name, s.sub_name
    ORDER BY moduleId, menu_order
END
GO

-- The approval state of a sheet: err -1 when the sheet is not found; audit_status '0' no approval steps,
-- '1' every step passed, '2' a step refused, '3' no step done yet, '4' some steps done.
CREATE PROCEDURE pr_get_sheet_status
    @sheet_id varchar(2),
    @sheet_no varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @found int, @approve_flag varchar(1), @steps int, @audited int, @failed int
    SET @found = 0
    IF @sheet_id = 'FL'
        SELECT @found = 1, @approve_flag = approve_flag FROM t_fm_recpay_fl_master WHERE sheet_no = @sheet_no
    IF @found = 0
    BEGIN
        SELECT -1 AS err, '' AS approve_flag, '' AS audit_status
        RETURN
    END
    SELECT @steps = count(*), @audited = sum(CASE WHEN is_audited = '1' THEN 1 ELSE 0 END),
           @failed = sum(CASE WHEN is_audited = '1' AND is_pass = '0' THEN 1 ELSE 0 END)
    FROM t_au_sheet_auditflow WHERE sheet_id = @sheet_id AND sheet_no = @sheet_no
    SELECT 0 AS err, ISNULL(@approve_flag, '0') AS approve_flag,
           CASE WHEN @steps = 0 THEN '0' WHEN @failed > 0 THEN '2' WHEN @audited = @steps THEN '1'
                WHEN @audited = 0 THEN '3' ELSE '4' END AS audit_status
END
GO
