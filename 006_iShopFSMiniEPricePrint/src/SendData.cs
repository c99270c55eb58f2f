using System.Data;

namespace iShopFSMini.EPricePrint
{
    public class SendData
    {
        /// <summary>
        /// 选择商品回传: the chosen item rows; eliminate skips items already in the list.
        /// </summary>
        public delegate void SelectItemBack(DataRow[] rows, bool eliminate);
    }
}
