/*
 * Applies single-item special prices (rule PQ) for the item of the current sale line. ExecForPQ
 * first clears earlier PQ prices on that item's lines and totals its quantity. Then, for each PQ
 * plan whose threshold the total reaches, it reprices lines whose price is above the plan price:
 * every such line, or, when Multiple_Flag is "1", only the units beyond the threshold. Plans with
 * member or daily limits are gated per line by CheckVipusetime.
 */
using System.Collections.Generic;
using System;

namespace PubConsole
{
    public class PromoteForPQ
    {
        /// <summary>
        /// SpContext对象
        /// </summary>
        private SpContext spCont = SpContext.GetMcContext();

        /// <summary>
        /// 特价计算
        /// </summary>
        /// <param name="listSaleFlow"></param>
        /// <param name="lstPlan"></param>
        /// <param name="curSale"></param>
        /// <returns></returns>
        public bool ExecForPQ(List<t_rm_saleflow> listSaleFlow, List<t_rm_plan_master> lstPlan, t_rm_saleflow curSale,string cardId="")
        {
            // A current line marked N is left alone and false is returned; every other path
            // returns true.
            if (curSale.promote_flag.Equals("N"))
            {
                return false;
            }

            decimal saleQty = 0;
            #region 重置sale_flow
            foreach (var saleflow in listSaleFlow)
            {
                if (saleflow.sell_way == "C")
                {
                    continue;
                }
                // Here the line's item_no is compared case-insensitively but untrimmed, while the
                // plan's Buy_Item is compared with the trimmed item code.
                if (saleflow.item_no.ToUpper().Equals(curSale.item_no.ToUpper()))
                {
                    saleQty += saleflow.sale_qnty;
                    // Only lines priced by a PQ plan for this item are reset, so prices from other
                    // rules stay and the plans below start from unpriced lines.
                    if (lstPlan.Exists(a => a.range_flag == "I" && a.Buy_Item.ToUpper() == curSale.item_no.ToUpper().Trim() && a.rule_no.Equals("PQ") && a.plan_no.Equals(saleflow.plan_no)))
                    {
                        PromotionHelper.ResetSaleflow(saleflow, true);
                    }
                }
            }
            #endregion

            // Plans are chosen by absolute total quantity, so returns can still qualify. This
            // filter checks rule_no, like the reset above.
            List<t_rm_plan_master> lstCurPQPlan = lstPlan.FindAll(a => a.range_flag == "I" && a.Buy_Item.ToUpper() == curSale.item_no.ToUpper().Trim() && a.rule_no.Equals("PQ") && a.Buy_Qty_Money <= Math.Abs(saleQty));
            foreach (t_rm_plan_master plan in lstCurPQPlan)
            {
                decimal strQty = 0;
                for (int n = 0; n < listSaleFlow.Count; n++)
                {
                    if (listSaleFlow[n].sell_way == "C") continue;
                    if (listSaleFlow[n].promote_flag.Equals("N")) continue;
                    LogWriter.WriteLog("每会员限次:" + plan.vip_limit.ToString(), false);
                    // These checks run for every open line before the item test; an empty cardId
                    // fails every plan that has a limit.
                    if (plan.vip_limit > 0 && !CheckVipusetime(cardId, "0", plan.plan_no, plan.Buy_Item, plan.vip_limit)) continue;
                    LogWriter.WriteLog("会员每日限次:" + plan.limit.ToString(), false);
                    if (plan.limit > 0 && !CheckVipusetime(cardId, "1", plan.plan_no, plan.Buy_Item, plan.limit)) continue;
                    if (listSaleFlow[n].item_no.ToUpper().Equals(curSale.item_no.ToUpper()))
                    {
                        // Only lines priced above the plan price change, so a line already at a
                        // lower price keeps it.
                        if (plan.Result_Price < listSaleFlow[n].sale_price)
                        {
                            // With Multiple_Flag "1", strQty adds up qualifying units in list
                            // order and only units past Buy_Qty_Money get the price. Example:
                            // threshold 3, lines of 2 and 4: the first stays (2); the second
                            // brings 6, and since oldQty 2 < 3 a reset clone of 1 unit is inserted
                            // before it, the line keeps 3 units at the plan price, and n++ steps
                            // past the clone.
                            if (plan.Multiple_Flag == "1")
                            {
                                strQty += listSaleFlow[n].sale_qnty;
                                if (strQty > plan.Buy_Qty_Money)
                                {
                                    decimal oldQty = strQty - listSaleFlow[n].sale_qnty;
                                    // When earlier lines already passed the threshold, the whole
                                    // line gets the price without a split.
                                    if (oldQty < plan.Buy_Qty_Money)
                                    {
                                        t_rm_saleflow saleflow = listSaleFlow[n].Clone() as t_rm_saleflow;
                                        saleflow.flow_id = 0;
                                        saleflow.sale_qnty = plan.Buy_Qty_Money - oldQty;
                                        PromotionHelper.ResetSaleflow(saleflow, false);
                                        listSaleFlow[n].sale_qnty -= saleflow.sale_qnty;
                                        listSaleFlow.Insert(n, saleflow);
                                        n++;
                                    }
                                    PromotionHelper.SetResultToSaleflow(listSaleFlow[n], plan.Result_Price,plan.plan_no);
                                    listSaleFlow[n].spec_flag = "pq";
                                    listSaleFlow[n].dec_rate = plan.dec_rate;
                                }
                            }
                            else
                            {
                                // Without Multiple_Flag "1", every qualifying line gets the price
                                // once the total reaches the threshold.
                                PromotionHelper.SetResultToSaleflow(listSaleFlow[n], plan.Result_Price,plan.plan_no);
                                listSaleFlow[n].spec_flag = "pq";
                                listSaleFlow[n].dec_rate = plan.dec_rate;
                            }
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
            if (cardId == string.Empty)
            {
                return false;
            }

            // Same gates as the group-promotion version, but this one logs only the server count,
            // and it logs it on every call made while connected.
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
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                object time1 = spCont.SParam.SGConn.ServerDal.CheckVipusetime(cardId, range, planno, item);
                LogWriter.WriteLog("销售超次:"+range+"/"+planno+"/"+item+"/"+time.ToString()+"/"+time1.ToString(), false);
                if (SISString.TryInt(time1) >= time)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
