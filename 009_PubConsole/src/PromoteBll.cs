/*
 * Loads promotion plans for a point-of-sale sale and folds their flat rule rows into plan, group,
 * gift, save and range objects. Most queries first check whether the server connection is up, and
 * the item-driven ones also check whether _isItemQLocal forces local lookup. They then call the
 * matching method on ServerDal or LocalDal of the shared SpContext. Detail rows arrive as plan_no,
 * row_id, rule_para and rule_val, and GetPlanMaster, GetPromotionOfPG, GetPromotionOfDM and
 * GetPlanDetailGift merge them by the prefix and numeric suffix of rule_para. Several queries
 * first drop plans whose daily time window excludes the current clock time. The PG builders pass
 * their per-plan rows to the recursive ReBind_Group to expand group combinations.
 */
using PubConsole;
using PubInstance;
using PubInstance.PopForm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;

namespace PubConsole
{
    /// <summary>
    /// 对象：促销类
    /// 实现促销控制，提供方法来获取促销信息
    /// </summary>
    public class PromoteBll
    {
        /// <summary>
        /// 品牌和类别是否是从本地查找
        /// </summary>
        public bool _isItemQLocal;
        /// <summary>
        /// Context obtained when the instance is created. Its SParam.SGConn supplies the
        /// IsConnectServer flag and both the ServerDal and LocalDal used by the query methods
        /// below.
        /// </summary>
        SpContext spCont = SpContext.GetMcContext();
        /// <summary>
        /// With bQLocal true, the queries that test _isItemQLocal use LocalDal even while the
        /// server is connected. Queries that test only IsConnectServer ignore this setting.
        /// </summary>
        public PromoteBll(bool bQLocal) { _isItemQLocal = bQLocal; }
        /// <summary>
        /// Default instance: the item-driven queries use the server whenever the connection is up.
        /// </summary>
        public PromoteBll() { _isItemQLocal = false; }
        #region 促销方案的查询
        /// <summary>
        /// 查询商品对应的促销方案
        /// </summary>
        /// <param name="lstItem">商品列表</param>
        /// <param name="vipType">VIP类型</param>
        /// <param name="branchNo">门店号</param>
        /// <param name="pluFlag">是否整单促销(0:不是)</param>
        /// <param name="select_flag">查询标志</param>
        /// <returns></returns>
        public DataTable GetPromoteMaster(List<t_bd_item_info> lstItem, string vipType, string branchNo, string pluFlag, int select_flag)
        {
            //查询促销信息
            DataTable dt = null;
            // The server path sends all items in one call. The local path below issues one query
            // per item and merges the results.
            if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
            {
                // Pipe-separated lists built from the items. Item numbers are always added;
                // classes and brands only when non-empty. E.g. item A (class 01, no brand) and
                // item B (class 02, brand X) give itemList A|B, clsList 01|02 and brandList X once
                // the trailing pipe is trimmed.
                string itemList = string.Empty;
                string clsList = string.Empty;
                string brandList = string.Empty;
                foreach (var item in lstItem)
                {
                    itemList += string.Format("{0}|", item.item_no);
                    if (!string.IsNullOrEmpty(item.item_clsno))
                    {
                        clsList += string.Format("{0}|", item.item_clsno);
                    }
                    if (!string.IsNullOrEmpty(item.item_brand))
                    {
                        brandList += string.Format("{0}|", item.item_brand);
                    }
                }

                // TrimEnd drops the final separator. An empty lstItem sends three empty strings to
                // the server query.
                dt = spCont.SParam.SGConn.ServerDal.GetPromoteMaster(itemList.TrimEnd('|'),
                       clsList.TrimEnd('|'), brandList.TrimEnd('|'), vipType, branchNo, pluFlag, select_flag);
            }
            else
            {
                // On the local path the caller's select_flag is replaced. The first item queries
                // with 1, the second with 2 and so on, because the value is incremented after each
                // item.
                select_flag = 1;
                // bRecord records whether the merged table's schema has already been created from
                // a first non-null result.
                var bRecord = 0;
                foreach (var item in lstItem)
                {
                    DataTable dtM = spCont.SParam.SGConn.LocalDal.GetPromoteMaster(item.item_no, item.item_clsno,
                        item.item_brand, branchNo, vipType, pluFlag, select_flag);

                    // Items whose query returns null contribute nothing. If every item returns
                    // null, dt stays null, the time filter below is skipped, and null is returned.
                    if (dtM != null)
                    {
                        //在指定了@item的情况下，有可能会检索出重复的列的数据来，目前在货品的检验上暂时没有找到好的解决方法
                        if (bRecord == 0)
                        {
                            // Clone copies only the structure of the first non-null result. Every
                            // result, including that first one, is then copied in row by row, so
                            // rows that two items both match appear twice.
                            dt = dtM.Clone();
                            bRecord++;
                        }
                        foreach (DataRow dr in dtM.Rows)
                        {
                            dt.ImportRow(dr);
                        }
                    }
                    select_flag++;

                }
            }


            //进行促销时间的判断 客户端的结果集中指定时间的促销方案不符合的(SQL不方便处理，所以在断里面进行处理)
            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("is_time"))
            {
                // Rows are walked backwards so that deleting one does not shift the indexes still
                // to be visited. A row with is_time 1 survives only while now lies between today's
                // time_begin and time_end. E.g. with 09:00 and 12:00, a call at 13:05 deletes it.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    DataRow dr = dt.Rows[i];
                    if (dr["is_time"].ToString().ToUpper() == "1")
                    {
                        // The stored times are appended to today's date text, so they must parse
                        // as times of day. Begin must be earlier than end for any moment to pass
                        // both tests.
                        var beginDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd ") + dr["time_begin"].ToString());
                        var endDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd ") + dr["time_end"].ToString());
                        //不符合时间的促销方案，进行剔除
                        if (DateTime.Now < beginDate || DateTime.Now > endDate)
                        {
                            dt.Rows[i].Delete();
                        }
                    }
                }
                // AcceptChanges commits the deletions, so callers see only the rows that passed
                // the time window.
                dt.AcceptChanges();
            }

