namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>证照类别 (t_bd_licence_type): the entity's columns.</summary>
    public class t_bd_licence_type : JalviNo.CalteNo.Entity.t_bd_licence_type
    {
    }
}
