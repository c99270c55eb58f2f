/*
 * Looks up price, cost and consumable data for a batch of item numbers by running one stored
 * procedure per method and mapping the result rows onto DTOs. Each method joins the item numbers
 * with '|' into a single parameter and builds SqlParameters for the remaining codes. It then runs
 * an exec statement through Database.SqlQuery on the repository created in the constructor, and
 * materializes the rows with ToList inside a try block that rethrows. The methods share only that
 * repository, so they can be called in any order and keep no state between calls.
 */
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace JalviNo.CalteNo.Domain.Common.Implement
{
    public class PriceService : IPriceService
    {
        /// <summary>
        /// Repository whose Database runs every query below; one instance is created per
        /// PriceService and reused for all of its calls.
        /// </summary>
        EvmetorRepository _rep;
        public PriceService()
        {
            _rep = new EvmetorRepository();
        }

        /// <summary>
        /// 获取零售价/会员价/最低售价
        /// </summary>
        /// <param name="itemNos"></param>
        /// <param name="toBranchNo"></param>
        /// <param name="fromBranchNo"></param>
        /// <param name="loginBranchNo"></param>
        /// <returns></returns>
        public List<PriceDTO> GetSchemePriceList(List<string> itemNos, string toBranchNo, string fromBranchNo, string loginBranchNo)
        {
            // This starting value is always replaced on success, and on failure the exception
            // leaves the method, so callers never receive this empty list.
            List<PriceDTO> t_prices = new List<PriceDTO>();
            SqlParameter[] parms = new SqlParameter[4];
            // Passes the whole batch as one string, e.g. ["1001","1002"] becomes "1001|1002". An
            // empty list yields an empty string, and a null list makes string.Join throw
            // ArgumentNullException before any query runs.
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemNos", item);
            parms[1] = new SqlParameter("@toBranchNo", toBranchNo);
            parms[2] = new SqlParameter("@fromBranchNo", fromBranchNo);
            parms[3] = new SqlParameter("@loginBranchNo", loginBranchNo);
            // The exec arguments are positional, so their order here must match the procedure's
            // parameter order; the SqlParameter names only bind values into this batch.
            // string.Format has no placeholders here and returns the text unchanged.
            string strSql = string.Format(@"exec dbo.pr_get_scheme_price_list @itemNos,@toBranchNo,@fromBranchNo,@loginBranchNo");
            try
            {
                // SqlQuery is deferred; ToList runs the procedure inside the try and maps each
                // result column onto the PriceDTO property of the same name.
                t_prices = _rep.Database.SqlQuery<PriceDTO>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                // Any database or mapping error propagates to the caller with nothing logged or
                // swallowed; every method below follows the same pattern.
                throw ex;
            }
            return t_prices;
        }

        /// <summary>
        /// 获取零售价/会员价/最低售价（新）
        /// </summary>
        /// <param name="itemNos"></param>
        /// <param name="toBranchNo"></param>
        /// <param name="fromBranchNo"></param>
        /// <param name="loginBranchNo"></param>
        /// <returns></returns>
        public List<PriceDTO> GetSchemePriceListNew(List<string> itemNos, string toBranchNo, string fromBranchNo, string loginBranchNo)
        {
            List<PriceDTO> t_prices = new List<PriceDTO>();
            SqlParameter[] parms = new SqlParameter[4];
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemNos", item);
            parms[1] = new SqlParameter("@toBranchNo", toBranchNo);
            parms[2] = new SqlParameter("@fromBranchNo", fromBranchNo);
            parms[3] = new SqlParameter("@loginBranchNo", loginBranchNo);
            // Same inputs, parameters and result shape as GetSchemePriceList; only the procedure
            // that is called differs.
            string strSql = string.Format(@"exec dbo.pr_get_scheme_price_list_new @itemNos,@toBranchNo,@fromBranchNo,@loginBranchNo");
            try
            {
                t_prices = _rep.Database.SqlQuery<PriceDTO>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t_prices;
        }

        /// <summary>
        /// 获取进货价 (返回的列名转成小写)
        /// </summary>
        /// <param name="itemNos"></param>
        /// <param name="supplyNo"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public List<PriceDTO> GetValidPriceList(List<string> itemNos, string supplyNo, string branchNo)
        {
            List<PriceDTO> t_prices = new List<PriceDTO>();
            SqlParameter[] parms = new SqlParameter[3];
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemno_list", item);
            // Trim strips surrounding spaces from the supplier and branch codes. A null supplyNo
            // or branchNo throws NullReferenceException here, whereas the scheme-price methods
            // pass their codes as given.
            parms[1] = new SqlParameter("@supcust_no", supplyNo.Trim());
            parms[2] = new SqlParameter("@branch_no", branchNo.Trim());

            string strSql = string.Format(@"exec dbo.pr_get_valid_price_list @itemno_list,@supcust_no,@branch_no");
            try
            {
                t_prices = _rep.Database.SqlQuery<PriceDTO>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t_prices;
        }

        /// <summary>
        /// 获取批发价
        /// </summary>
        /// <param name="itemNos"></param>
        /// <param name="supplyNo"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public List<PriceDTON> GetPFPriceList(List<string> itemNos, string supplyNo, string branchNo)
        {
            List<PriceDTON> t_prices = new List<PriceDTON>();
            SqlParameter[] parms = new SqlParameter[3];
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemno_list", item);
            parms[1] = new SqlParameter("@branch_no", branchNo.Trim());
            parms[2] = new SqlParameter("@supcust_no", supplyNo.Trim());

            // This procedure takes branch before supplier, the reverse of pr_get_valid_price_list,
            // so @branch_no is listed second; swapping them would send each code to the wrong
            // position.
            string strSql = string.Format(@"exec dbo.pr_get_pf_price @itemno_list,@branch_no,@supcust_no");
            try
            {
                // Rows map onto PriceDTON rather than PriceDTO, so this result binds to a separate
                // DTO type from the other price queries.
                t_prices = _rep.Database.SqlQuery<PriceDTON>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t_prices;
        }

        /// <summary>
        /// 获取基础售价 (返回的列名转成小写)
        /// </summary>
        /// <param name="itemNos"></param>
        /// <param name="customerNo"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public List<PriceDTO> GetBasePriceList(List<string> itemNos, string customerNo, string branchNo)
        {
            List<PriceDTO> t_prices = new List<PriceDTO>();
            SqlParameter[] parms = new SqlParameter[3];
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemno_list", item);
            // customerNo is bound to @supcust_no, and neither it nor branchNo is trimmed, unlike
            // in GetValidPriceList.
            parms[1] = new SqlParameter("@supcust_no", customerNo);
            parms[2] = new SqlParameter("@branch_no", branchNo);

            string strSql = string.Format(@"exec dbo.pr_get_base_price_list @itemno_list,@supcust_no,@branch_no");
            try
            {
                t_prices = _rep.Database.SqlQuery<PriceDTO>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t_prices;
        }

        public List<PriceDTO> GetItemPriceBase(List<string> itemNos,string branchNo,string accLevel)
        {
            List<PriceDTO> t_prices = new List<PriceDTO>();
            SqlParameter[] parms = new SqlParameter[3];
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemno_list", item);
            parms[1] = new SqlParameter("@branch_no", branchNo);
            // accLevel is the third positional argument, after the joined items and the branch.
            parms[2] = new SqlParameter("@acc_level", accLevel);

            string strSql = string.Format(@"exec dbo.pr_get_item_price_base_list @itemno_list,@branch_no,@acc_level");
            try
            {
                t_prices = _rep.Database.SqlQuery<PriceDTO>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t_prices; 
        }

        /// <summary>
        /// 获取分店品种的平均成本价 (返回的列名转成小写)2017-11-10 仅限获取自定义编辑界面成本价使用
        /// </summary>
        /// <param name="itemNos"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public List<PriceDTO> GetAvgCost(List<string> itemNos, string branchNo)
        {
            List<PriceDTO> t_prices = new List<PriceDTO>();
            SqlParameter[] parms = new SqlParameter[2];
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemno_list", item);
            parms[1] = new SqlParameter("@branch_no", branchNo);
            string strSql = string.Format(@"exec dbo.pr_get_avg_cost_list @itemno_list,@branch_no");
            try
            {
                t_prices = _rep.Database.SqlQuery<PriceDTO>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t_prices;
        }

        /// <summary>
        /// 获取平均价 (返回的列名转成小写) 正常范式界面成本价使用
        /// </summary>
        /// <param name="itemNos"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public List<PriceDTO> GetAvgCost2(List<string> itemNos, string branchNo)
        {
            List<PriceDTO> t_prices = new List<PriceDTO>();
            SqlParameter[] parms = new SqlParameter[2];
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemno_list", item);
            parms[1] = new SqlParameter("@branch_no", branchNo);
            // Same inputs and parameters as GetAvgCost; only the procedure name differs, so the
            // two can return different cost figures for the same items.
            string strSql = string.Format(@"exec dbo.pr_get_avg_cost_list2 @itemno_list,@branch_no");
            try
            {
                t_prices = _rep.Database.SqlQuery<PriceDTO>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t_prices;
        }
        /// <summary>
        /// 商品耗材
        /// </summary>
        /// <param name="itemNos"></param>
        /// <returns></returns>
        public List<ProCodeDTO> GetProcodeName(List<string> itemNos)
        {
            List<ProCodeDTO> t_prices = new List<ProCodeDTO>();
            SqlParameter[] parms = new SqlParameter[1];
            string item = string.Join("|", itemNos);
            parms[0] = new SqlParameter("@itemno_list", item);
            string strSql = string.Format(@"exec dbo.pr_get_item_procode @itemno_list");

            try
            {
                // Only the joined item numbers are sent, and rows map onto ProCodeDTO instead of a
                // price DTO.
                t_prices = _rep.Database.SqlQuery<ProCodeDTO>(strSql, parms).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return t_prices;

        }
    }


}
