/*
 * Exposes a set of ASMX web methods for point-of-sale clients, covering several areas: stock
 * sheets (saving and approving), price lookups, member card and sale-flow queries, tax tickets,
 * appointments, online prizes and lottery, special stored-value records, and item names. Each
 * method builds a fresh business object for its own call (PosServiceBll, PosTaxTicketBll,
 * VipAppointmentBll or RMVipInfoBll), forwards its arguments and returns that object's result, so
 * the shown methods keep no state between calls. DataTable results are usually given a TableName
 * before they leave, because the service serializes them as XML. Errors follow two patterns: most
 * methods rethrow, so the client sees a SOAP fault, while the prize, draw and lottery-history
 * methods log ex.Message and return null or false.
 */
using EVMETOR.ISHOP4.WEBSERVICE;
using JalviNo.CalteNo.Application.Bas;
using JalviNo.CalteNo.Application.Rpt;
using JalviNo.CalteNo.Application.Vip;
using JalviNo.CalteNo.Entity;
using EVMETOR.ISHOP4.WEBSERVICE.BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using Newtonsoft.Json;
using JalviNo.CalteNo.Application.WeiXin;

/// <summary>
/// PosService 的摘要说明
/// </summary>
public partial class PosService : System.Web.Services.WebService
{
    /// <summary>
    /// 保存调拨申请单,返回值为是否成功(true:保存成功,false:保存失败),message 为申请单号
    /// </summary>
    /// <param name="branchNo"></param>
    /// <param name="wareHouse"></param>
    /// <param name="orderMan"></param>
    /// <param name="operId"></param>
    /// <param name="loginBranchNo"></param>
    /// <param name="memo"></param>
    /// <param name="details"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool SaveDiSheet(string branchNo, string wareHouse, string orderMan, string operId, string loginBranchNo, string memo, DataTable details, out string message)
    {
        // A new PosServiceBll is built for every request, so nothing carries over between saves;
        // whether the sheet is stored and what goes into message is decided by SaveDiSheet in that
        // layer, and its bool is returned unchanged.
        PosServiceBll bll = new PosServiceBll();
        return bll.SaveDiSheet(branchNo, wareHouse, orderMan, operId, loginBranchNo, memo, details, out message);
    }

    /// <summary>
    /// 审核调拨申请单,返回值为是否审核成功(true:成功,false:失败)
    /// </summary>
    /// <param name="sheetNo"></param>
    /// <param name="operId"></param>
    /// <param name="branchNo"></param>
    /// <param name="memo"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool ApproveDiSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
    {
        // The approval goes straight to the business layer, keyed by sheetNo; there is no
        // exception handling here, so anything thrown reaches the client as a SOAP fault.
        PosServiceBll bll = new PosServiceBll();
        return bll.ApproveDiSheet(sheetNo, operId, branchNo, memo, out message);
    }

    /// <summary>
    /// 保存单据,返回值为是否成功
    /// </summary>
    /// <param name="checkNo"></param>
    /// <param name="branchNo"></param>
    /// <param name="operRange"></param>
    /// <param name="checkCls"></param>
    /// <param name="operId">操作员</param>
    /// <param name="loginBranchNo">当前门店</param>
    /// <param name="memo">备注</param>
    /// <param name="details">单据明细</param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool SaveCRSheet(string checkNo, string branchNo, string operRange, string checkCls, string operId, string loginBranchNo, string memo, DataTable details, out string message)
    {
        // Same pass-through shape as SaveDiSheet: all eight inputs, including the details table,
        // go to the business layer in the same order, and its bool and message come back as they
        // are.
        PosServiceBll bll = new PosServiceBll();
        return bll.SaveCRSheet(checkNo, branchNo, operRange, checkCls, operId, loginBranchNo, memo, details, out message);
    }

    /// <summary>
    /// 获取老的吊牌价
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="items">包含货号</param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public DataTable GetPrice(DataTable condition, DataTable items)
    {
        // The condition and items tables go through untouched; whatever table the business layer
        // returns, null included, reaches the client, and no TableName is set here.
        PosServiceBll bll = new PosServiceBll();
        return bll.GetPrice(condition, items);
    }

