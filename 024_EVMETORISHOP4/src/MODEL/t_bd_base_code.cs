namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>基础代码 (t_bd_base_code): the entity's columns.</summary>
    public class t_bd_base_code : JalviNo.CalteNo.Entity.t_bd_base_code
    {
    }
}
