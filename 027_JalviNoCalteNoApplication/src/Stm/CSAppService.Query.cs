using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Stm
{
    public partial class ItemBarcodeDTO
    {
        public string item_no { get; set; }
        public string item_barcode { get; set; }
    }

    public partial class BranchAreaDTO
    {
        public string id { get; set; }
        public string name { get; set; }
        public string pid { get; set; }
    }

    public partial class CSAppService
    {
        private static string Param(Dictionary<string, object> dic, string key)
        {
            object value;
            return dic != null && dic.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }

        /// <summary>查询天数范围 (t_sys_system Query_Day)</summary>
        public int QueryDayRange
        {
            get { return new SysSettingService().SheetQueryDayRange(); }
        }

        /// <summary>钉销账插件 (t_sys_system dx_flag = 1)</summary>
        public bool DxFlag
        {
            get { return new SysSettingService().IsDxFunctionOn(); }
        }

        public List<BranchDTO> QueryBranches(bool isArea, string areaNo, Dictionary<string, object> queryParams, int? page, int? rows, out int total)
        {
            return QueryBranchDTOs(null, Param(queryParams, "clsNo"), Param(queryParams, "tradeType"), Param(queryParams, "filterTradeType"),
                Param(queryParams, "query"), page, rows, out total);
        }

        public List<BranchDTO> QueryBranchById(string id, bool isArea, string areaNo, Dictionary<string, object> queryParams)
        {
            int total;
            return QueryBranches(isArea, areaNo, queryParams, null, null, out total).Where(b => b.id == id).ToList();
        }

        /// <summary>
        /// 门店区域树: the areas (t_bd_branch_area) under queryParams["pid"] (top level when empty).
        /// </summary>
        public List<BranchAreaDTO> QueryBranchAreas(bool isArea, string areaNo, Dictionary<string, object> queryParams, int? page, int? rows, ref int count)
        {
            string pid = Param(queryParams, "pid") ?? "";
            using (var repository = CreateRepository())
            {
                List<BranchAreaDTO> list = repository.t_bd_branch_area.AsNoTracking().ToList()
                    .Where(a => (a.branch_cls_parent ?? "") == pid)
                    .OrderBy(a => a.branch_clsno)
                    .Select(a => new BranchAreaDTO { id = a.branch_clsno, name = a.branch_clsname, pid = a.branch_cls_parent }).ToList();
                count = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 批次库存 of an item (t_im_barcode_stock)
        /// </summary>
        public IEnumerable<t_im_barcode_stock> LoadBarcodeStock(string itemNo, Dictionary<string, object> queryParams, int? page, int? rows, ref int total)
        {
            using (var repository = CreateRepository())
            {
                List<t_im_barcode_stock> list = repository.Set<t_im_barcode_stock>().AsNoTracking().Where(s => s.item_no == itemNo).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        public List<object> QuerySheetNoList(string mode, string tradeType, string branchNo, string query, string operId, int? page, int? rows, out int total)
        {
            throw new NotImplementedException("CSAppService.QuerySheetNoList");
        }

        public void CompletePriceInfo(List<CSDetailDTO> details, string branchNo, Dictionary<string, object> queryParams, string operId, string curBranchNo)
        {
            throw new NotImplementedException("CSAppService.CompletePriceInfo");
        }

        public int GetItems(string branchNo, Dictionary<string, object> queryParams, string operId, string curBranchNo, ref CSItemDTO item, ref string msg)
        {
            throw new NotImplementedException("CSAppService.GetItems");
        }

        public int GetBarcodes(string branchNo, Dictionary<string, object> queryParams, string operId, string curBranchNo, ref ItemBarcodeDTO item, ref string msg)
        {
            throw new NotImplementedException("CSAppService.GetBarcodes");
        }

        public List<CSDetailDTO> ImportVoucherOrderDetails(string itemNo, string branchNo, string operId, string curBranchNo, int? page, int? rows, out int total)
        {
            throw new NotImplementedException("CSAppService.ImportVoucherOrderDetails");
        }

        public ReferenceInfoDTO LoadReferenceInfo(string itemNo, string branchNo, string stockNo, string operId, Dictionary<string, object> queryParams)
        {
            throw new NotImplementedException("CSAppService.LoadReferenceInfo");
        }
    }
}
