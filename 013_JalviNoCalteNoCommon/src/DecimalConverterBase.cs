/*
 * Base for Json.NET converters of decimal values: it claims decimal and nullable decimal, leaving
 * reading and writing to subclasses.
 */
using System;
using Newtonsoft.Json;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 小数转换基类
    /// </summary>
    public abstract class DecimalConverterBase : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(decimal) || objectType == typeof(decimal?);
        }
    }
}
