namespace EVMETOR.Common
{
    /// <summary>
    /// 单据页: what the sheet master pages ask of the sheet page they hold: to show a state, and to check the
    /// sheet before it is saved (with the message to show when it may not be).
    /// </summary>
    public interface ISheetPage
    {
        void ControlState(SheetState status);

        bool CheckBeforeUpdate(SheetState status, out string alterMessage);
    }
}
