namespace JalviNo.CalteNo.PosUpdate
{
    /// <summary>
    /// FrmMain keeps one of these but the updater reads no database, so nothing more is used.
    /// </summary>
    public class DbHelper
    {
    }
}
