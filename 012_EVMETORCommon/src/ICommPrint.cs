namespace EVMETOR.Common
{
    /// <summary>
    /// 打印: a sheet or report page that prints the model the sheet master page hands it.
    /// </summary>
    public interface ICommPrint
    {
        void PrintSheet(object printModel);
    }
}