    /// <summary>
    /// 保存出库申请单,返回值是否成功,message返回单据号
    /// </summary>
    /// <param name="branchNo"></param>
    /// <param name="dbNo"></param>
    /// <param name="orderMan"></param>
    /// <param name="operId"></param>
    /// <param name="reasonNo"></param>
    /// <param name="loginBranchNo"></param>
    /// <param name="memo"></param>
    /// <param name="details"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool SaveJOSheet(string branchNo, string dbNo, string orderMan, string operId, string reasonNo, string loginBranchNo, string memo, DataTable details, out string message)
    {
        // dbNo and reasonNo are forwarded in the position the business method expects; the bool
        // says whether the save succeeded and message carries that layer's result text.
        PosServiceBll bll = new PosServiceBll();
        return bll.SaveJOSheet(branchNo, dbNo, orderMan, operId, reasonNo, loginBranchNo, memo, details, out message);
    }

    /// <summary>
    /// 审核出库申请单,返回值为是否成功
    /// </summary>
    /// <param name="sheetNo"></param>
    /// <param name="operId"></param>
    /// <param name="branchNo"></param>
    /// <param name="memo"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool ApproveJoSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
    {
        // Follows the same shape as ApproveDiSheet: the sheet is identified by sheetNo alone, and
        // operId, branchNo and memo travel with it.
        PosServiceBll bll = new PosServiceBll();
        return bll.ApproveJoSheet(sheetNo, operId, branchNo, memo, out message);
    }

    /// <summary>
    /// 获取成本价
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public DataTable GetCostPrice(DataTable condition, DataTable items)
    {
        // Takes the same two-table signature as GetPrice and GetWsPrice and returns the business
        // layer's table without renaming it.
        PosServiceBll bll = new PosServiceBll();
        return bll.GetCostPrice(condition, items);
    }

    /// <summary>
    /// 新进仓单
    /// </summary>
    /// <param name="operId"></param>
    /// <param name="currentBranchNo"></param>
    /// <param name="supplierNo"></param>
    /// <param name="supplierSaleWay"></param>
    /// <param name="wareHouse"></param>
    /// <param name="buyer"></param>
    /// <param name="memo"></param>
    /// <param name="expirationOfPay"></param>
    /// <param name="details"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool SaveSOSheet(string operId, string currentBranchNo, string supplierNo, string supplierSaleWay, string wareHouse, string buyer, string memo, DateTime expirationOfPay, DataTable details, ref string message)
    {
        // message is declared ref here but the business call fills it as an out argument, so
        // whatever text the client sent in is always replaced before the response.
        PosServiceBll bll = new PosServiceBll();
        // The business layer sets message (the sheet number, or why it was refused), and the value
        // is sent back through the ref parameter.
        return bll.SaveSOSheet(operId, currentBranchNo, supplierNo, wareHouse, buyer, memo, expirationOfPay, details, out message);
    }

    /// <summary>
    /// 进仓单审核
    /// </summary>
    /// <param name="sheetNo"></param>
    /// <param name="operId"></param>
    /// <param name="branchNo"></param>
    /// <param name="memo"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sheet)]
    public bool ApproveSOSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
    {
        // Inbound approval uses the same sheetNo, operId, branchNo and memo shape as the other
        // Approve methods and returns that layer's verdict and message.
        PosServiceBll bll = new PosServiceBll();
        return bll.ApproveSOSheet(sheetNo, operId, branchNo, memo, out message);
    }

    /// <summary>
    /// 取批发价
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public DataTable GetWsPrice(DataTable condition, DataTable items)
    {
        // Traced under TraceLevel.ITEM rather than Sheet, unlike GetPrice and GetCostPrice; the
        // table is returned exactly as the business layer produced it.
        PosServiceBll bll = new PosServiceBll();
        return bll.GetWsPrice(condition, items);
    }

