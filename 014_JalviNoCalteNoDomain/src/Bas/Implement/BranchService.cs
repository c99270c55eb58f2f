/*
 * Answers branch lookups against the EvmetorRepository tables t_bd_branch_info and
 * t_im_branch_stock: finding a branch row by number, testing flags on a loaded row, and summing an
 * item's stock. Several methods cut the branch number to its first four characters before
 * matching, so a longer number is checked against its four-character parent row. Trade type codes
 * "1", "2", "5" and "6" pick out branch kinds, and an IsClose of "1" marks a closed branch. All
 * queries of one service object go through the single repository it creates.
 */
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalviNo.CalteNo.Domain.Bas.Implement
{
    public class BranchService : IBranchService
    {
        /// <summary>
        /// Created with the service, so every query of one instance shares this repository.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        public t_bd_branch_info GetBranch(string branchNo)
        {
            // Blank or whitespace-only numbers return null without querying.
            if (string.IsNullOrEmpty(branchNo.Trim()))
            {
                return null;
            }
            // Only rows with trade type "5" or "6" match, so an existing branch of another kind
            // still yields null.
            return _rep.t_bd_branch_info.Where(x => (x.branch_no == branchNo.Trim()) && (x.trade_type == "5" || x.trade_type == "6")).FirstOrDefault();
        }

        public t_bd_branch_info GetBranchInfo(string branchNo)
        {
            if (string.IsNullOrEmpty(branchNo.Trim()))
            {
                return null;
            }
            // Unlike GetBranch, a row of any trade type matches.
            return _rep.t_bd_branch_info.Where(x => (x.branch_no == branchNo.Trim())).FirstOrDefault();
        }
        public bool CheckIsClose(t_bd_branch_info info)
        {
            // Only the exact string "1" counts as closed; any other value, including null, reads
            // as open.
            if (info.IsClose == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 是否样板门店
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool CheckIsSampleBranch(t_bd_branch_info info)
        {
            // Trade type "6" is one of the two types GetBranch accepts, the other being "5".
            if (info.trade_type=="6")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public t_bd_branch_info GetOnlyBranch(string branchNo, int subLength = 4)
        {
            if (string.IsNullOrEmpty(branchNo.Trim()))
            {
                return null;
            }
            // The trimmed number is cut to its first subLength characters, so "00120305" with the
            // default 4 looks up "0012"; a trimmed number shorter than subLength makes Substring
            // throw.
            return _rep.t_bd_branch_info.Where(x => (x.branch_no == branchNo.Trim().Substring(0, subLength))).FirstOrDefault();
        }

        /// <summary>
        /// 根据商品编码和门店编码查询门店是否有库存
        /// </summary>
        /// <param name="itemNo"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public decimal? GetBranchStock(string itemNo, string branchNo)
        {
            // A number longer than four characters sums stock over every stock row whose number
            // starts with it and is itself longer than four characters, e.g. "00120" covers
            // "001201" and "001202".
            if (branchNo.Length > 4)
            {
                var stockList = _rep.t_im_branch_stock.Where(p => p.item_no == itemNo && p.branch_no.Length > 4 && p.branch_no.StartsWith(branchNo));
                if (stockList.Any())
                {
                    return stockList.Sum(p => p.stock_qty);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                //是否是大区门店的库存
                var tpbInfo = _rep.t_im_branch_stock.Join(_rep.t_bd_branch_info, tib => tib.branch_no, tbi => tbi.branch_no, (tib, tbi) => new { tib, tbi })
                    .Where(x => x.tbi.trade_type == "5" && x.tib.branch_no.StartsWith(branchNo))
                    .GroupBy(i => i.tib.item_no).Select(gi=>new { item_no = gi.Key, stock_qty = gi.Sum(tgi => tgi.tib.stock_qty) })
                    .FirstOrDefault(tt => tt.item_no == itemNo);

                // tpbInfo holds itemNo's summed stock over joined rows whose branch has trade type
                // "5" and whose number starts with branchNo; with no such rows it is null and 0 is
                // returned.
                if (tpbInfo == null)
                {
                    return 0;
                }
                else
                {
                    return tpbInfo.stock_qty;
                }
            }
        }

        public string GetIsSupVisible(string branch_no)
        {
            // "0" is returned when the branch row is missing or its isSupVisible text is empty.
            string result = "0"; //  [1] = 全部可见没有隐藏，[2] = 是联盟可见，[3] = 区内可见
            var _bi = _rep.t_bd_branch_info.Where(e => e.branch_no == branch_no).FirstOrDefault();
            // isSupVisible is converted with ToString, so the empty check tests its text form.
            if (_bi != null && !string.IsNullOrEmpty(_bi.isSupVisible.ToString()))
            {
                result = _bi.isSupVisible.ToString().Trim();
            }
            return result;
        }

        public List<t_bd_branch_info> GetBranchNoByTradeTypes(string branchNo, string tradeTypes)
        {
            if (string.IsNullOrEmpty(branchNo.Trim()))
            {
                return null;
            }
            // Only the row for the first four characters is kept; tradeTypes is searched as text,
            // so "56" accepts types "5" and "6".
            var result = _rep.t_bd_branch_info.Where(x => (x.branch_no == branchNo.Trim().Substring(0, 4)));
            if (!string.IsNullOrEmpty(tradeTypes))
            {
                result = result.Where(x => tradeTypes.Contains(x.trade_type));
            }
            return result.ToList();
        }
        /// <summary>
        /// 能否加入联盟
        /// </summary>
        /// <param name="branch_header"></param>
        /// <returns></returns>
        public bool IsBranchLeague(string branch_no, string branch_header)
        {
            //判断门店类型
            var branchInfo = _rep.t_bd_branch_info.Where(x => x.branch_no == branch_no.Substring(0, 4)).FirstOrDefault();
            // The four-character parent row decides first: trade type "1" allows joining at once.
            if(branchInfo.trade_type== "1")
            {
                //只判断机构门店是否能加入联盟
                return true;
            }
            //获取大区门店信息
            branchInfo = _rep.t_bd_branch_info.Where(x => x.branch_no == branch_header).FirstOrDefault();
            // Otherwise the answer rests on whether the branch_header row has trade type "1".
            if (branchInfo.trade_type == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 是否存在且有效的门店
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public bool IsExisits(string branchNo)
        {
            // True when exactly one open row has the four-character number; SingleOrDefault throws
            // if two or more match.
            return _rep.t_bd_branch_info.Where(x => x.IsClose != "1" && x.branch_no == branchNo.Trim().Substring(0,4)).SingleOrDefault() != null ? true : false;
        }
        /// <summary>
        /// 是否集团
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public bool IsExisitsCenter(string branchNo)
        {
            // Same test as IsExisits, but requiring trade type "2" instead of an open flag.
            return _rep.t_bd_branch_info.Where(x => x.trade_type=="2" && x.branch_no == branchNo.Trim().Substring(0, 4)).SingleOrDefault() != null ? true : false;
        }
        /// <summary>
        /// 地区级门店允许开启会员功能
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public bool IsExistsAreaVipType(string branchNo)
        {
            bool result = false;
            // The self-join pairs rows a with rows b whose class number starts with a's
            // branch_clsno; true when branchNo is such a b, so some branch's class number equals
            // the first two characters of branchNo's class number.
            var branchInfo = _rep.t_bd_branch_info.Join(_rep.t_bd_branch_info, a => a.branch_clsno, b => b.branch_clsno.Substring(0, 2), (a, b) => new { a, b }).
                Where(p => p.b.branch_no != null && p.b.branch_no == branchNo).Select(u=> new { u.b.branch_no});
            if (branchInfo.Any())
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 判断门店是否是会员体验店
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public string IsVipOnly(string branchNo)
        {
            // Only four-character numbers match, read without change tracking; a missing row or
            // blank value becomes "0".
            string vipOnly = _rep.t_bd_branch_info.AsNoTracking().Where(p => p.branch_no == branchNo && p.branch_no.Length == 4).Select(p => p.IsVipOnly).FirstOrDefault();
            if (string.IsNullOrWhiteSpace(vipOnly))
            {
                return "0";
            }
            return vipOnly;
        }
    }
}
