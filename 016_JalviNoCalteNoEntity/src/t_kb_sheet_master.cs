/*
 * Header row on BaseBusinessMaster that adds a voucher number, supplier number, audit status and
 * kb_type, all kept as plain strings.
 */
namespace JalviNo.CalteNo.Entity
{
    public class t_kb_sheet_master : BaseBusinessMaster
    {
        public string voucher_no { get; set; }

        public string supcust_no { get; set; }

        public string audit_status { get; set; }

        public string kb_type { get; set; }
    }
}
