/*
 * Applies group promotions to a sale list: a group fires only when each of its items is on the
 * sale in at least its required quantity. Both ExecResultPG overloads take each group through the
 * same steps: a pre-check over LstSameItemGp when NeedCheck is false, a count of how many whole
 * times the group fits (the smallest count over its items), and an allocation pass that marks that
 * many units per item as selected, splitting a line that holds more. Lines selected by one group
 * are skipped by every later group in the same call, so group order decides which group wins.
 * CheckVipusetime gates plan items that carry a member or daily limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PubConsole
{
    public class PromoteForPG
    {
        /// <summary>
        /// Context taken once per instance; CheckVipusetime reads the product id, branch number,
        /// database helper, wcf switch and server connection from its SParam.
        /// </summary>
        private SpContext spCont = SpContext.GetMcContext();

        /// <summary>
        /// Overload that leaves listSaleflow as it is: it works on a copy, and for every group that
        /// applies it adds to LstTempPromPG a PromPG_saleflow whose LstPromoteSaleFlow holds the
        /// working lines at that moment, so each entry also carries the effects of earlier groups.
        /// Split-off lines are added only to the working copy. cardId defaults to empty, which
        /// makes every plan item with a limit fail its check.
        /// </summary>
        public bool ExecResultPG(List<t_rm_saleflow> listSaleflow, List<t_rm_promotion_gp> lstPromotGP, List<PromPG_saleflow> LstTempPromPG,string cardId="")
        {
            //赋值一份listSaleflow
            List<t_rm_saleflow> tmpLstSaleflow = new List<t_rm_saleflow>();
            // The working list holds the results of Clone, and all later changes and added lines
            // go to it; listSaleflow itself is only read.
            foreach (var saleFlow in listSaleflow)
            {
                t_rm_saleflow saleflow = (t_rm_saleflow)saleFlow.Clone();
                tmpLstSaleflow.Add(saleflow);
            }

            foreach (t_rm_promotion_gp promotionGp in lstPromotGP)
            {
                // When NeedCheck is false the group is first screened on the items in
                // LstSameItemGp, which can be bought by more than one plan item: if any of them
                // has no open sale line, or its open quantity is below the sum of Buy_Qty_Money
                // over the plan items buying it, the group is skipped.
                if (!promotionGp.NeedCheck)
                {
                    decimal thesaleQty;
                    bool isThesamePlan = true;
                    foreach (var CheckItem in promotionGp.LstSameItemGp)
                    {
                        // Open lines here means trimmed item_no equal to the code (case-sensitive,
                        // unlike the later passes), sell_way not C, not yet selected and
                        // promote_flag not N. FindAll returns an empty list rather than null, so
                        // the Count test is the one that decides.
                        List<t_rm_saleflow> thesaleFlow = tmpLstSaleflow.FindAll(a => a.item_no.Trim() == CheckItem && a.sell_way != "C" && a.Is_Select == false && !a.promote_flag.Equals("N"));
                        if (thesaleFlow == null || thesaleFlow.Count == 0)
                        {
                            isThesamePlan = false;
                            break;
                        }
                        else
                        {
                            thesaleQty = thesaleFlow.Sum(a => a.sale_qnty);
                        }
                        decimal taskQty = 0;
                        // Example: two plan items both buying X with Buy_Qty_Money 2 and 1 give
                        // taskQty 3, so 2 open units of X skip the group.
                        List<t_rm_plan_master> lstSamePlan = promotionGp.LstPromoteItem.FindAll(a => a.Buy_Item == CheckItem);
                        if (lstSamePlan != null && lstSamePlan.Count > 0)
                        {
                            taskQty = lstSamePlan.Sum(a => a.Buy_Qty_Money);
                        }
                        if (taskQty > thesaleQty)
                        {
                            isThesamePlan = false;
                            break;
                        }
                    }
                    if (!isThesamePlan)
                    {
                        continue;
                    }
                }
                // nMaxQuantity is how many times the group can be applied; 0 means not at all, and
                // it also marks that no item has been counted yet.
                bool isAllSatisfy = true;
                int nMaxQuantity = 0;
                int nQuantity = 0;
                foreach (t_rm_plan_master planMaster in promotionGp.LstPromoteItem)//对promotion里的随便一个商品，资料进里计算总数量
                {
                    // Units of this plan item's product on open lines, compared case-insensitively
                    // after trimming.
                    decimal saleFlowCurQty = 0;
                    foreach (var saleFlow in tmpLstSaleflow)
                    {
                        if (saleFlow.sell_way == "C" || saleFlow.Is_Select == true)
                        {
                            continue;
                        }
                        // The limit checks sit inside the line loop, so they run once per open
                        // line; a failing check skips that line, and if it fails for every line
                        // the item counts 0 and the group is dropped.
                        if (planMaster.vip_limit > 0 && !CheckVipusetime(cardId, "0", planMaster.plan_no, planMaster.Buy_Item, planMaster.vip_limit)) continue;
                        if (planMaster.limit > 0 && !CheckVipusetime(cardId, "1", planMaster.plan_no, planMaster.Buy_Item, planMaster.limit)) continue;
                        if (saleFlow.item_no.Trim().ToUpper().Equals(planMaster.Buy_Item.ToUpper()))
                        {
                            // A matching line with promote_flag N blocks the whole group, not just
                            // that line.
                            if (saleFlow.promote_flag.Equals("N"))
                            {
                                isAllSatisfy = false;
                                break;
                            }
                            else
                            {
                                saleFlowCurQty += saleFlow.sale_qnty;
                            }
                        }
                    }
                    if (!isAllSatisfy)
                    {
                        nMaxQuantity = 0;
                        break;
                    }
                    // Whole applications for this item; the cast truncates. Example: 5 units with
                    // Buy_Qty_Money 2 give 2. Buy_Qty_Money must be non-zero here, as decimal
                    // division by zero throws.
                    nQuantity = (int)(saleFlowCurQty / planMaster.Buy_Qty_Money);
                    if (!promotionGp.NeedCheck)//相同商品的累加计算优惠次数
                    {
                        // For an item bought by several plan items the divisor is their summed
                        // requirement. Example: X needed 2 and 1 by two plan items with 7 units
                        // open gives 7 / 3 = 2, not 7 / 2.
                        if (promotionGp.LstSameItemGp.Exists(a => a.ToString() == planMaster.Buy_Item))
                        {
                            decimal taskNum = promotionGp.LstPromoteItem.FindAll(a => a.Buy_Item == planMaster.Buy_Item).Sum(a => a.Buy_Qty_Money);
                            nQuantity = (int)(saleFlowCurQty / taskNum);
                        }
                    }
                    // Any item that cannot be covered once drops the whole group.
                    if (nQuantity <= 0)
                    {
                        nMaxQuantity = 0;
                        break;
                    }
                    else
                    {
                        // Keeps the smallest count. Example: item A needs 2 with 5 open (2 times)
                        // and item B needs 1 with 3 open (3 times), so nMaxQuantity ends at 2.
                        if (nMaxQuantity == 0)
                        {
                            nMaxQuantity = nQuantity;
                        }
                        else if (nMaxQuantity > nQuantity)
                        {
                            nMaxQuantity = nQuantity;
                        }
                    }
                }
                if (nMaxQuantity > 0)
                {
                    PromPG_saleflow tmpPromPG = new PromPG_saleflow();
                    foreach (t_rm_plan_master planMaster in promotionGp.LstPromoteItem)//对promotion里的随便一个商品，资料进里计算总数量
                    {
                        // Units of this item to mark: requirement times applications, e.g. 2 × 2 =
                        // 4.
                        decimal curPromQty = planMaster.Buy_Qty_Money * nMaxQuantity;
                        t_rm_saleflow saleFlowCheck = null;
                        foreach (var saleFlow in tmpLstSaleflow)
                        {
                            if (curPromQty <= 0)
                            {
                                break;
                            }
                            if (saleFlow.sell_way == "C")
                            {
                                continue;
                            }
                            if (saleFlow.promote_flag.Equals("N"))
                            {
                                continue;
                            }
                            // Only unselected lines of this item are taken, in list order, until
                            // curPromQty is used up.
                            if (saleFlow.item_no.Trim().ToUpper().Equals(planMaster.Buy_Item.ToUpper()) && !saleFlow.Is_Select)
                            {
                                if (planMaster.vip_limit > 0 && !CheckVipusetime(cardId, "0", planMaster.plan_no, planMaster.Buy_Item, planMaster.vip_limit)) continue;
                                if (planMaster.limit > 0 && !CheckVipusetime(cardId, "1", planMaster.plan_no, planMaster.Buy_Item, planMaster.limit)) continue;
                                // A line larger than what is left is split: it keeps curPromQty
                                // units and is selected, and a clone with flow_id 0 carries the
                                // rest. Example: 3 units wanted, lines of 2 and 4: the first is
                                // taken whole (1 left), the second is cut to 1 and a clone of 3 is
                                // made.
                                if (saleFlow.sale_qnty > curPromQty)
                                {
                                    saleFlowCheck = saleFlow.Clone() as t_rm_saleflow;
                                    saleFlowCheck.flow_id = 0;
                                    saleFlowCheck.sale_qnty = saleFlow.sale_qnty - curPromQty;
                                    saleFlow.sale_qnty = curPromQty;
                                    saleFlow.pro_id = planMaster.Group_NO;
                                    saleFlow.Is_Select = true;
                                    // The plan price is applied only when it is below the line's
                                    // current price; otherwise the line is still selected and
                                    // tagged with Group_NO at its own price.
                                    if (planMaster.Result_Price < saleFlow.sale_price)
                                    {
                                        PromotionHelper.SetResultToSaleflow(saleFlow, planMaster.Result_Price,planMaster.plan_no);
                                        saleFlow.spec_flag = "pg";
                                        saleFlow.dec_rate = planMaster.dec_rate;
                                    }
                                    // Setting 0 ends the line loop on the next pass, so at most
                                    // one remainder clone exists per plan item.
                                    curPromQty = 0;
                                }
                                else
                                {
                                    saleFlow.pro_id = planMaster.Group_NO;
                                    saleFlow.Is_Select = true;
                                    if (planMaster.Result_Price < saleFlow.sale_price)
                                    {
                                        PromotionHelper.SetResultToSaleflow(saleFlow, planMaster.Result_Price,planMaster.plan_no);
                                        saleFlow.spec_flag = "pg";
                                        saleFlow.dec_rate = planMaster.dec_rate;
                                    }
                                    curPromQty -= saleFlow.sale_qnty;
                                }
                            }
                        }
                        // The remainder is reset and appended after the line loop because the list
                        // cannot change while it is being enumerated; being unselected, it stays
                        // open to later plan items and groups.
                        if (saleFlowCheck != null)
                        {
                            PromotionHelper.ResetSaleflow(saleFlowCheck, false);
                            tmpLstSaleflow.Add(saleFlowCheck);
                        }
                    }
                    // The snapshot is built from clones of the working lines taken after this
                    // group has been applied.
                    foreach (t_rm_saleflow saleFlowPG in tmpLstSaleflow)
                    {
                        t_rm_saleflow saleflow = (t_rm_saleflow)saleFlowPG.Clone();
                        tmpPromPG.LstPromoteSaleFlow.Add(saleflow);
                    }
                    LstTempPromPG.Add(tmpPromPG);
                }
            }
            // Always returns true; results reach the caller only through LstTempPromPG.
            return true;
        }

        /// <summary>
        /// In-place overload: the same checks, counts and allocation as above, but on listSaleflow
        /// itself, so selections, new prices and split-off lines stay on the caller's list and
        /// nothing is recorded per group.
        /// </summary>
        public bool ExecResultPG(List<t_rm_saleflow> listSaleflow, List<t_rm_promotion_gp> lstPromotGP, string cardId = "")
        {
            foreach (t_rm_promotion_gp promotionGp in lstPromotGP)
            {
                if (!promotionGp.NeedCheck)
                {
                    decimal thesaleQty;
                    bool isThesamePlan = true;
                    foreach (var CheckItem in promotionGp.LstSameItemGp)
                    {
                        List<t_rm_saleflow> thesaleFlow = listSaleflow.FindAll(a => a.item_no.Trim() == CheckItem && a.sell_way != "C" && a.Is_Select == false && !a.promote_flag.Equals("N"));
                        if (thesaleFlow == null || thesaleFlow.Count == 0)
                        {
                            isThesamePlan = false;
                            break;
                        }
                        else
                        {
                            thesaleQty = thesaleFlow.Sum(a => a.sale_qnty);
                        }
                        decimal taskQty = 0;
                        List<t_rm_plan_master> lstSamePlan = promotionGp.LstPromoteItem.FindAll(a => a.Buy_Item == CheckItem);
                        if (lstSamePlan != null && lstSamePlan.Count > 0)
                        {
                            taskQty = lstSamePlan.Sum(a => a.Buy_Qty_Money);
                        }
                        if (taskQty > thesaleQty)
                        {
                            isThesamePlan = false;
                            break;
                        }
                    }
                    if (!isThesamePlan)
                    {
                        continue;
                    }
                }
                bool isAllSatisfy = true;
                int nMaxQuantity = 0;
                int nQuantity = 0;
                foreach (t_rm_plan_master planMaster in promotionGp.LstPromoteItem)//对promotion里的随便一个商品，资料进里计算总数量
                {
                    decimal saleFlowCurQty = 0;
                    foreach (var saleFlow in listSaleflow)
                    {
                        if (saleFlow.sell_way == "C" || saleFlow.Is_Select == true)
                        {
                            continue;
                        }
                        if (planMaster.vip_limit > 0 && !CheckVipusetime(cardId, "0", planMaster.plan_no, planMaster.Buy_Item, planMaster.vip_limit)) continue;
                        if (planMaster.limit > 0 && !CheckVipusetime(cardId, "1", planMaster.plan_no, planMaster.Buy_Item, planMaster.limit)) continue;
                        if (saleFlow.item_no.Trim().ToUpper().Equals(planMaster.Buy_Item.ToUpper()))
                        {
                            if (saleFlow.promote_flag.Equals("N"))
                            {
                                isAllSatisfy = false;
                                break;
                            }
                            else
                            {
                                saleFlowCurQty += saleFlow.sale_qnty;
                            }
                        }
                    }
                    if (!isAllSatisfy)
                    {
                        nMaxQuantity = 0;
                        break;
                    }
                    nQuantity = (int)(saleFlowCurQty / planMaster.Buy_Qty_Money);
                    if (!promotionGp.NeedCheck)//相同商品的累加计算优惠次数
                    {
                        if (promotionGp.LstSameItemGp.Exists(a => a.ToString() == planMaster.Buy_Item))
                        {
                            decimal taskNum = promotionGp.LstPromoteItem.FindAll(a => a.Buy_Item == planMaster.Buy_Item).Sum(a => a.Buy_Qty_Money);
                            nQuantity = (int)(saleFlowCurQty / taskNum);
                        }
                    }
                    if (nQuantity <= 0)
                    {
                        nMaxQuantity = 0;
                        break;
                    }
                    else
                    {
                        if (nMaxQuantity == 0)
                        {
                            nMaxQuantity = nQuantity;
                        }
                        else if (nMaxQuantity > nQuantity)
                        {
                            nMaxQuantity = nQuantity;
                        }
                    }
                }
                if (nMaxQuantity > 0)
                {
                    foreach (t_rm_plan_master planMaster in promotionGp.LstPromoteItem)//对promotion里的随便一个商品，资料进里计算总数量
                    {
                        decimal curPromQty = planMaster.Buy_Qty_Money * nMaxQuantity;
                        t_rm_saleflow saleFlowCheck = null;
                        foreach (var saleFlow in listSaleflow)
                        {
                            if (curPromQty <= 0)
                            {
                                break;
                            }
                            if (saleFlow.sell_way == "C")
                            {
                                continue;
                            }
                            if (saleFlow.promote_flag.Equals("N"))
                            {
                                continue;
                            }
                            if (saleFlow.item_no.Trim().ToUpper().Equals(planMaster.Buy_Item.ToUpper()) && !saleFlow.Is_Select)
                            {
                                if (planMaster.vip_limit > 0 && !CheckVipusetime(cardId, "0", planMaster.plan_no, planMaster.Buy_Item, planMaster.vip_limit)) continue;
                                if (planMaster.limit > 0 && !CheckVipusetime(cardId, "1", planMaster.plan_no, planMaster.Buy_Item, planMaster.limit)) continue;
                                if (saleFlow.sale_qnty > curPromQty)
                                {
                                    saleFlowCheck = saleFlow.Clone() as t_rm_saleflow;
                                    saleFlowCheck.flow_id = 0;
                                    saleFlowCheck.sale_qnty = saleFlow.sale_qnty - curPromQty;
                                    saleFlow.sale_qnty = curPromQty;
                                    saleFlow.pro_id = planMaster.Group_NO;
                                    saleFlow.Is_Select = true;
                                    if (planMaster.Result_Price < saleFlow.sale_price)
                                    {
                                        PromotionHelper.SetResultToSaleflow(saleFlow, planMaster.Result_Price,planMaster.plan_no);
                                        saleFlow.spec_flag = "pg";
                                        saleFlow.dec_rate = planMaster.dec_rate;
                                    }
                                    curPromQty = 0;
                                }
                                else
                                {
                                    saleFlow.pro_id = planMaster.Group_NO;
                                    saleFlow.Is_Select = true;
                                    if (planMaster.Result_Price < saleFlow.sale_price)
                                    {
                                        PromotionHelper.SetResultToSaleflow(saleFlow, planMaster.Result_Price,planMaster.plan_no);
                                        saleFlow.spec_flag = "pg";
                                        saleFlow.dec_rate = planMaster.dec_rate;
                                    }
                                    curPromQty -= saleFlow.sale_qnty;
                                }
                            }
                        }
                        if (saleFlowCheck != null)
                        {
                            PromotionHelper.ResetSaleflow(saleFlowCheck, false);
                            // Appended to the caller's list unselected, so later groups can still
                            // use it.
                            listSaleflow.Add(saleFlowCheck);
                        }
                    }
                }
            }
            return true;
        }

        #region 计算是否满足每会员限量

        /// <summary>
        /// 计算是否满足每会员限量
        /// </summary>
        /// <param name="cardId">卡号</param>
        /// <param name="range">范围，0为会员限量PlanMaster.vip_limit，1为会员每日限量PlanMaster.limit</param>
        /// <param name="planno">方案编号</param>
        /// <param name="item">商品编码</param>
        /// <param name="time">卡可购买的次数</param>
        /// <returns></returns>
        private bool CheckVipusetime(string cardId, string range, string planno, string item, decimal time)
        {
            // Returns true only when a card id is present, neither switch below turns the check
            // off, the server is reachable and the server's usage count for this card, plan and
            // item is below time; every other path returns false, which excludes the line. An
            // empty card id fails at once.
            if (cardId == string.Empty)
            {
                LogWriter.WriteLog("会员为空:"+range+"/"+planno+"/"+item+"/"+time.ToString(),false);
                return false;
            }

            // When the lowercased product id occurs inside this literal, the branch system
            // parameter pos_enable_scs decides (default "0") and a value of "1" fails the check;
            // for other product ids the enabled_wcf setting plays that role.
            if ("isszmbalv8".IndexOf(spCont.SParam.ProductId.ToLower()) >= 0)
            {
                GCommonBll commBll = new GCommonBll(spCont.SParam.dbHelper);
                string enable_scs = commBll.GetSysParm(spCont.SParam.BranchNo, "pos_enable_scs", "0");
                if (enable_scs == "1")
                {
                    return false;
                }
            }
            else
            {
                if (spCont.SParam.enabled_wcf == "1")
                {
                    return false;
                }
            }
            // The usage count comes from the server; without a connection the check fails and is
            // logged.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                object time1 = spCont.SParam.SGConn.ServerDal.CheckVipusetime(cardId, range, planno, item);
                // Example: time 3 with a count of 3 fails; a count of 2 passes.
                if (SISString.TryInt(time1) >= time)
                {
                    LogWriter.WriteLog("销售超次:"+range+"/"+planno+"/"+item+"/"+time.ToString()+"/"+time1.ToString(), false);
                    return false;
                }
            }
            else
            {
                LogWriter.WriteLog("断网:"+range+"/"+planno+"/"+item+"/"+time.ToString(), false);
                return false;
            }

            return true;
        }

        #endregion
    }
}
