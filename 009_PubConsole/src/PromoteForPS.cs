/*
 * Applies a quantity-limited special price, marked with spec_flag "ps", to lines of the current
 * sale's item. ExecForPS takes the first item-range plan for that item and turns its card_limit
 * and Add_Qty_Money into a quota of units still allowed, using PromoteBll.GetSoldQty for units
 * already sold, and returns false when the quota is not positive. It then walks the item's lines
 * in order: lines inside the quota are priced whole, the line that crosses it is split, and ps
 * lines past it go back to the member price or a reset state. At most one split-off line is
 * appended, after the walk.
 */
using System.Collections.Generic;
using System;
using BPreDll;

namespace PubConsole
{
    /// <summary>
    /// 优惠促销_商品序列
    /// </summary>
    public class PromoteForPS
    {
        /// <summary>
        /// SpContext对象
        /// </summary>
        private SpContext spCont = SpContext.GetMcContext();

        /// <summary>
        /// 商品序列优惠促销方案反算判断
        /// 反算规则：
        /// 1 是负数，反算
        /// 2 是正数，正常
        /// 3 当同时有负数【退货】和正数【销售】时，负数【退货】要反算
        /// </summary>
        /// <param name="listSaleFlow">*销售单</param>
        /// <returns></returns>
        public bool ExecForPS(List<t_rm_saleflow> listSaleFlow,List<t_rm_plan_master> lstPlan, t_rm_saleflow curSale,string cardId)
        {
            // A current line marked N gets no PS price and false is returned.
            if (curSale.promote_flag.Equals("N"))
            {
                return false;
            }
            decimal salQty = 0;
            t_rm_saleflow saleMore = null;
            bool isZhengSale = false;
            bool isFanSale = false;

            #region 负数销售，返算逻辑
            foreach (var saleflow in listSaleFlow)
            {
                if (saleflow.sale_qnty > 0)
                {
                    isZhengSale = true;
                }
                else if (saleflow.sale_qnty < 0)
                {
                    isFanSale = true;
                }
            }

            bool isCalVeryBack = false;
            if (isZhengSale && isFanSale)
            {
                isCalVeryBack = true;
            }
            #endregion

            // 根据方案表中语句统计相关商品数量
            foreach (var saleflow in listSaleFlow)
            {
                if (saleflow.sell_way == "C") continue;
                if (!isCalVeryBack)
                {
                    if (saleflow.sell_way == "B")
                    {
                        continue;
                    }
                }
                if (saleflow.item_no.ToUpper().Equals(curSale.item_no.ToUpper()))
                {
                    salQty += saleflow.sale_qnty;
                }
            }

            t_rm_plan_master planMinMaster = lstPlan.Find(a => a.range_flag == "I" && a.Buy_Item.ToUpper() == curSale.item_no.ToUpper().Trim());
            if (planMinMaster == null) return false;
            // Card-based limits 1, 3, 4, 5 and 6 need a card id; without one nothing is priced.
            if ((planMinMaster.card_limit == "1" || planMinMaster.card_limit == "3" || planMinMaster.card_limit == "4"
                || planMinMaster.card_limit == "5" || planMinMaster.card_limit == "6") && string.IsNullOrEmpty(cardId))
            {
                return false;
            }
            // 999 is the quota that stays when no limit below changes it, such as an unknown
            // card_limit or an Add_Qty_Money that is not positive.
            decimal intRetQty = 999;
            decimal allQty = planMinMaster.Add_Qty_Money;
            decimal rowTotal = 0;
            // Limits 1, 3, 4 and 5 share one rule: quota = Add_Qty_Money minus the units
            // GetSoldQty reports for this card, plan and item, capped at 999. Example: limit 5
            // with 3 sold leaves 2.
            if (planMinMaster.card_limit == "1" && allQty > 0 && !string.IsNullOrEmpty(cardId))
            {
                // 会员累计限量
                PromoteBll promoteBll = new PromoteBll();
                rowTotal = promoteBll.GetSoldQty(planMinMaster.card_limit, planMinMaster.plan_no, cardId, curSale.item_no);
                allQty = allQty - rowTotal;
                if (allQty < intRetQty)
                {
                    intRetQty = allQty;
                }
            }
            // Limit 2 uses Add_Qty_Money as the whole quota without querying sales.
            if (planMinMaster.card_limit == "2" && allQty > 0)
            {
                // 全部累计限量
                intRetQty = allQty;
            }
            if (planMinMaster.card_limit == "3" && allQty > 0 && !string.IsNullOrEmpty(cardId))
            {
                // 会员每日限量
                PromoteBll promoteBll = new PromoteBll();
                rowTotal = promoteBll.GetSoldQty(planMinMaster.card_limit, planMinMaster.plan_no, cardId, curSale.item_no);
                allQty = allQty - rowTotal;
                if (allQty < intRetQty)
                {
                    intRetQty = allQty;
                }
            }
            if (planMinMaster.card_limit == "4" && allQty > 0 && !string.IsNullOrEmpty(cardId))
            {
                // 会员每周限量
                PromoteBll promoteBll = new PromoteBll();
                rowTotal = promoteBll.GetSoldQty(planMinMaster.card_limit, planMinMaster.plan_no, cardId, curSale.item_no);
                allQty = allQty - rowTotal;
                if (allQty < intRetQty)
                {
                    intRetQty = allQty;
                }
            }
            if (planMinMaster.card_limit == "5" && allQty > 0 && !string.IsNullOrEmpty(cardId))
            {
                // 会员每月限量
                PromoteBll promoteBll = new PromoteBll();
                rowTotal = promoteBll.GetSoldQty(planMinMaster.card_limit, planMinMaster.plan_no, cardId, curSale.item_no);
                allQty = allQty - rowTotal;
                if (allQty < intRetQty)
                {
                    intRetQty = allQty;
                }
            }
            if (planMinMaster.card_limit == "6" && allQty > 0 && !string.IsNullOrEmpty(cardId))
            {
                // 本次限量
                PromoteBll promoteBll = new PromoteBll();
                rowTotal = promoteBll.GetSoldQty(planMinMaster.card_limit, planMinMaster.plan_no, cardId, curSale.item_no);
                // Limit 6 does not shrink the quota: if one more than the sold count exceeds
                // Add_Qty_Money the quota becomes -1 and the method returns false; otherwise it
                // stays 999. Example: allowed 2 with 2 sold gives 3 > 2, so the item is blocked.
                if (++rowTotal > allQty)
                {
                    intRetQty = -1;
                }
            }
            // Limit 7 computes the quota like limits 1, 3, 4 and 5 but does not require a card id.
            if (planMinMaster.card_limit == "7" && allQty > 0)
            {
                // 会员等级限量
                PromoteBll promoteBll = new PromoteBll();
                rowTotal = promoteBll.GetSoldQty(planMinMaster.card_limit, planMinMaster.plan_no, cardId, curSale.item_no);
                allQty = allQty - rowTotal;
                if (allQty < intRetQty)
                {
                    intRetQty = allQty;
                }
                // When this quota is used up, the item's existing ps lines are taken back: to the
                // member price when one is set and differs from the source price, otherwise
                // through ResetSaleflow with true. Cancelled lines are skipped, and returns (B)
                // too unless PosReturnTj is on.
                if (intRetQty <= 0)
                {
                    // 重置已经优惠的数据，非特价
                    foreach (var t_rm_saleflow in listSaleFlow)
                    {
                        if (t_rm_saleflow.sell_way == "C") continue;
                        if (!spCont.SParam.PosReturnTj)
                        {
                            if (t_rm_saleflow.sell_way == "B") continue;
                        }
                        if (t_rm_saleflow.item_no.ToUpper().Equals(curSale.item_no.ToUpper()))
                        {
                            if (t_rm_saleflow.spec_flag.ToLower() == "ps")
                            {
                                if (t_rm_saleflow.source_vip_price > 0 && t_rm_saleflow.source_vip_price != t_rm_saleflow.source_price)
                                {
                                    t_rm_saleflow.spec_flag = "pv";
                                    t_rm_saleflow.sale_price = t_rm_saleflow.source_vip_price;
                                    // sale_money is recomputed from the new price, e.g. 3 units at
                                    // 4.50 give 13.50.
                                    t_rm_saleflow.sale_money = t_rm_saleflow.sale_price * t_rm_saleflow.sale_qnty;
                                    t_rm_saleflow.plan_no = "";
                                }
                                else
                                {
                                    PromotionHelper.ResetSaleflow(t_rm_saleflow, true);
                                }
                            }
                        }
                    }
                }
            }
            if (intRetQty <= 0) return false;

            foreach (var saleflow in listSaleFlow)
            {
                if (saleflow.sell_way == "C") continue;
                // Returns (sell_way B) take part only when PosReturnTj is on.
                if (!spCont.SParam.PosReturnTj)
                {
                    if (saleflow.sell_way == "B") continue;
                }
                if (saleflow.item_no.ToUpper().Equals(curSale.item_no.ToUpper()))
                {
                    // This branch handles a line holding more units than the remaining quota.
                    if (saleflow.sale_qnty > intRetQty) //  单品数量大于优惠数量
                    {
                        // 优先级折扣大于原来折扣
                        if (planMinMaster.Result_Price < saleflow.sale_price && intRetQty > 0)
                        {
                            // 从新增加一行，保证原有的原销数量不变
                            saleMore = saleflow.Clone() as t_rm_saleflow;
                            // Split: the line keeps intRetQty units at the plan price and
                            // saleMore, with flow_id 0, carries the rest. Example: quota 2 and a
                            // line of 5 give 2 priced units and 3 in saleMore.
                            saleMore.flow_id = 0;
                            saleMore.sale_qnty = saleflow.sale_qnty - intRetQty;
                            saleflow.sale_qnty = intRetQty;
                            // 处理新增加的行
                            PromotionHelper.SetResultToSaleflow(saleflow, planMinMaster.Result_Price, planMinMaster.plan_no);
                            saleflow.spec_flag = "ps";
                            saleflow.dec_rate = planMinMaster.dec_rate;
                            // With the quota at 0 no later line can split, so saleMore is never
                            // replaced by a second split.
                            intRetQty = 0;
                        }
                        else if (saleflow.spec_flag != null && saleflow.spec_flag.ToLower() == "ps")
                        {
                            // 优惠数量大于0，续行
                            if (intRetQty > 0)
                            {
                                // 从新增加一行，保证原有的原销数量不变
                                saleMore = saleflow.Clone() as t_rm_saleflow;
                                saleMore.flow_id = 0;
                                saleMore.sale_qnty = saleflow.sale_qnty - intRetQty;
                                saleflow.sale_qnty = intRetQty;
                                // 处理新增加的行
                                PromotionHelper.SetResultToSaleflow(saleflow, planMinMaster.Result_Price, planMinMaster.plan_no);
                                saleflow.spec_flag = "ps";
                                saleflow.dec_rate = planMinMaster.dec_rate;

                                // 新增加的行有VIP价格--置vip价格状态
                                if (saleMore.source_vip_price > 0)
                                {
                                    // The rest of a ps line goes to the member price when the line
                                    // has one, otherwise it is reset; the final reset after the
                                    // loop still runs on it.
                                    saleMore.spec_flag = "pv";
                                    saleMore.sale_price = saleMore.source_vip_price;
                                    saleMore.sale_money = saleMore.sale_price * saleMore.sale_qnty;
                                    saleMore.plan_no = "";
                                }
                                else
                                {
                                    PromotionHelper.ResetSaleflow(saleMore, true);
                                }

                                intRetQty = 0;
                            }
                            else
                            {
                                // Quota already spent: a line still carrying ps loses it, moving
                                // to the member price when it has one or being reset.
                                if (saleflow.source_vip_price > 0)
                                {
                                    saleflow.spec_flag = "pv";
                                    saleflow.sale_price = saleflow.source_vip_price;
                                    saleflow.sale_money = saleflow.sale_price * saleflow.sale_qnty;
                                    saleflow.plan_no = "";
                                }
                                else
                                {
                                    PromotionHelper.ResetSaleflow(saleflow, true);
                                }
                            }
                        }
                    }
                    else // 优惠数量大于单品数量
                    {
                        // 优先级折扣大于原来折扣
                        if (planMinMaster.Result_Price < saleflow.sale_price)
                        {
                            // Lines within the quota are priced whole when the plan price is
                            // lower.
                            PromotionHelper.SetResultToSaleflow(saleflow, planMinMaster.Result_Price, planMinMaster.plan_no);
                            saleflow.spec_flag = "ps";
                            saleflow.dec_rate = planMinMaster.dec_rate;
                        }
                        // Only lines that end up with ps use quota, including lines priced earlier
                        // that were not repriced now. A return line (negative quantity) always
                        // lands in this branch, and once it is ps its negative quantity raises the
                        // remaining quota.
                        if (saleflow.spec_flag != null && saleflow.spec_flag.ToLower() == "ps")
                        {
                            intRetQty -= saleflow.sale_qnty;
                        }
                    }
                }
            }

            // The split-off remainder is reset with false and appended only after the loop, since
            // the list cannot change while it is being enumerated.
            if (saleMore != null)
            {
                // 新行需要参加所有优惠
                PromotionHelper.ResetSaleflow(saleMore, false);
                listSaleFlow.Add(saleMore);
            }

            return true;
        }
    }
}
