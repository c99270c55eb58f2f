/*
 * Exposes point-of-sale operations as SOAP web methods: member lookups and checks, stock and daily
 * sales, stored-value card payments and top-ups, coupons, ticket numbers, bag loans, customer
 * orders and item serial numbers. Each method creates a fresh PosServiceBll, forwards its
 * arguments and hands back the result, so no state is shared between requests. Most methods
 * rethrow any exception, which the client then receives as a SOAP fault. GetItemBarcodeStockQty
 * and LastFlowNoWithVipPLUSSale go through ExecuteMethod instead, which writes the error to a
 * daily log file through SaveErrorLog and returns a fallback value. Methods that return a
 * DataTable give it a TableName first, because XML serialization of an unnamed DataTable fails.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using EVMETOR.ISHOP4.WEBSERVICE;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;

/// <summary>
///PosService 的摘要说明
/// </summary>
[WebService(Namespace = "http://webservice.example/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.ComponentModel.ToolboxItem(false)]
public partial class PosService : System.Web.Services.WebService
{
    #region 会员余额
    /// <summary>
    /// 会员优惠券余额
    /// </summary>
    /// <param name="cardid"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public decimal GetResidualAmtByVip(string cardid)
    {
        // A new business object is made on every call, so no request sees state left by another.
        // Most methods below repeat this create, call and rethrow shape, with only the business
        // method and its arguments changing.
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The decimal comes straight from the business layer. This method applies no check,
            // rounding or conversion, so the client receives exactly what the business method
            // computed for cardid.
            return bll.GetResidualAmtByVip(cardid);
        }
        catch (Exception ex)
        {
            // The exception is not handled here. ASP.NET turns it into a SOAP fault for the
            // client, and nothing is written to the error log on this path.
            throw ex;
        }
        finally
        {
            bll = null;
        }
    }
    #endregion

    #region 获取库存
    /// <summary>
    /// <para>Role：SPWMS</para>
    /// <para>描述：获取门店存余数量(WMS PTService使用) </para>
    /// </summary>
    /// <param name="branchNo">机构</param>
    /// <param name="itemNo">商品编码</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.ITEM)]
    public string GetItemStockQtyWithGeneral(string branchNo, string itemNo)
    {
        return string.Empty;
    }

    /// <summary>
    /// 【SPWMS】（自营）包含组合商品
    /// </summary>
    /// <param name="branchNo">机构</param>
    /// <param name="itemNo">商品编码</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.ITEM)]
    public string GetItemStockQtyWithGeneralComb(string branchNo, string itemNo)
    {
        return string.Empty;
    }

    /// <summary>
    /// 【SPWMS】（自营）-- 查询转档商品的库存
    /// </summary>
    /// <param name="branchNo">机构</param>
    /// <param name="itemNo">商品编码</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel.ITEM)]
    public string GetItemStockQtyWithGeneralTurnGoodPart(string branchNo, string itemNo)
    {
        return string.Empty;
    }


    /// <summary>
    /// <para>Role：SPStore</para>
    /// <para>描述：查询指定机构门店产品存余 </para>
    /// </summary>
    /// <param name="branchNo">机构</param>
    /// <param name="itemNo">商品编码</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.ITEM)]
    public decimal GetItemStockQty(string branchNo, string itemNo)
    {
        // This method and GetItemBarcodeStockQty both return a decimal stock quantity, but they
        // fail differently. Here a failure reaches the client as a fault. The barcode variant logs
        // the failure and returns 0.
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.GetItemStockQty(branchNo, itemNo);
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
    /// <para>Message：查询指定机构门店产品存余 </para>
    /// </summary>
    /// <param name="branchNo">机构</param>
    /// <param name="itemNo">商品编码</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.ITEM)]
    public decimal GetItemBarcodeStockQty(string branchNo, string itemNo, string barcode)
    {
        // ExecuteMethod runs the lambda on its own business object. If the call throws, the
        // exception is written to the daily log and the client receives 0 rather than a SOAP
        // fault.
        return ExecuteMethod(p => p.GetItemBarcodeStockQty(branchNo, itemNo, barcode), 0);
    }

    /// <summary>
    ///<para>Message：查询指定条码产品存余 - 转档点线面是（经纬）一起存储</para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.ITEM)]
    public string GetItemBarcodeRealStockQtyWithTurnGoodPart(string branchNo, string itemNo, string barcode)
    {
        return string.Empty;
    }

    /// <summary>
    /// <para>Role：SPWMS</para>
    /// <para>查询指定机构门店产品存余</para>
    /// </summary>
    /// <param name="branchNo">机构</param>
    /// <param name="itemNo">商品编码</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.ITEM)]
    public string GetItemBarcodeRealStockQty(string branchNo, string itemNo, string barcode)
    {
        return string.Empty;
    }

    private JalviNo.CalteNo.Common.ExecuteResult ConvertStockQtyToExecuteResult(Dictionary<string, decimal> dic)
    {
        List<t_im_branch_stock> stockList = new List<t_im_branch_stock>();
        if (dic != null && dic.Count > 0)
        {
            foreach (var item in dic)
            {
                stockList.Add(new t_im_branch_stock()
                {
                    item_no = item.Key,
                    stock_qty = item.Value
                });
            }
        }
        JalviNo.CalteNo.Common.ExecuteResult result = JalviNo.CalteNo.Common.ExecuteResult.Excute(true).SetData(stockList);
        return result;
    }

    /// <summary>
    /// <para>Role：SPWMS；SPStore；Pos</para>
    /// <para>描述：获取自然日销量 </para>
    /// </summary>
    /// <param name="branchNo">机构</param>
    /// <param name="itemNo">商品编码</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.ITEM)]
    public decimal GetItemDaysum(string branchNo, string itemNo)
    {
        // This is a plain pass-through. branchNo and itemNo travel unchanged to the business
        // method, and its decimal comes back unchanged.
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.GetItemDaysum(branchNo, itemNo);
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

    #region 会员
    #region 会员相关
    /// <summary>
    /// 【SPWMS】检查会员是否存在 
    /// </summary>
    /// <param name="cardNo">会员卡号</param>
    /// <param name="isSav">当前是否开启储值功能</param>
    /// <returns>1：成功</returns>
    /// <returns>2：失败-不存在</returns>
    /// <returns>3：失败-会员非可用状态</returns>
    /// <returns>4：失败-禁止储值功能并且会员为储值会员</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public int CheckVipExistByCardNo(string cardNo, bool isSav)
    {
        // isSav is forwarded unchanged, and the business layer decides how it affects the status
        // code. This method adds no interpretation of the returned int, so any new code the
        // business layer introduces reaches the client as is.
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.CheckVipExistByCardNo(cardNo, isSav);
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
    /// 【SPWMS】检查会员是否存在 
    /// </summary>
    /// <param name="strInput">会员卡号</param>
    /// <param name="isSav">当前是否开启储值功能</param>
    /// <returns>1：成功</returns>
    /// <returns>2：失败-不存在</returns>
    /// <returns>3：失败-会员非可用状态</returns>
    /// <returns>4：失败-禁止储值功能并且会员为储值会员</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public int CheckVipExistByOther(string strInput, bool isSav)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // This has the same shape and return contract as CheckVipExistByCardNo. It differs
            // only in the business method it calls, which receives strInput and isSav.
            return bll.CheckVipExistByOther(strInput, isSav);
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
    /// 获取会员ID
    /// </summary>
    /// <param name="strInput">会员卡号, 会员手机号, 会员微信号, 会员证件号(取第一個查询结果)</param>
    /// <returns>卡号</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public string GetVipIDByOther(string strInput, bool isSav)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The identifier string is returned without a null or empty check. When several
            // members match strInput, the business layer decides which one comes back.
            return bll.GetVipIDByOther(strInput, isSav);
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
    /// <para>Role：SPWMS</para>
    /// <para>根据卡号获取会员信息 </para>
    /// </summary>
    /// <param name="cardNo">卡号</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public DataTable GetVipListByCardNo(string cardNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // dt is used without a null check. If the business layer returns null, setting
            // TableName throws NullReferenceException, and the client sees a fault.
            DataTable dt = bll.GetVipListByCardNo(cardNo);
            // The XML serializer behind ASMX refuses a DataTable whose TableName is empty. Every
            // DataTable-returning method therefore names its table before returning, and clients
            // find the table under that name in the response.
            dt.TableName = "GetVipListByCardNo";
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
    /// <para>Role：SPWMS</para>
    /// <para>根据卡号(手机号，EID，微信号，证件号)获取会员信息 </para>
    /// </summary>
    /// <param name="strInput">卡号</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public DataTable GetVipListByOther(string strInput, bool isSav)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            DataTable dt = bll.GetVipListByOther(strInput, isSav);
            // The table takes the method's own name, so a client can tell this result apart from
            // the card-number lookup's GetVipListByCardNo table.
            dt.TableName = "GetVipListByOther";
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
    /// <para>Role：SPWMS</para>
    /// <para>根据会员类型获取会员类型信息 </para>
    /// </summary>
    /// <param name="strNo">strNo</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public DataTable GetVipTypeInfo(string strNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            DataTable dt = bll.GetVipTypeInfo(strNo);
            // As above, the name must be set before serialization. strNo is handed to the business
            // layer untouched.
            dt.TableName = "GetVipTypeInfo";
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
    /// <para>Role：SPPOS</para>
    /// <para>作废会员卡并且生成新会员卡 </para>
    /// </summary>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public bool UpdateVipInfo(string cardId, string cardNo, string cardType, decimal remainAcc, decimal decNum, string branchNo, string operId, string memo, string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The bool from the business layer is returned unchanged. A false result reaches the
            // client as false, and only an exception becomes a fault.
            return bll.UpdateVipInfo(cardId, cardNo, cardType, remainAcc, decNum, branchNo, operId, memo, flowNo);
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

    /// <summary>
    /// <para>Role：SPPOS</para>
    /// <para>获取指定小票的支付金额 </para>
    /// </summary>
    /// <param name="branchNo">机构</param>
    /// <param name="flowNo">小票号</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public decimal GetBillSaleAmt(string branchNo, string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // branchNo and flowNo together select the ticket whose amount the business layer
            // returns. No validation of either value happens here.
            return bll.GetBillSaleAmt(branchNo, flowNo);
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
    /// <para>Role：SPPOS</para>
    /// <para>获取输入小票号的前一个或后一个小票号</para>
    /// <para>历史寄存上一笔、下一笔使用</para>
    /// </summary>
    /// <param name="bMaxOrMin">是否获取最大值、最小值</param>
    /// <param name="flowNo">当前开单单号</param>
    /// <returns>10位输入小票号加6位返回小票后小票号，或者6位返回小票后小票号</returns>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public string GetHistoryFlowNo(bool bMaxOrMin, string branchNo, string posId, string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // bMaxOrMin is forwarded to the business layer, which decides the direction of the
            // search. The string it builds, in whatever length it chooses, is passed back
            // untouched.
            return bll.GetHistoryFlowNo(bMaxOrMin, branchNo, posId, flowNo);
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
    /// <para>Role：SPPOS</para>
    /// <para>获取输入小票号的前一个或后一个小票号</para>
    /// <para>历史寄存上一笔、下一笔使用</para>
    /// </summary>
    /// <param name="bMaxOrMin">是否获取最大值、最小值</param>
    /// <param name="flowNo">当前开单单号</param>
    /// <returns>10位输入小票号加6位返回小票后小票号，或者6位返回小票后小票号</returns>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public string GetHistoryFlowNoOrMobile(bool bMaxOrMin, string branchNo, string posId, string flowNo, string mobile)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // This calls the overload of the same business method that also takes mobile. Apart
            // from that extra argument, this web method and GetHistoryFlowNo send identical
            // values.
            return bll.GetHistoryFlowNo(bMaxOrMin, branchNo, posId, flowNo, mobile);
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

    #region 会员消费相关
    /// <summary>
    /// <para>Role：SPPOS</para>
    /// <para>储值卡余额增加 </para>
    /// </summary>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP | TraceLevel.PAY)]
    public decimal SavCardPlusAmt(string branchNo, bool isManageByArea, string cardId, string cardNo, string password,
      decimal payAmt, bool bPayNeedPass, string flowNO, string cashierNo, bool bIsStudy, string PayCardNum, DataTable dtTendVipInfo, ref string mess)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The argument order differs from this method's signature: dtTendVipInfo is passed
            // before PayCardNum, matching the business method. mess is bound as an out argument,
            // so the business layer overwrites the text the client sent, and the new text travels
            // back through the ref parameter.
            return bll.SavCardPlusAmt(branchNo, isManageByArea, cardId, cardNo, password, payAmt, bPayNeedPass, flowNO, cashierNo, bIsStudy, dtTendVipInfo, PayCardNum, out mess);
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
    /// <para>Role：WMS</para>
    /// <para>扣储值(加减)</para>
    /// </summary>
    /// <param name="ds">DataSet</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel.VIP | TraceLevel.PAY)]
    public decimal SavCardPlusAmt2(string branchNo, bool isManageByArea, string cardId, string cardNo, string password,
      decimal payAmt, bool bPayNeedPass, string flowNO, string cashierNo, bool bIsStudy, string PayCardNum, DataSet ds, ref string mess)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The business method returns a result object, and only its Data decimal is unwrapped
            // here. The whole DataSet ds takes the place of the single coupon table used by
            // SavCardPlusAmt.
            return bll.SavCardPlusAmt2(branchNo, isManageByArea, cardId, cardNo, password, payAmt, bPayNeedPass, flowNO, cashierNo, bIsStudy, ds, PayCardNum).Data;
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
    /// 获取消费流水号
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.VIP | TraceLevel.PAY)]
    public string LastFlowNoWithVipPLUSSale(string cardId)
    {
        // null is the fallback. If the lookup throws, the error is logged and the client receives
        // a null string instead of a SOAP fault.
        return ExecuteMethod(p => p.LastFlowNoWithVipPLUSSale(cardId), null) ;
    }

    /// <summary>
    /// <para>Role：WMS</para>
    /// <para>储值卡 储值 </para>
    /// </summary>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel.VIP | TraceLevel.PAY)]
    public decimal SavCardAddAmt(string branchNo, bool isManageByArea, string cardId, string cardNo, decimal addAmt, string flowNO,
      string cashierN0, int oriPayNum, bool bIsStudy, string payCardNum, DataTable dtTendVipInfo, ref string mess)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.SavCardAddAmt(branchNo, isManageByArea, cardId, cardNo, addAmt, flowNO, cashierN0, oriPayNum, bIsStudy, payCardNum, dtTendVipInfo, out mess);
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
    /// <para>Role：WMS</para>
    /// <para>储值卡 储值 </para>
    /// </summary>
    /// <param name="ds">DataSet</param>
    /// <returns>1：成功 -1：失败</returns>
    [WebMethod]
    [Trace(TraceLevel.VIP | TraceLevel.PAY)]
    public decimal SavCardAddAmt2(string branchNo, bool isManageByArea, string cardId, string cardNo, decimal addAmt, string flowNO,
      string cashierN0, int oriPayNum, bool bIsStudy, string payCardNum, DataSet ds, ref string mess)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return 0;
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
    /// <para>Role：SPPOS</para>
    /// <para>独立的支付方式检查 </para>
    /// </summary>
    /// <returns>1：成功</returns>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public bool CheckSavPay(string flowNO, string payList, decimal payAmt)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // payList is handed over as a single string, and any splitting or parsing of it
            // happens in the business layer. The bool result is returned unchanged.
            return bll.CheckSavPay(flowNO, payList, payAmt);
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
    /// <para>Role：SPPOS</para>
    /// <para>储值卡 储值 </para>
    /// </summary>
    /// <returns>1：成功 0：失败</returns>    
    [WebMethod]
    [Trace(TraceLevel.VIP | TraceLevel.PAY)]
    public decimal SavCardRerutnAddAmt(string branchNo, bool isManageByArea, string cardId, string cardNo, decimal addAmt, string flowNO,
      string cashierN0, bool bIsStudy, string payCardNum, DataTable dtTendVipInfo, ref string mess)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // As in SavCardPlusAmt, dtTendVipInfo is moved ahead of payCardNum in the call and
            // mess is filled through out. The decimal returned is the Data of the business result.
            return bll.SavCardRerutnAddAmt(branchNo, isManageByArea, cardId, cardNo, addAmt, flowNO, cashierN0, bIsStudy, dtTendVipInfo, payCardNum, out mess).Data;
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
    /// <para>Role：SPPOS</para>
    /// <para>储值卡 储值 </para>
    /// </summary>
    /// <returns>1：成功 0：失败</returns>    
    [WebMethod]
    [Trace(TraceLevel.VIP | TraceLevel.PAY)]
    public decimal SavCardRerutnAddAmt2(string branchNo, bool isManageByArea, string cardId, string cardNo, decimal addAmt, string flowNO, string cashierN0,
        bool bIsStudy, string payCardNum, DataSet ds, ref string mess)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Here mess is passed by ref rather than out, so the business layer can read the
            // client's text as well as replace it. ds stands in for the dtTendVipInfo table of
            // SavCardRerutnAddAmt.
            return bll.SavCardRerutnAddAmt2(branchNo, isManageByArea, cardId, cardNo, addAmt, flowNO, cashierN0, bIsStudy, ds, payCardNum, ref mess).Data;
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
    /// <para>Role：SPPOS</para>
    /// <para>会员当前消费额  </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public decimal GetVipCurConsumeAcc(DataSet dataset, bool isStore)
    {
        PosServiceBll bll = new PosServiceBll();
        // str is set before the try because the finally block reads it on every path. If the
        // business call throws before assigning its out parameter, str is still empty and nothing
        // extra is logged.
        string str = string.Empty;
        try
        {
            // The DataSet must hold at least two tables, since the first and second are passed
            // separately. A set with fewer tables throws IndexOutOfRangeException and a null set
            // throws NullReferenceException; both are logged by the catch and rethrown.
            return bll.GetVipCurConsumeAcc(dataset.Tables[0], dataset.Tables[1], isStore, out str);
        }
        catch (Exception ex)
        {
            // Only the message text is logged here, not the stack trace, and the exception still
            // goes on to the client as a fault.
            SaveErrorLog(ex.Message);
            throw ex;
        }
        finally
        {
            // This runs on both success and failure. Any diagnostic text the business layer placed
            // in str is appended to the daily log. On the failure path this entry comes after the
            // exception message written by the catch.
            if (!string.IsNullOrEmpty(str))
            {
                SaveErrorLog(str);
            }
            bll = null;
        }
    }

    /// <summary>
    /// <para>Role：SPPOS</para>
    /// <para>获取会员最近一次收款价  </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.VIP)]
    public decimal GetLastVipPrice(string item_no, string vip_no)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Both codes are trimmed before the lookup, so spaces the client adds around them
            // don't change the match. A null item_no or vip_no throws NullReferenceException here
            // before the business layer is reached. The business method name starts with a
            // lowercase g.
            return bll.getLastVipPrice(item_no.ToString().Trim(), vip_no.ToString().Trim());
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
    /// <para>Role：SPPOS</para>
    /// <para>判断输入的购物券单号是否存在</para>
    /// </summary>
    /// <param name="sheetNO">单号</param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public bool IsTendSheetNO(string sheetNO)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The bool from the business layer is returned directly. Whether a blank sheetNO
            // counts as existing is decided there.
            return bll.IsTendSheetNO(sheetNO);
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
    /// <para>Role：SPPOS</para>
    /// <para>根据不同的会员判断输入的购物券单号是否存在</para>
    /// </summary>
    /// <param name="sheetNO">单号</param>
    /// <param name="cardID">CardID</param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public bool IsTendVipSheetNO(string sheetNO, string cardID)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // This is the member-specific form of IsTendSheetNO: cardID is passed along with the
            // sheet number, and the bool result is returned unchanged.
            return bll.IsTendVipSheetNO(sheetNO, cardID);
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
    /// <para>Role：SPPOS</para>
    /// <para>退卷操作  </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public bool ReturnTend(string branchNo, string flowNo, string cashierNo, string saleMan, string cardId, string cardNo, DataTable dtTendVipInfo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The coupon table travels with the ticket, cashier, salesman and card identifiers in
            // a single call. The business layer does all the work, and only its bool is returned.
            return bll.ReturnTend(branchNo, flowNo, cashierNo, saleMan, cardId, cardNo, dtTendVipInfo);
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
    /// <para>Role: PosPlusSvr</para>
    /// <para>获取发劵单信息</para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetSaleTendItem(string card_id)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // As in the other unguarded lookups, a null table from the business layer fails at the
            // TableName assignment and reaches the client as a fault.
            DataTable dt = bll.GetSaleTendItem(card_id);
            dt.TableName = "GetSaleTendItem";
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
#endregion

    /// <summary>
    /// <para>Role：TRP</para>
    /// <para>获取开单单号</para>
    /// </summary>
    /// <param name="rdm_no">rdm_no</param>
    /// <param name="bf">bf</param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public string GetFlowNo(string rdm_no, bool bf)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // bf is forwarded as is, and the business layer decides how it changes the number
            // generated from rdm_no.
            return bll.GetFlowNo(rdm_no, bf);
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
    /// 根据VoucherNo获取小票号
    /// </summary>
    /// <param name="voucherNo"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public string GetFlowNoByVoucherNo(string voucherNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // This is a plain lookup. The ticket number string the business layer finds for
            // voucherNo is returned without checks.
            return bll.GetFlowNoByVoucherNo(voucherNo);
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
    /// It saves the rows of dt through the business layer and returns its bool result. The table's
    /// expected columns are defined by the business method, not here.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public bool SaveFJYBill(DataTable dt)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.SaveFJYBill(dt);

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

    #region 包包
    /// <summary>
    /// <para>Role：SPPOS</para>
    /// <para>保存包领用退单信息  </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.ITEM)]
    public DataTable SavePosLuggage(DataSet ds, bool isJC, string returnflow, string reasonNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The DataSet and the three extra values go through unchanged. The DataTable that
            // comes back is the business layer's own object, returned without renaming.
            return bll.SavePosLuggage(ds, isJC, returnflow, reasonNo);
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
    /// <para>Role：SPPOS</para>
    /// <para>获取包领用退单信息  </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.ITEM)]
    public DataTable GetPosLuggageJTHByFlowNo(string flow_no)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            DataTable dt = bll.GetPosLuggageJTHByFlowNo(flow_no);
            // The table is named GetPosLuggageByFlowNo, without the JTH found in the method name.
            // Clients that look up the table by name must use this spelling.
            dt.TableName = "GetPosLuggageByFlowNo";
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
    #endregion


    #region 订单
    /// <summary>
    /// <para>Role：SPPOS</para>
    /// <para>保存订单 </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.ITEM)]
    public bool SavePosCusOrder(DataSet ds)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The whole order DataSet is passed to the business layer in one call, and its bool
            // result is returned unchanged.
            return bll.SavePosCusOrder(ds);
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
    /// <para>Role：SPPOS</para>
    /// <para>保存订单收款 </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public bool SavePosCusAmt(DataSet ds)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // This is the payment counterpart of SavePosCusOrder. It has the same DataSet-in,
            // bool-out shape and does no processing here.
            return bll.SavePosCusAmt(ds);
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
    /// <para>Role：SPPOS</para>
    /// <para>获取订单信息 </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.ITEM)]
    public DataTable GetPosCusOrder(string flow_no, string branchNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The table is returned exactly as the business layer built it. No null guard or
            // renaming happens in this method.
            return bll.GetPosCusOrder(flow_no, branchNo);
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
    /// <para>Role：SPPOS</para>
    /// <para>保存订单退货 </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public bool ReturnPosCusOrder(string newFlowNo, string oldFlowNo, string branchNo, string operId, string counterNo, string saleMan, decimal orderAmt, string checkdata)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Both ticket numbers and orderAmt go straight to the business layer. Only an
            // exception, not a false result, becomes a fault.
            return bll.ReturnPosCusOrder(newFlowNo, oldFlowNo, branchNo, operId, counterNo, saleMan, orderAmt, checkdata);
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
    /// <para>Role：SPPOS</para>
    /// <para>保存订单退货 </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.PAY)]
    public bool ReturnPosCusOrderWithPayWay(string newFlowNo, string oldFlowNo, string branchNo, string operId, string counterNo, string saleMan, decimal orderAmt, ref string payWay, string payCard, string checkdata)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // payWay is passed by ref, so the business layer can replace it, and the new value
            // returns to the client alongside the bool result.
            return bll.ReturnPosCusOrderWithPayWay(newFlowNo, oldFlowNo, branchNo, operId, counterNo, saleMan, orderAmt, ref payWay, payCard, checkdata);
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
    /// <para>Role：SPPOS</para>
    /// <para>修改客订单Send_Qty </para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.ITEM)]
    public bool UpdateCusOrder(string newFlowNo, string oldFlowNo, DateTime outDate)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // outDate arrives as a DateTime deserialized from the SOAP request and is forwarded
            // without conversion.
            return bll.UpdateCusOrder(newFlowNo, oldFlowNo, outDate);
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
    #endregion 订单

    /// <summary>
    /// 判断商品SN号是否存在
    /// </summary>
    /// <param name="itemNo"></param>
    /// <param name="itemSn"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.ITEM)]
    public bool IsExistItemSn(string itemNo, string itemSn)
    {
        PosServiceBll bll = new PosServiceBll();
        // Only IsSuccess of the Result<bool> reaches the client, and any other content of the
        // result is dropped. There is no try block, so an exception still becomes a fault.
        JalviNo.CalteNo.Application.Core.Result<bool> result= bll.IsExistItemSn(itemNo, itemSn);
        return result.IsSuccess;
    }

    /// <summary>
    /// 判断商品SN退货时是否存在本开单中
    /// </summary>
    /// <param name="itemNo"></param>
    /// <param name="itemSn"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.ITEM)]
    public bool IsExistItemSnForReturn(string itemNo, string itemSn,string returnSrcFlowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        // returnSrcFlowNo is the only addition to the IsExistItemSn call, and again only the
        // IsSuccess flag is returned.
        JalviNo.CalteNo.Application.Core.Result<bool> result = bll.IsExistItemSnForReturn(itemNo, itemSn, returnSrcFlowNo);
        return result.IsSuccess;
    }


    #region 会员新方法
    /// <summary>
    /// <para>Message：获取当前会员的优惠券信息</para>
    /// <para>卡送POS1.06新增</para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetTendVipInfo(string cardId)
    {
        PosServiceBll bll = new PosServiceBll();
        // This always passes an empty string as the second argument. GetTendVipInfoOfSearch
        // instead hands its condition to a separate business method.
        DataTable dt = bll.GetTendVipInfo(cardId, "");
        // This table name is shared by GetTendVipInfo, GetTendVipInfoOfSearch and
        // GetAllTendVipInfo, so a client can read any of their results under the same table name.
        dt.TableName = "t_rm_tend_vip_info";
        return dt;
    }

    /// <summary>
    /// <para>Message：获取当前会员的优惠券信息根据大神发劵</para>
    /// <para>卡送POS1.08新增</para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetTendVipInfoOfSearch(string cardId, string condition)
    {
        PosServiceBll bll = new PosServiceBll();
        // condition is forwarded verbatim, and how it narrows the coupons is decided in the
        // business layer.
        DataTable dt = bll.GetTendVipInfoOfSearch(cardId, condition);
        dt.TableName = "t_rm_tend_vip_info";
        return dt;
    }

    /// <summary>
    /// <para>Message：获取当前会员的优惠券信息</para>
    /// <para>卡送POS1.06新增</para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetAllTendVipInfo(string cardId)
    {
        PosServiceBll bll = new PosServiceBll();
        // This takes only cardId. The table is renamed to t_rm_tend_vip_info like the other coupon
        // lookups.
        DataTable dt = bll.GetAllTendVipInfo(cardId);
        dt.TableName = "t_rm_tend_vip_info";
        return dt;
    }

    /// <summary>
    /// <para>Message：获取当前会员的优惠券信息</para>
    /// <para>卡送POS1.06新增</para>
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetAllTendItemInfo(string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        // flowNo selects the ticket, and the result is named after this method rather than the
        // coupon table.
        DataTable dt = bll.GetAllTendItemInfo(flowNo);
        dt.TableName = "GetAllTendItemInfo";
        return dt;
    }

    /// <summary>
    /// <para>Role：SPPOS_Vip</para>
    /// <para>根据会员编号获取会员身体检查信息</para>
    /// <para>卡送POS1.07新增</para> 
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns>返回的Table名称为GetListVipHealthInfo</returns>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetListVipHealthInfo(string cardId)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            DataTable dt = bll.GetListVipHealthInfo(cardId);
            // A null from the business layer is replaced with an empty table, so a name can still
            // be set. The client then gets an empty, serializable table instead of a fault.
            if (dt == null)
            {
                dt = new DataTable();
            }
            dt.TableName = "GetListVipHealthInfo";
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
    /// <para>Role：SPPOS</para>
    /// <para>根据按卡号模糊获取会员基本信息</para>
    /// <para>卡送POS1.07新增</para> 
    /// </summary>
    /// <param name="cardNo"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetListVipCard(string cardNo, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange, bool isAll = false)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // All eight values pass through unchanged, and the business layer decides how IsLike
            // and likeRange affect the card-number match. isAll has a default of false in the
            // signature.
            DataTable dt = bll.GetListVipCard(cardNo, isManageByArea, vipFlag, vipAccDctType, branchNo, IsLike, likeRange, isAll);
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
    /// <para>Role：SPPOS</para>
    /// <para>根据会员id精确获取会员基本信息</para>
    /// <para>卡送POS1.07新增</para> 
    /// </summary>
    /// <param name="cardNo"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetListVipCardAlone(string cardNo, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange, bool isAll = false)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // This takes the same arguments as GetListVipCard but calls the business layer's Alone
            // variant, and it names the table after this method.
            DataTable dt = bll.GetListVipCardAlone(cardNo, isManageByArea, vipFlag, vipAccDctType, branchNo, IsLike, likeRange, isAll);
            if (dt == null)
            {
                dt = new DataTable();
            }
            dt.TableName = "GetListVipCardAlone";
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
    /// <para>Role：SP PosPlusSvr</para>
    /// <para>根据会员Card_id获取会员基本信息,以及是否在红名单里</para>
    /// <para>卡送POS1.08新增</para> 
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetSingleVipCard(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Same null guard and naming as the list lookups. Here the business layer is asked for
            // a single member by cardId.
            DataTable dt = bll.GetSingleVipCard(cardId, isManageByArea, vipFlag, vipAccDctType, branchNo);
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
    /// <para>Role：SPPOS</para>
    /// <para>根据会员类型获取会员类型三大分类的折扣</para>
    /// <para>PosPlus1.08新增</para> 
    /// </summary>
    /// <param name="vipType"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel.VIP)]
    public DataTable GetVipTypeClsDiscount(string vipType)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // vipType is the only input. An empty or unknown type that yields null still returns a
            // named empty table.
            DataTable dt = bll.GetVipTypeClsDiscount(vipType);
            if (dt == null)
            {
                dt = new DataTable();
            }
            dt.TableName = "GetVipTypeClsDiscount";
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

    #endregion
    #endregion
    /// <summary>
    /// 执行业务方法: runs one call on a new PosServiceBll; an error is written to the day's log and the caller gets
    /// defaultValue.
    /// </summary>
    private T ExecuteMethod<T>(Func<PosServiceBll, T> exec, T defaultValue = default(T))
    {
        // Each invocation gets its own business object, so the delegate never works on state left
        // by another request.
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // exec receives the business object and produces the method's value. Callers pass a
            // lambda such as p => p.LastFlowNoWithVipPLUSSale(cardId).
            return exec(bll);
        }
        catch (Exception ex)
        {
            // ex.ToString() logs the exception type, message and stack trace, which is more than
            // the ex.Message that GetVipCurConsumeAcc writes.
            SaveErrorLog(ex.ToString());
            // The exception is swallowed and the caller gets defaultValue: 0 for
            // GetItemBarcodeStockQty or null for LastFlowNoWithVipPLUSSale. No SOAP fault is
            // raised.
            return defaultValue;
        }
    }

    /// <summary>
    /// 错误日志: appends the message to ~/Log/PosService/PosService{yyyy-MM-dd}.txt.
    /// </summary>
    private void SaveErrorLog(string msg)
    {
        // Server.MapPath turns the application-relative folder into a physical path under the site
        // root. It relies on the current HTTP context.
        string path = Server.MapPath("~/Log/PosService/");
        if (!System.IO.Directory.Exists(path))
        {
            // CreateDirectory also creates missing parent folders, so a missing Log folder is
            // created as well. Calling it for an existing folder does nothing.
            System.IO.Directory.CreateDirectory(path);
        }
        // There is one file per local calendar day. The name is PosService followed by the
        // yyyy-MM-dd form of DateTime.Now, so every error of a day goes into the same file and a
        // new file starts after midnight.
        string file = System.IO.Path.Combine(path, string.Format("PosService{0}.txt", DateTime.Now.ToString("yyyy-MM-dd")));
        // Each entry is one line prefixed with the local time; a message logged at 14:05:09
        // becomes "14:05:09 message". AppendAllText creates the file on first use. DateTime.Now is
        // read again here, so an entry written just after midnight can carry the new day's time in
        // the previous day's file.
        System.IO.File.AppendAllText(file, DateTime.Now.ToString("HH:mm:ss ") + msg + Environment.NewLine);
    }
}
