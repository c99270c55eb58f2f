namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 在线连接: the operator-stop page holds one; the online list and the forced logout are RptQueryBll's
    /// (t_sys_connection).
    /// </summary>
    public class SYSConnectionBll
    {
    }
}
