/*
 * Looks up one branch in t_bd_branch_info by its exact branch_no and copies its name, trade type,
 * address, phone and contact into a BranchInfoDTO.
 */
using System.Data.Entity;
using System.Linq;

namespace JalviNo.CalteNo.Application.Common
{
    public partial class BranchInfoDTO
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string TradeType { get; set; }
        public string Address { get; set; }
        public string Tel { get; set; }
        public string Man { get; set; }
    }

    public partial class BranchAppService
    {
        /// <summary>
        /// 门店信息 by number (t_bd_branch_info); an empty DTO (blank Id) when there is none.
        /// </summary>
        public BranchInfoDTO GetBranchInfo(string id)
        {
            using (var repository = CreateRepository())
            {
                // AsNoTracking reads the row without attaching it to the context, because it is
                // only copied into the DTO.
                var branch = repository.t_bd_branch_info.AsNoTracking().FirstOrDefault(b => b.branch_no == id);
                if (branch == null)
                {
                    // With no match the method returns a DTO with every property null instead of
                    // null itself, so callers can read it without a null check and recognise the
                    // miss by its Id.
                    return new BranchInfoDTO();
                }
                return new BranchInfoDTO
                {
                    Id = branch.branch_no,
                    Name = branch.branch_name,
                    TradeType = branch.trade_type,
                    Address = branch.address,
                    Tel = branch.branch_tel,
                    Man = branch.branch_man
                };
            }
        }
    }
}
