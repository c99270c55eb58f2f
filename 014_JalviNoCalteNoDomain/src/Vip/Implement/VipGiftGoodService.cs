/*
 * Records goods given to member cards as t_rm_giftgoodsvip rows through a repository created with
 * the service. One overload stores a single prepared row and reports whether the save changed
 * anything. The other parses the command's ItemNoWithQty text into item numbers with positive
 * quantities. It builds one row per item from the command's card, dates, operator, branch and flow
 * number, and saves the rows together. The outcome is wrapped in an ExecuteResult, and any
 * exception becomes a logged failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    using Common = JalviNo.CalteNo.Common;
    public class VipGiftGoodService : IVipGiftGoodService
    {
        EvmetorRepository db;
        public VipGiftGoodService()
        {
            db = new EvmetorRepository();
        }
        /// <summary>
        /// 赠送会员商品
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public bool SendToVip(t_rm_giftgoodsvip t)
        {
            db.Add(t);
            return db.SaveChanges() > 0;
        }

        /// <summary>
        /// 会员赠送商品
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public JalviNo.CalteNo.Common.ExecuteResult SendToVip(CalteNo.Domain.Vip.Command.VipSendGoodsCommand t)
        {
            try
            {
                Common.Logger.Debug("赠送会员商品开始");
                Dictionary<string, int> GiftItem = new Dictionary<string, int>();//存放赠品信息，避免重复
                if (!string.IsNullOrWhiteSpace(t.ItemNoWithQty))
                {
                    // Entries are separated by '|', and each holds an item number and quantity
                    // split by '$'. For example, "A01$2|B02$0|C03" keeps only A01 with quantity 2:
                    // B02's quantity is not positive and C03 has no '$'.
                    if (t.ItemNoWithQty.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Count() > 0
                        )
                    {
                        string[] itemNoWithQty = t.ItemNoWithQty.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var str1 in itemNoWithQty)
                        {
                            if (str1.Split('$').Count() >= 2)
                            {
                                if (!string.IsNullOrWhiteSpace(Common.SIConverter.TryStr(str1.Split('$')[0])))
                                {
                                    if (Common.SIConverter.TryInt(str1.Split('$')[1]) > 0)
                                    {
                                        // Dictionary.Add throws on an item number already present,
                                        // so a repeated item lands in the catch below and the
                                        // whole gift fails with no rows saved.
                                        GiftItem.Add(Common.SIConverter.TryStr(str1.Split('$')[0]), Common.SIConverter.TryInt(str1.Split('$')[1]));

                                    }
                                }
                            }
                        }
                    }
                }
                List<t_rm_giftgoodsvip> list = new List<t_rm_giftgoodsvip>();
                foreach (var kv in GiftItem)
                {
                    // Each row starts with gift_flag "0" and the current local time. Its validity
                    // dates are copied unchanged from the command.
                    t_rm_giftgoodsvip m = new t_rm_giftgoodsvip()
                    {
                        card_id = t.CardId
                        ,
                        item_no = kv.Key
                        ,
                        gift_nums = kv.Value
                        ,
                        gift_flag = "0"
                        ,
                        gift_date = DateTime.Now
                        ,
                        valid_start_date = t.BeginDate
                        ,
                        valid_end_date = t.EndDate
                        ,
                        gift_oper_id = t.OperId
                        ,
                        gift_branch_no = t.BranchNo
                        ,
                        send_flowno = t.FlowNo

                    };
                    list.Add(m);
                }
                // An empty list, from blank input or from entries all filtered out, fails without
                // touching the database.
                if (list.Count > 0)
                {
                    db.Add(list);
                    return Common.ExecuteResult.Excute(db.SaveChanges() > 0);
                }
                else
                {
                    return Common.ExecuteResult.Excute(false, "实际可赠送明细为空");
                }
            }
            catch (Exception e)
            {
                Common.Logger.Error(string.Format("赠送会员商品失败:{0}", e.ToString()));
                return Common.ExecuteResult.Excute(false, "赠送出现异常错误");
            }
        }
    }
}
