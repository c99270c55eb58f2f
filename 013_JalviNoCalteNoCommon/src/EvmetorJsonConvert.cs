/*
 * Supplies three Json.NET converters for model properties. Each date converter holds one static
 * IsoDateTimeConverter with a fixed format and passes every read and write to it, so the output
 * depends only on that format string. The decimal converter rounds on write and writes null for a
 * null value.
 */
using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 格式化日期
    /// </summary>
    public class EvmetorDateTimeConverter : Newtonsoft.Json.Converters.DateTimeConverterBase
    {
        /// <summary>
        /// Quoting each separator makes it literal, so the slash and space appear as written under
        /// any culture. HH is the 24-hour clock.
        /// </summary>
        private static IsoDateTimeConverter dtConverter = new IsoDateTimeConverter { DateTimeFormat = "yyyy'/'MM'/'dd' 'HH:mm:ss" };

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return dtConverter.ReadJson(reader, objectType, existingValue, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            dtConverter.WriteJson(writer, value, serializer);
        }
    }

    /// <summary>
    /// 格式化日期
    /// </summary>
    public class EvmetorDateTimeYMDConverter : Newtonsoft.Json.Converters.DateTimeConverterBase
    {
        /// <summary>
        /// Only year, month and day are written, so the time of day is dropped from the output.
        /// </summary>
        private static IsoDateTimeConverter dtConverter = new IsoDateTimeConverter { DateTimeFormat = "yyyy'-'MM'-'dd" };

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return dtConverter.ReadJson(reader, objectType, existingValue, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            dtConverter.WriteJson(writer, value, serializer);
        }
    }


    /// <summary>
    /// 格式化小数点
    /// </summary>
    public class EvmetorDecimalConverter : DecimalConverterBase
    {
        //设置要保存多少位小数点
        private readonly int _numberOfDecimals = 4;
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return new object();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The cast needs a boxed decimal. Math.Round here rounds midpoints to even, so 1.23455
            // becomes 1.2346 and 1.23445 becomes 1.2344.
            var result = value == null ? (decimal?)null : Math.Round((decimal)(value), _numberOfDecimals);
            
            writer.WriteValue(result);
        }

    }
}
