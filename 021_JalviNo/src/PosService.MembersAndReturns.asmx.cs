/*
 * Exposes ASMX web methods that POS clients call for member records, mom-and-baby spec data,
 * verification codes, returns and exchanges, mailbox checks and member funds. Each method builds
 * its own PosServiceBll for the call, so no state is shared between requests. Most methods hand
 * their arguments to the bll method of the same name, directly or through ExecuteMethod with a
 * lambda and a fallback value. DataTable results are given a fixed TableName before they are
 * returned, because ASMX cannot serialize an unnamed DataTable. UpdateSendVipInfo and SendCodeMsg
 * carry the real logic: one is a validation chain that ends in numeric result codes, the other
 * draws a random four-digit code, stores it and sends it by SMS.
 */
using Autofac;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.WEBSERVICE;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity.Vip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using System.Web.Services;

    public partial class PosService : System.Web.Services.WebService
    {


        /// <summary>
        /// 更新VIP硬件信息
        /// </summary>
        /// <param name="strMod"></param>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public int UpdateSendVipInfo(string strMod)
        {
            // The whole body sits inside a catch-all, so any failure ends as result 4: a decrypt
            // or JSON error, a null model or a bll exception. That is the same code as a duplicate
            // social ID or a failed update, so callers can only tell 0, 2 and 3 apart from the
            // rest.
            try
            {
                // strMod arrives as DES-encrypted text. PubClass.DESDecrypt with the fixed key
                // turns it into JSON, and Json.NET maps that JSON onto t_rm_vip_info. A sender
                // that encrypts with a different key ends up in the catch and gets result 4.
                EVMETOR.ISHOP4.WEBSERVICE.Model.t_rm_vip_info mod = Newtonsoft.Json.JsonConvert.DeserializeObject<EVMETOR.ISHOP4.WEBSERVICE.Model.t_rm_vip_info>(PubClass.DESDecrypt(strMod, "DES_KEY_PLACEHOLDER"));
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();

                // The duplicate-mobile check runs only when the system value can_vip_tel_same is
                // exactly "1"; if the value is unset, the default "0" skips it. An empty mobile
                // also skips it, and ExistsMobileSame is given both card_id and mobile.
                string handphonenotrepeat = PubClass.GetSystemValue("can_vip_tel_same", "0");
                if (!string.IsNullOrEmpty(mod.mobile) && handphonenotrepeat.Equals("1")  && bll.ExistsMobileSame(mod.card_id, mod.mobile))
                {
                    // Result 2 means a mobile clash. The checks always run in the order mobile,
                    // referrer, social ID, so a request that fails several of them reports only
                    // the first.
                    return 2;
                }


                // The referrer card is checked only when father_card is filled in. The same
                // CheckVipCardId that the public CheckVipCardId method exposes decides it, and
                // false gives result 3.
                if (!string.IsNullOrEmpty(mod.father_card))
                {
                    //检查推荐人有效性

                    if (!bll.CheckVipCardId(mod.father_card))
                    {

                        return 3;
                    }


                }


                // The social ID check follows the mobile pattern, controlled by
                // can_vip_social_same being "1". Its result 4 cannot be told apart from an update
                // failure or an exception.
                if (!string.IsNullOrEmpty(mod.social_id))
                {
                    //是否重复身份证
                    string handprintnotrepeat = PubClass.GetSystemValue("can_vip_social_same", "0");
                    if (handprintnotrepeat.Equals("1") && bll.ExistsSocialSame(mod.card_id, mod.social_id))
                    {

                        return 4;
                    }
                }

                // The current row is read here, by card_no (the duplicate checks used card_id),
                // before UpdateSendVipInfo2 runs. Read after the update, the row would already
                // hold the new values and no change would ever be logged.
                DataTable dt = bll.GetVipInfoByCardNo(mod.card_no);
                Dictionary<string, string> lst = new Dictionary<string, string>();
                // With no row found, lst stays empty: the update still runs, but nothing is
                // logged.
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    // Only the first row is compared. The stored value is trimmed but the incoming
                    // one is not, so stored "Li" against incoming "Li " counts as a change. A null
                    // incoming value never equals the trimmed text, so it is recorded as a change
                    // too.
                    if (dt.Rows[0]["mobile"] != null && dt.Rows[0]["mobile"].ToString().Trim() != mod.mobile)
                    {
                        // The key is the label joined to the new value and the entry's value is
                        // the bare new value. Because the two labels differ, the dictionary holds
                        // at most two entries and Add never meets a duplicate key.
                        lst.Add("手机号：" + mod.mobile, mod.mobile);
                    }
                    if (dt.Rows[0]["vip_name"] != null && dt.Rows[0]["vip_name"].ToString().Trim() != mod.vip_name)
                    {
                        lst.Add("姓名：" + mod.vip_name, mod.vip_name);
                    }
                }


                // A positive count from UpdateSendVipInfo2 means the member row was saved. A count
                // of zero or less returns 4 and writes no log entries.
                if (bll.UpdateSendVipInfo2(mod) > 0)
                {
                    EVMETOR.ISHOP4.BLL.SYSOperatorLogBll sl = new SYSOperatorLogBll();
                    // The log writes have their own catch-all, so a failed log insert after a
                    // successful update still returns 0. Entries written before the failure
                    // remain.
                    try
                    {
                        if (lst != null && lst.Count > 0)
                        {
                            foreach (KeyValuePair<string, string> item in lst)
                            {
                                // One t_sys_operator_log row is written per changed field.
                                // description carries label plus value, modify_values the bare new
                                // value, modify_type "U", and oper_id and branch_no come from the
                                // decrypted request.
                                EVMETOR.ISHOP4.MODEL.t_sys_operator_log operationLog1 = new EVMETOR.ISHOP4.MODEL.t_sys_operator_log();
                                operationLog1.oper_date = System.DateTime.Now;
                                operationLog1.oper_id = mod.oper_id;
                                // Environment.MachineName is the host running this service, not
                                // the POS terminal, upper-cased.
                                operationLog1.computer_name = System.Environment.MachineName.ToUpper();
                                operationLog1.trans_no = "会员档案";
                                operationLog1.description = item.Key;
                                operationLog1.branch_no = mod.branch_no;
                                operationLog1.modify_type = "U";
                                operationLog1.modify_values = item.Value;
                                operationLog1.table_name = "t_rm_vip_info";
                                operationLog1.memo = "后台数据库日志";
                                sl.Insert(operationLog1);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                    // Success is 0 whether zero, one or two change entries were logged.
                    return 0;
                }
                else
                {
                    return 4;
                }
            }
            catch
            {
                return 4;
            }

        }

        /// <summary>
        /// 插入Momabby会员
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public bool InsertMombabySpecInfo(EVMETOR.ISHOP4.WEBSERVICE.t_rm_vip_info_spec_mombaby spec, ref string err)
        {
            // Inserts with no existence check, unlike UpdateMombabySpecInfo. The bll fills err
            // through its out parameter, and err goes back to the SOAP caller as a ref value.
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.InsertMombabySpecInfo(spec, out err);
        }

        /// <summary>
        /// 更新Momabby会员
        /// </summary>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public bool UpdateMombabySpecInfo(EVMETOR.ISHOP4.WEBSERVICE.t_rm_vip_info_spec_mombaby spec, ref string err)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            // Works as an upsert keyed on spec.CardId: an existing record is updated, otherwise
            // one is inserted. Calling update for a card without spec data therefore creates it.
            if (bll.ExistsMombabySpecInfo(spec.CardId))
            {
                return bll.UpdateMombabySpecInfo(spec, out err);
            }
            else
            {
                return bll.InsertMombabySpecInfo(spec, out err);
            }
        }

        /// <summary>
        /// 更新Momabby会员
        /// </summary>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public bool SaveMombabyListSpecInfo(string cardId, List<EVMETOR.ISHOP4.WEBSERVICE.t_rm_vip_info_spec_mombaby> spec, ref string err)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            // Only cardId is encrypted; the spec list arrives in plain form. After decryption the
            // text is parsed as a JSON string, so the plaintext must be a quoted JSON string
            // literal; bare text fails to parse, and the exception propagates since there is no
            // catch here.
            cardId = Newtonsoft.Json.JsonConvert.DeserializeObject<String>(PubClass.DESDecrypt(cardId, "DES_KEY_PLACEHOLDER"));
            return bll.SaveMombabyListSpecInfo(cardId, spec, out err);
        }

        /// <summary>
        /// Returns the single spec object for the card exactly as the bll gives it;
        /// GetMombabySpecInfoList below returns the list form for the same key.
        /// </summary>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public EVMETOR.ISHOP4.WEBSERVICE.t_rm_vip_info_spec_mombaby GetMombabySpecInfo(string vipCardId)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.GetMombabySpecInfo(vipCardId);
        }

        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public List<EVMETOR.ISHOP4.WEBSERVICE.t_rm_vip_info_spec_mombaby> GetMombabySpecInfoList(string vipCardId)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.GetMombabySpecInfoList(vipCardId);
        }

        /// <summary>
        /// 修改门店对应会员
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public bool UpdateComFlag(string cardId, string branchNo)
        {
            // Passes the card and branch pair to the bll and returns its bool unchanged.
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.UpdateComFlag(cardId, branchNo);
        }

        /// <summary>
        /// 更新VIP手机号
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public bool UpdateVipMobile(string flownostr, string mobile, string card_id)
        {
            // flownostr, mobile and card_id go to the bll unchanged; the bool result comes
            // straight from it.
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.UpdateVipMobile(flownostr, mobile, card_id);
        }

        /// <summary>
        /// 个性化更新积分卡会员信息（更新出生日期等）
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public bool UpdateJCVip(string card_id, string card_no, string cust_name, string cust_tel, string flow_no_str)
        {
            // All five values are forwarded in the same order to bll.UpdateJCVip.
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.UpdateJCVip(card_id, card_no, cust_name, cust_tel, flow_no_str);
        }

        /// <summary>
        /// 验证会员验证码
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public bool CheckCodeMsg(string mobile, string code)
        {
            // The mobile and code pair is handed to the bll unchanged. SendCodeMsg is the method
            // here that records codes through InsertMsgCode.
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.CheckCodeMsg(mobile, code);
        }

        /// <summary>
        /// 发送会员验证码
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string SendCodeMsg(string mobile)
        {
            // The SMS settings are read from system values on every call. validTime defaults to
            // "5" and is passed to SendMessage as a string.
            SmsHelper smsHelper = new SmsHelper();
            string supplier = PubClass.GetSystemValue("mess_supplier", "");
            string user = PubClass.GetSystemValue("link_net_user", "");
            string pass = PubClass.GetSystemValue("link_net_pass", "");
            string pid = PubClass.GetSystemValue("link_net_ref", "");
            string validTime = PubClass.GetSystemValue("pos_QHCode_ValidTime", "5");

            string str = "";//随机生成的字符串
            int[] num;
            // A cryptographic RandomNumberGenerator draws the digits and is disposed once all four
            // are taken.
            using (RandomNumberGenerator ra = RandomNumberGenerator.Create())
            {
                int x_1 = NextDigit(ra);
                int x_2 = NextDigit(ra);
                int x_3 = NextDigit(ra);
                int x_4 = NextDigit(ra);
                num = new int[] { x_1, x_2, x_3, x_4 };
            }
            // The digits are joined as text, so leading zeros survive: draws 0, 4, 9, 2 give
            // "0492", one of 10,000 possible codes.
            for (int i = 0; i < num.Length; i++)
            {
                str += num[i].ToString();
            }

            PosServiceBll bll = new PosServiceBll();
            // The code is stored before it is sent, so no SMS ever carries an unrecorded code. If
            // InsertMsgCode fails, nothing is sent and a fixed error text is returned; otherwise
            // the caller gets SendMessage's own result string.
            if (bll.InsertMsgCode(mobile, str))
            {
                return smsHelper.SendMessage(pid, user, pass, mobile, str, validTime);
            }
            else
            {
                return "更新验证码异常";
            }
        }

        /// <summary>
        /// 取得0-9之间的随机数字
        /// </summary>
        private static int NextDigit(RandomNumberGenerator rng)
        {
            // Rejection sampling keeps the digits uniform. Bytes 250–255 are redrawn, leaving
            // 0–249, which is 25 values per digit; byte 137 gives 7, and byte 255 is drawn again.
            // Without the loop, digits 0–5 would each cover 26 of 256 byte values against 25 for
            // the others.
            byte[] buffer = new byte[1];
            do
            {
                rng.GetBytes(buffer);
            }
            while (buffer[0] >= 250);
            return buffer[0] % 10;
        }

        /// <summary>
        /// 生成助记码
        /// </summary>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public string getZJMCode(string strchar)
        {
            // Returns whatever bll.getZJMCode produces for strchar.
            PosServiceBll bll = new PosServiceBll();
            string ret = bll.getZJMCode(strchar);
            return ret;
        }

        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public string GetOneVipComflag(string cardId)
        {
            // The comflag text for the card comes straight from the bll.
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.GetOneVipComflag(cardId);
        }

        /// <summary>
        ///验证用户的有效性
        /// </summary>
        /// <param name="cardId"></param>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public bool CheckVipCardId(string cardId)
        {
            // This is the same bll check that UpdateSendVipInfo uses to validate father_card.
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.CheckVipCardId(cardId);
        }

        /// <summary>
        /// 检查营业员是否在职
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public bool CheckSaleManIsValid(string saleId,string branchNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            // Exceptions from the bll are rethrown, so ASMX reports them to the client as a SOAP
            // fault; the finally only clears the local reference.
            try
            {
                return bll.CheckSaleManIsValid(saleId, branchNo);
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

        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public string GetSysCardPwd()
        {
            // The value is returned to the caller exactly as the bll supplies it.
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            return bll.GetSysCardPwd();
        }

        /// <summary>
        /// 取得VIP会员信息
        /// </summary>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public System.Data.DataTable GetSingleAllVipCardOnlyFaceId(string faceId, bool isManageByArea, int vipFlag, string vipAccDctType, string branch_no, bool iswx)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                System.Data.DataTable dt = bll.GetSingleAllVipCardOnlyFaceId(faceId, isManageByArea, vipFlag, vipAccDctType, branch_no, iswx);
                // A null from the bll is replaced by an empty table, so the name can be set and
                // the client always receives a table.
                if (dt == null)
                {
                    dt = new DataTable();
                }
                dt.TableName = "GetSingleAllVipCardOnlyFaceId";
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

        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public bool SetVipDefaultInBranch(EVMETOR.ISHOP4.MODEL.Vip.t_rm_vip_setup t)
        {
            // ExecuteMethod gets a lambda over the bll together with false as its second argument.
            return ExecuteMethod(p => p.SetVipDefaultInBranch(t), false);
        }

        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public DataTable GetVipGoodsByItemNoAndCardId(string[] item_no, string cardId)
        {
            try
            {
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                try
                {
                    // The item_no array is passed as received; a null result is turned into an
                    // empty named table.
                    System.Data.DataTable dt = bll.GetVipGoodsByItemNoAndCardId(item_no, cardId);
                    if (dt == null)
                    {
                        dt = new DataTable();
                    }
                    dt.TableName = "GetVipGoodsByItemNoAndCardId";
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public DataTable GetVipGoodsByFlowIdAndCardId(decimal[] flow_id, string cardId)
        {
            try
            {
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                try
                {
                    // Same pattern keyed on decimal flow IDs and the card ID.
                    System.Data.DataTable dt = bll.GetVipGoodsByFlowIdAndCardId(flow_id, cardId);
                    if (dt == null)
                    {
                        dt = new DataTable();
                    }
                    dt.TableName = "GetVipGoodsByFlowIdAndCardId";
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public bool AddVipOpenid(string cardId, string openid)
        {
            PosServiceBll bll = new PosServiceBll();
            try
            {
                // The openid is bound to cardId through the bll; exceptions propagate to the
                // client.
                bool ret = bll.AddVipOpenid(cardId, openid);
                return ret;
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

        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public bool AddVipUserid(string cardId, string userid)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // The userid counterpart of AddVipOpenid, with the same rethrow behaviour.
                bool ret = bll.AddVipUserid(cardId, userid);
                return ret;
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

        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public string GetVipCardIdByOpenId(string openid)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // The reverse lookup: openid in, card ID string out, as the bll returns it.
                string ret = bll.GetVipCardIdByOpenId(openid);
                return ret;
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

        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public string GetOpenidOfNull(string card_id)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // Any exception turns into "", so the caller cannot tell a lookup error from an
                // empty result.
                return bll.GetOpenidOfNull(card_id);
            }
            catch (Exception)
            {

                return "";
            }

        }
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public string GetZfbIdOfNull(string card_id)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // Mirrors GetOpenidOfNull: errors come back as "".
                return bll.GetZfbIdOfNull(card_id);
            }
            catch (Exception)
            {

                return "";
            }

        }

        /// <summary>
        /// 获取退货提货单已预退款金额
        /// </summary>
        /// <param name="flowno"></param>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public decimal GetThFlownoAcc(string flowno)
        {
            // The bll returns a wrapper whose Data holds the amount; 0 is passed to ExecuteMethod
            // as the fallback.
            return ExecuteMethod<decimal>(bll => bll.GetThFlownoAcc(flowno).Data, 0);
        }

        /// <summary>
        /// 取得退货商品销售信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
        public System.Data.DataTable GetReturnSaleFlow(string branchNo, string flowNo, string itemNo)
        {
            try
            {
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                try
                {
                    // This table is named t_rm_saleflow rather than after the method, and clients
                    // reading it must use that name.
                    System.Data.DataTable dt = bll.GetReturnSaleFlow(branchNo, flowNo, itemNo);
                    if (dt == null)
                    {
                        dt = new DataTable();
                    }
                    dt.TableName = "t_rm_saleflow";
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 取得换货的合计金额
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="billNo"></param>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.Other)]
        public DataTable IsJCSheetNO(string branchNo, string billNo)
        {
            try
            {
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                try
                {
                    // The table is named GetJCSheetNO, which does not match the method name
                    // IsJCSheetNO.
                    System.Data.DataTable dt = bll.IsJCSheetNO(branchNo, billNo);
                    if (dt == null)
                    {
                        dt = new DataTable();
                    }
                    dt.TableName = "GetJCSheetNO";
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 取得客户付款记录
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.Other)]
        public DataTable GetReturnPay(string branchNo, string billNo)
        {
            try
            {
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                try
                {
                    // The TradeVersions system value must be exactly "A" to pass true; the default
                    // "1" makes an unset value false.
                    bool isA = PubClass.GetSystemValue("TradeVersions", "1") == "A";                
                    System.Data.DataTable dt = bll.GetReturnPay(branchNo, billNo, isA);
                    if (dt == null)
                    {
                        dt = new DataTable();
                    }
                    dt.TableName = "GetReturnPay";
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 取消赠券返回失败情况
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public bool CanalGiftTempNo(string flowNo)
        {
            try
            {
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                try
                {
                    // The bll's bool is returned as-is; errors propagate.
                    return bll.CanalGiftTempNo(flowNo);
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 检测退款信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="billNo"></param>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public DataTable GetSaleFlowGatherWeb(string branchNo, string billNo)
        {
            try
            {
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                try
                {
                    // Bare throw rethrows the same exception object, so the client-side fault
                    // keeps the original stack.
                    System.Data.DataTable dt = bll.GetSaleFlowGatherWeb(branchNo, billNo);
                    if (dt == null)
                    {
                        dt = new DataTable();
                    }
                    dt.TableName = "GetSaleFlowGatherWeb";
                    return dt;
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    bll = null;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 查询小票总金额合计
        /// </summary>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public decimal GetSaleFlowByAmount(string flowNo)
        {
            try
            {
                EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
                try
                {
                    // The decimal total comes straight from the bll, with no fallback value.
                    return bll.GetSaleFlowByAmount(flowNo);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    bll = null;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 查询退货记录
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public DataTable GetListRetSaleFlow(string storeNo, string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // There is no null check here, so the bll must return a table; a null would throw
                // when TableName is set and propagate. This table and GetSaleReturnList's are both
                // named GetListSaleFlow.
                System.Data.DataTable dt = bll.GetListRetSaleFlow(storeNo, flowNo);
                dt.TableName = "GetListSaleFlow";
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
        /// 查询销售换回流程
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public DataTable GetSaleReturnList(string storeNo, string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // Named GetListSaleFlow, the same name GetListRetSaleFlow uses, so clients cannot
                // tell the two apart by table name.
                System.Data.DataTable dt = bll.GetSaleReturnList(storeNo, flowNo);
                dt.TableName = "GetListSaleFlow";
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
        /// 查询销售记录
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public DataTable GetSaleList(string storeNo, string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // The same no-null-check pattern, with the table named after the method.
                System.Data.DataTable dt = bll.GetSaleList(storeNo, flowNo);
                dt.TableName = "GetSaleList";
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
        /// 查询换回流程
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.PAY)]
        public DataTable GetReturnList(string storeNo, string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // The result must be a non-null table, or setting TableName throws.
                System.Data.DataTable dt = bll.GetReturnList(storeNo, flowNo);
                dt.TableName = "GetReturnList";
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

        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
        public DataTable GetListJCSaleFlow(string storeNo, string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // The store and flow pair is forwarded to the bll; the result is named
                // GetListJCSaleFlow.
                System.Data.DataTable dt = bll.GetListJCSaleFlow(storeNo, flowNo);
                dt.TableName = "GetListJCSaleFlow";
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
        /// 查询换货的商品信息
        /// </summary>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
        [WebMethod]
        public DataTable GetListJCSaleFlowNoNLimitBranchNo(string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // Takes only a flow number, with no store argument, unlike GetListJCSaleFlow.
                System.Data.DataTable dt = bll.GetListJCSaleFlowNoNLimitBranchNo(flowNo);
                dt.TableName = "GetListJCSaleFlowNoNLimitBranchNo";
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
        /// 查询换的回的商品信息
        /// </summary>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
        [WebMethod]
        public DataTable GetJCData(string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // A non-null table is required; the result is named GetJCData.
                System.Data.DataTable dt = bll.GetJCData(flowNo);
                dt.TableName = "GetJCData";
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
        /// 是否原门店退回
        /// </summary>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
        [WebMethod]
        public DataTable GetYJCGoods(string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // Flow number in, a table named GetYJCGoods out.
                System.Data.DataTable dt = bll.GetYJCGoods(flowNo);
                dt.TableName = "GetYJCGoods";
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
        /// 查询换回商品的信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
        public DataTable GetYJCCHGoods(string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // Same shape as GetYJCGoods, named GetYJCCHGoods.
                System.Data.DataTable dt = bll.GetYJCCHGoods(flowNo);
                dt.TableName = "GetYJCCHGoods";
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
        /// 查询M卡换回流程
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.Other)]
        public DataTable GetPrintJC(string storeNo, string flowNo)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // The store and flow pair is forwarded, and the result is named GetPrintJC.
                System.Data.DataTable dt = bll.GetPrintJC(storeNo, flowNo);
                dt.TableName = "GetPrintJC";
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
        /// 检测消息盒子
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="msgOper"></param>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.Sys)]
        public bool CheckNewMailMsg(string branchNo, string msgOper)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // The bool variant of the mailbox check; exceptions are rethrown to the client.
                return bll.CheckNewMailMsg(branchNo, msgOper);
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
        /// 检测消息盒子
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="msgOper"></param>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.Sys)]
        [WebMethod]
        public int NewCheckNewMailMsg(string branchNo, string msgOper)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // The int variant of the same check returns the bll's number unchanged.
                return bll.NewCheckNewMailMsg(branchNo, msgOper);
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
        /// 阅读消息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="msgOper"></param>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.Sys)]
        public DataTable GetMailMsgInfo(string branchNo, string msgOper)
        {
            EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll bll = new EVMETOR.ISHOP4.WEBSERVICE.PosServiceBll();
            try
            {
                // Unlike the return queries, a null here becomes an empty named table.
                System.Data.DataTable dt = bll.GetMailMsgInfo(branchNo, msgOper);
                if (dt == null)
                {
                    dt = new DataTable();
                }
                dt.TableName = "GetMailMsgInfo";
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
        #region 会员功能
        /// <summary>
        /// 查会员是否有欠款
        /// </summary>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public bool ExistsRecPayDebt(string sheetNo)
        {
            // false is supplied to ExecuteMethod as the fallback value.
            return ExecuteMethod<bool>(bll => bll.ExistsRecPayDebt(sheetNo), false);
        }
        /// <summary>
        /// 会员资金查询（存款、押金、授信、欠款）
        /// </summary>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public DataTable VipFundsQuery(VipFundsQueryRequest request)
        {
            return ExecuteMethod<DataTable>(bll =>
            {
                // The table is named only when it is non-null; a null passes through as the
                // result, unlike the older methods that substitute an empty table.
                var dt = bll.VipFundsQuery(request);
                if (dt != null)
                {
                    dt.TableName = "VipFundsQuery";
                }
                return dt;
            }, null);
        }
        /// <summary>
        /// 按会员卡号查询单据（资金充退、欠款结算）
        /// </summary>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public DataTable GetRecPayFlow(string branchNo, string cardId)
        {
            return ExecuteMethod<DataTable>(bll =>
            {
                // The same null-tolerant naming as VipFundsQuery.
                var dt = bll.GetRecPayFlow(branchNo, cardId);
                if (dt != null)
                {
                    dt.TableName = "GetRecPayFlow";
                }
                return dt;
            }, null);
        }
        /// <summary>
        /// 会员结款
        /// </summary>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public bool DoVipSettleAccounts(t_vip_recpay_master master, List<t_vip_recpay_detail> details, DataTable dtPayFlow)
        {
            // master, details and dtPayFlow go to the bll together in one call; false is the
            // fallback argument.
            return ExecuteMethod<bool>(bll => bll.DoVipSettleAccounts(master, details, dtPayFlow), false);
        }

        /// <summary>
        /// 获取积次积包已购信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        public DataTable GetJiCiPackageBought(string branchNo, string cardId, string oper_id)
        {
            return ExecuteMethod<DataTable>(bll =>
           {
               // Named only when non-null; a null result is returned as null.
               var dt = bll.GetJiCiPackageBought(branchNo, cardId, oper_id);
               if (dt != null)
               {
                   dt.TableName = "GetJiCiPackageBought";
               }
               return dt;
           }, null);
        }

        /// <summary>
        /// 获取积次积包已可升级信息
        /// </summary>
        /// <returns></returns>
        [TraceAttribute(TraceLevel = TraceLevel.VIP)]
        [WebMethod]
        public DataSet GetJiCiPackageUpgradable(string branchNo, string sheetNo, decimal minMoney)
        {
            // The DataSet is returned as the bll builds it, with no table renaming, and null is
            // the fallback argument.
            return ExecuteMethod<DataSet>(bll => bll.GetJiCiPackageUpgradable(branchNo, sheetNo, minMoney), null);
        }
        #endregion
    }
