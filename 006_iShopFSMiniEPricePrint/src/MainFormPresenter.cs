using iShopFsMini.PrintDesign;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// Gives the main form the saved templates of its print type.
    /// </summary>
    public class MainFormPresenter
    {
        private readonly IMainForm view;

        public MainFormPresenter(IMainForm view)
        {
            this.view = view;
        }

        /// <summary>
        /// 模板列表: the names of the templates of the print type.
        /// </summary>
        public void GetPrintStyleList(PrintType printType)
        {
            view.SetPrintStyleList(Store.GetNames(printType));
        }

        /// <summary>
        /// 按名称取模板 for printing, preview or design.
        /// </summary>
        public void GetRepeaterByName(string name, PrintType printType)
        {
            view.SetRepeater(Store.Load(name, printType));
        }
    }
}
