namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>发票设置 (t_bd_tax_ticket_set): the entity's columns and the branch the setting belongs to.</summary>
    public class t_bd_tax_ticket_set : JalviNo.CalteNo.Entity.t_bd_tax_ticket_set
    {
        public string branch_no { get; set; }
    }
}
