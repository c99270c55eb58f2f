using System.Collections.Generic;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// The main form as its presenter sees it: the template list and the chosen template.
    /// </summary>
    public interface IMainForm
    {
        void SetPrintStyleList(List<string> styleNames);
        void SetRepeater(iShopFsMini.Printe.Repeater repeater);
    }
}
