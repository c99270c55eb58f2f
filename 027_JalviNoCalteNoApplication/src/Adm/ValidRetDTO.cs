namespace JalviNo.CalteNo.Application.Adm
{
    /// <summary>
    /// 登录验证结果: statu 1 logged in, 0 refused with message.
    /// </summary>
    public class ValidRetDTO
    {
        public int statu { get; set; }
        public string message { get; set; }
    }
}
