/*
 * Applies a whole-order discount plan to sale lines in place. ExecResultDA skips lines by sell
 * way, gift status, special-price preference, the plan's exclude and only item lists and its range
 * filter, then writes the discounted amount onto each remaining line through PromotionHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PubConsole
{
    /// <summary>
    /// 后台处理业务运算->整体折扣
    /// </summary>
    public class PromoteForDA
    {
        /// <summary>
        /// Its SParam switches decide whether special-price lines take part and which price the
        /// discount is based on.
        /// </summary>
        private SpContext spCont = SpContext.GetMcContext();
        public PromoteForDA() { }

        /// <summary>
        /// The lines in the list are changed in place; the method returns true for every input.
        /// </summary>
        public bool ExecResultDA(List<t_rm_saleflow> listSaleFlow, t_rm_plan_master master)
        {
            decimal SaleA = 0m;

            foreach (t_rm_saleflow pp in listSaleFlow)
            {
                if (pp.sell_way == "C" || pp.sell_way == "B")
                {
                    continue;
                }
                //赠品不参与折扣
                if (pp.is_sale_gift)
                {
                    continue;
                }


                // If special prices may not join, a preferred line already selling below its
                // source price keeps that price.
                if (!spCont.SParam.IsSpePriceJoinFull)
                {
                    //专柜价优先,实际价小于专柜价的商品不参与优惠
                    if (pp.sale_price < pp.source_price && pp.IsPrefer)
                    {
                        continue;
                    }

                }
                //后台排除服务项目
                if (master.ExtItems.Count > 0 && master.ExtItems.Contains(pp.item_no.Trim()))
                {
                    continue;
                }
                // A non-empty only-list limits the plan to those trimmed item numbers.
                if (master.OnlItems.Count > 0 && !(master.OnlItems.Contains(pp.item_no.Trim())))
                {
                    continue;
                }


                if (!pp.promote_flag.Equals("N"))
                {
                    if (master.range_flag == "A")
                    {
                        //DONOTHING

                    }
                    else if (master.range_flag == "B")
                    {
                        if (!pp.item_brand.ToUpper().StartsWith(master.Buy_Item.ToUpper()))
                        {
                            continue;
                        }

                    }
                    else if (master.range_flag == "C")
                    {
                        if (!pp.item_clsno.ToUpper().StartsWith(master.Buy_Item.ToUpper()))
                        {
                            continue;
                        }

                    }
                    else if (master.range_flag == "I")
                    {
                        if (!pp.item_no.Trim().ToUpper().Equals(master.Buy_Item.ToUpper()))
                        {
                            continue;

                        }
                    }

                    #region--计算金额
                    // Example: with source 100, sale 90 and Result_Price 0.8, this gives 80 from
                    // the source price or 72 from the sale price.
                    if ((master.pub_flag && spCont.SParam.IsPromotionSourceCx)
                        ||
                         (!master.pub_flag && master.orgi_compute))//前台不自行计算
                    {
                        SaleA = pp.source_price * master.Result_Price;
                    }
                    else
                    {
                        SaleA = pp.sale_price * master.Result_Price;

                    }
                    #endregion--计算金额
                    PromotionHelper.SetResultToSaleflow(pp, SaleA, master.plan_no);
                    pp.spec_flag = "dm";

                }

            }
            return true;

        }

    }
}
