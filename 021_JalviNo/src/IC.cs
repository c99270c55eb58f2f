/*
 * Holds row shapes for purchase-guide data, JSON-based conversions between DataTable, dictionaries
 * and typed lists, and a SOAP web service that forwards card and member requests to PosServiceBll.
 * Each web method builds its own PosServiceBll, makes one call and returns that call's string
 * unchanged, so no state is shared between requests and no call order is required. The extension
 * methods convert by serializing to JSON with Newtonsoft and reading the JSON back, so the mapping
 * goes by property and column names.
 */
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.WEBSERVICE.BLL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;

/// <summary>
/// Nullable decimals let a row whose quantity or price is DBNull come through ToList&lt;T&gt; as
/// null rather than failing to convert.
/// </summary>
public class ImportPurchaseGuideItemNoDto
{
    public string branch_no { get; set; }
    public string branch_name { get; set; }
    public string item_no { get; set; }
    public string item_name { get; set; }
    public string unit_no { get; set; }
    public string item_size { get; set; }
    public decimal? qty { get; set; }
    public decimal? large_qty { get; set; }
    public decimal? real_qty { get; set; }
    public decimal? stock_qty { get; set; }
    public decimal? sale_qnty { get; set; }
    public decimal? allstock_qty { get; set; }
    public string main_supcusts { get; set; }
    public string main_supcust { get; set; }
    public string sup_name { get; set; }
    public decimal? valid_price { get; set; }
    public decimal? price { get; set; }
    public decimal? sale_price { get; set; }
    public decimal? sub_amt { get; set; }
    public decimal? purchase_spec { get; set; }
    public decimal? tax { get; set; }
    public string pur_type { get; set; }
}

public class PurGuideDTO
{
    public PurGuideDTO()
    { }

    public string item_no { get; set; }
    public decimal? intreal_qty { get; set; }
    public decimal? qty { get; set; }
    public string main_no { get; set; }
    public decimal? large_qty { get; set; }
    public decimal? real_qty { get; set; }
    /// <summary>
    /// Unlike the other amounts, sheet_amt is not nullable: it stays 0 when the JSON lacks it, and
    /// a JSON null for it makes Newtonsoft deserialization throw.
    /// </summary>
    public decimal sheet_amt { get; set; }
    public decimal? valid_price { get; set; }
    public decimal? sub_amt { get; set; }
    public decimal? tax { get; set; }
    public decimal? sale_price { get; set; }
    public string supcust_no { get; set; }
    public string branch_no { get; set; }
 
    public string sheet_no { get; set; }
}
/// <summary>
/// DataRow、DataTable转换成Dictionary、List<Dictionary<>>,用于数据转换成json格式
/// </summary>
public static class ExtensonMethod
{
    /// <summary>
    /// Datatable转换成json
    /// </summary>
    public static object ToJson(this DataTable table)
    {
        JavaScriptSerializer ser = new JavaScriptSerializer();
        // Each row becomes a dictionary keyed by column name, and Field<object> turns DBNull into
        // null, so a row (item_no "A1", qty DBNull) gives {item_no: "A1", qty: null}.
        var q =
            from r in table.Rows.Cast<DataRow>()
            let d = table.Columns.Cast<DataColumn>()
            .ToDictionary(key => key.ColumnName,
                            val => r.Field<object>(val))
            select d;
        // The query is deferred, not a JSON string: rows are read only when the caller enumerates
        // or serializes it, so changes to the table before then show up in the output, and an
        // empty table gives an empty sequence.
        return q;
    }

    /// <summary>
    /// Datatable 转List
    /// </summary>
    public static List<T> ToList<T>(this DataTable dataTable)
    {
        // A null or row-less table short-circuits to an empty list, so callers never receive null.
        if (dataTable == null || dataTable.Rows.Count == 0)
        {
            return new List<T>();
        }

        // The table is written as a JSON array with one object per row, then read back as List<T>,
        // matching columns to properties by name; a column with no matching property is ignored,
        // and a property with no column keeps its default.
        var json = Newtonsoft.Json.JsonConvert.SerializeObject(dataTable,
                new Newtonsoft.Json.Converters.DataTableConverter());
        return Newtonsoft.Json.JsonConvert.DeserializeObject<List<T>>(json);
    }
    /// <summary>
    /// list转Datatable
    /// </summary>
    public static DataTable ToDataTable<T>(this List<T> list)
    {
        // With no items there is nothing to infer columns from, so the result is an empty,
        // column-less table named after T, e.g. "PurGuideDTO".
        if (list == null || list.Count == 0)
        {
            return new DataTable(typeof(T).Name);
        }
        // Columns are built from the property names written into the JSON, so the table's columns
        // follow T's public properties.
        var json = Newtonsoft.Json.JsonConvert.SerializeObject(list);
        return Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(json,
                new Newtonsoft.Json.Converters.DataTableConverter());
    }
}

/// <summary>
///IC 的摘要说明
/// </summary>
[WebService(Namespace = "http://ishop4.example/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[ToolboxItem(false)]
public class ICService : System.Web.Services.WebService
{

    public ICService()
    {
    }
    /// <summary>
    /// Every web method follows the same pattern: a fresh PosServiceBll, one call, its string
    /// returned as is, and any exception passed on to the SOAP caller as a fault.
    /// </summary>
    [WebMethod]
    public string GetCheckInfo(string user, string password)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.GetCheckInfo(user, password);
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
    public string GetVipInfo(string user, string type_no, string card_id)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // The returned string is the business layer's XML text, handed back without parsing.
            string xml = bll.GetVipInfo(user, type_no, card_id);
            return xml;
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
    public string GetCheckPass(string user, string card_id, string password)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.GetCheckPass(user, card_id, password);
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
    public string SetVipManage(string icuser, string type_no, string branch_no, string flow_no, string card_id, decimal consume_num, decimal consume_amt, string card_pass)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            // All eight arguments go through in the same order; the consumption count and amount
            // are not checked here.
            string result = bll.SetVipManage(icuser, type_no, branch_no, flow_no, card_id, consume_num, consume_amt, card_pass);
            return result;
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
    public string GetAllVipTypeInfo()
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            string result = bll.GetAllVipTypeInfo();
            return result;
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
    public string GetAccFlag(string card_id)
    {
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.GetAccFlag(card_id);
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
    /// 取会员M1密钥
    /// </summary>
    [WebMethod]
    public string GetM1Pwd()
    {
        // Takes no input; the key text comes wholly from the business layer.
        PosServiceBll bll = new PosServiceBll();
        try
        {
            return bll.GetM1Pwd();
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
}
