/*
 * Holds one row of abnormal-document detail: an integer err plus approval and audit status
 * strings.
 */
namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 异常单据明细
    /// </summary>
    public class AuditTabResult
    {
        public int err { get; set; }

        public string approve_flag { get; set; }

        public string audit_status { get; set; }
    }
}
