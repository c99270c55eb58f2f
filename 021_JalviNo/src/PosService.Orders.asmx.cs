using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.WEBSERVICE.Model;
using System.Data;
using System.Net;
using EVMETOR.Common;
using Newtonsoft.Json;
using System.Configuration;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Infrastructure.DependencyInjection;
using JalviNo.CalteNo.WebApi.Adm;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;

/// <summary>
///PosService 的摘要说明
/// </summary>
public partial class PosService : System.Web.Services.WebService
{
    #region 称重机
    /// <summary>
    /// 根据会员获取礼品
    /// </summary>
    /// <param name="branchNo"></param>
    /// <param name="vipNum">带会员位数的会员卡号</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetGoodsByVipForWeight(string branchNo, decimal vipNum,string cashierNo="")
    {
        // ExecuteMethod supplies the bll to this lambda rather than the method creating one, and
        // whatever table the lambda returns becomes the web method's result.
        return ExecuteMethod(bll =>
        {
            DataTable dtResult = bll.GetGoodsByVipForWeight(branchNo, vipNum, cashierNo);
            // A null result from the bll is replaced with an empty table, so TableName can be set
            // below and the client always gets a serializable table rather than nothing.
            if (dtResult == null)
            {
                dtResult = new DataTable();
            }
            // The name must be set on every path, because the XML serialization of a DataTable in
            // a web method response fails when its TableName is empty.
            dtResult.TableName = "GetGoodsByVipForWeight";
            return dtResult;
        });
    }

    /// <summary>
    /// 根据会员获取所有优惠卡
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetVipGiftCertInfoForWeight(string cardId)
    {
        // A new bll is made for each call; clearing it in finally only drops this local reference
        // and does not dispose anything.
        PosServiceBll bll = new PosServiceBll();
        try
        {
            DataTable dt = bll.GetVipGiftCertInfoForWeight(cardId);
            // The name is required for the DataTable to serialize in the response; the table is
            // otherwise returned exactly as the bll built it.
            dt.TableName = "GetVipGiftCertInfoForWeight";
            return dt;
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// 保存单据
    /// </summary>
    /// <param name="ds"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public DataTable SavePosLuggageForWeight(DataSet ds, bool isJC, string returnflow)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The whole DataSet and both flags are passed through unchanged, and the bll alone
            // decides the content of the returned table.
            return bll.SavePosLuggageForWeight(ds, isJC, returnflow);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }

    }
    #endregion

    /// <summary>
    /// 更改售价
    /// </summary>
    /// <param name="itemNo">货号</param>
    /// <param name="branchNo">门店编号</param>
    /// <param name="operID">操作员</param>
    /// <param name="oldSalePrice">旧售价</param>
    /// <param name="newSalePrice">新售价</param>
    /// <param name="computerName">电脑名</param>
    /// <param name="errorMsg">错误信息</param>
    /// <returns></returns>
    [TraceAttribute(TraceLevel = TraceLevel.PX)]
    [WebMethod]
    public Boolean ChangeSalePrice(string itemNo, string branchNo, string operID, decimal oldSalePrice, decimal newSalePrice, string computerName, ref string errorMsg)
    {
        // The result starts false, so any exception from construction or from the bll yields false
        // instead of a fault, with the reason in errorMsg.
        Boolean flag = false;
        try
        {
            PosServiceBll bll = new PosServiceBll();
            flag = bll.ChangeSalePrice(itemNo, branchNo, operID, oldSalePrice, newSalePrice, computerName);
        }
        catch (Exception err)
        {
            // Only the exception message reaches the client through the ref parameter; on success
            // errorMsg keeps whatever value the client sent.
            errorMsg = err.Message;
        }

        return flag;
    }

    #region 跨店业务
    #region 三包

    /// <summary>
    /// 跨店三包
    /// </summary>
    /// <param name="card_id">会员卡号</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetVipSaleOfThree(string card_id)
    {
        try
        {
            // The bll is created inside the try block, so a failure while building it is logged
            // and answered with null just like a failure in the query.
            PosServiceBll bll = new PosServiceBll();
            DataTable dt = bll.GetVipSaleOfThree(card_id);

            dt.TableName = "GetVipSaleOfThreeInfo";
            return dt;
        }
        catch (Exception ex)
        {
            // Errors are written through SaveErrorLog and the caller gets null instead of a SOAP
            // fault, so clients must test the result for null before using it.
            SaveErrorLog(ex.Message.ToString());
            return null;
        }

    }
    #endregion
    #endregion

