/*
 * Writes and reads rows of mess_t_vip_message, the queue of member notifications, and runs the
 * member-marketing queries and stored procedures that feed it. Each insert method builds one
 * parameterised statement, adds it to a new ModSqlExecute and returns what SubmitChanges reports.
 * The mess_type/oper_type code, send_flag and send_flag_wx values are fixed per method, and the
 * query methods (GetVipUpgradeGrantFromMess, IsSendVipBonusPoints, GetMkSendContent) filter on
 * those same values. The baby-marketing reads pass plan numbers into one shared "1=0 or
 * plan_no=@planN" filter, and on a database exception they return null instead of a table.
 */
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL
{
    public partial class DataOfSqlServer
    {
        /// <summary>
        /// Queues one message whose mess_type and oper_type both take the caller's oper_type; the
        /// time is the server's GETDATE() and branch_no is fixed at '0000'.
        /// </summary>
        public bool Eshop5InsertNewGiftGrantNew(string oper_type,string send_flag,string cardId, string mainflowId, string maxflowId, string send_flage_wx, string content)
        {
            // maxflowId goes into flow_no and mainflowId into item_no.
            var strSql = $@"Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,item_no,send_flag_wx,mess)values(@oper_type,@send_flag,GETDATE(),'0000',@card_id,@oper_type,@maxflowId,@mainflowId,@send_flage_wx,@content)";
            // Arguments pass straight through with no null-to-empty substitution; in ADO.NET a
            // parameter whose Value is null counts as not supplied, so a null argument makes the
            // insert fail.
            var parm = new[] { new SqlParameter("@oper_type",  oper_type)
                                   ,new SqlParameter("@send_flag",send_flag)
                                  ,new SqlParameter("@card_id", cardId)
                                  ,new SqlParameter("@maxflowId", maxflowId)
                                  ,new SqlParameter("@mainflowId",  mainflowId)
                                  ,new SqlParameter("@send_flage_wx", send_flage_wx)
                                  ,new SqlParameter("@content",  content)
            };

            // Same pattern in every insert here: one statement in a fresh ModSqlExecute, and the
            // method returns the bool from SubmitChanges.
            var sc = new ModSqlExecute();
            sc.Add(new SqlTranParm() { strSql = strSql, Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// Queues a message with mess_type and oper_type 'G' and send_flag '1', carrying the flow
        /// number, the amount (as text) and the WeChat flag from the caller; null strings become
        /// "".
        /// </summary>
        public bool Eshop5InsertNewGiftGrant(string cardId, string flowNo,string flow_amt, string send_flage_wx, string content)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
                                  ,new SqlParameter("@flow_amt", flow_amt ?? "")
                                  ,new SqlParameter("@send_flage_wx", send_flage_wx ?? "")
                                  ,new SqlParameter("@content", content ?? "")
            };
            // String.Format puts the constant "G" into both {0} slots, while the caller's values
            // go through parameters.
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt,send_flag_wx,mess)values('{0}','1',GETDATE(),'0000',@cardId,'{0}',@flowNo,@flow_amt,@send_flage_wx,@content)", "G"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// Queues a message with mess_type '1', send_flag '1', branch '0000' and the caller's
        /// oper_type; it sets send_date from the sendDate string rather than oper_date, so
        /// oper_date is left to the column's default.
        /// </summary>
        public bool Eshop5InserNewPlus(string cardId, string sendDate, string operType, string Send_flag_wx, string content)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operType", operType ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@sendDate", sendDate ?? "")
                                  ,new SqlParameter("@send_flag_wx", Send_flag_wx ?? "")
                                  ,new SqlParameter("@content", content ?? "")
            };
            // The @send_flag_wx parameter is filled from the Send_flag_wx argument.
            sc.Add(new SqlTranParm() { strSql = @"Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,send_date,send_flag_wx,mess) values('1',@operType,'1','0000',@cardId,@sendDate,@send_flag_wx,@content)", Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        public bool Eshop5InsertNewMarking(string cardId, string flowid, string flow_amt, string Send_flag, string Send_flag_wx, string conte)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@send_flag", Send_flag ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowid", flowid ?? "")
                                  ,new SqlParameter("@flow_amt", flow_amt ?? "")
                                  ,new SqlParameter("@send_flag_wx", Send_flag_wx ?? "")
                                  ,new SqlParameter("@conte", conte ?? "")
            };
            // @flow_amt appears twice in the VALUES list, so both columns always hold the same
            // amount.
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt,send_flag_wx,mess,savelist_amt)values('{0}',@send_flag,GETDATE(),'0000',@cardId,'{0}',@flowid,@flow_amt,@send_flag_wx,@conte,@flow_amt)", "W"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// Queues a type 'C' message with the caller's time, branch and plan_no; send_flag is fixed
        /// at '1' and the send_flag argument is what lands in send_flag_wx.
        /// </summary>
        public bool Eshop5InsertNewjiciGrant(string cardId, string flowNo, DateTime operdate, string conte, string send_flag,string branchno,string plan_no)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@branchno", branchno ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
                                  ,new SqlParameter("@send_flag", send_flag ?? "")
                                  ,new SqlParameter("@conte", conte ?? "")
                                  ,new SqlParameter("@plan_no", plan_no ?? "")
            };
            // Column order pairs @send_flag with send_flag_wx and the literal '1' with send_flag.
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess,plan_no)values('{0}','1',@operdate,@branchno,@cardId,'{0}',@flowNo,@send_flag,@conte,@plan_no)", "C"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }

        /// <summary>
        /// Queues a type 'A' message with send_flag '1' and send_flag_wx fixed at '2', branch
        /// '0000' and no message text.
        /// </summary>
        public bool Eshop5InsertNewJiciPackageGrant(string cardId, string flowNo, DateTime operdate)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
            };
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx)values('{0}','1',@operdate,'0000',@cardId,'{0}',@flowNo,'2')", "A"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// Queues a message whose type depends on jcFlag: true gives 'H', false gives 'Q';
        /// send_flag is fixed at '1' and send_flag_wx and text come from the caller.
        /// </summary>
        public bool Eshop5InsertNewjcqhGrant(string cardId, string flowNo,DateTime operdate,string branch_no,bool jcFlag,string send_flag,string send_flag_wx,string content)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@branch_no", branch_no ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
                                  ,new SqlParameter("@send_flag_wx", send_flag_wx ?? "")
                                  ,new SqlParameter("@content", content ?? "")
            };
            // The ternary is evaluated once and fills both {0} slots, so mess_type and oper_type
            // always match.
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess)values('{0}','1',@operdate,@branch_no,@cardId,'{0}',@flowNo,@send_flag_wx,@content)", jcFlag ? "H" : "Q"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }

        /// <summary>
        /// Like Eshop5InsertNewjcqhGrant ('H' when jcFlag is true, otherwise 'Q') but with
        /// send_flag fixed at '2' and send_flag_wx at '0'.
        /// </summary>
        public bool Eshop5InsertWXNewjcqhGrant(string cardId, string flowNo, DateTime operdate, string branch_no, bool jcFlag, string content)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@branch_no", branch_no ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
                                  ,new SqlParameter("@content", content ?? "")
            };
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess)values('{0}','2',@operdate,@branch_no,@cardId,'{0}',@flowNo,'0',@content)", jcFlag ? "H" : "Q"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }




        /// <summary>
        /// Queues a member-upgrade message: mess_type 'VU', oper_type 'V', send_flag '1', with the
        /// caller's time, branch, WeChat flag and text.
        /// </summary>
        public bool InsertNewVipUpgrade(string cardId, string branch_no,DateTime operdate,string send_flage_wx, string content)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@branch_no", branch_no ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@send_flage_wx", send_flage_wx ?? "")
                                  ,new SqlParameter("@content", content ?? "")
            };
            // {0} receives "VU" and {1} receives "V", so mess_type and oper_type differ here,
            // unlike most inserts in this file.
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,send_flag_wx,mess)values('{0}','1',@operdate,@branch_no,@cardId,'{1}',@send_flage_wx,@content)", "VU", "V"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// Returns true when no 'VU' row exists yet for this card at this second with send_flag '1'
        /// and send_flag_wx '1' or '2'; it pairs with InsertNewVipUpgrade, which writes such rows.
        /// </summary>
        public bool GetVipUpgradeGrantFromMess(string cardId, DateTime operdate)
        {
            // CONVERT style 120 renders oper_date as 'yyyy-mm-dd hh:mi:ss', the same shape as the
            // @operdate string built below, so the match ignores fractions of a second.
            var strSql = string.Format(@"select count(1) from mess_t_vip_message where  card_id=@cardId  and CONVERT(varchar(100), oper_date, 120)=@operdate  
                                        and  ((send_flag='1'  and send_flag_wx='2' ) or (send_flag='1'  and send_flag_wx='1' )) and  mess_type='{0}'  ", "VU");
            var parm = new[] { new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@operdate", operdate.ToString("yyyy-MM-dd HH:mm:ss"))
            };

            // A count of 0 means nothing has been queued yet, which is reported as true; any count
            // of 1 or more gives false.
            Object obj = DBHelper.GetScalar(strSql.ToString(), parm);
            if (Convert.ToInt32(obj) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// WeChat variant of the 'C' message: send_flag '1', send_flag_wx fixed at '0', and plan_no
        /// defaults to "" when not given.
        /// </summary>
        public bool Eshop5InsertNewjiciGrantWX(string cardId, string flowNo,DateTime operdate,string content ,string branchno,string plan_no = "")
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@branchno", branchno ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
                                  ,new SqlParameter("@content", content ?? "")
                                  ,new SqlParameter("@plan_no", plan_no ?? "")
            };
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess,plan_no)values('{0}','1',@operdate,@branchno,@cardId,'{0}',@flowNo,'0',@content,@plan_no)", "C"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }



        /// <summary>
        /// WeChat variant of the 'A' message: send_flag '1', send_flag_wx '0', branch '0000', with
        /// message text.
        /// </summary>
        public bool Eshop5InsertNewJiciPackageGrantWX(string cardId, string flowNo, DateTime operdate,string content)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
                                  ,new SqlParameter("@content", content ?? "")
            };
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess)values('{0}','1',@operdate,'0000',@cardId,'{0}',@flowNo,'0',@content)", "A"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// Queues a type 'L' message with send_flag '1', send_flag_wx '0' and branch '0000'.
        /// </summary>
        public bool Eshop5InsertCZfanliWX(string cardId, string flowNo, DateTime operdate, string content)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
                                  ,new SqlParameter("@content", content ?? "")
            };
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess)values('{0}','1',@operdate,'0000',@cardId,'{0}',@flowNo,'0',@content)", "L"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// WeChat variant of the 'G' message: same columns as Eshop5InsertNewGiftGrant but
        /// send_flag_wx fixed at '0' and no message text.
        /// </summary>
        public bool Eshop5InsertNewGiftGrantWX(string cardId, string flowNo, string flow_amt)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@flowNo", flowNo ?? "")
                                  ,new SqlParameter("@flow_amt", flow_amt ?? "")
            };
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt,send_flag_wx)values('{0}','1',GETDATE(),'0000',@cardId,'{0}',@flowNo,@flow_amt,'0')", "G"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }

        /// <summary>
        /// Queues a mess_type '2' message with the caller's oper_type and branch, send_flag '1' and
        /// send_flag_wx '0'; oper_date is not set by the insert.
        /// </summary>
        public bool Eshop5InsertJugleWX(string cardId, string operType, string mess, string branchNo)
        {
            var sc = new ModSqlExecute();
            String strSql = "";
            strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx) values('2',@operType,'1',@branchNo,@cardId,@mess,'0')";
            SqlParameter[] parm = {
                                    new SqlParameter("@operType", operType ?? ""),
                                    new SqlParameter("@branchNo", branchNo ?? ""),
                                    new SqlParameter("@cardId", cardId ?? ""),
                                    new SqlParameter("@mess", mess ?? "")
                                 };
            sc.Add(new SqlTranParm() { strSql = strSql, Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }

        /// <summary>
        /// Queues a mess_type 'K' message with the caller's oper_type, branch, WeChat flag and an
        /// explicit oper_date taken from nowTime.
        /// </summary>
        public bool Eshop5InsertJugleDuanXin(string cardId, string operType, string mess,string branchNo,DateTime nowTime,string sendwxflage)
        {
            var sc = new ModSqlExecute();
            String strSql = "";
            strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx,oper_date) values('K',@operType,'1',@branchNo,@cardId,@mess,@sendwxflage,@nowTime )";
            SqlParameter[] parm = {
                                    new SqlParameter("@operType", operType ?? ""),
                                    new SqlParameter("@branchNo", branchNo ?? ""),
                                    new SqlParameter("@cardId", cardId ?? ""),
                                    new SqlParameter("@mess", mess ?? ""),
                                    new SqlParameter("@sendwxflage", sendwxflage ?? ""),
                                    new SqlParameter("@nowTime", nowTime)
                                 };
            sc.Add(new SqlTranParm() { strSql = strSql, Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }

        /// <summary>
        ///修改重发的待发送记录状态为已发送
        /// </summary>
        public bool Eshop5UpdateMobilePayMessDuanXin(string cardId,string flow_id)
        {
                     // Sets send_flag to 1 on every row for this card and flow_id with oper_type
                     // 'P'; when several match, all are updated, and when none match nothing
                     // changes.
                     var sc = new ModSqlExecute();
                     String strSql = "";
                     // This statement filters on the flow_id column, while the inserts in this
                     // file write flow_no.
                     strSql = @"UPDATE mess_t_vip_message SET send_flag=1
                    WHERE card_id=@cardId AND flow_id=@flow_id AND oper_type='P'";
                     SqlParameter[] parm = {
                                    new SqlParameter("@cardId", cardId ?? ""),
                                    new SqlParameter("@flow_id", flow_id ?? "")
                                 };
                     sc.Add(new SqlTranParm() { strSql = strSql, Parm = parm });
                     Boolean bl = false;
                     bl = sc.SubmitChanges();
                     return bl;
        }


        /// <summary>
        /// Overload of Eshop5InsertJugleWX that fixes branch_no at '0000' instead of taking it from
        /// the caller.
        /// </summary>
        public bool Eshop5InsertJugleWX(string cardId, string operType, string mess)
        {
            var sc = new ModSqlExecute();
            String strSql = "";
            strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx) values('2',@operType,'1','0000',@cardId,@mess,'0')";
            SqlParameter[] parm = {
                                    new SqlParameter("@operType", operType ?? ""),
                                    new SqlParameter("@cardId", cardId ?? ""),
                                    new SqlParameter("@mess", mess ?? "")
                                 };
            sc.Add(new SqlTranParm() { strSql = strSql, Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// Queues a mess_type '2' message with branch '0000', letting the caller choose both send
        /// flags.
        /// </summary>
        public bool Eshop5InsertJugle(string cardId, string operType, string send_flag, string send_flag_wx, string mess)
        {
            var sc = new ModSqlExecute();
            String strSql = "";
            strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx) values('2',@operType,@send_flag,'0000',@cardId,@mess,@send_flag_wx)";
            // No ?? "" here: a null argument leaves its parameter without a value, which SQL
            // Server rejects as not supplied.
            SqlParameter[] parm = {
                                    new SqlParameter("@cardId", cardId),
                                    new SqlParameter("@operType", operType),
                                    new SqlParameter("@send_flag", send_flag),
                                     new SqlParameter("@send_flag_wx", send_flag_wx),
                                    new SqlParameter("@mess", mess)
                                 };
            sc.Add(new SqlTranParm() { strSql = strSql, Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }


        /// <summary>
        /// Closes out stale queue work: rows older than three months (by
        /// DateAdd(Month,-3,getdate())) that are still pending are flagged as handled, so later
        /// scans skip them.
        /// </summary>
        public void UpdatePreviouslyMessageToSent()
        {
            List<string> list = new List<string>();

            // Text-message side: pending send_flag '0' becomes '1'.
            list.Add("update mess_t_vip_message  set send_flag='1' where send_flag='0' and oper_date<DateAdd(Month,-3,getdate()) ");
            // WeChat side: both '0' and the numeric value of MessStatus.WaitThirdPartySend count
            // as pending and become '1'.
            list.Add("update mess_t_vip_message  set send_flag_wx='1' where (send_flag_wx='0' or send_flag_wx='"+ Convert.ToInt32(CommonEnum.MessStatus.WaitThirdPartySend).ToString() +"') and oper_date<DateAdd(Month,-3,getdate()) ");
            // t_rm_vip_savelist uses ope_date and com_flag rather than oper_date and send_flag.
            list.Add(@"update t_rm_vip_savelist set com_flag = '1'  WHERE  com_flag = '0' and ope_date<DateAdd(Month,-3,getdate()) ");
            // t_rm_vip_plusflow is cleaned only for the listed AppCode values; the eShopXN6 name
            // is compared case-insensitively and the others exactly.
            if (GlobalVar.AppCode == ProductInfo.ehopYYT6_DB_Name || GlobalVar.AppCode == ProductInfo.ehopEBEAUTY5_DB_Name || GlobalVar.AppCode == ProductInfo.ehopESHOP5_DB_Name || GlobalVar.AppCode == ProductInfo.ehopEWEIGHT5_DB_Name || GlobalVar.AppCode.ToLower() == ProductInfo.eShopXN6_DB_Name.ToLower())
            {
                list.Add(@"update t_rm_vip_plusflow set com_flag = '1'  WHERE  com_flag = '0' and oper_date<DateAdd(Month,-3,getdate()) ");
            }

            // Statements run one at a time in list order through SqlHelper.ExecuteSql, not as one
            // batch.
            foreach (var item in list)
            {
                SqlHelper.ExecuteSql(item);
            }
        }
        /// <summary>
        /// Runs pr_vip_normal_mark_run only if a stored procedure with that name exists (sysobjects
        /// type 'P'), so a database without it is skipped quietly.
        /// </summary>
        public void ExecVipNormalMarkRun()
        {
            var sql = @"select 1
					from sysobjects
					where name ='pr_vip_normal_mark_run' and type='P'";
            var exists = SqlHelper.Exists(sql);

            if (exists)
            {
                try
                {
                    // The call is logged with a millisecond timestamp before it runs; an exception
                    // from the procedure is written to the error log and not rethrown.
                    ErrorLog.WriteOtherLog("mark_run", $"已调用会员普通营销业务处理过程...... 时间:{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")}" + Environment.NewLine);
                    string strsql = " Exec pr_vip_normal_mark_run ; ";
                    SqlHelper.ExecuteSqlTran(strsql, (SqlParameter[])null);
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("处理会员普通营销业务报错：" + ex.Message + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Runs pr_vip_plus_his_proc then pr_vip_plus_run in one batch; an exception is logged and
        /// swallowed, so callers cannot tell whether it failed.
        /// </summary>
        public void ExcuteVipPlusSendCert()
        {
            var strsql = $@"EXEC pr_vip_plus_his_proc;EXEC pr_vip_plus_run;";
            try
            {
                SqlHelper.ExecuteSql(strsql);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理PLUS会员方案送券报错：" + ex.Message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Returns, for each vip_type, the single approved plan (approve_flag=1) whose begin/end
        /// dates include today and whose confirm_date is latest; returns null on a database error.
        /// </summary>
        public DataTable GetValidBabyMarktingPlans()
        {
            DataTable dt = new DataTable();
            // convert(...,20) cut to 10 characters gives today as 'yyyy-mm-dd' for the date-range
            // test; ROW_NUMBER restarted per vip_type with rn <= 1 keeps only the newest row per
            // type.
            var sql = @"select  *  from (  select *,ROW_NUMBER() over(partition by vip_type order by confirm_date desc) as rn   from t_vip_bs_plan_master  where  begin_date <= convert(varchar(10), getdate(), 20) and end_date >= convert(varchar(10), getdate(), 20)  and approve_flag=1 ) a  where a.rn <=1;  ";
            try
            {
                dt = SqlHelper.GetData(sql);
            }
            catch (Exception ex)
            {
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// Fetches the t_vip_bs_plan_time rows for the given plan numbers; an empty list yields no
        /// rows and a database error yields null.
        /// </summary>
        public DataTable GetTimeOfPlans(List<string> planNos)
        {
            DataTable dt = new DataTable();
            // The filter starts as the always-false "1=0" and each plan adds " or plan_no=@planN",
            // so planNos ["A","B"] gives "1=0  or plan_no=@plan0 or plan_no=@plan1".
            var strPlans = $"1=0 ";
            var sql = @"select * from t_vip_bs_plan_time where {0}";
            var parms = new List<SqlParameter>();
            foreach (var item in planNos)
            {
                // Parameter names come from the running count, so each is unique; a null item is
                // sent as "".
                var name = "@plan" + parms.Count;
                strPlans += $" or plan_no={name}";
                parms.Add(new SqlParameter(name, item ?? ""));
            }
            try
            {
                dt = SqlHelper.GetData(string.Format(sql, strPlans), parms.ToArray());
            }
            catch (Exception ex)
            {
                dt = null;
            }
            return dt;
        }

        public DataTable GetCertOfTimes(List<string> guids)
        {
            DataTable dt = new DataTable();
            var strTimes = $"1=0 ";
            var sql = @"select * from t_vip_bs_plan_cert where {0}";
            var parms = new List<SqlParameter>();
            foreach (var item in guids)
            {
                var name = "@time" + parms.Count;
                strTimes += $" or time_guid={name}";
                parms.Add(new SqlParameter(name, item ?? ""));
            }
            try
            {
                dt = SqlHelper.GetData(string.Format(sql, strTimes), parms.ToArray());
            }
            catch (Exception ex)
            {
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// Lists active members (card_status '0') of the given card type, or every type when
        /// vipType is 'ALL', who have a recorded baby whose birthday's month and day equal today
        /// shifted by moveUpDays, and who hold no gift certificate for any of planNos.
        /// </summary>
        public DataTable GetVipInfos(string vipType, int moveUpDays, List<string> planNos)
        {
            DataTable dt = new DataTable();
            System.DateTime dtNow = System.DateTime.Now;
            // moveUpDays moves the target date forward, so moveUpDays 3 run on the 5th of a month
            // looks for birthdays on the 8th; the year plays no part.
            dtNow = dtNow.AddDays(moveUpDays);
            // "MMdd" gives a four-digit month-day such as "0308".
            var strDaysOfBirth = dtNow.ToString("MMdd"); ;
            var strPlans = $"1=0 ";
            var parms = new List<SqlParameter>();
            foreach (var item in planNos)
            {
                var name = "@plan" + parms.Count;
                strPlans += $" or plan_no={name}";
                parms.Add(new SqlParameter(name, item ?? ""));
            }
            parms.Add(new SqlParameter("@daysOfBirth", strDaysOfBirth));
            parms.Add(new SqlParameter("@vipType", vipType ?? ""));
            // Style 112 renders yyyymmdd and right(...,4) keeps its mmdd for the comparison; with
            // an empty planNos the inner filter is "1=0", so NOT EXISTS is always true and no
            // member is excluded. GROUP BY returns each card once even when it has several
            // matching baby rows.
            var sql = @"select vipInfo.card_id,vip_name from t_rm_vip_info vipInfo INNER join t_rm_vip_info_spec_mombaby babyinfo
on vipInfo.card_id = babyinfo.card_id
WHERE (vipInfo.card_type=@vipType or 'ALL'=@vipType) AND babyinfo.birth_flag='1' AND babyinfo.baby_birthday IS NOT NULL 
and right(convert(VARCHAR(8),babyinfo.baby_birthday,112),4)=@daysOfBirth
AND vipInfo.card_status='0' and NOT EXISTS(SELECT card_id from t_rm_gift_certificate where ( {0}) 
AND vipInfo.card_id = t_rm_gift_certificate.card_id) GROUP by vipInfo.card_id,vip_name";
            try
            {
                dt = SqlHelper.GetData(string.Format(sql, strPlans), parms.ToArray());
            }
            catch (Exception ex)
            {
                dt = null;
            }
            return dt;

        }

        /// <summary>
        /// Lists the same kind of members as GetVipInfos, but for babies whose age falls between
        /// beginDay and endDay days, counting the day of birth as day 1, shifted by moveUpDays.
        /// </summary>
        public DataTable GetVipInfosForRange(string vipType, int beginDay, int endDay, int moveUpDays, List<string> planNos)
        {
          
            // Earliest birthday: today minus (endDay - 1) plus moveUpDays; beginDay 10, endDay 20,
            // moveUpDays 0 gives today minus 19 days at midnight.
            var dayOfBabyBeginDate = System.DateTime.Today.AddDays(-1 * endDay + 1 + moveUpDays);
            // Latest birthday: the last instant of today minus (beginDay - 1) plus moveUpDays;
            // with the same numbers, one millisecond before midnight that ends the day 9 days ago.
            var dayOfBabyEndDate = System.DateTime.Today.AddDays(-1 * beginDay + 1 + moveUpDays +1).AddMilliseconds(-1);
            DataTable dt = new DataTable();

            var strPlans = $"1=0 ";
            var parms = new List<SqlParameter>();
            foreach (var item in planNos)
            {
                var name = "@plan" + parms.Count;
                strPlans += $" or plan_no={name}";
                parms.Add(new SqlParameter(name, item ?? ""));
            }
            // The ISO format drops milliseconds, so the end bound becomes 23:59:59 of that day,
            // and both bounds are sent as strings.
            parms.Add(new SqlParameter("@beginDate", dayOfBabyBeginDate.ToString("yyyy-MM-ddTHH:mm:ss")));
            parms.Add(new SqlParameter("@endDate", dayOfBabyEndDate.ToString("yyyy-MM-ddTHH:mm:ss")));
            parms.Add(new SqlParameter("@vipType", vipType ?? ""));

            // Both bounds are inclusive (>= and <=); the plan exclusion and the 'ALL' card-type
            // rule work as in GetVipInfos.
            var sql = @"select vipInfo.card_id,vip_name from t_rm_vip_info vipInfo INNER join t_rm_vip_info_spec_mombaby babyinfo
on vipInfo.card_id = babyinfo.card_id
WHERE (vipInfo.card_type=@vipType or 'ALL'=@vipType) AND babyinfo.birth_flag='1' AND babyinfo.baby_birthday IS NOT NULL 
 AND babyinfo.baby_birthday>=@beginDate  AND babyinfo.baby_birthday<=@endDate
AND vipInfo.card_status='0' and NOT EXISTS(SELECT card_id from t_rm_gift_certificate where ( {0}) 
AND vipInfo.card_id = t_rm_gift_certificate.card_id) GROUP by vipInfo.card_id,vip_name";
            try
            {
                dt = SqlHelper.GetData(string.Format(sql, strPlans), parms.ToArray());
            }
            catch (Exception ex)
            {
                dt = null;
            }
            return dt;

        }

        /// <summary>
        /// Finds active members whose baby was born on exactly one date: today minus
        /// monthsOfBabyBirth months and daysOfBabyBirth days, plus moveUpDays, with the same
        /// card-type and plan-exclusion rules as the other GetVipInfos.
        /// </summary>
        public DataTable GetVipInfos(string vipType,int monthsOfBabyBirth,int daysOfBabyBirth,int moveUpDays, List<string> planNos)
        {
            System.DateTime dtNow = System.DateTime.Now;
            // Months are subtracted before days, and AddMonths clamps to the end of a shorter
            // month, so the order of these steps can change the resulting day.
            dtNow = dtNow.AddMonths(-monthsOfBabyBirth);
            dtNow = dtNow.AddDays(-daysOfBabyBirth);
            dtNow = dtNow.AddDays(moveUpDays);
            // .Date drops the time part, so the parameter is midnight of that day; months 1, days
            // 0, moveUpDays 2 gives the date one month ago plus two days.
            var dayOfBabyBirth = dtNow.Date;
            DataTable dt = new DataTable();
            var strPlans = $"1=0 ";
            var parms = new List<SqlParameter>();
            foreach (var item in planNos)
            {
                var name = "@plan" + parms.Count;
                strPlans += $" or plan_no={name}";
                parms.Add(new SqlParameter(name, item ?? ""));
            }
            // The match is equality on baby_birthday, so only values stored at exactly midnight of
            // that day are found.
            parms.Add(new SqlParameter("@babyBirthday", dayOfBabyBirth));
            parms.Add(new SqlParameter("@vipType", vipType ?? ""));
            var sql = @"select vipInfo.card_id,vip_name from t_rm_vip_info vipInfo INNER join t_rm_vip_info_spec_mombaby babyinfo
on vipInfo.card_id = babyinfo.card_id
WHERE (vipInfo.card_type=@vipType or 'ALL'=@vipType) AND babyinfo.birth_flag='1' AND babyinfo.baby_birthday IS NOT NULL 
 AND babyinfo.baby_birthday=@babyBirthday
AND vipInfo.card_status='0' and NOT EXISTS(SELECT card_id from t_rm_gift_certificate where ( {0}) 
AND vipInfo.card_id = t_rm_gift_certificate.card_id) GROUP by vipInfo.card_id,vip_name";
            try
            {
                dt = SqlHelper.GetData(string.Format(sql, strPlans), parms.ToArray());
            }
            catch (Exception ex)
            {
                dt = null;
            }
            return dt;

        }

        /// <summary>
        /// Returns the t_rm_giftcert_baseinfo rows for one cert_code; the with(nolock) hint reads
        /// without shared locks, so uncommitted rows can appear. Returns null on a database error.
        /// </summary>
        public DataTable GetGiftCertBaseInfo(string cert_code)
        {
            var sqlText = @"select * from t_rm_giftcert_baseinfo with(nolock) where cert_code=@cert_code";
            DataTable dt = new DataTable();
            try
            {
                dt = SqlHelper.GetData(sqlText, new[] { new SqlParameter("@cert_code", cert_code ?? "") });
            }
            catch (Exception ex)
            {
                dt = null;
            }

            return dt;
        }
        /// <summary>
        /// Asks the stored procedure pr_vip_get_gift_no for a new gift certificate number for
        /// cert_code at branch '0000'; returns "" when the call throws.
        /// </summary>
        string GetGiftNo(string cert_code)
        {
            string giftno = string.Empty;
            var parm = new[]
                      {
                         new SqlParameter("@branch_no", "0000")
                     ,new SqlParameter("@cert_code", cert_code)
                     ,new SqlParameter("@newGiftCertNo", SqlDbType.VarChar, 40)
                       };
            // The third parameter is the 40-character output that receives the number.
            parm[2].Direction = ParameterDirection.Output;

            try
            {
                SqlHelper.RunProcedure("pr_vip_get_gift_no", parm);
                // If the procedure leaves the output as DBNull, ToString() gives "", so callers
                // get an empty string either way.
                giftno = parm[2].Value != null ? parm[2].Value.ToString() : string.Empty;

                return giftno;
            }
            catch (Exception)
            {
                giftno = "";
            }
            return giftno;
        }

        /// <summary>
        /// Returns cert_code itself when t_rm_giftcert_baseinfo has a row for it and "" when it has
        /// none or the query throws, so the result works as an existence check.
        /// </summary>
        public string GetGiftType(string cert_code)
        {
            string sqlText = "SELECT cert_code from t_rm_giftcert_baseinfo where cert_code=@cert_code";
            try
            {
                var sc = new ModSqlExecute();
                sc.Add(new SqlTranParm() { strSql = sqlText, Parm = new[] { new SqlParameter("@cert_code", cert_code ?? "") } });
                object obj = sc.GetSingle();
                if (obj != null)
                {
                    return obj.ToString();
                }
            }
            catch (Exception ex)
            {

            }
            return "";
        }

        /// <summary>
        /// Inserts one gift certificate for a member, first giving m a new number from GetGiftNo;
        /// returns SubmitChanges' result.
        /// </summary>
        public bool AddSingleCert(t_rm_gift_certificate m)
        {
            // This overwrites any giftcert_no already on m, so the insert carries a number
            // generated from m.cert_code, or "" if that lookup failed.
            m.giftcert_no = GetGiftNo(m.cert_code);
            var sc = new ModSqlExecute();
            // Each value is boxed and ?? "" replaces a null field with an empty string, so the
            // insert never sends a parameter with a null value.
            sc.Add(new SqlTranParm()
            {
                strSql = @" insert into t_rm_gift_certificate(gift_money,cert_code,plan_no,card_id,gift_type,oper_id,oper_date,used_type,begin_date,end_date,status,send_branch,giftcert_no)
values(@gift_money,@cert_code,@plan_no,@card_id,@gift_type,@oper_id,@oper_date,@used_type,@begin_date,@end_date,@status,@send_branch,@giftcert_no)",
                Parm = new[] {
                    new SqlParameter("@gift_money", (object)m.gift_money ?? "")
                    ,new SqlParameter("@cert_code", (object)m.cert_code ?? "")
                    ,new SqlParameter("@plan_no", (object)m.plan_no ?? "")
                    ,new SqlParameter("@card_id", (object)m.card_id ?? "")
                    ,new SqlParameter("@gift_type", (object)m.gift_type ?? "")
                    ,new SqlParameter("@oper_id", (object)m.oper_id ?? "")
                    ,new SqlParameter("@oper_date", (object)m.oper_date ?? "")
                    ,new SqlParameter("@used_type", (object)m.used_type ?? "")
                    ,new SqlParameter("@begin_date", (object)m.begin_date ?? "")
                    ,new SqlParameter("@end_date", (object)m.end_date ?? "")
                    ,new SqlParameter("@status", (object)m.status ?? "")
                    ,new SqlParameter("@send_branch", (object)m.send_branch ?? "")
                    ,new SqlParameter("@giftcert_no", (object)m.giftcert_no ?? "")
                }
            });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }

        /// <summary>
        /// Selects point-reward account entries (oper_type '2' with a fixed oper_des text) whose
        /// members have a mobile number, dated within the last allsalehh hours and between
        /// beginTitem and endTitem, and newer than the stored break point.
        /// </summary>
        public DataTable GetVipBonusPoints(string beginTitem, string endTitem, int allsalehh)
        {

            // getBreakpo supplies the last flow_id already handled for t_rm_vip_acclist; when it
            // is empty, no lower bound applies.
            var breakpo = getBreakpo("t_rm_vip_acclist", "1");
            var parm = new[] {
                         new SqlParameter("@point", breakpo)
                        ,new SqlParameter("@allsalehh", allsalehh)
                        ,new SqlParameter("@beginTitem", beginTitem ?? "")
                        ,new SqlParameter("@endTitem", endTitem ?? "")
                };
            DataTable dt = new DataTable();
            ModSqlExecute sc = new ModSqlExecute();
            StringBuilder builder = new StringBuilder();
            builder.Append("select a.flow_id,b.card_id,b.card_no,b.mobile,a.acc_num,a.remain_acc,a.branch_no,a.ope_date,b.vip_name   from t_rm_vip_acclist a ");
            // The left join combined with isnull(b.mobile,'')<>'' drops entries whose card_no has
            // no member or whose member has no mobile.
            builder.Append("left join t_rm_vip_info b on a.card_no=b.card_no    where a.oper_type='2' and a.oper_des='积分奖励'  and isnull(b.mobile,'')<>'' ");
            builder.Append(" and datediff( hh, a.ope_date, GETDATE())<=@allsalehh  and  a.ope_date >= @beginTitem and a.ope_date <= @endTitem ");
            // @point is always passed in the parameter array but is referenced only when this
            // condition is added.
            if (!string.IsNullOrEmpty(breakpo))
            {
                builder.Append(" and a.flow_id>@point ");
            }
            // Ascending flow_id order puts the highest flow_id in the last row.
            builder.Append(" order by a.flow_id ");
            sc.Add(new SqlTranParm() { strSql = builder.ToString(), Parm = parm });
            dt = sc.SelectData();
            return dt;

        }

        /// <summary>
        /// Queues a point-reward message with mess_type and oper_type 'Y', storing the point amount
        /// in acc_num and the account flow id in flow_no; IsSendVipBonusPoints looks rows up by
        /// those two codes.
        /// </summary>
        public bool InsertVipBonusPoints(string cardId, decimal accNum, string branchNo, DateTime operdate, string flowId, string send_flage_wx, string content)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@branchNo", branchNo ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@send_flage_wx", send_flage_wx ?? "")
                                  ,new SqlParameter("@accNum", accNum)
                                  ,new SqlParameter("@flowId", flowId ?? "")
                                  ,new SqlParameter("@content", content ?? "")
            };
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,send_flag_wx,acc_num,flow_no,mess)values('{0}','1',@operdate,@branchNo,@cardId,'{1}',@send_flage_wx,@accNum,@flowId,@content)", "Y", "Y"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }

        /// <summary>
        /// WeChat variant of InsertVipBonusPoints with send_flag_wx fixed at '0'; it writes the
        /// same 'Y' type and flow_no, so IsSendVipBonusPoints finds rows from either method.
        /// </summary>
        public bool InsertVipBonusPointsWX(string cardId, decimal accNum, string branchNo, DateTime operdate, string content, string flowId)
        {
            var sc = new ModSqlExecute();
            var parm = new[] { new SqlParameter("@operdate", operdate)
                                  ,new SqlParameter("@branchNo", branchNo ?? "")
                                  ,new SqlParameter("@cardId", cardId ?? "")
                                  ,new SqlParameter("@content", content ?? "")
                                  ,new SqlParameter("@accNum", accNum)
                                  ,new SqlParameter("@flowId", flowId ?? "")
            };
            sc.Add(new SqlTranParm() { strSql = String.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,send_flag_wx,mess,acc_num,flow_no )values('{0}','1',@operdate,@branchNo,@cardId,'{1}','0',@content,@accNum,@flowId)", "Y", "Y"), Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }

        /// <summary>
        /// Reports whether a 'Y' message already exists for this account flow and card.
        /// </summary>
        public bool IsSendVipBonusPoints(string flow_id, string card_id)
        {
            var strSql = @"select * from  mess_t_vip_message where mess_type='Y' and flow_no=@flow_id and card_id=@card_id ";
            var parm = new[] { new SqlParameter("@flow_id", flow_id ?? "")
                                  ,new SqlParameter("@card_id", card_id ?? "")
            };

            // GetScalar yields the first column of the first matching row; when that converts to 0
            // (Convert.ToInt32 turns a null reference into 0) the result is false, otherwise true.
            Object obj = DBHelper.GetScalar(strSql.ToString(), parm);
            if (Convert.ToInt32(obj) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns pending marketing messages (oper_type 'M', send_flag '0') from the last
        /// allsalehh hours joined to member name and mobile; when plan_no is missing from
        /// mess_t_vip_message it returns an empty table without querying.
        /// </summary>
        public DataTable GetMkSendContent(int allsalehh)
        {
            var dt = new DataTable();
            // The query selects b.plan_no, so it only runs when CheckMkExistsColumnOrTable
            // confirms that column exists.
            if (CheckMkExistsColumnOrTable())
            {
                StringBuilder strsql = new StringBuilder();
                var sql = @"select b.flow_id,b.card_id,a.card_no,a.vip_name,a.mobile,b.mess,b.plan_no from mess_t_vip_message b,t_rm_vip_info a 
				where b.card_id=a.card_id and oper_type = 'M' and send_flag='0' and b.oper_date>=dateadd(hh,@allsalehh, GETDATE())";
                ModSqlExecute sc = new ModSqlExecute();
                // The hour count is negated, so allsalehh 24 makes the cutoff
                // dateadd(hh,-24,GETDATE()), the last 24 hours.
                var parm = new[] { new SqlParameter("@allsalehh", -allsalehh) };
                sc.Add(new SqlTranParm()
                {
                    strSql = sql,
                    Parm = parm
                });
                dt = sc.SelectData();
            }
            return dt;
        }

        /// <summary>
        /// Queues the WeChat copy of a marketing message: oper_type 'M', send_flag '2' and
        /// send_flag_wx '0'.
        /// </summary>
        public bool InsertMkSendContentWX(string cardId, string planNo, string mess)
        {
            var sc = new ModSqlExecute();
            String strSql = "";
            // send_flag '2' rather than '0' keeps this row out of GetMkSendContent, which only
            // reads send_flag '0'.
            strSql = @"Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,plan_no,send_flag_wx) 
			values('2','M','2','0000',@cardId,@mess,@planNo,'0')";
            SqlParameter[] parm = {
                                    new SqlParameter("@cardId", cardId ?? ""),
                                    new SqlParameter("@mess", mess ?? ""),
                                    new SqlParameter("@planNo", planNo ?? "")
                                 };
            sc.Add(new SqlTranParm() { strSql = strSql, Parm = parm });
            Boolean bl = false;
            bl = sc.SubmitChanges();
            return bl;
        }
        /// <summary>
        /// 检查是否存在列  plan_no
        /// </summary>
        public bool CheckMkExistsColumnOrTable()
        {


            var bol = false;
            // Counts entries in sys.all_columns for a plan_no column on mess_t_vip_message, using
            // object_id to look up the table.
            string sql = @"SELECT count(1) FROM sys.all_columns WHERE object_id=object_id('mess_t_vip_message') AND (name = 'plan_no') ";
            ModSqlExecute sc = new ModSqlExecute();
            sc.Add(new SqlTranParm()
            {
                strSql = sql,
                Parm = null
            });
            object obj = sc.GetSingle();
            // A null scalar is treated as false; any count of 1 or more is true.
            bol = obj != null ? Convert.ToInt32(obj) > 0 : false;
            return bol;
        }
    }
}
