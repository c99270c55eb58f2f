/*
 * Declares an existence check and a by-id lookup for t_bd_item_info records.
 */
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Bas.Contract
{
    public interface IItemInfoService
    {

        bool IsExisits(string item_no);

        t_bd_item_info GetItemInfoById(string item_no);
    }
}
