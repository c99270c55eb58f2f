/*
 * Times SOAP web method calls and writes a performance log entry when a call runs at least as long
 * as a configured threshold. BeforeDeserialize uses CertficateSoap to decide whether the call is
 * recorded and measures request delay from the client's _t query value. AfterDeserialize turns the
 * input parameters into JSON-like text and starts the stopwatch, and BeforeSerialize stops it and
 * passes the entry to PosServiceBll. The stages share state through the needRecord, stopWatch,
 * reqDelaySpan and startLoginfo fields, so a stage that returns early changes what later stages
 * see. Each stage catches and discards its own exceptions.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Services.Protocols;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.WEBSERVICE.BLL;
using TraceLevel = EVMETOR.ISHOP4.WEBSERVICE.TraceLevel;

public class WSMonitorExtension : SoapExtension
{
    /// <summary>
    /// 开始请求
    /// </summary>
    private Stopwatch stopWatch;

    /// <summary>
    /// 是否需要记录
    /// </summary>
    private bool needRecord;

    /// <summary>
    /// Gap between the client send time and server receipt; it stays zero when _t is missing or not
    /// a number, and it is only read when needRecord is set.
    /// </summary>
    private TimeSpan reqDelaySpan = TimeSpan.Zero;

   

    /// <summary>
    /// Parameter text captured in AfterDeserialize and written to the log in BeforeSerialize.
    /// </summary>
    private string startLoginfo = "";

    private PosServiceBll _bll = new PosServiceBll();


    /// <summary>
    /// Returns the stream it was given, so message bodies are neither buffered nor altered.
    /// </summary>
    public override Stream ChainStream(Stream stream)
    {
        return stream;
    }

    public override object GetInitializer(Type serviceType)
    {
        return null;
    }

    public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
    {
        return null;
    }

    public override void Initialize(object initializer)
    {
    }

    /// <summary>
    /// 处理SOAP消息, 记录这些消息入数据库
    /// </summary>
    /// <param name="message"></param>
    public override void ProcessMessage(SoapMessage message)
    {
        switch (message.Stage)
        {
            case SoapMessageStage.BeforeSerialize:
                try
                {
                    if (!needRecord)
                    {
                        return;
                    }
                    // The stopwatch was started at the end of AfterDeserialize, so the elapsed
                    // time covers the web method's own execution up to the response.
                    stopWatch.Stop();

                    var methodName = message.MethodInfo.Name;
                    var posId = GetUrlParameterValue(message.Url, "posId") ?? "";

                    //标识为需要记录日志
                    if (stopWatch.ElapsedMilliseconds >= _bll.GetTraceTimeThreshold())
                    {
                        // Worked example: a 500 ms delay is written as "500".
                        string delayMs = reqDelaySpan.TotalMilliseconds.ToString();

                        // Parameter text is capped at 1000 characters before it is logged.
                        if (startLoginfo.Length > 1000)
                        {
                            startLoginfo = startLoginfo.Substring(0, 1000);
                        }
                        // The client IP is looked up only when no posId was supplied in the URL;
                        // otherwise an empty string is passed.
                        _bll.AddPerformanceTranceLog("1",posId, methodName, stopWatch.ElapsedMilliseconds.ToString(), startLoginfo, string.IsNullOrEmpty(posId) ? GetClientIp() : "","",delayMs);
                    }
                }
                catch (Exception)
                {
                }
                return;

            case SoapMessageStage.BeforeDeserialize:
                try
                {
                    // This must run first, because it sets needRecord for this and the later
                    // stages.
                    CertficateSoap(message);
                    if (!needRecord)
                    {
                        return;
                    }
                    var sendTimeStr = GetUrlParameterValue(message.Url, "_t") ?? "";

                    var time = DateTime.Now.Ticks;

                    if (!string.IsNullOrEmpty(sendTimeStr))
                    {
                        // _t is read as client ticks, where one tick is 100 ns. For example,
                        // _t=637000000000000000 with the current time at 637000000005000000 gives
                        // 5,000,000 ticks, or 500 ms. A non-numeric _t makes long.Parse throw, and
                        // the catch leaves reqDelaySpan at zero.
                        var sendTime = new TimeSpan(long.Parse(sendTimeStr));
                        reqDelaySpan = new TimeSpan(time).Subtract(sendTime);
                    }
                }
                catch (Exception)
                {
                }
                return;




            case SoapMessageStage.AfterDeserialize:
                try
                {
                    if (!needRecord)
                    {
                        return;
                    }

                    var methodInfo = message.MethodInfo;
                    //讀取參數信息
                    var paras = methodInfo.Parameters;


                    var datas = new System.Collections.Generic.List<string>();

                    // Each entry is built as "name": value, and the entries are joined into one
                    // object-like string below.
                    foreach (var paraInfo in paras)
                    {

                        var paraType = paraInfo.ParameterType; //的到參數類型
                        var index = paraInfo.Position; //的到此參的位置
                        var value = message.GetInParameterValue(index);

                        var paraValue = ConvertToObject(value, paraType);


                        // Types are matched by their simple Name only, so any type called
                        // DataTable takes this branch.
                        if (paraType.Name == typeof(DataTable).Name)
                        {
                            var dt = (DataTable)paraValue;
                            datas.Add("\"" + paraInfo.Name + "\": " + dt.ToJsonData());
                        }
                        else if (paraType.Name == typeof(DataSet).Name)
                        {
                            // The DataSet entry's key is written unquoted, followed by one
                            // "tableName":rows pair per table. For example, a second unnamed table
                            // gets the key table1.
                            string key = paraInfo.Name + ":";
                            var ds = new System.Collections.Generic.List<string>();
                            var tables = ((DataSet)paraValue).Tables;
                            for (var i = 0; i < tables.Count; i++)
                            {
                                var tableName = tables[i].TableName;
                                if (string.IsNullOrEmpty(tableName))
                                {
                                    tableName = "table" + i;
                                }
                                ds.Add("\"" + tableName + "\":" + tables[i].ToJsonData());
                            }
                            datas.Add(key + "{" + string.Join(",", ds) + "}");
                        }
                        else if (paraType.Name == typeof(string).Name || paraType.IsPrimitive || (paraValue == null || string.IsNullOrEmpty(paraValue.ToString())))
                        {
                            datas.Add("\"" + paraInfo.Name + "\": \"" + (paraValue == null ? "" : (paraValue.ToString())) + "\"");
                        }
                        else
                        {

                            // Other objects are serialized through Json.NET.
                            datas.Add("\"" + paraInfo.Name + "\": " + JToken.FromObject(paraValue).ToString());
                        }

                    }
                    // Example: posId "A1" and qty 3 give {"posId": "A1","qty": "3"}.
                    startLoginfo = "{" + string.Join(",", datas) + "}";

                    stopWatch = new Stopwatch();
                    stopWatch.Start();// 开始监视代码运行时间.


                    return;
                }
                catch
                {
                    // Turning recording off and discarding the stopwatch makes BeforeSerialize
                    // return early instead of using a half-built state.
                    needRecord = false;
                    if (stopWatch != null)
                    {
                        if (stopWatch.IsRunning)
                        {
                            stopWatch.Stop();
                        }
                        stopWatch = null;
                    }
                }
                return;

            case SoapMessageStage.AfterSerialize:
                return;
        }
    }



    /// <summary>
    /// Takes the text after the first '?' and splits it into '&amp;'-separated pairs, comparing
    /// names without regard to case. It returns the first match's value undecoded and cut at the
    /// next '='. Example: "s.asmx?posId=P01&amp;_t=5" with "POSID" gives "P01". It returns null
    /// when there is no '?' or no match. A matching name with no '=' throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string GetUrlParameterValue(string url, string parameter)
    {
        int i = url.IndexOf("?");
        if (i > -1)
        {
            i++;
            var url1 = url.Substring(i, url.Length - i);
            string[] arrUrl = url1.Split('&');
            foreach (string strUrl in arrUrl)
            {
                string[] arrTemp = strUrl.Split('=');
                if (arrTemp[0].ToLower().Equals(parameter.ToLower()))
                    return arrTemp[1];
            }

        }
        return null;
    }


    /// <summary>
    /// 是否需要记录日志
    /// </summary>
    /// <param name="message"></param>
    public void CertficateSoap(SoapMessage message)
    {
        // The trace setting is a comma-separated list of level numbers.
        string traceLevel = _bll.GetTraceLeval();
        TraceLevel level = TraceLevel.ALL;
        //默认 不保存日志
        if (string.IsNullOrEmpty(traceLevel) || Array.IndexOf(traceLevel.Split(','), "0") >= 0)
        {
            level = TraceLevel.NONE;
        }
        else if (traceLevel.Contains("28"))
        {
            level = TraceLevel.ALL; //REQDELAY
        }
        else if (message.MethodInfo.CustomAttributeProvider.IsDefined(typeof(TraceAttribute), false))
        {
            TraceAttribute attr = (TraceAttribute)message.MethodInfo.GetCustomAttribute(typeof(TraceAttribute));
            var levels = traceLevel.Split(',');
            bool canSave = false;
            foreach (var l in levels)
            {
                level = (TraceLevel)Math.Pow(2, Convert.ToDouble(l));
                if (attr != null && (attr.TraceLevel & level) == level)
                {
                    canSave = true;
                    break;
                }
            }
            needRecord = canSave;
        }


        // 记录不需要记录日志
        if (TraceLevel.NONE.Equals(level)
            || message.MethodInfo.CustomAttributeProvider.IsDefined(typeof(AllAnonymous), false)
            || System.Linq.Enumerable.Any(message.MethodInfo.DeclaringType.CustomAttributes, (e) => { return e.AttributeType == typeof(AllAnonymous); }))
        {

            return;
        }
        // A method without TraceAttribute keeps the initial ALL when the setting is non-empty and
        // contains neither "0" nor "28", so it is recorded unless it is marked AllAnonymous.
        if (TraceLevel.ALL.Equals(level))
        {
            needRecord = true;
            return;
        }
    }




    /// <summary>
    /// 获取客户端IP地址（无视代理）
    /// </summary>
    /// <param name="ip">给定的IP</param>
    /// <returns>string</returns>
    private static string GetClientIp(string ip = null)
    {
        // X-Forwarded-For is checked first and returned as is, so a comma-separated proxy chain
        // stays intact. The code falls back to REMOTE_ADDR when the header is empty or "unknown",
        // and maps the IPv6 loopback to 127.0.0.1.
        if (string.IsNullOrEmpty(ip))
            ip = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (string.IsNullOrEmpty(ip) || ip.Equals("unknown", StringComparison.OrdinalIgnoreCase))
            ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
        if (ip == "::1")
            ip = "127.0.0.1";
        return ip;
    }

    /// <summary>
    /// 将对象转换为指定类型
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static object ConvertToObject(object obj, Type type)
    {
        if (type == null)
        {
            return obj;
        }
        // A null value becomes the type's default: 0 for int, null for reference types.
        if (obj == null)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            else
            {
                return null;
            }

        }

        Type u = Nullable.GetUnderlyingType(type);
        if (type.IsAssignableFrom(obj.GetType())) // 如果待转换对象的类型与目标类型兼容，则无需转换 
        {
            return obj;
        }
        else if ((u ?? type).IsEnum) // 如果待转换的对象的基础类型为Enum，则使用Enum.Parse方法进行转换 
        {
            // An empty value for a nullable enum yields null. Otherwise Enum.Parse accepts a
            // member name or its numeric text, and other text throws.
            if (u != null && string.IsNullOrEmpty(obj.ToString()))
            {
                return null;
            }

            return Enum.Parse(u ?? type, obj.ToString());
        }
        else if (typeof(IConvertible).IsAssignableFrom(u ?? type)) // 如果目标类型的基础类型实现了IConvertible，则直接转换 
        {
            try
            {
                return Convert.ChangeType(obj, u ?? type, null);
            }
            catch
            {
                // A failed conversion, such as "abc" to int, gives 0, or null when the target is
                // nullable.
                return u == null ? Activator.CreateInstance(type) : null;
            }
        }
        else
        {
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(obj.GetType())) // 如果该类型支持从待转换对象的类型转换，则使用该类型转换器进行转换 
            {
                return converter.ConvertFrom(obj);
            }
            ConstructorInfo ctor = type.GetConstructor(Type.EmptyTypes); // 获取目标类型的无参数构造器 
            // Properties are copied by name when the target can write and the source can read, and
            // each value is converted recursively to the target property's type.
            if (ctor != null) // 如果目标类型拥有无参数构造器，则通过该构造器创建目标实例，然后将待转换对象的属性复制到目标对象中 
            {
                object objectValue = ctor.Invoke(null);
                PropertyInfo[] properties = type.GetProperties();
                Type oldType = obj.GetType();
                foreach (PropertyInfo property in properties)
                {
                    PropertyInfo p = oldType.GetProperty(property.Name);
                    if (property.CanWrite && p != null && p.CanRead)
                    {
                        property.SetValue(objectValue, ConvertToObject(p.GetValue(obj, null), property.PropertyType), null);
                    }
                }
                return objectValue;
            }
            return obj; // 否则直接返回待转换对象 
        }
    }

}


/// <summary>
/// 接口都不需要
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class AllAnonymous : Attribute
{
    /// <summary>
    /// Marker with no data; CertficateSoap only checks whether it is present on the web method or
    /// its declaring class.
    /// </summary>
    public AllAnonymous()
    {
    }
}


static class Ext
{
    public static string ToJsonData(this DataTable dt)
    {

        // The table is written as an unindented JSON array with one object per row, keyed by
        // column name.
        return JsonConvert.SerializeObject(dt, Formatting.None, new Newtonsoft.Json.Converters.DataTableConverter());
    }
}
