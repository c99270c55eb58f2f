/*
 * Names five page kinds, numbered zero to four in declaration order.
 */
namespace JalviNo.CalteNo.Common
{
    public enum PageType
    {
        RowNumber,
        FetchNext,
        Row2Row,
        OracleRowNumber,
        Search
    }


}
