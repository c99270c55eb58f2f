namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>配送员区域 (t_bd_delivery_staff_area): the entity's columns.</summary>
    public class t_bd_delivery_staff_area : JalviNo.CalteNo.Entity.t_bd_delivery_staff_area
    {
    }
}
