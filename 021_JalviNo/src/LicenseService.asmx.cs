/*
 * Exposes licensing, registration and function-check operations to SOAP clients as ASMX web
 * methods. Most of them hand their arguments to the PosService created in the constructor and
 * return its result unchanged. The FunCheck methods share one pattern: each calls ValidateCode
 * with a fixed code string and serializes the resulting flag and message as JSON. ValidateCode
 * forwards to the service and reduces its result to a Success flag plus a message filled by
 * reference. No state is kept besides the service field, so calls can come in any order.
 */
using AjaxPro;
using Autofac;
using Newtonsoft.Json;
using EVMETOR.eShopV6.BLLFactory;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.COMMON;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.WEBSERVICE;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.Message;
using JalviNo.eShop.FrameWorkLib.Message.Dapper;
using JalviNo.eShop.FrameWorkLib.Mvc;
using JalviNo.eShop.FrameWorkLib.Utils;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Mobile_V1.GeneralVoucherAdd;
using JalviNo.CalteNo.Application.Query;
using JalviNo.CalteNo.Application.WebApi.Controller;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.BasicData;
using JalviNo.CalteNo.Domain.BasicData.Go_Store;
using JalviNo.CalteNo.Domain.BasicData.POS;
using JalviNo.CalteNo.Domain.BasicData.SubBranchNoAlias;
using JalviNo.CalteNo.Domain.Customer;
using JalviNo.CalteNo.Domain.CustomerV6;
using JalviNo.CalteNo.Domain.Mobile;
using JalviNo.CalteNo.Domain.SAP;
using JalviNo.CalteNo.Domain.StorageManagement;
using JalviNo.CalteNo.Domain.User;
using JalviNo.CalteNo.Infrastructure.ConstantValue;
using JalviNo.CalteNo.Infrastructure.Dapper;
using JalviNo.CalteNo.Infrastructure.PropertyAttribute;
using JalviNo.CalteNo.WebApi.AppCode.Utility;
using JalviNo.CalteNo.WebApi.General;
using JalviNo.CalteNo.WebApi.General.GoStoreOrderMg;
using JalviNo.CalteNo.WebApi.General.ISHOP3Cache;
using JalviNo.CalteNo.WebApi.General.WebMethod;
using JalviNo.CalteNo.WebApi.Mobile.Product;
using JalviNo.CalteNo.WebApi.Mobile.SalesOrder;
using JalviNo.CalteNo.WebApi.Mobile.SalesOrder.Common;
using JalviNo.CalteNo.WebApi.Mobile.SalesOrder.GeneralSaleDic;
using JalviNo.CalteNo.WebApi.Mobile.SalesOrder.JsonObject;
using JalviNo.CalteNo.WebApi.Mobile.SalesOrder.SalesOrderMg;
using JalviNo.CalteNo.WebApi.Performance;
using JalviNo.CalteNo.WebApi.Proxy.SapProxy;
using JalviNo.CalteNo.WebApi.Proxy.SapProxy.JO;
using JalviNo.CalteNo.WebApi.Proxy.SapProxy.JsonObject;
using JalviNo.CalteNo.WebApi.Report.Sale;
using JalviNo.CalteNo.WebApi.SplitSalesReturn;
using JalviNo.CalteNo.WebApi.StockCk;
using JalviNo.CalteNo.WebApi.WebGzipMethod.ApiService;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Xml.Schema;



