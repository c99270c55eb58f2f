/*
 * Exposes web methods for point-of-sale clients: member card lookups, stored-value payments, shift
 * and settlement history, license lock registration and new member registration. Most methods
 * create a PosServiceBll or pass a delegate to ExecuteMethod, forward their arguments, and turn a
 * null DataTable into an empty one with a fixed TableName before returning it. LockRegister1 and
 * LockRegisterV2 reply with tab-separated strings that begin with Y or N. LockRegisterV2 also
 * AES-decrypts a JSON request, dispatches on its type field and encrypts the reply. It calls
 * CheckPosLoginStatusV2 before a login to refuse duplicate sessions, and AttachToken afterwards to
 * add a token to the serialized lock result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.WEBSERVICE.BLL;
using EVMETOR.ISHOP4.WEBSERVICE.Model;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using EVMETOR.Common;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Application.Adm;
using Newtonsoft.Json;
using JalviNo.CalteNo.WebApi;

    /// <summary>
    /// PosService 的摘要说明
    /// </summary>
    public partial class PosService : System.Web.Services.WebService 
    {
        /// <summary>
        /// Runs the card lookup through ExecuteMethod with a delegate and null as the second
        /// argument. A null result is replaced by an empty table, because a DataTable returned from
        /// an ASMX web method must have a TableName to be XML-serialized. Assigning the name to a
        /// null reference would throw instead.
        /// </summary>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public DataTable GetSingleAllVipCard(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branch_no)
        {
            return this.ExecuteMethod<DataTable>(delegate(PosServiceBll bll)
            {
                DataTable dt = bll.GetSingleAllVipCard(cardId, isManageByArea, vipFlag, vipAccDctType, branch_no);
                if (dt == null)
                {
                    dt = new DataTable();
                }
                dt.TableName = "GetSingleAllVipCard";
                return dt;
            }, null);
        }

        /// <summary>
        /// Same as GetSingleAllVipCard but calls the business layer's JC query. It deliberately
        /// names the table "GetSingleAllVipCard", so both methods produce results with the same
        /// table name.
        /// </summary>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public DataTable GetSingleAllVipCardJC(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branch_no)
        {
            return this.ExecuteMethod<DataTable>(delegate(PosServiceBll bll)
            {
                DataTable dt = bll.GetSingleAllVipCardJC(cardId, isManageByArea, vipFlag, vipAccDctType, branch_no);
                if (dt == null)
                {
                    dt = new DataTable();
                }
                dt.TableName = "GetSingleAllVipCard";
                return dt;
            }, null);
        }

        /// <summary>
        /// Forwards the exact and vague matching flags unchanged. Any exception is rethrown to the
        /// SOAP caller. The finally block only clears the local reference.
        /// </summary>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public bool IsOtherAreaVip(string cardId, bool isManageByArea, string branchNo, 
            bool isExact, bool isVague)
        {
            PosServiceBll bll = new PosServiceBll();

            try
            {
                return bll.IsOtherAreaVip(cardId, isManageByArea, branchNo, isExact, isVague);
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

        /// <summary>
        /// The business call returns a wrapper, and only its Data member is passed back, so the
        /// caller gets a plain bool. Any other fields of the wrapper are not returned.
        /// </summary>
        [WebMethod()]
        [TraceAttribute(TraceLevel = TraceLevel.VIP | TraceLevel.PAY)]
        public bool SVPPay(string branchNo, string flowNo, string cashierNo, string saleMan, string cardId, string cardNo, DataTable dtTendVipInfo)
        {
            PosServiceBll bll = new PosServiceBll();
            try
            {
                return bll.SVPPay(branchNo, flowNo, cashierNo, saleMan, cardId, cardNo, dtTendVipInfo).Data;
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

        /// <summary>
        /// 储值卡支付
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="cashierNO"></param>
        /// <param name="shiftNumber"></param>
        /// <param name="flowNO"></param>
        /// <param name="cardId"></param>
        /// <param name="cardNo"></param>
        /// <param name="payWay"></param>
        /// <param name="payAmt"></param>
        /// <param name="checkdata"></param>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.PAY | TraceLevel.VIP)]
        [WebMethod]
        public bool InTendVipPayFlow(string branchNo, string cashierNO, string shiftNumber, string flowNO, string cardId, string cardNo, string payWay, decimal payAmt, string checkdata)
        {
            PosServiceBll bll = new PosServiceBll();
            try
            {
                // All nine arguments, including payAmt as a decimal and the checkdata string, go
                // to the business layer as-is. Validation and the actual payment posting happen
                // there.
                return bll.InTendVipPayFlow(branchNo, cashierNO, shiftNumber, flowNO, cardId, cardNo, payWay, payAmt, checkdata);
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

        /// <summary>
        /// 获取会员信息列表
        /// </summary>
        /// <param name="cardNo">卡关键字</param>
        /// <param name="vipFlag">卡类型</param>
        /// <param name="vipAccDctType">会员帐户类型</param>
        /// <returns>DataTable</returns>
        [WebMethod()]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public DataTable GetListVipCardNotStatus(string cardNo, int vipFlag, string vipAccDctType, string branchNo,bool IsLike, string likeRange)
        {
            PosServiceBll bll = new PosServiceBll();

            try
            {
                // Calls the business layer's GetListVipCard; IsLike and likeRange select whether
                // and how a partial card match is used. The returned table is named after that
                // business call, not after this web method.
                DataTable dt = bll.GetListVipCard(cardNo, vipFlag, vipAccDctType, branchNo, IsLike, likeRange);
                if (dt == null)
                {
                    dt = new DataTable();
                }
                dt.TableName = "GetListVipCard";
                return dt;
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

        /// <summary>
        /// 获取想要的会员信息
        /// </summary>
        /// <param name="cardId">卡naichei </param>
        /// <param name="isManageByArea">是否区域管理</param>
        /// <param name="vipFlag">卡类型</param>
        /// <param name="vipAccDctType">会员账户类型</param>
        /// <returns>DataTable</returns>
        [WebMethod()]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public DataTable GetSingleAllVipCardOther(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branch_no,bool cardNo)
        {
            PosServiceBll bll = new PosServiceBll();

            try
            {
                // The bool parameter named cardNo is forwarded unchanged. The table gets the same
                // name as in GetSingleAllVipCard, so callers read these results the same way.
                DataTable dt = bll.GetSingleAllVipCardOther(cardId, isManageByArea, vipFlag, vipAccDctType, branch_no, cardNo);
                if (dt == null)
                {
                    dt = new DataTable();
                }
                dt.TableName = "GetSingleAllVipCard";
                return dt;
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
        /// <summary>
        /// Unlike the AllVipCard variants, this takes no vipFlag. Its result is named
        /// "GetSingleVipCard".
        /// </summary>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public DataTable GetSingleVipCardOther(string cardId, bool isManageByArea, string vipAccDctType, string branchNo, bool cardNo)
        {
            PosServiceBll bll = new PosServiceBll();

            try
            {
                DataTable dt = bll.GetSingleVipCardOther(cardId, isManageByArea, vipAccDctType, branchNo, cardNo);
                if (dt == null)
                {
                    dt = new DataTable();
                }
                dt.TableName = "GetSingleVipCard";
                return dt;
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

        /// <summary>
        /// Same signature and table name as GetSingleVipCardOther, but it calls the business
        /// layer's Alone query.
        /// </summary>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod()]
        public DataTable GetSingleVipCardOtherAlone(string cardId, bool isManageByArea, string vipAccDctType, string branchNo,bool cardNo)
        {
            PosServiceBll bll = new PosServiceBll();

            try
            {
                DataTable dt = bll.GetSingleVipCardOtherAlone(cardId, isManageByArea, vipAccDctType, branchNo, cardNo);
                if (dt == null)
                {
                    dt = new DataTable();
                }
                dt.TableName = "GetSingleVipCard";
                return dt;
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

        /// <summary>
        /// 获取交班信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="cashierId"></param>
        /// <param name="dtFrom"></param>
        /// <param name="dtTo"></param>
        /// <returns></returns>
        [WebMethod()]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public DataSet GetPayCash(string branchNo, string cashierId, DateTime dtFrom, DateTime dtTo)
        {
            PosServiceBll bll = new PosServiceBll();

            try
            {
                // Unlike the DataTable methods above, the DataSet is returned exactly as the
                // business layer produced it. There is no null replacement and no naming.
                DataSet ds = bll.GetPayCash(branchNo, cashierId, dtFrom, dtTo);
                return ds;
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

        /// <summary>
        /// 获取结帐记录列表
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="cashierId"></param>
        /// <returns></returns>
        [WebMethod()]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public DataTable GetAccountHistoryList(string branchNo, string cashierId, string posId)
        {
            PosServiceBll bll = new PosServiceBll();

            try
            {
                // The variable holds a DataTable despite its name. It is returned without
                // renaming, so its TableName is whatever the business layer set.
                DataTable ds = bll.GetAccountHistoryList(branchNo, cashierId, posId);
                return ds;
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

        /// <summary>
        /// 获取交班记录详细
        /// </summary>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">截止时间</param>
        /// <returns></returns>
        [WebMethod()]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public DataSet GetAccountHistoryDetail(string branchNo, string cashierId, DateTime? startTime, DateTime? endTime)
        {
            PosServiceBll bll = new PosServiceBll();

            try
            {
                // Null start or end times are passed through as null rather than being replaced by
                // a default range.
                DataSet ds = bll.GetAccountHistoryDetail(branchNo, cashierId, startTime, endTime);
                return ds;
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

        /// <summary>
        /// Passes new DateTime(), the default DateTime value, as the second argument to
        /// ExecuteMethod alongside the delegate that queries the last settlement time.
        /// </summary>
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        [WebMethod()]
        public DateTime GetBossAsissAccountLastTime(string branchNo, string cashierId, string posId)
        {
            return this.ExecuteMethod<DateTime>(delegate(PosServiceBll p)
            {
                return p.GetBossAsissAccountLastTime(branchNo, cashierId, posId);
            }, new DateTime());
        }

        /// <summary>
        /// 新增交班记录
        /// </summary>
        [WebMethod()]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public bool InsertAccountRecord(string branchNo, string cashierId, string posId, DateTime dtStart, DateTime dtEnd, decimal sumAmt, out string errMsg)
        {
            // Has no try block. Exceptions from the business layer reach the caller directly, and
            // errMsg is only filled by the business call.
            PosServiceBll bll = new PosServiceBll();
            return bll.InsertAccountRecord(branchNo, cashierId, posId, dtStart, dtEnd, sumAmt, out errMsg);
        }


        #region  锁功能
        #region  旧接口
        /// <summary>
        /// Ignores every argument and always answers "Y".
        /// </summary>
        [WebMethod]
        public string LockRegister(string operType, string macAddr, string ipAddr)
        {
            return "Y";
        }


        /// <summary>
        /// 锁登录
        /// </summary>
        /// <param name="type"></param>
        /// <param name="macAddr"></param>
        /// <param name="ipAddr"></param>
        /// <returns>
        /// Y/N\t登录消息（N时为错误提示，Y时无特别提示也返回）\t是否登录成功\t是否在线操作\t授权ID\t机器序列号\t系统提示消息\t当前授权是否为子授权功能\t当前软件操作数
        /// </returns>
        [WebMethod]
        public string LockRegister1(string operType, string macAddr, string ipAddr, string branchNo, string operId, string tradeV)
        {
            string retMsg = string.Empty;
            string mac = string.Empty;
            string controlIdentification = string.Empty;

            try
            {
                // The ipAddr argument is replaced with the address the HTTP request came from, so
                // the value the client sends is never used.
                ipAddr = this.Context.Request.UserHostAddress;
                // A null operType throws here. The outer catch turns that into an "N" reply that
                // carries the exception message.
                operType = operType.ToUpper();
                if (operType == string.Empty)
                {
                    retMsg = "N\\t操作类型参数异常！ ";
                    return retMsg;
                }
                mac = macAddr;
                if (operType == "LOGIN")
                {
                    #region 本地模式
                    LogInAppService logAppSv = new LogInAppService();
                    string errMsgA = string.Empty;
                    string errMsgB = string.Empty;
                    string isOnlineUser;
                    // A true result means the login must be refused. errMsgA carries the reason
                    // and a fixed message is used when it is empty. On false, errMsgB holds the
                    // online-user value that is later reported as the eighth field of the success
                    // reply.
                    bool r = logAppSv.CheckPOSLoginStatus(operId, mac, branchNo, ref errMsgA, out errMsgB, "0");
                    if (r)
                    {
                        if (!string.IsNullOrEmpty(errMsgA))
                        {
                            retMsg = string.Format("N\t{0}", errMsgA);
                        }
                        else
                        {
                            retMsg = string.Format("N\t{0}", "该账号已登录，禁止再进行登录！");
                        }
                        return retMsg;
                    }
                    else
                    {
                        isOnlineUser = errMsgB;
                    }

                    LockOperResult<LockLoginResultData> res = null;

                    // The result has two levels: the returned int code and res.Code. Both must
                    // equal Success before res.Data is read. A failed call reports its out
                    // message, and a rejected registration reports res.Message.
                    int regRes = LockOper.RegisterLoginSoft(mac, operId, branchNo, 1, out res, out retMsg);
                    if (regRes != (int)LockOperResultCode.Success)
                    {
                        retMsg = string.Format("N\t{0}", retMsg);
                    }
                    else if (res.Code != LockOperResultCode.Success)
                    {
                        retMsg = string.Format("N\t{0}", res.Message);
                    }
                    else
                    {
                        //判断是否开启积分划转
                        try
                        {
                            // Failures of the automatic value-card rebate are swallowed so that
                            // they never turn a successful lock registration into a failed login.
                            logAppSv.ValueCardAutoRebate(operId, branchNo);
                        }
                        catch (Exception)
                        {
                        }

                        // The success reply is "Y" followed by: Y if the lock state is Using, Y if
                        // the lock type is Child, the lock number, serial number, message, control
                        // identification, online-user value and registration count. For example,
                        // an in-use main lock gives "Y\tY\tN\t…".
                        retMsg = string.Format("Y\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}"
                            , res.Data.State == LockState.Using ? "Y" : "N"
                            , res.Data.Type == LockType.Child ? "Y" : "N"
                            , res.Data.LockNo
                            , res.Data.SerialNo
                            , res.Message
                            , res.Data.ControlIdentification
                            , isOnlineUser
                            , res.Data.RegNum);
                    }
                    #endregion
                }
                else if (operType == "ONLINE")
                {
                    #region 本地模式                  
                    LockOperResult<LockRefreshResultData> res = null;
                    // On success, retMsg keeps whatever RegisterOnLineSoft wrote to its out
                    // parameter. It is only replaced when a code is not Success or when res.Data
                    // reports that the session is no longer online.
                    int regRes = LockOper.RegisterOnLineSoft(mac, operId, branchNo, 1, out res, out retMsg);
                    if (regRes != (int)LockOperResultCode.Success)
                    {
                        retMsg = string.Format("N\t{0}", retMsg);
                    }
                    else if (res.Code != LockOperResultCode.Success)
                    {
                        retMsg = string.Format("N\t{0}", res.Message);
                    }
                    else
                    {
                        if (!res.Data.IsOnline)
                        {
                            retMsg = string.Format("N\t{0}", "登录已掉线！");
                        }
                    }
                    #endregion
                }
                else if (operType == "LOGOUT")
                {
                    #region 本地模式
                    LockOperResult<string> res = null;
                    // Uses the same two-level check as LOGIN. Only when both codes are Success
                    // does the reply become a bare "Y".
                    int r = LockOper.RegisterLogoutSoft(mac, operId, branchNo, 1, out res, out retMsg);
                    if (r != (int)LockOperResultCode.Success)
                    {
                        retMsg = string.Format("N\t{0}", retMsg);
                    }
                    else if (res.Code != LockOperResultCode.Success)
                    {
                        retMsg = string.Format("N\t{0}", res.Message);
                    }
                    else
                    {
                        retMsg = "Y";
                    }
                    #endregion
                }
                else if (operType == "CHECKSERVER")
                {
                    // CHECKSERVER always answers "N" in this method.
                    retMsg = "N";
                }
                else if (operType == "GETGUID")
                {
                    // GETGUID echoes the MAC address back in an "N" reply rather than generating
                    // anything.
                    mac = macAddr;
                    retMsg = "N/t" + mac;
                }
                else
                {
                    retMsg = "N/t操作类型异常！";
                }

            }
            catch (Exception ex)
            {
                retMsg = "N/t异常信息:" + ex.Message;
            }
            return retMsg;
        }
        #endregion
        /// <summary>
        /// Serializes the whole lock result into a JObject first, so the reply always contains the
        /// result even if token creation fails. The lock and serial numbers are taken only from a
        /// successful result and stay empty otherwise. Any exception in the try block leaves the
        /// JSON without a "token" field.
        /// </summary>
        private string AttachToken(string sysGuid,string branchNo, string operId, string posId, LockOperResult<LockLoginResultData> res)
        {
            string lockNo = string.Empty;
            string serialNo = string.Empty;
            JObject data = JObject.FromObject(res);
            try
            {
                if (res.Code == LockOperResultCode.Success)
                {
                    lockNo = res.Data.LockNo;
                    serialNo = res.Data.SerialNo;
                }
                
                PosAUCAttribute aucHandler = new PosAUCAttribute();
                // A non-empty answer from AddOrGetGrantInfo replaces the lock and serial numbers.
                // It is split at '_', for example "L1_S9" gives lock "L1" and serial "S9". An
                // answer without '_' makes index 1 throw, and that ends in the empty catch with no
                // token.
                string syncRes = aucHandler.AddOrGetGrantInfo(lockNo, serialNo);
                if (syncRes != null && !string.IsNullOrEmpty(syncRes))
                {
                    lockNo = syncRes.Split('_')[0];
                    serialNo = syncRes.Split('_')[1];
                }
                string token = aucHandler.GetToken(sysGuid,branchNo, operId, posId, lockNo, serialNo);
                // The token is added to the snapshot taken at the start of the method. Changes
                // made to res after that point would not appear in the returned string.
                data.Add("token", new JValue(token));
            }
            catch
            {

            }
            
            return data.ToString();
        }

        [WebMethod]
        public string LockRegisterV2(string jsonStr)
        {
            string errMsg = string.Empty;
            try
            {
                // License initialisation runs before decryption. The request and every encrypted
                // reply use GB2312 text encoding with the same AES key and vector.
                LicenseInit(LicenseHelperV2Common.DB_HOST);
                jsonStr = SignatureTool.AESDecrypt(jsonStr, "GB2312", _BS_AESKEY, _BS_AESVOR);
                JObject json = JObject.Parse(jsonStr);
                // A missing JSON key becomes an empty string rather than null, so the string
                // comparisons below never see null.
                string type = (json["type"] == null ? "" : json["type"].ToString());
                string operType = type.ToUpper();
                string operId = (json["operId"] == null ? "" : json["operId"].ToString());
                string branchNo = (json["branchNo"] == null ? "" : json["branchNo"].ToString());
                string sysGuid = (json["sysGuid"] == null ? "" : json["sysGuid"].ToString());
                string tradeV = (json["tradeV"] == null ? "" : json["tradeV"].ToString());
                string dynamicKey = (json["dynamicKey"] == null ? "" : json["dynamicKey"].ToString());
                string posId = (json["posId"] == null ? "" : json["posId"].ToString());
                // type, tradeV, operId and branchNo are required for every operation. sysGuid,
                // dynamicKey and posId may be empty at this point.
                if (operType == string.Empty || tradeV == string.Empty || operId == string.Empty || branchNo == string.Empty)
                {
                    errMsg = "N\\t操作类型参数异常！ ";
                    return errMsg;
                }
                
                if ("LOGIN".Equals(operType))
                {
                    string onlineUser = string.Empty;
                    string customer = string.Empty;
                    LockOperResult<LockLoginResultData> res = new LockOperResult<LockLoginResultData>();
                    //检查是否重复登录
                    bool flag = CheckPosLoginStatusV2(operId, sysGuid, branchNo, tradeV, ref errMsg, ref customer, "0");
                    if (flag)
                    {
                        if (!string.IsNullOrEmpty(errMsg))
                        {
                            res.Code = LockOperResultCode.TradeError;
                            res.Message = string.Format("N\t{0}",errMsg);
                        }
                        else
                        {
                            res.Code = LockOperResultCode.TradeError;
                            res.Message = string.Format("N\t{0}", "该账号已登录，禁止再进行登录！");
                        }
                        errMsg = JsonConvert.SerializeObject(res);
                        return SignatureTool.AESEncrypt(errMsg, "GB2312", _BS_AESKEY, _BS_AESVOR);
                    }
                    ISysSettingService settingService = new SysSettingService();
                    // The last input is the value of the WEBXKFWDBID system setting, read through
                    // the settings service on every login.
                    int loginRes = LoginSoftV2(sysGuid, operId, branchNo, 1, tradeV,
                        dynamicKey, settingService.GetSystemValByVarId("WEBXKFWDBID", "", false), out res, out errMsg);
                    // Any failed call is reported as TradeError with the out message. A rejected
                    // registration keeps its own code but gets an "N\t" prefix on its message.
                    if (loginRes != (int)LockOperResultCode.Success)
                    {
                        res.Code = LockOperResultCode.TradeError;
                        res.Message = string.Format("N\t{0}", errMsg);
                    }
                    else if (res.Code != LockOperResultCode.Success)
                    {
                        res.Message = string.Format("N\t{0}", res.Message);
                    }
                    else
                    {
                        try
                        {
                            LogInAppService service = new LogInAppService();
                            service.ValueCardAutoRebate(operId, branchNo);
                        }
                        catch (Exception)
                        {
                        }
                        // The customer found during the duplicate check is attached only when both
                        // result levels succeed. As in LockRegister1, rebate errors are ignored.
                        res.Data.Customer = customer;
                    }
                    // Every LOGIN outcome that gets this far, success or failure, is returned as
                    // JSON through AttachToken, so a token may be present even on a rejected
                    // result.
                    errMsg = AttachToken(sysGuid, branchNo, operId, posId, res);
                }
                else if ("ONLINE".Equals(operType))
                {
                    LockOperResult<LockLoginResultData> res = new LockOperResult<LockLoginResultData>();
                    // ONLINE without a dynamicKey is answered with a TradeError result and no
                    // refresh call is made.
                    if (string.IsNullOrEmpty(dynamicKey))
                    {
                        res.Code = LockOperResultCode.TradeError;
                        res.Message = "操作类型参数异常";
                    }
                    else
                    {
                        //获取IP
                        string ip = IPHelper.GetIP();

                        //组装审计表中对应字符串字段sub_authority
                        String subAuthority = "[*]" + LicenseHelperV2Common.Db_V + "[*]" + posId + "[**]" + ip;
                        int regRes = OnlineRefreshSoftV2(sysGuid, operId, branchNo, 1, tradeV, dynamicKey, subAuthority, out res, out errMsg);
                        if (regRes != (int)LockOperResultCode.Success)
                        {
                            res.Code = LockOperResultCode.TradeError;
                            res.Message = errMsg;
                        }
                    }
                    errMsg = JsonConvert.SerializeObject(res);
                }
                else if ("LOGOUT".Equals(operType))
                {
                    // LOGOUT replies with a plain Y/N string rather than JSON. It passes an empty
                    // string where ONLINE passes subAuthority.
                    LockOperResult<string> res = null;
                    int r = LogoutSoftV2(sysGuid, operId, branchNo, 1, tradeV,dynamicKey, "", out res, out errMsg);
                    if (r != (int)LockOperResultCode.Success)
                    {
                        errMsg = string.Format("N\t{0}", errMsg);
                    }
                    else if (res.Code != LockOperResultCode.Success)
                    {
                        errMsg = string.Format("N\t{0}", res.Message);
                    }
                    else
                    {
                        errMsg = "Y";
                    }
                }
                else if ("FORCEOUT".Equals(operType))
                {
                    //强制登出用户
                    string errMsgForcOutUser = "";
                    // Forces the operator's session out using the Force login type. It needs no
                    // sysGuid or dynamicKey, only the branch and operator.
                    Boolean resultForceOutUser = LockOper.ForceOutSoftV2(branchNo, operId, (int)LockLoginType.Force, "", out errMsgForcOutUser);
                    if (resultForceOutUser)
                    {
                        errMsg = "Y";
                    }
                    else
                    {
                        errMsg = string.Format("N\t{0}", errMsgForcOutUser);
                    }
                }
                else if ("CHECKSERVER".Equals(operType))
                {
                    errMsg = "N";
                }
                else
                {
                    errMsg = "N/t操作类型异常！";
                }

            }
            catch (Exception ex)
            {
                errMsg = "N/t异常信息:" + ex.Message;
            }
            // Replies that reach this point, including exception messages, are encrypted with the
            // same key, vector and encoding used to decrypt the request.
            errMsg= SignatureTool.AESEncrypt(errMsg, "GB2312", _BS_AESKEY, _BS_AESVOR);
            return errMsg;
        }
        /// <summary>
        /// 检查前台登录状态(V2版本)
        /// </summary>
        /// <param name="operId"></param>
        /// <param name="qGuid"></param>
        /// <param name="branchNo"></param>
        /// <param name="tradeV"></param>
        /// <param name="status">状态 1 检查个数</param>
        /// <returns>true 不允许登录，false 允许登录</returns>
        private bool CheckPosLoginStatusV2(string operid, string qGuid, string branchNo, string tradeV, ref string errMsg, ref string customer, string status = "0")
        {
            // Returns true to refuse a login. It first sets a mode from the login_control setting:
            // "1" only when that setting, DES-decrypted, equals the lock number of the operator's
            // current grant. In every other case, including empty settings, failed grant lookups
            // and exceptions, the mode is "0". The status argument passed in is always
            // overwritten. Mode "0" refuses a second POS session and a same-branch back-office
            // session. Mode "1" refuses only a second POS session.
            bool isExc = false;
            errMsg = string.Empty;
            List<OnlineUser> ous = OnlineListSoftV2(tradeV, out errMsg, branchNo, operid);
            // Where never returns null, so the block below runs for every list that
            // OnlineListSoftV2 returns, including one with no matching operator.
            var es = ous.Where(e => e.oper_id == operid);
            if (es != null)
            {
                try
                {
                    var userSetting = new SysSettingService();
                    var userControl = userSetting.GetSystemValByVarId("login_control", "", true);
                    if (string.IsNullOrEmpty(userControl))
                    {
                        status = "0";
                    }
                    else
                    {
                        LockOperResult<LockGrantResultData> res = new LockOperResult<LockGrantResultData>();
                        // Fetches the operator's current grant with the Normal login type. Its
                        // result must be Success with non-empty Data.LockNo before the decrypted
                        // setting is compared with it.
                        int timerRes = GrantInfoSoftV2("", operid, branchNo, (int)LockLoginType.Normal, tradeV, "", ref res, ref errMsg);
                        if (timerRes == (int)LockOperResultCode.Success && res.Data != null && !string.IsNullOrEmpty(res.Data.LockNo) && !string.IsNullOrEmpty(userControl))
                        {
                            string controlRes = EVMETOR.Common.SIString.DESDecrypt(userControl);
                            if (string.IsNullOrEmpty(controlRes) || !controlRes.Equals(res.Data.LockNo))
                            {
                                status = "0";
                            }
                            else
                            {
                                status = "1";
                            }
                        }
                        else
                        {
                            status = "0";
                        }
                    }
                }
                catch (Exception)
                {
                    status = "0";
                }

                // posUser is the first entry marked online at the POS. webUser must be marked
                // online in the back office and belong to the same branch, compared after trimming
                // both branch numbers.
                var posUser = es.FirstOrDefault(e => e.pos_online == "是");
                var webUser = es.FirstOrDefault(e => e.web_online == "是" && e.branch_no.Trim() == branchNo.Trim());
                switch (status)
                {
                    // The POS check refuses only when the stored guid is non-empty and differs,
                    // both guids have at least 32 characters, and the parts after the first 32
                    // characters differ. Two 32-character guids therefore have equal empty
                    // suffixes and pass, while guids that share the first 32 characters but end in
                    // "X1" and "X2" are refused.
                    case "0":
                        //如果guid不为空则用guid去比对，相同则不阻拦，不相同则阻拦。
                        if (posUser != null && posUser.guid != ""
                            && qGuid != posUser.guid
                            && qGuid.Length >= 32
                            && posUser.guid.Length >= 32
                            && qGuid.Substring(32) != posUser.guid.Substring(32))
                        {
                            errMsg = "该账号已登录，禁止再进行登录！";
                            isExc = true;
                            return isExc;
                        }
                        // In mode "0", any online back-office session for this operator in the
                        // same branch also blocks the POS login, regardless of guid.
                        if (webUser != null)
                        {
                            errMsg = "该账号已在后台登录，禁止登录前台，如需同时进行登录，请先后台退出，登录前台后再通过前台一键登录功能进行后台登录！";
                            isExc = true;
                            return isExc;
                        }
                        break;
                    // Mode "1" uses the same POS guid rule but lets a back-office session coexist
                    // with the POS login.
                    case "1":
                        if (posUser != null && posUser.guid != ""
                           && qGuid != posUser.guid
                           && qGuid.Length >= 32
                           && posUser.guid.Length >= 32
                           && qGuid.Substring(32) != posUser.guid.Substring(32))
                        {
                            errMsg = "该账号已登录，禁止再进行登录！";
                            isExc = true;
                            return isExc;
                        }
                        break;
                }
            }
            // false means the login may proceed. errMsg stays as OnlineListSoftV2 left it.
            return isExc;
        }

        /// <summary>
        /// 查询授权数量
        /// </summary>
        /// <returns>
        /// string string state(Y/N)\tstring message(返回为N时的错误提示);int 当前授权数量
        /// </returns>
        [TraceAttribute(TraceLevel = TraceLevel.Sys)]
        [WebMethod]
        public string GetLicenseV()
        {
            string ret = "";
            LockOperResult<LockLoginResultData> res = null;
            string errMsg = string.Empty;
            try
            {
                // Queries the license with the fixed arguments shown. The reply is "Y\t" plus the
                // content, or "N\t" plus an error. A generic unknown-error text is substituted
                // whenever the error message is empty.
                int regRes = LicenseVSoftV2("", "1001", "0000"/*收银机号用0000*/, (int)LockLoginType.Normal/*默认登录类型为主授权*/, ""/*传空即可*/, ""/*传空即可*/, out res, out errMsg);
                if (regRes != (int)LockOperResultCode.Success
                    || res == null)
                {
                    ret = string.Format("N\t{0}", string.IsNullOrEmpty(errMsg) ? "未知错误" : errMsg);
                }
                else if (res.Code == LockOperResultCode.Success)
                {
                    ret = string.Format("Y\t{0}", res.Data.Content);
                }
                else
                {
                    ret = string.Format("N\t{0}", string.IsNullOrEmpty(res.Message) ? "未知错误" : res.Message);
                }
            }
            catch (Exception e)
            {
                ret = string.Format("N\t{0}", e.Message);
            }
            return ret;
        }


        protected string getComputorIndex(string strClientIP)
        {
            String clientIP = strClientIP;
            try
            {
                // inet_addr and SendARP are Windows IP helper calls. SendARP fills macinfo with
                // the six MAC bytes, with the first byte in the lowest bits of the Int64.
                Int32 ldest = inet_addr(clientIP); //  目的地的ip
                Int32 lhost = inet_addr("");
                Int64 macinfo = new Int64();
                Int32 len = 6;
                int res = SendARP(ldest, 0, ref macinfo, ref len);
                string Copymac = macinfo.ToString("X");//转换为16进制
                // A zero MAC, meaning no ARP answer was written, makes the method return just the
                // IP string.
                if (Copymac == "0")
                {
                    return clientIP;
                }
                // Pads the hex text to 12 digits so that every byte pair below has two characters.
                // For example, "ABCDE" becomes "0000000ABCDE".
                while (Copymac.Length < 12)
                {
                    Copymac = Copymac.Insert(0, "0");//位数不足补0
                }
                string temp = "";
                // Takes pairs at even offsets 0 to 10 and inserts each in front of the previous
                // ones, which reverses the byte order into MAC order. "665544332211" becomes
                // "11-22-33-44-55-66".
                for (int i = 0; i < 11; i++)
                {
                    if (i % 2 == 0)//添加分隔符 “-”
                    {
                        if (i == 10)//最后不加“-”
                        {
                            temp = temp.Insert(0, Copymac.Substring(i, 2));
                        }
                        else
                        {
                            temp = "-" + temp.Insert(0, Copymac.Substring(i, 2));
                        }
                    }
                }
                // The separators are stripped again, so the result is the 12 hex digits, a dash
                // and the trimmed client IP, for example "112233445566-" followed by the IP.
                return temp.Trim().Replace("-", "").Replace(".", "") + "-" + clientIP.Trim();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        /// <summary>
        /// PlusVIP积分交易
        /// </summary>
        /// <param name="strFlowNo">交易流水</param>
        /// <param name="strStoreNo">门店编码</param>
        /// <param name="strCardNo">卡编码</param>
        /// <returns>交易PV值</returns>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public decimal GetVipPVpoint(string strFlowNo, string strStoreNo, string strCardNo)
        {
            PosServiceBll bll = new PosServiceBll();

            // Passes the flow, store and card numbers straight to the business layer and returns
            // its PV value. Exceptions are not caught here.
            return bll.GetVipPVpoint(strFlowNo, strStoreNo, strCardNo);
        }
        /// <summary>
        /// 获会员分店管理判别
        /// </summary>
        /// <param name="mod"></param>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public string VipBranch(t_rm_vip_info mod)
        {
            PosServiceBll bll = new PosServiceBll();

            // Only card_id is read from the member object. A null object throws before the
            // business layer is reached.
            return bll.VipBranch(mod.card_id);
        }


        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public int SendVipInfo(string strMod)
        {
            // Return codes are checked in order and the first match wins. 1 means the card already
            // exists. 2 means the mobile number is duplicated while can_vip_tel_same reads "1". 3
            // means the referrer card does not exist. 4 means the ID number is duplicated while
            // can_vip_social_same reads "1". 0 means the member was saved. 4 is also returned when
            // nothing was saved or any exception occurs.
            try
            {
                // The request is DES-decrypted with PubClass and then parsed by Json.NET. A
                // failure in either step lands in the catch and returns 4.
                t_rm_vip_info mod = JsonConvert.DeserializeObject<t_rm_vip_info>(PubClass.DESDecrypt(strMod, "YOUR_DES_KEY"));
                PosServiceBll bll = new PosServiceBll();
                if (bll.CheckVipCardId(mod.card_id))//会员卡存在返回1
                {
                    return 1;
                }

                if (!string.IsNullOrEmpty(mod.mobile)
                    && PubClass.GetSystemValue("can_vip_tel_same", "0").Equals("1")
                    && bll.ExistsMobileSame(mod.card_id, mod.mobile))//系统允许手机号重复，且该门店已存在此手机号会员返回2
                {
                    return 2;
                }


                // The referrer check runs only when father_card is given, and it uses the same
                // existence lookup as the card check.
                if (!string.IsNullOrEmpty(mod.father_card)
                    && !bll.CheckVipCardId(mod.father_card))//推荐人存在性判断
                {
                    return 3;
                }

                if (!string.IsNullOrEmpty(mod.social_id)
                    && PubClass.GetSystemValue("can_vip_social_same", "0").Equals("1")
                    && bll.ExistsSocialSame(mod.card_id, mod.social_id))//系统允许身份证号重复，且该门店已存在此身份证号会员返回4
                {
                    return 4;
                }
                // The gift for new members is applied only after the insert reports at least one
                // row. An exception in that step still returns 4, even though the member row was
                // already written.
                if (bll.SendVipInfo(mod) > 0)
                {
                    //新会员添加成功之后，添加大礼包。
                    bll.ExeNewVipGiveScore(mod.card_id);
                    return 0;
                }
                // Zero or fewer affected rows gives the same code as a duplicate ID number, so a
                // caller cannot tell these two cases apart.
                return 4;
            }
            catch
            {
                return 4;
            }
        }
    }
