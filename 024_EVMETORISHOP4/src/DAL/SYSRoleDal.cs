namespace EVMETOR.ISHOP4.DAL
{
    /// <summary>
    /// 角色数据: the store pickers hold one; the role queries themselves are SYSRoleBll's.
    /// </summary>
    public class SYSRoleDal
    {
    }
}