            return dt;
        }
        /// <summary>
        /// 获取单张促销方案
        /// </summary>
        /// <param name="planNoList">方案号集合</param>
        /// <returns>注意，返回的DataTable里会包含所有方案的明细，所以在使用时要做好更有目的的处理，如进行谓于select进行过滤一遍</returns>
        public DataTable GetPromoteMasterByPlanNo(List<string> planNoList)
        {
            // Only the routing differs; the same plan list goes to either store.
            if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
            {
                return spCont.SParam.SGConn.ServerDal.GetPromoteMasterByPlanNo(planNoList);
            }
            return spCont.SParam.SGConn.LocalDal.GetPromoteMasterByPlanNo(planNoList);
        }
        #endregion
        /// <summary>
        /// 根据查询出的数据获取促销方案集合
        /// </summary>
        /// <param name="dt">查询出的数据</param>
        /// <param name="pluFlag">是否整单促销</param>
        /// <returns></returns>
        public List<t_rm_plan_master> GetPlanMaster(DataTable dt, string pluFlag, string branchNo, List<t_rm_plan_master> lstTempPlanMaster)
        {
            // Null or empty input returns null rather than an empty list, so callers must test for
            // null.
            if (dt == null || dt.Rows.Count == 0) return null;
            string plan_no = string.Empty; int rowId = 0;
            string rule_no = string.Empty, rule_para = string.Empty, rule_val = string.Empty;

            var lstMaster = new List<t_rm_plan_master>();
            try
            {
                // A composite key of row_id, plan_no and rule_para is set on the table when those
                // columns exist. If the rows already break that key, the exception is swallowed
                // and the table is used without a key.
                var lstKeys = new List<DataColumn>();
                if (dt.Columns.Contains("row_id"))
                {
                    lstKeys.Add(dt.Columns["row_id"]);
                }
                if (dt.Columns.Contains("plan_no"))
                {
                    lstKeys.Add(dt.Columns["plan_no"]);
                }
                if (dt.Columns.Contains("rule_para"))
                {
                    lstKeys.Add(dt.Columns["rule_para"]);
                }
                dt.PrimaryKey = lstKeys.ToArray();
            }
            catch (Exception)
            {
            }
            // Each row is one rule_para/rule_val pair. Rows of one plan merge into one
            // t_rm_plan_master: the first row seen builds its header, and every row, including
            // that first one, then applies its own pair.
            foreach (DataRow dr in dt.Rows)
            {
                plan_no = SISString.TryStr(dr["plan_no"]);
                rowId = SISString.TryInt(dr["row_id"]);
                rule_no = SISString.TryStr(dr["rule_no"]);
                rule_para = SISString.TryStr(dr["rule_para"]);
                rule_val = SISString.TryStr(dr["rule_val"]);
                // Rows whose plan_no and row_id already appear in the caller's lstTempPlanMaster
                // are skipped entirely, so those plans are not rebuilt here.
                if (lstTempPlanMaster != null && lstTempPlanMaster.Count > 0)
                {
                    if (lstTempPlanMaster.Exists(a => a.plan_no.Equals(plan_no) && a.row_id.Equals(rowId)))
                    {
                        continue;
                    }
                }
                //所以如果是 MG MI MB就用方案号去检索，不是的话就用rowId.
                t_rm_plan_master master = null;

                // For the M-family codes listed here, including ML and MM, one master per plan_no
                // is kept whatever the row_id. Every other rule code keys by plan_no plus row_id,
                // giving one master per detail row.
                if (rule_no == "MG" || rule_no == "MI"
                    || rule_no == "ML"
                    || rule_no == "MR"
                    || rule_no == "MS"
                    || rule_no == "MP"
                    || rule_no == "MQ"
                    || rule_no == "MA"
                    || rule_no == "MM")
                {
                    master = lstMaster.Find(a => a.plan_no == plan_no);
                }
                else
                {
                    master = lstMaster.Find(a => a.plan_no == plan_no && a.row_id == rowId);
                }

                // Header fields are read only when a master is first created. Later rows with the
                // same key change only what their rule_para sets.
                if (master == null)
                {
                    //方案ID
                    master = new t_rm_plan_master();
                    master.cross_flag = SISString.TryStr(dr["cross_flag"]);
                    master.plan_no = plan_no;
                    //方案名称
                    master.plan_name = SISString.TryStr(dr["plan_name"]);
                    // An empty confirm_date becomes the current time, which makes such a plan
                    // count as the newest in the DD, PE and PS date comparisons further down.
                    if (SISString.TryStr(dr["confirm_date"]) == "")
                    {
                        master.confirm_date = DateTime.Now;
                    }
                    else
                    {
                        master.confirm_date = (DateTime)SISString.TryDateTime(dr["confirm_date"]);
                    }

                    //规则类型
                    master.rule_no = SISString.TryStr(dr["rule_no"]);
                    //执行范围
                    master.range_flag = SISString.TryStr(dr["range_flag"]);
                    //VIP类型
                    master.vip_type = SISString.TryStr(dr["vip_type"]);
                    master.row_id = rowId;
                    //根据规则类型从方案描述从拼凑出方案对应的规则
                    master.rule_describe = SISString.TryStr(dr["rule_describe"]);
                    //结算默认参与促销
                    master.PromoteFlag = true;
                    //门店Id
                    master.branch_no = branchNo;

                    //倍共标志
                    master.Multiple_Flag = SISString.TryStr(dr["multiple_flag"]);
                    //不参加积分
                    master.notacc_flag = SISString.TryStr(dr["notacc_flag"]);
                    //送积分倍数
                    master.et_give_qty = SISString.TryDec(dr["et_give_qty"]);
                    //原价计算
                    master.orgi_compute = SISString.TryStr(dr["orgi_compute"]) == "1";
                    //原价检查
                    master.orgi_cond = SISString.TryStr(dr["orgi_cond"]) == "1";
                    // 促销通告
                    master.pub_flag = SISString.TryStr(dr["pub_flag"]) == "1";
                    // 交叉结算赠送规格
                    master.gift_type = SISString.TryStr(dr["gift_type"]);
                    // 梯度折扣
                    master.sect_dis = SISString.TryStr(dr["sect_dis"]);
                    // 超出部分折扣
                    master.over_nodis = SISString.TryStr(dr["over_nodis"]);
                    // These columns are optional in the result set, so each is read only when
                    // present. An absent column leaves the property at its default.
                    if (dt.Columns.Contains("mutex_plan"))
                    {
                        //互斥方案
                        master.mutex_plan = SISString.TryStr(dr["mutex_plan"]);
                    }
                    if (dt.Columns.Contains("no_paywaylist"))
                    {
                        //例外支付方式
                        master.no_paywaylist = SISString.TryStr(dr["no_paywaylist"]);
                    }
                    if (dt.Columns.Contains("vipnew_inqty"))
                    {
                        //新会员N天内有效
                        master.VipnewInqty = SISString.TryDec(dr["vipnew_inqty"]);
                    }
                    if (dt.Columns.Contains("vipnew_flag"))
                    {
                        //排斥新会员
                        master.VipNew_Flag = SISString.TryStr(dr["vipnew_flag"]);
                    }
                    // An empty gift_type is normalised to 00 after the optional fields are read.
                    if (string.IsNullOrEmpty(master.gift_type))
                    {
                        master.gift_type = "00";
                    }
                    if (dt.Columns.Contains("card_limit"))
                    {
                        //卡限次
                        master.card_limit = SISString.TryStr(dr["card_limit"]);
                    }
                    //为买满类方案设置限制数量和限制金额
                    if (master.rule_no == "MG" || master.rule_no == "MI" || master.rule_no == "MR" || master.rule_no == "MS" || rule_no == "MP" || rule_no == "MQ" || rule_no == "MA" || rule_no == "MM")
                    {
                        switch (rule_no)
                        {
                                //条带赠送
                            case "MS":
                            case "MR":
                            case "MP":
                            case "MQ":
                            case "MA":
                                {
                                    master.Result_Price = SISString.TryDec(dr["ex_amt"]);
                                    break;
                                }
                            case "MI":
                            case "MG":
                                {
                                    master.Add_Qty_Money = SISString.TryDec(dr["ex_amt"]);
                                    break;
                                }
                        }
                        master.Buy_Qty_Money = SISString.TryDec(dr["amt"]);
                    }
                    // The new master joins the list before the current row's own rule_para is
                    // applied below, so a plan's first row supplies both the header and a rule
                    // value.
                    lstMaster.Add(master);
                }
                // VLIM and LIMI rows set the VIP limit and the general limit for every rule code,
                // before any code-specific handling.
                if (rule_para.StartsWith("VLIM"))
                {
                    master.vip_limit = SISString.TryDec(rule_val);
                }
	            if (rule_para.StartsWith("LIMI")) 
	            {
		            master.limit =SISString.TryInt(rule_val);
	            }             
                // ML gift rows (GID, GAM, GQT, GDATE, GSTARDAY) bypass this block and reach the
                // gift handling further down. Every other row of an M-family plan is handled here
                // and ends with continue.
                if (!(master.rule_no == "ML" && (rule_para.StartsWith("GID") || rule_para.StartsWith("GAM") || rule_para.StartsWith("GQT") || rule_para.StartsWith("GDATE")|| rule_para.StartsWith("GSTARDAY"))))
                {
                    if (master.rule_no == "MG" || master.rule_no == "MI" || master.rule_no == "ML" || master.rule_no == "MR" || master.rule_no == "MS" || rule_no == "MP" || rule_no == "MQ" || rule_no == "MA" || rule_no == "MM")
                    {
                        //整合条带以及买满赠送的选择商品列表
                        bool isOptitem = false;
                        // CLS or BRAND rows, in any case and with any suffix, collect into
                        // Buy_Item as a pipe-joined list. E.g. CLS1=01 followed by BRAND2=X gives
                        // 01|X.
                        if (rule_para.ToUpper().StartsWith("CLS") || rule_para.ToUpper().StartsWith("BRAND"))
                        {
                            isOptitem = true;
                        }

                        if (isOptitem)
                        {
                            if (string.IsNullOrEmpty(master.Buy_Item))
                            {
                                master.Buy_Item = SISString.TryStr(rule_val);
                            }
                            else
                            {
                                master.Buy_Item = string.Format("{0}|{1}", master.Buy_Item, SISString.TryStr(rule_val));
                            }

                            //范围类型 = M能大值进行混合计算的指定范围对应表
                            if (master.range_flag.ToUpper() == "M")
                            {
                                if (rule_para.ToUpper().StartsWith("CLS"))
                                {
                                    master.DtMixRange.Rows.Add("C", rule_val);
                                }
                                else if (rule_para.ToUpper().StartsWith("BRAND"))
                                {
                                    master.DtMixRange.Rows.Add("B", rule_val);
                                }
                            }

                        }

                        // For MP plans with Multiple_Flag 1, R1 is read as the low-price item
                        // rate, and a negative value becomes 1. rule_describe is then rebuilt with
                        // the rate at two decimals, e.g. 0.8 shows as 0.80.
                        if (master.rule_no == "MP" && master.Multiple_Flag == "1" && rule_para.ToUpper() == "R1")
                        {
                            master.LowPriceItemDec = SISString.TryDec(rule_val);
                            if (master.LowPriceItemDec < 0)
                            {
                                master.LowPriceItemDec = 1;
                            }
                            master.rule_describe = "混合买满N个商品M个低价商品" + master.LowPriceItemDec.ToString("#0.00") + "折";
                        }


                        //T指的是额度，买满多少钱就是额  赠送金额
                        if (rule_para.ToUpper().Equals("T"))
                        {
                            master.Buy_Qty_Money = SISString.TryDec(rule_val);
                        }
                        //R 是赠送额度 
                        if (rule_para.ToUpper().Equals("R"))
                        {
                            master.Result_Price = SISString.TryDec(rule_val);
                        }

                        //是排斥不允许反的单品  或者 可选商品
                        if (rule_para.StartsWith("EXT"))
                        {
                            master.ExtItems.Add(rule_val);
                        }
                        //是非线上促销标志的商品集合
                        if (rule_para.StartsWith("ONL"))
                        {
                            master.OnlItems.Add(rule_val);
                        }
                        // Every M-family row except ML gift rows stops here. The general switch,
                        // the gift and save handling, the PS check and the Buy_Item upper-casing
                        // at the end of the loop never see these rows.
                        continue;
                    }
                }
                // PG rows get no rule_para handling. Only the PS check and the upper-casing at the
                // end of the loop apply to them.
                if (rule_no != "PG")
                {
                    switch (rule_para.ToUpper())
                    {
                        // R1 sets Result_Price for every code except FG and FI, which leave the
                        // switch at once; their gift values come from the G-prefixed rows.
                        case "R1":
                            {
                                if (rule_no != "FG" && rule_no != "FI")
                                {
                                    //买满多少钱 或量（聚合促销）
                                    master.Result_Price = SISString.TryDec(rule_val);
                                }
                                else
                                { break; }//赠送的信息另外处理
                                // For FL, a non-empty R1 also becomes the Value of the first
                                // GiftList entry when that entry's Value reads as empty or 0.
                                if (rule_no == "FL" && !string.IsNullOrEmpty(rule_val) && (string.IsNullOrEmpty(master.GiftList[0].Value.ToString()) || master.GiftList[0].Value.ToString() == "0"))
                                {
                                    master.GiftList[0].Value = SISString.TryDec(rule_val);
                                }
                                break;
                            }
                        // BRAND1, CLS1 and ITEM1 replace Buy_Item with a single value. Unlike the
                        // M-family path, higher suffixes such as CLS2 fall to the default branch,
                        // which keeps only EXT and ONL.
                        case "BRAND1":
                        case "CLS1":
                        case "ITEM1":
                            {
                                master.Buy_Item = SISString.TryStr(rule_val);
                                break;
                            }
                        // T1 depends on the rule code. PT reads it as the start time, with empty
                        // meaning midnight. FI and PS read it as the exchange amount
                        // Add_Qty_Money, and every other code as the threshold Buy_Qty_Money.
                        case "T1"://指定商品的起始时间
                            {
                                if (rule_no.Equals("PT"))
                                {
                                    master.Buy_Start_Time = SISString.TryStr(rule_val) == "" ? SISString.TryDateTime("00:00:00") : SISString.TryDateTime(rule_val);
                                    break;
                                }
                                else if (rule_no.Equals("FI") || rule_no.Equals("PS")) //换购确认组需要金额
                                {
                                    master.Add_Qty_Money = SISString.TryDec(rule_val);
                                    break;
                                }
                                else
                                {
                                    master.Buy_Qty_Money = SISString.TryDec(rule_val);
                                    break;
                                }
                            }
                        // T2 mirrors T1 with other targets: end time for PT, threshold for FI,
                        // exchange amount for FG, threshold otherwise. So for FI, T1 fills
                        // Add_Qty_Money and T2 fills Buy_Qty_Money.
                        case "T2":
                            {
                                if (rule_no.Equals("PT"))
                                {
                                    master.Buy_End_Time = SISString.TryStr(rule_val) == "" ? SISString.TryDateTime("00:00:00") : SISString.TryDateTime(rule_val);
                                    break;
                                }
                                else if (rule_no.Equals("FI"))
                                {
                                    master.Buy_Qty_Money = SISString.TryDec(rule_val);
                                }
                                else if (rule_no.Equals("FG"))
                                {
                                    master.Add_Qty_Money = SISString.TryDec(rule_val);
                                }
                                else
                                {
                                    master.Buy_Qty_Money = SISString.TryDec(rule_val);
                                }
                                break;
                            }
                        case "DR1"://特价促销的折扣标志
                            {
                                master.dec_rate = SISString.TryDec(rule_val);
                                break;
                            }
                        default:
                            {
                                //促销可选商品列表
                                if (rule_para.StartsWith("EXT"))
                                {
                                    master.ExtItems.Add(rule_val);
                                }
                                //线上促销不参加限制促销的标志
                                if (rule_para.StartsWith("ONL"))
                                {
                                    master.OnlItems.Add(rule_val);
                                }
                                break;
                            }
                    }
                    //处理赠送明细 因为需要将赠送的信息在指定的参数中拿出来
                    if (rule_para.StartsWith("GID") || rule_para.StartsWith("GAM") || rule_para.StartsWith("GQT") || rule_para.StartsWith("GDATE")|| rule_para.StartsWith("GSTARDAY"))
                    {
                        var markLen = 3;
                        if (rule_para.StartsWith("GDATE") ) markLen = 5;
                        if (rule_para.StartsWith("GSTARDAY")) markLen = 8;
                        var giftId = SISString.TryInt(rule_para.Substring(markLen));
                        var gift = master.GiftList.Find(g => g.ID == giftId);
                        if (gift == null)
                        {
                            gift = new t_rm_plan_gift { ID = giftId, RuleNo = rule_no };
                            master.GiftList.Add(gift);
                        }
                        if (rule_para.StartsWith("GID"))
                        {
                            gift.Type = rule_val;//GID为赠送商品类型
                        }
                        else if (rule_para.StartsWith("GAM"))
                        {
                            gift.Value = SISString.TryDec(rule_val);//GAM为赠送商品价格/金额
                            gift.RulePara = rule_para;
                        }
                        else if (rule_para.StartsWith("GQT"))
                        {
                            gift.Qty = SISString.TryDec(rule_val);//GQT为赠送数量
                        }
                        else if (rule_para.StartsWith("GDATE"))
                        {
                            gift.VaildDayMode = SISString.TryStr(rule_val);
                        }
                        else if (rule_para.StartsWith("GSTARDAY"))
                        {
                            gift.Start_Day = SISString.TryDec(rule_val);
                        }
                    }
                    // Save rows follow the same id scheme for SaveList: SFL and SAM strip 3
                    // characters, SDATE strips 5, and one t_rm_plan_save is kept per id.
                    if (rule_para.StartsWith("SFL") || rule_para.StartsWith("SAM") || rule_para.StartsWith("SDATE"))
                    {
                        var markLen = 3;
                        if (rule_para.StartsWith("SDATE")) markLen = 5;
                        var saveId = SISString.TryInt(rule_para.Substring(markLen));
                        var save = master.SaveList.Find(g => g.ID == saveId);
                        if (save == null)
                        {
                            save = new t_rm_plan_save { ID = saveId, RuleNo = rule_no };
                            master.SaveList.Add(save);
                        }
                        if (rule_para.StartsWith("SFL"))
                        {
                            save.Type = rule_val;//SFL为赠分类型
                        }
                        else if (rule_para.StartsWith("SAM"))
                        {
                            save.Value = SISString.TryDec(rule_val);//SAM为赠分价格/金额
                            save.RulePara = rule_para;
                        }
                        else if (rule_para.StartsWith("SDATE"))
                        {
                            save.VaildDayMode = SISString.TryStr(rule_val);
                        }
                    }
                }
                //限次赠送的商品数量要力求准确
                if (rule_no == "PS" && rule_para == "T1")
                {
                    if (SISString.TryDec(rule_val, 0) > 0)
                    {
                        master.ItemHasLimit = true;
                    }
                    else
                    {
                        master.ItemHasLimit = false;
                    }
                }
                // Buy_Item is upper-cased after every row that reaches this point, so class, brand
                // and item codes are held in upper case for the later comparisons on Buy_Item.
                master.Buy_Item = master.Buy_Item.ToUpper();
            }
            // Once all rows are merged, FL and ML plans add Qty × Value of each gift to
            // Result_Price. E.g. a Result_Price of 10 with gifts 2 × 5 and 1 × 3 ends at 23.
            foreach (t_rm_plan_master master in lstMaster)
            {
                if (master.rule_no == "FL" || master.rule_no == "ML")
                {
                    //累加赠送金额
                    foreach (t_rm_plan_gift gift in master.GiftList)
                    {
                        master.Result_Price += gift.Qty * gift.Value;
                    }
                }
            }
            // FV plans add Qty × Value of each save entry to Result_Price in the same way.
            foreach (t_rm_plan_master master in lstMaster)
            {
                if (master.rule_no == "FV")
                {
                    //累加赠送金额
                    foreach (t_rm_plan_save save in master.SaveList)
                    {
                        master.Result_Price += save.Qty * save.Value;
                    }
                }
            }
            //根据规则类型去除已经过期的促销方案
            if (pluFlag == "0")
            {
                foreach (t_rm_plan_master masterPlan in lstMaster)
                {
                    // A DD or PE plan is switched off when lstTempPlanMaster already holds a plan
                    // with the same rule code, Buy_Item and range_flag that was confirmed strictly
                    // later.
                    if (masterPlan.rule_no == "DD" || masterPlan.rule_no == "PE")
                    {
                        //时间过期
                        if (masterPlan.PromoteFlag && lstTempPlanMaster != null && lstTempPlanMaster.Count > 0)
                        {
                            int iIndex = lstTempPlanMaster.FindIndex(a => a.rule_no == masterPlan.rule_no && a.Buy_Item == masterPlan.Buy_Item
                                && a.range_flag == masterPlan.range_flag
                                && (a.confirm_date - masterPlan.confirm_date).TotalDays > 0);
                            if (iIndex != -1)
                            {
                                masterPlan.PromoteFlag = false;
                            }
                        }
                    }
                    //过期促销
                    if (masterPlan.rule_no == "DD" || masterPlan.rule_no == "PE" || masterPlan.rule_no == "PS")
                    {
                        var masterList = lstMaster.FindAll(a => a.rule_no == masterPlan.rule_no && a.Buy_Item == masterPlan.Buy_Item
                            && a.range_flag == masterPlan.range_flag
                            && (a.confirm_date - masterPlan.confirm_date).TotalDays < 0
                            && (masterPlan.rule_no == "PS" ? (a.PromoteFlag && a.vip_type == masterPlan.vip_type) : a.PromoteFlag));
                        if (masterList != null && masterList.Count > 0)
                        {
                            foreach (t_rm_plan_master dr in masterList)
                            {
                                dr.PromoteFlag = false;
                            }
                        }
                    }
                }
                //针对换购确认组的处理()
                var listExchange = lstMaster.FindAll(a => a.rule_no == "PS" && a.PromoteFlag);
                if (listExchange != null && listExchange.Count > 1)
                {
                    foreach (t_rm_plan_master masterPlan in listExchange)
                    {
                        if (masterPlan.PromoteFlag)
                        {
                            //价格最大的
                            var masterMax = listExchange.FindAll(a => a.rule_no == masterPlan.rule_no && a.Buy_Item == masterPlan.Buy_Item
                                && a.range_flag == masterPlan.range_flag
                                && a.Result_Price > masterPlan.Result_Price
                                && a.PromoteFlag);
                            if (masterMax != null && masterMax.Count > 0)
                            {
                                foreach (t_rm_plan_master domaster in masterMax)
                                {
                                    domaster.PromoteFlag = false;
                                }
                            }

                        }
                    }

                }
                // Masters are removed only after all comparisons, so a plan switched off earlier
                // still switched off older plans in the DD, PE and PS loop.
                lstMaster.RemoveAll(a => !a.PromoteFlag);
            }
            return lstMaster;
        }
        /// <summary>
        /// 实现促销商品的分组的功能
        /// </summary>
        /// <param name="saleList"></param>
        /// <param name="branchNo"></param>
        /// <param name="vipType"></param>
        /// <param name="lstPlanNo"></param>
        /// <returns></returns>
        public List<t_rm_promotion_gp> GetPromotionOfPG(List<t_rm_saleflow> saleList, string branchNo, string vipType, List<string> lstPlanNo)
        {
            //获取PG方案
            string saleItems = "";
            // Item numbers become a parenthesised list of quoted values with single quotes
            // doubled. E.g. items A and O'B give ('A','O''B'). Empty item numbers are skipped, and
            // with no usable item saleItems stays empty.
            if (saleList.Count > 0)
            {
                foreach (var saleFlow in saleList)
                {
                    var itemNo = SISString.Str2Str(saleFlow.item_no);
                    if (!string.IsNullOrEmpty(itemNo) && itemNo.Length > 0)
                    {
                        itemNo = itemNo.Replace("'", "''");
                        if (saleItems == "")
                            saleItems = "('" + itemNo + "'";
                        else
                            saleItems += ",'" + itemNo + "'";
                    }
                }
                if (saleItems.Length > 0)
                {
                    saleItems += ")";
                }
            }
            DataTable dt = null;
            if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetPlanOfPG(saleItems, branchNo, vipType);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetPlanOfPG(saleItems, branchNo, vipType);
            }

            //进行促销时间的判断 客户端的结果集中指定时间的促销方案不符合的(SQL不方便处理，所以在断里面进行处理)
            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("is_time"))
            {
                // Same time-window pruning as in GetPromoteMaster, with is_time passed through
                // Str2Str before the comparison.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    DataRow dr = dt.Rows[i];
                    if (SISString.Str2Str(dr["is_time"].ToString().ToUpper()) == "1")
                    {
                        var beginDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd ") + dr["time_begin"].ToString());
                        var endDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd ") + dr["time_end"].ToString());
                        //不符合时间的促销方案，进行剔除
                        if (DateTime.Now < beginDate || DateTime.Now > endDate)
                        {
                            dt.Rows[i].Delete();
                        }
                    }
                }
                dt.AcceptChanges();
            }

            // A null or empty table, including one emptied by the time filter, returns null.
            if (dt == null || dt.Rows.Count == 0)
                return null;
            string plan_no = string.Empty;
            int rowId = 0;
            string rule_para = string.Empty, rule_val = string.Empty;
            List<t_rm_plan_master> lstMaster = new List<t_rm_plan_master>();
            foreach (DataRow dr in dt.Rows)
            {
                plan_no = SISString.TryStr(dr["plan_no"]);
                rule_para = SISString.TryStr(dr["rule_para"]);
                rule_val = SISString.TryStr(dr["rule_val"]);
                // row_id is not read from its column here. It is derived from rule_para by
                // removing DR, G, ITEM, R, T, VLIM and LIMI in that order, so ITEM3 gives 3 and
                // DR12 gives 12.
                rowId = SISString.TryInt(rule_para.Replace("DR", "").Replace("G", "").Replace("ITEM", "").Replace("R", "").Replace("T", "").Replace("VLIM", "").Replace("LIMI", ""));
               
                // The caller's lstPlanNo is extended with every plan seen and then drives the
                // grouping loop below. Plans already in the list keep their position.
                if (!lstPlanNo.Contains(plan_no))
                {
                    lstPlanNo.Add(plan_no);
                }
                t_rm_plan_master masterPlan = lstMaster.Find(a => a.plan_no == plan_no && a.row_id == rowId);
                if (masterPlan == null)
                {
                    masterPlan = new t_rm_plan_master();
                    masterPlan.plan_no = plan_no;
                    masterPlan.row_id = rowId;
                    ///结算默认参与促销
                    masterPlan.PromoteFlag = true;
                    //门店Id
                    masterPlan.branch_no = branchNo;
                    lstMaster.Add(masterPlan);
                }

                // rule_para is compared against the master's own row id, so only G, ITEM, R, T,
                // DR, VLIM and LIMI with exactly that suffix are stored. Any other row leaves the
                // master unchanged.
                if (rule_para.ToUpper() == string.Format("G{0}", masterPlan.row_id))
                {
                    masterPlan.Group_NO = SISString.TryInt(rule_val);
                }
                else if (rule_para.ToUpper() == string.Format("ITEM{0}", masterPlan.row_id))
                {
                    masterPlan.Buy_Item = rule_val;
                }
                else if (rule_para.ToUpper() == string.Format("R{0}", masterPlan.row_id))
                {
                    masterPlan.Result_Price = SISString.TryDec(rule_val);
                }
                else if (rule_para.ToUpper() == string.Format("T{0}", masterPlan.row_id))
                {
                    masterPlan.Buy_Qty_Money = SISString.TryDec(rule_val);
                }
                else if (rule_para.ToUpper() == string.Format("DR{0}", masterPlan.row_id))
                {
                    masterPlan.dec_rate = SISString.TryDec(rule_val);
                }
                else if (rule_para.ToUpper() == string.Format("VLIM{0}", masterPlan.row_id))
                {
                    masterPlan.vip_limit = SISString.TryDec(rule_val);
                }
                else if (rule_para.ToUpper() == string.Format("LIMI{0}", masterPlan.row_id))
{
	masterPlan.limit = SISString.TryInt(rule_val);
}
            }
            // Groups are expanded plan by plan in lstPlanNo order. Plan numbers in lstPlanNo with
            // no rows in this result produce no groups.
            List<t_rm_promotion_gp> lstGP = new List<t_rm_promotion_gp>();
            List<int> lstGroup = new List<int>();
            foreach (string planNo in lstPlanNo)
            {
                ///获取同一方案号的组信息 并筛选掉同一组提交的商品信息
                var lstPlan = lstMaster.FindAll(a => a.plan_no == planNo);
                // lstGroup holds the distinct Group_NO values of the plan in first-seen row order.
                // That order decides which group is the starting level and which level
                // ReBind_Group adds next.
                lstGroup.Clear();
                foreach (t_rm_plan_master masterX in lstPlan)
                {
                    if (!lstGroup.Contains(masterX.Group_NO))
                    {
                        lstGroup.Add(masterX.Group_NO);
                    }
                }
                if (lstGroup.Count > 0)
                {
                    // Each member of the first group starts a new t_rm_promotion_gp named g1, g2
                    // and so on from the running size of lstGP. Numbering continues across plans,
                    // and ReBind_Group then extends the group with the next levels.
                    var lstChoice = lstPlan.FindAll(a => a.Group_NO == lstGroup[0]);
                    foreach (t_rm_plan_master masterPlan in lstChoice)
                    {
                        t_rm_promotion_gp gp = new t_rm_promotion_gp();
                        gp.Ex_Group_No = string.Format("g{0}", (lstGP.Count + 1));
                        gp.Plan_No = masterPlan.plan_no;
                        if (gp.LstPromoteItem.FindIndex(a => a.Buy_Item == masterPlan.Buy_Item) >= 0)
                        {
                            gp.NeedCheck = false;
                            if (gp.LstSameItemGp.FindIndex(a => a.ToString() == masterPlan.Buy_Item) < 0)
                            {
                                gp.LstSameItemGp.Add(masterPlan.Buy_Item);
                            }
                        }
                        gp.LstPromoteItem.Add(masterPlan);
                        lstGP.Add(gp);
                        ReBind_Group(lstPlan, gp, lstGP, masterPlan, lstGroup);

                    }
                }
            }
            return lstGP;
        }
        /// <summary>
        /// 获取PG方案(面销专用)
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="lstPlanNo"></param>
        /// <returns></returns>
        public List<t_rm_promotion_gp> GetPromotionOfPGByPlanNo(string branchNo, List<string> lstPlanNo)
        {
            // Same folding and grouping as GetPromotionOfPG, but rows are fetched by plan number
            // with no time-window filter, and VLIM and LIMI are not mapped.
            DataTable dt = null;
            if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetPlanOfPGByPlanNo(lstPlanNo);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetPlanOfPGByPlanNo(lstPlanNo);
            }

            if (dt == null || dt.Rows.Count == 0)
                return null;
            string plan_no = string.Empty;
            int rowId = 0;
            string rule_para = string.Empty, rule_val = string.Empty;
            List<t_rm_plan_master> lstMaster = new List<t_rm_plan_master>();
            foreach (DataRow dr in dt.Rows)
            {
                plan_no = SISString.TryStr(dr["plan_no"]);
                // row_id comes from its column here, but rule_para must still carry the same
                // number as its suffix for the value to be stored below.
                rowId = SISString.TryInt(dr["row_id"]);
                rule_para = SISString.TryStr(dr["rule_para"]);
                rule_val = SISString.TryStr(dr["rule_val"]);
                if (!lstPlanNo.Contains(plan_no))
                {
                    lstPlanNo.Add(plan_no);
                }
                t_rm_plan_master masterPlan = lstMaster.Find(a => a.plan_no == plan_no && a.row_id == rowId);
                if (masterPlan == null)
                {
                    masterPlan = new t_rm_plan_master();
                    masterPlan.plan_no = plan_no;
                    masterPlan.row_id = rowId;
                    ///结算默认参与促销
                    masterPlan.PromoteFlag = true;
                    //门店Id
                    masterPlan.branch_no = branchNo;
                    lstMaster.Add(masterPlan);
                }

                if (rule_para.ToUpper() == string.Format("G{0}", masterPlan.row_id))
                {
                    masterPlan.Group_NO = SISString.TryInt(rule_val);
                }
                else if (rule_para.ToUpper() == string.Format("ITEM{0}", masterPlan.row_id))
                {
                    masterPlan.Buy_Item = rule_val;
                }
                else if (rule_para.ToUpper() == string.Format("R{0}", masterPlan.row_id))
                {
                    masterPlan.Result_Price = SISString.TryDec(rule_val);
                }
                else if (rule_para.ToUpper() == string.Format("T{0}", masterPlan.row_id))
                {
                    masterPlan.Buy_Qty_Money = SISString.TryDec(rule_val);
                }
                else if (rule_para.ToUpper() == string.Format("DR{0}", masterPlan.row_id))
                {
                    masterPlan.dec_rate = SISString.TryDec(rule_val);
                }
            }
            List<t_rm_promotion_gp> lstGP = new List<t_rm_promotion_gp>();
            List<int> lstGroup = new List<int>();
            foreach (string planNo in lstPlanNo)
            {
                ///获取同一方案号的组信息 并筛选掉同一组提交的商品信息
                var lstPlan = lstMaster.FindAll(a => a.plan_no == planNo);
                lstGroup.Clear();
                foreach (t_rm_plan_master masterX in lstPlan)
                {
                    if (!lstGroup.Contains(masterX.Group_NO))
                    {
                        lstGroup.Add(masterX.Group_NO);
                    }
                }
                if (lstGroup.Count > 0)
                {
                    var lstChoice = lstPlan.FindAll(a => a.Group_NO == lstGroup[0]);
                    foreach (t_rm_plan_master masterPlan in lstChoice)
                    {
                        t_rm_promotion_gp gp = new t_rm_promotion_gp();
                        gp.Ex_Group_No = string.Format("g{0}", (lstGP.Count + 1));
                        gp.Plan_No = masterPlan.plan_no;
                        // Unlike GetPromotionOfPG, no same-item check is made before the starting
                        // member is added.
                        gp.LstPromoteItem.Add(masterPlan);
                        lstGP.Add(gp);
                        ReBind_Group(lstPlan, gp, lstGP, masterPlan, lstGroup);
                    }
                }
            }
            return lstGP;
        }
        /// <summary>
        /// 递归方式建立组内关系
        /// </summary>
        /// <param name="gp">递归的组信息</param>
        /// <param name="lstGP">组的集合</param>
        /// <param name="master">商品和方案信息</param>
        private void ReBind_Group(List<t_rm_plan_master> lstTempPlan, t_rm_promotion_gp gp, List<t_rm_promotion_gp> lstGP, t_rm_plan_master master, List<int> lstGroup)
        {
            // Finds the position of the current member's group in lstGroup and returns at the last
            // level, so recursion depth never exceeds the number of distinct groups in the plan.
            int index = lstGroup.FindIndex(a => a.Equals(master.Group_NO));
            if (index + 1 >= lstGroup.Count)
            {
                return;
            }
            // Every member of the next group level is a candidate to join gp.
            var lstZh = lstTempPlan.FindAll(a => a.Group_NO == lstGroup[index+1]);
            //重复组号的循环查找
            foreach (t_rm_plan_master masterC in lstZh)
            {
                // The first candidate joins gp itself. Each later candidate of the same level
                // finds that level already present, so a copy of gp is made without that level's
                // member, and the candidate joins the copy. E.g. groups 1:{A} and 2:{B,C} yield g1
                // = A,B and g2 = A,C.
                if (gp.LstPromoteItem.Exists(a => a.Group_NO == masterC.Group_NO))
                {
                    t_rm_promotion_gp new_gp = new t_rm_promotion_gp();
                    new_gp.Ex_Group_No = string.Format("g{0}", (lstGP.Count + 1));
                    new_gp.Plan_No = masterC.plan_no;
                    // The copy keeps every member of gp outside the candidate's level, including
                    // deeper levels already added. Whenever an item repeats in the copy, NeedCheck
                    // is cleared and the item is listed once in LstSameItemGp.
                    foreach (t_rm_plan_master newmaster in gp.LstPromoteItem)
                    {
                        ///跳过相同组
                        if (newmaster.Group_NO != masterC.Group_NO)
                        {
                            ///低价商品特殊处理
                            if (new_gp.LstPromoteItem.FindIndex(a => a.Buy_Item == newmaster.Buy_Item) >= 0)
                            {
                                ///需要验证的金额和打折标志
                                new_gp.NeedCheck = false;
                                if (new_gp.LstSameItemGp.FindIndex(a => a.ToString() == newmaster.Buy_Item) < 0)
                                {
                                    new_gp.LstSameItemGp.Add(newmaster.Buy_Item);
                                }
                            }
                            new_gp.LstPromoteItem.Add(newmaster);
                        }
                    }
                    ///低价商品特殊处理
                    if (new_gp.LstPromoteItem.FindIndex(a => a.Buy_Item == masterC.Buy_Item) >= 0)
                    {
                        ///需要验证的金额和打折标志
                        new_gp.NeedCheck = false;
                        if (new_gp.LstSameItemGp.FindIndex(a => a.ToString() == masterC.Buy_Item) < 0)
                        {
                            new_gp.LstSameItemGp.Add(masterC.Buy_Item);
                        }
                    }
                    // The candidate is appended after the copied members, the copy is registered
                    // in lstGP, and recursion continues from the candidate into deeper levels of
                    // this new group.
                    new_gp.LstPromoteItem.Add(masterC);
                    lstGP.Add(new_gp);
                    ReBind_Group(lstTempPlan, new_gp, lstGP, masterC, lstGroup);
                }
                else
                {
                    ///低价商品特殊处理
                    if (gp.LstPromoteItem.FindIndex(a => a.Buy_Item == masterC.Buy_Item) >= 0)
                    {
                        ///需要验证的金额和打折标志
                        gp.NeedCheck = false;
                        if (gp.LstSameItemGp.FindIndex(a => a.ToString() == masterC.Buy_Item) < 0)
                        {
                            gp.LstSameItemGp.Add(masterC.Buy_Item);
                        }
                    }

                    // Otherwise the candidate extends gp in place, with the same same-item
                    // bookkeeping. gp is not added to lstGP again because the caller already
                    // registered it.
                    gp.LstPromoteItem.Add(masterC);
                    ReBind_Group(lstTempPlan, gp, lstGP, masterC, lstGroup);
                }
            }
        }

        #region 脱机下传的表
        /// <summary>
        /// 获取赠送明细
        /// </summary>
        /// <param name="planNo">方案编号</param>
        /// <param name="rowId">行号</param>
        /// <returns></returns>
        public DataTable GetSendDetail(string planNo, int rowId, int multiCount, bool _FImultipleFlag)
        {
            try
            {
                List<PromoteGift> giftList = new List<PromoteGift>();
                DataTable dt = null;
                // Routing only; the server and local queries take the same plan number and row id.
                if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
                {
                    dt = spCont.SParam.SGConn.ServerDal.GetSendDetail(planNo, rowId);
                }
                else
                {
                    dt = spCont.SParam.SGConn.LocalDal.GetSendDetail(planNo, rowId);
                }
                // Rows are grouped by plan_no and para_id into one PromoteGift each. A
                // BARCODE-prefixed row fills the item fields, and any other row's rule_val becomes
                // Gift_Qty.
                foreach (DataRow dr in dt.Rows)
                {
                    string plan_no = SISString.TryStr(dr["plan_no"]);
                    int row_id = SISString.TryInt(dr["para_id"]);
                    string rule_para = SISString.TryStr(dr["rule_para"]);
                    bool isItem = rule_para.ToUpper().StartsWith("BARCODE");
                    PromoteGift gift = giftList.Find(a => a.Plan_No == plan_no && a.Row_Id == row_id);
                    if (gift == null)
                    {
                        gift = new PromoteGift();
                        gift.Plan_No = plan_no;
                        gift.Row_Id = row_id;
                        giftList.Add(gift);
                    }
                    if (isItem)
                    {
                        gift.Item_No = SISString.TryStr(dr["item_no"]);
                        gift.Item_Name = SISString.TryStr(dr["item_name"]);
                        gift.Sale_Price = SISString.TryDec(dr["sale_price"]);
                        gift.Unit_No = SISString.TryStr(dr["unit_no"]);
                        gift.Item_Rem = SISString.TryStr(dr["item_rem"]);
                        gift.Item_Subno = SISString.TryStr(dr["item_subno"]); ;
                    }
                    else
                    {
                        gift.Gift_Qty = SISString.TryDec(dr["rule_val"]);
                    }
                }
                // The output has a fixed schema built here. item_barcode is always empty, and
                // _FImultipleFlag plays no part in this overload.
                DataTable dtGift = new DataTable();
                dtGift.Columns.Add("item_no", typeof(string));
                dtGift.Columns.Add("item_name", typeof(string));
                dtGift.Columns.Add("item_barcode", typeof(string));
                dtGift.Columns.Add("unit_no", typeof(string));
                dtGift.Columns.Add("sale_price", typeof(decimal));
                dtGift.Columns.Add("real_qty", typeof(decimal));
                dtGift.Columns.Add("base_real_qty", typeof(decimal));
                dtGift.Columns.Add("item_rem", typeof(string));
                dtGift.Columns.Add("item_subno", typeof(string));
                foreach (PromoteGift gift in giftList)
                {
                    DataRow drGift = dtGift.NewRow();
                    drGift["item_no"] = gift.Item_No;
                    drGift["item_name"] = gift.Item_Name;
                    drGift["item_barcode"] = string.Empty;
                    drGift["unit_no"] = gift.Unit_No;
                    drGift["sale_price"] = gift.Sale_Price;
                    // real_qty is the base quantity scaled by multiCount, e.g. Gift_Qty 2 with
                    // multiCount 3 gives real_qty 6 and base_real_qty 2.
                    drGift["real_qty"] = gift.Gift_Qty * multiCount;
                    drGift["base_real_qty"] = gift.Gift_Qty;
                    drGift["item_rem"] = gift.Item_Rem;
                    drGift["item_subno"] = gift.Item_Subno;
                    dtGift.Rows.Add(drGift);
                }
                return dtGift;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取赠送组明细（金额换购赠送）
        /// </summary>
        /// <param name="planNo">方案编号</param>
        /// <param name="multiCount">倍数</param>
        /// <returns></returns>
        public DataTable GetSendDetail(string planNo, int multiCount, bool _FImultipleFlag)
        {
            try
            {
                DataTable dtGift = null;
                if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
                {
                    // In this overload _FImultipleFlag is passed on to the query.
                    dtGift = spCont.SParam.SGConn.ServerDal.GetSendDetail(planNo, _FImultipleFlag);
                }
                else
                {
                    dtGift = spCont.SParam.SGConn.LocalDal.GetSendDetail(planNo, _FImultipleFlag);
                }
                // real_qty in the returned table is overwritten with itself times multiCount, e.g.
                // 1.5 with multiCount 4 becomes 6.
                foreach (DataRow dr in dtGift.Rows)
                {
                    var realQty = SISString.TryDec(dr["real_qty"]);
                    dr["real_qty"] = realQty * multiCount;
                }
                return dtGift;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取赠送组明细（金额换购）
        /// </summary>
        /// <param name="branch_no">门店</param>
        /// <param name="brand">包含品牌编号的集合</param>
        /// <param name="cls">包含类别编号的集合</param>
        /// <param name="item_no">方案编号</param>
        /// <param name="maxPrice">当前商品的价格</param>
        /// <param name="rule_no">方案规则编号</param>
        /// <returns></returns>
        public DataTable GetSendDetail(string branch_no, List<string> brand, List<string> cls, string item_no, decimal maxPrice, string rule_no)
        {
            // Routing only; the brand and class lists and the price are passed unchanged to either
            // store.
            if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
            {
                return spCont.SParam.SGConn.ServerDal.GetSendDetail(branch_no, brand, cls, item_no, maxPrice, rule_no);
            }
            return spCont.SParam.SGConn.LocalDal.GetSendDetail(branch_no, brand, cls, item_no, maxPrice, rule_no);
        }
        /// <summary>
        /// 查询混合计算的指定范围对应表
        /// </summary>
        /// <param name="plan_no"></param>
        /// <param name="range_flag"></param>
        /// <returns></returns>
        public DataTable GetMClsBrand(string plan_no, string range_flag)
        {
            try
            {
                DataTable dt = null;
                // Unlike the item-driven queries, this one and GetMClsBrandByPlan_no ignore
                // _isItemQLocal and follow the connection state alone.
                if (spCont.SParam.SGConn.IsConnectServer)
                {
                    dt = spCont.SParam.SGConn.ServerDal.GetMClsBrand(plan_no, range_flag);
                }
                else
                {
                    dt = spCont.SParam.SGConn.LocalDal.GetMClsBrand(plan_no, range_flag);
                }
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 按方案号查询混合计算的指定范围对应表
        /// </summary>
        /// <param name="plan_no"></param>
        /// <returns></returns>
        public DataTable GetMClsBrandByPlan_no(string plan_no)
        {
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                return spCont.SParam.SGConn.ServerDal.GetMClsBrandByPlan_no(plan_no);
            }
            return spCont.SParam.SGConn.LocalDal.GetMClsBrandByPlan_no(plan_no);
        }
        /// <summary>
        /// 检查VIp购买是否超过限制
        /// </summary>
        /// <param name="limitType">限制类型（VIP,ALL)</param>
        /// <param name="card_id">会员卡号</param>
        /// <returns>超过了返回0 未超过返回实际可以买的量 服务器断开的情况下返回0</returns>
        public decimal GetSoldQty(string limitType, string plan_no, string card_id, string itemNo)
        {
            // Sold quantities come only from the server. Offline the result is 0.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                return spCont.SParam.SGConn.ServerDal.GetSoldQty(limitType, plan_no, card_id, itemNo);
            }
            return 0;

        }
        /// <summary>
        /// 条带之类的活动在赠送条带的转化数量为0的情况
        /// 需要用更新为FI赠送的数量
        /// </summary>
        /// <returns></returns>
        public int UpdateMultiFlagForF()
        {
            // Always writes through the local store, whatever the connection state.
            return spCont.SParam.SGConn.LocalDal.UpdateMultiFlagForF();
        }
        #endregion
        #region 复合积分计算相关
        /// <summary>
        /// 获取赠送明细
        /// </summary>
        /// <param name="planNo">方案编号</param>
        /// <returns></returns>
        public List<t_rm_plan_gift> GetPlanDetailGift(string planNo)
        {
            DataTable dt = null;
            // Ignores _isItemQLocal; the connection state alone picks the store.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetPlanDetailGift(planNo);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetPlanDetailGift(planNo);
            }
            List<t_rm_plan_gift> lstPlanGift = new List<t_rm_plan_gift>();
            // No rows give an empty list, not null, unlike GetPlanMaster.
            if (dt == null || dt.Rows.Count == 0)
            {
                return lstPlanGift;
            }
            foreach (DataRow dr in dt.Rows)
            {
                string rulePara = SISString.TryStr(dr["rule_para"]);
                // Uses the same gift-id scheme as GetPlanMaster, but these gifts carry no RuleNo.
                // Rows with any other rule_para are ignored.
                if (rulePara.StartsWith("GID") || rulePara.StartsWith("GAM") || rulePara.StartsWith("GQT") || rulePara.StartsWith("GDATE") || rulePara.StartsWith("GSTARDAY"))
                {
                    var markLen = 3;
                    if (rulePara.StartsWith("GDATE")) markLen = 5;
                    if (rulePara.StartsWith("GSTARDAY")) markLen = 8;
                    var id = SISString.TryInt(rulePara.Substring(markLen));
                    t_rm_plan_gift gift = lstPlanGift.Find(g => g.ID == id);
                    if (gift == null)
                    {
                        gift = new t_rm_plan_gift { ID = id }; 
                        lstPlanGift.Add(gift); 
                    } 
                    if (rulePara.StartsWith("GID"))
                    {
                        gift.Type = SISString.TryStr(dr["rule_val"]);
                    }
                    else if (rulePara.StartsWith("GAM"))
                    {
                        gift.Value = SISString.TryDec(dr["rule_val"]);
                        gift.RulePara = rulePara;
                    }
                    else if (rulePara.StartsWith("GQT"))
                    {
                        gift.Qty = SISString.TryDec(dr["rule_val"]);
                    }     
                    else if (rulePara.StartsWith("GDATE"))
                    {
                        gift.VaildDayMode = SISString.TryStr(dr["rule_val"]);
                    };
                    if (rulePara.StartsWith("GSTARDAY"))
                    {
                        gift.Start_Day = SISString.TryDec(dr["rule_val"]); ;
                    }; 
                }
            }
            return lstPlanGift;
        }
        #endregion
        #region 服务端信息
        /// <summary>
        /// 获取参与促销的商品及其涉及的促销方案
        /// </summary>
        /// <returns></returns>
        public List<TItemInfo> GetPromotionInvolved(List<t_rm_saleflow> listSaleFlow, string branchNo)
        {
            // Works in two passes. The first pass finds plans active today by weekday mask; the
            // second reads their detail rows and matches them to the sale lines. The result keeps
            // only items whose sale price sits above what some involved plan would charge.
            DataTable dt = null;
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetPromotionInvolved(branchNo);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetPromotionInvolved(branchNo);
            }
            if (dt == null || dt.Rows.Count == 0) return null;

            var listPlan = new List<t_rm_plan_master>();
            var listPlanNo = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                // Only plans whose week mask allows today are kept. plan_desc is filled with the
                // VIP type name looked up in the local store, even when the server is connected.
                if (CheckWeek(SISString.TryStr(dr["week"])))
                {
                    var master = new t_rm_plan_master();
                    master.plan_no = SISString.TryStr(dr["plan_no"]);
                    master.vip_type = SISString.TryStr(dr["vip_type"]);
                    master.rule_no = SISString.TryStr(dr["rule_no"]);
                    master.sect_dis = SISString.TryStr(dr["sect_dis"]);
                    master.over_nodis = SISString.TryStr(dr["over_nodis"]);
                    master.plan_desc = SISString.TryStr((spCont.SParam.SGConn.LocalDal.GetVipTypeName(master.vip_type)));
                    listPlan.Add(master);
                    listPlanNo.Add(master.plan_no);
                }
            }
            if (dt != null) dt.Dispose();
            // No plan allowed today returns null before the detail query runs.
            if (listPlanNo.Count == 0) return null;

            dt = null;
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetPlanDetailsByPlanNo(listPlanNo);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetPlanDetailsByPlanNo(listPlanNo);
            }
            if (dt == null || dt.Rows.Count == 0) return null;
            // listPlanNo is reused. From here it collects only the plans whose ITEM rows name an
            // item on the sale.
            listPlanNo.Clear();

            var listItem = new List<TItemInfo>();
            foreach (t_rm_saleflow item in listSaleFlow)
            {
                // Lines with sell_way C or promote_flag N take no part in either the plan matching
                // or the item list.
                if (item.sell_way == "C" || item.promote_flag == "N") continue;

                // The view filter selects ITEM rows whose value equals the line's item number, and
                // each plan found is recorded once.
                dt.DefaultView.RowFilter = string.Format("rule_para LIKE 'ITEM%' AND rule_val = '{0}'", item.item_no);
                foreach (DataRowView drv in dt.DefaultView)
                {
                    string planNo = SISString.TryStr(drv["plan_no"]);
                    if (!listPlanNo.Contains(planNo))
                    {
                        listPlanNo.Add(planNo);
                    }
                }

                // Lines with the same item, sale price and plan_no merge into one TItemInfo with
                // summed quantity. Because of this merge the list holds at most one match, which
                // SingleOrDefault requires.
                TItemInfo i = listItem.SingleOrDefault(t =>
                    t.item_no == item.item_no &&
                    t.sale_price == item.sale_price &&
                    t.plan_no == item.plan_no);
                if (i == null)
                {
                    i = new TItemInfo();
                    i.item_no = item.item_no;
                    i.item_name = item.item_name;
                    i.sale_qty = item.sale_qnty;
                    i.sale_price = item.sale_price;
                    i.plan_no = item.plan_no;           //组合销售
                    i.source_price = item.source_price;
                    i.InvolvedSalePlans = new List<t_rm_plan_master>();
                    listItem.Add(i);
                }
                else
                {
                    i.sale_qty += item.sale_qnty;
                }
            }

            // Items whose net quantity is zero or below are dropped, e.g. a sale of 2 offset by a
            // return of -2.
            for (int i = listItem.Count - 1; i >= 0; i--)
            {
                if (listItem[i].sale_qty <= 0)
                {
                    listItem.RemoveAt(i);
                }
            }

            // Plans not named by any sale item are removed. For the rest, detail rows are grouped
            // by row_id into PlanDetail entries.
            for (int i = listPlan.Count - 1; i >= 0; i--)
            {
                if (!listPlanNo.Contains(listPlan[i].plan_no))
                {
                    listPlan.RemoveAt(i);
                    continue;
                }

                dt.DefaultView.RowFilter = string.Format("plan_no = '{0}'", listPlan[i].plan_no);
                t_rm_plan_master master = listPlan.Single(p => p.plan_no == listPlan[i].plan_no);
                foreach (DataRowView drv in dt.DefaultView)
                {
                    decimal rowId = SISString.TryDec(drv["row_id"]);
                    PlanDetail pd = master.Details.SingleOrDefault(d => d.row_id == rowId);
                    if (pd == null)
                    {
                        pd = new PlanDetail();
                        pd.row_id = rowId;
                        master.Details.Add(pd);
                    }
                    var ruleName = SISString.TryStr(drv["rule_para"]);
                    var val = SISString.TryStr(drv["rule_val"]);
                    // ITEM rows set the detail's item and attach the plan once to each matching
                    // TItemInfo. R rows hold a discount for DQ or a special price for PQ and PG. T
                    // rows hold a buy quantity, and G rows a group id normalised through TryInt.
                    if (ruleName.StartsWith("ITEM"))
                    {
                        pd.item_no = val;
                        pd.item_name = spCont.SParam.SGConn.LocalDal.GetItemName(pd.item_no);
                        listItem.Where(t => t.item_no == val && t.InvolvedSalePlans.Count(p => p.plan_no == master.plan_no) == 0)
                            .ToList().ForEach(t => t.InvolvedSalePlans.Add(master));
                    }
                    else if (ruleName.StartsWith("R"))
                    {
                        switch (master.rule_no)
                        {
                            case "DQ":
                                pd.discount = SISString.TryDec(val);
                                break;
                            case "PQ":
                            case "PG":
                                pd.spec_price = SISString.TryDec(val);
                                break;
                        }
                    }
                    else if (ruleName.StartsWith("T"))
                    {
                        pd.buy_qty = SISString.TryDec(val);
                    }
                    else if (ruleName.StartsWith("G"))
                    {
                        pd.group_id = SISString.TryInt((val)).ToString();
                    }
                }
            }
            dt.Dispose();
            // If no plan is named by any sale item, null is returned.
            if (listPlan.Count == 0) return null;

            // A plan stays attached to an item only if one of its details for that item undercuts
            // the sale price: either discount × source_price or a positive spec_price below
            // sale_price. E.g. source 10, sale 9 and discount 0.8 give 8 < 9, so the plan stays.
            // Items left with no plan are removed.
            for (int i = listItem.Count - 1; i >= 0; i--)
            {
                for (int j = listItem[i].InvolvedSalePlans.Count - 1; j >= 0; j--)
                {
                    bool promote = true;
                    foreach (PlanDetail d in listItem[i].InvolvedSalePlans[j].Details)
                    {
                        if (d.item_no == listItem[i].item_no)
                        {
                            if (d.discount > 0 && (d.discount * listItem[i].source_price) < listItem[i].sale_price)
                            {
                                promote = false;
                                break;
                            }
                            if (d.spec_price > 0 && d.spec_price < listItem[i].sale_price)
                            {
                                promote = false;
                                break;
                            }
                        }
                    }
                    if (promote) listItem[i].InvolvedSalePlans.RemoveAt(j);
                }
                if (listItem[i].InvolvedSalePlans.Count == 0) listItem.RemoveAt(i);
            }

            return listItem;
        }
        /// <summary>
        /// Reads a seven-character day mask that starts on Monday: Monday maps to index 0 and
        /// Sunday to 6, so 1111100 passes Monday to Friday. Null or shorter masks give false.
        /// </summary>
        private bool CheckWeek(string week)
        {
            if (string.IsNullOrEmpty(week) || week.Length < 7)
            {
                return false;
            }
            int weekValue = -1;
            if (DateTime.Today.DayOfWeek == DayOfWeek.Sunday)
            {
                weekValue = 6;
            }
            else
            {
                weekValue = (int)DateTime.Today.DayOfWeek - 1;
            }
            return week[weekValue] == '1';
        }
        /// <summary>
        /// 获取方案是否积分控制
        /// </summary>
        /// <param name="plan_no"></param>
        /// <returns></returns>
        public bool NotAccFlag(string plan_no)
        {
            // plan_no is trimmed before querying, and _isItemQLocal is not consulted.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                return spCont.SParam.SGConn.ServerDal.NotAccFlag(plan_no.Trim());
            }
            return spCont.SParam.SGConn.LocalDal.NotAccFlag(plan_no.Trim());
        }
        #endregion
        #region 判断字段是否已经存在
        /// <summary>
        /// 判断一个字段是否存在于指定的表里面
        /// </summary>
        /// <param name="tablename">表明</param>
        /// <param name="types">字段</param>
        /// <returns></returns>
        public bool IsColumnExists(string tablename, string types)
        {
            bool ok = false;
            // Online it asks the server database helper directly rather than going through
            // ServerDal.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                ok = spCont.SParam.dbHelper.ColumnExists(tablename, types);
            }
            else
            {
                ok = spCont.SParam.SGConn.LocalDal.IsColumnExist(tablename, types);
            }
            return ok;
        }
        #endregion
        #region 新增
        /// <summary>
        /// 获取方案特殊日促销信息
        /// </summary>
        /// <param name="plan_no"></param>
        /// <returns></returns>
        public List<t_pub_vip_day> GetVipDay(string plan_no)
        {
            DataTable dt = null;
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetVipDay(plan_no);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetVipDay(plan_no);
            }
            List<t_pub_vip_day> lstvipday = new List<t_pub_vip_day>();
            // An empty result gives an empty list. is_vip_day and is_spec_day are true only for 1,
            // with 0 passed to TryStr as the fallback text.
            if (dt == null || dt.Rows.Count == 0) return lstvipday;
            foreach (DataRow dr in dt.Rows)
            {
                t_pub_vip_day day = new t_pub_vip_day();
                day.plan_no = SISString.TryStr(dr["plan_no"]);
                day.is_vip_day = SISString.TryStr(dr["is_vip_day"], "0") == "1";
                day.vip_day_list = SISString.TryStr(dr["vip_day_list"]);
                day.is_spec_day = SISString.TryStr(dr["is_spec_day"], "0") == "1";
                day.spec_day_type = SISString.TryStr(dr["spec_day_type"]);
                day.spec_valid_type = SISString.TryStr(dr["spec_valid_type"]);
                lstvipday.Add(day);
            }
            return lstvipday;
        }
        /// <summary>
        /// Server-only; returns null while disconnected. GetPlanOfFQ below behaves the same way.
        /// </summary>
        public DataTable Get_sendfq_pos(string branch_no, string card_type, string cardId, string cur_items)
        {
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                return spCont.SParam.SGConn.ServerDal.Get_sendfq_pos(branch_no, card_type, cardId, cur_items);
            }
            return null;
        }
        public DataTable GetPlanOfFQ(string plans)
        {
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                return spCont.SParam.SGConn.ServerDal.GetPlanOfFQ(plans);
            }
            return null;
        }
        /// <summary>
        /// Always calls ServerDal, with no connection check.
        /// </summary>
        public PosSqlClass UpdateFQ_dec_qty(string cardId, string planNo, string icb_type, string icb_no, decimal dec_qty)
        {
            return spCont.SParam.SGConn.ServerDal.UpdateFQ_dec_qty(cardId, planNo, icb_type, icb_no, dec_qty);
        }
        /// <summary>
        /// Overload that runs the update inside the caller's transaction and returns its integer
        /// result.
        /// </summary>
        public int UpdateFQ_dec_qty(string cardId, string planNo, string icb_type, string icb_no, decimal dec_qty, IDbTransaction objTrans)
        {
            return spCont.SParam.SGConn.ServerDal.UpdateFQ_dec_qty(cardId, planNo, icb_type, icb_no, dec_qty, objTrans);
        }
        public List<PromoteGift> GetPromoteFQ(string branchNo)
        {
            DataTable dt = null;
            List<PromoteGift> giftList = new List<PromoteGift>();
            // The server query is scoped by branch, while the local query takes no branch.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetPromoteFQ(branchNo);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetPromoteFQ();
            }
            if (dt == null || dt.Rows.Count == 0) return giftList;
            string curTime = DateTime.Now.ToString("HH:mm:ss");
            string begin_time = string.Empty, end_time = string.Empty, value = string.Empty;
            DateTime curDateTime;
            int w = 0;
            foreach (DataRow dr in dt.Rows)
            {
                value = SISString.TryStr(dr["rule_para"]);
                // R1, T1 and BARCODE1 rows are skipped. Every other row that passes the time and
                // weekday tests becomes a PromoteGift, with rule_val as Item_No and rule_para as
                // Item_Name.
                if (value == "R1" || value == "T1" || value == "BARCODE1")
                {
                    continue;
                }
                value = SISString.TryStr(dr["is_time"]);
                // Here the time flag is Y, and the window is checked by comparing HH:mm:ss text.
                // E.g. 08:30:00 sorts before 09:00:00, so a 09:00:00 to 18:00:00 window skips the
                // row. Stored times must use the same zero-padded form for this ordering to hold.
                if (value == "Y")
                {
                    begin_time = SISString.TryStr(dr["time_begin"]);
                    end_time = SISString.TryStr(dr["time_end"]);
                    if (string.Compare(curTime, begin_time) < 0 || string.Compare(curTime, end_time) > 0)
                    {
                        continue;
                    }
                }
                // The weekday comes from the row's curr_date, not the local clock, and uses the
                // same Monday-first mask as CheckWeek. A mask of any other length skips the
                // weekday test.
                curDateTime = Convert.ToDateTime(dr["curr_date"]);
                w = (int)curDateTime.DayOfWeek;
                value = SISString.TryStr(dr["week"]);
                if (value.Length == 7)
                {
                    if (w == 0) w = 6; else w--;
                    if (value.Substring(w, 1) != "1")
                        continue;
                }
                giftList.Add(new PromoteGift { Item_No = SISString.TryStr(dr["rule_val"]), Item_Name = SISString.TryStr(dr["rule_para"]) });
            }
            dt.Dispose();
            return giftList;
        }
        /// <summary>
        /// VIP限制数量
        /// </summary>
        /// <param name="planNo"></param>
        /// <param name="range_flag"></param>
        /// <param name="buy_item"></param>
        /// <param name="planConfirmDate"></param>
        /// <param name="cardId"></param>
        /// <param name="byDay"></param>
        /// <returns></returns>
        public int GetVipLimitCount(string planNo, string range_flag, string buy_item, DateTime planConfirmDate, string cardId, bool byDay = false)
        {
            // Server-only. A null or DBNull answer, and every offline call, give 0.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                object o = spCont.SParam.SGConn.ServerDal.GetVipLimitCount(planNo, range_flag, buy_item, planConfirmDate, cardId, byDay);
                if (o == null || o == DBNull.Value) return 0;
                return Convert.ToInt32(o);
            }
            return 0;

        }
        /// <summary>
        /// 获取方案规则值，用于判断是否发券、发现、限额发券等
        /// </summary>
        /// <param name="planNo"></param>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public decimal GetPlanRuleValue(string planNo, string paramName)
        {
            // Same null and offline handling as GetVipLimitCount, with the value converted by
            // TryDec.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                object o = spCont.SParam.SGConn.ServerDal.GetPlanRuleValue(planNo, paramName);
                if (o == null || o == DBNull.Value) return 0;
                return SISString.TryDec(o);
            }
            return 0;
        }
        /// <summary>
        /// 获取送积分倍数
        /// </summary>
        /// <param name="plan_no"></param>
        /// <returns></returns>
        public decimal GetEtGiveQty(string plan_no)
        {
            // Offline the multiplier is 0.
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                return SISString.TryDec(spCont.SParam.SGConn.ServerDal.GetEtGiveQty(plan_no));
            }
            return 0;
        }
        /// <summary>
        /// 获取特价/水晶促销
        /// </summary>
        /// <param name="promType">@ 特价，9水晶</param>
        /// <returns></returns>
        public List<t_rm_spec_price> GetPromSpecPrice(string promType, string branchNo, string vipType)
        {
            // Returns an empty list when offline, when promType is empty, or when the query finds
            // no rows.
            List<t_rm_spec_price> lstSpecPrice = new List<t_rm_spec_price>();
            if (!spCont.SParam.SGConn.IsConnectServer)
            {
                return lstSpecPrice;
            }
            if (string.IsNullOrEmpty(promType))
            {
                return lstSpecPrice;
            }
            DataTable dt = spCont.SParam.SGConn.ServerDal.GetPromSpecPrice(promType, branchNo, vipType);
            if (dt == null || dt.Rows.Count == 0)
            {
                return lstSpecPrice;
            }
            // promType decides which columns are read. @ adds num_flag and discount to the common
            // sheet_no, cls_no, pp_no, reach_val and vip_type; 9 reads only the common ones; p
            // adds num_flag; m adds num_flag, add_val and send_val. p and m match either case, and
            // any other type yields an empty list although the query ran.
            if (promType == "@")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    t_rm_spec_price price = new t_rm_spec_price();
                    price.sheet_no = SISString.TryStr(dr["sheet_no"]);
                    price.cls_no = SISString.TryStr(dr["cls_no"]);
                    price.pp_no = SISString.TryStr(dr["pp_no"]);
                    price.reach_val = SISString.TryDec(dr["reach_val"]);
                    price.vip_type = SISString.TryStr(dr["vip_type"]);
                    price.num_flag = SISString.TryStr(dr["num_flag"]);
                    price.discount = SISString.TryDec(dr["discount"]);
                    lstSpecPrice.Add(price);
                }
            }
            if (promType == "9")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    t_rm_spec_price price = new t_rm_spec_price();
                    price.sheet_no = SISString.TryStr(dr["sheet_no"]);
                    price.cls_no = SISString.TryStr(dr["cls_no"]);
                    price.pp_no = SISString.TryStr(dr["pp_no"]);
                    price.reach_val = SISString.TryDec(dr["reach_val"]);
                    price.vip_type = SISString.TryStr(dr["vip_type"]);
                    lstSpecPrice.Add(price);
                }
            }
            if (promType.ToLower() == "p")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    t_rm_spec_price price = new t_rm_spec_price();
                    price.sheet_no = SISString.TryStr(dr["sheet_no"]);
                    price.cls_no = SISString.TryStr(dr["cls_no"]);
                    price.pp_no = SISString.TryStr(dr["pp_no"]);
                    price.reach_val = SISString.TryDec(dr["reach_val"]);
                    price.vip_type = SISString.TryStr(dr["vip_type"]);
                    price.num_flag = SISString.TryStr(dr["num_flag"]);
                    lstSpecPrice.Add(price);
                }
            }
            if (promType.ToLower() == "m")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    t_rm_spec_price price = new t_rm_spec_price();
                    price.sheet_no = SISString.TryStr(dr["sheet_no"]);
                    price.cls_no = SISString.TryStr(dr["cls_no"]);
                    price.pp_no = SISString.TryStr(dr["pp_no"]);
                    price.reach_val = SISString.TryDec(dr["reach_val"]);
                    price.vip_type = SISString.TryStr(dr["vip_type"]);
                    price.num_flag = SISString.TryStr(dr["num_flag"]);
                    price.add_val = SISString.TryDec(dr["add_val"]);
                    price.send_val = SISString.TryDec(dr["send_val"]);
                    lstSpecPrice.Add(price);
                }
            }
            return lstSpecPrice;
        }
        /// <summary>
        /// Server-only with no connection check. GetVB below is the same.
        /// </summary>
        public DataTable GetPromSpecPriceItems(string inSheetNos, string branchNo)
        {
            return spCont.SParam.SGConn.ServerDal.GetPromSpecPriceItems(inSheetNos, branchNo);
        }
        /// <summary>
        /// 获取数据库满百赠M配置数据（节日VIP包场）
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="vipType"></param>
        /// <returns></returns>
        public DataTable GetVB(string branchNo, string vipType)
        {
            return spCont.SParam.SGConn.ServerDal.GetVB(branchNo, vipType);
        }
        /// <summary>
        /// Builds one t_rm_promotion_dm per plan, holding its class, brand or item ranges and its
        /// T/R amount tiers. The caller's lstPlanNo is extended with every plan seen.
        /// </summary>
        public List<t_rm_promotion_dm> GetPromotionOfDM(string branchNo, string vipType, List<string> lstPlanNo)
        {
            DataTable dt = null;
            if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetPlanOfDM(branchNo, vipType);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetPlanOfDM(branchNo, vipType);
            }
            //进行促销时间的判断 客户端的结果集中指定时间的促销方案不符合的(SQL不方便处理，所以在断里面进行处理)
            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("is_time"))
            {
                // Same time-window pruning as in GetPromotionOfPG before any folding.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    DataRow dr = dt.Rows[i];
                    if (SISString.Str2Str(dr["is_time"].ToString().ToUpper()) == "1")
                    {
                        var beginDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd ") + dr["time_begin"].ToString());
                        var endDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd ") + dr["time_end"].ToString());
                        //不符合时间的促销方案，进行剔除
                        if (DateTime.Now < beginDate || DateTime.Now > endDate)
                        {
                            dt.Rows[i].Delete();
                        }
                    }
                }
                dt.AcceptChanges();
            }
            if (dt == null || dt.Rows.Count == 0)
                return null;
            string plan_no = string.Empty;
            string range_flag = string.Empty;
            string rule_para = string.Empty, rule_val = string.Empty;
            List<t_rm_plan_master> lstMaster = new List<t_rm_plan_master>();
            foreach (DataRow dr in dt.Rows)
            {
                plan_no = SISString.TryStr(dr["plan_no"]);
                range_flag = SISString.TryStr(dr["range_flag"]);
                rule_para = SISString.TryStr(dr["rule_para"]);
                rule_val = SISString.TryStr(dr["rule_val"]);
                if (!lstPlanNo.Contains(plan_no))
                {
                    lstPlanNo.Add(plan_no);
                }
                // One master per plan_no whatever the row. range_flag, sect_dis and over_nodis
                // come from the plan's first row, while EXT and ONL rows are collected across all
                // of its rows.
                t_rm_plan_master masterPlan = lstMaster.Find(a => a.plan_no == plan_no);
                if (masterPlan == null)
                {
                    masterPlan = new t_rm_plan_master();
                    masterPlan.plan_no = plan_no;
                    masterPlan.range_flag = range_flag;
                    masterPlan.sect_dis = SISString.TryStr(dr["sect_dis"]);
                    masterPlan.over_nodis = SISString.TryStr(dr["over_nodis"]);
                    lstMaster.Add(masterPlan);
                }
                if (rule_para.StartsWith("EXT"))
                {
                    masterPlan.ExtItems.Add(rule_val);
                }
                else if (rule_para.StartsWith("ONL"))
                {
                    masterPlan.OnlItems.Add(rule_val);
                }
            }
            List<t_rm_promotion_dm> lstDM = new List<t_rm_promotion_dm>();

            foreach (t_rm_plan_master masterPlan in lstMaster)
            {
                t_rm_promotion_dm dm = new t_rm_promotion_dm();
                dm.Plan_No = masterPlan.plan_no;
                dm.range_flag = masterPlan.range_flag;
                string flag = "";
                if (masterPlan.range_flag == "B") flag = "BRAND";
                else if (masterPlan.range_flag == "C") flag = "CLS";
                else if (masterPlan.range_flag == "I") flag = "ITEM";
                int itemCount = SISString.TryInt(dt.Compute("count(row_id)", string.Format("plan_no='{0}' and rule_para like '{1}%'",
                    masterPlan.plan_no, flag)), 0);
                // Range values are fetched as prefix plus 1 up to the count, so suffixes must run
                // contiguously from 1. E.g. CLS1, CLS2 and CLS4 count 3, and CLS4 is never read.
                for (int i = 1; i <= itemCount; i++)
                {
                    range_flag = masterPlan.range_flag.Trim().ToUpper();
                    // For flags other than C, B or I, the lookup is a NONE row whose row_id equals
                    // the counter.
                    string where = string.Format(" plan_no='{0}' and row_id= {1} and rule_para like 'NONE%'",
                        masterPlan.plan_no, i);
                    if (range_flag == "C")
                    {
                        where = string.Format(" plan_no='{0}' and rule_para='CLS{1}'", masterPlan.plan_no, (i));
                    }
                    else if (range_flag == "B")
                    {
                        where = string.Format(" plan_no='{0}' and rule_para='BRAND{1}'", masterPlan.plan_no, (i));
                    }
                    else if (range_flag == "I")
                    {
                        where = string.Format(" plan_no='{0}' and rule_para='ITEM{1}'", masterPlan.plan_no, (i));
                    }
                    DataRow[] rows = dt.Select(where);
                    if (rows != null && rows.Length > 0)
                    {
                        t_rm_plan_master mst = new t_rm_plan_master();
                        // Each range entry shares the plan's ExtItems and OnlItems list objects,
                        // so a later change to one list shows in every entry.
                        mst.ExtItems = masterPlan.ExtItems;
                        mst.OnlItems = masterPlan.OnlItems;
                        mst.Buy_Item = rows[0]["rule_val"].ToString();
                        mst.sect_dis = masterPlan.sect_dis;
                        mst.over_nodis = masterPlan.over_nodis;
                        dm.ListRange.Add(mst);
                    }
                }
                //过滤金额划段
                int tCount = SISString.TryInt(dt.Compute("count(row_id)", string.Format("plan_no='{0}' and rule_para like 'T%'", masterPlan.plan_no)), 0);
                int rCount = SISString.TryInt(dt.Compute("count(row_id)", string.Format("plan_no='{0}' and rule_para like 'R%'", masterPlan.plan_no)), 0);
                for (int i = 1, c = (tCount < rCount ? tCount : rCount); i <= c; i++)
                {
                    string where = string.Format(" plan_no='{0}' and rule_para='T{1}'",
                        masterPlan.plan_no, (i));
                    DataRow[] rows = dt.Select(where);
                    decimal tVal = 0;
                    if (rows != null && rows.Length > 0)
                    {
                        tVal = SISString.TryDec(rows[0]["rule_val"].ToString());
                    }
                    where = string.Format(" plan_no='{0}' and rule_para='R{1}'",
                        masterPlan.plan_no, (i));
                    rows = dt.Select(where);
                    decimal rVal = 0;
                    if (rows != null && rows.Length > 0)
                    {
                        rVal = SISString.TryDec(rows[0]["rule_val"].ToString());
                    }
                    if (tVal > 0 && rVal > 0)
                    {
                        // DtCond receives threshold and result pairs in ascending suffix order.
                        dm.DtCond.Rows.Add(tVal, rVal);
                    }
                }
                lstDM.Add(dm);
            }
            return lstDM;
        }
        /// <summary>
        /// Variant for known plan numbers. It has no time filter and no EXT, ONL, sect_dis or
        /// over_nodis, and its loop bounds come from max(row_id) instead of a row count.
        /// </summary>
        public List<t_rm_promotion_dm> GetPromotionOfDMByPlanNo(string branchNo, List<string> lstPlanNo)
        {
            DataTable dt = null;
            if (spCont.SParam.SGConn.IsConnectServer && !_isItemQLocal)
            {
                dt = spCont.SParam.SGConn.ServerDal.GetPlanOfDMByPlanNo(lstPlanNo);
            }
            else
            {
                dt = spCont.SParam.SGConn.LocalDal.GetPlanOfDMByPlanNo(lstPlanNo);
            }
            if (dt == null || dt.Rows.Count == 0)
                return null;
            string plan_no = string.Empty;
            string range_flag = string.Empty;

            List<t_rm_plan_master> lstMaster = new List<t_rm_plan_master>();
            foreach (DataRow dr in dt.Rows)
            {
                plan_no = SISString.TryStr(dr["plan_no"]);
                range_flag = SISString.TryStr(dr["range_flag"]);
                if (!lstPlanNo.Contains(plan_no))
                {
                    lstPlanNo.Add(plan_no);

                }
                t_rm_plan_master masterPlan = lstMaster.Find(a => a.plan_no == plan_no);
                if (masterPlan == null)
                {
                    masterPlan = new t_rm_plan_master();
                    masterPlan.plan_no = plan_no;
                    masterPlan.range_flag = range_flag;
                    lstMaster.Add(masterPlan);
                }
            }
            List<t_rm_promotion_dm> lstDM = new List<t_rm_promotion_dm>();

            foreach (t_rm_plan_master masterPlan in lstMaster)
            {
                t_rm_promotion_dm dm = new t_rm_promotion_dm();
                dm.Plan_No = masterPlan.plan_no;
                dm.range_flag = masterPlan.range_flag;
                // The loop bound is the largest row_id that the filter returns for the plan, so
                // range suffixes are probed from 1 up to it.
                int itemCount = SISString.TryInt(dt.Compute("max(row_id)", string.Format("plan_no='{0}' and (rule_para not like 'T%' or rule_para not like 'R%')",
                    masterPlan.plan_no)), 0);
                for (int i = 1; i <= itemCount; i++)
                {
                    range_flag = masterPlan.range_flag.Trim().ToUpper();
                    // For flags other than C, B or I, the fallback matches NONE{i} by rule_para
                    // rather than by row_id.
                    string where = string.Format(" plan_no='{0}' and rule_para='NONE{1}'",
                        masterPlan.plan_no, i);
                    if (range_flag == "C")
                    {
                        where = string.Format(" plan_no='{0}' and rule_para='CLS{1}'", masterPlan.plan_no, (i));
                    }
                    else if (range_flag == "B")
                    {
                        where = string.Format(" plan_no='{0}' and rule_para='BRAND{1}'", masterPlan.plan_no, (i));
                    }
                    else if (range_flag == "I")
                    {
                        where = string.Format(" plan_no='{0}' and rule_para='ITEM{1}'", masterPlan.plan_no, (i));
                    }
                    DataRow[] rows = dt.Select(where);
                    if (rows != null && rows.Length > 0)
                    {
                        t_rm_plan_master mst = new t_rm_plan_master();

                        mst.Buy_Item = rows[0]["rule_val"].ToString();

                        dm.ListRange.Add(mst);
                    }
                }
                //过滤金额划段
                int tCount = SISString.TryInt(dt.Compute("max(row_id)", string.Format("plan_no='{0}' and rule_para like 'T%'", masterPlan.plan_no)), 0);
                int rCount = SISString.TryInt(dt.Compute("max(row_id)", string.Format("plan_no='{0}' and rule_para like 'R%'", masterPlan.plan_no)), 0);
                for (int i = 1, c = (tCount < rCount ? tCount : rCount); i <= c; i++)
                {
                    string where = string.Format(" plan_no='{0}' and rule_para='T{1}'",
                        masterPlan.plan_no, (i));
                    DataRow[] rows = dt.Select(where);
                    decimal tVal = 0;
                    if (rows != null && rows.Length > 0)
                    {
                        tVal = SISString.TryDec(rows[0]["rule_val"].ToString());
                    }
                    where = string.Format(" plan_no='{0}' and rule_para='R{1}'",
                        masterPlan.plan_no, (i));
                    rows = dt.Select(where);
                    decimal rVal = 0;
                    if (rows != null && rows.Length > 0)
                    {
                        rVal = SISString.TryDec(rows[0]["rule_val"].ToString());
                    }
                    if (tVal > 0 && rVal > 0)
                    {
                        dm.DtCond.Rows.Add(tVal, rVal);
                    }
                }
                lstDM.Add(dm);
            }
            return lstDM;
        }
        /// <summary>
        /// Server-only; offline the check reports false.
        /// </summary>
        public bool GiftBagNoDetail(string item_no)
        {
            if (spCont.SParam.SGConn.IsConnectServer)
            {
                return spCont.SParam.SGConn.ServerDal.GiftBagNoDetail(item_no);
            }
            return false;
        }
        #endregion
    }
}
