using EVMETOR.Common;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 单据: what the sheet pages (SheetDetailPage.Master) read of any sheet master model: its type
    /// (TransNO), number, temporary number while being edited, and the query filters. The masters derive
    /// from the entities, so this is an interface each of them implements.
    /// </summary>
    public interface SheetBase
    {
        string TransNO { get; set; }

        string SheetNo { get; set; }

        string TempSheetNo { get; set; }

        string CheckNo { get; set; }

        string StartDate { get; set; }

        string EndDate { get; set; }

        string SupcustNo { get; set; }

        string PriceFormat { get; set; }

        SheetState NowState { get; set; }
    }
}
