/*
 * Adds, updates, removes, finds and searches beauticians, opening a repository per call. Add and
 * Update share Save, which checks the input, loads the row by its trimmed number and then writes
 * the fields. Find and Search pass rows through ToDTO, so what they return carries status as text.
 * Save, by contrast, writes status from the DTO unchanged.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.CL
{
    /// <summary>
    /// 美容师档案: status is stored as "0" (启用) or "1" (停用).
    /// </summary>
    public class BeauticianInfoDTO
    {
        public string beautician_no { get; set; }
        public string beautician_name { get; set; }
        public string type_no { get; set; }
        public string branch_no { get; set; }
        public string status { get; set; }
        public string memo { get; set; }
    }

    /// <summary>
    /// 美容师档案服务 (t_cl_beautician_info). What it answers shows status as its text (启用/停用).
    /// </summary>
    public class BeauticianInfoAppService : BaseAppService
    {
        public Result Add(BeauticianInfoDTO dto)
        {
            return Save(dto, true);
        }

        public Result Update(BeauticianInfoDTO dto)
        {
            return Save(dto, false);
        }

        private Result Save(BeauticianInfoDTO dto, bool isAdd)
        {
            // The number is trimmed before the key lookup, so " 001" and "001" are the same
            // beautician; the checks stop at the first missing field.
            string no = (dto.beautician_no ?? string.Empty).Trim();
            if (no.Length == 0)
                return Result.Fail("美容师编号不能为空！");
            if (string.IsNullOrWhiteSpace(dto.beautician_name))
                return Result.Fail("美容师姓名不能为空！");
            if (string.IsNullOrWhiteSpace(dto.type_no))
                return Result.Fail("请选择美容师类型！");
            using (var repository = CreateRepository())
            {
                t_cl_beautician_info entity = repository.t_cl_beautician_info.Find(no);
                // Add fails on an existing number and Update on a missing one, with nothing saved.
                if (isAdd && entity != null)
                    return Result.Fail("美容师编号[" + no + "]已存在！");
                if (!isAdd && entity == null)
                    return Result.Fail("美容师编号[" + no + "]不存在！");
                if (isAdd)
                {
                    entity = new t_cl_beautician_info { beautician_no = no };
                    repository.t_cl_beautician_info.Add(entity);
                }
                // Name and type are trimmed, branch_no and status are stored exactly as given, and
                // a null memo becomes the empty string.
                entity.beautician_name = dto.beautician_name.Trim();
                entity.type_no = dto.type_no.Trim();
                entity.branch_no = dto.branch_no;
                entity.status = dto.status;
                entity.memo = dto.memo ?? string.Empty;
                repository.SaveChanges();
            }
            return Result.Success("保存成功！");
        }

        public Result Remove(string beauticianNo)
        {
            using (var repository = CreateRepository())
            {
                // Looked up by the trimmed number, while the message quotes the input as given.
                t_cl_beautician_info entity = repository.t_cl_beautician_info.Find((beauticianNo ?? string.Empty).Trim());
                if (entity == null)
                    return Result.Fail("美容师编号[" + beauticianNo + "]不存在！");
                repository.t_cl_beautician_info.Remove(entity);
                repository.SaveChanges();
            }
            return Result.Success("删除成功！");
        }

        public Result<BeauticianInfoDTO> Find(string beauticianNo)
        {
            var result = new Result<BeauticianInfoDTO>();
            using (var repository = CreateRepository())
            {
                result.Data = ToDTO(repository.t_cl_beautician_info.Find((beauticianNo ?? string.Empty).Trim()));
            }
            if (result.Data == null)
                result.SetSysError("美容师编号[" + beauticianNo + "]不存在！");
            return result;
        }

        /// <summary>
        /// The beauticians of a type and the types under it (all with an empty typeNo) whose number or
        /// name contains query, by number; one page unless the pager ignores paging.
        /// </summary>
        public Result<ListPage<BeauticianInfoDTO>> Search(string typeNo, string query, GridPager pager)
        {
            typeNo = (typeNo ?? string.Empty).Trim();
            query = (query ?? string.Empty).Trim();
            List<BeauticianInfoDTO> all;
            using (var repository = CreateRepository())
            {
                // The whole table is read, then filtered in memory; an empty typeNo matches every
                // row, and typeNo "01" also matches type "0101"; number and name match as
                // case-sensitive substrings.
                all = repository.t_cl_beautician_info.AsNoTracking().ToList()
                    .Where(b => (b.type_no ?? "").Trim().StartsWith(typeNo))
                    .Where(b => query.Length == 0 || (b.beautician_no ?? "").Contains(query) || (b.beautician_name ?? "").Contains(query))
                    .OrderBy(b => b.beautician_no).Select(ToDTO).ToList();
            }
            // The total handed to ListPage is every match, not the size of the page.
            var rows = pager.IgoredPager ? all : Page(all, pager.Page, pager.Rows);
            return new Result<ListPage<BeauticianInfoDTO>> { Data = new ListPage<BeauticianInfoDTO>(rows, pager, all.Count) };
        }

        private static BeauticianInfoDTO ToDTO(t_cl_beautician_info entity)
        {
            BeauticianInfoDTO dto = Map<BeauticianInfoDTO>(entity);
            // Only a trimmed "0" reads as 启用; any other value, empty or null included, reads as
            // 停用.
            if (dto != null)
                dto.status = (dto.status ?? "").Trim() == "0" ? "启用" : "停用";
            return dto;
        }
    }
}
