/*
 * Validates t_pc_price_flow_master sheets with their detail rows by handing each save and approve
 * check to BaseSheetValidator unchanged. It accepts batch input without checks. It also fetches
 * current branch prices for a list of items with one parameterized query against
 * t_pc_branch_price, using the validator's own repository.
 */
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;

using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace JalviNo.CalteNo.Domain.Bas.Implement
{
    public class PXValidator : BaseSheetValidator<t_pc_price_flow_master, t_pc_price_flow_detail>, IPXValidator
    {
        private EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// Ignores its arguments, leaves err untouched and returns true.
        /// </summary>
        public bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            return true;
        }

        public override bool ValidateBeforeNewSave(t_pc_price_flow_master master, IList<t_pc_price_flow_detail> details, ref string err, FocusHelper focus)
        {
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        public override bool ValidateBeforeUpdateSave(t_pc_price_flow_master master, IList<t_pc_price_flow_detail> details, IList<t_pc_price_flow_detail> addedDetails, IList<t_pc_price_flow_detail> updatedDetails, IList<t_pc_price_flow_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);

        }

        public override bool ValidateBeforeApprove(t_pc_price_flow_master master, IList<t_pc_price_flow_detail> details, ref string err, FocusHelper focuse)
        {
            return base.ValidateBeforeApprove(master, details, ref err, focuse);
        }

        /// <summary>
        /// 获取明细单计算价格
        /// </summary>
        public List<PXPriceDTO> GetPXPriceList(List<string> itemNos, string branchNo)
        {
            List<PXPriceDTO> list = new List<PXPriceDTO>();
            List<SqlParameter> sqlparams = new List<SqlParameter>();
            sqlparams.Add(new SqlParameter("@branch_no", branchNo));
            List<string> _itemParams = new List<string>();
            // Each item number gets its own parameter, so no value is spliced into the SQL text;
            // for ["A","B"] the list becomes "@item_no0,@item_no1". A null entry is sent as an
            // empty string.
            for (int i = 0; i < itemNos.Count; i++)
            {
                _itemParams.Add("@item_no" + i);
                sqlparams.Add(new SqlParameter("@item_no" + i, (object)itemNos[i] ?? string.Empty));
            }
            // An empty itemNos yields "in ()", which SQL Server rejects, so the query throws. One
            // call is also bounded by SQL Server's limit of 2100 parameters per command, including
            // the branch parameter.
            string _itemNostr = string.Join(",", _itemParams);
            string _findSql = @"select branch_no,item_no,price,base_price,sale_price,vip_price,scheme_price,vip_price2,vip_price3,vip_price4,vip_price5,base_price1,base_price2,base_price3,base_price4,base_price5,base_price6,base_price7,base_price8,cost_price
                        from t_pc_branch_price where branch_no = @branch_no and item_no in (" + _itemNostr.ToString() + ")";

            try
            {
                // Columns map to PXPriceDTO properties by name, and items with no row for the
                // branch are absent from the result.
                list = this._rep.Database.SqlQuery<PXPriceDTO>(_findSql, sqlparams.ToArray()).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }
    }
}
