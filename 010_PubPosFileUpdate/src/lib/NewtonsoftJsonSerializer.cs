using System;
using Newtonsoft.Json;

namespace PubPosFileUpdate.lib
{
    /// <summary>
    /// IJsonSerializer over Json.NET with its default settings.
    /// </summary>
    public class NewtonsoftJsonSerializer : IJsonSerializer
    {
        public string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public object Deserialize(string value, Type type)
        {
            return JsonConvert.DeserializeObject(value, type);
        }

        public T Deserialize<T>(string value) where T : class
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
