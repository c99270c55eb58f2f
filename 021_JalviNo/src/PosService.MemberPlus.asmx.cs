/*
 * Exposes the till's web methods for member "plus" cards, stored-value and time-or-count services,
 * extension feature checks, technician appointment slots and assorted lookups, as one part of the
 * partial PosService ASMX service. Most methods create a PosServiceBll, or get one from
 * ExecuteMethod, pass their arguments through unchanged, and return the result. Before returning,
 * a DataTable gets a TableName, because ASMX cannot XML-serialize an unnamed DataTable. Some
 * results are turned into JSON strings with Newtonsoft.Json instead. Error handling differs by
 * method: some rethrow, some log through SaveErrorLog and return null or an empty string, and
 * FindStockByItemNos returns null on any failure. The FunCheck methods all go through
 * ValidateCode, which reads a system value and passes it to ValueAddedFunV2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using Newtonsoft.Json;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.WEBSERVICE;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Common.Extensions;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.WebApi;
using JalviNo.CalteNo.WebApi.DR;
using JalviNo.CalteNo.Entity;

    public partial class PosService : System.Web.Services.WebService
    {
        #region VIP

        /// <summary>
        /// The message the BLL fills through ref is dropped here, so the caller gets only the names
        /// string.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public string GetStoredNames(string items)
        {
            RMVipInfoBll vipInfoBll = new RMVipInfoBll();
            string message = string.Empty;
            string storedNames = vipInfoBll.GetStoredNames(items, ref message);
            vipInfoBll = null;
            return storedNames;
        }

        #region 7配送   根据CARDID判断是否存时光机服数余额（配送时光机服务收款用）

        /// <summary>
        /// Any exception from the BLL goes back to the SOAP caller as a fault. Setting serviceBll
        /// to null in finally only clears this local reference.
        /// </summary>
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public decimal GetVipSpecSaveBalanceByCardId(string cardId)
        {
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                decimal specSaveBalance = serviceBll.GetVipSpecSaveBalanceByCardId(cardId);
                return specSaveBalance;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }

        #endregion



        /// <summary>
        /// TableName is set on whatever the BLL returns with no null check, so a null result throws
        /// here and ExecuteMethod handles the exception.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.Prc)]
        [WebMethod]
        public DataTable GetPromotionPlanQuery(DateTime beginDate, DateTime endDate, string plan_no, string item_no, string branch_no)
        {
           return this.ExecuteMethod(bll =>
            {
                var dataTable = bll.GetPromotionPlanQuery(beginDate, endDate, plan_no, item_no, branch_no);
                dataTable.TableName = "GetPromotionPlanQuery";
                return dataTable;
            });
        }

        #region 获取老会员的查询记录

        /// <summary>
        /// The BLL's table is returned without a TableName being set here.
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.VIP | TraceLevel.Err)]
        public DataTable GetOldSaleFlowNew(string vipType, string card_id)
        {
            return this.ExecuteMethod(bll =>
            {
                return bll.GetOldSaleFlowNew(vipType, card_id);
            });
        }

        #endregion

        #region "功能:会员+词条查询"

        /// <summary>
        /// The DataSet is returned just as the BLL builds it, with no renaming of its tables.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public DataSet GetVipPlusPlanAndInfo(string cardId, string cardType)
        {
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                DataSet ds = serviceBll.GetVipPlusPlanAndInfo(cardId, cardType);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }

        #endregion

        #region "校验+词条卡号是否有效"

        /// <summary>
        /// The returned string is built entirely by the BLL, and this method neither reads nor
        /// changes it.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public string PlusCertValidate(string plusNo, string cardId)
        {
            PosServiceBll posServiceBll = new PosServiceBll();
            try
            {
                string plusLimitMsg = posServiceBll.PlusCertValidate(plusNo, cardId);
                return plusLimitMsg;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                posServiceBll = null;
            }
        }
        #endregion

        #region "功能：会员+办卡"
        /// <summary>
        /// The payment table and the other sale fields are passed straight to the BLL, and its true
        /// or false result is returned.
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public bool BuyVipPlus(string cardId, string plusNo, string flowNo, string branchNo, string casherNo, string saleId, DataTable dtPayFlow, string sellWay, string memo)
        {
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                bool isSave = serviceBll.BuyVipPlus(cardId, plusNo, flowNo, branchNo, casherNo, saleId, dtPayFlow, sellWay, memo);
                return isSave;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }

        #endregion

        #region "功能：会员+信息"
        /// <summary>
        /// The If/Then extension names the table only when it is not null, so a null result is
        /// passed back instead of throwing.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public DataTable GetVipPlusInfo(string cardId)
        {
            return this.ExecuteMethod(bll =>
            {
                DataTable result = bll.GetVipPlusInfo(cardId);
                result.If(d => d != null).Then(d => d.TableName = "GetVipPlusInfo");
                return result;
            });
        }
        #endregion

        /// <summary>
        /// Only the card id is passed on, and the BLL's boolean result is returned unchanged.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod]
        public bool UpdateLastshowmsgDate(string cardId)
        {
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                return serviceBll.UpdateLastshowmsgDate(cardId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }

        #region "会员证件"
        /// <summary>
        /// Follows the same null-tolerant naming pattern as GetVipPlusInfo, but the table is named
        /// GetVipCertificate.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public DataTable GetVipCertificate(string cardId)
        {
            return this.ExecuteMethod(bll =>
            {
                DataTable result = bll.GetVipCertificate(cardId);
                result.If(d => d != null).Then(d => d.TableName = "GetVipCertificate");
                return result;
            });
        }
        #endregion

        #region ==会员退储值+
        /// <summary>
        /// The gift certificate numbers string and the dsRet DataSet are passed through without
        /// being checked.
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.Prc | TraceLevel.Err)]
        public bool RefundVipPlus(string cardId, string flowNo, string giftcert_nos, string branchNo, string casherNo, string saleId, DataSet dsRet)
        {
            return this.ExecuteMethod(bll =>
            {
                return bll.RefundVipPlus(cardId, flowNo, giftcert_nos, branchNo, casherNo, saleId, dsRet);
            });
        }

        #endregion

        #region "+充值分月限额

        /// <summary>
        /// Returns the decimal the BLL computes for the card's current month.
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public decimal GetPlusCurrentMonthAmount(string cardId)
        {
            return this.ExecuteMethod(bll =>
            {
                return bll.GetPlusCurrentMonthAmount(cardId);
            });
        }
        #endregion

        #region "+充值分商品类限额"

        /// <summary>
        /// The table is always named PlusLimit rather than after the method, and a null result
        /// throws before the rename.
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public DataTable GetPlusConsume(string cardId, string itemNo)
        {
            return this.ExecuteMethod(bll =>
            {
                var t = bll.GetPlusConsume(cardId, itemNo);
                t.TableName = "PlusLimit";
                return t;
            });
        }
        #endregion

        /// <summary>
        /// Always returns a JSON string or null. Null covers a null result, an empty collection and
        /// any exception, so the caller cannot tell these cases apart.
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string FindStockByItemNos(string itemNos, string operId, string branchNo)
        {
            try
            {
                var result = this.ExecuteMethod(bll =>
                {
                    return bll.FindStockByItemNos(itemNos, operId, branchNo);
                });

                // A collection with at least one entry is serialized. For example, one stock
                // record becomes a one-element JSON array.
                if (result != null && result.Count > 0)
                {
                    return JsonConvert.SerializeObject(result);
                }

                return null;
            }
            catch
            {
                // Every exception, including one from serialization, is swallowed here and turns
                // into a null return.
                return null;
            }
        }

        #endregion

        #region "保存时光机服收款流水"

        /// <summary>
        /// Passes the salespe entity and its payment table to the BLL in a single call.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod]
        public bool SaveDepositCollect(t_rm_salespe_info salespe, DataTable pay)
        {
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                bool isSave = serviceBll.SaveDepositCollect(salespe, pay);
                return isSave;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }

        #endregion

        #region "会员+消费记录"

        /// <summary>
        /// The DataSet is returned as built by the BLL.
        /// </summary>
        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod]
        public DataSet GetVipPlusFlow(string cardId)
        {
            return this.ExecuteMethod(bll =>
            {
                return bll.GetVipPlusFlow(cardId);
            });
        }
        #endregion




        #region "功能:联机查询计时计次服务未出品情况"
        /// <summary>
        /// A caller that leaves out state queries with the default "DJ".
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.Other)]
        public DataTable GetDepositQuery(string branch_no, string flow_no, string state = "DJ")
        {
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                DataTable dt = serviceBll.GetDepositQuery(branch_no, flow_no, state);
                // A null table from the BLL raises a NullReferenceException here, and it is
                // rethrown to the caller.
                dt.TableName = "DepositQuery";
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region "功能:联机查询计时计次服务的确认情况"
        /// <summary>
        /// The sheet number, payment number, amount and operator are all passed through to the BLL
        /// unchanged.
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool UpdateDepositStatus(string sheetno, string payno, decimal payamount, string operid)
        {
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                return serviceBll.UpdateDepositStatus(sheetno, payno, payamount, operid);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region 扩展功能点检查方法
        /// <summary>
        /// 检查扩展功能点
        /// </summary>
        /// <param name="key">扩展功能点</param>
        /// <param name="branch_no">门店编号</param>
        /// <param name="oper_id">操作员编号</param>
        /// <param name="message">执行后的提示</param>
        internal ExecuteResult ValidateCode(string key, string branch_no, string oper_id, ref string message)
        {
            // Builds the system key for an extension feature, reads its configured value, and asks
            // ValueAddedFunV2 to validate that value for the branch. The result fails if the value
            // is missing, if the check returns non-zero, or if anything throws.
            try
            {
                // The result starts as a success, and only the failing branches below change it.
                var result = ExecuteResult.Excute(true);
                // For example, key "18" becomes "vafunc_18".
                var dbkey = string.Format("vafunc_{0}", key);
                // Key "23" does not follow the pattern and reads "vafunc_yzf" instead.
                if (key == "23")
                {
                    dbkey = "vafunc_yzf";
                }
                string errMessage = string.Empty;
                PosServiceBll service = new PosServiceBll();
                // An unset system value comes back as an empty string.
                string itemno = service.GetSystemValue(dbkey, string.Empty);

                if (key == "24")
                {
                    // For key "24" the first four characters are removed. For example, an
                    // 8-character value keeps its last 4 characters, while a value of length 4 or
                    // less is kept whole.
                    itemno = itemno.Length > 4 ? itemno.Substring(4, itemno.Length - 4) : itemno;
                }
                // A blank value fails without setting message or result.Message, so callers get an
                // empty message.
                if (string.IsNullOrWhiteSpace(itemno))
                {
                    result.Success = false;
                    return result;
                }

                var itemResult = new LockOperResult<bool>();
                var loginResult = new LockOperResult<LockLoginResultData>();
                
                // Only a return value of zero counts as valid. The loginResult filled through ref
                // is not read afterwards.
                int checkResult = ValueAddedFunV2(key, itemno, branch_no, 0, "", "", ref loginResult, ref errMessage);

                if (checkResult != 0)
                {
                    // The error text from ValueAddedFunV2 is used when present. Otherwise the
                    // fixed invalid-licence text is used, and it is copied both to the ref message
                    // and to the result.
                    message = !string.IsNullOrEmpty(errMessage) ? errMessage : "许可证号无效！";
                    result.Message = message;
                    result.Success = false;
                }

                return result;
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, becomes the message of a
                // failed result.
                message = ex.ToString();
                return ExecuteResult.Excute(false, message);
            }
        }

        #endregion

        #region 形象导购和普通导购
        /// <summary>
        /// 形象导购和普通导购
        /// </summary>
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool FunCheck18(string branch_no, string oper_id, ref string message)
        {
            // Only Success crosses the web boundary, and the reason comes back through the ref
            // message.
            return ValidateCode("18", branch_no, oper_id, ref message).Success;
        }
        #endregion

        #region 支付宝种子钱包
        /// <summary>
        /// 支付宝种子钱包
        /// </summary>
        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod]
        public bool FunCheck23(string branch_no, string oper_id, ref string message)
        {
            // Uses key "23", which ValidateCode maps to the "vafunc_yzf" system key.
            return ValidateCode("23", branch_no, oper_id, ref message).Success;
        }
        #endregion

        #region 银联云闪付（终端模式2.0）
        /// <summary>
        /// 银联云闪付（终端模式2.0）
        /// </summary>
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool FunCheck24(string branch_no, string oper_id, ref string message)
        {
            // The key comes from SystemKeyConstants.Vfunc24. The four-character trimming in
            // ValidateCode applies only if its Value is exactly "24".
            var vfkey = SystemKeyConstants.Vfunc24;

            return ValidateCode(vfkey.Value, branch_no, oper_id, ref message).Success;
        }
        #endregion

        #region FunCheck31  上付卡通会员

        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string FunCheck31(string branch_no, string oper_id)
        {
            string message = string.Empty;
            // Unlike the other FunCheck methods, there is no ref message parameter here.
            var res = ValidateCode("31", branch_no, oper_id, ref message);
            // The whole ExecuteResult is serialized, so the caller reads both Success and Message
            // from the JSON.
            return JsonConvert.SerializeObject(res);
        }
        #endregion

        #region 扩展功能点：流水小票更改为手机小票
        /// <summary>
        /// 扩展功能点：流水小票更改为手机小票
        /// </summary>
        /// <param name="branch_no">门店编号</param>
        /// <param name="oper_id">操作员编号</param>
        /// <param name="message">提示</param>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool FunCheck35(string branch_no, string oper_id, ref string message)
        {
            // Uses key "35", which reads the "vafunc_35" system value.
            return ValidateCode("35", branch_no, oper_id, ref message).Success;
        }
        #endregion

        #region 计时计次
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod()]
        public string IsLimit(string cardNo, decimal payAmt)
        {
            // On an exception only the message is logged, and an empty string is returned.
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                return serviceBll.IsLimit(cardNo, payAmt);
            }
            catch (Exception ex)
            {
                SaveErrorLog(ex.Message);
            }
            return "";
        }

        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public DataTable GetRechargeSpecData(string branchNo)
        {
            // The bll passed in by ExecuteMethod is not used. An RMVipSpecSetBll is created
            // instead, and ExecuteMethod still wraps the call.
            return this.ExecuteMethod(bll =>
            {
                RMVipSpecSetBll serviceBll = new RMVipSpecSetBll();
                DataTable dt = serviceBll.GetDataByBranchNo(branchNo);
                dt.TableName = "GetRechargeSpecData";
                return dt;
            });
        }
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod()]
        public DataTable GetVipSaveSetSpec(string planNo)
        {
            // Same pattern as GetRechargeSpecData, but the lookup is by plan number.
            return this.ExecuteMethod(bll =>
            {
                RMVipSpecSetBll serviceBll = new RMVipSpecSetBll();
                DataTable dt = serviceBll.GetVipSaveSetSpec(planNo);
                dt.TableName = "GetVipSaveSetSpec";
                return dt;
            });
        }
        #endregion

        #region 计时计次
        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod()]
        public DataTable GetServiceInfo(string qTxt, string branchNo)
        {
            // If the BLL returns null, setting TableName throws. The error is logged and null is
            // returned, which is also the result when the BLL itself throws.
            PosServiceBll serviceBll = new PosServiceBll();
            DataTable dt = null;
            try
            {
                dt = serviceBll.GetServiceInfo(qTxt, branchNo);
                dt.TableName = "Services";
                return dt;
            }
            catch (Exception ex)
            {
                SaveErrorLog(ex.Message);
            }
            return dt;
        }

        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod()]
        public DataTable GetJiCiPlanList3(string serverNo, string serviceId, string branchNo)
        {
            // Same error pattern as GetServiceInfo: a logged failure returns null.
            PosServiceBll serviceBll = new PosServiceBll();
            DataTable dt = null;
            try
            {
                dt = serviceBll.GetJiCiPlanList3(serverNo, serviceId, branchNo);
                dt.TableName = "JiCiPlan";
                return dt;
            }
            catch (Exception ex)
            {
                SaveErrorLog(ex.Message);
            }
            return dt;
        }

        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod()]
        public DataTable GetTeachnicianAppointments(string technician_no, string branch_no, DateTime date)
        {
            // Turns a technician's start times for one day into "start-end" slot strings in a
            // one-column table.
            DRController drController = new DRController();
            DataTable showTimeDt = null;
            try
            {
                //技师预约业务规则：
                //1.根据技师班次生成预约时间,
                //当班次为1时，使用门店设置的项目间隔时间
                //当班次不为1时，使用班次开始时间和结束时间设置的项目间隔时间
                string jsonForBranchNo = $"{{\"id\":\"{technician_no}\",\"id2\":\"{branch_no}\",\"date\":\"{date.ToString("yyyy-MM-dd")}\"}}";
                // The technician, branch and day go into a small JSON document that is
                // AES-encrypted and sent as the search id. The date is formatted as yyyy-MM-dd, so
                // the time of day on date is ignored.
                SearchModel searchModel = new SearchModel { id = AESHelper.Encrypt(jsonForBranchNo) };
                // Each entry in response.data is expected to be an "HH:mm" start time. The parsing
                // below throws on anything else.
                QueryOneResponseDTO<List<string>> response = drController.QueryTechnicianWorkTimes(searchModel);
                List<string> showTime = new List<string>();
                // A failed or empty response skips slot building and returns an empty showTime
                // table. A null data list throws and gives a null return.
                if (response.success && response.data.Any())
                {
                    var interval = TimeSpan.Zero;
                    // With two or more start times, the slot length is the gap between the two
                    // earliest. For example, "09:00" and "09:45" give 45 minutes, and that length
                    // is used for every slot.
                    if (response.data.Count > 1)
                    {
                        // The times are sorted as strings, which matches time order only while the
                        // hours and minutes are zero-padded.
                        var orderTime = response.data.OrderBy(e => e).ToList();
                        var vStartTime = orderTime[0].Split(':');
                        var vEndTime = orderTime[1].Split(':');
                        interval = new DateTime(date.Year, date.Month, date.Day, int.Parse(vEndTime[0]),
                                       int.Parse(vEndTime[1]), 0) -
                                   new DateTime(date.Year, date.Month, date.Day, int.Parse(vStartTime[0]),
                                       int.Parse(vStartTime[1]), 0);
                    }
                    else
                    {
                        // With a single start time, the branch's appointment interval in minutes
                        // is used instead.
                        var app = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                        int appHour = app.GetAppIntervalByBranchNo(branch_no);
                        // A value of -1 from the BLL means no interval is set, and 30 minutes is
                        // used. For example, a 30 turns "14:00" into "14:00-14:30".
                        if (appHour == -1) appHour = 30; // 默认项目间隔时间为30分钟
                        interval = new TimeSpan(appHour * TimeSpan.TicksPerMinute);
                    }

                    // Slots are built in the order the service returned them, not in sorted order.
                    foreach (var item in response.data)
                    {
                        var time = item.Split(':');
                        var startTime = new DateTime(date.Year, date.Month, date.Day, int.Parse(time[0]),
                            int.Parse(time[1]), 0);
                        // An end time past midnight is shown only by its HH:mm part. For example,
                        // "23:45" plus 30 minutes gives "23:45-00:15".
                        var endTime = startTime.AddTicks(interval.Ticks);
                        showTime.Add(item + "-" + endTime.ToString("HH:mm"));
                    }
                }

                //作为显示数据源的表
                showTimeDt = new DataTable();
                // The single column is named "time", and each row holds one "HH:mm-HH:mm" string.
                showTimeDt.Columns.Add(new DataColumn("time"));
                showTimeDt.TableName = "showTime";

                //为表添加数据
                foreach (var row in showTime)
                {
                    DataRow newRow = showTimeDt.NewRow();
                    newRow.SetField("time", row);
                    showTimeDt.Rows.Add(newRow);
                }

                return showTimeDt;
            }
            catch (Exception ex)
            {
                // Any failure is logged. If it happens before the table is created, the method
                // returns null.
                SaveErrorLog(ex.Message);
            }
            return showTimeDt;
        }
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod()]
        public bool IsVipStoredExists2(string card_no, string server_no, string service_id, string branchNo)
        {
            // Returns whether stored value exists for this card, service and branch combination,
            // as decided by the BLL.
            return this.ExecuteMethod(bll =>
            {
                return bll.IsVipStoredExists2(card_no, server_no, service_id, branchNo);
            });
        }

        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod()]
        public DataTable GetJiCiPlanList4(string cardId, string server_no, string serviceId, string branchNo)
        {
            // Same pattern as GetJiCiPlanList3, with the card id added to the query. Errors are
            // logged and give null.
            PosServiceBll serviceBll = new PosServiceBll();
            DataTable dt = null;
            try
            {
                dt = serviceBll.GetJiCiPlanList4(cardId, server_no, serviceId, branchNo);
                dt.TableName = "JiCiPlan";
                return dt;
            }
            catch (Exception ex)
            {
                SaveErrorLog(ex.Message);
            }
            return dt;
        }
        #endregion

        #region 根据微信ID判断这个微信ID是否在系统中已经存在
        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod]
        public bool IsExistJsfID(string wx_id, string ali_id, string card_id)
        {
            // Exceptions from the BLL are rethrown to the caller.
            PosServiceBll bll = new PosServiceBll();
            try
            {
                return bll.IsExistJsfID(wx_id, ali_id, card_id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                bll = null;
            }
        }
        #endregion

        #region 根据微信userid获取会员卡号
        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod]
        public string GetCardIdByJsfID(string jsf_id, bool iswx = true)
        {
            // When iswx is left out, true is passed to the BLL.
            PosServiceBll bll = new PosServiceBll();
            try
            {
                return bll.GetCardIdByJsfID(jsf_id, iswx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                bll = null;
            }
        }
        #endregion

        #region 根据卡号更新微信userid
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool BindFaceId(string cardId, string faceId, string mobile = "", bool isBind = true, bool iswx = true)
        {
            // The mobile, isBind and iswx arguments fall back to their defaults when left out, and
            // all are forwarded unchanged.
            PosServiceBll bll = new PosServiceBll();
            try
            {
                return bll.BindFaceId(cardId, faceId, mobile, isBind, iswx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                bll = null;
            }
        }
        #endregion

        #region "新办卡赠礼"
        [Trace(TraceLevel = TraceLevel.VIP)]
        [WebMethod()]
        public DataTable GetNewCardSendCouponInfo(string cardId)
        {
            // A null table from the BLL throws when TableName is set, and the exception is
            // rethrown.
            PosServiceBll serviceBll = new PosServiceBll();
            DataTable dt = null;
            try
            {
                dt = serviceBll.GetNewCardSendCouponInfo(cardId);
                dt.TableName = "GetNewCardSendCouponInfo";
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion


        #region 获取软授权信息
        /// <summary>
        /// 获取软授权信息
        /// </summary>
        /// <param name="operId">操作员ID</param>
        /// <param name="branchNo">门店ID</param>
        /// <param name="tradeV">前台版本号</param>
        [Trace(TraceLevel = TraceLevel.Other)]
        [WebMethod]
        public string GetGrantInfoSoftV2(string operId, string branchNo, string tradeV)
        {
            string returnVal = "";
            try
            {
                LockOperResult<LockGrantResultData> grantResult = new LockOperResult<LockGrantResultData>();

                string errMessage = string.Empty;

                // The int return value and errMessage are not used. Only grantResult, filled
                // through ref, is reported back.
                GrantInfoSoftV2("", operId, branchNo, 0, tradeV, "", ref grantResult, ref errMessage);

                // The caller receives the grant result as a JSON string, even when GrantInfoSoftV2
                // did not succeed.
                returnVal = JsonConvert.SerializeObject(grantResult);

                return returnVal;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 判断门店是否是自连自营和特许自营

        [WebMethod]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public bool IsBranchSelfSav(string branch_no, string area_no = "")
        {
            // An empty area_no is passed on when the caller leaves it out.
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                return serviceBll.GetBranchChainModeInfo(branch_no, area_no);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region 获取数据库中的前几个交易流水的金额之和及销售笔数

        /// <summary>
        /// 获取数据库中的前几个交易流水的金额之和及销售笔数
        /// </summary>
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.Other)]
        public DataTable GetHistorySaleAmtAndSaleCount(string startDate, string endDate)
        {
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                DataTable dt = serviceBll.GetHistorySaleAmtAndSaleCount(startDate, endDate);

                // A null result becomes an empty table so that it can still be named and
                // serialized.
                if (dt == null)
                {
                    dt = new DataTable();
                }

                dt.TableName = "GetHistorySaleAmtAndSaleCount";

                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region 工整洗工单同步
        /// <summary>
        /// 工整洗工单同步
        /// </summary>
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.WOrder)]
        public bool SaveGzwWOrder(DataSet ds)
        {
            // The whole DataSet is handed to the BLL in a single call, and its boolean result is
            // returned.
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                bool result = serviceBll.SaveGzwWOrder(ds);

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region 支付列表数据存储
        /// <summary>
        /// 支付列表数据存储
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.Prc | TraceLevel.Err)]
        public decimal CheckSaveCardPayStatus(string branchNo, string flowNo, string cardId, string cardNo, decimal payAmt, decimal payNum)
        {
            // Unlike most calls here, this one gives ExecuteMethod a second argument, -1, of the
            // method's decimal return type.
            return this.ExecuteMethod(c => c.CheckSaveCardPayStatus(branchNo, flowNo, cardId, cardNo, payAmt, payNum), -1);
        }
        #endregion

        #region 充值卡余额验证
        /// <summary>
        /// 充值卡余额验证
        /// </summary>
        [WebMethod()]
        [Trace(TraceLevel = TraceLevel.Prc | TraceLevel.Err)]
        public bool CheckVipPayStatus(string branchNo, string flowNo, string cardId, string cardNo, decimal accNum, decimal remainAcc)
        {
            // Passes false as the second ExecuteMethod argument, in the same way
            // CheckSaveCardPayStatus passes -1.
            return this.ExecuteMethod(c => c.CheckVipPayStatus(branchNo, flowNo, cardId, cardNo, accNum, remainAcc), false);
        }

        #endregion

        #region 获取所有集团的shopid
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public DataTable GetAllShopId()
        {
            // A null result is replaced with an empty table named GetAllShopId.
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                DataTable dt = serviceBll.GetAllShopId();

                if (dt == null)
                {
                    dt = new DataTable();
                }

                dt.TableName = "GetAllShopId";

                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region 根据卡类集团和卡类的shopid获取SubShopid集团

        [WebMethod]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public DataTable GetSubShopidByCardId(string cardId)
        {
            // Same null-to-empty-table handling as GetAllShopId, keyed by card id.
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                DataTable dt = serviceBll.GetSubShopidByCardId(cardId);

                if (dt == null)
                {
                    dt = new DataTable();
                }

                dt.TableName = "GetSubShopidByCardId";

                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region 获取会员卡支付的微信半托管模式的子商户集团
        /// <summary>
        /// 获取会员卡支付的微信半托管模式的子商户集团
        /// </summary>
        /// <param name="orderno">交易单号</param>
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public string GetWXShopId(string orderno)
        {
            // Returns the BLL's string for the order number, and exceptions are rethrown.
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                return serviceBll.GetWXShopId(orderno);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region 升级成功后，上传需要同步的历史销售记录
        /// <summary>
        /// 升级成功后，上传需要同步的历史销售记录
        /// </summary>
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string UpgradeHistoryWaitUpload()
        {
            // There is no try block here, so exceptions reach the caller directly.
            PosServiceBll bll = new PosServiceBll();

            return bll.UpgradeHistoryWaitUpload();
        }
        #endregion

        #region "保存操作日志"

        [WebMethod]
        [Trace(TraceLevel = TraceLevel.Other)]
        public void GetOperLog(string trans_no, string description, string modify_type, string modify_values, string table_name, string memo, string oper_id, string computer_name, string branch_no)
        {
            // Returns nothing, and any exception from the BLL goes to the caller.
            PosServiceBll serviceBll = new PosServiceBll();
            serviceBll.GetOperLog(trans_no, description, modify_type, modify_values, table_name, memo, oper_id, computer_name, branch_no);
        }

        #endregion

        #region "保存收银员openId"
        /// <summary>
        /// 保存收银员openId
        /// </summary>
        /// <param name="cashierId">收银员Id</param>
        /// <param name="openId">openId</param>
        [WebMethod]
        [Trace(TraceLevel = TraceLevel.Sys)]
        public int BindCashierLoginWxOpenId(string cashierId, string openId)
        {
            int result = 0;
            PosServiceBll serviceBll = new PosServiceBll();
            try
            {
                // Only the Data part of the BLL result is returned. An exception is rethrown.
                result = serviceBll.BindCashierLoginWxOpenId(cashierId, openId).Data;

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                serviceBll = null;
            }
        }
        #endregion

        #region 前台升级
        /// <summary>
        /// 是否有差异文件: true when the till's version is older than the version the back office releases
        /// (t_sys_system pos_version, 0 while none is released).
        /// </summary>
        public bool IsExistDifferFiles(string pos_id, int currentVersion)
        {
            int serverVersion;
            // A pos_version that cannot be parsed as an int gives false, and equal versions also
            // give false. For example, a server value of "12" with currentVersion 11 gives true.
            return int.TryParse(new PosServiceBll().GetSystemValue("pos_version", "0"), out serverVersion) && serverVersion > currentVersion;
        }
        #endregion

        private static readonly string DefaultUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

        /// <summary>
        /// Holds an error code, an error message and a string result, all as string properties.
        /// </summary>
        public class ReturnMsg
        {
            public string ErrorCode { get; set; }
            public string ErrorMessage { get; set; }
            public string Result { get; set; }

        }
        /// <summary>
        /// Has the same shape as ReturnMsg, except that Result holds a TakeOutInfo object instead
        /// of a string.
        /// </summary>
        public class RetReturnMsg
        {
            public string ErrorCode { get; set; }
            public string ErrorMessage { get; set; }
            public TakeOutInfo Result { get; set; }

        }

        /// <summary>
        /// Holds an order id with its status and refund status, all kept as strings.
        /// </summary>
        public class TakeOutInfo
        {
            public string orderId { get; set; }
            public string status { get; set; }
            public string refundStatus { get; set; }
        }
    }