    /// <summary>
    /// 根据条件获取会员卡
    /// </summary>
    /// <param name="cardNo">卡号</param>
    /// <param name="isManageByArea">是否区域管理</param>
    /// <param name="vipFlag">会员等级</param>
    /// <param name="vipAccDctType">会员卡类型</param>
    /// <param name="branchNo">门店编码</param>
    /// <param name="IsLike">是否模糊查询</param>
    /// <param name="likeRange">like的查询范围</param>
    /// <param name="isAll">是否查询所有数据</param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetListAllStatusVipCard(string cardNo, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange, bool isAll = false)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The filters are forwarded unchanged; how IsLike, likeRange and isAll narrow the
            // search is decided inside the business layer.
            DataTable dt = bll.GetListAllStatusVipCard(cardNo, isManageByArea, vipFlag, vipAccDctType, branchNo, IsLike, likeRange, isAll);
            // A null result is replaced by an empty table, so the client always receives a table
            // object, and the TableName assignment below cannot hit a null.
            if (dt == null)
            {
                dt = new DataTable();
            }
            // A DataTable returned from an ASMX method is XML-serialized, and that fails when the
            // table has no name, so the table is named here, after the method.
            dt.TableName = "GetListAllStatusVipCard";
            return dt;
        }
        catch (Exception ex)
        {
            // Any exception is rethrown to the service runtime, which reports it to the client as
            // a SOAP fault; this handler does no logging of its own.
            throw ex;
        }
        finally
        {
            // The finally block runs on both the return path and the rethrow path; it only clears
            // the local reference and makes no Dispose call.
            bll = null;
        }
    }

    /// <summary>
    /// 根据条件查询会员卡信息
    /// </summary>
    /// <param name="cardId">会员卡号</param>
    /// <returns>会员信息</returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSingleVipCardAllStatus(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Looks up a single card by cardId, using the same area, level, type and branch
            // filters as the list query.
            DataTable dt = bll.GetSingleVipCardAllStatus(cardId, isManageByArea, vipFlag, vipAccDctType, branchNo);
            // Uses the same null guard as the list lookup: a missing result becomes an empty table
            // named GetSingleVipCardAllStatus.
            if (dt == null)
            {
                dt = new DataTable();
            }
            dt.TableName = "GetSingleVipCardAllStatus";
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
    /// 根据条件获取除电子卡充值的全状态会员卡
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="isManageByArea"></param>
    /// <param name="vipAccDctType"></param>
    /// <param name="branchNo"></param>
    /// <param name="cardNo"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSingleVipCardOtherAllStatus(string cardId, bool isManageByArea, string vipAccDctType, string branchNo, bool cardNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The last argument is a bool named cardNo and is passed through as a bool; vipFlag is
            // not a parameter of this lookup, unlike the two above.
            DataTable dt = bll.GetSingleVipCardOtherAllStatus(cardId, isManageByArea, vipAccDctType, branchNo, cardNo);
            if (dt == null)
            {
                dt = new DataTable();
            }
            // The table is named GetSingleVipCard, not after this method, so a client that reads
            // the result by table name must use that name.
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
    /// 总部更新卡状态
    /// </summary>
    /// <param name="operStatus"></param>
    /// <param name="cardStatus"></param>
    /// <param name="objVip"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public bool UpdateCardStatus(string operStatus, string cardStatus, t_rm_vip_info objVip, out string msg)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // msg is an out parameter assigned by the business call; if that call throws, the
            // catch rethrows and no message reaches the client.
            return bll.UpdateCardStatus(operStatus, cardStatus, objVip, out msg);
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
    /// 根据会员卡号查询消费流水
    /// </summary>
    /// <param name="branch_no"></param>
    /// <param name="card_id"></param>
    /// <param name="startDate"></param>
    /// <param name="endDate"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSaleFlowByVips(string branch_no, string card_id, string startDate, string endDate)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The fifth argument is fixed to false, so this endpoint always makes the call with
            // that flag off, and clients cannot change it.
            DataTable dt = bll.GetSaleFlowByVips(branch_no, card_id, startDate, endDate, false);
            // There is no null guard here, unlike the card lookups: if the business layer returned
            // null, this assignment would throw a NullReferenceException, and the client would
            // receive it as a fault.
            dt.TableName = "GetSaleFlowByVips";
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
    /// 根据会员电话查询开展2.0消费流水
    /// </summary>
    /// <param name="branch_no">查询门店</param>
    /// <param name="mobile">电话</param>
    /// <param name="startDate">开始日期</param>
    /// <param name="endDate">结束日期</param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSaleFlowByKZVips(string branch_no, string mobile, string startDate, string endDate)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Looks up by mobile number rather than card id; the dates stay strings, so parsing
            // and format rules are left to the business layer.
            DataTable dt = bll.GetSaleFlowByKZVips(branch_no, mobile, startDate, endDate);
            // Follows the same naming rule as the method above, with the same lack of a null
            // fallback.
            dt.TableName = "GetSaleFlowByKZVips";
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
    /// 根据流水查询消费流水
    /// </summary>
    /// <param name="flow_no"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSaleFlowByFlow(string flow_no)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Queries by flow number only, with no branch or date filter; a null result would fail
            // on the next line and come back as a fault.
            DataTable dt = bll.GetSaleFlowByFlow(flow_no);
            dt.TableName = "GetSaleFlowByFlow";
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
    /// 获取开票设置信息
    /// </summary>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public TaxTicketSetDTO GetTaxTicketSet()
    {
        // The tax-ticket calls use PosTaxTicketBll instead of PosServiceBll; the settings object
        // returned here is XML-serialized by the web service.
        PosTaxTicketBll bll = new PosTaxTicketBll();
        try
        {
            return bll.GetTaxTicketSet();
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
    /// 保存开票信息
    /// </summary>
    /// <param name="entity"></param>
    /// <param name="err"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool TaxTicketCreate(RptTaxTicketMasterDTO entity, ref string err)
    {
        PosTaxTicketBll bll = new PosTaxTicketBll();
        try
        {
            // err is ref, so the client's value is passed in and the business layer may overwrite
            // it; the bool reports whether the ticket was created.
            return bll.CreateTaxTicket(entity, ref err);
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
    /// 删除开票信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="err"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool TaxTicketDelete(long id, ref string err)
    {
        PosTaxTicketBll bll = new PosTaxTicketBll();
        try
        {
            // Deletes by numeric id; err follows the same ref pattern as TaxTicketCreate.
            return bll.DeleteTaxTicket(id, ref err);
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
    /// 查询第一个开票
    /// </summary>
    /// <param name="flow_no">消费流水号</param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public RptTaxTicketMasterDTO TaxTicketFirstOrDefault(string flow_no)
    {
        PosTaxTicketBll bll = new PosTaxTicketBll();
        try
        {
            // The query takes a condition dictionary and only the key flow_no is set, so every
            // ticket returned for that flow number is a candidate, and the first in the returned
            // order is used.
            Dictionary<string, object> condition = new Dictionary<string, object>();
            condition.Add("flow_no", flow_no);

            var ret = bll.TaxTicketQuery(condition);
            // A null list and an empty list both end in a null response; for example, a flow
            // number with no tickets gives ret.Count of 0 and the method returns null.
            if (ret != null && ret.Count > 0)
            {
                return ret.FirstOrDefault();
            }
            return null;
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
    /// 获取销售流水
    /// </summary>
    /// <param name="flow_no"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.PAY)]
    public DataTable FindSaleFlow(string flow_no)
    {
        PosTaxTicketBll bll = new PosTaxTicketBll();
        try
        {
            // Uses the same single-key condition as TaxTicketFirstOrDefault, but the result is a
            // sale-flow table from the tax-ticket business object.
            Dictionary<string, object> condition = new Dictionary<string, object>();
            condition.Add("flow_no", flow_no);
            var ret = bll.FindSaleFlow(condition);
            // The table is named before return so it can be serialized; a null result from
            // FindSaleFlow would throw here and go back as a fault.
            ret.TableName = "FindSaleFlow";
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

    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string FaceCardId_ex(string faceId, string cardId)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Forwards both faceId and cardId and returns the business layer's string unchanged.
            return bll.FaceCardId_ex(faceId, cardId);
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

    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string FaceCardId(string faceId)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The lookup uses faceId alone; the business string is returned as it is, null
            // included.
            return bll.FaceCardId(faceId);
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
    /// 商品日均销量
    /// </summary>
    /// <param name="branch_no"></param>
    /// <param name="item_no"></param>
    /// <param name="beginDate"></param>
    /// <param name="endDate"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public decimal AverageSales(string branch_no,string item_no, DateTime beginDate, DateTime endDate)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The date range arrives as DateTime values and is forwarded unchanged; the average
            // itself is computed in the business layer and returned as a decimal.
            return bll.AverageSales(branch_no, item_no, beginDate, endDate);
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
    /// 抵扣金有效期
    /// </summary>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.PAY)]
    public string GetPayMethodValidity()
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Takes no input; the string comes straight from the business layer and is not parsed
            // or checked here.
            return bll.GetPayMethodValidity();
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
    /// 获取系统参数值
    /// </summary>
    /// <param name="sys_var_id"></param>
    /// <param name="default_val"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Sys)]
    public string GetSystemValue(string sys_var_id, string default_val)
    {
        // Has no try/finally, unlike most methods here, so exceptions propagate directly;
        // default_val is forwarded along with sys_var_id.
        PosServiceBll bll = new PosServiceBll();
        return bll.GetSystemValue(sys_var_id, default_val);
    }

    /// <summary>
    /// 获取预约列表
    /// </summary>
    /// <param name="appointmentDate"></param>
    /// <param name="cardId"></param>
    /// <param name="projectId"></param>
    /// <param name="status"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public List<VipAppointmentDto> GetAppointmentList(DateTime? appointmentDate, string cardId, string projectId,
        ApponintmentStatusEnum status)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // The fifth argument is always string.Empty from this endpoint; appointmentDate is
            // nullable, so the client can send it as null, and status is typed as
            // ApponintmentStatusEnum.
            return bll.GetAppointmentList(appointmentDate, cardId, projectId,status,string.Empty);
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
    /// 根据预约主键获取预约
    /// </summary>
    /// <param name="vGuid"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public VipAppointmentDto GetAppointment(string vGuid)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // Looks up by the vGuid string; the returned dto is whatever the business layer finds.
            return bll.GetAppointment(vGuid);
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
    /// 添加预约
    /// </summary>
    /// <param name="dto"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public VipAppointmentDto AddAppointment(VipAppointmentDto dto, out string message)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // The dto that is returned comes from the business layer rather than being the
            // argument passed in, and message is that layer's out text.
            return bll.AddAppointment(dto, out message);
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
    /// 删除多个预约
    /// </summary>
    /// <param name="guids"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool DeleteAppointments(List<string> guids, out string message)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // All guids are sent in one call, and one bool comes back for the whole list.
            return bll.DeleteAppointments(guids, out message);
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
    /// 修改预约
    /// </summary>
    /// <param name="dto"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool UpdateAppointment(VipAppointmentDto dto, out string message)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // Update, Confirm, Cancel and Active all take a whole VipAppointmentDto and return a
            // bool plus message; which fields each step reads is decided by the matching business
            // method.
            return bll.UpdateAppointment(dto, out message);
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
    /// 确认预约
    /// </summary>
    /// <param name="dto"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool ConfirmAppointment(VipAppointmentDto dto, out string message)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // Same shape as UpdateAppointment, forwarding to ConfirmAppointment.
            return bll.ConfirmAppointment(dto, out message);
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
    /// 取消预约
    /// </summary>
    /// <param name="dto"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool CancelAppointment(VipAppointmentDto dto, out string message)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // Same shape as UpdateAppointment, forwarding to CancelAppointment.
            return bll.CancelAppointment(dto, out message);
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
    /// 到Appointment
    /// </summary>
    /// <param name="dto"></param>
    /// <param name="message"></param>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool ActiveAppointment(VipAppointmentDto dto, out string message)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // Same shape as UpdateAppointment, forwarding to ActiveAppointment.
            return bll.ActiveAppointment(dto, out message);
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
    /// 根据条件获取美容师信息
    /// </summary>
    /// <param name="technicianNo"></param>
    /// <param name="technicianName"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public List<TechnicianInfoDTO> GetTechnicianInfos(string technicianNo, string technicianName, string branchNo)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // The three filters are forwarded as given, and how they are matched is left to the
            // business layer; the list is returned as produced.
            return bll.GetTechnicianInfos(technicianNo,technicianName,branchNo);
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
    /// 获取检测方案信息
    /// </summary>
    /// <param name="serverNo"></param>
    /// <param name="serverName"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetJcPlanList(string serverNo, string serverName, string branchNo)
    {
        VipAppointmentBll bll = new VipAppointmentBll();
        try
        {
            // Returned without a TableName set here, unlike the other table queries, so its name
            // is whatever the business layer gave it.
            return bll.GetJcPlanList(serverNo, serverName, branchNo);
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
    /// 获取线上活动奖品信息
    /// </summary>
    /// <param name="lastTime"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string GetOnlinePrizeList(DateTime lastTime, string branchNo)
    {
        // The business object is created inside the try here, so a failure in its constructor also
        // ends in the catch below.
        try
        {
            var bll = new PosServiceBll();
            // The result is serialized to JSON with Newtonsoft's default settings and sent as a
            // string rather than as typed SOAP XML.
            return JsonConvert.SerializeObject(bll.GetOnlinePrizeList(lastTime, branchNo));
        }
        catch (Exception ex)
        {
            // Only ex.Message is passed to SaveErrorLog, and the method falls through to return
            // null, so the client receives null rather than a fault.
            SaveErrorLog(ex.Message);
        }
        return null;
    }

    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataSet GetDrawInfo()
    {
        // Created outside the try, so an exception from the constructor is not caught and reaches
        // the client as a fault, while a failure in GetDrawInfo becomes a null return.
        var bll = new PosServiceBll();
        DataSet ds = null;
        try
        {
            ds = bll.GetDrawInfo();
            return ds;
        }
        catch (Exception ex)
        {
            SaveErrorLog(ex.Message);
        }
        return null;
    }

    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string GetOnlinePrize(string startTime, string endTime, string mobile, string shopid)
    {
        try
        {
            var bll = new PosServiceBll();
            // startTime and endTime are passed as unparsed strings; the result is turned into JSON
            // the same way as in GetOnlinePrizeList.
            return JsonConvert.SerializeObject(bll.GetOnlinePrize(startTime, endTime, mobile, shopid));
        }
        catch (Exception ex)
        {
            SaveErrorLog(ex.Message);
        }
        return null;
    }

    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public bool SavePrize(string shop_id, string val, ref string message)
    {
        try
        {
            var bll = new PosServiceBll();
            // val must hold a JSON array of RptOnlinePrizeDTO objects; malformed JSON throws here
            // and is caught below, ending in false.
            var lst =
                JsonConvert.DeserializeObject<List<RptOnlinePrizeDTO>>(val);
            return bll.SavePrize(shop_id, lst, ref message);
        }
        catch (Exception ex)
        {
            // If the failure happens before the business call, message keeps whatever the client
            // sent, because only SavePrize assigns it.
            SaveErrorLog(ex.Message);
        }
        return false;
    }
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Warn | TraceLevel.Exception)]
    public DataTable GetLotteryHis(string startTime, string endTime, string cardNo, string branchNo)
    {
        var bll = new PosServiceBll();
        DataTable dt = null;
        try
        {
            // Uses the same split as GetDrawInfo, with the constructor outside the try; a null
            // table makes the next line throw, and the catch turns that into a null response.
            dt = bll.GetLotteryHis(startTime, endTime,cardNo,branchNo);
            dt.TableName = "LotteryHis";
            return dt;
        }
        catch (Exception ex)
        {
            SaveErrorLog(ex.Message);
        }
        return null;
    }

    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Warn | TraceLevel.Debug)]
    public bool OLScoreUpdateStock(DataTable olScoreItem, bool isSend, string branchNo, string card_id, string operId, decimal adAcc, decimal adAmt, string flowNo, string operGuid)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Forwards all nine inputs in order, including the olScoreItem table and the adAcc and
            // adAmt amounts; the bool is the business result, and failures are rethrown as faults.
            return bll.OLScoreUpdateStock(olScoreItem, isSend, branchNo, card_id, operId, adAcc, adAmt, flowNo, operGuid);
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
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Warn | TraceLevel.Debug)]
    public DataTable OLScoreItembarcode(string oLScoreFlowNo,string item_no)
    {
        PosServiceBll bll = new PosServiceBll();
        DataTable dt = null;
        try
        {
            // A null result throws at the TableName line, and the rethrow sends it to the client
            // as a fault.
            dt = bll.OLScoreItembarcode(oLScoreFlowNo, item_no);
            dt.TableName = "OLScoreItembarcode";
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


    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.WOrder)]
    public bool UpdateLotteryLoss(List<string> flow_nos)
    {
        // The work is handed to ExecuteMethod as a delegate that receives the business object; the
        // lambda always passes true as the second argument to UpdateLotteryLoss, and false is
        // given to ExecuteMethod alongside it.
        return ExecuteMethod<bool>((bll) =>
        bll.UpdateLotteryLoss(flow_nos, true), false);
    }

    /// <summary>
    /// 查询客户特殊储值信息
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="isPay"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSpecSavList(string cardId, bool isPay, string branchNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // isPay and branchNo are forwarded as given; there is no null guard, so a null table
            // would fail at the naming line and return as a fault.
            DataTable dt = bll.GetSpecSavList(cardId, isPay, branchNo);
            dt.TableName = "GetSpecSavList";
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
    /// 查询可提款储值信息,账户类型为储值(储值存款/消费金/赠送金)
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetReversibleSavList(string cardId)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // Only cardId is used, with no branch filter, unlike GetSpecSavList.
            DataTable dt = bll.GetReversibleSavList(cardId);
            dt.TableName = "GetReversibleSavList";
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

    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSpecSav(decimal flowId)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // flowId is a decimal, and the result gets the name GetSpecSavList, the same as the
            // list query.
            DataTable dt = bll.GetSpecSav(flowId);
            dt.TableName = "GetSpecSavList";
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
    /// 查询客户特殊储值信息
    /// </summary>
    /// <param name="specSavFlowIds">特殊储值内码多个逗号隔开,格式:'123','456'</param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSpecSavByFlowNo(string specSavFlowIds)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // specSavFlowIds goes through unchanged as one string, so the quoting and commas of
            // the documented format are not added here.
            DataTable dt = bll.GetSpecSavByFlowNo(specSavFlowIds);
            dt.TableName = "GetSpecSavList";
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
    /// 通过流水查询充值储值信息
    /// </summary>
    /// <param name="flowNo"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetSpecSavPayFlow(string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            DataTable dt = bll.GetSpecSavPayFlow(flowNo);
            // Also named GetSpecSavList, so four methods in this class return a table under that
            // one name.
            dt.TableName = "GetSpecSavList";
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
    /// 通过流水查询充值储值信息
    /// </summary>
    /// <param name="flowNo"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.VIP)]
    public DataTable GetReturnSpecSavPayFlow(string flowNo)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            DataTable dt = bll.GetReturnSpecSavPayFlow(flowNo);
            // The return counterpart uses its own table name, GetReturnSpecSavList, so clients can
            // tell the two results apart.
            dt.TableName = "GetReturnSpecSavList";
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

    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataTable GetGZSaleFlow(string flowNos)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // flowNos is passed on as one string, and how several numbers are separated inside it
            // is left to the business layer.
            DataTable dt = bll.GetGZSaleFlow(flowNos);
            dt.TableName = "GetGZSaleFlow";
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
    /// 获取商品类型名称(多个商品查询)
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public string GetItemClassNames(string items)
    {
        // The item-name lookups use RMVipInfoBll from another namespace instead of PosServiceBll
        // and have no try block, so exceptions propagate directly to the client.
        var bll = new EVMETOR.ISHOP4.BLL.RMVipInfoBll();
        string errMsg = string.Empty;
        string ret = bll.GetItemClassNames(items, ref errMsg);
        bll = null;
        return ret;
    }

    /// <summary>
    /// 获取商品品牌名称(多个商品查询)
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public string GetItemBrandNames(string items)
    {
        var bll = new EVMETOR.ISHOP4.BLL.RMVipInfoBll();
        string errMsg = string.Empty;
        // Same pattern as GetItemClassNames, returning brand names for the items string.
        string ret = bll.GetItemBrandNames(items, ref errMsg);
        bll = null;
        return ret;
    }

    /// <summary>
    /// 获取商品名称(多个商品查询)
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    [WebMethod, TraceAttribute(TraceLevel = TraceLevel.ITEM)]
    public string GetItemNames(string items)
    {
        var bll = new EVMETOR.ISHOP4.BLL.RMVipInfoBll();
        string errMsg = string.Empty;
        // Same pattern again, returning item names for the items string.
        string ret = bll.GetItemNames(items, ref errMsg);
        bll = null;
        return ret;
    }
}
