/*
 * Declares one method that produces a sheet number for a sheet type and branch.
 */
namespace JalviNo.CalteNo.Domain.Common.Contract
{
    public interface ISheetNoService
    {
        string GetSheetNo(string sheetType, string branchNo);
    }
}
