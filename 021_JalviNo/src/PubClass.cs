/// <summary>
/// The pages' PubClass: the business library's (settings, operator log, sheet numbers, prices, formats, DESDecrypt).
/// </summary>
public class PubClass : EVMETOR.ISHOP4.BLL.PubClass
{
}
