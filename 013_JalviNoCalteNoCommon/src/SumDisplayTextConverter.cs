/*
 * A write-only Json.NET converter for long values. When the value's text is 0, it writes the
 * string 合计 in place of the number; any other value is written unchanged. CanRead is false, so the
 * serializer does not route deserialization through ReadJson.
 */
using Newtonsoft.Json;
using System;

namespace JalviNo.CalteNo.Common
{
    public class SumDisplayTextConverter : JsonConverter
    {
        public override bool CanRead
        {
            get
            {
                return false;
            }
        }

        public override bool CanConvert(Type objectType)
        {
            if (objectType.Equals(typeof(long)))
            {
                return true;
            }
            else
                return false;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value.ToString() == "0")
            {
                writer.WriteValue("合计");
                return;
            }
            writer.WriteValue(value);
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return new object();
        }
    }
}
