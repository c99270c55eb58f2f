using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Feature.Command;
using JalviNo.CalteNo.Domain.Feature.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure;
using System.Data;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity.Vip;
using System.Data.SqlClient;

namespace JalviNo.CalteNo.Domain.Feature.Implement
{
    /// <summary>
    /// Both Execute overloads share the same _db, so a transaction begun on it covers every raw SQL
    /// statement and procedure call made through _db.Database during one call; the validator is
    /// used only by the refund and the setting service only for the auto-downgrade switch.
    /// </summary>
    public class VipPlusService:IVipPlusService
    {
        /// <summary>
        /// Serves LINQ reads and raw SQL alike; because reads inside the transaction go through
        /// this same context, they see rows written earlier in the same call.
        /// </summary>
        EvmetorRepository _db;
        IVipPlusValidator _vipPlusValidator;
        IVipSettingService _vipSettingService;

        /// <summary>
        /// Creates concrete collaborators directly, so each service instance owns its own context;
        /// replacing any of them for tests means changing this constructor.
        /// </summary>
        public VipPlusService() 
        {
            _db = new EvmetorRepository();
            _vipPlusValidator = new VipPlusValidator();
            _vipSettingService = new VipSettingService();
        }

        #region 充值赠送PLUS
        /// <summary>
        /// Returns success once every requested plan number has been processed and committed. Plan
        /// numbers in t.SendPlus that are not in the eligible list are skipped without error, so an
        /// empty or fully ineligible list still returns success with no rows written, although a
        /// sheet number has already been taken.
        /// </summary>
        public ExecuteResult Execute(VipCardRechargeSendPlusCommand t)
        {
            try
            {
                Logger.Debug("开始赠送PLUS");
                var sql = new StringBuilder();
                var ps = new List<SqlParameter>();


                // A plan is eligible when it is not stopped, its status is not '0', and its
                // vip_type is 'ALL' or the card's type. Because AND binds tighter than OR, a
                // demo_flag '1' plan qualifies only if the card has no plusflow row for it yet,
                // which limits such a plan to one grant per card, while demo_flag '0' plans are
                // unrestricted.
                sql.Append(@"
SELECT * 
FROM t_rm_vip_plus 
WHERE ISNULL(stop_flag,'0')='0' AND status<>'0' 
      AND (vip_type = 'ALL' or  vip_type = (select top 1 card_type from t_rm_vip_info where card_id=@card_id)) 
      AND (demo_flag = '0' OR demo_flag = '1' AND NOT EXISTS(SELECT 1 FROM t_rm_vip_plusflow WHERE card_id = @card_id AND plus_no = t_rm_vip_plus.plus_no))
      AND ISNULL(stop_flag,'0')='0'
");
                ps.Add(new SqlParameter("@card_id", t.CardId));

                // The eligible list is loaded once, before the loop, so a plan number listed twice
                // in t.SendPlus passes the check twice and is granted twice.
                var plusList = _db.Database.SqlQuery<t_rm_vip_plus>(sql.ToString(),ps.ToArray()).ToList();
                // A null result means the card has no PLUS row yet, which selects the INSERT
                // branch below; otherwise the row's end_date decides between restart and renewal.
                var plusInfo = _db.t_rm_vip_plusinfo.FirstOrDefault(p => p.card_id == t.CardId);
                // The pay way is taken from the recharge's payflow row (t.SendFlowNo) and copied
                // onto the zero-amount payflow row written for each granted plan.
                var payWay = _db.t_rm_payflow.Where(p => p.flow_no == t.SendFlowNo).Select(p => new { pay_way = p.pay_way }).FirstOrDefault().pay_way;
                // Only these card fields are loaded: card_no, card_type and sale_id feed the flow
                // rows, and birthday with bth_flag drive the gift validity window.
                var vipInfo = _db.t_rm_vip_info.Where(p => p.card_id == t.CardId).Select(p => new { 
                    sale_id=p.sale_id,
                    vip_name=p.vip_name,
                    vip_mobile=p.mobile,
                    card_type=p.card_type,
                    card_no=p.card_no,
                    acc_num=p.acc_num,
                    card_id=p.card_id,
                    dec_num=p.dec_num,
                    bth_flag=p.bth_flag,
                    birthday=p.birthday
                }).FirstOrDefault();

                var iSheetNoService = new SheetNoService();
                // One sheet number per call, shared by every plan granted in the loop. It becomes
                // flow_no in plusflow and payflow and send_flowno in gift goods, which is how the
                // refund later finds these rows.
                var sheetNo = iSheetNoService.GetSheetNo("PT", t.BranchNo);


                // Every write for every plan runs in this one transaction, so a failure on any
                // plan undoes the earlier plans as well.
                using (var tran=_db.Database.BeginTransaction()) 
                {
                    foreach (var no in t.SendPlus)
                    {
                        if (plusList.Any(p => p.plus_no == no))
                        {
                            var plusModel = plusList.FirstOrDefault(p => p.plus_no == no);
                            // This object is never added to the context; it only collects values
                            // that the payflow INSERT below copies field by field. pay_amount is 0
                            // while sale_amount carries the plan price, so the row records a free
                            // grant of a priced plan; flow_id is 1 for every plan in the call, and
                            // the salesman falls back to "9999" when the card has none.
                            var payFlow = new t_rm_payflow()
                            {
                                flow_id = 1,
                                flow_no = sheetNo,
                                branch_no = t.BranchNo,
                                pay_way = payWay,
                                pay_card = vipInfo.card_no,
                                card_no = vipInfo.card_no,
                                pay_amount = 0,
                                card_id = vipInfo.card_id,
                                oper_id = t.OperId,
                                sale_man = string.IsNullOrWhiteSpace(vipInfo.sale_id) ? "9999" : vipInfo.sale_id,
                                memo = string.Format("充值{0}元赠送PLUS会员{1}", t.RechargeAmt, t.SendFlowNo),
                                sale_amount = plusModel.sale_price.TryDec(),
                                sell_way = "C",
                            };

                            #region 赠送PLUS会员
                            sql.Clear();
                            ps.Clear();
                            // These hold the PLUS period being granted, for the plusflow memo and
                            // columns; the birthday gift step later reuses the same variables for
                            // the gift window.
                            DateTime? beginDate = null;
                            DateTime? endDate = null;
                            // Set only when an unexpired plan is extended. It skips
                            // pr_plus_upgrade_run and is passed as '1' to pr_vip_plus_buy_run.
                            bool isRenewPlus = false;
                            // plusInfo is read again after each grant, so with several plans in one
                            // call each plan sees the row as the grant before it left it.
                            if (plusInfo == null)
                            {
                                // A card with no PLUS row starts now and ends valid_days later;
                                // for example, valid_days 30 granted at 10:00 ends at 10:00 thirty
                                // days on. The stored start_date comes from the database's
                                // GETDATE(), while end_date comes from the application clock.
                                beginDate = DateTime.Now;
                                endDate = DateTime.Now.AddDays(plusModel.valid_days);
                                sql.Append(@"INSERT INTO t_rm_vip_plusinfo (plus_no, card_id, [start_date], end_date, tip_flag, limit_consume) 
                                VALUES (@plus_no, @card_id, GETDATE(), @end_date, '0', @limit_consume)");
                                ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                                ps.Add(new SqlParameter("@card_id", t.CardId));
                                ps.Add(new SqlParameter("@end_date", endDate));
                                ps.Add(new SqlParameter("@limit_consume", plusModel.limit_consume));
                            }
                            else
                            {
                                if (plusInfo.end_date.TryDateTime() != null)
                                {
                                    // An expired plan restarts from now, and the row takes the new
                                    // plan's plus_no and limit_consume.
                                    if (plusInfo.end_date.TryDateTime() < DateTime.Now)
                                    {
                                        beginDate = DateTime.Now;
                                        endDate = DateTime.Now.AddDays(plusModel.valid_days);
                                        sql.Append(@"UPDATE t_rm_vip_plusinfo SET plus_no = @plus_no, limit_consume=@limit_consume, end_date = @end_date, stop_flag='0' WHERE card_id = @card_id");
                                        ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                                        ps.Add(new SqlParameter("@card_id", t.CardId));
                                        ps.Add(new SqlParameter("@end_date", endDate));
                                        ps.Add(new SqlParameter("@limit_consume", plusModel.limit_consume));
                                    }
                                    else
                                    {
                                        // An active plan is extended from its current end without
                                        // changing plus_no or limit_consume; for example, with an
                                        // end 10 days away and valid_days 365, the new end is 375
                                        // days from now and the logged begin date is the old end.
                                        isRenewPlus = true;
                                        beginDate = plusInfo.end_date.TryDateTime();
                                        endDate = (plusInfo.end_date.TryDateTime().Value).AddDays(plusModel.valid_days);
                                        sql.Append(@"UPDATE t_rm_vip_plusinfo SET end_date = @end_date, stop_flag='0' WHERE card_id = @card_id");
                                        ps.Add(new SqlParameter("@card_id", t.CardId));
                                        ps.Add(new SqlParameter("@end_date", endDate));
                                    }
                                }
                            }
                            // Runs whichever statement the branches above appended.
                            _db.Database.ExecuteSqlCommand(sql.ToString(), ps.ToArray());
                            // AsNoTracking makes this read return the database values; a tracked
                            // query would return the entity already cached in the context, with
                            // its old end_date.
                            plusInfo = _db.t_rm_vip_plusinfo.AsNoTracking().FirstOrDefault(p => p.card_id == t.CardId);
                            #endregion

                            #region PLUS行为日志
                            sql.Clear();
                            ps.Clear();
                            // The return amount depends on dpfm_type: type "0" takes return_rate
                            // as a fixed amount, and type "1" treats it as a ratio of the sale
                            // price (sale 200 with rate 0.05 gives 10). Any other type, or a rate
                            // of 0 or less, leaves it at 0.
                            decimal returnAmt = 0;
                            decimal saleAmt = plusModel.sale_price.TryDec();
                            string type = plusModel.dpfm_type.TryStr();
                            decimal return_rate = plusModel.return_rate.TryDec();
                            decimal realAmt = 0;
                            if (return_rate > 0) {
                                if ("0".Equals(type))
                                {
                                    returnAmt = return_rate;
                                }
                                else if ("1".Equals(type))
                                {
                                    returnAmt = saleAmt * return_rate;
                                }
                            }

                            // Written with sell_way 'C' and com_flag '0'; the refund locates this
                            // row by flow_no with sell_way 'A' or 'C', and uses its begin_date and
                            // end_date.
                            sql.Append(@"
INSERT INTO t_rm_vip_plusflow (card_id, card_no, card_type, plus_no, branch_no, flow_no, sale_amt, real_amt, sell_way, 
        oper_id, oper_date, sale_man, return_amt, com_flag, valid_days, memo, begin_date, end_date)
VALUES (@card_id, @card_no, @card_type, @plus_no, @branch_no, @flow_no, @sale_amt, @real_amt, 'C',
        @oper_id, GETDATE(), @sale_man, @return_amt, '0', @valid_days, @memo, @begin_date, @end_date)");
                            ps.Add(new SqlParameter("@card_id", t.CardId));
                            ps.Add(new SqlParameter("@card_no", vipInfo.card_no));
                            ps.Add(new SqlParameter("@card_type", vipInfo.card_type));
                            ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                            ps.Add(new SqlParameter("@branch_no", t.BranchNo));
                            ps.Add(new SqlParameter("@flow_no", sheetNo));
                            ps.Add(new SqlParameter("@sale_amt", saleAmt));
                            ps.Add(new SqlParameter("@real_amt", realAmt));
                            ps.Add(new SqlParameter("@oper_id", t.OperId));
                            ps.Add(new SqlParameter("@sale_man", string.IsNullOrWhiteSpace(vipInfo.sale_id) ? "9999" : vipInfo.sale_id));
                            ps.Add(new SqlParameter("@return_amt", returnAmt));
                            ps.Add(new SqlParameter("@valid_days", plusModel.valid_days));
                            // The memo records the recharge amount, the source flow, the granted
                            // period as yyyy-MM-dd dates and the plan name.
                            ps.Add(new SqlParameter("@memo", string.Format("充值{0}元赠送PLUS会员{1},{2:yyyy-MM-dd}/{3:yyyy-MM-dd}[{4}]", t.RechargeAmt,t.SendFlowNo,beginDate,endDate,plusModel.plus_name)));
                            ps.Add(new SqlParameter("@begin_date", beginDate.Value));
                            ps.Add(new SqlParameter("@end_date", endDate.Value));
                            _db.Database.ExecuteSqlCommand(sql.ToString(), ps.ToArray());
                            #endregion

                            #region 写入支付流水
                            sql.Clear();
                            ps.Clear();
                            // Currency is fixed to 'RMB' at rate 1, the operator is also stored as
                            // cashier, shift_no is NULL, pay_flag is '0' and com_flag is '1'.
                            sql.Append(@"
INSERT INTO t_rm_payflow (flow_no, flow_id, branch_no, sell_way, sale_amount, pay_way, pay_card, coin_no, coin_rate, pay_amount, 
card_id, card_no, oper_date, oper_id, sale_man, cashier_no, memo, shift_no, pay_flag, com_flag,checkdata)
VALUES (@flow_no, @flow_id, @branch_no, @sell_way, @sale_amount, @pay_way, @pay_card, 'RMB', 1, @pay_amount, @card_id, @card_no,
GETDATE(), @oper_id, @sale_man, @oper_id, @memo, NULL, '0', '1',@checkdata)");
                            ps.Add(new SqlParameter("@flow_no", payFlow.flow_no));
                            ps.Add(new SqlParameter("@flow_id", payFlow.flow_id));
                            ps.Add(new SqlParameter("@branch_no", payFlow.branch_no));
                            ps.Add(new SqlParameter("@sale_amount", payFlow.sale_amount));
                            ps.Add(new SqlParameter("@pay_way", payFlow.pay_way));
                            ps.Add(new SqlParameter("@pay_card", payFlow.pay_card));
                            ps.Add(new SqlParameter("@pay_amount", payFlow.pay_amount));
                            ps.Add(new SqlParameter("@card_id", payFlow.card_id));
                            ps.Add(new SqlParameter("@card_no", payFlow.card_no));
                            ps.Add(new SqlParameter("@oper_id", payFlow.oper_id));
                            ps.Add(new SqlParameter("@sale_man", payFlow.sale_man));
                            ps.Add(new SqlParameter("@memo", payFlow.memo));
                            ps.Add(new SqlParameter("@sell_way", payFlow.sell_way));
                            // The check value is built by LockOper.WebPayDataEncrypt from the
                            // operator, branch, a zero amount, the flow number and a newly
                            // generated GUID on every call.
                            ps.Add(new SqlParameter("@checkdata", LockOper.WebPayDataEncrypt(payFlow.oper_id, payFlow.branch_no, 0, "", payFlow.flow_no, Guid.NewGuid().ToString())));

                            _db.Database.ExecuteSqlCommand(sql.ToString(), ps.ToArray());
                            #endregion

                            #region 执行PLUS会员续重规则
                            // Runs pr_vip_plus_run for this plan, card and operator; the same
                            // procedure runs again with the same arguments after the birthday gift
                            // step.
                            ps.Clear();
                            ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                            ps.Add(new SqlParameter("@card_id", t.CardId));
                            ps.Add(new SqlParameter("@oper_id", t.OperId));
                            _db.Database.ExecuteSqlCommand("EXEC pr_vip_plus_run @plus_no, @card_id, @oper_id", ps.ToArray());
                            #endregion

                            #region 赠送生日礼券
                            sql.Clear();
                            ps.Clear();
                            // Both branches insert gift goods from t_rm_vip_plus_gift_set rows
                            // with plan_type '2' and gift_type '5'; a card with a birthday gets a
                            // birthday window, and one without gets only the rows with gift_date
                            // 1.
                            var birthday = vipInfo.birthday.TryDateTime();
                            if (vipInfo.birthday.TryDateTime() != null)
                            {//calc本次赠送生日开始与结束时间日期
                                // Clamps the day for short months, so a birthday on 29 February
                                // becomes 28 February in a year where February has 28 days.
                                int daysOfMonth = System.DateTime.DaysInMonth(DateTime.Today.Year, birthday.Value.Month);  //获取当前的公历的那个月有多少天
                                if (daysOfMonth < birthday.Value.Day)
                                {
                                    beginDate = new DateTime(DateTime.Today.Year, birthday.Value.Month, daysOfMonth);
                                }
                                else
                                {
                                    beginDate = new DateTime(DateTime.Today.Year, birthday.Value.Month, birthday.Value.Day);
                                }

                                // A bth_flag of "0" takes the birthday as a solar date; any other
                                // value goes through ChineseCalendar.
                                if ("0".Equals(vipInfo.bth_flag.TryStr()))
                                { //公历
                                    // When this year's birthday has already passed, next year's
                                    // date is used, again clamped to that month's length; for a
                                    // birthday on 10 May with today in June, next year's 10 May is
                                    // used.
                                    if (beginDate < DateTime.Today)
                                    { //入会较晚，入会时时间已过 1年
                                        if (DateTime.DaysInMonth(DateTime.Today.Year + 1, birthday.Value.Month) < birthday.Value.Day)
                                        {
                                            beginDate = new DateTime(DateTime.Today.Year + 1, beginDate.Value.Month, DateTime.DaysInMonth(DateTime.Today.Year + 1, birthday.Value.Month));
                                        }
                                        else
                                        {
                                            beginDate = beginDate.Value.AddYears(1);
                                        }
                                    }
                                }
                                else { //农历
                                    // Takes the birthday's month and day as a ChineseCalendar date
                                    // in the year of the solar date found above, with the leap
                                    // flag set when this year's leap month equals the birthday
                                    // month, and uses its Date; if that date has passed, the
                                    // following year is used with the same leap flag.
                                    ChineseCalendar calendar = new ChineseCalendar(DateTime.Today);
                                    var isLeep = calendar.GetChineseLeapMonth(DateTime.Today.Year)== birthday.Value.Month;
                                    var tCalendar = new ChineseCalendar(beginDate.Value.Year, birthday.Value.Month, birthday.Value.Day, isLeep);
                                    beginDate = tCalendar.Date;
                                    if (beginDate < DateTime.Today)   //入会较晚，入会时时间已过 1年
                                    {
                                        tCalendar = new ChineseCalendar(beginDate.Value.Year + 1, birthday.Value.Month, birthday.Value.Day, isLeep);
                                        beginDate = tCalendar.Date;
                                    }
                                }

                                // The window closes 2 ms before the next midnight, so a begin of
                                // 00:00 yields an end just before the day is over, covering the
                                // whole birthday.
                                endDate = beginDate.Value.AddDays(1).AddMilliseconds(-2);

                                // Gift set rows with gift_date 1 are valid only today, from
                                // midnight to 23:59:59.997; all other rows get the birthday window
                                // computed above.
                                sql.Append(@"
INSERT INTO t_rm_giftgoodsvip
(card_id,item_no,gift_nums,valid_start_date,valid_end_date,gift_flag,gift_date,gift_oper_id,gift_branch_no,plan_no,memo,send_flowno)
SELECT v.card_id, s.gift_no, s.gift_qty,
case when isnull(gift_date,0)=1 then convert(varchar(10),getdate(),23)+' 00:00:00.000'  else @begin_date end , 
case when isnull(gift_date,0)=1 then convert(varchar(10),getdate(),23)+' 23:59:59.997'  else @end_date end ,
 '0', GETDATE(), @oper_id, @branch_no, s.plus_no,'PLUS方案赠送',@flow_no
FROM t_rm_vip_plus_gift_set s,t_rm_vip_info v 
WHERE s.plus_no=@plus_no and s.plan_type='2' and s.gift_type='5' and v.card_id=@card_id");
                                ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                                ps.Add(new SqlParameter("@card_id", t.CardId));
                                ps.Add(new SqlParameter("@begin_date", beginDate));
                                ps.Add(new SqlParameter("@end_date", endDate));
                                ps.Add(new SqlParameter("@oper_id", t.OperId));
                                ps.Add(new SqlParameter("@branch_no", t.BranchNo));
                                ps.Add(new SqlParameter("@flow_no", sheetNo));
                                _db.Database.ExecuteSqlCommand(sql.ToString(), ps.ToArray());
                            }
                            else
                            {
                                // With no birthday, only gift set rows with gift_date 1 are
                                // granted, each valid for today.
                                sql.Append(@"
INSERT INTO t_rm_giftgoodsvip
(card_id,item_no,gift_nums,valid_start_date,valid_end_date,gift_flag,gift_date,gift_oper_id,gift_branch_no,plan_no,memo,send_flowno)
SELECT v.card_id, s.gift_no, s.gift_qty,
convert(varchar(10),getdate(),23)+' 00:00:00.000' , 
convert(varchar(10),getdate(),23)+' 23:59:59.997' ,
 '0', GETDATE(), @oper_id, @branch_no, s.plus_no,'PLUS方案赠送',@flow_no
FROM t_rm_vip_plus_gift_set s,t_rm_vip_info v 
WHERE s.plus_no=@plus_no and s.plan_type='2' and s.gift_type='5' and v.card_id=@card_id and  isnull(s.gift_date,0)=1  ");
                                ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                                ps.Add(new SqlParameter("@card_id", t.CardId));
                                ps.Add(new SqlParameter("@oper_id", t.OperId));
                                ps.Add(new SqlParameter("@branch_no", t.BranchNo));
                                ps.Add(new SqlParameter("@flow_no", sheetNo));
                                _db.Database.ExecuteSqlCommand(sql.ToString(), ps.ToArray());
                            }
                            #endregion 

                            #region 执行PLUS会员升级规则
                            ps.Clear();
                            ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                            ps.Add(new SqlParameter("@card_id", t.CardId));
                            ps.Add(new SqlParameter("@oper_id", t.OperId));
                            _db.Database.ExecuteSqlCommand("EXEC pr_vip_plus_run @plus_no, @card_id, @oper_id", ps.ToArray());
                            #endregion

                            #region 处理非续费的PLUS会员升级
                            // Only a new or restarted plan runs the upgrade procedure; an
                            // extension of an active plan does not.
                            if (!isRenewPlus)
                            {
                                ps.Clear();
                                ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                                ps.Add(new SqlParameter("@card_id", t.CardId));
                                _db.Database.ExecuteSqlCommand("EXEC pr_plus_upgrade_run @card_id,@plus_no", ps.ToArray());
                            }
                            #endregion

                            #region 更新PLUS会员购买金额
                            ps.Clear();
                            ps.Add(new SqlParameter("@plus_no", plusModel.plus_no));
                            ps.Add(new SqlParameter("@card_id", t.CardId));
                            ps.Add(new SqlParameter("@flow_no", sheetNo));
                            ps.Add(new SqlParameter("@is_renew_plus", isRenewPlus ? "1" : "0"));
                            // Passes the shared sheet number and the renewal flag as '1' or '0'.
                            _db.Database.ExecuteSqlCommand("EXEC pr_vip_plus_buy_run @card_id,@plus_no,@flow_no,@is_renew_plus", ps.ToArray());
                            #endregion
                        }
                    }

                    // Commits only after every requested plan has gone through all of its steps.
                    tran.Commit();
                }

                return ExecuteResult.Excute(true);
            }
            catch (Exception e)
            {
                // Any exception, including one from a query before the transaction, ends here as a
                // failed result with a generic message; details go only to the log.
                Logger.Error(string.Format("赠送Plus失败:{0}", e.ToString()));
                return ExecuteResult.Excute(false, "赠送过程出现未知异常");
            }
        }
        #endregion 

        #region 执行PLUS退单
        /// <summary>
        /// The refund keys everything on the plusflow row of t.VoucherFlowNo; the steps run in a
        /// fixed order inside one transaction, and a step that throws leaves the transaction
        /// uncommitted.
        /// </summary>
        public ExecuteResult Execute(VipPlusRefundCommand t)
        {
            try
            {
                // Gives the variable the anonymous type of the projection below, so the later
                // assignment compiles; the property names, types and order here must match that
                // projection exactly.
                var voucherPlusFlowInfo = new {
                    card_id = "",
                    memo="",
                    flow_id=new decimal(),
                    begin_date = new DateTime?(),
                    end_date = new DateTime?()
                };

                var sqlCommandText = new StringBuilder();
                var sqlParameters = new List<SqlParameter>();
                
                //数据验证
                var validateResult = _vipPlusValidator.Validate(t);
                // A validation failure is returned as is, before anything is read or written.
                if (!validateResult.Success)
                {
                    return validateResult;
                }

                // Replaces the command text and the shared parameter list. With a non-empty list,
                // that list becomes the parameters. With null or empty, the previous parameters
                // are rebuilt as new SqlParameter objects of the same name, value, type and size;
                // copies are needed because a SqlParameter can belong to only one command's
                // collection. The gift-goods steps pass null and so reuse @flow_no and @card_id
                // from the certificate step, so their order matters.
                Action<string, List<SqlParameter>> sqlReBuild = (sqlFn, psFn) => {
                    sqlCommandText.Clear();
                    sqlCommandText.Append(sqlFn);
                    if (psFn == null || psFn.Count <= 0) 
                    {
                        if (sqlParameters == null && sqlParameters.Count <= 0)
                        {
                            return;
                        }
                        else 
                        {
                            psFn = new List<SqlParameter>();
                            foreach (var p in sqlParameters) {
                                psFn.Add(new SqlParameter(p.ParameterName, p.SqlValue)
                                {
                                    SqlDbType = p.SqlDbType,
                                    Size = p.Size
                                });
                            }
                        }
                    }
                    sqlParameters.Clear();
                    sqlParameters.AddRange(psFn);
                };

                // Only sell_way 'A' or 'C' rows count; the card_id, flow_id and dates taken here
                // drive every step below.
                voucherPlusFlowInfo = _db.t_rm_vip_plusflow
                    .Where(p => p.flow_no == t.VoucherFlowNo &&
                        (p.sell_way == "A" || p.sell_way == "C"))
                    .Select(p => new
                    {
                        card_id = p.card_id,
                        memo=p.memo,
                        p.flow_id,
                        begin_date=p.begin_date,
                        end_date=p.end_date,
                    }).FirstOrDefault();

                using (var tran = _db.Database.BeginTransaction()) {
                        #region 自动降级
                        //先降级
                        if (_vipSettingService.VipPlusAutoDownCardType())
                        {
                            // Looks only at the card's latest upgrade record; if that record is a
                            // type '5' upgrade by the refunded flow's plan whose time falls inside
                            // that flow's validity, the card is moved back below.
                            sqlReBuild(@"
                            select top 1 r.* from 
                            (
	                            select top 1 r.* from  t_rm_vipupgrade_record r where card_id=@card_id order by oper_date desc
                            ) r
                            join t_rm_vip_plus vp on r.memo=vp.plus_no
                            join t_rm_vip_plusflow f on f.plus_no=vp.plus_no and r.oper_date between f.begin_date and f.end_date  
                            where r.upgrade_type='5' and f.flow_no=@flow_no and f.sell_way in ('A','C') and ISNULL(f.return_flowno,'')=''"
                            , new List<SqlParameter>() { 
                                new SqlParameter("@flow_no",t.VoucherFlowNo), 
                                new SqlParameter("@card_id",voucherPlusFlowInfo.card_id)
                            });

                            // The match is applied to the card's latest upgrade record only, so an
                            // older PLUS upgrade is not reversed.
                            var voucherPlusUpgradeReocrd = _db.Database.SqlQuery<t_rm_vipupgrade_record>(sqlCommandText.ToString(), sqlParameters.ToArray()).FirstOrDefault();
                            if (voucherPlusUpgradeReocrd != null)
                            {
                                // Reverses the upgrade by logging a new type '5' record with the
                                // old and new types swapped and setting the card back to its
                                // previous type.
                                sqlReBuild(@"
                                INSERT INTO t_rm_vipupgrade_record(card_id, old_cardtype, new_cardtype, upgrade_type, oper_date, auto_flag, memo)
                                VALUES (@card_id, @old_cardtype, @new_cardtype, '5', GETDATE(), '0', '')
                                UPDATE t_rm_vip_info SET card_type = @new_cardtype WHERE card_id = @card_id"
                                    , new List<SqlParameter>() { 
                                        new System.Data.SqlClient.SqlParameter("@old_cardtype", voucherPlusUpgradeReocrd.new_cardtype),
                                        new System.Data.SqlClient.SqlParameter("@new_cardtype", voucherPlusUpgradeReocrd.old_cardtype),
                                        new System.Data.SqlClient.SqlParameter("@card_id", voucherPlusFlowInfo.card_id)
                                    });

                                // The two statements run as one batch, so the count is the total
                                // rows affected; zero throws, which abandons the whole refund.
                                if (_db.Database.ExecuteSqlCommand(sqlCommandText.ToString(),sqlParameters.ToArray()) < 1)
                                {
                                    throw new Exception("自动降级失败");
                                }
                            }
                        }
                        #endregion

                        #region 退礼券
                        // Only certificates still in status '1' whose memo equals the voucher flow
                        // number are voided, to status '2'; certificates in other statuses are
                        // left alone.
                        sqlReBuild("select count(1) from t_rm_gift_certificate WHERE card_id = @card_id and [status]='1' AND memo=@flow_no",
                            new List<SqlParameter>(){ new SqlParameter("@flow_no", t.VoucherFlowNo), new SqlParameter("@card_id", voucherPlusFlowInfo.card_id)  });
                        if (_db.Database.SqlQuery<int>(sqlCommandText.ToString(), sqlParameters.ToArray()).FirstOrDefault()>0  )
                        {
                            //只作废有礼券 有礼券记录必需为未使用
                            sqlReBuild(@"UPDATE t_rm_gift_certificate SET [status] = '2' WHERE card_id = @card_id and [status]='1' AND memo=@flow_no",
                                new List<SqlParameter>(){ new SqlParameter("@flow_no", t.VoucherFlowNo), new SqlParameter("@card_id", voucherPlusFlowInfo.card_id)  });
                            if (_db.Database.ExecuteSqlCommand(sqlCommandText.ToString(), sqlParameters.ToArray()) < 1 )
                            {
                                throw new Exception("退礼券失败");
                            }
                        }
                        #endregion

                        #region 退商品
                        // Checks for unused (gift_flag '0') gift goods sent under the voucher flow
                        // whose validity ends today or later; the update then moves their end to
                        // one day before now and appends a note to the memo.
                        sqlReBuild("select top 1 1 from t_rm_giftgoodsvip where send_flowno=@flow_no and card_id=@card_id and gift_flag='0' and valid_end_date>=convert(varchar(10), getdate(), 120)+' 00:00:00'",null);
                        if (_db.Database.SqlQuery<int>(sqlCommandText.ToString(), sqlParameters.ToArray()).Count() > 0 )
                        {
                            sqlReBuild("update t_rm_giftgoodsvip  set valid_end_date=dateadd(dd,-1,getdate()),memo=isnull(memo,'')+'PLUS退单取消'  \r\n                                where send_flowno=@flow_no and card_id=@card_id and gift_flag='0' and valid_end_date>GETDATE()",null);
                            if (_db.Database.ExecuteSqlCommand(sqlCommandText.ToString(), sqlParameters.ToArray()) < 1)
                            {
                                throw new Exception("商品退还失败");
                            }
                        }
                        #endregion

                        #region 处理PLUS会员终止记录
                        // Closes the voucher flow by setting its end to one second before today's
                        // midnight and recording the refund flow number. This happens when the
                        // flow is active now, has not started yet, or has expired and
                        // t.CanRefundOverdue allows it.
                        if (voucherPlusFlowInfo.begin_date != null)
                        {
                            if (voucherPlusFlowInfo.end_date != null)
                            {
                                //只作废非当前生效的 若用户有想作废生效中的,可得作废全部历史，
                                if ((voucherPlusFlowInfo.begin_date.Value < DateTime.Now && voucherPlusFlowInfo.end_date.Value >= DateTime.Now.Date)||
                                    (voucherPlusFlowInfo.begin_date.Value > DateTime.Now || t.CanRefundOverdue))
                                {
                                    sqlReBuild(@"UPDATE t_rm_vip_plusflow SET end_date = @end_date,com_flag = '1',return_flowno=@retFlow_no WHERE flow_no=@flow_no"
                                        , new List<SqlParameter>() { 
                                            new SqlParameter("@end_date",DateTime.Today.AddSeconds(-1)),
                                            new SqlParameter("@flow_no",t.VoucherFlowNo),
                                            new SqlParameter("@retFlow_no",t.RefundFlowNo) })
                                        ;

                                    if (_db.Database.ExecuteSqlCommand(sqlCommandText.ToString(), sqlParameters.ToArray()) < 1)
                                    {
                                        throw new Exception("处理终止历史记录失败");
                                    }
                                }
                            }
                        }
                        #endregion

                        #region 处理PLUS会员生效中记录
                        //终止时间未到
                        if (voucherPlusFlowInfo.begin_date != null)
                        {
                            if (voucherPlusFlowInfo.end_date != null)
                            {
                                // The shift is minus the whole days from the later of today and
                                // the flow's begin date to its end, that is, minus the days left.
                                // For a flow that began 10 days ago and ends in 20, the card's
                                // end_date moves back 20 days; for one starting in 5 days and
                                // ending in 35, it moves back 30.
                                if ((DateTime.Now.Date < voucherPlusFlowInfo.end_date.Value))
                                {
                                    var diff = -(voucherPlusFlowInfo.end_date.Value- (DateTime.Now.Date> voucherPlusFlowInfo.begin_date.Value?DateTime.Now.Date: voucherPlusFlowInfo.begin_date.Value)).Days;    //已使用天数
                                    sqlReBuild(@"UPDATE t_rm_vip_plusinfo SET end_date = dateadd(dd,@end_date,end_date) , stop_flag='0' WHERE card_id = @card_id", 
                                    new List<SqlParameter>() { 
                                        new SqlParameter("@end_date", diff), 
                                        new SqlParameter("@card_id", voucherPlusFlowInfo.card_id)
                                    });

                                    _db.Database.ExecuteSqlCommand(sqlCommandText.ToString(), sqlParameters.ToArray());
                                }
                            }
                        }
                        #endregion

                        #region 处理PLUS会员未生效记录
                        //若已存在有效PLUS退作废该时间以后有未生效的PLUS记录，自动顺延生效时间
                        if ((voucherPlusFlowInfo.end_date.Value - DateTime.Now.Date).Days > 0)
                        {
                            if (_db.t_rm_vip_plusflow.Any(p => p.flow_id > voucherPlusFlowInfo.flow_id
                                && p.begin_date >= DateTime.Now && p.card_id == voucherPlusFlowInfo.card_id
                                && (p.sell_way == "A" || p.sell_way == "C")))
                            {
                                // Computed the same way as the shift applied to the card's end
                                // date, so the card row and the moved flows stay aligned.
                                int diff1 = -(voucherPlusFlowInfo.end_date.Value - (DateTime.Now.Date > voucherPlusFlowInfo.begin_date.Value ? DateTime.Now.Date : voucherPlusFlowInfo.begin_date.Value)).Days;    //已使用天数
                                var voucherPlusFlowInfoList = _db.t_rm_vip_plusflow.Where(f => f.flow_id > voucherPlusFlowInfo.flow_id && f.begin_date >= DateTime.Now && f.card_id == voucherPlusFlowInfo.card_id && (f.sell_way == "A" || f.sell_way == "C")).Select(f => new { f.flow_id }).ToList();
                                foreach (var i in voucherPlusFlowInfoList)
                                {
                                    sqlReBuild("UPDATE t_rm_vip_plusflow SET begin_date = dateadd(dd,@diff,begin_date), end_date = dateadd(dd,@diff,end_date) WHERE flow_id = @flow_id", 
                                        new List<SqlParameter>() {
                                            new SqlParameter("@flow_id", i.flow_id),
                                            new SqlParameter("@diff", diff1) 
                                        });
                                    if (_db.Database.ExecuteSqlCommand(sqlCommandText.ToString(), sqlParameters.ToArray()) < 1)
                                    {
                                        throw new Exception("处理PLUS会员未生效记录失败");
                                    }
                                }
                            }
                        }
                        #endregion

                        #region 处理PLUS会员历史记录
                        // This check uses today's midnight, unlike the previous step, which
                        // compared against the current time.
                        DateTime date = DateTime.Now.Date;

                        if (_db.t_rm_vip_plusflow.Any(p => p.flow_id > voucherPlusFlowInfo.flow_id
                            && p.begin_date >= date && p.card_id == voucherPlusFlowInfo.card_id
                            && (p.sell_way == "A" || p.sell_way == "C")))
                        {
                            // Runs the history procedure with no parameters, and only when the
                            // card has later A or C flows starting today or later.
                            _db.Database.ExecuteSqlCommand("EXEC pr_vip_plus_his_proc");
                        }
                        #endregion
                        // Commits only after every refund step has succeeded.
                        tran.Commit();
                }

                return ExecuteResult.Excute(true);

            }
            catch (Exception e)
            {
                // Validation failures return earlier with their own result; only exceptions reach
                // this generic failure.
                Logger.Error(string.Format("PLUS退单失败:{0}" ,e.ToString()));
                return ExecuteResult.Excute(false, "PLUS退单失败过程出现未知异常");
            }
        }
        #endregion
    }
}