/// <summary>
/// LicenseService 的摘要说明
/// </summary>
[WebService(Namespace = "http://ishop4.example/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.ComponentModel.ToolboxItem(false)]
public class LicenseService : System.Web.Services.WebService
{
    /// <summary>
    /// Created in the constructor and used by every forwarding method; the shown code never
    /// reassigns it.
    /// </summary>
    PosService service;
    public LicenseService()
    {
        service = new PosService();
    }

    [WebMethod]
    public string LockRegister(string operType, string macAddr, string ipAddr)
    {
        // Returns the constant "Y" for any arguments; unlike LockRegister1, nothing reaches
        // service.
        return "Y";
    }

    [WebMethod]
    public string LockRegister1(string operType, string macAddr, string ipAddr, string branchNo, string operId, string tradeV)
    {
        return service.LockRegister1(operType, macAddr, ipAddr, branchNo, operId, tradeV);
    }


    [TraceAttribute(TraceLevel = TraceLevel.KeyPoint)]
    [WebMethod]
    public string LockRegisterV2(string jsonStr)
    {
        // The JSON string is passed through unparsed; its parsing and the reply format are left to
        // service.
        var res = service.LockRegisterV2(jsonStr);

        return res;
    }

    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string GetLicenseV()
    {
        return service.GetLicenseV();
    }

    [WebMethod]
    public bool TestWSConnect()
    {
        // Answers true without touching service, so a reply only shows that the web service itself
        // is reachable, not that the licensing backend works.
        return true;
    }

    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    [WebMethod]
    public string GetGrantInfoSoftV2(string operId, string branchNo, string tradeV)
    {
        return service.GetGrantInfoSoftV2(operId, branchNo, tradeV);
    }


    /// <summary>
    /// Has no WebMethod attribute, so it is not published as a SOAP operation; it is the shared
    /// helper for the FunCheck methods. message goes on by reference, so whatever service writes
    /// into it reaches the caller, while only the Success flag of the service result is returned.
    /// </summary>
    public bool ValidateCode(string key, string branch_no, string oper_id, ref string message)
    {
        var res = service.ValidateCode(key, branch_no, oper_id, ref message);

        return res.Success;
    }


    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string FunCheck18(string branch_no, string oper_id)
    {
        // Starts empty so the message handed to the DTO is an empty string, not null, when nothing
        // is written to it.
        var msg = string.Empty;
        bool success = ValidateCode("18", branch_no, oper_id, ref msg);

        // Wraps the flag and message so the client receives both in a single JSON string instead
        // of a SOAP boolean.
        var model = new JalviNo.eShop.PosModel.ResponseDto
        {
            success = success,
            message = msg,
        };

        var res = JsonConvert.SerializeObject(model);

        return res;
    }


    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string FunCheck23(string branch_no, string oper_id)
    {
        var msg = string.Empty;
        // Same steps as FunCheck18; only the code passed to ValidateCode differs, here "23".
        bool success = ValidateCode("23", branch_no, oper_id, ref msg);

        var model = new JalviNo.eShop.PosModel.ResponseDto
        {
            success = success,
            message = msg,
        };

        var res = JsonConvert.SerializeObject(model);

        return res;
    }

    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string FunCheck24(string branch_no, string oper_id)
    {
        var msg = string.Empty;
        // Same steps as FunCheck18, with code "24".
        bool success = ValidateCode("24", branch_no, oper_id, ref msg);

        var model = new JalviNo.eShop.PosModel.ResponseDto
        {
            success = success,
            message = msg,
        };

        var res = JsonConvert.SerializeObject(model);

        return res;
    }


    /// <summary>
    /// 会员首次卡卡升级
    /// </summary>
    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public string FunCheck31(string branch_no, string oper_id)
    {
        var msg = string.Empty;
        // Same steps as FunCheck18, with code "31".
        bool success = ValidateCode("31", branch_no, oper_id, ref msg);

        var model = new JalviNo.eShop.PosModel.ResponseDto
        {
            success = success,
            message = msg,
        };

        var res = JsonConvert.SerializeObject(model);

        return res;
    }

    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Sys)]
    public bool IsExistDifferFiles(string pos_id, int currentVersion)
    {
        // The result is returned as is; how pos_id and currentVersion are compared is left to
        // service.
        return service.IsExistDifferFiles(pos_id, currentVersion);
    }

    [WebMethod]
    [TraceAttribute(TraceLevel = TraceLevel.Other)]
    public DataTable GetHistorySaleAmtAndSaleCount(string startDate, string endDate)
    {
        // The date strings are passed unparsed; the DataTable comes straight from service and is
        // serialized to XML by ASMX for the SOAP reply.
        return service.GetHistorySaleAmtAndSaleCount(startDate, endDate);
    }

    [WebMethod]
    public bool KZFunCheck(string branchNo, string operId)
    {
        // Returns the service's flag directly, without the JSON wrapping the FunCheck methods use.
        return service.KZFunCheck(branchNo, operId);
    }

}
