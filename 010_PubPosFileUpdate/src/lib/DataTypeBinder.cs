/*
 * Limits BinaryFormatter, when it reads a server's DataTable or DataSet, to an allow-list of
 * types. Any other type causes a SerializationException.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace JalviNo.eShop.Pos.ApiServiceClient
{
    /// <summary>
    /// Binder for the BinaryFormatter that reads a DataTable or DataSet from the server: only those and the types
    /// their data needs are allowed.
    /// </summary>
    public sealed class DataTypeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The core library's UnitySerializationHolder is accepted by name, because the
            // formatter uses it to carry serialised Type objects.
            if (typeName == "System.UnitySerializationHolder" && assemblyName == typeof(object).Assembly.FullName)
            {
                return typeof(object).Assembly.GetType(typeName, true);
            }
            // A type that cannot be resolved gives null here and is rejected like a disallowed
            // one.
            Type t = Type.GetType(typeName + ", " + assemblyName, false);
            if (t != null && IsAllowed(t))
            {
                return t;
            }
            throw new SerializationException("Type not allowed: " + typeName);
        }

        private static bool IsAllowed(Type t)
        {
            // An array is judged by its element type, recursively; int[][] passes, while object[]
            // fails.
            if (t.IsArray) return IsAllowed(t.GetElementType());
            if (t.IsPrimitive) return true;
            // Only enums defined in System.Data are allowed.
            if (t.IsEnum && t.Assembly == typeof(DataSet).Assembly) return true;
            return t == typeof(DataSet) || t == typeof(DataTable) || t == typeof(PropertyCollection)
                || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid)
                || t == typeof(DBNull) || t == typeof(Version) || t == typeof(System.Collections.ArrayList)
                || t == typeof(System.Collections.Hashtable) || t == typeof(System.Collections.BitArray);
        }
    }
}