    #region 退货申请
    /// <summary> 根据订单号、门店号，查询订单信息
    /// </summary>
    ///  <param name="branchNo">门店号</param> 
    /// <param name="strwhere">订单号</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataTable GetCHOrderNewByWhere(string currentBranchNo, string branchNo, string strwhere)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Both the current branch and the target branch go to the bll alongside the order
            // filter; this method adds no checking of its own.
            return bll.GetCHOrderNewByWhere(currentBranchNo, branchNo, strwhere);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }
    #endregion

    #region 会员增值
    /// <summary>
    /// 生日流量计划目标会员上传.
    /// </summary>
    /// <param name="dtFlow">t_ri_vip_birthday_flow 结构的表.</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public bool UploadVipBirthdayPlanFlow(DataTable dtFlow)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The table is expected to have the birthday flow layout named in the summary; the bll
            // performs the upload and returns its own success flag.
            return bll.UploadVipBirthdayPlanFlow(dtFlow);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// 是否可享受生日折扣
    /// </summary>
    /// <param name="vipCardId"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public bool IsTheMembersEnjoyedABirthdayDiscount(string vipCardId)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The answer comes from the bll for the given card; exceptions reach the client as a
            // fault.
            return bll.IsTheMembersEnjoyedABirthdayDiscount(vipCardId);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// 获取新会员活动明细.
    /// </summary>
    /// <param name="planNos"></param>
    /// <param name="cardId"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetNewCustomerPlanDetails(List<string> planNos, string cardId)
    {
        return ExecuteMethod(bll =>
        {
            // The plan numbers list is forwarded as received, and the table is named before it is
            // returned through ExecuteMethod.
            DataTable dtResult = bll.GetNewCustomerPlanDetails(planNos, cardId);
            dtResult.TableName = "GetNewCustomerPlanDetails";
            return dtResult;
        });
    }
    #endregion

    #region 退换货申请查询

    /// <summary>
    /// 根据订单号、门店号，查询订单信息
    /// </summary>
    ///  <param name="branchNo">门店号</param> 
    /// <param name="strwhere">订单号</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataTable GetToRetCHOrderByWhere(string currentBranchNo, string branchNo, string strwhere)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Same argument order as GetCHOrderNewByWhere, but a different bll query is used, one
            // that selects orders for return processing.
            return bll.GetToRetCHOrderByWhere(currentBranchNo, branchNo, strwhere);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// 处理申请
    /// </summary>
    /// <param name="sheet_no">申请单号</param>
    /// <param name="orderState">状态</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool DealCHOrder(string sheet_no, string orderState, string backReason)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The sheet number, target state and back reason go to the bll together; the bool it
            // returns is the whole result.
            return bll.DealCHOrder(sheet_no, orderState, backReason);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }


    /// <summary>
    /// 修改状态和转单人
    /// </summary>
    /// <param name="sheet_no">单号</param>
    /// <param name="curFlowID">状态值</param>
    /// <param name="modify_oper">操作员</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool UpdateCHOrderNewState(string strType, string sheet_no, string curFlowID, string modify_oper)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // strType is passed first and unchanged; the bll interprets it together with the new
            // flow id and the modifying operator.
            return bll.UpdateCHOrderNewState(strType, sheet_no, curFlowID, modify_oper);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// 查询退换货明细
    /// </summary>
    /// <param name="sheet_no"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataTable GetCHOrderNewDetail(string sheet_no)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The detail rows for one sheet come straight from the bll, and no TableName is set
            // here.
            return bll.GetCHOrderNewDetail(sheet_no);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    #endregion

    #region 线上护驾维权
    /// <summary>
    /// 检查订单[维权（new）]状态
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns>线上操作单号</returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.WOrder)]
    public string CheckNewChOrderNew(string branchNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The string returned is whatever operation number the bll finds for the branch.
            return bll.CheckNewChOrderNew(branchNo);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }
    #endregion

    #region 配送业务
    /// <summary>
    /// 更新接单状态
    /// Service功能名
    /// </summary>
    /// <param name="funcName"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.WOrder)]
    public bool UpdateOrderState(string funcName, string online_billno, string businessType, string reason, string offline_branchNo, ref string errMsg, ref string errStatus, bool isDemo)
    {
        bool flag = true;
        PosServiceBll bll = new PosServiceBll();
        try
        {
            string branchNo = string.Empty;
            // Business types longer than two characters that contain the case-sensitive text "EL"
            // collapse to "EL"; for example " ELX " trims to "ELX", which has length 3 and
            // contains "EL", so it becomes "EL", while "el" or "MT" are left unchanged by this
            // step.
            if (businessType.Trim().Length > 2)
            {
                if (businessType.Trim().Contains("EL"))
                {
                    businessType = "EL";
                }
            }
            // The branch lookup runs before the rename below, so GetLineBranchNo always sees the
            // short "EL" form and never "ELM".
            branchNo = bll.GetLineBranchNo(businessType, offline_branchNo);
            // After the lookup, "EL" in any letter case is sent to the remote side as "ELM"; for
            // example "el" skips the block above, is looked up as "el", and is then sent as "ELM".
            if (businessType.ToUpper() == "EL")
            {
                businessType = "ELM";
            }
            string url = string.Empty;
            // isDemo picks the TakeOutTestUrl setting and otherwise TakeOutUrl is used.
            if (isDemo)
            {
                // When the chosen setting is absent, the method returns true without making any
                // request, and errMsg and errStatus keep their incoming values.
                if (ConfigurationManager.AppSettings["TakeOutTestUrl"] == null)
                {
                    return flag;
                }
                url = SIString.TryStr(ConfigurationManager.AppSettings["TakeOutTestUrl"]);
            }
            else
            {
                if (ConfigurationManager.AppSettings["TakeOutUrl"] == null)
                {
                    return flag;
                }
                url = SIString.TryStr(ConfigurationManager.AppSettings["TakeOutUrl"]);
            }
            // Json.NET serializes the anonymous object using its property names as JSON keys:
            // online_billno, branchNo, businessType, funcName and reason.
            var model = new { online_billno = online_billno, branchNo = branchNo, businessType = businessType, funcName = funcName, reason = reason };
            string retString;
            // The stacked using blocks dispose the reader, then the stream, then the response, but
            // only after the whole body has been read as UTF-8 text for parsing.
            using (HttpWebResponse response = CreatePostHttpResponse(url, JsonConvert.SerializeObject(model)))
            using (Stream myResponseStream = response.GetResponseStream())
            using (StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8))
            {
                retString = myStreamReader.ReadToEnd();
            }
            // If the body deserializes to null, for example an empty body, none of the checks
            // below run and the method returns true.
            ReturnMsg msg = JsonConvert.DeserializeObject<ReturnMsg>(retString);
            if (msg != null)
            {
                // An empty ErrorCode is treated as failure with a fixed "order not found" message,
                // and errStatus is left unchanged in this case.
                if (string.IsNullOrEmpty(msg.ErrorCode))
                {
                    flag = false;
                    errMsg = "没有找到这个订单";
                }
                else if (msg.ErrorCode.ToLower() != "sucess")
                {
                    // Any code other than the literal "sucess", compared in lower case, is a
                    // failure; for example an ErrorCode of "FAIL" sets errStatus to "fail" and
                    // errMsg to the server's message.
                    string errStatus1 = msg.ErrorCode.ToLower();
                    flag = false;
                    errMsg = msg.ErrorMessage;
                    errStatus = errStatus1;
                }
            }

            return flag;
        }
        catch (Exception err)
        {
            // Failures in the lookup, the request or JSON parsing reach the client as a fault
            // rather than as false.
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// 更新外卖申请状态
    /// </summary>
    /// <param name="funcName"></param>
    /// <param name="online_billno"></param>
    /// <param name="businessType"></param>
    /// <param name="reason"></param>
    /// <param name="offline_branchNo"></param>
    /// <param name="errMsg"></param>
    /// <param name="errStatus"></param>
    /// <param name="isDemo"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.WOrder)]
    public bool QueryOrderState(string funcName, string online_billno, string businessType, string reason, string offline_branchNo, ref string errMsg, ref string errStatus, ref string Status, ref string refundStatus, bool isDemo)
    {
        // This placeholder instance is replaced by the deserialized reply below, which may be
        // null.
        RetReturnMsg retMsg = new RetReturnMsg();
        bool flag = true;
        PosServiceBll bll = new PosServiceBll();
        try
        {
            string branchNo = string.Empty;
            // The business type is normalized in the same way and in the same order as in
            // UpdateOrderState: first collapsed to "EL", then looked up, then renamed to "ELM".
            if (businessType.Trim().Length > 2)
            {
                if (businessType.Trim().Contains("EL"))
                {
                    businessType = "EL";
                }
            }
            branchNo = bll.GetLineBranchNo(businessType, offline_branchNo);
            if (businessType.ToUpper() == "EL")
            {
                businessType = "ELM";
            }
            string url = string.Empty;
            if (isDemo)
            {
                if (ConfigurationManager.AppSettings["TakeOutTestUrl"] == null)
                {
                    return flag;
                }
                url = SIString.TryStr(ConfigurationManager.AppSettings["TakeOutTestUrl"]);
            }
            else
            {
                if (ConfigurationManager.AppSettings["TakeOutUrl"] == null)
                {
                    return flag;
                }
                url = SIString.TryStr(ConfigurationManager.AppSettings["TakeOutUrl"]);
            }
            var model = new { online_billno = online_billno, branchNo = branchNo, businessType = businessType, funcName = funcName, reason = reason };
            string retString;
            using (HttpWebResponse response = CreatePostHttpResponse(url, JsonConvert.SerializeObject(model)))
            using (Stream myResponseStream = response.GetResponseStream())
            using (StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8))
            {
                retString = myStreamReader.ReadToEnd();
            }
            // RetReturnMsg carries a Result of type TakeOutInfo in addition to the error fields,
            // and that Result is read further down.
            retMsg = JsonConvert.DeserializeObject<RetReturnMsg>(retString);
            if (retMsg != null)
            {
                // An empty ErrorCode gives false but, unlike UpdateOrderState, leaves errMsg and
                // errStatus untouched.
                if (string.IsNullOrEmpty(retMsg.ErrorCode))
                {
                    flag = false;

                }
                else if (retMsg.ErrorCode.ToLower() != "sucess")
                {
                    flag = false;
                    errStatus = retMsg.ErrorCode.ToLower();
                    errMsg = retMsg.ErrorMessage;
                }
                // Status and refundStatus are copied whenever a Result is present, even when
                // ErrorCode has already marked the call as failed, so the caller can receive both
                // at once.
                TakeOutInfo p = retMsg.Result;
                if (p != null)
                {
                    Status = p.status;
                    refundStatus = p.refundStatus;
                }
            }

            // true means either a "sucess" code or that no readable reply was parsed.
            return flag;
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }


    /// <summary>
    /// 更新退货申请状态
    /// </summary>
    /// <param name="orderno"></param>
    /// <param name="branchNo"></param>
    /// <param name="orderState"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.WOrder)]
    public bool UpdateRetApplyState(string orderno, string branchNo, string businessType, string orderState)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The return application is updated by the bll using the order number, branch,
            // business type and new state, with no remote call.
            return bll.UpdateRetApplyState(orderno, branchNo, businessType, orderState);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }
    #endregion

    #region 设置催款标识
    /// <summary>网上退货更新退货标识</summary>
    /// <param name="dtCHOrder">平台数据</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool UpdatePosCHOrder(DataTable dtCHOrder)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Every row of the platform table goes to the bll in one call, and the bool it returns
            // is the result.
            return bll.UpdatePosCHOrder(dtCHOrder);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }
    #endregion

    #region private

    /// <summary>
    /// The callback accepts a server certificate only when SslPolicyErrors is None, which gives the
    /// same outcome as the default check: a name mismatch or chain error rejects the connection.
    /// </summary>
    private static bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
    {

        return errors == System.Net.Security.SslPolicyErrors.None;

    }

    /// <summary>

    /// 创建POST方式的HTTP请求

    /// </summary>

    /// <param name="url">请求的URL</param>

    /// <param name="parameters">随同请求POST的参数</param>

    /// <returns></returns>
    public static HttpWebResponse CreatePostHttpResponse(string url, string parameters)
    {
        HttpWebRequest request = null;

        ////如果是发送HTTPS请求  

        ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);

        // The cast gives null for URL schemes that do not create an HttpWebRequest; the
        // certificate callback registered above applies to every HTTPS request in the app domain,
        // not only this one.
        request = WebRequest.Create(url) as HttpWebRequest;

        // The request is sent as HTTP/1.0 with a POST method and a JSON body in UTF-8.
        request.ProtocolVersion = HttpVersion.Version10;

        request.Method = "POST";

        request.ContentType = "application/json;charset=utf-8";

        request.UserAgent = DefaultUserAgent;

        // The header value is the UTF-8 byte count, which can differ from the character count; for
        // example {"a":"é"} has 9 characters but 10 bytes.
        request.Headers.Add("ContentLength", Encoding.UTF8.GetBytes(parameters).Length.ToString());

        // StreamWriter writes UTF-8 without a BOM by default, and disposing it closes the request
        // stream, which has to happen before GetResponse is called.
        Stream stream = request.GetRequestStream();

        using (var streamWriter = new StreamWriter(stream))
        {
            streamWriter.Write(parameters);
        }

        HttpWebResponse response;

        try
        {
            // GetResponse throws a WebException for non-success status codes, so the catch takes
            // the error response from the exception and lets callers still read its body for
            // ErrorCode.
            response = request.GetResponse() as HttpWebResponse;
        }
        catch (WebException ex)
        {
            // 返回非 200 状态码时， GetResponse() 方法会抛出异常，所以需要把正常响应当作异常处理
            response = ex.Response as HttpWebResponse;
        }

        // When the exception carries no response at all, for example on a timeout or a refused
        // connection, the value returned here is null.
        return response;
    }
    #endregion

    #region 批次码
    /// <summary>
    /// 获取批销售信息
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.PX)]
    public DataTable GetPXItemInfo(DateTime t1, DateTime t2, string branchNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Both times are forwarded as the range for the batch sales query, and the table is
            // named PXItemInfo for serialization.
            DataTable dt = bll.GetPXItemInfo(t1, t2, branchNo);
            dt.TableName = "PXItemInfo";
            return dt;
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }
    #endregion

    /// <summary>情深客至实体类上传</summary>
    /// <param name="send"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other | TraceLevel.Verbose)]
    public bool InsertCSFlow(t_rm_salecust_send send)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The sent record object is passed whole to the bll, which does the insert and returns
            // the success flag.
            return bll.InsertCSFlow(send);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }
    /// <summary>情深客至单据更新</summary>
    /// <param name="sheet_no"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other | TraceLevel.Verbose)]
    public bool UpdateCSFlow(string sheet_no)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Only the sheet number identifies the flow to update, and the result comes from the
            // bll.
            return bll.UpdateCSFlow(sheet_no);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    /// <summary>
    /// 单据下载
    /// </summary>
    /// <returns></returns>
    public DataTable GetCSOrderNewDetail(string branch_no, string pay_flag, string flow_no)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The pay flag and flow number are forwarded as filters together with the branch; no
            // TableName is set on the result.
            return bll.GetCSOrderNewDetail(branch_no, pay_flag, flow_no);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }


    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.PAY)]
    public DataTable GetSaleFlowInfo(string branchNo, string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The table is returned unnamed, exactly as the bll produced it.
            DataTable dt = bll.GetSaleFlowInfo(branchNo, flowNo);
            return dt;
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// 获取实收金额
    /// </summary>
    /// <param name="branchNo">门店编号</param>
    /// <param name="flowNo">销售单号</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.PAY)]
    public DataTable GetPayFlowDetails(string branchNo, string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The pay details for one sale in one branch are returned as the bll built them.
            DataTable dt = bll.GetPayFlowDetails(branchNo, flowNo);
            return dt;
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.PAY)]
    public DataTable WsGetSelect(string branchNo, string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The branch and flow number are forwarded unchanged, and the table comes back without
            // a name set here.
            DataTable dt = bll.WsGetSelect(branchNo, flowNo);
            return dt;
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>情深客至实体类更新</summary>
    /// <param name="send"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.PAY)]
    public bool CusSend_Update(t_rm_salecust_send send)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The bll returns a count, so the result is true only when at least one row was
            // updated; a count of 0 gives false.
            return bll.CusSend_Update(send) > 0;
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.PAY)]
    public bool IsExistEvmetorPayFlowNo(string value)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The flow number is checked through the bll, and its yes or no answer is returned
            // directly.
            return bll.IsExistEvmetorPayFlowNo(value);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public bool SavePosJcItemStock(DataTable dtSale, bool isJC)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The sale rows and the isJC flag are forwarded together; the stock handling is done
            // entirely by the bll.
            return bll.SavePosJcItemStock(dtSale, isJC);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// POS获取门店所有供应商
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataTable GetSupplies(string branchNo)
    {
        // There is no try block here, so exceptions from the bll reach the client directly, which
        // gives the same outcome as the rethrowing methods.
        PosServiceBll bll = new PosServiceBll();
        return bll.GetSupplies(branchNo);
    }

    /// <summary>
    /// POS获取门店所有供应商
    /// </summary>
    /// <param name="branchNo"></param>
    /// <param name="supNo">供应商编号或名称</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataTable GetSuppliesByFilter(string branchNo, string supNo)
    {
        PosServiceBll bll = new PosServiceBll();
        // supNo is forwarded as a single filter value, which the bll matches against supplier
        // codes or names.
        return bll.GetSuppliesByFilter(branchNo, supNo);
    }

    /// <summary>
    /// POS获取客户
    /// </summary>
    /// <param name="branchNo"></param>
    /// <param name="supNo">客户编号或名称</param>
    /// <param name="operId">当前操作员</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataTable GetCustomersByFilter(string branchNo, string supNo, string operId)
    {
        PosServiceBll bll = new PosServiceBll();
        // The operator id is passed along so that the bll can limit the customers it returns.
        return bll.GetCustomersByFilter(branchNo, supNo, operId);
    }

    #region 卡券包售卖

    /// <summary>
    /// 获取卡券包信息
    /// </summary>
    /// <param name="certb_id"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetCertbagsInfoList(string certb_id)
    {
        PosServiceBll bll = new PosServiceBll();
        // The table is named right after the call, so the result is serializable whenever the bll
        // returns one.
        DataTable dtResult = bll.GetCertbagsInfoList(certb_id);
        dtResult.TableName = "GetCertbagsInfoList";
        return dtResult;
    }

    /// <summary>
    /// 卡券包售卖
    /// </summary>
    /// <param name="card_id">会员卡号</param>
    /// <param name="flow_no">单号</param>
    /// <param name="oper_id">操作员</param>
    /// <param name="sale_man">售货员</param>
    /// <param name="branch_no">商场编号</param>
    /// <param name="amt">收退金额</param>
    /// <param name="pay_way">支付方式</param>
    /// <param name="pay_card">支付卡号</param>
    /// <param name="memo">备注</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public bool InCertbagFlow(string card_id, string flow_no, string oper_id, string sale_man, string branch_no, decimal amt, string pay_way, string pay_card, string memo, DataTable certDetail, ref string err, string checkdata, string retmemo)
    {
        PosServiceBll bll = new PosServiceBll();
        // The client's ref err is passed to the bll as out, so its incoming value is always
        // overwritten by the bll.
        bool b = bll.InCertbagFlow(card_id, flow_no, oper_id, sale_man, branch_no, amt, pay_way, pay_card, memo, certDetail, out err, checkdata, retmemo);
        return b;
    }

    /// <summary>
    /// 卡券包售卖校验
    /// </summary>
    /// <param name="card_id">会员卡号</param>
    /// <param name="certbags_ids">卡券包编号</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public bool CertbagFlowValidator(string card_id, List<string> certbags_ids, DataTable certDetail, ref string message)
    {
        PosServiceBll bll = new PosServiceBll();
        // A null id list becomes an empty list and joins to an empty string; for example ["A","B"]
        // is sent as "A,B". The client's ref message is overwritten through out.
        return bll.CertbagFlowValidator(card_id, string.Join(",", certbags_ids ?? new List<string>()), certDetail, out message);
    }

    /// <summary>
    /// 通过会员卡获取会员已拥有的卡券包
    /// </summary>
    /// <param name="card_id">会员卡号</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetCertbagsInfoByVip(string card_id, string branch_no)
    {
        PosServiceBll bll = new PosServiceBll();
        // The card's existing bags are filtered by branch in the bll, and the table is named
        // before it is returned.
        DataTable dtResult = bll.GetCertbagsInfoByVip(card_id, branch_no);
        dtResult.TableName = "GetCertbagsInfoByVip";
        return dtResult;
    }

    /// <summary>
    /// 卡券包退货
    /// </summary>
    /// <param name="card_id">会员卡号</param>
    /// <param name="flow_no">单号</param>
    /// <param name="oper_id">操作员</param>
    /// <param name="sale_man">售货员</param>
    /// <param name="branch_no">商场编号</param>
    /// <param name="amt">退款金额</param>
    /// <param name="pay_way">支付方式</param>
    /// <param name="pay_card">支付卡号</param>
    /// <param name="memo">备注</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public bool ReturnCertbagFlow(string card_id, string flow_no, string oper_id, string sale_man, string branch_no, decimal amt, string pay_way, string pay_card, string memo, DataTable certDetail, ref string err, string checkdata, string oriflow_no, decimal acc_num)
    {
        PosServiceBll bll = new PosServiceBll();
        // As in InCertbagFlow, err is replaced through out, while the original flow number and
        // acc_num tie this return to the earlier sale.
        bool b = bll.ReturnCertbagFlow(card_id, flow_no, oper_id, sale_man, branch_no, amt, pay_way, pay_card, memo, certDetail, out err, checkdata, oriflow_no, acc_num);
        return b;
    }
    #endregion

    /// <summary>
    /// 保存调拨单
    /// </summary>
    /// <param name="receiveBranchNo">接收门店</param>
    /// <param name="outWareHouse">调出仓</param>
    /// <param name="operId">操作人</param>
    /// <param name="branchNo">当前门店</param>
    /// <param name="memo">备注</param>
    /// <param name="details">明细</param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool SaveDoSheet(string receiveBranchNo, string outWareHouse, string consigner, string operId, string branchNo, string memo, DataTable details, out string message)
    {
        PosServiceBll bll = new PosServiceBll();
        // The bll validates and saves the sheet and fills message on every path, because message
        // is an out parameter.
        return bll.SaveDoSheet(receiveBranchNo, outWareHouse, consigner, operId, branchNo, memo, details, out message);
    }

    /// <summary>
    /// 审核调拨单
    /// </summary>
    /// <param name="sheetNo"></param>
    /// <param name="operId"></param>
    /// <param name="memo">备注</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool ApproveDoSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
    {
        PosServiceBll bll = new PosServiceBll();
        // Approval is done by the bll using the sheet number, operator, branch and memo, and
        // message comes back through out.
        return bll.ApproveDoSheet(sheetNo, operId, branchNo, memo, out message);

    }

    /// <summary>
    /// 请求包装比
    /// </summary>
    /// <param name="itemList"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public DataTable GetPackageRatioList(DataTable itemList)
    {
        PosServiceBll bll = new PosServiceBll();
        // The item table is forwarded whole, and the ratios come back in the table the bll builds.
        return bll.GetPackageRatioList(itemList);
    }

    /// <summary>
    /// 保存进货单
    /// </summary>
    /// <param name="operId"></param>
    /// <param name="currentBranchNo"></param>
    /// <param name="supplierNo">供应商编号</param>
    /// <param name="supplierSaleWay">供应商销售方式</param>
    /// <param name="wareHouse">默认收货仓库</param>
    /// <param name="buyer">采购员</param>
    /// <param name="memo">备注</param>
    /// <param name="expirationOfPay">付款日期</param>
    /// <param name="details">单据明细</param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool SavePiSheet(string operId, string currentBranchNo, string supplierNo, string supplierSaleWay, string wareHouse, string buyer, string memo, DateTime expirationOfPay, DataTable details, ref string message)
    {
        PosServiceBll bll = new PosServiceBll();
        // The client's ref message is passed to the bll as out, so whatever the client sent is
        // replaced.
        return bll.SavePiSheet(operId, currentBranchNo, supplierNo, supplierSaleWay, wareHouse, buyer, memo, expirationOfPay, details, out message);
    }

    /// <summary>
    /// 审核进货单
    /// </summary>
    /// <param name="sheetNo"></param>
    /// <param name="operId"></param>
    /// <param name="branchNo"></param>
    /// <param name="memo"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool ApprovePiSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
    {
        PosServiceBll bll = new PosServiceBll();
        // Approval of purchase sheets follows the same pattern as ApproveDoSheet, with the outcome
        // text in message.
        return bll.ApprovePiSheet(sheetNo, operId, branchNo, memo, out message);
    }

    /// <summary>
    /// 获取进货价
    /// </summary>
    /// <param name="condition">条件：供应商、供应商销售方式</param>
    /// <param name="items">货品列表</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public DataTable GetPurchasePrice(DataTable condition, DataTable items)
    {
        PosServiceBll bll = new PosServiceBll();
        // The condition table carries the supplier and sale way, and the bll prices each row of
        // the items table.
        return bll.GetPurchasePrice(condition, items);
    }

    /// <summary>
    /// 获取配送价
    /// </summary>
    /// <param name="condition">条件：商场、客户</param>
    /// <param name="items">货品列表</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public DataTable GetDeliveryPrice(DataTable condition, DataTable items)
    {
        PosServiceBll bll = new PosServiceBll();
        // The condition table carries the branch and customer, and the bll prices each row of the
        // items table.
        return bll.GetDeliveryPrice(condition, items);
    }

    /// <summary>
    /// POS获取公司网站公开友好链接
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    public string GetPrivacyLink()
    {
        // GetLink returns a JObject, and Json.NET's ToString turns it into indented JSON text for
        // the client.
        LoginController obj = new LoginController();
        JObject j = obj.GetLink();

        return j.ToString();
    }

    /// <summary>
    /// POS获取访问客户端IP
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    public string GetClientIP()
    {
        var ip = IPHelper.GetIP();

        return ip.ToString();
    }

    /// <summary>
    /// POS开单时控制会员是否停用
    /// </summary>
    /// <param name="branchNo"></param>
    /// <param name="operId"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public Boolean KZFunCheck(string branchNo, string operId)
    {
        // The result starts true and is changed only by the failure checks or the catch below.
        bool flag = true;
        string msg = string.Empty;
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // An empty system value for this key means no registration code is available, so the
            // check stops and returns false before any lock call is made.
            string memo = bll.GetSystemValue("vafunc_17", "");
            if (string.IsNullOrEmpty(memo))
            {
                Logger.Info("无法获取到客至注册码，请确认是否注册.");
                return false;
            }

            var obj = new LockOperResult<bool>();
            // All three conditions must pass for true: a return code of 0, a Success code and Data
            // set to true; for example rtn 0 with Success but Data false still gives false.
            int rtn = LockOper.LockCheckKZMemberIsEnabled(branchNo, operId, memo, ref obj, ref msg);

            if (rtn != 0 || obj.Code != LockOperResultCode.Success || !obj.Data)
            {
                flag = false;
            }

        }
        catch (Exception ex)
        {
            // Any exception is logged with its full text, including the stack trace, and answered
            // with false instead of a fault.
            flag = false;
            SaveErrorLog(ex.ToString());
            return flag;
        }

        return flag;
    }

    /// <summary>
    /// 定制接口
    /// 拼多多实销
    /// 查询pos本地销售单
    /// </summary>
    /// <param name="branch_no">商场编号</param>
    /// <param name="number">购物券码</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public DataTable GetPdjSaleflow(string branch_no, string number)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The number is forwarded as the lookup key for local sales in the given branch.
            return bll.GetPdjSaleflow(branch_no, number);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>
    /// 定制接口
    /// 拼多多实销
    /// 修改单据上传拼多多状态
    /// </summary>
    /// <param name="flowNoList">单据编号</param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public bool UpdatePdjSaleflowFlag(string branch_no,List<string> flowNoList)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The flow numbers list goes to the bll together with the branch, which marks those
            // sales and returns a single flag.
            return bll.UpdatePdjSaleflowFlag(branch_no,flowNoList);
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }

    /// <summary>获取门店验票记录</summary>
    /// <param name="branchNo"></param>
    /// <param name="operId"></param>
    /// <returns></returns>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public DataTable GetCheckNoList(string branchNo,string operId)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            DataTable dt = bll.GetCheckNoList(branchNo,operId);
            // The table is named checkNoTable so it can be serialized in the response.
            dt.TableName = "checkNoTable";
            return dt;
        }
        catch (Exception err)
        {
            throw err;
        }
        finally
        {
            bll = null;
        }
    }
}
